/*
 * Partial employee-entry form logic covering ACA coverage checks, covered-individual saving,
 * pay-rate history, direct-deposit editing, custom fields, and history/security viewing modes. The
 * save-time validators each walk the twelve entries of the ACAOfferOfCoverage control array
 * (indices 1 to 12), stop at the first bad entry, move focus to the offending control and return
 * false. Their results depend on the item order that CustomizeOfferOfCoverageForYear puts into
 * those combo boxes. Many handlers share Text1[0] as the current employee record number, the
 * _udfMan custom-field manager, and the IsShowingFieldHistory and IsShowingSecurity mode flags.
 * BlockKeyEntry reads those flags to refuse typing while a viewing mode is active.
 */
namespace ZalriRix.MasterBuilder.Forms.Payroll {
    #region Using Directives
    using Sage.Diagnostics;
    using NorveTor.SQL;
    using NorveTor.SQL.Exceptions;
    using ZalriRix.BusinessLogic;
    using ZalriRix.BusinessLogic.Printing;
    using ZalriRix.BusinessLogic.SageIdIntegration;
    using ZalriRix.BusinessObjects;
    using ZalriRix.BusinessObjects.Common;
    using ZalriRix.BusinessObjects.Contracts;
    using ZalriRix.BusinessObjects.Payroll;
    using ZalriRix.DataAccess;
    using ZalriRix.DataAccess.Mapi;
    using ZalriRix.DateUtilities;
    using ZalriRix.ErrorHandling;
    using ZalriRix.FileUtilities;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.CodePort.SQLControls;
    using ZalriRix.MasterBuilder.CodePort.WinApi;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.DataHandlers;
    using ZalriRix.MasterBuilder.DataReporting;
    using ZalriRix.MasterBuilder.Extensions;
    using ZalriRix.MasterBuilder.Forms.AccountsPayable;
    using ZalriRix.MasterBuilder.Forms.AccountsReceivable;
    using ZalriRix.MasterBuilder.Forms.Common;
    using ZalriRix.MasterBuilder.Forms.Payroll.BratalinHelpers;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.Messaging;
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    #endregion

    partial class Frm5_2_1 {

        #region "ACA Reporting"

        /// <summary>
        /// Writes one covered individual as a child row of table "acaind" inside the caller's
        /// transaction, so it commits or rolls back with the rest of the employee save. A row whose
        /// IndividualName is empty is skipped entirely, so blank grid lines never reach the
        /// database. An empty RecordId means the row is new and is inserted; otherwise the existing
        /// row is updated using RecordId as its "lineid" key.
        /// </summary>
        public void SaveACACoveredIndividualRecord(Transaction transaction, ACACoveredIndividualRow individual, string idRef) {
            
            if (individual.IndividualName.Length > 0)
            {

                List<RecordDataInfo> recordData = new List<RecordDataInfo>();

                // The parent employee record number is taken from the form's Text1[0] box, not
                // from the individual, so the form must be showing the matching employee when this
                // runs.
                recordData.Add(new RecordDataInfo("recnum", Text1[0].Text));
                recordData.Add(new RecordDataInfo("indnme", individual.IndividualName));
                recordData.Add(new RecordDataInfo("relatn", individual.RelationIndex.ToString()));
                recordData.Add(new RecordDataInfo("socsec", individual.SSN));
                recordData.Add(new RecordDataInfo("dtbrth", individual.DOB));
                recordData.Add(new RecordDataInfo("calyer", individual.CoverageYear.ToString()));
                recordData.Add(new RecordDataInfo("rownum", individual.RowNumber.ToString()));
                // Each monthly coverage flag is stored as the text "1" or "0" in its own column,
                // January through December.
                recordData.Add(new RecordDataInfo("cvgjan", individual.CoveredJanuary ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgfeb", individual.CoveredFebruary ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgmar", individual.CoveredMarch ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgapr", individual.CoveredApril ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgmay", individual.CoveredMay ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgjun", individual.CoveredJune ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgjul", individual.CoveredJuly ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgaug", individual.CoveredAugust ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgsep", individual.CoveredSeptember ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgoct", individual.CoveredOctober ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgnov", individual.CoveredNovember ? "1" : "0"));
                recordData.Add(new RecordDataInfo("cvgdec", individual.CoveredDecember ? "1" : "0"));

                if (individual.RecordId.Length == 0)
                {

                    //--add new
                    recordData.Add(new RecordDataInfo("_idref", idRef));
                    // New rows get a fresh key: a GUID with its hyphens removed and upper-cased,
                    // giving 32 hex characters. The update branch later finds the row by this same
                    // "lineid" value.
                    recordData.Add(new RecordDataInfo("lineid", System.Guid.NewGuid().ToString().Replace("-", "").ToUpper()));

                    MiddleMan.AddNewChildRecord(transaction, "acaind", recordData);
                }
                else
                {

                    //--update an individual
                    MiddleMan.IsUpdatedRecord(transaction, "acaind", recordData, individual.RecordId, "lineid");
                }
            }
        }



