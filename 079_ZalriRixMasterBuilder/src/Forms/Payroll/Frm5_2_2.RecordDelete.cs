/*
 * Voids the payroll record shown on the form, and can open the ledger transaction linked to it.
 * The void handler reads the record number, voucher, record type and options from the form's
 * controls. It then runs a series of guard checks and branches on the record type. Each writing
 * branch opens a transaction on one shared connection. It calls Pay_Upd_Pyr, optionally voids cost
 * or ledger rows, and rewrites the payrec status. It then commits, or shows any accumulated errors
 * and rolls back. A successful void resets the form through Mnu_New_Click. The other handler
 * passes the linked ledger row to the table viewer through the static GlobalConstants.DlgDrl.
 */
#pragma warning disable CS0162
using System;
using System.Data.Common;
using System.Windows.Forms;
using System.Text;
using NorveTor.SQL.Exceptions;
using System.Drawing.Printing;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	using GL = ZalriRix.BusinessLogic.GL;
	partial class Frm5_2_2
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{

		/// <summary>
		/// Voids the displayed payroll record after guard checks and user confirmation. Every exit
		/// path either returns or breaks out of the type switch. Only a successful write clears the
		/// form, so after a refusal, a "No" answer or an SQL error, the record stays on screen
		/// unchanged.
		/// </summary>
		public void Mnu_Delete_Click(Object eventSender, System.EventArgs eventArgs) {
			// Void Record
			if (! canEditOrVoid) {
				return;
			}

			// This one connection serves every read and every transaction in the handler. The
			// using block disposes it on each early return as well.
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection()) {
				// The four ledger values stay at zero unless the type-3 branch finds a voucher.
				// With zero defaults, the test dLgrRecNum > 0 fails, and the direct ledger void is
				// never offered.
				int iLndRec = 0;
				int iTntAcc = 0;
				decimal dSrcNum = 0;
				decimal dLgrRecNum = 0;
				string sLedRec;
				string sKeyFlds;
				// Shared by every job lookup below. Appending string.Empty adds nothing, so a
				// length of 0 later means no active jobcst rows were found.
				StringBuilder sJobList = new StringBuilder();
                sJobList.Append(string.Empty);
                string[] result;
                string sSelectStmt;
                string sFieldList;
                string sMessage;
                int lPayRecType;
                int lRtnInt;
                decimal dPayRecNum;
                decimal dVoucher;
                
                // When the subscription has expired, standard message 35 is shown and nothing is
                // written.
                if (GlobalConstants.IsExpiredSubscription)
				{
					int RtnInt = 0;
					MasterBuilder.UserMessages.MessageStrings.Std_Msg(35, ref RtnInt, "");
					return;
				}

				//check supervisor status
				if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor) {
					// Only non-supervisors are checked: they need a non-zero FrmVoid. Supervisors
					// pass straight through.
					if (FrmVoid == 0) {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!");
						return;
					}
				}

				// Str_Num_Val turns each control's text into a number. The record number is the
				// key used in every payrec and jobcst statement below.
				dPayRecNum = MBString.Str_Num_Val(Text1[0].Text);
                dVoucher = MBString.Str_Num_Val(Text1[31].Text.Trim());

                lPayRecType = (int)MBString.Str_Num_Val(Text1[40].Text);
                // lRtnInt comes from the combo's text, not from the record. In type 3, a value of
                // 4 skips the GL work and a value of 3 allows the carry-over check.
                lRtnInt = (int)MBString.Str_Num_Val(PayRecCmb[0].Text);
                // Refuses the void if the grid hides secured rows, or if job security denies
                // access to cost records for this voucher.
                if(Grid1.GridHasHiddenSecureData || JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(conn, dVoucher, false)) {
                    MBMessageBox.mbMsgBox("Unable to void. This transaction has a job reference that you don't have security access to.");
                    return;
                }

                sMessage = "";
				// A batch number above 0 puts a direct-deposit notice in front of the
				// confirmation. For example, batch text "12" gives "This record was processed for
				// direct deposit in batch# 12." followed by CrtLnf and the continue question.
				if ( MBString.Str_Num_Val(Text1[41].Text) > 0){
					
					sMessage = "This record was processed for direct deposit in batch# " + Text1[41].Text.Trim() + "." + GlobalConstants.CrtLnf;
                }

				// Types 1 to 3 write to the database, so unsaved edits block them with standard
				// message 29. Types 4 and 5 only show a message, so they skip this check.
				if (lPayRecType < 4 && IsRecordChanged() != 0) {
					int RtnInt = 0;
					MasterBuilder.UserMessages.MessageStrings.Std_Msg(29, ref RtnInt, "");
					return;
				}

				sMessage = sMessage + "You are about to void this record.\n\nDo you want to continue?";

				// Types 1, 2 and 3 void. Types 4 and 5 only explain why they cannot. Any other
				// value falls out of the switch with no action.
				switch(lPayRecType) {
					case 1 :
						// Answering No breaks out of the switch and leaves the record as it is.
						if (MBMessageBox.mbMsgBox(sMessage, MBBoxType.YesNo, "") == MBResult.No) {
							break;
						}
						{
							try {
								using (var tran = conn.BeginTransaction()) {
									// IsUpdatedField pairs a tab-separated field list with
									// tab-separated values, position by position. It sets status 5
									// and zeroes acahr1 and acahr2 on the payrec row whose recnum
									// equals the record number. Type 1 does only this, with no
									// payroll back-out and no cost or ledger work.
									MiddleMan.IsUpdatedField(tran, "payrec", "status" + "\t" +  "acahr1"      + "\t" +    "acahr2", 
										                                        "5"    + "\t" +  "0"         + "\t" +    "0"       , dPayRecNum.ToString() , "recnum", false);

									tran.Commit();
								}
							} catch (SQLException ex) {
								Log.Exception(ex);
								MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
								return;
							}

							// Clears the form after a committed void, so the voided record is not
							// left on screen.
							Mnu_New_Click(Mnu_New, eventArgs);
							break;
						}
					case 2 :
					{
						if (MBMessageBox.mbMsgBox(sMessage, MBBoxType.YesNo, "") == MBResult.No) {
							break;
						}
						sKeyFlds = "jobcst.jobnum";
						// Finds active cost rows that point at this payroll record. The number is
						// put directly into the SQL text.
						sSelectStmt = "Select " + sKeyFlds + " from jobcst where payrec = " + dPayRecNum.ToString() + " and active = 1";
						result = new string[2];
						var data = conn.ReadData(sSelectStmt);
						var collectionOfJobNums = data.GetFieldData();
						foreach(var row in collectionOfJobNums) {
							result = row.ConvertToStringArray();
							// Element 1 of each converted row is appended, each followed by
							// CrtLnf. The warning then lists one job per line.
							sJobList.Append(result[1] + GlobalConstants.CrtLnf);
						}


						if (sJobList.ToString().Length > 0) {
							// DefaultButton2 makes No the default button. Answering No returns
							// without writing anything.
							if (MBMessageBox.mbMsgBox("Warning: Costs on the following jobs are currently being processed for T+M billing." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + sJobList.ToString()          + "Voiding this record can inappropriately affect the billing process.\n\nDo you want to continue?", (MBBoxType.YesNo + MBBoxType.DefaultButton2)) == MBResult.No) {
								return;
							}
						}

						// A non-zero result from the cost-void check ends the handler before any
						// transaction starts.
						if (GL.Vfy_Cst_Vod(conn, dPayRecNum, true) != 0) {
							return;
						}
						Cursor.Current = Cursors.WaitCursor;

                        try {
                            using (var tran = conn.BeginTransaction()) {
                                // Pay_Upd_Pyr returns 0 on success. The cost-record void and the
                                // status change run only after it succeeds, all in the same
                                // transaction, so any failure rolls back all three together.
                                if (DBPayrollFunctions.Pay_Upd_Pyr(tran, null, -1, dPayRecNum, _payTypes) == 0) {
                                    bool doAdjustEmployeeStateSickHoursSummary = false;
                                    GL.Lgr_Vod_Jbc(tran, 2, dPayRecNum);
                                    // Records dated in the year before CurrentPayrollYear also
                                    // have their prior-year state sick-hours summary reversed,
                                    // within the same transaction. For example, a payroll year of
                                    // Y with a record dated in Y-1 takes this path.
                                    if (MBDate.GetYearValue(Text1[5].Text) == (CurrentPayrollYear - 1)) {
                                        var payrollRecord = ZalriRix.BusinessLogic.Payroll.GetPayrollRecord(tran, dPayRecNum);
                                        ZalriRix.BusinessLogic.Payroll.UpdateEmployeeStateSickHoursSummaryForPriorYear(tran, payrollRecord, true);
                                        doAdjustEmployeeStateSickHoursSummary = true;
                                    }
                                    MiddleMan.IsUpdatedField(tran, "payrec", "status" + "\t" + "acahr1" + "\t" + "acahr2", "5" + "\t" + "0" + "\t" + "0", dPayRecNum.ToString(), "recnum", false);
                                    tran.Commit();

                                    // The payroll audit runs only after the commit, and only when
                                    // the prior-year summary was changed. The progress bar and
                                    // labels are created here just to satisfy its ref parameters,
                                    // and they are never added to the form.
                                    if(doAdjustEmployeeStateSickHoursSummary) {
                                        bool blnEnableBackground = true;
                                        bool blnPromptAuditing = true;
                                        ProgressBar myprogressbar = new ProgressBar();
                                        Label lblProcessing = new Label();
                                        Label PBPercentLbl = new Label();
                                        string strResult;
                                        string error;
                                        PayrollAudit.Payroll_Audit(AppInit.GateKeeper.GetProductEdition(), CurrentPayrollYear, true, MBString.Str_Num_Val(Text1[1].Text), blnEnableBackground, ref myprogressbar, ref lblProcessing, ref PBPercentLbl, blnPromptAuditing, out strResult, out error);
                                    }
                                } else {
                                    // Errors collected on the transaction are shown in one
                                    // scrollable critical message before the rollback. If there
                                    // are none, the rollback happens silently.
                                    if(tran.HasErrors()) {
                                        using(var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor)) {
                                            scrollableMessage.Show(tran.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical);
                                        }
                                    }
                                    tran.Rollback();
                                }
                            }
                        } catch (NorveTor.SQL.Exceptions.SQLException ex) {
                            Log.Exception(ex);
                            MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                            Cursor.Current = Cursors.Default;
                            return;
                        }

						// After a rollback, execution still reaches this point, so the form is
						// cleared even though nothing was committed.
						Cursor.Current = Cursors.Default;
                        Mnu_New_Click(Mnu_New, eventArgs);
						break;
					}
					case 3 :
					{
                        if (MBMessageBox.mbMsgBox(sMessage, MBBoxType.YesNo, "") == MBResult.No)
                        {
                            break;
                        }

                        // Combo value 4 skips the cost-void check, the cost records and the
                        // ledger. Only the payroll back-out and status 5 are written.
                        if (lRtnInt == 4) {
							//No update to GL. Was handled during DDD file creation.
							Cursor.Current = Cursors.WaitCursor;

                            try {
                                using (var tran = conn.BeginTransaction()) {
                                    if (DBPayrollFunctions.Pay_Upd_Pyr(tran, null, -1, dPayRecNum, _payTypes) == 0) {
										MiddleMan.IsUpdatedField(tran, "payrec", "status" + "\t" + "acahr1" + "\t" + "acahr2", 
											                                     "5"    + "\t" +    "0"   + "\t" +    "0", dPayRecNum.ToString(), "recnum", false);
                                        tran.Commit();
                                    } else {
                                        if (tran.HasErrors()) {
                                            using(var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor)) {
                                                scrollableMessage.Show(tran.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical);
                                            }
                                        }
                                        tran.Rollback();
                                    }
                                }
							} catch (NorveTor.SQL.Exceptions.SQLException ex) {
								Log.Exception(ex);
								MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
								Cursor.Current = Cursors.Default;
								return;
							}
							Cursor.Current = Cursors.Default;
							Mnu_New_Click(Mnu_New, eventArgs);
							break;
						}
						// Same cost-void check as type 2. Any non-zero result ends the handler.
						switch (GL.Vfy_Cst_Vod(conn, dPayRecNum, true)) {
							case 0 :
								break;
							default :
								return;
						}
                        // A duplicate ledger reference blocks the offer to void the ledger row in
                        // place. The user then gets the reversing path instead.
                        Boolean bDefect = false;
                        // Check for duplicate ledger references

                        if (dVoucher > 0) {
                            if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.HasDuplicateLedgerRef(conn, dVoucher, true)) {
                                bDefect = true;
                            }
                            sFieldList = "recnum,srcnum,actprd,postyr";

                            // Returns recnum, srcnum, actprd and postyr of the lgrtrn row whose
                            // lgrrec equals the voucher, as one tab-separated string.
                            sLedRec = MiddleMan.GetField(conn, "lgrtrn", sFieldList, dVoucher.ToString(), "lgrrec");
                            // Each Str_Nxt_Str call takes the next tab-separated token from
                            // sLedRec through its ref parameter. These four calls must stay in the
                            // same order as sFieldList. For example, "a\tb\tc\td" gives a, b, c
                            // and d in turn.
                            dLgrRecNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sLedRec, "\t"));
                            dSrcNum = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sLedRec, "\t"));
                            iTntAcc = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sLedRec, "\t"));
                            iLndRec = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sLedRec, "\t"));
                        }

                        // The in-place ledger void is offered only when a ledger row exists and
                        // its srcnum is 16. Every path inside this block ends in break or return,
                        // so the code after it runs only when this condition is false.
                        if (dLgrRecNum > 0 && dSrcNum == 16) {
							if (!bDefect) {
								sMessage = "Ledger transaction found for this payroll record. Do you want to have the existing transaction altered to 'Void'?\r\r(Answer 'No' to post a new, reversing transaction.)";
								if (MBMessageBox.mbMsgBox(sMessage, (MBBoxType.Question + MBBoxType.YesNo)) == MBResult.Yes) {
									Cursor.Current = Cursors.WaitCursor;
									try {
                                        using (var tran = conn.BeginTransaction()) {
                                            // Unlike Pay_Upd_Pyr, a result of 0 here means
                                            // failure. The rollback comes before the warning.
                                            if (GL.Lgr_Vod_Rcd(tran, LedgerProps.LgrDed, dLgrRecNum, dVoucher, iTntAcc, iLndRec, AppInit.GateKeeper.GetProductEdition()) == 0) {
                                                Cursor.Current = Cursors.Default;
                                                tran.Rollback();
                                                MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                                                return;
                                            }

                                            //void cost records
                                            GL.Lgr_Vod_Jbc(tran, 2, dPayRecNum);

                                            if (DBPayrollFunctions.Pay_Upd_Pyr(tran, null, -1, dPayRecNum, _payTypes) == 0) {
                                                MiddleMan.IsUpdatedField(tran, "payrec", "status" + "\t" + "acahr1" + "\t" + "acahr2", "5" + "\t" + "0" + "\t" + "0", dPayRecNum.ToString(), "recnum", false);
                                                tran.Commit();
                                            } else {
                                                if (tran.HasErrors()) {
                                                    using(var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor)) {
                                                        scrollableMessage.Show(tran.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical);
                                                    }
                                                }
                                                tran.Rollback();
                                                Cursor.Current = Cursors.Default;
                                                return;
                                            }
                                        }

                                    } catch (NorveTor.SQL.Exceptions.SQLException ex) {
                                        Log.Exception(ex);
                                        MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                                        Cursor.Current = Cursors.Default;
                                        return;
                                    }
                                    Cursor.Current = Cursors.Default;
                                    MBMessageBox.mbMsgBox("Payroll record, cost records and ledger transaction have all been voided!");
                                    Mnu_New_Click(Mnu_New, eventArgs);
                                    // Leaves the switch. The code below runs only when the user
                                    // chose the reversing transaction, or when duplicates blocked
                                    // the direct void.
                                    break;
								}
							}
							//Get any job numbers for costs associated with this payroll trans.
							sKeyFlds = "jobcst.jobnum";
							// Same active-cost lookup as type 2, before the reversing void.
							sSelectStmt = "Select " + sKeyFlds + " from jobcst where payrec = " + dPayRecNum.ToString() + " and active = 1";
							result = new string[2];
                            var data = conn.ReadData(sSelectStmt);
                            var collectionOfJobNums = data.GetFieldData();
                            foreach(var row in collectionOfJobNums) {
                                result = row.ConvertToStringArray();
                                sJobList.Append(result[1] + GlobalConstants.CrtLnf);
                            }
                            if (sJobList.ToString().Length > 0) {
								if (MBMessageBox.mbMsgBox("Warning: Costs on the following jobs are currently being processed for T+M billing." + GlobalConstants.CrtLnf + sJobList.ToString() + "Voiding this record can inappropriately effect the billing process.\n\nDo you want to continue?", (MBBoxType.YesNo + MBBoxType.DefaultButton2)) == MBResult.No) {
									// Answering No here exits the switch with nothing written.
									break;
								}
							}
							Cursor.Current = Cursors.WaitCursor;
                            try {
                                using(var tran = conn.BeginTransaction()) {
                                    if (DBPayrollFunctions.Pay_Upd_Pyr(tran, null, -1, dPayRecNum, _payTypes) == 0) {
                                        // Status 4 is written instead of 5, the value that case 4
                                        // reports as a Reverse status. The ledger row is left
                                        // alone, and the message below tells the user to re-post
                                        // to GL.
                                        MiddleMan.IsUpdatedField(tran, "payrec", "status" + "\t" + "acahr1" + "\t" + "acahr2", "4" + "\t" + "0" + "\t" + "0", dPayRecNum.ToString(), "recnum", false);
                                        tran.Commit();
                                    } else {
                                        if (tran.HasErrors()) {
                                            using(var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor)) {
                                                scrollableMessage.Show(tran.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical);
                                            }
                                        }
                                        tran.Rollback();
                                        Cursor.Current = Cursors.Default;
                                        return;
                                    }
                                }
                                
							} catch (NorveTor.SQL.Exceptions.SQLException ex) {
								Log.Exception(ex);
								MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
								Cursor.Current = Cursors.Default;
								return;
							}
							Cursor.Current = Cursors.Default;
							MBMessageBox.mbMsgBox("Payroll record has been voided.\r\rReminder: To reverse from GL, re-post this entry to general ledger in option 5-2-6, Post Payroll to GL.", MBBoxType.Information);
							Mnu_New_Click(Mnu_New, eventArgs);
							break;
						}

						// Reached only when no srcnum-16 ledger row was found. The carry-over path
						// needs the Standard edition, combo value 3 and no voucher.
						bool bCarryOverVoided = false;
						if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Standard && lRtnInt == 3 && dVoucher == 0) {
							sKeyFlds = "payded.recnum";
							// Counts joined tmcddd and payded rows for this record whose taxtyp is
							// not 24. When none exist, the record is treated as the sick-hours
							// carry-over that the next prompt describes.
							sSelectStmt = "Select " + sKeyFlds + " from tmcddd,payded,tmcddd inner join payded on tmcddd.clcnum = payded.recnum where tmcddd.recnum = " + dPayRecNum.ToString() + " and payded.taxtyp != 24";
							result = new string[2];
							var carryOverData = conn.ReadData(sSelectStmt);
							if (carryOverData.Count() == 0) {
								if (MBMessageBox.mbMsgBox(AppInit.GateKeeper.FullProdName + " created this record to carry over for state-specific sick hours from the previous year." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + sJobList.ToString() + "Voiding this record removes these carried-over hours, reducing the employee's banked sick hours.\n\nDo you want to continue?", (MBBoxType.YesNo + MBBoxType.DefaultButton2), "") == MBResult.No) {
									return;
								}
								// Set before the write. If the write then fails, the handler
								// returns before reaching the check below.
								bCarryOverVoided = true;
								Cursor.Current = Cursors.WaitCursor;
								try {
									using (var tran = conn.BeginTransaction()) {
										if (DBPayrollFunctions.Pay_Upd_Pyr(tran, null, -1, dPayRecNum, _payTypes) == 0) {
											// Only status is set to 5 here, so acahr1 and acahr2
											// keep their values, unlike the other void paths.
											MiddleMan.IsUpdatedField(tran, "payrec", "status", "5", dPayRecNum.ToString(), "recnum", false);
											tran.Commit();
										} else {
											if (tran.HasErrors()) {
												using(var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor)) {
													scrollableMessage.Show(tran.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical);
												}
											}
											tran.Rollback();
											Cursor.Current = Cursors.Default;
											return;
										}
									}
								} catch (NorveTor.SQL.Exceptions.SQLException ex) {
									Log.Exception(ex);
									MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
									Cursor.Current = Cursors.Default;
									return;
								}
								Cursor.Current = Cursors.Default;
								MBMessageBox.mbMsgBox("Payroll record has been voided!");
								Mnu_New_Click(Mnu_New, eventArgs);
							}
						}

						// Runs when the carry-over path did not apply. It follows the same
						// reversing void as the earlier branch: job warning, payroll back-out and
						// status 4. It then returns instead of breaking.
						if (!bCarryOverVoided) {
							MBMessageBox.mbMsgBox("Unable to directly void the ledger transaction for this payroll record. A reversing transaction will need to be posted.", MBBoxType.Information);
							sKeyFlds = "jobcst.jobnum";
							sSelectStmt = "Select " + sKeyFlds + " from jobcst where payrec = " + dPayRecNum.ToString() + " and active = 1";
							result = new string[2];
							var data = conn.ReadData(sSelectStmt);
							var collectionOfJobNums = data.GetFieldData();
							foreach(var row in collectionOfJobNums) {
								result = row.ConvertToStringArray();
								sJobList.Append(result[1] + GlobalConstants.CrtLnf);
							}
							if (sJobList.ToString().Length > 0) {
								if (MBMessageBox.mbMsgBox("Warning: Cost on the following jobs are currently being processed for T+M billing." + GlobalConstants.CrtLnf + sJobList.ToString() + "Voiding this record can inappropriately effect the billing process.\n\nDo you want to continue?", (MBBoxType.YesNo + MBBoxType.DefaultButton2), "") == MBResult.No) {
									return;
								}
							}
							Cursor.Current = Cursors.WaitCursor;
							try {
								using (var tran = conn.BeginTransaction()) {
									if (DBPayrollFunctions.Pay_Upd_Pyr(tran, null, -1, dPayRecNum, _payTypes) == 0) {
										MiddleMan.IsUpdatedField(tran, "payrec", "status" + "\t" + "acahr1" + "\t" + "acahr2", "4" + "\t" + "0" + "\t" + "0", dPayRecNum.ToString(), "recnum", false);
										tran.Commit();
									} else {
										if (tran.HasErrors()) {
											using(var scrollableMessage = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor)) {
												scrollableMessage.Show(tran.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical);
											}
										}
										tran.Rollback();
										Cursor.Current = Cursors.Default;
										return;
									}
								}
							} catch (NorveTor.SQL.Exceptions.SQLException ex) {
								Log.Exception(ex);
								MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
								Cursor.Current = Cursors.Default;
								return;
							}
							Cursor.Current = Cursors.Default;
							MBMessageBox.mbMsgBox("Payroll record has been voided!\r\rReminder: To reverse from GL, re-post this entry to general ledger in option 5-2-6, Post Payroll to GL.", MBBoxType.Information);
							Mnu_New_Click(Mnu_New, eventArgs);
							return;
						}
						// Reached only after a successful carry-over void. It exits the switch.
						break;
					}
					case 4 :
					{
						// Type 4 is refused; the message asks the user to post to GL to finish
						// processing.
						MBMessageBox.mbMsgBox("Unable to void. This record already has a Reverse status. Post to GL to complete processing.");
						break;
						}
					case 5 :
						// Type 5 is refused as already void. Both refusals leave the form
						// unchanged.
						MBMessageBox.mbMsgBox("Unable to void. This record already has a Void status!");
						break;
				}
			}
        }


		/// <summary>
		/// Opens the ledger transaction linked to the current record. It needs a record number
		/// above 0 and a non-empty voucher field.
		/// </summary>
		public void Mnu_GoToTrans_Click(Object eventSender, System.EventArgs eventArgs)
		{
			//Finds matching transaction from lgrtrn and displays
			string sCriteria = string.Empty;

			if (MBString.Str_Num_Val(Text1[0].Text) > 0) {
				if (Text1[31].Text != string.Empty) {
                    using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Looks up RecNum in lgrtrn where lgrrec equals the voucher text.
                        sCriteria = MiddleMan.GetField(conn, "lgrtrn", "RecNum", Text1[31].Text, "lgrrec");
                        // DlgDrl is a static value read by the table viewer, so it must be set
                        // before Frm_Shw_Tbl is called.
                        GlobalConstants.DlgDrl = sCriteria;
                        FormManager.Frm_Shw_Tbl("lgrtrn");
                    }
                } else {
					// An empty voucher means there is nothing to look up, so the user is told no
					// ledger match exists.
					MBMessageBox.mbMsgBox("Unable to locate matching record in Ledger Transactions table.");
					return;
				}
			} else {
				MBMessageBox.mbMsgBox("You need to first select an existing record!");
			}
		}

	}
}
