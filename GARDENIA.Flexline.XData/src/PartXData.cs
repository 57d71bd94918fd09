/*
 * Converts a catalog part, either a full Part or a lightweight LWPart, into named groups of
 * key/value pairs that can be stored on Revit elements, and rebuilds a Part from such groups.
 * ToXData writes a part-fields group plus groups for blocks, display parameters, each connector
 * port, annotation parameters and, for radiators or pumps, a subtype group. StoreXData,
 * StoreSimpleXData and StoreRvtXData dispatch groups by name to Write* methods that fill Part.
 * Each store first applies any radiator or pump group, so that when no part exists yet, Part is
 * created as that subtype before other groups touch it. ToRvtXData separately builds Revit
 * parameter groups from definitions in SPDefinitionFile.
 */
using System;
using System.Text;
using System.Linq;
using Obsatia.Technics.Catalog;
using Autodesk.Revit.DB;
using Obsatia.Technics.Catalog.Preferences;
using RalneFen.Definitions;
using RalneFen.RevitLayer;
using RalneFen.Util;
using Part = Obsatia.Technics.Catalog.Part;
using Connector = Obsatia.Technics.Catalog.Connector;
using ParameterType = Obsatia.Technics.Catalog.ParameterType;
using PartType = Obsatia.Technics.Catalog.PartType;

namespace GARDENIA.Flexline.XData
{
    /// <summary>
    /// Class to store and read XML-data in Parts.
    /// </summary>
    public class PartXData
    {
        /// <summary>
        /// The full catalog part. It stays null until it is set through a constructor or the Part
        /// setter, or until the Part, Radiator or Pump getter creates one on first access. ToXData
        /// tests this field directly and so never creates a part itself, and a set m_part takes
        /// precedence over m_lwPart everywhere both are checked.
        /// </summary>
        private Obsatia.Technics.Catalog.Part m_part = null;
        /// <summary>
        /// Lightweight part, used by ToXData only when m_part is null; the block, display-parameter
        /// and annotation readers fall back to its collections in the same case. The Store methods
        /// never write into it, they always fill Part.
        /// </summary>
        private Obsatia.Technics.Catalog.LWPart m_lwPart = null;
        /// <summary>
        /// Length, Segment, Flexible and Section travel in the root "GARDENIA.Flexline" group:
        /// ReadXDataFromValues writes them and WriteXDataToValues restores them by unboxing, so
        /// Length must come back as a boxed double and Section as a boxed int.
        /// </summary>
        private double m_length;
        private bool m_segment;
        private bool m_flexible;
        private PipeSystem m_pipeSystem;
        private int m_section;

        /// <summary>
        /// Joins a parameter code and a value kind in display and annotation keys, e.g. code "LS"
        /// with a double value gives the key "LS:=DV". WriteXDataToBlocks also splits on it,
        /// alongside the block separators below.
        /// </summary>
        private string[] m_stringSeparators = new string[] { ":=" };
        /// <summary>
        /// ":&gt;" and its escaped form "&amp;gt;" are the separators in "Obsatia.Technics" keys.
        /// ":&gt;" is also used when writing block keys.
        /// </summary>
        private string[] m_tlStringSeparators = new string[] { ":>", "&gt;" };

        /// <summary>
        /// Its value is the name of the root group that ReadXDataFromValues writes, and the prefix
        /// of every short-key group name built or matched in this class.
        /// </summary>
        public static string AppName { get { return "GARDENIA.Flexline"; } }

        /// <summary>
        /// Definitionfile containing Shared Parameters
        /// </summary>
        public Autodesk.Revit.DB.DefinitionFile SPDefinitionFile { get; set; }
        /// <summary>
        /// WORKINGDOCUMENT is used to store the value of DynamoDataRevitApp.WorkingDocument
        /// When this class is used in a LaborAdd command, DynamoDataRevitApp will not have a DataBase. In this case the WorkingDocument 
        /// can link to the LaborAdd document. However, when xdata is read from the document it can be that the WorkingDocument is empty and the 
        /// active document of the Revit-application should be read.
        /// </summary>
        public Document WorkingDocument { get; set; }

        /// <summary>
        /// The getter creates a plain Part on first access. Once it has done so, the Radiator and
        /// Pump getters no longer create their subtype, which is why the Store methods apply
        /// radiator and pump groups before anything reads Part.
        /// </summary>
        public Part Part
        {
            get
            {
                if (m_part == null)
                    m_part = new Part();
                return m_part;
            }
            set { m_part = value; }
        }
        public LWPart LwPart { get { return m_lwPart; } set { m_lwPart = value; } }
        public double Length { get { return m_length; } set { m_length = value; } }
        public bool Segment { get { return m_segment; } set { m_segment = value; } }
        public bool Flexible { get { return m_flexible; } set { m_flexible = value; } }
        /// <summary>
        /// Created on demand like Part, so ReadXDataFromPipeSystem always finds a PipeSystem and
        /// ToXData(true) writes a PipeSys group even when none was assigned.
        /// </summary>
        public PipeSystem PipeSystem 
        { 
          get
          {
              if (m_pipeSystem == null)
                  m_pipeSystem = new PipeSystem();
              return m_pipeSystem;
          }
          set { m_pipeSystem = value; }
        }

        public int Section
        {
            get
            {
                return m_section;
            }

            set
            {
                m_section = value;
            }
        }

        /// <summary>
        /// Creates a Radiator only while no part exists; if a part of another type is already set,
        /// the as-cast returns null. ReadXDataFromRadiator is reached only when Part is a Radiator,
        /// so its cast succeeds there.
        /// </summary>
        private Radiator Radiator
        {
            get
            {
                if (m_part == null)
                    m_part = new Radiator();
                return (m_part as Radiator);
            }
        }

        /// <summary>
        /// Same pattern as Radiator: a Pump is created only when m_part is null, otherwise the
        /// existing part is cast, which yields null when it is not a Pump.
        /// </summary>
        private Pump Pump
        {
            get
            {
                if (m_part == null)
                    m_part = new Pump();
                return (m_part as Pump);
            }
        }

        /// <summary>
        /// Neither part is set, so ToXData returns an empty XMLData until Part or LwPart is
        /// assigned; the Store methods then build a part through the lazy getters.
        /// </summary>
        public PartXData()
        {
        }

        public PartXData(Part part) {
            m_part = part;
        }

        /// <summary>
        /// With only an LWPart, ToXData takes the lightweight branch, while the Store methods still
        /// write into Part, which they create on demand.
        /// </summary>
        public PartXData(Obsatia.Technics.Catalog.LWPart lwPart)
        {
            m_lwPart = lwPart;
        }
    #region Read/write XMLData
        /// <summary>
        /// Return XMLData. A XMLData-object that can be stored on Revit-elements and vice versa.
        /// </summary>
        /// <returns></returns>
        public XMLData ToXData()
        {
            // Full form: the root values group and the pipe system group are included.
            return ToXData(true);
        }

        /// <summary>
        /// Return XMLData. A XMLData-object that can be stored on Revit-elements and vice versa.
        /// </summary>
        /// <param name="makeAll">When true also make groups in which not all information has to be copied, for pastefilters only the guid should be copied.</param>
        /// <returns></returns>
        public XMLData ToXData(bool makeAll)
        {
            // A new, empty XMLData is returned when neither part is set.
            XMLData xData = new XMLData();
          
            // A set full part wins over a set LWPart. Testing the field rather than the Part
            // property keeps this call from creating an empty part.
            if (m_part != null)
            {
                // Root values and pipe system groups are written only in full mode and come before
                // the part groups; the LWPart branch below never writes them, whatever makeAll is.
                if (makeAll)
                {
                    ReadXDataFromValues(xData);
                    ReadXDataFromPipeSystem(xData);
                }

                // Simple form only when makeAll is false and the part is a database part that is
                // neither a radiator nor a user item: such a part gets just ArticleNr,
                // Manufacturer, SubType, NodeImpl and UseBlock plus annotation parameters. Any
                // other part, including every radiator or user item, gets the full groups with
                // connectors, blocks and display parameters.
                if (!makeAll && Part.IsDBPart && !(Part is Radiator) && !Part.IsUserItem)
                    ReadSimpleXDataFromPart(xData);
                else
                    ReadXDataFromPart(xData);
            } else if (m_lwPart != null) {
                // An LWPart always gets the full form, without root values or pipe system groups.
                ReadXDataFromLWPart(xData);
            }
            return xData;
        }

        /// <summary>
        /// Return XData. A XData-object that can be used to add parameters to Revit-families. Also values will be stored for all attributes, even if they are of null or empty value.
        /// </summary>
        /// <returns></returns>
        public XData ToRvtXData()
        {
            // Builds only Revit parameter groups; none of the named groups that ToXData produces
            // are written here.
            XData xData = new XData();
            // Works on Part only, so a PartXData built from an LWPart gets a fresh empty Part here
            // through the lazy getter.
            ReadRvtXDataFromPart(xData);
            return xData;
        }

        /// <summary>
        /// Maps the boxed value's exact runtime type to a Revit parameter type: double to Double,
        /// bool to YesNo, int and short to Integer, and null, strings or any other type, such as
        /// float or long, to String. For example 12.5 gives Double, (short)3 gives Integer and null
        /// gives String.
        /// </summary>
        private RevitParameterType GetParameterType(object valueData)
        {
            RevitParameterType rDataType = RevitParameterType.String;
            if (valueData == null)
                return rDataType;

            if (valueData.GetType() != typeof(string))
            {
                if (valueData.GetType() == typeof(double))
                    rDataType = RevitParameterType.Double;
                else if (valueData.GetType() == typeof(bool))
                    rDataType = RevitParameterType.YesNo;
                else if (valueData.GetType() == typeof(int))
                    rDataType = RevitParameterType.Integer;
                else if (valueData.GetType() == typeof(short))
                    rDataType = RevitParameterType.Integer;
            }
            return rDataType;
        }

