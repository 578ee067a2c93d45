using System.Collections.Generic;
using Boomlagoon.JSON;

/// <summary>
/// An int kept in saves. Saves are written unencrypted (GlobalSetup.encryptSave is false), so the
/// value is stored as a plain JSON number.
/// </summary>
public struct pint {
    private readonly int value;

    public pint(int value) {
        this.value = value;
    }

    public static implicit operator int(pint p) {
        return p.value;
    }

    public static implicit operator pint(int value) {
        return new pint(value);
    }

    public JSONValue EncryptForSave() {
        return value;
    }

    /// <summary>A missing value reads as 0.</summary>
    public static pint Parse(JSONValue source) {
        return source == null ? 0 : (int)source.Number;
    }

    public override string ToString() {
        return value.ToString();
    }
}

/// <summary>
/// The path of member names being read or written, for the error log of a broken save.
/// </summary>
public static class PintHelper {
    public static int SaveRandom;
    public static bool CheckSave;

    private static readonly List<string> memberNames = new List<string>();

    public static void PushMemberName(string name) {
        memberNames.Add(name);
    }

    public static void PopMemberName() {
        memberNames.RemoveAt(memberNames.Count - 1);
    }

    public static string MemberPath {
        get { return string.Join(".", memberNames); }
    }

    public static void ClearPath() {
        memberNames.Clear();
    }
}
