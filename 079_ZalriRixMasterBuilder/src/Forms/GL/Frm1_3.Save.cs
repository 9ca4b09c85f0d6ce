/*
 * Saves ledger transactions entered on this form and handles its save, template, undo, source and
 * reverse controls. Save1_3 validates the entry, then takes one of two paths. For a new record it
 * inserts the header, lines and job and equipment cost postings in a single database transaction,
 * and may repeat this once for a reversing entry in the next period. For an existing record it
 * reconciles the lines, guards the transaction number and writes the header fields. Both paths
 * rely on form state kept between calls: Changes, CstMsg, EqpMsg, LstRcd, _dropMan,
 * _transactionToVoid and modblnPostingDateWarningDisplayed. Mnu_Save_Click runs the security and
 * posting-date checks before it calls Save1_3.
 */
#region Module_GL/TfrmLgrTrn

using System;

using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UIManagement;

#region General declarations

namespace ZalriRix.MasterBuilder.Forms.GL
{
partial class Frm1_3: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
{
	#region Save & PrintSave & Procedures
	
	#region Save1_3()

	/// <summary>
	/// Nothing is saved unless Changes is nonzero. An empty or zero record number in Text1[0]
	/// selects the insert path; any other value selects the update path. After the wait cursor is
	/// set, every abort jumps to Unload_Save so the cursor is restored and the entry stays on
	/// screen. A successful save falls through to Mnu_New_Click, which clears the form.
	/// </summary>
	public void Save1_3()
	{
		// This connection serves the reads and validation and the main write transaction; the
		// automatic void of an original record opens its own connection further down.
		using(NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
		{
			string Grp = string.Empty;
			int iPrd = 0;
			int RcdUpd = 0;
			decimal RcdNum = 0;
			string Cmd = string.Empty;
			string TrnNum = string.Empty;
			string Sts = string.Empty;
			int Dup = 0;
			int Rev = 0;
			decimal SrcDbt;
			SrcDbt=default(decimal);
			string Red = string.Empty;
			string Rcd = string.Empty;
			int Prd = 0;
			int BadDbt = 0;
			string Amt = string.Empty;
			string StdJcc = string.Empty;
			decimal JccDbt = default(decimal);
			decimal JccCrd = default(decimal);
			decimal EqpDbt = default(decimal);
			decimal EqpCrd = default(decimal);
			decimal SrcRcd = default(decimal);
			decimal SrcDcd = default(decimal);
			decimal VndNum = default(decimal);
			decimal Txt = default(decimal);
			int AcrBeg;
			int AcrPdf;
			// Only slots 2, 3 and 7 of Fld are filled here; the array is handed to the job cost
			// and equipment cost posting calls.
			string[] Fld = new string[19];
            // ale is filled by reference in Lgr_Mak_Grd and then passed to Lgr_Vfy_Cst.
            decimal[] ale = new decimal[10];

			// AcrBeg receives the period and AcrPdf the posting year; the reverse loop can advance
			// both, so they are read again from the toolbar after that loop.
			mbToolBar1.GetPeriodAndYearFromButton(out AcrBeg, out AcrPdf);
			if(Changes!=0)
			{
                // When this edit replaces a transaction that is to be voided, the save stops
                // before any prompt if that record can no longer be voided.
                if (_transactionToVoid != null && !this.IsVoidableRecord(connection))
                {
                    return;
                }

				bool isAmtEntered = false;
				// Row 0 is skipped, and the search stops at the first row with any text in column
				// 4 or 5; for example, if only row 3 has text in column 5, the loop ends at row 3.
				for(int ndx=1; ndx<Grid1.Rows; ndx++)
				{
					if( Grid1.get_TextMatrix(ndx, 4).Length > 0 || Grid1.get_TextMatrix(ndx, 5).Length > 0)
					{
						isAmtEntered = true;
						break;
					}
				}
				if(! isAmtEntered)
				{
					if(ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: This entry has no transaction amounts.\n\nDo you want to save?", (int)MessageBoxButtons.YesNo | (int)MessageBoxDefaultButton.Button2) == (int)DialogResult.No)
					{
						return;
					}
				}

				// Mnu_Save_Click sets modblnPostingDateWarningDisplayed before calling here, so
				// this prompt runs only when Save1_3 is reached some other way; Pst_Msg may
				// redirect focus through FcsCtl, and -1 cancels the save.
				if ((Text1[0].Text.Length == 0)&&(modblnPostingDateWarningDisplayed == false))
				{
					modblnPostingDateWarningDisplayed = true;
					System.Windows.Forms.Control FcsCtl=Text1[2];
					int result = ZalriRix.MasterBuilder.UserMessages.MessageStrings.Pst_Msg(AcrBeg, AcrPdf, ref FcsCtl);
					if (result == -1)
					{
						return;
					}
				}

				// Returns above this point leave the cursor unchanged; from here on, exits must go
				// through Unload_Save to restore it.
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				
				Dsp_Ttl();

				// Txt keeps the record number from before the save; after a successful save, a
				// value of 0 sends focus to Text1[1] of the cleared form.
				Txt=ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
				// The save is abandoned if form verification returns 0 or grid validation returns
				// nonzero.
				if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, Txt)==0 || ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, false)!=0)
				{
					goto Unload_Save;
				}
			

				// The description is copied into the Tag of both the job cost and equipment forms
				// before they are verified or posted.
				LgrCst.Tag=Text1[7].Text;
				LgrEqp.Tag=Text1[7].Text;
				// A reversal goes into the following period, so period 12 of the highest available
				// posting year would need a year that cannot be posted to yet.
				if(Reverse.CheckState==System.Windows.Forms.CheckState.Checked && 
					AcrBeg==12 && 
					AcrPdf==ZalriRix.BusinessLogic.PeriodHelper.GetHighestAvailablePostingYear(connection) )
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. This transaction cannot be reversed in the next period because the next fiscal year is not yet available for posting.", (int)MessageBoxIcon.Information, "");
					goto Unload_Save;
				}

				
				iPrd=0;

				RcdNum=ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
				if (RcdNum==0)
				{
				
							
					// A new record is refused when the numeric value of the status combo is above
					// 2; the status written below can only be 1 or 2.
					if(ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1.Text)>2)
					{
						MBMessageBox.mbMsgBox("The Status is not valid. New records need to be saved with either an Open or Cleared status.");
						goto Unload_Save;
					}

					StdJcc = string.Empty;
					
					// Fld[2] takes the transaction number, Fld[3] the date and Fld[7] the numeric
					// value of Text1[9].
					Fld[2]=Text1[1].Text;
					Fld[3]=Text1[2].Text;
					Fld[7]=ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text).ToString();

