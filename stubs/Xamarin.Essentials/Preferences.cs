// Stand-in for Xamarin.Essentials: Preferences and SecureStorage, each kept in a JSON file under FileSystem.AppDataDirectory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    internal class KeyValueFile
    {
        private readonly string _fileName;
        private readonly object _lock = new object();

        public KeyValueFile(string fileName)
        {
            _fileName = fileName;
        }

        private string FilePath => Path.Combine(FileSystem.AppDataDirectory, _fileName);

        public string Get(string key)
        {
            lock (_lock)
            {
                return Load().TryGetValue(key, out var value) ? value : null;
            }
        }

        public bool Contains(string key)
        {
            lock (_lock)
            {
                return Load().ContainsKey(key);
            }
        }

        public void Set(string key, string value)
        {
            lock (_lock)
            {
                var values = Load();
                if (value == null)
                {
                    values.Remove(key);
                }
                else
                {
                    values[key] = value;
                }
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
            }
        }

        public bool Remove(string key)
        {
            lock (_lock)
            {
                var values = Load();
                if (!values.Remove(key))
                {
                    return false;
                }
                File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
                return true;
            }
        }

        private Dictionary<string, string> Load()
        {
            var path = FilePath;
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }
    }

    public static class Preferences
    {
        private static readonly KeyValueFile _store = new KeyValueFile("preferences.json");

        public static bool ContainsKey(string key) => _store.Contains(key);

        public static void Remove(string key) => _store.Remove(key);

        public static string Get(string key, string defaultValue) => _store.Get(key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) =>
            bool.TryParse(_store.Get(key), out var value) ? value : defaultValue;

        public static int Get(string key, int defaultValue) =>
            int.TryParse(_store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

        public static DateTime Get(string key, DateTime defaultValue) =>
            long.TryParse(_store.Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? DateTime.FromBinary(value) : defaultValue;

        public static void Set(string key, string value) => _store.Set(key, value);

        public static void Set(string key, bool value) => _store.Set(key, value.ToString());

        public static void Set(string key, int value) => _store.Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, DateTime value) => _store.Set(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    public static class SecureStorage
    {
        /// <summary>
        /// Values are written to the file as readable JSON text, unlike Xamarin.Essentials, which
        /// encrypts them with a key held in the Android keystore.
        /// </summary>
        private static readonly KeyValueFile _store = new KeyValueFile("securestorage.json");

        public static Task<string> GetAsync(string key) => Task.FromResult(_store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }
            _store.Set(key, value);
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => _store.Remove(key);
    }

    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                // Xamarin.Essentials gives the app's private files directory; this stub takes
                // QUASABEX_APPDATA, else a .appdata folder under the working directory, and
                // creates the folder on every read.
                var dir = Environment.GetEnvironmentVariable("QUASABEX_APPDATA");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Directory.GetCurrentDirectory(), ".appdata");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
