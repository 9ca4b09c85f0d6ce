/*
 * Posts the unit billing shown on this form as an accounts receivable invoice. Post first runs a
 * chain of guard checks: a record is loaded, no other user has changed it, the form and custom
 * fields are valid, and the income and posting accounts exist. Any failure returns early with the
 * default cursor. It then builds a tab- and \r-delimited journal text for the USA or Canada
 * edition and asks the user to confirm. One database transaction writes the ledger entry, the
 * acrinv invoice with its arivln lines, the USA tax detail rows and any post-date alert; a second
 * transaction then marks the untbll billing as posted, and the form is reset.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Sage.Diagnostics;

using ZalriRix.MasterBuilder.CodePort.Controls;

using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Utilities;

using NorveTor.SQL;
using NorveTor.SQL.Exceptions;

using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	using GL = ZalriRix.BusinessLogic.GL;
	partial class Frm3_9: VbxForm
	{
		/// <summary>
		/// Amounts are read from the Text1 control array as numbers through Str_Num_Val. Every
		/// early return restores the default cursor and leaves the form as it is, including a
		/// caught SQLException.
		/// </summary>
		private void Post(Connection connection)
		{
			string Msg_Str = string.Empty;
			decimal Tax_Amt = 0.00m;
			decimal Tax_Txt = 0.00m;
			decimal Tax_Ttl = 0.00m;
			int signchg = 0;
			string Brk_Sbj = string.Empty;
			string Jtx_Dta = string.Empty;
			decimal Nmb_Gen = 0;
			string Att_Ver = string.Empty;

			string lgt_Hld_Str;

			decimal Lgt_Int;
			decimal Lgt_Job;
			decimal Lgt_Ivc;
			decimal Lgt_Ivs;
			decimal Brk_Amt;

			decimal holdbackAmount;
			decimal balanceToBeBilled = 0;
			decimal invoiceTax = 0;

			int subaccountRequired;
			int Sts_Sbt;
			string Ts_Cod;
			string Ts_Num;
			string Ts_Nom;

			string Credit_UvG_Mem;
			string Memory_Str;
			string Ivc_Num;
			int Ryn_Ans;
			string Tmp_Str;
			string New_Dte;
			string Pay_Dte;
			string Sec_Dap = string.Empty;
			string Fst_Dap = string.Empty;
			string lgr_tmp_string = string.Empty;

			decimal retainpct;
			string New_Tax;

			string rmb_flg;
			int fst_prd, fst_yer;

			string tmp_3_8;

			string Frm_Chk;

			decimal Con1;

			Cursor.Current = Cursors.WaitCursor;

			// Con1 is the billing's record number and keys the concurrency check, the form and
			// custom-field validation and the final untbll update, so zero stops before anything
			// else is checked.
			Con1 = Str_Num_Val(Text1[0].Text);

			if (Con1 == 0)
			{
				Cursor.Current = Cursors.Default;
				return;
			}

			{
				var withBlock = new Dictionary<string, decimal>();
				withBlock.Add("invttl", invoiceTotalAtRecordDisplay);
				// Compares the invoice total captured when the record was displayed with the
				// invttl stored for untbll record Con1. A difference means the billing was saved
				// elsewhere in the meantime, so posting is refused until the record is recalled.
				if (MiddleMan.FieldValueHasChanged(connection, withBlock, "untbll", Con1))
				{
					MBMessageBox.mbMsgBox("Unable to post. This invoice has been changed by another user. You need to first recall this record before posting.");

					Changes = 0;
					Cursor.Current = Cursors.Default;
					return;
				}
			}

			// Frm_Vfy_Txt returning zero means a field on this form failed validation.
			if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(this, Con1) == 0)
			{
				Cursor.Current = Cursors.Default;
				return;
			}

			// This period and year feed the posting-message check, the ledger header, the invoice
			// (actper, postyr) and the post-date alert.
			mbToolBar1.GetPeriodAndYearFromButton(out fst_prd, out fst_yer);

			System.Windows.Forms.Control Sgl1 = Text1[11];
			// Either Pst_Msg returning -1 for this period and year against the date control
			// Text1[11], or a non-zero result from validating Grid1, stops the post.
			if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Pst_Msg(fst_prd, fst_yer, ref Sgl1) == -1 || DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
			{
				Cursor.Current = Cursors.Default;
				return;
			}

			// Custom-field values are loaded for this record only when none are held yet, so
			// values already edited on screen are not reloaded over.
			if(_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, Con1);
			}
			if (_udfMan.UDFData.Count > 0)
			{
				// When the custom-field panel is open, its entries are validated in place and
				// focus then returns to this form. Otherwise the stored entries are checked, and
				// an invalid one opens the custom fields screen flagged with the error.
				if (customFields != null && customFields.Visible)
				{
					customFields.Focus();
					if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Vfy_Txt(customFields, Con1) == 0)
					{
						Cursor.Current = Cursors.Default;
						return;
					}
					Focus();
				}
				else
				{
					if (!ZalriRix.MasterBuilder.UIManagement.FormManager.IsValidCustomFieldEntries(_udfMan))
					{
						ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(formLoading: false, quitOnEscape_CustomFormOverload: true);
						Cursor.Current = Cursors.Default;
						return;
					}
				}
			}

			// This runs even when no custom fields were loaded. Frm_Chk receives the table.field
			// of a missing required value, which is handed to whichever custom-field screen shows
			// it.
			if (!ZalriRix.MasterBuilder.UIManagement.FormManager.HasUDFRequiredFields(_udfMan, Con1, out Frm_Chk))
			{
				//--- A required field is missing, display custom field screen
				if(_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.MissingTableDotField = Frm_Chk;
					customFields.Focus();
					customFields.SetFocusToMissingRequiredField();
				}
				else
				{ 
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.MissingTableDotField = Frm_Chk;
					ShowCustomFieldsScreen(formLoading: false, quitOnEscape_CustomFormOverload: true);
				}
				Cursor.Current = Cursors.Default;
				return;
			}

			// Stores the job number from Text1[6] in the shared GlobalConstants.JobAct before any
			// ledger work.
			GlobalConstants.JobAct = Str_Num_Val(Text1[6].Text).ToString();

			# region " VERIFY VALID INCOME ACOUNTS "
			// Verify the income account exists and its subaccount is valid
			if (Str_Num_Val(Text1[15].Text) == 0)
			{

				MBMessageBox.mbMsgBox("Unable to post invoice. Missing income account! Go to the menu (Options - Setup) and select a valid account.");
				Cursor.Current = Cursors.Default;
				return;
			}
			if (!MiddleMan.RecordExists(connection, "lgract", Str_Num_Val(Text1[15].Text).ToString(), "recnum"))
			{

				MBMessageBox.mbMsgBox("Unable to post invoice. Income account is not valid. Go to the menu (Options - Setup) and select a valid account.");
				Cursor.Current = Cursors.Default;
				return;
			}
			// The subact value of the income account in lgract decides whether Text1[16] may be
			// blank. A non-zero subaccount is checked below whatever that flag says.
			subaccountRequired = (int) Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", Str_Num_Val(Text1[15].Text).ToString(), "recnum"));
			if (subaccountRequired > 0 && Text1[16].Text == "")
			{

				MBMessageBox.mbMsgBox("Unable to post invoice. Designated Income Account requires a Subaccount. Go to the menu (Options - Setup) and select a valid subaccount.");
				Cursor.Current = Cursors.Default;
				return;
			}
			if (Str_Num_Val(Text1[16].Text) > 0)
			{
				// The subaccount must exist under this income account, so both recnum and ctract
				// have to match in lgrsub.
				var withBlock13 = new Dictionary<string, string>();
				withBlock13.Add("recnum", Str_Num_Val(Text1[16].Text).ToString());
				withBlock13.Add("ctract", Str_Num_Val(Text1[15].Text).ToString());
				if (!MiddleMan.RecordExists(connection, "lgrsub", withBlock13))
				{

					MBMessageBox.mbMsgBox("Unable to post invoice. Subaccount is not valid. Go to the menu (Options - Setup) and select a valid subaccount.");
					Cursor.Current = Cursors.Default;
					return;
				}
			}
			# endregion

			// Take out holdback retainage for accounting purposes: CAD retainage treated just like USA
			holdbackAmount = Str_Num_Val(Text1[64].Text);

			// Calc Job Balance to Be Billed [RETAINAGE]

			if (GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
			{
				balanceToBeBilled = Str_Num_Val(Text1[34].Text);
			}
			else if (GateKeeper.GetProductEdition() == ProductEdition.CanadaStandard)
			{
				// Canada bills Text1[63] plus the holdback. For example, 1130 with a holdback of
				// 100 gives 1230, and the holdback is split back out of the receivable row below.
				balanceToBeBilled = Str_Num_Val(Text1[63].Text) + holdbackAmount;
			}

			// balanceToBeBilled starts at zero and is set only for UsaStandard and CanadaStandard.
			// A zero balance, including any other edition, skips posting and ends in the "No
			// billing amount" message. The cast to double only serves Math.Abs.
			if (System.Math.Abs((double) balanceToBeBilled) > 0)
			{
				// Ar Sales Journal Setup
				Jtx_Dta = "Unitary Billing# " + Text1[4].Text.Trim();

				// LedgerProps.LgrDed[1] is the account the receivable row posts to, and it must
				// exist in the chart of accounts before the journal is built.
				if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[1].ToString(), "recnum"))
				{
					MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[1].ToString() + " is designated in Ledger Setup but not found in the chart of accounts!");
					Cursor.Current = Cursors.Default;
					return;
				}

				Lgt_Int = LedgerProps.LgrDed[1];
				Lgt_Job = Str_Num_Val(Text1[6].Text);
				Lgt_Ivc = Str_Num_Val(Text1[15].Text);
				Lgt_Ivs = Str_Num_Val(Text1[16].Text);

                if (GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
				{
					invoiceTax = Str_Num_Val(Text1[29].Text);
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.CanadaStandard)
				{
					invoiceTax = Str_Num_Val(Text1[62].Text);
				}

				// Brk_Amt is the income portion: the balance less sales tax, taken from Text1[29]
				// for USA and from Text1[62] for Canada. With a balance of 1000 and tax of 50, the
				// income row carries 950.
				Brk_Amt = balanceToBeBilled - invoiceTax;

				// Journal rows are tab-separated fields ending in \r: description, account, job or
				// subaccount, then two amount fields. This income row leaves the fourth field
				// empty and puts its amount in the fifth. Brk_Sbj starts empty, so it holds only
				// this row.
				Brk_Sbj += Jtx_Dta + "\t" + Lgt_Ivc.ToString() + "\t" +
					Lgt_Ivs.ToString() + "\t\t" +
					Brk_Amt.ToString() + "\r";

				// lgt_Hld_Str stays empty unless a Canadian holdback row is built, so the length
				// check below adds nothing for USA.
				lgt_Hld_Str = "";
				Credit_UvG_Mem = Brk_Sbj;

				// Holdback is optional
                if (GateKeeper.GetProductEdition() == ProductEdition.CanadaStandard)
				{
					if (holdbackAmount != 0)
					{
						// The holdback account is read from the lgrset setup record, and a false
						// result from VerifyPostingAccount aborts the post.
						var holdbackAccount = Str_Num_Val(MiddleMan.GetField(connection, "lgrset", "ar_hld", "", ""));

						// Verify it exists
						if (!GL.VerifyPostingAccount(connection, holdbackAccount, 0, "Holdback Due", "holdback amount"))
						{
							Cursor.Current = Cursors.Default;
							return;
						}

						// The holdback row puts its amount in the fourth field, on the same side
						// as the receivable row.
						lgt_Hld_Str = "Holdback\t" + holdbackAccount.ToString() + "\t\t" + holdbackAmount.ToString() + "\t" + "\r";
					}
					// The Canada receivable row carries the balance less holdback, so 1230 with a
					// holdback of 100 posts 1130. Together with the 100 holdback row, the
					// fourth-field total equals balanceToBeBilled.
					Credit_UvG_Mem = Jtx_Dta + "\t" + Lgt_Int.ToString() + "\t" + Lgt_Job.ToString() + "\t" + (balanceToBeBilled - holdbackAmount).ToString() + "\t" + "\t" + "\r";
				}
				else if (GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
				{
					// The USA receivable row carries the whole balance in the fourth field, e.g.
					// 1000.
					Credit_UvG_Mem = Jtx_Dta + "\t" + Lgt_Int.ToString() + "\t" + Lgt_Job.ToString() + "\t" + balanceToBeBilled.ToString() + "\t\t" +  "\r";
				}

				if(lgt_Hld_Str.Length > 0)
				{
					Credit_UvG_Mem += lgt_Hld_Str;
				}
				// Final row order is receivable, holdback if any, income, then any tax rows
				// appended below.
				Credit_UvG_Mem += Brk_Sbj;
				
				// Only add a line to the A/R journal for sales tax when there is tax
				if (System.Math.Abs(invoiceTax) > 0)
				{
                    if (GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
					{
						if (!MiddleMan.RecordExists(connection, "LgrAct", LedgerProps.LgrDed[8].ToString(), "recnum"))
						{
							MBMessageBox.mbMsgBox("Posting account " + LedgerProps.LgrDed[8].ToString() + " is designated in Ledger Setup but not found in the chart of accounts!");
							Cursor.Current = Cursors.Default;
							return;
						}

						// A non-zero subact on the sales tax account means the tax row must carry
						// a subaccount, taken from the tax district in Text1[14].
						Sts_Sbt = (int) Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", LedgerProps.LgrDed[8].ToString(), "recnum"));

						if (Sts_Sbt != 0)
						{
							// If we're actually saving a subaccount against this account, we need to create a record for it on LgrSub
							Ts_Cod = Text1[14].Text;
							// Str_Nxt_Str takes the first space-delimited token of Text1[14] as
							// the subaccount number and leaves the rest in Ts_Cod by ref. That
							// rest, without its first two characters, becomes the subaccount name.
							Ts_Num = Str_Nxt_Str(1, ref Ts_Cod, " ");
							Ts_Nom = Ts_Cod.Substring(2);

							{
								var withBlock28 = new Dictionary<string, string>();
								withBlock28.Add("recnum", Ts_Num);
								withBlock28.Add("ctract", LedgerProps.LgrDed[8].ToString());
								// The pair of district number and tax account is looked up in
								// lgrsub. A missing pair is created through
								// AddTaxDistrictSubaccount, and a false return stops the post
								// before anything is written.
								if (!MiddleMan.RecordExists(connection, "lgrsub", withBlock28))
								{
									// Need to create it.  Note that this method will confirm if the user wants to create a new subaccount, and will verify that it's not already in use.
									if (!LedgerProcessor.AddTaxDistrictSubaccount(Ts_Num, Ts_Nom, LedgerProps.LgrDed[8].ToString()))
									{
										Cursor.Current = Cursors.Default;
										return;
									}
								}
							}

							// Tax rows put the amount in the fifth field, the same side as income,
							// so a USA income of 950 plus tax of 50 faces the receivable of 1000.
							Credit_UvG_Mem += "Sales Tax\t" + LedgerProps.LgrDed[8].ToString() + "\t" + Ts_Num + "\t\t" + invoiceTax.ToString() + "\r";
						}
						else
						{
							Credit_UvG_Mem += "Sales Tax\t" + LedgerProps.LgrDed[8].ToString() + "\t\t\t" + invoiceTax.ToString() + "\r";
						}
					}
					else if (GateKeeper.GetProductEdition() == ProductEdition.CanadaStandard)
					{
						// The province comes from the state_ field of the actrec record keyed by
						// Text1[6]. A code that IsCanadaAddress rejects gets no tax rows at all.
						string stateOrProvinceCode = MiddleMan.GetField(connection, "actrec", "state_", Str_Num_Val(Text1[6].Text).ToString(), "recnum");
                        if (MBString.IsCanadaAddress(stateOrProvinceCode))
						{
							decimal pstAccount;
							decimal gstHstAccount;
							var taxCodeId = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, stateOrProvinceCode);
							// Both accounts of the province's primary tax code come back as one
							// tab-separated string, PST first, then GST/HST.
							var taxCodeAccounts = MiddleMan.GetField(connection, "ca_tax", "ptclac,gtclac", taxCodeId.ToString(), "recnum");
							if(taxCodeAccounts.Length > 0)
							{
								// Str_Nxt_Stx removes the PST account from taxCodeAccounts by ref,
								// so what remains is the GST/HST account.
								pstAccount = Str_Num_Val(Str_Nxt_Stx(ref taxCodeAccounts, "\t"));
								gstHstAccount = Str_Num_Val(taxCodeAccounts);
							}
							else
							{
								// No account, should cause GL.VerifyCanadaSalesTaxPostingAccount to fail below
								pstAccount = 0;
								gstHstAccount = 0;
							}
							decimal pst =  Str_Num_Val(Text1[48].Text); 
							// GST and HST share one journal row: Text1[52] plus Text1[57], e.g. 50
							// + 0 = 50.
							decimal gstHst = Str_Num_Val(Text1[52].Text) + Str_Num_Val(Text1[57].Text);

							// Each account is verified only when its amount is non-zero, so a
							// province with no PST needs no PST account.
							if((pst != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, stateOrProvinceCode, pstAccount, GL.CanadaSalesTaxPostingAccountType.SalesTaxCollected)) 
									 || (gstHst != 0 && !GL.VerifyCanadaSalesTaxPostingAccount(connection, stateOrProvinceCode, gstHstAccount, GL.CanadaSalesTaxPostingAccountType.GstHstCollected)))
							{
								Cursor.Current = Cursors.Default;
								return;
							}
							if(pst !=0)
							{
								Credit_UvG_Mem += "PST Collected\t" + pstAccount + "\t\t\t" + pst + "\r";
							}
							if(gstHst != 0 )
							{
								Credit_UvG_Mem += "GST/HST Collected\t" + gstHstAccount + "\t\t\t" + gstHst + "\r";
							}
						}
					}
				}
				// Memory_Str holds the finished journal text that Dbs_Lgr_Grd receives inside the
				// posting transaction.
				Memory_Str = Credit_UvG_Mem;
				Ivc_Num = GlobalConstants.InvNum_3_7;
				// An empty invoice number from GlobalConstants.InvNum_3_7 skips the prompt and all
				// writes. The method then falls through to clearing the form.
				if (Ivc_Num != "")
				{
					// Format confirmation message
					Msg_Str = "Reminder: An A/R invoice will be created:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf
						+ "Invoice#:   " + Ivc_Num + GlobalConstants.CrtLnf
						+ "Date:   " + Text1[11].Text + GlobalConstants.CrtLnf
						+ "Period:   " + fst_prd + GlobalConstants.CrtLnf
						+ "Fiscal Year:   " + fst_yer + GlobalConstants.CrtLnf
						+ "Amount:   " + Text1[34].Text + GlobalConstants.CrtLnf;
					if (System.Math.Abs(invoiceTax) > 0)
					{
						Msg_Str = Msg_Str + "Sales Tax:   " + Text1[29].Text + GlobalConstants.CrtLnf;
					}

					// Ask the user for confirmation (Yes/No buttons with a question icon)
					Msg_Str = Msg_Str + GlobalConstants.CrtLnf + "Do you want to continue?";
					Ryn_Ans = MBMessageBox.mbMsgBox(Msg_Str, 36, "");

					// Any answer other than Yes writes nothing, and the form is still cleared at
					// the end.
					if (Ryn_Ans == (int)DialogResult.Yes)
					{
						if (fst_prd == 0) // Protect Period 0 Archive Flag on first post
						{
							if (LedgerProcessor.Lgr_Archive_Warning())
							{
								Cursor.Current = Cursors.Default;
								return;
							}
						}

						// Write A/R Invoice Header Record
						Tmp_Str = "trnnum\t" + Ivc_Num + "\t";
						// The header text alternates field names and values, each followed by a
						// tab. srcnum 8 is the same source number the post-date alert uses below.
						Tmp_Str = Tmp_Str + "trndte\t" + Text1[11].Text + "\t";
						Tmp_Str = Tmp_Str + "dscrpt\tUnitary Billing# " + Text1[4].Text.Trim() + "\t";
						Tmp_Str += "status\t1\t";
						Tmp_Str += "srcnum\t8\t";
						Tmp_Str = Tmp_Str + "actprd\t" + fst_prd + "\t";
						Tmp_Str = Tmp_Str + "postyr\t" + fst_yer + "\t";
						Tmp_Str = Tmp_Str + "entdte\t" + MBDate.CurDte() + "\t";
						Tmp_Str = Tmp_Str + "ntetxt\t" + Text1[33].Text + "\t";
						Tmp_Str = Tmp_Str + "usrnme\t" + GlobalConstants.CurUsr + "\t";
						try
						{
							// The ledger header and detail, the invoice, its lines, the tax detail
							// and the alert all share this transaction and are committed together.
							// An SQLException from any of them is logged and shown, and the method
							// returns without clearing the form.
							using (Transaction postingTransaction = connection.BeginTransaction())
							{
								// Dbs_Lgr_Rcd returns the new ledger record number, fills Nmb_Gen
								// by ref and sets Att_Ver. Dbs_Lgr_Grd then needs Att_Ver and that
								// number, and Nmb_Gen is later stored as lgrrec on the invoice and
								// the billing.
								var createdLgrNum = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(postingTransaction, Tmp_Str, ref Nmb_Gen, out Att_Ver);
								ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(postingTransaction, Att_Ver, Memory_Str, createdLgrNum, fst_prd, fst_yer, ZalriRix.BusinessLogic.LedgerProps.LgrDed);

								// Write A/R Invoice Record
								var withBlock49 = new List<RecordDataInfo>();
								withBlock49.Add(new RecordDataInfo("invnum", Ivc_Num));
								withBlock49.Add(new RecordDataInfo("invdte", Text1[11].Text));
								withBlock49.Add(new RecordDataInfo("jobnum", Str_Num_Val(Text1[6].Text).ToString()));
								withBlock49.Add(new RecordDataInfo("phsnum", Str_Num_Val(Text1[12].Text).ToString()));
								withBlock49.Add(new RecordDataInfo("dscrpt", "Unitary Billing# " + Text1[4].Text.Trim()));
                                // Only the USA invoice carries a tax district.
                                if(GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
								{
									withBlock49.Add(new RecordDataInfo("taxdst", Str_Num_Val(Text1[14].Text).ToString()));
								}
								New_Dte = Text1[11].Text;
								// The terms record comes back tab-separated. Each pass takes
								// duedte into Sec_Dap and dscdte into Fst_Dap, so after the loop
								// they hold the last pair read. Both stay empty when the text is
								// empty.
								Pay_Dte = MiddleMan.GetField(postingTransaction, "actrec", "duedte,dscdte", Str_Num_Val(Text1[6].Text).ToString(), "recnum");
								while (Pay_Dte.Length > 0)
								{
									Sec_Dap = Str_Nxt_Str(1, ref Pay_Dte, "\t");
									Fst_Dap = Str_Nxt_Str(1, ref Pay_Dte, "\t");
								}
								// Due and discount dates are derived by Dte_New_Trm from the
								// invoice date in Text1[11] and those terms.
								withBlock49.Add(new RecordDataInfo("duedte", MBDate.Dte_New_Trm(New_Dte, Sec_Dap)));
								withBlock49.Add(new RecordDataInfo("dscdte", MBDate.Dte_New_Trm(New_Dte, Fst_Dap)));
								withBlock49.Add(new RecordDataInfo("invtyp", "1"));
								withBlock49.Add(new RecordDataInfo("status", "1"));
								withBlock49.Add(new RecordDataInfo("usrdf1", Text1[17].Text));
								withBlock49.Add(new RecordDataInfo("usrdf2", Text1[18].Text));
                                if(GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
								{
									// USA retention is Text1[27] minus Text1[1]. For example, 500
									// - 200 gives 300, and with a balance of 10000 invnet is 9700,
									// while invttl and invbal stay at Text1[34].
									retainpct = Str_Num_Val(Text1[27].Text) - Str_Num_Val(Text1[1].Text);
									withBlock49.Add(new RecordDataInfo("retain", retainpct.ToString()));

									withBlock49.Add(new RecordDataInfo("slstax", invoiceTax.ToString()));
									withBlock49.Add(new RecordDataInfo("invttl", Text1[34].Text.ToString()));
									withBlock49.Add(new RecordDataInfo("invbal", Text1[34].Text.ToString()));
									withBlock49.Add(new RecordDataInfo("invnet", (balanceToBeBilled - retainpct).ToString()));
									withBlock49.Add(new RecordDataInfo("taxabl", Text1[31].Text));
									withBlock49.Add(new RecordDataInfo("nontax", Text1[32].Text));
								}
								else if (GateKeeper.GetProductEdition() == ProductEdition.CanadaStandard)
								{
									withBlock49.Add(new RecordDataInfo("slstax", invoiceTax.ToString()));
									withBlock49.Add(new RecordDataInfo("invttl", Text1[63].Text.ToString()));
									withBlock49.Add(new RecordDataInfo("invbal", Text1[63].Text.ToString()));
									withBlock49.Add(new RecordDataInfo("invnet", Text1[63].Text.ToString()));
								}
								withBlock49.Add(new RecordDataInfo("actper", fst_prd.ToString()));
								withBlock49.Add(new RecordDataInfo("lgrrec", Nmb_Gen.ToString()));
								withBlock49.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
								withBlock49.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
								withBlock49.Add(new RecordDataInfo("ntetxt", Text1[33].Text));
                                if(GateKeeper.GetProductEdition() == ProductEdition.CanadaStandard)
								{
									// hldamt and hldrem both start at the holdback in Text1[64].
									// invamt is the subtotal Text1[55] less that holdback, e.g.
									// 1000 - 100 = 900.
									withBlock49.Add(new RecordDataInfo("subttl", Text1[55].Text));
									withBlock49.Add(new RecordDataInfo("hldamt", Text1[64].Text));
									withBlock49.Add(new RecordDataInfo("hldrem", Text1[64].Text));
									withBlock49.Add(new RecordDataInfo("pstsbj", Text1[47].Text));
									withBlock49.Add(new RecordDataInfo("pstamt", Text1[48].Text));
									withBlock49.Add(new RecordDataInfo("gstsbj", Text1[51].Text));
									withBlock49.Add(new RecordDataInfo("gstamt", Text1[52].Text));
									withBlock49.Add(new RecordDataInfo("hstsbj", Text1[56].Text));
									withBlock49.Add(new RecordDataInfo("hstamt", Text1[57].Text));
									withBlock49.Add(new RecordDataInfo("invamt", (Str_Num_Val(Text1[55].Text) - Str_Num_Val(Text1[64].Text)).ToString()));
								}
								withBlock49.Add(new RecordDataInfo("postyr", fst_yer.ToString()));

								string newRecordId;
								// AddNewParentRecord returns the invoice record number and gives
								// the new row's id through newRecordId. Each child row links back
								// with both: the id in _idref and the number in recnum.
								decimal invoiceRecordNumber = MiddleMan.AddNewParentRecord(postingTransaction, "acrinv", withBlock49, out newRecordId);

								string PLREC = invoiceRecordNumber.ToString();

								// Write A/R Charge & Adjustment Records
								// Charges
								int lineNumber = 0;
                                if(GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
								{
									// The nontaxable amount (Text1[32]) is written before the
									// taxable amount (Text1[31]). Each is written only if
									// non-zero, and both post to the income account and
									// subaccount.
									if (Str_Num_Val(Text1[32].Text) != 0)
									{
										var withBlock50 = new List<RecordDataInfo>();
										lineNumber = lineNumber + 1;

										// The sign goes into the quantity and the absolute value
										// into the price, so quantity times price equals extprc.
										// For example, -250 becomes quantity -1 at price 250.
										if (Str_Num_Val(Text1[32].Text) > 0)
										{
											lgr_tmp_string = "1";
										}
										else
										{
											lgr_tmp_string = "-1";
										}

										withBlock50.Add(new RecordDataInfo("_idref", newRecordId));
										withBlock50.Add(new RecordDataInfo("recnum", PLREC));
										withBlock50.Add(new RecordDataInfo("linnum", lineNumber.ToString()));
										withBlock50.Add(new RecordDataInfo("dscrpt", "Unitary Billing# " + Text1[4].Text.Trim()));
										withBlock50.Add(new RecordDataInfo("linqty", lgr_tmp_string));
										withBlock50.Add(new RecordDataInfo("linprc", System.Math.Abs((double) Str_Num_Val(Text1[32].Text)).ToString()));
										withBlock50.Add(new RecordDataInfo("extprc", Text1[32].Text));
										withBlock50.Add(new RecordDataInfo("taxabl", "N"));
										withBlock50.Add(new RecordDataInfo("lgract", Str_Num_Val(Text1[15].Text).ToString()));
										withBlock50.Add(new RecordDataInfo("subact", Str_Num_Val(Text1[16].Text).ToString()));
										MiddleMan.AddNewChildRecord(postingTransaction, "arivln", withBlock50);
									}
									if (Str_Num_Val(Text1[31].Text) != 0)
									{
										var withBlock51 = new List<RecordDataInfo>();
										lineNumber = lineNumber + 1;

										if (Str_Num_Val(Text1[31].Text) > 0)
										{
											lgr_tmp_string = "1";
										}
										else
										{
											lgr_tmp_string = "-1";
										}

										withBlock51.Add(new RecordDataInfo("_idref", newRecordId));
										withBlock51.Add(new RecordDataInfo("recnum", PLREC));
										withBlock51.Add(new RecordDataInfo("linnum", lineNumber.ToString()));
										withBlock51.Add(new RecordDataInfo("dscrpt", "Unitary Billing# " + Text1[4].Text.Trim()));
										withBlock51.Add(new RecordDataInfo("linqty", lgr_tmp_string));
										withBlock51.Add(new RecordDataInfo("linprc", System.Math.Abs((double) Str_Num_Val(Text1[31].Text)).ToString()));
										withBlock51.Add(new RecordDataInfo("extprc", Text1[31].Text));
										withBlock51.Add(new RecordDataInfo("taxabl", "Y"));
										withBlock51.Add(new RecordDataInfo("lgract", Str_Num_Val(Text1[15].Text).ToString()));
										withBlock51.Add(new RecordDataInfo("subact", Str_Num_Val(Text1[16].Text).ToString()));
										MiddleMan.AddNewChildRecord(postingTransaction, "arivln", withBlock51);
									}
								}
								else if (GateKeeper.GetProductEdition() == ProductEdition.CanadaStandard)
								{
									// Canada writes one line for the subtotal in Text1[55], with
									// the holdback split into a rate, an amount and the billed
									// remainder.
									var withBlock50 = new List<RecordDataInfo>();
									lineNumber = lineNumber + 1;

									if (Str_Num_Val(Text1[55].Text) > 0)
									{
										lgr_tmp_string = "1";
									}
									else
									{
										lgr_tmp_string = "-1";
									}

									withBlock50.Add(new RecordDataInfo("_idref", newRecordId));
									withBlock50.Add(new RecordDataInfo("recnum", PLREC));
									withBlock50.Add(new RecordDataInfo("linnum", lineNumber.ToString()));
									withBlock50.Add(new RecordDataInfo("dscrpt", "Unitary Billing# " + Text1[4].Text.Trim()));
									withBlock50.Add(new RecordDataInfo("linqty", lgr_tmp_string));
									withBlock50.Add(new RecordDataInfo("linprc", System.Math.Abs(Str_Num_Val(Text1[55].Text)).ToString()));
									withBlock50.Add(new RecordDataInfo("extprc", Text1[55].Text));

									// This is the holdback as a percentage of the subtotal,
									// rounded to two places: 100 on 1000 gives 10.00. A result
									// below 0 or above 100, such as from opposite signs, is stored
									// as 0.
									var retainage = Math.Round((Str_Num_Val(Text1[64].Text) / Str_Num_Val(Text1[55].Text)) * 100, 2);
									if (retainage < 0 || retainage > 100)
									{
										retainage = 0;
									}
									withBlock50.Add(new RecordDataInfo("hldrte", retainage.ToString()));
									withBlock50.Add(new RecordDataInfo("hldamt", Str_Num_Val(Text1[64].Text).ToString()));
									withBlock50.Add(new RecordDataInfo("bllamt", (Str_Num_Val(Text1[55].Text) - Str_Num_Val(Text1[64].Text)).ToString()));

                                    // Each tax is flagged on the line when its subject field is
                                    // non-zero, and its amount comes from the matching amount
                                    // field.
                                    if (Str_Num_Val(Text1[51].Text) != 0) // GST
                                    {
                                        withBlock50.Add(new RecordDataInfo("gstsbj", "Y"));
                                        withBlock50.Add(new RecordDataInfo("gstamt", Str_Num_Val(Text1[52].Text).ToString()));
                                    }
                                    if (Str_Num_Val(Text1[47].Text) != 0) // PST
                                    {
                                        withBlock50.Add(new RecordDataInfo("pstsbj", "Y"));
                                        withBlock50.Add(new RecordDataInfo("pstamt", Str_Num_Val(Text1[48].Text).ToString()));
                                    }
                                    if (Str_Num_Val(Text1[56].Text) != 0) // HST
                                    {
                                        withBlock50.Add(new RecordDataInfo("hstsbj", "Y"));
                                        withBlock50.Add(new RecordDataInfo("hstamt", Str_Num_Val(Text1[57].Text).ToString()));
                                    }
                                    withBlock50.Add(new RecordDataInfo("lgract", Str_Num_Val(Text1[15].Text).ToString()));
									withBlock50.Add(new RecordDataInfo("subact", Str_Num_Val(Text1[16].Text).ToString()));
									MiddleMan.AddNewChildRecord(postingTransaction, "arivln", withBlock50);
								}


								// Always calculate sales tax; it only affects the taxable/nontaxable bill
                                if(GateKeeper.GetProductEdition() == ProductEdition.UsaStandard)
								{
									// USA only: tax is calculated from the taxable amount
									// Text1[31], Text1[7] and the district Text1[14]. The loop
									// below then reads the detail text from
									// GlobalConstants.TaxDtl.
									Tax_Ttl = LedgerProcessor.Lgr_Clc_Stx(postingTransaction, Str_Num_Val(Text1[31].Text), Str_Num_Val(Text1[7].Text), Str_Num_Val(Text1[14].Text), "3-2", signchg, Tax_Txt, Tax_Amt, fst_prd, fst_yer);

									New_Tax = GlobalConstants.TaxDtl;
									while (New_Tax.Length > 0)
									{
										var withBlock52 = new List<RecordDataInfo>();
										withBlock52.Add(new RecordDataInfo("_idref", newRecordId));
										withBlock52.Add(new RecordDataInfo("recnum", PLREC.ToString()));
										// Each \r-terminated row holds the tax entity, the amount
										// subject to tax, the rate and the tax amount,
										// tab-separated. One artxdt child is written per row until
										// the text is used up.
										string curRow = Str_Nxt_Stx(ref New_Tax, "\r");
										decimal taxEnt = Str_Num_Val(Str_Nxt_Str(1, ref curRow, "\t"));
										decimal subjectToTaxes = Str_Num_Val(Str_Nxt_Str(1, ref curRow, "\t"));
										decimal rateOfTax = Str_Num_Val(Str_Nxt_Str(1, ref curRow, "\t"));
										decimal totalAmountOfTax = Str_Num_Val(Str_Nxt_Str(1, ref curRow, "\t"));
										withBlock52.Add(new RecordDataInfo("taxent", taxEnt.ToString()));
										withBlock52.Add(new RecordDataInfo("sbjtax", subjectToTaxes.ToString()));
										withBlock52.Add(new RecordDataInfo("taxrte", rateOfTax.ToString()));
										withBlock52.Add(new RecordDataInfo("taxamt", totalAmountOfTax.ToString()));
										MiddleMan.AddNewChildRecord(postingTransaction, "artxdt", withBlock52);
									}
								}

								// Archiving is not used in Unitary, but alerts continue to work as intended
								bool isPostDateDifferent = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(postingTransaction, fst_prd, fst_yer, Text1[11].Text);

								// An alert is sent only when the posting period and year do not
								// match the invoice date. It points at the new acrinv record with
								// source 8 and is sent inside the same transaction, before the
								// commit.
								if (isPostDateDifferent)
								{
									var alert = ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
									{
										var withBlock80 = alert;
										withBlock80.RecordNumber = invoiceRecordNumber;
										withBlock80.DrillTable = "acrinv";  // the alert router will assume the column is recnum
										withBlock80.TransactionSource = 8;
										withBlock80.TransactionEnteredBy = GlobalConstants.CurUsr;
										withBlock80.PostDateMismatch = isPostDateDifferent;
										withBlock80.PostingYear = fst_yer;
										withBlock80.Period = fst_prd;
										withBlock80.TransactionDate = (Text1[11].Text);
									}

									ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(postingTransaction, alert);
								}
								postingTransaction.Commit();

								// Messages gathered by the transaction are shown in a scrollable
								// window after the commit, not in place of it.
								if (postingTransaction.HasMessages())
								{
									using (ScrollableMessage sm = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
									{
										sm.Show(postingTransaction.CreateConcatenatedMessage());
									}
								}
							}

						}
						catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
						{
							Log.Exception(sqlEx);
							MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
							Cursor.Current = Cursors.Default;
							return;
						}

						// Mark the unit billing as posted
						tmp_3_8 = "status\tlgrrec";
						// This writes status 3 and the ledger number from Nmb_Gen to untbll record
						// Con1, as parallel tab-separated name and value lists. It runs in a
						// second transaction that starts only after the invoice transaction has
						// committed.
						rmb_flg = "3\t" + Nmb_Gen.ToString();
						try
						{
							using (Transaction postingTransaction = connection.BeginTransaction())
							{
								MiddleMan.IsUpdatedField(postingTransaction, "untbll", tmp_3_8, rmb_flg, Con1.ToString(), "recnum", false);

								postingTransaction.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
						{
							Log.Exception(sqlEx);
							MessageStrings.ShowSQLErrorMessage(sqlEx.Message);
							Cursor.Current = Cursors.Default;
							return;
						}

						MBMessageBox.mbMsgBox("Invoice posting complete!");

					}
				}
			}
			else
			{
				// No Invoice Amount is there
				MBMessageBox.mbMsgBox("No billing amount found!", 64, "");
			}

			Cursor.Current = Cursors.Default;

			// Clears the form for a new billing. This is reached after a post, a declined prompt,
			// an empty invoice number or a zero billing amount.
			Mnu_New_Click(Mnu_New, new System.EventArgs());

		}
	}
}
