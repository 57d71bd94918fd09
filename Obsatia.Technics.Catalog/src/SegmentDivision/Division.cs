using System;

namespace Obsatia.Technics.Catalog.SegmentDivision
{
    /// <summary>
    /// A way to divide a straight segment: a minimum length and the standard lengths to cut it in,
    /// for one shape (Dimension). Code and Description name it, also in the registry.
    /// </summary>
    [SmartAssembly.Attributes.DoNotPruneType()]
    [SmartAssembly.Attributes.DoNotObfuscateType()]
    public class Division
    {
        public string Code { get; set; }

        public string Description { get; set; }

        public ShapeDimension Dimension { get; set; }

        public StandardLength MinimumLength { get; set; }

        public StandardLengthCollection StandardLengths { get; set; }

        /// <summary>
        /// True when the division must still be saved.
        /// </summary>
        public bool HasChanged { get; set; }

        public override string ToString()
        {
            return Description ?? "";
        }
    }

    /// <summary>
    /// Standard lengths in the order they are to be used.
    /// </summary>
    public class StandardLengthCollection : System.Collections.ObjectModel.Collection<StandardLength>
    {
        public void Add(double value)
        {
            Add(new StandardLength(value));
        }
    }
}
