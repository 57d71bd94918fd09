using Obsatia.Technics.Catalog;

namespace GARDENIA.WebServices
{
    /// <summary>
    /// Hands out the catalogue controllers the solutions look items up with (written for
    /// NodeImplementationManager, its only caller; the catalogue connection is the default one).
    /// </summary>
    public class ControllerFactory
    {
        private static readonly ControllerFactory m_instance = new ControllerFactory();

        public static ControllerFactory Instance
        {
            get { return m_instance; }
        }

        public INodeImplementationController CreateNodeImplementationController()
        {
            return new NodeImplementationController();
        }
    }
}
