/*
 * Declares how to compute a hash of a message with a secret, and how to check a given hash against
 * a message and secret.
 */
using System.Security.Cryptography;

namespace Brimeto.DexConverters.AttributeValue
{
    public interface IHmacHasher
    {
        string GetHash(string message, string secret);
        bool ValidateHash(string message, string hash, string secret);
    }
}
