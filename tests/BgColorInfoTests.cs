/*
 * Tests of BgColorInfo: validity, clone and the two equalities of a background span, then the
 * bounds and type rules behind them.
 */
using ELLEDEX.Business.Model.Basic;
using ELLEDEX.Mind.FormulaLib.Commons;
using Xunit;

namespace ELLEDEX.Mind.FormulaLib.Commons.Tests
{
    /// <summary>
    /// Each test builds spans through the constructor taking a range and colour, except where an
    /// object initialiser is needed for the subclass.
    /// </summary>
    public class BgColorInfoTests
    {
        /// <summary>
        /// An empty subclass, so an object with the same range and colour differs only in its
        /// runtime type.
        /// </summary>
        private class DerivedBgColorInfo : BgColorInfo
        {
        }

        [Fact]
        public void SpanIsValidClonesAndEqualsItsCopy()
        {
            var span = new BgColorInfo(new Range(0, 2), "#FF000000");

            Assert.True(span.IsValid());
            // The clone is a new object but holds the very same Range instance, so the copy is
            // shallow and editing the range through one span shows in the other.
            var clone = (BgColorInfo)span.Clone();
            Assert.NotSame(span, clone);
            Assert.Equal("#FF000000", clone.BColor);
            Assert.Same(span.Range, clone.Range);
            Assert.True(span.Equals(clone));
            Assert.True(span.ContentEquals(clone));
        }

        [Fact]
        public void IsValidNeedsNonNegativeStartPositiveLengthAndColour()
        {
            // A span is rejected for a negative start, for a zero length such as (3, 0), and for
            // an empty colour; the one-character colour "c" over (0, 1) is enough to pass.
            Assert.False(new BgColorInfo(new Range(-1, 2), "#FF000000").IsValid());
            Assert.False(new BgColorInfo(new Range(3, 0), "#FF000000").IsValid());
            Assert.False(new BgColorInfo(new Range(0, 1), "").IsValid());
            Assert.True(new BgColorInfo(new Range(0, 1), "c").IsValid());
        }

        [Fact]
        public void EqualsComparesBoundsWhileContentEqualsComparesColourOfTheExactType()
        {
            var span = new BgColorInfo(new Range(1, 2), "c");

            // Equals fails for (1, 2) against (1, 3) while ContentEquals passes, since the latter
            // ignores the range; a different colour over the same range fails Equals as well.
            Assert.False(span.Equals(new BgColorInfo(new Range(1, 3), "c")));
            Assert.True(span.ContentEquals(new BgColorInfo(new Range(1, 3), "c")));
            Assert.False(span.Equals(new BgColorInfo(new Range(1, 2), "d")));
            // Same range and colour, but ContentEquals still fails because the runtime types
            // differ.
            Assert.False(span.ContentEquals(new DerivedBgColorInfo { Range = new Range(1, 2), BColor = "c" }));
        }
    }
}
