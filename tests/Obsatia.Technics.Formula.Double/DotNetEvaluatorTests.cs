/*
 * Checks DotNetEvaluator, which evaluates formulas looked up by name against items added as named
 * doubles or strings. A test adds items, then calls EvaluateDouble or EvaluateString with a
 * formula name, and each expected number is worked out from those item values. When no formula has
 * the name, the evaluator returns an item of that name, then the supplied default, and otherwise
 * throws an exception saying it does not exist. Errors inside a formula are wrapped in an
 * exception naming it, and ClearItems empties the items for later calls.
 */
using System;
using Obsatia.Technics.Formula;
using Xunit;

namespace RalneFen.Tests.ObsatiaTechnicsFormulaDouble
{
    public class DotNetEvaluatorTests
    {
        [Fact]
        public void EvaluatesDoubleAndStringFormulasByName()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("BHV", 500);
            evaluator.AddDoubleItem("IL1", 70);
            evaluator.AddDoubleItem("H1", 100);
            evaluator.AddDoubleItem("B1", 100);
            // The expected 380 is 500 - 70 - 100 / 2.
            Assert.Equal(380, evaluator.EvaluateDouble("BHV_MIN_IL_HALF_H"));
            // The string result joins two items as whole numbers with x after an E_ prefix, giving
            // E_100x100.
            Assert.Equal("E_100x100", evaluator.EvaluateString("E_B1_H1"));
        }

        [Fact]
        public void UnknownNameFallsBackToArgumentThenDefaultElseThrows()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("LX", 12);
            evaluator.AddStringItem("CODE", "abc");
            Assert.Equal(12, evaluator.EvaluateDouble("LX"));
            // An item found under the name wins over the given default "x".
            Assert.Equal("abc", evaluator.EvaluateString("CODE", "x"));
            Assert.Equal(7.5, evaluator.EvaluateDouble("NO_SUCH_FORMULA", 7.5));
            Assert.Equal("dflt", evaluator.EvaluateString("NO_SUCH_FORMULA", "dflt"));
            // Without a default argument, an unknown name throws a plain Exception whose message
            // says it does not exist.
            Assert.Contains("does not exist", Assert.Throws<Exception>(() => evaluator.EvaluateDouble("NO_SUCH_FORMULA")).Message);
            Assert.Contains("does not exist", Assert.Throws<Exception>(() => evaluator.EvaluateString("NO_SUCH_FORMULA")).Message);
        }

        [Fact]
        public void FormulaErrorsAreWrappedWithTheName()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("B1", 100);
            // Only B1 is set, so the formula fails inside. The failure is rethrown with the
            // formula name, and the original error is kept as InnerException.
            var error = Assert.Throws<Exception>(() => evaluator.EvaluateString("E_B1_H1"));
            Assert.Equal("formula E_B1_H1 has an error", error.Message);
            Assert.NotNull(error.InnerException);
            // A default of 1 does not stop this throw. The default covers only unknown names, and
            // this name does not resolve to a double formula.
            Assert.Contains("no IDoubleFormula", Assert.Throws<Exception>(() => evaluator.EvaluateDouble("BDH_MIN_HALF_BDBH", 1)).Message);
        }

        [Fact]
        public void FirstPositiveNumberedArgumentWinsAndFirstAddKeepsItsValue()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("D1", 0);
            evaluator.AddDoubleItem("D2", 40);
            // Adding D2 a second time does not overwrite it, so the first value, 40, stays.
            evaluator.AddDoubleItem("D2", 99);
            evaluator.AddDoubleItem("D3", 50);
            // D1 is 0, so the first positive numbered item is D2, 40, and D3 is never reached.
            Assert.Equal(40, evaluator.EvaluateDouble("D_FIRST"));
            evaluator.ClearItems();
            // After ClearItems no item is positive, and the result is 0.
            Assert.Equal(0, evaluator.EvaluateDouble("D_FIRST"));
        }

        [Fact]
        public void AngleOfAPointLeftOfTheYAxisCoversTheFullCircle()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("CX1", -1);
            evaluator.AddDoubleItem("CY1", -1);
            // The point (-1, -1) lies in the third quadrant. A plain arctangent of y/x would give
            // 45; the formula returns 225, measured over the full circle.
            Assert.Equal(225, evaluator.EvaluateDouble("C1ANGXY"));
        }

        [Fact]
        public void HalfOfSixTenthsOfDIsSubtractedFromL1A()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("L1A", 100);
            evaluator.AddDoubleItem("D", 50);
            // 85 = 100 - (50 × 0.6) / 2.
            Assert.Equal(85, evaluator.EvaluateDouble("L1A_MIN_HALF_Dx06"));
        }

        [Fact]
        public void ShortLegsGiveEightTenthsOfTheirSum()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("ZM1", 50);
            evaluator.AddDoubleItem("ZM2", 40);
            // 72 = (50 + 40) × 0.8.
            Assert.Equal(72, evaluator.EvaluateDouble("Z1_PLUS_Z2_X_08"));
        }

        [Fact]
        public void FormulasFoundByNameImplementTheirInterface()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("BU1", 20);
            evaluator.AddDoubleItem("D1", 50);
            evaluator.AddDoubleItem("D2", 80);
            evaluator.AddDoubleItem("BDH", 10);
            evaluator.AddDoubleItem("HDM", 100);
            evaluator.AddDoubleItem("HD", 100);
            evaluator.AddDoubleItem("D_MET", 20);
            evaluator.AddDoubleItem("L", 100);
            Assert.Equal(35, evaluator.EvaluateDouble("BU1_PLUS_15"));
            Assert.Equal(35, evaluator.EvaluateDouble("BDH_PLUS_HALF_D1"));
            Assert.Equal(110, evaluator.EvaluateDouble("HDM11"), 9);
            // 80 = (100 / 2 - 10) × 2.
            Assert.Equal(80, evaluator.EvaluateDouble("HALF_HD_MIN_10_X_2"));
            // 60 = 20 + (100 - 20) / 2.
            Assert.Equal(60, evaluator.EvaluateDouble("D_MET_PLUS_HALF_L_MIN_D_MET"));
            Assert.Equal("%CONNECTION%%1%", evaluator.EvaluateString("CON2ASM_D2SMALL"));
        }

        [Fact]
        public void SvtFlagIsOneOnlyForAnSvtOfOne()
        {
            var evaluator = new DotNetEvaluator();
            // With no SVT item the flag is 0; once SVT is added as 1, it is 1.
            Assert.Equal(0, evaluator.EvaluateDouble("IF_SVT_IS_1"));
            evaluator.AddDoubleItem("SVT", 1);
            Assert.Equal(1, evaluator.EvaluateDouble("IF_SVT_IS_1"));
        }

        [Fact]
        public void BranchLengthWithoutAnAngleIsTakenAtNinetyDegrees()
        {
            var evaluator = new DotNetEvaluator();
            evaluator.AddDoubleItem("B1", 100);
            evaluator.AddDoubleItem("B2", 100);
            // With B1 and B2 both 100 and no angle item, the result is 100. It is compared to nine
            // decimals to allow floating-point rounding.
            Assert.Equal(100, evaluator.EvaluateDouble("VERLBRH2"), 9);
        }
    }
}
