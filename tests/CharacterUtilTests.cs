/*
 * Tests of CharacterUtil: the character classes and replacements used in formula input, then the
 * '|' bracket, the not-found results and the whole-string operator rule.
 */
using ELLEDEX.Mind.FormulaLib.Commons;
using Xunit;

namespace ELLEDEX.Mind.FormulaLib.Commons.Tests
{
    public class CharacterUtilTests
    {
        [Fact]
        public void CharactersAreClassifiedAndReplaced()
        {
            // ASCII 'Z' and '0' pass, while the Greek α and the full-width digit fail, so these
            // two checks do not take Greek or wide look-alikes.
            Assert.True(CharacterUtil.IsLetter('Z'));
            Assert.False(CharacterUtil.IsLetter('α'));
            Assert.True(CharacterUtil.IsNum('0'));
            Assert.False(CharacterUtil.IsNum('１'));
            // IsGraceChar takes Greek letters and the '∂' sign but not a Latin letter.
            Assert.True(CharacterUtil.IsGraceChar('α'));
            Assert.True(CharacterUtil.IsGraceChar('∂'));
            Assert.False(CharacterUtil.IsGraceChar('a'));
            // Both ASCII and full-width brackets count as braces; '<' does not.
            Assert.True(CharacterUtil.IsBrace('['));
            Assert.True(CharacterUtil.IsBrace('）'));
            Assert.False(CharacterUtil.IsBrace('<'));
            Assert.True(CharacterUtil.IsLeftBrace('（'));
            Assert.False(CharacterUtil.IsLeftBrace(')'));
            Assert.True(CharacterUtil.IsRightBrace('}'));
            Assert.False(CharacterUtil.IsRightBrace('{'));
            // Each right bracket maps to the left one of its own width: ')' to '(' and '）' to '（'.
            Assert.Equal('(', CharacterUtil.FindLeftBraceByRight(')'));
            Assert.Equal('（', CharacterUtil.FindLeftBraceByRight('）'));
            // Wide characters become their narrow forms, '《' turning into '<'; an ASCII character
            // comes back unchanged.
            Assert.Equal('<', CharacterUtil.ToDBC('《'));
            Assert.Equal('!', CharacterUtil.ToDBC('！'));
            Assert.Equal('x', CharacterUtil.ToDBC('x'));
            // The doubled wide marks are replaced by the single operator characters '^' and '_'.
            Assert.Equal("^", CharacterUtil.ToDBCOperator("……"));
            Assert.Equal("_", CharacterUtil.ToDBCOperator("——"));
            // The result is the zero-based index of the first Chinese character: in "ab中c" that is
            // 2.
            Assert.Equal(2, CharacterUtil.CheckStringChineseIndex("ab中c"));
        }

        [Fact]
        public void BarIsBothBracketsAndUnmatchedLookupsGiveNotFound()
        {
            // '|' is both a left and a right bracket and is its own partner.
            Assert.True(CharacterUtil.IsLeftBrace('|'));
            Assert.True(CharacterUtil.IsRightBrace('|'));
            Assert.Equal('|', CharacterUtil.FindLeftBraceByRight('|'));
            // '(' is not a right bracket, so the lookup gives '\0' rather than throwing.
            Assert.Equal('\0', CharacterUtil.FindLeftBraceByRight('('));
            // Replacement needs the whole string to be the operator; with a leading 'a' the text
            // is returned as it was.
            Assert.Equal("a……", CharacterUtil.ToDBCOperator("a……"));
            // Full-width brackets do not count as Chinese characters, so a string with no other
            // candidate gives -1.
            Assert.Equal(-1, CharacterUtil.CheckStringChineseIndex("abc（）"));
        }
    }
}
