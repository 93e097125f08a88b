/*
 * Rewards a watched video ad with extra auto-push uses. The button starts an ad, and a successful
 * result adds DCConst.autoPushRechargeCount to the user's count, shows a toast and saves.
 */
using UnityEngine;
using UnityEngine.UI;

using DCTools.Backend32.Firebase;
using DCTools.Utility;

public class FreeADBoostUI : MonoBehaviour
{
    private bool isPressed;

    void OnEnable()
    {
        isPressed = false;
    }

    // +* 보상을 받는 리워드 처리
    public void ButtonAct_FreeAdBoosts()
    {
        // isPressed blocks further taps until the ad callback runs, and OnEnable clears it.
        if (isPressed)
            return;

        isPressed = true;

        ADSController.ShowVideo( (bool success) =>
            {
                isPressed = false;
                if (success)
                {
                    Action_BoostUP();
                }
                else
                {
                    // A failed or unavailable ad only shows a toast and grants nothing.
                    ToasterMessage.Instance.SetSimpleMessage("Sorry, there are no ads available.", string.Empty);
                }
            });           
    }

    private void Action_BoostUP()
    {
        DataClass.Instance.userData.AutoPushUseCount += DCConst.autoPushRechargeCount;

        ToasterMessage.Instance.SetPrefabMessage( PrefabProvider.Instance.GetPrefabObject("autoPlusMsgText") , string.Format( "+{0}" , DCConst.autoPushRechargeCount ) , 0.3f , true , "pop" );

        DataClass.Instance.SaveUserData();
    }


}
