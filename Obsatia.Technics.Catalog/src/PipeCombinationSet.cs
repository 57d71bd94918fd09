/*
 * Wraps a PipeCombinationCollection together with an alignment value and offset, and offers XML
 * round-tripping and copying. Serialize and DeSerialize set up the serializer and deserializer the
 * same way PipeCombinationCollection does, and DeSerialize returns null unless the root object is
 * exactly a PipeCombinationSet. CloneValues copies Alignment and AlignmentOffset through
 * MemberwiseClone. It then copies the collection through PipeCombinationCollection.CloneValues,
 * which in turn clones each PipeCombination.
 */
using System;

using Obsatia.Technics.Catalog.Preferences;

using Obsatia.Technics.Serialization;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [DoNotPruneType]
    [DoNotObfuscateType]
    [Serializable]
    public class PipeCombinationSet
    {
        PipeCombinationCollection m_pipeCombinationCollection;
        /// <summary>
        /// A new set starts with Alignment 1 and AlignmentOffset 0; nothing in this class checks
        /// the range of either value.
        /// </summary>
        int m_alignment = 1;
        double m_alignmentOffset = 0;

        public PipeCombinationCollection PipeCombinationCollection
        {
            get { return m_pipeCombinationCollection; }
            set { m_pipeCombinationCollection = value; }
        }

        public int Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }

        public double AlignmentOffset
        {
            get { return m_alignmentOffset; }
            set { m_alignmentOffset = value; }
        }

        #region Serialization / DeSerialization XML

        /// <summary>
        /// Serializes this set to an XML document
        /// </summary>
        /// <returns></returns>
        public System.Xml.XmlDocument Serialize()
        {
            Obsatia.Technics.Serialization.XmlSerializer xmlSerializer = new Obsatia.Technics.Serialization.XmlSerializer();
            xmlSerializer.SerializationIgnoredAttributeType = typeof(XmlIgnoreAttribute);
            xmlSerializer.IgnoreSerialisationErrors = true;
            xmlSerializer.IgnoreSerializableAttribute = false;

            return xmlSerializer.Serialize(this);
        }

        /// <summary>
        /// returns a new PipeCombinationSet object from a given XML document
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public PipeCombinationSet DeSerialize(XmlDocument xmlDoc)
        {
            PipeCombinationSet pipeCombinationSet = null;
            XmlDeserializer xmlDeserializer = new XmlDeserializer();

            xmlDeserializer.RegisterAssembly(Assembly.GetAssembly(typeof(PipeCombinationSet)));

            object tmpObj = xmlDeserializer.Deserialize(xmlDoc);
            // Any root object other than exactly PipeCombinationSet yields null; a null result
            // from Deserialize throws at GetType.
            if (tmpObj.GetType() != typeof(PipeCombinationSet)) { return pipeCombinationSet; }
            pipeCombinationSet = tmpObj as PipeCombinationSet;
            return pipeCombinationSet;
        }
        #endregion

        /// <summary>
        /// Return a copy of this PipeCombinationSet
        /// </summary>
        /// <returns></returns>
        public PipeCombinationSet CloneValues()
        {
            // The memberwise copy already carries Alignment and AlignmentOffset, so only the
            // collection reference needs replacing.
            PipeCombinationSet pipeCombinationSet = (PipeCombinationSet)this.MemberwiseClone();
            // Throws NullReferenceException when PipeCombinationCollection is null, as on a
            // default-constructed set that was never given a collection.
            pipeCombinationSet.PipeCombinationCollection = this.PipeCombinationCollection.CloneValues();

            return pipeCombinationSet;
        }


    }
}
