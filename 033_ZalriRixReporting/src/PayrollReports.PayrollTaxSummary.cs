/*
 * Builds a payroll tax summary report, one block per employee. It first extends the shared report
 * query (GlobalValues.RptSql) with status and pay-type filters, an optional province filter and a
 * sort order, then reads the payroll records and walks them in runs of rows that share an employee
 * key. For each check in a run it reads the check's deduction lines from tmcddd, looks up each
 * line's calculation type, tax type and province in payded, and adds the amount into per-check and
 * per-employee buckets. Per-check lines, employee totals and grand totals are then rendered
 * through ReportUtilities in either a Canadian column layout or the other layout.
 * GlobalValues.RepSel is changed under drill-down and is put back only when the report runs to the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.BusinessLogic;
using NorveTor.DateUtilities;
using NorveTor.FileUtilities;
using NorveTor.NumberUtilities;
using NorveTor.PathUtilities;
using NorveTor.SQL;
using NorveTor.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.SQL;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Static and shared by every call; it is overwritten at the start of each run and is the
        /// controller passed to CodedReportMiracleWorker after each rendered line.
        /// </summary>
        public static Controller mController;

        /// <summary>
        /// RptLns holds the report line templates, used at indexes 1 to 8: 1 is the employee
        /// header, 2 the check line, 3 and 4 the employee totals, 5 and 6 the grand totals, and 7
        /// and 8 trailing lines. isQuebec chooses between the Quebec and non-Quebec variants of the
        /// Canadian report and also changes which tax types feed the CPP and EI buckets.
        /// </summary>
        public static void Rpt05010331(string[] RptLns, Controller Controller, bool isQuebec)
        {
            string[] ChkFld = new string[3];
            string[] RepFld = new string[12];
            string sSQLFld = string.Empty;
            string sScrFld = string.Empty;
            string sWhrFld = string.Empty;
            string sHdr = string.Empty;
            string sGet = string.Empty;
            int nLineCnt = 0;
            string sKeyStr = string.Empty;
            string sSQL = string.Empty;
            int nRecsFound = 0;
            string[] Rows;
            string sKeyFds = string.Empty;
            int nKeyCnt = 0;
            int nKey = 0;
            decimal nCurKey = Decimal.Zero;
            decimal nTmpKey = Decimal.Zero;
            string sEmpNam = string.Empty;
            string sTmpSoc = string.Empty;
            decimal nTaxGrs = Decimal.Zero;
            decimal nFICADed = Decimal.Zero;
            decimal nMedDed = Decimal.Zero;
            decimal nFITDed = Decimal.Zero;
            decimal nFUTADed = Decimal.Zero;
            decimal nChkFICA = Decimal.Zero;
            decimal nChkMed = Decimal.Zero;
            decimal nChkFIT = Decimal.Zero;
            decimal nChkFUTA = Decimal.Zero;
            decimal nTmpChk = Decimal.Zero;
            decimal nChkTax = Decimal.Zero;
            string sChkTyp = string.Empty;
            string sChkStat = string.Empty;
            string sRepFld = string.Empty;
            decimal nDedCal = Decimal.Zero;
            int nClctyp = 0;
            int nTaxTyp = 0;
            decimal nGndTotTaxGrs = Decimal.Zero;
            decimal nGndTotFICA = Decimal.Zero;
            decimal nGndTotMed = Decimal.Zero;
            decimal nGndTotFIT = Decimal.Zero;
            decimal nGndTotFUTA = Decimal.Zero;
            string sBtmRows = string.Empty;
            int nBtmCnt = 0;
            bool bHit = false;
            decimal nChkEmpCPP = Decimal.Zero;
            decimal nChkEmpCPP2 = Decimal.Zero;
            decimal nChkErCPP = Decimal.Zero;
            decimal nChkErCPP2 = Decimal.Zero;
            decimal nChkEmpEI = Decimal.Zero;
            decimal nChkErEI = Decimal.Zero;
            decimal nEmpCPPDed = Decimal.Zero;
            decimal nEmpCPP2Ded = Decimal.Zero;
            decimal nErCPPDed = Decimal.Zero;
            decimal nErCPP2Ded = Decimal.Zero;
            decimal nEmpEIDed = Decimal.Zero;
            decimal nErEIDed = Decimal.Zero;
            decimal nGndTotEmpCPP = Decimal.Zero;
            decimal nGndTotEmpCPP2 = Decimal.Zero;
            decimal nGndTotErCPP = Decimal.Zero;
            decimal nGndTotErCPP2 = Decimal.Zero;
            decimal nGndTotEmpEI = Decimal.Zero;
            decimal nGndTotErEI = Decimal.Zero;
            bool bTaxTpg = false;
            bool bJob = false;
            // Set before any rendering so that every CodedReportMiracleWorker call in this run
            // gets this caller's controller.
            mController = Controller;
            // Keeps the caller's selection text so it can be put back after the drill-down branch
            // rewrites GlobalValues.RepSel.
            string RepSel = GlobalValues.RepSel;

            try
            {
                // The connection is disposed when the block ends, whether it ends by return or by
                // exception. All lookups below, including the per-deduction GetField calls, share
                // it.
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // The base query comes from the report screen. Clauses are appended to it as
                    // plain text, so the order of the appends below must stay Where/And, then the
                    // province filter, then Order By.
                    string sSQLWhr = GlobalValues.RptSql;

                    // Check to see if either employee or check/pay period is DrillDown in effect to exclude sorts
                    if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                    {
                        // The test is case-insensitive because of ToUpper. A base query such as
                        // "... where payrec.empnum = 5" gets " And payrec.status ..." appended,
                        // and a query with no WHERE gets a new " Where ..." clause.
                        if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                        {
                            sSQLWhr += " And payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                        }
                        else
                        {
                            sSQLWhr += " Where payrec.status Between 2 And 3 And payrec.paytyp <> 5";
                        }

                        // Applies only to the Canadian build. A Quebec run keeps only rows whose
                        // upper-cased taxste equals the literal 'QC ', and a non-Quebec run keeps
                        // every other row, so the two runs split the records between them.
                        if (GlobalValues.IsCanadaVersion)
                        {
                            if (isQuebec)
                            {
                                sSQLWhr += " And Ucase$(payrec.taxste) = 'QC '";
                            }
                            else
                            {
                                sSQLWhr += " And Ucase$(payrec.taxste) <> 'QC '";
                            }
                        }

                        // Both sort orders end with payrec.empnum, payrec.recnum, so all rows for
                        // one employee arrive next to each other. The grouping loop below depends
                        // on this. Two employees with the same name still form separate runs
                        // because empnum follows the name columns.
                        if (GlobalValues.RptCk1 == 1)
                        {
                            // Sort by Employee Last Name, First Name
                            sSQLWhr += " Order By employ.lstnme, employ.fstnme, payrec.empnum, payrec.recnum";
                        }
                        else
                        {
                            // Sort by employee number
                            sSQLWhr += " Order By payrec.empnum, payrec.recnum";
                        }
                    }
                    else
                    {
                        // Add the status clause and the order by clause since DrillDown is in effect
                        sSQLWhr += " And payrec.status Between 2 And 3 And payrec.paytyp <> 5 Order By payrec.recnum";
                        // Under drill-down the query is ordered by payrec.recnum alone, so the
                        // grouping loop merges one employee's records only where they are adjacent
                        // in that order. The selection text is relabelled here and restored from
                        // RepSel once the report finishes.
                        GlobalValues.RepSel = GlobalValues.RepSel.Replace("Ucase$(payrec.taxste)", "Province");
                    }

                    // The field list is then extended with the screen calculation fields and the
                    // where fields before it is checked.
                    sSQLFld = GlobalValues.AllFld;

                    // Add in additional fields needed
                    sSQLFld = ",tmcddd.clcnum,tmcddd.amount,payded.clctyp,payded.taxtyp,payded.fedtax";
                    sScrFld = StandardReports.Rpt_Fld_Clc();
                    sWhrFld = StandardReports.Rpt_Whr_Fld();
                    sSQLFld += sScrFld + sWhrFld;

                    // A return value of -1 turns the stop light red and ends the run before any
                    // query is read or any line is rendered.
                    if (StandardReports.Rpt_Chk_Scr(ref sSQLFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The gross column label is matched to how gross is computed below. With
                    // RptCk2 set to 0, Canadian calculation-type 1 deductions are not subtracted,
                    // so the header reads "Total Gross". With RptCk2 set to 1 they are subtracted,
                    // so it reads "Taxable Gross".
                    if (GlobalValues.IsCanadaVersion)
                    {
                        if (GlobalValues.RptCk2 == 0)
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                        }
                        else
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                        }
                    }

                    // Set up the Header Replacement Strings
                    sHdr = GlobalValues.RptHdr;
                    // sGet is a throwaway copy that the parsing calls consume by ref. sHdr keeps
                    // the full header for the rendering calls.
                    sGet = GlobalValues.RptHdr;
                    sKeyFds = GlobalValues.RptHdr;
                    // Each pass takes a tab-separated value from sGet and adds its numeric value
                    // to nLineCnt, then takes up to the next CrtLnf. nLineCnt therefore ends as
                    // the sum over every header line. The loop ends only because each pass
                    // shortens sGet.
                    while (sGet.Length > 0)
                    {
                        nLineCnt = (int)(nLineCnt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref sGet, "\t")));
                        nKey = nLineCnt;
                        sKeyStr = StringUtilities.MBString.Str_Nxt_Str(2, ref sGet, GlobalValues.CrtLnf);
                    }

                    // sSQL comes back as the text actually run. Each entry in recordSet is one row
                    // that is split into fields later.
                    RowData result = conn.ReadData(sSQLWhr, false, out sSQL);
                    List<string> recordSet = result.GetFieldData();
                    nRecsFound = recordSet.Count;
                    // Counting commas gives one less than the number of items, hence the + 1. For
                    // example, "a,b,c" has 2 commas, giving 3 keys.
                    nKeyCnt = StringUtilities.MBString.Str_Ins_Cnt(sSQL, ",") + 1; // Add 1 because this function doesn't count the last key
                    Rows = new string[nKeyCnt + 1];

                    // The thrown exception is logged and rethrown unchanged by the matching catch
                    // below, so the caller sees NoRecordsFoundException and not the generic
                    // wrapper.
                    if (nRecsFound == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // index is shared by the outer do-while and the inner while. Only the inner
                    // loop advances it, and the outer loop ends when it reaches nRecsFound.
                    int index = 0;
                    do
                    {
                        // Field positions used below are: 1 the employee key, 2 the social number,
                        // 3 the check record number, 4 and 5 the check type and status, 6 the
                        // check's base amount, 7 to 9 the name parts, and 10 the flag read into
                        // bJob.
                        Rows = StringUtilities.MBString.ConvertToStringArray(recordSet[index]);

                        // Lets the form process pending messages so that anything setting
                        // PrintingStopLight to red during a long run is noticed here. Returning
                        // here skips Rpt_End_Rpt and the RepSel restore.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Both keys start equal, so the inner loop always runs at least once. It
                        // keeps running while each following row carries this same employee key.
                        nTmpKey = StringUtilities.MBString.Str_Num_Val(Rows[1]);
                        nCurKey = nTmpKey;
                        // Built as field 8 trimmed, a comma, field 7 trimmed, a space, and field 9
                        // as it stands.
                        sEmpNam = Rows[8].Trim() + ", " + Rows[7].Trim() + " " + Rows[9];
                        sTmpSoc = Rows[2];

                        // Format the SSN/SIN
                        if (sTmpSoc.Length > 3)
                        {
                            // Only the last digits are kept. A Canadian value "123456789" becomes
                            // "XXX-XXX-789", and otherwise "123456789" becomes "XXX-XX-6789".
                            // Values of three characters or fewer are shown unmasked.
                            if (GlobalValues.IsCanadaVersion)
                            {
                                sTmpSoc = "XXX-XXX-" + sTmpSoc.Substring(sTmpSoc.Length - 3);
                            }
                            else
                            {
                                sTmpSoc = "XXX-XX-" + sTmpSoc.Substring(sTmpSoc.Length - 4);
                            }
                        }

                        // Initialize Variables
                        nTaxGrs = Decimal.Zero;
                        // Per-employee buckets are cleared here, once per run of rows. Per-check
                        // buckets are cleared inside the inner loop.
                        nFICADed = Decimal.Zero;
                        nMedDed = Decimal.Zero;
                        nFITDed = Decimal.Zero;
                        nFUTADed = Decimal.Zero;
                        nEmpCPPDed = Decimal.Zero;
                        nEmpCPP2Ded = Decimal.Zero;
                        nErCPPDed = Decimal.Zero;
                        nErCPP2Ded = Decimal.Zero;
                        nEmpEIDed = Decimal.Zero;
                        nErEIDed = Decimal.Zero;

                        // Initialize the Employee Header Line
                        RepFld[1] = nTmpKey.ToString();
                        // Slots 1 to 3 line up, by position, with the three field names passed for
                        // the header line.
                        RepFld[2] = sEmpNam;
                        RepFld[3] = sTmpSoc;

                        // Replace the Line Item
                        ReportUtilities.Rpt_Wid_Orp(conn, "1,2", RptLns, GlobalValues.RptHdr, ref sHdr, ref nLineCnt);

                        // Replace values for Current Key
                        ReportUtilities.Rpt_Usg_Str(conn, "employ.recnum,payrec*empnme,employ.socsec", RptLns[1], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                        // The same GetBottomDetailRows and CodedReportMiracleWorker pair follows
                        // every check line, and it always uses the same RptLns entry that was just
                        // rendered.
                        sBtmRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, sHdr, ref nBtmCnt);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], sBtmRows, mController, ref nBtmCnt, string.Empty, string.Empty, string.Empty, string.Empty, false);

                        bJob = false;
                        // Read from the employee's first row only, and kept for all of that
                        // employee's checks.
                        if (StringUtilities.MBString.Str_Num_Val(Rows[10]) == Decimal.One) { bJob = true; }
                        // Reset once per employee, not per check. Once one check sets it, every
                        // later check for that employee also prints "*" in the non-Canadian
                        // layout, and so does the employee total.
                        bTaxTpg = false;
                        // Each pass handles one check row, then moves index forward and loads the
                        // next row's key to decide whether the same employee continues.
                        while (nCurKey == nTmpKey)
                        {
                            // Cleared for each check so the detail line shows only that check's
                            // deductions. The employee buckets keep accumulating across checks.
                            nChkFICA = Decimal.Zero;
                            nChkMed = Decimal.Zero;
                            nChkFIT = Decimal.Zero;
                            nChkFUTA = Decimal.Zero;
                            nChkEmpCPP = Decimal.Zero;
                            nChkEmpCPP2 = Decimal.Zero;
                            nChkErCPP = Decimal.Zero;
                            nChkErCPP2 = Decimal.Zero;
                            nChkEmpEI = Decimal.Zero;
                            nChkErEI = Decimal.Zero;

                            // nTaxGrs adds this check's base amount to the employee total, while
                            // nChkTax starts from the same value for the check line alone. Both
                            // are then adjusted by the deduction rules below.
                            nTmpChk = StringUtilities.MBString.Str_Num_Val(Rows[3]);
                            nTaxGrs += StringUtilities.MBString.Str_Num_Val(Rows[6]);
                            nChkTax = StringUtilities.MBString.Str_Num_Val(Rows[6]);
                            sChkTyp = Rows[4];
                            sChkStat = Rows[5];
                            sRepFld = "tmcddd.clcnum,tmcddd.amount";
                            sSQL = "Select " + sRepFld + " from tmcddd Where recnum = " + nTmpChk.ToString();

                            bool pNullable = true;
                            // A check with no tmcddd rows skips the foreach, so its line shows the
                            // base amount with every tax column at zero.
                            RowData chkResult = conn.ReadData(sSQL, false, pNullable);
                            List<string> recordSet2 = chkResult.GetFieldData();
                            foreach (string record in recordSet2)
                            {
                                // ChkFld[1] is the payded record number used for every GetField
                                // lookup, and ChkFld[2] is the amount that is added or subtracted.
                                ChkFld = StringUtilities.MBString.ConvertToStringArray(record);
                                nDedCal = StringUtilities.MBString.Str_Num_Val(ChkFld[1]);
                                // The calculation type decides whether the amount changes gross.
                                // Values other than 1 to 4 leave gross untouched.
                                nClctyp = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(conn, "payded", "clctyp", nDedCal.ToString(), "recnum"));
                                switch (nClctyp)
                                {
                                    case 1:
                                        // Example: base 1000 and a type-1 line of 50 whose fedtax
                                        // is 0 gives 950. In Canada this happens only when RptCk2
                                        // is 1, which matches the "Taxable Gross" header.
                                        if ((!GlobalValues.IsCanadaVersion || GlobalValues.RptCk2 == 1)
                                                    && StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(conn, "payded", "fedtax", nDedCal.ToString(), "recnum")) == Decimal.Zero)
                                        {
                                            nTaxGrs -= StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkTax -= StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 2:
                                    case 3:
                                    case 4:
                                        // Types 2 to 4 with a non-zero fedtax add to gross
                                        // instead. For example, 1000 with a 25 line gives 1025.
                                        // With fedtax 0 the line leaves gross unchanged.
                                        if (StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(conn, "payded", "fedtax", nDedCal.ToString(), "recnum")) != Decimal.Zero)
                                        {
                                            nChkTax += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nTaxGrs += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                }

                                // Both fields come back as one tab-separated string. The two
                                // Str_Nxt_Stx calls take off the tax type first and then the
                                // province, so their order matters.
                                string sTmpfld = MiddleMan.GetField(conn, "payded", "taxtyp,taxste", nDedCal.ToString(), "recnum");
                                nTaxTyp = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref sTmpfld, "\t"));
                                string sPrv = StringUtilities.MBString.Str_Nxt_Stx(ref sTmpfld, "\t");
                                // Only the tax types listed below are summed. Any other type adds
                                // nothing to the tax columns, although it may already have changed
                                // gross above.
                                switch (nTaxTyp)
                                {
                                    case 1:
                                        nFICADed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        nChkFICA += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        // Type 1 always goes to the FICA bucket, which is used by
                                        // the non-Canadian layout. It is also counted as employee
                                        // CPP except in a Quebec run, where types 8 and 9 supply
                                        // the CPP columns instead.
                                        if (!isQuebec)
                                        {
                                            nEmpCPPDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkEmpCPP += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 3:
                                        // When RptCk2 is 1 and the employee's bJob flag is set,
                                        // the amount is left out of every total. A positive amount
                                        // only raises bTaxTpg, which prints "*" in the
                                        // non-Canadian layout. A zero or negative amount leaves no
                                        // trace.
                                        if ((GlobalValues.RptCk2 == 1) && (bJob))
                                        {
                                            if (StringUtilities.MBString.Str_Num_Val(ChkFld[2]) > Decimal.Zero)
                                            {
                                                bTaxTpg = true;
                                            }
                                        }
                                        else
                                        {
                                            nFICADed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkFICA += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            if (!isQuebec)
                                            {
                                                nErCPPDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                                nChkErCPP += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            }
                                        }

                                        break;
                                    case 2:
                                        // In Canada the EI amount counts when payded has an empty
                                        // province, or in a Quebec run when the province is QC,
                                        // compared case-insensitively. Lines for any other
                                        // province are dropped. Outside Canada the type goes to
                                        // the Med bucket instead.
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            if (sPrv.Length == 0)
                                            {
                                                nEmpEIDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                                nChkEmpEI += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            }
                                            else if (isQuebec && sPrv.ToUpper() == "QC")
                                            {
                                                nEmpEIDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                                nChkEmpEI += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            }
                                        }
                                        else
                                        {
                                            nMedDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkMed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 4:
                                        // Med is summed in every build. The Canadian employer EI
                                        // bucket follows the same province rule as type 2.
                                        nMedDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        nChkMed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        if (GlobalValues.IsCanadaVersion)
                                        {
                                            if (sPrv.Length == 0)
                                            {
                                                nErEIDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                                nChkErEI += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            }
                                            else if (isQuebec && sPrv.ToUpper() == "QC")
                                            {
                                                nErEIDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                                nChkErEI += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            }
                                        }

                                        break;
                                    case 5:
                                        // Types 5 and 6 are summed in every build, with no
                                        // province or report-option condition.
                                        nFITDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        nChkFIT += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        break;
                                    case 6:
                                        nFUTADed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        nChkFUTA += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        break;
                                    case 8:
                                        // Types 8 and 9 fill the employee and employer CPP buckets
                                        // only in a Quebec run, which matches types 1 and 3
                                        // skipping CPP when isQuebec is true.
                                        if (isQuebec)
                                        {
                                            nEmpCPPDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkEmpCPP += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 9:
                                        if (isQuebec)
                                        {
                                            nErCPPDed += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkErCPP += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 20:
                                        // Types 20 and 21 feed CPP2 only in a non-Quebec Canadian
                                        // run, and types 22 and 23 feed the same buckets only in a
                                        // Quebec run, so neither run double-counts.
                                        if (GlobalValues.IsCanadaVersion && !isQuebec)
                                        {
                                            nEmpCPP2Ded += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkEmpCPP2 += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 21:
                                        if (GlobalValues.IsCanadaVersion && !isQuebec)
                                        {
                                            nErCPP2Ded += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkErCPP2 += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 22:
                                        if (isQuebec)
                                        {
                                            nEmpCPP2Ded += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkEmpCPP2 += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                    case 23:
                                        if (isQuebec)
                                        {
                                            nErCPP2Ded += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                            nChkErCPP2 += StringUtilities.MBString.Str_Num_Val(ChkFld[2]);
                                        }

                                        break;
                                }
                            }

                            // Slots 1 to 4 are shared by both layouts. The field-name list passed
                            // with each line maps to RepFld by position, so the count and order of
                            // names must match the slots filled.
                            RepFld[1] = nTmpChk.ToString();
                            RepFld[2] = sChkTyp;
                            RepFld[3] = sChkStat;
                            RepFld[4] = StringUtilities.MBString.Str_Fmt_Num(nChkTax);

                            if (GlobalValues.IsCanadaVersion)
                            {
                                // Eleven slots for the Canadian check line, in the same order as
                                // the eleven names in its field list.
                                RepFld[5] = StringUtilities.MBString.Str_Fmt_Num(nChkEmpCPP);
                                RepFld[6] = StringUtilities.MBString.Str_Fmt_Num(nChkEmpCPP2);
                                RepFld[7] = StringUtilities.MBString.Str_Fmt_Num(nChkErCPP);
                                RepFld[8] = StringUtilities.MBString.Str_Fmt_Num(nChkErCPP2);
                                RepFld[9] = StringUtilities.MBString.Str_Fmt_Num(nChkEmpEI);
                                RepFld[10] = StringUtilities.MBString.Str_Fmt_Num(nChkErEI);
                                RepFld[11] = StringUtilities.MBString.Str_Fmt_Num(nChkFIT);
                                
                                ReportUtilities.Rpt_Usg_Str(conn, "payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*empcpp,payrec*emscpp,payrec*emrcpp,payrec*erscpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[2], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                            }
                            else
                            {
                                RepFld[5] = StringUtilities.MBString.Str_Fmt_Num(nChkFICA);
                                // bHit stays set for the rest of the run, and it later adds the
                                // "*" and the two extra trailing lines to the grand total.
                                if (bTaxTpg) {RepFld[6] = "*"; bHit = true;} else RepFld[6] = string.Empty;
                                RepFld[7] = StringUtilities.MBString.Str_Fmt_Num(nChkMed);
                                RepFld[8] = StringUtilities.MBString.Str_Fmt_Num(nChkFIT);
                                RepFld[9] = StringUtilities.MBString.Str_Fmt_Num(nChkFUTA);

                                // The "*ef" entry in the list is the column that carries slot 6,
                                // which is either "*" or empty.
                                ReportUtilities.Rpt_Usg_Str(conn, "payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[2], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                            }

                            sBtmRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, sHdr, ref nBtmCnt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], sBtmRows, mController, ref nBtmCnt, string.Empty, string.Empty, string.Empty, string.Empty, false);

                            // Clear out the Rows Array and start again with current index
                            Rows = new string[Rows.GetUpperBound(0) + 1];
                            // When the last row has been used, nCurKey is set to -1 to end the
                            // inner loop. The outer loop then stops because index equals
                            // nRecsFound.
                            index = index + 1;
                            if (index == recordSet.Count)
                            {
                                nCurKey = -1;
                            }
                            else
                            {
                                // The next row is loaded only to read its key. If the key differs,
                                // the outer loop converts the same row again at its top as the
                                // next employee's first row.
                                Rows = StringUtilities.MBString.ConvertToStringArray(recordSet[index]);
                                nCurKey = StringUtilities.MBString.Str_Num_Val(Rows[1]);
                            }
                        }

                        // Employee totals reuse RepFld, overwriting the check-line values. The
                        // Canadian layout fills slots 1 to 8 and the other layout fills 1 to 6.
                        RepFld[1] = StringUtilities.MBString.Str_Fmt_Num(nTaxGrs);

                        if (GlobalValues.IsCanadaVersion)
                        {
                            RepFld[2] = StringUtilities.MBString.Str_Fmt_Num(nEmpCPPDed);
                            RepFld[3] = StringUtilities.MBString.Str_Fmt_Num(nEmpCPP2Ded);
                            RepFld[4] = StringUtilities.MBString.Str_Fmt_Num(nErCPPDed);
                            RepFld[5] = StringUtilities.MBString.Str_Fmt_Num(nErCPP2Ded);
                            RepFld[6] = StringUtilities.MBString.Str_Fmt_Num(nEmpEIDed);
                            RepFld[7] = StringUtilities.MBString.Str_Fmt_Num(nErEIDed);
                            RepFld[8] = StringUtilities.MBString.Str_Fmt_Num(nFITDed);

                            ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, GlobalValues.RptHdr, ref sHdr, ref nLineCnt);
                            ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[3], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(conn, "payrec*taxgrs,payrec*empcpp,payrec*emscpp,payrec*emrcpp,payrec*erscpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[4], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr, PageObject.eRowType.NewCheckTotal);
                        }
                        else
                        {
                            RepFld[2] = StringUtilities.MBString.Str_Fmt_Num(nFICADed);
                            // The "*" here shows whether any of this employee's checks set
                            // bTaxTpg, because that flag is reset only per employee.
                            if (bTaxTpg) {RepFld[3] = "*"; bHit = true;} else RepFld[3] = string.Empty;
                            RepFld[4] = StringUtilities.MBString.Str_Fmt_Num(nMedDed);
                            RepFld[5] = StringUtilities.MBString.Str_Fmt_Num(nFITDed);
                            RepFld[6] = StringUtilities.MBString.Str_Fmt_Num(nFUTADed);

                            ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, GlobalValues.RptHdr, ref sHdr, ref nLineCnt);
                            ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[3], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(conn, "payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[4], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr, PageObject.eRowType.NewCheckTotal);
                        }

                        // RptLns[7] is rendered after every employee block in both layouts, with
                        // no field names.
                        ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[7], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);

                        // Every bucket is rolled into the grand totals whichever layout is active,
                        // but only the columns of the active layout are printed.
                        nGndTotTaxGrs += nTaxGrs;
                        nGndTotFICA += nFICADed;
                        nGndTotMed += nMedDed;
                        nGndTotFIT += nFITDed;
                        nGndTotFUTA += nFUTADed;
                        nGndTotEmpCPP += nEmpCPPDed;
                        nGndTotEmpCPP2 += nEmpCPP2Ded;
                        nGndTotErCPP += nErCPPDed;
                        nGndTotErCPP2 += nErCPP2Ded;
                        nGndTotEmpEI += nEmpEIDed;
                        nGndTotErEI += nErEIDed;
                    }
                    while (index < nRecsFound);

                    RepFld[1] = StringUtilities.MBString.Str_Fmt_Num(nGndTotTaxGrs);

                    if (GlobalValues.IsCanadaVersion)
                    {
                        RepFld[2] = StringUtilities.MBString.Str_Fmt_Num(nGndTotEmpCPP);
                        RepFld[3] = StringUtilities.MBString.Str_Fmt_Num(nGndTotEmpCPP2);
                        RepFld[4] = StringUtilities.MBString.Str_Fmt_Num(nGndTotErCPP);
                        RepFld[5] = StringUtilities.MBString.Str_Fmt_Num(nGndTotErCPP2);
                        RepFld[6] = StringUtilities.MBString.Str_Fmt_Num(nGndTotEmpEI);
                        RepFld[7] = StringUtilities.MBString.Str_Fmt_Num(nGndTotErEI);
                        RepFld[8] = StringUtilities.MBString.Str_Fmt_Num(nGndTotFIT);
                        ReportUtilities.Rpt_Wid_Orp(conn, "5,6", RptLns, GlobalValues.RptHdr, ref sHdr, ref nLineCnt);
                        ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[5], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "payrec*taxgrs,payrec*empcpp,payrec*emscpp,payrec*emrcpp,payrec*erscpp,payrec*empeit,payrec*emreit,payrec*fittax", RptLns[6], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                    }
                    else
                    {
                        RepFld[2] = StringUtilities.MBString.Str_Fmt_Num(nGndTotFICA);
                        // bHit is set if any check in the run was flagged, so one flagged check
                        // anywhere marks the grand total.
                        if (bHit)
                        {
                            RepFld[3] = "*";
                        }
                        else
                        {
                            RepFld[3] = string.Empty;
                        }

                        RepFld[4] = StringUtilities.MBString.Str_Fmt_Num(nGndTotMed);
                        RepFld[5] = StringUtilities.MBString.Str_Fmt_Num(nGndTotFIT);
                        RepFld[6] = StringUtilities.MBString.Str_Fmt_Num(nGndTotFUTA);

                        ReportUtilities.Rpt_Wid_Orp(conn, "5,6", RptLns, GlobalValues.RptHdr, ref sHdr, ref nLineCnt);
                        ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[5], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(conn, "payrec*taxgrs,payrec*ficatx,*ef,payrec*medtax,payrec*fittax,payrec*futatx", RptLns[6], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);

                        if (bHit)
                        {
                            ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[7], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(conn, string.Empty, RptLns[8], RepFld, ref sHdr, ref nLineCnt, ref GlobalValues.RptHdr);
                        }
                    }

                    // Ends the report from the accumulated header state. This is reached only when
                    // every row was processed without the stop light turning red.
                    ReportUtilities.Rpt_End_Rpt(conn, ref sHdr);
                    // Puts back the selection text that the drill-down branch may have relabelled.
                    GlobalValues.RepSel = RepSel;
                }
                return;
            }
            catch (CustomErrorException ce)
            {
                // CustomErrorException, including one raised inside a helper, is logged and passed
                // on as it is, so it is never wrapped twice.
                Sage.Diagnostics.Log.Exception(ce);
                throw (ce);
            }
            catch (NoRecordsFoundException er)
            {
                // The empty-result exception raised above is logged and passed on unchanged so the
                // caller can tell it apart from other failures.
                Sage.Diagnostics.Log.Exception(er);
                throw (er);
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                // Any other failure is logged and replaced by a CustomErrorException whose message
                // starts with the method name. Only the original message is carried into it.
                throw (new CustomErrorException("Error in Rpt05010331. " + ex.Message));
            }
        }
    }
}
