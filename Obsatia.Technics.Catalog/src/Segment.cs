/*
 * Models one straight pipe or duct run and turns it into catalog Part objects: the straight piece
 * itself, bends, trimmed elbows, holes and milled ends, plus the control-point path of a flexible
 * run. The instance keeps the dimension, length, materials, pipe system, segment subtype and one
 * chosen bending PartBase, and every builder reads that state, so the dimension, materials and
 * pipe system should be set before parts are requested. The bend builders resolve m_bending lazily
 * through SetBending() when it is still null. A flexible part's connectors, "PTS" list and "L"
 * length all come from its control points in UpdateFlexible. The static FlexBendInnerRadius is
 * shared by every Segment and feeds the flexible minimum lengths and the "BISTR" parameter.
 */
using System;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Geometry.Bending;
using Obsatia.Technics.Exceptions;
using Obsatia.Technics.Catalog.Preferences;
using System.Collections.Generic;

namespace Obsatia.Technics.Catalog
{
	public class Segment
	{
		private ShapeDimension m_dimension = new ShapeDimension(10,0,0,0);
		private double m_length = 1000;
		private Material m_pipeMaterial = new Material();
		private Material m_flexibleMaterial = new Material();
		private PartBase m_bending = null;
		private AnnotationParameterCollection m_annotationParameters = new AnnotationParameterCollection();
		private SubType m_segmentType = null;
		/// <summary>
		/// When true, SetBending(ni, st) and SetSegmentType return without calling their
		/// controllers, and ChangeFlexible skips the flexible-material check and the pipe
		/// definition reload.
		/// </summary>
		private bool m_noUseControllers = false;
		private bool m_isFlexible = false;
		private PipeSystem m_pipeSystem = null;

		/// <summary>
		/// Default angles for regular bends: 18 values from 5 to 90 in steps of 5, exposed as
		/// copies through Angles.
		/// </summary>
		private double[] m_angles = new double[18] {5,10,15,20,25,30,35,40,45,50,55,60,65,70,75,80,85,90};

		//PartFamily
		private PartFamily m_partFamily = null;
		private MaterialSizes m_materialSizes = null;
		/// <summary>
		/// Static, so one value is shared by all segments; a value that rounds to 0.0 at one
		/// decimal is treated as unset by UpdateFlexDP and MinimalFlexibleSegment.
		/// </summary>
		private static double m_flexBendInnerRadius = 0.0;

		/// <summary>
		/// Constructor
		/// </summary>
		public Segment()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="noUseControllers">True voorkomt validatie van dimensies en interpretatie </param>
		public Segment(bool noUseControllers)
		{
			m_noUseControllers = noUseControllers;
		}

		/// <summary>
		/// Reset Pipe System
		/// </summary>
		public void ReCheckSegmentProperties()
		{
			// Clears the flag first so that the pipe system assignment and ChangeFlexible below
			// run their controller lookups again, including the pipe definition reload and the
			// segment type lookup.
			m_noUseControllers = false;
			PipeSystem = m_pipeSystem;
			ChangeFlexible(IsFlexible);
		}

		/// <summary>
		/// Property length
		/// </summary>
		public double Length
		{
			get {return m_length;}
			set {m_length = value;}
		}

		/// <summary>
		/// Property dimension
		/// </summary>
		public ShapeDimension Dimension
		{
            get { return m_dimension; }
            set
            {
                m_dimension = value;
                // Only round shapes are looked up in m_materialSizes; when the nominal diameter is
                // listed there, GetDiameters overwrites the inner and outer diameters of
                // m_dimension with the catalog values, otherwise the assigned values stay.
                if (value.ShapeValue == Shape.Round.Value)
                {
                    GetDiameters(value.Diameter);
                }
            }
		}

		/// <summary>
		/// Property outer diameter
		/// </summary>
		public double OuterDiameter
		{
			get {return m_dimension.OuterDiameter;}
			set {m_dimension.OuterDiameter = value;}
		}

		/// <summary>
		/// Property inner diameter
		/// </summary>
		public double InnerDiameter
		{
			get {return m_dimension.InnerDiameter;}
			set {m_dimension.InnerDiameter = value;}
		}

		/// <summary>
		/// Property the inner radius of an flexible segment
		/// </summary>
		public static double FlexBendInnerRadius
		{
			get {return m_flexBendInnerRadius;}
			set {m_flexBendInnerRadius = value;}
		}

		/// <summary>
		/// Property material
		/// </summary>
		public Material Material
		{
			get 
			{
				// The flexible flag selects which of the two stored materials is reported; GetPart
				// and GeneratePartArticle go through this property, while GetBendIntern always
				// uses the pipe material.
				if(!m_isFlexible)
				{
					return m_pipeMaterial;
				}
				else
				{
					return m_flexibleMaterial;
				}
			}
		}


		/// <summary>
		/// Sets the materials
		/// </summary>
		/// <param name="pipeMaterial">Normal material </param>
		/// <param name="flexibleMaterial">Flexible material, its set to the normal material if null</param>
		public void SetMaterial(Material pipeMaterial, Material flexibleMaterial)
		{
			m_pipeMaterial = pipeMaterial;
			// A missing flexible material, or one with a null or empty code, falls back to the
			// pipe material, so m_flexibleMaterial is only null when pipeMaterial is null.
			if(flexibleMaterial == null || 
				flexibleMaterial.Code == null ||
				flexibleMaterial.Code == "")
			{
				m_flexibleMaterial = pipeMaterial;
			}
			else
			{
				m_flexibleMaterial = flexibleMaterial;
			}

		}

		/// <summary>
		/// Checks available bendings
		/// </summary>
		/// <param name="ni">NodeImplementation that must be used for the bending</param>
		/// <param name="st">SubType that must be used for the bending</param>
		public void SetBending(NodeImplementation ni, SubType st)
		{
			if (m_noUseControllers)
			{
				return;
			}
			// Keeps only the first PartBase the controller returns for this implementation and
			// subtype; an empty or null result clears the bending, so GetBend then retries through
			// SetBending() and throws if that also finds nothing.
			PartBaseController pbc = new PartBaseController();
			PartBaseCollection bendings = pbc.GetPartBases(ni, st);
			if(bendings != null && bendings.Count > 0)
			{
				m_bending = bendings[0];
			}
			else
			{
				m_bending = null;
			}
		}

