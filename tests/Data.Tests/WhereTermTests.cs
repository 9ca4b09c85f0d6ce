/*
 * Checks the SQL text and bound parameters that WhereTerm produces for each ComparisonOperator. A
 * private subclass exposes the constructors and ParametersWithValues, which are meant for
 * subclasses. A term is written as the bracketed column, an optional COLLATE clause, the operator
 * and generated parameter names. Values are converted by column type: bit columns parse text into
 * booleans, and date columns take month names as month numbers and date text as DateTime. Pattern
 * operators wrap the value in % wildcards, casting non-text columns to nvarchar(max).
 * Column-to-column terms bind nothing, and a pattern operator between two columns throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using Xunit;

namespace Data.Tests
{
    public class WhereTermTests
    {
        /// <summary>
        /// WhereTerm's constructors are for subclasses; this one exposes the bound values.
        /// </summary>
        private sealed class Term : WhereTerm
        {
            public Term(string columnName, ComparisonOperator op, params object[] values) : base(columnName, op, values) { }
            public Term(Column column, ComparisonOperator op, params object[] values) : base(column, op, values) { }
            public Term(Column column, ComparisonOperator op, Column other) : base(column, op, other) { }

            /// <summary>
            /// ParametersWithValues pairs each parameter name (Item1) with its bound value (Item2),
            /// in the same order the names appear in the SQL.
            /// </summary>
            public List<object> Values => ParametersWithValues.Select(p => p.Item2).ToList();
            public List<string> Names => ParametersWithValues.Select(p => p.Item1).ToList();
        }

        [Fact]
        public void ContainsBindsTheWildcardsIntoTheParameter()
        {
            var term = new Term("name", ComparisonOperator.Contains, "abc");

            // The wildcards go into the bound value (%abc%), not the SQL, and text is compared
            // with the case-insensitive collation by default.
            Assert.Equal("[name] COLLATE Latin1_General_CI_AS LIKE " + term.Names[0], term.ToString());
            Assert.Equal("%abc%", term.Values.Single());
        }

        [Fact]
        public void CaseSensitiveTermUsesTheCaseSensitiveCollation()
        {
            var term = new Term("name", ComparisonOperator.Equals, "Abc") { CaseSensitive = true };

            // CaseSensitive only swaps CI for CS in the collation; the operator and parameter stay
            // the same.
            Assert.Equal("[name] COLLATE Latin1_General_CS_AS = " + term.Names[0], term.ToString());
        }

        [Fact]
        public void ColumnNameIsBracketEscaped()
        {
            var term = new Term("a]b", ComparisonOperator.GreaterThan, 5);

            // A ] inside the name is doubled within the brackets, so a]b becomes [a]]b].
            Assert.StartsWith("[a]]b] > @", term.ToString());
            Assert.Equal(5, term.Values.Single());
        }

        [Fact]
        public void InListGetsOneParameterPerValue()
        {
            var term = new Term("id", ComparisonOperator.In, 1, 2, 3);

            // Three values give three distinct parameter names, joined with ", " inside IN (...).
            Assert.Equal(3, term.Names.Distinct().Count());
            Assert.Equal(string.Format("[id] IN ({0})", string.Join(", ", term.Names)), term.ToString());
        }

        [Fact]
        public void BitColumnParsesTextIntoBooleansUnderTheTermsOperator()
        {
            var term = new Term(new Column("active", Datatype.Bit), ComparisonOperator.NotEquals, "true");

            // A bit column gets no COLLATE; the text "true" is bound as boolean true, and the !=
            // operator is kept.
            Assert.Equal("[active] != " + term.Names[0], term.ToString());
            Assert.Equal(true, term.Values.Single());

            var list = new Term(new Column("active", Datatype.Bit), ComparisonOperator.In, "true", "false");

            Assert.Equal(string.Format("[active] IN ({0})", string.Join(", ", list.Names)), list.ToString());
            // In a list, each text value is parsed on its own, in order: "true", "false" becomes
            // true, false.
            Assert.Equal(new object[] { true, false }, list.Values);
        }

        [Fact]
        public void MonthNamesCompareWithTheMonthPartOfADate()
        {
            var term = new Term(new Column("duedte", Datatype.Date), ComparisonOperator.Equals, "March");

            // March is bound as 3 and the column is wrapped in DATEPART(MM, ...), so dates in
            // March of any year match.
            Assert.Equal("DATEPART(MM, [duedte]) = " + term.Names[0], term.ToString());
            Assert.Equal(3, term.Values.Single());
        }

        [Fact]
        public void DateRangeBindsDates()
        {
            var term = new Term(new Column("duedte", Datatype.Date), ComparisonOperator.Between, "2026-01-31T00:00:00", "2026-12-31T00:00:00");

            // Each bound is parsed to a DateTime at midnight and bound as its own parameter in
            // BETWEEN {0} AND {1}.
            Assert.Equal(string.Format("[duedte] BETWEEN {0} AND {1}", term.Names[0], term.Names[1]), term.ToString());
            Assert.Equal(new object[] { new DateTime(2026, 1, 31), new DateTime(2026, 12, 31) }, term.Values);
        }

        [Fact]
        public void TextOperatorOnANumberColumnComparesItsText()
        {
            var term = new Term(new Column("qty", Datatype.Int), ComparisonOperator.Contains, 12);

            // The int 12 becomes the text %12%, and the int column is cast to nvarchar(max) so
            // LIKE compares text with text.
            Assert.Equal("CAST([qty] AS [nvarchar](max)) COLLATE Latin1_General_CI_AS LIKE " + term.Names[0], term.ToString());
            Assert.Equal("%12%", term.Values.Single());
        }

        [Fact]
        public void ColumnAgainstColumnBindsNoParameter()
        {
            var term = new Term(new Column("a", Datatype.Int), ComparisonOperator.LessThan, new Column("b", Datatype.Int));

            // Both columns are written inline, so the term binds no parameter.
            Assert.Equal("[a] < [b]", term.ToString());
            Assert.Empty(term.Values);
        }

        [Fact]
        public void PatternOperatorBetweenColumnsIsRefused()
        {
            // StartsWith between two columns throws NotImplementedException in the constructor,
            // before any SQL is built.
            Assert.Throws<NotImplementedException>(() => new Term(new Column("a", Datatype.NVarchar), ComparisonOperator.StartsWith, new Column("b", Datatype.NVarchar)));
        }
    }
}
