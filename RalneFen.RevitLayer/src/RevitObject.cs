/*
 * Captures a snapshot of the running Revit session when constructed and exposes it through
 * read-only properties. The snapshot holds the UI application, the active UI document and its
 * document, the file path, the version name, the primary screen bounds, the owner family's
 * category name and the set of open documents. Both constructors run the same capture sequence:
 * one starts from a command's ExternalCommandData, the other from a UIApplication. Each value is
 * read once, so switching the active document later does not change what an instance returns.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using SNE = System.NullReferenceException;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.Util;
using Application = Autodesk.Revit.ApplicationServices.Application;
using Category = Autodesk.Revit.DB.Category;
using Document = Autodesk.Revit.DB.Document;
using ElementType = Autodesk.Revit.DB.ElementType;
using MessageBox = System.Windows.Forms.MessageBox;
using StorageType = Autodesk.Revit.DB.StorageType;
using Util = RalneFen.Util.Util;
using View = Autodesk.Revit.DB.View;
using ViewType = Autodesk.Revit.DB.ViewType;
using Result = Autodesk.Revit.UI.Result;
using RalneFen.Logging;

namespace RalneFen.RevitLayer
{
    public class RevitObject
    {
        private readonly UIApplication _uiapp;
        private readonly UIDocument _uidoc;
        private readonly bool _nouidoc;
        private readonly Application _app;
        /// <summary>
        /// Edges of the primary screen only, as Windows Forms reports them at construction; other
        /// monitors are not taken into account.
        /// </summary>
        private readonly int _left;
        private readonly int _right;
        private readonly int _top;
        private readonly int _bottom;
        private readonly string _pathname;
        private readonly string _versionname;
        /// <summary>
        /// The empty initializer runs even when a constructor returns early. So OwnerFamilyCategory
        /// stays empty, not null, when there is no input, no document, no owner family or no
        /// category.
        /// </summary>
        private readonly string _ownerfamilycategory = string.Empty;
        private readonly Document _doc;
        private readonly DocumentSet documentSet;
        private readonly UIControlledApplication _uiControlledApplication;

        public RevitObject(ExternalCommandData commandData)
        {
            // On null input every field keeps its default: references are null, the bounds are 0,
            // and NoUIDocument reads false.
            if (commandData == null)
                return;

            _uiapp = commandData.Application;
            _uidoc = _uiapp.ActiveUIDocument;

            // With no active document the flag is set and the document fields stay null.
            if (_uidoc == null)
                _nouidoc = true;
            else
                _nouidoc = false;

            _left = Screen.PrimaryScreen.Bounds.Left;
            _right = Screen.PrimaryScreen.Bounds.Right;
            _top = Screen.PrimaryScreen.Bounds.Top;
            _bottom = Screen.PrimaryScreen.Bounds.Bottom;
            _app = _uiapp.Application;
            _versionname = _app.VersionName;
            // The document and path are null whenever there is no active UI document, because of
            // the null-conditional reads.
            _doc = _uidoc?.Document;
            _pathname = _doc?.PathName;
            // The cast uses as, so a stored object of another type gives null instead of throwing.
            _uiControlledApplication = Global.uiControlledApplication as UIControlledApplication;

            // The category name is read only when the document has an owner family and that family
            // reports a category.
            if (_doc?.OwnerFamily != null)
            {
                var or = _doc.OwnerFamily.GetFamilyCategory();

                if (or != null)
                    _ownerfamilycategory = or.Name;
            }
            documentSet = _app.Documents;
        }

        /// <summary>
        /// Repeats the ExternalCommandData constructor step for step; changes to one should be
        /// mirrored in the other.
        /// </summary>
        public RevitObject(UIApplication uiApplication)
        {
            if (uiApplication == null)
                return;

            _uiapp = uiApplication;
            _uidoc = _uiapp.ActiveUIDocument;

            if (_uidoc == null)
                _nouidoc = true;
            else
                _nouidoc = false;

            _left = Screen.PrimaryScreen.Bounds.Left;
            _right = Screen.PrimaryScreen.Bounds.Right;
            _top = Screen.PrimaryScreen.Bounds.Top;
            _bottom = Screen.PrimaryScreen.Bounds.Bottom;
            _app = _uiapp.Application;
            _versionname = _app.VersionName;
            _doc = _uidoc?.Document;
            _pathname = _doc?.PathName;
            _uiControlledApplication = Global.uiControlledApplication as UIControlledApplication;

            if (_doc?.OwnerFamily != null)
            {
                var or = _doc.OwnerFamily.GetFamilyCategory();

                if (or != null)
                    _ownerfamilycategory = or.Name;
            }
            documentSet = _app.Documents;
        }
        /// <summary>
        /// True only when an application was supplied but it had no active UI document.
        /// </summary>
        public bool NoUIDocument => _nouidoc;

        public int Left => _left;

        public int Right => _right;

        public int Top => _top;

        public int Bottom => _bottom;

        public string PathName => _pathname;

        public string OwnerFamilyCategory => _ownerfamilycategory;

        public string VersionName => _versionname;

        public DocumentSet DocumentSet => documentSet;

        public UIApplication UIApplication => _uiapp;

        public UIControlledApplication uiControlledApplication => _uiControlledApplication;

        public UIDocument UIDocument => _uidoc;

        public Application Application => _app;

        public Document Document => _doc;
    }
}
