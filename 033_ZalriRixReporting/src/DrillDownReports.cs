/*
 * Builds drill-down report output for budget changes and for cash flow account totals. The three
 * budget sub report methods pull a cost code, a record number, a cost type and an optional
 * trailing filter out of the shared WHERE text in GlobalValues.RepWhr. They sum a budget amount
 * and a change amount from the database, write budget, change and total through Rpt_Usg_Str,
 * register drill-down rows with CodedReportMiracleWorker and finish with Rpt_End_Rpt. The cash
 * flow helpers read ledger accounts and compute each account's period amount from
 * GetAccountPeriodBalance or AccumulateAccountEndingBalance. They can print a detail line per
 * account plus total lines, and they return the summed amount; their shorter overloads only supply
 * default text, height and header values.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class DrillDownReports
    {
        /// <summary>
        /// Drill-down controller shared by the methods below. Each budget sub report method
        /// overwrites it with its argument before use. The cash flow helpers pass it to
        /// CodedReportMiracleWorker without setting it, so they use whichever controller was stored
        /// last.
        /// </summary>
        static public DrillDown.Controller mDrillDownController;
        /// <summary>
        /// Builds the budget-versus-change line for one cost code. It sums bdglin.ttlbdg for the
        /// cost code, sums sbcgln.bdgprc for change lines whose prmchg.status is 1, and prints
        /// budget, change and their sum. RptLns[1] must exist because it is the template for both
        /// the output line and the drill-down rows.
        /// </summary>
        static public void Budget_Changes_Current_Cost_Summary_Sub_Report(NorveTor.SQL.Connection connection, string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] lngDetailArray = new string[4];
            string strBotTxt = string.Empty;
            int lngBotRow = 0;
            string strSelect = string.Empty;
            int lngWherePosition = 0;
            int lngCSTCDEPosition = 0;
            decimal curCSTCDE;
            string strAmount = string.Empty;
            string strSql = string.Empty;
            decimal curBudget = default(decimal);
            string strBdgFld;
            decimal curChange = default(decimal);
            string strChgFld = string.Empty;
            string strWhere = string.Empty;
            int lngTxtHgt;
            string txt;
            //' Add up the column widths to get the text height
            
            mDrillDownController = drillDownController;
            // txt starts as a copy of the report header and is passed by ref to Rpt_Usg_Str and
            // Rpt_End_Rpt, so it gathers the whole output text; myRptHdr is a second copy that the
            // loop below consumes.
            txt = ZalriRix.ReportManager.GlobalValues.RptHdr;
            string myRptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
            lngTxtHgt = 0;
            // The loop ends only because both Str_Nxt_Str calls take myRptHdr by ref and shorten
            // it. Each pass takes one tab-separated piece for the height, then moves past the rest
            // of that line by taking the piece up to GlobalValues.CrtLnf.
            while (myRptHdr.Length > 0)
            {
                // The (int) cast truncates on every pass. Starting from 0, widths of 3.5 and 4.5
                // give 3 and then 7, not 8.
                lngTxtHgt = (int)(lngTxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref myRptHdr, "\t")));
                strAmount = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref myRptHdr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
            }
            //'Read the WHERE data
            lngCSTCDEPosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1;
            // IndexOf gives a zero-based index or -1, and the +1 makes the position one-based,
            // with 0 meaning absent. The marker is 15 characters, so Substring(position + 14)
            // starts just after its '='. For RepWhr "bdglin.cstcde = 42 And ..." the position is 1
            // and reading starts at index 15 with " 42 And ...". If the marker is missing, reading
            // starts at index 14 of RepWhr, and a RepWhr shorter than 14 characters throws.
            curCSTCDE = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngCSTCDEPosition + 14));
            // This marker has no "=", so only its presence matters; the filter taken below starts
            // at the marker itself.
            lngWherePosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("bdglin.recnum") + 1;
            if (lngWherePosition > 0)
            {
                // Subtracting 1 turns the one-based position back into a zero-based index.
                // strWhere therefore runs from "bdglin.recnum" to the end of RepWhr, for example
                // "bdglin.recnum = 17".
                strWhere = ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngWherePosition - 1);
            }
            strBdgFld = "bdglin.ttlbdg";
            // The decimal cost code is written into the SQL as its ToString() text, unquoted.
            strSql = "Select " + strBdgFld + " From bdglin Where cstcde = " + curCSTCDE.ToString();
            // The trailing filter is appended only when RepWhr contained "bdglin.recnum";
            // otherwise every budget line with this cost code is summed.
            if (strWhere.Length > 0)
            {
                strSql = strSql + " And " + strWhere;
                // The same filter is rewritten for the change query by swapping only this column
                // name, so "bdglin.recnum = 17" becomes "prmchg.jobnum = 17".
                strChgFld = strWhere.Replace("bdglin.recnum", "prmchg.jobnum");
            }
            string[] stringArray = new string[2];
            RowData rstBudget;
            List<string> rstBudgetViews;
            // ReadData runs the query and GetFieldData returns one string per row.
            // ConvertToStringArray then splits each row into fields, and the single selected
            // column is read at index 1.
            rstBudget = MiddleMan_Extensions.ReadData(connection, strSql);
            rstBudgetViews = rstBudget.GetFieldData();
            //' read it
            foreach (string rstBudgetView in rstBudgetViews)
            {
                stringArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rstBudgetView);
                // DoEvents lets the window process messages between rows, so PrintingStopLight can
                // turn red while this loop runs.
                Application.DoEvents();
                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                {
                    // Returning here skips the change query, both drill-down registrations and
                    // Rpt_End_Rpt, so a stopped report writes nothing for this line.
                    return;
                }
                // Each row's ttlbdg is added, so budget lines of 600 and 400 give curBudget 1000.
                curBudget = curBudget + ZalriRix.StringUtilities.MBString.Str_Num_Val(stringArray[1]);
            }
            strBdgFld = "sbcgln.bdgprc";
            // Only change lines whose joined prmchg record has status 1 are selected, joined on
            // matching recnum.
            strSql = "Select " + strBdgFld + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum " + "Where sbcgln.cstcde = " + curCSTCDE.ToString() + " And prmchg.status = 1";
            if (strChgFld.Length > 0)
            {
                // strChgFld is empty when RepWhr had no "bdglin.recnum" part, and the change total
                // then covers every status 1 change line for the cost code.
                strSql = strSql + " And " + strChgFld;
            }
            stringArray = new string[2];
            RowData rstBudget_arrayFldVal;
            List<string> rstBudget_arrayFldVals;
            rstBudget_arrayFldVal = MiddleMan_Extensions.ReadData(connection, strSql);
            rstBudget_arrayFldVals = rstBudget_arrayFldVal.GetFieldData();
            //' read it
            foreach (string rstBudget_arrayFldVal2 in rstBudget_arrayFldVals)
            {
                stringArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rstBudget_arrayFldVal2);
                Application.DoEvents();
                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }
                // Summed like the budget: lines of 150 and 100 give curChange 250.
                curChange = curChange + ZalriRix.StringUtilities.MBString.Str_Num_Val(stringArray[1]);
            }
            //for detail text
            lngDetailArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curBudget);
            lngDetailArray[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curChange);
            // Slot 0 is not filled. Slots 1 to 3 line up in order with the three field names
            // passed to Rpt_Usg_Str, so with the figures above the total shows 1000 + 250 = 1250.
            lngDetailArray[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curBudget + curChange);
            // txt, lngTxtHgt and the global RptHdr go by ref, so the formatted line is added to
            // txt, and the height and header can be updated for later output.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], lngDetailArray, 
                                                                ref txt, ref lngTxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            //'get BotTxt information
            strBotTxt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, txt, ref lngBotRow);
            //STD RECORD FOR SOURCE TEXT
            strSelect = "bdglin.cstcde = " + curCSTCDE.ToString();
            // strSelect restates the budget query's conditions, so the budget column's drill-down
            // selects the same bdglin records that were summed.
            if (strWhere.Length > 0)
            {
                strSelect = strSelect + " And " + strWhere.ToString();
            }
            // The budget column is registered against "06010921.RPF" with strSelect as its record
            // filter. lngBotRow is passed by ref, so the value left by GetBottomDetailRows and
            // this call carries into the change registration.
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBotTxt, mDrillDownController, ref lngBotRow, 
                                                                "", "bdgchg*budget", "06010921.RPF", strSelect, true );
            // Uses the same cost code, status and rewritten filter as the change query, so the
            // change column drills into the lines that made up curChange.
            strSelect = "sbcgln.cstcde = " + curCSTCDE.ToString() + " And prmchg.status = 1";
            if (strChgFld.Length > 0)
            {
                strSelect = strSelect + " And " + strChgFld;
            }
            // Both registrations must come before Rpt_End_Rpt, which receives the finished txt.
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBotTxt, mDrillDownController, 
                                                                ref lngBotRow, "", "bdgchg*change", "06040521.RPF", strSelect, true);

            //'print txt
            ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref txt);
        }

        /// <summary>
        /// Same layout as the cost code version, but narrowed to one budget record, one cost code
        /// and one cost type read from RepWhr. The budget comes from the cost type's column in
        /// bdglin. The change amount is filled by Read_Change_Order_Amount_For_CostCode_CostType
        /// through its ref argument. An optional filter starting at "bdglin.phsnum" is applied to
        /// both the budget query and the change side.
        /// </summary>
        static public void Budget_Changes_For_CostType_Sub_Report(NorveTor.SQL.Connection connection, string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] lngDetailArray = new string[4];
            string strBotTxt = string.Empty;
            int lngBotRow = 0;
            string strSelect = string.Empty;
            decimal curRecnum;
            int lngWherePosition = 0;
            int lngCSTCDEPosition = 0;
            decimal curCSTCDE;
            int lngCSTTYPPosition = 0;
            string strCSTTYPE = string.Empty;
            int lngPHSNUMPosition = 0;
            string strWhere = string.Empty;
            string strFlds = string.Empty;
            string strSql = string.Empty;
            decimal curBudget = default(decimal);
            string strAmount;
            decimal curChange = default(decimal);
            int lngTxtHgt = 0;
            //' 
            //' maintenance reminder, because of the column data structure
            //'   if you add more cost types you must ALSO adjust every
            //'   method that uses the cost type value!!!!
            //' 
            //' text wrap adjustment variables
            string txt = string.Empty;
            string myRptHdr = string.Empty;
            mDrillDownController = drillDownController;
            // As in the cost code version, txt gathers the output while myRptHdr is consumed by
            // the height loop.
            txt = ZalriRix.ReportManager.GlobalValues.RptHdr;
            myRptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
            lngTxtHgt = 0;
            while (myRptHdr.Length > 0)
            {
                lngTxtHgt = (int)(lngTxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref myRptHdr, "\t")));
                strAmount = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref myRptHdr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
            }
            // Each of the three markers read here is 15 characters long, so position + 14 starts
            // just after its '='. An absent marker reads from index 14 of RepWhr instead.
            lngWherePosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1;
            curRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngWherePosition + 14));
            lngCSTCDEPosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1;
            curCSTCDE = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngCSTCDEPosition + 14));
            lngCSTTYPPosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("sbcgln.csttyp =") + 1;
            // The cost type is kept as the string of its numeric value, so it can be parsed back
            // with int.Parse and also inserted into strSelect; a value of 2 becomes "2".
            strCSTTYPE = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngCSTTYPPosition + 14)).ToString();
            //'Read the WHERE data
            lngPHSNUMPosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("bdglin.phsnum") + 1;
            // Unlike the cost code version, the trailing filter starts at "bdglin.phsnum". The
            // recnum, cost code and cost type conditions are taken separately above.
            if (lngPHSNUMPosition > 0)
            {
                strWhere = ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngPHSNUMPosition - 1);
            }
            //'get budget
            strFlds = "bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9";
            // The nine columns come back as fields 1 to 9 in this order, which lets the cost type
            // number index straight into the row.
            strSql = "Select " + strFlds + " From bdglin Where recnum = " + curRecnum.ToString() + " And cstcde = " + curCSTCDE.ToString();
            if (strWhere.Length > 0)
            {
                //' read matching records
                strSql = strSql + " And " + strWhere;
                // The rewrite happens after strSql took the bdglin form. The budget query
                // therefore keeps bdglin.phsnum, while the change call and strSelect get
                // prmchg.phsnum.
                strWhere = strWhere.Replace("bdglin.phsnum", "prmchg.phsnum");
            }
            // Ten slots cover index 0 plus the nine selected fields.
            string[] stringArray = new string[10];
            RowData rstBudget;
            List<string> rstBudgetViews;
            rstBudget = MiddleMan_Extensions.ReadData(connection, strSql);
            rstBudgetViews = rstBudget.GetFieldData();
            
            foreach(string rstBudgetView in rstBudgetViews)
            {
                stringArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rstBudgetView);
                Application.DoEvents();
                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }
                //'read just the fields that make up the cost type
                curBudget = curBudget + ZalriRix.StringUtilities.MBString.Str_Num_Val(stringArray[(int.Parse(strCSTTYPE))]);
                // Cost type 2 reads only field 2, labbdg. Cost type 5 also adds fields 6 to 9, the
                // usrcs6 to usrcs9 columns, so a row with othbdg 100 and each usrcs field at 10
                // adds 140.
                if (int.Parse(strCSTTYPE) == 5)
                {
                    for (int j = 6; j <= 9; j++)
                    {
                        curBudget = curBudget + ZalriRix.StringUtilities.MBString.Str_Num_Val(stringArray[j]);
                        // added user defined cost fields to subcontractors
                    }
                }
            }
            // The filter passed here is already in prmchg form. curChange starts at zero and goes
            // by ref, so the printed change is whatever this call leaves in it.
            Read_Change_Order_Amount_For_CostCode_CostType(connection, curRecnum, curCSTCDE, int.Parse(strCSTTYPE), ref curChange, strWhere);
            //for detail text
            lngDetailArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curBudget);
            lngDetailArray[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curChange);
            lngDetailArray[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curBudget + curChange);
            // Slots 1 to 3 hold budget, change and their sum for the budget, change and total
            // fields, as in the cost code version.
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], lngDetailArray, 
                                                                            ref txt, ref lngTxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            //'get BotTxt information
            strBotTxt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, txt, ref lngBotRow);
            //STD RECORD FOR SOURCE TEXT
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBotTxt, mDrillDownController, ref lngBotRow, 
                                                                            "budget.recnum", "bdgchg*budget", "", "", true, curRecnum.ToString());
            // The change drill-down filter has this record number as prmchg.jobnum, the cost code,
            // status 1 and the cost type, plus the prmchg.phsnum filter when present.
            strSelect = "prmchg.jobnum = " + curRecnum.ToString() + " And sbcgln.cstcde = " + curCSTCDE.ToString() + 
                            " And prmchg.status = 1 And sbcgln.csttyp = " + strCSTTYPE;
            if (strWhere.Length > 0)
            {
                strSelect = strSelect + " And " + strWhere;
            }
            // The budget column above is registered by "budget.recnum" with the record number. The
            // change column is registered against "06040521.RPF" with this filter.
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBotTxt, mDrillDownController, ref lngBotRow, 
                                                                            "", "bdgchg*change", "06040521.RPF", strSelect, true);
            //'print txt
            ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref txt);
        }

        /// <summary>
        /// Like the single cost type version, but with no phase filter, and the change status rule
        /// comes from RepWhr: status 1 only when RepWhr contains that condition, otherwise any
        /// status below 5. The change amount is returned by
        /// Read_Change_Order_Amount_For_CostCode_CostType_StatusPassed instead of being written
        /// through a ref argument.
        /// </summary>
        static public void Budget_Changes_For_All_CostType_Sub_Report(NorveTor.SQL.Connection connection, string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string[] lngDetailArray = new string[4];
            string strBotTxt = string.Empty;
            int lngBotRow = 0;
            string strSelect = string.Empty;
            decimal curRecnum;
            int lngWherePosition = 0;
            int lngCSTCDEPosition = 0;
            decimal curCSTCDE;
            int lngCSTTYPPosition = 0;
            string strCSTTYPE = string.Empty;
            string strFlds = string.Empty;
            string strSql = string.Empty;
            decimal curBudget = default(decimal);
            decimal curChange;
            string txt = string.Empty;
            string myRptHdr = string.Empty;
            int lngTxtHgt = 0;
            string strAmount = string.Empty;
            //' text wrap adjustment variables
            mDrillDownController = drillDownController;
            txt = ZalriRix.ReportManager.GlobalValues.RptHdr;
            myRptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr;
            lngTxtHgt = 0;
            while (myRptHdr.Length > 0)
            {
                lngTxtHgt = (int)(lngTxtHgt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref myRptHdr, "\t")));
                strAmount = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref myRptHdr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
            }
            //'Read the WHERE data
            lngWherePosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("bdglin.recnum =") + 1;
            // Reads the record number, cost code and cost type the same way as the single cost
            // type version, with the same 15-character markers and the same result when a marker
            // is missing.
            curRecnum = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngWherePosition + 14));
            lngCSTCDEPosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("bdglin.cstcde =") + 1;
            curCSTCDE = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngCSTCDEPosition + 14));
            lngCSTTYPPosition = ZalriRix.ReportManager.GlobalValues.RepWhr.IndexOf("sbcgln.csttyp =") + 1;
            strCSTTYPE = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.RepWhr.Substring(lngCSTTYPPosition + 14)).ToString();
            //'get budget
            strFlds = "bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9";
            // No trailing filter is appended, so every bdglin row with this record number and cost
            // code is summed.
            strSql = "Select " + strFlds + " From bdglin Where recnum = " + curRecnum.ToString() + " And cstcde = " + curCSTCDE.ToString();
            string[] stringArray = new string[10];
            RowData rstBudget;
            List<string> rstBudgetViews;
            rstBudget = MiddleMan_Extensions.ReadData(connection, strSql);
            rstBudgetViews = rstBudget.GetFieldData();

            // Only the column at the cost type index is added. Here cost type 5 does not add
            // fields 6 to 9 as the single cost type version does.
            foreach(string rstBudgetView in rstBudgetViews)
            {
                stringArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rstBudgetView);
                Application.DoEvents();
                if (ZalriRix.PrintingUtilities.PrintingStopLight.IsRed)
                {
                    return;
                }
                //'read just the fields that make up the cost type
                curBudget = curBudget + ZalriRix.StringUtilities.MBString.Str_Num_Val(stringArray[(int.Parse(strCSTTYPE))]);
            }
            bool blnIncludeApprovedOnly = false;
            // RepWhr is lowercased first, so case does not matter, but the spacing must match
            // exactly. "prmchg.status=1" would not match and would select the below-5 rule.
            if (ZalriRix.ReportManager.GlobalValues.RepWhr.ToLower().Contains("prmchg.status = 1"))
            {
                blnIncludeApprovedOnly = true;
            }
            // The same flag drives this total and the status condition added to strSelect, so the
            // printed change and its drill-down cover the same status range.
            curChange = Read_Change_Order_Amount_For_CostCode_CostType_StatusPassed(connection, curRecnum, curCSTCDE, int.Parse(strCSTTYPE), blnIncludeApprovedOnly);
            //for detail text
            lngDetailArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curBudget);
            lngDetailArray[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curChange);
            lngDetailArray[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curBudget + curChange);
            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "bdgchg*budget,bdgchg*change,bdgchg*total_", RptLns[1], lngDetailArray, 
                                                                            ref txt, ref lngTxtHgt, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
            //'get BotTxt information
            strBotTxt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, txt, ref lngBotRow);
            //STD RECORD FOR SOURCE TEXT
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBotTxt, mDrillDownController, ref lngBotRow, 
                                                                            "budget.recnum", "bdgchg*budget", "", "", true, curRecnum.ToString());
            // Starts with the record, cost code and cost type conditions; the status condition is
            // added below from blnIncludeApprovedOnly.
            strSelect = "prmchg.jobnum = " + curRecnum.ToString() + " And sbcgln.cstcde = " + curCSTCDE.ToString() + 
                        " And sbcgln.csttyp = " + strCSTTYPE;
            if (blnIncludeApprovedOnly)
            {
                strSelect += " And prmchg.status = 1";
            }
            else
            {
                // Without a status 1 request, a status of 4 is included and 5 is not.
                strSelect += " And prmchg.status < 5";
            }
            ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], strBotTxt, mDrillDownController, ref lngBotRow, 
                                                                            "", "bdgchg*change", "06040521.RPF", strSelect, true); //'print txt
            // Both drill-down rows are registered before the finished txt is passed on here.
            ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref txt);
        }
        
        /// <summary>
        /// Cash flow amount for the accounts chosen by strPick. For each matching ledger account it
        /// takes the balance at highPeriod of postingYear2, subtracts the balance just before
        /// lowPeriod of postingYear1, and adds the difference to the returned total. With
        /// blnPrintDetail set, each account gets a detail line from RptLns[1] and a drill-down row,
        /// then RptLns[2] and a total line from RptLns[3] follow. If strPick's numeric value is
        /// zero or less, no query runs and 0 is returned.
        /// </summary>
        static private decimal CashFlow_SelectedAccount(NorveTor.SQL.Connection connection, string strPick, int lowPeriod, 
                                                        int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, 
                                                        string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt, string RptHdr)
        {
            // recnum and lngnme come back as fields 1 and 2 of each row.
            string lngFldList = "recnum,lngnme";
            string lngQuery = string.Empty;
            decimal curTotalSelAmount;
            decimal curEndAmount;
            decimal curTotEndSelected = default(decimal);
            decimal curTotBegSelected = default(decimal);
            string[] lngDetailArray = new string[5];
            string lngBotRow = string.Empty;
            int lngLinesDisplayed = 0;
            string strExtra = string.Empty;
            if (ZalriRix.StringUtilities.MBString.Str_Num_Val(strPick) > decimal.Zero)
            {
                lngQuery = "Select " + lngFldList + "  From LgrAct";
                strExtra = " Where ";
                // Str_Sql_Adl gets the query, the column lgract.recnum, the joining text and
                // strPick by ref. The code relies on it to add the account selection to lngQuery
                // before the query runs.
                ZalriRix.StringUtilities.MBString.Str_Sql_Adl(0, ref lngQuery, "lgract.recnum", ref strExtra, ref strPick, decimal.Zero, decimal.Zero);
                string[] lngStrArray = new string[3];
                RowData rstResultData;
                List<string> rstResultViews;
                rstResultData = MiddleMan_Extensions.ReadData(connection, lngQuery);
                rstResultViews = rstResultData.GetFieldData();
                foreach(string rstResultView in rstResultViews)
                {
                    lngStrArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rstResultView);
                    // Amounts and the detail array are reset for each account, so nothing from the
                    // previous account reaches this one's line.
                    curEndAmount = decimal.Zero; curTotalSelAmount = decimal.Zero; curTotBegSelected = default(decimal);
                    lngDetailArray = new string[5];
                    curTotalSelAmount = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), highPeriod, postingYear2);
                    if (lowPeriod == 1)
                    {
                        // When lowPeriod is 1 there is no earlier period in postingYear1, so the
                        // opening balance comes from period 12 of the year before. lowPeriod 1 of
                        // year Y reads period 12 of Y - 1, while lowPeriod 4 reads period 3 of Y.
                        curTotBegSelected = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), 12, postingYear1 - 1);
                    }
                    else
                    {
                        curTotBegSelected = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), lowPeriod - 1, postingYear1);
                    }
                    // A balance of 5000 at highPeriod and 3200 before lowPeriod gives 1800, which
                    // is added to the total.
                    curEndAmount = curTotalSelAmount - curTotBegSelected;
                    curTotEndSelected = curTotEndSelected + curEndAmount;
                    if (blnPrintDetail)
                    {
                        // The name slot holds the account number and long name joined by two
                        // spaces.
                        lngDetailArray[1] = lngStrArray[1] + "  " + lngStrArray[2];
                        lngDetailArray[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curTotalSelAmount);
                        lngDetailArray[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curTotBegSelected);
                        lngDetailArray[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curEndAmount);
                        // Slots 1 to 4 match the four field names in order: name, balance at
                        // highPeriod, balance before lowPeriod, and their difference.
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*endbal,lgract*begbal,lgract*actamt", RptLns[1], lngDetailArray, 
                                                                                        ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                        // The bottom text and line count returned here are passed to
                        // CodedReportMiracleWorker to register this account's drill-down row by
                        // lgract.recnum.
                        lngBotRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, 
                                                                                               strDtlTxt, ref lngLinesDisplayed);
                        ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], lngBotRow, mDrillDownController, ref lngLinesDisplayed, "lgract.recnum", "lgract*actnme");
                    }
                }
                if (blnPrintDetail)
                {
                    // Only slot 1 is overwritten with the total. When at least one account was
                    // read, slots 2 to 4 still hold the last account's strings as the total lines
                    // are written.
                    lngDetailArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curTotEndSelected);
                    // RptLns[2] is written with an empty field list, then RptLns[3] with the total
                    // in lgract*actamt, so RptLns needs at least four entries when detail is
                    // printed.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], lngDetailArray, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actamt", RptLns[3], lngDetailArray, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                }
            }
            // The total is returned whether or not detail was printed, so callers can use this for
            // the figure alone.
            return curTotEndSelected;
        }
        /// <summary>
        /// Passes an empty RptHdr. Because RptHdr is a value parameter, header changes made inside
        /// never reach any caller.
        /// </summary>
        static private decimal CashFlow_SelectedAccount(NorveTor.SQL.Connection connection, string strPick, int lowPeriod, int highPeriod, 
                                                        int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, 
                                                        ref string strDtlTxt, ref int lngTxtHgt)
        {
            return CashFlow_SelectedAccount(connection, strPick, lowPeriod, highPeriod, postingYear1, postingYear2, 
                                            blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
        /// <summary>
        /// Uses a local text height starting at 0, so height changes made while printing are
        /// dropped.
        /// </summary>
        static private decimal CashFlow_SelectedAccount(NorveTor.SQL.Connection connection, string strPick, int lowPeriod, int highPeriod, 
                                                        int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt)
        {
            int lngTxtHgt = 0;
            return CashFlow_SelectedAccount(connection, strPick, lowPeriod, highPeriod, postingYear1, postingYear2, 
                                            blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
        /// <summary>
        /// Uses local text and height, so any detail printed is built and then discarded; with
        /// blnPrintDetail false this yields only the total.
        /// </summary>
        static private decimal CashFlow_SelectedAccount(NorveTor.SQL.Connection connection, string strPick, int lowPeriod, int highPeriod, 
                                                        int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns)
        {
            string strDtlTxt = "";
            int lngTxtHgt = 0;
            return CashFlow_SelectedAccount(connection, strPick, lowPeriod, highPeriod, postingYear1, postingYear2, 
                                            blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
        /// <summary>
        /// Opening cash balance. It sums, over every ledger account with acttyp 1, the balance at
        /// the period just before lowPeriod of postingYear1. When blnPrintDetail is set, detail
        /// lines, drill-down rows and total lines follow the same pattern as
        /// CashFlow_SelectedAccount.
        /// </summary>
        static private decimal CashFlow_CashAccount_Range(NorveTor.SQL.Connection connection, int lowPeriod, int highPeriod, 
                                                        int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, 
                                                        ref string strDtlTxt, ref int lngTxtHgt, string RptHdr)
        {
            string lngFldList = "recnum,lngnme";
            decimal curReportingTotal = default(decimal);
            decimal curTotalSelAmount;
            // Slot 0 is not used; slot 1 takes the name and slot 2 the amount.
            string[] lngDetailArray = new string[3];
            string lngBotRow = string.Empty;
            int lngLinesDisplayed = 0;
            string lngQuery = "Select " + lngFldList + " From LgrAct Where lgract.acttyp = 1";
            string[] lngStrArray = new string[3];
            RowData rstResultData;
            List<string> rstResultViews;
            rstResultData = MiddleMan_Extensions.ReadData(connection, lngQuery);
            rstResultViews = rstResultData.GetFieldData();
            foreach (string rstResultView in rstResultViews)
            {
                lngStrArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rstResultView);
                if (lowPeriod == 1)
                {
                    // lowPeriod 1 of year Y reads period 12 of Y - 1, while lowPeriod 7 reads
                    // period 6 of Y.
                    curTotalSelAmount = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), 12, postingYear1 - 1);
                }
                else
                {
                    curTotalSelAmount = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), lowPeriod - 1, postingYear1);
                }
                // Two cash accounts at 2500 and 1500 give a total of 4000.
                curReportingTotal = curReportingTotal + curTotalSelAmount;
                if (blnPrintDetail)
                {
                    // Account number and long name joined by two spaces, matching lgract*actnme.
                    lngDetailArray[1] = lngStrArray[1] + "  " + lngStrArray[2];
                    lngDetailArray[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curTotalSelAmount);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[1], lngDetailArray, 
                                                                                    ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                    // The returned bottom text and line count place this account's drill-down row
                    // by lgract.recnum.
                    lngBotRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, strDtlTxt, ref lngLinesDisplayed);
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], lngBotRow, mDrillDownController, ref lngLinesDisplayed, "lgract.recnum", "lgract*actnme");
                }
            }
            if (blnPrintDetail)
            {
                // Only slot 1 is replaced by the total; slot 2 keeps the last account's amount.
                lngDetailArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curReportingTotal);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], lngDetailArray, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actamt", RptLns[3], lngDetailArray, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
            }
            
            // Returned even when nothing is printed.
            return curReportingTotal;
        }
        /// <summary>
        /// Supplies an empty RptHdr.
        /// </summary>
        static private decimal CashFlow_CashAccount_Range(NorveTor.SQL.Connection connection, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt)
        {
            return CashFlow_CashAccount_Range(connection, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
        /// <summary>
        /// Supplies a local height of 0 that is dropped afterwards.
        /// </summary>
        static private decimal CashFlow_CashAccount_Range(NorveTor.SQL.Connection connection, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt)
        {
            int lngTxtHgt = 0;
            return CashFlow_CashAccount_Range(connection, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
        /// <summary>
        /// Supplies local text and height, so only the returned total survives.
        /// </summary>
        static private decimal CashFlow_CashAccount_Range(NorveTor.SQL.Connection connection, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns)
        {
            string strDtlTxt = "";
            int lngTxtHgt = 0;
            return CashFlow_CashAccount_Range(connection, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }

        /// <summary>
        /// Period amount for either one account, when dedicatedAccount is above zero, or every
        /// account whose acttyp lies between lowRange and highRange. Accounts with acttyp below 11
        /// contribute the change between the balance before lowPeriod and the balance at
        /// highPeriod. Other accounts contribute AccumulateAccountEndingBalance over the period
        /// range. The sum is returned and, with blnPrintDetail, each account and the total are
        /// printed with drill-down rows.
        /// </summary>
        static private decimal CashFlow_Account_Range(NorveTor.SQL.Connection connection, decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt, string RptHdr)
        {
            string lngFldList = "recnum,acttyp,lngnme";
            string lngQuery = string.Empty;
            int lngAcctTyp = 0;
            decimal curReportingTotal = default(decimal);
            decimal curTotalSelAmount;
            decimal curEndAmount;
            decimal curBeginAmount;
            string[] lngDetailArray = new string[5];
            string lngBotRow = string.Empty;
            int lngLinesDisplayed = 0;
            if (dedicatedAccount > decimal.Zero)
            {
                // A positive dedicated account overrides the range, so lowRange and highRange are
                // not used; 0 or a negative value selects the range query.
                lngQuery = "Select " + lngFldList + " From LgrAct Where lgract.recnum = " + dedicatedAccount.ToString();
            }
            else
            {
                // BETWEEN includes both ends, so lowRange 1 and highRange 10 select types 1
                // through 10.
                lngQuery = "Select " + lngFldList + " From LgrAct Where lgract.acttyp Between " + lowRange.ToString() + " And " + highRange.ToString();
            }
            string[] lngStrArray = new string[4];
            RowData rstResultData;
            List<string> rstResultViews;
            rstResultData = MiddleMan_Extensions.ReadData(connection, lngQuery);
            rstResultViews = rstResultData.GetFieldData();
            foreach (string rstResultView in rstResultViews)
            {
                lngStrArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(rstResultView);
                // Fields are recnum, acttyp and lngnme at indexes 1 to 3, so the type is field 2
                // and the name is field 3.
                lngAcctTyp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[2]);
                // Reset for each account so the branch not taken leaves zeros rather than the
                // previous account's figures.
                curTotalSelAmount = decimal.Zero; curEndAmount = decimal.Zero; curBeginAmount = decimal.Zero;
                lngDetailArray = new string[5];
                // Types 1 to 10 use the balance difference; types 11 and above use the accumulated
                // ending balance.
                if (lngAcctTyp < 11)
                {
                    // curBeginAmount holds the balance at highPeriod and curEndAmount the balance
                    // before lowPeriod. They are printed in that order under endbal and begbal, so
                    // the later balance appears first.
                    curBeginAmount = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), highPeriod, postingYear2);
                    if (lowPeriod == 1)
                    {
                        curEndAmount = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), 12, postingYear1 - 1);
                    }
                    else
                    {
                        curEndAmount = AccountingReports.GetAccountPeriodBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), lowPeriod - 1, postingYear1);
                    }
                    // 8000 at highPeriod minus 6500 before lowPeriod gives 1500.
                    curTotalSelAmount = curBeginAmount - curEndAmount;
                }
                else
                {
                    // No separate balances are kept for these accounts, so their detail line below
                    // uses the two-field layout with name and amount only.
                    curTotalSelAmount = AccountingReports.AccumulateAccountEndingBalance(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(lngStrArray[1]), 
                                                                                            lowPeriod, highPeriod, postingYear1, postingYear2);
                }
                curReportingTotal += curTotalSelAmount;
                if (blnPrintDetail)
                {
                    // Account number and long name, taken from field 3 here because acttyp
                    // occupies field 2.
                    lngDetailArray[1] = lngStrArray[1] + "  " + lngStrArray[3];
                    if (lngAcctTyp < 11)
                    {
                        lngDetailArray[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curBeginAmount);
                        lngDetailArray[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curEndAmount);
                        lngDetailArray[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curTotalSelAmount);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*endbal,lgract*begbal,lgract*actamt", RptLns[1], lngDetailArray, 
                                                                                ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                    }
                    else
                    {
                        lngDetailArray[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curTotalSelAmount);
                        ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actnme,lgract*actamt", RptLns[1], lngDetailArray, 
                                                                                ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                    }
                    // Both layouts fill RptLns[1]; this account's drill-down row is then
                    // registered by lgract.recnum.
                    lngBotRow = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, strDtlTxt, ref lngLinesDisplayed);
                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], lngBotRow, mDrillDownController, ref lngLinesDisplayed, "lgract.recnum", "lgract*actnme");
                }
            }
            if (blnPrintDetail)
            {
                // Only slot 1 is replaced by the total; the other slots keep the last account's
                // strings.
                lngDetailArray[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(curReportingTotal);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[2], lngDetailArray, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "lgract*actamt", RptLns[3], lngDetailArray, ref strDtlTxt, ref lngTxtHgt, ref RptHdr);
            }
            
            return curReportingTotal;
        }
        /// <summary>
        /// Supplies an empty RptHdr.
        /// </summary>
        static private decimal CashFlow_Account_Range(NorveTor.SQL.Connection connection, decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt, ref int lngTxtHgt)
        {
            return CashFlow_Account_Range(connection, dedicatedAccount, lowRange, highRange, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
        /// <summary>
        /// Supplies a local height of 0 that is dropped afterwards.
        /// </summary>
        static private decimal CashFlow_Account_Range(NorveTor.SQL.Connection connection, decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns, ref string strDtlTxt)
        {
            int lngTxtHgt = 0;
            return CashFlow_Account_Range(connection, dedicatedAccount, lowRange, highRange, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
        /// <summary>
        /// Supplies local text and height, so only the returned total survives.
        /// </summary>
        static private decimal CashFlow_Account_Range(NorveTor.SQL.Connection connection, decimal dedicatedAccount, decimal lowRange, decimal highRange, int lowPeriod, int highPeriod, int postingYear1, int postingYear2, bool blnPrintDetail, string[] RptLns)
        {
            string strDtlTxt = "";
            int lngTxtHgt = 0;
            return CashFlow_Account_Range(connection, dedicatedAccount, lowRange, highRange, lowPeriod, highPeriod, postingYear1, postingYear2, blnPrintDetail, RptLns, ref strDtlTxt, ref lngTxtHgt, "");
        }
    }
}
