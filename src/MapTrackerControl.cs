/*
 * Tracks how far each registered sled has moved along a course marked by an ordered array of
 * MapTracker markers, each holding a mapPercent. SetSledObj registers a sled between markers 0 and
 * 1 and returns its index into four parallel lists. MapTrigger reports marker hits through
 * PlayerHitMarker, which moves that sled's current and next pair forward. Update then interpolates
 * each sled's percent between the pair every frame. Init empties all lists, so indices handed out
 * earlier stop being valid.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapTracker : MonoBehaviour
{
    public float mapPercent;
}

public class MapTrackerControl : MonoBehaviour
{
    public MapTracker[] mapTracker;

    public static MapTrackerControl Instance;

    List<MapTracker> currentMarker;
    List<MapTracker> nextMarker;
    List<Transform> playerSledObj;

    List<float> mapTracePercent;

    void Awake()
    {
        Instance = this;
        Init();
    }

    public void Init()
    {
        Instance = this;

        mapTracePercent = new List<float>();
        playerSledObj = new List<Transform>();
        currentMarker = new List<MapTracker>();
        nextMarker = new List<MapTracker>();
    }

    public int SetSledObj(Transform sled)
    {
        playerSledObj.Add(sled);
        // At least two markers must be assigned in mapTracker, because every new sled starts
        // between the first two.
        currentMarker.Add(mapTracker[0]);
        nextMarker.Add(mapTracker[1]);
        mapTracePercent.Add(0f);

        // Each registration adds exactly one entry to all four lists, which keeps them aligned, so
        // this index addresses the same sled in each.
        return playerSledObj.Count - 1;
    }

    public float GetTracePercent(int index)
    {
        // An index at or past the count reads as 0 instead of throwing.
        if(mapTracePercent == null || mapTracePercent.Count <= index)
        {
            return 0f;
        }

        return mapTracePercent[index];
    }

    int GetSledIndex(Transform sledObj)
    {
        if(playerSledObj == null || playerSledObj.Count == 0 )
        {
            return -1;
        }

        for(int i = 0 ; i < playerSledObj.Count ; i++)
        {
            if(playerSledObj[i] == sledObj)
            {
                return i;
            }
        }

        return -1;
    }

    public int GetTraceCount()
    {
        if(playerSledObj == null )
        {
            return 0;
        }
        else
        {
            return playerSledObj.Count;
        }
    }

    int GetMakerIndex(GameObject obj)
    {
        for(int i = 0 ; i <mapTracker.Length ; i ++)
        {
            if(obj == mapTracker[i].gameObject)
            {
                return i;
            }
        }

        return -1;
    }

    public void PlayerHitMarker(GameObject marker, Transform sled)
    {
        // find sled index
        int sledIndex = GetSledIndex(sled);
        int markerIndex = GetMakerIndex(marker);

        if(sledIndex < 0)
        {
            return;
        }

        currentMarker[sledIndex] = mapTracker[markerIndex];

        // Hitting the last marker clears the next slot, so Update pins that sled at the last
        // marker's percent.
        if(markerIndex >= mapTracker.Length - 1 )
        {
            nextMarker[sledIndex] = null;
        }
        else
        {
            nextMarker[sledIndex] = mapTracker[markerIndex + 1];
        }
    }

    void Update()
    {
        if (playerSledObj == null || playerSledObj.Count == 0)
        {
            return;
        }
        
        for (int i = 0 ; i < playerSledObj.Count ; i ++)
        {
            if (nextMarker[i] == null)
            {
                mapTracePercent[i] = currentMarker[i].mapPercent;
            }
            else
            {
                float fDis = Vector3.Distance (playerSledObj[i].position, currentMarker[i].transform.position);
                float sDis = Vector3.Distance (playerSledObj[i].position, nextMarker[i].transform.position);

                // The weight is the distance to the current marker over the sum of both distances.
                // For example, current 20, next 40, 3 units from current and 1 from next gives
                // 3/4, so 20 + 0.75 × 20 = 35.
                mapTracePercent[i] = Mathf.Lerp (currentMarker[i].mapPercent, nextMarker[i].mapPercent, fDis / (fDis + sDis));
            }
        }
    }
}
