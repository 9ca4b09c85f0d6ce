/*
 * Runs a payroll calculation form whose records live in the "payded" table: loading, closing,
 * window moves and several menu actions. On load it picks a tax-rate source and the code lists for
 * the combo boxes by product edition. It then loads the record through FormManager and sets up
 * custom-field data in _udfMan. Resize, move, activate and close events keep a separate
 * custom-field window placed beside the form when it is docked. One menu action writes the current
 * calculation's rate and maximum into every current employee's empqtd row inside a single
 * transaction, adding rows that are missing.
 */
using System;

using ZalriRix.PayrollTax;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Reflection;
using Sage.Diagnostics;
using PelraRo.Licensing.Interfaces;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_3_1 : VbxForm
	{
		/// <summary>
		/// Gets the copy text from FormManager, then builds _copyUDMan by constructing a new
		/// UDFObject from each entry's field, order, value and checkbox flag. The copy therefore
		/// holds its own objects instead of references to the entries in _udfMan.
		/// </summary>
		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			_copyUDMan = new UDFManager();

			foreach (UDFObject udf in _udfMan.UDFData)
			{
				UDFObject udfCopy = new UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox);
				_copyUDMan.UDFData.Add(udfCopy);


			}
		}

		/// <summary>
		/// Stops without doing anything when the clicked item's Tag names a restricted action or
		/// when payroll security blocks access. Otherwise it passes false for maxOnly, so both the
		/// rate and the maximum are written and missing employee rows are added.
		/// </summary>
		public void Mnu_AllEmpoly_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()) == true)
				{
					return;
				}
			}
			if (DBFunctions.BlockedDueToPayrollSecurity())
			{
				return ;
			}
			bool maxonly = false;
			UpdateAllCurrentEmployees(maxonly);
		}
		
		/// <summary>
		/// Builds a single-select list of three fixed special state calculations. The rates shown
		/// come from fields that are only assigned in the Simple-edition branch of Frm5_3_1_Load,
		/// so in any other case they keep their default values.
		/// </summary>
		private Forms.Common.ListViewForm CreateSpecialCalculationSelector()
		{
			// Create the listview form
			ListViewForm lvf = new ListViewForm();
			lvf.Text = "Special State Income Tax Calculations";

			// Configure the ListView control
			lvf.List1.CheckBoxes = false;
			lvf.List1.FullRowSelect = true;
			lvf.List1.MultiSelect = false;
			lvf.List1.IsDoubleBuffered = true;
			lvf.List1.HeaderStyle = ColumnHeaderStyle.Clickable;

			// Define columns
			lvf.List1.Columns.Add("State", 100, HorizontalAlignment.Left);
			lvf.List1.Columns.Add("Description", 180, HorizontalAlignment.Left);
			lvf.List1.Columns.Add("Calculation Type", 100, HorizontalAlignment.Left);
			lvf.List1.Columns.Add("Default Rate", 100, HorizontalAlignment.Left);

			ListViewItem item;

			// Oregon STT (Employee Deduction)
			item = new ListViewItem("OR");
			item.SubItems.Add("Statewide Transit Tax (STT)");
			item.SubItems.Add("Deduct from Employee");
			item.SubItems.Add(MBString.Str_Fmt_Num(oregonStatewideTransitTaxRate, 4));
			// Two rows share the State "VT", so a caller can tell the choices apart only by
			// reading the Tag of the selected item.
			item.Tag = "OR_STT";
			lvf.List1.Items.Add(item);

			// Vermont CCC (Employee Deduction)
			item = new ListViewItem("VT");
			item.SubItems.Add("Child Care Contribution (CCC)");
			item.SubItems.Add("Deduct from Employee");
			item.SubItems.Add(MBString.Str_Fmt_Num(vermontChildCareContribution_EmployeeRate, 4));
			item.Tag = "VT_CCC_DEDUCT";
			lvf.List1.Items.Add(item);

			// Vermont CCC (Employer Cost)
			item = new ListViewItem("VT");
			item.SubItems.Add("Child Care Contribution (CCC)");
			item.SubItems.Add("Employer Cost");
			item.SubItems.Add(MBString.Str_Fmt_Num(vermontChildCareContribution_EmployerRate, 4));
			item.Tag = "VT_CCC_COST";
			lvf.List1.Items.Add(item);

			// Auto-resize columns
			lvf.List1.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
			lvf.List1.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
			lvf.List1.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);
			lvf.List1.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);

			// Default sort and selection
			lvf.DoInitialSort(0);
			// Selecting the first item after the initial sort means the list opens with a
			// selection already made.
			lvf.List1.Items[0].Selected = true;

			return lvf;
		}

		/// <summary>
		/// Uses one connection for the whole load. It sets the save mode and delete rights, fills
		/// the edition-specific rates and lists, and then the lists both editions share. Next it
		/// loads the record and custom fields, applies menu rules and a stored setting, and clears
		/// Changes last.
		/// </summary>
		private void Frm5_3_1_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection Dbs_1 = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string Com_Str = String.Empty;
				string Rcd_Str = String.Empty;
				FrmSave = GlobalConstants.PmSave;
				mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
				// The Simple edition copies this tax year's Social Security, Medicare and special
				// state rates into form fields. Each entry in Combo1[1] begins with a code that
				// equals its index in the list, from 0 to 24.
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Simple)
				{
					PayrollTaxes pt = new PayrollTaxes();

					taxYear = pt.TaxYear;

					employeeMedicareTaxRate = pt.EmployeeMedicareTaxRate;
					employeeMedicareMaxWage = pt.EmployeeMedicareMaxWage;
					employeeMedicareMaxDollars = pt.EmployeeMedicareMaxDollars;

					employerMedicareTaxRate = pt.EmployerMedicareTaxRate;
					employerMedicareMaxWage = pt.EmployerMedicareMaxWage;
					employerMedicareMaxDollars = pt.EmployerMedicareMaxDollars;

					employeeSocialSecurityTaxRate = pt.EmployeeSocialSecurityTaxRate;
					employeeSocialSecurityMaxWage = pt.EmployeeSocialSecurityMaxWage;
					employeeSocialSecurityMaxDollars = pt.EmployeeSocialSecurityMaxDollars;
					priorYearSocialSecurityMaxWage = pt.PriorYearSocialSecurityMaxWage;
					priorYearSocialSecurityMaxDollars = pt.PriorYearSocialSecurityMaxDollars;

					employerSocialSecurityTaxRate = pt.EmployerSocialSecurityTaxRate;
					employerSocialSecurityMaxWage = pt.EmployerSocialSecurityMaxWage;
					employerSocialSecurityMaxDollars = pt.EmployerSocialSecurityMaxDollars;

					oregonStatewideTransitTaxRate = pt.OregonStatewideTransitTaxRate;
					vermontChildCareContribution_EmployeeRate = pt.VermontChildCareContribution_EmployeeRate;
					vermontChildCareContribution_EmployerRate = pt.VermontChildCareContribution_EmployerRate;
					
					pt = null;

					Combo1[1].Items.Add("0 - None");
					Combo1[1].Items.Add("1 - Employee Social Security");
					Combo1[1].Items.Add("2 - Employee Medicare");
					Combo1[1].Items.Add("3 - Employer Social Security");
					Combo1[1].Items.Add("4 - Employer Medicare");
					Combo1[1].Items.Add("5 - Federal Income Tax");
					Combo1[1].Items.Add("6 - Federal Unemployment");
					Combo1[1].Items.Add("7 - State Income Tax");
					Combo1[1].Items.Add("8 - Employee SUI");
					Combo1[1].Items.Add("9 - Employer SUI");
					Combo1[1].Items.Add("10 - State Disability");
					Combo1[1].Items.Add("11 - Workers' Compensation");
					Combo1[1].Items.Add("12 - Liability Insurance");
					Combo1[1].Items.Add("13 - Local Income Tax");
					Combo1[1].Items.Add("14 - Advance Deduction");
					Combo1[1].Items.Add("15 - Per Diem (non-taxable)");
					Combo1[1].Items.Add("16 - Dependant Care Benefits");
					Combo1[1].Items.Add("17 - Advance EIC Payments");
					Combo1[1].Items.Add("18 - Union Pension Plan");
					Combo1[1].Items.Add("19 - Elective Deferrals (i.e. 401(k))");
					Combo1[1].Items.Add("20 - Employee State Paid Leave");
					Combo1[1].Items.Add("21 - Employer State Paid Leave");
					Combo1[1].Items.Add("22 - State Sick Hours - Accrual");
					Combo1[1].Items.Add("23 - State Sick Hours - Taken");
					Combo1[1].Items.Add("24 - State Sick Hours - Carryover");

					// In this edition the Canadian panel is pushed behind the other controls and
					// hidden.
					pnlCanada.SendToBack();
					pnlCanada.Visible = false;
				}
				else if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Professional)
				{
					PayrollTaxes_Canada pt = new PayrollTaxes_Canada();

					taxYear = pt.TaxYear;

					employeeCPPTaxRate = pt.EmployeeCPPTaxRate;
					employeeCPPMaxWage = pt.EmployeeCPPMaxWage;

					employerCPPTaxRate = pt.EmployerCPPTaxRate;
					employerCPPMaxWage = pt.EmployerCPPMaxWage;

					priorYearCPPMaxWage = pt.PriorYearCPPMaxWage;
					priorYearEIMaxWage = pt.PriorYearEIMaxWage;

					employeeEITaxRate = pt.EmployeeEITaxRate;
					employeeEIMaxWage = pt.EmployeeEIMaxWage;

					employerEITaxRate = pt.EmployerEITaxRate;
					employerEIMaxWage = pt.EmployerEIMaxWage;

					employeeQPPTaxRate = pt.EmployeeQPPTaxRate;
					employeeQPPMaxWage = pt.EmployeeQPPMaxWage;

					employerQPPTaxRate = pt.EmployerQPPTaxRate;
					employerQPPMaxWage = pt.EmployerQPPMaxWage;

					employeeQuebecEITaxRate = pt.EmployeeQuebecEITaxRate;
					employeeQuebecEIMaxWage = pt.EmployeeQuebecEIMaxWage;

					employerQuebecEITaxRate = pt.EmployerQuebecEITaxRate;
					employerQuebecEIMaxWage = pt.EmployerQuebecEIMaxWage;

					employeePPIPTaxRate = pt.EmployeePPIPTaxRate;
					employeePPIPMaxWage = pt.EmployeePPIPMaxWage;
					employeePPIPMaxDollars = pt.EmployeePPIPMaxDollars;

					employerPPIPTaxRate = pt.EmployerPPIPTaxRate;
					employerPPIPMaxWage = pt.EmployerPPIPMaxWage;
					employerPPIPMaxDollars = pt.EmployerPPIPMaxDollars;

					secondCPPMaxWage = pt.SecondCPPMaxWage;
					secondCPPTaxRate = pt.SecondCPPTaxRate;

					secondQPPMaxWage = pt.SecondQPPMaxWage;
					secondQPPTaxRate = pt.SecondQPPTaxRate;

					pt = null;

					Combo1[1].Items.Add("0 - None");
					Combo1[1].Items.Add("1 - Employee CPP Contributions");
					Combo1[1].Items.Add("2 - Employee EI Premiums");
					Combo1[1].Items.Add("3 - Employer CPP Contributions");
					Combo1[1].Items.Add("4 - Employer EI Premiums");
					Combo1[1].Items.Add("5 - Federal Income Tax");
					Combo1[1].Items.Add("6 - Vacation Accrual");
					Combo1[1].Items.Add("7 - Provincial Income Tax");
					Combo1[1].Items.Add("8 - Employee QPP Contributions");
					Combo1[1].Items.Add("9 - Employer QPP Contributions");
					Combo1[1].Items.Add("10 - Quebec CIP/FTQ/Fondaction");
					Combo1[1].Items.Add("11 - Workers' Compensation");
					Combo1[1].Items.Add("12 - Employee PPIP Premiums");
					Combo1[1].Items.Add("13 - Employer PPIP Premiums");
					Combo1[1].Items.Add("14 - Advance Deduction");
					Combo1[1].Items.Add("15 - Per Diem (non-taxable)");
					Combo1[1].Items.Add("16 - Alimony/Maintenance Payments");
					Combo1[1].Items.Add("17 - Charitable Donations");
					Combo1[1].Items.Add("18 - Union Dues");
					Combo1[1].Items.Add("19 - Employee RPP Contributions");
					Combo1[1].Items.Add("20 - Employee Second CPP Contributions");
					Combo1[1].Items.Add("21 - Employer Second CPP Contributions");
					Combo1[1].Items.Add("22 - Employee Second QPP Contributions");
					Combo1[1].Items.Add("23 - Employer Second QPP Contributions");

					Check1[0].Text = "CPP Contributions";
					Check1[1].Text = "EI Premiums";
					Check1[2].Text = "Income Taxes";
					Check1[3].Visible = false;
					Check1[4].Visible = false;
					Check1[5].Text = "QPP Contributions";
					Check1[6].Text = "PPIP Premiums";
					Check1[8].Text = "Vacation Accrual";
					Check1[9].Visible = false;
					// Moving Text1[9] into pnlCanada makes it display and move with that panel.
					Text1[9].Parent = pnlCanada;
					pnlCanada.BringToFront();
					groupBox2.Visible = false;
					// Places groupBox1 eight pixels below the panel, scaled for DPI and truncated
					// by the int cast. For example, a dpiFactor of 1.25 gives 10 pixels. The
					// height then grows by the space freed, so a 200-pixel groupBox2 and a
					// 120-pixel pnlCanada add 80.
					groupBox1.Top = pnlCanada.Bottom + (int)(8 * GlobalConstants.dpiFactor);
					groupBox1.Height += (groupBox2.Height - pnlCanada.Height);

					Combo1[7].Items.Add("0 - None");
					Combo1[7].Items.Add("1 - CIP Shares");
					Combo1[7].Items.Add("2 - FTQ Shares");
					Combo1[7].Items.Add("3 - Fondaction Shares");
					
					Label1[3].Visible = false;
					Check1[16].Visible = false;

				}

				// These lists are filled for every edition. Combo1[2] and Combo1[3] start at code
				// 1, while Combo1[5] and Combo1[8] start with "0 - None".
				Combo1[2].Items.Add("1 - Deduct from Employee");
				Combo1[2].Items.Add("2 - Add to Gross");
				Combo1[2].Items.Add("3 - Employer Cost");
				Combo1[2].Items.Add("4 - Add/Deduct (taxable)");
				Combo1[2].Items.Add("5 - Accrue Hours");


				Combo1[3].Items.Add("1 - % Gross Pay (unadjusted)");
				Combo1[3].Items.Add("2 - % Total Taxable Wages");
				Combo1[3].Items.Add("3 - % Gross + Paygroup Benefits");
				Combo1[3].Items.Add("4 - % Reg Pay (reg hours only)");
				Combo1[3].Items.Add("5 - % Reg Pay (all hours)");
				Combo1[3].Items.Add("6 - % Disposable Income (net)");
				Combo1[3].Items.Add("7 - % Other Calculation");
				Combo1[3].Items.Add("8 - Per Hour (all hours)");
				Combo1[3].Items.Add("9 - Per Hour (reg hours only)");
				Combo1[3].Items.Add("10 - Per Day");
				Combo1[3].Items.Add("11 - Per Pay Period");
				Combo1[3].Items.Add("12 - Reg/Ovt/Prm (0*,1*,1*)");
				Combo1[3].Items.Add("13 - Reg/Ovt/Prm (0*,1.5*,2*)");
				Combo1[3].Items.Add("14 - Reg/Ovt/Prm (1*,1.5*,1.5*)");
				Combo1[3].Items.Add("15 - Reg/Ovt/Prm (1*,1.5*,2*)");
				Combo1[3].Items.Add("16 - Reg/Ovt/Prm (1*,2*,2*)");
				Combo1[3].Items.Add("17 - Tables");
				Combo1[3].Items.Add("18 - Variable (manually calc)");
				Combo1[3].Items.Add("19 - Per Hour (worked hours)");
		

				Combo1[5].Items.Add("0 - None");
				Combo1[5].Items.Add("1 - Wages/Check");
				Combo1[5].Items.Add("2 - Wages/Month");
				Combo1[5].Items.Add("3 - Wages/Quarter");
				Combo1[5].Items.Add("4 - Wages/Year");
				Combo1[5].Items.Add("5 - Dollars/Check");
				Combo1[5].Items.Add("6 - Dollars/Month");
				Combo1[5].Items.Add("7 - Dollars/Quarter");
				Combo1[5].Items.Add("8 - Dollars/Year");
				Combo1[5].Items.Add("9 - % Gross/Check");
				Combo1[5].Items.Add("10 - Hours/Year");
				Combo1[8].Items.Add("0 - None");
				Combo1[8].Items.Add("1 - Vacation");
				Combo1[8].Items.Add("2 - Pension");
				Combo1[8].Items.Add("3 - Health");
				Combo1[8].Items.Add("4 - Other");
				Combo1[8].Items.Add("5 - Apprenticeship");
				Combo1[8].Items.Add("6 - Disability");
				Combo1[8].Items.Add("7 - Dental Insurance");
				Combo1[8].Items.Add("8 - Holiday");
				Combo1[8].Items.Add("9 - Life Insurance");
				Combo1[8].Items.Add("10 - Travel/Subsistence");
				Combo1[8].Items.Add("11 - Training");
				Combo1[8].Items.Add("12 - Supplemental Unemployment");

				// ThsFle names the table used by Frm_Frm_Lod, by _udfMan.Populate and later by
				// Mnu_Count_Click, so it has to be set before those calls.
				ThsFle = "payded";
				formBasicCaption = Text;
				ConfigureToolBar();
				FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
				// Runs after Frm_Frm_Lod and takes whatever number Text1[0] holds at that point as
				// the record key for the custom fields.
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
				FormManager.SetUDFDefaults(_udfMan);
				// Is set after Populate because it reads the UDFTable that Populate prepared.
				_udfMan.IsBoltedEntryScreen = ZalriRix.MasterBuilder.UIManagement.FormManager.IsDockingCustomFieldEntryScreen(this._udfMan.UDFTable);
				ImportantNotes.SetFonts();
				Mnu_Delete.Enabled = false;
				mbToolBar1.SetCommandButtonEnablement("btnCut", false);

				// Hides Mnu_StdCalcs as soon as any payded record with a positive recnum exists,
				// so it is shown only while the table has no such records.
				Com_Str = "Select recnum from payded where recnum > 0";
				if (ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt(Dbs_1, Com_Str) > 0)
				{
					this.Mnu_StdCalcs.Visible = false;
				}
				
				// Supervisors keep the View menu but with both history items disabled. Every other
				// user has the whole Mnu_View menu removed.
				if (ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					Mnu_ViewRecordHistory.Enabled = false;
					Mnu_ViewFieldHistory.Enabled = false;
					
				}
				else
				{
					this.MainMenu1.Items.RemoveByKey("Mnu_View");
				}

				string setting;
				string value;

				// Looks up DtaLin in MscTbl for the row whose dtanme equals the setting name,
				// padded to 150 characters and upper-cased. The argument order follows the employ
				// lookup further down.
				setting = MBString.Str_Pad_Wrd("M5M3M1_AllowNonStandardExpenseAccounts", 150, false).ToUpper();
				value = MiddleMan.GetField(Dbs_1, "MscTbl", "DtaLin", setting, "dtanme");
				if (value == "")
				{
					value = "False";
				}

				// "true" or "false" in any case is read directly; any other value is parsed as a
				// number, and a nonzero number checks the item. For example, "-1" checks it and
				// "0" clears it. An empty result was already replaced by "False", but a value that
				// is not numeric makes Double.Parse throw.
				Mnu_AllowNonStandardExpenseAccounts.Checked = value.ToLower().Equals("true") || (!value.ToLower().Equals("false") && Convert.ToBoolean(Double.Parse(value)) == true);

                Text1[7].BackColor = this.BackColor;
				Text1[14].BackColor = this.BackColor;
                Text1[16].BackColor = this.BackColor;
                Check1[16].Enabled = false;
                                
				// Each top-level menu gets its handlers here, and Frm5_3_1_Closed removes them in
				// the same way.
				foreach (ToolStripMenuItem menu in MainMenu1.Items)
				{
					AddMenuItemHandlers(menu);
				}

				ShowAccountsPanel();
				
				// Resetting Changes last throws away any count raised while the controls were
				// being filled, so the form starts out unchanged.
				Changes = 0;
			}
		}

		/// <summary>
		/// Only Windows shutdown, a user close or a Task Manager close ask about unsaved changes;
		/// other close reasons pass straight through. Cancel keeps the form open. Yes runs the
		/// normal save, and if IsRecordChanged is still nonzero afterwards the save is treated as
		/// failed and the close is cancelled. No closes without saving.
		/// </summary>
		private void Frm5_3_1_FormClosing(System.Object eventSender, FormClosingEventArgs eventArgs)
		{
			CloseReason Method = eventArgs.CloseReason;
			switch (Method)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing:
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case MsgBoxResult.Cancel:
							eventArgs.Cancel = true;
							break;
						case MsgBoxResult.Yes:
							Mnu_Save_Click(this.Mnu_Save, eventArgs);
							if (IsRecordChanged() != 0)
							{
								eventArgs.Cancel = true;
							}
							break;
						case MsgBoxResult.No:
							//No_Save_Exit
							break;
					}
					break;
			}
		}
		
		/// <summary>
		/// Ignored while the controls are being created. It records whether the form is maximized
		/// in _udfMan and, for a docked custom-field window, either closes it or keeps it aligned.
		/// Then it rebuilds the title to fit the new width.
		/// </summary>
		private void Frm5_3_1_Resize(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (isInitializingComponent)
				return;
			this._udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;
			if (this._udfMan.IsBoltedEntryScreen)
			{
				// Maximizing closes the docked window, clears the reference and saves the docking
				// state as false.
				if (this.WindowState == FormWindowState.Maximized)
				{
					if (this.customFields != null)
					{
						this.customFields.Close();
						this.customFields = null;
						this._udfMan.SaveDocking(false);
					}
				}
				else if (this.customFields != null)
				{
					// Keeps the window against the form's right edge. A form at Left 100 and Width
					// 800 puts it at 900, level with the form's top, and no taller than the form.
					this.customFields.Left = this.Left + this.Width;
					this.customFields.Top = this.Top;
					if (this.customFields.Height > this.Height)
						this.customFields.Height = this.Height;
				}
			}

			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void Frm5_3_1_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			// A SkipActivate value of -1 is a one-time flag: this activation uses it up by
			// resetting it to 0 and does nothing else.
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}

			if (this.WindowState != FormWindowState.Maximized && this._udfMan.UDFData.Count > 0 && this._udfMan.RedisplayCustomFieldEntry)
			{
				// The flag is cleared before the screen is shown, so later activations don't
				// reopen it until something sets the flag again.
				this._udfMan.RedisplayCustomFieldEntry = false;
				this.ShowCustomFieldsScreen(false, true);
			}

		}

		private void Frm5_3_1_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Ignores moves until the form has finished loading, and only moves the custom-field
			// window when it is docked, exists and is visible.
			if (isInitializingComponent || !this.HasLoaded)
				return;

			if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
			{
				this.customFields.Left = this.Left + this.Width;
				this.customFields.Top = this.Top;
			}
		}

		/// <summary>
		/// Undoes what load set up: it removes the menu handlers added in Frm5_3_1_Load, disposes
		/// _dropMan, and clears OnlFrm before FormManager unloads the form. Any custom-field window
		/// is closed and disposed last.
		/// </summary>
		private void Frm5_3_1_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem menu in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(menu);
			}

			_dropMan.Dispose();

			OnlFrm = 0;
			FormManager.Frm_Unl_Glb(this);
			
			if (this.customFields != null)
			{
				this.customFields.Close();
				this.customFields.Dispose();
			}
		}
        /// <summary>
        /// Takes the calculation number, rate and maximum from Text1[0], Text1[10] and Text1[11].
        /// Nothing happens unless the number is above 0 and the user confirms. The form is saved
        /// first through SaveTran, and the method stops if that save fails. Each current employee's
        /// empqtd row for this calculation is then updated within one transaction.
        /// </summary>
        private void UpdateAllCurrentEmployees(bool maxOnly)
        {
            string strmsg = String.Empty;
            int iTotal = 0;
            string selStr = String.Empty;
            int iResult = 0;
            string strCdeStr = String.Empty;
            string strValStr = String.Empty;
            string FieldStr = String.Empty;
            string strID = String.Empty;
            decimal dblAmt = default(decimal);
            decimal dblCde = default(decimal);
            decimal dblRte = default(decimal);
            string mesg = string.Empty;

            dblCde = MBString.Str_Num_Val(Text1[0].Text);
            dblRte = MBString.Str_Num_Val(Text1[10].Text);
            dblAmt = MBString.Str_Num_Val(Text1[11].Text);
            if (dblCde > 0)
            {
                if (maxOnly)
                {
                    mesg = "maximum. ";
                    // With maxOnly the prompt reads "All CURRENT employees with this calculation
                    // will be updated…". Otherwise selStr stays empty and the prompt warns that
                    // rows will be added where missing.
                    selStr = "with this calculation ";
                }
                else
                {
                    mesg = "default rate and maximum. (This calculation will be added to employees who do not currently have it.)";
                }
                int result = MBMessageBox.mbMsgBox(("Reminder: All CURRENT employees " + selStr + "will be updated with this calculation's " + mesg) + "\n\nDo you want to continue?", MsgBoxStyle.Question | MsgBoxStyle.YesNo);
                if (result.Equals(MsgBoxResult.Yes))
                {
                    NoRmnd = -1;
                    if (!SaveTran())
                    {
                        return;
                    }
                    Refresh();
                    Cursor.Current = Cursors.WaitCursor;
                    using (NorveTor.SQL.Connection Dbs = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        {
                            strID = "employ.recnum";
                            // Only employees with Status 1 are included, in recnum order.
                            strCdeStr = "Select " + strID + " from employ Where Status = 1 Order by employ.recnum";
                            string[] rsres = new string[2];
                            RowData empRowData = Dbs.ReadData(strCdeStr);
                            List<string> rs = empRowData.GetFieldData();
                            try
                            {
                                using (NorveTor.SQL.Transaction trans = Dbs.BeginTransaction())
                                {
                                    foreach (string row in rs)
                                    {
                                        rsres = MBString.ConvertToStringArray(row);
                                        FieldStr = "empqtd.recnum";
                                        // Each row's recnum is read from element 1 of the
                                        // converted row array, and the update targets that
                                        // employee's empqtd row for this calculation number.
                                        strCdeStr = "Select " + FieldStr + " from empqtd where recnum = " + MBString.Str_Num_Val(rsres[1]).ToString() + " And clcnum = " + dblCde.ToString();
                                        strID = "dedrte,dedmax";
                                        if (maxOnly)
                                        {
                                            strID = "dedmax";
                                            // The value list ends with a comma, in the same column
                                            // order as strID: only dedmax when maxOnly is set,
                                            // otherwise dedrte followed by dedmax.
                                            strValStr = dblAmt.ToString() + ",";
                                        }
                                        else
                                        {
                                            strID = "dedrte,dedmax";
                                            strValStr = dblRte.ToString() + "," + dblAmt.ToString() + ",";
                                        }
                                        iResult = MiddleMan.Dbs_Upd_Qry(trans, strCdeStr, strID, strValStr);
                                        // When no row was changed, the employee has no row for
                                        // this calculation, so its recnum is added to a
                                        // tab-separated list. Otherwise the employee is counted as
                                        // updated.
                                        if (iResult == 0)
                                        {
                                            strmsg = strmsg + rsres[1] + "\t";
                                        }
                                        else
                                        {
                                            iTotal++;
                                        }
                                    }
                                    if (!strmsg.Equals(""))
                                    {
                                        // Missing rows are added only in full mode. For example,
                                        // with current employees 5, 7 and 9 where only 7 lacks the
                                        // row, strmsg becomes "7\t" and a row is added, giving a
                                        // total of 3; with maxOnly the total is 2.
                                        if (!maxOnly)
                                        {
                                            while (strmsg.Length > 0)
                                            {
                                                // Each call takes the next recnum off the front of
                                                // strmsg through the ref argument, and the loop
                                                // relies on strmsg shrinking until it is empty.
                                                strCdeStr = MBString.Str_Nxt_Str(1, ref strmsg, "\t");
                                                List<RecordDataInfo> data = new List<RecordDataInfo>();
                                                string idnum = MiddleMan.GetField(trans, "employ", "_idnum", strCdeStr, "recnum");
                                                data.Add(new RecordDataInfo("_idref", idnum));
                                                data.Add(new RecordDataInfo("recnum", strCdeStr));
                                                data.Add(new RecordDataInfo("clcnum", dblCde.ToString()));
                                                // The new child row carries the employee's _idnum as
                                                // _idref, is marked active "Y", and uses the same
                                                // rate and maximum as the updated rows.
                                                data.Add(new RecordDataInfo("active", "Y"));
                                                data.Add(new RecordDataInfo("dedrte", dblRte.ToString()));
                                                data.Add(new RecordDataInfo("dedmax", dblAmt.ToString()));
                                                MiddleMan.AddNewChildRecord(trans, "empqtd", data);
                                                iTotal++;
                                            }
                                        }
                                    }
                                    // The single Commit is reached only after every update and
                                    // insert has succeeded.
                                    trans.Commit();
                                    Cursor.Current = Cursors.Default;
                                }
                            }
                            catch (SQLException ex)
                            {
                                Log.Exception(ex, "", "");
                                MessageStrings.ShowSQLErrorMessage(ex.Message);
                                return;
                            }
                        }
                    }
                    // The count is reported only when GoodSave is -1.
                    if (GoodSave == -1)
                    {
                        MBMessageBox.mbMsgBox(iTotal.ToString() + " employees have been updated!");
                    }
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("Calculation# needs to be entered first.");
            }
        }

		/// <summary>
		/// Opens help for the current product edition at this form's HelpContextID and disposes the
		/// help manager afterwards.
		/// </summary>
		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (HelpManager hv = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
				hv.ShowHelp(this.HelpContextID);
			}
		}
		
		/// <summary>
		/// Counts the records in the table named by ThsFle, which is "payded" once the form has
		/// loaded, and shows the number.
		/// </summary>
		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (NorveTor.SQL.Connection Dbs_1 = DatabaseConnection.singleton.Database.CreateConnection())
			{
				int Rcd_Cnt = 0;
				Rcd_Cnt = DBFunctions.Dbs_Rcd_Cnt(Dbs_1, ThsFle);
				MBMessageBox.mbMsgBox(Rcd_Cnt.ToString() + " records found.");
			}
		}
	}
}
