/*
 * Clears, loads and checks the employee record shown in a payroll employee form. New_Rcd resets
 * the form to a blank new record after offering to save pending edits and releasing any employee
 * number this form reserved. Dsp_Rcd loads a record by number and branches on the lookup result:
 * it fills grids, custom fields and menus for an existing employee, reserves an unused number for
 * a new one, or falls back to New_Rcd. Both share fields such as Changes, lastReservation,
 * _employeeExists and the displayed* snapshot values, and on its normal path Dsp_Rcd rebuilds the
 * calculations grid through Clc_Grd. Direct-deposit rows are enabled and coloured per product
 * edition by AllowEditOfDirectDepositInfo and Enable_DirectDep_Fields, and Vfy_Act_Amt_USA checks
 * the four US deposit rows, returning -1 to allow a save and 0 to block it.
 */
#pragma warning disable CS0219

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using NorveTor.SQL;
using ZalriRix.Reporting;
using Sage.CustomerImplementations;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Guns;
using ZalriRix.MasterBuilder.TelemetryMB;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.LicensingHelper;
using ZalriRix.Messaging;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Payroll;
using static ZalriRix.BusinessLogic.Payroll;
using ZalriRix.SageID;
using Sage.SQL.DataAccess;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using static ZalriRix.StringUtilities.MBString;
using System.Security.Cryptography;
using ZalriRix.BusinessLogic.Spare;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using NorveTor.Cloud.Documents;
using ZalriRix.BusinessObjects.Payroll.ScheduledDeductions;
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_1
		: VbxForm
    {
        /// <summary>
        /// Resets the form for a new record. The result of IsRecordChanged is passed to the exit
        /// prompt. Cancel aborts, Yes saves first, and any other reply goes on to clear the form
        /// and drops the unsaved edits.
        /// </summary>
        private void New_Rcd()
        {
            string ActPre = string.Empty;
            string RteTyp = string.Empty;
            string Trn = string.Empty;
            // The ACA year index is kept here and restored near the end, so clearing the form does
            // not lose the year the user picked.
            int Ind = cmbACAYear.SelectedIndex;
            int Rspns = FormManager.Frm_Ext_Msg(IsRecordChanged());

            switch(Rspns)
            {
            case GlobalConstants.IDCANCEL:
                return;
            case GlobalConstants.IDYES:
                Mnu_Save_Click(Mnu_Save, new EventArgs());
                // If changes are still pending after the save attempt, the save did not complete,
                // so the form is left as it is and the user's edits are not wiped.
                if (IsRecordChanged() != 0)
                {
                    return;
                }
                break;
            }

            // Frees the employee number Dsp_Rcd reserved for a new employee so other users can
            // take it. Emptying the field keeps it from being released twice.
            if( lastReservation.Length > 0)
            {
                employeeRecordReservation.Release(lastReservation);
                lastReservation = string.Empty;
            }

            // Repainting is suspended while both grids are cleared and is turned back on once they
            // are empty.
            Grid1.Redraw = false;
            Grid2.Redraw = false;
            // The prenote arrays are used from index 1 to 4, one slot per deposit row. Index 0 is
            // not touched.
            for (int i = 1;i<=4;i++)
			{
                intOrgPrenote[i] = 0;
            }

			FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            _employeeExists = false;
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
            Grid1.Redraw = true;
            Grid2.Redraw = true;
            ImportantNotes.Visible = false;

            // The menus now match a record that has not been saved: paste and template are on,
            // while delete, earnings, payroll, audit and tax setup stay off. Dsp_Rcd turns these
            // back on when it finds an existing employee.
            Mnu_Paste.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Btn_View[2].Enabled = false;
            Btn_View[3].Enabled = false;
            Mnu_Earnings.Enabled = false;
            Mnu_Payroll.Enabled = false;
            Mnu_Template.Enabled = true;
            Mnu_AuditPayroll.Enabled = false;
            Mnu_Alaska.Enabled = false;
            Mnu_QuebecTaxSetup.Enabled = false;
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            sortedEditableGridWithLineNum = false;
            IsShowingFieldHistory = false;
            this.Mnu_Inactive.Enabled = false;
            this.Mnu_Inactive.Checked = false;
            _udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);
            // On a bolted entry screen the custom-field panel opens straight away with the
            // defaults just applied.
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }
            for (int i = 1;i<=4;i++)
			{
                intOrgPrenote[i] = 0;
            }

            // The US edition resets Prenote and the ACA data. Canada resets EFTStatus. Both
            // disable the fields of every deposit row.
            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {

				for (int i = 1;i<=4;i++)
				{
					// Index 0 is the status that AllowEditOfDirectDepositInfo treats as "row not
					// set up".
					Prenote[i].SelectedIndex = 0;
					Enable_DirectDep_Fields(i, false);

				}
                ACAEmpInfo = new List<ACAEmployeeInfo>();
                DeleteAllCoveredIndividualRows();
                originalDisplayedACACoveredIndividualRecordIds = new List<string>();

            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {

                for (int i = 1;i<=4;i++)
				{

					EFTStatus[i].SelectedIndex = 0;
                    Enable_DirectDep_Fields(i, false);
                }
			}
            // With every row status at index 0, no row counts as set up, so this call leaves the
            // direct-deposit edit button and menu disabled.
            AllowEditOfDirectDepositInfo(false);
            hasShownW4WarningMessage = false;
            hasOldW4Info = false;
            hasNewW4Info = false;
            EnableW4Controls(false);
            _existingEmail = string.Empty;
            _existingFax = string.Empty;
			// Zeroed after all the resets, so the blank form starts with no pending changes
			// whatever the control updates above did.
			Changes = 0;
            _udfMan.Changes = false;
            OrgPayGrp = "";
            cmbACAYear.SelectedIndex = Ind;
            // These hold the values as Dsp_Rcd loaded them. Zero or empty means no saved employee
            // is shown.
            displayedRegularPay = 0;
            displayedSalary = 0;
            displayedCommission = 0;
            displayedStatus = 0;
            displayedHireDate = String.Empty;
            displayedInactiveDate = String.Empty;
            isRestrictedEmployee = false;
        }

        /// <summary>
        /// Fills the calculations grid for the employee number in Text1[0]. A zero or non-numeric
        /// number prompts the user and returns. If empqtd has no row for the number, the grid lists
        /// the default-active deductions from payded. Otherwise it loads the employee's own empqtd
        /// rows in clcnum order.
        /// </summary>
        public void Clc_Grd()
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int RcdCnt = 0;
                int ThsRcd = 0;
                decimal TotAmt = 0;
                string TmpFil = string.Empty;
                string TmpRcd = string.Empty;
                string TmpRow = string.Empty;
                string[] TmpAry;
                string QryStr = string.Empty;
                string ClcRcd = string.Empty;
                string GrdFne = string.Empty;

                if (Str_Num_Val(Text1[0].Text) == 0)
                {
                    MBMessageBox.mbMsgBox("You need to enter a record number!");
                    FormManager.Frm_Set_Fcs(Text1[0]);
                    return;
                }
                Grid1.Redraw = false;

                GridManager.Clr_Grd(Grid1);

                // ThsRcd becomes -1 when the employee already has rows in empqtd. It stays 0 for a
                // number with no calculation rows yet.
                if (MiddleMan.RecordExists(connection, "empqtd", Text1[0].Text, "recnum"))
                {
                    ThsRcd = -1;
                }

                if (ThsRcd == 0)
                {
                    GrdFne = "payded.recnum,payded.clcnme,payded.dftrte,payded.dftmax";
                    ClcRcd = "Select " + GrdFne + 
                             " from payded where payded.dftact = 1 order by payded.recnum";
                    TmpAry = new string[5];

                    RowData ClcRcdData = connection.ReadData(ClcRcd);
                    List<string> allRcdData = ClcRcdData.GetFieldData();
                    foreach(string oneRcd in allRcdData)
					{
                        // Fields 1 to 4 of each row are written as "<1> - <2>", then Yes, <3> and
                        // <4>, separated by tabs. Rows are separated by carriage returns. For
                        // example, values A, B, 10, 500 give "A - B\tYes\t10\t500\r".
                        TmpAry = oneRcd.ConvertToStringArray();
                        TmpRow += TmpAry[1] + " - " + TmpAry[2] + "\tYes\t" +  TmpAry[3]  + "\t" +  TmpAry[4] + "\r";
                    }

                    // The text block is written from row 1, column 1 only when at least one
                    // default deduction was found.
                    if (TmpRow.Length > 0)
                    {
                        GridManager.Grd_Put(Grid1, 1, 0, 1, 1, TmpRow);
                    }

                    // Runs only in the default branch, which is when the employee has no stored
                    // calculation rows.
                    SetFitCalculationExemptOrActive(connection);

                }
                else
                {
                    // Grid1.Tag holds the grid's column list. It is lowercased and the
                    // mscfld.empytd column is removed before the list is used in a query that
                    // reads only empqtd.
                    GrdFne = Convert.ToString(Grid1.Tag).ToLower().Replace(",mscfld.empytd", "");
                    ClcRcd = "Select " + GrdFne + 
                                " from empqtd where recnum = " + 
                                Str_Num_Val(Text1[0].Text).ToString(CultureInfo.InvariantCulture) + " order by empqtd.clcnum";
                    RcdCnt = DBFunctions.ReadGrid(connection, ClcRcd, GrdFne, Grid1, Text2);

                    // For each loaded row, the value read into column 19 is moved to the last
                    // column. Column 19 then gets the sum of columns 15 to 18, or stays blank when
                    // the sum is zero. For example, 100, 50, 0 and 25 give 175, formatted by
                    // Str_Fmt_Num with 0 decimals.
                    for (int i = 1;i<=Grid1.Rows-1;i++)
					{
						string tempRefParam = Grid1.get_TextMatrix(i, 19);
						Grid1.set_TextMatrix(i, 19, string.Empty);
						Grid1.set_TextMatrix(i, Grid1.Cols - 1, tempRefParam);
						TotAmt = Str_Num_Val(Grid1.get_TextMatrix(i, 15)) + Str_Num_Val(Grid1.get_TextMatrix(i, 16)) + Str_Num_Val(Grid1.get_TextMatrix(i, 17)) + Str_Num_Val(Grid1.get_TextMatrix(i, 18));

						if (TotAmt != 0)
						{
							Grid1.set_TextMatrix(i, 19, Str_Fmt_Num( TotAmt, 0));
						}
					}
				}

				// The grid is auto-sized once, and only if row 1 has text in some column from 1
				// up. An empty grid keeps its current sizes.
				for (int i = 1; i<=Grid1.Cols-1;i++)
				{
                    if( Grid1.get_TextMatrix(1,i) != "")
                    {
                        GridManager.Grd_Sze(Grid1, 0, 0);
                        break;
                    }
				}
				Grid1.Redraw = true;
            }
		}

		/// <summary>
		/// Loads record RcdNum of ThsFle into the form through Dbs_Dsp_Rcd. A result of -1 means an
		/// existing employee was found. 0 means the number is free and can be used for a new
		/// employee. Any other result resets the form. Unless a reservation check returns early,
		/// the shared steps then rebuild the calculations grid, set the W-4 flags, reset the grid
		/// positions and zero Changes.
		/// </summary>
		private void Dsp_Rcd(Connection connection,decimal RcdNum)
		{
            int RstOnX = 0;
            string SrcFld = string.Empty;
			int ThsIsA = 0;

            hasOldW4Info = false;
            hasNewW4Info = false;

			// Set while the record is being loaded. It is reset to false before the calculations
			// grid is rebuilt.
			blnSkipMsge = true;
            _employeeExists = false;

            int ans = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, ThsIsA, ThsFle, RcdNum, this, SrcFld, ref RstOnX);


            if(ans == -1)
            {
                // Opening an existing employee releases any number this form had reserved for a
                // new employee.
                if( lastReservation.Length > 0)
                {
                    employeeRecordReservation.Release(lastReservation);
                    lastReservation = string.Empty;
                }

                _dropMan.ClearAll();
                _dropMan.UpdateParentOwner(Str_Num_Val(Text1[0].Text), Str_Num_Val(Text1[0].Text), Text1[0].Text);
                _udfMan.ClearAll();
                _udfMan.Populate(ThsFle, RcdNum);
                _udfMan.ParentRecordExists = true;
                if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
                {
                    ShowCustomFieldsScreen(true, false);
                }
                // Grid2 shows contact rows. empcnt.linnum is put in front of the Tag column list,
                // and a doubled comma is collapsed. For example, a Tag of ",name,phone" becomes
                // "empcnt.linnum,name,phone".
                string GrdFne = ("empcnt.linnum," + Grid2.Tag.ToString());
                GrdFne = GrdFne.Replace(",,", ",");
                string ClcRcd = "Select " + GrdFne + 
                                " from empcnt where recnum = " + 
                                RcdNum.ToString() + " order by empcnt.linnum";
                int RcdCnt = DBFunctions.ReadGrid(connection, ClcRcd, GrdFne, Grid2, Text3);
                LoadACAData(RcdNum);

                Mnu_Paste.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Delete.Enabled = true;
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                Btn_View[2].Enabled = true;
                Btn_View[3].Enabled = true;
                Mnu_Earnings.Enabled = true;
                Mnu_Payroll.Enabled = true;
                Mnu_Template.Enabled = false;
                _employeeExists = true;
                // The fax and email on file are kept so later code can tell them apart from what
                // the user types.
                _existingFax = Text1[12].Text;
                _existingEmail = Text1[13].Text;
                Mnu_AuditPayroll.Enabled = true;
                Mnu_Alaska.Enabled = true;
                Mnu_QuebecTaxSetup.Enabled = true;
                // Snapshot of pay, status and dates as loaded. New_Rcd resets these to zero or
                // empty.
                displayedRegularPay = Str_Num_Val(Text1[25].Text);
                displayedSalary = Str_Num_Val(Text1[29].Text);
                displayedCommission = Str_Num_Val(Text1[3].Text);
                displayedStatus = (int) Str_Num_Val(EmplComb[0].Text);
                displayedHireDate = Text1[17].Text;
                displayedInactiveDate = Text1[22].Text;
                if (IsShowingFieldHistory)
                {
                    SetHistoryIndicators();
                    if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                    {
                        customFields.SetFieldHistoryIndicators();
                    }
                }
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                sortedEditableGridWithLineNum = false;
                // Only supervisors can change the inactive flag. The check mark follows Text1[86],
                // compared without regard to case.
                if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
                {
                    this.Mnu_Inactive.Enabled = true;
                }
                this.Mnu_Inactive.Checked = this.Text1[86].Text.ToLower() == "inactive";
                DisplayImportantNote("");
                // The restricted flag is copied from Check1[11] as the record was loaded.
                isRestrictedEmployee = Check1[11].Checked;
            }
            else if (ans == 0)
            {
                // Result 0: no employee has this number, so the histories are reset and the custom
                // fields are marked as having no saved parent record.
                headerHistories = new List<FieldChange>();
                calculationsGridHistories = new List<FieldChange>();
                contactsGridHistories = new List<FieldChange>();
                ImportantNotes.Visible = false;
                RefreshCustomFields();
                _udfMan.ParentRecordExists = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    _udfMan.UpdateParentRecord(Str_Num_Val(Text1[0].Text));
                    ShowCustomFieldsScreen(true, false);
                }

                this.Mnu_Inactive.Checked = false;
                this.Mnu_Inactive.Enabled = false;
                // An entered number is reserved so that two users cannot create the same employee.
                // If someone else holds it, their name is shown and the number field is cleared
                // and focused.
                if (Text1[0].Text.Length > 0)
                {
                    string ReservedBy = string.Empty;
                    if (!this.employeeRecordReservation.Reserve(Text1[0].Text, ref ReservedBy))
                    {
                        MBMessageBox.mbMsgBox("Employee# " + Text1[0].Text + " is currently being created by " + ReservedBy + ".\n\nSelect a different employee number.");

                        this.Text1[0].Enabled = true;
                        this.Text1[0].Text = string.Empty;
                        FormManager.Frm_Set_Fcs(Text1[0]);
                        return;
                    }
                    else
                    {
                        // Both existence checks run inside one no-op transaction. A number that is
                        // missing from the current employee table but present in the snapshot
                        // belongs to a recent payroll year and is refused.
                        using (Transaction transaction = connection.BeginNoopTransaction(""))
                        {
                            if (!MiddleMan.RecordExists(transaction, "employ", Text1[0].Text, "recnum")
                                && MiddleMan.RecordExists_InSnapShot(transaction, "employ", Text1[0].Text, "recnum"))
                            {
                                MBMessageBox.mbMsgBox("Employee# " + Text1[0].Text + " exists in a recent payroll year and is not yet available to reuse.\n\nSelect a different employee number.");

                                this.Text1[0].Enabled = true;
                                this.Text1[0].Text = string.Empty;
                                FormManager.Frm_Set_Fcs(Text1[0]);
                                return;
                            }
                            transaction.Commit();
                        }
                        // The reservation is remembered so that New_Rcd or the next Dsp_Rcd of an
                        // existing employee releases it.
                        lastReservation = Text1[0].Text;
                    }
                }

            }
            else
            {
                // Any other lookup result clears the pending-edit count and resets the form to a
                // blank new record.
                Changes = 0;
                New_Rcd();
            }

            blnSkipMsge = false;
            AllowEditOfDirectDepositInfo(false);

            // Rebuilt on every path that reaches this point. Clc_Grd prompts and does nothing more
            // when the number field is empty or zero.
            Clc_Grd();
            // Old W-4 data is read from the federal tax row of the calculations grid, so it has to
            // come after Clc_Grd. New W-4 data is present when EmplComb[5] has text, and only that
            // enables the W-4 controls.
            hasOldW4Info = this.RecordHasOldW4Info();
            hasNewW4Info = EmplComb[5].Text.Length > 0;
            EnableW4Controls(hasNewW4Info);


            // The edit positions of both grids are reset to match the freshly loaded rows.
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
            GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3, true);


            // Zeroed last, so filling the controls while loading does not count as a user change.
            Changes = 0;

        }

		/// <summary>
		/// Looks for the first Grid1 row whose column 1 equals federalIncomeTaxCalcNumber. It
		/// returns true if that row has text in column 5, 6, 7 or 10. It returns false if there is
		/// no such row, and later matching rows are never checked.
		/// </summary>
		private bool RecordHasOldW4Info()
		{
			for (int i = 1;i<=Grid1.Rows-1;i++)
			{
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1)) == this.federalIncomeTaxCalcNumber)
				{
                    return Grid1.get_TextMatrix(i, 5).Length > 0 || Grid1.get_TextMatrix(i, 6).Length > 0 || Grid1.get_TextMatrix(i, 7).Length > 0 || Grid1.get_TextMatrix(i, 10).Length > 0;
                }
			}

			return false;
		}

		/// <summary>
		/// Locks or unlocks the deposit rows (1 to 4) that are set up. A row whose status is index
		/// 0 keeps its status list usable and has its other fields cleared and disabled. Unlocked
		/// fields get the window colour and locked ones the form colour, unless the control has
		/// security, which uses the security colour. bResult records whether any row is set up.
		/// </summary>
		private void AllowEditOfDirectDepositInfo(bool enable)
		{
			var bResult = false;
			var bgcolor = this.BackColor;

			if (enable) {
                bgcolor = System.Drawing.SystemColors.Window;
            }

            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                for (int i = 1;i<5;i++)
                {
                    if (Prenote[i].SelectedIndex == 0)
                    {
                        Prenote[i].Enabled = true;
                        Enable_DirectDep_Fields(i, false);
                        continue;
                    }
                    bResult = true;
                    Prenote[i].Enabled = enable;
                    ActTyp[i].Enabled = Convert.ToBoolean(enable);
                    Text1[48 + i].BackColor = Text1[48 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        bgcolor;
                    Text1[44 + i].BackColor = Text1[44 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        bgcolor;

                    RteTyp[i].Enabled = Convert.ToBoolean(enable);
                    int intRteTyp = (int) Str_Num_Val(RteTyp[i].Text);
                    // Rate types 0 and 3 use no amount, so the amount field never gets the
                    // editable colour. Vfy_Act_Amt_USA counts type 3 as the remainder row and
                    // clears its amount.
                    if (intRteTyp == 0 || intRteTyp == 3)
                    {
                        Text1[52 + i].BackColor = Text1[52 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                    }
                    else
                    {
                        Text1[52 + i].BackColor = Text1[52 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                            bgcolor;
                    }
                }
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                for ( int i = 1;i<5;i++)
                {
                    // The Canadian rows follow the same rules, using EFTStatus, the three text
                    // fields at 65+, 69+ and 73+, RteTypEFT, and the amount field at 77+.
                    if (EFTStatus[i].SelectedIndex == 0)
                    {
                        EFTStatus[i].Enabled = true;
                        Enable_DirectDep_Fields(i, false);
                        continue;
                    }
                    bResult = true;
                    EFTStatus[i].Enabled = enable;
                    Text1[65 + i].BackColor = Text1[65 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        bgcolor;
                    Text1[69 + i].BackColor = Text1[69 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        bgcolor;
                    Text1[73 + i].BackColor = Text1[73 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        bgcolor;

                    RteTypEFT[i].Enabled = Convert.ToBoolean(enable);
                    int intRCVRteTyp = (int) Str_Num_Val(RteTypEFT[i].Text);
                    if (intRCVRteTyp == 0 || intRCVRteTyp == 3)
                    {
                        Text1[77 + i].BackColor = Text1[77 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                    }
                    else
                    {
                        Text1[77 + i].BackColor = Text1[77 + i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                            bgcolor;
                    }
                }
            }

            // Only when locking: the edit button and menu are offered only if at least one row is
            // set up, so there is something to edit.
            if (!enable)
            {
                btnEditDirectDepositInfo.Enabled = bResult;
                Mnu_EditDirectDepositInfo.Enabled = bResult;
            }

        }

        /// <summary>
        /// Enables or clears the fields of one deposit row, intRow from 1 to 4, for the current
        /// edition. Disabling resets the account and rate type lists to index 0 and empties the
        /// text fields. The amount field is emptied whenever the rate type reads 0 or 3, even when
        /// enabling.
        /// </summary>
        private void Enable_DirectDep_Fields(int intRow, bool blnEnable)
		{
            if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                if(!blnEnable) ActTyp[intRow].SelectedIndex = 0;
                ActTyp[intRow].Enabled = Convert.ToBoolean(blnEnable);

                if (blnEnable)
                {
                    Text1[48 + intRow].BackColor = Text1[48 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        System.Drawing.SystemColors.Window;
                }
                else
                {
                    Text1[48 + intRow].Text = "";
                    Text1[48 + intRow].BackColor = Text1[48 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                }

                if (blnEnable)
				{
					Text1[44 + intRow].BackColor = Text1[44 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
				}
				else
				{
					Text1[44 + intRow].Text = "";
					Text1[44 + intRow].BackColor = Text1[44 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				}


				if(!blnEnable) RteTyp[intRow].SelectedIndex = 0;
                RteTyp[intRow].Enabled = Convert.ToBoolean(blnEnable);


				int intRteTyp = (int)Str_Num_Val(RteTyp[intRow].Text);
				if (intRteTyp == 0 || intRteTyp == 3)
				{
					Text1[52 + intRow].Text = "";
					Text1[52 + intRow].BackColor = Text1[52 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				}
				else
				{
					Text1[52 + intRow].BackColor = Text1[52 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
				}
            }
            else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                if (blnEnable)
                {
                    Text1[65 + intRow].BackColor = Text1[65 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        System.Drawing.SystemColors.Window;
                }
                else
                {
                    Text1[65 + intRow].Text = "";
                    Text1[65 + intRow].BackColor = Text1[65 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        this.BackColor;
                }

                if (blnEnable)
                {
                    Text1[69 + intRow].BackColor = Text1[69 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        System.Drawing.SystemColors.Window;
                }
                else
                {
                    Text1[69 + intRow].Text = "";
                    Text1[69 + intRow].BackColor = Text1[69 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        this.BackColor;
                }

                if (blnEnable)
                {
                    Text1[73 + intRow].BackColor = Text1[73 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        System.Drawing.SystemColors.Window;
                }
                else
                {
                    Text1[73 + intRow].Text = "";
                    Text1[73 + intRow].BackColor = Text1[73 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        this.BackColor;
                }

                if(!blnEnable) RteTypEFT[intRow].SelectedIndex = 0;
                RteTypEFT[intRow].Enabled = Convert.ToBoolean(blnEnable);


                int intRCVRteTyp = (int) Str_Num_Val(RteTypEFT[intRow].Text);
                if (intRCVRteTyp == 0 || intRCVRteTyp == 3)
                {
                    Text1[77 + intRow].Text = "";
                    Text1[77 + intRow].BackColor = Text1[77 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                }
                else
                {
                    Text1[77 + intRow].BackColor = Text1[77 + intRow].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : 
                        System.Drawing.SystemColors.Window;
                }
            }
		}
        /// <summary>
        /// Checks the US deposit rows before a save. It returns -1 to allow the save. It returns 0
        /// after a message, with the deposit tab (index 3) selected and focus on the field at
        /// fault. Each row with a status value above 0 must have a routing number, an account
        /// number, a rate type, and an amount for rate types 1 and 2. Rows with status 0 have all
        /// their fields cleared.
        /// </summary>
        private int Vfy_Act_Amt_USA()
        {
            decimal RteTypDollar = 0;
            decimal RteTypPct = 0;
            int RteTypRemainderCount = 0, RteTypPctCount = 0, BadPreNote = 0;

            int intRcvIndx = 0;
            intRcvIndx = 0;
            RteTypRemainderCount = 0;
            RteTypPct = 0;
            RteTypDollar = 0;
            bool hasOneActiveAccount = false;

            for (int i = 1; i <=4;i++)
			{
                if (Str_Num_Val(Prenote[i].Text) > 0)
                {
                    if (Text1[48 + i].Text.Trim().Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Missing Routing#.");
                        SSTab1.SelectedIndex = 3;
                        FormManager.Frm_Set_Fcs(Text1[48 + i]);
                        return 0;
                    }
                    if (Text1[44 + i].Text.Trim().Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Missing Account#.");
                        SSTab1.SelectedIndex = 3;
                        FormManager.Frm_Set_Fcs(Text1[44 + i]);
                        return 0;
                    }

                    int intRteTyp = (int) Str_Num_Val(RteTyp[i].Text);
                    switch (intRteTyp)
                    {
                        case 0:
                            MBMessageBox.mbMsgBox("Unable to save. Missing Rate Type.");
                            SSTab1.SelectedIndex = 3;
                            FormManager.Frm_Set_Fcs(RteTyp[i]);
                            return 0;
                        case 1:
                        case 2:
                            if (Text1[52 + i].Text.Trim().Length == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Missing Amount/Rate.");
                                SSTab1.SelectedIndex = 3;
                                FormManager.Frm_Set_Fcs(Text1[52 + i]);
                                return 0;
                            }
                            break;
                        case 3:
                            if (Text1[52 + i].Text.Trim().Length > 0)
                            {
                                Text1[52 + i].Text = "";
                            }
                            break;
                    }

                    // Only rows with status value 3 go into the totals: dollar amounts for rate
                    // type 1, percentages for type 2, and a count of remainder rows for type 3.
                    if (Str_Num_Val(Prenote[i].Text) == 3)
                    {
                        RteTypPctCount = RteTypPctCount + 1;
                        switch ((int) Str_Num_Val(RteTyp[i].Text))
                        {
                            case 1:
                                RteTypDollar = RteTypDollar + Str_Num_Val(Text1[52 + i].Text);
                                break;
                            case 2:
                                RteTypPct = RteTypPct + Str_Num_Val(Text1[52 + i].Text);
                                break;
                            case 3:
                                RteTypRemainderCount = RteTypRemainderCount + 1;
                                break;
                        }
                    }
                    
                    // Any status value above 0 other than 4 makes the row an active account.
                    if(Str_Num_Val(Prenote[i].Text) != 4)
                    {
                        hasOneActiveAccount = true;
                    }
                }
                else
                {
                    ActTyp[i].SelectedIndex = 0;
                    Text1[48 + i].Text = "";
                    Text1[44 + i].Text = "";
                    RteTyp[i].SelectedIndex = 0;
                    Text1[52 + i].Text = "";
                }
            }
            // The totals are checked in this order: percentages over 100, more than one remainder
            // row, no remainder with percentages not equal to 100, and percentages equal to 100
            // together with a dollar amount. For example, 60% plus 30% with no remainder totals 90
            // and fails the third check, while 60% plus 40% passes unless a dollar row is also
            // present.
            if (RteTypPctCount > 0)
            {
                if (RteTypPct > 100)
                {
                    MBMessageBox.mbMsgBox("Unable to save. The total of all rates for 'Percent of net pay' Rate Types cannot exceed 100.");
                    SSTab1.SelectedIndex = 3;
                    BadPreNote = 0;
                    // Focus goes to the amount of the last status-3 percentage row, since the loop
                    // does not stop at the first match.
                    for (int i = 1; i <=4;i++)
					{
                        if (Str_Num_Val(Prenote[i].Text) == 3 && Str_Num_Val(RteTyp[i].Text) == 2)
                        {
                            BadPreNote = i;
                        }
                    }
                    if (BadPreNote != 0) FormManager.Frm_Set_Fcs(Text1[52 + BadPreNote]);
                    return 0;
                }
                else if (RteTypRemainderCount > 1)
                {
                    MBMessageBox.mbMsgBox("Unable to save. There can only be one Rate Type selected as 'Remainder of check'.");
                    SSTab1.SelectedIndex = 3;
                    BadPreNote = 0;
                    for (int i = 1; i <= 4;i++)
					{
                        if (Str_Num_Val(Prenote[i].Text) == 3 && Str_Num_Val(RteTyp[i].Text) == 3)
                        {
                            BadPreNote = i;
                        }
                    }
                    if (BadPreNote != 0) FormManager.Frm_Set_Fcs(Prenote[BadPreNote]);
                    return 0;
                }
                else if (RteTypRemainderCount == 0 && RteTypPct != 100)
				{
					MBMessageBox.mbMsgBox("Unable to save. One Rate Type needs to be set to 'Remainder of check' or the Rate percentages need to equal 100.");
                    SSTab1.SelectedIndex = 3;
                    BadPreNote = 0;
                    // Focus search: first a status-4 row set to remainder. If none, the first row
                    // with status 0. Otherwise the rate type of the first status-4 row, or of row
                    // 4 when there is none.
                    for (int i = 1; i <=4;i++)
					{
						if (Str_Num_Val(Prenote[i].Text) == 4 && Str_Num_Val(RteTyp[i].Text) == 3)
						{
							BadPreNote = i;
							break;
						}
					}
					if (BadPreNote != 0)
					{
						FormManager.Frm_Set_Fcs(Prenote[BadPreNote]);
                        return 0;
                    }
					else
					{
						for (int i = 1; i <= 4;i++)
						{
							if (Str_Num_Val(Prenote[i].Text) == 0)
							{
								BadPreNote = i;
								break;
							}
						}
						if (BadPreNote != 0)
						{
							FormManager.Frm_Set_Fcs(Prenote[BadPreNote]);
                            return 0;
                        }
						else
						{
							BadPreNote = 4;
							for (int i = 1; i <= 4; i++)
							{
								if (Str_Num_Val(Prenote[i].Text) == 4)
								{
									BadPreNote = i;
									break;
								}
							}
							FormManager.Frm_Set_Fcs(RteTyp[BadPreNote]);
                            return 0;
                        }
                    }
                }
                else if (RteTypPct == 100 && RteTypDollar != 0)
                {
                    MBMessageBox.mbMsgBox("Unable to save. Rate Type of 'Dollar amount' is not allowed when Rate Type of 'Percent of net pay' is used.");
                    SSTab1.SelectedIndex = 3;
                    BadPreNote = 0;
                    for (int i = 1; i <= 4; i++)
					{
						if (( Str_Num_Val(Prenote[i].Text) == 3 && Str_Num_Val(RteTyp[i].Text) == 1 ) )
						{
							BadPreNote = i;
							break;
						}
                    }
                    if (BadPreNote != 0)
					{
						FormManager.Frm_Set_Fcs(Prenote[BadPreNote]);
                    }
                    return 0;

                }
            }

            // With no active account, the user can save with direct deposit unchecked. Yes clears
            // it and lets the save go ahead; No blocks the save.
            if(!hasOneActiveAccount)
            {
                DialogResult answer;
                using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    answer = scrollableMessage.Show("Unable to save. If you select '" + DirDepos.Text + ",' you need to set up an active deposit account for the employee." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save the record with '" + DirDepos.Text + "' cleared, so that payroll records for this employee will produce printed checks by default?", ScrollableMessage.MsgBoxIcon.Exclamation, ScrollableMessage.MsgBoxButtons.YesNo);
                }
                if (answer == System.Windows.Forms.DialogResult.Yes)
                {
                    DirDepos.Checked = false;
                }
                else
                {
                    return 0;
                }
            }

            return -1;
        }

    }
}
