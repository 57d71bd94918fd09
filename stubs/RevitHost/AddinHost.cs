// Stand-in for the host (Revit): what Revit does with an add-in. It reads the add-in manifest (.addin), loads
// the assembly it names, starts the external application in a UIControlledApplication of the stand-in Revit
// API, keeps the ribbon the add-in builds, runs an external command on a document loaded from a small JSON
// model, fires the registered updaters for the elements added, and shuts the add-in down.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;

namespace RalneFen.Stubs.RevitHost
{
    public class AddinHost
    {
        private IExternalApplication m_application;
        private bool m_started;

        public string ManifestPath { get; }
        public string AssemblyPath { get; }
        public string FullClassName { get; }
        public AddInId AddInId { get; }
        public Application Application { get; }
        public UIControlledApplication UIControlledApplication { get; }
        public UIApplication UIApplication { get; }
        public Document Document { get; private set; }

        /// <summary>The exception OnStartup or OnShutdown ended with, when it threw.</summary>
        public Exception LastException { get; private set; }

        /// <summary>Reads the manifest's first AddIn of type Application; its Assembly is relative to the manifest's folder.</summary>
        public AddinHost(string manifestPath, string versionNumber = "2022")
        {
            ManifestPath = Path.GetFullPath(manifestPath);
            XElement addin = XDocument.Load(ManifestPath).Root.Elements("AddIn")
                .FirstOrDefault(a => (string)a.Attribute("Type") == "Application")
                ?? throw new InvalidDataException($"{manifestPath} names no AddIn of type Application.");
            AssemblyPath = Path.Combine(Path.GetDirectoryName(ManifestPath), ((string)addin.Element("Assembly")).Replace('\\', Path.DirectorySeparatorChar));
            FullClassName = (string)addin.Element("FullClassName");
            AddInId = new AddInId(Guid.Parse((string)addin.Element("AddInId") ?? (string)addin.Element("ClientId")));

            Application = new Application { VersionNumber = versionNumber, VersionName = "Revit " + versionNumber };
            UIControlledApplication = new UIControlledApplication(new ControlledApplication(Application)) { ActiveAddInId = AddInId };
            UIApplication = new UIApplication(Application);
            Document = new Document("Project1", false, Application);
            // a new project opens on the plan view of its level
            Level level = Document.AddElement(new Level { Name = "Level 1" });
            Document.ActiveView = Document.AddElement(new View { Name = "Level 1", LevelId = level.Id });
            UIApplication.ActiveUIDocument = new UIDocument(Document);
            // Revit's main window, shown over the whole screen, which the add-in's windows are shown over; there is one only where there is a display
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
            {
                System.Windows.Forms.Form mainWindow = new System.Windows.Forms.Form { Text = Application.VersionName, StartPosition = System.Windows.Forms.FormStartPosition.Manual, Bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds };
                mainWindow.Show();
                UIControlledApplication.MainWindowHandle = UIApplication.MainWindowHandle = mainWindow.Handle;
            }
        }

        /// <summary>
        /// The add-in's installer part: writes its configuration (Software\Galritra Group\RalneFen\Config\Web AppURL, WebURL, SetupsURL, LookupTablesURL)
        /// for the current user, with the Config sections the add-in looks for, and the configuration folder's Main
        /// folder, where the add-in keeps its shared parameter file.
        /// </summary>
        public static void WriteAddinConfiguration(string webUrl)
        {
            const string config = @"Software\Galritra Group\RalneFen\Config";
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galritra Group", "RalneFen", "Config", "Main"));
            Registry.CurrentUser.CreateSubKey(config + @"\Messages").Dispose();
            using (RegistryKey web = Registry.CurrentUser.CreateSubKey(config + @"\Web"))
            {
                web.SetValue("AppURL", webUrl); // the portal the add-in signs in at, which the web stand-in serves
                web.SetValue("WebURL", webUrl);
                web.SetValue("SetupsURL", webUrl + "setups/");
                web.SetValue("LookupTablesURL", webUrl + "lookuptables/");
            }
        }

