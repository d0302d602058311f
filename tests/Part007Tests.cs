using zClassChkVals;
using Xunit;

namespace Tests
{
    /// <summary>007: MyStringComparer.IsEqual, as examples/Part007.cs runs it.</summary>
    public class Part007Tests
    {
        [Fact]
        public void OneWrongCharacterOfSixScoresFiveSixthsCaseAndDoubleSpacesIgnored()
        {
            using var cmp = new MyStringComparer();
            // The matrix gives one value per position: 5 of 6 match, so the score is 5/6, compared
            // to 4 digits.
            Assert.Equal(5f / 6f, cmp.IsEqual("ABCDEF", "ABXDEF"), 4);
            Assert.Equal(new float[] { 1, 1, 0, 1, 1, 1 }, cmp.LastMatrix);
            // The double space is collapsed and case is ignored, so the score is exactly 1.
            Assert.Equal(1f, cmp.IsEqual("Bauteil  A", "bauteil a"));
        }

        [Fact]
        public void EmptyStringMatchesOnlyEmptyString()
        {
            using var cmp = new MyStringComparer();
            Assert.Equal(0f, cmp.IsEqual("Haus", ""));
            Assert.Equal(0f, cmp.IsEqual("", "Haus"));
            Assert.Equal(1f, cmp.IsEqual("", ""));
        }
    }
}
