public static class Share
{
	public static string GetPartnerShareIcon()
	{
		return PartnerSetup.currentPartnerConfig.partnerShareIcon;
	}
}

/// <summary>
/// A wall post: what happened, its picture and the parameters of its text.
/// </summary>
public class ShareObject
{
	public ShareActionTypes type;
	public string image;
	public DictionaryFixed<string, string> parameters;
	public int currentHeroLevel;
	public PurchaseKind itemType;

	public ShareObject(ShareActionTypes type, string image, DictionaryFixed<string, string> parameters)
	{
		this.type = type;
		this.image = image;
		this.parameters = parameters;
	}
}

public enum ShareActionTypes
{
	LevelUp,
	BonusDaily,
	BonusReferral,
	BonusPerDay,
	BonusOneTime,
	BonusVip,
	BuyItem,
	BuyVip,
	BuyNoAds
}

public enum ShareImageSize
{
	Size_50x50,
	Size_200x200
}