		/// <summary>
		/// Checks available bendings
		/// </summary>
		/// <param name="bending">PartBase that must be used for the bending</param>
		public void SetBending(PartBase bending)
		{
			m_bending = bending;
		}

		/// <summary>
		/// Checks available bendings, fallback version
		/// </summary>
		public void SetBending()
		{
			if (m_pipeSystem == null)
			{
				// The parameterless overload needs a pipe system, because the bending
				// implementation is looked up from it for the current dimension.
				throw new TechnicsException(CatalogResources.PipeSystemNotSet);
			}
			
			NodeImplementation ni = m_pipeSystem.GetBendingImplementation(m_dimension);
			if (ni != null)
			{
				// Uses the first Elbow subtype of that implementation; when there is none,
				// m_bending is left as it was.
				SubTypeCollection subtypeBendings = ni.GetSubTypes(PartType.Elbow);
				if(subtypeBendings != null && subtypeBendings.Count > 0)
				{
					SubType st = subtypeBendings[0];
					SetBending(ni, st);
				}
			}
		}

		/// <summary>
		/// Property annotationparameters
		/// </summary>
		public AnnotationParameterCollection AnnotationParameters
		{
			get {return m_annotationParameters;}
			set {m_annotationParameters = value;}
		}

		/// <summary>
		/// Property the segmenttype
		/// </summary>
		public SubType SegmentType
		{
			get {return m_segmentType;}
			set {m_segmentType = value;}
		}

		/// <summary>
		/// A bending dimension fits when the segment is round, its diameter matches (a dimension
		/// diameter of 0.0 matches any), the angle is strictly below the dimension's angle (0.0
		/// allows any), and the dimension radius exceeds the segment diameter. Example: segment
		/// diameter 100 and a dimension of diameter 100, angle 90, radius 150 gives true for 45 but
		/// false for 90.
		/// </summary>
		private bool BendingAvailable(BendingDimension dimension, double angle)
		{
			if(m_dimension.ShapeValue != Shape.Round.Value)
			{
				//only round segments available as bendings
				return false;
			}
			bool bendingAvailable = false;
			if(m_dimension.Diameter == dimension.Diameter || dimension.Diameter == 0.0)
			{
				if(angle < dimension.Angle || dimension.Angle == 0.0)
				{
					if(dimension.Radius > m_dimension.Diameter)
					{
						bendingAvailable = true;
					}
				}
			}
			return bendingAvailable;
		}        

		/// <summary>
		/// Property flexible
		/// </summary>
		public bool IsFlexible
		{
			get {return m_isFlexible;}
			set {m_isFlexible = value;}
		}

		/// <summary>
		/// Creates a new part
		/// </summary>
		public Part GetPart()
		{
			return GetPart(null);
		}

		/// <summary>
		/// Creates a new part
		/// </summary>
		public Part GetPart(DisplayParameterCollection displayParameters)
		{
			// Subtype, type, domain and interpretation are copied from the segment subtype chain
			// when one is set; otherwise only the type is set to Pipe.
			Part part = new Part();
			if(m_segmentType != null)
			{
				part.SubType = m_segmentType;
				part.Type = m_segmentType.Parent;
				part.Domain = m_segmentType.Parent.Parent;
				part.Interpretation = m_segmentType.Parent.Interpretation;
			}
			else
			{
				part.Type = PartType.Pipe;
			}
			part.LengthVariable = true;
			part.DisplayApplication = "C#";
			// The display module follows the shape. A flexible round part picks one of two modules
			// depending on whether its material has Ribbels, and becomes length-fixed because its
			// length is derived from its control points. Shapes that are not round, rectangular,
			// oval or asymmetric throw.
			if(m_dimension.IsRound())
			{
				if(m_isFlexible)
				{
					if (this.Material.Ribbels)
					{
						part.DisplayModule = "Flexible";
					}
					else
					{
						part.DisplayModule = "FlexiblePipe";
					}
					part.LengthVariable = false;
				}
				else
				{
					part.DisplayModule = "Pipe";
				}
			}
			else if(m_dimension.IsRectangular())
			{
				part.DisplayModule = "RectangularDuct";
			}     
			else if(m_dimension.IsOval())
			{
				part.DisplayModule = "OvalDuct";
			}
			else if (m_dimension.IsASymmetric())
			{
				part.DisplayModule = "CableTraySection";
			}
			else
			{
				throw new TechnicsException(new Shape(m_dimension.ShapeValue).ToString() + " not supported");
			}
			// Caller display parameters are added before AddConnectors, so a "PTS" list passed in
			// here becomes the starting path of a flexible part.
			if (displayParameters != null)
			{
				part.AddDisplayParameters(displayParameters);
			}
			AddConnectors(part);
			GeneratePartArticle(part);
			


			part.AddAnnotationParameters(AnnotationParameters);
			if(m_pipeSystem != null)
			{
				part.Manufacturer = m_pipeSystem.Manufacturer;
			}
			return part;
		}

		/// <summary>
		/// Writes the "L" parameter and places the two ports at -L/2 and +L/2 on the X axis, facing
		/// outward with opposite width directions. Example: L 1000 puts port 1 at (-500,0,0) facing
		/// -X and port 2 at (500,0,0) facing +X.
		/// </summary>
		private void AddConnectors(Part part)
		{
			DisplayParameter l = SetLength(part, m_length);

			Connector connector1 = new Connector();
			connector1.ConnectionMethod = ConnectionMethod.NotApplicable;
			connector1.Dimension = m_dimension;
			connector1.Port = 1;
			connector1.Position = new double[]{-0.5 * l.DoubleValue,0, 0};
			connector1.Direction = new double[]{-1,0,0};
			connector1.WidthDirection = new double[]{0,1,0};
			part.AddConnector(connector1);
			
			Connector connector2 = new Connector();
			connector2.ConnectionMethod = ConnectionMethod.NotApplicable;
			connector2.Dimension = m_dimension;
			connector2.Port = 2;
			connector2.Position = new double[]{0.5*l.DoubleValue,0, 0};
			connector2.Direction = new double[]{1,0,0};
			connector2.WidthDirection = new double[]{0,-1,0};
			part.AddConnector(connector2);

			// Added for flexible segments
			if (m_isFlexible)
			{
				double[,] pts = new double[2,3];
				pts[1,0] = l.DoubleValue;
				double[,] initpoints = pts;
				DisplayParameter dp = part.GetDisplayParameter ("PTS");
				if(dp!=null)
				{
					// Existing "PTS" rows are read as "x;y;z" strings; a row without exactly three
					// fields stays (0,0,0) in the array.
					initpoints = new double[dp.StringList.Length, 3];
					for(int i=0 ; i<dp.StringList.Length ; i++)
					{
						string[] row = dp.StringList[i].Split(';');
						if(row.Length.Equals(3))
						{
							for (int j=0 ; j<3; j++)
							{
								initpoints[i, j] = Convert.ToDouble(row[j]);
							}
						}
					}				
				}
				else
				{
					// Without a stored path the default is a straight two-point path from the
					// origin to (L,0,0).
					double[,] initialpoints = new double[2, 3];
					initialpoints[1, 0] = l.DoubleValue;
					initpoints = initialpoints;

				}				
				UpdateFlexible(part, initpoints);	
		}
	}

