// Working replacement for the EncryptedPlayerPrefs script (no registry serves it): ints kept in PlayerPrefs,
// each scrambled with a mask drawn from the five keys and the value's own key.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    public static string[] keys;

    static int Mask(string key)
    {
        uint hash = 2166136261;
        foreach (char c in string.Join("|", keys) + "|" + key)
        {
            hash = (hash ^ c) * 16777619;
        }
        return (int)hash;
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static int GetInt(string key)
    {
        return HasKey(key) ? System.Convert.ToInt32(PlayerPrefs.GetString(key), 16) ^ Mask(key) : 0;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetString(key, (value ^ Mask(key)).ToString("x8"));
    }
}
