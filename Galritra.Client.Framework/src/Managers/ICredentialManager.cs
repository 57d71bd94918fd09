/*
 * Contract for storing, reading and deleting a user name and password under a target key.
 */
using System.Collections.Generic;

namespace Galritra.Client.Framework.Managers
{
    public interface ICredentialManager
    {
        void AddCredentials(string target, string userName, string password);
        List<string> GetCredential(string target);
        void DeleteCredential(string target);
    }
}
