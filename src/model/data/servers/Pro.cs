/*
 * Gives the shape of the decrypted premiumServers JSON that getServers deserializes.
 * PremiumServers holds a recommended list and a list of countries. Each Country holds cities, and
 * each City holds Server entries. Credentials groups three ways to authenticate: a user name with
 * a password, a pre-shared key, or a certificate. Any of these that the JSON omits stays null. The
 * same Credentials type is used by free, recommended and premium entries.
 */
using System.Collections.Generic;

namespace DordaVel.model.data.servers
{
    public class Certificate
    {
        public string certificate { get; set; }
    }

    public class Credentials
    {
        public Userpass userpass { get; set; }
        public Psk psk { get; set; }
        public Certificate certificate { get; set; }
    }

    public class Userpass
    {
        public string userName { get; set; }
        public string password { get; set; }
    }

    public class Psk
    {
        public string psk { get; set; }
    }

    public class PremiumServers
    {
        /// <summary>
        /// getServers stores this list as it is in recommendedServersList, so a JSON object without
        /// this key leaves that field null.
        /// </summary>
        public List<Recommended> recommended { get; set; }
        /// <summary>
        /// getServers walks every country's cities in JSON order and appends each city's servers to
        /// premiumServersList.
        /// </summary>
        public List<Country> countries { get; set; }
    }

    public class Recommended
    {
        public string address { get; set; }
        public string title { get; set; }
        public Credentials credentials { get; set; }
        public string countryCode { get; set; }
        public string country { get; set; }
        public string city { get; set; }
        public double loadPercent { get; set; }
        public System.Windows.Media.Imaging.BitmapImage countryImage { get; set; }

    }

    public class Server
    {
        public string address { get; set; }
        public string title { get; set; }
        public Credentials credentials { get; set; }
        public string countryCode { get; set; }
        public string country { get; set; }
        public System.Windows.Media.Imaging.BitmapImage countryImage { get; set; }
        public string city { get; set; }
        public double loadPercent { get; set; }
        public string color { get; set; }
    }
}
