// Stand-in for DotRas's active connections and their watcher: see RasPhoneBook.cs.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DotRas
{
    public class RasConnection
    {
        private static readonly List<RasConnection> active = new List<RasConnection>();

        public string EntryName { get; private set; }

        /// <summary>
        /// Lists only the connections dialed through RasDialer in this process, which a static list
        /// keeps; DotRas asks Windows, so it also reports connections made outside the app.
        /// </summary>
        public static ReadOnlyCollection<RasConnection> GetActiveConnections()
        {
            lock (active)
            {
                return new List<RasConnection>(active).AsReadOnly();
            }
        }

        internal static void Activate(string entryName)
        {
            lock (active)
            {
                active.Add(new RasConnection { EntryName = entryName });
            }
        }

        /// <summary>Ends the connection; every watcher that raises events hears of it.</summary>
        public void HangUp()
        {
            lock (active)
            {
                if (!active.Remove(this))
                    return;
            }
            RasConnectionWatcher.RaiseDisconnected();
        }
    }

    public class RasConnectionEventArgs : EventArgs
    {
    }

    /// <summary>Watches every connection, as DotRas does when no handle is given.</summary>
    public class RasConnectionWatcher
    {
        private static readonly List<RasConnectionWatcher> watchers = new List<RasConnectionWatcher>();

        public event EventHandler<RasConnectionEventArgs> Disconnected;

        public bool EnableRaisingEvents
        {
            set
            {
                lock (watchers)
                {
                    watchers.Remove(this);
                    if (value)
                        watchers.Add(this);
                }
            }
        }

        internal static void RaiseDisconnected()
        {
            List<RasConnectionWatcher> listening;
            lock (watchers)
            {
                listening = new List<RasConnectionWatcher>(watchers);
            }
            foreach (RasConnectionWatcher watcher in listening)
            {
                watcher.Disconnected?.Invoke(watcher, new RasConnectionEventArgs());
            }
        }
    }
}
