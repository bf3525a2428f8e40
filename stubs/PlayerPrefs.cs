// A small working replacement for PreviewLabs' PlayerPrefs (a Unity add-on that no registry serves):
// keys and values are kept in memory, read at first use from a text file in Application.persistentDataPath,
// and written back by Flush.
using System.Collections.Generic;
using System.IO;

namespace PreviewLabs {
    public static class PlayerPrefs {
        static Dictionary<string, string> values;
        static string file;

        static Dictionary<string, string> Values() {
            string path = Path.Combine(UnityEngine.Application.persistentDataPath, "playerprefs.txt");
            if (path != file) {
                file = path;
                values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path)) {
                        int equals = line.IndexOf('=');
                        if (equals > 0) values[line.Substring(0, equals)] = line.Substring(equals + 1);
                    }
            }
            return values;
        }

        public static bool HasKey(string key) => Values().ContainsKey(key);

        public static int GetInt(string key) => Values().TryGetValue(key, out string value) ? int.Parse(value) : 0;

        public static void SetInt(string key, int value) => Values()[key] = value.ToString();

        public static string GetString(string key) => Values().TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value) => Values()[key] = value;

        public static void Flush() {
            var lines = new List<string>();
            foreach (var pair in Values()) lines.Add(pair.Key + "=" + pair.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, lines);
        }
    }
}
