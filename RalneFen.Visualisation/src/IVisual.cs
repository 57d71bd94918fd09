using RalneFen.Util;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Creation;
using RalneFen.RevitLayer;
using Autodesk.Revit.ApplicationServices;
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences;

using Application = Autodesk.Revit.ApplicationServices.Application;
using Document = Autodesk.Revit.DB.Document;
using Part = Obsatia.Technics.Catalog.Part;

namespace  RalneFen.Visualisation
{
    /// <summary>
    /// Defines the visualisation of a part
    /// </summary>
    public partial interface IVisual
    {
        /// <summary>
        /// Gets/sets the part contained in this visual
        /// </summary>
        Part Part
        {
            get;
            set;
        }

        /// <summary>
        /// Gets/sets the Revit object
        /// </summary>
        Application Revit
        { 
          get;
          set;
        }

        /// <summary>
        /// Gets/sets the main document
        /// </summary>
        Document MainDocument
        { 
          get;
          set;
        }

        /// <summary>
        /// Gets/sets the family document
        /// </summary>
        Document FamilyDocument
        { 
          get;
          set;
        }

        /// <summary>
        /// Gets/sets the Active Document
        /// </summary>
        UIDocument UiDocument
        { 
          get;
          set;
        }

        /// <summary>
        /// Only valid when using Visualisation to update existing 3D Blocks.
        /// This flag determines whether a new block will be created or the existing one updated
        /// </summary>
        bool UpdateExistingVisual
        { 
          get;
          set;
        }

        /// <summary>
        /// Gets/sets the family item factory for the setup
        /// </summary>
        FamilyItemFactory FamilyItemFactory
        { 
          get;
          set;
        }

        FamilyItemFactory CreationFamily
        { 
          get; 
          set;
        }
        /// <summary>
        /// Gets/sets the family symbol corresponding to the setup
        /// </summary>
        FamilySymbol FamilySymbol
        { 
          get;
          set;
        }

        /// <summary>
        /// Gets/sets the element corresponding to the setup
        /// </summary>
        Element Element
        { 
          get;
          set;
        }

        /// <summary>
        /// Adds a visualconnection to the visual
        /// </summary>
        /// <param name="item">the connection to add</param>
        void AddVisualConnector(VisualConnectorBase item);

        /// <summary>
        /// Gets/sets the part-visualisation mode
        /// </summary>
        VisualisationMode VisualMode
        {
            get;
            set;
        }

        /// <summary>
        /// Makes part invisible
        /// <para>Called by commands that do not care about visualisation of a part</para>
        /// </summary>
        void MakeInvisible();

        /// <summary>
        /// Retrieves the name of the family to create from the Revit document.      
        /// </summary>
        /// <returns>the family name</returns>
        string GetFamilyName();

        /// <summary>
        /// Retrieves the template string to be used for creation of the family        
        /// </summary>
        /// <returns>The template string to retrieve the template file</returns>
        string GetTemplateName();
    }
}
