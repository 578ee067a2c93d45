/*
 * Opens the payment window popup: it copies the prefab under the popup parent, sets the close
 * callback and starts its animation.
 */
using UnityEngine;

public class PaymentWindowPopup : IngamePopup
{

    public static void ShowPopup(System.Action close = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(PaymentWindowPopup), true);
        GameObject go = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
        PaymentWindowPopup obj = go.GetComponent<PaymentWindowPopup>();
        obj.onClose = close;
        obj.StartAnimation();
    }
}
