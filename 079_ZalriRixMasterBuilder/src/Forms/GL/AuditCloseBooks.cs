/*
 * Runs a general-ledger dialog that does one of three jobs, chosen by the caller through
 * SelectedFunction and CallingForm before the form is shown: audit the books, recalculate balances
 * and then audit, or change the default posting period. Load closes the product's other open forms
 * and sizes the dialog. Shown writes the instructions and proposes the next period. The Start
 * button runs the job through Ledger.Lgr_Aud_Bks, writes a line to the company's audit history log
 * and reports the results through HandleAuditResults. A period change writes curprd, and fscyrd
 * when the fiscal year changes, to lgrset inside a transaction, and can also prepare the next
 * fiscal year or open its later periods. State is shared through the static LedgerProps and
 * GlobalConstants fields, which also pass values to and from PeriodSelection, GridForm and
 * ReportPrinting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Compatibility;
using ZalriRix.MasterBuilder.CustomAttributes;
using ZalriRix.MasterBuilder.DataAdapter;
using ZalriRix.MasterBuilder.DataClasses;
using ZalriRix.MasterBuilder.Enumerations;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Reporting;
using NorveTor.SQL;
using NorveTor.SQL.Extensions;
using NorveTor.SQL.Exceptions;
using ZalriRix.Messaging;
using static ZalriRix.DataAccess.MiddleMan_Extensions;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.ApplicationCache;
using ApplicationTelemetry = Sage.ApplicationTelemetry.AppTel;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	/// <summary>
	/// A single form serves every function; which panels show, the help topic and what Start does
	/// all come from SelectedFunction.
	/// </summary>
	internal class AuditCloseBooks
		: VbxForm
	{

		/// <summary>
		/// These functions are possible provide user selections to control form behavior.
		/// </summary>
		public enum Function
		{
			/// <summary>
			/// With NotSelected, Load leaves the height unchanged, Shown sets no text, and Start
			/// matches no case, so it only re-enables the controls.
			/// </summary>
			NotSelected = 0,
			ChangePeriod = 1,
			AuditOnly = 2,
			Repair = 3
		}

		#region Designer Fields

		/// <summary>
		/// Shared instance handed out by DefInstance; it is rebuilt when it is null or disposed.
		/// </summary>
		private static AuditCloseBooks m_vb6FormDefInstance;
		/// <summary>
		/// True only while the DefInstance getter is constructing, so the constructor knows to
		/// register itself as the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.Label Label3;
		public System.Windows.Forms.Label Label4;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.Panel frameChangePeriod;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblNewPeriod;
		private System.Windows.Forms.Button btnPeriodList;
		public System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		private System.Windows.Forms.Label lblNewFiscalYear;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;

		#endregion

		#region Public VB6 Fields

		/// <summary>
		/// Private cached version of the form's title.
		/// </summary>
		private string formBasicCaption = string.Empty;

		/// <summary>
		/// Form where the user is calling this form
		/// </summary>
		public string CallingForm = string.Empty;

		/// <summary>
		/// Value to save selected function
		/// </summary>
		public AuditCloseBooks.Function SelectedFunction = Function.NotSelected;

		/// <summary>
		/// Six slots, of which InitializeBtn_Cmd fills only indexes 1, 4 and 5; the rest stay null.
		/// </summary>
		public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[(6)];

		public VbxTextBox[] Text1 = new VbxTextBox[3];

		#endregion

		#region Public Form Methods

		#region Constructor 

		/// <summary>
		/// Initializes a new instance of the AuditCloseBooks class.
		/// </summary>
		public AuditCloseBooks()
			: base()
		{
			// An instance becomes the default only if none exists and either DefInstance is
			// creating it or this type declares the assembly entry point. Assembly.EntryPoint is
			// null for an assembly with no entry point, and the empty catch absorbs the resulting
			// exception.
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch
					{
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
			// Must run after InitializeComponent, because it copies button references that
			// InitializeComponent creates; called earlier, it would store nulls.
			InitializeBtn_Cmd();
		}

		#endregion

		#region DefInst 

		/// <summary>
		/// A static property to find or set default instance of the AuditCloseBooks class.
		/// </summary>
		public static AuditCloseBooks DefInstance
		{
			get
			{
				// Recreating a disposed instance means a closed form can be reopened through
				// DefInstance without the caller checking IsDisposed.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new AuditCloseBooks();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				// Assigning null makes the next get build a fresh form.
				m_vb6FormDefInstance = value;
			}
		}

		#endregion

		#region Form cleanup 

		/// <summary>
		/// Dispose of our resources when the form closes.
		/// </summary>
		protected override void Dispose(bool Disposing)
		{
			// Only managed components are released here, and only on an explicit dispose, not
			// during finalization.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(Disposing);
		}

		#endregion

		#region Button Event Handlers

		/// <summary>
		/// Uses one connection for the whole run and dispatches on SelectedFunction. After the
		/// switch, a committed period change closes the form; every other path re-enables all
		/// controls, disables Cancel and focuses Close. The early return taken when ledger setup
		/// fails happens before any control has been disabled.
		/// </summary>
		private void btn_Start_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Error count from the last audit. It stays 0 when ChangePeriod skips the audit,
				// which selects the "change back" prompt further down.
				int aer = 0;

				string errLog = string.Empty;

				int rer = 0;
				string errMsg = string.Empty;

				// Set only after a period change commits; it makes the method close the form
				// instead of re-enabling it.
				bool refreshRequired = false;

                // Lgr_Aud_Bks takes its controls by ref, so these locals are passed in place of
                // the form fields themselves.
                Control myCtl1 = Label1;
                Control myCtl2 = Label2;

				switch (SelectedFunction)
				{
					case Function.AuditOnly:
						// Cleared before every run; the ChangePeriod path reads it after its audit
						// to decide whether to stop before the period prompt.
						LedgerProps.StopAudit = false;
						try
						{
							// Disables each top-level control, which also disables the children of
							// frameChangePeriod. Cancel and the two progress labels are then
							// re-enabled so they stay usable during the audit.
							foreach (System.Windows.Forms.Control tmpCtl in Controls)
							{
								tmpCtl.Enabled = false;
							}

							btnCancel.Enabled = true;
							FormManager.Frm_Set_Fcs(btnCancel);
							Label4.Visible = false;
							Label3.Visible = true;
							Label1.Visible = true;
                            Label1.Enabled = true;
							Label2.Visible = true;
                            Label2.Enabled = true;

							// A false repair flag means audit only. The call returns the error
							// count and, through errLog, the path of the error file that
							// HandleAuditResults reads.
							aer = Ledger.Lgr_Aud_Bks(db, ref myCtl1, ref myCtl2, false, out errLog);

							WriteAuditHistory(aer, Function.AuditOnly);
							HandleAuditResults(aer, errLog);

							// The warning depends on the current DefaultPeriod: up to 10 gives
							// IMPORTANT, 11 gives CRITICAL, and anything higher gives the all-caps
							// block on advancing. For example, period 12 with 3 errors shows the
							// all-caps text.
							if (aer > 0)
							{
								if (LedgerProps.DefaultPeriod <= 10)
								{
									MBMessageBox.mbMsgBox("WARNING: Audit errors were detected." + "\n\n" + "Because audit errors can affect the accuracy of accounting reports, you should correct them as soon as possible." + "\n\n" + "IMPORTANT: You will need to correct all audit errors before you can advance to the next fiscal year.");

								}
								else if (LedgerProps.DefaultPeriod == 11)
								{
									MBMessageBox.mbMsgBox("WARNING: Audit errors were detected." + "\n\n" + "Because audit errors can affect the accuracy of accounting reports, you should correct them as soon as possible." + "\n\n" + "CRITICAL: You will need to correct all audit errors before you can advance to the next fiscal year.");
								}
								else
								{
									MBMessageBox.mbMsgBox("WARNING: Audit errors were detected." + "\n\n" + "Because audit errors can affect the accuracy of accounting reports, you should correct them as soon as possible." + "\n\n" + "CRITICAL: YOU WILL NOT BE ABLE TO ADVANCE TO THE NEXT PERIOD UNTIL YOU CORRECT ALL AUDIT ERRORS.");

								}
							}
							else
							{
								// No audit errors - clear the backdoor extended property
								try { db.Database.DropExtendedProperty("Sage.Database.BackdoorFiscalYearAdvancement"); } catch { }
							}
						}
						catch (Exception)
						{
						}

						// Runs even after the swallowed exception above, so the form never stays
						// disabled.
						foreach (System.Windows.Forms.Control c in this.Controls)
						{
							c.Enabled = true;
						}

						FormManager.Frm_Set_Fcs(btnClose);
						Cursor.Current = Cursors.Default;
						break;
					// Recalculation and the follow-up audit share one transaction. It commits only
					// when the transaction reports no errors; otherwise it rolls back and lists
					// the concatenated errors in a scrollable message.
					case Function.Repair:
						LedgerProps.StopAudit = false;

						try
						{
							foreach (System.Windows.Forms.Control c in this.Controls)
							{
								c.Enabled = false;
							}

							btnCancel.Enabled = true;
							FormManager.Frm_Set_Fcs(btnCancel);
							Label4.Visible = false;
							Label3.Visible = true;
							Label1.Visible = true;
                            Label1.Enabled = true;
							Label2.Visible = true;
                            Label2.Enabled = true;

							try
							{
								using (Transaction t = db.BeginTransaction())
								{
									// The return value of the repair pass is discarded; only the
									// audit pass that follows sets aer.
									Ledger.Lgr_Aud_Bks(t, ref myCtl1, ref myCtl2, true);//repair
									aer = Ledger.Lgr_Aud_Bks(t, ref myCtl1, ref myCtl2, false, out errLog);//audit
									if (!t.HasErrors())
									{
										t.Commit();
									}
									else
									{
										// After the rollback, the count from the audit run inside
										// the transaction is still logged and reported below.
										t.Rollback();
										using (ScrollableMessage msg = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
										{
											msg.Show(t.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.mbCritical, ScrollableMessage.MsgBoxButtons.mbOKOnly);
										}
									}
								}
							}
							catch (SQLException ex)
							{
								Cursor.Current = Cursors.Default;
								MessageStrings.ShowSQLErrorMessage(ex.Message);
								// This break leaves the switch before the history is written. The
								// code after the switch then re-enables the controls.
								break;
							}

							WriteAuditHistory(aer, Function.Repair);
							HandleAuditResults(aer, errLog);

							if (aer > 0)
							{
								if (LedgerProps.DefaultPeriod <= 10)
								{
									MBMessageBox.mbMsgBox("WARNING: Audit errors were still detected." + "\n\n" + "IMPORTANT: You will need to correct all audit errors before you can advance to the next fiscal year.");

								}
								else if (LedgerProps.DefaultPeriod == 11)
								{
									MBMessageBox.mbMsgBox("WARNING: Audit errors were still detected." + "\n\n" + "CRITICAL: You will need to correct all audit errors before you can advance to the next fiscal year.");
								}
								else
								{
									MBMessageBox.mbMsgBox("WARNING: Audit errors were still detected." + "\n\n" + "CRITICAL: YOU WILL NOT BE ABLE TO ADVANCE TO THE NEXT PERIOD UNTIL YOU CORRECT ALL AUDIT ERRORS.");
								}
							}
							else
							{
								// No audit errors - clear the backdoor extended property
								try { db.Database.DropExtendedProperty("Sage.Database.BackdoorFiscalYearAdvancement"); } catch { }
							}
						}
						catch (Exception)
						{
						}

						foreach (System.Windows.Forms.Control c in this.Controls)
						{
							c.Enabled = true;
						}
						FormManager.Frm_Set_Fcs(btnClose);
						Cursor.Current = Cursors.Default;
						break;
					// Reloads ledger setup into LedgerProps so DefaultPeriod and FiscalYearEnd are
					// current before they are compared. On failure it shows standard message 4 and
					// returns.
					case Function.ChangePeriod:
						LedgerProps.StopAudit = false;
						if (!LedgerSetup.GetLedgerSetUp(db,
							ref LedgerProps.LgrDed,
							ref LedgerProps.FiscalYearEnd,
							ref LedgerProps.DefaultPeriod,
							ref LedgerProps.VerifyPeriod,
							ref LedgerProps.LgrLow,
							ref LedgerProps.LgrHgh,
							ref LedgerProps.LowLgr,
							ref LedgerProps.HghLgr,
							ref LedgerProps.POTaxSub,
							ref LedgerProps.DirCostSub,
							ref LedgerProps.OvrCstSub,
							ref LedgerProps.RequireCostTypeOnExpenseAccount,
							ref LedgerProps.UseTaxPayable,
							ref LedgerProps.UseTaxWIP,
							ref LedgerProps.UseTaxDirectCost,
							ref LedgerProps.UseTaxOverheadCost,
							ref LedgerProps.UseTaxEquipmentCost,
							ref LedgerProps.RequireUseTaxExpensePostingAccounts))
						{
							MessageStrings.Std_Msg(4, ref rer, errMsg);
							return;
						}

						// The target period and year come from the labels that Shown or the period
						// picker filled in.
						int prd = (int)lblNewPeriod.Text.Str_Num_Val();
						int yr = (int)lblNewFiscalYear.Text.Str_Num_Val();
						int defaultFiscalYear = PeriodHelper.GetCurrentFiscalYear(db);

                        bool runAudit = false;
						// The audit runs only when moving forward. From period 5 of fiscal year Y,
						// moving to period 6 of Y or period 1 of Y+1 audits, while moving to
						// period 3 of Y does not.
						if (yr > defaultFiscalYear)
						{
							runAudit = true;
						}
						else if (yr == defaultFiscalYear && prd > LedgerProps.DefaultPeriod)
						{
							runAudit = true;
						}
						else
						{
							runAudit = false;
						}

                        if (runAudit)
						{
							foreach (System.Windows.Forms.Control c in this.Controls)
							{
								c.Enabled = false;
							}

							btnCancel.Enabled = true;
							FormManager.Frm_Set_Fcs(btnCancel);
							Label4.Visible = false;
							Label3.Visible = true;
							Label1.Visible = true;
                            Label1.Enabled = true;
							Label2.Visible = true;
                            Label2.Enabled = true;

							aer = Ledger.Lgr_Aud_Bks(db, ref myCtl1, ref myCtl2, false, out errLog);
							WriteAuditHistory(aer, Function.ChangePeriod);

							HandleAuditResults(aer, errLog);

							// The recalculation offer is skipped for Frm7_3. When accepted, repair
							// and re-audit run on the plain connection with no transaction, and
							// both results are logged again.
							if (aer > 0 && CallingForm != "Frm7_3")
							{
								// YES = 6
								if (MBMessageBox.mbMsgBox("Recalculating account balances can resolve certain types of audit errors automatically. Recalculating takes a little longer than the audit that was just completed." + "\n\n" + "Do you want to recalculate balances now?", 4) == MBMessageBox.mbYes)
								{

									Ledger.Lgr_Aud_Bks(db, ref myCtl1, ref myCtl2, true);//repair
									aer = Ledger.Lgr_Aud_Bks(db, ref myCtl1, ref myCtl2, false, out errLog);//audit
									WriteAuditHistory(aer, Function.ChangePeriod);

									HandleAuditResults(aer, errLog);
								}
							}
							// A StopAudit set by the time the audit ends leaves the switch without
							// asking about the period change.
							if (LedgerProps.StopAudit)
							{
								break;
							}
						}

						// Read once and compared with yr to spot the year-boundary cases below.
						short highestAvailablePostingYear = (short)PeriodHelper.GetHighestAvailablePostingYear(db);

						Cursor.Current = Cursors.Default;
						string yTxt = string.Empty;
						// The year is named in the prompt only when the target is outside the
						// current fiscal year.
						if (yr != PeriodHelper.GetCurrentFiscalYear(db))
						{
							yTxt = " of fiscal year " + yr.ToString();
						}

						string ttl = "";
						// A zero count means either a clean audit or no audit at all; runAudit
						// picks between an "advance" prompt and a "change back" prompt.
						if (aer == 0)
						{
							if (runAudit)
							{
								ttl = "The Audit was completed successfully." + "\n\n" + "Do you want to advance the default posting period to " + prd.ToString() + yTxt + "?";
							}
							else
							{
								ttl = "Do you want to change the default posting period back to " + prd.ToString() + yTxt + "?";
							}

							// clean audit - done
							try { db.Database.DropExtendedProperty("Sage.Database.BackdoorFiscalYearAdvancement"); } catch { }
						}
						else
						{
							// Errors while moving to period 1 of the highest available year, on
							// the first advancement into it, in a non-archive company and not from
							// Frm7_3, are refused outright. The target period is then not changed.
							if (prd == 1
								&& yr == highestAvailablePostingYear
								&& !GlobalConstants.IsArchiveCompany
								&& IsFirstAdvancementToNewYear(yr)
								&& CallingForm != "Frm7_3")
							{
								MBMessageBox.mbMsgBox("Unable to advance the default posting period. Audit errors were detected." + "\n\n" + "Audit errors need to be corrected before you can advance to the next fiscal year, although the first period of the next year is available for posting in the meantime.");
								break;
							}
							else
							{
								// Unlike the audit-only warnings, these thresholds test the target
								// period prd, not the current DefaultPeriod.
								if (prd < 11)
								{
									ttl = "WARNING: Audit errors were detected." + "\n"
										+ "\n" + "Because audit errors can affect the accuracy of accounting reports, you should correct them as soon as possible."
										+ "\n\n" + "IMPORTANT: You will need to correct all audit errors before you can advance to the next fiscal year."
										+ "\n\n" + "Do you want to change the default posting period to " + prd.ToString() + yTxt + " anyway?";
                                }
								else if (prd == 11)
								{
									ttl = "WARNING: Audit errors were detected." + "\n"
										+ "\n" + "Because audit errors can affect the accuracy of accounting reports, you should correct them as soon as possible."
										+ "\n\n" + "CRITICAL: You will need to correct all audit errors before you can advance to the next fiscal year."
										+ "\n\n" + "Do you want to change the default posting period to " + prd.ToString() + yTxt + " anyway?";
								}
								else
								{
									ttl = "WARNING: Audit errors were detected." + "\n"
										+ "\n" + "Because audit errors can affect the accuracy of accounting reports, you should correct them as soon as possible."
										+ "\n\n" + "CRITICAL: YOU WILL NOT BE ABLE TO ADVANCE TO PERIOD ONE OF THE NEXT FISCAL YEAR UNTIL YOU CORRECT ALL AUDIT ERRORS."
										+ "\n\n" + "Do you want to change the default posting period to " + prd.ToString() + yTxt + " anyway?";
								}
							}
						}

						// YES = 6
						if (MBMessageBox.mbMsgBox(ttl, 36, "") == MBMessageBox.mbYes)
						{

							// 7-3 Backdoor fiscal year advancement: if user confirmed and audit had errors,
							// record the action in audit history and set the extended property
							// so that only the backdoor bypass applies — not a normal audit close.
							if (CallingForm == "Frm7_3" && aer > 0 && yr > defaultFiscalYear)
							{
								// Applies only when Frm7_3 started the change, the audit found
								// errors and the target year is later than the current one. It
								// logs the action, stamps the backdoor fiscal year advancement
								// property with the current UTC time, ignoring failures, and
								// records a telemetry event.
								WriteBackdoorFiscalYearAdvancementToAuditHistory();
								try { db.Database.SetExtendedProperty("Sage.Database.BackdoorFiscalYearAdvancement", DateTime.UtcNow); } catch { }
								ApplicationTelemetry.Event(Sage.ApplicationTelemetry.Datum.ScopeType.Customer, "7-3 Backdoor", "Action", "FiscalYearAdvancement");
							}

							// Moving to period 12 of the highest available year builds the periods
							// and balance records of the following fiscal year in a separate
							// transaction. An SQL error breaks out before curprd is updated.
							if (prd == 12
								&& yr == highestAvailablePostingYear
								&& !GlobalConstants.IsArchiveCompany)
							{
								Cursor.Current = Cursors.WaitCursor;

								// 12-12 One-time setup for the first period of the next fiscal year
								short nextFiscalYear = (short)(PeriodHelper.GetCurrentFiscalYear(db) + 1);
								try
								{
									using (var t = db.BeginTransaction())
									{
										Ledger.SetupPeriodsAndBalanceRecordsForNewFiscalYear(t, nextFiscalYear);
										t.Commit();
									}


								}
								catch (SQLException ex)
								{
									Cursor.Current = Cursors.Default;
									MessageStrings.ShowSQLErrorMessage(ex.Message);
									break;
								}
								Cursor.Current = Cursors.Default;
								string message = "The first period of the next fiscal year is now available for posting. The status on this period is Open. Use 'Manage Period Availability' to restrict access to this period as desired."
													+ "\n\n" + "Periods 2 through 12 of the next fiscal year will become available for posting when you advance to Period 1, which requires a clean audit."; 
								MBMessageBox.mbMsgBox(message);
							}
							else if (prd == 1 && yr == highestAvailablePostingYear && !GlobalConstants.IsArchiveCompany
									&& IsFirstAdvancementToNewYear(yr))
							{
								Cursor.Current = Cursors.WaitCursor;
								var numberOfAffectedRows = 0;
								try
								{
									using (var t = db.BeginTransaction())
									{
										InventoryProcessor.SaveYearEndAverageCosts(t, PeriodHelper.GetCurrentFiscalYear(t));

										string qry = "Select status from prdsts where postyr = " 
												+ yr.ToString() 
												+ " and status = " 
												+ 2.ToString();
										numberOfAffectedRows = MiddleMan.Dbs_Upd_Qry(t, qry, "status", 0.ToString());

										t.Commit();
									}


								}
								catch (SQLException ex)
								{
									Cursor.Current = Cursors.Default;
									MessageStrings.ShowSQLErrorMessage(ex.Message);
									break;
								}

								Cursor.Current = Cursors.Default;
								if (numberOfAffectedRows > 0)
								{
									string message = "Periods 2 through 12 of this fiscal year are now available for posting. The status on these periods is Open. Use 'Manage Period Availability' to restrict access to these periods if desired.";
									MBMessageBox.mbMsgBox(message);
								}
							}

							// lgrset is updated on the row matching its lowlgr value. Field and
							// value strings are tab-terminated, which is the form
							// MiddleMan.IsUpdatedField is called with here.
							string vlowLgr = MiddleMan.GetField(db, "lgrset", "lowlgr", "", "");
							string vcurprd = "curprd\t";
							string vprd = prd.ToString() + "\t";
							try
							{
								using (var t = db.BeginTransaction())
								{
									MiddleMan.IsUpdatedField(t, "lgrset", vcurprd, vprd, vlowLgr, "lowlgr", false);

									string fiscalYearEnd = LedgerProps.FiscalYearEnd;
									// A year change also rewrites fscyrd with the end date of the
									// target year. LedgerProps is updated only after the commit,
									// so memory matches the database only when the write succeeds.
									if (yr != PeriodHelper.GetCurrentFiscalYear(t))
									{
										fiscalYearEnd = MBDate.FormatDate(PeriodHelper.GetFiscalYearEndDateForYear(t, yr));
										string vfiscyr = MiddleMan.GetField(t, "lgrset", "lowlgr", "", "");
										string vfscyrd = "fscyrd\t";
										string vdte = fiscalYearEnd + "\t";
										MiddleMan.IsUpdatedField(t, "lgrset", vfscyrd, vdte, vfiscyr, "lowlgr", false);
									}

									t.Commit();

									LedgerProps.FiscalYearEnd = fiscalYearEnd;
									LedgerProps.DefaultPeriod = prd;
								}
							}
							catch (SQLException ex)
							{
								Cursor.Current = Cursors.Default;
								MessageStrings.ShowSQLErrorMessage(ex.Message);
								break;
							}
							// Causes the form to close after the switch, so a later opening shows
							// the new period.
							refreshRequired = true;
						}
						break;
				}

				// Shared exit for all cases, including the breaks taken after SQL errors and
				// refusals.
				Cursor.Current = Cursors.Default;
				if (refreshRequired)
				{
					//Refresh the form when running from menu
					this.Close();
				}
				else
				{
					foreach (System.Windows.Forms.Control c in this.Controls)
					{
						c.Enabled = true;
					}
					btnCancel.Enabled = false;
					FormManager.Frm_Set_Fcs(btnClose);
				}
			}
		}

        #region Private VB6 Methods - Enhancement EST - 12-12 - This was needed to preserve the ability to advance new years even with errors - INIT-11-392

        /// <summary>
        /// Reads the status of period 2 of the given year on its own connection, not the caller's.
        /// It returns true when there is no row or when the second element of the row array, parsed
        /// as a number, equals 2; any other value, for example 0, returns false.
        /// </summary>
        private bool IsFirstAdvancementToNewYear(int newFiscalYear)
		{
			bool firstAdvancementToNewYear = true;

			string[] status = new string[2];
			string rtnHeading = "status";
			string qryString = "Select " + rtnHeading + " From prdsts where postyr = " + newFiscalYear.ToString() + " and actprd = 2";

			RowData rowData = DatabaseConnection.singleton.Database.ReadData(qryString);
			List<string> rtnData = rowData.GetFieldData();
			if (rtnData.Count > 0)
			{
				status = rtnData[0].ConvertToStringArray();
				if ((int)status[1].Str_Num_Val() != 2)
				{
					firstAdvancementToNewYear = false;
				}
			}

			return firstAdvancementToNewYear;
		}
		#endregion
		#region Private VB6 Methods - Enhancemnt EST - End

		/// <summary>
		/// Writes a tab-separated line of the date, current user and result to AuditHistoryLog.txt
		/// in the company data folder; errors are swallowed so logging never stops an audit. For
		/// example, 3 errors gives "3 errors detected", and 0 errors gives "Repair successful" for
		/// Repair and "Audit successful" otherwise.
		/// </summary>
		private void WriteAuditHistory(int numberOfErrors, Function option)
		{
			try
			{
				// Add a message to the audit history log.
				using (var gw = new GenWriter(PathHelper.CompanyDataFolderUNC + @"\AuditHistoryLog.txt", true))
				{
					string message = string.Empty;
					if (numberOfErrors == 0)
					{
						if (option == Function.Repair)
						{
							message = "Repair successful";
						}
						else
						{
							message = "Audit successful";
						}
					}
					else
					{
						message = numberOfErrors.ToString() + " errors detected";
					}

					gw.WriteLine(MBDate.CurDte() + "\t" + GlobalConstants.CurUsr + "\t" + message);
				}
			}
			catch 
			{
			}
		}

		/// <summary>
		/// 7-3 Backdoor fiscal year advancement audit history entry.
		/// Only written when the 7-3 form initiates the advancement and the user confirms.
		/// </summary>
		private void WriteBackdoorFiscalYearAdvancementToAuditHistory()
		{
			// Repeats the caller's check, so this entry is written only for Frm7_3.
			if (CallingForm != "Frm7_3") { return; }

			try
			{
				using (var gw = new GenWriter(PathHelper.CompanyDataFolderUNC + @"\AuditHistoryLog.txt", true))
				{
					gw.WriteLine(MBDate.CurDte() + "\t" + GlobalConstants.CurUsr + "\tBackdoor Fiscal Year Advancement");
				}
			}
			catch
			{
			}
		}

		#endregion

		#endregion

		#endregion

		#region Other Event Handlers

		/// <summary>
		/// Closes every open form of this product except the main menu, the calling form, this
		/// form, Lookup and CompanyList.
		/// </summary>
		private void AuditCloseBooks_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			for (int i = 0; i <= Application.OpenForms.Count - 1; i++)
			{
				string tmpFrmName = Application.OpenForms[i].Name;
				string prdName = Application.OpenForms[i].ProductName;

				if (prdName == AppInit.GateKeeper.FullProdName
					&& (tmpFrmName != "MBMainMenu" && tmpFrmName != CallingForm && tmpFrmName != this.Name && tmpFrmName != "Lookup" && tmpFrmName != "CompanyList"))
				{
					if (Application.OpenForms[i] is VbxForm)
					{
						((VbxForm)Application.OpenForms[i]).Close();
					}
					else
					{
						Application.OpenForms[i].Close();
					}
					// Closing removes the form from Application.OpenForms and shifts later forms
					// down one index. Stepping back keeps the next form from being skipped.
					i--;
				}
			}

			switch (SelectedFunction)
			{
				case Function.ChangePeriod:
					frameChangePeriod.Visible = true;
					// ChangePeriod sizes the form to the bottom of the period panel; audit and
					// repair hide that panel and stop at Label4. Each margin of 100 is scaled by
					// dpiFactor.
					this.Height = frameChangePeriod.Top + frameChangePeriod.Height + (int)(100.0 * GlobalConstants.dpiFactor); 
					break;
				case Function.AuditOnly:
				case Function.Repair:
					frameChangePeriod.Visible = false;
					this.Height = Label4.Bottom + (int)(100.0 * GlobalConstants.dpiFactor);
					break;
			}

			// The plain caption is cached before Frm_Frm_Lod_Lite runs, because Shown builds the
			// dynamic window title from it.
			formBasicCaption = base.Text;
			FormManager.Frm_Frm_Lod_Lite(this);

			Label1.Font = new Font(Label1.Font, FontStyle.Bold);

			// 7-3 Backdoor fiscal year advancement: disable period picker
			if (CallingForm == "Frm7_3")
			{
				// For Frm7_3 the period picker is disabled, so the period proposed in Shown is the
				// only one that can be chosen.
				btnPeriodList.Enabled = false;
			}
		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// ---------------------------------------------------------------------------
			// Popup help window
			// ---------------------------------------------------------------------------

			using (var helpMgr = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
			{
				// HelpContextID is assigned in Shown according to the function: 1025, 1026 or
				// 1027.
				helpMgr.ShowHelp(HelpContextID);
			}
		}

		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// ---------------------------------------------------------------------------
			// Close Form
			// ---------------------------------------------------------------------------
			this.Close();
		}

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.RptMn1 = 1;
			GlobalConstants.RptMn2 = 6;
			GlobalConstants.RptMn3 = 0;
			// The form's Modal value is passed on as an integer to decide how the report form is
			// shown.
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Cancel only sets the shared StpAud and UsrSpr flags in GlobalConstants; it is the
			// one button left enabled while a run is in progress.
			GlobalConstants.StpAud = -1;
			GlobalConstants.UsrSpr = 0;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void btnPeriodList_Click(object sender, EventArgs e)
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) 
			{
					// Both values are reset to -1 before the dialog opens; PeriodSelection
					// replaces them when a period is chosen. If either is still -1 afterwards, the
					// labels keep their old values.
					GlobalConstants.PstPer = -1;
					GlobalConstants.PstYear = -1;

					using (PeriodSelection fmsPer = new PeriodSelection())
					{
						fmsPer.blnOpenedFromAuditCloseBooks = true;
						fmsPer.ShowDialog();
					}
					if (GlobalConstants.PstPer != -1 && GlobalConstants.PstYear != -1)
					{
						lblNewPeriod.Text = GlobalConstants.PstPer.ToString();
						lblNewFiscalYear.Text = GlobalConstants.PstYear.ToString();
						label10.Text = "(" + PeriodHelper.GetCalendarMonthAndYearForPeriod(conn, (int)lblNewFiscalYear.Text.Str_Num_Val(), (int)lblNewPeriod.Text.Str_Num_Val(),false) + ")";

						FormManager.Frm_Set_Fcs(btnStart);
					}

					// Start is enabled only for a non-empty period and a year label exactly four
					// characters long.
					btnStart.Enabled= lblNewPeriod.Text.Length>0 && lblNewFiscalYear.Text.Length==4;
			}
		}

		private void AuditCloseBooks_Shown(object sender, EventArgs e)
		{
			// Runs after Load, so formBasicCaption is already cached and LedgerProps is used as it
			// stands, without reloading it.
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            using(Connection db = DatabaseConnection.singleton.Database.CreateConnection())
            {
			    switch (this.SelectedFunction)
			    {
				    case Function.ChangePeriod:
					    this.HelpContextID = 1025;
					    this.Label4.Text = "Before advancing the posting period a complete" + "\n" + "audit is performed; any discrepancies are reported." + "\n" + "Select the desired period and then click 'Change Period.'";

					    label8.Text = "The current period is " + LedgerProps.DefaultPeriod.ToString();

					    label6.Text = " of fiscal year " + PeriodHelper.GetCurrentFiscalYear(db);
					    label7.Text = "(" + PeriodHelper.GetCalendarMonthAndYearForPeriod(db, PeriodHelper.GetCurrentFiscalYear(db), LedgerProps.DefaultPeriod, false) + ")";

					    label6.SendToBack();
					    // The labels are chained from label8's right edge using small offsets
					    // scaled by dpiFactor, so the text lines up at any DPI.
					    label6.Left = label8.Right - (int)(6.0 * GlobalConstants.dpiFactor);
					    label7.SendToBack();
					    label7.Left = label6.Right + (int)(4.0 * GlobalConstants.dpiFactor);

					    // The new period box is right-aligned under label8, the picker sits just
					    // after it, the year box is right-aligned under label6, and "of FY" sits
					    // to its left.
					    lblNewPeriod.Left = label8.Right - lblNewPeriod.Width + 1;
					    btnPeriodList.Left = lblNewPeriod.Right;
					    lblNewFiscalYear.Left = label6.Right - lblNewFiscalYear.Width + 1;
					    label9.Left = lblNewFiscalYear.Left - label9.Width - 2;
					    label10.Left = label7.Left;

					    int defaultPeriodNext = 0;
					    int defaultFiscalYearNext = 0;
					    // Proposed next period: an archive company at period 12 gets -1, so
					    // nothing is proposed; period 0 or 12 goes to period 1 of the next year;
					    // any other period adds one. For example, period 7 of year Y proposes 8 of
					    // Y, and period 12 proposes 1 of Y+1.
					    if (GlobalConstants.IsArchiveCompany && LedgerProps.DefaultPeriod == 12)
					    {
						    // 12-12 Archive companies and saving years
						    defaultPeriodNext = -1;
						    defaultFiscalYearNext = -1;
					    }
					    else if (LedgerProps.DefaultPeriod == 0 || LedgerProps.DefaultPeriod == 12)
					    {
						    // 12-12 Period 12 or period 0 will advance to Period 1
						    defaultPeriodNext = 1;
						    defaultFiscalYearNext = PeriodHelper.GetCurrentFiscalYear(db) + 1;
					    }
					    else
					    {
						    // Advance one period
						    defaultPeriodNext = LedgerProps.DefaultPeriod + 1;
						    defaultFiscalYearNext = PeriodHelper.GetCurrentFiscalYear(db);
					    }

					    // 12-12 Catch locked periods
					    if (!PeriodHelper.Is_Period_Locked(db, (short)defaultPeriodNext, (short)defaultFiscalYearNext)
							&& defaultPeriodNext > -1 && defaultFiscalYearNext > -1)
					    {
						    lblNewPeriod.Text = defaultPeriodNext.ToString();
						    lblNewFiscalYear.Text = defaultFiscalYearNext.ToString();
						    label10.Text = "(" + PeriodHelper.GetCalendarMonthAndYearForPeriod(db, defaultFiscalYearNext, defaultPeriodNext, false) + ")";
					    }
					    else
					    {
						    label10.Text = string.Empty;
						    btnStart.Enabled = false;
					    }

					    break;
				    case Function.AuditOnly:
					    this.HelpContextID = 1026;
					    this.Label4.Text = "Auditing the books performs an extensive check of the" + "\n" + "accounting information; any discrepancies are reported." + "\n" + "Click 'Audit Books' to begin.";
					    FormManager.Frm_Set_Fcs(btnStart);
					    break;
				    case Function.Repair:
					    this.HelpContextID = 1027;
					    this.Label4.Text = "Recalculating balances automatically corrects certain" + "\n" + "audit errors, after which a complete audit is performed." + "\n" + "Click 'Recalculate Balances' to begin.";
					    FormManager.Frm_Set_Fcs(btnStart);
					    break;
			    }
            }
		}

		#endregion

		#region Private VB6 Methods

		/// <summary>
		/// Takes care of informing the user of errors from the audit and asking them if they
		/// want to print the report.
		/// </summary>
		/// <param name="numErrors"></param>
		/// <param name="errorLog"></param>
		private void HandleAuditResults(int numErrors, string errorLog)
		{
			// Both branches call DoEvents so the labels repaint before any message box appears.
			string existingLine = string.Empty;
            System.Text.StringBuilder content = new StringBuilder("");

			if (numErrors == 0)
			{
				Label1.Text = "AUDIT COMPLETE!   ";
				Label2.Text = "                No errors found!";
				Application.DoEvents();
			}
			else
			{
				Label1.Text = "AUDIT COMPLETE!   ";
				Label2.Text = "                " + numErrors.ToString() + " error(s) found!";
				Application.DoEvents();
                // On yes, every line of the error file is joined with carriage returns into
                // DlgDta, and the GlobalConstants dialog and grid fields are set. A GridForm is
                // then loaded and its grid prepared for printing, with GridData taken from the
                // initializer, before ReportPrinting opens modally. Afterwards the grid form is
                // closed and QGrdLog is put back to 0.
                if (MBMessageBox.mbMsgBox("Audit Complete! " + numErrors.ToString() + " error(s) found." + "\n\n" + "Do you want to print the audit report?", 36, "") == MBMessageBox.mbYes)
				{
					GlobalConstants.DlgTtl = "Audit Report";

					using (var gr = new GenReader(errorLog))
					{
						Cursor.Current = Cursors.WaitCursor;

						while ((existingLine = gr.ReadLine()) != null)
						{
							content.Append(existingLine + "\r");
						}
					}

					GlobalConstants.DlgDta = content.ToString();
					GlobalConstants.DlgTxt = "";
					GlobalConstants.QGrdLog = -1;
					GlobalConstants.DlgFmt = " |<    ";
					GlobalConstants.GridData = null;

					GridForm frmGrd = new GridForm();
					frmGrd.MyOnLoad(null);

					GridPrintIntializer gpi = new GridPrintIntializer();
					gpi.Init_GridPrinting(frmGrd.Grid1);

					GlobalConstants.GridData = gpi.GridData;

					GlobalConstants.RptMn1 = 0;
					GlobalConstants.RptMn2 = 1;
					GlobalConstants.RptMn3 = 0;
					GlobalConstants.CodeRpt = -1;

					FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1); //Modal

					frmGrd.Close();
					GlobalConstants.QGrdLog = 0;
				}
			}
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout: btnClose is both CancelButton and DialogResult.Cancel, so Escape closes
		/// the form. The progress labels Label1 to Label3 start hidden, Cancel starts disabled, and
		/// Start's Click goes to btn_Start_Click.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditCloseBooks));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.btnPeriodList = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			this.frameChangePeriod = new System.Windows.Forms.Panel();
			this.label10 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.lblNewFiscalYear = new System.Windows.Forms.Label();
			this.lblNewPeriod = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.Label3 = new System.Windows.Forms.Label();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Label4 = new System.Windows.Forms.Label();
			this.frameChangePeriod.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnClose.BackColor = System.Drawing.SystemColors.Control;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnClose.Location = new System.Drawing.Point(309, 224);
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.TabIndex = 5;
			this.btnClose.Text = "Close";
			this.ToolTip1.SetToolTip(this.btnClose, "Close this window");
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnPeriodList
			// 
			this.btnPeriodList.BackColor = System.Drawing.SystemColors.Control;
			this.btnPeriodList.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnPeriodList.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnPeriodList.FlatAppearance.BorderSize = 0;
			this.btnPeriodList.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnPeriodList.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnPeriodList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPeriodList.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnPeriodList.Image = Properties.Resources.Lookup;
			this.btnPeriodList.Location = new System.Drawing.Point(151, 26);
			this.btnPeriodList.Name = "btnPeriodList";
			this.btnPeriodList.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnPeriodList.Size = new System.Drawing.Size(20, 23);
			this.btnPeriodList.TabIndex = 3;
			this.btnPeriodList.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnPeriodList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTip1.SetToolTip(this.btnPeriodList, "Select accounting period from list");
			this.btnPeriodList.UseVisualStyleBackColor = false;
			this.btnPeriodList.Click += new System.EventHandler(this.btnPeriodList_Click);
			// 
			// btnStart
			// 
			this.btnStart.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnStart.BackColor = System.Drawing.SystemColors.Control;
			this.btnStart.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnStart.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnStart.Location = new System.Drawing.Point(86, 224);
			this.btnStart.Name = "btnStart";
			this.btnStart.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnStart.Size = new System.Drawing.Size(135, 25);
			this.btnStart.TabIndex = 3;
			this.btnStart.Text = "Start";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.btn_Start_Click);
			// 
			// frameChangePeriod
			// 
			this.frameChangePeriod.Controls.Add(this.label10);
			this.frameChangePeriod.Controls.Add(this.label9);
			this.frameChangePeriod.Controls.Add(this.label7);
			this.frameChangePeriod.Controls.Add(this.label6);
			this.frameChangePeriod.Controls.Add(this.lblNewFiscalYear);
			this.frameChangePeriod.Controls.Add(this.btnPeriodList);
			this.frameChangePeriod.Controls.Add(this.lblNewPeriod);
			this.frameChangePeriod.Controls.Add(this.label8);
			this.frameChangePeriod.Controls.Add(this.label5);
			this.frameChangePeriod.ForeColor = System.Drawing.SystemColors.ControlText;
			this.frameChangePeriod.Location = new System.Drawing.Point(30, 138);
			this.frameChangePeriod.Name = "frameChangePeriod";
			this.frameChangePeriod.Size = new System.Drawing.Size(359, 61);
			this.frameChangePeriod.TabIndex = 0;
			this.frameChangePeriod.Text = "Period Selection";
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label10.Location = new System.Drawing.Point(276, 30);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(79, 15);
			this.label10.TabIndex = 13;
			this.label10.Text = "(month, year)";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label9.Location = new System.Drawing.Point(174, 30);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(34, 15);
			this.label9.TabIndex = 12;
			this.label9.Text = "of FY";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label7.Location = new System.Drawing.Point(276, 2);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(79, 15);
			this.label7.TabIndex = 11;
			this.label7.Text = "(month, year)";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label6.Location = new System.Drawing.Point(167, 2);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(97, 15);
			this.label6.TabIndex = 10;
			this.label6.Text = "... of fiscal year ...";
			// 
			// lblNewFiscalYear
			// 
			this.lblNewFiscalYear.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblNewFiscalYear.Location = new System.Drawing.Point(209, 26);
			this.lblNewFiscalYear.Name = "lblNewFiscalYear";
			this.lblNewFiscalYear.Size = new System.Drawing.Size(40, 23);
			this.lblNewFiscalYear.TabIndex = 6;
			this.lblNewFiscalYear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblNewPeriod
			// 
			this.lblNewPeriod.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblNewPeriod.Location = new System.Drawing.Point(120, 26);
			this.lblNewPeriod.Name = "lblNewPeriod";
			this.lblNewPeriod.Size = new System.Drawing.Size(26, 23);
			this.lblNewPeriod.TabIndex = 2;
			this.lblNewPeriod.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label8.Location = new System.Drawing.Point(20, 2);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(128, 15);
			this.label8.TabIndex = 0;
			this.label8.Text = "The current period is ...";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label5.Location = new System.Drawing.Point(20, 30);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(99, 15);
			this.label5.TabIndex = 7;
			this.label5.Text = "Change period to";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Label2
			// 
			this.Label2.BackColor = System.Drawing.Color.LemonChiffon;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.Color.Black;
			this.Label2.Location = new System.Drawing.Point(76, 72);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(252, 17);
			this.Label2.TabIndex = 18;
			this.Label2.Visible = false;
			// 
			// Label1
			// 
			this.Label1.BackColor = System.Drawing.Color.LemonChiffon;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.Color.Black;
			this.Label1.Location = new System.Drawing.Point(63, 50);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(301, 17);
			this.Label1.TabIndex = 17;
			this.Label1.Visible = false;
			// 
			// StatusBar1
			// 
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
			this.StatusBar1.Location = new System.Drawing.Point(0, 363);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(359, 22);
			this.StatusBar1.TabIndex = 54;
			this.StatusBar1.Visible = false;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(118, 17);
			this.StatuBar1.Text = "toolStripStatusLabel1";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.Enabled = false;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(225, 224);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(80, 25);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Label3
			// 
			this.Label3.BackColor = System.Drawing.Color.LemonChiffon;
			this.Label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.ForeColor = System.Drawing.Color.Black;
			this.Label3.Location = new System.Drawing.Point(29, 44);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(360, 60);
			this.Label3.TabIndex = 16;
			this.Label3.Visible = false;
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_File, this.Mnu_Help });
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(420, 24);
			this.MainMenu1.TabIndex = 21;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Print, this.toolStripSeparator1, this.Mnu_Exit });
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
			this.Mnu_Print.Size = new System.Drawing.Size(297, 22);
			this.Mnu_Print.Text = "&Print Audit Error Detection Reports";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(294, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(297, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Context });
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			// 
			// Label4
			// 
			this.Label4.BackColor = System.Drawing.Color.LemonChiffon;
			this.Label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.Label4.ForeColor = System.Drawing.Color.Black;
			this.Label4.Location = new System.Drawing.Point(30, 47);
			this.Label4.Name = "Label4";
			this.Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label4.Size = new System.Drawing.Size(360, 60);
			this.Label4.TabIndex = 15;
			this.Label4.Text = resources.GetString("Label4.Text");
			this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AuditCloseBooks
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(420, 266);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.frameChangePeriod);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this.Label4);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(151, 155);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AuditCloseBooks";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "AuditCloseBooks";
			this.Text = "Audit and Close Books";
			this.Load += new System.EventHandler(this.AuditCloseBooks_Load);
			this.Shown += new System.EventHandler(this.AuditCloseBooks_Shown);
			this.frameChangePeriod.ResumeLayout(false);
			this.frameChangePeriod.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Gives the array form of the buttons: index 1 is Start, 4 is Cancel and 5 is Close.
		/// </summary>
		private void InitializeBtn_Cmd()
		{
			this.Btn_Cmd[5] = btnClose;
			this.Btn_Cmd[4] = btnCancel;
			this.Btn_Cmd[1] = btnStart;
		}
	}
}
