/*
 * Holds one condition of a SQL WHERE clause: a bracketed column expression, a ComparisonOperator
 * and named parameters with their values. ToString renders the SQL text and BindParameters sets
 * the same parameter names on a Command, so both must be called on the same instance. Constructors
 * take raw names and values, compare two columns, route a Column through the SQLWhereParser
 * extensions by datatype category, or accept a prebuilt expression. A non-empty Expression
 * overrides the operator-based rendering. IsToday and IsThisWeek refer to @NowDate, which the
 * caller declares when NeedsDateNowDeclaration returns true.
 */
using Sage.ExtensionMethods;
using NorveTor.SQL.SQLWhereParser;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;

namespace NorveTor.SQL
{
    public class WhereTerm
    {
        /// <summary>
        /// Set by the column-to-column constructor, the parser path and the expression constructor;
        /// ToString returns it verbatim when it is non-empty.
        /// </summary>
        private string Expression { get; set; }
        public string ColumnName { get; protected set; }
        public ComparisonOperator Operator { get; set; }

        public bool CaseSensitive { get; set; }

        /// <summary>
        /// Item1 is the name written into the SQL text and Item2 is the value bound to it; the
        /// expression constructor replaces the whole list, which the readonly modifier allows
        /// inside a constructor.
        /// </summary>
        protected readonly List<Tuple<string, object>> ParametersWithValues = new List<Tuple<string, object>>();

        /// <summary>
        /// Converts the where term to a string.
        /// </summary>
        /// <returns>Returns the column name and any operands in a string.</returns>
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(Expression))
            {
                return Expression;
            }

