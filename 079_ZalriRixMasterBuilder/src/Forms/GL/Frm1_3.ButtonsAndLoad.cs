/*
 * Event handlers and layout code for a ledger transaction entry form, which works on the "lgrtrn"
 * table. Each path that leaves the current record first runs the unsaved-changes prompt driven by
 * the shared Changes flag: record navigation, New_Rcd and FormClosing. Navigation walks past
 * records blocked for job security before Dsp_Rcd shows one. The view button opens the source
 * document that produced the ledger entry, using the type code in Text1[9] and the key in
 * Text1[31]. Frm1_3_Load sets ThsFle, fills the combos, wires the job and equipment cost child
 * forms and menu handlers, and Frm1_3_Closed undoes that wiring; Frm1_3_Resize drives
 * CompressTheForm to reflow the controls as the form's width changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.SharedWithWebApi;
using ZalriRix.SpsWrapper;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{
    internal partial class Frm1_3 : VbxForm
    {
        /// <summary>
        /// Handles the four toolbar navigation buttons and the lookup button, dispatching on the
        /// sender's Name. A result of 0 in dblRec means nothing is shown, so the current record
        /// stays on screen, for example when the sender's name matches no case.
        /// </summary>
        private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
        {
            // One connection serves the prompt, every navigation call, the security checks and the
            // final display, and it is disposed when the handler ends.
            using (NorveTor.SQL.Connection conNew = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                
                decimal dblRec = 0;
                // Cancel aborts the move. Yes saves first and aborts if Changes is still nonzero,
                // meaning the save did not complete. No discards edits by zeroing Changes and
                // clearing the form before moving.
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)System.Windows.Forms.DialogResult.Cancel:
                        return;
                    case (int)System.Windows.Forms.DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                    case (int)System.Windows.Forms.DialogResult.No:
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }
                // The navigation buttons stay disabled while the walk below runs and are enabled
                // again after the record is displayed.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                // The record number shown before the move, read from Text1[0], is used as a stop
                // condition in the skip loops below.
                decimal dblOriginalRecord = MBString.Str_Num_Val(Text1[0].Text);
                decimal dblIteration = 0;
                switch (((ToolStripButton) eventSender).Name)
                {
                    case "btnFirst":

                        // -- get first record
                        dblRec = DBFunctions.Dbs_Fst_Rcd(conNew, ThsFle);
                      
                        // Blocked records are skipped forward. The loop stops when the walk
                        // reaches the record that was showing or after as many steps as the table
                        // has records; for example, with 4 records it tries at most 4 more after
                        // the first. Without this limit, a table whose records are all blocked
                        // would keep the loop spinning.
                        while (RecordIsBlockedForJobSecurityAccess(conNew, dblRec))
                        {
                            dblIteration = dblIteration + 1;
                            dblRec = DBFunctions.Dbs_Nxt_Rcd(conNew, ThsFle, dblRec.ToString());
                            if (dblOriginalRecord == dblRec || dblIteration == DBFunctions.Dbs_Rcd_Cnt(conNew, ThsFle))
                            {
                                break;
                            }
                        }  
                        break;
                    // Previous and next start from LstRcd and not from Text1[0].
                    case "btnPrevious":
                        // -- get prev record
                        dblRec = DBFunctions.Dbs_Prv_Rcd(conNew, ThsFle,LstRcd);
                       
                        // Same skip loop as for btnFirst, stepping backwards with Dbs_Prv_Rcd.
                        while (RecordIsBlockedForJobSecurityAccess(conNew, dblRec))
                        {
                            dblIteration = dblIteration + 1;
                            dblRec = DBFunctions.Dbs_Prv_Rcd(conNew, ThsFle, dblRec.ToString());
                            if (dblOriginalRecord == dblRec || dblIteration == DBFunctions.Dbs_Rcd_Cnt(conNew, ThsFle))
                            {
                                break;
                            }
                        }
                        break;
                    // The lookup window returns the chosen record directly, without a pass through
                    // the security skip loop.
                    case "btnLookup":
                        // -- get user selected
                        dblRec = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        // -- get next record
                        dblRec = DBFunctions.Dbs_Nxt_Rcd(conNew, ThsFle, LstRcd);
                       
                        // Same skip loop, stepping forward with Dbs_Nxt_Rcd.
                        while (RecordIsBlockedForJobSecurityAccess(conNew, dblRec))
                        {
                            dblIteration = dblIteration + 1;
                            dblRec = DBFunctions.Dbs_Nxt_Rcd(conNew, ThsFle, dblRec.ToString());
                            if (dblOriginalRecord == dblRec || dblIteration == DBFunctions.Dbs_Rcd_Cnt(conNew, ThsFle))
                            {
                                break;
                            }
                        }
                        break;
                    case "btnLast":
                        // -- get last record
                        dblRec = DBFunctions.Dbs_Lst_Rcd(conNew, ThsFle);

                        // From the last record the skip loop steps backwards, since nothing
                        // follows the last record.
                        while (RecordIsBlockedForJobSecurityAccess(conNew, dblRec))
                        {
                            dblIteration = dblIteration + 1;
                            dblRec = DBFunctions.Dbs_Prv_Rcd(conNew, ThsFle, dblRec.ToString());
                            if (dblOriginalRecord == dblRec || dblIteration == DBFunctions.Dbs_Rcd_Cnt(conNew, ThsFle))
                            {
                                break;
                            }
                        }
                        break;
                }

                // Field history mode is switched off before a new record is displayed.
                if (dblRec > 0)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(conNew, dblRec);
                }

             
                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                
                // Focus moves to the next tab stop only while the important notes panel is hidden.
                if (!ImportantNotes.Visible)
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
                }

            }
        }

      
        /// <summary>
        /// Opens the grid entry window for Grid1 and Text2; Changes is passed by reference so the
        /// window can flag edits.
        /// </summary>
        private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        /// <summary>
        /// Btn_Sht and Text1 are matched by position: the index of the clicked button in Btn_Sht
        /// selects the text box it serves, so the two arrays must keep the same order.
        /// </summary>
        private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
        }
        /// <summary>
        /// LstFcs is set to -1 while the pointer is over a shortcut button and reset to 0 when it
        /// leaves.
        /// </summary>
        private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        /// <summary>
        /// Only the button at index 1 in Btn_View does any work. It opens the source record behind
        /// this ledger transaction, chosen by the numeric type code in Text1[9]. For example, code
        /// 7 looks in "aiafrm", codes 11 and 12 go to payable invoices, and any unlisted code just
        /// beeps.
        /// </summary>
        private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection conNew = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                
                // -- View transaction request

                // Identify transaction type
                string strRecNum = string.Empty;
                int intTransReference = 0;
                // The index of the sender in Btn_View is also used at the end to toggle that same
                // button.
                int intButtonIndex = Array.IndexOf(Btn_View, eventSender);

                if (intButtonIndex == 1)
                {
                    // -- Locate transaction as per type, then open it
                    intTransReference = (int) MBString.Str_Num_Val(Text1[9].Text);

                    switch (intTransReference)
                    {
                        case 5:
                        case 6:
                            // Each case asks MiddleMan for the RecNum field of its source table,
                            // passing Text1[31] and the "lgrrec" column. An empty string means no
                            // match, which leads to the message in the else branch.
                            strRecNum = MiddleMan.GetField(conNew, "acrinv", "RecNum", Text1[31].Text, "lgrrec");
                            if (strRecNum.Length > 0)
                            {
                                // If the job security check on the source record fails, the
                                // handler returns at once. That skips both the form opening and
                                // the button toggle at the end.
                                if (!VerifiedJobSecurityAccesOnSource("acrinv", MBString.Str_Num_Val(strRecNum))) return;
                                // DlgDrl receives the record number before Frm_Shw_Tbl is called,
                                // so it is already set when the table's form opens.
                                GlobalConstants.DlgDrl = strRecNum;
                                FormManager.Frm_Shw_Tbl("acrinv");
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Receivable Invoices table.");
                            }
                            break;
                        case 7:
                            strRecNum = MiddleMan.GetField(conNew, "aiafrm", "RecNum", Text1[31].Text, "lgrrec");
                            if (strRecNum.Length > 0)
                            {
                                if (!VerifiedJobSecurityAccesOnSource("aiafrm", MBString.Str_Num_Val(strRecNum))) return;
                                GlobalConstants.DlgDrl = strRecNum;
                                FormManager.Frm_Shw_Tbl("aiafrm");
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Progress Billing table.");
                            }
                            break;
                        case 8:
                            strRecNum = MiddleMan.GetField(conNew, "untbll", "RecNum", Text1[31].Text, "lgrrec");
                            if (strRecNum.Length > 0)
                            {
                                if (!VerifiedJobSecurityAccesOnSource("untbll", MBString.Str_Num_Val(strRecNum))) return;
                                GlobalConstants.DlgDrl = strRecNum;
                                FormManager.Frm_Shw_Tbl("untbll");
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Unitary Billing table.");
                            }
                            break;
                        // Type 26 goes to the payable invoice only when Text1[8] holds a positive
                        // number; otherwise nothing happens and there is no beep.
                        case 26:
                            if (MBString.Str_Num_Val(Text1[8].Text) > 0)
                            {
                                GoToAPInvoice();
                            }
                            break;
                        case 11:
                        case 12:
                            GoToAPInvoice();
                            break;
                        case 16:
                        case 17:
                            strRecNum = MiddleMan.GetField(conNew, "payrec", "RecNum", Text1[31].Text, "lgrrec");
                            if (strRecNum.Length > 0)
                            {
                                GlobalConstants.DlgDrl = strRecNum;
                                FormManager.Frm_Shw_Tbl("payrec");
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Payroll Records table.");
                            }
                            break;
                        case 22:
                            strRecNum = MiddleMan.GetField(conNew, "srvinv", "RecNum", Text1[31].Text, "lgrrec");
                            if (strRecNum.Length > 0)
                            {
                                GlobalConstants.DlgDrl = strRecNum;
                                FormManager.Frm_Shw_Tbl("srvinv");
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Service Invoices table.");
                            }
                            break;
                        case 23:
                            strRecNum = MiddleMan.GetField(conNew, "invalc", "RecNum", Text1[31].Text, "lgrrec");
                            if (strRecNum.Length > 0)
                            {
                                GlobalConstants.DlgDrl = strRecNum;
                                FormManager.Frm_Shw_Tbl("invalc");
                            }
                            else
                            {
                                MBMessageBox.mbMsgBox("Unable to locate matching record in Inventory Allocations table.");
                            }
                            break;
                        // Unrecognised transaction types get an audible beep instead of a message.
                        default:
                            System.Media.SystemSounds.Beep.Play();
                            break;
                    }
                }

                // The button is switched off and straight back on, so it ends up enabled on every
                // path that reaches this point.
                Btn_View[intButtonIndex].Enabled = false;
                Btn_View[intButtonIndex].Enabled = true;
            }
        }

        /// <summary>
        /// Opens the payable invoice linked to this transaction, using its own connection. The
        /// return after opening the form keeps the not-found message for the case where no RecNum
        /// came back. A failed security check also returns without a message.
        /// </summary>
        private void GoToAPInvoice()
        {
            using (NorveTor.SQL.Connection conNew = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string strRecNum = MiddleMan.GetField(conNew, "acpinv", "RecNum", Text1[31].Text, "lgrrec");
                if (strRecNum.Length > 0)
                {
                    if (!VerifiedJobSecurityAccesOnSource("acpinv", MBString.Str_Num_Val(strRecNum))) return;
                    GlobalConstants.DlgDrl = strRecNum;
                    FormManager.Frm_Shw_Tbl("acpinv");
                    return;
                }
                MBMessageBox.mbMsgBox("Unable to locate matching record in Payable Invoices table.");
            }
        }

       
        /// <summary>
        /// Same positional pairing as Btn_Sht: the index of the clicked button in Btn_Wnd picks the
        /// Text1 box that the lookup window fills.
        /// </summary>
        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)],ref Changes);
        }
        /// <summary>
        /// LstFcs follows the pointer over lookup buttons in the same way as for the shortcut
        /// buttons.
        /// </summary>
        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }
        /// <summary>
        /// Despite its name, this checks the Reverse checkbox. A nonzero record number in Text1[0]
        /// means a saved transaction, so a check placed on Reverse there is removed again after the
        /// message. A new record has 0 and may be reversed.
        /// </summary>
        private void Check1_Click(Object eventSender, EventArgs eventArgs)
        {
            if (MBString.Str_Num_Val(Text1[0].Text) > 0 && Reverse.CheckState != System.Windows.Forms.CheckState.Unchecked)
            {
                MBMessageBox.mbMsgBox("Only new transactions can be reversed!");
                Reverse.CheckState = System.Windows.Forms.CheckState.Unchecked;
                // -- Only can reverse new transactions
            }
        }
        /// <summary>
        /// Routing CheckStateChanged through the click handler makes keyboard and programmatic
        /// changes pass the same reversal rule.
        /// </summary>
        private void Check1_CheckStateChanged(Object eventSender, EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        private void Check1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            // Enter is turned into a Tab keystroke so that it moves focus to the next control.
            int KeyAscii = eventArgs.KeyChar;
            // -- Next tab
            if (KeyAscii == (int)Keys.Enter)
            {
                SendKeys.Send("{TAB}");
            }

            // -- Forget that key stroke
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            // The possibly changed character is written back to the event.
            eventArgs.KeyChar = (char)(KeyAscii);
        }
        private void Check1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            // While field history is being shown, every key is swallowed so the values cannot be
            // edited; F12 on a checkbox that has change history opens that field's history for the
            // current transaction number.
            if (IsShowingFieldHistory)
            {
                var checkbox = ((ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox)eventSender);
                if (checkbox.HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                { 
                    var ctl = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, ctl.DataField, "Transaction", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Any click or selection change in a combo marks the record as changed with -1, so the
        /// unsaved-changes prompt will appear on leaving the record.
        /// </summary>
        private void combo_Click(Object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }
        private void combo_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            combo_Click(eventSender, eventArgs);
        }
        private void combo_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc((System.Windows.Forms.Control)eventSender);
        }

        private void combo_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Field history mode takes priority: F12 opens the history of a combo that has change
            // history, and every key is consumed.
            if (IsShowingFieldHistory)
            {
                var combobox = (VbxComboBox)eventSender;
                if (combobox.HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                {
                    var ctl = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, ctl.DataField, "Transaction", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            // In security display mode every key except F7 is consumed before the normal combo key
            // handling can run.
            if (IsShowingSecurity && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            // KeyCode is passed by reference, but its value after the call is not used here.
            FormManager.Frm_Cmb_Dwn((VbxComboBox)eventSender, ref KeyCode);
            if (IsShowingSecurity)
            {
                // After F7 has been processed in security mode, the combo's security indicator is
                // refreshed.
                FormManager.UpdateSecurityIndicator((VbxComboBox)eventSender);
            }
        }
        private void combo_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Cmb_Prs may change the character; a zero result means the keystroke is dropped.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = (char)(KeyAscii);
        }
        private void Frm1_3_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate value of -1 is a one-shot flag: this activation is ignored and the
            // flag is reset to 0 so later activations are not.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }
        
        /// <summary>
        /// Clears the form for a new transaction. Unlike the No answer in Btn_Dta, a No answer here
        /// falls through without zeroing Changes first; Changes is reset further down anyway.
        /// </summary>
        private void New_Rcd()
        {
            int Response = FormManager.Frm_Ext_Msg(Changes);
            switch (Response)
            {
                case (int)System.Windows.Forms.DialogResult.Cancel:
                    return;
                case (int)System.Windows.Forms.DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            // Combo1 is emptied and refilled with the same two status items that Frm1_3_Load adds,
            // so it holds exactly those two after each new record.
            Combo2.Visible = true;
            Combo1.Items.Clear();

            Combo1.Items.Add("1 - Open");
            Combo1.Items.Add("2 - Cleared");

            Combo1.Enabled = true;
            // Redraw is off while the form and grid are cleared, so the grid is repainted once at
            // the end and not row by row.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            ImportantNotes.Visible = false;
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            // The job cost and equipment cost child forms are cleared and hidden, and their Tag
            // and defaults flag are reset, so their defaults are fetched again for the next
            // transaction.
            if (LgrCst != null)
            {
                LgrCst.Tag = "";
                FormManager.Frm_Clr_Frm(LgrCst, ref Changes);
                LgrCst.Visible = false;
                LgrCst.hasRetrievedDefaults = false;
            }
            if (LgrEqp != null)
            {
                LgrEqp.Tag = "";
                FormManager.Frm_Clr_Frm(LgrEqp, ref Changes);
                LgrEqp.Visible = false;
                LgrEqp.hasRetrievedDefaults = false;
            }
            using (NorveTor.SQL.Connection conNew = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The posting period comes from the date in Text1[2] when one is present; an empty
                // date falls back to the company default period.
                if (Text1[2].Text.Length > 0)
                    SetPeriodFromDate(conNew);
                else
                    SetPeriodToCompanyDefault(conNew);
            }
            // Field history starts empty for a new record, and the history menus stay disabled
            // until a saved record is displayed.
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

            // Text1[9] is given the default type code "3", the same value Frm1_3_Load sets.
            Text1[9].Text = "3";
            TmpPthDta = "";
            CstMsg = 0;
            EqpMsg = 0;
            Changes = 0;
            Mnu_Source.Enabled = false;
            Mnu_EqpRev.Enabled = false;
            Btn_View[1].Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Delete.Enabled = false;
            Mnu_Period.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            SetIs1099AmountEditable();
            EntDta = "";
            modblnPostingDateWarningDisplayed = false;
            Mnu_ViewSummaryPayrollPostingLog.Enabled = false;
            // If a transaction was being voided, the saved period and year are put back on the
            // toolbar's period button. This must happen before _transactionToVoid is cleared on
            // the next lines.
            if (_transactionToVoid != null && _transactionToVoid.RecordNumber > 0)
            {
                mbToolBar1.SetPostingPeriodOnButton(_lastPeriodSet, _lastPostingYearSet);
            }

            _transactionToVoid = null;
            _transactionDisplayed = null;
            _userCanEditPostedRecord = false;
            _displayedTransactionNumber = string.Empty;
            
        }

        /// <summary>
        /// Sets up the form once. ThsFle must be "lgrtrn" before Frm_Frm_Lod receives it and before
        /// any navigation calls use it.
        /// </summary>
        private void Frm1_3_Load(Object eventSender, EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            this.ThsFle = "lgrtrn";
            Combo1.Items.Add("1 - Open");
            Combo1.Items.Add("2 - Cleared");

            // Combo2 gets its transaction kinds by product edition, with "Cheque" for Canada;
            // other editions leave it empty.
            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                Combo2.Items.Add("0 - Adjustment");
                Combo2.Items.Add("1 - Check");
                Combo2.Items.Add("2 - Deposit");
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                Combo2.Items.Add("0 - Adjustment");
                Combo2.Items.Add("1 - Cheque");
                Combo2.Items.Add("2 - Deposit");
            }

            // The designer caption is kept so that Resize can rebuild the window title from it at
            // any width.
            formBasicCaption = this.Text;
            
            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            // Save, void and period permissions are copied from global state into form fields when
            // the form loads.
            FrmSave = GlobalConstants.PmSave;
            FrmVoid = GlobalConstants.PmVoid;
            FrmPrd = GlobalConstants.PmPrd;
            Text1[9].Text = "3";
            ImportantNotes.SetFonts();
            
            // Each cost child form gets the parent's window handle and name before BackgroundLoad
            // runs.
            LgrCst.mlngParentHandle = this.Handle.ToInt32();
            LgrCst.mstrParentName = this.Name;
            LgrCst.BackgroundLoad();
            LgrCst.Text = "Journal Transaction Job Costs";
            LgrEqp.mlngParentHandle = this.Handle.ToInt32();
            LgrEqp.mstrParentName = this.Name;
            LgrEqp.BackgroundLoad();
            LgrEqp.Text = "Journal Transaction Equipment Costs";
            Btn_View[1].Enabled = false;
            
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Mnu_Source.Enabled = false;
            Mnu_Delete.Enabled = false;
            
            // When editing posted transactions is turned off, the related records menu and the
            // Text1[34] field with its label are hidden.
            if (!GlobalConstants.EditingPostedTransactionsEnabled)
            {
                Mnu_ViewRelatedRecords.Visible = false;
                _Label1_16.Visible = false;
                Text1[34].Visible = false;
            }

            if (GlobalConstants.gblnQAShowHiddenPostingFields)
            {
                Text1[29].Visible = true; //Created Period Year
                Text1[27].Visible = true; //Updated Period Year
            }

            // Supervisors keep the View menu, with record and field history disabled until a
            // record is displayed; for everyone else the whole View menu is removed.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                this.Mnu_ViewRecordHistory.Enabled = false;
                this.Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            Grid1.Redraw = true;

            // Handlers are attached only after the View menu may have been removed, so a removed
            // menu gets none; Frm1_3_Closed detaches them from the same collection.
            foreach (System.Windows.Forms.ToolStripMenuItem menuItem in this.MainMenu1.Items)
            {
                this.AddMenuItemHandlers(menuItem);
            }
                      
            // For Canada the postal code width is reduced before CompressTheForm reads
            // zipCodeTextBoxDesignWidth, and whether a postal code is required is stored for the
            // label layout.
            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                //Moves the layout of the form to make room for larger Canada Postal Code.
                zipCodeTextBoxDesignWidth -= FormManager.PostalCodeTextBoxSizeReductionForCanada;
                FormManager.AdjustStateAndZipCodeTextboxForCanada(this.Text1[13], Text1[12]);
                isZipCodeRequired = FormManager.IsZipCodeRequired(this.Text1[12]);
            }

            // Changes is reset after all setup so that filling controls during load does not count
            // as user edits.
            Changes = 0;

            StatusBar1.Items[1].Text = "";

            using (NorveTor.SQL.Connection conNew = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                SetPeriodFromDate(conNew);
            }
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }
        /// <summary>
        /// Only user, Windows shutdown and Task Manager closes ask about unsaved changes; other
        /// close reasons close without the prompt. Cancel, or a save that leaves Changes nonzero,
        /// stops the form from closing.
        /// </summary>
        private void Frm1_3_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;
            switch (UnloadMode)
            {
                case System.Windows.Forms.CloseReason.WindowsShutDown:
                case System.Windows.Forms.CloseReason.UserClosing:
                case System.Windows.Forms.CloseReason.TaskManagerClosing:
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        // Cancel Form Closing
                        case (int)System.Windows.Forms.DialogResult.Cancel:
                            eventArgs.Cancel = true;
                            return;
                        // Save changes made to this record
                        case (int)System.Windows.Forms.DialogResult.Yes:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes != 0)
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Layout is skipped while components are still initialising, because the design width
        /// fields and controls may not be ready yet.
        /// </summary>
        private void Frm1_3_Resize(Object eventSender, EventArgs eventArgs)
        {
            if (isInitializingComponent) return;
            // Redraw is off only while the grid scroll layout is recalculated; the rest of the
            // reflow follows after.
            Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
            CompressTheForm();
            // The title is recomputed from the stored basic caption, so repeated resizes do not
            // build on a title that was already shortened.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// Reflows the header and footer from how far the form is narrower than its design width.
        /// For example, a design width of 1000 and a current width of 900 give a reduction of 100.
        /// First column boxes then shrink by 50 and footer boxes by 20. A form wider than its
        /// design width gives a negative reduction, so the boxes grow.
        /// </summary>
        private void CompressTheForm()
        {
            // -- Resize the form as it's width changes.
            var widthReduction = formDesignWidth - this.Width;
            Text1[1].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[2].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[7].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[17].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[18].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[14].Width = textBoxDesignWidth - widthReduction / 2;
            Combo2.Width = textBoxDesignWidth - widthReduction / 2;
            Text1[8].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[3].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[4].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[5].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[6].Width = textBoxDesignWidth - widthReduction / 2;
            Text1[10].Width = textBoxDesignWidth - widthReduction / 2;
            // The postal code box shrinks from its own design width, which is smaller for Canada.
            Text1[12].Width = zipCodeTextBoxDesignWidth - widthReduction / 2;

            //Adjust width and position of the second set of text boxes
            int xBeforeColumnTwo = this.Text1[1].Left + this.Text1[1].Width + spaceBeforeColumnTwo;
            this.Text1[8].Left = xBeforeColumnTwo;
            this.Text1[3].Left = xBeforeColumnTwo;
            this.Text1[4].Left = xBeforeColumnTwo;
            this.Text1[5].Left = xBeforeColumnTwo;
            this.Text1[6].Left = xBeforeColumnTwo;
            this.Text1[10].Left = xBeforeColumnTwo;
            this.Text1[13].Left = xBeforeColumnTwo;
            // The postal code box is right-aligned to the right edge of Text1[10].
            this.Text1[12].Left = this.Text1[10].Right - Text1[12].Width;
            FormManager.ResizeLabelForZipCodeTextBoxForCanada(this.Text1[13], Text1[12], isZipCodeRequired);

            //Adjust position of the third set of text boxes

            int xBeforeColumnThree = Text1[8].Left + Text1[8].Width + spaceBeforeColumnThree;
            Combo1.Left = xBeforeColumnThree + comboBoxOffset;
            Check1.Left = xBeforeColumnThree;
            chkCardActive.Left = xBeforeColumnThree;
            chkCardCleared.Left = xBeforeColumnThree;
            Reverse.Left = xBeforeColumnThree;

            // These Y values centre the checkboxes vertically on rows Text1[4] and Text1[6].
            int checkBoxesY = Text1[4].Top + (Text1[4].Height - Check1.PreferredSize.Height) / 2;   
            int cardClearedY = Text1[6].Top + (Text1[6].Height - chkCardCleared.PreferredSize.Height) / 2;

            // WinForms does not let Width go below MinimumSize, so equal widths mean column one
            // can shrink no further. The checkboxes then switch to a fixed two-line height and a
            // narrower width of 50 pixels times the DPI factor, so their text wraps. Check1 moves
            // up and chkCardCleared moves down by half a line to keep them centred on their rows.
            if (Text1[1].Width == Text1[1].MinimumSize.Width)
            { 
                this.Combo1.Width = comboBoxCompressedWidth;

                this.Check1.AutoSize = false;
                this.Check1.Height = Check1.PreferredSize.Height * 2;
                this.Check1.Width = Check1.PreferredSize.Width - (int)(50 * GlobalConstants.dpiFactor);
                this.Check1.Top = checkBoxesY - Check1.PreferredSize.Height / 2;

                this.chkCardActive.AutoSize = false;
                this.chkCardActive.Height = Check1.PreferredSize.Height * 2;
                this.chkCardActive.Width = Check1.PreferredSize.Width - (int)(50 * GlobalConstants.dpiFactor);

                this.chkCardCleared.AutoSize = false;
                this.chkCardCleared.Height = Check1.PreferredSize.Height * 2;
                this.chkCardCleared.Width = Check1.PreferredSize.Width - (int)(50 * GlobalConstants.dpiFactor);
                this.chkCardCleared.Top = cardClearedY + chkCardCleared.PreferredSize.Height / 2;
            }
            else
            {
                // Above the minimum width, the checkboxes size themselves again, return to their
                // centred rows and Combo1 gets back its design width.
                this.Check1.AutoSize = true;
                this.Check1.Top = checkBoxesY;
                this.chkCardActive.AutoSize = true;
                this.chkCardCleared.AutoSize = true;
                this.chkCardCleared.Top = cardClearedY;
                this.Combo1.Width = comboBoxDesignWidth;
            }


            //Footer rows
            Text1[22].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Text1[28].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Text1[11].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Text1[30].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Text1[9].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Text1[25].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Label2[0].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Text1[34].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Label2[1].Width = smallTextBoxDesignWidth - widthReduction / 5;
            Text1[31].Width = smallTextBoxDesignWidth - widthReduction / 5;

            //Adjust position of the second footer column
            int xBeforeSecondFooterColumn = Text1[28].Right + spaceBetweenFooterColumns;
            Text1[11].Left = xBeforeSecondFooterColumn;
            Text1[30].Left = xBeforeSecondFooterColumn;

            //Adjust position of the third footer column
            int xBeforeThirdFooterColumn = Text1[30].Right + spaceBetweenFooterColumns;
            Text1[9].Left = xBeforeThirdFooterColumn;
            Text1[25].Left = xBeforeThirdFooterColumn;

            //Adjust position of the fourth footer column
            int xBeforeFourthFooterColumn = Text1[25].Right + spaceBetweenFooterColumns;
            Label2[0].Left = xBeforeFourthFooterColumn;
            Text1[34].Left = xBeforeFourthFooterColumn;
            // The labels of the fourth column are right-aligned against the boxes they describe.
            _Label1_16.Left = Text1[34].Left - _Label1_16.Width;
            label4.Left = Label2[0].Left - label4.Width;

            //Adjust position of the last footer column, keeping it inside the grid's right edge
            int xBeforeLastFooterColumn = Text1[34].Right + spaceBetweenFooterColumns;
            // The last column is pulled left when it would end past Grid1.Right minus a margin of
            // 12 times dpiFactor. For example, with Grid1.Right 980, factor 1 and a width of 100,
            // a start of 900 would end at 1000, beyond 968, so it moves to 868.
            if (xBeforeLastFooterColumn + Text1[31].Width > Grid1.Right - (int)(12 * GlobalConstants.dpiFactor))
            {
                xBeforeLastFooterColumn = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Text1[31].Width;
            }
            Label2[1].Left = xBeforeLastFooterColumn;
            Text1[31].Left = xBeforeLastFooterColumn;
            label3.Left = Label2[1].Left - label3.Width;
        }

        /// <summary>
        /// Tear-down mirrors Frm1_3_Load: menu handlers are removed, popup and _dropMan are
        /// disposed, global registration is released, and both cost child forms are closed and
        /// their references set to null.
        /// </summary>
        private void Frm1_3_Closed(Object eventSender, EventArgs eventArgs)
        {
            foreach (System.Windows.Forms.ToolStripMenuItem menuItem in this.MainMenu1.Items)
            {
                this.RemoveMenuItemHandlers(menuItem);
            }

            popup.Dispose();
            _dropMan.Dispose();
            FormManager.Frm_Unl_Glb(this);
            // -- Cleanup Job Cost Resources
            LgrCst.Close();
            LgrEqp.Close();
            LgrCst = null;
            LgrEqp = null;
        }

        /// <summary>
        /// After a column resize, Btn_Gtx[1] and Text2 are aligned with Grid1 again.
        /// </summary>
        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }
        /// <summary>
        /// A header double-click sorts Grid1; the Cancel flag from the sort is not checked
        /// afterwards. The multi-selection is then cleared and the current row and header cells
        /// repainted.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            bool Cancel = false;
            GridManager.Grd_Srt(Grid1, false, ref Cancel);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

    }
}
