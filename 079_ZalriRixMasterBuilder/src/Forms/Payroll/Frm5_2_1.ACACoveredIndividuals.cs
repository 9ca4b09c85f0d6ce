/*
 * Handles part of the payroll employee form: the EFT rate-type combo boxes, two menu actions, and
 * the yearly ACA tab with its monthly code grid and a scrolling panel of covered-individual rows.
 * The Quebec menu action raises every employee's Quebec credit amount inside one database
 * transaction, then stores the tax year as a marker so the same year is not applied twice. The ACA
 * part keeps one ACACoveredIndividuals list for all years but shows only rows whose CoverageYear
 * matches cmbACAYear. Adding, deleting and loading rows all move btnAddCoveredIndividual and
 * renumber rows, and then call SetACACoveredIndividualsDisplay to refresh the header and the
 * scrollbar.
 */
using PelraRo.Licensing.Proxy;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.ExternalApp;
using ZalriRix.FileUtilities;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Controls.CatalogTreeview;
using ZalriRix.MasterBuilder.ExtensionMethods;
using ZalriRix.MasterBuilder.IO.Devices;
using ZalriRix.MasterBuilder.OtherFiles;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UIStandards;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.ReportManager;
using ZalriRix.SageID;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SQL = NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_1
        : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {

        #region event handlers - EFT text boxes

        private void EFTRateType_Click(Object sender, System.EventArgs e)
        {
            int Result = 0;
            // Changes is set to -1 on every click, before the selected value is checked.
            Changes = -1;
            // The sender's position in RteTypEFT picks the combo. Its text is read as a number, so
            // an empty or non-numeric entry gives 0.
            Result = (int)MBString.Str_Num_Val(RteTypEFT[System.Array.IndexOf(RteTypEFT, sender)].Text);
            // Rate types 0 and 3 need no companion value. The paired box at Text1[77 + index] is
            // cleared and given the form's back color. For example, the combo at index 2 pairs
            // with Text1[79].
            if (Result == 0 || Result == 3)
            {
                Text1[77 + System.Array.IndexOf(RteTypEFT, sender)].Text = "";
                Text1[77 + System.Array.IndexOf(RteTypEFT, sender)].BackColor = this.BackColor;
            }
            else
            {
                // Any other rate type gives the paired box the normal window color, so it appears
                // editable again.
                Text1[77 + System.Array.IndexOf(RteTypEFT, sender)].BackColor = System.Drawing.SystemColors.Window;
            }
        }

        private void EFTRateType_Enter(Object sender, System.EventArgs e)
        {
            // Focus handling goes to the RteTyp control at the same array index as the EFT combo
            // that received focus.
            FormManager.Frm_Cmb_Gfc(RteTyp[System.Array.IndexOf(RteTypEFT, sender)]);
        }

        private void EFTRateType_KeyDown(Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            int KeyCode = (int)e.KeyCode;
            // In field-history mode every key is swallowed. Only F12 on a combo that has change
            // history opens the history, keyed on the employee number in Text1[0].
            if (IsShowingFieldHistory)
            {
                if (((ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox)sender).HasChangeHistory)
                {
                    if (e.KeyCode == Keys.F12)
                    {
                        // Show history for this field.
                        VbxComboBox theControl = (VbxComboBox)sender;
                        RecordHistory.ShowFieldHistory(headerHistories, theControl.DataField, "Employee", Text1[0].Text, this);
                    }
                }
                e.Handled = true;
                return;
            }
            else if (IsShowingSecurity && e.KeyCode != Keys.F7)
            {
                e.Handled = true;
                return;
            }

            // KeyCode is passed by reference, so Frm_Cmb_Dwn can change the key. The security
            // indicator is refreshed afterwards for the matching RteTyp control.
            FormManager.Frm_Cmb_Dwn(RteTyp[System.Array.IndexOf(RteTypEFT, sender)], ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(RteTyp[System.Array.IndexOf(RteTypEFT, sender)]);
            }
        }

        private void EFTRateType_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            int keyAscii = e.KeyChar;
            // Frm_Cmb_Prs may replace the key or set it to 0. A 0 marks the press as handled, and
            // KeyChar is then rewritten from whatever value came back.
            FormManager.Frm_Cmb_Prs(ref keyAscii);
            if (keyAscii == 0)
            {
                e.Handled = true;
            }
            e.KeyChar = System.Convert.ToChar(keyAscii);
        }

        private void EFTRateType_SelectedIndexChanged(Object sender, System.EventArgs e)
        {
            // A new selection reuses the click logic, so the paired box is cleared or enabled the
            // same way as on a click.
            EFTRateType_Click(RteTypEFT[System.Array.IndexOf(RteTypEFT, sender)], e);

            // Only the Service product edition keeps the direct-deposit rate-type fields in step
            // with this combo.
            if (GateKeeper.GetProductEdition() == ProductEdition.Service)
            {
                SyncDirectDepositRateTypeFields(sender);
            }
        }

        private void Mnu_UpdateQuebecPersonalTaxCredits_Click(Object sender, EventArgs e)
        {
            // A menu item whose Tag names a restricted security action stops here. Items without a
            // Tag are never checked.
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
            {
                return;
            }

            using (SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string recordID = string.Empty;
                string whereClause = string.Empty;
                int taxYearFactored = 0;

                // The tax rules object is used only to read the current tax year and the Quebec
                // indexation factor (a percentage). The object is then released.
                PayrollTaxes_Canada rules = new PayrollTaxes_Canada();
                int taxYear = rules.TaxYear;
                decimal indexationFactor = rules.QuebecPersonalTaxCreditIndexationFactor;
                rules = null;

                recordID = "QuebecTaxCreditsFactored";
                // The marker record is found by its name padded to 150 characters and upper-cased.
                // The stored year is read from it, and a missing value reads as 0.
                recordID = MBString.Str_Pad_Wrd(recordID, 150, false).ToUpper();
                taxYearFactored = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "MscDta", "DtaLin", recordID, "dtanme"));
                // If the stored year is the current tax year or later, the adjustment already ran.
                // Repeating it would compound the indexation.
                if (taxYear <= taxYearFactored)
                {
                    MBMessageBox.mbMsgBox("Quebec personal tax credits have already been adjusted for tax year " + taxYear.ToString() + ".");
                    return;
                }

                if (MBMessageBox.mbMsgBox("Each employee's indexed value of Quebec personal tax credits will be adjusted by the indexation factor of " + indexationFactor.ToString() + "% for tax year " + taxYear.ToString() + ".\n\nDo you want to continue?", 4) == MBMessageBox.mbYes)
                {
                    Cursor = Cursors.WaitCursor;
                    string sql = string.Empty;
                    string dataFields = "empque.recnum,empque.crd_e1";
                    sql = "Select " + dataFields + " from empque";

                    // Each employee row is split so that position 1 holds recnum and position 2
                    // holds crd_e1, in the order the two columns are selected.
                    string[] splitEmployee = new string[3];
                    RowData results = conn.ReadData(sql);
                    System.Collections.Generic.List<string> retrievedData = results.GetFieldData();
                    try
                    {
                        // All employee updates and the marker write share one transaction. They
                        // are committed together only after the last update, so a failure leaves
                        // no employee half-adjusted.
                        using (SQL.Transaction transaction = conn.BeginTransaction())
                        {
                            if (retrievedData.Count > 0)
                            {
                                foreach (string employee in retrievedData)
                                {
                                    splitEmployee = MBString.ConvertToStringArray(employee);
                                    decimal recordNumber = MBString.Str_Num_Val(splitEmployee[1]);
                                    decimal creditAmount = MBString.Str_Num_Val(splitEmployee[2]);

                                    // For tax year 2018, a positive amount is first rescaled: 1000
                                    // becomes 1000 * 1.25 + 346 = 1596 before indexation.
                                    if (taxYear == 2018 && creditAmount > 0)
                                    {
                                        creditAmount = creditAmount * 1.25m + 346;
                                    }

                                    // The increase is amount times factor / 100, rounded to 2
                                    // places. For example, 1596 at 2.5% gives 1596 + 39.90 =
                                    // 1635.90, and 1000 at 2.5% gives 1025.
                                    decimal newCreditAmount = creditAmount + MBNumber.Rnd_Num(creditAmount * indexationFactor / 100, 2);

                                    string field = "crd_e1";
                                    string whereClauseEmployee = "Select recnum from empque where recnum = " + recordNumber.ToString();
                                    MiddleMan.Dbs_Upd_Qry(transaction, whereClauseEmployee, field, newCreditAmount.ToString());
                                }
                            }

                            // The marker is written with the tax year even when no employee rows
                            // were found, so the action counts as done for that year.
                            recordID = "QuebecTaxCreditsFactored";
                            recordID = MBString.Str_Pad_Wrd(recordID, 150, false);
                            MiddleMan.IsUpdatedRecord(transaction, "MscDta", "dtalin", taxYear.ToString(), recordID, "dtanme");

                            transaction.Commit();
                        }
                    }
                    catch (SQL.Exceptions.SQLException error)
                    {
                        Sage.Diagnostics.Log.Exception(error, string.Empty, string.Empty);
                        MessageStrings.ShowSQLErrorMessage(error.Message);
                        Cursor = Cursors.Default;
                        return;
                    }
                    Cursor = Cursors.Default;
                    MBMessageBox.mbMsgBox("All employees have been updated.");
                }
            }
        }

        private void Mnu_AuditPayroll_Click(System.Object sender, System.EventArgs e)
        {
            if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
            {
                return;
            }

            // An open audit form with _Command1_3 enabled counts as an audit in progress, and a
            // second one is refused.
            if (FormManager.Frm_Is_Opn("Frm5_3_7"))
            {
                if (Frm5_3_7.DefInstance._Command1_3.Enabled)
                {
                    MBMessageBox.mbMsgBox("The employee payroll audit cannot be executed now because there is a payroll audit currently in progress. Wait until the process is done, then try again.");
                    return;
                }
                else
                {
                    // An idle audit form is unloaded, and DoEvents lets the unload finish before
                    // the same DefInstance is shown again.
                    FormManager.Form_Unload_Form("Frm5_3_7");
                    System.Windows.Forms.Application.DoEvents();
                }
            }

            // The audit is scoped to the employee whose number is in Text1[0]. This must be set
            // before the form is shown.
            Frm5_3_7.DefInstance.employeeToAudit = MBString.Str_Num_Val(Text1[0].Text);
            FormManager.Frm_Shw_Frm(Frm5_3_7.DefInstance, 0);
        }

        #endregion

        #region new ACA controls

        #region CoveredIndividuals panel

        private void btnAddCoveredIndividual_Enter(object sender, EventArgs e)
        {
            // When the add button gets focus, the panel scrolls so the button is in view.
            ACACoveredIndividualsScroll(btnAddCoveredIndividual);
        }

        private void btnAddCoveredIndividual_Click(object sender, EventArgs e)
        {
            bool codeEntered = false;
            // Months 1 to 12 of ACAOfferOfCoverage are checked. A code in any month is enough to
            // allow adding a covered individual.
            for (int i = 1; i < 13; i++)
            {
                if (ACAOfferOfCoverage[i].Text.Length > 0)
                {
                    codeEntered = true;
                }
            }

            if (!codeEntered)
            {
                MBMessageBox.mbMsgBox("Unable to Enter Covered Individuals because the Offer of Coverage Code needs to first be selected.");
                return;
            }
            pnlACACoveredIndividualsHeader.Visible = true;
            int displayYear = (int)MBString.Str_Num_Val(cmbACAYear.Text);
            int index = 0, targetTop = 1;
            // Rows for the displayed year are counted and their heights summed, starting from 1.
            // For example, two rows 26 high give index 2 and targetTop 53.
            foreach (ACACoveredIndividualRow coveredIndividual in ACACoveredIndividuals.FindAll(x => x.CoverageYear == displayYear))
            {
                index++;
                targetTop += coveredIndividual.Height;
            }

            // The new row takes the next row number for that year, such as 3 in the example above.
            ACACoveredIndividualRow coveredIndividualRow = new ACACoveredIndividualRow(displayYear, index + 1);
            this.ACACoveredIndividuals.Add(coveredIndividualRow);
            coveredIndividualRow.Parent = this.pnlACACoveredIndividuals;
            coveredIndividualRow.Left = 0;
            // AutoScrollPosition.Y is zero or negative when the panel is scrolled. Adding it
            // places the row in the panel's scrolled coordinates: Top = Y + 54 in the example.
            coveredIndividualRow.Top = pnlACACoveredIndividuals.AutoScrollPosition.Y + targetTop + 1;

            // The row's tab indexes start from the button's current TabIndex. The button then
            // moves 20 higher so that it follows the new row's fields.
            coveredIndividualRow.SetTabIndexes(btnAddCoveredIndividual.TabIndex);

            // The button moves just below the new row: Y + 53 + 26 + 2 = Y + 81 in the example.
            btnAddCoveredIndividual.Top = pnlACACoveredIndividuals.AutoScrollPosition.Y + targetTop + coveredIndividualRow.Height + 2;

            int tabForButton = btnAddCoveredIndividual.TabIndex;
            tabForButton += 20;

            btnAddCoveredIndividual.TabIndex = tabForButton;
            // The display is refreshed after the button moves, because scrollbar visibility
            // depends on the button's Bottom.
            SetACACoveredIndividualsDisplay();

            // The new row gets the employee's SSN from Text1[42] and birth date from Text1[36].
            coveredIndividualRow.EmployeeSSN = Text1[42].Text;
            coveredIndividualRow.EmployeeDOB = Text1[36].Text;
            // ResizeRow returns an offset, which is used to shift and re-label the column header
            // so it lines up with the row.
            int offset = coveredIndividualRow.ResizeRow(pnlACACoveredIndividuals);
            SyncACACoveredIndividualsHeaderPanel(offset);

            coveredIndividualRow.Show();
            FormManager.Frm_Set_Fcs(coveredIndividualRow);
            if (this.pnlACACoveredIndividuals.VerticalScroll.Visible)
            {
                // When the scrollbar shows and the panel is taller than two rows, the panel
                // scrolls down one step so the new row comes into view.
                if (this.pnlACACoveredIndividuals.Height > coveredIndividualRow.Height * 2)
                {
                    pnlACACoveredIndividuals.VerticalScroll.Value += pnlACACoveredIndividuals.VerticalScroll.SmallChange;
                }
            }
        }

        /// <summary>
        /// Scrolls the covered-individuals panel so the row that holds activeControl is fully
        /// visible. Nothing happens unless the vertical scrollbar is shown.
        /// </summary>
        public void ACACoveredIndividualsScroll(Control activeControl)
        {
            if (this.pnlACACoveredIndividuals.VerticalScroll.Visible)
            {
                ACACoveredIndividualRow control = null;
                // The row is found either as the control itself or as its direct parent. Controls
                // nested deeper fall through to the button branch below.
                if (activeControl is ACACoveredIndividualRow || activeControl.Parent is ACACoveredIndividualRow)
                {
                    if (activeControl is ACACoveredIndividualRow)
                    {
                        control = (ACACoveredIndividualRow)activeControl;
                    }
                    if (activeControl.Parent is ACACoveredIndividualRow)
                    {
                        control = (ACACoveredIndividualRow)activeControl.Parent;
                    }
                }
                if (control != null)
                {
                    // A row's top is (RowNumber - 1) * Height. If the view starts below it, the
                    // panel steps up one SmallChange at a time and clamps at 0. For example, row 4
                    // at height 26 with Value 100 steps to 74, which is at or below 78.
                    if (this.pnlACACoveredIndividuals.VerticalScroll.Value > (control.RowNumber - 1) * control.Height)
                    {
                        while (this.pnlACACoveredIndividuals.VerticalScroll.Value > (control.RowNumber - 1) * control.Height)
                        {

                            if (this.pnlACACoveredIndividuals.VerticalScroll.Value >= this.pnlACACoveredIndividuals.VerticalScroll.SmallChange)
                            {
                                this.pnlACACoveredIndividuals.VerticalScroll.Value -= this.pnlACACoveredIndividuals.VerticalScroll.SmallChange;
                            }
                            else
                            {
                                this.pnlACACoveredIndividuals.VerticalScroll.Value = 0;
                            }
                        }
                    }
                    // RowNumber is compared with the count of rows across all years. A row below
                    // that count steps down until the view's bottom reaches the row's bottom
                    // (RowNumber * Height) or the scroll maximum.
                    if (control.RowNumber < ACACoveredIndividuals.Count)
                    {
                        while (this.pnlACACoveredIndividuals.Height + this.pnlACACoveredIndividuals.VerticalScroll.Value < this.pnlACACoveredIndividuals.VerticalScroll.Maximum)
                        {
                            if (this.pnlACACoveredIndividuals.Height + this.pnlACACoveredIndividuals.VerticalScroll.Value < control.RowNumber * control.Height)
                            {
                                this.pnlACACoveredIndividuals.VerticalScroll.Value += this.pnlACACoveredIndividuals.VerticalScroll.SmallChange;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                    else
                    {
                        // For the last row in a panel at least two rows tall, the view jumps
                        // straight to the bottom (Maximum - Height) instead of stepping.
                        if (pnlACACoveredIndividuals.Height > control.Height * 2 - 1)
                        {
                            while (this.pnlACACoveredIndividuals.VerticalScroll.Value < this.pnlACACoveredIndividuals.VerticalScroll.Maximum - this.pnlACACoveredIndividuals.Height)
                            {
                                this.pnlACACoveredIndividuals.VerticalScroll.Value = this.pnlACACoveredIndividuals.VerticalScroll.Maximum - this.pnlACACoveredIndividuals.Height;
                            }
                            return;
                        }

                        while (this.pnlACACoveredIndividuals.Height + this.pnlACACoveredIndividuals.VerticalScroll.Value < this.pnlACACoveredIndividuals.VerticalScroll.Maximum)
                        {
                            if (this.pnlACACoveredIndividuals.Height + this.pnlACACoveredIndividuals.VerticalScroll.Value < control.RowNumber * control.Height)
                            {
                                this.pnlACACoveredIndividuals.VerticalScroll.Value += this.pnlACACoveredIndividuals.VerticalScroll.SmallChange;
                            }
                            else
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // A non-row control that is a Button, such as the add button, scrolls the
                    // panel to its bottom.
                    if (activeControl is Button)
                    {
                        while (this.pnlACACoveredIndividuals.VerticalScroll.Value < this.pnlACACoveredIndividuals.VerticalScroll.Maximum - this.pnlACACoveredIndividuals.Height)
                        {
                            this.pnlACACoveredIndividuals.VerticalScroll.Value = this.pnlACACoveredIndividuals.VerticalScroll.Maximum - this.pnlACACoveredIndividuals.Height;
                        }
                    }
                }
            }
        }

        private void SyncACACoveredIndividualsHeaderPanel(int offset)
        {
            // The header panel shifts left by the row's offset so its columns line up with the
            // row's fields.
            pnlACACoveredIndividualsHeader.Left = pnlACACoveredIndividuals.Left - offset + 1;
            // The name label's text gets shorter as the offset grows. With dpiFactor 1, an offset
            // of 60 shows "* Name of Individual", and 100 or more shows "* Name".
            if (offset < (50 * GlobalConstants.dpiFactor))
            {
                lblCoveredIndividual_Name.Text = "* Name of Covered Individual";
            }
            else if (offset < (100 * GlobalConstants.dpiFactor))
            {
                lblCoveredIndividual_Name.Text = "* Name of Individual";
            }
            else
            {
                lblCoveredIndividual_Name.Text = "* Name";
            }
            lblCoveredIndividual_Name.Left = offset - 1;
        }

        #endregion CoveredIndividuals panel

        #region Panel scroll
        private void pnlACAEmployeeMonthlyCodes_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling right (NewValue > OldValue) checks months 1 to 11. If the focused control
            // has scrolled to the left edge (Left < 4), focus moves to the same control for the
            // next month.
            if (e.OldValue < e.NewValue)
            {
                for (int i = 1; i < 12; i++)
                {
                    if (ACAWorkStatus[i].ContainsFocus && ACAWorkStatus[i].Left < 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAWorkStatus[i + 1]);
                        break;
                    }
                    if (ACAOfferOfCoverage[i].ContainsFocus && ACAOfferOfCoverage[i].Left < 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAOfferOfCoverage[i + 1]);
                        break;
                    }
                    if (ACASafeHarbor[i].ContainsFocus && ACASafeHarbor[i].Left < 4)
                    {
                        FormManager.Frm_Set_Fcs(ACASafeHarbor[i + 1]);
                        break;
                    }
                    if (ACAMinPlanPremium[i].ContainsFocus && ACAMinPlanPremium[i].Left < 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAMinPlanPremium[i + 1]);
                        break;
                    }
                    if (ACAOfferOfCoverageZipCode[i].ContainsFocus && ACAOfferOfCoverageZipCode[i].Left < 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAOfferOfCoverageZipCode[i + 1]);
                        break;
                    }
                }
            }
            else
            {
                // Scrolling left checks months 12 down to 1. If the focused control's right edge
                // has passed the panel's visible width less 4, focus moves to the previous month's
                // control.
                for (int i = 12; i > 0; i--)
                {
                    if (ACAWorkStatus[i].ContainsFocus && ACAWorkStatus[i].Right > pnlACAEmployeeMonthlyCodes.Width - 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAWorkStatus[i - 1]);
                        break;
                    }
                    if (ACAOfferOfCoverage[i].ContainsFocus && ACAOfferOfCoverage[i].Right > pnlACAEmployeeMonthlyCodes.Width - 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAOfferOfCoverage[i - 1]);
                        break;
                    }
                    if (ACASafeHarbor[i].ContainsFocus && ACASafeHarbor[i].Right > pnlACAEmployeeMonthlyCodes.Width - 4)
                    {
                        FormManager.Frm_Set_Fcs(ACASafeHarbor[i - 1]);
                        break;
                    }
                    if (ACAMinPlanPremium[i].ContainsFocus && ACAMinPlanPremium[i].Right > pnlACAEmployeeMonthlyCodes.Width - 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAMinPlanPremium[i - 1]);
                        break;
                    }
                    if (ACAOfferOfCoverageZipCode[i].ContainsFocus && ACAOfferOfCoverageZipCode[i].Right > pnlACAEmployeeMonthlyCodes.Width - 4)
                    {
                        FormManager.Frm_Set_Fcs(ACAOfferOfCoverageZipCode[i - 1]);
                        break;
                    }
                }
            }
        }

        #endregion

        #region helper functions

        private void InitializeACATabControls()
        {
            int year = MBDate.GetYearValue(MBDate.CurDte());
            // Years are listed from the current year down to 2015, newest first, so selecting
            // index 0 picks the current year.
            for (int value = year; value >= 2015; value--)
            {
                cmbACAYear.Items.Add(value);
            }
            // If the current year is earlier than 2015, no years are listed and panel6 is
            // disabled.
            if (cmbACAYear.Items.Count > 0)
            {
                cmbACAYear.SelectedIndex = 0;
            }
            else
            {
                panel6.Enabled = false;
            }

            cmbACAYear.Font = new Font(cmbACAYear.Font, FontStyle.Bold);

            lblACA_ColumnHeader_January.Font = new Font(lblACA_ColumnHeader_January.Font, FontStyle.Bold);
            lblACA_ColumnHeader_February.Font = new Font(lblACA_ColumnHeader_February.Font, FontStyle.Bold);
            lblACA_ColumnHeader_March.Font = new Font(lblACA_ColumnHeader_March.Font, FontStyle.Bold);
            lblACA_ColumnHeader_April.Font = new Font(lblACA_ColumnHeader_April.Font, FontStyle.Bold);
            lblACA_ColumnHeader_May.Font = new Font(lblACA_ColumnHeader_May.Font, FontStyle.Bold);
            lblACA_ColumnHeader_June.Font = new Font(lblACA_ColumnHeader_June.Font, FontStyle.Bold);
            lblACA_ColumnHeader_July.Font = new Font(lblACA_ColumnHeader_July.Font, FontStyle.Bold);
            lblACA_ColumnHeader_August.Font = new Font(lblACA_ColumnHeader_August.Font, FontStyle.Bold);
            lblACA_ColumnHeader_September.Font = new Font(lblACA_ColumnHeader_September.Font, FontStyle.Bold);
            lblACA_ColumnHeader_October.Font = new Font(lblACA_ColumnHeader_October.Font, FontStyle.Bold);
            lblACA_ColumnHeader_November.Font = new Font(lblACA_ColumnHeader_November.Font, FontStyle.Bold);
            lblACA_ColumnHeader_December.Font = new Font(lblACA_ColumnHeader_December.Font, FontStyle.Bold);

            lblCoveredIndividualsSectionHeader.Font = new Font(lblCoveredIndividualsSectionHeader.Font, FontStyle.Bold);
            foreach (Control ctl in this.pnlACACoveredIndividualsHeader.Controls)
            {
                ctl.Font = new Font(ctl.Font, FontStyle.Bold);
            }

            // One horizontal scroll step equals the left position of the month-2 work-status
            // control.
            pnlACAEmployeeMonthlyCodes.HorizontalScroll.SmallChange = ACAWorkStatus[2].Left;
            // The vertical step is 26 pixels scaled by dpiFactor. ACACoveredIndividualsScroll
            // moves in steps of this size.
            pnlACACoveredIndividuals.VerticalScroll.SmallChange = (int)(26.0 * GlobalConstants.dpiFactor);
            pnlACACoveredIndividualsHeader.Visible = ACACoveredIndividuals.Count > 0;
            // The covered-individuals panel fills panel6 below its own top and leaves 20 scaled
            // pixels at the bottom.
            pnlACACoveredIndividuals.Height = panel6.Height - pnlACACoveredIndividuals.Top - (int)(20.0 * GlobalConstants.dpiFactor);
            // The panel's width is capped at 868 scaled pixels. Its height cap of 32767 leaves
            // height unrestricted in practice.
            pnlACACoveredIndividuals.MaximumSize = new System.Drawing.Size((int)(868.0 * GlobalConstants.dpiFactor), 32767);
        }

        private void SetACACoveredIndividualsDisplay()
        {
            int displayYear = (int)MBString.Str_Num_Val(cmbACAYear.Text);
            // The header shows only when the displayed year has at least one row. Rows from other
            // years do not count.
            pnlACACoveredIndividualsHeader.Visible = ACACoveredIndividuals.FindAll(x => x.CoverageYear == displayYear).Count > 0;
            // The scrollbar is shown once the add button's bottom lies below the panel's height.
            pnlACACoveredIndividuals.VerticalScroll.Visible = pnlACACoveredIndividuals.Height < btnAddCoveredIndividual.Bottom;
        }

        /// <summary>
        /// Removes a row and closes the gap it leaves. Same-year rows after it are renumbered down
        /// by one and moved up by its height. For example, deleting row 2 of 4 makes rows 3 and 4
        /// into rows 2 and 3.
        /// </summary>
        public void DeleteCoveredIndividualRow(ACACoveredIndividualRow deleteRow)
        {
            ACACoveredIndividuals.Remove(deleteRow);
            foreach (ACACoveredIndividualRow row in ACACoveredIndividuals)
            {
                if (row.CoverageYear == deleteRow.CoverageYear)
                {
                    if (row.RowNumber > deleteRow.RowNumber)
                    {
                        row.RowNumber--;
                        row.Top -= deleteRow.Height;
                    }
                }
            }
            // The add button moves up by one row height whichever year the deleted row belonged
            // to.
            btnAddCoveredIndividual.Top -= deleteRow.Height;
            deleteRow.Visible = false;
            // The row is hidden and disposed after it leaves the list, so it is no longer shown in
            // the panel.
            deleteRow.Dispose();
            SetACACoveredIndividualsDisplay();
        }

        private void DeleteAllCoveredIndividualRows()
        {
            int count = ACACoveredIndividuals.Count;
            // Each pass removes at most one row: the first row in the list with a positive
            // RowNumber, from any year. The tab order of the add button is then reset to panel6's.
            for (int i = 0; i <= count; i++)
            {
                ACACoveredIndividualRow row = ACACoveredIndividuals.Find(x => x.RowNumber > 0);
                if (row != null)
                {
                    DeleteCoveredIndividualRow(row);
                }
            }
            btnAddCoveredIndividual.TabIndex = panel6.TabIndex;
        }

        private void LoadACAData(decimal recordNumber)
        {
            // The order matters. The lists are reset and the old rows deleted before the new
            // employee's records load, and display happens only after both loads, for the year
            // selected in cmbACAYear.
            ACAEmpInfo = new List<ACAEmployeeInfo>();
            DeleteAllCoveredIndividualRows();
            // This list collects the record IDs of the covered-individual rows as they were loaded
            // from the database.
            originalDisplayedACACoveredIndividualRecordIds = new List<string>();
            LoadACAEmpInfo(recordNumber);
            LoadACACoveredIndividuals(recordNumber);
            int displayYear = (int)MBString.Str_Num_Val(cmbACAYear.Text);
            DisplayACAEmpInfo(displayYear);
            DisplayACACoveredIndividuals(displayYear);
        }

        private void LoadACAEmpInfo(decimal recordNumber)
        {
            string[] splitRow = new string[10];
            string dataFields = "recnum,calyer,calmnt,wrksts,offcvg,safhrb,shrprm,zipcde,lineid";
            // Monthly rows for one employee come ordered by year and then month.
            string sql = "Select " + dataFields + " from acaemp where recnum = " + recordNumber.ToString() + " order by calyer, calmnt";
            RowData results = DatabaseConnection.singleton.Database.ReadData(sql);
            List<string> retrievedData = results.GetFieldData();

            foreach (string dataRow in retrievedData)
            {
                // Positions 1 to 9 follow the selected columns in order: recnum, calyer, calmnt,
                // wrksts, offcvg, safhrb, shrprm, zipcde, lineid.
                splitRow = MBString.ConvertToStringArray(dataRow);
                ACAEmployeeInfo row = new ACAEmployeeInfo();
                row.EmployeeNumber = MBString.Str_Num_Val(splitRow[1]);
                row.CalendarYear = (int)MBString.Str_Num_Val(splitRow[2]);
                row.CalendarMonth = (int)MBString.Str_Num_Val(splitRow[3]);
                row.WorkStatusIndex = (int)MBString.Str_Num_Val(splitRow[4]);
                row.OfferOfCoverageIndex = (int)MBString.Str_Num_Val(splitRow[5]);
                row.SafeHarborCodeIndex = (int)MBString.Str_Num_Val(splitRow[6]);
                row.ShareOfPremium = MBString.Str_Num_Val(splitRow[7]);
                row.OfferOfCoverageZipCode = splitRow[8];
                row.LineId = splitRow[9];
                this.ACAEmpInfo.Add(row);
            }
        }

        private void LoadACACoveredIndividuals(decimal recordNumber)
        {
            string[] splitRow = new string[21];
            string dataFields = "recnum,indnme,relatn,socsec,dtbrth,calyer,rownum,cvgjan,cvgfeb,cvgmar,cvgapr,cvgmay,cvgjun,cvgjul,cvgaug,cvgsep,cvgoct,cvgnov,cvgdec,lineid";
            // Rows come ordered by calendar year and then row number, so each year's rows are
            // added in row-number order.
            string sql = "Select " + dataFields + " from acaind where recnum = " + recordNumber.ToString() + " order by calyer, rownum";
            RowData results = DatabaseConnection.singleton.Database.ReadData(sql);
            List<string> retrievedData = results.GetFieldData();

            foreach (string dataRow in retrievedData)
            {
                splitRow = MBString.ConvertToStringArray(dataRow);
                // The constructor takes calyer (6), rownum (7), indnme (2), numeric relatn (3),
                // socsec (4) and dtbrth (5). Positions 8 to 19 are the January to December
                // coverage flags, where only the text "1" counts as covered, and position 20 is
                // lineid.
                ACACoveredIndividualRow row = new ACACoveredIndividualRow(
                    (int)MBString.Str_Num_Val(splitRow[6]),
                    (int)MBString.Str_Num_Val(splitRow[7]),
                    splitRow[2],
                    (int)MBString.Str_Num_Val(splitRow[3]),
                    splitRow[4],
                    splitRow[5],
                    splitRow[8] == "1",
                    splitRow[9] == "1",
                    splitRow[10] == "1",
                    splitRow[11] == "1",
                    splitRow[12] == "1",
                    splitRow[13] == "1",
                    splitRow[14] == "1",
                    splitRow[15] == "1",
                    splitRow[16] == "1",
                    splitRow[17] == "1",
                    splitRow[18] == "1",
                    splitRow[19] == "1",
                    splitRow[20]);

                this.ACACoveredIndividuals.Add(row);
                // Loaded rows are parented to the panel at Left 0. Their Top is not set here.
                row.Parent = this.pnlACACoveredIndividuals;
                row.Left = 0;
                // Each loaded row's RecordId is added to the list of IDs as loaded, one entry per
                // row.
                this.originalDisplayedACACoveredIndividualRecordIds.Add(row.RecordId);
            }
        }

        #endregion
        #endregion
    }
}
