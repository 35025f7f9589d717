/*
 * Matches one element of the decrypted freeServers array: the server's address, location, load
 * percentage and the credentials for connecting to it.
 */
namespace DordaVel.model.data.servers
{
    public class FreeServers
    {
        public string address { get; set; }
        public string country { get; set; }
        public string city { get; set; }
        public string countryCode { get; set; }
        public double loadPercent { get; set; }

        public Credentials credentials { get; set; }

    }
}
