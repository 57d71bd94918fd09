/*
 * Wraps a Revit document, received as object, and answers queries about it: the project
 * information parameters as a key-to-name map, whether certain view family types exist, and
 * whether the document has a file path. Each query reads the document afresh, and nothing is
 * cached.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using RalneFen.Definitions;
using RalneFen.Revit20xx;
using Document = Autodesk.Revit.DB.Document;

namespace Galritra.Revit
{
    public class ProjectRepository
    {
        private readonly Document _document;

        public ProjectRepository(object document)
        {
            _document = (Document)document;
        }

        public ProjectRepository(object document, string language)
        {
            _document = (Document)document;
            // Language is a static setting on the resource manager, so it applies to every user of
            // it, not only to this instance.
            Galritra.Revit.Resources.GalritraResourceManager.Language = language;
        }

        public Dictionary<string, string> GetProjectInformation()
        {
            var projectParameters = new Dictionary<string, string>();

            // Keys are the GUID for shared parameters and the integer id otherwise.
            // ElementId-valued parameters and those baseLess reports as Image are skipped, and a
            // repeated key would make Add throw.
            foreach (var projectParameter in _document.ProjectInformation.GetOrderedParameters())
                if (projectParameter.StorageType != StorageType.ElementId &&
                !(baseLess.GetParameterType(projectParameter.Definition) == RevitParameterType.Image))
                    projectParameters.Add(projectParameter.IsShared
                        ? projectParameter.GUID.ToString()
                        : projectParameter.Id.IntegerValue.ToString(), projectParameter.Definition.Name);

            return projectParameters;
        }

        public bool ProjectHasSubdisciplineParameter()
        {
            var collectionRepository = new CollectionRepository(_document);
            return collectionRepository.GetViewFamilyTypes(false, true, false).Count > 0;
        }

        public bool ProjectHasViewFamilyTypes()
        {
            var collectionRepository = new CollectionRepository(_document);
            return collectionRepository.GetViewFamilyTypes(true, false, false).Count > 0;
        }

        public bool ProjectSaved()
        {
            // A document that was never saved has an empty PathName.
            return !string.IsNullOrEmpty(_document.PathName);
        }
    }
}
