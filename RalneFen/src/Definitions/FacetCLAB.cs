namespace RalneFen.Definitions
{
    /// <summary>
    /// One facet value of a search result: the field, the value and how many hits have it.
    /// </summary>
    public class FacetCLAB
    {
        public string Name { get; set; }

        public object Value { get; set; }

        public long? Count { get; set; }
    }
}
