/*
 * Builds two drill-down reports by reading rows through a new database connection and formatting
 * each printed line with the report utilities. Each line is appended to a running print buffer
 * that Rpt_End_Rpt closes at the end. Both methods first seed that buffer and a running line
 * offset from the global report header. They check the printing stop flag on every row, pumping
 * window messages so a stop request can be seen, and return without closing the report once the
 * flag is set. Line text is passed to CodedReportMiracleWorker along with the drill-down
 * controller held in the static mDrillDownController field. The unpaid-balance report groups
 * invoices with control breaks and subtotals; the cash-position report totals ledger account types
 * and derives a cash position.
 */
namespace ZalriRix.Reporting
{
    using NorveTor.SQL;
    using ZalriRix.DataAccess;
    using ZalriRix.DrillDown;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using System;

    /// <summary>Provides methods for accessing drill down reports.</summary>
    public partial class DrillDownReports
    {
        /// <summary>Formats a Customers With Unpaid Balance report.</summary>
        /// <param name="RptLns">The report line specification.</param>
        /// <param name="drillDownController">The parent report window's DrilLDown controller object.</param>
        /// <param name="serviceOnly">Include Service invoices.</param>
        /// <param name="arOnly">Include Accounts Receivable invoices.</param>
        public static void Rpt70000121(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController, bool serviceOnly, bool arOnly)
        {
            // The connection is disposed on every exit path, including the early returns taken
            // when printing is stopped.
            using (Connection dbCon = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Slots from index 1 upward are filled before each print call; slot 0 is never
                // assigned here.
                string[] RecFld = new string[8];
                string txt_line = string.Empty;
                string RepSrc = string.Empty;
                int LineCount = 0;
                // mRecAct holds the key of the current receivables group, and 0 means no group has
                // been opened yet; mTtlPgi and mTtlNet are that group's totals, and mTtlPgic and
                // mTtlNetc are the receivables grand totals.
                decimal mRecAct = (decimal)0.0;
                string mJobNme = string.Empty;
                decimal mTtlPgi = (decimal)0.0;
                decimal mTtlNet = (decimal)0.0;
                decimal mTtlPgic = (decimal)0.0;
                decimal mTtlNetc = (decimal)0.0;
                // Service counterparts: mRecCln is the current client key, RecClnc and TtlPgic are
                // that client's sums of the sixth and seventh selected columns, and TtlPgia and
                // TtlNetc are the service grand totals of the same columns.
                decimal mRecCln = (decimal)0.0;
                string mClnNme = string.Empty;
                decimal RecClnc = (decimal)0.0;
                decimal TtlPgic = (decimal)0.0;
                decimal TtlPgia = (decimal)0.0;
                decimal TtlNetc = (decimal)0.0;
                string mSaveWhr = string.Empty;
                string mPrnTxt = string.Empty;
                int PrevLn = 0;
                string sTemp = string.Empty;
                // Stored in the shared static field that the drill-down calls below read, so each
                // call replaces the controller left by an earlier one.
                mDrillDownController = drillDownController;
                mPrnTxt = GlobalValues.RptHdr;
                sTemp = GlobalValues.RptHdr;
                // Walks the header text line by line. Each pass reads a tab-delimited value and
                // adds its numeric value to PrevLn, then takes the rest of the line up to
                // GlobalValues.CrtLnf, shortening sTemp through the ref argument. PrevLn therefore
                // starts as the sum of one value per header line, and an empty header leaves it at
                // 0.
                while (sTemp.Length > 0)
                {
                    PrevLn = (int)(PrevLn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sTemp, "\t")));
                    mSaveWhr = MBString.Str_Nxt_Str(2, ref sTemp, GlobalValues.CrtLnf);
                }
                string[] RepLnc = new string[8];

