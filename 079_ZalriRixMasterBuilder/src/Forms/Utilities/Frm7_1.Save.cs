/*
 * Validates the company settings form and, when every check passes, writes the values to the
 * company record in one database transaction. Save runs checks in a fixed order, and the first one
 * that fails shows a message, moves focus to the offending box and returns without writing
 * anything. The US edition checks bank and ACH header entries, and the Canada edition checks
 * originator and routing entries. Merchant and code entries are checked for both editions. Once
 * the checks pass, the logo copy is saved, the rows are updated and committed, the pending-change
 * count is cleared and the form's exit handler runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIManagement.Drawing;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
  internal partial class Frm7_1 : VbxForm
  {
    /// <summary>
    /// Save menu handler. Every early return happens before any database write, so cancelling or
    /// failing a check leaves the stored record unchanged.
    /// </summary>
    public void Mnu_Save_Click(object eventSender, EventArgs eventArgs)
    {
      // One connection serves the state tax lookup and the update transaction, and the using block
      // disposes it on every return path, including the many early exits below.
      using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        string stateTaxId = string.Empty;
        string requiredSuffix = string.Empty;
        // When this security check returns true, the save stops before any field is examined.
        if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave))
          return;
        // A zero result from the form-wide text check ends the save; it runs before the
        // edition-specific checks, so its findings are reported first.
        if (FormManager.Frm_Vfy_Txt(this, 0.0M, 0.0M, true) == 0)
          return;
        // The edition decides which block of bank checks runs. Any other edition skips both blocks
        // and goes straight to the merchant checks.
        if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
        {
          // Text1[11] and Text1[12] pair with ActTyp; Text1[25] and Text1[24] pair with ActTypVnd.
          // Both pairs are checked for a missing account number first, then for a missing routing
          // number, then for a missing account type. The message grows when the type is also
          // blank: a routing entry with no account and no type gives "Account Number and Account
          // Type are required."
          if (this.Text1[11].Text.Trim().Length == 0 && this.Text1[12].Text.Trim().Length > 0)
          {
            requiredSuffix = "is";
            if (this.ActTyp.Text.Trim().Length == 0)
              requiredSuffix = "and Account Type are";
            MBMessageBox.mbMsgBox("Account Number " + requiredSuffix + " required.");
            FormManager.Frm_Set_Fcs(this.Text1[11]);
            return;
          }
          // Same rule as above for the second pair: a routing entry in Text1[24] with an empty
          // Text1[25] is rejected.
          if (this.Text1[25].Text.Trim().Length == 0 && this.Text1[24].Text.Trim().Length > 0)
          {
            requiredSuffix = "is";
            if (this.ActTypVnd.Text.Trim().Length == 0)
              requiredSuffix = "and Account Type are";
            MBMessageBox.mbMsgBox("Account Number " + requiredSuffix + " required.");
            FormManager.Frm_Set_Fcs(this.Text1[25]);
            return;
          }
          // Reverse case: an account number with no routing number. Any text that trims to empty
          // counts as blank here.
          if (this.Text1[12].Text.Trim().Length == 0 && this.Text1[11].Text.Trim().Length > 0)
          {
            requiredSuffix = "is";
            if (this.ActTyp.Text.Trim().Length == 0)
              requiredSuffix = "and Account Type are";
            MBMessageBox.mbMsgBox("Routing Number " + requiredSuffix + " required.");
            FormManager.Frm_Set_Fcs(this.Text1[12]);
            return;
          }
          if (this.Text1[24].Text.Trim().Length == 0 && this.Text1[25].Text.Trim().Length > 0)
          {
            requiredSuffix = "is";
            if (this.ActTypVnd.Text.Trim().Length == 0)
              requiredSuffix = "and Account Type are";
            MBMessageBox.mbMsgBox("Routing Number " + requiredSuffix + " required.");
            FormManager.Frm_Set_Fcs(this.Text1[24]);
            return;
          }
          // Reached only when each pair is either fully blank or fully filled, so this catches the
          // case where both numbers are present and only the type is missing.
          if (this.Text1[12].Text.Trim().Length > 0 && this.Text1[11].Text.Trim().Length > 0 && this.ActTyp.Text.Trim().Length == 0)
          {
            MBMessageBox.mbMsgBox("Account Type required.");
            FormManager.Frm_Set_Fcs(ActTyp);
            return;
          }
          if (this.Text1[24].Text.Trim().Length > 0 && this.Text1[25].Text.Trim().Length > 0 && this.ActTypVnd.Text.Trim().Length == 0)
          {
            MBMessageBox.mbMsgBox("Account Type required.");
            FormManager.Frm_Set_Fcs(ActTypVnd);
            return;
          }
          // The lookup runs only when both Text1[38] and Text1[10] have text; the value from
          // Text1[10] is upper-cased before it is matched.
          if (this.Text1[38].Text != "" && this.Text1[10].Text != "")
          {
            stateTaxId = MiddleMan.GetField(connection, "stetax", "stetax", this.Text1[10].Text.ToUpper(), "state_");
            // An empty lookup result only warns. The save goes on only when the answer equals
            // mbYes, so any other answer stops it.
            if (stateTaxId == "" && MBMessageBox.mbMsgBox("Warning: There is no State Tax Id# for the company.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes)
              return;
          }
          // Each radio option that takes its header value from a text box needs that box filled.
          // Unlike the bank checks, these tests use the raw Length, so a box that holds only
          // spaces passes.
          if (this.radioOriginName2.Checked && this.Text1[23].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Origin Bank Name is required when the option is selected to use the Origin Bank Name in the 'Immediate Origin Name' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[23]);
            return;
          }
          if (this.radioDestinationName2.Checked && this.Text1[21].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Destination Bank Name is required when the option is selected to use the Destination Bank Name in the 'Immediate Destination Name' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[21]);
            return;
          }
          if (this.radioDestinationRouting2.Checked && this.Text1[22].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Optional Bank Routing# is required when the option is selected to use the Optional Routing# in the 'Immediate Destination' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[22]);
            return;
          }
          if (this.radioOriginRouting4.Checked && this.Text1[74].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Custom Immediate Origin is required when the option is selected to use the Custom 'Immediate Origin' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[74]);
            return;
          }
          // This digits check runs even when the Custom option is off, so a non-numeric entry
          // blocks saving even though it would not be used.
          if (this.Text1[74].Text.Length > 0 && MBString.Str_Not_Ins(0, this.Text1[74].Text, "1234567890"))
          {
            MBMessageBox.mbMsgBox("Unable to save. Custom Immediate Origin needs to contain only numbers.");
            FormManager.Frm_Set_Fcs(this.Text1[74]);
            return;
          }
          if (this.radioOriginNameVendor2.Checked && this.Text1[26].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Origin Bank Name is required when the option is selected to use the Origin Bank Name in the 'Immediate Origin Name' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[26]);
            return;
          }
          if (this.radioDestinationNameVendor2.Checked && this.Text1[28].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Destination Bank Name is required when the option is selected to use the Destination Bank Name in the 'Immediate Destination Name' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[28]);
            return;
          }
          if (this.radioDestinationRoutingVendor2.Checked && this.Text1[29].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Optional Bank Routing# is required when the option is selected to use the Optional Routing# in the 'Immediate Destination' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[29]);
            return;
          }
          if (this.radioOriginRoutingVendor4.Checked && this.Text1[76].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Custom Immediate Origin is required when the option is selected to use the Custom 'Immediate Origin' field in the ACH file header record.");
            FormManager.Frm_Set_Fcs(this.Text1[76]);
            return;
          }
          if (this.Text1[76].Text.Length > 0 && MBString.Str_Not_Ins(0, this.Text1[76].Text, "1234567890"))
          {
            MBMessageBox.mbMsgBox("Unable to save. Custom Immediate Origin needs to contain only numbers.");
            FormManager.Frm_Set_Fcs(this.Text1[76]);
            return;
          }
          // A vendor routing number in Text1[24] needs a posting cash account in Text1[30], which
          // is later stored through Str_Num_Val.
          if (this.Text1[24].Text.Trim().Length > 0 && this.Text1[30].Text.Trim().Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Posting Cash Account is required.");
            FormManager.Frm_Set_Fcs(this.Text1[30]);
            return;
          }
          // Text1[68] and Text1[69] get the same digits-only test as the custom origin boxes; an
          // empty box is allowed.
          if (this.Text1[68].Text.Length > 0 && MBString.Str_Not_Ins(0, this.Text1[68].Text, "1234567890"))
          {
            MBMessageBox.mbMsgBox("Unable to save. Company ID needs to contain only numbers.");
            FormManager.Frm_Set_Fcs(this.Text1[68]);
            return;
          }
          if (this.Text1[69].Text.Length > 0 && MBString.Str_Not_Ins(0, this.Text1[69].Text, "1234567890"))
          {
            MBMessageBox.mbMsgBox("Unable to save. Company ID needs to contain only numbers.");
            FormManager.Frm_Set_Fcs(this.Text1[69]);
            return;
          }
          // These are confirmations, not errors. A filled custom origin whose Custom radio is not
          // selected is kept, but the user is asked first, and only an mbNo answer cancels the
          // save.
          if (this.Text1[74].Text.Length > 0 && !this.radioOriginRouting4.Checked && MBMessageBox.mbMsgBox("Custom Immediate Origin will not be used in the payroll ACH file creation unless the 'Custom' option is chosen.\n\nDo you want to save anyway?", 260) == MBMessageBox.mbNo)
            return;
          if (this.Text1[76].Text.Length > 0 && !this.radioOriginRoutingVendor4.Checked && MBMessageBox.mbMsgBox("Custom Immediate Origin will not be used in the vendor ACH file creation unless the 'Custom' option is chosen.\n\nDo you want to save anyway?", 260) == MBMessageBox.mbNo)
            return;
        }
        else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
        {
          // Canada checks use untrimmed Length throughout. An originator ID must be exactly 10
          // characters when present, so a 9-character entry is rejected and an empty one passes
          // this test.
          if (this.Text1[40].Text.Length > 0 && this.Text1[40].Text.Length != 10)
          {
            MBMessageBox.mbMsgBox("EFT Originator ID# needs to be 10 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[40]);
            return;
          }
          if (this.Text1[50].Text.Length > 0 && this.Text1[50].Text.Length != 10)
          {
            MBMessageBox.mbMsgBox("Direct Deposit Originator ID# needs to be 10 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[50]);
            return;
          }
          // A data centre entry without an originator ID is rejected here. The 5-character length
          // test for the data centre comes after, so a missing ID is reported first.
          if (this.Text1[40].Text.Length == 0 && this.Text1[41].Text.Length > 0)
          {
            MBMessageBox.mbMsgBox("EFT Originator ID# required.");
            FormManager.Frm_Set_Fcs(this.Text1[40]);
            return;
          }
          if (this.Text1[50].Text.Length == 0 && this.Text1[51].Text.Length > 0)
          {
            MBMessageBox.mbMsgBox("Direct Deposit Originator ID# required.");
            FormManager.Frm_Set_Fcs(this.Text1[50]);
            return;
          }
          // Text1[41] and Text1[51] must be exactly 5 characters once entered.
          if (this.Text1[41].Text.Length > 0 && this.Text1[41].Text.Length != 5)
          {
            MBMessageBox.mbMsgBox("Destination Data Centre needs to be 5 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[41]);
            return;
          }
          if (this.Text1[51].Text.Length > 0 && this.Text1[51].Text.Length != 5)
          {
            MBMessageBox.mbMsgBox("Destination Data Centre needs to be 5 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[51]);
            return;
          }
          if (this.Text1[40].Text.Length > 0 && this.Text1[41].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Destination Data Centre required.");
            FormManager.Frm_Set_Fcs(this.Text1[41]);
            return;
          }
          if (this.Text1[50].Text.Length > 0 && this.Text1[51].Text.Length == 0)
          {
            MBMessageBox.mbMsgBox("Destination Data Centre required.");
            FormManager.Frm_Set_Fcs(this.Text1[51]);
            return;
          }
          // Each three-box group is all or nothing: any filled box requires the other two. For
          // example, Text1[42] = "123" with Text1[43] empty sets the flag. The trio tests run
          // before the 3 and 5 character length tests, so an incomplete group is reported before a
          // wrong length.
          bool returnsIncomplete = false;
          if (this.Text1[42].Text.Length > 0)
          {
            if (this.Text1[43].Text.Length == 0 || this.Text1[44].Text.Length == 0)
              returnsIncomplete = true;
          }
          if (this.Text1[43].Text.Length > 0)
          {
            if (this.Text1[42].Text.Length == 0 || this.Text1[44].Text.Length == 0)
              returnsIncomplete = true;
          }
          // The three tests can set the same flag more than once; one hit is enough, and focus
          // always goes to the group's first box, Text1[42], whichever box is missing.
          if (this.Text1[44].Text.Length > 0 && (this.Text1[42].Text.Length == 0 || this.Text1[43].Text.Length == 0))
            returnsIncomplete = true;
          if (returnsIncomplete)
          {
            MBMessageBox.mbMsgBox("If Institution ID# for Returns, Branch Routing# for Returns or Account# for Returns has an entry, then all need to be entered.");
            FormManager.Frm_Set_Fcs(this.Text1[42]);
            return;
          }
          // The flag is reused for the second returns group. It is still false here, because a
          // true value would have returned above.
          if (this.Text1[52].Text.Length > 0)
          {
            if (this.Text1[53].Text.Length == 0 || this.Text1[54].Text.Length == 0)
              returnsIncomplete = true;
          }
          if (this.Text1[53].Text.Length > 0)
          {
            if (this.Text1[52].Text.Length == 0 || this.Text1[54].Text.Length == 0)
              returnsIncomplete = true;
          }
          if (this.Text1[54].Text.Length > 0 && (this.Text1[52].Text.Length == 0 || this.Text1[53].Text.Length == 0))
            returnsIncomplete = true;
          if (returnsIncomplete)
          {
            MBMessageBox.mbMsgBox("If Institution ID# for Returns, Branch Routing# for Returns or Account# for Returns has an entry, then all need to be entered.");
            FormManager.Frm_Set_Fcs(this.Text1[52]);
            return;
          }
          // Settlement groups follow the same all-or-nothing rule, with Text1[45]-[47] and
          // Text1[55]-[57], and focus goes to the first box of the failing group.
          bool settlementIncomplete = false;
          if (this.Text1[45].Text.Length > 0)
          {
            if (this.Text1[46].Text.Length == 0 || this.Text1[47].Text.Length == 0)
              settlementIncomplete = true;
          }
          if (this.Text1[46].Text.Length > 0)
          {
            if (this.Text1[45].Text.Length == 0 || this.Text1[47].Text.Length == 0)
              settlementIncomplete = true;
          }
          if (this.Text1[47].Text.Length > 0 && (this.Text1[45].Text.Length == 0 || this.Text1[46].Text.Length == 0))
            settlementIncomplete = true;
          if (settlementIncomplete)
          {
            MBMessageBox.mbMsgBox("If Institution ID# for Settlement, Branch Routing# for Settlement or Account# for Settlement has an entry, then all need to be entered.");
            FormManager.Frm_Set_Fcs(this.Text1[45]);
            return;
          }
          if (this.Text1[55].Text.Length > 0)
          {
            if (this.Text1[56].Text.Length == 0 || this.Text1[57].Text.Length == 0)
              settlementIncomplete = true;
          }
          if (this.Text1[56].Text.Length > 0)
          {
            if (this.Text1[55].Text.Length == 0 || this.Text1[57].Text.Length == 0)
              settlementIncomplete = true;
          }
          if (this.Text1[57].Text.Length > 0 && (this.Text1[55].Text.Length == 0 || this.Text1[56].Text.Length == 0))
            settlementIncomplete = true;
          if (settlementIncomplete)
          {
            MBMessageBox.mbMsgBox("If Institution ID# for Settlement, Branch Routing# for Settlement or Account# for Settlement has an entry, then all need to be entered.");
            FormManager.Frm_Set_Fcs(this.Text1[55]);
            return;
          }
          // Length rules for the group boxes: institution IDs take 3 characters and branch routing
          // numbers take 5. The account boxes Text1[44], [47], [54] and [57] get no length test.
          if (this.Text1[42].Text.Length > 0 && this.Text1[42].Text.Length != 3)
          {
            MBMessageBox.mbMsgBox("Institution ID# for Returns needs to be 3 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[42]);
            return;
          }
          if (this.Text1[52].Text.Length > 0 && this.Text1[52].Text.Length != 3)
          {
            MBMessageBox.mbMsgBox("Institution ID# for Returns needs to be 3 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[52]);
            return;
          }
          if (this.Text1[43].Text.Length > 0 && this.Text1[43].Text.Length != 5)
          {
            MBMessageBox.mbMsgBox("Branch Routing# for Returns needs to be 5 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[43]);
            return;
          }
          if (this.Text1[53].Text.Length > 0 && this.Text1[53].Text.Length != 5)
          {
            MBMessageBox.mbMsgBox("Branch Routing# for Returns needs to be 5 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[53]);
            return;
          }
          if (this.Text1[45].Text.Length > 0 && this.Text1[45].Text.Length != 3)
          {
            MBMessageBox.mbMsgBox("Institution ID# for Settlement needs to be 3 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[45]);
            return;
          }
          if (this.Text1[55].Text.Length > 0 && this.Text1[55].Text.Length != 3)
          {
            MBMessageBox.mbMsgBox("Institution ID# for Settlement needs to be 3 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[55]);
            return;
          }
          if (this.Text1[46].Text.Length > 0 && this.Text1[46].Text.Length != 5)
          {
            MBMessageBox.mbMsgBox("Branch Routing# for Settlement needs to be 5 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[46]);
            return;
          }
          if (this.Text1[56].Text.Length > 0 && this.Text1[56].Text.Length != 5)
          {
            MBMessageBox.mbMsgBox("Branch Routing# for Settlement needs to be 5 digits long.");
            FormManager.Frm_Set_Fcs(this.Text1[56]);
            return;
          }
          // An EFT originator ID in Text1[40] requires a posting cash account in Text1[48]. Both
          // are trimmed, so spaces alone count as empty.
          if (this.Text1[40].Text.Trim().Length > 0 && this.Text1[48].Text.Trim().Length == 0)
          {
            MBMessageBox.mbMsgBox("Unable to save. Posting Cash Account is required.");
            FormManager.Frm_Set_Fcs(this.Text1[48]);
            return;
          }
          // The business number is validated only when Text1[39] has text, so an empty entry is
          // allowed.
          if (this.Text1[39].Text.Length > 0 && !this.IsCanadaBusinessNumberValid(true))
          {
            MBMessageBox.mbMsgBox("Unable to save. The Business Number you entered is not valid.");
            FormManager.Frm_Set_Fcs(this.Text1[39]);
            return;
          }
        }
        // These checks run for every edition. Merchant ID (Text1[58]) and key (Text1[59]) must be
        // entered together, and the missing one gets the focus.
        if (this.Text1[58].Text.Length > 0 && this.Text1[59].Text.Length == 0)
        {
          MBMessageBox.mbMsgBox("Unable to save. Missing Merchant Key entry.");
          FormManager.Frm_Set_Fcs(this.Text1[59]);
          return;
        }
        if (this.Text1[59].Text.Length > 0 && this.Text1[58].Text.Length == 0)
        {
          MBMessageBox.mbMsgBox("Unable to save. Missing Merchant ID entry.");
          FormManager.Frm_Set_Fcs(this.Text1[58]);
          return;
        }
        // A merchant ID needs a posting cash account in Text1[61]. The test is trimmed, so an ID
        // made only of spaces does not trigger it.
        if (this.Text1[58].Text.Trim().Length > 0 && this.Text1[61].Text.Trim().Length == 0)
        {
          MBMessageBox.mbMsgBox("Unable to save. A Posting Cash Account is required.");
          FormManager.Frm_Set_Fcs(this.Text1[61]);
          return;
        }
        // With the validate button enabled, the entries are checked through
        // IsValidMerchantIDAndKey. With it disabled, only the length checks below apply.
        if (this.btnValidateMerchant.Enabled)
        {
          // Validation runs only when either entry differs from the values recorded in
          // _MerchantIDLoaded and _MerchantKeyLoaded, so an unchanged pair is saved without being
          // checked again.
          if ((this._MerchantIDLoaded != this.Text1[58].Text || this._MerchantKeyLoaded != this.Text1[59].Text) && !this.IsValidMerchantIDAndKey(false))
            return;
        }
        else
        {
          // When not validated through the button, each entry must trim to exactly 12 characters
          // once anything is typed.
          if (this.Text1[58].Text.Length > 0 && this.Text1[58].Text.Trim().Length != 12)
          {
            MBMessageBox.mbMsgBox("Unable to save. The Merchant ID entry needs to be 12 characters long.");
            FormManager.Frm_Set_Fcs(this.Text1[58]);
            return;
          }
          if (this.Text1[59].Text.Length > 0 && this.Text1[59].Text.Trim().Length != 12)
          {
            MBMessageBox.mbMsgBox("Unable to save. The Merchant Key entry needs to be 12 characters long.");
            FormManager.Frm_Set_Fcs(this.Text1[59]);
            return;
          }
        }
        // The NAICS check has no return of its own. The else branch holds the rest of the save, so
        // a code that does not trim to 6 characters stops here.
        if (this.Text1[66].Text.Length > 0 && this.Text1[66].Text.Trim().Length != 6)
        {
          MBMessageBox.mbMsgBox("Unable to save. The EEO NAICS Code needs to be 6 digits long.");
          FormManager.Frm_Set_Fcs(this.Text1[66]);
        }
        else
        {
          // The logo copy is made before any database work. A false result moves focus to the logo
          // path box and stops the save, and no rows are written.
          if (!this.SaveCopyOfLogoFile())
          {
            FormManager.Frm_Set_Fcs(this.Text1[67]);
          }
          else
          {
            // Each RecordDataInfo pairs a column name with the text to store. The whole list is
            // written in one IsUpdatedRecord call inside the transaction below.
            List<RecordDataInfo> recordDataInfoList = new List<RecordDataInfo>();
            recordDataInfoList.Add(new RecordDataInfo("cmpnme", this.Text1[7].Text));
            recordDataInfoList.Add(new RecordDataInfo("cmpad1", this.Text1[1].Text));
            recordDataInfoList.Add(new RecordDataInfo("cmpad2", this.Text1[3].Text));
            recordDataInfoList.Add(new RecordDataInfo("ctynme", this.Text1[2].Text));
            recordDataInfoList.Add(new RecordDataInfo("state_", this.Text1[10].Text));
            recordDataInfoList.Add(new RecordDataInfo("zipcde", this.Text1[4].Text));
            recordDataInfoList.Add(new RecordDataInfo("licnum", this.Text1[39].Text));
            recordDataInfoList.Add(new RecordDataInfo("fedtax", this.Text1[38].Text));
            recordDataInfoList.Add(new RecordDataInfo("rslnum", this.Text1[18].Text));
            recordDataInfoList.Add(new RecordDataInfo("phnnum", this.Text1[8].Text));
            recordDataInfoList.Add(new RecordDataInfo("faxnum", this.Text1[6].Text));
            recordDataInfoList.Add(new RecordDataInfo("usrdf1", this.Text1[15].Text));
            recordDataInfoList.Add(new RecordDataInfo("usrdf2", this.Text1[27].Text));
            recordDataInfoList.Add(new RecordDataInfo("archiv", this.Combo1.Text));
            recordDataInfoList.Add(new RecordDataInfo("e_mail", this.Text1[5].Text));
            // Numeric columns are passed through Str_Num_Val and then turned back into a string,
            // rather than storing the raw box text.
            recordDataInfoList.Add(new RecordDataInfo("rccgrp", MBString.Str_Num_Val(this.Text1[9].Text).ToString()));
            recordDataInfoList.Add(new RecordDataInfo("bnkact", this.Text1[11].Text));
            recordDataInfoList.Add(new RecordDataInfo("rtnmbr", this.Text1[12].Text));
            recordDataInfoList.Add(new RecordDataInfo("acttyp", MBString.Str_Num_Val(this.ActTyp.Text).ToString()));
            recordDataInfoList.Add(new RecordDataInfo("ntetxt", this.Text1[37].Text));
            // A CheckState converts to its enum number: Unchecked gives "0", Checked gives "1" and
            // Indeterminate gives "2".
            recordDataInfoList.Add(new RecordDataInfo("hrdrtn", Convert.ToInt32(Check1[1].CheckState).ToString()));
            recordDataInfoList.Add(new RecordDataInfo("cmpdbt", Convert.ToInt32(Check1[2].CheckState).ToString()));
            recordDataInfoList.Add(new RecordDataInfo("filbch", Convert.ToInt32(Check1[3].CheckState).ToString()));
            recordDataInfoList.Add(new RecordDataInfo("emlsvr", this.Text1[13].Text));
            recordDataInfoList.Add(new RecordDataInfo("svrprt", this.Text1[14].Text));
            recordDataInfoList.Add(new RecordDataInfo("dilout", this.Text1[16].Text));
            // Only the file name is stored, so "images\logo.png" becomes "logo.png".
            recordDataInfoList.Add(new RecordDataInfo("lgofle", Path.GetFileName(this.Text1[67].Text)));
            recordDataInfoList.Add(new RecordDataInfo("cmp_id", this.Text1[68].Text));
            recordDataInfoList.Add(new RecordDataInfo("cmpvnd", this.Text1[69].Text));
            recordDataInfoList.Add(new RecordDataInfo("cusorg", this.Text1[74].Text));
            recordDataInfoList.Add(new RecordDataInfo("orgprf", this.Text1[75].Text));
            recordDataInfoList.Add(new RecordDataInfo("cusorv", this.Text1[76].Text));
            recordDataInfoList.Add(new RecordDataInfo("orgprv", this.Text1[77].Text));
            recordDataInfoList.Add(new RecordDataInfo("disdta", this.Text1[78].Text));
            recordDataInfoList.Add(new RecordDataInfo("disdtv", this.Text1[79].Text));
            // When Text1[70] is hidden, twlsid and twlkey are left out of the list, so the update
            // does not include those two columns; the name and email columns are sent in both
            // cases.
            if (!this.Text1[70].Visible)
            {
              recordDataInfoList.Add(new RecordDataInfo("twlnme", this.Text1[72].Text));
              recordDataInfoList.Add(new RecordDataInfo("twleml", this.Text1[73].Text));
            }
            else
            {
              recordDataInfoList.Add(new RecordDataInfo("twlsid", this.Text1[70].Text));
              recordDataInfoList.Add(new RecordDataInfo("twlkey", this.Text1[71].Text));
              recordDataInfoList.Add(new RecordDataInfo("twlnme", this.Text1[72].Text));
              recordDataInfoList.Add(new RecordDataInfo("twleml", this.Text1[73].Text));
            }
            recordDataInfoList.Add(new RecordDataInfo("twlbcc", Convert.ToInt32(Check1[14].CheckState).ToString()));
            try
            {
              // All updates from here to Commit share one transaction. An SQLException from any of
              // them lands in the catch below, before Commit is reached.
              using (Transaction transaction = connection.BeginTransaction())
              {
                // The record list goes first. The calls after it each update further company
                // columns using the same trailing "cmpnme" argument, except the dbprps update.
                MiddleMan.IsUpdatedRecord(transaction, "cmpany", recordDataInfoList, "", "cmpnme");
                MiddleMan.IsUpdatedField(transaction, "cmpany", "reqaut", Convert.ToInt32(Check1[4].CheckState).ToString(), "", "cmpnme", false);
                // The three origin-routing radios map to codes 1, 2 and 3. If none of them is
                // checked, 0 is stored. The vendor block below uses the same mapping.
                int payrollOriginRouting = 0;
                if (this.radioOriginRouting2.Checked)
                  payrollOriginRouting = 1;
                if (this.radioOriginRouting3.Checked)
                  payrollOriginRouting = 2;
                if (this.radioOriginRouting4.Checked)
                  payrollOriginRouting = 3;
                // Multi-column updates pass tab-joined names and values that are matched by
                // position, so the value string must list its parts in the same order as the
                // names. Here there are 8 of each.
                string fieldNames = "orgbnk\tdstbnk\toptrtg\tidcode\torgnme\tdstnme\torgrtg\tdstrtg";
                string fieldValues = this.Text1[23].Text + "\t" + this.Text1[21].Text + "\t" + this.Text1[22].Text + "\t" + this.cmbIdCodeDesignator.SelectedIndex.ToString() + "\t" + Convert.ToInt32(this.radioOriginName2.Checked).ToString() + "\t" + Convert.ToInt32(this.radioDestinationName2.Checked).ToString() + "\t" + payrollOriginRouting.ToString() + "\t" + Convert.ToInt32(this.radioDestinationRouting2.Checked).ToString();
                MiddleMan.IsUpdatedField(transaction, "cmpany", fieldNames, fieldValues, "", "cmpnme", false);
                // The archive flag comes from the menu item's check state and goes to dbprps with
                // empty strings where the company updates pass "cmpnme".
                MiddleMan.IsUpdatedField(transaction, "dbprps", "isarch", Convert.ToInt32(mnuSetAsCompanyArchive.CheckState).ToString(), "", "", false);
                MiddleMan.IsUpdatedField(transaction, "cmpany", "usessl", Convert.ToInt32(Check1[5].CheckState).ToString(), "", "cmpnme", false);
                int vendorOriginRouting = 0;
                if (this.radioOriginRoutingVendor2.Checked)
                  vendorOriginRouting = 1;
                if (this.radioOriginRoutingVendor3.Checked)
                  vendorOriginRouting = 2;
                if (this.radioOriginRoutingVendor4.Checked)
                  vendorOriginRouting = 3;
                // 41 column names, matched by position to the values on the next line. Check1[10]
                // precedes Check1[9] and Text1[64] is skipped, so any reordering of names or
                // values shifts every column after it.
                fieldNames = "rtnvnd\tbnkvnd\tactvnd\torgvnd\tdstvnd\toptvnd\tidcvnd\tdbtvnd\thrdvnd\tfilvnd\tornmvn\tdsnmvn\torrtvn\tdsrtvn\tdepact\tvndoid\tvndctr\tvndirt\tvndrrt\tvndart\tvndist\tvndsrt\tvndast\tvndtrc\tvndhrd\tvndeft\tpyroid\tpyrctr\tpyrirt\tpyrrrt\tpyrart\tpyrist\tpyrsrt\tpyrast\tpyrhrd\tpyrtrc\tpyrrbc\tvndrbc\teeonum\teeocde\tclscde";
                fieldValues = this.Text1[24].Text + "\t" + this.Text1[25].Text + "\t" + MBString.Str_Num_Val(this.ActTypVnd.Text).ToString() + "\t" + this.Text1[26].Text + "\t" + this.Text1[28].Text + "\t" + this.Text1[29].Text + "\t" + this.cmbIdCodeDesignatorVendor.SelectedIndex.ToString() + "\t" + Convert.ToInt32(Check1[6].CheckState).ToString() + "\t" + Convert.ToInt32(Check1[7].CheckState).ToString() + "\t" + Convert.ToInt32(Check1[8].CheckState).ToString() + "\t" + Convert.ToInt32(this.radioOriginNameVendor2.Checked).ToString() + "\t" + Convert.ToInt32(this.radioDestinationNameVendor2.Checked).ToString() + "\t" + vendorOriginRouting.ToString() + "\t" + Convert.ToInt32(this.radioDestinationRoutingVendor2.Checked).ToString() + "\t" + MBString.Str_Num_Val(this.Text1[30].Text).ToString() + "\t" + this.Text1[40].Text + "\t" + this.Text1[41].Text + "\t" + this.Text1[42].Text + "\t" + this.Text1[43].Text + "\t" + this.Text1[44].Text + "\t" + this.Text1[45].Text + "\t" + this.Text1[46].Text + "\t" + this.Text1[47].Text + "\t" + Convert.ToInt32(Check1[10].CheckState).ToString() + "\t" + Convert.ToInt32(Check1[9].CheckState).ToString() + "\t" + MBString.Str_Num_Val(this.Text1[48].Text).ToString() + "\t" + this.Text1[50].Text + "\t" + this.Text1[51].Text + "\t" + this.Text1[52].Text + "\t" + this.Text1[53].Text + "\t" + this.Text1[54].Text + "\t" + this.Text1[55].Text + "\t" + this.Text1[56].Text + "\t" + this.Text1[57].Text + "\t" + Convert.ToInt32(Check1[11].CheckState).ToString() + "\t" + Convert.ToInt32(Check1[12].CheckState).ToString() + "\t" + this.Text1[62].Text + "\t" + this.Text1[63].Text + "\t" + this.Text1[65].Text + "\t" + this.Text1[66].Text + "\t" + Convert.ToInt32(this.radioStandardEntryClassCode2.Checked).ToString() + "\t";
                MiddleMan.IsUpdatedField(transaction, "cmpany", fieldNames, fieldValues, "", "cmpnme", false);
                fieldNames = "ccdmid\tccdmky\tccdact\tusevlt\tacapoc";
                // A combo with no selection reports -1. Forcing index 0 both stores 0 and changes
                // the on-screen selection before the value is read.
                if (this.cmbPolicyOriginCode.SelectedIndex < 0)
                  this.cmbPolicyOriginCode.SelectedIndex = 0;
                fieldValues = this.Text1[58].Text + "\t" + this.Text1[59].Text + "\t" + MBString.Str_Num_Val(this.Text1[61].Text).ToString() + "\t" + Convert.ToInt32(Check1[13].CheckState).ToString() + "\t" + this.cmbPolicyOriginCode.SelectedIndex.ToString();
                MiddleMan.IsUpdatedField(transaction, "cmpany", fieldNames, fieldValues, "", "cmpnme", false);
                // Spaces are stripped so that a typed name like "Light Blue" matches the known
                // color LightBlue. The result is kept in CompanyColor and stored through
                // DrawingHelpers.ToDatabaseString.
                Color color = Color.FromName(this.Text1[64].Text.Replace(" ", ""));
                this.CompanyColor = color;
                MiddleMan.IsUpdatedField(transaction, "cmpany", "cmpclr", DrawingHelpers.ToDatabaseString(color), "", "cmpnme", false);
                // Commit runs only after every update call above has returned.
                transaction.Commit();
              }
            }
            catch (SQLException ex)
            {
              // On a database error the exception is logged, the message is shown and the handler
              // returns. The form stays open and Changes keeps its value, so the user can retry.
              Sage.Diagnostics.Log.Exception(ex, "", "");
              MessageStrings.ShowSQLErrorMessage(ex.Message);
              return;
            }
            // Changes is cleared before the exit handler runs, so that handler sees no pending
            // edits after a successful save.
            this.Changes = 0;
            this.Mnu_Exit_Click(Mnu_Exit, eventArgs);
          }
        }
      }
    }
  }
}
