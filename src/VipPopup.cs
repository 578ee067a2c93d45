/*
 * Clones the VIP popup prefab under the popup parent, stores the optional close callback, then
 * starts its animation.
 */
using UnityEngine;

public class VipPopup : IngamePopup
{

    public static void ShowPopup(System.Action close = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(VipPopup), true);
        GameObject go = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
        VipPopup obj = go.GetComponent<VipPopup>();
        obj.onClose = close;
        obj.StartAnimation();
    }
}
