using System;
using UnityEngine;

/// <summary>
/// Sits on the UI root: popups open under it.
/// </summary>
public class GuiBase : MonoBehaviour
{
	private static GuiBase instance;

	public static Action onLanguageChange;

	void Awake()
	{
		instance = this;
	}

	public static GameObject GetPopupParent()
	{
		return instance != null ? instance.gameObject : null;
	}

	public static float GetUIRootWidth()
	{
		return Screen.width;
	}

	public static float GetUIRootHeight()
	{
		return Screen.height;
	}
}
