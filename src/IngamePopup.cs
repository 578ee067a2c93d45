using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the popups: StartAnimation shows it, Close destroys it and runs onClose.
/// </summary>
public class IngamePopup : MonoBehaviour
{
	private static readonly List<IngamePopup> shown = new List<IngamePopup>();

	public Action onClose;

	public void StartAnimation()
	{
		shown.Add(this);
		ManualStart();
		AfterStartAnimation();
	}

	public void Close()
	{
		Destroy(gameObject);
		if (onClose != null)
		{
			onClose();
		}
	}

	void OnDestroy()
	{
		shown.Remove(this);
	}

	protected virtual void ManualStart()
	{
	}

	protected virtual void AfterStartAnimation()
	{
	}

	public static bool PopupsShown()
	{
		return shown.Count > 0;
	}

	public static GameObject GetPopupParent()
	{
		return GuiBase.GetPopupParent();
	}
}
