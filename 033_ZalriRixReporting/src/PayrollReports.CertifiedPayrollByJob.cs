/*
 * Builds a certified payroll report grouped by job, as one static method of the partial
 * PayrollReports class. It extends the report's SQL with filters for status, the certified flag
 * and job, and asks for a fixed set of extra columns. It then reads every row on one connection
 * and walks them with nested loops. Those loops compare the record number (column 18), the
 * grouping number (column 12) and, when RptCk2 is 1, the tax year (column 13) against the previous
 * row. Print_Alaska_* helpers share NwSql, Idx and the header by ref to write headers, line
 * details and totals, and PrintingStopLight is checked between rows so the user can cancel.
 */
namespace ZalriRix.Reporting {
    using System;
using Diagnostics = Sage.Diagnostics;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ZalriRix.BusinessLogic;
    using ZalriRix.BusinessObjects.Payroll;
    using ZalriRix.DataAccess;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;

    //  *******************************************************************************************
    //
    //  Payroll.Bas - 3/6/2002
    //
    //  All payroll custom reports
    //
    //  *******************************************************************************************
    
    public partial class PayrollReports {

        //  *************************************
        //  *                                   *
        //  *          RPT05010651              *
        //  *                                   *
        //  *************************************

        public static void Rpt05010651(string[] RptLns) {
            // Ttl holds employee totals on the RptCk2 == 1 path. SaveTtl is recreated for each
            // grouping-number run and passed to the line-detail and record-total printers, and
            // only its slots 1 to 6 are added into Ttl.
            decimal[] Ttl = new decimal[11];
            decimal[] SaveTtl = new decimal[11];
            var OutputLine = new string[21]; //Output was redimmed at 21, we do not know at this time what the Option_Custom_Ind is here, so we are leaving it.
            // Jb_Ary and JbRecs are filled by Crt_Red_Ded before the query runs, and Jb_Ary is
            // then passed to every employee header call.
            ClcAry[] Jb_Ary = null;
            var FldVal = string.Empty;
            var RecFld = string.Empty;
            var HldSql = string.Empty;
            var HldSql2 = string.Empty;
            var NwSql = string.Empty;
            int Idx = 0;
            var TmpDt1 = string.Empty;
            var TmpDt2 = string.Empty;
            var RepOut1 = string.Empty;
            int RecCnt = 0;
            int FldCnt = 0;
            int JbRecs = 0;
            var CrtDta = string.Empty;
            var Data = string.Empty;

            int SaveIdx = 0;
            decimal RecordNum = 0;
            decimal PayTaxYear = 0;
            decimal TaxYear = 0;
            decimal NewRecordNum = 0;
            decimal Num = 0;
            var RepOut2 = string.Empty;
            var NewSqlStm = string.Empty;
            var HldStr = string.Empty;
            var TmpFld = string.Empty;
            var TmpDta = string.Empty;
            var JobNumStr = string.Empty;
            var TmpStr = string.Empty;
            var TmpStr1 = string.Empty;
            var TmpStr2 = string.Empty;
            var TmpStr3 = string.Empty;
            var TmpStr4 = string.Empty;
            var TmpStr5 = string.Empty;
            var TmpStr6 = string.Empty;
            var TmpStr7 = string.Empty;
            var TmpStr8 = string.Empty;
            var TmpStr9 = string.Empty;
            decimal TmpNum = 0;

            System.Collections.Generic.List<PayType> payTypes;

            try {
                using (NorveTor.SQL.Connection databaseConnection = DatabaseConnection.singleton.Database.CreateConnection()) {
                    Crt_Red_Ded(databaseConnection, ref Jb_Ary, ref JbRecs);

                    // The selection text comes from the first selection pair whose start value is
                    // numerically above zero. For example, an empty Selection1[1] and a nonzero
                    // Selection1[2] give "start to end" from pair 2, and if neither pair qualifies
                    // the text is "All dates".
                    if (StringUtilities.MBString.Str_Num_Val(ReportManager.ReportObjects.Selection1[1]) > 0) {
                        GlobalValues.RepSel = ReportManager.ReportObjects.Selection1[1] + " to " + ReportManager.ReportObjects.Selection2[1];
                    } else if (StringUtilities.MBString.Str_Num_Val(ReportManager.ReportObjects.Selection1[2]) > 0) {
                        GlobalValues.RepSel = ReportManager.ReportObjects.Selection1[2] + " to " + ReportManager.ReportObjects.Selection2[2];
                    } else {
                        GlobalValues.RepSel = "All dates";
                    }

                    var SqlStm = GlobalValues.RptSql;

                    // "WHERE" is searched for without regard to case anywhere in RptSql, so the
                    // filters are joined with And when the saved SQL already has a WHERE, and
                    // start a new Where clause otherwise.
                    if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0) {
                        SqlStm = SqlStm + " And (payrec.status = 2 or payrec.status = 3) And UCase$(tmcdLn.crtfid) = 'Y ' And tmcdln.jobnum > 0";
                    } else {
                        SqlStm = SqlStm + " Where (payrec.status = 2 or payrec.status = 3) And UCase$(tmcdLn.crtfid) = 'Y ' And tmcdln.jobnum > 0";
                    }

                    // The loops below only compare each row with the one before it, so this sort
                    // order decides which rows fall into one group. RptCk2 == 1 also sorts by
                    // employee inside each job.
                    if (GlobalValues.RptCk2 == 1) {
                        SqlStm = SqlStm + " Order By tmcdln.jobnum, payrec.empnum, payrec.recnum, tmcdln.linnum";
                    } else {
                        SqlStm = SqlStm + " Order By tmcdln.jobnum, payrec.recnum, tmcdln.linnum";
                    }

                    // FldVal is the requested field list: AllFld, the fixed extra columns, then
                    // the Rpt_Fld_Clc and Rpt_Whr_Fld strings. It is passed by ref to Rpt_Chk_Scr.
                    FldVal = GlobalValues.AllFld;
                    FldVal = FldVal + ",alkdom.occnum,alkdom.addrss,alkdom.addrs2,alkdom.ctynme,alkdom.state_,alkdom.zipcde,alkdom.crtnum,alkdom.apprte,alkdom.licnum,alkdom.brgagr";
                    FldVal = FldVal + ",tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clctyp";
                    FldVal = FldVal + ",paypst.pstnme,paygrp.wrkcls";
                    FldVal = FldVal + ",paygrp.payrt3,paygrp.payrt2,paygrp.payrt1,paygrp.ovrrde,benfit.dednum,benfit.dedrte,payded.clctyp,payded.clcmth,employ.payrt3,employ.payrt2,employ.payrt1,payded.bnftyp,empqtd.clcnum,empqtd.dedrte";

                    RecFld = ReportManager.StandardReports.Rpt_Fld_Clc();

                    RepOut1 = ReportManager.StandardReports.Rpt_Whr_Fld();

                    FldVal = FldVal + RecFld + RepOut1;

                    // 'USE FOR DEVELOPMENT OF STANDARD REPORTS
                    if (ReportManager.StandardReports.Rpt_Chk_Scr(ref FldVal) == -1) {
                        // A -1 from Rpt_Chk_Scr ends the report quietly: the stop light turns red
                        // and the method returns without reading data or throwing.
                        PrintingStopLight.IsRed = true;

                        return;
                    }

                    // TmpDt2 is consumed line by line through the ref Str_Nxt_Str calls, and the
                    // numeric value of a tab-split piece of each line is added to Idx. SaveIdx
                    // keeps the final sum so Idx can be reset after every record group.
                    TmpDt1 = GlobalValues.RptHdr;
                    TmpDt2 = GlobalValues.RptHdr;
                    NwSql = GlobalValues.RptHdr;

                    while (TmpDt2.Length > 0) {
                        Idx += (int)(StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref TmpDt2, "\t")));
                        SaveIdx = Idx;
                        TmpDt1 = StringUtilities.MBString.Str_Nxt_Str(2, ref TmpDt2, GlobalValues.CrtLnf);
                    }

                
                    // The out parameter overwrites RepOut1 with the field list that was actually
                    // returned, and that list becomes GlbFld for each row.
                    RowData record = databaseConnection.ReadData(SqlStm, false, out RepOut1, false, false);
                    var MyDataRecords = record.GetFieldData();
                    RecCnt = MyDataRecords.Count;

