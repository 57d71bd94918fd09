using System;
using SmartAssembly.Attributes;
using System.Xml.Serialization;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// 
    /// This class holds the value of the shape for a 'dimension'. Also there are the static properties
    /// that expose instances of the 4 common shapes. 
    /// Because of the fact that this type is also used as a valuetype with default enumeration 
    /// of possible values and also as a class this class should be used as Shape, never as an int value.
    /// 
    /// Shape instances can not be compared. Use the 'shapeValue'-field of both operands for the comparison.
    /// 
    /// </summary>
    [Serializable]
    [DoNotPruneType]
    public class Shape
    {
        /// <summary>
        /// The default constructor leaves this at 0, so a new Shape is Round until Value is set.
        /// </summary>
        private int m_value;

        /// <summary>
        /// These four constants are the only values Description recognises. The static Round,
        /// Rectangular, Oval and UShaped properties build a new instance on each read, so compare
        /// Value rather than references.
        /// </summary>
        public const int RoundValue = 0;
        public const int RectangularValue = 1;
        public const int OvalValue = 2;
        public const int UShapedValue = 3;

        /// <summary>
        /// Constructor
        /// </summary>
        public Shape() {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shapeValue">The integer value for this shape. Allowed values are Shape.RoundValue, 
        /// Shape.RectangularValue, Shape.OvalValue and Shape.UShapedValue.
        /// </param>
        public Shape(int shapeValue)
        {
            // Values outside 0..3 are ignored and the instance stays Round. The Value setter
            // performs no such check.
            if (shapeValue >= 0 && shapeValue <= 3)
                m_value = shapeValue;
        }

        /// <summary>
        /// Gets/Sets the integer representation of the shape.
        /// </summary>
        public int Value
        {
            get { return m_value; }
            set { m_value = value; }
        }

        /// <summary>
        /// Returns a human readable string representation of the type of shape.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return this.Description;
        }

        /// <summary>
        /// Static instance for round shape
        /// </summary>
        public static Shape Round { get { return new Shape { Value = Shape.RoundValue }; } }

        /// <summary>
        /// Static instance for rectangular shape
        /// </summary>
        public static Shape Rectangular { get { return new Shape { Value = Shape.RectangularValue }; } }

        /// <summary>
        /// Static instance for oval shape
        /// </summary>
        public static Shape Oval { get { return new Shape { Value = Shape.OvalValue }; } }

        /// <summary>
        /// Static instance for U-shape
        /// </summary>
        public static Shape UShaped { get { return new Shape { Value = Shape.UShapedValue }; } }

        /// <summary>
        /// Gets the human readable string representation of this shape.
        /// </summary>
        public string Description
        {
            get
            {
                switch (this.m_value)
                {
                    case Shape.RoundValue: return CatalogResources.Round;
                    case Shape.RectangularValue: return CatalogResources.Rectangular;
                    case Shape.OvalValue: return CatalogResources.Oval;
                    case Shape.UShapedValue: return CatalogResources.UShaped;
                }
                
                // Any value outside the four constants is described as Round.
                return CatalogResources.Round;
            }
            // Assignments are discarded, so the text is always derived from the stored value.
            set { }
        }

    }

}
