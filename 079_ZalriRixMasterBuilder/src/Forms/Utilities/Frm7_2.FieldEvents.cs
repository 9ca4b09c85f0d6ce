#region

using System;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.IntegrationPartners.Common.Library;
using ZalriRix.IntegrationPartners.Common.Library.Service.Data;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ProductHelp;
using ZalriRix.MasterBuilder.SPS;
using ZalriRix.MasterBuilder.StartMenu;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UpdateManager;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.PayrollTax;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    #region Frm7_2 Class

    /// <summary>
    /// The System Setup form.
    /// </summary>
    internal partial class Frm7_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        #region Public Fields

        private string ThsFle = string.Empty;

        public string DftCmp = string.Empty;

        private string _MerchantIDLoaded = string.Empty;

        private string _MerchantKeyLoaded = string.Empty;

        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];

        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];

        /// <summary>
        /// There are 15 slots (0–14); the highest index used in this file is 12.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[15];

        public System.Windows.Forms.Button[] Qry_Btn = new System.Windows.Forms.Button[2];

        /// <summary>
        /// There are 64 slots (0–63), and box indices used in this form reach 63, so a new box
        /// index past 63 needs a larger array.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[64];

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles the click event of the Mnu_StateId control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void Mnu_StateId_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.PmSave = FrmSave;
            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                // The grid form takes its query, title and DlgEdt from these globals, so they must
                // be set before Frm_Shw_Frm opens it.
                GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("stetax");
                GlobalConstants.DlgTtl = "State Tax Id#";
                GlobalConstants.DlgEdt = -1;
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
            else
            {
                // Canada edition... Should have a valid 9-digit business number
                if (IsCanadaBusinessNumberValid(false))
                {
                    // Substring(0, 9) cannot throw, because the validation above already required
                    // at least nine characters. Only those digits reach CRA_Accounts; any suffix
                    // is dropped.
                    FormManager.Frm_Shw_Frm(new CRA_Accounts { BusinessNumber = Text1[39].Text.Substring(0, 9) }, 1);
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue: You must first enter a valid business number.");
                    FormManager.Frm_Set_Fcs(Text1[39]);
                }
            }
        }


        #region IsCanadaBusinessNumberValid

        /// <summary>
        /// Determines whether the Canadian business number is valid. When isSave is false only the first 9 digits are checked; when true the whole number is checked.
        /// </summary>
        /// <returns>true if [is canada business number valid]; otherwise, false.</returns>
        private bool IsCanadaBusinessNumberValid(bool isSave)
        {
            // If empty or short, it is invalid
            if (Text1[39].Text.Length < 9)
            {
                return false;
            }

            // Validate first 9-digits
            if (MBString.IsNumeric(Text1[39].Text.Substring(0, 9)) == false)
            {
                return false;
            }

            // CRA_Accounts needs only the nine-digit number, so without isSave the program code
            // and account suffix are not looked at.
            if (isSave == false)
            {
                return true;
            }

            // Saving checks more than the nine digits. At 11 or more characters, characters 10–11
            // must be RC, RM, RP or RT; they are upper-cased first, so "rt" passes.
            string dataCode = string.Empty;
            if (Text1[39].Text.Length >= 11)
            {
                dataCode = Text1[39].Text.Substring(9, 2).ToUpper();
                if (dataCode != "RC" && dataCode != "RM" && dataCode != "RP" && dataCode != "RT")
                {
                    return false;
                }
            }

            //CRA account identifier is optional, but if supplied, must be four digits
            if (Text1[39].Text.Length == 15 && MBString.IsNumeric(Text1[39].Text.Substring(11, 4)) == false)
            {
                return false;
            }

            // Max length
            if (Text1[39].Text.Length > 15)
            {
                return false;
            }
            // On save, 123456789, 123456789rt and 123456789RT0001 pass. 123456789XX,
            // 123456789RT00A1 and any 16-character entry fail.
            return true;
        }

        #endregion;

        /// <summary>
        /// Handles the click event of the Qry_Btn control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Qry_Btn_Click(Object eventSender, EventArgs eventArgs)
        {
            Mnu_StateId_Click(Mnu_StateId, eventArgs);
            Qry_Btn[Array.IndexOf(Qry_Btn, eventSender)].Enabled = false;
            Qry_Btn[Array.IndexOf(Qry_Btn, eventSender)].Enabled = true;
        }

        /// <summary>
        /// Handles the Enter event of the Text1 control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            switch (Array.IndexOf(Text1, eventSender))
            {
                // The boxes listed here are exactly the ones each tab focuses first in
                // SSTab1_SelectedIndexChanged. US and Canada start the payroll and vendor tabs on
                // different boxes (12/50 and 24/40). Changing SelectedIndex raises that handler,
                // which moves focus to the same box.
                case 7:
                    // user info

                    SSTab1.SelectedIndex = 0;
                    break;

                case 12:
                    // payroll direct deposit

                    SSTab1.SelectedIndex = 1;
                    break;

                case 13:
                    // Supplied Report Notes

                    SSTab1.SelectedIndex = 4;
                    break;

                case 24:
                    // vendor

                    SSTab1.SelectedIndex = 2;
                    break;

                case 40:
                    // vendor

                    SSTab1.SelectedIndex = 2;
                    break;

                case 50:
                    // payroll direct deposit

                    SSTab1.SelectedIndex = 1;
                    break;

                case 58:
                    // preferences
                    SSTab1.SelectedIndex = 3;
                    break;
            }
            if (Array.IndexOf(Text1, eventSender) == 14)
            {
                // Box 14 gets a default only if it is empty on entry: 465 when Check1[5] is
                // checked, otherwise 25. A value the user typed is never replaced.
                if ((Text1[14].Text == string.Empty))
                {
                    if (Check1[5].Checked == true)
                    {
                        Text1[14].Text = 465.ToString();
                    }
                    else
                    {
                        Text1[14].Text = 25.ToString();
                    }
                }
            }
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
            // Resetting LstFcs to 0 makes the matching Leave run its validation.
            LstFcs = 0;
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // KeyData keeps the modifier bits at 0x10000 (Shift), 0x20000 (Control) and 0x40000
            // (Alt), so dividing by 0x10000 gives a 1/2/4 mask. For example, Ctrl+Shift+A gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            LstFcs = 0;
            // 117 is Keys.F6. On box 9, F6 from any user other than SUPERVISOR (in any letter
            // case) stops here, and the key never reaches Frm_Key_Dwn.
            if (KeyCode == 117)
            {
                if (Array.IndexOf(Text1, eventSender) == 9)
                {
                    if (GlobalConstants.CurUsr.ToUpper() != "SUPERVISOR")
                    {
                        Btn_Sht[9].Enabled = false;
                        return;
                    }
                }
            }
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            // A KeyAscii of 0 from Frm_Txt_Lng means the key is rejected, so Handled keeps it out
            // of the box.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Handles the Leave event of the Text1 control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            // A LstFcs of -1 skips validation for this one Leave and resets it; only 0 validates.
            // Every early return below leaves LstFcs unchanged and puts focus back on the box.
            if (LstFcs == -1)
            {
                LstFcs = 0;
            }
            else if (LstFcs == 0)
            {
                if (Array.IndexOf(Text1, eventSender) == 13) //Supplied Report Notes
                {
                    if (Text1[13].Text.IndexOf("@") >= 0)
                    {
                        MBMessageBox.mbMsgBox("Invalid entry: Email server names do not contain the '@' character. For example, 'mail.server.net'.");
                        FormManager.Frm_Set_Fcs(Text1[13]);
                        return;
                    }
                }

                // An empty Merchant ID or key is allowed, but 1 to 11 characters is rejected. The
                // length here is untrimmed, while Text1_TextChanged trims before counting.
                if (Array.IndexOf(Text1, eventSender) == 58 && Text1[58].Text.Length > 0 && Text1[58].Text.Length < 12)
                {
                    MBMessageBox.mbMsgBox("Invalid entry: Merchant ID must be 12 characters long.");
                    FormManager.Frm_Set_Fcs(Text1[58]);
                    return;
                }

                if (Array.IndexOf(Text1, eventSender) == 59 && Text1[59].Text.Length > 0 && Text1[59].Text.Length < 12)
                {
                    MBMessageBox.mbMsgBox("Invalid entry: Merchant Key must be 12 characters long.");
                    FormManager.Frm_Set_Fcs(Text1[59]);
                    return;
                }

                FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);

                // The ledger check runs after Frm_Txt_Lfc, so it sees the text that call left. On
                // a rejected account the helper has already cleared and refocused the box, and
                // returning here skips the LstFcs reset.
                if (IsIvalidLedgerPostingAccount(Array.IndexOf(Text1, eventSender)) == false)
                {
                    return;
                }
            }

            LstFcs = 0;
        }

        /// <summary>
        /// Handles the OnTextChanged event of the Text1 control.  Checks for valid entries to determine if btnValidateMerchant button can be enabled.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Text1_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            switch (Array.IndexOf(Text1, eventSender))
            {
                case 58: // Merchant ID
                case 59: // Merchant Key
                    // The validate button needs both trimmed values at exactly 12 characters. "
                    // ABCDEFGHIJKL " counts as 12.
                    if (Text1[58].Text.Trim().Length == 12 && Text1[59].Text.Trim().Length == 12)
                    {
                        btnValidateMerchant.Enabled = true;
                    }
                    else
                    {
                        btnValidateMerchant.Enabled = false;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ledgers the posting account must be in the Cash account range.
        /// </summary>
        /// <returns>True = valid cash account range.</returns>
        private bool IsIvalidLedgerPostingAccount(int textBox)
        {
	    	// Returns true for any box other than 30, 48 and 61, and for an empty box. For those
	    	// three boxes, an entry passes only when its lgract record has acttyp 1.
	    	switch (textBox)                       
		    {                                                      
	    	    case 30:
                case 48:
                case 61: //User Defined Ledger Account,Depository Ledger Posting Account,Ledger Posting Account
                    // Must be the Cash account range for being in Bank Deposit transaction entry.
                    if (Text1[textBox].Text.Length > 0)
                    {
                        // The entry is read as a number and matched on recnum. For example, "1010"
                        // reads acttyp from lgract record 1010.
                        decimal glAcctRec = MBString.Str_Num_Val(Text1[textBox].Text) ;
                        int acctType = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgract",
                                                    "acttyp", glAcctRec.ToString(), "recnum"));
                        if(acctType != 1) 
                        {
                            MBMessageBox.mbMsgBox("Invalid entry: The ledger posting account must be in the Cash account range.");
                            // The rejected account is cleared before refocusing, so it does not
                            // stay in the box.
                            Text1[textBox].Text = string.Empty;
                            FormManager.Frm_Set_Fcs(Text1[textBox]);
                             
                            return false;
                        }                       
                    }
                    break;                    
    
            }           
    
            return true;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the SSTab1 control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void SSTab1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            switch (SSTab1.SelectedIndex)
            {
                case 0:
                    // user info

                    FormManager.Frm_Set_Fcs(Text1[7]);
                    break;

                case 1:
                    // payroll direct deposit

                    FormManager.Frm_Set_Fcs((GateKeeper.GetProductEdition() == ProductEdition.Canada) ? Text1[50] : Text1[12]);
                    break;

                case 2:
                    // vendor
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        // Copy the Payroll Direct Deposit Setup information to the Vendor EFT Payment Setup
                        if ((Text1[40].Text == string.Empty) && (Text1[50].Text != string.Empty))
                        {
                            // The copy is offered only when the vendor setup's first box is empty
                            // and the payroll one is filled, so vendor settings already entered
                            // are never overwritten.
                            if ((MBMessageBox.mbMsgBox("Do you want to copy the Payroll Direct Deposit Setup entries to the Vendor EFT Payment Setup?", eVbMsgBoxButtons.VbMsgBoxYesNo) == eVbMsgBoxResult.VbYes))
                            {
                                // copy all the fields
                                Text1[40].Text = Text1[50].Text;
                                // The Canada mapping is a fixed offset: payroll boxes 50–57 go to
                                // vendor boxes 40–47, Check1[9] and [10] go to [11] and [12], and
                                // box 62 goes to box 63.
                                Text1[41].Text = Text1[51].Text;
                                Text1[42].Text = Text1[52].Text;
                                Text1[43].Text = Text1[53].Text;
                                Text1[44].Text = Text1[54].Text;
                                Text1[45].Text = Text1[55].Text;
                                Text1[46].Text = Text1[56].Text;
                                Text1[47].Text = Text1[57].Text;
                                Check1[11].CheckState = Check1[9].CheckState;
                                Check1[12].CheckState = Check1[10].CheckState;
                                Text1[63].Text = Text1[62].Text;
                            }
                        }
                        FormManager.Frm_Set_Fcs(Text1[40]);
                    }
                    else
                    {
                        if ((Text1[24].Text == string.Empty) && (Text1[12].Text != string.Empty))
                        {
                            if ((MBMessageBox.mbMsgBox("Do you want to copy the Payroll Direct Deposit Setup entries to the Vendor ACH Payment Setup?", eVbMsgBoxButtons.VbMsgBoxYesNo) == eVbMsgBoxResult.VbYes))
                            {
                                // The US mapping does not line up by index: 12→24, 11→25, 23→26,
                                // 21→28, 22→29, and Check1 2, 1, 3 → 6, 7, 8. Keep each pair
                                // together when a field is added.
                                Text1[24].Text = Text1[12].Text;
                                Text1[25].Text = Text1[11].Text;
                                // Setting SelectedIndex on the vendor combos raises their
                                // SelectedIndexChanged, which sets Changes to -1, so a copy counts
                                // as an edit.
                                ActTypVnd.SelectedIndex = ActTyp.SelectedIndex;                                   
                                Text1[26].Text = Text1[23].Text;
                                Text1[28].Text = Text1[21].Text;
                                Text1[29].Text = Text1[22].Text;
                                cmbIdCodeDesignatorVendor.SelectedIndex = cmbIdCodeDesignator.SelectedIndex;
                                Check1[6].CheckState = Check1[2].CheckState;
                                Check1[7].CheckState = Check1[1].CheckState;
                                Check1[8].CheckState = Check1[3].CheckState;
                                // Each vendor radio pair follows its payroll pair. When the first
                                // payroll option is not checked, the second vendor option is set,
                                // even if neither payroll option was checked.
                                if ((radioOriginName1.Checked == true))
                                {
                                    radioOriginNameVendor1.Checked = true;
                                }
                                else
                                {
                                    radioOriginNameVendor2.Checked = true;
                                }
                                if ((radioDestinationName1.Checked == true))
                                {
                                    radioDestinationNameVendor1.Checked = true;
                                }
                                else
                                {
                                    radioDestinationNameVendor2.Checked = true;
                                }
                                if ((radioOriginRouting1.Checked == true))
                                {
                                    radioOriginRoutingVendor1.Checked = true;
                                }
                                else
                                {
                                    radioOriginRoutingVendor2.Checked = true;
                                }
                                if ((radioDestinationRouting1.Checked == true))
                                {
                                    radioDestinationRoutingVendor1.Checked = true;
                                }
                                else
                                {
                                    radioDestinationRoutingVendor2.Checked = true;
                                }
                            }
                        }
                        FormManager.Frm_Set_Fcs(Text1[24]);
                    }
                    break;

                case 3:
                    // preferences

                    if (Text1[58].Text.Length == 0)
                    {
                        // This dialog appears every time the preferences tab opens while no
                        // Merchant ID is entered. The using block disposes it after it closes.
                        using (SpsPromo promo = new SpsPromo())
                        {
                            promo.ConfigureFor7_2();
                            promo.ShowDialog();
                        }
                    }

                    FormManager.Frm_Set_Fcs(Text1[58]);
                    break;

                case 4:
                    // Supplied Report Notes

                    FormManager.Frm_Set_Fcs(Text1[13]);
                    break;

                default:
                    break;
            }

        }

        /// <summary>
        /// Handles the Click event of the cmbIdCodeDesignator control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbIdCodeDesignator_Click(Object eventSender, EventArgs eventArgs)
        {
            // Any selection sets Changes to -1, the same value the other edit handlers here use.
            // That includes a selection made from code, which reaches here through
            // SelectedIndexChanged.
            Changes = -1;
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbIdCodeDesignator control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbIdCodeDesignator_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            cmbIdCodeDesignator_Click(eventSender, eventArgs);
        }



        /// <summary>
        /// Handles the Enter event of the cmbIdCodeDesignator control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cmbIdCodeDesignator_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(cmbIdCodeDesignator);
        }

        /// <summary>
        /// Handles the KeyDown event of the cmbIdCodeDesignator control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void cmbIdCodeDesignator_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(cmbIdCodeDesignator, ref KeyCode);
        }

        /// <summary>
        /// Handles the KeyPress event of the cmbIdCodeDesignator control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void cmbIdCodeDesignator_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            // FormManager sets KeyAscii to 0 to reject the key, and Handled keeps the combo from
            // acting on it.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Handles the Enter event of the radioButton control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void radioButton_Enter(Object eventSender, EventArgs eventArgs)
        {
            StatusBar1.Items[0].Text = string.Empty;
        }

        /// <summary>
        /// Handles the CheckedChanged event of the radioButton control.
        /// </summary>
        /// <param name="eventSender">The event sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void radioButton_CheckedChanged(Object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        /// <summary>
        /// Handle the Click event of the mnuSetAsCompanyArchive control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuSetAsCompanyArchive_Click(object sender, EventArgs e)
        {
            // A user other than SUPERVISOR may set the archive flag. Such a user cannot clear it
            // once the menu is checked and the cmpany record already holds isarch 1. Only the menu
            // check and Changes change here; nothing is written.
            if (GlobalConstants.CurUsr.ToUpper() != "SUPERVISOR" && mnuSetAsCompanyArchive.Checked && MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "cmpany", "isarch", string.Empty, string.Empty)) == 1)
            {
                MBMessageBox.mbMsgBox("Only the supervisor has access to change this option.");
            }
            else
            {
                Changes = -1;
                // The check is flipped here by hand. If the menu item also toggled itself on
                // click, it would flip twice.
                mnuSetAsCompanyArchive.Checked = !mnuSetAsCompanyArchive.Checked;
            }
        }

        /// <summary>
        /// Handle the Click event of the ActTypVnd control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ActTypVnd_Click(object sender, EventArgs e)
        {
            Changes = -1;
        }

        /// <summary>
        /// Handle the Enter event of the ActTypVnd control
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void ActTypVnd_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(ActTypVnd);
        }

        /// <summary>
        /// Handle the KeyDown event of the ActTypVnd control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ActTypVnd_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(ActTypVnd, ref KeyCode);
        }

        /// <summary>
        /// Handle the KeyPress event of the ActTypVnd control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ActTypVnd_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Handle the SelectedIndexChanged event of the ActTypVnd control
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void ActTypVnd_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            ActTypVnd_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// Handle the SelectedIndexChanged event of the cmbIdCodeDesignatorVendor control
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void cmbIdCodeDesignatorVendor_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            cmbIdCodeDesignatorVendor_Click(eventSender, eventArgs);
        }

        /// <summary>
        /// Handle the Click event of the cmbIdCodeDesignatorVendor control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbIdCodeDesignatorVendor_Click(object sender, EventArgs e)
        {
            Changes = -1;
        }

        /// <summary>
        /// Handle the Enter event of the cmbIdCodeDesignatorVendor control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbIdCodeDesignatorVendor_Enter(object sender, EventArgs e)
        {
            FormManager.Frm_Cmb_Gfc(cmbIdCodeDesignatorVendor);
        }

        /// <summary>
        /// Handle the KeyDown event of the cmbIdCodeDesignatorVendor control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void cmbIdCodeDesignatorVendor_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(cmbIdCodeDesignatorVendor, ref KeyCode);
        }

        /// <summary>
        /// Handle the KeyPress event of the cmbIdCodeDesignatorVendor control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void cmbIdCodeDesignatorVendor_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }


        /// <summary>
        /// Handles the Click event of the btnValidateMerchant control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnValidateMerchant_Click(object sender, EventArgs e)
        {
            IsValidMerchantIDAndKey(true);
        }

        /// <summary>
        /// Determines whether [is valid merchant ID and key] [the specified show valid account message].
        /// </summary>
        /// <param name="showValidAccountMessage">if set to <c>true</c> [show valid account message].</param>
        /// <returns>true if merchant key and id is valid.</returns>
        private bool IsValidMerchantIDAndKey(bool showValidAccountMessage)
        {
            // The ID and key are sent as typed, without trimming. The message flag is passed
            // through to IsValidMerchant, and on failure focus returns to the Merchant ID box.
            ReceiptsRequestor rr = new ReceiptsRequestor(this.Text1[58].Text, this.Text1[59].Text);
            ReceiptsResponseHandler rrh = new ReceiptsResponseHandler();
            if (rrh.IsValidMerchant(GlobalConstants.CurUsr, rr, showValidAccountMessage) == false)
            {
                FormManager.Frm_Set_Fcs(Text1[58]);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Handles the MouseEnter event of the lnkWhatIsVault control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lnkWhatIsVault_MouseEnter(object sender, EventArgs e)
        {
            lnkWhatIsVault.Font = new Font(lnkWhatIsVault.Font.FontFamily, lnkWhatIsVault.Font.Size, FontStyle.Bold);
        }

        /// <summary>
        /// Handles the MouseLeave event of the lnkWhatIsVault control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void lnkWhatIsVault_MouseLeave(object sender, EventArgs e)
        {
            lnkWhatIsVault.Font = new Font(lnkWhatIsVault.Font.FontFamily, lnkWhatIsVault.Font.Size, FontStyle.Regular);
        }

        /// <summary>
        /// Handles the LinkClicked event of the lnkWhatIsVault control.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void lnkWhatIsVault_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Show HELP
            ZalriRix.MasterBuilder.ProductHelp.ShowHelp(635);
        }

        /// <summary>
        /// Handle the Click event of the Mnu_UseAlternateDateFormat control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mnu_UseAlternateDateFormat_Click(object sender, EventArgs e)
        {
            // This feature is for Canada Edition only but code in US should be backwards compatible with Canada data.
            bool fieldExists = ZalriRix.DB.DataFunctions.FieldExists(GlobalConstants.DtaPth, "cmpany", "usdate");

            // Nothing is written when cmpany has no usdate field, so data without it is left as
            // is.
            if (fieldExists)
            {
                // CheckState converts to 0 (Unchecked), 1 (Checked) or 2 (Indeterminate). The
                // menu's current state is written to cmpany.usdate at once, not kept for the
                // form's save.
                string datePreference = Convert.ToInt32(Mnu_UseAlternateDateFormat.CheckState).ToString();
                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", "usdate", datePreference, "", "cmpnme");

                /* for Canada: after updating the field, refresh the company date format and global constants */
                if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    ZalriRix.DB.DataFunctions.SetCompanyCanadaDateFormat(GlobalConstants.DtaPth);
                    // FscYrd is re-read only after SetCompanyCanadaDateFormat has run.
                    GlobalConstants.FscYrd = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgrset", "fscyrd", "", "");;
                }
            }
        }

        /// <summary>
        /// Handle the Click event of the cmbPolicyOriginCode control
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void cmbPolicyOriginCode_Click(object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        /// <summary>
        /// Handle the Enter event of the cmbPolicyOriginCode control
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void cmbPolicyOriginCode_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(cmbPolicyOriginCode);
        }

        /// <summary>
        /// Handle the KeyPress event of the cmbPolicyOriginCode control
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void cmbPolicyOriginCode_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Handle the SelectedIndexChanged event of the cmbPolicyOriginCode control
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void cmbPolicyOriginCode_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            cmbPolicyOriginCode_Click(eventSender, eventArgs);
        }
        #endregion;

        #region Default Instance

        /// <summary>
        /// Gets or sets the default instance of the form.
        /// </summary>
        public static Frm7_2 DefInstance
        {
            get
            {
                // A disposed default form is replaced on the next access.
                // m_InitializingDefInstance tells the constructor that this new form fills the
                // default slot.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm7_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Frm7_2"/> class.
        /// </summary>
        public Frm7_2()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        // A form created any other way becomes the default only when this class
                        // declares the program's entry point. EntryPoint is null when the
                        // executing assembly is a library; the resulting exception is swallowed,
                        // so the form still builds.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // The Initialize* calls for the control arrays come after InitializeComponent.
            // Handlers find controls only by their position in those arrays, so the order matters.
            InitializeComponent();
            InitializeQry_Btn();
            InitializeCheck1();
            InitializeText1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
        }

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="Disposing">true to release managed resources.</param>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        #endregion
    }

    #endregion;
}
