/*
 * Holds page-layout settings and saves them through ISerializable. An instance is built with the
 * parameterless constructor and filled through its properties and AddViewSettings. GetObjectData
 * then writes one key per property plus one key for the view-settings collection. Reading happens
 * in the protected constructor, which looks keys up by name, so write order does not matter. That
 * constructor also uses info.MemberCount to decide which later keys exist. GetViewsettings returns
 * the same collection that AddViewSettings appends to and that GetObjectData saves, so edits made
 * through either route are in the next save.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.ObjectModel;
using System.Security.Permissions;

namespace RalneFen.Definitions
{
    /// <summary>
    /// Serializable template for placing views and dimensions on sheets. Older saved streams carry
    /// fewer members, and the deserializing constructor fills the later fields only when the member
    /// count is high enough.
    /// </summary>
    [Serializable]
    public class LayoutTemplate : ISerializable
    {
        /// <summary>
        /// Read without any check when loading, so every saved stream must carry this key.
        /// </summary>
        public string LayoutName{get;set;}

        public double ViewToDimension { get; set; }

        public double DimensionToDimension { get; set; }

        /// <summary>
        /// Loaded only when the stream holds more than 23 members. Otherwise it stays null.
        /// </summary>
        public string ViewPrefix{ get; set; }

        /// <summary>
        /// Viewname1 and Viewname2 are loaded together, only when the stream holds more than 19
        /// members.
        /// </summary>
        public string Viewname1 { get; set; }

        public string Viewname2 { get; set; }

        public string PrefixSheetnumber { get; set; }

        public string FirstSheetnumber { get; set; }

        public string PrefixSheetname { get; set; }

        public string Sheetname1 { get; set; }

        public string Sheetname2 { get; set; }

        public double SheetmarginTop { get; set; }

        public double SheetmarginLeft { get; set; }

        /// <summary>
        /// Each of the four rows has a top margin, a left margin and a centered flag. All twelve
        /// are loaded as one block when the count exceeds 21.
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
        /// Loaded only when the member count exceeds 24. Otherwise it stays false.
        /// </summary>
        public bool NoSheets { get; set; }

        public bool AutomaticTitleblock { get; set; }

        public bool CreateTags { get; set; }

        public int TitleblockId { get; set; }

        /// <summary>
        /// Unlike the other later members, this one is loaded by checking for its key name, not by
        /// the member count.
        /// </summary>
        public int ViewPhase { get; set; }

       /// <summary>
       /// Exposed only through GetViewsettings. It is filled by AddViewSettings and is also saved
       /// and restored with the template.
       /// </summary>
       private Collection<ViewSettings> _Viewsettings;


         

        /// <summary>
        /// Strings start as null, numbers as zero and flags as false. The view-settings collection
        /// starts empty, so AddViewSettings can add to it straight away.
        /// </summary>
        public LayoutTemplate()
        {
            // Each assignment repeats the type default. The collection below is the only value
            // this constructor provides that a field would not have by itself.
            this.LayoutName = null;
            this.ViewToDimension = 0;
            this.DimensionToDimension = 0;
            this.PrefixSheetnumber = null;
            this.PrefixSheetname = null;
            this.ViewPrefix = null;
            this.Viewname1 = null;
            this.Viewname2 = null;
            this.Sheetname1 = null;
            this.Sheetname2 = null;
            this.SheetmarginTop = 0;
            this.SheetmarginLeft = 0;
            this.RowmarginTop1 = 0;
            this.RowmarginLeft1 = 0;
            this.RowCentered1 = false;
            this.RowmarginTop2 = 0;
            this.RowmarginLeft2 = 0;
            this.RowCentered2 = false;
            this.RowmarginTop3 = 0;
            this.RowmarginLeft3 = 0;
            this.RowCentered3 = false;
            this.RowmarginTop4 = 0;
            this.RowmarginLeft4 = 0;
            this.RowCentered4 = false;
            this.ViewOffsetHorizontal = 0;
            this.ViewOffsetVertical = 0;
            this.TitleblockWidth = 0;
            this.TitleblockHeight = 0;
            this.SectionWidth = 0;
            this.MultipleElements = false;
            this.NoSheets = false;
            this.AutomaticTitleblock = false;
            this.CreateTags = false;
            this.TitleblockId = 0;
            this.ViewPhase = 0;

            this._Viewsettings = new Collection<ViewSettings>();


        }

        /// <summary>
        /// This reads the always-present members first. It then reads the later ones only when
        /// info.MemberCount, or for ViewPhase the key itself, shows the stream holds them. Any field that is skipped keeps its type
        /// default, because the parameterless constructor is not run.
        /// </summary>
        protected LayoutTemplate(SerializationInfo info, StreamingContext context)
        {
            // With no info, every field keeps its type default, including a null view-settings
            // collection.
            if (info == null)
                return;
            // These seventeen, plus CreateTags and Viewsettings below, are read without checks.
            // GetValue throws SerializationException when a key is absent, so a loadable stream
            // needs all nineteen.
            this.LayoutName = (string)info.GetValue("LayoutName", typeof(string));
            this.ViewToDimension = (double)info.GetValue("ViewToDimension", typeof(double));
            this.DimensionToDimension = (double)info.GetValue("DimensionToDimension", typeof(double));
            this.PrefixSheetnumber = (string)info.GetValue("PrefixSheetnumber", typeof(string));
            this.PrefixSheetname = (string)info.GetValue("PrefixSheetname", typeof(string));
            this.Sheetname1 = (string)info.GetValue("Sheetname1", typeof(string));
            this.Sheetname2 = (string)info.GetValue("Sheetname2", typeof(string));
            this.SheetmarginTop = (double)info.GetValue("SheetmarginTop", typeof(double));
            this.SheetmarginLeft = (double)info.GetValue("SheetmarginLeft", typeof(double));
            this.ViewOffsetHorizontal = (double)info.GetValue("ViewOffsetHorizontal", typeof(double));
            this.ViewOffsetVertical = (double)info.GetValue("ViewOffsetVertical", typeof(double));
            this.TitleblockWidth = (double)info.GetValue("TitleblockWidth", typeof(double));
            this.TitleblockHeight = (double)info.GetValue("TitleblockHeight", typeof(double));
            this.SectionWidth = (double)info.GetValue("SectionWidth", typeof(double));
            this.MultipleElements = (bool)info.GetValue("MultipleElements", typeof(bool));
            this.AutomaticTitleblock = (bool)info.GetValue("AutomaticTitleblock", typeof(bool));
            this.TitleblockId = (int)info.GetValue("TitleblockId", typeof(int));

            // GetBoolean converts the stored value through the formatter's converter instead of
            // casting the boxed object. A stored bool gives the same result either way.
            this.CreateTags = info.GetBoolean("CreateTags");
            // This replaces the collection with the stored one. A later AddViewSettings therefore
            // appends to what was saved.
            this._Viewsettings = (Collection<ViewSettings>)info.GetValue("Viewsettings", typeof(Collection<ViewSettings>));
            // GetObjectData writes 36 members, so a current stream passes every one of these count
            // checks.
            if (info.MemberCount > 24)
                this.NoSheets = (bool)info.GetValue("NoSheets", typeof(bool));

            // The count checks are independent, not nested. For example, a stream of 22 members
            // passes the checks for more than 21 and more than 19, so the row margins and view
            // names load. It fails the checks for more than 23 and more than 24, so ViewPrefix and
            // NoSheets stay at their defaults.
            if (info.MemberCount > 23)
                this.ViewPrefix = (string)info.GetValue("ViewPrefix", typeof(string));

            // The name lookup scans every entry. Its result does not depend on how many members
            // the stream has.
            if (HasMember(info, "ViewPhase"))
                this.ViewPhase = (int)info.GetValue("ViewPhase", typeof(int));
            // The count only decides whether to try this block. If the count passes but one of
            // these keys is missing, GetValue throws for that key.
            if (info.MemberCount > 21)
            {

                this.RowmarginTop1 = (double)info.GetValue("RowmarginTop1", typeof(double));
                this.RowmarginTop2 = (double)info.GetValue("RowmarginTop2", typeof(double));
                this.RowmarginTop3 = (double)info.GetValue("RowmarginTop3", typeof(double));
                this.RowmarginTop4 = (double)info.GetValue("RowmarginTop4", typeof(double));
                this.RowmarginLeft1 = (double)info.GetValue("RowmarginLeft1", typeof(double));
                this.RowmarginLeft2 = (double)info.GetValue("RowmarginLeft2", typeof(double));
                this.RowmarginLeft3 = (double)info.GetValue("RowmarginLeft3", typeof(double));
                this.RowmarginLeft4 = (double)info.GetValue("RowmarginLeft4", typeof(double));
                this.RowCentered1 = (bool)info.GetValue("RowCentered1", typeof(bool));
                this.RowCentered2 = (bool)info.GetValue("RowCentered2", typeof(bool));
                this.RowCentered3 = (bool)info.GetValue("RowCentered3", typeof(bool));
                this.RowCentered4 = (bool)info.GetValue("RowCentered4", typeof(bool));
            }
            // The lowest threshold. A stream of exactly the nineteen unconditional members fails
            // it and leaves both view names null.
            if (info.MemberCount > 19)
            {
                this.Viewname1= (string)info.GetValue("Viewname1", typeof(string));
                this.Viewname2= (string)info.GetValue("Viewname2", typeof(string));
            }
        }

        /// <summary>
        /// Does a linear pass over the stored entries with an ordinal, case-sensitive comparison. A
        /// key that differs only in case is reported as absent.
        /// </summary>
        private static bool HasMember(SerializationInfo info, string name)
        {
            // SerializationInfo enumerates its entries in the order they were added. The loop
            // stops at the first match.
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A null argument is ignored. Items are appended in order and duplicates are kept. The
        /// argument collection itself is not stored.
        /// </summary>
        public void AddViewSettings(Collection<ViewSettings> viewSettings)
        {
            if (viewSettings == null)
                return;
            foreach (ViewSettings viewSetting in viewSettings)
            {
                this._Viewsettings.Add(viewSetting);
            }

        }

        /// <summary>
        /// This returns the live collection, so callers can change the template's settings
        /// directly.
        /// </summary>
        public Collection<ViewSettings> GetViewsettings
        {
            get
            {
                return this._Viewsettings;
            }
        }
        
        #region ISerializable Members

        /// <summary>
        /// Every key written here must match the name read in the deserializing constructor.
        /// Renaming a key breaks reading of streams already saved.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info writes nothing and does not throw.
            if (info == null)
                return;
            // Write order carries no meaning, because the reader looks each key up by name. Only
            // the key names and the total count affect loading.
            info.AddValue("LayoutName", this.LayoutName);
            info.AddValue("ViewToDimension", this.ViewToDimension);
            info.AddValue("DimensionToDimension", this.DimensionToDimension);
            info.AddValue("PrefixSheetnumber", this.PrefixSheetnumber);
            info.AddValue("PrefixSheetname", this.PrefixSheetname);
            info.AddValue("Sheetname1", this.Sheetname1);
            info.AddValue("Sheetname2", this.Sheetname2);
            info.AddValue("ViewPrefix", this.ViewPrefix);
            info.AddValue("Viewname1", this.Viewname1);
            info.AddValue("Viewname2", this.Viewname2);
            info.AddValue("SheetmarginTop", this.SheetmarginTop);
            info.AddValue("SheetmarginLeft", this.SheetmarginLeft);
            info.AddValue("ViewOffsetHorizontal", this.ViewOffsetHorizontal);
            info.AddValue("ViewOffsetVertical", this.ViewOffsetVertical);
            info.AddValue("TitleblockWidth", this.TitleblockWidth);
            info.AddValue("TitleblockHeight", this.TitleblockHeight);
            info.AddValue("SectionWidth", this.SectionWidth);
            info.AddValue("MultipleElements", this.MultipleElements);
            info.AddValue("NoSheets", this.NoSheets);
            info.AddValue("AutomaticTitleblock", this.AutomaticTitleblock);
            info.AddValue("TitleblockId", this.TitleblockId);
            info.AddValue("CreateTags", this.CreateTags);
            // The collection is stored as one value. The formatter serializes each item with it,
            // so every ViewSettings it holds must be serializable for the save to succeed.
            info.AddValue("Viewsettings", this._Viewsettings);
            info.AddValue("RowmarginTop1", this.RowmarginTop1);
            info.AddValue("RowmarginTop2", this.RowmarginTop2);
            info.AddValue("RowmarginTop3", this.RowmarginTop3);
            info.AddValue("RowmarginTop4", this.RowmarginTop4);
            info.AddValue("RowmarginLeft1", this.RowmarginLeft1);
            info.AddValue("RowmarginLeft2", this.RowmarginLeft2);
            info.AddValue("RowmarginLeft3", this.RowmarginLeft3);
            info.AddValue("RowmarginLeft4", this.RowmarginLeft4);
            info.AddValue("RowCentered1", this.RowCentered1);
            info.AddValue("RowCentered2", this.RowCentered2);
            info.AddValue("RowCentered3", this.RowCentered3);
            info.AddValue("RowCentered4", this.RowCentered4);
            // If an override in a derived class adds keys of its own, MemberCount rises. The count
            // checks in the deserializing constructor would then read that total.
            info.AddValue("ViewPhase", this.ViewPhase);
        }

        #endregion
    }

}
