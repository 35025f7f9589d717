// Stand-in for DotRas's RasDialer: see RasPhoneBook.cs. A dial checks what a real L2TP dial needs
// from the entry and the credentials, and then marks the connection active; nothing goes on the wire.
using System;
using System.Net;
using System.Threading;

namespace DotRas
{
    public enum RasConnectionState { OpenPort, Authenticate, Connected, Disconnected }

    public class StateChangedEventArgs : EventArgs
    {
        public RasConnectionState State { get; internal set; }
        public int ErrorCode { get; internal set; }
    }

    public class DialCompletedEventArgs : EventArgs
    {
        public bool Connected { get; internal set; }
        public bool TimedOut { get; internal set; }
        public Exception Error { get; internal set; }
    }

    public class RasDialer : IDisposable
    {
        // Windows RAS error codes for the failures that this stand-in can tell apart.
        private const int ERROR_CANNOT_FIND_PHONEBOOK_ENTRY = 623;
        private const int ERROR_AUTHENTICATION_FAILURE = 691;
        private const int ERROR_IPSEC_IKE_AUTH_FAIL = 13801;
        private const int ERROR_BAD_ADDRESS_SPECIFIED = 868;

        private int pending;

        public string EntryName { get; set; }
        public string PhoneBookPath { get; set; }
        public NetworkCredential Credentials { get; set; }
        public int Timeout { get; set; }

        public event EventHandler<StateChangedEventArgs> StateChanged;
        public event EventHandler<DialCompletedEventArgs> DialCompleted;

        /// <summary>
        /// Returns at once. The dial's events arrive on the SynchronizationContext of the caller,
        /// or on the thread pool where it has none.
        /// </summary>
        public void DialAsync()
        {
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            int dial = Interlocked.Increment(ref pending);
            context.Post(state => Dial(dial), null);
        }

        /// <summary>Stops a dial whose events have not been raised yet.</summary>
        public void DialAsyncCancel()
        {
            Interlocked.Increment(ref pending);
        }

        private void Dial(int dial)
        {
            if (Volatile.Read(ref pending) != dial)
                return;
            RaiseState(RasConnectionState.OpenPort, 0);
            RasPhoneBook.EntryCollection entries = RasPhoneBook.Find(PhoneBookPath, false);
            RasEntry entry = entries != null && entries.Contains(EntryName ?? "") ? entries[EntryName] : null;
            int error = 0;
            if (entry == null)
                error = ERROR_CANNOT_FIND_PHONEBOOK_ENTRY;
            else if (string.IsNullOrEmpty(entry.PhoneNumber))
                error = ERROR_BAD_ADDRESS_SPECIFIED;
            else if (string.IsNullOrEmpty(entry.PreSharedKey))
                error = ERROR_IPSEC_IKE_AUTH_FAIL;
            else if (string.IsNullOrEmpty(Credentials?.UserName))
                error = ERROR_AUTHENTICATION_FAILURE;

            if (error != 0)
            {
                RaiseState(RasConnectionState.OpenPort, error);
                DialCompleted?.Invoke(this, new DialCompletedEventArgs
                {
                    Error = new InvalidOperationException("RAS error " + error + " dialing " + EntryName + ".")
                });
                return;
            }
            RaiseState(RasConnectionState.Authenticate, 0);
            RasConnection.Activate(EntryName);
            RaiseState(RasConnectionState.Connected, 0);
            DialCompleted?.Invoke(this, new DialCompletedEventArgs { Connected = true });
        }

        private void RaiseState(RasConnectionState state, int errorCode)
        {
            StateChanged?.Invoke(this, new StateChangedEventArgs { State = state, ErrorCode = errorCode });
        }

        public void Dispose()
        {
            DialAsyncCancel();
        }
    }
}
