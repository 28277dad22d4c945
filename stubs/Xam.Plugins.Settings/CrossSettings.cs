// Stand-in for the Xam.Plugins.Settings package, which is not served: the settings live in one
// JSON file under the user's local application data folder, read and written on each call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        double GetValueOrDefault(string key, double defaultValue);
        string GetValueOrDefault(string key, string defaultValue);
        bool AddOrUpdateValue(string key, double value);
        bool AddOrUpdateValue(string key, string value);
        void Remove(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    class FileSettings : ISettings
    {
        static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "Plugin.Settings.json");

        static Dictionary<string, string> Load() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        static void Save(Dictionary<string, string> values) => File.WriteAllText(FilePath, JsonConvert.SerializeObject(values));

        public double GetValueOrDefault(string key, double defaultValue) =>
            Load().TryGetValue(key, out var text) ? double.Parse(text, CultureInfo.InvariantCulture) : defaultValue;

        public string GetValueOrDefault(string key, string defaultValue) =>
            Load().TryGetValue(key, out var text) ? text : defaultValue;

        public bool AddOrUpdateValue(string key, double value) => AddOrUpdateValue(key, value.ToString("R", CultureInfo.InvariantCulture));

        public bool AddOrUpdateValue(string key, string value)
        {
            var values = Load();
            values[key] = value;
            Save(values);
            return true;
        }

        public void Remove(string key)
        {
            var values = Load();
            if (values.Remove(key)) Save(values);
        }
    }
}
