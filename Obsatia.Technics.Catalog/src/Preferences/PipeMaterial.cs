using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Preferences
{
	/// <summary>
	/// A class that holds the material data for a pipe.
	/// </summary>
	public class PipeMaterial : Material
	{
		private MaterialRecipe m_parent;

		/// <summary>
		/// Gets or sets the parent MaterialRecipe.
		/// </summary>
		public MaterialRecipe Parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		/// <summary>
		/// This hides Material.CloneValues rather than overriding it. Called through a Material
		/// reference, the base version runs and Parent is not deep-copied.
		/// </summary>
		public new PipeMaterial CloneValues()
		{
			PipeMaterial returnValue = this.MemberwiseClone() as PipeMaterial;
			if (this.m_parent != null)
				returnValue.Parent = this.m_parent.CloneValues();
			return returnValue;
		}
	}

	/// <summary>
	/// A collection of PipeMaterials
	/// </summary>
	/// <remarks>
	/// This collection is a KeyedCollection.
	/// </remarks>
	public class PipeMaterialCollection : KeyedCollection<string, PipeMaterial>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PipeMaterialCollection"/> class.
		/// </summary>
		public PipeMaterialCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PipeMaterialCollection"/> class.
		/// </summary>
		/// <param name="array">Array of <see cref="PipeMaterial" /> to store in the collection</param>
		public PipeMaterialCollection(PipeMaterial[] array)
		{
			if(array == null) return;

			foreach(PipeMaterial pipeMaterial in array)
			{
				this.Add(pipeMaterial);
			}
		}

		/// <summary>
		/// Returns the key of a PipeMaterial, which is its code.
		/// </summary>
		/// <param name="item">The PipeMaterial to get the key for.</param>
		/// <returns>The code of the PipeMaterial.</returns>
		protected override string GetKeyForItem(PipeMaterial item)
		{
			// Code is the key, so a duplicate Code throws on Add.
			return item.Code;
		}

		/// <summary>
		/// Each material is copied in index order, so the clone keeps the original order and shares
		/// no PipeMaterial instances.
		/// </summary>
		public new PipeMaterialCollection CloneValues()
		{
			PipeMaterialCollection returnValue = new PipeMaterialCollection();
            for (int i = 0; i < this.Count; i++)
            {
                PipeMaterial pipeMaterial = this[i];
				returnValue.Add(pipeMaterial.CloneValues());
			}
			return returnValue;
		}
	}
}
