using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RalneFen.General.Security
{
    /// <summary>
    /// Files the add-in caches for the user (the served menu in User Data\tb.dat), protected for the
    /// current user (DPAPI; Mono keeps the user key in its own key store).
    /// </summary>
    public static class Crypto
    {
        public static void Encrypt(string text, string fileName)
        {
            IOHelper.CheckOrCreatePath(fileName);
            File.WriteAllBytes(fileName, ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string fileName)
        {
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(File.ReadAllBytes(fileName), null, DataProtectionScope.CurrentUser));
        }
    }
}
