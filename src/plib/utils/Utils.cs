/*
 * Pads a string to at least 32 characters by appending the character with code 191, producing the
 * key strings passed to APSecureCompression. A string that is already 32 characters or longer
 * comes back unchanged.
 */
using System;

namespace DordaVel.plib.utils
{
    class Utils
    {
        public static string getBundleID(string str)
        {
            byte ch = 191;
            while (str.Length < 32)
            {
                str += ((char)ch).ToString();
            }
            Console.WriteLine(str);
            return str;
        }
    }
}
