/*
 * A plain record pairing a numeric id with a symbol string and its description.
 */
namespace Obsatia.Technics.Catalog
{
    public class AutocadSymbol
    {
        public int Id;
        public string Symbol;
        public string Description;
    }
}
