using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the payment code's coroutines and keeps its state in PlayerPrefs. PaymentSystemFactory
/// adds the one instance to its holder.
/// </summary>
public class Integration : MonoBehaviour {
    internal static Integration instance;

    public static new Coroutine StartCoroutine(IEnumerator routine) {
        return ((MonoBehaviour)instance).StartCoroutine(routine);
    }

    /// <summary>Written under the account's key; IntegrationUtils.ReadPrefs reads it back.</summary>
    public static void SaveToPrefs<T>(string key, RequestDecoder<T> value) {
        PlayerPrefs.SetString(IntegrationUtils.GetPrefsKeyFor(key), value.Serialize());
        PlayerPrefs.Save();
    }
}
