/*
 * Stores, looks up and removes entries in the Windows credential store through the
 * CredentialManagement library, keyed by a target string. Lookup and delete both match an entry
 * whose target starts with the given text or ends with it in parentheses, and act only on the
 * first such entry in enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Security;
using CredentialManagement;
using Galritra.Client.Framework.Managers;

namespace Galritra.Client.Framework
{
    internal class CredentialManager : ICredentialManager
    {
        public void AddCredentials(string target, string userName, string password)
        {
            var ss = new SecureString();
            char[] passwordChars = password.ToCharArray();
            foreach (char c in passwordChars)
            {
                ss.AppendChar(c);
            }

            // The entry is saved as a generic credential persisted for the local computer, and the
            // Credential object is disposed once Save has run.
            using (var credential = new Credential(userName,
                                       password,
                                       target,
                                       CredentialType.Generic))
            {
                credential.PersistanceType =
                    PersistanceType.LocalComputer;
                credential.Save();
            }
        }

        public List<string> GetCredential(string target)
        {
            var credentialList = new List<string>();
            using (var credentialSet = new CredentialSet())
            {
                try
                {
                    // A failed load is only written to the console, and the loop then runs over
                    // whatever the set holds, so lookup returns an empty list rather than
                    // throwing.
                    credentialSet.Load();
                }
                catch (Exception e)
                {
                    Console.Write(e.ToString());
                }

                //First look for the given target app
                foreach (var cred in credentialSet)
                {
                    // For target "App", both "App:alice" and "Tools (App)" match. The result is
                    // the target argument, the user name and the password, in that order, not the
                    // stored target; with no match the list stays empty.
                    if (cred.Target.StartsWith(target) || cred.Target.EndsWith("(" + target + ")"))
                    {
                        credentialList.Add(target);
                        credentialList.Add(cred.Username);
                        credentialList.Add(cred.Password);
                        break;
                    }
                }

            }

            return credentialList;
        }


        public void DeleteCredential(string target)
        {
            using (var credentialSet = new CredentialSet())
            {
                // Unlike GetCredential, a load failure here reaches the caller.
                credentialSet.Load();
                foreach (var cred in credentialSet)
                {
                    if (cred.Target.EndsWith("(" + target + ")") || cred.Target.StartsWith(target))
                    {
                        cred.Delete();
                        break;
                    }
                }
            }
        }
    }
}
