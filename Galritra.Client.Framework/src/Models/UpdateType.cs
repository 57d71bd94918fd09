/*
 * Severity of an available update; the update check can suppress Fix.
 */
namespace Galritra.Client.Framework.Models
{
    public enum UpdateType
    {
        Major,
        Minor,
        Fix
    }
}