        /// <summary>
        /// Revit's own profile folder (%APPDATA%\Autodesk\Revit\Autodesk Revit &lt;version&gt;) with its Revit.ini, which
        /// an installed Revit always has; left alone when present. The paths are built the way the add-in
        /// builds them when it reads the folder (Windows separators in the strings), so it finds them here too.
        /// </summary>
        public static void PrepareRevitProfile(string versionNumber = "2022")
        {
            string profiles = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Autodesk\Revit\";
            string profile = Path.Combine(profiles, "Autodesk Revit " + versionNumber);
            Directory.CreateDirectory(profile);
            string ini = profile + @"\Revit.ini";
            if (!File.Exists(ini))
            {
                string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk", "RVT " + versionNumber);
                File.WriteAllText(ini, "[Directories]\r\nLookupTableLocation=" + Path.Combine(data, "Lookup Tables") + "\r\nIESFileLocation=" + Path.Combine(data, "IES") + "\r\n");
            }
        }

        /// <summary>Loads the add-in and calls OnStartup; an exception it throws counts as Failed, as in Revit.</summary>
        public Result Startup()
        {
            LastException = null;
            try
            {
                Assembly assembly = LoadAddinAssembly();
                m_application = (IExternalApplication)Activator.CreateInstance(assembly.GetType(FullClassName, true));
                Result result = m_application.OnStartup(UIControlledApplication);
                m_started = result == Result.Succeeded;
                return result;
            }
            catch (Exception ex)
            {
                LastException = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                return Result.Failed;
            }
        }

        /// <summary>Calls OnShutdown of an add-in that started; one that failed to start is not shut down, as in Revit.</summary>
        public Result Shutdown()
        {
            if (m_application == null || !m_started)
            {
                return Result.Failed;
            }
            try
            {
                return m_application.OnShutdown(UIControlledApplication);
            }
            catch (Exception ex)
            {
                LastException = ex;
                return Result.Failed;
            }
            finally
            {
                // Revit closes its documents as it exits
                Document.Close(false);
            }
        }

        private Assembly LoadAddinAssembly()
        {
            string folder = Path.GetDirectoryName(AssemblyPath);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string candidate = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(candidate) ? Assembly.LoadFrom(candidate) : null;
            };
            return Assembly.LoadFrom(AssemblyPath);
        }

        /// <summary>The ribbon the add-in built: tabs, panels and items, each button with the class it runs.</summary>
        public string DescribeRibbon()
        {
            StringBuilder text = new StringBuilder();
            foreach (string tab in UIControlledApplication.RibbonTabs.Concat(new[] { UIControlledApplication.AddInsTab }))
            {
                List<RibbonPanel> panels = UIControlledApplication.GetRibbonPanels(tab);
                if (panels.Count == 0)
                {
                    continue;
                }
                text.AppendLine($"Tab \"{tab}\"");
                foreach (RibbonPanel panel in panels)
                {
                    text.AppendLine($"  Panel \"{panel.Name}\"");
                    foreach (RibbonItem item in panel.GetItems())
                    {
                        DescribeItem(text, item, "    ");
                    }
                }
            }
            return text.ToString();
        }

        private static void DescribeItem(StringBuilder text, RibbonItem item, string indent)
        {
            string state = (item.Enabled ? "" : " disabled") + (item.Visible ? "" : " hidden");
            switch (item)
            {
                case PushButton push:
                    text.AppendLine($"{indent}PushButton {push.Name} \"{push.ItemText}\" -> {push.ClassName} ({Path.GetFileName(push.AssemblyName)}){state}");
                    break;
                case PulldownButton pulldown:
                    text.AppendLine($"{indent}{item.ItemType} {pulldown.Name} \"{pulldown.ItemText}\"{state}");
                    foreach (RibbonItem child in pulldown.GetItems())
                    {
                        DescribeItem(text, child, indent + "  ");
                    }
                    break;
                case Autodesk.Revit.UI.TextBox textBox:
                    text.AppendLine($"{indent}TextBox {textBox.Name} \"{textBox.PromptText}\" -> {(textBox.HasEnterPressedHandler ? "Enter handler wired" : "no handler")}{state}");
                    break;
                default:
                    text.AppendLine($"{indent}{item.ItemType} {item.Name}{state}");
                    break;
            }
        }

