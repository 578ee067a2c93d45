/*
 * Holds the player's wallet locally and converts it to and from a JSON object. Balances are read
 * through Get and changed by AddLocally, Set and Consume. GiveEnchant adds a type only when it is
 * absent. Deserialize reads the "balances" object, the "enchants" array and the tick count of
 * LastHeartIncrease. Serialize writes the same keys plus the "_t" tag, so the output of one feeds
 * the other.
 */
using System;
using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// The player's wallet: a balance per wealth type, the enchants held (premium, no ads) and the
/// time the last life was given.
/// </summary>
public class ServerSynchronizedWealth : RequestDecoder<ServerSynchronizedWealth> {
    public DictionaryFixed<WealthType, int> balances = new DictionaryFixed<WealthType, int>();
    public List<WealthType> enchants = new List<WealthType>();
    /// <summary>
    /// Stored as DateTime ticks and always read back as UTC, because the kind is not written.
    /// </summary>
    public DateTime LastHeartIncrease;

    /// <summary>Lives never pass RubySetup.MaxLives.</summary>
    public void AddLocally(WealthType type, int amount, TransactionType txType, DateTime updateTime) {
        // Example: 4 lives plus 3 gives 7, which is capped to 5 by RubySetup.MaxLives; a negative
        // amount has no lower bound.
        int value = Get(type) + amount;
        if (type == WealthType.LIVES) {
            value = Math.Min(value, RubySetup.MaxLives);
        }
        balances[type] = value;
    }

    public int Get(WealthType type) {
        int value;
        balances.TryGetValue(type, out value);
        return value;
    }

    public void Set(WealthType type, int value) {
        balances[type] = value;
    }

    public bool Fits(WealthType type, int value) {
        // Fits(type, 0) is true for any balance that is not negative.
        return Get(type) >= value;
    }

    public bool Consume(WealthType type, int value, TransactionType txType) {
        // On a shortfall nothing changes and false is returned, e.g. a balance of 3 stays 3 when
        // asked for 5.
        if (!Fits(type, value)) {
            return false;
        }
        // Example: a balance of 10 consumed by 4 leaves 6.
        balances[type] = Get(type) - value;
        return true;
    }

    public void GiveEnchant(WealthType type) {
        if (!enchants.Contains(type)) {
            enchants.Add(type);
        }
    }

    public void RemoveEnchant(WealthType type) {
        enchants.Remove(type);
    }

    public bool HasEnchant(WealthType type) {
        return enchants.Contains(type);
    }

    public static ServerSynchronizedWealth Deserialize(string s) {
        JsonObject source = JsonObject.Parse(s);
        if (source == null) {
            return null;
        }
        var result = new ServerSynchronizedWealth();
        JsonObject balances = source.GetObject("balances");
        if (balances != null) {
            foreach (var kvp in balances) {
                // Keys must be WealthType names, because Enum.Parse throws on an unknown one and
                // the whole read fails; numbers are cast to int, so any fraction is dropped.
                result.balances[(WealthType)Enum.Parse(typeof(WealthType), kvp.Key)] = (int)kvp.Value.Number;
            }
        }
        JSONArray enchants = source.GetArray("enchants");
        if (enchants != null) {
            foreach (JSONValue i in enchants) {
                // Enum names as written by Serialize; an unknown name throws here too, and
                // duplicates are not filtered as they are in GiveEnchant.
                result.enchants.Add((WealthType)Enum.Parse(typeof(WealthType), i.Str));
            }
        }
        result.LastHeartIncrease = new DateTime(source.GetLong("LastHeartIncrease"), DateTimeKind.Utc);
        return result;
    }

    public override string Serialize() {
        var balancesJson = new JsonObject();
        foreach (var kvp in balances) {
            // Keys are enum names, the form that Deserialize parses back.
            balancesJson.Add(kvp.Key.ToString(), kvp.Value);
        }
        var enchantsJson = new JSONArray();
        foreach (WealthType type in enchants) {
            enchantsJson.Add(type.ToString());
        }
        // "_t" tags the object's type, and Deserialize does not check it.
        return new JsonObject {
            {"_t", "ServerSynchronizedWealth"},
            {"balances", balancesJson},
            {"enchants", enchantsJson},
            {"LastHeartIncrease", LastHeartIncrease.Ticks}
        }.ToString();
    }
}
