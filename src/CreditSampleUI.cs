/*
 * Handles shop buttons that turn a store purchase into bucks or exchange bucks for coins, and
 * saves user data afterwards. Bucks packs go through PurchaseHandler asynchronously, with the
 * "cover-trans" object shown until its callback runs. Coin packs are paid at once from the stored
 * bucks balance.
 */
using UnityEngine;

public class CreditSampleUI : MonoBehaviour {

    public void ButtonAct_GetBucks(int num)
    {

        var ud = DataClass.Instance.userData;

        DCUtility.soundPopAtOrigin("buy",false);

        GameObjectProvider.Instance.StartupObject("cover-trans");

        // The callback hides the cover whether or not the purchase succeeded, and credits bucks
        // only on success.
        PurchaseHandler.Instance.BuyItem( num , (string id , bool success ) =>
        {
            GameObjectProvider.Instance.QuitObject("cover-trans");
            if ( success )
            {
                // A pack index outside 0 to 5 credits nothing but still saves.
                switch ( num )
                {
                    case 0:
                        ud.Bucks += 200;
                        break;
                    case 1:
                        ud.Bucks += 600;
                        break;
                    case 2:
                        ud.Bucks += 1400;
                        break;
                    case 3:
                        ud.Bucks += 3000;
                        break;
                    case 4:
                        ud.Bucks += 8000;
                        break;
                    case 5:
                        ud.Bucks += 18000;
                        break;
                }

                DataClass.Instance.SaveUserData();
            }
                                
        });
    }

    public void ButtonAct_GetCoins(int num)
    {
        DCUtility.soundPopAtOrigin("buy",false); 
        // Every tier trades at 100 coins per buck; for example, index 2 spends 100 bucks for 10000
        // coins.
        switch (num)
        {
            case 0:
                GetCoin(1, 100);
                break;
            case 1:
                GetCoin(10, 1000);
                break;
            case 2:
                GetCoin(100, 10000);
                break;
            case 3:
                GetCoin(1000, 100000);
                break;

        }
        // Saving runs even when the bucks could not be paid or the index matched no case.
        DataClass.Instance.SaveUserData();
    }

    private void GetCoin(int bucks, int coinReward)
    {
        var ud = DataClass.Instance.userData;

        // Coins are added only when ConsumeCost reports that the bucks were taken; otherwise a
        // localized not-enough-bucks toast appears.
        if (ud.ConsumeCost(new DCCost(DCCostType.bucks, bucks)))
        {
            ud.AddCost(new DCCost(DCCostType.coin, coinReward));
        }
        else
        {
            ToasterMessage.Instance.SetSimpleMessage(Localization.Get("notEnoughBucks"), "pop");
        }
    }
}
