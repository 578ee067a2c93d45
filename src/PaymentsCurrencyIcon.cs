/*
 * Sets this object's UISprite to the partner currency icon on Awake and on each OnEnable.
 */
using UnityEngine;

public class PaymentsCurrencyIcon : MonoBehaviour 
{
	private UISprite uISprite;

	// Use this for initialization
	void Awake () 
	{
		uISprite = GetComponent<UISprite>();
		UpdateIcon();
	}

	private void UpdateIcon()
	{
		string currencyIcon = Payments.GetPartnerCurrencyIcon();

		// An empty name deactivates this object; other code must re-enable it.
		if(currencyIcon == string.Empty)
		{
			NGUITools.SetActive(uISprite.gameObject, false);
		}
		else
		{
			SdUtils.SetSpriteName(uISprite.transform, currencyIcon);
		}
	}

	void OnEnable()
	{
		UpdateIcon();
	}
}
