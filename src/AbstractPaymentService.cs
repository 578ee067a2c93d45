/*
 * Defines what each partner service must provide: sign-in, purchases, gifts, friends, sharing,
 * language and wallet events. It also gives two shared defaults: Init loads the wallet, and
 * GetItemPrice formats the configured price for display.
 */
using System;
using System.Globalization;

/// <summary>
/// The partner's payment, sign-in and social service, stored in The.paymentService.
/// </summary>
public abstract class AbstractPaymentService {
    public abstract void ProcessGift(GiftResponse giftResponse);

    public abstract AuthRequest GetAuthRequest();

    public abstract void Auth(string userID);

    public abstract void Purchase(PurchaseKind type);

    public abstract void OnFirstRun();

    public abstract void SyncFriends(string syncData);

    public abstract string GetClientId();

    public abstract void OnWealthChanged(WealthType type, int newValue, int delta, TransactionType txType, DateTime updateTime);

    /// <summary>
    /// The empty default lets a caller pass no id; DefaultPaymentService then keeps the id it
    /// already has.
    /// </summary>
    public abstract void ParseParams(string userid = "");

    public abstract void IncomeTimerEnded(WealthType wealthType);

    public abstract void CallStreamPublish(ShareObject shareObject, bool automatic);

    public abstract void OnAuthorized();

    public abstract Language GetDefaultLanguage();

    public abstract string GetPartnerName();

    public abstract void OverwriteUserId(string userid);

    public abstract void InviteFriends();

    public abstract void NotifyWhenLivesFull(bool onlyWhenEmpty);

    /// <summary>Loads the wallet.</summary>
    public virtual void Init(string userid) {
        Wealth.Init();
    }

    /// <summary>
    /// Uses two decimals and the invariant culture, so a price value of 0.99f reads "0.99" even on
    /// a locale that writes a decimal comma.
    /// </summary>
    public virtual string GetItemPrice(PurchaseKind type) {
        return Payments.GetItemPriceFloat(type).ToString("0.00", CultureInfo.InvariantCulture);
    }
}
