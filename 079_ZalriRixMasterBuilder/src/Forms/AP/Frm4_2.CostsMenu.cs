/*
 * Handles the menu commands of the payable invoice form: equipment and job cost entry, save,
 * print, find, recall, paste, notes, posting period, new and exit. The two cost handlers branch on
 * the record number in Text1[0]. For an unsaved invoice they validate the form, build the grid
 * through LedgerProcessor.Lgr_Mak_Grd and show the shared PayEqp or PayCst form. For a saved one
 * they open a new ledger form on the record key in Text1[31]. Exit, print and recall first ask
 * about unsaved changes through Frm_Ext_Msg and may call Mnu_Save_Click, which runs a chain of
 * checks and prompts before Save4_2. State is shared through GlobalConstants fields and through
 * form fields such as Changes, _payableInvoiceToVoid and the Text1 control array.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.NumberUtilities;
using ZalriRix.Messaging;
using ZalriRix.SMBCommon;
using ZalriRix.SMBCommon.Resources;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GateKeeper = ZalriRix.MasterBuilder.AppInit.GateKeeper;
using LedgerProcessor = ZalriRix.MasterBuilder.Posting.LedgerProcessor;
using Messagecmd = ZalriRix.MasterBuilder.UIManagement.Messagecmd;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_2
		: VbxForm
	{
		/// <summary>
		/// Opens equipment cost entry for the invoice. One database connection is held for the
		/// whole handler, and the using block releases it on every return path.
		/// </summary>
		public void Mnu_Equipment_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// Clears the shared WndSql before any cost form is shown, so query text left from an
			// earlier window is not reused.
			GlobalConstants.WndSql = "";
			NorveTor.SQL.Connection globalDB = null;

			using (globalDB = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    int avcPostingPeriod = 0;
                    string avchInvTotal = string.Empty;
                    string avchAcceptedAmount = string.Empty;
                    decimal avnHoldRat = default(decimal);
                    decimal avnDiscAmt = default(decimal);
                    decimal avnLineItemTotal = default(decimal);
                    decimal avnBalanceAmt = default(decimal);
                    decimal avnTotalAmtDue = default(decimal);
                    decimal avnNewInvSub = default(decimal);
                    // Ten-slot ledger buffer that Lgr_Mak_Grd receives by ref.
                    decimal[] varLedger = new decimal[10];

                    // Publishes this form's save setting in GlobalConstants.PmSave, where the cost
                    // form can read it.
                    GlobalConstants.PmSave = FrmSave;
                    ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts frmLedger = null;
                    // A record number of zero in Text1[0] marks an invoice that has not been saved
                    // yet.
                    if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0)
                        {
                            //New invoice - using data input forms
                            avnNewInvSub = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);
                            // Stops before the grid is built when Frm_Vfy_Txt returns 0. The value
                            // read from Text1[5] is passed in for the check.
                            if (FormManager.Frm_Vfy_Txt(this, 0, avnNewInvSub) == 0)
                            {
                                return;
                            }
                            decimal taxIsSalesGross = 0;
                            decimal taxIsSalesTax = 0;
                            decimal taxIsUseTax = 0;
                            decimal taxIsVatTax = 0;
                            decimal taxIsWhTax = 0;
                            // Stays empty unless the invoice is a holdback bill. Lgr_Mak_Grd
                            // receives the list either way.
                            List<string> bufferedInvLines = new List<string>();

                            //If this is a holdback, we must have metadata loaded for our PST, which we'll need to handle multi-line posting
                            if (IsRecordHoldbackBill)
                            {
                                bool loadPSTFailure = false;
                                // When loadPSTFailure comes back true, the handler ends without
                                // opening the cost form.
                                bufferedInvLines = GetHoldbackBillPSTPostingLines(globalDB, out loadPSTFailure);
                                if (loadPSTFailure)
                                {
                                    return;
                                }
                            }
                            // Lgr_Mak_Grd needs an invoice object, so a blank PayableInvoice is
                            // created when none is held. It then stays set, so the
                            // existing-invoice branch will later activate PayEqp.
                            if (_payableInvoiceToVoid == null)
                            {
                                _payableInvoiceToVoid = new PayableInvoice();
                            }
                            if (~LedgerProcessor.Lgr_Mak_Grd(0, 11, 0, ref avnBalanceAmt, ref avnTotalAmtDue, ref avnLineItemTotal, ref avnDiscAmt, ref avnHoldRat, ref avchAcceptedAmount, Grid1, ref avchInvTotal, avcPostingPeriod, ref taxIsSalesGross, ref taxIsSalesTax, ref taxIsUseTax, ref taxIsVatTax, ref taxIsWhTax, 0, 0, 0, 0, false, 0, 0, _payableInvoiceToVoid, bufferedInvLines, ref varLedger) != 0)
                            {
                                // Tag packs Text1[7], the vendor code default and the vendor type
                                // default, separated by tabs. The equipment form reads them by
                                // position.
                                PayEqp.Tag = Text1[7].Text + "\t" + VndCdeDft + "\t" + VndTypDft;
                                // A total with an absolute value of 0.004 or less leaves the label
                                // unchanged. A total of 1234.5 would show as "1,234.50".
                                if (Math.Abs(avnTotalAmtDue) > (decimal).004)
                                    PayEqp.lbl_LgrTotal.Text = avnTotalAmtDue.ToString("###,###,##0.00");
                                // Resets the flag so the posting date warning in Mnu_Save_Click
                                // can appear again for this entry.
                                this.modblnPostingDateWarningDisplayed = false;
                                // Shows the shared PayEqp with mode 0, then the handler returns at
                                // once.
                                FormManager.Frm_Shw_Frm(PayEqp, 0);

                                return;
                            }
                    }
                    else
                    {
                        //Existing invoice - using update forms
                        GlobalConstants.Glb_LgrRec = Text1[31].Text;
                        if (GlobalConstants.Glb_LgrRec == "")
                        {
                            int avw = 0;
                            // Standard message 30 is shown when no ledger record key is present.
                            // The reply in avw is not used.
                            MessageStrings.Std_Msg(30, ref avw, "");
                            return;
                        }
                        else
                        {
                            // Each call builds a new EquipmentCosts form instead of reusing
                            // PayEqp.
                            frmLedger = new Forms.Common.EquipmentCosts();
                        }
                        frmLedger.lbl_LgrTotal.Visible = false;
                        frmLedger.Label1[13].Visible = false;
                        // Edits in the ledger form follow the user's right to edit posted records.
                        frmLedger._isEditableRecord = _userCanEditPostedRecord;

                        // The parent handle and name let the child form refer back to this form.
                        frmLedger.mlngParentHandle = this.Handle.ToInt32();
                        frmLedger.mstrParentName = this.Name;

                        // Shown with mode 1. The form is closed and dropped once Frm_Shw_Frm
                        // returns.
                        FormManager.Frm_Shw_Frm(frmLedger, 1);
                        frmLedger.Close();
                        frmLedger = null;
                        // If a void invoice object is held, the shared PayEqp is brought to the
                        // front again.
                        if (_payableInvoiceToVoid != null)
                        {
                            PayEqp.Activate();
                        }
                    }
                }
		}

		/// <summary>
		/// Closes the form after asking about unsaved changes. Any reply other than 2 or 6 closes
		/// without saving.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, EventArgs eventArgs)
		{
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2 :  //Cancel 
					return;
				case 6 :  //Save 
					Mnu_Save_Click(Mnu_Save, eventArgs);
					// If changes are still pending after the save, because a check stopped it, the
					// form stays open.
					if (IsRecordChanged() != 0)
						return;
					break;
			}
			Close();
		}

		/// <summary>
		/// Opens the Queries form to find a record of this form's table, with grid drill-down
		/// turned on.
		/// </summary>
		public void Mnu_Find_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// FndQry is -1 only while the Queries form is shown and is reset to 0 after
			// Frm_Shw_Frm returns. DlgTxt carries ThsFle to that form.
			GlobalConstants.FndQry = - 1;
			GlobalConstants.DlgTxt = ThsFle ;
			GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Forms.Common.Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}

		/// <summary>
		/// Follows the same flow as Mnu_Equipment_Click for job costs. It also passes purchase
		/// order or subcontract details to PayCst.
		/// </summary>
		public void Mnu_JobCost_Click(System.Object eventSender, EventArgs eventArgs)
		{
            GlobalConstants.WndSql = string.Empty;
            NorveTor.SQL.Connection globalDB = null;

            using (globalDB = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int avcPostingPeriod = 0;
                string avchInvTotal = string.Empty;
                string avchAcceptedAmount = string.Empty;
                decimal avnHoldRat = default(decimal);
                decimal avnDiscAmt = default(decimal);
                decimal avnLineItemTotal = default(decimal);
                decimal avnBalanceAmt = default(decimal);
                decimal avnTotalAmtDue = default(decimal);

                // PO searching variables
                string avchNumber = string.Empty;
                string avchSourceKey = string.Empty;
                int avcPOCSOrderNumber = 0;
                string avcPOCSOrderCategory = string.Empty;
                string avchSearchKeys = string.Empty;

                decimal avnNewInvSub = default(decimal);

                decimal[] varLedger = new decimal[10];

                GlobalConstants.PmSave = FrmSave;
                ZalriRix.MasterBuilder.Forms.Common.JobCosts frmJobCost = null;

                if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0)
                {
                    //New invoice - using data input forms

                    avnNewInvSub = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text);
                    // The job value from Text1[6] is published in GlobalConstants.JobAct as a
                    // trimmed number string before validation runs.
                    GlobalConstants.JobAct = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text).ToString().Trim();
                    if (FormManager.Frm_Vfy_Txt(this, 0, avnNewInvSub) == 0)
                    {
                        return;
                    }

                    decimal taxIsSalesGross = 0;
                    decimal taxIsSalesTax = 0;
                    decimal taxIsUseTax = 0;
                    decimal taxIsVatTax = 0;
                    decimal taxIsWhTax = 0;

                    List<string> bufferedInvLines = new List<string>();

                    //If this is a holdback, we must have metadata loaded for our PST, which we'll need to handle multi-line posting
                    if (IsRecordHoldbackBill)
                    {
                        bool loadPSTFailure = false;
                        bufferedInvLines = GetHoldbackBillPSTPostingLines(globalDB, out loadPSTFailure);
                        if (loadPSTFailure)
                        {
                            return;
                        }
                    }

                    if (_payableInvoiceToVoid == null)
                    {
                        _payableInvoiceToVoid = new PayableInvoice();
                    }

                    // A return of 0 opens PayCst. Any other return ends the handler without
                    // showing it.
                    if (LedgerProcessor.Lgr_Mak_Grd(0, 11, 0, ref avnTotalAmtDue, ref avnBalanceAmt, ref avnLineItemTotal, ref avnDiscAmt, ref avnHoldRat, ref avchAcceptedAmount, Grid1, ref avchInvTotal, avcPostingPeriod, ref taxIsSalesGross, ref taxIsSalesTax, ref taxIsUseTax, ref taxIsVatTax, ref taxIsWhTax, 0, 0, 0, 0, false, 0, 0, _payableInvoiceToVoid, bufferedInvLines, ref varLedger) == 0)
                    {
                        if (Text1[3].Text != "")
                        {
                            // Text1[3] is padded to 20 characters as the docsrc,docnum key for
                            // pchord. The ordnum field read back holds tab-separated parts.
                            avchSearchKeys = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(Text1[3].Text, 20, false);
                            avcPOCSOrderCategory = MiddleMan.GetField(globalDB, "pchord", "docsrc,docnum", avchSearchKeys, "ordnum");
                            // Str_Nxt_Str is called twice on the same string by ref. The first
                            // value is read as a number, the second as the source key.
                            avcPOCSOrderNumber = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref avcPOCSOrderCategory, "\t"));
                            avchSourceKey = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref avcPOCSOrderCategory, "\t");
                            // The source key is passed on as avchNumber only when that number
                            // equals 4. Otherwise avchNumber stays empty.
                            if (avcPOCSOrderNumber == 4)
                            {
                                avchNumber = avchSourceKey;
                            }
                            PayCst.PODefaultGridString = GetPODefaultGridString(globalDB);
                            PayCst.PurchaseOrderNumber = Text1[3].Text;
                        }
                        else
                        {
                            // Without a PO number, the subcontract in Text1[4] is passed instead
                            // and the tag ends with an empty number.
                            avchNumber = "";
                            PayCst.SubcontractNumber = Text1[4].Text;
                        }
                        // True when either the PO field or the subcontract field has text.
                        PayCst._parentHasPOSubcontract = Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0;
                        // Tag fields in order are Text1[7], Text1[6], Text1[8], the vendor code
                        // default, the vendor type default and avchNumber, all separated by tabs.
                        PayCst.Tag = Text1[7].Text + "\t" + Text1[6].Text + "\t" + Text1[8].Text + "\t" + VndCdeDft + "\t" + VndTypDft + "\t" + avchNumber;
                        if (Math.Abs(avnTotalAmtDue) > (decimal).004)
                            PayCst.lbl_LgrTotal.Text = avnTotalAmtDue.ToString("###,###,##0.00");
                        this.modblnPostingDateWarningDisplayed = false;
                        FormManager.Frm_Shw_Frm(PayCst, 0);
                        return;
                    }
                }
                else
                {
                    //Existing invoice - using update forms
                    GlobalConstants.Glb_LgrRec = Text1[31].Text;
                    if (GlobalConstants.Glb_LgrRec == "")
                    {
                        int avw = 0;
                        MessageStrings.Std_Msg(30, ref avw, "");
                        return;
                    }
                    else
                    {
                        frmJobCost = new Forms.Common.JobCosts();
                        // Unlike the equipment branch, the editable flag is set right after the
                        // form is built.
                        frmJobCost._isEditableRecord = _userCanEditPostedRecord;
                    }

                    frmJobCost.mlngParentHandle = this.Handle.ToInt32();
                    frmJobCost.mstrParentName = this.Name;

                    frmJobCost.lbl_LgrTotal.Visible = false;
                    frmJobCost.Label1[13].Visible = false;

                    // Shown with mode 1. It is closed and released once Frm_Shw_Frm returns, and
                    // PayCst is reactivated if a void invoice object exists.
                    FormManager.Frm_Shw_Frm(frmJobCost, 1);

                    frmJobCost.Close();
                    frmJobCost = null;
                    if (_payableInvoiceToVoid != null)
                    {
                        PayCst.Activate();
                    }
                }

            }
		}

		/// <summary>
		/// Routes the New menu item to the btnNew toolbar handler, after moving focus to that
		/// button.
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, EventArgs eventArgs)
		{
            FormManager.Frm_Set_Fcs((ToolStripButton)this.mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}

		public void Mnu_Notes_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// Keeps the note text from before editing, because DisplayImportantNote is given that
			// earlier text.
			string originalNoteText = Text1[33].Text;

			// Edits the note in Text1[33]. Changes is passed by ref so the editor can update it.
			FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

			//Refresh the important note unless the pop-up is hidden on save.
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(originalNoteText);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}

		/// <summary>
		/// Pastes copied invoice data into the form. It then blanks fields that must not carry over
		/// and reloads vendor defaults, PO balance, totals, custom fields and period from the
		/// pasted values.
		/// </summary>
		public void Mnu_Paste_Click(System.Object eventSender, EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection Id1 = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Stays true from the paste until after Dsp_Ttl and
                    // CheckForExpiredVendorCertificates have run, then is cleared.
                    skipTaxCodePopulate = true;
                    FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt, ref EntDta);

                    //Reset to default color, this part is no longer blank; no longer mandatory
                    Text1[24].BackColor = (Text1[24].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                    Text1[24].Text = "";

                    Text1[26].BackColor = (Text1[26].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                    Text1[26].Text = "";

                    Text1[49].BackColor = (Text1[49].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                    Text1[49].Text = "";

                    Text1[50].BackColor = (Text1[50].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                    Text1[50].Text = "";

                    // More fields are emptied so the copy does not keep values tied to the source
                    // invoice. PayInvCmb[1] is reset to the default "1".
                    Text1[43].Text = String.Empty;

                    Text1[21].Text = "";
                    Text1[22].Text = "";
                    Text1[23].Text = "";
                    Text1[13].Text = "";
                    Text1[31].Text = "";
                    Text1[34].Text = "";
                    ListBoxManager.Lst_Dft_Cmb(1, PayInvCmb[1], "1");


                    //fetch invoice tax percent of the new vendor and make vendor default tax as that new tax

                    GetVndDft(Id1);

                    // Fnd_Ord with 4 yields a PO record number. Only a positive one loads that
                    // order's pchbal into POBal.
                    PORec = Fnd_Ord(Id1, 4);
                    if (PORec > 0)
                    {
                        POBal = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(Id1, "pchord", "pchbal", PORec.ToString(), "recnum"));
                    }

                    //Copying A/P invoices does not allow editing of the PO/SC details
                    if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
                        DisplayGridCellOverride(false);

                    Dsp_Ttl(Id1);
                    CheckForExpiredVendorCertificates(Id1);
                    skipTaxCodePopulate = false;

                    // Update information in Dropdown box when paste occur
                    _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

                    // Update the UDF records with the ones that got copied when the record got copied.
                    foreach (UDFObject udfColumn in _copyUDMan.UDFData)
                    {
                        // Copied custom field values are matched to this form's fields by
                        // TableDotField. A copied field with no match is skipped.
                        UDFObject udfField = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                        if (udfField != null)
                        {
                            udfField.Value = udfColumn.Value;
                        }
                    }
                    // Custom field records are linked to the record number now in Text1[0].
                    _udfMan.UpdateParentRecord(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
                    // The custom fields screen opens only on a bolted entry screen with at least
                    // one field.
                    if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                    {
                        ShowCustomFieldsScreen(true, false);
                    }

                    // Set the posting period based on the invoice date.
                    SetPeriodFromDate(Id1);
                }
		}

		/// <summary>
		/// Lets the user pick the posting period. When editing of posted transactions is enabled, a
		/// saved invoice with no void invoice record must be unlocked for editing first.
		/// </summary>
		public void Mnu_Period_Click(System.Object eventSender, EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection Id1 = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (GlobalConstants.EditingPostedTransactionsEnabled 
                    && (_payableInvoiceToVoid == null || _payableInvoiceToVoid.RecordNumber == 0) 
                    && Text1[0].Text.Length > 0)
                {
                    // Stops if the user may not edit posted records or if
                    // MessagedAndUnlockedForEdit returns false.
                    if (!_userCanEditPostedRecord || !MessagedAndUnlockedForEdit(Id1))
                    {
                        return;
                    }
                    // Marks the record as changed once it is unlocked.
                    Changes = -1;
                    // A user who is not a supervisor goes on only when FrmPrd is nonzero.
                    if (!Security.IsCurrentUserSupervisor && FrmPrd == 0)
                    {
                        return;
                    }
                }

                // Publishes FrmPrd in PmPrd before the period chooser runs.
                GlobalConstants.PmPrd = FrmPrd;
                FormManager.Frm_Act_Prd(this);

                // If they voided a check, then make sure they don't select a period after the paid period, vouchering #6766
                if ((_payableInvoiceToVoid != null) && (_payableInvoiceToVoid.RecordNumber > 0))
                {
                    // With last possible year 3 and period 5, a choice of year 3 period 6 or any
                    // period of year 4 is rejected. Year 3 period 5 and all of year 2 pass.
                    int selectedPeriod;
                    int selectedYear;
                    mbToolBar1.GetPeriodAndYearFromButton(out selectedPeriod, out selectedYear);

                    if (
                        (lastPossibleYearDueToPayments > 0 && selectedYear > lastPossibleYearDueToPayments)
                        || (selectedYear == lastPossibleYearDueToPayments && selectedPeriod > lastPossiblePeriodDueToPayments)
                    )
                    {
                        MBMessageBox.mbMsgBox("The posting period is not valid for this invoice. The period cannot be later than " + PeriodHelper.GetCalendarMonthAndYearForPeriod(Id1, lastPossibleYearDueToPayments, lastPossiblePeriodDueToPayments, false) + ".");
                        // Puts the toolbar back to the last period and year that were set.
                        mbToolBar1.SetPostingPeriodOnButton(_lastPeriodSet, _lastPostingYearSet);
                    }
                }
                // Refreshes the period fields Text1[29], Text1[37] and Text1[35] on every path
                // that gets here, including after a rejected choice.
                FormManager.UpdatePeriodInfoFields(Id1, mbToolBar1, Text1[29], Text1[37], Text1[35]);

            }
		}

		/// <summary>
		/// Prints the invoice after the unsaved-changes prompt. Report menu globals 4, 2 and 0 are
		/// set before ReportPrinting is shown.
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, EventArgs eventArgs)
		{
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2 :  //Cancel
					return;
				case 6 :  //Save
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
						return;
					break;
			}
			// Passes the record as "acpinv.recnum," plus the number, for example
			// "acpinv.recnum,152".
			GlobalConstants.PrtRecNum = "acpinv.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 4;
			GlobalConstants.RptMn2 = 2;
			GlobalConstants.RptMn3 = 0;
			// Modal is converted to an int and used as the show mode.
			FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
		}

		public void Mnu_Recall_Click(System.Object eventSender, EventArgs eventArgs)
		{
			// Frm_Lst_Rcd returns a record number. Only a positive number leads to the save
			// prompt, the load and the move to the next tab.
			decimal a = FormManager.Frm_Lst_Rcd(ref LstRcd, this);
			if (a > (decimal).0)
			{
				int avSav = FormManager.Frm_Ext_Msg(IsRecordChanged());
				switch(avSav)
				{
					case 2 :  //Cancel 
						return;
					case 6 :  //Save 
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (IsRecordChanged() != 0)
							return;
						break;
				}
                using (NorveTor.SQL.Connection Id1 = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // This connection is opened only for Dsp_Rcd and is released before
                    // Frm_Nxt_Tab runs.
                    Dsp_Rcd(Id1, a);
                }
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Runs the checks in a fixed order: security, paid status, expired vendor certificates,
		/// posting date, zero line totals, discount, use tax, then Save4_2. The first check that
		/// fails or is declined ends the save.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, EventArgs eventArgs)
		{
			decimal av_Grd;
			av_Grd = 0;
			//Prove whether you can save this record
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                return;
			//New invoice and set to pay = Yes Validation
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0 && ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) == 4 && !ConfirmSavingNewRecordWithPaidStatus()) //4 - Yes
			{
				return;
			}

			bool isNew = false;

			// The certificate and posting date checks run only when Text1[21] or Text1[48] has
			// text.
			if (Text1[21].Text.Length > 0 || Text1[48].Text.Length > 0)
			{
				using (NorveTor.SQL.Connection Id1 = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (Text1[0].Text.Length == 0)
                        {
                            isNew = true;
                        }
                        else
                        {
                            // A saved invoice counts as new here when its stored setpay value
                            // reads zero.
                            isNew = ZalriRix.StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(Id1, "acpinv", "setpay", Text1[0].Text, "recnum")) == 0;
                        }

                        if (isNew)
                        {
                            // A non-empty message means some vendor certificate has expired. The
                            // message is shown, the save stops and focus moves to the field used
                            // by the current edition.
                            string expiredVendorCertificates = VendorCertificates.GetMessageForExpiredVendorCertificates(Id1, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[5].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[6].Text), false, false, true, GlobalConstants.FormFont);
                            if (expiredVendorCertificates.Length > 0)
                            {
                                MBMessageBox.mbMsgBox(String.Concat("Unable to save with Set to Pay amount.\r\n\r\n", expiredVendorCertificates));
                                if (GateKeeper.GetProductEdition() == ProductEdition.Website)
                                {
                                    FormManager.Frm_Set_Fcs(this.Text1[21]);
                                }
                                else
                                {
                                    FormManager.Frm_Set_Fcs(this.Text1[48]);
                                }
                                return;
                            }
                        }
                    }

				//Notificaiton of the posting date
				if (Text1[0].Text == "") //No posting date warning if updating an existing invoice.
				{
					// The flag is set before Pst_Msg is called. A return of -1 cancels the save.
					this.modblnPostingDateWarningDisplayed = true;
					Control avTrue = Text1[2];
					if (MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref avTrue) == - 1)
                        return;
				}
			}

			//Total $ missing warning...
			if (Text1[3].Text == "" && Text1[4].Text == "" && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) == 0)
			{
				// Checks only lines of invoices with no PO or subcontract that have not been saved
				// yet, from row 1 to the last row found by Fnd_Lst.
				for (int avRw = 1; avRw <= GridManager.Fnd_Lst(Grid1); avRw++)
				{
					// The line total is column 5 times column 6. For example, 3 × 0.001 gives
					// 0.003, which is under 0.004 and triggers the prompt, while 1 × 0.01 does
					// not. Answering No stops the save.
					av_Grd = MBNumber.Rnd_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(avRw, 5)) * ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(avRw, 6)), 2);
					if (Math.Abs(av_Grd) < (decimal)0.004 && MBMessageBox.mbMsgBox("Warning: There is no Total amount on line " + avRw + ". Do you want to save anyway?", Messagecmd.MsgYesNo + Messagecmd.MsgQuestion) == MBMessageBox.mbNo)
                        return;
				}
            }

			//Warming on discount rate 
			if (DscRte > 0 && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[19].Text) == 0)
			{
				// Any reply but Yes moves focus to the discount field for the Website or None
				// edition. DoEvents then processes pending window messages before the save stops.
				if (MBMessageBox.mbMsgBox("Reminder: The vendor has a discount rate but no discount amount was entered on this invoice. Do you want to save this record anyway?" + "\n\n" + "Click 'Yes' to save the record without a discount." + "\n\n" + "Click 'No' to stop and add a discount before saving.", Messagecmd.MsgYesNo + Messagecmd.MsgQuestion, "") != MBMessageBox.mbYes)
				{
					if (GateKeeper.GetProductEdition() == ProductEdition.Website)
					{
						FormManager.Frm_Set_Fcs(Text1[19]);
					}
					else if (GateKeeper.GetProductEdition() == ProductEdition.None)
					{
						FormManager.Frm_Set_Fcs(Text1[52]);
					}
					Application.DoEvents();
					return;
				}
			}

			// The save stops when FixMissingUseTaxAmount returns true.
			if (FixMissingUseTaxAmount())
				return;


			// Fix for Bolt edition for save with payment. The button color is changed to show 
			// that the record has been changed (but not saved). Since it is being saved, use the original
			// button color in memory to represent the record has been saved. 
			if (Text1[16].BackColor.Equals(Text1[16].FindForm().BackColor))
				BtcNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[16].Text);

			// Reached only after every check above has passed or been accepted.
			Save4_2();
		}
	}
}
