/*
 * Shows a project review chart window. The user picks one of six graphs from the Graph menu, and a
 * selection dialog returns a job list and date range through the shared Wg.DlgRtn string. Crt_Gph
 * turns that reply into SQL filters, sums the query results into the DtaSet grid and the CstCde
 * label list, and hands a DataTable to GraphFunctions.DisplayChart. Set_Graph_Scale and Rnd_Up_Lmt
 * then fix the Y-axis range and step, and the scrollbar pages through long data by rebuilding a
 * 10- or 20-row table from the same DtaSet and CstCde. The Format menu restyles and redraws the
 * chart, the Statistics menu adds an overlay, tooltips show formatted values or database
 * descriptions, and the Print menu copies or prints the chart. On close, the last graph and format
 * numbers are written to the MscTbl table.
 */
#pragma warning disable CS0618
#pragma warning disable CA1416
#region Imports

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.AppServer;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Enumerations;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.Data;
using ScrollEventArgs = System.Windows.Forms.ScrollEventArgs;
using Wg = ZalriRix.MasterBuilder.GlobalConstants;
using Wf = ZalriRix.MasterBuilder.Utilities.GraphFunctions;
using Wi = ZalriRix.StringUtilities.MBString;
using Wm = ZalriRix.MasterBuilder.Data.DBFunctions;

