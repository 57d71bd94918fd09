/*
 * Dialogs that show the writable parameters of a Revit element as a Name/Value grid and write back
 * only the rows the user changed. ParameterGridForm builds the grid and buttons, collects the
 * edited rows and wraps the writes in a transaction. FamilyConfigForm fills the grid from a placed
 * family instance, and ConnectorConfigForm fills it from the current type of a family document.
 * Each subclass loads its rows, calls AcceptChanges, and writes back from a FormClosing handler
 * that acts only when DialogResult is OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Obsatia.Technics.Catalog;
using RalneFen.CloudServices;
using RalneFen.Definitions;
using RalneFen.General;
using RalneFen.IO.Excel;
using Form = System.Windows.Forms.Form;
using Connector = Autodesk.Revit.DB.Connector;

namespace RalneFen.Content
{
    /// <summary>
    /// A dialog with a grid of named values (Name, Value): OK keeps the edits, "Pick" (DialogResult.Yes) asks the
    /// caller to read a dimension from the model and show the dialog again.
    /// </summary>
    public abstract class ParameterGridForm : Form
    {
        /// <summary>
        /// Values are held as strings: formatted with the invariant culture on load and parsed with
        /// it on write, so decimals always use '.'.
        /// </summary>
        protected readonly DataTable m_values = new DataTable("Parameters");
        private readonly DataGridView m_grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        protected ParameterGridForm(string caption, bool withPick)
        {
            Text = caption;
            Width = 520;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;
            // Name is read-only because it is the key used to find the parameter again when edits
            // are written.
            m_values.Columns.Add("Name", typeof(string)).ReadOnly = true;
            m_values.Columns.Add("Value", typeof(string));
            m_grid.DataSource = m_values;

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            // With right-to-left flow the first button added sits rightmost: Cancel, then OK, then
            // Pick to their left.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            // Pick is offered only when the subclass asks for it; FamilyConfigForm asks for it
            // when the element is not an article.
            if (withPick)
            {
                buttons.Controls.Add(new Button { Text = "Pick", DialogResult = DialogResult.Yes });
            }
            Controls.Add(m_grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The rows whose value was edited: name -> new value.</summary>
        protected Dictionary<string, string> GetChangedValues()
        {
            // EndEdit commits the text of the cell being edited to its bound row before the row
            // states are read.
            m_grid.EndEdit();
            // the row being edited holds its value as proposed until its edit ends
            m_grid.BindingContext[m_values].EndCurrentEdit();
            // Only Modified rows count, so this relies on the subclass calling AcceptChanges after
            // loading; otherwise every loaded row would be Added and none would be returned.
            return m_values.Rows.Cast<DataRow>().Where(row => row.RowState == DataRowState.Modified)
                .ToDictionary(row => (string)row["Name"], row => row["Value"] as string ?? string.Empty);
        }

        protected static string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Runs the change in a transaction of its own unless one is open already.</summary>
        protected static void Modify(Document document, string name, Action change)
        {
            // IsModifiable is true inside an open transaction, and Revit does not allow a second
            // one to start there, so the change joins the caller's transaction.
            if (document.IsModifiable)
            {
                change();
                return;
            }
            using (Transaction transaction = new Transaction(document, name))
            {
                transaction.Start();
                change();
                transaction.Commit();
            }
        }
    }

    /// <summary>
    /// Configures a placed family instance: its writable instance parameters, read from the element, written
    /// back on OK. A dimension read from the model (PresetDimension) presets the size parameters.
    /// DialogResult is Retry from the start when there is no instance to configure.
    /// </summary>
    public class FamilyConfigForm : ParameterGridForm
    {
        private readonly FamilyInstance m_familyInstance;
        private readonly FamilyContainer m_familyContainer;

        public bool IsExistingInstance { get; set; }
        public bool IsUpdateInstanceOnly { get; set; }
        public ShapeDimension PresetDimension { get; set; } = ShapeDimension.Null;
        public Connector SelectedConnector { get; set; }
        public DataSet FamilyData { get; private set; }
        public bool IsInstanceChanged { get; private set; }
        public bool LwpartChanged { get; private set; }

        public FamilyConfigForm(View3D view, FamilyContainer familyContainer, FamilyInstance familyInstance, LWPart part, bool isArticle)
            : base(familyContainer?.FamilyName ?? familyInstance?.Name, !isArticle)
        {
            m_familyInstance = familyInstance;
            m_familyContainer = familyContainer;
            if (familyInstance == null)
            {
                // Without an instance the grid stays empty and no Shown or FormClosing handler is
                // attached, so nothing is ever written.
                DialogResult = DialogResult.Retry;
                return;
            }
            // Read-only parameters are left out because they could not be set; sorting by name
            // puts the grid in alphabetical order.
            foreach (Parameter parameter in familyInstance.Parameters.Cast<Parameter>().Where(item => !item.IsReadOnly).OrderBy(item => item.Definition.Name))
            {
                m_values.Rows.Add(parameter.Definition.Name, Format(Value(parameter)));
            }
            // This marks the loaded values as the baseline, so only later edits show as Modified.
            m_values.AcceptChanges();
            // The preset runs on Shown, after AcceptChanges, so the rows it fills count as edits
            // and are written on OK like the user's own.
            Shown += (sender, e) => ApplyPresetDimension();
            FormClosing += (sender, e) => Apply();
        }

        /// <summary>
        /// AsDouble returns Revit internal units, so double values are shown and entered in
        /// internal units.
        /// </summary>
        private static object Value(Parameter parameter)
        {
            switch (parameter.StorageType)
            {
                case StorageType.Double: return parameter.AsDouble();
                case StorageType.Integer: return parameter.AsInteger();
                default: return parameter.AsString();
            }
        }

        private void ApplyPresetDimension()
        {
            // PresetDimension defaults to ShapeDimension.Null, which means no dimension was
            // picked.
            if (PresetDimension == null || PresetDimension.IsNull())
            {
                return;
            }
            foreach (DataRow row in m_values.Rows)
            {
                string name = ((string)row["Name"]).ToLowerInvariant();
                // The name must equal "dn" or contain "diameter", ignoring case: "DN" and "Nominal
                // Diameter" both receive OuterDiameter.
                if (name == "dn" || name.Contains("diameter"))
                {
                    row["Value"] = Format(PresetDimension.OuterDiameter);
                }
            }
        }

        private void Apply()
        {
            // Any other DialogResult, such as Cancel or Yes for Pick, writes nothing.
            Dictionary<string, string> changed = DialogResult == DialogResult.OK ? GetChangedValues() : new Dictionary<string, string>();
            if (changed.Count > 0)
            {
                Modify(m_familyInstance.Document, "Configure family", () =>
                {
                    foreach (KeyValuePair<string, string> value in changed)
                    {
                        Parameter parameter = m_familyInstance.LookupParameter(value.Key);
                        switch (parameter.StorageType)
                        {
                            // Parsing with the invariant culture mirrors Format, so "12.5" reads
                            // back as 12.5.
                            case StorageType.Double: parameter.Set(double.Parse(value.Value, CultureInfo.InvariantCulture)); break;
                            case StorageType.Integer: parameter.Set(int.Parse(value.Value, CultureInfo.InvariantCulture)); break;
                            default: parameter.Set(value.Value); break;
                        }
                    }
                });
                // Both flags are set whenever at least one value was written, whichever parameters
                // they were.
                IsInstanceChanged = true;
                // a configured article no longer is the catalogue's article
                LwpartChanged = true;
            }
            // This makes the current values the new baseline, so a dialog shown again after Pick
            // reports only new edits.
            m_values.AcceptChanges();
            // the configuration's article data (its data file, an Excel sheet), read as the fixture filler reads it
            string dataFile = m_familyContainer?.FamilyUIConfiguration?.DataFileURL;
            if (DialogResult == DialogResult.OK && !string.IsNullOrEmpty(dataFile))
            {
                // The placeholders are filled from the session's settings, and backslashes become
                // slashes so the result parses as a URL.
                Uri dataUri = new Uri(dataFile.Replace("%rvtversion%", CloudStore.RevitVersion).Replace("%uobblob%", Global.BlobSettings.MIDENOBlob)
                    .Replace("%contentblob%", Global.BlobSettings.ContentBlob).Replace("%culture%", Global.Language).Replace("\\", "/"));
                using (MemoryStream stream = new CloudStore().GetStreamFromCloud(dataUri))
                {
                    // A missing stream leaves FamilyData null rather than an empty set.
                    FamilyData = stream == null ? null : new FixtureExcelHelper(stream).ConvertExcelToDataSet();
                }
            }
        }
    }

    /// <summary>
    /// Configures the connector host family opened in the view's document: its family parameters for the current
    /// type, written with the FamilyManager on OK. DialogResult is Retry from the start for a document that is no
    /// family document.
    /// </summary>
    public class ConnectorConfigForm : ParameterGridForm
    {
        private readonly Document m_familyDocument;

        public ConnectorConfigForm(View3D view, FamilyContainer familyContainer)
            : base(familyContainer?.FamilyName, false)
        {
            m_familyDocument = view?.Document;
            // Family parameters exist only in a family document, so any other document ends here
            // with Retry and an empty grid.
            if (m_familyDocument == null || !m_familyDocument.IsFamilyDocument)
            {
                DialogResult = DialogResult.Retry;
                return;
            }
            FamilyManager familyManager = m_familyDocument.FamilyManager;
            foreach (FamilyParameter parameter in familyManager.GetParameters().Where(item => !item.IsReadOnly).OrderBy(item => item.Definition.Name))
            {
                // Doubles are read with AsDouble, in internal units; all other storage types are
                // shown through AsString.
                object value = parameter.StorageType == StorageType.Double ? (object)familyManager.CurrentType.AsDouble(parameter) : familyManager.CurrentType.AsString(parameter);
                m_values.Rows.Add(parameter.Definition.Name, Format(value));
            }
            m_values.AcceptChanges();
            FormClosing += (sender, e) => Apply();
        }

        private void Apply()
        {
            Dictionary<string, string> changed = DialogResult == DialogResult.OK ? GetChangedValues() : new Dictionary<string, string>();
            // With nothing changed it returns before opening a transaction, leaving the document
            // untouched.
            if (changed.Count == 0)
            {
                return;
            }
            FamilyManager familyManager = m_familyDocument.FamilyManager;
            Modify(m_familyDocument, "Configure connectors", () =>
            {
                foreach (KeyValuePair<string, string> value in changed)
                {
                    FamilyParameter parameter = familyManager.get_Parameter(value.Key);
                    if (parameter.StorageType == StorageType.Double)
                    {
                        familyManager.Set(parameter, double.Parse(value.Value, CultureInfo.InvariantCulture));
                    }
                    else
                    {
                        familyManager.Set(parameter, value.Value);
                    }
                }
            });
            // This resets the baseline after writing, as FamilyConfigForm does.
            m_values.AcceptChanges();
        }
    }
}
