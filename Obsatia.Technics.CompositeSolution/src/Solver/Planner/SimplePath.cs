/*
 * Builds candidate routes from a begin point to an end point and checks them, each route being a
 * list of corner points. A caller picks a candidate with SetNextOption or by calling one of the
 * public Set... methods. Each option method first calls ResetPath, which builds a fresh
 * RouteABCDESlope from the current begin, end, directions, slope and slope mode. It then asks that
 * route for its segment factors and, on success, passes the route's begin, orthogonal and end
 * vectors in a fixed order to SetNewPath. SetNewPath walks those vectors from Begin, skips short
 * ones and checks each change of direction with CheckBranchAngle against BranchAngles, leaving the
 * corners in Path and the verdict in ValidPath. All inputs must be set before an option runs,
 * because ResetPath reads them at that moment.
 */
using System;
using Obsatia.Technics.Geometry;
using Obsatia.Technics.Catalog;

namespace Obsatia.Technics.CompositeSolution.Solver.Planner
{
	public class SimplePath
	{
		/// <summary>
		/// Built-in options are numbered 0 to 21 and handled by the switch in
		/// SetNextSimplePathOption; higher numbers go to a derived class, so this count must change
		/// together with that switch.
		/// </summary>
		private const int SimplePathOptionCount = 22;
		/// <summary>
		/// Route vectors with a length up to and including this value are treated as absent by
		/// SetNewPath: they add no point and get no angle check.
		/// </summary>
		private double m_tolerance = 1.0;

		// default instances
		private Point m_begin;
		private Point m_end;
		private Vector m_endDirection;
		private Vector m_beginDirection;
		/// <summary>
		/// Maximum length of a last leg that runs straight back against EndDirection; a longer one
		/// rejects the candidate in SetNewPath.
		/// </summary>
		private double m_endLength;
		/// <summary>
		/// Maximum length of a first leg that runs straight back against BeginDirection; a longer
		/// one rejects the candidate in SetNewPath.
		/// </summary>
		private double m_beginLength;
		/// <summary>
		/// Passed to the begin factor methods; exactly zero means the begin vector is left out of
		/// the candidate.
		/// </summary>
		private double m_extraBeginLength;
		/// <summary>
		/// Passed to the end factor methods; exactly zero means the end vector is left out of the
		/// candidate.
		/// </summary>
		private double m_extraEndLength;
		/// <summary>
		/// When true, SetNewPath skips the final turn check from the last leg into EndDirection.
		/// </summary>
		private bool m_hideEndAngle;
		/// <summary>
		/// Enables the last fallback in CheckBranchAngle, which accepts any angle up to
		/// MaxFreeBranchAngle.
		/// </summary>
		private bool m_freeBranchAngle;
		private double m_slope;
		private SlopeMode m_slopeMode;
		/// <summary>
		/// Each option method sets this from the route factor result, and SetNewPath then
		/// overwrites it; it is false whenever Path was cleared for an illegal turn or a reversed
		/// leg that is too long.
		/// </summary>
		private bool m_validPath;

		// calculated path
		private PointCollection m_path = new PointCollection();
		/// <summary>
		/// Allowed turn angles, in radians, besides straight on and straight back; CheckBranchAngle
		/// uses them, and their AngleTolerance comes from Slope.
		/// </summary>
		private BranchAngleCollection m_branchAngles = new BranchAngleCollection();
		/// <summary>
		/// Upper limit in radians for free angles; it is compared with the angle after rounding to
		/// two decimals.
		/// </summary>
		private Double m_maxFreeBranchAngle = Math.PI / 2;

		private PathOption m_pathOption = PathOption.Ortho;

		/// <summary>
		/// Rebuilt by ResetPath for every option, so it stays null until the first option has run.
		/// </summary>
		private RouteABCDESlope m_route;

        private PointCollection m_extraPath = new PointCollection();

		// Getters

