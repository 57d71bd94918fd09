// Stand-in for the CredentialManagement package (a wrapper of the Windows credential vault, which is
// not served). Only the members Galritra.Client.Framework calls. The vault is a plain file per user
// (one line per credential: type, target, user name, password, base64 each) in the application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CredentialManagement
{
    public enum CredentialType { Generic = 1, DomainPassword = 2, DomainCertificate = 3, DomainVisiblePassword = 4 }

    public enum PersistanceType { Session = 1, LocalComputer = 2, Enterprise = 3 }

    public class Credential : IDisposable
    {
        public Credential() { }

        public Credential(string username, string password, string target, CredentialType type)
        {
            Username = username;
            Password = password;
            Target = target;
            Type = type;
        }

        public string Username { get; set; }
        public string Password { get; set; }
        public string Target { get; set; }
        public CredentialType Type { get; set; }
        public PersistanceType PersistanceType { get; set; }

        /// <summary>
        /// PersistanceType is neither saved nor read back, and the result is always true. The
        /// package writes through the Windows credential store and returns whether that write
        /// succeeded.
        /// </summary>
        public bool Save()
        {
            var all = Vault.Read().Where(c => c.Target != Target || c.Type != Type).ToList();
            all.Add(this);
            Vault.Write(all);
            return true;
        }

        public bool Delete()
        {
            var all = Vault.Read();
            int count = all.Count;
            all.RemoveAll(c => c.Target == Target && c.Type == Type);
            Vault.Write(all);
            return all.Count != count;
        }

        public void Dispose() { }
    }

    public class CredentialSet : List<Credential>, IDisposable
    {
        public CredentialSet Load()
        {
            Clear();
            AddRange(Vault.Read());
            return this;
        }

        public void Dispose() { }
    }

    internal static class Vault
    {
        private static string FilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CredentialManagement", "vault.txt");
            }
        }

        private static string Enc(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? string.Empty)); }
        private static string Dec(string s) { return Encoding.UTF8.GetString(Convert.FromBase64String(s)); }

        internal static List<Credential> Read()
        {
            var result = new List<Credential>();
            // The file holds the values base64-encoded. The package instead reads them from the
            // Windows credential store.
            if (!File.Exists(FilePath)) return result;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var p = line.Split(' ');
                if (p.Length != 4) continue;
                result.Add(new Credential(Dec(p[2]), Dec(p[3]), Dec(p[1]), (CredentialType)int.Parse(p[0])));
            }
            return result;
        }

        internal static void Write(List<Credential> credentials)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, credentials.Select(c => string.Join(" ", ((int)c.Type).ToString(), Enc(c.Target), Enc(c.Username), Enc(c.Password))));
        }
    }
}
