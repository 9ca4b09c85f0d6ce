/*
 * Pins MBNumber and MBString's rounding, number formatting, formula evaluation and
 * delimited-string helpers with fixed inputs and expected outputs.
 */
using Xunit;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace Base.Tests
{
    public class NumberAndStringTests
    {
        [Fact]
        public void RoundingRulesRoundAwayFromZero()
        {
            Assert.Equal(13m, MBNumber.Rnd_Num(12.495m, 0));
            Assert.Equal(12m, MBNumber.Rnd_Num(12.494m, 0));
            // 4.125 goes to 4.13, away from zero on the half, where banker's rounding would give
            // 4.12.
            Assert.Equal(4.13m, MBNumber.Rnd_Num(4.125m, 2));
            Assert.Equal(-2.35m, MBNumber.Rnd_Num(-2.346m, 2));
        }

        [Fact]
        public void NumbersFormatWithGroupsAndDecimals()
        {
            Assert.Equal("1,234,567.50", MBString.Str_Fmt_Num(1234567.5m));
            Assert.Equal("0.1235", MBString.Str_Fmt_Num(0.12345m, 4));
            // 0.004 rounds to 0.00 at two places, which formats as an empty string rather than
            // "0.00".
            Assert.Equal("", MBString.Str_Fmt_Num(0.004m, 2));
            Assert.Equal(-1234.5m, MBString.Str_Num_Val("-1,234.50"));
        }

        [Fact]
        public void FormulasEvaluate()
        {
            string formula = "2+3*4";
            Assert.Equal(14m, MBString.Evaluate(ref formula));
            formula = "sqr(16)+2^3-50%";
            // sqr(16) is 4, 2^3 is 8 and 50% is 0.5, so 4 + 8 - 0.5 = 11.5.
            Assert.Equal(11.5m, MBString.Evaluate(ref formula));
            formula = "(3>2)";
            // A true comparison evaluates to -1.
            Assert.Equal(-1m, MBString.Evaluate(ref formula));
            formula = "10/0";
            // Division by zero gives 0 instead of throwing.
            Assert.Equal(0m, MBString.Evaluate(ref formula));
            formula = "sqrt(16)+1";
            Assert.Equal(5m, MBString.Evaluate(ref formula));
        }

        [Fact]
        public void EachCaseInAFormulaFallsBackToItsOwnDefault()
        {
            // The first CASE matches 1 and gives 10; the second finds no match for 5 and uses its
            // own default 30, not the first's 0.
            Assert.Equal("10+30", MBString.Str_Evl_Frm("CASE(1,1,10,0)+CASE(5,1,20,30)"));
        }

        [Fact]
        public void WrappingKeepsTheLinesInOrder()
        {
            string text = "abcdefghij\r\nxy";
            MBString.Str_Format_Wrap(ref text, 4);
            // StartsWith pins only the order of the wrapped pieces, not what the wrap puts after
            // them.
            Assert.StartsWith("abcd\r\nefgh\r\nij\r\nxy", text);
        }

        [Fact]
        public void ReplacingTheLastFieldAddsNoDelimiter()
        {
            Assert.Equal("a,X", MBString.Str_Mid_Rpc(2, "a,b", "X", ","));
        }

        [Fact]
        public void NumberListsSortNumerically()
        {
            // Numeric order puts 10 last, where a text sort would give 1,10,2.
            Assert.Equal("1,2,10", MBString.SortNumberString("10,2,1", ","));
            Assert.Equal("", MBString.SortNumberString("", ","));
        }
    }
}
