/*
 * Holds the numbering data for one prefab item as independent get/set properties with no
 * validation and no logic linking one value to another.
 */
namespace Obsatia.Technics.Catalog.Prefab
{
    public class PrefabNumbering
    {
        /// <summary>
        /// The handle, number and letter fields start as empty strings, so unset values read back
        /// as "" rather than null.
        /// </summary>
        private string m_prefLdHandle = "";
        private string m_prefArrowHandle = "";
        private string m_prefNumber = "";
        private string m_prefLetter = "";
        /// <summary>
        /// Direction and start port are short values that default to 0, and no range is enforced on
        /// them.
        /// </summary>
        private short m_prefDirection;
        private short m_prefStartPort;
        /// <summary>
        /// IsVerdeler is a string, not a bool, and defaults to "0"; nothing here limits which text
        /// it may hold.
        /// </summary>
        private string m_isVerdeler = "0";
        private bool m_montage;
        /// <summary>
        /// HandmPrefnr defaults to 0, and Montage defaults to false.
        /// </summary>
        private int m_handmPrefnr;

        public string PrefLdHandle
        {
            get { return m_prefLdHandle; }
            set { m_prefLdHandle = value; }
        }

        public string PrefArrowHandle
        {
            get { return m_prefArrowHandle; }
            set { m_prefArrowHandle = value; }
        }

        public string PrefNumber
        {
            get { return m_prefNumber; }
            set { m_prefNumber = value; }
        }

        public string PrefLetter
        {
            get { return m_prefLetter; }
            set { m_prefLetter = value; }
        }

        public short PrefDirection
        {
            get { return m_prefDirection; }
            set { m_prefDirection = value; }
        }

        public short PrefStartPort
        {
            get { return m_prefStartPort; }
            set { m_prefStartPort = value; }
        }

        public string IsVerdeler
        {
            get { return m_isVerdeler; }
            set { m_isVerdeler = value; }
        }

        public bool Montage
        {
            get { return m_montage; }
            set { m_montage = value; }
        }

        public int HandmPrefnr
        {
            get { return m_handmPrefnr; }
            set { m_handmPrefnr = value; }
        }
    }
}
