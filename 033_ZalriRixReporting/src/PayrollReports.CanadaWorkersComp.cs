/*
 * Builds a province-specific workers compensation report from paid payroll records. It splits each
 * employee's wages across workers comp codes and caps them at the province's yearly maximum. It
 * first loads every comp code and that maximum, and requires the selected date range to fall in
 * one calendar year. It then reads all qualifying payroll records from January 1 of that year,
 * ordered by employee and record number, and walks each employee's consecutive records. Time card
 * lines, salary and leftover gross are priced into codes until the running total reaches the
 * maximum, and only amounts dated on or after the selected from-date are reported. Optional
 * per-employee detail, per-code summary rows with rate and modifier math, and grand totals are
 * written through ReportUtilities into CrtRpt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;

using ZalriRix.ReportManager;
using System.Linq;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {

        /// <summary>
        /// RptLns holds the report line templates, used from index 1 to 11. Province, date ranges
        /// and the maximum are checked before any output. A failed check sets
        /// PrintingStopLight.IsRed and throws CustomErrorException or NoRecordsFoundException. A
        /// failed Rpt_Chk_Scr or a cancel during the loop sets or sees IsRed and simply returns.
        /// </summary>
        public static void CanadaWorkersCompReport(string[] RptLns)
        {

            // Indexed from 1 like RptLns, so slot 0 stays unused. Slots 1 to 7 are refilled before
            // each output line, and later lines can still see values left from earlier ones.
            string[] RptFlds = new string[11];
            string strSQL = string.Empty;
            string CrtRpt = string.Empty; // Current report output
            string RptA1 = string.Empty; // Report selection string
            int CrtPag = 0;  // Current Page
            string BslRow1 = string.Empty;   // Header row top
            string WstCmp = string.Empty;
            string whrEmp = string.Empty;  // Employee specific criteria used
            int DatTyp = 0;            // Report date typ:1 - PERIOD DATE,2 - CHECK DATE
            string DatVal = string.Empty;                            // Report date value
            int NumWrk = 0;           // Number of workers comp codes
            string nxtDat = string.Empty;              // Payroll record query
            int RecStk = 0;                               // Number of records selected
            int varCount = 0;                               // Number of variables
            string[] MscRow;// Variables selected from database
            decimal prdGrs = 0;                 // Employee number
            decimal nxtEmp = 0;                 // Employee number of the current record
            string empNam = string.Empty;                             // Employee name fields
            string strVs2 = string.Empty;                              // Temp query string
            // Running wages for the current employee since January 1, capped at yrlMax. It also
            // takes amounts dated before the from-date, which use up the maximum but are never
            // reported.
            decimal cmpTtl = 0;                 // Comp total
            decimal PreTtl = 0;                 // Employee subject wage total
            decimal CodGte = 0;                     // Workers comp code
            decimal CodHte = 0;                     // Job number of the time card line
            decimal crtPrc = 0;                     // Payroll record number
            int ONEPAS = 0;                              // Employee has reportable wages
            int CodFnd = 0;                                 // Pay type of the time card line
            int clcTyp = 0;                                 // Calculation type of a deduction
            int cmpIdx = 0;                                 // Index of the workers comp code
            decimal grgAmt = 0;            // Employee workers comp code
            decimal ctlHde = 0;             // Salary per hour
            decimal hrsTtl = 0;             // Total hours
            decimal bonHrs = 0;               // Wages counted from the time card lines
            decimal ctlScd = 0;                 // Salary
            decimal ctlGrs = 0;                 // Gross pay subject to workers comp
            // EmrHrs and ExtHrs are not assigned anywhere after these declarations, so both stay
            // 0. Every job-range test below therefore passes on its zero-zero branch.
            decimal EmrHrs = 0;                 // Job range start
            decimal ExtHrs = 0;                 // Job range end
            decimal nxtGbl = 0;                 // Workers comp code
            decimal PreTot = 0;                 // Subject wage total
            decimal BonTtl = 0;                 // Comp amount total
            decimal ModTtl = 0;                 // Comp total after modifier
            string workCmpNam = string.Empty;        // workers comp province
            string savRpw = string.Empty, RpwNam = string.Empty;  // Employee name parts

            // Saved so GlobalValues.RepSel can be put back after the report is written. Only the
            // normal path reaches that restore.
            string RptA2 = GlobalValues.RepSel;

            try
            {
                // The connection is disposed when the block exits, including when one of the
                // exceptions below is thrown.
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Load the workers comp codes
                    strSQL = "wkrcmp.recnum";
                    // Only record numbers are read; a wkrcmp recnum is the code value that time
                    // card lines, employees and deductions refer to.
                    strVs2 = "Select " + strSQL + " from wkrcmp";
                    string[] mscRow = new string[2];
                    RowData cmpRows = conn.ReadData(strVs2);
                    List<string> cmpList = cmpRows.GetFieldData();
                    NumWrk = cmpList.Count;
                    // All three arrays are used from index 1, with slot i matching the i-th loaded
                    // code. WrkTtl accumulates across the whole report, while WrkAmt is replaced
                    // for each employee.
                    decimal[] WrkCmp = new decimal[NumWrk + 1]; // Workers comp codes
                    decimal[] WrkTtl = new decimal[NumWrk + 1]; // Report totals by code
                    decimal[] WrkAmt = new decimal[NumWrk + 1]; // Employee amounts by code
                    // Reset so the loop below renumbers from 1. With three codes it ends at 3,
                    // with WrkCmp[1] to WrkCmp[3] filled.
                    NumWrk = 0;
                    mscRow = new string[2];
                    foreach (string cmpItem in cmpList)
                    {
                        mscRow = cmpItem.ConvertToStringArray();
                        NumWrk++;
                        // ConvertToStringArray results are read from index 1, so mscRow[1] is the
                        // first selected column, here the code's recnum.
                        WrkCmp[NumWrk] = mscRow[1].Str_Num_Val();
                    }

                    //grab the region from the Reqd/Opt screen
                    string wrkPrv = ReportObjects.Selection1[4].ToUpper();
                    // The province was uppercased on read so it can match the Ucase$ comparison in
                    // the next query and the ToUpper checks later on.
                    if (wrkPrv.Length == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Missing required entry for Province.");
                    }

                    // Takes dftmax from the payded row with tax type 11 whose uppercased taxste
                    // matches the province. Single quotes in the entry are doubled before it is
                    // placed in the literal.
                    strSQL = "Select " + "payded.dftmax" + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = '" + wrkPrv.Replace("'", "''") + " '";
                    mscRow = new string[2];
                    RowData row = conn.ReadData(strSQL);
                    var fieldData = row.GetFieldData();

                    decimal yrlMax = 0;
                    // Only the first returned row is used if several match.
                    if (fieldData.Count > 0)
                    {
                        mscRow = fieldData[0].ConvertToStringArray();
                        yrlMax = mscRow[1].Str_Num_Val();
                    }

                    // Both a missing payded row and a stored maximum of zero end here, because
                    // yrlMax starts at 0.
                    if (yrlMax == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("No workers comp maximum found for the selected Province.");
                    }

                    // CrtRpt starts as the header text, and every later Rpt_ call appends to it by
                    // ref.
                    CrtRpt = GlobalValues.RptHdr;
                    RptA1 = GlobalValues.RptHdr;
                    // Consumes RptA1 piece by piece until it is empty. CrtPag sums the numeric
                    // pieces, and BslRow1 keeps the last row piece read.
                    while (RptA1.Length > 0)
                    {
                        CrtPag = (int)(CrtPag + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptA1, "\t")));
                        BslRow1 = MBString.Str_Nxt_Str(2, ref RptA1, GlobalValues.CrtLnf);
                    }

                    strSQL = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte";
                    // RptA1 holds the selection string while Rpt_Whr_Rpt builds whrEmp by ref.
                    // Writing it back afterwards leaves GlobalValues.RepSel as it was before that
                    // call.
                    RptA1 = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(conn, "payrec.empnum", ref whrEmp);
                    if (whrEmp.Length > 0)
                    {
                        // Prefixed with And because it is appended after the fixed WHERE
                        // conditions of the payroll query.
                        whrEmp = " And " + whrEmp;
                    }
                    GlobalValues.RepSel = RptA1;
                    // The period-date To entry wins when both To entries are filled. Only the
                    // upper bound goes into SQL, and the from value is kept in DatVal for a
                    // per-record test, so earlier records of the year still load.
                    if (ReportObjects.Selection2[2].Trim() != "")
                    {
                        DatTyp = 1; // PERIOD DATE
                        DatVal = ReportObjects.Selection1[2];
                        whrEmp = whrEmp + " And payrec.payprd <= #" + ReportObjects.Selection2[2] + "#";
                    }
                    else if (ReportObjects.Selection2[3].Trim() != "")
                    {
                        DatTyp = 2; // CHECK DATE
                        DatVal = ReportObjects.Selection1[3];
                        whrEmp = whrEmp + " And payrec.chkdte <= #" + ReportObjects.Selection2[3] + "#";
                    }

                    // The year comes from the check-date range if its from and to entries share a
                    // year. Otherwise it comes from the period-date range, and if neither range
                    // stays in one year yrValue remains 0.
                    int yrValue = 0;
                    int fromYrValue = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection1[3]);
                    int toYrValue = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection2[3]);

                    if (fromYrValue == toYrValue)
                    {
                        yrValue = toYrValue;
                    }

                    if (yrValue == 0)
                    {
                        int fromYrValuep = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection1[2]);
                        int toYrValuep = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection2[2]);

                        if (fromYrValuep == toYrValuep)
                        {
                            yrValue = toYrValuep;
                        }
                    }

                    if (yrValue == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to run the Workers Comp report." 
                            + "\n\nYou need to enter a date range from a single calendar year. The program uses these dates to determine the reporting year for which to calculate reportable wages, considering the annual maximum wage subject to workers compensation.");
                    }

                    // January 1 of the reporting year is the lower bound on chkdte whatever DatTyp
                    // is. This way wages paid earlier in the year count toward yrlMax even when
                    // they fall before the selected from-date.
                    string dateVal = DateUtilities.MBDate.CreateNewDateString(yrValue, 1, 1, false);
                    // Keeps records with status 2 or 3 and leaves out pay type 5.
                    nxtDat = "Select " + strSQL + 
                        " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And payrec.chkdte >= #" + dateVal + "#";
                    // Ordering by employee and then record number is needed because the employee
                    // loop below groups consecutive rows by empnum; unsorted rows would split one
                    // employee into several groups.
                    var totalSQL = ReportUtilities.BuildNewQuery(nxtDat, whrEmp,
                    " Order By payrec.empnum, payrec.recnum");

                    // This wider field list only goes to Rpt_Chk_Scr. The query actually run is
                    // totalSQL, and ReadData then replaces strSQL through its out parameter.
                    strSQL = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte";
                    strSQL += ",wkrcmp.recnum,payded.dftmax,payded.maxtyp,payded.taxtyp,payded.taxste";
                    strSQL += ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
                    strSQL += ",wkrcmp.taxste,employ.wrkcmp,tmcddd.clcnum,tmcddd.amount,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod";
                    string rptFldClc = StandardReports.Rpt_Fld_Clc();
                    string rptWhrFld = StandardReports.Rpt_Whr_Fld();
                    strSQL = strSQL + rptFldClc + rptWhrFld;


                    // A -1 result stops the report quietly: the light turns red and no exception
                    // is raised.
                    if (StandardReports.Rpt_Chk_Scr(ref strSQL) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;

                    }

                    //query database and load records into variables.
                    RowData rows = conn.ReadData(totalSQL, false, out strSQL, false, false);


                    var list = rows.GetFieldData();

                    RecStk = list.Count;

                    // Counts selected fields from the commas in the returned field list. For
                    // example, 8 fields have 7 commas, giving 8, and the array gets one extra slot
                    // for 1-based use.
                    varCount = StringUtilities.MBString.Str_Ins_Cnt(strSQL, ",") + 1;

                    MscRow = new string[varCount + 1];

                    // Nothing at all in range ends the report before any output is written.
                    if (RecStk == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // cnt advances only inside the employee loop, so each pass of this outer loop
                    // starts at the first record of the next employee.
                    int cnt = 0;
                    while (cnt < list.Count)
                    {

                        // Reconverts the record at cnt, because the inner loop's look-ahead row
                        // was cleared or replaced before control returned here.
                        MscRow = list[cnt].ConvertToStringArray();

                        // Processes pending window messages so the form stays responsive. If IsRed
                        // is set by then, the report returns without finishing.
                        System.Windows.Forms.Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // prdGrs keeps this group's employee number. nxtEmp is refreshed from the
                        // next row to decide when the group ends.
                        prdGrs = StringUtilities.MBString.Str_Num_Val(MscRow[1]);
                        nxtEmp = prdGrs;

                        // A fresh array for each employee so code amounts do not carry over, while
                        // WrkTtl keeps the running report totals.
                        WrkAmt = new decimal[NumWrk + 1];

                        cmpTtl = 0;
                        PreTtl = 0;
                        // ONEPAS becomes -1 as soon as any amount lands in WrkAmt, and only then
                        // is the employee written out.
                        ONEPAS = 0;

                        while (nxtEmp == prdGrs)
                        {
                            WstCmp = MscRow[5];
                            // Once the employee has reached the maximum, their later records skip
                            // all pricing but are still stepped over.
                            if (cmpTtl < yrlMax)
                            {
                                crtPrc = MscRow[2].Str_Num_Val(); //payrec.recnum
                                bonHrs = 0;
                                ctlScd = MscRow[6].Str_Num_Val(); //payrec.salary
                                // Hours and the hourly salary share are reset for each payroll
                                // record, because the salary is spread only over that record's own
                                // time card hours.
                                hrsTtl = 0;
                                ctlHde = 0;
                                // -1 marks a record inside the reporting window whose amounts are
                                // reported. 0 means its wages only use up the yearly maximum.
                                int chkSts = 0;
                                switch (DatTyp)
                                {
                                    // With no To date selected, every loaded record counts as
                                    // reportable.
                                    case 0:
                                        chkSts = -1;
                                        break;
                                    case 1:
                                        // The record's period date must be on or after the
                                        // selected from-date; the upper bound was already applied
                                        // in SQL. An empty period date leaves the record
                                        // unreportable.
                                        if ((MscRow[4].Length > 0) && (MBDate.Date2Num(MscRow[4]).CompareTo(MBDate.Date2Num(DatVal)) >= 0))
                                        {
                                            chkSts = -1; // Use pay period date this is ok
                                        }
                                        break;
                                    case 2:
                                        if ((MscRow[8].Length > 0) && (MBDate.Date2Num(MscRow[8]).CompareTo(MBDate.Date2Num(DatVal)) >= 0)) // MscRow(8),   payrec.chkdte
                                        {
                                            chkSts = -1; // Use check date, this is ok
                                        }
                                        break;
                                }

                                // Selects the time card lines of the current payroll record.
                                // Columns 1 to 9 follow this list, so 1 is paytyp, 2 is hrswrk, 5
                                // is payrte, 6 is bensub, 8 is pcerte and 9 is pieces.
                                strSQL = "tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
                                strVs2 = "Select " + strSQL + " from tmcdLn Where recnum = " + crtPrc.ToString();

                                mscRow = new string[9 + 1];

                                // This first pass only totals hours so the record's salary can be
                                // spread across them before any line is priced.
                                RowData rows2 = conn.ReadData(strVs2, false, true);
                                List<string> fieldData2 = rows2.GetFieldData();

                                if (fieldData2.Count > 0)
                                {
                                    foreach (var item2 in fieldData2)
                                    {
                                        mscRow = item2.ConvertToStringArray();

                                        CodFnd = (int)(mscRow[1].Str_Num_Val());

                                        switch (CodFnd)
                                        {

                                            case 1:
                                            case 2:
                                            case 3:
                                            case 4:
                                            case 5:
                                            case 6:
                                                // Only pay types 1 to 6 contribute hours; piece-work
                                                // and other lines do not.
                                                hrsTtl += mscRow[2].Str_Num_Val();
                                                break;

                                        }
                                    }
                                    // Example: a salary of 800 over 40 hours gives 20 per hour,
                                    // which each hourly line adds per hour worked. The guard
                                    // avoids dividing by zero and leaves ctlHde at 0 otherwise.
                                    if (ctlScd > 0 && hrsTtl > 0)
                                    {
                                        ctlHde = ctlScd / hrsTtl;
                                    }
                                }

                                mscRow = new string[9 + 1];

                                // A second read of the same lines prices each one into its comp
                                // code.
                                RowData rows3 = conn.ReadData(strVs2);
                                List<string> fieldData3 = rows3.GetFieldData();

                                foreach (var item3 in fieldData3)
                                {
                                    mscRow = item3.ConvertToStringArray();

                                    // Total by wkrcmp code not compensation code
                                    CodGte = mscRow[3].Str_Num_Val();
                                    // Column 3 is the line's comp code and column 4 its job
                                    // number. A line whose code reads as 0 is skipped entirely, so
                                    // it adds nothing to bonHrs and is picked up only by the gross
                                    // check further down.
                                    CodHte = mscRow[4].Str_Num_Val();
                                    if (CodGte > 0)
                                    {
                                        // The code's province, compared with the selected one to
                                        // decide whether the line counts at all.
                                        workCmpNam = MiddleMan.GetField(conn, "wkrcmp", "taxste", CodGte.ToString(), "recnum");
                                        nxtGbl = CodGte;
                                        // Searches WrkCmp from index 1 to its upper bound. A
                                        // result of 0 is treated as not found, and that raises the
                                        // missing-code error below.
                                        cmpIdx = NumberUtilities.MBNumber.Sch_Num_Cur(1, WrkCmp, CodGte, WrkCmp.GetUpperBound(0));
                                        if (cmpIdx > 0)
                                        {
                                            CodFnd = (int)(mscRow[1].Str_Num_Val());
                                            // Pay types other than 1 to 7 and 9 fall through with
                                            // no effect here and leave bonHrs unchanged.
                                            switch (CodFnd)
                                            {

                                                case 1:
                                                case 2:
                                                case 3:
                                                case 4:
                                                case 5:
                                                case 6:
                                                    // Only lines whose code belongs to the selected
                                                    // province, priced while the employee is still under
                                                    // the maximum, move cmpTtl. Every line still adds to
                                                    // bonHrs after this block.
                                                    if (workCmpNam == wrkPrv && cmpTtl < yrlMax)
                                                    {
                                                        // Reportable lines in the window raise both WrkAmt
                                                        // and cmpTtl. Otherwise only cmpTtl grows.
                                                        if (chkSts == -1 && ((CodHte >= EmrHrs) && (CodHte <= ExtHrs) || ((EmrHrs == 0) && (ExtHrs == 0))))
                                                        {
                                                            // Line value is hours × payrte + bensub + hours ×
                                                            // ctlHde. Example: 8 × 25 + 0 + 8 × 20 = 360. With
                                                            // cmpTtl at 9800 and yrlMax at 10000, 10160 is over
                                                            // the cap, so only 200 is added and cmpTtl becomes
                                                            // 10000.
                                                            if (cmpTtl + mscRow[2].Str_Num_Val() * mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde > yrlMax)
                                                            {
                                                                // workers comp accept at max
                                                                ONEPAS = -1;
                                                                WrkAmt[cmpIdx] += (yrlMax - cmpTtl);
                                                                cmpTtl = yrlMax;
                                                            }
                                                            else
                                                            {
                                                                // workes comp accept subtotal
                                                                ONEPAS = -1;
                                                                // The full line value fits under the maximum, so it
                                                                // goes to both this code and the employee's running
                                                                // total.
                                                                WrkAmt[cmpIdx] += mscRow[2].Str_Num_Val() * mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                                cmpTtl += mscRow[2].Str_Num_Val() * mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Lines outside the reporting window use up the
                                                            // maximum the same way but put nothing into WrkAmt.
                                                            // Wages paid earlier in the year therefore lower
                                                            // what can still be reported.
                                                            if (cmpTtl + mscRow[2].Str_Num_Val() * mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde > yrlMax)
                                                            {
                                                                // Control for max at max
                                                                cmpTtl = yrlMax;
                                                            }
                                                            else
                                                            {
                                                                // Control for max accept
                                                                cmpTtl += mscRow[2].Str_Num_Val() * mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                            }
                                                        }
                                                    }
                                                    // bonHrs takes every priced line whatever its
                                                    // province, window or cap. It is compared with the
                                                    // record's gross later to find wages the time card
                                                    // lines did not cover.
                                                    bonHrs += (mscRow[2].Str_Num_Val() * mscRow[5].Str_Num_Val()) + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                    break;

                                                // Piece-work line: pieces × pcerte + bensub + hours
                                                // × ctlHde, with the same cap handling as the hourly
                                                // case.
                                                case 7:
                                                    if (workCmpNam == wrkPrv && cmpTtl < yrlMax)
                                                    {
                                                        if (chkSts == -1 && ((CodHte >= EmrHrs) && (CodHte <= ExtHrs) || ((EmrHrs == 0) && (ExtHrs == 0))))
                                                        {
                                                            ONEPAS = -1;
                                                            // Example: 100 pieces × 2 + 0 + 0 = 200. If cmpTtl
                                                            // is 9900 under a 10000 cap, only 100 is added.
                                                            if (cmpTtl + mscRow[9].Str_Num_Val() * mscRow[8].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde > yrlMax)
                                                            {
                                                                // Control for max at max
                                                                WrkAmt[cmpIdx] += (yrlMax - cmpTtl);
                                                                cmpTtl = yrlMax;
                                                            }
                                                            else
                                                            {
                                                                // Control for max accept
                                                                WrkAmt[cmpIdx] += mscRow[9].Str_Num_Val() * mscRow[8].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                                cmpTtl += mscRow[9].Str_Num_Val() * mscRow[8].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (cmpTtl + mscRow[9].Str_Num_Val() * mscRow[8].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde > yrlMax)
                                                            {
                                                                // Control for max at max
                                                                cmpTtl = yrlMax;
                                                            }
                                                            else
                                                            {
                                                                // Control for max accept
                                                                cmpTtl += mscRow[9].Str_Num_Val() * mscRow[8].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                            }
                                                        }
                                                    }
                                                    bonHrs += mscRow[9].Str_Num_Val() * mscRow[8].Str_Num_Val() + mscRow[6].Str_Num_Val() + mscRow[2].Str_Num_Val() * ctlHde;
                                                    break;

                                                // Pay type 9 takes the payrte column plus bensub as
                                                // flat amounts, with no hours and no salary share.
                                                case 9:
                                                    if (workCmpNam == wrkPrv && cmpTtl < yrlMax)
                                                    {
                                                        if (chkSts == -1 && ((CodHte >= EmrHrs) && (CodHte <= ExtHrs) || ((EmrHrs == 0) && (ExtHrs == 0))))
                                                        {
                                                            if (cmpTtl + mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val() > yrlMax)
                                                            {
                                                                // Control for max at max
                                                                ONEPAS = -1;
                                                                WrkAmt[cmpIdx] += (yrlMax - cmpTtl);
                                                                cmpTtl = yrlMax;
                                                            }
                                                            else
                                                            {
                                                                // Control for max accept
                                                                ONEPAS = -1;
                                                                WrkAmt[cmpIdx] += mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val();
                                                                cmpTtl += mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (cmpTtl + mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val() > yrlMax)
                                                            {
                                                                // Comp for max at max
                                                                cmpTtl = yrlMax;
                                                            }
                                                            else
                                                            {
                                                                // Comp for max accept
                                                                cmpTtl += mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val();
                                                            }
                                                        }
                                                    }
                                                    // Counted into bonHrs like the other line types so
                                                    // the gross check does not price it twice.
                                                    bonHrs += mscRow[5].Str_Num_Val() + mscRow[6].Str_Num_Val();
                                                    break;
                                            }
                                        }
                                        else // Error state for compensation code not found
                                        {
                                            // An unknown code aborts the whole report rather than
                                            // dropping the line's wages.
                                            PrintingStopLight.IsRed = true;
                                            throw new CustomErrorException("Warning: Missing compensation code#" + CodGte.ToString() + ". Enter this comp code and re-run report.");
                                        }
                                    }
                                }
                                // Special employees charge for workers comp via scheduled wages***
                                if ((hrsTtl == 0) && (ctlScd != 0) && (EmrHrs == 0))
                                {
                                    // A record with salary but no time card hours puts its whole
                                    // salary on the employee's default code from employ.wrkcmp.
                                    // Because EmrHrs stays 0, only hours and salary decide this
                                    // case.
                                    grgAmt = MBString.Str_Num_Val(MiddleMan.GetField(conn, "employ", "wrkcmp", prdGrs.ToString(), "recnum"));
                                    cmpIdx = NumberUtilities.MBNumber.Sch_Num_Cur(1, WrkCmp, grgAmt, WrkCmp.GetUpperBound(0));
                                    if (cmpIdx > 0)
                                    {
                                        CodGte = WrkCmp[cmpIdx];
                                        workCmpNam = MiddleMan.GetField(conn, "wkrcmp", "taxste", CodGte.ToString(), "recnum");
                                        // wrkPrv is already uppercase, so only the stored province
                                        // needs uppercasing.
                                        if (workCmpNam.ToUpper() == wrkPrv)
                                        {
                                            if (cmpTtl < yrlMax)
                                            {
                                                // chkSts is either 0 or -1, so any nonzero value
                                                // means the record is inside the reporting window.
                                                if (chkSts != 0)
                                                {
                                                    // Example: a salary of 2000 with cmpTtl at 9000 and
                                                    // a cap of 10000 adds only 1000 and sets cmpTtl to
                                                    // the cap.
                                                    if (cmpTtl + ctlScd > yrlMax)
                                                    {
                                                        // Control for max at max
                                                        ONEPAS = -1;
                                                        WrkAmt[cmpIdx] += (yrlMax - cmpTtl);
                                                        cmpTtl = yrlMax;
                                                    }
                                                    else
                                                    {
                                                        // Control for max accept
                                                        ONEPAS = -1;
                                                        WrkAmt[cmpIdx] = WrkAmt[cmpIdx] + ctlScd;
                                                        cmpTtl += ctlScd;
                                                    }
                                                }
                                                else
                                                {
                                                    if (cmpTtl + ctlScd > yrlMax)
                                                    {
                                                        // cmp for max at max
                                                        cmpTtl = yrlMax;
                                                    }
                                                    else
                                                    {
                                                        // Comp for max accept
                                                        cmpTtl += ctlScd;
                                                    }
                                                }
                                            }
                                            // Salary placed on a code joins bonHrs so the gross
                                            // check below does not count it again.
                                            bonHrs += ctlScd;
                                        }
                                    }
                                }
                                // Leftover gross is checked only while the employee is still under
                                // the maximum.
                                if (cmpTtl < yrlMax)
                                {
                                    string[] StkBon = new string[2 + 1];
                                    strSQL = "tmcddd.clcnum,tmcddd.amount";
                                    // Deduction lines for the current payroll record, matched on
                                    // the record number in MscRow[2].
                                    strVs2 = "Select " + strSQL + " From tmcddd Where recnum = " + MscRow[2].Str_Num_Val().ToString();

                                    RowData rows4 = conn.ReadData(strVs2, false, true);
                                    List<string> fieldData4 = rows4.GetFieldData();

                                    // Starts from the record's grspay, which the deduction lines
                                    // then adjust.
                                    ctlGrs = MscRow[7].Str_Num_Val();

                                    foreach (var item4 in fieldData4)
                                    {
                                        StkBon = item4.ConvertToStringArray();
                                        // Column 1 (clcnum) is a payded record number; crtPrc is
                                        // reused to hold it.
                                        crtPrc = StkBon[1].Str_Num_Val();
                                        clcTyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "payded", "clctyp", crtPrc.ToString(), "recnum"));
                                        switch (clcTyp)
                                        {
                                            // Type 1 deductions whose payded row is not flagged
                                            // for workers comp are taken out of subject gross.
                                            case 1:
                                                if (MBString.Str_Num_Val(MiddleMan.GetField(conn, "payded", "wkrcmp", crtPrc.ToString(), "recnum")) == 0)
                                                {
                                                    ctlGrs = ctlGrs - (StkBon[2].Str_Num_Val());
                                                }
                                                break;

                                            // Types 2 to 4 are added back only when their payded
                                            // row is flagged for workers comp.
                                            case 2:
                                            case 3:
                                            case 4:
                                                if (MBString.Str_Num_Val(MiddleMan.GetField(conn, "payded", "wkrcmp", crtPrc.ToString(), "recnum")) != 0)
                                                {
                                                    ctlGrs = ctlGrs + (StkBon[2].Str_Num_Val());
                                                }
                                                break;
                                        }

                                    }

                                    // A gap of at least half a cent between adjusted gross and
                                    // priced lines goes to the default code. Example: 1000 gross
                                    // with 900 priced leaves 100. A negative gap also passes the
                                    // Abs test and lowers the totals.
                                    if (Math.Abs(ctlGrs - bonHrs) >= 0.005m)
                                    {
                                        grgAmt = MBString.Str_Num_Val(MiddleMan.GetField(conn, "employ", "wrkcmp", prdGrs.ToString(), "recnum"));
                                        cmpIdx = NumberUtilities.MBNumber.Sch_Num_Cur(1, WrkCmp, grgAmt, WrkCmp.GetUpperBound(0));
                                        if (cmpIdx > 0)
                                        {
                                            CodGte = WrkCmp[cmpIdx];
                                            workCmpNam = MiddleMan.GetField(conn, "wkrcmp", "taxste", CodGte.ToString(), "recnum");
                                            if (workCmpNam.ToUpper() == wrkPrv)
                                            {
                                                // Because EmrHrs and ExtHrs stay 0, only chkSts
                                                // decides whether the gap is reported.
                                                if ((chkSts) != 0 && (EmrHrs == 0) && (ExtHrs == 0))
                                                {
                                                    if (cmpTtl + ctlGrs - bonHrs > yrlMax)
                                                    {
                                                        // Control for max at max
                                                        ONEPAS = -1;
                                                        WrkAmt[cmpIdx] += (yrlMax - cmpTtl);
                                                        cmpTtl = yrlMax;
                                                    }
                                                    else
                                                    {
                                                        // Control for max accept
                                                        ONEPAS = -1;
                                                        WrkAmt[cmpIdx] += (ctlGrs - bonHrs);
                                                        // The gap fits under the maximum, so all of it is
                                                        // recorded against the default code and the running
                                                        // total.
                                                        cmpTtl = cmpTtl + ctlGrs - bonHrs;
                                                    }
                                                }
                                                else
                                                {
                                                    // Outside the window the gap only moves the running
                                                    // total, and no cap test is applied here.
                                                    cmpTtl = cmpTtl + ctlGrs - bonHrs;
                                                }
                                            }
                                        }
                                        else // Error state for compensation code not found
                                        {
                                            // Reached only when a gap exists and the employee's
                                            // default code is not among the loaded codes.
                                            PrintingStopLight.IsRed = true;
                                            throw new CustomErrorException("Warning: Missing compensation code#" + grgAmt.ToString() + ". Enter this comp code and re-run report.");
                                        }
                                    }
                                }
                            }

                            // Cleared before the look-ahead so no field from this record leaks
                            // into the next.
                            MscRow = new string[MscRow.GetUpperBound(0) + 1];

                            cnt = cnt + 1;

                            // Looks one row ahead. A different employee number, or -1 at the end
                            // of the list, ends this group while cnt already points at the next
                            // row.
                            if (cnt < list.Count)
                            {
                                MscRow = list[cnt].ConvertToStringArray();
                                nxtEmp = MscRow[1].Str_Num_Val();
                            }
                            else
                            {
                                nxtEmp = -1;
                            } // MinusOne will exit the loop if cnt has reached the end of the list of records
                        }

                        // Move to report
                        if (ONEPAS != 0)
                        {
                            // When GlobalValues.RptCk1 is 0, per-employee detail is written.
                            // Otherwise only the code totals are gathered for the summary.
                            if (GlobalValues.RptCk1 == 0)
                            {
                                RptFlds[1] = (prdGrs).ToString();
                                // GetField returns first name, middle initial and last name
                                // separated by tabs. An empty middle initial is left out so no
                                // double space appears.
                                empNam = MiddleMan.GetField(conn, "employ", "fstnme,midini,lstnme", prdGrs.ToString(), "recnum");
                                savRpw = MBString.Str_Nxt_Str(1, ref empNam, "\t");
                                RpwNam = MBString.Str_Nxt_Str(1, ref empNam, "\t");
                                strVs2 = MBString.Str_Nxt_Str(1, ref empNam, "\t");
                                if (RpwNam != "")
                                {
                                    RptFlds[2] = savRpw + " " + RpwNam + " " + strVs2;
                                }
                                else
                                {
                                    RptFlds[2] = savRpw + " " + strVs2;
                                }
                                ReportUtilities.Rpt_Wid_Orp(conn, "1,2", RptLns, GlobalValues.RptHdr, ref CrtRpt, ref CrtPag);
                                ReportUtilities.Rpt_Usg_Str(conn, "payrec*empnum,payrec*empnme", RptLns[1], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr, PageObject.eRowType.CR);
                            }

                            // Every nonzero code amount is added to the report totals whether or
                            // not detail is printed. PreTtl only sums the codes actually printed
                            // for this employee.
                            for (int i = 1; i <= NumWrk; i++)
                            {
                                if (Math.Abs(WrkAmt[i]) > 0)
                                {
                                    WrkTtl[i] += WrkAmt[i];
                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        nxtGbl = WrkCmp[i];
                                        RptFlds[1] = (nxtGbl).ToString().Trim();
                                        RptFlds[2] = MiddleMan.GetField(conn, "wkrcmp", "cdenme", nxtGbl.ToString(), "recnum");
                                        RptFlds[3] = MBString.Str_Fmt_Num(WrkAmt[i]);
                                        ReportUtilities.Rpt_Usg_Str(conn, "payrec*cmpnum,payrec*cmpnme,payrec*sbjwge", RptLns[2], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr);
                                        PreTtl += WrkAmt[i];
                                    }
                                }
                            }
                            if (GlobalValues.RptCk1 == 0)
                            {
                                RptFlds[1] = MBString.Str_Fmt_Num(PreTtl);
                                ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, GlobalValues.RptHdr, ref CrtRpt, ref CrtPag);
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(conn, "payrec*sbjwge", RptLns[4], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr);
                            }
                        }

                    }
                    // Finish report
                    if (GlobalValues.RptCk1 == 0)
                    {
                        // whrEmp is reused as a list of template line numbers: 6, 7, 8, then one 9
                        // per code with a nonzero total, then 10 and 11. With two such codes it
                        // becomes 6,7,8,9,9,10,11.
                        whrEmp = "6,7,8";
                        for (int i = 1; i <= NumWrk; i++)
                        {
                            if (WrkTtl[i] != 0)
                            {
                                whrEmp = whrEmp + ",9";
                            }
                        }
                        whrEmp = whrEmp + ",10,11";
                        ReportUtilities.Rpt_Wid_Orp(conn, whrEmp, RptLns, GlobalValues.RptHdr, ref CrtRpt, ref CrtPag);
                    }
                    // Summary headings are written even when detail output is off.
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr, PageObject.eRowType.CR);
                    ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr);

                    // One summary row for each code whose report total is not zero, in load order.
                    for (int i = 1; i <= NumWrk; i++)
                    {
                        if (WrkTtl[i] != 0)
                        {
                            nxtGbl = WrkCmp[i];
                            RptFlds[1] = nxtGbl.ToString().Trim();
                            RptFlds[2] = MiddleMan.GetField(conn, "wkrcmp", "cdenme", nxtGbl.ToString(), "recnum");
                            RptFlds[3] = MBString.Str_Fmt_Num(WrkTtl[i]);
                            // pctrte is read as text and parsed again for the calculation below.
                            RptFlds[4] = MiddleMan.GetField(conn, "wkrcmp", "pctrte", nxtGbl.ToString(), "recnum");
                            // Comp amount = rate × subject wages / 100, rounded to 2 places. For
                            // example, 2.5 × 40000 / 100 = 1000.00.
                            RptFlds[5] = MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(MBString.Str_Num_Val(RptFlds[4]) * WrkTtl[i] / 100, 2)); //payrec.cmpamt
                            RptFlds[6] = MiddleMan.GetField(conn, "wkrcmp", "expmod", nxtGbl.ToString(), "recnum");
                            // crtCrt holds the same calculation as text, naming report fields
                            // between GlobalValues.CHR167 markers.
                            var crtCrt = "ROUND((" + GlobalValues.CHR167 + "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)"; // This is the actual formula for this value spread out in gxprint
                            // Each entry pairs a field name with its formula using
                            // GlobalValues.CHR164, and entries are chained with
                            // GlobalValues.CHR177.
                            var CrtFrm =
                                "payrec*cmpamt" + GlobalValues.CHR164 + crtCrt;
                            // A positive expmod multiplies the comp amount, so 1.2 × 1000.00 gives
                            // 1200.00. Without one, the total equals the comp amount.
                            if (MBString.Str_Num_Val(RptFlds[6]) > 0)
                            { // If module exists use
                                RptFlds[7] = MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num(MBString.Str_Num_Val(RptFlds[6]) * MBString.Str_Num_Val(RptFlds[5]), 2));
                                CrtFrm += GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + "ROUND(" + crtCrt + "*" + GlobalValues.CHR167 + "payrec*modamt" + GlobalValues.CHR167 + ", 2)";
                            }
                            else
                            {
                                RptFlds[7] = RptFlds[5];
                                CrtFrm += GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + crtCrt;
                            }
                            // Grand totals add the rounded values parsed back from the row fields,
                            // so they match the printed rows.
                            PreTot += WrkTtl[i];
                            BonTtl = BonTtl + MBString.Str_Num_Val(RptFlds[5]);
                            ModTtl = ModTtl + MBString.Str_Num_Val(RptFlds[7]);
                            ReportUtilities.Rpt_Usg_Str(conn, "payrec*cmpnum,payrec*cmpnme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*cmpttl", RptLns[9], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*cmpttl", CrtFrm);
                        }
                    }

                    // The grand total uses currency formatting, unlike the plain number formatting
                    // in the rows above.
                    RptFlds[1] = MBString.Str_Fmt_Cur(PreTot);
                    RptFlds[2] = MBString.Str_Fmt_Cur(BonTtl);
                    RptFlds[3] = MBString.Str_Fmt_Cur(ModTtl);
                    ReportUtilities.Rpt_Usg_Str(conn, "payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[10], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(conn, "payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[11], RptFlds, ref CrtRpt, ref CrtPag, ref GlobalValues.RptHdr, PageObject.eRowType.Total);
                    // Rpt_End_Rpt finishes CrtRpt once every row has been appended.
                    ReportUtilities.Rpt_End_Rpt(conn, ref CrtRpt);
                    // Puts back the selection string saved when the method started.
                    GlobalValues.RepSel = RptA2;
                }
            }

            catch (CustomErrorException e)
            {
                // Expected errors are logged and passed on as they are, so the caller sees their
                // own message.
                Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception e)
            {
                // Any other failure is logged and rethrown as CustomErrorException, with its
                // message after a fixed prefix.
                Log.Exception(e, "", "");
                throw new CustomErrorException("Error in Rpt05010521. " + e.Message);
            }
        }

    }
}
