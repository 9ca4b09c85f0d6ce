/*
 * Builds a provincial sales-tax summary for one fiscal year. For each province in ca_tax, other
 * than the abbreviation excluded in the province query, and for each selected period, it totals
 * tax collected on receivable and service invoice lines. It also totals credits from payable
 * invoices and general-ledger lines, then prints period rows, province totals and grand totals.
 * The single method derives the report width, resolves the period range, checks the report script
 * and labels the periods from the fiscal start date. It then loops over provinces and periods,
 * opening, reading and closing one CBFunctions query cursor per data source. Each amount updates
 * period, province and grand totals together, and the shared totlInfo, wrkLne, rptWdt and
 * GlobalValues.RptHdr carry row values and output between the reporting calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;


namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// RptLns holds the report's line templates and is indexed by the
        /// PaginationSection.AccountingReports02110022 members. drillDownController is used to
        /// attach drill-down links to the Collected, ITC and Other Potential rows.
        /// </summary>
        public static void Rpt02110022(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string FldNme = string.Empty;
            string Fld_Nme = string.Empty;
            string Whr_Lne = string.Empty;
            int fperiod = 0, tperiod = 0, iRtn, iLop;
            string wrkLne = string.Empty;
            string tmpLne = string.Empty;
            string strDataPath = string.Empty;
            int rptWdt = 0;
            string whrFld = string.Empty;
            string calFld = string.Empty;
            string sectid = string.Empty;
            int fiscalYr = 0, toFiscalYr = 0;
            bool DefSec = false;
            string wrkLne2 = string.Empty;
            string totalInfo = string.Empty;
            int origLn = 0;
            // Row values passed to Rpt_Usg_Str: only slots 1 to 4 are written. Slot 3 fills the
            // hstamt column and slot 4 fills the pstamt column. Heading rows set only slot 1, so
            // slots 2 to 4 keep whatever the last total row wrote.
            string[] totlInfo = new string[12];                 

            // Stored in class-level fields and passed to every CodedReportMiracleWorker call
            // below, so every drill-down row in this report opens 02110021.RPF.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "02110021.RPF";
            
            try
            {
                // wrkLne accumulates the report output from the header onward. tmpLne is a scratch
                // copy that the width loop consumes.
                wrkLne = GlobalValues.RptHdr;
                tmpLne = GlobalValues.RptHdr;
                // Each pass reads one header entry: it adds the numeric value of the tab-delimited
                // token returned by Str_Nxt_Str mode 3 to rptWdt, then drops the rest of the entry
                // up to the line break. The loop stops once tmpLne is empty.
                while (tmpLne.Length > 0)
                {
                    rptWdt = (int)(rptWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpLne, "\t")));
                    MBString.Str_Nxt_Str(2, ref tmpLne, GlobalValues.CrtLnf);
                }

                // Both criteria are split into a period and a fiscal year. Only fiscalYr is used
                // by the queries below.
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out fperiod, out fiscalYr);
                ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out tperiod, out toFiscalYr);

                // A from-period of 0 means no period was chosen. The report then covers periods 1
                // through 12 of the current fiscal year, and both selections are written back so
                // the stored criteria match what is printed.
                if (fperiod == 0)
                {
                    fiscalYr = ReportUtilities.GetCurrentFiscalYear();
                    toFiscalYr = fiscalYr;
                    fperiod = 1;
                    tperiod = 12;
                    ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                    ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                }
                // A range that spans two fiscal years ends the report with no output, because
                // every query filters on the single fiscalYr.
                if (!StandardReports.IsReportSingleYearSelectionCriteria(fiscalYr, toFiscalYr))
                {
                    return;
                }
                // The field list starts from GlobalValues.AllFld and adds the invoice and ledger
                // fields this report reads, plus the calculated and where fields from
                // StandardReports. It is handed by reference to the script check.
                FldNme = GlobalValues.AllFld;

                FldNme += ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                FldNme += ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                FldNme += ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";
                FldNme += ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";

                calFld = StandardReports.Rpt_Fld_Clc();
                whrFld = StandardReports.Rpt_Whr_Fld();
                FldNme = FldNme + calFld + whrFld;
                
                // A script error sets the printing stop light to red and ends the report before
                // any query runs.
                if (StandardReports.Rpt_Chk_Scr(ref FldNme) == (int)Scripts.Error)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                #region Period List

                // Maps each period number 1 to 12 to the label printed in that period's heading.
                Dictionary<int, string> periodList = new Dictionary<int, string>();
                string frstDay = string.Empty;
                // Reads fscyrd from lgrset. An empty result falls through to plain numeric labels.
                string fisCstDte = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrset", "fscyrd", "", "");
                if (fisCstDte.Length > 0)
                {
                    // Dte_Cst_Prd with 1 returns the start date of the first period into frstDay.
                    // An empty result also falls back to numeric labels.
                    MBDate.Dte_Cst_Prd(1, ref frstDay, fisCstDte);
                    

                    if (frstDay.Length > 0)
                    {
                        // Labels are built from this date by adding 0 to 11 months. For example, a
                        // start in April gives "1 - April", "2 - May" and so on up to "12 -
                        // March". Month names follow the current culture's format.
                        DateTime frstPerStrt = MBDate.Parse(frstDay);
                        string label = "1 - " + frstPerStrt.ToString("MMMM");
                        periodList.Add(1, label);
                        for (int r = 1; r < 12; r++)
                        {
                            label = (r + 1).ToString() + " - " + frstPerStrt.AddMonths(r).ToString("MMMM");
                            periodList.Add(r + 1, label);
                        }
                    }
                    else
                    {
                        // The fallback label is just the number, so period 3 is labelled "3".
                        for (int p = 1; p <= 12; p++)
                        {
                            periodList.Add(p, p.ToString());
                        }
                    }
                }
                else
                {
                    // Same numeric labels as above, used when no fiscal start date is stored.
                    for (int p = 1; p <= 12; p++)
                    {
                        periodList.Add(p, p.ToString());
                    }
                }
                #endregion Period List

  
                // Collects the distinct province abbreviations, in upper-case order, that drive
                // the outer loop. An empty table produces no province sections, only zero grand
                // totals.
                List<string> provinces = new List<string>();
                sectid = "Select prvabr from ca_tax Where Upper(ca_tax.prvabr) <> 'QC ' Order By Upper(ca_tax.prvabr) ";
                string[] pFldDef = new string[2];
                int[] pFldlen = new int[2];
                string[] pFldTyp = new string[2];
                int MDF_Cde = 0;
                int pNumFlds = 0;
                int Rcd_Ptr = 0;
                // Field arrays are read 1-based, so pFldDef[1] is the first selected column. A
                // non-zero return means a record was loaded, and zero ends the loop.
                iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, true);
                while (iRtn != 0)
                {
                    // Duplicate abbreviations are skipped so that each province is reported once.
                    if (!provinces.Contains(pFldDef[1]))
                    {
                        provinces.Add(pFldDef[1]);
                    }
                    iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                }
                iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);

                // The grand totals cover every province and period. Each is updated at the same
                // point as its period (provTtl*) and province (ttl*) counterparts.
                decimal grdTtlCol = 0;
                decimal grdTtlColPst = 0;
                decimal grdTtlColHst = 0;
                decimal grdTtlItc = 0;
                decimal grdTtlItcPst = 0;
                decimal grdTtlItcHst = 0;
                decimal grdTtlOrt = 0;
                decimal grdTtlOrt2 = 0;

                foreach (string prov in provinces)
                {
                    // Single quotes are doubled so the abbreviation can be placed inside the
                    // quoted SQL literals below.
                    string provSql = prov.Replace("'", "''");
                    totlInfo[1] = prov;
                    // Prints the province heading using slot 1 of totlInfo.
                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[(int)PaginationSection.AccountingReports02110022.RptSection], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                    string arAcct = string.Empty;
                    string apAcct = string.Empty;
                    // Reads the two ledger account numbers stored in ca_tax for this province.
                    // Column 1 (gtpdac) feeds the AR account filter and column 2 (ritcac) feeds
                    // the AP account filter.
                    Fld_Nme = "gtpdac,ritcac";
                    sectid = "Select " + Fld_Nme + " from ca_tax Where Upper(prvabr) = '" + provSql + " '";
                    // Sized 3 so that the two 1-based fields fit at indexes 1 and 2.
                    pFldDef = new string[3];
                    pFldlen = new int[2];
                    pFldTyp = new string[2];
                    MDF_Cde = 0;
                    pNumFlds = 0;
                    Rcd_Ptr = 0;
                    iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, true);
                    // With no ca_tax row, both filters stay empty, and every ledger query for this
                    // province is skipped.
                    if (iRtn != 0)
                    {
                        string arIncAct = string.Empty;
                        string apIncAct = string.Empty;
                        List<decimal> arLstLstC = new List<decimal>();
                        List<decimal> apLstLstC = new List<decimal>();
                        // Builds parenthesised OR lists of account conditions. For example, AR
                        // accounts 2100 and 2150 give "(lgtnln.lgract = 2100 Or lgtnln.lgract =
                        // 2150)". The joiner starts empty and becomes " Or " after the first
                        // account.
                        arAcct = "(";
                        apAcct = "(";
                        while (iRtn != 0)
                        {
                            decimal aracc = MBString.Str_Num_Val(pFldDef[1]);
                            decimal apacc = MBString.Str_Num_Val(pFldDef[2]);
                            // Zero or negative account numbers are ignored, and an account already
                            // added is not repeated.
                            if (!arLstLstC.Contains(aracc) && aracc > 0)
                            {
                                arAcct = arAcct + arIncAct + "lgtnln.lgract = " + pFldDef[1];
                                arIncAct = " Or ";
                                arLstLstC.Add(aracc);
                            }
                            if (!apLstLstC.Contains(apacc) && apacc > 0)
                            {
                                apAcct = apAcct + apIncAct + "lgtnln.lgract = " + pFldDef[2];
                                apIncAct = " Or ";
                                apLstLstC.Add(apacc);
                            }
                            /* Get Next Record */
                            iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                        }
                        iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);
                        // The AR list is always closed. The AP list is cleared instead when no AP
                        // account was added, which disables both AP ledger queries.
                        arAcct += ")";
                        if (apAcct == "(")
                        {
                            apAcct = string.Empty;
                        }
                        else
                        {
                            apAcct += ")";
                        }
                    }
                    // Province totals, reset for each province and printed after its last period.
                    decimal ttlCol = 0;
                    decimal ttlColPst = 0;
                    decimal ttlColHst = 0;
                    decimal ttlItc = 0;
                    decimal ttlItcPst = 0;
                    decimal ttlItcHst = 0;
                    decimal ttlOrt = 0;
                    decimal ttlOrt2 = 0;
                    // Walks the period range from fperiod to tperiod, both inclusive, within
                    // fiscalYr.
                    for (iLop = fperiod; iLop <= tperiod; iLop++)
                    {
                        // Period totals, reset each period and printed on that period's Collected
                        // and ITC rows.
                        decimal provTtlCol = 0;
                        decimal provTtlColPst = 0;
                        decimal provTtlColHst = 0;
                        decimal provTtlltc = 0;
                        decimal provTtlltcPst = 0;
                        decimal provTtlltcHst = 0;
                        decimal provTtlOrt = 0;
                        decimal provTtlOrt2 = 0;

                        string period = string.Empty;
                        // A period with no label leaves period as null, and it is passed on as the
                        // heading text.
                        periodList.TryGetValue(iLop, out period);
                        totlInfo[1] = period;
                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[(int)PaginationSection.AccountingReports02110022.RptSection], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                        
                        Fld_Nme = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                        // Receivable invoice lines for this period, year and job province, limited
                        // to acrinv status below 5 with a non-zero lgrrec. Field order: 1 bllamt,
                        // 2 recnum, 6 gstamt, 7 pstamt, 8 hstamt, 9 lgract.
                        sectid = "Select " + Fld_Nme + " from acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + iLop.ToString() + " And acrinv.postyr = " + fiscalYr.ToString() ;
                        sectid = sectid + " And Upper(actrec.state_) = '" + provSql + " '";
                        sectid += " Order By acrinv.jobnum,acrinv.invdte";
                        DefSec = false;
                        // Sized 10 because nine fields are read 1-based.
                        pFldDef = new string[10];
                        pFldlen = new int[4];
                        pFldTyp = new string[4];
                        MDF_Cde = 0;
                        pNumFlds = 0;
                        Rcd_Ptr = 0;
                        iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, DefSec);
                        // The outer loop starts a group at the current invoice record number
                        // (field 2). The inner loop adds that invoice's lines into the
                        // prvLineTaxCal sums and then reads the next record.
                        while (iRtn != 0)
                        {
                            decimal prvJbSl = MBString.Str_Num_Val(pFldDef[2]);
                            decimal prvJbGoSl = prvJbSl;
                            decimal prvLineTaxCal = 0;
                            decimal prvLineTaxCalPst = 0;
                            decimal prvLineTaxCalHst = 0;
                            // The group continues only while the value set after each read still
                            // equals the starting record number. A read return other than -1 sets
                            // it to -1, which ends the group.
                            while (prvJbGoSl == prvJbSl)
                            {
                                decimal jbSalAmt = MBString.Str_Num_Val(pFldDef[1]);
                                decimal lineAcct = MBString.Str_Num_Val(pFldDef[9]);

                                // A line counts only when its billed amount is non-zero and the
                                // acttyp of its ledger account, looked up by recnum in lgract for
                                // every line, is not 1.
                                if (jbSalAmt != 0 && (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp",  lineAcct.ToString(), "recnum")) != 1))
                                {
                                    prvLineTaxCal += jbSalAmt;
                                    // The Pst sum takes gstamt plus hstamt (fields 6 and 8), and
                                    // the Hst sum takes pstamt (field 7).
                                    prvLineTaxCalPst += MBString.Str_Num_Val(pFldDef[6]) + MBString.Str_Num_Val(pFldDef[8]);
                                    prvLineTaxCalHst += MBString.Str_Num_Val(pFldDef[7]);
                                }
                                iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                                if (iRtn != -1)
                                {
                                    prvJbGoSl = -1;
                                }
                                else
                                {
                                    prvJbGoSl = MBString.Str_Num_Val(pFldDef[2]);
                                }
                            }

                            // An invoice whose counted lines net to zero adds nothing to any of
                            // the three total tiers.
                            if (prvLineTaxCal != 0)
                            {
                                provTtlCol = provTtlCol + prvLineTaxCal;
                                ttlCol += prvLineTaxCal;
                                grdTtlCol += prvLineTaxCal;
                                provTtlColPst += prvLineTaxCalPst;
                                ttlColPst += prvLineTaxCalPst;
                                grdTtlColPst += prvLineTaxCalPst;
                                provTtlColHst += prvLineTaxCalHst;
                                ttlColHst += prvLineTaxCalHst;
                                grdTtlColHst += prvLineTaxCalHst;
                            }
                        }
                        iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);
                        // Service invoice lines use the same grouping and filters as the
                        // receivable lines, keyed by srvinv.recnum and the client's province. They
                        // add into the same period totals, so the Collected row combines both
                        // sources.
                        Fld_Nme = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                        sectid = "Select " + Fld_Nme + " from srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + iLop.ToString() + " And srvinv.postyr = " + fiscalYr.ToString() ;
                        sectid = sectid + " And Upper(srvinv.state_) = '" + provSql + " '";
                        sectid += " Order By srvinv.clnnum,srvinv.invdte";
                        pFldDef = new string[10];
                        pFldlen = new int[4];
                        pFldTyp = new string[4];
                        MDF_Cde = 0;
                        pNumFlds = 0;
                        Rcd_Ptr = 0;
                        iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, DefSec);
                        while (iRtn != 0)
                        {
                            decimal prvJbSl = MBString.Str_Num_Val(pFldDef[2]);
                            decimal prvJbGoSl = prvJbSl;
                            decimal prvLineTaxCal = 0;
                            decimal prvLineTaxCalPst = 0;
                            decimal prvLineTaxCalHst = 0;
                            while (prvJbGoSl == prvJbSl)
                            {
                                decimal jbSalAmt = MBString.Str_Num_Val(pFldDef[1]);
                                decimal lineAcct = MBString.Str_Num_Val(pFldDef[9]);

                                // Same counting rule as the receivable lines: a non-zero extprc,
                                // and a line account whose acttyp is not 1.
                                if (jbSalAmt != 0 && (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp",  lineAcct.ToString(), "recnum")) != 1))
                                {
                                    prvLineTaxCal += jbSalAmt;
                                    prvLineTaxCalPst += MBString.Str_Num_Val(pFldDef[6]) + MBString.Str_Num_Val(pFldDef[8]);
                                    prvLineTaxCalHst += MBString.Str_Num_Val(pFldDef[7]);
                                }
                                iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                                if (iRtn != -1)
                                {
                                    prvJbGoSl = -1;
                                }
                                else
                                {
                                    prvJbGoSl = MBString.Str_Num_Val(pFldDef[2]);
                                }
                            }

                            // Service totals update all three tiers, exactly as the receivable
                            // totals do.
                            if (prvLineTaxCal != 0)
                            {
                                provTtlCol = provTtlCol + prvLineTaxCal;
                                ttlCol += prvLineTaxCal;
                                grdTtlCol += prvLineTaxCal;
                                provTtlColPst += prvLineTaxCalPst;
                                ttlColPst += prvLineTaxCalPst;
                                grdTtlColPst += prvLineTaxCalPst;
                                provTtlColHst += prvLineTaxCalHst;
                                ttlColHst += prvLineTaxCalHst;
                                grdTtlColHst += prvLineTaxCalHst;
                            }
                        }
                        iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);
                        // The period's Collected row: net amount, the Pst sum in the hstamt column
                        // and the Hst sum in the pstamt column.
                        totlInfo[1] = "Collected";
                        totlInfo[2] = MBString.Str_Fmt_Cur(provTtlCol);
                        totlInfo[3] = MBString.Str_Fmt_Cur(provTtlColPst);
                        totlInfo[4] = MBString.Str_Fmt_Cur(provTtlColHst);
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                        // GetBottomDetailRows takes the rows just added to wrkLne into wrkLne2 and
                        // sets origLn to their position, so the drill-down call attaches to that
                        // row.
                        wrkLne2 = ReportUtilities.GetBottomDetailRows(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo] + GlobalValues.CrtLnf, wrkLne, ref origLn);
                        
                        // Drill-down filter for the row: receivable invoices of this period, year
                        // and province.
                        calFld = "acrinv.actper = " + iLop.ToString() + " And acrinv.postyr = " + fiscalYr.ToString() + " And Upper(actrec.state_) = '" + provSql + " '";
                        // Links the row to 02110021.RPF with the calFld filter.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], wrkLne2, mDrillDownController, ref origLn, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, calFld, false);
                      
                        // Ledger debits on the AR accounts with srcnum 26, vndnum 0 and status
                        // below 3 go into the Pst credit totals. Because they are added before the
                        // ITC row is printed, they appear on that row.
                        if (arAcct.Length > 0)
                        {
                            Fld_Nme = "lgtnln.dbtamt";
                            sectid = "Select " + Fld_Nme + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + iLop.ToString() + " And lgrtrn.status < 3 And " + arAcct + " And lgrtrn.postyr = " + fiscalYr.ToString() ;
                            sectid = sectid + " And Upper(lgrtrn.state_) = '" + provSql + " '";
                            pFldDef = new string[2];
                            pFldlen = new int[3];
                            pFldTyp = new string[3];
                            MDF_Cde = 0;
                            pNumFlds = 0;
                            Rcd_Ptr = 0;
                            iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, DefSec);
                            while (iRtn != 0)
                            {
                                // Each debit amount is added to the period, province and grand Pst
                                // totals.
                                provTtlltcPst += MBString.Str_Num_Val(pFldDef[1]);
                                ttlItcPst += MBString.Str_Num_Val(pFldDef[1]);
                                grdTtlItcPst += MBString.Str_Num_Val(pFldDef[1]);
                                iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                            }
                            iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);
                        }

                        // Ledger credits on the AP accounts, under the same source and status
                        // filters, go into the Hst credit totals for the same ITC row.
                        if (apAcct.Length > 0)
                        {
                            Fld_Nme = "lgtnln.crdamt";
                            sectid = "Select " + Fld_Nme + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + iLop.ToString() + " And lgrtrn.status < 3 And " + apAcct + " And lgrtrn.postyr = " + fiscalYr.ToString() ;
                            sectid = sectid + " And Upper(lgrtrn.state_) = '" + provSql + " '";
                            pFldDef = new string[2];
                            pFldlen = new int[3];
                            pFldTyp = new string[3];
                            MDF_Cde = 0;
                            pNumFlds = 0;
                            Rcd_Ptr = 0;
                            iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, DefSec);
                            while (iRtn != 0)
                            {
                                // Each credit amount is added to the period, province and grand
                                // Hst totals.
                                provTtlltcHst += MBString.Str_Num_Val(pFldDef[1]);
                                ttlItcHst += MBString.Str_Num_Val(pFldDef[1]);
                                grdTtlItcHst += MBString.Str_Num_Val(pFldDef[1]);
                                iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                            }
                            iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);
                        }

                        // Payable invoices are matched to the province through their tax code
                        // (acpinv.taxcde to ca_tax.recnum), not through a vendor address. Field
                        // order: 1 invamt, 6 gstamt, 7 pstamt, 8 hstamt, 9 rcpamt.
                        Fld_Nme = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.rcpamt";
                        sectid = "Select " + Fld_Nme + " from acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + iLop.ToString() + " And acpinv.postyr = " + fiscalYr.ToString() ;
                        sectid = sectid + " And Upper(ca_tax.prvabr) = '" + provSql + " '";
                        sectid += " Order By acpinv.vndnum,acpinv.invdte";
                        DefSec = false;
                        pFldDef = new string[10];
                        pFldlen = new int[4];
                        pFldTyp = new string[4];
                        MDF_Cde = 0;
                        pNumFlds = 0;
                        Rcd_Ptr = 0;
                        iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, DefSec);
                        while (iRtn != 0)
                        {
                            // The net credit is invamt. The Pst credit is gstamt plus hstamt, and
                            // the Hst credit is rcpamt (field 9).
                            decimal inItcAct = MBString.Str_Num_Val(pFldDef[1]);
                            decimal inItcActPst = MBString.Str_Num_Val(pFldDef[6]) + MBString.Str_Num_Val(pFldDef[8]);
                            decimal inItcActHst = MBString.Str_Num_Val(pFldDef[9]);
                            provTtlltc += inItcAct;
                            ttlItc += inItcAct;
                            grdTtlItc += inItcAct;
                            provTtlltcPst += inItcActPst;
                            ttlItcPst += inItcActPst;
                            grdTtlItcPst += inItcActPst;
                            provTtlltcHst += inItcActHst;
                            ttlItcHst += inItcActHst;
                            grdTtlItcHst += inItcActHst;
                            iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                        }
                        iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);

                        // The ITC row combines payable invoice amounts with the ledger amounts
                        // gathered above for this period.
                        totlInfo[1] = "ITC";
                        totlInfo[2] = MBString.Str_Fmt_Cur(provTtlltc);
                        totlInfo[3] = MBString.Str_Fmt_Cur(provTtlltcPst);
                        totlInfo[4] = MBString.Str_Fmt_Cur(provTtlltcHst);
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                        wrkLne2 = ReportUtilities.GetBottomDetailRows(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo] + GlobalValues.CrtLnf, wrkLne, ref origLn);

                        // The ITC row uses the same receivable-invoice drill-down filter as the
                        // Collected row.
                        calFld = "acrinv.actper = " + iLop.ToString() + " And acrinv.postyr = " + fiscalYr.ToString() + " And Upper(actrec.state_) = '" + provSql + " '";
                        ReportUtilities.CodedReportMiracleWorker(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], wrkLne2, mDrillDownController, ref origLn, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, calFld, false);

                        // Other Potential ITC: debits on the AR accounts from ledger sources 1 to
                        // 3, printed only when at least one record matches.
                        if (arAcct.Length > 0)
                        {
                            Fld_Nme = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                            sectid = "Select " + Fld_Nme + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 3 And lgrtrn.actprd = " + iLop.ToString() + " And lgrtrn.status < 3 And " + arAcct + " And lgrtrn.postyr = " + fiscalYr.ToString() ;
                            sectid = sectid + " And Upper(lgrtrn.state_) = '" + provSql + " ' Order By lgrtrn.trndte";
                            pFldDef = new string[5];
                            pFldlen = new int[3];
                            pFldTyp = new string[3];
                            MDF_Cde = 0;
                            pNumFlds = 0;
                            Rcd_Ptr = 0;
                            iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, DefSec);
                            // With no matching record, the cursor is not closed here and no row is
                            // printed for this period.
                            if (iRtn != 0)
                            {
                                while (iRtn != 0)
                                {
                                    provTtlOrt += MBString.Str_Num_Val(pFldDef[1]);
                                    ttlOrt += MBString.Str_Num_Val(pFldDef[1]);
                                    grdTtlOrt += MBString.Str_Num_Val(pFldDef[1]);
                                    iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                                }
                                iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);
                                // Only the middle column carries a value. It is formatted with
                                // Str_Fmt_Num rather than as currency.
                                totlInfo[1] = "Other Potential ITC";
                                totlInfo[2] = "N/A";
                                totlInfo[3] = MBString.Str_Fmt_Num(provTtlOrt);
                                totlInfo[4] = "N/A";
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                                wrkLne2 = ReportUtilities.GetBottomDetailRows(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo] + GlobalValues.CrtLnf, wrkLne, ref origLn);

                                calFld = "acrinv.actper = " + iLop.ToString() + " And acrinv.postyr = " + fiscalYr.ToString() + " And Upper(actrec.state_) = '" + provSql + " '";
                                ReportUtilities.CodedReportMiracleWorker(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], wrkLne2, mDrillDownController, ref origLn, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, calFld, false);
                            }
                        }
                        // Other Potential RITC: credits on the AP accounts from ledger source 3,
                        // printed only when at least one record matches.
                        if (apAcct.Length > 0)
                        {
                            Fld_Nme = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                            sectid = "Select " + Fld_Nme + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 3 And lgrtrn.actprd = " + iLop.ToString() + " And lgrtrn.status < 3 And " + apAcct + " And lgrtrn.postyr = " + fiscalYr.ToString() ;
                            sectid = sectid + " And Upper(lgrtrn.state_) = '" + provSql + " ' Order By lgrtrn.trndte";
                            pFldDef = new string[5];
                            pFldlen = new int[3];
                            pFldTyp = new string[3];
                            MDF_Cde = 0;
                            pNumFlds = 0;
                            Rcd_Ptr = 0;
                            iRtn = CBFunctions.Dbs_Opn_Qry(pNumFlds, DataFunctions.GetDataPath(), sectid, pFldDef, ref Fld_Nme, ref Rcd_Ptr, ref pFldlen, ref pFldTyp, ref MDF_Cde, DefSec);
                            if (iRtn != 0)
                            {
                                while (iRtn != 0)
                                {
                                    provTtlOrt2 += MBString.Str_Num_Val(pFldDef[1]);
                                    ttlOrt2 += MBString.Str_Num_Val(pFldDef[1]);
                                    grdTtlOrt2 += MBString.Str_Num_Val(pFldDef[1]);
                                    iRtn = CBFunctions.Dbs_Nxt_Qry(pNumFlds, pFldDef, Fld_Nme, Rcd_Ptr, pFldlen, pFldTyp);
                                }
                                iRtn = CBFunctions.Dbs_Cls_Qry(ref Rcd_Ptr, pFldTyp);
                                // The first two value columns show "0", and the amount goes in the
                                // last column.
                                totlInfo[1] = "Other Potential RITC";
                                totlInfo[2] = "0";
                                totlInfo[3] = "0";
                                totlInfo[4] = MBString.Str_Fmt_Num(provTtlOrt2);
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                                wrkLne2 = ReportUtilities.GetBottomDetailRows(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo] + GlobalValues.CrtLnf, wrkLne, ref origLn);

                                calFld = "acrinv.actper = " + iLop.ToString() + " And acrinv.postyr = " + fiscalYr.ToString() + " And Upper(actrec.state_) = '" + provSql + " '";
                                ReportUtilities.CodedReportMiracleWorker(RptLns[(int)PaginationSection.AccountingReports02110022.ColltInfo], wrkLne2, mDrillDownController, ref origLn, "", "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", mDrillReportRPF, calFld, false);
                            }
                        }

                    }
                    // Blank line from the Blank2 template, then the province's totals across all
                    // its periods.
                    ReportUtilities.Rpt_Usg_Str("", RptLns[(int)PaginationSection.AccountingReports02110022.Blank2], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                    // Province collected totals come from the ttlCol accumulators that the invoice
                    // loops built up for every period.
                    totlInfo[1] = "Province Total Collected";
                    totlInfo[2] = MBString.Str_Fmt_Cur(ttlCol);
                    totlInfo[3] = MBString.Str_Fmt_Cur(ttlColPst);
                    totlInfo[4] = MBString.Str_Fmt_Cur(ttlColHst);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                    // Province ITC totals include the payable invoices and the ledger debits and
                    // credits on the province's accounts.
                    totlInfo[1] = "Province Total ITC";
                    totlInfo[2] = MBString.Str_Fmt_Cur(ttlItc);
                    totlInfo[3] = MBString.Str_Fmt_Cur(ttlItcPst);
                    totlInfo[4] = MBString.Str_Fmt_Cur(ttlItcHst);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                }

                // A rule line from the CHRule template separates the province sections from the
                // grand totals.
                ReportUtilities.Rpt_Usg_Str("", RptLns[(int)PaginationSection.AccountingReports02110022.CHRule], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                totlInfo[1] = "Grand Total Collected";
                totlInfo[2] = MBString.Str_Fmt_Cur(grdTtlCol);
                totlInfo[3] = MBString.Str_Fmt_Cur(grdTtlColPst);
                totlInfo[4] = MBString.Str_Fmt_Cur(grdTtlColHst);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                // The Grand Total ITC row prints a formatted zero in its last column. The Hst
                // credit total appears on the separate RITC row instead.
                totlInfo[1] = "Grand Total ITC";
                totlInfo[2] = MBString.Str_Fmt_Cur(grdTtlItc);
                totlInfo[3] = MBString.Str_Fmt_Cur(grdTtlItcPst); 
                totlInfo[4] = MBString.Str_Fmt_Cur(0);
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                // Each optional grand row below is printed only when its total is non-zero.
                if (grdTtlOrt != 0)
                {
                    totlInfo[1] = "Grand Total Other Potential ITC";
                    totlInfo[2] = "N/A";
                    totlInfo[3] = MBString.Str_Fmt_Cur(grdTtlOrt);
                    totlInfo[4] = "N/A";
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                }
                // Grand Total RITC shows the accumulated Hst credits: payable rcpamt plus ledger
                // credits on AP accounts.
                if (grdTtlItcHst != 0)
                {
                    totlInfo[1] = "Grand Total RITC";
                    totlInfo[2] = "N/A";
                    totlInfo[3] = "N/A";
                    totlInfo[4] = MBString.Str_Fmt_Cur(grdTtlItcHst);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                }
                if (grdTtlOrt2 != 0)
                {
                    totlInfo[1] = "Grand Total Other Potential RITC";
                    totlInfo[2] = "N/A";
                    totlInfo[3] = "N/A";
                    totlInfo[4] = MBString.Str_Fmt_Cur(grdTtlOrt2);
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[(int)PaginationSection.AccountingReports02110022.Blank2], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                // The balance formula depends on whether any RITC was accumulated. The net column
                // is always Collected minus ITC, for example 10000 - 4000 = 6000.
                if (grdTtlItcHst != 0)
                {
                    totlInfo[1] = "Balance (Grand Total Collected - Grand Total ITC + Grand Total RITC)";
                    totlInfo[2] = MBString.Str_Fmt_Cur(grdTtlCol - grdTtlItc);
                    // With RITC present, the middle column is collected minus credit plus RITC,
                    // for example 500 - 200 + 50 = 350.
                    totlInfo[3] = MBString.Str_Fmt_Cur(grdTtlColPst - grdTtlItcPst + grdTtlItcHst);
                    totlInfo[4] = "N/A";
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                }
                else
                {
                    // Without RITC, the middle column is collected minus credit, for example 500 -
                    // 200 = 300.
                    totlInfo[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                    totlInfo[2] = MBString.Str_Fmt_Cur(grdTtlCol - grdTtlItc);
                    totlInfo[3] = MBString.Str_Fmt_Cur(grdTtlColPst - grdTtlItcPst);
                    totlInfo[4] = "N/A";
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[(int)PaginationSection.AccountingReports02110022.ProvTotals], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                }
                // Writes the DupCopy template line, and Rpt_End_Rpt then completes the output held
                // in wrkLne.
                ReportUtilities.Rpt_Usg_Str("", RptLns[(int)PaginationSection.AccountingReports02110022.DupCopy], totlInfo, ref wrkLne, ref rptWdt, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(ref wrkLne);
            }
            catch (CustomErrorException ex)
            {
                // Report-specific and no-records exceptions are passed to the caller unchanged.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is wrapped in a CustomErrorException, with the report name
                // placed before the original message.
                throw new CustomErrorException("Error in Rpt02110022. " + ex.Message);
            }
        }
        
    }
   
}