		/// <summary>
		/// Always adds a new "L" display parameter and returns it so the caller can read the value
		/// it just stored.
		/// </summary>
		private static DisplayParameter SetLength(Part part, double l)
		{
			DisplayParameter dp = new DisplayParameter();
			dp.Code = "L";
            dp.Type = ParameterType.Numerical;
			dp.DoubleValue = l;
			part.AddDisplayParameter(dp);
			return dp;
		}

		/// <summary>
		/// Get length of a segment part that has already a display parameter "L"
		/// </summary>
		public static double GetLength(Part part)
		{
			DisplayParameter l = part.GetDisplayParameter("L");
			if(l != null)
			{
				return l.DoubleValue;
			}
			return 0;
		}

		/// <summary>
		/// The article number is the material name, a space and the dimension's text. When Material
		/// is null only the dimension text is used and part.Material is left unset.
		/// </summary>
		public void GeneratePartArticle(Part part)
		{
			string articleNumber = "";
			if(this.Material != null)
			{
				part.Material = this.Material;
				articleNumber = this.Material.MaterialName;
				articleNumber += " ";
			}
			part.SizeDescription = m_dimension.ToString();
			articleNumber += part.SizeDescription;
			part.ArticleNr = articleNumber;
		}

		/// <summary>
		/// Assigning through the Dimension property lets round dimensions pick up catalog diameters
		/// before the dimension is copied to every connector. Connector positions are not changed.
		/// </summary>
		public void ChangePartDimension(Part part, ShapeDimension dimension)
		{
			Dimension = dimension;
			ConnectorCollection connectors = part.GetConnectors();
			foreach(Connector connector in connectors)
			{
				connector.Dimension = Dimension;
			}
			GeneratePartArticle(part);
		}

		/// <summary>
		/// Returns a Bend
		/// </summary>
		/// <param name="angle">angle of the new bending</param>
		/// <param name="radius">inner Radius of the new bending</param>
		public Part GetBend(double angle, double radius)
		{
			if (m_bending == null)
			{
				SetBending();
			}
			if (m_bending == null)
			{
				throw new TechnicsException(CatalogResources.BendingPartNotDefined);
			}
			
			if(radius == 0.0)
			{
				radius = GetBendingRadius(angle);
			}
			return GetBendIntern(angle, radius, 0);
		}

		/// <summary>
		/// Returns a short Bend
		/// </summary>
		/// <param name="angle">angle of the new bending</param>
		/// <param name="radius">inner Radius of the new bending</param>
		/// <param name="zm2">Zaagmaat </param>
		public Part GetShortBend(double angle, double radius, double zm2)
		{
			if (m_bending == null)
			{
				SetBending();
			}
			if (m_bending == null)
			{
				throw new TechnicsException(CatalogResources.BendingPartNotDefined);
			}
			
			if(radius == 0.0)
			{
				radius = GetBendingRadius(angle);
			}
			return GetBendIntern(angle, radius, zm2);
		}

		/// <summary>
		/// Scans every bending dimension and keeps the radius of the last one that fits this
		/// segment and angle, in collection order; throws when none fits. Needs m_bending to be
		/// set, which both callers check first.
		/// </summary>
		private double GetBendingRadius(double angle)
		{
			bool foundBendingDimension = false;
			double newRadius = 0.0;
			BendingDimensionCollection bds = m_bending.NodeImplementation.GetBendingDimensions (0.0);
			foreach (BendingDimension bd in bds)
			{
				if(BendingAvailable(bd,angle))
				{
					newRadius = bd.Radius;
					foundBendingDimension = true;
				}
			}
			if(!foundBendingDimension)
			{
				throw new TechnicsException(CatalogResources.NoBendingRadius);
			}
			return newRadius;
		}

		/// <summary>
		/// Gets the max bending diameter with the current bending implementation
		/// </summary>
		public double GetMaxBendingDiameter()
		{
			// Returns 0.0 when no bending or node implementation is set, otherwise the largest
			// diameter among all bending dimensions.
			double maxDiameter = 0.0;
			if(m_bending == null || m_bending.NodeImplementation == null)
			{
				return maxDiameter;
			}
			BendingDimensionCollection bds = m_bending.NodeImplementation.GetBendingDimensions (0.0);
			foreach (BendingDimension bd in bds)
			{
				if(bd.Diameter > maxDiameter)
				{
					maxDiameter = bd.Diameter;
				}
			}
			return maxDiameter;
		}

