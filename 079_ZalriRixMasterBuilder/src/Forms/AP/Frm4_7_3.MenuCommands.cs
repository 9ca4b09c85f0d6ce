/*
 * Event handlers for an accounts payable entry form built around the Text1 field array, the Grid1
 * line grid and its Text2 overlay editor. Menu commands open the job cost breakdown, start a new
 * record, edit notes, pick a period and save after a chain of checks. Text1 Enter handlers put
 * lookup context (WndTbl, WndSrc, WndSql) into GlobalConstants, and the matching Leave handlers
 * validate the field and load vendor, job, PO or subcontract data. LstFcs is shared state:
 * hovering a command button sets it to -1 so the next Leave skips all validation. Calculate works
 * the Canadian sales taxes back out of a total receipt, and drag-drop stores attachments through
 * an AP or GL drop manager depending on the vendor field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using MiddleMan = ZalriRix.DataAccess.MiddleMan;
namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Checks the total from Text1[5] with Frm_Vfy_Txt and builds the ledger grid with
		/// Lgr_Mak_Grd. It then gives CrdCst either PO or subcontract context plus a tab-joined Tag
		/// and shows it. A zero result from Frm_Vfy_Txt, or a non-zero result from Lgr_Mak_Grd,
		/// ends the handler without opening the form.
		/// </summary>
		public void Mnu_JobCost_Click(Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.WndSql = string.Empty; // Clear the global where clause

			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{

				int Row = 0;
				string FrgCcy = String.Empty;
				string LclCcy = String.Empty;
				decimal MSCchg = 0;
				decimal Trnchg = 0;
				decimal Lgrchg = 0;
				decimal Rtechg = 0;
				decimal Spechg = 0;
				string POSrctype = String.Empty;
				string Venjob = String.Empty;
				string POSubtype = String.Empty;
				string POSubnum = String.Empty;

				decimal Ttlamt = 0;
				// Ten-slot buffer that Lgr_Mak_Grd fills by reference; nothing else here reads it.
				decimal[] rDte4Prd = new decimal[10];

				// PmSave must be published before verification and grid building, which run after
				// this line.
				GlobalConstants.PmSave = FrmSave;

				Ttlamt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);

				// JobAct holds the parsed job number turned back into a string, not the raw text
				// of Text1[6].
				GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString().Trim();
				if (FormManager.Frm_Vfy_Txt(this, 0, Ttlamt) == 0)
				{
					return;
				}

				// Lgrchg, Spechg, Rtechg, MSCchg, Trnchg and the currencies come back by
				// reference; of these only Lgrchg is used afterwards.
				if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 26, 0, ref Lgrchg, ref Spechg, ref Rtechg, ref MSCchg, ref Trnchg, ref LclCcy, Grid1, ref FrgCcy, Row, ref rDte4Prd) == 0)
				{


					// PO branch. The PO text is padded to 20 characters for the pchord lookup. The
					// result is read as tab-separated values: the first Str_Nxt_Str call on the
					// ref string takes the order type and the second takes the next field.
					if (Text1[9].Text != "")
					{
						POSrctype = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Text1[9].Text, 20, false);
						POSubtype = MiddleMan.GetField(connection, "pchord", "docsrc,docnum", POSrctype, "ordnum");
						int argJobType3 = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref POSubtype, "\t"));
						POSubnum = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref POSubtype, "\t");
						// Only order type 4 passes the second field on as Venjob; for any other
						// type Venjob stays empty.
						if (argJobType3 == 4)
						{
							Venjob = POSubnum;
						}
						CrdCst.PODefaultGridString = GetPODefaultGridString(connection);
						CrdCst.PurchaseOrderNumber = Text1[9].Text;
					}
					else
					{
						// Without a PO the subcontract number from Text1[4] is used instead, and
						// there is no vendor job.
						Venjob = "";
						CrdCst.SubcontractNumber = Text1[4].Text;
					}

					// Tag is a tab-delimited record: Text1[7], Text1[6] and Text1[8], each
					// followed by a tab, with three more values appended below. Example:
					// "Desc\t12\tA\t" + "100\tL\t".
					CrdCst.Tag = Text1[7].Text + "\t" + Text1[6].Text + "\t" + Text1[8].Text + "\t";

					ZalriRix.MasterBuilder.Forms.Common.JobCosts with_4 = CrdCst;
					// Vendor defaults win if either one is non-empty; otherwise the
					// add-transaction code, type and work order fill the last three slots.
					if (VndCdeDft.Length > 0 || VndTypDft.Length > 0)
					{
						with_4.Tag = with_4.Tag.ToString() + VndCdeDft + "\t" + VndTypDft + "\t" + Venjob;
					}
					else
					{
						with_4.Tag = with_4.Tag.ToString() + _AddTranJobCostCode + "\t" + _AddTranJobCostType + "\t" + _AddTranWorkOrder;
					}

					// The ledger total is shown only when its size exceeds 0.004, so a value such
					// as 0.003 leaves the label unchanged.
					if (System.Math.Abs(Lgrchg) > 0.004M)
					{
						CrdCst.lbl_LgrTotal.Text = Lgrchg.ToString("###,###,##0.00");
					}

					// Reset here so the job cost form can raise the posting date warning again;
					// Mnu_Save_Click sets the flag to true.
					modblnPostingDateWarningDisplayed = false;

					FormManager.Frm_Shw_Frm(CrdCst, 0);
				}
			}
		}

		/// <summary>
		/// Clears the form through New_Rcd, applies the card issuer and credit card defaults, and
		/// then sets the first focus.
		/// </summary>
		public void Mnu_New_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				New_Rcd(connection);

				SetDefaultCardIssuer();
				SetDefaultCreditCard();

				SetFirstFocus();

				VendorDuplicateInvoiceWarned = String.Empty; // Reset vendor duplicate invoice number warning while creating new record for a different vendor or invoice number
				// Cleared only after the defaults are in place, so the new record starts with a
				// zero change count whatever those steps recorded.
				Changes = 0;
			}
		}

		/// <summary>
		/// The notes text from before the edit is kept and passed to DisplayImportantNote once
		/// Frm_Edt_Nte returns.
		/// </summary>
		public void Mnu_Notes_Click(Object eventSender, System.EventArgs eventArgs)
		{
			string savedImportantNotes = Text1[33].Text;

			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(savedImportantNotes);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
			
		}

		/// <summary>
		/// The form's period value must be in PmPrd before Frm_Act_Prd runs.
		/// </summary>
		public void Mnu_Period_Click(Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}

		/// <summary>
		/// Save runs a chain of gates in this order: the security check, the posting period check,
		/// the zero-line prompts and the use tax check. Any gate can return before Save4_7_3 is
		/// called.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, System.EventArgs eventArgs)
		{
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}

			// Set before the period check, so the job cost form treats the posting date warning as
			// already shown after a save attempt.
			modblnPostingDateWarningDisplayed = true;

			System.Windows.Forms.Control argPostingControl = Text1[2];
			// A result of -1 cancels the save; the date control is passed by reference so Pst_Msg
			// can act on it.
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref argPostingControl) == -1)
			{
				return;
			}

			// Zero-amount lines are checked only for direct entries, meaning there is no PO and no
			// subcontract.
			if (Text1[9].Text == "" && Text1[4].Text == "")
			{
				// Row 0 is the header, so the scan runs from row 1 to the last used row. The line
				// total is column 5 × column 6 rounded to 2 places; for example 3 × 0.001 = 0.003
				// rounds to 0.00 and triggers the prompt.
				for (int Row = 1; Row <= GridManager.Fnd_Lst(Grid1); Row++)
				{
					decimal Ttlext = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Row, 5)) * ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Row, 6)), 2);
					// There is one prompt per zero-total row. Answering No on any row cancels the
					// save; Yes moves on to the next row.
					if (System.Math.Abs(Ttlext) < 0.004M && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: There is no Total amount on line " + Row + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?",
						36) == MBMessageBox.mbNo)
					{
						return;
					}
				}
			}

			decimal TotalReceipt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);
			// The use tax check runs only for a positive total, and a true result from
			// FixMissingUseTaxAmount stops the save.
			if (TotalReceipt > 0 && FixMissingUseTaxAmount())
				return;

			Save4_7_3(false);
		}

		private void Mnu_UseTaxExpenseAccountForInventory_Click(object sender, EventArgs e)
		{
			FormManager.Frm_Shw_Frm(UseTaxExpenseAccountForInventory.DefInstance, 1);
		}

		/// <summary>
		/// Each entry starts with no lookup source and no filter, then fills in lookup context for
		/// the field being entered. It also records the field's value so the Leave handler can tell
		/// whether it changed.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.WndSrc = 0; // Init the source flag
			GlobalConstants.WndSql = "";
			string ActionPreAnd = string.Empty;
			switch (System.Array.IndexOf(Text1, eventSender))
			{
				case 5: 
					// Compared with the field's value in the Leave handler, so vendor lookups run
					// only when the number actually changed.
					mEntDtaVendorNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text); // Store the Entered Vendor # 
					break;
				case 4: 
					GlobalConstants.WndTbl = "subcon"; // Tell the world where to find the Sub #
					GlobalConstants.WndSrc = 1; // Indicate Subcon table
					mEntDtaContract = Text1[4].Text; // Store the Entered Subcontract
					
					ActionPreAnd = "";

					// A filter is added only for fields whose BackColor is plain Window and whose
					// value is positive. Vendor 120 and job 45 give "subcon.vndnum = 120 And
					// subcon.jobnum = 45". A job alone gives "subcon.jobnum = 45", because the
					// connector is still empty.
					if (Text1[5].BackColor == System.Drawing.SystemColors.Window && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text) > 0)
					{
						GlobalConstants.WndSql = "subcon.vndnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text).ToString();
						ActionPreAnd = " And ";
					}
					if (Text1[6].BackColor == System.Drawing.SystemColors.Window && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text) > 0)
					{
						GlobalConstants.WndSql = GlobalConstants.WndSql + ActionPreAnd + "subcon.jobnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();
					}
					
					break;
				case 9: 
					GlobalConstants.WndTbl = "pchord"; // Tell the world where to find the PO #
					GlobalConstants.WndSrc = 1; // Indicate PChord table
					mEntDtaOrder = Text1[9].Text; // Store the PO that was entered

					//Check for predefined database filtering
					//See if filter is already there and add "and" if it is
					string actionPreAndfilterVendorNum = "";
					// Same filter rule as the subcontract case, applied to the pchord table.
					if (Text1[5].BackColor == System.Drawing.SystemColors.Window && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text) > 0)
					{
						GlobalConstants.WndSql = "pchord.vndnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text).ToString();
						actionPreAndfilterVendorNum = " And ";
					}
					if (Text1[6].BackColor == System.Drawing.SystemColors.Window && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text) > 0)
					{
						GlobalConstants.WndSql = GlobalConstants.WndSql + actionPreAndfilterVendorNum + "pchord.jobnum = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();
					}
					break;
				case 45:
					// The tax code at entry time is kept so Leave can pass both the old and new
					// codes to UpdateGridTaxCodesOnChange.
					defaultTaxCode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[45].Text);
					break;
				case 63: 
					// Taxable items are computed only when a vendor is set, Text1[15] holds a
					// positive tax code and Text1[25] is non-zero. The sales tax is removed from
					// Text1[25] first, and the result of Lgr_Clc_Stx goes into Text1[63].
					if (mEntDtaVendorNum > 0)
					{
						int taxCode = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[15].Text);
						decimal TaxRecpt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[25].Text);
						if (taxCode > 0 && TaxRecpt != 0)
						{
							decimal salesTax = GetSalesTax();
							decimal taxableRecieipts = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[25].Text) - salesTax;
							decimal taxableItems;
							taxableItems = 0;
							using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
							{
								taxableItems = ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Clc_Stx(connection, taxableRecieipts, 0.00M, taxCode, "4-7-3", 0, 0, 0, 0, 0);
							}
							Text1[63].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(taxableItems);
						}
					}
					break;
			}
			// Setting LstFcs to 0 arms the validation in the next Leave, even if a button hover
			// had set it to -1.
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			short KeyCode = (short) eventArgs.KeyCode;
			// In WinForms, KeyData stores the Shift, Control and Alt modifiers in its high bits.
			// Dividing by 65536 gives the 1/2/4 shift mask that Frm_Key_Dwn expects.
			short Shift = (short)((int)eventArgs.KeyData / 65536);

			// While security indicators are showing, every key except F7 is swallowed.
			if (IsShowingSecurity == true)
			{
				if (eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
				{
					eventArgs.Handled = true;
					return;
				}
			}

			LstFcs = 0;
			// The phase and job field names tell Frm_Key_Dwn which fields and table to use for
			// key-driven lookups from this field.
			FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, "acpinv.phsnum", "acpinv.jobnum", "job");

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
			}


		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			// Frm_Txt_Lng may replace the character by reference; a result of 0 marks the key as
			// handled so it is not typed.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char)KeyAscii;
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{

			int Cnt;

			// -1 means the focus is moving to a command button, so validation is skipped once and
			// the flag is re-armed. Only a value of 0 lets the checks below run.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

			if (LstFcs == 0)
			{
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Take care to only update the control related to the current form.

					if (System.Windows.Forms.Form.ActiveForm != null)
					{
						// Updates run only when the control's form has the same caption as the
						// active form. The match is made on caption text, not on the form object.
						if (Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
						{
							// Leaving field 8 refreshes JobAct from the job number in Text1[6].
							if (System.Array.IndexOf(Text1, eventSender) == 8)
							{
								GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString();
							}
						}
					}

					Cnt = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);

					if (System.Windows.Forms.Form.ActiveForm != null)
					{
						if (Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
						{
							switch (System.Array.IndexOf(Text1, eventSender))
							{
								case 2: 
									// If the date is not in an open period the user gets a warning, but
									// is not stopped since the period can always be switched to match the date
									SetPeriodFromDate(connection);
									break;
								case 1: 
									// WarnedOnDuplicateInvoice returning true sends focus back to
									// the invoice number field.
									if (WarnedOnDuplicateInvoice(connection))
									{
										// Reset focus as duplicate invoice number was entered.
										FormManager.Frm_Set_Fcs(Text1[1]);
									}
									break;
								case 5:
									// Vendor defaults reload on every leave. The name lookup, the
									// validation, the certificate check and the duplicate invoice
									// check run only when the number differs from the one stored
									// at entry.
									GetVndDft(connection); // Get the vendor defaults
									if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text) != mEntDtaVendorNum)
									{
										mEntDtaVendorNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);

										if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text) > 0)
										{
											// Get the vendor name and display it as well...
											string APVNM = MiddleMan.GetField(connection, "actpay", "vndnme", ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text).ToString(), "Recnum");
											// The vendor name is the first tab-separated token of
											// the actpay lookup result.
											Text1[3].Text = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref APVNM, "\t");
											// Check to see if this vendor is inactive, and if so show a caution message
											ValidateVendor(connection);

											//check to see if the vendor's insurance cert or lien has expired
											CheckForExpiredVendorCertificates(connection);

											if (WarnedOnDuplicateInvoice(connection))
											{
												// Reset focus as duplicate invoice number was entered.
												FormManager.Frm_Set_Fcs(Text1[1]);
											}
										}
									}

									// In the QE edition, clearing the vendor re-enables the tax
									// code field, Text1[45].
									if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text) == 0 && ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.QE)
									{
										Text1[45].Enabled = true;
									}
									
									break;
								case 4: 
									// An invalid subcontract is cleared and refocused. The PO,
									// vendor, job and Text1[8] fields then get back their normal
									// color: the security color if HasSecurity, otherwise Window.
									// Text1_Enter relies on that Window color to decide which
									// filters to build.
									if (Text1[4].Text != "")
									{
										if (Text1[4].Text != mEntDtaContract)
										{
											mEntDtaContract = Text1[4].Text;

											if (!Is_Valid_Ctc())
											{
												Text1[4].Text = "";
												FormManager.Frm_Set_Fcs(Text1[4]);
												Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												return;
											}
										}
									}
									else
									{
										// A blank subcontract restores the same colors, but only
										// when the subcontract field itself is Window-colored.
										if (Text1[4].BackColor == System.Drawing.SystemColors.Window)
										{
											Text1[9].BackColor = Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											return;
										}
									}
									break;
								case 6:
									Get_Job_Defaults(connection); // Get the job defaults.
									break;
								case 9: 
									if (Text1[9].Text != "")
									{
										if (Text1[9].Text != mEntDtaOrder)
										{
											mEntDtaOrder = Text1[9].Text;
											// If Imp_Pch returns false for a new PO number, the PO
											// is cleared and refocused and the related field
											// colors are restored, as in the subcontract case.
											if (!Imp_Pch())
											{
												Text1[9].Text = "";
												FormManager.Frm_Set_Fcs(Text1[9]);
												Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
												return;
											}
										}
									}
									else
									{
										// A blank PO always disables RefreshGridFromPO and zeroes
										// TaxDist; the colors are restored only when the PO field
										// is Window-colored.
										RefreshGridFromPO.Enabled = false;
										TaxDist = 0; // Clear the variable that holds the Tax Distribution between entries

										if (Text1[9].BackColor == System.Drawing.SystemColors.Window)
										{
											Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
											return;
										}
									}
									break;
								case 45:
									// The tax code on grid lines is updated from the code captured
									// on Enter to the new code, but only when the field is
									// editable-colored.
									if (Text1[45].BackColor == System.Drawing.SystemColors.Window)
									{
										UpdateGridTaxCodesOnChange(connection, defaultTaxCode, (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[45].Text));
									}
									break;
							}
							
						}
					}

				}
			}

		}

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Updates the Grids with the entered value.
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			//Maintains the Row Column Value between the Grid and the textbox.
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			short KeyCode = (short) eventArgs.KeyCode;
			// F8 opens the part pick list only when a single cell is selected; every other key
			// goes to the grid's key navigation.
			if (KeyCode == (int) System.Windows.Forms.Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pck_Lst(connection);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
			}
		}

		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
				// Grd_Prt may replace the character by reference; 0 suppresses it.
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = (char)KeyAscii;
			}

		}

		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The grid leave-cell handlers run only when this form is active, and the special
			// handler always runs before the standard one. The overlay is then released and hidden
			// in every case.
			if (System.Windows.Forms.Form.ActiveForm != null && this.Text == System.Windows.Forms.Form.ActiveForm.Text)
			{
				Grid1_LeaveCellSpecial(Grid1, eventArgs);
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons.Left is 0x100000, so this division maps Left, Right and Middle to 1, 2
			// and 4.
			short Button = (short)((int)eventArgs.Button / 1048576);
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		/// <summary>
		/// Available only in the QE edition. It fills the grid with one line whose net amount and
		/// GST, PST and HST are worked back out of the Optional Total Receipt in Text1[47], using
		/// the tax code in Text1[45].
		/// </summary>
		private void Calculate_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.QE)
				{

					if (Text1[45].Text == "")
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Sales Tax cannot be calculated because no Tax Code has been entered.", 64);
						FormManager.Frm_Set_Fcs(Text1[45]);
					}
					else
					{
						Decimal totalReceipt = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[47].Text);
						int NoLines = GridManager.Fnd_Lst(Grid1);

						// With existing rows and a receipt, the user must confirm before
						// continuing. With existing rows but no receipt, the user may reset the
						// header cell to "Row", and the handler returns either way.
						if (NoLines > 0)
						{
							if (totalReceipt != 0)
							{
								if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: Existing grid rows will be cleared when the sales taxes are calculated and the grid is populated from the Optional Total Receipt.\n\nDo you want to continue?", 36) == MBMessageBox.mbNo)
								{
									return;
								}
							}
							else
							{
								if (Grid1.get_TextMatrix(0, 0).ToUpper() != "ROW")
								{
									if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to allow normal receipt entry in the grid?", 36) == MBMessageBox.mbYes)
									{
										Grid1.set_TextMatrix(0, 0, "Row");
									}
									return;
								}
							}
						}

						
						if (totalReceipt != 0)
						{
							GridManager.GridColumnValues gridColumnValues = new GridManager.GridColumnValues();
							gridColumnValues.GridValues = new List<GridManager.GridColumnValues.GridValue>();

							// Back the taxes out of the total receipt
							ZalriRix.BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[45].Text), out gstRate, out pstRate, out hstRate, out ritcRate, out isPstCompounded);
							// Rates are percentages. With compounded PST, the GST-on-PST part is
							// added to the rate: GST 5 and PST 7 give 12 + 0.35 = 12.35.
							decimal totalRate = gstRate + hstRate + pstRate;
							if (isPstCompounded)
							{
								totalRate += System.Math.Round(gstRate * pstRate / 100M, 4, MidpointRounding.AwayFromZero);
							}
							// Net is the receipt divided by (1 + rate/100), rounded to 4 places.
							// Example: 112.35 / 1.1235 = 100.0000, giving GST 5.00 and PST on
							// 105.00 = 7.35.
							decimal netAmount = System.Math.Round(totalReceipt / (1M + totalRate / 100M), 4, MidpointRounding.AwayFromZero);
							decimal gstAmount = System.Math.Round(netAmount * gstRate / 100M, 2, MidpointRounding.AwayFromZero);
							decimal pstBase = netAmount;
							if (isPstCompounded)
							{
								pstBase += gstAmount;
							}
							decimal pstAmount = System.Math.Round(pstBase * pstRate / 100M, 2, MidpointRounding.AwayFromZero);
							decimal hstAmount = System.Math.Round(netAmount * hstRate / 100M, 2, MidpointRounding.AwayFromZero);

							// Put any rounding difference on the net amount
							decimal roundingDifference = netAmount + gstAmount + pstAmount + hstAmount - totalReceipt;
							if (roundingDifference != 0)
							{
								netAmount -= roundingDifference;
							}
							string netAmountText = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(netAmount);

							// Row 1 gets the description from Text1[7], quantity 1.0000 and the
							// net amount in columns 6 and 7, so column 5 × column 6 equals the net
							// amount when saved. Tax columns 11 to 13 are written only when their
							// amount is non-zero.
							GridManager.AddBlankRowToList(Grid1, 1, ref gridColumnValues.GridValues);
							GridManager.SetGridCellText(1, 2, Text1[7].Text, ref gridColumnValues.GridValues);
							GridManager.SetGridCellText(1, 5, "1.0000", ref gridColumnValues.GridValues);
							GridManager.SetGridCellText(1, 6, netAmountText, ref gridColumnValues.GridValues);
							GridManager.SetGridCellText(1, 7, netAmountText, ref gridColumnValues.GridValues);
							GridManager.SetGridCellText(1, 10, Text1[45].Text, ref gridColumnValues.GridValues);
							if (gstAmount != 0)
							{
								GridManager.SetGridCellText(1, 11, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(gstAmount), ref gridColumnValues.GridValues);
							}
							if (pstAmount != 0)
							{
								GridManager.SetGridCellText(1, 12, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(pstAmount), ref gridColumnValues.GridValues);
							}
							if (hstAmount != 0)
							{
								GridManager.SetGridCellText(1, 13, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(hstAmount), ref gridColumnValues.GridValues);
							}

							GridManager.Grd_Put(Grid1, 1, gridColumnValues, true);

							// Recalc totals.
							Ttl_Clc(new List<int> { });

							//Give the user an opportunity to enter detail
							GridManager.Grd_Set_Edt(Grid1, "apivln.actnum,apivln.subact,apivln.usrdf1");
						}
						else
						{
							ZalriRix.Messaging.MBMessageBox.mbMsgBox("Sales Tax cannot be calculated because Optional Total Receipt has not been entered.", 64);
							FormManager.Frm_Set_Fcs(Text1[47]);
						}

					}
				}
			}
		}

		/// <summary>
		/// Runs only when the grid is in pick list mode. It opens the part lookup on tkfprt as a
		/// modal dialog, then hands the chosen text in GlobalConstants.DlgTxt to Pck_Prt. Fldlst
		/// pairs grid columns with part fields: 2 for prtnme, 3 for alpnum and 4 for prtunt.
		/// </summary>
		private void Pck_Lst(NorveTor.SQL.Connection connection)
		{
			decimal Maxchr = 0;
			int Drvfld = 0;
			int Actqty = 0;
			int Actcol = 0;
			string POHdest = String.Empty;
			int DesCol = 0;
			int HdeCol = 0;
			string Fldlst = String.Empty;
			int GriExc = 0;
			int DftLst = 0;
			if (Grid1.Picklist)
			{
				GlobalConstants.WndSql = "";
				GlobalConstants.WndTbl = "tkfprt";
				GlobalConstants.PckLst = -1;
				using (ZalriRix.MasterBuilder.Forms.Common.Lookup _Lookup_Frm = new ZalriRix.MasterBuilder.Forms.Common.Lookup())
				{
					_Lookup_Frm.ShowDialog(this);
				}

				DftLst = 1;
				Fldlst = "2,prtnme,3,alpnum,4,prtunt";
				GriExc = mIncludeManufacturerDetails;

				ZalriRix.MasterBuilder.UIManagement.GridManager.Pck_Prt(connection, GlobalConstants.DlgTxt, Grid1, Fldlst, DesCol, DftAcct, DftAcct, DftSubAcct, DftSubAcct, POHdest, HdeCol, Drvfld, Actcol, DftLst, Actqty, Maxchr, GriExc, ref Changes);
				// The overlay editor is moved back over the current grid cell after the pick list
				// fills the row.
				ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			}
		}

		private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			// While the pointer is over a command button, the next Text1 Leave skips validation,
			// so clicking a button does not trigger field checks first.
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void Frm4_7_3_DragEnter(Object sender, DragEventArgs e)
		{
			// Both drop managers are asked to set the effect, and the GL manager's call comes
			// second.
			_dropManAP.SetEffect(ref e);
			_dropManGL.SetEffect(ref e);
		}

		private void Frm4_7_3_DragDrop(Object sender, DragEventArgs e)
		{
			// A positive vendor number sends the dropped files to the AP manager, otherwise to the
			// GL manager. A successful store shows the attachment button and marks the form as
			// changed with -1; a failure only shows a message when overMax is set.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text) > 0)
			{
				bool overMax;
				if (!_dropManAP.StoreFiles(e, false, out overMax))
				{
					if (overMax)
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: File attachments are not allowed for this window if there is an entry in the Vendor box.");
					}
				}
				else
				{
					FormManager.Frm_Load_Attachment_Button(true, this);
					Changes = -1;
				}
			}
			else
			{
				bool overMax;
				if (!_dropManGL.StoreFiles(e, false, out overMax))
				{
					if (overMax)
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: File attachments are not allowed for this window if the Vendor box is blank.");
					}
				}
				else
				{
					FormManager.Frm_Load_Attachment_Button(true, this);
					Changes = -1;
				}
			}
		}
	}
}
