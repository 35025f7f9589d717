/*
 * Adds an email format check to string by matching one regular expression against the whole text.
 */
using System.Text.RegularExpressions;

namespace DordaVel.utils
{
    public static class ValidatorExtensions
    {
        public static bool IsValidEmailAddress(this string s)
        {
            Regex regex = new Regex(@"^[\w-\.]+@([\w-]+\.)+[\w-]{2,}$");
            return regex.IsMatch(s);
        }
    }
}