		private Part GetBendIntern(double angle, double radius, double adaptedZm2)
		{
			// Negative angles are mirrored, so -45 and 45 give the same bend; anything above 90
			// after that throws.
			if (angle < 0) 
			{
				angle = angle * -1;
			}
			if (angle > 90) 
			{
				throw new TechnicsException(CatalogResources.NoBendsOver90Degree);
			}
			// Subtype, type, domain and interpretation all come from the bending PartBase's parent
			// chain, so m_bending must be non-null with those parents set.
			Part bend = new Part();
			bend.SubType = m_bending.Parent;
			bend.Type = bend.SubType.Parent;
			bend.Domain = bend.Type.Parent;
			bend.Interpretation = bend.Type.Interpretation;
			bend.NodeImplementation = m_bending.NodeImplementation;
			bend.LengthVariable = false;
			
			bend.DisplayApplication = m_bending.Display.DisplayApplication;
			bend.DisplayModule = m_bending.Display.DisplayModule;
            bend.Angle = angle;
			bend.Material = m_pipeMaterial;
			// The manufacturer is a fixed code here rather than the pipe system's manufacturer
			// used by GetPart.
			bend.Manufacturer = new Manufacturer { Code = "DIV" };

            DisplayParameter dpRadius = new DisplayParameter();
            dpRadius.Code = "R";
            dpRadius.Description = CatalogResources.BendingRadius;
            dpRadius.Type = ParameterType.Numerical;
            dpRadius.DoubleValue = radius; 
			bend.AddDisplayParameter(dpRadius);

			// The Bend geometry takes the angle in radians, the bend radius and half the outer
			// diameter, and supplies both ports' positions, directions, width directions and
			// zaagmaten. Example: 90 degrees becomes pi/2.
			Bend bend1 = new Bend((angle/180.0)*Math.PI, radius,m_dimension.OuterDiameter/2);
			if (adaptedZm2 != 0.0) 
			{
				// The override is set on the geometry before connector 2 copies Zm2 from it, so
				// the shortened value reaches the part.
				bend1.Zm2 = adaptedZm2;
				DisplayParameter dpShortend = new DisplayParameter();
				dpShortend.Code = "SHORT";
				dpShortend.Description = CatalogResources.Shortend;
                dpShortend.Type = ParameterType.Boolean;
				dpShortend.BoolValue = true;
				bend.AddDisplayParameter(dpShortend);
			}

			Connector connector1 = new Connector();
			connector1.ConnectionMethod = ConnectionMethod.NotApplicable;
			connector1.ConnectionMethod.FitsOnSegment = true;
			connector1.Dimension = m_dimension;
			connector1.Port = 1;
			connector1.Position = bend1.P1.ToArray();
			connector1.Direction = bend1.D1.ToArray();
			connector1.WidthDirection = bend1.WD1.ToArray();
			connector1.ZaagMaat = bend1.Zm1;
			bend.AddConnector(connector1);

			
			Connector connector2 = new Connector();
			connector2.ConnectionMethod = ConnectionMethod.NotApplicable;
			connector2.ConnectionMethod.FitsOnSegment = true;
			connector2.Dimension = m_dimension;
			connector2.Port = 2;
			connector2.Position = bend1.P2.ToArray();
			connector2.Direction = bend1.D2.ToArray();
			connector2.WidthDirection = bend1.WD2.ToArray();
			connector2.ZaagMaat = bend1.Zm2;
			bend.AddConnector(connector2);
			return bend;
		}

		/// <summary>
		/// Converts an elbow's zaagmaat back into a radius with zaagmaat / tan(angle / 2) for
		/// angles under the lower constant; between the two constants the zaagmaat is returned
		/// unchanged as the radius, and above the upper one it throws. Example: 60 degrees (about
		/// 1.047 rad) with zaagmaat 57.7 gives 57.7 / tan(0.524), about 100.
		/// </summary>
		private static double ComputeRadius(double radialAngle, double zaagmaat)
		{
			double radius = zaagmaat;
			if (radialAngle < 1.5607963267948965)
			{
				radius = zaagmaat / Math.Tan (0.5 * radialAngle);
			}
			else if (radialAngle > 1.5807963267948966)
			{
				throw new TechnicsException(CatalogResources.NoBendsOver90Degree);
			}
			return radius;
		}

		/// <summary>
		/// Property the angles used for regular bends
		/// </summary>
		public double[] Angles
		{
			get 
			{
				// The getter and setter both copy, so changing the returned or assigned array
				// later does not affect the segment's angles.
				double[] angles = new double[m_angles.GetLength(0)];
				m_angles.CopyTo(angles,0);
				return angles;
			}
			set
			{
				m_angles = new double[value.GetLength(0)];
				value.CopyTo(m_angles, 0);
			}
		}

		/// <summary>
		/// Returns all available Regular Bends of given angles
		/// </summary>
		/// <param name="angles">Array of double with angles of new regular bends</param>
		/// <returns>PartCollection with all regular bends</returns>
		public PartCollection GetBends(double[] angles)
		{
			PartCollection bends = new PartCollection();
			// Any failed precondition (a non-round shape, no bending, no node implementation, an
			// implementation that is not Bent, or no bending dimensions) returns an empty
			// collection instead of throwing.
			if(m_dimension.ShapeValue != Shape.Round.Value)
			{
				//only for round shapes
				return bends;
			}
            if (m_bending == null)
			{
				return bends;
			}
			if(m_bending.NodeImplementation == null)
			{
				return bends;
			}
			if(!m_bending.NodeImplementation.Bent)
			{
				return bends;
			}
			BendingDimensionCollection bendingDimensions = m_bending.NodeImplementation.GetBendingDimensions(0);
			if(bendingDimensions.Count == 0)
			{
				return bends;
			}
			// One bend is created for every pair of angle and fitting dimension, so an angle can
			// yield several bends or none. Because BendingAvailable needs the angle below a
			// non-zero dimension angle, an angle equal to that limit is skipped.
			foreach(double angle in angles)
			{
				foreach(BendingDimension bendingDimension in bendingDimensions)
				{
					if(BendingAvailable(bendingDimension, angle))
					{
						Part b = GetBendIntern(angle, bendingDimension.Radius, 0.0);
						if (b != null)
						{
							bends.Add(b);
						}
					}
				}
			}
			return bends;
		}

		/// <summary>
		/// Returns strimmed Regular Bends of given angles
		/// </summary>
		/// <param name="angles">Array of double with angles of new strimmed regular bends</param>
		/// <param name="parts">PartCollection with bendings to use</param>
		/// <returns>PartCollection with stripped regular bends</returns>
		public static PartCollection GetTrimmedElbows(double[] angles, PartCollection parts)
		{
			PartEvaluator pe = new PartEvaluator();
			PartCollection trimmedElbows = new PartCollection();
			// Angles that already match an elbow's angle exactly produce nothing. For any other
			// angle the elbow with the smallest larger angle is trimmed down to it and evaluated.
			// An angle above every elbow's angle is skipped.
			foreach(double angle in angles)
			{
				bool available = false;
				foreach(Part elbow in parts)
				{
					if(elbow.Angle == angle)
					{
						available = true;
						break;
					}
				}
				if(!available)
				{
					double smallestAngle = 0;
					Part currentElbow = null;
					foreach(Part elbow in parts)
					{
						if(elbow.Angle > angle)
						{
							// smallestAngle 0 means none found yet; the strict comparison keeps
							// the first elbow when several share the smallest larger angle.
							if(smallestAngle == 0 || elbow.Angle < smallestAngle)
							{
								smallestAngle = elbow.Angle;
								currentElbow = elbow;
							}
						}
					}
					if(currentElbow != null)
					{
						Part twist = CreateTrimmedElbow(angle, currentElbow);
						if(twist != null)
						{
							pe.Evaluate(twist);
							trimmedElbows.Add(twist);
						}
					}
				}
			}
			return trimmedElbows;
			
		}

