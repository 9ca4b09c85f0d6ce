/*
 * Prints a financial summary for each selected job: address lines, contract and change order
 * totals, billings, budget, cost, percent complete, earned revenue and gross profit. The job list
 * comes from one query built from the selection clause, or from the drill-down clause, and sorted
 * by GlobalValues.RptOpt. For each job, further queries on the same connection read cost, budget,
 * change order, invoice and budget change rows. Each figure is printed through
 * ReportUtilities.Rpt_Usg_Str, and the identifiers of the cells just printed are read back with
 * GetLastReportGUIDs so later total lines can carry formula strings that point at those earlier
 * cells. GlobalValues and ReportObjects hold shared state: the header, selection caption and
 * options, plus two data fields that are swapped outside drill down and restored in the finally
 * block.
 */
namespace ZalriRix.Reporting
{
    using System;

    using DrillDownController = ZalriRix.DrillDown.Controller;

    using ZalriRix.ReportManager;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.StringUtilities;
    using ZalriRix.NumberUtilities;
    using ZalriRix.DataAccess;

    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Takes the report line templates in RptLns, read from index 1 through 34, and the
        /// drill-down controller, and returns nothing. If the Rpt_Chk_Scr check fails, it sets
        /// PrintingStopLight red and prints nothing. If no job matches, it sets the light red and
        /// throws NoRecordsFoundException. Any other failure is logged and rethrown as
        /// CustomErrorException.
        /// </summary>
        public static void Rpt06010121(string[] RptLns, DrillDownController drillDownController)
        {
            // The controller goes into the class's shared field before any work, so code that
            // reads mDrillDownController during this run sees this caller's controller and not one
            // left by an earlier report.
            mDrillDownController = drillDownController;

            // Holds one database row per read. It is reallocated at size 2 or 7 before each query,
            // but each row read replaces it through ConvertToStringArray.
            string[] larbSpl = new string[2];
            // Scratch row for lines whose values are built by hand. Only indexes 1 to 6 are used.
            // On most total lines index 1 is the approved column and index 2 the open column.
            string[] larbCst = new string[21];
            // lvWhr0 and lvWhr1 keep the original ReportObjects.DataField1[1] and DataField2[1].
            // The finally block writes them back, so both must be captured before those fields are
            // overwritten.
            string lvWhr0 = string.Empty;
            string lvWhr1 = string.Empty;
            string lvWhr2 = string.Empty;
            string lvWhr3 = string.Empty;
            string lvWhr4 = string.Empty;
            string lvStr1 = string.Empty;
            string lvStr2 = string.Empty;
            string lvWhr5 = string.Empty;
            string lvWhr6 = string.Empty;
            string lvStr0 = string.Empty;
            string lvStr3 = string.Empty;
            // Number of job rows the main query returned. Zero ends the run with
            // NoRecordsFoundException.
            int lvInt3 = 0;
            int lvInt4 = 0;
            string lvWhr7 = string.Empty;
            string lvWhr8 = string.Empty;
            // Running value that starts as the total computed from the header and is passed by
            // reference to every print call. Each job resets it from lvInt5.
            int lvInt0 = 0;
            // Per-job figures: lvDec3 is the job number, lvDec4 the summed actual cost and lvDec5
            // the summed gross budget.
            decimal lvDec3 = 0M;
            decimal lvDec4 = 0M;
            decimal lvDec5 = 0M;
            string lvWhr9 = string.Empty;
            string lvWhr10 = string.Empty;
            string lvWhr11 = string.Empty;
            string lvWhr12 = string.Empty;
            string lvWhr13 = string.Empty;
            string lvWhr14 = string.Empty;
            string lvWhr15 = string.Empty;
            // lvDec6 is the original contract. lvDec8 sums approved change orders. lvDec9 sums
            // approved plus pending ones, so it is never built from pending rows alone.
            decimal lvDec6 = 0M;
            decimal lvDec7 = 0M;
            decimal lvDec8 = 0M;
            decimal lvDec9 = 0M;
            string lvWhr16 = string.Empty;
            string lvWhr17 = string.Empty;
            int lvInt5 = 0;
            string lvWhr18 = string.Empty;
            string lvWhr19 = string.Empty;
            // Billed amount for the job: progress invoices summed without sales tax.
            decimal lvDec10 = 0M;
            string lvWhr20 = string.Empty;
            string lvWhr21 = string.Empty;
            // lvDec11 and lvDec12 are approved and approved-plus-pending budget changes. lvDec13
            // to lvDec20 hold percent complete, earned revenue, gross profit and earned gross
            // profit, each as an approved and an open figure.
            decimal lvDec11 = 0M;
            decimal lvDec12 = 0M;
            decimal lvDec13 = 0M;
            decimal lvDec14 = 0M;
            decimal lvDec15 = 0M;
            decimal lvDec16 = 0M;
            decimal lvDec17 = 0M;
            decimal lvDec18 = 0M;
            decimal lvDec19 = 0M;
            decimal lvDec20 = 0M;
            string lvWhr22 = string.Empty;
            string lvWhr23 = string.Empty;
            string lvWhr24 = string.Empty;
            // Passed by reference through every GetBottomDetailRows and CodedReportMiracleWorker
            // pair, so its value carries from one drillable line to the next.
            int lvInt6 = 0;
            string lvWhr25 = string.Empty;
            string lvStr4 = string.Empty;
            // Change order status read from each row. 1 selects the approved branch; any other
            // value below 5 counts as pending.
            int lvInt1 = 0;
            // True until the first detail line of a section is printed. That first line's cell
            // becomes the start of the Sum range in the section total.
            bool lvBlnFst1 = true;
            string lvWhr26 = string.Empty;
            string lvWhr27 = string.Empty;
            string lvWhr28 = string.Empty;
            string lvWhr29 = string.Empty;
            string lvWhr30 = string.Empty;
            string lvWhr31 = string.Empty;
            string lvWhr32 = string.Empty;

            // Every exception raised inside is logged before it leaves. The finally block restores
            // the data fields whether the run succeeds, stops or fails.
            try
            {
                // A single connection serves the job query and every per-job lookup and query, and
                // it is disposed when the block ends.
                using (NorveTor.SQL.Connection cnn5000 = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    /*
                    ' If this report is being run from drill down don't set scroll indicator
                    '    and set where clause to point to actrec.recnum if necessary
                    */
                    if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                    {
                        // Saves the current values before they are replaced, so the finally block
                        // can put them back.
                        lvWhr0 = ReportObjects.DataField1[1];

                        lvWhr1 = ReportObjects.DataField2[1];

                        // Both data fields point at actrec.recnum while the selection is built.
                        ReportObjects.DataField1[1] = "actrec.recnum";

                        ReportObjects.DataField2[1] = "actrec.recnum";

                        // Rpt_Whr_Rpt gets the four columns a user can filter on and writes the
                        // condition into lvWhr2. If lvWhr2 stays empty, the query below gets no
                        // Where clause and every job is read.
                        ReportUtilities.Rpt_Whr_Rpt(cnn5000, "actrec.recnum,actrec.jobtyp,actrec.status,actrec.sprvsr", ref lvWhr2);
                    }
                    else
                    {
                        // Under drill down, the caller's clause in GlobalValues.RepWhr is used as
                        // is, and the data fields are left alone, matching the condition the
                        // finally block tests before restoring them.
                        lvWhr2 = GlobalValues.RepWhr;
                    }

                    // The order of this column list fixes the 1-based row indexes used later: 1
                    // recnum, 4 job addrs2, 5 to 7 job city, state and zip, 11 client addrs2, 12
                    // to 14 client city, state and zip, 15 sprvsr and 16 jobtyp.
                    lvWhr4 = "actrec.recnum,actrec.jobnme,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_,actrec.zipcde,actrec.clnnum,reccln.clnnme,reccln.addrs1,reccln.addrs2,reccln.ctynme,reccln.state_,reccln.zipcde,actrec.sprvsr,actrec.jobtyp";
                    lvWhr3 = "Select " + lvWhr4 + " From actrec,reccln,actrec Inner Join reccln on actrec.clnnum = reccln.recnum";
                    // The Where clause is added only when the selection is not empty.
                    if (lvWhr2 != "")
                    {
                        lvWhr3 = lvWhr3 + " Where " + lvWhr2;
                    }
                    // Option 1 sorts by job number, 2 by upper-cased job name, 3 by supervisor
                    // then job, and 4 by job type then job. Any other value adds no Order By.
                    switch (GlobalValues.RptOpt)
                    {
                        case 1:
                            {
                                lvWhr3 += " Order by actrec.recnum";
                                break;
                            }
                        case 2:
                            {
                                lvWhr3 += " Order by Ucase$(actrec.jobnme)";
                                break;
                            }
                        case 3:
                            {
                                lvWhr3 += " Order by actrec.sprvsr, actrec.recnum";
                                break;
                            }
                        case 4:
                            {
                                lvWhr3 += " Order by actrec.jobtyp, actrec.recnum";
                                break;
                            }
                    }

                    // Jobs Query
                    lvWhr6 = "actrec.recnum,actrec.jobnme,actrec.addrs1,actrec.addrs2,actrec.ctynme,actrec.state_,actrec.zipcde,actrec.clnnum,reccln.clnnme,reccln.addrs1,reccln.addrs2,reccln.ctynme,reccln.state_,reccln.zipcde";
                    // lvWhr6 is never run as a query. It collects every table and column the
                    // report reads, then adds the calculated and selection fields from
                    // StandardReports, and the whole list goes to Rpt_Chk_Scr.
                    lvWhr6 = lvWhr6 + ",jobcst.jobnum,jobcst.status,actrec.jobnme,jobcst.cstamt,bdglin.ttlbdg,actrec.cntrct";
                    lvWhr6 = lvWhr6 + ",prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.appamt,prmchg.jobnum,prmchg.status";
                    lvWhr6 = lvWhr6 + ",acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invttl,acrinv.slstax,acrinv.jobnum,acrinv.status,acrinv.invtyp";
                    lvWhr6 = lvWhr6 + ",sbcgln.bdgprc,prmchg.jobnum";
                    lvStr1 = StandardReports.Rpt_Fld_Clc();
                    lvStr2 = StandardReports.Rpt_Whr_Fld();
                    lvWhr6 = lvWhr6 + lvStr1 + lvStr2;
                    // A result of -1 turns the stop light red and skips all reading and printing.
                    // Any other result goes on to the job query. lvWhr6 is passed by reference, so
                    // the check may rewrite it.
                    if (StandardReports.Rpt_Chk_Scr(ref lvWhr6) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // Runs the job query. The out argument replaces lvWhr4 with the column
                        // list the reader reports, and later print calls use that list as the
                        // field names for larbRL1.
                        var rd = cnn5000.ReadData(lvWhr3, false, out lvWhr4, false, false);

                        var colList = rd.GetFieldData();
                        lvInt3 = colList.Count;
                        // The column count is the number of commas plus one; 16 names with 15
                        // commas give 16. The array gets one more slot because row values are read
                        // from index 1.
                        lvInt4 = MBString.Str_Ins_Cnt(lvWhr4, ",") + 1;

                        string[] larbRL1 = new string[(lvInt4) + 1];

                        // With no rows, the light turns red and NoRecordsFoundException is thrown.
                        // Its catch block logs it and rethrows it unchanged.
                        if (lvInt3 == 0)
                        {
                            PrintingStopLight.IsRed = true;

                            throw new ZalriRix.ReportManager.NoRecordsFoundException();
                        }

                        // Store original Report Defaults for current job
                        GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                        // lvStr0 is the working header passed to print calls, lvStr3 is consumed
                        // by the loop below, and lvStr4 keeps an unchanged copy used to restore
                        // the header at each job.
                        lvStr0 = GlobalValues.RptHdr;
                        lvStr3 = GlobalValues.RptHdr;
                        lvStr4 = GlobalValues.RptHdr;

                        // Calacute Summary Length
                        while (lvStr3.Length > 0)
                        {
                            // Each pass adds the numeric value of the piece Str_Nxt_Str returns
                            // for position 3 with a tab delimiter, then takes the rest up to
                            // GlobalValues.CrtLnf. The loop ends only when these ref calls have
                            // used up lvStr3.
                            lvInt0 = (int)(lvInt0 + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lvStr3, "\t")));
                            lvWhr5 = MBString.Str_Nxt_Str(2, ref lvStr3, GlobalValues.CrtLnf);
                        }
                        // lvInt5 keeps the computed total so each job can start again from the
                        // same value.
                        lvInt5 = lvInt0;

                        // One full summary is printed per job row, in the order of the sort
                        // option.
                        foreach (var entry in colList)
                        {
                            // Row values are read from index 1, matching the column order of
                            // lvWhr4.
                            larbRL1 = MBString.ConvertToStringArray(entry);

                            // Restore the report defaults for each job
                            lvInt0 = lvInt5;
                            // Print calls change GlobalValues.RptHdr by reference, so each job
                            // starts again from the header saved before the loop.
                            GlobalValues.RptHdr = lvStr4;
                            lvStr0 = GlobalValues.RptHdr;

                            // Lets the user interface handle pending messages, so a stop request
                            // that sets PrintingStopLight.IsRed takes effect at the next check.
                            System.Windows.Forms.Application.DoEvents();

                            // No process shut down
                            if (PrintingStopLight.IsRed)
                            {
                                // Ends the loop at a job boundary. Jobs already printed stay
                                // printed; remaining jobs are skipped.
                                break;
                            }

                            // The job number is appended as text to every per-job query and
                            // drill-down selection below.
                            lvDec3 = MBString.Str_Num_Val(larbRL1[1]); // Jobs Recnum
                            lvDec4 = 0M; // Cost Amount
                            lvDec5 = 0M; // Gross Budget Amount
                            // The caption starts as "Job# ", the number, two spaces and the job
                            // name looked up by recnum, for example "Job# 1042  " followed by the
                            // name.
                            GlobalValues.RepSel = "Job# " + lvDec3.ToString() + "  " + MiddleMan.GetField(cnn5000, "actrec", "jobnme", lvDec3.ToString(), "recnum");
                            // Options 3 and 4 sort by supervisor or job type, so the caption also
                            // names the supervisor or job type for each job.
                            switch (GlobalValues.RptOpt)
                            {
                                case 3:
                                    {
                                        lvWhr21 = larbRL1[15];
                                        // A supervisor number of 7 gives "7  " followed by that
                                        // employee's fulfst value. Zero, blank or negative gives
                                        // "0  None".
                                        if (MBString.Str_Num_Val(lvWhr21) > 0)
                                        {
                                            lvWhr21 = lvWhr21 + "  " + MiddleMan.GetField(cnn5000, "employ", "fulfst", lvWhr21, "recnum");
                                        }
                                        else
                                        {
                                            lvWhr21 = "0  None";
                                        }
                                        GlobalValues.RepSel = GlobalValues.RepSel + ", Supervisor  " + lvWhr21;
                                        break;
                                    }
                                case 4:
                                    {
                                        lvWhr20 = larbRL1[16];
                                        if (MBString.Str_Num_Val(lvWhr20) > 0)
                                        {
                                            // Same pattern as the supervisor: a positive job type
                                            // number is followed by its typnme, and anything else
                                            // becomes "0  None".
                                            lvWhr20 = lvWhr20 + "  " + MiddleMan.GetField(cnn5000, "jobtyp", "typnme", lvWhr20, "recnum");
                                        }
                                        else
                                        {
                                            lvWhr20 = "0  None";
                                        }
                                        GlobalValues.RepSel = GlobalValues.RepSel + ", Job Type  " + lvWhr20;
                                        break;
                                    }
                            }
                            // Added for every job, whatever the sort option.
                            GlobalValues.RepSel = GlobalValues.RepSel + ", Short Form";

                            // Establish Financial Figures

                            //****_____________________
                            // Actual Job Cost

                            lvWhr7 = "jobcst.cstamt";
                            // Only status 1 cost rows are summed. A job with no such rows keeps a
                            // cost of 0.
                            lvWhr8 = "Select " + lvWhr7 + " From JobCst Where JobNum = " + lvDec3.ToString() + " And Status = 1";

                            larbSpl = new string[2];

                            var rd1 = cnn5000.ReadData(lvWhr8);

                            var colList1 = rd1.GetFieldData();

                            foreach (var entry1 in colList1)
                            {
                                larbSpl = MBString.ConvertToStringArray(entry1);
                                // Each row's column 1 amount is added to the running cost.
                                lvDec4 = lvDec4 + MBString.Str_Num_Val(larbSpl[1]);
                            }

                            //****_____________________
                            // Gross Budget Amoúnt

                            lvWhr9 = "bdglin.ttlbdg";
                            // Budget rows whose recnum equals the job number are summed, so
                            // several rows add up and none leaves 0.
                            lvWhr8 = "Select " + lvWhr9 + " From bdglin Where recnum = " + lvDec3.ToString();

                            var rd2 = cnn5000.ReadData(lvWhr8);

                            var colList2 = rd2.GetFieldData();

                            foreach (var entry2 in colList2)
                            {
                                larbSpl = MBString.ConvertToStringArray(entry2);
                                lvDec5 = lvDec5 + MBString.Str_Num_Val(larbSpl[1]);
                            }

                            // print top Addressing
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[01], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // Each drillable line is followed by this pair: GetBottomDetailRows
                            // gets the rows for the template just printed, and
                            // CodedReportMiracleWorker receives them with the controller. This
                            // line passes empty key and field names.
                            lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[01] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[01], lvWhr17, mDrillDownController, ref lvInt6, "", "", "", "", false);

                            //****_____________________
                            // Job Address

                            // print address information
                            //** Job Mailing Addressing
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[02], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // If a side has no second address line, its city, state and zip line
                            // moves up and the line below it becomes empty. For example, a blank
                            // job addrs2 puts the job's city line in row 3 and leaves the job
                            // column of row 4 empty.
                            lvWhr10 = larbRL1[04]; // actrec.addrs2
                            lvWhr11 = larbRL1[05] + " " + larbRL1[06] + " " + larbRL1[07]; // actrec.ctynme+state_+zipcde
                            if (lvWhr10.Trim() == "")
                            {
                                lvWhr10 = lvWhr11;
                                lvWhr11 = "";
                            }
                            lvWhr12 = larbRL1[11]; // reccln.addrs2
                            lvWhr13 = larbRL1[12] + " " + larbRL1[13] + " " + larbRL1[14]; // reccln.ctynme+state_+zipcde
                            // The client side collapses the same way, independently of the job
                            // side.
                            if (lvWhr12.Trim() == "")
                            {
                                lvWhr12 = lvWhr13;
                                lvWhr13 = "";
                            }

                            // Index 1 is the job column and index 2 the client column. The starred
                            // names in the field list below map to these two positions in order.
                            larbCst[1] = lvWhr10;
                            larbCst[2] = lvWhr12;

                            ReportUtilities.Rpt_Usg_Str(cnn5000, "actrec*addrs2,reccln*addrs2", RptLns[03], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // The fourth address line prints only when at least one side still has
                            // a city line after collapsing. When both sides collapsed, the line is
                            // skipped.
                            if (lvWhr11.Length > 0 || lvWhr13.Length > 0)
                            {
                                larbCst[1] = lvWhr11;
                                larbCst[2] = lvWhr13;

                                ReportUtilities.Rpt_Usg_Str(cnn5000, "actrec*addrs3,reccln*addrs3", RptLns[04], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);
                            }

                            //****_________________________
                            // Financial Details
                            //*** Original Contract Amount
                            lvDec6 = MBString.Str_Num_Val(MiddleMan.GetField(cnn5000, "actrec", "cntrct", lvDec3.ToString(), "recnum"));
                            lvDec7 = lvDec6;
                            // The original contract fills both the approved and the open column,
                            // since no change order has been added yet.
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec6);
                            larbCst[2] = larbCst[1];

                            // print top Addressing
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[05], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // print Contract Values
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*aprcnt,acrinv*opncnt", RptLns[06], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*aprcnt,acrinv*opncnt");
                            // Reads back the identifiers of the two contract cells: lvWhr27 for
                            // the approved column and lvWhr28 for the open column. They stay empty
                            // if none come back, and the new contract, balance, revenue and profit
                            // formulas later point at them.
                            lvWhr26 = ReportUtilities.GetLastReportGUIDs(2);
                            lvWhr27 = string.Empty;
                            lvWhr28 = string.Empty;
                            if (lvWhr26.Length > 0)
                            {
                                lvWhr27 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                                lvWhr28 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                            }

                            lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[06] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                            // The approved contract cell drills by actrec.recnum, with the job
                            // number as the value.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[06], lvWhr17, mDrillDownController, ref lvInt6, "actrec.recnum", "acrinv*aprcnt", "", "", false, lvDec3.ToString());

                            // Print Daily Job Report top portion 
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[07], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);
                            // Templates 7 and 8 print from the job row before the change order
                            // detail.
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[08], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // Calculate Approved Change Order Amoúnt
                            lvDec8 = 0M; // Approved Change Order
                            lvDec9 = 0M; // Pending Change Order
                            lvWhr7 = "prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.appamt";
                            // Change orders with status below 5 are read. Status 1 is approved;
                            // every other status in that range counts as pending.
                            lvWhr8 = "Select " + lvWhr7 + " From PrmChg Where JobNum = " + lvDec3.ToString() + " And Status < 5";

