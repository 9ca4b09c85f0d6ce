/*
 * Handles keyboard, focus, mouse and drag events for the payroll record entry form's text boxes
 * and its two grid editors, plus helpers for accrual repair, pre-note checking and moving a record
 * between quarters. The indexed Text1 boxes hold header fields, while Text2 and Text3 act as
 * in-cell editors for Grid1 and Grid2 and hand their events to GridManager together with the
 * shared Changes flag. Leaving a Text1 box triggers field-specific follow-up such as loading a
 * record, applying employee defaults, checking dates or recalculating Grid1. UpdateQTD runs inside
 * a caller's transaction and moves earnings from the stored quarter to the one typed in Text1[12]
 * across empqtd, employ and payrec.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.DataObjects.Payroll;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.RefreshProcessing;
using ZalriRix.Besmart.JSONDataObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.Besmart.JSONDataObjects.Common;
using ZalriRix.MasterBuilder.RefreshProcessing.RecordsToRefreshData;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.TabEngine;
using ZalriRix.MasterBuilder.UIManagement.TabEngine.MultiColumnPickList;
using ZalriRix.DataAccess.DataObjectModels.BaseObjects;
using ZalriRix.DataAccess.DataObjectModels.Csm;
using ZalriRix.Besmart.JSONDataObjects.Common.Crosscut;
using ZalriRix.Besmart.Types.Common;
using ZalriRix.Besmart.Types.Payroll;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.PayrollCloseMonth;
using ZalriRix.DataAccess.PayrollClosingProcess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.RefreshProcessing.RecordsToRefreshData.Billing;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess.ER;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Data.DataObjects;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using Sage.ER.Indicators.Models;
using Sage.ER.Indicators.Proxy.WebApodaca;
using ZalriRix.Besmart.JSONDataObjects.Financial;
using ZalriRix.Besmart.Types.FinancialBusinessTypes;
using ZalriRix.DataAccess.IntegrationDataCollectorCrossCut;
using ZalriRix.MasterBuilder.RefreshProcessing.RecordsToRefreshData.CommonFunctions;
using ZalriRix.DataAccess.DataObjectModels.BaseObjects.SecurityModules.CompanySecurity;
using ZalriRix.Besmart.Types.WIP;
using ZalriRix.FinancialFunctions.Foundation.WIP.Types;
using Sage.BankingCloud.Client;
using Sage.BankingCloud.Client.Models.Requests;
using Sage.BankingCloud.Client.Models.Responses;
using ZalriRix.BusinessLogic.PayrollClosingProcess;
using ZalriRix.DataAccess.ER.APC;
using ZalriRix.DataAccess.PayGroup.DataProviders;
using ZalriRix.DataAccess.SnapShot;
using ZalriRix.IntegrationDataCollector.CrossCut.DataProcessors;
using ZalriRix.MasterBuilder.Common.FocusableControls;
using ZalriRix.MasterBuilder.Forms.Payroll.BIApp;
using ZalriRix.MasterBuilder.UIManagement.TabEngine.Enums;
using ZalriRix.DateUtilities;
using MBMessageBox = ZalriRix.Messaging.MBMessageBox;


namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_2
		: VbxForm
	{
		/// <summary>
		/// Runs before the common key filter. A digit, or a backspace (code 8) while the box has
		/// text, typed into the ACA hours boxes (44, 45) or the federal overtime boxes (51, 52)
		/// while their override box is unchecked, first asks the user to confirm switching that
		/// pair to manual values. Confirming turns the override on and marks both boxes of the
		/// pair. Declining sets the key code to zero so the keystroke is swallowed.
		/// </summary>
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			VbxTextBox tbx = (VbxTextBox)eventSender;
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);

			if (tbx.Index == 44 || tbx.Index == 45)
			{
				if (!this.chkACAOverride.Checked)
				{
					if (char.IsDigit(eventArgs.KeyChar) || (KeyAscii == 8 && tbx.Text.Length > 0))
					{
						//1 – Lock out program calculation for custom changes @TCCN19301602
						string sMsg = "Reminder: You are overriding a calculated amount. The program will no longer automatically compute the value for the ACA Hours fields from the Timecard lines." + "\n\n" + "Do you want to continue?";
						if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(sMsg, 260) == MsgResponse.Yes)
						{
							chkACAOverride.Checked = true;
							Text1[44].ForeColor = Color.Red;
							Text1[45].ForeColor = Color.Red;
							// The status text must contain a semicolon. The part before it is kept
							// and the override hint replaces the rest.
							int iPos = StatusBar1.Items[0].Text.IndexOf(';');
							StatusBar1.Items[0].Text = StatusBar1.Items[0].Text.Substring(0, iPos) + ". (Overridden values are displayed in red; press Delete key to remove override.)";
						}
						else
						{
							// Zero is the rejection marker. It survives the call below and makes
							// the handler set Handled.
							KeyAscii = 0;
						}

					}
				}
			}

			if (tbx.Index == 51 || tbx.Index == 52)
			{
				if (!this.chkFedOvtOverride.Checked)
				{
					if (char.IsDigit(eventArgs.KeyChar) || (KeyAscii == 8 && tbx.Text.Length > 0))
					{
						//1 – Lock out program calculation for custom changes @TCCN19081303
						string sMsg = "Reminder: You are overriding a calculated amount. The program will no longer automatically compute the value for the Federal Overtime fields from the Timecard lines." + "\n\n" + "Do you want to continue?";
						if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(sMsg, 260) == MsgResponse.Yes)
						{
							chkFedOvtOverride.Checked = true;
							Text1[51].ForeColor = Color.Red;
							Text1[52].ForeColor = Color.Red;
							int iPos = StatusBar1.Items[0].Text.IndexOf(';');
							StatusBar1.Items[0].Text = StatusBar1.Items[0].Text.Substring(0, iPos) + ". (Overridden values are displayed in red; press Delete key to remove override.)";
						}
						else
						{
							KeyAscii = 0;
						}

					}
				}
			}

			// KeyAscii and Changes are passed by reference, so the common handler can alter both.
			// The zero check below therefore covers its result as well as a declined override
			// prompt.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, tbx);


			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			// Writing the code back lets any substitution made above take effect on the typed
			// character.
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// LstFcs of -1 makes one leave event be skipped and resets the flag to 0. Only when it is
		/// 0 does the common leave handling run, followed by the field-specific follow-up chosen by
		/// the box's position in Text1.
		/// </summary>
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal OldEmpNbr = 0;
			int DuplExp = 0;
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs == 0)
			{
				DuplExp = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
				// Comparing this form's title with the active form's title means that focus lost
				// to another window skips the field checks below.
				if (Form.ActiveForm != null && Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
				{
					switch (Array.IndexOf(Text1, eventSender))
					{
						// Record number box: a non-empty value is converted to a number and the
						// record is displayed through a short-lived connection.
						case 0:
							//IF Record Number Textbox Has Focus And Hit Tab, Display Record
							if (Text1[0].Enabled && (Text1[0].Text != ""))
							{
								OldEmpNbr = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
								using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
								{
									Dsp_Rcd(cn, OldEmpNbr);
								}
							}
							break;
						case 1:
							if ((Text1[1].Text != ""))
							{
								decimal empNbr = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text);
								// The permission check applies only to positive employee numbers
								// and to users subject to payroll security. On denial focus
								// returns to the box and employee defaults are not applied.
								if (empNbr > 0 && GlobalConstants.UserSubjectToPayrollSecurity && !PayrollSecurity.HasAccessToEmployeeRecord(empNbr))
								{
									MBMessageBox.mbMsgBox("You don't have permission to view or enter information for this employee.");
									FormManager.Frm_Set_Fcs(Text1[1]);
									return;
								}
								GetEmployeeDefaults();
							}

							break;
						case 2:
						case 3:
							// Period start or end: the CBA edition recalculates the ACA hours
							// first. The order check runs only when both boxes hold valid dates.
							// For example, a start of the 15th and an end of the 1st of the same
							// month shows the message and sends focus back to the box just left.
							if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.CBA)
							{
								SetACAHoursVariablesAndTextboxes();
							}

							if (Text1[2].Text.Length > 0 && Text1[3].Text.Length > 0)
							{
								if ((MBDate.MbIsDate(Text1[2].Text)) && (MBDate.MbIsDate(Text1[3].Text)))
								{
									if (MBDate.GetDateTime(Text1[3].Text) < MBDate.GetDateTime(Text1[2].Text))
									{
										MBMessageBox.mbMsgBox("Period End date needs to be equal to or later than the Period Start date.");
										FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(Text1, eventSender)]);
										return;
									}
								}
							}
							break;
						case 5:
							bool foundError = false;
							// Status comes from the numeric value of Text1[40], and the record
							// number from Text1[0]. A record number of zero means the record is
							// not yet saved.
							decimal status = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text);
							decimal empNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

							// The year check runs for new records or a status of 3 or lower. The
							// flag is passed by reference so the validation message is not shown
							// again once it has been displayed. foundError reports a failed check
							// to the step below.
							if (status <= 3 || empNumber == 0) //not applied 
							{
								if ((!mblnCheckDateValidationMessageDisplayed) && canEditOrVoid && DBPayrollFunctions.Verify_CheckDate_Year(Text1[5].Text, CurrentPayrollYear, false,
									ref mblnCheckDateValidationMessageDisplayed, out foundError))
								{
									FormManager.Frm_Set_Fcs(Text1[5]);
								}
							}

							// Only saved records whose status is 2 or 3, and that passed the year
							// check, get the warning about moving the check date into a different
							// year.
							if (!foundError && empNumber > 0)
							{
								if (status == 2 || status == 3)
								{
									if (canEditOrVoid && IsCheckDateChangedToDifferentYear())
									{
										WarnCheckDateChangedToDifferentYear(false);
									}
								}
							}
							// The federal overtime boxes' enablement is re-evaluated after every
							// check date edit, whatever the checks above decided.
							SetFederalOvertimeFieldsEnablement();
							break;
						// Boxes 11, 16 and 42 all re-evaluate overtime enablement and recalculate
						// Grid1.
						case 11:
						case 16:
							SetFederalOvertimeFieldsEnablement();
							Clc_Grid1();
							break;
						case 42:
							SetFederalOvertimeFieldsEnablement();
							Clc_Grid1();
							break;
						case 44:
						case 45:
							// While the override is on, an emptied ACA box is filled with "0.00"
							// so the overridden pair always holds a number.
							if (chkACAOverride.Checked)
							{
								if (Text1[System.Array.IndexOf(Text1, eventSender)].Text.Length == 0)
									Text1[System.Array.IndexOf(Text1, eventSender)].Text = "0.00";
							}
							break;
						case 51:
						case 52:
							// Same rule for the federal overtime pair while its override is on.
							if (chkFedOvtOverride.Checked)
							{
								if (Text1[System.Array.IndexOf(Text1, eventSender)].Text.Length == 0)
									Text1[System.Array.IndexOf(Text1, eventSender)].Text = "0.00";
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Text2 is the floating editor for Grid1. Each text change is passed to GridManager with
		/// the grid it belongs to.
		/// </summary>
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		/// <summary>
		/// F8 opens the pick list only when the grid selection is a single cell. Every other key,
		/// including F8 over a multi-cell selection, goes to the grid key handler, which may set
		/// Changes.
		/// </summary>
		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			KeyCodeConstants KeyCode = (KeyCodeConstants)eventArgs.KeyCode;
			if (KeyCode == KeyCodeConstants.vbKeyF8)
			{
				if (Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
				{
					Pck_Lst();
					return;
				}
			}
			GridManager.Grt_Dwn(Grid1, Text2, (int)KeyCode, ref Changes);
		}

		/// <summary>
		/// A connection is opened for the duration of the grid key handler. A key code it returns
		/// as zero is marked handled so the character is discarded.
		/// </summary>
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				GridManager.Grd_Prt(cn, Grid1, Text2, ref Changes, ref KeyAscii);

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		/// <summary>
		/// Cell-leave logic runs only while this form is the active one. The editor is then hidden
		/// so the grid shows the committed cell value.
		/// </summary>
		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int PckFcs;
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			PckFcs = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons values are shifted flags, so dividing by 0x100000 maps Left (0x100000)
			// to 1, Right (0x200000) to 2 and Middle (0x400000) to 4.
			int Button = (int)eventArgs.Button / 0x100000;

			string Disabl_Pop = string.Empty;
			// Set_Disabl_Pop fills the list of popup menu items to disable before the popup
			// handler runs.
			Set_Disabl_Pop(ref Disabl_Pop);
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, Disabl_Pop, ref TextPop);
		}

		/// <summary>
		/// Text3 mirrors Text2 but edits Grid2, and its leave handling uses Btn_Gtx[2] instead of
		/// Btn_Gtx[1].
		/// </summary>
		private void Text3_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid2, Text3);
		}

		private void Text3_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid2, Text3);
		}

		/// <summary>
		/// Same F8 rule as Text2: the pick list opens only for a single selected cell of Grid2.
		/// </summary>
		private void Text3_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			KeyCodeConstants KeyCode = (KeyCodeConstants)eventArgs.KeyCode;
			if (KeyCode == KeyCodeConstants.vbKeyF8)
			{
				if (Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
				{
					Pck_Lst();
					return;
				}
			}
			GridManager.Grt_Dwn(Grid2, Text3, (int)KeyCode, ref Changes);
		}

		/// <summary>
		/// Same as the Text2 key press, applied to Grid2.
		/// </summary>
		private void Text3_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);

			using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				GridManager.Grd_Prt(cn, Grid2, Text3, ref Changes, ref KeyAscii);

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		/// <summary>
		/// Runs Grid2's cell-leave logic only while this form is active, then hides the editor.
		/// </summary>
		private void Text3_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int PckFcs;
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid2_LeaveCell(Grid2, eventArgs);
			}
			PckFcs = GridManager.Grt_Lfc(Text3, Grid2, Btn_Gtx[2]);
			Text3.Visible = false;
		}

		private void Text3_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000;

			string Disabl_Pop = string.Empty;
			Set_Disabl_Pop(ref Disabl_Pop);
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text3, Grid2, this, Disabl_Pop, ref TextPop);
		}

		//set isRepairingSick to true to repair sick, and to false to repair vacation
		//set isAdding to true to increase value by the taken amount, and to false to decrease value by the taken amount
		private void DataRepairForSickAndVacationAccrual(VbxTextBox hoursTakenTextBox, string databaseFieldToRepair, bool isRepairingSick, bool isAdding)
		{
			// The repair is skipped unless the hours box and the record number are filled and the
			// status value is 2 or 3.
			if (hoursTakenTextBox.Text.Length == 0 || Text1[0].Text.Length == 0 ||
				ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text) < 2 || ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[40].Text) > 3)
			{
				return;
			}

			string repairType = isRepairingSick ? "sick" : "vacation";
			string operation = isAdding ? "increase" : "decrease";

			using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal recNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
				// The current accrual is read from the payrec column named by the caller. The new
				// value is that accrual plus or minus the hours typed. For example, 40 accrued and
				// 8 taken gives 48 when adding and 32 when subtracting.
				decimal accruedAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(cn, "payrec", databaseFieldToRepair, recNum.ToString(), "recnum"));
				decimal calculatedAmt = 0;
				if (isAdding)
				{
					calculatedAmt = accruedAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val(hoursTakenTextBox.Text);
				}
				else
				{
					calculatedAmt = accruedAmt - ZalriRix.StringUtilities.MBString.Str_Num_Val(hoursTakenTextBox.Text);
				}

				string message = "You started a data repair function to adjust the number of " + repairType + " hours accrued for this payroll record.\n\n";
				message += "This record shows an accrual of " + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(accruedAmt) + " hours of " + repairType + " time. ";
				message += "The repair will " + operation + " the accrual by the " + hoursTakenTextBox.Text + " hours of " + repairType + " time taken, ";
				message += "resulting in a " + repairType + " accrual of " + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(calculatedAmt) + " hours.\n\n";
				message += "Click OK to proceed or Cancel to stop the repair.";

				// Only an OK answer writes the value. Any other answer leaves the database
				// untouched.
				if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(message, 257) == MsgResponse.OK)
				{
					using (Transaction transaction = cn.BeginTransaction())
					{
						try
						{
							// The write is committed only if it succeeds. A SQL exception is
							// logged and shown, and the transaction is left uncommitted when the
							// using block ends.
							MiddleMan.IsUpdatedField(transaction, "payrec", databaseFieldToRepair, calculatedAmt.ToString(), recNum.ToString(), "recnum");
							transaction.Commit();
						}
						catch (SQLException sqlexc)
						{
							Log.Exception(sqlexc);

							UserMessages.MessageStrings.ShowSQLErrorMessage(sqlexc.Message);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns -1 when at least one of the four employ pre-note fields equals 1 and none is
		/// greater than 1, and returns 0 otherwise. For example, 1,0,0,0 gives -1, while 1,2,0,0
		/// and 0,0,0,0 both give 0.
		/// </summary>
		private int Vfy_PreNote(decimal EmpNbr)
		{
			int Vfy_PreNote = 0;
			string Fld1Val = string.Empty;
			int PreNot1Val, PreNot2Val, PreNot3Val, PreNot4Val;

			Vfy_PreNote = -1;
			using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Fld1Val = MiddleMan.GetField(cn, "employ", "prente,prent2,prent3,prent4", EmpNbr.ToString(), "recnum");
			}
			// The same string is passed by reference four times, so each call takes the next
			// tab-separated value in field order.
			PreNot1Val = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fld1Val, "\t"));
			PreNot2Val = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fld1Val, "\t"));
			PreNot3Val = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fld1Val, "\t"));
			PreNot4Val = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Fld1Val, "\t"));
			if (PreNot1Val == 1 || PreNot2Val == 1 || PreNot3Val == 1 || PreNot4Val == 1)
			{
				if (PreNot1Val > 1 || PreNot2Val > 1 || PreNot3Val > 1 || PreNot4Val > 1)
				{
					Vfy_PreNote = 0;
				}

			}
			else
			{
				Vfy_PreNote = 0;
			}

			return Vfy_PreNote;
		}

		/// <summary>
		/// Finishes setup once the form is visible. It sizes the form and its title, shows the
		/// custom fields screen for bolted entry with data, and sets focus on the record number. It
		/// seeds the status box from the first PayRecCmb choice: indexes 0, 1 and 6 give Open, 2, 4
		/// and 5 give Computed, and 3 gives Posted.
		/// </summary>
		private void Frm5_2_2_Shown(Object sender, System.EventArgs e)
		{
			CompressTheForm();

			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
			_udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, true);
			}

			FormManager.Frm_Tmp_Mnu(this, "M5M2M2");

			FormManager.Frm_Set_Fcs(Text1[0]);

			switch (PayRecCmb[0].SelectedIndex)
			{
				case 0:
				case 1:
				case 6:
					Text1[40].Text = "1 - Open";
					break;
				case 2:
				case 5:
					Text1[40].Text = "2 - Computed";
					break;
				case 3:
					Text1[40].Text = "3 - Posted";
					break;
				case 4:
					Text1[40].Text = "2 - Computed";
					break;
			}

			// A positive record number left in DlgDrl by a caller is displayed, then cleared so it
			// is not shown again on the next open.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				using( Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(cn, ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				}
				GlobalConstants.DlgDrl = "";
			}

			// Finishing initializing the dropManager
			isFormLoaded = true;

			// isFormLoaded is set before the drop manager is populated with the employee and
			// record numbers currently on screen.
			this._dropMan.Populate("employ", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text), this.ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text, "");
		}

		private void Frm5_2_2_DragDrop(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only files actually stored show the attachment button and set Changes to -1, marking
			// unsaved work.
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		private void Frm5_2_2_DragEnter(System.Object sender, System.Windows.Forms.DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}

		private void Mnu_Attachments_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool itemsExistFlag = false;
			// update the fields needed in the _dropMan before the attachment form is being shown
			_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			// show attachment screen
			Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Attachments.DefInstance);
			// Attachment edits made on that screen become the form's own pending Changes.
			if (this._dropMan.Changes)
			{
				Changes = -1;
			}
			//Check if we have to load the attachment button or not.
			if (_dropMan.HasUndeletedItems())
			{
				itemsExistFlag = true;
			}

			FormManager.Frm_Load_Attachment_Button(itemsExistFlag, this);
		}

		/// <summary>
		/// Acts only when the quarter in Text1[12] differs from the qtrnum stored on payrec. The
		/// period earnings are then moved out of the old quarter and into the new one for each
		/// deduction's empqtd row and for the employee's quarterly gross, FICA and Medicare totals,
		/// and finally the new quarter is stored on payrec.
		/// </summary>
		private void UpdateQTD(Transaction transaction)
		{
			decimal[,] accumulated = new decimal[4, 5];
			string sValueHolder = string.Empty;
			string sValueHolder2 = string.Empty;
			decimal dEmployeeRecordNumber = 0;
			int calculationLines = 0;
			decimal deductionRecordNumber = 0;
			decimal periodEarnings = 0;
			decimal newEarnings = 0;
			string[] ValueArray = new string[5];
			string FieldName = string.Empty;
			int IsICT = 0;
			int Tai = 0;
			int Med = 0;
			decimal PayrollRecordNumber = 0;
			int OldQuarter = 0;
			int NewQuarter = 0;
			string EmpQtdFields = string.Empty;
			decimal[] ArrayA = new decimal[5];
			decimal originalEarnings = 0;
			decimal qtrMed = 0;
			string Findall = string.Empty;
			PayrollRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			OldQuarter = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(transaction, "payrec", "qtrnum", PayrollRecordNumber.ToString(), "recnum"));
			NewQuarter = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[12].Text);

			if (OldQuarter != NewQuarter)
			{
				bool isAllowedToUpdateHistoricalData = false;

				// Historical mode applies when the current payroll year is set and the check date
				// falls in the year before it. If the current year is Y, a check date in Y-1 reads
				// and writes the snapshot data for Y-1, while the live tables are used otherwise.
				if (this.CurrentPayrollYear > 0)
				{
					int payrollHeaderYear = MBDate.GetYearValue(Text1[5].Text);

					isAllowedToUpdateHistoricalData = (payrollHeaderYear == this.CurrentPayrollYear - 1 && payrollHeaderYear > 0);
				}

				dEmployeeRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text);

				// The earnings from Text1[35] seed three totals. originalEarnings stays as gross,
				// newEarnings later adjusts the qt?fic fields and qtrMed adjusts the qt?med
				// fields.
				periodEarnings = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[35].Text);
				originalEarnings = periodEarnings;
				newEarnings = periodEarnings;
				qtrMed = periodEarnings;

				// loop through grid of payroll calculation lines and back out the earnings
				// for this employees deduction lines
				calculationLines = GridManager.Fnd_Lst(Grid2);
				// Each Grid2 line supplies the deduction record number in column 1 and its amount
				// in column 3.
				for (int counter = 1; counter <= calculationLines; counter++)
				{
					deductionRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(counter, 1));
					periodEarnings = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid2.get_TextMatrix(counter, 3));

					if (isAllowedToUpdateHistoricalData)
					{
						sValueHolder = MiddleMan.GetField_FromSnapShot(transaction, "payded", "clctyp,medcre,ssctax", deductionRecordNumber.ToString(), "recnum", this.CurrentPayrollYear - 1);
					}
					else
					{
						sValueHolder = MiddleMan.GetField(transaction, "payded", "clctyp,medcre,ssctax", deductionRecordNumber.ToString(), "recnum");
					}

					// The three values read are clctyp, medcre and ssctax, in that order, held
					// here as IsICT, Med and Tai.
					IsICT = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
					Med = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
					Tai = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));

					// Type 1 lines reduce qtrMed unless Med is 1, and reduce newEarnings unless
					// Tai is 1. Types 2 to 4 raise qtrMed when Med is 1 and newEarnings when Tai
					// is 1. Other types change nothing. For example, with earnings of 1000, a type
					// 1 line of 100 with both flags 0 leaves 900 in both totals, and a type 2 line
					// of 50 with both flags 1 then brings both to 950.
					switch (IsICT)
					{
						case 1:
							if (Med != 1)
							{
								qtrMed -= periodEarnings;
							}

							if (Tai == 1)
							{
								break;
							}

							newEarnings -= periodEarnings;
							break;

						case 2:
						case 3:
						case 4:
							if (Med == 1)
							{
								qtrMed += periodEarnings;
							}

							if (Tai == 1)
							{
								newEarnings += periodEarnings;
							}
							break;
					}

					// set the EMPQTD fields
					FieldName = "empqtd.fstqtr,empqtd.scdqtr,empqtd.thdqtr,empqtd.fthqtr";
					RowData Data = new RowData();
					if (isAllowedToUpdateHistoricalData)
					{
						Findall = "Select " + FieldName + " From [dbo_SnapShot].[empqtd] Where [recnum] = " + dEmployeeRecordNumber.ToString() + " And [clcnum] = " + deductionRecordNumber.ToString() + " And [payrollyear] = " + (this.CurrentPayrollYear - 1).ToString();
						Data = MiddleMan.ReadData_FromSnapShot_NoSecurity(transaction, Findall, FieldName);
					}
					else
					{
						Findall = "Select " + FieldName + " From empqtd Where recnum = " + dEmployeeRecordNumber.ToString() + " And clcnum = " + deductionRecordNumber.ToString();
						Data = MiddleMan.ReadData(transaction, Findall);
					}

					ValueArray = new string[5];
					List<string> vals = Data.GetFieldData();
					// When no empqtd row exists for this employee and deduction, nothing is
					// written for the line. Elements 1 to 4 of the row are taken as the quarter
					// amounts.
					if (vals.Count > 0)
					{
						ValueArray = ZalriRix.StringUtilities.MBString.ConvertToStringArray(vals[0]);
						for (int i = 1; i <= 4; i++)
						{
							ArrayA[i] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ValueArray[i]);
						}

						EmpQtdFields = string.Empty;
						// Moving a line of 100 from quarter 1 to quarter 2 turns 500,0,0,0 into
						// 400,100,0,0. The joined list carries a trailing comma.
						for (int i = 1; i <= 4; i++)
						{
							if (i == OldQuarter)
							{ //set to old value
								ArrayA[i] -= periodEarnings;
							}

							if (i == NewQuarter)
							{ //set to new value
								ArrayA[i] += periodEarnings;
							}

							EmpQtdFields = EmpQtdFields + ArrayA[i].ToString() + ",";
						}

						FieldName = "fstqtr,scdqtr,thdqtr,fthqtr";

						//Update data directly in SnapShot
						if (isAllowedToUpdateHistoricalData)
						{
							List<Param> parameters = new List<Param>();
							parameters.Add(new Param(1, dEmployeeRecordNumber.ToString(), false, false, false));
							parameters.Add(new Param(2, deductionRecordNumber.ToString(), false, false, false));
							MiddleMan.Dbs_Upd_Qry_ForSnapShot(transaction, "empqtd", "WHERE (recnum = @Param1) AND (clcnum = @Param2)", parameters, FieldName, EmpQtdFields, this.CurrentPayrollYear - 1);
						}
						else
						{
							// The live update reuses the select text built above to identify the
							// row.
							MiddleMan.Dbs_Upd_Qry(transaction, Findall, FieldName, EmpQtdFields);
						}
					}
				}

				// update EMPLOY
				FieldName = "qt1grs,qt2grs,qt3grs,qt4grs,qt1fic,qt2fic,qt3fic,qt4fic,qt1med,qt2med,qt3med,qt4med";

				if (isAllowedToUpdateHistoricalData)
				{
					sValueHolder = MiddleMan.GetField_FromSnapShot(transaction, "employ", FieldName, dEmployeeRecordNumber.ToString(), "recnum", this.CurrentPayrollYear - 1);
				}
				else
				{
					sValueHolder = MiddleMan.GetField(transaction, "employ", FieldName, dEmployeeRecordNumber.ToString(), "recnum");
				}

				// Rows 1 to 3 of accumulated hold gross, FICA and Medicare, and columns 1 to 4
				// hold the quarters, matching the order of the twelve field names.
				accumulated[1, 1] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[1, 2] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[1, 3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[1, 4] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));

				accumulated[2, 1] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[2, 2] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[2, 3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[2, 4] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));

				accumulated[3, 1] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[3, 2] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[3, 3] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));
				accumulated[3, 4] = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref sValueHolder, "\t"));

				// The three totals are moved between quarters. For example, a gross of 1000 moved
				// from quarter 1 to quarter 3 turns 1000,0,0,0 into 0,0,1000,0.
				for (int i = 1; i <= 4; i++)
				{
					if (i == OldQuarter)
					{ //set to old value
						accumulated[1, i] -= originalEarnings;
						accumulated[2, i] -= newEarnings;
						accumulated[3, i] -= qtrMed;
					}

					if (i == NewQuarter)
					{ //set to new value
						accumulated[1, i] += originalEarnings;
						accumulated[2, i] += newEarnings;
						accumulated[3, i] += qtrMed;
					}
				}

				sValueHolder2 = string.Empty;
				for (int qtrNum = 1; qtrNum <= 3; qtrNum++)
				{
					for (int i = 1; i <= 4; i++)
					{
						sValueHolder2 = sValueHolder2 + accumulated[qtrNum, i].ToString() + "\t";
					}
				}
				// The trailing tab is removed and the field list switches from commas to tabs so
				// that names and values line up one to one.
				sValueHolder2 = sValueHolder2.Substring(0, sValueHolder2.Length - 1);
				FieldName = FieldName.Replace(",", "\t");

				//Update data directly in SnapShot
				if (isAllowedToUpdateHistoricalData)
				{
					MiddleMan.IsUpdatedField_ForSnapShot(transaction, "employ", FieldName, sValueHolder2, dEmployeeRecordNumber.ToString(), "recnum", this.CurrentPayrollYear - 1);
				}
				else
				{
					MiddleMan.IsUpdatedField(transaction, "employ", FieldName, sValueHolder2, dEmployeeRecordNumber.ToString(), "recnum");
				}

				//update PAYREC with the new quarter Identifier
				MiddleMan.IsUpdatedField(transaction, "payrec", "qtrnum", NewQuarter.ToString(), PayrollRecordNumber.ToString(), "recnum");
			}
		}
	}
}
