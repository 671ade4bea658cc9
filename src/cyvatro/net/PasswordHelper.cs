/*
 * Encrypts text with AES under a key that is the SHA-256 hash of a fixed string, computed once per
 * process. EncryptString writes a new IV in front of the ciphertext and Base64-encodes both.
 * DecryptString splits them again, so it reads only values made with this same key.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace cyvatro.net
{
    /// <summary>
    /// Encrypts the passwords and connection strings that the program stores, and reads them back.
    /// </summary>
    public class PasswordHelper
    {
        /// <summary>
        /// SHA-256 yields 32 bytes, so AES runs with a 256-bit key.
        /// </summary>
        private static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("cyvatro.net"));

        /// <summary>
        /// Returns the connection string of a setting: a plain one as it is, an encrypted one
        /// decrypted.
        /// </summary>
        public string ReadConnectionString(string setting)
        {
            if (setting.Contains("="))
                return setting;
            return DecryptString(setting);
        }

        public string EncryptString(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                MemoryStream output = new MemoryStream();
                // The IV goes first so DecryptString can read it back: 16 bytes for AES's 128-bit
                // block.
                output.Write(aes.IV, 0, aes.IV.Length);
                using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plain = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(plain, 0, plain.Length);
                }
                // Runs after the using block, whose disposal writes the final padded block;
                // reading the stream before that would lose it.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public string DecryptString(string cipherText)
        {
            // Text that is not Base64 throws here, before any decryption.
            byte[] cipher = Convert.FromBase64String(cipherText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(cipher, iv, iv.Length);
                aes.IV = iv;
                using (CryptoStream crypto = new CryptoStream(new MemoryStream(cipher, iv.Length, cipher.Length - iv.Length), aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
