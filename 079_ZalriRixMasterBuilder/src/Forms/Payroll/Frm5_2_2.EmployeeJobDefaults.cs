/*
 * Handles a payroll record entry form's employee and job lookups and its follow-up work after a
 * save. Employee, job and locale defaults are loaded from the database into form fields that other
 * parts of the form reuse, such as the state, post, vacation figures, job group and job rate.
 * After a save, the check date's old and new years decide whether prior-year state sick leave
 * summaries are updated and which payroll years get a payroll audit. The remaining methods set
 * which inputs are enabled by pay type, dates and edition; collect ACA hours by month; send job
 * cost alerts; and open the custom field and record history screens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Payroll;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using Diagnostics = Sage.Diagnostics;

using FormManager = ZalriRix.MasterBuilder.UIManagement.FormManager;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_2 : VbxForm
	{
        #region State Sick Leave

        /// <summary>
        /// Updates the balance for State Sick Leave
        /// </summary>
        private void UpdatePriorYearStateSickHours(Transaction transaction, decimal RcdNbr)
        {
            //only dealing with situation where we are changing either the original year or the new year to something other than the current year, yet
            //this should only happen directly after savings-- the only place this refresh takes place
            if (IsCheckDateChangedToDifferentYear())
            {
                // The record is reloaded inside the caller's transaction, so the saved check date
                // is read back and kept before the original date is put in its place.
                PayrollRecord payrollRecord = BusinessLogic.Payroll.GetPayrollRecord(transaction, RcdNbr);
                var savedCheckDate = payrollRecord.CheckDate;

                // Each year is handled on its own. A record moved from a prior year to the current
                // year only runs the first update, with true. A record moved from the current year
                // to a prior year only runs the second, with false. A move between two prior years
                // runs both.
                if (OriginalCheckDateYear < CurrentPayrollYear)
                {
                    //put back the original check date 
                    payrollRecord.CheckDate = OriginalCheckDate;
                    BusinessLogic.Payroll.UpdateEmployeeStateSickHoursSummaryForPriorYear(transaction, payrollRecord, true);
                }

                int newCheckDateYear = MBDate.GetYearValue(Text1[5].Text);

                if (newCheckDateYear < CurrentPayrollYear)
                {
                    // Restores the saved check date, because the branch above may have replaced it
                    // with the original date on the same object.
                    payrollRecord.CheckDate = savedCheckDate;
                    BusinessLogic.Payroll.UpdateEmployeeStateSickHoursSummaryForPriorYear(transaction, payrollRecord, false);
                }
            }
        }

        /// <summary>
        ///  Used to limit the use of Payroll Audit to pay records affected by a check date change from one year to another.
        /// </summary>
        private void RepairBalancesForCheckYearChange()
        {
            // Only the current payroll year and the year before it are audited here. Example: a
            // check date moved from the current year to the year before runs both audits, while a
            // move that touches neither year runs none.
            int newCheckDateYear = MBDate.GetYearValue(Text1[5].Text);
            string nextSYFle = string.Empty;

            if (newCheckDateYear != this.OriginalCheckDateYear)
            {
                try
                {
                    bool isRecalculate = true;
                    bool isEnterAndUpdate = true;
                    // These progress controls are created locally and never added to the form.
                    // They only fill the by-reference parameters of the audit, so no audit
                    // progress appears on screen.
                    ProgressBar progressBar = new ProgressBar();
                    Label lblMsg = new Label();
                    Label lblCur = new Label();

                    // Both audits are limited to the employee in Text1[1], which keeps them away
                    // from the rest of the payroll.
                    decimal empNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[1].Text);

                    //Repair Leave Balances where check date is or previously was in current payroll year
                    if (this.OriginalCheckDateYear == this.CurrentPayrollYear || newCheckDateYear == this.CurrentPayrollYear)
                    {
                        string prdAudErr;

                        // The third argument is true for the current year here and false for the
                        // prior year below. The file name returned in nextSYFle is deleted in the
                        // finally block.
                        PayrollAudit.Payroll_Audit(AppInit.GateKeeper.GetProductEdition(), this.CurrentPayrollYear, true, empNum, isRecalculate, ref progressBar, ref lblMsg, ref lblCur, isEnterAndUpdate, out nextSYFle, out prdAudErr, 0, 100);
                    }

                    //Repair Leave Balances where check date is or in previously was in last payroll year
                    if (this.OriginalCheckDateYear == this.CurrentPayrollYear - 1 || newCheckDateYear == this.CurrentPayrollYear - 1)
                    {
                        string prdAudErr;

                        PayrollAudit.Payroll_Audit(AppInit.GateKeeper.GetProductEdition(), this.CurrentPayrollYear - 1, false, empNum, isRecalculate, ref progressBar, ref lblMsg, ref lblCur, isEnterAndUpdate, out nextSYFle, out prdAudErr, 0, 100);
                    }
                }
                catch (PayrollAuditInternalException err)
                {
                    // Only PayrollAuditInternalException is logged and absorbed. Any other
                    // exception still passes through the finally block and propagates to the
                    // caller.
                    Diagnostics.Log.Exception(err);
                }
                finally
                {
                    // Runs even when an audit throws. If both audits ran, nextSYFle holds only the
                    // name returned by the second one.
                    MBFile.Delete(nextSYFle);
                }
            }
        }
        #endregion
        void HandleAlerts(Transaction transaction, Dictionary<int, string> jobCostNoBudgetList, decimal RcdNbr)
        {
            // No alert is built or sent when no job lacks a budget, so JobCostNoBudget below is
            // always true when it is set.
            if (jobCostNoBudgetList.Count > 0)
            {
                ProgramAlertManager.ProgramAlert programAlert = ProgramAlertManager.InitializeAlert();

                programAlert.RecordNumber = RcdNbr;
                programAlert.DrillTable = "payrec";
                programAlert.TransactionSource = -1;
                programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                programAlert.JobCostNoBudget = jobCostNoBudgetList.Count > 0;
                programAlert.JobCostNoBudgetList = jobCostNoBudgetList;
                programAlert.TransactionDate = this.Text1[5].Text;

                
                // Sent inside the caller's transaction, so the alert follows the commit or
                // rollback of that save.
                ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
            }
        }
        private void Mnu_LocaleDefault_Click(object sender, EventArgs e)
        {
            // A Tag on the menu item names the security action. When the user is restricted for
            // it, the defaults screen is not opened.
            if (((ToolStripMenuItem)sender).Tag != null)
            {
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
                {
                    return;
                }
            }
            FormManager.Frm_Shw_Frm(new TimecardLocaleDefault(), FormManager.SHOW_MODAL);


            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The setting key is the fixed name padded to 150 characters and upper-cased,
                // which must match how the MscTbl row key is stored.
                string key = MBString.Str_Pad_Wrd("M5M2M2EmpLocaleDefault", 150, false).ToUpper();
                string localeSelection = MiddleMan.GetField(connection, "MscTbl", "DtaLin", key, "dtanme");
                // Any value other than exactly "ResidenceLocale", including an empty result when
                // no row exists, switches back to the work locale.
                if (localeSelection == "ResidenceLocale")
                    useEmpResLocale = true;
                else
                    useEmpResLocale = false;
            }
        }
        private void ShowEmployeeAccruedVacationDue()
        {
            // em4.0a added logic for cloud & premier editions
            // Cloud Accrued Vacation Available
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Cloud)
            {
                // Cloud shows VacDue only while Text1[42] has the editable window color. The label
                // is right-aligned under Text1[39], with a 5 pixel overhang scaled by the DPI
                // factor.
                if (Text1[42].BackColor == SystemColors.Window)
                {
                    lblVacationBalance.Text = "(Vacation balance is " + MBString.Str_Fmt_Cur(VacDue) + ")";
                    lblVacationBalance.Left = Text1[39].Right - lblVacationBalance.Width + (int)(5 * GlobalConstants.dpiFactor);
                    lblVacationBalance.Visible = true;
                }
                else
                {
                    lblVacationBalance.Text = string.Empty;
                    lblVacationBalance.Visible = false;
                }
            }
            // Premier Edition Accrued Vacation Available
            else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Premier)
            {
                int payType = (int)MBString.Str_Num_Val(PayRecCmb[0].Text);
                // Premier shows the label only when the employee has a vacation balance or a
                // positive rate, and either Text1[40] is 1 with a pay type below 3, or the record
                // is new with pay type 4.
                if ((AccumulatedVacationHours != 0 || VacationRate > 0)
                    && ((MBString.Str_Num_Val(Text1[40].Text) == 1 && payType < 3) 
                        || (MBString.Str_Num_Val(Text1[0].Text) == 0 // deposit has no PayType 
                        && payType == 4) // deposit 
                        ))
                {
                    lblVacationBalance.Text = "Vacation available:  " + MBString.Str_Fmt_Cur(AccumulatedVacationHours);
                    lblVacationBalance.Left = Text1[16].Right - lblVacationBalance.Width + 1;
                    lblVacationBalance.Visible = true;
                }
                else
                {
                    lblVacationBalance.Text = string.Empty;
                    lblVacationBalance.Visible = false;
                }

                // The text should also be shown in red if the balance is negative.
                if (AccumulatedVacationHours < 0)
                {
                    // The color is set even while the label is hidden, so a later display keeps
                    // the red for a negative balance. Editions other than Cloud and Premier leave
                    // the label untouched.
                    lblVacationBalance.ForeColor = Color.Red;
                }
                else
                {
                    lblVacationBalance.ForeColor = SystemColors.WindowText;
                }
            }
        }
        private void GetEmployeeDefaults()
		{
			// A blank or non-numeric employee number gives 0, which skips every lookup and keeps
			// the previous defaults.
			decimal newEmpNum = MBString.Str_Num_Val(Text1[1].Text);
			if (newEmpNum > 0) {
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {

                    // em4.0 added fields used for setting vacation prefil values
                    string defaultFileValues = MiddleMan.GetField(connection, "employ", "status,payrt1,payrt2,payrt3,salary,wrkcmp,paygrp,taxste,payprd,paypst,exmovr,crtrpt,dirdep,empcmp,locwrk,loctax,vacdue,accvac,vacrte" 
                                                                  , newEmpNum.ToString(), "recnum");
                    // Each Str_Nxt_Str call removes the next tab-separated value from
                    // defaultFileValues, so the reads must stay in the same order as the field
                    // list above. The trailing numbers mark each position.
                    int employeeStatus = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t")); //1
                    PayRt1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t")); //2
                    PayRt2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t")); //3
                    PayRt3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t")); //4
                    Salary = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));  //5
                    decimal Str30 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));  //6
                    decimal Str31 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));  //7
                    EmpSte = MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t");  //8
                    EmpPrd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));   //9
                    EmpPst = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));  //10
                    OTExmpt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));   //11
                    NoCert = MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"); //12
                    int DirDepCde = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));   //13
                    UseEmpCde = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));   //14
                    
                    EmpWorkLocale = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));  //15
                    EmpResLocale = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t")); //16
                    VacDue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t")); //17

                    AccumulatedVacationHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t"));// 18
                    VacationRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref defaultFileValues, "\t")); // 19

                    // The reminder appears only while the employee field is editable, so a record
                    // that is just being viewed does not raise it.
                    if (employeeStatus != 1) {
						if (Text1[1].BackColor.Equals(SystemColors.Window)) {
							MBMessageBox.mbMsgBox("Reminder: Employee status is not Current!");
						}
					}

					//When a new employee is enter the first available payroll prd end date is
					//used as warning defaults as the beginning date of the payroll period

					string maxPeriodDate = "";
					string fieldName = "payprd";

					// Every payroll record for the employee is read, and the loop keeps the second
					// value of the last row returned. DftStart is the day after that date, or
					// today when the employee has no payroll records yet.
					string SQL_Stmt = "Select " + fieldName + " From payrec where empnum = " + newEmpNum.ToString();
					string[] DefaultStart = new string[2];


                    RowData rowData = connection.ReadData(SQL_Stmt);
                    List<string> r = rowData.GetFieldData();
                    if (r.Count > 0)
                    {
                        foreach (var v in r)
                        {
                            DefaultStart = MBString.ConvertToStringArray(v);
                            maxPeriodDate = DefaultStart[1];

                        }
						DftStart = MBDate.AddDays(maxPeriodDate, 1);
					} else {
						DftStart = MBDate.CurDte();
					}

					// Only a new record, one with record number 0, takes the employee's pay rates.
					// They use four decimals, so a rate of 25.5 shows as 25.5000.
					if (MBString.Str_Num_Val(Text1[0].Text) == 0) {
						Text1[7].Text = PayRt1.ToString("##,##0.0000");
						Text1[9].Text = PayRt2.ToString("##,##0.0000");
						Text1[10].Text = PayRt3.ToString("##,##0.0000");
						if (Salary != 0) {
							// When a different employee is chosen, the salary is overwritten
							// without a prompt. For the record's original employee, the user is
							// asked only when the displayed salary differs from the employee
							// record.
							if (MBString.Str_Num_Val(Text1[1].Text) != curOrgEmployee) {
								Text1[16].Text = MBString.Str_Fmt_Cur(Salary);
							} else if (Text1[16].Text != MBString.Str_Fmt_Cur(Salary)) {

								if (MBMessageBox.mbMsgBox("Warning: The Salary on this record does not match the salary amount in the employee's record.\n\nDo you want to update this payroll record with the employee's current salary amount?", MessageBoxButtons.YesNo) == DialogResult.Yes) {
									Text1[16].Text = MBString.Str_Fmt_Cur(Salary);
									FormManager.Frm_Set_Fcs(Text1[16]);

								}
							}
						} else if (MBString.Str_Num_Val(Text1[1].Text) != curOrgEmployee) {
							Text1[16].Text = "";
						}
					}

                    // em4.0a changes to Cloud and Premier for accrued Vacation
                    ShowEmployeeAccruedVacationDue();


					// Work comp, pay group and department are shown as "code - name". A zero code,
					// or a lookup that returns an empty name, clears the text.
					if (Str30 > 0) {
						string sqlComp = MiddleMan.GetField(connection, "wkrcmp", "cdenme", Str30.ToString(), "recnum");
						if (sqlComp != "") {
							EmpCmp = Str30.ToString().Trim() + " - " + sqlComp;
						} else {
							EmpCmp = "";
						}
					} else {
						EmpCmp = "";
					}

					if (Str31 > 0) {
						string sqlGrp = MiddleMan.GetField(connection, "paygrp", "grpnme", Str31.ToString(), "recnum");
						if (sqlGrp != "") {
							EmpGrp = Str31.ToString().Trim() + " - " + sqlGrp;
						} else {
							EmpGrp = "";
						}
					} else {
						EmpGrp = "";
					}

					if (EmpPst > 0) {
						// The department comes through two lookups: the post record gives the
						// department number, then the department table gives its name.
						string prvwrk = MiddleMan.GetField(connection, "paypst", "dptmnt", EmpPst.ToString(), "recnum");
						if (prvwrk != "") {
							string prvasg = MiddleMan.GetField(connection, "dptmnt", "dptnme", prvwrk, "recnum");
							if (prvasg != "") {
								EmpDpt = prvwrk.Trim() + " - " + prvasg;
							} else {
								EmpDpt = "";
							}
						} else {
							EmpDpt = "";
						}
					} else {
						EmpDpt = "";
					}

					// The direct deposit check box is enabled only for employees with deposit code
					// 1. Its checked state is changed only on new records, so existing records
					// keep their saved choice.
					if (DirDepCde == 1) {
						DirDepos.Enabled = true;
						if (MBString.Str_Num_Val(Text1[0].Text) == 0)
							DirDepos.CheckState = CheckState.Checked;
					} else {
						DirDepos.Enabled = false;
						if (MBString.Str_Num_Val(Text1[0].Text) == 0)
							DirDepos.CheckState = CheckState.Unchecked;
					}
				}
			}
		}

		private void GetJobDefaults()
		{
			// Column 5 of the current grid row holds the job number. The job is reloaded only when
			// it differs from the cached LstJob, so moving between rows with the same job makes no
			// queries.
			if (Grid1.get_TextMatrix(Grid1.Row, 5) != "") {
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)) != LstJob) {
					// LstJob is updated before the zero check. A cell that parses to 0 is cached
					// and leaves the other job fields at their earlier values, while an empty cell
					// resets them all in the else branch.
					LstJob = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5));
					if (LstJob > 0) {
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
							string fields = MiddleMan.GetField(connection, "actrec", "lcltax,crtfid,dptmnt", LstJob.ToString(), "recnum");
							LclTax = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fields, "\t"));
							JobCert = MBString.Str_Nxt_Str(1, ref fields, "\t");
							decimal JobDptNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fields, "\t"));
							if (LclTax > 0) {
								string jobCity = MiddleMan.GetField(connection, "loctax", "dscrpt", LclTax.ToString(), "recnum");
								// The "code - name" text is built even when the lookup returns
								// nothing. For example, tax 5 with no name gives "5 - ".
								JobLcl = LclTax.ToString().Trim() + " - " + jobCity;
							} else {
								JobLcl = "";
							}
							if (JobDptNum > 0) {
								string jobDpt = MiddleMan.GetField(connection, "dptmnt", "dptnme", JobDptNum.ToString(), "recnum");
								JobDpt = JobDptNum.ToString().Trim() + " - " + jobDpt;
							} else {
								JobDpt = "";
							}
							string fldnme = "jobpgp.paygrp,jobpgp.pcerte";
							// The job's pay group and rate depend on EmpPst, which
							// GetEmployeeDefaults sets. Only the first matching row is used, with
							// element 1 as the group number and element 2 as the rate.
							string SQL_Stmt = "Select " + fldnme + " from jobpgp where recnum = " + LstJob.ToString() + " And reggrp = " + EmpPst.ToString();
							string[] Template = new string[3];
                            RowData rowData = connection.ReadData(SQL_Stmt);
                            List<string> r = rowData.GetFieldData();


                            if (r.Count > 0)
                            {
                                Template = MBString.ConvertToStringArray(r[0]);

								decimal JobGrpNum = MBString.Str_Num_Val(Template[1]);
								string jobGrp = MiddleMan.GetField(connection, "paygrp", "grpnme", JobGrpNum.ToString(), "recnum");
								JobGrp = JobGrpNum.ToString().Trim() + " - " + jobGrp;
								JobPcRte = MBString.Str_Num_Val(Template[2]);
							} else {
								JobGrp = "";
								JobPcRte = 0;
							}
						}
					}
				}
			} else {
				LstJob = 0;
				LclTax = 0;
				JobCert = "";
				JobGrp = "";
				JobPcRte = 0;
				JobDpt = "";
			}
		}

		/// <summary>
		/// Sets the begin and end period text boxes which are needed for the AffordableCare proration logic 
		/// </summary>
		private void SetACAHoursVariablesAndTextboxes()
		{
			// Nothing changes while field history is shown.
			if (!this.IsShowingFieldHistory)
			{
				int payType = (int)MBString.Str_Num_Val(this.PayRecCmb[0].Text);
				int ACASubjectType = (int)MBString.Str_Num_Val(this.Text1[40].Text);

				// The ACA period fields are editable only for pay types 1, 2 and 4, with an ACA
				// subject type from 1 to 3, and only when the record can be edited or voided.
				if ((payType == 1 || payType == 2 || payType == 4) && ACASubjectType >= 1 && ACASubjectType <= 3 && canEditOrVoid)
				{
					if (MBDate.MbIsDate(this.Text1[2].Text))
					{
						DateTime checkPrdBegin = MBDate.Parse(this.Text1[2].Text);
						// The time part is dropped, so timecard line dates compare as whole days.
						this.payPeriodStartForACAHours = new DateTime(checkPrdBegin.Year, checkPrdBegin.Month, checkPrdBegin.Day);
					}
					else
						this.payPeriodStartForACAHours = null;

					if (this.payPeriodStartForACAHours != null)
                        this.Text1[44].BackColor = this.Text1[44].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
					else
					{
						this.Text1[44].Text = string.Empty;
						this.Text1[44].BackColor = this.Text1[44].HasSecurity? GlobalConstants.BackColorForControlsWithSecurity: this.BackColor;
					}
					if (MBDate.MbIsDate(this.Text1[3].Text))
					{
						DateTime checkPrdEnd = MBDate.Parse(this.Text1[3].Text);
						this.payPeriodEndForACAHours = new DateTime(checkPrdEnd.Year, checkPrdEnd.Month, checkPrdEnd.Day);
					}
					else
						this.payPeriodEndForACAHours = null;

					// The second-month field opens only when the period runs into a later month.
					// For example, a Dec 28 to Jan 3 period of the next year opens it, while Mar 1
					// to Mar 14 clears it.
					if (this.payPeriodEndForACAHours != null && this.payPeriodStartForACAHours != null && (this.payPeriodEndForACAHours.Value.Month > this.payPeriodStartForACAHours.Value.Month || (this.payPeriodStartForACAHours.Value.Month == 12 && this.payPeriodEndForACAHours.Value.Month < 12 && this.payPeriodEndForACAHours.Value.Year == (this.payPeriodStartForACAHours.Value.Year + 1))))
                        this.Text1[45].BackColor = this.Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
					else
					{
						this.Text1[45].Text = string.Empty;
						this.Text1[45].BackColor = this.Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
					}
					// The grid is recalculated only in this branch, after both period bounds have
					// been refreshed for the new values.
					Clc_Grid1();					
				}
				else
				{
					this.Text1[44].Text = string.Empty;
					this.Text1[45].Text = string.Empty;
					this.Text1[44].BackColor = this.Text1[44].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
					this.Text1[45].BackColor = this.Text1[45].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				}
				DataAccess.MiddleMan.FldPrp fldPrp = DataAccess.MiddleMan.Dbs_Get_Prp_New(this.Text1[44].DataField);
				// A field is a tab stop only when it has the plain window color and the user has
				// not marked it to skip. Fields with the security color are never tab stops.
				this.Text1[44].TabStop = this.Text1[44].BackColor == SystemColors.Window && fldPrp.UsrSkp == 0;
				// The FldPrp read for Text1[44] is reused and filled by reference with the
				// properties of Text1[45].
				DataAccess.MiddleMan.Dbs_Get_Prp_New(this.Text1[45].DataField, ref fldPrp);
				this.Text1[45].TabStop = this.Text1[45].BackColor == SystemColors.Window && fldPrp.UsrSkp == 0;
			}
		}

		private void SetFederalOvertimeFieldsEnablement()
		{
			int payType = (int)MBString.Str_Num_Val(this.PayRecCmb[0].Text);
			int checkYear = MBDate.GetYearValue(this.Text1[5].Text);

			// The two fields open only for pay type 1 with an empty salary field, and a check year
			// inside the fixed range in the condition. Otherwise they take the form color, unless
			// security coloring applies.
			if (payType == 1 && this.Text1[16].Text.Length == 0 && checkYear >= 2025 && checkYear <= 2028)
			{
				this.Text1[51].BackColor = this.Text1[51].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
				this.Text1[52].BackColor = this.Text1[52].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
			}
			else
			{
				this.Text1[51].BackColor = this.Text1[51].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				this.Text1[52].BackColor = this.Text1[52].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

			}
		}

		/// <summary>
		/// Returns the date with its time part removed, or null when the text is not a valid date.
		/// </summary>
		private DateTime? GetNullableDate(string dateString)
		{
			DateTime? dt = null;
			if (MBDate.MbIsDate(dateString))
			{
				DateTime date = MBDate.Parse(dateString);
				dt = new DateTime(date.Year, date.Month, date.Day);
			}
			return dt;
		}

		/// <summary>
		/// For each "transactipm" within the check dates add hours to "total" for the two months
		/// </summary>
		private void AccummulateACAHoursFromTimecardLines(DateTime? lineDate, decimal lineHours, ref decimal firstMonthACAHours, ref decimal secondMonthACAHours)
		{			
			// Nothing is added until both period bounds are set by
			// SetACAHoursVariablesAndTextboxes.
			if (this.payPeriodStartForACAHours != null && this.payPeriodEndForACAHours != null)
			{
				if (lineDate != null)
				{
					if (lineDate.Value >= this.payPeriodStartForACAHours.Value && lineDate.Value <= this.payPeriodEndForACAHours.Value)
					{
						// Only the month numbers are compared. Example: for a Jan 25 to Feb 7
						// period, an 8 hour line on Feb 2 adds 8 to the second month. A line in a
						// middle month of a longer period is not counted.
						if (lineDate.Value.Month == this.payPeriodStartForACAHours.Value.Month)
						{
							firstMonthACAHours = firstMonthACAHours + lineHours;
						}
						else if (lineDate.Value.Month == this.payPeriodEndForACAHours.Value.Month)
						{
							secondMonthACAHours = secondMonthACAHours + lineHours;
						}
					}
				}
				else
				{
					// A line with no date counts only when the whole period lies in one month, and
					// then it goes to the first month.
					if (this.payPeriodStartForACAHours.Value.Month == this.payPeriodEndForACAHours.Value.Month)
						firstMonthACAHours = firstMonthACAHours + lineHours;
				}
			}
		}

		private void Frm5_2_2_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			if (eventArgs.KeyCode == Keys.Space)
			{
				// BlockKeyEntry decides whether the space key is consumed. Only keys left
				// unhandled go on to the shared hotkey processing.
				eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
			}
			if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }


        #region Custom Fields

        private void Mnu_UserDefinedFields_Click(object sender, EventArgs e)
        {
            ShowCustomFieldsScreen(false, true);
        }

        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            // Custom field values are loaded only once, keyed by this table and the current record
            // number.
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(this.ThsFle, ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text));
            }

            // A count still at 0 means no custom fields are defined. Supervisors go straight to
            // defining one, and other users get the blocked security message.
            if (_udfMan.UDFData.Count == 0)
            {
                if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                {
                    UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
                    UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);

                    FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, FormManager.SHOW_MODAL);
                    // Clears the change flag so that defining a field is not treated as a pending
                    // edit of this record.
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            {
                _udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = this.IsShowingSecurity;
                _udfMan.IsParentModal = this.Modal;

                if (_udfMan.IsBoltedEntryScreen)
                {
                    // An open modeless window is refreshed in place unless a redisplay is forced.
                    // Otherwise any old window is closed and a new one is shown, owned by this
                    // form, and focus returns here.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                    {
                        customFields.PopulateEntries();
                    }
                    else
                    {
                        if (customFields != null)
                        {
                            customFields.Close();
                        }
                        customFields = null;
                        customFields = new UserDefinedFields();
                        customFields.SetUDFManager(_udfMan);
                        customFields.Show(this);
                    }
                    this.Focus();
                }
                else
                {
                    UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, FormManager.SHOW_MODAL);
                }
            }
        }
        #endregion

        private void UpdatePayrollRecordYTD(Transaction transaction, decimal payrollRecord)
        {
            decimal ytdGross = 0m;
            decimal ytdNet = 0m;
            // YTD totals are computed for the employee and the check date in Text1[5] within the
            // caller's transaction.
            DBPayrollFunctions.GetYTDGrossAndNet(transaction, MBString.Str_Num_Val(Text1[1].Text), Text1[5].Text, out ytdNet, out ytdGross);
            string str = ytdGross.ToString() + "\t" + ytdNet.ToString() + "\t";
            string str2 = "ytdnet\tytdgrs\t";
            // The values are written by position against the tab-separated field names, so both
            // strings must keep the same order and each entry needs its closing tab.
            MiddleMan.IsUpdatedField(transaction, "payrec", str2, str, payrollRecord.ToString(), "recnum", false);

        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            decimal recnum = MBString.Str_Num_Val(Text1[0].Text);
            List<UIManagement.AuditRecord> auditRecords = UIManagement.RecordHistory.GetCompleteHistoryForRecord("payrec", recnum);
            // Child tables share the payroll record number, so their audit rows are added to the
            // parent's history before the combined list is shown.
            foreach (string tbl in DataDefs.GetChildTables("payrec"))
            {
                auditRecords.AddRange(UIManagement.RecordHistory.GetCompleteHistoryForRecord(tbl, recnum));
            }

            UIManagement.RecordHistory.DisplayRecordHistory(new SortableBindingList<UIManagement.AuditRecord>(auditRecords), "History for Payroll Record " + Text1[0].Text, this);
        }
	}
}