            // The single-value cases read only element 0, so a term with no values throws
            // ArgumentOutOfRangeException here.
            switch (Operator.ToString())
            {
                case "!=":
                case ">=":
                case "<=":
                case "<":
                case "=":
                case ">":
                    // Renders, for example, "[Qty] >= @name", with the optional collate clause
                    // placed right after the column.
                    return string.Format("{0}{1} {2} {3}", ColumnName, GetOptionalCollateClause(), Operator.ToString(), ParametersWithValues[0].Item1);

                case "LIKE":
                case "NOT LIKE":
                    return string.Format("{0}{1} {2} {3}", ColumnName, GetOptionalCollateClause(), Operator.ToString(), ParametersWithValues[0].Item1);

                case "BETWEEN":
                case "NOT BETWEEN":
                    // Uses the first two parameters as the low and high bounds; any extra ones are
                    // ignored.
                    return string.Format("{0}{1} {2} {3} AND {4}", ColumnName, GetOptionalCollateClause(), Operator.ToString(), ParametersWithValues[0].Item1, ParametersWithValues[1].Item1);

                case "IN":
                case "NOT IN":
                    List<string> parameters = new List<string>();

                    // Every parameter is listed, giving "[Col] IN (@a, @b, @c)".
                    foreach (Tuple<string, object> parameter in ParametersWithValues)
                    {
                        parameters.Add(parameter.Item1);
                    }
                    return string.Format("{0}{1} {2} ({3})", ColumnName, GetOptionalCollateClause(), Operator.ToString(), string.Join(", ", parameters));

                case "IS NULL":
                case "IS NOT NULL":
                    // Needs no parameter and adds no collate clause.
                    return string.Format("{0} {1}", ColumnName, Operator.ToString());

                case "SOUNDSLIKE":
                    // SQL Server's DIFFERENCE returns 0 to 4, so a threshold of 4 requires the two
                    // SOUNDEX codes to match fully.
                    return string.Format("(DIFFERENCE({0},{1}) >= {2})", ColumnName, ParametersWithValues[0].Item1, 4);

                case "CONTAINS":
                case "ENDSWITH":
                case "STARTSWITH":
                    // All three render as LIKE; the constructors already put the % wildcards into
                    // the parameter value, so the pattern shape lives in the value.
                    return string.Format("{0}{1} LIKE {2}", ColumnName, GetOptionalCollateClause(), ParametersWithValues[0].Item1);

                case "DOESNOTCONTAIN":
                    return string.Format("{0}{1} NOT LIKE {2}", ColumnName, GetOptionalCollateClause(), ParametersWithValues[0].Item1);

                case "ISTODAY":
                    //Performance: Explicit Cast improves performance
                    return string.Format("({0} >= CAST(@NowDate AS DATETIME2)) AND ({0} <= DATEADD(NS,-1,DATEADD(HOUR, 24, CAST(@NowDate AS DATETIME2))))", ColumnName);
                case "ISTHISWEEK":
                    //Performance: Explicit Cast improves performance
                    return string.Format("{0} >= CAST(DATEADD(DAY, -DATEPART(DW,@NowDate)+1, @NowDate) AS DATETIME2) AND {0} < CAST(DATEADD(DAY, 8-DATEPART(DW,@NowDate), @NowDate) AS DATETIME2)", ColumnName);
                case "ISNOTNULLOREMPTY":
                    // Treats both NULL and the empty Unicode string as absent.
                    return string.Format("({0} IS NOT NULL) AND ({0} != N'')", ColumnName);
            }
            // Reached for any operator text not listed above.
            throw new NotImplementedException("Unknown NorveTor.SQL.ComparisonOperator.");
        }

        public void BindParameters(Command command)
        {
            // Binds every stored tuple; after the column-to-column constructor the list is empty,
            // so nothing is bound.
            foreach (Tuple<string, object> p in this.ParametersWithValues)
            {
                command.SetParameter(p.Item1, p.Item2);
            }
        }

        public bool NeedsDateNowDeclaration()
        {
            // Only these two operators put @NowDate into the rendered SQL.
            return (this.Operator == ComparisonOperator.IsToday || this.Operator == ComparisonOperator.IsThisWeek);
        }

        /// <summary>
        /// Decides whether GetOptionalCollateClause adds a collation; each constructor sets it in
        /// its own way.
        /// </summary>
        private bool IsStringColumn { get; set; }

        /// <summary>
        /// Returns a collate clause for string columns only.  Cannot force a non string column to have a collate clause.
        /// </summary>
        /// <returns>Returns [COLLATE CI or CS] if column param's IsString property is true, otherwise empty string.</returns>
        protected string GetOptionalCollateClause()
        {
            if (IsStringColumn)
            {
                return CaseSensitive ? Constants.COLLATE_CASE_SENSITIVE : Constants.COLLATE_CASE_INSENSITIVE;
            }
            return string.Empty;
        }

        protected WhereTerm(string columnName, string op, params object[] values)
        {
            // The name is passed through EscapeBrackets and then wrapped in square brackets.
            this.ColumnName = string.Format("[{0}]", columnName.EscapeBrackets());
            this.Operator = (ComparisonOperator)op;

            if (values != null && values.Length > 0)
            {
                foreach (var v in values)
                {
                    // Contains and DoesNotContain wrap the value as "%abc%", StartsWith gives
                    // "abc%" and EndsWith gives "%abc".
                    if ((this.Operator == ComparisonOperator.Contains) || (this.Operator == ComparisonOperator.DoesNotContain))
                    {
                        this.ParametersWithValues.Add(new Tuple<string, object>("@" + columnName.MakeUnique(), string.Format("%{0}%", v)));
                    }
                    else if (this.Operator == ComparisonOperator.StartsWith)
                    {
                        this.ParametersWithValues.Add(new Tuple<string, object>("@" + columnName.MakeUnique(), string.Format("{0}%", v)));
                    }
                    else if (this.Operator == ComparisonOperator.EndsWith)
                    {
                        this.ParametersWithValues.Add(new Tuple<string, object>("@" + columnName.MakeUnique(), string.Format("%{0}", v)));
                    }
                    else
                    {
                        this.ParametersWithValues.Add(new Tuple<string, object>("@" + columnName.MakeUnique(), v));
                    }
                }
                // Decided from the runtime type of the first stored value. Wildcard operators
                // always store strings; for other operators the first value must not be null, or
                // GetType throws.
                this.IsStringColumn = (ParametersWithValues[0].Item2.GetType() == typeof(string));
            }
        }

        /// <summary>
        /// Same result as the string-operator constructor, except the operator arrives already
        /// typed and the wildcard value is chosen before a single Add.
        /// </summary>
        protected WhereTerm(string columnName, ComparisonOperator op, params object[] values)
        {
            this.ColumnName = string.Format("[{0}]", columnName.EscapeBrackets());
            this.Operator = op;

            if (values != null && values.Length > 0)
            {
                foreach (var v in values)
                {
                    object value = v;
                    if ((op == ComparisonOperator.Contains) || (op == ComparisonOperator.DoesNotContain))
                    {
                        value = string.Format("%{0}%", v);
                    }
                    else if (op == ComparisonOperator.StartsWith)
                    {
                        value = string.Format("{0}%", v);
                    }
                    else if (op == ComparisonOperator.EndsWith)
                    {
                        value = string.Format("%{0}", v);
                    }
                    this.ParametersWithValues.Add(new Tuple<string, object>("@" + columnName.MakeUnique(), value));
                }
                this.IsStringColumn = (ParametersWithValues[0].Item2.GetType() == typeof(string));
            }
        }

        /// <summary>
        /// Compares one column against another column.
        /// </summary>
        protected WhereTerm(Column column, ComparisonOperator op, Column column2)
        {
            // The other column's bracketed name later takes the place of a parameter name in the
            // rendered text.
            string otherColumnName = string.Format("[{0}]", column2.Name.EscapeBrackets());

            if ((op == ComparisonOperator.Contains) || (op == ComparisonOperator.DoesNotContain)
                || (op == ComparisonOperator.StartsWith) || (op == ComparisonOperator.EndsWith))
            {
                // These operators rely on % wildcards placed in a parameter value, which a column
                // reference cannot carry.
                throw new NotImplementedException("Can't handle this NorveTor.SQL.ComparisonOperator yet.");
            }

            this.Operator = op;
            this.ColumnName = string.Format("[{0}]", column.Name.EscapeBrackets());

            // The other column stands in for the parameter name, so the generated expression compares the two columns.
            this.ParametersWithValues.Add(new Tuple<string, object>(otherColumnName, null));
            this.IsStringColumn = (column.Datatype.Type == Datatype.Category.Textual);
            this.Expression = this.ToString();
            // Clearing after capturing the text leaves BindParameters with nothing to bind.
            this.ParametersWithValues.Clear();
        }

        protected WhereTerm(Column column, ComparisonOperator op, params object[] values)
        {
            this.Operator = op;
            ParsedWhereResults parseResults = null;

            // Only ExactNumeric and Temporal columns have parsers, and either parser may return
            // null (ParseExactNumeric does for any non-bit column), which falls back to the
            // generic branch.
            switch (column.Datatype.Type)
            {
                case (Datatype.Category.ExactNumeric):
                    parseResults = this.ParseExactNumeric(column, values);
                    break;
                case (Datatype.Category.Temporal):
                    parseResults = this.ParseTemporal(column, values);
                    break;
                default: // if we don't have specific logic
                    break;
            }
            //Use a datatype-specific parser, if there is one
            if (parseResults != null)
            {
                //Parser results override anything else set for the term.
                this.ColumnName = (String.IsNullOrEmpty(parseResults.ColumnName)) ? String.Format("[{0}]", column.Name.EscapeBrackets()) : parseResults.ColumnName; ;

                //If the parser wants to replace the expression generated in ToString(), allow it.
                if (!String.IsNullOrEmpty(parseResults.Expression))
                {
                    // The parser's SQL replaces what ToString would otherwise build from the
                    // operator.
                    this.Expression = parseResults.Expression;
                }
                //If the parser wants to change the operator the term will use, then let it.  Otherwise, keep the one passed in.
                this.Operator = parseResults.Operator ?? op;

                //Carry forward the parser's parameter values.
                this.ParametersWithValues.AddRange(parseResults.ParametersWithValues);

                // Taken from the parser so the collate clause matches how that parser treated the
                // column.
                this.IsStringColumn = parseResults.IsStringColumn;
            }
            // if we don't have specific logic
            // Other Comparators are not numeric-specific, so the empty logic term just comes here
            else
            {
                // True when the column is not textual and the operator does not list the column's
                // category as compatible; the column is then cast to nvarchar(max) so the
                // comparison runs as text.
                bool isString = (column.Datatype.Type != Datatype.Category.Textual && (op.CompatibleDatatypes & column.Datatype.Type) == 0);
                if (isString)
                {
                    ColumnName = String.Format("CAST({0} AS {1})", "[" + column.Name.EscapeBrackets() + "]", "[nvarchar](max)");
                }
                else
                {
                    ColumnName = String.Format("[{0}]", column.Name.EscapeBrackets());
                }
                this.Operator = op;

                if (values != null && values.Length > 0) //Maybe there are no WHERE operators?
                {
                    foreach (var v in values) //For AND clauses
                    {
                        if ((this.Operator == ComparisonOperator.Contains) || (this.Operator == ComparisonOperator.DoesNotContain))
                        {
                            this.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), string.Format("%{0}%", v)));
                        }
                        else if (this.Operator == ComparisonOperator.StartsWith)
                        {
                            this.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), string.Format("{0}%", v)));
                        }
                        else if (this.Operator == ComparisonOperator.EndsWith)
                        {
                            this.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), string.Format("%{0}", v)));
                        }
                        else
                        {
                            // For CAST expressions, pass the term as a string value.
                            if (isString)
                            {
                                // Values are turned into strings to match the column that was cast
                                // to nvarchar.
                                this.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), v.ToString()));
                            }
                            else
                            {
                                this.ParametersWithValues.Add(new Tuple<string, object>("@" + column.Name.MakeUnique(), v));
                            }
                        }

                        // Assigned on every iteration with the same result; it stays false when no
                        // values are given.
                        this.IsStringColumn = (column.Datatype.Type == Datatype.Category.Textual) || isString;
                    }
                }
            }
        }

        protected WhereTerm(string expression, List<Tuple<string, object>> parametersWithValues)
        {
            this.Expression = expression;
            // The caller's list is stored by reference, so later changes to it also change the
            // parameters this term binds.
            this.ParametersWithValues = parametersWithValues;
        }
    }
}
