/*
 * Backs a payroll form: on load it reads two payroll options from the MscTbl settings table into
 * menu check marks, and the menu handlers let users with the right permissions flip them and write
 * them back. Most text-box and key handlers route to shared Frm_ helpers through the Changes and
 * LstFcs fields. The remaining methods are calculation helpers. They read deduction overrides,
 * fill per-line workers' compensation gross and wage arrays, compute additional employee Medicare
 * tax, and sum year-to-date quarter amounts from the employee QTD list. MBTax, created in Load,
 * supplies the Medicare threshold and rate.
 */
using Sage.ApplicationTelemetry;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.HelpViewer;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.PayrollTax;
using ZalriRix.MasterBuilder.CodePort.Controls;
using static ZalriRix.MasterBuilder.UIManagement.FormManager;
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_3 : VbxForm
	{

		/// <summary>
		/// Copies this payroll record's deduction overrides from TmCdDd into DedEmr and DedOvr, at
		/// the position Sch_RecNum finds for each row's calculation number in ClcPrp. Rows whose
		/// calculation is not found (position 0 or less) are skipped, so the arrays keep their
		/// earlier values for those calculations.
		/// </summary>
		private void Red_Ded_Ovr(Transaction transaction, decimal RcdNbr, ClcAry[] ClcPrp, decimal[] DedEmr, string[] DedOvr)
		{

			int recnum = 0;
			int varrin = 0;
			string sqlcmd = String.Empty;
            string datafields = String.Empty;

            datafields = "clcnum,amount,ovrrid";

            // RcdNbr is a decimal, so it is concatenated as a number with no quotes.
            sqlcmd = "Select " + datafields + " From TmCdDd Where RecNum = " + RcdNbr;

            string[] result = new string[4];
            bool readDeleted = true;
            string databaseError = string.Empty;
            ZalriRix.DataAccess.RowData rowData = ZalriRix.DataAccess.MiddleMan.ReadData(transaction, sqlcmd, false, out databaseError, string.Empty, readDeleted, false);

            List<string> queryData = rowData.GetFieldData();
            foreach (string line8Data in queryData)
            {
                // Fields are read from positions 1 to 3 in the order of datafields: calculation
                // number, amount, then override text.
                result = line8Data.ConvertToStringArray();
                varrin = (int)result[1].Str_Num_Val();
                // Converts the calculation number to its position in ClcPrp, and that position is
                // the index used in both output arrays.
                recnum = Sch_RecNum(ClcPrp, varrin);
                if (recnum > 0)
                {
                    DedEmr[recnum] = result[2].Str_Num_Val();
                    DedOvr[recnum] = result[3];
                }

            }

		}
		/// <summary>
		/// Sets up the form through Frm_Frm_Lod, sets the undo-compute option from the user's
		/// rights, and loads the two withholding options on the edition where they are shown. It
		/// then creates the US and Canadian payroll tax engines used by the calculation helpers.
		/// </summary>
		private void Frm5_2_3_Load(object eventSender, System.EventArgs eventArgs)
		{


			string frmnme = "mscfld";
            formBasicCaption = this.Text;
			// The form caption is saved before loading so that Shown can rebuild the title from
			// it.
			Frm_Frm_Lod( ref  Changes, frmnme, this );

            // An operator with security rights only to run the limited payroll report should never see this option
            rdoUndoFinalCompute.Enabled = (Security.IsUserSupervisor(GlobalConstants.CurUsr) == true) || (PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights);
            // Runs after the undo option's Enabled state is set, so the compute/uncompute buttons
            // see the permission just decided.
            SetComputeUncomputeButtonsEnablement();

			// Only display the options to the user if its 50 Series.
			if ( GateKeeper.GetProductEdition() == ProductEdition.x50 )
			{
				// Load pads the key to 150 characters and upper-cases it before looking up the
				// MscTbl row, whose dtanme column holds this key.
				string COA_ACCT_IDENTIFIER = MBString.Str_Pad_Wrd( "M5M2M3Reciprocity", 150, false ).ToUpper(); // this COA_ACCT_IDENTIFIER isn't tied to an account, it is just the way we identify reciprocity in the database
                using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
				{

					string db_data = MiddleMan.GetField(connection, "MscTbl", "DtaLin", COA_ACCT_IDENTIFIER, "dtanme");

					// A missing or blank setting is read as off.
					if ( db_data == "" )
						db_data = "False";

                    Boolean db_data_bool;
                    // Some companies have the Boolean stored as True and False rather than 1 and 0
                    if ( db_data.ToLower().Equals("true") || (!db_data.ToLower().Equals("false") && (Convert.ToBoolean(Double.Parse(db_data))) ) )
                        db_data_bool = true;
                    else
                        db_data_bool = false;
                    
                    Mnu_ReciprocalStateIncomeTaxWithholding.Checked = db_data_bool;
                    
                    if ( Mnu_ReciprocalStateIncomeTaxWithholding.Checked )
                      // Record on internal usage that the reciprocity setting is turned on.
					  AppTel.RecordUsage("StateIncomeTaxReciprocity");

                    // Adding WithHolding SIT On Out of State Earnings option
					Mnu_OutOfStateWithholding.Checked = ZalriRix.BusinessLogic.Payroll.IsOutOfStateWithholdingEnabled(connection);
					// Usage is only recorded when the setting is on, once per form load.
					if ( Mnu_OutOfStateWithholding.Checked)
						// Record on internal usage that the out-of-state withholding setting is turned on.
						AppTel.RecordUsage("WithholdSitOnOutOfStateWages");
                }
			}
			else
			{
				// Remove the options from the view.
				MainMenu1.Items.RemoveByKey("Mnu_Options");
			}
            using ( DatabaseConnection.singleton.Database.CreateConnection() )
            {
                // Both tax engines are created and initialised with the same key.
                // ComputeAdditionalEmployeeMedicareTax depends on MBTax being set here.
                MBTax = new PayrollTaxes();
                MBTax.Init("PAYROLL_TAX_INIT_KEY");
                MBTax_Canada = new PayrollTaxes_Canada();
                MBTax_Canada.Init("PAYROLL_TAX_INIT_KEY");
            }


        }
        /// <summary>
        /// Toggles reciprocal state withholding after an OK/Cancel confirmation and saves the new
        /// state to MscTbl. A user who is a supervisor passes when no payroll administrator is set
        /// up, or when the user also holds payroll admin rights. Everyone else falls through to a
        /// message naming the missing rights.
        /// </summary>
        private void Mnu_ReciprocalStateIncomeTaxWithholding_Click( object sender, EventArgs e )
		{
			if ( Security.IsCurrentUserSupervisor )
			{
				if ( !PayrollSecurity.PayrollAdminExists || ( PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights ) )
				{
                    // bullet character for the listed items
                    char dot = Convert.ToChar(8226);
                    // The unchecked state means the user is turning the option on, so the turn-on
                    // explanation is shown.
                    if ( !Mnu_ReciprocalStateIncomeTaxWithholding.Checked )
					{
						if ( MBMessageBox.mbMsgBox( "You’re turning on the option to use reciprocal state tax withholding rules.\n\n"
                                                    + "For employees with a non-resident state income tax calculation in their employee record that is not Active, Sage will:\n\n"
                                                     + dot.ToString() +  "  Attribute the wages earned as a non-resident to the employee’s home state.\n\n" 
                                                     + dot.ToString() +  "  Calculate withholdings on those wages as if they were earned in the employee’s home state.\n\n" 
                                                    + "Click OK to continue.", 1
                                                    ) == MBMessageBox.mbCancel )
							return;
					}
					else
					{
						if ( MBMessageBox.mbMsgBox( "You’re turning off the option to use reciprocal state tax withholding rules.\n\n"
                                                    + "For employees with a non-resident state income tax calculation in their employee record that is not Active, Sage will:\n\n"
                                                    + dot.ToString() + "  Attribute the wages earned as a non-resident to the state where the wages were earned.\n\n"
                                                    + dot.ToString() + "  Not compute any withholdings on those wages.\n\n"
                                                    + "Click OK to continue.", 1
                                                    ) == MBMessageBox.mbCancel )
							return;
					}

					string dta = String.Empty;

					// The check mark is flipped before saving, because its new value is what gets
					// written.
					Mnu_ReciprocalStateIncomeTaxWithholding.Checked = !Mnu_ReciprocalStateIncomeTaxWithholding.Checked;

					dta = "M5M2M3Reciprocity"; // this dta isn't tied to an account, it is just the way we identify reciprocity in the database
					dta = MBString.Str_Pad_Wrd( dta, 150, false );
                    using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
					{
						try
						{
							using ( Transaction transaction = connection.BeginTransaction() )
							{
								// Writes "True" or "False" into dtalin of the row keyed by the
								// padded name; Load accepts either spelling when it reads the
								// value back.
								MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_ReciprocalStateIncomeTaxWithholding.Checked.ToString(), dta, "dtanme" ) ;

                                transaction.Commit();
							}
						}
						catch ( SQLException sql_err )
						{
							// SQL failures are logged and shown to the user, but the check mark
							// stays in its new state.
							Log.Exception( sql_err );
							MessageStrings.ShowSQLErrorMessage( sql_err.Message );
						}
					}
					// This return keeps a permitted user from reaching the permission messages
					// below.
					return;
				}
			}

			// The messages are chosen by which right is missing: payroll admin only, both rights,
			// or supervisor only.
			if ( Security.IsCurrentUserSupervisor )
			{
				MBMessageBox.mbMsgBox( "You also need payroll administration rights to access this option." );
            }
			else if ( PayrollSecurity.PayrollAdminExists )
			{
				MBMessageBox.mbMsgBox( "You need both company administrator rights and payroll administration rights to access this option." );
            }
			else
			{
				MBMessageBox.mbMsgBox( "You need company administrator rights to access this option." );
            }
		}

		/// <summary>
		/// Works like the reciprocity handler but for resident-state withholding on out-of-state
		/// earnings, stored under its own padded MscTbl key. A dialog result of 2 cancels the
		/// change before the check mark is flipped.
		/// </summary>
		private void Mnu_OutOfStateWithholding_Click( object sender, EventArgs e )
		{

			if ( Security.IsCurrentUserSupervisor )
			{
				if ( !PayrollSecurity.PayrollAdminExists || ( PayrollSecurity.PayrollAdminExists && PayrollSecurity.UserHasPayrollAdminRights ) )
				{
                    char dot = Convert.ToChar(8226);
                    if (!Mnu_OutOfStateWithholding.Checked)
                    {
                        if (MBMessageBox.mbMsgBox("You’re turning on the option to withhold resident state income tax on out-of-state earnings.\n\n"
                                                  + "Different states use different rules for withholding income tax on the out-of-state earnings of residents. "
                                                  + $"{GateKeeper.FullProdName}" + " applies the appropriate rule according to the resident state's published guidance.\n\n"
                                                  + "There are four different rules:\n\n"
                                                  + dot.ToString() + "  Do not withhold tax on any out-of-state earnings.\n\n" 
                                                  + dot.ToString() + "  Withhold tax on out-of-state earnings only if the other state is tax exempt.\n\n" 
                                                  + dot.ToString() + "  Withhold only the difference when the other state's tax is less.\n\n" 
                                                  + dot.ToString() + "  Withhold tax on all out-of-state earnings.\n\n"
                                                  + "Click OK to continue.", 1
                                                  ) == 2)
                            return;
                    }
                    else
                    {
                        if (MBMessageBox.mbMsgBox("You’re turning off the option to withhold resident state income tax on out-of-state earnings.\n\n"
                                                  + $"{GateKeeper.FullProdName}" + " will not compute income tax withholding for the resident state on out-of-state earnings.\n\nClick OK to continue.", 1
                                                ) == 2)
                            return;
                    }

                    string dta = String.Empty;

					// The check mark is toggled first, so the saved text is the new state.
					Mnu_OutOfStateWithholding.Checked = !Mnu_OutOfStateWithholding.Checked;

					dta = "M5M2M3OutOfStateWithholding"; // this dta isn't tied to an account, it is just the way we identify this setting in the database
					dta = MBString.Str_Pad_Wrd( dta, 150, false );
                    using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
					{
						try
						{
							using ( Transaction transaction = connection.BeginTransaction() )
							{
								// Stores the new state as "True" or "False" in dtalin of the row
								// named by the padded key.
								MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_OutOfStateWithholding.Checked.ToString(), dta, "dtanme") ;

                                transaction.Commit();
							}
						}
						catch ( SQLException sql_err )
						{
							Log.Exception( sql_err );
							MessageStrings.ShowSQLErrorMessage( sql_err.Message );
						}
					}
					return;
				}
			}

			if ( Security.IsCurrentUserSupervisor )
			{

				MBMessageBox.mbMsgBox( "You also need payroll administration rights to access this option." );
            }
			else if ( PayrollSecurity.PayrollAdminExists )
			{
				MBMessageBox.mbMsgBox( "You need both company administrator rights and payroll administration rights to access this option." );
            }
			else
			{
				MBMessageBox.mbMsgBox( "You need company administrator rights to access this option." );
            }
		}


		/// <summary>
		/// Opens help at this form's HelpContextID. The help manager is disposed as soon as the
		/// call returns.
		/// </summary>
		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(base.HelpContextID);
            }

		}

		/// <summary>
		/// On entering a box, makes the upper end of a range no lower than its lower end. It then
		/// hands focus handling to Frm_Txt_Gfc and shows status-bar hints for boxes 5 and 6.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			int Index = Array.IndexOf(Text1, eventSender);
			switch ( Index )
			{ 
				case 3 : 
					// Box 3 is only defaulted when box 2 has a value. For example, with box 2 at
					// "5", a blank box 3 or a box 3 of "3" becomes "5", while "8" is left
					// unchanged.
					if ( Text1[2].Text != "" )
					{
						if ( Text1[3].Text == "" || Text1[3].Text.Str_Num_Val() < Text1[2].Text.Str_Num_Val() )
						{
                            Text1[3].Text = Text1[2].Text.Str_Num_Val().ToString();
						}
					}
					break;
				case 6 : 
					if ( Text1[5].Text != "" )
					{
						if ( Text1[6].Text == "" || Text1[6].Text.Str_Num_Val() < Text1[5].Text.Str_Num_Val() )
						{
							// Unlike box 3, the text is copied as typed rather than re-formatted
							// from its numeric value.
							Text1[6].Text = Text1[5].Text;
						}
					}
					break;
			}
			// Resetting LstFcs to 0 arms the validation in Text1_Leave for this box.
			LstFcs = 0;
			Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			if ( Array.IndexOf(Text1, eventSender) == 5 )
			{
				StatusBar1.Items[0].Text = "Enter the first payroll record number (blank for all)";
			}
			else if ( Array.IndexOf(Text1, eventSender) == 6 )
			{
				StatusBar1.Items[0].Text = "Enter the last payroll record number (blank for all)";
            }
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{

			int KeyCode = (int)eventArgs.KeyCode;
			// Key modifier flags sit above bit 16, so dividing by 65536 gives 1 for Shift, 2 for
			// Ctrl and 4 for Alt, added together when more than one is held.
			int Shift = (int)eventArgs.KeyData / 65536;
			LstFcs = 0;
			Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
		}

		/// <summary>
		/// Boxes 4 and 7 turn Enter into a Tab and Escape into Alt+F4, which closes the form. Every
		/// other box passes the key to Frm_Txt_Lng, which can change or cancel it through the ref
		/// argument.
		/// </summary>
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;
			switch ( Array.IndexOf(Text1, eventSender) )
			{ 
				case 4 : 
				case 7 : 
					if ( KeyAscii == 13 )
					{
						KeyAscii = 0;
						SendKeys.Send( "{TAB}" );
					}
					if ( KeyAscii == 27 )
					{
						KeyAscii = 0;
						SendKeys.Send( "%{F4}" );
					}
					break;
				default:
					Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
					break;
			}
			// A key zeroed by either path is marked handled, so the text box does not insert it.
			if ( KeyAscii == 0 )
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Skips validation once when LstFcs is -1 and resets it to 0. Otherwise, when LstFcs is 0,
		/// it validates the box through Frm_Txt_Lfc and stores the result in ChkLim.
		/// </summary>
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{

			int ChkLim = 0;
			if ( LstFcs == -1 )
			{
				LstFcs = 0;
                return;
			}
			if ( LstFcs == 0 )
			{
				ChkLim = Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
			}
			
		}

		/// <summary>
		/// Enter moves focus to the next tab stop. Escape clicks Cancel while it is enabled,
		/// otherwise Exit, so Escape always has a way out of the form.
		/// </summary>
		private void Trial_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{

			int KeyAscii = eventArgs.KeyChar;
			if ( KeyAscii == 13 )
			{
				KeyAscii = 0;
				Frm_Nxt_Tab(this);
			}
			if ( KeyAscii == 27 )
			{
				KeyAscii = 0;
				if ( Cancel.Enabled == true )
				{
					Cancel.PerformClick();
				}
				else
				{
					Mnu_Exit.PerformClick();
				}
			}
			if ( KeyAscii == 0 )
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Frm5_2_3_Shown( object sender, EventArgs e )
		{
            // The title is built here rather than in Load because it depends on the form's final
            // width and font.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
            
			// Sets the initial choices once the form is visible, Trial[2] first and then Trial[1].
			Trial[2].Checked = true;
			Trial[1].Checked = true;
		}


		/// <summary>
		/// Fills WkCmpGrs and WkCmpWge, the workers' compensation gross and capped wage, for each
		/// line or for the whole employee. The result depends on ClcMth, whether line data is
		/// present (LnmPst), and the state of each line's comp code. Red_Emp first loads the
		/// calculation's limits, and the capped medWge only decides whether anything is written;
		/// its value is not stored.
		/// </summary>
		private void Clc_WkCompWagesForOverridenDeductionAmount( Transaction transaction, PayrollRecord payRecord, List<WorkersComp> workersComp, decimal RcdNbr, decimal Emp, string Chkdt, int LnmPst, TcdLin[] LinDta, decimal TtlGrs, decimal[] CmpGrs, ClcAry[] ClcPrp, int Cnt, List<EmployeeQuarterToDate> QtdDta, decimal CmpWge, decimal[] LinGrs, decimal[] RegGrs, decimal[,] TtlSub, decimal MedWge, decimal MedQtr, ref decimal[] WkCmpGrs, ref decimal[] WkCmpWge)
		{
			decimal medWge;
            medWge = 0;
			decimal medPct;
            medPct = 0;
            decimal minWge;
            minWge = 0;
			decimal maxWge;
            maxWge = 0;
			decimal cmpDef;
            cmpDef = 0;
			decimal cmpAdj;
            cmpAdj = 0;
			int medQtr_Renamed = 0;
			int medWge_Renamed = 0;
			string TaxState;
			int lnmber = 0;	

			decimal selfInsuredGrossAmount;
            selfInsuredGrossAmount = 0; // taxable gross for self-insured employers
			decimal selfInsuredWageMax;
            selfInsuredWageMax = 0;  // wage maximum for self-insured employers - only includes OH and NY


			Red_Emp( transaction, payRecord, QtdDta, RcdNbr, ClcPrp[Cnt].RecNum, ref medPct, ref maxWge, ref minWge, ref cmpDef, ref cmpAdj, ref medQtr_Renamed, ref medWge_Renamed );
			// Combined gross for this check is the total gross plus the comp gross held at index
			// 0.
			medWge = TtlGrs + CmpGrs[0];
			
			// Some states are max, others are min.
			// IF it's a max, then subtract the TtlWge from the Max so the workers comp doesn't exceed the max.
			if ( ClcPrp[Cnt].MaxTyp == 4 && maxWge > Decimal.Zero && ( medWge + CmpWge ) > maxWge )
			{
				// For example, with maxWge 1000, CmpWge 800 and medWge 300, the sum is 1100, which
				// is over the max, so medWge becomes 200. With CmpWge 1200 the result would be
				// -200 and is clamped to 0.
				medWge = maxWge - CmpWge;
				if ( medWge < Decimal.Zero )
				{
					medWge = 0;
				}
			}

			// A zero medWge, including one clamped by the max above, leaves both output arrays
			// untouched.
			if ( Decimal.Compare(Math.Abs(medWge), Decimal.Zero) > 0 )
			{
				switch ( ClcPrp[Cnt].ClcMth )
				{
					case 8 : 
						// Without line data this method writes nothing.
						if ( LnmPst == 0 )
						{ }
						else
						{
							switch ( ClcPrp[Cnt].ClcTyp )
							{
								case 1:

									for ( int J = 1; J <= LinDta.GetUpperBound( 0 ); J++ )	//'Accumulate Work Comp liabilities and
									{
										if ( LinDta[J].SystemPayType < 4 || LinDta[J].SystemPayType == 7 )
										{
											lnmber = LinDta[J].LinNum;
											TaxState = string.Empty;
											// SingleOrDefault returns null when no entry has this
											// code, so the tax state stays blank. It throws if two
											// entries share the code, so code numbers must be
											// unique in workersComp.
											var workersCompEntry = workersComp.SingleOrDefault(WorkersCompration => WorkersCompration.CodeNumber == LinDta[J].CmpCde);
											if (workersCompEntry != null)
												TaxState = workersCompEntry.TaxState;

											// A calculation with no tax state matches lines of
											// every state.
											if ( ClcPrp[Cnt].TaxSte == "" || TaxState == ClcPrp[Cnt].TaxSte )
											{
												// Only lines whose comp code is in WA get amounts;
												// both arrays receive the full line gross plus comp
												// gross.
												if ( TaxState == "WA" ) 
												{
													WkCmpGrs[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
													WkCmpWge[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
												}
											}
										}
									}
									break;
								// Same as case 1: only WA lines receive the full line gross.
								case 3:

									for (int J = 1; J <= LinDta.GetUpperBound(0); J++) //'Accumulate Work Comp liabilities and
									{
										if (LinDta[J].SystemPayType < 4 || LinDta[J].SystemPayType == 7)
										{ 
											lnmber = LinDta[J].LinNum;
											TaxState = string.Empty;
											var workersCompEntry = workersComp.SingleOrDefault(WorkersCompration => WorkersCompration.CodeNumber == LinDta[J].CmpCde);
											if (workersCompEntry != null)
												TaxState = workersCompEntry.TaxState;

											if (ClcPrp[Cnt].TaxSte == "" || TaxState == ClcPrp[Cnt].TaxSte)
											{
												if (TaxState == "WA") 
												{
													WkCmpGrs[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
													WkCmpWge[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
												}
											}
										}
									}
									break;
							}
						}						
						break;
					case 17 : 
						if ( LnmPst != 0 )
						{

							// Unlike method 8, every line is taken here whatever its pay type.
							for ( int J = 1; J <= LinDta.GetUpperBound( 0 ); J++ )	//'Accumulate Work Comp liabilities and
							{
								lnmber = LinDta[J].LinNum;
								var workersCompEntry = workersComp.SingleOrDefault(WorkersCompration => WorkersCompration.CodeNumber == LinDta[J].CmpCde);
								TaxState = string.Empty;
								decimal cmpPct = 0;
								decimal expMod = 0;
								decimal expAdj = 0;
								decimal cmpMax = 0;
								if (workersCompEntry != null)
								{
									TaxState = workersCompEntry.TaxState;
									cmpPct = workersCompEntry.EmployerPercentage;

									// If experience modifier has no value then this is 0
									expMod = workersCompEntry.ExperienceModifier;

									// If adjusted experience modifier has no value then this is 0
									expAdj = workersCompEntry.AdditionalExperienceModifier;

									// A max value can be defined to use as the cap for some states like ND AND OH
									cmpMax = workersCompEntry.MaximumWage;
								}

								if ( ClcPrp[Cnt].TaxSte == "" || TaxState == ClcPrp[Cnt].TaxSte )
								{
									// If entry has experience modifier then apply that value
									if ( expMod > Decimal.Zero )
									{
										// The modifiers compound. For example, a 2% rate with a
										// modifier of 1.1 and an adjusted modifier of 1.05 becomes
										// 2.31%.
										cmpPct *= expMod;
									}

									// If entry has adjusted experience modifier then apply that value
									if ( expAdj > Decimal.Zero )
									{
										cmpPct *= expAdj;
									}

									switch ( TaxState )
									{
										case "OH":  //Additional taxable wages           

											// For Ohio, we always use the Gross Wages for the purpose of calculating 
											//Workers Compensation amounts, not the Regular Gross wages
											selfInsuredGrossAmount = LinGrs[lnmber] + CmpGrs[lnmber];

											if ( maxWge > Decimal.Zero )
											{
												// The calculation's own max is used when it is set;
												// otherwise the comp code's MaximumWage is used.
												// Wge_Max returns the capped amount through
												// selfInsuredWageMax.
												Wge_Max( transaction, lnmber, ClcPrp[Cnt].MaxTyp, maxWge, Emp, Chkdt, MedQtr, MedWge, selfInsuredGrossAmount, ref selfInsuredWageMax );
											}
											else
											{
												Wge_Max( transaction, lnmber, ClcPrp[Cnt].MaxTyp, cmpMax, Emp, Chkdt, MedQtr, MedWge, selfInsuredGrossAmount, ref selfInsuredWageMax );
											}

											WkCmpGrs[lnmber] = selfInsuredGrossAmount;
											WkCmpWge[lnmber] = selfInsuredWageMax;
											break;
										case "NY": //Additional taxable wages           

											// For New York, we always use the Regular Gross + Supplemental Wages for the purpose of 
											//calculating Workers Compensation amounts.
											selfInsuredGrossAmount = RegGrs[lnmber] + TtlSub[lnmber, 8];

											if ( maxWge > Decimal.Zero )
											{
												Wge_Max( transaction, lnmber, ClcPrp[Cnt].MaxTyp, maxWge, Emp, Chkdt, MedQtr, MedWge, selfInsuredGrossAmount, ref selfInsuredWageMax );
												WkCmpGrs[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
												WkCmpWge[lnmber] = selfInsuredWageMax;
											}
											else
											{
												Wge_Max( transaction, lnmber, ClcPrp[Cnt].MaxTyp, cmpMax, Emp, Chkdt, MedQtr, MedWge, selfInsuredGrossAmount, ref selfInsuredWageMax );
												WkCmpGrs[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
												WkCmpWge[lnmber] = selfInsuredWageMax;
											}
											break;
										case "DE":
										case "PA":
										case "NV":
										case "WY":
											// These states use the full line gross for both gross
											// and wage, with no cap.
											WkCmpGrs[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
											WkCmpWge[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
											break;
										default:
											WkCmpGrs[lnmber] = LinGrs[lnmber] + CmpGrs[lnmber];
											// Other states record full gross, but the wage is
											// regular gross plus column 8 of TtlSub for the line.
											WkCmpWge[lnmber] = RegGrs[lnmber] + TtlSub[lnmber, 8];
											break;
									}
								}
							}
						}
						else
						{
							// Without line data the employee's own comp code is looked up by
							// record number, and the totals go to index 0.
							var employeeCmpCde = MiddleMan.GetField(transaction, "employ", "wrkcmp", Emp.ToString(), "recnum").Str_Num_Val();
							var workersCompRate = workersComp.SingleOrDefault(comp => comp.CompCodeNumber == employeeCmpCde);
							// A code with no matching rate gives a null state, which the switch
							// sends to the default branch.
							string TaxState1 = workersCompRate?.TaxState;

							//Additional taxable wages in OH and NY
							switch ( TaxState1 )
							{
								case "OH":
								case "NY":
									if ( maxWge > Decimal.Zero )
									{
										Wge_Max( transaction, 1, ClcPrp[Cnt].MaxTyp, maxWge, Emp, Chkdt, MedQtr, MedWge, TtlGrs + TtlSub[0, 8], ref selfInsuredWageMax );
									}
									else
									{
										// This branch only runs for OH or NY, which come from a
										// found rate, so workersCompRate is not null here.
										Wge_Max( transaction, 1, ClcPrp[Cnt].MaxTyp, workersCompRate.MaximumWage, Emp, Chkdt, MedQtr, MedWge, TtlGrs + TtlSub[0, 8], ref selfInsuredWageMax );
									}

									WkCmpGrs[0] = TtlGrs + TtlSub[0, 8];
									WkCmpWge[0] = selfInsuredWageMax;
									break;
								default:
									// For other states the uncapped total is used for both gross
									// and wage.
									WkCmpGrs[0] = TtlGrs + TtlSub[0, 8];
									WkCmpWge[0] = TtlGrs + TtlSub[0, 8];
									break;
							}
						}
						break;
				}
			}
			// medWge <> 0
		}

		/// <summary>
		/// Returns the extra Medicare tax on the part of this check that pushes year-to-date
		/// Medicare wages above the year's threshold. For example, with a threshold of 200,000, a
		/// YTD of 195,000 and a check of 10,000, the excess is 5,000. At a rate of 0.9 the result
		/// is 45.00.
		/// </summary>
		private decimal ComputeAdditionalEmployeeMedicareTax(string checkDate, decimal medicareWagesThisCheck, decimal medicareWagesYTD)
		{

			decimal additionalMedicareTax;
			additionalMedicareTax = 0.00M;

			decimal totalMedicareWages = medicareWagesYTD + medicareWagesThisCheck;
			int checkYear = checkDate.GetYearValue();
			decimal threshold = MBTax.AdditionalMedicareTaxThreshold(checkYear);

			decimal wagesSubjToAdditionalMedicareTax = totalMedicareWages - threshold;
			if (wagesSubjToAdditionalMedicareTax > 0.00M)
			{
				// Capping at this check's wages keeps tax already due on earlier checks from being
				// charged again.
				decimal additionalMedicareTaxWageBase = Math.Min(medicareWagesThisCheck, wagesSubjToAdditionalMedicareTax);
				decimal rate = MBTax.AdditionalMedicareTaxRate(checkYear);
				// The rate is stored as a percent, so it is divided by 100. The result is rounded
				// to cents with halves rounded away from zero.
				additionalMedicareTax = Math.Round(additionalMedicareTaxWageBase * (rate / 100), 2, MidpointRounding.AwayFromZero);
			}

			return additionalMedicareTax;
		}

		/// <summary>
		/// Looks for the first calculation of the given tax type, skipping index 0, that has QTD
		/// data. It returns the sum of that entry's four quarters and its deduction max, and both
		/// stay 0 when none matches.
		/// </summary>
		private void GetYtdTotalAndEmployeeMaxForCalc( int taxType, ClcAry[] ClcPrp, List<EmployeeQuarterToDate> QtdDta, out decimal ytdTotal, out decimal employeeMax )
		{
            ytdTotal = 0;
            employeeMax = 0;

			for (int i = 1; i < ClcPrp.Length; i++)
			{
				if (ClcPrp[i].TaxTyp == taxType)
				{
					var thisEmployeeQtd = QtdDta.SingleOrDefault(qtd => qtd.CalculationNumber == ClcPrp[i].RecNum);
					if (thisEmployeeQtd != null)
					{
						ytdTotal += thisEmployeeQtd.Quarter1 + thisEmployeeQtd.Quarter2 + thisEmployeeQtd.Quarter3 + thisEmployeeQtd.Quarter4;
						employeeMax = thisEmployeeQtd.DeductionMax; //Max should be the same for all employee qtd calc entries in this state.
						// Returning here means later calculations of the same type are not added
						// to the total.
						return;
					}
				}
			}
        }

		/// <summary>
		/// Adds up year-to-date amounts across every tax-type-10 calculation, kept separately for
		/// share type 2 and share type 3. A calculation with no QTD entry adds 0.
		/// </summary>
		private void GetYtdTotalForQuebecFtqAndFondactionCalcs(ClcAry[] ClcPrp, List<EmployeeQuarterToDate> QtdDta, out decimal ytdQuebecFtqPurchases, out decimal ytdQuebecFondactionPurchases )
		{
            ytdQuebecFtqPurchases = 0;
            ytdQuebecFondactionPurchases = 0;
			decimal ytdTotalForOneCalc;
			ytdTotalForOneCalc = 0;

			for (int i = 1; i < ClcPrp.Length; i++)
			{
				if (ClcPrp[i].TaxTyp == 10)
				{
					if ( (ClcPrp[i].ShrTyp == 2) || (ClcPrp[i].ShrTyp == 3) )
					{
						// Reset for each calculation so one entry's total is not carried into the
						// next.
						ytdTotalForOneCalc = 0;
						var thisEmployeeQtd = QtdDta.SingleOrDefault(qtd => qtd.CalculationNumber == ClcPrp[i].RecNum);
						if (thisEmployeeQtd != null)
						{
							ytdTotalForOneCalc += thisEmployeeQtd.Quarter1 + thisEmployeeQtd.Quarter2 + thisEmployeeQtd.Quarter3 + 
						                    thisEmployeeQtd.Quarter4;
						}
				
						if ( ClcPrp[i].ShrTyp == 2 )	// FTQ
							ytdQuebecFtqPurchases += ytdTotalForOneCalc;
						else	// Fondaction
							ytdQuebecFondactionPurchases += ytdTotalForOneCalc;
					}
				}
			}
			
        }
		/// <summary>
		/// Closes the form; Trial_KeyPress also reaches this handler when Escape is pressed and
		/// Cancel is disabled.
		/// </summary>
		private void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		}
	}
}