		/// <summary>
		/// Derives a radius from the larger elbow's zaagmaat and angle with ComputeRadius, then
		/// rebuilds the bend geometry at the smaller angle with that radius and the connector's
		/// half outer diameter, and writes it into a value clone of the elbow. Returns null when
		/// the zaagmaat or the angle is zero, since no radius can be derived from them.
		/// </summary>
		private static Part CreateTrimmedElbow(double angle, Part greaterElbow)
		{
			int outputPort = greaterElbow.Interpretation.InputPort; 
			Connector connector = greaterElbow.GetConnector(outputPort);
			double zm = connector.ZaagMaat;
			double connectorangle = greaterElbow.Angle/180*Math.PI;
			if(zm == 0 || connectorangle == 0)
			{
				return null;
			}
			//compute radius
			double radius = ComputeRadius(connectorangle, zm);
			connectorangle = angle/180*Math.PI;
			double connectordiameter = connector.Dimension.OuterDiameter/2;
			Bend bend1 = new Bend(connectorangle, radius, connectordiameter);
			Part trimmedElbow = greaterElbow.CloneValues();
			trimmedElbow.Angle = angle;
			Connector tpConnector1 = trimmedElbow.GetConnector(trimmedElbow.Interpretation.InputPort);
			tpConnector1.Position = bend1.P1.ToArray();
			tpConnector1.Direction = bend1.D1.ToArray();
			tpConnector1.WidthDirection = bend1.WD1.ToArray();
			tpConnector1.ZaagMaat = bend1.Zm1;
			Connector tpConnector2 = trimmedElbow.GetConnector(trimmedElbow.Interpretation.OutputPort);
			tpConnector2.Position = bend1.P2.ToArray();
			tpConnector2.Direction = bend1.D2.ToArray();
			tpConnector2.WidthDirection = bend1.WD2.ToArray();
			tpConnector2.ZaagMaat = bend1.Zm2;
			return trimmedElbow;
		}

		/// <summary>
		/// Property the pipe system 
		/// </summary>
		public virtual PipeSystem PipeSystem
		{
			get {return m_pipeSystem;}
			set 
			{
                // Runs before the field changes so the check can compare the old and new pipe
                // systems.
                this.CheckSegmentType (m_pipeSystem, value);
				m_pipeSystem = value;
            }
		}

		/// <summary>
		/// A new segment type is looked up only when the new pipe system has a parent definition
		/// whose code differs from the old one's, or when the old system or its parent is missing.
		/// A null pipe system or a missing new parent leaves the segment type unchanged.
		/// </summary>
		private void CheckSegmentType (PipeSystem oldPS, PipeSystem newPS)
		{
			if (newPS == null)
			{
				return;
			}
			if (newPS.Parent == null)
			{
				return;
			}
			if (oldPS != null)
			{
				if (oldPS.Parent != null)
				{
					if (oldPS.Parent.Code == newPS.Parent.Code)
					{
						return;
					}
				}
			}
			SetSegmentType(newPS.Parent);
		}


		/// <summary>
		/// Finds the segment type for given pipe definition 
		/// </summary>
		private void SetSegmentType(PipeDefinition pipeDefinition)
		{
			if (m_noUseControllers)
			{
				return;
			}
			SubTypeController stc = new SubTypeController();
			// The lookup depends on m_isFlexible, so the flexible flag must be set before this
			// runs, as ChangeFlexible does.
			m_segmentType = stc.getSegmentType(pipeDefinition, m_isFlexible);
		}

		/// <summary>
		/// Sets the Flexible property for segment and Nodeimplementation
		/// </summary>
		/// <param name="value">Flexible value </param>
		public void ChangeFlexible(bool value)
		{
			// Flexible is only accepted for round dimensions, and, unless controllers are
			// disabled, only when the flexible material is marked Flexible; in every other case
			// the flag is forced to false.
			if(Dimension.IsRound() && (m_noUseControllers || m_flexibleMaterial.Flexible))
			{
				m_isFlexible = value;
			}
			else
			{
				m_isFlexible = false;
			}
			if (m_noUseControllers)
			{
				return;
			}
			if(PipeSystem != null)
			{
				// Works on a clone of the pipe system, so the definition reloaded below for the
				// flexible state is not written into the original pipe system object.
				PipeSystem = PipeSystem.CloneValues();
				PipeDefinitionController pdc = new PipeDefinitionController();
				PipeSystem.Parent = pdc.getPipeDefinition(PipeSystem.Parent.Id,PipeSystem.Parent.Code, m_isFlexible);
				if (!Dimension.IsRound())
				{
					PipeSystem.Parent.Flexible = false;
				}
				SetSegmentType(PipeSystem.Parent);
			}
		}

		/// <summary>
		/// the PartFamily used for the Segment
		/// </summary>
		public PartFamily PartFamily
		{
			get {return m_partFamily;}
			set {m_partFamily = value;}
		}

		/// <summary>
		/// the MaterialSizes used for the Segment
		/// </summary>
		public MaterialSizes MaterialSizes
		{
			get {return m_materialSizes;}
			set {m_materialSizes = value;}
		}

        /// <summary>
        /// Returns false and changes nothing when the sizes, their diameter collection or the given
        /// diameter are missing; otherwise copies the listed inner and outer values into
        /// m_dimension.
        /// </summary>
        private bool GetDiameters(double diameter)
        {
            if (m_materialSizes == null)
            {
                return false;
            }
            if (m_materialSizes.DiameterCollection == null)
            {
                return false;
            }
            if (!m_materialSizes.DiameterCollection.Contains(diameter))
            {
                return false;
            }
            Diameter d = m_materialSizes.DiameterCollection[diameter];
            m_dimension.InnerDiameter = d.ValueInner;
            m_dimension.OuterDiameter = d.ValueOuter;
            return true;
        }

