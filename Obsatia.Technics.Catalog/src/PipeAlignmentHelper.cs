/*
 * Mirrors an alignment by shifting its value six places: above 5 drops 6, below 3 gains 6, and 3
 * to 5 stay, so 7 gives 1 and 1 gives 7.
 */
using Obsatia.Technics.Catalog.Preferences;

namespace Obsatia.Technics.Catalog
{
    public static class PipeAlignmentHelper
    {
        public static PipeAlignmentPoint MirrorPipeAlignment(PipeAlignmentPoint alignment)
        {
            int position = (int)alignment;
            if (position > 5)
            {
                position -= 6;
            }
            else if (position < 3)
            {
                position += 6;
            }
            return (PipeAlignmentPoint)position;
        }
    }
}
