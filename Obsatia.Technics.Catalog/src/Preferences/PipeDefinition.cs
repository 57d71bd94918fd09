using System;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Catalog.Preferences
{
	/// <summary>
	/// A class that holds the data for a single pipe definition.
	/// </summary>
	[Serializable()]
	[SmartAssembly.Attributes.DoNotPruneTypeAttribute()]
	[SmartAssembly.Attributes.DoNotObfuscateTypeAttribute()]
	public class PipeDefinition
	{
		/// <summary>
		/// The reference-type members below are lazily created or deep-copied by CloneValues, so
		/// any new reference field also needs handling there, or clones will share it with the
		/// original.
		/// </summary>
		private int m_id;
		private ConnectorCollection m_connectorCollection;
		private PipeSystem m_pipeSystem;
		private ApplicationCode m_applicationCode;
		private NlSfb m_nlSFB;
		private Discipline m_parent;

		private string m_code = "";
		private string m_description = "";
		private string m_codeToDisplay = String.Empty;
		private string m_layerLeiding = "";
		private string m_pipeType = "";

		private bool m_flexible;
		
		/// <summary>
		/// Gets or sets the Id of the pipe definition.
		/// </summary>
		public int Id
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id = value;
			}
		}

		/// <summary>
		/// Gets or sets the code of the pipe definition.
		/// </summary>
		public string Code
		{
			get
			{
				return m_code;
			}
			set
			{
				m_code = value;
			}
		}

		public override string ToString()
		{
			if (m_code == null) return "";
			else return m_code;
		}

		/// <summary>
		/// Gets or sets the description of the pipe definition.
		/// </summary>
		public string Description
		{
			get
			{
				return m_description;
			}
			set
			{
				m_description = value;
			}
		}
		/// <summary>
		/// Gets or sets the code to display of the pipe definition.
		/// </summary>
		public string CodeToDisplay
		{
			get
			{
				// An empty or null display code falls back to Code, so this getter returns an
				// empty value only when Code is empty too.
				if (String.IsNullOrEmpty(m_codeToDisplay))
					return m_code;
				return m_codeToDisplay;
			}
			set
			{
				m_codeToDisplay = value;
			}
		}

		/// <summary>
		/// Unlike the property, this reads the raw field. When it is empty, it looks the pipe up by
		/// Id, or by Code if Id is 0, using this pipe's Flexible flag. It stores the result in the
		/// field so later calls skip the lookup. If the lookup finds nothing, the empty or null
		/// field value is returned, not Code.
		/// </summary>
		public string GetDisplayCode ()
		{
			string codeToDisplay = m_codeToDisplay;
			if (String.IsNullOrEmpty(codeToDisplay))
			{
				PipeDefinition pipeDefinition = new PipeDefinitionController ().getPipeDefinition(this.Id , this.Code, Flexible);
				if (pipeDefinition != null)
				{
					this.m_codeToDisplay = pipeDefinition.CodeToDisplay;
					codeToDisplay = this.m_codeToDisplay;
				}
			}
			return codeToDisplay;
		}

		/// <summary>
		/// De verbindingscollectie van deze leiding
		/// </summary>
		public ConnectorCollection ConnectorCollection
		{
			get
			{
				return m_connectorCollection;
			}
			set
			{
				m_connectorCollection = value;
			}
		}

		/// <summary>
		/// Gets or Sets the leidinglayer
		/// </summary>
		public string LayerLeiding
		{
			get
			{
				return m_layerLeiding;
			}
			set
			{
				m_layerLeiding = value;
			}
		}

		/// <summary>
		/// Gets or sets the pipe system.
		/// </summary>
		public PipeSystem PipeSystem
		{
			get
			{
				return m_pipeSystem;
			}
			set
			{
				m_pipeSystem = value;
			}
		}

		/// <summary>
		/// Gets or sets the pipe application code.
		/// </summary>
		public ApplicationCode ApplicationCode
		{
			get
			{
				// The getter never returns null: a default instance is created and kept on first
				// access. Parent and NlSFB below follow the same rule.
				if (m_applicationCode == null) m_applicationCode = new ApplicationCode();
				return m_applicationCode;
			}
			set
			{
				m_applicationCode = value;
			}
		}

		/// <summary>
		/// Gets or sets the NL/SFB.
		/// </summary>
		public NlSfb NlSFB
		{
			get
			{
				if (m_nlSFB == null) m_nlSFB = new NlSfb();
				return m_nlSFB;
			}
			set
			{
				m_nlSFB = value;
			}
		}

		/// <summary>
		/// Gets or sets the discipline.
		/// </summary>
		public Discipline Parent
		{
			get
			{
				if (m_parent == null) m_parent = new Discipline();
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}

		/// <summary>
		/// Gets or sets the type (code) of the material.
		/// </summary>
		public string PipeType
		{
			get
			{
				return m_pipeType;
			}
			set
			{
				m_pipeType = value;
			}
		}


		public bool Flexible
		{
			get
			{
				return m_flexible;
			}
			set
			{
				m_flexible = value;
			}
		}

		/// <summary>
		/// Returns wether a pipe has the correct diameter type (KS or RL) for a given PipeDefinition.
		/// </summary>
		/// <param name="pipeDefinition">The <c>PipeDefinition</c> to check to.</param>
		/// <returns><see langword="true" /> if the pipetype is unknown or if both types match, otherwise <see langword="false" />.</returns>
		public bool MatchesPipeType(PipeDefinition pipeDefinition)
		{
			if (pipeDefinition == null) return true;

			return this.MatchesPipeType(pipeDefinition.PipeType);
		}

		public bool MatchesPipeType(string pipeType)
		{
			// A null or empty type on either side counts as a match. For example, "KS" against ""
			// is true, "KS" against "RL" is false, and "KS" against "KS" is true.
			if (this.m_pipeType == null || this.m_pipeType == "") return true;
			else if (pipeType == null || pipeType == "") return true;
			else return (this.m_pipeType == pipeType);
		}

		public PipeDefinition CloneValues()
		{
			// MemberwiseClone shares every reference, so each non-null member is replaced by its
			// own copy below. Fields are read directly so the lazy getters do not create defaults
			// on the original. Strings stay shared because they are immutable.
			PipeDefinition returnValue = this.MemberwiseClone() as PipeDefinition;
			if (this.m_applicationCode != null)
				returnValue.ApplicationCode = this.m_applicationCode.CloneValues();
			if (this.m_pipeSystem != null)
				returnValue.PipeSystem = this.m_pipeSystem.CloneValues();
			if (this.m_nlSFB != null)
				returnValue.NlSFB = this.m_nlSFB.CloneValues();
			if (this.m_parent != null)
				returnValue.Parent = this.m_parent.CloneValues();
			if (this.m_connectorCollection != null)
				returnValue.ConnectorCollection = this.m_connectorCollection.Clone();
			return returnValue;
		}
	}

	
	/// <summary>
	/// A collection of PipeDefinitions
	/// </summary>
	/// <remarks>
	/// This collection is a KeyedCollection.
	/// </remarks>
	public class PipeDefinitionCollection : KeyedCollection<string, PipeDefinition>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PipeDefinitionCollection"/> class.
		/// </summary>
		public PipeDefinitionCollection()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PipeDefinitionCollection"/> class.
		/// </summary>
		/// <param name="array">Array of <see cref="PipeDefinition" /> to store in the collection</param>
		public PipeDefinitionCollection(PipeDefinition[] array)
		{
			if(array == null) return;

			foreach(PipeDefinition pipeDefinition in array)
			{
				this.Add(pipeDefinition);
			}
		}

		/// <summary>
		/// Returns the key of a PipeDefinition, which is its code.
		/// </summary>
		/// <param name="item">The PipeDefinition to get the key for.</param>
		/// <returns>The code of the PipeDefinition.</returns>
		protected override string GetKeyForItem(PipeDefinition item)
		{
			// Code is the dictionary key, so adding a second pipe with the same Code throws
			// ArgumentException.
			return item.Code;
		}


		/// <summary>
		/// Returns the first pipe in collection order whose NL/SfB code equals the given one, or
		/// null.
		/// </summary>
		public PipeDefinition GetPipe4NLSFB(NlSfb nlSFB)
		{
			if (nlSFB == null || String.IsNullOrEmpty(nlSFB.NlSfbCode)) return null;
			PipeDefinition resultPipeDefinition = null;
			
			foreach (PipeDefinition pipe in this)
			{

				if (pipe.NlSFB != null && !String.IsNullOrEmpty(pipe.NlSFB.NlSfbCode) && pipe.NlSFB.NlSfbCode == nlSFB.NlSfbCode)
				{
					resultPipeDefinition = pipe;
					break;
				}
			}
			if (resultPipeDefinition == null)
			{
				// Try once with the flexible 41x NL/SfB
				NlSfb flexNlSfb = nlSFB.CloneValues();
				// Replaces everything after the first three characters with "1", so "5234" becomes
				// "5231". A code shorter than three characters throws here. When the code already
				// ends that way, it is unchanged and the recursion stops, so this retries at most
				// once.
				flexNlSfb.NlSfbCode = flexNlSfb.NlSfbCode.Substring(0,3) + "1";
				if (flexNlSfb.NlSfbCode != nlSFB.NlSfbCode)
				{
					resultPipeDefinition = GetPipe4NLSFB(flexNlSfb);
				}
			}
			return resultPipeDefinition;
		}

		/// <summary>
		/// The returned collection holds the same PipeDefinition instances, not copies.
		/// </summary>
		public PipeDefinitionCollection FilterFlexibleOnly ()
		{
			PipeDefinitionCollection flexibleCollection = new PipeDefinitionCollection ();
			foreach (PipeDefinition pipe in this)
			{
				if (pipe.Flexible)
					flexibleCollection.Add(pipe);
			}
			return flexibleCollection;
		}

		public PipeDefinitionCollection CloneValues ()
		{
			PipeDefinitionCollection l_Collection = new PipeDefinitionCollection ();
			foreach (PipeDefinition pipe in this)
			{
				l_Collection.Add(pipe.CloneValues());
			}
			return l_Collection;
		}
	}
}
