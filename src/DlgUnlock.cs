/*
 * Shows an unlock notice: the item name fills the {0} slot of the localized "itemUnlock" text, and
 * the item sprite is shown at native size.
 */
using DCTools.Anim;
using DCTools.Sound;
using DCTools.Utility;
using UnityEngine;
using UnityEngine.UI;

using DCTools.Manager;

public class DlgUnlock : DCAnimateClose {

    public Text descText;
    public Image itemImage;

    public void Init(string itemName, Sprite itemSprite) 
    {
        descText.text = string.Format(Localization.Get("itemUnlock"), itemName);
        itemImage.sprite = itemSprite; 
        itemImage.SetNativeSize();
    }

}
