/*
 * Divides a total length into consecutive pieces taken from a set of standard lengths. A coupling
 * gap is placed after each standard piece, and no joint may fall inside a branch range. Optimize
 * runs a depth-first search that tries the longest standard lengths first and backtracks on
 * failure. When no standard length fits, the search may end with a single rest piece. Results are
 * read through Count and the indexer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obsatia.Technics.Geometry.Division
	{
	public class SegmentDivision
		{
		public double Length
			{
			get { return m_length; }
			// Until Optimize runs, the output holds one piece equal to the whole length.
			set
				{
				this.m_length = value;
				this.m_listOutput.Clear();
				this.m_listOutput.Add(value);
				}
			}

		public double MinimalRestLength
			{
			get { return m_minimalRestLength; }
			set { m_minimalRestLength = value; }
			}

		public double CouplingLength
			{
			get { return m_couplingLength; }
			set { m_couplingLength = value; }
			}

		public double Tolerance
			{
			get { return m_tolerance; }
			set { this.m_tolerance = value; }
			}

		/// <summary>
		/// The list is kept in ascending order so Optimum can walk it from the end and try the
		/// longest lengths first. Duplicates are kept.
		/// </summary>
		public void AddStandardLength(double dValue)
			{
			this.m_listStandardLength.Add(dValue);
			this.m_listStandardLength.Sort();
			}

		public void ResetStandardLengths()
			{
			this.m_listStandardLength.Clear();
			}

		public double[] StandardLengths
			{
			get { return m_listStandardLength.ToArray(); }
			}

		public void AddBranch(double begin, double end)
			{
			this.m_listBranch.Add(new SBranch(){dBegin = begin, dEnd = end});
			}

		public void ResetBranches()
			{
			this.m_listBranch.Clear();
			}

		public bool Optimize()
			{
			// The effective minimum rest is the minimum minus the tolerance, unless the minimum is
			// smaller than the tolerance. For example, 0.5 with tolerance 0.01 gives 0.49, while
			// 0.005 stays 0.005.
			if (this.m_minimalRestLength < this.m_tolerance)
				{
				this.m_minimalRestLengthTol = this.m_minimalRestLength;
				}
			else
				{
				this.m_minimalRestLengthTol = this.m_minimalRestLength - this.m_tolerance;
				}

			// Pieces are only appended on a successful path, so the output is empty when this
			// returns false.
			this.m_listOutput.Clear();

			double length = 0;
			return this.Optimum(length, this.m_listOutput);
			}

		public double Count { get { return this.m_listOutput.Count; } }

		public double this[int index] { get { return this.m_listOutput[index]; } }

		class OutputList : List<double>
			{
			}

		private OutputList m_listOutput = new OutputList();

		private List<double> m_listStandardLength = new List<double>();

		private struct SBranch
			{
			public double dBegin, dEnd;
			}

		private Collection<SBranch> m_listBranch = new Collection<SBranch>();

		private double m_length = 0;

		private double m_minimalRestLengthTol = 0;

		private double m_tolerance = 0.010;

		/// <summary>
		/// Tries each standard length at offset length, longest first, and keeps the first that
		/// leads to a complete division. Only if none does is a final rest piece tried.
		/// </summary>
		private bool Optimum(double length, OutputList listOutput)
			{
			for (int index = this.m_listStandardLength.Count - 1; index >= 0; --index)
				{
				double length2 = this.m_listStandardLength[index];
				if (this.AddStandardLength(length, listOutput, length2))
					{
					return true;
					}
				}

			if (this.AddRestLength(length, listOutput))
				{
				return true;
				}

			return false;
			}

		/// <summary>
		/// Worked case: length 10, standard lengths 4 and 6, coupling 0, minimum rest 1. Trying 6
		/// at 0 leaves 4, so the search recurses at 6. There 6 overshoots to -2 and is rejected,
		/// while 4 fits exactly, so the output is [6,4].
		/// </summary>
		private bool AddStandardLength(double length, OutputList listOutput, double standardLength)
			{
			if (standardLength < this.m_minimalRestLengthTol)
				{
				return false;
				}

			double testLength = length + standardLength;

			double restLength = this.m_length - testLength;
			if (Math.Abs(restLength) < this.m_tolerance)
				{
				listOutput.Add(standardLength);
				return true;
				}

			if (restLength < this.m_minimalRestLengthTol)
				{
				return false;
				}

			if (this.Voldoet(testLength))
				{
				// The joint is checked at the end of the piece; the next piece then starts after
				// the coupling, which is not written to the output. A fresh list keeps a failed
				// deeper attempt from leaving entries behind.
				testLength += this.CouplingLength;
				OutputList nextList = new OutputList();
				if (this.Optimum(testLength, nextList))
					{
					listOutput.Add(standardLength);
					foreach (double nextLength in nextList)
						{
						listOutput.Add(nextLength);
						}

					return true;
					}
				}

			return false;
			}

		private bool Voldoet(double testLength)
			{
			foreach (SBranch s in this.m_listBranch)
				{
				// A joint is rejected only when strictly inside (dBegin, dEnd + coupling). With
				// branch 5..6 and coupling 0.1, joints at 5.5 are rejected, while joints at 5 or
				// 6.1 are allowed.
				if (testLength > s.dBegin && testLength < s.dEnd+this.CouplingLength)
					{
					return false;
					}
				}

			return true;
			}

		/// <summary>
		/// A remainder within tolerance ends the division with no extra piece. A remainder above
		/// the effective minimum is appended as the last piece without a branch check. Anything
		/// else fails.
		/// </summary>
		private bool AddRestLength(double length, OutputList listOutput)
			{
			double restLength = this.m_length - length;
			if (Math.Abs(restLength) < this.m_tolerance)
				{
				return true;
				}

			if (restLength > this.m_minimalRestLengthTol)
				{
				listOutput.Add(restLength);
				return true;
				}

			return false;
			}

		private double m_minimalRestLength;
		private double m_couplingLength;
		}
	}
