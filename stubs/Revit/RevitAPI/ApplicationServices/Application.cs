// Stand-in for the Revit API (RevitAPI.dll): the host application as the add-in sees it. The host version is
// "2022", so the product's version layer takes its 2022 branches.
using System;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application : IDisposable
    {
        /// <summary>
        /// These are fixed, settable defaults, whereas Revit's Application reports the running
        /// host's version, language and user name read-only.
        /// </summary>
        public string VersionNumber { get; set; } = "2022";
        public string VersionName { get; set; } = "Revit 2022";
        public string VersionBuild { get; set; } = "22.0.0.0";
        public string SubVersionNumber { get; set; } = "2022.0";
        public LanguageType Language { get; set; } = LanguageType.English_USA;
        public string Username { get; set; } = Environment.UserName;
        public string SharedParametersFilename { get; set; } = string.Empty;
        public Creation.Application Create { get; } = new Creation.Application();

        /// <summary>The shared-parameter file named by SharedParametersFilename; null when none is set.</summary>
        public DefinitionFile OpenSharedParameterFile() => DefinitionFile.Open(SharedParametersFilename);

        public void Dispose() { }
    }

    public partial class ControlledApplication
    {
        public ControlledApplication(Application application) { Application = application; }
        internal Application Application { get; }
        public string VersionNumber => Application.VersionNumber;
        public string VersionName => Application.VersionName;
        public string VersionBuild => Application.VersionBuild;
        public string SubVersionNumber => Application.SubVersionNumber;
        public LanguageType Language => Application.Language;
        public string SharedParametersFilename { get => Application.SharedParametersFilename; set => Application.SharedParametersFilename = value; }
    }

    public enum LanguageType
    {
        Unknown = -1,
        English_USA = 0,
        German = 1,
        Spanish = 2,
        French = 3,
        Italian = 4,
        Dutch = 5,
        Chinese_Simplified = 6,
        Chinese_Traditional = 7,
        Japanese = 8,
        Korean = 9,
        Russian = 10,
        Czech = 11,
        Polish = 12,
        Hungarian = 13,
        Brazilian_Portuguese = 14,
        English_GB = 15,
    }
}