					// iPrd was set to 0 above, so the case 0 block runs, and the break after it
					// leaves the switch.
					switch (iPrd) 
					{
						case 0: {

							// Lgr_Mak_Grd is called with 0 as its third argument here and with -1
							// for the reversing pass. It fills the job cost and equipment credit
							// and debit totals, SrcDbt and StdJcc from Grid1, and a nonzero return
							// aborts.
							if(ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 3, 0, ref JccCrd, ref EqpCrd, ref JccDbt, ref EqpDbt, ref SrcDbt, ref StdJcc, Grid1, ref Red, BadDbt, ref ale)!=0)
								{
									goto Unload_Save;
								}

							if (Dup==0) 
								{
								// CstMsg and EqpMsg are form fields passed by reference, so their
								// state carries over between save attempts until a successful save
								// resets them to 0.
								if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Vfy_Cst(connection, JccCrd, JccDbt, SrcDbt, LgrCst, Prd, ref CstMsg, ale)!=0 || ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Vfy_Eqc(connection, EqpCrd, EqpDbt, LgrEqp, ref EqpMsg)!=0)
										{
											goto Unload_Save;
										}

									// When job cost debits exist but no job cost credits, the
									// question is asked once, because CstMsg becomes -1. Answering
									// Yes opens the job cost form and abandons this save so the
									// detail can be entered first.
									if (JccCrd==0 && JccDbt>0 && CstMsg!=-1)
										{
											CstMsg=-1;
											if(ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to post job costs?", (int)MessageBoxButtons.YesNo | (int)MessageBoxIcon.Question, "")==(int)DialogResult.Yes)
											{
												ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(LgrCst, 0);
												goto Unload_Save;
											}
										}
									// The equipment question needs EqpMsg to be exactly 0 and is
									// skipped while the equipment form is already visible; Yes
									// opens that form and abandons the save.
									if (EqpCrd==0 && EqpDbt>0 && EqpMsg==0)
										{
											EqpMsg=-1;
											if(!LgrEqp.Visible) {
												if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Do you want to post equipment costs?", (int)MessageBoxButtons.YesNo | (int)MessageBoxIcon.Question, "") == (int)DialogResult.Yes) {
													ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(LgrEqp, 0);
													goto Unload_Save;
												}
											}
		
									}
								}
					
					
							// In period 0, a true result from the archive warning cancels the
							// save.
							if(AcrBeg==0 && ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Archive_Warning() == true)
								{
									goto Unload_Save;
								}

