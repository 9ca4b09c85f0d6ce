/*
 * Validates and saves the company setup form when its Save menu item is clicked. A security check
 * and a required-field check run first. Then come edition rules: bank account, state tax and ACH
 * header rules for the United States edition, or EFT originator, returns, settlement, posting
 * account and business number rules for the Canada edition. Merchant ID and key rules follow for
 * every edition, and each rule shows a message, moves focus and returns on the first failure. Only
 * when all checks pass are values written to the cmpany table, through one record update and
 * several tab-delimited field updates, before the form exits.
 */
using System;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Common.StringManagement;
using ZalriRix.MasterBuilder.Core.PathManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    partial class Frm7_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Every validation failure leaves through return before any database write. The save
        /// sequence runs only after the last check passes and ends by calling Mnu_Exit_Click with
        /// the same event arguments.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Holds the phrase spliced into the bank account messages: "is" when one field is
            // missing, or "and Account Type are" when the account type is also blank.
            string strName = String.Empty;

            // An empty result from the lookup is treated as no state tax id on file.
            string Ve = String.Empty; // Check state tax id in stetax file

            // A true result from Sec_Msg for the current user and FrmSave stops the save before
            // any field is checked.
            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave) == true)
            {
                return;
            }

            //  Verify that all required fields have data and if they don't,
            //  return to calling form or program
            if (FormManager.Frm_Vfy_Txt(this) == 0)
            {
                // A zero result from Frm_Vfy_Txt means a required field is empty, so the method
                // returns without saving.
                return;
            }

            // Only the United States and Canada editions have their own rule sets. Any other
            // edition goes straight to the merchant checks that apply to all editions.
            if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
            {
                // The six branches form one else-if chain, so only the first failing rule is
                // reported per click. One bank set is Text1[11], Text1[12] and ActTyp; the other
                // is Text1[25], Text1[24] and ActTypVnd. Example: Text1[11] blank, Text1[12] =
                // "12345" and ActTyp blank gives "Account Number and Account Type are required."
                if (Text1[11].Text.Trim().Length == 0 && Text1[12].Text.Trim().Length > 0) // verify the account number space
                {
                    strName = "is";
                    if (ActTyp.Text.Trim().Length == 0) // verify that the Account type space
                    {
                        strName = "and Account Type are";
                    }
                    // Trimmed lengths are used, so a field holding only spaces counts as empty in
                    // this chain.
                    MBMessageBox.mbMsgBox("Account Number " + strName + " required.");
                    FormManager.Frm_Set_Fcs(Text1[11]);
                    return;
                }
                else if (Text1[25].Text.Trim().Length == 0 && Text1[24].Text.Trim().Length > 0) // verify the account number space
                {
                    // Same rule for the second bank set: Text1[24] has text while Text1[25] is
                    // blank.
                    strName = "is";
                    if (ActTypVnd.Text.Trim().Length == 0) // verify that the Account type space
                    {
                        strName = "and Account Type are";
                    }
                    MBMessageBox.mbMsgBox("Account Number " + strName + " required.");
                    FormManager.Frm_Set_Fcs(Text1[25]);
                    return;
                }
                else if (Text1[12].Text.Trim().Length == 0 && Text1[11].Text.Trim().Length > 0) // verify the routing number space
                {
                    // Mirror of the first rule: Text1[11] has text and Text1[12] is blank, so the
                    // routing number is asked for instead.
                    strName = "is";
                    if (ActTyp.Text.Trim().Length == 0) // verify that the Account type space
                    {
                        strName = "and Account Type are";
                    }
                    MBMessageBox.mbMsgBox("Routing Number " + strName + " required.");
                    FormManager.Frm_Set_Fcs(Text1[12]);
                    return;
                }
                else if (Text1[24].Text.Trim().Length == 0 && Text1[25].Text.Trim().Length > 0) // verify the routing number space
                {
                    strName = "is";
                    if (ActTypVnd.Text.Trim().Length == 0) // verify that the Account type space
                    {
                        strName = "and Account Type are";
                    }
                    MBMessageBox.mbMsgBox("Routing Number " + strName + " required.");
                    FormManager.Frm_Set_Fcs(Text1[24]);
                    return;
                }
                else if (Text1[12].Text.Trim().Length > 0 && Text1[11].Text.Trim().Length > 0 && ActTyp.Text.Trim().Length == 0) // verify the account type space
                {
                    // Reached only when both numbers are present, so the message names the account
                    // type alone.
                    MBMessageBox.mbMsgBox("Account Type required.");
                    FormManager.Frm_Set_Fcs(ActTyp);
                    return;
                }
                else if (Text1[24].Text.Trim().Length > 0 && Text1[25].Text.Trim().Length > 0 && ActTypVnd.Text.Trim().Length == 0) // verify the account type space
                {
                    MBMessageBox.mbMsgBox("Account Type required.");
                    FormManager.Frm_Set_Fcs(ActTypVnd);
                    return;
                }

                // The state tax id check runs only when both Text1[38] and Text1[10] hold text.
                // They are compared to "" without trimming, so spaces count as filled.
                if (Text1[38].Text != "" && Text1[10].Text != "")
                {
                    // Text1[10] is upper-cased and used as the lookup value in the stetax table;
                    // the state_ field comes back into Ve.
                    Ve = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "stetax", "stetax", Text1[10].Text.ToUpper(), "state_");
                    // Because && short-circuits, the prompt appears only when the lookup came back
                    // empty. Any answer other than mbYes cancels the save, while Yes lets
                    // validation continue.
                    if (Ve == "" && MBMessageBox.mbMsgBox("Warning: There is no State Tax Id# for the company. Do you want to continue?", 36) != MBMessageBox.mbYes)
                    {
                        return;
                    }
                }

                // Start of ACH validation securities for text elements in Io73.frm
                if (radioOriginName2.Checked && Text1[23].Text.Length == 0)
                {
                    // Choosing the second radio button for an ACH header option requires the
                    // matching name or routing field. These three checks form one chain and use
                    // raw Length, so a value made of spaces is accepted.
                    MBMessageBox.mbMsgBox("Unable to save: Origin Bank Name is required when the option is selected to use the Origin Bank Name in the 'Immediate Origin Name' field in the ACH file header record.");
                    FormManager.Frm_Set_Fcs(Text1[23]);
                    return;
                }
                else if (radioDestinationName2.Checked && Text1[21].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Destination Bank Name is required when the option is selected to use the Destination Bank Name in the 'Immediate Destination Name' field in the ACH file header record.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[21]);
                    return;
                }
                else if (radioDestinationRouting2.Checked && Text1[22].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Optional Bank Routing# is required when the option is selected to use the Optional Routing# in the 'Immediate Destination' field in the ACH file header record.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[22]);
                    return;
                }
                // This is a new if, not an else-if, so the second option set is tested whenever
                // the first set produced no message. It uses Text1[26], Text1[28] and Text1[29].
                if (radioOriginNameVendor2.Checked && Text1[26].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Origin Bank Name is required when the option is selected to use the Origin Bank Name in the 'Immediate Origin Name' field in the ACH file header record.");
                    FormManager.Frm_Set_Fcs(Text1[26]);
                    return;
                }
                else if (radioDestinationNameVendor2.Checked && Text1[28].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Destination Bank Name is required when the option is selected to use the Destination Bank Name in the 'Immediate Destination Name' field in the ACH file header record.");
                    FormManager.Frm_Set_Fcs(Text1[28]);
                    return;
                }
                else if (radioDestinationRoutingVendor2.Checked && Text1[29].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Optional Bank Routing# is required when the option is selected to use the Optional Routing# in the 'Immediate Destination' field in the ACH file header record.");
                    FormManager.Frm_Set_Fcs(Text1[29]);
                    return;
                }
                // Posting Cash Account Field Validations
                if (Text1[24].Text.Trim().Length > 0 && Text1[30].Text.Trim().Length == 0)
                {
                    // When Text1[24] has a value, the posting cash account in Text1[30] must have
                    // one too. This is the last United States rule.
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save: Posting Cash Account is required.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[30]);
                    return;
                }
                // End of ACH validation securities for text elements in Io73.frm
            }
            else if (AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
            {
                // Canada rules start with one else-if chain for the originator ID and data centre
                // fields, then separate blocks that each return on failure. Lengths are raw,
                // untrimmed character counts; only the count is compared. Example: "12345" in
                // Text1[40] has length 5, not 10, so this message fires.
                if (Text1[40].Text.Length > 0 && Text1[40].Text.Length != 10)
                {
                    MBMessageBox.mbMsgBox("EFT Originator ID# must be 10 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[40]);
                    return;
                }
                else if (Text1[50].Text.Length > 0 && Text1[50].Text.Length != 10)
                {
                    MBMessageBox.mbMsgBox("Direct Deposit Originator ID# must be 10 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[50]);
                    return;
                }
                else if (Text1[40].Text.Length == 0 && Text1[41].Text.Length > 0)
                {
                    // An originator ID is required once its data centre field Text1[41] has text.
                    // The length rules above come first in the chain, so a wrong-length ID is
                    // reported before this one.
                    MBMessageBox.mbMsgBox("EFT Originator ID# required.");
                    FormManager.Frm_Set_Fcs(Text1[40]);
                    return;
                }
                else if (Text1[50].Text.Length == 0 && Text1[51].Text.Length > 0)
                {
                    MBMessageBox.mbMsgBox("Direct Deposit Originator ID# required.");
                    FormManager.Frm_Set_Fcs(Text1[50]);
                    return;
                }
                else if (Text1[41].Text.Length > 0 && Text1[41].Text.Length != 5)
                {
                    // A data centre value must be exactly 5 characters when present.
                    MBMessageBox.mbMsgBox("Destination Data Centre must be 5 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[41]);
                    return;
                }
                else if (Text1[51].Text.Length > 0 && Text1[51].Text.Length != 5)
                {
                    MBMessageBox.mbMsgBox("Destination Data Centre must be 5 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[51]);
                    return;
                }
                else if (Text1[40].Text.Length > 0 && Text1[41].Text.Length == 0)
                {
                    // Reached only after the ID in Text1[40] passed its length rule, so a valid ID
                    // still needs a data centre.
                    MBMessageBox.mbMsgBox("Destination Data Centre required.");
                    FormManager.Frm_Set_Fcs(Text1[41]);
                    return;
                }

                else if (Text1[50].Text.Length > 0 && Text1[51].Text.Length == 0)
                {
                    MBMessageBox.mbMsgBox("Destination Data Centre required.");
                    FormManager.Frm_Set_Fcs(Text1[51]);
                    return;
                }

                // Collects failures across each group of three fields so one message covers the
                // group. A group is valid when all three are blank or all three are filled.
                bool ValidationFailed = false;

                // Example: Text1[42] = "001", Text1[43] blank and Text1[44] = "555" set the flag
                // in this block and again in the Text1[44] block. Focus then goes to Text1[42].
                if (Text1[42].Text.Length > 0)
                {
                    if (Text1[43].Text.Length == 0 || Text1[44].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[43].Text.Length > 0)
                {
                    if (Text1[42].Text.Length == 0 || Text1[44].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[44].Text.Length > 0)
                {
                    if (Text1[42].Text.Length == 0 || Text1[43].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (ValidationFailed)
                {
                    MBMessageBox.mbMsgBox("If Institution ID# for Returns, Branch Routing# for Returns or Account# for Returns has an entry, then all must be entered.");
                    FormManager.Frm_Set_Fcs(Text1[42]);
                    return;
                }

                // No reset is needed before this group, because reaching here means the flag is
                // still false. Text1[52] to Text1[54] form the second returns group.
                if (Text1[52].Text.Length > 0)
                {
                    if (Text1[53].Text.Length == 0 || Text1[54].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[53].Text.Length > 0)
                {
                    if (Text1[52].Text.Length == 0 || Text1[54].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[54].Text.Length > 0)
                {
                    if (Text1[52].Text.Length == 0 || Text1[53].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (ValidationFailed)
                {
                    MBMessageBox.mbMsgBox("If Institution ID# for Returns, Branch Routing# for Returns or Account# for Returns has an entry, then all must be entered.");
                    FormManager.Frm_Set_Fcs(Text1[52]);
                    return;
                }

                // The flag is cleared before the settlement groups. It is already false here,
                // because each earlier true value ended in a return.
                ValidationFailed = false;

                // Settlement groups are Text1[45] to Text1[47], then Text1[55] to Text1[57], with
                // the same all-or-none rule.
                if (Text1[45].Text.Length > 0)
                {
                    if (Text1[46].Text.Length == 0 || Text1[47].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[46].Text.Length > 0)
                {
                    if (Text1[45].Text.Length == 0 || Text1[47].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[47].Text.Length > 0)
                {
                    if (Text1[45].Text.Length == 0 || Text1[46].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (ValidationFailed)
                {
                    MBMessageBox.mbMsgBox("If Institution ID# for Settlement, Branch Routing# for Settlement or Account# for Settlement has an entry, then all must be entered.");
                    FormManager.Frm_Set_Fcs(Text1[45]);
                    return;
                }

                if (Text1[55].Text.Length > 0)
                {
                    if (Text1[56].Text.Length == 0 || Text1[57].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[56].Text.Length > 0)
                {
                    if (Text1[55].Text.Length == 0 || Text1[57].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (Text1[57].Text.Length > 0)
                {
                    if (Text1[55].Text.Length == 0 || Text1[56].Text.Length == 0)
                    {
                        ValidationFailed = true;
                    }
                }

                if (ValidationFailed)
                {
                    MBMessageBox.mbMsgBox("If Institution ID# for Settlement, Branch Routing# for Settlement or Account# for Settlement has an entry, then all must be entered.");
                    FormManager.Frm_Set_Fcs(Text1[55]);
                    return;
                }

                // Length rules run only after the all-or-none checks, so a partly filled group is
                // reported before any wrong length. Institution IDs must be 3 characters and
                // branch routing numbers 5. The account fields Text1[44], Text1[47], Text1[54] and
                // Text1[57] have no length rule.
                if (Text1[42].Text.Length > 0 && Text1[42].Text.Length != 3)
                {
                    MBMessageBox.mbMsgBox("Institution ID# for Returns must be 3 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[42]);
                    return;
                }

                if (Text1[52].Text.Length > 0 && Text1[52].Text.Length != 3)
                {
                    MBMessageBox.mbMsgBox("Institution ID# for Returns must be 3 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[52]);
                    return;
                }

                if (Text1[43].Text.Length > 0 && Text1[43].Text.Length != 5)
                {
                    MBMessageBox.mbMsgBox("Branch Routing# for Returns must be 5 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[43]);
                    return;
                }

                if (Text1[53].Text.Length > 0 && Text1[53].Text.Length != 5)
                {
                    MBMessageBox.mbMsgBox("Branch Routing# for Returns must be 5 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[53]);
                    return;
                }

                if (Text1[45].Text.Length > 0 && Text1[45].Text.Length != 3)
                {
                    MBMessageBox.mbMsgBox("Institution ID# for Settlement must be 3 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[45]);
                    return;
                }

                if (Text1[55].Text.Length > 0 && Text1[55].Text.Length != 3)
                {
                    MBMessageBox.mbMsgBox("Institution ID# for Settlement must be 3 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[55]);
                    return;
                }

                if (Text1[46].Text.Length > 0 && Text1[46].Text.Length != 5)
                {
                    MBMessageBox.mbMsgBox("Branch Routing# for Settlement must be 5 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[46]);
                    return;
                }

                if (Text1[56].Text.Length > 0 && Text1[56].Text.Length != 5)
                {
                    MBMessageBox.mbMsgBox("Branch Routing# for Settlement must be 5 digits long.");
                    FormManager.Frm_Set_Fcs(Text1[56]);
                    return;
                }

                // Posting Cash Account Field Validations
                if (Text1[40].Text.Trim().Length > 0 && Text1[48].Text.Trim().Length == 0)
                {
                    // A filled EFT originator ID in Text1[40] requires the posting cash account in
                    // Text1[48].
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save: Posting Cash Account is required.");
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[48]);
                    return;
                }

                // IsCanadaBusinessNumberValid checks the business number in Text1[39] only when it
                // has text; a blank value is accepted.
                if (Text1[39].Text.Length > 0 && IsCanadaBusinessNumberValid(true) == false)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Business Number is not valid.");
                    FormManager.Frm_Set_Fcs(Text1[39]);
                    return;
                }
            }

            // Merchant ID (Text1[58]) and key (Text1[59]) must be entered together. These checks
            // apply to every edition.
            if (Text1[58].Text.Length > 0 && Text1[59].Text.Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to save: Missing Merchant Key entry.");
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[59]);
                return;
            }

            if (Text1[59].Text.Length > 0 && Text1[58].Text.Length == 0)
            {
                MBMessageBox.mbMsgBox("Unable to save: Missing Merchant ID entry.");
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[58]);
                return;
            }

            // Posting Cash Account Field Validations
            if (Text1[58].Text.Trim().Length > 0 && Text1[61].Text.Trim().Length == 0)
            {
                // A merchant ID also requires the posting cash account in Text1[61]. Trimmed
                // lengths are used here.
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save: Posting Cash Account is required.");
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[61]);
                return;
            }

            // With btnValidateMerchant enabled, IsValidMerchantIDAndKey(false) runs only if either
            // value differs from _MerchantIDLoaded or _MerchantKeyLoaded, so unchanged credentials
            // skip it. A false result returns without saving.
            if (btnValidateMerchant.Enabled)
            {
                if ((_MerchantIDLoaded != Text1[58].Text || _MerchantKeyLoaded != Text1[59].Text))
                {
                    if (IsValidMerchantIDAndKey(false) == false) return;
                }
            }
            else
            {
                // Without the validate button, only the trimmed length is checked. A non-empty
                // value must be exactly 12 characters, so outer spaces are ignored but inner ones
                // count.
                if (Text1[58].Text.Length > 0 && Text1[58].Text.Trim().Length != 12)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Merchant ID entry must be 12 characters long.");
                    FormManager.Frm_Set_Fcs(Text1[58]);
                    return;
                }

                if (Text1[59].Text.Length > 0 && Text1[59].Text.Trim().Length != 12)
                {
                    MBMessageBox.mbMsgBox("Unable to save: Merchant Key entry must be 12 characters long.");
                    FormManager.Frm_Set_Fcs(Text1[59]);
                    return;
                }
            }
            // Slots 1 to 29 go in order to Dbs_Upd_Rcd, so each index decides the cmpany column it
            // fills. Slot 9 is an empty string, and slots 0, 21 and 23 are still null when that
            // call runs. Slot 0 is reused below for field name lists.
            string[] Fld_Nme = new string[30];
            // Every Fld_Typ entry stays 0 except index 23, which is set to -1 before the record
            // write.
            Int32[] Fld_Typ = new int[30];
            //  company
            Fld_Nme[1] = Text1[7].Text;
            // Control order differs from column order: slot 2 takes Text1[1] and slot 4 takes
            // Text1[2]. Moving a value to another slot changes the column it is written to.
            Fld_Nme[2] = Text1[1].Text;
            Fld_Nme[3] = Text1[3].Text;
            Fld_Nme[4] = Text1[2].Text;
            Fld_Nme[5] = Text1[10].Text;
            Fld_Nme[6] = Text1[4].Text;
            Fld_Nme[7] = Text1[39].Text;
            Fld_Nme[8] = Text1[38].Text;
            Fld_Nme[9] = "";
            Fld_Nme[10] = Text1[18].Text;
            Fld_Nme[11] = Text1[8].Text;
            Fld_Nme[12] = Text1[6].Text;
            Fld_Nme[13] = Text1[15].Text;
            Fld_Nme[14] = Text1[27].Text;
            Fld_Nme[15] = Combo1.Text;
            Fld_Nme[16] = Text1[5].Text;
            // Text1[9] goes through Str_Num_Val and is stored as the string of that number, not
            // the raw text. Slot 20 follows the same pattern for ActTyp.
            Fld_Nme[17] = Convert.ToString(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text));
            Fld_Nme[18] = Text1[11].Text;
            Fld_Nme[19] = Text1[12].Text;
            Fld_Nme[20] = Convert.ToString(ZalriRix.StringUtilities.MBString.Str_Num_Val(ActTyp.Text));
            Fld_Nme[22] = Text1[37].Text;
            // Check box states are stored as the integer value of their state.
            Fld_Nme[24] = Convert.ToString((int)Check1[1].CheckState);
            Fld_Nme[25] = Convert.ToString((int)Check1[2].CheckState);
            Fld_Nme[26] = Convert.ToString((int)Check1[3].CheckState);
            Fld_Nme[27] = Text1[13].Text;
            Fld_Nme[28] = Text1[14].Text;
            Fld_Nme[29] = Text1[16].Text;
            Fld_Typ[23] = -1;
            // The whole company record is written before slots 23, 24 and 25 are reused below as
            // value buffers. The later writes must therefore stay after this call.
            ZalriRix.DB.CBFunctions.Dbs_Upd_Rcd(GlobalConstants.DtaPth, "cmpany", Fld_Nme, Fld_Typ, "", "");
            // reqaut comes from Check1[4]. Each later Dbs_Upd_Fld call passes tab-separated field
            // names and the same number of tab-separated values, matched by position. The ACH
            // header write pairs 8 names with 8 values, and the vendor write 38 with 38. Adding a
            // column means adding a name and a value at the same position.
            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", "reqaut", Convert.ToString((int)Check1[4].CheckState), "", "cmpnme");
            //  ach file layout
            //  field names to be passed to dbs_upd_fld
            Fld_Nme[0] = "orgbnk" + "\t" + "dstbnk" + "\t" + "optrtg" + "\t" + "idcode" + "\t" + "orgnme" + "\t" + "dstnme" + "\t" + "orgrtg" + "\t" + "dstrtg";

            //  Build string of field value pairs seperated by tab
            Fld_Nme[23] = Text1[23].Text + "\t" + Text1[21].Text + "\t" + Text1[22].Text + "\t" + Convert.ToString(this.cmbIdCodeDesignator.SelectedIndex) + "\t" + Convert.ToString(Convert.ToInt32(this.radioOriginName2.Checked)) + "\t" + Convert.ToString(Convert.ToInt32(this.radioDestinationName2.Checked)) + "\t" + Convert.ToString(Convert.ToInt32(this.radioOriginRouting2.Checked)) + "\t" + Convert.ToString(Convert.ToInt32(this.radioDestinationRouting2.Checked));
            //  Write ach fields to db cmpany table
            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", Fld_Nme[0], Fld_Nme[23], "", "cmpnme");

            // company archive flag
            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", "isarch", Convert.ToString(Convert.ToInt32(mnuSetAsCompanyArchive.CheckState)), "", "cmpnme");

            // usessl is written from Check1[5]. In the vendor values that follow, Check1[10] comes
            // before Check1[9], so the place in the string decides the column, not the control
            // index. The CCD write pairs 5 names with 5 values, ending with
            // cmbPolicyOriginCode.SelectedIndex.
            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", "usessl", Convert.ToString(Convert.ToInt32((int)Check1[5].CheckState)), "", "cmpnme");
            //  build vendor-related ach fields

            //  field names to be passed to dbs_upd_fld
            Fld_Nme[0] = "rtnvnd\tbnkvnd\tactvnd\torgvnd\tdstvnd\toptvnd\tidcvnd\tdbtvnd\thrdvnd\tfilvnd\tornmvn\tdsnmvn\torrtvn\tdsrtvn\tdepact\tvndoid\tvndctr\tvndirt\tvndrrt\tvndart\tvndist\tvndsrt\tvndast\tvndtrc\tvndhrd\tvndeft\tpyroid\tpyrctr\tpyrirt\tpyrrrt\tpyrart\tpyrist\tpyrsrt\tpyrast\tpyrhrd\tpyrtrc\tpyrrbc\tvndrbc";
            //  Build string of field value pairs seperated by tab
            Fld_Nme[24] = Text1[24].Text + "\t" + Text1[25].Text + "\t" + Convert.ToString(ZalriRix.StringUtilities.MBString.Str_Num_Val(ActTypVnd.Text)) + "\t" + Text1[26].Text + "\t" + Text1[28].Text + "\t" + Text1[29].Text + "\t" + Convert.ToString(this.cmbIdCodeDesignatorVendor.SelectedIndex) + "\t" + Convert.ToString((int)Check1[6].CheckState) + "\t" + Convert.ToString((int)Check1[7].CheckState) + "\t" + Convert.ToString((int)Check1[8].CheckState) + "\t" + Convert.ToString(Convert.ToInt32(radioOriginNameVendor2.Checked)) + "\t" + Convert.ToString(Convert.ToInt32(radioDestinationNameVendor2.Checked)) + "\t" + Convert.ToString(Convert.ToInt32(radioOriginRoutingVendor2.Checked)) + "\t" + Convert.ToString(Convert.ToInt32(radioDestinationRoutingVendor2.Checked)) + "\t" + Convert.ToString(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[30].Text));
            //  Add in Canada Vendor fields
            Fld_Nme[24] += "\t" + Text1[40].Text + "\t" + Text1[41].Text + "\t" + Text1[42].Text + "\t" + Text1[43].Text + "\t" + Text1[44].Text + "\t" + Text1[45].Text + "\t" + Text1[46].Text + "\t" + Text1[47].Text + "\t" + Convert.ToString((int)Check1[10].CheckState) + "\t" + Convert.ToString((int)Check1[9].CheckState) + "\t" + Convert.ToString(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[48].Text)) + "\t" + Text1[50].Text + "\t" + Text1[51].Text + "\t" + Text1[52].Text + "\t" + Text1[53].Text + "\t" + Text1[54].Text + "\t" + Text1[55].Text + "\t" + Text1[56].Text + "\t" + Text1[57].Text + "\t" + Convert.ToString((int)Check1[11].CheckState) + "\t" + Convert.ToString((int)Check1[12].CheckState) + "\t" + Text1[62].Text + "\t" + Text1[63].Text;
            //  Write ach fields to db cmpany table
            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", Fld_Nme[0], Fld_Nme[24], "", "cmpnme");

            // Build from field names
            Fld_Nme[0] = "ccdmid" + "\t" + "ccdmky" + "\t" + "ccdact" + "\t" + "usevlt" + "\t" + "acapoc";
            //  build from field values seperated by tabs
            Fld_Nme[25] = Text1[58].Text + "\t" + Text1[59].Text + "\t" + Convert.ToString(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[61].Text)) + "\t" + Convert.ToString((int)Check1[13].CheckState) + "\t" + cmbPolicyOriginCode.SelectedIndex;
            //  Write CCD fields to the db cmpany table
            ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "cmpany", Fld_Nme[0], Fld_Nme[25], "", "cmpnme");
            // Called only after every write, including isarch, has been issued.
            ZalriRix.MasterBuilder.Forms.Main.MBMainMenu.DefInstance.SetArchiveFlag();
            // Changes is reset to 0 before the exit handler runs, so that handler starts with the
            // change count already zero.
            Changes = 0;
            // The form closes through the same handler as its Exit menu item, with Mnu_Exit passed
            // as the sender.
            Mnu_Exit_Click(Mnu_Exit, eventArgs);
        }
    }
}
