/*
 * Checks MiddleMan.GetQueryParts, which takes a legacy query string apart. It yields qualified
 * fields, the table, any join, a parameterized WHERE clause with its parameters, and the ORDER BY.
 * Parse calls it without a connection and gathers its outputs in Parts. The tests compare these
 * pieces as exact text, so the spacing, capitalisation and bracketing of the rebuilt clause are
 * all pinned down.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalriRix.DataAccess;

namespace Data.Tests
{
    /// <summary>
    /// The MiddleMan takes the older generation's query strings ("Select f from actrec where …",
    /// text literals closed by " '") apart into fields, table and a WHERE clause whose values are
    /// all @ParamN parameters.
    /// </summary>
    public class QueryPartsTests
    {
        private sealed class Parts
        {
            /// <summary>
            /// Each field receives one out argument of GetQueryParts, filled in place.
            /// </summary>
            public string Fields, Table, Join, Where, OrderBy;
            public List<Param> Parameters;
            /// <summary>
            /// The parameter values are trimmed so the tests compare them without surrounding
            /// spaces.
            /// </summary>
            public List<string> Values => Parameters.Select(p => p.ParamValue.Trim()).ToList();
        }

        private static Parts Parse(string query)
        {
            var parts = new Parts();
            // No connection is passed; these queries are parsed from the text alone.
            MiddleMan.GetQueryParts(null, query, out parts.Fields, out parts.Table, out parts.Join, out parts.Where, out parts.Parameters, out parts.OrderBy);
            return parts;
        }

        [Fact]
        public void SelectBecomesQualifiedFieldsAndParameters()
        {
            var parts = Parse("Select recnum,jobnme from actrec where status = 2 or status = 6");

            Assert.Equal("actrec.recnum,actrec.jobnme", parts.Fields);
            Assert.Equal("actrec", parts.Table);
            // Each criterion is wrapped in parentheses, the connector is upper-cased, and the
            // parameters are numbered in order of appearance.
            Assert.Equal(" Where (status = @Param1) OR (status = @Param2)", parts.Where);
            Assert.Equal(new[] { "2", "6" }, parts.Values);
            Assert.Equal(new[] { "Param1", "Param2" }, parts.Parameters.Select(p => p.ParamName));
        }

        [Fact]
        public void BlankNumbersMatchNull()
        {
            // A blank number is stored as NULL, so "= 0" and "<> n" also take NULL rows.
            Assert.Equal(" Where (recnum = @Param1 OR recnum is null)", Parse("Select recnum from actrec where recnum = 0").Where);
            // Only the = 0 and <> criteria gain the NULL alternative; = 5 is left as it is.
            Assert.Equal(" Where (recnum = @Param1) AND (status <> @Param2 OR status is null)", Parse("Select recnum from actrec where recnum = 5 and status <> 3").Where);
        }

        [Fact]
        public void QuotedTextKeepsItsConnectorsAndBecomesOneParameter()
        {
            // The connectors inside the quotes are text, not places where the clause is split.
            var parts = Parse("Select recnum from actrec where status = 2 and jobnme = 'A OR B AND C '");

            Assert.Equal(" Where (status = @Param1) AND (jobnme = @Param2)", parts.Where);
            Assert.Equal(new[] { "2", "A OR B AND C" }, parts.Values);
            // The quoted value is flagged as a string search.
            Assert.True(parts.Parameters[1].IsStringSearch);
        }

        [Fact]
        public void ContainsOperatorBecomesLike()
        {
            // $ is the contains operator. The order by part is cut off into OrderBy and left out
            // of Where.
            var parts = Parse("Select recnum from actrec where jobnme $ 'Smith' order by recnum");

            Assert.Equal(" Where (jobnme like @Param1)", parts.Where);
            Assert.Equal("Smith", parts.Parameters.Single().ParamValue);
            Assert.True(parts.Parameters.Single().IsLikeOperator);
            Assert.Equal(" Order By recnum", parts.OrderBy);
        }

        [Fact]
        public void HashDatesAreDateParameters()
        {
            // Text between # marks is treated as a date and kept as written in the parameter
            // value.
            var parts = Parse("Select recnum from actrec where duedte >= #01/15/2024#");

            Assert.Equal(" Where (duedte >= @Param1)", parts.Where);
            Assert.True(parts.Parameters.Single().IsDateType);
            Assert.Equal("01/15/2024", parts.Parameters.Single().ParamValue);
        }

        [Fact]
        public void DeleteKeepsTableAndCriteria()
        {
            var parts = Parse("Delete from actrec where recnum = 5");

            Assert.Equal("actrec", parts.Table);
            Assert.Equal(" Where (recnum = @Param1)", parts.Where);
        }

        [Fact]
        public void OtherStatementsGiveNothing()
        {
            // An Update gives empty pieces and no parameters rather than an error.
            var parts = Parse("Update actrec set status = 1");

            Assert.Equal(string.Empty, parts.Fields);
            Assert.Equal(string.Empty, parts.Table);
            Assert.Empty(parts.Parameters);
        }
    
        [Fact]
        public void InListGivesAParameterForEachValue()
        {
            var parts = Parse("Select recnum from actrec where (recnum in (3, 4, 12)) and status = 2");

            // Each list item gets its own parameter, and the numbering continues into the next
            // criterion.
            Assert.Equal(" Where ((recnum in (@Param1, @Param2, @Param3))) AND (status = @Param4)", parts.Where);
            Assert.Equal(new[] { "3", "4", "12", "2" }, parts.Values);
        }

        [Fact]
        public void APlainJoinIsKept()
        {
            var parts = Parse("Select jobcst.recnum from jobcst join actrec on jobcst.jobnum = actrec.recnum where jobcst.recnum = 5");

            // The join text is passed through untouched; only the WHERE value becomes a parameter.
            Assert.Equal(" join actrec on jobcst.jobnum = actrec.recnum", parts.Join);
            Assert.Equal(new[] { "5" }, parts.Values);
        }

        [Fact]
        public void CriteriaAfterAParenthesisedWildcardStay()
        {
            var parts = Parse("Select recnum from actrec where (jobnme $ 'Smi') and status = 2");

            // The AND after the parenthesised $ criterion is still parsed into the clause.
            Assert.Equal(" Where ((jobnme like @Param1)) AND (status = @Param2)", parts.Where);
        }
    }
}
