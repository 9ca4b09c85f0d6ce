using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	/// <summary>
	/// The handlers 11-2's designer hooks: the toolbar, the field buttons, the header fields' leave
	/// logic, the grid editors of the dispatch grid (Grid1/Text2) and the invoice lines
	/// (Grid2/Text3), and the window's own events. They follow the same-named handlers of 3-2 and
	/// of the service contract window.
	/// </summary>
	internal partial class Frm11_2 : VbxForm
	{
		#region Toolbar

		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);

			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

			foreach (ToolStripItem tsitem in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (tsitem is ToolStripButton)
				{
					tsitem.Click += Btn_Dta_Click;
				}
			}

			foreach (ToolStripItem tsitem in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (tsitem is ToolStripButton)
				{
					// Entering a button sets LstFcs to -1, so the field losing focus to the click
					// skips its leave logic.
					tsitem.Click += Btn_Cmd_Click;
					tsitem.MouseEnter += Btn_Cmd_MouseEnter;
					tsitem.MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The period button starts on the default period of the current fiscal year.
				mbToolBar1.SetPostingPeriodOnButton(BusinessLogic.LedgerProps.DefaultPeriod, BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));
			}
		}

		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			if (skipBtnCmd == false)
			{
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnSave":
						Mnu_Save_Click(Mnu_Save, eventArgs);
						break;
					case "btnSaveAndPrint":
						Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
						break;
					case "btnNew":
						// Mnu_New_Click clicks this button, so the button itself clears the form.
						New_Rcd();
						break;
					case "btnRecall":
						Mnu_Recall_Click(Mnu_Recall, eventArgs);
						break;
					case "btnFind":
						Mnu_Find_Click(Mnu_Find, eventArgs);
						break;
					case "btnAttachments":
						Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
						break;
					case "btnCut":
						Mnu_Delete_Click(Mnu_Delete, eventArgs);
						break;
					case "btnCopy":
						Mnu_Copy_Click(Mnu_Copy, eventArgs);
						break;
					case "btnPaste":
						Mnu_Paste_Click(Mnu_Paste, eventArgs);
						break;
					case "btnPeriod":
						Mnu_Period_Click(Mnu_Period, eventArgs);
						break;
					case "btnUserDefinedFields":
						Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
						break;
					case "btnNotes":
						Mnu_Notes_Click(Mnu_Notes, eventArgs);
						break;
					case "btnCalculate":
						Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
						break;
					case "btnPrint":
						Mnu_Print_Click(Mnu_Print, eventArgs);
						break;
				}
				if (_udfMan.IsBoltedEntryScreen)
				{
					skipBtnCmd = true;
				}
			}
		}

		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// First, previous, lookup, next and last record. Pending changes are offered for saving
		/// first (Frm_Ext_Msg: 2 Cancel, 6 Yes, 7 No).
		/// </summary>
		private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal RcdNum = 0m;
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
				{
					case 2:
						return;
					case 6:
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
						{
							return;
						}
						break;
					case 7:
						Changes = 0;
						_udfMan.Changes = false;
						Mnu_New_Click(Mnu_New, eventArgs);
						break;
				}
				ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
				switch (((ToolStripButton)eventSender).Name)
				{
					case "btnFirst":
						RcdNum = Data.DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
						break;
					case "btnPrevious":
						RcdNum = Data.DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLookup":
						RcdNum = Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
						break;
					case "btnNext":
						RcdNum = Data.DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
						break;
					case "btnLast":
						RcdNum = Data.DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
						break;
				}
				if (RcdNum > 0)
				{
					Mnu_ViewFieldHistory.Checked = false;
					IsShowingFieldHistory = false;
					Dsp_Rcd(connection, RcdNum);
				}
				ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
			}
			if (!ImportantNotes.Visible)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		#endregion

		#region Field buttons

		private void Btn_Find_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			LstFcs = -1;
		}

		/// <summary>
		/// The lookup buttons of the two grid editors: 1 is the dispatch grid (employees), 2 the
		/// invoice lines, where the equipment column (27) looks only at the client's equipment.
		/// </summary>
		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			switch (Array.IndexOf(Btn_Gtx, eventSender))
			{
				case 1:
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 2:
					if (Grid2.Col == 27 && Text1[4].Text.Trim().Length > 0)
					{
						GlobalConstants.ClnEqp = FormManager.Frm_Fst_Str(Text1[4]);
						GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
						GlobalConstants.WndSrc = 1;
					}
					GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
					break;
			}
		}

		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// The list buttons beside the combos: 0 edits the invoice types (ServInvComb[0], srvinv.invtyp)
		/// and 3 the lead sources (ServInvComb[3], srvinv.invsrc), as the client screen edits them.
		/// </summary>
		private void Cmb_Lst_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (Array.IndexOf(Cmb_Lst, eventSender))
			{
				case 0:
					ListBoxManager.Lst_Edt_Lst(ref ServInvComb[0], "srvtyp", "Invoice Types");
					break;
				case 3:
					ListBoxManager.Lst_Edt_Lst(ref ServInvComb[3], "ledsrc", "Client Lead Sources");
					break;
			}
		}

		/// <summary>
		/// Opens the priority options (the eight priort rows the dispatch board colours its work
		/// orders by), then reloads the priority list and an open board's colours.
		/// </summary>
		private void btnPriority_Click(Object eventSender, EventArgs eventArgs)
		{
			PrioritySection[] sections = new PrioritySection[9];
			for (int i = 1; i < sections.Length; i++)
			{
				sections[i] = new PrioritySection();
				sections[i].SetValues(string.Empty, string.Empty, string.Empty);
			}
			RowData rows = DatabaseConnection.singleton.Database.ReadData("Select recnum,title_,color_ from priort order by recnum", true);
			foreach (string row in rows.GetFieldData())
			{
				string[] fields = MBString.ConvertToStringArray(row);
				int number = (int)MBString.Str_Num_Val(fields[1]);
				if (number >= 1 && number < sections.Length)
				{
					sections[number].SetValues(fields[2], fields[3], fields[1]);
				}
			}
			using (AdvPriorityOptions options = new AdvPriorityOptions(sections))
			{
				options.ShowDialog(this);
			}
			foreach (PrioritySection section in sections)
			{
				section?.Dispose();
			}
			ignorePriorityChange = true;
			string current = cmbPriority.Text;
			Data.DBFunctions.Dbs_Tbl_Cmb("priort", ref cmbPriority);
			ListBoxManager.Lst_Set_Itm(cmbPriority, ref current);
			ignorePriorityChange = false;
			if (mDispatchBoard != null && !mDispatchBoard.IsDisposed)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					mDispatchBoard.UpdateDispatchPriorityColors(connection);
				}
			}
		}

		#endregion

		#region Check boxes and the billing cycle

		private void Check1_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}

		private void Check1_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Check1);
		}

		private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			CheckBoxKeyDown(Check1, eventArgs);
		}

		private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			ComboKeyPress(eventArgs);
		}

		private void chkOverride_Taxable_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		/// <summary>
		/// Clearing an override puts the computed markup back (Dsp_Ttl); a ticked box keeps the
		/// amount the user typed into the override field.
		/// </summary>
		private void chkOverride_Taxable_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			OverrideChanged(chkOverride_Taxable, 86);
		}

		private void chkOverride_Taxable_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(chkOverride_Taxable);
		}

		private void chkOverride_Taxable_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			CheckBoxKeyDown(chkOverride_Taxable, eventArgs);
		}

		private void chkOverride_Taxable_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			ComboKeyPress(eventArgs);
		}

		private void chkOverride_NonTax_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void chkOverride_NonTax_CheckStateChanged(Object eventSender, EventArgs eventArgs)
		{
			OverrideChanged(chkOverride_NonTax, 89);
		}

		private void chkOverride_NonTax_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(chkOverride_NonTax);
		}

		private void chkOverride_NonTax_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			CheckBoxKeyDown(chkOverride_NonTax, eventArgs);
		}

		private void chkOverride_NonTax_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			ComboKeyPress(eventArgs);
		}

		private void OverrideChanged(VbxCheckBox box, int overrideField)
		{
			if (isDisplayingRecord)
			{
				return;
			}
			Changes = -1;
			if (box.CheckState == CheckState.Unchecked)
			{
				Text1[overrideField].Text = string.Empty;
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Ttl(connection, 0);
				}
			}
		}

		private void CycleCmb_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void CycleCmb_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			CycleCmb_Click(eventSender, eventArgs);
		}

		private void CycleCmb_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(CycleCmb);
		}

		private void CycleCmb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				if (CycleCmb.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					RecordHistory.ShowFieldHistory(headerHistories, CycleCmb.DataField, "Work Order", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Cmb_Dwn(CycleCmb, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(CycleCmb);
			}
		}

		private void CycleCmb_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			ComboKeyPress(eventArgs);
		}

		private void CheckBoxKeyDown(VbxCheckBox box, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				if (box.HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Work Order", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Chk_Dwn(box, KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(box);
			}
		}

		private static void ComboKeyPress(KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Turns the markup and override entries of the Markups tab on or off. The totals (80, 84,
		/// 87, 88, 90, 92) stay read-only either way.
		/// </summary>
		private void Enable_Markup(bool enable)
		{
			foreach (int index in new[] { 81, 82, 83, 85, 86, 89 })
			{
				Text1[index].ReadOnly = !enable;
				Text1[index].BackColor = Text1[index].HasSecurity
					? GlobalConstants.BackColorForControlsWithSecurity
					: (enable ? System.Drawing.SystemColors.Window : Text1[index].FindForm().BackColor);
			}
			chkOverride_Taxable.Enabled = enable;
			chkOverride_NonTax.Enabled = enable;
		}

		#endregion

		#region Header fields

		/// <summary>
		/// Leaving a header field: the record number shows that record; the client fills its
		/// defaults, address and balance reminder; the location fills its address and tax district;
		/// the technician sets the inventory location; a new date sets the period; a changed tax
		/// district or markup entry recalculates the totals.
		/// </summary>
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			int index = Array.IndexOf(Text1, eventSender);
			// -1: the pointer is on a button, so this one leave is skipped.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			if (LstFcs != 0 || index < 0)
			{
				return;
			}
			FormManager.Frm_Txt_Lfc(Text1[index]);

			// Field logic runs only when the field's own window is the active one, so focus moving
			// to another window does not load anything.
			if (Form.ActiveForm == null || Text1[index].FindForm() == null || Text1[index].FindForm().Text != Form.ActiveForm.Text)
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal client = MBString.Str_Num_Val(Text1[4].Text);
				switch (index)
				{
					case 0:
						if (Text1[0].Enabled && Text1[0].Text.Length > 0)
						{
							Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
						}
						break;
					case 4:
						// Only a client other than the one on entry and the one whose defaults are
						// loaded (pcurLastClient, set by a paste) reloads the defaults.
						if (client > 0 && client != clientExistingRecordAtEnter && client != pcurLastClient)
						{
							Get_Cln_Dft(connection, client.ToString());
							Fll_Cln(client, 0);
							Vfy_Bal(client.ToString());
							Dsp_Ttl(connection, 0);
						}
						pcurLastClient = client;
						break;
					case 5:
						// A location other than the last one shown (LstLoc) fills its address.
						decimal location = MBString.Str_Num_Val(Text1[5].Text);
						if (client > 0 && location > 0 && location != LstLoc)
						{
							Fll_Cln(client, location);
							Dsp_Ttl(connection, 0);
						}
						LstLoc = location;
						break;
					case 15:
						Get_Inv_Loc();
						break;
					case 74:
						if (MBString.Str_Num_Val(Text1[74].Text) != taxDistrictExistingRecordAtEnter)
						{
							Dsp_Ttl(connection, 0);
						}
						break;
					case 76:
						// The period follows the invoice date only for a record not saved yet.
						if (MBString.Str_Num_Val(Text1[0].Text) == 0 && MBDate.MbIsDate(Text1[76].Text))
						{
							SetPeriodFromDate(connection, false);
						}
						break;
					case 81:
					case 82:
					case 83:
					case 85:
					case 86:
					case 89:
						if (Changes != 0)
						{
							Dsp_Ttl(connection, 0);
						}
						break;
				}
			}
		}

		/// <summary>
		/// Asks before a posted work order or invoice is opened for editing. The edit voids the
		/// original on save, so a closed period refuses it.
		/// </summary>
		private bool MessagedAndUnlockedForEdit(Connection connection)
		{
			_isMessagingToUnlock = true;
			if (_serviceInvoiceDisplayed != null
				&& BusinessLogic.PeriodHelper.Is_Period_Locked(connection, _serviceInvoiceDisplayed.Period, _serviceInvoiceDisplayed.PostingYear))
			{
				MBMessageBox.mbMsgBox("You are attempting to edit a posted transaction, but the accounting period has been closed for the transaction.");
				_isMessagingToUnlock = false;
				return false;
			}
			int unlock = 0;
			MessageStrings.Std_Msg(33, ref unlock, "");
			if (unlock == MBMessageBox.EMsgBoxType.vbYes)
			{
				UnlockPostedTransaction(connection);
				_isMessagingToUnlock = false;
				return true;
			}
			_isMessagingToUnlock = false;
			return false;
		}

		/// <summary>
		/// Reminds when the client's card on file has expired (expiry date in Text1[37]).
		/// </summary>
		private void Verify_Client_Financial_Condition(string clientNumber, string cardExpiration)
		{
			if (MBString.Str_Num_Val(Text1[0].Text) != 0 || clientNumber.Length == 0 || !MBDate.MbIsDate(cardExpiration))
			{
				return;
			}
			if (MBDate.Date2Num(cardExpiration) < MBDate.Date2Num(MBDate.CurDte()))
			{
				MBMessageBox.mbMsgBox("Reminder: The credit card on file for Client# " + clientNumber + " expired on " + cardExpiration + ".", 0x40);
			}
		}

		#endregion

		#region Grid editors

		private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// F8 opens the pick list when a single cell is selected.
			if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
		}

		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "", ref TextPop);
		}

		private void Text3_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid2, Text3);
		}

		private void Text3_Enter(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid2, Text3);
		}

		private void Text3_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (KeyCode == 119 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid2, Text3, KeyCode, ref Changes);
			}
		}

		private void Text3_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(connection, Grid2, Text3, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text3_Leave(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grt_Lfc(Text3, Grid2, Btn_Gtx[2]);
			Text3.Visible = false;
		}

		private void Text3_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			int Button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text3, Grid2, this, "", ref TextPop);
		}

		private void Grid2_Scroll(Object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
		}

		#endregion

		#region Attachments

		private void Mnu_Attachments_Click(Object sender, EventArgs e)
		{
			// The client owns the attachments of its work orders, as the save names them.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[4].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[79].Text.Trim());
			Common.Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);
			if (_dropMan.Changes)
			{
				Changes = -1;
			}
			FormManager.Frm_Load_Attachment_Button(_dropMan.HasUndeletedItems(), this);
		}

		private void Frm11_2_DragEnter(Object sender, DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}

		private void Frm11_2_DragDrop(Object sender, DragEventArgs e)
		{
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		#endregion
	}
}
