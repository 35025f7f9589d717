// Stand-in for the Parse client SDK, which no registry here serves, talking to no server: sign-in
// and billing services are not rebuilt. It holds only what the app calls.
using System;

namespace Parse
{
    public static class ParseClient
    {
        public class Configuration
        {
            public string ApplicationId { get; set; }
            public string Server { get; set; }
        }

        internal static Configuration CurrentConfiguration { get; private set; }

        public static void Initialize(Configuration configuration)
        {
            CurrentConfiguration = configuration;
        }

        internal static void CheckInitialized()
        {
            if (CurrentConfiguration == null)
                throw new InvalidOperationException("You must call ParseClient.Initialize before using the Parse library.");
        }
    }

    public class ParseException : Exception
    {
        public ParseException(string message) : base(message)
        {
        }
    }
}
