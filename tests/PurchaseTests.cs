/*
 * Runs purchases through Payments after a game start and checks price data, the error popup,
 * credited wealth, the server balance and bonuses; Store.PayNextPurchase makes the next purchase
 * succeed, and without it the purchase fails. Fake purchases, the currency icon and the payment
 * service proxy are covered too.
 */
using UnityEngine;
using Xunit;

public class PurchaseTests : GameTest
{
    [Fact]
    public void AnUnpaidPurchaseShowsThePaymentErrorAndAPaidOneCreditsTheRubies()
    {
        StartGame();
        Assert.Equal("0.99", Payments.GetItemPrice(PurchaseKind.purchase_rubies));
        // The 120 rubies sold are the base 100 plus a bonus of 20.
        Assert.Equal(120, Payments.GetItemValue(PurchaseKind.purchase_rubies));
        Assert.Equal(100, Payments.GetItemBaseValue(PurchaseKind.purchase_rubies));
        Assert.Equal(20, Payments.GetItemBonusValue(PurchaseKind.purchase_rubies));

        Payments.Purchase(PurchaseKind.purchase_rubies);
        Assert.NotNull(Find<PaymentErrorPopup>());
        Assert.Equal(0, Wealth.Get(WealthType.RUBIES));

        Store.PayNextPurchase();
        Payments.Purchase(PurchaseKind.purchase_rubies);
        Assert.Equal(120, Wealth.Get(WealthType.RUBIES));
        // The credit must show both in Wealth and in the test server's RUBIES balance.
        Assert.Equal(120, server.GetBalance("RUBIES"));
    }

    [Fact]
    public void PremiumTurnsAdsOffGivesItsBonusesAndShowsThem()
    {
        StartGame();
        Store.PayNextPurchase();
        Payments.Purchase(PurchaseKind.premium_account);
        Assert.True(Wealth.IsPremiumAccount());
        Assert.False(ZenmerexHelper.ShowAds());
        Assert.Equal(50, Wealth.Get(WealthType.RUBIES));
        Assert.Equal(BonusType.VIP, Auth.loginData.bonuses[0].bonusType);
        Assert.NotNull(Find<GiftsAndBonusesPopup>());
    }

    [Fact]
    public void FakePurchasesSkipTheStore()
    {
        StartGame();
        GlobalSetup.fakePurchases = true;
        Payments.Purchase(PurchaseKind.no_ads);
        Assert.True(Wealth.IsNoAdsAccount());
        Assert.Null(Find<PaymentErrorPopup>());
    }

    [Fact]
    public void TheCurrencyIconFollowsThePartnerConfig()
    {
        var go = new GameObject("Icon");
        UISprite sprite = go.AddComponent<UISprite>();
        go.AddComponent<PaymentsCurrencyIcon>();
        // With no partner currency icon set, adding the component leaves the object inactive.
        Assert.False(go.activeSelf);

        PartnerSetup.currentPartnerConfig.partnerCurrencyIcon = "coin";
        go.SetActive(true);
        // The config is cleared before the assertion, so the sprite name must have been taken when
        // the object was activated.
        PartnerSetup.currentPartnerConfig.partnerCurrencyIcon = string.Empty;
        Assert.Equal("coin", sprite.spriteName);
    }

    [Fact]
    public void TheProxyForwardsToTheRealService()
    {
        GlobalSetup.SetProjectConfig(null);
        // Passing true here yields a ProxyPaymentService; its client ID, parsed uid, partner name
        // and language are all read through it.
        AbstractPaymentService service = PaymentSystemFactory.CreatePaymentService(new GameObject("Holder"), string.Empty, true);
        Assert.IsType<ProxyPaymentService>(service);
        Assert.Equal(GlobalSetup.deviceID, service.GetClientId());
        service.ParseParams("player-7");
        Assert.Equal("player-7", service.GetAuthRequest().uid);
        Assert.Equal("Standalone", service.GetPartnerName());
        Assert.Equal(Language.English, service.GetDefaultLanguage());
    }
}
