using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.FileSystem;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using Sage.ClientAndServerShared;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.ClientProperties;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_4
        : VbxForm
    {
        #region -- Class Events --

        private void Frm4_4_Load(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Form Name:  Frm4_4_Load
            //  Usage:      Initializes the form
            //  Arguments:  None
            //  Returns:    None
            // ****************************************************************

            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.SMB)
			{
                // The item order in these combos matters: the leading number in each entry matches
                // its position in the list, so the selected index carries the code. Reordering or
                // inserting entries shifts every stored meaning.
                Combo1[2].Items.Add("0 - Undetermined");
                Combo1[2].Items.Add("1 - Nonemployee Compensation");
                Combo1[2].Items.Add("2 - Rent");
                Combo1[2].Items.Add("3 - Attorney");
                Combo1[2].Items.Add("4 - Interest");
                Combo1[2].Items.Add("5 - Medical");
                Combo1[2].Items.Add("6 - Dividends");
                Combo1[2].Items.Add("7 - No 1099");

                Combo1[10].Items.Add("0 - None");
                Combo1[10].Items.Add("1 - Check");
                Combo1[10].Items.Add("2 - Credit Card");
                Combo1[10].Items.Add("3 - ACH Payment");
                Combo1[10].Items.Add("4 - Online Banking");
                Combo1[10].Items.Add("5 - Manual Check");
				Combo1[10].Items.Add("6 - Voucher");
            }
            else if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.ECI)
            {
                Combo1[2].Items.Add("0 - Undetermined");
                Combo1[2].Items.Add("1 - Individual");
                Combo1[2].Items.Add("2 - Business");
                Combo1[2].Items.Add("3 - Do not report");

                Combo1[10].Items.Add("0 - None");
                Combo1[10].Items.Add("1 - Cheque");
                Combo1[10].Items.Add("2 - Credit Card");
                Combo1[10].Items.Add("3 - EFT Payment");
                Combo1[10].Items.Add("4 - Online Banking");
                Combo1[10].Items.Add("5 - Manual Cheque");
				Combo1[10].Items.Add("6 - Voucher");
			}

            Combo1[3].Items.Add("0 - None"); //** Put blank at top of combo list
            Combo1[3].Items.Add("1 - Minority Owned");
            Combo1[3].Items.Add("2 - Women Owned");
            Combo1[3].Items.Add("3 - Disabled Vet");

            Combo1[5].Items.Add("0 - None");
            Combo1[5].Items.Add("1 - Open");
            Combo1[5].Items.Add("2 - Review");
            Combo1[5].Items.Add("3 - Dispute");

            Combo1[6].Items.Add("0 - None"); //** Put blank at top of combo list
            Combo1[6].Items.Add("1 - Warn if no PO");
            Combo1[6].Items.Add("2 - Warn if no Subcontract");
            Combo1[6].Items.Add("3 - Warn if no PO or Subcontract");
            Combo1[6].Items.Add("4 - Require PO");
            Combo1[6].Items.Add("5 - Require Subcontract");
            Combo1[6].Items.Add("6 - Require PO or Subcontract");

            Combo1[9].Items.Add("0 - None"); //** Put blank at top of combo list
            Combo1[9].Items.Add("1 - Warn if no Use Tax");
            Combo1[9].Items.Add("2 - Require Use Tax");

			Combo1[7].Items.Add("0 - None");
            Combo1[7].Items.Add("1 - Prenote");
            Combo1[7].Items.Add("2 - 10 day wait");
            Combo1[7].Items.Add("3 - Active");
            Combo1[7].Items.Add("4 - Inactive");

            // This combo has no "0 - None" entry, so index 0 is Checking.
            Combo1[8].Items.Add("1 - Checking");
            Combo1[8].Items.Add("2 - Savings");

            //***================================================
            //***  The Grid control has a requirement to add rows before we can
            //***  set or manipulate values.  Adding rows triggers an Redraw event
            //***  which COULD mess with stuff we are doing after we add rows.
            //***  We set Redraw Off until we have completed updates and then
            //***  turn on Redraw and do an object refresh.
            //***================================================
            Grid1.Redraw = false;
            // ThsFle names the table used by every lookup, count, print and delete on this screen,
            // so it must be set before Frm_Frm_Lod and the custom field population run.
            ThsFle = "actpay"; // ** Define database file to use.
            formBasicCaption = this.Text;

            ConfigureToolBar();

            // blnSkipMsge is raised only while the form loads and the custom fields are populated,
            // then lowered again.
            blnSkipMsge = true;
            FormManager.Frm_Frm_Lod(ref this.Changes, this.ThsFle, this);
            this.ImportantNotes.SetFonts();
            // Custom fields are populated for whatever vendor number is in Text1[0] after loading.
            // On a fresh screen that value is normally 0.
            this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(this.Text1[0].Text));
            FormManager.SetUDFDefaults(this._udfMan);
            this._udfMan.IsBoltedEntryScreen = FormManager.IsDockingCustomFieldEntryScreen(this._udfMan.UDFTable);
            blnSkipMsge = false;
            if (!GlobalConstants.gblnQAShowHiddenColumns)
            {
                // Column 11 is hidden by width 0 unless the hidden-column option is on, and the
                // grid view is updated to record that.
                this.Grid1.set_ColWidth(11, 0);
                this.Grid1.UserTag1 = GridManager.Grd_View_Upd(this.Grid1, "11", "-1");
            }
            this.Grid1.Redraw = true;

            // The save and delete rights are captured once at load. Mnu_Delete_Click checks
            // mblnHasFormDeleteRights, not the current global value.
            FrmSave = GlobalConstants.PmSave; // ** Set Proper Save Rights
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            // All vendor-dependent actions start disabled, because no vendor is loaded yet.
            // Mnu_New_Click repeats the same list, and the two must stay in step.
            Mnu_Delete.Enabled = false; //** Disable Delete.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);

            Btn_View[2].Enabled = false; //** Disable Contracts Screen.
            Btn_View[3].Enabled = false; //** Disable Open Purchase Orders Screen.
            Btn_View[4].Enabled = false; //** Disable Closed Purchase Orders Screen.
            Btn_View[5].Enabled = false; //** Disable Open Invoice Screen.
            Btn_View[6].Enabled = false; //** Disable Paid Invoices Screen.
            Btn_View[7].Enabled = false; //** Disable Payments Screen.
            Btn_View[9].Enabled = false; //** Disable Weighted Recent Purchases.
            Btn_View[10].Enabled = false; //** Disable All Credit Card Payments

            Mnu_Contracts.Enabled = false; //** Disable Contracts Menu Item.
            Mnu_OpenPO.Enabled = false; //** Disable Open Purchase Orders Menu Item.
            Mnu_ClosedPO.Enabled = false; //** Disable Closed Purchase Orders Menu Item.
            Mnu_OpenInvoice.Enabled = false; //** Disable Open Invoices Menu Item.
            Mnu_PaidInvoice.Enabled = false; //** Disable Paid Invoices Menu Item.
            Mnu_InvoicePayments.Enabled = false; //** Disable Invoice Payments Menu Item.
            Mnu_CreditCardPayments.Enabled = false; //** Disable Credit Card Payments Menu Item.
            Mnu_AllPayments.Enabled = false; //** Disable All Payments Menu Item.
            Mnu_Inactive.Enabled = false; //** Disable Set Vendor Inactive Menu Item.
            Mnu_ViewDocumentHistory.Enabled = false; //** Disable View Document History Context Menu.

            // Supervisors keep the View menu, with the history items off until a record is shown.
            // Other users lose the View menu and the merge-vendors option entirely.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                this.Mnu_ViewRecordHistory.Enabled = false;
                this.Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
                this.Mnu_Options.DropDownItems.RemoveByKey("toolStripSeparator5");
                this.Mnu_Options.DropDownItems.RemoveByKey("Mnu_MergeVendors");
            }

            // The forwarding-address field is made reachable by Tab and given a window background
            // only when the checkbox is ticked.
            if (Check1[6].Checked)
            { //** Make Forwarding Address Field available.
                Text1[32].TabStop = true;
                Text1[32].BackColor = System.Drawing.SystemColors.Window;
            }
            else
            {
                Text1[32].TabStop = false;
                Text1[32].BackColor = this.BackColor;
            }

            SSTab1.SelectedIndex = 0;
            FormManager.Frm_Nxt_Tab(this); // ' Display tab (0) to the user.

            // In the edition that uses T5018 reporting, the 1099 menu captions and the ACH tab
            // title are renamed to match.
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.ECI)
            {
                this.Mnu_View1099Balances.Text = "T5018 &Balances by Calendar Year";
                this.Mnu_Adjust1099Balance.Text = "&T5018 Balance Startup/Adjustment";
                tabPage3.Text = tabPage3.Text.Replace("ACH ", "EFT ");
            }

            // Handlers are added per top-level menu item here and removed the same way on close,
            // so both loops must walk the same items.
            foreach (ToolStripMenuItem item in this.MainMenu1.Items)
            {
                AddMenuItemHandlers(item);
            }

            FormManager.AdjustStateAndZipCodeTextboxForCanada(Text1[25], Text1[7]);            

            // Loading and populating raise change events, so Changes is zeroed at the end so that
            // a fresh form does not prompt to save.
            Changes = 0;
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm4_4_FormClosing(Object eventSender,
            FormClosingEventArgs eventArgs)
        {
            // ****************************************************************
            //  Form Name:  Frm4_4_FormClosing
            //  Usage:      Prompts to save changes before the form is closed
            //  Arguments:  None
            //  Returns:    None
            // ****************************************************************

            switch(eventArgs.CloseReason)
            {
                // Only user, task-manager and shutdown closes prompt to save. Other close reasons,
                // such as the owner form closing, pass straight through.
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    {
                        // Frm_Ext_Msg is given the change state and returns the user's answer.
                        // Only Cancel and Yes need handling, and any other answer closes without
                        // saving.
                        switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
                        {
                            case GlobalConstants.gintCancel_Response:
                                eventArgs.Cancel = true;
                                break;
                            // If the save leaves unsaved changes (for example, validation refused
                            // it), the close is cancelled so the edits are not lost.
                            case GlobalConstants.gintYes_Response:
                                Mnu_Save_Click(Mnu_Save, eventArgs);
                                if(IsRecordChanged() != 0)
                                {
                                    eventArgs.Cancel = true;
                                }
                                break;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void Frm4_4_Closed(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Form Name:  Frm4_4_Closed
            //  Usage:      Initializes the form as it is unloaded
            //  Arguments:  None
            //  Returns:    None
            // ****************************************************************

            foreach (ToolStripMenuItem item in this.MainMenu1.Items)
            {
                RemoveMenuItemHandlers(item);
            }

            // The reservation, popup and drop manager are disposed before the global form state is
            // reset, and the custom field window only if it was created.
            this.vendorRecordReservation.Dispose();
            this.popup.Dispose();
            this._dropMan.Dispose();

            OnlFrm = 0;
            FormManager.Frm_Unl_Glb(this);

            if (this.customFields != null)
            {
                this.customFields.Close();
                this.customFields.Dispose();
            }
        }

        #endregion // -- Class Events --

        #region -- Control Events --

        public void Mnu_Certification_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_Certification_Click
            //  Usage:        Adds/Edits W9 Certification for Contractor
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            this.Btn_View_Click(Btn_View[8], eventArgs);
        }

        public void Mnu_ClosedPO_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_ClosedPO_Click
            //  Usage:        Loads the Closed PO screen that is tied to the Vendor (paa_vndltr) screen
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            this.Btn_View_Click(this.Btn_View[4], eventArgs);
        }

        public void mnu_Context_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     mnu_Context_Click
            //  Usage:        Retrieves context help for form
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(this.HelpContextID);
            }
        }

        public void Mnu_Contracts_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_Contracts_Click
            //  Usage:        Loads the Contract screen that is tied to the Vendor (paa_vndltr) screen
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            this.Btn_View_Click(Btn_View[2], eventArgs);

        }

        public void Mnu_Copy_Click(Object eventSender,
            EventArgs eventArgs)
        {
            //// ****************************************************************
            ////  Control Name: Menu
            ////  Sub Name:     Mnu_Copy_Click
            ////  Usage:        Performs copy and paste functions in edit menu
            ////  Arguments:    None
            ////  Returns:      None
            //// ****************************************************************

            CpyTxt = FormManager.Frm_Cpy_Txt(this);

            // The custom field values are copied into new UDFObject instances, so later edits to
            // the current record do not change what Paste will apply.
            this._copyUDMan = new UDFManager();
            foreach (UDFObject udf in this._udfMan.UDFData)
            {
                UDFObject copy = new UDFObject(udf.TableDotField, udf.DisplayOrder,
                    udf.Value, udf.IsCheckbox);

                this._copyUDMan.UDFData.Add(copy);
            }
        }

        public void Mnu_Count_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_Count_click
            //  Usage:        Count records in DBF file
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                int count = 0;
                count = DBFunctions.Dbs_Rcd_Cnt(connection, this.ThsFle);
                MBMessageBox.mbMsgBox(count.ToString() + " records found.");
            }
        }

        /// <summary>
        /// Deletes the displayed vendor only after four gates pass in order: delete rights, no
        /// ledger lines, no open invoices, and no other referencing rows. Only then does it ask the
        /// user to confirm. Each gate returns early, so nothing is removed unless all of them pass.
        /// </summary>
        public void Mnu_Delete_Click(Object eventSender,
            EventArgs eventArgs)
        {
            //// ****************************************************************
            ////  Control Name: Menu
            ////  Sub Name:     Mnu_Delete_Click
            ////  Usage:        Opens the select display window to delete the records selected
            ////  Arguments:    None
            ////  Returns:      None
            //// ****************************************************************

            using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            { 
                int lngCount = 0;
                string query = string.Empty;
                string queryDerived = string.Empty;
                string queryResult = string.Empty;
                string str2 = string.Empty;
                string lngVndNum = string.Empty;
                bool blnErrorOccurs = false;

                if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, this.mblnHasFormDeleteRights))
                {
                    return;
                }

                // The screen is copied before any checks run, so the vendor's values stay
                // available to Paste even after the record is removed.
                CpyTxt = FormManager.Frm_Cpy_Txt(this);

                // 'v.4.3 - Determines if the vendor has any ledger activity.
                str2 = LedgerProps.LgrDed[6].ToString();
                // The vendor number is reduced to its numeric value before it goes into the
                // queries. For example, a Text1[0] of "125" becomes "125" in each WHERE clause.
                lngVndNum = MBString.Str_Num_Val(Text1[0].Text).ToString();

                // Ledger lines count as this vendor's only when both the control account from
                // LedgerProps.LgrDed[6] and the subaccount (the vendor number) match.
                query = "Select recnum from lgtnln where lgtnln.lgract = " + str2 + " And lgtnln.subact = " + lngVndNum;

                // Dbs_Qry_Cnt counts matching rows, so even one ledger line stops the delete.
                if (MiddleMan.Dbs_Qry_Cnt(connection, query) > 0)
                {
                    MBMessageBox.mbMsgBox("Unable to delete. Vendor#" + lngVndNum + " has ledger activity.");
                    return;
                }

                //Determines if the vendor has any open invoices.
                queryDerived = "Select recnum from acpinv Where status < 4 And vndnum = " + lngVndNum;
				if(MiddleMan.Dbs_Qry_Cnt(connection, queryDerived) > 0)
				{
                    MBMessageBox.mbMsgBox("Unable to delete. Vendor#" + lngVndNum + " has open payable invoices/credits.");
					return;
				}

                // HasDeleteReferences reports its own reason to the user, so this branch only
                // returns without showing a further message.
                if (ZalriRix.MasterBuilder.Data.DBFunctions.HasDeleteReferences(connection, lngVndNum, "recnum", this.ThsFle))
                {
                    return;
                }

                // ** Make sure the Person's sure
                if (MBMessageBox.mbMsgBox("Reminder: You are about to delete this vendor and all their invoices." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?"
                    , MBMessageBox.Buttons.YesNo
                    , "") == MBMessageBox.Answers.Yes)
                {
                    // All removals below run inside one transaction, and it is committed only when
                    // blnErrorOccurs is still false. A failed row delete therefore leaves the
                    // whole set uncommitted instead of partly applied.
                    try
                    {
                        using (RENBEREN.SQL.Transaction transaction = connection.BeginTransaction())
                        {
                            // Vendor price rows are removed first. They carry no attachments, so a
                            // bulk delete by query is enough.
                            query = "Select recnum from vndprc where vndnum = " + lngVndNum;
                            MiddleMan.DeleteRecords(transaction, query);

                            queryResult = "recnum";
                            queryDerived = "Select " + queryResult + " from acpinv where vndnum = " + lngVndNum;

                            // Each cached row is split into fields, and field 1 holds the recnum
                            // used to delete that invoice.
                            string[] FormArgs = new string[2]; //Use only two fields in the array.
                            RowData rowObj = MiddleMan.ReadData(transaction, queryDerived);
                            List<string> rowCache = rowObj.GetFieldData();
                            foreach (string eachRow in rowCache)
                            {
                                FormArgs = MBString.ConvertToStringArray(eachRow);
                                Dictionary<string, string> conditions = new Dictionary<string, string>();
                                conditions.Add(queryResult, FormArgs[1]);
                                // Invoices are deleted one at a time so that each row's
                                // attachments can be removed under the same recnum. The first
                                // failure stops the loop and skips every later step.
                                if (MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(transaction, "acpinv", conditions, lngCount))
                                {
                                    BusinessLogic.AttachmentsManager.DeleteAttachments(transaction, "acpinv", MBString.Str_Num_Val(FormArgs[1]));
                                }
                                else
                                {
                                    blnErrorOccurs = true;
                                    break;
                                }
                            }

                            // Payment rows in rccpay follow the same per-row pattern as the
                            // invoices, and they run only if every invoice delete succeeded.
                            if (!blnErrorOccurs)
                            {
                                queryResult = "recnum";
                                queryDerived = "Select " + queryResult + " from rccpay where vndnum = " + lngVndNum;

                                FormArgs = new string[2]; //Use only two fields in the array.
                                rowObj = MiddleMan.ReadData(transaction, queryDerived);
                                rowCache = rowObj.GetFieldData();
                                foreach (string eachRow in rowCache)
                                {
                                    FormArgs = MBString.ConvertToStringArray(eachRow);
                                    Dictionary<string, string> conditions = new Dictionary<string, string>();
                                    conditions.Add(queryResult, FormArgs[1]);
                                    if (MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(transaction, "rccpay", conditions, lngCount))
                                    {
                                        BusinessLogic.AttachmentsManager.DeleteAttachments(transaction, "rccpay", MBString.Str_Num_Val(FormArgs[1]));
                                    }
                                    else
                                    {
                                        blnErrorOccurs = true;
                                        break;
                                    }
                                }
                            }

                            // Contracts, email and fax list entries, and finally the vendor row
                            // itself are removed last. The vendor row is deleted only after
                            // everything that refers to it is gone.
                            if (!blnErrorOccurs)
                            {
                                // ** Purge From Contracts
                                queryDerived = "Select recnum from vndrmt where recnum = " + lngVndNum;
                                MiddleMan.DeleteRecords(transaction, queryDerived);

                                // (4.2 Email Items For this Vendor.
                                queryDerived = "Select ent_id from emllst where ent_id = " + lngVndNum + " and enttyp = 'V '";
                                MiddleMan.DeleteRecords(transaction, queryDerived);

                                // (4.2 Fax Items For this Vendor.
                                queryDerived = "Select ent_id from faxlst where ent_id = " + lngVndNum + " and enttyp = 'V '";
                                MiddleMan.DeleteRecords(transaction, queryDerived);

                                Dictionary<string, string> conditions2 = new Dictionary<string, string>();
                                conditions2.Add("recnum", lngVndNum);
                                // Attachments held by the drop manager are deleted only when the
                                // vendor row delete reports success.
                                if (MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(transaction, this.ThsFle, conditions2, lngCount))
                                {
                                    _dropMan.DeleteAttachments(transaction);
                                }
                                else
                                {
                                    blnErrorOccurs = true;
                                }
                            }

                            if (!blnErrorOccurs)
                            {
                                transaction.Commit();
                            }
                        }
                    }
                    catch (RENBEREN.SQL.Exceptions.SQLException exc)
                    {
                        Sage.Diagnostics.Log.Exception(exc);
                        MessageStrings.ShowSQLErrorMessage(exc.Message);
                        blnErrorOccurs = true;
                    }
                }

                // The form is reset to a new record only when no error occurred. If the user
                // declines the confirmation, blnErrorOccurs stays false, so the form is still
                // cleared.
                if (!blnErrorOccurs)
                {
                    this.Mnu_New_Click(Mnu_New, eventArgs);
                }
            }
        }

        public void Mnu_Exit_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_Exit_Click
            //  Usage:        Exit the form
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case GlobalConstants.gintCancel_Response:
                    return;
                case GlobalConstants.gintYes_Response:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    // The screen closes only if the save actually cleared the changes. Otherwise
                    // the user stays on the record.
                    if(IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            this.Close();
        }

        public void Mnu_Find_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_Find_Click
            //  Usage:        Calls the QUERY screen to displa
            //                the current FILE
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void mnu_Help_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     mnu_Help_Click
            //  Usage:        Retrieves context help for form
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************
        }

        public void Mnu_New_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_New_Click
            //  Usage:        Performs New action for the current form
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case GlobalConstants.gintCancel_Response:
                    return;
                case GlobalConstants.gintYes_Response:
                    Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if(IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            //release previous reservation
            if (this.lastReservation.Length > 0)
            {
                this.vendorRecordReservation.Release(this.lastReservation);
                this.lastReservation = String.Empty;
            }

            // Redraw stays off while the grid is cleared for the same reason as in Load: row
            // changes must not repaint mid-update.
            Grid1.Redraw = false;
            // orgPrenote is reset together with the form, so direct-deposit state from the
            // previous vendor cannot carry over.
            orgPrenote = 0;

            FormManager.Frm_Clr_Frm(this, ref Changes);
            GridManager.Grd_Clr_New(this.Btn_Gtx[1], Grid1);

            Grid1.Redraw = true;
            
            ImportantNotes.Visible = false;
            _dropMan.ClearAll();

            this.headerHistories = new List<FieldChange>();
            this.Mnu_ViewFieldHistory.Checked = false;
            this.Mnu_ViewRecordHistory.Enabled = false;
            this.Mnu_ViewFieldHistory.Enabled = false;
			sortedEditableGridWithLineNum = false;
			this.IsShowingFieldHistory = false;

            this._udfMan.ClearData();
            this.RefreshCustomFields();
            FormManager.SetUDFDefaults(this._udfMan);
            if (this._udfMan.IsBoltedEntryScreen)
            {
                // ** Opens Custom Field Entry in a Floating state at New.
                this.ShowCustomFieldsScreen(true, true);
            }

            Btn_View[2].Enabled = false; //** Disable Contracts Screen.
            Btn_View[3].Enabled = false; //** Disable Open Purchase Orders Screen.
            Btn_View[4].Enabled = false; //** Disable Closed Purchase Orders Screen.
            Btn_View[5].Enabled = false; //** Disable Open Invoice Screen.
            Btn_View[6].Enabled = false; //** Disable Paid Invoices Screen.
            Btn_View[7].Enabled = false; //** Disable Payments Screen.
            Btn_View[9].Enabled = false; //** Disable Weighted Recent Purchases.
            Btn_View[10].Enabled = false; //** Disable All Credit Card Payments
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);

            Mnu_Contracts.Enabled = false; //** Disable Contracts Menu Item.
            Mnu_OpenPO.Enabled = false; //** Disable Open Purchase Orders Menu Item.
            Mnu_ClosedPO.Enabled = false; //** Disable Closed Purchase Orders Menu Item.
            Mnu_OpenInvoice.Enabled = false; //** Disable Open Invoices Menu Item.
            Mnu_PaidInvoice.Enabled = false; //** Disable Paid Invoices Menu Item.
            Mnu_InvoicePayments.Enabled = false; //** Disable Invoice Payments Menu Item.
            Mnu_CreditCardPayments.Enabled = false; //** Disable Credit Card Payments Menu Item.
            Mnu_AllPayments.Enabled = false; //** Disable All Payments Menu Item.
            Mnu_Delete.Enabled = false; //** Disable Delete.
            Mnu_Paste.Enabled = true; //** Enable Paste.
            Mnu_Template.Enabled = true; //** Enable Template Paste.
            Mnu_View1099Balances.Enabled = false; //T5018 Balance.
            Mnu_Adjust1099Balance.Enabled = false; //T5018 Startup.
            Mnu_InvoiceActivity.Enabled = false; //** Disable Invoice Activity.
            Mnu_Inactive.Enabled = false; //** Disable Set Vendor Inactive Menu Item.
            Mnu_Inactive.Checked = false; //** Uncheck Set Vendor Inactive Menu Item.
            Mnu_ViewDocumentHistory.Enabled = false; //** Disable View Document History Context Menu.

            // Direct-deposit status falls back to the first entry, "0 - None", and its fields are
            // locked until a vendor enables them.
            Combo1[7].SelectedIndex = 0;
            AllowEditOfDirectDepositInfo(false);
            if (Check1[6].Checked)
            { //** Make Forwarding Address Field available.
                Text1[32].TabStop = true;
                // Controls with field security keep the security background colour whatever the
                // forwarding-address checkbox says.
                Text1[32].BackColor = Text1[32].HasSecurity ? ZalriRix.MasterBuilder.GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
            }
            else
            {
                Text1[32].TabStop = false;
                Text1[32].BackColor = Text1[32].HasSecurity ? ZalriRix.MasterBuilder.GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
            }

            this._DisplayedEmailList.Clear();
            this._DisplayedFaxList.Clear();
            ResetPhoneSearch();

            // Clearing the form and setting the defaults above can raise change events, so the
            // change flags are zeroed last.
            this.Changes = 0;
            this._udfMan.Changes = false;
        }

        public void Mnu_Notes_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // The notes text before editing is kept, so DisplayImportantNote can compare it with
            // the edited text.
            string originalMessage = Text1[35].Text;
            FormManager.Frm_Edt_Nte(Text1[35]
                , ref Changes
            );
            if (!ZalriRix.MasterBuilder.GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(originalMessage);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        public void Mnu_OpenInvoice_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_OpenInvoice_Click
            //  Usage:        Loads the Open Invoice screen that is tied to the Vendor (paa_vndltr) screen
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            this.Btn_View_Click(this.Btn_View[5], eventArgs);
        }

        public void Mnu_OpenPO_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_OpenPO_Click
            //  Usage:        Loads the Open PO screen that is tied to the Vendor (paa_vndltr) screen
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            this.Btn_View_Click(Btn_View[3], eventArgs);
        }

        public void Mnu_PaidInvoice_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_PaidInvoice_Click
            //  Usage:        Loads the Paid Invoices screen that is tied to the Vendor (paa_vndltr) screen
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            Btn_View_Click(this.Btn_View[6], eventArgs);
        }

        public void Mnu_Paste_Click(Object eventSender,
            EventArgs eventArgs)
        {
            //// ****************************************************************
            ////  Control Name: Menu
            ////  Sub Name:     Mnu_Paste_Click
            ////  Usage:        Performs the Paste action from the clipboard
            ////                for the current form
            ////  Arguments:    None
            ////  Returns:      None
            //// ****************************************************************

            FormManager.Frm_Pst_Txt(this.ThsFle, ref this.Changes, this, CpyTxt);

            // The follow-up date and follow-up notes are cleared after Paste, so a pasted vendor
            // does not inherit the source vendor's follow-up.
            this.Text1[33].Text = ""; //Date Followup
            this.Text1[34].Text = ""; //Follow-Up Notes
            this.ClearLineRef();
            // Attachments and custom field values are re-pointed at the vendor number now shown on
            // screen, so they belong to the record being built rather than the copied one.
            this._dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text),
                MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

            // Only custom fields that also exist on this screen's field set receive a pasted
            // value. Copied fields with no match are ignored.
            foreach(UDFObject udfColumn in this._copyUDMan.UDFData)
            {
                var udf = this._udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                if (udf != null)
                {
                    udf.Value = udfColumn.Value;
                }
            }
            this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));

            //** Pop up the screen since data has been pasted...that probably means users will want to change it...
            if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
            {
                this.ShowCustomFieldsScreen(true, false);
            }
        }

        public void Mnu_InvoicePayments_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_InvoicePayments_Click
            //  Usage:        Loads the Payments screen that is tied to the Vendor (paa_vndltr) screen
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            Btn_View_Click(this.Btn_View[7], eventArgs);
        }

        public void Mnu_Print_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_Print_Click
            //  Usage:        Performs the Print functionality for the
            //                current form
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************

            switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case GlobalConstants.gintCancel_Response:
                    return;
                case GlobalConstants.gintYes_Response:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if(IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            // A disabled vendor number field means a saved record is displayed, so the report is
            // limited to that recnum. Otherwise any earlier PrtRecNum value is left as it was.
            if(!Text1[0].Enabled)
            {
                GlobalConstants.PrtRecNum = "actpay.recnum," + Text1[0].Text;
            }

            GlobalConstants.RptMn1 = 4;
            GlobalConstants.RptMn2 = 4;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void Mnu_Recall_Click(Object eventSender,
            EventArgs eventArgs)
        {
            // ****************************************************************
            //  Control Name: Menu
            //  Sub Name:     Mnu_Recall_Click
            //  Usage:        Calls the QUERY window to display
            //                all of the prior DATA
            //  Arguments:    None
            //  Returns:      None
            // ****************************************************************
            int lngRet = 0;
            lngRet = FormManager.Frm_Ext_Msg(IsRecordChanged());
            switch(lngRet)
            {
                case GlobalConstants.gintCancel_Response:
                    return;
                case GlobalConstants.gintYes_Response:
                    this.Mnu_Save_Click(Mnu_Save, eventArgs);
                    if(IsRecordChanged() != 0)
                    {
                        return;
                    }
                    break;
            }

            using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Frm_Lst_Rcd updates LstRcd and returns the record to redisplay, which Dsp_Rcd
                // then loads on a short-lived connection.
                this.Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }

            FormManager.Frm_Nxt_Tab(this);
        }
        
        #endregion // -- Control Events --
    }
}
