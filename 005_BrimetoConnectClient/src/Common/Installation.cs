/*
 * Gives each installation one persistent id. GetApplicationInstallationId reads it from the
 * storage or creates a GUID, then writes and saves it under a lock. FileApplicationStorage loads
 * its name=value file lazily into a dictionary, keeps changes in memory, and rewrites the whole
 * file on Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Brimeto.Connect.Client.Common
{
    /// <summary>
    /// One id per installation, made on first use and kept in the application storage.
    /// </summary>
    internal static class Installation
    {
        private const string InstallationIdSetting = "InstallationId";
        /// <summary>
        /// The lock makes the read-then-create step atomic, so two concurrent first calls cannot
        /// produce different ids.
        /// </summary>
        private static readonly object Sync = new object();

        /// <summary>
        /// The storage can be replaced, for example with an in-memory one, before the first call.
        /// </summary>
        internal static IApplicationStorage Storage { get; set; } = new FileApplicationStorage();

        public static string GetApplicationInstallationId()
        {
            lock (Sync)
            {
                string id;
                // A missing or empty id is replaced by a new GUID that is saved at once, so later
                // calls and later runs get the same value.
                if (!Storage.TryReadSetting(InstallationIdSetting, out id) || string.IsNullOrEmpty(id))
                {
                    id = Guid.NewGuid().ToString();
                    Storage.WriteSetting(InstallationIdSetting, id);
                    Storage.Save();
                }

                return id;
            }
        }
    }

    /// <summary>
    /// Settings as "name=value" lines in a file under the local application data folder; writes
    /// stay in memory until Save.
    /// </summary>
    internal class FileApplicationStorage : IApplicationStorage
    {
        private readonly string path;
        private Dictionary<string, string> settings;

        public FileApplicationStorage()
            : this(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Brimeto.Connect.Client", "settings"))
        { }

        public FileApplicationStorage(string path)
        {
            this.path = path;
        }

        public bool TryReadSetting(string name, out string value)
        {
            return Load().TryGetValue(name, out value);
        }

        public void WriteSetting(string name, string value)
        {
            Load()[name] = value;
        }

        public void Save()
        {
            // CreateDirectory also creates missing parents and does nothing when the folder
            // already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The whole file is rewritten from the dictionary, so any settings loaded from it are
            // kept.
            File.WriteAllLines(path, Load().Select(s => s.Key + "=" + s.Value));
        }

        private Dictionary<string, string> Load()
        {
            // The file is read once per instance. Changes made to the file later are not seen.
            if (settings == null)
            {
                settings = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    foreach (var line in File.ReadAllLines(path))
                    {
                        var separator = line.IndexOf('=');
                        // The split happens at the first '=', so "a=b=c" stores "b=c" under "a".
                        // Lines with no '=' or with an empty name are skipped.
                        if (separator > 0)
                        {
                            settings[line.Substring(0, separator)] = line.Substring(separator + 1);
                        }
                    }
                }
            }

            return settings;
        }
    }
}
