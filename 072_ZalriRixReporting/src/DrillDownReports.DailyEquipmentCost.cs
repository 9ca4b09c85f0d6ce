/*
 * Builds three drill-down reports from the dlypyr, prplin, prmchg and pmcgln tables. Each one
 * reads its filter values out of GlobalValues.RepWhr, runs a query through CBFunctions and writes
 * rows into the report with ReportUtilities. Rpt70000019 and Rpt70000018 walk date-ordered dlypyr
 * rows with nested control-break loops, printing a heading per date, detail rows, subtotals and a
 * grand total. Rpt70000006 sums two queries into a single summary row whose columns link to
 * further reports. All three store the controller in the shared mDrillDownController first, poll
 * PrintingStopLight between records so the run can be stopped, and finish with Rpt_End_Rpt unless
 * stopped.
 */
using System;
using System.Windows.Forms;

using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Lists one equipment's dlypyr rows on one job, grouped by pay date and then by employee,
        /// with each row priced from the equipment record's three rates. RptLns holds the template
        /// lines at indexes 1 to 6; index 0 is not read.
        /// </summary>
        public static void Rpt70000019(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Lns carries the column values for the current template line, indexed from 1; index 0
            // is never filled.
            string[] Lns = new string[6];
            string LnNames = "";
            int LnNmsBeg = 0;
            int DetPos = 0;
            int ActPos = 0;
            decimal ActRec = 0;
            int EqpPos = 0;
            decimal EqpRec = 0;
            string DetVars = "";
            string FldLst = "";
            int LoadCnt = 0;
            int ErrMsg = 0;
            int SqlRet = 0;
            int ThsDat = 0;
            int LstOpr = 0;
            string RtnStr = "";
            int flgNew = 0;
            decimal ThsEmp = 0;
            // The totals arrays use indexes 1 to 4 for the oprhrs, stdhrs and idlhrs sums and the
            // cost. EmpTtl is reset per employee, DatTtl per date, and GndTtl runs across the
            // whole report.
            decimal[] EmpTtl = new decimal[5];
            decimal[] DatTtl = new decimal[5];
            decimal[] GndTtl = new decimal[5];
            string EqpStr = "";
            decimal[] EqpCst = new decimal[4];
            string tmpStr1 = "";
            string tmpStr2 = "";
            string tmpStr3 = "";

            // Set before any row is written because every CodedReportMiracleWorker call below
            // passes mDrillDownController.
            mDrillDownController = drillDownController;

            LnNames = GlobalValues.RptHdr;
            tmpStr1 = GlobalValues.RptHdr;
            // Adds the third tab-separated field of each header line to LnNmsBeg. The ref calls
            // consume tmpStr1 line by line, so the loop ends once the header text is used up.
            while (tmpStr1.Length > 0)
            {
                LnNmsBeg = (int)(LnNmsBeg + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpStr1, "\t")));
                MBString.Str_Nxt_Str(2, ref tmpStr1, GlobalValues.CrtLnf);
            }

            // IndexOf plus 1, then Substring(ActPos + 14), starts reading just past the
            // 15-character marker. For "dlypyr.jobnum = 42 And ..." the marker is at 0, so ActPos
            // is 1 and reading starts at " 42 And ...", from which Str_Num_Val takes the number.
            ActPos = GlobalValues.RepWhr.IndexOf("dlypyr.jobnum =") + 1;
            ActRec = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ActPos + 14));

            // The same marker arithmetic reads the opreqp value, which is used both to look up the
            // equipment record and to filter the query.
            EqpPos = GlobalValues.RepWhr.IndexOf("dlypyr.opreqp =") + 1;
            EqpRec = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(EqpPos + 14));

            // Fetches oprcst, stbcst and idlcst of the equipment record as one tab-separated
            // string. Str_Nxt_Str pulls them off in that order into EqpCst[1] to EqpCst[3].
            tmpStr1 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "oprcst,stbcst,idlcst", EqpRec.ToString(),
                   "recnum");
            EqpCst[1] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpStr1, "\t"));
            EqpCst[2] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpStr1, "\t"));
            EqpCst[3] = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpStr1, "\t"));

            // The query fills FldVal 1-based in this order, so FldVal[1] is paydte, FldVal[3] to
            // FldVal[5] are the three hour fields and FldVal[6] is empnum.
            FldLst = "dlypyr.paydte,dlypyr.eqpunt,dlypyr.oprhrs,dlypyr.stdhrs,dlypyr.idlhrs,dlypyr.empnum";

            // The nested loops rely on ordering by paydte and then empnum. Each loop stops at the
            // first row whose date or employee differs, so unsorted rows would split one date or
            // employee into several groups.
            DetVars = @"Select " + FldLst + " From dlypyr Where dlypyr.jobnum = " + ActRec +
                " And dlypyr.opreqp = " + EqpRec + " Order By dlypyr.paydte, dlypyr.empnum";

            string[] FldVal = new string[7];
            string[] QryVls = new string[2];
            int[] QryLen = new int[2];
            SqlRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), DetVars, FldVal, 
                ref FldLst, ref LoadCnt, ref QryLen, ref QryVls, ref ErrMsg);
            // The outer loop runs once per pay date. SqlRet becomes 0 when the query has no more
            // rows, and every inner loop also checks it.
            while (SqlRet != 0)
            {
                // DoEvents lets the UI process input during the run so the stop light can turn
                // red. On red the query is closed before returning, and no subtotal or grand total
                // is printed.
                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);
                    return;
                }
                Lns[1] = FldVal[1];
                ReportUtilities.Rpt_Usg_Str("dlypay*paydte", RptLns[1], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                RtnStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, LnNames, ref DetPos);
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtnStr, mDrillDownController, ref DetPos, "dlypyr.paydte", "dlypay*paydte", "", "", false, FldVal[1]);

                // The date is compared as a Date2Num number so both inner loops can detect the
                // break to a new date.
                ThsDat = (int)DateUtilities.MBDate.Date2Num(FldVal[1]);
                // A new array per date so the date subtotal starts from zero.
                DatTtl = new decimal[5];
                while ((SqlRet != 0) && (ThsDat == (int)DateUtilities.MBDate.Date2Num(FldVal[1])))
                {
                    // Remembers the current employee so the detail loop can stop when empnum
                    // changes.
                    ThsEmp = MBString.Str_Num_Val(FldVal[6]);
                    EmpTtl = new decimal[5];

                    // Looks up the employee's fstnme, midini and lstnme by recnum. EqpStr is
                    // reused here to hold the name.
                    EqpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", ThsEmp.ToString(),
                   "recnum");
                    tmpStr1 = MBString.Str_Nxt_Str(1, ref EqpStr, "\t");
                    tmpStr2 = MBString.Str_Nxt_Str(1, ref EqpStr, "\t");
                    tmpStr3 = MBString.Str_Nxt_Str(1, ref EqpStr, "\t");

                    // Leaves out midini when it is empty, so the name has no double space.
                    if (tmpStr2 == "")
                    {
                        EqpStr = tmpStr1 + " " + tmpStr3;
                    }
                    else
                    {
                        EqpStr = tmpStr1 + " " + tmpStr2 + " " + tmpStr3;
                    }
                    Lns[1] = EqpStr;
                    ReportUtilities.Rpt_Usg_Str("dlypay*empnum", RptLns[2], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                    RtnStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, LnNames, ref DetPos);
                    // The employee heading links through employ.recnum using the raw empnum in
                    // FldVal[6].
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], RtnStr, mDrillDownController, ref DetPos, "employ.recnum", "dlypay*empnum", "", "", false, FldVal[6]);

                    // Detail loop, one row per record while the date and employee stay the same.
                    // Dbs_Nxt_Qry at its end refills FldVal, which all three conditions then test.
                    while ((SqlRet != 0) && (ThsEmp == MBString.Str_Num_Val(FldVal[6])) &&
                        (ThsDat == (int)DateUtilities.MBDate.Date2Num(FldVal[1])))
                    {
                        // A fresh array so values from the previous row or subtotal never carry
                        // into this one.
                        Lns = new string[6];

                        LstOpr = (int)MBString.Str_Num_Val(FldVal[2]);
                        // eqpunt codes 0 to 5 become labels. Any other value leaves Lns[1] null,
                        // because the array was just reallocated.
                        switch (LstOpr)
                        {
                            case 0:
                                Lns[1] = "0 - None";
                                break;
                            case 1:
                                Lns[1] = "1 - Hours";
                                break;
                            case 2:
                                Lns[1] = "2 - Days";
                                break;
                            case 3:
                                Lns[1] = "3 - Weeks";
                                break;
                            case 4:
                                Lns[1] = "4 - Months";
                                break;
                            case 5:
                                Lns[1] = "5 - Miles";
                                break;
                        }
                        Lns[2] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]));
                        // The totals add the formatted text as reparsed by Str_Num_Val, so they
                        // sum the same figures shown on the detail rows.
                        EmpTtl[1] = EmpTtl[1] + MBString.Str_Num_Val(Lns[2]);

                        Lns[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[4]));
                        EmpTtl[2] = EmpTtl[2] + MBString.Str_Num_Val(Lns[3]);

                        Lns[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[5]));
                        EmpTtl[3] = EmpTtl[3] + MBString.Str_Num_Val(Lns[4]);

                        // Cost is oprhrs × oprcst + stdhrs × stbcst + idlhrs × idlcst. For 8, 2
                        // and 0 hours at rates 50, 10 and 5 this is 400 + 20 + 0 = 420.
                        Lns[5] = MBString.Str_Fmt_Num(((MBString.Str_Num_Val(FldVal[3]) * EqpCst[1]) +
                            (MBString.Str_Num_Val(FldVal[4]) * EqpCst[2]) +
                            (MBString.Str_Num_Val(FldVal[5]) * EqpCst[3])));
                        EmpTtl[4] = EmpTtl[4] + MBString.Str_Num_Val(Lns[5]);

                        ReportUtilities.Rpt_Usg_Str("dlypay*eqpunt,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[3], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                        RtnStr = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, LnNames, ref DetPos);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[3], RtnStr, mDrillDownController, ref DetPos, "dlypyr.paydte", "dlypay*eqpcst", "", "", false, FldVal[1]);

                        // Only this call moves the query forward, so every group loop ends through
                        // it, either at the last record or at a change of key.
                        SqlRet = CBFunctions.Dbs_Nxt_Qry(0, FldVal, FldLst,
                            LoadCnt, QryLen, QryVls);
                    }
                    Lns = new string[6];
                    Lns[1] = "Employee Subtotal";
                    // Rolls the employee totals into the date totals and writes them one column to
                    // the right, because Lns[1] holds the label.
                    for (flgNew = 1; flgNew <= 4; flgNew++)
                    {
                        DatTtl[flgNew] = DatTtl[flgNew] + EmpTtl[flgNew];
                        Lns[flgNew + 1] = MBString.Str_Fmt_Num(EmpTtl[flgNew]);
                    }
                    // RptLns[4] is emitted with no field list just before the subtotal row.
                    ReportUtilities.Rpt_Usg_Str("", RptLns[4], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("dlypay*lblttl,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[5], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[4], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                Lns = new string[6];
                Lns[1] = "Date Subtotal";
                // Rolls each date subtotal into GndTtl before printing it, so the grand total
                // equals the sum of all printed date subtotals.
                for (flgNew = 1; flgNew <= 4; flgNew++)
                {
                    GndTtl[flgNew] = GndTtl[flgNew] + DatTtl[flgNew];
                    Lns[flgNew + 1] = MBString.Str_Fmt_Num(DatTtl[flgNew]);
                }
                ReportUtilities.Rpt_Usg_Str("dlypay*lblttl,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[5], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
            }
            // Closes the query once all records are read; the normal path reaches this only after
            // SqlRet is 0.
            SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);
            ReportUtilities.Rpt_Usg_Str("", RptLns[4], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
            Lns = new string[6];
            Lns[1] = "Grand Total";
            // The grand total row uses the same layout as the subtotals: label in Lns[1] and the
            // four totals in Lns[2] to Lns[5].
            for (flgNew = 1; flgNew <= 4; flgNew++)
            {
                Lns[flgNew + 1] = MBString.Str_Fmt_Num(GndTtl[flgNew]);
            }
            ReportUtilities.Rpt_Usg_Str("dlypay*lblttl,dlypay*oprhrs,dlypay*stbhrs,dlypay*idlhrs,dlypay*eqpcst", RptLns[5], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_End_Rpt(ref LnNames);
        }

        /// <summary>
        /// Lists one employee's dlypyr rows on one job by pay date. Each row's value goes into the
        /// column chosen by its paytyp, with a subtotal per date and a grand total. RptLns is read
        /// at indexes 1 to 5.
        /// </summary>
        public static void Rpt70000018(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Lns has 12 slots: the detail rows use indexes 1 to 10, and the subtotal and total
            // rows use 1 to 11 with the label first.
            string[] Lns = new string[12];
            string LnNames = "";
            int LnNmsBeg = 0;
            int DetPos = 0;
            int ActPos = 0;
            decimal ActRec = 0;
            int EmpPos = 0;
            decimal EmpRec = 0;
            string DetVars = "";
            string FldLst = "";
            int LoadCnt = 0;
            int ErrMsg = 0;
            int SqlRet = 0;
            int ThsDat = 0;
            int LstPtp = 0;
            string RtnStr = "";
            int flgLps = 0;
            // DatTtl and GndTtl use indexes 1 to 10, matching the ten detail columns in field-list
            // order.
            decimal[] DatTtl = new decimal[11];
            decimal[] GndTtl = new decimal[11];

            mDrillDownController = drillDownController;

            LnNames = GlobalValues.RptHdr;
            RtnStr = GlobalValues.RptHdr;
            while (RtnStr.Length > 0)
            {
                LnNmsBeg = (int)(LnNmsBeg + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RtnStr, "\t")));
                MBString.Str_Nxt_Str(2, ref RtnStr, GlobalValues.CrtLnf);
            }

            ActPos = GlobalValues.RepWhr.IndexOf("dlypyr.jobnum =") + 1;
            ActRec = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ActPos + 14));

            // The marker arithmetic from above is reused to read the empnum filter that follows
            // "dlypyr.empnum =".
            EmpPos = GlobalValues.RepWhr.IndexOf("dlypyr.empnum =") + 1;
            EmpRec = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(EmpPos + 14));

            // FldVal[1] is paydte, [2] paytyp, [3] payhrs, [4] payrte, [5] pieces and [6] pcerte.
            FldLst = "dlypyr.paydte,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pieces,dlypyr.pcerte";

            DetVars = @"Select " + FldLst + " From dlypyr Where dlypyr.jobnum = " + ActRec +
                " And dlypyr.empnum = " + EmpRec + " Order By dlypyr.paydte";

            string[] FldVal = new string[7];
            string[] QryVls = new string[2];
            int[] QryLen = new int[2];
            SqlRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), DetVars, FldVal, 
                ref FldLst, ref LoadCnt, ref QryLen, ref QryVls, ref ErrMsg);
            while (SqlRet != 0)
            {
                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);
                    return;
                }
                Lns[1] = FldVal[1];
                ReportUtilities.Rpt_Usg_Str("dlypay*paydte", RptLns[1], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                RtnStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, LnNames, ref DetPos);
                ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtnStr, mDrillDownController, ref DetPos, "dlypyr.paydte", "dlypay*paydte", "", "", false, FldVal[1]);
                ThsDat = (int)DateUtilities.MBDate.Date2Num(FldVal[1]);


                DatTtl = new decimal[11];
                // A single inner loop per date; Dbs_Nxt_Qry at its end advances the rows until the
                // date changes or the rows run out.
                while ((SqlRet != 0) && (ThsDat == (int)DateUtilities.MBDate.Date2Num(FldVal[1])))
                {
                    Lns = new string[12];
                    // paytyp picks the column. Types 1 to 3 put payhrs into column 1, 2 or 3 and
                    // payhrs × payrte into column 4. Types 4 to 6 put payhrs into column 8, 7 or
                    // 6, and the product into column 10. For example, type 2 with 3 hours at 20
                    // shows 3 in column 2 and 60 in column 4.
                    LstPtp = (int)MBString.Str_Num_Val(FldVal[2]);
                    switch (LstPtp)
                    {
                        case 1:

                            Lns[1] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]));
                            DatTtl[1] = DatTtl[1] + MBString.Str_Num_Val(FldVal[3]);
                            Lns[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]) * MBString.Str_Num_Val(FldVal[4]));
                            break;
                        case 2:
                            Lns[2] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]));
                            DatTtl[2] = DatTtl[2] + MBString.Str_Num_Val(FldVal[3]);
                            Lns[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]) * MBString.Str_Num_Val(FldVal[4]));
                            break;
                        case 3:
                            Lns[3] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]));
                            DatTtl[3] = DatTtl[3] + MBString.Str_Num_Val(FldVal[3]);
                            Lns[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]) * MBString.Str_Num_Val(FldVal[4]));
                            break;
                        case 4:
                            Lns[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]));
                            DatTtl[8] = DatTtl[8] + MBString.Str_Num_Val(FldVal[3]);
                            Lns[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]) * MBString.Str_Num_Val(FldVal[4]));
                            break;
                        case 5:
                            Lns[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]));
                            DatTtl[7] = DatTtl[7] + MBString.Str_Num_Val(FldVal[3]);
                            Lns[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]) * MBString.Str_Num_Val(FldVal[4]));
                            break;
                        case 6:
                            Lns[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]));
                            DatTtl[6] = DatTtl[6] + MBString.Str_Num_Val(FldVal[3]);
                            Lns[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[3]) * MBString.Str_Num_Val(FldVal[4]));
                            break;
                        // Type 7 uses pieces and pcerte instead of hours and rate: 50 pieces at
                        // 0.4 gives 20 in column 10.
                        case 7:
                            Lns[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[5]));
                            DatTtl[5] = DatTtl[5] + MBString.Str_Num_Val(FldVal[5]);
                            Lns[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[5]) * MBString.Str_Num_Val(FldVal[6]));
                            break;
                        // Types 8 and 9 carry payrte as a plain amount in both column 9 and column
                        // 10, with no multiplication.
                        case 8:
                        case 9:
                            Lns[9] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[4]));
                            DatTtl[9] = DatTtl[9] + MBString.Str_Num_Val(FldVal[4]);
                            Lns[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldVal[4]));
                            break;
                    }
                    // Columns 4 and 10 are totalled here for every row from the formatted text,
                    // while the hour and piece columns are totalled inside the cases from the raw
                    // fields.
                    DatTtl[4] = DatTtl[4] + MBString.Str_Num_Val(Lns[4]);
                    DatTtl[10] = DatTtl[10] + MBString.Str_Num_Val(Lns[10]);
                    ReportUtilities.Rpt_Usg_Str("dlypay*reghrs,dlypay*ovthrs,dlypay*prmhrs,dlypay*ttlwge,dlypay*pieces,dlypay*holhrs,dlypay*vachrs,dlypay*sichrs,dlypay*mscpay,dlypay*othwge", RptLns[2], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                    RtnStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, LnNames, ref DetPos);
                    // The detail row links through paydte on both ttlwge and othwge.
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], RtnStr, mDrillDownController, ref DetPos, "dlypyr.paydte", "dlypay*ttlwge,dlypay*othwge", "", "", false, FldVal[1]);

                    SqlRet = CBFunctions.Dbs_Nxt_Qry(0, FldVal, FldLst,
                        LoadCnt, QryLen, QryVls);
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                Lns = new string[12];
                Lns[1] = "Subtotal";
                // Adds each date total into GndTtl and shifts it one column right for the
                // "Subtotal" label, so DatTtl[1] prints in Lns[2].
                for (flgLps = 1; flgLps <= (10); flgLps++)
                {
                    GndTtl[flgLps] = GndTtl[flgLps] + DatTtl[flgLps];
                    Lns[flgLps + 1] = MBString.Str_Fmt_Num(DatTtl[flgLps]);
                }
                ReportUtilities.Rpt_Usg_Str("dlypay*lblttl,dlypay*reghrs,dlypay*ovthrs,dlypay*prmhrs,dlypay*ttlwge,dlypay*pieces,dlypay*holhrs,dlypay*vachrs,dlypay*sichrs,dlypay*mscpay,dlypay*othwge", RptLns[4], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[5], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);

            }
            // The grand total below is printed only when the run is not stopped, since a red stop
            // light returns earlier.
            SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);
            ReportUtilities.Rpt_Usg_Str("", RptLns[3], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
            Lns = new string[12];
            Lns[1] = "Grand Total";
            for (flgLps = 1; flgLps <= (10); flgLps++)
            {
                Lns[flgLps + 1] = MBString.Str_Fmt_Num(GndTtl[flgLps]);
            }
            ReportUtilities.Rpt_Usg_Str("dlypay*lblttl,dlypay*reghrs,dlypay*ovthrs,dlypay*prmhrs,dlypay*ttlwge,dlypay*pieces,dlypay*holhrs,dlypay*vachrs,dlypay*sichrs,dlypay*mscpay,dlypay*othwge", RptLns[4], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
            ReportUtilities.Rpt_End_Rpt(ref LnNames);
        }

        /// <summary>
        /// Prints one row for a prplin record and cost code: the summed ttlprp, the change amount
        /// from prmchg lines with status below 5, and their sum. The first two columns link to
        /// reports listing their source rows.
        /// </summary>
        public static void Rpt70000006(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] Lns = new string[4];
            string LnNames = "";
            int LnNmsBeg = 0;
            int DetPos = 0;
            int ActPos = 0;
            decimal ActRec = 0;
            int ActCst = 0;
            decimal ActCstRec = 0;
            decimal ReqPrc = 0;
            decimal ApvPrc = 0;
            string DetVars = "";
            string FldLst = "";
            int LoadCnt = 0;
            int ErrMsg = 0;
            int SqlRet = 0;
            int TrxTpe = 0;
            int JstRec = 0;
            string NewRpt = "";

            string RtnStr = "";

            string tmpStr1 = "";


            mDrillDownController = drillDownController;

            LnNames = GlobalValues.RptHdr;
            tmpStr1 = GlobalValues.RptHdr;
            while (tmpStr1.Length > 0)
            {
                LnNmsBeg = (int)(LnNmsBeg + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpStr1, "\t")));
                MBString.Str_Nxt_Str(2, ref tmpStr1, GlobalValues.CrtLnf);
            }

            // JstRec decides whether prmchg rows with status 2 count toward the change amount;
            // they count only when it is 1.
            JstRec = ZalriRix.DrillDown.DDManager.GetReportCheckBox1();

            // ActRec serves as prplin.recnum here and as prmchg.jobnum in the second query.
            ActPos = GlobalValues.RepWhr.IndexOf("prplin.recnum =") + 1;
            ActRec = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ActPos + 14));

            // ActCst holds the marker position, and ActCstRec holds the cstcde read after it,
            // which both queries filter on.
            ActCst = GlobalValues.RepWhr.IndexOf("prplin.cstcde =") + 1;
            ActCstRec = MBString.Str_Num_Val(GlobalValues.RepWhr.Substring(ActCst + 14));

            FldLst = "prplin.ttlprp";

            DetVars = @"Select " + FldLst + " From prplin Where prplin.recnum = " + ActRec +
                " And prplin.cstcde = " + ActCstRec;

            string[] FldVal = new string[2];
            string[] QryVls = new string[2];
            int[] QryLen = new int[2];
            SqlRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), DetVars, FldVal, 
                ref FldLst, ref LoadCnt, ref QryLen, ref QryVls, ref ErrMsg);
            // Sums ttlprp over every matching prplin row into ReqPrc; with no rows it stays 0.
            while (SqlRet != 0)
            {
                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);
                    return;
                }
                ReqPrc = ReqPrc + MBString.Str_Num_Val(FldVal[1]);
                SqlRet = CBFunctions.Dbs_Nxt_Qry(0, FldVal, FldLst,
                    LoadCnt, QryLen, QryVls);
            }
            SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);

            // FrmVls[1] is status, [2] aprprc and [3] reqprc; QryVls and QryLen are reallocated to
            // size 3 for this query.
            FldLst = "prmchg.status,pmcgln.aprprc,pmcgln.reqprc";
            DetVars = @"Select " + FldLst + " From pmcgln,prmchg,pmcgln Inner Join prmchg On " +
                "prmchg.recnum = pmcgln.recnum Where prmchg.jobnum = " +
                ActRec + " And prmchg.status < 5 And pmcgln.cstcde = " + ActCstRec;
            string[] FrmVls = new string[4];
            QryVls = new string[3];
            QryLen = new int[3];
            SqlRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), DetVars, FrmVls,
                ref FldLst, ref LoadCnt, ref QryLen, ref QryVls, ref ErrMsg);
            while (SqlRet != 0)
            {
                System.Windows.Forms.Application.DoEvents();
                if (PrintingUtilities.PrintingStopLight.IsRed)
                {
                    SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);
                    return;
                }
                TrxTpe = (int)MBString.Str_Num_Val(FrmVls[1]);
                // Status 1 adds aprprc, and other statuses add reqprc. For example, status 1 with
                // aprprc 500 adds 500, status 3 with reqprc 200 adds 200, and status 2 is skipped
                // unless JstRec is 1.
                if ((TrxTpe != 2) || (JstRec == 1))
                {
                    if (TrxTpe == 1)
                    {
                        ApvPrc = ApvPrc + MBString.Str_Num_Val(FrmVls[2]);
                    }
                    else
                    {
                        ApvPrc = ApvPrc + MBString.Str_Num_Val(FrmVls[3]);
                    }
                }
                SqlRet = CBFunctions.Dbs_Nxt_Qry(0, FrmVls, FldLst,
                    LoadCnt, QryLen, QryVls);
            }
            SqlRet = CBFunctions.Dbs_Cls_Qry(ref LoadCnt, QryVls);

            // With ReqPrc 1000 and ApvPrc 700 the row shows 1000, 700 and 1700.
            Lns[1] = MBString.Str_Fmt_Num(ReqPrc);
            Lns[2] = MBString.Str_Fmt_Num(ApvPrc);
            Lns[3] = MBString.Str_Fmt_Num(ReqPrc + ApvPrc);

            ReportUtilities.Rpt_Usg_Str("prplin*ttlprp,prmchg*change,actrec*total_", RptLns[1], Lns, ref LnNames, ref LnNmsBeg, ref GlobalValues.RptHdr);
            RtnStr = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, LnNames, ref DetPos);

            // NewRpt repeats the first query's filter so the linked report lists the same prplin
            // rows that were summed.
            NewRpt = "prplin.recnum = " + ActRec + " And prplin.cstcde = " + ActCstRec;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtnStr, mDrillDownController, ref DetPos, "", "prplin*ttlprp", "06011121.RPF", NewRpt, true);

            // This filter matches the second query's filter, but it keeps status 2 rows whatever
            // JstRec is.
            NewRpt = "prmchg.jobnum = " + ActRec + " And prmchg.status < 5 And pmcgln.cstcde = " + ActCstRec;
            ReportUtilities.CodedReportMiracleWorker(RptLns[1], RtnStr, mDrillDownController, ref DetPos, "", "prmchg*change", "06040422.RPF", NewRpt, true);

            // Ends the report after its single summary row.
            ReportUtilities.Rpt_End_Rpt(ref LnNames);
        }
    }
}
