/*
 * Declares an empty class with no formula interface, so evaluating it by name raises an exception.
 */
using System;
using Obsatia.Technics.Formula;

namespace Obsatia.Technics.Formula.Double
{
    class BDH_MIN_HALF_BDBH
    {
    }
}
