/*
 * Menu and combo-box handlers for the payable invoice entry form (a partial of Frm4_2). Set to Pay
 * runs a chain of guards that can each stop without saving, then rebuilds the SecPay rows and
 * calls Save4_2. The grid popup, template, copy and secondary payee handlers work on the shared
 * Text1 controls, Grid1, the Changes flag, SecPay and CpyTxt. They pass data to and from dialogs
 * through GlobalConstants fields such as DlgRtn, DlgTxt, TmpltFrm and SavGrdStr. Delete voids the
 * loaded invoice: it checks each blocking condition first, then does every database change inside
 * one transaction, and resets the form only after a successful commit.
 */
using NorveTor.Database;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using SMBc = NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.UserMessages;
using System;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class Frm4_2 : CodePort.Controls.VbxForm
    {
        #region Constants

        /// <summary>
        /// Compared with the value Lst_Cmb_Val returns for the status combo PayInvCmb[1]; a new
        /// record with this value is sent to the confirmation path in Mnu_Pay_Click instead of the
        /// Set to Pay save.
        /// </summary>
        private const int SELECTED_INDEX_PAID_STATUS = 4;

        #endregion

        #region Menu Events

        /// <summary>
        /// Runs its checks in a fixed order, and any of them can return before Save4_2 is reached.
        /// The connection opened here stays open for the whole handler and is used by the vendor
        /// certificate lookup.
        /// </summary>
        public void Mnu_Pay_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
			using (SMBc.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Amt holds each grid line's rounded quantity-times-price total. The string locals
				// are scratch fields for splitting and rebuilding each SecPay row further down.
				decimal Amt = 0;
				string Chk = string.Empty;
				string ThsRow = string.Empty;
				string ValLst = string.Empty;
				string ThsVal = string.Empty;
				string PchStr = string.Empty;
				string PchQryWhr = string.Empty;

				// A true result from Sec_Msg ends the handler before any other check runs, so
				// nothing on the form or in SecPay is altered.
				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{//Check user access for this form.
					return;
				}

                // A zero record number in Text1[0] marks a new record. A new record with this
                // status never reaches the Set to Pay logic: the user confirms, and then the
                // ordinary Mnu_Save_Click path saves it, or the handler simply stops.
                if ((MBString.Str_Num_Val(Text1[0].Text) == Decimal.Zero) && (ListBoxManager.Lst_Cmb_Val(PayInvCmb[1]) == SELECTED_INDEX_PAID_STATUS))
                {
                    // GLO 3484 - Stop user from clicking the save button, and rise the message to be generated during the save click handle.

                    if (ConfirmSavingNewRecordWithPaidStatus())
                        Mnu_Save_Click(eventSender, eventArgs);

                    return;
                }

                // The numeric values of Text1[5] and Text1[6] are passed with three flags. Any
                // non-empty message blocks the save, and the message is shown after the fixed
                // reason text.
                string expiredCertificatesMessage = VendorCertificates.GetMessageForExpiredVendorCertificates(connection, MBString.Str_Num_Val(Text1[5].Text), MBString.Str_Num_Val(Text1[6].Text), false, false, true, GlobalConstants.FormFont);
                if (expiredCertificatesMessage.Length > 0)
                {
                    // For GLO-3664
                    MBMessageBox.mbMsgBox("Unable to save with Set to Pay amount.\r\n\r\n" + expiredCertificatesMessage);
                    return;
                }

                // This tests for empty text, not a zero value. Pst_Msg gets the toolbar period and
                // year and Text1[2] by ref as the control to focus, and a -1 result stops the
                // save.
                if ((Text1[0].Text) == "")
                {
                    System.Windows.Forms.Control sPstFcs = Text1[2];

                    if (MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref sPstFcs) == -1)
                    {
                        return;
                    }
                }

                if ((Text1[3].Text) == "" && (MBString.Str_Num_Val(Text1[0].Text) == Decimal.Zero))
                {      //If location is empty and is a new record.

                    // Runs from row 1 up to and including the row number Fnd_Lst returns, and only
                    // for new records with an empty Text1[3].
                    for (int Row = 1; Row <= (ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1)); Row++)
                    {
                        // A line with zero in column 5 but text in column 6 gets 1.0000 written
                        // into column 5, so its total equals column 6. For example, column 5 empty
                        // and column 6 "250" becomes 1.0000 × 250 = 250.00.
                        if ((MBString.Str_Num_Val(Grid1.get_TextMatrix(Row, 5))) == (Decimal.Zero) && (Grid1.get_TextMatrix(Row, 6) != ""))
                        {
                            Grid1.set_TextMatrix(Row, 5, "1.0000");
                            Changes = -1;
                        }

                        // The line total is column 5 times column 6, rounded to 2 places by
                        // Rnd_Num. For example, 2.5 × 4 gives 10.00.
                        Amt = MBNumber.Rnd_Num((MBString.Str_Num_Val(Grid1.get_TextMatrix(Row, 5)) * (MBString.Str_Num_Val(Grid1.get_TextMatrix(Row, 6)))), 2);

                        // A magnitude under 0.004 counts as no total. Answering No stops the whole
                        // save, while Yes moves on to the next row, so each empty line asks its
                        // own question.
                        if ((System.Math.Abs(Amt) < (0.004M)) && (MBMessageBox.mbMsgBox("Warning: There is no Total amount on line " + Row + ".\n\nDo you want to save anyway?", 32) == MBMessageBox.mbNo))
                        {
                            return;
                        }
                    }
                }

                //For new vouchers check if the Discount Amount is zero.
                if (DscRte > Decimal.Zero && MBString.Str_Num_Val(Text1[19].Text) == Decimal.Zero)
                {
                    // Any answer other than Yes moves focus to the discount box Text1[19] and
                    // stops. DoEvents lets the focus change be processed before the handler
                    // returns.
                    if (MBMessageBox.mbMsgBox("Reminder: The vendor has a discount rate but no discount amount was entered on this invoice.\n\nDo you want to save this record anyway?\n\nClick 'Yes' to save the record without a discount.\n\nClick 'No' to stop and add a discount before saving.", 36) != MBMessageBox.mbYes)
                    {
                        FormManager.Frm_Set_Fcs(Text1[19]);//Set Focus to 'Dsc   '
                        System.Windows.Forms.Application.DoEvents();
                        return;
                    }
                }
                
                // GLO-3418
                if (FixMissingUseTaxAmount())
                    return;
                
                //Was Text1(16) Possibly Retainage? YES!
                if (Text1[16].BackColor.Equals(Text1[16].FindForm().BackColor))
                {
                    // BtcNum is updated only when the box's background matches its form's
                    // background; otherwise it keeps its earlier value.
                    BtcNum = MBString.Str_Num_Val(Text1[16].Text);
                }

                // Text1[21] becomes Text1[32] minus the discount in Text1[19], formatted as
                // currency. For example, 1000.00 − 20.00 gives 980.00.
                Text1[21].Text = MBString.Str_Fmt_Cur((MBString.Str_Num_Val(Text1[32].Text)) - (MBString.Str_Num_Val(Text1[19].Text)));

                // SecPay is copied and then emptied so the rebuilt rows can be appended to it one
                // at a time.
                string SecPayTemp = SecPay;

                SecPay = "";

                // Rows end with "\r" and fields are split on "\t". Str_Nxt_Str takes its string by
                // ref, and the loop relies on it shortening SecPayTemp on each pass. Only the
                // first four fields are kept, and a fifth is added as a copy of the amount, so
                // "1\t50\t7\t9\r" becomes "1\t50\t7\t9\t50\r".
                while (SecPayTemp.Length > 0)
                {
                    ThsRow = MBString.Str_Nxt_Str(1, ref SecPayTemp, "\r");
                    Chk = MBString.Str_Nxt_Str(1, ref ThsRow, "\t");
                    ValLst = MBString.Str_Nxt_Str(1, ref ThsRow, "\t");            //Amount
                    ThsVal = MBString.Str_Nxt_Str(1, ref ThsRow, "\t");            //Mast Payee
                    PchStr = MBString.Str_Nxt_Str(1, ref ThsRow, "\t"); //!sm Contract Number
                    PchQryWhr = ValLst;
                    ThsRow = Chk + "\t" + ValLst + "\t" + ThsVal + "\t" + PchStr + "\t" + PchQryWhr + "\r";
                    SecPay += ThsRow;
                }

                // Changes is set to -1, the value these handlers use to record an edit, right
                // before Save4_2 runs, even when no earlier step set it.
                Changes = -1;

                Save4_2();
            }
        } //Mnu_Pay_Click
		/// <summary>
		/// The position of the sender in the Mnu_Pop array picks the action. Whatever the action,
		/// totals are redisplayed through Dsp_Ttl with any recalculated rows, and focus is returned
		/// to the grid popup controls.
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (SMBc.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Grid1.Refresh();

                // Cleared on every call, so a filter from an earlier search never carries over.
                // Only a search in column 10 with a job cost item sets it again.
                GlobalConstants.WndSql = "";

                // IndexOf gives -1 when the sender is not in Mnu_Pop, and that value falls to the
                // default case.
                int Idx = System.Array.IndexOf(Mnu_Pop, eventSender);

                List<int> recalcRows = new List<int>();

                switch (Idx)
                {
                    case 0: // Search
                            //*!rm 08303 Filter Box
                        int Job_Cost_Item = 0;
                        // The job cost item is read from Text1[60], and prvabr is looked up in
                        // ca_tax by recnum. When a value is found, the search filter compares the
                        // uppercased column with the uppercased value.
                        if (Grid1.Col == 10)
                        {
                            Job_Cost_Item = (int)MBString.Str_Num_Val(Text1[60].Text);
                            if (Job_Cost_Item > 0)
                            {
                                string sJobCostFilter = MiddleMan.GetField(connection, "ca_tax", "prvabr", Job_Cost_Item.ToString(), "recnum");

                                if (sJobCostFilter.Length > 0)
                                { GlobalConstants.WndSql = "UPPER(prvabr) = '" + sJobCostFilter.ToUpper() + " '"; }
                            }
                        }
                        // Changes is passed by ref, so the search window can mark the form as
                        // edited.
                        GridManager.Grd_Wnd(Grid1, Text2, ref Changes);  //Grid windows search
                        break;
                    case 2: // Display Payables Link
                        // Case 2 goes to Pck_Lst, called with the handler's open connection.
                        Pck_Lst((connection));
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 10:
                        // Cases 4, 6, 9 and 10 share one Grd_Btn call. In the Developer edition
                        // they run a preparation step before it and a cleanup step after it.
                        if (GateKeeper.GetProductEdition() == ProductEdition.Developer)
                        {
                            // GLO-3220
                            if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
                            {
                                // This applies to existing records only, marked by text in
                                // Text1[3] or Text1[4], and only for popup item 4.
                                if (System.Array.IndexOf(Mnu_Pop, eventSender) == 4)
                                {
                                    SetOverriddenGridCells(true);
                                }
                            }

                            else if (Idx == 4 || Idx == 6) // If a new voucher
                            {
                                // Sales tax is recalculated only when the current grid column is
                                // 5, 6 or 8 and the record has no text in Text1[3] or Text1[4].
                                if (Grid1.Col == 5 || Grid1.Col == 6 || Grid1.Col == 8)
                                {
                                    recalcRows = RecalcSalesTaxOnRows();

                                    // The suppress flag is true only when at least one row was
                                    // recalculated, and it stays set only for the Grd_Btn call
                                    // below.
                                    supressRecalcTaxMessage = recalcRows.Count > 0;
                                }
                            }
                        }

                        // Grd_Btn performs the grid action for this index. EntDta then captures
                        // the grid's current cell text so later edits can be compared against it.
                        GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);


                        if (GateKeeper.GetProductEdition() == ProductEdition.Developer)
                        {
                            // Reset straight after Grd_Btn so the suppression does not reach any
                            // later recalculation.
                            supressRecalcTaxMessage = false;

                            ClearRelatedInvoiceRecordNumberInGrid();

                            // GLO-3220
                            if (Text1[3].Text.Length > 0 || Text1[4].Text.Length > 0)
                            {
                                if (System.Array.IndexOf(Mnu_Pop, eventSender) == 6)
                                {
                                    // Item 6 on an existing record hides the override display that
                                    // item 4 set up before the grid action.
                                    DisplayGridCellOverride(false);
                                }
                            }
                        }

                        EntDta = Grid1.CtlText;
                        break;

                    default:
                        GridManager.Grd_Btn(Grid1, System.Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]); //Grid Popup Subroutin
                        EntDta = Grid1.CtlText;
                        break;
                }

                // recalcRows is empty unless the sales tax recalculation ran above.
                Dsp_Ttl((connection), recalcRows);
                GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
            }
        } //Line Popup Menu

        /// <summary>
        /// The menu check is flipped first, and the new state is then saved as "True" or "False"
        /// (bool.ToString) in MscTbl under the uppercased key M4M2POSALESTAX. A SQL error is logged
        /// and shown to the user.
        /// </summary>
        public void Mnu_POSalesTax_Click(System.Object eventSender, System.EventArgs eventArgs)
        {


            string SqlCmd = string.Empty;
            Mnu_POSalesTax.Checked = (!(Mnu_POSalesTax.Checked));
            SqlCmd = "M4M2POSalesTax";

            using (SMBc.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (SMBc.Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_POSalesTax.Checked.ToString(), SqlCmd.ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (SMBc.Exceptions.SQLException sqlException)
                {
                    Log.Exception(sqlException);
                    MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                }
            }
        }

        public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // Saves the current form contents, including the custom field values held by _udfMan,
            // as a template under the form key M4M2.
            FormManager.Frm_Sve_Tmp(this, "M4M2", _udfMan);

        }

        /// <summary>
        /// Hands the invoice data to the SecondaryPayees dialog through its DefInstance fields and
        /// GlobalConstants.DlgRtn, shows the dialog, and reads the results back only when the
        /// dialog reports a save.
        /// </summary>
        public void Mnu_SecondPay_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

			// The menu item's Tag, when present, is the key checked by
			// FormActionRestrictedSecurity. An item with no Tag skips the check.
			if (((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem)eventSender).Tag.ToString()))
				{
					return;
				}
			}

			int sAct = 0;
            decimal sAmd = 0;

            if ((Text1[5].Text) == "")
            {
                MBMessageBox.mbMsgBox("Unable to continue. The Vendor needs to be entered before accessing the Secondary Payees window.");
                FormManager.Frm_Set_Fcs(Text1[5]);
                return;
            }

            //What is the Amount of this Invoice?
            if (MBString.Str_Num_Val(Text1[25].Text) <= Decimal.Zero)
            {
                MBMessageBox.mbMsgBox("Unable to continue. Access to Secondary Payees requires the invoice Total be greater than zero.");
                return;
            }

            // The numeric text of the status combo decides blnPaidVoid. Values 4 and 5 set it to
            // true; 5 is the status that Mnu_Delete_Click writes when it voids an invoice.
            sAct = (int)(MBString.Str_Num_Val(PayInvCmb[1].Text));

            if ((sAct == 4) || (sAct == 5))
            {
                SecondaryPayees.DefInstance.blnPaidVoid = true;
            }
            else
            {
                SecondaryPayees.DefInstance.blnPaidVoid = false;
            }

            // Eight values are joined with tabs in this fixed order: Text1 fields 0, 5, 25, 13,
            // 27, 19, 20 and 21.
            SecondaryPayees.DefInstance.strInvoiceData = Text1[0].Text + "\t" + Text1[5].Text + "\t" + Text1[25].Text + "\t" + Text1[13].Text + "\t" + Text1[27].Text + "\t" + Text1[19].Text + "\t" + Text1[20].Text + "\t" + Text1[21].Text;
            GlobalConstants.DlgRtn = SecPay;
            GlobalConstants.PmSave = FrmSave;

            FormManager.Frm_Shw_Frm(SecondaryPayees.DefInstance, 1);

            // A non-zero SavGrdStr means the dialog saved, and it is reset to zero for the next
            // time. The first tab field of DlgRtn is parsed as the amount shown in Text1[21], and
            // the rest of DlgRtn becomes the new SecPay.
            if (GlobalConstants.SavGrdStr != 0)
            {
                GlobalConstants.SavGrdStr = 0;
                Changes = -1;
                sAmd = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgRtn, "\t"));
                Text1[21].Text = MBString.Str_Fmt_Num(sAmd, 0);
                SecPay = GlobalConstants.DlgRtn;
                GlobalConstants.DlgRtn = "";
                SecPayChg = -1;
                // An empty SecPay unlocks Text1[21] and Text1[48]. A non-empty one leaves their
                // ReadOnly state unchanged.
                if (SecPay.Length == 0)
                {
                    Text1[21].ReadOnly = false;
                    Text1[48].ReadOnly = false; //unlock 2nd Payees by default
                }
            }
        } //Menu event for Secondary Payees

        /// <summary>
        /// Sets TmpltFrm before showing the Templates dialog. A non-empty DlgTxt afterwards means a
        /// template was chosen, and only then is anything on the form changed.
        /// </summary>
        public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            using (SMBc.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string sRecnumHolder = string.Empty;

                GlobalConstants.TmpltFrm = "M4M2";

                FormManager.Frm_Shw_Frm(Common.Templates.DefInstance, 1);

                if (GlobalConstants.DlgTxt != "")
                {
                    // GLO 4883 Skip the tax code population while the template is loaded.
                    skipTaxCodePopulate = true;

                    // Text1[16] is saved before the template loads and written back afterwards, so
                    // the template never replaces it.
                    sRecnumHolder = Text1[16].Text;
                    // Changes and EntDta are passed by ref, so loading a template updates both.
                    FormManager.Frm_Lod_Tmp(this, "M4M2", GlobalConstants.DlgTxt, ref Changes, ref EntDta, _udfMan);

                    DisplayImportantNote("");

                    if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                    {
                        ShowCustomFieldsScreen(true, false);
                    }

                    // Check, posting date and pay date fields and their check copies are cleared,
                    // so values from a template never carry into the new record.
                    Text1[24].Text = "";    //Check
                    Text1[49].Text = "";    //Check Check
                    Text1[26].Text = "";    //Posting Date
                    Text1[50].Text = "";    //Posting Date Check
                    Text1[14].Text = "";    //Pay Date
                    Text1[16].Text = sRecnumHolder;    // Retabaidge Recnum: NEW GLO

                    // GLO - 4754, paid amount, inoice amoutn and balance amount
                    Dsp_Ttl(connection);

                    // After the totals are redisplayed, the vendor's certificates are checked
                    // against the vendor the template filled in.
                    CheckForExpiredVendorCertificates(connection);

                    FormManager.Frm_Set_Fcs(Text1[5]);

                    FormManager.Frm_Nxt_Tab(this);

                    // GLO 4883, for copying we need to reset it back to populate the tax code into the lines.
                    skipTaxCodePopulate = false;
                    // The drop manager is given the vendor, the record number and the trimmed
                    // Text1[1] that are now on the form.
                    _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[5].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
                }


                // Checked whether or not a template was loaded; when no templates exist, the menu
                // item is disabled.
                if (GlobalConstants.NumTmpl == 0)
                {
                    Mnu_Template.Enabled = false;
                }

           }
        }

        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // When the grid edit box Text2 has focus, undo goes through Grd_Ctl. In any other
            // control, a Ctrl+Z keystroke is sent using SendKeys syntax.
            if ((this.ActiveControl.Name.ToUpper()) == "TEXT2")
            {
                ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
            }
            else
            {
                System.Windows.Forms.SendKeys.Send("^Z");
            }
        }
        //Combobox Events

        private void PayInvCmb_Click(Object eventSender, EventArgs eventArgs)
        {
            // Any click on a status combo marks the form as changed.
            Changes = -1;
        }
        private void PayInvCmb_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            // A selection change goes through the same path as a click.
            PayInvCmb_Click(eventSender, eventArgs);
        }
        private void PayInvCmb_Enter(Object eventSender, EventArgs eventArgs)
        {
            // Works on whichever element of the PayInvCmb array raised the event.
            FormManager.Frm_Cmb_Gfc(PayInvCmb[Array.IndexOf(PayInvCmb, eventSender)]);
        }
        private void PayInvCmb_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // In field history mode, every key is swallowed. F12 on a combo that has change
            // history opens that history for this invoice's record number.
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox comboText = ((VbxComboBox)eventSender);

                    RecordHistory.ShowFieldHistory(headerHistories, comboText.DataField, "Payable Invoice", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Cmb_Dwn(PayInvCmb[Array.IndexOf(PayInvCmb, eventSender)], ref KeyCode);

            //V.Beta 3098
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(PayInvCmb[Array.IndexOf(PayInvCmb, eventSender)]);
            }
        }
        private void PayInvCmb_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            // Frm_Cmb_Prs can change the key code. A zero result marks the key as handled, and the
            // possibly changed code is written back as the typed character.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0) { eventArgs.Handled = true; }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Holdback billing records are never copied here.
            if (IsRecordHoldbackBill)
            {
                MBMessageBox.mbMsgBox("Unable to copy holdback billing records. Holdback billings need to be generated by using the Create Holdback Billing option on the Options menu.");

                return;
            }

            // The screen text is captured in CpyTxt, and each custom field is rebuilt as a new
            // UDFObject from its values. The copy list therefore holds objects separate from
            // _udfMan.
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
            _copyUDMan = new UDFManager();
            foreach (UDFObject udf in _udfMan.UDFData)
            {
                UDFObject u = new UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox);
                _copyUDMan.UDFData.Add(u);
            }
        }
        public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            using (SMBc.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    int dbRecordCnt = 0;
                    // Counts the records in the table named by ThsFle and shows the number to the
                    // user.
                    dbRecordCnt = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);

                    MBMessageBox.mbMsgBox(dbRecordCnt.ToString() + " records found.");
                }
        } //File Count Records

        /// <summary>
        /// Voids the loaded invoice. Every check runs before the transaction, and any failed check
        /// returns without changing data. Inside the transaction, the ledger, invoice, split
        /// payment, vendor balance, history and subcontract updates commit together. The form is
        /// reset only after a successful commit.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            decimal CprQty = 0;
            decimal sGrdTtl = 0;
            string SqlCmd = string.Empty;
            string ValLst = string.Empty;
            string FldLst = string.Empty;
            decimal dbRecordCnt = 0;
            decimal UntCst = 0;
            decimal sWhch_Chh_adj = 0;
            decimal sDfk = 0;
            string InvRecNum = string.Empty;
            int PodNum = 0;
            int FolDed_Cda = 0;
            bool Qty2Prc = false;
            int sFlwAsc = 0;
            int AcpTrn = 0;
            // Starts with one element. Consolidate_Part_Qty takes the array by ref to total
            // quantities per part across lines and sets Qty2Prc when the totals need their own
            // check.
            ZalriRix.BusinessLogic.InventoryProcessor.InvPartQtyTotal[] PartQtyLst = new ZalriRix.BusinessLogic.InventoryProcessor.InvPartQtyTotal[1];

            // An expired subscription blocks voiding before any other check.
            if (GlobalConstants.IsExpiredSubscription)
            {
                int dummyRet = 0;
                MessageStrings.Std_Msg(35, ref dummyRet, string.Empty);
                return;
            }

            //Check if the user has the rights for this activity.(Voiding a record)
            if (!Security.IsCurrentUserSupervisor) // GLO 3553: Using the supervisor instead of CurrentUserRecord.UserAccount.VoidRights
            {
                // Non-supervisors can void only when FrmVoid is non-zero.
                if (FrmVoid == 0)
                {
                    MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!");
                    return;
                }
            }

            using (SMBc.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The period and year from the toolbar are used later when the void is confirmed
                // with the user.
                mbToolBar1.GetPeriodAndYearFromButton(out int sPri, out int sPyr);
                //YTD
                sFlwAsc = (int)(MBString.Str_Num_Val(Text1[29].Text));
                AcpTrn = (int)(MBString.Str_Num_Val(Text1[37].Text));

                // Only a positive record number continues; anything else goes straight to the
                // invalid record message.
                if (MBString.Str_Num_Val(Text1[0].Text) > Decimal.Zero)
                {
                    // Find the Ledger ledger id to void
                    sDfk = MBString.Str_Num_Val(Text1[31].Text);
                    InvRecNum = Text1[0].Text.Trim();

                    // An existing reservation on this acpinv record number blocks the void.
                    if (ReservationHost<string>.ReservationExists(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, InvRecNum, "acpinv.recnum"))
                    {
                        MBMessageBox.mbMsgBox("Unable to void invoice. This invoice is in the process of being paid. Try again later.", 64);
                        return;
                    }

                    // Don't void if it been post to past-year!
                    if (sFlwAsc == 0)
                    {  //YTD
                        // A zero in Text1[29] blocks the void unless the record is a holdback
                        // bill.
                        if (!IsRecordHoldbackBill)
                        {
                            MBMessageBox.mbMsgBox("Entries posted to prior year cannot be voided. Create a reversing entry to void this invoice/credit.", 64);
                            return;
                        }
                    }

                    // Status and ttlpad are read from the database as one tab-separated string and
                    // split off in that order, so the checks use stored values as well as screen
                    // values.
                    string voucherCur = DataAccess.MiddleMan.GetField(connection, "acpinv", "status,ttlpad", InvRecNum, "recnum");
                    int StsFse = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref voucherCur, "\t"));
                    decimal TpdFse = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref voucherCur, "\t"));

                    // Any non-zero amount, of either sign, in Text1[13], in Text1[55] or in the
                    // stored ttlpad blocks the void.
                    if (Math.Abs(MBString.Str_Num_Val(Text1[13].Text)) > Decimal.Zero || Math.Abs(MBString.Str_Num_Val(Text1[55].Text)) > Decimal.Zero || Math.Abs(TpdFse) > Decimal.Zero)
                    {
                        MBMessageBox.mbMsgBox("Unable to void partially paid invoices!", 64);
                        return;
                    }

                    // Don't void if status = Paid or Void(2)
                    if (PayInvCmb[1].SelectedIndex > 2 || StsFse > 3)
                    {
                        MBMessageBox.mbMsgBox("Unable to void already paid/void invoices!", 64);
                        return;
                    }

                    // Don't void if there are now ledger activities
                    if (sDfk == Decimal.Zero)
                    {
                        MBMessageBox.mbMsgBox("Unable to void invoice. Ledger transaction not found.\n\nSolution: Enter a credit/invoice to reverse this entry.");
                        return;
                    }

                    // Don't void if there is a duplicated ledger
                    if (LedgerProcessor.HasDuplicateLedgerRef(connection, sDfk, false))
                        return;

                    //Check if the record on the screen has changed since being loaded.
                    if (IsRecordChanged() != 0)
                    {
                        int msgRet = 0;
                        MessageStrings.Std_Msg(29, ref msgRet, string.Empty);
                        return;
                    }

                    //Verified this activity with the user.
                    if (!LedgerProcessor.VerifyVoid(connection, sFlwAsc, AcpTrn, sPri, sPyr))
                    {
                        return;
                    }

                    // The screen copy is taken while the form still holds this invoice. For
                    // Developer holdback bills it is then emptied.
                    CpyTxt = FormManager.Frm_Cpy_Txt(this);
                    if (GateKeeper.GetProductEdition() == ProductEdition.Developer && IsRecordHoldbackBill)
                    {
                        // GLO 2628: if this is a holdback invoice, make sure their not copy the same retainage amount to the new one
                        CpyTxt = string.Empty;
                    }

                    FolDed_Cda = ZalriRix.BusinessLogic.GL.Lgr_Inv_Method(connection);

                    // Only lines whose column 14 is positive and equal to LgrDed[3] are checked.
                    // Column 1 is the part, column 5 the quantity and column 16 the unit cost. Any
                    // non-zero result from Vfy_Ivt stops the void.
                    for (int i = 1; i <= (ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1)); i++)
                    {
                        decimal AcvTsk = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 14));

                        // Is this an inventory item?
                        if (AcvTsk > Decimal.Zero && AcvTsk == ZalriRix.BusinessLogic.LedgerProps.LgrDed[3])
                        {
                            //'Yes this is an iinventory item...
                            sWhch_Chh_adj = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1));
                            CprQty = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5));
                            UntCst = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 16));

                            ZalriRix.BusinessLogic.InventoryProcessor.Consolidate_Part_Qty(sWhch_Chh_adj, (double)CprQty, ref Qty2Prc, ref PartQtyLst);

                            //'Validate qty for this partnumber...
                            string sTms = string.Empty;
                            if (ZalriRix.BusinessLogic.InventoryProcessor.Vfy_Ivt(connection, false, out sTms, CprQty, sWhch_Chh_adj, UntCst, false, FolDed_Cda, sDfk) != 0)
                            {	 // 1=BackOrd, 0=OK
                                return;
                            }
                        }
                    }

                    // After the per-line checks, the consolidated per-part totals are verified
                    // once.
                    if (Qty2Prc)
                    {
                        if (ZalriRix.BusinessLogic.InventoryProcessor.Vfy_Total_Qty(connection, false, PartQtyLst))
                        {
                            return;
                        }
                    }

                    //' Check if this invoice has been posted to any PO
                    if (Vfy_Pch(connection, -1, ref PodNum) != 0)
                    {	 // -1, This is to Void
                        return;
                    }

                    //Check for a bad cst change
                    if (ZalriRix.BusinessLogic.GL.Vfy_Cst_Vod(connection, sDfk) != 0)
                    {
                        return;
                    }

                    //Change the mouse cursor to an hour glass
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                    // Becomes true only after Commit succeeds, and it alone decides whether the
                    // form moves on to a new record.
                    bool commitSucceeded = false;
                    try
                    {
                        using (SMBc.Transaction transaction = connection.BeginTransaction())
                        {
                            // Purchase order lines are voided inside the same transaction, so they
                            // roll back together with the ledger if a later step fails.
                            if (PodNum == 0)
                            {  //0=Never Edited
                                SavePOLines(transaction, -1); //  Save purchase order to database or void po
                            }


                            // dbRecordCnt is still 0 here. A zero result rolls the transaction
                            // back, restores the cursor, warns the user and returns.
                            if (ZalriRix.BusinessLogic.GL.Lgr_Vod_Rcd(transaction, ZalriRix.BusinessLogic.LedgerProps.LgrDed, dbRecordCnt, sDfk, sFlwAsc, AcpTrn, GateKeeper.GetProductEdition()) == 0)
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

                                transaction.Rollback();

                                MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");

                                return;
                            }

                            //Remove any audit trial entries
                            ZalriRix.BusinessLogic.GL.Lgr_Vod_Jbc(transaction, 1, sDfk);

                            //Update invoice to void status
                            FldLst = "status,setpay,hotlst";
                            // Status 5, setpay 0 and hotlst 0 are written to the acpinv row that
                            // the query selects by record number.
                            ValLst = "5,0,0";
                            SqlCmd = "Select recnum from acpinv where recnum = " + MBString.Str_Num_Val(InvRecNum).ToString();
                            DataAccess.MiddleMan.Dbs_Upd_Qry(transaction, SqlCmd, FldLst, ValLst);

                            // For Developer holdback bills, the related records are updated with
                            // the voided flag inside the same transaction.
                            if (GateKeeper.GetProductEdition() == ProductEdition.Developer && IsRecordHoldbackBill)
                            {
                                bool isTransactionVoided = true;
                                UpdateRelatedRecordsForHoldbackBilling(transaction, isTransactionVoided);
                            }

                            //if this invoice is a split invoice then update the related split
                            //invoices in the scdpay table
                            //to not-setpay
                            FldLst = "setpay";
                            ValLst = "0";
                            // The same record number selects the rows in scdpay, so split payments
                            // of this invoice are no longer marked to pay.
                            string strWhere = "Select recnum from scdpay where recnum = " + MBString.Str_Num_Val(InvRecNum).ToString();

                            DataAccess.MiddleMan.Dbs_Upd_Qry(transaction, strWhere, FldLst, ValLst);

                            //Update Vendor's account balance
                            sGrdTtl = -MBString.Str_Num_Val(Text1[25].Text);
                            // The vendor balance is changed by the negated invoice total. For
                            // example, a total of 500.00 is passed as -500.00.
                            ZalriRix.BusinessLogic.GL.Upd_Vnd_Act(transaction, MBString.Str_Num_Val(Text1[5].Text), sGrdTtl, AcpTrn);

                            // CprQty is reused to hold the ledger id from Text1[31], which Rev_Hst
                            // receives with today's date.
                            CprQty = MBString.Str_Num_Val(Text1[31].Text);
                            ZalriRix.BusinessLogic.InventoryProcessor.Rev_Hst(transaction, CprQty, 11, ZalriRix.DateUtilities.MBDate.CurDte(), sFlwAsc);

                            // GLO-4286 - Only if this is for a subcon and is a subcon invoice
                            if (Text1[4].Text.Length > 0 &&
                                ListBoxManager.Lst_Cmb_Val(PayInvCmb[2]) == 1)
                            {
                                // Subcontract lines are voided only when Text1[4] has text and the
                                // value of PayInvCmb[2] is 1.
                                SaveSubconLines(transaction, -1);
                            }
                            // An SQLException from any step in the block is logged and shown to
                            // the user, and commitSucceeded stays false, so the form keeps the
                            // record on screen.
                            transaction.Commit();
                            commitSucceeded = true;
                        }
                    }
                    catch (SQLException sqlException)
                    {
                        Log.Exception(sqlException);
                        MessageStrings.ShowSQLErrorMessage(sqlException.Message);
                    }

                    //Reset the cursor to the default default cursor
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    if (commitSucceeded)
                    {
                        // Only after a committed void is the form cleared through the New handler,
                        // with Mnu_New as the sender.
                        Mnu_New_Click(Mnu_New, eventArgs);
                    }
                }
                else
                {
                    //No Record Number was found
                    MBMessageBox.mbMsgBox("Record# is not valid.", 64);
                }

            }
        } //File Delete Record

		#endregion
	}
}
