/*
 * Handles menu commands of a work order and invoice entry form. The commands cover creating a
 * partial invoice from the amounts entered on the invoice-detail grid, editing notes, and pasting
 * a copied record as a new one with its status, tax and period fields reset. They also show
 * payment history, change the posting period, fill dates from a calendar, run grid pop-up actions
 * and show part and assembly pick-lists. The handlers share form state: the Text1 field array,
 * Grid1 and Grid2, and the Changes counter that helpers update by reference. Many handlers open a
 * short-lived Connection in a using block and pass it down to helpers. Dialogs exchange data
 * through GlobalConstants fields such as DlgTxt, PckLst and WndSql, so those fields must be set
 * before a dialog is shown and read after it closes.
 */
namespace ZalriRix.MasterBuilder.Forms.Service
{
    using PelraRo.HostingFramework.Proxy;
    using Sage.InProductMessaging;
    using NorveTor.SQL;
    using NorveTor.SQL.Exceptions;
    using ZalriRix.BusinessObjects.Service;
    using ZalriRix.BusinessObjects.ServiceBusinessRules;
    using ZalriRix.DataAccess;
    using ZalriRix.DrillDown;
    using ZalriRix.DrillDown.DrillDownHelpers;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.CustomerQueryUtilities;
    using ZalriRix.MasterBuilder.Forms.Common;
    using ZalriRix.MasterBuilder.Properties;
    using ZalriRix.MasterBuilder.SecurityManager;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.Messaging;
    using ZalriRix.SageID;
    using ZalriRix.StringUtilities;
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    internal partial class Frm11_2 : VbxForm
    {

        #region Methods

        #region Delegated Methods

        /// <summary>
        /// Builds a new invoice from the grid lines that have a value in column 13, saves it as a
        /// new record, and can then write billed amounts and the new invoice number back to the
        /// original lines. The steps run in order: security check, confirmations, status check, a
        /// line scan that rewrites or queues each row, removal of queued rows, posting options,
        /// renumbering, save, then the per-line update.
        /// </summary>
        public void Mnu_NewWkOrd_Click(Object eventSender, EventArgs eventArgs)
        {
            // The menu item's Tag holds the security action key. A restricted action returns
            // before any prompt is shown.
            if (((ToolStripMenuItem)eventSender).Tag != null)
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                    return;

            string CrdLnk = string.Empty;
            string LnkFls = string.Empty;
            string PstRcd = string.Empty;
            decimal NewRcd;
            NewRcd = default(decimal);
            int CountSty = 0;
            string Lne = string.Empty;
            int RecCnt = 0;
            string SplLne = string.Empty;
            System.Text.StringBuilder ErrTxt = new System.Text.StringBuilder();
            ErrTxt.Append(string.Empty);
            int InDex = 0;
            decimal CurDsc = 0;
            decimal CurHrs = 0;
            int LstPrt = 0;
            decimal TstHrs = 0;
            decimal TstDsc = 0;
            decimal NewLin = 0;
            string TktNum = string.Empty;
            int LstClm = 0;
            // Any answer other than Yes returns here, before the grid or any field has been
            // touched.
            if (MBMessageBox.mbMsgBox(
"You have chosen to create an invoice for the selected portion of this work order." + 
"\n\nAmounts in the Current column will be added to Billed to Date, and the new invoice's" + 
" Invoice# will be recorded to the Ticket# column. No other changes to this record will be saved." + 
"\n\nDo you want to continue?", (int)eMstBliButton.eYesNo) != (int)DialogResult.Yes)
            {
                return;
            }

            // A second confirmation appears only when Text1[87] or Text1[88] holds a nonzero
            // number or either override box is checked. The message says markups and overridden
            // billing amounts are not carried into the new invoice.
            if (Text1[87].Text.Str_Num_Val() != new decimal(0) ||
                Text1[88].Text.Str_Num_Val() != new decimal(0) ||
                chkOverride_Taxable.CheckState == CheckState.Checked ||
                chkOverride_NonTax.CheckState == CheckState.Checked)
            {
                if (MBMessageBox.mbMsgBox(
                        "Reminder: Creating an invoice for the selected portion of this work order" +
                        " will not include Markups or overridden Billing Amounts." +
                        "\n\nDo you want to continue?", (int)eMstBliButton.eYesNo) !=
                    (int)DialogResult.Yes)
                {
                    return;
                }
            }

            // This one connection is used for every reload, for fetching the next ticket and
            // invoice numbers, and for the back-updates at the end.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The record number is saved here because Text1[0] is cleared before saving. Both
                // the Dsp_Rcd reloads and the srvlin update rely on this saved value.
                decimal RcdNum = Text1[0].Text.Str_Num_Val();
                // Only status value 7 goes on; any other status falls through to the message at
                // the end of the method.
                LstClm = (int)ServInvComb[1].Text.Str_Num_Val();
                if (LstClm == 7)
                {
                    // TmpAmt has LstPrt + 1 rows so that grid row numbers 1..LstPrt can index it
                    // directly; row 0 is unused. Column 0 keeps the Current amount and column 1
                    // keeps the previous billed amount for each line that is kept.
                    LstPrt = GridManager.Fnd_Lst(Grid2);
                    decimal[,] TmpAmt = new decimal[LstPrt + 1, 2];

                    // FrstLne records whether the latest row with column 1 filled was kept with a
                    // Current amount. Following rows with an empty column 1 use it to decide
                    // whether they are kept.
                    bool FrstLne = false;
                    int ItmCnt = 0;
                    for (int CurLne = 1; CurLne <= LstPrt; CurLne++)
                    {
                        TstDsc = Grid2.get_TextMatrix(CurLne, 7).Str_Num_Val();
                        TstHrs = Grid2.get_TextMatrix(CurLne, 9).Str_Num_Val();
                        CurHrs = Grid2.get_TextMatrix(CurLne, 10).Str_Num_Val();
                        CurDsc = Grid2.get_TextMatrix(CurLne, 12).Str_Num_Val();
                        NewLin = Grid2.get_TextMatrix(CurLne, 13).Str_Num_Val();
                        // The 0.005 tolerance absorbs rounding. For example, with column 9 = 10
                        // and column 12 = 6, a Current value of 4.004 gives 10.004, which passes.
                        // A value of 4.01 gives 10.01, which is greater than 10.005 and stops the
                        // command.
                        if (NewLin + CurDsc > TstHrs + 0.005m)
                        {
                            MBMessageBox.mbMsgBox(
"Unable to continue. 'Current' plus 'Billed to Date' exceeds 'Extended Quantity' on line# " +
CurLne.ToString() + ".", (int)eMstBliButton.eOkOnly);
                            //Reset values before exist Event
                            Changes = 0;
                            // Earlier rows may already have been rewritten in the grid by this
                            // loop, so the change flags are cleared and Dsp_Rcd is called with the
                            // saved record number before returning.
                            _udfMan.Changes = false;
                            Dsp_Rcd(connection, RcdNum);
                            return;
                        }
                        else
                        {
                            //If Grd2_col1 is populated
                            if (Grid2.get_TextMatrix(CurLne, 1).Length > 0)
                            {
                                // For a row with column 1 filled, a nonzero column 10 decides
                                // between keeping the row and queuing it for removal. InDex = -1
                                // remembers that such a row had a column 10 value, which the
                                // checks on the rows below it use.
                                if (CurHrs != 0)
                                {
                                    InDex = -1;
                                    if (NewLin != 0)
                                    {
                                        FrstLne = true;
                                        TmpAmt[CurLne, 0] = NewLin;
                                        TmpAmt[CurLne, 1] = CurDsc;

                                        // A kept row gets its Current amount moved into column 7,
                                        // and columns 11 to 13 are blanked, so the new invoice
                                        // bills only that amount.
                                        Grid2.set_TextMatrix(CurLne, 7, NewLin.ToString());
                                        Grid2.set_TextMatrix(CurLne, 13, "");
                                        Grid2.set_TextMatrix(CurLne, 12, "");
                                        Grid2.set_TextMatrix(CurLne, 11, "");
                                    }
                                    else
                                    {
                                        FrstLne = false;
                                        // Row numbers are prepended, so SplLne lists them in
                                        // descending order. For example, queuing rows 2 then 5
                                        // gives "5\t2\t". Removal then starts at the highest row,
                                        // so the lower row numbers stay valid.
                                        SplLne = CurLne.ToString() + "\t" + SplLne;
                                        ItmCnt = ItmCnt + 1;
                                    }
                                }
                                else
                                {
                                    // A column 1 row with a zero column 10 is always queued for
                                    // removal. If it also has a Current amount, its row number is
                                    // added to the error list.
                                    InDex = 0;
                                    FrstLne = false;
                                    SplLne = CurLne.ToString() + "\t" + SplLne;
                                    ItmCnt = ItmCnt + 1;
                                    if (NewLin != 0)
                                    {
                                        // ErrTxt collects the row numbers of the error rows. Lne
                                        // is empty for the first one and ",  " after it, so two
                                        // errors give "3,  7".
                                        ErrTxt.Append(Lne + CurLne.ToString());
                                        Lne = ",  ";
                                    }
                                }
                            }
                            else //if there is no item type selected for this line
                            {
                                // A row with an empty column 1 and no Current amount is kept only
                                // when its column 2 is exactly one space and the row above it was
                                // kept; otherwise it is queued for removal.
                                if (NewLin == 0) //if cur Hrs is empty
                                {
                                    if (Grid2.get_TextMatrix(CurLne, 2) != " ")
                                    {
                                        SplLne = CurLne.ToString() + "\t" + SplLne;
                                        ItmCnt = ItmCnt + 1;
                                    }
                                    else if (!FrstLne)
                                    {
                                        SplLne = CurLne.ToString() + "\t" + SplLne;
                                        ItmCnt = ItmCnt + 1;
                                    }

                                }
                                else //current hrs is not empty
                                {
                                    // A row with an empty column 1 that has a Current amount is an
                                    // error in two cases: when it sits below a column 1 row that
                                    // had a column 10 value and has text in column 2, or when its
                                    // own column 10 is zero.
                                    if (InDex == -1 && //if first line was populated with equip or event
                                        Grid2.get_TextMatrix(CurLne, 2).Length > 0) //and if line has arrow
                                    {
                                        ErrTxt.Append(Lne + CurLne.ToString());
                                        Lne = ",  ";
                                    }
                                    else if (CurHrs == 0)
                                    {
                                        ErrTxt.Append(Lne + CurLne.ToString());
                                        Lne = ",  ";
                                    }
                                    else
                                    {
                                        // Otherwise the row is kept like a column 1 row, and its
                                        // column 2 is also cleared. Grd_Arw then redraws the
                                        // column 2 markers.
                                        TmpAmt[CurLne, 0] = NewLin;
                                        TmpAmt[CurLne, 1] = CurDsc;
                                        Grid2.set_TextMatrix(CurLne, 7, NewLin.ToString());
                                        Grid2.set_TextMatrix(CurLne, 13, "");
                                        Grid2.set_TextMatrix(CurLne, 12, "");
                                        Grid2.set_TextMatrix(CurLne, 11, "");
                                        Grid2.set_TextMatrix(CurLne, 2, "");
                                        GridManager.Grd_Arw(Grid2, 2, false, false);
                                    }
                                }
                            }

                        }
                    }

                    // Any error row stops the command after reloading the original record, so none
                    // of the grid rewrites remain.
                    if (ErrTxt.ToString().Length > 0)
                    {
                        MBMessageBox.mbMsgBox(
"Unable to continue. Quantities can only be entered in the Current column for lines that have an" + 
" 'Extended Price' amount." + 
"\n\nSee the following line(s): " + ErrTxt.ToString(), (int)eMstBliButton.eOkOnly);
                        //Reset values before exist Event
                        Dsp_Rcd(connection, RcdNum);
                        return;
                    }

                    // Str_Nxt_Str takes the first tab-delimited token from SplLne by reference and
                    // removes it, so the loop ends once every queued row has been removed. The
                    // grid is renumbered after each removal.
                    while (SplLne.Length > 0) //remove event/equipment lines
                    {
                        InDex = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(
MBString.Str_Nxt_Str(1, ref SplLne, "\t"));
                        Grid2.RemoveItem(InDex);
                        GridManager.Grd_Ren(Grid2, 1);
                        GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3);
                    }

                    // Stops when every scanned row was queued for removal, or when the first
                    // remaining row has nothing in column 7.
                    if (ItmCnt == LstPrt || Grid2.get_TextMatrix(1, 7).Length == 0)
                    {
                        MBMessageBox.mbMsgBox(
"Unable to create partial invoice. No quantities found in the Current column.", (int)eMstBliButton.eOkOnly);
                        //Reset values before exist Event
                        Dsp_Rcd(connection, RcdNum);
                        Frm11_2_Resize(eventSender, eventArgs);
                        return;
                    }

                    // The company posting option decides whether the posting-options dialog
                    // appears. It is shown for no selection, and in date-only mode for the
                    // apply-new-date option; other options skip it.
                    var postingOption = GetCompanyPostingOption(connection);
                    var invoiceDate = string.Empty;
                    var optionCancel = false;

                    if (postingOption == WorkOrderPostingOption.eNoneSelected
                        || postingOption == WorkOrderPostingOption.eApplyNewDate)
                    {
                        var _optionDefInstance = PostingOptionSettings.DefInstance;
                        if (postingOption == WorkOrderPostingOption.eApplyNewDate)
                        {
                            _optionDefInstance.DisplayInvoiceDateEntryOnly = true;
                        }
                        FormManager.Frm_Shw_Frm(PostingOptions.DefInstance, 1);
                        // The date, the option and the cancel flag are read from the settings
                        // instance before KillDefInstance releases it.
                        invoiceDate = _optionDefInstance.InvoiceDate;
                        postingOption = (WorkOrderPostingOption)_optionDefInstance.SelectedPostingOption;
                        optionCancel = _optionDefInstance.Cancel;
                        _optionDefInstance.KillDefInstance();
                        PostingOptions.DefInstance.Dispose();
                        // Cancelling the dialog reloads the original record and leaves nothing
                        // saved.
                        if (optionCancel)
                        {
                            Dsp_Rcd(connection, RcdNum);
                            return;
                        }
                    }

                    // Setting Changes and blanking the record number makes the save below add a
                    // new record instead of updating the original.
                    Changes = -1;
                    // Clear the record number so this is an add
                    Text1[0].Text = "";

                    ClearLineGuids();
                    //set next ticket
                    Text1[79].Text = "";
                    // Each field is blanked before GetNextField fills it with the next value for
                    // its data field. Text1[79] gets the next ticket and Text1[1] the next invoice
                    // number.
                    Text1[79].Text = MiddleMan.GetNextField(connection, Text1[79].DataField);
                    //set next invoice
                    Text1[1].Text = "";
                    Text1[1].Text = MiddleMan.GetNextField(connection, Text1[1].DataField);
                    // The trimmed new invoice number is what the back-update writes into each
                    // original line's tktnum.
                    TktNum = Text1[1].Text.Trim();

                    chkOverride_Taxable.CheckState = CheckState.Unchecked;
                    chkOverride_NonTax.CheckState = CheckState.Unchecked;

                    // These fields are blanked on the new record before it is saved.
                    Text1[80].Text = "";
                    Text1[84].Text = "";
                    Text1[81].Text = "";
                    Text1[83].Text = "";
                    Text1[82].Text = "";
                    Text1[85].Text = "";
                    Text1[87].Text = "";
                    Text1[88].Text = "";
                    Text1[92].Text = "";
                    Text1[90].Text = "";
                    Text1[86].Text = "";
                    Text1[89].Text = "";

                    Set_Dte((int)EtrDte.UseInvoiceDte, postingOption, invoiceDate);
                    // Any result other than -1 from Sav_Inv returns here, before the
                    // billed-to-date question is asked.
                    if (Sav_Inv((int)SsvSav.eNewRecord, 0, ref RecCnt, CountSty) != -1)
                    {
                        return;
                    }
                    // Answering No keeps the new invoice but leaves the original record's lines
                    // unchanged.
                    if (MBMessageBox.mbMsgBox(
                            "Do you want to update the Billed to Date amounts on" +
                            " the original record?", (int)MessageBoxButtons.YesNo) !=
                        (int)DialogResult.Yes)
                    {
                        return;
                    }

                    Changes = 0;
                    _udfMan.Changes = false;
                    // Only rows with a nonzero Current amount in TmpAmt are updated. The linnum
                    // filter uses the row number from the first scan, before any rows were
                    // removed.
                    for (int CurLne = 1; CurLne <= LstPrt; CurLne++)
                    {
                        if (TmpAmt[CurLne, 0] != 0)
                        {
                            // The new billed-to-date value is the Current amount plus the previous
                            // billed amount; for example, 4 + 6 gives 10.
                            NewRcd = TmpAmt[CurLne, 0] + TmpAmt[CurLne, 1];

                            // The LnkFls field names and the PstRcd values are matched by
                            // position: blldte gets NewRcd and tktnum gets the invoice number.
                            LnkFls = "blldte,tktnum";
                            CrdLnk = "Select recnum from srvlin Where recnum = " + RcdNum.ToString() +
                                " And linnum = " + CurLne.ToString();

                            PstRcd = NewRcd.ToString().Trim() + "," + TktNum + ",";
                            try
                            {
                                // Each line is updated in its own transaction. A SQL error on one
                                // line is logged and shown, and the loop moves on to the next
                                // line.
                                using (Transaction transaction = connection.BeginTransaction())
                                {
                                    SMB.DataAccess.MiddleMan.Dbs_Upd_Qry(transaction, CrdLnk, LnkFls, PstRcd);
                                    transaction.Commit();
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException exc)
                            {
                                Sage.Diagnostics.Log.Exception(exc);
                                MessageStrings.ShowSQLErrorMessage(exc.Message);
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the status value is anything other than 7.
                    MBMessageBox.mbMsgBox(
                        "The Status is not valid. Invoices can only be created from existing Work Orders.");
                }
            }
        }


        /// <summary>
        /// The notes editor writes into Text1[33] through FormManager. The value from before the
        /// edit is passed to DisplayImportantNote, or the important-notes panel is hidden when the
        /// global setting turns the pop-up off.
        /// </summary>
        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            //Get the current value of text1[33] so that we can figure out whether or not 
            //we need to display to important notes pop-up.  The data gets loaded into the
            //text control within the FrmEdt_Nte method when the form gets shown.
            var beforeValue = Text1[33].Text;

            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

            //Retrieve the latest value of the text control after the notes screen is closed and  
            //logical assignment by the FrmEdt_Nte method is already applied to the control's value.
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
                DisplayImportantNote(beforeValue);
            else
                ImportantNotes.Visible = false;
        }

        /// <summary>
        /// Pastes the copied record into the form as a new record, then resets the fields that must
        /// not carry over: status, invoice and ticket numbers, overridden tax rates, posting
        /// period, and custom field values.
        /// </summary>
        public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // ignorePriorityChange stays true while the paste runs and is set back to false
                // near the end of this method.
                ignorePriorityChange = true;
                string Str = "";
                ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref Str);
                FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

                // DE22563 : Reset any receivable/payment statues to normal.
                ServInvComb[1].SelectedIndex = (GetStatusForCopiedRecord(ServInvComb[1].SelectedIndex + 1)) - 1;
                // After the status mapping, Lst_Set_Itm is called again with "5".
                Str = "5";
                ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref Str);

