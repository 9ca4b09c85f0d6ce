/*
 * Handles user input and menu commands for a form that edits and posts recurring transactions
 * stored in the rcctrn table. Header fields live in the Text1 array, and line items live in Grid1,
 * edited through the floating Text2 box. The Changes field is the form-wide dirty flag: -1 means
 * unsaved edits, 0 means saved. Save, print, recall and exit all check it first. LstFcs lets one
 * field's Leave handler be skipped. Posting either handles the displayed record through
 * Save1_4pst, or loads and posts each record on or before a cutoff date in turn. Attachments are
 * kept in _dropMan, keyed by the record number in Text1[0].
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_4 : VbxForm
	{
		/// <summary>
		/// All Text1 elements share these handlers, and each finds its element by searching the
		/// array for the sender. Resetting LstFcs to 0 here lets the matching Leave run its
		/// lookups.
		/// </summary>
		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
			int tempRefParam = Changes;
			FormManager.Frm_Txt_Gfc(ref tempRefParam, this.Text1[Array.IndexOf(this.Text1, eventSender)]);
			Changes = tempRefParam;
		}
		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// The modifier bits of KeyData are shifted down to VB-style flags: Shift (0x10000)
			// gives 1, Control (0x20000) gives 2, Alt (0x40000) gives 4, so Ctrl+Shift gives 3.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			// In field-history mode every key is swallowed. F12 on a box with history opens that
			// field's change log for the record number in Text1[0].
			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxTextBox textBox = (VbxTextBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, textBox.DataField, "Recurring Transaction", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			// In security mode only F7 reaches the shared key handler, and the security indicator
			// is refreshed afterwards.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(this.Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref Changes);
			if (eventArgs.KeyCode == Keys.F7)
			{
				// Text1[9] is the zip field and Text1[10] the state field, matching the vendor
				// lookup order in Text1_Leave. F7 there re-evaluates whether a zip is required and
				// resizes its label.
				if (Array.IndexOf(this.Text1, eventSender) == 9)
				{
					isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[9]);
					FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[10], Text1[9], isZipCodeRequired);
				}

			}

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(this.Text1[Array.IndexOf(this.Text1, eventSender)]);
			}
		}
		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int tempRefParam = Changes;
			// The shared filter may rewrite the key. A result of 0 rejects it and marks the event
			// handled.
			FormManager.Frm_Txt_Lng(ref tempRefParam, ref KeyAscii, this.Text1[Array.IndexOf(this.Text1, eventSender)]);
			Changes = tempRefParam;
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string custRecs = string.Empty;
				string TmpBfr = string.Empty;
				decimal Rec_Nbr = 0M;
				decimal RecNum = default(decimal);
				int V_Rcd = 0;

				// LstFcs of -1 suppresses exactly one Leave and re-arms the next one.
				if (LstFcs == -1)
				{
					LstFcs = 0;
					return;
				}

				if (LstFcs == 0)
				{
					V_Rcd = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(this.Text1, eventSender)]);
					if (!(Form.ActiveForm == null))
					{
						// Lookups run only while this form is the active window, compared by
						// caption, so focus moving to another form does not load data.
						if (Text1[Array.IndexOf(this.Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
						{
							switch (Array.IndexOf(this.Text1, eventSender))
							{
								// Text1[0] is the record number. Leaving it with text loads that
								// record, and leaving it empty does nothing.
								case 0:
									if (Text1[0].Text.Length > 0)
									{
										RecNum = MBString.Str_Num_Val(Text1[0].Text);
										this.Dsp_Rcd(connection, RecNum);
									}
									return;
								case 2:
									// Text1[2] is the transaction date, from which the posting
									// period is derived.
									SetPeriodFromDate(connection);
									return;
								case 8:
									// Text1[8] holds a vendor number that is looked up by recnum
									// in actpay.
									Rec_Nbr = MBString.Str_Num_Val(Text1[8].Text);
									custRecs = Rec_Nbr.ToString();

									TmpBfr = MiddleMan.GetField(connection, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde", custRecs, "recnum");

									if (TmpBfr.Length > 0)
									{
										// Each Str_Nxt_Str call consumes the next tab-separated
										// value from TmpBfr, so these assignments must follow the
										// column list order: name, address 1, address 2, city,
										// state, zip.
										Text1[3].Text = MBString.Str_Nxt_Str(1, ref TmpBfr, "\t");
										Text1[5].Text = MBString.Str_Nxt_Str(1, ref TmpBfr, "\t");
										Text1[6].Text = MBString.Str_Nxt_Str(1, ref TmpBfr, "\t");
										Text1[11].Text = MBString.Str_Nxt_Str(1, ref TmpBfr, "\t");
										Text1[10].Text = MBString.Str_Nxt_Str(1, ref TmpBfr, "\t");
										Text1[9].Text = MBString.Str_Nxt_Str(1, ref TmpBfr, "\t");
										// The vendor field is then redisplayed as number and name,
										// for example "125 - " followed by the name in Text1[3].
										Text1[8].Text = custRecs.Trim() + " - " + Text1[3].Text;
									}
									return;
							}
						}
					}
				}
			}
		}
		public void Mnu_Equipment_Click(Object eventSender, EventArgs eventArgs)
		{
			int I = 0;
			string sg_Drv = string.Empty;
			string cRecs = string.Empty;
			decimal TtlDbt = 0;
			decimal TtlCrd = 0;
			decimal TtlUnt = 0;
			decimal TtlHrs = 0;
			decimal TtlAmt = 0;

			decimal[] upgradeHelper3 = new decimal[10];
			// ~x != 0 holds for every return value except -1, so the equipment form opens unless
			// Lgr_Mak_Grd returns -1. It shows the credit total of the grid and receives Text1[7]
			// in its Tag.
			if (~LedgerProcessor.Lgr_Mak_Grd(0, 4, 0, ref TtlDbt, ref TtlCrd, ref TtlUnt, ref TtlHrs, ref TtlAmt, ref cRecs, Grid1, ref sg_Drv, I, ref upgradeHelper3) != 0)
			{
				RecEqp.Tag = Text1[7].Text;
				RecEqp.lbl_LgrTotal.Text = TtlCrd.ToString("###,###,##0.00");
				FormManager.Frm_Shw_Frm(RecEqp, 0);
			}
		}
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			// Frm_Ext_Msg returns 2 to cancel and 6 to save first. Any other answer closes without
			// saving. After a save, a nonzero Changes means it failed, so the form stays open.
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2: //cancel exit
					return;
				case 6://save
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0) //changes weren't saved
					{
						return;
					}
					//save worked
					break;
			}
			Close();
		}
		public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
		{
			// These globals steer the Queries dialog, and FndQry is cleared again once Frm_Shw_Frm
			// returns.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;

			FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);

			GlobalConstants.FndQry = 0;
		}
		public void Mnu_JobCost_Click(Object eventSender, EventArgs eventArgs)
		{
			int I = 0;
			string sg_Drv = string.Empty;
			string cRecs = string.Empty;
			decimal TtlDbt = 0;
			decimal TtlCrd = 0;
			decimal TtlUnt = 0;
			decimal TtlHrs = 0;
			decimal TtlAmt = 0;

			decimal[] upgradeHelper4 = new decimal[10];
			// Same test as the equipment menu, but the job-cost form shows the debit total.
			if (~LedgerProcessor.Lgr_Mak_Grd(0, 4, 0, ref TtlDbt, ref TtlCrd, ref TtlUnt, ref TtlHrs, ref TtlAmt, ref cRecs, Grid1, ref sg_Drv, I, ref upgradeHelper4) != 0)
			{
				RecCst.Tag = Text1[7].Text;
				RecCst.lbl_LgrTotal.Text = TtlDbt.ToString("###,###,##0.00");
				FormManager.Frm_Shw_Frm(RecCst, 0);
			}
		}
		public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
		{
			// Runs through the toolbar's New button handler so menu and button share one path.
			FormManager.Frm_Set_Fcs(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"] as ToolStripButton);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}
		public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
		{
			// Text1[33] holds the notes. The text from before editing is passed on so the
			// important-note popup can work with both old and new values.
			string priorNoteVal = Text1[33].Text;

			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{

				DisplayImportantNote(priorNoteVal);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}
		public void Mnu_OtherTrans_Click(Object eventSender, EventArgs eventArgs)
		{
			// A menu item's Tag names a security action, and a restricted action stops here.
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			int RecsPstd = 0;
			int TmpDrv = 0;
			string targetFile = string.Empty;
			string CtrTxt = string.Empty;
			string cutoffDate = string.Empty;
			string cutoffDateSql = string.Empty;
			string qry = string.Empty;

			// With unsaved edits the user must answer Yes to continue. Posting loads other records
			// into the form, replacing what is shown.
			if (Changes == -1)
			{
				//Changes = -1, the form may not be saved.
				if (MBMessageBox.mbMsgBox("Your changes have not been saved." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to begin posting anyway?", 4) != System.Convert.ToInt32(DialogResult.Yes))
				{
					//Not Saving
					return;
				}
			}

			// A true result from Sec_Msg blocks the user from posting, the same check Save uses.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				//Ask what the cutoff date is
				//If user cancels, nothing happens
				//GlobalConstants.TmpNte is a global variable for storing the cutoff date
				GlobalConstants.TmpNte = "";
				FormManager.Frm_Shw_Frm(PostingCutoffDate.DefInstance, 1);

				//If the cutoff date is a valid date, then proceed.
				if (MBDate.MbIsDate(GlobalConstants.TmpNte))
				{
					cutoffDate = GlobalConstants.TmpNte;
					// The cutoff date is embedded between # date delimiters, selecting every
					// recurring transaction dated on or before it.
					qry = "Select rcctrn.recnum from rcctrn Where rcctrn.trndte <= #" + cutoffDate + "#";

					string[] transInfo = new string[2];
					RowData row = connection.ReadData(qry);
					// Each row comes back as one string. Element 1 of its converted array is used
					// as the record number.
					List<string> transactionList = row.GetFieldData();

					if (transactionList.Count == 0)
					{
						MBMessageBox.mbMsgBox("No recurring transactions found to post.");
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						return;
					}

					//Prompt the user to archive if the current period is being used
					if ((mbToolBar1.GetPeriodNumberFromButton() == 0) && LedgerProcessor.Lgr_Archive_Warning())
					{
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
						return;
					}

					//There are more than 0 transactions, confirm posting before proceeding further
					string strTransactions = " transaction";
					string strPostingPeriod = ".";
					// Wording follows the count: 1 gives "1 transaction will be posted.", while 3
					// gives "3 transactions" and "from each record."
					if (transactionList.Count > 1)
					{
						strTransactions = " transactions";
						strPostingPeriod = " from each record.";
					}
					if (GlobalConstants.UsePeriodSetFromDate)
					{
						//DateToPeriod mode
						//because we allow the user to process the records to either the current period or the period set by the date
						//we prompt with a Yes No Cancel message.
						//Yes -- post using the period set by the date
						//No --- post all to the current period
						//Cancel --- do not post
						postMultipleToCurrentPeriod = false; //if they select No this is toggled to true

						CtrTxt = "Reminder: " + transactionList.Count.ToString() + strTransactions + " will be posted." + GlobalConstants.CrtLnf;
						CtrTxt = CtrTxt + "Due to your company settings, the program will set the posting period using the transaction date" + strPostingPeriod + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
						CtrTxt = CtrTxt + "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
						CtrTxt = CtrTxt + "Click No to post to the current period, " + LedgerProps.DefaultPeriod.ToString() + ".";
						// Style 3 asks Yes/No/Cancel and style 4 asks Yes/No.
						int answer = MBMessageBox.mbMsgBox(CtrTxt, 3);

						if (answer == System.Convert.ToInt32(DialogResult.Cancel))
						{
							//Don't post cutoff date transactions
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							return;
						}
						else
						{
							//If they select No then we set postMultipleToCurrentPeriod to true, process the records and skip the posting period set based
							//on the transaction date
							if (answer == System.Convert.ToInt32(DialogResult.No))
							{
								// The flag is a form field, so the No choice holds for every
								// record posted in the loop below.
								postMultipleToCurrentPeriod = true;
							}
						}
					}
					else
					{
						CtrTxt = "Reminder: " + transactionList.Count.ToString() + strTransactions + " will be posted." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";

						if (MBMessageBox.mbMsgBox(CtrTxt, 4) == System.Convert.ToInt32(DialogResult.No))
						{
							//Don't post cutoff date transactions
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							return;
						}
					}

					//Read the records that match the cutoff date
					foreach (string recNum in transactionList)
					{
						transInfo = MBString.ConvertToStringArray(recNum);
						int postResult = 0;
						bool recordIsBlockedForJobSecurity = false;
						// A record whose jobs the user may not access is skipped if the user
						// chooses to continue. Choosing No ends the run without the summary
						// message.
						if ((GlobalConstants.UserSubjectToJobLevelSecurity) && RecordIsBlockedForJobSecurityAccess(connection, MBString.Str_Num_Val(transInfo[1])))
						{
							if (((int)(MessageBox.Show("Unable to post a transaction matching the cutoff date because the record has a job reference that you don't have security access to." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue posting other transactions?", Application.ProductName, MessageBoxButtons.YesNo)) == (int)DialogResult.No))
							{
								return;
							}

							recordIsBlockedForJobSecurity = true;
						}

						if (!recordIsBlockedForJobSecurity)
						{
							// Each record is loaded into the form and posted from it, so the form
							// ends up showing the last record processed.
							Dsp_Rcd(connection, MBString.Str_Num_Val(transInfo[1]));
							postResult = Save1_4pst();

							// -1 counts as posted. 2 stops the whole run without a summary,
							// whether or not KillReader throws. Any other nonzero result skips the
							// record.
							if (postResult == -1)
							{
								//Count the posted transaction
								RecsPstd++;
							}
							else if (postResult != 0)
							{
								//Error occurred
								if (postResult == 2)
								{
									try
									{
										FileIO.KillReader(TmpDrv, targetFile);
										return;
									}
									catch (Exception)
									{
										return;
									}
								}

							}
						}
					}
					// The summary gives the count of records whose post returned -1.
					MBMessageBox.mbMsgBox(RecsPstd.ToString() + " recurring transactions were posted.");
				}
			}
		}
		public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
		{
			// After pasting, the period is recalculated from the pasted date, totals are
			// refreshed, and attachments are re-keyed to the pasted record number.
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				SetPeriodFromDate(connection);
			}

			Dsp_Ttl();
			this._dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text);
		}
		public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
		{
			// The period picker reads the form's period from PmPrd.
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}
		public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
		{
			Grid1.Refresh();
			// The popup item's position in Mnu_Pop selects the grid action. Item 0 opens the cell
			// editor window. Items 4, 6, 9 and 10 change amounts, so totals are redrawn. All other
			// items also pass the line-number sort state by reference.
			switch (Array.IndexOf(Mnu_Pop, eventSender))
			{
				case 0:
					GridManager.Grd_Wnd(this.Grid1, Text2, ref Changes);
					break;
				case 4:
				case 6:
				case 9:
				case 10:
					GridManager.Grd_Btn(Grid1, (Array.IndexOf(Mnu_Pop, eventSender)), ref Changes, Text2, Btn_Gtx[1]);
					EntDta = Grid1.CtlText;
					Dsp_Ttl();
					break;
				default:
					GridManager.Grd_Btn(Grid1, (Array.IndexOf(Mnu_Pop, eventSender)), ref Changes, Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
					EntDta = Grid1.CtlText;
					break;
			}
			// Focus goes back to the grid editor whichever action ran.
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}
		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			// Same save-before-leaving prompt as exit: 2 cancels, 6 saves, and a failed save stops
			// printing.
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2: //cancel printing
					return;
				case 6://save
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0) //changes weren't saved
					{
						return;
					}
					//save worked
					break;
			}

			// The report filter is the field and value pair for the current record number. The
			// three menu selectors choose the report.
			GlobalConstants.PrtRecNum = "rcctrn.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 1;
			GlobalConstants.RptMn2 = 4;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
		}
		public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
		{
			int V_Chg = FormManager.Frm_Ext_Msg(Changes);
			switch (V_Chg)
			{
				case 2:
					return; //(cancel)
				case 6:    //  (save)
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Frm_Lst_Rcd yields the last-used record number tracked in LstRcd, and that
				// record is reloaded.
				Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			// A true result from Sec_Msg means the user may not save.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			Save1_4sav();
		}
		/// <summary>
		/// Posts only the displayed record, with the same security, unsaved-changes and archive
		/// checks as cutoff posting.
		/// </summary>
		public void Mnu_ThisTrans_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			string recordRange = string.Empty;

			if (Changes == -1)
			{
				//The form has not been saved, ask if the user wants to proceed
				if (MBMessageBox.mbMsgBox("Your changes have not been saved." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to begin posting anyway?", 4) != System.Convert.ToInt32(DialogResult.Yes))
				{
					//Cancel
					return;
				}
			}

			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}

			//Prompt the user to archive if the current period is being used
			if ((mbToolBar1.GetPeriodNumberFromButton() == 0) && LedgerProcessor.Lgr_Archive_Warning())
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// When periods follow dates, the toolbar period is set from Text1[2] only if
				// CanSetPostingPeriodFromDate accepts it. Otherwise the toolbar period is left as
				// it was.
				if (GlobalConstants.UsePeriodSetFromDate)
				{
					int period = -1;
					int year = -1;
					bool validated = false;

					//Display warning if month and year button are not set.
					if (FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text, out period, out year, validated))
					{
						mbToolBar1.SetPostingPeriodOnButton(period, year);
					}
				}
			}
			Save1_4pst();
		}
		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
		{

			// In the grid editor, undo goes to the grid. Anywhere else Ctrl+Z is sent to the
			// focused control.
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
			}
			else
			{
				SendKeys.Send("^Z");
			}

		}
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// When a selection spans columns, the current cell's colors are restored, the
			// selection collapses to the current column, and that column is highlighted again.
			if (Grid1.ColSel != Grid1.Col)
			{
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}
			// The grid cell mirrors the editor on every keystroke.
			Grid1.CtlText = Text2.Text;
		}
		private void Text2_Enter(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}
		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}
		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = eventArgs.KeyChar;
				int CapVal = 0;
				CapVal = KeyAscii;
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
				// Enter (13) commits the line through Grd_Prt, so totals are recomputed. The key
				// is captured before Grd_Prt can change KeyAscii.
				if (CapVal == 13)
				{
					Dsp_Ttl(); //show new totals
				}

				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}
		private void Text2_Leave(Object eventSender, EventArgs eventArgs)
		{
			if (!(Form.ActiveForm == null))
			{
				// The cell is committed only if this form is still the active one. The editor is
				// always hidden.
				if (this.Text == Form.ActiveForm.Text)
				{
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}
		private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			// MouseButtons values are shifted down: Left (0x100000) gives 1, Right (0x200000)
			// gives 2, Middle (0x400000) gives 4.
			int Button = (int)eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, String.Empty, ref TextPop);
		}
		private void Frm1_4_Shown(Object sender, EventArgs e)
		{
			CompressTheForm();
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
			FormManager.Frm_Set_Fcs(Text1[0]);
			// A drill-through record number left in DlgDrl is shown once, then cleared so later
			// openings start empty.
			if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
				}
				GlobalConstants.DlgDrl = "";
			}

			// Attachments are loaded for whatever record is displayed at this point.
			this._dropMan.Populate("rcctrn", MBString.Str_Num_Val(Text1[0].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text, "");
		}
		private void Frm1_4_DragEnter(object sender, DragEventArgs e)
		{
			this._dropMan.SetEffect(ref e);
		}

		private void Frm1_4_DragDrop(object sender, DragEventArgs e)
		{
			// Files dropped onto the form are added to _dropMan and mark the record unsaved.
			if (this._dropMan.StoreFiles(e))
			{
				FormManager.Frm_Load_Attachment_Button(true, this);
				Changes = -1;
			}
		}

		private void Mnu_Attachments_Click(object sender, EventArgs e)
		{
			bool attachmentsExist = false;
			// The drop manager is re-keyed to the current record before the dialog reads it.
			this._dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text);

			Attachments.DefInstance.SetDropManager(this._dropMan);

			FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

			if (this._dropMan.Changes == true)
			{
				Changes = -1;
			}

			//check to see if there are any items in the _dropMan.fileInformation list that are in the 
			//database but marked for undeletion
			if (this._dropMan.HasUndeletedItems())
			{
				attachmentsExist = true;
			}

			FormManager.Frm_Load_Attachment_Button(attachmentsExist, this);
		}
		private bool RecordIsBlockedForJobSecurityAccess(Connection connection, decimal recordNumber)
		{
			bool recordIsBlockedForJobSecurity = false;

			// Only records already stored in rcctrn are checked. Job-cost rows are checked first,
			// and the line check runs only if those pass.
			if ((GlobalConstants.UserSubjectToJobLevelSecurity) && (MiddleMan.RecordExists(connection, "rcctrn", recordNumber.ToString(), "recnum")))
			{
				recordIsBlockedForJobSecurity = RecordIsBlockedForJobCostSecurityAccess(recordNumber);

				//if the record isn't blocked for job cost access
				//check if the record is blocked for job table access
				if (!recordIsBlockedForJobSecurity)
				{
					recordIsBlockedForJobSecurity = BlockJobSecurityLineAccess(recordNumber);
				}

			}

			return recordIsBlockedForJobSecurity;
		}

		private bool RecordIsBlockedForJobCostSecurityAccess(decimal recordNumber)
		{
			bool recordIsBlockedForJobSecurity = false;
			const string field = "jobnum";

			// Rows are read including deleted ones. A record with no job rows counts as blocked.
			// With jobs 10 and 20 where only 10 is accessible, the loop returns true at 20.
			if (GlobalConstants.UserSubjectToJobLevelSecurity)
			{
				string qry = "Select " + field + " from rccjob Where recnum = " + recordNumber.ToString();
				string[] jobRecordInfo = new string[2];
				decimal jobNumber = default(decimal);
				bool includeDeleted = true;
				RowData row = DatabaseConnection.singleton.Database.ReadData(qry, includeDeleted);
				List<string> transactions = row.GetFieldData();

				if (transactions.Count == 0)
				{
					recordIsBlockedForJobSecurity = true; //no job records to compare to
				}

				foreach (string job in transactions)
				{
					jobRecordInfo = MBString.ConvertToStringArray(job);
					jobNumber = MBString.Str_Num_Val(jobRecordInfo[1]);
					if (!JobSecurity.HasAccessToJobRecord(jobNumber))
					{
						return true; //no access to the job
					}
				}
			}
			return recordIsBlockedForJobSecurity;
		}

		private void Frm1_4_KeyDown(object sender, KeyEventArgs eventArgs)
		{

			// Space is offered to BlockKeyEntry first. Only keys it leaves unhandled reach the
			// hotkey processor.
			if (eventArgs.KeyCode == Keys.Space)
			{
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}

			if (!eventArgs.Handled)
			{
				FormManager.DataControlHotKeyProcessor(this, this.mbToolBar1, eventArgs, ref this.isDisplayingRecord);
			}
		}

		private void combo_Click(Object eventSender, EventArgs eventArgs)
		{
			// Any combo click or selection change marks the form unsaved.
			Changes = -1;
		}
		private void combo_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			this.combo_Click(eventSender, eventArgs);

		}
		private void combo_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc((Control)eventSender);
		}
		private void combo_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Field-history and security modes treat combo keys exactly as Text1_KeyDown does.
			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox comboBox = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Recurring Transaction", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Cmb_Dwn((VbxComboBox)eventSender, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator((VbxComboBox)eventSender);
			}
		}
		private void combo_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// A KeyAscii rewritten to 0 by the filter rejects the key.
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
	}
}