        /// <summary>
        /// Adds the elements of a JSON model to the document: {"Title": "...", "Elements": [{"Class": "Family" |
        /// "FamilySymbol" | "FamilyInstance" | "Element", "Name", "Category" (BuiltInCategory name), "Family" and
        /// "Symbol" (names given earlier), "Location": [x, y, z] (feet), "Parameters": {name: string | number},
        /// "Selected": true (the user selected it)}]}. Returns the ids added.
        /// </summary>
        public IList<ElementId> LoadModel(string modelPath)
        {
            JObject model = JObject.Parse(File.ReadAllText(modelPath));
            Document.Title = (string)model["Title"] ?? Path.GetFileNameWithoutExtension(modelPath);
            Dictionary<string, Element> byName = new Dictionary<string, Element>();
            List<ElementId> added = new List<ElementId>();
            foreach (JObject item in model["Elements"] ?? new JArray())
            {
                Element element = CreateElement(item, byName);
                foreach (JProperty parameter in (item["Parameters"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                {
                    AddParameter(element, parameter.Name, parameter.Value);
                }
                Document.AddElement(element);
                byName[element.Name] = element;
                added.Add(element.Id);
            }
            UIApplication.ActiveUIDocument.Selection.SetElementIds(model["Elements"]?.Where(item => (bool?)item["Selected"] == true).Select(item => byName[(string)item["Name"] ?? string.Empty].Id).ToList() ?? new List<ElementId>());
            return added;
        }

        private static Element CreateElement(JObject item, Dictionary<string, Element> byName)
        {
            Element element;
            string family = (string)item["Family"];
            string symbol = (string)item["Symbol"];
            switch ((string)item["Class"] ?? "Element")
            {
                case "Family":
                    element = new Family();
                    break;
                case "FamilySymbol":
                    element = new FamilySymbol { Family = family != null && byName.TryGetValue(family, out Element f) ? f as Family : null };
                    break;
                case "FamilyInstance":
                    FamilySymbol type = symbol != null && byName.TryGetValue(symbol, out Element s) ? s as FamilySymbol : null;
                    element = new FamilyInstance { Symbol = type, TypeId = type?.Id ?? ElementId.InvalidElementId, Category = type?.Category };
                    break;
                default:
                    element = new Element();
                    break;
            }
            element.Name = (string)item["Name"] ?? string.Empty;
            string category = (string)item["Category"];
            if (category != null)
            {
                element.Category = Category.GetCategory(null, (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), category));
            }
            if (item["Location"] is JArray point && point.Count == 3)
            {
                element.Location = new LocationPoint(new XYZ((double)point[0], (double)point[1], (double)point[2]));
            }
            return element;
        }

        private static void AddParameter(Element element, string name, JToken value)
        {
            switch (value.Type)
            {
                case JTokenType.Integer:
                    element.AddParameter(new Parameter(new InternalDefinition(name, SpecTypeId.Int.Integer))).Set((int)value);
                    break;
                case JTokenType.Float:
                    element.AddParameter(new Parameter(new InternalDefinition(name, SpecTypeId.Number))).Set((double)value);
                    break;
                default:
                    element.AddParameter(new Parameter(new InternalDefinition(name, SpecTypeId.String.Text))).Set((string)value);
                    break;
            }
        }

        /// <summary>Runs the registered updaters whose triggers match the elements added; returns their names.</summary>
        public IList<string> FireUpdatersForAdded(ICollection<ElementId> added)
        {
            // as in Revit, the updaters run inside the transaction that added the elements
            using (Transaction transaction = new Transaction(Document, "Updaters"))
            {
                transaction.Start();
                IList<string> ran = UpdaterRegistry.FireChanges(Document, added, Element.GetChangeTypeElementAddition());
                transaction.Commit();
                return ran;
            }
        }

        /// <summary>
        /// Runs the external command of that full class name (from the add-in's assembly) on the document, as
        /// Revit runs a button's class; reports the elements it added, then fires the updaters for them.
        /// </summary>
        public Result RunCommand(string className, out string message, out IList<ElementId> added)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null)
                ?? throw new TypeLoadException($"No class {className} is loaded.");
            IExternalCommand command = (IExternalCommand)Activator.CreateInstance(type);
            HashSet<ElementId> before = new HashSet<ElementId>(new FilteredElementCollector(Document).Select(e => e.Id));
            message = string.Empty;
            Result result = command.Execute(new ExternalCommandData(UIApplication), ref message, new ElementSet());
            added = new FilteredElementCollector(Document).Select(e => e.Id).Where(id => !before.Contains(id)).ToList();
            return result;
        }

        public string DescribeElements(IEnumerable<ElementId> ids)
        {
            StringBuilder text = new StringBuilder();
            foreach (Element element in ids.Select(Document.GetElement).Where(e => e != null))
            {
                string parameters = string.Join(", ", element.GetOrderedParameters().Where(p => p.HasValue).Select(p => $"{p.Definition.Name}={p.AsValueString()}"));
                text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} [{1}]{2}", element, element.Category?.Name, parameters.Length > 0 ? " " + parameters : ""));
            }
            return text.ToString();
        }
    }
}