                            // The 1099 amount in Text1[22] is checked only when its back colour is
                            // the window colour, which is the state this form treats as editable.
                            if (Text1[22].BackColor == SystemColors.Window)
	                        {
	                            decimal amount1099 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text);
	                            decimal expected1099 = Expected1099Amount();

	                            // A zero amount skips the check. For example, if 500 is entered
	                            // and Expected1099Amount returns 450, the user is asked: Yes keeps
	                            // 500, No writes the formatted 450 into the field, and Cancel
	                            // moves focus to the field and aborts.
	                            if (amount1099 != 0 && amount1099 != expected1099)
	                            {
	                                char bullet = Convert.ToChar(8226);
	                                string msg = "Warning: The 1099 Amount you entered is different from what appears to be the payment amount, " + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(expected1099) + ".\n\nDo you want to save the record with the 1099 Amount you entered?\n\n"
	                                    + "    " + bullet.ToString() + " Click Yes to save with the 1099 Amount you entered.\n"
	                                    + "    " + bullet.ToString() + " Click No to save the record with " + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(expected1099) + " as the amount.\n"
	                                    + "    " + bullet.ToString() + " Click Cancel to return to the record without saving.";

	                                DialogResult result = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(msg, (int)MessageBoxButtons.YesNoCancel);
	                                if (result == DialogResult.No)
	                                {
	                                    Text1[22].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(expected1099);
	                                }
	                                else if (result == DialogResult.Cancel)
	                                {
	                                    FormManager.Frm_Set_Fcs(Text1[22]);
	                                    goto Unload_Save;
	                                }
	                            }
	                        }