                            larbSpl = new string[7];

                            var rd3 = cnn5000.ReadData(lvWhr8);

                            var colList3 = rd3.GetFieldData();
                            lvWhr22 = string.Empty; // Summary of Bracked URL Reference for approved (1) status
                            lvBlnFst1 = true;
                            lvWhr23 = string.Empty; // First instance
                            lvWhr24 = string.Empty; // last instance
                            // The totals grow for every row, but detail lines print only when
                            // GlobalValues.RptCk1 is 1.
                            foreach (var entry3 in colList3)
                            {
                                larbSpl = MBString.ConvertToStringArray(entry3);

                                //**** Change Order Printing
                                larbCst[1] = larbSpl[1];
                                larbCst[2] = larbSpl[2];
                                larbCst[3] = larbSpl[3];
                                larbCst[4] = larbSpl[4];

                                // Column 5 of the change order row is the status.
                                lvInt1 = (int)MBString.Str_Num_Val(larbSpl[5]);
                                if (lvInt1 == 1)
                                { // Change Order Approved
                                    // An approved order prints its amount in column 5 and leaves
                                    // column 6 blank.
                                    if (GlobalValues.RptCk1 == 1)
                                    {
                                        larbCst[5] = larbSpl[6];
                                        larbCst[6] = "";
                                        ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*prmrec,acrinv*ordnum,acrinv*orddte,acrinv*orddsc,acrinv*prmapr,acrinv*prmopn", RptLns[09], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*prmapr,acrinv*prmapr");

                                        // The first identifier returned is the approved cell and
                                        // the second the open cell of the line just printed.
                                        lvWhr5 = ReportUtilities.GetLastReportGUIDs(2);
                                        lvWhr8 = MBString.Str_Nxt_Stx(ref lvWhr5, ",");
                                        lvWhr9 = MBString.Str_Nxt_Stx(ref lvWhr5, ",");
                                        // The first printed line sets both ends of the Sum range,
                                        // and each later line moves only the end.
                                        if (lvBlnFst1)
                                        {
                                            lvWhr23 = lvWhr8;
                                            lvWhr24 = lvWhr23;
                                            lvBlnFst1 = false;
                                        }
                                        else
                                        {
                                            lvWhr24 = lvWhr8;
                                        }
                                        // For an approved order, the open column's formula adds
                                        // its approved cell, because the open total includes
                                        // approved amounts.
                                        lvWhr22 = lvWhr22 + "+" + GlobalValues.CHR167 + lvWhr8 + GlobalValues.CHR167;

                                        lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[09] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[09], lvWhr17, mDrillDownController, ref lvInt6, "prmchg.recnum", "acrinv*prmrec", "", "", false);
                                    }