                // EntDta takes the grid's current cell text after the paste.
                EntDta = Grid2.CtlText;

                Text1[60].Text = "";
                // The on-load invoice and ticket fields are copied from fields that were just
                // blanked, so they end up empty too.
                Text1[(int)EtrObj.etrInvoiceNumberOnLoad].Text = Text1[60].Text;
                Check1.CheckState = CheckState.Unchecked;
                Text1[41].Text = "";
                Text1[100].Text = "";
                Text1[44].Text = "";
                Text1[102].Text = "";
                Text1[45].Text = "";
                Text1[106].Text = "";
                Text1[52].Text = "";
                Text1[110].Text = "";
                Text1[93].Text = "";
                Text1[(int)EtrObj.etrTktNumOnLoad].Text = Text1[93].Text;
                // Only the first three override rates are summed for the check, but all four are
                // cleared when the sum is nonzero.
                decimal rate1Amount = Text1[(int)EtrObj.txtOverrideTaxRate1].Text.Str_Num_Val();
                decimal rate2Amount = Text1[(int)EtrObj.txtOverrideTaxRate2].Text.Str_Num_Val();
                decimal rate3Amount = Text1[(int)EtrObj.txtOverrideTaxRate3].Text.Str_Num_Val();
                if (rate1Amount + rate2Amount + rate3Amount != 0)
                {
                    MBMessageBox.mbMsgBox(
"The copied record contained overridden sales tax rates which were cleared for this new record. " + 
"If you want to override the tax rates, click on Override Sales Tax Rates under the Options menu.");
                    Text1[(int)EtrObj.txtOverrideTaxRate1].Text = "";
                    Text1[(int)EtrObj.txtOverrideTaxRate2].Text = "";
                    Text1[(int)EtrObj.txtOverrideTaxRate3].Text = "";
                    Text1[(int)EtrObj.txtOverrideTaxRate4].Text = "";
                }

