/*
 * Validates report SQL calculations and field lists against the data definitions and the tables a
 * query joins, and drives page feeding for advanced report printing. The validators strip
 * parameter and expression tags down to plain SELECT statements, split each one with
 * MiddleMan.GetQueryParts, and check its select list and where clause. The paging methods share
 * page counters in GlobalValues (DspPgn, NumPge, PagNbr, PagRpc, RepPag) and the class flag
 * mblnPageFeedFired. Rpt_Usg_Str and Rpt_Pge_Fed start pages through Rpt_New_Pge, and Rpt_End_Rpt
 * flushes what is left and resets the counters to 1 for the next run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

using Application = ZalriRix.DataAccess.DataDefs;
using StaticMethods = ZalriRix.DataAccess.MiddleMan;

#region Project Settings
using SMB_PrinterSetup = ZalriRix.PrintingUtilities.PrinterSetup;
#endregion

namespace ZalriRix.ReportManager
{
	/// <summary>
	/// Methods used for Advanced Report Printing
	/// </summary>
	public partial class ReportUtilities
	{
		#region IsValidFieldList
		/// <summary>
		/// Checks field list for Advanced Report Printing to verify that the fields who's table
		/// names are specified exist in the data definitions and if so that the table names are defined in the
		/// clause; since custom fields are not stored in normal DataDefs this function checks
		/// whether the table is a custom (UDF) table and if so returns the field in missingCustomField
		/// </summary>
		/// <param name="queryFields"></param>
		/// <param name="queryTables"></param>
		/// <param name="missingCustomField"></param>
		/// <returns></returns>
		public static bool IsValidFieldList(string queryFields, string queryTables, out string missingCustomField)
		{
			// Stays true unless an entry fails, so an empty field list is valid.
			bool ret = true;

			//ARSQL GROUP - OPTIONS TAB - RUNTIME CONDITIONS - SQL Calc (where clause)
			//Parts of Where clause
			string tagStr = string.Empty;
			string parmStr = string.Empty;
			string tableJoined = string.Empty;
			string workString=string.Empty;
			missingCustomField = string.Empty;


			// Only the Str_Nxt_Stx call changes queryFields, so the loop ends because that call
			// shortens it through its ref parameter.
			while (queryFields.Length > 0)
			{
				workString = MBString.Str_Nxt_Stx(ref queryFields, ",").ToLower();
				// Only entries of exactly 13 characters with a dot at index 6 are checked, such as
				// "abcdef.ghijkl": a six-character table, a dot, a six-character field. Any other
				// entry is skipped without affecting the result.
				if (workString.Length == 13)
				{
					if (workString[6].ToString() == ".")
					{
						//check this table/field combo for validity
						if (Application.IsValidField(workString))
						{
							//if valid, then check to see if the table name of the field is in the queryTables
							tableJoined = workString.Substring(0, Math.Min(workString.Length, 6)).ToLower();
							// This is a substring search on the lowercased table text, so the
							// table counts as present if its six characters appear anywhere in
							// queryTables.
							if (queryTables.ToLower().IndexOf(tableJoined) == -1)
							{
								ret = false;
							}
						}
						else if (MiddleMan.IsUDFTableName(workString.Substring(0, Math.Min(workString.Length, 6)).ToLower()))
						{
							// Each later custom-table field overwrites this, so only the last one
							// is reported. A field that is neither a known field nor on a UDF
							// table is ignored.
							missingCustomField = workString;
							ret = false;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Parses entries the same way as the string overload, but matches table prefixes exactly
		/// against a list and records each missing table once in missingTablesInJoin. The caller
		/// must supply that list. Fields unknown to the data definitions, custom ones included, are
		/// skipped.
		/// </summary>
		public static bool IsValidFieldList(string queryFields, List<string> queryTables, ref List<string> missingTablesInJoin)
		{
			bool ret = true;

			string tagStr = string.Empty;
			string parmStr = string.Empty;
			string tableJoined = string.Empty;
			string workString = string.Empty;

			while (queryFields.Length > 0)
			{
				workString = MBString.Str_Nxt_Stx(ref queryFields, ",").ToLower();
				if (workString.Length == 13)
				{
					if (workString[6].ToString() == "." && Application.IsValidField(workString))
					{
						tableJoined = workString.Substring(0, Math.Min(workString.Length, 6)).ToLower();
						// List.Contains is exact and case-sensitive. Because tableJoined is
						// lowercase, queryTables entries must also be lowercase to match.
						if (!queryTables.Contains(tableJoined))
						{
							ret = false;
							if (!missingTablesInJoin.Contains(tableJoined))
								missingTablesInJoin.Add(tableJoined);
						}
					}				
				}
			}
			return ret;
		}

		/// <summary>Validates the SQL statement of a calculation.</summary>
		public static bool IsValidSqlCalc(string sqlCalc)
		{
			// The two lists are discarded, so callers of this overload get only the overall
			// result.
			List<string> missingTablesInJoin;
			List<string> improperSpacingForTableDotFields;
			return IsValidSqlCalc(sqlCalc, out missingTablesInJoin, out improperSpacingForTableDotFields);
		}

		/// <summary>
		/// The second version of the method, which adds a second set of out parameters that are used to construct 
		/// error messages that spell out what the sql statement is missing.
		/// </summary>
		/// <param name="sqlCalc"></param>
		/// <param name="missingTablesInJoin"></param>
		/// <param name="improperSpacingForTableDotFields"></param>
		/// <returns></returns>
		public static bool IsValidSqlCalc(string sqlCalc, 
			out List<string> missingTablesInJoin, 
			out List<string> improperSpacingForTableDotFields)
		{
			bool ret = true;

			//This "statement" returns this ret value...
			missingTablesInJoin = new List<string>();
			// Both lists are created before the try, so the caller receives them even when
			// validation fails or throws.
			improperSpacingForTableDotFields = new List<string>();

			//A statement may consist of more than one expression.  Each expression may be built upon the ones preceding it.
			//So, we need to determine where one expression starts and ends.  All expressions are prefixed with a '{?[db_ref.field_name]}' tag so the code basically looks for them.
			string lastExpr = string.Empty;

			string tagStr = string.Empty;
			string parmStr = string.Empty;
			//These are basically marker indexes for IndexOf('{') and IndexOf('}')
			int startPos;
			int endPos;
			int varStartPos = 0;
			//the rest is pretty obvious i think.  wanted to have 'expr' in there just to make things more readable.
			string expr = string.Empty;
			
			MiddleMan.FldPrp dataInfo = new MiddleMan.FldPrp();

			try
			{
				// The parameter placeholder becomes the literal 1 first, so it is not mistaken
				// below for a reference to another expression.
				sqlCalc = sqlCalc.Replace("{[P]}", "1");

				startPos = 1;
				// Each pass replaces one tag that ends in "]}" with "1". The splice removes the
				// '{', the expression name and the four characters after it. For example,
				// "a+{e[1]}" becomes "a+1". The loop stops once no "]}" remains.
				while (sqlCalc.IndexOf("]}") >= 0)
				{
					endPos = sqlCalc.IndexOf("]}", startPos);
					startPos = MBString.Str_Ins_TbB(endPos, sqlCalc, "{") + 1;
					varStartPos = sqlCalc.IndexOf("[", startPos);
					expr = sqlCalc.Substring(startPos, varStartPos - startPos);
					sqlCalc = sqlCalc.Substring(0, Math.Min(sqlCalc.Length, sqlCalc.IndexOf(expr) + 1 - 2))
						+ "1"
						+ sqlCalc.Substring(sqlCalc.IndexOf(expr) + 1 + expr.Length + 3);
				}

				//Go through the statements until there are no more left.
				while (sqlCalc.IndexOf('[') >= 0)
				{
					//variable init
					int start = 0;
					int end = 0;
					//init a string that is going to be used in creating statement out of its pieces.
					string wFld = string.Empty;

					start = sqlCalc.IndexOf('[');
					//if the statement is blank of has '[]' in it, then exit this function.
					if (sqlCalc.Length >= start + 2)
					{
						// This fires when exactly one character sits between the brackets, as in
						// "[1]". It returns the result gathered so far without checking the rest.
						if (sqlCalc[start + 2].ToString() == "]")
						{
							return ret;
						}
					}

					//Fixes for Report Designer
					sqlCalc = Rpt_Fix_Dte(sqlCalc);
					sqlCalc = sqlCalc.Replace(GlobalValues.CHR163, "#");

					// Positions are found again because Rpt_Fix_Dte and the character replacement
					// can change the length of sqlCalc.
					start = sqlCalc.IndexOf('[');
					end = sqlCalc.IndexOf("]", start);

					if (end + 1 < sqlCalc.Length)
					{
						// If ']' is the last character, lastExpr stays empty, and the outer loop
						// ends after this statement.
						lastExpr = sqlCalc.Substring(end + 1);
					}

					if (end > 0)
					{
						wFld = sqlCalc.Substring(start + 1, end - start - 1).Trim();

						// Without WHERE, IndexOf gives -1, so the scan starts at index 5.
						startPos = wFld.ToUpper().IndexOf("WHERE") + 6;
						//prevent it from finding the parameter {[P]}
						string wSubString = string.Empty;
						// Each {...} placeholder after WHERE is replaced with 1 so the statement
						// parses. For example, "x = {abc}" becomes "x = 1": the '{' is dropped,
						// and the text resumes after the '}'.
						while ((wFld.IndexOf("{", startPos) > -1) && (wFld.IndexOf("}", startPos) > wFld.IndexOf("{", startPos)))
						{
							startPos = wFld.IndexOf("{", startPos) + 1;
							endPos = wFld.IndexOf("}", startPos) - 1;
							wSubString = wFld.Substring(startPos, endPos - startPos + 1);

							wFld = wFld.Substring(0, Math.Min(wFld.Length, startPos - 1))
								+ "1"
								+ wFld.Substring(endPos + 2);
							startPos = wFld.IndexOf("{", startPos);
							if (startPos == -1)
								break;
						}

						int start2 = 0;
						start2 = wFld.ToUpper().IndexOf("WHERE") + 6;
						// A {#...} placeholder is turned into a fixed date literal wrapped in '#',
						// so a date comparison stays valid SQL.
						while ((wFld.IndexOf("{#", start2) > 0) && (wFld.IndexOf("}", start2) > wFld.IndexOf("{#", start2)))
						{
							start2 = wFld.IndexOf("{#", start2);
							endPos = wFld.IndexOf("}", start2);
							wFld = wFld.Substring(0, Math.Min(wFld.Length, start2)) +
								"#" +
								"01/01/2008" +
								"#" +
								wFld.Substring(endPos + 1);
						}

						//Field list of the select clause.
						string fld = string.Empty;
						// The +7 skips "SELECT" and one space. The next line cuts one character
						// before FROM. For example, "SELECT abcdef.ghijkl FROM abcdef" gives
						// "abcdef.ghijkl".
						fld = wFld.Substring(wFld.ToUpper().IndexOf("SELECT") + 7);
						fld = fld.Substring(0, Math.Min(fld.Length, fld.ToUpper().IndexOf("FROM") + 1 - 2));
						fld = fld.Trim();
						// Dropping a leading SUM leaves "(abcdef.ghijkl)". The dot search below
						// then finds '.' at 7 and takes "abcdef.ghijkl" from index 1.
						if (fld.ToUpper().StartsWith("SUM"))
						{
							fld = fld.Substring(3);
						}

						int startFld = -1;
						// The search starts at 6 so that at least six table characters come before
						// the first dot taken.
						startFld = fld.IndexOf(".", 6);
						string table_dot_fld = string.Empty;
						table_dot_fld = "";
						string selectFields = string.Empty;
						while (startFld > -1)
						{
							// A dot with fewer than six characters after it makes Substring throw.
							// The general catch below turns that into false.
							wSubString = fld.Substring(startFld - 6, 13).ToLower();
							StaticMethods.Dbs_Get_Prp_New(ref wSubString, ref dataInfo);
							// Only names that Dbs_Get_Prp_New gives a field type other than a
							// single space are kept. table_dot_fld acts as the separator: empty
							// before the first name, then a comma.
							if (dataInfo.FldTyp != " ")
							{
								selectFields = selectFields + table_dot_fld + wSubString;
								table_dot_fld = ",";
							}
							startFld = fld.IndexOf(".", startFld + 1);
						}
						// The statement is rebuilt with only the recognized fields, so
						// GetQueryParts works on a select list it can resolve.
						wFld = "Select " + selectFields + " " + wFld.Substring(wFld.ToUpper().IndexOf("FROM"));

						List<Param> parms = new List<Param>();
						string queryFieldClause = string.Empty;
						string queryTablesClause = string.Empty;
						string queryWhereClause = string.Empty;
						string queryInstructionsAfterWhereClause = string.Empty;
						List<string> tablesInUse = new List<string>();

						using (NorveTor.SQL.Connection mobjCnn = DatabaseConnection.singleton.Database.CreateConnection())
						{
							using (NorveTor.SQL.Transaction mobjCnn2 = mobjCnn.BeginTransaction())
							{
								// Overwrites fld with the parsed field clause. tablesInUse and
								// queryWhereClause feed the two checks below.
								MiddleMan.GetQueryParts(mobjCnn2, wFld, out fld, out queryFieldClause,
									out queryTablesClause, out queryWhereClause, out parms,
									out queryInstructionsAfterWhereClause, out tablesInUse);
								// We do not modify the database, but a Commit is required to prevent
								// errors if a check on a row with deleted data was made
								mobjCnn2.Commit();
							}
						}

						// Both checks always run, so missing tables from both the select list and
						// the where clause are collected in one pass.
						if (!IsValidFieldList(fld, tablesInUse, ref missingTablesInJoin))
						{
							ret = false;
						}

						//test the where clause only
						if (!IsValidWhereClause(queryWhereClause, tablesInUse, ref missingTablesInJoin, ref improperSpacingForTableDotFields))
						{
							ret = false;
						}
						// Continues with the text after this statement. Clearing lastExpr stops a
						// stale tail from being reused.
						sqlCalc = lastExpr;
						lastExpr = "";
					}
					else
					{
						//an opening bracket without a closing bracket cannot be a valid statement.
						ret = false;
						break;
					}
				}
			}
			catch (QueryParseError pee)
			{
				// Parse errors are logged and rethrown with the same message, so callers see them
				// instead of a plain false. This catch must come before the general Exception
				// catch.
				Sage.Diagnostics.Log.Exception(pee, "", "");
				throw(new QueryParseError(pee.Message));
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				// Any other failure, such as an out-of-range Substring, is logged and reported as
				// invalid.
				ret = false;
			}

			return ret;
		}

		#endregion
	
		#region Rpt_New_Pge
		/// <summary>
		/// Used to start a new Page during Advanced Report Printing
		/// </summary>
		/// <param name="Tmp"></param>
		/// <param name="Rpl"></param>
		/// <param name="PagNbr"></param>
		/// <param name="DspPgn"></param>
		public static void Rpt_New_Pge(NorveTor.SQL.Connection connection, ref string Tmp, bool Rpl, int PagNbr, ref int DspPgn)
		{
			int DftPgn = 0;
			int FrmPge = 0;
			int ToPage = 0;

			// With nothing buffered in Tmp, no page is started when Rpt_Fnd_Det returns a positive
			// value for DspPgn and reports exist. In that case no counter changes.
			if (Tmp.Length == 0)
			{
				DftPgn = Rpt_Fnd_Det(DspPgn, GlobalValues.ObjDta);
				if (DftPgn > 0 && ReportObjects.ReportCount > 0) return;
			}

			// Both counters advance for every page started, even one outside the print range.
			GlobalValues.PgeNxt = GlobalValues.PgeNxt + 1;
			GlobalValues.RptPgn = GlobalValues.RptPgn + 1;

			FrmPge = SMB_PrinterSetup.FromPage;
			ToPage = SMB_PrinterSetup.ToPage;

			// With a from-page set and no drill-down, only pages in FromPage..ToPage are rendered.
			// For example, with From 3 and To 5, pages 1 and 2 are counted but not sent to
			// Rpt_Rvw_Pge.
			if (FrmPge > 0 && !ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
			{
				if (GlobalValues.RptPgn >= FrmPge && GlobalValues.RptPgn <= ToPage)
				{
					ZalriRix.DrillDown.CalcProcessing.IncrementReportPageNumber();
					Rpt_Rvw_Pge(connection, ref Tmp, Rpl, DspPgn, PagNbr);
				}
			}
			else
			{
				ZalriRix.DrillDown.CalcProcessing.IncrementReportPageNumber();
				Rpt_Rvw_Pge(connection, ref Tmp, Rpl, DspPgn, PagNbr);
			}

			// Rpt_Usg_Str and Rpt_End_Rpt clear this flag again.
			mblnPageFeedFired = true;
		}
		#endregion
	
		#region Rpt_End_Rpt
		/// <summary>
		/// Used to end the Advanced Report Printing
		/// </summary>
		/// <param name="Tmp"></param>
		public static void Rpt_End_Rpt(NorveTor.SQL.Connection connection, ref string Tmp)
		{
			int DftPgn = 0;
			bool nextPageHasData = false;
                #region "Fix Page number when previous page has next page flag set but there is no content in next page."
                // With buffered output, layout pages for which Rpt_Fnd_Det returns 0 are emitted
                // first, each with an empty buffer. DspPgn, PagNbr and PagRpc advance until a page
                // with a detail object or the last page is reached.
                if (Tmp.Length > 0)
                {
                    DftPgn = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                    while ((GlobalValues.DspPgn < GlobalValues.NumPge) && (DftPgn == 0))
                    {
                        string strTemp = "";
                        Rpt_New_Pge(connection, ref strTemp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                        GlobalValues.DspPgn = GlobalValues.DspPgn + 1;
                        GlobalValues.PagNbr = GlobalValues.PagNbr + 1;
                        GlobalValues.PagRpc = GlobalValues.PagRpc + 1;
						GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                        DftPgn = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                    }
                }
                #endregion

                // On the last layout page the total is known, so with PagRpc 4, RepPag becomes "4
                // of 4".
                if (GlobalValues.DspPgn == GlobalValues.NumPge)
                {
                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString() + " of " + GlobalValues.PagRpc.ToString();
                }
                else
                {
                    // one of the following pages may have contents
                    // we should not report page count yet
                    for (int didxx = GlobalValues.DspPgn + 1; didxx <= GlobalValues.NumPge; didxx++)
                    {
                        DftPgn = Rpt_Fnd_Det(didxx, GlobalValues.ObjDta);
                        if (DftPgn == 0 || ReportObjects.ReportCount == 0)
                        {
                            nextPageHasData = true;
                            break;
                        }
                    }

                    if (nextPageHasData == false)
                    {
                        GlobalValues.RepPag = GlobalValues.PagRpc.ToString() + " of " + GlobalValues.PagRpc.ToString();
                    }
                }

                // The buffered content is printed as the page for the current DspPgn.
                if (Tmp.Length > 0)
                {
                    Rpt_New_Pge(connection, ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                }

                // The remaining layout pages are walked to the end. Only pages with no detail
                // object, or every page when there are no reports, are printed. The last one
                // printed gets the "N of N" label.
                while (GlobalValues.DspPgn < GlobalValues.NumPge)
                {
                    GlobalValues.DspPgn++;
                    DftPgn = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                    if (DftPgn == 0 || ReportObjects.ReportCount == 0)
                    {
                        // No pages are added for the report file named here or while a dashboard
                        // drill-down is active.
                        if (GlobalValues.RptFnm != "00010000.rpf" && !ZalriRix.DrillDown.DDManager.IsDashboardDrillDownInEffect())
                        {
                            GlobalValues.PagNbr = GlobalValues.PagNbr + 1;
                            GlobalValues.PagRpc = GlobalValues.PagRpc + 1;
                            if (GlobalValues.DspPgn == GlobalValues.NumPge)
                            {
                                GlobalValues.RepPag = GlobalValues.PagRpc.ToString() + " of " + GlobalValues.PagRpc.ToString();
                            }
                            else
                            {
                                GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                            }
                            Rpt_New_Pge(connection, ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                        }
                    }
                }
                // Every shared counter returns to 1 and the page-feed flag is cleared, so these
                // values are only valid for the run until this call.
                GlobalValues.DspPgn = 1;
                GlobalValues.PagNbr = 1;
                GlobalValues.PagRpc = 1;
                GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                mblnPageFeedFired = false;
		}
		#endregion
	
		#region Rpt_Pge_Fed
		/// <summary>
		/// Feed the pages for Advanced Report Printing
		/// </summary>
		/// <param name="LinHgt"></param>
		/// <param name="Hdr"></param>
		/// <param name="Tmp"></param>
		/// <param name="TxtHgt"></param>
		/// <param name="NoPgeFeed"></param>
        public static void Rpt_Pge_Fed(NorveTor.SQL.Connection connection, int LinHgt, string Hdr, ref string Tmp, ref int TxtHgt, ref bool  NoPgeFeed)
		{
			int DftPgn = 0;
			int TstLop = 0;
			
			int WrkAre;
			int TtlHgt;
			int ObjBot;
			string RptTxt = string.Empty;
			string AplChr;

			// Only replay options 4 and 5 feed pages. Any other value returns with nothing
			// changed.
			if (GlobalValues.RplOpt != 4 && GlobalValues.RplOpt != 5) return;

			DftPgn = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);

			// This emits pages with no detail object, as Rpt_End_Rpt does, so the line is laid out
			// on a page that has one. TstLop is assigned but never read.
			while ((GlobalValues.DspPgn < GlobalValues.NumPge) && (DftPgn == 0))
			{
				string strTemp = "";
				Rpt_New_Pge(connection, ref strTemp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
				GlobalValues.DspPgn = GlobalValues.DspPgn + 1;
				GlobalValues.PagNbr = GlobalValues.PagNbr + 1;
				GlobalValues.PagRpc = GlobalValues.PagRpc + 1;
				GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
				TstLop = GlobalValues.RptObj + 1;
				DftPgn = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
			}

			// A LinHgt of -1 always starts a new page, whether or not the current page has a
			// detail object.
			if (LinHgt == -1)
			{
				if (DftPgn > 0)
				{
					Rpt_New_Pge(connection, ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
					// The new page's buffer restarts with the header. TxtHgt is rebuilt by summing
					// one tab-delimited numeric field per pass, each pass consuming Hdr up to a
					// carriage return.
					Tmp = Hdr;
					TxtHgt = 0;
					while (Hdr.Length > 0)
					{
						TxtHgt = (int)(TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
						AplChr = "\r";
						RptTxt = MBString.Str_Nxt_Str(2, ref Hdr, AplChr);
					}
					GlobalValues.PagNbr = GlobalValues.PagNbr + 1;
					GlobalValues.PagRpc = GlobalValues.PagRpc + 1;
					GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
					// DspPgn moves on only when this is not the last layout page and Rpt_Fnd_Det
					// still returns a positive value for it.
					if (GlobalValues.DspPgn < GlobalValues.NumPge)
					{
						DftPgn = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
						if (DftPgn > 0)
						{
							GlobalValues.DspPgn = GlobalValues.DspPgn + 1;	
							return;
						}
					}
				}
				else
				{
					// Without a detail object, Tmp and TxtHgt are left as Rpt_New_Pge returned
					// them, and DspPgn moves on unless this is the last page.
					Rpt_New_Pge(connection, ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
					GlobalValues.PagNbr = GlobalValues.PagNbr + 1;
					GlobalValues.PagRpc = GlobalValues.PagRpc + 1;
					GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
					if (GlobalValues.DspPgn < GlobalValues.NumPge)
					{
						GlobalValues.DspPgn = GlobalValues.DspPgn + 1;
						return;
					}
				}
			}
			else if (DftPgn > 0)
			{
				// WrkAre is the unprintable height minus 1. ObjBot is the usable height of the
				// detail object. For example, Height 1000, Top 100 and WrkAre 40 give 860, so a
				// LinHgt plus TxtHgt of 870 forces a break.
				WrkAre = (int)(SMB_PrinterSetup.GetPrinterHeight() - SMB_PrinterSetup.GetPrintableAreaHeight() - 1);
				TtlHgt = LinHgt + TxtHgt;
				ObjBot = GlobalValues.ObjDta[DftPgn].Height - GlobalValues.ObjDta[DftPgn].Top - WrkAre;
				if (Rpt_Pge_Brk(TtlHgt, ObjBot, Tmp) != 0)
				{
					// NoPgeFeed suppresses one break: it is cleared, and the method returns
					// without starting a page.
					if (NoPgeFeed)
					{
						NoPgeFeed = false;
						return;
					}
					Rpt_New_Pge(connection, ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
					Tmp = Hdr;
					TxtHgt = 0;
					while (Hdr.Length > 0)
					{
						TxtHgt = (int)(TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
						AplChr = "\r";
						RptTxt = MBString.Str_Nxt_Str(2, ref Hdr, AplChr);
					}
					GlobalValues.PagNbr = GlobalValues.PagNbr + 1;
					GlobalValues.PagRpc = GlobalValues.PagRpc + 1;
					GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
					if (GlobalValues.DspPgn < GlobalValues.NumPge)
					{
						// Unlike the LinHgt -1 path, this checks the next layout page before
						// advancing DspPgn.
						DftPgn = Rpt_Fnd_Det(GlobalValues.DspPgn + 1, GlobalValues.ObjDta);
						if (DftPgn > 0)
						{
							GlobalValues.DspPgn = GlobalValues.DspPgn + 1;
						}
					}
				}
			}
		}

        public static void Rpt_Pge_Fed(NorveTor.SQL.Connection connection, int LinHgt, string Hdr, ref string Tmp, ref int TxtHgt)
        {
            // Passing false means this overload never suppresses a break.
            bool yy = false;
            Rpt_Pge_Fed(connection, LinHgt, Hdr, ref Tmp, ref TxtHgt, ref yy);
        }

		/// <summary>
		/// TEST FOR PAGE BREAK
		/// </summary>
		/// <param name="TtlHgt"></param>
		/// <param name="WrkAre"></param>
		/// <param name="Tmp"></param>
		/// <returns></returns>
		private static int Rpt_Pge_Brk(int TtlHgt, int WrkAre, string Tmp)
		{
			// Returns -1 to request a break and 0 otherwise. The caller passes the usable height
			// as WrkAre.
			int RegFlg = 0;
			string TmpStr;
			string TmpDta;
			int RowTyp = 0;

			if (TtlHgt > WrkAre)
			{
				RegFlg = -1;
			}
			else
			{
				TmpStr = Tmp;
				if (TmpStr.Length > 0)
				{
					int LstLoc;

					// The search starts two characters before the end to skip the buffer's
					// trailing line break and find where the last row begins. A buffer with no
					// earlier break is not examined.
					LstLoc = TmpStr.LastIndexOf(GlobalValues.CrtLnf, TmpStr.Length - 2);

					if (LstLoc > -1)
					{
						TmpDta = TmpStr.Substring(LstLoc + 2);
						PageObject.eRowType rt = POConvert.ToRowType(MBString.Str_Nxt_Str(2, ref TmpDta, "\t"));

						// For row types above 5, the next numeric field sets a reserve. The
						// remaining space must be at least twice that value. For example, WrkAre
						// 860, TtlHgt 800 and a value of 40 leave 60, which is less than 80, so
						// the page breaks.
						if ((int)rt > 5)
						{
							RowTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref TmpDta, "\t"));

							if ((WrkAre - TtlHgt) < (RowTyp * 2))
							{
								RegFlg = -1;
							}
						}
					}
				}
			}
			return RegFlg;
		}

		#endregion
	
		#region Rpt_Usg_Str
		/// <summary>
		/// Puts together the USING string for Advanced Report Printing
		/// </summary>
		/// <param name="FldStr"></param>
		/// <param name="LinFmt"></param>
		/// <param name="LinDta"></param>
		/// <param name="Tmp"></param>
		/// <param name="TxtHgt"></param>
		/// <param name="RptHdr"></param>
		/// <param name="NoPgeFeed"></param>
        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, 
			ref bool NoPgeFeed, ref DrillDown.Controller drillDownController, string excelFormulaFields, string excelGUIDFormula, PageObject.eRowType newExcelRowType)
		{
			//added for Excel Output
			if (GlobalValues.IsExcelOutput)
			{
				//added for Excel Output
				if (FldStr.Length != 0)
				{
					// Excel adjustments are made to LinFmt before Rpt_Evl_Str runs, so the
					// evaluated line already carries them.
					RetainReplacementFieldsForExcel(ref LinFmt, FldStr);
				}
				//added for Excel Output - TFS50569				
				if (excelGUIDFormula.Length != 0)
				{
					// With a GUID formula, the row type is rewritten only when one other than None
					// is given. Without one, ModifyLineFormatForExcel handles the row type and the
					// formula fields.
					InsertExcelFormulaGUIDs(excelFormulaFields, excelGUIDFormula, ref LinFmt);
					if (newExcelRowType != PageObject.eRowType.None)
					{
						ModifyRowTypeForExcel(newExcelRowType, ref LinFmt);
					} 
				}
				else
				{
					ModifyLineFormatForExcel(ref LinFmt, newExcelRowType, excelFormulaFields);
				}
			}

			// Evaluates the line's fields, expands any cell marked with width 32767 into
			// word-wrapped rows, and sends each row to Rpt_Pge_Tst so page breaks can fall between
			// wrapped rows.
			int AdrHgt = 0;
			int WrkTab = 0;
			int NxtTab;
			string UsgFmt;
			int PrgStr;
			int LstCel;
			int UsgLen = 0;
			string TmpPrg;
			string FldVal;
			string FldTyp;
			string RptTxt = string.Empty;
			int CelNbr;
			int CelLen;
			int CelTab = 0;
			int CelPrg = 0;
			string RowHgt = string.Empty;
			float PrnWth;
			string LnsStr;
			string TmpStr;

			if (FldStr.Length != 0)
			{
				List<string> availVarsInMem = new List<string>();
				LinFmt = Rpt_Evl_Str(connection, FldStr, LinFmt, LinDta, ref GlobalValues.RepClc, ref drillDownController, ref availVarsInMem);
				if (drillDownController != null)
				{
					drillDownController.mstrPageFeedPage = "";
				}
				// On the evaluation error marker the method returns with Tmp set to "ERROR" and
				// prints nothing. mblnPageFeedFired is left as it was.
				if (LinFmt == "***ERROR***")
				{
					Tmp = "ERROR";
					return;
				}

				if (LinFmt.IndexOf("<~>") >= 0)
				{
					LinFmt = Rpt_No_Pnt(LinFmt);
				}
			}

			string spaceString;
			spaceString = string.Empty;
			// Only the spelling found first here is expanded by the loop below. A line containing
			// both forms keeps the other one unchanged.
			if (LinFmt.IndexOf("\t 32767,") >= 0)
			{
				spaceString = "\t 32767,";
			}
			else if (LinFmt.IndexOf("\t32767,") >= 0)
			{
				spaceString = "\t32767,";
			}
			
			double dpiAdjustment = 1.0;
			if (spaceString.Length > 0)
			{
				using (Bitmap bitmap = new Bitmap(10, 10))
				{
					// The scale is the bitmap's horizontal resolution over 96. For example, 120
					// dpi gives 1.25, applied to the wrap width below.
					dpiAdjustment = System.Convert.ToDouble(bitmap.HorizontalResolution / 96);
				}
			}

			while ((spaceString.Length > 0) && (LinFmt.IndexOf(spaceString) >= 0))
			{
				int UsgIdx = LinFmt.IndexOf(spaceString);
				LinFmt = LinFmt.Substring(0, UsgIdx) + "\t 32766," + LinFmt.Substring(UsgIdx + spaceString.Length);

				// The cell is taken apart by walking back through earlier tabs. UsgFmt is the cell
				// text, with line breaks turned into '|'. FldVal runs from the marker to the next
				// tab or the end. TmpPrg holds "font,size". The third comma part of FldTyp is the
				// indent, UsgLen.
				PrgStr = MBString.Str_Ins_TbB(UsgIdx - 1, LinFmt, "\t");

				UsgFmt = LinFmt.Substring(PrgStr + 1, UsgIdx - PrgStr - 1);
				UsgFmt = UsgFmt.Replace(GlobalValues.CrtLnf, "|");

				WrkTab = MBString.Str_Ins_Tbl(UsgIdx + 1, LinFmt, "\t");

				if (WrkTab > -1)
				{
					RptTxt = LinFmt.Substring(WrkTab + 1);
				}
				else
				{
					WrkTab = LinFmt.Length;
					RptTxt = "";
				}

				FldVal = LinFmt.Substring(UsgIdx + 1, WrkTab - UsgIdx - 1);

				NxtTab = MBString.Str_Ins_TbB(PrgStr - 1, LinFmt, "\t");

				TmpPrg = LinFmt.Substring(NxtTab + 1, PrgStr - NxtTab - 1);

				LstCel = MBString.Str_Ins_TbB(NxtTab - 1, LinFmt, "\t");

				FldTyp = LinFmt.Substring(LstCel + 1, NxtTab - LstCel - 1);
				
				UsgLen = 0;
				// If TryParse fails, UsgLen is 0, so no indent is subtracted from the wrap width.
				int.TryParse(MBString.Str_Mid_Str(3, FldTyp, ","), out UsgLen);
				
				CelLen = MBString.Str_Ins_TbB(LstCel - 1, LinFmt, GlobalValues.CrtLnf);
				string TmpHgtStr = string.Empty;

				if (CelLen > 0)
				{
					// At least 20 characters must follow this point, or Substring throws. There is
					// no catch in this method.
					TmpHgtStr = LinFmt.Substring(CelLen + 1, 20);
				}
				else
				{
					TmpHgtStr = LinFmt.Substring(CelLen, 20);
				}

				RowHgt = MBString.Str_Rtn_Str(3, ref TmpHgtStr, "\t") + "\t";

				// An empty font field is replaced by looking back four tabs at a time to earlier
				// cells until a non-empty one is found.
				if (TmpPrg.Length == 0)
				{
					CelNbr = NxtTab - 1;
					while (TmpPrg == "")
					{
						for (int CelDex = 1; CelDex <= 4; CelDex++)
						{
							CelTab = MBString.Str_Ins_TbB(CelNbr, LinFmt, "\t");
							if (CelDex == 3)
							{
								CelPrg = CelTab;
							}
							CelNbr = CelTab - 1;
						}
						TmpPrg = LinFmt.Substring(CelTab + 1, CelPrg - CelTab - 1);
					}
				}

				string FmtNam = MBString.Str_Mid_Str(1, TmpPrg, ",");
				PrnWth = (float)MBString.Str_Num_Val(MBString.Str_Mid_Str(2, TmpPrg, ","));

				LnsStr = UsgFmt.Trim();
				UsgFmt = "";
				using (System.Drawing.Font wFont = new Font(FmtNam, PrnWth))
				{
					while (LnsStr.Length > 0)
					{
						Form frmTemp = new Form();
						TmpStr = MBString.Str_Nxt_Str(1, ref LnsStr, "|");
						int wth = MBString.GetTextWidth(TmpStr, wFont);
						int RowDex = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
						int mdlWdtDbl = (int)((GlobalValues.ObjDta[RowDex].Width - GlobalValues.ObjDta[RowDex].Left - UsgLen) * dpiAdjustment);
						// This uses integer division, so wrapping happens when the text width
						// reaches the usable width. With a width of 500, text 620 wide wraps (1 +
						// 1 > 1), while text 499 wide does not (0 + 1 = 1).
						if ((mdlWdtDbl > 0) && ((wth / mdlWdtDbl + 1) > 1))
							TmpStr = MBString.Str_Wrd_Wrp(TmpStr, mdlWdtDbl, wFont);
						// Each segment ends up with exactly one line break, whether or not word
						// wrap added one.
						if (TmpStr.Substring(TmpStr.Length - Math.Min(TmpStr.Length, 2)) == GlobalValues.CrtLnf)
						{
							UsgFmt += TmpStr;
						}
						else
						{
							UsgFmt = UsgFmt + TmpStr + GlobalValues.CrtLnf;
						}
						frmTemp.Dispose();
					}
				}

				// The first wrapped line replaces the cell text in place, keeping everything up to
				// the cell and its FldVal.
				LinFmt = LinFmt.Substring(0, Math.Min(LinFmt.Length, PrgStr + 1))
					+ MBString.Str_Nxt_Str(1, ref UsgFmt, GlobalValues.CrtLnf) + "\t" + FldVal + GlobalValues.CrtLnf;

				Rpt_Pge_Tst(connection, LinFmt, ref AdrHgt, RptHdr, ref Tmp, ref TxtHgt, ref NoPgeFeed, ref drillDownController);

				AdrHgt = 0;
				// Each further line becomes its own row, rebuilt from RowHgt, FldTyp and the font
				// field. AdrHgt is reset so each row is measured alone.
				while (UsgFmt.Length > 0)
				{
					LinFmt = RowHgt + FldTyp + "\t" + TmpPrg + "\t" + MBString.Str_Nxt_Str(1, ref UsgFmt, GlobalValues.CrtLnf) + "\t" + FldVal + GlobalValues.CrtLnf;
					AdrHgt = 0;
					Rpt_Pge_Tst(connection, LinFmt, ref AdrHgt, RptHdr, ref Tmp, ref TxtHgt, ref NoPgeFeed, ref drillDownController);
				}

				// The loop then works on the text after this cell, minus its first two characters.
				LinFmt = RptTxt.Substring(Math.Min(RptTxt.Length, 2));
			}

			if (LinFmt.Length > 0)
			{
				Rpt_Pge_Tst(connection, LinFmt, ref AdrHgt, RptHdr, ref Tmp, ref TxtHgt, ref NoPgeFeed, ref drillDownController);
			}

			// The flag is cleared after every line, whether or not a page was started.
			mblnPageFeedFired = false;
		}


        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            DrillDown.Controller drillDownController, string excelFormulaFields, string excelGUIDFormula, PageObject.eRowType newExcelRowType)
        {
            // The controller is passed by value here, so any change the main method makes to it
            // does not reach this caller. NoPgeFeed is false, so breaks are never suppressed.
            bool yy = false;
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref drillDownController, excelFormulaFields, excelGUIDFormula, newExcelRowType);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            DrillDown.Controller drillDownController, string excelFormulaFields, PageObject.eRowType newExcelRowType)
        {
            bool yy = false;
            string strGUIDs = string.Empty;
            // Supplies an empty GUID formula, so Excel output takes the ModifyLineFormatForExcel
            // path.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref drillDownController, excelFormulaFields, strGUIDs, newExcelRowType);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            DrillDown.Controller drillDownController, string excelFormulaFields)
        {
            bool yy = false;
            string strGUIDs = string.Empty;
            // The row type defaults to None, which leaves Excel rows unchanged.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref drillDownController, excelFormulaFields, strGUIDs, PageObject.eRowType.None);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            DrillDown.Controller drillDownController, PageObject.eRowType newExcelRowType)
        {
            bool yy = false;
            string strGUIDs = string.Empty;
            string blankExcelFormulaFields = string.Empty;
            // Empty formula fields and GUIDs with a given row type: only the row type reaches the
            // Excel adjustment.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref drillDownController, blankExcelFormulaFields, strGUIDs, newExcelRowType);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            PageObject.eRowType newExcelRowType)
        {
            bool yy = false;
            DrillDown.Controller zz = null;
            string strGUIDs = string.Empty;
            string blankExcelFormulaFields = string.Empty;
            // With a null controller, the main method skips resetting the drill-down page-feed
            // page.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref zz, blankExcelFormulaFields, strGUIDs, newExcelRowType);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            string excelFormulaFields)
        {
            bool yy = false;
            DrillDown.Controller zz = null;
            string strGUIDs = string.Empty;
            // Formula fields only, with no controller, no GUIDs and row type None.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref zz, excelFormulaFields, strGUIDs, PageObject.eRowType.None);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, 
            string excelFormulaFields, string excelGUIDFormula)
        {
            bool yy = false;
            DrillDown.Controller zz = null;
            // Formula fields and GUIDs without a row type, so the row type is left unchanged after
            // the GUIDs are inserted.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref zz, excelFormulaFields, excelGUIDFormula, PageObject.eRowType.None);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            string excelFormulaFields, PageObject.eRowType newExcelRowType)
        {
            bool yy = false;
            DrillDown.Controller zz = null;
			string strGUIDs = string.Empty;

            // No GUIDs, so formula fields and row type both go to ModifyLineFormatForExcel.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref zz, excelFormulaFields, strGUIDs, newExcelRowType);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr, 
            string excelFormulaFields, string excelGUIDFormula, PageObject.eRowType newExcelRowType)
        {
            bool yy = false;
            DrillDown.Controller zz = null;
            // The full Excel argument set, without a controller or break suppression.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref zz, excelFormulaFields, excelGUIDFormula, newExcelRowType);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            DrillDown.Controller drillDownController)
        {
            bool yy = false;
			string strGUIDs = string.Empty;
			string excelFormulaFields = string.Empty;
            // Drill-down only. All Excel arguments are empty and the row type is None.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref yy, ref drillDownController, excelFormulaFields, strGUIDs, PageObject.eRowType.None);
        }

        public static void Rpt_Usg_Str(NorveTor.SQL.Connection connection, string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt, ref string RptHdr,
            ref bool noPageFeed)
        {
            DrillDown.Controller zz = null;
            string strGUIDs = string.Empty;
			string excelFormulaFields = string.Empty;
            // This is the only overload that passes the caller's own flag, so a suppressed break
            // clears it where the caller can see it.
            Rpt_Usg_Str(connection, FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, ref noPageFeed, ref zz, excelFormulaFields, strGUIDs, PageObject.eRowType.None);
        }
		#endregion

	}
}
