/*
 * Event handlers for a form with several tabbed grids and a menu of record commands. Most grid
 * events go straight to GridManager, passed the grid together with its paired text box and button:
 * Grid3 with Text4 and Btn_Gtx[3], Grid4 with Text5 and Btn_Gtx[4]. Leaving column 1 of Grid3
 * fills column 4 from the eqpmnt table, and leaving column 1 of Grid4 fills columns 2 and 3 from
 * biditm for the job in Text1[3]. BidItem holds Grid4's cell text so a lookup runs only when that
 * text changes. The GlobalConstants JobAct, WndSql and WndSrc are set by several handlers before
 * GridManager calls and cleared or reset by others. The Exit, Print and Recall commands first
 * offer to save pending changes, and they stop if the record is still changed after the save.
 */
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	#region Dependencies

	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	using NorveTor.SQL;
	using NorveTor.SQL.Exceptions;
	using Sage.Diagnostics;
	using ZalriRix.StringUtilities;
	using ZalriRix.Messaging;

	using MasterBuilder.CodePort;
	using MasterBuilder.CodePort.Controls;
	using MasterBuilder.AppInit;
	using MasterBuilder.Compatibility;
	using MasterBuilder.Forms.Common;
	using MasterBuilder.UIManagement;
	using MasterBuilder.UserMessages;
	using MasterBuilder.Data;
	using MasterBuilder.Globalization;

	using ZalriRix.DataAccess;
	using ZalriRix.HelpViewer;

	#endregion 

	internal partial class Frm6_11_6 : VbxForm
	{
		#region Defined Variables and Methods

		/// <summary>
		/// Defined Event Procedure OnKeyPress for control Grid3
		/// </summary>
		private void Grid3_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// The key character is widened to its int code so it can be passed by reference to
			// Grd_Prs.
			int k = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref k, Grid3, Text4, ref Changes, Btn_Gtx[3]);
		}

		/// <summary>
		/// Defined Event Procedure OnLeaveCell for control Grid3
		/// </summary>
		private void Grid3_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			string UntTypNme = String.Empty;
			int UntTyp;
			// The lookup runs only for column 1 and only when that cell is not empty; every other
			// cell goes straight to Grd_Lvc.
			if (Grid3.Col == 1 && Grid3[Grid3.Row, 1] != "")
			{
				using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Reads unttyp from the eqpmnt row whose recnum equals the cell text, turns it
					// into a number and truncates it to int. A value of 0 or less leaves column 4
					// unchanged.
					UntTyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(dbs, "eqpmnt", "unttyp", Grid3[Grid3.Row, 1], "recnum"));
					if (UntTyp > 0)
					{
						// Maps the code to a label, so 3 becomes "3 - Weeks". A positive code
						// above 5 matches no case, so UntTypNme stays empty and column 4 is
						// blanked.
						switch (UntTyp)
						{
							case 1 :
								UntTypNme = "1 - Hours";
								break;
							case 2 :
								UntTypNme = "2 - Days";
								break;
							case 3 :
								UntTypNme = "3 - Weeks";
								break;
							case 4 :
								UntTypNme = "4 - Months";
								break;
							case 5 :
								UntTypNme = "5 - Miles";
								break;
						}
						Grid3[Grid3.Row, 4] = UntTypNme;
					}
				}
			}
			GridManager.Grd_Lvc(Grid3);
		}
		/// <summary>
		/// Defined Event Procedure Leave for control Grid3
		/// </summary>
		private void Grid3_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid3, Text4, Btn_Gtx[3]);
		}

		/// <summary>
		/// Defined Event Procedure RowColChange for control Grid3
		/// </summary>
		private void Grid3_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[3], Text4, Grid3, Text1[0].Enabled);
			// Status bar item 1 shows the sum of the currently selected cells; Grid4 keeps it
			// current the same way.
			StatusBar1.Items[1].Text = Grid3.GetTextForSumOfSelectedCells(true);
		}

		/// <summary>
		/// Defined Event Procedure ColumnHeaderDblClick for control Grid4
		/// </summary>
		private void Grid4_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool uMResult = false;
			// uMResult is required by the Grd_Srt signature, but its value is not read afterwards.
			GridManager.Grd_Srt(Grid4, false, ref uMResult);
			Grid4.ClearMultiSelect();
			Grid4.RepaintCurrentRowAndColumnHeaderCells();
		}

		/// <summary>
		/// Defined Event Procedure OnDoubleClick for control Grid4
		/// </summary>
		private void Grid4_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Column 1 needs a job in Text1[3]. JobAct, the filter "recnum = <job>" and WndSrc = 1
			// are set before Grd_Dbc runs, so a job of 125 gives WndSql "recnum = 125".
			if (Grid4.Col == 1)
			{
				if (Text1[3].Text == "")
				{
					MBMessageBox.mbMsgBox("You need to first enter a job!");
					return;
				}
				GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
				GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString();
				GlobalConstants.WndSrc = 1;
			}
			GridManager.Grd_Dbc(Grid4, Text5);
		}

		/// <summary>
		/// Defined Event Procedure OnEnterCell for control Grid4
		/// </summary>
		private void Grid4_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Saves the cell text on entry. Grid4_LeaveCell compares against it so the biditm
			// lookup runs only when column 1 was actually edited.
			BidItem = Grid4.CtlText;
		}

		/// <summary>
		/// Defined Event Procedure OnColResize for control Grid4
		/// </summary>
		private void Grid4_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[4], Grid4, Text5);
		}

		/// <summary>
		/// Defined Event Procedure OnMouseDown for control Grid4
		/// </summary>
		private void Grid4_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[4], Grid4, Text5, this, "", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid4_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid4.GetTextForSumOfSelectedCells(true);
		}

		/// <summary>
		/// Handle Frm6_11_6's Grid4 on Scroll
		/// </summary>
		/// <param name="eventSender">Event sender</param>
		/// <param name="eventArgs">Event data</param>
		private void Grid4_Scroll(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid4, Btn_Gtx[4], Text5);
		}

		/// <summary>
		/// Defined Event Procedure GotFocus for control Grid4
		/// </summary>
		private void Grid4_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			// While the grid is drawing, focusing Grid4 from another tab brings its tab page into
			// view. WndSql is then cleared on every entry.
			if (Grid4.Redraw && SSTab1.SelectedTab.Name != "_SSTab1_TabPage3")
			{
				SSTab1.SelectedTab = SSTab1.TabPages["_SSTab1_TabPage3"];
			}
			GlobalConstants.WndSql = "";
			GridManager.Grd_Gfc(Grid4);
		}

		/// <summary>
		/// Defined Event Procedure KeyDownEvent for control Grid4
		/// </summary>
		private void Grid4_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int recnum;
			string columnDataField;
			// F12 on a cell with change history shows that history. The record key is the text of
			// the fdrpun.itmnum column before the first '-', trimmed, so "12 - Concrete" gives
			// "12".
			if (eventArgs.KeyCode == System.Windows.Forms.Keys.F12 && (Grid4.CurrentCellHasChangeHistory))
			{
				recnum = GridManager.GetColumnNumberOfField(Grid4, "fdrpun.itmnum");
				columnDataField = GridManager.GetFieldOfColumnNumber(Grid4, Grid4.Col);
				// Only entries whose key matches and whose DataField matches the current column's
				// field are kept.
				var unitsGridHistory = unitsGridHistories.FindAll(x => x.RecordKey == Grid4[Grid4.Row, recnum].Split('-')[0].Trim() && x.DataField == columnDataField);
				if (unitsGridHistory.Count > 0)
				{
					RecordHistory.ShowFieldHistory(unitsGridHistory, unitsGridHistory[0].DataField, "Bid Item", Grid4[Grid4.Row, recnum], "", this);
				}
				// The key is marked handled and the method returns even when no matching history
				// is found, so Grd_Dwn never sees F12 here.
				eventArgs.Handled = true;
				return;


			}
			// In column 1 these keys first set the job globals. When the job text evaluates to 0,
			// the message is shown and the method returns before Grd_Dwn, so the key is not
			// processed further.
			if (Grid4.Col == 1)
			{
				switch (eventArgs.KeyCode)
				{
					case System.Windows.Forms.Keys.MButton:
					case System.Windows.Forms.Keys.XButton1:
					case System.Windows.Forms.Keys.XButton2:
					case System.Windows.Forms.Keys.F4:
					case System.Windows.Forms.Keys.F5:
					case System.Windows.Forms.Keys.F6:
					case System.Windows.Forms.Keys.F9:
						GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
						if (GlobalConstants.JobAct == "0")
						{
							MBMessageBox.mbMsgBox("You need to first enter a job!");
							return;
						}
				
						GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString();
						GlobalConstants.WndSrc = 1;
						break;
				}
			}
			// F8 opens the pick list only when a single cell is selected. F8 over a range, like
			// every other key, goes to Grd_Dwn, followed by a security indicator update when
			// IsShowingSecurity is set.
			if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8 && Grid4.Col == Grid4.ColSel && Grid4.Row == Grid4.RowSel)
			{
				using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(dbs);
				}
			}
			else
			{
				int UMResult = 0;
				GridManager.Grd_Dwn(ref UMResult, 0, ref Changes, Grid4, Text5, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[4]);
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(Grid4);
				}
			}
		}
		/// <summary>
		/// Defined Event Procedure OnKeyPress for control Grid4
		/// </summary>
		private void Grid4_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int k = eventArgs.KeyChar;
			GridManager.Grd_Prs(ref k, Grid4, Text5, ref Changes, Btn_Gtx[4]);
		}

		/// <summary>
		/// Defined Event Procedure OnLeaveCell for control Grid4
		/// </summary>
		private void Grid4_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			string BidNum = String.Empty;
			string BidUntDsc = String.Empty;
			string SqlApp = String.Empty;
			// The lookup runs only in column 1 while the grid is redrawing, and only if the text
			// differs from the BidItem value saved on entry.
			if (Grid4.Col == 1 && Grid4.Redraw)
			{
				if (BidItem != Grid4[Grid4.Row, 1])
				{
					using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dictionary<string, string> parameters = new Dictionary<string, string>();
						// Both keys are numeric strings, the item number from the cell and the job
						// number from Text1[3].
						parameters.Add("itmnum", MBString.Str_Num_Val(Grid4[Grid4.Row, 1]).ToString());
						parameters.Add("recnum", MBString.Str_Num_Val(Text1[3].Text).ToString());
						SqlApp = MiddleMan.GetField(dbs, "biditm", "itmcde,untdsc", parameters);
						// The result is read as tab-separated pairs. The first value of each pair
						// goes to column 2 and the second to column 3, and if several pairs come
						// back only the last is kept. An empty result blanks both columns.
						while (SqlApp.Length > 0)
						{
							BidUntDsc = MBString.Str_Nxt_Str(1, ref SqlApp, "\t");
							BidNum = MBString.Str_Nxt_Str(1, ref SqlApp, "\t");
						}
						Grid4[Grid4.Row, 2] = BidUntDsc;
						Grid4[Grid4.Row, 3] = BidNum;
					}
				}
				// BidItem is refreshed even when no lookup ran, so the next comparison starts from
				// the current text.
				BidItem = Grid4.CtlText;
			}
			GridManager.Grd_Lvc(Grid4);
		}
		/// <summary>
		/// Defined Event Procedure Leave for control Grid4
		/// </summary>
		private void Grid4_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid4, Text5, Btn_Gtx[4]);
		}

		/// <summary>
		/// Defined Event Procedure RowColChange for control Grid4
		/// </summary>
		private void Grid4_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[4], Text5, Grid4, Text1[0].Enabled);
			// Skipped while the grid is not redrawing. Column 1 with a job sets the job filter and
			// WndSrc = 1. Another column with a job keeps JobAct but clears the filter and WndSrc.
			// With no job, all three are reset.
			if (Grid4.Redraw)
			{
				StatusBar1.Items[1].Text = Grid4.GetTextForSumOfSelectedCells(true);
				if (Grid4.Col == 1 && (Text1[3].Text) != "")
				{
					GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
					GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString();
					GlobalConstants.WndSrc = 1;
				}
				else if (Grid4.Col != 1 && (Text1[3].Text) != "")
				{
					GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
					GlobalConstants.WndSql = "";
					GlobalConstants.WndSrc = 0;
				}
				else
				{
					GlobalConstants.JobAct = "";
					GlobalConstants.WndSql = "";
					GlobalConstants.WndSrc = 0;
				}
			}
		}
		/// <summary>
		/// Defined Event Procedure Click for control Mnu_Context
		/// </summary>
		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (HelpManager helpManager = new HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}

		/// <summary>
		/// Defined Event Procedure Click for control Mnu_Copy
		/// </summary>
		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Captures the form text into CpyTxt and builds _copyUDMan from new UDFObject
			// instances, one per current user-defined field. Mnu_Paste_Click reads _copyUDMan, so
			// it depends on this having run.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			_copyUDMan = new UDFManager();
			foreach (var udf in _udfMan.UDFData)
			{
				var copyUDF = new UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox);
				_copyUDMan.UDFData.Add(copyUDF);
			}
		}

		/// <summary>
		/// Defined Event Procedure Click for control Mnu_Count
		/// </summary>
		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Rstrd = 0;
			using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Counts the records in the table named by ThsFle and reports the total.
				Rstrd = DBFunctions.Dbs_Rcd_Cnt(dbs, ThsFle);
				MBMessageBox.mbMsgBox(Rstrd.ToString() + " records found.");
			}
		}

		/// <summary>
		/// Defined Event Procedure Click for control Mnu_Delete
		/// </summary>
		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int result = 0;
			string sSQLDel = String.Empty;
			string sRecnum = String.Empty;

			// Returns without doing anything when the user lacks delete rights and the message has
			// been shown.
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
				return;
			// The form text is captured before the confirmation prompt, so it is taken even if the
			// user declines to delete.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			sRecnum = MBString.Str_Num_Val(Text1[0].Text).ToString();
			if (DBFunctions.Dbs_Cnf_Del()==true)
			{
				using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						// Rows keyed by this recnum are removed from seven child tables, then
						// attachments, then the parent record, all in one transaction. Commit
						// happens only if Dbs_Del_Rcd returns true, and only then is the form
						// moved to a new record.
						using (NorveTor.SQL.Transaction trans = dbs.BeginTransaction())
						{
							sSQLDel = "Select recnum from fdrpln Where recnum = " + sRecnum;
							MiddleMan.DeleteRecords(trans, sSQLDel);
							sSQLDel = "Select recnum from fdrpin where recnum = " + sRecnum;
							MiddleMan.DeleteRecords(trans, sSQLDel);
							sSQLDel = "Select recnum from fdrpmt where recnum = " + sRecnum;
							MiddleMan.DeleteRecords(trans, sSQLDel);
							sSQLDel = "Select recnum from fdrpeq where recnum = " + sRecnum;
							MiddleMan.DeleteRecords(trans, sSQLDel);
							sSQLDel = "Select recnum from fdrpsb where recnum = " + sRecnum;
							MiddleMan.DeleteRecords(trans, sSQLDel);
							sSQLDel = "Select recnum from fdrpun where recnum = " + sRecnum;
							MiddleMan.DeleteRecords(trans, sSQLDel);
							sSQLDel = "Select recnum from fdrpor where recnum = " + sRecnum;
							MiddleMan.DeleteRecords(trans, sSQLDel);
                            _dropMan.DeleteAttachments(trans);
							if (DBFunctions.Dbs_Del_Rcd(trans, ThsFle, sRecnum, "recnum", result))
							{
								trans.Commit();
								Mnu_New_Click(Mnu_New, eventArgs);
							}
						}
					}
					catch (SQLException exc)
					{
						Log.Exception(exc);
						MessageStrings.ShowSQLErrorMessage(exc.Message);
                        return;
                    }
				}
			}
		}
		/// <summary>
		/// Exit the screen
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Cancel keeps the form open. Yes saves, and the form stays open if the record is
			// still changed after the save. Any other answer closes without saving.
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case (int)DialogResult.Cancel :
					return;
				case (int)DialogResult.Yes :
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
						return;
					break;
			}
			this.Close();
		}
		/// <summary>
		/// Find a record
		/// </summary>
		public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// FndQry is -1 only while the Queries form is shown, and it is reset to 0 after
			// Frm_Shw_Frm returns. DlgTxt passes this form's table name.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(Common.Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}

		/// <summary>
		/// Job Incidents Button
		/// </summary>
		public void Mnu_Incidents_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The Incidents, Meetings and Orders menu items forward to Command1 buttons 1, 2 and
			// 3.
			Command1_Click(Command1[1], eventArgs);
		}

		/// <summary>
		/// Meetings Button
		/// </summary>
		public void Mnu_Meetins_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Command1_Click(Command1[2], eventArgs);
		}

		/// <summary>
		/// Defined Event Procedure Click for control Mnu_New
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Focus moves to the toolbar New button before its click handler runs.
			// Mnu_Delete_Click relies on this path to clear the form after a delete.
			FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}

		/// <summary>
		/// Defined Event Procedure Click for control Mnu_Notes
		/// </summary>
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The previous note text is kept so DisplayImportantNote can compare it with the
			// edited note. When important-note popups are turned off, the panel is hidden instead.
			string OldTemp = Text1[14].Text;
			FormManager.Frm_Edt_Nte(Text1[14], ref Changes);
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(OldTemp);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}

		/// <summary>
		/// Job P/O and Shipments Button
		/// </summary>
		public void Mnu_Orders_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Command1_Click(Command1[3], eventArgs);
		}

		/// <summary>
		/// Paste Copied Properties
		/// </summary>
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// After pasting CpyTxt, BidItem is resynced so Grid4_LeaveCell does not treat the
			// pasted value as an edit. Check1[2] is cleared and attachments are reassigned to the
			// current job, record and Text1[1].
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			BidItem = Grid4.CtlText;
			Check1[2].CheckState = CheckState.Unchecked;
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

			// Copied user-defined values are matched by TableDotField. Copied fields with no match
			// in the current set are skipped.
			foreach (UDFObject udfColumn in _copyUDMan.UDFData)
			{
				var udfMatch = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				if (udfMatch != null)
					udfMatch.Value = udfColumn.Value;
			}

			_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				// The custom fields screen opens only for a bolted entry screen that has at least
				// one field.
				ShowCustomFieldsScreen(true, false);
			}
		}

		/// <summary>
		/// pop-up buttons for all tabs
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The selected tab chooses the grid, text box and button. The sender's position in
			// Mnu_Pop chooses the action: 0 is Grd_Wnd, 1 sends an F6 keystroke, 2 opens the pick
			// list, and any other position, including -1 for an unknown sender, goes to Grd_Btn. A
			// tab name not listed does nothing.
			string SSTab1Rec = SSTab1.SelectedTab.Name;
			int Index;
			object[] Pop;
			switch (SSTab1Rec)
			{
				case "_SSTab1_TabPage0" :
					Grid1.Refresh();
					Pop = Mnu_Pop;
					Index = Array.IndexOf(Pop, eventSender);
					switch (Index)
					{
						case 0 :
							GridManager.Grd_Wnd(Grid1, Text2, ref Changes); 
							break;
						case 1 :
							System.Windows.Forms.SendKeys.Send("{F6}");
							break;
						case 2 :
							using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
							{ 
								Pick_List(dbs);
							}
							break;
						default:
							Pop = Mnu_Pop;
							GridManager.Grd_Btn(Grid1, Array.IndexOf(Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]); 
							break;
					} 
					GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1); 
					break;
				case "_SSTab1_TabPage1" :
					Grid2.Refresh();
					Pop = Mnu_Pop;
					Index = Array.IndexOf(Pop, eventSender);
					switch (Index)
					{
						case 0 :
							GridManager.Grd_Wnd(Grid2, Text3, ref Changes); 
							break;
						case 1 :
							System.Windows.Forms.SendKeys.Send("{F6}");
							break;
						case 2 :
							using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
							{
								Pick_List(dbs);
							}
							break;
						default:
							Pop = Mnu_Pop;
							GridManager.Grd_Btn(Grid2, Array.IndexOf(Pop, eventSender), ref Changes, Text3, Btn_Gtx[2]); 
							break;
					} 
					GridManager.Grd_Pop_Fcs(TextPop, Text3, Grid2); 
					break;
				case "_SSTab1_TabPage2" :
					Grid3.Refresh();
					Pop = Mnu_Pop;
					Index = Array.IndexOf(Pop, eventSender);
					switch (Index)
					{
						case 0 :
							GridManager.Grd_Wnd(Grid3, Text4, ref Changes); 
							break;
						case 1 :
							System.Windows.Forms.SendKeys.Send("{F6}");
							break;
						case 2 :
							using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
							{
								Pick_List(dbs);
							}
							break;
						default:
							Pop = Mnu_Pop;
							GridManager.Grd_Btn(Grid3, Array.IndexOf(Pop, eventSender), ref Changes, Text4, Btn_Gtx[3]); 
							break;
					} 
					GridManager.Grd_Pop_Fcs(TextPop, Text4, Grid3); 
					break;
				case "_SSTab1_TabPage3" :
					Grid4.Refresh();
					Pop = Mnu_Pop;
					Index = Array.IndexOf(Pop, eventSender);
					switch (Index)
					{
						case 0 :
							// On Grid4's tab, Grd_Wnd needs a job. The missing-job return also
							// skips Grd_Pop_Fcs.
							if (Text1[3].Text == "")
							{
								MBMessageBox.mbMsgBox("A job has not been selected!");
								return;
							}
							GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
							GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString();
							GridManager.Grd_Wnd(Grid4, Text5, ref Changes); 

							break;
						case 1 :
							System.Windows.Forms.SendKeys.Send("{F6}");
							break;
						case 2 :
							using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
							{
								Pick_List(dbs);
							}
							break;
						default:
							Pop = Mnu_Pop;
							GridManager.Grd_Btn(Grid4, Array.IndexOf(Pop, eventSender), ref Changes, Text5, Btn_Gtx[4]); 
							// The button may change the current cell's text, so BidItem is
							// resynced.
							BidItem = Grid4.CtlText;
							break;
					} 
					GridManager.Grd_Pop_Fcs(TextPop, Text5, Grid4); 
					break;
			}
		}

		/// <summary>
		/// printing button
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The record number is read before saving. If it evaluates to 0 after a Yes save,
			// lastNewRecordNumber is used instead, so a new record saved as 57 prints with
			// "fldrpt.recnum,57".
			string recText = Text1[0].Text;
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case (int)DialogResult.Cancel :
					return;
				case (int)DialogResult.Yes :
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
						return;
					if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
					break;
			}
			GlobalConstants.PrtRecNum = "fldrpt.recnum," + recText;
			// The three report menu values are set before ReportPrinting is shown.
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 11;
			GlobalConstants.RptMn3 = 6;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
		}

		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The save prompt works as in Mnu_Exit_Click. After it, the record from Frm_Lst_Rcd is
			// displayed, using LstRcd by reference, and the form moves on with Frm_Nxt_Tab.
			int iMbCode = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch (iMbCode)
			{
				case (int)DialogResult.Cancel :
					return;
				case (int)DialogResult.Yes :
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
						return;
					break;
			}
			using (NorveTor.SQL.Connection dbs = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(dbs, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}

		#endregion
	}
}
