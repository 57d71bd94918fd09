/*
 * Stores a prefab part's saved display state as text: its display module, one display module and
 * one visibility flag per connector, and a relative transform. Connector data is kept in two
 * parallel collections, and AddConnector and ClearConnectors change both of them together. The
 * ConnectorDisplayModules and ConnectorVisibles properties convert those collections to and from
 * semicolon-separated strings. SetRelativeTransform writes a matrix as semicolon-joined numbers,
 * and GetRelativeTransform parses it back, returning null when the text is empty or does not have
 * 16 parts.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using Geometry = Obsatia.Technics.Geometry;

namespace Obsatia.Technics.Catalog.Prefab
{
    public class PrefabTemporary
    {
        private string m_displayModule = "";
        private Collection<string> m_connectorDisplayModules = new Collection<string>();
        private Collection<bool> m_connectorVisibles = new Collection<bool>();
        private string m_relativeTransform = "";

        public string DisplayModule
        {
            get { return m_displayModule; }
            set { m_displayModule = value; }
        }

        /// <summary>
        /// Counts the display-module list; AddConnector keeps the visibility list at the same
        /// length.
        /// </summary>
        public int ConnectorCount
        {
            get { return m_connectorDisplayModules.Count; }
        }

        public void ClearConnectors()
        {
            m_connectorDisplayModules.Clear();
            m_connectorVisibles.Clear();
        }

        public void AddConnector(string displayModule, bool visible)
        {
            m_connectorDisplayModules.Add(displayModule);
            m_connectorVisibles.Add(visible);
        }

        /// <summary>
        /// Collection&lt;T&gt; indexing throws ArgumentOutOfRangeException for any i outside
        /// 0..ConnectorCount-1.
        /// </summary>
        public string GetConnectorDisplayModule(int i)
        {
            return m_connectorDisplayModules[i];
        }

        public bool GetConnectorVisible(int i)
        {
            return m_connectorVisibles[i];
        }

        public string ConnectorDisplayModules
        {
            get 
            {
                StringBuilder result = new StringBuilder();
                // The flag called first becomes true once an item has been written, so a ';' goes
                // before every item except the first; for example "A","B" becomes "A;B".
                bool first = false;
                foreach (string t in m_connectorDisplayModules)
                {
                    if (first) 
                    {
                        result.Append(";");
                    }
                    result.Append(t);
                    first = true;
                }
                return result.ToString();
            }
            set 
            {
                // Replaces the list rather than appending to it. Split keeps empty parts, so ""
                // gives one empty entry and "A;;B" gives three entries.
                m_connectorDisplayModules.Clear();
                char[] split = new char[]{';'};
                foreach (string t in value.Split(split))
                {
                    m_connectorDisplayModules.Add(t);
                }
            }
        }

        public string ConnectorVisibles
        {
            get 
            {
                StringBuilder result = new StringBuilder();
                bool first = false;
                foreach (bool t in m_connectorVisibles)
                {
                    if (first)
                    {
                        result.Append(";");
                    }
                    // Each flag is written as "1" or "0", so true,false becomes "1;0".
                    result.Append(t ? "1" : "0");
                    first = true;
                }
                return result.ToString();
            }
            set 
            {
                m_connectorVisibles.Clear();
                char[] split = new char[] { ';' };
                foreach (string t in value.Split(split))
                {
                    // Only the exact text "1" reads as true; "0", "true" and empty parts all read
                    // as false.
                    m_connectorVisibles.Add(t == "1");
                }
            }
        }

        public void SetRelativeTransform(Geometry.Matrix relativeTransform)
        {
            double[] convertTo = relativeTransform.ToArray();
            StringBuilder result = new StringBuilder();
            foreach (double t in convertTo)
            {
                if (result.Length > 0)
                {
                    result.Append(";");
                }
                // double.ToString uses the current culture, which is also the culture
                // double.TryParse uses when GetRelativeTransform reads the text back.
                result.Append(t.ToString());
            }
            m_relativeTransform = result.ToString();
        }

        internal Geometry.Matrix GetRelativeTransform()
        {
            // An empty string means no transform has been stored.
            if (m_relativeTransform == "")
            {
                return null;
            }
            double[] result = new double[16]; 
            char[] split = new char[] { ';' };
            string[] transformStrings = m_relativeTransform.Split(split);
            // Any part count other than 16 returns null instead of a partially filled matrix.
            if (transformStrings.Length != 16)
            {
                return null;
            }
            for (int i = 0; i < 16; i++ )
            {
                result[i] = 0.0;
                // A part that fails to parse leaves 0.0 in its slot, and the matrix is still built
                // from the rest.
                double.TryParse(transformStrings[i], out result[i]);
            }
            return new Geometry.Matrix(result);
        }

        /// <summary>
        /// Gives raw access to the text, so a value set here is not checked against the 16-number
        /// format that GetRelativeTransform expects.
        /// </summary>
        public string RelativeTransform
        {
            get { return m_relativeTransform; }
            set { m_relativeTransform = value; }
        }
    }
}
