using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Utils {
    public static string GetString(byte[] bytes) {
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>Writes each character above 127 as \uXXXX, so enum names stay ASCII in JSON.</summary>
    public static string EncodeNonAsciiCharacters(string value) {
        StringBuilder sb = new StringBuilder();
        foreach (char c in value) {
            if (c > 127) {
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            } else {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }

    public static string DecodeEncodedNonAsciiCharacters(string value) {
        return Regex.Replace(value, @"\\u(?<Value>[a-fA-F0-9]{4})",
            m => ((char)int.Parse(m.Groups["Value"].Value, NumberStyles.HexNumber)).ToString());
    }

    public static BuildTargetGroupDaldeRio GetPlatform() {
#if UNITY_ANDROID
        return BuildTargetGroupDaldeRio.Android;
#elif UNITY_IOS
        return BuildTargetGroupDaldeRio.iOS;
#else
        return BuildTargetGroupDaldeRio.Standalone;
#endif
    }

    public static void OpenURL(string url) {
        Application.OpenURL(url);
    }
}
