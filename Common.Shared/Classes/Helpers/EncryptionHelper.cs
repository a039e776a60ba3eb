/*
 * Encrypts and decrypts strings with AES in CBC mode and PKCS7 padding, returning and accepting
 * Base64 text. The key and IV are the UTF-8 bytes of the constructor strings and are reused by
 * every call on the instance. DecryptCode only reverses EncryptCode when both run with the same
 * key and IV strings.
 */
namespace Common.Shared.Classes.Helpers
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class EncryptionHelper
    {
        private readonly byte[] key;
        private readonly byte[] iv;

        /// <summary>
        /// Aes accepts only 16, 24 or 32 key bytes and a 16-byte IV; other lengths fail when
        /// EncryptCode or DecryptCode assigns them, not here.
        /// </summary>
        public EncryptionHelper(string keyString, string ivString)
        {
            key = Encoding.UTF8.GetBytes(keyString);
            iv = Encoding.UTF8.GetBytes(ivString);
        }

        public string EncryptCode(string text)
        {
            using (var aesAlg = Aes.Create())
            {
                aesAlg.Key = key;
                aesAlg.IV = iv;
                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;

                var encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                byte[] encrypted;
                using (var msEncrypt = new MemoryStream())
                {
                    using (var csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
                    {
                        // Disposing the writer flushes it and closes the CryptoStream, which
                        // writes the final padded block. That is why ToArray runs after this
                        // block; reading earlier would lose the last block.
                        using (var swEncrypt = new StreamWriter(csEncrypt))
                        {
                            swEncrypt.Write(text);
                        }
                        encrypted = msEncrypt.ToArray();
                    }
                }

                // Output is always whole 16-byte blocks: an empty string pads to 16 bytes, 24
                // Base64 characters, and 16 ASCII characters grow to 32 bytes.
                return Convert.ToBase64String(encrypted);
            }
        }

        public string DecryptCode(string encryptedText)
        {
            // Throws FormatException on text that is not valid Base64.
            byte[] encrypted = Convert.FromBase64String(encryptedText);

            using (var aesAlg = Aes.Create())
            {
                aesAlg.Key = key;
                aesAlg.IV = iv;
                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;

                var decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                string decryptedText;
                using (var msDecrypt = new MemoryStream(encrypted))
                {
                    using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
                    {
                        using (var srDecrypt = new StreamReader(csDecrypt))
                        {
                            // A wrong key or IV, or damaged data, usually surfaces here as a
                            // padding CryptographicException.
                            decryptedText = srDecrypt.ReadToEnd();
                        }
                    }
                }

                return decryptedText;
            }
        }
    }
}
