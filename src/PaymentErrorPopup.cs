/*
 * Shows the payment error popup from its library prefab, keeping the optional close callback.
 */
using UnityEngine;

public class PaymentErrorPopup : IngamePopup
{
	public static void ShowPopup(System.Action onClose=null){

		IngamePopup p = PrefabLibrary.GetPopup(typeof(PaymentErrorPopup), true);
		// A missing prefab only logs a warning, so nothing is shown and onClose is never stored.
		if(p==null){
			Debug.LogWarning("Popup not found: "+typeof(PaymentErrorPopup).Name);
			return;
		}
		PaymentErrorPopup instance = NGUITools.AddChild(GetPopupParent(),p.gameObject).GetComponent<PaymentErrorPopup>();
		instance.onClose = onClose;
		instance.StartAnimation();
	}


}
