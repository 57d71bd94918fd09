/*
 * Holds an ordered list of PipeCombination items, copies it item by item through each item's
 * CloneValues, and converts it to and from XML with the Obsatia.Technics.Serialization serializer
 * and deserializer. DeSerialize is an instance method but never reads this instance; it returns a
 * separate collection built from the document, or null.
 */
using System;
using System.Collections.ObjectModel;

using Obsatia.Technics.Serialization;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    public class PipeCombinationCollection : Collection<PipeCombination>
    {
        /// <summary>
        /// Builds a new collection in the same order by adding each item's CloneValues copy; a null
        /// item throws when its CloneValues is called.
        /// </summary>
        public PipeCombinationCollection CloneValues()
        {
            PipeCombinationCollection pipeCombinationCollection = new PipeCombinationCollection();

            foreach (PipeCombination pc in this)
            {
                pipeCombinationCollection.Add(pc.CloneValues());
            }

            return pipeCombinationCollection;
        }

        #region Serialization / DeSerialization XML

        /// <summary>
        /// Serializes this collection to an XML document
        /// </summary>
        /// <returns></returns>
        public XmlDocument Serialize()
        {
            // The serializer options set here match those in PipeCombinationSet.Serialize.
            Obsatia.Technics.Serialization.XmlSerializer xmlSerializer = new Obsatia.Technics.Serialization.XmlSerializer();
            xmlSerializer.SerializationIgnoredAttributeType = typeof(XmlIgnoreAttribute);
            xmlSerializer.IgnoreSerialisationErrors = true;
            xmlSerializer.IgnoreSerializableAttribute = false;



            return xmlSerializer.Serialize(this);
        }

        /// <summary>
        /// returns a new PipeCombinationCollection object from a given XML document
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        public PipeCombinationCollection DeSerialize(XmlDocument xmlDoc)
        {
            PipeCombinationCollection pipeCombinationCollection = null;
            XmlDeserializer xmlDeserializer = new XmlDeserializer();

            xmlDeserializer.RegisterAssembly(Assembly.GetAssembly(typeof(PipeCombinationCollection)));

            object tmpObj = xmlDeserializer.Deserialize(xmlDoc);
            // The exact type comparison returns null for any other root object, a subclass
            // included; a null result from Deserialize throws at GetType instead.
            if (tmpObj.GetType() != typeof(PipeCombinationCollection)) { return pipeCombinationCollection; }
            pipeCombinationCollection = tmpObj as PipeCombinationCollection;
            return pipeCombinationCollection;
        }

        #endregion


    }
}