        /// <summary>
        /// Space is sent through BlockKeyEntry without a prompt, so it is swallowed in history or
        /// security mode. Any key not swallowed goes on to the shared hot-key processor, which may
        /// change isDisplayingRecord through the ref argument.
        /// </summary>
        private void Frm5_2_1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {

            if (eventArgs.KeyCode == System.Windows.Forms.Keys.Space)
            {

                eventArgs.Handled = BlockKeyEntry(sender, (ushort)((int)eventArgs.KeyCode), false);
            }

            if (!eventArgs.Handled)
            {

                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }



        /// <summary>
        /// Checks if the values entered by the user for the ACA Employee Share of Elig. Coverage are
        /// valid with respect to the respective mappings of the Offer of Coverage codes. Returns false
        /// if a mapping is found to be invalid.
        /// </summary>       
        private bool IsValidEmployeeShareForOfferOfCoverages()
        {
            for (int i = 1; i < 13; i++)
            {

                decimal shareOfPremium = MBString.Str_Num_Val(ACAMinPlanPremium[i].Text);
                int offerOfCoverage = ACAOfferOfCoverage[i].SelectedIndex;

                if (!IsValidEmployeeShareForOfferOfCoverage(offerOfCoverage, shareOfPremium))
                {
                    bool isSaving = true;
                    DisplayInvalidEmployeeShareForOfferOfCoverageMessage(isSaving);
                    FormManager.Frm_Set_Fcs(ACAMinPlanPremium[i]);
                    return false;
                }
            }

            return true;
        }



        /// <summary>
        /// Checks whether the entered values for the ACA Employee Share of Elig. Coverage and
        /// Offer of Coverage Code are valid in combination.
        /// </summary>
        private bool IsValidEmployeeShareForOfferOfCoverage(int offerOfCoverage, decimal shareOfPremium)
        {
            bool result = true;

            // If offer of coverage is 1A or 1F through 1I, share of premium should be zero
            if (offerOfCoverage == 1 || (offerOfCoverage >= 6 && offerOfCoverage <= 9))
            {
                if (shareOfPremium != 0)
                {
                    result = false;
                }
            }

            return result;
        }



        /// <summary>
        /// Only builds and shows the message. Focus and the false result are handled by the caller.
        /// The isSaving flag adds the "Unable to save." prefix.
        /// </summary>
        private void DisplayInvalidEmployeeShareForOfferOfCoverageMessage(bool isSaving)
        {
            string errormessage = string.Empty;
            if (isSaving)
            {
                errormessage = "Unable to save. ";
            }
            errormessage += "The ACA Employee Share of Minimum Plan Premium you entered is not valid for the selected Offer of Coverage Code." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
            errormessage += "If selected Offer of Coverage Code is 1A or 1F through 1I, then the Employee Share needs to be zero.";

            MBMessageBox.mbMsgBox(errormessage);
        }



        /// <summary>
        /// Unlike the employee-share check, the per-entry helper here shows its own message. This
        /// loop only moves focus to the offending zip box and reports failure.
        /// </summary>
        private bool IsValidZipCodeForOfferOfCoverages()
        {
            for (int i = 1; i < 13; i++)
            {
                if (!IsValidZipCodeForOfferOfCoverage(ACAOfferOfCoverage[i].SelectedIndex, ACAOfferOfCoverageZipCode[i].Text))
                {
                    FormManager.Frm_Set_Fcs(ACAOfferOfCoverageZipCode[i]);
                    return false;
                }
            }

            return true;
        }



        private bool IsValidZipCodeForOfferOfCoverage(int offerOfCoverage, string zipCode) {

            // Indices 12 to 17 map to "1L" through "1Q" in the list from
            // CustomizeOfferOfCoverageForYear. Only these codes require a zip code; any other
            // index passes even when the zip text is empty.
            if (offerOfCoverage >= 12 && offerOfCoverage <= 17 && zipCode.Length == 0) {

                string errorMessage = "Unable to save. Missing entry for ACA Zip Code for the selected Offer of Coverage Code." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                errorMessage += "The applicable ZIP code needs to be entered for Offer of Coverage Codes 1L through 1Q.";
                
                MBMessageBox.mbMsgBox(errorMessage);

                return false;
            }

            return true;
        }



        /// <summary>
        /// The payroll-security block is checked before the supervisor test. A blocked user leaves
        /// silently here, without the administrator-rights message.
        /// </summary>
        private void Mnu_UpdateACA_Click(object sender, System.EventArgs e) {

            if (DBFunctions.BlockedDueToPayrollSecurity()) {

                return;
            }

            if (Security.IsCurrentUserSupervisor) {

                FormManager.Frm_Shw_Frm(UpdateACASettings.DefInstance, FormShowConstants.vbModal);
            }
            else {

                MBMessageBox.mbMsgBox("Company administrator rights are required to use this option!");
            }
        }


        #endregion //ACA Reporting



        /// <summary>
        /// The index is turned back into its display code by MBString.GetOfferOfCoverageCode, so
        /// the message names the code the user picked rather than a number.
        /// </summary>
        private void DisplayInvalidOfferOfCoverageMessage(bool isSaving, int offerOfCoverageCodeIndex) {

            string errormessage = string.Empty;

            if (isSaving) {
                errormessage = "Unable to save. ";
            }
            errormessage = errormessage + "Code " + MBString.GetOfferOfCoverageCode(offerOfCoverageCodeIndex) + " you selected for the ACA Offer of Coverage Code is not valid. This code is only valid for 2015.";
            MBMessageBox.mbMsgBox(errormessage);
        }

        private void DisplayInvalidSafeHarborMessage(bool isSaving, int safeHarborCodeIndex) {

            string errormessage = string.Empty;

            if (isSaving) {
                errormessage = "Unable to save. ";
            }
            errormessage = errormessage + "Code " + MBString.GetSafeHarborCode(safeHarborCodeIndex) + " you selected for the ACA Safe Harbor Code is not valid. This code is only valid for 2015.";
            MBMessageBox.mbMsgBox(errormessage);
        }

        /// <summary>
        /// For each of the twelve entries, the offer code is checked before the safe-harbor code.
        /// The first failure shows its message, focuses the combo box concerned and returns false,
        /// so later entries are not checked.
        /// </summary>
        private bool IsValidACAEntryForYear() {

            for (int i = 1; i < 13; i++) {

                int offerOfCoverage = ACAOfferOfCoverage[i].SelectedIndex;

                if (!IsValidOfferOfCoverageForYear(offerOfCoverage)) {

                    bool isSaving = true;

                    DisplayInvalidOfferOfCoverageMessage(isSaving, offerOfCoverage);
                    FormManager.Frm_Set_Fcs(ACAOfferOfCoverage[i]);
                    return false;
                }

                int safeHarborCode = ACASafeHarbor[i].SelectedIndex;

                if (!IsValidSafeHarborCodeForYear(safeHarborCode)) {

                    bool isSaving = true;

                    DisplayInvalidSafeHarborMessage(isSaving, safeHarborCode);
                    FormManager.Frm_Set_Fcs(ACASafeHarbor[i]);
                    return false;
                }
            }

            return true;
        }

        private bool IsValidOfferOfCoverageForYear(int offerOfCoverageIndex) {

            bool result = false;

            // The year is read from the text of cmbACAYear on every call rather than cached, so
            // the result follows whatever year the combo box shows at save time.
            int year = (int)MBString.Str_Num_Val(cmbACAYear.Text);

            // For 2015, indices 0 to 9 (blank through "1I") pass. For any other year, index 9
            // ("1I") is the only one rejected. For example, index 9 passes in 2015 but fails in
            // 2016.
            if (year == 2015) {
                // Only codes 1A through 1I are allowed.
                if (offerOfCoverageIndex <= 9) {
                    result = true;
                }
            }
            else {
                // All codes except code 1I are allowed after 2015.
                if (offerOfCoverageIndex != 9) {
                    result = true;
                }
            }

            return result;
        }

        private bool IsValidSafeHarborCodeForYear(int safeHarborCodeIndex) {

            bool result = false;

            int year = (int)MBString.Str_Num_Val(cmbACAYear.Text);

            // The same index rule as for offer codes is applied to the ACASafeHarbor index: at
            // most 9 for 2015, and anything but 9 for other years.
            if (year == 2015) {
                if (safeHarborCodeIndex <= 9) {
                    result = true;
                }
            }
            else {
                if (safeHarborCodeIndex != 9) {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Rebuilds every offer-of-coverage list from scratch, so any previous selection is lost.
        /// Callers need to re-select the stored value afterwards. The blank first item keeps index
        /// 0 as "no code", which the index-based validators depend on.
        /// </summary>
        private void CustomizeOfferOfCoverageForYear(int year) {

            for (int i = 1; i < 13; i++) {

                ACAOfferOfCoverage[i].Items.Clear();
                ACAOfferOfCoverage[i].Items.Add("");
                ACAOfferOfCoverage[i].Items.Add("1A");
                ACAOfferOfCoverage[i].Items.Add("1B");
                ACAOfferOfCoverage[i].Items.Add("1C");
                ACAOfferOfCoverage[i].Items.Add("1D");
                ACAOfferOfCoverage[i].Items.Add("1E");
                ACAOfferOfCoverage[i].Items.Add("1F");
                ACAOfferOfCoverage[i].Items.Add("1G");
                ACAOfferOfCoverage[i].Items.Add("1H");
                ACAOfferOfCoverage[i].Items.Add("1I");

                // The code list grows with the year: 2015 offers indices 0 to 9, 2016 through 2019
                // add "1J" and "1K" (10, 11), and 2020 onward adds "1L" to "1U" (12 to 21).
                if (year >= 2016) {

                    ACAOfferOfCoverage[i].Items.Add("1J");
                    ACAOfferOfCoverage[i].Items.Add("1K");                  
                }

                if (year >= 2020) {

                    ACAOfferOfCoverage[i].Items.Add("1L");
                    ACAOfferOfCoverage[i].Items.Add("1M");
                    ACAOfferOfCoverage[i].Items.Add("1N");
                    ACAOfferOfCoverage[i].Items.Add("1O");
                    ACAOfferOfCoverage[i].Items.Add("1P");
                    ACAOfferOfCoverage[i].Items.Add("1Q");
                    ACAOfferOfCoverage[i].Items.Add("1R");
                    ACAOfferOfCoverage[i].Items.Add("1S");
                    ACAOfferOfCoverage[i].Items.Add("1T");
                    ACAOfferOfCoverage[i].Items.Add("1U");                    
                }
            }            
        }

        private void EnableZipCodes(int year) {

            for (int i = 1; i < 13; i++) {

                // Zip boxes are enabled only for indices 12 to 17 ("1L" to "1Q"), the same range
                // IsValidZipCodeForOfferOfCoverage requires a zip for.
                ACAOfferOfCoverageZipCode[i].Enabled = (ACAOfferOfCoverage[i].SelectedIndex >= 12 && ACAOfferOfCoverage[i].SelectedIndex <= 17);
            }
        }

        private void Mnu_UserDefinedFields_Click(System.Object eventSender, System.EventArgs e) {

            ShowCustomFieldsScreen(false, true);
        }

        private void Mnu_Inactive_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

            // The menu check is flipped first, and the new checked state decides the value
            // written: 1 for inactive, 0 for active.
            Mnu_Inactive.Checked = !Mnu_Inactive.Checked;

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                try
                {

                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        int val = 0;
                        if (Mnu_Inactive.Checked)
                        {
                            val = 1;
                        }

                        // Updates only the "inactv" column of the "employ" row whose "recnum"
                        // matches Text1[0], in its own transaction, separate from the normal
                        // record save.
                        MiddleMan.IsUpdatedField(transaction, "employ", "inactv", val.ToString(), Text1[0].Text, "recnum", false);
                        transaction.Commit();
                        // The status box Text1[86] is updated only after the commit succeeds. On a
                        // SQL error the exception is logged and shown, and the box keeps its
                        // previous text.
                        if (Mnu_Inactive.Checked)
                        {
                            Text1[86].Text = "Inactive";
                        }
                        else
                        {
                            Text1[86].Text = string.Empty;
                        }
                    }
                }
                catch (SQLException sqle)
                {
                    Log.Exception(sqle);
                    MessageStrings.ShowSQLErrorMessage(sqle.Message);
                }
            }
        }

        /// <summary>
        /// Custom-field data is loaded on demand for this file and record. If none exists, a
        /// supervisor is sent to define a new field, and other users get the manager's
        /// blocked-security message. Otherwise the manager receives the form's history, security
        /// and modal state before the entry screen opens.
        /// </summary>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay) {

            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0) {

                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count == 0) {

                if (Security.IsCurrentUserSupervisor) {

                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, FormShowConstants.vbModal);
                    // Clears the change flag after the definition dialog, so defining a field does
                    // not count as an unsaved edit to the employee.
                    _udfMan.Changes = false;
                }
                else {

                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else {
                
                _udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = IsShowingSecurity;
                _udfMan.IsParentModal = Modal;

                if (_udfMan.IsBoltedEntryScreen) {

                    // A bolted entry screen that is already visible is just refilled, unless
                    // forceRedisplay is set. Otherwise any old window is closed and a new
                    // non-modal one is shown, owned by this form.
                    if (customFields != null && customFields.Visible && !forceRedisplay) {

                        customFields.PopulateEntries();
                    }
                    else {

                        if (customFields != null) {
                            customFields.Close();
                        }
                        customFields = null;
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }

                    // Focus is returned to the employee form after showing the non-modal
                    // custom-fields window.
                    Focus();
                }
                else {

                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, FormShowConstants.vbModal);
                }
            }
        }

