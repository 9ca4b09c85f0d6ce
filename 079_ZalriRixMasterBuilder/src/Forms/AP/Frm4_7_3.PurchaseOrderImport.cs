/*
 * Fills the entry form from a purchase order and guards entry around it. Imp_Pch finds the order
 * number typed in Text1[9] through Fnd_Ord and copies the order's vendor, job, phase and
 * description into the header fields. It turns each order line into a tab-separated grid row and
 * may add a sales tax row, then recomputes totals with Dsp_Ttl and warns about duplicate invoice
 * numbers and about orders under review or in dispute. Other code reads the state it leaves in
 * PORec, POBal, TaxDist, taxablePOLines and VendorDuplicateInvoiceWarned. While security view is
 * on, tracked in IsShowingSecurity, the key handlers swallow input until the user leaves that
 * mode.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PelraRo.Licensing.Proxy;
using PelraRo.Licensing.Proxy.Service;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.DocumentManagement;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Common.SecurityMessage;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.EventHandling;
using ZalriRix.MasterBuilder.Forms.Common.AccountingDateHelper;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.Messaging.MessageHandling;
using ZalriRix.Messaging.LicensingMessages;
using ZalriRix.MasterBuilder.Forms.Common.IconsXp;
using ZalriRix.PayablesManagement.BusinessLogic.AtrixIntegration;
using ZalriRix.PayrollTaxManagement.BusinessLogic;
using ZalriRix.AtrixIntegration;
using ZalriRix.BusinessLogic.Extensions;
using ZalriRix.Extensibility;
using ZalriRix.Extensibility.Events;
using ZalriRix.Extensibility.Utilities;
using ZalriRix.Foundation;
using ZalriRix.Foundation.FormsFramework;
using ZalriRix.Foundation.Implementation;
using ZalriRix.BusinessLogic.Generated;
using ZalriRix.JobTransactionManagment.BusinessLogic.Payroll;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_7_3 : VbxForm
    {
        #region Methods
        #region Public
        /// <summary>
        /// Checks for a positive value in Text1[15] while the use tax amount in Text1[63] is zero.
        /// Returns true only after the user declines to save, with focus moved to Text1[63].
        /// Returns false when there is nothing to warn about or the user answers Yes.
        /// </summary>
        private bool FixMissingUseTaxAmount()
        {
            string dataField = Text1[15].Text;

            if (Str_Num_Val(dataField) > 0 && Str_Num_Val(Text1[63].Text) == 0)
            {
                // The second argument tells the field description lookup whether the Contractor
                // edition is running, so the message can name the field for the current edition.
                var description = MiddleMan.GetFieldDescription("acpinv.usedst", GateKeeper.GetProductEdition() == ProductEdition.Contractor);

                // Any result other than Yes is handled as a refusal to save.
                if (MBMessageBox.mbMsgBox("Reminder: The invoice has a " + description +
                                          " entered but no use tax amount. Do you want to save this record anyway?\n\n" +
                                          "Click 'Yes' to save the record without added use tax.\n\n" +
                                          "Click 'No' to stop and add the use tax amount before saving.",
                                          (uint)MessageBoxButtons.YesNo | (uint)MessageBoxIcon.Question, "") != (int)DialogResult.Yes)
                {
                    FormManager.Frm_Set_Fcs(Text1[63]);
                    // DoEvents lets the focus change be processed before the method returns.
                    Application.DoEvents();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calculates the sales tax amount by searching through the grid looking for a description field containing
        /// the string sales tax and returns the amount from within the grid.
        /// </summary>
        private decimal GetSalesTax()
        {
            // The scan runs from the last used row given by Fnd_Lst up to row 1, so when several
            // descriptions mention sales tax, the lowest row wins. Row 0 is never examined. The
            // test ignores case because the description is upper-cased first. The result is 0 when
            // no row matches.
            int lines = GridManager.Fnd_Lst(Grid1);
            decimal saleTax = 0;

            for (int i = lines; i >= 1; i--)
            {
                if (Grid1.get_TextMatrix(i, 2).ToUpper().IndexOf("SALES TAX") >= 0)
                {
                    saleTax = Str_Num_Val(Grid1.get_TextMatrix(i, 7));
                    break;
                }
            }

            return saleTax;
        }

        /// <summary>
        /// Returns the grid row whose description contains the string sales tax, or 0 when there is none.
        /// </summary>
        private int GetSalesTaxRow()
        {
            // This uses the same bottom-up scan as GetSalesTax, so both methods always land on the
            // same row. Imp_Pch relies on this to change the quantity of the row whose amount it
            // has just tested.
            int lines = GridManager.Fnd_Lst(Grid1);

            for (int i = lines; i >= 1; i--)
            {
                if (Grid1.get_TextMatrix(i, 2).ToUpper().IndexOf("SALES TAX") >= 0)
                {
                    return i;
                }
            }

            return 0;
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs after the menu item's check state has changed. Checked means enter security view
        /// and unchecked means leave it.
        /// </summary>
        void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                // Unsaved changes must be settled first, and each bullet line of the prompt starts
                // with the character built from code 8226.
                if (Changes != 0)
                {
                    char rightChar = System.Convert.ToChar(8226);
                    string strMessage = "This record contains unsaved changes. Do you want to save these changes before viewing security?" +
                        "\n\n   " + rightChar + " Click Yes to save your changes." +
                        "\n   " + rightChar + " Click No to discard your changes." +
                        "\n   " + rightChar + " Click Cancel to return to the record without viewing security.";

                    DialogResult x = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox((strMessage).ToString(), (uint)MessageBoxButtons.YesNoCancel);

                    if (x == DialogResult.Yes)
                    {
                        // Yes runs the normal save. If validation stops the save, Changes stays
                        // nonzero, and that is treated like Cancel.
                        Mnu_Save.PerformClick();

                        // Check for validation error on save that cancelled the save or disktype event.
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (x == DialogResult.No)
                    {
                        // No marks the record as unchanged before the new-record menu action runs,
                        // so the pending edits are dropped.
                        Changes = 0;
                        Mnu_New.PerformClick();
                    }
                    else
                    {
                        // Cancel unchecks the menu item so the form stays in normal entry mode.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                // Reached when there were no pending changes, or once they have been saved or
                // discarded.
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
            }

        }

        void Frm4_7_3_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                // On KeyDown only the Space key is checked, and it is blocked without a message.
                // The prompt is left to KeyPress.
                eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }
        }

        void Frm4_7_3_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Every typed character arrives here with Keys.None (0) as its code, so the 118
            // exemption in BlockKeyEntry never applies on this path.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true); 
        }

        /// <summary>
        /// Returns true, meaning the key should be swallowed, whenever security view is on and the
        /// code is not 118. With showMessage set, it first offers to leave the mode. A Yes answer
        /// clicks the view-security item, but the current key is still swallowed. Outside security
        /// view nothing is blocked.
        /// </summary>
        bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingSecurity && KeyAscii != 118)
            {
                if (showMessage)
                {
                    if (MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\n" +
                                                "Do you want to exit this mode and return to normal entry mode?",
                                                (uint)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                    {
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Warns once per vendor and invoice number pair. The check runs only when
        /// VendorAllowDuplicateInvoice is 0, Text1[5] holds a positive vendor number and this pair
        /// has not already been warned about. Returns true only when the message was actually
        /// shown.
        /// </summary>
        bool WarnedOnDuplicateInvoice(Connection connection)
        {
            if (VendorAllowDuplicateInvoice == 0 &&
                Str_Num_Val(Text1[5].Text) > 0 &&
                DuplicateInvoiceAlreadyWarned() == false)
            {
                // The invoice number is padded to 20 by Str_Pad_Wrd, and its single quotes are
                // doubled so they stay inside the SQL literal. Only invoices with a status below 5
                // count as duplicates.
                string strSql = "Select recnum From AcpInv Where UCase$(InvNum) = '" +
                    Str_Pad_Wrd(Text1[1].Text, 20, false).Replace("'", "''") +
                     " ' and VndNum = " + Str_Num_Val(Text1[5].Text) + " And Status < 5";
                string[] fields = new string[2];
                RowData rows = MiddleMan_Extensions.ReadData(connection, strSql);
                // Only the first matching invoice is reported.
                List<string> results = rows.GetFieldData();
                if (results.Count > 0)
                {
                    // As in Fnd_Ord, the first selected column, recnum, is read from index 1 of
                    // the converted row.
                    fields = results[0].ConvertToStringArray();
                    MBMessageBox.mbMsgBox("An invoice already exists for this vendor with the " +
                                                "same invoice number (Invoice# " + Text1[1].Text + ") on Invoice Record# " +
                                                fields[1] + ".", (uint)MessageBoxIcon.Exclamation);
                    // The key joins the vendor number and the padded invoice number with a bar.
                    // For example, vendor 120 and invoice A1 give "120|" followed by A1 padded to
                    // 20. DuplicateInvoiceAlreadyWarned builds the same string, so both places
                    // must keep the same format.
                    VendorDuplicateInvoiceWarned = Str_Num_Val(Text1[5].Text) + "|" + Str_Pad_Wrd(Text1[1].Text, 20, false);
                    return true;
                }
            }
            return false;
        }

        bool DuplicateInvoiceAlreadyWarned()
        {

            // An empty key means no warning has been given yet. Otherwise the stored key must
            // match the current vendor and padded invoice number exactly, so changing either one
            // allows a new warning.
            if (VendorDuplicateInvoiceWarned.Length > 0)
            {
                if (VendorDuplicateInvoiceWarned == (Str_Num_Val(Text1[5].Text) + "|" + Str_Pad_Wrd(Text1[1].Text, 20, false)))
                {
                    return true;
                }
            }
            return false;
        }

        void SetPeriodFromDate(Connection connection)
        {
            // The toolbar posting period is derived from the date text in Text1[2] by FormManager.
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);            
        }

        void SetPeriodToCompanyDefault(Connection connection)
        {
            // The toolbar is reset to the ledger default period in the current fiscal year only
            // when UsePeriodSetFromDate is on. Otherwise the toolbar is left unchanged.
            if(GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }
        void ImportantNotes_VisibleChanged(object sender, System.EventArgs e)
        {
            // When the notes panel becomes hidden while focusOnImportantNotes is set, focus moves
            // to the next tab stop.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Builds the note text from Text1[33] and existingNotes through GetImportantNotes. An
        /// empty Text1[33] or an empty result hides the panel, which raises VisibleChanged and can
        /// move focus. A non-empty result goes to SetText, and this method never sets Visible to
        /// true itself.
        /// </summary>
        private void DisplayImportantNote(String existingNotes = "")
        {
            if (String.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            var note = String.Empty;

            note = MBString.GetImportantNotes(Text1[33].Text, existingNotes);

            if (!String.IsNullOrEmpty(note))
            {
                ImportantNotes.SetText(note);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        private void Mnu_SetOverSubcontractWarning_Click(object sender, EventArgs e)
        {
            // The shared DefInstance gets its transaction type before it is shown, so one settings
            // form serves both subcontract and purchase order commitments.
            OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.SubcontractCommitments;
            FormManager.Frm_Shw_Frm(OverBudgetWarningSettings.DefInstance, 1);
        }

        private void Mnu_SetOverPOWarning_Click(object sender, EventArgs e)
        {
            OverBudgetWarningSettings.DefInstance._transactionType = JobWarnings.TransactionType.PurchaseOrderCommitments;
            FormManager.Frm_Shw_Frm(OverBudgetWarningSettings.DefInstance, 1);
        }


        void Mnu_POSalesTax_Click(object sender, EventArgs e)
        {
            string strID = string.Empty;
            // The check mark is flipped first, and the new state is what gets stored.
            Mnu_POSalesTax.Checked = !Mnu_POSalesTax.Checked;
            strID = "M4M7M3POSalesTax";

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        // Saved in MscTbl as "True" or "False" in dtalin, on the row whose dtanme
                        // is the upper-cased ID. Imp_Pch reads Mnu_POSalesTax.Checked to decide
                        // whether the sales tax row is negated.
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_POSalesTax.Checked.ToString(), strID.ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                }
                catch (SQLException exp)
                {
                    // SQL errors are logged and shown to the user, and the menu keeps its new
                    // check state.
                    Log.Exception(exp, "", "");
                    MessageStrings.ShowSQLErrorMessage(exp.Message);
                    return;
                }
            }
        }

        public bool Imp_Pch()
        {
            // Performs a full import, filling the header fields as well as the grid.
            return Imp_Pch(false);
        }
        /// <summary>
        /// Returns true when an order is found and the user has access to its job. With
        /// refreshGridOnly true, the header fields are left alone and only the grid is reloaded.
        /// </summary>
        public bool Imp_Pch(bool refreshGridOnly)
        {

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string DA = string.Empty;
                int lngj = 0;
                string locnme = string.Empty;
                string cmpnme = string.Empty;
                string ctnnme = string.Empty;
                decimal Qtybal = 0;
                decimal PriceBal = 0;
                StringBuilder aryDesp = new StringBuilder();
                string SqlStr = string.Empty;
                string UntDsc = string.Empty;
                string CntNme = string.Empty;
                int sts = 0;
                string Vndnum = string.Empty;
                string Jobnum = string.Empty;
                string Phsnum = string.Empty;
                string Dscrpt = string.Empty;
                bool retVal = false;

                // Passing 4 accepts orders with a status below 4, so statuses 2 and 3 still load
                // and only get a notice further down. PORec is a field and stays set even if the
                // job check below fails.
                PORec = Fnd_Ord(connection, 4);
                if (PORec > 0)
                {
                    retVal = true;
                    RefreshGridFromPO.Enabled = true;

                    Text1[4].Text = string.Empty;
                    Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                    Calculate.Enabled = false;

                    Text1[47].Text = string.Empty;
                    Text1[47].BackColor = Text1[47].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

                    // The values come back tab-separated in the order of the column list. Each
                    // Str_Nxt_Str call consumes the next value from DA, so the reads below must
                    // keep that order.
                    DA = MiddleMan.GetField(connection, "pchord", "vndnum,jobnum,phsnum,dscrpt,status,pchbal,taxdst", PORec.ToString(), "recnum");

                    Vndnum = Str_Nxt_Str(1, ref DA, "\t");
                    Jobnum = Str_Nxt_Str(1, ref DA, "\t");
                    Phsnum = Str_Nxt_Str(1, ref DA, "\t");

                    // Job security is checked before any header field is filled. The early return
                    // leaves PORec set, Text1[4] and Text1[47] cleared, Calculate disabled and the
                    // refresh button enabled.
                    if (GlobalConstants.UserSubjectToJobLevelSecurity && !JobSecurity.HasAccessToJobRecord(Str_Num_Val(Jobnum)))
                    {
                        MBMessageBox.mbMsgBox("You don't have access rights to the job on this purchase order.");
                        return false;
                    }
                    if (refreshGridOnly == false)
                    {
                        Text1[7].Text = Str_Nxt_Str(1, ref DA, "\t");
                    }
                    else
                    {
                        // On a grid refresh the description is still consumed, so that status,
                        // balance and tax distribution are read from the right positions.
                        Str_Nxt_Str(1, ref DA, "\t");
                    }

                    sts = (int)Str_Num_Val(Str_Nxt_Str(1, ref DA, "\t"));

                    POBal = Str_Num_Val(Str_Nxt_Str(1, ref DA, "\t"));
                    // A positive TaxDist later makes the Manufacturing edition add a sales tax
                    // row.
                    TaxDist = Str_Num_Val(Str_Nxt_Str(1, ref DA, "\t"));

                    if(refreshGridOnly == false)
                    {
                        if(Vndnum != "")
                        {
                            Dscrpt = MiddleMan.GetField(connection, "actpay", "vndnme", Vndnum, "recnum");

                            Text1[5].Text = Vndnum + " - " + Dscrpt;
                            Text1[5].BackColor = Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                            Text1[3].Text = Dscrpt;
                            mEntDtaVendorNum = Str_Num_Val(Text1[5].Text);
                            // The vendor fields, including mEntDtaVendorNum, are filled before
                            // GetVndDft and ValidateVendor are called.
                            GetVndDft(connection);
                            ValidateVendor(connection);
                        }
                        if(Jobnum != "")
                        {
                            CntNme = MiddleMan.GetField(connection, "actrec", "jobnme", Jobnum, "recnum");
                            Text1[6].Text = Jobnum + " - " + CntNme;
                            Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        }
                        else
                        {
                            Text1[6].Text = "";
                            Text1[6].BackColor = Text1[6].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        }
                        // Get_Job_Defaults runs whether or not the order has a job.
                        Get_Job_Defaults(connection);
                        if(Phsnum != "")
                        {
                            // The phase name is looked up by phase number and job together.
                            Dictionary<string, string> whereDictionaryArray  =new Dictionary<string, string>();
                            whereDictionaryArray.Add("phsnum", Phsnum);
                            whereDictionaryArray.Add("recnum", Jobnum);
                            UntDsc = MiddleMan.GetField(connection, "jobphs", "phsnme", whereDictionaryArray);
                            Text1[8].Text = Phsnum.Trim() + " - " + UntDsc;
                            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                        }
                        else
                        {
                            Text1[8].Text = "";
                            Text1[8].BackColor = Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
                        }
                    }
                    else
                    {
                        // A refresh clears the grid before the lines are written back. A full
                        // import writes over the grid without clearing it here.
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Clr_Grd(Grid1);
                        DisplayGridCellOverride(true);
                    }
                    // Executes for every PO processed
                    taxablePOLines.Clear();

                    // lngj counts the lines read. The first line goes to grid row 1, so lngj is
                    // also the line's grid row, and that row number is what taxablePOLines
                    // records.
                    lngj = 0;

                    // Lines come back in linnum order. After ConvertToStringArray the columns sit
                    // at indexes 1 to 17 in the order of this list, so rs[1] is prtnum and rs[17]
                    // is taxabl.
                    SqlStr = "Select prtnum,prtdsc,alpnum,untdsc,linqty,rcvdte,cancel,invloc,linprc,lgract,subact,cstcde,csttyp,gstsbj,pstsbj,hstsbj,taxabl From pcorln Where RecNum = " + PORec.ToString() + " Order By pcorln.linnum";

                    string[] rs = new string[18];
                var rows = MiddleMan_Extensions.ReadData(connection, SqlStr);
                List<string> results = rows.GetFieldData();

                foreach (var result in results)
                    {
                        lngj++;
                    rs = result.ConvertToStringArray();
                        aryDesp.Append(rs[1] + "\t");
                        aryDesp.Append(rs[2] + "\t");
                        aryDesp.Append(rs[3] + "\t");
                        aryDesp.Append(rs[4] + "\t");
                        // The open quantity is column 5 minus columns 6 and 7. For example, 10 - 4
                        // - 1 = 5, shown as 5.0000. A zero balance leaves the quantity cell blank.
                        Qtybal = Str_Num_Val(rs[5]) - Str_Num_Val(rs[6]) - Str_Num_Val(rs[7]);
                        if (Qtybal != 0)
                        {
                            aryDesp.Append(Qtybal.ToString("###,###,##0.0000") + "\t");
                        }
                        else
                        {
                            aryDesp.Append("\t");
                        }
                        aryDesp.Append(rs[9] + "\t");
                        // The amount is the open quantity times the price in rs[9], rounded to
                        // cents with halves away from zero. For example, 5 × 12.345 = 61.725 gives
                        // 61.73. A zero balance gives 0.00.
                        PriceBal = Math.Round(Qtybal * Str_Num_Val(rs[9]), 2, MidpointRounding.AwayFromZero);
                        aryDesp.Append(PriceBal.ToString("###,###,##0.00") + "\t");
                    // Manufacturing adds six empty cells and records lines whose taxabl value is
                    // Y, in any case. Contractor adds a blank, the amount again, the retainage
                    // from Text1[45] and three blanks. Both add six cells, so the account cell
                    // that follows lands in the same column. Other editions add nothing, so their
                    // later cells sit six columns further left.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Manufacturing)
                        {
                            aryDesp.Append("\t");
                            aryDesp.Append("\t");
                            aryDesp.Append("\t");
                            aryDesp.Append("\t");
                            aryDesp.Append("\t");
                            aryDesp.Append("\t");
                            if (rs[17].ToUpper() == "Y")
                            {
                                taxablePOLines.Add(lngj);
                            }
                        }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                        {
                            aryDesp.Append("\t");
                            aryDesp.Append(PriceBal.ToString("###,###,#0.00") + "\t");
                            aryDesp.Append(Text1[45].Text + "\t"); // retainage %
                            aryDesp.Append("\t");
                            aryDesp.Append("\t");
                            aryDesp.Append("\t");
                        }
                        // The account, subaccount and location cells show "number - name", with
                        // each name looked up per line. An empty value writes an empty cell so the
                        // later cells stay aligned.
                        if (rs[10] != "")
                        {
                            ctnnme = MiddleMan.GetField(connection, "lgract", "shtnme", rs[10], "recnum");
                            aryDesp.Append(rs[10] + " - " + ctnnme + "\t");
                        }
                        else
                        {
                            aryDesp.Append("\t");
                        }
                        if (rs[11] != "")
                        {
                            // The subaccount name is looked up by subaccount and account together.
                            Dictionary<string, string> whereDictionaryArray  =new Dictionary<string, string>();
                            whereDictionaryArray.Add("recnum", rs[11]);
                            whereDictionaryArray.Add("ctract", rs[10]);
                            cmpnme = MiddleMan.GetField(connection, "lgrsub", "shtnme", whereDictionaryArray);
                            aryDesp.Append(rs[11].Trim() + " - " + cmpnme + "\t");
                        }
                        else
                        {
                            aryDesp.Append("\t");
                        }
                        if (rs[8] != "")
                        {
                            locnme = MiddleMan.GetField(connection, "invloc", "locnme", rs[8], "recnum");
                            aryDesp.Append(rs[8] + " - " + locnme + "\t");
                        }
                        else
                        {
                            aryDesp.Append("\t");
                        }
                        // The GST, PST and HST flags fill alternate cells after two blanks. The
                        // HST cell ends the row with \r instead of a tab.
                        aryDesp.Append("\t");
                        aryDesp.Append("\t");
                        aryDesp.Append(rs[14] + "\t"); // gst
                        aryDesp.Append("\t");
                        aryDesp.Append(rs[15] + "\t"); // Pst
                        aryDesp.Append("\t");
                        aryDesp.Append(rs[16] + "\r"); // hst
                    }
                    // All the rows built above are written to the grid in a single Grd_Put call.
                    GridManager.Grd_Put(Grid1, 1, 0, 1, 0, aryDesp.ToString());

                    if (GateKeeper.GetProductEdition() == ProductEdition.Manufacturing)
                    {
                        // The tax row goes right after the last line, at lngj + 1, and a row is
                        // added when the grid has none there. For example, 3 lines in a grid of 4
                        // rows (0 to 3) give 4 > 3, so one row is added.
                        if (TaxDist > 0)
                        {
                            if (lngj + 1 > Grid1.Rows - 1)
                            {
                                GridManager.Grd_Add(Grid1);
                            }

                            // The ledger setup is reloaded into LedgerProps so that the LgrDed
                            // entries and POTaxSub used below are current.
                            LedgerSetup.GetLedgerSetUp(connection,
                                                        ref LedgerProps.LgrDed,
                                                        ref LedgerProps.FiscalYearEnd,
                                                        ref LedgerProps.DefaultPeriod,
                                                        ref LedgerProps.VerifyPeriod,
                                                        ref LedgerProps.LgrLow,
                                                        ref LedgerProps.LgrHgh,
                                                        ref LedgerProps.LowLgr,
                                                        ref LedgerProps.HghLgr,
                                                        ref LedgerProps.POTaxSub,
                                                        ref LedgerProps.DirCostSub,
                                                        ref LedgerProps.OvrCstSub,
                                                        ref LedgerProps.RequireCostTypeOnExpenseAccount,
                                                        ref LedgerProps.UseTaxPayable,
                                                        ref LedgerProps.UseTaxWIP,
                                                        ref LedgerProps.UseTaxDirectCost,
                                                        ref LedgerProps.UseTaxOverheadCost,
                                                        ref LedgerProps.UseTaxEquipmentCost,
                                                        ref LedgerProps.RequireUseTaxExpensePostingAccounts
                                                        );

                            Grid1.set_TextMatrix(lngj + 1, 2, "Sales Tax");
                            // The tax row gets a quantity of 1.0000, and its amount is not set at
                            // this point.
                            Grid1.set_TextMatrix(lngj + 1, 5, "1.0000");

                            // If row 1's account in column 14 is positive and equals LgrDed[3],
                            // the tax row uses LgrDed[22] as its account when that is above zero,
                            // and POTaxSub as its subaccount when that is above zero. Otherwise it
                            // copies row 1's account and subaccount.
                            decimal gstRev = Str_Num_Val(Grid1.get_TextMatrix(1, 14));
                            if ( gstRev > 0 && gstRev == LedgerProps.LgrDed[3])
                            {
                                if (LedgerProps.LgrDed[22] > 0)
                                {


                                    Grid1.set_TextMatrix(lngj + 1, 14, LedgerProps.LgrDed[22] + " - " + MiddleMan.GetField(connection, "lgract", "shtnme", LedgerProps.LgrDed[22].ToString(), "recnum"));

                                    if (LedgerProps.POTaxSub > 0)
                                    {
                                        Dictionary<string, string> whereDictionaryArray = new Dictionary<string, string>();
                                        whereDictionaryArray.Add("recnum", LedgerProps.POTaxSub.ToString());
                                        whereDictionaryArray.Add("ctract", LedgerProps.LgrDed[22].ToString());
                                        Grid1.set_TextMatrix(lngj + 1, 15, LedgerProps.POTaxSub + " - " + MiddleMan.GetField(connection, "lgrsub", "shtnme", whereDictionaryArray));
                                    }
                                }
                            }
                            else // Just copy the PO Tax settings
                            {
                                Grid1.set_TextMatrix(lngj + 1, 14, Grid1.get_TextMatrix(1, 14));
                                Grid1.set_TextMatrix(lngj + 1, 15, Grid1.get_TextMatrix(1, 15));
                            }
                        }
                    // Reset on every Manufacturing import, whether or not a tax row was added.
                    blnSkipSalesTax = false;
                    }
                    // Totals are recomputed here, before Text1[25] is tested below.
                    Dsp_Ttl();

                    //Negate Sales tax if PO Sales Tax No
                    if (GateKeeper.GetProductEdition() == ProductEdition.Manufacturing && Mnu_POSalesTax.Checked == false)
                    {
                        // With the PO sales tax option off, a positive sales tax amount together
                        // with a negative Text1[25] sets the tax row's quantity to -1.0000.
                        decimal sales = GetSalesTax();
                        if (sales > 0 && Str_Num_Val(Text1[25].Text) < 0)
                        {
                            int salesTaxRow = GetSalesTaxRow();
                            if (salesTaxRow > 0)
                            {
                                Grid1.set_TextMatrix(salesTaxRow, 5, "-1.0000");
                            }
                        }
                    }

                    // The return value is not used here. The call only shows the warning once per
                    // vendor and invoice pair.
                    WarnedOnDuplicateInvoice(connection);


                    // Statuses 2 and 3 only produce a notice. The import still completes and
                    // returns true.
                    switch (sts)
                    {
                        case 2:
                            MBMessageBox.mbMsgBox("The purchase order you are trying to invoice is under review.");
                            break;
                        case 3:
                            MBMessageBox.mbMsgBox("The purchase order you are trying to invoice is in dispute.");
                            break;

                    }

                    // set focus to correct spot
                    if (refreshGridOnly == false)
                    {
                        CheckForExpiredVendorCertificates(connection);

                        // Focus goes to the first spot that still needs input, in this order:
                        // invoice number, then Text1[2], then the job if the order had none. Next
                        // comes the phase, unless UsrSkp is set on its data field's properties,
                        // and otherwise Text1[7].
                        if (string.IsNullOrEmpty(Text1[1].Text))
                        {
                            FormManager.Frm_Set_Fcs(Text1[1]);
                        }
                        else if (string.IsNullOrEmpty(Text1[2].Text))
                        {
                            FormManager.Frm_Set_Fcs(Text1[2]);
                        }
                        else if (Jobnum.Length == 0)
                        {
                            FormManager.Frm_Set_Fcs(Text1[6]);
                        }
                        else if (Phsnum.Length == 0)
                        {
                            string DF = Text1[8].DataField;
                            var prps = MiddleMan.Dbs_Get_Prp_New(DF);
                            if (prps.UsrSkp == 0)
                            {
                                FormManager.Frm_Set_Fcs(Text1[8]);
                            }
                            else
                            {
                                FormManager.Frm_Set_Fcs(Text1[7]); // skip phs
                            }
                        }
                        else
                        {
                            FormManager.Frm_Set_Fcs(Text1[7]);
                        }
                        // Grid1_EnterCell is called directly so the grid's cell-entry handling
                        // runs after the load.
                        this.Grid1_EnterCell(Grid1, new EventArgs());
                    }
                    else
                    {
                        FormManager.Frm_Set_Fcs(Grid1);
                    }
                }
                else
                {
                    // Also reached when Text1[9] is empty or the order's status is 4 or higher,
                    // because Fnd_Ord then returns 0.
                    MBMessageBox.mbMsgBox("The purchase order is closed or was not found. If the purchase order is closed, reopen it, and then continue applying invoices.");
                    retVal = false;
                    RefreshGridFromPO.Enabled = false;
                }
                return retVal;
            }
        }
        
        /// <summary>
        /// Returns the recnum of the first order whose number matches and whose status is below
        /// Sts, or 0 when Text1[9] is empty or nothing matches. The typed number is trimmed, cut to
        /// 20 characters, upper-cased, padded to 20 by Str_Pad_Wrd and has its quotes doubled.
        /// </summary>
        private decimal Fnd_Ord(Connection connection, int Sts)
        {
            decimal Ord = default(decimal);
            string SqlStr4 = string.Empty;
            string LookFor = string.Empty;

            if (Text1[9].Text != "")
            {
                LookFor = Text1[9].Text.Trim().Substring(0, System.Math.Min(Text1[9].Text.Trim().Length, 20)).ToUpper();
                LookFor = Str_Pad_Wrd(LookFor, 20, false);
                SqlStr4 = "Select recnum From pchord Where Ucase$(OrdNum) = '" + LookFor.Replace("'", "''") + " ' And Status < " + Sts.ToString();

                string[] rs2 = new string[2];
                bool others = true;
                

                var rows = MiddleMan_Extensions.ReadData(connection, SqlStr4, others, false);

                List<string> results = rows.GetFieldData();
                if (results.Count > 0)
                {
                    rs2 = results[0].ConvertToStringArray();
                    // Only the first row is used, and rs2[1] holds its recnum.
                    Ord = Str_Num_Val(rs2[1]);
                }

            }
            return Ord;
        }

        private void Ctc_Btn_Click(object sender, EventArgs e)
        {
            // Vfy_Sub_Con is called with true, and the value it returns through Val is discarded.
            decimal Val = 0;

            Vfy_Sub_Con(true, ref Val);
        }


        #endregion //Methods


        #endregion
    }
}
