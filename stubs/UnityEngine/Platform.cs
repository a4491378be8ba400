// Stand-in for the Unity engine's device and store services: only the members that the game calls.
// PlayerPrefs are kept in playerprefs.txt in the folder the game runs from.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string path = "playerprefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> all()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                {
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
            }
            return values;
        }

        public static string GetString(string key, string defaultValue)
        {
            return all().TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return all().TryGetValue(key, out string v) ? int.Parse(v) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            all()[key] = value;
            // Every set and DeleteAll rewrites the file at once here; Unity writes to the
            // platform's own store on Save or quit.
            Save();
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void DeleteAll()
        {
            all().Clear();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(path, all().Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath => Environment.CurrentDirectory;

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here; Unity reports the real screen.
        /// </summary>
        public static int width => 1280;

        public static int height => 720;
    }
}
