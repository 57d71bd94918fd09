// Stand-in for the Revit API (RevitAPI.dll): the documents the host application has open, written from the
// calls the parts make. Opening a path gives the document the host registered for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB
{
    public enum UnitSystem
    {
        Imperial = 0,
        Metric = 1,
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        private readonly Dictionary<string, Document> m_files = new Dictionary<string, Document>(StringComparer.OrdinalIgnoreCase);
        private readonly DocumentSet m_open = new DocumentSet();

        public DocumentSet Documents => m_open;
        public string FamilyTemplatePath { get; set; } = string.Empty;

        /// <summary>Stand-in host: the document a path opens as (a project or family document the host built).</summary>
        public void RegisterDocument(string path, Document document)
        {
            document.PathName = path;
            m_files[Path.GetFullPath(path)] = document;
        }

        internal Document FindDocument(string path) =>
            !string.IsNullOrEmpty(path) && m_files.TryGetValue(Path.GetFullPath(path), out Document d) ? d : null;

        public Document OpenDocumentFile(string modelPathName)
        {
            Document document = FindDocument(modelPathName);
            if (document == null)
            {
                if (!File.Exists(modelPathName)) throw new Autodesk.Revit.Exceptions.ArgumentException("The file does not exist: " + modelPathName);
                bool family = string.Equals(Path.GetExtension(modelPathName), ".rfa", StringComparison.OrdinalIgnoreCase);
                document = new Document(Path.GetFileName(modelPathName), family, this);
                RegisterDocument(modelPathName, document);
            }
            document.IsClosed = false;
            m_open.Insert(document);
            return document;
        }

        public Document NewProjectDocument(UnitSystem unitSystem)
        {
            Document document = new Document("Project" + (m_open.Size + 1), false, this);
            m_open.Insert(document);
            return document;
        }

        public Document NewFamilyDocument(string templateFileName)
        {
            if (!File.Exists(templateFileName)) throw new Autodesk.Revit.Exceptions.ArgumentException("The template does not exist: " + templateFileName);
            Document document = new Document("Family" + (m_open.Size + 1), true, this);
            // A family template brings its view types, the 3D one among them.
            document.AddElement(new Autodesk.Revit.DB.ViewFamilyType { Name = "3D View", ViewFamily = Autodesk.Revit.DB.ViewFamily.ThreeDimensional });
            m_open.Insert(document);
            return document;
        }
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>Saves under a new path; the stand-in writes a small file naming the document, so the path then exists.</summary>
        public bool SaveAs(string filepath, SaveAsOptions options)
        {
            if (File.Exists(filepath) && !(options?.OverwriteExistingFile ?? false)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The file exists: " + filepath);
            File.WriteAllText(filepath, Title);
            Application.RegisterDocument(filepath, this);
            Title = Path.GetFileName(filepath);
            IsModified = false;
            return true;
        }

        public bool SaveAs(string filepath) => SaveAs(filepath, new SaveAsOptions());
        public void Save() => IsModified = false;
    }
}
