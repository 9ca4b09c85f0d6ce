/*
 * Saves the employee record shown on this payroll form. Mnu_Save_Click runs a long chain of
 * checks: security, field verification, ACA covered-individual rules, direct deposit amounts,
 * calculation grid rules that differ between the building and Canadian editions, custom fields,
 * filing status, mobile-user impact and duplicate Social Security numbers. It returns at the first
 * failure, usually after moving the tab or focus to the offending entry. Only when no check stops
 * it does it write the form, contacts, calculation rows, ACA data, histories, attachments and
 * custom fields in one transaction. After commit it reports restricted-employee changes, clears
 * the change flags, and then stays, resets for a new record or closes the dialog.
 */
#region Imports

using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Management;
using System.DirectoryServices.AccountManagement;

using Sage.Diagnostics;
using Sage.Data.Encryption;

using Sage.CompanyWorks.Cloud.StorageProxy;
using Sage.CompanyWorks.Logging;
using Sage.CompanyWorks.Payroll.Common.DataLayer;
using Sage.CompanyWorks.Payroll.Common.DataLayer.Extensions;
using Sage.CompanyWorks.Payroll.Common.BusinessLogic;

using Microsoft.CSharp.RuntimeBinder;

using NorveTor.DataAccess;
using NorveTor.SQL;
using NorveTor.SQL.Enums;

using ZalriRix.BratalinBusinessObjects.BusinessObjects;
using ZalriRix.ZenteRio.BratalinProviders;
using ZalriRix.ZenteRio.DataLayer;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.VBCompatible;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.PayrollTaxUpdate;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIAutomationAPI;
using ZalriRix.MasterBuilder.Forms.ReportGenMan;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Multiple_Company_User_Defined_Query;
using ZalriRix.MasterBuilder.Forms.ScheduledOneClick;
using ZalriRix.MasterBuilder.Interfaces;
using ZalriRix.MasterBuilder.PreferenceManagement;
using ZalriRix.MasterBuilder.QuickBooks;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.RefreshManager;
using ZalriRix.SageID;
using ZalriRix.StringUtilities;
using Diagnostics = Sage.Diagnostics;

#endregion

