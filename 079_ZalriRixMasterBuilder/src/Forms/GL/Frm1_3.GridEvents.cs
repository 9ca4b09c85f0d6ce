/*
 * Handles the grid, menu and help events of a ledger form. A double-click or key press may first
 * unlock a posted record through LedgerProcessor and MessagedAndUnlockedForEdit. Editing, focus,
 * scrolling and popups are then handed to GridManager. EntDta holds a cell's text from entry to
 * exit so that a changed value, Delete or Ctrl+X calls Dsp_Ttl. F12 opens the change history for
 * the current cell, and status bar item 1 shows the sum of the selected cells.
 */
using ZalriRix.BusinessObjects;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common.UserAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.SpsWrapper.DataAccess;
using ZalriRix.DataAccess;
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.MasterBuilder.Common;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_3
		: VbxForm
	{
        private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
        {
            // Unlocking is tried only when editing posted transactions is enabled, no transaction
            // is pending a void, and Text1[0] is not empty.
            if (GlobalConstants.EditingPostedTransactionsEnabled)
            {
                if (_transactionToVoid == null && Text1[0].Text.Length > 0)
                {
                    // A double-click passes true with zero key code and shift, because there is no
                    // keystroke to check.
                    if (LedgerProcessor.IsEditingVoidableRecord(eventSender, true, 0, 0, Text2.DataField, _userCanEditPostedRecord))
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // The unlock result is not checked here, and Grd_Dbc below runs
                            // whether or not the record was unlocked.
                            MessagedAndUnlockedForEdit(connection);
                            FormManager.Frm_Set_Fcs(Grid1);
                        }
                    }
                }
            }
            GridManager.Grd_Dbc(Grid1, Text2);
        }
		private void Grid1_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			EntDta = Grid1.CtlText;
		}
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Modifier flags sit above the low 16 bits of KeyData, so dividing by 65536 gives
			// Shift 1, Control 2 and Alt 4; for example, Shift+Control gives 3.
			int Shift = (int)eventArgs.KeyData / 65536;

            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // The last grid column holds the row's record ID, which is used to find the
                // history entries.
                var rowIdColumn = Grid1.Cols - 1;

                var columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);

                // An entry must match both the current row's ID and the current column's data
                // field.
                var recordHistory = gridHistories.FindAll(x => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, rowIdColumn) && x.DataField == columnDataField);

                if (recordHistory.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(recordHistory,
                                                   recordHistory[0].DataField,
                                                   "Row",
                                                   Grid1.Row.ToString(),
                                                   this);
                }

                // The F12 press is marked handled and the method returns, so it never reaches the
                // unlock or GridManager key handling.
                eventArgs.Handled = true;
                return;
            }

            if (GlobalConstants.EditingPostedTransactionsEnabled)
            {
                if (_transactionToVoid == null)
                {
                    if (Text1[0].Text.Length > 0)
                    {
                        // An unlock is attempted only when the selection covers a single column.
                        if (Grid1.Col == Grid1.ColSel)
                        {
                            if (LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCode, Shift, Text2.DataField, _userCanEditPostedRecord))
                            {
                                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    // Focus moves and Grd_Dbc runs only when the record was
                                    // actually unlocked.
                                    if (MessagedAndUnlockedForEdit(connection))
                                    {
                                        FormManager.Frm_Set_Fcs(Grid1);
                                        GridManager.Grd_Dbc(Grid1, Text2);
                                    }
                                }
                            }
                        }
                    }
                }
            }

			int CurTmp = 0;

			// Grd_Dwn_Spc runs first and may rewrite EntDta by reference before Grd_Dwn processes
			// the same key.
			GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
			GridManager.Grd_Dwn(ref CurTmp, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }

            // Because == binds tighter than & and & binds tighter than ||, this reads as Delete,
            // or Control combined with X.
            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Delete || eventArgs.Modifiers == System.Windows.Forms.Keys.Control & eventArgs.KeyCode == System.Windows.Forms.Keys.X)
			{
				Dsp_Ttl();
			}
		}
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Typed characters are ignored while the unlock message is in progress, so they cannot
			// edit the cell.
			if (!_isMessagingToUnlock)
			{
				GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
			}
		}
		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
			// Dsp_Ttl runs only when the text differs from the value saved when the cell was
			// entered; EntDta is then reset for the next comparison.
			if (EntDta != Convert.ToString(Grid1.CtlText))
			{
				Dsp_Ttl();
			}
			EntDta = Grid1.CtlText;
		}
		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}
		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}
        // Raised when the user has changed the cell selection on a Multi-select grid.
        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled, false, _userCanEditPostedRecord);
			// The status bar sum and the default value are updated only while the grid is
			// redrawing.
			if (Grid1.Redraw)
			{
				StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

                // When the top-left data cell (row 1, column 1) is empty and Text1[7] has text,
                // Grd_Dft is called with 2 and that text.
                if (Grid1.Col == 1 && Grid1.Row == 1)
				{
					if (Grid1.get_TextMatrix(Grid1.Row, 1).Length == 0)
					{
						if (Text1[7].Text.Length > 0)
						{
							GridManager.Grd_Dft(2, Text2, Grid1, Text1[7].Text);
						}
					}
				}
			}
		}
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}
		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The using block disposes the HelpManager once the help for HelpContextID has been
			// shown.
			using (HelpManager Help = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				Help.ShowHelp(HelpContextID);
			}
		}
		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}
		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The connection is opened only for the count and is disposed after the message box
			// closes.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int tcount = 0;
                // The record count for ThsFle is shown to the user as a number followed by
                // "records found."
                tcount = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                MBMessageBox.mbMsgBox(Convert.ToString(tcount) + " records found.");
            }
        }
	}
}