		public Point Begin
		{
			get { return m_begin; }
			set { m_begin = value; }
		}
		public Point End
		{
			get { return m_end; }
			set { m_end = value; }
		}
		public Vector EndDirection
		{
			get { return m_endDirection; }
			set { m_endDirection = value; }
		}
		public Vector BeginDirection
		{
			get { return m_beginDirection; }
			set { m_beginDirection = value; }
		}
		public Double EndLength
		{
			get { return m_endLength; }
			set { m_endLength = value; }
		}
		public Double BeginLength
		{
			get { return m_beginLength; }
			set { m_beginLength = value; }
		}
		public Double ExtraBeginLength
		{
			get { return m_extraBeginLength; }
			set { m_extraBeginLength = value; }
		}
		public Double ExtraEndLength
		{
			get { return m_extraEndLength; }
			set { m_extraEndLength = value; }
		}
		public BranchAngleCollection BranchAngles
		{
			get { return m_branchAngles; }
			set { m_branchAngles = value; }
		}
		public Boolean HideEndAngle
		{
			get { return m_hideEndAngle; }
			set { m_hideEndAngle = value; }
		}

		public Boolean FreeBranchAngle
		{
			get { return m_freeBranchAngle; }
			set { m_freeBranchAngle = value; }
		}
		public double MaxFreeBranchAngle
		{
			get { return m_maxFreeBranchAngle; }
			set { m_maxFreeBranchAngle = value; }
		}
		public Double Slope
		{
			get { return m_slope; }
			set
			{
				m_slope = value;
				// The tolerance goes to the collection held at this moment, so a BranchAngles
				// assigned after Slope keeps its own tolerance. Example: Slope 0.01 gives about
				// 0.01745 + 0.0100 = 0.0275 rad. A slope beyond ±1 makes Math.Asin return NaN, and
				// then no angle falls within tolerance.
				m_branchAngles.AngleTolerance = BranchAngleCollection.RadialAngleTolerance(value);
			}
		}
		public SlopeMode SlopeMode
		{
			get { return m_slopeMode; }
			set { m_slopeMode = value; }
		}
		public PathOption PathOption
		{
			get { return m_pathOption; }
			// The option methods write the field directly; derived classes can set it through this
			// setter.
			protected set
			{
				m_pathOption = value;
			}
		}
		public PointCollection Path
		{
			// Returns the live collection, which the next option clears and refills, so a result
			// that must outlast the next option has to be copied out first.
			get { return m_path; }
		}
		public Boolean ValidPath
		{
			get { return m_validPath; }
			set { m_validPath = value; }
		}

        public PointCollection ExtraPath
        {
            get { return m_extraPath; }
        }
		// Updater methods

		protected void ResetPath()
		{
			// Drops the previous candidate and marks it invalid, so an option whose factor call
			// fails ends with an empty, invalid path.
			m_path.Clear();
			m_validPath = false;
			// A new route is built from the current inputs for every option, so factors from an
			// earlier option never carry over.
			m_route = new RouteABCDESlope(
				new Point(m_begin), new Point(m_end),
				new Vector(m_beginDirection), new Vector(m_endDirection),
				m_slope, m_slopeMode);
		}

