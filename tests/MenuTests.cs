/*
 * Builds the main menu after a game start and checks its scenes and widgets: the fade from black,
 * the play button's loading state and progress, the scene and game kind each entry point picks,
 * and the level editor button and popup. StartGame loads the MainMenu scene, and BuildMainMenu
 * returns the menu UI the test drives.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void StartLoadsTheMainMenuWhichFadesInFromBlack()
    {
        StartGame();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.NotNull(The.progress);
        Assert.Equal(RubySetup.MaxLives, Wealth.Get(WealthType.LIVES));

        MainMenuUi ui = Program.BuildMainMenu();
        Engine.Frame();
        Assert.False(ui.levelEditorButton.gameObject.activeSelf);
        GameObject panel = ui.blackFade.transform.parent.gameObject;
        Assert.Equal(Color.black, ui.blackFade.color);
        // The fade sprite is three screen widths wide; its panel is still up after 2.5 seconds and
        // gone by 3.1.
        Assert.Equal(Screen.width * 3, ui.blackFade.width);
        Engine.Run(2.5f);
        Assert.True(panel.activeSelf);
        Engine.Run(0.6f);
        Assert.False(panel.activeSelf);
        Assert.False(LoaderLogic.WasBlackScreen);
        Assert.True(Integration.instance != null);
    }

    [Fact]
    public void PlayHidesTheLoginLoadsTheMapAndShowsProgress()
    {
        StartGame();
        MainMenuUi ui = Program.BuildMainMenu();
        Engine.Frame();
        Assert.False(ui.playButtonLoading.activeSelf);

        ui.PlayGame();

        Assert.Equal("Map", Application.loadedLevelName);
        Assert.False(ui.GetComponent<LoginButtons>().buttons[0].activeSelf);
        Assert.True(ui.playButtonLoading.activeSelf);
        Assert.False(ui.moreGamesButton.gameObject.activeSelf);
        // SetProgress is static, yet it shows on this menu's radial fill and its slider alike.
        MainMenuUi.SetProgress(0.4f);
        Assert.Equal(0.4f, ui.playButtonLoadingProgress.fillAmount);
        Assert.Equal(0.4f, ui.playButtonLoadingSlider.value);
    }

    [Fact]
    public void PlayWithAChosenLevelLoadsTheGameAsCampaign()
    {
        StartGame();
        The.gameKind = GameKind.LevelEditor;
        The.nextLevel = new LevelConfig { Index = 3 };
        // Though the kind was LevelEditor, a chosen nextLevel makes PlayGame load the Game scene
        // and set the kind back to Campaign.
        Program.BuildMainMenu().PlayGame();
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(GameKind.Campaign, The.gameKind);
    }

    [Fact]
    public void LevelEditorButtonShowsOnlyWhenEnabledAndItsPopupLoadsEachKind()
    {
        StartGame();
        MainMenuUi ui = Program.BuildMainMenu();
        // GameTest clears editorEnabled, so the button shows only after the flag is set and Show
        // runs again.
        ui.Show();
        Assert.False(ui.levelEditorButton.gameObject.activeSelf);
        GlobalSetup.editorEnabled = true;
        ui.Show();
        Assert.True(ui.levelEditorButton.gameObject.activeSelf);

        ui.OpenLevelEditor();
        LevelEditorPopup popup = Find<LevelEditorPopup>();
        Assert.True(IngamePopup.PopupsShown());
        popup.LoadEditorButton();
        Assert.Equal(("LevelEditor", GameKind.LevelEditor), (Application.loadedLevelName, The.gameKind));
        popup.LoadUnCheckedLevelButton();
        Assert.Equal(("Game", GameKind.UncheckedLevels), (Application.loadedLevelName, The.gameKind));
        popup.LoadCheckedLevelButton();
        Assert.Equal(("Game", GameKind.CheckedLevels), (Application.loadedLevelName, The.gameKind));
    }
}
