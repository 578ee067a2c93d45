using UnityEngine;

public class RatePopup : IngamePopup
{
    public static void ShowPopup(System.Action close = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(RatePopup), true);
        GameObject go = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
        RatePopup obj = go.GetComponent<RatePopup>();
        obj.onClose = close;
        obj.StartAnimation();
    }

    /// <summary>
    /// The rate button: opens the game's store page, and the player is not asked again.
    /// </summary>
    public void Rate()
    {
        PlayerPrefs.SetInt("rated", 1);
        Utils.OpenURL("market://details?id=" + GlobalSetup.projectConfig.bundleID);
        Close();
    }
}
