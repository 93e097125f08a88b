/*
 * Opens the credit shop on the coin or bucks tab and fills the price labels from PurchaseHandler.
 * Startup picks the tab from a string argument and hides the free-ad bucks offer during gameplay
 * states. It then runs the base startup and applies the tab and prices, in that order.
 */
using UnityEngine;
using UnityEngine.UI;


public class CreditShopUI : DCObject
{
    public DCTab[] btnTab;
    public Text[] priceText;
    public DCTab shopTab;
	public GameObject freeAdBucks;

    private int btnTabNum;
    public override void Startup(object arg)
    {
        var type = arg as string;
        // "coin" maps to tab 0 and "bucks" to tab 1. A null, empty or other argument keeps
        // btnTabNum from the previous opening, and that value starts at 0.
        if (!string.IsNullOrEmpty(type))
        {
            switch (type)
            {
                case "coin":
                    btnTabNum = 0;
                    break;
                case "bucks":
                    btnTabNum = 1;
                    break;
            }
        }
		var actStateName = GameControl.Instance.fsm.ActiveStateName;
		if ( actStateName == "singlePlay" || actStateName == "bonusGamePlay" || actStateName == "vsGamePlay" || actStateName == "champPlay" || actStateName == "replay" || actStateName == "vrPlay" )
		{
                freeAdBucks.SetActive(false);   
		}else
		{
			freeAdBucks.SetActive(true);	
		}

        base.Startup(arg);

        BtnTabSelect(btnTabNum);
        UpdateUI();
    }

    void UpdateUI()
    {
        // Exactly six prices are copied, so both priceText and PurchaseHandler.Instance.price need
        // at least six entries.
        for (var i = 0; i < 6; i++)
        {
            priceText[i].text = PurchaseHandler.Instance.price[i];
        }
    }

    void BtnTabSelect(int num)
    {
        for (var i = 0; i < btnTab.Length; i++)
        {
            btnTab[i].TabSelect(num);
            btnTabNum = num;
        }
        shopTab.TabSelect(num);
    }

    public void ButtonAct_CoinTab()
    {
        BtnTabSelect(0);
    }

    public void ButtonAct_BucksTab()
    {
        BtnTabSelect(1);
    }



}
