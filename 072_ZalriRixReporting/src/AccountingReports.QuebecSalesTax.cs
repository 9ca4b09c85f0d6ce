/*
 * Builds a month-by-month report that sets sales tax collected against input tax credits (ITC) for
 * records whose upper-cased state or province field equals 'QC '. The period range comes either
 * from the two period/year selections or, during drill-down, from the period and year written into
 * GlobalValues.RepWhr. For every period in that range, the code first sums receivable and service
 * invoice lines per invoice as "Collected". It then reads ledger lines on the configured GST and
 * PST accounts and payable invoices as "ITC", and other ledger lines on those accounts as "Other
 * Potential ITC", printing a subtotal after each part. Grand totals and a collected-minus-ITC
 * balance close the report. GlobalValues.RptCk1 switches between detailed and summary output, and
 * the header text RH, the line count LinCnt and the row buffer FRch are threaded through every
 * output call in turn.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ZalriRix.ReportManager;

using ZalriRix.DB;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class AccountingReports
    {
        /// <summary>
        /// Writes the whole report through ReportUtilities calls and returns nothing; RptLns is
        /// read at indexes 1 through 9 as line templates. It returns early with no output when the
        /// selection spans more than one year or when Rpt_Chk_Scr rejects the field list.
        /// </summary>
        public static void Rpt02110031(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Collects every field the report reads, plus calculated and where-clause fields, so
            // Rpt_Chk_Scr can validate them before any query runs.
            string MissFlds = String.Empty;
            string CalcTable = String.Empty;
            int Lop1 = 0;
            int Lop2 = 0;
            // Working copy of the report header that the output calls extend or replace through
            // ref; in summary mode three column titles are removed from it first.
            string RH = String.Empty;
            // Second copy of the header, consumed line by line only to total up LinCnt before any
            // output is written.
            string RH1 = String.Empty;
            string ThisLn = String.Empty;
            // Line counter handed by ref to every Rpt_Usg_Str and Rpt_Wid_Orp call, so its
            // starting value must include the header lines.
            int LinCnt = 0;
            string Query = String.Empty;
            string ConfFlds = String.Empty;
            // Stays 0 for the whole run and is shared by every query, so each query is closed
            // before the next one is opened with the same number.
            int QryNum = 0;
            int Qrv = 0;
            // Row buffer reused by every detail, subtotal and total line; only indexes 1 to 6 are
            // filled, and fields that a row does not set keep the value from the previous row.
            string[] FRch = new string[12];
            // Passed by ref from GetBottomDetailRows to the CodedReportMiracleWorker calls that
            // follow, so the drill-down column found for a printed row is carried into them.
            int iDrillDownColumn = 0;

            // Stored in the class field so the detail-row calls below can register drill-down
            // links against this controller.
            mDrillDownController = drillDownController;

            try
            {
                RH = GlobalValues.RptHdr;
                RH1 = GlobalValues.RptHdr;
                // Summary mode (RptCk1 == 1) prints no detail rows, so the job/client/vendor,
                // record and invoice number titles are taken out of the working header.
                if (GlobalValues.RptCk1 == 1)
                {
                    RH = RH.Replace("Job/Client/Vendor", "");
                    RH = RH.Replace("Record#", "");
                    RH = RH.Replace("Invoice#", "");
                }

                // For each header line, the numeric value that Str_Nxt_Str returns for the
                // tab-separated third position is added to LinCnt, and the rest of that line up to
                // GlobalValues.CrtLnf is dropped. The loop ends only because both calls shorten
                // RH1 through ref.
                while (RH1.Length > 0)
                {
                    LinCnt = (int)((decimal)LinCnt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref RH1, "\t")));
                    ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref RH1, GlobalValues.CrtLnf);
                }

                // Appends to the selection description printed with the report so a summary run is
                // labelled as such.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RepSel += ", Summary only";
                }

                int sYear = 0;
                int eYear = 0;
                // Outside drill-down the period range comes from the two period/year selections;
                // inside drill-down it is parsed from the where clause.
                if ( ! DDManager.IsDrillDownInEffect() )
                {
                    // Lop1 and Lop2 receive the start and end periods; sYear and eYear receive the
                    // matching years.
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Lop1, out sYear);
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out Lop2, out eYear);

                    // A start period of 0 is widened to periods 1 through 12 of the current fiscal
                    // year, and both selections are rewritten so later code and the screen see 1
                    // and 12.
                    if (Lop1 == 0)  // this means the entire year
                    {
                        sYear = ReportUtilities.GetCurrentFiscalYear();
                        eYear = sYear;
                        Lop1 = 1;
                        Lop2 = 12;

                        ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
                        ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
                    }
                    // Only sYear is used by the queries below, so a range crossing into another
                    // year ends the report here with nothing printed.
                    if ( ! StandardReports.IsReportSingleYearSelectionCriteria( sYear, eYear) )
                    {
                        return;
                    }

                }
                else  // drill down processing
                {
                    // extract out the start and end number for the grouping field
                    string sWhere = GlobalValues.RepWhr;
                    // The search runs on a lower-case copy so the column names match in any case,
                    // and the index found is then applied to the original string.
                    string sLowerCase = sWhere.ToLower();
                    int fPeriod = sLowerCase.IndexOf("acrinv.actper = ");
                    if (fPeriod > -1)
                    {
                        // The offset of 16 is the length of "acrinv.actper = ", so the substring
                        // starts at the number. For example, "acrinv.actper = 4 And ..." gives 4,
                        // and Lop1 = Lop2 = 4 limits the loop to that one period. If the phrase is
                        // absent, Lop1 and Lop2 stay 0 and the month loop runs once for period 0.
                        string sTemp = sWhere.Substring(fPeriod + 16);  
                        Lop1 = (int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(sTemp));
                        Lop2 = Lop1;
                    }
                    int fYear = sLowerCase.IndexOf("acrinv.postyr = ");
                    if (fYear > -1)
                    {
                        // Same parse for the year, again skipping the 16 characters of
                        // "acrinv.postyr = "; if absent, sYear stays 0.
                        string sTemp = sWhere.Substring(fYear + 16);  
                        sYear = (int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(sTemp));
                        eYear = sYear ;
                    }

                    // Drill-down runs reset the selection-screen check boxes, so RptCk1 is read
                    // after this call by every later branch.
                    ReportUtilities.Reset_Report_CheckBoxes_Option();   // clear checkboxes on selection screen

                }

                MissFlds = GlobalValues.AllFld;

                // Invoice amount, period, record, invoice number, party and tax fields for
                // receivable invoices; the next two lines list the same set for service and
                // payable invoices.
                MissFlds += ",acrinv.invamt,acrinv.actper,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,acrinv.gstamt,acrinv.pstamt,acrinv.hstamt";
                MissFlds += ",srvinv.invamt,srvinv.actper,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.gstamt,srvinv.pstamt,srvinv.hstamt";
                MissFlds += ",acpinv.invamt,acpinv.actper,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt";

                // Ledger fields read by the ITC and Other Potential ITC sections.
                MissFlds += ",lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";

                CalcTable = StandardReports.Rpt_Fld_Clc();
                ConfFlds = StandardReports.Rpt_Whr_Fld();
                // Calculated-field and where-clause fields are appended last so Rpt_Chk_Scr checks
                // them together with the fixed list.
                MissFlds = MissFlds + CalcTable + ConfFlds;

                // A result of -1 sets PrintingStopLight.IsRed and abandons the report before any
                // month is printed.
                if (StandardReports.Rpt_Chk_Scr(ref MissFlds) == -1)
                {
                    ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                    return;
                }

                System.Collections.Generic.Dictionary<int, string> months = new System.Collections.Generic.Dictionary<int, string>();
                string IniPeriod = String.Empty;
                // Reads the lgrset field fscyrd to label the periods; an empty result falls
                // through to plain numeric labels.
                string FinYrDt = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgrset", "fscyrd", "", "");
                if (FinYrDt.Length > 0)
                {
                    // Dte_Cst_Prd fills IniPeriod from that value; when IniPeriod comes back empty
                    // the labels are plain numbers.
                    ZalriRix.DateUtilities.MBDate.Dte_Cst_Prd(1, ref IniPeriod, FinYrDt);
                    if (IniPeriod.Length > 0)
                    {
                        // Period 1 gets the month name of the parsed date, and periods 2 to 12
                        // take the following months in turn. For example, if the parsed date falls
                        // in April, the labels run "1 - April", "2 - May" and so on to "12 -
                        // March". Month names use the current culture.
                        DateTime dt = ZalriRix.DateUtilities.MBDate.Parse(IniPeriod);
                        string txt = "1 - " + dt.ToString("MMMM");
                        months.Add(1, txt);
                        for (int i = 1; i < 12; i++)
                        {
                            txt = (i + 1).ToString() + " - " + dt.AddMonths(i).ToString("MMMM");
                            months.Add(i + 1, txt);
                        }
                    }
                    else
                    {
                        // Fallback labels are just "1" to "12", so every period in 1..12 still has
                        // an entry.
                        for (int i = 1; i <= 12; i++)
                        {
                            months.Add(i, i.ToString());
                        }
                    }
                }
                else
                {
                    for (int i = 1; i <= 12; i++)
                    {
                        months.Add(i, i.ToString());
                    }
                }

                string sGSTQuery = string.Empty;
                string sPSTQuery = string.Empty;

                // get ITC criteria from ca_tax
                ConfFlds = "gtpdac,qtpdac";
                // Reads the two ITC account numbers from ca_tax rows whose province abbreviation
                // is not 'QC '.
                string ITCQry = "Select " + ConfFlds + " from ca_tax Where Upper(ca_tax.prvabr) <> 'QC '";

                string[] Rdp = new string[3];
                int[] Rnm = new int[2];
                string[] Fnm = new string[2];

                int ClsTbl = 0;
                int OpnTbl = 0;

                // Rdp is filled from index 1, so the two requested fields land in Rdp[1] and
                // Rdp[2].
                Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), ITCQry, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, true);
                if (Qrv != 0)
                {
                    // Only the row that the open call returns is read; any further rows are
                    // ignored because no Dbs_Nxt_Qry call follows.
                    decimal fld_1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);  // gst aract
                    decimal fld_2 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[2]);  // pst aract
                    // An account number of 0 or less leaves the filter empty, and every section
                    // that needs that filter is then skipped for every month.
                    if ( fld_1 > 0)
                        sGSTQuery = "lgtnln.lgract = " + fld_1;

                    if ( fld_2 > 0)
                        sPSTQuery = "lgtnln.lgract = " + fld_2;

                    Qrv = CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);
                }

                // grand totals
                decimal gtNetcollect = 0;
                decimal gtGSTcollect = 0;
                decimal gtPSTcollect = 0;
                // The potential ITC totals are kept apart from the ITC totals and are left out of
                // the final balance.
                decimal gtGSTpot = 0;
                decimal gtNetitc = 0;
                decimal gtGSTitc = 0;
                decimal gtPSTitc = 0;
                decimal gtPSTpot = 0;

                // One pass per period; the queries below filter on period i and the single year
                // sYear.
                for (int i = Lop1; i <= Lop2; i++)
                {
                    // totals
                    decimal ttNetCollect = 0;
                    decimal ttGSTcollect = 0;
                    decimal ttPSTCollect = 0;

                    // ttNetPitc only grows from payable invoices, because the ledger ITC rows
                    // leave the net column blank.
                    decimal ttNetPitc = 0;
                    decimal ttGSTpitc = 0;
                    decimal ttGSTpot = 0;
                    decimal ttPSTpitc = 0;
                    decimal ttPSTpot = 0;

                    string sMonth = string.Empty;
                    // Looks up the label built above; a period with no entry, such as 0, leaves
                    // sMonth null.
                    months.TryGetValue( i, out sMonth);
                    FRch[1] = sMonth;
                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[2], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                    // In summary mode no "Collected" heading is printed, only the month heading
                    // and the totals lines.
                    if (GlobalValues.RptCk1 == 0)   // Rpt_Wid_Orp will handle detail headers if widow and orphan effect
                    {
                        FRch[1] = "Collected";
                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                    }

                    // ar invoices
                    ConfFlds = "arivln.bllamt,acrinv.recnum,acrinv.invnum,acrinv.jobnum,actrec.jobnme,arivln.gstamt,arivln.pstamt,arivln.hstamt,arivln.lgract";
                    // Receivable invoice lines joined to their invoice and job records, limited to
                    // the period and year and to rows with status below 5 and lgrrec above 0.
                    string whereroll = " from acrinv,arivln,actrec,acrinv left join arivln on acrinv.recnum = arivln.recnum,acrinv inner join actrec On acrinv.jobnum = actrec.recnum where acrinv.status < 5 And acrinv.lgrrec > 0 And acrinv.actper = " + i + " And acrinv.postyr = " + sYear;
                    Query = "Select " + ConfFlds + whereroll;
                    // For receivable invoices the province test is made on the job record's state_
                    // field.
                    Query += " And Upper(actrec.state_) = 'QC '";

                    // Ordering by job and invoice date keeps an invoice's lines together for the
                    // grouping loop below.
                    Query += " Order By acrinv.jobnum,acrinv.invdte";
                    bool detailRowInserted = false;

                    // Nine fields are read into Rdp[1] to Rdp[9], so the array needs ten slots;
                    // Rnm and Fnm are given four entries for the tables in the query.
                    Rdp = new string[6 + 4];
                    Rnm = new int[4];
                    Fnm = new string[4];
                    ClsTbl = 0;
                    OpnTbl = 0;
                    // A non-zero result means a first row is in Rdp.
                    Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), Query, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, detailRowInserted);
                    while (Qrv != 0)
                    {
                        // Party, record number and invoice number are taken from the group's first
                        // row before the inner loop moves on to the next rows.
                        FRch[1] = Rdp[4] + " - " + Rdp[5];
                        FRch[2] = Rdp[2];
                        FRch[3] = Rdp[3];
                        // Control break on the invoice record number in Rdp[2]: consecutive rows
                        // with the same number are summed into one printed line.
                        decimal cr_key_1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[2]);
                        decimal cr_key_2 = cr_key_1;
                        decimal sumNet = 0;
                        decimal sumGST = 0;
                        decimal sumPST = 0;
                        // The loop reads one row past the group, so when it exits Rdp already
                        // holds the next invoice's first row for the outer loop. Example: two
                        // lines of invoice 42 with bllamt 100 and 50, gstamt 5 and 2, hstamt 0,
                        // and pstamt 10 and 4 give sumNet 150, sumGST 7 and sumPST 14.
                        while (cr_key_1 == cr_key_2)
                        {
                            decimal subtotal = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);
                            decimal glaccount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[9]);
                            if (subtotal != 0  )
                            {
                                // A line with a zero amount is skipped, and so is a line whose
                                // ledger account has acttyp 1 in lgract. This costs one lookup per
                                // line with a non-zero amount.
                                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", glaccount.ToString(), "recnum")) != 1 )
                                {
                                    sumNet += subtotal;
                                    // The GST column takes gstamt and hstamt together; pstamt is
                                    // kept separate.
                                    sumGST += (ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[6]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[8]));
                                    sumPST += ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[7]);
                                }
                            }

                            // go to next detail row
                            Qrv = CBFunctions.Dbs_Nxt_Qry(QryNum, Rdp, ConfFlds, OpnTbl, Rnm, Fnm);

                            // A return of -1 is treated as a new row being read; any other value
                            // ends the group by setting a key that no real record number can
                            // match, -1.
                            if (Qrv == -1)
                                cr_key_1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[2]);
                            else
                                cr_key_1 = -1; // end of detail
                        }  // end while same customer

                        // A group whose net adds to zero is neither printed nor totalled, even if
                        // its tax sums are not zero.
                        if (sumNet != 0)
                        {
                            FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sumNet);
                            FRch[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sumGST);
                            FRch[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sumPST);

                            // Totals are added from the formatted text rather than the raw sums,
                            // so they add the same figures that appear on the detail rows.
                            ttNetCollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[4]);
                            gtNetcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[4]);

                            ttGSTcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);
                            gtGSTcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);

                            ttPSTCollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);
                            gtPSTcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);

                            // Detail rows are printed only in detailed mode; the totals above are
                            // kept in both modes.
                            if (GlobalValues.RptCk1 == 0)
                            {
                                // if widow and orphan then need new section header before code row
                                ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RH, ref LinCnt);
                                // Equal lengths of RH and GlobalValues.RptHdr are taken as the
                                // sign that Rpt_Wid_Orp started the header afresh, so the section
                                // heading is repeated with "Continued" before the row.
                                if (RH.Length == GlobalValues.RptHdr.Length)
                                {
                                    string[] ContHdr = new string[2];
                                    ContHdr[1] = "Collected - Continued";
                                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContHdr, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                                }

                                // The six names are filled in order from FRch[1] to FRch[6]. The
                                // hstamt column therefore shows GST plus HST and the pstamt column
                                // shows PST.
                                ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,",
                                    RptLns[4], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                                // Finds the printed row in RH and sets iDrillDownColumn for the
                                // two link calls that follow.
                                ThisLn = ReportUtilities.GetBottomDetailRows( RptLns[4] + GlobalValues.CrtLnf, RH, ref iDrillDownColumn );
                                // Links the record number column to the invoice record and then
                                // the party column to the job record; the last argument differs
                                // between the two calls.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                    "acrinv.recnum", "lgrtrn*recnum", "", "", false);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                    "actrec.recnum", "lgrtrn*jobvnd", "", "", true);
                            }
                        }
                    }   // end while ar detail
                    // The receivable query is closed here because the service query below reuses
                    // QryNum, OpnTbl and Fnm.
                    Qrv = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);

                    // service invoices
                    ConfFlds = "srvlin.extprc,srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvlin.gstamt,srvlin.pstamt,srvlin.hstamt,srvlin.actnum";
                    // Service invoice lines, grouped and filtered in the same way as the
                    // receivable lines above, with the client standing in for the job.
                    Query = "Select " + ConfFlds + " from srvinv,srvlin,reccln,srvinv left join srvlin on srvinv.recnum = srvlin.recnum,srvinv inner join reccln On srvinv.clnnum = reccln.recnum Where srvinv.status < 5 And srvinv.lgrrec > 0 And srvinv.actper = " + i + " And srvinv.postyr = " + sYear;
                    // Here the province test is made on the service invoice's own state_ field,
                    // not on the client record.
                    Query += " And Upper(srvinv.state_) = 'QC '";
                    
                    Query += " Order By srvinv.clnnum,srvinv.invdte";
                    Rdp = new string[6 + 4];
                    Rnm = new int[4];
                    Fnm = new string[4];
                    ClsTbl = 0;
                    OpnTbl = 0;
                    Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), Query, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, detailRowInserted);
                    // Same read-ahead grouping as the receivable loop: Rdp[2] is the break key,
                    // and the row left in Rdp starts the next group.
                    while (Qrv != 0)
                    {
                        FRch[1] = Rdp[4] + " - " + Rdp[5];
                        FRch[2] = Rdp[2];
                        FRch[3] = Rdp[3];
                        decimal cr_key_1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[2]);
                        decimal cr_key_2 = cr_key_1;
                        decimal sumNet = 0;
                        decimal sumGST = 0;
                        decimal sumPST = 0;
                         while (cr_key_1 == cr_key_2)
                        {
                            decimal subtotal = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);
                            decimal glaccount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[9]);
                            if (subtotal != 0   )
                            {
                                // The same acttyp check against lgract is applied to the service
                                // line's account in Rdp[9].
                                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "lgract", "acttyp", glaccount.ToString(), "recnum")) != 1)
                                {
                                    sumNet += subtotal;
                                    sumGST += (ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[6]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[8]));
                                    sumPST += ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[7]);
                                }
                            }

                            Qrv = CBFunctions.Dbs_Nxt_Qry(QryNum, Rdp, ConfFlds, OpnTbl, Rnm, Fnm);

                            if (Qrv == -1)
                                cr_key_1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[2]);
                            else
                                cr_key_1 = -1; // end of detail
                        }  // end while same customer

                        if (sumNet != 0)
                        {
                            FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sumNet);
                            FRch[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sumGST);
                            FRch[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(sumPST);

                            ttNetCollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[4]);
                            gtNetcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[4]);

                            ttGSTcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);
                            gtGSTcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);

                            ttPSTCollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);
                            gtPSTcollect += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);
                            
                            if (GlobalValues.RptCk1 == 0)
                            {
                                // if widow and orphan then need new section header before code row
                                ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RH, ref LinCnt);
                                if (RH.Length == GlobalValues.RptHdr.Length)
                                {
                                    string[] ContHdr = new string[2];
                                    ContHdr[1] = "Collected - Continued";
                                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContHdr, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                                }

                                ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,",
                                    RptLns[4], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                            ThisLn = ReportUtilities.GetBottomDetailRows( RptLns[4] + GlobalValues.CrtLnf, RH, ref iDrillDownColumn );
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                "srvinv.recnum", "lgrtrn*recnum", "", "", false);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                "reccln.recnum", "lgrtrn*jobvnd", "", "", true);
                            }
                        }
                    }   // end while service detail
                    // Closed before the subtotal lines and the ITC queries that reuse the query
                    // slots.
                    Qrv = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);

                    // Detailed mode draws RptLns[5] before the labelled subtotal; summary mode
                    // prints a single "Collected" line on RptLns[7] instead.
                    if (GlobalValues.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                        FRch[1] = "Collected Subtotal:";
                    }
                    else
                        FRch[1] = "Collected";

                    // Subtotal columns are net, GST with HST, and PST, in that order.
                    FRch[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ttNetCollect);
                    FRch[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ttGSTcollect);
                    FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ttPSTCollect);
                    if (GlobalValues.RptCk1 == 0)
                    {
                        // Only in detailed mode is an "ITC" heading printed before the ITC rows
                        // start.
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                        FRch[1] = "ITC";
                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);    // need section header for ITC
                    }
                    else
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                    // Skipped entirely when no GST account number was found in ca_tax.
                    if (sGSTQuery.Length > 0)
                    {
                        // gst on ITC
                        ConfFlds = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum,lgtnln.lgract";
                        // Debit amounts of ledger lines on the GST account with srcnum 26, vndnum
                        // 0 and status below 3, for the period and year.
                        Query = "Select " + ConfFlds + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + i + " And lgrtrn.status < 3 And " + sGSTQuery + " And lgrtrn.postyr = " + sYear;
                        Query += " And  Upper(lgrtrn.state_) = 'QC '";
                               
                        Query += " Order By lgrtrn.trndte";
                        Rdp = new string[4 + 1];
                        Rnm = new int[3];
                        Fnm = new string[3];
                        ClsTbl = 0;
                        OpnTbl = 0;
                        Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), Query, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, detailRowInserted);
                        while (Qrv != 0)
                        {
                            // Rows with a zero amount are neither printed nor totalled, but the
                            // loop still moves on.
                            decimal gstAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);
                            if (gstAmt != 0)
                            {
                                FRch[1] = Rdp[2];  // transaction#
                                FRch[2] = Rdp[4]; // description
                                FRch[3] = Rdp[3];  // record#
                                // The net column is left blank so the amount shows only under the
                                // GST column.
                                FRch[4] = string.Empty;
                                FRch[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]));  // gst
                                FRch[6] = string.Empty;

                                // This amount joins the ITC GST totals together with the payable
                                // invoices below; it is added as parsed, not from the formatted
                                // text.
                                ttGSTpitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);
                                gtGSTitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);

                                if (GlobalValues.RptCk1 == 0)
                                {
                                    // if widow and orphan then need new section header before code row
                                    ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RH, ref LinCnt);
                                    if (RH.Length == GlobalValues.RptHdr.Length)
                                    {
                                        string[] ContHdr = new string[2];
                                        ContHdr[1] = "ITC - Continued";
                                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContHdr, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                                    }

                                    ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,",
                                        RptLns[4], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                                    ThisLn = ReportUtilities.GetBottomDetailRows( RptLns[4] + GlobalValues.CrtLnf, RH, ref iDrillDownColumn );
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                        "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                }
                            }
                            Qrv = CBFunctions.Dbs_Nxt_Qry(QryNum, Rdp, ConfFlds, OpnTbl, Rnm, Fnm);
                        }  // end while ledger detail
                        Qrv = CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);
                    }

                    // Skipped when no PST account number was found.
                    if (sPSTQuery.Length > 0)
                    {
                        // pst on ITC
                        ConfFlds = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                        // Same ledger selection as the GST part, but credit amounts are read and
                        // the account filter is the PST account.
                        Query = "Select " + ConfFlds + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 26 And lgrtrn.vndnum = 0 And lgrtrn.actprd = " + i + " And lgrtrn.status < 3 And " + sPSTQuery + " And lgrtrn.postyr = " + sYear;
                        Query += " And Upper(lgrtrn.state_) = 'QC '";

                        Query += " Order By lgrtrn.trndte";
                        Rdp = new string[4 + 1];
                        Rnm = new int[3];
                        Fnm = new string[3];
                        ClsTbl = 0;
                        OpnTbl = 0;
                        Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), Query, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, detailRowInserted);
                        while (Qrv != 0)
                        {
                            decimal pstAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);
                            if (pstAmt != 0)
                            {
                                FRch[1] = Rdp[2];  // transaction#
                                FRch[2] = Rdp[4]; // description
                                FRch[3] = Rdp[3];  // record#
                                FRch[4] = string.Empty;
                                FRch[5] = string.Empty;
                                FRch[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(pstAmt );  // pst

                                // Counts toward the ITC PST totals; the row shows the amount only
                                // in the PST column.
                                ttPSTpitc += pstAmt;
                                gtPSTitc += pstAmt;

                                if (GlobalValues.RptCk1 == 0)
                                {
                                    // if widow and orphan then need new section header before code row
                                    ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RH, ref LinCnt);
                                    if (RH.Length == GlobalValues.RptHdr.Length)
                                    {
                                        string[] ContHdr = new string[2];
                                        ContHdr[1] = "ITC - Continued";
                                        ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContHdr, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                                    }

                                    ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,",
                                        RptLns[4], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                                    ThisLn = ReportUtilities.GetBottomDetailRows( RptLns[4] + GlobalValues.CrtLnf, RH, ref iDrillDownColumn );
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                        "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                }
                            }
                            Qrv = CBFunctions.Dbs_Nxt_Qry(QryNum, Rdp, ConfFlds, OpnTbl, Rnm, Fnm);
                        }  // end while ledger detail
                        Qrv = CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);
                    }

                    // ap invoices
                    ConfFlds = "acpinv.invamt,acpinv.recnum,acpinv.invnum,acpinv.vndnum,actpay.vndnme,acpinv.gstamt,acpinv.pstamt,acpinv.hstamt,acpinv.qstamt";
                    // Payable invoices joined to the vendor and to the tax code; the province test
                    // here is on the tax code's province abbreviation.
                    Query = "Select " + ConfFlds + " from acpinv,actpay,ca_tax,acpinv inner join actpay On acpinv.vndnum = actpay.recnum, acpinv inner join ca_tax On acpinv.taxcde = ca_tax.recnum Where acpinv.status < 5 And acpinv.lgrrec > 0 And acpinv.actper = " + i + " And acpinv.postyr = " + sYear;
                    Query += " And Upper(ca_tax.prvabr) = 'QC '";

                    Query += " Order By acpinv.vndnum,acpinv.invdte";
                    Rdp = new string[6 + 4];
                    Rnm = new int[4];
                    Fnm = new string[4];
                    ClsTbl = 0;
                    OpnTbl = 0;
                    Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), Query, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, detailRowInserted);
                    // No grouping here: one row is printed per invoice, and zero amounts are
                    // printed and totalled as well.
                    while (Qrv != 0)
                    {
                        FRch[1] = Rdp[4] + " - " + Rdp[5];
                        FRch[2] = Rdp[2];
                        FRch[3] = Rdp[3];
                        FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]));
                        // GST column is gstamt plus hstamt; the PST column comes from the ninth
                        // field, qstamt.
                        FRch[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[6]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[8]));
                        FRch[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[9]));

                        // As with the collected rows, totals are added from the formatted figures
                        // shown on the row.
                        ttNetPitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[4]);
                        gtNetitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[4]);

                        ttGSTpitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);
                        gtGSTitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);

                        ttPSTpitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);
                        gtPSTitc += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);

                        if (GlobalValues.RptCk1 == 0)
                        {
                            // if widow and orphan then need new section header before code row
                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RH, ref LinCnt);
                            if (RH.Length == GlobalValues.RptHdr.Length)
                            {
                                string[] ContHdr = new string[2];
                                ContHdr[1] = "ITC - Continued";
                                ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContHdr, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                            }

                            ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,",
                                RptLns[4], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                            ThisLn = ReportUtilities.GetBottomDetailRows( RptLns[4] + GlobalValues.CrtLnf, RH, ref iDrillDownColumn );
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                "acpinv.recnum", "lgrtrn*recnum", "", "", false);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                "actpay.recnum", "lgrtrn*jobvnd", "", "", true);
                        }

                        // Advances to the next invoice; the loop ends when this returns 0.
                        Qrv = CBFunctions.Dbs_Nxt_Qry(QryNum, Rdp, ConfFlds, OpnTbl, Rnm, Fnm);
                    }   // end while ap detail
                    Qrv = CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);

                    // The ITC subtotal follows the same layout as the collected subtotal:
                    // RptLns[5] plus a labelled line on RptLns[6] in detailed mode, or one "ITC"
                    // line on RptLns[7] in summary mode.
                    if (GlobalValues.RptCk1 == 0)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                        FRch[1] = "ITC Subtotal:";
                    }
                    else
                        FRch[1] = "ITC";

                    FRch[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ttNetPitc);
                    FRch[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ttGSTpitc);
                    FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(ttPSTpitc );

                    if (GlobalValues.RptCk1 == 0)
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                    else
                        ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                    // other potential ITC
                    if (sGSTQuery.Length > 0 || sPSTQuery.Length > 0)
                    {
                        // Becomes true only in detailed mode and only when one of the two queries
                        // below opens with a row. It makes sure the heading is printed once and
                        // decides whether the subtotal is printed.
                        bool detailRowPst = false;

                        // gst
                        if (sGSTQuery.Length > 0)
                        {
                            ConfFlds = "lgtnln.dbtamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                            // Debit amounts on the GST account from ledger lines with srcnum 1 to
                            // 3, with no vndnum condition.
                            Query = "Select " + ConfFlds + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum Between 1 And 3 And lgrtrn.actprd = " + i + " And lgrtrn.status < 3 And " + sGSTQuery + " And lgrtrn.postyr = " + sYear;
                            Query += " And Upper(lgrtrn.state_) = 'QC '";

                            Query += " Order By lgrtrn.trndte";
                            Rdp = new string[4 + 1];
                            Rnm = new int[3];
                            Fnm = new string[3];
                            ClsTbl = 0;
                            OpnTbl = 0;
                            Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), Query, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, detailRowInserted);
                            // The heading is printed as soon as the query opens with a row, even
                            // if every amount in it later turns out to be zero.
                            if (Qrv != 0)
                            {
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    detailRowPst = true;
                                    FRch[1] = "Other Potential ITC";
                                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);    // need section header for ITC
                                }

                                while (Qrv != 0)
                                {
                                    decimal gstAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);
                                    if (gstAmt != 0)
                                    {
                                        FRch[1] = Rdp[2];  // transaction#
                                        FRch[2] = Rdp[4]; // description
                                        FRch[3] = Rdp[3];  // record#
                                        FRch[4] = string.Empty;
                                        FRch[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]));  // gst
                                        FRch[6] = string.Empty;

                                        ttGSTpot += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);
                                        gtGSTpot += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[5]);

                                        if (GlobalValues.RptCk1 == 0)
                                        {
                                            // if widow and orphan then need new section header before code row
                                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RH, ref LinCnt);
                                            if (RH.Length == GlobalValues.RptHdr.Length)
                                            {
                                                string[] ContHdr = new string[2];
                                                ContHdr[1] = "Other Potential ITC - Continued";
                                                ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContHdr, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                                            }

                                            ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,",
                                                RptLns[4], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                                            ThisLn = ReportUtilities.GetBottomDetailRows( RptLns[4] + GlobalValues.CrtLnf, RH, ref iDrillDownColumn );
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                                "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                        }
                                    }
                                    Qrv = CBFunctions.Dbs_Nxt_Qry(QryNum, Rdp, ConfFlds, OpnTbl, Rnm, Fnm);
                                }  // end while ledger detail
                                // This close is reached only when the query opened with a row.
                                Qrv = CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);
                            }
                        }

                        if (sPSTQuery.Length > 0)
                        {
                            ConfFlds = "lgtnln.crdamt,lgrtrn.dscrpt,lgrtrn.trnnum,lgrtrn.recnum";
                            // Credit amounts on the PST account, limited to ledger lines with
                            // srcnum 3.
                            Query = "Select " + ConfFlds + " from lgrtrn,lgtnln,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum Where lgrtrn.srcnum = 3 And lgrtrn.actprd = " + i + " And lgrtrn.status < 3 And " + sPSTQuery + " And lgrtrn.postyr = " + sYear;
                            Query += " And Upper(lgrtrn.state_) = 'QC '";

                            Query += " Order By lgrtrn.trndte";
                            Rdp = new string[4 + 1];
                            Rnm = new int[3];
                            Fnm = new string[3];
                            ClsTbl = 0;
                            OpnTbl = 0;
                            Qrv = CBFunctions.Dbs_Opn_Qry(QryNum, DataFunctions.GetDataPath(), Query, Rdp, ref ConfFlds, ref OpnTbl, ref Rnm, ref Fnm, ref ClsTbl, detailRowInserted);
                            if (Qrv != 0)
                            {
                                // Skips the heading if the GST part has already printed it.
                                if (GlobalValues.RptCk1 == 0 && ! detailRowPst)
                                {
                                    detailRowPst = true;
                                    FRch[1] = "Other Potential ITC";
                                    ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);    // need section header for ITC
                                }

                                while (Qrv != 0)
                                {
                                    decimal pstAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]);
                                    if (pstAmt != 0)
                                    {
                                        FRch[1] = Rdp[2];  // transaction#
                                        FRch[2] = Rdp[4]; // description
                                        FRch[3] = Rdp[3];  // record#
                                        FRch[4] = string.Empty;
                                        FRch[5] = string.Empty;
                                        FRch[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Rdp[1]));  // pst

                                        ttPSTpot += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);
                                        gtPSTpot += ZalriRix.StringUtilities.MBString.Str_Num_Val(FRch[6]);

                                        if (GlobalValues.RptCk1 == 0)
                                        {
                                            // if widow and orphan then need new section header before code row
                                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RH, ref LinCnt);
                                            if (RH.Length == GlobalValues.RptHdr.Length)
                                            {
                                                string[] ContHdr = new string[2];
                                                ContHdr[1] = "Other Potential ITC - Continued";
                                                ReportUtilities.Rpt_Usg_Str("secton*headin", RptLns[3], ContHdr, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                                            }

                                            ReportUtilities.Rpt_Usg_Str("lgrtrn*jobvnd,lgrtrn*recnum,lgrtrn*invnum,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt,",
                                                RptLns[4], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                                            ThisLn = ReportUtilities.GetBottomDetailRows( RptLns[4] + GlobalValues.CrtLnf, RH, ref iDrillDownColumn );
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], ThisLn, mDrillDownController, ref iDrillDownColumn,
                                                                                "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                        }
                                    }
                                    Qrv = CBFunctions.Dbs_Nxt_Qry(QryNum, Rdp, ConfFlds, OpnTbl, Rnm, Fnm);
                                }  // end while ledger detail
                                Qrv = CBFunctions.Dbs_Cls_Qry(ref OpnTbl, Fnm);
                            }
                        }

                        // The potential subtotal is printed only when detailRowPst was set, so the
                        // potential totals reach the report through the grand total lines only
                        // otherwise.
                        if ( detailRowPst )
                        {
                            if (GlobalValues.RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str("", RptLns[5], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                                FRch[1] = "Other Potential ITC Subtotal:";
                            }
                            else
                                FRch[1] = "Other Potential ITC";
                            // Net is shown as "N/A" because these ledger rows carry no net amount.
                            FRch[2] = "N/A";
                            FRch[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ttGSTpot);
                            FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ttPSTpot );

                            if (GlobalValues.RptCk1 == 0)
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[6], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                            else
                                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[7], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                        }
                    }
                    // RptLns[1] is printed with the buffer as it stands after each period.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[1], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                }  // end for months

                // grand total
                FRch[1] = "Grand Total Collected";
                // Grand totals add up the per-period subtotals over every period in the range and
                // are printed on RptLns[8].
                FRch[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtNetcollect);
                FRch[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtGSTcollect);
                FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtPSTcollect );
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                FRch[1] = "Grand Total ITC";
                FRch[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtNetitc);
                FRch[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtGSTitc);
                FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtPSTitc );
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                // The potential ITC grand total line appears only when either of its sums is
                // non-zero.
                if ( gtGSTpot != 0 || gtPSTpot != 0 )
                {
                    FRch[1] = "Other Potential ITC Grand Total";
                    FRch[2] = "N/A";
                    FRch[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtGSTpot);
                    FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtPSTpot );
                    ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                }

                // A RptLns[5] line separates the grand totals from the balance.
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                FRch[1] = "Balance (Grand Total Collected - Grand Total ITC)";
                // Each column is collected minus ITC; potential ITC is not subtracted. For
                // example, collected net 1000, GST 50 and PST 100 against ITC net 400, GST 20 and
                // PST 40 gives 600, 30 and 60.
                FRch[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtNetcollect - gtNetitc);
                FRch[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtGSTcollect - gtGSTitc);
                FRch[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gtPSTcollect - gtPSTitc );
                ReportUtilities.Rpt_Usg_Str("secton*ttlnme,lgrtrn*netamt,lgrtrn*hstamt,lgrtrn*pstamt", RptLns[8], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);

                // RptLns[9] closes the body, and Rpt_End_Rpt then finishes the report with the
                // final RH.
                ReportUtilities.Rpt_Usg_Str("", RptLns[9], FRch, ref RH, ref LinCnt, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_End_Rpt(ref RH);
            }
            catch (CustomErrorException e) { throw e; }
            catch (NoRecordsFoundException e) { throw e; }
            catch (Exception e)
            {
                // Any other exception is rethrown as CustomErrorException carrying only the report
                // name and the original message.
                throw new CustomErrorException("Error in Rpt02110031. " + e.Message);
            }
        }
    }  // end of AccountingReports
}  // end of namespace
