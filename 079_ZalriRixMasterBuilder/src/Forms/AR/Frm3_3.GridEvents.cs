using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    /// <summary>
    /// Names the receipt screen gives its tabs, grids, grid buttons and tables, and the handlers
    /// that its designer hooks on the contract grid (Grid1, edited through Text2) and the service
    /// grid (Grid2, edited through Text3).
    /// </summary>
    internal partial class Frm3_3 : VbxForm
    {
        /// <summary>Tab 0 holds the contract grid, tab 1 the service (client) grid.</summary>
        private enum Tabs { Contracts = 0, Clients = 1 }

        /// <summary>Lookup source (GlobalConstants.WndSrc) of each grid.</summary>
        private enum Sources { Grd1 = 1, Grd2 = 2 }

        /// <summary>Lookup button of each grid in Btn_Gtx.</summary>
        private enum BtnGtx { Btngtx1 = 1, Btngtx2 = 2 }

        /// <summary>Shift mask that Grd_Ctl takes with a key.</summary>
        private enum Buttons { Control = 2 }

        /// <summary>Result of the grid editor's leave (Grt_Lfc) when nothing went wrong.</summary>
        private enum ErrTypes { None = 0 }

        /// <summary>
        /// Header boxes of Text1 by their data fields: 1 mscfld.dte3_3 (receipt date), 4
        /// mscfld.trn3_3 (deposit number), 5 mscfld.clnnum (client), 2 mscfld.bal3_3 (bank
        /// balance shown), 15 mscfld.lgr3_3 (bank account).
        /// </summary>
        private enum TxtCtl1 { Datein = 1, Invamt = 2, Cshnum = 4, Custnum = 5, Acnum1 = 15 }

        /// <summary>The same boxes under the names the period and notes code uses.</summary>
        private enum FRM { fldTransactionDate = 1, Cus_Code = 5 }

        /// <summary>Invoice status values (5 - Void).</summary>
        private enum PostStatus { Void = 5 }

        /// <summary>Information icon of the message box.</summary>
        private static class MsgBoxIcon
        {
            public const int mbInfo = 64;
        }

        /// <summary>Tables the screen reads.</summary>
        private static class Databases
        {
            public const string reccln = "reccln";
            public const string cmpany = "cmpany";
        }

        private bool sortedEditableGridWithLineNum;

        #region Form and menu events
        private void Frm3_3_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            // Only user, task manager and Windows shutdown closes ask about unsaved changes.
            CloseReason reason = eventArgs.CloseReason;
            if (reason == CloseReason.WindowsShutDown || reason == CloseReason.TaskManagerClosing || reason == CloseReason.UserClosing)
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case 2: // Cancel keeps the form open.
                        eventArgs.Cancel = true;
                        break;
                    case 6: // Yes saves first, and the form stays open if the save left changes.
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            eventArgs.Cancel = true;
                        }
                        break;
                }
            }
        }

        private void Frm3_3_Closed(Object eventSender, EventArgs eventArgs)
        {
            // The menu key handlers added at load are removed, and the shared lookup globals are
            // cleared so the next window does not reuse this form's filter.
            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(item);
            }
            popup.Dispose();
            FormManager.Frm_Unl_Glb(this);
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
        }

        private void Frm3_3_Resize(Object eventSender, EventArgs eventArgs)
        {
            // Resizes during setup are ignored. The grids' lookup buttons follow the resized
            // grids, and the caption is fitted to the new width.
            if (isInitializingComponent)
            {
                return;
            }
            Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[(int)BtnGtx.Btngtx1], Text2);
            Grid1.Redraw = true;
            Grid2.Redraw = false;
            GridManager.Grd_Scrl(Grid2, Btn_Gtx[(int)BtnGtx.Btngtx2], Text3);
            Grid2.Redraw = true;
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        /// <summary>
        /// The Drill Down menu item does what the screen's drill-down button (Btn_View[1]) does.
        /// </summary>
        public void Mnu_DrillDwn_Click(Object eventSender, EventArgs eventArgs)
        {
            Btn_View_Click(Btn_View[1], eventArgs);
        }

        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            // Closing asks about unsaved changes (Frm3_3_FormClosing).
            this.Close();
        }

        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(HelpContextID);
            }
        }
        #endregion

        #region Save payment information check box
        private void AllowSPSVault_Click(Object eventSender, EventArgs eventArgs)
        {
            // A change of the box is a change of the receipt (SetSPSVaultCheckbox puts Changes
            // back after it sets the box itself).
            Changes = -1;
        }

        private void AllowSPSVault_CheckStateChanged(Object eventSender, EventArgs eventArgs)
        {
            AllowSPSVault_Click(eventSender, eventArgs);
        }

        private void AllowSPSVault_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(chkAllowSPSVault);
        }

        private void AllowSPSVault_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            FormManager.Frm_Chk_Dwn(chkAllowSPSVault, (int)eventArgs.KeyCode);
        }

        private void AllowSPSVault_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion

        #region Notes and period menus
        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            // The receipt's notes box (Text1[33], lgrtrn.ntetxt) is edited in the notes window.
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
        }

        public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
        }

        #endregion

        #region Grid1 (contracts)
        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[(int)BtnGtx.Btngtx1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            LstDta = Grid1.CtlText;
        }

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            int rtnMesg = 0;
            GlobalConstants.WndSrc = (int)Sources.Grd1;
            GridManager.Grd_Dwn(ref rtnMesg, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[(int)BtnGtx.Btngtx1]);
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[(int)BtnGtx.Btngtx1]);
        }

        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[(int)BtnGtx.Btngtx1]);
        }

        private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[(int)BtnGtx.Btngtx1], Grid1, Text2, this, "4,6,8,9,10", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(Object sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[(int)BtnGtx.Btngtx1], Text2, Grid1, true);
            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
            }
        }

        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[(int)BtnGtx.Btngtx1], Text2);
        }
        #endregion

        #region Grid2 (service)
        private void Grid2_ColResize(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[(int)BtnGtx.Btngtx2], Grid2, Text3);
        }

        private void Grid2_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Srt(Grid2, false, ref sortedEditableGridWithLineNum);
            Grid2.ClearMultiSelect();
            Grid2.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid2_DblClick(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid2, Text3);
        }

        private void Grid2_Enter(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid2);
        }

        private void Grid2_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            LstDta = Grid2.CtlText;
        }

        private void Grid2_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            int rtnMesg = 0;
            GlobalConstants.WndSrc = (int)Sources.Grd2;
            GridManager.Grd_Dwn(ref rtnMesg, 0, ref Changes, Grid2, Text3, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[(int)BtnGtx.Btngtx2]);
        }

        private void Grid2_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid2, Text3, ref Changes, Btn_Gtx[(int)BtnGtx.Btngtx2]);
        }

        private void Grid2_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid2);
        }

        private void Grid2_Leave(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid2, Text3, Btn_Gtx[(int)BtnGtx.Btngtx2]);
        }

        private void Grid2_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[(int)BtnGtx.Btngtx2], Grid2, Text3, this, "4,6,8,9,10", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid2_MultiCellSelectionChanged(Object sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
        }

        private void Grid2_RowColChange(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[(int)BtnGtx.Btngtx2], Text3, Grid2, true);
            if (Grid2.Redraw)
            {
                StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
            }
        }

        private void Grid2_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid2, Btn_Gtx[(int)BtnGtx.Btngtx2], Text3);
        }
        #endregion
    }
}