		/// <summary>
		/// Turns a sequence of route vectors into corner points, starting at Begin and heading
		/// along BeginDirection. Vectors no longer than m_tolerance are skipped. The first kept
		/// vector either runs straight back against BeginDirection, in which case it must fit
		/// within BeginLength and gets no angle check, or Begin itself is added before it. The last
		/// kept vector may run straight back against EndDirection within EndLength, and then adds
		/// no point. Every other kept vector needs an allowed turn from the previous direction. On
		/// any failure the path is cleared, ValidPath becomes false and the method returns at once.
		/// </summary>
		public void SetNewPath(Vector[] routeArray)
		{
			// Prepare
			m_path.Clear();
			// The path is assumed valid until a check fails. If no vector is longer than the
			// tolerance, nothing is added and Path stays empty, yet it can still be valid if the
			// end angle check passes.
			m_validPath = true;

			// Add ortho plus cross vectors starting at begin coordinate and point.
			Point lastPoint = m_begin;
			Vector lastDirection = m_beginDirection;

            int i = 0;
          
            int firstPart = 0;
            int lastPart = 0;
          
             bool firstPartFound = false;
          
            // First pass: find the indices of the first and last vectors longer than the
            // tolerance, because the reversal rules below apply only to those two. Example:
            // lengths 0.5, 200, 0, 300, 0.2 give firstPart 1 and lastPart 3. With no long vector,
            // both stay 0.
            for (i = 0; i < routeArray.Length; i++)
            {

                if (routeArray[i].Length > m_tolerance)
                {
                    if (!firstPartFound)
                    {
                        firstPartFound = true;
                        firstPart = i;
                    }
                        lastPart = i;

                }
            }
            for(i=0;i < routeArray.Length; i++)
            {
                 Vector direction = routeArray[i];
              
                if (direction.Length > m_tolerance)
                {
                    if (i == firstPart)
                    {
                        // A rounded angle equal to 3.14 means the vector points opposite
                        // BeginDirection; any angle from about 3.135 to 3.145 rad qualifies, and π
                        // itself rounds to 3.14.
                        if (Math.Round(direction.GetAngleTo(m_beginDirection), 2) == 3.14)
                        {
                            // Running back is allowed only up to BeginLength; a longer reversal
                            // invalidates the whole candidate.
                            if (direction.Length > m_beginLength)
                            {
                                m_path.Clear();
                                m_validPath = false;
                                return;
                            }

                            // do add direction
                            lastPoint = lastPoint + direction;
                            m_path.Add(lastPoint);
                            // The continue skips the checks below and keeps lastDirection at
                            // BeginDirection, so the next turn is measured against BeginDirection.
                            // Begin itself is not added here, so the path starts at the reversed
                            // point.
                            continue;

                        }
                        else
                        {
                            // begin at left over direction
                            m_path.Add(lastPoint);
                        }
                    }


                    // The last kept vector, when it points opposite EndDirection, adds no point
                    // and gets no angle check; it only has to fit within EndLength. An
                    // EndDirection of length 0.01 or less turns this case off. When the first kept
                    // vector is also the last one and reverses BeginDirection, the continue above
                    // means this case is never reached.
                    if ((i == lastPart) && (m_endDirection.Length > 0.01) && Math.Round(direction.GetAngleTo(m_endDirection), 2) == 3.14)
                    {
                        // check total end length 
                        if (direction.Length > m_endLength)
                            {
                                // A reversal longer than EndLength rejects the candidate.
                                m_path.Clear();
                                m_validPath = false;
                                return;
                            }
                        }
                    else
                    {

                        // add direction step by step, we need the angle
                         Double directionChangeAngle = lastDirection.GetAngleTo(direction);
    
                        // Look if this angle is allowed
                        if (CheckBranchAngle(directionChangeAngle))
                        {
                            // add new point and set the new direction
                                lastPoint = lastPoint + direction;
                                // Each corner is the running sum of kept vectors from Begin.
                                // Example: Begin (0,0,0), BeginDirection along x, vectors
                                // (100,0,0) and (0,50,0). This adds Begin, then (100,0,0) after a
                                // 0 rad turn, then (100,50,0) after a π/2 turn. That last turn
                                // passes only if BranchAngles holds π/2 or free angles are on.
                                m_path.Add(lastPoint);
                                // Only accepted vectors update lastDirection, so skipped short
                                // vectors and the reversals above never become the reference for
                                // the next turn.
                                lastDirection = direction;
                                
                        }
                        else
                        {

                            // not a allowed, clear path and return false
                            m_path.Clear();
                            // One illegal turn rejects the whole candidate, even when earlier
                            // points were already added.
                            m_validPath = false;
                            return;
                        }
                      
                    }
                }
            }

            // The final turn into EndDirection must be allowed as well; HideEndAngle, or an
            // EndDirection of length 0.01 or less, skips this check.
            if (!m_hideEndAngle && m_endDirection.Length > 0.01)
			{
				// for the last and after step we check only the angle
				// there is not a vector anymore, so we skip adding it to the path
				// but we have to check if it is deviating too much from the connecting direction
				Double lastChangeAngle = lastDirection.GetAngleTo(m_endDirection);
				// again look if it angle is allowed.
				// if not it is a wrongly connecting pipe end
				Boolean orthoAngleOk = CheckBranchAngle(lastChangeAngle);
				if (!orthoAngleOk)
				{
					// not a allowed, clear path and return false
					m_path.Clear();
					// No return is needed because this is the last step; the cleared path and
					// false flag are the result.
					m_validPath = false;
				}
			}
		}

