/*
 * Holds one server entry for display, pairing its address and title with its country, country
 * code, flag image, city and load percentage.
 */
using System.Windows.Media.Imaging;

namespace DordaVel.model
{
    public class VpnServers
    {
        public string address { get; set; }

        public string title { get; set; }

        public string country { get; set; }

        public string countryCode { get; set; }

        public BitmapImage countryImage { get; set; }

        public string city { get; set; }

        public double loadPercent { get; set; }
    }
}