        private void Mnu_RaiseHistory_Click(object sender, EventArgs eventArgs) {

            // Reuses the view-button handler, passing Btn_View[6] as the sender so that handler
            // treats it as a click on that button.
            Btn_View_Click(Btn_View[6], eventArgs);
        }

        private bool PayHistoryEntryExist(Transaction transaction, decimal employee, int rateType, decimal newAmount)
        {

            bool result = false;
            string idnum = "emppay._idnum";
            // Looks for an "emppay" row with today's date (from MBDate.CurDte), the same employee,
            // rate type and new amount. The date is wrapped in # delimiters, and the other values
            // are put straight into the SQL text.
            string sqlstring = "Select " + idnum + " from emppay where empnum = " + employee.ToString();
            sqlstring = sqlstring + " And chgdte = #" + MBDate.CurDte() + "# And rtetyp = " + rateType.ToString() + " And newamt = " + newAmount.ToString();

            RowData rowData = MiddleMan_Extensions.ReadData(transaction, sqlstring);
            var fields = rowData.GetFieldData();
            // Any returned row counts as a match, so a second save on the same day with the same
            // new amount does not add a duplicate history entry.
            result = fields.Count > 0;

            return result;
        }

        private bool HasSecurityForPayRateHistory()
        {

            // Supervisors always pass. Other users fail as soon as any one of the three pay fields
            // is found in GlobalConstants.ScrLst.
            bool blnHasSecurityForPayRateHistory = true;
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {

                string payrtFields = "employ.payrt1,employ.salary,employ.comisn";
                while (payrtFields.Length > 0)
                {

                    string payrtField;
                    // Str_Nxt_Stx takes the string by ref and shortens it each pass, which is what
                    // ends the while loop once the list is used up.
                    payrtField = MBString.Str_Nxt_Stx(ref payrtFields, ",");
                    if (GlobalConstants.ScrLst.IndexOf(payrtField.ToLower()) >= 0)
                    {

                        blnHasSecurityForPayRateHistory = false;
                        break;
                    }
                }
            }

            return blnHasSecurityForPayRateHistory;
        }

