/*
 * Builds a daily payroll report grouped by job. Each job gets one line per employee with hours by
 * class, pieces and wages, then the job's totals, then one line per equipment unit with its hours
 * and costs priced from equipment rates, then equipment totals. Rows from a query file are read
 * one at a time into C_VarSet; the loops break on the job number and then on the employee number,
 * so rows must arrive ordered by job and then employee. Header text in GlobalValues.RptHdr and the
 * running counter HndErr are shared by every ReportUtilities call and are reset for each job. A
 * second query per job reads that job's equipment rows. PrintingStopLight is polled once per job
 * so a cancel can end the run.
 */
using System;
using System.Linq;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {

        /// <summary>
        /// Prints every job in the query result, each on its own page, using the template lines in
        /// RptLns. RptLns[10] holds the level-one header template and is put back before returning.
        /// Drill-down on employee lines and equipment lines passes job and key filters to separate
        /// report files.
        /// </summary>
        public static void Rpt05050221(string[] RptLns, Controller Controller)
        {
            // Declare Subprogram variables
            int[] EqpDivVal = new int[11];
            // Columns of the current equipment query row (1 to 5 in select order: equipment, unit
            // code, operating, standby and idle hours), filled by Dbs_Opn_Qry and Dbs_Nxt_Qry.
            string[] EqpDivTxt = new string[6];
            // Values passed to Rpt_Usg_Str; the slots mean different things for employee lines,
            // job totals, equipment lines and equipment totals.
            string[] RunRis = new string[11];
            // Per-equipment sums: 1 to 3 operating, standby and idle hours, 4 total cost.
            decimal[] RunEqp = new decimal[4];
            // Rates for the current equipment unit, read from eqpmnt: 1 operating, 2 standby, 3
            // idle.
            decimal[] EqpRun = new decimal[4];
            decimal[] TotRun = new decimal[7];
            // Per-employee sums: 1 to 3 hours for divisions 1 to 3, 4 pieces, 5 other wages, 6
            // hour-based wages.
            decimal[] DetSel = new decimal[7];
            string[] Output_Str = new string[11];
            string FldNams = default(string);
            string RefFls = default(string);
            string SlFlNm = default(string);
            string VrbStr = default(string);
            string ChkVrb = default(string);
            string HdrLns = default(string);
            int IntMdl = 0;
            string StrTmp = default(string);
            int HndErr = 0;
            string FilSec = string.Empty;
            string QryFlds = string.Empty;
            int NumFls = 0;
            string DatFls = string.Empty;
            int SerNum = 0;
            int QryOpn = 0;
            int QryCls = 0;
            int ErrVal = default(int);
            string PrcJob = default(string);
            decimal JobNum = 0;
            string JobStr = default(string);
            decimal PrcChk = 0;
            decimal SlfKey = 0;
            decimal SlfChk = 0;
            int EquDiv = 0;
            string OldStr = string.Empty;
            string NewStr = default(string);
            int SerNo = 0;
            int i = 0;
            string EqpStr = default(string);
            decimal EqpChk = 0;
            decimal EqpKey = 0;
            int EqpDiv = default(int);
            int BotRow = 0;
            string BotRlns = default(string);
            string Filter = string.Empty;
            string DrlFlt = default(string);
            string strNm = default(string);
            string strFstNm = default(string);
            string strNmMidIni = default(string);
            string strLstNm = default(string);
            bool StpRpt = false;


            // Copy the static controller to mController of this class
            mController = Controller;

            // Drill Down option must be set before any Database functions
            DDManager.SetDrillDownReportOption("05050221");



            // Declare Error Handling
            try
            {
                // Set Subprogram Variables
                FldNams = GlobalValues.AllFld;


                // Adds the employee, equipment and hour fields to the shared field list before the
                // selection screen checks it.
                FldNams += ",actrec.jobnme.employ.fstnme,employ.midini,employ.lstnme,dlypyr.opreqp,dlypyr.eqpunt,dlypyr.oprhrs,dlypyr.stdhrs,dlypyr.idlhrs";
                FldNams += ",eqpmnt.oprcst,eqpmnt.stbcst,eqpmnt.idlcst.eqpmnt.eqpnme";

                // Appends the calculated and where-clause fields that StandardReports supplies.
                RefFls = StandardReports.Rpt_Fld_Clc();
                SlFlNm = StandardReports.Rpt_Whr_Fld();
                FldNams = FldNams + RefFls + SlFlNm;

                // Check the Selection Screen Variables
                if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref FldNams) == -1)
                {
                    // A failed selection check stops the report before any query runs.
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // -- Reset Header -- //
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;

                // to get lines under header
                StrTmp = GlobalValues.RptHdr;

                // Each pass reads a tab-separated value from the header and adds its numeric value
                // to HndErr, then moves HdrLns past the line break; the sum is kept in IntMdl so
                // every job can start from the same value.
                VrbStr = GlobalValues.RptHdr;
                HdrLns = GlobalValues.RptHdr;
                while (HdrLns.Length > 0)
                {
                    HndErr = (int)(HndErr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrLns, "\t")));
                    MBString.Str_Nxt_Str(2, ref HdrLns, GlobalValues.CrtLnf);
                } // Do

                IntMdl = HndErr;
                // Saved so RepSel can be put back after each job's equipment filter is built.
                ChkVrb = GlobalValues.RepSel;

                //---setup the header and form strings
                QryOpn = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref FilSec, ref GlobalValues.RptSql, ref QryFlds, ref DatFls);
                // The field count is the number of commas plus one; C_VarSet gets one extra slot
                // so fields can be indexed from 1.
                NumFls = MBString.Str_Ins_Cnt(QryFlds, ",") + 1;
                string[] C_VarSet = new string[NumFls + 1]; // (1 to NumFls)
                if (QryOpn == 0)
                {
                    // With no rows, the temporary data file is deleted before
                    // NoRecordsFoundException is thrown.
                    MBFile.Fil_Kil_Fle(DatFls);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                } // End If

                // Loads the first row into C_VarSet. From here on, C_VarSet always holds the next
                // unprocessed row, and the inner loops read one row ahead to find group breaks.
                SerNum = DataFunctions.Dbs_Fst_Fil(DatFls, out SerNo, C_VarSet);

                // level 1
                JobStr = RptLns[10];

                // One pass per job. SerNum drops to 0 after the last row has been read.
                while (SerNum != 0)
                {
                    // --- loop logic
                    TotRun = new decimal[7];
                    // All running totals and HndErr start fresh for each job.
                    EqpRun = new decimal[4];
                    RunEqp = new decimal[4];
                    HndErr = IntMdl;

                    GlobalValues.RptHdr = StrTmp;
                    // Lets the UI handle a cancel request before each job. Stopping here skips the
                    // closing footer.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        StpRpt = true;
                        break;
                    }
                    //--------------------------------------

                    JobNum = MBString.Str_Num_Val(C_VarSet[1]);
                    // Looks up the job name by record number to build the level-one caption
                    // "number - name".
                    PrcJob = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", JobNum.ToString(), "recnum");

                    // STring for lvl 1 jobnumber
                    RunRis[1] = JobNum.ToString().Trim() + " - " + PrcJob;
                    // lvl 1 key
                    PrcChk = JobNum;

                    // Level 1 String Replacement for Header
                    RptLns[10] = JobStr;
                    // Starts again from the saved template so the placeholder is still there for
                    // each job.
                    RptLns[10] = RptLns[10].Replace("dlypyr*jobnme", RunRis[1]);
                    GlobalValues.RptHdr = StrTmp + RptLns[10] + GlobalValues.CrtLnf;

                    //   -------------- Work on Header String
                    VrbStr = GlobalValues.RptHdr;

                    {
                        // Prints lines from RptLns[5] and RptLns[1] with the first row of the job.
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                    } // End 

                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[1], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                    } // End 

                    // Set back to 1 at the start of each job.
                    GlobalValues.PagRpc = 1;


                    // Set up Loop Here
                    while (PrcChk == JobNum)
                    {  // Inner Loop Here
                        // level 2
                        SlfKey = MBString.Str_Num_Val(C_VarSet[3]);
                        // SlfChk keeps the employee being summed; SlfKey gets the next row's
                        // employee after each read.
                        SlfChk = SlfKey;


                        // totals from subprogram (qty, wages etc...)
                        // setup 
                        // initialize variables
                        DetSel = new decimal[7];
                        // Only consecutive rows are merged, so one employee split across
                        // non-adjacent rows would print twice.
                        while (SlfKey == SlfChk && PrcChk == JobNum)
                        {
                            // Column 4 selects how the row's values are added. Example: division 1
                            // with column 5 = 8 and column 6 = 20 adds 8 to DetSel[1] and 160 to
                            // DetSel[6].
                            EquDiv = (int)MBString.Str_Num_Val(C_VarSet[4]);
                            switch (EquDiv)
                            {
                                case 1:
                                    DetSel[1] += MBString.Str_Num_Val(C_VarSet[5]);
                                    DetSel[6] += MBString.Str_Num_Val(C_VarSet[5]) * MBString.Str_Num_Val(C_VarSet[6]);
                                    break;
                                case 2:
                                    DetSel[2] += MBString.Str_Num_Val(C_VarSet[5]);
                                    DetSel[6] += MBString.Str_Num_Val(C_VarSet[5]) * MBString.Str_Num_Val(C_VarSet[6]);
                                    break;
                                case 3:
                                    DetSel[3] += MBString.Str_Num_Val(C_VarSet[5]);
                                    DetSel[6] += MBString.Str_Num_Val(C_VarSet[5]) * MBString.Str_Num_Val(C_VarSet[6]);
                                    break;
                                case 4:
                                // Divisions 4 to 6 add only amount times rate, to other wages, and
                                // add no hours.
                                case 5:
                                case 6:
                                    DetSel[5] += MBString.Str_Num_Val(C_VarSet[5]) * MBString.Str_Num_Val(C_VarSet[6]);
                                    break;
                                // Division 7 uses columns 7 and 8: the count goes to pieces and
                                // count times rate goes to other wages.
                                case 7:
                                    DetSel[4] += MBString.Str_Num_Val(C_VarSet[7]);
                                    DetSel[5] += MBString.Str_Num_Val(C_VarSet[7]) * MBString.Str_Num_Val(C_VarSet[8]);
                                    break;
                                // Divisions 8 and 9 add column 6 directly as an amount. Any
                                // division not listed adds nothing.
                                case 8:
                                case 9:
                                    DetSel[5] += MBString.Str_Num_Val(C_VarSet[6]);
                                    break;
                            } // End Switch

                            //Get Next Record
                            C_VarSet = new string[C_VarSet.GetUpperBound(0) + 1];
                            // A fresh array is filled for each row, so no field carries over from
                            // the previous row.
                            SerNum = DataFunctions.Dbs_Nxt_Fil(DatFls, SerNo, ref C_VarSet);
                            // At end of data both keys are set to -1 so the employee and job loops
                            // both end. The outer loop then stops because SerNum is 0.
                            if (SerNum == 0)
                            {
                                SlfKey = -1;
                                PrcChk = -1;
                            }
                            else
                            {
                                SlfKey = MBString.Str_Num_Val(C_VarSet[3]);
                                PrcChk = MBString.Str_Num_Val(C_VarSet[1]);
                            }
                        } // End While

                        // An employee line prints only if at least one sum is non-zero, so rows
                        // whose amounts cancel out print nothing.
                        if (Math.Abs(DetSel[1]) > 0 || Math.Abs(DetSel[2]) > 0 || Math.Abs(DetSel[3]) > 0 || Math.Abs(DetSel[4]) > 0 || Math.Abs(DetSel[5]) > 0 || Math.Abs(DetSel[6]) > 0)
                        {
                            // Returns first, middle and last name as tab-separated fields. A blank
                            // middle initial gives "First Last" with no double space.
                            strNm = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", SlfChk.ToString(), "recnum");
                            strFstNm = MBString.Str_Nxt_Str(1, ref strNm, "\t");
                            strNmMidIni = MBString.Str_Nxt_Str(1, ref strNm, "\t");
                            strLstNm = MBString.Str_Nxt_Str(1, ref strNm, "\t");
                            if ((strNmMidIni == ""))
                            {
                                strNm = strFstNm + " " + strLstNm;
                            }
                            else
                            {
                                strNm = strFstNm + " " + strNmMidIni + " " + strLstNm;
                            }

                            RunRis[1] = SlfChk.ToString().Trim();
                            RunRis[2] = strNm;
                            // Slots 3 to 5 get the three hour classes. Wages, pieces and other
                            // wages go to slots 6 to 8 in that order, matching the placeholder
                            // list below.
                            for (i = 1; i <= 3; i++)
                            {
                                RunRis[i + 2] = MBString.Str_Fmt_Num(DetSel[i]);
                                TotRun[i] += DetSel[i];
                            } // Next
                            RunRis[6] = MBString.Str_Fmt_Num(DetSel[6]);
                            TotRun[4] += DetSel[6];
                            RunRis[7] = MBString.Str_Fmt_Num(DetSel[4]);
                            TotRun[5] += DetSel[4];
                            RunRis[8] = MBString.Str_Fmt_Num(DetSel[5]);
                            TotRun[6] += DetSel[5];

                            {
                                ReportUtilities.Rpt_Usg_Str("dlypyr*empnum,dlypyr*empnme,dlypyr*reghrs,dlypyr*ovrhrs,dlypyr*prmhrs,dlypyr*ttlwge,dlypyr*pieces,dlypyr*othwge", RptLns[2], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                                // The bottom rows and drill filter let this employee line open the
                                // employee detail for the same job.
                                BotRlns = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, VrbStr, ref BotRow);
                                DrlFlt = "dlypyr.jobnum = " + JobNum.ToString() + " And dlypyr.empnum = " + SlfChk.ToString();
                                ReportUtilities.CodedReportMiracleWorker(RptLns[2], BotRlns, mController, ref BotRow, "", "dlypyr*empnum", "70000018.RPF", DrlFlt, false);
                            } // End If
                        }
                    } // End While

                    //---detail overprint
                    ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref VrbStr, ref HndErr);

                    // Line above totals
                    ReportUtilities.Rpt_Usg_Str("", RptLns[3], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);

                    // setup refrence numbers in areas (Convert Decimal to Currency
                    for (i = 1; i <= 6; i++)
                    {
                        // All six job totals are formatted as currency, hours and pieces included.
                        RunRis[i] = MBString.Str_Fmt_Cur(TotRun[i]);
                    } // Next

                    ReportUtilities.Rpt_Usg_Str("dlypyr*reghrs,dlypyr*ovrhrs,dlypyr*prmhrs,dlypyr*ttlwge,dlypyr*pieces,dlypyr*othwge", RptLns[4], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);

                    // =========== setup sql string for equipment lines
                    EqpStr = "dlypyr.opreqp,dlypyr.eqpunt,dlypyr.oprhrs,dlypyr.stdhrs,dlypyr.idlhrs";
                    // Builds a per-job query for rows that have an equipment number, ordered by
                    // equipment so units can be grouped as they are read.
                    NewStr = "Select " + EqpStr + " from dlypyr";


                    // change on 8/28/01 to add paydate to sql query
                    ReportUtilities.Rpt_Whr_Rpt("dlypyr.paydte", ref Filter);

                    // Resets the shared selection to the value saved before the job loop, so each
                    // job starts from the same value.
                    GlobalValues.RepSel = ChkVrb;


                    // The pay-date filter is added only when Rpt_Whr_Rpt returns one.
                    if ((Filter == ""))
                    {
                        NewStr = NewStr + " Where dlypyr.jobnum = " + JobNum.ToString() + " And dlypyr.opreqp > 0 Order By dlypyr.opreqp";
                    }
                    else
                    {
                        NewStr = NewStr + " Where " + Filter + " And dlypyr.jobnum = " + JobNum.ToString() + " And dlypyr.opreqp > 0 Order By dlypyr.opreqp";
                    } // End If

                    // open sql query to pull data from
                    QryCls = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), NewStr, EqpDivTxt, ref OldStr, ref QryOpn, ref EqpDivVal, ref Output_Str, ref ErrVal);
                    // Employee totals are already printed, so slots 1 to 4 are cleared and reused
                    // for equipment totals.
                    TotRun[1] = new decimal(0);
                    TotRun[2] = new decimal(0);
                    TotRun[3] = new decimal(0);
                    TotRun[4] = new decimal(0);

                    // A result of -1 means the query opened with a row. Otherwise the equipment
                    // section and its totals are skipped for this job.
                    if (QryCls == -1)
                    {
                        // From report lines - setup overprint
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Wid_Orp("6,7", RptLns, GlobalValues.RptHdr, ref VrbStr, ref HndErr);

                        // Equipment Line
                        ReportUtilities.Rpt_Usg_Str("", RptLns[6], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);

                        // Do Loop Here
                        while (QryCls != 0)
                        {  // Inner Loop Here
                            // level 2
                            EqpKey = MBString.Str_Num_Val(EqpDivTxt[1]);
                            // EqpChk keeps the unit being summed while EqpKey follows the rows
                            // read ahead.
                            EqpChk = EqpKey;

                            // Rates are looked up once per unit and applied to every row for that
                            // unit.
                            EqpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "oprcst,stbcst,idlcst", EqpKey.ToString(), "recnum");
                            EqpRun[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpStr, "\t"));
                            EqpRun[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpStr, "\t"));
                            EqpRun[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref EqpStr, "\t"));


                            // Per-unit sums restart here. Example: 4 operating hours at 50 and 2
                            // standby hours at 10 give hours 4 and 2 and a cost of 220.
                            RunEqp = new decimal[5];
                            while (EqpChk == EqpKey)
                            {
                                // Only the last row's unit code survives the loop, and it sets the
                                // label printed for the unit.
                                EqpDiv = (int)MBString.Str_Num_Val(EqpDivTxt[2]);
                                RunEqp[1] += MBString.Str_Num_Val(EqpDivTxt[3]);
                                RunEqp[4] += MBString.Str_Num_Val(EqpDivTxt[3]) * EqpRun[1];
                                RunEqp[2] += MBString.Str_Num_Val(EqpDivTxt[4]);
                                RunEqp[4] += MBString.Str_Num_Val(EqpDivTxt[4]) * EqpRun[2];
                                RunEqp[3] += MBString.Str_Num_Val(EqpDivTxt[5]);
                                RunEqp[4] += MBString.Str_Num_Val(EqpDivTxt[5]) * EqpRun[3];

                                // At end of query EqpKey becomes -1 to close the last group.
                                // QryCls of 0 then ends the outer equipment loop.
                                QryCls = CBFunctions.Dbs_Nxt_Qry(0, EqpDivTxt, OldStr, QryOpn, EqpDivVal, Output_Str);
                                if (QryCls == 0)
                                {
                                    EqpKey = -1;
                                }
                                else
                                {
                                    EqpKey = MBString.Str_Num_Val(EqpDivTxt[1]);
                                } // End If
                            } // End While

                            RunRis[1] = EqpChk.ToString().Trim();
                            RunRis[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", EqpChk.ToString(), "recnum");
                            // Unit codes 0 to 5 get a label. Any other code leaves RunRis[3]
                            // holding whatever the slot held before.
                            switch (EqpDiv)
                            {
                                case 0:
                                    RunRis[3] = "0 - None";
                                    break;
                                case 1:
                                    RunRis[3] = "1 - Hours";
                                    break;
                                case 2:
                                    RunRis[3] = "2 - Days";
                                    break;
                                case 3:
                                    RunRis[3] = "3 - Weeks";
                                    break;
                                case 4:
                                    RunRis[3] = "4 - Months";
                                    break;
                                case 5:
                                    RunRis[3] = "5 - Miles";
                                    break;
                            }
                            // Slots 4 to 7 get operating, standby and idle hours and then cost,
                            // matching the last four placeholders below.
                            for (i = 1; i <= 4; i++)
                            {
                                RunRis[i + 3] = MBString.Str_Fmt_Num(RunEqp[i]);
                            } // Next
                            {
                                ReportUtilities.Rpt_Usg_Str("dlypyr*opreqp,dlypyr*eqpdsc,dlypyr*linunt,dlypyr*opramt,dlypyr*stbamt,dlypyr*idlamt,dlypyr*cstamt", RptLns[7], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);
                                BotRlns = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, VrbStr, ref BotRow);
                                DrlFlt = "dlypyr.jobnum = " + JobNum.ToString() + " And dlypyr.opreqp = " + EqpChk.ToString();
                                // Drill-down on an equipment line filters on the same job and this
                                // equipment number.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[7], BotRlns, mController, ref BotRow, "", "dlypyr*opreqp", "70000019.RPF", DrlFlt, false);
                            } // End If
                            // Adds this unit's hours and cost into the job's equipment totals.
                            TotRun[1] += RunEqp[1];
                            TotRun[2] += RunEqp[2];
                            TotRun[3] += RunEqp[3];
                            TotRun[4] += RunEqp[4];
                        } // End While
                        // close query nad setup overprint for footer
                        QryCls = CBFunctions.Dbs_Cls_Qry(ref QryOpn, Output_Str);
                        // After the query is closed, prints the overprint lines named 8 and 9 and
                        // the total line heading, then the four totals as currency on a single
                        // row.
                        ReportUtilities.Rpt_Wid_Orp("8,9", RptLns, GlobalValues.RptHdr, ref VrbStr, ref HndErr);

                        // Equipment Total Line
                        ReportUtilities.Rpt_Usg_Str("", RptLns[8], C_VarSet, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr);

                        // Format Totals
                        RunRis[1] = MBString.Str_Fmt_Cur(TotRun[1]);
                        RunRis[2] = MBString.Str_Fmt_Cur(TotRun[2]);
                        RunRis[3] = MBString.Str_Fmt_Cur(TotRun[3]);
                        RunRis[4] = MBString.Str_Fmt_Cur(TotRun[4]);

                        ReportUtilities.Rpt_Usg_Str("dlypyr*opramt,dlypyr*stbamt,dlypyr*idlamt,dlypyr*cstamt", RptLns[9], RunRis, ref VrbStr, ref HndErr, ref GlobalValues.RptHdr, PageObject.eRowType.kSingleRow);
                    } // End If

                    // level 1 report
                    ReportUtilities.Rpt_New_Pge(ref VrbStr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                } // End While

                // Footer to Print All
                if (!StpRpt)
                {
                    // The closing footer prints only if the run was not stopped by the user.
                    ReportUtilities.Rpt_End_Rpt(ref VrbStr);
                }
                //*** Write REPORT EXIT CODE ***

                RptLns[10] = JobStr;

                // Specific Report Handlers
            }
            catch (CustomErrorException e)
            {
                // Report-specific exceptions are passed on unchanged. Any other error is wrapped
                // with the report's name added to its message.
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt05050221. " + e.Message);
            }
        }

        /// <summary>
        /// One-argument entry point. It calls the two-argument overload with a null controller.
        /// </summary>
        public static void Rpt05010541(string[] RptLns)
        {
            Rpt05010541(RptLns, null);
        }
    }
}