#endregion

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    /// <summary>
    /// A form reached through DefInstance. Its menu arrays are 1-based with slot 0 left null, so
    /// every handler finds its item's position with Array.IndexOf and uses that position directly
    /// as the menu number.
    /// </summary>
    internal class Frm13_2 : VbxForm
    {
        /// <summary>
        /// Kind of number being charted. Crt_Gph chooses it per graph and casts it to
        /// GraphFunctions.ValueType for DisplayChart, and the tooltip handler reads it to pick a
        /// plain, dollar or percent format.
        /// </summary>
        private enum ChartValueType
        {
            GenericValue,
            DollarValue,
            PercentValue
        }

        /// <summary>
        /// Menu number (1 to 6) of the graph last chosen in mnu_Graph_Click, and 0 until one is
        /// chosen. HScroll1_Change switches on it to rebuild the visible window, and Save_Defaults
        /// stores it.
        /// </summary>
        private int GphTyp = 0;
        /// <summary>
        /// Format menu number (1 to 4), mapped in SetChartType to column, 3D column, line and area.
        /// It stays 0 until ShowSampleChart first runs, and DisplayChart receives it minus one.
        /// </summary>
        private int FmtTyp = 0;

        /// <summary>
        /// Job list and date range taken from the selection dialog's tab-separated reply; Crt_Gph
        /// turns them into SQL filters and into the chart title text.
        /// </summary>
        private string FstDte = string.Empty;
        private string JobLst = string.Empty;
        private string LstDte = string.Empty;
        /// <summary>
        /// X-axis labels of the current graph (cost codes, job numbers or week numbers). The list
        /// is 0-based and paired with the 1-based columns of DtaSet, so CstCde[n - 1] labels
        /// DtaSet[*, n].
        /// </summary>
        private List<string> CstCde = new List<string>();
        /// <summary>
        /// Totals grid rebuilt by each graph in Crt_Gph. Row 1 holds budget or invoiced amounts,
        /// row 2 holds job costs and row 3 holds derived values (profit or running cash); row 0 and
        /// column 0 stay unused. It is kept as a field so scrolling can re-slice it without a new
        /// query.
        /// </summary>
        private decimal[,] DtaSet = null;
        private DataTable mDataTable;
        /// <summary>
        /// Lowest and highest charted values. They are reset at the start of Crt_Gph and passed by
        /// reference to Set_Graph_Scale, which widens them to the final axis limits.
        /// </summary>
        private decimal Min = 0;
        private decimal Max = 0;
        private ChartValueType chartValueType = ChartValueType.GenericValue;
        /// <summary>
        /// Data point the tooltip handler currently draws with a circle marker, kept so the marker
        /// can be cleared when the pointer leaves it.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.DataPoint _prevPoint = null;

        /// <summary>
        /// Lazily created shared instance returned by DefInstance. m_InitializingDefInstance tells
        /// the constructor that DefInstance itself is creating the form.
        /// </summary>
        private static Frm13_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Graph_1;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Graph_2;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Graph_3;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Graph_4;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Graph_5;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Graph_6;
        public System.Windows.Forms.ToolStripMenuItem mnu_GraphType;
        private System.Windows.Forms.ToolStripMenuItem _mnu_ChartType_1;
        private System.Windows.Forms.ToolStripMenuItem _mnu_ChartType_2;
        private System.Windows.Forms.ToolStripMenuItem _mnu_ChartType_3;
        private System.Windows.Forms.ToolStripMenuItem _mnu_ChartType_4;
        public System.Windows.Forms.ToolStripMenuItem mnu_Format;
        private System.Windows.Forms.ToolStripMenuItem _mnu_print_1;
        private System.Windows.Forms.ToolStripMenuItem _mnu_print_2;
        public System.Windows.Forms.ToolStripMenuItem mnu_printing;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Stats_1;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Stats_2;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Stats_3;
        private System.Windows.Forms.ToolStripMenuItem _mnu_Stats_4;
        public System.Windows.Forms.ToolStripMenuItem mnu_MainStat;
        public System.Windows.Forms.ToolStripMenuItem mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private VbxPanel Panel1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        public System.Windows.Forms.HScrollBar HScroll1;

        /// <summary>
        /// Each menu array holds one more slot than there are items because index 0 is never
        /// filled; the Initializemnu_ methods fill slots 1 and up.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem[] mnu_ChartType = new System.Windows.Forms.ToolStripMenuItem[5];
        public System.Windows.Forms.ToolStripMenuItem[] mnu_Graph = new System.Windows.Forms.ToolStripMenuItem[7];
        public System.Windows.Forms.ToolStripMenuItem[] mnu_Stats = new System.Windows.Forms.ToolStripMenuItem[5];
        public System.Windows.Forms.ToolStripMenuItem[] mnu_Print = new System.Windows.Forms.ToolStripMenuItem[3];

        #region Sample Data and Graph

        /// <summary>
        /// Fills mDataTable with five fixed rows of two integer series and draws them under the
        /// title "Chart Sample". mnu_ChartType_Click checks for that exact title to decide whether
        /// to redraw the sample or re-query the database.
        /// </summary>
        private void ShowSampleChart()
        {
            mDataTable = new DataTable();
            mDataTable.Columns.Add("Type", typeof(string));
            mDataTable.Columns.Add("A", typeof(int));
            mDataTable.Columns.Add("B", typeof(int));
            mDataTable.Rows.Add(new object[] { "R1", 62, 75 });
            mDataTable.Rows.Add(new object[] { "R2", 37, 82 });
            mDataTable.Rows.Add(new object[] { "R3", 59, 95 });
            mDataTable.Rows.Add(new object[] { "R4", 46, 38 });
            mDataTable.Rows.Add(new object[] { "R5", 51, 63 });
            // FmtTyp is still 0 on the first call from Load. Setting it to 1 (2D column) first
            // keeps the FmtTyp - 1 cast below from going negative and applies the matching chart
            // style.
            if (FmtTyp == 0)
            {
                FmtTyp = 1;
                SetChartType();
            }

            // The cast followed by minus one turns the 1-based FmtTyp into the 0-based
            // GraphFunctions.ChartType value.
            GraphFunctions.DisplayChart(chart1, mDataTable, (GraphFunctions.ChartType)FmtTyp - 1, "Chart Sample", "", GraphFunctions.ValueType.Generic, this.Font.FontFamily);
        }
        #endregion

        /// <summary>
        /// Sort comparison for cost codes. Two numeric strings compare by value, so "20" sorts
        /// before "100". A numeric string always sorts before a non-numeric one, and two
        /// non-numeric strings fall back to string.Compare.
        /// </summary>
        private int CompareDecimalStrings<T>(T x, T y)
        {
            decimal X, Y;

            if (decimal.TryParse(x.ToString(), out X))
            {
                if (decimal.TryParse(y.ToString(), out Y))
                    return decimal.Compare(X, Y);
                else
                    return -1;
            }
            else
            {
                if (decimal.TryParse(y.ToString(), out Y))
                    return 1;
            }

            return string.Compare(x.ToString(), y.ToString());
        }

        /// <summary>
        /// Removes every character other than letters, digits, '/', '-', '.' and space from a date
        /// string. A '#' or quote in the dialog's text therefore cannot end the #...# date literal
        /// built in Crt_Gph early. A null input gives an empty string.
        /// </summary>
        private static string SqlDateText(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char ch in value ?? string.Empty)
            {
                if (char.IsLetterOrDigit(ch) || ch == '/' || ch == '-' || ch == '.' || ch == ' ')
                    sb.Append(ch);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the chart for the checked Graph menu item on the given connection. It builds
        /// the job filter Q and the date clauses W and R, runs that graph's queries, and sums the
        /// results into DtaSet and CstCde. It then fills mDataTable with the first window of rows,
        /// sets the Y-axis scale and scrollbar range, and finally reapplies the chosen statistics
        /// overlay. When nothing is found it shows a message instead of drawing.
        /// </summary>
        private void Crt_Gph(Connection connection)
        {
            int I = 0;
            string A = string.Empty;
            string Q = string.Empty;
            string W = string.Empty;
            string E = string.Empty;
            string R = string.Empty;
            string T = string.Empty;
            string Y = string.Empty;
            string U = string.Empty;
            string SQL = string.Empty;
            string P = string.Empty;
            string[] Wrk_Sng = new string[3];
            int J = 0;
            short K = 0;
            short L = 0;
            string SCd = string.Empty;
            string Wrk_Str = string.Empty;
            int SCt = 0;
            string CCd = string.Empty;
            string CPl = string.Empty;
            int iPos = 0;
            string tmp = string.Empty;
            int Wrk_Bdg = 0;
            int Bgt = 0;
            int Ict = 0;
            int JIx = 0;
            int CIx = 0;
            int Dys = 0;
            int Idx = 0;
            string Wrk_Ttl = string.Empty;
            string Pry_Nme = string.Empty;

            // Every graph starts from a clean range of 0. Each case raises Max and lowers Min only
            // when a value goes past them, so 0 always lies inside the axis.
            chartValueType = ChartValueType.GenericValue;

            Max = 0;
            Min = 0;
            decimal Chg = 0;

            HScroll1.Visible = false;

            // Finds the checked graph item. If none is checked, the loop ends with I = 7, which
            // matches no case below, so only SetStatistics runs.
            for (I = 1; I <= 6; I++)
            {
                if (mnu_Graph[I].Checked)
                {
                    break;
                }
            }
            SCd = JobLst;

            // Job list forms: "12-15" becomes "jobnum Between 12 And 15", and "3,7" becomes
            // "(jobnum = 3 Or jobnum = 7)". A single positive number filters one job and fetches
            // its name for the title; anything else means all jobs with jobnum > 0. A holds the
            // title prefix, padded with three spaces.
            if (SCd.IndexOf('-') >= 0)
            {
                A = "Job " + SCd + new string(' ', 3);
                Q = "jobnum Between " + (Wi.Str_Num_Val(SCd.Substring(0, Math.Min(SCd.Length, SCd.IndexOf('-')))) ).ToString() + " And " + (Wi.Str_Num_Val(SCd.Substring(SCd.IndexOf('-') + 1)) );
            }
            else if (SCd.IndexOf(',') >= 0)
            {
                A = "Job " + SCd.Replace(",", ", ") + new string(' ', 3);
                // Takes one comma-separated job number from SCd on each pass until SCd is empty. T
                // is empty for the first term and " Or " afterwards, so the terms join without a
                // leading Or.
                while (SCd.Length > 0)
                {
                    if (SCd.IndexOf(',') >= 0)
                    {
                        W = SCd.Substring(0, Math.Min(SCd.Length, SCd.IndexOf(',')));
                        SCd = SCd.Substring(SCd.IndexOf(',') + 1);
                    }
                    else
                    {
                        W = SCd;
                        SCd = "";
                    }
                    
                    Q = Q + T + "jobnum = " + (Wi.Str_Num_Val(W) ).ToString();
                    T = " Or ";
                }
                Q = "(" + Q + ")";
            }
            else
            {
                if (Wi.Str_Num_Val(SCd) > 0)
                {
                    E = (Wi.Str_Num_Val(SCd) ).ToString();
                    // Reads the job's short name from actrec by record number, used only in the
                    // title.
                    R = MiddleMan.GetField(connection, "actrec", "shtnme", E, "recnum");
                    A = "Job " + E + " - " + R + new string(' ', 3);
                    Q = "jobnum = " + (Wi.Str_Num_Val(SCd) ).ToString();
                }
                else
                {
                    A = "All Jobs" + new string(' ', 3);
                    Q = "jobnum > 0";
                }
            }

            W = string.Empty;
            // Date clauses are added only when both dates give a positive number through
            // Str_Num_Val. W filters invoices by InvDte, R filters job costs by TrnDte, and Y adds
            // the range to the title.
            if (Wi.Str_Num_Val(FstDte) > 0 && Wi.Str_Num_Val(LstDte) > 0)
            {
                string fstDte = SqlDateText(FstDte);
                string lstDte = SqlDateText(LstDte);
                W = " And InvDte Between #" + fstDte + "# And #" + lstDte + "#";
                R = " And TrnDte Between #" + fstDte + "# And #" + lstDte + "#";
                Y = new string(' ', 3) + FstDte + " to " + LstDte;
            }

            mDataTable = null;
            Pry_Nme = string.Empty;
            string Gph_Ttl = string.Empty;
            string Cst_Cde = string.Empty;
            
            switch (I)
            {
                // Nine cost types run across the X axis. Row 1 sums the nine budget columns of
                // every matching bdglin record, with field L going to type L, plus approved
                // change-order lines by their csttyp. Row 2 sums posted job costs by csttyp.
                // Budget tables key the job as recnum, hence the Replace on Q.
                case 1: // Cost/Budget by Type
                    Cst_Cde = "Cost Type";
                    chartValueType = ChartValueType.DollarValue;
                    mDataTable = new DataTable();
                    mDataTable.Columns.Add("Type", typeof(string));
                    mDataTable.Columns.Add("Cost", typeof(decimal));
                    mDataTable.Columns.Add("Budget", typeof(decimal));
                    Gph_Ttl = A + " Cost/Budget by Type" + Y;
                    DtaSet = new decimal[3, 10];
                    E = Q.Replace ("jobnum", "recnum");
                    P = "matbdg,labbdg,eqpbdg,subbdg,othbdg,usrcs6,usrcs7,usrcs8,usrcs9,cstcde";
                    SQL = "Select " + P + " From bdglin Where " + E;
                    Wrk_Sng = new string[11];

                    RowData data_141 = connection.ReadData(SQL);
                    List<string> records_141 = data_141.GetFieldData();
                    foreach (string record_141 in records_141)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_141);
                        L = 1;
                        for (L = 1; L <= 9; L++)
                        {
                            DtaSet[1, L] = (DtaSet[1, L] + Wi.Str_Num_Val(Wrk_Sng[L]) );
                        }
                    }
                    // Change-order lines are filtered on prmchg.jobnum, so the recnum filter is
                    // rewritten once more for the joined query.
                    Pry_Nme = E.Replace ("recnum", "prmchg.jobnum");
                    SQL = "Select sbcgln.csttyp,sbcgln.bdgprc from sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = PrmChg.RecNum Where PrmChg.Status = 1 And " + Pry_Nme;
                    Wrk_Sng = new string[3];
                    RowData data_173 = connection.ReadData(SQL);
                    List<string> records_173 = data_173.GetFieldData();
                    foreach (string record_173 in records_173)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_173);
                        // csttyp is used directly as the DtaSet column, so it has to lie between 1
                        // and 9 for an array sized [3, 10].
                        J = (int)Wi.Str_Num_Val(Wrk_Sng[1]);
                        DtaSet[1, J] = (DtaSet[1, J] + Wi.Str_Num_Val(Wrk_Sng[2]));
                    }
                    SQL = "Select csttyp,cstamt from jobcst Where Status = 1 And " + Q + R;
                    Wrk_Sng = new string[3];
                    RowData data_181 = connection.ReadData(SQL);
                    List<string> records_181 = data_181.GetFieldData();
                    foreach (string record_181 in records_181)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_181);
                        J = (int)Wi.Str_Num_Val(Wrk_Sng[1]);
                        DtaSet[2, J] = (DtaSet[2, J] + Wi.Str_Num_Val(Wrk_Sng[2]));
                    }

                    // The range spans both the budget and cost rows across all nine types.
                    for (short iIdx = 1; iIdx <= 2; iIdx++)
                    {
                        for (L = 1; L <= 9; L++)
                        {
                            if (DtaSet[iIdx, L] > Max)
                                Max = DtaSet[iIdx, L];
                            if (DtaSet[iIdx, L] < Min)
                                Min = DtaSet[iIdx, L];
                        }
                    }
                    // Both limits still being 0 means every total was 0 or nothing matched; no
                    // table is drawn and the chart is left as it was.
                    if (Min == 0 && Max == 0)
                    {
                        MBMessageBox.mbMsgBox("No budget or job cost records found for the selected job(s).");
                    }
                    else
                    {
                        for (L = 1; L <= 9; L++)
                        {
                            // Each row holds the cost type number, then cost, then budget, so the
                            // cost series comes first.
                            mDataTable.Rows.Add(new object[] { L.ToString(), DtaSet[2, L], DtaSet[1, L] });
                        }

                        GraphFunctions.DisplayChart(chart1, mDataTable, (GraphFunctions.ChartType)FmtTyp - 1, Gph_Ttl, Cst_Cde, (GraphFunctions.ValueType)chartValueType, this.Font.FontFamily);
                        Set_Graph_Scale(ref Min, ref Max);
                    }

                    break;

                // Cost codes run across the X axis, ten at a time. Case 3 charts cost minus budget
                // per code instead of the two amounts.
                case 2: // Cost/Budget by Code
				case 3: // Over/Under by Code
                    Cst_Cde = "Cost Code";
                    chartValueType = ChartValueType.DollarValue;
                    mDataTable = new DataTable();
                    switch (I)
                    {
                        case 2:
                            Gph_Ttl = A + " Cost/Budget" + Y;
                            break;
                        case 3:
                            Gph_Ttl = A + " Over/Under" + Y;
                            break;
                    }

                    E = Q.Replace ("jobnum", "recnum");
                    // tmp collects distinct codes as a comma-wrapped list. It starts with "," so
                    // each code can be tested as ",code,"; after codes 100 and 200 it reads
                    // ",100,200,". A code already present is skipped, so codes from both tables
                    // appear only once.
                    tmp = ",";
                    SQL = "Select cstcde From BdgLin Where " + E + " Order By cstcde";
                    Wrk_Sng = new string[2];

                    RowData data_219 = connection.ReadData(SQL);
                    List<string> records_219 = data_219.GetFieldData();
                    foreach (string record_219 in records_219)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_219);
                        Wrk_Str = "," + Wrk_Sng[1] + ",";
                        if (tmp.IndexOf(Wrk_Str) + 1 == 0)
                        {
                            tmp = tmp + Wrk_Sng[1] + ",";
                        }
                    }
                    SQL = "Select cstcde From jobcst Where Status = 1 and " + Q + " Order By cstcde";
                    Wrk_Sng = new string[2];
                    RowData data_229 = connection.ReadData(SQL);
                    List<string> records_229 = data_229.GetFieldData();
                    foreach (string record_229 in records_229)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_229);
                        Wrk_Str = "," + Wrk_Sng[1] + ",";
                        if (tmp.IndexOf(Wrk_Str) + 1 == 0)
                        {
                            tmp = tmp + Wrk_Sng[1] + ",";
                        }
                    }
                    // This first call takes the empty entry before the leading comma. What remains
                    // has one comma per code, so Str_Ins_Cnt gives the code count SCt.
                    MBString.Str_Nxt_Str (1, ref tmp, ",");
                    SCt = MBString.Str_Ins_Cnt(tmp, ",");
                    if (SCt == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to create graph. No budget or job cost records found for the selected job(s).");
                    }
                    else
                    {
                        CstCde.Clear();
                        // Sized SCt + 1 so the codes use columns 1 to SCt.
                        DtaSet = new decimal[3, SCt + 1];

                        L = 1;
                        while (tmp.Length > 0)
                        {
                            CCd = MBString.Str_Nxt_Str(1, ref tmp, ",");
                            CstCde.Add(CCd);
                            L++;
                        }
                        L = 2;
                        // Codes are sorted numerically after collection, so DtaSet column n
                        // belongs to the n-th code in sorted order.
                        CstCde.Sort(CompareDecimalStrings);
                        P = "matbdg,labbdg,eqpbdg,subbdg,othbdg,usrcs6,usrcs7,usrcs8,usrcs9";
                        for (var SCtr = 1; SCtr <= CstCde.Count; SCtr++)
                        {
                            CCd = CstCde[SCtr - 1];
                            // One budget query per code, summing the nine budget columns of its
                            // lines into row 1.
                            SQL = "Select " + P + " From BdgLin Where " + E + " and cstcde = " + CCd;
                            Wrk_Sng = new string[10];
                            RowData data_262 = connection.ReadData(SQL);
                            List<string> records_262 = data_262.GetFieldData();
                            foreach (string record_262 in records_262)
                            {
                                Wrk_Sng = MBString.ConvertToStringArray(record_262);
                                for (L = 1; L <= 9; L++)
                                {
                                    DtaSet[1, SCtr] = (DtaSet[1, SCtr] + Wi.Str_Num_Val(Wrk_Sng[L]));
                                }
                            }
                        }
                        Pry_Nme = E.Replace ("recnum", "prmchg.jobnum");
                        SQL = "Select sbcgln.cstcde,sbcgln.bdgprc from sbcgln,prmchg,sbcgln Inner Join PrmChg On sbcgln.RecNum = PrmChg.RecNum Where PrmChg.Status = 1 And " + Pry_Nme;
                        Wrk_Sng = new string[3];
                        RowData data_294 = connection.ReadData(SQL);
                        List<string> records_294 = data_294.GetFieldData();
                        foreach (string record_294 in records_294)
                        {
                            Wrk_Sng = MBString.ConvertToStringArray(record_294);
                            CCd = Wrk_Sng[1];
                            // Adding one to Str_Fnd_Ext's result moves from CstCde's 0-based
                            // positions to DtaSet's 1-based columns.
                            iPos = MBString.Str_Fnd_Ext(CstCde.ToArray (), CstCde.Count - 1, CCd) + 1;
                            if (iPos > -1)
                            {
                                DtaSet[1, iPos] = (DtaSet[1, iPos] + Wi.Str_Num_Val(Wrk_Sng[2]));
                            }
                        }
                        SQL = "Select cstcde,cstamt from jobcst Where Status = 1 And " + Q + R;
                        Wrk_Sng = new string[3];
                        RowData data_304 = connection.ReadData(SQL);
                        List<string> records_304 = data_304.GetFieldData();
                        foreach (string record_304 in records_304)
                        {
                            Wrk_Sng = MBString.ConvertToStringArray(record_304);
                            CCd = Wrk_Sng[1];
                            iPos = MBString.Str_Fnd_Ext(CstCde.ToArray (), CstCde.Count - 1, CCd) + 1;
                            if (iPos > -1)
                            {
                                DtaSet[2, iPos] = (DtaSet[2, iPos] + Wi.Str_Num_Val(Wrk_Sng[2]));
                            }
                        }

                        // Only the first ten codes go into mDataTable. Later codes are reached
                        // through the scrollbar, which re-slices DtaSet in HScroll1_Change.
                        switch (I)
                        {
                            case 2: // Cost/Budget by Code
                                for (L = 0; L <= CstCde.Count - 1; L++)
                                {
                                    if (DtaSet[1, L + 1] > Max)
                                        Max = DtaSet[1, L + 1];

                                    if (DtaSet[1, L + 1] < Min)
                                        Min = DtaSet[1, L + 1];
                                    if (DtaSet[2, L + 1] > Max)
                                        Max = DtaSet[2, L + 1];
                                    if (DtaSet[2, L + 1] < Min)
                                        Min = DtaSet[2, L + 1];
                                }
                                mDataTable.Columns.Add("CostCode", typeof(string));
                                mDataTable.Columns.Add("Cost", typeof(decimal));
                                mDataTable.Columns.Add("Budget", typeof(decimal));
                                for (L = 0; L <= 9; L++)
                                {
                                    if (L <= CstCde.Count - 1)
                                    {
                                        string costCode = GetWholeNumberCostCode(CstCde[L]);
                                        mDataTable.Rows.Add(new object[] { costCode, DtaSet[2, L + 1], DtaSet[1, L + 1] });
                                    }
                                }
                                GraphFunctions.DisplayChart(chart1, mDataTable, (GraphFunctions.ChartType)FmtTyp - 1, Gph_Ttl, Cst_Cde, (GraphFunctions.ValueType)chartValueType, this.Font.FontFamily);
                                break;
                            case 3: // Over/Under by Code
                                for (L = 0; L <= CstCde.Count - 1; L++)
                                {
                                    // For over/under, the range comes from cost minus budget. For
                                    // example, cost 1,200 against budget 1,000 gives 200, and cost
                                    // 1,200 against budget 1,500 gives -300.
                                    if (( DtaSet[2, L + 1] - DtaSet[1, L + 1] ) > Max)
                                        Max = ( DtaSet[2, L + 1] - DtaSet[1, L + 1] );
                                    if (( DtaSet[2, L + 1] - DtaSet[1, L + 1] ) < Min)
                                        Min = ( DtaSet[2, L + 1] - DtaSet[1, L + 1] );
                                }
                                mDataTable.Columns.Add("CostCode", typeof(string));
                                mDataTable.Columns.Add("Cost Minus Budget", typeof(decimal));
                                for (L = 0; L <= 9; L++)
                                {
                                    if (L <= CstCde.Count - 1)
                                    {
                                        string costCode = GetWholeNumberCostCode(CstCde[L]);
                                        mDataTable.Rows.Add(new object[] { costCode, DtaSet[2, L + 1] - DtaSet[1, L + 1] });
                                    }
                                }
                                GraphFunctions.DisplayChart(chart1, mDataTable, (GraphFunctions.ChartType)FmtTyp - 1, Gph_Ttl, Cst_Cde, (GraphFunctions.ValueType)chartValueType, this.Font.FontFamily);
                                break;
                        }

                        // With LargeChange 1, the Maximum equals SCt - 9, so the highest start
                        // position shows the last ten codes. For example, 25 codes give Maximum 16
                        // and a last window of codes 16 to 25. Ten or fewer codes need no
                        // scrolling.
                        HScroll1.Value = 1;
                        if (SCt > 10)
                        {
                            HScroll1.Maximum = ( SCt - 9 + HScroll1.LargeChange ) - 1;
                            HScroll1.Visible = true;
                        }
                        else
                        {
                            HScroll1.Maximum = ( 1 + HScroll1.LargeChange ) - 1;
                            HScroll1.Visible = false;
                        }

                        Set_Graph_Scale(ref Min, ref Max);
                    }

                    break;

                // One bar per job that has receivable invoices below status 5. Row 1 sums invoice
                // totals and row 2 sums posted job costs per job, each within the date range, and
                // row 3 holds the profit.
                case 4: // Gross Profit % by Job
                case 5: // Gross Profit $ by Job
                    switch (I)
                    {
                        case 4:
                            Gph_Ttl = A + " Gross Profit %" + Y;
                            chartValueType = ChartValueType.PercentValue;
                            break;
                        case 5:
                            Gph_Ttl = A + " Gross Profit $" + Y;
                            chartValueType = ChartValueType.DollarValue;
                            break;
                    }
                    Cst_Cde = "Job";
                    mDataTable = new DataTable();
                    mDataTable.Columns.Add("Job#", typeof(string));
                    mDataTable.Columns.Add("Value", typeof(decimal));

                    // The same comma-wrapped distinct list as in the cost-code graphs, here
                    // holding job numbers in jobnum order.
                    tmp = ",";
                    SQL = "Select jobnum From acrinv Where Status < 5 and " + Q + " Order By jobnum";
                    Wrk_Sng = new string[2];
                    RowData data_394 = connection.ReadData(SQL);
                    List<string> records_394 = data_394.GetFieldData();
                    foreach (string record_394 in records_394)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_394);
                        CPl = "," + Wrk_Sng[1] + ",";
                        if (tmp.IndexOf(CPl) + 1 == 0)
                        {
                            tmp = tmp + Wrk_Sng[1] + ",";
                        }
                    }
                    MBString.Str_Nxt_Str (1, ref tmp, ",");
                    SCt = MBString.Str_Ins_Cnt(tmp, ",");
                    if (SCt == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to create graph. No receivable invoices found for the selected job(s).");
                    }
                    else
                    {
                        // Four rows, so row 3 can hold the per-job result.
                        DtaSet = new decimal[4, SCt + 1];
                        CstCde.Clear();
                        K = 0;
                        while (tmp.Length > 0)
                        {
                            K++;
                            CstCde.Add(MBString.Str_Nxt_Str(1, ref tmp, ","));
                            // One invoice-total query per job. CstCde[K - 1] is the job just
                            // added, and W limits the query to the date range.
                            SQL = "Select invttl from acrinv where Status < 5 And jobnum = " + (Wi.Str_Num_Val(CstCde[K - 1]) ).ToString() + W;
                            Wrk_Sng = new string[2];
                            
                            RowData data_411 = connection.ReadData(SQL);
                            List<string> records_411 = data_411.GetFieldData();
                            foreach (string record_411 in records_411)
                            {
                                Wrk_Sng = MBString.ConvertToStringArray(record_411);
                                DtaSet[1, K] = (DtaSet[1, K] + Wi.Str_Num_Val(Wrk_Sng[1]) );
                            }
                        }
                        K = 0;
                        while (K < (CstCde.Count))
                        {
                            K++;
                            // Costs per job are read in a second pass over the same list, limited
                            // by R.
                            SQL = "Select cstamt From JobCst Where Status = 1 And jobnum = " + (Wi.Str_Num_Val(CstCde[K - 1]) ).ToString() + R;
                            Wrk_Sng = new string[2];
                            
                            RowData data_418 = connection.ReadData(SQL);
                            List<string> records_418 = data_418.GetFieldData();
                            foreach (string record_418 in records_418)
                            {
                                Wrk_Sng = MBString.ConvertToStringArray(record_418);
                                DtaSet[2, K] = (DtaSet[2, K] + Wi.Str_Num_Val(Wrk_Sng[1]));
                            }
                        }
                        for (L = 1; L <= CstCde.Count; L++)
                        {
                            switch (I)
                            {
                                case 4:
                                    // Case 4 gives a fraction, not a percentage: invoiced 10,000
                                    // with cost 7,500 gives 0.25, which the tooltip format shows
                                    // as 25%. A job with nothing invoiced gives 0 instead of
                                    // dividing by zero.
                                    if (DtaSet[1, L] != 0)
                                        Chg = ((DtaSet[1, L] - DtaSet[2, L]) / DtaSet[1, L]);
                                    else
                                        Chg = 0;
                                    break;
                                case 5:
                                    Chg = (DtaSet[1, L] - DtaSet[2, L]) ;
                                    break;
                            }
                            DtaSet[3, L] = Chg;
                            
                            if (Chg > Max)
                                Max = Chg;
                            if (Chg < Min)
                                Min = Chg;
                        }

                        // Percent graphs with a Max at or below 1 get an axis top of exactly 1
                        // from Set_Graph_Scale.
                        Set_Graph_Scale(ref Min, ref Max);

                        HScroll1.Value = 1;
                        // Twenty jobs fit per window. With LargeChange 1, the Maximum is SCt - 19,
                        // the start of the last full window.
                        if (SCt > 20)
                        {
                            HScroll1.Maximum = ( SCt - 19 + HScroll1.LargeChange ) - 1;
                            HScroll1.Visible = true;
                        }
                        else
                        {
                            HScroll1.Maximum = ( 1 + HScroll1.LargeChange ) - 1;
                            HScroll1.Visible = false;
                        }
                        // Only the first twenty jobs enter the table; the rest come from
                        // scrolling.
                        for (L = 1; L <= 20; L++)
                        {
                            if (L <= CstCde.Count)
                            {
                                mDataTable.Rows.Add (new object[] { CstCde[L - 1], DtaSet[3, L] });
                            }
                        }
                        GraphFunctions.DisplayChart(chart1, mDataTable, (GraphFunctions.ChartType)FmtTyp - 1, Gph_Ttl, Cst_Cde, (GraphFunctions.ValueType)chartValueType, this.Font.FontFamily);
                    }
                    break;

                // Weekly running cash position. Week 1 starts at the earliest invoice or cost date
                // found, each invoice adds to its week and each cost subtracts from it, and row 3
                // holds the cumulative balance.
                case 6: // Cash Flow
                    mDataTable = new DataTable();
                    mDataTable.Columns.Add("Week", typeof(string));
                    mDataTable.Columns.Add("CashFlow", typeof(decimal));
                    Gph_Ttl = A + " Cash Flow" + Y;
                    Cst_Cde = "Weeks";
                    chartValueType = ChartValueType.DollarValue;

                    SQL = "Select invdte From acrinv Where " + Q + W + " And Status < 5";
                    Wrk_Sng = new string[2];
                    
                    RowData data_448 = connection.ReadData(SQL);
                    List<string> records_448 = data_448.GetFieldData();
                    foreach (string record_448 in records_448)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_448);
                        CIx = MBDate.Date2Num(Wrk_Sng[1]);
                        // JIx tracks the earliest day number and Idx the latest. A JIx of 0 also
                        // means none found yet, so the first date always sets it.
                        if (JIx > CIx  || JIx == 0)
                        {
                            JIx = CIx;
                        }
                        if (Idx < CIx)
                        {
                            Idx = CIx;
                        }
                    }
                    SQL = "Select trndte From jobcst Where Status = 1 And " + Q + R;
                    Wrk_Sng = new string[2];
                    
                    RowData data_455 = connection.ReadData(SQL);
                    List<string> records_455 = data_455.GetFieldData();
                    foreach (string record_455 in records_455)
                    {
                        Wrk_Sng = MBString.ConvertToStringArray(record_455);
                        CIx = MBDate.Date2Num(Wrk_Sng[1]);
                        if (JIx > CIx || JIx == 0)
                        {
                            JIx = CIx;
                        }
                        if (Idx < CIx)
                        {
                            Idx = CIx;
                        }
                    }
                    // JIx still being 0 means no dated invoice or cost was found.
                    if (JIx == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to create graph. No receivable invoices or job costs found for the selected job(s).");
                    }
                    else
                    {
                        // Integer division counts whole weeks: earliest day 1000 and latest day
                        // 1020 give (21 / 7) + 1 = 4 weeks. A date falls in week ((day - JIx) / 7)
                        // + 1, so day 1020 lands in week 3, and every found date maps into 1 to
                        // Bgt.
                        Bgt = (int)Math.Floor((double)((Idx - JIx + 1) / 7)) + 1;
                        CstCde.Clear();
                        DtaSet = new decimal[4, Bgt + 1];
                        for (L = 1; L <= Bgt; L++)
                        {
                            CstCde.Add(L.ToString());
                        }
                        SQL = "Select invdte,invttl From acrinv Where " + Q + W + " And Status < 5";
                        Wrk_Sng = new string[3];
                        
                        RowData data_494 = connection.ReadData(SQL);
                        List<string> records_494 = data_494.GetFieldData();
                        foreach (string record_494 in records_494)
                        {
                            Wrk_Sng = MBString.ConvertToStringArray(record_494);
                            Ict = (int)Math.Floor((double)((MBDate.Date2Num(Wrk_Sng[1]) - JIx ) / 7)) + 1;
                            DtaSet[1, Ict] = DtaSet[1, Ict] + Wi.Str_Num_Val(Wrk_Sng[2]);
                        }
                        SQL = "Select trndte,cstamt From jobcst Where " + Q + R + " And Status = 1";
                        Wrk_Sng = new string[3];
                        
                        RowData data_501 = connection.ReadData(SQL);
                        List<string> records_501 = data_501.GetFieldData();
                        foreach (string record_501 in records_501)
                        {
                            Wrk_Sng = MBString.ConvertToStringArray(record_501);
                            Ict = (int)Math.Floor((double)((MBDate.Date2Num(Wrk_Sng[1]) - JIx ) / 7)) + 1;
                            DtaSet[2, Ict] = DtaSet[2, Ict] + Wi.Str_Num_Val(Wrk_Sng[2]);
                        }

                        // Chg starts at 0 for this case and carries forward. Week 1 with cost
                        // 2,000 and no invoices gives -2,000; week 2 with 5,000 invoiced and 1,000
                        // cost then gives 2,000.
                        for (L = 1; L <= Bgt; L++)
                        {
                            Chg = Chg + DtaSet[1, L] - DtaSet[2, L];
                            DtaSet[3, L] = Chg;

                            if (Chg > Max)
                                Max = Chg;

                            if (Chg < Min)
                                Min = Chg;
                        }

                        Set_Graph_Scale(ref Min, ref Max);

                        HScroll1.Value = 1;
                        if (Bgt > 20)
                        {
                            HScroll1.Maximum = ( Bgt - 19 + HScroll1.LargeChange ) - 1;
                            HScroll1.Visible = true;
                        }
                        else
                        {
                            HScroll1.Maximum = ( 1 + HScroll1.LargeChange ) - 1;
                            HScroll1.Visible = false;
                        }
                        for (L = 1; L <= 20; L++)
                        {
                            if (L <= Bgt)
                            {
                                mDataTable.Rows.Add (new object[] { L.ToString(), (double)DtaSet[3, L] });
                            }
                        }
                        GraphFunctions.DisplayChart(chart1, mDataTable, (GraphFunctions.ChartType)FmtTyp - 1, Gph_Ttl, Cst_Cde, (GraphFunctions.ValueType)chartValueType, this.Font.FontFamily);
                    }
                    break;
            }

            // Reapplies the checked statistics overlay to whatever the chart now shows, including
            // after a no-data message.
            SetStatistics();
        }

        /// <summary>
        /// Gets a whole number representation of a Cost Code.
        /// </summary>
        /// <param name="costCode">The Cost Code to use.</param>
        /// <returns>The whole number representation of the Cost Code.</returns>
        /// <remarks>
        /// In some cases, Cost Codes are decimal values.
        /// The value after the decimal place is removed so only whole numbers appear in the graph.
        /// For example,
        /// 30520.00 = 30520
        /// 600.02 = 600
        /// 7899.899 = 7899;
        /// </remarks>
        private string GetWholeNumberCostCode(string costCode)
        {
            // Only the last dot counts, so "1.2.3" becomes "1.2"; a code without a dot is returned
            // unchanged.
            int pos = costCode.LastIndexOf('.');
            if (pos >= 0)
            {
                costCode = costCode.Substring(0, pos);
            }
            return costCode;
        }

        /// <summary>
        /// Turns the data range into axis limits and a step. A Max in (0, 1] becomes 1 for
        /// fractions; other values are floored and rounded up by Rnd_Up_Lmt. A negative Min makes
        /// the axis symmetric around 0, and the step divides Max by a count chosen from its leading
        /// digit, doubled when the axis spans both signs. Example: Max 437 and Min -120 become 500
        /// and -200, then -500; leading digit 5 gives a step of 50, doubled to 100.
        /// </summary>
        private void Set_Graph_Scale(ref decimal Min, ref decimal Max)
        {
            if (Max > 0 && Max <= 1)
            {
                Max = 1;
            }
            else
            {
                Max = Rnd_Up_Lmt(Math.Floor(Max));
            }
            Min = Rnd_Up_Lmt(Math.Floor(Min));
            // A Min that is tiny next to Max is dropped. For example, Max 5,000 with Min -3: Min
            // rounds to -4, whose size is under 5, so the axis starts at 0.
            if (Math.Abs(Min) < Max / 1000)
            {
                Min = 0;
            }
            // A negative range is mirrored: Min -200 with Max 500 becomes -500, and Min -800 with
            // Max 500 sets Max to 800. When Max is 0, it takes -Min.
            if (Min < 0)
            {
                if (Math.Abs(Min) < Max)
                {
                    Min = -Max;
                }
                else
                {
                    Max = -Min;
                }
            }

            // The leading digit of Max picks how many steps to draw. For example, 600 gives k 6
            // and steps of 100, 800 gives 8 steps of 100, and the fraction axis top of 1 gives
            // steps of 0.1. A Max of 0 gives k 0, which matches no case, so v stays 0.
            int k = (int)Wi.Str_Num_Val(Max.ToString().Substring(0, Math.Min(Max.ToString().Length, 1)));
            double v = 0;
            switch (k)
            {
                case 1:
                case 2:
                case 5:
                    v = (double)Max / 10;
                    break;
                case 3:
                case 6:
                    v = (double)Max / 6;
                    break;
                case 4:
                case 8:
                    v = (double)Max / 8;
                    break;
                case 7:
                    v = (double)Max / 7;
                    break;
                case 9:
                    v = (double)Max / 9;
                    break;
            }

            // A symmetric axis doubles the distance to cover, so the step doubles to keep the same
            // number of lines.
            if (Max > 0 && Min < 0)
                v *= 2;

            chart1.ChartAreas[0].AxisY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chart1.ChartAreas[0].AxisY2.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chart1.ChartAreas[0].AxisY.Minimum = (double) Min;
            chart1.ChartAreas[0].AxisY2.Minimum = (double) Min;
            chart1.ChartAreas[0].AxisY.Maximum = (double) Max;
            chart1.ChartAreas[0].AxisY2.Maximum = (double) Max;
            chart1.ChartAreas[0].AxisY.Interval = v;
            chart1.ChartAreas[0].AxisY2.Interval = v;
        }

        /// <summary>
        /// Rounds a whole number up to one more than its leading digit, followed by zeros: 437
        /// gives 500, 999 gives 1000, and an already round 500 still gives 600. Negative values
        /// move away from zero: -437 gives -500 and -1 gives -2. The string length sets the number
        /// of zeros, so the input must have no decimals, which the Math.Floor calls in
        /// Set_Graph_Scale provide.
        /// </summary>
        private decimal Rnd_Up_Lmt(decimal Limit)
        {
            string W = string.Empty;
            int v = 0;
            int m = 0;

            if (Limit > 0)
            {
                W = Limit.ToString();
                m = W.Length;
                v = 1 + Convert.ToInt32(W.Substring(0, Math.Min(W.Length, 1)));
                W = v.ToString() + new string('0', m - 1);
                return Convert.ToDecimal(W);
            }
            else if (Limit < 0)
            {
                // W[1] is the first digit after the minus sign, and the minus takes one of the m
                // characters, hence m - 2 zeros.
                W = Limit.ToString();
                m = W.Length;
                v = -1 - Convert.ToInt32(W[1].ToString());
                W = v.ToString() + new string('0', m - 2);
                return Convert.ToDecimal(W);
            }
            else
            {
                return 0;
            }
        }

        private void Frm13_2_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate of -1 skips one activation and is reset, so the next activation sets
            // focus on the chart again.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }

            FormManager.Frm_Set_Fcs(chart1);
        }

        /// <summary>
        /// Runs the shared form-load routine and sets tooltips to show at once and stay for five
        /// seconds. It then checks the 2D column format and draws the sample chart, which stays
        /// until a graph is chosen.
        /// </summary>
        private void Frm13_2_Load(Object eventSender, EventArgs eventArgs)
        {
            int I = 0;

            FormManager.Frm_Frm_Lod(ref I, "msctbl", this);

            ToolTip1.InitialDelay = 0;
            ToolTip1.ReshowDelay = 0;
            ToolTip1.AutoPopDelay = 5000;
            ToolTip1.UseAnimation = false;
            ToolTip1.UseFading = false;

            mnu_ChartType[1].Checked = true;
            HScroll1.Visible = false;

            
            ShowSampleChart();
        }

        /// <summary>
        /// Unregisters the form, then saves the last graph and format.
        /// </summary>
        private void Frm13_2_Closed(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
            Save_Defaults();
        }

        /// <summary>
        /// Refills the chart with the window of rows starting at the 1-based position
        /// newScrollValue: ten cost codes for graphs 2 and 3, twenty jobs or weeks for graphs 4 to
        /// 6. It copies mDataTable's column names and types into a new table so the columns match
        /// what DisplayChart set up, then rebinds. Graph 1 or no graph returns at once. A position
        /// of 0, the scrollbar's minimum, is read as 1.
        /// </summary>
        private void HScroll1_Change(int newScrollValue)
        {
            short I = 0;
            int J = 0;
            string Wrk_Cde = string.Empty;
            int Dta_Pnt = newScrollValue;
            if (Dta_Pnt == 0)
            {
                Dta_Pnt = 1;
            }


            DataTable dt = new DataTable();
            
            for (int i = 0; i < mDataTable.Columns.Count; i++)
            {
                dt.Columns.Add(mDataTable.Columns[i].ColumnName, mDataTable.Columns[i].DataType);
            }

            // GphTyp, not the menu check state, picks the layout; mnu_Graph_Click sets both
            // together before Crt_Gph draws.
            switch (GphTyp)
            {
                case 2: // Cost/Budget by Code
                    J = 10;
                    I = 1;
                    for (int SCtr = Dta_Pnt; SCtr <= Dta_Pnt + J - 1; SCtr++)
                    {
                        // The last window may be partial; positions past the last code add no row.
                        if (SCtr <= CstCde.Count)
                        {
                            string costCode = GetWholeNumberCostCode(CstCde[SCtr - 1]);
                            dt.Rows.Add(new object[] { costCode, DtaSet[2, SCtr], DtaSet[1, SCtr] });
                            I++;
                        }
                    }
                    chart1.DataSource = dt;
                    chart1.DataBind();
                    break;
                case 3: // Over/Under by Code
                    J = 10;
                    I = 1;
                    for (var SCtr = Dta_Pnt; SCtr <= Dta_Pnt + J - 1; SCtr++)
                    {
                        if (SCtr <= CstCde.Count)
                        {
                            string costCode = GetWholeNumberCostCode(CstCde[SCtr - 1]);
                            dt.Rows.Add(new object[] { costCode, ( DtaSet[2, SCtr] - DtaSet[1, SCtr] ) });
                            I++;
                        }
                    }
                    chart1.DataSource = dt;
                    chart1.DataBind();
                    break;

                case 4: // Gross Profit % by Job
                case 5: // Gross Profit $ by Job
                case 6: // Cash Flow
                    J = 20;
                    I = 1;
                    for (var SCtr = Dta_Pnt; SCtr <= Dta_Pnt + J - 1; SCtr++)
                    {
                        if (SCtr <= CstCde.Count)
                        {
                            dt.Rows.Add(new object[] { CstCde[SCtr - 1], (double)DtaSet[3, SCtr] });
                            I++;
                        }
                    }
                    chart1.DataSource = dt;
                    chart1.DataBind();
                    break;

                default:
                    return;
            }

            FormManager.Frm_Set_Fcs(chart1);
        }

        private void HScroll1_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Set_Fcs(chart1);
        }

        /// <summary>
        /// Checks only the clicked format item, stores its menu number in FmtTyp, restyles the
        /// chart and redraws it. The sample is redrawn if it is showing; otherwise the current
        /// graph is re-queried on a new connection.
        /// </summary>
        public void mnu_ChartType_Click(Object eventSender, EventArgs eventArgs)
        {
            int Index;
            for (Index = 1; Index <= 4; Index++)
            {
                mnu_ChartType[Index].Checked = false;
            }

            mnu_ChartType[Array.IndexOf(mnu_ChartType, eventSender)].Checked = true;
            FmtTyp = Array.IndexOf(mnu_ChartType, eventSender);
            SetChartType();

            if (chart1.Titles[0].Text != "Chart Sample")
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Crt_Gph(connection);
                }
            }
            else
            {
                ShowSampleChart();
            }
        }

        /// <summary>
        /// Maps FmtTyp to a GraphFunctions chart type. The Statistics menu is enabled only for the
        /// line format (3).
        /// </summary>
        private void SetChartType()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea3DStyle cs = new System.Windows.Forms.DataVisualization.Charting.ChartArea3DStyle();
            switch (FmtTyp)
            {
                case 1:
                    GraphFunctions.SetChartType(chart1, GraphFunctions.ChartType.Column);
                    mnu_MainStat.Enabled = false;
                    break;
                case 2:
                    GraphFunctions.SetChartType(chart1, GraphFunctions.ChartType.Column3D);
                    mnu_MainStat.Enabled = false;
                    break;
                case 3:
                    GraphFunctions.SetChartType(chart1, GraphFunctions.ChartType.Line);
                    mnu_MainStat.Enabled = true;
                    break;
                case 4:
                    GraphFunctions.SetChartType(chart1, GraphFunctions.ChartType.Area);
                    mnu_MainStat.Enabled = false;
                    break;
            }
        }

        public void Mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(this.HelpContextID);
            }
        }

        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// Shows the job and date selection form. An empty Wg.DlgRtn afterwards means nothing was
        /// chosen, and the current graph stays. Otherwise the clicked item becomes the only checked
        /// graph, which Crt_Gph reads to pick its case. The tab-separated reply is consumed in
        /// order as job list, first date and last date.
        /// </summary>
        public void mnu_Graph_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Shw_Frm(GraphSelection.DefInstance, 1);
            if (Wg.DlgRtn.Length > 0)
            {
                int Index;
                for (Index = 1; Index <= 6; Index++)
                {
                    mnu_Graph[Index].Checked = false;
                }
                mnu_Graph[Array.IndexOf(mnu_Graph, eventSender)].Checked = true;
                GphTyp = Array.IndexOf(mnu_Graph, eventSender);
                JobLst = Wi.Str_Nxt_Str(1, ref Wg.DlgRtn, "\t");
                FstDte = Wi.Str_Nxt_Str(1, ref Wg.DlgRtn, "\t");
                LstDte = Wi.Str_Nxt_Str(1, ref Wg.DlgRtn, "\t");
                
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Crt_Gph(connection);
                }
            }
        }

        /// <summary>
        /// Item 1 copies the chart to the clipboard; item 2 sets the report globals and shows the
        /// report printing form.
        /// </summary>
        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            int Index = Array.IndexOf(mnu_Print, eventSender);
            switch (Index)
            {
                case 1:
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The chart is saved to memory as a BMP and reloaded as a Bitmap for the
                        // clipboard.
                        chart1.SaveImage(ms, System.Windows.Forms.DataVisualization.Charting.ChartImageFormat.Bmp);
                        Bitmap bitmap = new Bitmap(ms);
                        Clipboard.SetImage(bitmap);
                    }
                    break;

                case 2:
                    GlobalConstants.DlgOpt = 2;
                    GlobalConstants.RptMn1 = 13;
                    GlobalConstants.RptMn2 = 2;
                    GlobalConstants.RptMn3 = 1;
                    FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
                    break;
            }
        }

        /// <summary>
        /// Prints chart1 with the given settings. The page handler is attached only for this Print
        /// call and detached in finally, even if printing throws.
        /// </summary>
        public void PrintChart(PrinterSettings printerSettings)
        {
            chart1.Printing.PrintDocument = new PrintDocument();
            chart1.Printing.PrintDocument.PrinterSettings = printerSettings;
            chart1.Printing.PrintDocument.DefaultPageSettings = printerSettings.DefaultPageSettings;
            chart1.Printing.PrintDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(Chart_PrintPage);
            try
            {
                chart1.Printing.PrintDocument.Print();
            }
            finally
            {
                chart1.Printing.PrintDocument.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(Chart_PrintPage);
            }
        }

        /// <summary>
        /// Draws the chart scaled into the page's margin rectangle.
        /// </summary>
        private void Chart_PrintPage(object sender, PrintPageEventArgs ev)
        {
            Rectangle printBounds = new Rectangle(ev.MarginBounds.X, ev.MarginBounds.Y, ev.MarginBounds.Width, ev.MarginBounds.Height);
            chart1.Printing.PrintPaint(ev.Graphics, printBounds);
        }

        /// <summary>
        /// Builds hover text. Over a data point of a non-statistics series it formats the Y value
        /// by chartValueType, such as 1234.5 as $1,234.50 for dollars or 0.25 as 25% for percents.
        /// Over X-axis labels it looks up the description of the job, cost code or cost type that
        /// the label names.
        /// </summary>
        private void chart1_GetToolTipText(object sender, System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs e)
        {
            // Moving off all data points clears the highlight marker.
            if (e.HitTestResult.ChartElementType != System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint && _prevPoint != null)
            {
                _prevPoint.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.None;
            }

            if ((e.HitTestResult.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint) && !GraphFunctions.IsSeriesForStatistics(e.HitTestResult.Series))
            {
                string fmt = "###,###,###,##0.00";
                switch (chartValueType)
                {
                    case ChartValueType.DollarValue:
                        fmt = "$###,###,###,##0.00";
                        break;
                    case ChartValueType.PercentValue:
                        fmt = "###,###,###,##0%";
                        break;
                }

                try
                {
                    // For line and area charts, a second hit test finds the point's pixel height.
                    // Beyond 12 pixels (scaled by dpiFactor) the text is left unset and the marker
                    // cleared; within it the point gets a circle marker.
                    if (chart1.Series[0].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line || chart1.Series[0].ChartType == System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area)
                    {
                        System.Windows.Forms.DataVisualization.Charting.HitTestResult result = chart1.HitTest(e.X, e.Y, System.Windows.Forms.DataVisualization.Charting.ChartElementType.DataPoint);
                        System.Windows.Forms.DataVisualization.Charting.DataPoint pt = result.Object as System.Windows.Forms.DataVisualization.Charting.DataPoint;
                        if (pt != null)
                        {
                            double yPos = result.ChartArea.AxisY.ValueToPixelPosition(pt.YValues[0]);
                            if (Math.Abs(e.Y - yPos) > (int)(12 * GlobalConstants.dpiFactor))
                            { 
                                if (_prevPoint != null)
                                    _prevPoint.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.None;
                                return;
                            }
                            else
                            {
                                // Moving to another point clears the old marker before the new one
                                // is drawn.
                                if (_prevPoint != null && _prevPoint != pt)
                                {
                                    _prevPoint.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.None;
                                }
                                _prevPoint = pt;
                                pt.MarkerStyle = System.Windows.Forms.DataVisualization.Charting.MarkerStyle.Circle;
                            }
                        }
                    }
                    e.Text = e.HitTestResult.Series.Points[e.HitTestResult.PointIndex].YValues[0].ToString(fmt);
                }
                catch (Exception ex)
                {
                    Log.Exception(ex);
                }
            }
            else if ( (e.HitTestResult.ChartElementType == System.Windows.Forms.DataVisualization.Charting.ChartElementType.AxisLabels) && (e.HitTestResult.Axis != null) && (e.HitTestResult.Axis.AxisName == System.Windows.Forms.DataVisualization.Charting.AxisName.X) )
            {
                // A new connection is opened for each label tooltip.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        // These titles match the Cst_Cde values Crt_Gph passes to DisplayChart;
                        // the Cash Flow value "Weeks" matches none of them.
                        if (e.HitTestResult.Axis.Title == "Job")
                        {
                            string jobNo = ((System.Windows.Forms.DataVisualization.Charting.CustomLabel)e.HitTestResult.Object).Text;
                            e.Text = jobNo + " - " + Wm.Dbs_Red_Dsc(connection, "actrec", jobNo);
                        }
                        else if (e.HitTestResult.Axis.Title == "Cost Code")
                        {
                            string costCode = ((System.Windows.Forms.DataVisualization.Charting.CustomLabel)e.HitTestResult.Object).Text;
                            e.Text = costCode + " - " + Wm.Dbs_Red_Dsc(connection, "cstcde", costCode);
                        }
                        else if (e.HitTestResult.Axis.Title == "Cost Type")
                        {
                            string costType = ((System.Windows.Forms.DataVisualization.Charting.CustomLabel)e.HitTestResult.Object).Text;
                            e.Text = costType + " - " + Wm.Dbs_Red_Dsc(connection, "csttyp", costType);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Stores GphTyp and FmtTyp, joined by the MBString.CHR165 separator, under a key padded to
        /// 150 characters. The value goes into MscTbl's dtalin field, matched on dtanme, inside a
        /// transaction. Index 0 of Sng is unused, and Sng[2] starts null, which concatenates as
        /// empty. SQL errors are logged, not shown.
        /// </summary>
        private void Save_Defaults()
        {
            string[] Sng = new string[3];
            Sng[1] = MBString.Str_Pad_Wrd("M13M2M1MNUDEF2", 150, false);
            Sng[2] = Sng[2] + GphTyp.ToString() + ZalriRix.StringUtilities.MBString.CHR165 + FmtTyp.ToString();
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Sng[2], Sng[1], "dtanme");
                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex);
                }
            }
        }

        /// <summary>
        /// The items use CheckOnClick, so all are cleared (skipping the null slot 0) and the
        /// clicked one checked again. This leaves exactly one checked item, and the overlay is then
        /// redrawn.
        /// </summary>
        public void mnu_Stats_Click(Object eventSender, EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem item in mnu_Stats)
            {
                if (item != null)
                    item.Checked = false;
            }

            mnu_Stats[Array.IndexOf(mnu_Stats, eventSender)].Checked = true;

            SetStatistics();
        }

        /// <summary>
        /// Item 1 (None), or no checked item at all, removes the overlay.
        /// </summary>
        private void SetStatistics()
        {
            if (mnu_Stats[2].Checked)
                GraphFunctions.SetStatistics(chart1, GraphFunctions.StatisticsType.Mean);
            else if (mnu_Stats[3].Checked)
                GraphFunctions.SetStatistics(chart1, GraphFunctions.StatisticsType.StandardDeviation);
            else if (mnu_Stats[4].Checked)
                GraphFunctions.SetStatistics(chart1, GraphFunctions.StatisticsType.BestFit);
            else
                GraphFunctions.SetStatistics(chart1, GraphFunctions.StatisticsType.None);
        }

        /// <summary>
        /// Rebinding only at EndScroll redraws once per drag instead of for every thumb movement.
        /// </summary>
        private void HScroll1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            if (eventArgs.Type == ScrollEventType.EndScroll)
                HScroll1_Change(eventArgs.NewValue);
        }

        /// <summary>
        /// Character 27 is Escape; it is passed on as a click on the File menu.
        /// </summary>
        private void Frm13_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                Mnu_File.PerformClick();
            }
        }

        /// <summary>
        /// Returns the shared form, creating a new one when none exists or the last one was
        /// disposed. The flag set around the constructor call makes the constructor register the
        /// new form itself.
        /// </summary>
        public static Frm13_2 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm13_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Registers this form as the shared instance when none exists and it is either being built
        /// by DefInstance or is the entry point's type. A failed entry-point check is logged and
        /// ignored. The menu arrays are filled after InitializeComponent, which creates the items
        /// they point to.
        /// </summary>
        public Frm13_2()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    }
                }
            }
            InitializeComponent();
            Initializemnu_print();
            Initializemnu_ChartType();
            Initializemnu_Stats();
            Initializemnu_Graph();
        }

        /// <summary>
        /// Disposes the designer's component container, which holds ToolTip1, before the base form.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds menus in the order their 1-based arrays expect, with the chart and scrollbar
        /// docked in Panel1. HScroll1.LargeChange is 1, which the Maximum formulas in Crt_Gph
        /// depend on.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            mnu_GraphType = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Graph_1 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Graph_2 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Graph_3 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Graph_4 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Graph_5 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Graph_6 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Format = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_ChartType_1 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_ChartType_2 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_ChartType_3 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_ChartType_4 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_printing = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_print_1 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_print_2 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_MainStat = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Stats_1 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Stats_2 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Stats_3 = new System.Windows.Forms.ToolStripMenuItem();
            _mnu_Stats_4 = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            Panel1 = new VbxPanel();
            HScroll1 = new System.Windows.Forms.HScrollBar();
            chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            MainMenu1.SuspendLayout();
            Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)chart1).BeginInit();
            this.SuspendLayout();
            //
            // MainMenu1
            //
            MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, mnu_GraphType, mnu_Format, mnu_printing, mnu_MainStat, mnu_Help });
            MainMenu1.Location = new System.Drawing.Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new System.Drawing.Size(724, 24);
            MainMenu1.TabIndex = 3;
            //
            // Mnu_File
            //
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Exit });
            Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new System.Drawing.Size(37, 20);
            Mnu_File.Text = "&File";
            //
            // Mnu_Exit
            //
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new System.Drawing.Size(93, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            //
            // mnu_GraphType
            //
            mnu_GraphType.BackColor = System.Drawing.SystemColors.Control;
            mnu_GraphType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnu_Graph_1, _mnu_Graph_2, _mnu_Graph_3, _mnu_Graph_4, _mnu_Graph_5, _mnu_Graph_6 });
            mnu_GraphType.ForeColor = System.Drawing.SystemColors.ControlText;
            mnu_GraphType.Name = "mnu_GraphType";
            mnu_GraphType.Size = new System.Drawing.Size(51, 20);
            mnu_GraphType.Text = "&Graph";
            //
            // _mnu_Graph_1
            //
            _mnu_Graph_1.Name = "_mnu_Graph_1";
            _mnu_Graph_1.Size = new System.Drawing.Size(188, 22);
            _mnu_Graph_1.Text = "&Cost/Budget by Type";
            _mnu_Graph_1.Click += new System.EventHandler(mnu_Graph_Click);
            //
            // _mnu_Graph_2
            //
            _mnu_Graph_2.Name = "_mnu_Graph_2";
            _mnu_Graph_2.Size = new System.Drawing.Size(188, 22);
            _mnu_Graph_2.Text = "Cost/&Budget by Code";
            _mnu_Graph_2.Click += new System.EventHandler(mnu_Graph_Click);
            //
            // _mnu_Graph_3
            //
            _mnu_Graph_3.Name = "_mnu_Graph_3";
            _mnu_Graph_3.Size = new System.Drawing.Size(188, 22);
            _mnu_Graph_3.Text = "&Over/Under by Code";
            _mnu_Graph_3.Click += new System.EventHandler(mnu_Graph_Click);
            //
            // _mnu_Graph_4
            //
            _mnu_Graph_4.Name = "_mnu_Graph_4";
            _mnu_Graph_4.Size = new System.Drawing.Size(188, 22);
            _mnu_Graph_4.Text = "&Gross Profit % by Job";
            _mnu_Graph_4.Click += new System.EventHandler(mnu_Graph_Click);
            //
            // _mnu_Graph_5
            //
            _mnu_Graph_5.Name = "_mnu_Graph_5";
            _mnu_Graph_5.Size = new System.Drawing.Size(188, 22);
            _mnu_Graph_5.Text = "Gross &Profit $ by Job";
            _mnu_Graph_5.Click += new System.EventHandler(mnu_Graph_Click);
            //
            // _mnu_Graph_6
            //
            _mnu_Graph_6.Name = "_mnu_Graph_6";
            _mnu_Graph_6.Size = new System.Drawing.Size(188, 22);
            _mnu_Graph_6.Text = "Cash &Flow";
            _mnu_Graph_6.Click += new System.EventHandler(mnu_Graph_Click);
            //
            // mnu_Format
            //
            mnu_Format.BackColor = System.Drawing.SystemColors.Control;
            mnu_Format.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnu_ChartType_1, _mnu_ChartType_2, _mnu_ChartType_3, _mnu_ChartType_4 });
            mnu_Format.ForeColor = System.Drawing.SystemColors.ControlText;
            mnu_Format.Name = "mnu_Format";
            mnu_Format.Size = new System.Drawing.Size(57, 20);
            mnu_Format.Text = "&Format";
            //
            // _mnu_ChartType_1
            //
            _mnu_ChartType_1.Name = "_mnu_ChartType_1";
            _mnu_ChartType_1.Size = new System.Drawing.Size(140, 22);
            _mnu_ChartType_1.Text = "2D &Bar Chart";
            _mnu_ChartType_1.Click += new System.EventHandler(mnu_ChartType_Click);
            //
            // _mnu_ChartType_2
            //
            _mnu_ChartType_2.Name = "_mnu_ChartType_2";
            _mnu_ChartType_2.Size = new System.Drawing.Size(140, 22);
            _mnu_ChartType_2.Text = "3D Bar &Chart";
            _mnu_ChartType_2.Click += new System.EventHandler(mnu_ChartType_Click);
            //
            // _mnu_ChartType_3
            //
            _mnu_ChartType_3.Name = "_mnu_ChartType_3";
            _mnu_ChartType_3.Size = new System.Drawing.Size(140, 22);
            _mnu_ChartType_3.Text = "&Line";
            _mnu_ChartType_3.Click += new System.EventHandler(mnu_ChartType_Click);
            //
            // _mnu_ChartType_4
            //
            _mnu_ChartType_4.Name = "_mnu_ChartType_4";
            _mnu_ChartType_4.Size = new System.Drawing.Size(140, 22);
            _mnu_ChartType_4.Text = "&Area";
            _mnu_ChartType_4.Click += new System.EventHandler(mnu_ChartType_Click);
            //
            // mnu_printing
            //
            mnu_printing.BackColor = System.Drawing.SystemColors.Control;
            mnu_printing.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnu_print_1, _mnu_print_2 });
            mnu_printing.ForeColor = System.Drawing.SystemColors.ControlText;
            mnu_printing.Name = "mnu_printing";
            mnu_printing.Size = new System.Drawing.Size(44, 20);
            mnu_printing.Text = "&Print";
            //
            // _mnu_print_1
            //
            _mnu_print_1.Name = "_mnu_print_1";
            _mnu_print_1.Size = new System.Drawing.Size(126, 22);
            _mnu_print_1.Text = "&Clipboard";
            _mnu_print_1.Click += new System.EventHandler(Mnu_Print_Click);
            //
            // _mnu_print_2
            //
            _mnu_print_2.Name = "_mnu_print_2";
            _mnu_print_2.Size = new System.Drawing.Size(126, 22);
            _mnu_print_2.Text = "&Printer";
            _mnu_print_2.Click += new System.EventHandler(Mnu_Print_Click);
            //
            // mnu_MainStat
            //
            mnu_MainStat.BackColor = System.Drawing.SystemColors.Control;
            mnu_MainStat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _mnu_Stats_1, _mnu_Stats_2, _mnu_Stats_3, _mnu_Stats_4 });
            mnu_MainStat.ForeColor = System.Drawing.SystemColors.ControlText;
            mnu_MainStat.Name = "mnu_MainStat";
            mnu_MainStat.Size = new System.Drawing.Size(65, 20);
            mnu_MainStat.Text = "&Statistics";
            //
            // _mnu_Stats_1
            //
            _mnu_Stats_1.Checked = true;
            _mnu_Stats_1.CheckOnClick = true;
            _mnu_Stats_1.CheckState = System.Windows.Forms.CheckState.Checked;
            _mnu_Stats_1.Name = "_mnu_Stats_1";
            _mnu_Stats_1.Size = new System.Drawing.Size(174, 22);
            _mnu_Stats_1.Text = "&None";
            _mnu_Stats_1.Click += new System.EventHandler(mnu_Stats_Click);
            //
            // _mnu_Stats_2
            //
            _mnu_Stats_2.CheckOnClick = true;
            _mnu_Stats_2.Name = "_mnu_Stats_2";
            _mnu_Stats_2.Size = new System.Drawing.Size(174, 22);
            _mnu_Stats_2.Text = "&Mean";
            _mnu_Stats_2.Click += new System.EventHandler(mnu_Stats_Click);
            //
            // _mnu_Stats_3
            //
            _mnu_Stats_3.CheckOnClick = true;
            _mnu_Stats_3.Name = "_mnu_Stats_3";
            _mnu_Stats_3.Size = new System.Drawing.Size(174, 22);
            _mnu_Stats_3.Text = "&Standard Deviation";
            _mnu_Stats_3.Click += new System.EventHandler(mnu_Stats_Click);
            //
            // _mnu_Stats_4
            //
            _mnu_Stats_4.CheckOnClick = true;
            _mnu_Stats_4.Name = "_mnu_Stats_4";
            _mnu_Stats_4.Size = new System.Drawing.Size(174, 22);
            _mnu_Stats_4.Text = "&Best Fit";
            _mnu_Stats_4.Click += new System.EventHandler(mnu_Stats_Click);
            //
            // mnu_Help
            //
            mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { mnu_Context });
            mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            mnu_Help.Name = "mnu_Help";
            mnu_Help.Size = new System.Drawing.Size(44, 20);
            mnu_Help.Text = "&Help";
            //
            // mnu_Context
            //
            mnu_Context.Name = "mnu_Context";
            mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            mnu_Context.Size = new System.Drawing.Size(195, 22);
            mnu_Context.Text = "&About this Window";
            mnu_Context.Click += new System.EventHandler(Mnu_Context_Click);
            //
            // Panel1
            //
            Panel1.Controls.Add(HScroll1);
            Panel1.Controls.Add(chart1);
            Panel1.CurrentX = 0;
            Panel1.CurrentY = 0;
            Panel1.DataField = "";
            Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            Panel1.DrawMode = 0;
            Panel1.DrawStyle = 0;
            Panel1.DrawWidth = 1;
            Panel1.FillColor = System.Drawing.SystemColors.ControlText;
            Panel1.FillStyle = 0;
            Panel1.Location = new System.Drawing.Point(0, 24);
            Panel1.MouseIcon = null;
            Panel1.Name = "Panel1";
            Panel1.PaintBackground = true;
            Panel1.Redraw = true;
            Panel1.Size = new System.Drawing.Size(724, 457);
            Panel1.TabIndex = 4;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            Panel1.TextWidthStringFormat = stringFormat1;
            //
            // HScroll1
            //
            HScroll1.Cursor = System.Windows.Forms.Cursors.Default;
            HScroll1.Dock = System.Windows.Forms.DockStyle.Bottom;
            HScroll1.LargeChange = 1;
            HScroll1.Location = new System.Drawing.Point(0, 440);
            HScroll1.Maximum = 32767;
            HScroll1.Name = "HScroll1";
            HScroll1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            HScroll1.Size = new System.Drawing.Size(724, 17);
            HScroll1.TabIndex = 5;
            HScroll1.TabStop = true;
            HScroll1.Scroll += new System.Windows.Forms.ScrollEventHandler(HScroll1_Scroll);
            HScroll1.Enter += new System.EventHandler(HScroll1_Enter);
            //
            // chart1
            //
            chartArea1.BorderWidth = 5;
            chartArea1.Name = "ChartArea1";
            chart1.ChartAreas.Add(chartArea1);
            chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            chart1.Legends.Add(legend1);
            chart1.Location = new System.Drawing.Point(0, 0);
            chart1.Name = "chart1";
            chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            chart1.Series.Add(series1);
            chart1.Size = new System.Drawing.Size(724, 457);
            chart1.TabIndex = 0;
            chart1.Text = "chart1";
            chart1.GetToolTipText += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ToolTipEventArgs>(chart1_GetToolTipText);
            //
            // Frm13_2
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(724, 481);
            this.Controls.Add(Panel1);
            this.Controls.Add(MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 6628;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(20, 122);
            this.MinimumSize = new System.Drawing.Size(600, 350);
            this.Name = "Frm13_2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text = "13-2 Project Review";
            this.Activated += new System.EventHandler(Frm13_2_Activated);
            this.Closed += new System.EventHandler(Frm13_2_Closed);
            this.Load += new System.EventHandler(Frm13_2_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Frm13_2_KeyPress);
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)chart1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Slot 0 of each menu array stays null, so Array.IndexOf on a clicked item returns its
        /// 1-based menu number.
        /// </summary>
        private void Initializemnu_print()
        {
            mnu_Print[1] = _mnu_print_1;
            mnu_Print[2] = _mnu_print_2;
        }

        private void Initializemnu_ChartType()
        {
            mnu_ChartType[1] = _mnu_ChartType_1;
            mnu_ChartType[2] = _mnu_ChartType_2;
            mnu_ChartType[3] = _mnu_ChartType_3;
            mnu_ChartType[4] = _mnu_ChartType_4;
        }

        private void Initializemnu_Stats()
        {
            mnu_Stats[1] = _mnu_Stats_1;
            mnu_Stats[2] = _mnu_Stats_2;
            mnu_Stats[3] = _mnu_Stats_3;
            mnu_Stats[4] = _mnu_Stats_4;
        }

        private void Initializemnu_Graph()
        {
            mnu_Graph[1] = _mnu_Graph_1;
            mnu_Graph[2] = _mnu_Graph_2;
            mnu_Graph[3] = _mnu_Graph_3;
            mnu_Graph[4] = _mnu_Graph_4;
            mnu_Graph[5] = _mnu_Graph_5;
            mnu_Graph[6] = _mnu_Graph_6;
        }
    }
}
