/*
 * Reads a value from PlayerPrefs under a key suffixed with the current client uid, falling back to
 * the bare key, then decrypts it with Encryption.AutoDecryptJson and passes the text to a
 * caller-supplied decoder. Missing, malformed or undecodable data makes the decoder run on an
 * empty string, so every decoder must treat empty input as its default.
 */
using System;
using UnityEngine;

public static class IntegrationUtils {

    /**
     * 
     * Read from PlayerPrefs multiaccount aware 
     * 
     * */

    public static T ReadPrefs<T>(string key, Func<string, T> decoder) {
        string json;
        try {
            string newKey = GetPrefsKeyFor(key);
            string prefsValue = PlayerPrefs.GetString(newKey);
            // An empty string under the suffixed key also triggers the bare-key fallback.
            if (string.IsNullOrEmpty(prefsValue)) { // No data, read from older version for backward compatibility
                prefsValue = PlayerPrefs.GetString(key, null);
            }

            json = Encryption.AutoDecryptJson(prefsValue);
            if (json == null) {
                return decoder(string.Empty);
            }
        } catch (FormatException e) {
            Debug.LogError("Wrong Prefs format " + e);
            return decoder(string.Empty);
        }

        try {
            return decoder(json); // Trying to decode 
        } catch (Exception e) {
            Debug.LogWarning(e);
            return decoder(string.Empty);
        }
    }

    public static string GetPrefsKeyFor(string key) {
        // For example, key "progress" and client uid "42" give "progress42".
        return string.Format("{0}{1}", key, Auth.GetClientUid());
    }
}

public class InvalidSaveException : Exception {
    public readonly string error;
    public readonly string description;

    public InvalidSaveException(string error, string description) {
        this.error = error;
        this.description = description;
    }

    public override string ToString() {
        return String.Format("{0}, Error: {1}, Description: {2}", base.ToString(), error, description);
    }
}
