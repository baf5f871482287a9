// 키에 맞는 문구를 돌려준다. 표는 Localization.txt (key=value, 한 언어).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance = null;

    private Dictionary<string, string> table = new Dictionary<string, string>();

    void Awake()
    {
        instance = this;

        // Each line of the embedded resource is split at its first '=', so a value may contain '='
        // but a key may not. Lines with nothing before '=' are skipped, a later duplicate key
        // overwrites an earlier one, and a trailing carriage return is trimmed.
        Stream stream = typeof(LocalizationManager).Assembly.GetManifestResourceStream("Localization.txt");
        foreach (string line in new StreamReader(stream).ReadToEnd().Split('\n'))
        {
            int split = line.IndexOf('=');
            if (split > 0)
            {
                table[line.Substring(0, split)] = line.Substring(split + 1).TrimEnd('\r');
            }
        }
    }

    public string G(string key)
    {
        string text;
        return table.TryGetValue(key, out text) ? text : key;
    }
}
