using System;
using System.Security.Cryptography;
using System.Text;
using RalneFen.WinRegistry;

namespace RalneFen.General.Security
{
    /// <summary>
    /// Tokens for the web pages (USER_TOKEN): AES, base64, with the key derived from the token key
    /// the configuration holds (Config\Web TokenKey), which the web application shares.
    /// </summary>
    public static class EncryptionUtils
    {
        private static readonly byte[] _salt = Encoding.UTF8.GetBytes("RalneFen.General.Security");

        public static string EncryptData(string data)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(data ?? string.Empty);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        private static Aes CreateAes()
        {
            string tokenKey = DalrivikRegistry.GetRegValue(@"Config\Web", "TokenKey", string.Empty);
            using (var derive = new Rfc2898DeriveBytes(tokenKey, _salt, 1000))
            {
                Aes aes = Aes.Create();
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                return aes;
            }
        }
    }
}
