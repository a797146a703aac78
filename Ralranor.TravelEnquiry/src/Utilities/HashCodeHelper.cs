/*
 * Both methods encode the input as UTF-8, hash it, and write each byte as two lowercase hex
 * digits, giving 32 characters for MD5 and 64 for SHA-256. The MD5 instance belongs to the caller
 * and is not disposed here, whereas SHA256 is created and disposed on each call.
 */
using System.Security.Cryptography;
using System.Text;

namespace Ralranor.TravelEnquiry.Utilities
{
    /// <summary>
    /// Hashes of UTF-8 text as lowercase hex strings.
    /// </summary>
    public static class HashCodeHelper
    {
        public static string GetMd5Hash(MD5 md5, string input)
        {
            return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(input)));
        }

        public static string GetStringSha256Hash(string input)
        {
            using (var sha = SHA256.Create())
            {
                return ToHex(sha.ComputeHash(Encoding.UTF8.GetBytes(input)));
            }
        }

        private static string ToHex(byte[] hash)
        {
            var builder = new StringBuilder();
            foreach (var b in hash)
            {
                // "x2" pads to two digits, so byte 10 becomes "0a" and not "a".
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString();
        }
    }
}
