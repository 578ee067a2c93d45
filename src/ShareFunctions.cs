/*
 * Builds share descriptions for level-ups, bonuses and purchases, each pairing an action type with
 * an image URL and text parameters. Every image path starts from GetImageFolder, which picks a
 * folder from the partner's share image size and the current language.
 */
using UnityEngine;

public static class ShareFunctions
{
	public static string GetImageFolder()
	{
		ShareImageSize shareImageSize = PartnerSetup.currentPartnerConfig.shareImageSize;
		Language lCode = LanguageConfig.CurrentLanguage;
		string folder = "wallImages50x50/";
		// Only the 200x200 size uses per-language folders: English and Russian keep their own, and
		// any other language falls back to English, so German yields wallImages/English/.
		if (shareImageSize == ShareImageSize.Size_200x200)
		{
			switch (lCode)
			{
			case Language.English:
			case Language.Russian:
				break;
			default:
				lCode = Language.English;
				break;
			}
			folder = "wallImages/" + lCode + "/";
		}
		return "http://content.example/cod/egypt/public/images/" + folder;
	}

	public static ShareObject GetShareObjectLevelUp(int level)
	{
		DictionaryFixed<string, string> parameters = new DictionaryFixed<string, string>();
		parameters.Add("level", level.ToString());
		// The image follows the highest unlocked campaign, not the level number passed in.
		string image = GetImageFolder() + "LevelUp/LevelUp" + The.progress.GetMaxUnlockedCampaign() + ".png";
		return new ShareObject(ShareActionTypes.LevelUp, image, parameters)
		{
			currentHeroLevel = level
		};
	}

	public static ShareObject GetShareObjectBonus(BonusResponse kind)
	{
		DictionaryFixed<string, string> parameters = new DictionaryFixed<string, string>();
		string image = GetImageFolder() + "Bonus/" + kind.rewardType + ".png";
		// The day is shown one-based: a stored day of 0 becomes "1".
		parameters.Add("day", (kind.day + 1).ToString());
		switch (kind.rewardType)
		{
		case RewardType.RUBIES:
		case RewardType.GOLD:
		case RewardType.LIFE:
		case RewardType.STARS:
			// Currency rewards read as the amount plus the localized type name, for example 50 and
			// the localized GOLD text; reward types not listed add no bonusAmount and keep the
			// Bonus image.
			parameters.Add("bonusAmount", kind.amount + " " + Localization.Get(kind.rewardType.ToString()));
			break;
		case RewardType.ITEM:
			parameters.Add("bonusAmount", Localization.Get(kind.name));
			image = GetImageFolder() + "Artifact/" + kind.name + ".png";
			break;
		}
		switch (kind.bonusType)
		{
		case BonusType.PER_DAY_CHAINED:
			return new ShareObject(ShareActionTypes.BonusDaily, image, parameters);
		case BonusType.REFERRAL:
			return new ShareObject(ShareActionTypes.BonusReferral, image, parameters);
		case BonusType.PER_DAY:
			return new ShareObject(ShareActionTypes.BonusPerDay, image, parameters);
		case BonusType.ONE_TIME:
			return new ShareObject(ShareActionTypes.BonusOneTime, image, parameters);
		case BonusType.VIP:
			return new ShareObject(ShareActionTypes.BonusVip, image, parameters);
		// Bonus types not listed produce null, so callers receive no share object.
		default:
			return null;
		}
	}

	public static ShareObject GetShareObjectBuyItem(PurchaseKind itemType)
	{
		DictionaryFixed<string, string> parameters = new DictionaryFixed<string, string>();
		// The price is looked up for every kind, though only ruby packs use it.
		ItemPrice itemPrice = PartnerSetup.currentPartnerConfig.prices[itemType];
		string itemName = PurchaseKind.purchase_rubies.ToString();
		ShareActionTypes type = ShareActionTypes.BuyItem;
		if (itemType == PurchaseKind.premium_account)
		{
			itemName = PurchaseKind.premium_account.ToString();
			type = ShareActionTypes.BuyVip;
		}
		else if (itemType == PurchaseKind.no_ads)
		{
			itemName = PurchaseKind.no_ads.ToString();
			type = ShareActionTypes.BuyNoAds;
		}
		else
		{
			// Any kind other than premium or no-ads is shared as a ruby pack with the summed
			// count, so 100 base plus 20 bonus gives "120".
			parameters.Add("rubies", (itemPrice.baseRubies + itemPrice.bonusRubies).ToString());
		}
		string image = GetImageFolder() + "Items/" + itemName + ".png";
		return new ShareObject(type, image, parameters)
		{
			itemType = itemType
		};
	}
}
