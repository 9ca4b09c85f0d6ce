/*
 * Saves the receivable invoice on this form along one of three paths, chosen by the record number
 * in Text1[0] and the status combo ConTyp[1]. A new paid invoice is written directly with its grid
 * lines, attachments and custom fields, and no ledger posting. A new open invoice posts a ledger
 * transaction, job and equipment costs, tax detail and an optional invoice application inside one
 * database transaction. An existing record is updated in place after status-change checks. All
 * paths share one connection and must pass custom-field, grid, ledger-account and edition-specific
 * total checks before any write. Flags such as StsMsg, InvMsg and CstMsg record prompts already
 * answered, so a repeated save does not ask again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
namespace ZalriRix.MasterBuilder.Forms.AR
{
	using GL = ZalriRix.BusinessLogic.GL;
	partial class Frm3_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		public void Save3_2()
		{
			// These values match the classic Visual Basic message box codes: 64 is the information
			// icon, 36 is Yes/No buttons (4) plus the question icon (32), and 6 and 7 are the Yes
			// and No results that mbMsgBox returns.
			const int MsgInformation = 64;
			const int MsgYesNoQuestion = 36;
			const int MsgYes = 6;
			const int MsgNo = 7;
			// The connection is disposed on every return path. Each transaction below begins on
			// it, so no two of them are open at once.
			using (NorveTor.SQL.Connection cnn = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string txtRcd = string.Empty;
				int newCommit = 0;
				int status = 0;
				decimal costAmount = 0;
				decimal ledgerRecord = 0;
				decimal riv_LgrTot = 0;
				string tmpStr = string.Empty;
				string gridMsg = string.Empty;
				string gridSql = string.Empty;
				// Only indexes 2, 3 and 7 are filled (transaction number, date and source 5). The
				// array is passed to both job-cost and equipment-cost posting.
				string[] elements = new string[19];
				string additionalDetails = string.Empty;
				int oldSts = 0;
				int CdeLst = 0;
				int addNew = 0;
				string arCreditRcd = string.Empty;
				string LgrMsg;
				decimal amount = 0;
				decimal savedRcd = 0;
				decimal withheldAmt = 0;
				decimal retamt = 0;
				decimal discount = 0;
				string jobTtl = string.Empty;
				string csh = string.Empty;
				decimal trn_Consecutive_Posting_Day = 0;
				int coChgOrdHasChgOrd = 0;
				decimal prvBal = 0;
				decimal prvRtn = 0;
				decimal prvDsc = 0;
				string affULID = string.Empty;
				int postingPeriod = 0;
				int postingYear = 0;
				string p3list = string.Empty;
				// Lgr_Mak_Grd fills this array, and Lgr_Vfy_Cst reads it.
				decimal[] taxArray = new decimal[10]; //declare array with 10 elements on 0base
				bool disableButtonClicks = false;
				// When the form is editing a saved invoice that will be voided, the original must
				// still be voidable before anything is validated. The same check is repeated just
				// before the ledger transaction.
				if (_receivableInvoiceToVoid != null && !IsVoidableRecord(cnn))
				{
					return;
				}
				// The cost subforms get header values through Tag. RecCst gets Text1[7] (the text
				// later posted as dscrpt), Text1[3] (the job) and Text1[8], tab-separated. These
				// are set before any prompt that may show RecCst or RecEqp.
				RecCst.Tag = Text1[7].Text + "\t" + Text1[3].Text + "\t" + Text1[8].Text;
				RecEqp.Tag = Text1[7].Text;
				// A period of 0 from the toolbar later triggers the archive warning before
				// posting.
				mbToolBar1.GetPeriodAndYearFromButton(out postingPeriod, out postingYear);
				try
				{
					// With no changes, validation and writing are skipped and control goes
					// straight to the Mnu_New_Click reset at the end.
					if (IsRecordChanged() != 0)
					{
						// Only new records get this posting-date warning, and only once, because
						// the module flag stays true afterwards. A -1 result from Pst_Msg cancels
						// the save.
						if (Text1[0].Text.Length == 0 && !modblnPostingDateWarningDisplayed)
						{
							modblnPostingDateWarningDisplayed = true;
							Control control = Text1[2];
							if (UserMessages.MessageStrings.Pst_Msg(postingPeriod, postingYear, ref control) == -1)
							{
								return;
							}
						}
						Cursor.Current = Cursors.WaitCursor;
						GlobalConstants.JobAct = Convert.ToString(SMB.StringUtilities.MBString.Str_Num_Val(Text1[3].Text));
						// The amount variable holds the record number from Text1[0]. It is 0 for a
						// new record, and that value selects the new-record branch below and the
						// focus step at the end.
						amount = SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
						// When editing an invoice that will be voided, the original's record
						// number is passed to Frm_Vfy_Txt instead of the plain form check.
						if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.RecordNumber > 0M)
						{
							if (FormManager.Frm_Vfy_Txt(this, amount, 0M, false, _receivableInvoiceToVoid.RecordNumber) == 0)
							{
								return;
							}
						}
						else if (FormManager.Frm_Vfy_Txt(this, amount) == 0)
						{
							return;
						}
						string requiredFieldName = string.Empty;
						// Custom-field data is loaded only if nothing is loaded yet. It is keyed
						// by the original record number when editing for void, otherwise by
						// Text1[0].
						if (_udfMan.UDFData.Count == 0)
						{
							if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.RecordNumber > 0M)
							{
								_udfMan.Populate(ThsFle, _receivableInvoiceToVoid.RecordNumber);
							}
							else
							{
								_udfMan.Populate(ThsFle, SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
							}
						}
						if (_udfMan.UDFData.Count > 0)
						{
							// A visible custom-field panel is checked through its own controls.
							// Otherwise the stored entries are checked, and on failure the
							// separate custom fields screen is opened with the invalid flag set.
							if (customFields != null && customFields.Visible)
							{
								customFields.Focus();
								if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.RecordNumber > 0M)
								{
									if (FormManager.Frm_Vfy_Txt(customFields, amount, 0M, false, _receivableInvoiceToVoid.RecordNumber) == 0)
									{
										return;
									}
								}
								else
								{
									if (FormManager.Frm_Vfy_Txt(customFields, amount) == 0)
									{
										return;
									}
								}
								this.Focus();
							}
							else
							{
								if (!FormManager.IsValidCustomFieldEntries(_udfMan))
								{
									UserDefinedFields.DefInstance.HasInvalidEntry = true;
									ShowCustomFieldsScreen(false, true);
									return;
								}
							}
						}
						// A missing required custom field stops the save. Focus goes to the
						// missing field, either in the bolted panel or in the separate screen,
						// depending on which is in use.
						if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.RecordNumber > 0M)
						{
							if (!FormManager.HasUDFRequiredFields(_udfMan, _receivableInvoiceToVoid.RecordNumber, out requiredFieldName))
							{
								if (_udfMan.IsBoltedEntryScreen && (customFields != null && customFields.Visible))
								{
									customFields.MissingTableDotField = requiredFieldName;
									customFields.Focus();
									customFields.SetFocusToMissingRequiredField();
								}
								else
								{
									UserDefinedFields.DefInstance.MissingTableDotField = requiredFieldName;
									ShowCustomFieldsScreen(false, true);
								}
								return;
							}
						}
						else
						{
							if (!FormManager.HasUDFRequiredFields(_udfMan, amount, out requiredFieldName))
							{
								if (_udfMan.IsBoltedEntryScreen && (customFields != null && customFields.Visible))
								{
									customFields.MissingTableDotField = requiredFieldName;
									customFields.Focus();
									customFields.SetFocusToMissingRequiredField();
								}
								else
								{
									UserDefinedFields.DefInstance.MissingTableDotField = requiredFieldName;
									ShowCustomFieldsScreen(false, true);
								}
								return;
							}
						}
						// A nonzero result from Dbs_Grd_Vld means a grid row failed validation,
						// and nothing is saved.
						if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
						{
							return;
						}
						// The A/R account LgrDed[1] must exist in lgract, or the later ledger
						// posting would have no receivable account.
						if (!SMB.DataAccess.MiddleMan.RecordExists(cnn, "lgract", LedgerProps.LgrDed[1].ToString(), "recnum"))
						{
							MBMessageBox.mbMsgBox("Unable to save. No ledger account found for A/R!");
							return;
						}
						//OTD #387791/#389244 - Invoices can never have inventory accounts anymore
						//OTD #390025 unable to save error later on, so now checking it's not in the grid
						for (int j = 1; j <= GridManager.Fnd_Lst(Grid1); j++)
						{
							// Grid rows 1 through Fnd_Lst are scanned, and column 18 of each row
							// is compared with the inventory account LgrDed[3]. Zero values are
							// skipped by the greater-than-zero test, so a blank account never
							// matches.
							if (SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(j, 18)) > 0M && SMB.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(j, 18)) == LedgerProps.LgrDed[3])
							{
								MBMessageBox.mbMsgBox("Unable to save. Inventory ledger account not allowed in this grid!");
								return;
							}
						}
						// The ledger total comes from Text1[25] in the Construction edition and
						// from Text1[55] in the Government edition. Any other edition leaves
						// riv_LgrTot at 0.
						if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Construction)
						{
							riv_LgrTot = SMB.StringUtilities.MBString.Str_Num_Val(Text1[25].Text);
						}
						else if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
						{
							riv_LgrTot = SMB.StringUtilities.MBString.Str_Num_Val(Text1[55].Text);
						}

						// New records are recalculated first and then cross-checked. For
						// Construction, line total 1,000 plus tax 80 must equal a ledger total of
						// 1,080. For Government, the ledger total must equal materials plus tax,
						// materials must equal the grid column 11 sum, and the three tax parts
						// must add up to the total tax.
						if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0M)
						{
							Mnu_Calculate_Click(Mnu_Calculate, new EventArgs());
							if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Construction)
							{
								riv_LgrTot = SMB.StringUtilities.MBString.Str_Num_Val(Text1[25].Text);
								decimal totalTax = SMB.StringUtilities.MBString.Str_Num_Val(Text1[21].Text);
								decimal totalLines = UIManagement.GridManager.Grd_Ttl(Grid1, 7);
								if (riv_LgrTot != totalLines + totalTax)
								{
									MBMessageBox.mbMsgBox("Invoice totals are not correct. Recalculate the invoice and then try again.");
									return;
								}
							}
							else if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
							{
								riv_LgrTot = SMB.StringUtilities.MBString.Str_Num_Val(Text1[55].Text);
								decimal totalTax = SMB.StringUtilities.MBString.Str_Num_Val(Text1[54].Text);
								decimal matTot = SMB.StringUtilities.MBString.Str_Num_Val(Text1[53].Text);
								decimal matGridTot = UIManagement.GridManager.Grd_Ttl(Grid1, 11);
								decimal taxMat = SMB.StringUtilities.MBString.Str_Num_Val(Text1[46].Text);
								decimal taxSer = SMB.StringUtilities.MBString.Str_Num_Val(Text1[48].Text);
								decimal taxFee = SMB.StringUtilities.MBString.Str_Num_Val(Text1[51].Text);
								if (riv_LgrTot != matTot + totalTax || matTot != matGridTot || taxMat + taxSer + taxFee != totalTax)
								{
									MBMessageBox.mbMsgBox("Invoice totals are not correct. Recalculate the invoice and then try again.");
									return;
								}
							}
						}
						// In Construction, the discount (Text1[19]) and retention (Text1[20]) must
						// have the same sign as the balance (Text1[27]). For example, balance 500
						// with discount -20 is rejected. Balance 500 with discount 20 and
						// retention 50 passes, because 70 is not more than 500. A zero balance
						// skips both sign checks but then allows only a zero combined amount.
						if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Construction)
						{
							if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[27].Text) > 0M)
							{
								if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[19].Text) < 0M || SMB.StringUtilities.MBString.Str_Num_Val(Text1[20].Text) < 0M)
								{
									MBMessageBox.mbMsgBox("Unable to save. The Discount amount or retention is not valid.", MsgInformation);
									return;
								}
							}
							if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[27].Text) < 0M)
							{
								if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[19].Text) > 0M || SMB.StringUtilities.MBString.Str_Num_Val(Text1[20].Text) > 0M)
								{
									MBMessageBox.mbMsgBox("Unable to save. The Discount amount or retention is not valid", MsgInformation);
									return;
								}
							}
							discount = Math.Abs(SMB.StringUtilities.MBString.Str_Num_Val(Text1[19].Text) + SMB.StringUtilities.MBString.Str_Num_Val(Text1[20].Text));
							if (discount > Math.Abs(SMB.StringUtilities.MBString.Str_Num_Val(Text1[27].Text)))
							{
								tmpStr = "Unable to save. The Discount amount plus the Retention is larger than invoice Balance.";
								MBMessageBox.mbMsgBox(tmpStr, MsgInformation);
								return;
							}
						}
						else if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
						{
							// The Government edition applies the same sign and size rules to the
							// discount available (Text1[49]) against the balance (Text1[56]), and
							// returns focus to the discount field.
							if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[56].Text) > 0M && SMB.StringUtilities.MBString.Str_Num_Val(Text1[49].Text) < 0M)
							{
								MBMessageBox.mbMsgBox("Unable to save. The Discount Available amount is not valid.", MsgInformation);
								FormManager.Frm_Set_Fcs(Text1[49]);
								return;
							}
							else if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[56].Text) < 0M && SMB.StringUtilities.MBString.Str_Num_Val(Text1[49].Text) > 0M)
							{
								MBMessageBox.mbMsgBox("Unable to save. The Discount Available amount is not valid.", MsgInformation);
								FormManager.Frm_Set_Fcs(Text1[49]);
								return;
							}
							if (Math.Abs(SMB.StringUtilities.MBString.Str_Num_Val(Text1[49].Text)) > Math.Abs(SMB.StringUtilities.MBString.Str_Num_Val(Text1[56].Text)))
							{
								MBMessageBox.mbMsgBox("Unable to save. Discount Available is larger than invoice Balance.", MsgInformation);
								FormManager.Frm_Set_Fcs(Text1[49]);
								return;
							}
						}
						// This is the new-record path. The status combo value decides between
						// saving as paid, rejecting, or falling through to ledger posting.
						if (SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0M)
						{
							long cbxVal = ListBoxManager.Lst_Cmb_Val(ConTyp[1]);
							switch (cbxVal)
							{
								// Open statuses 1 to 3 require a nonzero ledger total and then
								// fall through to posting after the switch. Values with no case
								// here also fall through.
								case 1L:
								case 2L:
								case 3L:
									if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Construction)
									{
										if (Math.Abs(SMB.StringUtilities.MBString.Str_Num_Val(Text1[25].Text)) == 0M)
										{
											tmpStr = "Unable to save invoice with open status and no amount. Use a paid status for this item or enter amounts.";
											MBMessageBox.mbMsgBox(tmpStr, MsgInformation);
											return;
										}
									}
									else if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
									{
										if (Math.Abs(SMB.StringUtilities.MBString.Str_Num_Val(Text1[55].Text)) == 0M)
										{
											tmpStr = "Unable to save invoice with open status and no amount. Use a paid status for this item or enter amounts.";
											MBMessageBox.mbMsgBox(tmpStr, MsgInformation);
											return;
										}
									}
									// Job system statuses 1, 2, 5 and 6 produce a reminder, and
									// other values give none. After a Yes answer, StsMsg is set to
									// -1 so later saves on this form skip the prompt.
									coChgOrdHasChgOrd = JobWarnings.GetJobSystemStatus(cnn, SMB.StringUtilities.MBString.Str_Num_Val(Text1[3].Text));
									tmpStr = "";
									switch (coChgOrdHasChgOrd)
									{
										case 1:
											tmpStr = "Reminder: This job has a bid system status.\n\nDo you want to save this invoice anyway?";
											break;
										case 2:
											tmpStr = "Reminder: This job has a refused system status.\n\nDo you want to save this invoice anyway?";
											break;
										case 5:
											tmpStr = "Reminder: This job has a completed system status.\n\nDo you want to save this invoice anyway?";
											break;
										case 6:
											tmpStr = "Reminder: This job has a closed system status.\n\nDo you want to save this invoice anyway?";
											break;
									}
									if (tmpStr.Length > 0 && StsMsg == 0)
									{
										if (MBMessageBox.mbMsgBox(tmpStr, MsgYesNoQuestion) != MsgYes)
										{
											return;
										}
										StsMsg = -1;
									}
									break;
								case 4L:
									// A paid invoice is saved without any ledger or cost posting,
									// then the form is reset and the method returns.
									if (MBMessageBox.mbMsgBox("You are about to save a new record with a status of paid.\n\nDo you want to continue?", MsgYesNoQuestion) == MsgNo)
									{
										return;
									}
									if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
									{
										if (IsRecordHoldbackBill && !VerifyRelatedRecordsForHoldbackBilling(cnn, postingPeriod, postingYear))
										{
											return;
										}
									}
									//Save the txtCst value
									csh = Text1[1].Text.Trim();
									//save original contract amount in the new record for reference
									Text1[23].Text = Text1[13].Text;
									// Text1[13] and Text1[52] are copied into Text1[23] and
									// Text1[58] before Dbs_Sav_Frm, so the reference values are
									// saved with the record.
									Text1[58].Text = Text1[52].Text;
									try
									{
										// The form, grid lines, holdback updates, attachments and
										// custom fields are written in one transaction. An
										// SQLException before Commit leaves the using block
										// without committing and is reported by the catch.
										using (NorveTor.SQL.Transaction csh_invjob = cnn.BeginTransaction())
										{
											savedRcd = DBFunctions.Dbs_Sav_Frm(csh_invjob, ref LstRcd, ThsFle, this, txtRcd, out p3list);
											Dictionary<string, string> cols2 = new Dictionary<string, string>();
											// Grid lines in arivln are linked to the saved header
											// through _idref (the p3list value returned by
											// Dbs_Sav_Frm) and the new recnum.
											cols2.Add("_idref", p3list);
											cols2.Add("recnum", savedRcd.ToString());
											DBFunctions.SaveGrid(csh_invjob, "arivln", Grid1, cols2);
											if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
											{
												if (IsRecordHoldbackBill)
												{
													bool acceptChanges = false;
													UpdateRelatedRecordsForHoldbackBilling(csh_invjob, acceptChanges);
												}
											}
											//save drop files
											_dropMan.UpdateAttachments(SMB.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), savedRcd);
											_dropMan.Save(csh_invjob);
											_udfMan.UpdateParentRecord(savedRcd);
											_udfMan.Save(csh_invjob, p3list);
											csh_invjob.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
										return;
									}
									//clear value just incase
									Changes = 0;
									_udfMan.Changes = false;
									Mnu_New_Click(Mnu_New, new EventArgs());
									FormManager.Frm_Clr_Frm(RecCst, ref Changes);
									FormManager.Frm_Clr_Frm(RecEqp, ref Changes);
									return;
								// Status 0 and status 5 cannot be used for a new invoice.
								case 0L:
								case 5L:
									MBMessageBox.mbMsgBox("Unable to save new void/no status invoice.", MsgInformation);
									return;
							}
							// These are the header values used by job-cost and equipment-cost
							// posting: transaction number, date, and source 5.
							elements[2] = Text1[1].Text;
							elements[3] = Text1[2].Text;
							elements[7] = "5";
							amount = SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
							if (amount == 0M)
							{
								// Lgr_Mak_Grd builds the ledger distribution from Grid1 and
								// returns, through ref parameters, the amounts used by the prompts
								// below, jobTtl, gridMsg and taxArray. A nonzero result cancels
								// the save.
								if (LedgerProcessor.Lgr_Mak_Grd(0, 5, 0, ref withheldAmt, ref prvRtn, ref prvBal, ref prvDsc, ref retamt, ref jobTtl, Grid1, ref gridMsg, newCommit, ref taxArray) != 0)
								{
									return;
								}
								csh = Text1[1].Text.Trim();
								// The Reference# field is resolved once per form (InvMsg). If it
								// names the invoice being edited, the user must confirm and RefRcd
								// is cleared, so no application happens. Otherwise Dbs_Inv_Ref
								// looks up the referenced invoice into RefRcd.
								if (Text1[14].Text.Length > 0 && InvMsg == 0)
								{
									if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.RecordNumber > 0M && Text1[14].Text.Trim() == _receivableInvoiceToVoid.InvoiceNumber)
									{
										if (MBMessageBox.mbMsgBox("You are editing Invoice# " + _receivableInvoiceToVoid.InvoiceNumber + ". You cannot apply a credit or invoice to Invoice# " + _receivableInvoiceToVoid.InvoiceNumber + " while you are editing it. To apply a credit or invoice to Invoice# " + _receivableInvoiceToVoid.InvoiceNumber + ", create a new record, entering '" + _receivableInvoiceToVoid.InvoiceNumber + "' in the Reference# field.\n\nIf you save this entry now, " + SMB.MasterBuilder.AppInit.GateKeeper.FullProdName + " will create a new transaction without applying it to Invoice# " + _receivableInvoiceToVoid.InvoiceNumber + ". Do you still want to save this record? ", MsgYesNoQuestion) == MsgNo)
										{
											return;
										}
										RefRcd = 0M;
									}
									else
									{
										affULID = Text1[14].Text;
										if (DBFunctions.Dbs_Inv_Ref(cnn, "AcrInv", ref affULID, riv_LgrTot, SMB.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), ref RefRcd, postingPeriod, postingYear) != 0)
										{
											return;
										}
									}
									InvMsg = -1;
								}
								if (addNew == 0)
								{
									// Job-cost and equipment-cost entries are verified against the
									// amounts from Lgr_Mak_Grd. Government holdback bills also
									// check their related records before anything is written.
									if (LedgerProcessor.Lgr_Vfy_Cst(cnn, withheldAmt, prvBal, retamt, RecCst, CdeLst, ref CstMsg, taxArray) != 0 || LedgerProcessor.Lgr_Vfy_Eqc(cnn, prvRtn, prvDsc, RecEqp) != 0)
									{
										return;
									}
									if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
									{
										if (IsRecordHoldbackBill && !VerifyRelatedRecordsForHoldbackBilling(cnn, postingPeriod, postingYear))
										{
											return;
										}
									}
									// The job-cost prompt appears at most once until CstMsg is
									// reset after posting. A Yes answer opens RecCst and ends this
									// save, so the user enters costs and saves again.
									if (withheldAmt == 0M && prvBal > 0M && CstMsg != -1)
									{
										CstMsg = -1;
										if (MBMessageBox.mbMsgBox("Do you want to post job costs?", MsgYesNoQuestion) == MsgYes)
										{
											FormManager.Frm_Shw_Frm(RecCst, 0);
											return;
										}
									}
									// The equipment-cost prompt has no remembered flag. It appears
									// on each save while RecEqp is hidden and the amounts qualify.
									if (prvRtn == 0M && prvDsc > 0M)
									{
										if (!RecEqp.Visible)
										{
											if (MBMessageBox.mbMsgBox("Do you want to post equipment costs?", MsgYesNoQuestion) == MsgYes)
											{
												FormManager.Frm_Shw_Frm(RecEqp, 0);
												return;
											}
										}
									}
								}
								// A period of 0 leads to an archive warning, and a true result
								// cancels the save.
								if (postingPeriod == 0)
								{
									if (Posting.LedgerProcessor.Lgr_Archive_Warning())
									{
										return;
									}
								}
								// The ledger header is a tab-separated list of name/value pairs,
								// for example "trnnum\t1001\ttrndte\t...". Status 1 is open and
								// source 5 identifies this entry type.
								LgrMsg = "trnnum\t" + Text1[1].Text + "\t";
								LgrMsg = LgrMsg + "trndte\t" + Text1[2].Text + "\t";
								LgrMsg = LgrMsg + "dscrpt\t" + Text1[7].Text + "\t";
								// status set to open
								LgrMsg = LgrMsg + "status\t1\t";
								LgrMsg = LgrMsg + "srcnum\t5\t";
								LgrMsg = LgrMsg + "actprd\t" + postingPeriod.ToString() + "\t";
								LgrMsg = LgrMsg + "entdte\t" + DateUtilities.MBDate.CurDte() + "\t";
								LgrMsg = LgrMsg + "ntetxt\t" + Text1[33].Text + "\t";
								LgrMsg = LgrMsg + "usrnme\t" + GlobalConstants.CurUsr + "\t";
								LgrMsg = LgrMsg + "postyr\t" + postingYear.ToString();
								if (addNew == -1)
								{
									LgrMsg = LgrMsg + "arcrec\t" + arCreditRcd + "\t";
								}
								if (_receivableInvoiceToVoid != null && !IsVoidableRecord(cnn))
								{
									return;
								}
								try
								{
									// This test-only pause lets a referenced item be deleted while
									// the save is waiting, to exercise failure handling inside the
									// transaction.
									if (GlobalConstants.gblnQATestTransProcessing)
									{
										MBMessageBox.mbMsgBox("Create a record referencing a newly added phase or job. When this message is displayed, use another instance of the program to delete the newly added referenced item and click OK.");
									}
									// All posting happens in this one transaction: ledger header
									// and lines, job and equipment costs, the invoice, its grid,
									// tax detail, holdback updates, the invoice application,
									// attachments, custom fields and alerts.
									using (NorveTor.SQL.Transaction transaction = cnn.BeginTransaction())
									{
										string gltTableRecord = string.Empty;
										// Dbs_Lgr_Rcd returns the ledger record number and sets
										// trn_Consecutive_Posting_Day and gltTableRecord, which
										// the following calls need.
										ledgerRecord = GL.Dbs_Lgr_Rcd(transaction, LgrMsg, ref trn_Consecutive_Posting_Day, out gltTableRecord);
										GL.Dbs_Lgr_Grd(transaction, gltTableRecord, jobTtl, ledgerRecord, postingPeriod, postingYear, LedgerProps.LgrDed);
										var mbGrid = FormManager.GetMBGridFromForm(this.RecCst);
										LedgerProcessor.Lgr_Job_Cst(transaction, 1, trn_Consecutive_Posting_Day, costAmount, elements, mbGrid, postingPeriod, postingYear);
										var cstGrid = FormManager.GetMBGridFromForm(RecEqp);
										LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, trn_Consecutive_Posting_Day, costAmount, elements, cstGrid, postingPeriod, postingYear);
										Changes = 0;
										CstMsg = 0;
										// The posting day is stored in Text1[31] before
										// Dbs_Sav_Frm so it is saved with the invoice. The edit
										// path later passes this value to Lgr_Upd_Trn.
										Text1[31].Text = trn_Consecutive_Posting_Day.ToString();
										savedRcd = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, txtRcd, out p3list);
										Dictionary<string, string> cols4 = new Dictionary<string, string>();
										cols4.Add("_idref", p3list);
										cols4.Add("recnum", savedRcd.ToString());
										DBFunctions.SaveGrid(transaction, "arivln", Grid1, cols4);
										// Tax detail rows are separated by "\r" and their fields
										// by tabs, in the order entity, subject, rate, amount. For
										// example, "3\t1000\t0.08\t80" becomes taxent 3, sbjtax
										// 1000, taxrte 0.08 and taxamt 80, stored as an artxdt
										// child of the new record.
										if (GlobalConstants.TaxDtl.Length > 0) //Save tax detail to artxdt
										{
											additionalDetails = GlobalConstants.TaxDtl;
											while (additionalDetails.Length > 0)
											{
												List<RecordDataInfo> row = new List<RecordDataInfo>();
												row.Add(new RecordDataInfo("_idref", p3list));
												row.Add(new RecordDataInfo("recnum", savedRcd.ToString()));
												string detail = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref additionalDetails, "\r");
												decimal taxEntity = SMB.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref detail, "\t"));
												decimal taxableSubject = SMB.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref detail, "\t"));
												decimal taxRate = SMB.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref detail, "\t"));
												decimal taxAmount = SMB.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref detail, "\t"));
												row.Add(new RecordDataInfo("taxent", taxEntity.ToString()));
												row.Add(new RecordDataInfo("sbjtax", taxableSubject.ToString()));
												row.Add(new RecordDataInfo("taxrte", taxRate.ToString()));
												row.Add(new RecordDataInfo("taxamt", taxAmount.ToString()));
												SMB.DataAccess.MiddleMan.AddNewChildRecord(transaction, "artxdt", row);
											}
										}
										if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
										{
											if (IsRecordHoldbackBill)
											{
												bool acceptChanges = false;
												UpdateRelatedRecordsForHoldbackBilling(transaction, acceptChanges);
											}
										}
										// If a referenced invoice was found and applying to it
										// fails, the whole transaction is rolled back. Nothing
										// from this save remains.
										if (RefRcd > 0M && !disableButtonClicks && !GL.ApplyInvoice(transaction, "acrinv", "acrpmt", savedRcd, RefRcd, postingPeriod, postingYear))
										{
											transaction.Rollback();
											MBMessageBox.mbMsgBox("Unable to apply invoice.");
											return;
										}
										//process custom fields for saved record
										if (TmpPthDta.Length == 0 || addNew == -1)
										{
											_dropMan.UpdateAttachments(SMB.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), savedRcd);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(savedRcd);
											_udfMan.Save(transaction, p3list);
											//notification of alerts or transactions outside of the current month
											var blnPostDateMismatch = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(transaction, postingPeriod, postingYear, Text1[2].Text);
											// ---- Add Job Cost Budget Verification Alerts
											// ---- Create the Out Of Budget Collection 
											Dictionary<int, string> jbsOutOfBudget = new Dictionary<int, string>();
											Dictionary<int, string> jbsNoBudget = new Dictionary<int, string>();
											if (SMB.ReportManager.ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
											{
												bool blnAllowAlert = true;
												//If the original created the transaction, then do not offer a budget check
												if (_receivableInvoiceToVoid != null && _receivableInvoiceToVoid.JobCostGrid == ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(ZalriRix.MasterBuilder.UIManagement.FormManager.GetMBGridFromForm(this.RecCst), 1, 0, 1, 0)) {
													blnAllowAlert = false;
												}
												if (blnAllowAlert) {
													RecCst.JobCostBudgetVerification(transaction, trn_Consecutive_Posting_Day, ref jbsOutOfBudget, ref jbsNoBudget);
												}
											}
											// A single alert carries the post-date mismatch and
											// both budget lists. It is sent only if at least one
											// of the three conditions holds.
											if (blnPostDateMismatch || jbsOutOfBudget.Count > 0 || jbsNoBudget.Count > 0)
											{
												var alert = SMB.ReportManager.ProgramAlertManager.InitializeAlert();
												alert.RecordNumber = savedRcd;
												alert.DrillTable = "acrinv";
												alert.TransactionSource = 5;
												alert.TransactionEnteredBy = GlobalConstants.CurUsr;
												alert.PostDateMismatch = blnPostDateMismatch;
												alert.JobCostOverBudget = jbsOutOfBudget.Count > 0;
												alert.JobCostNoBudget = jbsNoBudget.Count > 0;
												alert.JobCostNoBudgetList = jbsNoBudget;
												alert.JobCostOverBudgetList = jbsOutOfBudget;
												alert.PostingYear = postingYear;
												alert.Period = postingPeriod;
												alert.TransactionDate = Text1[2].Text;
												SMB.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, alert);
											}
										}
										transaction.Commit();
										// Messages gathered on the transaction are shown only
										// after the commit succeeds.
										if (transaction.HasMessages())
										{
											using (ZalriRix.Messaging.ScrollableMessage message = new ZalriRix.Messaging.ScrollableMessage(SMB.MasterBuilder.AppInit.GateKeeper.FullProdName, SMB.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
											{
												message.Show(transaction.CreateConcatenatedMessage(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.Information, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.OK);
											}
										}
									}
								}
								catch (NorveTor.SQL.Exceptions.SQLException ex)
								{
									Sage.Diagnostics.Log.Exception(ex, "", "");
									UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
									return;
								}
								// The original invoice is voided in its own transaction after the
								// new invoice has committed. A failure there leaves the new
								// invoice saved and tells the user to void the original by hand.
								if ((TmpPthDta.Length == 0 || addNew == -1) && _receivableInvoiceToVoid != null)
								{
									//Make sure the user knows that the ledger transaction is saved successfully, but have to void the original invoice manually
									string commonMessage = "Warning: The edit successfully saved as a new invoice and ledger transaction, but the automatic void of the original invoice, record ";
									commonMessage += _receivableInvoiceToVoid.RecordNumber + ", was not successful. Recall and void the original invoice record.";
									try
									{
										using (NorveTor.SQL.Transaction transaction = cnn.BeginTransaction())
										{
											if (!VoidedOriginalRecord(transaction))
											{
												transaction.Rollback();
												MBMessageBox.mbMsgBox(commonMessage);
												return;
											}
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", ""); //not going to notify, but log in case a developer has to check db lock
										MBMessageBox.mbMsgBox(commonMessage);
										return;
									}
								}
							}
						}
						else
						{
							// This is the edit path, which reads the stored status first. Open (1
							// to 3) cannot move to paid or void, paid or void cannot move back to
							// open, and paid or void can only keep the same value. For example,
							// stored 4 to 5 is rejected by the third test, while stored 5 to 5
							// passes.
							oldSts = (int) SMB.StringUtilities.MBString.Str_Num_Val(SMB.DataAccess.MiddleMan.GetField(cnn, "acrinv", "status", SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum"));
							if (ListBoxManager.Lst_Cmb_Val(ConTyp[1]) > 3 && oldSts < 4)
							{
								tmpStr = "Status cannot be changed to void or paid!";
								MBMessageBox.mbMsgBox(tmpStr, MsgInformation);
								return;
							}
							if (ListBoxManager.Lst_Cmb_Val(ConTyp[1]) < 4 && oldSts > 3)
							{
								tmpStr = "Status cannot be changed to open from paid or void!";
								MBMessageBox.mbMsgBox(tmpStr, MsgInformation);
								return;
							}
							if (ListBoxManager.Lst_Cmb_Val(ConTyp[1]) != 4 && oldSts == 4)
							{
								tmpStr = "Status cannot be changed from paid!";
								MBMessageBox.mbMsgBox(tmpStr, MsgInformation);
								return;
							}
							if (ListBoxManager.Lst_Cmb_Val(ConTyp[1]) != 5 && oldSts == 5)
							{
								tmpStr = "Status cannot be changed from void!";
								MBMessageBox.mbMsgBox(tmpStr, MsgInformation);
								return;
							}
							tmpStr = Text1[0].Text;
							// The record number is formatted with the invariant culture so the SQL
							// text is the same whatever the user's locale.
							gridSql = "Select * from arivln where arivln.recnum = " + SMB.StringUtilities.MBString.Str_Num_Val(tmpStr).ToString(CultureInfo.InvariantCulture);
							try
							{
								using (NorveTor.SQL.Transaction cnn_invjob = cnn.BeginTransaction())
								{
									// Results 0 to 3 from Dbs_Mod_Grd are failures. Their message
									// is shown after rollback, and other results continue the
									// update.
									status = DBFunctions.Dbs_Mod_Grd(cnn_invjob, "arivln", gridSql, Grid1);
									if (status >= 0 && status <= 3)
									{
										cnn_invjob.Rollback();
										DBFunctions.Dbs_Mod_Grd_ErrMsg(status);
										Cursor.Current = Cursors.Default;
										return;
									}
									// Text1[32] holds the balance in the Government edition. Other
									// editions store balance minus retention, for example 1,000 −
									// 100 gives 900, formatted as currency.
									if (SMB.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Government)
									{
										Text1[32].Text = Text1[27].Text;
									}
									else
									{
										Text1[32].Text = SMB.StringUtilities.MBString.Str_Fmt_Cur(SMB.StringUtilities.MBString.Str_Num_Val(Text1[27].Text) - SMB.StringUtilities.MBString.Str_Num_Val(Text1[20].Text));
									}
									//update transaction
									GL.Lgr_Upd_Trn(cnn_invjob, SMB.StringUtilities.MBString.Str_Num_Val(Text1[31].Text), SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), 5, Text1[1].Text, this.Text1[1].DataField);
									//save data
									DBFunctions.Dbs_Sav_Frm(cnn_invjob, ref LstRcd, ThsFle, this, txtRcd, out p3list);
									//update drop files
									_dropMan.UpdateAttachments(SMB.StringUtilities.MBString.Str_Num_Val(Text1[3].Text), SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
									_dropMan.Save(cnn_invjob);
									_udfMan.UpdateParentRecord(SMB.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
									_udfMan.Save(cnn_invjob, p3list);
									cnn_invjob.Commit();
								}
							}
							catch (NorveTor.SQL.Exceptions.SQLException ex)
							{
								Sage.Diagnostics.Log.Exception(ex, "", "");
								UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
								return;
							}
							// Change flags are cleared only after a successful commit, so a failed
							// update leaves the form marked as changed.
							Changes = 0;
							_udfMan.Changes = false;
						}
					}
					//restore the defaults after a save
					Mnu_New_Click(Mnu_New, new EventArgs());
					// OTD 567286
					if (amount == 0M)
					{
						FormManager.Frm_Set_Fcs(Text1[1]);
						lastNewRecordNumber = savedRcd;
					}
				}
				finally
				{
					// The cursor is restored on every exit from the try block, including early
					// returns after the wait cursor was set.
					Cursor.Current = Cursors.Default;
				}
			}
		}
	}
}
