/*
 * Builds three drill-down reports, each as a static method on the partial DrillDownReports class,
 * from daily payroll, equipment and change-order tables. Every method follows the same path. It
 * opens a connection, walks a copy of GlobalValues.RptHdr to total RptRcd, and pulls key numbers
 * out of the filter text in GlobalValues.RepWhr by marker position. It then queries rows and sends
 * each formatted Txt array through ReportUtilities.Rpt_Usg_Str, GetBottomDetailRows and
 * CodedReportMiracleWorker before closing with Rpt_End_Rpt. Every call overwrites the shared
 * static mDrillDownController and passes RptHdr by reference. Each row loop polls
 * PrintingStopLight and can return early, which skips Rpt_End_Rpt.
 */
using System;
using NorveTor.SQL;
using System.Collections.Generic;

using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.Foundation;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        ////Rpt70000005 - Job Cost Change Orders

        public static void Rpt70000005(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // The using block disposes the connection on every exit path, including the early
            // returns when printing is stopped and the return from the catch block.
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Any exception inside this block ends the report without reaching Rpt_End_Rpt.
                try
                {
                    // Slots 1 to 3 hold the contract, change and total text; slot 0 is never
                    // filled, which matches the 1-based indexing used in every report here.
                    string[] Txt = new string[4];
                    // RptTxt starts as a copy of the header and collects every line that
                    // Rpt_Usg_Str adds through its ref argument.
                    string RptTxt = string.Empty;
                    string BtmTxt = string.Empty;
                    // PrnLns counts printed lines across calls, because GetBottomDetailRows and
                    // CodedReportMiracleWorker both take it by ref.
                    int PrnLns = 0;

                    //// Report Variables;
                    decimal JobNum = 0;
                    int JobPos = 0;
                    // APPAMT holds one row's approved amount, and CNTVAL is the running sum of all
                    // of them.
                    decimal APPAMT = 0;
                    int ACTPER_Pos = 0;
                    decimal AMOUNT = 0;
                    decimal CNTVAL = 0;
                    // Only one column is selected, yet it is read from index 1 of the converted
                    // row, so row fields are treated as 1-based.
                    string RptCols = "prmchg.appamt";
                    string RptSql = string.Empty;
                    string TmpWhr = string.Empty;
                    int RptRcd = 0;
                    string RptRpt = string.Empty;
                    string ACTPER_YEAR = string.Empty;

                    ////Setup DrillDown
                    mDrillDownController = drillDownController;
                    ////Setup Report Pre-Processor Variables
                    RptTxt = GlobalValues.RptHdr;
                    // The loop works on a copy so that RptHdr itself is left intact for the
                    // Rpt_Usg_Str calls below.
                    TmpWhr = GlobalValues.RptHdr;
                    while (TmpWhr.Length > 0)
                    {
                        // Each pass takes text off the front of TmpWhr through the ref argument
                        // and adds its numeric value to RptRcd. The loop only ends because
                        // Str_Nxt_Str shortens the copy until it is empty.
                        RptRcd = (int)(RptRcd + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpWhr, "\t")));
                        // RptRpt is overwritten on each pass, so only the value from the last
                        // header line survives.
                        RptRpt = MBString.Str_Nxt_Str(2, ref TmpWhr, GlobalValues.CrtLnf);
                    }

                    // The +1 and then +14 together land just past the 15-character marker. If the
                    // marker is found at index 10, JobPos is 11 and Substring(25) starts at the
                    // first character after "=". If the marker is absent, IndexOf gives -1, JobPos
                    // is 0 and parsing starts at position 14 of the filter.
                    JobPos = GlobalValues.RepWhr.IndexOf("acrinv.jobnum =") + 1;
                    // Str_Num_Val turns the text that follows the marker into the job number used
                    // in both the query and the drill-down filters.
                    JobNum = MBString.Str_Num_Val((GlobalValues.RepWhr).Substring(JobPos + 14));
                    ACTPER_YEAR = string.Empty;
                    // The test is made on lowercased text, while the IndexOf below it matches case
                    // exactly.
                    if (GlobalValues.RepWhr.ToLower().Contains("acrinv.actper <="))
                    {
                        // The marker is 16 characters long, so ACTPER_Pos + 15 equals the found
                        // index + 16, which is the first character after "<=".
                        ACTPER_Pos = GlobalValues.RepWhr.IndexOf("acrinv.actper <=") + 1;

                        ACTPER_YEAR = GlobalValues.RepWhr.Substring(ACTPER_Pos + 15);
                        // The raw text after the marker is rewritten into a criterion on
                        // prmchg.actper with the "<=" operator. When this step yields an empty
                        // string, no period limit is applied.
                        ACTPER_YEAR = ReportUtilities.GetPeriodYearCriteria("prmchg.actper", " <= ", ACTPER_YEAR);
                    }
                    
                    //// Select source data
                    RptSql = "Select " + RptCols + " From prmchg Where prmchg.jobnum = " + JobNum.ToString() + " And prmchg.status = 1";
                    // The period clause is added only when a period limit was found in the filter.
                    if (!string.IsNullOrEmpty(ACTPER_YEAR))
                    {
                        RptSql = RptSql + " And " + ACTPER_YEAR;
                    }

                    string[] sRowData = new string[2];

                    // All matching rows are read at once, and each row is turned into an array
                    // while the loop runs.
                    RowData rowData = db.ReadData(RptSql);
                    List<string> dataRowList = rowData.GetFieldData();
                    foreach (string recordRow in dataRowList)
                    {
                        sRowData = MBString.ConvertToStringArray(recordRow);

                        // DoEvents lets the UI handle a stop request between rows. A red light
                        // returns at once, so nothing is printed and Rpt_End_Rpt is not called.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        
                        ////Set each record processing variables of record source
                        APPAMT = MBString.Str_Num_Val(sRowData[1]);
                        // If no rows match, CNTVAL stays 0 and the change line prints zero.
                        CNTVAL += APPAMT;

                    }

                    // The contract amount comes from the cntrct field of the actrec row whose
                    // recnum equals the job number.
                    AMOUNT = MBString.Str_Num_Val(MiddleMan.GetField(db, "actrec", "cntrct",
                            JobNum.ToString(), "recnum"));
                    Txt[1] = MBString.Str_Fmt_Num(AMOUNT);
                    Txt[2] = MBString.Str_Fmt_Num(CNTVAL);
                    // With a contract of 10000 and changes summing to 2500, the total line shows
                    // 12500.
                    Txt[3] = MBString.Str_Fmt_Num(AMOUNT + CNTVAL);
                    // The three field codes line up in order with Txt[1] to Txt[3]. RptTxt, RptRcd
                    // and RptHdr are all updated by reference.
                    ReportUtilities.Rpt_Usg_Str(db, "actrec*cntrct,actrec*change,actrec*total_", RptLns[1], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                    // The layout line plus a line break is compared against the text built so far
                    // to get the rows to which drill-down targets attach.
                    BtmTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptTxt, ref PrnLns);
                    // The contract figure drills down to the actrec row keyed by recnum = JobNum.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], BtmTxt, mDrillDownController, ref PrnLns, "actrec.recnum", "actrec*cntrct", "", "", true, JobNum.ToString());
                    // This rebuilds the same filter used for the sum, without the Select, so
                    // drilling into the change figure lists exactly the rows that made up CNTVAL.
                    TmpWhr = "prmchg.jobnum = " + JobNum.ToString() + " And prmchg.status = 1";
                    if (!string.IsNullOrEmpty(ACTPER_YEAR))
                    {
                        TmpWhr = TmpWhr + " And " + ACTPER_YEAR;
                    }
                    // This call is passed no key field but is given a report file and the filter,
                    // unlike the contract link above.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], BtmTxt, mDrillDownController, ref PrnLns, "", "actrec*change", "06040421.RPF", TmpWhr, true);

                    // The accumulated report text is completed here; this is reached only when
                    // every row was processed without a stop or an exception.
                    ReportUtilities.Rpt_End_Rpt(db, ref RptTxt);
                }
                catch (Exception eRpt70000005)
                {
                    // The message is captured and the method returns, so a failure leaves the
                    // report unfinished and raises nothing to the caller.
                    string errorMessage = eRpt70000005.Message;
                    return;
                }
            }
        }

        //// "Rpt70000019":"Equipment Employee Time Card",

        public static void Rpt70000019(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // This method has no try/catch, so exceptions pass to the caller once the using block
            // has disposed the connection.
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Detail lines use slots 1 to 5: the unit label, then operating, standby and idle
                // hours, then cost. Subtotal lines use slot 1 for the label.
                string[] Txt = new string[6];
                string RptTxt = string.Empty;
                string BtmTxt = string.Empty;
                int PrnLns = 0;

                // Report Variables;
                decimal JobNum = 0;
                int JobPos = default(int);
                decimal EqpNum = 0;
                int EqpPos = default(int);
                string RptCols = string.Empty;
                string RptSql = string.Empty;
                string TmpWhr = string.Empty;
                int RptRcd = 0;
                string RptRpt = string.Empty;
                int DatCnt = 0;
                // Three levels of totals share one layout, where index 1 to 3 are hours and index
                // 4 is cost. EmpPayRte covers one employee within a date, DatPayRte covers one
                // date and EqpPayRte covers the whole report.
                decimal[] DatPayRte = new decimal[5];
                decimal[] EmpPayRte = new decimal[5];
                decimal[] EqpPayRte = new decimal[5];
                string VarPayRte = string.Empty;
                // Slots 1 to 3 receive the operating, standby and idle rates read from the
                // equipment row.
                decimal[] VarCalPayRte = new decimal[4];
                int Units = default(int);

                ////Setup DrillDown
                mDrillDownController = drillDownController;
                ////Setup Report Pre-Processor Variables
                RptTxt = GlobalValues.RptHdr;
                // Same header pass as above: RptRcd gathers the numeric value from each header
                // line while the copy is consumed.
                TmpWhr = GlobalValues.RptHdr;
                while (TmpWhr.Length > 0)
                {
                    RptRcd = (int)(RptRcd + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpWhr, "\t")));
                    RptRpt = MBString.Str_Nxt_Str(2, ref TmpWhr, GlobalValues.CrtLnf);
                }

                // "dlypyr.jobnum =" is also 15 characters, so the same +1 and +14 offsets land
                // just after "=".
                JobPos = GlobalValues.RepWhr.IndexOf("dlypyr.jobnum =") + 1;
                JobNum = MBString.Str_Num_Val((GlobalValues.RepWhr).Substring(JobPos + 14));

                // The equipment marker is 15 characters as well. If it is absent, parsing starts
                // at position 14 of the filter.
                EqpPos = GlobalValues.RepWhr.IndexOf("dlypyr.opreqp =") + 1;
                EqpNum = MBString.Str_Num_Val((GlobalValues.RepWhr).Substring(EqpPos + 14));

                //// Pull Equipment Rates
                VarPayRte = MiddleMan.GetField(db, "eqpmnt", "oprcst,stbcst,idlcst",
                    EqpNum.ToString(), "recnum");
                // The three rate fields come back tab-separated in the order they were requested,
                // and each call takes the next one off VarPayRte.
                VarCalPayRte[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref VarPayRte, "\t"));
                VarCalPayRte[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref VarPayRte, "\t"));
                VarCalPayRte[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref VarPayRte, "\t"));

                //// Select source data for dlypyrs
                RptCols = "dlypyr.paydte,dlypyr.eqpunt,dlypyr.oprhrs,dlypyr.stdhrs,dlypyr.idlhrs,dlypyr.empnum";
                // The sort by date and then employee is what the nested loops depend on. Each loop
                // runs while its key stays the same, so unsorted rows would split one group into
                // several.
                RptSql = "Select " + RptCols + " From dlypyr Where dlypyr.jobnum = " + JobNum.ToString() +
                    " And dlypyr.opreqp = " + EqpNum.ToString() +
                    " Order By dlypyr.paydte, dlypyr.empnum";

                // Columns map to indexes 1 to 6 in the order of RptCols: date, unit, operating,
                // standby and idle hours, then employee.
                string[] sDataRow = new string[7];

                RowData rowData = db.ReadData(RptSql);
                List<string> dataRowList = rowData.GetFieldData();
                // With no rows, the code skips to the grand total, which then prints all zeros.
                if (dataRowList.Count > 0)
                {
                    int counter = 0;
                    // The counter advances only inside the innermost loop, so each pass of this
                    // loop starts on the first row of a new date.
                    while (counter < dataRowList.Count)
                    {
                        sDataRow = MBString.ConvertToStringArray(dataRowList[counter]);

                        // A stop request returns here, skipping every remaining total and
                        // Rpt_End_Rpt.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        ////Print a date break                      
                        Txt[1] = sDataRow[1];
                        ReportUtilities.Rpt_Usg_Str(db, "dlypay*paydte", RptLns[1], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                        BtmTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptTxt, ref PrnLns);
                        // The date header drills down on dlypyr.paydte using the row's date text.
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], BtmTxt, mDrillDownController, ref PrnLns, "dlypyr.paydte", "dlypay*paydte", "", "", false, sDataRow[1]);
                        // The date is held as a number, so the loop compares dates by value rather
                        // than as text.
                        DatCnt = MBDate.Date2Num(sDataRow[1]);
                        // The date totals restart for each date group.
                        DatPayRte = new decimal[5];
                        ////Date break was printed
                        while (counter < dataRowList.Count && DatCnt == MBDate.Date2Num(sDataRow[1]))
                        {
                            //// Employee Section
                            //// Print an Employee number break
                            decimal rowValue = MBString.Str_Num_Val(sDataRow[6]);
                            // The employee totals restart for each employee within the date.
                            EmpPayRte = new decimal[5];
                            // VarPayRte is reused to hold the tab-separated name fields of the
                            // employee row matched by recnum.
                            VarPayRte = MiddleMan.GetField(db, "employ", "fstnme,midini,lstnme", rowValue.ToString(), "recnum");
                            string fstnme = MBString.Str_Nxt_Str(1, ref VarPayRte, "\t");
                            string midini = MBString.Str_Nxt_Str(1, ref VarPayRte, "\t");
                            string lstnme = MBString.Str_Nxt_Str(1, ref VarPayRte, "\t");
                            // A blank middle initial is dropped to avoid a double space, so "Ann",
                            // "" and "Lee" gives "Ann Lee".
                            if (midini == "")
                            {
                                VarPayRte = fstnme + " " + lstnme;
                            }
                            else
                            {
                                VarPayRte = fstnme + " " + midini + " " + lstnme;
                            }

                            Txt[1] = VarPayRte;
                            ReportUtilities.Rpt_Usg_Str(db, "dlypay*empnum", RptLns[2], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                            BtmTxt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptTxt, ref PrnLns);
                            // The name line drills down to employ.recnum using the raw employee
                            // field.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], BtmTxt, mDrillDownController, ref PrnLns, "employ.recnum", "dlypay*empnum", "", "", false, sDataRow[6]);
                            ////Printed an Employee Section
                            while (counter < dataRowList.Count && DatCnt == MBDate.Date2Num(sDataRow[1]) && rowValue == MBString.Str_Num_Val(sDataRow[6]))
                            {
                                ////Print Variable Pay Rates
                                Txt = new string[6];
                                // Txt was just reset, so a unit code outside 0 to 5 leaves Txt[1]
                                // empty on the printed line.
                                Units = (int)MBString.Str_Num_Val(sDataRow[2]);
                                switch (Units)
                                {
                                    case 0:
                                        Txt[1] = "0 - None";
                                        break;
                                    case 1:
                                        Txt[1] = "1 - Hours";
                                        break;
                                    case 2:
                                        Txt[1] = "2 - Days";
                                        break;
                                    case 3:
                                        Txt[1] = "3 - Weeks";
                                        break;
                                    case 4:
                                        Txt[1] = "4 - Months";
                                        break;
                                    case 5:
                                        Txt[1] = "5 - Miles";
                                        break;
                                }
                                // Each hour figure is formatted first and then parsed back, so the
                                // totals add up the printed values rather than the raw fields.
                                Txt[2] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]));
                                EmpPayRte[1] = EmpPayRte[1] + MBString.Str_Num_Val(Txt[2]);
                                Txt[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[4]));
                                EmpPayRte[2] = EmpPayRte[2] + MBString.Str_Num_Val(Txt[3]);
                                Txt[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[5]));
                                EmpPayRte[3] = EmpPayRte[3] + MBString.Str_Num_Val(Txt[4]);
                                // Cost is each hour type times its equipment rate. For example, 8
                                // operating hours at 50, 2 standby at 20 and 1 idle at 10 gives
                                // 400 + 40 + 10 = 450.
                                Txt[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]) * VarCalPayRte[1] + MBString.Str_Num_Val(sDataRow[4]) * VarCalPayRte[2] + MBString.Str_Num_Val(sDataRow[5]) * VarCalPayRte[3]);
                                EmpPayRte[4] = EmpPayRte[4] + MBString.Str_Num_Val(Txt[5]);

                                // The five codes line up in order with Txt[1] to Txt[5], with the
                                // standby code placed over the stdhrs column value.
                                ReportUtilities.Rpt_Usg_Str(db, "dlypay*eqpunt,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[3], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                                BtmTxt = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RptTxt, ref PrnLns);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[3], BtmTxt, mDrillDownController, ref PrnLns, "dlypyr.paydte", "dlypay*eqpcst", "", "", false, sDataRow[1]);
                                ////Read and process to the next record of the sorted record source until either EOF or the next record has a different EmployeeNumber
                                counter++;
                                // After the last row, sDataRow keeps the old row, but every loop
                                // test checks the counter first, so the stale row never decides a
                                // group.
                                if (counter < dataRowList.Count)
                                {
                                    sDataRow = MBString.ConvertToStringArray(dataRowList[counter]);
                                }
                            }

                            //// Print New Variable Sub Totals
                            Txt = new string[6];
                            Txt[1] = "Employee Subtotal";
                            // Employee totals are added into the date totals before printing. Each
                            // total shifts one slot right because Txt[1] holds the label.
                            for (int N = 1; N <= 4; N++)
                            {
                                DatPayRte[N] = DatPayRte[N] + EmpPayRte[N];
                                Txt[N + 1] = MBString.Str_Fmt_Num(EmpPayRte[N]);
                            }
                            ////Print a blank line
                            ReportUtilities.Rpt_Usg_Str(db, "", RptLns[4], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                            // The label code comes first, so EmpPayRte[4], the cost, lands in
                            // Txt[5] under the cost code.
                            ReportUtilities.Rpt_Usg_Str(db, "dlypay*lblttl,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[5], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                        }

                        // Txt is passed only to satisfy the signature; no field codes are given
                        // for this separator line.
                        ReportUtilities.Rpt_Usg_Str(db, "", RptLns[4], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                        Txt = new string[6];
                        Txt[1] = "Date Subtotal";
                        // Date totals are added into the report totals in the same index layout.
                        for (int N = 1; N <= 4; N++)
                        {
                            //// Print New Variable Control Break Sub Totals
                            EqpPayRte[N] = EqpPayRte[N] + DatPayRte[N];
                            Txt[N + 1] = MBString.Str_Fmt_Num(DatPayRte[N]);
                        }
                        ReportUtilities.Rpt_Usg_Str(db, "dlypay*lblttl,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[5], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);

                        // A separate layout line closes each date group.
                        ReportUtilities.Rpt_Usg_Str(db, "", RptLns[6], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                    }
                }

                //// Print Grand Total  
                ReportUtilities.Rpt_Usg_Str(db, "", RptLns[4], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                // The grand total is printed even when no rows were found, and every figure is
                // then zero.
                Txt = new string[6];
                Txt[1] = "Grand Total";
                for (int N = 1; N <= 4; N++)
                {
                    Txt[N + 1] = MBString.Str_Fmt_Num(EqpPayRte[N]);
                }
                ReportUtilities.Rpt_Usg_Str(db, "dlypay*lblttl,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[5], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);

                // Rpt_End_Rpt is reached only when the loops ran to completion without a stop.
                ReportUtilities.Rpt_End_Rpt(db, ref RptTxt);

            }
        }

        // "Rpt70000018":"Equipment Daily Payroll Audit Trail",

        public static void Rpt70000018(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Like the equipment report, this method lets exceptions reach the caller.
            using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Detail lines use slots 1 to 10, one per printed column. Subtotal lines shift
                // these to 2 to 11 and put the label in slot 1.
                string[] Txt = new string[12];
                string RptTxt = string.Empty;
                string BtmTxt = string.Empty;
                int PrnLns = 0;

                // Report Variables;
                decimal JobNum = 0;
                int JobPos = default(int);
                decimal EmpNum = 0;
                int EmpPos = default(int);
                string RptCols = string.Empty;
                string RptSql = string.Empty;
                string TmpWhr = string.Empty;
                int RptRcd = 0;
                string RptRpt = string.Empty;
                int DatCnt = 0;
                int PayTyp = 0;
                // Index 1 to 10 follow the Txt detail slots. PayEmpTot totals one date, and
                // DatPayTot totals all dates for the grand total.
                decimal[] PayEmpTot = new decimal[11];
                decimal[] DatPayTot = new decimal[11];

                ////Setup DrillDown
                mDrillDownController = drillDownController;
                ////Setup Report Pre-Processor Variables
                RptTxt = GlobalValues.RptHdr;
                TmpWhr = GlobalValues.RptHdr;
                while (TmpWhr.Length > 0)
                {
                    RptRcd = (int)(RptRcd + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpWhr, "\t")));
                    RptRpt = MBString.Str_Nxt_Str(2, ref TmpWhr, GlobalValues.CrtLnf);
                }

                JobPos = GlobalValues.RepWhr.IndexOf("dlypyr.jobnum =") + 1;
                JobNum = MBString.Str_Num_Val((GlobalValues.RepWhr).Substring(JobPos + 14));
                // The employee marker is 15 characters, so the same offsets apply.
                EmpPos = GlobalValues.RepWhr.IndexOf("dlypyr.empnum =") + 1;
                EmpNum = MBString.Str_Num_Val((GlobalValues.RepWhr).Substring(EmpPos + 14));
                
                //// Select source data
                RptCols = "dlypyr.paydte,paytyp.systyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pieces,dlypyr.pcerte";
                // The join adds the pay type's systyp to each payroll row. Ordering by date is
                // what lets the inner loop group rows by pay date.
                RptSql = "Select " + RptCols + 
                    " From dlypyr,paytyp," +
                    "dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum " +
                    "Where dlypyr.jobnum = " + JobNum.ToString() + 
                    " And dlypyr.empnum = " + EmpNum.ToString() +
                    " Order By dlypyr.paydte";

                // Columns map to indexes 1 to 6: date, type, hours, rate, pieces and piece rate.
                string[] sDataRow = new string[7];

                RowData rowData = db.ReadData(RptSql);
                List<string> dataRowList = rowData.GetFieldData();
                if (dataRowList.Count > 0)
                {
                    int counter = 0;
                    while (counter < dataRowList.Count)
                    {
                        sDataRow = MBString.ConvertToStringArray(dataRowList[counter]);

                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        ////Print a date break
                        Txt[1] = sDataRow[1];
                        ReportUtilities.Rpt_Usg_Str(db, "dlypay*paydte", RptLns[1], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                        BtmTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptTxt, ref PrnLns);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], BtmTxt, mDrillDownController, ref PrnLns, "dlypyr.paydte", "dlypay*paydte", "", "", false, sDataRow[1]);
                        DatCnt = MBDate.Date2Num(sDataRow[1]);
                        // The per-date totals restart at each date break.
                        PayEmpTot = new decimal[11];
                        ////Date break was printed
                        while (counter < dataRowList.Count && DatCnt == MBDate.Date2Num(sDataRow[1]))
                        {
                            ////Print a PayTyp break
                            Txt = new string[12];
                            // A systyp outside 1 to 9 matches no case and prints a line with no
                            // values.
                            PayTyp = (int)MBString.Str_Num_Val(sDataRow[2]);
                            // Each case writes its amount to the same slot in both Txt and
                            // PayEmpTot, so the subtotal columns line up with the detail columns.
                            switch (PayTyp)
                            {
                                case 1: //// "Regular Hours":
                                    // For example, 8 hours at a rate of 25 puts 8 in Txt[1] and
                                    // 200 in Txt[4].
                                    Txt[1] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]));
                                    PayEmpTot[1] = PayEmpTot[1] + MBString.Str_Num_Val(sDataRow[3]);
                                    Txt[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]) * MBString.Str_Num_Val(sDataRow[4]));
                                    break;

                                case 2: //// "Overtime Hours":
                                    Txt[2] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]));
                                    PayEmpTot[2] = PayEmpTot[2] + MBString.Str_Num_Val(sDataRow[3]);
                                    Txt[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]) * MBString.Str_Num_Val(sDataRow[4]));
                                    break;

                                case 3: //// "Premium Hours":
                                    Txt[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]));
                                    PayEmpTot[3] = PayEmpTot[3] + MBString.Str_Num_Val(sDataRow[3]);
                                    Txt[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]) * MBString.Str_Num_Val(sDataRow[4]));
                                    break;

                                case 4: //// "Vacation Hours":
                                    // Types 4 to 6 put their hours in slots 8, 7 and 6, and their
                                    // pay goes to Txt[10] instead of Txt[4].
                                    Txt[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]));
                                    PayEmpTot[8] = PayEmpTot[8] + MBString.Str_Num_Val(sDataRow[3]);
                                    Txt[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]) * MBString.Str_Num_Val(sDataRow[4]));
                                    break;

                                case 5: //// "Holiday Hours":
                                    Txt[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]));
                                    PayEmpTot[7] = PayEmpTot[7] + MBString.Str_Num_Val(sDataRow[3]);
                                    Txt[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]) * MBString.Str_Num_Val(sDataRow[4]));
                                    break;

                                case 6: //// "Sick Hours":
                                    Txt[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]));
                                    PayEmpTot[6] = PayEmpTot[6] + MBString.Str_Num_Val(sDataRow[3]);
                                    Txt[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[3]) * MBString.Str_Num_Val(sDataRow[4]));
                                    break;

                                case 7: //// "Production":
                                    // Production uses pieces times piece rate instead of hours
                                    // times rate; for example, 100 pieces at 0.5 puts 50 in
                                    // Txt[10].
                                    Txt[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[5]));
                                    PayEmpTot[5] = PayEmpTot[5] + MBString.Str_Num_Val(sDataRow[5]);
                                    Txt[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[5]) * MBString.Str_Num_Val(sDataRow[6]));
                                    break;

                                case 8:
                                case 9: //// "Miscellaneous" or "Holiday in Lieu of Pay":
                                    // Types 8 and 9 take the payrte column as a flat amount and
                                    // put it in both slot 9 and the pay slot 10.
                                    Txt[9] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[4]));
                                    PayEmpTot[9] = PayEmpTot[9] + MBString.Str_Num_Val(sDataRow[4]);
                                    Txt[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(sDataRow[4]));
                                    break;
                            }
                            // Both pay columns are totalled once, after the switch, from whichever
                            // slot the case filled; the figures are re-parsed from the formatted
                            // text.
                            PayEmpTot[4] = PayEmpTot[4] + MBString.Str_Num_Val(Txt[4]);
                            PayEmpTot[10] = PayEmpTot[10] + MBString.Str_Num_Val(Txt[10]);
                            ReportUtilities.Rpt_Usg_Str(db, "dlypay*reghrs,dlypay*ovthrs,dlypay*prmhrs,dlypay*ttlwge,dlypay*pieces,dlypay*holhrs,dlypay*vachrs,dlypay*sichrs,dlypay*mscpay,dlypay*othwge", RptLns[2], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                            BtmTxt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptTxt, ref PrnLns);
                            // The detail line drills down on the row's date for both pay columns.
                            ReportUtilities.CodedReportMiracleWorker(RptLns[2], BtmTxt, mDrillDownController, ref PrnLns, "dlypyr.paydte", "dlypay*ttlwge,dlypay*othwge", "", "", false, sDataRow[1]);
                            ////Read and process to the next record of the sorted record source until either EOF or the next record has a different pay date
                            counter++;
                            // As in the equipment report, the stale last row is never tested
                            // because the counter is checked first.
                            if (counter < dataRowList.Count)
                            {
                                sDataRow = MBString.ConvertToStringArray(dataRowList[counter]);
                            }
                        }

                        //// Print a PayTyp Subtotal
                        ReportUtilities.Rpt_Usg_Str(db, "", RptLns[3], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                        // Txt is rebuilt so that no detail values carry into the subtotal line.
                        Txt = new string[12];
                        Txt[1] = "Subtotal";
                        for (int N = 1; N <= 10; N++)
                        {
                            DatPayTot[N] = DatPayTot[N] + PayEmpTot[N];
                            // The label takes Txt[1], so PayEmpTot[4] prints in Txt[5] under
                            // ttlwge, after the lblttl code.
                            Txt[N + 1] = MBString.Str_Fmt_Num(PayEmpTot[N]);
                        }
                        ReportUtilities.Rpt_Usg_Str(db, "dlypay*lblttl,dlypay*reghrs,dlypay*ovthrs,dlypay*prmhrs,dlypay*ttlwge,dlypay*pieces,dlypay*holhrs,dlypay*vachrs,dlypay*sichrs,dlypay*mscpay,dlypay*othwge", RptLns[4], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                        // A separate layout line closes each date group.
                        ReportUtilities.Rpt_Usg_Str(db, "", RptLns[5], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                    }
                }

                //// Print Grand Total
                ReportUtilities.Rpt_Usg_Str(db, "", RptLns[3], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                // Grand totals are taken from DatPayTot, which collects each date subtotal when
                // that subtotal prints.
                Txt = new string[12];
                Txt[1] = "Grand Total";
                for (int N = 1; N <= 10; N++)
                {

                    Txt[N + 1] = MBString.Str_Fmt_Num(DatPayTot[N]);
                }
                ReportUtilities.Rpt_Usg_Str(db, "dlypay*lblttl,dlypay*reghrs,dlypay*ovthrs,dlypay*prmhrs,dlypay*ttlwge,dlypay*pieces,dlypay*holhrs,dlypay*vachrs,dlypay*sichrs,dlypay*mscpay,dlypay*othwge", RptLns[4], Txt, ref RptTxt, ref RptRcd, ref GlobalValues.RptHdr);
                // A stop request earlier returns before this call, leaving the report unfinished.
                ReportUtilities.Rpt_End_Rpt(db, ref RptTxt);
            }

        }
    }
}
