using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	// 6-9 Proposals: the proposal line grid's events and pop-up menu, the count, notes, undo and help menus, the hotlist box and the docked custom fields, as on the sibling job grids (6-2, 6-10).
	internal partial class Frm6_9 : VbxForm
	{
		private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
		{
			bool Cancel = false;
			GridManager.Grd_Srt(Grid1, false, ref Cancel);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Dbc(Grid1, Text2);
		}

		private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
		{
			EntDta = Grid1.CtlText;
		}

		private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells();
		}

		private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				// The row key follows the view, as SetFieldHistoryIndicators reads it: cost code in
				// the phase view, item number otherwise.
				string keyField = Option1[0].Checked ? "cstcde" : "itmnum";
				int rowKeyColumn = GridManager.GetColumnNumberOfField(Grid1, "prplin." + keyField);
				string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				List<FieldChange> fields = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn).Split('-')[0].Trim() && x.DataField == columnDataField);
				if (fields.Count > 0)
				{
					RecordHistory.ShowFieldHistory(fields, fields[0].DataField, Option1[0].Checked ? "Cost Code" : "Item", Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn), string.Empty, this);
				}
				eventArgs.Handled = true;
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int Lst = 0;
				GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
				// F8 opens the pick list only when a single cell is selected.
				if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
				{
					Pick_List(connection);
				}
				else
				{
					GridManager.Grd_Dwn(ref Lst, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
					if (IsShowingSecurity)
					{
						FormManager.UpdateSecurityIndicator(Grid1);
					}
				}

				if (IsRecordChanged() != 0)
				{
					BdgtCombo.Enabled = false;
				}

				// Deleting or cutting cell contents changes values without leaving the cell, so the
				// totals are recalculated right away.
				if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
				{
					Dsp_Ttl(connection);
				}
			}
		}

		private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}

		/// <summary>
		/// Totals are recalculated when the cell left holds a different value than on entry.
		/// </summary>
		private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
			if (Grid1.CtlText != EntDta)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Ttl(connection);
				}
			}
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells();
			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}
		}
			public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int count = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
				MBMessageBox.mbMsgBox(count + " records found.");
			}
		}

		public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
		{
			// The notes text is kept before editing so DisplayImportantNote can compare it with
			// the edited text.
			string notesCurrent = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if (IsRecordChanged() != 0)
			{
				BdgtCombo.Enabled = false;
			}

			if (GlobalConstants.HideImportantNotesPopUpOnSave == false)
				DisplayImportantNote(notesCurrent);
			else
				ImportantNotes.Visible = false;
		}

		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
		{
			// In the grid's edit box, undo restores the cell through the grid manager. Anywhere
			// else, Ctrl+Z is sent to the focused control.
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				return;
			}
			SendKeys.Send("^Z");
		}

		public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
		{
		}

		public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			using (var Help = new HelpManager(HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
			{
				Help.ShowHelp(HelpContextID);
			}
		}
			/// <summary>
		/// Ticking the project hotlist box is an edit of the proposal, as ticking Check1 is.
		/// </summary>
		private void Hotlist_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
			BdgtCombo.Enabled = false;
		}

		private void Hotlist_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			Hotlist_Click(eventSender, eventArgs);
		}

		private void Frm6_9_LocationChanged(Object eventSender, EventArgs eventArgs)
		{
			// Location changes that fire before the form has loaded are ignored; afterwards the
			// docked custom fields window follows the form's right edge.
			if (!HasLoaded)
			{
				return;
			}
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			{
				customFields.Left = Left + Width;
				customFields.Top = Top;
			}
		}
			public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Grid1.Refresh();
				switch (Array.IndexOf(Mnu_Pop, eventSender))
				{
					case 0: //Window
						GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
						break;
					case 1: //Append
						SendKeys.Send("{F6}");
						break;
					case 2: //Pick List
						Pick_List(connection);
						break;
					case 4: //Edit
					case 6: //Validate
					case 9: //Allow Input
					case 10: //Move Alternates
						// These actions change grid lines, so totals are recalculated right after.
						GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
						EntDta = Grid1.CtlText;
						Dsp_Ttl(connection);
						break;
					default:
						GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
						EntDta = Grid1.CtlText;
						break;
				}

				if (IsRecordChanged() != 0)
				{
					// The phase cannot be switched while there are unsaved edits.
					BdgtCombo.Enabled = false;
				}
				GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
			}
		}
	}
}
