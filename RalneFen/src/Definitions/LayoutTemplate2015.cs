/*
 * Stores the settings of a layout template: names and prefixes for views and sheets, margins and
 * offsets, four sets of row settings, flags, several selection strings and a list of
 * ViewSettings2015 entries. A template comes from the public constructor with its defaults, from
 * LoadFromFile through XmlSerializer, or from a binary stream through the protected constructor.
 * That constructor reads keys by name and gates newer keys on the stream's member count.
 * GetObjectData writes 46 keys, so a stream it produces passes every gate. Equals compares member
 * by member and then the view settings in order.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Collections.ObjectModel;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Definition of a layout template
    /// </summary>
    [Serializable()]
    public class LayoutTemplate2015 : ISerializable
    {
        /// <summary>
        /// Description of the template used
        /// </summary>
        public string LayoutName { get; set; }

        /// <summary>
        /// Distance in the model from middle of drawing to middle of drawing
        /// </summary>
        public double ViewToDimension { get; set; }

        /// <summary>
        /// Distance in the model from last dimension of the first row of drawings to the first dimensionsetting of the second row
        /// </summary>
        public double DimensionToDimension { get; set; }

        /// <summary>
        /// Written and compared like the other names, but read back by the protected constructor
        /// only from streams holding more than 23 members.
        /// </summary>
        public string ViewPrefix { get; set; }

        public string Viewname1 { get; set; }
        
        public string Viewname2 { get; set; }

        public string PrefixSheetnumber { get; set; }

        public string FirstSheetnumber { get; set; }
        
        public string PrefixSheetname { get; set; }

        public string Sheetname1 { get; set; }

        public string Sheetname2 { get; set; }

        /// <summary>
        /// Used to position the sheets. Distance from top.
        /// </summary>
        public double SheetmarginTop { get; set; }

        /// <summary>
        /// Used to position the sheets. Distance from left.
        /// </summary>
        public double SheetmarginLeft { get; set; }
        
        /// <summary>
        /// The trailing digit ties a top margin, a left margin and a centered flag into one of four
        /// sets. All twelve values are written, read back and compared together.
        /// </summary>
        public double RowmarginTop1 { get; set; }
        public double RowmarginLeft1 { get; set; }
        public bool RowCentered1 { get; set; }
        
        public double RowmarginTop2 { get; set; }
        public double RowmarginLeft2 { get; set; }
        public bool RowCentered2 { get; set; }
        
        public double RowmarginTop3 { get; set; }
        public double RowmarginLeft3 { get; set; }
        public bool RowCentered3 { get; set; }
        public double RowmarginTop4 { get; set; }
        public double RowmarginLeft4 { get; set; }
        public bool RowCentered4 { get; set; }
        
        public double ViewOffsetHorizontal { get; set; }
        
        public double ViewOffsetVertical { get; set; }
        
        public double TitleblockWidth { get; set; }
        
        public double TitleblockHeight { get; set; }

        public double SectionWidth { get; set; }

        public bool MultipleElements { get; set; }

        /// <summary>
        /// The only flag the public constructor sets to true. Streams with 24 or fewer members
        /// leave it false instead.
        /// </summary>
        public bool NoSheets { get; set; }
        
        public bool AutomaticTitleblock { get; set; }
        
        public bool CreateTags { get; set; }

        public int TitleblockId { get; set; }
        
        /// <summary>
        /// Read back only from streams with more than 22 members; older streams leave it 0, the
        /// same as the public constructor's value.
        /// </summary>
        public int ViewPhase { get; set; }
        
        /// <summary>
        /// SelectedFilter and SelectedFilterItems are not among the keys GetObjectData writes and
        /// are not checked by Equals. Neither one survives the binary round trip or affects
        /// equality.
        /// </summary>
        public string SelectedFilter { get; set; }

        public string SelectedFilterItems { get; set; }

        /// <summary>
        /// Saved in format:  ",AR,ST,etc,"
        /// </summary>
        public string SelectedSubDisciplines { get; set; }
        
        public bool HasUserChosenSimpleFlow { get; set; }

        /// <summary>
        /// Saved in format: ",Structure,Masses,etc,"
        /// </summary>
        public string ViewTemplatesSelection { get; set; }
        
        /// <summary>
        /// Both prototypes start as getDefaultNamingProtoType's value. A stream with 39 or fewer
        /// members leaves ViewNamePrototype null, and one with 42 or fewer leaves
        /// SheetNamePrototype null.
        /// </summary>
        public string ViewNamePrototype { get; set; }
        
        public string SheetNamePrototype { get; set; }
        
        /// <summary>
        /// LastPageSelection, SheetsLayout, SchedulesData, FilterParameter and LegendsData are
        /// opaque strings here: this class only stores, copies and compares them. SheetsLayout also
        /// feeds GetHashCode.
        /// </summary>
        public string LastPageSelection { get; set; }
        
        public string SheetsLayout { get; set; }
        
        public string SchedulesData { get; set; }

        public string FilterParameter { get; set; }
        
        public string LegendsData { get; set; }

        /// <summary>
        /// The public constructor creates it empty, and the protected constructor replaces it with
        /// the stream's own list. ViewSettings returns this live list, so callers can add to it
        /// directly as well as through AddViewSettings.
        /// </summary>
        private Collection<ViewSettings2015> _viewSettings;

        public Collection<ViewSettings2015> ViewSettings { get { return _viewSettings; } }

        /// <summary>
        /// Strings used as names or prefixes start null, while the selection and data strings start
        /// empty. Equals treats null and empty as different, so a fresh template and one read from
        /// an older stream can differ even though nobody changed them.
        /// </summary>
        public LayoutTemplate2015()
        {
            LayoutName = null;
            ViewToDimension = 0;
            DimensionToDimension = 0;
            PrefixSheetnumber = null;
            PrefixSheetname = null;
            ViewPrefix = null;
            Viewname1 = null;
            Viewname2 = null;
            Sheetname1 = null;
            Sheetname2 = null;
            SheetmarginTop = 0;
            SheetmarginLeft = 0;

            RowmarginTop1 = 0;
            RowmarginLeft1 = 0;
            RowCentered1 = false;
            RowmarginTop2 = 0;
            RowmarginLeft2 = 0;
            RowCentered2 = false;
            RowmarginTop3 = 0;
            RowmarginLeft3 = 0;
            RowCentered3 = false;
            RowmarginTop4 = 0;
            RowmarginLeft4 = 0;
            RowCentered4 = false;
            
            ViewOffsetHorizontal = 0;
            ViewOffsetVertical = 0;
            TitleblockWidth = 0;
            TitleblockHeight = 0;
            SectionWidth = 0;
            MultipleElements = false;
            NoSheets = true;
            AutomaticTitleblock = false;
            CreateTags = false;
            TitleblockId = 0;

            ViewPhase = 0;
            SelectedSubDisciplines = "";
            HasUserChosenSimpleFlow = false;
            ViewTemplatesSelection = "";
            ViewNamePrototype = getDefaultNamingProtoType();
            SheetNamePrototype = getDefaultNamingProtoType();
            LastPageSelection = "";
            SheetsLayout = "";
            SchedulesData = "";
            _viewSettings = new Collection<ViewSettings2015>();
            FilterParameter = "";
            LegendsData = "";
        }

        /// <summary>
        /// Fixed default for both naming prototypes, returned on each call and used only by the
        /// public constructor within this class.
        /// </summary>
        public static string getDefaultNamingProtoType() {
            return "Project Name";
        }

        #region ISerializable Members

        /// <summary>
        /// Deserialization does not run the public constructor, so any member not read here keeps
        /// its type default (null, 0 or false) rather than the constructor defaults. Example: a
        /// stream with 40 members reads ViewNamePrototype and the row block. It does not read
        /// LastPageSelection (needs 41), which stays null, nor SheetNamePrototype (needs 43).
        /// </summary>
        protected LayoutTemplate2015(SerializationInfo info, StreamingContext context)
        {
            // With no info every member stays at its default, including _viewSettings, so the list
            // is null rather than empty.
            if (info == null)
                return;

            // These 19 keys are read with no gate, so every stream must contain them; GetValue
            // throws a SerializationException when a key is absent. Keys are looked up by name, so
            // the order of reads here need not match GetObjectData.
            LayoutName = (string)info.GetValue("LayoutName", typeof(string));
            ViewToDimension = (double)info.GetValue("ViewToDimension", typeof(double));
            DimensionToDimension = (double)info.GetValue("DimensionToDimension", typeof(double));
            PrefixSheetnumber = (string)info.GetValue("PrefixSheetnumber", typeof(string));
            PrefixSheetname = (string)info.GetValue("PrefixSheetname", typeof(string));
            Sheetname1 = (string)info.GetValue("Sheetname1", typeof(string));
            Sheetname2 = (string)info.GetValue("Sheetname2", typeof(string));
            SheetmarginTop = (double)info.GetValue("SheetmarginTop", typeof(double));
            SheetmarginLeft = (double)info.GetValue("SheetmarginLeft", typeof(double));
            ViewOffsetHorizontal = (double)info.GetValue("ViewOffsetHorizontal", typeof(double));
            ViewOffsetVertical = (double)info.GetValue("ViewOffsetVertical", typeof(double));
            TitleblockWidth = (double)info.GetValue("TitleblockWidth", typeof(double));
            TitleblockHeight = (double)info.GetValue("TitleblockHeight", typeof(double));
            SectionWidth = (double)info.GetValue("SectionWidth", typeof(double));
            MultipleElements = (bool)info.GetValue("MultipleElements", typeof(bool));
            AutomaticTitleblock = (bool)info.GetValue("AutomaticTitleblock", typeof(bool));
            TitleblockId = (int)info.GetValue("TitleblockId", typeof(int));
            // GetBoolean converts the stored value to bool, which for a stored bool gives the same
            // result as the casts used for the other flags.
            CreateTags = info.GetBoolean("CreateTags");
            // The key is spelled Viewsettings, not ViewSettings, and must match the spelling in
            // GetObjectData exactly.
            _viewSettings = (Collection<ViewSettings2015>)info.GetValue("Viewsettings", typeof(Collection<ViewSettings2015>));
            // Each optional key is read only when the stream's total member count exceeds its
            // threshold, so a stream that passes a threshold must hold that key. Gates go by
            // count, not by which keys exist. Adding a key means an AddValue in GetObjectData plus
            // a gate here above the current highest, 45. Example: a stream with 24 members reads
            // ViewPhase, ViewPrefix and both view names, but not NoSheets, which stays false.
            if (info.MemberCount > 45)
                LegendsData = (string)info.GetValue("LegendsData", typeof(string));
            if (info.MemberCount > 44)
                FilterParameter = (string)info.GetValue("FilterParameter", typeof(string));
            if (info.MemberCount > 43)
                SchedulesData = (string)info.GetValue("SchedulesData", typeof(string));
            if (info.MemberCount > 42)
                SheetNamePrototype = (string)info.GetValue("SheetNamePrototype", typeof(string));
            if (info.MemberCount > 41)
                SheetsLayout = (string)info.GetValue("SheetsLayout", typeof(string));
            if (info.MemberCount > 40)
                LastPageSelection = (string)info.GetValue("LastPageSelection", typeof(string));
            if (info.MemberCount > 39)
                ViewNamePrototype = (string)info.GetValue("ViewNamePrototype", typeof(string));
            if (info.MemberCount > 27)
                ViewTemplatesSelection = (string)info.GetValue("ViewTemplatesSelection", typeof(string));
            if (info.MemberCount > 26)
                HasUserChosenSimpleFlow = (bool)info.GetValue("HasUserChosenSimpleFlow", typeof(bool));
            if (info.MemberCount > 25)
                SelectedSubDisciplines = (string)info.GetValue("SelectedSubDisciplines", typeof(string));
            if (info.MemberCount > 24)
                NoSheets = (bool)info.GetValue("NoSheets", typeof(bool));
            if (info.MemberCount > 23)
                ViewPrefix = (string)info.GetValue("ViewPrefix", typeof(string));
            if (info.MemberCount > 22)
                ViewPhase = (int)info.GetValue("ViewPhase", typeof(int));
            // Stores with more than 39 members hold all twelve row settings together.
            if (info.MemberCount > 39)
            {
                RowmarginTop1 = (double)info.GetValue("RowmarginTop1", typeof(double));
                RowmarginTop2 = (double)info.GetValue("RowmarginTop2", typeof(double));
                RowmarginTop3 = (double)info.GetValue("RowmarginTop3", typeof(double));
                RowmarginTop4 = (double)info.GetValue("RowmarginTop4", typeof(double));

                RowmarginLeft1 = (double)info.GetValue("RowmarginLeft1", typeof(double));
                RowmarginLeft2 = (double)info.GetValue("RowmarginLeft2", typeof(double));
                RowmarginLeft3 = (double)info.GetValue("RowmarginLeft3", typeof(double));
                RowmarginLeft4 = (double)info.GetValue("RowmarginLeft4", typeof(double));

                RowCentered1 = (bool)info.GetValue("RowCentered1", typeof(bool));
                RowCentered2 = (bool)info.GetValue("RowCentered2", typeof(bool));
                RowCentered3 = (bool)info.GetValue("RowCentered3", typeof(bool));
                RowCentered4 = (bool)info.GetValue("RowCentered4", typeof(bool));
            }
            // Read last but gated lowest: any stream with 20 or more members supplies both view
            // names.
            if (info.MemberCount > 19)
            {
                Viewname1 = (string)info.GetValue("Viewname1", typeof (string));
                Viewname2 = (string)info.GetValue("Viewname2", typeof(string));
            }
        }

        /// <summary>
        /// XmlSerializer does not use ISerializable or the member-count gates. It builds the object
        /// with the public constructor and then sets the public read/write properties found in the
        /// file, so absent elements keep constructor defaults such as NoSheets true. For the
        /// get-only ViewSettings it adds items to the list the constructor created.
        /// </summary>
        public static LayoutTemplate2015 LoadFromFile(string templatePath)
        {
            XmlSerializer x = new XmlSerializer(typeof(LayoutTemplate2015));
            // Opening with FileShare.ReadWrite lets the file be read even while another handle has
            // it open for writing. FileMode.Open throws if the path does not exist, and the using
            // block closes the stream whether Deserialize returns or throws.
            using (FileStream fs = new FileStream(templatePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                return (LayoutTemplate2015)x.Deserialize(fs);
            }
        }

        /// <summary>
        /// Appends each entry in order to the existing list and keeps duplicates; a null argument
        /// adds nothing. Equals compares the lists position by position, so the order of calls
        /// affects equality.
        /// </summary>
        public void AddViewSettings(Collection<ViewSettings2015> viewSettings)
        {
            if (viewSettings == null)
                return;

            foreach (ViewSettings2015 settings in viewSettings)
            {
                _viewSettings.Add(settings);
            }
        }

        /// <summary>
        /// Writes 46 keys: the 19 that the protected constructor always reads plus every gated one.
        /// The count therefore exceeds the highest gate of 45, and a stream written here reads back
        /// fully.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                return;

            info.AddValue("LayoutName", LayoutName);
            info.AddValue("ViewToDimension", ViewToDimension);
            info.AddValue("DimensionToDimension", DimensionToDimension);
            info.AddValue("PrefixSheetnumber", PrefixSheetnumber);
            info.AddValue("PrefixSheetname", PrefixSheetname);
            info.AddValue("Sheetname1", Sheetname1);
            info.AddValue("Sheetname2", Sheetname2);
            info.AddValue("ViewPrefix", ViewPrefix);
            info.AddValue("Viewname1", Viewname1);
            info.AddValue("Viewname2", Viewname2);
            info.AddValue("SheetmarginTop", SheetmarginTop);
            info.AddValue("SheetmarginLeft", SheetmarginLeft);
            info.AddValue("ViewOffsetHorizontal", ViewOffsetHorizontal);
            info.AddValue("ViewOffsetVertical", ViewOffsetVertical);
            info.AddValue("TitleblockWidth", TitleblockWidth);
            info.AddValue("TitleblockHeight", TitleblockHeight);
            info.AddValue("SectionWidth", SectionWidth);
            info.AddValue("MultipleElements", MultipleElements);
            info.AddValue("NoSheets", NoSheets);
            info.AddValue("AutomaticTitleblock", AutomaticTitleblock);
            info.AddValue("TitleblockId", TitleblockId);
            info.AddValue("CreateTags", CreateTags);
            info.AddValue("Viewsettings", _viewSettings);
            info.AddValue("RowmarginTop1", RowmarginTop1);
            info.AddValue("RowmarginTop2", RowmarginTop2);
            info.AddValue("RowmarginTop3", RowmarginTop3);
            info.AddValue("RowmarginTop4", RowmarginTop4);

            info.AddValue("RowmarginLeft1", RowmarginLeft1);
            info.AddValue("RowmarginLeft2", RowmarginLeft2);
            info.AddValue("RowmarginLeft3", RowmarginLeft3);
            info.AddValue("RowmarginLeft4", RowmarginLeft4);

            info.AddValue("RowCentered1", RowCentered1);
            info.AddValue("RowCentered2", RowCentered2);
            info.AddValue("RowCentered3", RowCentered3);
            info.AddValue("RowCentered4", RowCentered4);
            info.AddValue("ViewPhase", ViewPhase);
            info.AddValue("SelectedSubDisciplines", SelectedSubDisciplines);
            info.AddValue("HasUserChosenSimpleFlow", HasUserChosenSimpleFlow);
            info.AddValue("ViewTemplatesSelection", ViewTemplatesSelection);
            info.AddValue("ViewNamePrototype", ViewNamePrototype);
            info.AddValue("LastPageSelection", LastPageSelection);
            info.AddValue("SheetsLayout", SheetsLayout);
            info.AddValue("SheetNamePrototype", SheetNamePrototype);
            info.AddValue("SchedulesData", SchedulesData);
            info.AddValue("FilterParameter", FilterParameter);
            // LegendsData sits behind the highest gate (more than 45), so it is read back only
            // from a stream holding all 46 keys.
            info.AddValue("LegendsData", LegendsData);
        }
        #endregion

        /// <summary>
        /// Checks the left side for null first, so a null template can be compared without a
        /// NullReferenceException. Two nulls are equal, null against a template is not, and
        /// otherwise Equals decides.
        /// </summary>
        public static bool operator ==(LayoutTemplate2015 @this, LayoutTemplate2015 that)
        {
            if (ReferenceEquals(@this, null))
            {
                if (ReferenceEquals(that, null))
                    return true;
                else
                    return false;
            }
            return @this.Equals(that);
        }

        public static bool operator !=(LayoutTemplate2015 @this, LayoutTemplate2015 that)
        {
            return !(@this == that);
        }

        /// <summary>
        /// Any object that is not a LayoutTemplate2015, including null, is unequal. Doubles are
        /// compared exactly and strings ordinally, with null and empty counted as different.
        /// </summary>
        public override bool Equals(object obj)
        {
            LayoutTemplate2015 that = obj as LayoutTemplate2015;
            if (ReferenceEquals(that, null))
            {
                return false;
            }
            if (this.LayoutName != that.LayoutName)
                return false;
            if (this.ViewToDimension != that.ViewToDimension)
                return false;
            if (this.DimensionToDimension != that.DimensionToDimension)
                return false;
            if (this.PrefixSheetnumber != that.PrefixSheetnumber)
                return false;
            if (this.PrefixSheetname != that.PrefixSheetname)
                return false;
            if (this.Sheetname1 != that.Sheetname1)
                return false;
            if (this.Sheetname2 != that.Sheetname2)
                return false;
            if (this.ViewPrefix != that.ViewPrefix)
                return false;
            if (this.Viewname1 != that.Viewname1)
                return false;
            if (this.Viewname2 != that.Viewname2)
                return false;
            if (this.SheetmarginTop != that.SheetmarginTop)
                return false;
            if (this.SheetmarginLeft != that.SheetmarginLeft)
                return false;
            if (this.ViewOffsetHorizontal != that.ViewOffsetHorizontal)
                return false;
            if (this.ViewOffsetVertical != that.ViewOffsetVertical)
                return false;
            if (this.TitleblockWidth != that.TitleblockWidth)
                return false;
            if (this.TitleblockHeight != that.TitleblockHeight)
                return false;
            if (this.SectionWidth != that.SectionWidth)
                return false;
            if (this.MultipleElements != that.MultipleElements)
                return false;
            if (this.NoSheets != that.NoSheets)
                return false;
            if (this.AutomaticTitleblock != that.AutomaticTitleblock)
                return false;
            if (this.TitleblockId != that.TitleblockId)
                return false;
            if (this.CreateTags != that.CreateTags)
                return false;
            if (this.RowmarginTop1 != that.RowmarginTop1)
                return false;
            if (this.RowmarginTop2 != that.RowmarginTop2)
                return false;
            if (this.RowmarginTop3 != that.RowmarginTop3)
                return false;
            if (this.RowmarginTop4 != that.RowmarginTop4)
                return false;
            if (this.RowmarginLeft1 != that.RowmarginLeft1)
                return false;
            if (this.RowmarginLeft2 != that.RowmarginLeft2)
                return false;
            if (this.RowmarginLeft3 != that.RowmarginLeft3)
                return false;
            if (this.RowmarginLeft4 != that.RowmarginLeft4)
                return false;
            if (this.RowCentered1 != that.RowCentered1)
                return false;
            if (this.RowCentered2 != that.RowCentered2)
                return false;
            if (this.RowCentered3 != that.RowCentered3)
                return false;
            if (this.RowCentered4 != that.RowCentered4)
                return false;
            if (this.ViewPhase != that.ViewPhase)
                return false;
            if (this.SelectedSubDisciplines != that.SelectedSubDisciplines)
                return false;
            if (this.HasUserChosenSimpleFlow != that.HasUserChosenSimpleFlow)
                return false;
            if (this.ViewTemplatesSelection != that.ViewTemplatesSelection)
                return false;
            if (this.ViewNamePrototype != that.ViewNamePrototype)
                return false;
            if (this.LastPageSelection != that.LastPageSelection)
                return false;
            if (this.SheetsLayout != that.SheetsLayout)
                return false;
            if (this.SheetNamePrototype != that.SheetNamePrototype)
                return false;
            if (this.SchedulesData != that.SchedulesData)
                return false;
            if (this.FilterParameter != that.FilterParameter)
                return false;
            if (this.LegendsData != that.LegendsData)
                return false;

            // The lists must match in length and then element by element at the same index, using
            // ViewSettings2015.Equals. The same entries in another order are unequal. Both lists
            // must be non-null here.
            if (this._viewSettings.Count != that._viewSettings.Count)
                return false;
            // i holds the count and h walks from 0 to i - 1. With two empty lists the loop is
            // skipped, and the templates are equal if all other members matched.
            for (int i = this._viewSettings.Count, h = 0; h < i; h++) {
                if (!this._viewSettings[h].Equals(that._viewSettings[h])) {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Combines only LayoutName and SheetsLayout, with null taken as empty. Equals requires
            // both to match, so equal templates always hash alike. Example: templates differing
            // only in ViewPhase are unequal yet share a hash.
            return (this.LayoutName ?? "").GetHashCode() ^ (this.SheetsLayout ?? "").GetHashCode();
        }
    }
}
