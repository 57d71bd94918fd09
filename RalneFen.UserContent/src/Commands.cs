/*
 * Declares an internal class that holds no state and has only a parameterless constructor.
 */
using Autodesk.Revit.DB;

namespace RalneFen.UserContent
{
    /// <summary>
    /// With no access modifier, this class is visible only within its own assembly.
    /// </summary>
    class Commands
    {
        public Commands() { }
    }
}
