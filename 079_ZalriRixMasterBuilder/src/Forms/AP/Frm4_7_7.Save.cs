/*
 * Validates the credit card receipt rows included in Grid1 and, only if every one passes, saves
 * them as a batch; it also handles the events for the Text1 and Text2 text boxes. Mnu_Save_Click
 * opens one connection and checks each row against ledger, subaccount, posting-period, Canadian
 * tax, job cost and equipment records. It stops at the first problem, showing a message and
 * focusing the bad cell through SetFocusToGridError. Rows that pass become ImportCreditCardReceipt
 * objects, which go to Save4_7_7 together after the loop. The text-box handlers share the form's
 * LstFcs and Changes state with FormManager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessObjects.UIManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using NorveTor.ApplicationTelemetry;
using NorveTor.ApplicationTelemetry.Metrics;
using ZalriRix.BusinessObjects.CreditCardManager;
using ZalriRix.BusinessObjects.CreditCardManager.ImportQueries;
using ZalriRix.BusinessObjects.CreditCardManager.ImportResults;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Data;
using NorveTor.SQL;
using System.Linq;
using Microsoft.VisualBasic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	using Utilities = ZalriRix.MasterBuilder.Utilities;
	internal partial class Frm4_7_7 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Saves every row marked Include. Every failure returns from the whole method, not just
		/// from the row, so one bad row means nothing is saved. Rows that pass are only collected
		/// in a list, and Save4_7_7 runs once after all rows are checked.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Sec_Msg returning true means the current user may not save on this form, so the
			// handler stops before opening a connection.
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}

			var Frm4_7_7LstPst = new List<ImportCreditCardReceipt>();
			int CurPrd = 0;
			int CurYr = 0;
			// The period and year come from the toolbar button. They are the default posting
			// period for every row and are passed to the date and period checks below.
			mbToolBar1.GetPeriodAndYearFromButton(out CurPrd, out CurYr);

			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// agencyVendor is worked out once per save, then passed to each row's budget check
				// and to Save4_7_7.
				bool agencyVendor = VerifyCostCodes(conn);

				// These two dictionaries live outside the row loop and go to
				// CCImportJobCostBudgetVerification by ref, so every row's budget check sees what
				// earlier rows put in them.
				Dictionary<int, string> projJobCostBudgetingUnits = new Dictionary<int,string>();
				Dictionary<int, string> projJobCostCostCodeCategories = new Dictionary<int,string>();
				bool actPstAtd = false;
				// LgrDed[6] is the Accounts Payable ledger account. Without it no receipt
				// transaction can be made, so the save stops before any row is checked.
				if (!MiddleMan.RecordExists(conn, "lgract", BusinessLogic.LedgerProps.LgrDed[6].ToString(), "recnum"))
				{
					MBMessageBox.mbMsgBox("Unable to save. " + AppInit.GateKeeper.FullProdName + " cannot create a transaction for this credit card receipt because it could not find the Accounts Payable ledger account.");
					return;
				}
				// Str_Num_Val turns the selected issuer text into a number. A zero result means no
				// issuer account is selected.
				decimal cclact = MBString.Str_Num_Val(cmbCardIssuer.Text);
				if (cclact == 0)
				{
					MBMessageBox.mbMsgBox("Unable to save. You need to select a Card Issuer Account before saving the receipt.");
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmbCardIssuer);
					return;
				}

				int Frm4_7_7LtCt = 1;
				// Rows run from 1 to the count from GridManager.Fnd_Lst. Row 0 is never read, and
				// rows not marked "Include" in column 3 are skipped entirely.
				for (Frm4_7_7LtCt = 1; (Frm4_7_7LtCt <= GridManager.Fnd_Lst(Grid1)); Frm4_7_7LtCt++)
				{
					if (Grid1.get_TextMatrix(Frm4_7_7LtCt, 3) == "Include")
					{
						// Set as soon as one included row is seen, even if that row then fails.
						// The closing message is shown only when no row was included at all.
						actPstAtd = true;

						decimal ccsact = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 2));
						int cctaxable = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 13));
						string ccxref = Grid1.get_TextMatrix(Frm4_7_7LtCt, 4);
						string ccdesc = Grid1.get_TextMatrix(Frm4_7_7LtCt, 5);
						string ccpayee = Grid1.get_TextMatrix(Frm4_7_7LtCt, 6);
						string ccpost = Grid1.get_TextMatrix(Frm4_7_7LtCt, 9);
						decimal chgamt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 7));
						decimal cramt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 8));
						decimal ccamt = 0;
						// Exactly one of charge (column 7) and credit (column 8) must be nonzero.
						// Both empty or both filled fails, with focus on the charge column.
						if (chgamt == 0 && cramt == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to specify a charge amount or a credit amount on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 7);
							return;
						}
						if (chgamt != 0 && cramt != 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. Line " + Frm4_7_7LtCt.ToString() + " can have an entry in the Charge Amount column or the Credit Amount column, but not in both columns.");
							SetFocusToGridError(Frm4_7_7LtCt, 7);
							return;
						}
						if (chgamt != 0)
						{
							// A charge is always stored as positive and a credit as negative,
							// whatever sign was typed. For example, a charge of -25.00 becomes
							// 25.00, and a credit of 12.50 or -12.50 becomes -12.50.
							ccamt = Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 7)));
						}
						else 					// must be a credit amount
						{
							ccamt = -1 * Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 8)));
						}
						decimal ccact = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 11));
						decimal ccsub = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 12));
						string ccnotes = Grid1.get_TextMatrix(Frm4_7_7LtCt, 10);
						decimal ccjob = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 14));
						decimal ccphs = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 15));
						string ccwrk = Grid1.get_TextMatrix(Frm4_7_7LtCt, 16);
						decimal ccjcode = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 17));
						int ccttyp = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 18));
						decimal cceq = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 19));
						decimal cceqcode = MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 20));
						int cceqtyp = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Frm4_7_7LtCt, 21));

						decimal dGSTAmt = 0;
						decimal dHSTAmt = 0;
						decimal dPSTAmt = 0;
						decimal dRITCAmt = 0;
						decimal dGstGlAcct = 0;
						decimal dHstGlAcct = 0;
						decimal dPstGlAcct = 0;
						decimal dRitcGlAcct = 0;
						decimal dAmtSba = 0;
						// ttexpn and jcExpn have ten slots, indexed by cost type number. They are
						// used in the job cost check to compare the account's cost type with the
						// line's cost type.
						decimal[] ttexpn = new decimal[10];
						List<decimal> lstAcc = new List<decimal>();
						int nTT = 0;

						if (ccsact == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to add the credit card subaccount on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 2);
							return;
						}

						// GlobalConstants.CtlAct holds the account under check. It is set to the
						// issuer account here and to the line's ledger account later.
						GlobalConstants.CtlAct = cclact.ToString();
						string ccPayeeName;
						bool bIsInactive = false;
						// Dbs_Red_Dsc gives the subaccount description and sets bIsInactive. An
						// empty description means the subaccount was not found.
						ccPayeeName = DBFunctions.Dbs_Red_Dsc(conn, "lgrsub", ccsact.ToString(), out bIsInactive);
						if (ccPayeeName.Length > 0 && !ccPayeeName.StartsWith(" ") && bIsInactive)
						{
							MBMessageBox.mbMsgBox("Unable to save. The credit card subaccount " + ccsact.ToString() + ", " + ccPayeeName + ", on line " + Frm4_7_7LtCt.ToString() + " is inactive. You need to specify an active subaccount.");
							SetFocusToGridError(Frm4_7_7LtCt, 2);
							return;
						}
						if (ccPayeeName.Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. The credit card subaccount on line " + Frm4_7_7LtCt.ToString() + " is not valid. You need to specify a valid subaccount.");
							SetFocusToGridError(Frm4_7_7LtCt, 2);
							return;
						}

						if (string.IsNullOrEmpty(ccxref))
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to specify the transaction number on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 4);
							return;
						}
						if (string.IsNullOrEmpty(ccdesc))
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to specify the description on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 5);
							return;
						}
						if (string.IsNullOrEmpty(ccpayee))
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to specify the payee on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 6);
							return;
						}

						string _ccDate = string.Empty;
						if (string.IsNullOrEmpty(ccpost))
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to specify the posted date on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 9);
							return;
						}
						// ValidateAndFormat also gives back the date in standard form. That form
						// is written back to column 9 and to ccpost, so later period checks and
						// the saved PostedDate use the normalized date.
						if (!MBDate.ValidateAndFormat(ccpost, out _ccDate))
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to specify a valid posted date on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 9);
							return;
						}
						// if date changed we need to update grid
						if (ccpost != _ccDate)
						{
							Grid1.set_TextMatrix(Frm4_7_7LtCt, 9, _ccDate);
							ccpost = _ccDate;
						}

						// With the period-from-posted-date box checked, the row's date decides the
						// posting period. UsePeriodSetFromDate is set to true for the check, and
						// the finally block puts back its saved value on every path, including the
						// early return.
						if (chk_PeriodFromPostedDate.Checked)
						{
							int CurPrd_FromDate = -1;
							int CurYr_FromDate = -1;
							bool posted;
							bool displayWarning;
							bool displayErrorMessage = false;
							bool saveUsePeriod = GlobalConstants.UsePeriodSetFromDate;

							try
							{
								GlobalConstants.UsePeriodSetFromDate = true;

								// If no period can be set from the date, GetPostingPeriodFromDate
								// still finds which period the date falls in so the message can
								// name it. Answering No cancels the save; answering Yes goes on
								// with the toolbar period.
								if (!ZalriRix.MasterBuilder.UIManagement.FormManager.CanSetPostingPeriodFromDate(conn, CurPrd, CurYr, ccpost, out CurPrd_FromDate, out CurYr_FromDate, displayErrorMessage, out posted, out displayWarning))
								{
									BusinessLogic.PeriodHelper.GetPostingPeriodFromDate(conn, ccpost, out CurPrd_FromDate, out CurYr_FromDate, true);
									string messagetext = AppInit.GateKeeper.FullProdName + " could not post line " + Frm4_7_7LtCt.ToString() + " to period " + CurPrd_FromDate.ToString() + " of fiscal year " + CurYr_FromDate.ToString() + ", based on transaction date of " + ccpost + ".";
									messagetext += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
									messagetext += "Do you want to post to the current period " + CurPrd.ToString() + " of fiscal year " + CurYr.ToString() + "?";
									if (MBMessageBox.mbMsgBox(messagetext, (int)MsgBoxStyle.YesNo) == (int)System.Windows.Forms.DialogResult.No)
									{
										GlobalConstants.UsePeriodSetFromDate = saveUsePeriod;
										return;
									}
								}
							}
							finally
							{
								GlobalConstants.UsePeriodSetFromDate = saveUsePeriod;
							}
						}
						else
						{
							// check the date validity and ask the user for confirmation on invalid date or warning reminders
							if (Utilities.DateFunctions.Dte_Vfy_Pst(conn, CurPrd, CurYr, ccpost) == Utilities.VerifyPost.DoNotPost)				// test for valid posting date
							{
								return;
							}
						}

						// A ledger account of zero or less is rejected in the else branch at the
						// end of this block.
						if (ccact > 0)
						{
							// Postings to LgrDed[3] must go through the detailed receipt screen.
							// LgrDed[1], [2] and [6] do not accept direct posts, so they are
							// refused right away.
							if (ccact == BusinessLogic.LedgerProps.LgrDed[3])
							{
								MBMessageBox.mbMsgBox("Unable to save. On line " + Frm4_7_7LtCt.ToString() + ", you need to click the Add Detailed Receipt button to add required inventory information.");
								SetFocusToGridError(Frm4_7_7LtCt, 11);
								return;
							}
							else if ((ccact == BusinessLogic.LedgerProps.LgrDed[1]) || (ccact == BusinessLogic.LedgerProps.LgrDed[2]) || (ccact == BusinessLogic.LedgerProps.LgrDed[6]))
							{
								MBMessageBox.mbMsgBox("Unable to save. Line " + Frm4_7_7LtCt.ToString() + " includes an A/R, A/P, or Service Receivables account that does not accept direct posts. Specify a clearing account and the appropriate invoice entry to post this transaction.");
								SetFocusToGridError(Frm4_7_7LtCt, 11);
								return;
							}

							// GetField gives back the four requested columns as one tab-separated
							// string. An empty string means no LgrAct record exists for that
							// number.
							string lgrAccount = MiddleMan.GetField(conn, "LgrAct", "subact,inactv,acttyp,csttyp", ccact.ToString(), "recnum");
							if(string.IsNullOrEmpty(lgrAccount))
							{
								MBMessageBox.mbMsgBox("Unable to save. The Account " + ccact.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " does not exist in the chart of accounts. You need to enter a valid account.");
								SetFocusToGridError(Frm4_7_7LtCt, 11);
								return;
							}

							// Each Str_Nxt_Stx call takes the next tab-separated field from
							// lgrAccount, in the order the columns were asked for. For example,
							// "2\t0\t12\t3" gives 2 subaccounts, not inactive, account type 12 and
							// cost type 3. nTT is that cost type and is used later as an index
							// into ttexpn.
							int lgrsbactct = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrAccount, "\t"));
							int lgrinactv = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrAccount, "\t"));
							int lgrAccountType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrAccount, "\t"));
							nTT = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref lgrAccount, "\t"));

							GlobalConstants.CtlAct = ccact.ToString();
							if (lgrinactv == 1)
							{
								MBMessageBox.mbMsgBox("Unable to save. The Account " + ccact.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " is inactive. You need to specify an active account.");
								SetFocusToGridError(Frm4_7_7LtCt, 11);
								return;
							}

							// Check subaccounts
							bool actsub = false;
							// If the account has subaccounts, a valid active subaccount is
							// required. If it has none, a subaccount is refused unless the account
							// is LgrDed[4], [5] or [7].
							if (lgrsbactct > 0)
							{
								if (ccsub == 0)
								{
									MBMessageBox.mbMsgBox("Unable to save.  You need to specify a valid subaccount on line  " + Frm4_7_7LtCt.ToString() + ".");
									SetFocusToGridError(Frm4_7_7LtCt, 12);
									return;
								}
								string ccSubName = DBFunctions.Dbs_Red_Dsc(conn, "lgrsub", ccsub.ToString(), out actsub);

								// Descriptions that start with a space are treated as not valid,
								// the same as empty ones.
								if (ccSubName.Length > 0 && !ccSubName.StartsWith(" ") && actsub)
								{
									MBMessageBox.mbMsgBox("Unable to save. Subaccount " + ccsub.ToString() + ", " + ccSubName + ", is inactive. You need to specify an active subaccount on line " + Frm4_7_7LtCt.ToString() + ".");
									SetFocusToGridError(Frm4_7_7LtCt, 12);
									return;
								}
								if (string.IsNullOrEmpty(ccSubName) || ccSubName.StartsWith(" "))
								{
									MBMessageBox.mbMsgBox("Unable to save. The subaccount on line " + Frm4_7_7LtCt.ToString() + " is not valid. You need to specify a valid subaccount on line " + Frm4_7_7LtCt.ToString() + ".");
									SetFocusToGridError(Frm4_7_7LtCt, 12);
									return;
								}
							}
							else if ((ccsub > 0) && ccact != BusinessLogic.LedgerProps.LgrDed[4] && ccact != BusinessLogic.LedgerProps.LgrDed[5] && ccact != BusinessLogic.LedgerProps.LgrDed[7])
							{
								MBMessageBox.mbMsgBox("Unable to save. Subaccount on line " + Frm4_7_7LtCt.ToString() + " is not allowed for this card issuer account.");
								SetFocusToGridError(Frm4_7_7LtCt, 12);
								return;
							}

							// if line is taxable and tax code given then validate tax accounts else don't allow for income/expense accounts
							dAmtSba = ccamt;
							// Tax is checked only in the Canadian edition. A taxable line gets its
							// GST, PST, HST and RITC split, and each posting account is checked
							// only when its tax amount is nonzero.
							if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
							{
								if (cctaxable > 0)
								{
									// Adjustment for canadian taxing
									CalculateCanadaSalesTax(conn, ccamt, cctaxable, out dGSTAmt, out dPSTAmt, out dHSTAmt, out dRITCAmt, out dAmtSba);

									// validate accounts used in canadian tax
									decimal dTax = (dGSTAmt + dHSTAmt);
									// PST is kept apart from GST and HST because it uses its own
									// account (qtpdac), which is checked as QST and only when that
									// account is greater than zero.
									decimal dTaxPst = (dPSTAmt);

									if (dTax != 0)
									{
										// The ca_tax record for the tax code gives the GST, RITC
										// and QST/PST posting accounts, in that order.
										string taxAccounts = MiddleMan.GetField(conn, "ca_tax", "gtpdac,ritcac,qtpdac", cctaxable.ToString(), "recnum");

										dGstGlAcct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxAccounts, "\t"));
										dRitcGlAcct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxAccounts, "\t"));
										dPstGlAcct = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxAccounts, "\t"));

										if (dTax != 0)
										{
											// VerifyCanadaSalesTaxPostingAccount reports its own
											// problem. Here a false result just ends the save.
											if (!BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(conn, string.Empty, dGstGlAcct, BusinessLogic.GL.CanadaSalesTaxPostingAccountType.GST, false, cctaxable))
											{
												return;
											}
											if (dRITCAmt != 0)
											{
												if (!BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(conn, string.Empty, dRitcGlAcct, BusinessLogic.GL.CanadaSalesTaxPostingAccountType.RITC, false, cctaxable))
												{
													return;
												}
											}
										}
									}

									if ((dTaxPst != 0) && (dPstGlAcct > 0))
									{
										if (!BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(conn, string.Empty, dPstGlAcct, BusinessLogic.GL.CanadaSalesTaxPostingAccountType.QST, false, cctaxable))
										{
											return;
										}
									}
								}

								else if (lgrAccountType >= 11 && lgrAccountType <= 17)
								{
									MBMessageBox.mbMsgBox("Unable to save. You need to add the tax code on line " + Frm4_7_7LtCt.ToString() + " because you are posting to an income or expense account.");
									SetFocusToGridError(Frm4_7_7LtCt, 13);
									return;
								}
							}

							// Validate Job cost accounts
							if ((lgrAccountType == (int)BusinessLogic.AccountType.Expense) || (lgrAccountType == (int)BusinessLogic.AccountType.CrdCard))
							{
								if (ccjob == 0 || ccjcode == 0 || ccttyp == 0)
								{
									MBMessageBox.mbMsgBox("Unable to save. You need to specify job cost information on line " + Frm4_7_7LtCt.ToString() + ".");
									if (ccjob == 0)
									{
										SetFocusToGridError(Frm4_7_7LtCt, 14);
										return;
									}
									else if (ccjcode == 0)
									{
										SetFocusToGridError(Frm4_7_7LtCt, 17);
										return;
									}
									else
									{
										SetFocusToGridError(Frm4_7_7LtCt, 18);
										return;
									}
								}
								// actsub is reused here as the inactive flag for the job, the cost
								// code and the equipment lookups.
								string ccJobName = DBFunctions.Dbs_Red_Dsc(conn, "actrec", ccjob.ToString(), out actsub);
								if ((ccJobName.Length > 0) && actsub)
								{
									MBMessageBox.mbMsgBox("Unable to save. The Job " + ccjob.ToString() + ", " + ccJobName + ", on line " + Frm4_7_7LtCt.ToString() + " is inactive. You need to specify an active job. ");
									SetFocusToGridError(Frm4_7_7LtCt, 14);
									return;
								}
								if (string.IsNullOrEmpty(ccJobName))
								{
									MBMessageBox.mbMsgBox("Unable to save. The job specified on line " + Frm4_7_7LtCt.ToString() + " is not valid. You need to specify a valid job.");
									SetFocusToGridError(Frm4_7_7LtCt, 14);
									return;
								}

								// A phase is optional. When one is given, a jobphs record must
								// exist that matches both the phase number and the job.
								if (ccphs > 0)
								{
									Dictionary<string, string> criteria = new Dictionary<string, string>();
									criteria.Add("phsnum", ccphs.ToString());
									criteria.Add("recnum", ccjob.ToString());
									bool cost_phase_exist = MiddleMan.RecordExists(conn, "jobphs", criteria);
									if (!cost_phase_exist)
									{
										MBMessageBox.mbMsgBox("Unable to save. Phase " + ccphs.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " does not exist for Job " + ccjob.ToString() + ". You need to specify a valid phase for line " + Frm4_7_7LtCt.ToString() + ".");
										SetFocusToGridError(Frm4_7_7LtCt, 15);
										return;
									}
								}

								ccJobName = DBFunctions.Dbs_Red_Dsc(conn, "cstcde", ccjcode.ToString(), out actsub);
								if ((ccJobName.Length > 0) && actsub)
								{
									MBMessageBox.mbMsgBox("Unable to save. The Job Cost Code " + ccjcode.ToString() + ", " + ccJobName + ", on line " + Frm4_7_7LtCt.ToString() + " is inactive. You need to specify an active cost code. ");
									SetFocusToGridError(Frm4_7_7LtCt, 17);
									return;
								}
								if (string.IsNullOrEmpty(ccJobName))
								{
									MBMessageBox.mbMsgBox("Unable to save. Line " + Frm4_7_7LtCt.ToString() + " includes a job cost code that is not valid. You need to specify a valid cost code.");
									SetFocusToGridError(Frm4_7_7LtCt, 17);
									return;
								}

								bool isCostType = MiddleMan.RecordExists(conn, "csttyp", ccttyp.ToString(), "recnum");
								if (!isCostType)
								{
									MBMessageBox.mbMsgBox("Unable to save. Job cost type " + ccttyp.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " does not exist. You need to specify a valid job cost type.");
									SetFocusToGridError(Frm4_7_7LtCt, 18);
									return;
								}

								if (!string.IsNullOrEmpty(ccwrk))
								{
									// Validate work order
									decimal wkordrOrdnum = DBFunctions.Dbs_Fnd_Wrk(conn, ccwrk);
									if (wkordrOrdnum == 0)
									{
										MBMessageBox.mbMsgBox("Unable to save. The work order number on line " + Frm4_7_7LtCt.ToString().Trim() + " does not exist. Specify a valid work order number.");
										SetFocusToGridError(Frm4_7_7LtCt, 16);
										return;
									}

									// The work order text is cut to 20 characters, changed to
									// upper case, padded to 20, and has its single quotes doubled
									// before it goes into the query string. The query looks for a
									// srvinv record that does not have status 5.
									string wrdsub = MBString.Str_Pad_Wrd(ccwrk.Substring(0, Math.Min(ccwrk.Length, 20)).ToUpper(), 20, false);
									string qry = "select recnum from srvinv where Ucase$(ordnum) = '" + wrdsub.Replace("'", "''") + " ' and status <> 5";
									// If no such record is found, the work order is reported as
									// void. The prompt defaults to No, and answering No cancels
									// the save.
									if (!DBFunctions.Dbs_Fnd_Qry(conn, qry, false) && MBMessageBox.mbMsgBox("Warning: Work Order# " + ccwrk + " on line " + Frm4_7_7LtCt.ToString().Trim() + " is void.\n\nDo you want to allocate cost to this work order?", (int)MsgBoxStyle.DefaultButton2 + (int)MsgBoxStyle.YesNo) == (int)System.Windows.Forms.DialogResult.No)
									{
										SetFocusToGridError(Frm4_7_7LtCt, 16);
										return;
									}
								}

								// Put together job cost transaction and test for negative job cost accounts. must build a 10 element array to use this function
								ttexpn[nTT] = ccamt;	// put expense amount in relative type position, will force negative job cost blocking if necessary
								if (nTT == 0)
								{
									lstAcc.Add(ccact);
									if (Posting.LedgerProcessor.BlockedAccountUnassignedCostType(conn, ttexpn, lstAcc))
									{
										return;
									}
								}
								decimal[] jcExpn = new decimal[10];
								// jcExpn holds the same amount in the slot of the cost type
								// entered on the line.
								jcExpn[ccttyp] = ccamt;

								// When a cost type is required on expense accounts, the line's job
								// cost must cover the account's expense in each slot from 1 to 9.
								// For example, with account type 3, line type 2 and an amount of
								// 100, jcExpn[3] is 0 and ttexpn[3] is 100, so the save fails.
								// With matching types it passes. A credit of -50 with types that
								// differ also passes, because 0 is not less than -50.
								if (BusinessLogic.LedgerProps.RequireCostTypeOnExpenseAccount == 1)
								{
									//Make sure total job cost >= transaction expense
									for (int i = 1; i < 10; i++)
									{
										if (jcExpn[i] < ttexpn[i])
										{
											string costTypeName = MiddleMan.GetField(conn, "csttyp", "typnme", i.ToString(), "recnum");
											MBMessageBox.mbMsgBox("Unable to save. The job costs of " + MBString.Str_Fmt_Cur(jcExpn[i]) + " for cost type " + costTypeName + " is less than the transaction expense of " + MBString.Str_Fmt_Cur(ttexpn[i]) + ".");
											return;
										}
									}
								}

								// The budget check gets the row number and line amount, and the
								// shared dictionaries by ref. A false result cancels the save.
								if (!CCImportJobCostBudgetVerification(conn, true, Frm4_7_7LtCt, ccjob, ccphs, ccjcode, ccttyp, ccamt, agencyVendor, 0, ref projJobCostBudgetingUnits, ref projJobCostCostCodeCategories))
								{
									return;
								}

								int cJobSts = (int)MBString.Str_Num_Val(MiddleMan.GetField(conn, "actrec", "status", ccjob.ToString(), "recnum"));
								string sMsgStrng = "";

								// Job statuses 1, 2, 5 and 6 ask for confirmation, and anything
								// other than Yes cancels the save. Other statuses go on without a
								// prompt.
								switch (cJobSts)
								{
									case 1:
										sMsgStrng = "Reminder: The status of Job " + ccjob.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " is bid.\n\nDo you want to save this credit card receipt anyway?";
										break;
									case 2:
										sMsgStrng = "Reminder: The status of Job " + ccjob.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " is refused.\n\nDo you want to save this credit card receipt anyway?";
										break;
									case 5:
										sMsgStrng = "Reminder: The status of Job " + ccjob.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " is completed.\n\nDo you want to save this credit card receipt anyway?";
										break;
									case 6:
										sMsgStrng = "Reminder: The status of Job " + ccjob.ToString() + " on line " + Frm4_7_7LtCt.ToString() + " is closed.\n\nDo you want to save this credit card receipt anyway?";
										break;
								}

								if (sMsgStrng != "" && MBMessageBox.mbMsgBox(sMsgStrng, (int)MsgBoxStyle.Question + (int)MsgBoxStyle.YesNo, "") != (int)DialogResult.Yes)
								{
									return;
								}
							}
							// Validate Equipment
							else if (lgrAccountType == (int)BusinessLogic.AccountType.Equipment)
							{
								if (cceq == 0 || cceqcode == 0 || cceqtyp == 0)
								{
									MBMessageBox.mbMsgBox("Unable to save. You need to specify equipment cost information on line " + Frm4_7_7LtCt.ToString() + ".");
									if (cceq == 0)
									{
										SetFocusToGridError(Frm4_7_7LtCt, 19);
										return;
									}
									else if (cceqcode == 0)
									{
										SetFocusToGridError(Frm4_7_7LtCt, 20);
										return;
									}
									else
									{
										SetFocusToGridError(Frm4_7_7LtCt, 21);
										return;
									}
								}

								string ccEquip = DBFunctions.Dbs_Red_Dsc(conn, "eqpmnt", cceq.ToString(), out actsub);

								// As with subaccounts, a description that starts with a space is
								// not treated as active-but-inactive. Only an empty equipment
								// description is reported as not found.
								if ((ccEquip.Length > 0 && !ccEquip.StartsWith(" ")) && actsub)
								{
									MBMessageBox.mbMsgBox("Unable to save. Equipment " + cceq.ToString() + ", " + ccEquip + ", on line " + Frm4_7_7LtCt.ToString() + " is inactive. You need to specify active equipment.");
									SetFocusToGridError(Frm4_7_7LtCt, 19);
									return;
								}
								if (string.IsNullOrEmpty(ccEquip))
								{
									MBMessageBox.mbMsgBox("Unable to save. The equipment specified on line " + Frm4_7_7LtCt.ToString() + " does not exist. You need to specify valid equipment.");
									SetFocusToGridError(Frm4_7_7LtCt, 19);
									return;
								}
								ccEquip = DBFunctions.Dbs_Red_Dsc(conn, "cstcde", cceqcode.ToString(), out actsub);
								if ((ccEquip.Length > 0 && !ccEquip.StartsWith(" ")) && actsub)
								{
									MBMessageBox.mbMsgBox("Unable to save. Equipment cost code " + cceqcode.ToString() + ", " + ccEquip + ", on line " + Frm4_7_7LtCt.ToString() + " is inactive. You need to specify active equipment cost code.");
									SetFocusToGridError(Frm4_7_7LtCt, 20);
									return;
								}
								if (string.IsNullOrEmpty(ccEquip))
								{
									MBMessageBox.mbMsgBox("Unable to save. Equipment cost code on line " + Frm4_7_7LtCt.ToString() + " is not valid. You need to specify valid equipment cost code.");
									SetFocusToGridError(Frm4_7_7LtCt, 20);
									return;
								}

								bool isCostType = MiddleMan.RecordExists(conn, "csttyp", cceqtyp.ToString(), "recnum");
								if (!isCostType)
								{
									MBMessageBox.mbMsgBox("Unable to save. Equipment cost type " + cceqtyp.ToString() + " specified on line " + Frm4_7_7LtCt.ToString() + " does not exist. You need to specify valid equipment cost type.");
									SetFocusToGridError(Frm4_7_7LtCt, 21);
									return;
								}
							}
						}
						else
						{
							MBMessageBox.mbMsgBox("Unable to save. You need to specify a valid account on line " + Frm4_7_7LtCt.ToString() + ".");
							SetFocusToGridError(Frm4_7_7LtCt, 11);
							return;
						}//no GL account?

						//Ok, looks like we verified everything and did not have any problems!
						//Collect the data for save...
						var x = new ImportCreditCardReceipt
						{
							CreditCardIssuerAccount = cclact,
							CreditCardSubaccount = ccsact,
							TaxCode = cctaxable,
							TransactionNumber = ccxref,
							Description = ccdesc,
							Payee = Grid1.get_TextMatrix(Frm4_7_7LtCt, 6),
							PostedDate = ccpost,
							Amount = ccamt,
							Account = ccact,
							Subaccount = ccsub,
							Notes = ccnotes,
							Job = ccjob,
							Phase = ccphs,
							WorkOrderNumber = Grid1.get_TextMatrix(Frm4_7_7LtCt, 16),
							JCCostCode = ccjcode,
							JCCostType = ccttyp,
							Equipment = cceq,
							EQCostCode = cceqcode,
							EQCostType = cceqtyp,
							TransactionHash = Grid1.get_TextMatrix(Frm4_7_7LtCt, 22),
							GSTAmount = dGSTAmt,
							HSTAmount = dHSTAmt,
							PSTAmount = dPSTAmt,
							RITCAmount = dRITCAmt,
							GSTHstPaidAccount = dGstGlAcct,
							AmountWithoutTax = dAmtSba
						};
						Frm4_7_7LstPst.Add(x);
					}
				}

				//Now save the data, if we found any...
				if (Frm4_7_7LstPst.Count > 0)
				{
					//Save the records and return to the cloud form
					Save4_7_7(conn, Frm4_7_7LstPst, agencyVendor);
				}
				// After the loop, either the valid rows were saved or no row was included. If any
				// included row had failed, the method would already have returned.
				if (!actPstAtd)
				{
					//There were no included records that would save... let user know what happened...
					MBMessageBox.mbMsgBox("Unable to save. You need to include at least one row before you can save. Double-click in the Include column or click the Include button for the row.");
				}
			}
		}
		/// <summary>
		/// Selects the cell, scrolls both its column and the cell into view, then moves focus to
		/// the grid, so the user lands on the field the message is about.
		/// </summary>
		private void SetFocusToGridError(int row, int col)
		{
			Grid1.Row = row;
			Grid1.Col = col;
			GridManager.Grd_Mak_Col_Vis(this.Grid1);
			Grid1.MakeCellVisible();
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
		}

		/// <summary>
		/// Each Text1 handler finds the control that raised the event by its index in the Text1
		/// array, then passes it to FormManager with the shared Changes flag.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.WndSrc = 0;

			// Setting LstFcs to 0 makes Text1_Leave run its leave handling for this control.
			LstFcs = 0;
			Btn_Remove.Enabled = false;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
		}

		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Dividing KeyData by 0x10000 moves the Shift, Control and Alt bits (0x10000, 0x20000,
			// 0x40000) down to 1, 2 and 4. This is the combined modifier value that Frm_Key_Dwn
			// receives.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			// While the security display is showing, every key except F7 is swallowed.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			LstFcs = 0;

			// The two field names built from ThsFle, together with "job", are passed to
			// FormManager along with the key.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
			if (IsShowingSecurity)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
			}
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// Frm_Txt_Lng may change or clear the key code. Zero means the key is rejected, so the
			// event is marked handled.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int cancel = 0;

			// A LstFcs value of -1 skips the leave handling one time and resets it to 0, so the
			// next leave runs normally.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}

			if (LstFcs == 0)
			{
				cancel = ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
			}
		}

		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Each change to Text2 is passed to GridManager.Grd_Tbc together with Grid1.
			GridManager.Grd_Tbc(Grid1, Text2);
		}
	}

}
