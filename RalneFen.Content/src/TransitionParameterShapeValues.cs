namespace RalneFen.Content
{
    /// <summary>The shape values a dimension's ShapeValue takes (the catalogue's Shape values).</summary>
    internal static class TransitionParameterShapeValues
    {
        public const int ROUND = Obsatia.Technics.Catalog.Shape.RoundValue;
    }
}
