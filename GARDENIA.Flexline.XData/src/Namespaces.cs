// Namespaces that only `using` lines of this part name; they hold no types.
namespace Obsatia.Technics.Util.UnitConversion { }
namespace Obsatia.Technics.ExceptionMessages { }
namespace RalneFen.Definitions.Multilingual { }
