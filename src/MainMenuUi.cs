using UnityEngine;

public class MainMenuUi : MonoBehaviour 
{
	public UIButton playButton;
	public GameObject playButtonLoading;
	public UISprite playButtonLoadingProgress;
	public UISlider playButtonLoadingSlider;
	public UISprite blackFade;
	public MoreGamesButton moreGamesButton;
	public UIButton levelEditorButton;
	private LoginButtons loginbuttons;

	public static MainMenuUi instance;

	/*****
	 * Fades the menu in from black.
	 * The black sprite and its parent are placed on the (0,0,0) position of the UIRoot,
	 * the sprite is scaled to cover the screen and its alpha is tweened out.
	 */
	public void StartFade()
	{
		// The fade runs only once per black screen and only if a fade sprite is assigned; the flag
		// is cleared after starting.
		bool wasFading = (LoaderLogic.WasBlackScreen && blackFade != null);

		//play the fade animation
		if(wasFading)
		{
			blackFade.color = Color.black;
			// Bring the blackfade sprite on top.
			blackFade.transform.localPosition = new Vector3(0,0,0);
			Transform parent = blackFade.transform.parent;
			// And bring its parent to the UIRoot position
			parent.localPosition = new Vector3(0,0,0);
			
			// Increase the width (and height) of the sprite with a factor 3
			blackFade.width = (int)(GuiBase.GetUIRootWidth()*3);
			blackFade.height = (int)(GuiBase.GetUIRootHeight()*3);
			
			// Start a tween object
			TweenAlpha tween = TweenAlpha.Begin(parent.gameObject, 1.0f, 0.0f);
			// Alpha tweens from 1 to 0 over one second after a two second hold; the parent is
			// hidden once it finishes.
			tween.delay = 2;
			tween.from = 1;

			EventDelegate.Set(tween.onFinished, delegate() { NGUITools.SetActive(parent.gameObject, false); });
			
			// The parent must be active for the tween to play.
			NGUITools.SetActive(parent.gameObject, true);
			
			// clear flag
			LoaderLogic.WasBlackScreen = false;
		}

		//if no blackfade is present, log warning
		if(blackFade == null)
		{
			Debug.LogWarning("No fade prefab found for mainmenu ui");
		}
	}

	private void Awake()
	{
		SyncMoreGamesButton();

		loginbuttons = GetComponent<LoginButtons>();
		// Login state changes re-sync the more games button.
		loginbuttons.callback = SyncMoreGamesButton;

		instance = this;
	}

	private void Start()
	{
		NGUITools.SetActive(playButtonLoading.gameObject, false);
		Show();
		StartFade();
	}

	public void PlayGame()
	{
		loginbuttons.HideAllButtons();
		
		if(playButtonLoading != null)
		{
			NGUITools.SetActive(playButtonLoading, true);
		}

		ScenesLogic.LoadMapOrGame();
		
		ZenmerexHelper.PreloadFullScreenAd();
		
		if(moreGamesButton != null)
		{
			moreGamesButton.Remove();
		}
	}

	internal void SyncMoreGamesButton()
	{
		if(moreGamesButton != null)
		{
			moreGamesButton.Sync();
		}
	}
	
	public void OpenLevelEditor()
	{
		LevelEditorPopup.ShowPopup(null);
	}

	/// <summary>
	/// Progress goes to both the fill sprite and the slider, whichever is assigned; does nothing
	/// before Awake set the instance.
	/// </summary>
	public static void SetProgress(float progress)
	{
		if(instance != null)
		{
			if(instance.playButtonLoadingProgress != null)
			{
				instance.playButtonLoadingProgress.fillAmount = progress;
			}
			
			if(instance.playButtonLoadingSlider != null)
			{
				instance.playButtonLoadingSlider.value = progress;
			}
		}
	}

	public void Show ()
	{
		NGUITools.SetActive(this.gameObject, true);

		if(levelEditorButton != null)
		{
			// The level editor button is shown only when the editor is enabled in the global
			// setup.
			NGUITools.SetActive(levelEditorButton.gameObject, GlobalSetup.editorEnabled);
		}
	}
}
