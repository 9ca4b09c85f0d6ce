/*
 * Takes apart a SELECT or DELETE statement written with UCASE$, BETWEEN, '$' wildcard matches and
 * #-delimited dates, and rebuilds it as a parameterized query. GetQueryParts splits out the field
 * list, primary table, joins and ORDER BY, and turns the WHERE clause into one whose literal
 * values become @ParamN placeholders, with a matching Param list. ReadData applies the job,
 * payroll and GL-source security rewrites, calls GetQueryParts, reassembles a Select from the
 * parts, binds the parameters and reads through Core.Read. BuildWhereClause and GetField go the
 * other way: they turn a column-to-value dictionary into a WHERE clause whose typed parameters
 * BindWhereClauseParameters sets on the command. BindInsertUpdateParameters applies the same
 * per-type conversions for inserts and updates. The snapshot readers skip parsing and security and
 * run the text as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using System.Data;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DatabaseUtilities;

namespace ZalriRix.DataAccess
{
	public partial class MiddleMan
	{
		#region Query String Parsing Logic

        public static void GetQueryParts(NorveTor.SQL.Transaction transaction, string sqlQuery, out string fields, out string primaryTable, out string joinString, out string whereClause, out List<Param> parameters, out string orderBy, out List<string> tables)
        {
            // Kept only so that the QueryParseError raised in the catch can quote the statement as
            // it was received.
            string origSqlQuery = string.Empty;
			int selectIX = 0;
			string restOfSql = string.Empty;
			string tblPart = string.Empty;
            string joinClause = string.Empty;
            string wherePart = string.Empty;
            string paramList = string.Empty;
            string paramName = string.Empty;
            string paramValue = string.Empty;
            string criteria = string.Empty;
            System.Text.StringBuilder retValue = new System.Text.StringBuilder();
			retValue.Append(string.Empty);
			string fieldName = string.Empty;
            string param = string.Empty;
            string dateString = string.Empty;
            string beforeDate = string.Empty;
            int ix = 0;
            string afterDate = string.Empty;

            // Every out value starts empty, so a query that is not recognised returns empty
            // strings and empty lists rather than failing. ReadData tests for an empty fields
            // value to detect this case.
            fields = string.Empty;
            primaryTable = string.Empty;
            parameters = new List<Param>();
            joinString = string.Empty;
            whereClause = string.Empty;
            orderBy = string.Empty;
            tables = new List<string>();
            
            try
            {
                origSqlQuery = sqlQuery.Trim();
				// Positions in this method are IndexOf + 1, so 0 means "not found" and the
				// keyword's 0-based start is selectIX - 1.
				selectIX = sqlQuery.ToUpper().IndexOf("SELECT") + 1;
				if (selectIX == 0)
					selectIX = sqlQuery.ToUpper().IndexOf("DELETE") + 1;

				// Parsing only continues when SELECT, or failing that DELETE, starts at the very
				// first character of the untrimmed text. Any other statement leaves all outputs
				// empty.
				if (selectIX == 1)
				{
					int dist_ix = sqlQuery.ToUpper().IndexOf(@"SELECT DISTINCT");
					if (dist_ix >= 0)
					{
						// "SELECT DISTINCT" is 15 characters; SELECT and DELETE are both 6, so the
						// else branch strips either verb.
						sqlQuery = sqlQuery.Substring(15).Trim();
					}
					else
					{
						sqlQuery = sqlQuery.Substring(6).Trim();
					}
					selectIX = sqlQuery.ToUpper().IndexOf("FROM") + 1;
					if (selectIX > 0)
					{
						string sqlFieldsString = sqlQuery.Substring(0, selectIX - 1).Trim();
						// selectIX - 1 is where FROM starts, so selectIX + 3 is just past its four
						// letters.
						primaryTable = sqlQuery.Substring(selectIX + 3).TrimStart();      // Remove "From" and spaces
						// Table names are taken to be exactly six characters. Anything that
						// follows, such as a comma, a join keyword or the WHERE text, is dropped
						// here and parsed again from sqlQuery further down.
						primaryTable = primaryTable.Substring(0, 6);												// trim off any junk next to table name

						// A "*" anywhere in the select list replaces the whole list with the
						// table's full field list from GetFieldList.
						if (sqlFieldsString.Contains("*"))
						{
							fields = GetFieldList(primaryTable, true);
						}
						else
						{
							string sep = string.Empty;
						    while (sqlFieldsString.Length > 0)
						    {
						        // The loop ends only because Str_Nxt_Stx takes the token off the
						        // front of the ref string each time.
						        string fld = MBString.Str_Nxt_Stx(ref sqlFieldsString, @",").Trim();
						        if (fld.Contains("."))
						        {
						            fields = fields + sep + fld;
						        }
						        else
						        {
						            // Unqualified names get the primary table prefix, so "SELECT
						            // a, xx.c FROM abcdef" gives "abcdef.a,xx.c" before it is
						            // lowercased.
						            fields = fields + sep + primaryTable + "." + fld;
						        }
						        sep = @",";
						    }
						}

						primaryTable = primaryTable.ToLower();
						fields = fields.ToLower();
						// From here sqlQuery holds only what follows FROM: tables, joins, WHERE
						// and ORDER BY.
						sqlQuery = sqlQuery.Substring(selectIX + 3).Trim();

                        while (sqlQuery.ToUpper().IndexOf("UCASE$") >= 0)
                        {
                            selectIX = sqlQuery.ToUpper().IndexOf("UCASE$") + 1;
                            // Replaces the six-character UCASE$ with UPPER, so "UCASE$(name)"
                            // becomes "UPPER(name)". The loop runs until no occurrence is left.
                            sqlQuery = sqlQuery.Substring(0, Math.Min(sqlQuery.Length, selectIX - 1)) + @"UPPER" + sqlQuery.Substring(selectIX + 5);
                        }

						selectIX = sqlQuery.ToUpper().IndexOf("WHERE") + 1;
						restOfSql = string.Empty;
						if (selectIX > 0)
						{
							// tblPart is everything between FROM and WHERE. restOfSql starts just
							// past the five letters of WHERE.
							tblPart = sqlQuery.Substring(0, selectIX - 1).Trim();
							restOfSql = sqlQuery.Substring(selectIX + 4).Trim();

							selectIX = (restOfSql.ToUpper().IndexOf("ORDER BY")) + 1;
							if (selectIX > 0)
							{
								// selectIX + 7 is the 0-based start plus the 8 characters of
								// "ORDER BY". The column list is lowercased and given a leading
								// space so it can be appended directly.
								orderBy = restOfSql.Substring(selectIX + 7).Trim();
								orderBy = @" Order By " + orderBy.ToLower();
								restOfSql = restOfSql.Substring(0, selectIX - 1).Trim();
							}
						}
						else
						{
							// Without a WHERE, ORDER BY is looked for in the table text itself,
							// and tblPart stops before it.
							selectIX = sqlQuery.ToUpper().IndexOf("ORDER BY") + 1;
							if (selectIX > 0)
							{
								orderBy = sqlQuery.Substring(selectIX + 7).Trim();
								orderBy = @" Order By " + orderBy.ToLower();
								tblPart = sqlQuery.Substring(0, selectIX - 1).Trim();
								sqlQuery = sqlQuery.Substring(selectIX - 1).Trim();
							}
							else
							{
								tblPart = sqlQuery;
								sqlQuery = "";
							}
						}

						// If we still have a trailing comma (before the ORDER BY), then remove it.
						if (orderBy.TrimEnd().EndsWith(","))
						{
							// Drops a final comma from the ORDER BY list, so " Order By a,"
							// becomes " Order By a".
							orderBy = orderBy.TrimEnd().Substring(0, orderBy.Length - 1);
						}

						// Join parsing is only needed when " JOIN" appears. Otherwise the primary
						// table is the only entry added to tables.
						selectIX = tblPart.ToUpper().IndexOf(@" JOIN") + 1;
						if (selectIX == 0)
						{
						    joinString = "";
							tables.Add(primaryTable);
						}
						else if (selectIX > 0)
						{
							// After lowercasing, every inner join is turned into a left outer
							// join, so rows of the primary table are kept even without a match.
							tblPart = tblPart.ToLower().Replace(" inner join ", " left outer join ");
							selectIX = tblPart.IndexOf(" left outer join ");
							int ix2 = tblPart.IndexOf(" left join ");
							bool thisOne = false;
							if (selectIX > -1 && ix2 > -1)
							{
								// When both spellings are present, whichever of " left outer join
								// " and " left join " comes first marks where the join text
								// begins.
								thisOne = (ix2 < selectIX);
							}
							int joinIX = selectIX;
							if (thisOne || joinIX == -1)
							{
								joinIX = ix2;
							}
							if (joinIX == -1)
							{
								// For other join kinds, the start is moved back over a preceding
								// qualifier. For example, in "abcdef right join ghijkl on …" the
								// index of " join" drops by 6, so joinString starts at " right
								// join".
								joinIX = tblPart.IndexOf(" join");
								string[] joinKinds = { " right outer", " right", " full outer", " full", " cross" };
								foreach (string kind in joinKinds)
								{
									if (tblPart.Substring(0, joinIX).EndsWith(kind))
									{
										joinIX -= kind.Length;
										break;
									}
								}
							}
							// The text before the first join may list several comma-separated
							// tables. Each one is lowercased and added to tables once.
							string tableList = tblPart.Substring(0, joinIX);

							
							while (tableList.Length > 0)
							{
								var currentTables = MBString.Str_Nxt_Stx(ref tableList, @",").ToLower().TrimStart();
								if (!tables.Contains(currentTables))
								{
									tables.Add(currentTables);
								}
							}

							// joinString runs from the first join keyword to the end of tblPart,
							// and always begins with a space.
							joinString = tblPart.Substring(joinIX);
							paramList = joinString;
							if (paramList.Contains(","))
							{
								joinString = string.Empty;
								while (paramList.Length > 0)
								{
									paramList = paramList.TrimStart();
									// When the join text has commas, each comma-separated piece is
									// handled separately. If a piece starts with a six-character
									// word that is a known table, that word is taken off and the
									// piece is rewritten for that table's keys. This call needs a
									// space in the remaining text.
									string firstWord = paramList.Substring(0, paramList.IndexOf(' '));
									string tableForClause = string.Empty;
									if ((firstWord.Length == 6) && tables.Contains(firstWord.ToLower()))
									{
										MBString.Str_Nxt_Stx(ref paramList, " ");
										tableForClause = firstWord;
									}

									var thisClause = MBString.Str_Nxt_Stx(ref paramList, @",").Trim();
									if (tableForClause.Length > 0)
									{
										// We are going to beed to change the column names to avoid ambiguous references, but we need to know the primary keys
                                        ModifyJoinForCompositKeys(transaction, tableForClause, ref thisClause);
									}

									joinString = joinString + thisClause + " ";
								}
							}
							else
								// No comma in the clause -- check for composit keys
							{
                                // With a single join clause, composite-key handling uses the
                                // primary table.
                                ModifyJoinForCompositKeys(transaction, primaryTable, ref joinString);
							}


							if (!joinString.StartsWith(" "))
							{
								joinString = " " + joinString;
							}
						}

						// Lowercasing here also affects column names and literals inside ON
						// conditions.
						joinString = joinString.ToLower();
						if (restOfSql.Length > 0)
						{
							wherePart = @" Where ";
							string tempSql = restOfSql;

							// Rewrites "col BETWEEN a AND b" as "col >= a AND col <= b" when col
							// is a known field, either as written or prefixed with the primary
							// table. fieldName keeps all the text before BETWEEN, so earlier
							// criteria survive the rewrite.
							while (tempSql.ToUpper().IndexOf(@" BETWEEN") >= 0)
							{
								selectIX = tempSql.ToUpper().IndexOf(@" BETWEEN") + 1;
								fieldName = tempSql.Substring(0, Math.Min(tempSql.Length, selectIX - 1)).Trim();
								afterDate = tempSql.Substring(selectIX + 7);
								ix = MBString.Str_Ins_TbB(0, fieldName, " ");
								beforeDate = fieldName.Substring(ix).ToLower().Trim();
								if (DataDefs.IsValidField(beforeDate) || DataDefs.IsValidField(primaryTable + "." + beforeDate.Trim()))
								{
									ix = afterDate.ToUpper().IndexOf(@"AND") + 1;
									dateString = afterDate.Substring(0, Math.Min(afterDate.Length, ix - 1));
									// ix is 1-based, so ix + 2 skips the three letters of AND.
									// afterDate keeps the upper bound and the rest of the
									// criteria.
									afterDate = afterDate.Substring(ix + 2);
									tempSql = fieldName + @" >= " + dateString.Trim() + @" AND " + beforeDate.Trim() + @" <= " + afterDate.Trim();
								}
								else
								{
									// When col is not a known field, BETWEEN is swapped for a
									// marker word that " BETWEEN" no longer matches, which lets
									// the loop end. The next line puts " Between" back.
									tempSql = fieldName + @" B******n" + afterDate;
								}
							}
							tempSql = tempSql.Replace(@" B******n", @" Between");

							#region Wildcard processing

							// Add wildcards to param and change = to LIKE to enable wildcards
							while (tempSql.IndexOf(@" $ '") >= 0)
							{
								int ix2 = tempSql.IndexOf(@" $ '");
								int amp = tempSql.ToUpper().Substring(ix2).IndexOf(@"' AND ");
								int pipe = tempSql.ToUpper().Substring(ix2).IndexOf(@"' OR ");
								// " $ '" (4 characters) becomes " like '%" (8 characters), so
								// positions measured before the swap move 4 places to the right.
								tempSql = tempSql.Substring(0, ix2) + @" like '%" + tempSql.Substring(ix2 + 4);
								if (amp > 0)
								{
									if (amp < pipe || pipe < 0)
									{
										// amp is the closing quote's offset from ix2 in the old
										// text, so ix2 + 4 + amp finds the quote in the new text.
										// For "name $ 'ab' AND x = 1", amp is 6 and "% " goes at
										// 14, giving "name like '%ab% ' AND x = 1".
										tempSql = tempSql.Substring(0, ix2 + 4 + amp) + @"% " + tempSql.Substring(ix2 + 4 + amp);
										continue;
									}
								}
								if (pipe > 0)
								{
									if (pipe < amp || amp < 0)
									{
										tempSql = tempSql.Substring(0, ix2 + 4 + pipe) + @"% " + tempSql.Substring(ix2 + 4 + pipe);
										continue;
									}
								}
								// No AND or OR follows the quote directly; a quote before a closing
								// paren closes the value, or else the final quote does.
								int close = tempSql.IndexOf("')", ix2 + 8);
								if (close < 0)
								{
									close = tempSql.LastIndexOf("'");
								}
								// The space placed before the closing quote matches the " '" form
								// that the placeholder handling below relies on.
								tempSql = tempSql.Substring(0, close) + @"% " + tempSql.Substring(close);
							}

							#endregion

							// Numbers the placeholders in order. @ParamN in wherePart and the
							// Param with number N always come from the same step.
							int paramNumber = 0;
							while (tempSql.Length > 1)
							{
								// The position is passed by ref to EvaluateOperatorInsideOfString,
								// which may change it. A value of 0 afterwards is treated as "no
								// AND".
								selectIX = tempSql.ToUpper().IndexOf(@" AND ") + 1;
								if (selectIX > 0)
								{
									MBString.EvaluateOperatorInsideOfString(@" AND ", tempSql, ref selectIX, 0);
								}

								int orIX = tempSql.ToUpper().IndexOf(@" OR ") + 1;
								if (orIX > 0)
								{
									MBString.EvaluateOperatorInsideOfString(@" OR ", tempSql, ref orIX, 0);
								}

								int i = 0; // Index of the operator to consider: AND or OR
								bool isOr = false;
								bool isLast = false;

								// With no AND or OR left, the remaining text is the last term.
								if (selectIX == 0 && orIX == 0)
								{
									i = tempSql.Length;
									isLast = true;
								}
								else
								{
									if (selectIX > 0 && orIX > 0)
									{
										// The earlier connector wins, and OR is used only when it
										// comes before AND or when there is no AND.
										isOr = (orIX < selectIX);
									}
									if (selectIX == 0 && orIX > 0)
									{
										isOr = true;
									}
									if (isOr)
									{
										i = orIX;
									}
									else
									{
										i = selectIX;
									}
								}

                                // i points at the space that opens " AND " or " OR ". Cutting
                                // there and trimming the end leaves just the term.
                                string term = tempSql.Substring(0, i).TrimEnd();

                                // A term whose value is in double quotes is rewritten with single
                                // quotes so the placeholder logic below handles both; so is one
                                // in plain single quotes ('1162'), whose closing quote has no space.
                                if (term.TrimEnd().EndsWith("\""))
                                {
                                    int firstQuote = term.IndexOf("\"");
                                    int lastQuote = term.LastIndexOf("\"");

                                    string newTerm = term.Substring(0, firstQuote) + "'";
                                    // For example, name = "abc" becomes name = 'abc '.
                                    newTerm = newTerm + term.Substring(firstQuote + 1, lastQuote - firstQuote - 1) + " '";
                                    term = newTerm;
                                }
                                else if (term.EndsWith("'") && !term.EndsWith(" '") && term.IndexOf("'") < term.Length - 1)
                                    term = term.Substring(0, term.Length - 1) + " '";

								bool hasPlaceHolders = false;

								// x is where the value starts in the term. hasPlaceHolders is set
								// by the same helper and decides between the two value paths
								// below.
								int x = GetParameterValueStartPostiion(term, out hasPlaceHolders);
								// An unquoted IN list ("recnum in (3, 4, 12)") gets a parameter for each value.
								int inIX = term.ToLower().LastIndexOf(" in (");
								bool isInList = !hasPlaceHolders && inIX > 0;
								if (isInList)
								{
									// inIX is the space before "in", so inIX + 4 lands on "(". The
									// value is then the whole list, such as "(3, 4, 12)".
									x = inIX + 4;
								}

								// Each term opens its own group. The closing parenthesis is added
								// with the placeholder, or by the IN or null handling.
								wherePart = wherePart + @"(" + term.Substring(0, x);
								criteria = string.Empty;
                                int parenCount = 0;
								if (hasPlaceHolders)
								{
								    int n = term.LastIndexOf(@"'");
     							    // Counts the ")" after the last quote, such as a group closing
     							    // after a quoted value. They are cut off here and appended
     							    // after the placeholder.
     							    parenCount = MBString.Str_Ins_Cnt(term.Substring(n), ")");
                                    if (parenCount > 0)
                                    {
                                        term = term.Substring(0, n);
                                    }
                                    // Removing " '" strips the opening quote and the
                                    // space-plus-closing-quote form, so criteria holds the bare
                                    // text.
                                    term = term.Replace(" '", "");
									criteria = term.Substring(x);
                                    term = term.Substring(0, x) + " " + term.Substring(x);
								}
								else
								{
									criteria = term.Substring(x);
								}

                                bool isDate = false;
                                // A value starting with "#" is treated as a date only if
                                // ValidateAndProcessDates accepts it. That call may rewrite
                                // criteria before the "#" marks are removed.
                                if (criteria.TrimStart().StartsWith("#") && ValidateAndProcessDates(ref criteria))
                                {     // not a field - assume it is a date
                                    criteria = criteria.Replace("#", "").TrimStart();
                                    isDate = true;
                                }
								bool isLike = false;
								if (criteria.StartsWith("%") && criteria.EndsWith("%") && term.Contains(" like "))
								{
									// The "%" marks are removed from the value, and the Param is
									// created with isLike set.
									criteria = criteria.Replace("%", "");
									isLike = true;
								}

								if (!hasPlaceHolders && criteria.Contains("("))
								{     // Not a field, see if it is an arithmetic expression.
									string ops = " */,=<>0123456789+-.()";

									// An unquoted value in parentheses is evaluated to a single
									// number only when the helpers report that it holds an
									// arithmetic operator and only characters from ops. For
									// example, "(2+3)" would be bound as 5. IN lists are never
									// evaluated.
									if (!isInList && !MBString.Str_Not_Ins(0, criteria, ops) && MBString.Str_Ins_Tbl(1, criteria, @"+-*/") != -1)
									{
										string justExpression = criteria;
									    string evaluate = MBString.Evaluate(ref justExpression).ToString().Trim();
									    criteria = evaluate;
									}
                                    criteria = MaskDataParens(criteria);
								}

								int parenCnt = 0;					// save count of any extra parens
								if (!hasPlaceHolders)
								{
									// Every bare ")" in the value is counted and removed, because
									// it closes a group in the SQL and is re-appended after the
									// placeholder. Characters encoded as CHR164 and CHR165 become
									// parentheses again afterwards, so anything MaskDataParens
									// encoded that way stays in the value.
									parenCnt = MBString.Str_Ins_Cnt(criteria, @")");
									criteria = criteria.Replace(@")", "");
									criteria = criteria.Replace(MBString.CHR164, @"(");
									criteria = criteria.Replace(MBString.CHR165, @")");
								}

								bool doNull = false;
								if (isInList)
								{
									List<string> names = new List<string>();
									foreach (string value in criteria.Trim().TrimStart('(').TrimEnd(')').Split(','))
									{
										paramNumber++;
										// Each item of the IN list becomes its own Param. "recnum
										// in (3, 4)" becomes "(recnum in (@Param1, @Param2))".
										parameters.Add(new Param(paramNumber, value.Trim(), false, false, false));
										names.Add("@Param" + paramNumber.ToString());
									}
									wherePart = wherePart + "(" + string.Join(", ", names) + "))";
									doNull = true;      // the term is closed, as the null case closes it
								}
								else
								{
									paramNumber++;
									Param currentParameter = new Param(paramNumber, criteria, isDate, isLike, hasPlaceHolders);
									parameters.Add(currentParameter);
								}

								// An equality against 0, or an inequality against any non-zero
								// value, is handed to AddIsNullCriterium so that NULL columns are
								// included. AddIsNullCriterium also closes the term.
								if (!isInList && !hasPlaceHolders && ((criteria.Trim() == "0" && wherePart.TrimEnd().EndsWith("=")) || (criteria.Trim() != "0" && wherePart.TrimEnd().EndsWith("<>"))))
								{
                                    wherePart = AddIsNullCriterium(wherePart, @" @Param" + paramNumber.ToString());
                                    doNull = true;
								}
                                else if (isDate && (wherePart.TrimEnd().EndsWith("<") || wherePart.TrimEnd().EndsWith("<=")))
                                {
                                    // Upper bounds on dates go through the same null handling.
                                    wherePart = AddIsNullCriterium(wherePart, @" @Param" + paramNumber.ToString());
                                    doNull = true;
                                }

                                // it will already be added if we do null, so don't later on
                                if (!doNull)
                                {
                                    wherePart = wherePart + @" @Param" + paramNumber.ToString() + @")";
                                }
								// Group-closing parentheses taken from the value are appended
								// before the connector, so "(a = 1 OR b = 2) AND c = 3" gives "((a
								// = @Param1) OR (b = @Param2)) AND (c = @Param3)".
								if (!isLast)
								{
									if (parenCnt > 0)
									{
										string parens = new string(')', parenCnt);
                                        wherePart += parens;
									}
								    if (parenCount > 0)
								    {
								        string parens = new string(')', parenCount);
								        wherePart += parens;
                                    }
									if (isOr)
									{
                                        wherePart += @" OR ";
									}
									else
									{
                                        wherePart += @" AND ";
									}
								}
								if (isOr)
								{
									// " OR " is 4 characters and " AND " is 5. i already includes
									// the leading space, so adding 3 or 4 moves past the whole
									// connector.
									i += 3;
								}
								else
								{
									i += 4;
								}
								if (!isLast)
								{
									tempSql = tempSql.Substring(i);
								}
								else
								{
									if (parenCnt > 0)
									{
										string parens = new string(')', parenCnt);
                                        wherePart += parens;
									}
                                    if (parenCount > 0)
                                    {
                                        string parens = new string(')', parenCount);
                                        wherePart += parens;
                                    }
									// Emptying tempSql ends the loop after the last term. The
									// length check in the loop condition also stops on a single
									// leftover character.
									tempSql = string.Empty;
								}
							}
						    // The result starts with " Where " and can be added straight after the
						    // join text.
						    whereClause = wherePart;
						}
					}
                }
            }
            catch (QueryParseError err)
            {
                // Only QueryParseError is caught. It is logged and raised again with the original
                // statement; any other exception passes through unchanged.
                Sage.Diagnostics.Log.Exception(err);
				throw new QueryParseError("Unable to evaluate the following statement:\r\n" + origSqlQuery);
            }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled in only in DEBUG
        /// builds. Even then, it breaks into the debugger only when the BreakOnOrderByCorrection
        /// setting is on.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        static void BreakOnOrderByCorrection()
        {
            if (Sage.Settings.Shared.IsSet(@"BreakOnOrderByCorrection"))
            {
                System.Diagnostics.Debugger.Break();
            }
        }

		/// <summary>
		/// Bind the where clause of a query by using the proper SET* methods for each parameter
		/// </summary>
		private static string BindWhereClauseParameters(NorveTor.SQL.Command command, ColumnInfo ci, string paramName, string value)
        {
		    // Returns the condition for one column and binds its value to paramName on the
		    // command. For null-like values on nullable columns it returns a condition that needs
		    // no parameter, and binds nothing.
		    string whereClauseString = string.Empty;
            // A "%" in the value switches the comparison to LIKE. The value itself is bound
            // without change.
            if (value.Contains('%'))
            {
                whereClauseString = "(" + ci.Name + " LIKE " + paramName + ")";     // handle MB like processing upstream
            }
            else
            {
                whereClauseString = "(" + ci.Name + " = " + paramName + ")";
            }

            switch (ci.DataType)
            {
                case System.Data.SqlDbType.BigInt:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            // An empty or zero value matches both NULL and 0. For example, an
                            // empty value for a nullable Int column gives "(COALESCE(col, 0) =
                            // 0)".
                            whereClauseString = "(COALESCE(" + ci.Name + ", 0) = 0)";
                            break;
                        }
                    }
                    command.SetParameter(paramName, (Int64)MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.Date:
                    // Null Fields
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        // An empty value for a nullable date matches only NULL rows.
                        whereClauseString = "(" + ci.Name + " IS NULL)";
                    }
                    else
                    {
                        command.SetParameter(paramName, MBDate.Parse(value));
                    }
                    break;
                case System.Data.SqlDbType.Decimal:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            whereClauseString = "(COALESCE(" + ci.Name + ", 0) = 0)";
                            break;
                        }
                    }
                    command.SetParameter(paramName, MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.Int:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            whereClauseString = "(COALESCE(" + ci.Name + ", 0) = 0)";
                            break;
                        }
                    }
                    command.SetParameter(paramName, (Int32)MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.SmallInt:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            whereClauseString = "(COALESCE(" + ci.Name + ", 0) = 0)";
                            break;
                        }
                    }
                    command.SetParameter(paramName, (Int16)MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.TinyInt:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            whereClauseString = "(COALESCE(" + ci.Name + ", 0) = 0)";
                            break;
                        }
                    }
                    command.SetParameter(paramName, (byte)MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NVarChar:
                    // Null Fields
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        // An empty string value for a nullable text column matches both NULL and
                        // the empty string.
                        whereClauseString = "(COALESCE(" + ci.Name + ", N'') = N'')";
                    }
                    else
                    {
                        if (ci.IsMemoField)
                        {
                            // Text values are prepared in this order: memo formatting, Y/N
                            // normalisation, trimming, then length limiting.
                            MBString.Str_Fmt_Mem(ref value);
                        }
                        if (ci.IsYesNoField)
                        {
                            if (value.Length > 0 && value.ToUpper().StartsWith("Y"))
                            {
                                value = "Y";
                            }
                            else
                            {
                                // Yes/no columns store a single letter. Any value starting with Y
                                // in any case binds "Y", and anything else, even empty, binds "N".
                                value = "N";
                            }

                        }
                        // Take out any preceding/following spaces
                        value = value.Trim();

                        // It implicitly truncates the data if it is too long.
                        // SQL Server does not throw an exception. Only DB2 throws an exception.
                        if (ci.CharacterMaxLength > 0 && !ci.IsEncryptedColumn && value.Length > ci.CharacterMaxLength)
                        {
                            // Values longer than CharacterMaxLength are cut to that length, so the
                            // comparison uses the same prefix the column could hold. Encrypted
                            // columns are not cut.
                            value = value.Substring(0, Math.Min(ci.CharacterMaxLength, value.Length));
                        }
                        command.SetParameter(paramName, value);
                    }
                    break;
                case System.Data.SqlDbType.UniqueIdentifier:
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        whereClauseString = "(" + ci.Name + " IS NULL)";
                    }
                    else
                    {
                        // The value must be in a format the Guid constructor accepts. Otherwise
                        // that constructor throws and no clause is returned.
                        command.SetParameter(paramName, new Guid(value));
                    }
                    break;
				case System.Data.SqlDbType.Time:
                    // Null Fields
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        whereClauseString = "(" + ci.Name + " IS NULL)";
                    }
                    else
                    {
                        command.SetParameter(paramName, MBDate.GetTimeFromString(value));
                    }
                    break;
                // No parameter is bound for these two types, and the equality or LIKE clause is
                // returned as built.
                case System.Data.SqlDbType.DateTime2:
                    break;
                case System.Data.SqlDbType.DateTimeOffset:
                    break;
            }

            return whereClauseString;
        }



        /// <summary>
        /// Bind the insert/update parameters by using the proper SET* methods for each parameter
        /// </summary>
        private static void BindInsertUpdateParameters(NorveTor.SQL.Command command, ColumnInfo ci, string paramName, string value)
        {
            // Uses the same per-type conversions as BindWhereClauseParameters. Values that count
            // as null (empty, or zero for nullable numbers) are bound as database null instead of
            // producing a special condition.
            switch (ci.DataType)
            {
                case System.Data.SqlDbType.BigInt:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            // On a nullable numeric column, a zero value is stored as null just
                            // like an empty one.
                            command.SetParameter(paramName, null);
                            break;
                        }
                    }
                    command.SetParameter(paramName, (Int64)MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.Date:
                    // Null Fields
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        command.SetParameter(paramName, null);
                    }
                    else
                    {
                        command.SetParameter(paramName, MBDate.Parse(value));
                    }
                    break;
                case System.Data.SqlDbType.Decimal:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            command.SetParameter(paramName, null);
                            break;
                        }
                    }
                    command.SetParameter(paramName, MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.Int:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            command.SetParameter(paramName, null);
                            break;
                        }
                    }
                    command.SetParameter(paramName, (Int32)MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.SmallInt:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            command.SetParameter(paramName, null);
                            break;
                        }
                    }
                    command.SetParameter(paramName, (Int16)MBString.Str_Num_Val(value));
                    break;
                case System.Data.SqlDbType.TinyInt:
                    // Null Fields
                    if (ci.IsNullable)
                    {
                        if ((string.IsNullOrEmpty(value) || MBString.Str_Num_Val(value) == 0))
                        {
                            command.SetParameter(paramName, null);
                            break;
                        }
                    }
                    command.SetParameter(paramName, (byte)MBString.Str_Num_Val(value));
                    break; 
                case System.Data.SqlDbType.NChar:
                case System.Data.SqlDbType.NVarChar:
                    // Null Fields
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        // The null goes through a string-typed local so that overload resolution
                        // picks the SetParameter overload that accepts a string.
                        string nullField = null;
                        command.SetParameter(paramName, nullField);
                    }
                    else
                    {
                        if (ci.IsMemoField)
                        {
                            MBString.Str_Fmt_Mem(ref value);
                        }
                        if (ci.IsYesNoField)
						{
						    if (value.Length > 0 && value.ToUpper().StartsWith("Y"))
						    {
						        value = "Y";
						    }
						    else
						    {
						        value = "N";
						    }

						}

                        // Take out any preceding/following spaces
                        value = value.Trim();

                        // It implicitly truncates the data if it is too long.
                        // SQL Server does not throw an exception. Only DB2 throws an exception.
                        if (ci.CharacterMaxLength > 0 && !ci.IsEncryptedColumn && value.Length > ci.CharacterMaxLength)
                        {
                            value = value.Substring(0, Math.Min(ci.CharacterMaxLength, value.Length));
                        }
                        command.SetParameter(paramName, value);
                    }
                    break;
                case System.Data.SqlDbType.UniqueIdentifier:
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        // Empty values on nullable unique-identifier columns are stored as null.
                        // Other values must parse as a Guid.
                        command.SetParameter(paramName, null);
                    }
                    else
                    {
                        command.SetParameter(paramName, new Guid(value));
                    }
                    break;
                case System.Data.SqlDbType.Time:
                    // Null Fields
                    if (ci.IsNullable && string.IsNullOrEmpty(value))
                    {
                        command.SetParameter(paramName, null);
                    }
                    else
                    {
                        command.SetParameter(paramName, MBDate.GetTimeFromString(value));
                    }
                    break;
            }

           
        }


        /// <summary>
        /// Parse a SQL query string into its component parts: fields, primary table, join clause, where clause, param list, and order by
        /// </summary>
        /// <param name="sqlQuery"></param>
        /// <param name="fields"></param>
        /// <param name="primaryTable"></param>
        /// <param name="joinClause"></param>
        /// <param name="whereClause"></param>
        /// <param name="parameters"></param>
        /// <param name="orderBy"></param>
        /// <remarks>Takes apart the SQL statement in the query parameter and parses the component parts into the return values.</remarks>




        #endregion


        /// <summary>
        /// Create a where clause that has the parameters to create a secure query for account data security
        /// </summary>
        /// <param name="command"></param>
        /// <param name="table"></param>
        /// <param name="searchCriteria"></param>
        /// <returns></returns>
        public static string BuildWhereClauseForSelect(NorveTor.SQL.Command command, string table, Dictionary<string, string> searchCriteria)
        {
            // Select passes false, so an empty criteria set gives an empty clause with no
            // placeholder condition.
            return BuildWhereClause(command, table, searchCriteria, false);
        }

        public static string BuildWhereClauseForUpdate(NorveTor.SQL.Command command, string table, Dictionary<string, string> searchCriteria)
        {
            // Updates and deletes use the missing-WHERE check in BuildWhereClause.
            return BuildWhereClause(command, table, searchCriteria, true);
        }

        public static string BuildWhereClauseForDelete(NorveTor.SQL.Command command, string table, Dictionary<string, string> searchCriteria)
        {
            return BuildWhereClause(command, table, searchCriteria, true);
        }

        /// <summary>
        /// Builds " WHERE (…) AND (…)" from searchCriteria in dictionary order and binds each value
        /// on command through BindWhereClauseParameters. An empty dictionary yields an empty
        /// string, unless the missing-WHERE rule below applies.
        /// </summary>
        public static string BuildWhereClause(NorveTor.SQL.Command command, string table, Dictionary<string, string> searchCriteria, bool checkForMissingWhereClause)
        {
            string whereClause = string.Empty;
            List<string> searchColumns = new List<string>();

            foreach (KeyValuePair<string, string> pair in searchCriteria)
            {
                searchColumns.Add(pair.Key);
            }

            if (searchColumns.Count > 0)
            {
                // Only get the meta data for the columns we are going to bind in the where clause for efficiency

                // All query string column names must be fully qualified with the table name! This has proven to increase performance both for Virtual Tables and for Real Tables
                // Please, please, please do not forget to do this.
                Dictionary<string, ColumnInfo> columns = DataDefs.GetColumnsInfo(table, false, searchColumns);

                string nullbackJoin = string.Empty;

                string connector = " WHERE ";

                int index = 0;

                foreach (KeyValuePair<string, string> pair in searchCriteria)
                {
                    ColumnInfo ci = null;
                    if (columns.TryGetValue(pair.Key, out ci))
                    {
                        index++;
                        // The parameter name joins the column name with a running count that
                        // starts at 1, so the same column can appear twice. For example, a first
                        // criterion on column recnum gives " WHERE (recnum = @recnum1)".
                        whereClause = whereClause + connector + BindWhereClauseParameters(command, ci, "@" + ci.Name + @index.ToString(), pair.Value);
                        connector = " AND ";
                    }
                    // NOTE II
                    // Throw a detailed exception if any of the meta-data is bad so that we can improve the software and provide a non-cryptic message to the user who has to tell support
                    // We need this type of exception because we are buiding up a "where" clause from within our code, so there is the chance for a mistake in configuration of that code.
                    // Yet, we can't depend upon the norm 'server' exception here.
                    else
                    {
                        // A key with no column metadata stops the whole build. Nothing partly
                        // built is returned.
                        Exception exception = new Exception("Internal Error: An error occurred while creating the where clause of a query. The column name " +  pair.Key.ToLower() + " does not exist in table " + table + ". Report this error to Customer Support.");
                        throw exception;
                    }
                }
            }

            if (checkForMissingWhereClause)
            {
                // Tables listed in exceptionsToWhereClauseCheck, compared in lowercase, get an
                // always-true " WHERE (1=1)" when no criteria were given.
                if (string.IsNullOrEmpty(whereClause) && NorveTor.SQL.Command.exceptionsToWhereClauseCheck.Contains(table.ToLower()))
                {
                    whereClause = @" WHERE (1=1)";
                }
            }

            return whereClause;
        }



		public static string GetField(NorveTor.SQL.Command command, string table, string fields, Dictionary<string, string> searchCriteria)
		{
			// Without criteria, a query runs only for tables limited to one record. Any other
			// table returns an empty string without reading.
			if (searchCriteria.Count > 0 || TableIsLimitedToOneRecord(table))
			{
				// The SQL is built before the field loop below, because that loop empties fields
				// through its ref argument.
				string sql = @"Select " + fields + @" From " + table;
				sql += BuildWhereClauseForSelect(command, table, searchCriteria);

                string fixedFields = string.Empty;
				if (!fields.Contains('.'))
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					while (fields.Length > 0)
					{
						string field = MBString.Str_Nxt_Stx(ref fields, ",");

						// Unqualified field names are prefixed with the table for the list passed
						// to Core.Read. For example, "name,city" on table abcdef becomes
						// "abcdef.name,abcdef.city".
						sb.Append(table + "." + field);
						if (fields.Length > 0)
						{
							sb.Append(",");
						}
					}
					fixedFields = sb.ToString();
				}
				else
				{
					fixedFields = fields;
				}
				RowData rd = Core.Read(command, sql, fixedFields);
				List<string> objects = rd.GetFieldData();
				if (objects.Count > 0)
				{
					// Only the first value is returned. An empty result gives an empty string.
					return objects[0];
				}
				else
				{
					return string.Empty;
				}
			}
			else
			{
				return string.Empty;
			}
		}

		public static RowData ReadData(NorveTor.SQL.Transaction transaction, string sqlQuery, bool skipJobLevelSecurity)
		{
			string fieldList = string.Empty;
			// Both short overloads run the full security and parsing path, with no extra select
			// filter and the field list thrown away.
			return ReadData(transaction, sqlQuery, skipJobLevelSecurity, out fieldList, string.Empty);
		}

		public static RowData ReadData(NorveTor.SQL.Transaction transaction, string sqlQuery)
		{
			string fieldList = string.Empty;
			bool skipJobLevelSecurity = false;
			return ReadData(transaction, sqlQuery, skipJobLevelSecurity, out fieldList, string.Empty);
		}

		public static RowData ReadData(NorveTor.SQL.Transaction transaction, string sqlQuery, bool skipJobLevelSecurity, out string fieldList, string selectFieldsFilter, bool skipPayrollSecurity = false, bool skipGLSourceSecurity = false)
		{
			// The three security rewrites run in a fixed order on the raw text, and each takes the
			// previous one's output. A skip flag bypasses only its own rewrite.
			sqlQuery = CreateJobSecuritySelectStatement(transaction, sqlQuery, skipJobLevelSecurity);
			sqlQuery = CreatePayrollSecuritySelectStatement(transaction, sqlQuery, skipPayrollSecurity);
			sqlQuery = CreateGLSourceSecuritySelectStatement(transaction, sqlQuery, skipGLSourceSecurity); 

			RowData data = new RowData();
			string fields = string.Empty;
			string primaryTable = string.Empty;
			string joinClause = string.Empty;
			string whereClause = string.Empty;
			string orderBy = string.Empty;
			List<Param> parameters = new List<Param>();
			List<string> tables = new List<string>();

            GetQueryParts(transaction, sqlQuery, out fields, out primaryTable, out joinClause, out whereClause, out parameters, out orderBy, out tables);
            fieldList = fields;

			// Empty fields means GetQueryParts did not recognise the statement, so an empty
			// RowData is returned and nothing is executed.
			if (string.IsNullOrEmpty(fields))
			{
				return data;
			}

			// Add the order by clause if needed -- used later in the code
			if (string.IsNullOrEmpty(orderBy))
			{
				// A default ordering is added only when the query had no ORDER BY of its own.
				orderBy = EnhanceOrderByClause(orderBy, tables, false);
			}

			// selectFieldsFilter goes directly in front of the field list, so it must carry its
			// own trailing space. Whatever verb the input had, the rebuilt statement is a Select.
			sqlQuery = @"Select " + selectFieldsFilter + fields + @" from " + primaryTable + joinClause + whereClause + orderBy;

			// Only the literal "left join" spelling is counted. The "left outer join" form that
			// inner joins were turned into does not count.
			if (MBString.Str_Ins_Cnt(joinClause, "left join") > 1)
			{
				string newSql = TranslateMultipleLeftJoinQuery(joinClause, fields, orderBy, tables, primaryTable, whereClause);
				try
				{
					using (NorveTor.SQL.Command command = transaction.CreateCommand())
					{
						AddSqlCommandParameters(command, parameters);
						return Core.Read(command, newSql, fields);
					}
				}
				catch (System.Exception ex)
				{
					// If the translated query fails, the error is logged and the plain rebuilt
					// query below runs instead.
					Sage.Diagnostics.Log.Exception(ex);
				}
			}
			using (NorveTor.SQL.Command command = transaction.CreateCommand())
			{
				// Parameters come from the parsed Param list in the same order as the @ParamN
				// placeholders in whereClause.
				AddSqlCommandParameters(command, parameters);
			
				return Core.Read(command, sqlQuery, fields);
			}
		}



		/// <summary>
		/// Function to read any SQL based on inputs from a SnapShot with no security enhancements.  Note: fields must pull from fields of table
		/// </summary>
		/// <param name="sqlQuery"></param>
		/// <param name="fields"></param>
		/// <returns></returns>
		public static RowData ReadData_FromSnapShot_NoSecurity(NorveTor.SQL.Transaction transaction, string sqlQuery, string fields)
		{
			// The text is run exactly as given. There is no parsing, no parameter binding and no
			// security rewriting, and fields must match the columns the query returns.
			using (NorveTor.SQL.Command command = transaction.CreateCommand())
			{
				return Core.Read(command, sqlQuery, fields);
			}
		}

		/// <summary>
		/// Function to read any SQL based on inputs from a SnapShot with no security enhancements.  Note: fields must pull from fields of table
		/// </summary>
		/// <param name="sqlQuery"></param>
		/// <param name="fields"></param>
		/// <returns></returns>
		public static RowData ReadData_FromSnapShot_NoSecurity(NorveTor.SQL.Connection connection, string sqlQuery, string fields)
		{
			// Wraps the read in a transaction from BeginNoopTransaction on the connection, so
			// callers with only a connection can use the same read. Both the transaction and the
			// command are disposed after the read.
			using (NorveTor.SQL.Transaction transaction = connection.BeginNoopTransaction(string.Empty, false))
			{
				using (NorveTor.SQL.Command command = transaction.CreateCommand())
				{
					return Core.Read(command, sqlQuery, fields);
				}
			}
		}
    }
}
