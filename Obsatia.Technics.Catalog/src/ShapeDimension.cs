using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SmartAssembly.Attributes;

namespace Obsatia.Technics.Catalog
{
    /// <summary>
    /// The structure ShapeDimension is a multi-property value type meant for handling shape, diameter and
    /// extent on properties of Path-objects and Connector-objects. 
    /// The diameter always determines the dominant measurement and the with and height determine the secondary
    /// dimensions. In the case of Shape=ROUND only the diameter has a significance of course, while in the other cases
    /// all 3 dimensions have a value.
    /// <para>
    /// In the present version the the shape of the path and its connectors can only be:
    /// <list type="bullet">
    /// <item>Round, which simply is a circle with a diameter as with as the only dimension.</item>
    /// <item>Rectangular, which is a rectangle with a height and width.</item>
    /// <item>Oval, which simply is a part of circle with a height and width, where the lenght is the diameter of the circle.</item>
    /// <item>UShaped, which is the case when two rectangular (used elsewhere in the present version) are together and delimit a third measurement.
    /// For shapes that show this effect the diameter, height and width determine the rectangle that has the dimension equivallent to the one of the dimensions, 
    /// also referred to as the 'outside dimensions'.</item>
    /// </list>
    /// </para>
    /// </summary>
    /// <example>
    /// To create a ShapeDimension use one of the constructor methods, e.g. 
    /// <code>ShapeDimension dimension = new ShapeDimension(0, 0, 0, Shape.Round);</code>
    /// In this example the values of the field may seem a bit bewildering. The first three values represent Diameter
    /// Height and Width; when working with a shape value of round the diameter only determines the end echt of the shapedimension.
    /// The last value in the constructor represents the value for shape. when creatinf a shapedimension with the ROUND shape,
    /// only one of the dimensions is used, but in order to create firther instances from this object with the same shape screen and dimension values
    /// the three must be provided.
    /// </example>
    [Serializable]
    [DoNotPruneType]
    [XmlRoot(Namespace = "Obsatia.Technics", IsNullable = false)]
    public struct ShapeDimension
    {
        /// <summary>
        /// This is a struct. Assignment copies all six fields, and setting a member on a copy
        /// returned by a property or method leaves the original unchanged.
        /// </summary>
        private int m_shapeValue;
        private double m_diameter;
        private double m_height;
        private double m_width;
        /// <summary>
        /// Inner and outer diameters are carried along but play no part in Equals, GetHashCode,
        /// ToString or the comparison operators. Only GetInnerArea reads InnerDiameter.
        /// </summary>
        private double m_innerDiameter;
        private double m_outerDiameter;

