/*
 * The standalone service keeps the user id it is given and falls back to the device id. It routes
 * purchases to Store and friends and posts to SocialNetwork, and after sign-in it starts server
 * income and the save sync.
 */
using Boomlagoon.JSON;

/// <summary>
/// The standalone partner's service: purchases go through the store, friends and posts through the
/// social network.
/// </summary>
public class DefaultPaymentService : StandalonePaymentService {
    private string userId;

    /// <summary>
    /// An empty or null id leaves the stored id as it is. OverwriteUserId and Auth instead take any
    /// value, null included.
    /// </summary>
    public override void ParseParams(string userid = "") {
        if (!string.IsNullOrEmpty(userid)) {
            userId = userid;
        }
    }

    public override void OverwriteUserId(string userid) {
        userId = userid;
    }

    public override void Auth(string userID) {
        userId = userID;
    }

    /// <summary>The user id given to the service, else this device's id.</summary>
    public override string GetClientId() {
        return string.IsNullOrEmpty(userId) ? GlobalSetup.deviceID : userId;
    }

    public override AuthRequest GetAuthRequest() {
        return new AuthRequest(GetClientId(), GetPartnerName());
    }

    public override void Purchase(PurchaseKind type) {
        Store.Buy(type.ToString(), delegate(bool paid) {
            if (paid) {
                // Reports the balance after the purchase and the change. With 500 rubies and an
                // item value of 120, it passes 620 and 120.
                Payments.PurchaseMade(type, Wealth.Get(WealthType.RUBIES) + Payments.GetItemValue(type), Payments.GetItemValue(type));
            } else {
                PaymentErrorPopup.ShowPopup();
            }
        });
    }

    public override void OnAuthorized() {
        Integration.StartCoroutine(AcceptServerIncome());
        OnlineSaves.instance.Sync();
    }

    public override void OnFirstRun() {
        Wealth.Set(WealthType.LIVES, RubySetup.MaxLives);
    }

    /// <summary>syncData is a JSON array of the friends' uids.</summary>
    public override void SyncFriends(string syncData) {
        Friends.friends.Clear();
        // The list is cleared first, so an input such as ["a","b"] leaves exactly two friends and
        // no earlier ones.
        foreach (JSONValue uid in JSONArray.Parse(syncData)) {
            Friends.friends.Add(new FriendInfo(uid.Str));
        }
    }

    public override void InviteFriends() {
        SocialNetwork.InviteFriends();
    }

    public override void CallStreamPublish(ShareObject shareObject, bool automatic) {
        SocialNetwork.Publish(shareObject.type.ToString(), shareObject.image, shareObject.parameters);
    }

    public override Language GetDefaultLanguage() {
        return Language.English;
    }

    public override string GetPartnerName() {
        return PartnerSetup.partner.ToString();
    }
}