        /// <summary>
        /// Reads only the short-key group names; groups under the "Obsatia.Technics" names match
        /// nothing here and are ignored.
        /// </summary>
        public void StoreRvtXData(XData xData)
        {
            // First pass: find the first radiator or pump group and apply it before any other
            // group, so a missing part is created as that subtype. The break leaves the loop after
            // that one group, so a second subtype group is never applied.
            foreach (XDataGroup xDataGroup in xData)
            {
                if (xDataGroup._appID.CompareTo("GARDENIA.Flexline.Radiator") == 0)
                {
                    foreach (XDataVariabele xdVariabele in xDataGroup)
                    {
                        WriteXDataToRadiator(xdVariabele);
                    }
                    break;
                }
                if (xDataGroup._appID.CompareTo("GARDENIA.Flexline.Pomp") == 0)
                {
                    foreach (XDataVariabele xdVariabele in xDataGroup)
                    {
                        WriteXDataToPump(xdVariabele);
                    }
                    break;
                }
            }

            // Second pass: dispatch every group by exact name or name pattern. Radiator and pump
            // groups match no case here, and unknown names are skipped without error.
            foreach (XDataGroup xDataGroup in xData)
            {
                switch (xDataGroup._appID)
                {
                    case "GARDENIA.Flexline.Part":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToPart(xdVariabele);
                            }
                            break;
                        }
                    // Connector groups are named "GARDENIA.Flexline.Conn.<port>". The port is the last
                    // dot-separated segment, so "GARDENIA.Flexline.Conn.2" gives port 2. A non-numeric
                    // last segment makes int.Parse throw.
                    case string s when s.StartsWith("GARDENIA.Flexline.Conn") && !s.EndsWith(".DP"):
                        {
                              string[] propArr = s.Split('.');
                              int port = int.Parse(propArr[propArr.GetUpperBound(0)]);
                              foreach(XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToConnectors(xdVariabele, port);
                              }
                              break;
                        }
                     // Connector display groups are named "GARDENIA.Flexline.Conn.<port>.DP". The port
                     // is the second-to-last segment, so "GARDENIA.Flexline.Conn.2.DP" gives port 2.
                     case string s when s.StartsWith("GARDENIA.Flexline.Conn") && s.EndsWith(".DP"):
                        {
                              string[] propArr = s.Split('.');
                              int port = int.Parse(propArr[propArr.GetUpperBound(0) - 1]);
                              foreach(XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToConnDisplayParameters(xdVariabele, port);
                              }
                              break;
                        }
                     case "GARDENIA.Flexline.Block":
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToBlocks(xdVariabele);
                              }
                              break;
                        }
                     case "GARDENIA.Flexline.DP":
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToPartDisplayParameters(xdVariabele);
                              }
                              break;
                        }
                      case "GARDENIA.Flexline.PipeSys":
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToPipeSystem(xdVariabele);
                              }
                              break;
                        }
                      // The root group restores Length, Segment, Flexible and Section through
                      // WriteXDataToValues.
                      case "GARDENIA.Flexline":
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToValues(xdVariabele);
                              }
                              break;
                        }                    
                      case "GARDENIA.Flexline.AP" :
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToAnnotationParameters(xdVariabele);
                              }
                              break;
                        }
                }
            }          
        }

        /// <summary>
        /// Reads the simple form. Only subtype, part, annotation and pipe system groups are
        /// applied; connector, block, display, root and any other groups in the data are ignored.
        /// </summary>
        public void StoreSimpleXData(XMLData xData)
        {
            foreach (XDataGroup xDataGroup in xData)
            {
                if (xDataGroup._appID.CompareTo("GARDENIA.Flexline.Radiator") == 0)
                {
                    foreach (XDataVariabele xdVariabele in xDataGroup)
                    {
                        WriteXDataToRadiator(xdVariabele);
                    }
                    break;
                }
                if (xDataGroup._appID.CompareTo("GARDENIA.Flexline.Pomp") == 0)
                {
                    foreach (XDataVariabele xdVariabele in xDataGroup)
                    {
                        WriteXDataToPump(xdVariabele);
                    }
                    break;
                }
            }

            // Part fields are applied in their own pass, after the subtype pass and before the
            // annotation and pipe system groups, whatever order the groups have in the data.
            foreach (XDataGroup xDataGroup in xData)
            {
                switch (xDataGroup._appID)
                 {
                      case "GARDENIA.Flexline.Part":
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToPart(xdVariabele);
                              }
                              break;
                        }
                 }
            }
         
                      
            foreach (XDataGroup xDataGroup in xData)
            {
                switch (xDataGroup._appID)
                    {
                      case "GARDENIA.Flexline.AP" :
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToAnnotationParameters(xdVariabele);
                              }
                              break;
                        }
                      case "GARDENIA.Flexline.PipeSys" :
                      // Pipe system groups under either name are read with the same short keys.
                      case "Obsatia.Technics.PipeSys":
                        {
                              foreach (XDataVariabele xdVariabele in xDataGroup)
                              {
                                  WriteXDataToPipeSystem(xdVariabele);
                              }
                              break;
                        }
                    }
                }            
        }

        /// <summary>
        /// Accepts both the "GARDENIA.Flexline" group names and the "Obsatia.Technics" ones. Connector
        /// and parameter groups under the "Obsatia.Technics" names go through the WriteTL*
        /// readers. Those readers use long key names and the ":&gt;" / "&amp;gt;" separators.
        /// </summary>
        public void StoreXData(XMLData xData)
        {
            foreach (XDataGroup xDataGroup in xData)
             {
                // The subtype detection works as in StoreRvtXData, but it also recognises the
                // "Obsatia.Technics" radiator and pump group names.
                if (xDataGroup._appID.CompareTo("GARDENIA.Flexline.Radiator") == 0 || xDataGroup._appID.CompareTo("Obsatia.Technics.Radiator") == 0)
                {
                    foreach (XDataVariabele xdVariabele in xDataGroup)
                    {
                        WriteXDataToRadiator(xdVariabele);
                    }
                    break;
                }
                if (xDataGroup._appID.CompareTo("GARDENIA.Flexline.Pomp") == 0 || xDataGroup._appID.CompareTo("Obsatia.Technics.Pomp") == 0)
                {
                    foreach (XDataVariabele xdVariabele in xDataGroup)
                    {
                        WriteXDataToPump(xdVariabele);
                    }
                    break;
                }
            }

            // Part, block, pipe system and root groups under either name share one reader, while
            // connector, display and annotation groups under the "Obsatia.Technics" names go to
            // the WriteTL* readers with long keys.
            foreach (XDataGroup xDataGroup in xData)
            {
                switch (xDataGroup._appID)
                {
                    case "GARDENIA.Flexline.Part":
                    case "Obsatia.Technics.Part":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {                              
                               WriteXDataToPart(xdVariabele);
                            }
                            break;
                        }
                    // Pattern cases are tried in order; excluding ".DP" here sends display groups
                    // to the later case. For example "GARDENIA.Flexline.Conn.3" writes into
                    // connector port 3, creating the connector if needed.
                    case string s when s.StartsWith("GARDENIA.Flexline.Conn") && !s.EndsWith(".DP"):
                        {
                            string[] propArr = s.Split('.');
                            int port = int.Parse(propArr[propArr.GetUpperBound(0)]);

                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToConnectors(xdVariabele, port);
                            }

                            break;
                        }
                    // Uses the same port rule as the "GARDENIA.Flexline.Conn" case: the last segment is
                    // the port number.
                    case string s when s.StartsWith("Obsatia.Technics.Conn") && !s.EndsWith(".DP"):
                        {
                            string[] propArr = s.Split('.');
                            int port = int.Parse(propArr[propArr.GetUpperBound(0)]);

                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteTLXDataToConnectors(xdVariabele, port);
                            }

                            break;
                        }
                    case string s when s.StartsWith("GARDENIA.Flexline.Conn") && s.EndsWith(".DP"):
                        {
                            string[] propArr = s.Split('.');
                            int port = int.Parse(propArr[propArr.GetUpperBound(0) - 1]);

                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToConnDisplayParameters(xdVariabele, port);
                            }

                            break;
                        }
                    // Uses the same rule as the "GARDENIA.Flexline" display case: the port is the
                    // segment just before ".DP".
                    case string s when s.StartsWith("Obsatia.Technics.Conn") && s.EndsWith(".DP"):
                        {
                            string[] propArr = s.Split('.');
                            int port = int.Parse(propArr[propArr.GetUpperBound(0) - 1]);

                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteTLXDataToConnDisplayParameters(xdVariabele, port);
                            }

                            break;
                        }
                    case "GARDENIA.Flexline.Block":
                    // WriteXDataToBlocks splits keys on ":=", ":>" and "&gt;", so one reader
                    // serves both block group names.
                    case "Obsatia.Technics.Block":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToBlocks(xdVariabele);
                            }
                            break;
                        }
                    case "GARDENIA.Flexline.DP":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToPartDisplayParameters(xdVariabele);
                            }
                            break;
                        }
                    case "Obsatia.Technics.DP":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteTLXDataToPartDisplayParameters(xdVariabele);
                            }
                            break;
                        }
                    case "GARDENIA.Flexline.PipeSys":
                    case "Obsatia.Technics.PipeSys":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToPipeSystem(xdVariabele);
                            }
                            break;
                        }
                    case "GARDENIA.Flexline":
                    case "Obsatia.Technics":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToValues(xdVariabele);
                            }
                            break;
                        }
                    case "GARDENIA.Flexline.AP":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteXDataToAnnotationParameters(xdVariabele);
                            }
                            break;
                        }
                   case "Obsatia.Technics.AP":
                        {
                            foreach (XDataVariabele xdVariabele in xDataGroup)
                            {
                                WriteTLXDataToAnnotationParameters(xdVariabele);
                            }
                            break;
                        }
                    }
              }
        }

        #region Revit

        /// <summary>
        /// Keys and values are paired by index, so a new key needs its value at the same index.
        /// Values are boxed as double, bool, int and bool, the types WriteXDataToValues expects
        /// when it unboxes them.
        /// </summary>
        private void ReadXDataFromValues(XMLData xData) {
            XDataGroup xdPartValues = xData.Add("GARDENIA.Flexline");
            string[] arrKeys = { "Length", "Segment", "Section", "Flexible" };
            object[] arrValues = { Length, Segment, Section, Flexible };
            for (int i = 0; i < arrKeys.Length; i++) {
                xdPartValues.Add(arrKeys[i], arrValues[i]);
            }
        }

        private void ReadXDataFromPipeSystem(XMLData xData)
        {
            if (PipeSystem == null)
                return;

            XDataGroup xdPipeSys = xData.Add("GARDENIA.Flexline.PipeSys");
            // Keys pair by index with the values below; WriteXDataToPipeSystem reads each back and
            // also accepts several description keys this method does not write.
            string[] arrKeys = { "Code", "Descr", "PipeDef.Code", "Discipline.Code", "NlSfb.Code", "NlSfb.Formulier", "NlSfb.NlSfbCode", "AppCode.Code", "AppCode.Descr", "PipeType", "Flexible",
                                    "Manufacturer.Code", "Slope", "AlwaysAddPipeToTwo45", "BranchAsSewer" };
            // Values are read through PipeSystem.Parent and Parent.Parent, through the NlSFB and
            // ApplicationCode of Parent, and through Manufacturer, so each of these must be set
            // before a full ToXData.
            object[] arrValues = { PipeSystem.Code, PipeSystem.Description, PipeSystem.Parent.Code, PipeSystem.Parent.Parent.Code, PipeSystem.Parent.NlSFB.Code, PipeSystem.Parent.NlSFB.Formulier,
                                    PipeSystem.Parent.NlSFB.NlSfbCode, PipeSystem.Parent.ApplicationCode.Code, PipeSystem.Parent.ApplicationCode.Description, PipeSystem.Parent.PipeType, PipeSystem.Parent.Flexible,
                                    PipeSystem.Manufacturer.Code, PipeSystem.Slope, PipeSystem.AlwaysAddPipeToTwo45, PipeSystem.BranchAsSewer};
        
            for (int i = 0; i < arrKeys.Length; i++)
            {
                xdPipeSys.Add(arrKeys[i], arrValues[i]);
            }
        }

        private void ReadRvtXDataFromPart(XData xData)
        {
            if (Part == null)
                return;

            // The string passed as group name selects the group in the shared parameter file to
            // search, not the Revit group; the Revit group is the XDataParameterGroup argument.
            // Definitions not found in SPDefinitionFile are skipped.
            XDataParameterGroup groupFlexlineParameters = xData.Add(RevitBuiltInParameterGroup.PG_DATA);
            string grp = "800_CGA_Family";

            // Part.Type is read without a null check; the optional attributes below are added only
            // when they have a non-empty description.
            AddSharedParameter(groupFlexlineParameters, grp, "parttype", Part.Type.Description, false, false);        
            if (Part.SubType != null && !String.IsNullOrEmpty(Part.SubType.Description))
                AddSharedParameter(groupFlexlineParameters, grp, "subtype", Part.SubType.Description, false, false);
            // afmeting carries SizeDescription unconditionally, as afmetingomschrijving does at
            // the end of this method.
            AddSharedParameter(groupFlexlineParameters, grp, "afmeting", Part.SizeDescription, false, false);
            if (Part.NodeImplementation != null && !String.IsNullOrEmpty(Part.NodeImplementation.Description))
                AddSharedParameter(groupFlexlineParameters, "001_Text", "uitvoering", Part.NodeImplementation.Description, false, false);
            if (Part.Material != null && !String.IsNullOrEmpty(Part.Material.Description))
                AddSharedParameter(groupFlexlineParameters, "001_Text", "materiaal_omschrijving", Part.Material.Description, false, false);
            if (Part.Domain != null && !String.IsNullOrEmpty(Part.Domain.Description))
                AddSharedParameter(groupFlexlineParameters, grp, "domein", Part.Domain.Description, false, false);
            if (Part.PressureIncrement != null && !String.IsNullOrEmpty(Part.PressureIncrement.Description))
                AddSharedParameter(groupFlexlineParameters, grp, "druktrap", Part.PressureIncrement.Description, false, false);

            // Pump parameters are looked up by GUID through SharedPararameterDefinition; the flow
            // is converted through Unit.ConvertToAPI from the liters-per-second display unit.
            if (Part is Pump)
            {
                Pump pump = Part as Pump;
                AddSharedParameter(groupFlexlineParameters, SharedPararameterDefinition.GetParameterGUID("opvoerhoogte bij nom debiet"), pump.Opvoerhoogte, false, false);
                AddSharedParameter(groupFlexlineParameters, SharedPararameterDefinition.GetParameterGUID("volumestroom"), Unit.ConvertToAPI(pump.Debiet, RevitDisplayUnitType.DUT_LITERS_PER_SECOND), false, false);
            }

            // From here grp names the text group of the shared parameter file until the radiator
            // branch switches it.
            grp = "001_Text";
            XDataParameterGroup groupFlexlineTextParameters = xData.Add(RevitBuiltInParameterGroup.PG_TEXT);

            if (Part.Manufacturer != null)
            {
                // The manufacturer description goes to the built-in manufacturer parameter, and
                // its GLN, when present, to a shared text parameter.
                AddBuiltInParameter(groupFlexlineTextParameters, RevitBuiltInParameter.ALL_MODEL_MANUFACTURER, Part.Manufacturer.Description, false, false);

                if (!String.IsNullOrEmpty(Part.Manufacturer.GLN))
                    AddSharedParameter(groupFlexlineTextParameters, grp, "GLN", Part.Manufacturer.GLN, false, false);
            }

            // The model text defaults to the subtype description, or to an empty string when no
            // subtype is set.
            string omschrijving = Part.SubType != null ? Part.SubType.Description : string.Empty;

            // Radiator connection sets get type, subtype and size joined by spaces: type "Set",
            // subtype "Angled" and size "15" give "Set Angled 15"; an empty subtype leaves two
            // spaces in the middle.
            if (Part.Type.Code.Equals(PartType.RadiatorConnectionSet.Code))
                omschrijving = Part.Type.Description + " " + omschrijving + " " + Part.SizeDescription;

            AddBuiltInParameter(groupFlexlineTextParameters, RevitBuiltInParameter.ALL_MODEL_MODEL, omschrijving, false, false);
            
            if (!String.IsNullOrEmpty(Part.URL))
                AddBuiltInParameter(groupFlexlineTextParameters, RevitBuiltInParameter.ALL_MODEL_URL, Part.URL, false, false);
            // Both GUID parameters are skipped for an empty GUID; the second, found by GUID, holds
            // a URL made by appending the part GUID to a fixed address.
            if (Part.PartGuid != Guid.Empty)
            {
                AddSharedParameter(groupFlexlineTextParameters, grp, "guid", Part.PartGuid.ToString(), false, false);
                AddSharedParameter(groupFlexlineTextParameters, SharedPararameterDefinition.GetParameterGUID("URL_2ba"), "http://www.2ba.nl:80/zr.aspx?ProductGUID=" + Part.PartGuid.ToString(), false, false);
            }
            if (!String.IsNullOrEmpty(Part.EANNumber))
                AddSharedParameter(groupFlexlineTextParameters, grp, "GTIN", Part.EANNumber, false, false);

            // With EAN "871" and ArticleNr "A1": a short description "871" gives "A1" because it
            // equals the EAN, a description "Bend" gives "Bend", and an empty description gives
            // "A1". A null EAN skips the first test.
            string artNum = string.Empty;
            if (Part.EANNumber != null && Part.EANNumber.Equals(Part.ShortDescription) && !String.IsNullOrEmpty(Part.ArticleNr))
                artNum = Part.ArticleNr;
            else
                artNum = !String.IsNullOrEmpty(Part.ShortDescription) ? Part.ShortDescription : Part.ArticleNr;

            // Both branches add artikelnummer to the data group with the same lookup group;
            // radiators additionally get mechanical, type and dimension parameters.
            if (Part is Radiator)
            {
                Radiator radiator = Part as Radiator;
                AddSharedParameter(groupFlexlineParameters, grp, "artikelnummer", artNum, false, false);
                // Radiator values go to the mechanical Revit group and are looked up in the
                // "150_Werktuigbouw" group of the file.
                XDataParameterGroup groupFlexlineMechanicalTextParameters = xData.Add(RevitBuiltInParameterGroup.PG_MECHANICAL);
                grp = "150_Werktuigbouw";

                AddSharedParameter(groupFlexlineMechanicalTextParameters, grp, "vermogen", Unit.ConvertToAPI(radiator.ActualCapacity, RevitDisplayUnitType.DUT_WATTS), false, false);
                // The type name parameter takes the radiator model and is the only parameter in
                // this method passed with asFormula set to true.
                AddBuiltInParameter(groupFlexlineTextParameters, RevitBuiltInParameter.ELEM_TYPE_PARAM, radiator.Model, false, true);
                AddSharedParameter(groupFlexlineMechanicalTextParameters, grp, "afgifte_442", Unit.ConvertToAPI(radiator.Capacity, RevitDisplayUnitType.DUT_WATTS), false, false);

                // Environment holds '|'-separated fields; the first two are parsed into tAanvoer
                // and tRetour with the current culture, and a third field must exist for the flow
                // to be added. For "70|50|20" and an ActualCapacity of 1000: 1000 / (4.1868 * 20 *
                // 1000) ≈ 0.0119. Equal fields divide by zero and give infinity or NaN, and a
                // non-numeric field makes double.Parse throw.
                string[] arrEnv = radiator.Environment.Split('|');
                if (arrEnv.Length >= 3)
                {
                    double tAanvoer = double.Parse(arrEnv[0]);
                    double tRetour = double.Parse(arrEnv[1]);
                    double debiet = radiator.ActualCapacity / (4.1868 * (tAanvoer - tRetour) * 1000);
                    AddSharedParameter(groupFlexlineMechanicalTextParameters, grp, "volumestroom", debiet, false, false);
                }
                // regime stores the whole Environment string, whatever its number of fields.
                AddSharedParameter(groupFlexlineMechanicalTextParameters, grp, "regime", radiator.Environment, false, false);

                // radtype is looked up in the mechanical group of the file but lands in the text
                // Revit group.
                AddSharedParameter(groupFlexlineTextParameters, grp, "radtype", radiator.RadType, false, false);

                XDataParameterGroup groupFlexlineGeneralTextParameters = xData.Add(RevitBuiltInParameterGroup.PG_GENERAL);
                grp = "004_Length";
                // Dimensions are converted through Unit.ConvertToAPI from the millimetre display
                // unit.
                AddSharedParameter(groupFlexlineGeneralTextParameters, grp, "lengte", Unit.ConvertToAPI(radiator.Length, RevitDisplayUnitType.DUT_MILLIMETERS), false, false);
                AddSharedParameter(groupFlexlineGeneralTextParameters, grp, "hoogte", Unit.ConvertToAPI(radiator.Height, RevitDisplayUnitType.DUT_MILLIMETERS), false, false);
                AddSharedParameter(groupFlexlineGeneralTextParameters, grp, "breedte", Unit.ConvertToAPI(radiator.Width, RevitDisplayUnitType.DUT_MILLIMETERS), false, false);
            }
            else
            {
                AddSharedParameter(groupFlexlineParameters, grp, "artikelnummer", artNum, false, false);
            }

            AddSharedParameter(groupFlexlineParameters, "001_Text", "afmetingomschrijving", Part.SizeDescription, false, false);
            // flexlinedata is added as a plain, non-shared string parameter with an empty value,
            // so it needs no definition in SPDefinitionFile.
            groupFlexlineTextParameters.Add("flexlinedata", String.Empty, RevitParameterType.String, false, false);
           
            // Each annotation parameter becomes an instance parameter through
            // AddAnnotationParameter2Group.
            foreach (AnnotationParameter annotationParameter in Part.GetAnnotationParameters())
            {
                AddAnnotationParameter2Group(xData, annotationParameter);
            }
        }

        /// <summary>
        /// Picks name, Revit group and value per annotation code, then adds the parameter by GUID,
        /// by name from the shared parameter file, or as a plain parameter, in that order of
        /// preference.
        /// </summary>
        private void AddAnnotationParameter2Group(XData xData, AnnotationParameter annotationParameter)
        {
            // These defaults are overwritten by both switch branches.
            string groupname = "150_Werktuigbouw";
            RevitBuiltInParameterGroup groupType = RevitBuiltInParameterGroup.PG_MECHANICAL_LOADS;
            string paramName = "";
            object data = null;
            Guid paramGuid = Guid.Empty;

            switch (annotationParameter.Code)
            {
                // FLOW maps to debiet in the flow group, with its double value converted by
                // M3hToCFS; any other code uses its description as name and its raw value, in the
                // data group of the file.
                case "FLOW":
                    paramName = "debiet";
                    groupType = RevitBuiltInParameterGroup.PG_MECHNICAL_FLOW;
                    groupname = "150_Werktuigbouw";
                    data = RalneFen.Util.Util.M3hToCFS(annotationParameter.DoubleValue);
                    break;
                default:
                    paramName = annotationParameter.Description;
                    groupType = RevitBuiltInParameterGroup.PG_DATA;
                    groupname = "800_CGA_Family";
                    data = annotationParameter.GetValue();
                    break;
            }

            // A parameter without a name, e.g. a code other than FLOW with an empty description,
            // is not added.
            if (String.IsNullOrEmpty(paramName))
                return;
            
            paramGuid = SharedPararameterDefinition.GetParameterGUID(paramName);

            // The Revit group is chosen per parameter, so FLOW lands in the flow group and other
            // codes in the data group.
            XDataParameterGroup groupFlexlineTextParameters = xData.Add(groupType);

            // When the name has no known GUID, the shared parameter file is searched by group and
            // name; only if that fails is a plain parameter with the same name added, so the value
            // is not dropped for a missing definition.
            if (paramGuid == Guid.Empty)
            {
                if (!AddSharedParameter(groupFlexlineTextParameters, groupname, paramName, data, true, false))
                    AddParameter(groupFlexlineTextParameters, paramName, data, true, false);
            }
            else
            {
                AddSharedParameter(groupFlexlineTextParameters, paramGuid, data, true, false);
            }

            
        }

        /// <summary>
        /// Returns false when SPDefinitionFile has no matching definition, which lets
        /// AddAnnotationParameter2Group fall back to a plain parameter; the other callers ignore
        /// the result.
        /// </summary>
        private bool AddSharedParameter(XDataParameterGroup xDataGroup, string groupName, string paramName, object data, bool isInstance, bool asFormula)
        {
            ExternalDefinition externalDefinition = DBClasses.GetExternalDefinition(SPDefinitionFile, groupName, paramName);
            if (externalDefinition == null)
                return false;

            xDataGroup.Add(externalDefinition, data, isInstance, asFormula);
            return true;
        }

        /// <summary>
        /// Skips the parameter silently when no definition has this GUID.
        /// </summary>
        private void AddSharedParameter(XDataParameterGroup xDataGroup, Guid parameterGuid, object data, bool isInstance, bool asFormula)
        {
            ExternalDefinition externalDefinition = DBClasses.GetExternalDefinition(SPDefinitionFile, parameterGuid);

            if (externalDefinition == null)
                return;

            xDataGroup.Add(externalDefinition, data, isInstance, asFormula);
        }

        /// <summary>
        /// INVALID is rejected; otherwise the Revit type follows the value's runtime type through
        /// GetParameterType.
        /// </summary>
        private bool AddBuiltInParameter(XDataParameterGroup xDataGroup, RevitBuiltInParameter builtInParameter, object data, bool isInstance, bool asFormula)
        {
            if (builtInParameter == RevitBuiltInParameter.INVALID)
               return false;

            xDataGroup.Add(builtInParameter, data, GetParameterType(data), isInstance, asFormula);
            return true;
        }

        /// <summary>
        /// Always returns true; the type again comes from GetParameterType.
        /// </summary>
        private bool AddParameter(XDataParameterGroup xDataGroup, string paramName, object data, bool isInstance, bool asFormula)
        {
            xDataGroup.Add(paramName, data, GetParameterType(data), isInstance, asFormula);
            return true;
        }

        private void ReadSimpleXDataFromPart(XMLData xData)
        {
            if (Part == null)
                return;

            // Marks the data as the simple form.
            xData.IsSimple = true;
            XDataGroup xDataPart = xData.Add("GARDENIA.Flexline.Part");
            string[] arrKeys = { "ArticleNr", "Manufacturer.Code", "SubType.Code", "NodeImplementation.Code", "UseBlock" };    
            // Manufacturer, SubType and NodeImplementation are read without null checks. UseBlock
            // is stored as the string "True" or "False", which WriteXDataToPart turns back into a
            // bool with toBoolean.
            object[] arrValues = { Part.ArticleNr, Part.Manufacturer.Code, Part.SubType.Code, Part.NodeImplementation.Code, Part.UseBlock.ToString() };

            for (int i = 0; i < arrKeys.Length; i++)
            {
                xDataPart.Add(arrKeys[i], arrValues[i]);
            }

                // Annotation parameters and any subtype group are kept even in the simple form;
                // ToXData never sends radiators here.
                ReadXDataFromAnnotationParameters(xData);
            
                if (Part is Radiator)
                    ReadXDataFromRadiator(xData);
                if (Part is Pump)
                    ReadXDataFromPump(xData);
        }

        private void ReadXDataFromPart(XMLData xData)
        {
            if (Part == null)
                return;

            // Marks the data as the full form.
            xData.IsSimple = false;

            XDataGroup xDataPart = xData.Add("GARDENIA.Flexline.Part");
            string[] arrKeys = { "Descr", "DisplayModule", "EAN", "DisplayApp", "LengthVariable", "DisplayImage", "Angle", "ArticleNr", "Domain.Code", "Interpretation.Code", 
                                   "Manufacturer.Code", "Material.Code", "SubType.Code", "NodeImpl.Code", "Type.Code", "PressureInc.Code", "UseBlock", "SizeDescr", "IsUserContent" };    
            // Values pair with the keys above by index. LengthVariable and UseBlock are written as
            // strings, matching WriteXDataToPart, which reads LengthVariable with Boolean.Parse
            // and UseBlock with toBoolean. Domain, Interpretation, Manufacturer, Material,
            // SubType, NodeImplementation, Type and PressureIncrement must all be set.
            object[] arrValues = { Part.ShortDescription, Part.DisplayModule, Part.EANNumber, Part.DisplayApplication, Part.LengthVariable.ToString(), Part.DisplayImage, Part.Angle,
                                     Part.ArticleNr, Part.Domain.Code, Part.Interpretation.Code, Part.Manufacturer.Code, Part.Material.Code, Part.SubType.Code, Part.NodeImplementation.Code,
                                     Part.Type.Code, Part.PressureIncrement.Code, Part.UseBlock.ToString(), Part.SizeDescription, Part.IsUserItem };

            for (int i = 0; i < arrKeys.Length; i++)
            {
                xDataPart.Add(arrKeys[i], arrValues[i]);
            }

            // Sub-groups follow the part group in this order: blocks, part display parameters, one
            // group per connector, one display group per connector, annotations, then the subtype
            // group.
            ReadXDataFromBlocks(xData);
            ReadXDataFromPartDisplayParameters(xData);
            ReadXDataFromConnectors(xData);
            ReadXDataFromConnDisplayParameters(xData);
            ReadXDataFromAnnotationParameters(xData);

            if (Part is Radiator)
                 ReadXDataFromRadiator(xData);
            if (Part is Pump)
                 ReadXDataFromPump(xData);
        }

        private void ReadXDataFromConnectors(XMLData xData)
        {
            if (Part == null)
                return;

            // One group per connector, named by port, e.g. port 2 gives
            // "GARDENIA.Flexline.Conn.2"; the Store methods parse the last segment back into the
            // port.
            foreach (Connector connector in Part.GetConnectors())
            {
                string name = "GARDENIA.Flexline.Conn." + connector.Port.ToString();
                XDataGroup xDataConnector = xData.Add(name);

                // Missing NlSfb, Shape and ContraMethod objects are created on the connector
                // itself, so writing this data also changes the part; ConnectionMethod gets no
                // such default and must be set.
                if (connector.NlSfb == null)
                    connector.NlSfb = new NlSfb();

                if (connector.Shape == null)
                    connector.Shape = new Shape();

                if (connector.ContraMethod == null)
                    connector.ContraMethod = new ConnectionMethod();

                
                // Short keys matching WriteXDataToConnectors, e.g. "ConnMeth.FOS" for
                // FitsOnSegment; they pair by index with the values below.
                string[] arrKeys = { "Descr", "Height", "Width", "Position", "WidthDirection", "Diameter", "OuterDia", "InnerDia", "Direction", "Insteekmaat", "Zaagmaat", "ConnMeth.Code",
                                       "ConnMeth.DM", "ConnMeth.FOS", "ConnMeth.Number", "ConnMeth.DR", "ConnMeth.IC", "ConnMeth.POS", "ConnMeth.FOSF", "ConnMeth.CIS", "ContraMeth.Code", "ContraMeth.DM",
                                       "ContraMeth.FOS", "NlSfb.Code", "NlSfb.Form", "NlSfb.NlSfb", "Shape.Value", "MaxExX", "MaxExY", "Pivotable", "PivotPoint", "PortCode", "StepSize", "SymmetryAngle", "Visible" };     
                object[] arrValues = { connector.Description, connector.Height, connector.Width, connector.Position, connector.WidthDirection, connector.Diameter, connector.OuterDiameter,  
                                         connector.InnerDiameter, connector.Direction, connector.InsteekMaat, connector.ZaagMaat, connector.ConnectionMethod.Code, connector.ConnectionMethod.DisplayModule,
                                         connector.ConnectionMethod.FitsOnSegment, connector.ConnectionMethod.Number, connector.ConnectionMethod.Drilled, connector.ConnectionMethod.IsControl, 
                                         connector.ConnectionMethod.PassOnSegment, connector.ConnectionMethod.FitsOnSelf, connector.ConnectionMethod.CouplingIsStandard, connector.ContraMethod.Code,
                                         connector.ContraMethod.DisplayModule, connector.ContraMethod.FitsOnSegment, connector.NlSfb.Code, connector.NlSfb.Formulier, connector.NlSfb.NlSfbCode, 
                                         connector.Shape.Value, connector.MaxExtensionX, connector.MaxExtensionY, connector.Pivotable, connector.PivotPoint, connector.PortCode, connector.StepSize, 
                                         connector.SymmetryAngle, connector.Visible };

                for (int i = 0; i < arrKeys.Length; i++)
                {
                    xDataConnector.Add(arrKeys[i], arrValues[i]);
                }
            }
        }

        private void ReadXDataFromPartDisplayParameters(XMLData xData)
        {
            DisplayParameterCollection displayParameters = null;

            // The full part takes precedence; the LWPart collection is used only when no full part
            // is set.
            if (m_part != null)
                displayParameters = Part.GetDisplayParameters();
            else if (m_lwPart != null)
                displayParameters = LwPart.DisplayParameterCollection;
       
            // No group is written when there are no display parameters.
            if (displayParameters == null || displayParameters.Count == 0)
                return;

            XDataGroup xDataGroup = xData.Add("GARDENIA.Flexline.DP");
            ReadXDataFromDisplayParameters(xDataGroup, displayParameters);
        }

        private void ReadXDataFromConnDisplayParameters(XMLData xData)
        {
            if (Part == null)
                return;

            // Unlike the part-level group, a ".DP" group is added for each connector even when it
            // has no display parameters, e.g. port 1 gives "GARDENIA.Flexline.Conn.1.DP".
            foreach (Connector conn in Part.GetConnectors())
            {
                if (conn == null)
                    return;

                string name = "GARDENIA.Flexline.Conn." + conn.Port.ToString() + ".DP";
                XDataGroup xDataConnDP = xData.Add(name);
                DisplayParameterCollection displayParameters = conn.GetDisplayParameters();
                ReadXDataFromDisplayParameters(xDataConnDP, displayParameters);
            }
        }

        private void ReadXDataFromDisplayParameters(XDataGroup xDataGroup, DisplayParameterCollection dispParmColl)
        {
            // Each parameter yields one entry keyed "<code>:=<kind>". The kind defaults to DV with
            // the double value and is replaced for string, bool, double list and string list
            // types; e.g. a Bool parameter "VIS" set to true gives "VIS:=BV" = true. The
            // description is not written.
            foreach (DisplayParameter displayParameter in dispParmColl)
            {
                string[] arrKeys = { "DV" };
                object[] arrValues = { displayParameter.DoubleValue };

                switch (@displayParameter.Type)
                {
                    case ParameterType.String:
                        {
                            arrKeys = new string[] { "SV" };
                            arrValues = new object[] { displayParameter.StringValue };
                        }
                        break;
                    case ParameterType.Bool:
                        {
                            arrKeys = new string[] { "BV" };
                            arrValues = new object[] { displayParameter.BoolValue };
                        }
                        break;
                    case ParameterType.DoubleList:
                        {
                            arrKeys = new string[] { "DL" };
                            arrValues = new object[] { displayParameter.DoubleList };
                        }
                        break;
                    case ParameterType.StringList:
                        {
                            arrKeys = new string[] { "SL" };
                            arrValues = new object[] { displayParameter.StringList };
                        }
                        break;
                }

                for (int i = 0; i < arrKeys.Length; i++)
                {
                    StringBuilder key = new StringBuilder(displayParameter.Code);
                    key.Append(m_stringSeparators[0]);
                    key.Append(arrKeys[i]);
                    
                    xDataGroup.Add(key.ToString(), arrValues[i]);
                }
            }
        }

        private void ReadXDataFromBlocks(XMLData xData)
        {
            BlockCollection blocks = null;
            
            if (m_part != null)
                blocks = Part.GetBlocks();
            else if (m_lwPart != null)
                blocks = m_lwPart.BlockCollection;
            
            if (blocks == null || blocks.Count == 0)
                return;

            // Block entries use ":>" rather than ":=", the separator the "Obsatia.Technics" keys
            // use.
            XDataGroup xDataGroup = xData.Add("GARDENIA.Flexline.Block");

            // Each block yields seven entries keyed "<block code>:><field>", e.g. code "B1" gives
            // "B1:>Schematic". Flags are written as "True" or "False" strings, which toBoolean
            // parses back.
            foreach (Block block in blocks)
            {
                string[] arrKeys = { "Schematic", "Display1D", "Display2D", "Display3D", "FamilyName", "FamilyPath", "IsCustom" };
                object[] arrValues = { block.Schematic.ToString(), block.Display1D.ToString(), block.Display2D.ToString(), block.Display3D.ToString(),
                                     block.DwgName, block.DwgPath, block.IsCustomBlock.ToString() };

                for (int i = 0; i < arrKeys.Length; i++)
                {
                    StringBuilder key = new StringBuilder(block.Code);
                    key.Append(m_tlStringSeparators[0]);
                    key.Append(arrKeys[i]);
                    
                    xDataGroup.Add(key.ToString(), arrValues[i]);
                }
            }

        }

        private void ReadXDataFromAnnotationParameters(XMLData xData)
        {                
            AnnotationParameterCollection annotationParameters = null;
          
            if (m_part != null)
                annotationParameters = m_part.GetAnnotationParameters();
            else if (m_lwPart != null)
                annotationParameters = m_lwPart.AnnotationParameterCollection;
            
            if (annotationParameters == null || annotationParameters.Count == 0)
                return;

            // One "GARDENIA.Flexline.AP" group holds every annotation parameter, with keys in the same
            // "<code>:=<kind>" form as display parameters.
            XDataGroup xDataGroup = xData.Add("GARDENIA.Flexline.AP");

            foreach (AnnotationParameter annotationParameter in annotationParameters)
            {
                // As for display parameters, DV with the double value is the default kind and the
                // switch replaces it for the other parameter types.
                string[] arrKeys = { "DV" };
                object[] arrValues = { annotationParameter.DoubleValue };

                switch (@annotationParameter.Type)
                {
                    case ParameterType.String:
		                {
			                arrKeys = new string[] { "SV" };
			                arrValues = new object[] { annotationParameter.StringValue };
		                }
                        break;
	                case ParameterType.Bool:
		                {
			                arrKeys = new string[] { "BV" };
			                arrValues = new object[] { annotationParameter.BoolValue };
		                }
                        break;
	                case ParameterType.DoubleList:
		                {
			                arrKeys = new string[] { "DL" };
			                arrValues = new object[] { annotationParameter.DoubleList };
		                }
	                    break;
	                case ParameterType.StringList:
		                {
			                arrKeys = new string[] { "SL" };
			                arrValues = new object[] { annotationParameter.StringList };
		                }
	                    break;
                }

                for (int i = 0; i < arrKeys.Length; i++)
                {
                    StringBuilder key = new StringBuilder(annotationParameter.Code);
                    key.Append(m_stringSeparators[0]);
                    key.Append(arrKeys[i]);
                    xDataGroup.Add(key.ToString(), arrValues[i]);
                }
               
            }
        }

        private void ReadXDataFromRadiator(XMLData xData)
        {
            if (Radiator == null)
                return;

            XDataGroup xdRadiator = xData.Add("GARDENIA.Flexline.Radiator");
            string[] arrKeys = { "Height", "Length", "Width", "Capacity", "ActualCapacity", "Volume", "Model", "RadType", "Environment", "Location"};
            // Radiator here is the existing part cast to Radiator; it is non-null because the
            // callers reach this only when Part is a Radiator.
            object[] arrValues = { Radiator.Height, Radiator.Length, Radiator.Width, Radiator.Capacity, Radiator.ActualCapacity, Radiator.Volume, Radiator.Model, Radiator.RadType, Radiator.Environment, Radiator.Location };

            for (int i = 0; i < arrKeys.Length; i++)
            {
                xdRadiator.Add(arrKeys[i], arrValues[i]);
            }
        }

        private void ReadXDataFromPump(XMLData xData)
        {

            if (Pump == null)
                return;

            // Pump values keep their own types; WriteXDataToPump unboxes the double and string
            // fields directly and converts the others with Convert.ToInt32.
            XDataGroup xdPump = xData.Add("GARDENIA.Flexline.Pomp");
            string[] arrKeys = { "FiguurNr", "Diameter", "InBouwMaat", "PompType", "Debiet", "EVermogen", "INom", "Toerental", "Opvoerhoogte" };
            object[] arrValues = { Pump.FiguurNr, Pump.Diameter, Pump.InBouwMaat, Pump.PompType, Pump.Debiet, Pump.EVermogen, Pump.INom, Pump.Toerental, Pump.Opvoerhoogte };

            for (int i = 0; i < arrKeys.Length; i++)
            {
                xdPump.Add(arrKeys[i], arrValues[i]);
            }
        }

        /// <summary>
        /// Full form for an LWPart: the part group, then block, display, connector, connector
        /// display and annotation groups; no subtype or root groups are written.
        /// </summary>
        private void ReadXDataFromLWPart(XMLData xData) {
            if (m_lwPart == null)
                return;

            xData.IsSimple = false;

            XDataGroup xDataPart = xData.Add("GARDENIA.Flexline.Part");
            string[] arrKeys = { "Descr", "EAN", "Angle", "ArticleNr", "Manufacturer.Code", "Material.Code", "SubType.Code", "NodeImpl.Code", "Type.Code", "PressureInc.Code", "UseBlock", "SizeDescr", "IsUserContent" };
            // Type.Code is taken from the subtype's parent, and SubType and Type fall back to
            // empty strings when missing. UseBlock is "True" when the LWPart has at least one
            // block. Values pair with the keys by index; DisplayModule, Domain and the other
            // full-part fields are not written.
            object[] arrValues = { m_lwPart.ShortDescription, m_lwPart.GTIN, m_lwPart.Angle, m_lwPart.ArticleNr, m_lwPart.ManufacturerCode, m_lwPart.MaterialCode, m_lwPart.SubType != null ? m_lwPart.SubType.Code : "", m_lwPart.NodeImplementationCode, (m_lwPart.SubType != null && m_lwPart.SubType.Parent != null) ? m_lwPart.SubType.Parent.Code : "", m_lwPart.PressureIncrementCode, (m_lwPart.BlockCollection != null && m_lwPart.BlockCollection.Count > 0).ToString(), m_lwPart.SizeDescription, m_lwPart.IsUserItem };

            for (int i = 0; i < arrKeys.Length; i++)
            {
                xDataPart.Add(arrKeys[i], arrValues[i]);
            }

            // The block, display and annotation readers pick the LWPart collections here because
            // m_part is null on this path.
            ReadXDataFromBlocks(xData);
            ReadXDataFromPartDisplayParameters(xData);
            ReadXDataFromLWConnectors(xData);
            ReadXDataFromLWConnDisplayParameters(xData);
            ReadXDataFromAnnotationParameters(xData);
        }

        private void ReadXDataFromLWConnectors(XMLData xData)
        {
            if (m_lwPart == null)
                return;

            foreach (LWConnector conn in m_lwPart.LWConnectorCollection)
            {
                string name = "GARDENIA.Flexline.Conn." + conn.Port.ToString();
                XDataGroup xDataConnector = xData.Add(name);

                if (conn.NlSfb == null)
                    conn.NlSfb = new NlSfb();

                var dimensions = conn.Dimension;

                // Includes Overschuifmaat, which the full-part connector group lacks, and takes
                // sizes and shape from conn.Dimension.
                string[] arrKeys = { "Height", "Width", "Position", "WidthDirection", "Diameter", "OuterDia", "InnerDia", "Direction", "Insteekmaat", "Zaagmaat",
                                       "Overschuifmaat", "ConnMeth.Code", "NlSfb.Code", "NlSfb.Form", "NlSfb.NlSfb", "Shape.Value", "PortCode" };
                object[] arrValues = { conn.Dimension.Height, conn.Dimension.Width, conn.Position, conn.WidthDirection, conn.Dimension.Diameter, conn.Dimension.OuterDiameter,
					                     conn.Dimension.InnerDiameter, conn.Direction, conn.InsteekMaat, conn.ZaagMaat, conn.OverschuifMaat, conn.ConnectionMethodCode,
					                     conn.NlSfb.Code, conn.NlSfb.Formulier, conn.NlSfb.NlSfbCode, conn.Dimension.ShapeValue, conn.PortCode };

                for (int i = 0; i < arrKeys.Length; i++)
                {
                    xDataConnector.Add(arrKeys[i], arrValues[i]);
                }
            }
        }

        private void ReadXDataFromLWConnDisplayParameters(XMLData xData)
        {
            if (m_lwPart == null)
                return;

            foreach (LWConnector conn in m_lwPart.LWConnectorCollection)
            {
                if (conn == null)
                    return;

                // Connector display parameters are built from the connector's sizes: LS from
                // InsteekMaat and SL from OverschuifMaat, each only when positive. InsteekMaat 25
                // and OverschuifMaat 0 give one entry "LS:=DV" = 25, and both at zero write no
                // group. Here SL is a parameter code, not the string-list kind.
                DisplayParameterCollection displayParameters = new DisplayParameterCollection();

                if (conn.InsteekMaat > 0)
                    displayParameters.Add(new DisplayParameter("LS", ParameterType.Double, conn.InsteekMaat));

                if (conn.OverschuifMaat > 0)
                    displayParameters.Add(new DisplayParameter("SL", ParameterType.Double, conn.OverschuifMaat));

                if (displayParameters.Count > 0)
                {
                    string name = "GARDENIA.Flexline.Conn." + conn.Port.ToString() + ".DP";
                    XDataGroup xDataConnDP = xData.Add(name);

                    ReadXDataFromDisplayParameters(xDataConnDP, displayParameters);
                }
            }
        }

        /// <summary>
        /// Accepts a short (non-zero is true), a string parsed with bool.Parse, or a bool. Any
        /// other type, such as an int, gives false; a string other than "True" or "False" (case
        /// ignored) throws FormatException, and null throws on GetType. E.g. (short)2 gives true,
        /// "false" gives false and (int)1 gives false.
        /// </summary>
        private Boolean toBoolean(Object objectValue)
        {
          if (objectValue.GetType() == typeof(short))
              {
                 return (short)objectValue != 0;
              } 
          if (objectValue.GetType() == typeof(string))
              {
                 return bool.Parse((string)objectValue);
              }
              else
              {
                 return (objectValue.GetType() == typeof(bool) && (bool)objectValue);
              }          
        }

        private void WriteXDataToValues(XDataVariabele xdVariabele)
        {           
            // Unboxes directly, so Length must be a boxed double and Section a boxed int, or
            // InvalidCastException follows; unknown keys are ignored.
            if (xdVariabele._key.CompareTo("Length") == 0)
                Length = (double)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Segment") == 0)
                Segment = valueData2Bool(xdVariabele._valueData);
            else if (xdVariabele._key.CompareTo("Flexible") == 0)
                Flexible = valueData2Bool(xdVariabele._valueData);
            else if (xdVariabele._key.CompareTo("Section") == 0)
                Section = (int)xdVariabele._valueData;
        }

        /// <summary>
        /// Stricter than toBoolean: a bool is returned as is and anything else is unboxed as short,
        /// so a string or an int throws InvalidCastException. (short)0 gives false and (short)5
        /// gives true.
        /// </summary>
        private bool valueData2Bool(object valueData) {
            bool b = false;
            if (valueData is bool) {
                b = (bool)valueData;
            } else {
                if ((short)valueData == 0)
                    b = false;
                else
                    b = true;
            }        
            return b;
        }

        private void WriteXDataToPipeSystem(XDataVariabele xdVariabele)
        {
            // Keys mirror ReadXDataFromPipeSystem and write through the same Parent chains;
            // NlSfb.Formulier must be a boxed int and Slope a boxed double. Unknown keys are
            // ignored.
            if (xdVariabele._key.CompareTo("Code") == 0)
                PipeSystem.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Descr") == 0)
                PipeSystem.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("PipeDef.Code") == 0)
                PipeSystem.Parent.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("PipeDef.Descr") == 0)
                PipeSystem.Parent.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Discipline.Code") == 0)
                PipeSystem.Parent.Parent.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Discipline.Descr") == 0)
                PipeSystem.Parent.Parent.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("NlSfb.Code") == 0)
                PipeSystem.Parent.NlSFB.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("NlSfb.Descr") == 0)
                PipeSystem.Parent.NlSFB.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("NlSfb.Formulier") == 0)
                PipeSystem.Parent.NlSFB.Formulier = (int)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("NlSfb.NlSfbCode") == 0)
                PipeSystem.Parent.NlSFB.NlSfbCode = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("AppCode.Code") == 0)
                PipeSystem.Parent.ApplicationCode.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("AppCode.Descr") == 0)
                PipeSystem.Parent.ApplicationCode.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("PipeType") == 0)
                PipeSystem.Parent.PipeType = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Flexible") == 0)
                PipeSystem.Parent.Flexible = valueData2Bool(xdVariabele._valueData);
            else if (xdVariabele._key.CompareTo("Manufacturer.Code") == 0)
                PipeSystem.Manufacturer.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Manufacturer.Description") == 0)
                PipeSystem.Manufacturer.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Slope") == 0)
                PipeSystem.Slope = (double)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("AlwaysAddPipeToTwo45") == 0)
                PipeSystem.AlwaysAddPipeToTwo45 = valueData2Bool(xdVariabele._valueData);
            else if (xdVariabele._key.CompareTo("BranchAsSewer") == 0)
                PipeSystem.BranchAsSewer = valueData2Bool(xdVariabele._valueData);
        }        

        private void WriteXDataToPart(XDataVariabele xdVariabele)
        {
            // Part is reached through its getter, so if no part exists yet one is created here as
            // a plain Part. Both "SizeDescr" and "SizeDescription" set SizeDescription.
            // LengthVariable must be a string for Boolean.Parse, while UseBlock may be a string,
            // bool or short.
            if (xdVariabele._key.CompareTo("DisplayModule") == 0)
                Part.DisplayModule = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Descr") == 0) 
                Part.ShortDescription = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("EAN") == 0) 
                Part.EANNumber = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("DisplayApp") == 0)
                Part.DisplayApplication = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("DisplayImage") == 0)
                Part.DisplayImage = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Angle") == 0)
                Part.Angle = (double)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("ArticleNr") == 0)
                Part.ArticleNr = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Domain.Code") == 0)
                Part.Domain.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Interpretation.Code") == 0) 
                Part.Interpretation.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Manufacturer.Code") == 0) 
                Part.Manufacturer.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Manufacturer.Descr") == 0) 
                Part.Manufacturer.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Material.Code") == 0) 
                Part.Material.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Material.Descr") == 0) 
                Part.Material.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Material.Name") == 0) 
                Part.Material.MaterialName = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("NodeImpl.Code") == 0) 
                Part.NodeImplementation.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("NodeImpl.Descr") == 0) 
                Part.NodeImplementation.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("LengthVariable") == 0) 
                Part.LengthVariable = Boolean.Parse((string)xdVariabele._valueData);
            else if (xdVariabele._key.CompareTo("SubType.Code") == 0) 
                Part.SubType.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("SubType.Descr") == 0) 
                Part.SubType.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Type.Code") == 0) 
                Part.Type.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("Type.Descr") == 0) 
                Part.Type.Description = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("PressureInc.Code") == 0) 
                Part.PressureIncrement.Code = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("UseBlock") == 0) 
                Part.UseBlock = toBoolean(xdVariabele._valueData);
            else if (xdVariabele._key.CompareTo("SizeDescr") == 0)
                Part.SizeDescription = (string)xdVariabele._valueData;
            else if (xdVariabele._key.CompareTo("SizeDescription") == 0)
                Part.SizeDescription = (string)xdVariabele._valueData;
        }

        private void WriteXDataToConnectors(XDataVariabele xdVariabele, int port)
        {
            // Each key looks the connector up by port, creating and inserting it on the first key
            // of a group; later keys reuse it.
            Connector conn = AddConnector2Part(port);

            try
            {
                string key = xdVariabele._key;

                // Short keys as written by ReadXDataFromConnectors; booleans go through toBoolean,
                // so string, bool and short values are accepted.
                if (key.CompareTo("Descr") == 0)
                    conn.Description = (string)xdVariabele._valueData;
                else if (key.CompareTo("Height") == 0)
                    conn.Height = (double)xdVariabele._valueData;
                else if (key.CompareTo("Width") == 0)
                    conn.Width = (double)xdVariabele._valueData;
                else if (key.CompareTo("Position") == 0)
                    conn.Position = (double[])xdVariabele._valueData;
                else if (key.CompareTo("WidthDirection") == 0)
                    conn.WidthDirection = (double[])xdVariabele._valueData;
                else if (key.CompareTo("Diameter") == 0)
                    conn.Diameter = (double)xdVariabele._valueData;
                else if (key.CompareTo("OuterDia") == 0)
                    conn.OuterDiameter = (double)xdVariabele._valueData;
                else if (key.CompareTo("InnerDia") == 0) 
                    conn.InnerDiameter = (double)xdVariabele._valueData;
                else if (key.CompareTo("Direction") == 0) 
                    conn.Direction = (double[])xdVariabele._valueData;
                else if (key.CompareTo("Insteekmaat") == 0) 
                    conn.InsteekMaat = (double)xdVariabele._valueData;
                else if (key.CompareTo("Zaagmaat") == 0) 
                    conn.ZaagMaat = (double)xdVariabele._valueData;
                else if (key.CompareTo("ConnMeth.Code") == 0) 
                    conn.ConnectionMethod.Code = (string)xdVariabele._valueData;
                else if (key.CompareTo("ConnMeth.Descr") == 0) 
                    conn.ConnectionMethod.Description = (string)xdVariabele._valueData;
                else if (key.CompareTo("ConnMeth.DM") == 0) 
                    conn.ConnectionMethod.DisplayModule = (string)xdVariabele._valueData;
                else if (key.CompareTo("ConnMeth.FOS") == 0) 
                    conn.ConnectionMethod.FitsOnSegment = toBoolean(xdVariabele._valueData);
                else if (key.CompareTo("ConnMeth.Number") == 0) 
                    conn.ConnectionMethod.Number = (int)xdVariabele._valueData;
                else if (key.CompareTo("ConnMeth.DR") == 0) 
                    conn.ConnectionMethod.Drilled = toBoolean(xdVariabele._valueData);
                else if (key.CompareTo("ConnMeth.IC") == 0) 
                    conn.ConnectionMethod.IsControl = toBoolean(xdVariabele._valueData);
                else if (key.CompareTo("ConnMeth.POS") == 0) 
                    conn.ConnectionMethod.PassOnSegment = toBoolean(xdVariabele._valueData);
                else if (key.CompareTo("ConnMeth.FOSF") == 0) 
                    conn.ConnectionMethod.FitsOnSelf = toBoolean(xdVariabele._valueData);
                else if (key.CompareTo("ConnMeth.CIS") == 0) 
                    conn.ConnectionMethod.CouplingIsStandard = toBoolean(xdVariabele._valueData);
                else if (key.CompareTo("ContraMeth.Code") == 0)
                {
                    if (conn.ContraMethod == null)
                        conn.ContraMethod = new ConnectionMethod();

                    conn.ContraMethod.Code = (string)xdVariabele._valueData;
                } 
                else if (key.CompareTo("ContraMeth.Descr") == 0)
                {
                    if (conn.ContraMethod == null)
                        conn.ContraMethod = new ConnectionMethod();

                    conn.ContraMethod.Description = (string)xdVariabele._valueData;
                } 
                else if (key.CompareTo("ContraMeth.DM") == 0)
                {
                    if (conn.ContraMethod == null)
                        conn.ContraMethod = new ConnectionMethod();

                    conn.ContraMethod.DisplayModule = (string)xdVariabele._valueData;
                } 
                else if (key.CompareTo("ContraMeth.FOS") == 0)
                { 
                    if (conn.ContraMethod == null)
                        conn.ContraMethod = new ConnectionMethod();
                      
                    conn.ContraMethod.FitsOnSegment = toBoolean(xdVariabele._valueData);
                } 
                else if (key.CompareTo("MaxExX") == 0) 
                    conn.MaxExtensionX = (int)xdVariabele._valueData;
                else if (key.CompareTo("MaxExY") == 0) 
                    conn.MaxExtensionY = (int)xdVariabele._valueData;
                else if (key.CompareTo("NlSfb.Code") == 0) 
                    conn.NlSfb.Code = (string)xdVariabele._valueData;
                else if (key.CompareTo("NlSfb.Descr") == 0) 
                    conn.NlSfb.Description = (string)xdVariabele._valueData;
                else if (key.CompareTo("NlSfb.Form") == 0) 
                    conn.NlSfb.Formulier = (int)xdVariabele._valueData;
                else if (key.CompareTo("NlSfb.NlSfb") == 0) 
                    conn.NlSfb.NlSfbCode = (string)xdVariabele._valueData;
                else if (key.CompareTo("Pivotable") == 0) 
                    conn.Pivotable = toBoolean(xdVariabele._valueData);
                else if (key.CompareTo("PivotPoint") == 0) 
                    conn.PivotPoint = (double[])xdVariabele._valueData;
                else if (key.CompareTo("PortCode") == 0) 
                    conn.PortCode = (int)xdVariabele._valueData;
                else if (key.CompareTo("Shape.Descr") == 0)
                    conn.Shape.Description = (string)xdVariabele._valueData;
                else if (key.CompareTo("Shape.Value") == 0)
                    conn.Shape.Value = (int)xdVariabele._valueData;
                else if (key.CompareTo("StepSize") == 0) 
                    conn.StepSize = (int)xdVariabele._valueData;
                else if (key.CompareTo("SymmetryAngle") == 0) 
                    conn.SymmetryAngle = (int)xdVariabele._valueData;
                else if (key.CompareTo("Visible") == 0) 
                    conn.Visible = toBoolean(xdVariabele._valueData);
           }
           catch (Exception)
           {
               throw;
           }
        }

        /// <summary>
        /// Reads the long key names of the "Obsatia.Technics" format, such as
        /// "ConnMethod.FitsOnSegment". Booleans go through valueData2Bool, which accepts only a
        /// bool or a short.
        /// </summary>
        private void WriteTLXDataToConnectors(XDataVariabele xdVariabele, int port)
        {
            // Finds or creates the connector for this port with ContraMethod already created by
            // AddConnector2Part, so the ContraMethod keys below can write into it directly.
            Connector conn = AddConnector2Part(port);
            string key = xdVariabele._key;

            // Long keys such as "OuterDiameter", "ConnMethod.Drilled", "MaxExtensionX" and
            // "NlSfb.Formulier"; each value must be boxed as the exact type it is cast to.
            if (key.CompareTo("Descr") == 0)
                 conn.Description = (string)xdVariabele._valueData;
            else if (key.CompareTo("Height") == 0)
                 conn.Height = (double)xdVariabele._valueData;
            else if (key.CompareTo("Width") == 0)
                 conn.Width = (double)xdVariabele._valueData;
            else if (key.CompareTo("Position") == 0)
                 conn.Position = (double[])xdVariabele._valueData;
            else if (key.CompareTo("WidthDirection") == 0)
                 conn.WidthDirection = (double[])xdVariabele._valueData;
            else if (key.CompareTo("Diameter") == 0)
                 conn.Diameter = (double)xdVariabele._valueData;
            else if (key.CompareTo("OuterDiameter") == 0)
                 conn.OuterDiameter = (double)xdVariabele._valueData;
            else if (key.CompareTo("InnerDiameter") == 0)
                 conn.InnerDiameter = (double)xdVariabele._valueData;
            else if (key.CompareTo("Direction") == 0)
                 conn.Direction = (double[])xdVariabele._valueData;
            else if (key.CompareTo("Insteekmaat") == 0)
                 conn.InsteekMaat = (double)xdVariabele._valueData;
            else if (key.CompareTo("Zaagmaat") == 0)
                 conn.ZaagMaat = (double)xdVariabele._valueData;
            else if (key.CompareTo("ConnMethod.Code") == 0)
                 conn.ConnectionMethod.Code = (string)xdVariabele._valueData;
            else if (key.CompareTo("ConnMethod.Descr") == 0)
                 conn.ConnectionMethod.Description = (string)xdVariabele._valueData;
            else if (key.CompareTo("ConnMethod.DisplayModule") == 0)
                 conn.ConnectionMethod.DisplayModule = (string)xdVariabele._valueData;
            else if (key.CompareTo("ConnMethod.FitsOnSegment") == 0)
                 conn.ConnectionMethod.FitsOnSegment = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("ConnMethod.Number") == 0)
                 conn.ConnectionMethod.Number = (int)xdVariabele._valueData;
            else if (key.CompareTo("ConnMethod.Drilled") == 0)
                 conn.ConnectionMethod.Drilled = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("ConnMethod.IsControl") == 0)
                 conn.ConnectionMethod.IsControl = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("ConnMethod.PassOnSegment") == 0)
                 conn.ConnectionMethod.PassOnSegment = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("ConnMethod.FitsOnSelf") == 0)
                 conn.ConnectionMethod.FitsOnSelf = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("ConnMethod.CouplingIsStandard") == 0)
                 conn.ConnectionMethod.CouplingIsStandard = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("ContraMethod.Code") == 0)
                  conn.ContraMethod.Code = (string)xdVariabele._valueData;
            else if (key.CompareTo("ContraMethod.Descr") == 0)
                 conn.ContraMethod.Description = (string)xdVariabele._valueData;
            else if (key.CompareTo("ContraMethod.DisplayModule") == 0)
                 conn.ContraMethod.DisplayModule = (string)xdVariabele._valueData;
            else if (key.CompareTo("ContraMethod.FitsOnSegment") == 0)
                 conn.ContraMethod.FitsOnSegment = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("MaxExtensionX") == 0)
                 conn.MaxExtensionX = (int)xdVariabele._valueData;
            else if (key.CompareTo("MaxExtensionY") == 0)
                 conn.MaxExtensionY = (int)xdVariabele._valueData;
            else if (key.CompareTo("NlSfb.Code") == 0)
                 conn.NlSfb.Code = (string)xdVariabele._valueData;
            else if (key.CompareTo("NlSfb.Descr") == 0)
                 conn.NlSfb.Description = (string)xdVariabele._valueData;
            else if (key.CompareTo("NlSfb.Formulier") == 0)
                 conn.NlSfb.Formulier = (int)xdVariabele._valueData;
            else if (key.CompareTo("NlSfb.NlSfbCode") == 0)
                 conn.NlSfb.NlSfbCode = (string)xdVariabele._valueData;
            else if (key.CompareTo("Pivotable") == 0)
                 conn.Pivotable = valueData2Bool(xdVariabele._valueData);
            else if (key.CompareTo("PivotPoint") == 0)
                 conn.PivotPoint = (double[])xdVariabele._valueData;
            else if (key.CompareTo("PortCode") == 0)
                 conn.PortCode = (int)xdVariabele._valueData;
            else if (key.CompareTo("Shape.Descr") == 0)
                 conn.Shape.Description = (string)xdVariabele._valueData;
            else if (key.CompareTo("Shape.Value") == 0)
                 conn.Shape.Value = (int)xdVariabele._valueData;
            else if (key.CompareTo("StepSize") == 0)
                 conn.StepSize = (int)xdVariabele._valueData;
            else if (key.CompareTo("SymmetryAngle") == 0)
                 conn.SymmetryAngle = (int)xdVariabele._valueData;
            else if (key.CompareTo("Visible") == 0)
                conn.Visible = valueData2Bool(xdVariabele._valueData);
        }

        private void WriteXDataToBlocks(XDataVariabele xdVariabele)
        {
            // Splits on ":=", ":>" and "&gt;" together; e.g. "B1:>Display2D" gives code "B1" and
            // field "Display2D". A key with no separator yields one element and is ignored, and
            // only the first two parts are used.
            string[] arrKey = xdVariabele._key.Split(m_stringSeparators.Concat(m_tlStringSeparators).ToArray(), StringSplitOptions.None);
            if (arrKey.GetUpperBound(0) < 1)
                return;

            string subkey = arrKey[0];
            string key = arrKey[1];

            // A block with an unknown code is created and added to the part, so all keys of one
            // new code fill the same block.
            Block block = Part.GetBlock(subkey);
            if (block == null)
            {
                block = new Block();
                block.Code = subkey;
                Part.AddBlock(block);
            }

            // Each field returns once set; flags go through toBoolean, while names and paths must
            // be strings.
            if (key.CompareTo("Schematic") == 0) { block.Schematic = toBoolean(xdVariabele._valueData); return;  }
            if (key.CompareTo("Display1D") == 0) { block.Display1D = toBoolean(xdVariabele._valueData); return; }
            if (key.CompareTo("Display2D") == 0) { block.Display2D = toBoolean(xdVariabele._valueData); return; }
            if (key.CompareTo("Display3D") == 0) { block.Display3D = toBoolean(xdVariabele._valueData); return; }
            if (key.CompareTo("FamilyName") == 0) {block.DwgName = (string)xdVariabele._valueData; return;  }
            if (key.CompareTo("FamilyPath") == 0) {block.DwgPath = (string)xdVariabele._valueData;  return; }
            if (key.CompareTo("IsCustom") == 0) block.IsCustomBlock = toBoolean(xdVariabele._valueData);
        }

        private void WriteXDataToPartDisplayParameters(XDataVariabele xdVariabele)
        {
            // Only ":=" is recognised here; e.g. "LS:=DV" gives code "LS" and kind "DV".
            string[] arrKey = xdVariabele._key.Split(m_stringSeparators, StringSplitOptions.None);
            if (arrKey.GetUpperBound(0) < 1)
                return;

            string subkey = arrKey[0];
            string key = arrKey[1];

            // Find-or-create by code, so all entries of one code update a single parameter.
            DisplayParameter displayParam = Part.GetDisplayParameter(subkey);
            if (displayParam == null)
            {
                displayParam = new DisplayParameter();
                displayParam.Code = subkey;
                Part.AddDisplayParameter(displayParam);
            }

            WriteXDataToDisplayParameters(xdVariabele, displayParam, key);
        }

        private void WriteXDataToConnDisplayParameters(XDataVariabele xdVariabele, int port)
        {
            // The key is checked before AddConnector2Part, so a key without ":=" does not add a
            // connector.
            string[] arrKey = xdVariabele._key.Split(m_stringSeparators, StringSplitOptions.None);
            if (arrKey.GetUpperBound(0) < 1)
                return;

            Connector conn = AddConnector2Part(port);

            string subkey = arrKey[0];
            string key = arrKey[1];

            DisplayParameter displayParam = conn.GetDisplayParameter(subkey);
            if (displayParam == null)
            {
                displayParam = new DisplayParameter();
                displayParam.Code = subkey;
                conn.AddDisplayParameter(displayParam);
            }

            WriteXDataToDisplayParameters(xdVariabele, displayParam, key);
        }

        private void WriteXDataToDisplayParameters(XDataVariabele xdVariabele, PartParameter displayParameter, string key)
        {
            // Shared by part display, connector display and annotation parameters through their
            // PartParameter base. Each value kind also sets Type, so "LS:=DV" with 25.0 gives
            // DoubleValue 25 and Type Double; unknown kinds change nothing. Booleans go through
            // valueData2Bool, so "BV" must be a bool or a short.
            if (key.CompareTo("Descr") == 0)
            {
                displayParameter.Description = (string)xdVariabele._valueData;
            }
            else if (key.CompareTo("DV") == 0)
            {
                displayParameter.DoubleValue = (double)xdVariabele._valueData;
                displayParameter.Type = ParameterType.Double;
            }
            else if (key.CompareTo("SV") == 0)
            {
                displayParameter.StringValue = (string)xdVariabele._valueData;
                displayParameter.Type = ParameterType.String;
            }
            else if (key.CompareTo("BV") == 0)
            {
        	    displayParameter.BoolValue = valueData2Bool(xdVariabele._valueData);
                displayParameter.Type = ParameterType.Bool;
            }
            else if (key.CompareTo("DL") == 0)
            {
                displayParameter.DoubleList = (double[])xdVariabele._valueData;
                displayParameter.Type = ParameterType.DoubleList;
            }
            else if (key.CompareTo("SL") == 0)
            {
                displayParameter.StringList = (string[])xdVariabele._valueData;
                displayParameter.Type = ParameterType.StringList;
            }
        }

        private void WriteXDataToAnnotationParameters(XDataVariabele xdVariabele)
        {
            // Same "<code>:=<kind>" keys as display parameters; the annotation parameter is found
            // or created on Part and filled by the shared display writer.
            string[] arrKey = xdVariabele._key.Split(m_stringSeparators, StringSplitOptions.None);
            if (arrKey.GetUpperBound(0) < 1)
                return;

            string subkey = arrKey[0];
            string key = arrKey[1];

            AnnotationParameter annotationParameter = Part.GetAnnotationParameter(subkey);
            if (annotationParameter == null)
            {
                annotationParameter = new AnnotationParameter();
                annotationParameter.Code = subkey;
                Part.AddAnnotationParameter(annotationParameter);
            }
            WriteXDataToDisplayParameters(xdVariabele, annotationParameter, key);

        }
 
        private void WriteTLXDataToPartDisplayParameters(XDataVariabele xdVariabele)
        {
            // Keys in the "Obsatia.Technics" format may use ":>" or its escaped form "&gt;" as
            // the separator. Both are split the same way.
            string[] arrKey = xdVariabele._key.Split(m_tlStringSeparators, StringSplitOptions.None);
            if (arrKey.GetUpperBound(0) < 1)
                return;

            string subkey = arrKey[0];
            string key = arrKey[1];

            DisplayParameter displayParam = Part.GetDisplayParameter(subkey);
            if (displayParam == null)
            {
                displayParam = new DisplayParameter();
                displayParam.Code = subkey;
                Part.AddDisplayParameter(displayParam);
            }

            WriteTLXDataToDisplayParameters(xdVariabele, displayParam, key);
        }

        private void WriteTLXDataToConnDisplayParameters(XDataVariabele xdVariabele, int port)
        {
            // As in the short-key connector display writer, a malformed key returns before any
            // connector is created.
            string[] arrKey = xdVariabele._key.Split(m_tlStringSeparators, StringSplitOptions.None);
            if (arrKey.GetUpperBound(0) < 1)
                return;

            Connector conn = AddConnector2Part(port);

            string subkey = arrKey[0];
            string key = arrKey[1];

            DisplayParameter displayParam = conn.GetDisplayParameter(subkey);
            if (displayParam == null)
            {
                displayParam = new DisplayParameter();
                displayParam.Code = subkey;
                conn.AddDisplayParameter(displayParam);
            }

            WriteTLXDataToDisplayParameters(xdVariabele, displayParam, key);
        }

        private void WriteTLXDataToDisplayParameters(XDataVariabele xdVariabele, PartParameter displayParameter, string key)
        {
            // Long kind names DoubleVal, StringVal, BoolVal, DoubleList and StringList; unlike
            // WriteXDataToDisplayParameters, booleans go through toBoolean, so strings such as
            // "True" are accepted.
            if (key.CompareTo("Descr") == 0)
            {
                displayParameter.Description = (string)xdVariabele._valueData;
            }
            else if (key.CompareTo("DoubleVal") == 0)
            {
                displayParameter.DoubleValue = (double)xdVariabele._valueData;
                displayParameter.Type = ParameterType.Double;
            }
            else if (key.CompareTo("StringVal") == 0)
            {
                displayParameter.StringValue = (string)xdVariabele._valueData;
                displayParameter.Type = ParameterType.String;
            }
            else if (key.CompareTo("BoolVal") == 0)
            {
        	    displayParameter.BoolValue = toBoolean(xdVariabele._valueData);
                displayParameter.Type = ParameterType.Bool;
            }
            else if (key.CompareTo("DoubleList") == 0)
            {
                displayParameter.DoubleList = (double[])xdVariabele._valueData;
                displayParameter.Type = ParameterType.DoubleList;
            }
            else if (key.CompareTo("StringList") == 0)
            {
                displayParameter.StringList = (string[])xdVariabele._valueData;
                displayParameter.Type = ParameterType.StringList;
            }
        }

        private void WriteTLXDataToAnnotationParameters(XDataVariabele xdVariabele)
        {
            // Key handling matches WriteTLXDataToPartDisplayParameters, but the value kinds are
            // applied inline to an annotation parameter found or created on Part.
            string[] arrKey = xdVariabele._key.Split(m_tlStringSeparators, StringSplitOptions.None);
            if (arrKey.GetUpperBound(0) < 1)
                return;

            string subkey = arrKey[0];
            string key = arrKey[1];

            AnnotationParameter annotationParameter = Part.GetAnnotationParameter(subkey);
            if (annotationParameter == null)
            {
                annotationParameter = new AnnotationParameter();
                annotationParameter.Code = subkey;
                Part.AddAnnotationParameter(annotationParameter);
            }

            if (key.CompareTo("Descr") == 0)
            {
                annotationParameter.Description = (string)xdVariabele._valueData;
            }
            else if (key.CompareTo("DoubleVal") == 0)
            {
                annotationParameter.DoubleValue = (double)xdVariabele._valueData;
                annotationParameter.Type = ParameterType.Double;
            }
            else if (key.CompareTo("StringVal") == 0)
            {
                annotationParameter.StringValue = (string)xdVariabele._valueData;
                annotationParameter.Type = ParameterType.String;
            }
            else if (key.CompareTo("BoolVal") == 0)
            {
        	    annotationParameter.BoolValue = toBoolean(xdVariabele._valueData);
                annotationParameter.Type = ParameterType.Bool;
            }
            else if (key.CompareTo("DoubleList") == 0)
            {
                annotationParameter.DoubleList = (double[])xdVariabele._valueData;
                annotationParameter.Type = ParameterType.DoubleList;
            }
            else if (key.CompareTo("StringList") == 0)
            {
                annotationParameter.StringList = (string[])xdVariabele._valueData;
                annotationParameter.Type = ParameterType.StringList;
            }
        }
    
        private void WriteXDataToPump(XDataVariabele xdVariabele)
        {
         // Diameter, InBouwMaat and Debiet must be boxed doubles and FiguurNr and PompType
         // strings; EVermogen, INom, Toerental and Opvoerhoogte go through Convert.ToInt32, which
         // accepts any convertible value and rounds doubles, e.g. 1450.0 gives 1450 and 2.5 gives
         // 2. Pump is the part cast to Pump, created only when no part existed.
         switch (xdVariabele._key) 
            {
                 case "FiguurNr":
                      Pump.FiguurNr = (string)xdVariabele._valueData;
                      break;
			     case "Diameter":
                      Pump.Diameter = (double)xdVariabele._valueData;
				      break;
				 case "InBouwMaat":
                      Pump.InBouwMaat = (double)xdVariabele._valueData;
					  break;
				 case "PompType":
                      Pump.PompType = (string)xdVariabele._valueData;
					  break;
				 case "Debiet":
                      Pump.Debiet = (double)xdVariabele._valueData;
					  break;
				 case "EVermogen":
                      Pump.EVermogen = Convert.ToInt32(xdVariabele._valueData);
					  break;
				 case "INom":
                      Pump.INom = Convert.ToInt32(xdVariabele._valueData);
					  break;
				 case "Toerental":
                      Pump.Toerental = Convert.ToInt32(xdVariabele._valueData);
					  break;
				 case "Opvoerhoogte":
                      Pump.Opvoerhoogte = Convert.ToInt32(xdVariabele._valueData);
					  break;
		     }
    }

        private void WriteXDataToRadiator(XDataVariabele xdVariabele)
        {
            // Every field is unboxed directly, so dimensions and capacities must be boxed doubles
            // and the text fields strings; unknown keys are ignored.
            switch (xdVariabele._key)
            {
      			case "Height":
                      Radiator.Height = (double)xdVariabele._valueData;
				      break;
				case "Length":
                      Radiator.Length = (double)xdVariabele._valueData;
					  break;
				case "Width":
                      Radiator.Width = (double)xdVariabele._valueData;
					  break;
				case "Capacity":
                      Radiator.Capacity = (double)xdVariabele._valueData;
					  break;
				case "ActualCapacity":
                      Radiator.ActualCapacity = (double)xdVariabele._valueData;
					  break;
				case "Volume":
                      Radiator.Volume = (double)xdVariabele._valueData;
					  break;
				case "Model":
                      Radiator.Model = (string)xdVariabele._valueData;
					  break;
				case "RadType":
                      Radiator.RadType = (string)xdVariabele._valueData;
					  break;
				case "Environment":
                      Radiator.Environment = (string)xdVariabele._valueData;
					  break;
				case "Location":
                      Radiator.Location = (string)xdVariabele._valueData;
					  break;
            }
        }
    #endregion
    #endregion

  #region Helper Methods

        /// <summary>
        /// Voegt een connector met een bepaalde aangesloten naar het Part. Als de connector al voorkomt in het Part wordt de instantie teruggegeven
        /// </summary>
        /// <param name="port">Aan te sluiten poort.</param>
        private Connector AddConnector2Part(int port) {
            // Returns the connector already on this port when there is one.
            Connector conn = Part.GetConnector(port);
            
            if (conn == null) {
                conn = new Connector();
                conn.Port = port;

                // An empty list needs no position search.
                if (Part.Connectors.Count == 0)
                {
                    Part.AddConnector(conn);
                }
                else
                {
                    // Inserts before the first connector with a higher port, so a port-ordered
                    // list stays ordered: with ports 1, 3 and 4 a new port 2 gets index 1, giving
                    // 1, 2, 3, 4, and a new port 5 gets index 3 and is appended.
                    int index = 0;
                    foreach (Connector c in Part.Connectors)
                    {

                        if (c.Port > port)
                            break;

                        index++;
                    }

                    Part.InsertConnector(index, conn);
                }
            }

            // Every returned connector has a ContraMethod, whether it was found or newly made; the
            // long-key connector writer relies on this.
            if (conn.ContraMethod == null)
                conn.ContraMethod = new ConnectionMethod();

            return conn;
        }

        #endregion

    }

}
