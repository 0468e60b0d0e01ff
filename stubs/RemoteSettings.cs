// Stand-in for Unity's remote-settings service (UnityEngine.RemoteSettings): a small working
// replacement that serves the keys of a local file instead of a server. The REMOTE_SETTINGS_FILE
// environment variable names the file: one "key=value" a line, '#' starts a comment. The file is read
// when a scene loads and Updated is raised once after the scene's first frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;

        static Dictionary<string, string> values = new Dictionary<string, string>();

        internal static void Load()
        {
            Updated = null;
            values = new Dictionary<string, string>();
            string path = Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || split < 0) continue;
                values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
        }

        internal static void RaiseUpdated()
        {
            if (Updated != null) Updated();
        }

        public static string[] GetKeys() { return values.Keys.ToArray(); }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return values.ContainsKey(key) && int.TryParse(values[key], out value) ? value : defaultValue;
        }
    }
}
