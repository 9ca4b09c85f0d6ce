/*
 * Handles the in-cell editor, the view modes and the totals dialog of the daily payroll grid form.
 * Keys, mouse and focus events on the editor Text2 are passed to GridManager together with Grid1
 * and the shared Changes counter. Grid lines are compared with a snapshot of the displayed lines,
 * and a grid row is turned into column/value pairs for the dlypyr table keyed by the pay date
 * WrkDte. The field-history and security views are mutually exclusive and are tracked by
 * IsShowingFieldHistory and IsShowingSecurity; while either is on, BlockKeyEntry blocks keyboard
 * entry. Rows the user may not see are hidden, and the recap totals are handed to a separate grid
 * form through GlobalConstants Dlg* values.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Payroll.DailyPayroll;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_5_1: VbxForm
	{
		private void Text2_Enter(Object eventSender, System.EventArgs eventArgs)
		{
				// Focus handling for the editor over Grid1 is done entirely by GridManager.
				GridManager.Grd_Fcs(Grid1, Text2);
				
		}
		
		private void Text2_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// Modifier flags in KeyData start at 0x10000, so dividing gives Shift=1, Control=2 and
			// Alt=4, added together.
			int Shift = ((int) eventArgs.KeyData) / 0x10000;
			// 119 is Keys.F8. It is swallowed only when the selection is a single cell, where
			// anchor and cursor are the same. Every other key, and F8 over a multi-cell selection,
			// goes to Grt_Dwn, which may update Changes.
			if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{//Don't want to launch the Requested configuration popup on gridline level
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
			
		}
		
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Grd_Prt needs a database connection, so one is opened for each key press and
			// disposed when the using block ends.
			using (Connection transaction = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(transaction, Grid1, Text2, ref Changes, ref KeyAscii);
				// Grd_Prt sets KeyAscii to 0 to reject the character, and Handled stops the
				// TextBox from inserting it.
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				// Otherwise the character returned by Grd_Prt, which may have been rewritten,
				// replaces the typed one.
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}
		
		private void Text2_Leave(Object eventSender, System.EventArgs eventArgs)
		{
			int Cancel = 0;
			// The cell commit through Grid1_LeaveCell runs only when this form is the active form,
			// so moving focus to another window skips it.
			if ((Form.ActiveForm != null && this.Text == Form.ActiveForm.Text))
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			Cancel = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			// The editor is hidden after every leave, whether or not the commit ran.
			Text2.Visible = false;
		}
		
		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons.Left, Right and Middle are 0x100000, 0x200000 and 0x400000, so the
			// division gives 1, 2 or 4.
			int Button = (int) eventArgs.Button / 0x100000;
			int Shift = ((int) Control.ModifierKeys) / 0x10000;
			// The pointer position is converted from pixels to twips.
			float X = (float) MBNumber.PixelsToTwipsX(eventArgs.X);
			float Y = (float) MBNumber.PixelsToTwipsY(eventArgs.Y);
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, String.Empty, ref TextPop);
		}
		
		private void Frm5_5_1_Shown(System.Object sender, System.EventArgs e)
		{
			// The same title calculation runs on Resize, so the caption always fits the current
			// width.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			
			FormManager.Frm_Tmp_Mnu(this, "M5M5M1");
			
			// DlgDrl carries a value set by another form. When it parses as a date, it becomes
			// WrkDte and that day's record is displayed.
			if (GlobalConstants.DlgDrl.Length > 0)
			{
				if (MBDate.MbIsDate(GlobalConstants.DlgDrl))
				{
					using (Connection transaction = DatabaseConnection.singleton.Database.CreateConnection())
					{
						WrkDte = GlobalConstants.DlgDrl;
						Dsp_Rcd(transaction, WrkDte);
					}
				}
				// The value is cleared whether or not it was a valid date, so it is used at most
				// once.
				GlobalConstants.DlgDrl = "";
			}
			
		}
		
		private void Frm5_5_1_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Escape (27) closes the form by sending Alt+F4, so closing goes through the normal
			// form-closing path.
			if (KeyAscii == 27)
			{
				KeyAscii = 0;
				
				SendKeys.Send("%{F4}");
				
				eventArgs.Handled = true;
				return;
			}
			
			// Keys.None matches neither exemption key, so in either view mode every typed
			// character is blocked and the user is offered a way out of the mode.
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

		private int GetNextLineNumberForNewLine(Transaction transaction)
		{
			// The count starts at 1 and adds one per stored line for WrkDte. For example, 3 stored
			// lines give 4.
			int grdLastRow = 1;//seed with 1 base
			//this last row index will always be 1 base
			string Qry = ("Select " + "linnum" + " From dlypyr " + " Where paydte = #" + WrkDte + "#");
			string[] Fld = new string[2];
			RowData dtset = MiddleMan.ReadData(transaction, Qry);
			List<string> results = dtset.GetFieldData();
			
			foreach (string rec in results)
			{
				grdLastRow++;
			}
			
			return grdLastRow;
		}

		/// <summary>
		/// Compares grid values Lin, by fixed index, with the snapshot line that has the same
		/// IDNum. Numeric cells are converted with Str_Num_Val, and some are cast to int first. Any
		/// difference returns true.
		/// </summary>
		private bool IsLineDataModified(string[] Lin, string idNum)
		{
			ZalriRix.BusinessObjects.Payroll.DailyPayroll originalLine = GetOriginalDailyPayrollLine(idNum);
			if (originalLine != null)
			{
				if (originalLine.EmployeeNumber != Lin[1].Str_Num_Val()) return true;
				if (originalLine.Description != Lin[2]) return true;
				if (originalLine.ServiceWorkOrderNumber != Lin[3]) return true;
				if (originalLine.Job != Lin[4].Str_Num_Val()) return true;
				if (originalLine.EquipmentRepaired != Lin[5].Str_Num_Val()) return true;
				if (originalLine.Locality != (int)Lin[6].Str_Num_Val()) return true;
				// Certified is nullable. Text starting with "Y" matches only true, "N" only false,
				// and empty text only null. For example, "Yes" against null counts as modified.
				if ((Lin[7].StartsWith("Y") && (originalLine.Certified == null || originalLine.Certified == false)) 
					|| (Lin[7].StartsWith("N") && (originalLine.Certified == null || originalLine.Certified == true))
					|| (Lin[7] == "" && originalLine.Certified != null)) return true;
				if (originalLine.Phase != Lin[8].Str_Num_Val()) return true;
				if (originalLine.CostCode != Lin[9].Str_Num_Val()) return true;
				if (originalLine.PayType != (int)Lin[10].Str_Num_Val()) return true;
				if (originalLine.PayGroup != (int)Lin[11].Str_Num_Val()) return true;
				if (originalLine.PayRate != Lin[12].Str_Num_Val()) return true;
				if (originalLine.Hours != Lin[13].Str_Num_Val()) return true;
				if (originalLine.PieceRate != Lin[14].Str_Num_Val()) return true;
				if (originalLine.Pieces != Lin[15].Str_Num_Val()) return true;
				if (originalLine.CompCode != (int)Lin[16].Str_Num_Val()) return true;
				if (originalLine.Department != Lin[17].Str_Num_Val()) return true;
				if (originalLine.OperatedEquipment != Lin[18].Str_Num_Val()) return true;
				if (originalLine.OperatedHours != Lin[20].Str_Num_Val()) return true;
				if (originalLine.StandbyHours != Lin[21].Str_Num_Val()) return true;
				if (originalLine.IdleHours != Lin[22].Str_Num_Val()) return true;
				if (originalLine.RentalUnit != (int)Lin[23].Str_Num_Val()) return true;
				if (originalLine.RentalOperatedHours != Lin[24].Str_Num_Val()) return true;
				if (originalLine.RentalStandbyHours != Lin[25].Str_Num_Val()) return true;
				if (originalLine.RentalIdleHours != Lin[26].Str_Num_Val()) return true;
				if (originalLine.Userdefined != Lin[27]) return true;
				if (originalLine.Notes != Lin[28]) return true;
				if (originalLine.ReasonForAbsence != (int)Lin[29].Str_Num_Val()) return true;
			} else
			{
				// A line with no snapshot entry, such as a newly added line, is reported as
				// modified.
				return true;
			}
			return false;
		}

		/// <summary>
		/// Linear search of the snapshot that returns the first line with a matching IDNum, or
		/// null.
		/// </summary>
		private ZalriRix.BusinessObjects.Payroll.DailyPayroll GetOriginalDailyPayrollLine(string idNum)
		{
			ZalriRix.BusinessObjects.Payroll.DailyPayroll originalLine = null;
			foreach (var originalPayroll in orginalDisplayedDailyPayrollLines)
			{
				if (originalPayroll.IDNum == idNum)
				{
					originalLine = originalPayroll;
					break;
				}
			}
			return originalLine;
		}

		private bool LineExistsInDatabase(Transaction transaction, string lineID)
		{
			bool lineExistsInDatabase = false;
			// Single quotes are doubled so the id stays inside the SQL string literal. A null id
			// is concatenated as empty text.
			string safeLineID = lineID == null ? lineID : lineID.Replace("'", "''");
			string transactionDailyPayroll = ("Select " + "linnum" + 
				" From dlypyr " + " Where " + 
				"_idnum" + " = '" + safeLineID + " '");
			// The line exists when the count query finds at least one dlypyr row with that id.
			if (MiddleMan.Dbs_Qry_Cnt(transaction, transactionDailyPayroll, false) > 0)
			{
				lineExistsInDatabase = true;
			}
			return lineExistsInDatabase;
		}

		/// <summary>
		/// Reads grid row gridRow into Lin, which the caller sees through ref, and builds the
		/// column/value list for one dlypyr row. The first item is paydte from WrkDte.
		/// </summary>
		private List<RecordDataInfo> PopulateRecordDataInfo(int gridRow, bool isAppendLine, ref string[] Lin)
		{
			string[] Fld = new string[34];
			List<RecordDataInfo> recordData = new List<RecordDataInfo>();
			
			recordData.Add(new RecordDataInfo("paydte", WrkDte));
			

			GridManager.Grd_Gtl(Grid1, gridRow, Lin);
			for (int Col = 1; Col < Lin.Length; Col++)
			{
				// Grid column n is stored in Fld[n+2], so grid column 1 (employee) becomes Fld[3]
				// (empnum). Fld has 34 slots, so Lin can hold at most 32 entries.
				Fld[Col + 2] = Lin[Col];
			}
			
			string newGuid = System.Guid.NewGuid().ToString();
			// Appended lines, and lines with a blank id, get a new GUID with the dashes removed
			// and in upper case, giving 32 hex characters.
			if (isAppendLine || Fld[32].Length == 0)
			{
				Fld[32] = newGuid.Replace("-", "").ToUpper();
			}
			
			// The line number is the grid row times 1000. For example, row 3 is stored as "3000".
			Fld[2] = (gridRow * 1000).ToString();
			
			recordData.Add(new RecordDataInfo("linnum", Fld[2]));
			recordData.Add(new RecordDataInfo("empnum", Fld[3]));
			recordData.Add(new RecordDataInfo("dscrpt", Fld[4]));
			recordData.Add(new RecordDataInfo("wrkord", Fld[5]));
			recordData.Add(new RecordDataInfo("jobnum", Fld[6]));
			recordData.Add(new RecordDataInfo("eqpnum", Fld[7]));
			recordData.Add(new RecordDataInfo("loctax", Fld[8]));
			recordData.Add(new RecordDataInfo("crtfid", Fld[9]));
			recordData.Add(new RecordDataInfo("phsnum", Fld[10]));
			recordData.Add(new RecordDataInfo("cstcde", Fld[11]));
			recordData.Add(new RecordDataInfo("paytyp", Fld[12]));
			recordData.Add(new RecordDataInfo("paygrp", Fld[13]));
			recordData.Add(new RecordDataInfo("payrte", Fld[14]));
			recordData.Add(new RecordDataInfo("payhrs", Fld[15]));
			recordData.Add(new RecordDataInfo("pcerte", Fld[16]));
			recordData.Add(new RecordDataInfo("pieces", Fld[17]));
			recordData.Add(new RecordDataInfo("cmpcde", Fld[18]));
			recordData.Add(new RecordDataInfo("dptmnt", Fld[19]));
			recordData.Add(new RecordDataInfo("opreqp", Fld[20]));

			// Fld[21] to Fld[28] hold grid columns 19 to 26.
			recordData.Add(new RecordDataInfo("eqpunt", Fld[21]));
			recordData.Add(new RecordDataInfo("oprhrs", Fld[22]));
			recordData.Add(new RecordDataInfo("stdhrs", Fld[23]));
			recordData.Add(new RecordDataInfo("idlhrs", Fld[24]));
			recordData.Add(new RecordDataInfo("bllunt", Fld[25]));
			recordData.Add(new RecordDataInfo("oprbll", Fld[26]));
			recordData.Add(new RecordDataInfo("stdbll", Fld[27]));
			recordData.Add(new RecordDataInfo("idlbll", Fld[28]));
			recordData.Add(new RecordDataInfo("usrdf1", Fld[29]));
			recordData.Add(new RecordDataInfo("ntetxt", Fld[30]));

			recordData.Add(new RecordDataInfo("absnce", Fld[31]));
			recordData.Add(new RecordDataInfo("lineid", Fld[32]));

			return recordData;
		}

		private void Frm5_5_1_Resize(Object sender, EventArgs e)
		{
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Frm5_5_1_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			// Only Space is checked at KeyDown. No message is shown here, because KeyPress will
			// also see the key and show one.
			if (eventArgs.KeyCode == Keys.Space)
			{
				eventArgs.Handled = BlockKeyEntry(sender, (int)eventArgs.KeyCode, false);
			}
		}

		void Mnu_ViewRecordHistory_Click(Object sender, EventArgs e)
		{
			Dictionary<string, string> recordKeyValues = new Dictionary<string, string>();
			// The history lookup is keyed only by pay date, so it covers every dlypyr line of
			// WrkDte.
			recordKeyValues.Add("paydte", WrkDte);

			List<AuditRecord> records = RecordHistory.GetCompleteHistoryForRecord("dlypyr", recordKeyValues, "paydte");
			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(records), "History for Daily Payroll for " + Text1[0].Text, this);
		}

		void Mnu_ViewFieldHistory_Click(System.Object sender, System.EventArgs e)
		{

			
			// Checked is read as the state the user is switching to, and it is reset to false
			// wherever the switch is abandoned.
			if (Mnu_ViewFieldHistory.Checked)
			{
				// The two view modes are exclusive, so the security view is turned off first.
				if (IsShowingSecurity)
				{
					Mnu_ViewSecurity.PerformClick();
				}

				// With unsaved changes: Yes saves and gives up if Changes is still nonzero after
				// the save; No reloads the date, dropping the edits; Cancel abandons the switch.
				if (Changes != 0)
				{
					DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBox.MESSAGE_BOX_YES_NO_CANCEL);

					if (result == DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						if (Changes != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Mnu_ViewFieldHistory.Checked = true;
						using (Connection transaction = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(transaction, WrkDte);
						}
					}
					else if (result == DialogResult.No)
					{
						using (Connection transaction = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(transaction, WrkDte);
						}
					}
					else
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}

				// The mode flag is set before the indicators are applied, so BlockKeyEntry starts
				// blocking at once.
				IsShowingFieldHistory = true;
				SetFieldHistoryIndicators();

			}
			else
			{
				// Leaving the mode reloads the date's record from the database.
				IsShowingFieldHistory = false;
				using (Connection transaction = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(transaction, WrkDte);
				}
			}
		}

		private void SetFieldHistoryIndicators()
		{
			Dictionary<string, string> recordKeyValues = new Dictionary<string, string>();
			recordKeyValues.Add("paydte", WrkDte);
			// Fetches change histories for the date's child lines, keyed by lineid.
			// DateTime.MinValue puts no lower date bound on them. The histories are kept in
			// gridHistories and mark the matching grid cells.
			gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("dlypyr", recordKeyValues, "lineid", DateTime.MinValue, "paydte");
			FormManager.SetHistoryFlagForControls(Grid1, gridHistories, "lineid");
		}

		/// <summary>
		/// Returns true when the key must be blocked. In field-history mode, keys are allowed only
		/// while Text1[0] is active or the key is F12. In security mode, only F7 is allowed. Field
		/// history is checked first. When showMessage is set and the user answers Yes, the mode is
		/// left through its menu item.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			if (IsShowingFieldHistory && Text1[0] != this.ActiveControl && KeyAscii != (int)Keys.F12)
			{
				if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBox.MESSAGE_BOX_YES_NO) == MBMessageBox.MESSAGE_BOX_YES)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}

			if (IsShowingSecurity && KeyAscii != (int)Keys.F7)
			{
				if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBox.MESSAGE_BOX_YES_NO) == MBMessageBox.MESSAGE_BOX_YES)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}

			return false;
		}

		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			// Walks the menu tree recursively. Separators are skipped and submenus are entered.
			// The handler goes only on drop-downs that directly hold a tagged leaf item.
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (menuItem.DropDownItems[i] is ToolStripSeparator) continue;

				if (menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// The handler is attached to the parent drop-down once, however many
						// tagged leaf items it holds.
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
					}
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			// Walks the same tree as AddMenuItemHandlers, so the handlers it attached are the ones
			// removed.
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (menuItem.DropDownItems[i] is ToolStripSeparator) continue;

				if (menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// This mirrors AddMenuItemHandlers and removes the drop-down's one
						// subscription; removing a handler that is not attached does nothing.
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
					}
				}
			}
		}

		private void DropDownItem_KeyDown(Object sender, KeyEventArgs e)
		{
			// Only F7 has an effect. The sender is the open drop-down, whose items receive the
			// option security.
			if (e.KeyCode != Keys.F7) return;

			ToolStripDropDownMenu dropDownMenu = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(dropDownMenu);
			// The on-screen indicator is refreshed only while the security view is shown.
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenu);
			}
		}

		private void Mnu_ViewSecurity_Click(System.Object sender, System.EventArgs eventArgs)
		{
			// Checked is read as the requested state, as in the field-history handler.
			if (Mnu_ViewSecurity.Checked)
			{
				if (IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}

				// Unlike the field-history view, this view offers no save: unsaved changes simply
				// cancel the switch.
				if (Changes != 0)
				{
					MBMessageBox.mbMsgBox("You have unsaved changes. You need to save or cancel these changes before viewing security.");
					Mnu_ViewSecurity.Checked = false;
					return;
				}

				IsShowingSecurity = true;
				// Security indicators are applied across the whole MainMenu1 tree.
				FormManager.SetSecurityIndicators(this, MainMenu1);

			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
			}

		}

		private void HandlePasteForPayrollSecurity(string clp)
		{
			// Checks each filled row from the current row down, since a paste fills rows starting
			// there. The first row whose employee the user may not access stops the check.
			int lastGridRow = GridManager.Fnd_Lst(Grid1);
			for (int gridRow = Grid1.Row; gridRow <= lastGridRow; gridRow++)
			{
				string empNumStr = Grid1.get_TextMatrix(gridRow, 1);
						
				if (!PayrollSecurity.HasAccessToEmployeeRecord(empNumStr.Str_Num_Val()))
				{
					// Grd_Put is called with the text in clp before the rows are hidden again.
					GridManager.Grd_Put(Grid1, 1, 0, 1, 0, clp);
					List<int> hiddenRows = new List<int>();
					// The last filled row is found again after Grd_Put and before rows are hidden.
					int LastRow = GridManager.Fnd_Lst(Grid1);
					for (int row = 1; row <= LastRow; row++)
					{
						HideRowsForSecurity(row, LastRow, ref hiddenRows);
					}

					MBMessageBox.mbMsgBox($"Unable to paste. You need Payroll Admin access to enter information for employee  {empNumStr}.");
					return;
				}
			}
		}

		/// <summary>
		/// Hides a row by setting its height to 0. lastRow only serves as a guard: with no filled
		/// rows, nothing is hidden.
		/// </summary>
		private void HideRowsForSecurity(int row, int lastRow, ref List<int> hiddenRows)
		{
			if (lastRow > 0)
			{
				decimal empNum = Grid1.get_TextMatrix(row, 1).Str_Num_Val();
				// Employee security applies only to a nonzero employee number and only to users
				// subject to payroll security.
				if (empNum > 0 && GlobalConstants.UserSubjectToPayrollSecurity)
				{
					if (!PayrollSecurity.HasAccessToEmployeeRecord(empNum))
					{
						Grid1.set_RowHeight(row, 0);
						hiddenRows.Add(row);
					}
				}

				if (GlobalConstants.UserSubjectToJobLevelSecurity)
				{
					decimal jobNum = Grid1.get_TextMatrix(row, 4).Str_Num_Val();
					// Job security checks grid column 4. The hiddenRows check keeps a row hidden
					// for both reasons from being listed twice.
					if (jobNum > 0 && !JobSecurity.HasAccessToJobRecord(jobNum) && !hiddenRows.Contains(row))
					{
						Grid1.set_RowHeight(row, 0);
						hiddenRows.Add(row);
					}
				}
			}
			
		}

		/// <summary>
		/// Col chooses the grouping column: 1 groups by employee, 4 by job and 5 by repaired
		/// equipment. Each line with a known pay type (column 10) and a grouping value becomes a
		/// DailyPayrollRecords entry. The totals text then goes into DlgDta for the GridForm.
		/// </summary>
		private void GetDailyPayrollRecapsFromDay(int Col)
		{
			string payrollRecapHeaderLine = string.Empty;
			int LastRow = 0;
			GlobalConstants.DlgDta = "";
			LastRow = GridManager.Fnd_Lst(Grid1);
			if (LastRow > 0)
			{
				List<DailyPayrollRecords> dailyPayrollsToRecap = new List<DailyPayrollRecords>();
				string payrollRecapLines = string.Empty;
				var accumulatedRegularHoursByRecordNum = new Dictionary<int, decimal>();
				var accumulatedOverTimeHoursByRecordNum = new Dictionary<int, decimal>();
				List<DailyPayrollRecapDisplay> recapsToDisplay = new List<DailyPayrollRecapDisplay>();
				bool RecTot = false;
				//RecTotalAmt holds the total money amount for the hourly pay records, or the record totals for the employee column layout
				decimal RecTotalAmt = default(decimal);
				List<DailyPayrollRecapHeader> recapHeaderData = new List<DailyPayrollRecapHeader>();
				List<DailyPayrollRecapCompletedDisplay> recapsToDisplayCompleted = new List<DailyPayrollRecapCompletedDisplay>();
				Dictionary<decimal, String> currencyOutput = new Dictionary<decimal, string>();
				for (int line = 1; line <= LastRow; line++)
				{
					var currentPayType = _payTypes.Find(x => x.RecordNumber == Grid1.get_TextMatrix(line, 10).Str_Num_Val());
					
					//For the job column, lines without repaired equipment are also counted
					bool lineHasValue = Grid1.get_TextMatrix(line, Col).Str_Num_Val() > 0;
					// For example, with Col 4, a line with no job and equipment 0 is included and
					// grouped under record number 0.
					if (lineHasValue == false && Col == 4 && Grid1.get_TextMatrix(line, 5).Str_Num_Val() == 0)
					{
						lineHasValue = true;
					}
                    if (currentPayType != null && lineHasValue)
					{
						var nextValue = Grid1.get_TextMatrix(line, Col);
						// Str_Nxt_Str with index 2 and the separator " - " extracts the name shown
						// for the group from the cell text.
						var name = MBString.Str_Nxt_Str(2, ref nextValue, " - ");
					
						var payrollToRecap = new DailyPayrollRecords 
						{ 
							RecordNumber = Grid1.get_TextMatrix(line, Col).Str_Num_Val(),
							RecordName = name,
							LinePayType = currentPayType,
							IsHourlyPayType = currentPayType.SystemPayType < 7,
							PayRate = Grid1.get_TextMatrix(line, 12).Str_Num_Val(),
							Hours = Grid1.get_TextMatrix(line, 13).Str_Num_Val(),
							PieceRate = Grid1.get_TextMatrix(line, 14).Str_Num_Val(),
							Pieces = Grid1.get_TextMatrix(line, 15).Str_Num_Val()
						};
						dailyPayrollsToRecap.Add(payrollToRecap);

					}
				} //Loop Line
				
				//Calc rollup hours
				GetRecapHours(dailyPayrollsToRecap, ref recapsToDisplay, ref accumulatedRegularHoursByRecordNum, ref accumulatedOverTimeHoursByRecordNum);
				
				//Calc column widths
				GetRecapDisplayData(recapsToDisplay, ref currencyOutput, accumulatedRegularHoursByRecordNum, ref recapHeaderData, ref recapsToDisplayCompleted, accumulatedOverTimeHoursByRecordNum, out RecTot, out RecTotalAmt);
				
				//Insert an end of line char for amount columns - this is done via the total.
				FixTotalColumn(RecTot, currencyOutput, ref recapsToDisplayCompleted);
				
				//Sort. Hourly Pay Records first. Summary line pay types into buckets (aka: hourly pay record sort == 'No' at start of column criteria)
				//Put the full data set into a single output string - including any total spacer chars
				var payTypesSorted = recapHeaderData.OrderByDescending(x => x.IsHourlyPayType).ThenBy(x => x.LinePayType);
				payrollRecapHeaderLine = GetRecapHeaderLine(payTypesSorted);
				payrollRecapLines = GetRecapLines(recapsToDisplayCompleted, currencyOutput, payTypesSorted, accumulatedRegularHoursByRecordNum, accumulatedOverTimeHoursByRecordNum, RecTotalAmt, RecTot);
				GlobalConstants.DlgDta = payrollRecapLines;
				   				   
				   

			}
			else 
			{
				GlobalConstants.DlgDta = "";
			}
			
            // For any Col other than 1, 4 or 5, DlgTtl and DlgFmt keep their earlier values. With
            // no grid rows, the header part is empty.
            switch (Col)
			{
				case 1: 
                    GlobalConstants.DlgTtl = "Payroll Totals by Employee"; 
                    GlobalConstants.DlgFmt = "Row    |<Employee        |>" + payrollRecapHeaderLine;
					break;
                case 4: 
                    GlobalConstants.DlgTtl = "Payroll Totals by Job";
                    GlobalConstants.DlgFmt = "Row    |<Job            |>" + payrollRecapHeaderLine;
					break;
				case 5: 
                    GlobalConstants.DlgTtl = "Payroll Totals by Repaired Equipment"; 
                    GlobalConstants.DlgFmt = "Row    |<Equipment            |>" + payrollRecapHeaderLine;
					break;
			}
			
			GlobalConstants.DlgTxt = "";
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.AllowGridSortOnGroupedGrid = true;
			// For example, data holding 5 "\r" characters gives 4.
			GlobalConstants.RowCountBeforeGroup = GlobalConstants.DlgDta.Str_Ins_Cnt("\r") - 1;
			
			// The GridForm is opened last, after every Dlg* value has been set.
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			
		}
		
	}
	
}
