/*
 * Turns requests into Revit UI commands. Instance methods use the UIApplication given to the
 * constructor, and static methods take one per call. Names are resolved through RevitCommandId and
 * integers are cast to PostableCommand. Each post path asks CanPostCommand first and returns
 * quietly if posting is refused, and the three drawing methods pass a two-letter string to
 * UIPress.Keys instead.
 */
using Autodesk.Revit.UI;

namespace RalneFen.RevitLayer
{
    public class UIDocumentClasses
    {
        /// <summary>
        /// Used only by the instance PostCommand overloads; the static methods ignore it.
        /// </summary>
        private UIApplication m_uiApplication;

        public UIDocumentClasses(UIApplication uiApplication)
        {
            m_uiApplication = uiApplication;
        }

        /// <summary>
        /// Post a command (a ribbon item or an unmanaged Revit command) to Revit by the command's name.
        /// </summary>
        /// <param name="postableCommandName">The command's name</param>
        public void PostCommand(string postableCommandName)
        {
            // LookupCommandId resolves a command id string, unlike the overloads below, which go
            // through a PostableCommand value.
            RevitCommandId revitCommandId = RevitCommandId.LookupCommandId(postableCommandName);

            // A refused post is skipped without error, so the caller gets no sign that nothing was
            // queued.
            if (!m_uiApplication.CanPostCommand(revitCommandId))
                return;

            m_uiApplication.PostCommand(revitCommandId);
        }

        public void PostCommand(int postableCommandId)
        {
            // The integer is cast straight to the enum with no range check here, then handed to
            // the static overload along with this instance's application.
            PostableCommand executeCommand = (PostableCommand)postableCommandId;
            PostCommand(m_uiApplication, executeCommand);
        }

        /// <summary>
        /// Post a ribbon command to the Revit UI thread
        /// </summary>
        private static void PostCommand(
            UIApplication uiApplication,
            PostableCommand postableCommand)
        {
            RevitCommandId commandId = RevitCommandId.LookupPostableCommandId(postableCommand);

            if (!uiApplication.CanPostCommand(commandId))
                return;

            uiApplication.PostCommand(commandId);
        }

        /// <summary>
        /// Same steps as the PostableCommand overload, but it takes a raw integer so the fixed
        /// numbers in the Send methods below can be passed directly.
        /// </summary>
        private static void PostCommand(UIApplication uiApplication, int postableCommandId)
        {
            RevitCommandId commandId = RevitCommandId.LookupPostableCommandId((PostableCommand)postableCommandId);

            if (!uiApplication.CanPostCommand(commandId))
                return;

            uiApplication.PostCommand(commandId);
        }

        /// <summary>
        /// Post a ribbon command to the Revit UI thread
        /// </summary>
        public static void SendPostableCommand(UIApplication uiApplication, PostableCommand postableCommand)
        {
            PostCommand(uiApplication, postableCommand);
        }

        /// <summary>
        /// This method and the next two send a key string through UIPress.Keys rather than posting
        /// a command id.
        /// </summary>
        public static void SendDrawPipe(UIApplication uiApplication)
        {
            UIPress.Keys(uiApplication, "PI");
        }

        public static void SendDrawDuct(UIApplication uiApplication)
        {
            UIPress.Keys(uiApplication, "DT");
        }

        public static void SendDrawCableTray(UIApplication uiApplication)
        {
            UIPress.Keys(uiApplication, "CT");
        }

        public static void SendCreateComponent(UIApplication uiApplication)
        {
            // Each Send method from here on passes one fixed integer through the int overload,
            // which casts it to PostableCommand.
            PostCommand(uiApplication, 33003);
        }

        public static void SendCreateSimilar(UIApplication uiApplication)
        {
            PostCommand(uiApplication, 33441);
        }

        public static void SendDelete(UIApplication uiApplication)
        {
            PostCommand(uiApplication, 32778);
        }

        public static void SendCopy(UIApplication uiApplication)
        {
            PostCommand(uiApplication, 33129);
        }

        public static void SendCreateAssembly(UIApplication uiApplication)
        {
            PostCommand(uiApplication, 53677);
        }

        public static void SendCreatePipeFitting(UIApplication uiApplication)
        {
            PostCommand(uiApplication, 37103);
        }

        public static void SendCreateDuctFitting(UIApplication uiApplication)
        {
            PostCommand(uiApplication, 37009);
        }

        public static void SendCreateCableTrayFitting(UIApplication uiApplication)
        {
            PostCommand(uiApplication, 37295);
        }
    }
}
