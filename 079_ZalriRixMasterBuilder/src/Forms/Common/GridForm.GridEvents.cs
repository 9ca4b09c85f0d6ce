/*
 * Event handlers for a grid-based table editor cover cell entry and leave, key and mouse input,
 * sorting, and the popup, file and clipboard menu commands. Most work is delegated to GridManager,
 * with Text2 serving as the floating cell editor. The handlers share form state. Changes is set to
 * -1 once data is altered. EntDta holds a cell's text from entry so that leaving it can tell
 * whether it was edited. GlobalConstants.DlgSav gates the delete, cut and paste checks.
 * rowCountBeforeGroup and GrpQry let a sort keep grouped rows at the bottom. Table-specific
 * recalculations and defaults are chosen by comparing TblNme to fixed table names.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class GridForm : VbxForm
	{
		/// <summary>
		/// A NoSort value of -1 disables header sorting entirely.
		/// </summary>
		private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
		{
			if (NoSort != -1)
			{
				GridManager.GridColumnValues gridColumnValues = new GridManager.GridColumnValues();
				// On a grouped grid, the rows past rowCountBeforeGroup are stripped before sorting
				// so that only data rows are reordered. When there is no group query, the first of
				// those rows is saved first. For example, with rowCountBeforeGroup = 10, row 11 is
				// captured, then whatever row Fnd_Lst reports is removed until it reports row 10
				// or lower.
				if (allowGridSortOnGroupedGrid && rowCountBeforeGroup > 1)
				{
					if (GrpQry.Length == 0)
					{
						gridColumnValues = GridManager.Grd_Get(Grid1, rowCountBeforeGroup + 1, rowCountBeforeGroup + 1);
					}
					int lastRow = GridManager.Fnd_Lst(Grid1);
					while (lastRow > rowCountBeforeGroup)
					{
						Grid1.RemoveItem(lastRow);
						lastRow = GridManager.Fnd_Lst(Grid1);
					}
				}
				GridManager.Grd_Srt(Grid1, false, ref sortedEditableGridWithLineNum);
				Grid1.ClearMultiSelect();
				Grid1.RepaintCurrentRowAndColumnHeaderCells();
				// This rebuilds what was stripped above. Grd_Grp regroups from GrpQry, or else the
				// saved row is put back at rowCountBeforeGroup + 1, an empty row is appended, and
				// Grd_Ren is called.
				if (allowGridSortOnGroupedGrid && rowCountBeforeGroup > 1)
				{
					if (GrpQry.Length > 0)
					{
						GridManager.Grd_Grp(Grid1, GrpQry);
					}
					else
					{
						GridManager.Grd_Put(Grid1, rowCountBeforeGroup + 1, gridColumnValues, false);
						Grid1.AddItem(string.Empty, Grid1.Rows);
						GridManager.Grd_Ren(Grid1, rowCountBeforeGroup);
					}
				}
			}
		}

		private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
		{
			string originalColor = string.Empty;
			if (!Grid1.NoEditFlag)
			{
				// For these three tables, column 3 stores a colour as text that is parsed with '|'
				// as the separator, so it is edited with a colour picker instead of the text
				// editor.
				if ((TblNme.ToLower() == "srvgeo" || TblNme.ToLower() == "tsktyp" || TblNme.ToLower() == "srvtyp") && Grid1.Col == 3)
				{
					GlobalConstants.GeoClr = Grid1.get_TextMatrix(Grid1.Row, Grid1.Col);
					originalColor = GlobalConstants.GeoClr;
					Color selectedColor = POConvert.ToColorFromARGB(originalColor, '|');
					using (ColorPickerDialog colorPickerDialog = new ColorPickerDialog())
					{
						colorPickerDialog.SelectedColor = selectedColor;
						if (colorPickerDialog.ShowDialog() == DialogResult.OK)
						{
							if (originalColor != GlobalConstants.GeoClr)
							{
								// Changes = -1 flags unsaved data for the exit prompt.
								Changes = -1;
							}
							Grid1.SetColor(Grid1.Row, Grid1.Col, colorPickerDialog.SelectedColor);
							Text2.Text = GlobalConstants.GeoClr;
						}
					}
				}
				else
				{
					GridManager.Grd_Dbc(Grid1, Text2);
				}
			}
			else if (Btn_DrillDwn.Visible)
			{
				Btn_DrillDwn_Click(Btn_DrillDwn, eventArgs);
			}
		}

		private void Grid1_EnterCell(object eventSender, EventArgs eventArgs)
		{
			// EntDta is the cell's text on entry; Grid1_LeaveCell compares it with the current
			// text to decide whether a recalculation is needed.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Enter(object eventSender, EventArgs eventArgs)
		{
			// mblnHoldGray is set by Grid1_Leave on a report drill-down. Re-entering restores the
			// cell's colours and clears the flag instead of calling Grd_Gfc.
			if (mblnHoldGray)
			{
				Grid1.CellBackColor = BackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				mblnHoldGray = false;
			}
			else
			{
				GridManager.Grd_Gfc(Grid1);
			}
		}

		private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
		{
			int keyResult = 0;
			if (Grid1.NoEditFlag)
			{
				return;
			}
			// The last column holds each row's record ID. F12 lists the history entries matching
			// that ID and the current column's field. The key is consumed even when no entries
			// match.
			if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
			{
				int colIdNum = Grid1.Cols - 1;
				string columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
				List<FieldChange> list = gridHistories.FindAll((FieldChange x) => x.RecordID == Grid1.get_TextMatrix(Grid1.Row, colIdNum) && x.DataField == columnDataField);
				if (list.Count > 0)
				{
					RecordHistory.ShowFieldHistory(list, list[0].DataField, "Row", Grid1.Row.ToString(), this);
				}
				eventArgs.Handled = true;
				return;
			}
			if (GlobalConstants.DlgSav == 0)
			{
				// Modifier value 2 is Ctrl in the VB6 convention, so this catches Delete, Ctrl+X
				// and Ctrl+V.
				int modifier = EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers);
				if (eventArgs.KeyCode == Keys.Delete || (eventArgs.KeyCode == Keys.X && modifier == 2) || (eventArgs.KeyCode == Keys.V && modifier == 2))
				{
					if (!GridManager.Grd_Edt(Grid1, true))
					{
						return;
					}
					// With whole rows highlighted (any table but csttyp), removal stops if the
					// rows are referenced elsewhere. Otherwise, editing the natural key of an
					// already-saved line is blocked and the key is consumed.
					if (GridManager.GridRowIsHighlighted(Grid1) && TblNme.ToLower() != "csttyp")
					{
						if (GridManager.GridLinesDeletingHaveReferences(Grid1, TblNme.ToLower(), _idNumColumn))
						{
							return;
						}
					}
					else if (GridManager.IsEditingExistingLineNaturalKey(Grid1, _naturalKeyColumn, _idNumColumn))
					{
						eventArgs.Handled = true;
						return;
					}
				}
			}
			// Column 8 of grplst is edited only through this selector: F5 on a single cell with no
			// modifiers.
			if (TblNme.ToLower() == "grplst" && Grid1.Col == 8 && eventArgs.KeyCode == Keys.F5 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel && EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers) == 0)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					List<int> selectedSources = new List<int>();
					string sourceList = Grid1.get_TextMatrix(Grid1.Row, 8);
					// This splits the cell's comma list into distinct positive numbers. For
					// example, "3,5,3,0" gives [3, 5]; the duplicate 3 and the 0 are dropped.
					while (sourceList.Length > 0)
					{
						int sourceNumber = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sourceList, ","));
						if (sourceNumber > 0 && !selectedSources.Contains(sourceNumber))
						{
							selectedSources.Add(sourceNumber);
						}
					}
					int idNumber = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
					string nameOfLedger = Grid1.get_TextMatrix(Grid1.Row, 2);
					Cursor.Current = Cursors.WaitCursor;
					using (ListViewForm listViewForm = CreateLedgerSourceSelector(connection, selectedSources, idNumber, nameOfLedger))
					{
						if (listViewForm.ShowDialog() == DialogResult.OK)
						{
							string text = string.Empty;
							string separator = string.Empty;
							// The checked items' first sub-item texts are joined with ", ". If
							// nothing is checked, the cell is set to an empty string.
							foreach (ListViewItem item in listViewForm.List1.CheckedItems)
							{
								text = text + separator + item.SubItems[0].Text;
								separator = ", ";
							}
							GridManager.Grd_Fcs(Grid1, Text2);
							Grid1.set_TextMatrix(Grid1.Row, 8, text);
							Changes = -1;
							Cursor.Current = Cursors.Default;
							// This early return skips the cursor reset below, which is why the
							// cursor is reset here first.
							return;
						}
					}
					Cursor.Current = Cursors.Default;
				}
			}
			// XButton2, or F6 while DlgSav is 1, clears DlgSav and marks it for restoring through
			// ResetDlgSav. Handling then continues into Grd_Dwn.
			if (eventArgs.KeyCode == Keys.XButton2 || (eventArgs.KeyCode == Keys.F6 && GlobalConstants.DlgSav == 1))
			{
				ResetDlgSav = -1;
				GlobalConstants.DlgSav = 0;
			}
			// F8 on a single cell opens the pick list and skips the general key handling.
			if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (Connection connection2 = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection2);
				}
				return;
			}
			// The general key handling runs only for keys not consumed above.
			GridManager.Grd_Dwn(ref keyResult, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Grid1);
			}
			// Columns 3 to 7 of TAXDST feed the total tax rate, so committing one of them with F6
			// recalculates it.
			if (TblNme.ToUpper() == "TAXDST" && eventArgs.KeyCode == Keys.F6 && !Grid1.NoEditFlag)
			{
				switch (Grid1.Col)
				{
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
					UpdateAllTaxDistrictsTotalTaxRate();
					break;
				}
			}
		}

		private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
		{
			int keyChar = eventArgs.KeyChar;
			// Esc (27) is swallowed and routed to the Exit menu, which prompts about unsaved
			// changes. This applies even on a read-only grid.
			if (keyChar == 27)
			{
				eventArgs.KeyChar = '\0';
				EventArgs eventArgs2 = new EventArgs();
				Mnu_Exit_Click(Mnu_Exit, eventArgs2);
			}
			else if (!Grid1.NoEditFlag)
			{
				if (TblNme.ToLower() == "grplst" && Grid1.Col == 8)
				{
					// In grplst column 8, only Enter and Esc reach the grid routine. Typed
					// characters are discarded so the list changes only through the F5 selector.
					if (keyChar == 13 || keyChar == 27)
					{
						int KeyAscii = eventArgs.KeyChar;
						GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
					}
					else
					{
						eventArgs.KeyChar = '\0';
					}
				}
				else
				{
					int KeyAscii2 = eventArgs.KeyChar;
					GridManager.Grd_Prs(ref KeyAscii2, Grid1, Text2, ref Changes, Btn_Gtx[1]);
				}
			}
		}

		private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
		{
			// Grd_Lvc runs first. While Redraw is off, the table recalculations and the EntDta
			// refresh at the end are skipped.
			GridManager.Grd_Lvc(Grid1);
			if (!Grid1.Redraw)
			{
				return;
			}
			if (TblNme.ToUpper() == "TAXDST" && !Grid1.NoEditFlag)
			{
				switch (Grid1.Col)
				{
				case 3:
				case 4:
				case 5:
				case 6:
				case 7:
					// A recalculation runs only if the text differs from what was captured at cell
					// entry.
					if (EntDta != Grid1.CtlText)
					{
						UpdateAllTaxDistrictsTotalTaxRate();
					}
					break;
				}
			}
			else if (TblNme.ToUpper() == "EMPPAY" && !Grid1.NoEditFlag)
			{
				switch (Grid1.Col)
				{
				case 2:
				{
					Text2.Tag = "";
					// The selection may run upward, so the bounds are swapped to iterate from the
					// lower row. Every row in the range is rewritten.
					int firstRow = Grid1.Row;
					int lastRow = Grid1.RowSel;
					if (firstRow > lastRow)
					{
						NumberUtilities.MBNumber.Swp_Num_Int(ref firstRow, ref lastRow);
					}
					for (int i = firstRow; i <= lastRow; i++)
					{
						int payType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 2));
						string payTypeText = string.Empty;
						// A numeric pay type becomes its label, for example 2 becomes "2 -
						// Salary". Any value other than 1, 2 or 3 leaves the cell empty.
						switch (payType)
						{
						case 1:
							payTypeText = "1 - Regular";
							break;
						case 2:
							payTypeText = "2 - Salary";
							break;
						case 3:
							payTypeText = "3 - Commission%";
							break;
						}
						Grid1.set_TextMatrix(i, 2, payTypeText);
					}
					break;
				}
				case 3:
					if (EntDta != Grid1.CtlText)
					{
						// Each of columns 3 to 6 sets exactly one of the four flags, naming which
						// value was edited.
						CalculateEmployeePayHistoryRow(true, false, false, false);
					}
					break;
				case 4:
					if (EntDta != Grid1.CtlText)
					{
						CalculateEmployeePayHistoryRow(false, true, false, false);
					}
					break;
				case 5:
					if (EntDta != Grid1.CtlText)
					{
						CalculateEmployeePayHistoryRow(false, false, true, false);
					}
					break;
				case 6:
					if (EntDta != Grid1.CtlText)
					{
						CalculateEmployeePayHistoryRow(false, false, false, true);
					}
					break;
				}
			}
			else if (TblNme.ToUpper() == "EMPHRE" && !Grid1.NoEditFlag && (Grid1.Col == 2 || Grid1.Col == 3))
			{
				Text2.Tag = "";
				int hireFirstRow = Grid1.Row;
				int hireLastRow = Grid1.RowSel;
				if (hireFirstRow > hireLastRow)
				{
					NumberUtilities.MBNumber.Swp_Num_Int(ref hireFirstRow, ref hireLastRow);
				}
				SetHireStatus();
			}
			// The baseline moves to the current text so that the next leave compares against the
			// committed value.
			EntDta = Grid1.CtlText;
		}

		private void Grid1_Leave(object eventSender, EventArgs eventArgs)
		{
			// A drill-down cell still showing the form's background colour is remembered so that
			// Grid1_Enter restores it on return.
			if (mblnIsReportDrillDown && Grid1.CellBackColor.Equals(BackColor))
			{
				mblnHoldGray = true;
			}
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
		{
			string lstNosShw = string.Empty;
			// This builds the comma list of popup item numbers passed to Grd_Mse_Dwn. Item 12 is
			// included only when the grid's Tag is empty, and items 17 and 18 only when NoSort is
			// not 0. For example, an empty Tag with NoSort 0 gives "12,14,20,21,22".
			if (string.IsNullOrEmpty(Grid1.Tag.ToString()))
			{
				lstNosShw = "12,";
			}
			lstNosShw = ((NoSort == 0) ? (lstNosShw + "14,20,21,22") : (lstNosShw + "14,17,18,20,21,22"));
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, lstNosShw, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		// F7 on an open drop-down sets the security of the menu, as the record windows do; the
		// handler is hooked to each drop-down that holds tagged items once, and unhooked the same way.
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int j = 0; j < menuItem.DropDownItems.Count; j++)
			{
				// Submenus are walked recursively. The handler goes on the drop-down that holds
				// the tagged leaf items, not on the items themselves.
				if (menuItem.DropDownItems[j] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[j]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[j]);
					}
					else if (menuItem.DropDownItems[j].Tag != null)
					{
						// Removing before adding keeps a single subscription, even when several
						// tagged items share a drop-down or the method runs again.
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
					}
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int j = 0; j < menuItem.DropDownItems.Count; j++)
			{
				if (menuItem.DropDownItems[j] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[j]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[j]);
					}
					else if (menuItem.DropDownItems[j].Tag != null)
					{
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
					}
				}
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F7)
			{
				// The sender is the drop-down, because the handler is attached to
				// ToolStripItem.DropDown.
				var dropDownMenu = (ToolStripDropDownMenu)sender;
				FormManager.SetOptionSecurity(dropDownMenu);
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenu);
				}
			}
		}

		// The cell editor (Text2) handlers are the ones the other grid windows use.
		private void Text2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Grd_Prt may change KeyAscii. The value written back to KeyChar is the character
				// the editor actually receives.
				GridManager.Grd_Prt(cnn, Grid1, Text2, ref Changes, ref KeyAscii);
				// A key code of 0 from the grid routine means the key was swallowed.
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text2_Leave(object eventSender, EventArgs eventArgs)
		{
			// The cell is committed only when this window is the active one; the editor is
			// always hidden afterwards.
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				// Grid1_LeaveCell applies the table recalculations and refreshes EntDta for the
				// edited cell.
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(object eventSender, MouseEventArgs eventArgs)
		{
			// Left (0x100000) gives 1, Right (0x200000) gives 2.
			int Button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			// Status bar item 1 shows the sum of the selected cells, refreshed on every selection
			// change.
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
		{
			string term = string.Empty;
			string startDate = string.Empty;
			string cycle = string.Empty;
			int row = 0;
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
			// While Redraw is off, only Grd_Chg runs and the rest of the handler is skipped.
			if (!Grid1.Redraw)
			{
				return;
			}
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
			if (mblnIsReportDrillDown)
			{
				// strWhereClause is indexed by column. Drill-down is disabled on row 1.
				StatusBar1.Items[0].Text = strWhereClause[Grid1.Col];
				Btn_DrillDwn.Enabled = Grid1.Row != 1;
			}
			if (!Grid1.NoEditFlag)
			{
				// The editor is reset on the natural key of a saved line. It is also reset on the
				// inactive column for users who are not supervisors.
				if (GridManager.IsEditingExistingLineNaturalKey(Grid1, _naturalKeyColumn, _idNumColumn))
				{
					GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
				}
				if (tableHasInactiveColumn && !Security.IsUserSupervisor(GlobalConstants.CurUsr) && Grid1.Col == inactiveColumnNum)
				{
					GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
				}
			}
			if (TblNme.ToUpper() == "PAYGRP" && !Grid1.NoEditFlag)
			{
				row = Grid1.Row;
				// Each PAYGRP default fills its cell only when that cell is empty and its source
				// cell is not. For example, column 8 = 12 gives column 9 = 18 and column 10 = 24,
				// both formatted with 4 decimals.
				if (Grid1.Col == 3 && Grid1.get_TextMatrix(row, 3) == "" && Grid1.get_TextMatrix(row, 2) != "")
				{
					GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(row, 2));
				}
				if (Grid1.Col == 7 && Grid1.get_TextMatrix(row, 7) == "" && Grid1.get_TextMatrix(row, 1) != "")
				{
					GridManager.Grd_Dft(2, Text2, Grid1, "Yes");
				}
				if (Grid1.Col == 9 && Grid1.get_TextMatrix(row, 9) == "" && Grid1.get_TextMatrix(row, 8) != "")
				{
					GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Num(MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 8)) * 1.5m, 4));
				}
				if (Grid1.Col == 10 && Grid1.get_TextMatrix(row, 10) == "" && Grid1.get_TextMatrix(row, 8) != "")
				{
					GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Num(MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 8)) * 2m, 4));
				}
			}
			// EMPTRN defaults apply even on a read-only grid. The cycle is looked up by the
			// numeric value of column 1 against recnum, and the end date is derived from the start
			// date in column 2 and the term in column 3.
			if (TblNme.ToUpper() == "EMPTRN")
			{
				row = Grid1.Row;
				if (Grid1.Col == 3 && Grid1.get_TextMatrix(row, 3) == "" && Grid1.get_TextMatrix(row, 1) != "")
				{
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						cycle = MiddleMan.GetField(connection, "trntyp", "trcycl", MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1)).ToString(), "recnum");
					}
					GridManager.Grd_Dft(2, Text2, Grid1, cycle);
				}
				if (Grid1.Col == 4 && Grid1.get_TextMatrix(row, 4) == "" && Grid1.get_TextMatrix(row, 2) != "" && Grid1.get_TextMatrix(row, 3) != "")
				{
					startDate = Grid1.get_TextMatrix(row, 2);
					term = Grid1.get_TextMatrix(row, 3);
					GridManager.Grd_Dft(2, Text2, Grid1, DateUtilities.MBDate.Dte_New_Trm(startDate, term));
				}
			}
			// The lookup source is cleared on every cell change and set only for srveqp column 6,
			// where it filters by the current client location.
			GlobalConstants.WndSrc = 0;
			GlobalConstants.WndSql = "";
			if (TblNme.ToLower() == "srveqp" && Grid1.Col == 6)
			{
				GlobalConstants.WndSrc = 1;
				GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
			}
		}

		private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		public void Mnu_BenefitsButton_Click(object eventSender, EventArgs eventArgs)
		{
			// One menu item serves two purposes. Its text decides which toolbar button is clicked,
			// and any other text does nothing.
			if (Mnu_Options_DropDownItem.Text == "Benefits")
			{
				mbToolBar1.toolStrip_CommandButtons.Items["btnBenefits"].PerformClick();
			}
			if (Mnu_Options_DropDownItem.Text == "Update Parts")
			{
				mbToolBar1.toolStrip_CommandButtons.Items["btnUpdateParts"].PerformClick();
			}
		}

		public void Mnu_Clipboard_Click(object eventSender, EventArgs eventArgs)
		{
			string gridText = string.Empty;
			FormManager.Frm_Set_Fcs(Grid1);
			gridText = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
			try
			{
				// Any exception from Clipboard.SetText is ignored, so a failed copy leaves the
				// window unchanged.
				Clipboard.SetText(gridText);
			}
			catch
			{
			}
		}

		public void Mnu_CommaDelim_Click(object eventSender, EventArgs eventArgs)
		{
			string strFile = string.Empty;
			// The extension and separators choose the format: .cma uses commas, .qte uses commas
			// with double quotes, and .tab uses tabs. The open variants below pass Changes by
			// reference.
			FileIO.Fil_Grd_Fle(Grid1, strFile, ".cma", ",");
		}

		public void Mnu_CommaQuotes_Click(object eventSender, EventArgs eventArgs)
		{
			string strFile = string.Empty;
			FileIO.Fil_Grd_Fle(Grid1, strFile, ".qte", ",", "\"");
		}

		public void Mnu_Context_Click(object eventSender, EventArgs eventArgs)
		{
			using HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition());
			helpManager.ShowHelp(base.HelpContextID);
		}

		public void Mnu_Exit_Click(object eventSender, EventArgs eventArgs)
		{
			if (!Grid1.NoEditFlag)
			{
				// These are the VB message-box codes. Cancel (2) keeps the window open. Yes (6)
				// saves first and stays open if Changes is still nonzero afterwards. Any other
				// result closes without saving.
				switch (FormManager.Frm_Ext_Msg(Changes))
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
			}
			Close();
		}

		public void Mnu_New_Click(object eventSender, EventArgs eventArgs)
		{
			// A window whose toolbar has no New button ignores this command.
			if (!mbToolBar1.toolStrip_CommandButtons.Items.ContainsKey("btnNew"))
			{
				return;
			}
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}

		public void Mnu_OpnClipboard_Click(object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Pst(Grid1, Text2, ref Changes);
		}

		public void Mnu_OpnCommaDelim_Click(object eventSender, EventArgs eventArgs)
		{
			string strFile = string.Empty;
			FileIO.Fil_Red_Grd(Grid1, ".cma", ref Changes, strFile, ",");
		}

		public void Mnu_OpnCommaQuotes_Click(object eventSender, EventArgs eventArgs)
		{
			string strFile = string.Empty;
			FileIO.Fil_Red_Grd(Grid1, ".qte", ref Changes, strFile, ",", "\"");
		}

		public void Mnu_OpnTabDelim_Click(object eventSender, EventArgs eventArgs)
		{
			string strFile = string.Empty;
			FileIO.Fil_Red_Grd(Grid1, ".tab", ref Changes, strFile, "\t");
		}

		public void Mnu_Pop_Click(object eventSender, EventArgs eventArgs)
		{
			Grid1.Refresh();
			// The index is the sender's position in Mnu_Pop. A sender that is not found gives -1
			// and falls to the default branch.
			int index = Array.IndexOf(Mnu_Pop, eventSender);
			switch (index)
			{
			case 0:
				GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
				break;
			case 1:
				// DlgSav is cleared before the simulated F6 so that the grid's key handler treats
				// it as a normal commit.
				if (GlobalConstants.DlgSav == 1)
				{
					ResetDlgSav = -1;
					GlobalConstants.DlgSav = 0;
				}
				SendKeys.Send("{F6}");
				break;
			case 2:
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection);
				}
				break;
			case 4:
			case 6:
			case 9:
			case 10:
				// On an editable grid with DlgSav 0, the checks match Grid1_KeyDownEvent. Items 4
				// and 10 test references only for highlighted rows. Item 9 always tests
				// references, except on csttyp. Item 6 only blocks edits to a saved line's natural
				// key.
				if (!Grid1.NoEditFlag && GlobalConstants.DlgSav == 0)
				{
					switch (index)
					{
					case 10:
					case 4:
					case 9:
						if (!GridManager.Grd_Edt(Grid1, true))
						{
							return;
						}
						if ((index != 9 && !GridManager.GridRowIsHighlighted(Grid1)) || TblNme.ToLower() == "csttyp")
						{
							if (GridManager.IsEditingExistingLineNaturalKey(Grid1, _naturalKeyColumn, _idNumColumn))
							{
								return;
							}
						}
						else if (GridManager.GridLinesDeletingHaveReferences(Grid1, TblNme.ToLower(), _idNumColumn))
						{
							return;
						}
						break;
					default:
						if (GridManager.IsEditingExistingLineNaturalKey(Grid1, _naturalKeyColumn, _idNumColumn))
						{
							return;
						}
						break;
					}
				}
				GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
				EntDta = Grid1.CtlText;
				break;
			case 17:
			case 18:
			{
				GridManager.GridColumnValues gridColumnValues = new GridManager.GridColumnValues();
				// This is the same group-preserving sort as Grid1_ColumnHeaderDblClick, for the
				// two popup sort items.
				if (allowGridSortOnGroupedGrid && rowCountBeforeGroup > 1)
				{
					if (GrpQry.Length == 0)
					{
						gridColumnValues = GridManager.Grd_Get(Grid1, rowCountBeforeGroup + 1, rowCountBeforeGroup + 1);
					}
					int lastRow = GridManager.Fnd_Lst(Grid1);
					while (lastRow > rowCountBeforeGroup)
					{
						Grid1.RemoveItem(lastRow);
						lastRow = GridManager.Fnd_Lst(Grid1);
					}
				}
				GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
				EntDta = Grid1.CtlText;
				if (allowGridSortOnGroupedGrid && rowCountBeforeGroup > 1)
				{
					if (GrpQry.Length > 0)
					{
						GridManager.Grd_Grp(Grid1, GrpQry);
					}
					else
					{
						GridManager.Grd_Put(Grid1, rowCountBeforeGroup + 1, gridColumnValues, false);
						Grid1.AddItem(string.Empty, Grid1.Rows);
						GridManager.Grd_Ren(Grid1, rowCountBeforeGroup);
					}
				}
				break;
			}
			case 3:
			case 5:
			case 7:
			case 8:
			default:
				GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
				EntDta = Grid1.CtlText;
				break;
			}
			// The early returns above skip this final focus hand-back.
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}
	}
}
