/*
 * Holds connectors keyed by port number, so each port appears at most once. It supports stepping
 * through them in order, deep copying, conversion to LWConnector objects, and its own XML reading
 * and writing. The XML form is a sequence of Connector elements inside a ConnectorCollection
 * element, each handled by an XmlSerializer for Connector.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Reflection;

namespace Obsatia.Technics.Catalog
{
    [Serializable()]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ConnectorCollection : KeyedCollection<Int32, Connector>, IXmlSerializable
    {
        /// <summary>
        /// The key is the port number from Parent. Adding two connectors with the same port throws,
        /// and changing a port after adding does not re-key the entry.
        /// </summary>
        protected override int GetKeyForItem(Connector item) { return item.Port; }

        /// <summary>
        /// Returns the port of the connector after the one with this port, wrapping from last to
        /// first; an unknown port gives 0. With ports 1, 2 and 3, key 3 gives 1, and with a single
        /// connector the same key comes back.
        /// </summary>
        public Int32 GetNextKey(Int32 key)
        {
            if (this.Contains(key))
            {
                Connector current = this[key];
                current = GetNextItem(current);
                if (current != null)
                    return GetKeyForItem(current);
            }

            return 0;
        }

        public Connector GetNextItem(Connector item)
        {
            // An item not in the collection, or the last item, leads to the first item; the result
            // is null only when the collection is empty.
            int	idx	= this.Items.IndexOf(item);
            if(idx > -1 && idx < (this.Count-1))
                idx++;
            else
                idx = 0;

            if (idx < this.Count)
                return this.Items[idx];

            return null;
        }


        //Masterclone achtige methode, maar met referenties naar de zelfde datatypes
        public ConnectorCollection Clone()
        {
            if (this == null)
                return null;

            // Each connector is copied through CloneValues, so the new collection shares no
            // position arrays, parents or display parameter collections with this one.
            ConnectorCollection newCollection = new ConnectorCollection();
            foreach (Connector connector in this)
                newCollection.Add(connector.CloneValues());

            return newCollection;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Anything other than a ConnectorCollection element is left unread. Each Deserialize
            // call consumes one Connector element and moves the reader on, which is what advances
            // the loop; the final Read steps past the container.
            if (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "ConnectorCollection")
            {
                if (reader.ReadToDescendant("Connector"))
                {
                    while (reader.MoveToContent() == System.Xml.XmlNodeType.Element && reader.LocalName == "Connector")
                    {
                        Connector item = new Connector();
                        XmlSerializer s = new XmlSerializer(typeof(Connector));
                        item = s.Deserialize(reader) as Connector;
                        this.Add(item);
                    }
                }
                reader.Read(); // Move past container
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Writes only the Connector elements; the surrounding element comes from whoever
            // serializes the collection, which matches what ReadXml expects.
            foreach (Connector item in this)
            {
                XmlSerializer s = new XmlSerializer(typeof(Connector));
                s.Serialize(writer, item);
            }
        }

        #endregion

        public LWConnectorCollection ToLWConnectors()
        {
            LWConnectorCollection lwConnectors = new LWConnectorCollection();

            foreach (Connector connector in this)
                lwConnectors.Add(connector.ToLWConnector());

            return lwConnectors;
        }
    }
}