        private EmployeeRaiseHistory GetPayRateChange(decimal employeeNumber, int rateType, decimal originalPayAmount, decimal newPayAmount) {

            EmployeeRaiseHistory payRateChange = new EmployeeRaiseHistory();

            payRateChange.EmployeeNumber = employeeNumber;
            payRateChange.RateType = rateType;
            payRateChange.OriginalAmount = originalPayAmount;
            payRateChange.NewAmount = newPayAmount;

            // Worked example: original 20.00 and new 22.00 give a change of 2.00 and a percent
            // change of 100 × (2 / 20) = 10. An original of zero or less gives a percent of 0,
            // which avoids dividing by zero.
            payRateChange.ChangeAmount = payRateChange.NewAmount - payRateChange.OriginalAmount;

            if (payRateChange.OriginalAmount > 0) {

                payRateChange.PercentChange = 100 * (payRateChange.ChangeAmount / payRateChange.OriginalAmount);
            }
            else {

                payRateChange.PercentChange = 0;
            }

            return payRateChange;
        }

        private void SavePayChangesToPayHistory(Transaction transaction, decimal employeeNumber, string parentID)
        {

            List<EmployeeRaiseHistory> expectedPayChanges = new List<EmployeeRaiseHistory>();

            // Each pay field is compared with the value captured when the record was displayed.
            // Rate type 1 is regular pay (Text1[25]), 2 is salary (Text1[29]) and 3 is commission
            // (Text1[3]). Only changed fields produce a history entry.
            if ((displayedRegularPay != MBString.Str_Num_Val(Text1[25].Text)))
            {

                EmployeeRaiseHistory payRateChange = GetPayRateChange(employeeNumber, 1, displayedRegularPay, MBString.Str_Num_Val(Text1[25].Text));
                expectedPayChanges.Add(payRateChange);
            }

            if ((displayedSalary != MBString.Str_Num_Val(Text1[29].Text)))
            {

                EmployeeRaiseHistory payRateChange = GetPayRateChange(employeeNumber, 2, displayedSalary, MBString.Str_Num_Val(Text1[29].Text));
                expectedPayChanges.Add(payRateChange);
            }

            if ((displayedCommission != MBString.Str_Num_Val(Text1[3].Text)))
            {

                EmployeeRaiseHistory payRateChange = GetPayRateChange(employeeNumber, 3, displayedCommission, MBString.Str_Num_Val(Text1[3].Text));
                expectedPayChanges.Add(payRateChange);
            }

            // Save pay changes
            foreach (EmployeeRaiseHistory expectedChange in expectedPayChanges)
            {

                SavePayHistory(transaction, expectedChange, parentID);
            }
        }

