/*
 * Manages a grid of per-row cost figures for a job record, with a "cstcmp" header and "cscpln"
 * grid rows. Mnu_ClcCost_Click derives grid column 6 from column 5, and Mnu_Pct_Click derives
 * column 5 from column 6. Each records its direction in LstClc, and both recompute column 7 and
 * then call Dsp_Ttl. Mnu_Save_Click saves only when LstClc and Vfy_Grd_Ttl show the grid and the
 * total labels still agree with a fresh recalculation. The shared Changes flag (-1 while edits are
 * pending, 0 after a save) drives the save prompts on exit, print, recall and close, and keeps
 * CmpCombo disabled until a save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.Forms.Payroll;
using System.Data.SqlClient;


namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    internal partial class Frm6_8_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {

        /// <summary>
        /// Recomputes every grid row in the direction given by LstClc and compares the result with
        /// the text stored in the grid and the total labels. It returns 0 when everything matches.
        /// Otherwise it shows the recalculate message and returns -1, which makes Mnu_Save_Click
        /// abort. LstClc 1 repeats the Mnu_ClcCost_Click formulas; any other value, 0 included,
        /// repeats the Mnu_Pct_Click formulas.
        /// </summary>
        private int Vfy_Grd_Ttl(int LstClc)
        {
            int functionReturnValue = 0;
            decimal Act_Cmp = 0;
            decimal Blt_Num = 0;
            decimal Csl = 0;
            int I = 0;
            decimal NxtCst = 0;
            decimal Prcd_Cmp = 0;
            decimal Rga = 0;
            decimal Tya = 0;
            // Rows run from 1 to the last row that Fnd_Lst reports. Row 0 is not read here or in
            // the calculation handlers.
            for (I = 1; I <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); I++)
            {
                Tya = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 2));
                Rga = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 3));
                Prcd_Cmp = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 4));
                Csl = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 5));
                NxtCst = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 6));
                if (LstClc == 1)
                {
                    if (Csl > 0 && Rga > 0)
                    {
                        // Same formula as Mnu_ClcCost_Click. For example, column 5 = 25 and column
                        // 3 = 300 give 300 / 0.25 * 0.75 = 900, which column 6 must then hold
                        // exactly.
                        NxtCst = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(Rga / (Csl / 100) * (1 - Csl / 100), 2);
                    }
                    else if (Csl > 0)
                    {
                        NxtCst = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(Tya - Tya * Csl / 100, 2);
                    }
                    else
                    {
                        NxtCst = Tya;
                    }
                    // The comparison is an exact decimal equality on the parsed cell text, so a
                    // cell edited after the last calculation fails here. The first mismatch stops
                    // the row loop.
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 6)) != NxtCst)
                    {
                        functionReturnValue = -1;
                        break;
                    }
                    // Column 7 is expected to equal column 6 + column 3 - column 2. With 900, 300
                    // and 1000 that is 200.
                    Blt_Num = NxtCst + Rga - Tya;
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 7)) != Blt_Num)
                    {
                        functionReturnValue = -1;
                        break;
                    }
                }
                else
                {
                    // Mirrors Mnu_Pct_Click. Column 6 = 900 and column 3 = 300 give 100 * 300 /
                    // 1200 = 25. With column 3 at zero, column 6 = 750 and column 2 = 1000 give
                    // 100 - 75 = 25.
                    if (Math.Abs(NxtCst) > 0 && Math.Abs(Rga) > 0 && NxtCst + Rga != 0)
                    {
                        Prcd_Cmp = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(100 * Rga / (NxtCst + Rga), 2);
                    }
                    else if (Math.Abs(NxtCst) > 0 && Tya != 0)
                    {
                        Prcd_Cmp = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(100 - 100 * NxtCst / Tya, 2);
                    }
                    else
                    {
                        Prcd_Cmp = 0;
                    }
                    // Values of 0.004 or less count as zero, because Mnu_Pct_Click writes a blank
                    // cell for them and a blank parses as 0 here.
                    if (Prcd_Cmp <= 0.004m)
                    {
                        Prcd_Cmp = 0;
                    }
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 5)) != Prcd_Cmp)
                    {
                        functionReturnValue = -1;
                        break;
                    }
                    Blt_Num = NxtCst + Rga - Tya;
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 7)) != Blt_Num)
                    {
                        functionReturnValue = -1;
                        break;
                    }
                }
            }
            // The totals are checked only when every row matched. They use the column sums from
            // Grd_Ttl.
            if (functionReturnValue == 0)
            {
                Tya = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 2);
                Rga = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 3);
                NxtCst = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 6);
                Blt_Num = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ttl(Grid1, 7);
                // Each percentage is computed only when its divisor is positive, which avoids a
                // division by zero on an empty or all-zero grid. For example, sums of 1000 in
                // column 2, 300 in column 3 and 900 in column 6 give 30 and 25.
                if (Tya > 0)
                {
                    Prcd_Cmp = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(100 * Rga / Tya, 2);
                }
                if (Rga + NxtCst > 0)
                {
                    Act_Cmp = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(100 * Rga / (Rga + NxtCst), 2);
                }
                // Every label is checked even after an earlier mismatch, so the result is -1 if
                // any one of the six disagrees.
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_Budget.Text) != Tya)
                {
                    functionReturnValue = -1;
                }
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_CostDte.Text) != Rga)
                {
                    functionReturnValue = -1;
                }
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_PrcntCmp.Text) != Prcd_Cmp)
                {
                    functionReturnValue = -1;
                }
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_ActCmp.Text) != Act_Cmp)
                {
                    functionReturnValue = -1;
                }
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_CstCmp.Text) != NxtCst)
                {
                    functionReturnValue = -1;
                }
                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(lbl_OvrUnd.Text) != Blt_Num)
                {
                    functionReturnValue = -1;
                }
            }
            if (functionReturnValue == -1)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to recalculate the grid before continuing!");
                functionReturnValue = -1;
            }
            return functionReturnValue;

        }


        /// <summary>
        /// Handles the window closing. It prompts about unsaved changes only for user, task manager
        /// and Windows shutdown closes; any other close reason skips the prompt.
        /// </summary>
        private void Frm6_8_1_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {

            System.Windows.Forms.CloseReason Cancel = eventArgs.CloseReason;

            if (Cancel == System.Windows.Forms.CloseReason.WindowsShutDown || Cancel == System.Windows.Forms.CloseReason.UserClosing || Cancel == System.Windows.Forms.CloseReason.TaskManagerClosing)
            {
                // Frm_Ext_Msg's result 2 cancels the close. Result 6 saves first and still cancels
                // if the save left Changes non-zero. Any other result lets the form close.
                switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
                {
                    case 2:
                        eventArgs.Cancel = true;
                        return;
                    case 6:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            eventArgs.Cancel = true;
                            return;
                        }
                        break;
                }
            }

        }


        /// <summary>
        /// Keeps the toolbar, the grid editor position, the summary field layout and the window
        /// title in step with the new size.
        /// </summary>
        private void Frm6_8_1_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {

            mbToolBar1.ResizeJobDataControl();

            // Redraw stays off while Grd_Scrl moves Text2 and the grid button. An exception from
            // that call is only logged, so the layout code below still runs and Redraw is always
            // switched back on.
            Grid1.Redraw = false;
            try
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
            }
            Grid1.Redraw = true;
            CompressTheForm();
            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

        }

        /// <summary>
        /// Shrinks or widens the summary fields by a shared amount taken from how far the form
        /// width differs from its design width, then lays the fields out left to right. For
        /// example, a design width of 1200 and a width of 1020 give 180 / 9 = 20, so each field
        /// becomes textBoxDesignWidth - 20. A form wider than its design gives a negative amount,
        /// and the fields grow. Integer division drops any remainder.
        /// </summary>
        private void CompressTheForm()
        {
            //trying to create some space so that the fields dont get printed in between each other

            int Difference_In_Widths = formDesignWidth - Width;

            // The divisor is fixed at 9 even though eleven controls below take the adjusted width.
            int int_NoOfFieldsAdjusted = 9;

            var textboxAdjustment = Difference_In_Widths / int_NoOfFieldsAdjusted;

            Text1[28].Width = textBoxDesignWidth - textboxAdjustment;
            Text1[30].Width = textBoxDesignWidth - textboxAdjustment;
            lbl_Budget.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_CostDte.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_PrcntCmp.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_ActCmp.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_CstCmp.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_OvrUnd.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_CommittedContracts.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_PurchaseOrders.Width = textBoxDesignWidth - textboxAdjustment;
            lbl_AccruedLabor.Width = textBoxDesignWidth - textboxAdjustment;

            //the Dashes label widths should be exactly what the corresponding Text Field corresponding to the Dashes Label.
            Label1[0].Width = lbl_Budget.Width + (int)(3 * GlobalConstants.dpiFactor);
            // Each dashes label is its field's width plus 3 DPI-scaled pixels. It must be set
            // after the field width above it has been assigned.
            Label1[1].Width = lbl_CostDte.Width + (int)(3 * GlobalConstants.dpiFactor);
            Label1[2].Width = lbl_PrcntCmp.Width + (int)(3 * GlobalConstants.dpiFactor);
            Label1[3].Width = lbl_ActCmp.Width + (int)(3 * GlobalConstants.dpiFactor);
            Label1[4].Width = lbl_CstCmp.Width + (int)(3 * GlobalConstants.dpiFactor);
            Label1[6].Width = lbl_OvrUnd.Width + (int)(3 * GlobalConstants.dpiFactor);
            Label1[8].Width = lbl_CommittedContracts.Width + (int)(3 * GlobalConstants.dpiFactor);
            Label1[10].Width = lbl_PurchaseOrders.Width + (int)(3 * GlobalConstants.dpiFactor);
            Label1[11].Width = lbl_AccruedLabor.Width + (int)(3 * GlobalConstants.dpiFactor);

            // Each field starts 4 scaled pixels after the previous one's Right edge. The order
            // matters, because each Left reads the Right that the line before it produced.
            lbl_CostDte.Left = lbl_Budget.Right + (int)(4 * GlobalConstants.dpiFactor);
            lbl_PrcntCmp.Left = lbl_CostDte.Right + (int)(4 * GlobalConstants.dpiFactor);
            lbl_ActCmp.Left = lbl_PrcntCmp.Right + (int)(4 * GlobalConstants.dpiFactor);
            lbl_CstCmp.Left = lbl_ActCmp.Right + (int)(4 * GlobalConstants.dpiFactor);
            lbl_OvrUnd.Left = lbl_CstCmp.Right + (int)(4 * GlobalConstants.dpiFactor);
            lbl_CommittedContracts.Left = lbl_OvrUnd.Right + (int)(4 * GlobalConstants.dpiFactor);
            lbl_PurchaseOrders.Left = lbl_CommittedContracts.Right + (int)(4 * GlobalConstants.dpiFactor);
            lbl_AccruedLabor.Left = lbl_PurchaseOrders.Right + (int)(4 * GlobalConstants.dpiFactor);

            //cost date
            Text1[28].Left = lbl_CostDte.Left;
            //act date
            Text1[30].Left = lbl_ActCmp.Left;
            // Label1[7] and Label1[9] are right-aligned so that they end 4 scaled pixels before
            // Text1[28] and Text1[30]. That makes them depend on the Left values just set.
            Label1[7].Left = Text1[28].Left - (int)(4 * GlobalConstants.dpiFactor) - Label1[7].Width;
            Label1[9].Left = Text1[30].Left - (int)(4 * GlobalConstants.dpiFactor) - Label1[9].Width;
            //now move the dashes accordingly
            Label1[0].Left = lbl_Budget.Left;
            Label1[1].Left = lbl_CostDte.Left;
            Label1[2].Left = lbl_PrcntCmp.Left;
            Label1[3].Left = lbl_ActCmp.Left;
            Label1[4].Left = lbl_CstCmp.Left;
            Label1[6].Left = lbl_OvrUnd.Left;
            Label1[8].Left = lbl_CommittedContracts.Left;
            Label1[10].Left = lbl_PurchaseOrders.Left;
            Label1[11].Left = lbl_AccruedLabor.Left;
        }

        /// <summary>
        /// Tears down after the form closes. It detaches the menu handlers for each top-level menu
        /// item, disposes the grid popup and unregisters the form through Frm_Unl_Glb.
        /// </summary>
        private void Frm6_8_1_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {

            foreach (var removeMenuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers((ToolStripMenuItem)removeMenuItem);
            }

            popup.Dispose();
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Unl_Glb(this);

        }

        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {

            bool FlxSrt = false;
            // FlxSrt is passed by reference only to satisfy Grd_Srt's signature; its value is not
            // used afterwards. The multi-selection is cleared so that selected cells no longer
            // refer to rows that moved.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Srt(Grid1, false, ref FlxSrt);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }


        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {

            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dbc(Grid1, Text2);

        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {

            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);

        }

        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {

            // Passes Mnu_PopUp, TextPop and popup by reference so that GridManager can create or
            // replace the context popup. That popup is the one disposed in Frm6_8_1_Closed.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);

        }

        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            // Shows the sum of the selected grid cells in the second status bar item.
            // Grid1_RowColChange does the same.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {

            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);

        }

        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {

            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(Grid1);

        }

        /// <summary>
        /// F12 on a cell with change history shows that history, and any other key goes to the
        /// shared grid key handling. Any edit recorded in Changes locks CmpCombo.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {

            var curFld = 0;

            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // History entries are matched on the cost code cell's text up to its first '-',
                // trimmed, together with the data field of the current column. A cell reading
                // "100-Main" is looked up as "100".
                var columnNumberOfField = ZalriRix.MasterBuilder.UIManagement.GridManager.GetColumnNumberOfField(Grid1, "cscpln.cstcde");
                string columnDataField = ZalriRix.MasterBuilder.UIManagement.GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                var gridHist = gridHistories.FindAll(x => (x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, columnNumberOfField).Split('-')[0].Trim() &&
                            x.DataField == columnDataField));
                if (gridHist.Count > 0)
                {
                    ZalriRix.MasterBuilder.UIManagement.RecordHistory.ShowFieldHistory(gridHist, gridHist[0].DataField, "Cost Code", Grid1.get_TextMatrix(Grid1.Row, 
                                columnNumberOfField), ", Phase " + CmpCombo.Text, this);
                }

                // F12 is marked handled even when no history entry matched, so Grd_Dwn never sees
                // it.
                eventArgs.Handled = true;
                return;
            }


            // Grd_Dwn may set Changes through the reference. CmpCombo is then disabled so the
            // phase cannot be switched while edits are pending; only a successful save enables it
            // again.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref curFld, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

            if (IsShowingSecurity)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Grid1);
            }

            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }

        }

        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {

            var keyAscii = (int)eventArgs.KeyChar;
            // The key code is copied into an int because Grd_Prs takes it by reference. Any change
            // Grd_Prs makes to it is not written back to eventArgs.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref keyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);

            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }

        }

        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {

            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(Grid1);

        }

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {

            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);

        }

        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {

            // Grd_Chg repositions the in-cell editor Text2 and the grid button for the new current
            // cell before the selection sum is refreshed.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }

        }

        /// <summary>
        /// Computes column 6 of each row from columns 2, 3 and 5, and column 7 as column 6 + column
        /// 3 - column 2. Results are rounded to 2 places, and zero results are written as empty
        /// cells.
        /// </summary>
        public void Mnu_ClcCost_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            decimal Blt_Num = 0;
            decimal Csl = 0;
            decimal Cst_Dte = 0;
            decimal Ext = 0;
            decimal NxtCst = 0;
            decimal Tya = 0;
            int I = 0;

            for (I = 1; I <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); I++)
            {
                Tya = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 2));
                Cst_Dte = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 3));
                Ext = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 4));
                Csl = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 5));
                // With column 5 = 25 and column 3 = 300, column 6 becomes 900. With column 3
                // empty, column 5 = 25 and column 2 = 1000 give 750. With column 5 empty, column 6
                // copies column 2.
                if (Csl > 0 && Cst_Dte > 0)
                {
                    NxtCst = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(Cst_Dte / (Csl / 100) * (1 - Csl / 100), 2);
                }
                else if (Csl > 0)
                {
                    NxtCst = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(Tya - Tya * Csl / 100, 2);
                }
                else
                {
                    NxtCst = Tya;
                }
                if (Math.Abs(NxtCst) > 0)
                {
                    Grid1.set_TextMatrix(I, 6, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(NxtCst));
                }
                else
                {
                    Grid1.set_TextMatrix(I, 6, "");
                }
                Blt_Num = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(NxtCst + Cst_Dte - Tya, 2);
                if (Math.Abs(Blt_Num) > 0)
                {
                    Grid1.set_TextMatrix(I, 7, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Blt_Num));
                }
                else
                {
                    Grid1.set_TextMatrix(I, 7, "");
                }
                // LstClc is set inside the loop, so an empty grid leaves the previous direction in
                // place. A value of 1 makes Vfy_Grd_Ttl check the grid with these same formulas.
                LstClc = 1;
            }

            // Dsp_Ttl refreshes the total labels from the new column values so that Vfy_Grd_Ttl's
            // total checks can pass.
            Dsp_Ttl();

        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            using (var help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            { help.ShowHelp(HelpContextID); }

        }

        /// <summary>
        /// Deletes the current job's record inside one transaction after the rights check and the
        /// delete confirmation. It commits and clears the form only when Dbs_Del_Rcd reports
        /// success; otherwise the transaction is disposed without a commit.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            int ExlFle = 0;
            string Dlt_Rcd = string.Empty;
            string Nbr = string.Empty;
            string Sve_Ky = string.Empty;

            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }
            Sve_Ky = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Cpy_Txt(this);
            // The job number comes from the numeric value of Text1[0], so non-numeric text becomes
            // "0".
            Nbr = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
            if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Cnf_Del())
            {
                using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction trans = conn.BeginTransaction())
                        {
                            Dlt_Rcd = "Select recnum from cscpln Where recnum = " + Nbr;
                            // The cscpln grid rows selected by recnum are deleted first, on the
                            // same transaction as the header delete in ThsFle.
                            ZalriRix.DataAccess.MiddleMan.DeleteRecords(trans, Dlt_Rcd);
                            if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(trans, ThsFle, Nbr, "recnum", ExlFle))
                            {
                                trans.Commit();
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }

                    }
                    catch (SQLException exception)
                    {
                        Log.Exception(exception);
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(exception.Message);
                    }
                }
            }

        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Same prompt contract as Frm6_8_1_FormClosing: 2 aborts, and 6 saves and aborts if
            // Changes is still set. The Close call then raises FormClosing, which consults
            // Frm_Ext_Msg again with the updated Changes.
            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            Close();
        }

        /// <summary>
        /// Resets the form by focusing the toolbar's New button and running its click handler.
        /// Mnu_Delete_Click relies on this after a delete.
        /// </summary>
        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);

        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // The notes text is captured before editing so that DisplayImportantNote receives the
            // text as it was before this edit.
            var previousNotes = Text1[33].Text;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(previousNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }

        }

        /// <summary>
        /// Reverse of Mnu_ClcCost_Click: derives column 5 from columns 2, 3 and 6, and recomputes
        /// column 7. Unlike Mnu_ClcCost_Click, the column 5 value is formatted without rounding it
        /// first.
        /// </summary>
        public void Mnu_Pct_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            decimal Blt_Num = 0;
            decimal Csl = 0;
            decimal Cst_Dte = 0;
            decimal Ext = 0;
            decimal NxtCst = 0;
            decimal Tya = 0;
            int I = 0;

            for (I = 1; I <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); I++)
            {
                Tya = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 2));
                Cst_Dte = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 3));
                Ext = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 4));
                Csl = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 5));
                NxtCst = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 6));
                // The second branch is used when column 3 is zero or the two columns sum to zero.
                // It needs a non-zero column 2 so that the division is defined.
                if (Math.Abs(NxtCst) > 0 && Math.Abs(Cst_Dte) > 0 && NxtCst + Cst_Dte != 0)
                {
                    Ext = 100 * Cst_Dte / (NxtCst + Cst_Dte);
                }
                else if (Math.Abs(NxtCst) > 0 && Tya != 0)
                {
                    Ext = 100 - 100 * NxtCst / Tya;
                }
                else
                {
                    Ext = 0;
                }
                // Column 5 is written only above 0.004, so zero and negative percentages become
                // blank cells.
                if (Ext > 0.004m)
                {
                    Grid1.set_TextMatrix(I, 5, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Ext));
                }
                else
                {
                    Grid1.set_TextMatrix(I, 5, "");
                }
                Blt_Num = NxtCst + Cst_Dte - Tya;
                if (Math.Abs(Blt_Num) > 0)
                {
                    Grid1.set_TextMatrix(I, 7, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Blt_Num));
                }
                else
                {
                    Grid1.set_TextMatrix(I, 7, "");
                }
                // A value of 2 makes Vfy_Grd_Ttl use the percentage formulas when checking the
                // grid.
                LstClc = 2;
            }

            Dsp_Ttl();

        }

        /// <summary>
        /// Dispatches a grid context menu item by its index in Mnu_Pop. Index 0 opens Grd_Wnd, and
        /// every other index goes to Grd_Btn.
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {


            Grid1.Refresh();

            switch (Array.IndexOf(Mnu_Pop, eventSender))
            {
                case 0:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                // After these indexes' Grd_Btn actions the totals are refreshed with Dsp_Ttl;
                // after other indexes they are not.
                case 4:
                case 6:
                case 9:
                case 10:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    Dsp_Ttl();
                    break;
                default:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    break;
            }

            if (Changes != 0)
            {
                CmpCombo.Enabled = false;
            }

            // Grd_Pop_Fcs moves focus back between TextPop, Text2 and the grid once the menu
            // action finishes.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);

        }

        /// <summary>
        /// Offers to save pending changes, then opens the report printing form for this job. It
        /// stops if the user aborts or the save leaves Changes set.
        /// </summary>
        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            // PrtRecNum passes the record filter as "cscpln.recnum," followed by the job number
            // text. RptMn1 to RptMn3 select the report.
            GlobalConstants.PrtRecNum = "cscpln.recnum," + Text1[0].Text;
            GlobalConstants.RptMn1 = 6;
            GlobalConstants.RptMn2 = 8;
            GlobalConstants.RptMn3 = 1;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));

        }

        /// <summary>
        /// Offers to save pending changes, then loads the record chosen by Frm_Lst_Rcd on a new
        /// connection. Frm_Nxt_Tab runs after the connection is disposed.
        /// </summary>
        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(conn, ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);

        }

        /// <summary>
        /// Saves only while Changes is -1. On success it resets Changes to 0 and enables CmpCombo
        /// and the change order controls again. Every early return leaves Changes at -1, and
        /// Mnu_SavePrint_Click, Mnu_Exit_Click and the closing handler read that as a failed save.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            string Nw_Phs = string.Empty;
            string Sve_Phs = string.Empty;
            string On_Rcd = string.Empty;
            string Tmp_Cpln = string.Empty;

            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }

            if (Changes == -1)
            {
                On_Rcd = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
                // Str_Num_Val returns 0 for an empty or non-numeric job number, which is rejected
                // here before anything is written.
                if (On_Rcd == "0")
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save the record. The Job number is not valid.");
                    return;
                }
                // Totals are refreshed before the grid is read and verified, so the label checks
                // in Vfy_Grd_Ttl compare against current sums.
                Dsp_Ttl();
                Tmp_Cpln = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
                {
                    return;
                }
                // GrdCmp holds an earlier snapshot of the grid text. When no calculation has run
                // (LstClc 0) and the grid differs from that snapshot, the save is refused.
                if (LstClc == 0 && Tmp_Cpln != GrdCmp)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Changes have been made to the grid. You need to recalculate before saving!");
                    return;
                }
                if (Vfy_Grd_Ttl(LstClc) != 0)
                {
                    return;
                }
                // The date and user are stamped into Text1[28] and Text1[30] before Dbs_Sav_Frm
                // runs, so they are saved with the header. They are also left in place if the save
                // later fails.
                Text1[28].Text = ZalriRix.DateUtilities.MBDate.CurDte();
                Text1[30].Text = GlobalConstants.CurUsr;
                Text1[0].Enabled = false;
                using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction trans = conn.BeginTransaction())
                        {
                            string idref = string.Empty;
                            // Dbs_Sav_Frm writes the form fields to "cstcmp" and returns idref.
                            // SaveGrid then stores that idref with each cscpln row on the same
                            // transaction, and nothing is committed unless both calls complete.
                            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(trans, ref LstRcd, "cstcmp", this, Sve_Phs, out idref);
                            Nw_Phs = ZalriRix.StringUtilities.MBString.Str_Num_Val(CmpCombo.Text).ToString();
                            // A non-empty ChangePhs replaces the phase taken from CmpCombo. It is
                            // cleared after a successful save.
                            if (ChangePhs != "")
                            {
                                Nw_Phs = ChangePhs;
                            }
                            var kvp = new System.Collections.Generic.Dictionary<string, string>();
                            kvp.Add("_idref", idref);
                            kvp.Add("recnum", On_Rcd.ToString());
                            kvp.Add("phsnum", Nw_Phs.ToString());
                            ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(trans, "cscpln", Grid1, kvp);
                            trans.Commit();
                        }
                    }
                    catch (SQLException exception)
                    {
                        Log.Exception(exception);
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(exception.Message);
                        return;
                    }
                }

                Changes = 0;
                CmpCombo.Enabled = true;
                ChangePhs = "";
                Mnu_CreateChangeOrder.Enabled = true;
                btn_CreateChangeOrder.Enabled = true;
            }

        }

        /// <summary>
        /// When the in-grid editor Text2 has focus, undo goes through Grd_Ctl; any other control
        /// receives a Ctrl+Z keystroke.
        /// </summary>
        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // ActiveControl is dereferenced without a null check.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                System.Windows.Forms.SendKeys.Send("^Z");
            }
        }

        /// <summary>
        /// With pending changes it saves through the menu item, and it prints only if Changes was
        /// cleared, which means the save succeeded. Without pending changes it runs the normal
        /// print command, whose save prompt it does not repeat here.
        /// </summary>
        private void Mnu_SavePrint_Click(Object sender, EventArgs e)
        {
            if (Changes == -1)
            {
                Mnu_Save.PerformClick();
                // The save returns early on refusal or failure without clearing Changes, so -1
                // here means nothing was saved and no report is opened.
                if (Changes == -1) return;

                GlobalConstants.PrtRecNum = "cscpln.recnum," + Text1[0].Text;
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 8;
                GlobalConstants.RptMn3 = 1;
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance,
                    Convert.ToInt32(Modal));
            }
            else
            {
                Mnu_Print.PerformClick();
            }
        }
    }
}
