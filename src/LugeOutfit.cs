/*
 * Luge sled outfit. It reads the equipped luge item from replay data or from user data. It seats
 * the first given player model at playerPosition, either in the ready pose with the stand shown or
 * in the standby pose with the stand hidden.
 */
using UnityEngine;
public class LugeOutfit : SledOutfit
{
	public Transform playerPosition;
	public GameObject lugeStand;
	public override ItemStatic GetSledItemData()
	{
		// 遊走模式時，從GameData中取出服裝數據
		if (GameData.isReplayMode)
		{
			return GameData.GetEquippedItemStaticOf(4, DCItemType.Luge);
		}
		else
		{
			return DataClass.Instance.userData.GetEquippedItemStaticOf(DCItemType.Luge);
		}
	}

	public override void SetPlayerAndReady(params GameObject[] playerModel)
	{
		lugeStand.SetActive(true);
		playerModel[0].transform.SetParent(playerPosition);
		playerModel[0].transform.Reset();
		playerModel[0].GetComponent<Animator>().Play("l-ready", 0, 0f);
		GameData.currentPlayerModel = playerModel[0];

	}
	public void SetPlayerAndStandby(params GameObject[] playerModel)
	{
		// Unlike SetPlayerAndReady, this does not set GameData.currentPlayerModel.
		lugeStand.SetActive(false);
		playerModel[0].transform.SetParent(playerPosition);
		playerModel[0].transform.Reset();
		playerModel[0].GetComponent<Animator>().Play("l-standby", 0, 0f);

	}
	public void ReleaseStand()
	{
		lugeStand.transform.SetParent(null);
	}


}
