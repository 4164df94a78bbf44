// Stand-in for Plugin.Settings (not served by this registry): the app's stored values, kept in a
// JSON file in the user's local application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);

        bool GetValueOrDefault(string key, bool defaultValue);

        bool AddOrUpdateValue(string key, string value);

        bool AddOrUpdateValue(string key, bool value);

        void Clear();
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> Settings = new Lazy<ISettings>(() => new FileSettings());

        public static ISettings Current => Settings.Value;

        private class FileSettings : ISettings
        {
            /// <summary>
            /// Values live in one JSON file here rather than in the platform's own preference store
            /// that Plugin.Settings uses.
            /// </summary>
            private readonly string _path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                "MelviRia", "settings.json");
            private readonly Dictionary<string, string> _values;

            public FileSettings()
            {
                _values = File.Exists(_path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path))
                    : new Dictionary<string, string>();
            }

            public string GetValueOrDefault(string key, string defaultValue) =>
                _values.TryGetValue(key, out string value) ? value : defaultValue;

            public bool GetValueOrDefault(string key, bool defaultValue) =>
                _values.TryGetValue(key, out string value) ? bool.Parse(value) : defaultValue;

            public bool AddOrUpdateValue(string key, string value)
            {
                lock (_values)
                {
                    _values[key] = value;
                    Save();
                }
                return true;
            }

            public bool AddOrUpdateValue(string key, bool value) => AddOrUpdateValue(key, value.ToString());

            public void Clear()
            {
                lock (_values)
                {
                    _values.Clear();
                    Save();
                }
            }

            private void Save()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, JsonSerializer.Serialize(_values));
            }
        }
    }
}
