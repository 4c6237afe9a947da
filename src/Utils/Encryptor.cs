using System;
using System.Security.Cryptography;
using System.Text;

namespace BMS.Utils
{
    /// <summary>
    /// Encrypts and decrypts report tokens with AES. The key is held here because the page that
    /// makes a token and the one that reads it both use this library.
    /// </summary>
    public static class Encryptor
    {
        // 32 bytes, so AES-256.
        private static readonly byte[] _key = Encoding.ASCII.GetBytes("BMS.Facade report token key 2026");

        /// <summary>
        /// Returns Base64 text of a fresh random IV followed by the AES cipher of the UTF-8 text.
        /// </summary>
        public static string Encrypt(string value)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                byte[] plain = Encoding.UTF8.GetBytes(value);
                byte[] cipher;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                }
                byte[] token = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(token, 0);
                cipher.CopyTo(token, aes.IV.Length);
                return Convert.ToBase64String(token);
            }
        }

        /// <summary>
        /// Reverses Encrypt: reads the IV from the front of the token and deciphers the rest.
        /// </summary>
        public static string Decrypt(string value)
        {
            byte[] token = Convert.FromBase64String(value);
            using (Aes aes = Aes.Create())
            {
                aes.Key = _key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(token, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] plain = decryptor.TransformFinalBlock(token, iv.Length, token.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}
