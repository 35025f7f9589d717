// Stand-in for the Parse SDK's users (see ParseClient.cs). There is no password store: any email
// signs in with a password that is not empty, and always gets the same ObjectId, derived from it.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseUser
    {
        private static ParseUser currentUser;

        public string ObjectId { get; private set; }

        public static Task<ParseUser> LogInAsync(string username, string password)
        {
            ParseClient.CheckInitialized();
            if (string.IsNullOrEmpty(password))
                return Task.FromException<ParseUser>(new ParseException("password is required."));
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(username));
                currentUser = new ParseUser { ObjectId = BitConverter.ToString(hash, 0, 5).Replace("-", "") };
            }
            return Task.FromResult(currentUser);
        }

        public static void LogOut()
        {
            currentUser = null;
        }

        /// <summary>Completes for any address: no mail leaves this machine.</summary>
        public static Task RequestPasswordResetAsync(string email)
        {
            ParseClient.CheckInitialized();
            return Task.FromResult(0);
        }
    }
}
