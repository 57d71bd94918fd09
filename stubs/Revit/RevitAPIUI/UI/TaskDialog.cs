// Stand-in for the Revit API (RevitAPIUI.dll): the host's task dialog. There is no user: a dialog records what it
// showed (TaskDialog.Shown) and answers with the next result the host gave (TaskDialog.GiveAnswers), else with
// its default button, else as closed (Cancel when cancelling is allowed, None otherwise).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8,
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004,
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32,
    }

    public enum TaskDialogIcon
    {
        TaskDialogIconNone = 0,
        TaskDialogIconWarning = 1,
        TaskDialogIconError = 2,
        TaskDialogIconInformation = 3,
        TaskDialogIconShield = 4,
    }

    public enum TaskDialogCommandLinkId
    {
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004,
    }

    public partial class TaskDialog : IDisposable
    {
        private static readonly Queue<TaskDialogResult> s_answers = new Queue<TaskDialogResult>();
        private readonly List<KeyValuePair<TaskDialogCommandLinkId, string>> m_links = new List<KeyValuePair<TaskDialogCommandLinkId, string>>();

        public TaskDialog(string title) { Title = title; }

        /// <summary>Stand-in host: the titles and texts of every dialog shown, in order.</summary>
        public static List<string> Shown { get; } = new List<string>();

        /// <summary>Stand-in host: the answers the next dialogs get, one per dialog.</summary>
        public static void GiveAnswers(params TaskDialogResult[] answers)
        {
            foreach (TaskDialogResult answer in answers) s_answers.Enqueue(answer);
        }

        public string Title { get; set; }
        public string MainInstruction { get; set; } = string.Empty;
        public string MainContent { get; set; } = string.Empty;
        public string ExpandedContent { get; set; } = string.Empty;
        public string FooterText { get; set; } = string.Empty;
        public string VerificationText { get; set; } = string.Empty;
        public bool TitleAutoPrefix { get; set; } = true;
        public bool AllowCancellation { get; set; } = true;
        public TaskDialogIcon MainIcon { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.None;
        public TaskDialogResult DefaultButton { get; set; } = TaskDialogResult.None;
        public bool WasVerificationChecked() => false;

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent) => m_links.Add(new KeyValuePair<TaskDialogCommandLinkId, string>(id, mainContent));
        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent, string supportingContent) => AddCommandLink(id, mainContent);

        public TaskDialogResult Show()
        {
            Shown.Add(Title + ": " + MainInstruction + (string.IsNullOrEmpty(MainContent) ? "" : " " + MainContent));
            if (s_answers.Count > 0) return s_answers.Dequeue();
            if (DefaultButton != TaskDialogResult.None) return DefaultButton;
            return AllowCancellation || (CommonButtons & TaskDialogCommonButtons.Cancel) != 0 ? TaskDialogResult.Cancel : TaskDialogResult.None;
        }

        public static TaskDialogResult Show(string title, string mainInstruction) => new TaskDialog(title) { MainInstruction = mainInstruction }.Show();

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();

        public void Dispose() { }
    }
}
