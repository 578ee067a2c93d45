/*
 * Checks the share posts built for level-ups, bonuses and purchases, the image folder chosen by
 * partner image size and language, and the social network icon. Images is the base that every
 * expected image path starts with.
 */
using UnityEngine;
using Xunit;

public class ShareTests : GameTest
{
    private const string Images = "http://content.example/cod/egypt/public/images/";

    [Fact]
    public void LevelUpBonusAndPurchasePostsGoToTheSocialNetwork()
    {
        StartGame();
        ShareObject levelUp = ShareFunctions.GetShareObjectLevelUp(7);
        // The level-up image comes from the English folder and is named after the first campaign.
        Assert.Equal(Images + "wallImages/English/LevelUp/LevelUpFirstCampaign.png", levelUp.image);
        Assert.Equal(("7", 7), (levelUp.parameters["level"], levelUp.currentHeroLevel));
        The.paymentService.CallStreamPublish(levelUp, false);
        Assert.StartsWith("LevelUp " + levelUp.image, SocialNetwork.lastPost);

        ShareObject bonus = ShareFunctions.GetShareObjectBonus(new BonusResponse { rewardType = RewardType.RUBIES, bonusType = BonusType.PER_DAY, amount = 5 });
        // A PER_DAY bonus of 5 rubies yields day "1" and the amount as "5 rubies"; an item bonus
        // takes its picture from the Artifact folder by item name.
        Assert.Equal((ShareActionTypes.BonusPerDay, "1", "5 rubies"), (bonus.type, bonus.parameters["day"], bonus.parameters["bonusAmount"]));
        ShareObject item = ShareFunctions.GetShareObjectBonus(new BonusResponse { rewardType = RewardType.ITEM, bonusType = BonusType.VIP, name = "Hammer" });
        Assert.Equal((ShareActionTypes.BonusVip, Images + "wallImages/English/Artifact/Hammer.png"), (item.type, item.image));

        ShareObject rubies = ShareFunctions.GetShareObjectBuyItem(PurchaseKind.purchase_rubies);
        // The rubies parameter is 120, the full value with bonus, and the VIP post has a picture
        // named after its purchase kind and no parameters.
        Assert.Equal((ShareActionTypes.BuyItem, "120"), (rubies.type, rubies.parameters["rubies"]));
        ShareObject vip = ShareFunctions.GetShareObjectBuyItem(PurchaseKind.premium_account);
        Assert.Equal((ShareActionTypes.BuyVip, Images + "wallImages/English/Items/premium_account.png"), (vip.type, vip.image));
        Assert.Empty(vip.parameters);
    }

    [Fact]
    public void TheImageFolderFollowsThePartnersSizeAndTheLanguage()
    {
        GlobalSetup.SetProjectConfig(null);
        LanguageConfig.CurrentLanguage = Language.Spanish;
        // Spanish gets the English folder here; with 50x50 images the folder has no language part
        // at all.
        Assert.Equal(Images + "wallImages/English/", ShareFunctions.GetImageFolder());
        LanguageConfig.CurrentLanguage = Language.Russian;
        Assert.Equal(Images + "wallImages/Russian/", ShareFunctions.GetImageFolder());
        PartnerSetup.currentPartnerConfig.shareImageSize = ShareImageSize.Size_50x50;
        Assert.Equal(Images + "wallImages50x50/", ShareFunctions.GetImageFolder());
        // The shared partner size and the language are set back so later tests start with 200x200
        // and English.
        PartnerSetup.currentPartnerConfig.shareImageSize = ShareImageSize.Size_200x200;
        LanguageConfig.CurrentLanguage = Language.English;
    }

    [Fact]
    public void TheSocialNetworkIconIsHiddenWithoutAPartnerIcon()
    {
        var go = new GameObject("Icon");
        UISprite sprite = go.AddComponent<UISprite>();
        go.AddComponent<SocialNetworkIcon>();
        Assert.False(go.activeSelf);
        PartnerSetup.currentPartnerConfig.partnerShareIcon = "wall";
        go.SetActive(true);
        PartnerSetup.currentPartnerConfig.partnerShareIcon = string.Empty;
        Assert.Equal("wall", sprite.spriteName);
    }
}
