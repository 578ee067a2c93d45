/*
 * Hands this object's UITexture to the linked TextureByLanguage, which adopts it as its target, on
 * Awake, each OnEnable and every language change until destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
[ExecuteInEditMode]
public class TextureByLanguageLoader : MonoBehaviour
{
	public TextureByLanguage textureByLanguage;
	
	private UITexture texture;

	void Awake()
	{
		texture = gameObject.GetComponent<UITexture>();
		UpdateLanguage();
		
		GuiBase.onLanguageChange += UpdateLanguage;	
	}

	void OnDestroy()
	{
		GuiBase.onLanguageChange -= UpdateLanguage;	
	}

	void OnEnable()
	{
		UpdateLanguage();
	}
	
	public void UpdateLanguage()
	{
		if(textureByLanguage != null)
		{
			textureByLanguage.UpdateLanguage(texture);
		}
	}
}
