/*
 * Turns one board cell's color kind into a tagged JSON object and back, decoding the stored string
 * before parsing it as a ColorKind name and encoding it on write.
 */
using UnityEngine;
using Boomlagoon.JSON;

/// <summary>
/// One board cell of a level, read from and written to JSON objects tagged "_t": "CellConfig".
/// </summary>
[System.Serializable]
public class CellConfig
{
    public ColorKind colorKind;

    public static CellConfig DeserializeJson(JsonObject source)
    {
        if (source == null)
            return null;

        CellConfig target = new CellConfig();
        // A parse failure is only logged, so the cell still comes back with colorKind at the
        // enum's zero value.
        try
        {
            target.colorKind = (ColorKind)System.Enum.Parse(typeof(ColorKind),
                Utils.DecodeEncodedNonAsciiCharacters(source.GetString("colorKind")));
        }
        catch (System.Exception e)
        {
            Debug.LogError("Enum parse error " + e);
        }
        return target;
    }

    public JsonObject SerializeJson()
    {
        JsonObject target = new JsonObject();
        target.Add("_t", "CellConfig");
        target.Add("colorKind", Utils.EncodeNonAsciiCharacters(colorKind.ToString()));
        return target;
    }
}
