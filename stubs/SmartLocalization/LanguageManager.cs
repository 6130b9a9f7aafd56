// Stand-in for Smart Localization's LanguageManager: a plain singleton that reads the game's language files (Languages/<code>.txt) and raises OnChangeLanguage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace SmartLocalization
{
    public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

    /// <summary>
    /// Made on first use of <see cref="Instance"/> with the game's own language, ko-KR; dropped on
    /// Engine.Resetting. A language file is UTF-8, one <c>key=value</c> a line (the key ends at the
    /// first '='; the value is kept as written, spaces too); blank lines and lines starting with
    /// '#' are skipped.
    /// GetTextValue of a key the language lacks returns the key itself, so a missing text shows up
    /// on screen instead of vanishing.
    /// </summary>
    public class LanguageManager
    {
        public const string DefaultLanguage = "ko-KR";

        private static LanguageManager instance;

        private Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        private LanguageManager()
        {
        }

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    Engine.Resetting += OnResetting;
                    Dictionary<string, string> loaded = Read(DefaultLanguage);
                    if (loaded != null)
                        instance.texts = loaded;
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        /// <summary>Folder of the language files: Languages/ beside the game's assembly.</summary>
        static string LanguagesFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Languages"); }
        }

        public string GetTextValue(string key)
        {
            string value;
            if (key != null && texts.TryGetValue(key, out value))
                return value;
            return key;
        }

        /// <summary>Loads Languages/<paramref name="languageCode"/>.txt and raises OnChangeLanguage. A
        /// missing file logs an error and keeps the current language (no event).</summary>
        public void ChangeLanguage(string languageCode)
        {
            Dictionary<string, string> loaded = Read(languageCode);
            if (loaded == null)
                return;
            texts = loaded;
            ChangeLanguageEventHandler handler = OnChangeLanguage;
            if (handler != null)
                handler(this);
        }

        private static void OnResetting()
        {
            Engine.Resetting -= OnResetting;
            instance = null;
        }

        private static Dictionary<string, string> Read(string languageCode)
        {
            string path = string.IsNullOrEmpty(languageCode) ? null : Path.Combine(LanguagesFolder, languageCode + ".txt");
            if (path == null || !File.Exists(path))
            {
                Debug.LogError("LanguageManager: no language file " + (path ?? "(no language code)"));
                return null;
            }
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = rawLine.TrimEnd('\r');
                if (line.Length == 0 || line[0] == '#')
                    continue;
                int eq = line.IndexOf('=');
                if (eq <= 0)
                    continue;
                result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
            return result;
        }
    }
}
