/*
 * Serializable value holder for one ET06_STANDAARDMAPPING row. It holds an Id, EcCode, PosNr and
 * VolgNr, plus a C010 field name, a C015 code and two formula strings, and is filled by
 * EtStandaardMappingController.
 */
using System;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Etim {
    [Serializable]
    [DoNotPruneType]
    [DoNotObfuscateType]
    public class EtStandaardMapping {

        private int id;

        public int Id {
            get { return id; }
            set { id = value; }
        }

        private int m_posNr;
        /// <summary>
        /// String fields start empty instead of null, though the setters still accept null.
        /// </summary>
        private string m_ecCode = string.Empty;
        private int m_volgNr;
        private string m_c010_VeldNaam = string.Empty;
        private string m_c015_Code = string.Empty;
        private string m_formulaC015 = string.Empty;
        private string m_formulaKenmerk = string.Empty;
        
        /// <summary>
        /// PosNr and VolgNr, together with EcCode, make up the text the controller uses to spot
        /// repeated rows.
        /// </summary>
        public int PosNr {
            get { return m_posNr; }
            set { m_posNr = value; }
        }

        public string EcCode {
            get { return m_ecCode; }
            set { m_ecCode = value; }
        }

        public int VolgNr {
            get { return m_volgNr; }
            set { m_volgNr = value; }
        }

        /// <summary>
        /// Falls back to an empty string so callers never receive null.
        /// </summary>
        public override string ToString() {
            if( string.IsNullOrEmpty(m_ecCode)) {
                return string.Empty;
            }
            return m_ecCode;
        }

        public string C010_VeldNaam {
            get { return m_c010_VeldNaam; }
            set { m_c010_VeldNaam = value; }
        }

        public string C015_Code {
            get { return m_c015_Code; }
            set { m_c015_Code = value; }
        }

        public string FormulaC015 {
            get { return m_formulaC015; }
            set { m_formulaC015 = value; }
        }

        public string FormulaKenmerk {
            get { return m_formulaKenmerk; }
            set { m_formulaKenmerk = value; }
        }

        /// <summary>
        /// Every field is an int or a string, and strings are immutable, so this shallow
        /// MemberwiseClone already behaves as an independent copy.
        /// </summary>
        public EtStandaardMapping CloneValues() {
            return this.MemberwiseClone() as EtStandaardMapping;
        }
    }
}