                                    // An approved amount adds to both totals. For example,
                                    // approved 10000 and pending 5000 give lvDec8 10000 and lvDec9
                                    // 15000.
                                    lvDec8 = lvDec8 + MBString.Str_Num_Val(larbSpl[6]);
                                    lvDec9 = lvDec9 + MBString.Str_Num_Val(larbSpl[6]);
                                }
                                else
                                { // ChangeOrder Pending
                                    // A pending order prints its amount in column 6 and leaves
                                    // column 5 blank.
                                    if (GlobalValues.RptCk1 == 1)
                                    {
                                        larbCst[5] = "";
                                        larbCst[6] = larbSpl[6];
                                        ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*prmrec,acrinv*ordnum,acrinv*orddte,acrinv*orddsc,acrinv*prmapr,acrinv*prmopn", RptLns[09], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*prmapr,acrinv*prmopn");

                                        lvWhr6 = ReportUtilities.GetLastReportGUIDs(2);
                                        lvWhr8 = MBString.Str_Nxt_Stx(ref lvWhr6, ",");
                                        lvWhr9 = MBString.Str_Nxt_Stx(ref lvWhr6, ",");
                                        if (lvBlnFst1)
                                        {
                                            lvWhr23 = lvWhr8;
                                            lvWhr24 = lvWhr23;
                                            lvBlnFst1 = false;
                                        }
                                        else
                                        {
                                            lvWhr24 = lvWhr8;
                                        }
                                        // For a pending order, the open formula adds the open
                                        // cell, the second identifier, while the Sum range still
                                        // uses the first.
                                        lvWhr22 = lvWhr22 + "+" + GlobalValues.CHR167 + lvWhr9 + GlobalValues.CHR167;

                                        lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[09] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);

                                        ReportUtilities.CodedReportMiracleWorker(RptLns[09], lvWhr17, mDrillDownController, ref lvInt6, "prmchg.recnum", "acrinv*prmrec", "", "", false);
                                    }
                                    // A pending amount adds only to the open total.
                                    lvDec9 = lvDec9 + MBString.Str_Num_Val(larbSpl[6]);
                                }
                            }

                            // print Total Value of all Approved Change Orders
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec8);
                            // Index 1 shows the approved total and index 2 the
                            // approved-plus-pending total.
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec9);
                            lvWhr18 = "";
                            // Formulas are attached only when at least one detail line printed.
                            // Otherwise only the numbers print. For approved cell A1 and pending
                            // cell O2, the approved formula sums the range A1 to A2 and the open
                            // formula is "+A1+O2", with each reference in GlobalValues.CHR167
                            // marks.
                            if (lvWhr23.Length > 0)
                            {
                                lvWhr18 = "acrinv*prmapr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + lvWhr23 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lvWhr24 + GlobalValues.CHR167 + ")";
                                lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*prmopn" + GlobalValues.CHR164 + lvWhr22;
                            }
                            // The last argument holds two field-to-formula parts: the field name
                            // and its formula are joined by CHR164, and the two parts are
                            // separated by CHR177.
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*prmapr,acrinv*prmopn", RptLns[10], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*prmapr,acrinv*prmopn", lvWhr18);

                            // The change order total cells go into lvWhr11 and lvWhr12, reused
                            // here after their address role ended.
                            lvWhr26 = ReportUtilities.GetLastReportGUIDs(2);
                            lvWhr11 = string.Empty;
                            lvWhr12 = string.Empty;
                            if (lvWhr26.Length > 0)
                            {
                                lvWhr11 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                                lvWhr12 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                            }

                            // print top Addressing
                            ReportUtilities.Rpt_Wid_Orp(cnn5000, "11,12", RptLns, GlobalValues.RptHdr, ref lvStr0, ref lvInt0);
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "", RptLns[11], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // print Contract Value of all Approved Change Orders
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec6 + lvDec8);
                            // New contract: 100000 plus approved 10000 gives 110000 in the
                            // approved column, and 100000 plus 15000 gives 115000 in the open
                            // column.
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec6 + lvDec9);
                            // Each column's formula adds its own contract cell to its own change
                            // order total cell.
                            lvWhr18 = "acrinv*newapr" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr27 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr11 + GlobalValues.CHR167; ;
                            lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*newopn" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr28 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr12 + GlobalValues.CHR167;

                            // print top Addressing
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*newapr,acrinv*newopn", RptLns[12], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*newapr,acrinv*newopn", lvWhr18);
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[13], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // Rpt_Wid_Orp receives the numbers of the template lines printed next,
                            // before they are printed.
                            ReportUtilities.Rpt_Wid_Orp(cnn5000, "14,15", RptLns, GlobalValues.RptHdr, ref lvStr0, ref lvInt0);
                            // This line is printed with row type SummaryTotal, like the other
                            // summary heading lines that follow an Rpt_Wid_Orp call.
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[14], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, PageObject.eRowType.SummaryTotal);

                            // SUM(acrinv.Jobnum = lvDec3 and acrinv.Invtyp = 1 and (acrinv.status = 1 or acrinv.status = 2))
                            lvWhr7 = "acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invttl,acrinv.slstax";
                            //8/29/2012 Modify - Adjust Sales Tax on Progress Invoice
                            if (GlobalValues.IsCanadaVersion)
                            {
                                // When IsCanadaVersion is set, the subtotal replaces the invoice
                                // total. The row still has six values, and its sixth is then
                                // ignored.
                                lvWhr7 = lvWhr7.Replace("acrinv.invttl", "acrinv.subttl");
                            }

                            // Only invoices of type 1 with status below 5 are summed.
                            lvWhr8 = "Select " + lvWhr7 + " From acrinv Where JobNum = " + lvDec3.ToString() + " And Status < 5 And InvTyp = 1";

                            larbSpl = new string[7];

                            var rd5 = cnn5000.ReadData(lvWhr8);

                            var colList4 = rd5.GetFieldData();

                            lvDec10 = 0M;
                            // The Sum range markers are reset for this section. lvWhr22 is not
                            // used here.
                            lvBlnFst1 = true;
                            lvWhr23 = string.Empty; // First instance
                            lvWhr24 = string.Empty;
                            foreach (var entry4 in colList4)
                            {
                                larbSpl = MBString.ConvertToStringArray(entry4);

                                //**** Davings
                                if (GlobalValues.RptCk1 == 1)
                                {
                                    larbCst[1] = larbSpl[1];
                                    larbCst[2] = larbSpl[2];
                                    larbCst[3] = larbSpl[3];
                                    larbCst[4] = larbSpl[4];

                                    //8/29/2012 Modify - Adjust Sales Tax on Progress Invoice
                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        // In the Canada branch the printed amount is the subtotal
                                        // as read.
                                        larbCst[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(larbSpl[5]));
                                    }
                                    else
                                    {
                                        // Otherwise sales tax comes off the total. For example, a
                                        // total of 10500 with 500 tax prints 10000.
                                        larbCst[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(larbSpl[5]) - MBString.Str_Num_Val(larbSpl[6]));
                                    }
                                    // The invoice line has one amount cell, so a single identifier
                                    // marks the Sum range.
                                    ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*recnum,acrinv*itmnum,acrinv*invdte,acrinv*dscrpt,acrinv*acrapr", RptLns[15], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*acrapr");
                                    if (lvBlnFst1)
                                    { // Set beginning point for summary line total
                                        lvWhr23 = ReportUtilities.GetLastReportGUID();
                                        lvWhr24 = lvWhr23;
                                        lvBlnFst1 = false;
                                    }
                                    else
                                    { // route last line as ending point of summary line total
                                        lvWhr24 = ReportUtilities.GetLastReportGUID();
                                    }

                                    // Record Bottom Detail Row
                                    lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[15] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[15], lvWhr17, mDrillDownController, ref lvInt6, "acrinv.recnum", "acrinv*recnum", "", "", false);
                                }

                                //8/29/2012 Modify - Adjust Sales Tax on Progress Invoice
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    lvDec10 = lvDec10 + MBString.Str_Num_Val(larbSpl[5]);
                                }
                                else
                                {
                                    // The running billed total uses the same rule as the printed
                                    // amount, so the detail lines and the total agree.
                                    lvDec10 = lvDec10 + MBString.Str_Num_Val(larbSpl[5]) - MBString.Str_Num_Val(larbSpl[6]);
                                }
                            }

                            // print Total Value of all Davings
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec10);
                            // The billed total is the same in both columns, and both columns get
                            // the same Sum formula when lines were printed.
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec10);
                            lvWhr18 = "";
                            if (lvWhr23.Length > 0)
                            {
                                lvWhr25 = GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + lvWhr23 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lvWhr24 + GlobalValues.CHR167 + ")";
                                lvWhr18 = "acrinv*acrapr" + lvWhr25;
                                lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*acropn" + lvWhr25;
                            }
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*acrapr,acrinv*acropn", RptLns[16], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*acrapr,acrinv*acropn", lvWhr18);

                            // The billed total cells go into lvWhr13 and lvWhr14 for the balance
                            // formulas.
                            lvWhr26 = ReportUtilities.GetLastReportGUIDs(2);
                            lvWhr13 = string.Empty;
                            lvWhr14 = string.Empty;
                            if (lvWhr26.Length > 0)
                            {
                                lvWhr13 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                                lvWhr14 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                            }

                            // print top Addressing
                            ReportUtilities.Rpt_Wid_Orp(cnn5000, "17,18", RptLns, GlobalValues.RptHdr, ref lvStr0, ref lvInt0);
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[17], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            // Balance to bill is contract plus change orders minus billed. With a
                            // contract of 100000, approved 10000, pending 5000 and billed 60000,
                            // it gives 50000 approved and 55000 open.
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec6 + lvDec8 - lvDec10);
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec6 + lvDec9 - lvDec10);
                            // Each column's formula takes its contract cell plus its change total
                            // cell, minus its billed cell.
                            lvWhr18 = "acrinv*aprbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr27 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr11 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + lvWhr13 + GlobalValues.CHR167; ;
                            lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*opnbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr28 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr12 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + lvWhr14 + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*aprbal,acrinv*opnbal", RptLns[18], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*aprbal,acrinv*opnbal", lvWhr18);

                            // print top Addressing
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[19], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            larbCst[1] = MBString.Str_Fmt_Num(lvDec5);
                            // The gross budget fills only index 1, in a single cell.
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*aprbud", RptLns[20], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*aprbud");

                            // Record Bottom Detail Row
                            lvWhr29 = ReportUtilities.GetLastReportGUID(); // Most Recent Line Print
                            // The budget cell's identifier, just read into lvWhr29, is used in
                            // both columns' budget-based formulas below.
                            lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[20] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                            lvWhr19 = "budget.recnum = " + lvDec3.ToString();
                            // This drill passes a report file name and a "budget.recnum = "
                            // selection for the job instead of a key field.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[20], lvWhr17, mDrillDownController, ref lvInt6, "", "acrinv*aprbud", "06010921.RPF", lvWhr19, false);

                            //****_____________________
                            // Profit Analysis

                            // print top Addressing
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[21], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            ReportUtilities.Rpt_Wid_Orp(cnn5000, "22,23", RptLns, GlobalValues.RptHdr, ref lvStr0, ref lvInt0);
                            // This line is also printed as a SummaryTotal row.
                            ReportUtilities.Rpt_Usg_Str(cnn5000, lvWhr4, RptLns[22], larbRL1, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, PageObject.eRowType.SummaryTotal);

                            lvWhr7 = "prmchg.recnum,prmchg.chgnum,prmchg.chgdte,sbcgln.dscrpt,prmchg.status,sbcgln.bdgprc";
                            // Reads budget change lines joined to their change orders with status
                            // below 5, ordered by change order then line, so each order's lines
                            // print together.
                            lvWhr8 = "Select " + lvWhr7 + " From sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + lvDec3.ToString() + " And prmchg.status < 5 Order By sbcgln.recnum, sbcgln.linnum";

                            larbSpl = new string[7];

                            var rd6 = cnn5000.ReadData(lvWhr8);

                            var colList5 = rd6.GetFieldData();
                            lvDec11 = 0M; // Approved Change Order Amount
                            lvDec12 = 0M; // Pending Change Order Amount
                            lvWhr22 = string.Empty; // Bracked URL Reference
                            lvBlnFst1 = true;
                            lvWhr23 = string.Empty; // First instance
                            lvWhr24 = string.Empty;
                            // Same scheme as the change order section, but the sum uses
                            // sbcgln.bdgprc.
                            foreach (var entry5 in colList5)
                            {
                                larbSpl = MBString.ConvertToStringArray(entry5);

                                //**** Calculate Change Orders
                                larbCst[1] = larbSpl[1];
                                larbCst[2] = larbSpl[2];
                                larbCst[3] = larbSpl[3];
                                larbCst[4] = larbSpl[4];
                                // The parent change order's status decides the column.
                                lvInt1 = (int)MBString.Str_Num_Val(larbSpl[5]);
                                if (lvInt1 == 1)
                                { // Approved Change Order
                                    // Here any nonzero GlobalValues.RptCk1 prints detail lines,
                                    // unlike the earlier sections, which need exactly 1.
                                    if (GlobalValues.RptCk1 != 0)
                                    {
                                        larbCst[5] = larbSpl[6];
                                        larbCst[6] = "";
                                        ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*chgrec,acrinv*chgnum,acrinv*chgdte,acrinv*chgdsc,acrinv*chgapr,acrinv*chgopn", RptLns[23], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*chgapr,acrinv*chgopn");

                                        // lvWhr17 briefly holds the returned identifiers and is
                                        // then reused for the bottom detail rows.
                                        lvWhr17 = ReportUtilities.GetLastReportGUIDs(2);
                                        lvWhr8 = MBString.Str_Nxt_Stx(ref lvWhr17, ",");
                                        lvWhr9 = MBString.Str_Nxt_Stx(ref lvWhr17, ",");
                                        if (lvBlnFst1)
                                        { // Set beginning point for summary line total
                                            lvWhr23 = lvWhr8;
                                            lvWhr24 = lvWhr23;
                                            lvBlnFst1 = false;
                                        }
                                        else
                                        { // route last line as ending point of summary line total
                                            lvWhr24 = lvWhr8;
                                        }
                                        lvWhr22 = lvWhr22 + "+" + GlobalValues.CHR167 + lvWhr8 + GlobalValues.CHR167;

                                        // Record Bottom Detail Row
                                        lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[23] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[23], lvWhr17, mDrillDownController, ref lvInt6, "prmchg.recnum", "acrinv*chgrec", "", "", false);
                                    }
                                    // An approved budget change adds to both totals.
                                    lvDec11 = lvDec11 + MBString.Str_Num_Val(larbSpl[6]);
                                    lvDec12 = lvDec12 + MBString.Str_Num_Val(larbSpl[6]);
                                }
                                else
                                {
                                    if (GlobalValues.RptCk1 != 0)
                                    {
                                        larbCst[5] = "";
                                        larbCst[6] = larbSpl[6];
                                        ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*chgrec,acrinv*chgnum,acrinv*chgdte,acrinv*chgdsc,acrinv*chgapr,acrinv*chgopn", RptLns[23], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*chgapr,acrinv*chgopn");

                                        lvWhr17 = ReportUtilities.GetLastReportGUIDs(2);
                                        // In this branch the first identifier goes into lvWhr9 for
                                        // the range and the second into lvWhr10 for the open
                                        // formula.
                                        lvWhr9 = MBString.Str_Nxt_Stx(ref lvWhr17, ",");
                                        lvWhr10 = MBString.Str_Nxt_Stx(ref lvWhr17, ",");
                                        if (lvBlnFst1)
                                        { // Set beginning point for summary line total
                                            lvWhr23 = lvWhr9;
                                            lvWhr24 = lvWhr23;
                                            lvBlnFst1 = false;
                                        }
                                        else
                                        { // route last line as ending point of summary line total
                                            lvWhr24 = lvWhr9;
                                        }
                                        lvWhr22 = lvWhr22 + "+" + GlobalValues.CHR167 + lvWhr10 + GlobalValues.CHR167;

                                        // Record Bottom Detail Row
                                        lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[23] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[23], lvWhr17, mDrillDownController, ref lvInt6, "prmchg.recnum", "acrinv*chgrec", "", "", false);
                                    }
                                    // A pending budget change adds only to the open total.
                                    lvDec12 = lvDec12 + MBString.Str_Num_Val(larbSpl[6]);
                                }
                            }

                            // print Total Value of all Change Orders
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec11);
                            // Totals for the budget changes: approved in index 1, approved plus
                            // pending in index 2.
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec12);
                            lvWhr18 = "";
                            // As in the change order section, the formulas are attached only when
                            // detail lines printed.
                            if (lvWhr23.Length > 0)
                            {
                                lvWhr18 = "acrinv*chgapr" + GlobalValues.CHR164 + "Sum(" + GlobalValues.CHR167 + lvWhr23 + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + lvWhr24 + GlobalValues.CHR167 + ")";
                                lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*chgopn" + GlobalValues.CHR164 + lvWhr22;
                            }
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*chgapr,acrinv*chgopn", RptLns[24], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*chgapr,acrinv*chgopn", lvWhr18);

                            // The budget change total cells go into lvWhr15 and lvWhr16.
                            lvWhr26 = ReportUtilities.GetLastReportGUIDs(2);
                            lvWhr15 = string.Empty;
                            lvWhr16 = string.Empty;
                            if (lvWhr26.Length > 0)
                            {
                                lvWhr15 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                                lvWhr16 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                            }
                            ReportUtilities.Rpt_Wid_Orp(cnn5000, "25,26,27,28,29,30,31,32,33,34", RptLns, GlobalValues.RptHdr, ref lvStr0, ref lvInt0);

                            // print contract and chg order totals
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "", RptLns[25], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);
                            // Revised budget: 80000 plus approved 8000 gives 88000, and 80000 plus
                            // 12000 gives 92000.
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec5 + lvDec11);
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec5 + lvDec12);
                            // Both columns start from the same budget cell, lvWhr29, and add their
                            // own budget change total cell.
                            lvWhr18 = "acrinv*newapr" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr15 + GlobalValues.CHR167;
                            lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*newopn" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr16 + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*newapr,acrinv*newopn", RptLns[26], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*newapr,acrinv*newopn", lvWhr18);

                            // Calculate Total Job Cost
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec4);
                            // Actual cost prints the same in both columns.
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec4);
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*cstapr,acrinv*cstopn", RptLns[27], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*cstapr,acrinv*cstopn");

                            // The cost cells go into lvWhr30 and lvWhr31 for the margin, percent
                            // and profit formulas.
                            lvWhr26 = ReportUtilities.GetLastReportGUIDs(2);
                            lvWhr30 = string.Empty;
                            lvWhr31 = string.Empty;
                            if (lvWhr26.Length > 0)
                            {
                                lvWhr30 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                                lvWhr31 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                            }

                            // Record Bottom Detail Row
                            lvWhr17 = ReportUtilities.GetBottomDetailRows(RptLns[27] + GlobalValues.CrtLnf, lvStr0, ref lvInt6);
                            // This drill passes another report file and a selection of the job's
                            // status 1 cost rows.
                            lvWhr19 = "jobcst.jobnum = " + lvDec3.ToString() + " And jobcst.status = 1";
                            ReportUtilities.CodedReportMiracleWorker(RptLns[27], lvWhr17, mDrillDownController, ref lvInt6, "", "acrinv*cstapr", "06010221.RPF", lvWhr19, false);

                            // print Contract and Chg Ordser margins to date
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "", RptLns[28], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);
                            // Revised budget minus cost: 88000 minus 44000 gives 44000, and 92000
                            // minus 44000 gives 48000.
                            larbCst[1] = MBString.Str_Fmt_Num(lvDec5 + lvDec11 - lvDec4);
                            larbCst[2] = MBString.Str_Fmt_Num(lvDec5 + lvDec12 - lvDec4);
                            lvWhr18 = "acrinv*aprbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr15 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + lvWhr30 + GlobalValues.CHR167; ;
                            lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*opnbal" + GlobalValues.CHR164 + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr16 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + lvWhr31 + GlobalValues.CHR167;
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*aprbal,acrinv*opnbal", RptLns[29], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*aprbal,acrinv*opnbal", lvWhr18);

                            // Calculate Percentage Complete

                            // print top Addressing
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "", RptLns[30], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr);

                            lvWhr18 = "";

                            // Both percentages start at 0. A column whose denominator is zero
                            // keeps 0.00 and gets no formula.
                            lvDec13 = 0M;
                            lvDec14 = 0M;
                            larbCst[1] = MBString.Str_Fmt_Cur(lvDec13);
                            larbCst[2] = MBString.Str_Fmt_Cur(lvDec14);

                            //Need to handle div by 0
                            if (Math.Abs(lvDec5 + lvDec11) > 0)
                            {
                                // Percent complete is cost divided by revised budget, rounded to 2
                                // places. For example, 100 times 44000 divided by 88000 gives
                                // 50.00.
                                lvDec13 = MBNumber.Rnd_Num((100 * lvDec4) / (lvDec5 + lvDec11), 2);
                                lvWhr32 = "ROUND((100*" + GlobalValues.CHR167 + lvWhr30 + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr15 + GlobalValues.CHR167 + "), 2)";
                                // The formula repeats the same rounding and the cap at 100, using
                                // the cost, budget and budget change cells.
                                lvWhr18 = "acrinv*aprprc" + GlobalValues.CHR164 + "IF(" + lvWhr32 + ">100, 100," + lvWhr32 + ")";
                                // Cost above the revised budget is capped. For example, 100000
                                // against 88000 would give 113.64 and is cut to 100.
                                if (lvDec13 > 100)
                                {
                                    lvDec13 = 100;
                                }
                                larbCst[1] = MBString.Str_Fmt_Cur(lvDec13);
                            }

                            if (Math.Abs(lvDec5 + lvDec12) > 0)
                            {
                                // Open column: 100 times 44000 divided by 92000 gives 47.83.
                                lvDec14 = MBNumber.Rnd_Num((100 * lvDec4) / (lvDec5 + lvDec12), 2);
                                lvWhr32 = "ROUND((100*" + GlobalValues.CHR167 + lvWhr31 + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr16 + GlobalValues.CHR167 + "), 2)";
                                // The open formula is added after the CHR177 separator even when
                                // the approved formula was skipped, so lvWhr18 can then start with
                                // the separator.
                                lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*opnprc" + GlobalValues.CHR164 + "IF(" + lvWhr32 + ">100, 100," + lvWhr32 + ")";
                                if (lvDec14 > 100)
                                {
                                    lvDec14 = 100;
                                }
                                larbCst[2] = MBString.Str_Fmt_Cur(lvDec14);
                            }

                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*aprprc,acrinv*opnprc", RptLns[31], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*aprprc,acrinv*opnprc", lvWhr18);

                            // The percentage cells go into lvWhr19 and lvWhr20, which earlier held
                            // the budget drill selection.
                            lvWhr26 = ReportUtilities.GetLastReportGUIDs(2);
                            lvWhr19 = string.Empty;
                            lvWhr20 = string.Empty;
                            if (lvWhr26.Length > 0)
                            {
                                lvWhr19 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                                lvWhr20 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                            }

                            // print Complete / Revenue / Cost Analysis

                            //**** Calculate Revenue
                            lvDec15 = MBNumber.Rnd_Num((lvDec13 * (lvDec6 + lvDec8)) / 100, 2);
                            // Earned revenue is the percentage times the revised contract. For
                            // example, 50 times 110000 over 100 gives 55000, and 47.83 times
                            // 115000 over 100 gives 55004.50.
                            lvDec16 = MBNumber.Rnd_Num((lvDec14 * (lvDec6 + lvDec9)) / 100, 2);
                            larbCst[1] = MBString.Str_Fmt_Cur(lvDec15);
                            larbCst[2] = MBString.Str_Fmt_Cur(lvDec16);
                            // The formula multiplies the percentage cell by the contract cell plus
                            // the change order total cell.
                            lvWhr18 = "acrinv*aprern" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + lvWhr19 + GlobalValues.CHR167 + "*(" + GlobalValues.CHR167 + lvWhr27 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr11 + GlobalValues.CHR167 + "))/100, 2)";
                            lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*opnern" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + lvWhr20 + GlobalValues.CHR167 + "*(" + GlobalValues.CHR167 + lvWhr28 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr12 + GlobalValues.CHR167 + "))/100, 2)";
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*aprern,acrinv*opnern", RptLns[32], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*aprern,acrinv*opnern", lvWhr18);

                            //**** Calculat Gross Profit
                            if (lvDec5 + lvDec11 < lvDec4)
                            {
                                // When cost exceeds the revised budget, profit is revised contract
                                // minus cost. Otherwise it is revised contract minus revised
                                // budget. For example, 110000 minus 88000 gives 22000; with a cost
                                // of 100000 it would be 110000 minus 100000, which is 10000.
                                lvDec17 = lvDec6 + lvDec8 - lvDec4;
                            }
                            else
                            {
                                lvDec17 = lvDec6 + lvDec8 - (lvDec5 + lvDec11);
                            }
                            // The formula makes the same comparison, revised budget cell against
                            // cost cell, and chooses between the two subtractions.
                            lvWhr18 = "acrinv*aprgrp" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr15 + GlobalValues.CHR167 + "<" + GlobalValues.CHR167 + lvWhr30 + GlobalValues.CHR167 + ",";
                            lvWhr18 = lvWhr18 + "(" + GlobalValues.CHR167 + lvWhr27 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr11 + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + lvWhr30 + GlobalValues.CHR167 + ",";
                            lvWhr18 = lvWhr18 + "(" + GlobalValues.CHR167 + lvWhr27 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr11 + GlobalValues.CHR167 + ")-(" + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr15 + GlobalValues.CHR167 + "))";

                            // Open column: 115000 minus 92000 gives 23000 when cost stays within
                            // budget.
                            if (lvDec5 + lvDec12 < lvDec4)
                            {
                                lvDec18 = lvDec6 + lvDec9 - lvDec4;
                            }
                            else
                            {
                                lvDec18 = lvDec6 + lvDec9 - (lvDec5 + lvDec12);
                            }
                            lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*opngrp" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr16 + GlobalValues.CHR167 + "<" + GlobalValues.CHR167 + lvWhr31 + GlobalValues.CHR167 + ",";
                            lvWhr18 = lvWhr18 + "(" + GlobalValues.CHR167 + lvWhr28 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr12 + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + lvWhr31 + GlobalValues.CHR167 + ",";
                            lvWhr18 = lvWhr18 + "(" + GlobalValues.CHR167 + lvWhr28 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr12 + GlobalValues.CHR167 + ")-(" + GlobalValues.CHR167 + lvWhr29 + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + lvWhr16 + GlobalValues.CHR167 + "))";

                            larbCst[1] = MBString.Str_Fmt_Cur(lvDec17);
                            larbCst[2] = MBString.Str_Fmt_Cur(lvDec18);
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*aprgrp,acrinv*opngrp", RptLns[33], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*aprgrp,acrinv*opngrp", lvWhr18);

                            // The gross profit cells go into lvWhr21 and lvWhr22, reused after
                            // their earlier roles.
                            lvWhr26 = ReportUtilities.GetLastReportGUIDs(2);
                            lvWhr21 = string.Empty;
                            lvWhr22 = string.Empty;
                            if (lvWhr26.Length > 0)
                            {
                                lvWhr21 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                                lvWhr22 = MBString.Str_Nxt_Stx(ref lvWhr26, ",");
                            }

                            //**** Calculate Gross Profit Percentages
                            lvDec19 = MBNumber.Rnd_Num((lvDec13 * lvDec17) / 100, 2);
                            // Earned gross profit is the percentage times the profit. For example,
                            // 50 times 22000 over 100 gives 11000, and 47.83 times 23000 over 100
                            // gives 11000.90.
                            lvDec20 = MBNumber.Rnd_Num((lvDec14 * lvDec18) / 100, 2);
                            larbCst[1] = MBString.Str_Fmt_Cur(lvDec19);
                            larbCst[2] = MBString.Str_Fmt_Cur(lvDec20);
                            // Each formula multiplies a percentage cell by the matching profit
                            // cell and rounds to 2 places.
                            lvWhr18 = "acrinv*erngrp" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + lvWhr19 + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + lvWhr21 + GlobalValues.CHR167 + ")/100, 2)";
                            lvWhr18 = lvWhr18 + GlobalValues.CHR177 + "acrinv*opngrp" + GlobalValues.CHR164 + "ROUND((" + GlobalValues.CHR167 + lvWhr20 + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + lvWhr22 + GlobalValues.CHR167 + ")/100, 2)";
                            ReportUtilities.Rpt_Usg_Str(cnn5000, "acrinv*erngrp,acrinv*opngrp", RptLns[34], larbCst, ref lvStr0, ref lvInt0, ref GlobalValues.RptHdr, "acrinv*erngrp,acrinv*opngrp", lvWhr18);

                            // Ends this job's output, using the working header.
                            ReportUtilities.Rpt_End_Rpt(cnn5000, ref lvStr0);

                            // Replaces the row with an empty array of the same length before the
                            // next row is read.
                            larbRL1 = new string[larbRL1.GetUpperBound(0) + 1];

                            // Cleared here, then reset from lvInt5 at the start of the next job.
                            lvInt0 = 0;
                        }
                    }
                }
            }
            catch (ZalriRix.ReportManager.CustomErrorException ex)
            {
                // Report errors raised inside are logged and rethrown unchanged.
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                throw ex;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException ex)
            {
                // The no-jobs case is logged and passed on unchanged, after the stop light was set
                // red.
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is logged and then rethrown as CustomErrorException, with
                // "Error in Rpt06010121. " before the original message.
                Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
                //Log the error
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06010121. " + ex.Message);
            }
            finally
            {
                // Puts back the data field values saved before the selection was built, only
                // outside drill down, where they were saved.
                if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                {
                    ReportObjects.DataField1[1] = lvWhr0;

                    ReportObjects.DataField2[1] = lvWhr1;
                }
            }
        }
    }
}
