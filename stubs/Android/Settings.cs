// Stand-in for Xam.Plugins.Settings: the values are kept in a file in the app's data folder beside the build output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        bool AddOrUpdateValue(string key, string value, string fileName = null);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();

        private class FileSettings : ISettings
        {
            private static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "data");

            public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
            {
                return Read(fileName).TryGetValue(key, out var value) ? value : defaultValue;
            }

            public bool AddOrUpdateValue(string key, string value, string fileName = null)
            {
                var values = Read(fileName);
                values[key] = value;
                Directory.CreateDirectory(Folder);
                File.WriteAllLines(FilePath(fileName), values.Select(v => v.Key + "=" + v.Value));
                return true;
            }

            /// <summary>
            /// A null file name gives a file named settings here, where the plugin on Android reads
            /// the app's default shared preferences instead.
            /// </summary>
            private static string FilePath(string fileName) => Path.Combine(Folder, fileName ?? "settings");

            private static Dictionary<string, string> Read(string fileName)
            {
                var path = FilePath(fileName);
                return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
            }
        }
    }
}
