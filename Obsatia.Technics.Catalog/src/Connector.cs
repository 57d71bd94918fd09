/*
 * Models one connection port of a catalog part: its position and orientation vectors, its size (a
 * diameter, or a width and height), cut and insert dimensions, formulas, display parameters and
 * visibility. Port number, shape, classification and connection method are not stored here; they
 * are read and written through the ConnectorBase held in Parent, so connectors sharing a parent
 * share those values. Fits and FitsOnSegment compare two connectors by shape, size and connection
 * method. SetConnectionMethod, CopyConnectionMethodFrom and ResetConnectionMethod change the
 * method together with the display parameters that go with it. CloneValues and ToLWConnector
 * produce copies, and the SetOrGetOld methods record a starting location once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using Obsatia.Technics.Catalog.Xml;
using Newtonsoft.Json;

namespace Obsatia.Technics.Catalog
{
    [Serializable()]
    [SmartAssembly.Attributes.DoNotObfuscateType()]
    [SmartAssembly.Attributes.DoNotPruneType()]
    [DefaultProperty("Dimension")]
    public class Connector 
    {
        #region Private fields
            private int id;
            /// <summary>
            /// Created up front so the pass-through properties such as Port, Shape and
            /// ConnectionMethod work on a fresh connector.
            /// </summary>
            private ConnectorBase m_parent = new ConnectorBase();
            /// <summary>
            /// Always three elements; the setters below copy into this array instead of replacing
            /// it.
            /// </summary>
            private double[] m_position = new double[3];
            private string m_description; // null means not set
            /// <summary>
            /// The defaults are unit vectors: the width direction points along -Y and the direction
            /// along -X.
            /// </summary>
            private double[] m_widthDirection = new double[] { 0.0, -1.0, 0.0 };
            private double[] m_direction = new double[] { -1.0, 0.0, 0.0 };
            private double m_diameter;
            private double m_outerDiameter;
            private double m_innerDiameter;
            private double m_height;
            private double m_width;
            /// <summary>
            /// Stays null until ComputeSchematicPosition or the SchematicPosition setter fills it;
            /// until then SchematicPosition falls back to Position.
            /// </summary>
            private double[] m_schematicPosition;
            /// <summary>
            /// Built lazily from m_direction by DefinedSchematicPosition while it is still null.
            /// </summary>
            private double[] m_definedSchematicPosition;
            private double m_zaagMaat;
            private double m_insteekMaat;
            private double m_overschuifMaat;
            private bool m_gasket;
            private DisplayParameterCollection m_DisplayParameterCollection = new DisplayParameterCollection();
            private string m_formulaHeight = "";
            private string m_formulaWidth = "";
            private string m_formulaDiameter = "";
            private string m_formula = "";
            private string m_formulaXYZ = "";
            private string m_formulaXAftak = "";
            private string m_formulaYAftak = "";
            private bool m_pivotable;
            /// <summary>
            /// 0 means not yet known; SymmetryAngle derives a value for non-round shapes on first
            /// read.
            /// </summary>
            private int m_symmetryAngle;
            private double[] m_pivotPoint = new double[] { 0, 0, 0 };
            private int m_stepSize = 1;
            private int m_maxExtensionX;
            private int m_maxExtensionY;
            private double[] m_asymDirection;
            private string m_asymDisplayParamCode;
            /// <summary>
            /// Raw flag; the Visible property combines it with m_showDrilled and with the
            /// connection method's Drilled flag.
            /// </summary>
            private bool m_visible = true;
            private bool m_showDrilled = false;
            private ActuatorType m_actuator = ActuatorType.None;
            private ConnectorLocation m_originalConnectorLocation;
        #endregion


        #region Serialized public properties
            internal virtual int Id
            {
                get { return this.id; }
                set { this.id = value; }
            }

            [JsonIgnore]
            public virtual ConnectorBase Parent
            {
                get { return this.m_parent; }
                set { this.m_parent = value; }
            }

            /// <summary>
            /// Stored on Parent as PortNr. ConnectorCollection uses this value as its key, so
            /// changing it after the connector has been added to a collection leaves that entry
            /// under the old number.
            /// </summary>
            [Category("Basic")]
            [ReadOnly(true)]
            public virtual Int32 Port
            {
                get { return this.Parent.PortNr; }
                set { this.Parent.PortNr = value; }
            }

            [Category("Basic")]
            [ReadOnly(true)]
            public virtual Int32 PortCode
            {
                get { return this.Parent.PortCode; }
                set { this.Parent.PortCode = value; }
            }

            [Category("Basic")]
            [ReadOnly(true)]
            public virtual string Description
            {
                get
                {
                    // Falls back in three steps: the own description when set (an empty string
                    // counts as set), then the parent's port description, then the port number as
                    // text. For example, with nothing set and port 2 the result is "2".
                    if (this.m_description != null)
                        return this.m_description;
                    else if ((this.Parent != null)&&
                        (this.Parent.PortDescription != null)&&
                        (this.Parent.PortDescription.Description != null))
                        return this.Parent.PortDescription.Description;
                    else
                        return this.Port.ToString();
                }
                set { this.m_description = value; }
            }

            public override string ToString()
            {
                return this.Description;
            }

            public virtual ConnectionMethod ConnectionMethod
            {
                get { return this.Parent.ConnectionMethod; }
                set { this.Parent.ConnectionMethod = value; }
            }

            public virtual ConnectionMethod ContraMethod
            {
                get 
                {
                    // Guards only against a missing connection method; when one is present its
                    // ContraMethod is returned as is, and that may itself be null.
                    if (this.Parent.ConnectionMethod != null)
                        return this.Parent.ConnectionMethod.ContraMethod;
                    else
                        return null;
                }
                set { this.Parent.ConnectionMethod.ContraMethod = value; }
            }

            public ShapeDimension Dimension
            {
                get
                {
                    // Reads the raw fields, so an inner or outer diameter still at 0 is passed on
                    // as 0, unlike the InnerDiameter and OuterDiameter getters, which substitute
                    // Diameter.
                    return new ShapeDimension(this.m_diameter, this.m_innerDiameter, this.m_outerDiameter, this.m_height, this.m_width, this.Shape);
                }

                set
                {
                    this.m_diameter = value.Diameter;
                    this.m_innerDiameter = value.InnerDiameter;
                    this.m_outerDiameter = value.OuterDiameter;
                    this.m_height = value.Height;
                    this.m_width = value.Width;
                    // Writes the shape value into the Shape object held by Parent rather than
                    // replacing that object.
                    this.Shape.Value = value.ShapeValue;
                }
            }

            public virtual double Diameter
            {
                get { return this.m_diameter; }
                set { this.m_diameter = value; }
            }
            public virtual double OuterDiameter
            {
                get
                {
                    // The first read with an unset outer diameter stores Diameter permanently. For
                    // example, with Diameter 50 it returns and keeps 50, and a later change of
                    // Diameter to 63 no longer reaches OuterDiameter.
                    if (this.m_outerDiameter == 0.0)
                        this.m_outerDiameter = this.Diameter;

                    return this.m_outerDiameter;
                }
                set { this.m_outerDiameter = value; }
            }
            public virtual double InnerDiameter
            {
                get
                {
                    // Same lazy default as OuterDiameter: a 0 is replaced by the current Diameter
                    // and then stays frozen at that value.
                    if (this.m_innerDiameter == 0.0)
                        this.m_innerDiameter = this.Diameter;

                    return this.m_innerDiameter;
                }
                set { this.m_innerDiameter = value; }
            }

            public virtual double Height
            {
                get { return this.m_height; }
                set { this.m_height = value; }
            }

            public virtual double Width
            {
                get { return this.m_width; }
                set { this.m_width = value; }
            }

            /// <summary>
            /// Tests if the current Connector and the specified Connector fits.
            /// </summary>
            /// <param name="connector">A Connector to test.</param>
            /// <returns>true if the current Connector and the specified Connector fits; otherwise, false.</returns>
            public virtual bool Fits(Connector connector)
            {
                #region Value shape
                // The first mismatch returns false. Sizes are compared with exact double equality,
                // so 110 and 110.0000001 do not fit.
                if (this.m_parent.ShapeValue != connector.Parent.ShapeValue)
                    return false;
                #endregion

                #region Diameter or Height/Width
                // Round connectors compare only the diameter; any other shape compares width and
                // height, so two 200×100 connectors fit but 200×100 against 100×200 does not.
                if (this.m_parent.ShapeValue == Shape.RoundValue) //Shape is round
                {
                    if (this.m_diameter != connector.m_diameter)
                        return false;
                }
                else //Shape is rectangular
                {
                if (this.m_width != connector.m_width)
                    return false;

                if (this.m_height != connector.m_height)
                    return false;
                }
                #endregion

                #region Connectionmethod
                // Only this connector's method decides. When it has none, any method on the other
                // side is accepted; when it has one, its Fits receives the other side's method,
                // which may be null.
                if ((this.m_parent.ConnectionMethod != null)&&
                    (!this.m_parent.ConnectionMethod.Fits(connector.Parent.ConnectionMethod)))
                        return false;

                #endregion

                return true;
            }

            /// <summary>
            /// Tests if the current Connector can fit on a segment where the 
            /// specified connector lies. 
            /// </summary>
            /// <param name="connector">A Connector to test.</param>
            /// <returns>true if the current Connector and the specified Connector fits; otherwise, false.</returns>
            public virtual bool FitsOnSegment(Connector connector)
            {
                #region Diameter or Height/Width
                // Unlike Fits, all three sizes are compared whatever the shape. Only this
                // connector's method is consulted, through its FitsOnSegment flag rather than a
                // comparison with the other side's method.
                if (this.m_diameter != connector.m_diameter)
                    return false;

                if (this.m_width != connector.m_width)
                    return false;

                if (this.m_height != connector.m_height)
                    return false;
                #endregion

                #region Value shape
                if (this.m_parent.ShapeValue !=
                    connector.Parent.ShapeValue)
                    return false;
                #endregion

                #region Connectionmethod
                if (!this.m_parent.ConnectionMethod.FitsOnSegment)//Traject!
                    return false;
                #endregion

                return true;
            }

            public virtual double[] Position
            {
                // Returns a copy, so editing the returned array does not move the connector; the
                // setter reads the first three elements of the value into the existing array.
                get { return new double[] { this.m_position[0], this.m_position[1], this.m_position[2] }; }
                set
                {
                    this.m_position[0] = value[0];
                    this.m_position[1] = value[1];
                    this.m_position[2] = value[2];
                }
            }
                
            /// <summary>
            /// Single-coordinate access to m_position, writing straight into the stored array.
            /// </summary>
            internal virtual double X
            {
                get { return this.m_position[0]; }
                set { this.m_position[0] = value; }
            }

            internal virtual double Y
            {
                get { return this.m_position[1]; }
                set { this.m_position[1] = value; }
            }

            internal virtual double Z
            {
                get { return this.m_position[2]; }
                set { this.m_position[2] = value; }
            }

            public double[] SchematicPosition
            {
                get
                {
                    // Falls back to a copy of Position until a schematic position has been
                    // computed or set; both branches return copies.
                    if (this.m_schematicPosition == null)
                        return new double[] { this.m_position[0], this.m_position[1], this.m_position[2] };
                    else
                        return new double[] { this.m_schematicPosition[0], this.m_schematicPosition[1], this.m_schematicPosition[2] };
                }
                set { this.m_schematicPosition = new double[] { value[0], value[1], value[2] }; }
            }

            public double[] DefinedSchematicPosition
            {
                get 
                {
                    // Needed to initialize the attribute because the schematic position of valves is set equal to its direction in ConnectorBuilder
                    if (m_definedSchematicPosition == null)
                    {
                        // Built from the direction at the time of the first read, scaled by 2.5,
                        // so direction (-1, 0, 0) gives (-2.5, 0, 0). Once built, later changes to
                        // Direction do not update it.
                        m_definedSchematicPosition = new double[3];

                        for(int ii=0;ii<3;ii++)
                            m_definedSchematicPosition[ii] = 2.5 * this.m_direction[ii];
                    }
                    
                    // Return a copy to prevent accidental modification of members of the array (because arrays are reference objects)
                    return (double[])m_definedSchematicPosition.Clone();
                }
                set
                {
                    // Stores a copy, so the caller can reuse its array without affecting the
                    // connector.
                    m_definedSchematicPosition = (double[])value.Clone();
                }
            }


            public virtual double[] WidthDirection
            {
                get { return new double[] { this.m_widthDirection[0], this.m_widthDirection[1], this.m_widthDirection[2] }; }
                set
                {
                    // Compute length of Direction, and normalize to 1
                    double length = Math.Sqrt(value[0] * value[0] + value[1] * value[1] + value[2] * value[2]);

                    // A zero vector is ignored and the previous width direction kept; any other
                    // length is scaled to 1. For example, (0, 3, 4) has length 5 and becomes (0,
                    // 0.6, 0.8).
                    if (length == 1.0)
                    {
                        this.m_widthDirection[0] = value[0];
                        this.m_widthDirection[1] = value[1];
                        this.m_widthDirection[2] = value[2];
                    }
                    else if (length != 0)
                    {
                        this.m_widthDirection[0] = value[0] / length;
                        this.m_widthDirection[1] = value[1] / length;
                        this.m_widthDirection[2] = value[2] / length;
                    }
                }
            }

            /// <summary>
            /// These write single components straight into m_widthDirection without normalizing, so
            /// a vector built this way keeps whatever length the three values give.
            /// </summary>
            internal virtual double YAFTAKX
            {
                get { return this.m_widthDirection[0]; }
                set { this.m_widthDirection[0] = value; }
            }
            
            internal virtual double YAFTAKY
            {
                get { return this.m_widthDirection[1]; }
                set { this.m_widthDirection[1] = value; }
            }
            
            internal virtual double YAFTAKZ
            {
                get { return this.m_widthDirection[2]; }
                set { this.m_widthDirection[2] = value; }
            }
            
            public virtual double[] Direction
            {
                get { return new double[] { this.m_direction[0], this.m_direction[1], this.m_direction[2] }; }
                set
                {
                    // Compute length of Direction, and normalize to 1
                    double length = Math.Sqrt(value[0]* value[0] + value[1] * value[1]  + value[2] * value[2] );

                    // Same rule as WidthDirection: a zero vector leaves the direction unchanged
                    // and any other is scaled to length 1, so (-2, 0, 0) becomes (-1, 0, 0).
                    if (length == 1)
                    {
                        this.m_direction[0] = value[0];
                        this.m_direction[1] = value[1];
                        this.m_direction[2] = value[2];
                    }
                    else if (length != 0)
                    {
                        this.m_direction[0] = value[0] / length;
                        this.m_direction[1] = value[1] / length;
                        this.m_direction[2] = value[2] / length;
                    }
                }
            }
            
            /// <summary>
            /// Like the YAFTAK members, these set components of m_direction directly and skip
            /// normalization.
            /// </summary>
            internal virtual double XAFTAKX
            {
                get { return this.m_direction[0]; }
                set { this.m_direction[0] = value; }
            }
            
            internal virtual double XAFTAKY
            {
                get { return this.m_direction[1]; }
                set { this.m_direction[1] = value; }
            }

            internal virtual double XAFTAKZ
            {
                get { return this.m_direction[2]; }
                set { this.m_direction[2] = value; }
            }

            public virtual NlSfb NlSfb
            {
                get { return this.Parent.NlSfb; }
                set { this.Parent.NlSfb = value; }
            }

            public virtual Shape Shape
            {
                get { return this.Parent.Shape; }
                set { this.Parent.Shape = value; }
            }

            public virtual double ZaagMaat
            {
                get { return this.m_zaagMaat; }
                set { this.m_zaagMaat = value; }
            }

            public virtual double InsteekMaat
            {
                get { return this.m_insteekMaat; }
                set { this.m_insteekMaat = value; }
            }

            public virtual double OverschuifMaat
            {
                get { return this.m_overschuifMaat; }
                set { this.m_overschuifMaat = value; }
            }

            public bool Gasket
            {
                get { return this.m_gasket; }
                set { this.m_gasket = value; }
            }

            public DisplayParameterCollection DisplayParameterCollection
            {
                get { return this.m_DisplayParameterCollection; }
                set { this.m_DisplayParameterCollection = value; }
            }

            /// <summary>
            /// Returns the live collection, not a copy, so a caller that changes it changes this
            /// connector.
            /// </summary>
            public virtual DisplayParameterCollection GetDisplayParameters()
            {
                return this.m_DisplayParameterCollection;
            }

            public virtual DisplayParameter GetDisplayParameter(string code)
            {
                // Linear scan by Code; returns the first match, or null when no parameter has that
                // code.
                foreach (DisplayParameter param in this.m_DisplayParameterCollection)
                    if (param.Code == code)
                        return param;

                return null;
            }

            public virtual void AddDisplayParameter(DisplayParameter item)
            {
                // Goes through AddOrReplace, so a parameter with the same code is replaced rather
                // than rejected.
                this.m_DisplayParameterCollection.AddOrReplace(item);
            }

            public virtual void AddDisplayParameters(DisplayParameterCollection items)
            {
                foreach (DisplayParameter item in items)
                    this.AddDisplayParameter(item);
            }

            /// <summary>
            /// Adds only parameters whose code is not present yet, each as a CloneValue copy, so
            /// the source items stay unshared. For example, with A present and items A and B, only
            /// a clone of B is added. The returned collection holds further clones, so changing it
            /// does not touch this connector.
            /// </summary>
            public virtual DisplayParameterCollection AddMissingDisplayParameters(DisplayParameterCollection items)
            {
                DisplayParameterCollection addedParameters = new DisplayParameterCollection();
                foreach (DisplayParameter item in items)
                    if (!this.m_DisplayParameterCollection.Contains(item.Code))
                    {
                        DisplayParameter NewItem = item.CloneValue();
                        this.AddDisplayParameter(NewItem);
                        addedParameters.Add(NewItem);
                    }

                return addedParameters.CloneValues();
            }

            public virtual string FormulaHeight
            {
                get { return this.m_formulaHeight; }
                set { this.m_formulaHeight = value; }
            }

            public virtual string FormulaWidth
            {
                get { return this.m_formulaWidth; }
                set { this.m_formulaWidth = value; }
            }

            public virtual string FormulaDiameter
            {
                get { return this.m_formulaDiameter; }
                set { this.m_formulaDiameter = value; }
            }

            public virtual string Formula
            {
                get { return this.m_formula; }
                set { this.m_formula = value; }
            }


            public virtual string FormulaXYZ
            {
                get { return this.m_formulaXYZ; }
                set { this.m_formulaXYZ = value; }
            }

            internal virtual string FormulaXAftak
            {
                get { return this.m_formulaXAftak; }
                set { this.m_formulaXAftak = value; }
            }

            internal virtual string FormulaYAftak
            {
                get { return this.m_formulaYAftak; }
                set { this.m_formulaYAftak = value; }
            }
            

            /// <summary>
            /// Copies the seven formula strings; a null source leaves this connector unchanged.
            /// </summary>
            public void CopyFormulasFrom(Connector sourceConnector)
            {
                if (sourceConnector == null)
                    return;

                this.Formula = sourceConnector.Formula;
                this.FormulaXYZ = sourceConnector.FormulaXYZ;
                this.FormulaXAftak = sourceConnector.FormulaXAftak;
                this.FormulaYAftak = sourceConnector.FormulaYAftak;
                this.FormulaDiameter = sourceConnector.FormulaDiameter;
                this.FormulaWidth = sourceConnector.FormulaWidth;
                this.FormulaHeight = sourceConnector.FormulaHeight;
            }

            public virtual bool Pivotable
            {
                get { return this.m_pivotable; }
                set { this.m_pivotable = value; }
            }

            public virtual int SymmetryAngle
            {
                get 
                {
                    // For non-round shapes with no angle set, the angle is derived once and
                    // stored: a 200×200 connector gets 90 and a 200×100 connector gets 180. Round
                    // connectors keep 0 unless it is set. Because the value is stored, later size
                    // changes do not recompute it.
                    if (m_symmetryAngle == 0 && Shape.Value != Shape.RoundValue)
                    {
                        if(m_height == m_width)
                            m_symmetryAngle = 90;
                        else
                            m_symmetryAngle = 180;
                    }
                    
                    return this.m_symmetryAngle; 
                }
                set { this.m_symmetryAngle = value; }
            }

            public virtual double[] PivotPoint
            {
                // Returns a copy; the setter copies three elements into the existing array.
                get { return new double[] { this.m_pivotPoint[0], this.m_pivotPoint[1], this.m_pivotPoint[2] }; }
                set
                {
                    m_pivotPoint[0] = value[0];
                    m_pivotPoint[1] = value[1];
                    m_pivotPoint[2] = value[2];
                }
            }
                
            internal virtual double PIVOTX
            {
                get { return this.m_pivotPoint[0]; }
                set { this.m_pivotPoint[0] = value; }
            }

            internal virtual double PIVOTY
            {
                get { return this.m_pivotPoint[1]; }
                set { this.m_pivotPoint[1] = value; }
            }

            internal virtual double PIVOTZ
            {
                get { return this.m_pivotPoint[2]; }
                set { this.m_pivotPoint[2] = value; }
            }

            public virtual int StepSize
            {
                get { return this.m_stepSize; }
                set { this.m_stepSize = value; }
            }
            
            public virtual Int32 MaxExtensionX
            {
                get { return this.m_maxExtensionX; }
                set { this.m_maxExtensionX = value; }
            }

            public virtual Int32 MaxExtensionY
            {
                get { return this.m_maxExtensionY; }
                set { this.m_maxExtensionY = value; }
            }

            /// <summary>
            /// Stores and returns the caller's array itself, unlike the other vector properties,
            /// and may be null.
            /// </summary>
            public double[] AsymDirection
            {
                get { return m_asymDirection; }
                set { m_asymDirection = value; }
            }
            
            public virtual string AsymDisplayParamCode
            {
                get { return this.m_asymDisplayParamCode; }
                set { this.m_asymDisplayParamCode = value; }
            }
            
            public bool Visible
            {
                get
                {
                    // ShowDrilled forces visibility. Otherwise a visible connector whose
                    // connection method is drilled is hidden, and a connector without a method
                    // follows m_visible. For example, ShowDrilled false, m_visible true and a
                    // drilled method give false.
                    if (m_showDrilled)
                        return true;

                    if (m_visible)
                    {
                        if (m_parent.ConnectionMethod != null)
                            return !m_parent.ConnectionMethod.Drilled;
                    }
                    
                    return m_visible;
                }
                set { this.m_visible = value; }
            }

            public bool ShowDrilled
            {
                get
                {
                    return
                        m_showDrilled;
                }
                set
                {
                    m_showDrilled = value;
                }
            }

            /// <summary>
            /// Sets the Connectionmethod from the contraConnector.
            /// </summary>
            /// <param name="contraConnector"></param>
            public void SetConnectionMethod(Connector contraConnector)
            {
                // Each guard leaves the connector unchanged: no contra connector, no method on it,
                // or a method with an empty code.
                if (contraConnector == null)
                    return;

                ConnectionMethod connMetCode = contraConnector.ConnectionMethod;
                if (connMetCode == null)
                    return;

                if (connMetCode.Code == "")
                    return;

                // Takes the counterpart of the other side's method when one with a non-empty code
                // exists; otherwise takes the same method as the other side.
                if (connMetCode.ContraMethod == null)
                    this.ConnectionMethod = connMetCode;
                else if (connMetCode.ContraMethod.Code == "")
                    this.ConnectionMethod = connMetCode;
                else
                    this.ConnectionMethod = connMetCode.ContraMethod;

                // Items are added without CloneValue, unlike in AddMissingDisplayParameters, and
                // same-code parameters already on this connector are replaced.
                this.AddDisplayParameters(contraConnector.GetDisplayParameters());
            }

            public void CopyConnectionMethodFrom(Connector example)
            {
                // A null example changes nothing. The method is taken by reference, and the raw
                // m_visible flag is copied rather than the computed Visible value.
                if (example == null)
                    return;
                
                //Set the connection
                this.m_parent.ConnectionMethod = example.ConnectionMethod;

                //copy visibility
                this.m_visible = example.m_visible;

                //Now copy all displayParameters and remove all params that do not exist in example
                m_DisplayParameterCollection.Clear();
                AddDisplayParameters(example.GetDisplayParameters());
            }

            public virtual ActuatorType Actuator
            {
                get { return this.m_actuator; }
                set { this.m_actuator = value; }
            }
        #endregion


        #region Methods
            /// <summary>
            /// Memberwise copy followed by copies of arrays, display parameters, parent and defined
            /// schematic position and pivot point; m_schematicPosition, m_asymDirection and
            /// m_originalConnectorLocation stay shared with the source.
            /// </summary>
            public virtual Connector CloneValues()
            {
                // MemberwiseClone copies every field, then CloneReferenceMembers replaces the
                // reference members listed in the summary.
                Connector newConnector = this.MemberwiseClone() as Connector;
                CloneReferenceMembers(newConnector);

                return newConnector;
            }

            /// <summary>
            /// Protected and virtual so a derived connector can extend the copy; an override
            /// replaces all of this copying unless it calls the base method.
            /// </summary>
            protected virtual void CloneReferenceMembers(Connector newConnector)
            {
                newConnector.m_position = new double[this.m_position.Length];
                this.m_position.CopyTo(newConnector.m_position, 0);

                newConnector.m_direction = new double[this.m_direction.Length];
                this.m_direction.CopyTo(newConnector.m_direction, 0);

                newConnector.m_widthDirection = new double[this.m_widthDirection.Length];
                this.m_widthDirection.CopyTo(newConnector.m_widthDirection, 0);

                newConnector.m_pivotPoint = (double[])this.m_pivotPoint.Clone();

                newConnector.m_DisplayParameterCollection = this.m_DisplayParameterCollection.CloneValues();
                
                // Parent is cloned too, because Port, Shape and ConnectionMethod are stored there;
                // otherwise the clone and the source would change each other's port and method.
                if (this.Parent != null)
                    newConnector.Parent = this.Parent.CloneValues();

                // A null stays null, so the clone derives its own value from its direction on
                // first read.
                if (this.m_definedSchematicPosition == null)
                    newConnector.m_definedSchematicPosition = null;
                else
                {
                    newConnector.m_definedSchematicPosition = new double[this.m_definedSchematicPosition.Length];
                    this.m_definedSchematicPosition.CopyTo(newConnector.m_definedSchematicPosition, 0);
                }
            }

            /// <summary>
            /// Resets the connectionmethod to ownMethod. Note that no formulas are reset (3d aansluiting is not lost).
            /// </summary>
            public bool ResetConnectionMethod()
            {
                // Acts only when a method other than NotApplicable is set. Otherwise it returns
                // false and changes nothing, including when the method is already NotApplicable.
                if (this.m_parent != null &&
                    this.m_parent.ConnectionMethod != null &&
                    this.m_parent.ConnectionMethod.Code != ConnectionMethod.NotApplicable.Code)
                {
                    // Display parameters survive the reset for a duct flange method; for any other
                    // method they are removed.
                    if(!this.m_parent.ConnectionMethod.IsDuctFlange)
                        m_DisplayParameterCollection.Clear();

                    this.m_parent.ConnectionMethod = ConnectionMethod.NotApplicable;
                    this.m_visible = true;

                    return true;
                }

                return false;
            }
        #endregion

        /// <summary>
        /// Overwrites the schematic position with the defined position times scale, building the
        /// defined position first if needed. With scale 2 and direction (0, 0, 1), the defined
        /// position (0, 0, 2.5) becomes (0, 0, 5).
        /// </summary>
        internal void ComputeSchematicPosition(double scale)
        {
            m_schematicPosition = new double[3];
            for (int i = 0; i < 3; ++i)
            {
                m_schematicPosition[i] = scale *  DefinedSchematicPosition[i];
            }
        }


        public ConnectorLocation OriginalConnectorLocation
        {
            get { return this.m_originalConnectorLocation; }
            set { this.m_originalConnectorLocation = value; }
        }


        /// <summary>
        /// Causes the presently stored POSITION around which rotation is to be calculated
        /// to be stored as the position from which all translation will be calculated.
        /// Thereafter causes this position to be returned.  
        /// </summary>
        public double[] SetOrGetOldPosition()
        {
            // Creates the location holder on first use. Each of the three SetOrGetOld methods
            // fills only its own part, so position, direction and width direction are recorded
            // independently.
            if (this.m_originalConnectorLocation == null)
                this.m_originalConnectorLocation = new ConnectorLocation();

            // Only the first call records a value; later calls return it even after the connector
            // has moved. The m_position array itself is handed over, not the copy the Position
            // getter would give.
            if (this.m_originalConnectorLocation.Position == null)
                this.m_originalConnectorLocation.Position = this.m_position;

            return this.m_originalConnectorLocation.Position;
        }


        /// <summary>
        /// Causes the presently stored DIRECTION of rotation to be stored as the DIRECTION
        /// from which all rotation in terms of the x-axis will be calculated.
        /// Thereafter causes this direction to be returned.  
        /// </summary>
        public double[] SetOrGetOldDirection()
        {
            if (this.m_originalConnectorLocation == null)
                this.m_originalConnectorLocation = new ConnectorLocation();

            // Records m_direction on the first call only, handing over the field's array rather
            // than a copy.
            if (this.m_originalConnectorLocation.Direction == null)
                this.m_originalConnectorLocation.Direction = this.m_direction;

            return this.m_originalConnectorLocation.Direction;
        }


        /// <summary>
        /// Causes the presently stored WIDTH DIRECTION of rotation to be stored as the direction
        /// from which all rotation in terms of the x-axis will be calculated.
        /// Thereafter causes this width direction to be returned. 
        /// </summary>
        public double[] SetOrGetOldWidthDirection()
        {
            if (this.m_originalConnectorLocation == null)
                this.m_originalConnectorLocation = new ConnectorLocation();

            // Records m_widthDirection on the first call only, handing over the field's array
            // rather than a copy.
            if (this.m_originalConnectorLocation.WidthDirection == null)
                this.m_originalConnectorLocation.WidthDirection = this.m_widthDirection;

            return this.m_originalConnectorLocation.WidthDirection;
        }


        /// <summary>
        /// Copies port, geometry, cut dimensions and classification into a new LWConnector. The
        /// vectors and Dimension come from the getters, so they are fresh arrays and a new
        /// ShapeDimension. The connection method is reduced to its code, or an empty string when
        /// there is none.
        /// </summary>
        public LWConnector ToLWConnector()
        {
            LWConnector lwConnector = new LWConnector();

            lwConnector.Port                = this.Port;
            lwConnector.PortCode            = this.PortCode;
            lwConnector.Position            = this.Position;
            lwConnector.Dimension           = this.Dimension;
            lwConnector.Direction           = this.Direction;
            lwConnector.WidthDirection      = this.WidthDirection;
            lwConnector.ZaagMaat            = this.ZaagMaat;
            lwConnector.OverschuifMaat      = this.OverschuifMaat;
            lwConnector.InsteekMaat         = this.InsteekMaat;
            lwConnector.ConnectionMethodCode = this.ConnectionMethod != null ? this.ConnectionMethod.Code : string.Empty;
            lwConnector.NlSfb = NlSfb;

            return lwConnector;
        }
    }
}
