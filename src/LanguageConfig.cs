public static class LanguageConfig
{
	private static Language currentLanguage = Language.English;

	/// <summary>
	/// Only an allowed language is taken; each change is announced through GuiBase.onLanguageChange.
	/// </summary>
	public static Language CurrentLanguage
	{
		get { return currentLanguage; }
		set
		{
			if (!GlobalSetup.IsLanguageAllowed(value))
			{
				return;
			}
			currentLanguage = value;
			if (GuiBase.onLanguageChange != null)
			{
				GuiBase.onLanguageChange();
			}
		}
	}
}