		/// <summary>
		/// Creates a new part with milling
		/// </summary>
		public Part GetDrilledPart(ShapeDimension tpdimensionBegin, ShapeDimension tpdimensionEnd, DrilledConnection milledBegin, DrilledConnection milledEnd, double[] tpDirectionBegin, double[] tpDirectionEnd)
		{
			// Builds the normal straight part first, then decorates its ports: port 1 is the begin
			// and port 2 the end.
			Part part = this.GetPart();
			SetDrilled (tpdimensionBegin, tpdimensionEnd, part, milledBegin, milledEnd, tpDirectionBegin, tpDirectionEnd);
			return part;
		}

		private static void SetDrilled(ShapeDimension tpdimensionBegin, ShapeDimension tpdimensionEnd, Part drilledPart, DrilledConnection milledBegin, DrilledConnection milledEnd, double[] tpDirectionBegin, double[] tpDirectionEnd)
		{
			Connector part1 = drilledPart.GetConnector(1);
			// Each end is decorated only when its dimension is not Null and its milling, connector
			// and direction are all present; otherwise that connector keeps its plain connection
			// method.
			if(!tpdimensionBegin.IsNull() && milledBegin != null && part1 != null && tpDirectionBegin != null)
			{
				part1.ConnectionMethod = milledBegin.GetConnectionMethod();
				part1.AddDisplayParameter(milledBegin.GetImplementationParameter());
				part1.AddDisplayParameters(milledBegin.GetSegmentDimensionParameters(tpdimensionBegin));
				part1.AddDisplayParameter(milledBegin.GetMillingDirectionParameter(tpDirectionBegin));
			}
			Connector part2 = drilledPart.GetConnector(2);
			if(!tpdimensionEnd.IsNull() && milledEnd != null && part2 != null && tpDirectionEnd != null)
            {
				part2.ConnectionMethod = milledEnd.GetConnectionMethod();
				part2.AddDisplayParameter(milledEnd.GetImplementationParameter());
				part2.AddDisplayParameters(milledEnd.GetSegmentDimensionParameters(tpdimensionEnd));
				part2.AddDisplayParameter(milledEnd.GetMillingDirectionParameter(tpDirectionEnd));
			}
		}

		/// <summary>
		/// Updates a part with milling for begin or end of the part
		/// </summary>
		public void SetDrilled(Part part, bool begin, ShapeDimension tpDimension, DrilledConnection milled, double[] tpDirection)
		{
			if(begin)
			{
				// The unused end gets ShapeDimension.Null and nulls, so the shared routine skips
				// it and leaves that connector untouched.
				SetDrilled (tpDimension, ShapeDimension.Null, part, milled, null, tpDirection, null); 
			}
			else
			{
				SetDrilled(ShapeDimension.Null, tpDimension, part, null, milled, null, tpDirection); 
			}
		}


		/// <summary>
		/// Creates a new part with milling
		/// </summary>
		public Part GetHole(PartBase partBase, ConnectionMethod cm1, ConnectionMethod cm2, ShapeDimension dimension)
		{
			// Creates a length-fixed, non-persisted 90-degree part from the given PartBase. Both
			// ports sit at the origin facing opposite ways along X, and only port 2 carries a
			// dimension.
			Part hole = new Part();
			hole.SubType = partBase.Parent;
			hole.Type = hole.SubType.Parent;
			hole.Domain = hole.Type.Parent;
			hole.Interpretation = hole.Type.Interpretation;
			hole.NodeImplementation = partBase.NodeImplementation;
			hole.LengthVariable = false;
			hole.DisplayApplication = partBase.Display.DisplayApplication;
			hole.DisplayModule = partBase.Display.DisplayModule;
            hole.Angle = 90;
			hole.Persist = false;
			Connector connector1 = new Connector();
			connector1.ConnectionMethod = cm1;
			connector1.ConnectionMethod.FitsOnSegment = true;
			connector1.Dimension = ShapeDimension.Null;
			connector1.Port = 1;
			connector1.Position = new double[3];
			connector1.Direction = new double[]{-1,0,0};
			connector1.WidthDirection = new double[]{0,1,0};
			connector1.ZaagMaat = 0;
			hole.AddConnector(connector1);
			Connector connector2 = new Connector();
			connector2.ConnectionMethod = cm2;
			connector2.ConnectionMethod.FitsOnSegment = true;
			connector2.Dimension = dimension;
			connector2.Port = 2;
			connector2.Position = new double[3];
			connector2.Direction = new double[]{1,0,0};
			connector2.WidthDirection = new double[]{0,-1,0};
			connector2.ZaagMaat = 0;
			hole.AddConnector(connector2);
			return hole;
		}

		#region flexible
		/// <summary>
		/// Update the flexible part for begin and end orientation
		/// </summary>
		public static void UpdateFlexible(Part part, double[,] controlPoints)
		{
			// Parts with fewer than two connectors, or paths with fewer than two points or rows
			// not three wide, are left unchanged without an error.
			if (part.GetConnectors().Count < 2)
			{
				return;
			}
			if (controlPoints.GetLength(0) < 2)
			{
				return;
			}
			if (controlPoints.GetLength(1) != 3)
			{
				return;
			}
			UpdateFlexConnectors (part, controlPoints);
			UpdateFlexDP (part, controlPoints);
		}


