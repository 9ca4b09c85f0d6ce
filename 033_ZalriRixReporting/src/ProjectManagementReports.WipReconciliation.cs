/*
 * Builds reconciliation reports that compare, for one accounting period and year, the
 * work-in-progress amounts on ledger transaction lines against job cost, equipment cost and
 * equipment revenue records linked to the same ledger record. Both report methods follow the same
 * path: verify the period, read period and year from the selection criteria, validate the field
 * list, total the column widths from GlobalValues.RptHdr, then walk the joined ledger rows one
 * record number at a time and compare each group's totals with sums read from the cost tables. Any
 * difference above one prints a detail row with drill-down. They then list nonzero cost rows for
 * the period with particular source numbers and print through Rpt_End_Rpt, sharing the class-level
 * mDrillDownController, GlobalValues.RptHdr and PrintingStopLight.IsRed. GetPST and
 * GetAPInvoiceSubTotal are tax and invoice helpers that use the caller's connection.
 */
namespace ZalriRix.Reporting
{
    using SMB = ZalriRix;
    using ZalriRix.DataAccess;
    using ZalriRix.DrillDown;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.BusinessLogic;
    using NorveTor.SQL;
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    /// <summary>
    /// Any variables that should be global to this class
    /// </summary>
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// The drill down controller
        /// </summary>
        /// <summary>
        /// The mDrillReportRPF
        /// </summary>
        public static string mDrillReportRPF = string.Empty;
        /// <summary>
        /// The mDrillSelectionCriteria
        /// </summary>
        public static string mDrillSelectionCriteria = string.Empty;
        /// <summary>
        /// The Domestic PO receipt 
        /// </summary>
        public static string PORcptDta = string.Empty;

