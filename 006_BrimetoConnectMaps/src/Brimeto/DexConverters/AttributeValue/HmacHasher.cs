/*
 * Produces a keyed signature string for a message and checks one. ValidateHash recomputes the
 * signature from the same message and secret, so a hash validates only under the secret it was
 * made with.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Brimeto.DexConverters.AttributeValue
{
    /// <summary>
    /// HMAC-SHA256 of the UTF-8 message under the UTF-8 secret, as Base64.
    /// </summary>
    public class HmacHasher : IHmacHasher
    {
        public string GetHash(string message, string secret)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(message)));
            }
        }

        public bool ValidateHash(string message, string hash, string secret)
        {
            // The comparison is ordinal, so Base64 case counts: ab and AB differ.
            return string.Equals(GetHash(message, secret), hash, StringComparison.Ordinal);
        }
    }
}
