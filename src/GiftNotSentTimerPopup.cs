/*
 * Popup that closes itself when its timer finishes, created by ShowPopup like the other gift
 * popups.
 */
using UnityEngine;

public class GiftNotSentTimerPopup : IngamePopup
{
	public GiftTimer timer;
	
	protected override void AfterStartAnimation ()
	{
		// Close is tied to the timer only once the opening animation has run.
		timer.onTimerFinish = Close;
	}

    public static void ShowPopup(System.Action close = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(GiftNotSentTimerPopup), true);
        GameObject go = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
        GiftNotSentTimerPopup obj = go.GetComponent<GiftNotSentTimerPopup>();
        obj.onClose = close;
        obj.StartAnimation();
    }
}