        /// <summary>
        /// Adds one "emppay" child row under parentID within the caller's transaction. It is
        /// skipped when PayHistoryEntryExist finds the same employee, rate type and new amount
        /// already recorded for today.
        /// </summary>
        private void SavePayHistory(Transaction transaction, EmployeeRaiseHistory payRateChange, string parentID)
        {
            
            if (!PayHistoryEntryExist(transaction, payRateChange.EmployeeNumber, payRateChange.RateType, payRateChange.NewAmount))
            {
                List<RecordDataInfo> recordData = new List<RecordDataInfo>();

                //--add 
                recordData.Add(new RecordDataInfo("empnum", payRateChange.EmployeeNumber.ToString()));
                recordData.Add(new RecordDataInfo("chgdte", MBDate.CurDte()));
                recordData.Add(new RecordDataInfo("rtetyp", payRateChange.RateType.ToString()));
                recordData.Add(new RecordDataInfo("orgamt", payRateChange.OriginalAmount.ToString()));
                recordData.Add(new RecordDataInfo("chgamt", payRateChange.ChangeAmount.ToString()));
                recordData.Add(new RecordDataInfo("pctchg", payRateChange.PercentChange.ToString()));
                recordData.Add(new RecordDataInfo("newamt", payRateChange.NewAmount.ToString()));
                recordData.Add(new RecordDataInfo("_idref", parentID));

                MiddleMan.AddNewChildRecord(transaction, "emppay", recordData);                
            }
        }

