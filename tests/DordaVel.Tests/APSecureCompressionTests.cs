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
            // printf '2026-12-13 03:05:00' | openssl enc -aes-256-cbc -base64 -iv 0 -K 646f7264
            // 6176656c2e77696e followed by c2bf ten times: the first 32 UTF-8 bytes of
            // "dordavel.win" padded with U+00BF.
            string key = Utils.getBundleID("dordavel.win");

            Assert.Equal("XbliGC8D1a2jDWnfJU86POKZxXozDrciSx59l/o4iMU=", APSecureCompression.compress("2026-12-13 03:05:00", key));
        }
    }
}
