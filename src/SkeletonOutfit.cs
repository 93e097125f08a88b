/*
 * Skeleton variant of the sled outfit. It reads the equipped skeleton item from replay data or
 * user data. It seats the first player model at playerPosition in the s-ready pose and records it
 * as the current player model.
 */
using UnityEngine;
public class SkeletonOutfit : SledOutfit
{
	public Transform playerPosition;

	public override ItemStatic GetSledItemData()
	{
		// 遊走模式時，從GameData中取出服裝數據
		if (GameData.isReplayMode)
		{
			return GameData.GetEquippedItemStaticOf(4, DCItemType.Skeleton);
		}
		else
		{
			return DataClass.Instance.userData.GetEquippedItemStaticOf(DCItemType.Skeleton);
		}
	}

	public override void SetPlayerAndReady(params GameObject[] playerModel)
	{
		playerModel[0].transform.SetParent(playerPosition);
		playerModel[0].transform.Reset();
		playerModel[0].GetComponent<Animator>().Play("s-ready", 0, 0f);
		GameData.currentPlayerModel = playerModel[0];
	}
}
