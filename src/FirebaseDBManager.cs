/*
 * Stores and reads player profiles in Firebase Realtime Database, grouped under
 * /server/<number>/<userID>, with /serverInfo/number naming the newest server. CreateUserData
 * chains LoadServerInfo, CountUserData and SaveUserData to place the local user, moving on to a
 * new server when the newest one is full. LoadUserData and RandomLoadUserData read one server's
 * profiles into virtualPlayers as CharacterData. Most reads and saves pair a 5-second watchdog
 * coroutine with the database task, sharing a timedOut flag so that the first of the two to finish
 * gives the answer. Calls return early with a zero or false result when offline or when the
 * language setting is "chinaSimple".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;

/// <summary>
/// Shape of one profile stored under /server/&lt;id&gt;/&lt;userID&gt;. LoadUserData reads back
/// these ToDictionary keys, with level returned as long.
/// </summary>
public class VSInfo
{
    public string userName;
    public string avatarURL;
    public int level;
    /// <summary>
    /// Equipped item ids joined with commas, as built by GetEquipListToString.
    /// </summary>
    public string equippedItemList;
    public string flagCode;

    public VSInfo(string name, string url, int lev, string equip, string flagCode)
    {
        userName = name;
        avatarURL = url;
        level = lev;
        equippedItemList = equip;
        this.flagCode = flagCode;
    }

    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> result = new Dictionary<string, object>
        {
            { "userName", userName },
            { "avatarURL", avatarURL },
            { "level", level },
            { "equippedItemList", equippedItemList },
            { "flagCode", flagCode }
        };
        return result;
    }
}

public class FirebaseDBManager : MonoBehaviour {
    /// <summary>
    /// Singleton set in Awake; any later copy destroys its GameObject.
    /// </summary>
    public static FirebaseDBManager Instance;
    /// <summary>
    /// Filled by LoadUserData; replaced on each successful load and left as is on failure or
    /// timeout.
    /// </summary>
    public List<CharacterData> virtualPlayers;

    void Awake()
    {
        if (FirebaseDBManager.Instance == null)
        {
            Instance = this;
            // Runs only for the instance that becomes the singleton.
            SettingDB();
        }
        else {
            Destroy(this.gameObject);
        }
    }

    // Use this for initialization
    void Start () {
        
    }

    // Update is called once per frame
    void Update () {
		
	}

    private void SettingDB() {
        // Sets the database URL used when running in the Unity editor.
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://rtdb-project.example/");
        virtualPlayers = new List<CharacterData>();
        
       
    }

    /// <summary>
    /// Creates profiles for user_0 to user_999. Each runs its own asynchronous chain with no
    /// callback, so nothing waits for them.
    /// </summary>
    public void UpdateUserDatas()
    {
        for (int i = 0; i < 1000; i++)
        {
            string userID = "user_" + i;
            CreateUserData(userID);
        }
    }

    /// <summary>
    /// Picks the newest server from serverInfo. Once it holds more than 900 profiles, the user goes
    /// to the next number, which is written back as the newest once the profile is saved there. A
    /// count of 0, whether from an empty server, an error or a timeout, reports failure with server 0.
    /// </summary>
    public void CreateUserData(string userID, Action<int, bool> callback = null)
    {
        // An empty id or the "chinaSimple" language fails at once with server 0, before any
        // database access.
        if (string.IsNullOrEmpty(userID) || (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")))
        {
            if(callback != null)
            {
                callback(0, false);
            }
            return;
        }
        LoadServerInfo((int serverNum) =>
        {
            if (serverNum > 0)
            {
                CountUserData(serverNum, (int userCount) =>
                {
                    // Example: server 3 holds 901 profiles, so the user is saved under 4; on
                    // success serverInfo/number becomes 4 and the local user's serverID is saved
                    // as 4. At exactly 900 profiles the user stays on server 3.
                    if (userCount > 900)
                    {
                        this.SaveUserData(serverNum + 1, userID, (bool success) =>
                        {
                            if (success)
                            {
                                // serverInfo advances only after the profile write succeeds, so a
                                // failed save leaves the newest server unchanged.
                                this.SaveServerInfo(serverNum + 1);
                                // Records the chosen server in the local user data and persists
                                // it.
                                DataClass.Instance.userData.serverID = serverNum + 1;
                                DataClass.Instance.SaveUserData();
                            }
                            if (callback != null)
                            {
                                callback(serverNum+1, success);
                            }
                        });
                    }
                    else if (userCount > 0)
                    {
                        this.SaveUserData(serverNum, userID, (bool success) =>
                        {
                            if (success)
                            {
                                // The user joined the existing server, so serverInfo is not
                                // touched.
                                DataClass.Instance.userData.serverID = serverNum;
                                DataClass.Instance.SaveUserData();
                            }
                            if (callback != null)
                            {
                                callback(serverNum, success);
                            }
                        });
                    }
                    else
                    {
                        // A count of 0 ends the chain here without saving.
                        if (callback != null)
                        {
                            callback(0, false);
                        }
                    }
                });
            }
            else
            {
                if (callback != null)
                {
                    callback(0, false);
                }
            }
        });
    }

    /// <summary>
    /// Watchdog for each save. If 5 s pass first, the callback gets false and that save's late
    /// database reply is ignored.
    /// </summary>
    IEnumerator DelaySaveUserData(Action<bool> callback)
    {
        yield return new WaitForSeconds(5f);
        if (callback != null) callback(false);
    }

    public void SaveUserData(int serverID, string userID, Action<bool> callback = null)
    {

        // Offline or "chinaSimple" reports false before any watchdog is started.
        if (Application.internetReachability == NetworkReachability.NotReachable ||
            (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")))
        {
            // 인터넷이 없다면 false를 전달
            if (callback != null)
            {
                callback(false);
            }
            return;
        }
        

        if (string.IsNullOrEmpty(userID))
        {
            if (callback != null)
            {
                callback(false);
            }
            return;
        }

        // Shared by the watchdog lambda and the database continuation; whichever runs first
        // decides the result.
        bool timedOut = false;
        IEnumerator watchdog = DelaySaveUserData((bool ok) => { timedOut = true; if (callback != null) callback(ok); });
        // Started before the write, so the 5 s limit covers the whole request.
        StartCoroutine(watchdog);

        DatabaseReference database = FirebaseDatabase.DefaultInstance.RootReference;

        // Unity는 Comma(,)로 나누어진 문자열로서 저장하기로 한다.
        VSInfo uData = null;

        // Without DataClass, a random placeholder profile is built instead.
        if (DataClass.Instance != null)
        {
            UserData user = DataClass.Instance.userData;
            string equippedItemNames = GetEquipListToString(user.equippedItemList);
            // Name and avatar come from GameServiceManager's player info, and the flag comes from
            // settings.
            uData = new VSInfo(GameServiceManager.Instance.playerInfo.name, GameServiceManager.Instance.playerInfo.avatarURL,
                                user.Level, equippedItemNames, SettingData.Instance.nationFlagCode);
        }
        else
        {
            // 데이타가 없을여서는 안된다.
            string equips = string.Format("b-Item0{0},l-Item0{1},s-Item0{2},p-Item0{3},u-Item0{4},h-Item0{5}",
            UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 8),
            UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 5));

            // Integer Random.Range excludes its upper bound: name indexes 0 to 8 here, item digits
            // 1 to 7 (helmet 1 to 4) above, and below a name suffix of 10 to 98 and a level of 5
            // to 24.
            string userName = firstName[UnityEngine.Random.Range(0, 9)] + lastName[UnityEngine.Random.Range(0, 9)];


            uData = new VSInfo(userName + UnityEngine.Random.Range(10, 99), "https://avatars.example/avatar2.png",
                UnityEngine.Random.Range(5, 25), equips, string.Empty);
        }
        Dictionary<string, object> vData = uData.ToDictionary();

        Dictionary<string, object> childUpdates = new Dictionary<string, object>();
        // Multi-path update: only this user's node is replaced, and other users on the server are
        // kept.
        childUpdates["/server/" + serverID + "/" + userID] = vData;

        database.UpdateChildrenAsync(childUpdates).ContinueWith(
            (Task updateTask) => {
                // Once this save's watchdog has reported, the reply is dropped, so the callback
                // fires exactly once.
                if (!timedOut)
                {
                    StopCoroutine(watchdog);
                    bool success = false;
                    // IsCompleted is also true for faulted tasks, hence the IsFaulted check.
                    if (updateTask.IsCompleted && !updateTask.IsFaulted)
                    {
                        success = true;
                    }
                    if (callback != null)
                    {
                        callback(success);
                    }
                }
            }
        );

    }

    /// <summary>
    /// Writes one random profile under server 1 with the key "guest" plus a number from 100000 to
    /// 999998 and a flag from FlagCodeEnum values 1 to 91. The result is ignored and no watchdog
    /// runs.
    /// </summary>
    public void FakeSaveUserData()
    {
        DatabaseReference database = FirebaseDatabase.DefaultInstance.RootReference;

        // Unity는 Comma(,)로 나누어진 문자열로서 저장하기로 한다.


        string equips = string.Format("b-Item0{0},l-Item0{1},s-Item0{2},p-Item0{3},u-Item0{4},h-Item0{5}",
            UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 8),
            UnityEngine.Random.Range(1, 8), UnityEngine.Random.Range(1, 5));

        string userName = firstName[UnityEngine.Random.Range(0, firstName.Length)] + lastName[UnityEngine.Random.Range(0, lastName.Length)];

        VSInfo uData = new VSInfo(userName + UnityEngine.Random.Range(10, 99), iconURL[UnityEngine.Random.Range(0, iconURL.Length)],
            UnityEngine.Random.Range(5, 25), equips, ((FlagCodeEnum) UnityEngine.Random.Range(1, 92)).ToString());
        Dictionary<string, object> vData = uData.ToDictionary();

        Dictionary<string, object> childUpdates = new Dictionary<string, object>();
        childUpdates["/server/" + 1 + "/" + "guest"+UnityEngine.Random.Range(100000, 999999) ] = vData;

        database.UpdateChildrenAsync(childUpdates).ContinueWith(

            (Task updateTask) => 
            {   });

    }

    /// <summary>
    /// Watchdog for CountUserData; reports 0 after 5 s.
    /// </summary>
    IEnumerator DelayCountUserData(Action<int> callback)
    {
        yield return new WaitForSeconds(5f);
        callback(0);
    }


    /// <summary>
    /// Downloads the whole server node to count its children. A result of 0 means offline, failure,
    /// timeout or an empty server, and CreateUserData treats all of these alike.
    /// </summary>
    public void CountUserData(int serverID,  Action<int> callback)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable ||
            (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")))
        {
            // 인터넷이 없다면 false를 전달
            if (callback != null)
            {
                callback(0);
            }
            return;
        }

        bool timedOut = false;
        IEnumerator watchdog = DelayCountUserData((int count) => { timedOut = true; callback(count); });
        StartCoroutine(watchdog);
        DatabaseReference database = FirebaseDatabase.DefaultInstance.RootReference;

        database.Child("server").Child(serverID.ToString()).GetValueAsync().ContinueWith((Task<DataSnapshot> task) =>
        {
            if (!timedOut)
            {
                StopCoroutine(watchdog);
                if (task.IsCompleted && !task.IsFaulted)
                {
                    DataSnapshot snapshot = task.Result;
                    // The snapshot of a node with children comes back as a string-keyed
                    // dictionary, one entry per user; a server not there yet counts 0.
                    Dictionary<string, object> records = snapshot.Value as Dictionary<string, object> ?? new Dictionary<string, object>();
                    Debug.Log("count : " + records.Count);
                    callback(records.Count);
                }
                else
                {
                    if (callback != null)
                    {
                        callback(0);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Fire-and-forget write of the newest server number; offline or "chinaSimple" skips it
    /// silently.
    /// </summary>
    public void SaveServerInfo(int num)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable ||
            (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")))
        {
            return;
        }
        DatabaseReference database = FirebaseDatabase.DefaultInstance.RootReference;
        Dictionary<string, object> childUpdates = new Dictionary<string, object>();
        childUpdates["/serverInfo/number"] = num;

        database.UpdateChildrenAsync(childUpdates).ContinueWith(
            (Task task) =>
            {   });
    }

    IEnumerator DelayLoadServerInfo(Action<int> callback)
    {
        yield return new WaitForSeconds(5f);
        callback(0);
    }

    /// <summary>
    /// Reads /serverInfo and returns its "number" child, or 0 on offline, failure or timeout.
    /// </summary>
    public void LoadServerInfo(Action<int> callback)
    {
        

        if (Application.internetReachability == NetworkReachability.NotReachable ||
            (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")))
        {
            // 인터넷이 없다면 false를 전달
            if (callback != null)
            {
                callback(0);
            }
            return;
        }
        DatabaseReference database = FirebaseDatabase.DefaultInstance.RootReference;

        bool timedOut = false;
        IEnumerator watchdog = DelayLoadServerInfo((int number) => { timedOut = true; callback(number); });
        StartCoroutine(watchdog);
        database.Child("serverInfo").GetValueAsync().ContinueWith((Task<DataSnapshot> task) =>
        {
            // The watchdog has already answered, so the late reply is dropped.
            if (timedOut) {
                return;
            }

            StopCoroutine(watchdog);

            if (task.IsCompleted && !task.IsFaulted)
            {
                DataSnapshot snapshot = task.Result;
                Dictionary<string, object> records = snapshot.Value as Dictionary<string, object>;
                // Firebase returns integers as long, hence the cast before narrowing to int.
                long lastServerNumber = (long)(records["number"]);

                if (callback != null)
                {
                    callback((int)lastServerNumber);
                }
                
            }
            else
            {
                if (callback != null)
                {
                    callback(0);
                }
               
            }
        });
    }

    /// <summary>
    /// Example: newest number 5 gives Random.Range(1, 4), so servers 1 to 3; neither the newest
    /// server nor the one before it is picked. With 2 or less, including the 0 from a failed
    /// lookup, server 1 is read.
    /// </summary>
    public void RandomLoadUserData( Action<int> callback)
    {
        LoadServerInfo( (int number) =>
        {
            int serverID = 1;
            if (number > 2)
                serverID = UnityEngine.Random.Range(1, number-1);
            LoadUserData(serverID, (int userNum) => {
                callback(userNum);
            });
        });
    }
    IEnumerator DelayLoadUserData(Action<int> callback)
    {
        yield return new WaitForSeconds(5f);
        callback(0);
    }
    /*
        Load가 끝나면 들고 있는 Player들의 정보를 Clear한다.
    */
    public void LoadUserData(int serverID, Action<int> callback)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable ||
            (SettingData.Instance != null && SettingData.Instance.language.Equals("chinaSimple")))
        {
            // 인터넷이 없다면 false를 전달
            if (callback != null)
            {
                callback(0);
            }
            return;
        }
        DatabaseReference database = FirebaseDatabase.DefaultInstance.RootReference;

        bool timedOut = false;
        // Like the other watchdogs, it sets timedOut so that a late database reply is ignored.
        IEnumerator watchdog = DelayLoadUserData((int userNum) => { timedOut = true; if (callback != null) callback(userNum); });
        StartCoroutine(watchdog);
        database.Child("server").Child(serverID.ToString()).GetValueAsync().ContinueWith((Task<DataSnapshot> task) =>
        {
            if (!timedOut)
            {
                StopCoroutine(watchdog);
                
                if (task.IsCompleted && !task.IsFaulted)
                {
                    DataSnapshot snapshot = task.Result;
                    Dictionary<string, object> records = snapshot.Value as Dictionary<string, object> ?? new Dictionary<string, object>();

                    // Cleared only on a successful read, just before refilling.
                    virtualPlayers.Clear();

                    foreach (KeyValuePair<string, object> record in records)
                    {
                        string userID = record.Key;
                        Dictionary<string, object> value = record.Value as Dictionary<string, object>;

                        string userNAme = (string)(value["userName"]);
                        long lev = (long)value["level"];
                        string pictureURL = (string)(value["avatarURL"]);
                        string equippedItemList = (string)(value["equippedItemList"]);

                        string flagCode = "undefined";

                        if(value.ContainsKey("flagCode"))
                        {
                            flagCode = (string)value["flagCode"];
                        }
                        else {
                            // A profile saved without flagCode gets a random FlagCodeEnum value
                            // from 1 to 91 on each load, so its flag can differ between loads.
                            flagCode = ((FlagCodeEnum) UnityEngine.Random.Range(1, 92)).ToString();
                        }

                        // The record's database key becomes the CharacterData user id.
                        virtualPlayers.Add(new CharacterData(userID, userNAme, lev, pictureURL, flagCode, equippedItemList));
                    }

                    if (callback != null)
                    {
                        // Reports the number of profiles read, which matches the entries just
                        // added to virtualPlayers.
                        callback(records.Count);
                    }
                }
		else
        {
                    if (callback != null)
                    {
                        callback(0);
                    }
                }
            }
        });
    }

    /// <summary>
    /// Joins with commas and no trailing comma. For example, ["a","b","c"] gives "a,b,c", one item
    /// gives that item alone, and an empty list gives an empty string.
    /// </summary>
    private string GetEquipListToString(List<string> list)
    {
        string output = string.Empty;
        if (list.Count == 1)
        {
            output += list[0];
        }
        else if (list.Count > 1)
        {
            for (int i = 0; i < list.Count - 1; i++)
            {
                output += list[i] + ",";
            }

            output += list[list.Count - 1];
        }
        return output;
    }

    /// <summary>
    /// Avatar choices for FakeSaveUserData.
    /// </summary>
    private string[] iconURL = new string[] { "https://avatars.example/avatar1.png",
        "https://avatars.example/avatar2.png"};

    /// <summary>
    /// Name parts joined as first plus last, such as "SummerRose", before a two-digit suffix is
    /// added.
    /// </summary>
    private string[] firstName = new string[] { "Vegetable", "Apartment", "Cassette", "Umbrella", "Board", "Bright", "Tomorrow", "Summer", "Plane", "Heart" };

    private string[] lastName = new string[] { "Vacation", "Smoke", "Stone", "Rose", "Glove", "Night", "Rainbow", "Chopstick", "Duck","Bread" };
}
