/*
 * Hashing and token helpers: an MD5 hex digest of a string, and a random GUID-based token.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace PriraTia.LorriNix.Mechanism
{
    public class SecurityManager
    {
        public static string CalculateMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(input));

                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    // "X2" gives two uppercase hex digits per byte, for example byte 10 as "0A",
                    // so the digest is always 32 characters long.
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        public static string GenerateToken()
        {
            // Format "N" yields 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }
    }
}
