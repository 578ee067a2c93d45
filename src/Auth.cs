/*
 * Posts the service's sign-in request to the server. When the server answers, that request becomes
 * the current sign-in, the waiting bonuses are parsed, and the per-account wallet and save are
 * read again. AuthRequest is the body that is posted; LoginData and BonusResponse parse the
 * answer.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;

/// <summary>
/// Sign-in with the game's server. currentAuth stays null until the server accepts a sign-in.
/// </summary>
public static class Auth {
    public static AuthRequest currentAuth;
    public static LoginData loginData = new LoginData();

    public static string GetClientUid() {
        return currentAuth != null ? currentAuth.uid : string.Empty;
    }

    /// <summary>
    /// Nothing changes until the server answers. The callback then sets all state before it runs
    /// done, so done already sees the new uid, save and wallet.
    /// </summary>
    public static void Authorize(AuthRequest request, Action done) {
        Server.SendPostRequest(request, delegate(WWWRequest answer) {
            currentAuth = request;
            // When Deserialize returns null, an empty LoginData is kept, so bonuses is never null
            // afterwards.
            loginData = LoginData.Deserialize(answer.www.ResponseText()) ?? new LoginData();
            Debug.Log("Signed in as " + request.uid);
            // The keys now carry the account's uid: its own wallet and save are read again.
            Payments.InitPaymentService();
            // Progress is dropped before the save is read again, so nothing of the previous
            // account's save stays in The.progress.
            The.progress = null;
            Saves.LoadSaveOrCreateNew();
            The.paymentService.OnAuthorized();
            Wealth.OnAuthorized();
            if (done != null) {
                done();
            }
        });
    }
}

public class AuthRequest : AbstractRequest {
    public string uid;
    public string partner;

    public AuthRequest(string uid, string partner) {
        this.uid = uid;
        this.partner = partner;
    }

    public override string url {
        get { return "auth"; }
    }

    public override string Serialize() {
        return new JsonObject {
            {"_t", "AuthRequest"},
            {"uid", uid},
            {"partner", partner}
        }.ToString();
    }
}

/// <summary>
/// The server's answer to a sign-in: the bonuses waiting for the player.
/// </summary>
public class LoginData {
    public List<BonusResponse> bonuses = new List<BonusResponse>();

    /// <summary>
    /// Returns null only when parsing yields no object; a missing "bonuses" array gives an empty
    /// list.
    /// </summary>
    public static LoginData Deserialize(string s) {
        JsonObject source = JsonObject.Parse(s);
        if (source == null) {
            return null;
        }
        var result = new LoginData();
        JSONArray bonuses = source.GetArray("bonuses");
        if (bonuses != null) {
            foreach (JSONValue i in bonuses) {
                result.bonuses.Add(BonusResponse.DeserializeJson(i.Obj));
            }
        }
        return result;
    }
}

public enum RewardType {
    RUBIES,
    GOLD,
    LIFE,
    STARS,
    ITEM
}

public enum BonusType {
    PER_DAY_CHAINED,
    REFERRAL,
    PER_DAY,
    ONE_TIME,
    VIP
}

public class BonusResponse {
    public RewardType rewardType;
    public BonusType bonusType;
    public int day;
    public int amount;
    public string name;

    /// <summary>
    /// Enum.Parse is case-sensitive, so "gold" in lower case throws where "GOLD" parses; day and
    /// amount are narrowed from long to int.
    /// </summary>
    public static BonusResponse DeserializeJson(JsonObject source) {
        return new BonusResponse {
            rewardType = (RewardType)Enum.Parse(typeof(RewardType), source.GetString("rewardType")),
            bonusType = (BonusType)Enum.Parse(typeof(BonusType), source.GetString("bonusType")),
            day = (int)source.GetLong("day"),
            amount = (int)source.GetLong("amount"),
            name = source.GetString("name")
        };
    }
}
