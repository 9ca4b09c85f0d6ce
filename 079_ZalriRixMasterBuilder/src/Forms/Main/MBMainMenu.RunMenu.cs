/*
 * Routes a main-menu selection, given as up to three menu numbers plus a job reference, to the
 * window or action for that item. Run_Mnu first refuses the selection when the desktop tab is
 * disabled or when a hosted session picks 7-5 or 7-6, and it hands number 99 to RunResource. For
 * other selections it stores the numbers in GlobalConstants.RptMn1 to RptMn3 and clears DlgTxt and
 * DlgDrl. Inside one database connection it checks group rights and licensing, then switches on
 * the stored numbers. Most branches pass a form instance to FormManager.Frm_Shw_Frm, while
 * grid-backed items fill the Dlg globals and pass null with "GridForm", and menu usage is recorded
 * only when no branch returns early.
 */
using System;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.BAL;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.AR;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.Equipment;
using ZalriRix.MasterBuilder.Forms.Estimating;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.Forms.Inventory;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.Forms.Scheduling;
using ZalriRix.MasterBuilder.Forms.Service;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.Forms.MDI;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.DataAccess;
using NorveTor.Foundation.User_Interface;
using NorveTor.SQL;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	internal partial class MBMainMenu : VbxForm
	{
        /// <summary>
        /// Mn1 picks the module, Mn2 the item and Mn3 the sub-item, and jobRef is read only by
        /// option 9-5. Any number with no matching case opens nothing, but the call still goes on
        /// to record menu usage at the end. For example, 4-8 matches no case in the module 4
        /// switch, so only the telemetry call runs.
        /// </summary>
        public void Run_Mnu (int Mn1, int Mn2, int Mn3, string jobRef)
		{
			// This is passed by ref to MessageStrings.Std_Msg, and only the 7-3 branch uses it.
			int lStdRtn = 0;
			
			// This guard runs before anything else, so a refused selection leaves the RptMn and
			// Dlg globals and the rights state as they were.
			if (bigTab1.Enabled == false) {
				MBMessageBox.mbMsgBox("The system menu is disabled while in the desktop edit mode.\r\nEither apply your changes or cancel to activate the menu.");
				return;
			}

			// Hosting integration point check
			if (Initialization.IsHosted() && Mn1 == 7) {
				// Only 7-5 and 7-6 are blocked in a hosted session. Every other module 7 item
				// carries on to the normal checks below.
				if ((Mn2 == 5) || (Mn2 == 6)) {
					MBMessageBox.mbMsgBox("This menu option is not supported when running Sage 100 Contractor in a hosted environment.");
					return;
				}
			}
			
			// Resource entries use 99 and return here, before the globals are reset and before the
			// group-rights and license checks, so none of that later logic applies to them.
			if (Mn1 == 99) {
				RunResource(Mn2, Mn3);
				return;
			}
			
			// Both are cleared on every non-resource selection, so a query or value left by an
			// earlier grid option is not carried into the window opened now.
			GlobalConstants.DlgTxt = "";
			GlobalConstants.DlgDrl = "";
			
			//RECORD THE MENU ITEM CLICKED
			
			GlobalConstants.RptMn1 = Mn1;
			// From here the switch reads these globals rather than the parameters. One branch,
			// 3-4, later overwrites RptMn3, while the telemetry call still gets the original Mn3.
			GlobalConstants.RptMn2 = Mn2;
			GlobalConstants.RptMn3 = Mn3;

			// The using block disposes the connection on every exit path, early returns included.
			// The rights checks in 7-8 and 11-3 and the TakeoffExists lookup in 9-5 reuse this
			// same connection.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
			
			//Verify Group Rights
			if (~DBFunctions.Dbs_Vfy_Grp(connection, GlobalConstants.RptMn1, GlobalConstants.RptMn2, GlobalConstants.RptMn3) != 0)
			{
				// The test above proceeds only when Dbs_Vfy_Grp returns -1, because ~x is zero
				// only for x = -1. A result of -1 gives ~(-1) = 0 and the menu continues, while a
				// result of 0 gives ~0 = -1, which is nonzero, so the method restores the cursors
				// and returns.
				TV1.Cursor = Cursors.Default;
				Cursor.Current = Cursors.Default;
				return;
			}

			// The license check runs after the group-rights check and also returns silently, after
			// restoring the default cursors.
			if (LicenseManagement.IsUseAuthorized() == false) 
            { 
                TV1.Cursor = Cursors.Default; 
                Cursor.Current = Cursors.Default; 
                return; 
            }
			
			// These hold an already open 3-3-1 or 3-3-2 window if one is found in
			// Application.OpenForms. They are declared here because both 3-3 sub-cases assign
			// them.
			VbxForm f;
			VbxForm g;

			//RUN MENU OPTION
			switch (GlobalConstants.RptMn1)
			{
				case 1:
					//GENERAL LEDGER
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_1.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_2.DefInstance);
							break;
						case 3:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_3.DefInstance);
							break;
						case 4:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_4.DefInstance);
							break;
						case 5:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_5.DefInstance);
							break;
						case 6:
							// Users under job level security cannot open 1-6. They get a message
							// and the method returns before the form is shown or usage is
							// recorded.
							if (GlobalConstants.UserSubjectToJobLevelSecurity)
							{
								MBMessageBox.mbMsgBox("Access rights have not been granted to this option because you are subject to job level security.");
								TV1.Cursor = Cursors.Default;
								Cursor.Current = Cursors.Default;
								return;
							}
						    FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_6.DefInstance, 1);
							break;
						case 7:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_7.DefInstance);
							break;
						case 8:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_8.DefInstance);
							break;
						case 9:
							//GLCOM1-9.FRM	Company Information
							GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("dptmnt");
							// Grid items set DlgTxt from Dbs_Mak_Qry, a title and DlgEdt = -1.
							// This one also sets OptionsMenu_DropDownItem to 3, which this method
							// sets only for 1-9, 5-3-4 and 9-8 and never clears.
							GlobalConstants.DlgTtl = "1-9 Company Departments";
							GlobalConstants.OptionsMenu_DropDownItem = 3; ;
							GlobalConstants.DlgEdt = -1;
							// The call gets no form and no query, so what the grid needs has to
							// reach it through the globals assigned just above, and they must be
							// set before this line.
							FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							break;
						case 10:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_10.DefInstance);
							break;
						case 11:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.Frm1_11.DefInstance);
							break;
					}
					break;
				// Every Mn2 value under module 2 opens ReportPrinting, because this case has no
				// inner switch.
				case 2:
					//REPORTS-FORMS
					FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
					break;
				case 3:
					//ACCOUNTS RECEIVABLE
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							// ReportPrinting is called with no argument naming the item. The
							// RptMn1 to RptMn3 globals stored earlier are the only per-item state
							// visible here, and the same holds for every other ReportPrinting
							// branch.
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_2.DefInstance);
							break;
					// Sub-items 1 and 2 share the Frm3_3 class. An open window is found by its
					// title prefix and brought up again, and a new instance is created only when
					// none exists.
					case 3:
						switch (GlobalConstants.RptMn3)
                        {
                            case 1:
                                {
                                    f = null;
                                    foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                                    {
                                        // The trailing space in the prefix means a title such as
                                        // "3-3-10" does not match "3-3-1 ".
                                        if (form.Text.StartsWith("3-3-1 "))
                                        {
                                            f = (ZalriRix.MasterBuilder.CodePort.Controls.VbxForm)form;
                                            break;
                                        }
                                    }

                                    if (f != null)
                                    {
                                        FormManager.Frm_Shw_Frm(f);
                                    }
                                    else
                                    {
                                        // This new instance is flagged with isElectronicReceipts =
                                        // false, which separates it from the 3-3-2 window built
                                        // below from the same class.
                                        Frm3_3 frm = new Frm3_3();
                                        frm.isElectronicReceipts = false;
                                        FormManager.Frm_Shw_Frm(frm);
                                    }                  
                                    break;
                                }
                            case 2:
                                {
                                    g = null;
                                    foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                                    {
                                        if (form.Text.StartsWith("3-3-2 "))
                                        {
                                            g = (ZalriRix.MasterBuilder.CodePort.Controls.VbxForm)form;
                                            break;
                                        }
                                    }

                                    if (g != null)
                                    {
                                        FormManager.Frm_Shw_Frm(g);
                                    }
                                    else
                                    {
                                        // This is the electronic-receipts variant, so the flag is
                                        // set to true before the form is shown.
                                        Frm3_3 frm = new Frm3_3();
                                        frm.isElectronicReceipts = true;
                                        FormManager.Frm_Shw_Frm(frm);
                                    }
                                    break;
                                }                            
                        }       
						break;
						case 4:
							// Option 3-4 sets NoVarVal to -1 and forces RptMn3 to 0 before opening
							// ReportPrinting, so whatever Mn3 the caller passed is not what the
							// globals hold. For example, a call of 3-4-2 leaves RptMn3 at 0.
							GlobalConstants.NoVarVal = -1;
							GlobalConstants.RptMn3 = 0;
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 5:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_5.DefInstance);
							break;
						case 6:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_6.DefInstance);
							break;
						case 7:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_7.DefInstance);
							break;
					    case 8:
					        FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_8.DefInstance);
                            break;
						case 9:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_9.DefInstance);
							break;
						case 10:
							// Under 3-10, sub-items 3, 7 and 8 go to ReportPrinting and the others
							// open their own forms. An unlisted Mn3 shows nothing.
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_10_1.DefInstance);
									break;
								case 2:
                                    FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_10_2.DefInstance);
									break;
								case 3:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
								case 4:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_10_4.DefInstance);
									break;
								case 5:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_10_5.DefInstance);
									break;
								case 6:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_10_6.DefInstance);
									break;
							    case 7:
							        FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							        break;
                                case 8:
                                    FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							        break;
							}
							break;
						case 11:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.Frm3_11.DefInstance);
							break;
					}
					break;
				case 4:
					//ACCOUNTS PAYABLE
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_2.DefInstance);
							break;
						case 3:
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_3_1.DefInstance);
									break;
								case 2:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_3_2.DefInstance);
									break;
								case 3:
									// Only 4-3-3 passes the extra argument 1 among the 4-3
									// sub-items.
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_3_3.DefInstance, 1);
									break;
							}
							break;
						case 4:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_4.DefInstance);
							break;
						case 5:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_5.DefInstance);
							break;
						case 6:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_6.DefInstance);
							break;
						case 7:
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_7_1.DefInstance);
									break;
								case 2:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_7_2.DefInstance);
									break;
								case 3:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_7_3.DefInstance);
									break;
								case 4:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_7_4.DefInstance);
									break;
								case 5:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_7_5.DefInstance);
									break;
								case 6:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_7_6.DefInstance);
									break;
								case 7:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AP.Frm4_7_7.DefInstance);
									break;
							}
							break;
					}
					break;
				case 5:
					//PAYROLL
					switch (GlobalConstants.RptMn2)
					{
						case 1:	//PAYROLL | Payroll Calculations
							// Only sub-item 11 has its own form, and every other Mn3 under 5-1,
							// including unlisted values, falls to ReportPrinting.
							switch (GlobalConstants.RptMn3)
							{
								case 11:	//Pension/Non-Perm					
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_1_11.DefInstance);
									break;
								default:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
							}
							break;
						case 2:	//PAYROLL | Setup / Maintenance
							switch (GlobalConstants.RptMn3)
							{
								case 1:	//Employees
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_2_1.DefInstance);
									break;
								case 2:	//Direct Deposit
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_2_2.DefInstance);
									break;
								case 3:	//Tax Tables
									// This is the same job-level-security refusal as in 1-6. It
									// returns, so no usage is recorded for the attempt.
									if (GlobalConstants.UserSubjectToJobLevelSecurity)
									{
										MBMessageBox.mbMsgBox("Access rights have not been granted to this option because you are subject to job level security.");
										TV1.Cursor = Cursors.Default;
										Cursor.Current = Cursors.Default;
										return;
									}
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_2_3.DefInstance);
									break;
								case 4:	//Print Checks
									{
										int i;
										// An expired subscription blocks check printing for every
										// user, supervisors included. Std_Msg gets message number
										// 35 and a local return variable that is not read
										// afterwards.
										if (GlobalConstants.IsExpiredSubscription)
										{
											i = 0;
											MessageStrings.Std_Msg(35, ref i, "");
											return;
										}

										// Supervisors skip both the PmChk test and the job-level
										// test that follow. Anyone else needs a nonzero PmChk and
										// must not be under job level security.
										if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor == false)
										{
											if (GlobalConstants.PmChk == 0)
											{
												string text = "checks";
												// Only the wording of the refusal changes with the
												// product edition, and the rights rule stays the
												// same.
												if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
												{
													text = "cheques";
												}
												MBMessageBox.mbMsgBox("You have not been granted rights to print " + text + " in this company!");
												TV1.Cursor = Cursors.Default;
												Cursor.Current = Cursors.Default;
												return;
											}
											if (GlobalConstants.UserSubjectToJobLevelSecurity)
											{
												MBMessageBox.mbMsgBox("Access rights have not been granted to this option because you are subject to job level security.");
												TV1.Cursor = Cursors.Default;
												Cursor.Current = Cursors.Default;
												return;
											}
										}

										// As in 3-4, NoVarVal is set to -1 before ReportPrinting
										// opens for this item.
										GlobalConstants.NoVarVal = -1;
										FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
										break;
									}
								case 5:	//Process Payroll
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_2_5.DefInstance, 1);
									break;
								case 6:	//Payroll Deductions
									if (GlobalConstants.UserSubjectToJobLevelSecurity)
									{
										MBMessageBox.mbMsgBox("Access rights have not been granted to this option because you are subject to job level security.");
										TV1.Cursor = Cursors.Default;
										Cursor.Current = Cursors.Default;
										return;
									}
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_2_6.DefInstance);
									break;
								// Sub-items 7 and 8 share one branch and both open ReportPrinting.
								case 7:
								case 8:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
							}
							break;
						case 3:	//PAYROLL | Maintenance Files
							switch (GlobalConstants.RptMn3)
							{
								case 1:	//Completed Payroll Records
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_3_1.DefInstance);
									break;
								case 2:	//Workers Comp
									// Sub-items 2 to 6 follow the grid pattern, in which they set
									// the query, title and DlgEdt and then pass null with
									// "GridForm".
									GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("wkrcmp");
									GlobalConstants.DlgTtl = "5-3-2 Workers' Compensation";
									GlobalConstants.DlgEdt = -1;
									FormManager.Frm_Shw_Frm(null, 1, "GridForm");
									break;
								case 3:	//Positions
									GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("paypst");
									GlobalConstants.DlgTtl = "5-3-3 Employee Positions";
									GlobalConstants.DlgEdt = -1;
									FormManager.Frm_Shw_Frm(null, 1, "GridForm");
									break;
								case 4:	//Paygroups
									GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("paygrp");
									GlobalConstants.DlgTtl = "5-3-4 Paygroups";
									GlobalConstants.DlgEdt = -1;
									// Paygroups is the only payroll grid here that also sets
									// OptionsMenu_DropDownItem, here to 1.
									GlobalConstants.OptionsMenu_DropDownItem = 1; ;
									FormManager.Frm_Shw_Frm(null, 1, "GridForm");
									break;
								case 5:	//Unions
									GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("payuni");
									GlobalConstants.DlgTtl = "5-3-5 Payroll Unions";
									GlobalConstants.DlgEdt = -1;
									FormManager.Frm_Shw_Frm(null, 1, "GridForm");
									break;
								case 6:	//Local Tax Table
									GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("loctax");
									GlobalConstants.DlgTtl = "5-3-6 Local Payroll Tax";
									GlobalConstants.DlgEdt = -1;
									FormManager.Frm_Shw_Frm(null, 1, "GridForm");
									break;
								
								case 7:	//Other Earnings/Deductions - Setup
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_3_7.DefInstance);
									break;
								case 8:	//Job Cost Earnings
									// Access needs a supervisor, and then either no payroll
									// administrator exists or the user has payroll admin rights.
									// The condition reduces to !PayrollAdminExists ||
									// UserHasPayrollAdminRights. The break inside the if leaves
									// the switch, so a granted user skips the refusal messages
									// below.
									if (Security.IsCurrentUserSupervisor)
									{
										//Company admin is required for setup/edit/delete
										if (PayrollSecurity.PayrollAdminExists == false ||
										    (PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights))
										{
											FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_3_8.DefInstance);
											break;
										}
									}
									
									// The message is chosen from which rights are missing. A
									// supervisor without payroll rights, when a payroll admin
									// exists, gets the first message. A non-supervisor gets the
									// combined message if a payroll admin exists, and the
									// company-admin-only message if none exists.
									if (Security.IsCurrentUserSupervisor)
									{
										MBMessageBox.mbMsgBox("You also need payroll administration rights to access this option.");
									}
									else
									{
										if (PayrollSecurity.PayrollAdminExists)
										{
											MBMessageBox.mbMsgBox("You need both company administrator rights and payroll administration rights to access this option.");
										}
										else
										{
											MBMessageBox.mbMsgBox("You need company administrator rights to access this option.");
										}
									}
									
									// A refusal here ends with break rather than return, so the
									// usage telemetry at the end still records the attempt.
									TV1.Cursor = Cursors.Default;
									Cursor.Current = Cursors.Default;
									break;
								case 9:	//Job Cost Deductions
									// BlockedDueToPayrollSecurity decides the refusal, and this
									// branch only restores the cursors and returns without a
									// message of its own.
									if (DBFunctions.BlockedDueToPayrollSecurity())
									{
										TV1.Cursor = Cursors.Default;
										Cursor.Current = Cursors.Default;
										return;
									}
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_3_9.DefInstance);
									break;
								case 10:	//Payroll Clear
									// This uses the same supervisor and payroll-admin rule as
									// 5-3-8, with the same three refusal messages and the same
									// break that lets usage be recorded.
									if (Security.IsCurrentUserSupervisor)
									{
										//Company admin is required for maintenance
										if (PayrollSecurity.PayrollAdminExists == false ||
										    (PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights))
										{
											FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_3_10.DefInstance);
											break;
										}
									}

									if (Security.IsCurrentUserSupervisor)
									{
										MBMessageBox.mbMsgBox("You also need payroll administration rights to access this option.");
									}
									else
									{
										if (PayrollSecurity.PayrollAdminExists)
										{
											MBMessageBox.mbMsgBox("You need both company administrator rights and payroll administration rights to access this option.");
										}
										else
										{
											MBMessageBox.mbMsgBox("You need company administrator rights to access this option.");
										}
									}

									TV1.Cursor = Cursors.Default;
									Cursor.Current = Cursors.Default;
									break;
							}
							break;
						case 4:	//PAYROLL | Periodic Payroll Processing
							switch (GlobalConstants.RptMn3)
							{
								case 1:	//Registers
									// Registers and Employee Entry are gated by the same
									// BlockedDueToPayrollSecurity check as 5-3-9.
									if (DBFunctions.BlockedDueToPayrollSecurity())
									{
										TV1.Cursor = Cursors.Default;
										Cursor.Current = Cursors.Default;
										return;
									}
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_4_1.DefInstance);
									break;
								case 2:	//Employee Entry
									if (DBFunctions.BlockedDueToPayrollSecurity())
									{
										TV1.Cursor = Cursors.Default;
										Cursor.Current = Cursors.Default;
										return;
									}
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_4_2.DefInstance);
									break;
								case 3:	//Period End Reports
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
							}
							break;
						case 5:	//PAYROLL | Period Close
							switch (GlobalConstants.RptMn3)
							{
								case 1:	//Period Close
									// Only sub-item 1 has its own form, and every other Mn3 under
									// 5-5 opens ReportPrinting.
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_5_1.DefInstance);
									break;
								default:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
							}
							break;
						case 6:	//PAYROLL | Periodic Reporting
							switch (GlobalConstants.RptMn3)
							{
								case 1:	//Earning Transaction Reports
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
								case 2:	//References
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_2.DefInstance);
									break;
								case 3:	//Review Timecards
									// Review (5-6-3) and edit (5-6-4) share one Frm5_6_34
									// instance, and its title prefix shows which mode it is in.
									// Opening one mode while the form is titled for the other is
									// refused.
									if (ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34.DefInstance.Text.StartsWith("5-6-4 "))
									{
										MBMessageBox.mbMsgBox("You cannot open 5-6-3 while you have 5-6-4 open. You need to first close 5-6-4 before proceeding.");
										TV1.Cursor = Cursors.Default;
										Cursor.Current = Cursors.Default;
										return;
									}
									// The mode flag is set on the shared instance before it is
									// shown, so the form opens in the mode of the item clicked.
									ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34.DefInstance.IsFormInReviewMode = true;
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34.DefInstance, 0);
									break;
								case 4:	//Edit Timecards
									if (ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34.DefInstance.Text.StartsWith("5-6-3 "))
									{
										MBMessageBox.mbMsgBox("You cannot open 5-6-4 while you have 5-6-3 open. You need to first close 5-6-3 before proceeding.");
										TV1.Cursor = Cursors.Default;
										Cursor.Current = Cursors.Default;
										return;
									}
									// This is the edit mode of the same shared instance, so the
									// flag is set to false before showing.
									ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34.DefInstance.IsFormInReviewMode = false;
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_34.DefInstance, 0);
									break;
								case 5:	//Time Clock Data import
									// A fresh CreateTimecards object is built on each selection
									// and flagged with IsRunningFrom5_6_5 before it is shown.
									CreateTimecards cCreateTimecards = new CreateTimecards();
									cCreateTimecards.IsRunningFrom5_6_5 = true;
									FormManager.Frm_Shw_Frm(cCreateTimecards, 1);
									break;
								case 6:	//Time Clock Interface Options
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Payroll.Frm5_6_6.DefInstance);
									break;
							}
							break;
					}
					break;
				case 6:
					//PROJECTS
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_2.DefInstance);
							break;
						case 3:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_3.DefInstance);
							break;
						case 4:
							// Only sub-item 1 under 6-4 has its own form, and any other Mn3 opens
							// ReportPrinting.
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_4_1.DefInstance);
									break;
								default:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
							}
							break;
						case 5:
							//PROMAS COST CODES
							GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("cstcde");
							// Cost codes use the grid pattern, with the query from
							// Dbs_Mak_Qry("cstcde") and an editable grid.
							GlobalConstants.DlgTtl = "6-5 Cost Codes";
							GlobalConstants.DlgEdt = -1;
							FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							break;
						case 6:
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_6_1.DefInstance);
									break;
								case 2:
								// Sub-items 2, 3 and 4 share one ReportPrinting branch, and an
								// unlisted Mn3 shows nothing.
								case 3:
								case 4:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
							}
							break;
						case 7:
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_7_1.DefInstance);
									break;
								default:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
									break;
							}
							break;
						case 8:
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_1.DefInstance);
									break;
								case 2:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_2.DefInstance);
									break;
								case 3:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_8_3.DefInstance);
									break;
							}
							break;
						case 9:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_9.DefInstance);
							break;
						case 10:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_10.DefInstance);
							break;
						case 11:
							switch (GlobalConstants.RptMn3)
							{
								case 1:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_1.DefInstance);
									break;
								case 2:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_2.DefInstance);
									break;
								case 3:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_3.DefInstance);
									break;
								case 4:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_4.DefInstance);
									break;
								case 5:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_5.DefInstance);
									break;
								case 6:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_6.DefInstance);
									break;
								case 7:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_7.DefInstance);
									break;
								case 8:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_8.DefInstance);
									break;
								case 9:
									FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_11_9.DefInstance);
									break;
							}
							break;
						case 12:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance, 1);
							// The DefInstance reference is set to null right after the call
							// returns, so this branch never leaves the shown instance stored in
							// that property.
							ZalriRix.MasterBuilder.Forms.ProjectManagement.Frm6_12.DefInstance = null;
							break;
					}
					break;
				case 7:
					//UTILITIES
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.Frm7_1.DefInstance);
							break;
						case 2:
							switch (GlobalConstants.RptMn3)
							{
								case 1: // "7-2-1 Security Groups"
									// All three 7-2 sub-items are supervisor-only, and each one
									// shows the same refusal text otherwise.
									if (Security.IsCurrentUserSupervisor)
									{
										GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("grplst");
										GlobalConstants.DlgTtl = "7-2-1 Security Groups";
										GlobalConstants.DlgEdt = -1;
										FormManager.Frm_Shw_Frm(null, 1, "GridForm");
									}
									else
									{
										MBMessageBox.mbMsgBox("Company administrator rights are required to access this option!");
									}
									break;
								case 2:
									if (Security.IsCurrentUserSupervisor)
									{
										FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.Frm7_2_2.DefInstance, 1);
									}
									else
									{
										MBMessageBox.mbMsgBox("Company administrator rights are required to access this option!");
									}
									break;
								case 3:
									if (Security.IsCurrentUserSupervisor)
									{
										// Frm7_2_3 is built new each time instead of being taken
										// from a DefInstance.
										FormManager.Frm_Shw_Frm(new ZalriRix.MasterBuilder.Forms.Utilities.Frm7_2_3(), 1);
									}
									else
									{
										MBMessageBox.mbMsgBox("Company administrator rights are required to access this option!");
									}
									break;
							}
							// The cursors are reset after every 7-2 sub-item, whether it was
							// granted or refused, and the branch then breaks, so usage is still
							// recorded.
							TV1.Cursor = Cursors.Default;
							Cursor.Current = Cursors.Default;
							break;
						case 3:
							// The database repair path needs exclusive database access. Otherwise
							// Std_Msg reports message 31 with the action text and the method
							// returns.
							if (DatabaseConnection.singleton.ExclusiveAccess == false)
							{
								lStdRtn = 0;
								MessageStrings.Std_Msg(31, ref lStdRtn, "repair a database");
								TV1.Cursor = Cursors.Default;
								Cursor.Current = Cursors.Default;
								return;
							}
							// UsrSpr is read right after the SupportPassword call returns. A
							// nonzero value opens Frm7_3, and UsrSpr is then reset to 0 so that a
							// later 7-3 selection starts from zero.
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.SupportPassword.DefInstance, 1);
							if (GlobalConstants.UsrSpr != 0)
							{
								FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.Frm7_3.DefInstance, 1);
								GlobalConstants.UsrSpr = 0;
							}
							break;
						case 4:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.Frm7_4.DefInstance, 1);
							break;
						case 5:
							// A new Frm7_5 is built on each selection, and it is passed with the
							// extra argument 1.
							FormManager.Frm_Shw_Frm(new ZalriRix.MasterBuilder.Forms.Utilities.Frm7_5(), 1);
							break;
						case 6:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.Frm7_6.DefInstance, 1);
							break;
						// This follows the same rule as 5-3-8, but it checks supervisor status
						// through IsUserSupervisor(GlobalConstants.CurUsr) rather than
						// IsCurrentUserSupervisor. The break inside the inner if leaves the switch
						// once the form is shown.
						case 7:
							//Check for company administrator security
							if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
							{
								//Company admin is required for setup
								if (PayrollSecurity.PayrollAdminExists == false ||
								    (PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights))
								{
									FormManager.Frm_Shw_Frm(new ZalriRix.MasterBuilder.Forms.Utilities.Frm7_7(), 1);
									break;
								}
							}

							// The refusal wording depends on which rights are missing. Unlike
							// 5-3-8, this path does not reset the cursors before its break.
							if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
							{
								MBMessageBox.mbMsgBox("Payroll administration rights are also required to access this option.");
							}
							else
							{
								if (PayrollSecurity.PayrollAdminExists)
								{
									MBMessageBox.mbMsgBox("Both company administrator rights and payroll administration rights are required to access this option.");
								}
								else
								{
									MBMessageBox.mbMsgBox("Company administrator rights are required to access this option.");
								}
							}
							
							break;
						case 8:
							// Here a result of 0 from Dbs_Vfy_Grp means no access to menu 5-2-1,
							// which Frm7_8 relies on. The check reuses the open connection and
							// returns before the form is shown.
							if (DBFunctions.Dbs_Vfy_Grp(connection, 5, 2, 1) == 0)
							{
								TV1.Cursor = Cursors.Default;
								Cursor.Current = Cursors.Default;
								MBMessageBox.mbMsgBox("You do not have access rights to menu 5-2-1 Employees, which you need to use this window.");
								return;
							}				
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.Frm7_8.DefInstance);
							break;
					}
					break;
				case 8:
					//EQUIPMENT
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Equipment.Frm8_2.DefInstance);
							break;
						case 3:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Equipment.Frm8_3.DefInstance);
							break;
						case 4:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Equipment.Frm8_4.DefInstance);
							break;
						case 5:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Equipment.Frm8_5.DefInstance);
							break;
						case 6:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Equipment.Frm8_6.DefInstance);
							break;
						case 7:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Equipment.Frm8_7.DefInstance);
							break;
					}
					break;
				case 9:
					{
                        // Drw is used only by option 9-5, where it holds the numeric value parsed
                        // from jobRef.
                        decimal Drw;
                        switch (GlobalConstants.RptMn2)
                        {
                            case 1:
                                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
                                break;
                            case 2:
                                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_2.DefInstance);
                                break;
                            case 3:
                                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_3.DefInstance);
                                break;
                            case 4:
                                //ESTIMAT FOLDER OPTION
                                GlobalConstants.DlgOpt = 1;
                                // DlgOpt is set to 1 before Frm9_4 is shown for the 9-4 option.
                                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_4.DefInstance);
                                break;
                            case 5:
                                // The job reference arrives as text and is converted here, so the
                                // takeoff lookup below works on a number.
                                Drw = MBString.Str_Num_Val(jobRef);
                                // The takeoff lookup runs when Frm9_5 is already open or when Drw
                                // is positive. Otherwise, for example when Drw is 0 and Frm9_5 is
                                // closed, the TakeoffLaunch window opens instead.
                                if (FormManager.Frm_Is_Opn("Frm9_5") || Drw > 0)
                                {
                                    bool TakeOff_Loaded = true;
                                    // BackgroundLoad runs before Drw is written into Text1[0]. A
                                    // missing takeoff leaves TakeOff_Loaded false, so nothing is
                                    // shown and no message is given.
                                    if (TakeoffExists(connection, Drw))
                                    {
                                        //load the previous Takeoff
                                        ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance.BackgroundLoad();
                                        ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance.Text1[0].Text = Drw.ToString();
                                    }
                                    else
                                    {
                                        TakeOff_Loaded = false;
                                    }
                                    if (TakeOff_Loaded)
                                    {
                                        FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_5.DefInstance);
                                    }
                                }
                                else
                                {
                                    FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Estimating.TakeoffLaunch.DefInstance);
                                }
                                break;
                            case 6:
                                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_6.DefInstance);
                                break;
                            case 7:
                                FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Estimating.Frm9_7.DefInstance);
                                break;
                            case 8:
                                GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("brdftg");
                                GlobalConstants.DlgTtl = "9-8 Board Footage";
                                // Board footage also sets GrdPck and OptionsMenu_DropDownItem = 2
                                // along with the usual grid globals before the "GridForm" call.
                                GlobalConstants.GrdPck = "prtcls*1,1*prtcls.recnum,prtcls.clsnme*1";
                                GlobalConstants.OptionsMenu_DropDownItem = 2; ;
                                GlobalConstants.DlgEdt = -1;
                                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                                break;
                        }
                        break;
                    }
				case 10:
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 2:
							// The task list is another grid item, with its query from
							// Dbs_Mak_Qry("schtsk") and an editable grid.
							GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("schtsk");
							GlobalConstants.DlgTtl = "10-2 Task List";
							GlobalConstants.DlgEdt = -1;
							FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							break;
						case 3:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Scheduling.Frm10_3.DefInstance);
							break;
					}
					break;
				case 11:
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Service.Frm11_2.DefInstance);
							break;
						case 3:
							// The dispatch board comes from FormManager.Frm_Get_Dispatch rather
							// than a DefInstance, and its edit flags are set before it is shown.
							ZalriRix.MasterBuilder.Forms.Service.DispatchBoard dispatchBoard = (ZalriRix.MasterBuilder.Forms.Service.DispatchBoard)FormManager.Frm_Get_Dispatch();
							// Editing needs three things: a nonzero rights result for 11-2 (passed
							// with true), a subscription that has not expired, and either PmSave
							// nonzero or supervisor status. For example, a supervisor with PmSave
							// 0 and valid rights still gets an editable board.
							if (DBFunctions.Dbs_Vfy_Grp(connection, 11, 2, 0, true) != 0 && !GlobalConstants.IsExpiredSubscription &&
                                (GlobalConstants.PmSave != 0 || ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor))
							{
								dispatchBoard.IsEditable = true;
								// Delete rights are copied from gblnHasDeleteRights only when the
								// board is editable, and they are always false otherwise.
								dispatchBoard.HasDeleteRights = GlobalConstants.gblnHasDeleteRights;
							}
							else
							{
								dispatchBoard.IsEditable = false;
								dispatchBoard.HasDeleteRights = false;
							}
							FormManager.Frm_Shw_Frm(dispatchBoard);
							break;
					}
					break;
				case 12:
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Inventory.Frm12_2.DefInstance);
							break;
						case 3:
							// Inventory locations use the grid pattern and leave
							// OptionsMenu_DropDownItem untouched.
							GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("invloc");
							GlobalConstants.DlgTtl = "12-3 Inventory Locations";
							GlobalConstants.DlgEdt = -1;
							FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							break;
						case 4:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Inventory.Frm12_4.DefInstance);
							break;
						case 5:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Inventory.Frm12_5.DefInstance, 1);
							break;
					}
					break;
				case 13:
					switch (GlobalConstants.RptMn2)
					{
						case 1:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ReviewAndReporting.Frm13_1.DefInstance);
							break;
						case 2:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ReviewAndReporting.Frm13_2.DefInstance);
							break;
						case 3:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.ReviewAndReporting.ReportWriter.DefInstance);
  							break;
						case 4:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 5:
                            // A new FormDesigner is created for each selection, and so is Frm13_9
                            // in case 9.
                            FormManager.Frm_Shw_Frm(new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.FormDesigner());
							break;
						case 6:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 7:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.ReportPrinting.DefInstance);
							break;
						case 8:
							FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Utilities.ReportFinderAdv.DefInstance);
							break;
						case 9:
                            FormManager.Frm_Shw_Frm(new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.Frm13_9(), 1);
						    break;
					}
					break;
				 
			}


            // Usage is recorded with the original parameters rather than the RptMn globals, so a
            // 3-4 call reports its passed Mn3 even though RptMn3 was forced to 0. Every return
            // above skips this line.
            Sage.ApplicationTelemetry.AppTel.RecordMenuUsage(Mn1, Mn2, Mn3);
			}
		}
	}
}
