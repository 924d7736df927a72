/*
 * Round-trips strings through AES-GCM. Encrypt draws a fresh key from a random salt on each call.
 * Decrypt reads that salt back from the stored bytes to draw the same key, so the pass phrase is
 * the only input both sides share.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Brimeto.Solvarix.Tools
{
    /// <summary>
    /// Encrypts stored passwords with a pass phrase (the user name or ID they belong to). The
    /// stored text is Base64 of salt (16 bytes), nonce (12), tag (16) and the AES-GCM cipher text;
    /// the key is drawn from the pass phrase and salt with PBKDF2-SHA256. Decrypting with another
    /// pass phrase fails with a CryptographicException.
    /// </summary>
    public static class StringCipher
    {
        private const int SaltSize = 16;
        private const int NonceSize = 12;
        private const int TagSize = 16;
        private const int KeySize = 32;
        private const int Iterations = 10000;

        /// <summary>
        /// A null plain text is encrypted as an empty string, so it decrypts to "" and not to null.
        /// The salt and nonce are random, so the same input gives different output on each call.
        /// </summary>
        public static string Encrypt(string plainText, string passPhrase)
        {
            byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
            byte[] nonce = RandomNumberGenerator.GetBytes(NonceSize);
            byte[] plain = Encoding.UTF8.GetBytes(plainText ?? "");
            byte[] cipher = new byte[plain.Length];
            byte[] tag = new byte[TagSize];
            // GCM adds no padding, so the cipher text is as long as the plain bytes. For example,
            // a 5-byte input gives 16+12+16+5 = 49 bytes before Base64.
            using (AesGcm aes = new AesGcm(DeriveKey(passPhrase, salt), TagSize))
            {
                aes.Encrypt(nonce, plain, cipher, tag);
            }
            byte[] all = new byte[SaltSize + NonceSize + TagSize + cipher.Length];
            Buffer.BlockCopy(salt, 0, all, 0, SaltSize);
            Buffer.BlockCopy(nonce, 0, all, SaltSize, NonceSize);
            Buffer.BlockCopy(tag, 0, all, SaltSize + NonceSize, TagSize);
            Buffer.BlockCopy(cipher, 0, all, SaltSize + NonceSize + TagSize, cipher.Length);
            return Convert.ToBase64String(all);
        }

        /// <summary>
        /// Text that is not valid Base64 throws a FormatException from Convert.FromBase64String
        /// before any decryption.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase)
        {
            byte[] all = Convert.FromBase64String(cipherText);
            // 44 bytes is the smallest valid payload, which is an empty plain text. Shorter input
            // is rejected here instead of failing in the copies below.
            if (all.Length < SaltSize + NonceSize + TagSize)
            {
                throw new CryptographicException("The text is too short to be an encrypted string.");
            }
            byte[] salt = new byte[SaltSize];
            byte[] nonce = new byte[NonceSize];
            byte[] tag = new byte[TagSize];
            byte[] cipher = new byte[all.Length - SaltSize - NonceSize - TagSize];
            Buffer.BlockCopy(all, 0, salt, 0, SaltSize);
            Buffer.BlockCopy(all, SaltSize, nonce, 0, NonceSize);
            Buffer.BlockCopy(all, SaltSize + NonceSize, tag, 0, TagSize);
            Buffer.BlockCopy(all, SaltSize + NonceSize + TagSize, cipher, 0, cipher.Length);
            byte[] plain = new byte[cipher.Length];
            using (AesGcm aes = new AesGcm(DeriveKey(passPhrase, salt), TagSize))
            {
                // A tag mismatch throws a CryptographicException, so altered bytes or a wrong pass
                // phrase never return text.
                aes.Decrypt(nonce, cipher, tag, plain);
            }
            return Encoding.UTF8.GetString(plain);
        }

        private static byte[] DeriveKey(string passPhrase, byte[] salt)
        {
            // A null pass phrase is treated as empty, the same as in Encrypt. The 32-byte key
            // selects AES-256.
            return Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(passPhrase ?? ""), salt, Iterations, HashAlgorithmName.SHA256, KeySize);
        }
    }
}