                // LstLoc and pcurLastClient take the pasted location and client. Client defaults,
                // invoice location and type defaults are then applied with the Copy call type.
                LstLoc = Text1[5].Text.Str_Num_Val();
                pcurLastClient = Text1[4].Text.Str_Num_Val();
                Get_Cln_Dft(connection, Text1[4].Text.Str_Num_Val().ToString());
                Get_Inv_Loc();
                Get_Typ_Dft((int)CallType.Copy);

                // When the copied record had overridden tax amounts, the user chooses to keep tax
                // entry unlocked. Yes enables it and checks the menu item while disabling it; No
                // unchecks the override box.
                if (chkOverrideTax.Checked)
                {
                    var message =
                        "The copied record contained overridden sales tax amounts." +
                        "\n\nDo you want to continue to have the grid tax amounts unlocked and allow tax entry" +
                        " for this record?";
                    message += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                    message +=
                        "Reminder: Overriding tax amounts can be helpful when you need to match tax amounts" +
                        " which were determined outside the program.";
                    message +=
                        " By selecting 'Yes', you are responsible for determining the tax." +
                        " The program will not calculate or otherwise change the tax amounts in the grid.";

                    if (MBMessageBox.mbMsgBox(message, (int)eMstBliButton.eYesNo) == (int)DialogResult.Yes)
                    {
                        allowCanadaSalesTaxEntry = true;
                        Mnu_OverrideSalesTaxAmount.Enabled = false;
                        Mnu_OverrideSalesTaxAmount.Checked = true;
                    }
                    else
                    {
                        chkOverrideTax.Checked = false;
                    }
                }

