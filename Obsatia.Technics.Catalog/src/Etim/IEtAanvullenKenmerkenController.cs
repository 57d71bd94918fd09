/*
 * Contract returning the EtAanvullenKenmerken collection for a glnCode and productCode.
 */
namespace Obsatia.Technics.Catalog.Etim
{
    public interface IEtAanvullenKenmerkenController
    {
		EtAanvullenKenmerkenCollection getAanvullenKenmerkenCollection(string glnCode, string productCode);
    }
}
