/*
 * Holds serializable details of a saved replay, including its mode, stage and cup records. The
 * constructor fills all five equipmentData slots with default CharacterData, so none starts out
 * null.
 */
using UnityEngine;

[System.Serializable]
public class ReplayMetaData
{
    public string replayName;
    public float length;
    public bool isPersist;
    public System.DateTime saveDateTime;
    public DCGameMode gameMode;

    public int gameType;
    public int seasonNum;
    public int stageNum;
    public CharacterData[] equipmentData;
    public int[] championCupContryId;
    public float[] championCupTimeRecord;

    public string replayDataRef;

    public ReplayMetaData()
    {
        equipmentData = new CharacterData[5];
        for (int i = 0; i < 5; i++)
            equipmentData[i] = new CharacterData();
    }
}
