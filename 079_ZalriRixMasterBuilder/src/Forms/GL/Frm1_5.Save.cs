/*
 * Saves a bank reconciliation for a cash account from the grid on this form, and handles the
 * form's other edits, menus and bank feeds links. Mnu_Save_Click reads a description and a
 * statement date from a dialog, then acts on GlobalConstants.ReconStatus. Status "T" only rewrites
 * the active flag on ledger and prior-year rows. Status "F" or "FP" writes a bnkrec header with
 * one bnklin line per ledger row, sets ledger statuses and deletes the bank transactions it
 * collected, all in one transaction; "FP" first makes a PDF report. Refresh and add-entry handlers
 * note the rows marked cleared or matched, let the grid reload, then mark those rows again.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.ApplicationTelemetry;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.Globalization;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.SageBankFeeds;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static ZalriRix.Messaging.ScrollableMessage;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_5
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Any return before the transaction opens leaves the database untouched, which covers a
		/// security refusal, a cancelled dialog status and declining to close Report Printing.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			string Fld = "";
			string dscrpt = "";
			string fld = "";
			string Wstr = "";
			string stmdte = string.Empty;
			int LstRow = 0;
			int FchRcd = 0;

			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave))
			{
				return;
			}

			// Cleared before the dialog opens so that a value left by an earlier dialog is not
			// read as this dialog's answer.
			GlobalConstants.DlgRtn = "";

			using (var saveDlg = new SaveBankReconciliation())
			{
				saveDlg.StatementCutOffDate = Text1[2].Text;
				_ = saveDlg.ShowDialog();
			}

			string dlgRtn = GlobalConstants.DlgRtn;

			// this is a little awkward, but moving the code below from the SaveBankReconciliation dialog to here was even trickier
			dscrpt = MBString.Str_Nxt_Stx(ref dlgRtn, GlobalConstants.vbTab);
			stmdte = MBString.Str_Nxt_Stx(ref dlgRtn, GlobalConstants.vbTab);

			// Cleared again so the consumed answer cannot reach the next dialog that reads it.
			GlobalConstants.DlgRtn = "";

			//if no (save) no edit here, otherwise process the text given and continue
			switch(GlobalConstants.ReconStatus)
			{
				case "T":
					FchRcd = 1;
					break;

				case "F":
				case "FP":
					FchRcd = 0;
					
					if (GlobalConstants.ReconStatus == "FP")
					{
						// The PDF is made by a new ReportPrinting instance, so an open Report
						// Printing window must be closed first or the save is abandoned.
						if(FormManager.Frm_Is_Opn("ReportPrinting"))
						{
							string ReportPrintingOpenMsg;

							ReportPrintingOpenMsg = "The PDF report file cannot be created because the Report Printing window is open.\n\n";
							ReportPrintingOpenMsg += "To close the Report Printing window and create the PDF report file, click Yes.\n\n";
							ReportPrintingOpenMsg += "To quit the final bank reconciliation process and cancel the PDF report file creation, click No.";

							if (MBMessageBox.mbMsgBox(ReportPrintingOpenMsg, MBMessageBox.DialogButtons.YesNo) == MBMessageBox.mbYes)
							{
								FormManager.Form_Unload_Form("ReportPrinting");
								// Lets the unload finish before PrintPDF creates its own
								// ReportPrinting window.
								Application.DoEvents();
							}
							else
							{
								return;
							}							
							
						}
						PrintPDF();  // print the pdf file
					}
					break;

				// Any other status returns here, before the cursor, the grid or the database are
				// touched.
				default:
					return;
			}

			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// Fnd_Lst gives the last used grid row; rows 1 through LstRow are walked below, and
			// row 0 is the header.
			FormManager.Frm_Set_Fcs(Grid1);
			Grid1.Row = 1;
			LstRow = GridManager.Fnd_Lst(Grid1);

			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// Every update in both paths shares this transaction and is committed
					// together; a SQLException before Commit skips the commit, so none of the
					// updates are saved.
					using (Transaction transaction = conn.BeginTransaction())
					{
						this.Grid1.Redraw = false;

						// Column 1 holds the record number, with a leading "P" for a prior-year
						// check row whose number follows the P. Column 2 starts with C or M for a
						// cleared or matched row, and column 7 holds the bank transaction hash.
						if (FchRcd == 1)
						{
							for (int c = 1; c <= LstRow; c++)
							{
								// update cleared/matched records
								string rcdTrnHsh = Grid1.get_TextMatrix(c, 7);

								// Math.Min keeps Substring from throwing on an empty cell; an
								// empty cell yields "" and falls to the else branch.
								if (Grid1.get_TextMatrix(c, 1).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(c, 1).Trim().Length, 1)) == "P")
								{
									// prior year checkbook
									switch (Grid1.get_TextMatrix(c, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(c, 2).Trim().Length, 1)))
									{
										// For prior-year rows, a cleared or matched row gets
										// active "1" and any other row gets "0". For example,
										// "P45" marked "Clear" sets prichk record 45 to active=1
										// with that row's hash.
										case "C":
										case "M":
											fld = "1";
											break;
										default:
											fld = "0";
											break;
									} //switch
									// Field names and values are passed as two tab-joined lists
									// whose entries line up by position.
									Fld = "active" + GlobalConstants.vbTab + "trnhsh";
									Wstr = fld + GlobalConstants.vbTab + rcdTrnHsh;
									MiddleMan.IsUpdatedField(transaction, "prichk", Fld, Wstr, MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1).Substring(1)).ToString(), "recnum", false);
								}
								else
								{
									// Current-year rows get active "1" when cleared or matched,
									// otherwise "2".
									switch (Grid1.get_TextMatrix(c, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(c, 2).Trim().Length, 1)))
									{
										case "C":
										case "M":
											fld = "1";
											break;
										default:
											fld = "2";
											break;
									} //switch
									Fld = "active" + GlobalConstants.vbTab + "trnhsh";
									Wstr = fld + GlobalConstants.vbTab + rcdTrnHsh;
									MiddleMan.IsUpdatedField(transaction, "lgrtrn", Fld, Wstr, MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1)).ToString(), "recnum", false);
								}
							} //for
						}
						else
						{
							// need to create the parent section
							List<RecordDataInfo> parentRecordList = new List<RecordDataInfo>();
							// The header takes the account number, cutoff date and balance from
							// Text1[1], Text1[2] and Text1[4], the statement start and end amounts
							// from Text11 and Text12, and today as the save date.
							parentRecordList.Add(new RecordDataInfo("lgract", MBString.Str_Num_Val(Text1[1].Text).ToString()));
							parentRecordList.Add(new RecordDataInfo("dscrpt", dscrpt));
							parentRecordList.Add(new RecordDataInfo("svedte", MBDate.CurDte()));
							parentRecordList.Add(new RecordDataInfo("stmdte", stmdte));
							parentRecordList.Add(new RecordDataInfo("cutdte", Text1[2].Text));
							parentRecordList.Add(new RecordDataInfo("curbal", MBString.Str_Num_Val(Text1[4].Text).ToString()));
							parentRecordList.Add(new RecordDataInfo("stmbeg", MBString.Str_Num_Val(Text11.Text).ToString()));
							parentRecordList.Add(new RecordDataInfo("stmend", MBString.Str_Num_Val(Text12.Text).ToString()));
							string parentRecord;

							// Returns the header record number; parentRecord comes back through
							// the out parameter and is given to each line as _idref.
							decimal headerRecord = MiddleMan.AddNewParentRecord(transaction, "bnkrec", parentRecordList, out parentRecord);

							// update the uncleared entries (clear, add partial)
							List<string> clearedLedgerRecords = new List<string>();
							// Carries over from row to row: a "checks"/"cheques" heading row sets
							// 2 and a "deposits" heading row sets 1, and the following rows keep
							// that type until the next heading. Rows before any heading get 0.
							int currentLineType = 0;
							for (int c = 1; c <= LstRow; c++)
							{
								// update cleared/matched records
								string rcdTrnHsh = Grid1.get_TextMatrix(c, 7);
								string bankLineType = Grid1.get_TextMatrix(c, 1).Trim().ToLower();
								if (bankLineType == "checks" || bankLineType == "cheques")
								{
									currentLineType = 2;
								}
								else if(bankLineType == "deposits")
								{
									currentLineType = 1;
								}

								if (Grid1.get_TextMatrix(c, 1).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(c, 1).Trim().Length, 1)) == "P")
								{
									// prior year checkbook
									var lineCategory = Grid1.get_TextMatrix(c, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(c, 2).Trim().Length, 1));

									bool isCleared = (lineCategory == "C" || lineCategory == "M");

									// The record number is read from column 1 after its leading
									// "P".
									decimal priorYearLedgerEntry = MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1).Substring(1));

									// A bnklin line is written only when the record number parses
									// to a positive value.
									if (priorYearLedgerEntry > 0)
									{
										AddLineData(transaction, parentRecord, headerRecord, c, currentLineType, priorYearLedgerEntry, isCleared, true, rcdTrnHsh);
									}

									// Note the value mapping differs from the "T" path: here
									// cleared or matched sets status 2, anything else status 1,
									// and active is set to 0 in every case.
									switch (lineCategory)
									{
										case "C":
										case "M":
											fld = "2";
											break;
										default:
											fld = "1";
											break;
									} //switch
									Fld = "status" + GlobalConstants.vbTab + "active";
									Wstr = fld + GlobalConstants.vbTab + "0";
									MiddleMan.IsUpdatedField(transaction, "prichk", Fld, Wstr, MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1).Substring(1)).ToString(), "recnum", false);
									// Every updated prior-year row with a non-empty hash is
									// queued, cleared or not; Contains keeps each hash in the list
									// once.
									if (rcdTrnHsh.Length > 0 && !clearedLedgerRecords.Contains(rcdTrnHsh))
									{
										clearedLedgerRecords.Add(rcdTrnHsh);
									}
								}
								else
								{
									var lineCategory = Grid1.get_TextMatrix(c, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(c, 2).Trim().Length, 1));
									bool isCleared = (lineCategory == "C" || lineCategory == "M");

									decimal ledgerEntry = MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1));

									if (ledgerEntry > 0)
									{
										AddLineData(transaction, parentRecord, headerRecord, c, currentLineType, ledgerEntry, isCleared, false, rcdTrnHsh);
									}

									switch (lineCategory)
									{
										case "C":
										case "M":
											fld = "2";
											break;
										default:
											fld = "1";
											break;
									} //switch
									Fld = "status" + GlobalConstants.vbTab + "active";
									Wstr = fld + GlobalConstants.vbTab + "0";

									string ledgerRecord = MBString.Str_Num_Val(Grid1.get_TextMatrix(c, 1)).ToString();

									// Status is read again inside the transaction. Only rows with
									// status below 3 are updated, so a row whose status changed
									// after the grid loaded is left alone.
									if(MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgrtrn", "status", ledgerRecord, "recnum")) < 3)
									{
										// If the record is active or cleared (1, or 2), it
										// may be updated. Otherwise assume that the record
										// was voided by another user, after the grid was loaded.
										MiddleMan.IsUpdatedField(transaction, "lgrtrn", Fld, Wstr, ledgerRecord, "recnum", false);
										if (rcdTrnHsh.Length > 0 && !clearedLedgerRecords.Contains(rcdTrnHsh))
										{
											clearedLedgerRecords.Add(rcdTrnHsh);
										}
									}
									else 
									{
										// The message is keyed by a fixed identifier joined with
										// the record number. It is shown only after the commit,
										// and it does not stop the save.
										transaction.AddMessage("E6E2E2DD-6492-4584-839A-C4B0C72C4FA2¦" + ledgerRecord, "Note: Ledger record#" + ledgerRecord + " was voided by another user. Your reconciliation balances might be affected.");
									}
								}
							} //for

							// Each queued hash deletes its bnktrn rows with no further condition,
							// and the first in-memory bank feeds entry with that hash is removed
							// so the form's list matches the database.
							foreach (string bankTransactionToDelete in clearedLedgerRecords)
							{
								Dictionary<string, string> CriteriaDict = new Dictionary<string, string>();
								CriteriaDict.Add("trnhsh", bankTransactionToDelete);
								DBFunctions.Dbs_Del_Rcd(transaction, "bnktrn", CriteriaDict, -1);

								if (bankFeedsTransactions != null)
								{
									BankFeedsTransaction matchingRecord = bankFeedsTransactions.Find(x => x.TransactionHash == bankTransactionToDelete);

									if (matchingRecord != null)
									{
										bankFeedsTransactions.Remove(matchingRecord);
									}
								}
							}

						}

						// Commit runs only after every row and every deletion has succeeded.
						transaction.Commit();

						// Notes collected during the save, such as voided ledger records, are
						// shown together in one scrollable message after the commit.
						if (transaction.HasMessages())
						{
							using (ScrollableMessage dlgMsg = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
							{
								dlgMsg.Show(transaction.CreateConcatenatedMessage(), MsgBoxIcon.Information, MsgBoxButtons.OK, MsgBoxDefaultButton.Button1);
							}
						}
					}
				}
				catch (SQLException ex)
				{
					// Returns without resetting the grid, so the user's marks stay on screen after
					// a failed save.
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}

			// Both change counters are reset so the form no longer counts the saved grid as
			// unsaved edits.
			Changes = 0;
			GrdChg = 0;

			// reinitialize display
			GridManager.Clr_Grd(Grid1);
			Grid1.Col = 1;
			// The grid is cut back to 21 rows, a header plus 20 blank rows, and their bold and
			// alignment are reset before redisplay.
			Grid1.Rows = 21;

			for (int row = 1; row <= Grid1.Rows - 1; row++)
			{
				Grid1.Row = row;
				Grid1.CellFontBold = false;
				Grid1.CellAlignment = AlignmentSettingsConstants.flexAlignCenterBottom;
			}
			// Clears any check pictures left in column 2 before Dsp_Rcd reloads the data.
			SetGridCheckMark(2, 1, Grid1.Rows - 1);
			Dsp_Rcd();

			Grid1.Redraw = true;
			Cursor.Current = System.Windows.Forms.Cursors.Default;
			// Reset again after Dsp_Rcd so the form is left marked unchanged after the redisplay.
			Changes = 0;
		}

		/// <summary>
		/// Builds one bnklin child row for a grid row. It is tied to the header by both the parent
		/// identifier and the header record number, and linnum is the grid row, so lines keep their
		/// on-screen order. ispryr and status are added only when true and otherwise omitted.
		/// Number, date and payee are copied as text from columns 3 to 5, and the amount in column
		/// 6 is parsed to a number.
		/// </summary>
		private void AddLineData(
			Transaction transaction, 
			string parentGUID, 
			decimal headerRecord, 
			int row, int category, 
			decimal ledgerRecord, 
			bool cleared,
			bool isPriorYear,
			string bankTranHash)
		{
			List<RecordDataInfo> LinDat = new List<RecordDataInfo>();
			LinDat.Add(new RecordDataInfo("_idref", parentGUID));
			LinDat.Add(new RecordDataInfo("recnum", headerRecord.ToString()));
			LinDat.Add(new RecordDataInfo("linnum", row.ToString()));
			LinDat.Add(new RecordDataInfo("lgrrcd", ledgerRecord.ToString()));
			LinDat.Add(new RecordDataInfo("lintyp", category.ToString()));
			if (isPriorYear)
			{
				LinDat.Add(new RecordDataInfo("ispryr", "1"));
			}
			if (cleared)
			{
				LinDat.Add(new RecordDataInfo("status", "1"));
			}
			LinDat.Add(new RecordDataInfo("trnnum", Grid1.get_TextMatrix(row, 3)));
			LinDat.Add(new RecordDataInfo("trndte", Grid1.get_TextMatrix(row, 4)));
			LinDat.Add(new RecordDataInfo("payee_", Grid1.get_TextMatrix(row, 5)));
			LinDat.Add(new RecordDataInfo("amount", MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6)).ToString()));
			LinDat.Add(new RecordDataInfo("trnhsh", bankTranHash));
			MiddleMan.AddNewChildRecord(transaction, "bnklin", LinDat);
		}

		/// <summary>
		/// true shows a saved reconciliation: the account, cutoff and balance fields become
		/// read-only, and reverse and undo appear. Sorting, display, add, refresh, save and bank
		/// feeds controls are hidden or disabled; false reverses each of these.
		/// </summary>
		private void ConfigureFormForExistingRecord(bool isExisting)
		{
			Text1[1].ReadOnly = isExisting;
			Text1[2].ReadOnly = isExisting;
			Text1[4].ReadOnly = isExisting;
			Btn_Reverse.Visible = isExisting;
			toolStripSeparator3.Visible = isExisting;
			Mnu_UndoFinal.Visible = isExisting;
			// Fields with security keep the security back colour; the others take the form's
			// colour.
			Text1[1].BackColor = Text1[1].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
			Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
			Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
			Frame_GridBtn.Visible = !isExisting;
			sortByTranNum.Visible = !isExisting;
			sortByTranDate.Visible = !isExisting;
			sortByAmount.Visible = !isExisting;
			Btn_Display.Visible = !isExisting;
			Btn_Display.Visible = !isExisting;
			Btn_View[2].Visible = !isExisting;
			Mnu_AddCheck.Enabled = !isExisting;
			Btn_View[3].Visible = !isExisting;
			Mnu_AddDeposit.Enabled = !isExisting;
			Mnu_RefreshGrid.Enabled = !isExisting;
			Mnu_Save.Enabled = !isExisting;
			Mnu_BankFeeds.Enabled = !isExisting;
			mbToolBar1.SetCommandButtonEnablement("btnRefreshGrid", !isExisting);
			mbToolBar1.SetCommandButtonEnablement("btnSave", !isExisting);

			// When security is being shown, the newly visible undo menu needs its indicator
			// refreshed through its parent menu.
			if (isExisting && this.IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, (ToolStripDropDownMenu)Mnu_UndoFinal.GetCurrentParent());
			}
		}

		private void Text1_Enter(Object eventSender, EventArgs eventArgs)
		{
			// LstFcs is reset to 0 so the matching Leave handler will run its checks.
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref this.GrdChg, Text1[System.Array.IndexOf(Text1, eventSender)]);
			// A GrdChg of -1 set by Frm_Txt_Gfc also marks the form as changed.
			if (this.GrdChg == -1)
			{
				this.Changes = -1;
			}
		}

		private void Text1_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int keyCode = (int) eventArgs.KeyCode;
			// Windows Forms keeps the modifier keys in the high word of KeyData, so dividing by
			// 65536 gives Shift=1, Control=2 and Alt=4. For example, Ctrl+S gives 2.
			int shift = (int) eventArgs.KeyData / 65536;

			// In security display mode, every key except F7 is swallowed so field contents cannot
			// be edited.
			if(this.IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], keyCode, shift, ref this.Changes);
			if (this.IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
			}
		}

		private void Text1_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng may change or reject the key; a returned 0 marks the keystroke as
			// handled, so it is dropped.
			FormManager.Frm_Txt_Lng(ref this.Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(Object eventSender, EventArgs eventArgs)
		{
			decimal BnkPos;

			string BnkVal = string.Empty;

			decimal BnkNvr;
			int Status = 0;

			// A LstFcs of -1 skips validation once and resets the flag, so the next Leave event is
			// checked normally.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

			if (LstFcs == 0)
			{
				Status = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
				if (System.Windows.Forms.Form.ActiveForm != null)
				{
					// Validation runs only when this control's form has the same title as the
					// active form.
					if (Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
					{
						switch (System.Array.IndexOf(Text1, eventSender))
						{
							case 1:
								if (Text1[1].Text.Length > 0)
								{
									// Only Text1[1], the account number, is validated. The
									// account's acttyp, endbal and bnk_id are read as one
									// tab-separated string and then taken off in that order.
									BnkNvr = MBString.Str_Num_Val(Text1[1].Text);
									BnkVal = BnkNvr.ToString();
									using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
									{
										FldStr = MiddleMan.GetField(connection, "lgract", "acttyp,endbal,bnk_id", BnkVal, "Recnum");
									}
									BnkPos = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref FldStr, GlobalConstants.vbTab));
									// acttyp must be 1; any other value shows the cash-range
									// message and returns without filling the balance.
									if (BnkPos != 1)
									{
										_ = MBMessageBox.mbMsgBox("The Account you entered is not valid. Bank accounts need to be in the cash range.", MBMessageBox.iconCode.expMsgInfo, "");
										if (Frm1_1.DefInstance.Visible && Frm1_1.DefInstance.Enabled)
										{
											FormManager.Frm_Set_Fcs(Text1[1]);
										}
										return;
									}
									else
									{
										// The account's endbal fills the balance field Text1[4].
										Text1[4].Text = MBString.Str_Nxt_Str(1, ref FldStr, GlobalConstants.vbTab.ToString());

										string bnk_id = MBString.Str_Nxt_Str(1, ref FldStr, GlobalConstants.vbTab);

										// By default only Connect is enabled. An account with a
										// bank id asks the banking service for its status, and
										// "ACTIVE" in any case reverses the two menu items.
										Mnu_ConnectToBankFeeds.Enabled = true;
										Mnu_DisconnectBankFeeds.Enabled = false;
										if (bnk_id.Length > 0)
										{
											BankingCloudManager bcs = new BankingCloudManager();
											var bankStatus = bcs.GetBankAccountStatus(BnkNvr.ToString());

											Mnu_ConnectToBankFeeds.Enabled = bankStatus.ToUpper() != "ACTIVE";
											Mnu_DisconnectBankFeeds.Enabled = !(Mnu_ConnectToBankFeeds.Enabled);
											bcs = null;
										}
									}
								}
								break;
						}
					} //text1[Index].FindForm().Text
				} //Screen.ActiveForm
			} //Lstfcs
		}

		private void PrintPDF()
		{
			// These three report menu values are set before the silent run that writes the bank
			// reconciliation PDF.
			GlobalConstants.RptMn1 = 1;
			GlobalConstants.RptMn2 = 5;
			GlobalConstants.RptMn3 = 0;

			ReportPrinting silentReport = new ReportPrinting();
			silentReport.RunSilentPDFGeneration("01050021.rpf", "21- Bank Reconciliation", true);
			silentReport.Close();
		}

		private void Mnu_RefreshGrid_Click(Object sender, EventArgs e)
		{
			// Rows marked cleared or matched are noted by their column-1 record numbers before the
			// reload wipes the grid, and RefreshGrid marks them again afterwards.
			int LstRow = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(this.Grid1);
			var clearedLedgerRecords = new List<string>();
			BuildClearedLedgerRecordList(LstRow, clearedLedgerRecords);
			RefreshGrid(LstRow, clearedLedgerRecords);
		}

		private void Mnu_AddCheck_Click(Object sender, EventArgs e)
		{
			// The menu item's Tag names the security action; a restricted action returns before
			// anything is read.
			if(FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}

			int LstRow = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(this.Grid1);
			var clearedLedgerRecords = new List<string>();
			BuildClearedLedgerRecordList(LstRow, clearedLedgerRecords);
			// The entry form is given this form's account number before it opens, and the grid is
			// then rebuilt to show any new entry while keeping the current marks.
			Frm1_1.DefInstance._AddTranCashAccount = MBString.Str_Num_Val(this.Text1[1].Text);
			FormManager.Frm_Shw_Frm(Frm1_1.DefInstance, 1); // Open the form

			RefreshGrid(LstRow, clearedLedgerRecords);
		}

		private void Mnu_AddDeposit_Click(Object sender, EventArgs e)
		{
			if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}

			int LstRow = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(this.Grid1);
			var clearedLedgerRecords = new List<string>();
			BuildClearedLedgerRecordList(LstRow, clearedLedgerRecords);
			Frm1_2.DefInstance._AddTranCashAccount = MBString.Str_Num_Val(this.Text1[1].Text);
			FormManager.Frm_Shw_Frm(Frm1_2.DefInstance, 1); //open the form

			RefreshGrid(LstRow, clearedLedgerRecords);
		}

		/// <summary>
		/// Adds the column-1 value of every row whose column 2 starts with C or M. Duplicates are
		/// not filtered, and the caller's list is appended to.
		/// </summary>
		private void BuildClearedLedgerRecordList(int LstRow, List<string> clearedLedgerRecords)
		{
			for (int c = 1; c <= LstRow; c++)
			{
				switch (Grid1.get_TextMatrix(c, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(c, 2).Trim().Length, 1)))
				{
					case "C":
					case "M":
						clearedLedgerRecords.Add(Grid1.get_TextMatrix(c, 1));
						break;
				}
			}
		}

		private void Mnu_UndoFinal_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_Reverse_Click(Btn_Reverse, eventArgs);
		}

		private void RefreshGrid(int LstRow, List<string> clearedLedgerRecords)
		{
			// An empty grid, with LstRow 0, is left as it is.
			if (LstRow > 0)
			{
				Grid1.Redraw = false;
				GridManager.Clr_Grd(Grid1);
				Grid1.Col = 1;
				for (int c = 1; c <= Grid1.Rows - 1; c++)
				{
					Grid1.Row = c;
					Grid1.CellFontBold = false;
					Grid1.CellAlignment = AlignmentSettingsConstants.flexAlignCenterBottom;
				}
				if (Text1[2].Text.Length > 0)
				{
					// AdjTtlRec is set to -1 only when a cutoff date is entered, before Dsp_Rcd
					// reloads the rows.
					AdjTtlRec = -1;
				}
				Dsp_Rcd();
				
				// The last row is found again because the reload may change the row count.
				LstRow = GridManager.Fnd_Lst(Grid1);
				foreach (string rcdTrnHsh in clearedLedgerRecords)
				{
					for (int c = 1; c <= LstRow; c++)
					{
						// A noted record is marked again on the first row whose column 1 matches
						// exactly; a row with a bank hash in column 7 becomes "Match", any other
						// row "Clear".
						if (Grid1.get_TextMatrix(c, 1) == rcdTrnHsh)
						{
							if(Grid1.get_TextMatrix(c, 7).Length > 0)
							{
								Grid1.set_TextMatrix(c, 2, "Match");
							}
							else
							{
								Grid1.set_TextMatrix(c, 2, "Clear");
							}
							break;
						}
					}
				}

				SetGridCheckMark(2, 1, LstRow);
				// Totals are recomputed after the marks are restored so they count the restored
				// cleared rows.
				Dsp_Ttl(false);

				Grid1.Redraw = true;
			}
		}

		/// <summary>
		/// Turns the "Clear" and "Match" text in column Col into single- and double-check pictures
		/// for rows firstRow to lastRow and removes the picture from every other row. The scroll
		/// position and selection are saved first and restored afterwards.
		/// </summary>
		private void SetGridCheckMark(int Col, int firstRow, int lastRow)
		{
			string strChk;
			int rw;
			int tcol;
			int trw;
			int ttoprow;

			try
			{
				ttoprow = Grid1.TopRow;
				trw = Grid1.RowSel;
				tcol = Grid1.ColSel;
				Grid1.Redraw = false;

				// A visible column narrower than 17 is widened to 17 so the picture fits; a hidden
				// column, width 0, is left hidden.
				if (Grid1.get_ColWidth(Col) > 0 && Grid1.get_ColWidth(Col) < 17)
				{
					Grid1.set_ColWidth(Col, 17);
				}

				for (rw = firstRow; rw <= lastRow; rw++)
				{
					Grid1.ColSel = Grid1.Cols - 1;
					strChk = Grid1.get_TextMatrix(rw, Col);

					if (Grid1.get_TextMatrix(rw, Col) == "Clear")
					{
						Grid1.SetCellPicture(ZalriRix.MasterBuilder.Properties.Resources.GridCheck, rw, Col, true);
					}
					else if (Grid1.get_TextMatrix(rw, Col) == "Match")
					{
						Grid1.SetCellPicture(ZalriRix.MasterBuilder.Properties.Resources.GridDoubleCheck, rw, Col, true);
					}
					else
					{
						Grid1.SetCellPicture(null, rw, Col);
					}
				}

				Grid1.RowSel = trw;
				Grid1.Row = trw;
				Grid1.ColSel = tcol;
				Grid1.TopRow = ttoprow;
				Grid1.Redraw = true;
			}
			catch (Exception)
			{
			}
		}

		private void Frm1_5_Resize(object sender, EventArgs e)
		{
			// The title is rebuilt from the basic caption to fit the current width; Shown does the
			// same when the form first appears.
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Frm1_5_Shown(object sender, EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		private void Mnu_ConnectToBankFeeds_Click(object sender, EventArgs e)
		{
			decimal BnkVal = MBString.Str_Num_Val(Text1[1].Text);

			BankingCloudManager bcm = new BankingCloudManager();

			var bankStatus = bcm.GetBankAccountStatus(BnkVal.ToString());

			// An account the service already reports as ACTIVE only gets its menus corrected and a
			// notice.
			if (!string.IsNullOrEmpty(bankStatus) && bankStatus.ToUpper() == "ACTIVE")
			{
				Mnu_ConnectToBankFeeds.Enabled = false;
				Mnu_DisconnectBankFeeds.Enabled = true;

				MBMessageBox.mbMsgBox("This account is already connected.");
				return;
			}

			string companyName = string.Empty;
			string postalCode = string.Empty;

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The company's name and zip code are read from the cmpany table with empty record
				// arguments and are trimmed before the check below.
				string tempValue = MiddleMan.GetField(connection, "cmpany", "cmpnme,zipcde", "", "");
				companyName = MBString.Str_Nxt_Str(1, ref tempValue, GlobalConstants.vbTab).Trim();
				postalCode = MBString.Str_Nxt_Str(1, ref tempValue, GlobalConstants.vbTab).Trim();
			}

			// Both values are required. The message names each missing one; for example, with both
			// missing it reads "company name and zip code", or "postal code" in the Canada
			// edition.
			if (companyName.Length == 0 || postalCode.Length == 0)
			{
				string missingInformation = string.Empty;
				if (companyName.Length == 0)
				{
					missingInformation = "company name";
					if (postalCode.Length == 0)
					{
						missingInformation += " and ";
					}
				}

				if (postalCode.Length == 0)
				{
					if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
					{
						missingInformation += "postal code";
					}
					else
					{
						missingInformation += "zip code";
					}
				}

				MBMessageBox.mbMsgBox("This company is missing information required to connect to Sage Bank Feeds. Enter " + missingInformation + " in Company Information (menu 7-1).");
				return;
			}

			BankingCloudManager.ShowSetupBankAccount(BnkVal.ToString());
			BankingCloudManager bcs = new BankingCloudManager();

			AppTel.RecordUsage("GLBankFeedsConnect");

			// Status is read again after the setup window closes, and the menus change only when
			// the service returns a non-empty status.
			bankStatus = bcs.GetBankAccountStatus(BnkVal.ToString());
			if (!string.IsNullOrEmpty(bankStatus))
			{
				Mnu_ConnectToBankFeeds.Enabled = bankStatus.ToUpper() != "ACTIVE";
				Mnu_DisconnectBankFeeds.Enabled = !(Mnu_ConnectToBankFeeds.Enabled);
			}
		}
	}
}
