/*
 * Wraps GameServiceManager's sign-in state for the UI, giving the player's name or the fixed name
 * "Player" when not signed in. IsAuthenticatedReqLogin returns false while signed out and opens a
 * localized yes/no dialog, whose choice reaches ActionLoginToSocial. That method starts sign-in
 * and shows a toast if it fails.
 */
using UnityEngine;
using System;

public static class SocialService {
	static Action<int> actionSelectGameType = null;
	static Action<bool> actionLoginToSocial = null;

	public static string GetPlayerName(){
		if (GameServiceManager.Instance.IsAuthenticated ()){
			return GameServiceManager.Instance.playerInfo.name;
		}else{
			return "Player";
		}
	}

	public static bool IsAuthenticated(){
		return GameServiceManager.Instance.IsAuthenticated ();
	}

	public static bool IsAuthenticatedReqLogin(){
		if (GameServiceManager.Instance.IsAuthenticated ()){
			return true;
		}else{
			// The method returns at once, so sign-in can only begin after the dialog is answered.
			Dialogue dialogue = PrefabProvider.Instance.InstancePrefab ("dlg", null, "UIAnchor").GetComponent<Dialogue>();
			dialogue.Init (string.Empty, SpriteProvider.Instance.GetSprite ("icon-googlePlay"), Localization.Get ("pleaseLogin"), Localization.Get ("yes"), Localization.Get ("no"), ActionLoginToSocial, false, string.Empty, string.Empty);
			return false;
		}
	}

	static void ActionLoginToSocial(int selectNum){
		// Index 0 is the first button, which gets the "yes" label.
		if (selectNum == 0) {
			GameServiceManager.Instance.SignIn ((bool success) => {
				if (success) {
				} else {
					ToasterMessage.Instance.SetSimpleMessage (Localization.Get ("noConnect"), "pop");
				}
			});
		}
	}
}
