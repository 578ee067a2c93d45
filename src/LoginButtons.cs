using System;
using UnityEngine;

/// <summary>
/// The sign-in buttons of the main menu.
/// </summary>
public class LoginButtons : MonoBehaviour
{
	public GameObject[] buttons = new GameObject[0];

	/// <summary>Runs when a sign-in has been accepted.</summary>
	public Action callback;

	public void HideAllButtons()
	{
		foreach (GameObject button in buttons)
		{
			NGUITools.SetActive(button, false);
		}
	}

	/// <summary>The login button's handler.</summary>
	public void Login()
	{
		Auth.Authorize(The.paymentService.GetAuthRequest(), callback);
	}
}
