// Stand-in for the Revit API (RevitAPIUI.dll): posting host commands. The stand-in host records what was posted.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    /// <summary>Commands of the host the add-in may post; the parts post them by number only.</summary>
    public enum PostableCommand
    {
    }

    public partial class RevitCommandId
    {
        private RevitCommandId(int id, string name) { Id = id; Name = name; }
        public int Id { get; }
        public string Name { get; }
        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand) => new RevitCommandId((int)postableCommand, postableCommand.ToString());
        public static RevitCommandId LookupCommandId(string name) => new RevitCommandId(-1, name);
    }

    public partial class UIApplication
    {
        /// <summary>Stand-in host: the commands posted, in order.</summary>
        public List<RevitCommandId> PostedCommands { get; } = new List<RevitCommandId>();
        public bool CanPostCommand(RevitCommandId commandId) => commandId != null;
        public void PostCommand(RevitCommandId commandId) => PostedCommands.Add(commandId);
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIApplication
    {
        /// <summary>The add-in the host is running a call of.</summary>
        public Autodesk.Revit.DB.AddInId ActiveAddInId { get; set; } = new Autodesk.Revit.DB.AddInId(System.Guid.Empty);
    }
}