		/// <summary>
		/// Accepts a turn angle in radians in three tiers. First, straight on or straight back,
		/// after rounding to two decimals. Second, any angle that BranchAngles holds within its
		/// tolerance. Third, when FreeBranchAngle is on, any angle up to MaxFreeBranchAngle.
		/// Example: 0.003 rounds to 0.00 and passes at once; 0.5, with only π/4 stored and a 1°
		/// tolerance, fails the second tier and passes only if free angles are on.
		/// </summary>
		private Boolean CheckBranchAngle(Double angle)
		{
            // Rounding to two decimals lets angles within roughly 0.005 rad of 0 or of 3.14 pass.
            Boolean orthoAngleOk = Math.Round(angle, 2) == 0.0
                                    || Math.Round(angle, 2) == 3.14;
            if (!orthoAngleOk)
			{
				// check is we allow a polar slope
				orthoAngleOk = m_branchAngles.ContainsAngle(angle);
			}
			// The rounded angle is what gets compared, so with the default limit π/2 (1.5708) an
			// angle of 1.574 rounds to 1.57 and still passes.
			if (!orthoAngleOk)
			{
				// we can still accept this angle if it is free and small
                orthoAngleOk = m_freeBranchAngle && Math.Round(angle, 2) <= m_maxFreeBranchAngle;
			}
			return orthoAngleOk;
		}


		/// <summary>
		/// Numbers below 22 select a built-in candidate. Higher numbers are shifted down by 22 for
		/// the derived class; for example, option 25 becomes derived option 3. A negative number
		/// reaches the switch default and changes nothing, so the previous Path and ValidPath stay
		/// in place.
		/// </summary>
		public void SetNextOption(Int32 option)
		{
			if (option < SimplePathOptionCount)
			{
				// base class option?
				SetNextSimplePathOption(option);
			}
			else
			{
				SetNextDerivedOption(option - SimplePathOptionCount);
			}
		}
		private void SetNextSimplePathOption(Int32 option)
		{
			// Options 0 to 2 set two axis factors to zero and route begin, one orthogonal leg,
			// end. Options 3 to 14 set one axis to zero at the begin (3 to 8) or the end (9 to 14)
			// and use the other two legs in both orders. Options 15 to 20 use all three legs in
			// all six orders. Option 21 joins the three legs into one oblique leg.
			switch (option)
			{
				// zero option
				case 0: SetXYZero(); break;
				case 1: SetXZZero(); break;
				case 2: SetYZZero(); break;
				// one option
				case 3: SetBeginXZeroYZ(); break;
				case 4: SetBeginXZeroZY(); break;
				case 5: SetBeginYZeroXZ(); break;
				case 6: SetBeginYZeroZX(); break;
				case 7: SetBeginZZeroXY(); break;
				case 8: SetBeginZZeroYX(); break;
				case 9: SetEndXZeroYZ(); break;
				case 10: SetEndXZeroZY(); break;
				case 11: SetEndYZeroXZ(); break;
				case 12: SetEndYZeroZX(); break;
				case 13: SetEndZZeroXY(); break;
				case 14: SetEndZZeroYX(); break;
				// two option
				case 15: SetBeginEndZeroXYZ(); break;
				case 16: SetBeginEndZeroXZY(); break;
				case 17: SetBeginEndZeroYXZ(); break;
				case 18: SetBeginEndZeroYZX(); break;
				case 19: SetBeginEndZeroZXY(); break;
				case 20: SetBeginEndZeroZYX(); break;
                case 21: SetBeginEndZeroOblique(); break;
				default: break;
			}
		}

