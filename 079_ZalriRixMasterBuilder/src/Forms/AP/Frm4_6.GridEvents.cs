/*
 * Handles the recurring-payable form's line grid, its popup and posting menus, and fits the form's
 * controls to a narrower window. Most grid events pass Grid1, the edit box Text2 and a button to
 * GridManager helpers. Two fields carry state between events: EntDta holds a cell's text on entry
 * so a later leave can tell whether it was edited and totals need Ttl_Clc, and Changes is set to
 * -1 when the record has unsaved edits. In the Australian edition, Delete, cut, paste and the
 * popup edit items call RecalcSalesTaxOnRows first. Its skipped rows go to Ttl_Clc, and
 * supressRecalcTaxMessage stops a second recalculation until the edit is done. Posting loads each
 * due record with Dsp_Rcd and posts it with Save4_6pst.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Windows.Forms;

using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using UserMessage = ZalriRix.MasterBuilder.UserMessages.MessageStrings;

using ZalriRix.MasterBuilder.CodePort.ButtonModule;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.Job_Cost_Objects;
using VbMsgBoxResult = Microsoft.VisualBasic.MsgBoxResult;
using VbMsgBoxStyle = Microsoft.VisualBasic.MsgBoxStyle;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class Frm4_6
        : VbxForm
    {
        // Columns of the line grid
        private enum LineColumn
        {
            /// <summary>
            /// Each value is the grid column index used for Grid1.Col and for TextMatrix column
            /// numbers. Column 0 has no member, and Account must stay below the last column, which
            /// holds the row's record ID.
            /// </summary>
            Part = 1,
            Description = 2,
            AlphaNumber = 3,
            Unit = 4,
            Quantity = 5,
            Price = 6,
            Extension = 7,
            Amount = 8,
            TaxableAmount = 9,
            Gst = 10,
            Pst = 11,
            Hst = 12,
            Account = 13
        }

        // Items of the grid popup menu
        private enum PopupItem
        {
            /// <summary>
            /// Values are positions in the Mnu_Pop array, found with Array.IndexOf in
            /// Mnu_Pop_Click. Positions with no member fall to that method's default branch.
            /// </summary>
            LookupWindow = 0,
            AdvancedLookup = 2,
            Cut = 4,
            ClearRow = 6,
            InsertLine = 9,
            DeleteLine = 10
        }

        // Mode passed to GridManager.Grd_Dft when filling a default into the current cell
        private const int DefaultCellValue = 2;

        // Compresses the screen for non US versions.
        private void CompressTheForm()
        {
            // The width shortfall is split evenly over three header columns, using integer
            // division. For example, a design width of 1000 and a form width of 940 give
            // difference 60 and adjustment 20. A form wider than its design gives a negative
            // adjustment, which widens the boxes.
            int difference = formDesignWidth - this.Width;
            int numForms   = 3;
            int adjustment = difference / numForms;

            // The footer works from the design width less 96 and spreads the result over four
            // columns. With 1000 and 940, footerDifference is 904 - 940 = -36, so footerAdjustment
            // is -9 and each footer box grows by 9.
            int footerDifference = (formDesignWidth - 96) - this.Width;
            int footerNumForms   = 4;
            int footerAdjustment = footerDifference / footerNumForms;

            // reduce the width of the 1st column of text boxes by the adjustment
            Text1[ 1].Width = textBoxDesignWidth - adjustment;
            Text1[ 5].Width = textBoxDesignWidth - adjustment;
            Text1[ 6].Width = textBoxDesignWidth - adjustment;
            Text1[ 7].Width = textBoxDesignWidth - adjustment;
            Text1[ 8].Width = textBoxDesignWidth - adjustment;

            // reduce the width of the 2nd column of text boxes by the adjustment
            Text1[ 2].Width = smallTextBoxDesignWidth - adjustment;
            Text1[10].Width = smallTextBoxDesignWidth - adjustment;
            Text1[11].Width = smallTextBoxDesignWidth - adjustment;
            Text1[12].Width = smallTextBoxDesignWidth - adjustment;

            // reduce the width of the 3rd column of text boxes by the adjustment
            PayInvCmb[1].Width = comboBoxDesignWidth - adjustment;
            PayInvCmb[0].Width = comboBoxDesignWidth - adjustment;
            Text1[17].Width = textBoxDesignWidth - adjustment;
            Text1[18].Width = textBoxDesignWidth - adjustment;
            Text1[52].Width = textBoxDesignWidth - adjustment;

            // align columns two and three
            int column2Left = Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;
            Text1[ 2].Left = column2Left; // move left to fill in the screen width
            Text1[10].Left = column2Left;
            Text1[11].Left = column2Left;
            Text1[12].Left = column2Left;

            // get the left of column three
            int column3Left = Text1[2].Left + Text1[2].Width + spaceBeforeColumnThree;
            PayInvCmb[1].Left = column3Left;
            PayInvCmb[0].Left = column3Left;
            Text1[17].Left = column3Left;
            Text1[18].Left = column3Left;
            Text1[52].Left = column3Left;
            // AUS
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia)
                Check1[3].Left = column2Left + 1;
            else
                Check1[3].Left = column3Left + 1;

            // reduce the width of the footer text boxes by the footer adjustment
            Text1[19].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[28].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[40].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[41].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[42].Width = footerTextBoxDesignWidth - footerAdjustment;

            Text1[20].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[30].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[43].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[44].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[45].Width = footerTextBoxDesignWidth - footerAdjustment;

            Text1[21].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[16].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[46].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[47].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[48].Width = footerTextBoxDesignWidth - footerAdjustment;

            Text1[25].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[32].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[49].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[50].Width = footerTextBoxDesignWidth - footerAdjustment;
            Text1[51].Width = footerTextBoxDesignWidth - footerAdjustment;

            // left of all footer columns
            int column4Left = Text1[19].Right + spaceBeforeFooterColumns;
            Text1[20].Left = column4Left;
            Text1[30].Left = column4Left;
            Text1[43].Left = column4Left;
            Text1[44].Left = column4Left;
            Text1[45].Left = column4Left;

            // align columns five
            int column5Left = Text1[20].Right + spaceBeforeFooterColumns + 4;
            Text1[21].Left = column5Left; // move left to fill in the screen width
            Text1[16].Left = column5Left;
            Text1[46].Left = column5Left;
            Text1[47].Left = column5Left;
            Text1[48].Left = column5Left;

            // get the left of column six
            int column6Left = Text1[21].Right + spaceBeforeFooterColumns + 20;

            // Column six is clamped so its right edge stays 12 DPI-scaled pixels inside the grid's
            // right edge. For example, with dpiFactor 1, Grid1.Right 900 and a box width of 100,
            // column6Left can be at most 788.
            if ((column6Left + Text1[25].Width) > (Grid1.Right - (int)(GlobalConstants.dpiFactor * 12)))  // need to prevent running off the form
                column6Left = Grid1.Right - (int)(GlobalConstants.dpiFactor * 12) - Text1[25].Width;

            Text1[25].Left = column6Left;
            Text1[32].Left = column6Left;
            Text1[49].Left = column6Left;
            Text1[50].Left = column6Left;
            Text1[51].Left = column6Left;
        }

        private void Frm4_6_Closed(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            // On close, the menu handlers are detached and the popup and drop manager are
            // disposed. The form is then passed to Frm_Unl_Glb and the shared window globals are
            // reset. RcApJb and RcApEq are closed before their fields are nulled.
            foreach (ToolStripMenuItem rootMenuItem in MainMenu1.Items)
                RemoveMenuItemHandlers(rootMenuItem);
            popup.Dispose();
            _dropMan.Dispose();
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;

            RcApJb.Close();
            RcApEq.Close();
            RcApJb = null;
            RcApEq = null;
        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The grid reference goes to the helper through a local and is then assigned back to
            // Grid1. The same pattern recurs in the other grid handlers.
            MBGrid argGrd = Grid1;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[1], argGrd, Text2);
            Grid1 = argGrd;
        }

        private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
        {
            // The sort flag is passed by ref so the sort state carries over between header
            // double-clicks. The multi-selection is then cleared and the current row and header
            // are repainted.
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_EnterCell(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            // The cell's text on entry is kept so that Grid1_LeaveCellSpecial can compare against
            // it and recompute totals only after a real edit.
            EntDta = Grid1.CtlText;
        }

        private void Grid1_Enter(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(System.Object eventSender,
                                                KeyEventArgs eventArgs)
        {
            int column;
            string columnDataField;
            // F12 shows a cell's change history. The last column (Cols - 1) holds the row's record
            // ID, and history entries are matched on that ID and on the current column's data
            // field. The key is marked handled even when nothing matches.
            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                column = Grid1.Cols - 1;
                columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                List<FieldChange> fieldHistory = gridHistories.FindAll(newHistory => newHistory.RecordID == Grid1.get_TextMatrix(Grid1.Row, column) && newHistory.DataField == columnDataField);
                if (fieldHistory.Count > 0)
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(fieldHistory, fieldHistory[0].DataField, "Row", Grid1.Row.ToString(), this);
                eventArgs.Handled = true;
            }
            else
            {
                using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    List<int> skippedRows = new List<int>();
                    // Australian edition only: Delete, Ctrl+X or Ctrl+V in Quantity, Price or
                    // Amount calls RecalcSalesTaxOnRows before the key reaches the grid helpers.
                    // Any skipped rows set supressRecalcTaxMessage so that leaving the cell does
                    // not recalculate again.
                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia)
                    {
                        if (eventArgs.KeyCode == Keys.Delete || 
                            (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X) ||
                            (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V))
                        {
                            switch (Grid1.Col)
                            {
                                case (int)LineColumn.Quantity:
                                case (int)LineColumn.Price:
                                case (int)LineColumn.Amount:
                                    skippedRows = RecalcSalesTaxOnRows();
                                    supressRecalcTaxMessage = skippedRows.Count > 0;
                                    break;
                            }
                        }
                    }

                    int curRow = 0;
                    GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
                    // F8 opens the pick list only when exactly one cell is selected, meaning the
                    // selection's end column and row equal the current ones. Any other key goes
                    // through Grd_Dwn, which receives Changes by ref.
                    if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
                        Pck_Lst(connection);
                    else
                    {
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref curRow, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
                        if (IsShowingSecurity)
                            FormManager.UpdateSecurityIndicator(Grid1);
                    }

                    // After any editing key, the suppression flag is cleared and totals are
                    // recomputed with the skipped rows gathered above. If the column did not
                    // match, that list is empty.
                    if (eventArgs.KeyCode == Keys.Delete ||
                       (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X) ||
                       (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V))
                    {
                        supressRecalcTaxMessage = false;
                        Ttl_Clc(connection, skippedRows);
                    }
                }
            }
        }

        private void Grid1_KeyPressEvent(System.Object eventSender,
                                                KeyPressEventArgs eventArgs)
        {
            // The typed character's code goes to Grd_Prs as a ref int, together with the Changes
            // flag.
            int Cancel = eventArgs.KeyChar;
            MBGrid argGrd = Grid1;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref Cancel, argGrd, Text2, ref Changes, Btn_Gtx[1]);
            Grid1 = argGrd;
        }

        private void Grid1_LeaveCellSpecial(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal Dft = 0;
                int Inv = 0;
                int Brh = 0;
                int Row_Renamed = 0;
                int Typ = 0;
                string Piv = string.Empty;
                string Jnd = string.Empty;
                string Clm = string.Empty;
                int Emp = 0;
                int Nws = 0;
                List<int> skippedRows = new List<int>();

                // While Grid1.Redraw is false, leaving a cell does nothing and EntDta is left
                // unchanged.
                if (Grid1.Redraw == true)
                {
                    switch (Grid1.Col)
                    {
                        case (int)LineColumn.Part:
                            // A changed, non-empty Part cell triggers Grd_Imp. Clm pairs column
                            // indexes with field names, which here gives
                            // "2,prtnme,3,alpnum,4,prtunt". Nws is -1 when Mnu_ManfactDetails is
                            // checked and 0 otherwise.
                            if (EntDta != Grid1.CtlText && Grid1.CtlText.Length > 0)
                            {
                                Clm = ((int)LineColumn.Description).ToString() + ",prtnme," +
                                      ((int)LineColumn.AlphaNumber).ToString() + ",alpnum," +
                                      ((int)LineColumn.Unit).ToString() + ",prtunt";

                                Nws = Mnu_ManfactDetails.Checked == true ? -1 : 0;
                                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Imp(connection, 
                                                                                        Emp, 
                                                                                        DftAcct, 
                                                                                        DftAcct, 
                                                                                        Jnd, 
                                                                                        Jnd, 
                                                                                        Piv, 
                                                                                        Typ, 
                                                                                        Row_Renamed, 
                                                                                        Brh, 
                                                                                        1, 
                                                                                        Grid1, 
                                                                                        Clm,
                                                                                        Inv, 
                                                                                        Dft, 
                                                                                        Nws);
                                Ttl_Clc(connection);
                            }
                            break;
                        case (int)LineColumn.Quantity:
                        case (int)LineColumn.Price:
                        case (int)LineColumn.Amount:
                            // An edited Quantity, Price or Amount recalculates Australian sales
                            // tax, except while a delete, cut or paste has set
                            // supressRecalcTaxMessage.
                            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia && 
                               supressRecalcTaxMessage == false &&
                               EntDta != Grid1.CtlText)
                                skippedRows = RecalcSalesTaxOnRows();
                            break;
                    }
                    // EntDta is updated after the comparison, so leaving the same cell again
                    // without an edit skips Ttl_Clc.
                    if (EntDta != Grid1.CtlText)
                        Ttl_Clc(connection, skippedRows);
                    EntDta = Grid1.CtlText;
                }
            }
        }

        private void Grid1_LeaveCell(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            MBGrid argGrd = Grid1;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(argGrd, Text2, Btn_Gtx[1]);
            Grid1 = argGrd;
        }

        private void Grid1_MouseDownEvent(object eventSender,
                                                MouseEventArgs eventArgs)
        {
            Point argp = new Point(eventArgs.X, eventArgs.Y);
            MBGrid argGrd = Grid1;

            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], argGrd, Text2, this, "", ref TextPop, argp, ref popup);
            Grid1 = argGrd;
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }


        private void Grid1_RowColChange(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            decimal Amt;

            Amt = 0;
            MBGrid argGrd = Grid1;
            // Grd_Chg receives whether Text1[0] is enabled, together with the grid and edit box.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(Btn_Gtx[1], Text2, argGrd, Text1[0].Enabled);
            Grid1 = argGrd;
            if (Grid1.Redraw == true)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                switch (Grid1.Col)
                {
                    case (int)LineColumn.Quantity:
                    case (int)LineColumn.Price:
                    case (int)LineColumn.Extension:
                        // Extension is Quantity × Price. For example, 2.5 × 4.00 = 10, which is
                        // written through Str_Fmt_Cur. Results within ±0.004, such as 0.001 × 3 =
                        // 0.003, clear the cell instead. The edit box is updated too when the
                        // cursor is on Extension.
                        Amt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Quantity))*ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Price));
                        if (Math.Abs(Amt) > .004M)
                        {
                            Grid1.set_TextMatrix(Grid1.Row, (int)LineColumn.Extension, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Amt));
                            if (Grid1.Col == (int)LineColumn.Extension)
                                Text2.Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Amt);
                        }
                        else
                            Grid1.set_TextMatrix(Grid1.Row, (int)LineColumn.Extension, "");
                        break;
                    case (int)LineColumn.Description:
                        // Text1[7] is offered as the default description only on row 1, and only
                        // when both Description and Part are empty there.
                        if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Description) == "" && (Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Part) == "") && Text1[7].Text != "")
                            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(DefaultCellValue, Text2, Grid1, Text1[7].Text);
                        break;
                    case (int)LineColumn.Gst:
                        // An empty GST cell in the Australian edition is defaulted to the taxable
                        // amount × gstRate / 100, rounded to cents away from zero, after the rates
                        // are refreshed. For example, 123.45 at 10 gives 12.345, which becomes
                        // 12.35. A zero result leaves the cell empty.
                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia && Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Gst) == "")
                        {
                            this.GetTaxRatesForAddedLineToExistingRecord();
                            decimal gstAmt = Math.Round(ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.TaxableAmount)) * gstRate / 100, 2, MidpointRounding.AwayFromZero);
                            if (gstAmt != 0)
                                GridManager.Grd_Dft(DefaultCellValue, Text2, Grid1, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gstAmt));
                        }
                        break;
                    case (int)LineColumn.Pst:
                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia && Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Pst) == "")
                        {
                            decimal pstBaseAmt = 0;
                            // When isPstCompounded is set, PST is charged on the taxable amount
                            // plus GST. For example, taxable 100 with GST 10 at a rate of 5 gives
                            // 5.50 compounded and 5.00 otherwise.
                            if (isPstCompounded)
                                pstBaseAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.TaxableAmount)) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Gst));
                            else
                                pstBaseAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.TaxableAmount));
                            this.GetTaxRatesForAddedLineToExistingRecord();
                            decimal pstAmt = Math.Round(pstBaseAmt * pstRate / 100, 2, MidpointRounding.AwayFromZero);
                            if (pstAmt != 0)
                                GridManager.Grd_Dft(DefaultCellValue, Text2, Grid1, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(pstAmt));
                        }
                        break;
                    case (int)LineColumn.Hst:
                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia && Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Hst) == "")
                        {
                            this.GetTaxRatesForAddedLineToExistingRecord();
                            // HST follows the GST rule but uses hstRate, and it is also left empty
                            // when the result is zero.
                            decimal hstAmt = Math.Round(ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.TaxableAmount)) * hstRate / 100, 2, MidpointRounding.AwayFromZero);
                            if (hstAmt != 0)
                                GridManager.Grd_Dft(DefaultCellValue, Text2, Grid1, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(hstAmt));
                        }
                        break;
                    case (int)LineColumn.Account:
                        // An empty Account cell is defaulted to DftAcct.
                        if (Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Account) == "")
                            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(DefaultCellValue, Text2, Grid1, DftAcct);
                        break;
                }
                // This runs after the switch for any edition: an empty Quantity cell is defaulted
                // to 1.0000.
                if (Grid1.Col == (int)LineColumn.Quantity && Grid1.get_TextMatrix(Grid1.Row, (int)LineColumn.Quantity) == "")
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dft(DefaultCellValue, Text2, Grid1, "1.0000");
            }
        }

        private void Check1_Enter(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            // Check1 is a control array, so the sender's position in it picks the checkbox that
            // gets focus handling.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
        }

        private void Check1_KeyDown(System.Object eventSender,
                                                KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // While field history is shown, F12 on a checkbox that has history shows the header
            // history for that checkbox's data field. Every key is marked handled in this mode, so
            // Frm_Chk_Dwn is not called.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox activeCheckbox = ((VbxCheckBox)eventSender);
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(headerHistories, activeCheckbox.DataField, "Recurring Payable", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
            }
            else
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
                if (IsShowingSecurity)
                    FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
            }
        }

        private void Grid1_Scroll(System.Object eventSender,
                                                ScrollEventArgs eventArgs)
        {
            MBGrid argGrd = Grid1;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(argGrd, Btn_Gtx[1], Text2);
            Grid1 = argGrd;
        }


        public void mnu_Context_Click(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            // The help manager is created for the current product edition and disposed once the
            // topic for HelpContextID has been shown.
            using (ZalriRix.HelpViewer.HelpManager help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(this.HelpContextID);
            }
        }

        public void Mnu_ManfactDetails_Click(System.Object eventSender,
                      System.EventArgs eventArgs)
        {
            string Tsk = string.Empty;
            // The check state is toggled first and then written. The task name is padded to 150
            // characters and upper-cased, and it goes with the new state to
            // MiddleMan.IsUpdatedRecord for MscTbl. On an SQLException the error is logged and
            // shown, and the menu keeps its toggled state.
            Mnu_ManfactDetails.Checked = !Mnu_ManfactDetails.Checked;
            Tsk = "M4M6Manufact";
            Tsk = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Tsk, 150, false);
            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_ManfactDetails.Checked.ToString(), Tsk.ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (SQLException e)
                {
                    Sage.Diagnostics.Log.Exception(e);
                    UserMessage.ShowSQLErrorMessage(e.Message);
                }
            }
        }

        public void Mnu_OtherInv_Click(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            //authorize menu item
            if (((ToolStripMenuItem)eventSender).Tag != null)
            { if (ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())) return; }

            int RcdCnt = 0;
            int Pst = 0;
            int Queries = 0;
            string PVy = string.Empty;

            //Changes have not been saved. Do you want to post anyway?
            if (Changes == -1)
            {
                if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Your changes have not been saved." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to begin posting anyway?", 4, "") != (int)VbMsgBoxResult.Yes)
                    return;
            }

            if (UserMessage.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                return;

            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                GlobalConstants.TmpNte = "";
                // TmpNte is cleared first, so posting goes on only if it holds a valid date after
                // the cutoff form closes.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(PostingCutoffDate.DefInstance, 1);
                if (ZalriRix.DateUtilities.MBDate.MbIsDate(GlobalConstants.TmpNte))
                {
                    // Due records are those whose nxtdte is on or before the cutoff date, which
                    // the query wraps in # delimiters. Element 1 of each returned row is later
                    // used as the record number.
                    PVy = "Select rccpay.recnum from rccpay Where rccpay.nxtdte <= #" + GlobalConstants.TmpNte + "#";
                    string[] numCtr = new string[2];
                    RowData result = MiddleMan_Extensions.ReadData(connection, PVy);
                    List<string> fieldData = result.GetFieldData();
                    Queries = fieldData.Count;
                    if (Queries == 0)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("No recurring invoices found to post!");
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
                        return;
                    }
                    string invoiceWord = " invoice";
                    string posessiveWord = ".";
                    // With more than one due record, the prompt uses the plural and explains that
                    // each record's own date sets its period.
                    if (fieldData.Count > 1)
                    {
                        invoiceWord = " invoices";
                        posessiveWord = " from each record.";
                    }
                    // postMultipleToCurrentPeriod is reset so that an earlier run's choice does
                    // not carry over. Yes keeps periods from the transaction dates, No sets the
                    // flag to post to the current period, and Cancel aborts.
                    if (GlobalConstants.UsePeriodSetFromDate != false)
                    {
                        postMultipleToCurrentPeriod = false;
                        string periodDecision = "Reminder: " + fieldData.Count.ToString() + invoiceWord + " will be posted.";
                        periodDecision += GlobalConstants.CrtLnf;
                        periodDecision += "Due to your company settings, the program will set the posting period using the transaction date" + posessiveWord;
                        periodDecision += GlobalConstants.CrtLnf;
                        periodDecision += GlobalConstants.CrtLnf;
                        periodDecision += "Do you want to continue?";
                        periodDecision += GlobalConstants.CrtLnf;
                        periodDecision += GlobalConstants.CrtLnf;
                        periodDecision += "Click No to post to the current period, " + LedgerProps.DefaultPeriod.ToString() + ".";
                        int result1 = MBMessageBox.mbMsgBox(periodDecision, (int)VbMsgBoxStyle.YesNoCancel);
                        // Cancel.
                        if (result1 == (short)VbMsgBoxResult.Cancel)
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                            return;
                        }
                        else if (result1 == (short)VbMsgBoxResult.No)     // post to the current period.
                        {
                            postMultipleToCurrentPeriod = true;
                        }
                    }
                    // default posting to current period (Unchanged)
                    else if (MBMessageBox.mbMsgBox("Reminder: " + Queries.ToString() + invoiceWord + " will be posted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf
                        + "Do you want to continue?", (int)VbMsgBoxStyle.YesNo) == (int)VbMsgBoxResult.No)
                        return;

                    // Warn when posting directly to archive
                    if (mbToolBar1.GetPeriodNumberFromButton() == 0)
                    {
                        if (LedgerProcessor.Lgr_Archive_Warning())
                        {
                            System.Windows.Forms.Cursor.Current = Cursors.Default;
                            return;
                        }
                    }

                    // Each record is displayed with Dsp_Rcd and then posted with Save4_6pst. A
                    // result of -1 counts as posted, and 2 ends the run without the summary
                    // message. Any other result moves on to the next record. For example, results
                    // -1, 0, -1 report 2 posted.
                    foreach (string record in fieldData)
                    {
                        numCtr = MBString.ConvertToStringArray(record);
                        Dsp_Rcd(connection, MBString.Str_Num_Val(numCtr[1]));
                        Pst = Save4_6pst();
                        if (Pst == -1)
                            RcdCnt++;
                        else
                            //Check for abort by user's selection.
                            if (Pst != 0)
                            if (Pst == 2)
                                return;
                    }

                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(RcdCnt.ToString() + " recurring transactions were posted.");
                }
            }
        }

        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            GlobalConstants.WndSql = "";
            int Cancel;

            // Here Cancel holds the clicked item's index in Mnu_Pop and is compared with
            // PopupItem.
            Cancel = System.Array.IndexOf(Mnu_Pop, eventSender);

            switch (Cancel)
            {
                case (int)PopupItem.LookupWindow:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case (int)PopupItem.AdvancedLookup:
                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Pck_Lst(connection);
                    }
                    break;
                // The edit items mirror the key handler. In the Australian edition, Cut and
                // ClearRow in Quantity, Price or Amount recalculate tax first. After Grd_Btn runs,
                // EntDta is refreshed, the suppression flag is cleared and totals are recomputed.
                case (int)PopupItem.Cut:
                case (int)PopupItem.ClearRow:
                case (int)PopupItem.InsertLine:
                case (int)PopupItem.DeleteLine:
                    System.Collections.Generic.List<int> skippedRows = new List<int>();
                    if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Australia)
                    {
                        if (Cancel == (int)PopupItem.Cut ||
                           Cancel == (int)PopupItem.ClearRow)
                        {
                            switch (Grid1.Col)
                            {
                                case (int)LineColumn.Quantity:
                                case (int)LineColumn.Price:
                                case (int)LineColumn.Amount:
                                    skippedRows = RecalcSalesTaxOnRows();
                                    supressRecalcTaxMessage = skippedRows.Count > 0;
                                    break;
                            }
                        }
                    }

                    MBGrid argGrd = Grid1;
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(argGrd, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    Grid1 = argGrd;
                    EntDta = Grid1.CtlText;
                    supressRecalcTaxMessage = false;
                    using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Ttl_Clc(connection, skippedRows);
                    }
                    break;
                // Any other item, such as a sort, goes to the Grd_Btn overload that takes the sort
                // flag by ref.
                default:
                    MBGrid argGrd1 = Grid1;
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(argGrd1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                    Grid1 = argGrd1;
                    EntDta = Grid1.CtlText;
                    break;
            }
            // Grd_Pop_Fcs runs after every item, using TextPop, Text2 and the grid.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_ThisInv_Click(System.Object eventSender,
                                                System.EventArgs eventArgs)
        {
            //authorize menu item
            if (((ToolStripMenuItem)eventSender).Tag != null)
            {
                if (ZalriRix.MasterBuilder.UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString())) return;
            }

            //Changes have not been saved.	Do you want to post anyway?
            if (Changes == -1)
            {
                // Unlike multiple posting, only an explicit No cancels here.
                if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Your changes have not been saved." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to post anyway?", 4, "") == (int)VbMsgBoxResult.No)
                    return;
            }
            if (UserMessage.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                return;

            // Warn when posting directly to archive
            if (mbToolBar1.GetPeriodNumberFromButton() == 0)
            {
                if (LedgerProcessor.Lgr_Archive_Warning())
                    return;
            }

            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Issue 146630 - Change the posting period for single posting in the same way as AP invoice posting
                if (GlobalConstants.UsePeriodSetFromDate != false)
                {
                    int currentPeriodValue = -1;    // Default value to tell whether it's correctly calculated.
                    int currentPeriodType = -1;		// Default value to tell whether it's correctly calculated.
                    bool postingBetweenMultiYear = false;

                    bool succeeded = FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text, out currentPeriodValue, out currentPeriodType, postingBetweenMultiYear);
                    if (succeeded)
                        mbToolBar1.SetPostingPeriodOnButton(currentPeriodValue, currentPeriodType);
                }
            }
            // Posting runs after the connection above has been disposed, and its result is not
            // checked.
            Save4_6pst();
        }

        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // When the active control's name is TEXT2, undo goes to Grd_Ctl; otherwise Ctrl+Z is
            // sent to whichever control has focus.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            else
                System.Windows.Forms.SendKeys.Send("^Z");
        }

        private void PayInvCmb_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Any click or selection change in a PayInvCmb combo marks the record as having
            // unsaved changes.
            Changes = -1;
        }

        private void PayInvCmb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            PayInvCmb_Click(eventSender, eventArgs);
        }

        private void PayInvCmb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The sender's position in the PayInvCmb control array picks the combo that gets focus
            // handling.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cmb_Gfc(PayInvCmb[System.Array.IndexOf(PayInvCmb, eventSender)]);

        }
    }

}
