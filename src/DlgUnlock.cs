using DCTools.Anim;
using UnityEngine;
using UnityEngine.UI;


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
