/*
 * Holds part of the payroll employee form: warnings raised when a save would affect an employee's
 * mobile time-entry access, menu commands, and event handlers for the form's controls. The menu
 * commands either load a template into the form and blank the fields the template must not carry
 * over, or push paygroup pay rates and benefit rates into every employee record inside one
 * database transaction. The Prenote and EFT Status handlers share a pattern: on focus they save
 * the current selection in a per-row array, then compare later changes against it. From that
 * comparison they enable or clear a direct deposit row. The tab handler moves focus to a starting
 * control on each tab and records the last tab shown.
 */
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using ZalriRix.BusinessLogic;
    using ZalriRix.DataAccess;
    using ZalriRix.Messaging;
    using ZalriRix.MasterBuilder;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.StringUtilities;
    using ZalriRix.SharedWithWebApi;
    using NorveTor.SQL;
    using NorveTor.SQL.Exceptions;

    internal partial class Frm5_2_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Warning the user when changing employee information that would affect a mobile user record.
        /// </summary>
        /// <remarks>Note that employee status and pay period are the only employee fields that
        /// can directly affect the mobile user. Also, we're only examining the employee record that 
        /// was chosen from the dropdown box to get to this screen.</remarks>
        /// <param name="connection">Database connection to look through</param>
        /// <param name="thisRecordNumber">The employee record that they're changing</param>
        /// <param name="isDisablingRemoteUser">Whether or not we should be disabling their remid record on save</param>
        /// <param name="cancelSave">Is the user asking us to cancel the save operation</param>
        private void WarnIfChangesAffectMobileUserRecord(Connection connection, decimal thisRecordNumber, ref bool isDisablingRemoteUser, out bool cancelSave)
        {
            // Set before any work so that an early return, or an employee with no matching remids
            // row, leaves the save allowed.
            cancelSave = false;

            //does this employee (fk link) have a user-type remid record
            string sql = "Select recnum from remids where empnum = " + 
                         thisRecordNumber.ToString() + 
                         " and remtme = 1 and disabl = 0";

            // The matches are only counted. Any active row with remtme = 1 for this employee
            // triggers the checks below.
            RowData rowData = MiddleMan_Extensions.ReadData(connection, sql);
            List<string> records = rowData.GetFieldData();

            //is this employee is in the remids table
            if (records.Count > 0)
            {
                // The value comes back tab separated in the requested column order. The two
                // Str_Nxt_Stx calls below consume it in turn: status first, then pay period.
                string originalValues = MiddleMan.GetField(connection,"employ", "status,payprd", thisRecordNumber.ToString(), "recnum");
                int originalStatus = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref originalValues, "\t")));
                int originalPayperiod = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref originalValues, "\t")));

                //setting to an 'inactive' status
                int newStatus = (int)MBString.Str_Num_Val(EmplComb[0].Text);
                // Statuses 1, 2 and 6 count as active. For example, original 1 and new 3 raises
                // the warning, while original 1 and new 6 does not. The warning also needs an
                // active original status, so a change between two inactive statuses is silent.
                if ((newStatus != 1) &&
                    (newStatus != 2) &&
                    (newStatus != 6))
                {
                    //but was set to an 'active' status
                    if ((originalStatus == 1) ||
                        (originalStatus == 2) ||
                        (originalStatus == 6))
                    {
                        // Only nag if the remote user record is active
                        string warningMessage = "You are changing the Status of this employee from an 'active' type to a 'non-active' type.\n\n";
                        warningMessage += "Important: This employee can still submit work hours using the Sage 100 Contractor 'Time' mobile app. ";
                        warningMessage += "You need to also disable their mobile access to prevent them from submitting additional time records.\n\n";
                        warningMessage += "Do you want to disable their mobile access now?\n\n";
                        warningMessage += "Click 'Yes' to automatically turn off this employee's mobile access now.\n";
                        warningMessage += "Click 'No' if you prefer to manually disable their mobile access in the 7-2-3 Mobile Users window.";

                        // isDisablingRemoteUser is only ever set to true here. A 'No' answer
                        // leaves the caller's value as it was and does not cancel the save.
                        if (MBMessageBox.mbMsgBox(warningMessage, 4) == MBMessageBox.mbYes)
                        {
                            // The disabling itself is left to the caller, which reads this ref
                            // flag during the save.
                            isDisablingRemoteUser = true; //setting a user record to inactive
                        }
                    }
                }

                //are they using the mobile time tracking app
                //  changing their pay period
                int newPayperiod = (int)MBString.Str_Num_Val(EmplComb[2].Text);
                // The pay period check runs whatever was answered to the status warning, so a
                // single save can raise both warnings.
                if (newPayperiod != originalPayperiod)
                {
                    // Stays empty unless the new period is 1 to 4 and its type is not set up. That
                    // makes the two warnings below mutually exclusive: a value above 4 never fills
                    // this string.
                    string invalidPayperiod = string.Empty;
                    // Settings are read with the connection string only when the pay period
                    // actually changes, so unchanged saves skip this lookup.
                    PayPeriodHelper.Settings payPeriodInfo = PayPeriodHelper.GetPayPeriodSettings(connection.ConnectionString);

                    // Weekly pay period selected but 'Weekly' payroll period type not defined
                    if (newPayperiod == 1 && payPeriodInfo.hasWeeklyPeriods == false)
                        invalidPayperiod = "weekly";

                    // Biweekly pay period selected but 'BiWeekly' payroll period type not defined
                    if (newPayperiod == 2 && payPeriodInfo.hasBiweeklyPeriods == false)
                        invalidPayperiod = "biweekly";

                    // Semimonthly pay period selected but 'Semimonthly' payroll period type not defined
                    if (newPayperiod == 3 && payPeriodInfo.hasSemimonthlyPeriods == false)
                        invalidPayperiod = "semimonthly";

                    // Monthly pay period selected but 'Monthly' payroll period type not defined
                    if (newPayperiod == 4 && payPeriodInfo.hasMonthlyPeriods == false)
                        invalidPayperiod = "monthly";

                    //   using a pay period that's not supported with time tracking (just 4 opts atm, 4+ = not supported)
                    if (newPayperiod > 4)
                    {
                        //  but they were using the remote user
                        string warningMessage = "You are changing the Pay Period of this employee to a type that is unsupported by the Sage 100 Contractor 'Time' mobile app.\n\n";
                        warningMessage += "Important: This employee is set up to use the Sage 100 Contractor 'Time' mobile app, but cannot do so after these changes are saved.\n\n";
                        warningMessage += "Do you want to save?";

                        // Answering 'No' cancels the save and returns at once. Any other answer
                        // goes on to the save.
                        if (MBMessageBox.mbMsgBox(warningMessage, 4) == MBMessageBox.mbNo)
                        {
                            cancelSave = true;
                            return;
                        }
                    }

                    // Switching to a pay period type that is not defined. Error message needs to be dynamic.
                    if (invalidPayperiod.Length > 0)
                    {
                        // invalidPayperiod is spliced into three sentences. For example, a new
                        // period of 2 with no biweekly periods defined produces text naming
                        // 'biweekly' three times.
                        string warningMessage = "You are changing the Pay Period of this employee to " + invalidPayperiod + ".\n\n";
                        warningMessage += "Important: This employee is set up to use the Sage 100 Contractor 'Time' mobile app, but the " + invalidPayperiod + " payroll period type is not configured for the mobile app.\n\n";
                        warningMessage += "Before this employee can use the mobile app again, you need to define " + invalidPayperiod + " pay periods in the 5-6-6 Time Entry Settings window.\n\n";
                        warningMessage += "Do you want to save this record?";

                        // This has the same cancel rule as the unsupported-period warning: only an
                        // explicit 'No' stops the save.
                        if (MBMessageBox.mbMsgBox(warningMessage, 4) == MBMessageBox.mbNo)
                        {
                            cancelSave = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads a saved template into the form, then blanks the fields the template must not
        /// supply.
        /// </summary>
        public void Mnu_Template_Click(Object eventSender, EventArgs eventArgs)
        {
            // Store stuff
            GlobalConstants.TmpltFrm = "M5M2M1";

            // The shown dialog returns its choice through GlobalConstants.DlgTxt. An empty string
            // is treated as no template chosen, and the form is left untouched.
            FormManager.Frm_Shw_Frm(Common.Templates.DefInstance, 1);

            if (GlobalConstants.DlgTxt != "")
            {
                // Changes is passed by reference so that loading the template can mark the form as
                // modified.
                FormManager.Frm_Lod_Tmp(this, "M5M2M1", GlobalConstants.DlgTxt, ref Changes, _udfMan);
                DisplayImportantNote();

                // if we are showing the bolted entry screen, refresh the CustomFieldsScreen
                if (this._udfMan.IsBoltedEntryScreen && this._udfMan.UDFData.Count > 0)
                {
                    // Only redrawn when the bolted custom field screen has data, so a form without
                    // custom fields skips the refresh.
                    ShowCustomFieldsScreen(true, false);
                }

                Text1[32].Text = "";

                Text1[39].Text = "";

                DirDepos.CheckState = CheckState.Unchecked;

                // Clears Text1 45 to 56 inclusive, which is twelve fields. The loop from 66 to 81
                // below clears another sixteen. These values are never kept from a template.
                for (int I = 45; I <= 56; I++)
                {
                    Text1[I].Text = "";
                }

                for (int I = 66; I <= 81; I++)
                {
                    Text1[I].Text = "";
                }

                // Resets the four direct deposit rows, indexed 1 to 4. Each row's Prenote and EFT
                // Status go to their first entry, and the row's fields are disabled, matching the
                // 'None' handling in the click handlers.
                for (int I = 1; I <= 4; I++)
                {
                    Prenote[I].SelectedIndex = 0;

                    EFTStatus[I].SelectedIndex = 0;
                    Enable_DirectDep_Fields(I, false);
                }

                AllowEditOfDirectDepositInfo(false);
                // Blanks every grid cell from column 5 to the last column, on rows 1 through the
                // count returned by Fnd_Lst. Columns 0 to 4 keep the template's values.
                for (int I = 1; I <= GridManager.Fnd_Lst(Grid1); I++)
                {
                    for (int j = 5; j <= Grid1.Cols - 1; j++)
                    {
                        Grid1.set_TextMatrix(I, j, "");
                    }
                }

                // Resets the twelve monthly sets of ACA controls, indexed 1 to 12.
                for (int I = 1; I <= 12; I++)
                {
                    ACAWorkStatus[I].SelectedIndex = 0;
                    ACAOfferOfCoverage[I].SelectedIndex = 0;
                    ACASafeHarbor[I].SelectedIndex = 0;
                    ACAMinPlanPremium[I].Text = string.Empty;
                    ACAOfferOfCoverageZipCode[I].Text = string.Empty;
                }


                // The record number in Text1[0] is passed twice as a number and once as text.
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
            }
            // Checked whether or not a template was loaded, so the menu item is disabled when the
            // template count is zero.
            if (GlobalConstants.NumTmpl == 0)
                Mnu_Template.Enabled = false;
        }

        public void Mnu_Training_Click(Object eventSender, EventArgs eventArgs)
        {
            // Hands off to the view button handler as though button 5 had been clicked.
            Btn_View_Click(Btn_View[5], eventArgs);
        }

        public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
        {
            // Text2 and Text3 edit cells of Grid1 and Grid2, so undo there goes through the grid
            // helper. Any other focused control gets a Ctrl+Z keystroke.
            switch (this.ActiveControl.Name.ToUpper())
            {
                case "TEXT2":
                    GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
                    break;
                case "TEXT3":
                    GridManager.Grd_Ctl(Grid2, Text3, 90, 2);
                    break;
                default:
                    SendKeys.Send("^Z");
                    break;
            }
        }

        /// <summary>
        /// Copies each paygroup's benefit rates into the matching empqtd rows of every employee in
        /// that paygroup. Employees with no empqtd row for a benefit get a new one.
        /// </summary>
        public void Mnu_UpdateBenefits_Click(Object eventSender, EventArgs eventArgs)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)eventSender;
            // Checks menu-level security from the item's Tag first, then payroll security. Either
            // one can end the command without a message from this method.
            if (menuItem.Tag != null && FormManager.FormActionRestrictedSecurity(menuItem.Tag.ToString()))
                return;
            if (DBFunctions.BlockedDueToPayrollSecurity())
                return;

            string sqlStr = string.Empty;
            string sqlStr2 = string.Empty;
            string strSql = string.Empty;
            string strSql2 = string.Empty;
            string[] varTempArr2 = new string[4];
            string[] varTempArr = new string[3];
            int qryRes;
            int I;

            // Unsaved edits must be saved or dropped first. After an attempted save the form is
            // checked again, so a save that leaves changes pending also stops the update.
            if (this.IsRecordChanged() != 0)
            {
                qryRes = MBMessageBox.mbMsgBox("Changes need to be saved or screen cleared prior to updating.\n\nDo you want to save changes now?", 36);
                if (qryRes == 6)
                {
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (this.IsRecordChanged() != 0)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave))
                return;

            qryRes = MBMessageBox.mbMsgBox("Reminder: ALL employees that are assigned a paygroup will have their BENEFIT RATES updated from the current paygroup information.\n\n" +
              "Do you want to continue?", 36);

            // Only a dialog result of 6 goes ahead. Any other answer leaves the data unchanged.
            if (qryRes == 6)
            {
                sqlStr2 = "employ.recnum,employ.paygrp,employ._idnum";
                sqlStr = "Select " + sqlStr2 + " " + "from employ";
                // The employee list is read before the transaction is opened, using the shared
                // database object. The rows read this way are the ones that get updated.
                RowData qResult = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sqlStr);
                List<string> qR = qResult.GetFieldData();

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            foreach (string row in qR)
                            {
                                // The fields are read from index 1 onward, in select order: 1 is
                                // recnum, 2 is paygrp, 3 is _idnum.
                                varTempArr2 = MBString.ConvertToStringArray(row);

                                // Employees with a paygroup of zero, or one that parses as zero,
                                // are skipped.
                                if (MBString.Str_Num_Val(varTempArr2[2]) > 0)
                                {
                                    sqlStr2 = "benfit.dednum,benfit.dedrte";
                                    strSql = "Select " + sqlStr2 + " " + "from benfit where paygrp = " + MBString.Str_Num_Val(varTempArr2[2]);
                                    // Runs inside the transaction, once per qualifying employee,
                                    // even when consecutive employees share a paygroup.
                                    RowData qResult2 = MiddleMan.ReadData(transaction, strSql);
                                    List<string> qR2 = qResult2.GetFieldData();

                                    foreach (string row2 in qR2)
                                    {
                                        varTempArr = MBString.ConvertToStringArray(row2);

                                        sqlStr2 = "empqtd.recnum";
                                        strSql2 = "Select " + sqlStr2 + " from empqtd where recnum = " + MBString.Str_Num_Val(varTempArr2[1])
                                            + " And clcnum = " + MBString.Str_Num_Val(varTempArr[1]);
                                        // The result is used as a count of updated rows. A zero
                                        // result means the employee had no matching row, and that
                                        // case falls through to the insert below.
                                        I = MiddleMan.Dbs_Upd_Qry(transaction, strSql2, "dedrte", varTempArr[2]);

                                        if (I == 0)
                                        {
                                            // The new child row is linked by _idref to the
                                            // employee's _idnum. It is marked active and given the
                                            // paygroup's rate.
                                            List<RecordDataInfo> rowData = new List<RecordDataInfo>();
                                            rowData.Add(new RecordDataInfo("_idref", varTempArr2[3]));
                                            rowData.Add(new RecordDataInfo("recnum", varTempArr2[1]));
                                            rowData.Add(new RecordDataInfo("clcnum", varTempArr[1]));
                                            rowData.Add(new RecordDataInfo("active", "Y"));
                                            rowData.Add(new RecordDataInfo("dedrte", varTempArr[2]));
                                            MiddleMan.AddNewChildRecord(transaction, "empqtd", rowData);
                                        }
                                    }
                                }
                            }
                            // Commit is reached only when every update and insert succeeds. An
                            // SQLException skips it and jumps to the catch.
                            transaction.Commit();
                        }
                    }
                    catch (SQLException sqle)
                    {
                        // Logging and showing errors
                        Sage.Diagnostics.Log.Exception(sqle);
                        // Returning here also skips the success message, so it appears only after
                        // a commit.
                        MessageStrings.ShowSQLErrorMessage(sqle.Message);
                        return;
                    }
                }

                MBMessageBox.mbMsgBox("ALL employee's BENEFIT RATES have been updated from paygroups!");
            }
        }

        /// <summary>
        /// Copies paygroup pay rates 1 to 3 into every employee assigned a paygroup. Each change to
        /// rate 1 is logged in the raise history.
        /// </summary>
        public void Mnu_UpdatePayrates_Click(Object eventSender, EventArgs eventArgs)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)eventSender;
            if (menuItem.Tag != null && FormManager.FormActionRestrictedSecurity(menuItem.Tag.ToString()))
                return;
            if (DBFunctions.BlockedDueToPayrollSecurity())
                return;

            string sqlStr = string.Empty;
            string sqlStr2 = string.Empty;
            string prevPayGrpNum = string.Empty;
            decimal currentRate1;
            string rowPayStr = string.Empty;
            string setValues = string.Empty;
            string[] varTempArr2 = new string[5];
            decimal newRate1 = 0;
            decimal newRate2 = 0;
            decimal newRate3 = 0;
            int qryRes;

            // Uses the same save-first guard as the benefit update: unsaved edits must be saved or
            // cleared, and a save that leaves changes pending stops the command.
            if (this.IsRecordChanged() != 0)
            {
                qryRes = MBMessageBox.mbMsgBox("Changes need to be saved or screen cleared prior to updating.\n\nDo you want to save changes now?", 36);
                if (qryRes == 6)
                {
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (this.IsRecordChanged() != 0)
                    {
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave))
                return;

            qryRes = MBMessageBox.mbMsgBox("Reminder: ALL employees that are assigned a paygroup will have their PAYRATES updated from the " +
                "current paygroup information.\n\nDo you want to continue?", 36);

            if (qryRes == 6)
            {
                sqlStr2 = "employ.recnum,employ.paygrp,employ.payrt1,employ._idnum";
                sqlStr = "Select " + sqlStr2 + " " + "from employ";
                // The employee rows come back without an ORDER BY and are read before the
                // transaction starts.
                RowData qResult = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sqlStr);
                List<string> qR = qResult.GetFieldData();

                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            foreach (string row in qR)
                            {
                                varTempArr2 = MBString.ConvertToStringArray(row);

                                // Fields run from index 1: recnum, paygrp, payrt1, _idnum. A
                                // paygroup of zero skips the employee.
                                if (MBString.Str_Num_Val(varTempArr2[2]) > 0)
                                {
                                    // The old rate 1 is captured before the update so it can be
                                    // compared with the new rate afterwards.
                                    currentRate1 = MBString.Str_Num_Val(varTempArr2[3]);
                                    // Paygroup rates are cached from the last row read. Because
                                    // the rows are not sorted, the cache only saves work on
                                    // consecutive rows. For example, paygroups 3, 3, 5, 3 cause
                                    // three reads of paygrp.
                                    if (varTempArr2[2] != prevPayGrpNum)
                                    {
                                        prevPayGrpNum = varTempArr2[2];

                                        rowPayStr = MiddleMan.GetField(transaction, "paygrp", "payrt1,payrt2,payrt3", varTempArr2[2], "recnum");

                                        // Each Str_Nxt_Str call takes the next tab-separated value
                                        // off rowPayStr, giving payrt1, payrt2 and payrt3 in that
                                        // order.
                                        newRate1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowPayStr, "\t"));
                                        newRate2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowPayStr, "\t"));
                                        newRate3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowPayStr, "\t"));
                                    }
                                    // Column names and values are parallel tab-separated lists.
                                    // For example, rates 25, 30 and 35 give the values
                                    // "25\t30\t35\t". rowPayStr is reused for this after the
                                    // cached parse above.
                                    setValues = "payrt1\tpayrt2\tpayrt3\t";
                                    rowPayStr = newRate1.ToString() + "\t" + newRate2.ToString() + "\t" + newRate3.ToString() + "\t";
                                    MiddleMan.IsUpdatedField(transaction, "employ", setValues, rowPayStr, varTempArr2[1], "recnum", false);

                                    // Only a change to rate 1 writes a history record. Changes to
                                    // rates 2 and 3 are saved without one.
                                    if (currentRate1 != newRate1)
                                    {
                                        ZalriRix.BusinessObjects.Payroll.EmployeeRaiseHistory rateChange =
                                            GetPayRateChange(MBString.Str_Num_Val(varTempArr2[1]), 1, currentRate1, newRate1);
                                        // The history is saved in the same transaction, so it is
                                        // committed or dropped together with the rate updates.
                                        SavePayHistory(transaction, rateChange, varTempArr2[4]);
                                    }
                                }
                            }
                            transaction.Commit();
                        }
                    }
                    catch (SQLException sqle)
                    {
                        // Logging and showing errors
                        Sage.Diagnostics.Log.Exception(sqle);
                        MessageStrings.ShowSQLErrorMessage(sqle.Message);
                        return;
                    }
                }

                // Moving to the next tab runs only after a successful commit, because the catch
                // returns first.
                FormManager.Frm_Nxt_Tab(this);

                MBMessageBox.mbMsgBox("ALL employee's PAYRATES have been updated from paygroups!");
            }
        }

        #region Form Operations

        #region Prenote Handlers
        #region clicks
        /// <summary>
        /// Active only in the Pro edition, and it acts only when the selection differs from the one
        /// saved in intOrgPrenote.
        /// </summary>
        private void Prenote_Click(Object eventSender, EventArgs eventArgs)
        {
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Pro)
            {
                int Index = Array.IndexOf(Prenote, eventSender);
                if (Prenote[Index].SelectedIndex != intOrgPrenote[Index])
                {
                    // Any real change of status marks the form as modified, whichever branch
                    // follows.
                    Changes = -1;
                    if (Prenote[Index].SelectedIndex == 0)
                    {
                        // Text1[48 + Index] decides whether the row has data worth confirming. For
                        // example, row 2 checks Text1[50]. An empty field clears the row without
                        // asking.
                        if (Text1[48 + Index].Text.Trim().Length > 0)
                        {
                            // When blnSkipMsge is set, the row is neither prompted for nor
                            // cleared. The new 'None' selection is still stored as the saved
                            // value.
                            if (!blnSkipMsge)
                            {
                                if (MBMessageBox.mbMsgBox("Warning: Changing the Status to 'None' will clear all fields on this row.\n\nDo you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "To retain the information on this row, answer 'No' and select 'Inactive' for the Status.", 260) == MBMessageBox.mbYes)
                                {
                                    Enable_DirectDep_Fields(Index, false);
                                }
                                else
                                {
                                    // Restoring the selection raises SelectedIndexChanged again.
                                    // On that nested call the selection equals the stored value,
                                    // so it does nothing.
                                    Prenote[Index].SelectedIndex = intOrgPrenote[Index];
                                }
                            }
                        }
                        else
                        {
                            Enable_DirectDep_Fields(Index, false);
                        }
                    }
                    else if (intOrgPrenote[Index] == 0)
                    {
                        // Only a move out of 'None' turns the row's fields on. A switch between
                        // two non-zero statuses only marks the form as changed.
                        Enable_DirectDep_Fields(Index, true);
                    }
                    // Stores the resulting selection, whether kept or restored, as the new
                    // comparison point for the next change.
                    intOrgPrenote[Index] = Prenote[Index].SelectedIndex;
                }
            }
        }
        #endregion clicks

        #region change
        /// <summary>
        /// Both keyboard and mouse changes go through the click logic. If both events fire for one
        /// change, the second finds the selection equal to the stored value and does nothing.
        /// </summary>
        private void Prenote_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            Prenote_Click(eventSender, eventArgs);
        }
        #endregion change

        #region enter
        /// <summary>
        /// The starting selection is saved on entry so the click handler can tell a real change
        /// from a repeated event.
        /// </summary>
        private void Prenote_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Prenote[Array.IndexOf(Prenote, eventSender)]);
            intOrgPrenote[Array.IndexOf(Prenote, eventSender)] = Prenote[Array.IndexOf(Prenote, eventSender)].SelectedIndex;
            // Tab 3 is the tab whose selection puts focus on DirDepos. Switching to it keeps the
            // focused combo on the visible page.
            if (SSTab1.SelectedIndex != 3)
            {
                SSTab1.SelectedIndex = 3;
            }
        }
        #endregion enter

        #region key down
        private void Prenote_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // In field history mode every key is swallowed. F12 additionally opens the change
            // history for a combo that has one.
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Employee", Text1[0].Text, this);
                }
                // stop all key stroke processing here
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            // KeyCode is passed by reference, but the changed value is not written back to
            // eventArgs.
            FormManager.Frm_Cmb_Dwn(Prenote[Array.IndexOf(Prenote, eventSender)], ref KeyCode);
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicator(Prenote[Array.IndexOf(Prenote, eventSender)]);
        }
        #endregion key down

        #region key press
        private void Prenote_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // A zero returned from Frm_Cmb_Prs marks the key handled. KeyChar is still assigned
            // the returned value, so it becomes '\0' in that case.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion key press
        #endregion Prenote Handlers

        #region EFT Status Handlers
        #region clicks
        /// <summary>
        /// Mirrors the Prenote click logic, but only in the LocalEditionBanking edition. It uses
        /// OrgEFTStatus and Text1[65 + Index]; for example, row 1 checks Text1[66].
        /// </summary>
        private void EFTStatus_Click(Object eventSender, EventArgs eventArgs)
        {
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.LocalEditionBanking)
            {
                int Index = Array.IndexOf(EFTStatus, eventSender);
                if (EFTStatus[Index].SelectedIndex != OrgEFTStatus[Index])
                {
                    Changes = -1;
                    if (EFTStatus[Index].SelectedIndex == 0)
                    {
                        if (Text1[65 + Index].Text.Trim().Length > 0)
                        {
                            if (!blnSkipMsge)
                            {
                                if (MBMessageBox.mbMsgBox("Warning: Changing the Status to 'None' will clear all fields on this row.\n\nDo you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "To retain the information on this row, answer 'No' and select 'Inactive' for the Status.", 260) == MBMessageBox.mbYes)
                                {
                                    // Shares Enable_DirectDep_Fields with the Prenote handlers, so
                                    // the same row index controls the same deposit row from either
                                    // combo.
                                    Enable_DirectDep_Fields(Index, false);
                                }
                                else
                                {
                                    // Restoring the selection raises a nested event, which finds
                                    // the stored value equal and does nothing.
                                    EFTStatus[Index].SelectedIndex = OrgEFTStatus[Index];
                                }
                            }
                        }
                        else
                        {
                            Enable_DirectDep_Fields(Index, false);
                        }
                    }
                    else if (OrgEFTStatus[Index] == 0)
                    {
                        Enable_DirectDep_Fields(Index, true);
                    }
                    // Records the resulting selection as the value that later changes are compared
                    // with.
                    OrgEFTStatus[Index] = EFTStatus[Index].SelectedIndex;
                }
            }
        }
        #endregion clicks

        #region change
        /// <summary>
        /// Routes selection changes through the click logic, and the stored-value check keeps
        /// repeated events from acting twice.
        /// </summary>
        private void EFTStatus_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            EFTStatus_Click(eventSender, eventArgs);
        }
        #endregion change

        #region enter
        /// <summary>
        /// Saves the starting selection and shows tab 3, as the Prenote enter handler does.
        /// </summary>
        private void EFTStatus_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(EFTStatus[Array.IndexOf(EFTStatus, eventSender)]);
            OrgEFTStatus[Array.IndexOf(EFTStatus, eventSender)] = EFTStatus[Array.IndexOf(EFTStatus, eventSender)].SelectedIndex;
            if (SSTab1.SelectedIndex != 3)
            {
                SSTab1.SelectedIndex = 3;
            }
        }
        #endregion enter

        #region key down
        private void EFTStatus_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            // Key filtering matches the Prenote handler: history mode swallows all keys, and
            // security mode passes only F7.
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Employee", Text1[0].Text, this);
                }
                // stop all key stroke processing here
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Cmb_Dwn(EFTStatus[Array.IndexOf(EFTStatus, eventSender)], ref KeyCode);
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicator(EFTStatus[Array.IndexOf(EFTStatus, eventSender)]);
        }
        #endregion key down

        #region key press
        private void EFTStatus_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // A zero result suppresses the keystroke. The possibly changed character is written
            // back either way.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        #endregion key press
        #endregion EFT Status Handlers

        #region Tab Control
        /// <summary>
        /// Puts focus on the first control of each tab from 0 to 7. Any other index only updates
        /// SSTab1PreviousTab.
        /// </summary>
        private void SSTab1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
        {
            switch (SSTab1.SelectedIndex)
            {
                case 0:
                    FormManager.Frm_Set_Fcs(Text1[4]);
                    break;
                case 1:
                    FormManager.Frm_Set_Fcs(EmplComb[9]);
                    break;
                case 2:
                    FormManager.Frm_Set_Fcs(EmplComb[2]);
                    break;
                //******************Begin Payroll Auto-Deposit******************
                case 3:
                    FormManager.Frm_Set_Fcs(DirDepos);
                    break;
                //******************End Payroll Auto-Deposit******************
                case 4:
                    // On the grid tabs, the editor text box is given the form's background color
                    // before the grid gets focus.
                    Text2.BackColor = Text2.FindForm().BackColor;
                    FormManager.Frm_Set_Fcs(Grid1);
                    break;
                case 5:
                    Text3.BackColor = Text3.FindForm().BackColor;
                    FormManager.Frm_Set_Fcs(Grid2);
                    break;
                case 6:
                    FormManager.Frm_Set_Fcs(Check1[8]);
                    // The ACA tab also refreshes its covered individuals display every time it is
                    // selected.
                    SetACACoveredIndividualsDisplay();
                    break;
                case 7:
                    FormManager.Frm_Set_Fcs(_EmplComb_5);
                    break;
            }
            // Recorded after focus moves, so the stored value is the tab now showing.
            SSTab1PreviousTab = SSTab1.SelectedIndex;
        }
        #endregion Tab Control
        
        #endregion
    }
}
