/*
 * Models a gift-sending request to the "integration/gift" endpoint and converts it to and from
 * JSON. GetGiftRequest turns a friend list into uids, takes the source from the payment service's
 * partner name and passes the request to Server.WrapRequest. SerializeJson writes a "_t" tag
 * naming the type, and DeserializeJson reads back the other keys it writes.
 */
using UnityEngine;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class GiftRequest : AbstractRequest
{
    public List<string> uids;
    public string source;
    public string giftType;
    public string id;

    public GiftRequest() : base()
    {
    }

    public GiftRequest(List<string> uids, string source, GiftType giftType) {
        this.uids = uids;
        this.source = source;
        // The enum is stored by its name string, so DeserializeJson can fill this field directly
        // from the JSON value.
        this.giftType = giftType.ToString();
    }

    public GiftRequest(List<string> uids, string source, GiftType giftType, string id)
    {
        this.uids = uids;
        this.source = source;
        this.giftType = giftType.ToString();
        this.id = id;
    }

    public static GiftRequest Deserialize(string s)
    {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static GiftRequest DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        var result = new GiftRequest();
        JSONArray arrayResult = source.GetArray("uids");
        // A missing "uids" array leaves uids null rather than empty, which matches SerializeJson
        // omitting the key when uids is null.
        if (arrayResult != null) {
            result.uids = new List<string>();
            foreach (JSONValue i in arrayResult) {
            result.uids.Add(i.Str);
            }
        }
        result.source = source.GetString("source");
        result.giftType = source.GetString("giftType");
        result.id = source.GetString("id");
        return result;
    }

    public override string Serialize()
    {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson()
    {
        var result = new JsonObject();

        result.Add("_t", "GiftRequest");
        if (uids != null) {
            JSONArray valuesArray = new JSONArray();
            foreach (string item in uids) {
            valuesArray.Add(item.ToString());
            }
            result.Add("uids", valuesArray);
        }
        result.Add("source", source);
        result.Add("giftType", giftType);
        result.Add("id", id);
        return result;
    }
    
    public override string url
    {
        get { return "integration/gift"; }
    }

    /// <summary>
    /// An empty friends list still yields a request with an empty uids list; id defaults to an
    /// empty string.
    /// </summary>
    public static AbstractRequest GetGiftRequest(List<FriendInfo> friends, GiftType giftType, string id = "") {
        List<string> uids = new List<string>();
        foreach (var f in friends) {
            uids.Add(f.uid);
        }
        var r = new GiftRequest(uids, The.paymentService.GetPartnerName(), giftType, id);
        return Server.WrapRequest(r);
    }
}
