/*
 * Contract for EtStandaardMapping lookups by id and code or c015_code, the full collection, and
 * subtype mappings for a PartType and SubType, optionally narrowed by field name.
 */
namespace Obsatia.Technics.Catalog.Etim
{
	public interface IEtStandaardMappingController
	{
        EtStandaardMapping getStandaardMapping(int id, string code);
		EtStandaardMappingCollection getStandaardMappingCollection();
        EtStandaardMapping getC015Mapping(string c015_code);
		EtStandaardMappingCollection getSubtypeKenmerken(Catalog.PartType partType, Catalog.SubType subType);
        EtStandaardMappingCollection getSubtypeKenmerken(Catalog.PartType partType, Catalog.SubType subType, string fieldName);
	}
}