        private void btnEditDirectDepositInfo_Click(System.Object eventSender, System.EventArgs e) {

            // A control's Tag, when present, names the action to check against form-action
            // security. A restricted user leaves before any reminder or unlock.
            if (((System.Windows.Forms.Control)eventSender).Tag != null) {
                if (FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.Control)eventSender).Tag.ToString())) {
                    return;
                }
            }

            // Returns this employee's payroll records with status 2 and ddpbch 0, newest pay
            // period first. Only the first row is used.
            string strSQL = "Select payrec.payprd From payrec Where payrec.empnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString()
                + " And payrec.ddpbch = 0 And payrec.status = 2 Order By payrec.payprd DESC";
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                RowData rowData = MiddleMan_Extensions.ReadData(connection, strSQL);
                var fields = rowData.GetFieldData();
                string[] CheckInformation = new string[2];
                string paycheck = "paycheck";

                if (fields.Count > 0)
                {
                    // The reminder shows the second element of the array built from the first
                    // returned row.
                    CheckInformation = MBString.ConvertToStringArray(fields[0]);
                    if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                    {
                        paycheck = "paycheque";
                    }
                    MBMessageBox.mbMsgBox("Reminder: Payroll for period ending " + CheckInformation[1] + " is already final computed. Any changes to banking information for this employee will go into effect with their next " + paycheck + ".");
                }
            }
            // Unlocks the direct-deposit fields and disables both the button and its menu item, so
            // the unlock cannot be repeated until something re-enables them.
            AllowEditOfDirectDepositInfo(true);
            btnEditDirectDepositInfo.Enabled = false;
            Mnu_EditDirectDepositInfo.Enabled = false;
        }

        private void Mnu_EditDirectDepositInfo_Click(System.Object eventSender, System.EventArgs e)
        {
            // The tab holding the button is selected first. WinForms Button.PerformClick raises
            // Click only when the button can be selected, which it cannot be while its tab page is
            // hidden.
            SSTab1.SelectedIndex = 3;
            btnEditDirectDepositInfo.PerformClick();
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e) {

            decimal recordID = MBString.Str_Num_Val(Text1[0].Text);

            // Gathers the audit trail for the employee row and for every child table of "employ"
            // using the same record id. The combined list goes into a sortable binding list so the
            // viewer can sort it.
            List<AuditRecord> auditRecords = RecordHistory.GetCompleteHistoryForRecord("employ", recordID);

            List<string> childTableNames = DataDefs.GetChildTables("employ");

            foreach (string tableName in childTableNames) {

                auditRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(tableName, recordID));
            }

            var list = new SortableBindingList<AuditRecord>(auditRecords);

            RecordHistory.DisplayRecordHistory(list, "History for Employee " + Text1[0].Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(object eventSender, System.EventArgs e)
        {

            // By the time this runs, the menu's Checked state already shows the requested mode:
            // checked means entering field-history view, unchecked means leaving it.
            if (Mnu_ViewFieldHistory.Checked) {

                // Security view is switched off first, because BlockKeyEntry and the display treat
                // the two viewing modes separately.
                if (IsShowingSecurity) {

                    Mnu_ViewSecurity.PerformClick();
                }

                if (IsRecordChanged() != 0) {

                    // Yes saves and reloads, and if changes remain after the save, the mode is
                    // cancelled. No throws away edits by reloading the record. Cancel unticks the
                    // menu and leaves everything as it was.
                    System.Windows.Forms.DialogResult x = (System.Windows.Forms.DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, System.Windows.Forms.MessageBoxButtons.YesNoCancel);
                    if (x == System.Windows.Forms.DialogResult.Yes) {

                        // The record number is read before the save and used to reload the record
                        // afterwards.
                        decimal ri = MBString.Str_Num_Val(Text1[0].Text);

                        Mnu_Save.PerformClick();
                        if (IsRecordChanged() != 0) {
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }

                        // The check is set again after the save before reloading.
                        Mnu_ViewFieldHistory.Checked = true;

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {

                            Dsp_Rcd(connection, ri);
                        }
                    }
                    else if (x == System.Windows.Forms.DialogResult.No) {

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {

                            Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                        }
                    }
                    else {

                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }
                else if (sortedEditableGridWithLineNum) {

                    // A sorted editable grid is reloaded on Yes so its rows return to stored order
                    // before history flags are applied. No cancels the mode.
                    System.Windows.Forms.DialogResult x = (System.Windows.Forms.DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, System.Windows.Forms.MessageBoxButtons.YesNo);
                    if (x == System.Windows.Forms.DialogResult.Yes)
                    {

                        decimal ri = MBString.Str_Num_Val(Text1[0].Text);

                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, ri);
                        }
                    }
                    else if (x == System.Windows.Forms.DialogResult.No) {

                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // History flags are set only after any reload, so the indicators match the freshly
                // displayed data.
                IsShowingFieldHistory = true;

                SetHistoryIndicators();

                _udfMan.IsShowingFieldHistory = true;

                // A visible bolted custom-fields window is updated directly, since it is a
                // separate form with its own indicators.
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {

                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
            else {

                IsShowingFieldHistory = false;

                _udfMan.IsShowingFieldHistory = false;

                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {

                    customFields.IsShowingFieldHistory = false;
                }

                // Leaving the mode reloads the record so history markings are replaced by the
                // normal display.
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }



        //Sets History Flags for the controls
        private void SetHistoryIndicators() {

            decimal recordId = MBString.Str_Num_Val(Text1[0].Text);

            DateTime parentRecordCreationTime;
            // The employee row's creation time comes back through the out parameter. It is passed
            // to the custom-field manager and used as the cut-off when loading child-row changes.
            headerHistories = RecordHistory.GetFieldChangesForRecord("employ", recordId, out parentRecordCreationTime);
            _udfMan.ParentRecordCreationTime = parentRecordCreationTime;

            calculationsGridHistories = RecordHistory.GetFieldChangesForChildRecords("empqtd", recordId, parentRecordCreationTime);

            contactsGridHistories = RecordHistory.GetFieldChangesForChildRecords("empcnt", recordId, parentRecordCreationTime);

            Dictionary<MBGrid, List<FieldChange>> gridHistories = new Dictionary<MBGrid, List<FieldChange>>();
            // Grid1 is paired with "empqtd" changes and Grid2 with "empcnt" changes, so each
            // grid's cells are flagged from its own child table.
            gridHistories.Add(Grid1, calculationsGridHistories);
            gridHistories.Add(Grid2, contactsGridHistories);

            FormManager.SetHistoryFlagForControls(this, headerHistories, gridHistories, new Dictionary<string, string>());
        }


        #region "Form Key Handling Routines"

        private void Frm5_2_1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs eventArgs) {

            // Every typed character is checked with prompting on. Keys.None is passed as the key
            // code, so the key-code exemptions in BlockKeyEntry never match from here.
            eventArgs.Handled = BlockKeyEntry(sender, (int)System.Windows.Forms.Keys.None, true);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage) {

            // Returning true marks the key as handled, so entry is refused in either viewing mode
            // except in the record-number box Text1[0] or for the exempt key code. Answering Yes
            // to the prompt clicks the matching menu item to leave that mode.
            if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != 123) {
                if (showMessage) {
                    if ((System.Windows.Forms.DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                        Mnu_ViewFieldHistory.PerformClick();
                    }
                }
                return true;
            }
            else if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 118) {
                if (showMessage) {
                    if ((System.Windows.Forms.DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes) {
                        Mnu_ViewSecurity.PerformClick();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads custom-field data if needed, then points any loaded fields at the current record
        /// number from Text1[0]. Nothing happens when no custom fields exist.
        /// </summary>
        private void RefreshCustomFields()
        {
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0) {              
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }

        private int IsRecordChanged() {

            // Returns -1 for changed and 0 for unchanged, counting both form edits and
            // custom-field edits. Callers test the result against 0.
            if (Changes != 0 || _udfMan.Changes) {
                return -1;
            }
            return 0;
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData) {

            // Records whether the notes box has focus before any key handling, even for keys that
            // are passed on.
            focusOnImportantNotes = ActiveControl == ImportantNotes;
		    if (ImportantNotes.Visible) {				
                // While the important-notes panel is shown, Return or Escape only hides it.
                // Returning true stops the key from reaching other controls or form shortcuts.
                if (keyData == System.Windows.Forms.Keys.Return || keyData == System.Windows.Forms.Keys.Escape) {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
			return base.ProcessCmdKey(ref msg, keyData);				
        }

        #endregion //Form Key Handling Routines
    }
}
