/*
 * Builds two columnar reports from query results that are written to a temporary file and then
 * read record by record. Rpt03010441 groups ledger lines by sub-account and heads each group with
 * the job and customer names. Under each heading it lists every non-zero credit-minus-debit line
 * of each transaction that hits an account of type 11 or 12, followed by group totals and a grand
 * total. Rpt03100361 walks a query already held in GlobalValues.RptSql, groups it by its first and
 * ninth columns, and adds part lines fetched from apivln or invtln by ledger record number. Both
 * methods share GlobalValues.RptHdr, GlobalValues.RptSql and PrintingStopLight, and both run in
 * the same order: check the screen with Rpt_Chk_Scr, fill the temporary file with Dbs_Qry_Fil,
 * read it with Dbs_Fst_Fil and Dbs_Nxt_Fil, emit rows through Rpt_Usg_Str, then finish with
 * Rpt_End_Rpt.
 */
using System;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
    public partial class ReceivableReports
    {

        #region "Fields"
        /// <summary>
        /// Drill-down controller passed to every CodedReportMiracleWorker call in Rpt03010441,
        /// which replaces it at the start of each run before any row is printed.
        /// </summary>
        public static DrillDown.Controller mDrillDownController = null;
        public static int FinPrd = 0;
        public static string StmDte = string.Empty;
        #endregion


        
        /// <summary>
        /// Prints, for each sub-account on the ledger account held in GlobalValues.LgrDed[1], the
        /// transaction lines that land on account types 11 or 12. RptLns is read from index 1: [1]
        /// is the group heading, [2] a credit line, [4] the group total with [3] and [5] printed
        /// around it, and [6] the grand total. Nothing is printed if Rpt_Vfy_Prd rejects the period
        /// choice.
        /// </summary>
        public static void Rpt03010441(string[] RptLns,Controller drillDownController)
        {
            Int32 tempLGRTablePointer;
            int[] tempLGRIntTableDef = new int[11];
            string[] tempLGRStringTableDef = new string[5];
            string[] tempLGRStringTable = new string[11];
            string ApplyScreen = string.Empty;
            string tRptRst = string.Empty;
            string Flds = string.Empty;
            string TmpRpt = string.Empty;
            string tMpSum = string.Empty;
            Int32 tRptCol = 0;
            Int32 lcAnyRecord = 0;
            string tmpSQL = string.Empty;
            string tmpFileName = string.Empty;
            Int32 DBFExit = 0;
            string tFieldList = string.Empty;
            Int32 tAllFlds = 0;
            Int32 tTrstru = 0;
            Int32 TmpVr = 0;
            int FirstFinancePeriod=0;
            int SecondFinancePeriod=0;
            string LGRFields1=string.Empty;
            string LGRFields2=string.Empty;
            string LGRFields3=string.Empty;
            string LGRFields4=string.Empty;
            string LGRFields5=string.Empty;
            string LGRFields6=string.Empty;
            string tmpLGRRestriction= string.Empty;
            string tmpWhereClause= string.Empty;
            string Getset = string.Empty;
            decimal lcCustNmbr = 0;
            decimal tAcctNumb = 0;
            decimal tNextAcctNumb = 0;
            // Running total of the current sub-account group, printed on RptLns[4] and reset to 0
            // after every group.
            decimal tmpGrandTotal = 0m;
            // Sum of all group totals, printed on RptLns[6] once the file is exhausted.
            decimal tmpTmpCrdAmt = 0m;
            // Set to -1 once the current group has listed a credit line; this decides whether the
            // group footer is printed.
            Int32 lcAcctCredits = 0;
            decimal tRecNumb = 0;
            // Record number of the last transaction whose lines were queried, so that later file
            // rows of the same transaction do not list them again.
            decimal tOldRecNumb = 0;
            string tCustNumb1 = string.Empty;
            string tLineSql = string.Empty;
            int isCustomerExpense = 0;
            int tmpRecordCount = 0;
            // Becomes -1 after the first listed line of a transaction, which blanks the record
            // number, transaction number and date on that transaction's following lines.
            Int32 ContinueCreditList = 0;
            decimal tmpCrdAmt = 0m;
            Int32 tAcType = 0;
            // Set to -1 once any group has listed credits; this gates the grand total.
            Int32 lcAnyCredits = 0;
            string BottomDetailRows=string.Empty;
            Int32 iRow = 0;
            // Set when a red stop light breaks the loop; it skips the grand total and Rpt_End_Rpt.
            bool tStopRpt = false;
            // Guards the finally block so that criteria fields are only restored after they have
            // been copied out.
            bool tFieldsSaved = false;
            mDrillDownController=drillDownController;
       		
            try {

                // A non-zero result ends the run before the criteria fields are saved, so the
                // finally block leaves them untouched.
                if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
                    return;

                // Only index 1 is filled, with the formatted total for RptLns[4] and RptLns[6];
                // the value arrays in this method are read from index 1.
                string[] tTotalValues = new string[3];

                // -------------

                TmpRpt = GlobalValues.RptHdr;
                // tMpSum is a working copy consumed by the loop below, which leaves RptHdr itself
                // intact for TmpRpt and for later calls.
                tMpSum = GlobalValues.RptHdr;

                // -----------

                while (tMpSum.Length > 0) {
                    // Each pass adds one numeric value taken from the header text to tRptCol and
                    // then strips text up to the next CrtLnf. The loop ends only once these ref
                    // calls have shortened tMpSum to empty.
                    tRptCol = (int)(tRptCol + MBString.Str_Num_Val(MBString.Str_Nxt_Str( 3, ref tMpSum, "\t")));
                    MBString.Str_Nxt_Str(2,ref tMpSum,GlobalValues.CrtLnf);
                }

                int FirstFinanceYear = 0;
                int SecondFinanceYear = 0;
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1,out FirstFinancePeriod,out FirstFinanceYear);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2,out SecondFinancePeriod,out SecondFinanceYear);

                // RptCk1 of 1 zeroes both selections and later adds the period-zero subtitle.
                // Otherwise a first period read as 0 is replaced by the range built from
                // SetPeriodYearSelection(1) to SetPeriodYearSelection(12).
                if (GlobalValues.RptCk1 == 1)
                {
                    ReportObjects.PeriodYearSelection1 = "0";
                    ReportObjects.PeriodYearSelection2 = "0";
                }
                else
                {
                    if(FirstFinancePeriod == 0)
                    {
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }
                }

                // The select list fixes the tmpValueArray indexes used below: 1 subact, 2 recnum,
                // 3 trnnum and 4 trndte.
                GlobalValues.RptSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";


								// Slots 1 to 3 of DataField1 and DataField2 are copied out before
								// being overwritten so that the finally block can put the user's
								// criteria back. tFieldsSaved is set only after the copy, so an
								// earlier failure never writes empty strings over them.
								LGRFields1=ReportObjects.DataField1[1];
								LGRFields2=ReportObjects.DataField2[1];
								LGRFields3=ReportObjects.DataField1[2];
								LGRFields4=ReportObjects.DataField2[2];
								LGRFields5=ReportObjects.DataField1[3];
								LGRFields6=ReportObjects.DataField2[3];
								tFieldsSaved = true;
               
								// Points the three criteria slots at sub-account, accounting
								// period and entry date, so Rpt_Whr_Rpt builds tmpLGRRestriction
								// against these columns.
								ReportObjects.DataField1[1]="lgtnln.subact";
								ReportObjects.DataField2[1]="lgtnln.subact";
								ReportObjects.DataField1[2]="lgrtrn.actprd";
								ReportObjects.DataField2[2]="lgrtrn.actprd";
								ReportObjects.DataField1[3]="lgrtrn.entdte";
								ReportObjects.DataField2[3]="lgrtrn.entdte";
                ReportUtilities.Rpt_Whr_Rpt("lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref tmpLGRRestriction,true);
                if(GlobalValues.RptCk1==1)
                {
                    ReportUtilities.GetPeriodZeroReportSubTitle();
                }
                // Keeps lines on the account in LgrDed[1], transactions with status below 3 and
                // source numbers 5 through 9. The sort by subact and then recnum is what the loops
                // below rely on: a group ends when subact changes, and a transaction's lines are
                // fetched once, when recnum changes.
                tmpWhereClause="Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[1].ToString() + " And lgrtrn.srcnum Between 5 And 9 And " + tmpLGRRestriction + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
                GlobalValues.RptSql = GlobalValues.RptSql + tmpWhereClause;

                // This list is checked by Rpt_Chk_Scr and is also stored in GlobalValues.AllFld,
                // which Rpt03100361 takes as the start of its own list.
                ApplyScreen = "actrec.jobnme,actrec.clnnum,lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgract.acttyp,lgtnln.dscrpt";
                
                GlobalValues.AllFld = ApplyScreen;

                tRptRst = StandardReports.Rpt_Fld_Clc();
                Flds = StandardReports.Rpt_Whr_Fld();
                ApplyScreen +=tRptRst + Flds;

                // A -1 from the screen check only turns the stop light red and skips the query and
                // all printing; no exception is raised.
                if (StandardReports.Rpt_Chk_Scr(ref ApplyScreen) == -1) {
                    PrintingStopLight.IsRed = true;
                }
                else {

                    // -------------------

                    DBFExit = CBFunctions.Dbs_Qry_Fil("T", lcAnyRecord, DataFunctions.GetDataPath(), ref tmpSQL, ref GlobalValues.RptSql, ref tFieldList, ref tmpFileName);

                    // The field count is the comma count plus one; for example, seven commas give
                    // 8 fields. The array gets one extra slot because values are read from index
                    // 1.
                    tAllFlds = MBString.Str_Ins_Cnt(tFieldList, ",") + 1;
                    string[] tmpValueArray=new string[tAllFlds+1];

                    // With no rows, the temporary file is deleted and NoRecordsFoundException is
                    // thrown. The catch below rethrows it, and the finally block still restores
                    // the criteria fields.
                    if (DBFExit == 0) {
                        MBFile.Fil_Kil_Fle(tmpFileName);
                        PrintingStopLight.IsRed = true;

                        throw new NoRecordsFoundException();
                    }

                    // -------------

                    TmpVr = DataFunctions.Dbs_Fst_Fil(tmpFileName, out tTrstru, tmpValueArray);
                
                    // Each pass handles one sub-account group; the inner loop does the file
                    // advancing, so TmpVr changes there.
                    while (TmpVr != 0) {
                        // Pending window messages run between groups, and then the stop light is
                        // checked; a red light leaves the loop with tStopRpt set.
                        System.Windows.Forms.Application.DoEvents();

                        if (PrintingStopLight.IsRed == true) {
                            tStopRpt = true;
                            break;
                        }

                        // ------------------------------------

                        ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref tRptCol);

                        // ------------------------------------

                        string[] tRowValues = new string[11];

                        // Reads jobnme and clnnum from actrec where recnum equals the row's
                        // subact; the tab-separated result is consumed in that order.
                        Getset = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() , "actrec" , "jobnme,clnnum" , tmpValueArray[1] , "recnum");
                        // The heading reads "subact - jobnme"; for example, subact "1042" and job
                        // "Main St" give "1042 - Main St".
                        tRowValues[1] = tmpValueArray[1].Trim() + " - " + MBString.Str_Nxt_Str( 1, ref Getset, "\t");
                        lcCustNmbr = MBString.Str_Num_Val( MBString.Str_Nxt_Str( 1, ref Getset, "\t"));
                        // A customer number that is not positive leaves the customer column empty
                        // instead of looking it up in reccln.
                        if (lcCustNmbr > 0) {
                            tRowValues[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() , "reccln" , "clnnme" , lcCustNmbr.ToString() , "recnum");
                        }
                        else {
                            tRowValues[2] = "";
                        }

                        ReportUtilities.Rpt_Usg_Str("lgrtrn*jobnme,lgrtrn*clnnme", RptLns[1], tRowValues, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr, PageObject.eRowType.Detail);

                        // BottomDetailRows and iRow are passed into the drill-down calls below, so
                        // they have to be taken after the heading row has been added.
                        BottomDetailRows= ReportUtilities.GetBottomDetailRows(RptLns[1]+GlobalValues.CrtLnf,TmpRpt,ref iRow);

                        // The job name always gets a drill-down to actrec. A drill-down to reccln
                        // is added only when a customer name was found, and the last boolean
                        // argument of the job call differs between the two cases.
                        if (tRowValues[2].Length == 0) {
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, mDrillDownController, ref iRow, "actrec.recnum", "lgrtrn*jobnme", "", "", false);
                        }
                        else {
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, mDrillDownController, ref iRow, "actrec.recnum", "lgrtrn*jobnme", "", "", true);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomDetailRows, mDrillDownController, ref iRow, "reccln.recnum", "lgrtrn*clnnme", "", "", true, lcCustNmbr.ToString());
                        }

                        // tNextAcctNumb is refreshed after each file advance, and the group ends
                        // when it differs from tAcctNumb.
                        tAcctNumb = MBString.Str_Num_Val(tmpValueArray[1]);
                        tNextAcctNumb = tAcctNumb;

                        // Reset for each group so that the footer appears only for groups that
                        // listed a credit line.
                        lcAcctCredits = 0;
                        while (tAcctNumb == tNextAcctNumb) {

                            tRecNumb = MBString.Str_Num_Val(tmpValueArray[2]);

                            // Rows of one transaction follow each other in sort order, so its
                            // lines are fetched and listed only on the first of them.
                            if (tRecNumb != tOldRecNumb) {
                                tCustNumb1 = "lgtnln.dscrpt,lgtnln.crdamt,lgtnln.lgract,lgtnln.dbtamt";
                                // Fetches every line of the transaction, not only the one on the
                                // LgrDed account. The values land in tempLGRStringTableDef as 1
                                // description, 2 credit, 3 ledger account and 4 debit.
                                tLineSql = "Select " + tCustNumb1 + " from lgtnln Where lgtnln.recnum = " + tRecNumb.ToString();

                                // Fresh buffers for each query, so values from the previous
                                // transaction are not carried into this one.
                                tempLGRIntTableDef=new int[11];
                                tempLGRStringTableDef=new string[5];
                                tempLGRStringTable=new string[11];

                                tempLGRTablePointer = CBFunctions.Dbs_Opn_Qry(lcAnyRecord, DataFunctions.GetDataPath(), tLineSql, tempLGRStringTableDef, ref tCustNumb1, ref isCustomerExpense, ref tempLGRIntTableDef, ref tempLGRStringTable, ref tmpRecordCount);
                                ContinueCreditList = 0;
                                // Only -1 counts as an opened query. tOldRecNumb is recorded only
                                // in that case, so a failed open is tried again on the
                                // transaction's next row.
                                if( tempLGRTablePointer == -1)
                                {
                                    tOldRecNumb = tRecNumb;
                                    while (tempLGRTablePointer != 0) {
                                        // Net credit of the line: credit 250.00 with debit 0 gives
                                        // 250.00, and credit 0 with debit 75.00 gives -75.00. Any
                                        // non-zero value is listed.
                                        tmpCrdAmt = MBString.Str_Num_Val(tempLGRStringTableDef[2]) - MBString.Str_Num_Val(tempLGRStringTableDef[4]);
                                        // The account type comes from lgract, looked up by the
                                        // line's ledger account number; only types 11 and 12
                                        // produce a row.
                                        tAcType = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath() , "lgract" , "acttyp" , tempLGRStringTableDef[3] , "recnum"));
                                        if (tmpCrdAmt != 0) {
                                            if ((tAcType == 11) || (tAcType == 12)) {
                                                lcAcctCredits = -1;
                                                ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref tRptCol);

                                                if (ContinueCreditList == -1) {
                                                    tRowValues[1] = "";
                                                    tRowValues[2] = "";
                                                    tRowValues[3] = "";
                                                }
                                                else {
                                                    // Record number, transaction number and date come
                                                    // from the current file row rather than from the
                                                    // line query.
                                                    tRowValues[1] = tmpValueArray[2];
                                                    tRowValues[2] = tmpValueArray[3];
                                                    tRowValues[3] = tmpValueArray[4];
                                                }
                                                tRowValues[4] = tempLGRStringTableDef[1];
                                                tRowValues[5] = MBString.Str_Fmt_Num(tmpCrdAmt);

                                                ReportUtilities.Rpt_Usg_Str( "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*crdamt", RptLns[2], tRowValues, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                                BottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2]+GlobalValues.CrtLnf,TmpRpt,ref iRow);
			       
			                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], BottomDetailRows, mDrillDownController, ref iRow, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                                // Negative net credits reduce the group total.
                                                tmpGrandTotal += tmpCrdAmt;

                                                ContinueCreditList = -1;
                                            }
                                        }
                                        // Advances the line query; once it returns 0 the query is
                                        // closed.
                                        tempLGRTablePointer = CBFunctions.Dbs_Nxt_Qry(lcAnyRecord, tempLGRStringTableDef, tCustNumb1, isCustomerExpense, tempLGRIntTableDef, tempLGRStringTable);
                                    }
                                    tempLGRTablePointer = CBFunctions.Dbs_Cls_Qry(ref isCustomerExpense, tempLGRStringTable);
                                }
                            }

                            // -------------

                            tmpValueArray = new string[tmpValueArray.GetUpperBound(0) + 1];
                            // A new array of the same length means the next read starts from empty
                            // slots.
                            TmpVr = DataFunctions.Dbs_Nxt_Fil(tmpFileName, tTrstru, ref tmpValueArray);

                            // At end of file, -1 stands in as the next sub-account, which ends the
                            // group.
                            if (TmpVr != 0) {
                                tNextAcctNumb = MBString.Str_Num_Val(tmpValueArray[1]);
                            }
                            else {
                                tNextAcctNumb = -1;
                            }
                        }

                        // Groups without a listed credit keep only their heading. RptLns[3] and
                        // RptLns[5] receive tmpValueArray, which by this point holds the next
                        // record or an empty array at end of file.
                        if (lcAcctCredits == -1) {
                            lcAnyCredits = -1;
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);

                            // The format gives "1,234.50" for 1234.5 and "0.00" for 0; it has no
                            // negative section, so a negative total keeps its leading minus.
                            tTotalValues[1] = tmpGrandTotal.ToString("###,###,##0.00");
                            ReportUtilities.Rpt_Usg_Str("lgrtrn*crdamt", RptLns[4], tTotalValues, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr, PageObject.eRowType.DetailEnd);

                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);

                            tmpTmpCrdAmt += tmpGrandTotal;
                        }

                        tmpGrandTotal = 0;

                    }

                    // ----------------

                    if (!tStopRpt) {
                        // The grand total needs at least one group with credits, but Rpt_End_Rpt
                        // runs whenever the loop ended without a stop.
                        if (lcAnyCredits == -1) {

                            tTotalValues[1] = tmpTmpCrdAmt.ToString("###,###,##0.00");
                            ReportUtilities.Rpt_Wid_Orp("3,6", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref tRptCol);

                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str("lgrtrn*crdamt", RptLns[6], tTotalValues, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr, PageObject.eRowType.CompanyTotal);
                        }

                        ReportUtilities.Rpt_End_Rpt(ref TmpRpt);
                    }
                }

            }
            catch (CustomErrorException ex) {
                // Known report exceptions pass through; any other exception is wrapped in
                // CustomErrorException carrying the method name and the original message.
                throw ex;
            }
            catch (NoRecordsFoundException ex) {
                throw ex;
            }
            catch (Exception ex) {
                throw new CustomErrorException("Error in Rpt03010441. " + ex.Message);
            }
            finally {
                // The saved criteria fields are restored however the body ends, once they were saved.
                if (tFieldsSaved) {
                    ReportObjects.DataField1[1]=LGRFields1;
                    ReportObjects.DataField2[1]=LGRFields2;
                    ReportObjects.DataField1[2]=LGRFields3;
                    ReportObjects.DataField2[2]=LGRFields4;
                    ReportObjects.DataField1[3]=LGRFields5;
                    ReportObjects.DataField2[3]=LGRFields6;
                }
            }
        }
        #region "3100361"
        /// <summary>
        /// Prints the result of GlobalValues.RptSql, which this method does not build, grouped by
        /// column 1 and within that by column 9. Under each column-9 group it lists part lines
        /// whose ledger record number equals column 9. RptLns[1] and [2] head a column-1 group, [3]
        /// heads a column-9 group, [4] is a part line and [5] follows the part list. Each column-1
        /// group is closed with Rpt_End_Rpt, and the output then restarts from the header.
        /// </summary>
        public static void Rpt03100361(string[] RptLns)
        {

            Int32 tmpLGRTablePointer = 0;
            int[] tmpLGRIntTableDef = new int[3];
            string[] tmpLGRStringTableDef = new string[5];
            string[] tmpLGRStringTable = new string[3];
            // Fields of one buffered part line, split back out from index 1 for RptLns[4].
            string[] rptRows = new string[11];
            // Part lines buffered for the current column-9 group, tab-joined and stored from index
            // 1; index 0 stays unused.
            string[] tempReportRows = new string[0];

            string ApplyScreen = string.Empty;
            string tRptRst = string.Empty;
            string Flds = string.Empty;
            string TmpRpt = string.Empty;
            string tTlnScr = string.Empty;
            Int32 tRptCol = 0;
            Int32 lcAnyRecord = 0;
            string tSqlRpt = string.Empty;
            string tmpFileName = string.Empty;
            Int32 DBFExit = 0;
            string tPrdSql = string.Empty;
            Int32 tAllFlds = 0;
            Int32 tTrstru = 0;
            Int32 tDBFPnt = 0;
            Int32 tmpRetRecCnt = 0;
            decimal item = new decimal(0);
            decimal item2 = new decimal(0);
            decimal tmpPrnNumb = 0;
            decimal tmpPrnNumb2 = 0;
            Int32 tmpTrnType = 0;
            // True once RptLns[3] has been printed for the current column-9 group; it also means
            // buffered part lines must be flushed when the group ends.
            bool DataCheck = false;
            Int32 tmpJobCostLnCount = 0;
            // Tab-terminated list of column-9 values whose part lines were already fetched in the
            // current column-1 group; it is cleared when that group ends.
            string numRecord = string.Empty;
            string ddString = string.Empty;
            string ddQuery = string.Empty;
            int Lngcount = 0;
            int tmpQryRecCnt = 0;
            // Becomes -1 once RptLns[1] and [2] have been printed for the current column-1 group.
            Int32 tDelAmnt = 0;
            try {

                ApplyScreen = GlobalValues.AllFld;
                // Adds the part columns of both lookup queries so that the screen check covers
                // them.
                ApplyScreen += ",apivln.prtnum,apivln.prtdsc,apivln.untdsc,apivln.linqty,acpinv.lgrrec,invtln.prtnum,invtln.prtdsc,invtln.untdsc,invtln.invqty,invalc.lgrrec,";

                tRptRst = StandardReports.Rpt_Fld_Clc();
                Flds = StandardReports.Rpt_Whr_Fld();
                ApplyScreen +=tRptRst + Flds;

                // A failed check returns at once, unlike in Rpt03010441, where it only skips the
                // body.
                if (StandardReports.Rpt_Chk_Scr(ref ApplyScreen) == -1) {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                TmpRpt = GlobalValues.RptHdr;
                tTlnScr = GlobalValues.RptHdr;

                // -----------

                while (tTlnScr.Length > 0) {
                    tRptCol = (int)(tRptCol + MBString.Str_Num_Val(MBString.Str_Nxt_Str( 3, ref tTlnScr, "\t")));
                    MBString.Str_Nxt_Str(2,ref tTlnScr,GlobalValues.CrtLnf);
                }

                // Keeps the starting width so it can be restored each time a column-1 group
                // restarts the output from the header.
                tmpRetRecCnt = tRptCol;

                // -------------------

                DBFExit = CBFunctions.Dbs_Qry_Fil("T", lcAnyRecord, DataFunctions.GetDataPath(), ref tSqlRpt, ref GlobalValues.RptSql, ref tPrdSql, ref tmpFileName);

                tAllFlds = MBString.Str_Ins_Cnt(tPrdSql, ",") + 1;
                string[] tmpValueArray=new string[tAllFlds+1];

                if (DBFExit == 0) {
                    MBFile.Fil_Kil_Fle(tmpFileName);

                    PrintingStopLight.IsRed = true;

                    throw new NoRecordsFoundException();
                }

                // -------------

                tDBFPnt = DataFunctions.Dbs_Fst_Fil(tmpFileName, out tTrstru, tmpValueArray);

                // One pass per column-1 value. A red stop light, checked here and in the inner
                // loop, returns without calling Rpt_End_Rpt.
                while (tDBFPnt != 0) {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed == true) {
                        return;
                    }

                    item = MBString.Str_Num_Val(tmpValueArray[1]);
                    item2 = item;

                    // item2 is refreshed after each advance and set to -1 at end of file, which
                    // ends this loop.
                    while (item2 == item) {

                        if (PrintingStopLight.IsRed == true) {
                            return;
                        }

                        // Column 9 is the ledger record number that part lines are matched on, and
                        // column 8 is the transaction type that picks the lookup table.
                        tmpPrnNumb = MBString.Str_Num_Val(tmpValueArray[9]);
                        tmpPrnNumb2 = tmpPrnNumb;
                        tmpTrnType = (int)MBString.Str_Num_Val(tmpValueArray[8]);

                        DataCheck = false;
                        tmpJobCostLnCount = 0;

                        while (tmpPrnNumb2 == tmpPrnNumb) {

                            // && binds tighter than ||, so this covers types 11 to 13 and type 26,
                            // which are matched against apivln through acpinv.
                            if (tmpTrnType >= 11 && tmpTrnType <= 13 || tmpTrnType == 26) {
                                // Has this number been added to the list of jobs cost already?
                                if (MBString.Str_Sch_Str(numRecord, tmpValueArray[9]) == 0)
                                {
                                    // Fetches part number, description, unit and quantity into
                                    // tmpLGRStringTableDef 1 to 4.
                                    ddString = "apivln.prtnum,apivln.prtdsc,apivln.untdsc,apivln.linqty";
                                    ddQuery = "Select " + ddString + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where acpinv.lgrrec = " + tmpPrnNumb.ToString();

                                    tmpLGRIntTableDef=new int[3];
                                    tmpLGRStringTableDef=new string[5];
                                    tmpLGRStringTable=new string[3];

                                    tmpLGRTablePointer = CBFunctions.Dbs_Opn_Qry(lcAnyRecord, DataFunctions.GetDataPath(), ddQuery, tmpLGRStringTableDef, ref ddString, ref Lngcount, ref tmpLGRIntTableDef, ref tmpLGRStringTable, ref tmpQryRecCnt);
                                    // The number is recorded only when the query opens, so a
                                    // failed open leaves it open to a later attempt.
                                    if (tmpLGRTablePointer == -1)
                                    {
                                        // Add number to list of jobs found to prevent multiple job costs from being added.
                                        numRecord += tmpValueArray[9] + "\t";
                                    }
                                    while (tmpLGRTablePointer != 0)
                                    {
                                        // RptLns[1] and [2] are printed only from inside a
                                        // part-line loop, so a column-1 group without fetched part
                                        // lines never gets them.
                                        if (tDelAmnt == 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[1], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[2], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                            tDelAmnt = -1;
                                        }

                                        // RptLns[3] heads the column-9 group once, ahead of its
                                        // part lines.
                                        if (DataCheck == false)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref tRptCol);
                                            ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[3], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                            DataCheck = true;
                                        }

                                        // Lines with zero quantity are skipped. Others are
                                        // buffered for printing once the column-9 group ends; for
                                        // example, three non-zero lines fill indexes 1, 2 and 3.
                                        if (MBString.Str_Num_Val(tmpLGRStringTableDef[4]) != 0)
                                        {
                                            tmpJobCostLnCount++;
                                            // Growing by one at a time keeps the buffer 1-based,
                                            // with index 0 unused.
                                            Array.Resize(ref tempReportRows, tmpJobCostLnCount + 1);
                                            tempReportRows[tmpJobCostLnCount] = tmpLGRStringTableDef[1] + "\t" + tmpLGRStringTableDef[2] + "\t" + tmpLGRStringTableDef[3] + "\t" + tmpLGRStringTableDef[4];
                                        }

                                        tmpLGRTablePointer = CBFunctions.Dbs_Nxt_Qry(lcAnyRecord, tmpLGRStringTableDef, ddString, Lngcount, tmpLGRIntTableDef, tmpLGRStringTable);
                                    }
                                    tmpLGRTablePointer = CBFunctions.Dbs_Cls_Qry(ref Lngcount, tmpLGRStringTable);
                                }
                                else
                                {
                                    // A number already fetched in this column-1 group still prints
                                    // its RptLns[3] heading, but no part lines.
                                    ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref tRptCol);
                                    ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[3], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                }

                            }
                            else if (tmpTrnType == 23)
                            {

                                // Has this number been added to the list of jobs cost already?
                                if (MBString.Str_Sch_Str(numRecord, tmpValueArray[9]) == 0)
                                {
                                    // Type 23 reads its part lines from invtln through invalc,
                                    // with the same flags and buffering as above.
                                    ddString = "invtln.prtnum,invtln.prtdsc,invtln.untdsc,invtln.invqty";
                                    ddQuery = "Select " + ddString + " from invtln,invalc,invtln inner join invalc On invalc.recnum = invtln.recnum Where invalc.lgrrec = " + tmpPrnNumb.ToString();

                                    tmpLGRIntTableDef=new int[3];
                                    tmpLGRStringTableDef=new string[5];
                                    tmpLGRStringTable=new string[3];
                                    tmpLGRTablePointer = CBFunctions.Dbs_Opn_Qry(lcAnyRecord, DataFunctions.GetDataPath(), ddQuery, tmpLGRStringTableDef, ref ddString, ref Lngcount, ref tmpLGRIntTableDef, ref tmpLGRStringTable, ref tmpQryRecCnt);
                                    if (tmpLGRTablePointer == -1)
                                    {
                                        // Add number to list of jobs found to prevent multiple job costs from being added.
                                        numRecord += tmpValueArray[9] + "\t";
                                    }
                                    while (tmpLGRTablePointer != 0)
                                    {
                                        if (tDelAmnt == 0)
                                        {
                                            ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[1], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[2], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                            tDelAmnt = -1;
                                        }

                                        if (DataCheck == false)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref tRptCol);
                                            ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[3], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                            DataCheck = true;
                                        }

                                        if (MBString.Str_Num_Val(tmpLGRStringTableDef[4]) != 0)
                                        {
                                            tmpJobCostLnCount++;
                                            Array.Resize(ref tempReportRows, tmpJobCostLnCount + 1);
                                            tempReportRows[tmpJobCostLnCount] = tmpLGRStringTableDef[1] + "\t" + tmpLGRStringTableDef[2] + "\t" + tmpLGRStringTableDef[3] + "\t" + tmpLGRStringTableDef[4];
                                        }

                                        tmpLGRTablePointer = CBFunctions.Dbs_Nxt_Qry(lcAnyRecord, tmpLGRStringTableDef, ddString, Lngcount, tmpLGRIntTableDef, tmpLGRStringTable);
                                    }
                                    tmpLGRTablePointer = CBFunctions.Dbs_Cls_Qry(ref Lngcount, tmpLGRStringTable);
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref tRptCol);
                                    ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[3], tmpValueArray, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                }
                            }
                            // A fresh array of the same size receives the next record.
                            tmpValueArray = new string[tmpValueArray.GetUpperBound(0) + 1];
                            tDBFPnt = DataFunctions.Dbs_Nxt_Fil(tmpFileName, tTrstru, ref tmpValueArray);
                            // Here -1 is treated as a record read. Any other result sets both
                            // compared keys to -1, which ends both key loops, and flushes the
                            // buffered part lines. The outer loop itself stops only on 0.
                            if (tDBFPnt != -1) {
                                item2 = -1;
                                tmpPrnNumb2 = -1;

                                if (DataCheck == true)
                                {
                                    // Each buffered row is split on tabs into rptRows 1 to 4 and
                                    // printed on RptLns[4]; RptLns[5] follows once, after the last
                                    // row.
                                    for (int stopper = 1; stopper <= tempReportRows.GetUpperBound(0); stopper++)
                                    {
                                        rptRows[1] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                        rptRows[2] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                        rptRows[3] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                        rptRows[4] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                        ReportUtilities.Rpt_Usg_Str("jobcst*prtnum,jobcst*prtdsc,jobcst*prtunt,jobcst*prtqty", RptLns[4], rptRows, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                    }
                                    ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[5], rptRows, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                }
                            }
                            else {
                                item2 = MBString.Str_Num_Val(tmpValueArray[1]);
                                tmpPrnNumb2 = MBString.Str_Num_Val(tmpValueArray[9]);

                                // Buffered part lines are flushed only when column 9 changes.
                                if (tmpPrnNumb2 != tmpPrnNumb)
                                {
                                    if (DataCheck == true)
                                    {
                                        for (int stopper = 1; stopper <= tempReportRows.GetUpperBound(0); stopper++)
                                        {
                                            rptRows[1] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                            rptRows[2] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                            rptRows[3] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                            rptRows[4] = MBString.Str_Nxt_Str(1, ref tempReportRows[stopper], "\t");
                                            ReportUtilities.Rpt_Usg_Str("jobcst*prtnum,jobcst*prtdsc,jobcst*prtunt,jobcst*prtqty", RptLns[4], rptRows, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                        }
                                        ReportUtilities.Rpt_Usg_Str(tPrdSql, RptLns[5], rptRows, ref TmpRpt, ref tRptCol, ref GlobalValues.RptHdr);
                                    }
                                }
                            }
                        }
                        // Clears the buffer for the next column-9 group. A one-slot array leaves
                        // the flush loop, which starts at index 1, with nothing to print.
                        tempReportRows = new string[1];
                    }
                    // Each column-1 group is ended as its own report. After that the per-group
                    // state is reset: the heading flag, the list of fetched numbers, the output
                    // buffer back to the header, and the saved width.
                    ReportUtilities.Rpt_End_Rpt(ref TmpRpt);

                    tDelAmnt = 0;
                    numRecord = "";
                    TmpRpt = GlobalValues.RptHdr;
                    tRptCol = tmpRetRecCnt;
                }
            }
            catch (CustomErrorException ex) {
                throw ex;
            }
            catch (NoRecordsFoundException ex) {
                throw ex;
            }
            catch (Exception ex) {
                // Unexpected exceptions are wrapped with this method's name; the two known report
                // exceptions are rethrown above.
                throw new CustomErrorException("Error in Rpt03100361. " + ex.Message);
            }
        }
        #endregion
    }
}
