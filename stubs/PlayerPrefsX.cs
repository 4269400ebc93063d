// Stand-in for the PlayerPrefsX array-prefs helper (outside code): arrays kept in PlayerPrefs as
// comma-separated strings, booleans as ints 1/0.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool SetIntArray(string key, int[] intArray)
    {
        PlayerPrefs.SetString(key, string.Join(",", intArray));
        return true;
    }

    /// <summary>With no such key, defaultSize entries of defaultValue.</summary>
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (!PlayerPrefs.HasKey(key)) return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
        var text = PlayerPrefs.GetString(key);
        return text.Length == 0 ? new int[0] : text.Split(',').Select(int.Parse).ToArray();
    }

    public static bool SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
        return true;
    }

    public static bool SetBoolArray(string key, bool[] boolArray) => SetIntArray(key, boolArray.Select(b => b ? 1 : 0).ToArray());

    public static bool[] GetBoolArray(string key) => GetIntArray(key, 0, 0).Select(i => i == 1).ToArray();
}
