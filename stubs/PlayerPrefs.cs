// Stand-in for the Unity engine, not Unity: PlayerPrefs, kept in a plain text file (a line
// "key<TAB>value" each) that is written on every change, so it survives a restart of the program.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string path = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        /// <summary>
        /// The save file; PlayerPrefs.txt in the working directory unless the host sets another.
        /// </summary>
        public static string file
        {
            get => path;
            set { path = value; values = null; }
        }

        private static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string value) ? value : defaultValue;

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetString(string key, string value) => Write(key, value);

        public static void SetInt(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Write(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static void DeleteKey(string key) => Write(key, null);

        private static void Write(string key, string value)
        {
            if (value == null)
            {
                Values.Remove(key);
            }
            else
            {
                Values[key] = value;
            }
            File.WriteAllLines(path, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }
}
