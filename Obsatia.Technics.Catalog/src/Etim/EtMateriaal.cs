/*
 * Serializable value holder for one material row, carrying an Id, a GrenswaardeCode, the Materiaal
 * text and a linked Material object.
 */
using System;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Etim {
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class EtMateriaal {

        private int id;

        public int Id {
            get { return id; }
            set { id = value; }
        }

        private string m_grenswaardeCode;
        /// <summary>
        /// Materiaal starts empty, but the setter accepts null, which ToString turns back into an
        /// empty string.
        /// </summary>
        private string m_materiaal = string.Empty;
        private Material m_material;

        public string GrenswaardeCode {
            get { return m_grenswaardeCode; }
            set { m_grenswaardeCode = value; }
        }

        public string Materiaal {
            get { return m_materiaal; }
            set { m_materiaal = value; }
        }

        public override string ToString() {
            if( m_materiaal == null) {
                return string.Empty;
            }
            return m_materiaal;
        }

        public Material Material {
            get { return m_material; }
            set { m_material = value; }
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the same Material instance as the
        /// original.
        /// </summary>
        public EtMateriaal CloneValues() {
            return this.MemberwiseClone() as EtMateriaal;
        }
    }
}
