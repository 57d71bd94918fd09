/*
 * Checks the session object that RevitLayerGlobal keeps for the layer, and the ErrorHandling
 * dialogs. RevitObject takes the document, its path and the application's version name from the UI
 * application it is given, and flags when there is no active UI document. The error helpers build
 * their text, show it in a TaskDialog and return the user's answer. TaskDialog.Shown records each
 * dialog's text, which is cleared before each check.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;
using Xunit;

namespace RalneFen.Tests.RalneFenRevitLayer
{
    /// <summary>The session snapshot the layer reads, and the error dialogs, on a stand-in document.</summary>
    [Collection("RevitLayerGlobal")]
    public class SessionTests
    {
        [Fact]
        public void SnapshotOfAFamilySessionAndAnErrorThatAsksToContinue()
        {
            Document doc = new Document("Bend", isFamilyDocument: true);
            var uiApp = new UIApplication(doc.Application) { ActiveUIDocument = new UIDocument(doc) };
            // The session can also be built from ExternalCommandData, the object a command
            // receives, which wraps the UI application.
            RevitLayerGlobal.SetRevitObject(new RevitObject(new ExternalCommandData(uiApp)));

            RevitObject session = RevitLayerGlobal.RevObj;
            Assert.Same(doc, session.Document);
            Assert.False(session.NoUIDocument);
            Assert.Equal(doc.PathName, session.PathName);
            Assert.Equal(doc.Application.VersionName, session.VersionName);

            // Empties the record of shown dialogs so that the counts below start from zero.
            TaskDialog.Shown.Clear();
            // With no answer queued, the dialog returns No, so the caller does not continue.
            Assert.Equal(TaskDialogResult.No, ErrorHandling.ShowErrorAskContinue("Pipe type missing"));
            TaskDialog.GiveAnswers(TaskDialogResult.Yes);
            Assert.Equal(TaskDialogResult.Yes, ErrorHandling.ShowErrorAskContinue("Pipe type missing"));
            // Both calls showed a dialog, and the first one contained the message.
            Assert.Equal(2, TaskDialog.Shown.Count);
            Assert.Contains("Pipe type missing", TaskDialog.Shown[0]);
        }

        [Fact]
        public void NoActiveDocumentIsFlagged()
        {
            // An application with no active UI document gives a session that is flagged, with a
            // null Document.
            var session = new RevitObject(new UIApplication(new Autodesk.Revit.ApplicationServices.Application()));

            Assert.True(session.NoUIDocument);
            Assert.Null(session.Document);
        }

        [Fact]
        public void AnErrorDialogStripsTheTitleNewlinesAndShowsTheExceptionText()
        {
            TaskDialog.Shown.Clear();
            // The title holds a literal backslash followed by n; it is removed, so "Export\\n
            // failed" becomes "Export failed". The exception's message is appended after the text.
            ErrorHandling.ShowDefaultError("Export\\n failed", "Could not write", new InvalidOperationException("disk full"));
            // A null exception adds nothing after the text.
            ErrorHandling.ShowDefaultError("Export", "Nothing to report", null);

            // Format is "title: text", with the exception message after a space when there is one.
            Assert.Equal("Export failed: Could not write disk full", TaskDialog.Shown[0]);
            Assert.Equal("Export: Nothing to report", TaskDialog.Shown[1]);
        }
    }
}
