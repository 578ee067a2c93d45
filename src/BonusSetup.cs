using System.Collections.Generic;

public static class BonusSetup {
    /// <summary>The bonuses a premium (VIP) purchase brings.</summary>
    public static List<BonusResponse> premiumBonuses = new List<BonusResponse> {
        new BonusResponse {rewardType = RewardType.RUBIES, bonusType = BonusType.VIP, amount = 50, name = "premium"}
    };

    /// <summary>Credits each rubies reward and returns the bonuses.</summary>
    public static List<BonusResponse> ProcessAndGetPremiumBonuses() {
        foreach (BonusResponse bonus in premiumBonuses) {
            if (bonus.rewardType == RewardType.RUBIES) {
                Wealth.Add(WealthType.RUBIES, bonus.amount, TransactionType.BonusIncome);
            }
        }
        return new List<BonusResponse>(premiumBonuses);
    }
}