                // serviceOnly true skips this receivables section and arOnly true skips the
                // service section. With both false both sections print; with both true only the
                // report end is written.
                if (!serviceOnly)
                {
                    RepSrc = "acrinv.jobnum,acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl,acrinv.invnet";
                    // The filter is GlobalValues.RepWhr as it stands on entry. Sorting by jobnum
                    // keeps each job's invoices adjacent, so one key comparison per row is enough
                    // to form the groups.
                    var source1sql = "Select " + RepSrc + " From acrinv Where " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order by acrinv.jobnum";
                    RepLnc = new string[8];

                    // ReadData runs the built SQL, and each row is converted to a string array
                    // before any field is used.
                    var arinvDataReader = dbCon.ReadData( source1sql );
                    var arinvDatum = arinvDataReader.GetFieldData();
                    foreach( var arinvData in arinvDatum )
                    {
                        RepLnc = MBString.ConvertToStringArray( arinvData );
                        // Pumps pending window messages so the UI stays responsive and a stop
                        // request can set PrintingStopLight before the next row is formatted.
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Control break: a new group begins whenever the numeric key in RepLnc[1]
                        // differs from the last key seen. Because mRecAct starts at 0, leading
                        // rows whose key reads as 0 print with no group header.
                        if (mRecAct != MBString.Str_Num_Val(RepLnc[1]))
                        {
                            // A positive previous key means a group is open, so its subtotal is
                            // printed from the totals gathered so far, before they are reset
                            // below. On the first break the heading block is printed instead:
                            // RptLns[9] framed by two RptLns[13] lines.
                            if (mRecAct > (decimal)0.0)
                            {
                                RecFld[1] = mTtlPgi.ToString();
                                RecFld[2] = mTtlNet.ToString();
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[4], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "acrinv*ttlttl,acrinv*ttlnet", RptLns[5], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            }
                            else
                            {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[13], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[9], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[13], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            }

                            // The group label is the key, two spaces, and the jobnme of the actrec
                            // row whose recnum equals the key.
                            mJobNme = MiddleMan.GetField(dbCon, "actrec", "jobnme", RepLnc[1], "recnum");
                            RecFld[1] = RepLnc[1] + "  " + mJobNme;
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "actrec*name__", RptLns[1], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            // The text returned for the line just formatted goes with the
                            // controller to CodedReportMiracleWorker, keyed on actrec.recnum.
                            // LineCount is shared by reference across every such pair of calls.
                            txt_line = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, mPrnTxt, ref LineCount);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], txt_line, ZalriRix.Reporting.DrillDownReports.mDrillDownController, ref LineCount, "actrec.recnum", "actrec*name__", "", "", false);

                            // Updated only after the previous group's subtotal has printed; the
                            // group totals then restart at zero for the new job.
                            mRecAct = MBString.Str_Num_Val(RepLnc[1]);
                            mTtlPgi = 0;
                            mTtlNet = 0;
                        }