		/// <summary>
		/// Update the flexible connectors for begin and end orientation
		/// </summary>
		private static void UpdateFlexConnectors(Part part, double[,] controlPoints)
		{
			// update connectors
			Connector cn1 = part.GetConnector(1);
			// Port 1 goes to the origin and faces back along the first path leg, from point 1
			// towards point 0.
			cn1.Position = new double[3];
			Vector oldCn1Direction = new Vector(cn1.Direction);
			cn1.Direction = new double[3] { controlPoints[0,0]-controlPoints[1,0], 
												controlPoints[0,1]-controlPoints[1,1], 
												controlPoints[0,2]-controlPoints[1,2]};
			// The old direction is captured before the overwrite so the width direction can be
			// turned along with it.
			cn1.WidthDirection = NewWidthDirection (oldCn1Direction, new Vector(cn1.WidthDirection), new Vector(cn1.Direction)).ToArray();

			Connector cn2 = part.GetConnector(2);
			int lastpos = controlPoints.GetLength(0)-1;
			int lastprevpos = controlPoints.GetLength(0)-2;
			// Port 2 is placed at the sum of the first and last control points. Example: points
			// (0,0,0) and (1000,0,0) put it at (1000,0,0).
			cn2.Position = new double[3] { controlPoints[0,0]+controlPoints[lastpos,0], 
												controlPoints[0,1]+controlPoints[lastpos,1], 
												controlPoints[0,2]+controlPoints[lastpos,2]};
			oldCn1Direction = new Vector(cn2.Direction);
			// Port 2 faces along the last leg, from the second-to-last point to the last one.
			cn2.Direction = new double[3] { controlPoints[lastpos,0]-controlPoints[lastprevpos,0], 
												controlPoints[lastpos,1]-controlPoints[lastprevpos,1], 
												controlPoints[lastpos,2]-controlPoints[lastprevpos,2]};
			cn2.WidthDirection = NewWidthDirection (oldCn1Direction, new Vector(cn2.WidthDirection), new Vector(cn2.Direction)).ToArray();
		}

		/// <summary>
		/// Flattens the points into an x,y,z list stored as "PTS", writes the summed path length
		/// into "L", and keeps "BISTR" in line with the static inner radius.
		/// </summary>
		private static void UpdateFlexDP(Part part, double[,] controlPoints)
		{
			// update DisplayParameters
			double[] controlPointslist = new double[3*((controlPoints.GetUpperBound(0))+1)];
			double length = 0;
			// Length is measured from the origin, so a first point away from the origin adds its
			// distance from the origin. Example: (0,0,0), (300,0,0), (300,400,0) gives 300 + 400 =
			// 700.
			Point oldPoint = new Point(0,0,0); 
			for(int i = 0; i < controlPoints.GetUpperBound(0) + 1; i++)
			{
				Point point = new Point(controlPoints[i,0], controlPoints[i,1], controlPoints[i,2]);
				length += (new Vector(point-oldPoint)).Length;
				int p = i*3;
				controlPointslist[p] = controlPoints[i,0];
				controlPointslist[p+1] = controlPoints[i,1];
				controlPointslist[p+2] = controlPoints[i,2];
				oldPoint = new Point(point);
			}
			part.AddDisplayParameter(new DisplayParameter("PTS", ParameterType.NumericalList, controlPointslist));
			DisplayParameter lengthDP = part.GetDisplayParameter("L");
			if(lengthDP != null)
			{
				lengthDP.DoubleValue = length;
			}
			else
			{
				part.AddDisplayParameter(new DisplayParameter("L", ParameterType.Numerical, length));
			}
			DisplayParameter bendInnerRadiusDP = part.GetDisplayParameter ("BISTR");
			if(bendInnerRadiusDP != null)
			{
				bendInnerRadiusDP.DoubleValue = Segment.FlexBendInnerRadius;
			}
			else
			{
				// A missing "BISTR" is only added when the shared radius is non-zero at one
				// decimal; an existing one is always overwritten, even with zero.
				if (Math.Round(Segment.FlexBendInnerRadius,1) != 0.0)
				{
					part.AddDisplayParameter(new DisplayParameter("BISTR", ParameterType.Numerical, Segment.FlexBendInnerRadius));
				}
			}
		}

		/// <summary>
		/// Gets an array pf points 
		/// </summary>
		public static double[,] GetFlexiblePoints(Part part)
		{
			// Points are stored either as a numerical list of x,y,z triples or as "x;y;z" strings;
			// a missing parameter or any other type yields an empty 0x3 array.
			DisplayParameter flexPart = part.GetDisplayParameter("PTS");
			if(flexPart == null)
			{
				return new double[0,3];
			}
            switch (flexPart.Type)
			{
                case ParameterType.NumericalList:
					return GetFlexiblePointsFromNumericalList (flexPart);
                case ParameterType.TextList:
					return GetFlexiblePointsFromTextList (flexPart);
			}
			return new double[0,3];
		}

		private static double[,] GetFlexiblePointsFromTextList(DisplayParameter pts)
		{
			string[] points = pts.StringList;
			double[,] oripoints = new double[points.GetLength(0),3];
			for(int i = 0; i < points.GetLength(0); i++)
			{
				// Each string must hold at least three ';'-separated numbers, parsed with
				// Double.Parse and the current culture.
				string[] pointarray = points[i].Split(';');
				oripoints[i,0] = Double.Parse(pointarray[0]);
				oripoints[i,1] = Double.Parse(pointarray[1]);
				oripoints[i,2] = Double.Parse(pointarray[2]);
			}
			return oripoints;
		}

		private static double[,] GetFlexiblePointsFromNumericalList(DisplayParameter pts)
		{
			double[] points = pts.DoubleList;
			// Integer division drops trailing values that do not complete a triple. Example: 7
			// values give 2 points.
			double[,] oripoints = new double[points.GetLength(0) / 3,3];
			for(int i = 0; i < oripoints.GetLength(0); i++)
			{
				int pos = i*3;
				oripoints[i,0] = points[pos];
				oripoints[i,1] = points[pos+1];
				oripoints[i,2] = points[pos+2];
			}
			return oripoints;
		}

		/// <summary>
		/// Computes the width direction for a new direction from a normal
		/// </summary>
		/// <param name="direction">vector1</param>
		/// <param name="widthDirection">width vector1</param>
		/// <param name="newDirection">vector2</param>
		/// <returns></returns>
		public static Vector NewWidthDirection(Vector direction, Vector widthDirection, Vector newDirection)
		{
			// When the direction is unchanged the width direction is kept, and when it is reversed
			// the width direction is flipped. Otherwise it is rotated by the angle between the
			// directions about their cross product, so it turns with the direction.
			Vector newWidthDirection;
			// test codirectional
			if (direction.IsCodirectionalTo(newDirection))
			{
				newWidthDirection = widthDirection;
				// test contradirectional
			}
			else if (direction.IsCodirectionalTo(newDirection.MultiplyBy(-1.0)))
			{
				newWidthDirection = widthDirection.MultiplyBy(-1.0);
				// non contradirectional
			}
			else
			{
				// compute a width direction perpendicular to the new direction
				double radangle = newDirection.GetAngleTo(direction);
				Vector rotateaxis = direction.CrossProduct(newDirection);
				newWidthDirection = widthDirection.RotateBy(radangle, rotateaxis);
			}
			return newWidthDirection;
		}
		
