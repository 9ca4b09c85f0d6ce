/*
 * Prints a per-employee state wage detail report, or a province report in the Canada build, with
 * an extra Quebec layout. The employee query is built from the report's selection screen, or from
 * the where clause of a drill-down when one is in effect. The requested fields are then checked.
 * For each employee, Ste_Wge computes totals by ref and writes one tab-separated line per check to
 * a temporary file. Employees with any non-zero amount get a heading row, one detail row per file
 * line and a subtotal row, and their amounts feed report totals printed at the end unless printing
 * was stopped. Shared global selection state is changed during the run and restored in the finally
 * block.
 */
using System;
using System.Collections.Generic;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region Custom Methods Section


        /// <summary>
        /// RptLns holds the row templates at indexes 1 to 6: employee heading, check detail,
        /// subtotal caption, subtotal values, total caption and total values. isQuebec selects the
        /// wider Canadian layout with CPP and PPI columns, and it is the only case that accepts the
        /// province "QC".
        /// </summary>
        public static void Rpt05010431(string[] RptLns, Controller Controller, bool isQuebec)
        {
            // Holds the where clause, then the full employee query, and is later reused as the
            // line buffer while the temporary file is read.
            string ScrBuf = string.Empty;
            int FilPrt = 0;

            // These per-employee amounts are overwritten through ref arguments by every Ste_Wge
            // call, so they always hold the current employee's values.
            decimal DecAmt = 0;
            decimal DecWge = 0;
            decimal DecGrs = 0;
            decimal DecAlw = 0;
            decimal DecEic = 0;
            decimal DecTax = 0;
            decimal DecStw = 0;
            decimal DecStg = 0;
            decimal StdUnt = 0;
            decimal MinWgs = 0;
            decimal MinRnt = 0;

            // Canadian employer and employee amounts, also refilled by Ste_Wge for each employee.
            decimal EmrEic = 0;
            decimal EmpPpi = 0;
            decimal EmrPpi = 0;
            decimal EmpCpp = 0;
            decimal EmrCpp = 0;

            // Report-wide accumulators. RptSti sums DecStw, RptQpp sums DecStg and RptRpp sums
            // DecTax, whatever the build.
            decimal RptLcs = 0;
            decimal RptStd = 0;
            decimal RptSti = 0;
            decimal RptQpp = 0;
            decimal RptRpp = 0;
            decimal RptEic = 0;
            decimal RptEmrEic = 0;
            decimal RptEmpPpi = 0;
            decimal RptEmrPpi = 0;
            decimal RptEmpCpp = 0;
            decimal RptEmrCpp = 0;

            // Passed through to Ste_Wge. The three strings stay empty in this method.
            int WgeCnt = 0;
            int WgeRow = 0;
            int WgeCol = 0;
            string WgeFld = string.Empty;
            string WgeWhr = string.Empty;
            string WgeOrd = string.Empty;
            decimal EmpNum = 0;
            int TotCnt = 0;
            int RecCnt = 0;

            string FilNam = string.Empty;
            string MinStr = string.Empty;
            string StdStr = string.Empty;
            string TotStr = string.Empty;
            // Slot 0 is never filled. Slots 1 to 11 carry the values for one printed row, and the
            // Canadian detail line uses all 11.
            string[] InpArr = new string[12];

            // Quarter number taken from a drill-down where clause. It stays 0 when no quarter is
            // given.
            int LotNum = 0;
            int FldSpd = 0;   //FldPos in VBCode
            string TmrFld = string.Empty;
            string ChkFld = string.Empty;
            int TotSpd = 0;   //TotPos in VBCode
            string TmrStr = string.Empty;
            int RowCnt = 0;   //RowSpd in VBCode
            string RowStr = string.Empty;
            string DtlStr = string.Empty;
            string tmrFLn = string.Empty;
            string tmrFLr = string.Empty;
            // Year read from the drill-down check-date condition. It stays 0 otherwise.
            int PayrollYear = 0;
            bool isAPriorYear = false;
            // Set when the user halts printing, so the report totals are not printed.
            bool isStopped = false;
            // Only the selection-screen path saves the DataField slots, so the finally block
            // restores them only when they were actually saved.
            bool isFieldsSaved = false;
            // Snapshot of the selection text, put back in finally on every exit.
            string sRepSel = GlobalValues.RepSel;

            try
            {
                // The connection is disposed when the using block ends, including when an
                // exception leaves it.
                using (var con = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Kept in the class-level field, which is later handed to
                    // CodedReportMiracleWorker for each printed row.
                    mController = Controller;

                    // Calculate Standard Field List
                    TmrFld = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini,employ.socsec";

                    // Base employee query. A where clause and an ordering are added below
                    // depending on the path taken.
                    string SQLCommand = "Select " + TmrFld + " From employ";

                    if (!DDManager.IsDrillDownInEffect())
                    {
                        // The current slot 1 values are saved, then both slots are forced to
                        // employ.recnum so that Rpt_Whr_Rpt builds the where clause on the
                        // employee record number.
                        tmrFLn = ReportObjects.DataField1[1];
                        tmrFLr = ReportObjects.DataField2[1];
                        isFieldsSaved = true;

                        ReportObjects.DataField1[1] = "employ.recnum";
                        ReportObjects.DataField2[1] = "employ.recnum";

                        // Whatever Rpt_Whr_Rpt leaves in RepSel is discarded right after the call,
                        // so the caller's selection carries on.
                        string backupRepSel = GlobalValues.RepSel;

                        ReportUtilities.Rpt_Whr_Rpt(con, "employ.recnum", ref ScrBuf);

                        GlobalValues.RepSel = backupRepSel;

                        // A value of 1 sorts employees by last and first name. Any other value
                        // sorts by record number.
                        if (GlobalValues.RptCk1 == 1)
                        {
                            ScrBuf = ReportUtilities.BuildNewQuery(SQLCommand, ScrBuf, " Order By employ.lstnme, employ.fstnme");
                        }
                        else
                        {
                            ScrBuf = ReportUtilities.BuildNewQuery(SQLCommand, ScrBuf, " Order By recnum");
                        }

                        // From and to period, from and to date, and tax state or province, in the
                        // same roles as the class fields used in the drill-down branch.
                        TmrStr = ReportObjects.Selection1[2].Trim();
                        TotStr = ReportObjects.Selection2[2].Trim();
                        MinStr = ReportObjects.Selection1[3].Trim();
                        StdStr = ReportObjects.Selection2[3].Trim();
                        RowStr = ReportObjects.Selection1[4].Trim();

                        // The Canada build needs a province. IsRed is set before each throw so
                        // printing is marked as stopped.
                        if (GlobalValues.IsCanadaVersion)
                        {
                            if (RowStr.Length == 0)
                            {
                                PrintingStopLight.IsRed = true;
                                throw new CustomErrorException("Missing required entry for Province.");
                            }

                            if (!isQuebec && RowStr == "QC")
                            {
                                PrintingStopLight.IsRed = true;
                                throw new CustomErrorException("Province selection needs to be a province other than Quebec.");
                            }
                        }
                    }
                    else
                    {
                        // Need to turn back on Where clause for printing from drilldown frmPrint
                        string RepWhr = GlobalValues.RepWhr;

                        // Tax Year or Qtr Drilldown
                        int PosNum = RepWhr.ToLower().IndexOf("employ.recnum =") + 1;
                        if (PosNum > 0)
                        {
                            // The text "employ.recnum =" is 15 characters long, so this skips it
                            // and the following space. For "employ.recnum = 42", PosNum is 1,
                            // Substring(16) is "42", and the query gains " Where employ.recnum =
                            // 42".
                            string lcTxt = RepWhr.Substring(PosNum + 15);
                            var recnum = MBString.Str_Num_Val(lcTxt);
                            SQLCommand += " Where employ.recnum = " + Convert.ToString(recnum);
                        }

                        // "payrec.qtrnum =" is also 15 characters long, so the same offset reads
                        // the quarter number that follows it.
                        PosNum = RepWhr.ToLower().IndexOf("payrec.qtrnum =") + 1;
                        if (PosNum > 0)
                        {
                            string lcTxt = RepWhr.Substring(PosNum + 15);
                            decimal lqtrnum = MBString.Str_Num_Val(lcTxt);
                            LotNum = int.Parse(lqtrnum.ToString());
                            // A quarter drill-down also looks for the check-date lower bound to
                            // find out which payroll year the data belongs to.
                            PosNum = RepWhr.ToLower().IndexOf("payrec.chkdte >=") + 1;

                            if (PosNum > 0)
                            {
                                // Skips the 16 characters of "payrec.chkdte >=" plus one space,
                                // then takes 12 characters, which is the length of a '#'-delimited
                                // value such as "#mm/dd/yyyy#". The '#' characters are trimmed
                                // before the year is read.
                                lcTxt = RepWhr.Substring(PosNum + 16, 12);
                                PayrollYear = MBDate.GetYearValue(lcTxt.Trim(new char[] { '#' }));
                                // Is the drilled down to data from a prior year snapshot?
                                if (PayrollYear < (int)MBString.Str_Num_Val(MiddleMan.GetField(con, "dbprps", "pryear", "", "")))
                                {
                                    // The year is older than pryear in dbprps, so the rows are
                                    // read from the snapshot tables instead of the live ones.
                                    isAPriorYear = true;
                                }
                            }

                            // The 17 characters of "payrec.taxste = '" are skipped, and the first
                            // space-delimited token after the opening quote becomes the state.
                            PosNum = RepWhr.ToLower().IndexOf("payrec.taxste = '") + 1;
                            if (PosNum > 0)
                            {
                                lcTxt = RepWhr.Substring(PosNum + 16);
                                lcTxt = lcTxt.Trim();
                                RowStr = MBString.Str_Nxt_Str(1, ref lcTxt, " ");
                            }
                            else
                            {
                                // With no taxste condition, and when the parent drill-down report
                                // is 05010461, the state comes from that report's payded.clcste
                                // selection field, upper-cased.
                                string DDRpfNum = DDManager.GetDrillDownReportRpfNumber();
                                if (DDRpfNum == "05010461" && DDManager.ExtraParentSelectionFields.TryGetValue("payded.clcste", out RowStr))
                                {
                                    RowStr = RowStr.Trim().ToUpper();
                                }
                            }

                            // The drill-down's first checkbox replaces RptCk2, which later decides
                            // whether social security numbers are masked.
                            GlobalValues.RptCk2 = DDManager.GetReportCheckBox1();
                        }
                        else
                        {
                            // With no quarter in the drill-down, the period, date and state values
                            // come from the class fields.
                            TmrStr = mFirstPeriod;
                            TotStr = mLastPeriod;
                            MinStr = mFirstDate;
                            StdStr = mLastDate;
                            RowStr = mTaxState;
                        }

                        if (isAPriorYear)
                        {
                            int lastYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(con, "dbprps", "pryear", "", ""));
                            // Limits snapshot rows to the year before the current payroll year.
                            // For example, if pryear is N, only rows with payrollyear N-1 are
                            // read.
                            SQLCommand = SQLCommand + " and [payrollyear] = " + Convert.ToString(lastYear - 1);
                        }

                        // The drill-down path always orders by record number.
                        ScrBuf = SQLCommand + " Order By recnum";
                    }

                    // Lists every field the report reads, plus the calculated and where fields.
                    // Rpt_Chk_Scr returns -1 when the check fails, and then nothing is printed.
                    ChkFld = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini,employ.socsec";
                    ChkFld += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                    ChkFld += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";
                    string tmrStr1 = StandardReports.Rpt_Fld_Clc();
                    string tmrStr2 = StandardReports.Rpt_Whr_Fld();
                    ChkFld = ChkFld + tmrStr1 + tmrStr2;

                    if (StandardReports.Rpt_Chk_Scr(ref ChkFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // The header caption is switched to match the gross that Ste_Wge is asked
                        // for: RptCk3 equal to 1 means taxable gross, anything else means total
                        // gross.
                        if (GlobalValues.IsCanadaVersion)
                        {
                            if (GlobalValues.RptCk3 == 0)
                            {
                                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                            }
                            else
                            {
                                GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                            }
                        }

                        // tmrHdr is the working header passed by ref to every layout call. TmpHdr
                        // is a throwaway copy that the loop below consumes.
                        string tmrHdr = GlobalValues.RptHdr;

                        string TmpHdr = GlobalValues.RptHdr;

                        // Each pass adds the numeric value of the third tab-separated field of a
                        // header line to TotSpd, then moves TmpHdr past the line break. For
                        // example, header lines with widths 10 and 20 give TotSpd 30.
                        while (TmpHdr.Length > 0)
                        {
                            TotSpd = (int)(TotSpd + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpHdr, "\t")));
                            RowCnt = TotSpd;
                            MBString.Str_Nxt_Str(2, ref TmpHdr, GlobalValues.CrtLnf);
                        }

                        RowData QueryReceived = new RowData();
                        if (isAPriorYear)
                        {
                            // I need to replace [dbo].[employ] with [dbo_SnapShot].[employ] in ScrBuf for the ReadData_FromSnapShot routine
                            ScrBuf = ScrBuf.Replace(" From employ ", " From [dbo_SnapShot].[employ] ");
                            // The snapshot read receives TmrFld as its field list. The live read
                            // returns the field list through TmrFld instead.
                            QueryReceived = MiddleMan_Extensions.ReadData_FromSnapShot(con, ScrBuf, TmrFld);
                        }
                        else
                        {
                            QueryReceived = MiddleMan_Extensions.ReadData(con, ScrBuf, false, out TmrFld, false, false);
                        }

                        List<string> RowArr = QueryReceived.GetFieldData();

                        RecCnt = RowArr.Count;

                        // Number of fields is the number of commas plus 1. For example, five
                        // fields have four commas and give 5.
                        TotCnt = MBString.Str_Ins_Cnt(TmrFld, ",") + 1;

                        string[] TmrArr = new string[TotCnt + 1];

                        // With no employees, IsRed is set and NoRecordsFoundException goes up
                        // unwrapped through its own catch.
                        if (RecCnt == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        foreach (var RecStr in RowArr)
                        {
                            // Fields 1 to 5 follow the TmrFld order: recnum, lstnme, fstnme,
                            // midini, socsec.
                            TmrArr = MBString.ConvertToStringArray(RecStr);
                            // Lets the UI process pending events, such as a stop request that sets
                            // IsRed, which is checked on the next line.
                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                // Stop without printing the report totals
                                isStopped = true;
                                break;
                            }

                            EmpNum = MBString.Str_Num_Val(TmrArr[1]);
                            // A fresh temporary file for each employee receives the detail lines
                            // that Ste_Wge writes. It is deleted at the end of the loop pass.
                            FilNam = FileUtilities.MBFile.CreateUniqueFileNameInTempfile();
                            int dummyint = 0;
                            decimal dummydec = 0;
                            // The third argument from the end is true only when RptCk3 is 1, the
                            // same flag that picked the gross caption.
                            Ste_Wge(con, EmpNum, WgeFld, WgeWhr, WgeOrd, ref WgeCnt, ref WgeRow, ref WgeCol, LotNum, TmrStr, ref TotStr, MinStr, ref StdStr, RowStr, ref DecGrs, ref DecWge, ref DecStw, ref DecStg, ref DecTax, ref DecAmt, ref DecAlw, MinWgs, MinRnt, ref StdUnt, FilNam, ref FilPrt,
                                 ref DecEic, ref EmrEic, ref EmpPpi, ref EmrPpi, ref EmpCpp, ref EmrCpp,
                                 GlobalValues.RptCk3 == 1 ? true : false, dummyint, ref dummydec, PayrollYear, isAPriorYear);


                            // Only include worker if there is a balance in an element field

                            bool hasAmount = false;

                            // The Canadian test looks at gross, wages, EIC, CPP and PPI amounts.
                            // The US test looks at gross, wages, DecStw, DecStg and DecTax. An
                            // employee with all of these at zero prints nothing and adds nothing
                            // to the totals.
                            if (GlobalValues.IsCanadaVersion)
                            {
                                if ((DecGrs != 0) || (DecWge != 0) || (EmpCpp != 0) || (EmrCpp != 0) ||
                                    (DecEic != 0) || (EmrEic != 0) || (EmpPpi != 0) || (EmrPpi != 0))
                                {
                                    hasAmount = true;
                                }
                            }
                            else if ((DecGrs != 0) || (DecWge != 0) || (DecStw != 0) || (DecStg != 0) || (DecTax != 0))
                            {
                                hasAmount = true;
                            }

                            if (hasAmount)
                            {
                                // Employee Heading
                                ReportUtilities.Rpt_Wid_Orp(con, "1,2", RptLns, GlobalValues.RptHdr, ref tmrHdr, ref RowCnt);
                                // Slots 1 to 3 match the heading fields employ.recnum,
                                // payrec*empnme and employ.socsec.
                                InpArr[1] = EmpNum.ToString();

                                // Formatted as "Last, First M".
                                InpArr[2] = TmrArr[2].Trim() + ", " + TmrArr[3].Trim() + " " + TmrArr[4].Trim();

                                // A number of 3 characters or fewer prints blank. When RptCk2 is
                                // 1, Canada keeps the last 3 digits ("123456789" becomes
                                // "XXX-XXX-789") and the US keeps the last 4 ("XXX-XX-6789").
                                if (TmrArr[5].Length > 3)
                                {
                                    if (GlobalValues.RptCk2 == 1)
                                    {
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            InpArr[3] = "XXX-XXX-" + TmrArr[5].Substring(TmrArr[5].Length - 3);
                                        }
                                        else
                                        {
                                            InpArr[3] = "XXX-XX-" + TmrArr[5].Substring(TmrArr[5].Length - 4);
                                        }
                                    }
                                    else
                                    {
                                        InpArr[3] = TmrArr[5];
                                    }
                                }
                                else
                                {
                                    InpArr[3] = "";
                                }

                                ReportUtilities.Rpt_Usg_Str(con, "employ.recnum,payrec*empnme,employ.socsec", RptLns[1], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.R2);
                                // The rendered heading row is turned into detail rows with FldSpd
                                // as the running field position, and CodedReportMiracleWorker then
                                // outputs them.
                                DtlStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, tmrHdr, ref FldSpd);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtlStr, mController, ref FldSpd);

                                // Each line of the temporary file is one check. The employee query
                                // text in ScrBuf is no longer needed, so the buffer is reused for
                                // these lines.
                                using (GenReader sr = new GenReader(FilNam))
                                {
                                    while ((ScrBuf = sr.ReadLine()) != null)
                                    {
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            // A Canadian line is split into 11 tab fields. Quebec
                                            // prints all 11, while other provinces print only the
                                            // first 7 named fields.
                                            for (int n = 1; n <= 11; n++)
                                            {
                                                InpArr[n] = MBString.Str_Nxt_Str(1, ref ScrBuf, "\t");
                                            }

                                            if (isQuebec)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(con, "payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit,payrec*empcpp,payrec*emrcpp,payrec*empppi,payrec*emrppi", RptLns[2], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr);
                                            }
                                            else
                                            {
                                                ReportUtilities.Rpt_Usg_Str(con, "payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[2], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr);
                                            }
                                        }
                                        else
                                        {
                                            // A US line carries 8 tab fields, matching the 8 names
                                            // in its field list.
                                            for (int n = 1; n <= 8; n++)
                                            {
                                                InpArr[n] = MBString.Str_Nxt_Str(1, ref ScrBuf, "\t");
                                            }

                                            ReportUtilities.Rpt_Usg_Str(con, "payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[2], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr);
                                        }

                                        DtlStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, tmrHdr, ref FldSpd);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], DtlStr, mController, ref FldSpd);
                                    }
                                }

                                // Employee subtotal block: RptLns[3] prints with an empty field
                                // list as a caption, and RptLns[4] prints the values as an R8 row.
                                ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref tmrHdr, ref RowCnt);
                                ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr);

                                // Slots 1 and 2 are always gross and wages. The remaining slots
                                // depend on the build and, in Canada, on the Quebec layout.
                                InpArr[1] = MBString.Str_Fmt_Num(DecGrs, 0);
                                InpArr[2] = MBString.Str_Fmt_Num(DecWge, 0);

                                if (GlobalValues.IsCanadaVersion)
                                {
                                    if (isQuebec)
                                    {
                                        // Slot order must follow the field list: EIC pair, then
                                        // CPP pair, then PPI pair.
                                        InpArr[3] = MBString.Str_Fmt_Num(DecEic, 0);
                                        InpArr[4] = MBString.Str_Fmt_Num(EmrEic, 0);
                                        InpArr[5] = MBString.Str_Fmt_Num(EmpCpp, 0);
                                        InpArr[6] = MBString.Str_Fmt_Num(EmrCpp, 0);
                                        InpArr[7] = MBString.Str_Fmt_Num(EmpPpi, 0);
                                        InpArr[8] = MBString.Str_Fmt_Num(EmrPpi, 0);
                                        ReportUtilities.Rpt_Usg_Str(con, "payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit,payrec*empcpp,payrec*emrcpp,payrec*empppi,payrec*emrppi", RptLns[4], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.R8);
                                    }
                                    else
                                    {
                                        InpArr[3] = MBString.Str_Fmt_Num(DecEic, 0);
                                        InpArr[4] = MBString.Str_Fmt_Num(EmrEic, 0);
                                        ReportUtilities.Rpt_Usg_Str(con, "payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[4], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.R8);
                                    }
                                }
                                else
                                {
                                    // The US amounts DecStw, DecStg and DecTax fill the empsui,
                                    // emrsui and empsdi columns.
                                    InpArr[3] = MBString.Str_Fmt_Num(DecStw, 0);
                                    InpArr[4] = MBString.Str_Fmt_Num(DecStg, 0);
                                    InpArr[5] = MBString.Str_Fmt_Num(DecTax, 0);
                                    ReportUtilities.Rpt_Usg_Str(con, "payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[4], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.R8);
                                }

                                // Totals grow only for employees who were printed. The Canadian
                                // and US amounts are summed in both builds, but each build prints
                                // only its own set.
                                RptLcs += DecGrs;
                                RptStd += DecWge;
                                RptSti += DecStw;
                                RptQpp += DecStg;
                                RptRpp += DecTax;
                                RptEic += DecEic;
                                RptEmrEic += EmrEic;
                                RptEmpPpi += EmpPpi;
                                RptEmrPpi += EmrPpi;
                                RptEmpCpp += EmpCpp;
                                RptEmrCpp += EmrCpp;
                            }

                            // Replaces TmrArr with a blank array of the same size before the next
                            // row.
                            TmrArr = new string[TmrArr.GetUpperBound(0) + 1];
                            // The temporary file is deleted for every employee, whether printed or
                            // not.
                            FileUtilities.MBFile.Fil_Kil_Fle(FilNam);
                        }

                        // Report totals are skipped when the user stopped the loop. They use the
                        // same slot layout as the subtotal rows, printed as an R9 row.
                        if (!isStopped)
                        {
                            ReportUtilities.Rpt_Wid_Orp(con, "5,6", RptLns, GlobalValues.RptHdr, ref tmrHdr, ref RowCnt);
                            ReportUtilities.Rpt_Usg_Str(con, "", RptLns[5], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr);
                            InpArr[1] = MBString.Str_Fmt_Num(RptLcs, 0);
                            InpArr[2] = MBString.Str_Fmt_Num(RptStd, 0);

                            if (GlobalValues.IsCanadaVersion)
                            {
                                if (isQuebec)
                                {
                                    InpArr[3] = MBString.Str_Fmt_Num(RptEic, 0);
                                    InpArr[4] = MBString.Str_Fmt_Num(RptEmrEic, 0);
                                    InpArr[5] = MBString.Str_Fmt_Num(RptEmpCpp, 0);
                                    InpArr[6] = MBString.Str_Fmt_Num(RptEmrCpp, 0);
                                    InpArr[7] = MBString.Str_Fmt_Num(RptEmpPpi, 0);
                                    InpArr[8] = MBString.Str_Fmt_Num(RptEmrPpi, 0);
                                    ReportUtilities.Rpt_Usg_Str(con, "payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit,payrec*empcpp,payrec*emrcpp,payrec*empppi,payrec*emrppi", RptLns[6], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.R9);
                                }
                                else
                                {
                                    InpArr[3] = MBString.Str_Fmt_Num(RptEic, 0);
                                    InpArr[4] = MBString.Str_Fmt_Num(RptEmrEic, 0);
                                    ReportUtilities.Rpt_Usg_Str(con, "payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[6], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.R9);
                                }
                            }
                            else
                            {
                                InpArr[3] = MBString.Str_Fmt_Num(RptSti, 0);
                                InpArr[4] = MBString.Str_Fmt_Num(RptQpp, 0);
                                InpArr[5] = MBString.Str_Fmt_Num(RptRpp, 0);
                                ReportUtilities.Rpt_Usg_Str(con, "payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[6], InpArr, ref tmrHdr, ref RowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.R9);
                            }

                            // Finishes the report output using the working header.
                            ReportUtilities.Rpt_End_Rpt(con, ref tmrHdr);
                        }
                    }

                }
            }
            catch (CustomErrorException err)
            {
                // Custom errors are logged and thrown on as they are.
                Sage.Diagnostics.Log.Exception(err, "", "");
                throw err;
            }
            catch (NoRecordsFoundException ere)
            {
                Sage.Diagnostics.Log.Exception(ere, "", "");
                throw ere;
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
                // Any other failure is logged and wrapped in a CustomErrorException whose message
                // names this report and includes the original message.
                var ex = new CustomErrorException("Error in Rpt05010431. " + e.Message);
                throw ex;
            }
            finally
            {
                // Puts back the DataField slots that the selection-screen path overwrote, on
                // success and on failure alike.
                if (isFieldsSaved)
                {
                    ReportObjects.DataField1[1] = tmrFLn;
                    ReportObjects.DataField2[1] = tmrFLr;
                }

                // The caller's RepSel is restored on every exit, including from the drill-down
                // path.
                GlobalValues.RepSel = sRepSel;
            }
        }


        #endregion Custom Methods Section
    } // class PayrollReports
} // ZalriRix.Reporting namespace
