/*
 * Handles focus, key-down and key-press events for the Text1 array of text boxes on a service
 * invoice form, identifying each box by its position in Text1. On enter, the index picks the
 * SSTab1 page to show and, for boxes 4 and 74, the value held on entry is recorded. An empty box
 * is then filled with a default drawn from the client record, the service location, the invoice
 * date and terms, the clock, or start and end times. Key-down sets the GlobalConstants lookup
 * filter, marks the override check boxes when amounts are edited, and may unlock a posted invoice
 * before FormManager handles the key. Key press passes each character through FormManager, which
 * can cancel it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.ContractorForms;
using ZalriRix.MasterBuilder.ContractorForms.Database;
using ZalriRix.MasterBuilder.ContractorForms.SageID;
using ZalriRix.MasterBuilder.ContractorLib;
using ZalriRix.MasterBuilder.LibraryApplications;
using ZalriRix.MasterBuilder.LibraryApplications.Integration;
using ZalriRix.MasterBuilder.LibraryApplications.PayrollTax;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.ReportExecutor.ProcessManager;
using ZalriRix.MasterBuilder.SPSReporting;
using ZalriRix.MasterBuilder.UIComponents.Licensing;
using ZalriRix.MasterBuilder.UIComponents.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.ReportHelpers;
using ZalriRix.MasterBuilder.UIManagement.SWC;
using ZalriRix.MasterBuilder.UIManagement.UIControls;
using ZalriRix.MasterBuilder.UIManagement.UIControls.AccountsReceivable;
using ZalriRix.MasterBuilder.UIManagement.UIControls.GeneralLedger;
using ZalriRix.MasterBuilder.UIManagement.UIControls.Job;
using ZalriRix.MasterBuilder.UIManagement.UIControls.Linc;
using ZalriRix.MasterBuilder.UIManagement.UIControls.Payables;
using ZalriRix.MasterBuilder.UIManagement.UIControls.PurchaseOrders;
using ZalriRix.MasterBuilder.UIManagement.UIControls.Service;
using ZalriRix.NumberUtilities;
using ZalriRix.SpsWrapper;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
    internal partial class Frm11_2 : VbxForm
    {
        /// <summary>
        /// Runs when a Text1 box gains focus. The sender's index is recomputed with Array.IndexOf
        /// at each use, so every branch below keys off that position and not off the control
        /// itself.
        /// </summary>
        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            string oToken = string.Empty;
            string StrTrm = string.Empty;
            string DscTrm = string.Empty;
            string Cls2nd = string.Empty;
            decimal tim = 0m;
            string strDue = string.Empty;
            string StrDte = string.Empty;
            string StrTim = string.Empty;
            int InvTyp = 0;
            string stsSQL = string.Empty;
            string DstNum = string.Empty;
            string DstName = string.Empty;
            decimal recnum = 0;
            decimal clnnum = 0;
            string assignedValue = string.Empty;

            // Brings forward the tab page that holds the entered box, so a box reached by tabbing
            // on a hidden page becomes visible. Indices in no group, such as 0 to 4, leave the
            // current page as it is.
            switch (Array.IndexOf(this.Text1, eventSender))
            {
                case 5:
                case 6:
                case 8:
                case 9:
                case 10:
                case 17:
                case 18:
                case 28:
                case 34:
                case 40:
                case 48:
                case 56:
                case 58:
                case 75:
                {
                    if (SSTab1.SelectedIndex != 0)
                    {
                        SSTab1.SelectedIndex = 0;
                    }

                    break;
                }


                case 13:
                case 15:
                case 19:
                case 20:
                case 21:
                case 22:
                case 23:
                case 24:
                case 25:
                case 26:
                case 27:
                case 31:
                case 32:
                {
                    if (SSTab1.SelectedIndex != 1)
                    {
                        SSTab1.SelectedIndex = 1;
                    }

                    break;
                }


                case 7:
                case 11:
                case 12:
                case 14:
                case 16:
                case 29:
                case 30:
                case 36:
                case 37:
                case 38:
                case 55:
                case 74:
                case 76:
                case 77:
                {
                    if (SSTab1.SelectedIndex != 2)
                    {
                        SSTab1.SelectedIndex = 2;
                    }

                    break;
                }


                case 80:
                case 81:
                case 82:
                case 83:
                case 84:
                case 85:
                case 86:
                case 87:
                case 88:
                case 89:
                case 90:
                case 92:
                {
                    if (SSTab1.SelectedIndex != 3)
                    {
                        SSTab1.SelectedIndex = 3;
                    }

                    break;
                }


                case 35:
                case 61:
                case 62:
                case 63:
                case 64:
                case 65:
                case 66:
                case 67:
                case 68:
                case 69:
                case 70:
                case 71:
                case 72:
                case 73:
                {
                    if (SSTab1.SelectedIndex != 4)
                    {
                        SSTab1.SelectedIndex = 4;
                    }

                    break;
                }

            }

            // Keeps the numeric value of the client box (4) or tax district box (74) as it stood
            // on entry, in form-level fields used elsewhere in the form.
            if (Array.IndexOf(this.Text1, eventSender) == 4)
            {
                clientExistingRecordAtEnter = MBString.Str_Num_Val(Text1[4].Text);
            }
            else
            {
                if (Array.IndexOf(this.Text1, eventSender) == 74)
                {
                    taxDistrictExistingRecordAtEnter = MBString.Str_Num_Val(Text1[74].Text);
                }
            }

            // Defaults are applied only to an empty box, so typed or loaded values are never
            // overwritten. The connection is opened for any empty box, including cases that run no
            // query, and is disposed when the using block ends.
            if (this.Text1[Array.IndexOf(this.Text1, eventSender)].Text.Length == 0)
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                switch (Array.IndexOf(this.Text1, eventSender))
                {
                    // Defaults box 7 from the pchnum column of the reccln row whose recnum is the
                    // client in box 4. With no client entered, no lookup is made and the box stays
                    // empty.
                    case 7:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            stsSQL = MiddleMan.GetField(connection, "reccln", "pchnum", FormManager.Frm_Fst_Str(Text1[4]), "recnum");
                            FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        }

                        break;
                    }

                    // Despite their names, tim holds the client number from box 4 and recnum the
                    // location number from box 5. Both are used to match the srvloc row whose
                    // taxdst is read.
                    case 74:
                    {
                        tim = MBString.Str_Num_Val(Text1[4].Text);
                        recnum = MBString.Str_Num_Val(Text1[5].Text); 
                        Dictionary<string, string> locationFields = new Dictionary<string, string>
                        {
                            { "locnum", recnum.ToString() },
                            { "recnum", tim.ToString() }
                        };


                        oToken = MiddleMan.GetField(connection,"srvloc", "taxdst", locationFields);
                        // When a district is found, its dstnme is read (into DstNum) and the
                        // default becomes code, dash, name. For example, " 12 " with name "North"
                        // gives "12 - North". With no district, the box stays empty.
                        if (oToken.Length > 0)
                        {
                            DstNum = MiddleMan.GetField(connection, "taxdst", "dstnme", oToken, "recnum");
                            stsSQL = oToken.Trim() + " - " + DstNum;
                            FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        }

                        break;
                    }

                    // The due date default applies only to invoice types 1, 2, 3, 4, 6 and 7 from
                    // ServInvComb[1]. It advances the invoice date in box 76 by DueTerm and is
                    // skipped when box 76 does not hold a valid date.
                    case 11:
                    {
                        InvTyp = (int)MBString.Str_Num_Val(ServInvComb[1].Text);

                        if (InvTyp is 1 or 2 or 3 or 4 or 6 or 7)
                        {
                            StrDte = Text1[76].Text;

                            if (MBDate.MbIsDate(StrDte))
                            {
                                stsSQL = MBDate.Dte_New_Trm(StrDte, DueTerm);
                                FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                            }
                        }

                        break;
                    }

                    // Same rule as box 11, but the date in box 76 is advanced by DscTerm to give
                    // the discount date.
                    case 12:
                    {
                        InvTyp = (int)MBString.Str_Num_Val(ServInvComb[1].Text);

                        if (InvTyp is 1 or 2 or 3 or 4 or 6 or 7)
                        {
                            StrDte = Text1[76].Text;

                            if (MBDate.MbIsDate(StrDte))
                            {
                                stsSQL = MBDate.Dte_New_Trm(StrDte, DscTerm);
                                FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                            }
                        }
                        break;
                    }

                    // Defaults box 10 from the crsstr column of the client in box 4. Nothing
                    // happens when no client is entered.
                    case 10:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            stsSQL = MiddleMan.GetField(connection,"reccln", "crsstr", FormManager.Frm_Fst_Str(Text1[4]), "recnum");
                            FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        }

                        break;
                    }

                    // These date boxes default to the current date from MBDate.CurDte.
                    case 19:
                    case 20:
                    case 21:
                    case 24:
                    case 25:
                    {
                        stsSQL = MBDate.CurDte();
                        FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        break;
                    }

                    // These time boxes default to the first five characters of the long time
                    // string plus its last two characters. For example, "09:41:27 AM" becomes
                    // "09:41" + " " + "AM" = "09:41 AM". The result depends on the current
                    // culture's long time pattern.
                    case 13:
                    case 22:
                    case 23:
                    case 26:
                    case 27:
                    {
                        StrTim = DateTime.Now.ToLongTimeString().Substring(0, Math.Min(DateTime.Now.ToLongTimeString().Length, 5));
                        Cls2nd = DateTime.Now.ToLongTimeString().Substring(DateTime.Now.ToLongTimeString().Length - Math.Min(DateTime.Now.ToLongTimeString().Length, 2));
                        stsSQL = StrTim + " " + Cls2nd;
                        FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        break;
                    }

                    // The elapsed-time default is computed only when boxes 24 to 27 are all filled
                    // and the two dates in 24 and 25 are equal. The value is end time (27) minus
                    // start time (26).
                    case 32:
                    {
                        if (Text1[24].Text.Trim().Length > 0 && Text1[25].Text.Trim().Length > 0 && Text1[26].Text.Trim().Length > 0 && Text1[27].Text.Trim().Length > 0 && Text1[24].Text.Trim() == Text1[25].Text.Trim())
                        {
                            tim = (MBDate.Dte_Tim_Val(Text1[27].Text.Trim()) - MBDate.Dte_Tim_Val(Text1[26].Text.Trim()));

                            // A zero or negative difference leaves the box empty. A positive one
                            // is shown with two decimals and group separators, for example 2.5
                            // becomes "2.50" and 1234.5 becomes "1,234.50".
                            if (tim > 0)
                            {
                                stsSQL = tim.ToString("###,###,##0.00");
                                FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                            }
                        }
                        break;
                    }

                    // Defaults box 69 from the clnnme column of the client in box 4.
                    case 69:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            stsSQL = MiddleMan.GetField(connection,"reccln", "clnnme", FormManager.Frm_Fst_Str(Text1[4]), "recnum");
                            FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        }

                        break;
                    }

                    case 68:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            string sqlToExecute = "SELECT phnnum FROM clncnt " +
                                                  $"WHERE recnum = {MBString.Str_Num_Val(Text1[4].Text)} " +
                                                   "AND linnum = 1";
                            string[] textLine = new string[3];

                            RowData result = MiddleMan_Extensions.ReadData(connection, sqlToExecute);
                            List<string> Words = result.GetFieldData();
                            stsSQL = string.Empty;

                            // The first returned row is split into an array and element 1 is taken
                            // as the phone. With no rows, stsSQL stays empty and that empty value
                            // is passed as the default.
                            if (Words.Count > 0)
                            {
                                textLine = MBString.ConvertToStringArray(Words[0]);
                                stsSQL = textLine[1];
                            }
                            FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        }
                        break;
                    }

                    // Defaults box 72 from the addrs1 column of the client in box 4.
                    case 72:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            stsSQL = MiddleMan.GetField(connection,"reccln", "addrs1", FormManager.Frm_Fst_Str(Text1[4]), "recnum");
                            FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        }
                        break;
                    }

                    // Defaults box 64 from the addrs2 column of the client in box 4.
                    case 64:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            stsSQL = MiddleMan.GetField(connection,"reccln", "addrs2", FormManager.Frm_Fst_Str(Text1[4]), "recnum");
                            FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                        }
                        break;
                    }

                    // Three columns come back in one tab-separated string. Each Str_Nxt_Str call
                    // takes the next piece and shortens DscTrm through ref, so the order of these
                    // calls must match the column order.
                    case 67:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            DscTrm = MiddleMan.GetField(connection,"reccln", "ctynme,state_,zipcde", FormManager.Frm_Fst_Str(Text1[4]), "recnum");

                            assignedValue = MBString.Str_Nxt_Str(1, ref DscTrm, "\t");
                            string strState = MBString.Str_Nxt_Str(1, ref DscTrm, "\t");
                            string strZip = MBString.Str_Nxt_Str(1, ref DscTrm, "\t");

                            // The default is set only when city, state and zip are all present.
                            // For example, "Springfield", "IL" and "62701" give "Springfield, IL
                            // 62701".
                            if (assignedValue.Length > 0 && strState.Length > 0 && strZip.Length > 0)
                            {
                                stsSQL = assignedValue + ", " + strState + " " + strZip;
                                FormManager.Frm_Dft_Txt(Text1[Array.IndexOf(this.Text1, eventSender)], stsSQL);
                            }
                        }
                        break;
                    }

                    // These boxes get no default value.
                    case 8:
                        break;

                    case 9:
                        break;

                    case 14:
                        break;

                    case 15:
                        break;

                    case 16:
                        break;

                    case 17:
                        break;

                    case 18:
                        break;

                    case 28:
                        break;

                    case 29:
                        break;

                    case 30:
                        break;

                    case 31:
                        break;

                    case 65:
                        break;

                    case 66:
                        break;

                    case 70:
                        break;

                    case 71:
                        break;

                    case 73:
                        break;
                }
                }
            }

            // Runs for every entered box, empty or not, after any default is set. Changes is
            // passed by ref along with the posted-record edit permission and the exception field
            // list.
            LstFcs = 0;
            FormManager.Frm_Txt_Gfc(ref this.Changes, this.Text1[Array.IndexOf(this.Text1, eventSender)], _userCanEditPostedRecord, _exceptionFields);
        }


        /// <summary>
        /// Handles key-down for any Text1 box. Field-history and security modes return early, and
        /// the later steps depend on the GlobalConstants values set in the key checks.
        /// </summary>
        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int oKeyCode = (int)eventArgs.KeyCode;
            // Modifier flags sit above the low 16 bits of KeyData, so dividing by 65536 gives 1
            // for Shift, 2 for Control and 4 for Alt, summed. For example, Ctrl+V gives 0x20056 /
            // 65536 = 2.
            int Shift = (int)eventArgs.KeyData / 65536;
            VbxTextBox tb;
            decimal commitmentNumberForField;

            // In field-history mode, F12 on a box with change history opens that field's history.
            // Every key in this mode is marked handled, and nothing after this block runs.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {

                    tb = (VbxTextBox)eventSender;

                    commitmentNumberForField = MBString.Str_Num_Val(Text1[0].Text);

                    RecordHistory.ShowFieldHistory(headerHistories, tb.DataField, this.Text, Text1[0].Text,this);
                }
                eventArgs.Handled = true;
                return;
            }

            // In security mode, every key except F7 is swallowed. F7 falls through to Frm_Key_Dwn
            // and to the security indicator refresh at the end.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;

                return;
            }

            // For the lookup keys (the MButton and XButton1 codes, F4, F5, F6), sets the search
            // window parameters before Frm_Key_Dwn runs. On box 5 with client 123, WndSql becomes
            // "recnum = 123" and WndSrc 1. Any other case clears them, so no filter carries over
            // from an earlier lookup.
            if (oKeyCode == (int)Keys.MButton || oKeyCode == (int)Keys.XButton1 || oKeyCode == (int)Keys.F4 || oKeyCode == (int)Keys.F5 || oKeyCode == (int)Keys.F6)
            {
                switch(Array.IndexOf(this.Text1, eventSender))
                {
                    case 5:
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            GlobalConstants.ClnLoc = MBString.Str_Num_Val(Text1[4].Text).ToString();
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                            GlobalConstants.WndSrc = 1;
                        }
                        else
                        {
                            GlobalConstants.ClnLoc = "";
                            GlobalConstants.WndSql = "";
                            GlobalConstants.WndSrc = 0;
                        }

                        break;
                    }
                    default:
                    {
                        GlobalConstants.ClnLoc = "";
                            GlobalConstants.WndSql = "";
                            GlobalConstants.WndSrc = 0;
                        break;
                    }
                }
            }
            else if (oKeyCode == (int)Keys.X || oKeyCode == (int)Keys.V)
            {
                if (Shift == 2)
                {
                    if(Array.IndexOf(this.Text1, eventSender) == 86)
                    {
                        chkOverride_Taxable.CheckState = CheckState.Checked;
                    }
                    else if(Array.IndexOf(this.Text1, eventSender) == 89)
                    {
                        chkOverride_NonTax.CheckState = CheckState.Checked;
                    }
                }
            }
            else if (oKeyCode == (int)Keys.OemMinus || oKeyCode == (int)Keys.OemPeriod || oKeyCode == (int)Keys.D0 || oKeyCode == (int)Keys.D1 || oKeyCode == (int)Keys.D2 || oKeyCode == (int)Keys.D3 || oKeyCode == (int)Keys.D4 || oKeyCode == (int)Keys.D5 || oKeyCode == (int)Keys.D6 || oKeyCode == (int)Keys.D7 || oKeyCode == (int)Keys.D8 || oKeyCode == (int)Keys.D9 || oKeyCode == (int)Keys.Subtract || oKeyCode == (int)Keys.Decimal || oKeyCode == (int)Keys.Delete || oKeyCode == (int)Keys.NumPad0 || oKeyCode == (int)Keys.NumPad1 || oKeyCode == (int)Keys.NumPad2 || oKeyCode == (int)Keys.NumPad3 || oKeyCode == (int)Keys.NumPad4 || oKeyCode == (int)Keys.NumPad5 || oKeyCode == (int)Keys.NumPad6 || oKeyCode == (int)Keys.NumPad7 || oKeyCode == (int)Keys.NumPad8 || oKeyCode == (int)Keys.NumPad9)
            {
                if(Array.IndexOf(this.Text1, eventSender) == 86)
                {
                    chkOverride_Taxable.CheckState = CheckState.Checked;
                }
                else if(Array.IndexOf(this.Text1, eventSender) == 89)
                {
                    chkOverride_NonTax.CheckState = CheckState.Checked;
                }
            }
            else if (oKeyCode == (int)Keys.Enter && GlobalConstants.ClcPst != "")
            {
                if(Array.IndexOf(this.Text1, eventSender) == 86)
                {
                    chkOverride_Taxable.CheckState = CheckState.Checked;
                }
                else if(Array.IndexOf(this.Text1, eventSender) == 89)
                {
                    chkOverride_NonTax.CheckState = CheckState.Checked;
                }
            }


            // When posted-record editing is on, a key in any box but 0 and 41 may unlock the
            // invoice. This needs no void under way (null or record number 0), an invoice number
            // in box 0, and a displayed invoice with status below 4. The box 41 test comes first,
            // so IsEditingVoidableRecord is not called for that box.
            if(GlobalConstants.EditingPostedTransactionsEnabled)
            {
                if (Array.IndexOf(this.Text1, eventSender) != 0)
                {
                    if (_serviceInvoiceToVoid == null || _serviceInvoiceToVoid.RecordNumber == 0)
                    {
                        if (this.Text1[0].Text.Length > 0 && _serviceInvoiceDisplayed != null && _serviceInvoiceDisplayed.Status < 4)
                        {
                            if (Array.IndexOf(this.Text1, eventSender) != 41
                                && LedgerProcessor.IsEditingVoidableRecord(eventSender, false, oKeyCode, Shift, string.Empty, _userCanEditPostedRecord, _exceptionFields))
                            {
                                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    // Once LedgerProcessor reports the key as an edit, the form is
                                    // unlocked and focus is put back on the box being typed in.
                                    MessagedAndUnlockedForEdit(connection);
                                    FormManager.Frm_Set_Fcs(this.Text1[Array.IndexOf(this.Text1, eventSender)]);
                                }
                            }
                        }
                    }
                }
            }
            // Generic key handling runs after the lookup parameters above are set, so the search
            // window it may open sees the current WndSql and WndSrc. The strings passed name the
            // ClnLoc setting, the clnnum column and the client table.
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(this.Text1[Array.IndexOf(this.Text1, eventSender)], oKeyCode, Shift, ref Changes, "ClnLoc", "clnnum", "client");

            // After Frm_Key_Dwn has handled F7 on zip box 58, whether the zip is required is
            // re-evaluated and the label sizing for boxes 56 and 58 is redone.
            if (eventArgs.KeyCode == Keys.F7)
            {
                if (Array.IndexOf(this.Text1, eventSender) == 58)
                {
                    isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[58]);
                    FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[56], Text1[58], isZipCodeRequired);
                }
            }

            // Only F7 reaches this point in security mode, and the entered box's security
            // indicator is refreshed.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(this.Text1, eventSender)]);
            }
        }


        /// <summary>
        /// Handles each typed character. The code is passed by ref to Frm_Txt_Lng, which may
        /// replace it.
        /// </summary>
        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref this.Changes, ref KeyAscii, this.Text1[Array.IndexOf(this.Text1, eventSender)]);

            // A returned code of 0 means the character is rejected, so the event is marked handled
            // and the box ignores it.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
    }
}
