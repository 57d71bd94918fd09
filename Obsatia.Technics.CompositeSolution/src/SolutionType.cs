/*
 * Describes what one solving step should produce. Each non-default constructor sets a code and
 * exactly one kind flag: part type, specific part, dimension, connection check, material
 * transitions or segment splitting. Settable properties then add the parameters that SingleSolver
 * passes on to SilentSolution. PartType, Part, Division and the kind flags other than material and
 * unite segments have no setter, so they are fixed by the constructor used.
 */
using Obsatia.Technics.Catalog;
using Obsatia.Technics.Catalog.Preferences.MaterialTransition;
using Obsatia.Technics.Geometry.Division;
using Obsatia.Technics.CompositeSolution.Solutions;

namespace Obsatia.Technics.CompositeSolution {

	public class SolutionType {

		/// <summary>
		/// The parameterless constructor leaves this default code in place and raises no kind flag.
		/// </summary>
		private string m_code = "nvt";
		private bool m_removeExistingFittings = true;
		private PartType m_partType;
		private bool m_isPartType;
		private bool m_isPart;
		private bool m_isDimension;
		private bool m_isCheckConnections;
		private bool m_isSplitSegments;
		private bool m_isUniteSegments;
		private bool m_generateElbowPathOptions;
		private Part m_part;
		private double m_angle;
		/// <summary>
		/// Dimensions start as ShapeDimension.Null rather than null, until they are set.
		/// </summary>
		private ShapeDimension m_dimension = ShapeDimension.Null;
		private ShapeDimension m_branchDimension = ShapeDimension.Null;
		private ShapeDimension m_outputDimension = ShapeDimension.Null;
		/// <summary>
		/// Defaults to 1.0. The connection check constructor replaces it.
		/// </summary>
		private double m_constructionGap = 1.0;
		private bool m_addSpecification = true;
		private bool m_branchConnectionWithBranchPart = false;
		private PressureIncrement m_pressureIncrement;
		private ConnectionMethod m_connectionMethod;
		private ConnectionMethod m_contraMethod;
		private SewerTurn m_sewerTurn;
		private bool m_material;
		private TransitionCollection m_materialSizeTransitions;
		private SegmentDivision m_division;
		private bool m_rectangularToRound;
		private ElbowType m_elbowType;
		private bool m_collectionPipe;
		private bool m_verticalPart;
		private bool m_risingPart;

		
		/// <summary>
		/// Only this constructor sets PartType and IsPartType. With any other constructor PartType
		/// stays null, which is why SingleSolver checks IsPartType before reading it.
		/// </summary>
		public SolutionType(PartType partType) {
			m_code = partType.Code;
			m_partType = partType;
			m_isPartType = true;
		}
		
		public SolutionType(Part part) {
			m_code = "Part";
			m_part = part;
			m_isPart = true;
		}
		
		public SolutionType() {
		}
		
		public SolutionType(ShapeDimension dimension) {
			m_code = "dimension";
			m_dimension = dimension;
			m_isDimension = true;
		}
		
		/// <summary>
		/// This overload takes a double, so a numeric argument selects the connection check kind.
		/// </summary>
		public SolutionType(double constructionGap) {
			m_code = "connection";
			m_constructionGap = constructionGap;
			m_isCheckConnections = true;
		}
		
		public SolutionType(TransitionCollection materialSizes) {
			m_code = "material";
			m_materialSizeTransitions = materialSizes;
			m_material = true;
			m_addSpecification = true;
		}
		
		public SolutionType(SegmentDivision division) {
			m_code = "splitSegments";
			m_isSplitSegments = true;
			m_division = division;
		}
		
		public bool AddSpecification {
			get { return m_addSpecification; }
			set { m_addSpecification = value;}
		}

		public bool IsMaterial {
			get { return m_material; }
			set { m_material = value;}
		}

		public TransitionCollection MaterialSizeTransitions {
			get { return m_materialSizeTransitions; }
			set { m_materialSizeTransitions = value;}
		}
		
		public string Code {
			get { return m_code; }
		}
		
		public PartType PartType {
			get { return m_partType; }
		}

		public bool IsPartType {
			get { return m_isPartType; }
		}

		public bool GenerateElbowPathOptions {
			get { return m_generateElbowPathOptions; }
			set { m_generateElbowPathOptions = value; }
		}

		public bool IsCheckConnections {
			get { return m_isCheckConnections; }
		}
		
		public Part Part {
			get { return m_part; }
		}
		
		public bool IsPart {
			get { return m_isPart; }
		}
		
		public bool IsDimension {
			get { return m_isDimension; }
		}

		public double Angle {
			get { return m_angle; }
			set { m_angle = value; }
		}
		
		public ShapeDimension Dimension {
			get { return m_dimension; }
			set { m_dimension = value; }
		}	      	      

		public ShapeDimension BranchDimension {
			get { return m_branchDimension; }
			set { m_branchDimension = value; }
		}	      

		public ShapeDimension OutputDimension {
			get { return m_outputDimension; }
			set { m_outputDimension = value; }
		}	      

		public PressureIncrement PressureIncrement {
			get { return m_pressureIncrement; }
			set { m_pressureIncrement = value;}
		}
		
		public ConnectionMethod ConnectionMethod {
			get { return m_connectionMethod; }
			set { m_connectionMethod = value; }
		}
		
		public ConnectionMethod ContraMethod {
			get { return m_contraMethod; }
			set { m_contraMethod = value; }
		}	      

		public bool RectangularToRound {
			get { return m_rectangularToRound; }
			set { m_rectangularToRound = value; }
		}

		public SewerTurn SewerTurn {
			get { return m_sewerTurn; }
			set { m_sewerTurn = value; }
		}

		public double ConstructionGap {
			get { return m_constructionGap; }
			set { m_constructionGap = value; }
		}

		public bool RemoveExistingFittings {
			get { return m_removeExistingFittings; }
			set { m_removeExistingFittings = value;}
		}
		
		public bool IsSplitSegments {
			get { return m_isSplitSegments; }
		}

		public bool IsUniteSegments {
			get { return m_isUniteSegments; }
			set { m_isUniteSegments = value; }
		}

		public SegmentDivision Division {
			get { return m_division; }
		}

		public ElbowType ElbowType {
			get { return m_elbowType; }
			set { m_elbowType = value; }
		}

		public bool CollectionPipe {
			get { return m_collectionPipe; }
			set { m_collectionPipe = value; }
		}

		public bool VerticalPart {
			get { return m_verticalPart; }
			set { m_verticalPart = value; }
		}

		public bool RisingPart {
			get { return m_risingPart; }
			set { m_risingPart = value; }
		}

		public bool BranchConnectionWithBranchPart {
			get { return m_branchConnectionWithBranchPart; }
			set { m_branchConnectionWithBranchPart = value; }
		}

	}
	
}
