/*
 * Checks a payroll calculation on this form before it is saved, and returns true only if every
 * rule passes. It starts with the user-level checks, the generic field check, the credit account,
 * the expense accounts and the user-defined fields, then checks the 'Based On' calculation. The
 * tax type (Combo1[1]) and the product edition then choose a branch of rules for the rate, the
 * Default Max (Text1[11]), the Max Type (Combo1[5]), the Calculation Method (Combo1[3]) and the
 * state or province (Text1[9]). After that come the shared rules for the Max Type, the ledger
 * accounts and the subaccounts, and last a reminder that does not block the save. Hard errors show
 * a message, move focus to the field that caused them and return false. Reminders let the user go
 * on with a Yes, or with anything but No, depending on the prompt. Lookups read the payded,
 * lgract, lgrsub and dbprps tables through MiddleMan on the caller's connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_3_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Form Data


		#endregion

		#region Event Handlers
		// ---------------------------------------------------------------------------------------------------------------------------------------------------------------------------------
		private bool VerifyCalc(Connection connection)
		{
			bool functionReturnValue = false;
			string oneString = string.Empty;
			// Several locals are reused for different meanings: tsx first holds the 'Based On'
			// calculation's tax type and later the Max Type, i holds the Calculation Method and
			// later a loop index, and k holds an account type or a subaccount flag depending on
			// the lookup.
			int i = 0; decimal r = 0; int k = 0; decimal si = 0; decimal li = 0;
			int lk8 = 0; int itm = 0; int tsx = 0; string rmv = string.Empty; decimal tmp = 0;
			int basedOnMethod = 0;

			// Every failing check returns false directly, so this value only reaches the final
			// return when all checks pass.
			functionReturnValue = true;
			// A true result from Sec_Msg for the current user and FrmSave stops verification
			// before any field is read.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				return false;

			// Convert the current calc number
			r = MBString.Str_Num_Val(Text1[0].Text);

			// Convert the tax type to a number
			itm = (int)MBString.Str_Num_Val(Combo1[1].Text);

			// This value is parsed from the Credit Account field (Text1[6]), not from a rate
			// field; it is read again from the same field further down, before the subaccount
			// checks.
			var taxratevalue = MBString.Str_Num_Val(Text1[6].Text);

			// Verify the ledger account information
			GlobalConstants.CtlAct = taxratevalue.ToString();

			// GlobalConstants.CtlAct already holds the credit account number when this form-wide
			// field check runs; a result of 0 means a field failed and the save is refused.
			if (FormManager.Frm_Vfy_Txt(this, r, 0, true) == 0)
				return false;

			// By C# precedence this reads as (MasterBuilder and tax type not 22–24) or
			// BookKeeping. A Credit Account is therefore always required for BookKeeping, and for
			// MasterBuilder on every tax type except 22, 23 and 24.
			if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder && (itm != 22
				&& itm != 23 && itm != 24) || GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
			{
				// Only blank or whitespace-only text is rejected here; whether the account number
				// exists is left to the other checks.
				if (Text1[6].Text.Trim() == string.Empty)
				{
					MBMessageBox.mbMsgBox("Unable to save. Missing information in field 'Credit Account'.");
					FormManager.Frm_Set_Fcs(Text1[6]);
					return false;
				}
				
			}

			// validate that the expense accounts are set properly if they exist
			if (!HasValidExpenseAccounts())
				return false;

			// oneString is cleared here and later receives, through the out parameter, the
			// table.field name of a required user-defined field that is empty.
			oneString = string.Empty;

			// If the user defined fields were not populuated, populate it now. Caused by users that have not changed tabs or viewed the user defined field tab
			if (_udfMan.UDFData.Count == 0)
				_udfMan.Populate(ThsFle, r);

			// If there are user defined fields, make sure the user defined fields are read, validated before calculation is saved
			if (_udfMan.UDFData.Count > 0)
			{
				// make sure the customn field tab itself is read validated before validating the fields 
				if (customFields != null && customFields.Visible)
				{	// focus in the customFields control to commit any edits.
					// Focus is moved into the custom fields control before it is checked, so
					// pending edits are included, and it is moved back to the form afterwards.
					customFields.Focus();
					if (FormManager.Frm_Vfy_Txt(customFields, r) == 0)
					{	// Field contains invalid data
						// A failed check leaves focus inside the custom fields control so the user
						// can correct the entry.
						return false;
					}
					// Done with the calculation's customField tab, return focus back to the calculation's controls
					Focus();
				}
				else
				{	// we need to check every field in the user defined fields collection for invalid entries, 
					// just in case the user didn't view the user define fields tab before saving.
					if (!FormManager.IsValidCustomFieldEntries(_udfMan))
					{
						// set to true so that the the entered values are validated against the master builder tables when the user is back in the record
						UserDefinedFields.DefInstance.HasInvalidEntry = true;
						// The HasInvalidEntry flag is set before the custom fields screen is
						// involved, so that screen checks the entered values when the user
						// returns.
						ShowCustomFieldsScreen(false, true);
						return false;
					}
				}
			}

			// if any user define fields are marked required, make sure there is data before saving.
			if (!FormManager.HasUDFRequiredFields(_udfMan, r, out oneString))
			{
				// The missing field name is sent to whichever control the user will see. If the
				// bolted-on custom fields control is visible, it takes the name and focus moves to
				// the field. Otherwise the shared UserDefinedFields instance takes it.
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.MissingTableDotField = oneString;
					customFields.Focus();
					customFields.SetFocusToMissingRequiredField();
				}
				else
				{
					UserDefinedFields.DefInstance.MissingTableDotField = oneString;
					ShowCustomFieldsScreen(false, true);
				}
				// The save stops in both cases, so a missing required field always blocks the
				// save.
				return false;
			}

			// This ordering rule runs whatever the Calculation Method is. For example, with r =
			// 50, a 'Based On' entry of 60 or 50 is refused and 49 passes.
			if (MBString.Str_Num_Val(Combo1[4].Text) >= r)
			{
				MBMessageBox.mbMsgBox("Unable to save. The 'Based On' calculation number needs to be a lower number the current calculation number.");
				FormManager.Frm_Set_Fcs(Combo1[4]);
				return false;
			}

			// The tax type and method of the referenced calculation are only fetched when this
			// calculation's own method is 'Based On'.
			if (MBString.Str_Num_Val(Combo1[3].Text) == (int)E_CLC_METH.BasedOn)
			{
				// GetField returns the listed fields as one tab-separated string. The two calls
				// that follow, passing rmv by reference, take taxtyp first and then clcmth, in the
				// order of the field list.
				rmv = MiddleMan.GetField(connection, "payded", "taxtyp,clcmth", MBString.Str_Num_Val(Combo1[4].Text).ToString(), "recnum");
				tsx = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rmv, "\t"));
				basedOnMethod = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rmv, "\t"));

				// A 'Based On' calculation may not point at one whose tax type is 1 to 15, or
				// whose method is one of the three listed in the message. A referenced tax type of
				// 0 or 16 and above passes this test.
				if ((tsx > 0 && tsx < 16) || (basedOnMethod == (int)E_CLC_METH.TotalWages || basedOnMethod == 6 || basedOnMethod == (int)E_CLC_METH.Tables))
				{
					MBMessageBox.mbMsgBox("Unable to save. The 'Based On' calculation you entered is not valid. 'Based On' calculations cannot use Tax Types 1 - 15, or Calculation Methods 2, 6, or 17.");
					FormManager.Frm_Set_Fcs(Combo1[4]);
					return false;
				}
			}

			//Payroll Advance Deduction needs to credit a current asset account (subtype=2)
			if (itm == 14) 
			{
				// k here is the acttyp of the credit account, looked up in lgract by the account
				// number parsed from Text1[6].
				k = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", MBString.Str_Num_Val(Text1[6].Text).ToString(),"recnum"));

				if (k != 2)
				{
					MBMessageBox.mbMsgBox("Unable to save. The Payroll Advance Deduction needs to credit a Current Asset account.\r\r"
						+ "Select the account used for employee advances due.");
					FormManager.Frm_Set_Fcs(Text1[6]);
					return false;
				}
			}

			// The duplicate checks only run for a new record, that is, when no payded row exists
			// with record number r; editing an existing calculation skips them.
			if (!MiddleMan.RecordExists(connection, "payded", r.ToString(), "recnum"))
			{
				// Tax types 1–6, 14 and 15 are checked for duplicates by type alone. Type 11 gets
				// a workers' comp check, and types 22–24 a per-state duplicate check, the latter
				// only for MasterBuilder.
				if ((itm >= 1 && itm <= 6) || itm == 14 || itm == 15)
				{
					if (IsDuplicateCalculation(connection, Combo1[1].Text, r))
						return false;
				}
				else if (itm == 11)
				{
					if (HasWorkersCompCalcWithNoState(connection, r))
						return false;
				}
				else if (itm >= 22 && itm <= 24)
				{
					if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
					{
						// The state text is trimmed before the lookup, so the duplicate test
						// ignores surrounding spaces in Text1[9].
						if (IsDuplicateCalculationForState(connection, Combo1[1].Text, Text1[9].Text.Trim(), r))
						{
							return false;
						}
					}
				}
			}

			// From here tsx is the Max Type and i is the Calculation Method; both come from the
			// leading number of their combo text.
			tsx = (int)MBString.Str_Num_Val(Combo1[5].Text);
			i = (int)MBString.Str_Num_Val(Combo1[3].Text);

			// Each warning below fills the pair empPortion and suggestedRate, and a prompt is only
			// shown when suggestedRate is not empty. The pair is cleared before each group so an
			// earlier group's text cannot trigger a later prompt.
			string empPortion = string.Empty, suggestedRate = string.Empty;

			// Checking certain types of calculations to see if we expect the values for tax rates and maximum
			// wages to meet our expectations --- but just to be helpful, so we only give a warning that the
			// user might want to double check
			if (itm == 1 || itm == 3)
			{
				empPortion = string.Empty;
				suggestedRate = string.Empty;
				// Tax type 1 is the employee share and 3 the employer share. MasterBuilder
				// compares the rate in Text1[10] with the Social Security rates held on the form,
				// BookKeeping with the CPP rates.
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					if (itm == 1 && MBString.Str_Num_Val(Text1[10].Text) != employeeSocialSecurityTaxRate)
					{
						empPortion = "employee withholding of Social Security";
						suggestedRate = MBString.Str_Fmt_Cur(employeeSocialSecurityTaxRate);
					}
					if (itm == 3 && MBString.Str_Num_Val(Text1[10].Text) != employerSocialSecurityTaxRate)
					{
						empPortion = "the employer portion of Social Security";
						suggestedRate = MBString.Str_Fmt_Cur(employerSocialSecurityTaxRate);
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					if (itm == 1 && MBString.Str_Num_Val(Text1[10].Text) != employeeCPPTaxRate)
					{
						empPortion = "an employee's contribution to the Canada Pension Plan";
						suggestedRate = MBString.Str_Fmt_Cur(employeeCPPTaxRate);
					}
					if (itm == 3 && MBString.Str_Num_Val(Text1[10].Text) != employerCPPTaxRate)
					{
						empPortion = "the employer's contribution to the Canada Pension Plan";
						suggestedRate = MBString.Str_Fmt_Cur(employerCPPTaxRate);
					}
				}
				// For these prompts only a Yes answer continues; any other answer returns focus to
				// the rate field and stops the save.
				if (suggestedRate.Length > 0)
				{
					if (MBMessageBox.mbMsgBox("Reminder: The rate for " + empPortion + " for the " + taxYear.ToString() + " tax year is " + suggestedRate + "%.\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
					{
						FormManager.Frm_Set_Fcs(Text1[10]);
						return false;
					}
				}
				// The Max Type must be 4 or 8 for MasterBuilder, and only 4 for BookKeeping: case
				// 8 refuses it there. Every other value, including 0, falls to the default case
				// and is refused.
				switch (tsx)
				{
					case 4:
						empPortion = string.Empty;
						suggestedRate = string.Empty;
						if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
						{
							// When the entered max already equals this year's value, the stored
							// dftmax of record r is read. If it still holds last year's value, the
							// user is moving the calculation to the new tax year. With tax year Y,
							// a stored pryear of Y‑1 blocks the save until that year is closed,
							// and a pryear of 0 skips the check.
							if (MBString.Str_Num_Val(Text1[11].Text) == employeeSocialSecurityMaxWage)
							{
								decimal currentDefaultMax = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", r.ToString(), "recnum"));
								if (currentDefaultMax == priorYearSocialSecurityMaxWage)
								{
									//This value hasn't changed --- check if the user has not yet closed payroll, in which case they shouldn't update this value, and warn them
									int previousPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
									if (previousPayrollYear > 0 && previousPayrollYear < taxYear)
									{
										MBMessageBox.mbMsgBox("Unable to save changes.\n\nYou are updating the Default Max to the amount for tax year " + taxYear.ToString()
											+ " but you haven't yet closed payroll for tax year " + previousPayrollYear.ToString()
											+ ".\n\nYou must close payroll at 5-3-8 Close Payroll Year prior to updating payroll calculations for the new tax year.");
										return false;
									}
								}
								// no action
							}
							else if (itm == 1 && MBString.Str_Num_Val(Text1[11].Text) != employeeSocialSecurityMaxWage)
							{
								empPortion = "The maximum amount of wages subject to employee withholding of Social Security";
								suggestedRate = MBString.Str_Fmt_Cur(employeeSocialSecurityMaxWage);
							}
							// The employer test is separate from the chain above, so for tax type
							// 3 it is what compares the max with the employer value.
							if (itm == 3 && MBString.Str_Num_Val(Text1[11].Text) != employerSocialSecurityMaxWage)
							{
								empPortion = "The maximum amount of wages subject to the employer portion of Social Security";
								suggestedRate = MBString.Str_Fmt_Cur(employerSocialSecurityMaxWage);
							}
						}
						else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
						{
							// Same year-close rule as the MasterBuilder branch, using the CPP
							// maximum pensionable earnings and last year's CPP value.
							if (MBString.Str_Num_Val(Text1[11].Text) == employeeCPPMaxWage)
							{
								decimal currentDefaultMax = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", r.ToString(), "recnum"));
								if (currentDefaultMax == priorYearCPPMaxWage)
								{
									//This value hasn't changed --- check if the user has not yet closed payroll, in which case they shouldn't update this value, and warn them
									int previousPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
									if (previousPayrollYear > 0 && previousPayrollYear < taxYear)
									{
										MBMessageBox.mbMsgBox("Unable to save changes.\n\nYou are updating the Default Max to the amount for tax year " + taxYear.ToString()
											+ " but you haven't yet closed payroll for tax year " + previousPayrollYear.ToString()
											+ ".\n\nYou must close payroll at 5-3-8 Close Payroll Year prior to updating payroll calculations for the new tax year.");
										return false;
									}
								}
								// no action
							}
							else if (itm == 1 && MBString.Str_Num_Val(Text1[11].Text) != employeeCPPMaxWage)
							{
								empPortion = "The maximum pensionable earnings subject to employee contribution to the Canada Pension Plan";
								suggestedRate = MBString.Str_Fmt_Cur(employeeCPPMaxWage);
							}
							if (itm == 3 && MBString.Str_Num_Val(Text1[11].Text) != employerCPPMaxWage)
							{
								empPortion = "The maximum pensionable earnings subject to employer's contribution to the Canada Pension Plan";
								suggestedRate = MBString.Str_Fmt_Cur(employerCPPMaxWage);
							}
						}
						if (suggestedRate.Length > 0)
						{
							// The max reminder puts a $ before the formatted amount, while the
							// rate reminders put a % after it.
							if (MBMessageBox.mbMsgBox("Reminder: " + empPortion + " for the " + taxYear.ToString() + " tax year is $" + suggestedRate + ".\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
							{
								FormManager.Frm_Set_Fcs(Text1[11]);
								return false;
							}
						}
						break;
					case 8:
						empPortion = string.Empty;
						suggestedRate = string.Empty;
						if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
						{
							// With Max Type 8 the Default Max is a dollar cap on the tax itself,
							// so it is compared with the maximum withholding amounts rather than
							// the wage bases.
							if (itm == 1 && MBString.Str_Num_Val(Text1[11].Text) == employeeSocialSecurityMaxDollars)
							{
								decimal currentDefaultMax = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", r.ToString(), "recnum"));
								if (currentDefaultMax == priorYearSocialSecurityMaxDollars)
								{
									//This value hasn't changed --- check if the user has not yet closed payroll, in which case they shouldn't update this value, and warn them
									int previousPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
									if (previousPayrollYear > 0 && previousPayrollYear < taxYear)
									{
										MBMessageBox.mbMsgBox("Unable to save changes.\n\nYou are updating the Default Max to the amount for tax year " + taxYear.ToString()
											+ " but you haven't yet closed payroll for tax year " + previousPayrollYear.ToString()
											+ ".\n\nYou must close payroll at 5-3-8 Close Payroll Year prior to updating payroll calculations for the new tax year.");
										return false;
									}
								}
							}
							else if (itm == 1 && MBString.Str_Num_Val(Text1[11].Text) != employeeSocialSecurityMaxDollars)
							{
								empPortion = "employee withholding of Social Security";
								suggestedRate = MBString.Str_Fmt_Cur(employeeSocialSecurityMaxDollars);
							}
							if (itm == 3 && MBString.Str_Num_Val(Text1[11].Text) != employerSocialSecurityMaxDollars)
							{
								empPortion = "the employer portion of Social Security";
								suggestedRate = MBString.Str_Fmt_Cur(employerSocialSecurityMaxDollars);
							}
							if (suggestedRate.Length > 0)
							{
								if (MBMessageBox.mbMsgBox("Reminder: The maximum amount of " + empPortion + " for the " + taxYear.ToString() + " tax year is $" + suggestedRate + ".\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
								{
									FormManager.Frm_Set_Fcs(Text1[11]);
									return false;
								}
							}
						}
						else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
						{
							// BookKeeping refuses Max Type 8 for CPP outright, so only Max Type 4
							// gets through for tax types 1 and 3.
							MBMessageBox.mbMsgBox("Unable to save. Calculations for Canada Pension Plan need to use Max Type of 4.");
							FormManager.Frm_Set_Fcs(Combo1[5]);
							return false;
						}
						break;
					default:
						{
							if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
							{
								// For an edition that is neither, no message is shown, but focus
								// still moves and the save is still refused.
								MBMessageBox.mbMsgBox("Unable to save. Social Security calculations need to use Max Type of 4 or 8!");
							}
							else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
							{
								MBMessageBox.mbMsgBox("Unable to save. Calculations for Canada Pension Plan need to use Max Type of 4.");
							}
							FormManager.Frm_Set_Fcs(Combo1[5]);
							return false;
						}
				}
			}
			else if (itm == 2 || itm == 4)
			{
				// Tax types 2 and 4 are the employee and employer shares: Medicare for
				// MasterBuilder, Employment Insurance for BookKeeping.
				empPortion = string.Empty;
				suggestedRate = string.Empty;
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					if (itm == 2 && MBString.Str_Num_Val(Text1[10].Text) != employeeMedicareTaxRate)
					{
						empPortion = "employee withholding of Medicare";
						suggestedRate = MBString.Str_Fmt_Cur(employeeMedicareTaxRate);
					}
					if (itm == 4 && MBString.Str_Num_Val(Text1[10].Text) != employerMedicareTaxRate)
					{
						empPortion = "the employer portion of Medicare";
						suggestedRate = MBString.Str_Fmt_Cur(employerMedicareTaxRate);
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					// The province must be blank or exactly "QC". Whitespace-only text counts as
					// blank, but "QC" with surrounding spaces is refused because the comparison is
					// not trimmed.
					if (Text1[9].Text.Trim() != string.Empty && Text1[9].Text != "QC")
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for Employment Insurance need to have 'QC' in the Tax Province field if creating a Quebec-specific calculation, or nothing in the Tax Province field for the general EI calculation that applies to all provinces except Quebec.");
						FormManager.Frm_Set_Fcs(Text1[9]);
						return false;
					}
					if (Text1[9].Text.Trim() == string.Empty)
					{	//EI rates for all other provinces except Quebec
						if (itm == 2 && MBString.Str_Num_Val(Text1[10].Text) != employeeEITaxRate)
						{
							empPortion = "an employee's Employment Insurance premium";
							// EI rates are formatted to four decimal places with Str_Fmt_Num,
							// while the other rates use the currency format.
							suggestedRate = MBString.Str_Fmt_Num(employeeEITaxRate, 4);
						}
						if (itm == 4 && MBString.Str_Num_Val(Text1[10].Text) != employerEITaxRate)
						{
							empPortion = "an employer's contribution to Employment Insurance";
							suggestedRate = MBString.Str_Fmt_Num(employerEITaxRate, 4);
						}
					}
					else if (Text1[9].Text == "QC")
					{	//EI rates for Quebec
						if (itm == 2 && MBString.Str_Num_Val(Text1[10].Text) != employeeQuebecEITaxRate)
						{
							empPortion = "an employee's Employment Insurance premium in Quebec";
							suggestedRate = MBString.Str_Fmt_Num(employeeQuebecEITaxRate, 4);
						}
						if (itm == 4 && MBString.Str_Num_Val(Text1[10].Text) != employerQuebecEITaxRate)
						{
							empPortion = "an employer's contribution to Employment Insurance in Quebec";
							suggestedRate = MBString.Str_Fmt_Num(employerQuebecEITaxRate, 4);
						}
					}
				}
				// The same Yes-only rule applies: any other answer returns focus to the rate
				// field.
				if (suggestedRate.Length > 0)
				{
					if (MBMessageBox.mbMsgBox("Reminder: The rate for " + empPortion + " for the " + taxYear.ToString() + " tax year is " + suggestedRate + "%.\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
					{
						FormManager.Frm_Set_Fcs(Text1[10]);
						return false;
					}
				}
				// When both Medicare maximum constants are zero, MasterBuilder has no wage cap to
				// compare against. It only warns if a Default Max was typed at all, and the Max
				// Type switch is skipped.
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder
					&& employeeMedicareMaxWage == 0 && employerMedicareMaxWage == 0)
				{
					if (Text1[11].Text.Length > 0 && MBMessageBox.mbMsgBox("Reminder: The Medicare tax for the " + taxYear.ToString() + " tax year has no maximum amount.\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
					{
						FormManager.Frm_Set_Fcs(Text1[11]);
						return false;
					}
				}
				else
				{
					// This switch has no default, so other Max Types pass here; the check after
					// the branch then refuses them if a Default Max is present.
					switch (tsx)
					{
						case 4:
							empPortion = string.Empty;
							suggestedRate = string.Empty;
							if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
							{
								if (itm == 2 && MBString.Str_Num_Val(Text1[11].Text) != employeeMedicareMaxWage)
								{
									empPortion = "The maximum amount of wages subject to employee withholding of Medicare";
									suggestedRate = MBString.Str_Fmt_Cur(employeeMedicareMaxWage);
								}
								if (itm == 4 && MBString.Str_Num_Val(Text1[11].Text) != employerMedicareMaxWage)
								{
									empPortion = "The maximum amount of wages subject to the employer portion of Medicare";
									suggestedRate = MBString.Str_Fmt_Cur(employerMedicareMaxWage);
								}
							}
							else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
							{
								// Only the employee EI calculation (type 2) gets the year-close
								// check; the employer side only gets the mismatch reminder.
								if (itm == 2 && MBString.Str_Num_Val(Text1[11].Text) == employeeEIMaxWage)
								{
									decimal currentDefaultMax = MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "dftmax", r.ToString(), "recnum"));
									if (currentDefaultMax == priorYearEIMaxWage)
									{
										//This value hasn't changed --- check if the user has not yet closed payroll, in which case they shouldn't update this value, and warn them
										int previousPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
										if (previousPayrollYear > 0 && previousPayrollYear < taxYear)
										{
											MBMessageBox.mbMsgBox("Unable to save changes.\n\nYou are updating the Default Max to the amount for tax year " + taxYear.ToString()
												+ " but you haven't yet closed payroll for tax year " + previousPayrollYear.ToString()
												+ ".\n\nYou must close payroll at 5-3-8 Close Payroll Year prior to updating payroll calculations for the new tax year.");
											return false;
										}
									}
								}
								else if (itm == 2 && MBString.Str_Num_Val(Text1[11].Text) != employeeEIMaxWage)
								{
									empPortion = "The maximum annual insurable earnings subject to employee premiums for Employment Insurance";
									suggestedRate = MBString.Str_Fmt_Cur(employeeEIMaxWage);
								}
								if (itm == 4 && MBString.Str_Num_Val(Text1[11].Text) != employerEIMaxWage)
								{
									empPortion = "The maximum annual insurable earnings subject to an employer's contribution to Employment Insurance";
									suggestedRate = MBString.Str_Fmt_Cur(employerEIMaxWage);
								}
							}
							if (suggestedRate.Length > 0)
							{
								if (MBMessageBox.mbMsgBox("Reminder: " + empPortion + " for the " + taxYear.ToString() + " tax year is $" + suggestedRate + ".\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
								{
									FormManager.Frm_Set_Fcs(Text1[11]);
									return false;
								}
							}
							break;
						case 8:
							empPortion = string.Empty;
							suggestedRate = string.Empty;
							if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
							{
								if (itm == 2 && MBString.Str_Num_Val(Text1[11].Text) != employeeMedicareMaxDollars)
								{
									empPortion = "The maximum amount of employee withholding of Medicare";
									suggestedRate = MBString.Str_Fmt_Cur(employeeMedicareMaxDollars);
								}
								if (itm == 4 && MBString.Str_Num_Val(Text1[11].Text) != employerMedicareMaxDollars)
								{
									empPortion = "The maximum amount of the employer portion of Medicare";
									suggestedRate = MBString.Str_Fmt_Cur(employerMedicareMaxDollars);
								}
								if (suggestedRate.Length > 0)
								{
									if (MBMessageBox.mbMsgBox("Reminder: " + empPortion + " for the " + taxYear.ToString() + " tax year is $" + suggestedRate + ".\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
									{
										FormManager.Frm_Set_Fcs(Text1[11]);
										return false;
									}
								}
							}
							else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
							{
								// BookKeeping EI calculations are refused with Max Type 8, so
								// together with the test below only Max Type 4 can be saved with a
								// Default Max.
								MBMessageBox.mbMsgBox("Unable to save. Calculations for Employment Insurance need to use Max Type of 4.");
								FormManager.Frm_Set_Fcs(Combo1[5]);
								return false;
							}
							break;
					}
				}
				// This runs after both the switch and the no-max branch. A Default Max with a Max
				// Type other than 4 or 8 is refused even if the user answered Yes to the
				// no-maximum reminder.
				if (Text1[11].Text.Length > 0 && tsx != 4 && tsx != 8)
				{
					if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
					{
						MBMessageBox.mbMsgBox("Unable to save. Medicare calculations need to use Max Type of 4 or 8!");
					}
					else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for Employment Insurance need to use Max Type of 4.");
					}
					FormManager.Frm_Set_Fcs(Combo1[5]);
					return false;
				}
			}
			else if (itm == 6)
			{
				// For MasterBuilder, tax type 6 needs Max Type 4 or 8 whether or not a Default Max
				// is entered. BookKeeping uses type 6 for vacation accrual with different rules.
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					if (tsx != 4 && tsx != 8)
					{
						MBMessageBox.mbMsgBox("Unable to save. Federal Unemployment calculation needs to use Max Type of 4 or 8!");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					// Vacation Accrual Calc (Canada) needs to use one of the following 3 Calc Methods.
					if (i != 1 && i != 2 && i != 4)
					{
						MBMessageBox.mbMsgBox("Unable to save. Vacation Accrual calculations need to use Calculation Method of 1, 2 or 4.");
						FormManager.Frm_Set_Fcs(Combo1[3]);
						return false;
					}

					//Canada Credit Account must be a liability with sub-accounts.
					var taxRateValue = MBString.Str_Num_Val(Text1[6].Text);
					// The subact flag of the credit account in lgract must be exactly 1. Any other
					// value, including 0 when the account is missing, blocks the save.
					var subAccount = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", taxRateValue.ToString(), "recnum"));
					if (subAccount != 1)
					{
						MBMessageBox.mbMsgBox("Unable to save. The designated Credit Account needs to be set to use subaccounts. This is required to maintain the accrued vacation balance for each employee separately.");
						FormManager.Frm_Set_Fcs(Text1[6]);
						return false;
					}
				}
			}
			else if (itm == 7)
			{
				// Text1[16] is the tax locality. Any positive number there is refused for
				// state-level tax types; blank or zero passes.
				if (MBString.Str_Num_Val(Text1[16].Text) > 0)
				{
					MBMessageBox.mbMsgBox("Unable to save. Tax localities cannot be entered on state tax calculations!");
					FormManager.Frm_Set_Fcs(Text1[16]);
					return false;
				}
				// The state check trims first, so whitespace alone counts as missing.
				if (Text1[9].Text.Trim().Length == 0)
				{
					if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
					{
						MBMessageBox.mbMsgBox("Unable to save. State tax calculations need to have a Tax State entered!");
					}
					else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for Provincial Income Tax need to have a Tax Province.");
					}
					FormManager.Frm_Set_Fcs(Text1[9]);
					return false;
				}
				// Only MasterBuilder limits state income tax to methods 2 or 17; BookKeeping
				// provincial tax accepts any method here.
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder
					&& MBString.Str_Num_Val(Combo1[3].Text) != (int)E_CLC_METH.TotalWages
					&& MBString.Str_Num_Val(Combo1[3].Text) != (int)E_CLC_METH.Tables)
				{
					MBMessageBox.mbMsgBox("Unable to save. State Income Tax calculations need to use Calculation Method '17 - Tables' or '2 - % Total Taxable Wages'.");
					FormManager.Frm_Set_Fcs(Combo1[3]);
					return false;
				}
			}
			else if (itm == 8 || itm == 9)
			{
				if (MBString.Str_Num_Val(Text1[16].Text) > 0)
				{
					MBMessageBox.mbMsgBox("Unable to save. Tax localities cannot be entered on state tax calculations!");
					FormManager.Frm_Set_Fcs(Text1[16]);
					return false;
				}
				if (Text1[9].Text.Trim().Length == 0)
				{
					if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
					{
						MBMessageBox.mbMsgBox("Unable to save. State tax calculations need to have a Tax State entered!");
					}
					else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for QPP Contributions need to have a Tax Province.");
					}
					FormManager.Frm_Set_Fcs(Text1[9]);
					return false;
				}
				// MasterBuilder refuses only Max Types 1–3 here, so 0 and 4 and above are
				// accepted.
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					if (tsx >= 1 && tsx <= 3)
					{
						MBMessageBox.mbMsgBox("Unable to save. State unemployment calculations cannot use Max Type of 1, 2 or 3.");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					// BookKeeping QPP calculations need Max Type 4, and the Default Max is then
					// compared with the QPP maximums for a reminder.
					if (tsx != 4)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for QPP Contributions need to use Max Type of 4.");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}

					if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
					{
						empPortion = string.Empty;
						suggestedRate = string.Empty;
						if (itm == 8 && MBString.Str_Num_Val(Text1[11].Text) != employeeQPPMaxWage)
						{
							empPortion = "The maximum pensionable earnings subject to employee contribution to the Quebec Pension Plan";
							suggestedRate = MBString.Str_Fmt_Cur(employeeQPPMaxWage);
						}
						if (itm == 9 && MBString.Str_Num_Val(Text1[11].Text) != employerQPPMaxWage)
						{
							empPortion = "The maximum pensionable earnings subject to employer's contribution to the Quebec Pension Plan";
							suggestedRate = MBString.Str_Fmt_Cur(employerQPPMaxWage);
						}
					}
					// Type 8 is compared with the employee QPP maximum and type 9 with the
					// employer maximum; any other answer than Yes stops the save.
					if (suggestedRate.Length > 0)
					{
						if (MBMessageBox.mbMsgBox("Reminder: " + empPortion + " for the " + taxYear.ToString() + " tax year is $" + suggestedRate + ".\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
						{
							FormManager.Frm_Set_Fcs(Text1[11]);
							return false;
						}
					}
				}
			}
			else if (itm == 10)
			{
				// Type 10 follows the state-tax locality and state rules for MasterBuilder, but
				// refuses only Max Types 2 and 3, so Max Type 1 is accepted.
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					if (MBString.Str_Num_Val(Text1[16].Text) > 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Tax localities cannot be entered on state tax calculations!");
						FormManager.Frm_Set_Fcs(Text1[16]);
						return false;
					}
					if (Text1[9].Text.Trim().Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. State tax calculations need to have a Tax State entered!");
						FormManager.Frm_Set_Fcs(Text1[9]);
						return false;
					}
					if (tsx == 2 || tsx == 3)
					{
						MBMessageBox.mbMsgBox("Unable to save. State Disability calculations cannot use Max Type of 2 or 3.");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					//Quebec CIP/FTQ/Fondaction calculations need to specify a share type
					var shareType = (int)MBString.Str_Num_Val(Combo1[7].Text);
					// The share type comes from the leading number of Combo1[7], and only 1, 2 and
					// 3 are accepted.
					if (shareType < 1 || shareType > 3)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for Quebec CIP/FTQ/Fondaction need to have a share type selected");
						FormManager.Frm_Set_Fcs(Combo1[7]);
						return false;
					}
				}
			}
			else if (itm == 11)
			{
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					// MasterBuilder workers' comp must use method 8 or Tables. Inside that, the
					// Max Type rules also depend on the state code in Text1[9].
					if (i == 8 || i == (int)E_CLC_METH.Tables)
					{
						//Workers Comp can have wages or hours per calculation type, and tables
						switch (tsx)
						{
							// Case 4 comes first, so a Nevada calculation with Max Type 4 passes
							// without reaching the Nevada tests.
							case 4:
								//Wages per year is never wrong
								break;
							case 0:
								//None
								if (Text1[9].Text == "NV")
								{
									//If state is Nevada
									MBMessageBox.mbMsgBox("Unable to save. Nevada Workers' Compensation calculation needs to use Max Type '4 - Wages/Year'!");
									FormManager.Frm_Set_Fcs(Combo1[5]);
									return false;
								}
								break;
							// The state codes are compared exactly as typed, so "NY" or "OH" with
							// spaces or in lower case is refused.
							case 1:
								//New York and Ohio allow for wages per check
								if (Text1[9].Text == "NY" || Text1[9].Text == "OH")
								{
									//okay
								}
								else
								{
									//wages per check (has to add back to gross earnings if we have earnings types that aren't taxable) --- not allowed!
									MBMessageBox.mbMsgBox("Unable to save. Only Workers' Compensation calculations for New York or Ohio can use Max Type '1 - Wages/Check.'");
									FormManager.Frm_Set_Fcs(Combo1[5]);
									return false;
								}
								break;
							case 2:
							case 3:
								//there isn't a conceivable reason to use these types of Max
								MBMessageBox.mbMsgBox("Unable to save. Workers' Compensation calculations cannot use Max Type of 2 or 3.");
								FormManager.Frm_Set_Fcs(Combo1[5]);
								return false;
							// The default case takes Max Types above 4 and any negative value.
							// Nevada is refused, and so is method 8. With Tables and a state other
							// than Nevada, for example Max Type 10, it passes.
							default:
								if (Text1[9].Text == "NV")
								{
									//If state is Nevada
									MBMessageBox.mbMsgBox("Unable to save. Nevada Workers' Compensation calculation needs to use Max Type '4 - Wages/Year'!");
									FormManager.Frm_Set_Fcs(Combo1[5]);
									return false;
								}
								if (i == 8)
								{
									//Hours only --- no pay limit based on max
									MBMessageBox.mbMsgBox("Unable to save. Workers' Compensation calculations can only use Max Type '0 - None' or '4 - Wages/Year' when the Calculation Method is '8 - Per Hour (all hours)'.");
									FormManager.Frm_Set_Fcs(Combo1[5]);
									return false;
								}
								break;
						}
					}
					else
					{
						//Calculation Method should only be hours or tables
						MBMessageBox.mbMsgBox("Unable to save. Workers' Compensation calculations need to use Calculation Method of '8 - Per Hour (all hours)' or '17 - Tables'.");
						FormManager.Frm_Set_Fcs(Combo1[3]);
						return false;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					//Require that max and province be turned on for canada calcs
					if (Text1[11].Text.Trim().Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for Workers' Compensation need to have a Default Max amount.");
						FormManager.Frm_Set_Fcs(Text1[11]);
						return false;
					}
					else if (Text1[9].Text.Trim().Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for Workers' Compensation need to have a Tax Province.");
						FormManager.Frm_Set_Fcs(Text1[9]);
						return false;
					}
				}
			}
			else if (itm == 12)
			{
				//Liability Insurance
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					// MasterBuilder type 12 refuses Max Types 1–3. BookKeeping needs Max Type 8
					// and a province, reporting the Max Type first when both are wrong.
					if (tsx >= 1 && tsx <= 3)
					{
						MBMessageBox.mbMsgBox("Unable to save. Liability Insurance calculations cannot use Max Type of 1, 2 or 3.");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					if (tsx != 8)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for PPIP Premiums need to use Max Type of 8.");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}
					else if (Text1[9].Text.Trim().Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for PPIP Premiums need to have a Tax Province.");
						FormManager.Frm_Set_Fcs(Text1[9]);
						return false;
					}
				}
			}
			else if (itm == 13)
			{
                //Local IncomeTax
                if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					// A zero or blank locality blocks MasterBuilder local income tax. This is the
					// reverse of the state tax types, which refuse a locality.
					if (MBString.Str_Num_Val(Text1[16].Text) == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Tax Locale needs to be entered for Local Income Tax calculations.");
						FormManager.Frm_Set_Fcs(Text1[16]);
						return false;
					}
					if (tsx >= 1 && tsx <= 3)
					{
						MBMessageBox.mbMsgBox("Unable to save. Local Income Tax calculations cannot use Max Type of 1, 2 or 3.");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}
					// Allowed methods are 2, 7 and 17, as the message lists. The checks run in
					// order: locality first, then Max Type, then method.
					if (i != (int)E_CLC_METH.TotalWages && i != 7 && i != (int)E_CLC_METH.Tables)
					{
						MBMessageBox.mbMsgBox("Unable to save. Local Income Tax calculations need to use Calculation Method of '2 - % Total Taxable Wages', '7 - % Other Calculation' or '17 - Tables'.");
						FormManager.Frm_Set_Fcs(Combo1[3]);
						return false;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					//PPIP calcs
					if (tsx != 8)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for PPIP Premiums need to use Max Type of 8.");
						FormManager.Frm_Set_Fcs(Combo1[5]);
						return false;
					}
					else if (Text1[9].Text.Trim().Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Calculations for PPIP Premiums need to have a Tax Province.");
						FormManager.Frm_Set_Fcs(Text1[9]);
						return false;
					}
				}
			}
			else if (itm == 18)
			{	//Other Deduction
				// Max Types 1–4 are refused only when the method number is above 7. For example,
				// Max Type 4 with method 7 passes, while with method 8 it is refused.
				if (tsx >= 1 && tsx <= 4 && i > 7)
				{
					// Substring(5) drops the first five characters of the Tax Type text, leaving
					// the description used in the message.
					var typeDescription = Combo1[1].Text.Substring(5);

					MBMessageBox.mbMsgBox("Unable to save. " + typeDescription + " calculations cannot use Max Type of 1, 2, 3 or 4 when the Calculation Method number is greater than 7.");
					FormManager.Frm_Set_Fcs(Combo1[5]);
					return false;
				}
				else if (i == 2 || i == 17)
				{	// % Total Taxable Wages or tables
					var typeDescription = Combo1[1].Text.Substring(5);

					MBMessageBox.mbMsgBox("Unable to save. " + typeDescription + " calculations cannot use Calculation Method of '2 - % Total Taxable Wages' or '17 - Tables'.");
					FormManager.Frm_Set_Fcs(Combo1[3]);
					return false;
				}
			}
			else if (itm == 19)
			{
				if (tsx >= 1 && tsx <= 4 && i > 7)
				{
					var typeDescription = Combo1[1].Text.Substring(5);
					// Cutting at the first "(" keeps the text before it, trailing space included.
					// For example, "19 - Name (x)" becomes "Name (x)" after Substring(5), and then
					// "Name ".
					if (typeDescription.Contains("(")) //if description has open-parenthesis, then remove it to end of string--> for imputed income method types
						typeDescription = typeDescription.Substring(0, typeDescription.IndexOf("("));

					MBMessageBox.mbMsgBox("Unable to save. " + typeDescription + " calculations cannot use Max Type of 1, 2, 3 or 4 when the Calculation Method number is greater than 7.");
					FormManager.Frm_Set_Fcs(Combo1[5]);
					return false;
				}
				else if (i == 2 || i == 17)
				{	// % Total Taxable Wages or tables
					var typeDescription = Combo1[1].Text.Substring(5);
					if (typeDescription.Contains("(")) //if description has open-parenthesis, then remove it to end of string--> for imputed income method types
						typeDescription = typeDescription.Substring(0, typeDescription.IndexOf("("));

					MBMessageBox.mbMsgBox("Unable to save. " + typeDescription + " calculations cannot use Calculation Method of '2 - % Total Taxable Wages' or '17 - Tables'.");
					FormManager.Frm_Set_Fcs(Combo1[3]);
					return false;
				}
			}
			else if (itm == 20 || itm == 21)
			{	//State Paid Leave for Employee and Employer (2023.1)
				// For MasterBuilder, state paid leave checks the locality, state, method and Max
				// Type in that order. BookKeeping uses tax types 20 and 21 for the second CPP
				// contribution.
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					if (MBString.Str_Num_Val(Text1[16].Text) > 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. Tax localities cannot be entered on state tax calculations!");
						FormManager.Frm_Set_Fcs(Text1[16]);
						return false;
					}
					if (Text1[9].Text.Trim().Length == 0)
					{
						MBMessageBox.mbMsgBox("Unable to save. State tax calculations need to have a Tax State entered!");
						FormManager.Frm_Set_Fcs(Text1[9]);
						return false;
					}
					// Any method number above TotalWages is refused outright. Only methods 1 and
					// 2, plus 0 or negative values, reach the state-specific warnings.
					if (i > (int)E_CLC_METH.TotalWages)
					{
						MBMessageBox.mbMsgBox("Unable to save. State Paid Leave calculations need to use Calculation Method of '1 - % Gross Pay (unadjusted)' or '2 - % Total Taxable Wages'.");
						FormManager.Frm_Set_Fcs(Combo1[3]);
						return false;
					}
					if (Text1[9].Text == "CO")
					{
						//State of Colorado needs to use method 1 -- full wages
						if (i != (int)E_CLC_METH.Gross)
						{
							// These prompts only stop the save on an explicit No; any other answer
							// lets it continue with the current method.
							if (MBMessageBox.mbMsgBox("Warning: Beginning in January, 2024, Colorado FAMLI calculations need to use Calculation Method '1 - % Gross Pay (unadjusted)'.\n\nDo you want to save anyway?", 260) == (int)DialogResult.No)
							{
								FormManager.Frm_Set_Fcs(Combo1[3]);
								return false;
							}
						}
					}
					else
					{
						//All other states should use method 2
						if (i != (int)E_CLC_METH.TotalWages)
						{
							if (MBMessageBox.mbMsgBox("Warning: State Paid Leave calculations should use Calculation Method '2 - % Total Taxable Wages', except for Colorado.\n\nDo you want to save anyway?", 260) == (int)DialogResult.No)
							{
								FormManager.Frm_Set_Fcs(Combo1[3]);
								return false;
							}
						}
					}

					switch (tsx)
					{
						case 4:
							//Wages/Year is ok
							break;
						case 8:
							//Dollars/Year
							break;
						default:
							// The fixed-amount exception only applies to the employee calculation
							// (type 20) with Max Type 0 and the state exactly "WA"; everything
							// else reaching the default case is refused.
							if (itm == 20 && tsx == 0 && Text1[9].Text == "WA")
							{
								//WA Cares Fund uses a fixed amount
								if (Text1[19].Text != "5880")
								{
									if (MBMessageBox.mbMsgBox("Employee State Paid Leave calculations need to use Max Type of '4 - Wages/Year' or '8 - Dollars/Year' except for Washington state's Cares Fund.\n\nIs this calculation for Washington's Cares Fund?", 260) == (int)DialogResult.Yes)
									{
										Text1[19].Text = "5880";
									}
									else
									{	//Max Type for the Employee portion of State Paid Leave should be 4 or 8
										FormManager.Frm_Set_Fcs(Combo1[5]);
										return false;
									}
								}
							}
							else
							{
								MBMessageBox.mbMsgBox("Unable to save. State paid leave calculations need to use Max Type of 4, or 8.");
								FormManager.Frm_Set_Fcs(Combo1[5]);
								return false;
							}
							break;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{	//Alert when the wrong rate for the second contribution to the Canada Pension Plan is used for either the employee or employer calculation
					// BookKeeping compares the rate and the Default Max separately with the second
					// CPP values, so both reminders can appear in one save. Each one stops the
					// save unless the answer is Yes.
					if (MBString.Str_Num_Val(Text1[10].Text) != secondCPPTaxRate)
					{	//if not equal to the rate for the applicable tax year warn the user; but allow them to continue to save the calculation if they want to proceed anyways
						if (itm == 20)
							empPortion = "the employee's second contribution to the Canada Pension Plan";
						else if (itm == 21)
							empPortion = "the employer's second contribution to the Canada Pension Plan";

						suggestedRate = MBString.Str_Fmt_Cur(secondCPPTaxRate);

						if (MBMessageBox.mbMsgBox("Reminder: The rate for " + empPortion + " for the " + taxYear.ToString()
							+ " tax year is " + suggestedRate + "%.\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
						{	//if 'no' selected for this alert then return focus back to the Default rate that was entered by the user
							FormManager.Frm_Set_Fcs(Text1[10]);
							return false;
						}
					}
					if (MBString.Str_Num_Val(Text1[11].Text) != secondCPPMaxWage)
					{	//Alert when the Default Max differs from the expected maximum for the tax year
						if (itm == 20)
							empPortion = "The maximum pensionable earnings subject to the employee's second contribution to the Canada Pension Plan";
						else if (itm == 21)
							empPortion = "The maximum pensionable earnings subject to the employer's second contribution to the Canada Pension Plan";

						suggestedRate = MBString.Str_Fmt_Cur(secondCPPMaxWage);

						if (MBMessageBox.mbMsgBox("Reminder: " + empPortion + " for the " + taxYear.ToString() + " tax year is $" + suggestedRate + ".\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
						{	//if 'no' selected for this alert then return focus back to the Default Max that was entered by the user
							FormManager.Frm_Set_Fcs(Text1[11]);
							return false;
						}
					}
				}
			}
			else if (itm == 22 || itm == 23 || itm == 24)
			{ //State Sick Hours for Employee, Accrual and Employer (2023.1)
				if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder)
				{
					//For Max Type allow for "0 - None" For OR, and "10 - Hours/Annual" for MN
					switch (tsx)
					{
						// Case 0 has no statements and falls into case 10, so Max Types 0 and 10
						// share the state and rate checks.
						case 0:
							//None
						case 10:
							//Hours/Annual
							if (Text1[9].Text.Trim().Length == 0)
							{
								MBMessageBox.mbMsgBox("Unable to save. State Sick Hours calculations need to have a Tax State entered.");
								FormManager.Frm_Set_Fcs(Text1[9]);
								return false;
							}
							// Only tax type 22 needs a non-zero Default Rate; types 23 and 24 with
							// Max Type 0 or 10 only need the state.
							if (itm == 22 && MBString.Str_Num_Val(Text1[10].Text) == 0)
							{
								// Sick Hours Accrual calcs need to have a Default Rate
								MBMessageBox.mbMsgBox("Unable to save. Calculations for accruing state sick hours need to have a Default Rate entered.");
								FormManager.Frm_Set_Fcs(Text1[10]);
								return false;
							}
							break;
						default:
							//Anything else others than None or Hours/Annual for the Max Type I'll assume we don't allow for
							MBMessageBox.mbMsgBox("Unable to save. State Sick Hours calculations need to use Max Type '0 - None' or '10 - Hours/Annual'.");
							FormManager.Frm_Set_Fcs(Combo1[5]);
							return false;
					}
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.BookKeeping)
				{
					//Alert when the wrong rate for the second contribution to the Quebec Pension Plan is used for either the employee or employer calculation
					if (MBString.Str_Num_Val(Text1[10].Text) != secondQPPTaxRate)
					{	//if not equal to the rate for the applicable tax year warn the user; but allow them to continue to save the calculation if they want to proceed anyways
						if (itm == 22)
							empPortion = "the employee's second contribution to the Quebec Pension Plan";
						else if (itm == 23)
							empPortion = "the employer's second contribution to the Quebec Pension Plan";

						suggestedRate = MBString.Str_Fmt_Cur(secondQPPTaxRate);

						if (MBMessageBox.mbMsgBox("Reminder: The rate for " + empPortion + " for the " + taxYear.ToString()
							+ " tax year is " + suggestedRate + "%.\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
						{	//if 'no' selected for this alert then return focus back to the Default rate that was entered by the user
							FormManager.Frm_Set_Fcs(Text1[10]);
							return false;
						}
					}
					if (MBString.Str_Num_Val(Text1[11].Text) != secondQPPMaxWage)
					{	//Alert when the Default Max differs from the expected maximum for the tax year
						if (itm == 22)
							empPortion = "The maximum pensionable earnings subject to the employee's second contribution to the Quebec Pension Plan";
						else if (itm == 23)
							empPortion = "The maximum pensionable earnings subject to the employer's second contribution to the Quebec Pension Plan";

						suggestedRate = MBString.Str_Fmt_Cur(secondQPPMaxWage);

						if (MBMessageBox.mbMsgBox("Reminder: " + empPortion + " for the " + taxYear.ToString() + " tax year is $" + suggestedRate + ".\n\nDo you want to save?", 36, "") != (int)DialogResult.Yes)
						{	//if 'no' selected for this alert then return focus back to the Default Max that was entered by the user
							FormManager.Frm_Set_Fcs(Text1[11]);
							return false;
						}
					}
				}
			}
			else if (itm == 0)
			{
				// Tax type 0 follows the same Max Type and method rule as type 18, except that
				// only the Tables method is refused afterwards, not method 2.
				if (tsx >= 1 && tsx <= 4 && i > 7)
				{
					MBMessageBox.mbMsgBox("Unable to save. Calculations set to Tax Type of '0 - None' cannot use Max Type of 1, 2, 3 or 4 when the Calculation Method number is greater than 7.");
					FormManager.Frm_Set_Fcs(Combo1[5]);
					return false;
				}
				else if (i == (int)E_CLC_METH.Tables)
				{
					// tables
					MBMessageBox.mbMsgBox("Unable to save. Calculations set to Tax Type of '0 - None' cannot use Calculation Method of '17 - Tables'.");
					FormManager.Frm_Set_Fcs(Combo1[3]);
					return false;
				}
			}

			// This rule applies to every tax type: any text in Default Max, even text that parses
			// to 0, needs a non-zero Max Type.
			if (Text1[11].Text != "" && MBString.Str_Num_Val(Combo1[5].Text) == 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. A Default Maximum has been entered without a Max Type selected.");
				FormManager.Frm_Set_Fcs(Combo1[5]);
				return false;
			}

			// The opposite case, a Max Type with no Default Max, is only a warning, and it is
			// skipped for tax type 0. Only a No answer stops the save.
			if (itm > 0 && tsx > 0 && Text1[11].Text == "")
			{
				if (MBMessageBox.mbMsgBox("Warning: A Max Type is selected but there's no Default Max amount.\n\n"
					+ "If a maximum applies to this calculation, you should enter it in the Default Max.\n\n"
					+ "If a maximum does not apply to this calculation, you should select Max Type '0 - None'.\n\nDo you want to save anyway?", 260) == (int)DialogResult.No)
				{
					FormManager.Frm_Set_Fcs(Text1[11]);
					return false;
				}
			}

			// With Max Type 9 the Default Max works as a percentage, so anything above 99.99 is
			// refused. For example, 100 fails and 99.99 passes.
			if (MBString.Str_Num_Val(Text1[11].Text) > 99.99m && MBString.Str_Num_Val(Combo1[5].Text) == 9m)
			{
				// 9 - % Gross/Check
				MBMessageBox.mbMsgBox("Unable to save. Default Maximum needs to be less than 100.00 if Max Type  '9 - % Gross/Check' is selected.");
				FormManager.Frm_Set_Fcs(Text1[11]);
				return false;
			}

			// Combo1[2] value 2 ('Add to Gross') requires the credit account's acttyp in lgract to
			// be 1.
			if (MBString.Str_Num_Val(Combo1[2].Text) == 2)
			{
				k = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", MBString.Str_Num_Val(Text1[6].Text).ToString(),"recnum"));
				if (k != 1)
				{
					MBMessageBox.mbMsgBox("Unable to save. Calculations which have the type 'Add to Gross' need to credit the payroll checking account.");
					FormManager.Frm_Set_Fcs(Text1[6]);
					return false;
				}
			}

			// Any Combo1[2] value above 1 requires every visible account field Text1[2] to
			// Text1[5] to be filled. Reusing i as the index is fine because the method value is no
			// longer needed.
			if (MBString.Str_Num_Val(Combo1[2].Text) > 1)
			{
				for (i = 2; i <= 5; i++)
				{
					if (Text1[i].Visible)
					{
						if (Text1[i].Text.Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing ledger account!", 48);
							FormManager.Frm_Set_Fcs(Text1[i]);
							return false;
						}
					}
				}
			}

			// now validate for all the subaccounting required fields
			for (i = 2; i <= 6; i++)
			{
				// Each visible account field Text1[2] to Text1[6] is looked up in lgract. An
				// account type of 3 is refused, as is any match with one of the seven dedicated
				// accounts in LedgerProps.LgrDed.
				if (Text1[i].Visible)
				{
					si = MBString.Str_Num_Val(Text1[i].Text);
					k = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", si.ToString(), "recnum"));
					if (k == 3)
					{
						MBMessageBox.mbMsgBox("Unable to save. The ledger account you entered is not valid. Posting accounts are not allowed in the WIP range.");
						FormManager.Frm_Set_Fcs(Text1[i]);
						return false;
					}
					for (lk8 = 1; lk8 <= 7; lk8++)
					{
						// The si > 0 guard keeps a blank field, which parses to 0, from matching
						// an unset dedicated-account slot.
						if (si > 0 && si == LedgerProps.LgrDed[lk8])
						{
							MBMessageBox.mbMsgBox("Unable to save. The ledger account you entered is not valid. (Unable to use this dedicated account.)");
							FormManager.Frm_Set_Fcs(Text1[i]);
							return false;
						}
					}
				}
			}

			taxratevalue = MBString.Str_Num_Val(Text1[6].Text);
			//The subaccount flag for this account
			k = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", taxratevalue.ToString(), "recnum"));
			// k is now the subact flag of the credit account. A save passes with a subaccounted
			// account and exactly one of an explicit subaccount (Text1[8]) or 'Emp# as Subaccount'
			// (Check1[12]), or with a plain account and neither. The four branches refuse the
			// other combinations.
			if (k > 0 && MBString.Str_Num_Val(Text1[8].Text) > 0 && Check1[12].CheckState == CheckState.Checked)
			{
				/* If EmpNo as Subact */
				MBMessageBox.mbMsgBox("Unable to save. A Credit Subaccount is not allowed when using 'Emp# as Subaccount'.");
				FormManager.Frm_Set_Fcs(Text1[8]);
				return false;
			}
			else if (k > 0 && MBString.Str_Num_Val(Text1[8].Text) == 0 && this.Check1[12].CheckState == CheckState.Unchecked)
			{
				/* If EmpNo as Subact */
				MBMessageBox.mbMsgBox("Unable to save. Missing subaccount selection for the Credit Account!");
				FormManager.Frm_Set_Fcs(Text1[8]);
				return false;
			}
			else if (k == 0 && this.Check1[12].CheckState == CheckState.Checked)
			{
				MBMessageBox.mbMsgBox("Unable to save. Subaccounts not allowed for the selected Credit Account!");
				FormManager.Frm_Set_Fcs(Check1[12]);
				return false;
			}
			else if (k == 0 && MBString.Str_Num_Val(Text1[8].Text) != 0)
			{
				MBMessageBox.mbMsgBox("Unable to save. Subaccounts not allowed for the selected Credit Account!");
				FormManager.Frm_Set_Fcs(Text1[8]);
				return false;
			}

			// If explicit subaccount number, verify it exists
			if (MBString.Str_Num_Val(Text1[8].Text) > 0)
			{
				// CtlAct is set again to the credit account, and the subaccount must exist in
				// lgrsub with that record number and with ctract equal to the credit account.
				GlobalConstants.CtlAct = taxratevalue.ToString();
				taxratevalue = MBString.Str_Num_Val(Text1[8].Text);
				string subActRecNum = taxratevalue.ToString();
				var searchParams = new Dictionary<string, string>();
				searchParams.Add("recnum", subActRecNum);
				searchParams.Add("ctract", GlobalConstants.CtlAct);
				if (!MiddleMan.RecordExists(connection, "lgrsub", searchParams))
				{
					MBMessageBox.mbMsgBox("Unable to save. The subaccount you entered does not exist!");
					FormManager.Frm_Set_Fcs(Text1[8]);
					return false;
				}
			}

			// Series of messages/warnings for particular types of calculations

			// This one reminds employers to take any changes to the employee records when they save changes to
			// the rate or maximum for a tax/deduction that applies to the whole company
			if (NoRmnd == 0 && Text1[0].Text != "" && Changes == -1)
			{
				// This runs only while NoRmnd is 0, the record number is filled in and Changes is
				// -1. It fires when the rate or the max differs from ExRte or ExMax. It only
				// informs and does not stop the save, and setting NoRmnd to -1 keeps it from
				// repeating while that flag stays set.
				if (MBString.Str_Num_Val(Text1[10].Text) != ExRte
					|| MBString.Str_Num_Val(Text1[11].Text) != ExMax)
				{
					MBMessageBox.mbMsgBox("Reminder: Use the 'Options' menu to update Rate/Maximum change(s) to employee records!", 64);
					NoRmnd = -1;
				}
			}

			// Reached only when every check passed and every prompt was accepted, so the result is
			// true here.
			return functionReturnValue;
		}
		#endregion

		#region Data


		#endregion

		#region Utilities


		#endregion

	}
}
