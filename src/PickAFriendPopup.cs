/*
 * Clones the friend-picking popup's prefab under the popup parent, attaches the optional close
 * callback and starts its animation.
 */
using UnityEngine;

public class PickAFriendPopup : IngamePopup
{
	public static void ShowPopup(System.Action close=null){
	
		IngamePopup p = PrefabLibrary.GetPopup(typeof(PickAFriendPopup), true);	
		PickAFriendPopup instance = NGUITools.AddChild(GetPopupParent(),p.gameObject).GetComponent<PickAFriendPopup>();
		instance.onClose = close;
		instance.StartAnimation();
	}

}