#region NameSpace ZalriRix.MasterBuilder.Forms.Payroll

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	#region Class Frm5_2_1

	internal partial class Frm5_2_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Form Functions

		#region Save Functions
	public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
	{
			// The connection serves every read during validation and also opens the save
			// transaction; the using block disposes it on every early return as well as on
			// success.
			using (Connection dbConn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string Mat_Str = string.Empty;
				int Mat_Fnd = 0;
				decimal Sve_Ret = 0;
				string Arg_Str = string.Empty;
				string Cal_Str = string.Empty;
				string Ent_Typ = string.Empty;
				string Ent_Num = string.Empty;
				string Ent_Sta = string.Empty;
				int Ent_Typ_Num = 0;
				int Ent_Clc_Mth = 0;
				string The_Sql = string.Empty;
				string SocSec_No = string.Empty;
				decimal Rec_Num = 0;
				string Ent_Upd = string.Empty;
				string Ent_Cat = string.Empty;
				string Ent_Cat_All = string.Empty;
				string Ent_Nme = string.Empty;
				string Ad_Bk_Nme = string.Empty;
				string Act_Rtn_Nmb = string.Empty;
				bool Found = false;
				string NewEmployeeNo = string.Empty;

				
				
				// Sec_Msg returning true means the current user may not save on this form, so the
				// handler stops before any validation or write.
				if ((ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)))
				{
					return;
				}

			// The record number is read from the first text box; Frm_Vfy_Txt returning 0 means a
			// form field failed verification and the save is abandoned.
			Rec_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
				
			if ((ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, Rec_Num) == 0))
			{
				return;
			}

                // An invalid ACH email moves focus to its text box so the user lands on the field
                // to correct.
                if (IsInvalidACHEmailAddress())
                {
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[57]);
                    return;
                }
                
                // Each of these three ACA helpers shows its own message, so a false result only
                // needs to end the save here.
                if (IsValidEmployeeShareForOfferOfCoverages() == false)
                {
                    return;
                }

                if (IsValidZipCodeForOfferOfCoverages() == false)
                {
                    return;
                }

                if (IsValidACAEntryForYear() == false)
                {
                    return;
                }

                // see if the any of the rows have the 'Relation' has the default choice of "Select Relation: " 
                // because they didn't make a choice etc.  if that happens, let them know and bail out all 
                // tell them to select their choice in the list for the missing field or press escape to cancel.
                foreach (ACACoveredIndividualRow newIndividual in ACACoveredIndividuals)
                {
                    // A negative RelationIndex means no relation was chosen in the row's drop-down
                    // list.
                    if (newIndividual.RelationIndex < 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. Missing selection for required field 'Relation' on ACA Covered Individual " + newIndividual.IndividualName + " for year " + newIndividual.CoverageYear.ToString() + ".");
                        {
                            // The year combo is switched only when it shows a different year, so
                            // the tab opens on the rows that failed.
                            if (MBString.Str_Num_Val(this.cmbACAYear.Text) != newIndividual.CoverageYear)
                            {
                                ListBoxManager.Lst_Dft_Cmb(2, this.cmbACAYear, newIndividual.CoverageYear.ToString());
                            }
                        }
                        // Tab 6 is the one the ACA checks send the user to.
                        this.SSTab1.SelectedIndex = 6;
                        return;
                    }
                }

                // now for each year we have in the covered individual list, make sure that there is 
                // someone in that year that is self.  it should be the employee.
                var acaIndivualsGroupedByYearOrderedByYear = ACACoveredIndividuals.GroupBy(acaIndivualRecord => acaIndivualRecord.CoverageYear)
                    .OrderBy(newGroup => newGroup.Key);
                // Groups are ordered by year, so when several years lack a Self row the earliest
                // one is reported; for example, with rows for 2 years and neither having Self,
                // only the smaller year appears in the message.
                foreach (var yearGroup in acaIndivualsGroupedByYearOrderedByYear)
                {
                    bool SelfIsPresent = false;
                    int yearToMark = 0;
                    foreach (ACACoveredIndividualRow groupItem in yearGroup)
                    {
                        // Every item in a group has the same CoverageYear, so taking it from each
                        // item just records the group's year for the message.
                        yearToMark = groupItem.CoverageYear;
                        if (groupItem.RelationIndex == (int)RelationToPolicy.Self)
                        {
                            SelfIsPresent = true;
                        }
                    }
                    if (SelfIsPresent == false)
                    {
                        MBMessageBox.mbMsgBox("Unable to save. When any ACA Covered Individuals exist, you need to have the employee included as 'Self' in the 'Relation' entry. See ACA Covered Individuals for year " + yearToMark.ToString() + ".");
                        {
                            if (MBString.Str_Num_Val(this.cmbACAYear.Text) != yearToMark)
                            {
                                ListBoxManager.Lst_Dft_Cmb(2, this.cmbACAYear, yearToMark.ToString());
                            }
                        }
                        this.SSTab1.SelectedIndex = 6;
                        return;
                    }
                }

                // The direct deposit amount check depends on the edition; editions other than
                // building and Canada skip it entirely.
                if ((this.DirDepos.CheckState == CheckState.Checked))
                {
                    if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.BuildingEdition))
                    {
                        if ((Vfy_Act_Amt_USA() == 0))
                        {
                            return;
                        }
                    }
                    else if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
                    {
                        if (!(Vfy_Act_Amt_Canada()))
                        {
                            return;
                        }
                    }
                }

			// This is a reminder, not a hard stop: with a value in Text1[93] and none in
			// Text1[94], answering Yes continues the save, and the default button is No.
			if (
			Text1[93].Text.Length > 0 && 
			Text1[94].Text.Length == 0 && 
			ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: You designated the employee as a recipient of federal paid sick leave by entering a rate in the Federal Rate field, but you did not enter an amount for the annual limit for federal sick leave accrual.\n\nDo you want to save?", (ZalriRix.Messaging.MBMessageBoxStyle.DefaultButton2 + ZalriRix.Messaging.MBMessageBoxStyle.YesNo)) == MBMessageBoxResult.No)
			{
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[94]);
					return;
			}

            // prevent losing calculation method data from grid 
			if (!hasNewW4Info && EmplComb[5].Text.Length > 0)
            {
                // Row 0 is not scanned; the first row whose column 1 equals
                // federalIncomeTaxCalcNumber has columns 5 through 10 emptied, and the loop stops
                // after that single row.
                for (int theRowNumber = 1; theRowNumber < Grid1.Rows; theRowNumber++)
                {
                    if (MBString.Str_Num_Val(Grid1[theRowNumber, 1]) == federalIncomeTaxCalcNumber)
                    {
                        for (int theColumnNumber = 5; theColumnNumber <= 10; theColumnNumber++)
                        {
                            Grid1[theRowNumber, theColumnNumber] = string.Empty;
                        }
                        break;
                    }
                }
            }

			// A nonzero result from Dbs_Grd_Vld means a grid row failed; tab 4 holds Grid1 and tab
			// 5 holds Grid2.
			if ((ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 1) != 0))
			{
				SSTab1.SelectedIndex = 4;
				return;
			}

			if ((ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid2, 0) != 0))
			{
				this.SSTab1.SelectedIndex = 5;
				return;
			}

			// Ad_Bk_Nme is reused here as the out value naming the missing required custom field.
			Ad_Bk_Nme = string.Empty;
			// Custom field data is loaded on demand for the current record number when nothing has
			// been loaded yet, so the checks below always see data.
			if (this._udfMan.UDFData.Count == 0)
			{
				this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			}
			if (this._udfMan.UDFData.Count > 0)
			{
				// When the embedded custom fields panel is showing, its text fields go through the
				// same Frm_Vfy_Txt check as the main form; focus returns to the form afterwards.
				if (customFields != null && customFields.Visible)
				{
					customFields.Focus();

			if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(customFields, Rec_Num) == 0)
			{
				return;
			}
					
					this.Focus();
				}
				else
				{
					// validate the runtime custom fields before saving for BE employees.  If there are any 
					// invalid entries, the invalid entry screen will pop-up asking the user to 
					// fix the issue before saving can continue.
					if (!MasterBuilder.UIManagement.FormManager.IsValidCustomFieldEntries(this._udfMan))
					{
						// Setting HasInvalidEntry before opening the custom fields screen makes it
						// show the invalid entries.
						ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields
							.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(false, true);
						return;
					}
				}
			}

			// HasUDFRequiredFields returns false with the missing table.field in Ad_Bk_Nme; the
			// panel or the separate screen then uses that name to put focus on the field.
			if ((ZalriRix.MasterBuilder.UIManagement.FormManager.HasUDFRequiredFields(this._udfMan, 
				Rec_Num, out Ad_Bk_Nme) == false))
			{
				if (_udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
				{
					customFields.MissingTableDotField = Ad_Bk_Nme;
					customFields.Focus();
					customFields.SetFocusToMissingRequiredField();
					return;
				}
				else
				{
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = Ad_Bk_Nme;
					ShowCustomFieldsScreen(false, true);
					return;
				}
			}

				bool bHasCalculatedWithholding = false;
				bool bHasFederalIncomeTaxMaritalStatus = false;

				bool IsProvTaxActiveEmployee = false;
				bool IsProvTaxActiveEmployer = false;
			bool IsProvPensActiveEmployee = false;
			bool IsProvPensActiveEmployer = false;
			int ProvTaxEmpLine = 0;
			int ProvTaxEmprLine = 0;
			int ProvPensEmpLine = 0;
			int ProvPensEmprLine = 0;
                // This runs before the grid scans below, which read the calculation rows from the
                // database and from Grid1.
                SetFitCalculationExemptOrActive(dbConn);
                if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
				{
					// The first Canadian pass records, for calculation types 1, 3, 8 and 9, the
					// grid line and whether it is active, so the second pass can check types 20 to
					// 23 against them whatever their order in the grid. A line number of 0 means
					// no such row, since rows start at 1; if a type appears twice, the later row
					// wins.
					for (int R_Cnt = 1; R_Cnt <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); R_Cnt++)
					{
						Ent_Num = Grid1[R_Cnt, 1];

						Ent_Sta = Grid1[R_Cnt, 2];
						// The type is looked up in payded by the calculation record number held in
						// grid column 1.
						Ent_Typ_Num = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(dbConn, 
							"payded", "taxtyp", Ent_Num, "recnum"));
						switch (Ent_Typ_Num)
						{
							case 1:
								IsProvTaxActiveEmployee = Ent_Sta == "Yes";
								ProvTaxEmpLine = R_Cnt;
								break;
							case 3:
								IsProvTaxActiveEmployer = Ent_Sta == "Yes";
								ProvTaxEmprLine = R_Cnt;
								break;
							case 8:
								IsProvPensActiveEmployee = Ent_Sta == "Yes";
								ProvPensEmpLine = R_Cnt;
								break;
							case 9:
								IsProvPensActiveEmployer = Ent_Sta == "Yes";
								ProvPensEmprLine = R_Cnt;
								break;
						}
					}
				}
				for (int R_Cnt = 1; R_Cnt <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); R_Cnt++)
				{
					Ent_Num = Grid1[R_Cnt, 1];
					Ent_Sta = Grid1[R_Cnt, 2];
					// GetField returns both fields tab-separated; each Str_Nxt_Stx call takes the
					// text before the next tab and shortens the string, so "7\t17" gives type 7
					// and then method 17.
					string Ent_Cal_Typ_Record_Retrieved = ZalriRix.DataAccess.MiddleMan.GetField(dbConn, "payded", "taxtyp,clcmth", Ent_Num, "recnum");
				Ent_Typ_Num = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Ent_Cal_Typ_Record_Retrieved, "\t"));
				Ent_Clc_Mth = (int) ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Ent_Cal_Typ_Record_Retrieved, "\t"));
					switch (Ent_Typ_Num)
					{
						case 5:
							if ((Ent_Sta == "Yes"))
							{
								if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.BuildingEdition))
								{
									// Only active type 5 rows set these flags, and a later active
									// type 5 row overwrites the marital status flag from an
									// earlier one.
									bHasCalculatedWithholding = true;
									bHasFederalIncomeTaxMaritalStatus = Grid1[R_Cnt, 5].Length > 0;
								}
								else if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
								{
									// In Canada an empty column 12 is only a reminder; answering
									// No moves the grid cursor to that cell and stops the save.
									if ((Grid1[R_Cnt, 12] == ""))
									{


										if ((int)ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: There is no TD1 Claim Code on line " + Convert.ToString(R_Cnt).Trim() + " so no claim amount will be used for calculating federal income tax.\n\nDo you want to save?", ZalriRix.Messaging.MBMessageBoxStyle.YesNo) == MBMessageBoxResult.No)
										{
											SSTab1.SelectedIndex = 4;
											ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
											Grid1.Col = 12;
											Grid1.Row = R_Cnt;
											return;
										}

									}
								}
							}
							break;
						case 7:
							if ((Ent_Sta == "Yes"))
							{
								if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.BuildingEdition))
								{
									// In the building edition an active type 7 row with
									// calculation method 17 and an empty column 5 blocks the save
									// outright, with no option to continue.
									if ((Ent_Clc_Mth == 17) && (Grid1[R_Cnt, 5] == ""))
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. State Income Tax deduction on line " + Convert.ToString(R_Cnt).Trim() + " requires a Marital Status. Also be sure that the correct number of allowances and any extra withholding requested by the employee is properly included on this line.", ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);

										SSTab1.SelectedIndex = 4;
										ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
										Grid1.Col = 5;
										Grid1.Row = R_Cnt;
										return;
									}
								}
								else if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
								{
									if ((Grid1[R_Cnt, 12] == ""))
									{
										if ((int)ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: There is no TD1 Claim Code on line " + Convert.ToString(R_Cnt).Trim() + " so no claim amount will be used for calculating provincial income tax.\n\nDo you want to save?", ZalriRix.Messaging.MBMessageBoxStyle.YesNo) == MBMessageBoxResult.No)
										{
											SSTab1.SelectedIndex = 4;
											ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
											Grid1.Col = 12;
											Grid1.Row = R_Cnt;
											return;
										}
									}
								}
							}
							break;


						// Types 20 to 23 are each paired with the primary found in the first pass
						// (1, 3, 8 and 9 in turn). The save is blocked when the primary is
						// missing, with the cursor on column 1, or when the active states differ,
						// with the cursor on column 2.
						case 20:
							if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
							{
								if ((ProvTaxEmpLine == 0))
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. You can add a calculation for Employee Second CPP Contributions (line " + 
										Convert.ToString(R_Cnt).Trim() + ") only if there is a calculation for the primary Employee CPP Contributions in the employee record." + 

										"\n\nAdd the primary Employee CPP Contributions calculation and then save the record.", 
										ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
									SSTab1.SelectedIndex = 4;
									ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Col = 1;
									Grid1.Row = R_Cnt;
									return;
								}
								else
								{
									if ((Ent_Sta == "Yes") != IsProvTaxActiveEmployee)
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Active statuses for the Employee Second CPP Contributions (line " + 
											Convert.ToString(R_Cnt).Trim() + 
											") and the primary Employee CPP Contributions (line " + Convert.ToString(ProvTaxEmpLine) + ") calculations must match.", 
											ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
										SSTab1.SelectedIndex = 4;
										ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
										Grid1.Col = 2;
										Grid1.Row = R_Cnt;
										return;
									}
								}
							}
							break;


					case 21:
						if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
						{
							if ((ProvTaxEmprLine == 0))
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. You can add a calculation for Employer Second CPP Contributions (line " + 
									Convert.ToString(R_Cnt).Trim() + ") only if there is a calculation for the primary Employer CPP Contributions in the employee record." + 

									"\n\nAdd the primary Employer CPP Contributions calculation and then save the record.", 
									ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
								SSTab1.SelectedIndex = 4;
								ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Col = 1;
								Grid1.Row = R_Cnt;
								return;
							}
							else
							{

								if ((Ent_Sta == "Yes") != IsProvTaxActiveEmployer)
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Active statuses for the Employer Second CPP Contributions (line " + 
										Convert.ToString(R_Cnt).Trim() + 
										") and the primary Employer CPP Contributions (line " + Convert.ToString(ProvTaxEmprLine) + ") calculations must match.", 
										ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
									SSTab1.SelectedIndex = 4;
									ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Col = 2;
									Grid1.Row = R_Cnt;
									return;
								}
							}
						}
						break;


					case 22:
						if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
						{
							if ((ProvPensEmpLine == 0))
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. You can add a calculation for Employee Second QPP Contributions (line " + 
									Convert.ToString(R_Cnt).Trim() + ") only if there is a calculation for the primary Employee QPP Contributions in the employee record." + 

									"\n\nAdd the primary Employee QPP Contributions calculation and then save the record.", 
									ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
								SSTab1.SelectedIndex = 4;
								ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Col = 1;
								Grid1.Row = R_Cnt;
								return;
							}
							else
							{
								if ((Ent_Sta == "Yes") != IsProvPensActiveEmployee)
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Active statuses for the Employee Second QPP Contributions (line " + 
										Convert.ToString(R_Cnt).Trim() + 
										") and the primary Employee QPP Contributions (line " + Convert.ToString(ProvPensEmpLine) + ") calculations must match.", 
										ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
									SSTab1.SelectedIndex = 4;
									ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Col = 2;
									Grid1.Row = R_Cnt;
									return;
								}
							}
						}
						break;


					case 23:
						if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada))
						{
							if ((ProvPensEmprLine == 0))
							{
								ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. You can add a calculation for Employer Second QPP Contributions (line " + 
									Convert.ToString(R_Cnt).Trim() + ") only if there is a calculation for the primary Employer QPP Contributions in the employee record." + 

									"\n\nAdd the primary Employer QPP Contributions calculation and then save the record.", 
									ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
								SSTab1.SelectedIndex = 4;
								ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Col = 1;
								Grid1.Row = R_Cnt;
								return;
							}
							else
							{
								if ((Ent_Sta == "Yes") != IsProvPensActiveEmployer)
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The Active statuses for the Employer Second QPP Contributions (line " + 
										Convert.ToString(R_Cnt).Trim() + 
										") and the primary Employer QPP Contributions (line " + Convert.ToString(ProvPensEmprLine) + ") calculations must match.", 
										ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
									SSTab1.SelectedIndex = 4;
									ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Col = 2;
									Grid1.Row = R_Cnt;
									return;
								}
							}
						}
						break;
				}
			}

			// this adds a check to make sure that a withholding tax has a filing status
			// filing status in this case could be marital status or the W-4 answer in the W-4 Options tab
            if (bHasCalculatedWithholding && !bHasFederalIncomeTaxMaritalStatus && EmplComb[5].Text.Length == 0)
            {
                // The save stops only when there is an active type 5 row, no marital status was
                // found on it and the filing status combo EmplComb[5] is empty.
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. You need to enter a filing status for the employee before you can save this record.\n\nIn most cases, you enter a Filing Status on the W-4 Information tab.\n\nHowever, if a W-4 submitted before 2020 is in effect for this employee, enter their Marital Status on the Federal Income Tax deduction line on the Calculations tab instead.", ZalriRix.Messaging.MBMessageBoxStyle.Exclamation);
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(EmplComb[5]);
                return;
            }

            // This flag is set by the mobile-user check below and read inside the transaction to
            // disable remids rows for the employee.
            bool areChangesRequiredForRemoteUserLocal = false;
			// An existing employee record gets the mobile-user impact check; a new one gets the
			// duplicate Social Security number check instead.
			if (ZalriRix.DataAccess.MiddleMan.RecordExists(dbConn, "employ", Rec_Num.ToString(), "recnum"))
			{
				bool WarningRequired;
				WarnIfChangesAffectMobileUserRecord(dbConn, Rec_Num, ref areChangesRequiredForRemoteUserLocal, out WarningRequired);

				if (WarningRequired) 
				{
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(EmplComb[2]);
					return;
				}
			}
			else
            {			
			// The duplicate number check runs only when Text1[42] is non-empty and reports only
			// the first matching record; any answer other than Yes returns to tab 1 with focus on
			// that field.
			if ((Text1[42].Text.Trim().Length > 0))
			{
			SocSec_No = Text1[42].Text;
				// Single quotes are doubled so the entered number cannot end the SQL string
				// literal early.
				The_Sql = "Select recnum from employ where UCase$(socsec) = '" + SocSec_No.Replace("'", "''") + " '";

				string[] Ent_Lst = new string[2];
				ZalriRix.DataAccess.RowData secondaryEmplInfo = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(dbConn, The_Sql);
				List<string> ent_Upd_List_1 = secondaryEmplInfo.GetFieldData();
				if (ent_Upd_List_1.Count > 0)
				{
					Ent_Lst = ZalriRix.StringUtilities.MBString.ConvertToStringArray(ent_Upd_List_1[0]);
					if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Employee# " + Ent_Lst[1] + " has an identical Social Security#." + "\n\nDo you want to save anyway?", ZalriRix.Messaging.MBMessageBoxStyle.Question + ZalriRix.Messaging.MBMessageBoxStyle.YesNo) != MBMessageBoxResult.Yes))
					{
						if ((SSTab1.SelectedIndex != 1))
						{
							SSTab1.SelectedIndex = 1;
						}
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[42]);
						return;
					}
				}
			}				
			}


			// Sve_Clc returning 0 ends the save; it runs after every validation above and before
			// any write.
			if ((Sve_Clc() == 0))
			{
				return;
			}



			// Text1[20] is composed as "[1], [26] [31]" and Text1[21] as "[26] [31] [1]", with the
			// [31] part left out when that field is empty; for example "Smith", "Ann" and "B" give
			// "Smith, Ann B" and "Ann B Smith".
			Text1[20].Text = Text1[1].Text.Trim() + ", " + Text1[26].Text.Trim() + " " + Text1[31].Text.Trim();
				
			if (Text1[31].Text.Length > 0)
			{
				Text1[21].Text = Text1[26].Text.Trim() + " " + Text1[31].Text.Trim() + " " + Text1[1].Text.Trim();
			}
			else
			{
				Text1[21].Text = Text1[26].Text.Trim() + " " + Text1[1].Text.Trim();
			}
			
			
			// The record number is read again and Frm_Vfy_Txt runs again now that the derived text
			// fields are filled in and Sve_Clc has run.
			Rec_Num = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			// Will Not Accept Blank Fields/Records
				
			if ((ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, Rec_Num) == 0))
			{
				return;
			}

			try
			{
				using (NorveTor.SQL.Transaction dbTran = dbConn.BeginTransaction())
				{
				string NewEmployeeNumberRetrieved = string.Empty;
				// Dbs_Sav_Frm writes the form through the transaction, updates LstRcd, and returns
				// the record number plus the new employee number; every child save below is keyed
				// by these two values.
				Sve_Ret = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(dbTran, ref LstRcd, ThsFle, this, Arg_Str, 
					out NewEmployeeNumberRetrieved);
                    // if save of form failed, return
                    if (Sve_Ret == 0)
                    {
                        // Returning here leaves the transaction block without Commit.
                        return;
                    }

                    // The stored email list is a tab-separated string. Each entry is either
                    // changed to the value in Text1[13] when that box has text and differs, or
                    // deleted when the box is empty.
                    string ent_Upd_1 = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Read_Distribution_List(dbTran, "emllst", "e_mail", 
                        this.Text1[0].Text, "E");

                    while (ent_Upd_1.Length > 0)
                    {
                        string eml_Address = MBString.Str_Nxt_Stx(ref ent_Upd_1, "\t");
                        string the_Sql = "SELECT e_mail FROM emllst WHERE ent_id = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text).ToString() +
                                         " And enttyp = 'E ' And e_mail = '" + eml_Address.Replace("'", "''") + " '";
                        bool Found1 = false;

                        if (this.Text1[13].Text.Length > 0)
                        {
                            Found1 = true;
                            if (this.Text1[13].Text != eml_Address)
                            {
                                MiddleMan.Dbs_Upd_Qry(dbTran, the_Sql, "e_mail", this.Text1[13].Text);
                            }
                        }
                        if (!Found1)
                        {
                            ZalriRix.DataAccess.MiddleMan.DeleteRecords(dbTran, the_Sql);
                        }
                    }

                    // The fax list follows the same pattern as the email list, using Text1[12] as
                    // the current value.
                    ent_Upd_1 = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Read_Distribution_List(dbTran, "faxlst", "faxnum",
                        this.Text1[0].Text, "E");

                    while (ent_Upd_1.Length > 0)
                    {
                        string fax_Number = MBString.Str_Nxt_Stx(ref ent_Upd_1, "\t");
                        string the_Sql = "SELECT faxnum FROM faxlst WHERE ent_id = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text).ToString() +
                                         " And enttyp = 'E ' And faxnum = '" + fax_Number.Replace("'", "''") + " '";
                        bool Found1 = false;

                        if (this.Text1[12].Text.Length > 0)
                        {
                            Found1 = true;
                            if (this.Text1[12].Text != fax_Number)
                            {
                                MiddleMan.Dbs_Upd_Qry(dbTran, the_Sql, "faxnum", this.Text1[12].Text);
                            }
                        }
                        if (!Found1)
                        {
                            ZalriRix.DataAccess.MiddleMan.DeleteRecords(dbTran, the_Sql);
                        }
                    }

                    // SaveData carries the employee number and record number that link the contact
                    // grid and calculation rows to the saved employee.
                    Dictionary<string, string> SaveData = new Dictionary<string, string>();
				SaveData.Add("_idref", NewEmployeeNumberRetrieved);
				SaveData.Add("recnum", Sve_Ret.ToString());
					ZalriRix.MasterBuilder.Data.DBFunctions.SaveGrid(dbTran, "empcnt", Grid2, SaveData);
					LstRcd = Sve_Ret.ToString();
					// The grid's Tag holds the field list for empqtd; the ",mscfld.empytd" entry
					// is removed so that field is not written with these rows.
					Ent_Upd = Convert.ToString(Grid1.Tag).ToLower().Replace(",mscfld.empytd", "");

                    Mat_Fnd = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);
					if (Mat_Fnd > 0)
					{
						for (int R_Cnt = 1; R_Cnt <= Mat_Fnd; R_Cnt++)
						{
							// Each row joins columns 1 through Cols-3 with tabs, then appends
							// column Cols-1 and a carriage return; with 12 columns that is columns
							// 1 to 9 and then 11, so column 10 is not saved.
							for (int C_Cnt = 1; C_Cnt <= Grid1.Cols - 3; C_Cnt++)
							{
							Mat_Str = Mat_Str + Grid1[R_Cnt, C_Cnt] + "\t";
							}
								Mat_Str = Mat_Str + Grid1[R_Cnt, Grid1.Cols - 1] + "\r";
						}
                        ZalriRix.MasterBuilder.Data.DBFunctions.SaveGridFromString(dbTran, "empqtd", Ent_Upd, Mat_Str, SaveData);
                    }
					else
					{
						// With no filled rows, SaveGridFromString is not called at all.
						Mat_Str = "";
					}

					// ACA data is written only in the building edition; both history saves below
					// run for every edition.
					if ((ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.BuildingEdition))
					{
						SaveACA(dbTran, Sve_Ret, NewEmployeeNumberRetrieved);
					}

					SavePayChangesToPayHistory(dbTran, Sve_Ret, NewEmployeeNumberRetrieved);
					SaveStatusChangesOrHireDateChangesToHiringHistory(dbTran, Sve_Ret, NewEmployeeNumberRetrieved);
					
					// Attachments and custom fields are re-pointed to the saved record number
					// before being written inside the same transaction.
					this._dropMan.UpdateAttachments(Sve_Ret, Sve_Ret);
					this._dropMan.Save(dbTran);
					_udfMan.UpdateParentRecord(Sve_Ret);
					_udfMan.Save(dbTran, NewEmployeeNumberRetrieved);

					
					// When the mobile-user check asked for it, every remids row for this employee
					// gets disabl set to 1.
					if (areChangesRequiredForRemoteUserLocal == true) 
					{
						The_Sql = "Select recnum from remids where empnum = " + Sve_Ret;
						ZalriRix.DataAccess.MiddleMan.Dbs_Upd_Qry(dbTran, The_Sql, "disabl", "1");
					}
					// Commit is the last step, so any failure before it leaves none of this save
					// committed.
					dbTran.Commit();
				}
			}
			catch ( NorveTor.SQL.Exceptions.SQLException except)
			{
				// Only SQL exceptions are caught here; the handler returns before the change flags
				// are cleared, so the form stays marked as changed.
				Diagnostics.Log.Exception(except, "", "");
				ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(except.Message);
				return;
			}

			if (Check1[11].Visible)
			{
				// A notice is sent only when the checkbox state differs from isRestrictedEmployee,
				// that is, when the employee was added to or removed from the restricted list.
				if (
						(isRestrictedEmployee == false && Check1[11].Checked == true) || 
						(isRestrictedEmployee == true && Check1[11].Checked == false)
					)
				{
					RestrictedEmployeeRefreshMessage message = new RestrictedEmployeeRefreshMessage();
					message.DatabaseName = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name;
					message.Employee = Sve_Ret.ToString();
					message.DateTime = ZalriRix.DateUtilities.MBDate.CurDateTimeNow();
					if (isRestrictedEmployee == false && Check1[11].Checked == true)
					{
						message.Cause = RestrictedEmployeeNotificationCause.EmployeeAdded;
					}
					else
					{
						message.Cause = RestrictedEmployeeNotificationCause.EmployeeRemoved;
					}

					_monitor.Update(message);

					// The restricted employee list is rebuilt after the notice so later security
					// checks see the new state.
					ZalriRix.DataAccess.PayrollSecurity.PopulateRestrictedEmployeeList(dbConn);
				}
			}

			// Dbs_Sav_Frm_AssNewMsg runs only when the global AssNew flag is -1.
			if ((GlobalConstants.AssNew == -1))
			{
				ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm_AssNewMsg(Sve_Ret);
			}
		// Changes are cleared only after a successful commit, so closing the form afterwards does
		// not prompt again.
		Changes = 0;
		this._udfMan.Changes = false;

        

		// When SavBtn is set, SavSuc = -1 signals success and the form keeps the saved record
		// instead of resetting.
		if ((SavBtn != 0))
		{
			SavSuc = -1;
			return;
		}

			// Otherwise the form is reset for a new record; in the OnlFrm case it first hands the
			// saved record number back through DlgTxt and then closes.
			Mnu_New_Click(Mnu_New, eventArgs);

			if ((OnlFrm != 0))
			{
				GlobalConstants.DlgTxt = Sve_Ret.ToString();
				
				Mnu_Exit_Click(Mnu_Exit, eventArgs);
			}
		}
		}

		/// <summary>
		/// Passes the form, the key "M5M2M1" and the custom field manager to Frm_Sve_Tmp; none of
		/// the save validations run for a template.
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sve_Tmp(this, "M5M2M1", this._udfMan);
		}
		#endregion

		#endregion Form Functions

	}
	#endregion
}

#endregion
