/*
 * Holds a gift received from the server (sender, uid, gift type and id) and converts it to and
 * from JSON. The type travels as its enum name passed through Utils' non-ASCII encoding, so
 * SerializeJson encodes it and DeserializeJson decodes it before parsing.
 */
using Boomlagoon.JSON;
using UnityEngine;
using System;

public class GiftResponse : RequestDecoder<GiftResponse>
{
    public string sender;
    public string uid;
    public GiftType type;
    public string id;

    public GiftResponse() {
    }

    public static GiftResponse Deserialize(string s) {
        return DeserializeJson(JsonObject.Parse(s));
    }

    public static GiftResponse DeserializeJson(JsonObject source) {
        if (source == null) 
            return null;
        
        var result = new GiftResponse();
        result.sender = source.GetString("sender");
        result.uid = source.GetString("uid");
        // If the decoded name matches no GiftType member, the error is logged and type keeps the
        // enum's default value instead of failing the whole response.
        try {
            result.type = (GiftType) Enum.Parse(typeof(GiftType), Utils.DecodeEncodedNonAsciiCharacters(source.GetString("type")));
        } catch (Exception e) {
            Debug.LogError("Enum parse error " + e);
        }
        result.id = source.GetString("id");
        return result;
    }

    public override string Serialize() {
        return SerializeJson().ToString();
    }

    public JsonObject SerializeJson() {
        return new JsonObject() {
            {"_t", "GiftResponse"},
            {"sender", sender},
            {"uid", uid},
            {"type", Utils.EncodeNonAsciiCharacters(type.ToString())},
            {"id", id}
        };
    }
}
