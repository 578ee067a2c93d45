/*
 * Popup that offers a friend invite. ShowPopup instantiates the prefab under the popup parent,
 * stores the close callback and starts the opening animation, while ManualStart wires the invite
 * button.
 */
using UnityEngine;

public class GiftNotSentInvitePopup : IngamePopup 
{
	public UIButton inviteButton;
	
	protected override void ManualStart ()
	{
		// Assigning onClick replaces any handler already on the button; a click sends the friend
		// invite and then closes this popup.
		UIEventListener.Get(inviteButton.gameObject).onClick = delegate(GameObject go) {
            Friends.InviteFriends();
            Close();
        };
		
	}
	
	
	public static void ShowPopup(System.Action close = null)
    {
        IngamePopup popup = PrefabLibrary.GetPopup(typeof(GiftNotSentInvitePopup), true);
        GameObject go = NGUITools.AddChild(GuiBase.GetPopupParent(), popup.gameObject);
        GiftNotSentInvitePopup obj = go.GetComponent<GiftNotSentInvitePopup>();
        obj.onClose = close;
        obj.StartAnimation();
    }

}
