/*
 * Checks scene components: a logo texture chosen by language, touch forwarding from a board cell
 * to its candy, and the values the project config sets. The private Candy behaviour records each
 * mouse message it gets so the touch test can compare the list.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void TheLogoSwapsItsTextureWhenTheLanguageChanges()
    {
        GlobalSetup.SetProjectConfig(null);
        var logo = new GameObject("Logo");
        UITexture texture = logo.AddComponent<UITexture>();
        TextureByLanguage byLanguage = logo.AddComponent<TextureByLanguage>();
        byLanguage.EnglishTexture = new Texture2D(10, 10, TextureFormat.RGB24, false);
        byLanguage.RussianTexture = new Texture2D(20, 8, TextureFormat.RGB24, false);
        var other = new GameObject("OtherLogo");
        UITexture otherTexture = other.AddComponent<UITexture>();
        Engine.Frame();
        // After one frame the logo shows its English texture.
        Assert.Same(byLanguage.EnglishTexture, texture.mainTexture);

        // Setting the language swaps the texture at once, without a frame, and the widget takes
        // the new texture's 20 by 8 size.
        LanguageConfig.CurrentLanguage = Language.Russian;
        Assert.Same(byLanguage.RussianTexture, texture.mainTexture);
        Assert.Equal((20, 8), (texture.width, texture.height));
        // Chinese is not an allowed language, so Russian stays in place.
        LanguageConfig.CurrentLanguage = Language.Chinese;
        Assert.Equal(Language.Russian, LanguageConfig.CurrentLanguage);

        // The loader links OtherLogo's widget to the same TextureByLanguage, so the next language
        // change updates it too.
        other.AddComponent<TextureByLanguageLoader>().textureByLanguage = byLanguage;
        LanguageConfig.CurrentLanguage = Language.English;
        Assert.Same(byLanguage.EnglishTexture, otherTexture.mainTexture);
    }

    private class Candy : MonoBehaviour
    {
        public readonly List<string> got = new List<string>();
        void OnMouseDown() { got.Add("down"); }
        void OnMouseUp() { got.Add("up"); }
        void OnMouseDrag() { got.Add("drag"); }
    }

    [Fact]
    public void ATouchReachesTheCandyOnlyWhenTheBoardTakesInput()
    {
        GameLogic board = new GameObject("Board").AddComponent<GameLogic>();
        Candy candy = new GameObject("Candy").AddComponent<Candy>();
        var cell = new GameObject("Cell");
        cell.AddComponent<CellContent>().cell = new Cell { candy = candy.gameObject };
        cell.AddComponent<CellContentTouch>();
        Engine.Frame();

        cell.SendMessage("OnMouseDown");
        board.inputLocked = true;
        cell.SendMessage("OnMouseDown");
        cell.SendMessage("OnMouseUp");
        cell.SendMessage("OnMouseDrag");
        board.inputLocked = false;
        board.customTouch = c => c == cell.GetComponent<CellContent>();
        cell.SendMessage("OnMouseDown");
        board.customTouch = null;
        GiftSentPopup.ShowPopup();
        cell.SendMessage("OnMouseDown");
        // The expected list means one of the first two presses arrives, release and drag arrive
        // even with input locked, and the presses under a custom touch claiming the cell or under
        // an open popup never reach the candy.
        Assert.Equal(new[] { "down", "up", "drag" }, candy.got);
    }

    [Fact]
    public void TheProjectConfigSetsTheGameIdDeviceAndVersions()
    {
        GlobalSetup.SetProjectConfig(null);
        Assert.Equal("puz", GlobalSetup.gameId);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, GlobalSetup.deviceID);
        Assert.Equal(BuildTargetGroupDaldeRio.Standalone, GlobalSetup.platform);
        Assert.Equal(1, GlobalSetup.BuildVersion);
        Assert.Equal("1.1", GlobalSetup.GameVersion);
        Assert.True(GlobalSetup.IsLanguageAllowed(Language.Dutch));
        Assert.False(GlobalSetup.IsLanguageAllowed(Language.German));
        Assert.False(GlobalSetup.IsLanguageAllowed(Language.Chinese));

        GlobalSetup.EnableDeveloper();
        Assert.False(PartnerSetup.currentPartnerConfig.multiplayerDisabled);
        Assert.True(PartnerSetup.currentPartnerConfig.fullMultiplayer);
        // This leaves the static partner config, which GameTest does not reset, with multiplayer
        // disabled for later tests.
        PartnerSetup.currentPartnerConfig.multiplayerDisabled = true;
    }
}
