/*
 * Sets this object's UISprite to the partner share icon on Awake and on each OnEnable.
 */
using UnityEngine;

public class SocialNetworkIcon : MonoBehaviour 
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
		string currencyIcon = Share.GetPartnerShareIcon();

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
