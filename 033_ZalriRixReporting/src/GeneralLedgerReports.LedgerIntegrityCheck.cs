/*
 * Builds a general-ledger integrity report from the lgtnln and lgrtrn tables over one database
 * connection, and appends each finding to the report text held in strMsg through ReportUtilities.
 * The main method runs six queries in a fixed order. The first finds GL records whose debits and
 * credits differ. The next three find postings to three ledger default accounts with subaccount 0.
 * The last two find repeated recnum and repeated lgrrec values. Each section writes its headings
 * only on its first finding, writes a separator first when an earlier section has already printed,
 * and passes every detail row to the drill-down controller held in a static field.
 * PrintingStopLight is polled between rows to allow cancelling, and when no section finds anything
 * an exception carries the all-clear message. Small helpers turn numeric status codes into
 * labelled text.
 */
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class GeneralLedgerReports
    {
        #region Contained To Printing

        /// <summary>
        /// Runs report 01060023 without drill-down.
        /// </summary>
        /// <param name="RptLns">Report record lines.</param>
        public static void Rpt01060023(string[] RptLns)
        {
            // Forwards to the two-argument overload with null as the drill-down controller.
            Rpt01060023(RptLns, null);
        }

        /// <summary>
        /// Lists GL records whose debits and credits do not balance, postings to default ledger
        /// accounts without a subaccount, and duplicate record or link numbers.
        /// </summary>
        /// <param name="RptLns">Report record lines.</param>
        /// <param name="drillDownController">Pass in the controller allowing for DrillDown.</param>
        public static void Rpt01060031(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // j is a running value shared by reference with every Rpt_Usg_Str and Rpt_Wid_Orp call
            // below; it starts from the total computed from the header text.
            int j = 0;
            string srt = string.Empty;
            string strMsg = string.Empty;
            string strHdr = string.Empty;
            string strTbl = string.Empty;
            string strFld = string.Empty;
            string strSQL = string.Empty;
            // strAry holds the column values for one output line. Slots 1 to 5 are filled and slot
            // 0 is never set, matching the 1-based rows that ConvertToStringArray returns here.
            // Slots that a later section does not overwrite keep the earlier section's values.
            string[] strAry = new string[6];
            string strNxtStr = string.Empty;
            string strTtl = string.Empty;

            // JDebit and JCredit total one recnum group and are reset at the start of each group.
            decimal JDebit = 0;
            decimal JCredit = 0;
            decimal decRecnum = 0;
            // lgrtypLast holds the recnum of the row just read in the grouping loops, or -1 once
            // the rows run out, which ends the inner loop; the scheme relies on no real recnum
            // being -1.
            decimal lgrtypLast = 0;
            decimal decLgrrec = 0;
            // decLgrrecGroup and lgracLast play the same roles for the lgrrec grouping in the last
            // check.
            decimal decLgrrecGroup = 0;
            decimal lgracLast = 0;

            string strJLN = string.Empty;

            // blnFirstLgr records that any section produced a finding. At the end it decides
            // between finishing the report and throwing the all-clear exception.
            bool blnFirstLgr = false;
            // blnFirstJLN and the blnFirstLgrDed6, blnFirstLgrDed1, blnFirstLgrDed2,
            // blnFirstRecnum and blnFirstLgrrec flags each mark that a section has written its
            // headings. Headings therefore appear once per section, and later sections know to
            // write the RptLns[4] separator first.
            bool blnFirstJLN = false;
            // blnDrillDown is set when the balance check lists a record; later sections read it to
            // decide whether a separator is needed.
            bool blnDrillDown = false;
            bool blnFirstLgrDed6 = false;
            bool blnFirstLgrDed1 = false;
            bool blnFirstLgrDed2 = false;
            bool blnFirstRecnum = false;
            bool blnFirstLgrrec = false;

            // BottomRowIndex is passed by reference through every GetBottomDetailRows and
            // CodedReportMiracleWorker call, so the value left by one finding is the starting
            // point for the next.
            int BottomRowIndex = 0;
            string strDrillDownMessage = string.Empty;

            // The controller is stored in the static field that the drill-down calls below
            // receive; it is null when a one-argument overload is used.
            mDrillDownController = drillDownController;

            try
            {
                // All six queries share this connection, and the using block disposes it on every
                // exit, including the early returns on cancel and the thrown exceptions.
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //Declare, check for and open recordsets
                    strFld = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trnnum,lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";
                    // When Rpt_Chk_Scr returns -1, the stop light is set red and the method
                    // returns before any query runs, leaving GlobalValues.RptHdr unchanged.
                    if (StandardReports.Rpt_Chk_Scr(ref strFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    //Build the Blank Report String
                    strMsg = GlobalValues.RptHdr;
                    strNxtStr = GlobalValues.RptHdr;
                    strHdr = GlobalValues.RptHdr;
                    // Walks the header one line at a time. For each line, it adds to j the numeric
                    // value of the piece that Str_Nxt_Str returns for argument 3 and a tab
                    // delimiter, then takes the rest up to the line feed. The loop ends once
                    // strNxtStr has been consumed.
                    while (strNxtStr.Length > 0)
                    {
                        j = (int)(j + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strNxtStr, "\t")));
                        srt = MBString.Str_Nxt_Str(2, ref strNxtStr, GlobalValues.CrtLnf);
                    }

                    //Begin GL Record Looping

                    // Check for GL records whose debits and credits do not balance
                    strTbl = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trnnum,lgrtrn.recnum,lgrtrn.lgrrec";
                    // Rows come back ordered by lgrtrn.recnum, so all lines of one GL record are
                    // adjacent; the grouping loop depends on this order. In each row, index 1 is
                    // dbtamt, 2 crdamt, 3 trnnum, 4 recnum and 5 lgrrec.
                    strSQL = @"Select " + strTbl + @" from lgtnln,lgrtrn,lgtnln inner join lgrtrn " +
                    @"on lgtnln.recnum = lgrtrn.recnum Order By lgrtrn.recnum";

                    string[] strTblRH = new string[6];

                    RowData rd = connection.ReadData(strSQL);
                    List<string> rds = rd.GetFieldData();

                    if (rds.Count > 0)
                    {
                        int x = 0;
                        // The outer loop never advances x itself. The inner loop always consumes
                        // at least the group's first row, so each pass moves forward.
                        while (x < rds.Count)
                        {
                            strTblRH = MBString.ConvertToStringArray(rds[x]);
                            // DoEvents lets the UI process pending input, such as a stop request
                            // that turns PrintingStopLight red. On red, the header is cleared and
                            // the method returns without ending the report.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            JDebit = 0;
                            JCredit = 0;
                            // recnum in column 4 identifies the group; lgrrec and trnnum are taken
                            // from the group's first row only.
                            decRecnum = MBString.Str_Num_Val(strTblRH[4]);
                            decLgrrec = MBString.Str_Num_Val(strTblRH[5]);
                            strJLN = strTblRH[3];
                            // Seeding lgrtypLast with the group's own recnum makes the inner loop
                            // run at least once.
                            lgrtypLast = decRecnum;
                            // Adds each row's debit and credit, then reads the next row's recnum.
                            // A different recnum, or the -1 marker after the last row, ends the
                            // group.
                            while (decRecnum == lgrtypLast)
                            {
                                JDebit += MBString.Str_Num_Val(strTblRH[1]);
                                JCredit += MBString.Str_Num_Val(strTblRH[2]);

                                x++;
                                if (x == rds.Count)
                                {
                                    // Setting -1 after the last row stops the inner loop, and x
                                    // equal to rds.Count then stops the outer loop.
                                    lgrtypLast = -1;
                                }
                                else
                                {
                                    strTblRH = MBString.ConvertToStringArray(rds[x]);
                                    lgrtypLast = MBString.Str_Num_Val(strTblRH[4]);
                                }
                            }
                            // Totals are compared as doubles with a tolerance. Debits of 100.00
                            // against credits of 99.995 differ by 0.005 and are listed, while a
                            // difference of 0.003 counts as balanced.
                            if (Math.Abs(Convert.ToDouble(JDebit) - Convert.ToDouble(JCredit)) > 0.004)
                            {
                                blnDrillDown = true;
                                // Headings RptLns[1] and RptLns[2] are written only before the
                                // first unbalanced record.
                                if (!blnFirstJLN)
                                {
                                    blnFirstJLN = true;
                                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[1], strAry, ref strMsg, ref j,
                                        ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], strAry, ref strMsg, ref j,
                                        ref GlobalValues.RptHdr);
                                }
                                // Any finding sets blnFirstLgr, so the all-clear exception at the
                                // end is not thrown.
                                blnFirstLgr = true;
                                // Slots 1 to 5 carry recnum, lgrrec, trnnum and the two totals,
                                // the totals formatted by Str_Fmt_Num with 0 as its second
                                // argument. strTtl names these columns for Rpt_Usg_Str in the same
                                // order.
                                strAry[1] = decRecnum.ToString();
                                strAry[2] = decLgrrec.ToString();
                                strAry[3] = strJLN;
                                strAry[4] = MBString.Str_Fmt_Num(JDebit, 0);
                                strAry[5] = MBString.Str_Fmt_Num(JCredit, 0);
                                strTtl = "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*trnnum,lgrtrn*ttldbt,lgrtrn*ttlcrd";
                                ReportUtilities.Rpt_Usg_Str(connection, strTtl, RptLns[3], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);

                                // Set up rows for potential DrillDown operation
                                strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                                    RptLns[3] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                                // CodedReportMiracleWorker receives the line template, the rows
                                // returned by GetBottomDetailRows, the controller and the shared
                                // BottomRowIndex, with lgrtrn.recnum and lgrtrn*recnum naming the
                                // key. The call is made even when the controller is null.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], strDrillDownMessage, mDrillDownController,
                                    ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

                            }
                        }
                    }

                    // Check for postings to ledger default account 6 without a subaccount
                    strTbl = "lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";
                    // Selects lines posted to ledger default account LgrDed[6] with subaccount 0,
                    // with the account number concatenated into the SQL text. In each row, index 1
                    // is recnum, 2 status and 3 lgrrec.
                    strSQL = @"Select " + strTbl + @" from lgtnln,lgrtrn,lgtnln inner join lgrtrn " +
                    @"on lgtnln.recnum = lgrtrn.recnum " +
                    @"where lgtnln.lgract = " + GlobalValues.LgrDed[6].ToString() + @" And lgtnln.subact = 0";

                    strTblRH = new string[4];

                    rd = connection.ReadData(strSQL);
                    rds = rd.GetFieldData();

                    // Every returned row is a finding; this check does no grouping.
                    for(int y = 0; y < rds.Count; y++)
                    {
                        strTblRH = MBString.ConvertToStringArray(rds[y]);

                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = "";
                            return;
                        }

                        blnFirstLgr = true;
                        if (!blnFirstLgrDed6)
                        {
                            // The RptLns[4] separator is written only when the balance check has
                            // already printed something.
                            if (blnDrillDown)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                            }
                            // The header is rebuilt from the base header plus this section's two
                            // heading lines, so the RptHdr passed to later Rpt_Usg_Str calls
                            // carries them.
                            GlobalValues.RptHdr = strHdr + RptLns[5]
                                + GlobalValues.CrtLnf + RptLns[6]
                                + GlobalValues.CrtLnf;
                            // Rpt_Wid_Orp is given the numbers of the RptLns entries this section
                            // uses (5, 6 and 7) along with the new header, strMsg and j.
                            ReportUtilities.Rpt_Wid_Orp(connection, "5,6,7", RptLns, GlobalValues.RptHdr,
                                ref strMsg, ref j);
                            // The headings are written into the body only when strMsg's length
                            // differs from the new header's. Equal lengths are taken to mean
                            // strMsg holds just that header, which already contains them.
                            if (strMsg.Length != GlobalValues.RptHdr.Length)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                            }
                            // Set after the heading block so that the block runs only for this
                            // section's first row.
                            blnFirstLgrDed6 = true;
                        }
                        // Slot 1 is recnum, slot 2 lgrrec from index 3, and slot 3 the label from
                        // GetLedgerStatus, matching the three column names passed with template
                        // RptLns[7]. Slots 4 and 5 keep older values that the field list does not
                        // name.
                        strAry[1] = MBString.Str_Num_Val(strTblRH[1]).ToString();
                        strAry[2] = MBString.Str_Num_Val(strTblRH[3]).ToString();
                        strAry[3] = GetLedgerStatus(strTblRH[2]);
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status", RptLns[7], strAry,
                            ref strMsg, ref j, ref GlobalValues.RptHdr);

                        // Set up rows for potential DrillDown operation
                        strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                            RptLns[7] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                        ReportUtilities.CodedReportMiracleWorker(RptLns[7], strDrillDownMessage, mDrillDownController,
                            ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

                    }

                    // Check for postings to ledger default account 1 without a subaccount
                    strTbl = "lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";
                    // Same check for ledger default account LgrDed[1], headed by RptLns[8], with
                    // the column line RptLns[6] and row template RptLns[7] shared with the
                    // previous section.
                    strSQL = @"Select " + strTbl + @" from lgtnln,lgrtrn,lgtnln inner join lgrtrn " +
                            @"on lgtnln.recnum = lgrtrn.recnum " +
                            @"where lgtnln.lgract = " + GlobalValues.LgrDed[1].ToString() + @" And lgtnln.subact = 0";

                    strTblRH = new string[4];

                    rd = connection.ReadData(strSQL);
                    rds = rd.GetFieldData();

                    foreach(string row in rds)
                    {
                        strTblRH = MBString.ConvertToStringArray(row);
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = "";
                            return;
                        }

                        blnFirstLgr = true;
                        if (!blnFirstLgrDed1)
                        {
                            // A separator is needed if the balance check or the LgrDed[6] check
                            // printed anything. Each later section adds the previous section's
                            // flag to this test.
                            if (blnDrillDown | blnFirstLgrDed6)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                            }
                            // Rebuilding from strHdr rather than from the current RptHdr drops the
                            // previous section's headings from the header.
                            GlobalValues.RptHdr = strHdr + RptLns[8] + GlobalValues.CrtLnf +
                                RptLns[6] + GlobalValues.CrtLnf;

                            ReportUtilities.Rpt_Wid_Orp(connection, "8,6,7", RptLns, GlobalValues.RptHdr, ref strMsg, ref j);

                            if (strMsg.Length != GlobalValues.RptHdr.Length)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                            }
                            blnFirstLgrDed1 = true;
                        }
                        strAry[1] = MBString.Str_Num_Val(strTblRH[1]).ToString();
                        strAry[2] = MBString.Str_Num_Val(strTblRH[3]).ToString();
                        strAry[3] = GetLedgerStatus(strTblRH[2]);
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status", RptLns[7], strAry,
                            ref strMsg, ref j, ref GlobalValues.RptHdr);

                        // Set up rows for potential DrillDown operation
                        strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                            RptLns[7] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                        ReportUtilities.CodedReportMiracleWorker(RptLns[7], strDrillDownMessage, mDrillDownController,
                            ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

                    }

                    // Check for postings to ledger default account 2 without a subaccount
                    strTbl = "lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";
                    // Same check for ledger default account LgrDed[2], headed by RptLns[9].
                    strSQL = @"Select " + strTbl + @" from lgtnln,lgrtrn,lgtnln inner join lgrtrn " +
                            @"on lgtnln.recnum = lgrtrn.recnum " +
                            @"where lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() + @" And lgtnln.subact = 0";

                    strTblRH = new string[4];

                    rd = connection.ReadData(strSQL);
                    rds = rd.GetFieldData();

                    foreach (string row in rds)
                    {
                        strTblRH = MBString.ConvertToStringArray(row);
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            GlobalValues.RptHdr = "";
                            return;
                        }

                        blnFirstLgr = true;
                        if (!blnFirstLgrDed2)
                        {
                            // Any of the three earlier sections having printed calls for the
                            // separator.
                            if (blnDrillDown | blnFirstLgrDed6 | blnFirstLgrDed1)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                            }
                            GlobalValues.RptHdr = strHdr + RptLns[9] + GlobalValues.CrtLnf + RptLns[6] + GlobalValues.CrtLnf;
                            ReportUtilities.Rpt_Wid_Orp(connection, "9,6,7", RptLns, GlobalValues.RptHdr, ref strMsg, ref j);
                            if (strMsg.Length != GlobalValues.RptHdr.Length)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[9], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], strAry, ref strMsg, ref j,
                                    ref GlobalValues.RptHdr);
                            }
                            blnFirstLgrDed2 = true;
                        }
                        strAry[1] = MBString.Str_Num_Val(strTblRH[1]).ToString();
                        strAry[2] = MBString.Str_Num_Val(strTblRH[3]).ToString();
                        strAry[3] = GetLedgerStatus(strTblRH[2]);
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status", RptLns[7], strAry,
                            ref strMsg, ref j, ref GlobalValues.RptHdr);

                        // Set up rows for potential DrillDown operation
                        strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                            RptLns[7] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                        ReportUtilities.CodedReportMiracleWorker(RptLns[7], strDrillDownMessage, mDrillDownController,
                            ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

                    }

                    // Check for duplicate lgrtrn.recnum values
                    strTbl = "lgrtrn.recnum,lgrtrn.status,lgrtrn.trnnum,lgrtrn.lgrrec";
                    // Reads every GL record ordered by recnum, so equal recnums sit next to each
                    // other. In each row, index 1 is recnum, 2 status, 3 trnnum and 4 lgrrec.
                    strSQL = @"Select " + strTbl + @" from lgrtrn Order By lgrtrn.recnum";

                    strTblRH = new string[5];

                    rd = connection.ReadData(strSQL);
                    rds = rd.GetFieldData();

                    if (rds.Count > 0)
                    {
                        int x = 0;
                        while (x < rds.Count)
                        {
                            strTblRH = MBString.ConvertToStringArray(rds[x]);

                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            // decRecnum stays fixed for the whole group while lgrtypLast follows
                            // the rows.
                            decRecnum = MBString.Str_Num_Val(strTblRH[1]);
                            lgrtypLast = decRecnum;
                            // Each pass copies the current row into strAry and then looks at the
                            // next row. If its recnum repeats, both rows are printed and the loop
                            // continues from that row; otherwise lgrtypLast takes the new recnum,
                            // which ends the loop. Trace for recnums 5, 5, 5: the pairs (row 0,
                            // row 1) and (row 1, row 2) are printed, so the middle row appears
                            // twice.
                            while (decRecnum == lgrtypLast)
                            {
                                // Slot 2 takes lgrrec from index 4 and slot 4 takes trnnum from
                                // index 3, in the order the field list below names them.
                                strAry[1] = MBString.Str_Num_Val(strTblRH[1]).ToString();
                                strAry[2] = MBString.Str_Num_Val(strTblRH[4]).ToString();
                                strAry[3] = GetLedgerStatus(strTblRH[2]); 
                                strAry[4] = strTblRH[3];

                                x++;
                                if (x == rds.Count)
                                {
                                    lgrtypLast = -1;
                                }
                                else
                                {
                                    strTblRH = MBString.ConvertToStringArray(rds[x]);
                                    // lgrtypLast still holds the current group's recnum here, so
                                    // this compares the next row with the current group.
                                    if (MBString.Str_Num_Val(strTblRH[1]) == lgrtypLast)
                                    {
                                        blnFirstLgr = true;
                                        if (!blnFirstRecnum)
                                        {
                                            // The separator is written if any of the four earlier
                                            // sections has printed.
                                            if (blnDrillDown | blnFirstLgrDed6 | blnFirstLgrDed1 | blnFirstLgrDed2)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], strAry, ref strMsg, ref j,
                                                    ref GlobalValues.RptHdr);
                                            }
                                            // Heading RptLns[10] with column line RptLns[11].
                                            // RptLns[11] and row template RptLns[12] are shared
                                            // with the lgrrec duplicate check.
                                            GlobalValues.RptHdr = strHdr + RptLns[10] + GlobalValues.CrtLnf +
                                                RptLns[11] + GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp(connection, "10,11,12", RptLns, GlobalValues.RptHdr,
                                                ref strMsg, ref j);

                                            if (strMsg.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[10], strAry, ref strMsg,
                                                    ref j, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], strAry, ref strMsg,
                                                    ref j, ref GlobalValues.RptHdr);
                                            }
                                            blnFirstRecnum = true;
                                        }

                                        // Prints the earlier row of the pair from strAry before
                                        // strAry is overwritten with the later row.
                                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum",
                                            RptLns[12], strAry, ref strMsg, ref j, ref GlobalValues.RptHdr);

                                        //Set up rows for potential DrillDown operation
                                        strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                                            RptLns[12] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[12], strDrillDownMessage, mDrillDownController,
                                            ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

                                        // Prints the later row of the pair; on the next pass
                                        // strAry is filled from this same row again.
                                        strAry[1] = MBString.Str_Num_Val(strTblRH[1]).ToString();
                                        strAry[2] = MBString.Str_Num_Val(strTblRH[4]).ToString();
                                        strAry[3] = GetLedgerStatus(strTblRH[2]);
                                        strAry[4] = strTblRH[3];
                                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum",
                                            RptLns[12], strAry, ref strMsg, ref j, ref GlobalValues.RptHdr);

                                        // Set up rows for potential DrillDown operation
                                        strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                                            RptLns[12] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[12], strDrillDownMessage, mDrillDownController,
                                            ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                    }
                                    else
                                    {
                                        // A new recnum ends the inner loop, and the outer loop
                                        // then reads rds[x] again as the first row of the next
                                        // group.
                                        lgrtypLast = MBString.Str_Num_Val(strTblRH[1]);
                                    }
                                }
                            }
                        }
                    }

                    // Check for duplicate lgrtrn.lgrrec values
                    strTbl = "lgrtrn.recnum,lgrtrn.status,lgrtrn.trnnum,lgrtrn.lgrrec";
                    // Same pairing logic, but ordered and grouped by lgrrec, which is index 4 of
                    // each row.
                    strSQL = @"Select " + strTbl + @" from lgrtrn Order By lgrtrn.lgrrec";

                    strTblRH = new string[5];

                    rd = connection.ReadData(strSQL);
                    rds = rd.GetFieldData();
                    if (rds.Count > 0)
                    {
                        int x = 0;
                        while (x < rds.Count)
                        {
                            strTblRH = MBString.ConvertToStringArray(rds[x]);

                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                GlobalValues.RptHdr = "";
                                return;
                            }

                            decLgrrecGroup = MBString.Str_Num_Val(strTblRH[4]);
                            lgracLast = decLgrrecGroup;
                            // lgracLast becomes -1 after the last row, which ends the loop; this
                            // relies on no lgrrec being -1.
                            while (decLgrrecGroup == lgracLast)
                            {
                                strAry[1] = MBString.Str_Num_Val(strTblRH[1]).ToString();
                                strAry[2] = MBString.Str_Num_Val(strTblRH[4]).ToString();
                                strAry[3] = GetLedgerStatus(strTblRH[2]);
                                strAry[4] = strTblRH[3];

                                x++;
                                if (x == rds.Count)
                                {
                                    lgracLast = -1;
                                }
                                else
                                {
                                    strTblRH = MBString.ConvertToStringArray(rds[x]);
                                    if (MBString.Str_Num_Val(strTblRH[4]) == lgracLast)
                                    {
                                        blnFirstLgr = true;
                                        
                                        if (!blnFirstLgrrec)
                                        {
                                            // The separator is written if any of the five earlier
                                            // sections has printed.
                                            if (blnDrillDown | blnFirstLgrDed6 | blnFirstLgrDed1 | blnFirstLgrDed2 | blnFirstRecnum)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], strAry, ref strMsg, ref j,
                                                    ref GlobalValues.RptHdr);
                                            }
                                            // Heading RptLns[13] with the column line RptLns[11]
                                            // shared with the recnum duplicate check.
                                            GlobalValues.RptHdr = strHdr + RptLns[13] + GlobalValues.CrtLnf + 
                                                RptLns[11] + GlobalValues.CrtLnf;
                                            ReportUtilities.Rpt_Wid_Orp(connection, "13,11,12", RptLns, GlobalValues.RptHdr,
                                                ref strMsg, ref j);

                                            if (strMsg.Length != GlobalValues.RptHdr.Length)
                                            {
                                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[13], strAry, ref strMsg, ref j,
                                                    ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[11], strAry, ref strMsg, ref j,
                                                    ref GlobalValues.RptHdr);
                                            }
                                            blnFirstLgrrec = true;
                                        }

                                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum",
                                            RptLns[12], strAry, ref strMsg, ref j, ref GlobalValues.RptHdr);

                                        // Set up rows for potential DrillDown operation
                                        strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                                            RptLns[12] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[12], strDrillDownMessage, mDrillDownController,
                                            ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

                                        strAry[1] = MBString.Str_Num_Val(strTblRH[1]).ToString();
                                        strAry[2] = MBString.Str_Num_Val(strTblRH[4]).ToString();
                                        strAry[3] = GetLedgerStatus(strTblRH[2]);
                                        strAry[4] = strTblRH[3];
                                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum",
                                            RptLns[12], strAry, ref strMsg, ref j, ref GlobalValues.RptHdr);

                                        // Set up rows for potential DrillDown operation
                                        strDrillDownMessage = ReportUtilities.GetBottomDetailRows(
                                            RptLns[12] + GlobalValues.CrtLnf, strMsg, ref BottomRowIndex);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[12], strDrillDownMessage, mDrillDownController,
                                            ref BottomRowIndex, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
                                    }
                                    else
                                    {
                                        // A new lgrrec ends the inner loop, and the outer loop
                                        // then starts the next group at rds[x].
                                        lgracLast = MBString.Str_Num_Val(strTblRH[4]);
                                    }
                                }
                            }
                        }
                    }

                    // With at least one finding the report is ended normally. With none, the stop
                    // light is set red and an exception carries the all-clear message.
                    if (blnFirstLgr)
                    {
                        ReportUtilities.Rpt_End_Rpt(connection, ref strMsg);
                    }
                    else
                    {
                        PrintingStopLight.IsRed = true;
                        // CrtLnf separates the three statements, one for each kind of check, so
                        // each shows on its own line.
                        throw new CustomErrorException("Debits and Credits match in all GL records." + 
                            GlobalValues.CrtLnf + "Required Vendor, Client or Job subaccount exists in all GL records." +
                            GlobalValues.CrtLnf + "No duplicate GL Record#s or Link#s.");
                    }
                }
            }
            catch(CustomErrorException ex)
            {
                // Custom errors, including the all-clear message above, are logged and passed on
                // to the caller as the same exception object.
                Log.Exception(ex, string.Empty, string.Empty);
                throw ex;
            }
            catch (NoRecordsFoundException nrfEx)
            {

                // NoRecordsFoundException is logged and passed on as is rather than wrapped.
                Log.Exception(nrfEx, string.Empty, string.Empty);
                throw nrfEx;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and wrapped in a CustomErrorException whose message
                // begins with the method name and ends with the original message.
                Log.Exception(ex, string.Empty, string.Empty);
                throw new CustomErrorException("Error in Rpt01060031. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs report 01060031 without drill-down.
        /// </summary>
        /// <param name="RptLns">Report record lines.</param>
        public static void Rpt01060031(string[] RptLns)
        {
            // Forwards to the two-argument overload with a null controller.
            Rpt01060031(RptLns, null);
        }
        #endregion
        #region Not Contained To Printing
        
        /// <summary>
        /// Maps a numeric transaction status string to a label of the form number-name for the
        /// statuses from INVALID through VOID. The decimal from Str_Num_Val is truncated by the int
        /// cast, and a code without a case yields an empty string.
        /// </summary>
        private static string GetInvoiceStatus(string strStatus)
        {
            string strStat = string.Empty;
            switch ((int)(MBString.Str_Num_Val(strStatus)))
            {
                case (int)TransactionStatus.eTransactionStatus.tsINVALID:
                    {
                        strStat = "0-Invalid"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsOPEN:
                    {
                        strStat = "1-Open"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsREVIEW:
                    {
                        strStat = "2-Review"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsDISPUTE:
                    {
                        strStat = "3-Dispute"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsPAID:
                    {
                        strStat = "4-Paid"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsVOID:
                    {
                        strStat = "5-Void"; break;
                    }
            }
            return strStat;
        }        
        
        /// <summary>
        /// Same mapping as GetInvoiceStatus, extended with QUOTE, WORKORDER, COMPLETED, ROUTE and
        /// CONTRACT, labelled 6 to 10; unmatched codes give an empty string.
        /// </summary>
        private static string GetServiceInvoiceStatus(string strStatus)
        {
            string strStat = string.Empty;
            switch ((int)(MBString.Str_Num_Val(strStatus)))
            {
                case (int)TransactionStatus.eTransactionStatus.tsINVALID:
                    {
                        strStat = "0-Invalid"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsOPEN:
                    {
                        strStat = "1-Open"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsREVIEW:
                    {
                        strStat = "2-Review"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsDISPUTE:
                    {
                        strStat = "3-Dispute"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsPAID:
                    {
                        strStat = "4-Paid"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsVOID:
                    {
                        strStat = "5-Void"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsQUOTE:
                    {
                        strStat = "6-Quote"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsWORKORDER:
                    {
                        strStat = "7-Work Order"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsCOMPLETED:
                    {
                        strStat = "8-Completed"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsROUTE:
                    {
                        strStat = "9-Route"; break;
                    }
                case (int)TransactionStatus.eTransactionStatus.tsCONTRACT:
                    {
                        strStat = "10-Contract"; break;
                    }
            }
            return strStat;
        }

        /// <summary>
        /// Converts a ledger status field to labelled text through eLedgerStatusType, and gives the
        /// status column for every ledger section of the report; a value with no matching case
        /// yields an empty string.
        /// </summary>
        private static string GetLedgerStatus(string strStatus)
        {
            string strStat = string.Empty;
            switch ((int)(MBString.Str_Num_Val(strStatus)))
            {
                case (int)TransactionStatus.eLedgerStatusType.lsINVALID:
                    {
                        strStat = "0-Invalid"; break;
                    }
                case (int)TransactionStatus.eLedgerStatusType.lsOPEN:
                    {
                        strStat = "1-Open"; break;
                    }
                case (int)TransactionStatus.eLedgerStatusType.lsCLEARED:
                    {
                        strStat = "2-Cleared"; break;
                    }
                case (int)TransactionStatus.eLedgerStatusType.lsVOID:
                    {
                        strStat = "3-Void"; break;
                    }
            }
            return strStat;
        }

        #endregion                   
    }
}
