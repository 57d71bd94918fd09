/*
 * ApplicationCode is a serializable record that pairs a short code with a description. Its static
 * properties each build a new instance with a fixed code, taking the description from the catalog
 * Resource class. ApplicationCodeCollection indexes these records by Code, so a code string finds
 * its record directly. The collection can also fill a WinForms ComboBox with itself and preselect
 * one code.
 */
using System;
using System.Data.Common;
using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;
using System.Data.SqlClient;
using System.Windows.Forms;

using Obsatia.Technics.Exceptions;

using SmartAssembly.Attributes;


namespace Obsatia.Technics.Catalog.Preferences
{
	[DoNotPruneType]
	[Serializable()]
	public class ApplicationCode
	{
		#region instancevariables
		private int m_id;
		/// <summary>
		/// Code and Description start as empty strings, so a new instance displays as "" rather
		/// than null. The setters still accept null.
		/// </summary>
		private string m_code = "";
		private string m_description = "";

		#endregion

		#region Constructors

		public ApplicationCode(){}

		#endregion

		#region properties

		public int Id
		{
			get{ return m_id; }
			set{ m_id = value; }
		}

		public string Code
		{
			get{ return m_code; }
			set{ m_code = value; }
		}
		/// <summary>
		/// Returns the code, or "" when Code was set to null. This keeps display and string
		/// concatenation from seeing null.
		/// </summary>
		public override string ToString() 
		{
			if(m_code == null)
			{
				return "";
			}
			else
			{
				return m_code;
			}
		}

		public string Description
		{
			get{ return m_description; }
			set{ m_description = value; }
		}
		/// <summary>
		/// Each of these static properties builds a new instance on every read, so a caller can
		/// change the result without affecting other callers. Id stays 0 and only Code and
		/// Description are filled in.
		/// </summary>
		public static ApplicationCode Appendage {
            get {
                return new ApplicationCode() {
                                                 Code = "APD", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Accessory 
                                             };
			}
		}
		public static ApplicationCode Apparaat {
            get {
                return new ApplicationCode() {
                                                 Code = "APP", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Device 
                                             };
			}
		}
		public static ApplicationCode Armatuur {
            get {
                return new ApplicationCode() {
                                                 Code = "ARM", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Fixture 
                                             };
			}
		}
		public static ApplicationCode Attribuut{
            get {
                return new ApplicationCode() {
                                                 Code = "ATT", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Attribute 
                                             };
			}
		}
		public static ApplicationCode Rooster {
            get {
                return new ApplicationCode() {
                                                 Code = "ORN", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Diffuser 
                                             };
			}
		}
		public static ApplicationCode Center {
            get {
                return new ApplicationCode() {
                                                 Code = "HART", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Center 
                                             };
			}
		}

		public static ApplicationCode Hidden {
            get {
                return new ApplicationCode() {
                                                 Code = "HIDE", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Hidden 
                                             };
			}
		}
		public static ApplicationCode Support {
            get {
                return new ApplicationCode() {
                                                 Code = "HULP", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Support 
                                             };
			}
		}
		public static ApplicationCode Support2 {
            get {
                return new ApplicationCode() {
                                                 Code = "HLP2", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Support2 
                                             };
			}
		}
		public static ApplicationCode Symbolic {
            get {
                return new ApplicationCode() {
                                                 Code = "SYM", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Symbolic 
                                             };
			}
		}
		public static ApplicationCode Mask {
            get {
                return new ApplicationCode() {
                                                 Code = "MASK", 
                                                 Description = global::Obsatia.Technics.Catalog.Resource.Mask 
                                             };
			}
		}
		#endregion
		/// <summary>
		/// MemberwiseClone copies the int and the two string references. Strings are immutable, so
		/// the copy can be edited without touching the source.
		/// </summary>
		public ApplicationCode CloneValues()
		{
			return this.MemberwiseClone() as ApplicationCode;
		}
	}
	//***************************************************************************
	public class ApplicationCodeCollection : System.Collections.ObjectModel.KeyedCollection<string, ApplicationCode>  
	{
        /// <summary>
        /// The collection is indexed by Code, so this[code] and Contains(code) look up by that
        /// string. A second item with the same Code makes Add throw ArgumentException. Changing an
        /// item's Code after it has been added does not re-key it.
        /// </summary>
        protected override string GetKeyForItem(ApplicationCode item)
		{
			return item.Code;                //return the key for the item
		}

		/// <summary>
		/// Binds the whole collection to the combo, with Code as the value and Description as the
		/// display text. ValueMember and DisplayMember are set before DataSource so the binding
		/// uses them from the start. A null, empty or unknown cSelected leaves the combo's default
		/// selection. Any exception is swallowed, so a failure can leave the combo partly
		/// configured and gives the caller no signal.
		/// </summary>
		public void Collection2Combo(ComboBox cmbBox, string cSelected)
		{
			
			try
			{
				cmbBox.ValueMember="Code";
				cmbBox.DisplayMember="Description";
				cmbBox.DataSource=this;
				if(cSelected != null && cSelected.Length > 0 && this.Contains(cSelected))
				{
					// The record is found by key first and then its position in the combo's items.
					// This works because the combo's items are the same objects as the
					// collection's.
					cmbBox.SelectedIndex=cmbBox.Items.IndexOf(this[cSelected]);
				}
			}
			catch
			{}
			
		}
	}
}