                SetCanadaTaxRatesFromLocationProvince(connection);

                //Force recalculations from posting controls
                GridManager.Grd_Arw(Grid2, 2, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked);
                // Grd_Arw redraws the markers, and the calculate menu item is clicked in code to
                // recalculate the pasted grid.
                Mnu_Calculate.PerformClick();

                // DE13015 - Don't prepopulate null posting period fields.
                ClearPostingPeriodFields();

                // Fix for DE12421.  For records opened up as zero financials, force the Posting Year and Period
                // to the company posting period...but for Final/Paid status records, refresh the Posting Year/Period
                // based on the existing Invoice date.
                if (ServInvComb[1].Text.Str_Num_Val() < 4 && Text1[76].Text.Length > 0)
                    SetPeriodFromDate(connection, false);
                else
                    SetPeriodToCompanyDefault(connection, true);

                // _dropMan is told the new parent: the client number, the record number and the
                // trimmed ticket.
                _dropMan.UpdateParentOwner(Text1[4].Text.Str_Num_Val(), Text1[0].Text.Str_Num_Val(), Text1[79].Text.Trim());

                ignorePriorityChange = false;


                // Values of copied custom fields are copied onto the current field with the same
                // TableDotField. Copied fields with no match are skipped.
                foreach (UDFObject udfColumn in _copyUDMan.UDFData)
                {
                    UDFObject tempColumn = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
                    if (tempColumn != null)
                    {
                        tempColumn.Value = udfColumn.Value;
                    }
                }

