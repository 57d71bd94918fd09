/*
 * Checks the server for a newer add-in version for an application.
 */
namespace Galritra.Client.Framework.Managers
{
    public interface IUpdateManager
    {
        void CheckForUpdate(ClientApplication application, string addinVersion, bool suppressFix = true);
    }
}
