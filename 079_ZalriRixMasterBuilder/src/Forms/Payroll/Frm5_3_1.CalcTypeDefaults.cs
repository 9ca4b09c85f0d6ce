/*
 * Sets up the payroll calculation form as the user leaves one of the first three Combo1
 * drop-downs: the tax type (Combo1[1]), the tax class (Combo1[2]) and the calculation method
 * (Combo1[3]). Leaving any other combo does nothing. The tax-type branch fills preset rates and
 * limits and locks or unlocks fields for the product edition, then disables Combo1[1], so it runs
 * once per type choice. The class branch disables Combo1[2] in the same way for classes 1 to 4.
 * The method branch can be entered again, and for a United States type 7 entry it checks the
 * method and may open a dialog to pick a special calculation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_3_1 : VbxForm
	{
		/// <summary>
		/// Shared Leave handler for the Combo1 control array. The sender's position in the array
		/// picks the branch. Its only outputs are changes to the form's controls: texts, selected
		/// indexes, check states, Enabled flags and background colours, plus calls to Set_Subj,
		/// Set_Acts and the focus helper. Nothing it changes is undone here, so a later branch sees
		/// what an earlier leave left behind.
		/// </summary>
		private void Combo1_Leave(object eventSender, EventArgs eventArgs)
		{
			// All three start at zero and are set only in the branch that reads them: calcMethod
			// in the method branch, taxClass in the class branch, taxType in the class and type
			// branches.
			int calcMethod = 0;
			int taxClass = 0;
			int taxType = 0;
			// Array.IndexOf returns -1 when the sender is not one of the Combo1 elements. That
			// value fails all three index tests below and reaches the plain return, so the event
			// is ignored.
			int index = Array.IndexOf(Combo1, eventSender);
			// The tests are nested in reverse. Index 3 is handled innermost, index 2 after that
			// block, and index 1 at the bottom of the method. Index 0, indexes from 4 up and -1
			// all return without changing anything.
			if (index != 1)
			{
				if (index != 2)
				{
					if (index == 3)
					{
						// Str_Num_Val returns a decimal, and the cast to int drops any fractional
						// part. Text such as "17 - Tables" from the message below gives 17 here.
						calcMethod = (int)MBString.Str_Num_Val(Combo1[3].Text);
						// This switch sets the enabled state of Check1[10] and Combo1[4] on every
						// pass through the method branch. The state is set again on each leave, so
						// changing the method undoes the previous choice's settings.
						switch (calcMethod)
						{
						// For these six methods both Check1[10] and Combo1[4] are off.
						case 2:
						case 6:
						case 10:
						case 11:
						case 17:
						case 18:
							Check1[10].Enabled = false;
							Combo1[4].Enabled = false;
							break;
						// Method 7 is the only one that enables Combo1[4]. The Frm_Set_Fcs call on
						// Combo1[4] sends the user straight to it next.
						case 7:
							Combo1[4].Enabled = true;
							Check1[10].Enabled = true;
							FormManager.Frm_Set_Fcs(Combo1[4]);
							break;
						// Any other method, including 0 from blank or non-numeric text, keeps
						// Check1[10] usable but turns Combo1[4] off.
						default:
							Combo1[4].Enabled = false;
							Check1[10].Enabled = true;
							break;
						}
						// The extra checks run only in the United States edition and only when the
						// tax type combo reads 7. The comparison uses the numeric value of the
						// type's text, not its SelectedIndex.
						if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates && MBString.Str_Num_Val(Combo1[1].Text) == 7m)
						{
							// A SystemColors.Window background on Text1[9] marks it as still
							// editable. Each special-tax branch below recolours it to the security
							// colour or the form's BackColor. Provided those colours differ from
							// Window, leaving the method combo again on method 2 does not bring
							// the prompt back.
							if (calcMethod == 2 && Text1[9].BackColor == SystemColors.Window)
							{
								// Only an OK result from this message opens the
								// special-calculation selector. Any other result takes the else
								// branch, which resets the method.
								if (MBMessageBox.mbMsgBox("State Income Tax calculations should use '17 - Tables' for the Calculation Method, except for certain special taxes, such as the Oregon Statewide Transit Tax or the Vermont Child Care Contribution tax.\n\nIf you are entering a calculation for a special state income tax, click OK and then select that tax in the dialog that appears next.", 1) == MBMessageBox.mbOK)
								{
									// If the dialog is cancelled, or does not have exactly one
									// item selected, this stays empty and the switch below falls
									// to its default reset.
									string specialCalculation = string.Empty;
									// The using block disposes the selector dialog before the
									// switch below changes any field.
									using (ListViewForm selector = CreateSpecialCalculationSelector())
									{
										if (selector.ShowDialog() == DialogResult.OK && selector.List1.SelectedItems.Count == 1)
										{
											// The selected item's Tag holds the key that the
											// switch matches. The item's text is never read.
											specialCalculation = selector.List1.SelectedItems[0].Tag.ToString();
										}
									}
									// Each recognised key locks Text1[9] to a state code, opens
									// Text1[10] for editing and loads a preset rate into it,
									// formatted to four decimals, and writes a fixed code into
									// Text1[19]. An unrecognised key is treated the same as no
									// choice.
									switch (specialCalculation)
									{
									case "OR_STT":
										Text1[9].Text = "OR";
										// This colour rule is used throughout: a control with
										// HasSecurity gets
										// GlobalConstants.BackColorForControlsWithSecurity, and
										// otherwise gets the form's BackColor for a locked look or
										// SystemColors.Window for an editable look.
										Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
										Text1[10].Enabled = true;
										Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
										Text1[10].Text = MBString.Str_Fmt_Num(oregonStatewideTransitTaxRate, 4);
										Text1[19].Text = "5666";
										break;
									// The two Vermont keys write the same state code and differ in
									// the rate field they load and in the Text1[19] code they
									// write.
									case "VT_CCC_DEDUCT":
										Text1[9].Text = "VT";
										Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
										Text1[10].Enabled = true;
										Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
										Text1[10].Text = MBString.Str_Fmt_Num(vermontChildCareContribution_EmployeeRate, 4);
										Text1[19].Text = "5995";
										break;
									// This key also reopens Text1[2] to Text1[5], calls
									// Set_Subj(0), enables Check1[11] and clears it, and sets the
									// class combo to index 2, which is what the employer-rate
									// types below also select.
									case "VT_CCC_COST":
										Text1[9].Text = "VT";
										Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
										Text1[10].Enabled = true;
										Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
										Text1[10].Text = MBString.Str_Fmt_Num(vermontChildCareContribution_EmployerRate, 4);
										Text1[19].Text = "5996";
										Text1[3].BackColor = (Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
										Text1[3].Enabled = true;
										Text1[2].BackColor = (Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
										Text1[2].Enabled = true;
										Text1[4].BackColor = (Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
										Text1[4].Enabled = true;
										Text1[5].BackColor = (Text1[5].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
										Text1[5].Enabled = true;
										Set_Subj(0);
										Check1[11].Enabled = true;
										Check1[11].Checked = false;
										// The focus call comes before the class combo's
										// SelectedIndex is set. The last visible change is
										// therefore the class index, while Text1[3] is the
										// requested focus target.
										FormManager.Frm_Set_Fcs(Text1[3]);
										Combo1[2].SelectedIndex = 2;
										break;
									// The reset clears Text1[19], moves the method combo to index
									// 16 and returns focus to it, so the user must pick a method
									// again. The else branch below does the same when the message
									// is not accepted with OK.
									default:
										Text1[19].Text = string.Empty;
										Combo1[3].SelectedIndex = 16;
										FormManager.Frm_Set_Fcs(Combo1[3]);
										break;
									}
								}
								else
								{
									Text1[19].Text = string.Empty;
									Combo1[3].SelectedIndex = 16;
									FormManager.Frm_Set_Fcs(Combo1[3]);
								}
							}
							// This test uses calcMethod as read on entry, not the method combo as
							// it may have just been reset. Example: method 2 followed by a
							// cancelled selector sets index 16 above, but calcMethod is still 2,
							// so this second message does not appear.
							if (calcMethod != 2 && calcMethod != 17)
							{
								MBMessageBox.mbMsgBox("Only Calculation Methods of '17 - Tables' or '2 - % Total Taxable Wages' are allowed for State Income Tax calculations.");
								FormManager.Frm_Set_Fcs(Combo1[3]);
							}
						}
						// Both returns end the method branch, so the class and type code below
						// never runs for index 3.
						return;
					}
					return;
				}
				// The class branch acts only while Combo1[2] is enabled. Classes 1 to 4 disable
				// it, so each later leave of the class combo returns at once. Any other class
				// leaves it enabled and changes nothing.
				if (Combo1[2].Enabled)
				{
					// Both values are read from the combos' text at the moment of leaving. taxType
					// is read here for the Check1[15] rule in classes 2 and 4.
					taxClass = (int)MBString.Str_Num_Val(Combo1[2].Text);
					taxType = (int)MBString.Str_Num_Val(Combo1[1].Text);
					switch (taxClass)
					{
					case 1:
						Combo1[2].Enabled = false;
						// Class 1 tests the tax type combo's SelectedIndex, not its numeric text.
						// Positions 10, 11 and 13 get Set_Subj(1) instead of having all ten boxes
						// Check1[0] to Check1[9] ticked.
						if (Combo1[1].SelectedIndex == 10 || Combo1[1].SelectedIndex == 11 || Combo1[1].SelectedIndex == 13)
						{
							Set_Subj(1);
						}
						else
						{
							for (int i = 0; i <= 9; i++)
							{
								Check1[i].CheckState = CheckState.Checked;
							}
						}
						// Classes 1, 2 and 4 leave Check1[11] ticked and locked.
						Check1[11].CheckState = CheckState.Checked;
						Check1[11].Enabled = false;
						// Check1[14] is ticked only if an earlier step left it enabled. It keeps
						// its Enabled state in class 1, while classes 2, 3 and 4 disable it.
						if (Check1[14].Enabled)
						{
							Check1[14].CheckState = CheckState.Checked;
						}
						// Only class 1 calls Set_Acts in this branch.
						Set_Acts();
						return;
					// Classes 2 and 4 run the same statements.
					case 2:
						Combo1[2].Enabled = false;
						for (int i = 0; i <= 9; i++)
						{
							Check1[i].CheckState = CheckState.Checked;
						}
						Check1[11].CheckState = CheckState.Checked;
						Check1[11].Enabled = false;
						Check1[14].Enabled = false;
						// Check1[15] stays usable only for tax type 0. Any other type value
						// disables it.
						Check1[15].Enabled = (taxType == 0);
						return;
					// Class 3 calls Set_Subj(0) instead of ticking Check1[0] to Check1[9], and
					// leaves Check1[11] as it was.
					case 3:
						Combo1[2].Enabled = false;
						Set_Subj(0);
						Check1[14].Enabled = false;
						// The recolouring of Text1[12] and Text1[13] is skipped when the type
						// reads 0. These two lines take the colour from the form found through
						// FindForm rather than from this form's own BackColor property.
						if (MBString.Str_Num_Val(Combo1[1].Text) != 0m)
						{
							Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[12].FindForm().BackColor);
							Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[13].FindForm().BackColor);
							return;
						}
						return;
					case 4:
						Combo1[2].Enabled = false;
						for (int i = 0; i <= 9; i++)
						{
							Check1[i].CheckState = CheckState.Checked;
						}
						Check1[11].CheckState = CheckState.Checked;
						Check1[11].Enabled = false;
						Check1[14].Enabled = false;
						Check1[15].Enabled = (taxType == 0);
						return;
					}
				}
				return;
			}
			// Once a type has been applied, Combo1[1] is disabled, so this early return keeps the
			// presets from being applied a second time over fields the user may have edited.
			if (!Combo1[1].Enabled)
			{
				return;
			}
			// Each case below stands for one numeric tax type. A value with no case, such as 25 or
			// a negative number, changes nothing and leaves Combo1[1] enabled.
			taxType = (int)MBString.Str_Num_Val(Combo1[1].Text);
			switch (taxType)
			{
			// Type 0 only unlocks the class combo, sends the user to it and locks the type. The
			// text test keeps a blank combo from doing this, and in that case everything stays as
			// it was.
			case 0:
				if (Combo1[1].Text != "")
				{
					Combo1[2].Enabled = true;
					FormManager.Frm_Set_Fcs(Combo1[2]);
					Combo1[1].Enabled = false;
					return;
				}
				return;
			// Types 1 and 2 read rate and maximum-wage fields chosen by edition. Any edition other
			// than United States or Canada skips both blocks and gets only the shared locking
			// below.
			case 1:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Combo1[3].SelectedIndex = 1;
				Combo1[3].Enabled = false;
				// Both editions select method index 1 and lock the method combo. Canada also locks
				// Combo1[5], while the United States edition leaves it usable.
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employeeSocialSecurityTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employeeSocialSecurityMaxWage);
					Combo1[5].SelectedIndex = 4;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employeeCPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employeeCPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
				}
				// Types 1, 2 and 8, whose rate fields are named for employees, pair class index 0
				// with Set_Subj(1) and then call Set_Acts. Their employer-named partners, types 3,
				// 4 and 9, pair class index 2 with Set_Subj(0) and skip Set_Acts.
				Set_Subj(1);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				// The colour changes and the Enabled flags below are separate steps: some controls
				// in this handler are recoloured without being disabled, and some the other way
				// round.
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[9].Enabled = false;
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				Set_Acts();
				return;
			case 2:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Combo1[3].SelectedIndex = 1;
				Combo1[3].Enabled = false;
				// In the United States edition only a rate is loaded here, with no maximum wage.
				// Combo1[5] is locked at index 0 and Text1[9] is disabled. Canada loads both
				// values and enables Text1[9].
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employeeMedicareTaxRate, 4);
					Combo1[5].SelectedIndex = 0;
					Combo1[5].Enabled = false;
					Text1[9].Enabled = false;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employeeEITaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employeeEIMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].Enabled = true;
				}
				Set_Subj(1);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				Set_Acts();
				return;
			// This case mirrors type 1 with the employer fields, class index 2 and Set_Subj(0),
			// and makes no Set_Acts call.
			case 3:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 2;
				Combo1[3].SelectedIndex = 1;
				Combo1[3].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employerSocialSecurityTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employerSocialSecurityMaxWage);
					Combo1[5].SelectedIndex = 4;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employerCPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employerCPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
				}
				Set_Subj(0);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[9].Enabled = false;
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				return;
			// This case mirrors type 2 with the employer fields and makes no Set_Acts call.
			case 4:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 2;
				Combo1[3].SelectedIndex = 1;
				Combo1[3].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employerMedicareTaxRate, 4);
					Combo1[5].SelectedIndex = 0;
					Combo1[5].Enabled = false;
					Text1[9].Enabled = false;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employerEITaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employerEIMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].Enabled = true;
				}
				Set_Subj(0);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				return;
			// This type takes no edition-specific values. It selects method index 16, locks the
			// method and Combo1[5], and locks the rate and limit fields Text1[10] and Text1[11]
			// along with the others.
			case 5:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Combo1[3].SelectedIndex = 16;
				Combo1[3].Enabled = false;
				Combo1[5].SelectedIndex = 0;
				Combo1[5].Enabled = false;
				Set_Subj(1);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[11].BackColor = (Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[10].Enabled = false;
				Text1[11].Enabled = false;
				Text1[9].Enabled = false;
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				Set_Acts();
				return;
			// Unlike the earlier types, this one leaves the method combo enabled in Canada and
			// disables the class combo there instead. The United States edition does the opposite.
			case 6:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 2;
				Combo1[3].SelectedIndex = 1;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[3].Enabled = false;
					// These are fixed text values already written in the four-decimal rate and
					// currency forms that Str_Fmt_Num and Str_Fmt_Cur produce for the other types.
					// No rate field is read.
					Text1[10].Text = "0.8000";
					Text1[11].Text = "7,000.00";
					Combo1[5].SelectedIndex = 4;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					// Canada clears Text1[11], Text1[8] and Text1[18] and gives them the locked
					// colour. The Text1[18] Enabled state is left alone.
					Combo1[2].Enabled = false;
					Combo1[5].SelectedIndex = 0;
					Combo1[5].Enabled = false;
					Text1[11].Text = string.Empty;
					Text1[11].BackColor = (Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[8].Text = string.Empty;
					Text1[8].BackColor = (Text1[8].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[18].Text = string.Empty;
					Text1[18].BackColor = (Text1[18].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					// Both boxes are ticked here, and the shared lines below then disable
					// Check1[12] and Check1[14]. In Canada they end up ticked and locked. In the
					// United States edition they keep their previous check state and are disabled.
					Check1[12].CheckState = CheckState.Checked;
					Check1[14].CheckState = CheckState.Checked;
				}
				Set_Subj(0);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[9].Enabled = false;
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				return;
			// This type matches type 5 except that the method combo stays enabled at index 16 and
			// Text1[9] is not locked. Leaving the method combo later runs the United States type 7
			// checks in the method branch.
			case 7:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Combo1[3].SelectedIndex = 16;
				Combo1[5].SelectedIndex = 0;
				Combo1[5].Enabled = false;
				Set_Subj(1);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[11].BackColor = (Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[10].Enabled = false;
				Text1[11].Enabled = false;
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				Set_Acts();
				return;
			// In the United States edition this type sets no rate. It only ticks Check1[13] and
			// selects Combo1[5] index 4. Canada loads its own rate and limit and fixes Text1[9] to
			// "QC".
			case 8:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Combo1[3].SelectedIndex = 1;
				Combo1[3].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					// Check1[13] is ticked only inside the edition blocks here. There is no shared
					// tick after them as in types 1 to 7.
					Check1[13].CheckState = CheckState.Checked;
					Combo1[5].SelectedIndex = 4;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employeeQPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employeeQPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].Text = "QC";
					Text1[9].Enabled = false;
				}
				Set_Subj(1);
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[18].Enabled = false;
				Set_Acts();
				return;
			// This case is the employer-side partner of type 8, with class index 2, Set_Subj(0)
			// and no Set_Acts call.
			case 9:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 2;
				Combo1[3].SelectedIndex = 1;
				Combo1[3].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Check1[13].CheckState = CheckState.Checked;
					Combo1[5].SelectedIndex = 4;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Text1[10].Text = MBString.Str_Fmt_Num(employerQPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employerQPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].Text = "QC";
					Text1[9].Enabled = false;
				}
				Set_Subj(0);
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[18].Enabled = false;
				return;
			// Class index 0 is preselected in both editions. The United States edition then
			// re-enables the class combo and focuses it, so the class branch above runs when it is
			// left. Canada does not enable it here.
			case 10:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = false;
					Combo1[4].Enabled = false;
					Combo1[5].SelectedIndex = 4;
					Check1[13].CheckState = CheckState.Checked;
					Combo1[2].Enabled = true;
					FormManager.Frm_Set_Fcs(Combo1[2]);
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					// Canada selects method index 10 without locking it, enables Combo1[7] and
					// ticks Check1[14]. The shared line below then disables Check1[14], so it
					// stays ticked but locked.
					Combo1[3].SelectedIndex = 10;
					Text1[9].Text = "QC";
					Text1[9].Enabled = false;
					Combo1[7].Enabled = true;
					Check1[14].CheckState = CheckState.Checked;
					Set_Subj(1);
					Set_Acts();
				}
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[18].Enabled = false;
				return;
			// This case enables the class combo at index 2 before any edition check, so it stays
			// choosable in the United States edition. Canada disables it again together with the
			// method combo and the rate field.
			case 11:
				Combo1[2].Enabled = true;
				Combo1[2].SelectedIndex = 2;
				Combo1[1].Enabled = false;
				Combo1[3].SelectedIndex = 16;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Combo1[2].Enabled = false;
					Combo1[3].Enabled = false;
					Text1[10].Enabled = false;
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Set_Subj(0);
				}
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				return;
			// Class and method choices depend on the edition. The United States edition locks
			// method index 16 with Set_Subj(0) and no Set_Acts call. Canada loads the employee
			// rate and maximum into the rate and limit fields with Combo1[5] at index 8.
			case 12:
				Combo1[1].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[2].SelectedIndex = 2;
					Combo1[3].SelectedIndex = 16;
					Combo1[3].Enabled = false;
					Combo1[5].SelectedIndex = 0;
					Check1[13].CheckState = CheckState.Checked;
					Set_Subj(0);
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Combo1[2].SelectedIndex = 0;
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = false;
					// The maximum value is read from a field whose name ends in MaxDollars rather
					// than MaxWage, and is formatted as currency in the same way.
					Text1[10].Text = MBString.Str_Fmt_Num(employeePPIPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employeePPIPMaxDollars);
					Combo1[5].SelectedIndex = 8;
					Combo1[5].Enabled = false;
					Text1[9].Text = "QC";
					Set_Subj(1);
					Set_Acts();
				}
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				return;
			// Combo1[1] is disabled only inside the two edition blocks. Any other edition leaves
			// the type combo enabled, so this case runs again on the next leave.
			case 13:
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[2].Enabled = true;
					FormManager.Frm_Set_Fcs(Combo1[2]);
					Combo1[1].Enabled = false;
					Combo1[2].SelectedIndex = 0;
					Combo1[3].SelectedIndex = 16;
					Combo1[5].SelectedIndex = 0;
					Check1[13].CheckState = CheckState.Checked;
					Check1[14].Enabled = false;
					Label1[3].Enabled = true;
					Text1[9].Enabled = false;
					// The connection is opened only to work out whether Check1[16] can be used,
					// and the using block disposes it right after the query.
					// HasElectiveDeferralCalcSubjectToLocalIncomeTax must accept a Connection and
					// return a bool for this assignment.
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Check1[16].Enabled = this.HasElectiveDeferralCalcSubjectToLocalIncomeTax(connection);
					}
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Combo1[1].Enabled = false;
					Combo1[2].SelectedIndex = 2;
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = false;
					Text1[10].Text = MBString.Str_Fmt_Num(employerPPIPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(employerPPIPMaxDollars);
					Combo1[5].SelectedIndex = 8;
					Combo1[5].Enabled = false;
					Text1[9].Text = "QC";
					Check1[14].Enabled = false;
					Check1[16].Enabled = false;
					Set_Subj(0);
				}
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				// Text1[7], Text1[14] and Text1[16] get the editable Window look here. Text1[12],
				// Text1[13] and Text1[17] get the locked look and the first two are disabled.
				Text1[7].BackColor = (Text1[7].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
				Text1[14].BackColor = (Text1[14].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				return;
			// This type is fixed in every edition: method index 10 and Combo1[5] index 0, both
			// locked, with Check1[12] and Check1[14] ticked. Check1[14] is then locked, while
			// Check1[12] stays enabled here.
			case 14:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Combo1[3].SelectedIndex = 10;
				Combo1[3].Enabled = false;
				Combo1[5].SelectedIndex = 0;
				Combo1[5].Enabled = false;
				Check1[12].CheckState = CheckState.Checked;
				Check1[14].CheckState = CheckState.Checked;
				Check1[14].Enabled = false;
				Set_Subj(1);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[14].Enabled = false;
				Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[11].BackColor = (Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[10].Enabled = false;
				Text1[11].Enabled = false;
				Text1[9].Enabled = false;
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				Set_Acts();
				return;
			// This type selects class index 1 and method index 9, locks both, and ticks and locks
			// Check1[11]. It does not call Set_Acts.
			case 15:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 1;
				Combo1[3].SelectedIndex = 9;
				Combo1[3].Enabled = false;
				Combo1[5].SelectedIndex = 0;
				Combo1[5].Enabled = false;
				Check1[11].CheckState = CheckState.Checked;
				Check1[11].Enabled = false;
				Set_Subj(0);
				Check1[13].CheckState = CheckState.Checked;
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[11].BackColor = (Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[10].Enabled = false;
				Text1[11].Enabled = false;
				Text1[9].Enabled = false;
				Text1[12].Enabled = false;
				Text1[13].Enabled = false;
				Text1[18].Enabled = false;
				return;
			// Shared settings come first: class index 0, Check1[11] ticked and locked, Check1[12]
			// ticked, Text1[9] locked. The edition blocks then choose a Set_Subj mode, and
			// Set_Acts runs last for every edition.
			case 16:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[11].CheckState = CheckState.Checked;
				Check1[11].Enabled = false;
				Check1[12].CheckState = CheckState.Checked;
				// This line and its copies in types 17 and 18 take Text1[9]'s colour from the form
				// returned by FindForm, not from this form's BackColor property.
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[9].FindForm().BackColor);
				Text1[9].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[3].SelectedIndex = 10;
					Combo1[3].Enabled = false;
					Combo1[4].Enabled = false;
					Combo1[5].SelectedIndex = 8;
					Combo1[5].Enabled = false;
					// The United States edition uses Set_Subj(2) and writes "10" into Text1[12].
					// Type 17 uses the same mode with "9", and type 19 uses Set_Subj(3) with "12".
					Set_Subj(2);
					Text1[12].Text = "10";
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Set_Subj(4);
					Text1[18].Enabled = false;
				}
				Set_Acts();
				return;
			// Combo1[4] is locked before the edition check. The class index is chosen per edition:
			// 1 for the United States, with method index 17 locked, and 0 for Canada.
			case 17:
				Combo1[1].Enabled = false;
				Combo1[4].Enabled = false;
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[11].CheckState = CheckState.Checked;
				Check1[11].Enabled = false;
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[9].FindForm().BackColor);
				Text1[9].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[2].SelectedIndex = 1;
					Combo1[3].SelectedIndex = 17;
					Combo1[3].Enabled = false;
					Combo1[5].SelectedIndex = 0;
					Combo1[5].Enabled = false;
					Set_Subj(2);
					Text1[12].Text = "9";
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Combo1[2].SelectedIndex = 0;
					Set_Subj(4);
					// Only Canada calls Set_Acts in this case.
					Set_Acts();
					Check1[14].CheckState = CheckState.Checked;
					Text1[18].Enabled = false;
				}
				return;
			// The United States edition leaves both the class combo and the method combo enabled,
			// at class index 2 and method index 7, with Combo1[8] set to index 2. Leaving the
			// method combo later runs the method branch on whatever method is then chosen.
			case 18:
				Combo1[1].Enabled = false;
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : Text1[9].FindForm().BackColor);
				Text1[9].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[2].SelectedIndex = 2;
					Combo1[3].SelectedIndex = 7;
					Combo1[5].SelectedIndex = 0;
					Set_Subj(0);
					Combo1[8].SelectedIndex = 2;
					Check1[14].Enabled = false;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					// Canada locks class index 0 and Combo1[8] index 0, ticks and locks
					// Check1[14], and opens Check1[15].
					Combo1[2].SelectedIndex = 0;
					Combo1[2].Enabled = false;
					Set_Subj(4);
					Set_Acts();
					Combo1[8].SelectedIndex = 0;
					Combo1[8].Enabled = false;
					Check1[14].CheckState = CheckState.Checked;
					Check1[14].Enabled = false;
					Text1[18].Enabled = false;
					Check1[15].Enabled = true;
				}
				return;
			// Set_Acts runs before the edition split here, unlike most cases, where it runs last.
			// Combo1[3] and Combo1[5] are not touched by this case.
			case 19:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Check1[14].CheckState = CheckState.Checked;
				Set_Acts();
				Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Combo1[8].Enabled = false;
				Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
				Text1[9].Enabled = false;
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Set_Subj(3);
					Text1[12].Text = "12";
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					// Canada uses Set_Subj(4), the same mode as types 16 to 18, and enables
					// Check1[15].
					Set_Subj(4);
					Text1[18].Enabled = false;
					Check1[15].Enabled = true;
				}
				return;
			// Types 20 and 21 share their structure and differ in class index (0 or 2) and
			// Set_Subj mode (1 or 0), and only type 20 calls Set_Acts. The United States edition
			// keeps method index 1 enabled. Canada locks it and loads the second-CPP rate and
			// maximum.
			case 20:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 0;
				Check1[13].CheckState = CheckState.Checked;
				Set_Subj(1);
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = true;
					Combo1[5].SelectedIndex = 4;
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[18].Enabled = false;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = false;
					Text1[10].Text = MBString.Str_Fmt_Num(secondCPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(secondCPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[9].Enabled = false;
					Text1[12].Enabled = false;
					Text1[13].Enabled = false;
					Text1[18].Enabled = false;
				}
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				Set_Acts();
				return;
			// Canada loads the same second-CPP rate and maximum here as in type 20. Only the class
			// index and the Set_Subj mode differ.
			case 21:
				Combo1[1].Enabled = false;
				Combo1[2].SelectedIndex = 2;
				Check1[13].CheckState = CheckState.Checked;
				Set_Subj(0);
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = true;
					Combo1[5].SelectedIndex = 4;
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[18].Enabled = false;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = false;
					Text1[10].Text = MBString.Str_Fmt_Num(secondCPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(secondCPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[9].Enabled = false;
					Text1[12].Enabled = false;
					Text1[13].Enabled = false;
					Text1[18].Enabled = false;
				}
				Combo1[4].Enabled = false;
				Combo1[8].Enabled = false;
				Check1[10].Enabled = false;
				Check1[12].Enabled = false;
				Check1[14].Enabled = false;
				return;
			// Types 22 to 24 have United States blocks that open the state sick hours panel, lock
			// class index 4 and the method combo, clear and disable Text1[6] and Text1[8], and
			// leave Check1[11] and Check1[13] ticked and enabled. In Canada types 22 and 23 load
			// the second-QPP values and lock Text1[9] to "QC".
			case 22:
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					// The panel is shown before any field is set, so the controls changed below
					// may include the panel's fields Text1[21] to Text1[23] and Check1[17].
					ShowStateSickHoursPanel();
					Combo1[1].Enabled = false;
					Combo1[2].SelectedIndex = 4;
					Combo1[2].Enabled = false;
					Combo1[3].SelectedIndex = 18;
					Combo1[3].Enabled = false;
					Combo1[4].Enabled = false;
					// Types 22 and 23 leave Combo1[5] enabled at index 10. Type 24 locks it at
					// index 0.
					Combo1[5].SelectedIndex = 10;
					Text1[21].BackColor = (Text1[21].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					// Type 22 is the only one of the three that enables Check1[17], and it makes
					// no focus call at the end.
					Check1[17].Enabled = true;
					Text1[23].BackColor = (Text1[23].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Set_Subj(0);
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].Enabled = false;
					Text1[13].Enabled = false;
					Text1[18].Enabled = false;
					Combo1[8].Enabled = false;
					Check1[10].Enabled = false;
					Check1[11].Enabled = true;
					Check1[11].Checked = true;
					Check1[13].Enabled = true;
					Check1[13].Checked = true;
					Check1[14].Enabled = false;
					Set_Acts();
					Text1[6].Text = "";
					Text1[6].Enabled = false;
					Text1[8].Text = "";
					Text1[8].Enabled = false;
					Check1[12].Enabled = false;
					return;
				}
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					Combo1[1].Enabled = false;
					Combo1[2].SelectedIndex = 0;
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = false;
					Check1[13].CheckState = CheckState.Checked;
					Set_Subj(1);
					Text1[10].Text = MBString.Str_Fmt_Num(secondQPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(secondQPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].Text = "QC";
					Text1[9].Enabled = false;
					Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].Enabled = false;
					Text1[13].Enabled = false;
					Text1[18].Enabled = false;
					Combo1[4].Enabled = false;
					Combo1[8].Enabled = false;
					Check1[10].Enabled = false;
					Check1[12].Enabled = false;
					Check1[14].Enabled = false;
					Set_Acts();
					return;
				}
				// Any edition other than the two above reaches this return with Combo1[1] still
				// enabled.
				return;
			// This type selects method index 17 instead of 18 and recolours Text1[10] and
			// Text1[22] rather than Text1[21]. Focus goes to Text1[11] at the end.
			case 23:
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					ShowStateSickHoursPanel();
					Combo1[1].Enabled = false;
					Combo1[2].SelectedIndex = 4;
					Combo1[2].Enabled = false;
					Combo1[3].SelectedIndex = 17;
					Combo1[3].Enabled = false;
					Combo1[4].Enabled = false;
					Combo1[5].SelectedIndex = 10;
					Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[22].BackColor = (Text1[22].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Check1[17].Enabled = false;
					Text1[23].BackColor = (Text1[23].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Set_Subj(0);
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].Enabled = false;
					Text1[13].Enabled = false;
					Text1[18].Enabled = false;
					Combo1[8].Enabled = false;
					Check1[10].Enabled = false;
					Check1[11].Enabled = true;
					Check1[11].Checked = true;
					Check1[13].Enabled = true;
					Check1[13].Checked = true;
					Check1[14].Enabled = false;
					Set_Acts();
					Text1[6].Text = "";
					Text1[6].Enabled = false;
					Text1[8].Text = "";
					Text1[8].Enabled = false;
					Check1[12].Enabled = false;
					FormManager.Frm_Set_Fcs(Text1[11]);
					return;
				}
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					// Canada's version is the employer-side partner of type 22's Canada block:
					// class index 2, Set_Subj(0) and no Set_Acts call, with the same second-QPP
					// values.
					Combo1[1].Enabled = false;
					Combo1[2].SelectedIndex = 2;
					Combo1[3].SelectedIndex = 1;
					Combo1[3].Enabled = false;
					Check1[13].CheckState = CheckState.Checked;
					Set_Subj(0);
					Text1[10].Text = MBString.Str_Fmt_Num(secondQPPTaxRate, 4);
					Text1[11].Text = MBString.Str_Fmt_Cur(secondQPPMaxWage);
					Combo1[5].SelectedIndex = 4;
					Combo1[5].Enabled = false;
					Text1[9].Text = "QC";
					Text1[9].Enabled = false;
					Text1[9].BackColor = (Text1[9].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].BackColor = (Text1[12].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[13].BackColor = (Text1[13].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].Enabled = false;
					Text1[13].Enabled = false;
					Text1[18].Enabled = false;
					Combo1[4].Enabled = false;
					Combo1[8].Enabled = false;
					Check1[10].Enabled = false;
					Check1[12].Enabled = false;
					Check1[14].Enabled = false;
					return;
				}
				return;
			// Only the United States edition has settings for this type. It locks the rate and
			// limit colours as well, and ends by moving focus to Text1[9].
			case 24:
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
				{
					ShowStateSickHoursPanel();
					Combo1[1].Enabled = false;
					Combo1[2].SelectedIndex = 4;
					Combo1[2].Enabled = false;
					Combo1[3].SelectedIndex = 17;
					Combo1[3].Enabled = false;
					Combo1[4].Enabled = false;
					Combo1[5].SelectedIndex = 0;
					Combo1[5].Enabled = false;
					Text1[10].BackColor = (Text1[10].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[11].BackColor = (Text1[11].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[21].BackColor = (Text1[21].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[22].BackColor = (Text1[22].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Check1[17].Enabled = false;
					Text1[23].BackColor = (Text1[23].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Set_Subj(0);
					Text1[16].BackColor = (Text1[16].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[17].BackColor = (Text1[17].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor);
					Text1[12].Enabled = false;
					Text1[13].Enabled = false;
					Text1[18].Enabled = false;
					Combo1[8].Enabled = false;
					Check1[10].Enabled = false;
					Check1[11].Enabled = true;
					Check1[11].Checked = true;
					Check1[13].Enabled = true;
					Check1[13].Checked = true;
					Check1[14].Enabled = false;
					Set_Acts();
					Text1[6].Text = "";
					Text1[6].Enabled = false;
					Text1[8].Text = "";
					Text1[8].Enabled = false;
					Check1[12].Enabled = false;
					FormManager.Frm_Set_Fcs(Text1[9]);
				}
				// For Canada or any other edition this return is reached without changes, and
				// Combo1[1] stays enabled.
				return;
			}
		}
	}
}