        /// <summary>
        /// 
        /// </summary>
        public int ShapeValue
        {
            get { return m_shapeValue; }
            set { m_shapeValue = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public double Diameter
        {
            get { return m_diameter; }
            set { m_diameter = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public double Height
        {
            get { return m_height; }
            set { m_height = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public double Width
        {
            get { return m_width; }
            set { m_width = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public double InnerDiameter
        {
            get { return m_innerDiameter; }
            set { m_innerDiameter = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public double OuterDiameter
        {
            get { return m_outerDiameter; }
            set { m_outerDiameter = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="shape"></param>
        public ShapeDimension(double diameter, double height, double width, Shape shape)
        {
            // A null shape throws here. In this overload inner and outer diameter both start equal
            // to the diameter.
            m_shapeValue = shape.Value;
            m_diameter = diameter;
            m_innerDiameter = diameter;
            m_outerDiameter = diameter;
            m_height = height;
            m_width = width;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="innerDiameter"></param>
        /// <param name="outerDiameter"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="shape"></param>
        public ShapeDimension(double diameter, double innerDiameter, double outerDiameter, double height, double width, Shape shape)
        {
            m_shapeValue = shape.Value;
            m_diameter = diameter;
            m_innerDiameter = innerDiameter;
            m_outerDiameter = outerDiameter;
            m_height = height;
            m_width = width;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="innerDiameter"></param>
        /// <param name="outerDiameter"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="shapeValue"></param>
        public ShapeDimension(double diameter, double innerDiameter, double outerDiameter, double height, double width, int shapeValue)
        {
            // The shape value is stored without a range check, unlike Shape(int), so values
            // outside 0..3 can be held.
            m_shapeValue = shapeValue;
            m_diameter = diameter;
            m_innerDiameter = innerDiameter;
            m_outerDiameter = outerDiameter;
            m_height = height;
            m_width = width;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="shapeValue"></param>
        public ShapeDimension(double diameter, double height, double width, int shapeValue)
        {
            m_shapeValue = shapeValue;
            m_diameter = diameter;
            m_innerDiameter = diameter;
            m_outerDiameter = diameter;
            m_height = height;
            m_width = width;
        }

        /// <summary>
        /// Clone constructor
        /// </summary>
        /// <param name="dimension"></param>
        public ShapeDimension(ShapeDimension dimension)
        {
            m_shapeValue = dimension.ShapeValue;
            m_diameter = dimension.Diameter;
            m_innerDiameter = dimension.InnerDiameter;
            m_outerDiameter = dimension.OuterDiameter;
            m_height = dimension.Height;
            m_width = dimension.Width;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [DisplayName("Description"), Category("Basic"), ReadOnly(true)]
        public override string ToString()
        {
            // Round shows the diameter and every other shape shows width x height, rounded to
            // whole numbers. Width 400.4 and height 199.6 give "400x200".
            Shape shp = new Shape(); shp.Value = this.ShapeValue;
            if (shp.Value == Shape.RoundValue)
                return this.Diameter.ToString("F0");
            else
                return this.Width.ToString("F0") + "x"+ this.Height.ToString("F0");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            ShapeDimension sd = (ShapeDimension)obj;
            return this.Equals(sd);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dimension"></param>
        /// <returns></returns>
        public bool Equals(ShapeDimension dimension)
        {
            // Round dimensions compare by diameter only and every other shape by height and width.
            // Dimensions differing only in inner or outer diameter are therefore equal.
            if (this.ShapeValue != dimension.ShapeValue)
                return false;

            if (this.ShapeValue == Shape.RoundValue)
            {
                return this.Diameter.Equals(dimension.Diameter);
            }
            else
            {
                if (this.Height.Equals(dimension.Height))
                    return this.Width.Equals(dimension.Width);
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            if (this.ShapeValue == Shape.RoundValue)
            {
                // Hashes the same fields Equals compares, so equal values always hash alike.
                return (this.ShapeValue.GetHashCode() ^ this.Diameter.GetHashCode()) >> 1;
            }
            else
            {
                return ((this.ShapeValue.GetHashCode() ^ this.Height.GetHashCode()) >> 1 ^ this.Width.GetHashCode()) >> 1;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator ==(ShapeDimension d1, ShapeDimension d2)
        {
            return d1.Equals(d2);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator !=(ShapeDimension d1, ShapeDimension d2)
        {
            return !d1.Equals(d2);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator >(ShapeDimension d1, ShapeDimension d2)
        {
            // Ordering goes by equivalent diameter, not by Equals. Two different dimensions with
            // the same equivalent diameter satisfy both >= and <= while == is false. U-shaped and
            // unknown shapes count as 0.
            return d1.GetEquivalentDiameter() > d2.GetEquivalentDiameter();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator >=(ShapeDimension d1, ShapeDimension d2)
        {
            return d1.GetEquivalentDiameter() >= d2.GetEquivalentDiameter();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator <(ShapeDimension d1, ShapeDimension d2)
        {
            return d1.GetEquivalentDiameter() < d2.GetEquivalentDiameter();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="d1"></param>
        /// <param name="d2"></param>
        /// <returns></returns>
        public static bool operator <=(ShapeDimension d1, ShapeDimension d2)
        {
            return d1.GetEquivalentDiameter() <= d2.GetEquivalentDiameter();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsNull()
        {
            // A round dimension is empty when its diameter is 0. Other shapes are empty as soon as
            // either height or width is 0.
            if (ShapeValue == Shape.RoundValue)
            {
                return (this.Diameter == 0);
            }

            return (this.Height == 0 || this.Width == 0);
        }

        /// <summary>
        /// Determines if true or not the shapedimension is a round dimension
        /// </summary>
        /// <returns></returns>
        public bool IsRound() { return this.ShapeValue == Shape.RoundValue; }

        /// <summary>
        /// Determines if true or not the shapedimension is an oval dimension
        /// </summary>
        /// <returns></returns>
        public bool IsOval() { return this.ShapeValue == Shape.OvalValue; }
        /// <summary>
        /// Determines if true or not the shapedimension is a square dimension
        /// </summary>
        /// <returns></returns>
        public bool IsSquare() { return this.ShapeValue == Shape.RectangularValue && this.Height == this.Width; }


        /// <summary>
        /// Determines if true or not the shapedimension is a U-shaped dimension
        /// </summary>
        /// <returns></returns>
        public bool IsASymmetric() { return this.ShapeValue == Shape.UShapedValue; }

        /// <summary>
        /// Determines if true or not the shapedimension is a rectangular dimension
        /// </summary>
        /// <returns></returns>
        public bool IsUnequalRectangular() { return this.ShapeValue == Shape.RectangularValue && this.Height != this.Width; }
        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsRectangular() { return this.ShapeValue == Shape.RectangularValue; }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool IsSwapped(ShapeDimension other)
        {
            // Only a rectangle with unequal sides can count as swapped. The other value's shape is
            // not checked, so 400 wide by 200 high matches anything 200 wide by 400 high.
            if (this.IsRound() || this.IsSquare() || this.IsASymmetric() || this.IsOval())
                return false;

            return (this.Width == other.Height) && (this.Height == other.Width);
        }

        /// <summary>
        /// 
        /// </summary>
        public void SetNull()
        {
            // Shape and inner and outer diameters are left as they were.
            this.Diameter = 0.0;
            this.Height = 0.0;
            this.Width = 0.0;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public static ShapeDimension Null
        {
            // Shape value 0, so Null is an empty Round dimension.
            get { return new ShapeDimension(0.0, 0.0, 0.0, 0); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public double GetEquivalentDiameter()
        {
            if (this.ShapeValue == Shape.RoundValue)
                return this.Diameter;

            // This is the diameter of the circle with the same area. 400 x 200 gives
            // 2·sqrt(80000/π) ≈ 319.2.
            if (this.ShapeValue == Shape.RectangularValue)
                return 2.0 * Math.Sqrt(Height * Width / Math.PI);

            // Height 200 and width 400 give 2·sqrt(80000/π) ≈ 319.2.
            if (this.ShapeValue == Shape.OvalValue)
                return 2.0 * Math.Sqrt(Height * Width / Math.PI);

            // U-shaped and unknown shapes yield 0, and the comparison operators inherit that.
            return 0.0;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public double GetCircumference()
        {
            if (this.ShapeValue == Shape.RoundValue)
                return Math.PI * Diameter;

            if (this.ShapeValue == Shape.RectangularValue)
                return 2.0 * (Height + Width);

            // The oval is two straight sides of width minus height closed by half circles of
            // diameter height. 400 x 200 gives 400 + 200π ≈ 1028.3.
            if (this.ShapeValue == Shape.OvalValue)
                return 2.0 * (Width - Height) + Math.PI * Height;

            return 0.0;

        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public double GetInnerArea()
        {
            if (this.ShapeValue == Shape.RoundValue)
            {
                // An inner diameter of exactly 0 falls back to the nominal diameter. A diameter of
                // 200 gives π·100² ≈ 31415.9.
                double d = this.InnerDiameter.Equals(0.0) ? this.Diameter : this.InnerDiameter;
                return Math.PI * Math.Pow(d / 2.0, 2.0);
            }
            else if (this.ShapeValue == Shape.RectangularValue)
            {
                return Height * Width;
            }
            else if (this.ShapeValue == Shape.OvalValue)
            {
                // Uses the same straight-and-half-circle model: 400 x 200 gives 200·200 + π·100² ≈
                // 71415.9.
                return (Width - Height) * Height + Math.PI * Math.Pow(Height / 2.0, 2.0);
            }

            // U-shaped and unknown shapes have no area here.
            return 0.0;
        }

        /// <summary>
        /// Return either diameter or height (depending on shape Round or other)
        /// Added for part pricing where size dependency is simplified into one dimension.
        /// </summary>
        /// <returns>The most relevant size relative to the context of the method caller</returns>
        public double GetSize()
        {
            // Non-round shapes are sized by height alone, whatever the width.
            if (this.ShapeValue == Shape.RoundValue)
                return Diameter;
            else
                return Height;
        }

        /// <summary>
        /// Returns a Shape instance that represents the shapevalue that is used by the instance.
        /// May be of either of the four values of Shape.
        /// </summary>
        /// <returns></returns>
        [DisplayName("Shape"), Category("Basic")]
        public Shape GetShape()
        {
            return new Shape() { Value = this.ShapeValue };
        }

        /// <summary>
        /// Sets the shape value for this instance.
        /// </summary>
        /// <param name="value"></param>
        public void SetShape(Shape value)
        {
            this.ShapeValue = value.Value;
        }

        public ShapeDimension Swap()
        {
            // Width goes into the height slot and height into the width slot. Diameters and shape
            // are kept.
            return new ShapeDimension(Diameter, InnerDiameter, OuterDiameter, Width, Height, this.GetShape());
        }

        /// <summary>
        /// Returns a cloned instance of the underlying structure. Because this is a struct, the assignment operator returns a clone itselves, but
        /// this implementation is kept for compatibility and remeberance issues.
        /// </summary>
        /// <returns></returns>
        public ShapeDimension CloneValues()
        {
            // MemberwiseClone boxes the struct and copies it, which gives the same result as plain
            // assignment.
            return (ShapeDimension)this.MemberwiseClone();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        public double GetEquivalentWidth(double height)
        {
            // Only round dimensions use the argument. Other shapes return the stored width and
            // ignore it.
            if (this.IsRound())
            {
                return this.GetEquivalentRectSize(height);
            }
            else
            {
                return this.Width;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="width"></param>
        /// <returns></returns>
        public double GetEquivalentHeight(double width)
        {
            // As with width, the argument matters only for round dimensions.
            if (this.IsRound())
            {
                return this.GetEquivalentRectSize(width);
            }
            else
            {
                return this.Height;
            }
        }

        private double GetEquivalentRectSize(double value)
        {
            // This is the other side of a rectangle with the circle's area. Diameter 200 and side
            // 100 give π·40000/400 ≈ 314.2. A zero side yields infinity, or NaN when the diameter
            // is also 0.
            return this.Diameter * this.Diameter * Math.PI / (4 * value);
        }

    }

}
