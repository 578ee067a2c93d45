/*
 * Clones this popup's library prefab under the shared popup parent, stores the optional close
 * callback, then starts its animation.
 */
using UnityEngine;

public class MultipleGiftSentPopup : IngamePopup
{
	public static void ShowPopup(System.Action close=null){

		IngamePopup p = PrefabLibrary.GetPopup(typeof(MultipleGiftSentPopup), true);	
		MultipleGiftSentPopup instance = NGUITools.AddChild(GetPopupParent(),p.gameObject).GetComponent<MultipleGiftSentPopup>();
		instance.onClose = close;
		instance.StartAnimation();
	}

}