        /// <summary>
        /// Rpts the 6030041.
        /// </summary>
        /// <param name="RptLns">The RPT LNS.</param>
        /// <exception cref="ZalriRix.ReportManager.CustomErrorException">Error in Rpt06030041. </exception>
        public static void Rpt06030041(string[] RptLns, Controller drillDownController)
        {
            // Every CustomErrorException or NoRecordsFoundException raised inside is logged and
            // rethrown as the same object. Any other exception is logged and replaced by a
            // CustomErrorException whose text starts with the method name.
            try
            {

                //Define the database connection object
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Only slots 1 to 3 are filled by this report, and the whole array goes to
                    // each Rpt_Usg_Str call. Slots are never cleared, so a slot keeps the value
                    // from the last row that set it until it is overwritten.
                    string[] dblAmts = new string[11];
                    string strScr = string.Empty;
                    string strWhr = string.Empty;
                    string strFld = string.Empty;
                    int intPrd = 0, intYr = 0;
                    string rpthdr = string.Empty;
                    string strSQLHdr = string.Empty;
                    string description = string.Empty;
                    int rptWid = 0;
                    string tmpHdr = string.Empty;
                    string rptDtl = string.Empty;
                    int rptLvl = 0;
                    string externalWIP = string.Empty;
                    string invalidWIP = string.Empty;
                    string bottom = string.Empty;
                    int r = 0;
                    // The controller goes into the class-level static so that every
                    // CodedReportMiracleWorker call below receives it; the next report call on
                    // this class replaces it.
                    mDrillDownController = drillDownController;

                    // A nonzero result from the period check ends the report at once: nothing is
                    // printed, Rpt_End_Rpt is not reached and the stop light is left as it was.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }
                    // The period and year obtained here are spliced as plain numbers into every
                    // period filter used in the queries below.
                    ReportUtilities.GetPeriodAndYearFromCriteria((ReportObjects.PeriodYearSelection1), out intPrd, out intYr);

                    //Store all fields in a scroll table; put additional fields indicated by xxx into variable to be added later
                    strScr = GlobalValues.AllFld;   //File to variable strScr
                    // These ledger and cost fields are appended to the global field list only so
                    // that Rpt_Chk_Scr validates them. The trailing comma joins this text to the
                    // next line, and strScr is later overwritten with the real select list.
                    strScr += ",lgtnln.recnum,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.wipvar,lgrtrn.jobvar,lgrtrn.eqpvar,lgrtrn.status,";
                    strScr += "jobcst.cstamt,eqpcst.cstamt,eqprvw.rvnamt,jobcst.status,eqpcst.status,eqprvw.status";

                    //Add fields to calculate to scroll table
                    string fldClc = StandardReports.Rpt_Fld_Clc();
                    // The calculated fields and where-fields are appended to the same string
                    // before the check, so a bad entry in any of the three sources fails the
                    // check.
                    string strWhrFld = StandardReports.Rpt_Whr_Fld();
                    strScr = strScr + fldClc + strWhrFld;
                    // A result of -1 turns the stop light red, which is the same flag the main
                    // loop polls to abort, and returns before any output is written.
                    if (StandardReports.Rpt_Chk_Scr(ref strScr) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    //Attach Report layout to variable
                    rpthdr = GlobalValues.RptHdr;
                    // rpthdr holds the working copy of the layout that is passed by ref to every
                    // output call. strSQLHdr is a second copy that the width loop below consumes.
                    strSQLHdr = GlobalValues.RptHdr;
                    rptWid = 0;
                    // Each pass relies on the two Str_Nxt_Str calls removing text from strSQLHdr
                    // through ref. The numeric value of the piece taken at the tab is added to
                    // rptWid, and the rest of the entry is taken up to the line break. For
                    // example, two entries with widths 10 and 12 give rptWid 22. The loop ends
                    // when the string is empty.
                    while (strSQLHdr.Length > 0)         //Find the widths of all columns
                    {
                        rptWid = (int)(rptWid + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref strSQLHdr, "\t")));
                        description = StringUtilities.MBString.Str_Nxt_Str(2, ref strSQLHdr, GlobalValues.CrtLnf);
                    }

                    //-------------------------executable results---------------------
                    //Add each variable to a field:
                    strScr = "lgtnln.recnum,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.wipvar,lgrtrn.jobvar,lgrtrn.eqpvar,lgrtrn.status";

                    //Chosen fields from selected tables; combine GL module info with PM module info (by matching lgrtrn(n).recnum with lgtnln(n).recnum)
                    tmpHdr = "Select " + strScr + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.actprd = " + intPrd.ToString();
                    // Rows with source number 17 are left out of the comparison entirely. The loop
                    // below treats each run of adjacent rows with the same recnum as one group, so
                    // a recnum that appears in two separate runs is compared twice.
                    tmpHdr = tmpHdr + " and lgrtrn.postyr = " + intYr.ToString() + " And lgrtrn.srcnum <> 17";

                    // After ConvertToStringArray, indexes 1 to 9 follow the select list order: 1
                    // recnum, 2 account, 3 debit, 4 credit, 5 lgrrec, 6 to 8 the three variance
                    // fields and 9 status.
                    string[] lnData = new string[10];
                    RowData jetData = MiddleMan_Extensions.ReadData(connection, tmpHdr);
                    List<string> returnedData = jetData.GetFieldData();

                    // arrLgrRecnum is given a value by every row in the inner loop, so by the time
                    // the check below runs it always belongs to the current group.
                    decimal recnum, bottomLvlLed, jobEqpEqp, fieldData, arrLgrRecnum = 0;
                    decimal actType = 0, dbtAmt, crdAmt, lgrAmt, totalLgrAmt;
                    bool outputData = false;
                    int i = 0;
                    // The outer loop never advances i itself. The inner loop does that, so each
                    // outer pass consumes exactly one group of rows with the same recnum.
                    while (i < returnedData.Count)
                    {
                        lnData = StringUtilities.MBString.ConvertToStringArray(returnedData[i]);
                        recnum = StringUtilities.MBString.Str_Num_Val(lnData[1]);
                        // DoEvents lets the interface handle a stop request during long runs. If
                        // the light is red, the method returns without calling Rpt_End_Rpt, so
                        // partial output is never finished.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // The starting values come only from the group's first row. The WIP
                        // accumulator starts at wipvar plus jobvar, and the equipment accumulator
                        // starts at eqpvar.
                        bottomLvlLed = StringUtilities.MBString.Str_Num_Val(lnData[6]) + StringUtilities.MBString.Str_Num_Val(lnData[7]);
                        jobEqpEqp = StringUtilities.MBString.Str_Num_Val(lnData[8]);
                        // Setting fieldData to the current recnum guarantees that the inner loop
                        // runs at least once for the row just read.
                        fieldData = recnum;
                        //Loop through to collect each transaction and accumulate dbt/crd/lgr amts
                        while (recnum == fieldData)
                        {
                            // One lookup is made per ledger line, fetching the account type from
                            // lgract by the line's account record number.
                            actType = (int)StringUtilities.MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "lgract", "acttyp", lnData[2], "recnum"));
                            dbtAmt = StringUtilities.MBString.Str_Num_Val(lnData[3]);
                            crdAmt = StringUtilities.MBString.Str_Num_Val(lnData[4]);
                            // The net amount is the debit minus the credit; for example, a debit
                            // of 100 with a credit of 40 gives 60, and a pure credit of 25 gives
                            // -25.
                            lgrAmt = dbtAmt - crdAmt;
                            // This value is overwritten on every row, so the lgrrec of the group's
                            // last row decides which cost records are compared.
                            arrLgrRecnum = StringUtilities.MBString.Str_Num_Val(lnData[5]);
                            // A status of 3 zeroes both accumulators, discarding the starting
                            // variances and everything added by earlier rows of the group. Later
                            // rows in the group still add to them. For example, +50, then a
                            // status-3 row, then +20 leaves the WIP total at 20.
                            if (StringUtilities.MBString.Str_Num_Val(lnData[9]) == 3)  //status = 3. This is an invalid transaction.
                            {
                                bottomLvlLed = 0;
                                jobEqpEqp = 0;
                            }
                            else
                            {
                                //Add amounts to accumulator if the LgrAct type is WIP.
                                if (actType == 13 || actType == 3)
                                {
                                    // Account types 13 and 3 feed the WIP total that is compared
                                    // with job costs; account types other than 13, 3 and 14 add
                                    // nothing.
                                    bottomLvlLed += lgrAmt;
                                }
                                //Add amounts to accumulator if the LgrAct type is Job EQP. EQP
                                else if (actType == 14)
                                {
                                    // Type 14 amounts feed the total that is compared with
                                    // equipment cost minus equipment revenue.
                                    jobEqpEqp += lgrAmt;
                                }
                            }
                            // The next row is read ahead so its recnum can be compared. When the
                            // group ends, lnData already holds the next group's first row, and the
                            // outer loop parses it again.
                            i++;
                            if (i < returnedData.Count)
                            {
                                lnData = StringUtilities.MBString.ConvertToStringArray(returnedData[i]);
                                fieldData = StringUtilities.MBString.Str_Num_Val(lnData[1]);
                            }
                            else
                            {
                                // The -1 sentinel ends the inner loop once the rows run out, since
                                // it cannot match any recnum other than -1.
                                fieldData = -1;
                            }
                        }
                        // Groups with no linked ledger record (lgrrec 0) are skipped without any
                        // comparison.
                        if (arrLgrRecnum > 0) //Check if ledger record exists
                        {
                            // Only job cost rows with status 1 that point at this ledger record
                            // are summed. When none exist the total stays 0, so any WIP amount
                            // larger than 1 is reported.
                            totalLgrAmt = 0;
                            //Retrieve job costs with reference to current ledger record
                            string jobCstscr = "jobcst.cstamt";
                            string jobCstQry = "Select " + jobCstscr + " from jobcst where lgrrec = " + arrLgrRecnum.ToString();
                            jobCstQry = jobCstQry + " and jobcst.status = 1";

                            string[] jobCstArray = new string[2];
                            RowData jobCstData = MiddleMan.ReadData(connection, jobCstQry);
                            List<string> jobCstList = jobCstData.GetFieldData();
                            if (jobCstList.Count > 0)
                            {
                                foreach (string dataRow in jobCstList)
                                {
                                    jobCstArray = StringUtilities.MBString.ConvertToStringArray(dataRow);
                                    totalLgrAmt += StringUtilities.MBString.Str_Num_Val(jobCstArray[1]);
                                }
                            }
                            // Error found
                            if (Math.Abs((double)(totalLgrAmt - bottomLvlLed)) > 1)
                            {
                                // The check above converts to double and ignores differences of 1
                                // or less. For example, ledger 100.50 against costs 99.80 is not
                                // reported, while 100 against 98 is.
                                outputData = true;
                                // Slot 1 carries the ledger transaction number, slot 2 the ledger
                                // WIP amount and slot 3 the summed job cost, matching the three
                                // field names passed to Rpt_Usg_Str.
                                dblAmts[1] = recnum.ToString();
                                dblAmts[2] = StringUtilities.MBString.Str_Fmt_Cur(bottomLvlLed);
                                dblAmts[3] = StringUtilities.MBString.Str_Fmt_Cur(totalLgrAmt);   //Convert numerical value to currency format

                                //Temporarily assign any information obtained so far to tmpHdr and rptDtl
                                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgramt,jobcst*cstamt", RptLns[1], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);

                                //sets the bottm row and causes top to be skipped
                                invalidWIP = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rpthdr, ref rptLvl);
                                // The drill-down row is keyed on lgrtrn.recnum, so selecting it
                                // opens the ledger transaction whose amounts disagree.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], invalidWIP, mDrillDownController, ref rptLvl, "lgrtrn.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                            }
                            // The total is reset so that the equipment comparison does not include
                            // the job costs summed above.
                            totalLgrAmt = 0;
                            //Retrieve Equipment costs with reference to current ledger record
                            string eqpCstscr = "eqpcst.cstamt";
                            // Equipment cost with status 1 for the same ledger record is added
                            // first, and equipment revenue is subtracted in the next block.
                            string eqpCstQry = "Select " + eqpCstscr + " from eqpcst where lgrrec = " + arrLgrRecnum.ToString();
                            eqpCstQry = eqpCstQry + " and eqpcst.status = 1";
                            jobCstArray = new string[2];
                            jobCstData = MiddleMan.ReadData(connection, eqpCstQry);
                            jobCstList = jobCstData.GetFieldData();
                            if (jobCstList.Count > 0)
                            {
                                foreach (string dataRow in jobCstList)
                                {
                                    jobCstArray = StringUtilities.MBString.ConvertToStringArray(dataRow);
                                    totalLgrAmt += StringUtilities.MBString.Str_Num_Val(jobCstArray[1]);
                                }
                            }
                            //Retrieve Equipment Revenue with reference to current ledger record
                            string eqpRvwScr = "eqprvw.rvnamt";
                            // Revenue lowers the total, so the value compared is cost minus
                            // revenue. For example, cost 500 with revenue 200 gives 300, which is
                            // then checked against the type-14 ledger total.
                            eqpCstQry = "Select " + eqpRvwScr + " from eqprvw where lgrrec = " + arrLgrRecnum.ToString();
                            eqpCstQry = eqpCstQry + " and eqprvw.status = 1";
                            jobCstArray = new string[2];
                            jobCstData = MiddleMan.ReadData(connection, eqpCstQry);
                            jobCstList = jobCstData.GetFieldData();
                            if (jobCstList.Count > 0)
                            {
                                foreach (string dataRow in jobCstList)
                                {
                                    jobCstArray = StringUtilities.MBString.ConvertToStringArray(dataRow);
                                    totalLgrAmt -= StringUtilities.MBString.Str_Num_Val(jobCstArray[1]);
                                }
                            }
                            // Error found
                            if (Math.Abs((double)(totalLgrAmt - jobEqpEqp)) > 1)
                            {
                                // The same three slots are reused, with the equipment ledger total
                                // in slot 2 and the net cost in slot 3. The field list passed with
                                // them is the same one the job comparison uses.
                                outputData = true;
                                dblAmts[1] = recnum.ToString();
                                dblAmts[2] = StringUtilities.MBString.Str_Fmt_Cur(jobEqpEqp);
                                dblAmts[3] = StringUtilities.MBString.Str_Fmt_Cur(totalLgrAmt);   //Convert numerical value to currency format

                                //Temporarily assign any information obtained so far to tmpHdr and rptDtl
                                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*lgramt,jobcst*cstamt", RptLns[1], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);

                                //sets the bottm row and causes top to be skipped
                                invalidWIP = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rpthdr, ref rptLvl);
                                // The equipment discrepancy is printed on the same line layout and
                                // drill-down key as the job discrepancy.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], invalidWIP, mDrillDownController, ref rptLvl, "lgrtrn.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                            }
                        } // End of arrLgrRecnum > 0

                    }
                    //Find those entires at both the top and bottom level ledger that were not calculated in above loops
                    strScr = "recnum,cstamt";
                    // This phase does not look at the ledger at all. It lists every job cost row
                    // in the period with a nonzero amount and source number 31, whether or not the
                    // loop above matched it.
                    tmpHdr = "Select " + strScr + " from jobcst where jobcst.cstamt <> 0 And jobcst.actprd = " + intPrd.ToString() + " And jobcst.postyr = " + intYr.ToString() + " And jobcst.srcnum = 31";

                    lnData = new string[3];
                    jetData = MiddleMan.ReadData(connection, tmpHdr);
                    // The old list is emptied and then replaced by the new result, so rows from
                    // the earlier query cannot leak into this pass.
                    returnedData.Clear();
                    returnedData = jetData.GetFieldData();
                    // Only when rows exist does the section print: a separator line from RptLns[2]
                    // with no fields, then a heading from RptLns[3] with the text in slot 1, then
                    // one RptLns[4] line per row.
                    if (returnedData.Count > 0)
                    {
                        outputData = true;
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        dblAmts[1] = "Job cost entered outside of ledger";
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*cstdsc", RptLns[3], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        foreach (string dataRow in returnedData)
                        {
                            lnData = StringUtilities.MBString.ConvertToStringArray(dataRow);
                            // Slot 1 gets the cost record number and slot 2 the formatted amount.
                            // Slot 3 still holds whatever an earlier line set.
                            dblAmts[1] = lnData[1];
                            dblAmts[2] = StringUtilities.MBString.Str_Fmt_Cur(StringUtilities.MBString.Str_Num_Val(lnData[2]));
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,jobcst*cstamt", RptLns[4], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);

                            //sets the bottm row and causes top to be skipped
                            invalidWIP = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, rpthdr, ref rptLvl);
                            // These drill-down rows are keyed on jobcst.recnum, so they open the
                            // cost record rather than a ledger transaction.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], invalidWIP, mDrillDownController, ref rptLvl, "jobcst.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                        }
                    }

                    strScr = "recnum,cstamt";
                    // This is the same listing for equipment cost rows with source number 32, with
                    // its own heading text.
                    tmpHdr = "Select " + strScr + " from eqpcst where eqpcst.cstamt <> 0 And eqpcst.actprd = " + intPrd.ToString() + " And eqpcst.postyr = " + intYr.ToString() + " And eqpcst.srcnum = 32";

                    lnData = new string[3];
                    jetData = MiddleMan.ReadData(connection, tmpHdr);
                    returnedData.Clear();
                    returnedData = jetData.GetFieldData();
                    if (returnedData.Count > 0)
                    {
                        outputData = true;
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        dblAmts[1] = "Equipment cost entered outside of ledger";
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*cstdsc", RptLns[3], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        foreach (string dataRow in returnedData)
                        {
                            lnData = StringUtilities.MBString.ConvertToStringArray(dataRow);
                            dblAmts[1] = lnData[1];
                            dblAmts[2] = StringUtilities.MBString.Str_Fmt_Cur(StringUtilities.MBString.Str_Num_Val(lnData[2]));
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.recnum,jobcst*cstamt", RptLns[4], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);

                            //sets the bottm row and causes top to be skipped
                            invalidWIP = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, rpthdr, ref rptLvl);
                            // The equipment cost rows drill down on eqpcst.recnum.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], invalidWIP, mDrillDownController, ref rptLvl, "eqpcst.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                        }
                    }

                    strScr = "recnum,rvnamt";
                    // This is the same listing for equipment revenue rows with source number 33,
                    // filtered on the revenue amount rather than cost.
                    tmpHdr = "Select " + strScr + " from eqprvw where eqprvw.rvnamt <> 0 And eqprvw.actprd = " + intPrd.ToString() + " And eqprvw.postyr = " + intYr.ToString() + " And eqprvw.srcnum = 33";

                    lnData = new string[3];
                    jetData = MiddleMan.ReadData(connection, tmpHdr);
                    returnedData.Clear();
                    returnedData = jetData.GetFieldData();
                    if (returnedData.Count > 0)
                    {
                        outputData = true;
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        dblAmts[1] = "Equipment revenue entered outside of ledger";
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*cstdsc", RptLns[3], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        foreach (string dataRow in returnedData)
                        {
                            lnData = StringUtilities.MBString.ConvertToStringArray(dataRow);
                            dblAmts[1] = lnData[1];
                            dblAmts[2] = StringUtilities.MBString.Str_Fmt_Cur(StringUtilities.MBString.Str_Num_Val(lnData[2]));
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn.recnum,jobcst*cstamt", RptLns[4], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);

                            //sets the bottm row and causes top to be skipped
                            invalidWIP = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, rpthdr, ref rptLvl);
                            // The revenue rows drill down on eqprvw.recnum.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], invalidWIP, mDrillDownController, ref rptLvl, "eqprvw.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                        }
                    }

                    // outputData stays false only when no group showed a discrepancy and all three
                    // listings came back empty; the RptLns[5] line is then printed so the report
                    // is not empty.
                    if (!outputData)
                    {
                        //no data
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);   //one single blank line is printed
                    }
                    ///Print and Export reports
                    ReportUtilities.Rpt_End_Rpt(connection, ref rpthdr);

                } //using
            } //Try
            catch (CustomErrorException custom)
            {
                Sage.Diagnostics.Log.Exception(custom, "", "");
                // The same exception object is rethrown, so callers can still catch the specific
                // type after it has been logged.
                throw custom;
            }
            catch (NoRecordsFoundException NRFException)
            {
                Sage.Diagnostics.Log.Exception(NRFException, "", "");
                // A missing-records condition is passed up unchanged rather than wrapped, so the
                // caller can tell it apart from other failures.
                throw NRFException;
            }
            catch (Exception ex)     //Error in Rpt06030041
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Only the original message text is carried into the new exception; its type is
                // replaced by CustomErrorException.
                throw new CustomErrorException("Error in Rpt06030041. " + ex.Message);
            }
        }

        /// <summary>
        /// Rpts the 6030042.
        /// </summary>
        /// <param name="RptLns">The report lines.</param>
        /// <exception cref="ZalriRix.ReportManager.CustomErrorException">Error in Rpt06030042.  + ex.Message</exception>
        public static void Rpt06030042(string[] RptLns)
        {
            // This overload passes a null controller, which then becomes mDrillDownController and
            // is handed to every drill-down call.
            Rpt06030042(RptLns, null);
        }

        /// <summary>
        /// Rpts the 6030042.
        /// </summary>
        /// <param name="RptLns">The report lines.</param>
        /// <exception cref="ZalriRix.ReportManager.CustomErrorException">Error in Rpt06030042.  + ex.Message</exception>
        public static void Rpt06030042(string[] RptLns, Controller drillDownController)
        {
            // The exception handling matches Rpt06030041, with its own method name in the wrapped
            // message.
            try
            {

                //Define the database connection object
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string[] dblAmts = new string[11];
                    string strScr = string.Empty;
                    string strWhr = string.Empty;
                    string strFld = string.Empty;
                    int intPrd = 0, intYr = 0;
                    string rpthdr = string.Empty;
                    string strSQLHdr = string.Empty;
                    string description = string.Empty;
                    int rptWid = 0;
                    string tmpHdr = string.Empty;
                    string rptDtl = string.Empty;
                    int rptLvl = 0;
                    string externalWIP = string.Empty;
                    string invalidWIP = string.Empty;
                    string bottom = string.Empty;
                    int r = 0;
                    // This overwrites the same static that Rpt06030041 sets.
                    mDrillDownController = drillDownController;

                    // A failed period check returns before any output, as in Rpt06030041.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }
                    ReportUtilities.GetPeriodAndYearFromCriteria((ReportObjects.PeriodYearSelection1), out intPrd, out intYr);

                    //Store all fields in a scroll table; put additional fields indicated by xxx into variable to be added later
                    strScr = GlobalValues.AllFld;   //File to variable strScr
                    // As in the other report, this text only feeds the field validation below, and
                    // strScr is replaced by the real select list later.
                    strScr += ",lgtnln.recnum,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.wipvar,lgrtrn.jobvar,lgrtrn.eqpvar";
                    strScr += "jobcst.cstamt,eqpcst.cstamt,eqprvw.rvnamt,lgrtrn.status";

                    //Add fields to calculate to scroll table
                    string fldClc = StandardReports.Rpt_Fld_Clc();
                    string strWhrFld = StandardReports.Rpt_Whr_Fld();
                    strScr = strScr + fldClc + strWhrFld;
                    // A failed check sets the stop light and returns with nothing printed.
                    if (StandardReports.Rpt_Chk_Scr(ref strScr) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    //Attach Report layout to variable
                    rpthdr = GlobalValues.RptHdr;
                    strSQLHdr = GlobalValues.RptHdr;
                    rptWid = 0;
                    // Column widths are summed exactly as in Rpt06030041.
                    while (strSQLHdr.Length > 0)         //Find the widths of all columns
                    {
                        rptWid = (int)(rptWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strSQLHdr, "\t")));
                        description = MBString.Str_Nxt_Str(2, ref strSQLHdr, GlobalValues.CrtLnf);
                    }

                    //-------------------------executable results---------------------
                    //Add each variable to a field:
                    strScr = "lgtnln.recnum,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.lgrrec,lgrtrn.wipvar,lgrtrn.jobvar,lgrtrn.eqpvar,lgrtrn.status";

                    //Chosen fields from selected tables; combine GL module info with PM module info (by matching lgrtrn(n).recnum with lgtnln(n).recnum)
                    tmpHdr = "Select " + strScr + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.actprd = " + intPrd.ToString();
                    // This is the same ledger query and source-17 exclusion, so the groups are
                    // formed the same way.
                    tmpHdr = tmpHdr + " and lgrtrn.postyr = " + intYr.ToString() + " And lgrtrn.srcnum <> 17";

                    string[] lnData = new string[10];
                    RowData jetData = MiddleMan_Extensions.ReadData(connection, tmpHdr);
                    List<string> returnedData = jetData.GetFieldData();

                    decimal recnum, bottomLvlLed, jobEqpEqp, fieldData, arrLgrRecnum = 0;
                    decimal actType = 0, dbtAmt, crdAmt, lgrAmt;
                    bool outputData = false;
                    int i = 0;
                    while (i < returnedData.Count)
                    {
                        lnData = MBString.ConvertToStringArray(returnedData[i]);
                        recnum = MBString.Str_Num_Val(lnData[1]);
                        // The stop light is polled once per group, and a red light ends the method
                        // without Rpt_End_Rpt.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // Only the per-cost-type buckets declared below are compared in this
                        // report. The starting variances feed bottomLvlLed but not the buckets, so
                        // every bucket starts at zero.
                        bottomLvlLed = MBString.Str_Num_Val(lnData[6]) + MBString.Str_Num_Val(lnData[7]);
                        jobEqpEqp = MBString.Str_Num_Val(lnData[8]);
                        fieldData = recnum;
                        //array to hold both csttyp and lgrAmt
                        decimal[] arrayWIPAmounts = new decimal[10];

                        //Loop through to collect each transaction and accumulate dbt/crd/lgr amts
                        while (recnum == fieldData)
                        {
                            // A single lookup returns the account type and cost type
                            // tab-separated, and Str_Nxt_Stx takes them off in order. The cost
                            // type becomes an index into ten-slot arrays, so a value outside 0 to
                            // 9 throws and ends in the wrapped CustomErrorException.
                            string getAccountData = ZalriRix.DataAccess.MiddleMan.GetField(connection, "LgrAct", "acttyp,csttyp", lnData[2], "recnum");
                            actType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref getAccountData, "\t"));
                            int csttyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref getAccountData, "\t"));

                            dbtAmt = MBString.Str_Num_Val(lnData[3]);
                            crdAmt = MBString.Str_Num_Val(lnData[4]);
                            lgrAmt = dbtAmt - crdAmt;
                            arrLgrRecnum = MBString.Str_Num_Val(lnData[5]);
                            // Status 3 clears only the bucket for this row's cost type, along with
                            // bottomLvlLed. Buckets for other cost types keep what earlier rows
                            // added.
                            if (MBString.Str_Num_Val(lnData[9]) == 3)  //status = 3. This is an invalid transaction.
                            {
                                bottomLvlLed = 0;
                                arrayWIPAmounts[csttyp] = 0;
                            }
                            else
                            {
                                //Add amounts to accumulator if the LgrAct type is WIP.
                                if (actType == 13 || actType == 3)
                                {
                                    bottomLvlLed += lgrAmt;
                                    // WIP amounts are split by the account's cost type. For
                                    // example, two WIP lines of cost type 2 for 40 and 60 leave
                                    // bucket 2 at 100.
                                    arrayWIPAmounts[csttyp] += lgrAmt;
                                }
                            }
                            i++;
                            if (i < returnedData.Count)
                            {
                                lnData = MBString.ConvertToStringArray(returnedData[i]);
                                fieldData = MBString.Str_Num_Val(lnData[1]);
                            }
                            else
                            {
                                fieldData = -1;
                            }
                        }
                        //process
                        if (arrLgrRecnum > 0) //Check if ledger record exists
                        {
                            decimal[] arrayJobSums = new decimal[10];
                            for (int csttypCounter = 0; csttypCounter < 10; csttypCounter++)
                            {
                                arrayJobSums[csttypCounter] = 0;
                            }
                            //Retrieve job costs with reference to current ledger record
                            string jobCstscr = "jobcst.cstamt,jobcst.csttyp";
                            // Job costs for the ledger record are read with their cost type so
                            // they can be summed into matching buckets.
                            string jobCstQry = "Select " + jobCstscr + " from jobcst where lgrrec = " + arrLgrRecnum.ToString();
                            jobCstQry = jobCstQry + " and jobcst.status = 1";

                            string[] jobCstArray = new string[3];
                            RowData jobCstData = MiddleMan.ReadData(connection, jobCstQry);
                            List<string> jobCstList = jobCstData.GetFieldData();
                            if (jobCstList.Count > 0)
                            {
                                foreach (string dataRow in jobCstList)
                                {
                                    jobCstArray = StringUtilities.MBString.ConvertToStringArray(dataRow);
                                    int cstType = (int)MBString.Str_Num_Val(jobCstArray[2]);
                                    // Index 2 is the cost type and index 1 the amount, following
                                    // the select list. A cost type outside 0 to 9 throws, as on
                                    // the ledger side.
                                    arrayJobSums[cstType] += MBString.Str_Num_Val(jobCstArray[1]);
                                }
                            }

                            // All ten buckets are checked, so one ledger record can print several
                            // rows, one per cost type whose difference exceeds 1. For example, WIP
                            // 500 against job 450 in bucket 1 prints a row, while a bucket that is
                            // zero on both sides prints nothing.
                            for (int matchCounter = 0; matchCounter < 10; matchCounter++)
                            {
                                // Error found
                                //arrayJobSums = total cost types for the job, arrayWipAmounts = total LGR amounts)
                                if ((Math.Abs(arrayJobSums[matchCounter] - arrayWIPAmounts[matchCounter]) > 1))
                                {
                                    outputData = true;
                                    // Bucket 0 keeps this label and blanks slots 4 and 5, so its
                                    // job-side sum is not shown on the row.
                                    string cstTypeName = "No Cost Type";
                                    dblAmts[1] = recnum.ToString();
                                    // Slot 1 is the ledger record number and slot 3 the ledger
                                    // amount for this cost type.
                                    dblAmts[3] = MBString.Str_Fmt_Cur(arrayWIPAmounts[matchCounter]);   //Convert numerical value to currency format
                                    //If there is a cost type specified
                                    if (matchCounter > 0)
                                    {
                                        // The cost type name is looked up by record number; an
                                        // empty result keeps the default label. The name is padded
                                        // to 15 characters before being placed in slot 4.
                                        string getCstTypes = ZalriRix.DataAccess.MiddleMan.GetField(connection, "csttyp", "typnme", matchCounter.ToString(), "recnum");
                                        //it is found in the table
                                        if (!string.IsNullOrEmpty(getCstTypes))
                                        {
                                            cstTypeName = getCstTypes;
                                        }
                                        cstTypeName = MBString.Str_Pad_Wrd(cstTypeName, 15, true);
                                        dblAmts[4] = cstTypeName;
                                        // Slot 5 shows the job-side sum for the same cost type
                                        // beside the ledger amount.
                                        dblAmts[5] = MBString.Str_Fmt_Cur(arrayJobSums[matchCounter]);   //Convert numerical value to currency format
                                    }
                                    else
                                    {
                                        dblAmts[4] = string.Empty;
                                        dblAmts[5] = string.Empty;
                                    }
                                    // Slot 2 receives the same label as slot 4, which is padded
                                    // for cost types above 0 and left as the plain default for
                                    // bucket 0.
                                    dblAmts[2] = cstTypeName;
                                    //Temporarily assign any information obtained so far to tmpHdr and rptDtl
                                    ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*csttyp,lgrtrn*lgramt,jobcst*csttyp,jobcst*cstamt", RptLns[1], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);

                                    //sets the bottm row and causes top to be skipped
                                    invalidWIP = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, rpthdr, ref rptLvl);
                                    // Each cost-type row drills down on the ledger transaction, as
                                    // in Rpt06030041.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], invalidWIP, mDrillDownController, ref rptLvl, "lgrtrn.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                                }
                            }
                        } // End of arrLgrRecnum > 0

                    }
                    //Find those entires at both the top and bottom level ledger that were not calculated in above loops
                    strScr = "recnum,cstamt";
                    // Only the job cost listing (source 31) runs here; this report has no
                    // equipment cost or revenue listings.
                    tmpHdr = "Select " + strScr + " from jobcst where jobcst.cstamt <> 0 And jobcst.actprd = " + intPrd.ToString() + " And jobcst.postyr = " + intYr.ToString() + " And jobcst.srcnum = 31";

                    lnData = new string[3];
                    jetData = MiddleMan.ReadData(connection, tmpHdr);
                    returnedData.Clear();
                    returnedData = jetData.GetFieldData();
                    if (returnedData.Count > 0)
                    {
                        outputData = true;
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        dblAmts[1] = "Job cost entered outside of ledger";
                        ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*cstdsc", RptLns[3], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);
                        foreach (string dataRow in returnedData)
                        {
                            lnData = MBString.ConvertToStringArray(dataRow);
                            dblAmts[1] = lnData[1];
                            dblAmts[2] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(lnData[2]));
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,jobcst*cstamt", RptLns[4], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);

                            //sets the bottm row and causes top to be skipped
                            invalidWIP = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, rpthdr, ref rptLvl);
                            // These rows drill down on the job cost record.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[4], invalidWIP, mDrillDownController, ref rptLvl, "jobcst.recnum", "lgrtrn*recnum", string.Empty, string.Empty, false);
                        }
                    }

                    // The no-data line is printed only when no bucket differed and the job cost
                    // listing was empty.
                    if (!outputData)
                    {
                        //no data
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], dblAmts, ref rpthdr, ref rptWid, ref GlobalValues.RptHdr);   //one single blank line is printed
                    }
                    ///Print and Export reports
                    ReportUtilities.Rpt_End_Rpt(connection, ref rpthdr);

                } //using
            } //Try
            catch (CustomErrorException custom)
            {
                // The handlers match Rpt06030041.
                Sage.Diagnostics.Log.Exception(custom, "", "");
                throw custom;
            }
            catch (NoRecordsFoundException NRFException)
            {
                Sage.Diagnostics.Log.Exception(NRFException, "", "");
                throw NRFException;
            }
            catch (Exception ex)     //Error in Rpt06030042
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Other exceptions are wrapped with this report's name in the message.
                throw new CustomErrorException("Error in Rpt06030042. " + ex.Message);
            }
        }

        /// <summary>
        /// Gets the pst.
        /// </summary>
        /// <param name="connection">The SQL connection object.</param>
        /// <param name="vendor">The vendor.</param>
        /// <param name="subjectAmount">The subject amount.</param>
        /// <param name="gstIsTaxable">if set to <c>true</c> [GST is taxable].</param>
        /// <param name="pstIsTaxable">if set to <c>true</c> [PST is taxable].</param>
        /// <returns></returns>
        public static decimal GetPST(Connection connection, decimal vendor, decimal subjectAmount, bool gstIsTaxable, bool pstIsTaxable)
        {
            // All rates start at zero and are filled by the vendor lookup below.
            decimal GSTRate = 0;
            decimal PSTRate = 0;
            decimal HSTRate = 0;
            bool isHeatingFuel = false;
            bool isHarmonizedSalesTax = false;

            // The vendor's sales tax rates and flags are read through the caller's connection.
            SMB.BusinessLogic.CanadaSalesTax.GetVendorCanadaSalesTaxRates(connection, vendor, out GSTRate, out PSTRate, out HSTRate, out isHeatingFuel, out isHarmonizedSalesTax);

            if (isHarmonizedSalesTax)
            {
                // For a harmonized-tax vendor, no provincial tax is computed, so the result is
                // zero regardless of the amount or flags.
                return decimal.Zero;
            }

            // In every other case the amount, both taxable flags, the heating-fuel flag and the
            // GST and PST rates go to CalculateCanadaPST, and its result is returned unchanged.
            return JobWarnings.CalculateCanadaPST(subjectAmount, gstIsTaxable, pstIsTaxable, isHeatingFuel, GSTRate, PSTRate);
        }

        /// <summary>
        /// Gets the accounts payable invoice sub total.
        /// </summary>
        /// <param name="connection">The SQL connection object.</param>
        /// <param name="pchOrderNumber">The Purchase Order number.</param>
        /// <param name="apInvoiceRecord">The accounts payable invoice record.</param>
        /// <returns>AP invoice line items with sales taxes removed.</returns>
        private static decimal GetAPInvoiceSubTotal(Connection connection, string pchOrderNumber, decimal apInvoiceRecord)
        {
            // The subtotal starts at 0, so an invoice with no matching lines returns 0.
            decimal subTotal = 0;
            string strScr = "apivln.prtdsc,apivln.extttl";
            string query = string.Empty;

            // A positive invoice record selects that one invoice. Otherwise the invoices are
            // matched by purchase order number, and both queries keep only invoices with a status
            // below 5.
            if (apInvoiceRecord > 0)
            {
                query = "Select " + strScr + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where acpinv.recnum = " + apInvoiceRecord.ToString() + " And acpinv.status < 5";
            }
            else
            {
                // The order number is padded to 20 characters with Str_Pad_Wrd, and single quotes
                // are doubled so the value stays inside the SQL literal; it is compared with the
                // upper-cased pchord column.
                query = "Select " + strScr + " from apivln,acpinv,apivln inner join acpinv On acpinv.recnum = apivln.recnum Where Ucase$(acpinv.pchord) = '" + MBString.Str_Pad_Wrd(pchOrderNumber, 20).Replace("'", "''") + " ' And acpinv.status < 5";
            }

            string[] lnData = new string[3];
            RowData jetData = MiddleMan_Extensions.ReadData(connection, query);
            List<string> serialData = jetData.GetFieldData();

            foreach (string dataRow in serialData)
            {
                lnData = StringUtilities.MBString.ConvertToStringArray(dataRow);
                // IndexOf returns -1 when the text is absent, so adding 1 gives 0 only for lines
                // whose upper-cased description lacks "SALES TAX". For example, lines "Lumber" 200
                // and "Sales tax" 14 give a subtotal of 200.
                if (lnData[1].ToUpper().IndexOf("SALES TAX") + 1 == 0)
                {
                    subTotal = subTotal + MBString.Str_Num_Val(lnData[2]);
                }
            }
            // The returned total is the sum of the extended totals of all non-tax lines across
            // every matching invoice.
            return subTotal;
        }
    }
}
