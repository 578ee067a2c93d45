/*
 * Sets the sprite name of the UISprite component on a transform.
 */
using UnityEngine;

public static class SdUtils
{
	public static void SetSpriteName(Transform t, string spriteName)
	{
		t.GetComponent<UISprite>().spriteName = spriteName;
	}
}
