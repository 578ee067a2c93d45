using System;
using UnityEngine;

public static class PrefabLibrary
{
	/// <summary>
	/// The popup prefab "Popups/" + the type's name, through its component of that type.
	/// </summary>
	public static IngamePopup GetPopup(Type type, bool required)
	{
		GameObject prefab = Resources.Load("Popups/" + type.Name) as GameObject;
		return prefab == null ? null : prefab.GetComponent(type) as IngamePopup;
	}
}
