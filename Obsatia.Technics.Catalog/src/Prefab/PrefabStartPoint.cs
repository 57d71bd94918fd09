/*
 * Holds one start point handle string, empty by default, behind a plain getter and setter.
 */
namespace Obsatia.Technics.Catalog.Prefab
{
    public class PrefabStartPoint
    {
        private string m_startPointHandle = "";

        public string StartPointHandle
        {
            get { return m_startPointHandle; }
            set { m_startPointHandle = value; }
        }
    }
}