		/// <summary>
		/// Calculate the minimum length of a flexible sement based on the outer diameter
		/// </summary>
		/// <returns>minimum length</returns>
		public double MinimalFlexibleSegment()
		{
			return MinimalFlexibleSegment(false);
		}
		
		/// <summary>
		/// Calculate the minimum length of a flexible sement based on the outer diameter
		/// </summary>
		/// <returns>minimum length</returns>
		public double MinimalFlexibleSegment(bool manual)
		{
			// The minimum is 0.751 times the outer diameter, or 1.001 times it for manual routing,
			// raised to inner radius plus half the outer diameter when FlexBendInnerRadius is set.
			// Example: outer diameter 100 gives 75.1 or 100.1, and radius 200 raises both to 250.
			double minimumLength = 0.0;
			if (!manual)
			{
				minimumLength = 0.751 * m_dimension.OuterDiameter;
			}
			else
			{
				minimumLength = 1.001 * m_dimension.OuterDiameter;
			}
			if (Math.Round(Segment.FlexBendInnerRadius, 1) != 0.0)
			{
				return Math.Max (Segment.FlexBendInnerRadius+(0.5 * m_dimension.OuterDiameter), minimumLength);
			}
			else
			{
				return minimumLength;
			}
		}
		
		/// <summary>
		/// Calculate the flexible zaagmaat based on a minimum (inner radius) and a radius angle
		/// </summary>
		/// <param name="minimalFlexibleSegment">minimum length</param>
		/// <param name="radialAngle">radial angle</param>
		/// <returns>zaagmaat</returns>
		public static double FlexibleZaagmaat(double minimalFlexibleSegment, double radialAngle)
		{
			// Uses minimum × tan(angle / 2) below the lower constant and returns the minimum
			// unchanged between the two constants; above the upper one it throws. Example: minimum
			// 75.1 and 60 degrees give 75.1 × tan(0.524), about 43.4.
			double zaagmaat = minimalFlexibleSegment;
			if (radialAngle < 1.5607963267948965)
			{
				zaagmaat = minimalFlexibleSegment * Math.Tan (0.5 * radialAngle);
			}
			else if (radialAngle > 1.5807963267948966)
			{
				throw new TechnicsException(CatalogResources.NoBendsOver90Degree);
			}
			return zaagmaat;
		}
		
		/// <summary>
		/// Maximal flexible angle
		/// </summary>
		/// <returns>maximum angle</returns>
		public static double MaximalFlexibleAngle()
		{
			return 1.5739379194484864;
		}
		
		/// <summary>
		/// Compute the maximal angles in the path of the flexible pipe.
		/// </summary>
		/// <returns>true if the angles fulfill the maximal criteria</returns>
		public bool MaximalAngle(PointCollection pathPoints)
		{
			// Paths with fewer than three points have no corner and pass. Otherwise each turn
			// between consecutive legs must not exceed MaximalFlexibleAngle.
			if (pathPoints.Count < 3)
			{
				return true;
			}
			Point beginPoint = new Point(pathPoints[0]);
			Vector beginVector = new Vector(pathPoints[1]-beginPoint);
			beginPoint = new Point(pathPoints[1]);
			for (int i = 2; i < pathPoints.Count; i++)
			{
				Vector endVector = new Vector(pathPoints[i]-beginPoint);
				if (endVector.GetAngleTo(beginVector) > MaximalFlexibleAngle())
				{
					return false;
				}
				beginPoint = new Point(pathPoints[i]);
				beginVector = endVector;
			}
			return true;
		}
		
		/// <summary>
		/// Compute the minimum segment length in the path of the flexible pipe.
		/// </summary>
		/// <returns>true if the length fulfill the minimum criteria</returns>
		public bool MinimalSegmentLength(PointCollection pathPoints)
		{
			// Fewer than two points fail here, unlike MaximalAngle. Each leg is checked against
			// the turns at its two ends, and both end legs count a straight (zero) turn at the
			// outer end.
			if (pathPoints.Count < 2)
			{
				return false;
			}
			Point beginPoint = new Point(pathPoints[0]);
			Vector beginVector = new Vector(pathPoints[1]-beginPoint);
			beginPoint = new Point(pathPoints[1]);
			double newAngle = 0;
			double oldAngle = 0;
			for (int i = 2; i < pathPoints.Count; i++)
			{
				Vector endVector = new Vector(pathPoints[i]-beginPoint);
				// newAngle is the turn at the end of the leg held in beginVector, and oldAngle is
				// the turn at its start, so the pair describes that one leg.
				newAngle = endVector.GetAngleTo(beginVector);
				if (newAngle > MaximalFlexibleAngle())
				{
					return false;
				}
				// Compute the distance between the 2 points; check with the angles
				if (!CheckDistance(oldAngle,newAngle,beginVector.Length))
				{
					return false;
				}
				beginPoint = new Point(pathPoints[i]);
				beginVector = endVector;
				oldAngle = newAngle;
			}
			// last check for the distance between the 2 points; check with the angles
			if (!CheckDistance(oldAngle, 0, beginVector.Length))
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Check the distance between two points w.r.t. the entering and exit angles
		/// </summary>
		public bool CheckDistance (double beginAngle, double endAngle, double length)
		{
			// Turns that round to 0 or 3.14 at two decimals count as straight and need no
			// zaagmaat. A leg passes when it is at least as long as the zaagmaten of its two real
			// turns added together. Example: two 60-degree turns with minimum 75.1 need about 43.4
			// + 43.4 = 86.8.
			bool beginCheck = ((Math.Round(beginAngle,2) != 0) && (Math.Round(beginAngle,2) != 3.14));
			bool endCheck =  ((Math.Round(endAngle,2) != 0) && (Math.Round(endAngle,2) != 3.14));
			if ((!beginCheck) && (!endCheck))
			{
				return true;
			}
			double beginZm = 0;
			double endZm = 0;
			if (beginCheck)
			{
				beginZm = FlexibleZaagmaat(MinimalFlexibleSegment(), beginAngle);
			}
			if (endCheck)
			{
				endZm = FlexibleZaagmaat(MinimalFlexibleSegment(), endAngle);
			}
			return length >= (beginZm + endZm);
		}
		#endregion
	}
}
