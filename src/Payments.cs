/*
 * Wraps the payment service held in The.paymentService and the current partner's price table.
 * CreatePaymentService must run before InitPaymentService and Purchase, which use that field
 * without checking it. Purchase either hands off to the service or, when fake purchases are on,
 * credits the item directly through PurchaseMade. PurchaseMade applies the result to Wealth and
 * saves state. Each price lookup returns zero with a warning when the partner config has no entry.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public static class Payments {
    public static void CreatePaymentService(GameObject holder) {
        The.paymentService = PaymentSystemFactory.CreatePaymentService(holder, string.Empty, false);
        // ParseParams runs right after creation, so the service is configured before
        // InitPaymentService is called.
        The.paymentService.ParseParams(string.Empty);
    }

    public static void InitPaymentService() {
        try {
            The.paymentService.Init(string.Empty);
        } catch (Exception e) {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Both enchantment kinds set the noads pref, grant the enchantment, append the premium bonuses
    /// to the login data and show the popup if a callback is registered. Every other kind counts as
    /// a ruby pack. Each branch ends with SaveCurrentState so the change persists.
    /// </summary>
    public static void PurchaseMade(PurchaseKind type, int balance, int amountAdded) {
        switch (type) {
            case PurchaseKind.premium_account:
                PlayerPrefs.SetInt("noads", 1);
                Wealth.GiveEnchant(WealthType.PREMIUM_ACCOUNT);
                Auth.loginData.bonuses.AddRange(BonusSetup.ProcessAndGetPremiumBonuses());
                if (IntegrationCallbacks.ShowGiftsAndBonusesPopup != null) {
                    IntegrationCallbacks.ShowGiftsAndBonusesPopup();
                } else {
                    Debug.LogError("GuiCallbacks.ShowGiftsAndBonusesPopup not set");
                }
                Wealth.SaveCurrentState();
                break;
            case PurchaseKind.no_ads:
                PlayerPrefs.SetInt("noads", 1);
                Wealth.GiveEnchant(WealthType.NO_ADS);
                Auth.loginData.bonuses.AddRange(BonusSetup.ProcessAndGetPremiumBonuses());
                if (IntegrationCallbacks.ShowGiftsAndBonusesPopup != null) {
                    IntegrationCallbacks.ShowGiftsAndBonusesPopup();
                } else {
                    Debug.LogError("GuiCallbacks.ShowGiftsAndBonusesPopup not set");
                }
                Wealth.SaveCurrentState();
                break;
            default:
                // Only amountAdded is credited here; for example, amountAdded 100 adds 100 rubies
                // under PurchaseRubies.
                Wealth.Add(WealthType.RUBIES, amountAdded, TransactionType.PurchaseRubies);
                Wealth.SaveCurrentState();
                break;
        }
    }

    public static float GetItemPriceFloat(PurchaseKind type) {
        // The ContainsKey guard keeps a missing price from throwing KeyNotFoundException and
        // returns 0 instead.
        if (PartnerSetup.currentPartnerConfig.prices.ContainsKey(type)) {
            return PartnerSetup.currentPartnerConfig.prices[type].price;
        }
        Debug.LogWarning("No price for: " + type + " Partner:" + PartnerSetup.partner);
        return 0f;
    }

    public static int GetItemValue(PurchaseKind type) {
        if (PartnerSetup.currentPartnerConfig.prices.ContainsKey(type)) {
            return PartnerSetup.currentPartnerConfig.prices[type].GetValue();
        }
        Debug.LogWarning("Unable to find currentParter config price for " + type + " while getting Item Value");
        return 0;
    }

    public static void Purchase(PurchaseKind type) {
        if (GlobalSetup.fakePurchases) {
            // The balance argument is the current rubies plus the item value, and amountAdded is
            // the item value. For example, 50 rubies and a 100 value give PurchaseMade(type, 150,
            // 100).
            PurchaseMade(type, Wealth.Get(WealthType.RUBIES) + Payments.GetItemValue(type), Payments.GetItemValue(type));
            return;
        }
        The.paymentService.Purchase(type);
    }

    public static string GetItemPrice(PurchaseKind type) {
        // With no service created, callers get an empty string rather than a
        // NullReferenceException.
        if (!PaymentServiceExists()) {
            Debug.Log("Payment Service is null => while getting item price " + type);
            return string.Empty;
        }
        return The.paymentService.GetItemPrice(type);
    }

    /// <summary>
    /// Base and bonus ruby values come from the same price entry, and each falls back to 0 when the
    /// entry is missing.
    /// </summary>
    internal static int GetItemBaseValue(PurchaseKind type) {
        if (PartnerSetup.currentPartnerConfig.prices.ContainsKey(type)) {
            return PartnerSetup.currentPartnerConfig.prices[type].baseRubies;
        }
        Debug.LogWarning("Unable to find currentParter config price for " + type + " while getting Base Ruby Value");
        return 0;
    }

    internal static int GetItemBonusValue(PurchaseKind type) {
        if (PartnerSetup.currentPartnerConfig.prices.ContainsKey(type)) {
            return PartnerSetup.currentPartnerConfig.prices[type].bonusRubies;
        }
        Debug.LogWarning("Unable to find currentParter config price for " + type + " while getting Bonus Ruby Value");
        return 0;
    }

    public static string GetPartnerCurrencyIcon() {
        return PartnerSetup.currentPartnerConfig.partnerCurrencyIcon;
    }

    public static bool PaymentServiceExists() {
        return The.paymentService != null;
    }
}