                    // The field count is the number of commas plus one, so "a,b,c" gives 3 and the
                    // array gets 4 slots to allow 1-based use. This array is replaced by each
                    // converted row anyway.
                    FldCnt = StringUtilities.MBString.Str_Ins_Cnt(RepOut1, ",") + 1;
                    string[] MyRecords = new string[FldCnt + 1];

                    // An empty result turns the stop light red and raises NoRecordsFoundException,
                    // which the handler below logs and rethrows unchanged.
                    if (RecCnt == 0) {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // Custom pay types are loaded once and handed to every line-detail call.
                    payTypes = BusinessLogic.Payroll.GetCustomPayTypes(databaseConnection);

                    // There is no increment here: record_iterator moves only inside the innermost
                    // loops, once for each row printed, and this loop ends when it reaches Count.
                    for (int record_iterator = 0; record_iterator < MyDataRecords.Count;) {
                        MyRecords = StringUtilities.MBString.ConvertToStringArray(MyDataRecords[record_iterator]);
                        Application.DoEvents();
                        // 'Check for cancel

                        if (PrintingStopLight.IsRed) {
                            return;
                        }

                        // Column 18 is the record number that defines the current group, and
                        // NewRecordNum tracks the row that comes next.
                        RecordNum = StringUtilities.MBString.Str_Num_Val(MyRecords[18]);
                        NewRecordNum = RecordNum;

                        // The job text is Selection2[2], or Selection2[1] when that is empty. It
                        // replaces the first ObjDta item whose text is "actrec*wekend", and once
                        // replaced that text no longer matches, so later groups leave it
                        // unchanged.
                        JobNumStr = ReportManager.ReportObjects.Selection2[2];

                        if (JobNumStr == "") {
                            JobNumStr = ReportManager.ReportObjects.Selection2[1];
                        }

                        foreach (var item in GlobalValues.ObjDta) {
                            if (item.Text == "actrec*wekend") {
                                item.Text = JobNumStr;
                                break;
                            }
                        }

                        // GlbDta copies the current row from index 1 upward, leaving index 0 null.
                        GlobalValues.GlbFld = RepOut1;
                        GlobalValues.GlbDta = new string[MyRecords.GetUpperBound(0) + 1];

                        for (int i = 1; i <= MyRecords.GetUpperBound(0); i++) {
                            GlobalValues.GlbDta[i] = MyRecords[i];
                        }

                        // Each pass re-reads the tax year and grouping number from the current
                        // row, so a new run inside the same record number starts with fresh
                        // values.
                        while (NewRecordNum == RecordNum) {
                            TaxYear = StringUtilities.MBString.Str_Num_Val(MyRecords[13]);
                            PayTaxYear = TaxYear;

                            // 'Check for new Employee total
                            Num = StringUtilities.MBString.Str_Num_Val(MyRecords[12]);

                            Application.DoEvents();
                            // 'Check for cancel
                            if (PrintingStopLight.IsRed) {
                                return;
                            }

                            if (GlobalValues.RptCk2 == 1) {
                                Print_Alaska_Emp_Hdr(databaseConnection, ref Num, MyRecords, RptLns, GlobalValues.RptHdr, ref NwSql, ref Idx, TaxYear, OutputLine, GlobalValues.RptCk1, Jb_Ary);

                                //Employee Totals

                                Ttl = new decimal[11];

                                // Rows stay in this employee block while both the record number
                                // and the tax year match. TaxYear is fixed for the block while
                                // PayTaxYear follows the next row.
                                while ((NewRecordNum == RecordNum) && (TaxYear == PayTaxYear)) {
                                    Num = StringUtilities.MBString.Str_Num_Val(MyRecords[12]);
                                    // SaveTtl is reset so each grouping-number run gets its own
                                    // record total.
                                    SaveTtl = new decimal[11];
                                    TmpNum = Num;
                                    NewRecordNum = RecordNum;

                                    // 'Check for new Total
                                    while (TmpNum == Num && NewRecordNum == RecordNum && TaxYear == PayTaxYear) {
                                        // 'Start the comparison
                                        Print_Alaska_Line_Details(databaseConnection, OutputLine, MyRecords, SaveTtl, RptLns, ref GlobalValues.RptHdr, ref NwSql, ref Idx, payTypes);

                                        // 'Will be a exit condition here
                                        MyRecords = new string[MyRecords.GetUpperBound(0) + 1];

                                        // After the last row all three trackers are set to -1, so
                                        // every comparison fails and each loop falls through to
                                        // its totals. MyRecords is then left as the blank array
                                        // made above.
                                        record_iterator++;
                                        if (record_iterator == MyDataRecords.Count) {
                                            TmpNum = -1;
                                            NewRecordNum = -1;
                                            PayTaxYear = -1;
                                        } else {
                                            MyRecords = StringUtilities.MBString.ConvertToStringArray(MyDataRecords[record_iterator]);
                                            TmpNum = StringUtilities.MBString.Str_Num_Val(MyRecords[12]);
                                            NewRecordNum = StringUtilities.MBString.Str_Num_Val(MyRecords[18]);
                                            PayTaxYear = StringUtilities.MBString.Str_Num_Val(MyRecords[13]);
                                        }
                                    }

                                    //Add to Employee Totals
                                    for (int i = 1; i <= 6; i++) {
                                        // Only slots 1 to 6 of the run total are added into the
                                        // employee total.
                                        Ttl[i] = Ttl[i] + SaveTtl[i];
                                    }

                                    //'Print Record Total
                                    Print_Alaska_Record_Ttl(databaseConnection, OutputLine, SaveTtl, RptLns, ref GlobalValues.RptHdr, ref NwSql, ref Idx);

                                    // When the next row keeps the same record number and tax year,
                                    // only the grouping number changed, so a new header starts its
                                    // run. For example, column 12 values 5, 5, 7 give a record
                                    // total after the two 5s, then a header for 7. Otherwise the
                                    // employee total is printed.
                                    if (NewRecordNum == RecordNum) {
                                        if (TaxYear == PayTaxYear) {
                                            Num = StringUtilities.MBString.Str_Num_Val(MyRecords[12]);
                                            Print_Alaska_Emp_Hdr(databaseConnection, ref Num, MyRecords, RptLns, GlobalValues.RptHdr, ref NwSql, ref Idx, TaxYear, OutputLine, GlobalValues.RptCk1, Jb_Ary);
                                        } else {
                                            Print_Alaska_Employee_Ttl(databaseConnection, OutputLine, Ttl, RptLns, ref GlobalValues.RptHdr, ref NwSql, ref Idx);
                                        }
                                    } else {
                                        Print_Alaska_Employee_Ttl(databaseConnection, OutputLine, Ttl, RptLns, ref GlobalValues.RptHdr, ref NwSql, ref Idx);
                                    }
                                }
                            } else {
                                // 'Jobnum, payrec.empnum, Dedcode
                                Print_Alaska_Emp_Hdr(databaseConnection, ref Num, MyRecords, RptLns, GlobalValues.RptHdr, ref NwSql, ref Idx, TaxYear, OutputLine, GlobalValues.RptCk1, Jb_Ary);

                                // This path has no tax-year check and no employee total: each
                                // grouping-number run gets a header, its line details and a record
                                // total.
                                SaveTtl = new decimal[11];

                                //Check for changes
                                TmpNum = Num;
                                NewRecordNum = RecordNum;

                                //Check for new Total
                                while (TmpNum == Num && NewRecordNum == RecordNum) {
                                    // 'Start the comparison
                                    Print_Alaska_Line_Details(databaseConnection, OutputLine, MyRecords, SaveTtl, RptLns, ref GlobalValues.RptHdr, ref NwSql, ref Idx, payTypes);

                                    //Will be a exit condition here
                                    MyRecords = new string[MyRecords.GetUpperBound(0) + 1];

                                    // At the end of the data, -1 in both trackers ends this loop
                                    // and the enclosing one.
                                    record_iterator++;
                                    if (record_iterator == MyDataRecords.Count) {
                                        TmpNum = -1;
                                        NewRecordNum = -1;
                                    } else {
                                        MyRecords = StringUtilities.MBString.ConvertToStringArray(MyDataRecords[record_iterator]);
                                        TmpNum = StringUtilities.MBString.Str_Num_Val(MyRecords[12]);
                                        NewRecordNum = StringUtilities.MBString.Str_Num_Val(MyRecords[18]);
                                    }
                                }

                                // After the record total, the outer loop reads Num again and
                                // prints a new header if the record number still matches.
                                Print_Alaska_Record_Ttl(databaseConnection, OutputLine, SaveTtl, RptLns, ref GlobalValues.RptHdr, ref NwSql, ref Idx);
                            }
                        }

                        // The report is ended after each record-number group, and Idx is reset to
                        // the header-derived value before the next group starts.
                        ReportUtilities.Rpt_End_Rpt(databaseConnection, ref NwSql);
                        Idx = SaveIdx;
                    }
                }
            } catch (CustomErrorException errc) {
                // Known report exceptions are logged and rethrown as they are, so callers can tell
                // a no-data case from other errors.
                Diagnostics.Log.Exception(errc, "", "");
                throw errc;
            } catch (NoRecordsFoundException nrfe) {
                Diagnostics.Log.Exception(nrfe, "", "");
                throw nrfe;
            } catch (Exception ex) {
                // Any other exception is logged and wrapped in a CustomErrorException whose
                // message names this report.
                Diagnostics.Log.Exception(ex, "", "");
                //Report should not have a messagebox or go to splash screen
                throw new CustomErrorException("Error in Rpt05010651. "+ex.Message);
            }
        } //Rpt05010651
    } //class PayrollReports
} //END OF FILE
