/*
 * Builds a Quebec sales-tax report for one fiscal year. For each period in the selected range it
 * totals collected tax from receivable and service invoice lines, reads ledger activity on the
 * province's tax accounts, and totals input tax credits from accrual postings and payable
 * invoices. The tax accounts are read once from ca_tax and turned into parenthesised OR filters
 * that the per-period ledger queries reuse. Every output line goes through
 * ReportUtilities.Rpt_Usg_Str with the shared header text and size passed by ref, so lines appear
 * in call order and the report is closed by Rpt_End_Rpt. Report exceptions are logged and
 * rethrown, and any other exception is logged and wrapped in a CustomErrorException.
 */
using ZalriRix.BusinessObjects.CommonData.InterComp;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Sales and Use Tax Report by Province (RQ)
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        /// <exception cref="ZalriRix.ReportManager.CustomErrorException"></exception>
        public static void Rpt02110032(string[] RptLns, DrillDown.Controller drillDownController)
        {
            // Reused as the select list for every query; its first contents only matter for the
            // screen check done by Rpt_Chk_Scr.
            string sFldAll = string.Empty;
            string sRunFlds = string.Empty;
            string sRunWhr = string.Empty;
            Int32 iTaxPctLen = 0;
            Int32 iStartPeriod = 0;
            Int32 iEndPeriod = 0;
            string sHeaderData = string.Empty;
            string sHeaderWork = string.Empty;
            Int32 iHeaderSize = 0;
            string sSQLFromStatement = null;
            string[] sSQLArray = null;
            // Shared line buffer for Rpt_Usg_Str: slot 1 holds the label and slots 2 to 4 the
            // total, HST and QST columns. Slot 0 is never set here, and slots 2 to 4 keep whatever
            // the previous line wrote, including for heading and blank lines.
            string[] sFiscalMonthArray = new string[12];
            string sPrvAbr = string.Empty;
            string sAccrualPaidPCT = string.Empty;
            string sAccrualPaidQST = string.Empty;
            string sAccrualPaidCOND = string.Empty;
            string sAccountSource = string.Empty;
            // Grand totals, declared outside the period loop so they add up every period in the
            // range.
            Decimal dTotalCollectedTotal = 0;
            Decimal dTotalCollectedHST = 0;
            Decimal dTotalCollectedQST = 0;
            Decimal dTotalITCTotal = 0;
            Decimal dTotalITCHST = 0;
            Decimal dTotalITCQST = 0;
            // Maps period numbers 1 to 12 to the heading label printed at the top of each period.
            var fiscalMonths = new Dictionary<int, string>();
            string whrCritFields = string.Empty;
            // Stored in class-level fields because CodedReportMiracleWorker is later handed
            // mDrillDownController and mDrillReportRPF for the drill-down rows.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02110031.RPF";
            try
            {
                Int32 startFiscalYear = 0;
                Int32 endFiscalYear = 0;
                // The connection is disposed when the using block ends, including on the early
                // returns below.
                using (NorveTor.SQL.Connection CurrentDB = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    sHeaderData = GlobalValues.RptHdr;
                    sHeaderWork = GlobalValues.RptHdr;
                    // Walks a copy of the report header: each pass reads a value with Str_Nxt_Str,
                    // adds its numeric value into iHeaderSize, then cuts sHeaderWork past the next
                    // CrtLnf. The loop ends only once the copy is empty, so each pass must consume
                    // text.
                    while (sHeaderWork.Length > 0)
                    {
                        iHeaderSize = (int)(iHeaderSize + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sHeaderWork, "\t")));
                        MBString.Str_Nxt_Str(2, ref sHeaderWork, GlobalValues.CrtLnf);
                    }
                    // The two period/year selections give the first and last period; only the year
                    // of the first is used by the queries.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out iStartPeriod, out startFiscalYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out iEndPeriod, out endFiscalYear);
                    // A start period of 0 means no period was chosen, so the whole current fiscal
                    // year (periods 1 to 12) is used and written back to the selections so the
                    // printed criteria match.
                    if(iStartPeriod == 0)
                    {
                        startFiscalYear = ReportUtilities.GetCurrentFiscalYear();
                        endFiscalYear = startFiscalYear;
                        iStartPeriod = 1;
                        iEndPeriod = 12;
                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }
                    // Every query filters on startFiscalYear alone, so a range that crosses years
                    // ends the report with no output.
                    if (!StandardReports.IsReportSingleYearSelectionCriteria(startFiscalYear, endFiscalYear))
                    {
                        return;
                    }
                    // Field list used only for Rpt_Chk_Scr; it names every table and column the
                    // report reads.
                    sFldAll = GlobalValues.AllFld;
                    sFldAll = sFldAll + ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                    sFldAll = sFldAll + ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                    sFldAll = sFldAll + ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";
                    sFldAll = sFldAll + ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                    // Calculated fields and where-clause fields from the report definition are
                    // appended so the screen check covers them too.
                    sRunFlds = StandardReports.Rpt_Fld_Clc();
                    whrCritFields = StandardReports.Rpt_Whr_Fld();
                    if (whrCritFields.Length > 0)
                    {
                        sRunWhr = whrCritFields;
                        sFldAll = sFldAll + sRunFlds + sRunWhr;
                    }
                    else
                    {
                        sFldAll = sFldAll + sRunFlds;
                    }
                    // A result of -1 from the screen check sets the stop light to red and ends the
                    // report without output.
                    if (StandardReports.Rpt_Chk_Scr(ref sFldAll) == -1)
                    {
                        PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }
                    //Declare the the months in a period based on the fscyrd(start date of fiscal year) from the lgrset(G/l settings) table
                    var testString = string.Empty;
                    // Reads fscyrd from lgrset to name the months of the fiscal periods.
                    var beginingOfTheMonth = MiddleMan.GetField(CurrentDB, "lgrset", "fscyrd", "", "");

                    if (beginingOfTheMonth.Length > 0)
                    {
                        // Dte_Cst_Prd fills testString from the stored value; an empty result
                        // falls back to plain numeric labels.
                        MBDate.Dte_Cst_Prd(1, ref testString, beginingOfTheMonth);

                        if (testString.Length > 0)
                        {
                            DateTime dtConvert = MBDate.Parse(testString);

                            // Labels start at the converted date's month and AddMonths wraps
                            // across the year end; for a date in April the labels run "1 - April",
                            // "2 - May" up to "12 - March". Month names follow the current
                            // culture.
                            var period = "1 - " + dtConvert.ToString("MMMM");
                            fiscalMonths.Add(1, period);

                            // Adds periods 2 to 12, so the dictionary always ends with exactly 12
                            // entries on this path.
                            for (int i = 1; i < 12; i++)
                            {
                                period = (i + 1).ToString() + " - " + dtConvert.AddMonths(i).ToString("MMMM");
                                fiscalMonths.Add(i + 1, period);
                            }
                        }
                        else
                        {
                            // Fallback labels are just the numbers "1" to "12".
                            for (int i = 1; i <= 12; i++)
                            {
                                fiscalMonths.Add(i, i.ToString());
                            }
                        }
                    }
                    else
                    {
                        // Same numeric fallback when lgrset has no start date at all.
                        for (int i = 1; i <= 12; i++)
                        {
                            fiscalMonths.Add(i, i.ToString());
                        }
                    }

                    // Province-level totals. They are declared outside the period loop and only QC
                    // is processed, so they receive exactly the same additions as the matching
                    // grand totals.
                    decimal collAmt = 0;
                    decimal collHST = 0;
                    decimal collQST = 0;
                    decimal otherPotCollectedAmt = 0;
                    decimal itcAmt = 0;
                    decimal itcHST = 0;
                    decimal itcQST = 0;
                    decimal otherPotentialitcAmt = 0;
                    decimal otherPotentialitcQST = 0;

                    // The province is fixed; sPrvAbr feeds every province filter below and the
                    // first heading line written from RptLns[2].
                    sPrvAbr = "QC";
                    sFiscalMonthArray[1] = sPrvAbr;
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*headin", RptLns[2], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    // Each tax-account filter starts as "(" and is either closed with ")" or
                    // cleared to empty once the ca_tax rows have been read.
                    sAccrualPaidPCT = "(";
                    sAccrualPaidQST = "(";
                    sAccrualPaidCOND = "(";
                    // The three ca_tax columns supply the accounts for the accrual-paid HST,
                    // accrual-paid QST and collected-tax filters, in that order.
                    sFldAll = "gtpdac,qtpdac,gtclac";
                    sSQLFromStatement = "Select " + sFldAll + " from ca_tax Where Upper(prvabr) = '" + sPrvAbr + " '";
                    // ConvertToStringArray output is read from index 1 upwards here, so indexes 1
                    // to 3 follow the order gtpdac, qtpdac, gtclac.
                    sSQLArray = new string[4];

                    //Get the Accrual Accts from the Tax Refs associated to the prvabr
                    RowData dataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, true, false);
                    IEnumerable<string> records = dataRows.GetFieldData();
                    string sAccrualPaidAcctOR = string.Empty;
                    string sAccrualPaidPctOR = string.Empty;
                    string sAccrualPaidQstOR = string.Empty;
                    // These lists stop an account number from being added twice to the same filter
                    // when several ca_tax rows share it.
                    List<decimal> pctAcctList = new List<decimal>();
                    List<decimal> pstAcctList = new List<decimal>();
                    List<decimal> qstAcctList = new List<decimal>();
                    if (records.Count() > 0)
                    {
                        foreach (string record in records)
                        {
                            sSQLArray = MBString.ConvertToStringArray(record);
                            Decimal pctAccountNum = MBString.Str_Num_Val(sSQLArray[1]);
                            Decimal pstAccountNum = MBString.Str_Num_Val(sSQLArray[2]);
                            Decimal qstAccountNum = MBString.Str_Num_Val(sSQLArray[3]);

                            // Only positive account numbers are used. Example: gtpdac values 2100
                            // and 2150 give "(lgtnln.lgract = 2100 Or lgtnln.lgract = 2150". The
                            // separator variable is empty for the first term and " Or "
                            // afterwards. This branch appends the raw text while the next one
                            // appends the parsed number.
                            if (pctAccountNum > 0 && !pctAcctList.Contains(pctAccountNum))
                            {
                                sAccrualPaidPCT = sAccrualPaidPCT + sAccrualPaidPctOR + "lgtnln.lgract = " + sSQLArray[1];
                                sAccrualPaidPctOR = " Or ";
                                pctAcctList.Add(pctAccountNum);
                            }
                            if (pstAccountNum > 0 && !pstAcctList.Contains(pstAccountNum))
                            {
                                // Builds sAccrualPaidQST from the qtpdac column; it drives the QST
                                // credit query and the QST "Other Potential ITC" line.
                                sAccrualPaidQST = sAccrualPaidQST + sAccrualPaidAcctOR + "lgtnln.lgract = " + pstAccountNum.ToString();
                                sAccrualPaidAcctOR = " Or ";
                                pstAcctList.Add(pstAccountNum);
                            }
                            if (qstAccountNum > 0 && !qstAcctList.Contains(qstAccountNum))
                            {
                                // Builds sAccrualPaidCOND from the gtclac column; it drives the
                                // "Other Potential Collected" line.
                                sAccrualPaidCOND = sAccrualPaidCOND + sAccrualPaidQstOR + "lgtnln.lgract = " + sSQLArray[3];
                                sAccrualPaidQstOR = " Or ";
                                qstAcctList.Add(qstAccountNum);
                            }
                        }

                        // A filter that is still just "(" had no accounts and is cleared. Each
                        // later ledger query runs only when its filter is non-empty, so no query
                        // gets an empty "()" condition.
                        if (sAccrualPaidPCT == "(")
                        {
                            sAccrualPaidPCT = string.Empty;
                        }
                        else
                            sAccrualPaidPCT = sAccrualPaidPCT + ")";

                        if (sAccrualPaidQST == "(")
                        {
                            sAccrualPaidQST = string.Empty;
                        }
                        else
                            sAccrualPaidQST = sAccrualPaidQST + ")";
                        if (sAccrualPaidCOND == "(")
                        {
                            sAccrualPaidCOND = string.Empty;
                        }
                        else
                            sAccrualPaidCOND = sAccrualPaidCOND + ")";
                    }
                    else
                    {
                        // With no ca_tax rows for the province, all three filters are empty and
                        // every ledger-based line is skipped.
                        sAccrualPaidPCT = string.Empty;
                        sAccrualPaidQST = string.Empty;
                        sAccrualPaidCOND = string.Empty;
                    }
                    // Runs once per period from the first to the last selected period, inclusive,
                    // all within startFiscalYear.
                    for (Int32 iFiscalCount = iStartPeriod; iFiscalCount <= iEndPeriod; iFiscalCount++)
                    {
                        // Per-period amounts, reset every period; they feed that period's
                        // Collected, ITC and Other Potential lines.
                        Decimal dCollected = 0;
                        Decimal hstCollected = 0;
                        Decimal dPotential = 0;
                        Decimal qstCollected = 0;
                        Decimal dITC = 0;
                        Decimal hstITC = 0;
                        Decimal dPITC = 0;
                        Decimal qstITC = 0;
                        Decimal dPITCQST = 0;
                        string monthLabel = string.Empty;
                        // A period with no label (outside 1 to 12) leaves monthLabel null.
                        fiscalMonths.TryGetValue(iFiscalCount, out monthLabel);
                        sFiscalMonthArray[1] = monthLabel;
                        // Writes the period heading from RptLns[2] with the month label in slot 1.
                        ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*headin", RptLns[2], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                        // Receivable invoice lines: index 1 is bllamt, 2 the invoice recnum, 6 to
                        // 8 gstamt, pstamt and hstamt, and 9 the line's ledger account. Only
                        // invoices with status below 5, a ledger record, this period and year, and
                        // a job in the province are read.
                        sFldAll = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                        sSQLFromStatement = "Select " + sFldAll + " from acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + iFiscalCount.ToString() + " And acrinv.postyr = " + startFiscalYear.ToString();
                        sSQLFromStatement = sSQLFromStatement + " And Upper(actrec.state_) = '" + sPrvAbr + " '";
                        sSQLFromStatement = sSQLFromStatement + " Order By acrinv.jobnum,acrinv.invdte";
                        bool _executeStoredProcedure = false;
                        sSQLArray = new string[10];
                        // _executeStoredProcedure is false, so the statement text is run as a
                        // query; the same flag is reused for every later query in the period.
                        RowData AccQueryDataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                        IEnumerable<string> acrRecords = AccQueryDataRows.GetFieldData();
                        sAccountSource = string.Empty;
                        if (acrRecords.Count() > 0)
                        {
                            int readIndex = 0;
                            // Outer loop per invoice: the inner loop consumes consecutive rows
                            // with the same recnum, and readIndex only moves forward inside it.
                            // Rows are sorted by job and invoice date, so the same recnum
                            // appearing again later starts a new group.
                            while (readIndex < acrRecords.Count())
                            {
                                sSQLArray = MBString.ConvertToStringArray(acrRecords.ElementAt(readIndex));
                                Decimal dInvoiceAlt = MBString.Str_Num_Val(sSQLArray[2]);
                                //For each Invoice
                                Decimal dInvoiceRec = dInvoiceAlt;
                                Decimal dCollecTemp = 0;
                                Decimal hstTemp = 0;
                                Decimal qstTemp = 0;
                                // When the rows run out, dInvoiceAlt is set to -1, which no recnum
                                // matches, so the inner loop ends.
                                while (dInvoiceRec == dInvoiceAlt)
                                {
                                    //For each Inv Line
                                    Decimal dDbtamt = MBString.Str_Num_Val(sSQLArray[1]);
                                    Decimal dInvLineAcc = MBString.Str_Num_Val(sSQLArray[9]);
                                    Decimal dMasterAcct = 0;
                                    // Zero-amount lines are skipped before the account lookup.
                                    // Lines whose ledger account has acttyp 1 are left out of both
                                    // the amount and its taxes.
                                    if (dDbtamt != 0)
                                    {
                                        dMasterAcct = MBString.Str_Num_Val(MiddleMan.GetField(CurrentDB, "lgract", "acttyp", dInvLineAcc.ToString(), "recnum"));
                                        if (dMasterAcct != 1)
                                        {
                                            dCollecTemp = dCollecTemp + dDbtamt;
                                            // HST column = gstamt + hstamt (indexes 6 and 8); QST
                                            // column = pstamt (index 7).
                                            hstTemp = hstTemp + (MBString.Str_Num_Val(sSQLArray[6]) + MBString.Str_Num_Val(sSQLArray[8]));
                                            qstTemp = qstTemp + MBString.Str_Num_Val(sSQLArray[7]);
                                        }
                                    }
                                    readIndex++;
                                    if (readIndex < acrRecords.Count())
                                    {
                                        sSQLArray = MBString.ConvertToStringArray(acrRecords.ElementAt(readIndex));
                                        dInvoiceAlt = MBString.Str_Num_Val(sSQLArray[2]);
                                    }
                                    else
                                        dInvoiceAlt = -1;
                                }
                                // An invoice counts only if its included amounts net to non-zero.
                                // Example: lines of 100 and -100 with tax 5 and -3 net to 0, so
                                // the 2 of tax is dropped as well.
                                if (dCollecTemp != 0)
                                {
                                    // The invoice totals go into three levels at once: this
                                    // period, the province and the grand totals.
                                    dCollected = dCollected + dCollecTemp;
                                    collAmt = collAmt + dCollecTemp;
                                    dTotalCollectedTotal = dTotalCollectedTotal + dCollecTemp;
                                    hstCollected = hstCollected + hstTemp;
                                    collHST = collHST + hstTemp;
                                    dTotalCollectedHST = dTotalCollectedHST + hstTemp;
                                    qstCollected = qstCollected + qstTemp;
                                    collQST = collQST + qstTemp;
                                    dTotalCollectedQST = dTotalCollectedQST + qstTemp;
                                }
                            }
                        }
                        // Same grouping and filtering for service invoices: extprc is the amount,
                        // actnum the ledger account, and the province test is on srvinv.state_.
                        // The additions go into the same Collected totals as the receivable
                        // invoices.
                        sFldAll = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                        sSQLFromStatement = "Select " + sFldAll + " from srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + iFiscalCount.ToString() + " And srvinv.postyr = " + startFiscalYear.ToString();
                        sSQLFromStatement = sSQLFromStatement + " And Upper(srvinv.state_) = '" + sPrvAbr + " '";
                        sSQLFromStatement = sSQLFromStatement + " Order By srvinv.clnnum,srvinv.invdte";
                        sSQLArray = new string[10];
                        RowData SrvQueryDataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                        IEnumerable<string> srvRecords = SrvQueryDataRows.GetFieldData();
                        if (srvRecords.Count() > 0)
                        {
                            int readIndex = 0;
                            while (readIndex < srvRecords.Count())
                            {
                                sSQLArray = MBString.ConvertToStringArray(srvRecords.ElementAt(readIndex));
                                Decimal dInvoiceAlt = MBString.Str_Num_Val(sSQLArray[2]);
                                //For each Invoice
                                Decimal dInvoiceRec = dInvoiceAlt;
                                Decimal dCollecTemp = 0;
                                Decimal hstTemp = 0;
                                Decimal qstTemp = 0;
                                while (dInvoiceRec == dInvoiceAlt)
                                {
                                    //For each Inv Line
                                    Decimal dDbtamt = MBString.Str_Num_Val(sSQLArray[1]);
                                    Decimal dInvLineAcc = MBString.Str_Num_Val(sSQLArray[9]);
                                    Decimal dMasterAcct = 0;
                                    if (dDbtamt != 0)
                                    {
                                        dMasterAcct = MBString.Str_Num_Val(MiddleMan.GetField(CurrentDB, "lgract", "acttyp", dInvLineAcc.ToString(), "recnum"));
                                        if (dMasterAcct != 1)
                                        {
                                            dCollecTemp = dCollecTemp + dDbtamt;
                                            hstTemp = hstTemp + (MBString.Str_Num_Val(sSQLArray[6]) + MBString.Str_Num_Val(sSQLArray[8]));
                                            qstTemp = qstTemp + MBString.Str_Num_Val(sSQLArray[7]);
                                        }
                                    }
                                    readIndex++;
                                    if (readIndex < srvRecords.Count())
                                    {
                                        sSQLArray = MBString.ConvertToStringArray(srvRecords.ElementAt(readIndex));
                                        dInvoiceAlt = MBString.Str_Num_Val(sSQLArray[2]);
                                    }
                                    else
                                        dInvoiceAlt = -1;
                                }
                                if (dCollecTemp != 0)
                                {
                                    dCollected = dCollected + dCollecTemp;
                                    collAmt = collAmt + dCollecTemp;
                                    dTotalCollectedTotal = dTotalCollectedTotal + dCollecTemp;
                                    hstCollected = hstCollected + hstTemp;
                                    collHST = collHST + hstTemp;
                                    dTotalCollectedHST = dTotalCollectedHST + hstTemp;
                                    qstCollected = qstCollected + qstTemp;
                                    collQST = collQST + qstTemp;
                                    dTotalCollectedQST = dTotalCollectedQST + qstTemp;
                                }
                            }
                        }
                        // The period's Collected line, written from RptLns[7] with currency
                        // formatting.
                        sFiscalMonthArray[1] = "Collected";
                        sFiscalMonthArray[2] = MBString.Str_Fmt_Cur(dCollected);
                        sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(hstCollected);
                        sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(qstCollected);
                        ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);

                        // Other Potential Collected: ledger transactions with source 1 to 4 and
                        // status below 3, in this period and year, on the gtclac accounts. Each
                        // row adds debit minus credit (indexes 1 and 5). These amounts never reach
                        // the Collected totals or the balance.
                        if (sAccrualPaidCOND.Length > 0)
                        {
                            sFldAll = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                            sSQLFromStatement = "Select " + sFldAll + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + iFiscalCount.ToString() + " And lgrtrn.status < 3 And " + sAccrualPaidCOND + " And lgrtrn.postyr = " + startFiscalYear.ToString();
                            sSQLFromStatement = sSQLFromStatement + " Order By lgrtrn.trndte";
                            sSQLArray = new string[6];
                            RowData OtherPotentialCollectedDataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                            IEnumerable<string> otherPotCollectedRecords = OtherPotentialCollectedDataRows.GetFieldData();

                            if (otherPotCollectedRecords.Count() > 0)
                            {
                                foreach (string record in otherPotCollectedRecords)
                                {
                                    sSQLArray = MBString.ConvertToStringArray(record);
                                    Decimal dOPAmt = MBString.Str_Num_Val(sSQLArray[1]) - MBString.Str_Num_Val(sSQLArray[5]);
                                    dPotential = dPotential + dOPAmt;
                                    otherPotCollectedAmt = otherPotCollectedAmt + dOPAmt;
                                }
                                // Shown in the HST column with "N/A" elsewhere, and formatted with
                                // Str_Fmt_Num rather than Str_Fmt_Cur. The line is written only
                                // when rows exist.
                                sFiscalMonthArray[1] = "Other Potential Collected";
                                sFiscalMonthArray[2] = "N/A";
                                sFiscalMonthArray[3] = MBString.Str_Fmt_Num(dPotential);
                                sFiscalMonthArray[4] = "N/A";
                                ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                                // GetBottomDetailRows takes the detail rows built so far, and
                                // iTaxPctLen is passed by ref between it and
                                // CodedReportMiracleWorker. The worker gets a drill-down filter on
                                // receivable invoices of this period, year and province, using the
                                // layout name in mDrillReportRPF.
                                sRunFlds = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, sHeaderData, ref iTaxPctLen);
                                sAccountSource = "acrinv.actper = " + iFiscalCount.ToString() + " And acrinv.postyr = " + startFiscalYear.ToString() + " And Upper(actrec.state_) = '" + sPrvAbr + " '";
                                ReportUtilities.CodedReportMiracleWorker(RptLns[7], sRunFlds, mDrillDownController, ref iTaxPctLen, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, sAccountSource, false);
                            }
                        }

                        // Accrual-paid HST: ledger postings with source 26 and no vendor, or
                        // source 34, on the gtpdac accounts. Debit minus credit is added to the
                        // HST credit only, never to the ITC total column.
                        if (sAccrualPaidPCT.Length > 0)
                        {
                            sFldAll = "lgtnln.dbtamt,lgtnln.crdamt"; //From the invoices when the taxes were paid
                            sSQLFromStatement = "Select " + sFldAll + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34) And lgrtrn.actprd = " + iFiscalCount.ToString() + " And lgrtrn.status < 3 And " + sAccrualPaidPCT + " And lgrtrn.postyr = " + startFiscalYear.ToString();
                            sSQLArray = new string[3];
                            RowData AccrualPaidDataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                            IEnumerable<string> apRecords = AccrualPaidDataRows.GetFieldData();

                            foreach (string record in apRecords)
                            {
                                sSQLArray = MBString.ConvertToStringArray(record);
                                Decimal dITCAmt = MBString.Str_Num_Val(sSQLArray[1]) - MBString.Str_Num_Val(sSQLArray[2]);
                                hstITC = hstITC + dITCAmt;
                                itcHST = itcHST + dITCAmt;
                                dTotalITCHST = dTotalITCHST + dITCAmt;
                            }
                        }
                        // Accrual-paid QST: the same postings on the qtpdac accounts. Only the
                        // credit amount is selected, so index 1 is crdamt, and it is added to the
                        // QST credit only.
                        if (sAccrualPaidQST.Length > 0)
                        {
                            sFldAll = "lgtnln.crdamt"; //From the invoices when the taxes were paid
                            sSQLFromStatement = "Select " + sFldAll + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34) And lgrtrn.actprd = " + iFiscalCount.ToString() + " And lgrtrn.status < 3 And " + sAccrualPaidQST + " And lgrtrn.postyr = " + startFiscalYear.ToString();
                            sSQLArray = new string[2];
                            RowData accPaidDataRows1 = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                            IEnumerable<string> apqRecords1 = accPaidDataRows1.GetFieldData();
                            foreach (string record in apqRecords1)
                            {
                                sSQLArray = MBString.ConvertToStringArray(record);
                                Decimal dITCAmt = MBString.Str_Num_Val(sSQLArray[1]);
                                qstITC = qstITC + dITCAmt;
                                itcQST = itcQST + dITCAmt;
                                dTotalITCQST = dTotalITCQST + dITCAmt;
                            }
                        }
                        // Payable invoices are matched to the province through their tax code in
                        // ca_tax, not through the vendor. Index 1 is invamt, 6 and 8 gstamt and
                        // hstamt, 9 qstamt; pstamt (index 7) is read but not used.
                        sFldAll = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.qstamt";
                        sSQLFromStatement = "Select " + sFldAll + " from acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + iFiscalCount.ToString() + " And acpinv.postyr = " + startFiscalYear.ToString();
                        sSQLFromStatement = sSQLFromStatement + " And Upper(ca_tax.prvabr) = '" + sPrvAbr + " '";
                        sSQLFromStatement = sSQLFromStatement + " Order By acpinv.vndnum,acpinv.invdte";

                        sSQLArray = new string[10];
                        RowData AcpInvDataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                        IEnumerable<string> acpRecords = AcpInvDataRows.GetFieldData();
                        // Each invoice row is added whole: there is no per-line account test and
                        // no zero check here.
                        foreach (string record in acpRecords)
                        {
                            sSQLArray = MBString.ConvertToStringArray(record);
                            Decimal dInvITC = MBString.Str_Num_Val(sSQLArray[1]);
                            Decimal dInvITCHST = MBString.Str_Num_Val(sSQLArray[6]) + MBString.Str_Num_Val(sSQLArray[8]);
                            Decimal dInvITCQST = MBString.Str_Num_Val(sSQLArray[9]);
                            dITC = dITC + dInvITC;
                            itcAmt = itcAmt + dInvITC;
                            dTotalITCTotal = dTotalITCTotal + dInvITC;
                            hstITC = hstITC + dInvITCHST;
                            itcHST = itcHST + dInvITCHST;
                            dTotalITCHST = dTotalITCHST + dInvITCHST;
                            qstITC = qstITC + dInvITCQST;
                            itcQST = itcQST + dInvITCQST;
                            dTotalITCQST = dTotalITCQST + dInvITCQST;
                        }
                        // The ITC line and its drill-down rows are written every period, even when
                        // no payable invoices or accrual postings were found. HST and QST here
                        // include the accrual-paid amounts added above.
                        sFiscalMonthArray[1] = "ITC";
                        sFiscalMonthArray[2] = MBString.Str_Fmt_Cur(dITC);
                        sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(hstITC);
                        sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(qstITC);
                        ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                        sRunFlds = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, sHeaderData, ref iTaxPctLen);
                        sAccountSource = "acrinv.actper = " + iFiscalCount.ToString() + " And acrinv.postyr = " + startFiscalYear.ToString() + " And Upper(actrec.state_) = '" + sPrvAbr + " '";
                        ReportUtilities.CodedReportMiracleWorker(RptLns[7], sRunFlds, mDrillDownController, ref iTaxPctLen, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, sAccountSource, false);

                        // Other Potential ITC: source 1 to 4 ledger transactions on the gtpdac
                        // accounts, debit minus credit, shown in the HST column.
                        if (sAccrualPaidPCT.Length > 0)
                        {
                            sFldAll = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                            sSQLFromStatement = "Select " + sFldAll + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + iFiscalCount.ToString() + " And lgrtrn.status < 3 And " + sAccrualPaidPCT + " And lgrtrn.postyr = " + startFiscalYear.ToString();
                            sSQLFromStatement = sSQLFromStatement + " Order By lgrtrn.trndte";
                            sSQLArray = new string[6];
                            RowData otherPotentialItcDataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                            IEnumerable<string> otherPotItcRecords = otherPotentialItcDataRows.GetFieldData();
                            if (otherPotItcRecords.Count() > 0)
                            {
                                foreach (string record in otherPotItcRecords)
                                {
                                    sSQLArray = MBString.ConvertToStringArray(record);
                                    Decimal dOPAmt = MBString.Str_Num_Val(sSQLArray[1]) - MBString.Str_Num_Val(sSQLArray[5]);
                                    dPITC = dPITC + dOPAmt;
                                    otherPotentialitcAmt = otherPotentialitcAmt + dOPAmt;
                                }
                                sFiscalMonthArray[1] = "Other Potential ITC";
                                sFiscalMonthArray[2] = "N/A";
                                sFiscalMonthArray[3] = MBString.Str_Fmt_Num(dPITC);
                                sFiscalMonthArray[4] = "N/A";
                                ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                                sRunFlds = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, sHeaderData, ref iTaxPctLen);
                                sAccountSource = "acrinv.actper = " + iFiscalCount.ToString() + " And acrinv.postyr = " + startFiscalYear.ToString() + " And Upper(actrec.state_) = '" + sPrvAbr + " '";
                                ReportUtilities.CodedReportMiracleWorker(RptLns[7], sRunFlds, mDrillDownController, ref iTaxPctLen, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, sAccountSource, false);
                            }
                        }

                        // The QST variant runs only when its filter text differs from the HST one,
                        // so identical account lists are not reported twice. It uses the same
                        // label, with the value in the QST column.
                        if (sAccrualPaidQST.Length > 0 && (sAccrualPaidPCT != sAccrualPaidQST))
                        {
                            sFldAll = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                            sSQLFromStatement = "Select " + sFldAll + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + iFiscalCount.ToString() + " And lgrtrn.status < 3 And " + sAccrualPaidQST + " And lgrtrn.postyr = " + startFiscalYear.ToString();
                            sSQLFromStatement = sSQLFromStatement + " Order By lgrtrn.trndte";
                            sSQLArray = new string[6];
                            RowData otherPotentialQstDataRows = MiddleMan_Extensions.ReadData(CurrentDB, sSQLFromStatement, _executeStoredProcedure, false);
                            IEnumerable<string> otherPotQstRecords = otherPotentialQstDataRows.GetFieldData();
                            if (otherPotQstRecords.Count() > 0)
                            {
                                foreach (string record in otherPotQstRecords)
                                {
                                    sSQLArray = MBString.ConvertToStringArray(record);
                                    Decimal dOPAmt = MBString.Str_Num_Val(sSQLArray[1]) - MBString.Str_Num_Val(sSQLArray[5]);
                                    dPITCQST = dPITCQST + dOPAmt;
                                    otherPotentialitcQST = otherPotentialitcQST + dOPAmt;
                                }
                                sFiscalMonthArray[1] = "Other Potential ITC";
                                sFiscalMonthArray[2] = "N/A";
                                sFiscalMonthArray[3] = "N/A";
                                sFiscalMonthArray[4] = MBString.Str_Fmt_Num(dPITCQST);
                                ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                                sRunFlds = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, sHeaderData, ref iTaxPctLen);
                                sAccountSource = "acrinv.actper = " + iFiscalCount.ToString() + " And acrinv.postyr = " + startFiscalYear.ToString() + " And Upper(actrec.state_) = '" + sPrvAbr + " '";
                                ReportUtilities.CodedReportMiracleWorker(RptLns[7], sRunFlds, mDrillDownController, ref iTaxPctLen, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, sAccountSource, false);
                            }
                        }
                    }
                    //Last one needs a blank line
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "", RptLns[5], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);

                    // Province totals use RptLns[6]. With a single province they show the same
                    // figures as the grand totals below.
                    sFiscalMonthArray[1] = "Province Total Collected";
                    sFiscalMonthArray[2] = MBString.Str_Fmt_Cur(collAmt);
                    sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(collHST);
                    sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(collQST);
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    sFiscalMonthArray[1] = "Province Total ITC";
                    sFiscalMonthArray[2] = MBString.Str_Fmt_Cur(itcAmt);
                    sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(itcHST);
                    sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(itcQST);
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    //Write Grand Totals
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "", RptLns[1], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    // Grand totals of the Collected lines across every period in the range.
                    sFiscalMonthArray[1] = "Grand Total Collected";
                    sFiscalMonthArray[2] = MBString.Str_Fmt_Cur(dTotalCollectedTotal);
                    sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(dTotalCollectedHST);
                    sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(dTotalCollectedQST);
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    // Written only when the sum is non-zero; the total and QST columns get the
                    // literal "0" instead of a formatted amount.
                    if (otherPotCollectedAmt != 0)
                    {
                        sFiscalMonthArray[1] = "Grand Total Other Potential Collected";
                        sFiscalMonthArray[2] = "0";
                        sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(otherPotCollectedAmt);
                        sFiscalMonthArray[4] = "0";
                        ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    }
                    // Grand ITC total: invoice amounts only in the total column, while HST and QST
                    // also include the accrual-paid postings.
                    sFiscalMonthArray[1] = "Grand Total ITC";
                    sFiscalMonthArray[2] = MBString.Str_Fmt_Cur(dTotalITCTotal);
                    sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(dTotalITCHST);
                    sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(dTotalITCQST);
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    // Written only when the HST-side other potential ITC sum is non-zero. The
                    // QST-side sum appears only on this line, so it is not printed when the HST
                    // side nets to zero.
                    if (otherPotentialitcAmt != 0)
                    {
                        sFiscalMonthArray[1] = "Grand Total Other Potential ITC";
                        sFiscalMonthArray[2] = "0";
                        sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(otherPotentialitcAmt);
                        sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(otherPotentialitcQST);
                        ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    }
                    // Repeats the grand QST credit, which mixes accrual-paid QST and
                    // payable-invoice QST, as a separate line when it is non-zero.
                    if (dTotalITCQST != 0)
                    {
                        sFiscalMonthArray[1] = "Grand Total Paid QST";
                        sFiscalMonthArray[2] = "N/A";
                        sFiscalMonthArray[3] = "N/A";
                        sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(dTotalITCQST);
                        ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    }

                    // Blank separator from RptLns[5] before the balance line.
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "", RptLns[5], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    // Column-wise difference of the grand totals. Example: collected 1,000 / 50 /
                    // 99.75 and ITC 400 / 20 / 39.90 give 600 / 30 / 59.85. The Other Potential
                    // amounts play no part in it.
                    sFiscalMonthArray[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                    sFiscalMonthArray[2] = MBString.Str_Fmt_Cur(dTotalCollectedTotal - dTotalITCTotal);
                    sFiscalMonthArray[3] = MBString.Str_Fmt_Cur(dTotalCollectedHST - dTotalITCHST);
                    sFiscalMonthArray[4] = MBString.Str_Fmt_Cur(dTotalCollectedQST - dTotalITCQST);
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    // The closing line from RptLns[8] is written before Rpt_End_Rpt finishes the
                    // report with the accumulated header data.
                    ReportUtilities.Rpt_Usg_Str(CurrentDB, "", RptLns[8], sFiscalMonthArray, ref sHeaderData, ref iHeaderSize, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_End_Rpt(CurrentDB, ref sHeaderData);
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException e)
            {
                // Report-specific exceptions are logged and passed on to the caller.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException e)
            {
                // A no-records condition is logged and passed on as the same exception type.
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and rethrown as a CustomErrorException whose message
                // starts with the report number.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt02110032. " + ex.Message);
            }
        }
    }
}
