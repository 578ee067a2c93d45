/*
 * Sets a UITexture's main texture from the current language and makes it pixel-perfect, reapplying
 * on Start, each OnEnable and every GuiBase.onLanguageChange raised between Awake and OnDestroy.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextureByLanguage : MonoBehaviour
{
	public Texture2D EnglishTexture;
	public Texture2D RussianTexture;
	public Texture2D DutchTexture;
	public Texture2D GermanTexture;
	public Texture2D FrenchTexture;
	public Texture2D SpanishTexture;
	
	internal UITexture logoObject; 
	
	// Use this for checking initial language always at the start level
	void Start()
	{ 
		// Replaces any target a loader set earlier with this object's own UITexture, possibly
		// null.
		logoObject = transform.GetComponent<UITexture>();
		
		UpdateLanguage();
	}
	
	/// <summary>
	/// The first enable comes before Start, so it changes nothing unless a loader has already set a
	/// target.
	/// </summary>
	void OnEnable () 
	{
		UpdateLanguage();
	}

	void Awake()
	{
		GuiBase.onLanguageChange += UpdateLanguage;	
	}		

	void OnDestroy()
	{
		GuiBase.onLanguageChange -= UpdateLanguage;	
	}
	
	public void UpdateLanguage()
    {
		UpdateLanguage(null);
	}

	public void UpdateLanguage(UITexture newLogoObject)
    {
		// A non-null argument becomes the target for all later calls.
		if(newLogoObject != null)
		{
			logoObject = newLogoObject;
		}


		if(logoObject != null)
		{		
			// Each non-English language is used only if its texture is set; otherwise, or for any
			// other language, English is used, and with no English texture nothing changes.
			if(LanguageConfig.CurrentLanguage == Language.Spanish && SpanishTexture != null)
			{
				logoObject.mainTexture = SpanishTexture;
				logoObject.MakePixelPerfect();			
			}
			else if(LanguageConfig.CurrentLanguage == Language.Russian && RussianTexture != null)
			{
				logoObject.mainTexture = RussianTexture;
				logoObject.MakePixelPerfect();
			}
			else if(LanguageConfig.CurrentLanguage == Language.German && GermanTexture != null)
			{
				logoObject.mainTexture = GermanTexture;
				logoObject.MakePixelPerfect();
			}
			else if(LanguageConfig.CurrentLanguage == Language.French && FrenchTexture != null)
			{
				logoObject.mainTexture = FrenchTexture;
				logoObject.MakePixelPerfect();
			}
			else if(LanguageConfig.CurrentLanguage == Language.Dutch && DutchTexture != null)
			{
				logoObject.mainTexture = DutchTexture;
				logoObject.MakePixelPerfect();
			}
			else if(EnglishTexture != null)
			{
				logoObject.mainTexture = EnglishTexture;
				logoObject.MakePixelPerfect();
			}
		}
	}
}
