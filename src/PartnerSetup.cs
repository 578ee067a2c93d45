/// <summary>
/// Defines the single Standalone partner, the item prices and the partner settings. ItemPrice
/// splits the rubies a purchase brings into base and bonus, and PartnerSetup holds the current
/// partner with its configuration.
/// </summary>
public enum Partner {
    Standalone
}

public class ItemPrice {
    public float price;
    public int baseRubies;
    public int bonusRubies;

    public ItemPrice(float price, int baseRubies, int bonusRubies) {
        this.price = price;
        this.baseRubies = baseRubies;
        this.bonusRubies = bonusRubies;
    }

    /// <summary>
    /// purchase_rubies gives 100 plus 20, which is 120; premium_account and no_ads give 0.
    /// </summary>
    public int GetValue() {
        return baseRubies + bonusRubies;
    }
}

public class PartnerConfig {
    public DictionaryFixed<PurchaseKind, ItemPrice> prices;
    public string partnerCurrencyIcon;
    public string partnerShareIcon;
    public ShareImageSize shareImageSize;
    public bool authDisabled;
    public bool profilesEnabled;
    public bool keyOptionsEnabled;
    public bool fullMultiplayer;
    public bool multiplayerDisabled;
}

/// <summary>
/// The partner this build is made for, and its settings.
/// </summary>
public static class PartnerSetup {
    public static Partner partner = Partner.Standalone;

    /// <summary>
    /// Of the flags, only multiplayerDisabled is set; the other booleans keep their default of
    /// false.
    /// </summary>
    public static PartnerConfig currentPartnerConfig = new PartnerConfig {
        prices = new DictionaryFixed<PurchaseKind, ItemPrice> {
            {PurchaseKind.purchase_rubies, new ItemPrice(0.99f, 100, 20)},
            {PurchaseKind.premium_account, new ItemPrice(4.99f, 0, 0)},
            {PurchaseKind.no_ads, new ItemPrice(1.99f, 0, 0)}
        },
        partnerCurrencyIcon = string.Empty,
        partnerShareIcon = string.Empty,
        shareImageSize = ShareImageSize.Size_200x200,
        multiplayerDisabled = true
    };
}
