/*
 * Opens the gifts and bonuses popup: it copies the prefab under the popup parent, sets the close
 * callback and starts showing it.
 */
using UnityEngine;

public class GiftsAndBonusesPopup : IngamePopup
{

    public static void ShowPopup(System.Action close = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(GiftsAndBonusesPopup), true);
        GameObject go = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
        GiftsAndBonusesPopup obj = go.GetComponent<GiftsAndBonusesPopup>();
        obj.onClose = close;
        obj.StartAnimation();
    }
}
