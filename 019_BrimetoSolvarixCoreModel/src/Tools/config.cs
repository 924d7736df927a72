using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Tools
{
    /// <summary>
    /// The app's settings: one "key=value" line per entry in the file config.cfg of the settings
    /// folder (IFolderProvider.Settings). The file is read on first use and read again when the
    /// settings folder changes. Every change is written back at once unless inhibitsave is set;
    /// ForceSaveConfigFile writes in any case. Values are stored in the invariant culture, enums by
    /// name.
    /// </summary>
    public static class config
    {
        public const string ConfigFileName = "config.cfg";

        /// <summary>
        /// While true, UpdateEntry, DeleteEntry and saveconfigfile keep changes in memory only.
        /// </summary>
        public static bool inhibitsave;

        private static readonly object lockObj = new object();
        private static Dictionary<string, string> entries = new Dictionary<string, string>();
        private static string loadedFile;

        private static string CurrentFile
        {
            get
            {
                string folder = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>().Settings;
                return Path.Combine(folder, ConfigFileName);
            }
        }

        /// <summary>
        /// Reads the file of the current settings folder unless it is the one already held.
        /// </summary>
        private static void EnsureLoaded()
        {
            string file = CurrentFile;
            if (file == loadedFile)
            {
                return;
            }
            Dictionary<string, string> read = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.IndexOf('=');
                    if (eq <= 0)
                    {
                        continue;
                    }
                    read[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
            }
            entries = read;
            loadedFile = file;
        }

        private static string ToText(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is DateTime dt)
            {
                return dt.ToString("o", CultureInfo.InvariantCulture);
            }
            if (value is IFormattable formattable && !(value is Enum))
            {
                return formattable.ToString(value is double || value is float ? "R" : null, CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        private static bool TryFromText<T>(string text, out T value)
        {
            value = default(T);
            try
            {
                Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                object result;
                if (type == typeof(string))
                {
                    result = text;
                }
                else if (type.IsEnum)
                {
                    result = Enum.Parse(type, text, true);
                }
                else if (type == typeof(DateTime))
                {
                    result = DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                }
                else
                {
                    result = TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
                }
                value = (T)result;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets value from the entry key and returns true; with no entry, or one that does not
        /// read as T, value is left as it was and false is returned.
        /// </summary>
        public static bool FindEntry<T>(string key, ref T value)
        {
            lock (lockObj)
            {
                EnsureLoaded();
                if (entries.TryGetValue(key, out string text) && TryFromText(text, out T found))
                {
                    value = found;
                    return true;
                }
                return false;
            }
        }

        public static bool FindEntry(string key, out string value)
        {
            value = null;
            return FindEntry<string>(key, ref value);
        }

        /// <summary>
        /// The entry key as T, or defaultValue when there is none.
        /// </summary>
        public static T FindEntry<T>(string key, T defaultValue)
        {
            T value = defaultValue;
            FindEntry(key, ref value);
            return value;
        }

        /// <summary>
        /// Sets the entry key to value and writes the file unless inhibitsave is set. Returns false
        /// when the file could not be written.
        /// </summary>
        public static bool UpdateEntry<T>(string key, T value)
        {
            lock (lockObj)
            {
                EnsureLoaded();
                entries[key] = ToText(value);
                return inhibitsave || Write();
            }
        }

        /// <summary>
        /// Removes the entry key; with save set the file is written at once (unless inhibitsave is
        /// set).
        /// </summary>
        public static bool DeleteEntry(string key, bool save)
        {
            lock (lockObj)
            {
                EnsureLoaded();
                bool removed = entries.Remove(key);
                if (save && !inhibitsave)
                {
                    Write();
                }
                return removed;
            }
        }

        public static void saveconfigfile()
        {
            lock (lockObj)
            {
                if (!inhibitsave)
                {
                    EnsureLoaded();
                    Write();
                }
            }
        }

        public static bool ForceSaveConfigFile()
        {
            lock (lockObj)
            {
                EnsureLoaded();
                return Write();
            }
        }

        private static bool Write()
        {
            try
            {
                List<string> lines = new List<string>(entries.Count);
                foreach (KeyValuePair<string, string> entry in entries)
                {
                    lines.Add(entry.Key + "=" + entry.Value.Replace("\r", " ").Replace("\n", " "));
                }
                string temp = loadedFile + ".tmp";
                File.WriteAllLines(temp, lines);
                File.Move(temp, loadedFile, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
