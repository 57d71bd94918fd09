/*
 * Plain data holder for a class-code record. Every property reads and writes its own field with no
 * checks or derived values. String fields start empty, the two int fields start at 0, and SubType
 * and NodeImplementation keep their type defaults until assigned.
 */
using System;
using NPQ.T.XmlSerializer.Attributes;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog.Etim
{
    [Serializable()]
    [DoNotObfuscateType]
    [DoNotPruneType]
    public class EtKlasseCode
    {
        #region Fields

        private int id;        
        private string m_klasseCode = string.Empty;
        private string m_ecKlasseCode = string.Empty;
        private string m_groepNr = string.Empty;
        private string m_klasseVolgNr = string.Empty;
        private SubType m_subType;
        private string m_productSerie = string.Empty;
        private string m_etimType = string.Empty;
        private NodeImplementation m_nodeImplementation;
        private string m_hulpstukFamilyCode = string.Empty;
        private int m_familyID;

        #endregion

        #region Properties

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string KlasseCode
        {
            get { return m_klasseCode; }
            set { m_klasseCode = value; }
        }

        public string EcKlasseCode
        {
            get { return m_ecKlasseCode; }
            set { m_ecKlasseCode = value; }
        }

        public override string ToString()
        {
            // A null EcKlasseCode prints as an empty string, so ToString never returns null.
            if (m_ecKlasseCode == null)
            {
                return String.Empty;
            }
        
            return m_ecKlasseCode;
        }

        public string GroepNr
        {
            get { return m_groepNr; }
            set { m_groepNr = value; }
        }

        public string KlasseVolgNr
        {
            get { return m_klasseVolgNr; }
            set { m_klasseVolgNr = value; }
        }

        public SubType SubType
        {
            get { return m_subType; }
            set { m_subType = value; }
        }

        public string ProductSerie
        {
            get { return m_productSerie; }
            set { m_productSerie = value; }
        }

        public string EtimType
        {
            get { return m_etimType; }
            set { m_etimType = value; }
        }

        public NodeImplementation NodeImplementation
        {
            get { return m_nodeImplementation; }
            set { m_nodeImplementation = value; }
        }

        public string HulpstukFamilyCode
        {
            get { return m_hulpstukFamilyCode; }
            set { m_hulpstukFamilyCode = value; }
        }

        public int FamilyID
        {
            get { return m_familyID; }
            set { m_familyID = value; }
        }


        #endregion

        #region Methods

        public EtKlasseCode CloneValues()
        {
            // MemberwiseClone copies fields one level deep: strings and numbers are independent in
            // the copy, but any object referenced from a field, such as SubType or
            // NodeImplementation, is shared with the original rather than duplicated.
            return (this.MemberwiseClone() as EtKlasseCode);
        }

        #endregion

    }
}
