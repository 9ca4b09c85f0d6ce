/*
 * Checks each deduction row in the payroll grid against reference tax rates and wage or dollar
 * maximums held in this form's fields, before a save goes ahead. Sve_Clc walks the grid rows and
 * looks up each deduction's tax type, maximum type and state in the payded table. It picks the
 * matching reference value by product edition, United States or Canada, and for Canadian EI and
 * QPP also by the state. A mismatch raises a save prompt; declining it moves the grid cursor to
 * the offending rate or maximum cell and returns 0, while passing or accepting every row returns
 * -1.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Converted_Code.PublicDeclarations;
using ZalriRix.MasterBuilder.CodePort.Interfaces;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using Button = System.Windows.Forms.Button;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_1 : VbxForm
	{
		/// <summary>
		/// Shown in every prompt only; it does not choose which reference values apply, so the
		/// fields below must already hold the figures for this year.
		/// </summary>
		private int taxYear;
		/// <summary>
		/// United States values for tax types 1 (employee) and 3 (employer). The rate is compared
		/// with grid column 3, MaxWage with column 4 when maxType is 4, and MaxDollars with column
		/// 4 when maxType is 8. These fields are only read in Sve_Clc; left at their default of
		/// zero, every positive grid rate differs and prompts.
		/// </summary>
		private decimal employeeSocialSecurityTaxRate;
		private decimal employeeSocialSecurityMaxWage;
		private decimal employeeSocialSecurityMaxDollars;
		private decimal employerSocialSecurityTaxRate;
		private decimal employerSocialSecurityMaxWage;
		private decimal employerSocialSecurityMaxDollars;
		/// <summary>
		/// Canadian values for tax types 1 and 3; Canada has no maxType 8 check, so CPP is compared
		/// on rate and wage maximum only.
		/// </summary>
		private decimal employeeCPPTaxRate;
		private decimal employeeCPPMaxWage;
		private decimal employerCPPTaxRate;
		private decimal employerCPPMaxWage;
		/// <summary>
		/// Federal EI values for tax types 2 and 4, used when the deduction's state is empty.
		/// </summary>
		private decimal employeeEITaxRate;
		private decimal employeeEIMaxWage;
		private decimal employerEITaxRate;
		private decimal employerEIMaxWage;
		/// <summary>
		/// Quebec EI values for tax types 2 and 4, used when the state is exactly "QC".
		/// </summary>
		private decimal employeeQuebecEITaxRate;
		private decimal employeeQuebecEIMaxWage;
		private decimal employerQuebecEITaxRate;
		private decimal employerQuebecEIMaxWage;
		/// <summary>
		/// QPP values for tax types 8 and 9, consulted only when the state is "QC".
		/// </summary>
		private decimal employeeQPPTaxRate;
		private decimal employeeQPPMaxWage;
		private decimal employerQPPTaxRate;
		private decimal employerQPPMaxWage;
		/// <summary>
		/// Types 20 and 21 share this one rate and one maximum for both the employee and the
		/// employer share.
		/// </summary>
		private decimal secondCPPTaxRate;
		private decimal secondCPPMaxWage;
		/// <summary>
		/// Types 22 and 23 share this rate and maximum, and the deduction's state is not consulted
		/// for them.
		/// </summary>
		private decimal secondQPPTaxRate;
		private decimal secondQPPMaxWage;

		/// <summary>
		/// Passed with Grid1 and a button when grid editing is reset before focus returns to an
		/// offending cell.
		/// </summary>
		public VbxTextBox Text2;

		/// <summary>
		/// Deduction rows start at row 1: column 1 holds the deduction number matched against
		/// payded.recnum, column 3 the rate and column 4 the maximum.
		/// </summary>
		public MBGrid Grid1;

		/// <summary>
		/// Tab index 4 is selected whenever a declined prompt sends the user back to Grid1.
		/// </summary>
		public MBTabControl SSTab1;


		/// <summary>
		/// Returns -1 when saving may proceed and 0 when the user declines a prompt. It stops at
		/// the first declined prompt, so later rows are not checked. The connection stays open for
		/// the per-row payded lookups and is disposed on every return path by the using block.
		/// </summary>
		public int Sve_Clc()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Last used grid row; when it is 0 or less the loop body never runs and the method
				// returns -1.
				int fnd_Lst = GridManager.Fnd_Lst(Grid1);
				int maxType = 0;
				int taxType = 0;
				string taxState = string.Empty;
				string fields = string.Empty;
				decimal maxAmount = default(decimal);
				decimal rate = default(decimal);
				decimal deductionNumber = default(decimal);
				decimal firstFieldValue = default(decimal);
				firstFieldValue = MBString.Str_Num_Val(Text1[0].Text);
				for (int i = 1; i <= fnd_Lst; i++)
				{
					// Values are parsed to decimal, and decimal equality ignores trailing zeros: a
					// grid rate of 6.2 equals a reference of 6.2000 and raises no prompt.
					deductionNumber = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1));
					rate = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 3));
					maxAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 4));
					// Rows without a positive deduction number or rate are skipped entirely, so
					// their maximums are never checked either.
					if (deductionNumber > 0m && rate > 0m)
					{
						// One database lookup per qualifying row, returning the three columns as
						// one tab-separated string keyed by recnum.
						fields = MiddleMan.GetField(connection, "payded", "taxtyp,maxtyp,taxste", deductionNumber.ToString(), "recnum");
						// Each call takes the next tab-separated value from fields, so these three
						// reads must stay in the same order as the column list.
						taxType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fields, "\t"));
						maxType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fields, "\t"));
						taxState = MBString.Str_Nxt_Str(1, ref fields, "\t");
						// Reset for every row; a check fills expected only on a mismatch, and an
						// empty expected means no prompt is shown.
						string description = string.Empty;
						string expected = string.Empty;
						// Types 1 and 3 are employee and employer shares of one tax; the edition
						// decides whether they are compared with Social Security or CPP values,
						// and any other edition checks nothing here.
						if (taxType == 1 || taxType == 3)
						{
							if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
							{
								if (taxType == 1 && rate != this.employeeSocialSecurityTaxRate)
								{
									description = "employee withholding of Social Security";
									expected = MBString.Str_Fmt_Num(this.employeeSocialSecurityTaxRate, 4);
								}
								if (taxType == 3 && rate != this.employerSocialSecurityTaxRate)
								{
									description = "the employer portion of Social Security";
									expected = MBString.Str_Fmt_Num(this.employerSocialSecurityTaxRate, 4);
								}
							}
							else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
							{
								if (taxType == 1 && rate != this.employeeCPPTaxRate)
								{
									description = "an employee's contribution to the Canada Pension Plan";
									expected = MBString.Str_Fmt_Num(this.employeeCPPTaxRate, 4);
								}
								if (taxType == 3 && rate != this.employerCPPTaxRate)
								{
									description = "the employer's contribution to the Canada Pension Plan";
									expected = MBString.Str_Fmt_Num(this.employerCPPTaxRate, 4);
								}
							}
							// Example: a grid rate of 6.0 against a reference of 6.2 fills
							// expected, so the user sees both rates and is asked whether to save
							// anyway.
							if (expected.Length > 0)
							{
								int answer = MBMessageBox.mbMsgBox("Reminder: The rate for " + description + " for the " + this.taxYear.ToString() + " tax year is " + expected + "%, but this employee has a rate of " + MBString.Str_Fmt_Num(rate, 4) + "%.\n\nDo you want to save?", 36, "");
								// Any answer other than 6 cancels the save: grid editing is reset,
								// tab 4 is shown and the cursor lands on row i, column 3 (the
								// rate) before returning 0. Answering 6 goes on to the maximum
								// check for the same row.
								if (answer != 6)
								{
									GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
									SSTab1.SelectedIndex = 4;
									Grid1.Row = i;
									Grid1.Col = 3;
									GridManager.Grd_Mak_Col_Vis(Grid1);
									FormManager.Frm_Set_Fcs(Grid1);
									return 0;
								}
							}
							// maxType 4 compares column 4 with a wage ceiling and maxType 8 with a
							// tax dollar ceiling; any other maxType skips the maximum check for
							// types 1 and 3.
							switch (maxType)
							{
							case 4:
							{
								// Cleared so a rate mismatch the user has already accepted does
								// not set off a second prompt here.
								description = string.Empty;
								expected = string.Empty;
								if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
								{
									if (taxType == 1 && maxAmount != this.employeeSocialSecurityMaxWage)
									{
										description = "employee withholding of Social Security";
										expected = MBString.Str_Fmt_Cur(this.employeeSocialSecurityMaxWage);
									}
									if (taxType == 3 && maxAmount != this.employerSocialSecurityMaxWage)
									{
										description = "the employer portion of Social Security";
										expected = MBString.Str_Fmt_Cur(this.employerSocialSecurityMaxWage);
									}
								}
								else if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
								{
									if (taxType == 1 && maxAmount != this.employeeCPPMaxWage)
									{
										description = "an employee's contribution to the Canada Pension Plan";
										expected = MBString.Str_Fmt_Cur(this.employeeCPPMaxWage);
									}
									if (taxType == 3 && maxAmount != this.employerCPPMaxWage)
									{
										description = "the employer's contribution to the Canada Pension Plan";
										expected = MBString.Str_Fmt_Cur(this.employerCPPMaxWage);
									}
								}
								if (expected.Length > 0)
								{
									// Example: a grid maximum of 150000 against a reference
									// ceiling of 160000 prompts; declining puts the cursor on
									// column 4 instead of column 3.
									int answer = MBMessageBox.mbMsgBox("Reminder: The maximum amount of wages subject to " + description + " for the " + this.taxYear.ToString() + " tax year is $" + expected + ", but this employee has a maximum of $" + MBString.Str_Fmt_Cur(maxAmount) + ".\n\nDo you want to save?", 36, "");
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 4;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
								break;
							}
							// Only the United States branch sets expected here, so in the Canadian
							// edition a maxType of 8 never prompts.
							case 8:
							{
								description = string.Empty;
								expected = string.Empty;
								if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
								{
									if (taxType == 1 && maxAmount != this.employeeSocialSecurityMaxDollars)
									{
										description = "employee withholding of Social Security";
										expected = MBString.Str_Fmt_Cur(this.employeeSocialSecurityMaxDollars);
									}
									if (taxType == 3 && maxAmount != this.employerSocialSecurityMaxDollars)
									{
										description = "the employer portion of Social Security";
										expected = MBString.Str_Fmt_Cur(this.employerSocialSecurityMaxDollars);
									}
								}
								if (expected.Length > 0)
								{
									int answer = MBMessageBox.mbMsgBox("Reminder: The maximum amount of tax for " + description + " for the " + this.taxYear.ToString() + " tax year is $" + expected + ", but this employee has a maximum of $" + MBString.Str_Fmt_Cur(maxAmount) + ".\n\nDo you want to save?", 36, "");
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 4;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
								break;
							}
							}
						}
						else if (taxType == 2 || taxType == 4)
						{
							// EI types 2 and 4 are checked only in the Canadian edition; in other
							// editions these rows pass without any prompt.
							if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
							{
								description = string.Empty;
								expected = string.Empty;
								// An empty state selects federal EI values and "QC" selects Quebec
								// values; any other state leaves expected empty, so neither the
								// rate nor the maximum is questioned.
								if (taxState == string.Empty)
								{
									if (taxType == 2 && rate != this.employeeEITaxRate)
									{
										description = "an employee's Employment Insurance premium";
										expected = MBString.Str_Fmt_Num(this.employeeEITaxRate, 4);
									}
									if (taxType == 4 && rate != this.employerEITaxRate)
									{
										description = "the employer's contribution to Employment Insurance";
										expected = MBString.Str_Fmt_Num(this.employerEITaxRate, 4);
									}
								}
								else if (taxState == "QC")
								{
									if (taxType == 2 && rate != this.employeeQuebecEITaxRate)
									{
										description = "an employee's Employment Insurance premium in Quebec";
										expected = MBString.Str_Fmt_Num(this.employeeQuebecEITaxRate, 4);
									}
									if (taxType == 4 && rate != this.employerQuebecEITaxRate)
									{
										description = "the employer's contribution to Employment Insurance in Quebec";
										expected = MBString.Str_Fmt_Num(this.employerQuebecEITaxRate, 4);
									}
								}
								if (expected.Length > 0)
								{
									int answer = MBMessageBox.mbMsgBox("Reminder: The rate for " + description + " for the " + this.taxYear.ToString() + " tax year is " + expected + "%, but this employee has a rate of " + MBString.Str_Fmt_Num(rate, 4) + "%.\n\nDo you want to save?", 36, "");
									// Declining returns 0 with the cursor on the rate cell, so the
									// EI maximum for this row is not checked.
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 3;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
								// EI maximums are compared only when maxType is 4; other maximum
								// types are accepted as entered.
								if (maxType == 4)
								{
									description = string.Empty;
									expected = string.Empty;
									// Same state split as the rate check above: empty means
									// federal, "QC" means Quebec, anything else skips.
									if (taxState == string.Empty)
									{
										if (taxType == 2 && maxAmount != this.employeeEIMaxWage)
										{
											description = "the employee premium for Employment Insurance";
											expected = MBString.Str_Fmt_Cur(this.employeeEIMaxWage);
										}
										if (taxType == 4 && maxAmount != this.employerEIMaxWage)
										{
											description = "the employer's contribution to Employment Insurance";
											expected = MBString.Str_Fmt_Cur(this.employerEIMaxWage);
										}
									}
									else if (taxState == "QC")
									{
										if (taxType == 2 && maxAmount != this.employeeQuebecEIMaxWage)
										{
											description = "the employee premium for Employment Insurance in Quebec";
											expected = MBString.Str_Fmt_Cur(this.employeeQuebecEIMaxWage);
										}
										if (taxType == 4 && maxAmount != this.employerQuebecEIMaxWage)
										{
											description = "the employer's contribution to Employment Insurance in Quebec";
											expected = MBString.Str_Fmt_Cur(this.employerQuebecEIMaxWage);
										}
									}
									if (expected.Length > 0)
									{
										int answer = MBMessageBox.mbMsgBox("Reminder: The maximum amount of wages subject to " + description + " for the " + this.taxYear.ToString() + " tax year is $" + expected + ", but this employee has a maximum of $" + MBString.Str_Fmt_Cur(maxAmount) + ".\n\nDo you want to save?", 36, "");
										// Declining here points the cursor at column 4, the
										// maximum cell of the row being checked.
										if (answer != 6)
										{
											GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
											SSTab1.SelectedIndex = 4;
											Grid1.Row = i;
											Grid1.Col = 4;
											GridManager.Grd_Mak_Col_Vis(Grid1);
											FormManager.Frm_Set_Fcs(Grid1);
											return 0;
										}
									}
								}
							}
						}
						else if (taxType == 8 || taxType == 9)
						{
							// QPP types 8 and 9 are compared only when the state is "QC"; with any
							// other state both the rate and the maximum checks fall through
							// without a prompt.
							if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
							{
								description = string.Empty;
								expected = string.Empty;
								if (taxState == "QC")
								{
									if (taxType == 8 && rate != this.employeeQPPTaxRate)
									{
										description = "an employee's contribution to the Quebec Pension Plan";
										expected = MBString.Str_Fmt_Num(this.employeeQPPTaxRate, 4);
									}
									if (taxType == 9 && rate != this.employerQPPTaxRate)
									{
										description = "the employer's contribution to the Quebec Pension Plan";
										expected = MBString.Str_Fmt_Num(this.employerQPPTaxRate, 4);
									}
								}
								if (expected.Length > 0)
								{
									int answer = MBMessageBox.mbMsgBox("Reminder: The rate for " + description + " for the " + this.taxYear.ToString() + " tax year is " + expected + "%, but this employee has a rate of " + MBString.Str_Fmt_Num(rate, 4) + "%.\n\nDo you want to save?", 36, "");
									// Declining the QPP rate prompt returns 0 before the QPP
									// maximum is looked at.
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 3;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
								// As with EI, the QPP maximum is compared only for maxType 4.
								if (maxType == 4)
								{
									description = string.Empty;
									expected = string.Empty;
									if (taxState == "QC")
									{
										if (taxType == 8 && maxAmount != this.employeeQPPMaxWage)
										{
											description = "an employee's contribution to the Quebec Pension Plan";
											expected = MBString.Str_Fmt_Cur(this.employeeQPPMaxWage);
										}
										if (taxType == 9 && maxAmount != this.employerQPPMaxWage)
										{
											description = "the employer's contribution to the Quebec Pension Plan";
											expected = MBString.Str_Fmt_Cur(this.employerQPPMaxWage);
										}
									}
									if (expected.Length > 0)
									{
										int answer = MBMessageBox.mbMsgBox("Reminder: The maximum amount of wages subject to " + description + " for the " + this.taxYear.ToString() + " tax year is $" + expected + ", but this employee has a maximum of $" + MBString.Str_Fmt_Cur(maxAmount) + ".\n\nDo you want to save?", 36, "");
										if (answer != 6)
										{
											GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
											SSTab1.SelectedIndex = 4;
											Grid1.Row = i;
											Grid1.Col = 4;
											GridManager.Grd_Mak_Col_Vis(Grid1);
											FormManager.Frm_Set_Fcs(Grid1);
											return 0;
										}
									}
								}
							}
						}
						else if (taxType == 20 || taxType == 21)
						{
							// Types 20 and 21 are checked only in the Canadian edition. Unlike the
							// CPP, EI and QPP checks, the maximum check below runs whatever value
							// maxType holds.
							if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
							{
								if (taxType == 20 && rate != this.secondCPPTaxRate)
								{
									description = "an employee's second contribution to the Canada Pension Plan";
									expected = MBString.Str_Fmt_Num(this.secondCPPTaxRate, 4);
								}
								if (taxType == 21 && rate != this.secondCPPTaxRate)
								{
									description = "the employer's second contribution to the Canada Pension Plan";
									expected = MBString.Str_Fmt_Num(this.secondCPPTaxRate, 4);
								}
								if (expected.Length > 0)
								{
									int answer = MBMessageBox.mbMsgBox("Reminder: The rate for " + description + " for the " + this.taxYear.ToString() + " tax year is " + expected + "%, but this employee has a rate of " + MBString.Str_Fmt_Num(rate, 4) + "%.\n\nDo you want to save?", 36, "");
									// Declining returns 0 with the cursor on column 3 of row i.
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 3;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
								// Cleared before the maximum check so an accepted rate prompt is
								// not shown again.
								description = string.Empty;
								expected = string.Empty;
								// Example: type 21 with a grid maximum equal to secondCPPMaxWage
								// leaves expected empty and moves on to the next row.
								if (taxType == 20 && maxAmount != this.secondCPPMaxWage)
								{
									description = "an employee's second contribution to the Canada Pension Plan";
									expected = MBString.Str_Fmt_Cur(this.secondCPPMaxWage);
								}
								if (taxType == 21 && maxAmount != this.secondCPPMaxWage)
								{
									description = "the employer's second contribution to the Canada Pension Plan";
									expected = MBString.Str_Fmt_Cur(this.secondCPPMaxWage);
								}
								if (expected.Length > 0)
								{
									int answer = MBMessageBox.mbMsgBox("Reminder: The maximum amount of wages subject to " + description + " for the " + this.taxYear.ToString() + " tax year is $" + expected + ", but this employee has a maximum of $" + MBString.Str_Fmt_Cur(maxAmount) + ".\n\nDo you want to save?", 36, "");
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 4;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
							}
						}
						else if (taxType == 22 || taxType == 23)
						{
							// Types 22 and 23 follow the same rate-then-maximum order as 20 and 21
							// and ignore the state.
							if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
							{
								if (taxType == 22 && rate != this.secondQPPTaxRate)
								{
									description = "an employee's second contribution to the Quebec Pension Plan";
									expected = MBString.Str_Fmt_Num(this.secondQPPTaxRate, 4);
								}
								if (taxType == 23 && rate != this.secondQPPTaxRate)
								{
									description = "the employer's second contribution to the Quebec Pension Plan";
									expected = MBString.Str_Fmt_Num(this.secondQPPTaxRate, 4);
								}
								if (expected.Length > 0)
								{
									int answer = MBMessageBox.mbMsgBox("Reminder: The rate for " + description + " for the " + this.taxYear.ToString() + " tax year is " + expected + "%, but this employee has a rate of " + MBString.Str_Fmt_Num(rate, 4) + "%.\n\nDo you want to save?", 36, "");
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 3;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
								// Cleared between the two checks, as in the second CPP branch, so
								// each prompt stands on its own mismatch.
								description = string.Empty;
								expected = string.Empty;
								if (taxType == 22 && maxAmount != this.secondQPPMaxWage)
								{
									description = "an employee's second contribution to the Quebec Pension Plan";
									expected = MBString.Str_Fmt_Cur(this.secondQPPMaxWage);
								}
								if (taxType == 23 && maxAmount != this.secondQPPMaxWage)
								{
									description = "the employer's second contribution to the Quebec Pension Plan";
									expected = MBString.Str_Fmt_Cur(this.secondQPPMaxWage);
								}
								if (expected.Length > 0)
								{
									int answer = MBMessageBox.mbMsgBox("Reminder: The maximum amount of wages subject to " + description + " for the " + this.taxYear.ToString() + " tax year is $" + expected + ", but this employee has a maximum of $" + MBString.Str_Fmt_Cur(maxAmount) + ".\n\nDo you want to save?", 36, "");
									// Declining the second QPP maximum prompt is the last point in
									// a row where the method can return 0.
									if (answer != 6)
									{
										GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
										SSTab1.SelectedIndex = 4;
										Grid1.Row = i;
										Grid1.Col = 4;
										GridManager.Grd_Mak_Col_Vis(Grid1);
										FormManager.Frm_Set_Fcs(Grid1);
										return 0;
									}
								}
							}
						}
					}
				}
				// Reached only when every qualifying row matched its reference values or every
				// prompt along the way was answered with 6.
				return -1;
			}
		}
	}
}
