/*
 * Drives the game's ad and monetization code and checks what the player sees: the house banner,
 * the interstitial count, the remove-ads and more-games buttons, the rate and premium prompts, and
 * analytics hits. Each test gets a fresh engine and empty PlayerPrefs from GameTest, so counters
 * kept in static fields are read against their value from before the call.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void TheHouseAdFallsBackToItsBuiltInBannerAndAClickOpensItsLink()
    {
        GameObject fake = new GameObject("Fake");
        HouseAdLoader loader = new GameObject("HouseAds").AddComponent<HouseAdLoader>();
        loader.houseAdPrefab = (GameObject)Resources.Load("HouseAdNew");
        loader.houseAdPrefabFake = fake;
        // 0.3 seconds of engine time lets the loader finish; after that the placeholder object
        // must be hidden and a HouseAdNew present, its texture 300 pixels wide.
        Engine.Run(0.3f);

        Assert.False(fake.activeSelf);
        HouseAdNew banner = Find<HouseAdNew>();
        Assert.Equal(300, ((Texture2D)banner.GetComponent<UITexture>().mainTexture).width);
        banner.SendMessage("OnClick");
        Engine.Frame();
        Assert.NotNull(Application.lastURL);
    }

    [Fact]
    public void WithTheNoAdsPrefNoBannerIsAdded()
    {
        PlayerPrefs.SetInt("noads", 1);
        Assert.False(ZenmerexHelper.ShowAds());
        new GameObject("HouseAds").AddComponent<HouseAdLoader>().houseAdPrefab = (GameObject)Resources.Load("HouseAdNew");
        Engine.Frame();
        Assert.Null(Find<HouseAdNew>());
    }

    [Fact]
    public void TheInterstitialIsPreloadedThenShown()
    {
        ZenmerexHelper.PreloadFullScreenAd();
        // InterstitialAd.shown is static and GameTest does not reset it, so the test expects
        // exactly one more than before.
        int shown = InterstitialAd.shown;
        ZenmerexHelper.ShowFullscreenAd();
        Assert.Equal(shown + 1, InterstitialAd.shown);
    }

    [Fact]
    public void RemoveAdsOpensThePaymentWindowAndMoreGamesOpensTheStorePage()
    {
        new GameObject("RemoveAds").AddComponent<removeads>().SendMessage("OnClick");
        Assert.NotNull(Find<PaymentWindowPopup>());
        new GameObject("MoreGames").AddComponent<MoreGamesButton>().SendMessage("OnClick");
        Assert.Equal("market://search?q=pub:Puzzle+Games+-+ZenmerexGames", Application.lastURL);
    }

    [Fact]
    public void TheRateQuestionComesEveryFifthLevelUntilRated()
    {
        GlobalSetup.SetProjectConfig(null);
        ZenmerexHelper.CheckRate();
        Assert.Equal(0, PlayerPrefs.GetInt("ratelevel"));
        The.level = new LevelConfig { Index = 4 };
        // With level Index 4, the first four calls show no RatePopup and the fifth does; once Rate
        // has opened the store page and closed it, five more calls bring none back.
        for (int i = 0; i < 4; i++) ZenmerexHelper.CheckRate();
        Assert.Null(Find<RatePopup>());
        ZenmerexHelper.CheckRate();
        Find<RatePopup>().Rate();
        Assert.Equal("market://details?id=com.example.puzzle", Application.lastURL);
        Assert.False(IngamePopup.PopupsShown());
        for (int i = 0; i < 5; i++) ZenmerexHelper.CheckRate();
        Assert.Null(Find<RatePopup>());
    }

    [Fact]
    public void ThePremiumOfferComesOnEveryTwentiethLevel()
    {
        // Indexes 0 and 19 both leave no VipPopup; index 40 brings one.
        foreach (int index in new[] { 0, 19 })
        {
            The.level = new LevelConfig { Index = index };
            ZenmerexHelper.CheckNoAds();
        }
        Assert.Null(Find<VipPopup>());
        The.level = new LevelConfig { Index = 40 };
        ZenmerexHelper.CheckNoAds();
        Assert.NotNull(Find<VipPopup>());
    }

    [Fact]
    public void ScreenAndEventHitsGoToAnalytics()
    {
        ZenmerexHelper.SendAppScreenHit("Map");
        ZenmerexHelper.SendEventHit("Level", "Won", "12", 3);
        Assert.Equal(new[] { "screen Map", "event Level/Won/12/3" }, Analytics.gua.hits.GetRange(Analytics.gua.hits.Count - 2, 2));
    }
}
