/*
 * Layer lookup contract; ApplicationCode and NLSFBCode are settable state on the implementer.
 */
namespace Obsatia.Technics.Catalog
{
	public interface ILayerController
	{
        string ApplicationCode { get; set; }
	    Layer GetGeneralLayerFromDB(string layerTableCode);
        Layer getLayerFromDB();
		string NLSFBCode { get; set;}
	}
}
