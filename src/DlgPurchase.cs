/*
 * The OK button replays the shop's select effect when ShopUI exists and its GameObject is active.
 */
using UnityEngine;

public class DlgPurchase : MonoBehaviour {

    public void ButtonAct_OK()
    {
        if(ShopUI.Instance != null && ShopUI.Instance.gameObject.activeSelf)
        {
            ShopUI.Instance.PopSelectEffect();
        }

    }

}
