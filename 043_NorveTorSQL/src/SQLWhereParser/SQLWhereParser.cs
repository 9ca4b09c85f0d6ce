using Sage.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NorveTor.SQL.SQLWhereParser
{
    /// <summary>
    /// Basic transport for preprocessed datatype WhereTerm objects.
    /// </summary>
    public class ParsedWhereResults
    {
        public String ColumnName { get; set; }
        public ComparisonOperator Operator { get; set; }
        public String Expression { get; set; }
        public bool IsStringColumn { get; set; }

        public List<Tuple<string, object>> ParametersWithValues = new List<Tuple<string, object>>();
    }

    /// <summary>
    /// Extension to the SQL Query Builder based on Datatype.Category groupings.
    /// </summary>
    public static class SQLWhereParser
    {
        #region ExactNumericParser

        /// <summary>
        /// Returns ParsedWhereResults for an exact numeric column. Only bit columns are handled; all other columns return null.
        /// </summary>
        /// <param name="term">The extended where term.</param>
        /// <param name="column">The sql column object.</param>
        /// <param name="values">The set of values for this term.</param>
        /// <returns>A parsed where result with term operators, values, and/or sql expressions defining parse results. null if not applicable</returns>
        public static ParsedWhereResults ParseExactNumeric(this WhereTerm term, Column column, params object[] values)
        {
            // Only bit columns are handled. Returning null sends other exact numerics down the
            // generic path in WhereTerm.
            if (column.Datatype == Datatype.Bit)
            {
                return term.ParseBool(column, values);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns ParsedWhereResults treating the values of the term as booleans for a bit column, using the term's assigned ComparisonOperator.
        /// </summary>
        /// <param name="term">The extended where term.</param>
        /// <param name="column">The sql column.</param>
        /// <param name="values">The SQLWhereTerm values.</param>
        /// <returns>Returns ParsedWhereResults if the values can be read as booleans. null if not applicable</returns>
        private static ParsedWhereResults ParseBool(this WhereTerm term, Column column, params object[] values)
        {
            bool isString = (column.Datatype.Type != Datatype.Category.Textual && (term.Operator.CompatibleDatatypes & column.Datatype.Type) == 0);
            ParsedWhereResults results = new ParsedWhereResults();
            results.ColumnName = string.Format("[{0}]", column.Name.EscapeBrackets());

            bool hasParsedTerm = false;

            //Any preparser settings for the WhereTerm

            //disabled case sensitivity, because the value is a non-string
            term.CaseSensitive = false;

            if (values != null && values.Length > 0)
            {
                if (term.Operator == ComparisonOperator.Equals
                    || term.Operator == ComparisonOperator.NotEquals
                    || term.Operator == ComparisonOperator.GreaterThan
                    || term.Operator == ComparisonOperator.LessThan
                    || term.Operator == ComparisonOperator.GreaterThanOrEqualTo
                    || term.Operator == ComparisonOperator.LessThanOrEqualTo
                    || term.Operator == ComparisonOperator.In
                    || term.Operator == ComparisonOperator.NotIn
                    || term.Operator == ComparisonOperator.Contains
                    || term.Operator == ComparisonOperator.DoesNotContain)
                {
                    foreach (var v in values)
                    {
                        bool innerParsedValue;
                        //All the operators that has a single scalar value
                        if (v.ToString().TryParse(out innerParsedValue))
                        {
                            results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), innerParsedValue));
                            hasParsedTerm = true;
                            // The term's operator is kept. Contains and DoesNotContain become
                            // Equals and NotEquals, since a bit value has no substring.
                            results.Operator = term.Operator == ComparisonOperator.Contains ? ComparisonOperator.Equals
                                : term.Operator == ComparisonOperator.DoesNotContain ? ComparisonOperator.NotEquals
                                : term.Operator;
                        }
                    }

                    if (results.ParametersWithValues.Any())
                    {
                        if (results.Operator == ComparisonOperator.In || results.Operator == ComparisonOperator.NotIn)
                        {
                            results.Expression = String.Format("{0} {1} ({2})", results.ColumnName, results.Operator, string.Join(", ", results.ParametersWithValues.Select(p => p.Item1)));
                        }
                        else
                        {
                            results.Expression = String.Format("{0} {1} {2}", results.ColumnName, results.Operator, results.ParametersWithValues[0].Item1);
                        }
                    }
                }
                else if (term.Operator == ComparisonOperator.Between
                    || term.Operator == ComparisonOperator.NotBetween)
                {
                    //All the operators that are scalar ranges
                    bool lowRange, highRange;
                    if (values.Length > 1 && values[0].ToString().TryParse(out lowRange) && values[1].ToString().TryParse(out highRange))
                    {
                        // The range bounds are stored as "True" or "False" text, not as bool
                        // values.
                        results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), lowRange.ToString()));
                        results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), highRange.ToString()));
                        hasParsedTerm = true;
                    }
                }
                results.IsStringColumn = (column.Datatype.Type == Datatype.Category.Textual) || isString;
            }
            // Returns null unless at least one value parsed. The WhereTerm constructor then falls
            // back to the generic handling.
            return (hasParsedTerm ? results : null);
        }
        #endregion

        /// <summary>
        /// Returns a SQLWhereResult representing the parsed term, based on the datatype of the field and the ComparisonOperator.
        /// </summary>
        /// <param name="term">The extended where term.</param>
        /// <param name="column">The sql column</param>
        /// <param name="values">The set of values for this term, 2nd param if op is BETWEEN.</param>
        /// <returns>Returns the results of the parsing op on input. null if not applicable</returns>
        public static ParsedWhereResults ParseTemporal(this WhereTerm term, Column column, params object[] values)
        {
            ParsedWhereResults results = null;
            bool hasParsedTerm = false;

            //Try to parse as an extended term for Date/Time datatypes
            if (column.Datatype == Datatype.Date
                || column.Datatype == Datatype.DateTime
                || column.Datatype == Datatype.DateTime2
                || column.Datatype == Datatype.SmallDateTime)
            {
                results = term.ParseDateTime(column, values);
            }
            else if (column.Datatype == Datatype.DateTimeOffset)
            {
                results = term.ParseDateTimeOffset(column, values);
            }
            else if (column.Datatype == Datatype.Time)
            {
                results = term.ParseTime(column, values);
            }

            // A datatype-specific parse wins. The day, month and year fallback below runs only for
            // operators that work with text but not with temporal columns, such as LIKE.
            if (results != null)
            {
                return results;
            }
            // Comparisons testing the day, month or year portions of the parameters passed in.
            else if ((term.Operator.CompatibleDatatypes & Datatype.Category.Temporal) == 0
                && (term.Operator.CompatibleDatatypes & Datatype.Category.Textual) > 0)
            {
                results = new ParsedWhereResults();
                List<DateTime?> dates = new List<DateTime?>();
                //Try to convert the args to DateTimes
                foreach (var v in values)
                {
                    if (v is DateTime)
                    {
                        dates.Add((DateTime)v);
                    }
                    else
                    {
                        DateTime tempVal;
                        if (v.ToString().TryParse(out tempVal))
                        {
                            dates.Add(tempVal);
                        }
                        else
                        {
                            // Stops at the first value that is not a date. The count check below
                            // then rejects the whole set.
                            break;
                        }
                    }
                }
                // Every value must be a date, and at least one must be present.
                if (dates.Count == values.Length && dates.Count > 0)
                {
                    results.ColumnName = string.Format("[{0}]", column.Name.EscapeBrackets());
                    if (term.Operator == ComparisonOperator.Like)
                    {
                        // change LIKE because there is no escape-character use-case scenario needed here
                        results.Operator = ComparisonOperator.Equals;
                    }

                    foreach (DateTime? d in dates)
                    {
                        // SQLDatatype is matched by name, so smalldatetime columns never reach
                        // this branch and the method returns null for them.
                        if (column.Datatype.SQLDatatype.Equals("datetime", StringComparison.OrdinalIgnoreCase)
                            || column.Datatype.SQLDatatype.Equals("datetime2", StringComparison.OrdinalIgnoreCase)
                            || column.Datatype.SQLDatatype.Equals("date", StringComparison.OrdinalIgnoreCase))
                        {
                            // Reset for each date, so only the last date's expression survives.
                            // Parameters from earlier dates remain in the list.
                            results.Expression = string.Empty;
                            // The year test is applied only for years after 1753. For example,
                            // 1753-05-02 matches on month 5 and day 2 alone.
                            if (d.Value.Year > 1753)
                            {
                                results.Expression += string.Format("DATEPART(yy, {0}) = {1}", results.ColumnName, d.Value.Year);
                                // These parameters hold DATEPART text, while the expression
                                // inlines the integer parts directly.
                                results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), string.Format("DATEPART(yy, [{0}])", d.Value.Year)));
                            }
                            var monthPart = string.Format("DATEPART(mm, {0}) = {1}", results.ColumnName, d.Value.Month);
                            if (string.IsNullOrEmpty(results.Expression))
                            {
                                results.Expression += monthPart;
                            }
                            else
                            {
                                results.Expression = results.Expression + " AND " + monthPart;
                            }
                            results.Expression = results.Expression + " AND " + string.Format("DATEPART(dd, {0}) = {1}", results.ColumnName, d.Value.Day);
                            results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), string.Format("DATEPART(mm, [{0}])", d.Value.Month)));
                            results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), string.Format("DATEPART(dd, [{0}])", d.Value.Day)));
                            hasParsedTerm = true;
                        }
                    }
                }
            }

            return (hasParsedTerm ? results : null);
        }

        #region TemporalParser
        /// <summary>
        /// Returns a SQLWhereResult from trying to treat the where term as a date/time value.
        /// </summary>
        /// <param name="term">The extended where term.</param>
        /// <param name="column">The sql column object.</param>
        /// <param name="values">The set of values for this term. The second parameter is only used when ComparisonOperator is BETWEEN.</param>
        /// <returns>A result set representing whether or not the term was treated as a date/time condition.</returns>
        private static ParsedWhereResults ParseDateTime(this WhereTerm term, Column column, params object[] values)
        {
            // If the operator cannot take a temporal column, the term is left to the nvarchar CAST
            // handling in WhereTerm.
            bool isString = (column.Datatype.Type != Datatype.Category.Textual && (term.Operator.CompatibleDatatypes & column.Datatype.Type) == 0);
            if ((values == null || values.Length == 0) || isString)
            {
                return null; // Not applicable
            }

            ParsedWhereResults results = new ParsedWhereResults();

            results.ColumnName = string.Format("[{0}]", column.Name.EscapeBrackets());

            //If every value is a month, compare against the month part of the column.
            List<int> months = new List<int>();
            foreach (var v in values)
            {
                // Month.IsMonth decides what counts as a month. The first value that is not a
                // month ends the check for all values.
                if (!Month.IsMonth(v.ToString()))
                {
                    break;
                }
                months.Add(((Month)v.ToString()).Number); //The ordinal position of the month
            }
            // When every value is a month, the column becomes DATEPART(MM, col) and the month
            // numbers become the parameters. The original operator still applies. For example,
            // "March" compares against 3.
            if (months.Count == values.Length && values.Length != 0)
            {
                // This replaces the bracketed name set above, so ToString renders the DATEPART
                // expression.
                results.ColumnName = String.Format("DATEPART(MM, [{0}])", column.Name.EscapeBrackets());

                foreach (var month in months)
                {
                    results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), month));
                }

                return results;
            }

            //Handle the relative dates TODAY and THIS WEEK specially
            else if (term.Operator == ComparisonOperator.IsToday)
            {
                //*** http://stackoverflow.com/questions/4195657/issue-with-datetime-on-between-clause
                //Performance: Explicit Cast improves performance
                results.Expression = String.Format("({0} >= CAST(@NowDate AS DATETIME2)) AND ({0} <= DATEADD(NS,-1,DATEADD(HOUR, 24, CAST(@NowDate AS DATETIME2))))", results.ColumnName);
                return results;
            }
            else if (term.Operator == ComparisonOperator.IsThisWeek)
            {
                //Performance: Explicit Cast improves performance
                results.Expression = String.Format("{0} >= CAST(DATEADD(DAY, -DATEPART(DW,@NowDate)+1, @NowDate) AS DATETIME2) AND {0} < CAST(DATEADD(DAY, 8-DATEPART(DW,@NowDate), @NowDate) AS DATETIME2)", results.ColumnName);
                return results;
            }

            //All the operators that have a single scalar date value
            else if (term.Operator == ComparisonOperator.Equals
              || term.Operator == ComparisonOperator.NotEquals
              || term.Operator == ComparisonOperator.GreaterThan
              || term.Operator == ComparisonOperator.LessThan
              || term.Operator == ComparisonOperator.GreaterThanOrEqualTo
              || term.Operator == ComparisonOperator.LessThanOrEqualTo
              || term.Operator == ComparisonOperator.In
              || term.Operator == ComparisonOperator.NotIn)
            {
                foreach (var v in values)
                {
                    DateTime innerParsedValue;
                    // Values that are not dates are dropped. If none parse, the empty list makes
                    // ToString throw when it reads the first parameter.
                    if (v.ToString().TryParse(out innerParsedValue))
                    {
                        results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), innerParsedValue));
                    }
                }
            }
            //Else, ranges
            else if (term.Operator == ComparisonOperator.Between
              || term.Operator == ComparisonOperator.NotBetween)
            {
                DateTime lowRange, highRange;
                if (values.Length > 1 && values[0].ToString().TryParse(out lowRange) && values[1].ToString().TryParse(out highRange))
                {
                    // Range bounds are sent as DateTime values.
                    results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), lowRange));
                    results.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), highRange));
                }
            }
            else
            {
                //Not one of the operators handled here
                results = null;
            }

            return results;
        }

        /// <summary>
        /// Returns a SQLWhereResult from trying to treat the where term as a dateoffset time value.
        /// </summary>
        /// <param name="term">The extended where term.</param>
        /// <param name="column">The sql column object.</param>
        /// <param name="values">The set of values for this term. The second parameter is only used when ComparisonOperator is BETWEEN.</param>
        /// <returns>Always null.</returns>
        private static ParsedWhereResults ParseDateTimeOffset(this WhereTerm term, Column column, params object[] values)
        {
            ParsedWhereResults results = new ParsedWhereResults();

            return null;
        }

        /// <summary>
        /// Returns a SQLWhereResult from trying to treat the where term as a time-of-day value.
        /// </summary>
        /// <param name="term">The extended where term.</param>
        /// <param name="column">The sql column object.</param>
        /// <param name="values">The set of values for this term. The second parameter is only used when ComparisonOperator is BETWEEN.</param>
        /// <returns>Always null.</returns>
        private static ParsedWhereResults ParseTime(this WhereTerm term, Column column, params object[] values)
        {
            ParsedWhereResults results = new ParsedWhereResults();

            return null;
        }
        #endregion
    }
}
