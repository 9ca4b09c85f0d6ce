/*
 * Grid editing helpers for MBGrid controls, each working with a VbxTextBox editor and often a
 * Button, called as static methods that keep no state of their own apart from the GlobalConstants
 * fields used to pass note text to a dialog. The billing update reads job cost, budget and
 * change-order lines. It matches each one to a grid row by its "code - name" text in a source
 * column, then writes percent complete into an update column after warning about mismatches. The
 * cursor helpers call one another: moving right can wrap to the next row, and moving past the last
 * row adds a new one. Other methods handle column widths, copying a selection to the clipboard,
 * default text taken from the row above, the right-click menu and a row limit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Server;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using System.Windows.Forms.Integration;
using Sage.Data.DrillDown.Common;
using Sage.Data.DrillDown.Extensions;
using Sage.Data.DrillDown.Form;
using Sage.Data.DrillDown.Form.Definitions;
using Sage.Data.DrillDown.Panels;
using Sage.DataAccessMessaging;
using Sage.Diagnostics;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement.Behaviors;
using ZalriRix.MasterBuilder.UIManagement.Behaviors.BarcodeScanning;
using ZalriRix.MasterBuilder.UIManagement.Configurations;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.VELNENIXExceptions;
using ZalriRix.VELNENIXTypes;
using StylusPen = System.Windows.Media.Pen;


namespace ZalriRix.MasterBuilder.UIManagement
{
    internal partial class GridManager
    {
        /// <summary>
        /// Puts the grid back into its non-editing look: no text offset, the helper button hidden,
        /// and the cell colour reset to the grid's normal fore colour.
        /// </summary>
        public static void Grd_Clr_New(Button WndBtn, MBGrid GridX)
        {
            GridX.TextOffset = 0;
            WndBtn.Visible = false;
            GridX.CellForeColor = GridX.ForeColor;
        }

        /// <summary>
        /// Grd_Billing_CostUpd() does a query of job cost/job budget
        /// then applies percent complete to an application.
        /// </summary>
        public static bool Grd_Billing_CostUpd(MBGrid GridX, decimal JobNumber, decimal PhaseNumber, int SourceCol, int UpdateCol, int Opt)
        {
            string UpdateColVal = string.Empty;
            decimal PctCmp = 0;
            string CrtTxt = string.Empty;
            string NotFnd = string.Empty;
            string CstCde = string.Empty;
            string CmdReg = string.Empty;
            string CmbTxt = string.Empty;
            string DnlTxt = string.Empty;
            string DlpTxt = string.Empty;
            string CmpCde = string.Empty;
            string Com = string.Empty;
            string QryTxt = string.Empty;
            string RowFld = string.Empty;
            string R1Dat2 = string.Empty;
            string R3Dat2 = string.Empty;
            string ErrMsg = string.Empty;
            string[] RowDta;
            string[] R3Dat;
            string ClpBrd = string.Empty;
            string DivCde = string.Empty;
            string NDivCde = string.Empty;
            string CdeLst = string.Empty;
            string CmnCdeLst = string.Empty;
            // dli collects items that have job costs but no matching grid row. It is reset to a
            // single space below, so a length above 1 later means at least one item was appended.
            StringBuilder dli = new StringBuilder();
            dli.Append(string.Empty);

            int Rows = 0;
            int Row = 0;
            Rows = Fnd_Lst(GridX);
            // The three accumulators are sized Rows + 1 so grid row numbers 1..Rows can index them
            // directly; index 0 is never summed. They hold cost (R1Dat1), budget (R2Dat) and
            // change orders (X3Dat3) per row.
            decimal[] R1Dat1 = new decimal[Rows + 1];
            decimal[] R2Dat = new decimal[Rows + 1];
            decimal[] X3Dat3 = new decimal[Rows + 1];

            dli = new StringBuilder(" ");
            // CmdReg and CmbTxt also start as one space, for the same length-above-1 test used
            // before their warnings. NDivCde starts as "," so every stored code is wrapped in
            // commas and can be matched as ",code,".
            CmdReg = " ";
            CmbTxt = " ";
            NDivCde = ",";
            string msgCodesType;

            if (Opt == 1)
            {
                msgCodesType = "cost codes";
            }
            else
            {
                msgCodesType = "divisions";
            }


            // Boxed style value handed to mbMsgBox together with the text; it is reassigned before
            // each later warning.
            Object Form_MIN2 = 36;
            Object[] tempRefParam10 = new Object[] { "Reminder: This application will be updated with current job cost information." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", Form_MIN2, "" };
            // Only a Yes answer runs the update. Any other answer falls through to return true
            // with the grid untouched.
            if (MBMessageBox.mbMsgBox((String)tempRefParam10[0], Convert.ToInt32(tempRefParam10[1]), Convert.ToString(tempRefParam10[2])) == MBMessageBox.mbYes)
            {

                if (Opt == 1)
                {
                    // Read job cost lines by cost code.
                    if (PhaseNumber == -1)
                    {
                        QryTxt = "Select CstCde,CstAmt From JobCst Where JobNum = " + JobNumber.ToString() + " And Status = 1 Order By jobcst.cstcde";
                    }
                    else
                    {
                        QryTxt = "Select CstCde,CstAmt From JobCst Where JobNum = " + JobNumber.ToString() + " And PhsNum = " + PhaseNumber.ToString() + " And Status = 1 Order By jobcst.cstcde";
                    }
                    RowDta = new string[3];
                    // ReadData runs the query, and GetFieldData gives one string per result row,
                    // which ConvertToStringArray splits so that field 1 is the code and field 2
                    // the amount.
                    RowData cstQueryResult = DatabaseConnection.singleton.Database.ReadData(QryTxt);
                    List<string> rowList = cstQueryResult.GetFieldData();

                    // The source column's text is read once. Each Grd_Sch call below searches it
                    // for "code - name" and sets Row to the matching grid row, or 0 when the item
                    // is not in the application.
                    ClpBrd = Grd_Get(GridX, 1, 0, SourceCol, SourceCol);
                    // A single connection is opened for the whole loop and serves every name
                    // lookup made through MiddleMan.GetField.
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (var row in rowList)
                        {
                            RowDta = row.ConvertToStringArray();
                            CmpCde = MiddleMan.GetField(conn, "cstcde", "CdeNme", RowDta[1], "recnum");
                            // The name from the cstcde table is appended so the text has the form
                            // "code - name", which must match the grid text exactly for Grd_Sch to
                            // find the row.
                            RowFld = RowDta[1] + " - " + CmpCde;
                            Grd_Sch(2, ref Row, ClpBrd, RowFld);
                            if (Row == 0)
                            {
                                // IndexOf + 1 == 0 means the text is not already in the list, so
                                // each missing item is listed once. CstCde acts as the separator
                                // here: empty before the first item and ", " after it.
                                if (dli.ToString().IndexOf(RowFld) + 1 == 0)
                                {
                                    dli.Append(CstCde + RowFld);
                                    CstCde = ", ";
                                }
                            }
                            else
                            {
                                // Several cost lines with the same code add into the same row;
                                // Str_Num_Val turns the amount text into a decimal.
                                R1Dat1[Row] += MBString.Str_Num_Val(RowDta[2]);
                            }
                        }
                    }

                    R1Dat2 = "cstcde,ttlbdg";
                    // Read the budget lines.
                    if (PhaseNumber == -1)
                    {
                        QryTxt = "Select "
                            + R1Dat2
                            + " From bdglin Where recnum = " + JobNumber.ToString() + " And ttlbdg <> 0 Order By cstcde";
                    }
                    else
                    {
                        QryTxt = "Select "
                            + R1Dat2
                            + " From bdglin Where recnum = " + JobNumber.ToString() + " And phsnum = " + PhaseNumber.ToString() + " And ttlbdg <> 0 Order By cstcde";
                    }

                    RowDta = new string[3];
                    RowData rd = DatabaseConnection.singleton.Database.ReadData(QryTxt);
                    List<string> rl = rd.GetFieldData();
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (var customer in rl)
                        {
                            RowDta = customer.ConvertToStringArray();
                            CmpCde = MiddleMan.GetField(conn, "cstcde", "cdenme", RowDta[1], "recnum");
                            RowFld = RowDta[1] + " - " + CmpCde;
                            Grd_Sch(2, ref Row, ClpBrd, RowFld);
                            if (Row == 0)
                            {
                                if (CmdReg.IndexOf(RowFld) + 1 == 0)
                                {
                                    CmdReg = CmdReg + Com + RowFld;
                                    Com = ", ";
                                }
                            }
                            else
                            {
                                R2Dat[Row] += MBString.Str_Num_Val(RowDta[2]);
                            }
                            // Every budgeted code is recorded in NDivCde, whether or not it is in
                            // the grid. The change-order pass uses this to tell apart codes that
                            // have no budget at all. For example, with NDivCde ",101,205,", a
                            // check for code 20 searches ",20," and does not match.
                            DivCde = "," + RowDta[1] + ",";
                            if (NDivCde.IndexOf(DivCde) + 1 == 0)
                            {
                                NDivCde = NDivCde + RowDta[1] + ",";
                            }
                        }
                    }

                    R3Dat2 = "sbcgln.cstcde,sbcgln.bdgprc";
                    // Read the change order lines.
                    if (PhaseNumber == -1)
                    {
                        QryTxt = "Select " + R3Dat2 + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + JobNumber.ToString() + " And prmchg.status < 5 And sbcgln.bdgprc <> 0 Order By sbcgln.cstcde";
                    }
                    else
                    {
                        QryTxt = "Select " + R3Dat2 + " from sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " + JobNumber.ToString() + " And prmchg.status < 5 And prmchg.phsnum = " + PhaseNumber.ToString() + " And sbcgln.bdgprc <> 0 Order By sbcgln.cstcde";

                    }

                    R3Dat = new string[3];
                    RowData sbcglnQueryResult = DatabaseConnection.singleton.Database.ReadData(QryTxt);
                    List<string> ChngOrdLines = sbcglnQueryResult.GetFieldData();
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (var ChngOrdLine in ChngOrdLines)
                        {
                            R3Dat = ChngOrdLine.ConvertToStringArray();
                            CmpCde = MiddleMan.GetField(conn, "cstcde", "cdenme", R3Dat[1], "recnum");
                            RowFld = R3Dat[1] + " - " + CmpCde;
                            Grd_Sch(2, ref Row, ClpBrd, RowFld);
                            // A change order that is not in the grid is reported only when its
                            // code has no budget line. Codes that do have a budget were already
                            // reported through CmdReg.
                            if (Row == 0)
                            {
                                DivCde = "," + R3Dat[1] + ",";
                                if (NDivCde.IndexOf(DivCde) + 1 == 0)
                                {
                                    if (CmbTxt.IndexOf(RowFld) + 1 == 0)
                                    {
                                        CmbTxt = CmbTxt + DnlTxt + RowFld;
                                        DnlTxt = ", ";
                                    }
                                }
                            }
                            else
                            {
                                // Change-order amounts are kept apart from the budget, but both
                                // are added together as the denominator when percent complete is
                                // worked out.
                                X3Dat3[Row] += MBString.Str_Num_Val(R3Dat[2]);
                            }
                        }
                    }
                }
                else
                {
                    // Read the job costs by cost code division.
                    if (PhaseNumber == -1)
                    {
                        QryTxt = "Select CstCde.DivNum,JobCst.CstAmt,JobCst.CstCde "
                            + "From JobCst,CstCde,JobCst Inner Join CstCde On JobCst.CstCde = CstCde.Recnum Where JobCst.JobNum = " + JobNumber.ToString() + " And JobCst.Status = 1 Order By cstcde.divnum";
                    }
                    else
                    {
                        QryTxt = "Select CstCde.DivNum,JobCst.CstAmt,JobCst.CstCde "
                            + "From JobCst,CstCde,JobCst Inner Join CstCde On JobCst.CstCde = CstCde.Recnum Where JobCst.JobNum = " + JobNumber.ToString() + " And JobCst.PhsNum = " + PhaseNumber.ToString() + " And JobCst.Status = 1 Order By cstcde.divnum";
                    }

                    RowDta = new string[4];
                    RowData jobCstQryResult = DatabaseConnection.singleton.Database.ReadData(QryTxt);
                    List<string> queryResult = jobCstQryResult.GetFieldData();

                    ClpBrd = Grd_Get(GridX, 1, 0, SourceCol, SourceCol);
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (var QryCstCde in queryResult)
                        {
                            RowDta = QryCstCde.ConvertToStringArray();
                            // Cost lines with an empty division number are skipped, so they are
                            // neither summed nor reported.
                            if (RowDta[1].Length > 0)
                            {
                                // In this mode the name comes from the cstdiv table, so the grid
                                // text being searched must have the form "division - division
                                // name".
                                CmpCde = MiddleMan.GetField(conn, "cstdiv", "divnme", RowDta[1], "recnum");

                                RowFld = RowDta[1] + " - " + CmpCde;
                                Grd_Sch(2, ref Row, ClpBrd, RowFld); // GrdSch: Searches vertically for a specified item in a GridX column
                                if (Row == 0)
                                {
                                    if (dli.ToString().IndexOf(RowFld) + 1 == 0)
                                    {
                                        dli.Append(CstCde + RowFld);
                                        CstCde = ", ";
                                    }
                                }
                                else
                                {
                                    R1Dat1[Row] += MBString.Str_Num_Val(RowDta[2]);
                                }
                            }
                        }
                    }

                    // Read the budget lines by cost code division.
                    if (PhaseNumber == -1)
                    {
                        QryTxt = "Select CstCde.DivNum,BdgLin.TtlBdg "
                            + "From BdgLin,CstCde,BdgLin Inner Join CstCde On BdgLin.CstCde = CstCde.Recnum Where BdgLin.RecNum = " + JobNumber.ToString() + " And ttlbdg <> 0 Order By CstCde.DivNum";
                    }
                    else
                    {
                        QryTxt = "Select CstCde.DivNum,BdgLin.TtlBdg "
                            + "From BdgLin,CstCde,BdgLin Inner Join CstCde On BdgLin.CstCde = CstCde.Recnum Where BdgLin.RecNum = " + JobNumber.ToString() + " And BdgLin.PhsNum = " + PhaseNumber.ToString() + " And ttlbdg <> 0 Order By CstCde.DivNum";
                    }

                    RowDta = new string[3];
                    RowData cstCdeQryResult = DatabaseConnection.singleton.Database.ReadData(QryTxt);
                    List<string> cstDivQryResult = cstCdeQryResult.GetFieldData();
                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (var cstCdeQryRow in cstDivQryResult)
                        {
                            RowDta = cstCdeQryRow.ConvertToStringArray();
                            // Budget lines with an empty division are skipped as well. The trimmed
                            // division forms the lookup and search text, while the untrimmed value
                            // is stored in NDivCde.
                            if (RowDta[1].Length > 0)
                            {
                                CmpCde = MiddleMan.GetField(conn, "cstdiv", "divnme", RowDta[1].Trim(), "recnum");
                                RowFld = RowDta[1].Trim() + " - " + CmpCde;
                                Grd_Sch(2, ref Row, ClpBrd, RowFld);
                                if (Row == 0)
                                {
                                    if (CmdReg.IndexOf(RowFld) + 1 == 0)
                                    {
                                        CmdReg = CmdReg + Com + RowFld;
                                        Com = ", ";
                                    }
                                }
                                else
                                {
                                    R2Dat[Row] += MBString.Str_Num_Val(RowDta[2]);
                                }
                                DivCde = "," + RowDta[1] + ",";
                                if (NDivCde.IndexOf(DivCde) + 1 == 0)
                                {
                                    NDivCde = NDivCde + RowDta[1] + ",";
                                }
                            }
                        }
                    }

                    // Read the change order lines by cost code division.
                    R3Dat2 = "cstcde.divnum,sbcgln.bdgprc";

                    if (PhaseNumber == -1)
                    {
                        QryTxt = "Select " + R3Dat2 + " from sbcgln,prmchg,cstcde,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum, sbcgln Inner Join cstcde On sbcgln.cstcde = cstcde.recnum Where prmchg.jobnum = " + JobNumber.ToString() + " And prmchg.status < 5 And sbcgln.bdgprc <> 0 Order By cstcde.divnum";

                    }
                    else
                    {
                        QryTxt = "Select " + R3Dat2
                            + " from sbcgln,prmchg,cstcde,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum, sbcgln Inner Join cstcde On sbcgln.cstcde = cstcde.recnum Where prmchg.jobnum = " + JobNumber.ToString() + " And prmchg.status < 5 And prmchg.phsnum = " + PhaseNumber.ToString() + " And sbcgln.bdgprc <> 0 Order By cstcde.divnum";

                    }

                    RowDta = new string[3];
                    RowData sbcglnQueryResult = DatabaseConnection.singleton.Database.ReadData(QryTxt);
                    List<string> sbcdlnQyResult = sbcglnQueryResult.GetFieldData();

                    using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        foreach (var sbcglnQueryRow in sbcdlnQyResult)
                        {
                            RowDta = sbcglnQueryRow.ConvertToStringArray();
                            CmpCde = MiddleMan.GetField(conn, "cstdiv", "divnme", RowDta[1].Trim(), "recnum");
                            RowFld = RowDta[1].Trim() + " - " + CmpCde;
                            Grd_Sch(2, ref Row, ClpBrd, RowFld);
                            if (Row == 0)
                            {
                                DivCde = "," + RowDta[1] + ",";
                                if (NDivCde.IndexOf(DivCde) + 1 == 0)
                                {
                                    if (CmbTxt.IndexOf(RowFld) + 1 == 0)
                                    {
                                        CmbTxt = CmbTxt + DnlTxt + RowFld;
                                        DnlTxt = ", ";
                                    }

                                }
                            }
                            else
                            {
                                X3Dat3[Row] += MBString.Str_Num_Val(RowDta[2]);
                            }

                        }
                    }
                }

                // Collects the source-column text of every row that has cost above zero but budget
                // plus change orders equal to zero. These rows cannot get a percentage from the
                // division below.
                for (int i = 1; i <= Rows; i++)
                {
                    if (R1Dat1[i] > 0 & (R2Dat[i] + X3Dat3[i]) == 0)
                    {
                        NotFnd = NotFnd + CrtTxt + GridX.get_TextMatrix(i, SourceCol).ToString();
                        CrtTxt = ", ";
                    }
                }
                // Any items found that have costs but no budget?
                if (NotFnd.Length > 0)
                {
                    Form_MIN2 = 257;
                    object[] tempRefParam11 = new Object[] { "Warning: The following " + msgCodesType + " have job costs but do not have budget amounts: " + GlobalConstants.CrtLnf +
                      GlobalConstants.CrtLnf + NotFnd.Trim() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "The percentage completed for these " + msgCodesType + " will not be included in this update.", Form_MIN2, "" };
                    // Each warning can be cancelled, which stops the update before any cell is
                    // written. Any other answer goes on to the next check.
                    if (MBMessageBox.mbMsgBox((String)tempRefParam11[0], Convert.ToInt32(tempRefParam11[1]), Convert.ToString(tempRefParam11[2])) == MBMessageBox.mbCancel)
                    {
                        MBMessageBox.mbMsgBox("Update canceled. Review the budget, change orders and job costs, then rerun this update.");
                        return false;
                    }
                }

                // Any items found that have job costs but are not in the application
                if (dli.ToString().Length > 1)
                {
                    Form_MIN2 = 257;
                    object[] tempRefParam12 = new Object[] { "Warning: The following " + msgCodesType + " have job costs but are not included in this application: " + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + dli.ToString().Trim() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "The percentage completed for these " + msgCodesType + " will not be included in this update.", Form_MIN2, "" };
                    if (MBMessageBox.mbMsgBox((String)tempRefParam12[0], Convert.ToInt32(tempRefParam12[1]), Convert.ToString(tempRefParam12[2])) == MBMessageBox.mbCancel)
                    {
                        MBMessageBox.mbMsgBox("Update canceled. Add " + msgCodesType + " to this application or correct cost codes on cost records, then rerun this update.");
                        return false;
                    }
                }

                // Any items found that have a budget associated but are not in the application
                if (CmdReg.Length > 1)
                {
                    Form_MIN2 = 257;
                    object[] tempRefParam13 = new Object[] { "Warning: The following " + msgCodesType + " have budget amounts but are not included in this application: " + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + CmdReg.Trim() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "The percentage completed for these " + msgCodesType + " will not be included in this update.", Form_MIN2, "" };
                    if (MBMessageBox.mbMsgBox((String)tempRefParam13[0], Convert.ToInt32(tempRefParam13[1]), Convert.ToString(tempRefParam13[2])) == MBMessageBox.mbCancel)
                    {
                        MBMessageBox.mbMsgBox("Update canceled. Add " + msgCodesType + " to this application or correct the cost codes on the budget, then rerun this update.");
                        return false;
                    }
                }

                // Any items found that have change orders but no budget and not in the application.
                if (CmbTxt.Length > 1)
                {
                    Form_MIN2 = 257;
                    object[] tempRefParam14 = new Object[] { "Warning: The following " + msgCodesType + " have change order amounts but do not have budget amounts and are not included on this application: " + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + CmbTxt.Trim() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "The percentage completed for these " + msgCodesType + " will not be included in this update.", Form_MIN2, "" };
                    if (MBMessageBox.mbMsgBox((String)tempRefParam14[0], Convert.ToInt32(tempRefParam14[1]), Convert.ToString(tempRefParam14[2])) == MBMessageBox.mbCancel)
                    {
                        MBMessageBox.mbMsgBox("Update canceled. Add " + msgCodesType + " to this application and review the budget, change orders and job costs, then rerun this update.");
                        return false;
                    }
                }

                // Update billing grid with percent complete.
                for (int i = 1; i <= Rows; i++)
                {
                    if ((R2Dat[i] + X3Dat3[i]) > 0)
                    {
                        PctCmp = (100 * R1Dat1[i] / (R2Dat[i] + X3Dat3[i]));
                    }
                    else
                    {
                        // With no budget or change orders, any positive cost counts as fully
                        // complete (100). Zero or negative cost counts as 0.
                        if (R1Dat1[i] > 0)
                        {
                            PctCmp = 100;
                        }
                        else
                        {
                            PctCmp = 0;
                        }
                    }
                    // Only the top is clamped. Cost 1200 against budget 1000 gives 120, which
                    // becomes 100, while a negative result is left as it is.
                    if (PctCmp > 100)
                    {
                        PctCmp = 100;
                    }
                    // A result of zero is written as a bare tab rather than "0". The custom format
                    // drops a leading zero and trailing zeros, so 0.5 gives ".5" and 33.3333 gives
                    // "33.33".
                    if (Math.Abs(PctCmp) > 0)
                    {
                        UpdateColVal = PctCmp.ToString("########.##").Trim() + "\t";
                    }
                    else
                    {
                        UpdateColVal = "\t";
                    }
                    // Writes one cell at a time (row i, UpdateCol). Every row from 1 to Rows is
                    // overwritten, including rows that had no matching data.
                    Grd_Put(GridX, i, i, UpdateCol, UpdateCol, UpdateColVal);
                }
            }

            return true;
        }

        /// <summary>
        /// GrdColSze() Resizes a column in an editable grid.
        /// </summary>
        public static void Grd_Col_Sze(Button WndBtn, MBGrid GridX, VbxTextBox TextX)
        {
            // The editor is placed over the cell again only when the current cell is fully in view
            // and the grid is redrawing. Otherwise editing is closed by hiding the editor and
            // button and returning focus to the grid. Grd_View_Col runs in both cases.
            if (GridX.ColIsFullyVisible & GridX.RowIsFullyVisible)
            {
                if (GridX.Redraw)
                {
                    Grt_Mve_Pos(WndBtn, GridX, TextX);
                }
            }
            else
            {
                WndBtn.Visible = false;
                FormManager.Frm_Set_Fcs(GridX);
                TextX.Visible = false;
                GridX.TextOffset = 0;
            }
            Grd_View_Col(GridX);
        }

        /// <summary>
        /// GrdColWtd() Resizes the width of columns in a report-only grid.
        /// ColDta contains the new column weight factors
        /// GridX contains the grid being adjusted
        /// </summary>
        public static void Grd_Col_Wtd(MBGrid GridX, string ColDta)
        {
            int Col = 0;
            int Wgt = 0;
            // ColDta holds pairs of the form "column,width", for example "2,1500,4,800".
            // Str_Nxt_Str receives ColDta by ref and takes each value from its front, and the loop
            // runs until the string is empty.
            while (ColDta.Length > 0)
            {
                Col = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref ColDta, ","));
                Wgt = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref ColDta, ","));
                // A column whose width is currently 0 keeps that width, so hidden columns stay
                // hidden whatever width is given for them.
                if (GridX.get_ColWidth(Col) > 0)
                {
                    GridX.set_ColWidth(Col, Wgt);
                }
            }
        }

        /// <summary>
        /// GrdCpy() copies an area in an editable grid.
        /// </summary>
        private static void Grd_Cpy(MBGrid GridX)
        {
            // The selection runs from the anchor cell (Row, Col) to the extended cell (RowSel,
            // ColSel). The row range is copied as selected, while the column range is widened when
            // it covers all visible columns.
            if (GridX != null)
            {
                int ClnEnd = 0;
                int ClnSrt = 0;
                int RowEnd = 0;
                int RowSrt = 0;

                RowSrt = GridX.Row;
                RowEnd = GridX.RowSel;
                ClnSrt = GridX.Col;
                ClnEnd = GridX.ColSel;

                // A selection from the first visible to the last visible column is widened to
                // every non-fixed column (1..Cols-1), which includes hidden ones. The second
                // branch handles the same selection dragged right to left, so start and end are
                // reversed.
                if (GridX.Col == GridX.FirstVisibleColumn && GridX.ColSel >= GridX.LastVisibleColumn)
                {
                    ClnSrt = 1;
                    ClnEnd = GridX.Cols - 1;
                }
                else if (GridX.ColSel == GridX.FirstVisibleColumn && GridX.Col >= GridX.LastVisibleColumn)
                {
                    ClnSrt = GridX.Cols - 1;
                    ClnEnd = 1;
                }

                // When the range ends at the last column, ExcludeLineIDColumn may move ClnEnd
                // back.
                if (ClnEnd == GridX.Cols - 1)
                {
                    ExcludeLineIDColumn(GridX, ref ClnEnd);
                }

                try
                {
                    // The clipboard gets two formats: plain text for pasting into other programs,
                    // and a CopyCat object holding the grid's own copy format.
                    DataObject dataObject = new DataObject();
                    dataObject.SetData(DataFormats.StringFormat, Grd_Get_Copy_For_External_Paste(GridX, RowSrt, RowEnd, ClnSrt, ClnEnd));
                    dataObject.SetData(new CopyCat(Grd_Get_Copy(GridX, RowSrt, RowEnd, ClnSrt, ClnEnd)));
                    Clipboard.Clear();
                    Clipboard.SetDataObject(dataObject);
                }
                catch (Exception)
                {
                }

                // Any exception while copying is ignored. Afterwards the selection is always
                // collapsed to its starting cell, so the grid is left with one cell selected.
                GridX.Row = RowSrt;
                GridX.Col = ClnSrt;
                GridX.RowSel = RowSrt;
                GridX.ColSel = ClnSrt;
            }
        }

        /// <summary>
        /// Grd_CsrAddRow() adds a row to the grid and moves the cursor into it.
        /// </summary>
        private static void Grd_CsrAddRow(MBGrid GridX, VbxTextBox TextX, MiddleMan.FldPrp FldInf, int CursorDirection, int TmpCol, ref bool fnd)
        {
            int temporaryTopRow = 0;
            // A row is added only while Rows - 1 is below MaxRows. At the limit nothing happens
            // and the cursor stays where it is.
            if (GridX.Rows - 1 < GridX.MaxRows)
            {
                // The top row is saved before the row is added and then set one row lower, so the
                // view scrolls down by one to keep the new row in sight.
                temporaryTopRow = GridX.TopRow;
                GridX.Rows = GridX.Rows + 1;

                try
                {
                    bool GridRedraw = GridX.Redraw;
                    // CursorDirection 0 means the cursor came from moving forward. Only in that
                    // case is redraw turned off while the row is added, and then restored to its
                    // earlier value rather than forced on.
                    if (CursorDirection == 0)
                    {
                        GridX.Redraw = false;
                        GridX.CellForeColor = GridX.ForeColor;
                    }
                    GridX.TopRow = temporaryTopRow + 1;
                    Grd_Ren(GridX, GridX.Rows - 1);
                    GridX.Row = GridX.Row + 1;
                    if (CursorDirection == 0)
                    {
                        GridX.Redraw = GridRedraw;
                    }
                    if (CursorDirection == 0)
                    {
                        // Moving forward places the cursor in the first non-fixed column. If that
                        // field has a blank type or the column is narrower than 10, it moves right
                        // to the next usable field. Other directions keep the column given in
                        // TmpCol.
                        GridX.Col = GridX.FixedCols;
                        MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref FldInf);
                        if (FldInf.FldTyp == " " || GridX.get_ColWidth(GridX.Col) < 10)
                        {
                            Grd_CsrMovRgt(GridX, TextX, FldInf, TmpCol, ref fnd);
                        }
                    }
                    else
                    {
                        GridX.Col = TmpCol;
                    }
                }
                catch (Exception e)
                {
                    Log.Exception(e, "", "");
                }
            }
        }

        /// <summary>
        /// GrdCsrMovNxt() advances the cursor to the first column of the next row.
        /// </summary>
        private static void Grd_CsrMovNxt(MBGrid GridX, VbxTextBox TextX, MiddleMan.FldPrp FldInf, int CursorDirection, int TmpCol, ref bool fnd)
        {
            // On the last row the call is handed to Grd_CsrAddRow, so moving past the end adds a
            // row when MaxRows allows it.
            if (GridX.Row < GridX.Rows - 1)
            {
                bool GridRedraw = GridX.Redraw;
                GridX.Redraw = false;
                GridX.CellForeColor = GridX.ForeColor;
                GridX.Row = GridX.Row + 1;
                GridX.Redraw = GridRedraw;
                GridX.Col = GridX.FixedCols;
                // DoEvents lets queued events from the row and column change run before
                // TextX.DataField is read for the new cell.
                Application.DoEvents();
                MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref FldInf);
                // The first column is left if its field has a blank type, is marked not editable
                // (UsrEdt 1), or is narrower than 2.
                if (FldInf.FldTyp == " " || FldInf.UsrEdt == 1 || GridX.get_ColWidth(GridX.Col) < 2)
                {
                    Grd_CsrMovRgt(GridX, TextX, FldInf, TmpCol, ref fnd);
                    return;
                }
            }
            else
            {
                Grd_CsrAddRow(GridX, TextX, FldInf, CursorDirection, TmpCol, ref fnd);
            }
        }

        /// <summary>
        /// Steps right one column at a time until it reaches a field with a type that is neither
        /// skipped (UsrSkp 0) nor read-only (UsrEdt 1), and sets fnd to true. If no such field
        /// exists before the last column, the loop ends with fnd false. Grd_CsrMovNxt and
        /// Grd_CsrAddRow call back into this method, so together they can wrap onto a new row.
        /// </summary>
        private static void Grd_CsrMovRgt(MBGrid GridX, VbxTextBox TextX, MiddleMan.FldPrp FldInf, int TmpCol, ref bool fnd)
        {
            int Sze = 0;
            int CursorDirection = 0;
            fnd = false;
            while ((fnd == false) && ((GridX.Col < GridX.Cols - 1)))
            {
                if (GridX.get_ColWidth(GridX.Col + 1) > 0)
                {
                    // RaiseLeaveCellSpecial is called before every column change so the cell being
                    // left gets its leave handling before Col moves.
                    GridX.RaiseLeaveCellSpecial();
                    GridX.Col = GridX.Col + 1;

                    Application.DoEvents();

                    MiddleMan.Dbs_Get_Prp_New(TextX.DataField, ref FldInf);
                    if (FldInf.FldTyp != " " && FldInf.UsrSkp == 0 && FldInf.UsrEdt != 1)
                    {
                        fnd = true;
                    }
                }
                else
                {
                    // When the next column is hidden (width 0), the method takes one step and
                    // stops. If Col did not change after the step, the cursor goes to the next row
                    // through Grd_CsrMovNxt with direction 0. In either case fnd is set and the
                    // loop ends.
                    Sze = GridX.Col;
                    GridX.RaiseLeaveCellSpecial();
                    GridX.Col = GridX.Col + 1;
                    Application.DoEvents();
                    if (GridX.Col == Sze)
                    {
                        Grd_CsrMovNxt(GridX, TextX, FldInf, CursorDirection, TmpCol, ref fnd);
                    }
                    fnd = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Puts a default value in the editor when nothing is waiting to be pasted (Clp empty) and
        /// the editor does not already show it. The text is bold and the grid cell is cleared, with
        /// the value kept in TextDefault. Returns true only when the default was applied.
        /// </summary>
        private static bool Grd_Dft_DftStr(string Default, string Clp, VbxTextBox TextX, MBGrid GridX)
        {
            bool mgetDftStr = false;
            if (Clp.Length == 0 && Default.Length > 0 && TextX.Text != Default.TrimStart())
            {
                Grd_Algn_Txt(GridX, TextX);
                TextX.Font = new Font(TextX.Font, FontStyle.Bold);
                TextX.Text = Default.TrimStart();
                GridX.Text = string.Empty;
                GridX.TextDefault = TextX.Text;
                FormManager.Frm_Set_Fcs(GridX);
                mgetDftStr = true;
            }
            return mgetDftStr;
        }

        /// <summary>
        /// Same as Grd_Dft_DftStr, except the default is the trimmed text of the cell directly
        /// above. It does nothing on row 1 or below, or when Clp is not empty. Clp is a by-value
        /// string, so assigning it here does not change the caller's value.
        /// </summary>
        private static bool Grd_Dft_DftNxt(int StartRow, int StartCol, string Clp, VbxTextBox TextX, MBGrid GridX)
        {
            bool mgetDftNxt = false;
            if (StartRow > 1 && Clp.Length == 0)
            {
                Clp = Convert.ToString(GridX.get_TextMatrix(StartRow - 1, StartCol)).TrimEnd();
                if (Clp.Length > 0 && TextX.Text != Clp.TrimStart())
                {
                    Grd_Algn_Txt(GridX, TextX);
                    TextX.Font = new Font(TextX.Font, FontStyle.Bold);
                    TextX.Text = Clp.TrimStart();
                    GridX.Text = string.Empty;
                    GridX.TextDefault = TextX.Text;
                    FormManager.Frm_Set_Fcs(GridX);
                    mgetDftNxt = true;
                }
            }
            return mgetDftNxt;
        }

        /// <summary>
        /// GrdMakColVis() checks to see if a column is visible and then makes it visible if it is hidden.
        /// </summary>
        public static void Grd_Mak_Col_Vis(MBGrid GridX)
        {
            string Lst = string.Empty;
            int Wde = 0;
            // Acts only when the current column is hidden. UserTag1 holds a comma-separated list
            // of widths, and the entry chosen by the current column number is read. A value of -1
            // marks a column the user may not see, so the column stays hidden and a message is
            // shown.
            if (GridX.get_ColWidth(GridX.Col) == 0)
            {
                Lst = GridX.UserTag1;
                Wde = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(Convert.ToInt32(GridX.Col), ref Lst, ","));
                if (Wde != -1)
                {
                    GridX.set_ColWidth(GridX.Col, Wde);
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to display column due to your security restrictions.");
                }
            }
        }

        /// <summary>
        /// True when the text parses as an ARGB colour with '|' as separator, meaning the result is
        /// not Color.Empty. Text that does not parse gives false.
        /// </summary>
        public static bool IsColorValue(string value)
        {
            return !POConvert.ToColorFromARGB(value, '|').IsEmpty;
        }

        /// <summary>
        /// GrdMseDwn() displays right click menus for editing grids.
        /// </summary>
        public static void Grd_Mse_Dwn(MouseButtons MouseButton,
            ref ToolStripMenuItem MnuPopUp, Button WndBtn,
            MBGrid GridX, VbxTextBox TextX, System.Windows.Forms.Form FormX,
            string DisablLst, ref bool TextPop, Point mousePoint, ref ContextMenuStrip popup, bool hasEmailColumn)

        {
            // Only the right button opens a menu. The editor is moved with Grd_Pop_Mve first, and
            // cells holding a colour value get no menu.
            if (MouseButton == MouseButtons.Right)
            {
                Grd_Pop_Mve(WndBtn, GridX, TextX);
                // Dont Show Color Pop-Up Menu if clicked on a colorized cell
                if (IsColorValue(GridX.get_TextMatrix(GridX.MouseRow, GridX.MouseCol)))
                {
                    return;
                }

                int tmpRow = GridX.Row;
                int rowSel = GridX.RowSel;
                int tmpCol = GridX.Col;
                int colSel = GridX.ColSel;

                // The selection bounds are put in order so tmpRow <= rowSel and tmpCol <= colSel,
                // whichever direction the user dragged.
                if (tmpRow > rowSel)
                {
                    MBNumber.Swp_Num_Int(ref tmpRow, ref rowSel);
                }

                if (tmpCol > colSel)
                {
                    MBNumber.Swp_Num_Int(ref tmpCol, ref colSel);
                }

                Application.DoEvents();
                // The menu appears only when the click lies inside the selection. The corner
                // header needs the whole grid selected. A row header needs a full-width selection
                // containing that row. A column header needs rows 1 to the last selected,
                // containing that column. A data cell must be inside the selected block.
                if (GridX.MouseRow == 0 && GridX.MouseCol == 0)
                {
                    if (tmpCol != GridX.FirstVisibleColumn
                        || colSel < GridX.LastVisibleColumn
                        || tmpRow != 1
                        || rowSel != GridX.Rows - 1)
                    {
                        return;
                    }
                }
                else if (GridX.MouseCol == 0)
                {
                    if (tmpCol != GridX.FirstVisibleColumn
                        || colSel < GridX.LastVisibleColumn
                        || GridX.MouseRow < tmpRow
                        || GridX.MouseRow > rowSel)
                    {
                        return;
                    }
                }
                else if (GridX.MouseRow == 0)
                {
                    if (tmpRow != 1
                        || rowSel < GridX.Rows - 1
                        || GridX.MouseCol < tmpCol
                        || GridX.MouseCol > colSel)
                    {
                        return;
                    }
                }
                else if (GridX.MouseRow < tmpRow
                        || GridX.MouseRow > rowSel
                        || GridX.MouseCol < tmpCol
                        || GridX.MouseCol > colSel)
                {
                    return;
                }
                // Frm_Mak_Pop builds the menu for the form. Its items are then read through
                // reflection from the form field named "Mnu_Pop" and added to the shared popup,
                // which is cleared first so items from earlier clicks are gone. When the field is
                // null the popup opens empty.
                FormManager.Frm_Mak_Pop(FormX, GridX, DisablLst, hasEmailColumn, TextX.DataField);
                TextPop = false;
                popup.Items.Clear();
                ToolStripItem[] menus = ZalriRix.MasterBuilder.CodePort.TypeResolver.GetReflectedFieldFromForm<System.Windows.Forms.ToolStripItem[]>(FormX, "Mnu_Pop");
                if (menus != null)
                {
                    foreach (var menu in menus)
                    {
                        popup.Items.Add(menu);
                    }
                }
                // The menu is shown 3 pixels right of and below the click point, relative to the
                // grid.
                popup.Show(GridX, new Point(mousePoint.X + 3, mousePoint.Y + 3));
            }
        }

        /// <summary>
        /// Overload for grids without an email column; it passes false for hasEmailColumn.
        /// </summary>
        public static void Grd_Mse_Dwn(MouseButtons MouseButton,
            ref ToolStripMenuItem MnuPopUp, Button WndBtn,
            MBGrid GridX, VbxTextBox TextX, System.Windows.Forms.Form FormX,
            string DisablLst, ref bool TextPop, Point mousePoint, ref ContextMenuStrip popup)
        {
            GridManager.Grd_Mse_Dwn(MouseButton, ref MnuPopUp, WndBtn, GridX, TextX, FormX, DisablLst, ref TextPop, mousePoint, ref popup, false);
        }

        /// <summary>
        /// GrdPrsNte() passes values to the multi-line edit box
        /// </summary>
        private static void Grd_Prs_Nte(int KeyAscii, MBGrid GridX, VbxTextBox TextX)
        {
            // Cell text stores line breaks as '|'. They are turned into GlobalConstants.CrtLnf for
            // the Notes dialog, and the typed key is appended so it is not lost when the dialog
            // opens. OrgTxt and DlgTxt are shared globals: DlgTxt carries the text in and out, and
            // both are cleared afterwards so the next call starts empty.
            string TmpTxt = string.Empty;
            GlobalConstants.OrgTxt = GridX.Text.Replace("|", GlobalConstants.CrtLnf);
            GlobalConstants.DlgTxt = GlobalConstants.OrgTxt + Convert.ToChar(KeyAscii).ToString();
            FormManager.Frm_Shw_Frm(Forms.Common.Notes.DefInstance, 1);
            GlobalConstants.OrgTxt = "";
            // After the dialog returns, line breaks are turned back into '|' before the text is
            // written to the cell, and the edit cursor is placed again with Grd_Csr.
            TmpTxt = GlobalConstants.DlgTxt.Replace(GlobalConstants.CrtLnf, "|");
            GridX.Text = TmpTxt;
            Grd_Csr(GridX, TextX);
            GlobalConstants.DlgTxt = string.Empty;
        }

        /// <summary>
        /// GrdScrl() causes the edit cursor to be positioned properly after scrolling.
        /// </summary>
        public static void Grd_Scrl(MBGrid GridX, Button WndBtn, VbxTextBox TextX)
        {
            // After scrolling, the editor is moved back over the cell when the cell is fully in
            // view. Otherwise editing is closed as in Grd_Col_Sze, but without the redraw check or
            // the Grd_View_Col call.
            if (GridX.ColIsFullyVisible && GridX.RowIsFullyVisible)
            {
                Grt_Mve_Pos(WndBtn, GridX, TextX);
                return;
            }

            FormManager.Frm_Set_Fcs(GridX);
            TextX.Visible = false;
            WndBtn.Visible = false;
            GridX.TextOffset = 0;
        }

        /// <summary>
        /// GrdVfyInt() Verifies that the number of rows from a database call doesnt
        /// exceed the grids internal limit.
        /// </summary>
        private static bool Grd_Vfy_Int(int row, MBGrid GridX, bool DspMsg)
        {
            // The limit is short.MaxValue, so a count of 32767 or more fails and 32766 passes. On
            // failure the grid is reset through Grd_Ren with 1, a message is shown only when
            // DspMsg is set, and false is returned.
            if (row >= short.MaxValue)
            {
                if (DspMsg)
                {
                    MBMessageBox.mbMsgBox("This query exceeds the number of rows allowed for the grid.");
                }
                Grd_Ren(GridX, 1);
                return false;
            }
            return true;
        }

    }
}
