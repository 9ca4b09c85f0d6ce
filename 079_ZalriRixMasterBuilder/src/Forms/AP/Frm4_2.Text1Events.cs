/*
 * Handles the enter, key-down, key-press and leave events of the payable invoice form's Text1
 * text-box array, choosing its action by the sender's index in that array. On enter, it resets the
 * lookup-window settings in GlobalConstants and remembers the current PO, contract, vendor, job
 * and tax code so the leave handler can tell whether they changed. It also fills empty due-date,
 * discount-date, discount and sales tax boxes. The key handlers guard the To Pay box (index 21)
 * when secondary payees exist and send voidable posted records through an unlock step. On leave, a
 * changed value can trigger loading a record, a PO or contract import, vendor and certificate
 * checks, job changes on the costing grid, batch limits, a totals refresh, or tax-code updates
 * across the line grid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using NorveTor;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_2 : CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Runs before FormManager.Frm_Txt_Gfc so that default values can be written while the box
		/// is still empty. The box index selects which field is prepared.
		/// </summary>
		private void Text1_Enter(Object eventSender, EventArgs eventArgs) {
			decimal ChkAmt = 0;
			
			// Test for empty fields before "Enter" sets ChgFlg to "-1". That flag is used in many
			// other methods to test whether or not to update default values when fields are empty.
			int intChgFlg = 0;
			// A loaded invoice with a positive record number also allows defaults to be filled.
			var currentlyVoiding = _payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0;
			if (Text1[Array.IndexOf(this.Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "" | currentlyVoiding) {
				intChgFlg = -1;
			}
			// Clears the lookup source and filter so that one box's lookup settings do not carry
			// over to the next box. Only the PO and contract boxes set them again.
			GlobalConstants.WndSrc = 0;
			GlobalConstants.WndSql = "";
			switch(Array.IndexOf(this.Text1, eventSender)) {
				case 3 : 
					GlobalConstants.WndTbl = "pchord"; 
					GlobalConstants.WndSrc = 1; 
					// Holds the PO on entry; leave case 3 runs Imp_Pch only when the text differs
					// from this value.
					mEntDtaOrder = Text1[3].Text;
					string Andchr = string.Empty;
					// Only editable boxes (Window back color) with a positive number add a filter.
					// Vendor 12 and job 40 give "pchord.vndnum = 12 And pchord.jobnum = 40". Job
					// 40 alone gives "pchord.jobnum = 40", because Andchr stays empty without the
					// vendor clause.
					if (Text1[5].BackColor == System.Drawing.SystemColors.Window && Str_Num_Val(Text1[5].Text) > 0) {
						GlobalConstants.WndSql = "pchord.vndnum = " + Str_Num_Val(Text1[5].Text).ToString();
						Andchr = " And ";
					}
					if (Text1[6].BackColor == System.Drawing.SystemColors.Window && Str_Num_Val(Text1[6].Text) > 0) {
						GlobalConstants.WndSql += Andchr + "pchord.jobnum = " + Str_Num_Val(Text1[6].Text).ToString();
					}

					break;
				case 4 : 
					GlobalConstants.WndTbl = "subcon"; 
					GlobalConstants.WndSrc = 1; 
					// Mirrors the PO case for subcontracts. The saved value is compared in leave
					// case 4 to decide whether Is_Valid_Ctc runs.
					mEntDtaContract = Text1[4].Text;
					string Andchr1 = string.Empty;
					if (Text1[5].BackColor == System.Drawing.SystemColors.Window && Str_Num_Val(Text1[5].Text) > 0) {
						GlobalConstants.WndSql = "subcon.vndnum = " + Str_Num_Val(Text1[5].Text).ToString();
						Andchr1 = " And ";
					}
					if (Text1[6].BackColor == System.Drawing.SystemColors.Window && Str_Num_Val(Text1[6].Text) > 0) {
						GlobalConstants.WndSql += Andchr1 + "subcon.jobnum = " + Str_Num_Val(Text1[6].Text).ToString();
					}

					break;
				case 5 : 
					// Stored as a number; leave case 5 compares it to decide whether vendor
					// validation runs.
					mEntDtaVendorNum = Str_Num_Val(Text1[5].Text);
					break;
				case 6 : 
					// Leave case 6 compares this text to offer costing-grid job changes and to
					// recheck job-specific certificates.
					_EntDtaJob = Text1[6].Text;
					break;
				case 11 : 
					if (Text1[11].Text == "" && intChgFlg == - 1) {
						// The due date is derived from the invoice date in box 2 plus DueTerm.
						// Changes = -1 marks the form as modified.
						Text1[Array.IndexOf(this.Text1, eventSender)].Text = MBDate.Dte_New_Trm(Text1[2].Text, DueTerm);
						this.Changes = - 1;
					}
					break;
				case 12 : 
					if (Text1[12].Text == "" && intChgFlg == - 1) {
						// With a discount term, the date is derived like the due date. Without
						// one, the invoice date is copied, and the form is flagged as changed only
						// if that copy is not empty.
						if (DscTerm.Length > 0) {
							Text1[Array.IndexOf(this.Text1, eventSender)].Text = MBDate.Dte_New_Trm(Text1[2].Text, DscTerm);
							this.Changes = - 1;
						} else {
							Text1[Array.IndexOf(this.Text1, eventSender)].Text = Text1[2].Text;
							if (Text1[Array.IndexOf(this.Text1, eventSender)].Text != "") {
								this.Changes = - 1;
							}
						}
					}
					break;
				case 19 :
				case 52 : 
					// The rate is loaded lazily from the actpay row whose recnum equals the vendor
					// number. A stored rate of 0 causes a new lookup on every entry.
					if (DscRte == 0) {
						using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
							DscRte = Str_Num_Val(MiddleMan.GetField(connection, "actpay", "dscrte", Str_Num_Val(Text1[5].Text).ToString(), "recnum"));
						}
					}
					// The discount is written only when defaults are allowed, the rate is positive
					// and box 25 holds a positive amount.
					if (intChgFlg == - 1 && DscRte > 0 && Str_Num_Val(Text1[25].Text) > 0) {
						int intMntDsc = GridManager.Fnd_Lst(Grid1);
						decimal situationalTaxAmt = default(decimal);
						int i = 0;
						// Scans from the last filled grid row (Fnd_Lst) upward. It takes column 7
						// of the lowest row whose column 2 contains "SALES TAX" in any letter
						// case, then stops.
						for (i = intMntDsc; i >= 1; i--) {
							if (Grid1.get_TextMatrix(i, 2).ToUpper().IndexOf("SALES TAX") >= 0) {
								situationalTaxAmt = Str_Num_Val(Grid1.get_TextMatrix(i, 7));
								break;
							}
						}
						// The edition picks the base amount. MasterFormat uses box 25 minus the
						// sales tax line. The bridging edition uses box 58 minus boxes 45 to 47.
						// Any other edition leaves ChkAmt at 0, so the discount becomes 0.00.
						if (GateKeeper.GetProductEdition() == ProductEdition.MasterFormat) {
							ChkAmt = Str_Num_Val(Text1[25].Text) - situationalTaxAmt;
						} else if (GateKeeper.GetProductEdition() == ProductEdition.MasterFormatWithBridging) {
							decimal equipClassSum = Str_Num_Val(Text1[45].Text) + Str_Num_Val(Text1[46].Text) + Str_Num_Val(Text1[47].Text);
							ChkAmt = Str_Num_Val(Text1[58].Text) - equipClassSum;
						}

						// ChkAmt 1000 with DscRte 2 gives 20, rounded to two places and shown as
						// "20.00". An amount of 1234567.5 would show as "1,234,567.50".
						Text1[19].Text = MBNumber.Rnd_Num(ChkAmt * DscRte / 100, 2).ToString("###,###,###,###,##0.00");
						this.Changes = - 1;
					}
					break;
				case 60 : 
					if (intChgFlg == - 1) {
						// Saves the tax code on entry so that leave case 60 can pass the old code
						// to UpdateGridTaxCodesOnChange. When defaults are not allowed, the
						// earlier saved value is kept.
						mEntDtaTaxCode = (int)Str_Num_Val(Text1[60].Text);
					}
					break;
				case 63 : 
					if (intChgFlg == - 1) {
						int iTaxCode = (int)Str_Num_Val(Text1[15].Text);
						decimal dcFmtFgh = Str_Num_Val(Text1[25].Text);
						// Tax is computed only for a positive tax code from box 15 and a nonzero
						// base in box 25. For example, 1,050 minus a 50 sales tax line gives a
						// base of 1,000.
						if (iTaxCode > 0 && dcFmtFgh != 0) {
							int intMtn = GridManager.Fnd_Lst(Grid1);
							decimal situationalTaxAmt = default(decimal);
							int i = 0;
							for (i = intMtn; i >= 1; i--) {
								if (Grid1.get_TextMatrix(i, 2).ToUpper().IndexOf("SALES TAX") >= 0) {
									situationalTaxAmt = Str_Num_Val(Grid1.get_TextMatrix(i, 7));
									break;
								}
							}
							ChkAmt = Str_Num_Val(Text1[25].Text) - situationalTaxAmt;
							decimal return_value;
							using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
								// The ledger tax routine is called with the form identifier "4-2"
								// and zeros for its remaining arguments. Its result is formatted
								// into box 63.
								return_value = LedgerProcessor.Lgr_Clc_Stx(connection, ChkAmt, 0, iTaxCode, "4-2", 0, 0, 0, 0, 0);
							}
							Text1[63].Text = Str_Fmt_Num(return_value);
						}
					}
					break;
			}
			// Resets LstFcs to 0 so that Text1_Leave runs its normal checks. A value of -1 makes
			// the next leave skip them once.
			LstFcs = 0;
			// Box 21's read-only state is captured before Frm_Txt_Gfc and reapplied afterwards to
			// both box 21 and box 48. As a result, box 48 ends up matching box 21 even if the two
			// differed.
			var payableInvoicePostedAndEditable = Text1[21].ReadOnly;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(this.Text1, eventSender)], _userCanEditPostedRecord, string.Empty);
			Text1[21].ReadOnly = payableInvoicePostedAndEditable;
			Text1[48].ReadOnly = payableInvoicePostedAndEditable;
		}

		/// <summary>
		/// Intercepts keys for history and security display modes, the protected To Pay box and
		/// posted-record unlocking, then passes the key to FormManager.Frm_Key_Dwn.
		/// </summary>
		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs) {
			int KeyCode = (int)eventArgs.KeyCode;
			// Dividing KeyData by 0x10000 leaves the modifier bits: 1 for Shift, 2 for Ctrl, 4 for
			// Alt. Ctrl+Shift gives 3, so Shift == 2 means Ctrl alone.
			int Shift = ((int)eventArgs.KeyData) / 0x10000;
			bool intPrtKey = false;

			//START Code used for High Contrast Accessibility Design
			if (IsShowingFieldHistory) {
				// In field-history mode every key is swallowed. Only F12 on a box that has change
				// history opens the history window.
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12) {
					VbxTextBox textField = ((VbxTextBox)eventSender);
					RecordHistory.ShowFieldHistory(headerHistories, textField.DataField, "Payable Invoice",
						Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			// In security mode every key except F7 is swallowed.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7) {
				eventArgs.Handled = true;
				return;
			}
			//END High Contrast Accessibility Design

			if (Array.IndexOf(Text1, eventSender) == 21) {
				// On box 21, the protected keys are F3 (114), Ctrl+X (88), Ctrl+V (86), Delete
				// (46) and Backspace (8). If Protect_ToPay_Field returns true, the method returns
				// before Frm_Key_Dwn.
				if (KeyCode == 114) {
					intPrtKey = true;
				} else if (KeyCode == 88 || KeyCode == 86) {
					if (Shift == 2) {
						intPrtKey = true;
					}
				} else if (KeyCode == 46) {
					intPrtKey = true;
				} else if (KeyCode == 8) {
					intPrtKey = true;
				}
				if (intPrtKey) {
					if (Protect_ToPay_Field()) {
						return;
					}
				}
			}

			// The unlock path requires posted-record editing to be enabled, a record that is not a
			// holdback bill, a box other than the record number, a record number present, and no
			// void in progress.
			if (GlobalConstants.EditingPostedTransactionsEnabled && !IsRecordHoldbackBill) {
				if (Array.IndexOf(this.Text1, eventSender) != 0 && Text1[0].Text.Length > 0 ) {
					if (_payableInvoiceToVoid == null || _payableInvoiceToVoid.RecordNumber == 0) {
						if (LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCode, Shift, string.Empty,
							_userCanEditPostedRecord))
						{
							using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
								MessagedAndUnlockedForEdit(connection);
								FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(this.Text1, eventSender)]);
							}
						}
					}
				}
			}


			LstFcs = 0;
			// Frm_Key_Dwn receives the phase and job column names built from ThsFle, plus the
			// "job" table name.
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref this.Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");

			//START Code used for High Contrast Accessibility Design
			if (IsShowingSecurity) {
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(this.Text1, eventSender)]);
			}
			//END High Contrast Accessibility Design
		}

		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs) {
			int KeyAscii = eventArgs.KeyChar;
			if (Array.IndexOf(this.Text1, eventSender) == 21) {
				// Typed characters on box 21 are checked by Str_Not_Ins against digits and
				// ".,/+-*". When that call returns false and Protect_ToPay_Field returns true, the
				// keystroke is discarded.
				if (! Str_Not_Ins(0, Convert.ToChar(KeyAscii) + "", "0123456789.,/+-*")) {
					if (Protect_ToPay_Field()) {
						KeyAscii = 0;
						if (KeyAscii == 0) {
							eventArgs.Handled = true;
						}
						return;
					}
				}
			}
			// Frm_Txt_Lng may set KeyAscii to 0 to reject the character. Zero marks the event
			// handled, and the possibly changed code is written back to KeyChar.
			FormManager.Frm_Txt_Lng(ref this.Changes, ref KeyAscii, Text1[Array.IndexOf(this.Text1, eventSender)]);
			if (KeyAscii == 0) {
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Returns true, after prompting the user, when box 21 is already read-only or is locked by
		/// this call because of secondary payees.
		/// </summary>
		private bool Protect_ToPay_Field() {
			var retVal = false;
			decimal Totalamt = 0, SPTAmt = 0, VarAmt = 0;
			bool readOnlyAlreadyChecked = false;
			if (this.Text1[21].ReadOnly) {
				readOnlyAlreadyChecked = true;
			} else if (!this.mblnHasCheckedForSecondaryPayees) {
				this.Secondary_Payees_Totals(ref Totalamt, ref SPTAmt, ref VarAmt);
				if (Totalamt > 0) {
					this.Text1[21].ReadOnly = true;
					this.Text1[48].ReadOnly = true;
					readOnlyAlreadyChecked = true;
				}
				this.mblnHasCheckedForSecondaryPayees = true;
			} else if (SecPayChg != 0 && SecPay.Length > 0) {
				this.Text1[21].ReadOnly = true;
				this.Text1[48].ReadOnly = true;
				readOnlyAlreadyChecked = true;
			}

			if (readOnlyAlreadyChecked) {
				retVal = true;
				// Answering Yes opens the secondary payee window through its menu handler. The
				// method returns true whatever the answer, so callers drop the key.
				if (MBMessageBox.mbMsgBox("Secondary payees exist for this invoice record. Changes to the To Pay amount need to be made on the Secondary Payees window.\n\nDo you want to open the Secondary Payees window now?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes) {
					Mnu_SecondPay_Click(this.Mnu_SecondPay, new EventArgs());
				}
			}

			return retVal;
		}

		/// <summary>
		/// One connection serves every check made while leaving a box.
		/// </summary>
		private void Text1_Leave(Object eventSender, EventArgs eventArgs) {
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
				decimal subTotal = decimal.Zero;
				int iMntDsr = 0;
				decimal recNumValue = decimal.Zero;
				// Leaving the record-number box with a positive number loads that record and skips
				// all field validation.
				if (Array.IndexOf(this.Text1, eventSender) == 0 && Str_Num_Val(Text1[0].Text) > 0) {
					recNumValue = Str_Num_Val(Text1[0].Text);
					Dsp_Rcd(connection, recNumValue);
				} else if (LstFcs == -1) {
					LstFcs = 0;
				} else {
					if (LstFcs == 0) {
						// Case handling runs only when the box's form has the same caption as the
						// active form. With no active form, it is skipped, but Frm_Txt_Lfc still
						// runs.
						if(System.Windows.Forms.Form.ActiveForm != null){
							if (Text1[Array.IndexOf(this.Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text) {
								if (Array.IndexOf(this.Text1, eventSender) == 8) {
									// Leaving box 8 copies the numeric job from box 6 into
									// GlobalConstants.JobAct.
									GlobalConstants.JobAct = Str_Num_Val(Text1[6].Text).ToString();
								}
							}
						}
						iMntDsr = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(this.Text1, eventSender)]);
						if(System.Windows.Forms.Form.ActiveForm != null){
							if (Text1[Array.IndexOf(this.Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text) {
								switch (Array.IndexOf(this.Text1, eventSender)) {
									case 1 : 
										// A duplicate invoice warning returns focus to the invoice
										// number box.
										if (this.WarnedOnDuplicateInvoice(connection)) {
											FormManager.Frm_Set_Fcs(Text1[1]);
										} 
										break;
									case 2 : 
										// The period is derived from the date only for a new
										// record, where the record number is 0.
										if (Str_Num_Val(Text1[0].Text) == decimal.Zero) {
											SetPeriodFromDate(connection);
										}
										break;
									case 3 : 
										// Check for PO Import
										if (Text1[3].Text != "") {
											//if new PO does not equal old PO, process the import
											if (Text1[3].Text != mEntDtaOrder) {
												//save PO number
												//new po number, so call the PO import function
												mEntDtaOrder = Text1[3].Text;
												// When the import fails, the PO is cleared and
												// focused, and boxes 4, 5, 6 and 8 get the security
												// color if they have security, otherwise the Window
												// color.
												if (! Imp_Pch()) {
													//import returned error, so clear the PO number
													Text1[3].Text = "";
													FormManager.Frm_Set_Fcs(Text1[3]);
													Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
													Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
													Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
													Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												}
											}
										} else { //PO number is empty
											// An empty PO disables RefreshGridFromPO and clears
											// TaxDist. Box colors are restored only when the PO
											// box itself is editable.
											this.RefreshGridFromPO.Enabled = false;
											TaxDist = default(decimal);
											//make matching fields editable again, since no PO was found
											if (Text1[3].BackColor == System.Drawing.SystemColors.Window) {
												Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											}
										}
										break;
									case 4 : 
										// Check for Contract Import
										if (Text1[4].Text != "") {
											//if new CON does not equal old CON, process the import
											if (Text1[4].Text != mEntDtaContract) {
												//save CON number
												//new con number, so call the CON import function
												mEntDtaContract = Text1[4].Text;
												// Mirrors the PO case, but the contract check
												// restores box 3 instead of box 4.
												if (! Is_Valid_Ctc()) {
													//import returned error, so clear the CON number
													Text1[4].Text = "";
													FormManager.Frm_Set_Fcs(Text1[4]);
													Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
													Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
													Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
													Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												}
											}
										} else { //CON number is empty
											//make matching fields editable again, since no CON was found
											if (Text1[4].BackColor == System.Drawing.SystemColors.Window) {
												Text1[3].BackColor = Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											}
										}
										break;
									case 5 : 
										// Vendor defaults are loaded on every leave of this box,
										// before the change check.
										GetVndDft(connection);
										//Check if the user tries to change the vendor number, but a payment or void payment exists.
										if (Str_Num_Val(Text1[5].Text) != mEntDtaVendorNum) {
											// On a saved invoice with payments, the vendor is
											// reset to originalVendor, refocused, and the method
											// returns before any validation.
											if (_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0 && hasPayments) {
												MBMessageBox.mbMsgBox("Unable to change the Vendor on this invoice because payments have already been made.");
												Text1[5].Text = originalVendor;
												Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
												FormManager.Frm_Set_Fcs(Text1[5]);
												return;
											} else {
												//save vendor number
												mEntDtaVendorNum = Str_Num_Val(Text1[5].Text);
											}
											//new vendor number, so call the vendor input validation function
											this.ValidateVendor(connection);
											
											// After a vendor change, the order of checks is:
											// internal-vendor prompt, expired-certificate message,
											// then a duplicate-invoice check against the new
											// vendor.
											this.CheckForExpiredVendorCertificates(connection);
											
											//If process vendor changed OK
											if (this.WarnedOnDuplicateInvoice(connection)) {
												FormManager.Frm_Set_Fcs(Text1[1]);
											} 
										}
										break;
									case 6 : 
										// On a saved invoice, if the job has changed, the user may
										// rewrite column 3 of costing rows with the new job and
										// blank column 5. Rows whose column 3 is not positive are
										// left unchanged.
										if(_payableInvoiceToVoid != null && _payableInvoiceToVoid.RecordNumber > 0 && _EntDtaJob != Text1[6].Text){
											var jobCostCount = GridManager.Fnd_Lst(PayCst.Grid1);
											if(jobCostCount > 0){
												if(MBMessageBox.mbMsgBox("You have changed the job on the invoice, do you want the job on the costing grid to automatically be changed to this job? (All job phases on the costing grid will be cleared.)" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "If answering No, you should review the job costs before saving.", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question, "") == (int)DialogResult.Yes){
													for(var row = 1; row <= jobCostCount; row++){
														if(Str_Num_Val(PayCst.Grid1.get_TextMatrix(row, 3)) > 0){
															PayCst.Grid1.set_TextMatrix(row, 3, Text1[6].Text);
															PayCst.Grid1.set_TextMatrix(row, 5, "");
														}
													}
												}
											}
										}
										// Job defaults are always loaded. The certificate check is
										// repeated with the job flag only when the job changed and
										// the vendor has job-specific certificates.
										Get_Job_Defaults(connection);
										if (_EntDtaJob != Text1[6].Text && VendorCertificates.VendorHasJobSpecificCerts(
											connection, Str_Num_Val(Text1[5].Text))) {
											
											CheckForExpiredVendorCertificates(connection, true);
										}
										break;
									case 16 : 
										// With BtcNum 12, typing 15 shows the message, resets the
										// box to 12 and refocuses it.
										if (Str_Num_Val(Text1[16].Text) > BtcNum) {
											MBMessageBox.mbMsgBox("You can enter a batch number that is equal to or less than, but not greater than, the current batch number (" + BtcNum + ").");
											Text1[16].Text = BtcNum.ToString();
											FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(this.Text1, eventSender)]);
										}
										break;
									case 20 : 
										// When the combo value is below 4, box 32 becomes box 27
										// minus box 20. For example, 5,000 minus 250 gives 4,750.
										if (ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) < 4) {
											subTotal = Str_Num_Val(Text1[27].Text) - Str_Num_Val(Text1[20].Text);
											Text1[32].Text = Str_Fmt_Cur(subTotal);
											IsUserOverridingRetentionAmount();
										}
										break;
									case 24 :
									case 26 :
									case 49 :
									case 50 : 
										
										// Freight in box 26 needs the WIP, direct and overhead
										// accounts, while box 24 needs only the overhead account.
										// Only an editable box is cleared, and Dsp_Ttl runs for
										// all four boxes regardless.
										if (Str_Num_Val(Text1[26].Text) != decimal.Zero) {
											if ((WipAct == decimal.Zero || DirAct == decimal.Zero || OvrAct == decimal.Zero)) {
												MBMessageBox.mbMsgBox("The Freight/Variance posting accounts have not been declared.\n\nA company administrator needs to declare these accounts in General Ledger Setup (option 1-8).");
												if (Text1[26].BackColor.Equals(SystemColors.Window)) {
													Text1[26].Text = "";
												}
											}
										}
										
										if (Str_Num_Val(Text1[24].Text) != decimal.Zero && OvrAct == decimal.Zero) {
											MBMessageBox.mbMsgBox("The Freight/Variance posting accounts have not been declared.\n\nA company administrator needs to declare these accounts in General Ledger Setup (option 1-8).");
											if (Text1[24].BackColor.Equals(SystemColors.Window)) {
												Text1[24].Text = "";
											}
										}

										Dsp_Ttl(connection);
										break;
									case 51 : 
										if (Str_Num_Val(Text1[16].Text) > BtcNum) {
											MBMessageBox.mbMsgBox("You can enter a batch number that is equal to or less than, but not greater than, the current batch number (" + BtcNum + ").");
											Text1[16].Text = BtcNum.ToString();
											FormManager.Frm_Set_Fcs(Text1[Array.IndexOf(this.Text1, eventSender)]);
										}
										break;
									case 60 : 
										// Only an editable tax code box triggers the grid update,
										// using the code saved on enter as the previous value.
										if (Text1[60].BackColor == System.Drawing.SystemColors.Window) {
											UpdateGridTaxCodesOnChange(connection, mEntDtaTaxCode, (int)Str_Num_Val(Text1[60].Text));
										}
										break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Does nothing when the code is unchanged. Otherwise it records lastTaxCode, prompts only
		/// if a filled row (non-empty column 2) has a different column 10 code, and finally
		/// refreshes the tax column visibility.
		/// </summary>
		private void UpdateGridTaxCodesOnChange(Connection connection, int previousTaxCode, int newTaxCode) {
			if (newTaxCode != previousTaxCode) {
				lastTaxCode = newTaxCode;
				int gridRows = GridManager.Fnd_Lst(this.Grid1);
				bool taxCodeChange = false;
				if (gridRows > 0) {
					for (int row = 1; row <= gridRows; row++) {
						if (this.Grid1.get_TextMatrix(row, 2).Length > 0) {
							int txCode = (int)Str_Num_Val(this.Grid1.get_TextMatrix(row, 10));
							if (newTaxCode != txCode) {
								taxCodeChange = true;
								break;
							}
						}
					}
					if (taxCodeChange) {
						// Answering No restores box 60 to the previous code and description and
						// leaves mEntDtaTaxCode as it was.
						if ((MBMessageBox.mbMsgBox(
								"You have changed the tax code on the invoice and the change does not match the invoice lines.\n\nDo you want the invoice lines updated with the new Tax Code?",
								(int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question, "")) == (int) DialogResult.Yes) {
							var taxCodeDescription = MiddleMan.GetField(connection, "ca_tax", "dscrpt",
								newTaxCode.ToString(), "recnum");

							// Grid rows show the tax code as "code - description".
							var gridTxCode = newTaxCode + " - " + taxCodeDescription;
							// There are three outcomes. Recalculate, then total. Clear columns 11
							// to 13 and set the code, then total. Or only set the code, without
							// totaling. The last two touch only rows with a non-empty column 9.
							if ((MBMessageBox.mbMsgBox("Do you want sales tax amounts to be automatically recalculated?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question, "")) ==
							    (int) DialogResult.Yes) {
								CalculateSalesTaxOnLines(connection, 1, gridRows, newTaxCode, gridTxCode);
								Ttl_Clc(connection);
							} else if ((MBMessageBox.mbMsgBox("Do you want to clear all sales tax amounts in the grid?",
								           (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question, "")) == (int)DialogResult.Yes) {
								for (int row = 1; row <= gridRows; row++) {
									if (this.Grid1.get_TextMatrix(row, 9).Length > 0) {
										this.Grid1.set_TextMatrix(row, 10, gridTxCode);
										this.Grid1.set_TextMatrix(row, 12, string.Empty);
										this.Grid1.set_TextMatrix(row, 11, string.Empty);
										this.Grid1.set_TextMatrix(row, 13, string.Empty);
									}
								}

								Ttl_Clc(connection);
							} else {
								for(int row = 1; row <= gridRows; row++) {
									if (this.Grid1.get_TextMatrix(row, 9).Length > 0) {
										this.Grid1.set_TextMatrix(row, 10, gridTxCode);
									}
								}
							}

							// Updating the saved code makes the next leave compare against the new
							// value.
							mEntDtaTaxCode = newTaxCode;

						} else {
							this.Text1[60].Text = previousTaxCode + " - " + MiddleMan.GetField(connection, "ca_tax", "dscrpt", previousTaxCode.ToString(), "recnum");
						}
					}
				}

					// Runs whenever the code changed, even with an empty grid or a declined
					// prompt.
					SetTaxAmountColumnsVisible(connection);
			}
		}
		
		/// <summary>
		/// Applies only to new invoices (blank record number) with a positive vendor. For an
		/// Internal vendor, No returns focus to the vendor box, while Yes continues.
		/// </summary>
		private void ValidateVendor(Connection connection) {
			//Check if this is an internal vendor
			if (Str_Num_Val(Text1[5].Text) > decimal.Zero && Text1[0].Text.Trim() == "") {
				if (Internal == 1) {
					if (MBMessageBox.mbMsgBox("This vendor is designated as an 'Internal' vendor.\n\nDo you want to enter an invoice to this vendor?", (int)MessageBoxButtons.YesNo + (int)MessageBoxIcon.Question) == (int)DialogResult.No) {
						FormManager.Frm_Set_Fcs(Text1[5]);
					}
				}
			}
		}
		
		/// <summary>
		/// Uses the vendor and job from boxes 5 and 6 and excludes future certificates. A message
		/// appears only when the returned text is not empty.
		/// </summary>
		private void CheckForExpiredVendorCertificates(Connection connection) {
			var vendNum = Str_Num_Val(Text1[5].Text);
			var jobNum = Str_Num_Val(Text1[6].Text);
			var includeFutureCerts = false;
			var certMessage = VendorCertificates.GetMessageForExpiredVendorCertificates(connection, vendNum, jobNum, includeFutureCerts, true, false, GlobalConstants.FormFont);
			if (certMessage.Length > 0) {
				MBMessageBox.mbMsgBox(certMessage);
			}
		}
	}
}