							// loop must repeat twice only for reverse transaction
							while(true)
							{
								// Insert new transaction.
								Cmd="trnnum\t" + Text1[1].Text.ToString() + "\t";
								// Cmd is a flat string of tab-separated field-name and value
								// pairs, each ending in a tab, which Dbs_Lgr_Rcd turns into the
								// new header record.
								Cmd=Cmd + "trndte\t" + Text1[2].Text.ToString() + "\t";
								Cmd=Cmd + "dscrpt\t" + Text1[7].Text.ToString() + "\t";
								// Only a combo value of exactly 2 stores status 2; every other
								// value stores 1.
								Cmd = Cmd + "status\t" + (ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1.Text) == 2 ? "2" : "1") + "\t";
								// Source number 3 is the same value checked against the user's GL
								// source access list in Mnu_Save_Click and stored as the alert's
								// TransactionSource.
								Cmd=Cmd + "srcnum\t" + "3" + "\t";
								// On the reversing pass AcrBeg and AcrPdf have already been
								// advanced, so the second header lands in the next period.
								Cmd=Cmd + "actprd\t" + AcrBeg + "\t";
								Cmd=Cmd + "postyr\t" + AcrPdf + "\t";
								Cmd=Cmd + "entdte\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\t";
								Cmd=Cmd + "ntetxt\t" + Text1[33].Text.ToString() + "\t";
								Cmd=Cmd + "usrdf1\t" + Text1[17].Text.ToString() + "\t";
								Cmd=Cmd + "usrdf2\t" + Text1[18].Text.ToString() + "\t";
								Cmd=Cmd + "pchord\t" + Text1[14].Text.ToString() + "\t";
								Cmd=Cmd + "payee1\t" + Text1[3].Text.ToString() + "\t";
								Cmd=Cmd + "payee2\t" + Text1[4].Text.ToString() + "\t";
								Cmd=Cmd + "addrs1\t" + Text1[5].Text.ToString() + "\t";
								Cmd=Cmd + "addrs2\t" + Text1[6].Text.ToString() + "\t";
								Cmd=Cmd + "ctynme\t" + Text1[10].Text.ToString() + "\t";
								Cmd=Cmd + "state_\t" + Text1[13].Text.ToString() + "\t";
								Cmd=Cmd + "zipcde\t" + Text1[12].Text.ToString() + "\t";
								Cmd=Cmd + "usrnme\t" + GlobalConstants.CurUsr + "\t";
								Cmd = Cmd + "vodrec\t" + Text1[34].Text.ToString() + "\t";
								// VndNum is also handed to both cost posting calls inside the
								// transaction.
								VndNum=ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[8].Text);
								Cmd=Cmd + "vndnum\t" + VndNum + "\t";
								if(Dup==-1) 
								{
									Cmd=Cmd + "arcrec\t" + Rcd + "\t";
								}
                                // Voidability is checked again just before each write, and the
                                // 1099 amount field is added to the command only when an original
                                // transaction is being replaced.
                                if (_transactionToVoid != null)
                                {
                                    if (!IsVoidableRecord(connection))
                                    {
                                        goto Unload_Save;
                                    }
                                    Cmd = Cmd + "amt199\t" + Text1[22].Text + "\t";
                                }

                                Cmd = Cmd + "bnkcat\t" + ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo2.Text).ToString() + "\t";

								try
								{
									// This test-mode pause lets a tester delete the referenced
									// vendor from another instance before the write begins.
									if (GlobalConstants.gblnQATestTransProcessing == true) {
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Create a record referencing a newly added vendor. When this message is displayed, use another instance of the program to delete the newly added referenced item and click OK.");
									}
									// The header, lines, cost postings, attachments and alerts are
									// written in one transaction; Commit is reached only when
									// every step completes without an SQLException.
									using(NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
									{
										string	strTrnNum;

										// Dbs_Lgr_Rcd returns the new record number, fills SrcDcd
										// and returns the transaction number; these values key the
										// grid lines and the cost postings that follow.
										SrcRcd=ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, Cmd, ref SrcDcd, out strTrnNum);
										ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, strTrnNum, StdJcc, SrcRcd, AcrBeg, AcrPdf, ZalriRix.BusinessLogic.LedgerProps.LgrDed); 
														
										// On the reversing pass, with Reverse checked and Rev at
										// -1, costs are posted with sign -1 and only where the
										// rebuilt totals show debits. On the first pass, both cost
										// grids are posted with sign 1 with no debit check.
										if(Reverse.CheckState!=System.Windows.Forms.CheckState.Unchecked && Rev==-1) 
										{
											if (JccDbt>0) 
											{
												ZalriRix.MasterBuilder.UIManagement.MBGrid jccGrid = FormManager.GetMBGridFromForm(LgrCst);
												ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Job_Cst(transaction, -1, SrcDcd, VndNum, Fld, jccGrid, AcrBeg, AcrPdf);
	
											}
											if (EqpDbt>0) 
											{
												ZalriRix.MasterBuilder.UIManagement.MBGrid eqpGrid = FormManager.GetMBGridFromForm(LgrEqp);
												ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Eqp_Cst(transaction, -1, SrcDcd, VndNum, Fld, eqpGrid, AcrBeg, AcrPdf);
											}

										} 
										else 
										{
											ZalriRix.MasterBuilder.UIManagement.MBGrid jccGrid = FormManager.GetMBGridFromForm(LgrCst);
											ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Job_Cst(transaction, 1, SrcDcd, VndNum, Fld, jccGrid, AcrBeg, AcrPdf);
											ZalriRix.MasterBuilder.UIManagement.MBGrid eqpGrid = FormManager.GetMBGridFromForm(LgrEqp);
											ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, SrcDcd, VndNum, Fld, eqpGrid, AcrBeg, AcrPdf);
										}


										// Under this condition the saved record is added to
										// LstRcd, attachments are re-keyed to SrcRcd and saved,
										// and alerts are evaluated; on the reversing pass this
										// applies to the reversing record.
										if(TmpPthDta.Length==0 || Dup==-1) 
										{
											AddSavedRecordToLastRecordList(SrcRcd, ref LstRcd);

											_dropMan.UpdateAttachments(SrcRcd, SrcRcd);
											_dropMan.Save(transaction);

                                            bool dateMismatchFound = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(transaction, AcrBeg, AcrPdf, Text1[2].Text);
                                            Dictionary<int, string> overBudgetProjectWorkOrderList = new Dictionary<int, string>();
                                            Dictionary<int, string> noBudgetProjectWorkOrderList = new Dictionary<int, string>();

                                            if (ZalriRix.ReportManager.ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
                                            {
                                                bool runJobCostVerification = true;
                                                // Budget verification is skipped when this entry
                                                // replaces a voided transaction and the job cost
                                                // grid content matches that transaction's stored
                                                // JobCostGrid.
                                                if (_transactionToVoid != null && _transactionToVoid.JobCostGrid == ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(ZalriRix.MasterBuilder.UIManagement.FormManager.GetMBGridFromForm(LgrCst), 1, 0, 1, 0))
                                                {
                                                    runJobCostVerification = false;
                                                }

                                                if (runJobCostVerification)
                                                {
                                                    LgrCst.JobCostBudgetVerification(transaction, SrcDcd, ref overBudgetProjectWorkOrderList, ref noBudgetProjectWorkOrderList);
                                                }
                                            }

                                            // An alert is sent only when there is something to
                                            // report: a posting-date mismatch or a non-empty
                                            // over-budget or no-budget list.
                                            if(dateMismatchFound || 
                                                overBudgetProjectWorkOrderList.Count > 0 ||
                                                noBudgetProjectWorkOrderList.Count > 0)
                                            {
                                                ZalriRix.ReportManager.ProgramAlertManager.ProgramAlert alert = ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
                                                alert.RecordNumber = SrcRcd;
                                                alert.DrillTable = "lgrtrn";
                                                alert.TransactionSource = 3;
                                                alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                                alert.PostDateMismatch = dateMismatchFound;

                                                alert.JobCostOverBudget = overBudgetProjectWorkOrderList.Count > 0;
                                                alert.JobCostNoBudget = noBudgetProjectWorkOrderList.Count > 0;
                                                alert.JobCostNoBudgetList = noBudgetProjectWorkOrderList;
                                                alert.JobCostOverBudgetList = overBudgetProjectWorkOrderList;
                                                alert.PostingYear = AcrPdf;
                                                alert.Period = AcrBeg;
                                                alert.TransactionDate = Text1[2].Text;
                                                ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, alert);
                                            }
		
										}
										// Messages collected on the transaction are shown in a
										// scrollable box only after the commit.
										transaction.Commit();

										if (transaction.HasMessages()) {
											using (ScrollableMessage message = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
											{
												message.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.mbmsginformation, ScrollableMessage.MsgBoxButtons.mbOK, ScrollableMessage.MsgBoxDefaultButton.mbcDefaultFirstButton);
											}
										}
									}
									
								}
								catch(NorveTor.SQL.Exceptions.SQLException sqlEx)
								{
									ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
									goto Unload_Save;
								}

								// The original record is voided only after the new record is
								// committed, on a separate connection and transaction. A failed
								// void therefore leaves the new record in place, and the user is
								// told to void the original by hand.
								if(TmpPthDta.Length==0 || Dup==-1) 
								{
                                    if (_transactionToVoid != null)
                                    {
                                        string voidError = "Warning: The edit successfully saved as a new transaction, but the automatic void of the original transaction, record "
                                            + _transactionToVoid.RecordNumber.ToString() + ", was not successful. Recall and void the original transaction record.";

                                        using (NorveTor.SQL.Connection voidConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                                        {
                                            try
                                            {
                                                using (NorveTor.SQL.Transaction transaction = voidConnection.BeginTransaction())
                                                {
                                                    if (!this.VoidedOriginalRecord(transaction))
                                                    {
                                                        transaction.Rollback();
                                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(voidError);
                                                        goto Unload_Save;
                                                    }
                                                    transaction.Commit();
                                                }
                                            }
                                            catch(NorveTor.SQL.Exceptions.SQLException)
                                            {
                                                ZalriRix.Messaging.MBMessageBox.mbMsgBox(voidError);
                                                goto Unload_Save;
                                            }  
                                        }
                                    }
								}
									
								// These resets run after each committed pass, so a reversing pass
								// starts with no pending changes and cleared prompt flags.
								Combo1.SelectedIndex=0;
								Changes=0;
								CstMsg=0;
								EqpMsg=0;
							
								// Without Reverse checked the loop ends after one pass; with it
								// checked, the second pass ends here because Rev is then -1.
								if(Reverse.CheckState==System.Windows.Forms.CheckState.Unchecked || Rev!=0) 
								{
									break;
								}
								// The target period is the next one. For example, period 0 of year
								// Y becomes period 1 of Y+1, period 5 becomes period 6 of the same
								// year, and period 12 of Y becomes period 1 of Y+1.
								if(AcrBeg==0) 
								{
									AcrBeg++;
									AcrPdf++;
								}
								else 
								{
									if(AcrBeg < 12) 
									{
										AcrBeg++;
									}
									else 
									{
										AcrBeg=1;
										AcrPdf++;
									}
								}
								// create the reverse of the transaction
								if(ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 3, -1, ref JccCrd, ref EqpCrd, ref JccDbt, ref EqpDbt, ref SrcDbt, ref StdJcc, Grid1, ref Red, BadDbt, ref ale)!=0)
								{
									goto Unload_Save;
								}
								// Lgr_Mak_Grd was just called with -1 to rebuild the totals for
								// the reversing entry; setting Rev to -1 makes the next pass post
								// negative costs and then leave the loop.
								Rev=-1;
							}

							// The toolbar is read again because the reverse loop advanced AcrBeg
							// and AcrPdf.
							if(Reverse.CheckState!=System.Windows.Forms.CheckState.Unchecked)
						    {
						        mbToolBar1.GetPeriodAndYearFromButton(out AcrBeg, out AcrPdf);
						    }

						}

						break;
					}
				}
				else
				{
					// The stored status, transaction number and card-cleared flag come back as one
					// tab-separated string, and Str_Nxt_Str consumes the values in that order.
					TrnNum = Text1[0].Text.Trim();
					Amt=ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgrtrn", "status,trnnum,ccrclr",TrnNum,"Recnum");
					Sts=ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Amt, "\t");
					Red=ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Amt, "\t");
					bool oldCardCleared = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Amt, "\t") == "1";
		
					// A record stored with status 3 (the message calls it voided) blocks the save
					// unless the combo also shows 3; Changes is cleared before the abort.
					if(ZalriRix.StringUtilities.MBString.Str_Num_Val(Sts)==decimal.Parse("3") && ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1.Text)!=decimal.Parse("3"))
					{	
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Since this record was displayed it has been voided. To save changes, you will need to recall the record and then apply your changes.", (int)MessageBoxIcon.Information, "");
						Changes=0;
						goto Unload_Save;
					}
					// A record stored with a status below 3 cannot be moved to a status above 2
					// from this form.
					if(ZalriRix.StringUtilities.MBString.Str_Num_Val(Sts) < 3 && ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1.Text) > 2)
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save changes to this record. To save changes, you will need to recall the record and then apply your changes.", (int)MessageBoxIcon.Information, "");
						Changes=0;
						goto Unload_Save;
					}
		
		
					// Each warning appears only when its value differs from the stored one. A No
					// to the status warning aborts at once without asking about the card flag,
					// because the || short-circuits.
					if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(Combo1.Text) != ZalriRix.StringUtilities.MBString.Str_Num_Val(Sts))  && (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: Changing the Status on an existing record can affect Bank Reconciliation.\n\nDo you want to continue?", (int)MessageBoxButtons.YesNo | (int)MessageBoxDefaultButton.Button2)  == (int)DialogResult.No) ||
                        (oldCardCleared != chkCardCleared.Checked && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: Changing the Cleared Credit Card Reconciliation on an existing record can affect Credit Card Reconciliation.\n\nDo you want to continue?", (int)MessageBoxButtons.YesNo | (int)MessageBoxDefaultButton.Button2)  == (int)DialogResult.No))
					{
						goto Unload_Save;
					}

					// For Text1[9] equal to 30 with a changed transaction number, the electronic
					// receipt linked through Text1[31] is looked up, and the user is warned only
					// if its reference matches the previously displayed number.
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text) == 30 && _displayedTransactionNumber != Text1[1].Text)
					{
						string reference = ZalriRix.DataAccess.MiddleMan.GetField(connection, "elcrcp", "vanref", Text1[31].Text, "lgrrec");
						if (reference == _displayedTransactionNumber && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Warning: You have changed the Transaction # for a Electronic Receipt, the historical VAN Reference for the receipt will only be visible in the Electronic Receipts window accessible from the Options. Do you want to continue?", (int)MessageBoxButtons.YesNo | (int)MessageBoxDefaultButton.Button2) == (int)DialogResult.No)
						{
							goto Unload_Save;
						}
					}

                    if (Text1[22].BackColor == SystemColors.Window)
                    {
                        decimal amount1099 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[22].Text);
                        // For existing records, the prompt needs the entered amount to differ from
                        // both the stored amount and the expected amount. For example, if 300 is
                        // stored and 300 is still entered, there is no prompt even when the
                        // expected amount is 450.
                        decimal originalAmount1099 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgrtrn", "amt199", RcdNum.ToString(), "recnum"));

                        if (amount1099 != 0 && amount1099 != originalAmount1099)
                        {
                            decimal expected1099 = Expected1099Amount();

                            if (amount1099 != expected1099)
                            {

                                char bullet = Convert.ToChar(8226);
                                string msg = "Warning: The 1099 Amount you entered is different from what appears to be the payment amount, " + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(expected1099) + ".\n\nDo you want to save the record with the 1099 Amount you entered?\n\n"
                                    + "    " + bullet.ToString() + " Click Yes to save with the 1099 Amount you entered.\n"
                                    + "    " + bullet.ToString() + " Click No to save the record with " + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(expected1099) + " as the amount.\n"
                                    + "    " + bullet.ToString() + " Click Cancel to return to the record without saving.";

                                DialogResult result = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(msg, (int)MessageBoxButtons.YesNoCancel);
                                if (result == DialogResult.No)
                                {
                                    Text1[22].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(expected1099);
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    FormManager.Frm_Set_Fcs(Text1[22]);
                                    goto Unload_Save;
                                }
                            }
                        }
                    }
		
					// Dbs_Mod_Grd reconciles Grid1 against the lines this query selects; -1 means
					// success, and any other value is rolled back and passed to Dbs_Mod_Grd_ErrMsg
					// for display.
					Cmd="Select * from lgtnln where recnum = "+RcdNum.ToString(System.Globalization.CultureInfo.InvariantCulture) ;
					try
					{
						using(NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
						{
							RcdUpd=ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Mod_Grd(transaction, "lgtnln", Cmd, Grid1);
							if(RcdUpd!=-1)
							{
								transaction.Rollback();
								ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Mod_Grd_ErrMsg(RcdUpd);
								goto Unload_Save;
							}
						
							// Red holds the stored transaction number. If it differs from the
							// field, the numeric value of Text1[9] decides whether the number is
							// updated at its source or handled through Grp.
							if(Red!=Text1[1].Text ) 
							{
								
								iPrd=(int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[9].Text);
								switch (iPrd) 
								{
									case 1: case 2: case 3: case 4: case 10: case 14: case 15:  case 17:case 18:case 19:case 20:case 21: {
										// For the listed values, Lgr_Upd_Trn updates the number by
										// the record number in Text1[31] and this record's number,
										// passing the field's DataField name.
										ZalriRix.BusinessLogic.GL.Lgr_Upd_Trn(transaction, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[31].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), iPrd, Text1[1].Text, Text1[1].DataField);
										break;
									}
									default: {
										// For the ranges below, Grp names the menu option where
										// the number must be changed instead. For example, 7 gives
										// "3-2"; values outside every listed case leave Grp empty.
										if(iPrd>=5 && iPrd<=9) 
										{
											Grp="3-2";
										}
										else if(iPrd>=11 && iPrd<=13) 
										{
											Grp="4-2";
										}
										else if(iPrd==16) 
										{
											Grp="5-2-2";
										}
										else if(iPrd==22) 
										{
											Grp="11-2";
										}
										else if(iPrd==23) 
										{
											Grp="12-2";
										}
										break;
									}
								}
								if(Grp.Length>0) 
								{
									// The old number is put back before Dbs_Sav_Frm runs, so the
									// changed number is not written for these values.
									Text1[1].Text=Red;
								}
							}

							string errorMessage;
							// Dbs_Sav_Frm writes the form's fields to ThsFle within the same
							// transaction and updates LstRcd.
							ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, "", out errorMessage);

							// Attachments stay keyed to the existing record number from Text1[0].
							_dropMan.UpdateAttachments(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
							_dropMan.Save(transaction);

							transaction.Commit();
						}
					}
					catch(NorveTor.SQL.Exceptions.SQLException sqlEx)
					{
						ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
						goto Unload_Save;
					}

					// The message is shown only after a successful commit and points the user to
					// the option in Grp.
					if(Grp.Length>0) 
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Your change to the Transaction# will not be saved. To change the Transaction#, go to option " + Grp + " or click the 'Go to Source' button on this screen.");
					}
					
					Changes=0;
				}
			}

			// This point is reached after a successful save on either path, or at once when there
			// were no changes; both clear the form.
			Mnu_New_Click(Mnu_New, new System.EventArgs());
			if(Txt==0) 
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[1]);
			}
			// Every abort jumps here, which skips the form clearing so the user's entry stays on
			// screen.
			Unload_Save:
			System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
		
		} // end using
	}
	#endregion
	
	/// <summary>
	/// Users blocked by Sec_Msg stop here. New records also need GL source 3 permission when source
	/// security applies, plus a posting-date confirmation. The flag set here stops Save1_3 from
	/// showing that confirmation a second time.
	/// </summary>
	public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
	{
		if( ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) {
			return;
		}

		if ((Text1[0].Text.Length == 0))
		{
            if (ZalriRix.DataAccess.GLSourceSecurity.UserSubjectToGLSourceSecurity && !ZalriRix.DataAccess.GLSourceSecurity.UserGLSourceAccessList.Contains(3))
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need GL Transaction Source Security permission to save new records in 1-3 Ledger Transactions in this company.");
                return;
            }

			modblnPostingDateWarningDisplayed = true;
			System.Windows.Forms.Control FcstCtl=Text1[2];
			int result = ZalriRix.MasterBuilder.UserMessages.MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref FcstCtl);
			if (result == -1)
			{
				return;
			}
		}
		Save1_3();
	}
	
		/// <summary>
		/// Saves the form under the template key "M1M3", the same key Mnu_Template_Click loads
		/// from.
		/// </summary>
		public void Mnu_SaveTmpl_Click(Object eventSender, EventArgs eventArgs)
	{
		ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sve_Tmp(this, "M1M3");
	}
	/// <summary>
	/// Delegates to the second element of the Btn_View control array.
	/// </summary>
	public void Mnu_Source_Click(Object eventSender, EventArgs eventArgs)
	{
		Btn_View_Click(Btn_View[1], eventArgs);
	}
	
		/// <summary>
		/// The Templates form returns the chosen template in DlgTxt, and an empty result loads
		/// nothing. Loading updates Changes, refreshes the note and reassigns attachment ownership;
		/// the menu item is disabled once NumTmpl is 0.
		/// </summary>
		public void Mnu_Template_Click(Object eventSender, EventArgs eventArgs)
	{
	
		GlobalConstants.TmpltFrm="M1M3" ;
		ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
		if(GlobalConstants.DlgTxt.Length>0) 
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Tmp(this, "M1M3", GlobalConstants.DlgTxt, ref Changes);
            DisplayImportantNote("");
            _dropMan.UpdateParentOwner(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text);
            

		}
		if(GlobalConstants.NumTmpl==0) {
			Mnu_Template.Enabled=false;
		}
	}
	
		/// <summary>
		/// While the grid's Text2 editor is active, undo goes through Grd_Ctl; for any other
		/// control, Ctrl+Z is sent as keystrokes.
		/// </summary>
		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
	{
		if( this.ActiveControl.Name.ToUpper() == "TEXT2") {
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
		}
		else
			{
			System.Windows.Forms.SendKeys.Send("^Z") ;
		}
	}
	
		/// <summary>
		/// Only new records, with record number 0, may be reversed. Because CheckStateChanged also
		/// routes here, the programmatic uncheck re-enters this method but then fails the check and
		/// does nothing.
		/// </summary>
		private void Reverse_Click(System.Object eventSender, System.EventArgs eventArgs)
	{
		if(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) > 0  && Reverse.CheckState!=System.Windows.Forms.CheckState.Unchecked)
		{			
			ZalriRix.Messaging.MBMessageBox.mbMsgBox("Only new transactions can be reversed!");
			Reverse.CheckState=System.Windows.Forms.CheckState.Unchecked;
		}
	}

	
	private void Reverse_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
	{
		Reverse_Click(eventSender, eventArgs);
	}


	/// <summary>
	/// Enter moves focus onward by sending Tab, and a key character of 0 is marked handled.
	/// </summary>
	private void Reverse_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
	{
		int KeyDbl=eventArgs.KeyChar;
	    if(KeyDbl == (int)Keys.Return) {
			System.Windows.Forms.SendKeys.Send("{TAB}");
	    }
		
	    if(KeyDbl == 0) {
			eventArgs.Handled = true;
	    }
		
	    eventArgs.KeyChar= (char)KeyDbl;
	}

	#endregion
	
	#region Text1_1...40
	
	/// <summary>
	/// The index of the sender in the Text1 array picks the action. Index 8 refreshes whether the
	/// 1099 amount is editable, and index 15 checks Check1 when its numeric value is positive and
	/// unchecks it otherwise.
	/// </summary>
	private void Text1_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
	{
        int Index;
	    object[] tempArray=Text1;
		Index = System.Array.IndexOf(tempArray, eventSender);
	    switch (Index) {
			case 8:
                this.SetIs1099AmountEditable();
				break;
			case 15:
				if(ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[15].Text)>0) {
					Check1.CheckState=System.Windows.Forms.CheckState.Checked;
				}
				else {
					Check1.CheckState=System.Windows.Forms.CheckState.Unchecked;
				}
				break;
		}
	}
	
	/// <summary>
	/// Frm_Txt_Gfc takes Changes by reference and the posted-record edit permission. An empty 1099
	/// field is prefilled with the expected amount only when the source may be a vendor payment and
	/// the field is not editable.
	/// </summary>
	private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
	{
	    int Index;
	    LstFcs=0;
		object[] tempArray=Text1;
		Index = System.Array.IndexOf(tempArray, eventSender);
	    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(tempArray, eventSender)], this._userCanEditPostedRecord);
        
        bool canEdit1099;
        
        if (Index == 22 && Text1[22].Text.Length == 0 && IsTransactionSourcePossibleVendorPayment(out canEdit1099) && !canEdit1099)
        {
            Text1[22].Text = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(Expected1099Amount());
        }
	}

	#endregion
}
}
#endregion
#endregion Module_GL/TfrmLgrTrn