		/// <summary>
		/// Valid option numbers run from 0 to this count minus one. A derived class extends the
		/// range by overriding ComputeDerivedOptionCount together with SetNextDerivedOption.
		/// </summary>
		public Int32 OptionCount()
		{
			return SimplePathOptionCount + ComputeDerivedOptionCount();
		}
		protected virtual Int32 ComputeDerivedOptionCount()
		{
			return 0;
		}
		protected virtual void SetNextDerivedOption(Int32 option) { }

		/// <summary>
		/// Fixed-length helpers for the option methods; the argument order is the order of the legs
		/// along the path, starting at Begin.
		/// </summary>
		private void SetNewPath(Vector v1, Vector v2, Vector v3)
		{
			Vector[] array = { new Vector(v1), new Vector(v2), new Vector(v3) };
			SetNewPath(array);
		}
		private void SetNewPath(Vector v1, Vector v2, Vector v3, Vector v4)
		{
			Vector[] array = { new Vector(v1), new Vector(v2), new Vector(v3), new Vector(v4) };
			SetNewPath(array);
		}
		private void SetNewPath(Vector v1, Vector v2, Vector v3, Vector v4, Vector v5)
		{
			Vector[] array = { new Vector(v1), new Vector(v2), new Vector(v3), new Vector(v4), new Vector(v5) };
			SetNewPath(array);
		}
        /// <summary>
        /// Unlike the orthogonal options, the three legs are summed into one straight leg, giving
        /// begin vector, one diagonal leg, end vector, and PathOption becomes Oblique. The begin
        /// and end vectors are always passed, and SetNewPath skips either one if it is no longer
        /// than the tolerance.
        /// </summary>
        private void SetBeginEndZeroOblique()
        {
            m_pathOption = PathOption.Oblique;
            ResetPath();
            // find all the factors
            m_validPath = m_route.SetBeginEndFactor(m_extraBeginLength, m_extraEndLength);
            if (m_validPath)
            {
                Vector xyzOrth = m_route.OrthoXVector + m_route.OrthoYVector + m_route.OrthoZVector;
                SetNewPath(m_route.BeginVector,
                             xyzOrth,
                            m_route.EndVector);

            }
         }

