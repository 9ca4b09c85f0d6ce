/*
 * Builds the sales tax by period report (sW02110021) for one fiscal year. For each accounting
 * period in the selected range it prints tax collected on receivable and service invoices, input
 * tax credits from payable invoices, and ledger-based "other potential" amounts, then prints grand
 * totals and a balance. The province filter comes from the user's selection or, under drill-down,
 * from the parent report's where text. With no province chosen, rows whose province reads 'QC '
 * are left out, and a QC selection is refused. Tax account numbers from ca_tax are turned once
 * into OR clauses on lgtnln.lgract, overall and per province, and reused in every period. Rows are
 * written through ReportUtilities.Rpt_Usg_Str, and RptCk1 selects the detail layout (0) or the
 * summary-only layout (1).
 */
using System;
using System.Collections.Generic;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using NorveTor.SQL;
namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {



        /// <summary>
        /// <para>Application Report:    sW02110021</para>
        /// <para><see cref="ZalriRix.ReportManager.CustomErrorException"/> is thrown to signal a recoverable error condition to calling code</para>
        /// <para><see cref="ZalriRix.ReportManager.NoRecordsFoundException"/> is thrown to signal that no records were found</para>
        /// </summary>
        public static void Rpt02110021(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // AllFld collects every column name the report uses and is checked by Rpt_Chk_Scr
            // before any data is read. Rpt_Whr_Fld first contributes to that list, then is reused
            // to hold what GetBottomDetailRows returns for each drill-down row.
            string AllFld = string.Empty;
            string Rpt_Whr_Fld = string.Empty;
            string Rpt_Fld_Clc = string.Empty;
            // StrPer and EndPer bound the period loop. They stay 0 until the selection, the
            // full-year default or the drill-down where text sets them.
            int StrPer = 0;
            int EndPer = 0;
            // RptHdr is the working header that Rpt_Usg_Str and Rpt_Wid_Orp update by reference.
            // RptHdr2 is a throwaway copy used only to count header items into CntItm.
            string RptHdr = string.Empty;
            string RptHdr2 = string.Empty;
            string Tmp_Fld = string.Empty;

            // RptLns_Idx is passed by reference to GetBottomDetailRows and
            // CodedReportMiracleWorker, so every printed detail row shares one running position.
            int RptLns_Idx = 0;
            // GstStr, GstItc and GstRit become parenthesised OR lists of lgtnln.lgract tests built
            // from the gtpdac, ritcac and gtclac columns of ca_tax. An empty value makes the
            // ledger sections that depend on it skip.
            string GstStr = string.Empty;
            string GstItc = string.Empty;
            string GstRit = string.Empty;

            // Row values for Rpt_Usg_Str. Index 0 is never set, and slots 1 to 6 line up with the
            // comma-separated field list of each call: slot 1 is the name or description, slots 2
            // and 3 the record and invoice numbers, and slots 4 to 6 the amount columns.
            string[] Lst_Itm = new string[12];
            string CntFld = string.Empty;
            int CntItm = 0;

            // The controller is kept in the class-level mDrillDownController, which every
            // CodedReportMiracleWorker call below receives.
            mDrillDownController = drillDownController;

            try
            {
                // One connection serves every query in the report. The using block disposes it on
                // the early returns below as well as at the normal end.
                using (Connection cSQLEXR = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    RptHdr = GlobalValues.RptHdr;
                    RptHdr2 = GlobalValues.RptHdr;
                    // RptCk1 equal to 1 is the summary-only layout. The per-row column titles are
                    // removed from the working header, and the code below skips the detail rows,
                    // section headings and spacer lines in this mode.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        RptHdr = RptHdr.Replace("Job/Client/Vendor", "");
                        RptHdr = RptHdr.Replace("Record#", "");
                        RptHdr = RptHdr.Replace("Invoice#", "");
                    }
                    // Each pass adds to CntItm the numeric value of the tab-delimited piece that
                    // Str_Nxt_Str(3, ...) returns, then takes the rest of the line up to CrtLnf.
                    // The loop ends only when those ref calls have emptied RptHdr2.
                    while (RptHdr2.Length > 0)
                    {
                        CntItm = (int)(CntItm + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr2, "\t")));
                        Tmp_Fld = MBString.Str_Nxt_Str(2, ref RptHdr2, GlobalValues.CrtLnf);
                    }
                    // RepSel is global text, so the suffix is appended only when PrintingStopLight
                    // is not in a refresh. Without that test, a refresh would add ", Summary only"
                    // again.
                    if (GlobalValues.RptCk1 == 1 && PrintingStopLight.IsRefresh == false)
                    {
                        GlobalValues.RepSel += ", Summary only";
                    }
                    // qc_prv holds a two-letter province read from a drill-down where clause; when
                    // it is non-empty, it replaces the user's province selection in every query
                    // below. qc_jim is reused as the province where fragment of whichever query is
                    // being built. qc_ckb true drops the "(All Prov.)" suffix from the labels.
                    int EndYr = 0;
                    int StrYr = 0;
                    string qc_prv = string.Empty;
                    string qc_jim = string.Empty;
                    bool qc_ckb = false;
                    // Maps period numbers 1 to 12 to the label printed in each period heading.
                    var actPer_mthName = new Dictionary<int, string>();
                    string mstr_date = string.Empty;
                    // Normal run: periods, year and province come from the report selection
                    // objects.
                    if (!DDManager.IsDrillDownInEffect())
                    {
                        // A province selection containing "QC" turns the stop light red and
                        // throws. The CustomErrorException catch at the end logs the exception and
                        // rethrows it to the caller.
                        if (ReportObjects.Selection1[2].Contains("QC"))
                        {
                            PrintingStopLight.IsRed = true;
                            throw new CustomErrorException("Quebec selection not allowed. Use the Quebec only report.");
                        }
                        // Start and end period and year are parsed from the two period/year
                        // selection criteria.
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out StrPer, out StrYr);
                        ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out EndPer, out EndYr);

                        // A start period of 0 means no period was chosen. The report then covers
                        // periods 1 to 12 of the current fiscal year, and the selection objects
                        // are updated to match.
                        if (StrPer == 0)
                        {
                            StrYr = ReportUtilities.GetCurrentFiscalYear();
                            EndYr = StrYr;
                            StrPer = 1;
                            EndPer = 12;
                            ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                        }
                        // Every period is read against StrYr alone, so a range spanning two years
                        // is refused here and the method returns without printing. EndYr is not
                        // used after this check.
                        if (!StandardReports.IsReportSingleYearSelectionCriteria(StrYr, EndYr))
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Drill-down run: period, year and province are recovered from the parent
                        // report's where text, which must contain these exact markers.
                        String cWhrTmp = GlobalValues.RepWhr;
                        // The marker is searched case-insensitively. The text after its 16
                        // characters starts with the period, for example "7 And ...", and both
                        // StrPer and EndPer are set to it, so a drill-down covers one period.
                        int pos_actper = cWhrTmp.ToLower().IndexOf("acrinv.actper = ");
                        if (pos_actper > -1)
                        {
                            string strPer = cWhrTmp.Substring(pos_actper + 16);
                            StrPer = (int)MBString.Str_Num_Val(strPer);
                            EndPer = StrPer;
                        }
                        // The year is read the same way from the postyr marker, which is also 16
                        // characters long.
                        int pos_postyr = cWhrTmp.ToLower().IndexOf("acrinv.postyr = ");
                        if (pos_postyr > -1)
                        {
                            string strPostYr = cWhrTmp.Substring(pos_postyr + 16);
                            StrYr = (int)MBString.Str_Num_Val(strPostYr);
                            EndYr = StrYr;
                        }
                        // The marker runs up to and including the opening quote (24 characters).
                        // The next two characters become the drill-down province, for example "ON"
                        // from "upper(actrec.state_) = 'ON '".
                        int pos_prv = cWhrTmp.ToLower().IndexOf("upper(actrec.state_) = '");
                        if (pos_prv > -1)
                        {
                            string strprv = cWhrTmp.Substring(pos_prv + 24);
                            qc_prv = strprv.Substring(0, 2);
                        }
                        // Check box options are reset for the drill-down run. A province found in
                        // the where text switches to the labels without "(All Prov.)".
                        ReportUtilities.Reset_Report_CheckBoxes_Option();
                        qc_ckb = qc_prv.Length > 0;
                    }

                    AllFld = GlobalValues.AllFld;

                    // The invoice, service invoice, payable invoice and ledger columns read below
                    // are appended so Rpt_Chk_Scr can check them along with the user-selected
                    // fields.
                    AllFld += ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                    AllFld += ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                    AllFld += ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";
                    AllFld += ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                    
                    Rpt_Fld_Clc = StandardReports.Rpt_Fld_Clc();
                    Rpt_Whr_Fld = StandardReports.Rpt_Whr_Fld();
                    AllFld = AllFld + Rpt_Fld_Clc + Rpt_Whr_Fld;

                    // A result of -1 from Rpt_Chk_Scr stops the report: the stop light turns red
                    // and nothing is printed.
                    if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
                    {
                        PrintingStopLight.IsRed = true; return;
                    }

                    // Reads fscyrd from lgrset so period labels can carry month names. If the
                    // value is empty, or Dte_Cst_Prd produces no date for period 1, plain numbers
                    // "1" to "12" are used.
                    string fisStart = MiddleMan.GetField(cSQLEXR, "lgrset", "fscyrd", "", "");
                    if (fisStart.Length > 0)
                    {
                        // Dte_Cst_Prd fills mstr_date by reference with the date of period 1
                        // derived from fisStart.
                        ZalriRix.DateUtilities.MBDate.Dte_Cst_Prd(1, ref mstr_date, fisStart);
                        if (mstr_date.Length > 0)
                        {
                            var date = MBDate.Parse(mstr_date);
                            string month = "1 - " + date.ToString("MMMM");
                            actPer_mthName.Add(1, month);

                            // Period n+1 is labelled with the month n months after period 1. If
                            // period 1 falls in April, the labels run "1 - April", "2 - May" and
                            // so on to "12 - March". Month names follow the current culture.
                            for (int i = 1; i < 12; i++)
                            {
                                month = (i + 1).ToString() + " - " + date.AddMonths(i).ToString("MMMM");
                                actPer_mthName.Add(i + 1, month);
                            }
                        }
                        else
                        {
                            for (int j = 1; j <= 12; j++)
                            {
                                actPer_mthName.Add(j, j.ToString());
                            }
                        }
                    }
                    else
                    {
                        for (int i = 1; i <= 12; i++)
                        {
                            actPer_mthName.Add(i, i.ToString());
                        }
                    }

                    // qc_prvLst receives the upper-cased provinces of an explicit user selection.
                    // It stays empty when nothing was selected, which later leaves the ledger
                    // sections without a province filter.
                    var qc_prvLst = new List<string>();
                    // With no drill-down province, the selection is read for ca_tax.prvabr by
                    // pointing DataField1[2] at that column before Rpt_Whr_Rpt builds the clause.
                    if (qc_prv.Length == 0)
                    {
                        ReportObjects.DataField1[2] = "ca_tax.prvabr";
                        ReportUtilities.Rpt_Whr_Rpt(cSQLEXR, "ca_tax.prvabr", ref qc_jim);
                        if (qc_jim.Length == 0)
                        {
                            // No user selection: every province except the one stored as 'QC ' is
                            // kept, and qc_ckb stays false, so the labels read "(All Prov.)".
                            qc_jim = "Upper(ca_tax.prvabr) <> 'QC '";
                        }
                        else
                        {
                            string[] prvValArr = new string[2];
                            // A user selection is run against ca_tax to list which provinces it
                            // matches. Those names later choose which per-province account clauses
                            // are OR-ed together.
                            string prvQry = "Select ca_tax.prvabr from ca_tax Where " + qc_jim;
                            RowData prvRD = cSQLEXR.ReadData(prvQry);
                            List<string> prvData = prvRD.GetFieldData();
                            foreach (string prvRow in prvData)
                            {
                                // ConvertToStringArray returns fields from index 1, so index 1
                                // holds prvabr. Names are upper-cased and stored once each.
                                prvValArr = MBString.ConvertToStringArray(prvRow);
                                if (!qc_prvLst.Contains(prvValArr[1].ToUpper()))
                                {
                                    qc_prvLst.Add(prvValArr[1].ToUpper());
                                }
                            }
                            // An explicit selection means the totals are not for all provinces, so
                            // the plain labels are used.
                            qc_ckb = true;
                        }
                    }
                    else
                    {
                        // Drill-down province: single quotes are doubled before the value is
                        // placed inside the SQL literal.
                        qc_jim = "Upper(ca_tax.prvabr) = '" + qc_prv.ToUpper().Replace("'", "''") + " '";
                    }

                    GstStr = string.Empty;
                    GstRit = string.Empty;
                    // Keyed by province. qc_prvStrs holds the gtpdac clause, qc_jimStrs the ritcac
                    // clause, and qc_prvjimStrs the gtclac clause. The ledger sections look them
                    // up by province.
                    var qc_prvStrs = new Dictionary<string, string>();
                    var qc_jimStrs = new Dictionary<string, string>();
                    var qc_prvjimStrs = new Dictionary<string, string>();
                    GstItc = string.Empty;
                    string GstPbr = String.Empty;

                    GstPbr = "gtpdac,ritcac,gtclac,prvabr";
                    // Reads the three account columns and the province from ca_tax, filtered by
                    // the province clause. Ordering by prvabr puts all rows of a province next to
                    // each other, and the grouping loop below depends on that.
                    CntFld = "Select " + GstPbr + " from " + "ca_tax";
                    if (qc_jim.Length > 0)
                    {
                        CntFld += " Where " + qc_jim;
                    }
                    CntFld += " Order by ca_tax.prvabr";

                    string[] tmpValArr = new string[5];
                    RowData SQLRD = cSQLEXR.ReadData( CntFld);
                    List<string> fieldData = SQLRD.GetFieldData();
                    
                    // No tax rows: GstStr, GstItc and GstRit stay empty, and every ledger-based
                    // section in the period loop is skipped.
                    if (fieldData.Count > 0)
                    {
                        // orGTP, orRITC and orGst are the separators for the three overall lists.
                        // Each is empty before its first test and " Or " afterwards, so no list
                        // starts with Or.
                        string orGst = string.Empty;
                        string orGTP = string.Empty;
                        string orRITC = string.Empty;
                        // GTP, RITC and GTC record account numbers already written to the overall
                        // lists, so an account shared by several provinces appears once.
                        var GTP = new List<decimal>();
                        var RITC = new List<decimal>();
                        var GTC = new List<decimal>();
                        GstStr = "(";
                        GstItc = "(";
                        GstRit = "(";
                        int idx = 0;
                        string CrtPrv = string.Empty;

                        // The outer loop starts a new province group at the current row. The inner
                        // loop consumes rows while the province matches, so each province is
                        // handled in a single pass.
                        while (idx < fieldData.Count)
                        {
                            tmpValArr = MBString.ConvertToStringArray(fieldData[idx]);
                            string PrvStr = tmpValArr[4];

                            CrtPrv = PrvStr;
                            var myitarray = new List<decimal>();
                            var ritarray = new List<decimal>();
                            var itcarray = new List<decimal>();
                            // Per-province builders. Each one starts as "(", and only one that
                            // received a test is closed and stored.
                            string GstOr = "(";
                            string GstDt = "(";
                            string GstPs = "(";
                            string OrStr = string.Empty;
                            string OrFlt = string.Empty;
                            string OrPst = string.Empty;

                            while (PrvStr == CrtPrv)
                            {
                                // Fields 1 to 3 are gtpdac, ritcac and gtclac. The numeric value
                                // decides whether the account is set and whether it repeats, but
                                // the original text is what goes into the clause.
                                decimal pst = MBString.Str_Num_Val(tmpValArr[1]);
                                decimal itc = MBString.Str_Num_Val(tmpValArr[2]);
                                decimal rit = MBString.Str_Num_Val(tmpValArr[3]);

                                // gtpdac accounts feed GstStr and the province's GstOr. With
                                // provinces AB and ON both using account 2100, GstStr ends as
                                // "(lgtnln.lgract = 2100)" and both provinces store that same
                                // clause.
                                if (pst > 0)
                                {
                                    if (!GTP.Contains(pst))
                                    {
                                        GstStr += orGTP + "lgtnln.lgract = " + tmpValArr[1];
                                        orGTP = " Or ";
                                        GTP.Add(pst);
                                    }
                                    if (!myitarray.Contains(pst))
                                    {
                                        GstOr += OrStr + "lgtnln.lgract = " + tmpValArr[1];
                                        OrStr = " Or ";
                                        myitarray.Add(pst);
                                    }
                                }
                                // ritcac accounts feed GstItc overall and the province's GstDt.
                                if (itc > 0)
                                {
                                    if (!RITC.Contains(itc))
                                    {
                                        GstItc += orRITC + "lgtnln.lgract = " + tmpValArr[2];
                                        orRITC = " Or ";
                                        RITC.Add(itc);
                                    }
                                    if (!ritarray.Contains(itc))
                                    {
                                        GstDt += OrFlt + "lgtnln.lgract = " + tmpValArr[2];
                                        OrFlt = " Or ";
                                        myitarray.Add(pst);
                                    }
                                }
                                // gtclac accounts feed GstRit overall and the province's GstPs,
                                // each added at most once per list.
                                if (rit > 0)
                                {
                                    if (!GTC.Contains(rit))
                                    {
                                        GstRit += orGst + "lgtnln.lgract = " + tmpValArr[3];
                                        orGst = " Or ";
                                        GTC.Add(rit);
                                    }
                                    if (!itcarray.Contains(rit))
                                    {
                                        GstPs += OrPst + "lgtnln.lgract = " + tmpValArr[3];
                                        OrPst = " Or ";
                                        itcarray.Add(rit);
                                    }
                                }
                                // Moves to the next row and reads its province. At the end of the
                                // data the sentinel "-1" ends the current group and, through idx,
                                // the outer loop.
                                idx++;
                                if (idx < fieldData.Count)
                                {
                                    tmpValArr = MBString.ConvertToStringArray(fieldData[idx]);
                                    PrvStr = tmpValArr[4];
                                }
                                else
                                    PrvStr = "-1";
                            }

                            if (GstOr != "(")
                            {
                                // The closed clause is both stored under the province and kept in
                                // GstOr, because the assignment expression is the value passed to
                                // Add.
                                qc_prvStrs.Add(CrtPrv, GstOr = GstOr + ")");
                            }
                            if (GstDt != "(")
                            {
                                qc_jimStrs.Add(CrtPrv, GstDt = GstDt + ")");
                            }
                            if (GstPs != "(")
                            {
                                qc_prvjimStrs.Add(CrtPrv, GstPs = GstPs + ")");
                            }
                        }
                        // GstStr is closed without a test. The other two lists are emptied when no
                        // account was added, so their sections are skipped.
                        GstStr += ")";
                        if (GstItc == "(")
                        {
                            GstItc = string.Empty;
                        }
                        else
                        {
                            GstItc += ")";
                        }
                        if (GstRit == "(")
                        {
                            GstRit = string.Empty;
                        }
                        else
                        {
                            GstRit += ")";
                        }
                    }
                    // Grand totals across all periods. CltTot, CltGst and CltHst receive net,
                    // GST-plus-HST and PST of collected invoices; CltPst receives other potential
                    // collected; CltItcTot and CltItcGst receive ITC net and tax; CltItcPst
                    // receives other potential ITC; CltRit receives the RITC figures; CltItcHst
                    // receives other potential RITC.
                    decimal CltTot = 0;
                    decimal CltGst = 0;
                    decimal CltPst = 0;
                    decimal CltHst = 0;
                    decimal CltItcTot = 0;
                    decimal CltItcGst = 0;
                    decimal CltItcPst = 0;
                    decimal CltItcHst = 0;
                    decimal CltRit = 0;

                    // Each period from StrPer to EndPer is reported separately against StrYr. For
                    // example, periods 4 to 6 give three period sections, each followed by the
                    // same group of subsections.
                    for (int ActPrd = StrPer; ActPrd <= EndPer; ActPrd++)
                    {
                        // Period accumulators, reset for each period. Their names do not match
                        // their contents one to one; the assignments below show what each one
                        // receives.
                        decimal GstAmt = 0;
                        decimal GstAmtr = 0;
                        decimal PstAmt = 0;
                        decimal HstAmt = 0;
                        decimal ItcTotal = 0;
                        decimal ItcGst = 0;
                        decimal ItcPst = 0;
                        decimal ItcHst = 0;
                        decimal Ritc = 0;

                        string actPer = string.Empty;
                        // A period without an entry, such as one above 12, gets a null label,
                        // because TryGetValue sets the out value to its default.
                        actPer_mthName.TryGetValue(ActPrd, out actPer);
                        Lst_Itm[1] = actPer;
                        // Prints the period heading from RptLns[2] in both layouts.
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[2], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);

                        if (GlobalValues.RptCk1 == 0)
                        {
                            Lst_Itm[1] = "Collected";
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                        }
                        // The receivables query filters on actrec.state_, so the province clause
                        // is rebuilt for that column. The default again leaves out 'QC '.
                        if (qc_prv.Length == 0)
                        {
                            ReportObjects.DataField1[2] = "actrec.state_";
                            qc_jim = string.Empty;
                            ReportUtilities.Rpt_Whr_Rpt(cSQLEXR, "actrec.state_", ref qc_jim);
                            if (qc_jim.Length == 0)
                            {
                                qc_jim = "Upper(actrec.state_) <> 'QC '";
                            }
                        }
                        else
                        {
                            qc_jim = "Upper(actrec.state_) = '" + qc_prv.ToUpper().Replace("'", "''") + " '";
                        }

                        // The selected columns arrive as fields 1 to 9: billed amount, record
                        // number, invoice number, job number, job name, GST, PST, HST and ledger
                        // account.
                        GstPbr = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                        // Only invoices with status below 5, with a ledger record, and posted in
                        // this period and year are read.
                        CntFld = "Select " + GstPbr + " from " + "acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + ActPrd.ToString() + " And acrinv.postyr = " + StrYr.ToString();
                        if (qc_jim.Length > 0)
                        {
                            CntFld = CntFld + " And " + qc_jim;
                        }
                        // The grouping loop below merges only consecutive rows with the same
                        // invoice number, so it depends on the lines of one invoice arriving
                        // together in this order.
                        CntFld += " Order By acrinv.jobnum,acrinv.invdte";
                        bool EnforcAltYrs = false;

                        tmpValArr = new string[10];
                        RowData newSQLRD = cSQLEXR.ReadData( CntFld, EnforcAltYrs);
                        List<string> invalData = newSQLRD.GetFieldData();

                        if (invalData.Count > 0)
                        {

                            int idx = 0;
                            while (idx < invalData.Count)
                            {
                                tmpValArr = MBString.ConvertToStringArray(invalData[idx]);
                                // The name column shows job number and job name, for example "120
                                // - Main St"; slots 2 and 3 take record and invoice number from
                                // the group's first row.
                                Lst_Itm[1] = tmpValArr[4] + " - " + tmpValArr[5];
                                Lst_Itm[2] = tmpValArr[2];
                                Lst_Itm[3] = tmpValArr[3];
                                decimal InvNum = MBString.Str_Num_Val(tmpValArr[2]);
                                decimal InvCur = InvNum;
                                decimal QbrAmt = 0;
                                decimal QbrGst = 0;
                                decimal QbrPst = 0;

                                // Sums the lines of one invoice. With lines of invoice 501 billing
                                // 100 and 50, followed by a row for 502, QbrAmt ends at 150 and
                                // idx stops at the 502 row, where the outer loop picks up.
                                while (InvNum == InvCur)
                                {
                                    decimal BllAmt = MBString.Str_Num_Val(tmpValArr[1]);
                                    decimal ActCde = MBString.Str_Num_Val(tmpValArr[9]);
                                    // A line counts only if its billed amount is non-zero and its
                                    // ledger account's acttyp, looked up in lgract for every line,
                                    // is not 1.
                                    if (BllAmt != 0 && MBString.Str_Num_Val(MiddleMan.GetField(cSQLEXR, "lgract", "acttyp", ActCde.ToString(), "recnum")) != 1)
                                    {
                                        QbrAmt += BllAmt;
                                        // GST and HST are added into one figure, and PST is kept
                                        // separately.
                                        QbrGst += (MBString.Str_Num_Val(tmpValArr[6])) + (MBString.Str_Num_Val(tmpValArr[8]));
                                        QbrPst += (MBString.Str_Num_Val(tmpValArr[7]));
                                    }
                                    idx++;
                                    if (idx < invalData.Count)
                                    {
                                        tmpValArr = MBString.ConvertToStringArray(invalData[idx]);
                                        InvCur = MBString.Str_Num_Val(tmpValArr[2]);
                                    }
                                    else
                                        InvCur = -1;
                                }

                                // Invoices whose counted lines total zero print nothing and add
                                // nothing.
                                if (QbrAmt != 0)
                                {
                                    Lst_Itm[4] = MBString.Str_Fmt_Num(QbrAmt);
                                    Lst_Itm[5] = MBString.Str_Fmt_Num(QbrGst);
                                    Lst_Itm[6] = MBString.Str_Fmt_Num(QbrPst);
                                    // Totals add the values parsed back from the formatted text in
                                    // Lst_Itm, not the raw sums. GstAmt and CltTot take the net
                                    // amount, PstAmt and CltGst the GST-plus-HST figure, and
                                    // HstAmt and CltHst the PST figure.
                                    GstAmt += MBString.Str_Num_Val(Lst_Itm[4]);
                                    CltTot += MBString.Str_Num_Val(Lst_Itm[4]);
                                    PstAmt += MBString.Str_Num_Val(Lst_Itm[5]);
                                    CltGst += MBString.Str_Num_Val(Lst_Itm[5]);
                                    HstAmt += MBString.Str_Num_Val(Lst_Itm[6]);
                                    CltHst += MBString.Str_Num_Val(Lst_Itm[6]);

                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        // Rpt_Wid_Orp is called before each detail row. When
                                        // RptHdr then has the same length as the global header,
                                        // the section heading is printed again with "- Continued"
                                        // before the row.
                                        ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] lst_aux = new string[2];
                                            lst_aux[1] = "Collected - Continued";
                                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        }
                                        // Slots 1 to 6 are printed in the job/vendor, record,
                                        // invoice, net, HST and PST columns of detail line
                                        // RptLns[4].
                                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        // Rpt_Whr_Fld receives the rows just written, so the next
                                        // two calls can attach drill-down targets to them.
                                        Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                        // The row is linked to its invoice record through
                                        // acrinv.recnum, and the extra arguments on the second
                                        // call link its job column to actrec.recnum.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "acrinv.recnum", "lgrtrn*recnum");
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "actrec.recnum", "lgrtrn*jobvnd", "", "", true);
                                    }


                                }
                            }
                        }
                        // Service invoices are filtered on srvinv.state_, with the same default
                        // exclusion of 'QC '.
                        if (qc_prv.Length == 0)
                        {
                            ReportObjects.DataField1[2] = "srvinv.state_";
                            qc_jim = string.Empty;
                            ReportUtilities.Rpt_Whr_Rpt(cSQLEXR, "srvinv.state_", ref qc_jim);
                            if (qc_jim.Length == 0)
                            {
                                qc_jim = "Upper(srvinv.state_) <> 'QC '";
                            }
                        }
                        else
                        {
                            qc_jim = "Upper(srvinv.state_) = '" + qc_prv.ToUpper().Replace("'", "''") + " '";
                        }
                        // Same layout as the receivables query: extended price, record, invoice,
                        // client number, client name, GST, PST, HST and account number.
                        GstPbr = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                        CntFld = "Select " + GstPbr + " from " + "srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + ActPrd.ToString() + " And srvinv.postyr = " + StrYr.ToString();
                        if (qc_jim.Length > 0)
                        {
                            CntFld = CntFld + " And " + qc_jim;
                        }
                        CntFld += " Order By srvinv.clnnum,srvinv.invdte";

                        tmpValArr = new string[10];
                        RowData newSQLRD_srvinv = cSQLEXR.ReadData( CntFld, EnforcAltYrs);
                        List<string> srvalData = newSQLRD_srvinv.GetFieldData();

                        if (srvalData.Count > 0)
                        {
                            int idx = 0;
                            while (idx < srvalData.Count)
                            {
                                tmpValArr = MBString.ConvertToStringArray(srvalData[idx]);
                                Lst_Itm[1] = tmpValArr[4] + " - " + tmpValArr[5];
                                Lst_Itm[2] = tmpValArr[2];
                                Lst_Itm[3] = tmpValArr[3];
                                decimal InvNum = MBString.Str_Num_Val(tmpValArr[2]);
                                decimal InvCur = InvNum;
                                decimal QbrAmt = 0;
                                decimal QbrGst = 0;
                                decimal QbrPst = 0;

                                // Same grouping as for receivable invoices. Here InvNum is moved
                                // to the next row while InvCur keeps the first number, so the loop
                                // test compares the same two values in reverse roles.
                                while (InvNum == InvCur)
                                {
                                    decimal BllAmt = MBString.Str_Num_Val(tmpValArr[1]);
                                    decimal ActCde = MBString.Str_Num_Val(tmpValArr[9]);
                                    if (BllAmt != 0 && MBString.Str_Num_Val(MiddleMan.GetField(cSQLEXR, "lgract", "acttyp", ActCde.ToString(), "recnum")) != 1)
                                    {
                                        QbrAmt += BllAmt;
                                        QbrGst += (MBString.Str_Num_Val(tmpValArr[6])) + (MBString.Str_Num_Val(tmpValArr[8]));
                                        QbrPst += (MBString.Str_Num_Val(tmpValArr[7]));
                                    }
                                    idx++;
                                    if (idx < srvalData.Count)
                                    {
                                        tmpValArr = MBString.ConvertToStringArray(srvalData[idx]);
                                        InvNum = MBString.Str_Num_Val(tmpValArr[2]);
                                    }
                                    else
                                        InvNum = -1;
                                }

                                // Service invoice totals go into the same period and grand
                                // accumulators as receivables, so "Collected" covers both sources.
                                if (QbrAmt != 0)
                                {
                                    Lst_Itm[4] = MBString.Str_Fmt_Num(QbrAmt);
                                    Lst_Itm[5] = MBString.Str_Fmt_Num(QbrGst);
                                    Lst_Itm[6] = MBString.Str_Fmt_Num(QbrPst);
                                    GstAmt += MBString.Str_Num_Val(Lst_Itm[4]);
                                    CltTot += MBString.Str_Num_Val(Lst_Itm[4]);
                                    PstAmt += MBString.Str_Num_Val(Lst_Itm[5]);
                                    CltGst += MBString.Str_Num_Val(Lst_Itm[5]);
                                    HstAmt += MBString.Str_Num_Val(Lst_Itm[6]);
                                    CltHst += MBString.Str_Num_Val(Lst_Itm[6]);

                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] lst_aux = new string[2];
                                            lst_aux[1] = "Collected - Continued";
                                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        }
                                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                        // The row is linked to the service invoice and, through
                                        // reccln.recnum, to the client.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "srvinv.recnum", "lgrtrn*recnum");
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "reccln.recnum", "lgrtrn*jobvnd", "", "", true);

                                    }
                                }
                            }
                        }

                        // In detail mode a spacer line from RptLns[5] comes first. The subtotal
                        // uses RptLns[6] in detail mode and RptLns[7] in summary mode.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[5], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                            Lst_Itm[1] = "Collected Subtotal:";
                        }
                        else
                        {
                            Lst_Itm[1] = "Collected";
                        }
                        // Subtotal columns: net, GST plus HST, and PST for the period, formatted
                        // as currency.
                        Lst_Itm[2] = MBString.Str_Fmt_Cur(GstAmt);
                        Lst_Itm[3] = MBString.Str_Fmt_Cur(PstAmt);
                        Lst_Itm[4] = MBString.Str_Fmt_Cur(HstAmt);
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                        }
                        else
                        {
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                        }
                    	
                        // Other potential collected reads ledger lines on the gtclac accounts. It
                        // runs only when ca_tax gave at least one such account.
                        if (GstRit.Length > 0)
                        {
                            // Without a drill-down province, the gtclac clauses of the selected
                            // provinces are OR-ed together. With no selection, qc_prvLst is empty,
                            // and qc_jim stays empty, so no province filter is added.
                            if (qc_prv.Length == 0)
                            {
                                qc_jim = string.Empty;
                                string orstr = string.Empty;
                                foreach (string prv in qc_prvLst)
                                {
                                    string prv_jim;
                                    if (qc_prvjimStrs.TryGetValue(prv.ToUpper(), out prv_jim))
                                    {
                                        qc_jim += orstr + prv_jim;
                                        orstr = " Or ";
                                    }
                                }
                            }
                            else
                            {
                                string qc_tstr;
                                // A drill-down province uses its own gtclac clause when it has
                                // one.
                                if (qc_prvjimStrs.TryGetValue(qc_prv.ToUpper(), out qc_tstr))
                                    qc_jim = qc_tstr;
                            }
                            GstPbr = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";

                            // Only ledger transactions with source 1 to 4, status below 3, and
                            // posted in this period and year on the gtclac accounts are read.
                            CntFld = "Select " + GstPbr + " from " + "lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + ActPrd.ToString() + " And lgrtrn.status < 3 And " + GstRit + " And lgrtrn.postyr = " + StrYr.ToString();
                            if (qc_jim.Length > 0)
                            {
                                CntFld = CntFld + " And " + qc_jim;
                            }
                            CntFld += " Order By lgrtrn.trndte";

                            tmpValArr = new string[6];
                            RowData newSQLRD_lgrtrn = cSQLEXR.ReadData(CntFld, EnforcAltYrs);
                            List<string> intRetDat = newSQLRD_lgrtrn.GetFieldData();

                            // Heading, rows and subtotal appear only when the query returned rows.
                            if (intRetDat.Count > 0)
                            {

                                if (GlobalValues.RptCk1 == 0)
                                {
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential Collected";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential Collected (All Prov.)";
                                    }
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                                foreach (string qryst in intRetDat)
                                {
                                    tmpValArr = MBString.ConvertToStringArray(qryst);
                                    // Each ledger line counts as debit minus credit, for example
                                    // 250 debit and 40 credit give 210. Lines that net to zero are
                                    // skipped.
                                    decimal BllAmt = MBString.Str_Num_Val(tmpValArr[1]) - MBString.Str_Num_Val(tmpValArr[5]);
                                    if (BllAmt != 0)
                                    {
                                        tmpValArr = MBString.ConvertToStringArray(qryst);
                                        Lst_Itm[1] = tmpValArr[2];
                                        Lst_Itm[2] = tmpValArr[4];
                                        Lst_Itm[3] = tmpValArr[3];
                                        Lst_Itm[4] = string.Empty;
                                        Lst_Itm[5] = MBString.Str_Fmt_Num(BllAmt);
                                        Lst_Itm[6] = string.Empty;
                                        // The net goes into the middle tax column and into GstAmtr
                                        // and CltPst. Net and PST columns are left blank for these
                                        // rows.
                                        GstAmtr += MBString.Str_Num_Val(Lst_Itm[5]);
                                        CltPst += MBString.Str_Num_Val(Lst_Itm[5]);
                                        
                                        if (GlobalValues.RptCk1 == 0)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                            if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                            {
                                                string[] lst_aux = new string[2];
                                                if (qc_ckb)
                                                {
                                                    lst_aux[1] = "Other Potential Collected - Continued";
                                                }
                                                else
                                                {
                                                    lst_aux[1] = "Other Potential Collected (All Prov.) - Continued";
                                                }
                                                ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                            }
                                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                            Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                            // Ledger rows link to their transaction through
                                            // lgrtrn.recnum only. They have no job or vendor link.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "lgrtrn.recnum", "lgrtrn*recnum");
                                        }
                                    }
                                }
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[5], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential Collected Subtotal:";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential Collected Subtotal (All Prov.):";
                                    }
                                }
                                else
                                {
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential Collected";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential Collected (All Prov.)";
                                    }
                                }

                                // Only the middle column carries a figure in this subtotal; the
                                // other two print "N/A".
                                Lst_Itm[2] = "N/A";
                                Lst_Itm[3] = MBString.Str_Fmt_Num(GstAmtr);
                                Lst_Itm[4] = "N/A";

                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        // In detail mode the ITC section heading is printed once per period,
                        // before its ledger and payable parts.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            Lst_Itm[1] = "ITC";
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                        }
                        // Ledger ITC on the gtpdac accounts, with the province clause built from
                        // qc_prvStrs in the same way as above.
                        if (GstStr.Length > 0)
                        {
                            if (qc_prv.Length == 0)
                            {
                                qc_jim = string.Empty;
                                string orstr = string.Empty;
                                foreach (string prv in qc_prvLst)
                                {
                                    string prv_jim;
                                    if (qc_prvStrs.TryGetValue(prv.ToUpper(), out prv_jim))
                                    {
                                        qc_jim += orstr + prv_jim;
                                        orstr = " Or ";
                                    }
                                }
                            }
                            else
                            {
                                string qc_tstr;
                                if (qc_prvStrs.TryGetValue(qc_prv.ToUpper(), out qc_tstr))
                                    qc_jim = qc_tstr;
                            }
                            GstPbr = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                            // Reads transactions from source 26 with no vendor, or from source 34,
                            // on the gtpdac accounts for this period and year.
                            CntFld = "Select " + GstPbr + " from " + "lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34) And lgrtrn.actprd = " + ActPrd.ToString() + " And lgrtrn.status < 3 And " + GstStr + " And lgrtrn.postyr = " + StrYr.ToString();
                            if (qc_jim.Length > 0)
                            {
                                CntFld = CntFld + " And " + qc_jim;
                            }
                            CntFld += " Order By lgrtrn.trndte";

                            tmpValArr = new string[6];
                            RowData rdForLgtrn = cSQLEXR.ReadData( CntFld, EnforcAltYrs);
                            List<string> rdForLgtrnfD = rdForLgtrn.GetFieldData();

                            foreach (string qryst in rdForLgtrnfD)
                            {
                                tmpValArr = MBString.ConvertToStringArray(qryst);
                                // Debit minus credit goes into the middle column. ItcGst and
                                // CltItcGst add the raw decimal here, not the value parsed back
                                // from the text.
                                decimal BllAmt = MBString.Str_Num_Val(tmpValArr[1]) - MBString.Str_Num_Val(tmpValArr[5]);

                                if (BllAmt != 0)
                                {
                                    Lst_Itm[1] = tmpValArr[2];
                                    Lst_Itm[2] = tmpValArr[4];
                                    Lst_Itm[3] = tmpValArr[3];
                                    Lst_Itm[4] = string.Empty;
                                    Lst_Itm[5] = MBString.Str_Fmt_Num(BllAmt);
                                    Lst_Itm[6] = string.Empty;
                                    ItcGst += BllAmt;
                                    CltItcGst += BllAmt;

                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] lst_aux = new string[2];
                                            lst_aux[1] = "ITC - Continued";
                                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        }

                                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "lgrtrn.recnum", "lgrtrn*recnum");
                                    }
                                }
                            }
                        }
                        // Ledger RITC on the ritcac accounts, with the province clause taken from
                        // qc_jimStrs.
                        if (GstItc.Length > 0)
                        {
                            if (qc_prv.Length == 0)
                            {
                                qc_jim = string.Empty;
                                string orstr = string.Empty;
                                foreach (string prv in qc_prvLst)
                                {
                                    string prv_jim;
                                    if (qc_jimStrs.TryGetValue(prv.ToUpper(), out prv_jim))
                                    {
                                        qc_jim += orstr + prv_jim;
                                        orstr = " Or ";
                                    }
                                }
                            }
                            else
                            {
                                string qc_tstr;
                                if (qc_jimStrs.TryGetValue(qc_prv.ToUpper(), out qc_tstr))
                                    qc_jim = qc_tstr;
                            }

                            GstPbr = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                            // Same sources as the ledger ITC query above, but only the credit
                            // amount is read.
                            CntFld = "Select " + GstPbr + " from " + "lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where ((lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0) Or lgrtrn.srcnum = 34) And lgrtrn.actprd = " + ActPrd.ToString() + " And lgrtrn.status < 3 And " + GstItc + " And lgrtrn.postyr = " + StrYr.ToString();
                            if (qc_jim.Length > 0)
                            {
                                CntFld = CntFld + " And " + qc_jim;
                            }
                            CntFld += " Order By lgrtrn.trndte";

                            tmpValArr = new string[5];
                            RowData RDForLgtrn = cSQLEXR.ReadData( CntFld, EnforcAltYrs);
                            List<string> RDLgtrn = RDForLgtrn.GetFieldData();
                            foreach (string qryst in RDLgtrn)
                            {
                                tmpValArr = MBString.ConvertToStringArray(qryst);
                                // Only the credit counts here. It is printed in the last column
                                // and added to ItcHst and CltRit, which also feed the RITC grand
                                // total and the balance.
                                decimal BllAmt = MBString.Str_Num_Val(tmpValArr[1]);
                                if (BllAmt != 0)
                                {
                                    Lst_Itm[1] = tmpValArr[2];
                                    Lst_Itm[2] = tmpValArr[4];
                                    Lst_Itm[3] = tmpValArr[3];
                                    Lst_Itm[4] = string.Empty;
                                    Lst_Itm[5] = string.Empty;
                                    Lst_Itm[6] = MBString.Str_Fmt_Num(BllAmt);
                                    ItcHst += BllAmt;
                                    CltRit += BllAmt;

                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                        if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                        {
                                            string[] lst_aux = new string[2];
                                            lst_aux[1] = "ITC - Continued";
                                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        }
                                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                        Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "lgrtrn.recnum", "lgrtrn*recnum");
                                    }
                                }

                            }
                        }

                        // Payable invoices are filtered through their tax code's province in
                        // ca_tax rather than a state column, with the same default exclusion of
                        // 'QC '.
                        if (qc_prv.Length == 0)
                        {
                            ReportObjects.DataField1[2] = "ca_tax.prvabr";
                            qc_jim = string.Empty;
                            ReportUtilities.Rpt_Whr_Rpt(cSQLEXR, "ca_tax.prvabr", ref qc_jim);
                            if (qc_jim.Length == 0)
                            {
                                qc_jim = "Upper(ca_tax.prvabr) <> 'QC '";
                            }
                        }
                        else
                        {
                            qc_jim = "Upper(ca_tax.prvabr) = '" + qc_prv.ToUpper().Replace("'", "''") + " '";
                        }
                        GstPbr = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.rcpamt";
                        // Fields 1 to 9 are invoice amount, record, invoice number, vendor number,
                        // vendor name, GST, PST, HST and rcpamt. The tax code join keeps only
                        // invoices whose taxcde matches a ca_tax record.
                        CntFld = "Select " + GstPbr + " from " + "acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + ActPrd.ToString() + " And acpinv.postyr = " + StrYr.ToString();
                        if (qc_jim.Length > 0)
                        {
                            CntFld = CntFld + " And " + qc_jim;
                        }
                        CntFld += " Order By acpinv.vndnum,acpinv.invdte";

                        tmpValArr = new string[10];
                        RowData RDForACPINV = cSQLEXR.ReadData( CntFld, EnforcAltYrs);
                        List<string> LstRDForInv = RDForACPINV.GetFieldData();
                        // Unlike the invoice sections, every payable row is printed and totalled
                        // on its own, with no grouping and no zero-amount test.
                        foreach (string qryst in LstRDForInv)
                        {
                            tmpValArr = MBString.ConvertToStringArray(qryst);
                            Lst_Itm[1] = tmpValArr[4] + " - " + tmpValArr[5];
                            Lst_Itm[2] = tmpValArr[2];
                            Lst_Itm[3] = tmpValArr[3];
                            Lst_Itm[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(tmpValArr[1]));
                            // GST and HST are combined into the middle column, as for collected
                            // invoices.
                            Lst_Itm[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(tmpValArr[6]) + MBString.Str_Num_Val(tmpValArr[8]));
                            // A zero rcpamt prints "N/A" in the last column. A non-zero one is
                            // shown there and is added to ItcHst and CltRit.
                            if (MBString.Str_Num_Val(tmpValArr[9]) != 0)
                            {
                                Lst_Itm[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(tmpValArr[9]));
                            }
                            else
                            {
                                Lst_Itm[6] = "N/A";
                            }
                            // Net goes into ItcTotal and CltItcTot, and GST plus HST into ItcGst
                            // and CltItcGst, again using the values parsed back from the formatted
                            // text.
                            ItcTotal += MBString.Str_Num_Val(Lst_Itm[4]);
                            CltItcTot += MBString.Str_Num_Val(Lst_Itm[4]);
                            ItcGst += MBString.Str_Num_Val(Lst_Itm[5]);
                            CltItcGst += MBString.Str_Num_Val(Lst_Itm[5]);
                            ItcHst += MBString.Str_Num_Val(Lst_Itm[6]);
                            CltRit += MBString.Str_Num_Val(Lst_Itm[6]);

                            if (GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                {
                                    string[] lst_aux = new string[2];
                                    lst_aux[1] = "ITC - Continued";
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                                ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                // The row is linked to the payable invoice and, through
                                // actpay.recnum, to the vendor.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "acpinv.recnum", "lgrtrn*recnum");
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "actpay.recnum", "lgrtrn*jobvnd", "", "", true);
                            }
                        }
                        // The ITC subtotal combines ledger ITC, ledger RITC and payable invoices
                        // for the period, laid out like the collected subtotal.
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[5], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                            Lst_Itm[1] = "ITC Subtotal:";
                        }
                        else
                        {
                            Lst_Itm[1] = "ITC";
                        }
                        Lst_Itm[2] = MBString.Str_Fmt_Cur(ItcTotal);
                        Lst_Itm[3] = MBString.Str_Fmt_Cur(ItcGst);
                        Lst_Itm[4] = MBString.Str_Fmt_Cur(ItcHst);
                        if (GlobalValues.RptCk1 == 0)
                        {
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                        }
                        else
                        {
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                        }

                        // Other potential ITC reads the gtpdac accounts, but from transaction
                        // sources 1 to 4 instead of 26 and 34.
                        if (GstStr.Length > 0)
                        {
                            if (qc_prv.Length == 0)
                            {
                                qc_jim = string.Empty;
                                string orstr = string.Empty;
                                foreach (string prv in qc_prvLst)
                                {
                                    string prv_jim;
                                    if (qc_prvStrs.TryGetValue(prv.ToUpper(), out prv_jim))
                                    {
                                        qc_jim += orstr + prv_jim;
                                        orstr = " Or ";
                                    }
                                }
                            }
                            else
                            {
                                string qc_tstr;
                                if (qc_prvStrs.TryGetValue(qc_prv.ToUpper(), out qc_tstr))
                                    qc_jim = qc_tstr;
                            }
                            GstPbr = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.crdamt";
                            CntFld = "Select " + GstPbr + " from " + "lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 4 And lgrtrn.actprd = " + ActPrd.ToString() + " And lgrtrn.status < 3 And " + GstStr + " And lgrtrn.postyr = " + StrYr.ToString();
                            if (qc_jim.Length > 0)
                            {
                                CntFld = CntFld + " And " + qc_jim;
                            }
                            CntFld += " Order By lgrtrn.trndte";

                            tmpValArr = new string[6];
                            RowData RDLgtrn = cSQLEXR.ReadData( CntFld, EnforcAltYrs);
                            List<string> lgtrnRD = RDLgtrn.GetFieldData();
                            if (lgtrnRD.Count > 0)
                            {

                                if (GlobalValues.RptCk1 == 0)
                                {
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential ITC";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential ITC (All Prov.)";
                                    }
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                                foreach (string qryst in lgtrnRD)
                                {
                                    tmpValArr = MBString.ConvertToStringArray(qryst);
                                    // Debit minus credit again. Non-zero lines go into ItcPst and
                                    // CltItcPst and are shown in the middle column.
                                    decimal BllAmt = MBString.Str_Num_Val(tmpValArr[1]) - MBString.Str_Num_Val(tmpValArr[5]);
                                    if (BllAmt != 0)
                                    {
                                        tmpValArr = MBString.ConvertToStringArray(qryst);
                                        Lst_Itm[1] = tmpValArr[2];
                                        Lst_Itm[2] = tmpValArr[4];
                                        Lst_Itm[3] = tmpValArr[3];
                                        Lst_Itm[4] = string.Empty;
                                        Lst_Itm[5] = MBString.Str_Fmt_Num(BllAmt);
                                        Lst_Itm[6] = string.Empty;
                                        ItcPst += MBString.Str_Num_Val(Lst_Itm[5]);
                                        CltItcPst += MBString.Str_Num_Val(Lst_Itm[5]);

                                        if (GlobalValues.RptCk1 == 0)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                            if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                            {
                                                string[] lst_aux = new string[2];
                                                if (qc_ckb)
                                                {
                                                    lst_aux[1] = "Other Potential ITC - Continued";
                                                }
                                                else
                                                {
                                                    lst_aux[1] = "Other Potential ITC (All Prov.) - Continued";
                                                }
                                                ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                            }
                                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                            Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "lgrtrn.recnum", "lgrtrn*recnum");
                                        }
                                    }
                                }
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[5], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential ITC Subtotal:";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential ITC Subtotal (All Prov.):";
                                    }
                                }
                                else
                                {
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential ITC";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential ITC (All Prov.)";
                                    }
                                }
                                // Only the middle column carries the other potential ITC subtotal;
                                // the outer columns print "N/A".
                                Lst_Itm[2] = "N/A";
                                Lst_Itm[3] = MBString.Str_Fmt_Num(ItcPst);
                                Lst_Itm[4] = "N/A";
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                            }
                        }
                        // Line RptLns[1] closes the collected and ITC part of the period.
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[1], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);

                        // Other potential RITC reads the ritcac accounts from transaction sources
                        // 3 and 4 only, using the credit amount.
                        if (GstItc.Length > 0)
                        {
                            if (qc_prv.Length == 0)
                            {
                                qc_jim = string.Empty;
                                string orstr = string.Empty;
                                foreach (string prv in qc_prvLst)
                                {
                                    string prv_jim;
                                    if (qc_jimStrs.TryGetValue(prv.ToUpper(), out prv_jim))
                                    {
                                        qc_jim += orstr + prv_jim;
                                        orstr = " Or ";
                                    }
                                }
                            }
                            else
                            {
                                string qc_tstr;
                                if (qc_jimStrs.TryGetValue(qc_prv.ToUpper(), out qc_tstr))
                                    qc_jim = qc_tstr;
                            }
                            GstPbr = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                            CntFld = "Select " + GstPbr + " from " + "lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 3 And 4 And lgrtrn.actprd = " + ActPrd.ToString() + " And lgrtrn.status < 3 And " + GstItc + " And lgrtrn.postyr = " + StrYr.ToString();
                            if (qc_jim.Length > 0)
                            {
                                CntFld = CntFld + " And " + qc_jim;
                            }
                            CntFld += " Order By lgrtrn.trndte";

                            tmpValArr = new string[5];
                            RowData lgtrnRD = cSQLEXR.ReadData( CntFld, EnforcAltYrs);
                            List<string> LgtrnRDFieldData = lgtrnRD.GetFieldData();
                            if (LgtrnRDFieldData.Count > 0)
                            {
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential RITC";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential RITC (All Prov.)";
                                    }
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                                foreach (string qryst in LgtrnRDFieldData)
                                {
                                    tmpValArr = MBString.ConvertToStringArray(qryst);
                                    // Lines with a zero credit are skipped. The credit goes into
                                    // the last column and into Ritc and CltItcHst.
                                    if (MBString.Str_Num_Val(tmpValArr[1]) != 0)
                                    {
                                        Lst_Itm[1] = tmpValArr[2];
                                        Lst_Itm[2] = tmpValArr[4];
                                        Lst_Itm[3] = tmpValArr[3];
                                        Lst_Itm[4] = string.Empty;
                                        Lst_Itm[5] = string.Empty;
                                        Lst_Itm[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(tmpValArr[1]));
                                        Ritc += MBString.Str_Num_Val(Lst_Itm[6]);
                                        CltItcHst += MBString.Str_Num_Val(Lst_Itm[6]);

                                        if (GlobalValues.RptCk1 == 0)
                                        {
                                            ReportUtilities.Rpt_Wid_Orp(cSQLEXR, "3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref CntItm);
                                            if (RptHdr.Length == GlobalValues.RptHdr.Length)
                                            {
                                                string[] lst_aux = new string[2];
                                                if (qc_ckb)
                                                {
                                                    lst_aux[1] = "Other Potential RITC - Continued";
                                                }
                                                else
                                                {
                                                    lst_aux[1] = "Other Potential RITC (All Prov.) - Continued";
                                                }
                                                ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*headin", RptLns[3], lst_aux, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                            }
                                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,", RptLns[4], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                            Rpt_Whr_Fld = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, RptHdr, ref RptLns_Idx);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], Rpt_Whr_Fld, mDrillDownController, ref RptLns_Idx, "lgrtrn.recnum", "lgrtrn*recnum");
                                        }
                                    }
                                }
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[5], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential RITC Subtotal:";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential RITC (All Prov.) Subtotal:";
                                    }
                                }
                                else
                                {
                                    if (qc_ckb)
                                    {
                                        Lst_Itm[1] = "Other Potential RITC";
                                    }
                                    else
                                    {
                                        Lst_Itm[1] = "Other Potential RITC (All Prov.)";
                                    }
                                }
                                // The period's Ritc total is printed in the middle column of this
                                // subtotal, even though the detail rows used the last column.
                                Lst_Itm[2] = "N/A";
                                Lst_Itm[3] = MBString.Str_Fmt_Num(Ritc);
                                Lst_Itm[4] = "N/A";
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                                else
                                {
                                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                                }
                            }
                            // A second RptLns[1] line is printed only when this RITC part ran.
                            ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[1], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                        }
                    }

                    // After the period loop, grand totals print on RptLns[8] in this order:
                    // collected, other potential collected, ITC, other potential ITC, RITC and
                    // other potential RITC. The "other" and RITC lines appear only when their
                    // total is non-zero.
                    Lst_Itm[1] = "Grand Total Collected";
                    Lst_Itm[2] = MBString.Str_Fmt_Cur(CltTot);
                    Lst_Itm[3] = MBString.Str_Fmt_Cur(CltGst);
                    Lst_Itm[4] = MBString.Str_Fmt_Cur(CltHst);
                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    if (CltPst != 0)
                    {
                        if (qc_ckb)
                        {
                            Lst_Itm[1] = "Other Potential Collected Grand Total";
                        }
                        else
                        {
                            Lst_Itm[1] = "Other Potential Collected (All Prov.) Grand Total";
                        }
                        Lst_Itm[2] = "N/A";
                        Lst_Itm[3] = MBString.Str_Fmt_Cur(CltPst);
                        Lst_Itm[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    }
                    // The third column of the ITC grand total is printed as a zero amount, not
                    // taken from an accumulator.
                    Lst_Itm[1] = "Grand Total ITC";
                    Lst_Itm[2] = MBString.Str_Fmt_Cur(CltItcTot);
                    Lst_Itm[3] = MBString.Str_Fmt_Cur(CltItcGst);
                    Lst_Itm[4] = MBString.Str_Fmt_Cur(0);
                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);

                    if (CltItcPst != 0)
                    {
                        if (qc_ckb)
                        {
                            Lst_Itm[1] = "Other Potential ITC Grand Total";
                        }
                        else
                        {
                            Lst_Itm[1] = "Other Potential ITC (All Prov.) Grand Total";
                        }
                        Lst_Itm[2] = "N/A";
                        Lst_Itm[3] = MBString.Str_Fmt_Cur(CltItcPst);
                        Lst_Itm[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    }
                    // The RITC grand total prints CltRit in the last column, which gathers ledger
                    // credits on ritcac accounts and the payable rcpamt values.
                    if (CltRit != 0)
                    {
                        Lst_Itm[1] = "Grand Total RITC";
                        Lst_Itm[2] = "N/A";
                        Lst_Itm[3] = "N/A";
                        Lst_Itm[4] = MBString.Str_Fmt_Cur(CltRit);
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    }
                    if (CltItcHst != 0)
                    {
                        if (qc_ckb)
                        {
                            Lst_Itm[1] = "Other Potential RITC Grand Total";
                        }
                        else
                        {
                            Lst_Itm[1] = "Other Potential RITC (All Prov.) Grand Total";
                        }
                        Lst_Itm[2] = "N/A";
                        Lst_Itm[3] = "N/A";
                        Lst_Itm[4] = MBString.Str_Fmt_Cur(CltItcHst);
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    }
                    // A spacer from RptLns[5] separates the grand totals from the balance line.
                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[5], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);

                    // With RITC present, the balance adds it back to the tax figure. For example,
                    // CltTot 10000, CltItcTot 4000, CltGst 1300, CltItcGst 520 and CltRit 80 give
                    // a net of 6000 and tax of 1300 - 520 + 80 = 860.
                    if (CltRit != 0)
                    {
                        Lst_Itm[1] = "Balance (Grand Total Collected - Grand Total ITC + Grand Total RITC)";
                        Lst_Itm[2] = MBString.Str_Fmt_Cur(CltTot - (CltItcTot));
                        Lst_Itm[3] = MBString.Str_Fmt_Cur((CltGst - (CltItcGst) + CltRit));
                        Lst_Itm[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    }
                    else
                    {
                        // Without RITC, the balance uses the same subtraction with no add-back.
                        // Only the label changes, depending on whether other potential ITC was
                        // found.
                        if (CltItcPst != 0)
                        {
                            Lst_Itm[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                        }
                        else
                        {
                            Lst_Itm[1] = "Balance";
                        }
                        Lst_Itm[2] = MBString.Str_Fmt_Cur(CltTot - (CltItcTot));
                        Lst_Itm[3] = MBString.Str_Fmt_Cur((CltGst - (CltItcGst)));
                        Lst_Itm[4] = "N/A";
                        ReportUtilities.Rpt_Usg_Str(cSQLEXR, "secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    }

                    // RptLns[9] closes the report body, and Rpt_End_Rpt finishes the output using
                    // the working header.
                    ReportUtilities.Rpt_Usg_Str(cSQLEXR, "", RptLns[9], Lst_Itm, ref RptHdr, ref CntItm, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_End_Rpt(cSQLEXR, ref RptHdr);

                } //Connection C# END
            }
            catch (CustomErrorException ex)
            {
                // Expected errors, including the Quebec refusal, are logged and passed on to the
                // caller unchanged.
                Sage.Diagnostics.Log.Exception(ex);
                //log this and rethrow
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                //log this and rethrow
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and re-raised as a CustomErrorException whose
                // message starts with the method name and includes the original message.
                Sage.Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt02110021. " + ex.Message);

            }

        }
    }
}
