/*
 * Availability classes that Revit queries to decide whether a ribbon button's command is enabled;
 * each returns true only when every one of its checks passes. Most first reject the case of no
 * active UI document, then test whether the document is a family document, sometimes check the
 * product type and version, and finally hand the active view to RvtInterface.isViewValid. The
 * classes differ only in which checks they combine: family versus non-family, MEP or Revit product
 * only, a minimum version, and a false second argument to isViewValid in the No3D variants. None
 * keeps state, and none reads the selected categories argument.
 */
using System;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RalneFen.RevitLayer;

///--------------------------------------------------------------------------------------------
/// Contains all Button State Event Classes which enable/disable the the Buttons/Ribbons in Revit
///--------------------------------------------------------------------------------------------

namespace RalneFen.RevitLayer
{
    #region Mep + Do Not Active In Family Document

    /// <summary>
    /// Enabled for a non-family document in an MEP or Revit product whose active view passes
    /// isViewValid with its default argument.
    /// </summary>
    public class IsMEPNoFamily : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            // Checked first because every later test dereferences ActiveUIDocument; with no
            // document open it is null, and returning false here avoids a null reference.
            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return false;
            }
            // Both conditions must hold to reject, so only ProductType.MEP and ProductType.Revit
            // get through; any other product type disables the button.
            if (applicationData.Application.Product != ProductType.MEP && applicationData.Application.Product != ProductType.Revit)
            {
                return false;
            }

            // Runs last, so isViewValid is only reached for views of documents that passed the
            // earlier checks.
            if (!RvtInterface.isViewValid(applicationData.ActiveUIDocument.Document.ActiveView))
            {
                return false;
            }

            return true;

        }

    }

    /// <summary>
    /// Same checks as IsMEPNoFamily, plus a minimum version gate.
    /// </summary>
    public class IsMEPNoFamilyEGT2013 : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return false;
            }
            // VersionNumber is compared as a string, character by character: "2012" sorts before
            // "2013" and disables the button, while "2013" or "2014" passes.
            if (applicationData.Application.VersionNumber.CompareTo("2013") < 0)
            {
                return false;
            }
            if (applicationData.Application.Product != ProductType.MEP && applicationData.Application.Product != ProductType.Revit)
            {
                return false;
            }

            if (!RvtInterface.isViewValid(applicationData.ActiveUIDocument.Document.ActiveView))
            {
                return false;
            }

            return true;

        }

    }

    /// <summary>
    /// Same as IsMEPNoFamily, except that isViewValid is called with false as its second argument.
    /// </summary>
    public class IsMEPNoFamilyNo3D : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return false;
            }
            if (applicationData.Application.Product != ProductType.MEP && applicationData.Application.Product != ProductType.Revit)
            {
                return false;
            }

            if (!RvtInterface.isViewValid(applicationData.ActiveUIDocument.Document.ActiveView, false))
            {
                return false;
            }

            return true;

        }

    }

    #endregion Mep + Do Not Active In Family Document

    #region Mep  + Active Only In Family Document

    /// <summary>
    /// Inverse of IsMEPNoFamily on the document kind: enabled only when the active document is a
    /// family document, with the same product and view checks.
    /// </summary>
    public class IsMEPIsFamily : IExternalCommandAvailability
    {

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            //Active only for mep family
            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            if (!applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return false;
            }
            if (applicationData.Application.Product != ProductType.MEP && applicationData.Application.Product != ProductType.Revit)
            {
                return false;
            }

            if (!RvtInterface.isViewValid(applicationData.ActiveUIDocument.Document.ActiveView))
            {
                return false;
            }

            return true;
        }

    }

    #endregion Mep  + Active Only In Family Document

    #region General - Do Not Active In Family Document

    /// <summary>
    /// Has no product check, so any product qualifies as long as the document is not a family and
    /// its view passes isViewValid.
    /// </summary>
    public class IsNoFamily : IExternalCommandAvailability
    {
        //For All Discipline Documents other than Familiy
        //Button is Active For All Discipline Documents other than Familiy

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return false;
            }
            if (!RvtInterface.isViewValid(applicationData.ActiveUIDocument.Document.ActiveView))
            {
                return false;
            }

            return true;

        }

    }

    /// <summary>
    /// Like IsNoFamily but passes false to isViewValid, matching IsMEPNoFamilyNo3D without the
    /// product restriction.
    /// </summary>
    public class IsNoFamilyNo3D : IExternalCommandAvailability
    {
        //For All Discipline Documents other than Familiy
        //Button is Active For All Discipline Documents other than Familiy

        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            if (applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return false;
            }

            if (!RvtInterface.isViewValid(applicationData.ActiveUIDocument.Document.ActiveView, false))
            {
                return false;
            }

            return true;
        }

    }

    #endregion General - Do Not Active In Family Document

    #region General - Active Only In Family Document

    /// <summary>
    /// Enabled for family documents in any product, with the default view check.
    /// </summary>
    public class IsFamily : IExternalCommandAvailability
    {
        //Button is Active For All Discipline Documents Family
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            if (!applicationData.ActiveUIDocument.Document.IsFamilyDocument)
            {
                return false;
            }
            if (!RvtInterface.isViewValid(applicationData.ActiveUIDocument.Document.ActiveView))
            {
                return false;
            }

            return true;
        }
    }

    #endregion General - Active Only In Family Document

    /// <summary>
    /// Enabled whenever a UI document is active, regardless of document kind, product or view.
    /// </summary>
    public class IsAllways : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {

            if (applicationData.ActiveUIDocument == null)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Returns false unconditionally, keeping any command bound to it permanently disabled.
    /// </summary>
    public class IsNever : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {

            return false;
        }
    }
}
