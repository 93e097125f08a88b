/*
 * Fills up to four opponent slots in vsPlayer with virtual players taken from FirebaseDBManager's
 * pool, one load at a time. ReceiveVSPlayer either queues a request while a load runs or starts
 * the LoadingNetwork coroutine. The coroutine waits, draws random candidates through
 * SearchVirtualPlayers while skipping ids already in the slots and the local player's id, reports
 * through OnVSPlayerChange, then clears isLoading. Update starts queued requests once the handler
 * is idle, and StopAllLoading or CancelAddPlayer abort loads. The loops over indices 0 to 3 need
 * vsPlayer to hold at least four entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Firebase.Database;
using UnityEngine;

public class CharacterHandler : MonoBehaviour {

	/// <summary>
	/// Set in Awake by the first copy accepted; later copies destroy themselves.
	/// </summary>
	public static CharacterHandler Instance;

    /// <summary>
    /// Holds only the callback of the load now running, since every started load overwrites it.
    /// </summary>
    public static System.Action<int, bool> OnVSPlayerChange;

    public List<CharacterData> virtualPlayers;
    public CharacterData[] vsPlayer;

    /// <summary>
    /// Parallel queue: sequence[i] is a waiting playerID and sequenceHandler[i] is its callback, so
    /// both lists must always be added to and removed from together.
    /// </summary>
    List<int> sequence;
    List<System.Action<int, bool>> sequenceHandler;

    /// <summary>
    /// True from the start of a load until LoadingNetwork ends or a load is stopped; it gates both
    /// queuing and EventSend.
    /// </summary>
    bool isLoading;
    /// <summary>
    /// playerID of the load in progress, compared by CancelAddPlayer.
    /// </summary>
    int loadingNumber;

	void Awake() {

		// Also refuses to become the instance when StartFlag.isStart is false; the return leaves
		// Instance untouched.
		if(Instance != null || !StartFlag.isStart) {
			Destroy(this.gameObject);
			return;
		}
		Instance = this;
        sequence = new List<int>();
        sequenceHandler = new List<System.Action<int, bool>>();
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Starts one queued request per frame once idle; a queued request always restarts with
        // playerNum 1, so it fills only its own slot.
        if(sequence.Count > 0 && !isLoading) { 
            ReceiveVSPlayer(sequence[0], 1, sequenceHandler[0]);
            // isLoading was false at the check, so the call above started a load instead of
            // queuing again, and index 0 is the entry just dispatched.
            sequence.RemoveAt(0);
            sequenceHandler.RemoveAt(0);
        }
	}

    public void ReceiveVSPlayer(int playerID, int playerNum, System.Action<int, bool> success) {

        Debug.Log("ReceiveVSPlayer #1");

        // While busy only the id and callback are kept; the requested playerNum is not stored.
        if (isLoading) {
            sequence.Add(playerID);
            sequenceHandler.Add(success);
            return;
        }

        Debug.Log("ReceiveVSPlayer #2");

        OnVSPlayerChange = success;

        isLoading = true;

        // Ids of filled slots are gathered so the new pick cannot repeat an opponent already
        // shown; slots blanked by RemoveAllVSPlayer have empty ids and are skipped.
        List<string> exception = new List<string>();

        for (int i = 0; i < 4; i++) {
            if(vsPlayer[i] != null) { 
                if (!string.IsNullOrEmpty(vsPlayer[i].id)) {
                    exception.Add(vsPlayer[i].id);
                }
            }
        }     

        StartCoroutine(LoadingNetwork(playerID, playerNum, exception));
    }

    IEnumerator LoadingNetwork(int playerID, int playerNum, List<string> exception = null) {

        loadingNumber = playerID;

        // Both waits run before any result, so a load takes at least 1.5 seconds.
        yield return new WaitForSeconds(0.5f);

        // With playerNum above 1, slots 0 to playerNum-1 come from one draw and are distinct
        // (playerNum 3 fills 0, 1 and 2); otherwise only slot playerID changes.
        if (playerNum > 1) {
            CharacterData[] tempVsCharacters = SearchVirtualPlayers(playerNum, exception);

            for (int j = 0; j < tempVsCharacters.Length; j++) { 
                vsPlayer[j] = tempVsCharacters[j];
            }
        }
        else {
            vsPlayer[playerID] = SearchVirtualPlayers(1, exception)[0];
        }

        yield return new WaitForSeconds(1.0f);

        // Success is judged only by slot playerID, which is null when the pool ran out of
        // candidates.
        if (vsPlayer[playerID] == null) {
            EventSend(playerID, false);
        }
        else {
            EventSend(playerID, true);
        }
        
        // Cleared after EventSend, because EventSend fires only while isLoading is still true.
        isLoading = false;
    }

    /// <summary>
    /// When the pool holds fewer than playNum players, returns playNum new CharacterData built from
    /// the local user's level instead of pool entries. Otherwise it filters the pool and draws at
    /// random.
    /// </summary>
    public CharacterData[] SearchVirtualPlayers(int playNum, List<string> exception = null) {

        if(FirebaseDBManager.Instance.virtualPlayers.Count < playNum) {
            CharacterData[] vsPlayers = new CharacterData[playNum];

            for (int i = 0; i < playNum; i++) {
                vsPlayers[i] = new CharacterData(DataClass.Instance.userData.Level, true);
            }

            return vsPlayers;
        }

        IEnumerable<CharacterData> list;

        if (exception == null || exception.Count == 0) {
            list = from players in FirebaseDBManager.Instance.virtualPlayers where players.id != GameServiceManager.Instance.playerInfo.id select players;
        }
        else {
            // Counts 1 to 4 exclude each listed id; any other count excludes only exception[0].
            switch (exception.Count) {
                case 1:
                    list = from players in FirebaseDBManager.Instance.virtualPlayers where players.id != exception[0] && players.id != GameServiceManager.Instance.playerInfo.id select players;
                    break;
                case 2:
                    list = from players in FirebaseDBManager.Instance.virtualPlayers where players.id != exception[0] && players.id != exception[1] && players.id != GameServiceManager.Instance.playerInfo.id select players;
                    break;
                case 3:
                    list = from players in FirebaseDBManager.Instance.virtualPlayers where players.id != exception[0] && players.id != exception[1] && players.id != exception[2] && players.id != GameServiceManager.Instance.playerInfo.id select players;
                    break;
                case 4:
                    list = from players in FirebaseDBManager.Instance.virtualPlayers where players.id != exception[0] && players.id != exception[1] && players.id != exception[2] && players.id != exception[3] && players.id != GameServiceManager.Instance.playerInfo.id select players;
                    break;
                default:
                    list = from players in FirebaseDBManager.Instance.virtualPlayers where players.id != exception[0] && players.id != GameServiceManager.Instance.playerInfo.id select players;
                    break;
            }
        }     

        CharacterData[] tempPlayer = new CharacterData[playNum];

        // A new list is built from the query, so the removals below never touch the pool itself.
        List<CharacterData> tempList = new List<CharacterData>(list).DeepCopy<List<CharacterData>>();

        // Draws without replacement, so picks are distinct; with 2 candidates and playNum 3, the
        // third entry is null.
        for (int i = 0; i < playNum; i++) {
            if (tempList.Count > 0) {
                int num = Random.Range(0, tempList.Count);
                tempPlayer[i] = tempList[num];
                tempList.RemoveAt(num);
            }
            else {
                tempPlayer[i] = null;
            }
        }

        return tempPlayer;

    }

    /// <summary>
    /// Loads that were stopped or cancelled have isLoading false and report nothing.
    /// </summary>
    void EventSend(int num, bool success) {
        if(OnVSPlayerChange != null && isLoading) {
            OnVSPlayerChange(num, success);
        }
    }

    /// <summary>
    /// Aborts the running load and empties the queue; no callback fires.
    /// </summary>
    public void StopAllLoading() {
        isLoading = false;
        StopAllCoroutines();
        sequence.Clear();
        sequenceHandler.Clear();
    }

    /// <summary>
    /// Blanks ids instead of nulling the slots, so the objects stay but no longer count as
    /// exclusions.
    /// </summary>
    public void RemoveAllVSPlayer() {
        for(int i = 0; i < 4; i++) {
            if(vsPlayer[i] != null) vsPlayer[i].id = string.Empty;
        }
    }

    /// <summary>
    /// Returns at once when nothing is loading; otherwise it stops the load for num, or else
    /// removes the first queued entry for num.
    /// </summary>
    public void CancelAddPlayer(int num) {
        if (isLoading == false) return;
        if (loadingNumber == num) {
            isLoading = false;
            // No result is reported; entries still queued are started by Update afterwards.
            StopAllCoroutines();
        }
        else {
            for (int i = 0; i < sequence.Count; i++) {
                if (sequence[i] == num) {
                    sequence.RemoveAt(i);
                    sequenceHandler.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Returns "undefined" for an empty slot or a missing flag code.
    /// </summary>
    public string GetPlayerFlagCode(int id){
        if (vsPlayer[id] == null) return "undefined";
        if (string.IsNullOrEmpty(vsPlayer[id].flagCode)) return "undefined";
        return vsPlayer[id].flagCode;
    }

    /// <summary>
    /// Returns the first equipped item whose static entry has the asked type; if none match, Helmet
    /// falls back to "h-Item01" and other types give null.
    /// </summary>
    public ItemStatic GetEquippedItemStaticOf(int id, DCItemType itemType){

        

        if (vsPlayer[id] == null || vsPlayer[id].equippedItemList == null) return null;

        for(int i = 0; i < vsPlayer[id].equippedItemList.Count; i++){
            if(ItemStatic.dict[vsPlayer[id].equippedItemList[i]].itemType == itemType){
                return ItemStatic.dict[vsPlayer[id].equippedItemList[i]];
            }
        }

        if(itemType == DCItemType.Helmet) return ItemStatic.dict["h-Item01"];

        return null;

    }
}
