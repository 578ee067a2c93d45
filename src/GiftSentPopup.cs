/*
 * Confirmation popup with no behaviour of its own beyond being shown.
 */
using UnityEngine;

public class GiftSentPopup : IngamePopup
{

    public static void ShowPopup(System.Action close = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(GiftSentPopup), true);
        GameObject go = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
        GiftSentPopup obj = go.GetComponent<GiftSentPopup>();
        // The optional callback is kept as onClose, so passing nothing leaves it null.
        obj.onClose = close;
        obj.StartAnimation();
    }
}
