/*
 * Bobsleigh outfit for two riders. It picks the equipped bobsleigh item, read from slot 4 of game
 * data in replay mode and from the user's data otherwise, then seats two player models and starts
 * their ready animations.
 */
using UnityEngine;

public class BobsleighOutfit : SledOutfit 
{
    public Transform[] playerPosition;

    public override ItemStatic GetSledItemData()
    {
        if (GameData.isReplayMode)
            return GameData.GetEquippedItemStaticOf(4, DCItemType.Bobsleigh);
        else
            return DataClass.Instance.userData.GetEquippedItemStaticOf(DCItemType.Bobsleigh);
    }

    public override void SetPlayerAndReady(params GameObject[] playerModel)
    {
        // Expects at least two models and two seat transforms. Model 0 becomes currentPlayerModel
        // and model 1 becomes currentPlayerSubModel.
        playerModel[0].transform.SetParent(playerPosition[0]);
        playerModel[1].transform.SetParent(playerPosition[1]);

        playerModel[0].transform.Reset();
        playerModel[1].transform.Reset();

        // Playing at normalized time 0 on layer 0 restarts each ready clip from its first frame.
        playerModel[0].GetComponent<Animator>().Play("b-ready-1", 0, 0f);
        playerModel[1].GetComponent<Animator>().Play("b-ready-2", 0, 0f);
        GameData.currentPlayerModel = playerModel[0];
        GameData.currentPlayerSubModel = playerModel[1];
    }
}
