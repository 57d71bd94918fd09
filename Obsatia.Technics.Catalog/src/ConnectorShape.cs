namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// Connector shapes by the numbers Shape.Value holds.
    /// </summary>
    public enum ConnectorShape
    {
        Round = Shape.RoundValue,
        Rectangular = Shape.RectangularValue,
        Oval = Shape.OvalValue,
        UShaped = Shape.UShapedValue
    }
}
