/*
 * Handles the bank feeds features for the card issuer chosen in cmbCardIssuer. Choosing an issuer
 * looks up its linked bank account, and the account's remote status decides whether connect,
 * disconnect or Btn_DisplayItems is enabled. GetBankFeeds runs the import. It downloads
 * transactions past a stored threshold id and saves the posted ones to bnktrn through
 * SavedDownloadedBankTransactions. It then reloads the account's stored rows through
 * GetStoredBankFeeds, drops those whose hash already exists in lgrtrn, and fills Grid1 newest
 * first. The bankFeedsTransactions field carries the list between these steps and keeps its
 * contents across calls. Text2 is the in-cell editor for Grid1, and GridManager handles its keys,
 * focus and menu.
 */
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.Interfaces;
using Sage.ApplicationTelemetry;
using Sage.BankingCloud.Client.Models;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.MiscUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_7_7
	{
		private void Text2_Enter( System.Object eventSender, System.EventArgs eventArgs )
		{
			// Hands focus handling to GridManager, which ties the Text2 editor to the current
			// Grid1 cell.
			GridManager.Grd_Fcs( Grid1, Text2 );
		}

		private void Text2_KeyDown( System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs )
		{
			int Kyc = (int) eventArgs.KeyCode;

			// Passed by ref because GridManager may mark the grid as edited through Changes while
			// handling navigation keys.
			GridManager.Grt_Dwn( Grid1, Text2, Kyc, ref Changes );
		}

		private void Text2_KeyPress( System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs ) 
		{
			#region VARIABLES
			int Kpa;
			#endregion

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Kpa = Convert.ToInt32(eventArgs.KeyChar);
				// Grd_Prt may rewrite Kpa, for example to filter a character. A returned 0 means
				// the key must be swallowed.
				GridManager.Grd_Prt( connection, Grid1, Text2, ref Changes, ref Kpa );

				if( Kpa == 0 ) 
				{
					eventArgs.Handled = true;
				}
				// Writes back the possibly rewritten character so the TextBox receives what
				// Grd_Prt allowed.
				eventArgs.KeyChar = Convert.ToChar( Kpa );
			}
		}

		private void Text2_Leave( System.Object eventSender, System.EventArgs eventArgs )
		{
			// Commits the cell only while this form is the active one. Comparing captions keeps
			// focus changes toward another window from running the cell logic.
			if ( ActiveForm != null && this.Text == ActiveForm.Text )
			{
				Grid1_LeaveCell( Grid1, eventArgs ); 
			}

			// Runs after the commit so GridManager restores the grid and the date button from the
			// finished cell value, and only then is the editor hidden.
			GridManager.Grt_Lfc( Text2, Grid1, Btn_Gtx[1] );
			Text2.Visible = false; 
		}

		private void Text2_MouseDown( System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs ) 
		{
			// Maps the MouseButtons flag to a small number: Left (0x100000) gives 1, Right
			// (0x200000) gives 2 and Middle (0x400000) gives 4.
			var Btn = (int) eventArgs.Button / 0x100000;

			GridManager.Grt_Mse_Dwn( Btn, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop ); 
		}

		#region buttons
		private void Btn_Cmd_MouseEnter( System.Object eventSender, EventArgs eventArgs )
		{
			// LstFcs is -1 while the pointer is over a command button and goes back to 0 when it
			// leaves.
			LstFcs = -1;
		}
		private void Btn_Cmd_MouseLeave( System.Object eventSender, EventArgs eventArgs )
		{
			LstFcs = 0;
		}

		#endregion

		/// <summary>
		/// Clean up the form when it is closed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Frm4_7_7_FormClosed( object sender, FormClosedEventArgs e )
		{
			// Resets the global window query state and releases the popup menu before FormManager
			// unloads the form.
			GlobalConstants.WndSql = ""; 
			GlobalConstants.WndSrc = 0; 
			popup.Dispose(); 
			FormManager.Frm_Unl_Glb( this ); 
		}
		
		private void Frm4_7_7_Shown(object sender, EventArgs e)
		{
			// The layout is compressed first because the dynamic title is computed from the
			// resulting Width.
			CompressTheForm();
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			// Gives the date box the form colour so it looks inactive until an issuer with an
			// active feed sets it to the window colour.
			Text1[1].BackColor = BackColor; 

			// Clears the edit counter so that loading the form does not count as user changes.
			Changes = 0;
			// With no issuer selected, focus goes to the issuer combo; otherwise it moves to the
			// next tab stop.
			if (cmbCardIssuer.SelectedIndex == -1)
			{
				FormManager.Frm_Set_Fcs(cmbCardIssuer);
			}
			else
			{
				FormManager.Frm_Nxt_Tab( this ); 
			} 
		}
		
		private void cmbCardIssuer_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			decimal decIssuer;
			// Str_Num_Val takes the numeric issuer record from the combo text. A zero or negative
			// value means no issuer, and then the method changes nothing at all.
			decIssuer = MBString.Str_Num_Val(cmbCardIssuer.Text);

			if (decIssuer > 0)
			{
				string bankAccountId = string.Empty;
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Reads the bnk_id of the lgract row whose Recnum is the issuer. An empty
					// result means the issuer has never been linked to a bank account.
					bankAccountId = MiddleMan.GetField(connection, "lgract", "bnk_id", decIssuer.ToString(), "Recnum");
				}

				// Defaults for a linked issuer whose status is unknown; the remote status check
				// below may overwrite them.
				Mnu_ConnectToBankFeeds.Enabled = true;
				Mnu_DisconnectBankFeeds.Enabled = false;

				if (bankAccountId.Length > 0)
				{
					SageBankFeeds.BankingCloudManager bankingCloudManager = new SageBankFeeds.BankingCloudManager();
					string currentBankStatus = bankingCloudManager.GetBankAccountStatus(decIssuer.ToString());
					// Compares case-insensitively. Any status other than ACTIVE, including an
					// empty one, leaves connect enabled and display disabled.
					Mnu_ConnectToBankFeeds.Enabled = currentBankStatus.ToUpper() != "ACTIVE";
					Mnu_DisconnectBankFeeds.Enabled = !Mnu_ConnectToBankFeeds.Enabled;
					Btn_DisplayItems.Enabled = !Mnu_ConnectToBankFeeds.Enabled;

					// For an active feed, importing by bank feeds is forced on and locked, and the
					// date box is shown as editable.
					if (Btn_DisplayItems.Enabled)
					{
						Text1[1].BackColor = SystemColors.Window;
						chk_ImportUsingBankFeeds.Enabled = false;
						chk_ImportUsingBankFeeds.Checked = true;
					}
					else
					{
						Text1[1].BackColor = this.BackColor;
						chk_ImportUsingBankFeeds.Enabled = true;
						chk_ImportUsingBankFeeds.Checked = false;
					}

					bankingCloudManager = null;
				}
				else
				{
					// For an unlinked issuer the bank feeds panel is hidden and the import
					// checkbox is unchecked but left for the user to change.
					pnl_BankFeeds.Visible = false;
					chk_ImportUsingBankFeeds.Enabled = true;
					chk_ImportUsingBankFeeds.Checked = false;
				}

				// Writes the new issuer text into column 1 of every filled row from 1 to the last
				// row Fnd_Lst reports, so existing rows follow the selection.
				for (int lngRow = 1; lngRow <= GridManager.Fnd_Lst(Grid1); lngRow++)
				{
					Grid1.set_TextMatrix(lngRow, 1, cmbCardIssuer.Text);
				}
			}
		}

		private void cmbCardIssuer_Enter(System.Object sender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(cmbCardIssuer);
		}

		private void cmbCardIssuer_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int Kyc = (int) eventArgs.KeyCode;

			// While the security indicator is showing, every key except F7 is swallowed, so the
			// combo selection cannot change in that mode.
			if(IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(cmbCardIssuer, ref Kyc);

			if(IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(cmbCardIssuer);
			}
		}

		private void cmbCardIssuer_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int Kpa;

			Kpa = Convert.ToInt32(eventArgs.KeyChar);

			// Frm_Cmb_Prs may set Kpa to 0 to reject the key; any other value is written back as
			// the character.
			FormManager.Frm_Cmb_Prs(ref Kpa);

			if (Kpa == 0)
			{
				eventArgs.Handled = true;
			}

			eventArgs.KeyChar = Convert.ToChar(Kpa);
		}

		private void Cmb_Lst_3_Click(System.Object sender, System.EventArgs e)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Frm4_7_1 fm = null;
				// Opens the 4-7-1 window only when Dbs_Vfy_Grp returns nonzero for that group; the
				// repopulation below runs in both cases.
				if (DBFunctions.Dbs_Vfy_Grp(connection, 4, 7, 1) != 0)
				{ 
					using (fm = new Frm4_7_1())
					{
						FormManager.Frm_Shw_Frm(fm, 1);
					}
				} 

				decimal decPrevIssuer;
				// The issuer is captured before the combo is rebuilt so the same issuer can be
				// reselected afterward, since the list may have changed.
				decPrevIssuer = MBString.Str_Num_Val(cmbCardIssuer.Text);

				FormManager.PopulateCardIssuerCombo(cmbCardIssuer);
				if (decPrevIssuer > 0)
				{
					ListBoxManager.Lst_Dft_Cmb(1, cmbCardIssuer, decPrevIssuer.ToString());
				}
			}
		}

		private void Mnu_ConnectToBankFeeds_Click(object sender, EventArgs e)
		{			
			decimal issuerId;

			issuerId = MBString.Str_Num_Val(cmbCardIssuer.Text);
			SageBankFeeds.BankingCloudManager bankingCloudManager = new SageBankFeeds.BankingCloudManager();
			// Checks the remote status first so an account that is already active is not sent
			// through setup again.
			string currentBankStatus = bankingCloudManager.GetBankAccountStatus(issuerId.ToString());
			if (!string.IsNullOrEmpty(currentBankStatus) && currentBankStatus.ToUpper() == "ACTIVE")
			{
				Mnu_ConnectToBankFeeds.Enabled = false;
				Mnu_DisconnectBankFeeds.Enabled = true;
				Btn_DisplayItems.Enabled = true;
				Text1[1].Enabled = true;
				MBMessageBox.mbMsgBox("This account is already connected.");
				return;
			}
			string companyName = string.Empty;
			string zipCode = string.Empty;
			
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
				// GetField returns both columns in one tab-separated string; Str_Nxt_Str takes
				// each field in order, so the name must be read before the zip code.
				String temp = MiddleMan.GetField(connection, "cmpany", "cmpnme,zipcde", "", "");
				companyName = MBString.Str_Nxt_Str(1, ref temp, "\t").Trim();
				zipCode = MBString.Str_Nxt_Str(1, ref temp, "\t").Trim();
			}

			// Builds one message naming every missing field. With both empty it reads "company
			// name and zip code", and Canadian editions say "postal code" instead.
			if(companyName.Length == 0 || zipCode.Length == 0)
            {
				string missingdetails = string.Empty;
				if(companyName.Length == 0)
                {
					missingdetails = "company name";
					if (zipCode.Length == 0)
						missingdetails += " and ";
                }

				if (zipCode.Length == 0)
				{
					if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
						missingdetails += "postal code";
					else
						missingdetails += "zip code";
				}
				MBMessageBox.mbMsgBox("This company is missing information required to connect to bank feeds. Enter " + missingdetails + " in the 7-1 Company Information window.");
				return;
            }
			// Runs the interactive setup, then queries the status again with a new manager. An
			// empty status after setup leaves the menus and controls as they were.
			SageBankFeeds.BankingCloudManager.ShowSetupBankAccount(issuerId.ToString());
            SageBankFeeds.BankingCloudManager bankingCloudManagerConnect = new SageBankFeeds.BankingCloudManager();
			AppTel.RecordUsage("ImportCCBankFeedsConnect");
			currentBankStatus = bankingCloudManagerConnect.GetBankAccountStatus(issuerId.ToString());
			if (!string.IsNullOrEmpty(currentBankStatus))
			{
				// The same status-to-controls mapping as in the issuer selection handler, applied
				// to the status returned after setup.
				Mnu_ConnectToBankFeeds.Enabled = currentBankStatus.ToUpper() != "ACTIVE";
				Mnu_DisconnectBankFeeds.Enabled = !Mnu_ConnectToBankFeeds.Enabled;
				Btn_DisplayItems.Enabled = !Mnu_ConnectToBankFeeds.Enabled;

				if (Btn_DisplayItems.Enabled)
				{
					Text1[1].BackColor = SystemColors.Window;
					chk_ImportUsingBankFeeds.Enabled = false;
					chk_ImportUsingBankFeeds.Checked = true;
				}
				else
				{
					Text1[1].BackColor = this.BackColor;
					chk_ImportUsingBankFeeds.Enabled = true;
					chk_ImportUsingBankFeeds.Checked = false;
				}
			}
		}

		private void Mnu_DisconnectBankFeeds_Click(object sender, EventArgs e)
		{
			// Only a Yes answer proceeds; any other answer leaves everything unchanged.
			if(MBMessageBox.mbMsgBox("Do you want to disconnect this bank account from Bank Feeds?", (int)MessageBoxIcon.Question + (int)MessageBoxButtons.YesNo, "") == (int)System.Windows.Forms.DialogResult.Yes)
            {
				decimal issuerId;
				issuerId = MBString.Str_Num_Val(cmbCardIssuer.Text);
				SageBankFeeds.BankingCloudManager bankingCloudManager = new SageBankFeeds.BankingCloudManager();
				// The controls are reset to the not-connected state only when
				// DisconnectBankAccount reports success; on failure the form keeps its connected
				// state.
				if (bankingCloudManager.DisconnectBankAccount(issuerId.ToString()))
				{
					AppTel.RecordUsage("ImportCCBankFeedsDisconnect");
					Mnu_DisconnectBankFeeds.Enabled = false;
					Mnu_ConnectToBankFeeds.Enabled = true;
					chk_ImportUsingBankFeeds.Checked = false;
					chk_ImportUsingBankFeeds.Enabled = true;
					Btn_DisplayItems.Enabled = false;
					Text1[1].BackColor = this.BackColor;
				}

				bankingCloudManager = null;
			
            }
			
		}

		/// <summary>
		/// Adds the stored bnktrn rows for one account to bankFeedsTransactions and returns that
		/// same list. It skips any row whose hash is already in the list, so repeated calls do not
		/// duplicate entries. An empty bankAccountId returns the list untouched.
		/// </summary>
		private List<BankFeedsTransaction> GetStoredBankFeeds(string bankAccountId)
		{
			if(bankFeedsTransactions == null)
			{
				bankFeedsTransactions = new List<BankFeedsTransaction>();
			}

			if(bankAccountId.Length > 0) 
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					var cols = "trnhsh,trn_id,trntyp,amount,chknum,refnum,trnnme," +
								"extnme,pay_id,addrs1,addrs2,ctynme,state_,zipcde,pstdte";

					var strDate = String.Empty;

					// Limits the rows to those posted on or before the date in Text1[1], after
					// removing # and ' so the text cannot break out of the date literal.
					if (Text1[1].Text.Length > 0)
					{
						strDate = " And pstdte <= #" + Text1[1].Text.Replace("#", string.Empty).Replace("'", string.Empty) + "# ";
					}

					string sql = "Select " + cols +
						" from bnktrn where bnk_id = '" + bankAccountId.Replace("'", "''") + " '" + " " + strDate + "order by trn_id";

					// The converted row is used from index 1, and indexes 1 to 15 follow the order
					// of cols, so FldDtl[1] is trnhsh and FldDtl[15] is pstdte.
					string[] FldDtl = new string[16];
					var useAlternateQueryExecutionMethod = true;

					var dataReader = MiddleMan_Extensions.ReadData(connection, sql, useAlternateQueryExecutionMethod);
					var result = dataReader.GetFieldData();

					foreach(var r in result)
					{
						FldDtl = MBString.ConvertToStringArray(r);
						if (!bankFeedsTransactions.Exists(a => a.TransactionHash == FldDtl[1]))
						{
							var transaction = new BankFeedsTransaction
							{
								TransactionHash = FldDtl[1],
								TransactionId = (int)MBString.Str_Num_Val(FldDtl[2]),
								BankAccountId = bankAccountId,
								TransactionType = FldDtl[3],
								TransactionAmount = (double)MBString.Str_Num_Val(FldDtl[4]),
								CheckNumber = FldDtl[5],
								ReferenceNumber = FldDtl[6],
								Name = FldDtl[7],
								ExtendedName = FldDtl[8],
								PayeeId = FldDtl[9],
								Address1 = FldDtl[10],
								Address2 = FldDtl[11],
								City = FldDtl[12],
								State = FldDtl[13],
								ZipCode = FldDtl[14],
								PostedDate = MBDate.GetDateTime(FldDtl[15])
							};

							// A zero amount falls into category 2 along with debits.
							if (transaction.TransactionAmount > 0)// deposits, credits
							{
								transaction.Category = 1; 
							}
							else // debits, checks
							{
								transaction.Category = 2; 
							}

							// The shown payee is the first non-empty value among Name, PayeeId and
							// ExtendedName, else an empty string.
							if (transaction.Name.Length > 0)
							{
								transaction.DisplayedPayee = transaction.Name;
							}
							else if (transaction.PayeeId.Length > 0)
							{
								transaction.DisplayedPayee = transaction.PayeeId;
							}
							else if (transaction.ExtendedName.Length > 0)
							{
								transaction.DisplayedPayee = transaction.ExtendedName;
							}
							else
							{
								transaction.DisplayedPayee = String.Empty;
							}
							bankFeedsTransactions.Add(transaction);
						}
					}

					if (bankFeedsTransactions.Count == 0)
					{
						return bankFeedsTransactions;
					}
				}
			}
			
			return bankFeedsTransactions;
		}

		private void GetBankFeeds()
		{
			decimal issuerId;

			issuerId = MBString.Str_Num_Val(cmbCardIssuer.Text);

			var bankAccountId = String.Empty;
			var thresholdId = String.Empty;
			
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
				// Reads the linked bank id and the last imported transaction id for the issuer in
				// one call. The two tab-separated values are taken in that order.
				var thresholdBankAccountField = MiddleMan.GetField(connection, "lgract", "bnk_id,trn_id", issuerId.ToString(), "Recnum");
				bankAccountId = MBString.Str_Nxt_Stx(ref thresholdBankAccountField, "\t");
				thresholdId = MBString.Str_Nxt_Stx(ref thresholdBankAccountField, "\t");
				// A stored threshold of 0 means nothing has been imported yet, so it is passed on
				// as empty.
				if (thresholdId == "0")
				{
					thresholdId = string.Empty;
				}				

				if (bankAccountId.Length > 0)
				{
					int lngLine = GridManager.Fnd_Lst(Grid1);

					//Update 'sample company'
					var isProv = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Proprietary;
					var isSmpl = MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "issmpl", "", "")) == 1;
					// Issuer 2002 in the sample company on the proprietary edition loads the
					// bundled sample rows instead of contacting the bank feeds service.
					if (isProv && isSmpl && issuerId == 2002)
					{
						var rowsUpdated = 0;
						// Sample rows are loaded only when no threshold is stored yet. Otherwise
						// rowsUpdated stays 0 and the "no new sample transactions" message is
						// shown.
						if (thresholdId == string.Empty)
						{
							// Sorted by trn_id descending, so the first row holds the highest
							// sample transaction id, which becomes the new threshold.
							var sql = "Select trn_id from bnktrn where bnk_id = 'BBBBBBBB-2222-CCCC-3333-DDDDDDDDDDDD ' order by bnktrn.trn_id desc";
							var resolveFields = new string[2];
							var dataReader = MiddleMan_Extensions.ReadData(connection, sql);
							var tempFields = dataReader.GetFieldData();
							if (tempFields.Count > 0)
							{
								resolveFields = MBString.ConvertToStringArray(tempFields[0]);
								thresholdId = MBString.Str_Num_Val(resolveFields[1]).ToString();
							}

							rowsUpdated = UpdatedSampleCompanyBankFeedRecords(connection, bankAccountId, thresholdId, issuerId);
						}						
						if (rowsUpdated > 0)
						{
							 MBMessageBox.mbMsgBox(rowsUpdated.ToString() + " sample bank transactions have been loaded.");
						}
						else
						{
							MBMessageBox.mbMsgBox("There aren't any new sample bank transactions to load.");
						}
					}
					else
					{
						//Normal import bankfeeds
						var bankingCloudManager = new SageBankFeeds.BankingCloudManager();
						// Asks only for transactions after thresholdId; an empty threshold
						// requests them without that limit.
						var transactions = bankingCloudManager.GetAllTransactions(issuerId.ToString(), thresholdId);

						// A missing response clears bankAccountId, so GetStoredBankFeeds below
						// adds nothing and the grid shows only what the list already holds.
						if (transactions == null || transactions.bankTransactionList == null)
						{
							bankAccountId = string.Empty;
						}
						else
						{
							var transactionsToImport = transactions.bankTransactionList.transactions;
							var length = transactionsToImport.Length;
							if (length > 0)
							{
								if (length == 1)
								{
									MBMessageBox.mbMsgBox("One transaction has been downloaded.");
                                }
								else
								{
									MBMessageBox.mbMsgBox(length + " transactions have been downloaded.");
								}
							}
							else
							{
								MBMessageBox.mbMsgBox("There aren't any new bank transactions to download.");
							}
							
							// A failed save returns before the grid is filled; the user has
							// already seen the SQL error and the download count.
							if (length > 0 && !SavedDownloadedBankTransactions(connection, transactionsToImport, transactions.bankAccount.bankAccountId, issuerId.ToString()))
							{
                                //With some rare failure at the saving only occured, not always
                                return;
                            }

							// Switches to the account id returned by the service, which is the one
							// the rows were saved under in bnktrn.
							bankAccountId = transactions.bankAccount.bankAccountId;
						}
						bankingCloudManager = null;
						
					}

					bankFeedsTransactions = GetStoredBankFeeds(bankAccountId); // ensure latest is downloaded
					//It was found that there will be some stage where the SaveDownloadedBankTransaction is fine but still cannot be reflected.
					//Hence, again doing filtering here to double ensuring record that already transferred and imported to SageBanking has to be skipped.
					//Search any record that already in Sage Banking and remove it from transaction list so that only desired transaction can be shown.
					//Get the bank feeds records in the database
					
					var transactionHashesAlreadyInSage = GetTransactionHashesAlreadyInSage(connection, bankFeedsTransactions);

					//Remove duplicate transaction hashes to ensure that only record is not already in sage
					foreach (var tranHash in transactionHashesAlreadyInSage)
					{
						// Drops every entry with a hash already in the ledger, including any
						// duplicates that share that hash.
						bankFeedsTransactions.RemoveAll(x => x.TransactionHash == tranHash);
					}
					//Order them by the most recent date first
					bankFeedsTransactions = bankFeedsTransactions.OrderByDescending(x => x.PostedDate).ToList();

					var count = 0;
					var row = string.Empty;
					foreach (var transaction in bankFeedsTransactions)
					{
						count++;
						//look for reference number first, if none then check number
						var refNum = string.Empty;
						// Check number takes priority over reference number, and the chosen value
						// is cut to at most 20 characters.
						if (transaction.CheckNumber.Length > 0)
						{
							refNum = transaction.CheckNumber;
						}
						else if (transaction.ReferenceNumber.Length > 0)
						{
							refNum = transaction.ReferenceNumber;
						}

						if (refNum.Length > 0)
						{
							refNum = refNum.Substring(0, Math.Min(refNum.Length, 20));
						}

						
						decimal preAmt;
						preAmt = default(decimal);
						decimal newAmt;
						newAmt = default(decimal);

						// The amount is negated before it is split between the two money columns.
						// A -50.00 debit becomes 50.00 and fills the first column, while a 30.00
						// deposit becomes -30.00 and fills the second. A zero amount leaves both
						// at 0.
						var lngAmount = (decimal)transaction.TransactionAmount * decimal.MinusOne;
						if (lngAmount > 0)
						{
							preAmt = lngAmount;
						}
						else
						{
							newAmt = lngAmount;
						}

						//req col 2 is payment method, 3 is credit card number
						row = issuerId + "\t\t\t" + refNum
							+ "\t\t" + transaction.DisplayedPayee
							+ "\t" + MBString.Str_Fmt_Cur(preAmt) + "\t";
							row += MBString.Str_Fmt_Cur(newAmt) + "\t"
							+ MBDate.FormatDate(transaction.PostedDate) + "\t";
						row += "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t" + "\t"
							+ "\t" + transaction.TransactionHash + GlobalConstants.CrtLnf;

						// Grows the grid when needed so that row 0 stays the header and data
						// occupies rows 1 to count. Rows beyond count are not cleared.
						if (Grid1.Rows - 1 < count)
						{
							Grid1.Rows = count + 1;
						}

						Grid1.Row = count;
						Grid1.RowSel = count;
						Grid1.Col = 1;
						Grid1.ColSel = Grid1.Cols - 1;
						Grid1.Clip = row;
					}

					// Moves the selection back to the first data row after the fill.
					Grid1.Row = 1;
					Grid1.RowSel = 1;
				}
			}
		}

		/// <summary>
		/// Inserts the posted, non-HOLD transactions into bnktrn and advances the card account's
		/// threshold, all in one database transaction. It returns false only when an SQLException
		/// is caught, after the error has been shown; the wait cursor is restored in both cases.
		/// </summary>
		internal static bool SavedDownloadedBankTransactions(Connection connection, BankTransaction[] bankTransactions, string bankAccountId, string bankAccountRecord)
		{
			var isSuccessful = true;
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				using (var sqlTransaction = connection.BeginTransaction())
				{
					var latestTransactionId = 0;
					var savedTransactionHash = string.Empty;
					for (int i = 0; i < bankTransactions.Length; i++)
					{
						// Status and type are compared case-insensitively; pending and HOLD items
						// are skipped and never set the threshold.
						if (bankTransactions[i].transactionStatus.ToUpper() == "POSTED" && bankTransactions[i].transactionType.ToUpper() != "HOLD")
						{
							var data = new List<RecordDataInfo>();
							var transHash = bankTransactions[i].transactionHash;
							
							// When this QA flag is set, each row after the first reuses the
							// previous stored hash, so duplicate hashes reach
							// GetUniqueSageBankingTransactionHash.
							if(GlobalConstants.gblnQACreateDuplicateBankFeedsTranHash && !string.IsNullOrEmpty(savedTransactionHash))
							{
								transHash = savedTransactionHash;
							}

							// The stored trnhsh is whatever this call returns for transHash within
							// the open transaction, and the next row compares against that stored
							// value.
							var uniqueTransactionHash = DBFunctions.GetUniqueSageBankingTransactionHash(sqlTransaction, transHash);
							
							data.Add(new RecordDataInfo("trnhsh", uniqueTransactionHash));
							data.Add(new RecordDataInfo("trn_id", bankTransactions[i].transactionId.ToString()));
							data.Add(new RecordDataInfo("bnk_id", bankAccountId));
							data.Add(new RecordDataInfo("trntyp", bankTransactions[i].transactionType));
							data.Add(new RecordDataInfo("amount", bankTransactions[i].transactionAmount.ToString()));
							// string.Format with {0} turns null optional fields into empty strings
							// instead of null values.
							data.Add(new RecordDataInfo("chknum", string.Format("{0}",bankTransactions[i].checkNum)));
							data.Add(new RecordDataInfo("refnum", string.Format("{0}",bankTransactions[i].referenceNumber)));
							data.Add(new RecordDataInfo("trnnme", string.Format("{0}",bankTransactions[i].name)));
							data.Add(new RecordDataInfo("extnme", string.Format("{0}",bankTransactions[i].extendedName)));
							data.Add(new RecordDataInfo("pay_id", string.Format("{0}",bankTransactions[i].payee.payeeId)));
							data.Add(new RecordDataInfo("addrs1", string.Format("{0}",bankTransactions[i].payee.address1)));
							data.Add(new RecordDataInfo("addrs2", string.Format("{0}",bankTransactions[i].payee.address2)));
							data.Add(new RecordDataInfo("ctynme", string.Format("{0}",bankTransactions[i].payee.city)));
							data.Add(new RecordDataInfo("state_", string.Format("{0}",bankTransactions[i].payee.state)));
							data.Add(new RecordDataInfo("zipcde", string.Format("{0}",bankTransactions[i].payee.postalCode)));
							
							var postedDate = bankTransactions[i].datePosted.Value;
							data.Add(new RecordDataInfo("pstdte", MBDate.FormatDate(postedDate)));
							
							// Tracks the id of the last saved transaction in array order, not the
							// highest id.
							latestTransactionId = bankTransactions[i].transactionId;

							var result = string.Empty;
							MiddleMan.AddNewParentRecord(sqlTransaction, "bnktrn", data, out result);
							savedTransactionHash = uniqueTransactionHash;
						}
					}

					// The last stored transaction id is written back to the card account as the
					// threshold for the next download, inside the same transaction as the inserts,
					// so a failure rolls back both. When nothing was posted the stored threshold
					// is left as it was.
					if (latestTransactionId > 0)
					{
						MiddleMan.IsUpdatedField(sqlTransaction, "lgract", "trn_id", $"{latestTransactionId}", bankAccountRecord, "recnum", false);
					}
					sqlTransaction.Commit();
					// Database messages raised during the transaction are shown only after the
					// commit.
					if(sqlTransaction.HasMessages())
					{
						using(var scrMsg = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
						{
							scrMsg.Show(sqlTransaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.msgbxIco_Exc, ScrollableMessage.MsgBoxButtons.msgbxBtn_Ok, ScrollableMessage.MsgBoxDefaultButton.msgbxDefBtn_Btn1);
						}						
					}
					AppTel.RecordUsage("ImportCCBankFeedsSaved");
				}           

			}
			catch (SQLException ex)
			{
				isSuccessful = false;
				ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
			
			Cursor.Current = Cursors.Default;
			return isSuccessful;
		}

		/// <summary>
		/// Returns the hashes that match an lgrtrn row in either its trnhsh or crdhsh column. Each
		/// transaction costs up to two lookups, and a hash appearing several times in the input is
		/// added several times.
		/// </summary>
		private List<string> GetTransactionHashesAlreadyInSage(Connection connection,
			List<BankFeedsTransaction> bankFeedsTransactions)
		{
			var hashInSage = new List<string>();

			foreach (var transaction in bankFeedsTransactions)
			{
				if (MiddleMan.RecordExists(connection, "lgrtrn", transaction.TransactionHash, "trnhsh")
					|| MiddleMan.RecordExists(connection, "lgrtrn", transaction.TransactionHash, "crdhsh"))
				{
					hashInSage.Add(transaction.TransactionHash);
				}
			}
			return hashInSage;
		}

		/// <summary>
		/// Re-points the bundled sample bnktrn rows to the real bank account id and stores
		/// lastTransactionId as the threshold on the lgract record glAccount, in one transaction.
		/// It returns the number of rows updated, or 0 after an SQLException has been shown.
		/// </summary>
		private int UpdatedSampleCompanyBankFeedRecords(Connection connection, string bankingCloudBankAccountId, string lastTransactionId, decimal glAccount)
        {
			int isUpdated = 0;
			try
			{
				using (var sqlTransaction = connection.BeginTransaction())
				{
					var sql = "Select _idnum from bnktrn where bnk_id = 'BBBBBBBB-2222-CCCC-3333-DDDDDDDDDDDD '";
					// Dbs_Upd_Qry sets bnk_id on each row the query selects, and its return value
					// is the count reported to the user.
					isUpdated = MiddleMan.Dbs_Upd_Qry(sqlTransaction, sql, "bnk_id", bankingCloudBankAccountId);
					MiddleMan.IsUpdatedField(sqlTransaction, "lgract", "trn_id", lastTransactionId.ToString(), glAccount.ToString(), "recnum", false);
					sqlTransaction.Commit();
					if (sqlTransaction.HasMessages())
					{
						using (var scrMsg = new ScrollableMessage(AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
						{
							scrMsg.Show(sqlTransaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.msgbxIco_Exc, ScrollableMessage.MsgBoxButtons.msgbxBtn_Ok, ScrollableMessage.MsgBoxDefaultButton.msgbxDefBtn_Btn1);
						}
					}
				}
			}
			catch (SQLException ex)
			{
				isUpdated = 0;
				ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
			}

			Cursor.Current = Cursors.Default;
			return isUpdated;
		}
	} 
}