		/// <summary>
		/// Factors come from SetBeginEndFactor with both extra lengths. The begin vector is passed
		/// only when ExtraBeginLength is non-zero and the end vector only when ExtraEndLength is
		/// non-zero, giving three to five legs, with the orthogonal legs in the order X, Y, Z. The
		/// tests for zero are exact, so a tiny non-zero extra length still selects the longer form.
		/// </summary>
		public void SetBeginEndZeroXYZ()
		{
			m_pathOption = PathOption.Ortho;
			// ResetPath has to come before the factor call because it rebuilds m_route.
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginEndFactor(m_extraBeginLength, m_extraEndLength);
			// A failed factor call keeps the empty, invalid path left by ResetPath; on success,
			// SetNewPath decides ValidPath from its angle and length checks.
			if (m_validPath)
			{
				// now make the path depending on the given lengths.
                if (m_extraBeginLength == 0 && m_extraEndLength == 0)
                {
                    SetNewPath(m_route.OrthoXVector,
                        m_route.OrthoYVector,
                        m_route.OrthoZVector);
                }
                else if (m_extraBeginLength == 0)
                {
                    SetNewPath(m_route.OrthoXVector,
                        m_route.OrthoYVector,
                        m_route.OrthoZVector,
                        m_route.EndVector);
                }
                else if (m_extraEndLength == 0)
                {
                    SetNewPath(m_route.BeginVector,
                        m_route.OrthoXVector,
                        m_route.OrthoYVector,
                        m_route.OrthoZVector);
                }
                else
                {
                    SetNewPath(m_route.BeginVector,
                                m_route.OrthoXVector,
                                m_route.OrthoYVector,
                                m_route.OrthoZVector,
                                m_route.EndVector);
                }
			}
		}
		/// <summary>
		/// Same scheme as SetBeginEndZeroXYZ, with the orthogonal legs in the order X, Z, Y.
		/// </summary>
		public void SetBeginEndZeroXZY()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginEndFactor(m_extraBeginLength, m_extraEndLength);
            if (m_validPath)
            {
                if (m_extraBeginLength == 0 && m_extraEndLength == 0)
                {
                    SetNewPath(m_route.OrthoXVector,
                        m_route.OrthoZVector,
                        m_route.OrthoYVector);
                }
                else if (m_extraBeginLength == 0)
                {
                    SetNewPath(m_route.OrthoXVector,
                        m_route.OrthoZVector,
                        m_route.OrthoYVector,
                        m_route.EndVector);
                }
                else if (m_extraEndLength == 0)
                {
                    SetNewPath(m_route.BeginVector,
                                        m_route.OrthoXVector,
                                        m_route.OrthoZVector,
                                        m_route.OrthoYVector);
                }
                else
                {
                    SetNewPath(m_route.BeginVector,
                                m_route.OrthoXVector,
                                m_route.OrthoZVector,
                                m_route.OrthoYVector,
                                m_route.EndVector);
                }
            }
		}
		/// <summary>
		/// Same scheme, with the orthogonal legs in the order Y, X, Z.
		/// </summary>
		public void SetBeginEndZeroYXZ()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginEndFactor(m_extraBeginLength, m_extraEndLength);
            if (m_validPath)
            {
                if (m_extraBeginLength == 0 && m_extraEndLength == 0)
                {
                    SetNewPath(m_route.OrthoYVector,
                        m_route.OrthoXVector,
                        m_route.OrthoZVector);
                }
                else if (m_extraBeginLength == 0)
                {
                    SetNewPath(m_route.OrthoYVector,
                        m_route.OrthoXVector,
                        m_route.OrthoZVector,
                        m_route.EndVector);
                }
                else if (m_extraEndLength == 0)
                {
                    SetNewPath(m_route.BeginVector,
                                        m_route.OrthoYVector,
                                        m_route.OrthoXVector,
                                        m_route.OrthoZVector);
                }
                else
                {
                    SetNewPath(m_route.BeginVector,
                                m_route.OrthoYVector,
                                m_route.OrthoXVector,
                                m_route.OrthoZVector,
                                m_route.EndVector);
                }
             
            }
		}
		/// <summary>
		/// Same scheme, with the orthogonal legs in the order Y, Z, X.
		/// </summary>
		public void SetBeginEndZeroYZX()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginEndFactor(m_extraBeginLength, m_extraEndLength);
			if (m_validPath)
			{
                if (m_extraBeginLength == 0 && m_extraEndLength == 0)
                {
                    SetNewPath(m_route.OrthoYVector,
                        m_route.OrthoZVector,
                        m_route.OrthoXVector);
                }
                else if (m_extraBeginLength == 0)
                {
                    SetNewPath(m_route.OrthoYVector,
                        m_route.OrthoZVector,
                        m_route.OrthoXVector,
                        m_route.EndVector);
                }
                else if (m_extraEndLength == 0)
                {
                    SetNewPath(m_route.BeginVector,
                                        m_route.OrthoYVector,
                                        m_route.OrthoZVector,
                                        m_route.OrthoXVector);
                }
                else
                {
                    SetNewPath(m_route.BeginVector,
                            m_route.OrthoYVector,
                            m_route.OrthoZVector,
                            m_route.OrthoXVector,
                            m_route.EndVector);
                }
                
            
			}
		}
		/// <summary>
		/// Same scheme, with the orthogonal legs in the order Z, X, Y.
		/// </summary>
		public void SetBeginEndZeroZXY()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginEndFactor(m_extraBeginLength, m_extraEndLength);
			if (m_validPath)
			{
                if (m_extraBeginLength == 0 && m_extraEndLength == 0)
                {
                    SetNewPath(m_route.OrthoZVector,
                        m_route.OrthoXVector,
                        m_route.OrthoYVector);
                }
                else if (m_extraBeginLength == 0)
                {
                    SetNewPath(m_route.OrthoZVector,
                        m_route.OrthoXVector,
                        m_route.OrthoYVector,
                        m_route.EndVector);
                }
                else if (m_extraEndLength == 0)
                {
                    SetNewPath(m_route.BeginVector,
                                        m_route.OrthoZVector,
                                        m_route.OrthoXVector,
                                        m_route.OrthoYVector);
                }
                else
                {
                    SetNewPath(m_route.BeginVector,
                        m_route.OrthoZVector,
                        m_route.OrthoXVector,
                        m_route.OrthoYVector,
                        m_route.EndVector);
                }
                
			}
		}
		/// <summary>
		/// Same scheme, with the orthogonal legs in the order Z, Y, X.
		/// </summary>
		public void SetBeginEndZeroZYX()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginEndFactor(m_extraBeginLength, m_extraEndLength);
			if (m_validPath)
			{
                if (m_extraBeginLength == 0 && m_extraEndLength == 0)
                {
                    SetNewPath(m_route.OrthoZVector,
                        m_route.OrthoYVector,
                        m_route.OrthoXVector);
                }
                else if (m_extraBeginLength == 0)
                {
                    SetNewPath(m_route.OrthoZVector,
                        m_route.OrthoYVector,
                        m_route.OrthoXVector,
                        m_route.EndVector);
                }
                else if (m_extraEndLength == 0)
                {
                    SetNewPath(m_route.BeginVector,
                                        m_route.OrthoZVector,
                                        m_route.OrthoYVector,
                                        m_route.OrthoXVector);
                }
                else
                {
                    SetNewPath(m_route.BeginVector,
                        m_route.OrthoZVector,
                        m_route.OrthoYVector,
                        m_route.OrthoXVector,
                        m_route.EndVector);
                }
                
			}
		}
		/// <summary>
		/// Factors come from SetBeginXFactor with the extra begin length and 0, and the candidate
		/// runs through the Y leg, then the Z leg, to the end vector, which is always passed. The
		/// begin vector is left out when ExtraBeginLength is exactly zero.
		/// </summary>
		public void SetBeginXZeroYZ()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginXFactor(m_extraBeginLength, 0);
			if (m_validPath)
			{
				if (m_extraBeginLength == 0)
				{
					SetNewPath(m_route.OrthoYVector,
								m_route.OrthoZVector,
								m_route.EndVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoYVector,
								m_route.OrthoZVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// As SetBeginXZeroYZ, but with the Z leg before the Y leg.
		/// </summary>
		public void SetBeginXZeroZY()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginXFactor(m_extraBeginLength, 0);
			if (m_validPath)
			{
				if (m_extraBeginLength == 0)
				{
					SetNewPath(m_route.OrthoZVector,
								m_route.OrthoYVector,
								m_route.EndVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoZVector,
								m_route.OrthoYVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// Factors come from SetBeginYFactor; the legs are X, then Z, and the begin vector is
		/// included only for a non-zero ExtraBeginLength.
		/// </summary>
		public void SetBeginYZeroXZ()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginYFactor(m_extraBeginLength, 0);
			if (m_validPath)
			{
				if (m_extraBeginLength == 0)
				{
					SetNewPath(m_route.OrthoXVector,
								m_route.OrthoZVector,
								m_route.EndVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoXVector,
								m_route.OrthoZVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// As SetBeginYZeroXZ, but with the Z leg before the X leg.
		/// </summary>
		public void SetBeginYZeroZX()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginYFactor(m_extraBeginLength, 0);
			if (m_validPath)
			{
				if (m_extraBeginLength == 0)
				{
					SetNewPath(m_route.OrthoZVector,
								m_route.OrthoXVector,
								m_route.EndVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoZVector,
								m_route.OrthoXVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// Factors come from SetBeginZFactor; the legs are X, then Y, and the begin vector is
		/// included only for a non-zero ExtraBeginLength.
		/// </summary>
		public void SetBeginZZeroXY()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginZFactor(m_extraBeginLength, 0);
			if (m_validPath)
			{
				if (m_extraBeginLength == 0)
				{
					SetNewPath(m_route.OrthoXVector,
								m_route.OrthoYVector,
								m_route.EndVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoXVector,
								m_route.OrthoYVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// As SetBeginZZeroXY, but with the Y leg before the X leg.
		/// </summary>
		public void SetBeginZZeroYX()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetBeginZFactor(m_extraBeginLength, 0);
			if (m_validPath)
			{
				if (m_extraBeginLength == 0)
				{
					SetNewPath(m_route.OrthoYVector,
								m_route.OrthoXVector,
								m_route.EndVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoYVector,
								m_route.OrthoXVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// Mirror of the begin variants: factors come from SetEndXFactor with the extra end length.
		/// The begin vector is always passed, the end vector only when ExtraEndLength is non-zero,
		/// and the legs run Y, then Z.
		/// </summary>
		public void SetEndXZeroYZ()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetEndXFactor(m_extraEndLength, 0);
			if (m_validPath)
			{
				if (m_extraEndLength == 0)
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoYVector,
								m_route.OrthoZVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoYVector,
								m_route.OrthoZVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// As SetEndXZeroYZ, but with the Z leg before the Y leg.
		/// </summary>
		public void SetEndXZeroZY()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetEndXFactor(m_extraEndLength, 0);
			if (m_validPath)
			{
				if (m_extraEndLength == 0)
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoZVector,
								m_route.OrthoYVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoZVector,
								m_route.OrthoYVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// Factors come from SetEndYFactor; the legs are X, then Z, and the end vector is included
		/// only for a non-zero ExtraEndLength.
		/// </summary>
		public void SetEndYZeroXZ()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetEndYFactor(m_extraEndLength, 0);
			if (m_validPath)
			{
				if (m_extraEndLength == 0)
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoXVector,
								m_route.OrthoZVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoXVector,
								m_route.OrthoZVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// As SetEndYZeroXZ, but with the Z leg before the X leg.
		/// </summary>
		public void SetEndYZeroZX()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetEndYFactor(m_extraEndLength, 0);
			if (m_validPath)
			{
				if (m_extraEndLength == 0)
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoZVector,
								m_route.OrthoXVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoZVector,
								m_route.OrthoXVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// Factors come from SetEndZFactor; the legs are X, then Y, and the end vector is included
		/// only for a non-zero ExtraEndLength.
		/// </summary>
		public void SetEndZZeroXY()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetEndZFactor(m_extraEndLength, 0);
			if (m_validPath)
			{
				if (m_extraEndLength == 0)
				{
					SetNewPath(m_route.BeginVector,
                                m_route.OrthoXVector,
                                m_route.OrthoYVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoXVector,
								m_route.OrthoYVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// As SetEndZZeroXY, but with the Y leg before the X leg.
		/// </summary>
		public void SetEndZZeroYX()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetEndZFactor(m_extraEndLength, 0);
			if (m_validPath)
			{
				if (m_extraEndLength == 0)
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoYVector,
								m_route.OrthoXVector);
				}
				else
				{
					SetNewPath(m_route.BeginVector,
								m_route.OrthoYVector,
								m_route.OrthoXVector,
								m_route.EndVector);
				}
			}
		}
		/// <summary>
		/// The X and Y factors are both requested as zero, so Z is the only orthogonal leg between
		/// the begin and end vectors; the extra lengths play no part here.
		/// </summary>
		public void SetXYZero()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetXYFactor(0, 0);
			if (m_validPath)
			{
				SetNewPath(m_route.BeginVector,
							m_route.OrthoZVector,
							m_route.EndVector);
			}
		}
		/// <summary>
		/// The Y and Z factors are zero, leaving the X leg between the begin and end vectors.
		/// </summary>
		public void SetYZZero()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetYZFactor(0, 0);
			if (m_validPath)
			{
				SetNewPath(m_route.BeginVector,
							m_route.OrthoXVector,
							m_route.EndVector);
			}
		}
		/// <summary>
		/// The X and Z factors are zero, leaving the Y leg between the begin and end vectors.
		/// </summary>
		public void SetXZZero()
		{
			m_pathOption = PathOption.Ortho;
			ResetPath();
			// find all the factors
			m_validPath = m_route.SetXZFactor(0, 0);
			if (m_validPath)
			{
				SetNewPath(m_route.BeginVector,
								m_route.OrthoYVector,
								m_route.EndVector);
			}
		}
	}
}
