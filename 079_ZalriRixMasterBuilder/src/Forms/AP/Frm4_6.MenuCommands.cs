/*
 * Event handlers and menu commands for the recurring payable entry form. They route keys from the
 * combo boxes, the Text1 text boxes and the Text2 grid editor into the shared FormManager and
 * GridManager routines. They also delete, count, print, recall and paste records, and open the job
 * cost, equipment and attachment subforms. The Changes flag ties them together: -1 means unsaved
 * edits and 0 means none. Exit, Print and Recall first offer to save and stop if Changes is still
 * nonzero afterwards. Tax code validation caches GST, PST and HST rates in form fields, and
 * RecalcSalesTaxOnRows asks before grid tax amounts are recalculated.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Foundation.CurrencyUtilities;
using ZalriRix.Foundation.ManagedPrintUtilities;
using ZalriRix.Foundation.ValueDataMapper;
using ZalriRix.MasterBuilder.BusinessObjects.DropTypes.BC.RecurringPayables;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VB_Collection;
using ZalriRix.MasterBuilder.CodePort.VB_FileSystem;
using ZalriRix.MasterBuilder.CodePort.VB_Information;
using ZalriRix.MasterBuilder.CodePort.VB_Strings;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using Microsoft.VisualBasic;
using DCVB6 = Microsoft.VisualBasic.Constants;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_6 : VbxForm
	{
		/// <summary>
		/// Chooses which of the two sets of footer text boxes SyncFooterFields copies from.
		/// </summary>
		enum SyncDirection
		{
			UsaToCanada,
			CanadaToUsa
		}

		/// <summary>
		/// There are three key modes. In field history mode every key is swallowed, and F12 opens
		/// the history for a combo that has one. In security mode every key except F7 is swallowed.
		/// Any other key, including F7 in security mode, goes to Frm_Cmb_Dwn and then refreshes the
		/// security indicator.
		/// </summary>
		private void PayInvCmb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			// Copied to an int because Frm_Cmb_Dwn takes it by ref, but any change it makes is not
			// written back to eventArgs.
			int KeyCode = (int)eventArgs.KeyCode;
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory)
					if (eventArgs.KeyCode == Keys.F12)
					{
						VbxComboBox cmb = (VbxComboBox)eventSender;
						RecordHistory.ShowFieldHistory(headerHistories, cmb.DataField, "Recurring Payable", Text1[0].Text, this);
					}
				// Handled is set for every key here, not only F12, so the combo cannot be edited
				// while history is shown.
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
			}
			else
			{
				var index = Array.IndexOf(PayInvCmb, eventSender);
				FormManager.Frm_Cmb_Dwn(PayInvCmb[index], ref KeyCode);
				if (IsShowingSecurity)
				{
					FormManager.UpdateSecurityIndicator(PayInvCmb[index]);
				}
			}

		}

		private void PayInvCmb_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Cmb_Prs may rewrite the character; a result of 0 means the key is swallowed.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		public void Mnu_Copy_Click(Object eventSender, EventArgs eventArgs)
		{
			// The snapshot in CpyTxt is what Mnu_Paste_Click later writes back into the form.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}

		public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int Rcd_Cnt = 0;
				Rcd_Cnt = DBFunctions.Dbs_Rcd_Cnt(conn, ThsFle);
				MBMessageBox.mbMsgBox(Rcd_Cnt.ToString() + " records found.");
			}

		}

		/// <summary>
		/// Requires delete rights and a nonzero record number in Text1[0]. The form is copied into
		/// CpyTxt before deleting, so a later Paste can refill the fields from it.
		/// </summary>
		public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
		{
			int NumRcd = 0;
			string SqlStr = String.Empty;
			string recNum = String.Empty;

			if (UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
				return;

			if (MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
				MBMessageBox.mbMsgBox("You need to first select a record to delete.");
				return;
			}

			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			recNum = MBString.Str_Num_Val(Text1[0].Text).ToString();
			if (DBFunctions.Dbs_Cnf_Del())
			{
				using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						// Attachments and the child rows in rcapjb, rcapeq and rcapln are deleted
						// before the header row, all in one transaction. Commit is called only
						// when the header delete reports success; otherwise the transaction is
						// left uncommitted.
						using (var transaction = conn.BeginTransaction())
						{
							_dropMan.DeleteAttachments(transaction);
							//if there are job costs we need to remove them
							SqlStr = "Select rcapjb.recnum from rcapjb" + " Where rcapjb.recnum = " + recNum;
							MiddleMan.DeleteRecords(transaction, SqlStr);

							//if there are equipment costs we need to remove them
							SqlStr = "Select rcapeq.recnum from rcapeq" + " Where rcapeq.recnum = " + recNum;
							MiddleMan.DeleteRecords(transaction, SqlStr);

							//if there are line items costs we need to remove them
							SqlStr = "Select rcapln.recnum from rcapln" + " Where rcapln.recnum = " + recNum;
							MiddleMan.DeleteRecords(transaction, SqlStr);

							var keyValuePairs = new Dictionary<string, string>();
							keyValuePairs.Add("recnum", recNum);
							if (DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, keyValuePairs, NumRcd))
							{
								transaction.Commit();
								// Clears the unsaved flag before resetting the form through the
								// toolbar New button, so the reset sees no pending changes.
								Changes = 0;
								Mnu_New_Click(Mnu_New, eventArgs);
							}
						}
					}
					catch (SQLException e)
					{
						Sage.Diagnostics.Log.Exception(e);

						MessageStrings.ShowSQLErrorMessage(e.Message);
					}
				}
			}
		}

		public void Mnu_Equipment_Click(Object eventSender, EventArgs eventArgs)
		{
			int Ret = 0;
			string SqlStr = String.Empty;
			string Msg = String.Empty;
			decimal Tot = 0;
			decimal NTx1 = 0;
			decimal NTx2 = 0;
			decimal NTx3 = 0;
			decimal NonTx = 0;
			decimal Toll = 0;
			decimal[] AmtFlds = new decimal[10];

			GlobalConstants.PmSave = FrmSave;
			Tot = MBString.Str_Num_Val(Text1[0].Text);
			// Both checks must pass: Frm_Vfy_Txt must return -1 and Lgr_Mak_Grd must return 0.
			// Only then does the subform open, with the ledger total it produced in Toll.
			if ((FormManager.Frm_Vfy_Txt(this, Tot) == -1) && (LedgerProcessor.Lgr_Mak_Grd(0, 12, 0, ref NonTx, ref Toll, ref NTx3, ref NTx2, ref NTx1, ref Msg, Grid1, ref SqlStr, Ret, ref AmtFlds) == 0))
			{
				RcApEq.Tag = Text1[7].Text;
				RcApEq.lbl_LgrTotal.Text = Toll.ToString("###,###,##0.00");
				FormManager.Frm_Shw_Frm(RcApEq, 0);
			}
		}

		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			// Cancel aborts the exit. Yes saves first and aborts if Changes is still nonzero,
			// meaning the save did not complete. No falls through and closes without saving.
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case (int)DCVB6.vbCancel:

					return;
				case (int)DCVB6.vbYes:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			Close();
		}
		public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
		{
			// The query dialog is configured through globals: the table name in DlgTxt and drill
			// mode in QGrdDrill.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance, 1);
			//Set back to 0 to ensure file name and index are not mixed up
			GlobalConstants.FndQry = 0;
		}

		public void Mnu_JobCost_Click(Object eventSender, EventArgs eventArgs)
		{
			int Ret = 0;
			string SqlStr = String.Empty;
			string Msg = String.Empty;
			decimal Tot = 0;
			decimal NonTx = 0;
			decimal Toll = 0;
			decimal NTx1 = 0;
			decimal NTx2 = 0;
			decimal NTx3 = 0;
			decimal[] AmtFlds = new decimal[10];

			GlobalConstants.PmSave = FrmSave;
			Tot = MBString.Str_Num_Val(Text1[0].Text);
			if ((FormManager.Frm_Vfy_Txt(this, Tot) == -1) && (LedgerProcessor.Lgr_Mak_Grd(0, 12, 0, ref Toll, ref NonTx, ref NTx3, ref NTx2, ref NTx1, ref Msg, Grid1, ref SqlStr, Ret, ref AmtFlds) == 0))
			{
				// Packs five values separated by tabs: Text1[7], Text1[6], Text1[8], the vendor
				// code default and the vendor type default. The job cost subform must read them in
				// this order.
				RcApJb.Tag = Text1[7].Text + "\t" + Text1[6].Text + "\t" + Text1[8].Text + "\t" + VndCdeDft + "\t" + VndTypDft;
				RcApJb.lbl_LgrTotal.Text = Toll.ToString("###,###,##0.00");
				FormManager.Frm_Shw_Frm(RcApJb, 0);
			}
		}

		public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
		{
			// Delegates to the toolbar New button, so menu and toolbar share one code path.
			mbToolBar1.toolStrip_CommandButtons.Items["btnNew"].PerformClick();
		}

		public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
		{
			// The note is captured before editing so DisplayImportantNote can compare it with the
			// edited text.
			string originalNote = Text1[33].Text;
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(originalNote);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// After the copied values are written back, Text1[21] and Text1[1] are blanked so
				// the pasted record does not keep them. The tax code back color is restored, and
				// the period, vendor defaults and totals are recomputed from the pasted values.
				FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt, ref EntDta);
				Text1[21].Text = "";
				Text1[1].Text = "";
				Text1[52].BackColor = Text1[52].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
				SetPeriodFromDate(conn);
				GetVndDft(conn);
				Ttl_Clc(conn);
				// The attachment owner key is rebuilt from the pasted Text1[5], Text1[0] and
				// Text1[1], so attachments follow the new key.
				_dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[5].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[1].Text.Trim());
			}
		}

		public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}

		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case (int)DCVB6.vbCancel:
					return;
				case (int)DCVB6.vbYes:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}

			// The record filter is a field name and value separated by a comma; for example,
			// record 42 gives "rccpay.recnum,42".
			GlobalConstants.PrtRecNum = "rccpay.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 4;
			GlobalConstants.RptMn2 = 6;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));

		}

		public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
		{
			int vbMsg = FormManager.Frm_Ext_Msg(Changes);
			switch (vbMsg)
			{
				case (int)DCVB6.vbCancel:
					return;
				case (int)DCVB6.vbYes:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Frm_Lst_Rcd returns the record number to show and may update LstRcd through ref;
				// focus then moves to the next tab.
				Dsp_Rcd(conn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}

		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			Save4_6sav();
		}
		/// <summary>
		/// ret becomes -1 only when the entered field has the normal Window back color and no
		/// record number is loaded. Only then are defaults filled into the due term, discount term
		/// and discount amount fields.
		/// </summary>
		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int ret = 0;
				if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "")
				{
					ret = -1;
				}
				switch (Array.IndexOf(Text1, eventSender))
				{
					case 11:
						if (Text1[11].Text == "" && ret == -1)
						{
							Text1[11].Text = DueTerm;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim() != "")
							{
								// Marks the form dirty only if the default actually put text into
								// the field.
								Changes = -1;
							}
						};
						break;
					case 12:
						if (Text1[12].Text == "" && ret == -1)
						{
							Text1[12].Text = DscTerm;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim() != "")
							{
								Changes = -1;
							}
						};
						break;
					case 19:
						if (DscRte == 0)
						{
							// The vendor discount rate is read from actpay once and cached in
							// DscRte; a vendor whose rate is 0 is queried again on every entry.
							DscRte = MBString.Str_Num_Val(MiddleMan.GetField(conn, "actpay", "dscrte", MBString.Str_Num_Val(Text1[5].Text).ToString(), "recnum"));
						}
						if (ret != 0 && DscRte > 0 && MBString.Str_Num_Val(Text1[25].Text) > 0)
						{
							// The discount is the amount due in Text1[25] times DscRte percent,
							// rounded to 2 places; for example, 1000.00 at a rate of 2 gives
							// "20.00".
							string rate = MBNumber.Rnd_Num(((MBString.Str_Num_Val(Text1[25].Text) * DscRte) / 100), 2).ToString("###,###,###,###,##0.00");
							Text1[19].Text = rate;
							if (Text1[Array.IndexOf(Text1, eventSender)].Text.Trim() != "")
							{
								Changes = -1;
							}
						};
						break;
				}
				// Resetting LstFcs to 0 makes the matching Leave handler run its field processing.
				LstFcs = 0;
				FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			}
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// KeyData keeps modifiers in bits above 16. Dividing by 65536 drops the key code and
			// yields the VB6 shift mask: Shift 1, Ctrl 2, Alt 4, so Ctrl+Shift gives 3.
			int vbShift = (int)eventArgs.KeyData / 65536;

			VbxTextBox senderTextBox;			
			if (IsShowingFieldHistory)
			{
				senderTextBox = (VbxTextBox)eventSender;
				if (senderTextBox.HasChangeHistory)
					if (eventArgs.KeyCode == Keys.F12)
					{
						RecordHistory.ShowFieldHistory(headerHistories, senderTextBox.DataField, "Recurring Payable", Text1[0].Text, this);
					}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, vbShift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
			if (IsShowingSecurity)
			{
				VbxTextBox textbox = Text1[Array.IndexOf(Text1, eventSender)];
				FormManager.UpdateSecurityIndicator(textbox);
			}			
		}

		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			decimal Amt1 = 0;
			int Ret = 0;
			// LstFcs of -1 skips the leave processing exactly once and rearms it.
			if (LstFcs == -1)
			{
				LstFcs = 0;
			}
			else if (LstFcs == 0)
			{
				using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					if (Form.ActiveForm != null)
					{
						// The active-form check compares window captions. When leaving Text1[8],
						// the job number in Text1[6] is published to GlobalConstants.JobAct.
						if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text && Array.IndexOf(Text1, eventSender) == 8)
						{
							//gets the job account number for requsition detail
							GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[6].Text).ToString();
						}
					}
					Ret = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
					if (Form.ActiveForm != null && Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
						switch (Array.IndexOf(Text1, eventSender))
						{
							case 0:
								{
									if (Text1[0].Text != "")
									{
										Amt1 = MBString.Str_Num_Val(Text1[0].Text);
										Dsp_Rcd(conn, Amt1);
									}
									break;
								}
							case 2:
								SetPeriodFromDate(conn);
								break;
							case 5:
								GetVndDft(conn);
								break;
							case 20:
								//Set OutInv field equal to AmtDue - Apply
								Amt1 = MBString.Str_Num_Val(Text1[25].Text) - MBString.Str_Num_Val(Text1[20].Text);
								Text1[32].Text = MBString.Str_Fmt_Cur(Amt1);
								break;
							case 52:
								// Comparing with defaultTaxCode means rates are reloaded only when
								// the code changes. On rejection the field is cleared, focus
								// returns to it, and the rate lookup is skipped.
								if (defaultTaxCode != MBString.Str_Num_Val(Text1[52].Text))
								{
									int taxCode = (int)MBString.Str_Num_Val(Text1[52].Text);
									if (!ValidTaxCode(conn, taxCode))
									{
										Text1[52].Text = string.Empty;
										FormManager.Frm_Set_Fcs(Text1[52]);
										return;
									}
									// Fills the cached gstRate, pstRate, hstRate and
									// isPstCompounded fields that the tax calculations use.
									CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(conn, taxCode, out gstRate, out pstRate, out hstRate, out isPstCompounded);
									defaultTaxCode = taxCode;
									SetPSTLabelsForQuebec(conn, taxCode);
								}
								break;
						}
					}
				}
			}
		}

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
			// F8 opens the pick list only when the grid selection is a single cell; every other
			// key goes to the grid key handler.
			if (KeyCode == (short)Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(conn);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
		}

		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				GridManager.Grd_Prt(conn, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			int Ret = 0;
			//  If on an active form leave the cell
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				//  Leave the cell and calculate totals
				Grid1_LeaveCellSpecial(Grid1, eventArgs);
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			Ret = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons values sit above bit 20. Dividing by 1048576 gives the VB6 codes: Left
			// 1, Right 2, Middle 4.
			int vbButton = (int)eventArgs.Button / 1048576;
			GridManager.Grt_Mse_Dwn(vbButton, Mnu_PopUp, Text2, Grid1, this, String.Empty, ref TextPop);
		}

		private void Frm4_6_Shown(Object sender, EventArgs e)
		{
			CompressTheForm();
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			//  This section checks if it is a window recall and displays record as needed
			if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(conn, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				}
				GlobalConstants.DlgDrl = "";
			}

			// Runs after any drill-in display, so the attachment owner keys come from the loaded
			// record.
			_dropMan.Populate("actpay", MBString.Str_Num_Val(this.Text1[5].Text), this.ThsFle, MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[1].Text.Trim(), "");
		}

		private void Frm4_6_DragEnter(Object sender, DragEventArgs e)
		{
			_dropMan.SetEffect(ref e);
		}

		private void Frm4_6_DragDrop(Object sender, DragEventArgs e)
		{
			// Dropped files mark the form unsaved only when StoreFiles accepts them.
			if (_dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		private void Mnu_Attachments_Click(Object sender, EventArgs e)
		{
			bool hasDelItems = false;

			// Set parent Key
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(this.Text1[5].Text), MBString.Str_Num_Val(this.Text1[0].Text), this.Text1[1].Text.Trim());

			Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

			if (_dropMan.Changes)
			{
				Changes = -1;
			}

			if (_dropMan.HasUndeletedItems())
			{
				hasDelItems = true;
			}

			FormManager.Frm_Load_Attachment_Button(hasDelItems, this);
		}

		private void Frm4_6_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.Space)
			{
				// Only the Space key is checked by BlockKeyEntry; unhandled keys go on to the
				// hotkey processor.
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}

			if (!eventArgs.Handled)
			{
				FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}
		private void Text1_TextChanged(Object eventSender, EventArgs eventArgs)
		{

			int index = Array.IndexOf(Text1, eventSender);
			// Editing either member of a pair copies all three pairs in one direction: 19↔46,
			// 21↔49 and 16↔48.
			switch (index)
			{
				case 16:
				case 19:
				case 21:
					SyncFooterFields(SyncDirection.UsaToCanada);
					break;
				case 48:
				case 46:
				case 49:
					SyncFooterFields(SyncDirection.CanadaToUsa);
					break;
			}
		}
		private void SyncFooterFields(SyncDirection syncDirection)
		{
			if (syncDirection == SyncDirection.UsaToCanada)
			{
				Text1[46].Text = Text1[19].Text;
				Text1[49].Text = Text1[21].Text;
				Text1[48].Text = Text1[16].Text;
			}
			else if (syncDirection == SyncDirection.CanadaToUsa)
			{
				Text1[19].Text = Text1[46].Text;
				Text1[21].Text = Text1[49].Text;
				Text1[16].Text = Text1[48].Text;
			}
		}
		private bool ValidTaxCode(NorveTor.SQL.Connection connection, int taxCode, bool skipMessage = false)
		{
			// Rejects only tax codes with RITC rates. On rejection it clears defaultTaxCode and
			// the cached rates so nothing computed from an earlier code remains; skipMessage
			// suppresses the message box.
			bool retValue = true;

            // When a tax code has RITC rates the system should not process this recurring payable as the subledger record is to be created without RITC.

			// Note:
			// The tax code was validated in the Text1_Leave() event but is required here again If the tax code has changed in the UI after validation.
			if (CanadaSalesTax.DoesTaxCodeHaveRITC(connection, taxCode))
			{
				// the tax code has RITC rates.
				defaultTaxCode = 0;
				isPstCompounded = false;
				pstRate = 0;
				gstRate = 0;
				hstRate = 0;
				retValue = false; // not valid
				if (!skipMessage)
				{
					MBMessageBox.mbMsgBox("The Tax Code is not valid. Recurring Payables processing doesn't allow tax codes with RITC rates.");
				}
			}
			return retValue;
		}

		private void SetPSTLabelsForQuebec(NorveTor.SQL.Connection connection, int taxCode)
		{
			//Change labels to match QST
			//Header info: QST Info
			//Grid: Labeled as QST Amount
			var isQuebec = CanadaSalesTax.IsTaxCodeForQuebec(connection, taxCode);
			// Sets the header of grid column 11 and the label of Text1[44], in the fore color of
			// Text1[45], to QST for Quebec codes and PST otherwise.
			if (isQuebec)
			{
				Grid1.set_TextMatrix(0, 11, "QST Amount");
				Text1[44].UpdateDynamicLabel("QST", Text1[45].ForeColor);
			}
			else
			{
				Grid1.set_TextMatrix(0, 11, "PST Amount");
				Text1[44].UpdateDynamicLabel("PST", Text1[45].ForeColor);
			}
		}

		/// <summary>
		/// Recalculate tax on rows
		/// </summary>
		private List<int> RecalcSalesTaxOnRows()
		{
			List<int> RowsToUpdate = new List<int>();

			int startSelectedRow = Grid1.Row;
			int endSelectedRow = Grid1.RowSel;

			// Row and RowSel can be reversed when the selection runs upward; a Row of 7 with a
			// RowSel of 3 becomes 3..7.
			if (startSelectedRow > endSelectedRow)
			{
				MBNumber.Swp_Num_Int(ref startSelectedRow, ref endSelectedRow);
			}

			bool hasMultipleSalesTaxAmounts = false;
			for (int i = startSelectedRow; i <= endSelectedRow; i++)
			{
				//get Tax, PST and QST
				decimal tax = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 10));
				decimal pst = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 12));
				decimal qst = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 11));
				// A row is listed if any of grid columns 10, 11 or 12 is nonzero.
				if (tax != 0 || pst != 0 || qst != 0)
				{
					RowsToUpdate.Add(i);

					decimal total = tax + pst + qst;
					// The flag is set when the sum differs from each single amount, which with
					// positive amounts means two or more are nonzero; for example, 5 and 3 give 8,
					// matching neither.
					if (total != tax && total != pst && total != qst)
					{
						hasMultipleSalesTaxAmounts = true;
					}
				}
			}

			if (RowsToUpdate.Count > 0)
			{
				// The message uses the current column header with a leading "*" removed; for
				// example, "* Amount" becomes "Amount".
				string titleToUse = Grid1.get_TextMatrix(0, Grid1.Col);
				if (titleToUse.StartsWith("*"))
				{
					titleToUse = titleToUse.Substring(1).TrimStart();
				}
				string message = "You have changed the " + titleToUse;
				string suffix = "";
				// The suffix wording distinguishes several rows, one row with several tax amounts,
				// and one row with a single amount.
				if (RowsToUpdate.Count > 1)
					suffix = " on rows that already have sales tax amounts.";
				else if (hasMultipleSalesTaxAmounts)
					suffix = " on a row that already have sales tax amounts.";
				else
					suffix = " on a row that already has a sales tax amount.";
				message += suffix;

				if (MBMessageBox.mbMsgBox(message + "\n\nDo you want the sales tax to be automatically recalculated?", (int)MsgBoxStyle.YesNo) == (int)DialogResult.No)
				{
					//Clear out rows as we don't need them
					RowsToUpdate.Clear();
				}
			}

			// An empty list means either no selected row had tax or the user declined
			// recalculation.
			return RowsToUpdate;
		}
	}
}
