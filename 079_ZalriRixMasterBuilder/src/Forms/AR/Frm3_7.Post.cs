/*
 * Posts a progress-billing application from this form into accounts receivable and the general
 * ledger. Post runs a chain of checks: the record is unchanged since display, the form fields, the
 * posting period, the grid, custom fields, recalculated totals, and the income account and
 * subaccount. Any failure jumps to BailOut, which only restores the cursor. It then builds a
 * tab-delimited ledger grid whose rows differ by product edition, and asks the PostBilling screen
 * for an invoice number. In one transaction it writes the ledger header and rows, the acrinv
 * invoice, its arivln lines and, for Enterprise, artxdt tax rows. A second transaction then marks
 * the aiafrm record with status 3 and the ledger record number, and the form is reset through
 * Mnu_New_Click.
 */
using System;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.AR {

	internal partial class Frm3_7 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {

		/// <summary>
		/// Takes an open connection, and every database write goes through transactions begun on
		/// it. Field values are read from the Text1 control array by index, and the same index is
		/// read again at each use rather than cached, so moving a control to a new index means
		/// changing every read of it.
		/// </summary>
		private void Post(NorveTor.SQL.Connection connection)
		{
			string Ncf = string.Empty;
			string Ncb = string.Empty;
			decimal TotRet = 0M;
			int Xit = 0;
			string Xrt = string.Empty;
			string Xjt = string.Empty;
			string Xst = string.Empty;
			string Dsc = string.Empty;
			decimal CurRet = 0M;
			decimal PrvRet = 0M;
			string Tt = string.Empty;
			string Txt = string.Empty;
			string Ntx = string.Empty;
			string Sta = string.Empty;
			string Stp = string.Empty;
			string Qts = string.Empty;
			decimal CurTax = 0M;
			int Itl = 0;
			int LgrYr = 0;
			string Xdt = string.Empty;
			string Opr = string.Empty;
			string Yrs = string.Empty;
			decimal FrmFilTot = 0M;
			decimal FrmTax = 0M;
			decimal FrmRet = 0M;
			decimal FrmRen = 0M;
			decimal FrmNet = 0M;
			int Yr = 0;
			int Pt = 0;
			string XApp = string.Empty;
			string XIvN = string.Empty;
			string xstrGridString = string.Empty;
			decimal CurAct = 0M, XJobNum = 0M, XIncAct = 0M, XSubAct = 0M, NetBil = 0M;
			decimal RecNum = 0M;
			// The wait cursor set here is put back to the default on every exit path: the early
			// return after a status-only post, the return after a database error there, the return
			// after the form reset, and the BailOut label.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// Text1[0] holds the aiafrm record number. When it parses to zero, no record is loaded
			// and the method drops straight to BailOut.
			RecNum = Str_Num_Val(Text1[0].Text);
			if (RecNum != 0)
			{
				System.Collections.Generic.Dictionary<string, decimal> temp_Dictionary = new System.Collections.Generic.Dictionary<string, decimal>();
				// invoiceTotalAtRecordDisplay is passed as the expected invttl value.
				// FieldValueHasChanged compares it with the aiafrm row keyed by RecNum, and a
				// difference blocks posting.
				temp_Dictionary.Add("invttl", invoiceTotalAtRecordDisplay);
				if (ZalriRix.DataAccess.MiddleMan.FieldValueHasChanged(connection, temp_Dictionary, "aiafrm", RecNum))
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post. This invoice has been changed by another user. You need to first recall this record before posting.");
					// After the refusal, Changes is set to 0 and posting ends through BailOut.
					Changes = 0;
				}
				else
				{
					// A zero result from Frm_Vfy_Txt for this form and record stops posting.
					if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, RecNum) != 0)
					{
						// The toolbar supplies the period and fiscal year. They feed the ledger
						// header, the invoice's actper and postyr, the period-0 archive check and
						// the date-mismatch alert.
						mbToolBar1.GetPeriodAndYearFromButton(out Pt, out Yr);
						System.Windows.Forms.Control dateControl = Text1[11];
						// Pst_Msg receives the period, the year and the date control Text1[11] by
						// reference. A result of -1 ends posting.
						if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Pst_Msg(Pt, Yr, ref dateControl) != -1)
						{
							// Dbs_Grd_Vld must return 0 for Grid1 for the checks to go on.
							if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0) == 0)
							{
								string missingTableDotField = string.Empty;

								// Custom field data for this record is loaded only when nothing
								// has been populated yet, so the checks below have values to test.
								if (_udfMan.UDFData.Count == 0)
									_udfMan.Populate(ThsFle, Str_Num_Val(Text1[0].Text));
								if (_udfMan.UDFData.Count > 0)
								{
									// When the embedded custom-field panel is showing, its
									// controls are verified with focus moved to the panel and then
									// back to the form. Otherwise the entries held in _udfMan are
									// checked, and an invalid one opens the shared
									// UserDefinedFields screen flagged with HasInvalidEntry.
									if (customFields != null && customFields.Visible)
									{
										customFields.Focus();

										if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(customFields, Str_Num_Val(Text1[0].Text)) == 0)
											goto BailOut;

										this.Focus();
									}
									else
									{
										if (!ZalriRix.MasterBuilder.UIManagement.FormManager.IsValidCustomFieldEntries(_udfMan))
										{
											ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
											ShowCustomFieldsScreen(false, true);
											goto BailOut;
										}
									}
								}
								// HasUDFRequiredFields reports a missing required field as a
								// table.field string. It is handed to whichever custom-field view
								// is in use, so focus can land on that field before posting stops.
								if (!ZalriRix.MasterBuilder.UIManagement.FormManager.HasUDFRequiredFields(_udfMan, Str_Num_Val(Text1[0].Text), out missingTableDotField))
								{
									if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
									{
										customFields.MissingTableDotField = missingTableDotField;
										customFields.Focus();
										customFields.SetFocusToMissingRequiredField();
									}
									else
									{
										ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = missingTableDotField;
										ShowCustomFieldsScreen(false, true);
									}
									goto BailOut;
								}
								//now check the grid columns to see that nothing changed
								ZalriRix.MasterBuilder.UIManagement.GridManager.GridColumnValues gridColumnValues = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(Grid1, 1, 0, AmountCols);
								// GrdCmp2 holds earlier values of the amount columns. If the
								// current Grid1 values in AmountCols differ from it, the user is
								// told to recalculate and posting stops.
								if (!ZalriRix.MasterBuilder.UIManagement.GridManager.IsSameGridColumnValues(gridColumnValues, GrdCmp2))
								{
									ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Changes have been made to the grid. You need to recalculate before saving!");
									goto BailOut;
								}
								// Vfy_Grd_Ttl is given the total in Text1[24] and LstClc, and only
								// a result of 0 continues.
								if (Vfy_Grd_Ttl(Str_Num_Val(Text1[24].Text), LstClc) == 0)
								{
									// GlobalConstants.JobAct is set to the job number from
									// Text1[7] before the account checks, making it visible to
									// shared code outside this form.
									GlobalConstants.JobAct = Str_Num_Val(Text1[7].Text).ToString();
									string[] acc = new string[5];
									// Text1[15] is the account the messages call the Income
									// Account. It must be non-zero, exist in lgract and not be
									// inactive, and each failure has its own message.
									if (Str_Num_Val(Text1[15].Text) == 0)
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post invoice. Missing Income Account! Go to the menu (Options - Setup) and select a valid account.");
										goto BailOut;
									}
									if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "lgract", Str_Num_Val(Text1[15].Text).ToString(), "recnum"))
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post invoice. The Income Account is not valid. Go to the menu (Options - Setup) and select a valid account.");
										goto BailOut;
									}
									if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgract", Str_Num_Val(Text1[15].Text).ToString(), "recnum"))
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post invoice. The Income Account is inactive. Go to the menu (Options - Setup) and select a valid account.");
										goto BailOut;
									}
									// The subact field of the income account's lgract row is read
									// as a number. A value above 0 means Text1[16] must not be
									// empty.
									int subAct = (int)Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgract", "subact", Str_Num_Val(Text1[15].Text).ToString()));
									if (subAct > 0 && Text1[16].Text == "")
									{
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post invoice. The Income Account requires a Subaccount. Go to the menu (Options - Setup) and select a valid subaccount.");
										goto BailOut;
									}
									// A positive subaccount is looked up in lgrsub by the pair
									// recnum and ctract, so it must belong to the chosen income
									// account, and it must not be inactive.
									if (Str_Num_Val(Text1[16].Text) > 0)
									{
										System.Collections.Generic.Dictionary<string, string> temp_Dictionary2 = new System.Collections.Generic.Dictionary<string, string>();
										temp_Dictionary2.Add("recnum", Str_Num_Val(Text1[16].Text).ToString());
										temp_Dictionary2.Add("ctract", Str_Num_Val(Text1[15].Text).ToString());
										if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "lgrsub", temp_Dictionary2))
										{
											ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post invoice. The Subaccount is not valid. Go to the menu (Options - Setup) and select a valid subaccount.");
											goto BailOut;
										}
										if (ZalriRix.DataAccess.MiddleMan.RecordIsInactive(connection, "lgrsub", temp_Dictionary2))
										{
											ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post invoice. The Subaccount is inactive. Go to the menu (Options - Setup) and select a valid subaccount.");
											goto BailOut;
										}
									}
									// FrmNet comes from different controls per edition. Enterprise
									// reads Text1[34] directly, while Standard adds FrmRet
									// (Text1[67]) to Text1[70]. For example, Text1[70] = 1000 and
									// Text1[67] = 100 give FrmNet = 1100 in Standard.
									FrmFilTot = Str_Num_Val(Text1[43].Text);
									FrmRet = Str_Num_Val(Text1[67].Text);
									if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
										FrmNet = Str_Num_Val(Text1[34].Text);
									else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
										FrmNet = Str_Num_Val(Text1[70].Text) + FrmRet;
									decimal FloatMax;
									// Text1[28] must be non-zero. With zero, the user is told no
									// billing amount was found and control falls through to
									// BailOut.
									FloatMax = Str_Num_Val(Text1[28].Text);
									if (Math.Abs(FloatMax) == 0)
										ZalriRix.Messaging.MBMessageBox.mbMsgBox("No billing amount found!", 64);
									else
									{
										// A zero FrmNet with a non-zero Text1[28] leads to the
										// retention (holdback in Standard) question. Unless the
										// answer is mbNo, only the aiafrm status is set to 3, and
										// no invoice or ledger entry is written.
										if (Math.Abs(FrmNet) == 0)
										{
											string tmp = "retention";
											if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
												tmp = "holdback";
											if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("This application contains no billing amount; it only adjusts " + tmp + ". Posting this application allows you to create the Next application; however, no invoice or ledger transaction is created." + "\n\nDo you want to post this application?", 36) != MBMessageBox.mbNo)
											{
												// Sta lists field names and Stp the matching values,
												// both tab-separated in the same order. Here Stp has
												// nothing after its tab for lgrrec.
												Sta = "status" + "\t" + "lgrrec";
												Stp = "3" + "\t";
												try
												{
													using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
													{
														ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "aiafrm", Sta, Stp, Str_Num_Val(Text1[0].Text).ToString(), "recnum", false);
														transaction.Commit();
													}
												}
												catch (NorveTor.SQL.Exceptions.SQLException ex)
												{
													// On a database error the uncommitted status change
													// is dropped with the transaction, the error is
													// logged and shown, and the form is left as it is.
													Sage.Diagnostics.Log.Exception(ex);
													ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
													System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
													return;
												}
												System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
												// After the status update the form is cleared
												// through the New menu handler, the same reset used
												// after a full posting.
												Mnu_New_Click(Mnu_New, new System.EventArgs());
												return;
											}
										}
										else
										{
											System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
											// InvNum_3_7 is emptied before PostBilling opens, and
											// RecNum_3_7 carries the record number to it. An
											// invoice number present afterwards is the only signal
											// to go on; an empty one ends at BailOut.
											GlobalConstants.InvNum_3_7 = "";
											GlobalConstants.RecNum_3_7 = Str_Num_Val(Text1[0].Text); //record number
											ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.AR.PostBilling.DefInstance, 1);
											if (GlobalConstants.InvNum_3_7.Length != 0)
											{
												System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
												XApp = "Progress Billing# " + Text1[4].Text.Trim();
												//Do GL transactions
												if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "LgrAct", ZalriRix.BusinessLogic.LedgerProps.LgrDed[1].ToString(), "recnum"))
												{
													ZalriRix.Messaging.MBMessageBox.mbMsgBox("Posting account " + ZalriRix.BusinessLogic.LedgerProps.LgrDed[1].ToString() + " is designated in Ledger Setup but not found in the chart of accounts!");
												}
												else
												{
													CurAct = ZalriRix.BusinessLogic.LedgerProps.LgrDed[1];
													XJobNum = Str_Num_Val(Text1[7].Text);
													XIncAct = Str_Num_Val(Text1[15].Text);
													XSubAct = Str_Num_Val(Text1[16].Text);
													decimal Tax = 0M;
													if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
														Tax = Str_Num_Val(Text1[29].Text);
													else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
														Tax = Str_Num_Val(Text1[69].Text);
													// NetBil is FrmNet less Tax, with Tax read from
													// Text1[29] for Enterprise or Text1[69] for
													// Standard. Continuing the example, Tax = 50 gives
													// NetBil = 1100 - 50 = 1050.
													NetBil = FrmNet - Tax;
													// Each grid row is a description, an account, a
													// subaccount or job number, a fourth and a fifth
													// amount field, ending in \r. This income row puts
													// NetBil in the fifth field. xstrGridString is empty
													// here, so xstrInvGrid copies exactly this row for
													// appending later.
													xstrGridString = xstrGridString + XApp + "\t" + XIncAct.ToString() + "\t" + XSubAct.ToString() + "\t" + "\t" + NetBil.ToString() + "\r";
													string xstrWith = string.Empty;
													string xstrInvGrid = xstrGridString;
													// Standard puts FrmNet - FrmRet in the fourth field
													// of the LgrDed[1] row, plus a Holdback row carrying
													// FrmRet in the fourth field. In the example that is
													// 1000 plus 100, matching the 1050 income and 50 tax
													// in the fifth fields. Enterprise puts the whole
													// FrmNet on the LgrDed[1] row.
													if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
													{
														if (FrmRet != 0)
														{
															// The holdback account is the ar_hld field of
															// lgrset. A false result from VerifyPostingAccount
															// stops posting before the Holdback row is built.
															decimal HoldbackLiabilityAct = Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgrset", "ar_hld", "", ""));
															if (!ZalriRix.BusinessLogic.GL.VerifyPostingAccount(connection, HoldbackLiabilityAct, 0, "Holdback Due", "holdback amount"))
																goto BailOut;
															xstrWith = "Holdback" + "\t" + HoldbackLiabilityAct.ToString() + "\t\t" + FrmRet.ToString() + "\t\r";
														}
														//do the sales account with amount - retention
														xstrGridString = XApp + "\t" + CurAct.ToString() + "\t" + XJobNum.ToString() + "\t" + (FrmNet - FrmRet).ToString() + "\t\t\r";
													}
													else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
														xstrGridString = XApp + "\t" + CurAct.ToString() + "\t" + XJobNum.ToString() + "\t" + FrmNet.ToString() + "\t\t\r";
													// The rows end up in this order: the LgrDed[1] row,
													// then the optional Holdback row, then the income
													// row, then any tax rows appended below.
													if (xstrWith.Length > 0)
														xstrGridString = xstrGridString + xstrWith;
													xstrGridString = xstrGridString + xstrInvGrid;
													// Tax rows are added only for a non-zero Tax.
													// Enterprise posts one Sales Tax row to LgrDed[8],
													// while Standard posts PST and GST/HST rows only
													// when IsCanadaAddress accepts the job's state_
													// value.
													if (Math.Abs(Tax) > 0)
													{
														if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
														{
															if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "LgrAct", ZalriRix.BusinessLogic.LedgerProps.LgrDed[8].ToString(), "recnum"))
															{
																ZalriRix.Messaging.MBMessageBox.mbMsgBox("Posting account " + ZalriRix.BusinessLogic.LedgerProps.LgrDed[8].ToString() + " is designated in Ledger Setup but not found in the chart of accounts!");
																goto BailOut;
															}
															// When the tax account LgrDed[8] has a subact value
															// other than 0, its row needs a subaccount taken
															// from the tax district text in Text1[14]. If lgrsub
															// has no such row under LgrDed[8],
															// AddTaxDistrictSubaccount is asked to create it,
															// and a false result stops posting.
															Xit = (int)Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgract", "subact", ZalriRix.BusinessLogic.LedgerProps.LgrDed[8].ToString()));
															if (Xit != 0)
															{
																Txt = Text1[14].Text;
																// Ntx is what Str_Nxt_Str takes from Txt with a
																// space as separator, and Qts is the rest of Txt
																// from its third character on.
																Ntx = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Txt, " ");
																Qts = Txt.Substring(2);
																System.Collections.Generic.Dictionary<string, string> subaccountKeys = new System.Collections.Generic.Dictionary<string, string>();
																subaccountKeys.Add("recnum", Ntx);
																subaccountKeys.Add("ctract", ZalriRix.BusinessLogic.LedgerProps.LgrDed[8].ToString());
																if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "lgrsub", subaccountKeys))
																{
																	//Need to add a Subaccont
																	if (!ZalriRix.MasterBuilder.Posting.LedgerProcessor.AddTaxDistrictSubaccount(Ntx, Qts, ZalriRix.BusinessLogic.LedgerProps.LgrDed[8].ToString()))
																		goto BailOut;
																}
																xstrGridString = xstrGridString + "Sales Tax" + "\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[8].ToString() + "\t" + Ntx + "\t\t" + Tax.ToString() + "\r";
															}
															else
															{
																xstrGridString = xstrGridString + "Sales Tax" + "\t" + ZalriRix.BusinessLogic.LedgerProps.LgrDed[8].ToString() + "\t\t\t" + Tax.ToString() + "\r";
															}
														}
														else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
														{
															// The province is the state_ field of the actrec row
															// keyed by the job number in Text1[7].
															string province = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actrec", "state_", Str_Num_Val(Text1[7].Text).ToString(), "recnum");
															if (ZalriRix.StringUtilities.MBString.IsCanadaAddress(province))
															{
																decimal pstGLAccount = 0, gstGLAccount = 0;

																int TaxCodeId = ZalriRix.BusinessLogic.CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, province);
																// The ca_tax lookup returns the PST and GST account
																// fields as one tab-separated string. Str_Nxt_Stx
																// takes the first, and the remainder is the second;
																// an empty result leaves both accounts at 0.
																string tmpStr = ZalriRix.DataAccess.MiddleMan.GetField(connection, "ca_tax", "ptclac,gtclac", TaxCodeId.ToString());
																if (tmpStr.Length > 0)
																{
																	pstGLAccount = Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref tmpStr, "\t"));
																	gstGLAccount = Str_Num_Val(tmpStr);
																}
																decimal pstCollectedAmount = Str_Num_Val(Text1[54].Text);
																// GST and HST collected share one row, with amount
																// Text1[59] + Text1[64], for example 30 + 0 = 30. An
																// account is verified only when its amount is
																// non-zero, so a zero amount writes no row and needs
																// no account.
																decimal gstHstCollectedAmount = Str_Num_Val(Text1[59].Text) + Str_Num_Val(Text1[64].Text);
																if ((pstCollectedAmount != 0 && !ZalriRix.BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(connection, province, pstGLAccount, ZalriRix.BusinessLogic.GL.CanadaSalesTaxPostingAccountType.PST))
																	|| (gstHstCollectedAmount != 0 && !ZalriRix.BusinessLogic.GL.VerifyCanadaSalesTaxPostingAccount(connection, province, gstGLAccount, ZalriRix.BusinessLogic.GL.CanadaSalesTaxPostingAccountType.GST)))
																	goto BailOut;

																if (pstCollectedAmount != 0)
																	xstrGridString += "PST Collected" + "\t" + pstGLAccount.ToString() + "\t\t\t" + pstCollectedAmount.ToString() + "\r";
																if (gstHstCollectedAmount != 0)
																	xstrGridString += "GST/HST Collected" + "\t" + gstGLAccount.ToString() + "\t\t\t" + gstHstCollectedAmount.ToString() + "\r";
															}
														}
													}
													//Get Invoice NUmber
													XIvN = GlobalConstants.InvNum_3_7;
													if (XIvN.Length > 0)
													{
														//Tell the user how this will turn out if they proceed
														Ncf = "Reminder: An A/R invoice will be created:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Invoice#:   " + XIvN + GlobalConstants.CrtLnf + "Date:   " + Text1[11].Text + GlobalConstants.CrtLnf + "Period:   " + Pt + GlobalConstants.CrtLnf + "Fiscal Year:   " + Yr + GlobalConstants.CrtLnf + "Amount:   " + Text1[34].Text + GlobalConstants.CrtLnf + ((Math.Abs(FrmTax) > 0) ? ("Sales Tax:   " + Text1[29].Text + GlobalConstants.CrtLnf) : "") + GlobalConstants.CrtLnf + "Do you want to continue?";
														Xit = ZalriRix.Messaging.MBMessageBox.mbMsgBox(Ncf, 36);
														// Only a result of 6 goes on to write. Any other
														// answer skips all writing and still reaches the
														// form reset below.
														if (Xit == 6)
														{

															//Ready to write for everyone else
															if (Pt == 0 && ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Archive_Warning())
																goto BailOut;
															// Xrt is the ledger header as tab-separated
															// field/value pairs. arcrec is added only when Itl
															// is -1.
															Xrt = "trnnum" + "\t" + XIvN + "\t";
															Xrt = Xrt + "trndte" + "\t" + Text1[11].Text + "\t";
															Xrt = Xrt + "dscrpt" + "\t" + "Progress Billing# " + Text1[4].Text.Trim() + "\t";
															Xrt = Xrt + "status" + "\t" + "1" + "\t";
															Xrt = Xrt + "srcnum" + "\t" + "7" + "\t";
															Xrt = Xrt + "actprd" + "\t" + Pt + "\t";
															Xrt = Xrt + "postyr" + "\t" + Yr + "\t";
															Xrt = Xrt + "entdte" + "\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\t";
															Xrt = Xrt + "ntetxt" + "\t" + Text1[33].Text + "\t";
															Xrt = Xrt + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";
															if (Itl == -1)
																Xrt = Xrt + "arcrec" + "\t" + Ncb + "\t";
															decimal lgrrec = 0M;
															try
															{
																using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
																{
																	string xLedgerHeaderKey = string.Empty;
																	// Dbs_Lgr_Rcd inserts the header, returns TotRet,
																	// sets lgrrec and yields the key Dbs_Lgr_Grd needs
																	// to attach the grid rows. lgrrec is later stored on
																	// the invoice and on aiafrm, so these calls must
																	// come first.
																	TotRet = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, Xrt, ref lgrrec, out xLedgerHeaderKey);
																	ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, xLedgerHeaderKey, xstrGridString, TotRet, Pt, Yr, ZalriRix.BusinessLogic.LedgerProps.LgrDed);
																	//Write AR invoice record
																	System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo> insertValues = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invnum", XIvN));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invdte", Text1[11].Text));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("jobnum", Str_Num_Val(Text1[7].Text).ToString()));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("phsnum", Str_Num_Val(Text1[30].Text).ToString()));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", "Progress Billing# " + Text1[4].Text.Trim()));
																	if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("taxdst", Str_Num_Val(Text1[14].Text).ToString()));
																	Tt = Text1[11].Text;
																	// duedte and dscdte are read from the job's actrec
																	// row as a tab-separated pair. The loop leaves the
																	// last pair read in Xst and Dsc, which Dte_New_Trm
																	// applies to the invoice date Tt. If nothing comes
																	// back, both stay empty strings.
																	Xjt = ZalriRix.DataAccess.MiddleMan.GetField(transaction, "actrec", "duedte,dscdte", Str_Num_Val(Text1[7].Text).ToString(), "recnum");
																	while (Xjt.Length > 0)
																	{
																		Xst = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Xjt, "\t");
																		Dsc = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref Xjt, "\t");
																	}
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("duedte", ZalriRix.DateUtilities.MBDate.Dte_New_Trm(Tt, Xst)));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("dscdte", ZalriRix.DateUtilities.MBDate.Dte_New_Trm(Tt, Dsc)));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invtyp", "1"));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("status", "1"));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("usrdf1", Text1[17].Text));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("usrdf2", Text1[18].Text));
																	if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
																	{
																		// For Enterprise, retain is FrmFilTot (Text1[43])
																		// minus Text1[39], and invnet is FrmNet less that
																		// amount. For example, 5000 - 4500 gives retain 500,
																		// and FrmNet 5500 then gives invnet 5000.
																		FrmRen = FrmFilTot - Str_Num_Val(Text1[39].Text);
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("retain", FrmRen.ToString()));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("slstax", Tax.ToString()));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invttl", Text1[34].Text.ToString()));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invbal", Text1[34].Text.ToString()));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invnet", (FrmNet - FrmRen).ToString()));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("taxabl", Text1[31].Text));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("nontax", Text1[32].Text));
																	}
																	else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
																	{
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("slstax", Tax.ToString()));
																		// Standard stores Text1[70] as total, balance and
																		// net alike. Holdback is kept apart in hldamt and
																		// hldrem below.
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invttl", Text1[70].Text.ToString()));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invbal", Text1[70].Text.ToString()));
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invnet", Text1[70].Text.ToString()));
																	}
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("actper", Pt.ToString()));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("lgrrec", lgrrec.ToString()));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("entdte", ZalriRix.DateUtilities.MBDate.CurDte()));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("usrnme", GlobalConstants.CurUsr));
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("ntetxt", Text1[33].Text));
																	if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
																	{
																		// subttl is Text1[68] + Text1[67], and invamt is
																		// Text1[68] formatted as currency.
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("subttl",
																			(Str_Num_Val(Text1[68].Text) + Str_Num_Val(Text1[67].Text)).ToString())); //invoice total
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hldamt", Text1[67].Text)); //holdback amount
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hldrem", Text1[67].Text)); //remaining holdback

																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("pstsbj", Text1[53].Text)); //PST subject
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("pstamt", Text1[54].Text)); //PST Amount
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("gstsbj", Text1[58].Text)); //subtotal net of holdback
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("gstamt", Text1[59].Text)); //GST only amount
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hstsbj", Text1[63].Text)); //HST subject
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hstamt", Text1[64].Text)); //HST amount
																		insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("invamt", Str_Fmt_Cur(Str_Num_Val(Text1[68].Text)))); //Expected invoice amount, exclusive of sales tax
																	}
																	insertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("postyr", Yr.ToString()));
																	string tmp = string.Empty;
																	// AddNewParentRecord returns the new acrinv record
																	// number. Through tmp it also returns the reference
																	// that every child row stores in _idref, while Xdt,
																	// the number as text, goes into each child's recnum.
																	decimal acrrec = ZalriRix.DataAccess.MiddleMan.AddNewParentRecord(transaction, "acrinv", insertValues, out tmp);
																	Xdt = acrrec.ToString();
																	int origNextRecnum = 0;
																	if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
																	{
																		//Write a record for retainage
																		if (Str_Num_Val(Text1[32].Text) != 0)
																		{
																			System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo> childInsertValues = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
																			origNextRecnum++;
																			// The amount's sign goes into linqty as 1 or -1,
																			// linprc holds its absolute value and extprc the
																			// control text as is. So Text1[32] = -200 gives
																			// linqty -1, linprc 200 and extprc -200.
																			if (Str_Num_Val(Text1[32].Text) > 0)
																				Opr = "1";
																			else
																				Opr = "-1";
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", tmp));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", Xdt));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linnum", origNextRecnum.ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", "Progress Billing# " + Text1[4].Text.Trim()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linqty", Opr));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linprc", Math.Abs((double)Str_Num_Val(Text1[32].Text)).ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("extprc", Text1[32].Text));
																			// The Text1[32] line is marked N here and the
																			// Text1[31] line Y below, the same two controls
																			// written to nontax and taxabl on the invoice.
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("taxabl", "N"));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("lgract", Str_Num_Val(Text1[15].Text).ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("subact", Str_Num_Val(Text1[16].Text).ToString()));
																			ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "arivln", childInsertValues);
																		}
																		//Write a record for sales
																		if (Str_Num_Val(Text1[31].Text) != 0)
																		{
																			System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo> childInsertValues = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
																			origNextRecnum++;
																			if (Str_Num_Val(Text1[31].Text) > 0)
																				Opr = "1";
																			else
																				Opr = "-1";
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", tmp));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", Xdt));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linnum", origNextRecnum.ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", "Progress Billing# " + Text1[4].Text.Trim()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linqty", Opr));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linprc", Math.Abs((double)Str_Num_Val(Text1[31].Text)).ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("extprc", Text1[31].Text));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("taxabl", "Y"));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("lgract", Str_Num_Val(Text1[15].Text).ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("subact", Str_Num_Val(Text1[16].Text).ToString()));
																			ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "arivln", childInsertValues);
																		}
																	}
																	else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
																	{
																		//Standard arivln write
																		System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo> childInsertValues = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
																		origNextRecnum++;
																		// Standard writes a single line whose amount is
																		// Text1[68] + Text1[67], signed through linqty in
																		// the same way as the Enterprise lines.
																		if ((Str_Num_Val(Text1[68].Text) + Str_Num_Val(Text1[67].Text)) > 0) //sbjtot + hldamt
																			Opr = "1";
																		else
																			Opr = "-1";
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", tmp));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", Xdt));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linnum", origNextRecnum.ToString()));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", "Progress Billing# " + Text1[4].Text.Trim()));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linqty", Opr));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("linprc", (Math.Abs(Str_Num_Val(Text1[68].Text) + Str_Num_Val(Text1[67].Text))).ToString()));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("extprc", (Str_Num_Val(Text1[68].Text) + Str_Num_Val(Text1[67].Text)).ToString()));

																		// hldrte is Text1[67] as a percentage of the line
																		// amount, rounded to two places: 100 / (1000 + 100)
																		// * 100 = 9.09. A result below 0 or above 100, which
																		// can happen when the two amounts have opposite
																		// signs, is stored as 0.
																		decimal hldrte = Math.Round((Str_Num_Val(Text1[67].Text) / (Str_Num_Val(Text1[68].Text) + Str_Num_Val(Text1[67].Text))) * 100, 2); 
																		if (hldrte < 0 || hldrte > 100)
																			hldrte = 0;
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hldrte", hldrte.ToString()));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hldamt", Str_Num_Val(Text1[67].Text).ToString()));

																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("bllamt", Str_Num_Val(Text1[68].Text).ToString()));

																		// Each of GST, PST and HST is marked Y with its
																		// amount only when its subject control (Text1[58],
																		// Text1[53], Text1[63]) is non-zero; otherwise those
																		// fields are left out of the row.
																		if (Str_Num_Val(Text1[58].Text) != 0)
																		{
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("gstsbj", "Y"));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("gstamt", Str_Num_Val(Text1[59].Text).ToString()));
																		}

																		if (Str_Num_Val(Text1[53].Text) != 0)
																		{
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("pstsbj", "Y"));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("pstamt", Str_Num_Val(Text1[54].Text).ToString()));
																		}

																		if (Str_Num_Val(Text1[63].Text) != 0)
																		{
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hstsbj", "Y"));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("hstamt", Str_Num_Val(Text1[64].Text).ToString()));
																		}

																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("lgract", Str_Num_Val(Text1[15].Text).ToString()));
																		childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("subact", Str_Num_Val(Text1[16].Text).ToString()));

																		ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "arivln", childInsertValues);
																	}

																	if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Enterprise)
																	{
																		//Writing the aritxdt records
																		CurTax = ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Clc_Stx(transaction, Str_Num_Val(Text1[31].Text), Str_Num_Val(Text1[7].Text), Str_Num_Val(Text1[14].Text), "3-2", LgrYr, CurRet, PrvRet, Pt, Yr);
																		string TaxDtl = GlobalConstants.TaxDtl;
																		// The loop relies on Str_Nxt_Stx shortening TaxDtl
																		// on each pass until it is empty.
																		while (TaxDtl.Length > 0)
																		{
																			System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo> childInsertValues = new System.Collections.Generic.List<ZalriRix.DataAccess.RecordDataInfo>();
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", tmp));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", Xdt.ToString()));
																			string trm = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref TaxDtl, "\r");
																			//Parce individual records
																			decimal txe = Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref trm, "\t"));
																			decimal stx = Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref trm, "\t"));
																			decimal trt = Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref trm, "\t"));
																			decimal tta = Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref trm, "\t"));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("taxent", txe.ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("sbjtax", stx.ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("taxrte", trt.ToString()));
																			childInsertValues.Add(new ZalriRix.DataAccess.RecordDataInfo("taxamt", tta.ToString()));
																			ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "artxdt", childInsertValues);
																		}
																	}
																	//Get Audit Trail once the detail records are in 
																	if (Yrs.Length == 0 || Itl == -1)
																	{
																		// AlertPostDateMismatch is given the period, year
																		// and the date in Text1[11] within this transaction.
																		// When it returns true, an alert pointing at the new
																		// acrinv record is sent inside the same transaction,
																		// so it commits or is dropped together with the
																		// invoice.
																		bool doPostDateMismatchAlert = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(transaction, Pt, Yr, Text1[11].Text);
																		if (doPostDateMismatchAlert)
																		{
																			ZalriRix.ReportManager.ProgramAlertManager.ProgramAlert programAlert = ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
																			programAlert.RecordNumber = acrrec;
																			programAlert.DrillTable = "acrinv";
																			programAlert.TransactionSource = 7;
																			programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
																			programAlert.PostDateMismatch = doPostDateMismatchAlert;
																			programAlert.PostingYear = Yr;
																			programAlert.Period = Pt;
																			programAlert.TransactionDate = Text1[11].Text;
																			ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
																		}
																	}
																	// Everything from the ledger header to the alert
																	// commits together here. An SQLException before this
																	// point leaves the transaction uncommitted and jumps
																	// to BailOut, so aiafrm is not marked.
																	transaction.Commit();
																	// Messages gathered on the transaction are shown
																	// after the commit in a scrollable box, and the
																	// button pressed is not used.
																	if (transaction.HasMessages())
																	{
																		using (ZalriRix.Messaging.ScrollableMessage scrollableMsg = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
																		{
																			scrollableMsg.Show(transaction.CreateConcatenatedMessage(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.vbInformation,
																				ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.vbYesNo, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.vbDefaultButton1);
																		}
																	}
																}
															}
															catch (NorveTor.SQL.Exceptions.SQLException ex)
															{
																Sage.Diagnostics.Log.Exception(ex);
																ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
																goto BailOut;
															}
															// The aiafrm record gets status 3 and the new lgrrec
															// in its own transaction after the invoice has
															// committed. An error here still leaves the
															// committed invoice and ledger entries in place,
															// while aiafrm stays unmarked.
															Sta = "status" + "\t" + "lgrrec";
															Stp = "3" + "\t" + lgrrec.ToString();
															try
															{
																using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
																{
																	ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "aiafrm", Sta, Stp, RecNum.ToString(), "recnum", false);
																	transaction.Commit();
																}
															}
															catch (NorveTor.SQL.Exceptions.SQLException ex)
															{
																Sage.Diagnostics.Log.Exception(ex);
																ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
																goto BailOut;
															}
															ZalriRix.Messaging.MBMessageBox.mbMsgBox("Invoice posting complete!");
														}
													}
													// Reached after a completed posting or after the
													// confirmation is answered with anything other than
													// 6. The form is then cleared for a new entry.
													System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
													Mnu_New_Click(Mnu_New, new System.EventArgs());
													return;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		// Every goto and every failed check without its own return lands here. Only the cursor is
		// restored, and the form's contents stay as they were.
		BailOut: ;
			//validation failures and errors end up here
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
	}
}
