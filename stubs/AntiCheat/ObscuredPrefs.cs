// Stand-in for the Anti-Cheat Toolkit's ObscuredPrefs: typed saved values kept in memory and written by Save() to a plain text file (no obfuscation).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Saved values by key, each with its type (int, long, float or bool). A Get of a key that is
    /// missing, or that was stored as another type, returns the default. Set only changes memory;
    /// Save writes every value to <see cref="FilePath"/>, one <c>key=type:value</c> line each
    /// (invariant culture), e.g. <c>COIN=long:1500</c>, <c>CREATETIME=float:6.5</c>,
    /// <c>SOUNDONOFF=bool:true</c>.
    /// </summary>
    public static class ObscuredPrefs
    {
        private const string IntType = "int";
        private const string LongType = "long";
        private const string FloatType = "float";
        private const string BoolType = "bool";

        private struct Entry
        {
            public string Type;
            public string Text; // the value in invariant culture, as it is written to the file

            public Entry(string type, string text)
            {
                Type = type;
                Text = text;
            }
        }

        private static readonly Dictionary<string, Entry> values = new Dictionary<string, Entry>();
        private static string filePath;

        /// <summary>
        /// Host setting: the file Save() writes. Setting it drops every value in memory and loads
        /// the file if it exists (a missing file means a fresh install). Null: nothing is loaded
        /// and Save() writes nothing.
        /// </summary>
        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values.Clear();
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                    Load(filePath);
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string text;
            int result;
            if (TryGet(key, IntType, out text) &&
                int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, IntType, value.ToString(CultureInfo.InvariantCulture));
        }

        public static long GetLong(string key, long defaultValue)
        {
            string text;
            long result;
            if (TryGet(key, LongType, out text) &&
                long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
                return result;
            return defaultValue;
        }

        public static void SetLong(string key, long value)
        {
            Set(key, LongType, value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string text;
            float result;
            if (TryGet(key, FloatType, out text) &&
                float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
                return result;
            return defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            // "R" keeps every bit, so the value reads back exactly.
            Set(key, FloatType, value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            string text;
            if (TryGet(key, BoolType, out text))
            {
                if (text == "true") return true;
                if (text == "false") return false;
            }
            return defaultValue;
        }

        public static void SetBool(string key, bool value)
        {
            Set(key, BoolType, value ? "true" : "false");
        }

        /// <summary>Writes every value to FilePath (nothing if FilePath is null or empty).</summary>
        public static void Save()
        {
            if (string.IsNullOrEmpty(filePath))
                return;
            StringBuilder sb = new StringBuilder();
            List<string> keys = new List<string>(values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                Entry entry = values[key];
                sb.Append(key).Append('=').Append(entry.Type).Append(':').Append(entry.Text).Append('\n');
            }
            string directory = Path.GetDirectoryName(Path.GetFullPath(filePath));
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            File.WriteAllText(filePath, sb.ToString(), new UTF8Encoding(false));
        }

        /// <summary>Drops every value in memory; the file follows on the next Save().</summary>
        public static void DeleteAll()
        {
            values.Clear();
        }

        private static bool TryGet(string key, string type, out string text)
        {
            Entry entry;
            if (key != null && values.TryGetValue(key, out entry) && entry.Type == type)
            {
                text = entry.Text;
                return true;
            }
            text = null;
            return false;
        }

        private static void Set(string key, string type, string text)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            values[key] = new Entry(type, text);
        }

        /// <summary>Reads <c>key=type:value</c> lines; the key ends at the last '=' (types and values
        /// hold none). Blank or malformed lines are skipped.</summary>
        private static void Load(string path)
        {
            foreach (string rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = rawLine.TrimEnd('\r');
                int eq = line.LastIndexOf('=');
                if (eq <= 0)
                    continue;
                string rest = line.Substring(eq + 1);
                int colon = rest.IndexOf(':');
                if (colon <= 0)
                    continue;
                string type = rest.Substring(0, colon);
                if (type != IntType && type != LongType && type != FloatType && type != BoolType)
                    continue;
                values[line.Substring(0, eq)] = new Entry(type, rest.Substring(colon + 1));
            }
        }
    }
}
