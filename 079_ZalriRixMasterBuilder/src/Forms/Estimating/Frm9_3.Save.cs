/*
 * Saves an assembly record and handles editing on the assembly form's header text boxes, its parts
 * grid (Grid1) and its cost/markup/selling grid (Grid2). Mnu_Save_Click runs a chain of checks:
 * the assembly number, security, the text fields, the grid and the custom fields. It then writes
 * the header, the part rows, the Grid2 values, the attachments and the custom fields inside one
 * transaction, and clears the change flags only after commit. The text and grid handlers share the
 * Changes counter by reference and use LstFcs to decide whether leave processing runs.
 * Ok_To_Edit_Cell limits which Grid2 cells can be edited, and most Grid2 handlers check it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_3 : VbxForm
	{

		// ********************************************************
		// SAVE Event - Move screen to database

		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Holds the assembly number parsed once for the custom-field check; the other checks
			// parse Text1[0] again.
			decimal dec_PN = default(decimal);
			int Indx = 0;
			int WdtRows = 0;
			// Str_Num_Val giving 0 stops the save, whether the box is empty, non-numeric or holds
			// zero.
			if (MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
				MBMessageBox.mbMsgBox("There is no valid assembly number to save.");
				return;
			}
			dec_PN = MBString.Str_Num_Val(Text1[0].Text);
			// A true result from Sec_Msg for the current user and FrmSave ends the save before any
			// field is checked.
			if (System.Convert.ToBoolean(ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)))
			{
				return;
			}
			// The two checks use opposite conventions: Frm_Vfy_Txt returning 0 fails, while
			// Dbs_Grd_Vld returning nonzero fails.
			if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, MBString.Str_Num_Val(Text1[0].Text)) == 0)
			{
				return;
			}
			if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
			{
				return;
			}
			var invalidDateTableDotFields = string.Empty;
			// Custom-field data is loaded only when empty, so entries already held in _udfMan are
			// kept rather than reloaded.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			}
			if (_udfMan.UDFData.Count > 0)
			{
                // A visible custom-fields panel is verified in place and focus then returns to
                // this form; otherwise the entries are checked without UI, and on failure the
                // custom-fields screen opens flagged as holding an invalid entry.
                if (customFields != null && customFields.Visible)
                {
                    customFields.Focus();
                    if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(customFields, dec_PN) == 0)
                    {
                        return;
                    }
                    Focus();
                }
                else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
                {
                    UserDefinedFields.DefInstance.HasInvalidEntry = true;
                    ShowCustomFieldsScreen(false, true);
                    return;
                }
			}
			// The out value names the table.field of the missing required entry; a visible
			// bolted-on panel focuses that field itself, otherwise the separate screen receives
			// it.
			if (!ZalriRix.MasterBuilder.UIManagement.FormManager.HasUDFRequiredFields(_udfMan, MBString.Str_Num_Val(Text1[0].Text), out invalidDateTableDotFields))
			{
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.MissingTableDotField = invalidDateTableDotFields;
                    customFields.Focus();
                    customFields.SetFocusToMissingRequiredField();
                    return;
                }
                UserDefinedFields.DefInstance.MissingTableDotField = invalidDateTableDotFields;
                ShowCustomFieldsScreen(false, true);
				return;
			}
			// One connection serves both the total calculation and the save transaction.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Totals are recalculated first so the values written below match the grids.
				Clc_Ttl(connection);
				// Date and user are stamped into the text boxes before the form is handed to
				// Dbs_Sav_Frm, so they go out with the header.
				Text1[28].Text = MBDate.CurDte();
				Text1[30].Text = GlobalConstants.CurUsr;
				decimal lastRecord = 0;
				try
				{
					// All writes below share this transaction; an SQLException from any of them
					// shows the message and returns before Commit, and Changes stays set.
					using (Transaction transaction = connection.BeginTransaction())
					{
						string recId = string.Empty;
						// Save the information
						lastRecord = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, "", out recId);
						// Returning here skips Commit and leaves Changes untouched, so the form
						// still counts as modified.
						if (lastRecord == 0)
						{
							return;
						}
						// Rows 1 through Fnd_Lst(Grid1) are normalised: a single space in column 1
						// becomes "L" and two spaces become "R" before the grid is saved.
						for (int iterator = 1; iterator <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); iterator++)
						{
							if (Grid1.get_TextMatrix(iterator, 1) == " ")
							{
								Grid1.set_TextMatrix(iterator, 1, "L");
							}
							if (Grid1.get_TextMatrix(iterator, 1) == "  ")
							{
								Grid1.set_TextMatrix(iterator, 1, "R");
							}
						}

						// Each saved part row is tied to the header through both recId (_idref)
						// and the record number (recnum).
						var contextForGrid = new Dictionary<string, string>();
						contextForGrid.Add("_idref", recId);
						contextForGrid.Add("recnum", lastRecord.ToString());
						ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(transaction, "asmprt", Grid1, contextForGrid);
						// The Grid2 values are written only when that grid has at least one row.
						if (ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid2) > 0)
						{
							// Values are collected from index 11. Rows 1–9 give columns 2–4, which
							// is 27 values in slots 11–37. Rows 10–12 give columns 1–4, which is
							// 12 values in slots 38–49. Rows 13–14 give columns 2–4, which is 6
							// values in slots 50–55. For example, row 10 fills 38–41, which map to
							// tvltim, tvlcst, tvlmrk and tvlsel.
							string[] GrdSQL = new string[64];
							int[] GrdNum = new int[64];
							Indx = 11;
							for (int iterator2 = 1; iterator2 <= 14; iterator2++)
							{
								// WdtRows is the first column read: 1 (time) only for rows 10–12,
								// 2 (cost) for every other row.
								if (iterator2 < 10)
								{
									WdtRows = 2;
								}
								else if (iterator2 == 13 || iterator2 == 14)
								{
									WdtRows = 2;
								}
								else
								{
									WdtRows = 1;
								}
								for (int iterator3 = WdtRows; iterator3 <= 4; iterator3++)
								{
									GrdSQL[Indx] = Grid2.get_TextMatrix(iterator2, iterator3);
									Indx++;
								}
							}
							// Columns 1–4 hold time, cost, markup and selling, matching the
							// Show_Status prompts. Rows 15–16 supply columns 1, 2 and 4, and rows
							// 17–18 supply only column 4, all read directly from the grid.
							var listOfRecords = new List<RecordDataInfo>
							{
								new RecordDataInfo("matcst", GrdSQL[11]),
								new RecordDataInfo("matmrk", GrdSQL[12]),
								new RecordDataInfo("matsel", GrdSQL[13]),
								new RecordDataInfo("labcst", GrdSQL[14]),
								new RecordDataInfo("labmrk", GrdSQL[15]),
								new RecordDataInfo("labsel", GrdSQL[16]),
								new RecordDataInfo("eqpcst", GrdSQL[17]),
								new RecordDataInfo("eqpmrk", GrdSQL[18]),
								new RecordDataInfo("eqpsel", GrdSQL[19]),
								new RecordDataInfo("subcst", GrdSQL[20]),
								new RecordDataInfo("submrk", GrdSQL[21]),
								new RecordDataInfo("subsel", GrdSQL[22]),
								new RecordDataInfo("othcst", GrdSQL[23]),
								new RecordDataInfo("othmrk", GrdSQL[24]),
								new RecordDataInfo("othsel", GrdSQL[25]),
								new RecordDataInfo("tp6cst", GrdSQL[26]),
								new RecordDataInfo("tp6mrk", GrdSQL[27]),
								new RecordDataInfo("tp6sel", GrdSQL[28]),
								new RecordDataInfo("tp7cst", GrdSQL[29]),
								new RecordDataInfo("tp7mrk", GrdSQL[30]),
								new RecordDataInfo("tp7sel", GrdSQL[31]),
								new RecordDataInfo("tp8cst", GrdSQL[32]),
								new RecordDataInfo("tp8mrk", GrdSQL[33]),
								new RecordDataInfo("tp8sel", GrdSQL[34]),
								new RecordDataInfo("tp9cst", GrdSQL[35]),
								new RecordDataInfo("tp9mrk", GrdSQL[36]),
								new RecordDataInfo("tp9sel", GrdSQL[37]),
								new RecordDataInfo("tvltim", GrdSQL[38]),
								new RecordDataInfo("tvlcst", GrdSQL[39]),
								new RecordDataInfo("tvlmrk", GrdSQL[40]),
								new RecordDataInfo("tvlsel", GrdSQL[41]),
								new RecordDataInfo("tchtim", GrdSQL[42]),
								new RecordDataInfo("tchcst", GrdSQL[43]),
								new RecordDataInfo("tchmrk", GrdSQL[44]),
								new RecordDataInfo("tchsel", GrdSQL[45]),
								new RecordDataInfo("asttim", GrdSQL[46]),
								new RecordDataInfo("astcst", GrdSQL[47]),
								new RecordDataInfo("astmrk", GrdSQL[48]),
								new RecordDataInfo("astsel", GrdSQL[49]),
								new RecordDataInfo("msccst", GrdSQL[50]),
								new RecordDataInfo("mscmrk", GrdSQL[51]),
								new RecordDataInfo("mscsel", GrdSQL[52]),
								new RecordDataInfo("ovhcst", GrdSQL[53]),
								new RecordDataInfo("ovhmrk", GrdSQL[54]),
								new RecordDataInfo("ovhsel", GrdSQL[55]),
								new RecordDataInfo("prmtim", Grid2.get_TextMatrix(15, 1)),
								new RecordDataInfo("prmcst", Grid2.get_TextMatrix(15, 2)),
								new RecordDataInfo("prmsel", Grid2.get_TextMatrix(15, 4)),
								new RecordDataInfo("addtim", Grid2.get_TextMatrix(16, 1)),
								new RecordDataInfo("addcst", Grid2.get_TextMatrix(16, 2)),
								new RecordDataInfo("addsel", Grid2.get_TextMatrix(16, 4)),
								new RecordDataInfo("cpmsel", Grid2.get_TextMatrix(17, 4)),
								new RecordDataInfo("cadsel", Grid2.get_TextMatrix(18, 4))
							};
							// Passes the Grid2 values as column/value pairs for the assemb row
							// whose recnum equals lastRecord, inside the same transaction.
							MiddleMan.IsUpdatedRecord(transaction, "assemb", listOfRecords, lastRecord.ToString(), "recnum");
						}
						// Attachments and custom fields are re-parented to lastRecord before their
						// Save calls, so a newly assigned record number reaches them.
						_dropMan.UpdateAttachments(lastRecord, lastRecord);
						_dropMan.Save(transaction);
						_udfMan.UpdateParentRecord(lastRecord);
						_udfMan.Save(transaction, recId);
						// Commit comes only after every write above, so any failure leaves it
						// unreached.
						transaction.Commit();
						// If the pending invalid-data entry refers to this record, it is marked
						// resolved by replacement with the same record.
						if (invalidData?.Record == lastRecord.ToString())
						{
							invalidData.Replacement = invalidData.Record;
							invalidData.Resolution = InvDataResoltuion.Replace;
						}
					}
				}
				catch (SQLException ex)
				{
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}

				// -1 is the form's true value; the new-assembly message runs only after a
				// successful commit.
				if (GlobalConstants.AssNew == -1)
				{
					ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm_AssNewMsg(lastRecord);
				}
				// Change tracking is cleared only on success, so a failed save still prompts as
				// unsaved.
				Changes = 0;
				_udfMan.Changes = false;
				// Unless Aply is -1, the form is cleared for a new entry. When OnlFrm is nonzero,
				// the saved number is passed back through DlgTxt and the form exits; with Aply at
				// -1 the saved record stays on screen.
				if (Aply != -1)
				{
					Mnu_New_Click(Mnu_New, eventArgs);
					if (OnlFrm != 0)
					{
						GlobalConstants.DlgTxt = lastRecord.ToString();
						Mnu_Exit_Click(Mnu_Exit, eventArgs);
					}
				}
			}
		}

		// ********************************************************
		// SAVE TEMPLATE Event

		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Stores the current screen, including custom fields, as a template under the "M9M3"
			// key.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sve_Tmp(this, "M9M3", _udfMan);
		}

		// ********************************************************
		// CALLS TEMPLATE Event

		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// TmpltFrm must be set before the Templates screen opens; a non-empty DlgTxt
			// afterwards is taken as the chosen template.
			GlobalConstants.TmpltFrm = "M9M3";
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt.Length > 0)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Tmp(this, "M9M3", GlobalConstants.DlgTxt, ref Changes, _udfMan);
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Arw(Grid1, 1, false, false);
				DisplayImportantNote("");
				// After a template load, attachments are re-owned to whatever number now sits in
				// Text1[0].
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}
			}
			// With no templates, the menu entry is disabled.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}

		// ********************************************************
		// Undo Event - Erase changes to current field

		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The grid editor boxes restore their cell through Grd_Ctl; any other focused control
			// gets a Ctrl+Z keystroke.
			switch(ActiveControl.Name.ToUpper())
			{
				case "TEXT2" :
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
					break;
				case "TEXT4" :
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid2, Text4, 90, 2);
					break;
				default:
					SendKeys.Send("^Z");
					break;
			}
		}

		// ********************************************************
		// Change TAB Event

		private void SSTab1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Tab 0 (parts) enables calculate and formulas, tab 1 (Grid2) enables only flat-rate
			// calculation, and tab 2 disables all three and focuses Text1[7].
			switch(SSTab1.SelectedIndex)
			{
				case 0 :
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
					Mnu_Calculate.Enabled = true;
					mnu_IncFormula.Enabled = true;
					Mnu_CalcFlatRate.Enabled = false;
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
					break;
				case 1 :
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
					Mnu_Calculate.Enabled = false;
					mnu_IncFormula.Enabled = false;
					Mnu_CalcFlatRate.Enabled = true;
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid2);
					break;
				case 2 :
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);
					Mnu_Calculate.Enabled = false;
					mnu_IncFormula.Enabled = false;
					Mnu_CalcFlatRate.Enabled = false;
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[7]);
					break;
			}
			// The new index is recorded after the switch runs, so it is available for the next
			// change.
			SSTab1PreviousTab = SSTab1.SelectedIndex;
		}

		// ********************************************************
		// Change TEXT Event

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Clearing LstFcs lets the matching Leave handler do its work; entering Text1[27]
			// brings tab 1 forward when that page's parent is visible.
			LstFcs = 0;
			if (Array.IndexOf(Text1, eventSender) == 27)
			{
				if (_SSTab1_TabPage1.Parent.Visible)
				{
					if (SSTab1.SelectedIndex != 1)
					{
						SSTab1.SelectedIndex = 1;
					}
				}
			}
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			// KeyData combines key and modifiers; dividing by 65536 keeps only the modifier bits,
			// so Shift gives 1, Ctrl gives 2 and Alt gives 4. For example, Ctrl+S is 0x20053 /
			// 65536 = 2.
			int Shift = (int) eventArgs.KeyData / 65536;
            // In history mode every key is swallowed, and only F12 on a box with change history
            // opens that field's history.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxTextBox sendingTextBox = (VbxTextBox)eventSender;
                    var tableId = MBString.Str_Num_Val(Text1[0].Text);
                    RecordHistory.ShowFieldHistory(headerHistories, sendingTextBox.DataField, "Assembly", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
			LstFcs = 0;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			// Frm_Txt_Lng sets KeyAscii to 0 to reject a key, which marks the event handled and
			// blanks KeyChar.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// LstFcs of -1 skips leave processing once and re-arms it by resetting to 0.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				if (System.Windows.Forms.Form.ActiveForm != null)
				{
					// The record lookup runs only when this form is the active one (compared by
					// caption), Text1[0] was the box left, and it holds a positive number while
					// enabled.
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == ActiveForm.Text)
					{
						if (Array.IndexOf(Text1, eventSender) == 0)
						{
							if (MBString.Str_Num_Val(Text1[0].Text) > 0)
							{
								if (Text1[0].Enabled)
								{
                                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                    {
                                        // Loads the typed assembly number with a short-lived
                                        // connection, then moves to the next tab.
                                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[Array.IndexOf(Text1, eventSender)].Text));
                                    }
									ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
								}
							}
						}
					}
				}
			}
		}

		// ********************************************************
		// Change GRID Event

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			int Shift = (int) eventArgs.KeyData / 65536;
            // 119 is Keys.F8; with a single cell selected it opens the parts pick list, and any
            // other key or a multi-cell selection goes to Grt_Dwn.
            if (KeyCode == 119 && 
                Grid1.Col == Grid1.ColSel && 
                Grid1.Row == Grid1.RowSel)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pick_List(connection);
                }
            }
            else
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
            }
		}

		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            // A connection is opened for each key press because Grd_Prt needs one to process the
            // keystroke.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
		}

		// ********************************************************
		// Change GRID2 Event

		private void Grid2_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Grid2 handlers test Ok_To_Edit_Cell so locked cells never get the editor box.
			if (Ok_To_Edit_Cell())
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dbc(Grid2, Text4);
			}
		}

		private void Grid2_EnterCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Ok_To_Edit_Cell())
			{
				Show_Status(Grid2.Row, Grid2.Col);
			}
			else
			{
				StatusBar1.Items[0].Text = "";
			}
			Set_Color();
		}

		private void Grid2_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Ok_To_Edit_Cell())
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Col_Sze(Btn_Gtx[2], Grid2, Text4);
			}
		}

		private void Grid2_Scroll(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Ok_To_Edit_Cell())
			{
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text4);
			}
		}

		private void Grid2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			Set_Color();
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(Grid2);
		}

		private void Grid2_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			if (Ok_To_Edit_Cell())
			{
				int tmpSendKeys = 0;
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Dwn(ref tmpSendKeys, -1, ref Changes, Grid2, Text4, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[2]);
			}
			else
			{
				// On a locked cell the key is blocked by disabling the current cell.
				Grid2.CurrentCellEnabled = false;
			}
		}

		private void Grid2_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Enter (13) is still processed on locked cells; other keys there are blanked.
			if (Ok_To_Edit_Cell() || eventArgs.KeyChar == 13)
			{
				int KeyAscii = eventArgs.KeyChar;
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prs(ref KeyAscii, Grid2, Text4, ref Changes, Btn_Gtx[2]);
			}
			else
			{
				eventArgs.KeyChar = '\0';
			}
		}

		private void Grid2_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			// While GridReset is set, leaving a cell does nothing. With a single editable cell
			// selected the edit is committed through Grd_Lvc; a multi-cell selection or a locked
			// cell only resets the colours.
			if (!GridReset)
			{
				if (Ok_To_Edit_Cell())
				{
					if (Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
					{
						ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(Grid2);
					}
					else
					{
						Reset_Color();
					}
				}
				else
				{
					Reset_Color();
				}
			}
		}

		private void Grid2_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			// Status panel 1 shows the sum of the selected Grid2 cells.
			StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
		}

		private void Grid2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(Grid2, Text4, Btn_Gtx[2]);
		}

		private void Grid2_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Chg(Btn_Gtx[2], Text4, Grid2, true);
			StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
			Show_Status(Grid2.Row, Grid2.Col);
			Set_Color();
		}

		private void Grid2_ClickEvent(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Ok_To_Edit_Cell())
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid2);
			}
			else
			{
				Set_Color();
			}
		}

		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (System.Windows.Forms.Form.ActiveForm != null)
			{
				if (this.Text == ActiveForm.Text)
				{
					// Labor-part import is unsuppressed and laborPartNumber emptied only while the
					// two Grid1 leave handlers run, in that order, then suppressed again.
					mSuppressGridImportLaborPart = false;
					laborPartNumber = string.Empty;
					Grid1_LeaveCellSpecial(Grid1, eventArgs);
					Grid1_LeaveCell(Grid1, eventArgs);
					mSuppressGridImportLaborPart = true;
				}
			}
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text4_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Text4.Enabled)
			{
				// The editor text is copied into the Grid2 cell only while the box is enabled.
				Grid2.CtlText = Text4.Text;
			}
		}

		private void Text4_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Fcs(Grid2, Text4);
		}

		private void Text4_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Dwn(Grid2, Text4, KeyCode, ref Changes);
		}

		private void Text4_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prt(connection, Grid2, Text4, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
		}

		private void Text4_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons values sit at 0x100000 and up; dividing by 1048576 gives Left 1, Right
			// 2 and Middle 4.
			int Button = (int) eventArgs.Button / 1048576;
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text4, Grid2, this, "7,8,9,10,11,12,13,14,15,16,17,18,19", ref TextPop);
		}

		/// <summary>
		/// Picks a prompt by column: 1 is time and 2 is cost (rows 10–14 only), while 3 (markup)
		/// and 4 (selling) prompt for rows below 15. Any other cell clears the status text.
		/// </summary>
		private void Show_Status(int Row, int Col)
		{
			string Txt = string.Empty;
			switch(Col)
			{
				case 1 :
					switch(Row)
					{
						case 10 :
							Txt = "Enter the travel time in minutes"; 
							break;
						case 11 :
							Txt = "Enter the technician's allotted time in minutes"; 
							break;
						case 12 :
							Txt = "Enter the assistant's allotted time in minutes"; 
							break;
					} 
					break;
				case 2 :
					switch(Row)
					{
						case 10 :
							Txt = "Enter the cost of travel"; 
							break;
						case 11 :
						case 12 :
							Txt = "Enter the labor rate"; 
							break;
						case 13 :
							Txt = "Enter miscellaneous costs"; 
							break;
						case 14 :
							Txt = "Enter overhead costs"; 
							break;
					} 
					break;
				case 3 :
					if (Row < 15)
					{
						Txt = "Enter the markup rate(%)"; 
					} 
					break;
				case 4 :
					if (Row < 15)
					{
						Txt = "Enter the selling price"; 
					} 
					break;
			} 
			StatusBar1.Items[0].Text = Txt;
		}

		private void Text4_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (System.Windows.Forms.Form.ActiveForm != null)
			{
				if (this.Text == ActiveForm.Text)
				{
					Grid2_LeaveCell(Grid2, eventArgs);
				}
			}
			// Grid2 leave processing runs only when this form is the active one; the editor is
			// then detached from Grid2 through Grt_Lfc.
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Lfc(Text4, Grid2, Btn_Gtx[2]);
			Text2.Visible = false;
		}

		private void Pick_List(Connection connection)
		{
			string ColWdt = string.Empty;
			int Col = 0;
			int OnlMde = 0;
			int Com2 = 0;
			int Val1N0 = 0;
			string SttFld0 = string.Empty;
			string SttFld1 = string.Empty;
			string SttFld2 = string.Empty;
			string SttFld3 = string.Empty;
			string SttFld5 = string.Empty;
			int Val2N0 = 0;
			int Val2N1 = 0;
			decimal Val2N2 = default(decimal);
			int Val2N3 = 0;
			// WndSql is cleared first; the pick list runs only on tab 0 when Grid1 allows it.
			GlobalConstants.WndSql = "";
			if (SSTab1.SelectedIndex == 0)
			{
				if (Grid1.Picklist)
				{
					if (Mnu_Prt_Nte.Checked)
					{
						// Pairs of grid column number and field name for Pck_Prt; when the notes
						// menu is checked, column 14 (ntetxt) is added.
						ColWdt = "1,grdarw,3,prtnme,4,alpnum,5,prtunt,6,labunt,7,prtcst,10,cstcde,11,csttyp,12,prttsk,14,ntetxt";
					}
					else
					{
						ColWdt = "1,grdarw,3,prtnme,4,alpnum,5,prtunt,6,labunt,7,prtcst,10,cstcde,11,csttyp,12,prttsk";
					}
					GlobalConstants.WndTbl = "tkfprt";
					GlobalConstants.PckLst = -1;
					// The Lookup dialog is modal, and its choice comes back in DlgTxt for Pck_Prt
					// to place into Grid1 starting at column 2.
					using (var screen = new ZalriRix.MasterBuilder.Forms.Common.Lookup())
                        screen.ShowDialog(this);
					Col = 2;
					OnlMde = -1;
					Com2 = -1;
					ZalriRix.MasterBuilder.UIManagement.GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, ColWdt, Val1N0, SttFld0, SttFld1, SttFld2, SttFld3, SttFld5, OnlMde, Com2, Val2N0, Col, Val2N1, Val2N2, Val2N3, ref Changes);
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Arw(Grid1, 1, false, false);
					ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
				}
			}
		}

		/// <summary>
		/// Editable Grid2 cells are column 1 in rows 10–12, column 2 in rows 10–14, columns 3–4 in
		/// rows 1–14, and columns 5–6 in any row. For example, row 5 column 2 gives false, while
		/// row 5 column 3 gives true.
		/// </summary>
		private bool Ok_To_Edit_Cell()
		{
			bool Allow = false;
			switch(Grid2.Col)
			{
				case 1 :
					if (Grid2.Row > 9 && Grid2.Row < 13)
					{
						Allow = true;
					} 
					break;
				case 2 :
					if (Grid2.Row > 9 && Grid2.Row < 15)
					{
						Allow = true;
					} 
					break;
				case 3 :
				case 4 :
					if (Grid2.Row > 0 && Grid2.Row < 15)
					{
						Allow = true;
					} 
					break;
				case 5 :
				case 6 :
					Allow = true;
					break;
			}
			return Allow;
		}
	}
}
