/*
 * MaterialRecipe is a coded recipe that holds a list of MaterialRecipeItem entries, indexed by
 * each item's DiameterUntil value. Add, Find, Has, GetItems and Count all pass straight through to
 * that list. CloneValues gives the copy its own item list and parent. MaterialRecipeCollection
 * indexes recipes by Code and copies each recipe when it is cloned.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

using SmartAssembly.Attributes;

using Obsatia.Technics.Exceptions;

namespace Obsatia.Technics.Catalog.Preferences
{
	[Serializable()]
	[DoNotPruneType]
	[DoNotObfuscateType]
	public class MaterialRecipe
	{
		#region instance variables
		private string m_code = "";
		private string m_description = "";
		private int m_id;
		/// <summary>
		/// Created with the recipe, so Add works as soon as the recipe is constructed.
		/// </summary>
		private MaterialRecipeItemList m_items = new MaterialRecipeItemList();
		private PipeSystem m_parent;
		#endregion

		#region Constructors
		public MaterialRecipe()
		{}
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
            if (m_code == null)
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


        #endregion

        #region public Methods
		
		/// <summary>
		/// The item's DiameterUntil value is the key it is stored under. Find and Has later pass a
		/// diameter to the same list, which decides how that diameter is matched.
		/// </summary>
		public void Add(MaterialRecipeItem item)
		{

			m_items.Add(item.DiameterUntil, item);
		}
	

		public MaterialRecipeItem Find(double diameter)
		{
			return m_items.Find(diameter);
		}
		
		public bool Has(double diameter)
		{
			return m_items.Has(diameter);
		}
        


		public MaterialRecipeItem[] GetItems()
		{
			return m_items.GetAll();
		}
        
		public int Count
		{

			get
			{

				return m_items.Count;

			}

		}
		
		public PipeSystem Parent
		{
			get{ return m_parent; }
			set{ m_parent = value; }
		}
		#endregion
		
		/// <summary>
		/// The shallow copy would share m_items, so the copy gets a cloned list. The parent
		/// PipeSystem is also cloned when it is set.
		/// </summary>
		public MaterialRecipe CloneValues()
		{
			MaterialRecipe newInstance = this.MemberwiseClone() as MaterialRecipe;
			newInstance.m_items = this.m_items.CloneValues();
			if (m_parent != null)
			{
				newInstance.m_parent = m_parent.CloneValues();
			}
			return newInstance;
		}
	}
	//***************************************************************************
	[Serializable()]
	[Obfuscation(Exclude=true,ApplyToMembers=true)]
	public class MaterialRecipeCollection : System.Collections.ObjectModel.KeyedCollection<string, MaterialRecipe>  
	{
        /// <summary>
        /// Recipes are looked up by Code, and a duplicate Code makes Add throw ArgumentException.
        /// </summary>
        protected override string GetKeyForItem(MaterialRecipe item)
			{
				return item.Code;                //return the key for the item
			}
			
		/// <summary>
		/// Each recipe is cloned before it is added, so the new collection shares no recipe objects
		/// with this one.
		/// </summary>
		public MaterialRecipeCollection CloneValues()
		{
			MaterialRecipeCollection newInstance = new MaterialRecipeCollection();
			foreach(MaterialRecipe item in this)
			{
				newInstance.Add(item.CloneValues());
			}
			return newInstance;
		}
	}
}
