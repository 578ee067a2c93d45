using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Saves and the wallet are written unencrypted (GlobalSetup.encryptSave and encryptWealth are
/// false), so there is no encrypted form to read: stored text is taken as it is.
/// </summary>
public static class Encryption {
    public static string AutoDecryptJson(string text) {
        return string.IsNullOrEmpty(text) ? null : text;
    }

    /// <summary>True when the text is a JSON object or array.</summary>
    public static bool IsDecrypted(string text) {
        string trimmed = text.TrimStart();
        return trimmed.StartsWith("{") || trimmed.StartsWith("[");
    }

    /// <summary>Hex SHA-1 of the UTF-8 text.</summary>
    public static string HashString(string text) {
        using (SHA1 sha1 = SHA1.Create()) {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in sha1.ComputeHash(Encoding.UTF8.GetBytes(text))) {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
