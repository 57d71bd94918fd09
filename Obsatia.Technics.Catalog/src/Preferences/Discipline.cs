/*
 * Discipline is a serializable code and description record with an id, an optional pipe definition
 * collection and the VakGebied it belongs to. CloneValues gives the copy its own pipe collection
 * and VakGebied when those are set. DisciplineCollection indexes disciplines by Code and can be
 * built from an array.
 */
using System;
using System.Data.Common;
using Obsatia.Technics.Catalog.Utilities;
using System.Runtime.Serialization.Formatters.Binary;
using SmartAssembly.Attributes;
using ICSharpCode.SharpZipLib.Zip;



using Obsatia.Technics.Data;
using Obsatia.Technics.Data.Cache;
using Obsatia.Technics.Data.Database;
using Obsatia.Technics.Data.Database.Query;

using Obsatia.Technics.Exceptions;
using System.Windows.Forms;

namespace Obsatia.Technics.Catalog.Preferences
{
    [DoNotPruneType]
    [DoNotObfuscateType]
	[Serializable()]
	public class Discipline
	{
		#region instance variables

		private string m_code = "";
		private string m_description = "";
		private int m_id;
		private PipeDefinitionCollection m_pipeCollection;
		private VakGebied m_vakGebied;

		#endregion

		#region Properties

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
		/// Returns the code, or "" when Code was set to null.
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
        public PipeDefinitionCollection PipeCollection
        {
            get { return m_pipeCollection; }
            set { m_pipeCollection = value; }
        }

		public VakGebied VakGebied
		{
			get{ return m_vakGebied; }
			set{ m_vakGebied = value; }
		}
		#endregion
		/// <summary>
		/// After the shallow copy, the copy gets its own PipeCollection and VakGebied whenever
		/// those are non-null. Null references stay null.
		/// </summary>
		public Discipline CloneValues()
		{
			Discipline newInstance = this.MemberwiseClone() as Discipline;
			if (m_pipeCollection != null)
			{
				newInstance.PipeCollection = m_pipeCollection.CloneValues();
			}
			if (m_vakGebied != null)
			{
				newInstance.VakGebied = m_vakGebied.CloneValues();
			}
			return newInstance;
		}
	}
	//***************************************************************************
	public class DisciplineCollection : System.Collections.ObjectModel.KeyedCollection<string, Discipline>  
	{
        public DisciplineCollection()
        {
        }
        /// <summary>
        /// A null array gives an empty collection. A repeated Code makes Add throw
        /// ArgumentException partway through, leaving the earlier items in place.
        /// </summary>
        public DisciplineCollection(Discipline[] array)
        {
            if (array == null)
            {
                return;
            }
            foreach (Discipline discipline in array)
            {
                this.Add(discipline);
            }
        }

        /// <summary>
        /// Disciplines are looked up by Code, the same value ToString shows.
        /// </summary>
        protected override string GetKeyForItem(Discipline item)
			{
				return item.Code;                //return the key for the item
			}
	}
}
