/*
 * Serializable modes; make3df is 4 and make3d is 3, despite their declared order.
 */
using System;

namespace Obsatia.Technics.Catalog
{
    [Serializable]
    public enum VisualisationMode
    {
        none =0,
        make1d = 1,
        make2d = 2,
        make3df = 4,
        make3d = 3
    }}
