/*
 * Holds a catalog part's id, node implementation, display and parent subtype, with the three
 * object references preset to new instances, plus a collection that can be built from an array.
 */
using System;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog {
	[Serializable]
	[DoNotPruneType]
	[DoNotObfuscateType]
	public class PartBase {
		public PartBase() {
			
		}

		private int id;

		public virtual int Id {
			get { return id; }
			set { id = value; }
		}

		private NodeImplementation m_nodeImplementation = new NodeImplementation();
		public virtual NodeImplementation NodeImplementation {
			get { return m_nodeImplementation; }
			set { m_nodeImplementation = value; }
		}

		private Display m_display = new Display();

		/// <summary>
		/// Null is replaced with a new Display, so this getter never returns null, unlike
		/// NodeImplementation and Parent.
		/// </summary>
		public virtual Display Display {
			get { return m_display; }
			set {
				if (value != null)
					m_display = value;
				else
					m_display = new Display();
			}
		}

		private SubType m_parent = new SubType();

		public virtual SubType Parent {
			get { return m_parent; }
			set { m_parent = value; }
		}
	}

	public class PartBaseCollection : System.Collections.ObjectModel.Collection<PartBase> {
		public PartBaseCollection() {
		}

		/// <summary>
		/// A null array leaves the collection empty instead of throwing.
		/// </summary>
		public PartBaseCollection(PartBase[] array) {
			if (array == null) {
				return;
			}
			foreach (PartBase l in array) {
				this.Add(l);
			}
		}
	}

}
