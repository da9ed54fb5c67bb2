// Stand-in for the Localization plug-in (Language, LanguageCode): strings come from Resources/Languages/<sheet>.txt, one
// `key<TAB>value` a line (`#` lines and blank lines skipped, a literal \n kept as written). The current language is Japanese.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum LanguageCode { JA }

public static class Language
{
    static readonly Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();
    static Language() => Engine.Resetting += () => sheets.Clear();

    public static LanguageCode CurrentLanguage() => LanguageCode.JA;

    /// <summary>The key's text in that sheet; a missing key gives the key itself and a warning.</summary>
    public static string Get(string key, string sheet = "Default")
    {
        if (Sheet(sheet).TryGetValue(key, out string value)) return value;
        Engine.Print("Warning: Localization key '" + key + "' not found in sheet '" + sheet + "'");
        return key;
    }

    static Dictionary<string, string> Sheet(string sheet)
    {
        if (sheets.TryGetValue(sheet, out var found)) return found;
        var map = new Dictionary<string, string>();
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", sheet + ".txt");
        if (File.Exists(path))
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.TrimStart('\uFEFF');
                int tab = line.IndexOf('\t');
                if (line.Trim().Length == 0 || line.StartsWith("#") || tab < 0) continue;
                map[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        else Engine.Print("Warning: Localization sheet '" + sheet + "' not found");
        return sheets[sheet] = map;
    }
}
