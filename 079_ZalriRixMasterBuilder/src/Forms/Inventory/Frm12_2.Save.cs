/*
 * Saves the inventory entry form by following a path set by its status. It first settles the
 * posting period and the date warning, then checks the header, the grid lines and the custom
 * fields, and writes only after all of them pass, inside a database transaction. A new record
 * branches on the chosen status. An existing record branches on the pair of stored status (read
 * from "invalc") and new status, and that status may only move forward. Most writes save the
 * header with Dbs_Sav_Frm and then store the grid rows keyed by the returned record number and
 * idRef; statuses 3 and 4 add stock-hold calls, or ledger posting, inventory movement and history.
 * After a successful save the change flags are cleared and the form is reset to a new entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using InventoryProcessor = ZalriRix.BusinessLogic.InventoryProcessor;

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	internal partial class Frm12_2 : VbxForm
	{
		/// <summary>
		/// When invokedFromCostForm is true, the budget hand-off to InvCst is skipped. Otherwise a
		/// new posting whose cost equals its job cost can leave this method after triggering the
		/// save on InvCst.
		/// </summary>
		public void Save12_2(bool invokedFromCostForm)
		{
			// The outer connection serves the reads and checks: period lookups, stored status,
			// ledger number and grid validation. New-record writes and some existing-record writes
			// open their own saveConnection. The 1/2-to-3, 1/2-to-4 and 3-to-3 transitions begin
			// their transaction on this connection instead.
			using (Connection connection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string ledgerTransactionNumber = string.Empty;
				int previousStatus = 0;
				string date = string.Empty;
				int gridOption = 0;
				string partList = string.Empty;
				string ledgerEntries = string.Empty;
				// These totals are filled by ref in Lgr_Mak_Grd and then fed to Lgr_Vfy_Cst,
				// Lgr_Vfy_Eqc and Sav_Lgr_Trn, so they are only meaningful after that call.
				decimal costAmount = default(decimal);
				decimal equipmentAmount = default(decimal);
				decimal jobCostTotal = default(decimal);
				decimal equipmentTotal = default(decimal);
				decimal costTotal = default(decimal);
				int startRow = 0;
				// ledgerOption, startRow and gridOption are never reassigned here, so Lgr_Mak_Grd
				// always receives zero for them.
				int ledgerOption = 0;
				string recordNumberText = string.Empty;
				decimal savedRecordNumber = default(decimal);
				// stuf is passed to every Dbs_Sav_Frm call and is never reassigned in this method.
				string stuf = string.Empty;
				// invDTAmt is set by ref in Sav_Lgr_Trn and then used by Mov_Inv, Inv_Hst and the
				// job-cost budget verification.
				decimal invDTAmt = default(decimal);
				int status = 0;
				decimal recordNumber = default(decimal);
				int period = 0;
				int postingYear = 0;
				int source = 0;
				decimal crdTot = default(decimal);
				decimal debTot = default(decimal);
				decimal netTot = default(decimal);
				// A ten-slot buffer filled by Lgr_Mak_Grd and read back by Lgr_Vfy_Cst.
				decimal[] transactionValues = new decimal[10];
				// 23 is the transaction source passed to Sav_Lgr_Trn and Inv_Hst. The same literal
				// goes directly to Lgr_Mak_Grd, Mov_Inv and the program alert.
				source = 23;
				// The tags are set before the change check, so InvCst and InvEqp hold the current
				// header values even when nothing is saved. InvCst gets fields 14, 2 and 3 joined
				// by tabs; InvEqp gets field 14 alone.
				InvCst.Tag = Text1[14].Text + "\t" + Text1[2].Text + "\t" + Text1[3].Text;
				InvEqp.Tag = Text1[14].Text;
				// With no pending changes, nothing is checked or written; only the cursor reset at
				// the end runs.
				if (IsRecordChanged() != 0)
				{
					// The toolbar button holds the period and fiscal year to post to. These locals
					// may be replaced below by the period derived from the transaction date.
					mbToolBar1.GetPeriodAndYearFromButton(out period, out postingYear);
					// status chooses the save path. In this code, 5 is refused as Void, 3 calls
					// Hld_Stk, and 4 writes ledger entries and moves inventory.
					status = (int)MBString.Str_Num_Val(InvStatus[0].Text);
					// An empty record-number field means a new record, so its posting period is
					// settled here before any checks. Existing records settle the period inside
					// their status-4 branches.
					if (Text1[0].Text.Length == 0)
					{
						if (status == 4)
						{
							// With UsePeriodSetFromDate on, the transaction date in field 11 may
							// call for a different period than the toolbar shows.
							if (GlobalConstants.UsePeriodSetFromDate)
							{
								int datePeriod = -1;
								int dateYear = -1;
								bool quiet = false;
								bool firstResult = false;
								bool secondResult = false;
								if (FormManager.CanSetPostingPeriodFromDate(connection, period, postingYear, Text1[11].Text, out datePeriod, out dateYear, quiet, out firstResult, out secondResult))
								{
									// Example: the toolbar shows period 3 and the date falls in
									// period 5, so the user is asked. Answer 6 switches to period
									// 5, answer 2 abandons the save, and any other answer keeps
									// period 3.
									if (datePeriod != period || dateYear != postingYear)
									{
										string message = "The program will post this transaction to period " + datePeriod + " of fiscal year " + dateYear + ", based on transaction date of " + Text1[11].Text + ".\n\nDo you want to continue?";
										message += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Click No if you want to post to the current period " + period + " of fiscal year " + postingYear + ".";
										int answer = MBMessageBox.mbMsgBox(message, 3);
										if (answer == 6)
										{
											period = datePeriod;
											postingYear = dateYear;
										}
										else if (answer == 2)
										{
											return;
										}
										// The button is written back even when the answer kept the
										// toolbar period, so the button and the locals agree.
										mbToolBar1.SetPostingPeriodOnButton(period, postingYear);
									}
									// Refreshes the period display fields 29, 27 and 25 from the
									// toolbar.
									FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[27], Text1[25]);
								}
								else if (MBString.Str_Num_Val(Text1[27].Text) == 0m)
								{
									// Called only to fill the message with the period the date
									// maps to; period and postingYear are left unchanged.
									PeriodHelper.GetPostingPeriodFromDate(connection, Text1[11].Text, out datePeriod, out dateYear, true);
									string message = "The program was unable to post this transaction to period " + datePeriod + " of fiscal year " + dateYear + ", based on transaction date of " + Text1[11].Text + ".";
									message = message + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to post to the current period " + period + " of fiscal year " + postingYear + ".";
									if (MBMessageBox.mbMsgBox(message, 4) == MBMessageBox.mbYes)
									{
										FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[27], Text1[25]);
									}
									else
									{
										return;
									}
								}
							}
							else
							{
								FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[27], Text1[25]);
							}
						}
						else
						{
							// A new record with a status other than 4 keeps no posting period. The
							// fields are cleared and the period goes back to the company default.
							ClearPostingPeriodFields();
							SetPeriodToCompanyDefault(connection, true);
						}
					}
					// The posting-date warning is shown only for new status-4 records, and only
					// while modblnPostingDateWarningDisplayed is false. The flag is set before
					// Pst_Msg, so cancelling the message does not bring it back on the next save.
					if (Text1[0].Text.Length == 0 && status == 4 && !modblnPostingDateWarningDisplayed)
					{
						// A zero period combined with a true result from Lgr_Archive_Warning stops
						// the save.
						if (period == 0 && LedgerProcessor.Lgr_Archive_Warning())
						{
							return;
						}
						modblnPostingDateWarningDisplayed = true;
						Control dateControl = Text1[11];
						// dateControl is passed by ref; a result of -1 abandons the save.
						if (MessageStrings.Pst_Msg(period, postingYear, ref dateControl) == -1)
						{
							return;
						}
					}
					Cursor.Current = Cursors.WaitCursor;
					// A job number of zero becomes the text "0" in JobAct. The job-security check
					// below treats that as a missing job.
					decimal jobNumber = MBString.Str_Num_Val(Text1[2].Text);
					GlobalConstants.JobAct = jobNumber.ToString();
					recordNumber = MBString.Str_Num_Val(Text1[0].Text);
					// A nonzero result means the header passed verification. The same helper
					// returning 0 is treated as failure for the custom-field panel below.
					if (FormManager.Frm_Vfy_Txt(this, recordNumber) != 0)
					{
						if (GlobalConstants.UserSubjectToJobLevelSecurity && GlobalConstants.JobAct == "0")
						{
							MBMessageBox.mbMsgBox("Unable to save. Missing job entry which is required for users subject to job security.");
							FormManager.Frm_Set_Fcs(Text1[2]);
						}
						else if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) == 0)
						{
							string missingTableDotField = string.Empty;
							bool customFieldsValid = true;
							// Custom-field data for the current record is loaded here, only if
							// none is loaded yet, so that it can be validated.
							if (_udfMan.UDFData.Count == 0)
							{
								_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
							}
							if (_udfMan.UDFData.Count > 0)
							{
								// A visible embedded panel is verified in place, and focus returns
								// to the form on success. Otherwise the entries are checked from
								// the loaded data, and the separate screen opens when one is
								// invalid.
								if (customFields != null && customFields.Visible)
								{
									customFields.Focus();
									if (FormManager.Frm_Vfy_Txt(customFields, recordNumber) == 0)
									{
										customFieldsValid = false;
									}
									else
									{
										Focus();
									}
								}
								else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
								{
									UserDefinedFields.DefInstance.HasInvalidEntry = true;
									ShowCustomFieldsScreen(false, true);
									customFieldsValid = false;
								}
							}
							if (customFieldsValid)
							{
								// On failure, missingTableDotField names the required field that
								// is missing. Focus goes to it on the embedded panel when that
								// panel is showing, or on the separate screen otherwise.
								if (!FormManager.HasUDFRequiredFields(_udfMan, MBString.Str_Num_Val(Text1[0].Text), out missingTableDotField))
								{
									if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
									{
										customFields.MissingTableDotField = missingTableDotField;
										customFields.Focus();
										customFields.SetFocusToMissingRequiredField();
									}
									else
									{
										UserDefinedFields.DefInstance.MissingTableDotField = missingTableDotField;
										ShowCustomFieldsScreen(false, true);
									}
								}
								else
								{
									// While saveFailed stays false, the change flags are cleared
									// and the form is reset at the end. Setting it keeps the form
									// and its edits in place.
									bool saveFailed = false;
									// A record number of zero means the record is not saved yet,
									// so the path depends only on the new status.
									if ((int)recordNumber == 0)
									{
										// Grid and part validation run before Clc_Ttl and before
										// any status branch, so every branch starts from rows that
										// have already passed.
										if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0 || Vld_Prt_Grd(connection) != 0)
										{
											saveFailed = true;
										}
										else
										{
											Clc_Ttl();
											switch (status)
											{
											case 1:
											case 2:
												// Statuses 1 and 2 write the header, grid lines,
												// attachments and custom fields, with no stock or
												// ledger calls.
												using (Connection saveConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
												{
													try
													{
														using (Transaction transaction = saveConnection.BeginTransaction())
														{
															string idRef = string.Empty;
															// Dbs_Sav_Frm returns the saved record number and,
															// through idRef, a reference. Both key the later
															// writes in the same transaction.
															savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
															recordNumberText = savedRecordNumber.ToString();
															Dictionary<string, string> gridKeys = new Dictionary<string, string>();
															gridKeys.Add("_idref", idRef);
															gridKeys.Add("recnum", recordNumberText);
															// Grid rows go to "invtln" with _idref and recnum
															// keys, which tie the lines to this header.
															DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
															// Attachments and custom fields are pointed at the
															// saved record number before they are saved, because
															// the record had no number when they were entered.
															_dropMan.UpdateAttachments(savedRecordNumber, savedRecordNumber);
															_dropMan.Save(transaction);
															_udfMan.UpdateParentRecord(savedRecordNumber);
															_udfMan.Save(transaction, idRef);
															// A SQLException raised before Commit lands in the
															// catch. The transaction stays uncommitted and
															// saveFailed is set.
															transaction.Commit();
														}
													}
													catch (SQLException ex)
													{
														MessageStrings.ShowSQLErrorMessage(ex.Message);
														saveFailed = true;
													}
												}
												break;
											case 3:
												// The short Lgr_Mak_Grd overload builds partList and
												// the totals from the grid. A nonzero result fails
												// the save before any transaction opens.
												if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0 || LedgerProcessor.Lgr_Mak_Grd(ledgerOption, 23, startRow, ref costTotal, ref equipmentTotal, ref jobCostTotal, ref equipmentAmount, ref costAmount, ref ledgerEntries, Grid1, ref partList, gridOption, ref transactionValues) != 0)
												{
													saveFailed = true;
													break;
												}
												using (Connection saveConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
												{
													try
													{
														using (Transaction transaction = saveConnection.BeginTransaction())
														{
															string idRef = string.Empty;
															savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
															recordNumberText = savedRecordNumber.ToString();
															Dictionary<string, string> gridKeys = new Dictionary<string, string>();
															gridKeys.Add("_idref", idRef);
															gridKeys.Add("recnum", recordNumberText);
															DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
															// Hld_Stk is called with mode 1 and the current
															// partList. The existing-record path first calls
															// mode 2 with mstrOldIgd.
															InventoryProcessor.Hld_Stk(transaction, 1, partList);
															_dropMan.UpdateAttachments(savedRecordNumber, savedRecordNumber);
															_dropMan.Save(transaction);
															_udfMan.UpdateParentRecord(savedRecordNumber);
															_udfMan.Save(transaction, idRef);
															transaction.Commit();
														}
													}
													catch (SQLException ex)
													{
														MessageStrings.ShowSQLErrorMessage(ex.Message);
														saveFailed = true;
													}
												}
												break;
											case 4:
											{
												if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0 || Vld_Prt_Grd(connection) != 0)
												{
													saveFailed = true;
													break;
												}
												decimal firstGridAmount = default(decimal);
												decimal secondGridAmount = default(decimal);
												// The long overload also returns the debit, credit
												// and net totals that Sav_Lgr_Trn needs.
												if (LedgerProcessor.Lgr_Mak_Grd(ledgerOption, 23, startRow, ref costTotal, ref equipmentTotal, ref jobCostTotal, ref equipmentAmount, ref costAmount, ref ledgerEntries, Grid1, ref partList, gridOption, ref firstGridAmount, ref secondGridAmount, ref debTot, ref crdTot, ref netTot, ref transactionValues) != 0)
												{
													saveFailed = true;
													break;
												}
												// Cost and equipment distributions are verified only
												// when the grid produced ledger entries.
												if (ledgerEntries.Length > 0)
												{
													if (LedgerProcessor.Lgr_Vfy_Cst(connection, costTotal, jobCostTotal, costAmount, InvCst, transactionValues) != 0)
													{
														saveFailed = true;
														break;
													}
													// When the whole cost is job cost and the budget is
													// not yet verified, control passes to InvCst. Its
													// form is shown, Changes is set to -1 so this form
													// stays dirty, its Save is clicked, and this method
													// returns without writing. Example: cost 500 with
													// job cost 500 hands off; 500 with 300 goes on.
													if (costTotal == jobCostTotal && jobCostTotal > 0m && !invokedFromCostForm && !InvCst.BudgetIsVerified(connection, false))
													{
														FormManager.Frm_Shw_Frm(InvCst, 0);
														Cursor.Current = Cursors.Default;
														Changes = -1;
														InvCst.Mnu_Save.PerformClick();
														return;
													}
													if (LedgerProcessor.Lgr_Vfy_Eqc(connection, equipmentTotal, equipmentAmount, InvEqp) != 0)
													{
														saveFailed = true;
														break;
													}
												}
												using (Connection saveConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
												{
													try
													{
														// The QA flag pauses between validation and the
														// transaction, so a referenced job or part can be
														// deleted from another instance while the save is
														// under way.
														if (GlobalConstants.gblnQATestTransProcessing)
														{
															MBMessageBox.mbMsgBox("Create a record referencing a newly added job or part. When this message is displayed, use another instance of the program to delete the newly added referenced item and click OK.");
														}
														using (Transaction transaction = saveConnection.BeginTransaction())
														{
															// Ledger entries are written first and set invDTAmt.
															// A result of 0 breaks out of the switch from inside
															// the using block, so the transaction is disposed
															// without Commit.
															if (Sav_Lgr_Trn(transaction, ref ledgerEntries, costTotal, jobCostTotal, equipmentTotal, equipmentAmount, costAmount, source, ref invDTAmt, debTot, crdTot, netTot, postingYear, period) == 0)
															{
																saveFailed = true;
																break;
															}
															string idRef = string.Empty;
															savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
															recordNumberText = savedRecordNumber.ToString();
															Dictionary<string, string> gridKeys = new Dictionary<string, string>();
															gridKeys.Add("_idref", idRef);
															gridKeys.Add("recnum", recordNumberText);
															DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
															Dictionary<int, string> partQuantityList = new Dictionary<int, string>();
															// Quantity verification runs only when there are
															// parts and the alert has subscribers.
															// partQuantityList collects the parts it flags.
															if (partList.Length > 0 && ProgramAlertManager.InventoryAllocationPartVerificationSubscribersExist(transaction))
															{
																ProgramAlertManager.VerifyInventoryQuantity(transaction, partList, ref partQuantityList);
															}
															// Mov_Inv and Inv_Hst both use invDTAmt from
															// Sav_Lgr_Trn and the date in field 11, so the
															// ledger and the inventory history share one amount
															// and one date.
															InventoryProcessor.Mov_Inv(transaction, false, 23, invDTAmt, partList, Text1[11].Text, period);
															date = Text1[11].Text;
															InventoryProcessor.Inv_Hst(transaction, partList, savedRecordNumber, invDTAmt, source, Text1[1].Text, date, period, postingYear);
															_dropMan.UpdateAttachments(savedRecordNumber, savedRecordNumber);
															_dropMan.Save(transaction);
															_udfMan.UpdateParentRecord(savedRecordNumber);
															_udfMan.Save(transaction, idRef);
															bool postDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, period, postingYear, Text1[11].Text);
															Dictionary<int, string> overBudgetList = new Dictionary<int, string>();
															Dictionary<int, string> noBudgetList = new Dictionary<int, string>();
															// Budget verification runs only for postings with
															// job cost and with subscribers. The two lists
															// collect over-budget and no-budget items.
															if (jobCostTotal > 0m && ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
															{
																InvCst.JobCostBudgetVerification(transaction, invDTAmt, ref overBudgetList, ref noBudgetList);
															}
															// One alert is sent, and only when at least one
															// condition fired. It points back to the saved
															// "invalc" record with the period, year and date
															// used.
															if (postDateMismatch || overBudgetList.Count > 0 || noBudgetList.Count > 0 || partQuantityList.Count > 0)
															{
																ProgramAlertManager.ProgramAlert programAlert = ProgramAlertManager.InitializeAlert();
																programAlert.RecordNumber = savedRecordNumber;
																programAlert.DrillTable = "invalc";
																programAlert.TransactionSource = 23;
																programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
																programAlert.PostDateMismatch = postDateMismatch;
																programAlert.JobCostOverBudget = overBudgetList.Count > 0;
																programAlert.JobCostNoBudget = noBudgetList.Count > 0;
																programAlert.JobCostNoBudgetList = noBudgetList;
																programAlert.JobCostOverBudgetList = overBudgetList;
																programAlert.PostingYear = postingYear;
																programAlert.Period = period;
																programAlert.TransactionDate = Text1[11].Text;
																programAlert.InvtPartQty = partQuantityList.Count > 0;
																programAlert.InvtPartQtyPartList = partQuantityList;
																ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
															}
															// Messages gathered by the transaction are shown
															// after Commit, all together in one scrollable box.
															transaction.Commit();
															if (transaction.HasMessages())
															{
																using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, SMB.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
																{
																	scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
																}
															}
														}
													}
													catch (SQLException ex)
													{
														MessageStrings.ShowSQLErrorMessage(ex.Message);
														saveFailed = true;
													}
												}
												break;
											}
											// Void status cannot be used for a new record. The
											// method returns before the change flags are touched.
											case 5:
												MBMessageBox.mbMsgBox("Unable to save record with Void status!");
												return;
											// Any other status value matches no branch, so nothing
											// is written and saveFailed stays false.
											default:
												break;
											}
										}
									}
									else
									{
										// The stored status in "invalc" is the starting point of
										// the transition.
										previousStatus = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "invalc", "status", recordNumber.ToString(), "recnum"));
										// Status may only move forward, and may become 5 only if
										// it is already 5. Example: stored 3 with new 2 is refused
										// by the first test; stored 4 with new 5 is refused by the
										// second.
										if (status < previousStatus || (status == 5 && previousStatus != 5))
										{
											MBMessageBox.mbMsgBox("Unable to save. Status cannot be changed from " + DocSts[previousStatus] + " to " + DocSts[status]);
											saveFailed = true;
										}
										else
										{
											// The stored ledger transaction number is passed to
											// UpdateLedgerTransactionNumberAttachmentsUDFs in
											// every existing-record branch.
											ledgerTransactionNumber = MiddleMan.GetField(connection, "invalc", "trnnum", MBString.Str_Num_Val(Text1[0].Text).ToString(), "Recnum");
											switch (previousStatus)
											{
											case 1:
											case 2:
												// From status 1 or 2 the record may stay at 1 or 2,
												// move to 3, or post as 4.
												switch (status)
												{
												case 1:
												case 2:
													using (Connection saveConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
													{
														try
														{
															using (Transaction transaction = saveConnection.BeginTransaction())
															{
																string idRef = string.Empty;
																savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
																recordNumberText = savedRecordNumber.ToString();
																Dictionary<string, string> gridKeys = new Dictionary<string, string>();
																gridKeys.Add("_idref", idRef);
																gridKeys.Add("recnum", recordNumberText);
																DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
																// Takes the place of the separate attachment and
																// custom-field saves used for new records. It
																// receives the stored status and ledger number along
																// with idRef.
																UpdateLedgerTransactionNumberAttachmentsUDFs(transaction, previousStatus, ledgerTransactionNumber, idRef);
																transaction.Commit();
															}
														}
														catch (SQLException ex)
														{
															MessageStrings.ShowSQLErrorMessage(ex.Message);
															saveFailed = true;
														}
													}
													break;
												case 3:
													if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0 || Vld_Prt_Grd(connection) != 0 || LedgerProcessor.Lgr_Mak_Grd(ledgerOption, 23, startRow, ref costTotal, ref equipmentTotal, ref jobCostTotal, ref equipmentAmount, ref costAmount, ref ledgerEntries, Grid1, ref partList, gridOption, ref transactionValues) != 0)
													{
														saveFailed = true;
														break;
													}
													try
													{
														// This transaction is begun on the outer connection,
														// not on a fresh one.
														using (Transaction transaction = connection.BeginTransaction())
														{
															string idRef = string.Empty;
															savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
															recordNumberText = savedRecordNumber.ToString();
															Dictionary<string, string> gridKeys = new Dictionary<string, string>();
															gridKeys.Add("_idref", idRef);
															gridKeys.Add("recnum", recordNumberText);
															DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
															InventoryProcessor.Hld_Stk(transaction, 1, partList);
															UpdateLedgerTransactionNumberAttachmentsUDFs(transaction, previousStatus, ledgerTransactionNumber, idRef);
															transaction.Commit();
														}
													}
													catch (SQLException ex)
													{
														MessageStrings.ShowSQLErrorMessage(ex.Message);
														saveFailed = true;
													}
													break;
												case 4:
												{
													if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0 || Vld_Prt_Grd(connection) != 0)
													{
														saveFailed = true;
														break;
													}
													// Here the period prompt comes at save time, after
													// validation. Answer 2 marks the save as failed
													// instead of returning.
													if (GlobalConstants.UsePeriodSetFromDate)
													{
														int datePeriod = -1;
														int dateYear = -1;
														bool quiet = false;
														bool firstResult = false;
														bool secondResult = false;
														if (FormManager.CanSetPostingPeriodFromDate(connection, period, postingYear, Text1[11].Text, out datePeriod, out dateYear, quiet, out firstResult, out secondResult) && (datePeriod != period || dateYear != postingYear))
														{
															string message = "The program will post this transaction to period " + datePeriod + " of fiscal year " + dateYear + ", based on transaction date of " + Text1[11].Text + ".\n\nDo you want to continue?";
															message += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Click No if you want to post to period " + period + " of fiscal year " + postingYear + ".";
															int answer = MBMessageBox.mbMsgBox(message, 3);
															if (answer == 6)
															{
																period = datePeriod;
																postingYear = dateYear;
															}
															else if (answer == 2)
															{
																saveFailed = true;
																break;
															}
														}
													}
													// The toolbar and the period fields are refreshed
													// whether or not the date changed the period.
													mbToolBar1.SetPostingPeriodOnButton(period, postingYear);
													FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[27], Text1[25]);
													decimal firstGridAmount = default(decimal);
													decimal secondGridAmount = default(decimal);
													// One combined check: build the ledger grid and,
													// when it has entries, run both verifications. Any
													// nonzero result fails the save. The budget hand-off
													// to InvCst is not on this path.
													if (LedgerProcessor.Lgr_Mak_Grd(ledgerOption, 23, startRow, ref costTotal, ref equipmentTotal, ref jobCostTotal, ref equipmentAmount, ref costAmount, ref ledgerEntries, Grid1, ref partList, gridOption, ref firstGridAmount, ref secondGridAmount, ref debTot, ref crdTot, ref netTot, ref transactionValues) != 0 || (ledgerEntries.Length > 0 && (LedgerProcessor.Lgr_Vfy_Cst(connection, costTotal, jobCostTotal, costAmount, InvCst, transactionValues) != 0 || LedgerProcessor.Lgr_Vfy_Eqc(connection, equipmentTotal, equipmentAmount, InvEqp) != 0)))
													{
														saveFailed = true;
														break;
													}
													try
													{
														using (Transaction transaction = connection.BeginTransaction())
														{
															if (Sav_Lgr_Trn(transaction, ref ledgerEntries, costTotal, jobCostTotal, equipmentTotal, equipmentAmount, costAmount, source, ref invDTAmt, debTot, crdTot, netTot, postingYear, period) == 0)
															{
																saveFailed = true;
																break;
															}
															string idRef = string.Empty;
															savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
															recordNumberText = savedRecordNumber.ToString();
															Dictionary<string, string> gridKeys = new Dictionary<string, string>();
															gridKeys.Add("_idref", idRef);
															gridKeys.Add("recnum", recordNumberText);
															DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
															// HandleInventoryQuantityAlert takes the place of
															// the inline quantity alert built for new postings.
															HandleInventoryQuantityAlert(transaction, partList, savedRecordNumber);
															InventoryProcessor.Mov_Inv(transaction, false, 23, invDTAmt, partList, Text1[11].Text, period);
															InventoryProcessor.Inv_Hst(transaction, partList, savedRecordNumber, invDTAmt, source, Text1[1].Text, Text1[11].Text, period, postingYear);
															UpdateLedgerTransactionNumberAttachmentsUDFs(transaction, previousStatus, ledgerTransactionNumber, idRef);
															transaction.Commit();
															if (transaction.HasMessages())
															{
																using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, SMB.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
																{
																	scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
																}
															}
														}
													}
													catch (SQLException ex)
													{
														MessageStrings.ShowSQLErrorMessage(ex.Message);
														saveFailed = true;
													}
													break;
												}
												case 5:
													MBMessageBox.mbMsgBox("Unable to save record with Void status!");
													saveFailed = true;
													break;
												}
												break;
											case 3:
												// From status 3 the record may stay at 3 or post as
												// 4.
												switch (status)
												{
												case 3:
													if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0 || Vld_Prt_Grd(connection) != 0 || LedgerProcessor.Lgr_Mak_Grd(ledgerOption, 23, startRow, ref costTotal, ref equipmentTotal, ref jobCostTotal, ref equipmentAmount, ref costAmount, ref ledgerEntries, Grid1, ref partList, gridOption, ref transactionValues) != 0)
													{
														saveFailed = true;
														break;
													}
													try
													{
														using (Transaction transaction = connection.BeginTransaction())
														{
															string idRef = string.Empty;
															savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
															recordNumberText = savedRecordNumber.ToString();
															Dictionary<string, string> gridKeys = new Dictionary<string, string>();
															gridKeys.Add("_idref", idRef);
															gridKeys.Add("recnum", recordNumberText);
															DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
															// The previously saved part list (mstrOldIgd) goes
															// through Hld_Stk mode 2 before the current partList
															// goes through mode 1. A part that stays on the list
															// is handled by both calls, in that order.
															InventoryProcessor.Hld_Stk(transaction, 2, mstrOldIgd);
															InventoryProcessor.Hld_Stk(transaction, 1, partList);
															UpdateLedgerTransactionNumberAttachmentsUDFs(transaction, previousStatus, ledgerTransactionNumber, idRef);
															transaction.Commit();
														}
													}
													catch (SQLException ex)
													{
														MessageStrings.ShowSQLErrorMessage(ex.Message);
														saveFailed = true;
													}
													break;
												case 4:
												{
													if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0 || Vld_Prt_Grd(connection) != 0)
													{
														saveFailed = true;
														break;
													}
													if (GlobalConstants.UsePeriodSetFromDate)
													{
														// SetPeriodFromDate sets the toolbar, so the period
														// and year are read back from it before the ledger
														// is built.
														SetPeriodFromDate(connection);
														mbToolBar1.GetPeriodAndYearFromButton(out period, out postingYear);
													}
													else
													{
														FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[29], Text1[27], Text1[25]);
													}
													decimal firstGridAmount = default(decimal);
													decimal secondGridAmount = default(decimal);
													if (LedgerProcessor.Lgr_Mak_Grd(ledgerOption, 23, startRow, ref costTotal, ref equipmentTotal, ref jobCostTotal, ref equipmentAmount, ref costAmount, ref ledgerEntries, Grid1, ref partList, gridOption, ref firstGridAmount, ref secondGridAmount, ref debTot, ref crdTot, ref netTot, ref transactionValues) != 0 || (ledgerEntries.Length > 0 && (LedgerProcessor.Lgr_Vfy_Cst(connection, costTotal, jobCostTotal, costAmount, InvCst, transactionValues) != 0 || LedgerProcessor.Lgr_Vfy_Eqc(connection, equipmentTotal, equipmentAmount, InvEqp) != 0)))
													{
														saveFailed = true;
														break;
													}
													using (Connection saveConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
													{
														try
														{
															using (Transaction transaction = saveConnection.BeginTransaction())
															{
																if (Sav_Lgr_Trn(transaction, ref ledgerEntries, costTotal, jobCostTotal, equipmentTotal, equipmentAmount, costAmount, source, ref invDTAmt, debTot, crdTot, netTot, postingYear, period) == 0)
																{
																	saveFailed = true;
																	break;
																}
																string idRef = string.Empty;
																savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
																recordNumberText = savedRecordNumber.ToString();
																Dictionary<string, string> gridKeys = new Dictionary<string, string>();
																gridKeys.Add("_idref", idRef);
																gridKeys.Add("recnum", recordNumberText);
																DBFunctions.SaveGrid(transaction, "invtln", Grid1, gridKeys);
																// The earlier part list goes through mode 2 before
																// the posting moves inventory for the current
																// partList.
																InventoryProcessor.Hld_Stk(transaction, 2, mstrOldIgd);
																HandleInventoryQuantityAlert(transaction, partList, savedRecordNumber);
																InventoryProcessor.Mov_Inv(transaction, false, 23, invDTAmt, partList, Text1[11].Text, period);
																InventoryProcessor.Inv_Hst(transaction, partList, savedRecordNumber, invDTAmt, source, Text1[1].Text, Text1[11].Text, period, postingYear);
																UpdateLedgerTransactionNumberAttachmentsUDFs(transaction, previousStatus, ledgerTransactionNumber, idRef);
																transaction.Commit();
																if (transaction.HasMessages())
																{
																	using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, SMB.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
																	{
																		scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.OK, ScrollableMessage.MsgBoxDefaultButton.Button1);
																	}
																}
															}
														}
														catch (SQLException ex)
														{
															MessageStrings.ShowSQLErrorMessage(ex.Message);
															saveFailed = true;
														}
													}
													break;
												}
												case 5:
													MBMessageBox.mbMsgBox("Unable to save record with Void status!");
													return;
												}
												break;
											case 4:
												// A record stored as 4 can only be saved as 4 again.
												// Only the header is rewritten, with no grid, stock,
												// ledger or inventory step.
												switch (status)
												{
												case 4:
													using (Connection saveConnection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
													{
														try
														{
															using (Transaction transaction = saveConnection.BeginTransaction())
															{
																string idRef = string.Empty;
																savedRecordNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, stuf, out idRef);
																UpdateLedgerTransactionNumberAttachmentsUDFs(transaction, previousStatus, ledgerTransactionNumber, idRef);
																transaction.Commit();
															}
														}
														catch (SQLException ex)
														{
															MessageStrings.ShowSQLErrorMessage(ex.Message);
															saveFailed = true;
														}
													}
													break;
												case 5:
													MBMessageBox.mbMsgBox("Unable to save record with Void status!");
													saveFailed = true;
													break;
												}
												break;
											}
										}
									}
									// Changes and the custom-field flag are cleared before
									// Mnu_New_Click resets the form to a new entry.
									if (!saveFailed)
									{
										Changes = 0;
										_udfMan.Changes = false;
										Mnu_New_Click(Mnu_New, new EventArgs());
									}
								}
							}
						}
					}
				}
				// Clears the wait cursor on every path that reaches this line, including saves
				// with no changes and failed saves.
				Cursor.Current = Cursors.Default;
			}
		}
	}
}