                _udfMan.UpdateParentRecord(Text1[0].Text.Str_Num_Val());

                // The custom fields screen opens only when the form uses bolted entry and has at
                // least one custom field.
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(displayForChangeNeeded: true);
                }
            }
        }

        /// <summary>
        /// Provide a substitute for existing status, if required
        /// to appropriately reset the status when this record is copied
        /// from an existing record
        /// </summary>
        /// <param name="currentStatus">ExistingALI status of the record (1-based)</param>
        /// <returns>The new status (1-based) of this record</returns>
        private int GetStatusForCopiedRecord(int currentStatus)
        {
            // OnHoldQuote is the result for any status outside the listed cases. Because the combo
            // index is 0-based and statuses are 1-based, the caller adds and subtracts one around
            // this call.
            int ReturnVal = (int)enumWorkOrderInvoiceStatus.OnHoldQuote;

            // Begin DE22563 : Reset any statuses which deal in receivables/payments	
            switch (currentStatus)
            {
                // Statuses 1 to 5 all map to Bold.
                case ((int)enumWorkOrderInvoiceStatus.QuotedWorkOrder) :                        // 1
                case ((int)enumWorkOrderInvoiceStatus.OpenWorkOrder) :                          // 2
                case ((int)enumWorkOrderInvoiceStatus.ServiceInvoice) :                         // 3
                case ((int)enumWorkOrderInvoiceStatus.OpenInvoice) :                            // 4
                case ((int)enumWorkOrderInvoiceStatus.OpenInvoiceWithPartialPayment) :          // 5
                    // Just reset to "bold": after recalculations, the status will be reset
                    // to open or something else if payments sync correctly
                    ReturnVal = (int)enumWorkOrderInvoiceStatus.Bold;
                    break;
                // Paid invoices keep their status.
                case ((int)enumWorkOrderInvoiceStatus.PaidInvoice) :                            // 6
                    ReturnVal = currentStatus;
                    break;
                // Both on-hold statuses map to OnHoldQuote.
                case ((int)enumWorkOrderInvoiceStatus.OnHoldQuote) :                            //7
                case ((int)enumWorkOrderInvoiceStatus.OnHoldWorkOrder) :                        //8
                    ReturnVal = (int)enumWorkOrderInvoiceStatus.OnHoldQuote;
                    break;
                // Credit memo statuses keep their status.
                case ((int)enumWorkOrderInvoiceStatus.OpenCreditMemo) :                         //9
                case ((int)enumWorkOrderInvoiceStatus.ApplyCreditMemo) :                        //10
                    ReturnVal = currentStatus;
                    break;
            }
            // End DE22563
            return ReturnVal;
        }

        /// <summary>
        /// Shows the payment rows of the current record in a grouped, read-only grid form. It
        /// returns early when Frm_Vld_Rcd rejects Text1[0].
        /// </summary>
        public void Mnu_PayHist_Click(Object eventSender, EventArgs eventArgs)
        {
            if (!FormManager.Frm_Vld_Rcd(Text1[0]))
                return;

            // The grid form reads its query, title and options from GlobalConstants, so these must
            // all be set before it is shown.
            GlobalConstants.DlgTxt = "Select srvpmt.lgrrec,srvpmt.dscrpt,srvpmt.chknum,srvpmt.chkdte,srvpmt.postyr,srvpmt.actper,srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd " +
                "From srvpmt Where Recnum = " + Text1[0].Text.Str_Num_Val().ToString() + " Order By srvpmt.chkdte Group By srvpmt.recnum";
            GlobalConstants.DlgTtl = "Invoice Payments";
            GlobalConstants.DlgEdt = 0;
            GlobalConstants.QGrdDrill = 1;
            GlobalConstants.AllowGridSortOnGroupedGrid = true;

            FormManager.Frm_Shw_Frm(null, 1, "GridForm");
        }
        /// <summary>
        /// Opens the posting period form. A saved record with a status value below 4 must first be
        /// unlocked through MessagedAndUnlockedForEdit; if that returns false, nothing else
        /// happens.
        /// </summary>
        public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Text1[0].Text.Length > 0 && ServInvComb[1].Text.Str_Num_Val() < 4)
                {
                    if (MessagedAndUnlockedForEdit(connection))
                    {
                        // A successful unlock marks the form as changed.
                        Changes = -1;
                    }
                    else
                    {
                        return;
                    }
                }

                // FrmPrd is handed to the period form through GlobalConstants.PmPrd.
                GlobalConstants.PmPrd = FrmPrd;
                FormManager.Frm_Act_Prd(this);

                //DE12035 related change
                //update Save Period control's Label and Tag properties
                if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0)
                    mbToolBar1.GetPeriodAndYearFromButton(out _lastPeriodSet, out _lastPostingYearSet);
            }
        }

        /// <summary>
        /// Lets the user pick dates on a calendar, then writes each date into column 5 of new rows
        /// below the last used row of Grid1.
        /// </summary>
        public void mnu_Pickdates_Click(Object eventSender, EventArgs eventArgs)
        {
            if (((ToolStripMenuItem)eventSender).Tag != null)
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                    return;

            int NewRow = 0;
            int CurLne = 0;

            // PckLst is -1 only while the calendar is open, and is reset to 0 afterwards.
            GlobalConstants.PckLst = -1;
            SSTab1.SelectedIndex = 1;
            FormManager.Frm_Shw_Frm(Common.Calendar.DefInstance, 1);
            GlobalConstants.PckLst = 0;

            // The calendar returns its picks in GlobalConstants.CmpCal as a comma-separated list.
            // An empty list leaves the grid unchanged.
            if (GlobalConstants.CmpCal.Length > 0)
            {
                CurLne = GridManager.Fnd_Lst(Grid1);
                while (GlobalConstants.CmpCal.Length > 0)
                {

                    CurLne = CurLne + 1;
                    // Rows are added once the row count runs out. For example, with 5 rows and row
                    // 3 as the last used row, a second date needs row 5, which is past index 4, so
                    // a row is added.
                    if (CurLne > Grid1.Rows - 1)
                    {
                        Grid1.AddItem("", CurLne);
                        NewRow = -1;
                    }
                    // Str_Nxt_Str removes one date from CmpCal each pass, which ends the loop once
                    // the list is empty.
                    Grid1.set_TextMatrix(CurLne, 5, MBString.Str_Nxt_Str(1, ref GlobalConstants.CmpCal, ","));
                }

                // The grid is renumbered once, and only if a row was added.
                if (NewRow == -1)
                {
                    GridManager.Grd_Ren(Grid1, 1);
                }
            }
        }
        /// <summary>
        /// Runs a pop-up menu command on the grid of the selected tab. The command is chosen by the
        /// item's index in Mnu_Pop: 0 opens a lookup window, 1 sends F6, 2 shows the pick-list, and
        /// any other index goes to Grd_Btn.
        /// </summary>
        public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
        {
            int TabNum = SSTab1.SelectedIndex;
            switch (TabNum)
            {
                case (int)TabCategory.ClientUs:
                    Grid1.Refresh();
                    switch (Array.IndexOf(Mnu_Pop, (ToolStripMenuItem)eventSender))
                    {
                        case 0:
                            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                            break;
                        case 1:
                            SendKeys.Send("{F6}");
                            break;
                        case 2:
                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Pck_Lst(connection);
                            }
                            break;
                        default:
                            GridManager.Grd_Btn(
                                Grid1, Array.IndexOf(Mnu_Pop, (ToolStripMenuItem)eventSender), ref Changes,
                                Text2, Btn_Gtx[1], ref sortedEditableGridWithLineNum);
                            break;
                    }
                    GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
                    break;
                case (int)TabCategory.InvDt:
                    Grid2.Refresh();
                    switch (Array.IndexOf(Mnu_Pop, (ToolStripMenuItem)eventSender))
                    {
                        case 0:
                            // Column 27 filters the lookup window by Frm_Fst_Str of the client
                            // field, and only when that field is filled. Any other column clears
                            // the filter.
                            if (Grid2.Col == 27)
                            {
                                if (Text1[4].Text.Trim().Length > 0)
                                {
                                    GlobalConstants.ClnEqp = FormManager.Frm_Fst_Str(Text1[4]);
                                    GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                                    GlobalConstants.WndSrc = 1;
                                }
                            }
                            else
                            {
                                GlobalConstants.WndSql = "";
                                GlobalConstants.WndSrc = 0;
                            }
                            GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
                            break;
                        case 1:
                            SendKeys.Send("{F6}");
                            EntDta = Grid2.CtlText;
                            break;
                        case 2:
                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Pck_Lst(connection);
                            }
                            break;
                        // Sorting is refused when CanSortInvoiceDetailsGrid is false. Selection
                        // then moves back to row 1 and the row/column change event is raised.
                        case (int)enumMenuPop.mnuSortInvoice:
                            if (!CanSortInvoiceDetailsGrid())
                            {
                                MBMessageBox.mbMsgBox(
                                     "Unable to sort the grid when it contains values in either the "
                                     + Grid2.get_TextMatrix(0, 1) + " column or the 'Arrow' column (between " +
                                     Grid2.get_TextMatrix(0, 1) +
                                     " and " + Grid2.get_TextMatrix(0, 3) + ").");

                                Grid2.Row = 1;
                                Grid2.RowSel = 1;
                                Grid2.RaiseRowColChange();
                            }
                            else
                            {
                                // mSuppressGridImportAssembly is false only while Grd_Btn runs and
                                // is set back to true right after.
                                mSuppressGridImportAssembly = false;
                                GridManager.Grd_Btn(
                                    Grid2, Array.IndexOf(Mnu_Pop, (ToolStripMenuItem)eventSender), ref Changes,
                                    Text3, Btn_Gtx[2], ref sortedEditableGridWithLineNum);
                                mSuppressGridImportAssembly = true;
                                EntDta = Grid2.CtlText;
                                GridManager.Grd_Arw(Grid2, 2, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked);
                            }
                            break;
                        default:
                            mSuppressGridImportAssembly = false;
                            GridManager.Grd_Btn(
                                Grid2, Array.IndexOf(Mnu_Pop, (ToolStripMenuItem)eventSender), ref Changes, Text3,
                                Btn_Gtx[2]);
                            mSuppressGridImportAssembly = true;
                            EntDta = Grid2.CtlText;
                            GridManager.Grd_Arw(Grid2, 2, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked);
                            GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3);
                            break;
                    }
                    // Focus goes back to the grid or its editor after any command on this tab.
                    GridManager.Grd_Pop_Fcs(TextPop, Text3, Grid2);
                    break;
            }
        }

        /// <summary>
        /// Display picklist pop-up.
        /// </summary>
        private void Pck_Lst(Connection connection)
        {
            int CategoryID = 0;
            int ComponentItemSetting = 0;
            int InclusionSetting = 0;
            int AssemblyIsIncludedInList = 0;
            string ProductColumnsToBeDisplayed = string.Empty;
            string SelectedPrices = string.Empty;
            int ManufacturerDetailsShownOnInvoice = 0;
            int HideLaborParts = 0;
            int HideAssemblyParts = 0;
            int ShowPartNote = 0;
            // CategoryID and the exchange rate stay 0 for every call below. The menu flags use -1
            // for checked and 0 for unchecked.
            decimal TempCurrencyExchangeRate = 0;

            int TabNum = SSTab1.SelectedIndex;
            switch (TabNum)
            {
                case (int)TabCategory.ClientUs:
                    // On the first tab, Grid1 pick-lists show employee number, first name and last
                    // name.
                    if (Grid1.Picklist)  //will run only if the column has more than one option in the grid.
                    {
                        GlobalConstants.WndTbl = "employ";
                        GridManager.Imp_Lst(
                            connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1,1", 
                            "employ.recnum,employ.fstnme,employ.lstnme", 0, 2,
                            TempCurrencyExchangeRate);
                        GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
                    }
                    break;
                case (int)TabCategory.InvDt:
                    if (Grid2.Picklist)  //will run only if the column has more than one option in the grid.
                    {
                        // On the detail tab, a client must be chosen first; otherwise the editor
                        // is cleared and focus moves to the client field.
                        if (Text1[4].Text.Trim().Length == 0)
                        {
                            MessageBox.Show(
"Reminder: A client needs to be selected before information can be entered in the invoice grid.", GateKeeper.FullProdName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            Text3.Text = "";
                            FormManager.Frm_Set_Fcs(Text1[4]);
                            return;
                        }

                        ManufacturerDetailsShownOnInvoice = Mnu_ManufactDetails.Checked ? -1 : 0;
                        HideLaborParts = Mnu_HideLaborParts.Checked ? -1 : 0;
                        HideAssemblyParts = Mnu_HideAssembly.Checked ? -1 : 0;
                        ShowPartNote = Mnu_Prt_Nte.Checked ? -1 : 0;
                        // SelectedPrices takes the numeric value of Text1[74] as text.
                        SelectedPrices = Text1[74].Text.Str_Num_Val().ToString();
                        switch (Grid2.Col)
                        {
                            // ProductColumnsToBeDisplayed is a comma-separated list of pairs, each
                            // a SrvLineColumn index followed by a field name. The last pair has no
                            // trailing comma. It tells the pick helper which grid column gets each
                            // field.
                            case (int)SrvLineColumn.PartNum:
                                ProductColumnsToBeDisplayed = ((int)SrvLineColumn.AlphaNumber).ToString() + ",alpnum,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.PartAmount).ToString() + ",prtunt,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.LaborAmount).ToString() + ",labunt,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Price).ToString() + ",price,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.CostType).ToString() + ",csttyp,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Taxable).ToString() + ",taxble,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Income).ToString() + ",lgract,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Expense).ToString() + ",subact";
                                GlobalConstants.WndTbl = "assemb";

                                // The lookup dialog runs with PckLst set to -1. The selection is
                                // then read from GlobalConstants.DlgTxt and passed to the pick
                                // helper.
                                GlobalConstants.PckLst = -1;
                                using (var lookupDialog = new Lookup())
                                {
                                    lookupDialog.ShowDialog(this);
                                }

                                // Part-number picks read from assemb and go to Pck_Asm with the
                                // service contract coverage flag.
                                AssemblyIsIncludedInList = 1;
                                bool coveredByServiceContract = IsCoveredByServiceContract();
                                GridManager.Pck_Asm
                                (
                                    connection, GlobalConstants.DlgTxt, Grid2, ProductColumnsToBeDisplayed,
                                    CategoryID, TaxAct, NtxAct, TaxSub, NtxSub,
                                    SelectedPrices, AssemblyIsIncludedInList, HideAssemblyParts, ClnNum,
                                    coveredByServiceContract, ShowPartNote, InclusionSetting, HideLaborParts, ClnBas,
                                    ClnDsc, ManufacturerDetailsShownOnInvoice, 0, 0, ref Changes
                                );
                                break;
                            case (int)SrvLineColumn.Description:
                                ProductColumnsToBeDisplayed = ((int)SrvLineColumn.PartName).ToString() + ",prtnme,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.AlphaNumber).ToString() + ",alpnum,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.PartAmount).ToString() + ",prtunt,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.LaborAmount).ToString() + ",labunt,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Price).ToString() + ",price,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.CostType).ToString() + ",csttyp,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Taxable).ToString() + ",taxble,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Income).ToString() + ",lgract,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.Expense).ToString() + ",subact,";
                                ProductColumnsToBeDisplayed = ProductColumnsToBeDisplayed + ((int)SrvLineColumn.PreferredVendorNotes).ToString()+ ",ntetxt";
                                // Description picks read from tkfprt, add the notes column, and go
                                // to Pck_Prt with inclusion setting 3.
                                GlobalConstants.WndTbl = "tkfprt";

                                GlobalConstants.PckLst = -1;
                                using (var lookupDialog = new Lookup())
                                {
                                    lookupDialog.ShowDialog(this);
                                }

                                InclusionSetting = 3;
                                AssemblyIsIncludedInList = -1;
                                GridManager.Pck_Prt
                                (
                                    connection, GlobalConstants.DlgTxt, Grid2, ProductColumnsToBeDisplayed,
                                    CategoryID, TaxAct, NtxAct, TaxSub, NtxSub, SelectedPrices, ShowPartNote,
                                    AssemblyIsIncludedInList, HideLaborParts, InclusionSetting, ClnBas, ClnDsc,
                                    ManufacturerDetailsShownOnInvoice, ref Changes
                                );
                                break;
                        }
                        // Any other column runs no pick, but the editor is still moved back to the
                        // current grid cell.
                        GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3);
                    }
                    break;
            }
        }

        #endregion Delegated Methods

        #endregion Methods
    }
}
