/*
 * Prints the General Ledger Detail History report. Outside drill-down mode it checks the period
 * criteria and cuts the stored report SQL down to its SELECT part. It then appends a period filter
 * and rebuilds the ordering from the check boxes and option. It reads all rows once and walks them
 * with an index that it shares by reference with Journal_PrnTrn, which prints each transaction,
 * moves the index forward and adds to the running totals. With source grouping on, each run of
 * rows with the same source gets a heading, its lines and a totals row, and the GUIDs of that row
 * are collected so the grand totals can drill down. Rows blocked by job-level security are
 * counted, skipped and reported at the end.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;






namespace ZalriRix.Reporting
{
	///
	/// <summary>
	/// Summary description for AccountingReports.
	/// </summary>
	public partial class AccountingReports
	{

		//=======================================================================================
		//==
		//==  General Ledger Detail History
		//==
		//==  02050021.rpt
		//==
		//==  Program Flow:
		//==
		//==  A. Open Report.  Get First and Last Period and Year
		//          When in DD-Mode, the report check boxes are reset.
		//          When Not in DD-Mode, it will use Criteria...
		//=======================================================================================

        public static void Rpt02050021(string[] RptLns, DrillDown.Controller drillDownController)
        {

            // The one connection serves every lookup and print helper below, so it stays open
            // until Rpt_End_Rpt finishes or an exception leaves the block.
            using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
            {

                string rptSql = "";
                int FirstPrd, FirstYr, LastPrd, LastYr;
                string Aryprn = "";
                string AllFld;
                string[] A = new string[3];
                string[] LneAry = new string[3];
                int TmpNxt, AryCnt;
                string SclFld;
                string SkpStr;
                string tmpStr;
                int tmpInt = 0;
                string tmpStr1;
                int rowct = 0, recCnt;
                // gDbtAmt and gCrdAmt hold the totals of the current source and are reset after
                // each source footer. grDbtAmt and grCrdAmt hold the report totals. All four are
                // updated by reference inside Journal_PrnTrn.
                decimal gDbtAmt = 0, gCrdAmt = 0, grDbtAmt = 0, grCrdAmt = 0;
                string Totals;
                string NewSql;
                string tmpSrc;
                string Src;
                // ExistingSource is the source whose group is being printed. CurrentSource is
                // changed by reference inside Journal_PrnTrn, and the group loop ends when the two
                // differ.
                int ExistingSource = 0, CurrentSource = 0;

                // Stores the controller in the class-level field so the shared helpers use this
                // run's drill-down controller.
                mDrillDownController = drillDownController;
                try
                {                    

				    //--Get ts running row column------------------------------------

                    tmpStr = GlobalValues.RptHdr;
                    tmpStr1 = GlobalValues.RptHdr;
                    // Each pass takes the third tab-delimited field of a header line, adds its
                    // number to rowct, and drops the rest of that line up to CrtLnf. When the copy
                    // is empty, rowct is the running row position where the report body starts.
                    while (tmpStr1.Length > 0)
                    {
                        // -- Calculate Totals and Count
                        rowct = (int)(rowct + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpStr1, "\t")));
                        SkpStr = MBString.Str_Nxt_Str(2, ref tmpStr1, GlobalValues.CrtLnf);
                    }

					// In drill-down mode all criteria and SQL building is skipped, rptSql stays
					// empty, and the stored GlobalValues.RptSql is used further down.
					if(!DDManager.IsDrillDownInEffect())
					{
						//check for Incomplete Selection
						if(StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk5) != 0)
						{
							// A nonzero result means the period selection is incomplete, so the
							// report ends before anything is printed.
							return;
						}

                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out FirstPrd, out FirstYr);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out LastPrd, out LastYr);

                        // RptCk5 selects period zero. The year comes from the database, and the
                        // chosen period range is not used in the filter.
                        if (GlobalValues.RptCk5 == 1)
                        {
                            FirstYr = ReportUtilities.GetPeriodZeroYear(dbConn);
                        }
                        else if (FirstPrd == 0)
                        {
                            // Default to the whole year....
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            // With no first period chosen, the selections are reset to periods 1
                            // and 12. The filter and subtitle below read these selections again
                            // rather than the local variables.
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }


                        // Get Report SQL
                        if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE")  >= 0)
                        {
                            // NewSql keeps only the part of the stored SQL before its first WHERE,
                            // or before ORDER when there is no WHERE. The rebuilt criteria tail is
                            // joined to it further down.
                            NewSql = GlobalValues.RptSql.Substring(0, GlobalValues.RptSql.ToUpper().IndexOf("WHERE"));
                        }
                        else
                        {
                            NewSql = GlobalValues.RptSql.Substring(0, GlobalValues.RptSql.ToUpper().IndexOf("ORDER"));
                        }
						// Fills rptSql, by reference, with the criteria tail for these ledger
						// fields. The tail may already hold a WHERE and an ORDER BY clause, which
						// the splice below has to handle.
						ReportUtilities.Rpt_Cst_Sql(dbConn, "lgrtrn.recnum,lgtnln.lgract,lgtnln.subact,lgrtrn.srcnum,lgrtrn.entdte," +
						                            "lgrtrn.trndte,lgrtrn.trnnum,lgtnln.dscrpt,lgtnln.dbtamt,lgtnln.crdamt",
                                                    ref rptSql);

                        //all crit processed now for this report
                        string SearchString = "";

                        if (GlobalValues.RptCk5 == 1)
                        {
                            // The period-zero filter keeps only postings to period 0 of the year
                            // read from the database.
                            SearchString = "lgrtrn.actprd = 0 And lgrtrn.postyr = " +
                                            FirstYr.ToString();

                            // The selection subtitle goes first, with any existing subtitle text
                            // kept after a comma.
                            if (GlobalValues.RepSel.Length == 0)
                            {
                                GlobalValues.RepSel = "Period Zero";
                            }
                            else
                            {
                                GlobalValues.RepSel = "Period Zero," + GlobalValues.RepSel;
                            }
                        }
                        else
                        {

                            // Build Criteria String...
                            SearchString = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd",
                                                                                         ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

                            // The subtitle shows the selected range, for example "Period 1 to 12"
                            // when the whole-year default was applied.
                            string fromPeriod = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
                            string toPeriod = ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection2);

                            if (GlobalValues.RepSel.Length == 0)
                            {
                                GlobalValues.RepSel = "Period " + fromPeriod + " to " + toPeriod;
                            }
                            else
                            {
                                GlobalValues.RepSel = "Period " + fromPeriod + " to " + toPeriod + ", " + GlobalValues.RepSel;
                            }
                        }              
                        
                        // The period filter is placed before any ORDER BY so the ordering stays
                        // last. For example, " Where a=1 Order By x" becomes " Where a=1 And
                        // <filter> Order By x". Without a WHERE, a new one is put in front of
                        // whatever the tail holds.
                        if (rptSql.ToUpper().Contains("WHERE"))
                        {
                            int OrdPos = rptSql.ToUpper().IndexOf(" ORDER BY");
                            if (OrdPos > -1)
                            {
                                string SearchOrderBy = rptSql.Substring(OrdPos);
                                string SearchCriteria = rptSql.Substring(0, OrdPos);

                                rptSql = SearchCriteria + " And " + SearchString + SearchOrderBy;
                            }
                            else
                            {
                                rptSql = rptSql + " And " + SearchString;
                            }                            
                        }
                        else
                        {
                            rptSql = " Where " + SearchString + rptSql;
                        }

                        // The SELECT part is joined to the completed WHERE and ORDER tail to form
                        // the final query.
                        rptSql = NewSql + rptSql;

						//set report ordering
                        if (GlobalValues.RptCk1 == 1)
                        {
						    // TmpNxt is the one-based position of ORDER, or 0 when there is none.
						    // Everything from ORDER on is replaced by SclFld; otherwise SclFld is
						    // appended after a space. Sorting by srcnum first keeps each source's
						    // rows together, which the group loop needs.
						    TmpNxt = rptSql.ToUpper().IndexOf("ORDER") + 1;
						    SclFld = "Order By lgrtrn.srcnum, ";
						    // RptOpt 1 sorts by record number within each source, and RptOpt 2
						    // sorts by transaction date.
						    if(GlobalValues.RptOpt == 1)
						    {
							    SclFld = SclFld + "lgrtrn.recnum";
						    }
						    if(GlobalValues.RptOpt == 2)
						    {
							    SclFld = SclFld + "lgrtrn.trndte";
						    }
						    rptSql = (TmpNxt > 0 ? rptSql.Substring(0, TmpNxt-1) : rptSql + " ") + SclFld;
						}
						else if(GlobalValues.RptOpt == 2)
						{
							// Without source grouping, only option 2 changes the order, to
							// transaction date. Any other option keeps the ordering of the
							// criteria tail.
							TmpNxt = rptSql.ToUpper().IndexOf("ORDER") + 1;
							SclFld = "Order By lgrtrn.trndte";
							rptSql = (TmpNxt > 0 ? rptSql.Substring(0, TmpNxt-1) : rptSql + " ") + SclFld;
						}

					}
					else
					{
						// Drill-down mode only resets the report check boxes and option. The flags
						// read below (RptCk1, RptCk3, RptCk4) then come from that reset.
						ReportUtilities.Reset_Report_CheckBoxes_Option();
					}

                    AllFld = GlobalValues.AllFld;
                    // Adds lookup name fields, and the job cost fields when RptCk4 is set, to the
                    // field list that Rpt_Chk_Scr checks.
                    AllFld = AllFld + ",actrec.jobnme,reccln.clnnme,eqpmnt.eqpnme,actpay.vndnme," +
                             "lgrsub.shtnme";

                    if (GlobalValues.RptCk4 == 1)
                    {
                        AllFld += ",jobcst.recnum,jobcst.wrkord,jobcst.jobnum,actrec.shtnme," +
                                   "jobcst.cstcde,cstcde.cdenme,jobcst.cstamt";
                    }

                    string df = StandardReports.Rpt_Fld_Clc(); //'-- Add Descriptions etc...
                    string tx = StandardReports.Rpt_Whr_Fld(); //'-- Extended Records
                    AllFld = AllFld + df + tx;
                    // -1 means no field was selected. The red stop light ends the run and sends
                    // the user back to the criteria form.
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    { //'Return to Criteria Form so the user can select at least one field.
                        PrintingStopLight.IsRed = true;
                        return;
                    }



                    // Free-Format Code Start
                    bool ShowDatFlds = true;
                   
                    // Override the report sql if needed...
                    if (String.IsNullOrEmpty(rptSql))
                    {
                        rptSql = GlobalValues.RptSql;
                    }
                  
                    
                    // Free-Flow processing
                    Connection tmpConn = dbConn;
                    // ReadData returns the rows and, in tmpSrc, the comma-separated field list.
                    // Each row is one string that ConvertToStringArray splits into fields.
                    RowData sqlResults = MiddleMan_Extensions.ReadData(tmpConn, rptSql, ShowDatFlds, out tmpSrc, false, false);
                    List<String> ledgerResults = sqlResults.GetFieldData();
                    recCnt = ledgerResults.Count;

                    // The field count is the number of commas plus one. For example, "a,b,c" gives
                    // 3.
                    AryCnt = MBString.Str_Ins_Cnt(tmpSrc, ",") + 1;
                    string[] tmpResults = new string[AryCnt + 1];

                    // An empty result sets the red stop light and raises NoRecordsFoundException,
                    // which the matching catch logs and rethrows.
                    if (recCnt == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // Standardize the list so we can access the list items in the same manner that
                    // we originally setup.
                    string strTotalDebits = "";
                    string strTotalCredits = "";

                    string strNetDebits = "";
                    string strNetCredits = "";

                    int cntBlocked = 0;

                    int k1 = 0;
                    // This loop never advances k1 itself. Only Journal_PrnTrn, passed k1 by
                    // reference, or the blocked branch moves it forward.
                    while (k1 < ledgerResults.Count)
                    {
                        // Ledger Transaction
                        tmpResults = MBString.ConvertToStringArray(ledgerResults[k1]);

                        // Lets the UI process a cancel. If the stop light turns red, the report
                        // returns without footers or Rpt_End_Rpt.
                        Application.DoEvents();

                        if (PrintingStopLight.IsRed == true)
                        {
                            return;
                        }

                        // Concatenate source into String and print string
                        // until the source number changes
                        bool IsBlocked = false;
                        if (GlobalValues.UserSubjectToJobLevelSecurity)
                        {
                            // Field 1 of the row is read as the ledger line record number. It is
                            // mapped to its lgrtrn record number, and JobSecurity decides whether
                            // the user may see that transaction's cost records.
                            decimal LgtRecNum = MBString.Str_Num_Val(tmpResults[1]);
                            decimal LgrRecNum = MBString.Str_Num_Val(MiddleMan.GetField(dbConn, "lgrtrn", "lgrrec", LgtRecNum.ToString(), "recnum"));
                            if(JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(dbConn, LgrRecNum, true))
                            {
                                IsBlocked = true;
                            }
                        }

                        if (IsBlocked)
                        {
                            cntBlocked++;
                            // A blocked row is counted and skipped without printing, and the index
                            // moves to the next row.
                            tmpResults = new string[tmpResults.GetUpperBound(0) + 1];    // reset the array
                            k1++;
                            if (k1 < ledgerResults.Count)
                            {
                                tmpResults = MBString.ConvertToStringArray(ledgerResults[k1]);
                            }
                        }
                        else
                        {
                            if (GlobalValues.RptCk1 == 1)
                            {
                                // order by source
                                ExistingSource = (int)MBString.Str_Num_Val(tmpResults[16]);
                                CurrentSource = ExistingSource;
                                Src = MiddleMan.GetField(dbConn, "source", "srcnme", ExistingSource.ToString(), "recnum");

                                // Print Ledger Record Source heading. If printing for lower totals, this
                                // will not be printed because of the Applies order at the end of the line
                                //{elements $04050000,$04060001} = Line 1 - Header
                                ReportUtilities.Rpt_Wid_Orp(dbConn, "1,2", RptLns, GlobalValues.RptHdr, ref tmpStr, ref rowct);
                                //{elements $04050001,$04060001} = Ledger Source Number, Ledger Source Name (32 Chars)
                                LneAry[1] = ExistingSource.ToString().Trim() + " - " + Src;
                                ReportUtilities.Rpt_Usg_Str(dbConn, "lgrtrn*source", RptLns[1], LneAry,
                                    ref tmpStr, ref rowct, ref GlobalValues.RptHdr);

                                // Rows are printed until Journal_PrnTrn reaches a row with another
                                // source and changes CurrentSource by reference. That ends this
                                // source group.
                                while (ExistingSource == CurrentSource)
                                {
                                    // Print Ledger Transaction Line (Processes Subtotals too)
                                    Journal_PrnTrn(dbConn, ref tmpResults, RptLns, ref GlobalValues.RptHdr, ref tmpStr, ref rowct, ref CurrentSource, ref k1, ledgerResults, A,
                                        ref grDbtAmt, ref grCrdAmt, ref gDbtAmt, ref gCrdAmt,
                                        tmpSrc, ref drillDownController, ref Aryprn,
                                        ref tmpInt, ref strTotalDebits, ref strTotalCredits, ref cntBlocked);
                                }

                                // Source Footer
                                //{elements $04050004,$04050006} = SKIP 1
                                ReportUtilities.Rpt_Wid_Orp(dbConn, "4,6", RptLns, GlobalValues.RptHdr, ref tmpStr, ref rowct);
                                //elements nofld,nofld {line 1 of report}
                                ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[4], LneAry, ref tmpStr, ref rowct, ref GlobalValues.RptHdr);

                                // Print Ledger Source Totals
                                //{elements $04050009,$04050010} = Ledger Source Grand Totals (DECIMAL COMPOST 13,2)
                                LneAry[1] = MBString.Str_Fmt_Num(gDbtAmt);
                                // Source totals use number formatting, while the grand totals
                                // further down use currency formatting.
                                LneAry[2] = MBString.Str_Fmt_Num(gCrdAmt);

                                // The drill-down text for the source totals is the field name,
                                // CHR164, then the collected list. The debit and credit parts are
                                // joined by CHR177, and an empty list leaves its part out.
                                string SrcTotals = "";
                                if (strTotalDebits.Length > 0)
                                {
                                    SrcTotals = "lgtnln.dbtamt" + GlobalValues.CHR164 + strTotalDebits;
                                }
                                if (strTotalCredits.Length > 0)
                                {
                                    SrcTotals = SrcTotals + GlobalValues.CHR177 + "lgtnln.crdamt" + GlobalValues.CHR164 + strTotalCredits;
                                }
                                ReportUtilities.Rpt_Usg_Str(dbConn, "lgtnln.dbtamt,lgtnln.crdamt", RptLns[6], LneAry,
                                    ref tmpStr, ref rowct, ref GlobalValues.RptHdr,
                                    "lgtnln.dbtamt,lgtnln.crdamt", SrcTotals, PageObject.eRowType.e_totals_row);

                                // Collect the source total drilldowns for the net grand totals
                                string LastGuids = ReportUtilities.GetLastReportGUIDs(2);
                                // GetLastReportGUIDs(2) returns the two comma-separated GUIDs of
                                // the totals row just printed, in field order, debit then credit.
                                // Each is wrapped in CHR167 and appended with "+" to the net
                                // lists.
                                if (LastGuids.Length > 0)
                                {
                                    strNetDebits = strNetDebits + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref LastGuids, ",") + GlobalValues.CHR167;
                                    strNetCredits = strNetCredits + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref LastGuids, ",") + GlobalValues.CHR167;
                                }

                                // reset totals
                                strTotalDebits = "";
                                // The source lists and amounts are cleared so each source's footer
                                // covers only its own lines.
                                strTotalCredits = "";
                                gDbtAmt = 0;
                                gCrdAmt = 0;
                            }
                            else
                            {
                                // Print Ledger Transaction Line (Processes Subtotals too)
                                Journal_PrnTrn(dbConn, ref tmpResults, RptLns, ref GlobalValues.RptHdr, ref tmpStr, ref rowct, ref CurrentSource, ref k1, ledgerResults, A,
                                    ref grDbtAmt, ref grCrdAmt, ref gDbtAmt, ref gCrdAmt,
                                    tmpSrc, ref drillDownController, ref Aryprn,
                                    ref tmpInt, ref strTotalDebits, ref strTotalCredits, ref cntBlocked);
                            }
                        }
                    }
                    //{elements $04050007,$04050008} = Line 2 - SKIP 1
                    ReportUtilities.Rpt_Wid_Orp(dbConn, "7,8", RptLns, GlobalValues.RptHdr, ref tmpStr, ref rowct);
                    //elements nofld,nofld {line 1 of report}
                    ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[7], A, ref tmpStr, ref rowct, ref GlobalValues.RptHdr);
                    // Print Total Ledger Report Totals
                    //{elements $04050009,$04050010} = Ledger Source Grand Totals (DECIMAL COMPOST 13,2)
                    A[1] = MBString.Str_Fmt_Cur(grDbtAmt);
                    // The report grand totals are formatted as currency in A, which is printed on
                    // RptLns[8].
                    A[2] = MBString.Str_Fmt_Cur(grCrdAmt);
                    // attach job-level drilldowns for net grand totals
                    Totals = "";
                    // When any source footer was printed, the grand totals drill down to those
                    // source totals rows. Otherwise they use the lists gathered by Journal_PrnTrn
                    // over the whole report.
                    if ((strNetDebits.Length > 0) || (strNetCredits.Length > 0))
                    {
                        if (strNetDebits.Length > 0)
                        {
                            Totals = "lgtnln.dbtamt" + GlobalValues.CHR164 + strNetDebits;
                        }
                        if (strNetCredits.Length > 0)
                        {
                            Totals = Totals + GlobalValues.CHR177 + "lgtnln.crdamt" + GlobalValues.CHR164 + strNetCredits;
                        }
                    }
                    else
                    {
                        if (strTotalDebits.Length > 0)
                        {
                            Totals = "lgtnln.dbtamt" + GlobalValues.CHR164 + strTotalDebits;
                        }
                        if (strTotalCredits.Length > 0)
                        {
                            Totals = Totals + GlobalValues.CHR177 + "lgtnln.crdamt" + GlobalValues.CHR164 + strTotalCredits;
                        }
                    }
                    // When RptCk1, RptCk3 or RptCk4 is set, the grand totals line is printed with
                    // the totals row type. Otherwise the helper's default row type is used.
                    if ((GlobalValues.RptCk1 == 1) || (GlobalValues.RptCk3 == 1) || (GlobalValues.RptCk4 == 1))
                    {
                        ReportUtilities.Rpt_Usg_Str(dbConn, "lgtnln.dbtamt,lgtnln.crdamt",
                            RptLns[8],
                            A,
                            ref tmpStr, ref rowct, ref GlobalValues.RptHdr,
                            "lgtnln.dbtamt,lgtnln.crdamt", Totals, PageObject.eRowType.e_totals_row);
                    }
                    else
                    {
                        ReportUtilities.Rpt_Usg_Str(dbConn, "lgtnln.dbtamt,lgtnln.crdamt",
                            RptLns[8],
                            A,
                            ref tmpStr, ref rowct, ref GlobalValues.RptHdr,
                            "lgtnln.dbtamt,lgtnln.crdamt", Totals);
                    }

                    // put info on skipped records
                    if (cntBlocked > 0)
                    {
                        string poo = "";
                        // The message wording follows the count, for example "1 ledger record was"
                        // or "3 ledger records were".
                        if (cntBlocked > 1)
                        {
                            poo = " ledger records were ";
                        }
                        else
                        {
                            poo = " ledger record was ";
                        }
                        LneAry[1] = "* " + cntBlocked.ToString() + poo + "blocked due to job security access.";
                        //{elements $04290055,$04290056} = Ledger Blocked Message                        
                        ReportUtilities.Rpt_Usg_Str(dbConn, "jobscr*blkmsg",
                            RptLns[15],
                            LneAry,
                            ref tmpStr, ref rowct, ref GlobalValues.RptHdr);

                    }

                    // Finishes the report with the text gathered in tmpStr. This is reached only
                    // when the loop was not cancelled.
                    ReportUtilities.Rpt_End_Rpt(dbConn, ref tmpStr);
                 }
                 catch (CustomErrorException ex) 
                 {
                     Sage.Diagnostics.Log.Exception(ex, "", "");
                     // Custom and no-records exceptions are logged and passed on as they are. Any
                     // other exception is logged and wrapped with the report name.
                     throw ex;                     
                 }
                 catch (NoRecordsFoundException ex)
                 {
                     Sage.Diagnostics.Log.Exception(ex, "", "");
                     throw ex;
                 }
                 catch (Exception e)
                 {
                     Sage.Diagnostics.Log.Exception(e, "", "");
                     throw new CustomErrorException("Error in Rpt02050021. " + e.Message);
                     
                 }
            }
        
            // END 'Rpt02050021'
        }


        //=======================================================================================
        //==
        //== Intermediary function to shield Reports from major changes
        //==  to method signature.
        //==
        //=======================================================================================	
        public static void Rpt02050031(string[] RptLns)
        {
            // Forwards to the two-argument overload with no drill-down controller.
            Rpt02050031(RptLns, null);
        }
}

}
