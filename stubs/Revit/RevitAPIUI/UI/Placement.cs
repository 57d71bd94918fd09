// Stand-in for the Revit API (RevitAPIUI.dll): interactive placement. There is no user: a placement puts one
// instance at each point the host gave the selection (Selection.GivePoints), then ends.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        /// <summary>The UI application whose active document this is.</summary>
        public UIApplication Application { get; internal set; }

        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            while (true)
            {
                XYZ point;
                try { point = Selection.PickPoint(); }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException) { return; }
                using (Transaction t = new Transaction(Document, "Place " + familySymbol.Name))
                {
                    t.Start();
                    if (!familySymbol.IsActive) familySymbol.Activate();
                    Document.Create.NewFamilyInstance(point, familySymbol, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                    t.Commit();
                }
            }
        }
    }
}
