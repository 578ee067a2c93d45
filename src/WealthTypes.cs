public enum WealthType {
    RUBIES,
    LIVES,
    PREMIUM_ACCOUNT,
    NO_ADS,
    BONUS_RUBIES
}

public enum TransactionType {
    PurchaseRubies,
    PurchaseLives,
    LifeGift,
    BonusIncome,
    LifeIncomeByTimer,
    SpendLife,
    ReturnLife
}

public enum PurchaseKind {
    purchase_rubies,
    premium_account,
    no_ads
}

/// <summary>unknown, the zero value, is what a gift whose type cannot be read keeps.</summary>
public enum GiftType {
    unknown,
    receive_living
}

/// <summary>
/// Wallet settings.
/// </summary>
public static class RubySetup {
    public const int MaxLives = 5;
    public const int LifeToRubyRatio = 10;
}
