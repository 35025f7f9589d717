// Stand-in for the DotRas library (Windows Remote Access Service), which no registry here serves.
// It keeps the phone book in memory and does not touch any real network device: it only holds what
// HomeScreen calls, so that the app's connect and disconnect paths run.
using System;
using System.Collections.Generic;
using System.IO;

namespace DotRas
{
    public enum RasPhoneBookType { User }

    public enum RasVpnStrategy { L2tpFirst }

    public enum RasEncryptionType { Require }

    public enum RasPreSharedKey { Client }

    public enum RasDeviceType { Vpn }

    public class RasDevice
    {
        public static RasDevice Create(string name, RasDeviceType deviceType)
        {
            return new RasDevice();
        }
    }

    public class RasEntryOptions
    {
        public bool UsePreSharedKey { get; set; }
        public bool RequireChap { get; set; }
        public bool RequireMSChap { get; set; }
        public bool RequireMSChap2 { get; set; }
    }

    public class RasEntry
    {
        internal string Name { get; private set; }
        public string PhoneNumber { get; set; }
        public RasEntryOptions Options { get; } = new RasEntryOptions();
        public RasEncryptionType EncryptionType { get; set; }
        internal string PreSharedKey { get; private set; }
        internal RasPhoneBook.EntryCollection Owner { get; set; }

        public static RasEntry CreateVpnEntry(string name, string phoneNumber, RasVpnStrategy strategy, RasDevice device)
        {
            return new RasEntry { Name = name, PhoneNumber = phoneNumber };
        }

        /// <summary>Stores the key. As in RAS, the entry must already be in a phone book.</summary>
        public bool UpdateCredentials(RasPreSharedKey keyType, string key)
        {
            if (Owner == null)
                throw new InvalidOperationException("The entry is not in a phone book.");
            PreSharedKey = key;
            return true;
        }

        /// <summary>
        /// The phone book holds this very object, so its changes already stand there; as in RAS,
        /// only an entry in a phone book can be updated.
        /// </summary>
        public bool Update()
        {
            if (Owner == null)
                throw new InvalidOperationException("The entry is not in a phone book.");
            return true;
        }
    }

    /// <summary>
    /// A phone book file, kept in memory for the life of the process: entries added through one
    /// RasPhoneBook are found by the next one opened on the same path.
    /// </summary>
    public class RasPhoneBook : IDisposable
    {
        private static readonly Dictionary<string, EntryCollection> books = new Dictionary<string, EntryCollection>();

        public EntryCollection Entries { get; private set; }

        public static string GetPhoneBookPath(RasPhoneBookType phoneBookType)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Microsoft", "Network", "Connections", "Pbk", "rasphone.pbk");
        }

        public void Open(string phoneBookPath)
        {
            Entries = Find(phoneBookPath, true);
        }

        internal static EntryCollection Find(string phoneBookPath, bool create)
        {
            lock (books)
            {
                EntryCollection entries;
                if (!books.TryGetValue(phoneBookPath ?? "", out entries) && create)
                {
                    entries = new EntryCollection();
                    books[phoneBookPath ?? ""] = entries;
                }
                return entries;
            }
        }

        public void Dispose()
        {
            Entries = null;
        }

        public class EntryCollection
        {
            private readonly Dictionary<string, RasEntry> entries = new Dictionary<string, RasEntry>();

            public bool Contains(string name)
            {
                return entries.ContainsKey(name);
            }

            public RasEntry this[string name]
            {
                get { return entries[name]; }
            }

            public void Add(RasEntry entry)
            {
                entries.Add(entry.Name, entry);
                entry.Owner = this;
            }
        }
    }
}
