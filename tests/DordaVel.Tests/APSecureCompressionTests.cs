using DordaVel.plib.encryption;
using DordaVel.plib.utils;
using Xunit;

namespace DordaVel.Tests
{
    /// <summary>
    /// Every backend request and the server list rest on this encryption, keyed through getBundleID.
    /// </summary>
    public class APSecureCompressionTests
    {
        [Fact]
        public void RoundTripsUnderTheBundleKey()
        {
            string key = Utils.getBundleID("dordavel.win");
            string device = "{\"platform\":\"windows\",\"deviceType\":\"Laptop\"}";

            Assert.Equal(device, APSecureCompression.decompress(APSecureCompression.compress(device, key), key));
        }

        [Fact]
        public void MatchesAes256CbcWithZeroIv()
        {
            // openssl enc -aes-256-cbc -base64 -iv 0 with -K the first 32 UTF-8 bytes of
            // "dordavel.win" padded with U+00BF: 646f72646176656c2e77696e c2bf... (10 times).
            string key = Utils.getBundleID("dordavel.win");

            Assert.Equal("XbliGC8D1a2jDWnfJU86POKZxXozDrciSx59l/o4iMU=", APSecureCompression.compress("2026-12-13 03:05:00", key));
        }
    }
}
