using System;
using System.Security.Cryptography;
using System.Text;

namespace Security
{
    /// <summary>
    /// AES-256-CBC over UTF-8 text, Base64 out, for the local save copies. The key and IV are
    /// derived from the given strings by hashing (SHA-256 for the key, the first 16 bytes of
    /// SHA-256 for the IV), so strings of any length give a valid key and IV; the same strings
    /// give the same cipher, so Decrypt(Encrypt(text)) == text.
    /// </summary>
    public class AESCipher : IDisposable
    {
        private Aes aes_ = null;

        public AESCipher(string key, string iv)
        {
            aes_ = Aes.Create();
            aes_.Mode = CipherMode.CBC;
            aes_.Padding = PaddingMode.PKCS7;
            aes_.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key ?? string.Empty));

            byte[] iv_bytes = new byte[16];
            Array.Copy(SHA256.HashData(Encoding.UTF8.GetBytes(iv ?? string.Empty)), iv_bytes, iv_bytes.Length);
            aes_.IV = iv_bytes;
        }

        public string Encrypt(string text)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
            using (ICryptoTransform encryptor = aes_.CreateEncryptor())
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decrypt(string text)
        {
            byte[] cipher = Convert.FromBase64String(text ?? string.Empty);
            using (ICryptoTransform decryptor = aes_.CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        public void Dispose()
        {
            if (aes_ != null)
            {
                aes_.Dispose();
                aes_ = null;
            }
        }
    }
}