                        // Detail line: the six columns after the grouping key go into RecFld[1]
                        // through RecFld[6], in select-list order.
                        RecFld[1] = RepLnc[2];
                        RecFld[2] = RepLnc[3];
                        RecFld[3] = RepLnc[4];
                        RecFld[4] = RepLnc[5];
                        RecFld[5] = RepLnc[6];
                        RecFld[6] = RepLnc[7];
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet", RptLns[3], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        txt_line = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, mPrnTxt, ref LineCount);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], txt_line, ZalriRix.Reporting.DrillDownReports.mDrillDownController, ref LineCount, "acrinv.recnum", "acrinv*recnum", "", "", false);
                        // The sixth and seventh selected values (invttl and invnet in select-list
                        // order) feed both the group totals and the grand totals. Example:
                        // invoices of 100 and 250 in one job give a job subtotal of 350 and add
                        // 350 to the grand total.
                        mTtlPgi += MBString.Str_Num_Val(RepLnc[6]);
                        mTtlNet += MBString.Str_Num_Val(RepLnc[7]);
                        mTtlPgic += MBString.Str_Num_Val(RepLnc[6]);
                        mTtlNetc += MBString.Str_Num_Val(RepLnc[7]);
                    }

                    // Closes the last group, which no later key change can trigger. Unlike the
                    // in-loop subtotal, this one is skipped when the group's total is zero; for
                    // example, a job whose invoices sum to 0 gets no trailing subtotal.
                    if (mTtlPgi != 0)
                    {
                        RecFld[1] = mTtlPgi.ToString();
                        RecFld[2] = mTtlNet.ToString();
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[4], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "acrinv*ttlttl,acrinv*ttlnet", RptLns[5], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    }

                    // Receivables grand total on RptLns[7] and RptLns[11], printed only when
                    // non-zero. An empty result set prints nothing at all for this section, not
                    // even the heading block.
                    if (mTtlPgic != 0)
                    {
                        RecFld[1] = mTtlPgic.ToString();
                        RecFld[2] = mTtlNetc.ToString();
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[7], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "acrinv*ttlttl,acrinv*ttlnet", RptLns[11], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    }
                }

                if (!arOnly)
                {
                    // Rewrites the shared filter in place so the same conditions apply to the
                    // service table. The change remains in GlobalValues after this method returns.
                    // It must come after the receivables query, which needs the original table
                    // name.
                    ZalriRix.ReportManager.GlobalValues.RepWhr = ZalriRix.ReportManager.GlobalValues.RepWhr.Replace("acrinv", "srvinv");

                    RepSrc = "srvinv.clnnum,srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.dscrpt,srvinv.invttl,srvinv.invnet";
                    // Same column layout as the receivables query, but grouped and sorted on
                    // clnnum instead of jobnum.
                    var source3sql = "Select " + RepSrc + " From srvinv Where " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order by srvinv.clnnum";

                    var reccln3DataReader = dbCon.ReadData( source3sql );
                    var reccln3Datum = reccln3DataReader.GetFieldData();
                    foreach( var reccln3Data in reccln3Datum )
                    {
                        RepLnc = MBString.ConvertToStringArray( reccln3Data );

                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Client control break with its own key, mRecCln. The service section
                        // therefore prints its own heading block, RptLns[10] between two
                        // RptLns[13] lines, on its first group regardless of what the receivables
                        // section printed.
                        if (mRecCln != MBString.Str_Num_Val(RepLnc[1]))
                        {
                            // The previous client's subtotal goes out on RptLns[4] and RptLns[6]
                            // before the client sums are reset.
                            if (mRecCln > (decimal)0.0)
                            {
                                RecFld[1] = RecClnc.ToString();
                                RecFld[2] = TtlPgic.ToString();
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[4], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*ttlttl,srvinv*ttlnet", RptLns[6], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            }
                            else
                            {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[13], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[10], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[13], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            }

                            // The label is the client key, two spaces, and clnnme from the reccln
                            // row with that recnum; drill-down for it is keyed on reccln.recnum.
                            mClnNme = MiddleMan.GetField(dbCon, "reccln", "clnnme", RepLnc[1], "recnum");
                            RecFld[1] = RepLnc[1] + "  " + mClnNme;
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "reccln*name__", RptLns[2], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            txt_line = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, mPrnTxt, ref LineCount);
                            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], txt_line, ZalriRix.Reporting.DrillDownReports.mDrillDownController, ref LineCount, "reccln.recnum", "reccln*name__", "", "", false);

                            mRecCln = MBString.Str_Num_Val(RepLnc[1]);
                            RecClnc = 0;
                            TtlPgic = 0;
                        }

                        // Service detail rows use the same RptLns[3] line and the acrinv field
                        // list as receivables rows, but their drill-down key column is
                        // srvinv.recnum.
                        RecFld[1] = RepLnc[2];
                        RecFld[2] = RepLnc[3];
                        RecFld[3] = RepLnc[4];
                        RecFld[4] = RepLnc[5];
                        RecFld[5] = RepLnc[6];
                        RecFld[6] = RepLnc[7];
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet", RptLns[3], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        txt_line = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, mPrnTxt, ref LineCount);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], txt_line, ZalriRix.Reporting.DrillDownReports.mDrillDownController, ref LineCount, "srvinv.recnum", "acrinv*recnum", "", "", false);
                        // RecClnc and TtlPgic collect the client's sixth- and seventh-column sums,
                        // while TtlPgia and TtlNetc carry the same values into the service grand
                        // totals.
                        RecClnc += MBString.Str_Num_Val(RepLnc[6]);
                        TtlPgic += MBString.Str_Num_Val(RepLnc[7]);
                        TtlPgia += MBString.Str_Num_Val(RepLnc[6]);
                        TtlNetc += MBString.Str_Num_Val(RepLnc[7]);
                    }

                    // The last client's subtotal, skipped when its sixth-column sum is zero.
                    if (RecClnc != 0)
                    {
                        RecFld[1] = RecClnc.ToString();
                        RecFld[2] = TtlPgic.ToString();
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[4], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*ttlttl,srvinv*ttlnet", RptLns[6], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    }

                    // Service grand total, printed on RptLns[7] and RptLns[12].
                    if (TtlPgia != 0)
                    {
                        RecFld[1] = TtlPgia.ToString();
                        RecFld[2] = TtlNetc.ToString();
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[7], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "srvinv*ttlttl,srvinv*ttlnet", RptLns[12], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    }
                }

                // Combined total, printed only when both grand totals are non-zero. A skipped
                // section leaves its totals at 0, so with serviceOnly or arOnly set this block
                // never prints. Example: receivables of 1,200 and service of 800 print 2,000 on
                // RptLns[8], after RptLns[13] and RptLns[7].
                if (mTtlPgic != 0 && TtlPgia != 0)
                {
                    RecFld[1] = (mTtlPgic + TtlPgia).ToString();
                    RecFld[2] = (mTtlNetc + TtlNetc).ToString();
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[13], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[7], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "acrinv*ttlttl,acrinv*ttlnet", RptLns[8], RecFld, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                }

                // Finishes the report from the accumulated buffer; reached only when printing was
                // not stopped.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(dbCon, ref mPrnTxt);
            }
        }

        /// <summary>
        /// Overload for callers without a drill-down window. It passes a null controller, which is
        /// then stored in mDrillDownController and used by the drill-down calls.
        /// </summary>
        public static void Rpt70000121(string[] RptLns, bool serviceOnly, bool arOnly)
        {
            Rpt70000121(RptLns, null, serviceOnly, arOnly);
        }

        /// <summary>Formats a Cash Position Report.</summary>
        /// <param name="RptLns">The report line specification.</param>
        /// <param name="drillDownController">The parent report window's DrilLDown controller object.</param>
        public static void Rpt70000103(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // For ledger account types 1, 2 and 7 it lists each account with a non-zero ending
            // balance and prints a total per type. It then derives cash plus receivables and the
            // cash position from those totals.
            using (Connection dbCon = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string U_Pln = string.Empty;
                int LineCount = 0;
                string U_Crt = string.Empty;
                string dbFld = string.Empty;
                string dbQry = string.Empty;
                string mPrnTxt = string.Empty;
                string sTemp = string.Empty;
                int PrevLn = 0;
                string mSaveWhr = string.Empty;
                string RepWhc = string.Empty;
                string RepSrc = string.Empty;
                string RepFld = string.Empty;
                string mRecGrp = string.Empty;
                // Both the controller and the drill report name go into shared static fields; the
                // name is passed along with each account line's drill-down criteria.
                mDrillDownController = drillDownController;
                mDrillReportRPF = "02040021.RPF";
                // The field list starts from GlobalValues.AllFld and adds the lgract columns this
                // report reads. The strings returned by Rpt_Fld_Clc and Rpt_Whr_Fld are appended
                // after them.
                RepFld = GlobalValues.AllFld;
                RepFld += ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.endbal";
                RepSrc = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                RepWhc = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
                RepFld = RepFld + RepSrc + RepWhc;
                // Rpt_Chk_Scr may rewrite the list through its ref parameter. A result of -1 sets
                // the stop flag and returns before any output, leaving the same state as a user
                // stop.
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref RepFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // LineTtls is indexed directly by account type 1 to 17, so slot 0 is unused, and
                // only slots 1, 2 and 7 ever receive values. RepLnc uses only slot 1 (label) and
                // slot 2 (formatted amount) here; RecGrp[1] holds the group name.
                decimal[] LineTtls = new decimal[18];
                string[] RepLnc = new string[21];
                string[] RecGrp = new string[2];
                // Clears the shared selection value before printing begins.
                ZalriRix.ReportManager.GlobalValues.RepSel = "";

                mPrnTxt = GlobalValues.RptHdr;
                sTemp = GlobalValues.RptHdr;
                // Same header walk as the unpaid-balance report: PrevLn becomes the sum of one
                // value per header line, and sTemp is consumed until empty.
                while (sTemp.Length > 0)
                {
                    PrevLn = (int)(PrevLn + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sTemp, "\t")));
                    mSaveWhr = MBString.Str_Nxt_Str(2, ref sTemp, GlobalValues.CrtLnf);
                }

                // Each type from 1 to 17 is visited and checked for a stop request, but only types
                // 1, 2 and 7 produce output. The type number is also the acttyp value used in the
                // query.
                for (int TblCnt = 1; TblCnt <= 17; TblCnt++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }


                    if (TblCnt == 1 | TblCnt == 2 | TblCnt == 7)
                    {
                        dbFld = "recnum,lngnme,endbal";

                        // Receivables are limited to specific accounts: the two numbers in
                        // GlobalValues.LgrDed[1] and LgrDed[2], plus the ar_hld account number
                        // from lgrset when IsCanadaVersion is set.
                        if (TblCnt == 2)
                        {
                            if (GlobalValues.IsCanadaVersion)
                            {
                                // The ar_hld value is read as a number and inserted into the query
                                // as a third allowed recnum.
                                var ar_hld_string = MBString.Str_Num_Val(MiddleMan.GetField(dbCon, "lgrset", "ar_hld", "", ""));
                                dbQry = "Select " + dbFld + " From lgract Where acttyp = " + TblCnt.ToString() + " And (recnum = " + GlobalValues.LgrDed[1] + " Or recnum = " + GlobalValues.LgrDed[2] + " Or recnum = " + ar_hld_string + ") Order BY recnum";
                            }
                            else
                            {
                                dbQry = "Select " + dbFld + " From lgract Where acttyp = " + TblCnt.ToString() + " And (recnum = " + GlobalValues.LgrDed[1] + " Or recnum = " + GlobalValues.LgrDed[2] + ") Order BY recnum";
                            }
                        }
                        else
                        {
                            // Cash and current liabilities take every account of the type, in
                            // recnum order.
                            dbQry = "Select " + dbFld + " From lgract Where acttyp = " + TblCnt.ToString() + " Order BY recnum";
                        }

                        switch (TblCnt)
                        {
                            case 1:
                                {
                                    mRecGrp = "Cash";
                                    break;
                                }
                            case 2:
                                {
                                    mRecGrp = "Receivables";
                                    break;
                                }
                            case 7:
                                {
                                    mRecGrp = "Current Liabilities";
                                    break;
                                }
                        }

                        // The group name in RecGrp[1] feeds both the group header line and the
                        // "Total ...:" label.
                        RecGrp[1] = mRecGrp;
                        var repLoc_string = new string[4];
                        var myTable_reader = dbCon.ReadData( dbQry );
                        var myTable_datum = myTable_reader.GetFieldData();
                        // printedLines delays the group header until the first account with a
                        // non-zero balance. A type whose accounts all hold zero therefore prints
                        // neither a header nor any detail.
                        var printedLines = false;
                        foreach( var myTable_data in myTable_datum )
                        {
                            repLoc_string = MBString.ConvertToStringArray( myTable_data );

                            System.Windows.Forms.Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }

                            // The selected columns are read as recnum, lngnme and endbal; the
                            // label is the trimmed account number, three spaces, and the long
                            // name.
                            RepLnc[1] = repLoc_string[1].Trim() + "   " + repLoc_string[2];
                            var tempTotal = MBString.Str_Num_Val( repLoc_string[3] );
                            // Every balance, zero or not, is added to the type total before the
                            // print test.
                            LineTtls[TblCnt] += tempTotal;
                            RepLnc[2] = MBString.Str_Fmt_Cur( tempTotal );
                            if (Math.Abs(tempTotal) > 0)
                            {
                                if (!printedLines)
                                {
                                    // Called with "1,8,2", the RptLns indexes of the three lines
                                    // printed next: the header, RptLns[8] and the first detail
                                    // line.
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(dbCon, "1,8,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref mPrnTxt, ref PrevLn);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "lgract*acttyp", RptLns[1], RecGrp, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[8], RecGrp, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    printedLines = true;
                                }
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "lgract*actnme,lgract*amount", RptLns[2], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                U_Pln = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, mPrnTxt, ref LineCount);
                                // Drill-down criteria for this account: lgrtrn transactions in
                                // periods 1 through 12 for this lgract recnum, passed along with
                                // mDrillReportRPF.
                                U_Crt = "lgrtrn.actprd Between 1 And 12 And lgract.recnum = " + repLoc_string[1].Trim();
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], U_Pln, ZalriRix.Reporting.DrillDownReports.mDrillDownController, ref LineCount, "", "lgract*actnme", mDrillReportRPF, U_Crt, false);
                            }
                        }

                        // The type total is printed only when non-zero, after a Rpt_Wid_Orp call
                        // for RptLns[3] and RptLns[4].
                        RepLnc[1] = "Total " + RecGrp[1] + ":";
                        RepLnc[2] = MBString.Str_Fmt_Cur(LineTtls[TblCnt]);
                        if (Math.Abs(LineTtls[TblCnt]) > 0)
                        {
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(dbCon, "3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref mPrnTxt, ref PrevLn);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[3], RecGrp, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "lgract*ttlnme,lgract*ttlamt", RptLns[4], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                        }

                        switch (TblCnt)
                        {
                            // After the receivables type, the Cash + Receivables sum is printed
                            // even when it is zero, framed by two RptLns[8] lines.
                            case 2:
                                {
                                    RepLnc[1] = "Total Cash + Receivables:";
                                    RepLnc[2] = MBString.Str_Fmt_Cur(LineTtls[1] + LineTtls[2]);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[8], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "lgract*ttlnme,lgract*ttlamt", RptLns[7], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[8], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    break;
                                }
                            // Cash position is LineTtls[1] + LineTtls[2] - LineTtls[7], printed
                            // even when zero. Example: cash of 5,000, receivables of 3,000 and
                            // liabilities of 6,500 give 1,500.
                            case 7:
                                {
                                    RepLnc[1] = "Cash Position:";
                                    RepLnc[2] = MBString.Str_Fmt_Cur(LineTtls[1] + LineTtls[2] - LineTtls[7]);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[8], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "lgract*ttlnme,lgract*ttlamt", RptLns[7], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    break;
                                }

                            // Reached only for type 1 within this block; a non-zero cash total is
                            // followed by one RptLns[8] line.
                            default:
                                {
                                    if (LineTtls[TblCnt] != 0)
                                    {
                                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(dbCon, "", RptLns[8], RepLnc, ref mPrnTxt, ref PrevLn, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    }
                                    break;
                                }
                        }
                    }
                }

                // Closes the report after every type has been processed without a stop request.
                ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(dbCon, ref mPrnTxt);
            }
        }
    }
}
