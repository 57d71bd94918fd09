/*
 * Identifies the host application, which framework calls use to select per-application settings.
 */
namespace Galritra.Client.Framework
{
    public enum ClientApplication
    {
        Modules,
        RalneFen,
        Revit,
        Galritra
    }
}
