/*
 * A dialog that records one vendor payment against the first checked row of Frm4_3_2's listView1,
 * as either a manual check (IsCheckPosting true) or a bank transfer. The opener sets PayeeName,
 * Period, PostingYear and IsCheckPosting before the form loads. Load builds the title, keeps the
 * passed-in period, reduces the toolbar to its period button and defaults the transaction date.
 * Leaving the date box may move the toolbar period and sets ChangedPeriodFromDate, which Save
 * reads and clears. Save validates the cash account and the period, posts inside one transaction,
 * refreshes the calling list and closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.ReportManager;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal class RecordExternalPayment : VbxForm
	{
		#region Instance Create
		/// <summary>
		/// Cached shared instance. DefInstance builds a new one whenever this is null or disposed.
		/// </summary>
		private static RecordExternalPayment m_vb6FormDefInstance;
		/// <summary>
		/// True only while DefInstance runs the constructor, so the new form stores itself as the
		/// shared instance.
		/// </summary>
		private static bool m_InitializingDefInstance;

		public static RecordExternalPayment DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag is raised before construction because the constructor checks it to
					// register itself.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new RecordExternalPayment();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set { m_vb6FormDefInstance = value; }
		}

		/// <summary>
		/// A directly constructed form becomes the shared instance only if no instance exists and
		/// the assembly's entry point is declared by this form. A null EntryPoint, as in a library,
		/// throws inside the try, and the exception is logged.
		/// </summary>
		public RecordExternalPayment()
		{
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
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (System.Exception ex)
					{
						Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}
			// InitializeCommand1 and InitializeText1 copy designer controls into arrays, so they
			// must run after InitializeComponent has created those controls.
			InitializeComponent();
			InitializeCommand1();
			InitializeText1();
		}
		#endregion Instance Create

		#region Member Variables
		/// <summary>
		/// Appended to the window title in Load.
		/// </summary>
		public string PayeeName = string.Empty;
		/// <summary>
		/// Title built in Load; Shown turns it into a title that fits the window width.
		/// </summary>
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Designer title captured before Load extends it, and passed to Frm_Unl_Glb on close.
		/// </summary>
		private string orginalFormTitle = string.Empty;

		/// <summary>
		/// 0 normally and -1 while the mouse is over a lookup button, so Text1_Leave skips its work
		/// when focus leaves a box to click that button.
		/// </summary>
		private int LstFcs = 0;
		/// <summary>
		/// Set by the opener. Save falls back to these when the user rejects a period chosen from
		/// the date.
		/// </summary>
		public int Period = 0;
		public int PostingYear = 0;
		//The period and year that were passed in by the form that opens this form
		private int PeriodPassedIn = 0;
		private int PostingYearPassedIn = 0;
		/// <summary>
		/// Chooses the manual check path over the bank transfer path. It changes the title, hides
		/// the deposit date frame and selects the posting routine in Save.
		/// </summary>
		public bool IsCheckPosting = false;
		/// <summary>
		/// Set by Text1_Leave when the date changed the toolbar period; Save prompts once and
		/// clears it.
		/// </summary>
		private bool ChangedPeriodFromDate = false;

		public VbxCheckBox[] Check1 = new VbxCheckBox[2];
		/// <summary>
		/// Index 0 is Save and index 1 is Cancel.
		/// </summary>
		public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];
		/// <summary>
		/// Only slots 1 to 4 are filled, bound to mscfld.extnbr, extdte, extact and extdep.
		/// Handlers find a box's slot with Array.IndexOf.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[6];

		#endregion Member Variables
		#region Control button Events

		/// <summary>
		/// Every toolbar button is wired here by ConfigureToolBar, and only the period button
		/// remains, so clicks open the period menu action.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Mnu_Period_Click(this.Mnu_Period, eventArgs);
		}

		private void ExternalElectronicPayment_Shown(object sender, EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font,
				this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		/// <summary>
		/// Btn_Wnd3 serves the cash account box, Btn_Wnd2 the transaction date and Btn_Wnd1 the
		/// deposit date in its own frame.
		/// </summary>
		private void Btn_Wnd3_Click(Object eventSender, EventArgs eventArgs)
		{
			int a = 0;
			FormManager.Frm_Wnd_Clk(this.Text1[3], ref a);
		}

		private void Btn_Wnd2_Click(Object sender, EventArgs e)
		{
			int a = 0;
			FormManager.Frm_Wnd_Clk(this.Text1[2], ref a);
		}

		private void Btn_Wnd1_Click(Object sender, EventArgs e)
		{
			int a = 0;
			FormManager.Frm_Wnd_Clk(this.Text1[4], ref a);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		#endregion Control button Events

		#region Command Events
		/// <summary>
		/// The sender's slot in Command1 picks the action. A sender not in the array gives -1 and
		/// does nothing.
		/// </summary>
		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string l_Str1 = string.Empty;
			int lPeriod = 0;
			int year = 0;

			int index = System.Array.IndexOf(this.Command1, eventSender);
			switch (index)
			{
				case 0:
					// A result of 0 from the shared text verification stops the save before any
					// lookup.
					if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
					{ return;}

					int acttyp = 0;
					// Reads acttyp of the lgract record whose recnum is the numeric cash account
					// entry. Only type 1 lets the save go on.
					using(var connection = DatabaseConnection.singleton.Database.CreateConnection())
						acttyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", MBString.Str_Num_Val(Text1[3].Text).ToString(), "recnum"));

					if (acttyp != 1)
					{
						MBMessageBox.mbMsgBox("The cash account you entered is not valid.");
						FormManager.Frm_Set_Fcs(Text1[3]);
						return;
					}

					using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						// Runs only when the setting is on and the date moved the period since the
						// last save attempt.
						if (GlobalConstants.UsePeriodSetFromDate == true && ChangedPeriodFromDate == true)
						{
							// Cleared before asking, so a cancelled or declined save does not
							// prompt again.
							ChangedPeriodFromDate = false;
							mbToolBar1.GetPeriodAndYearFromButton(out lPeriod, out year);
							string msg = "The period was changed to " + lPeriod + " of fiscal year " + year + " based on the transaction date of " + Text1[2].Text + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
							msg += "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;

							// Example: opened for period 5 of 2023, date moved the toolbar to 6 of
							// 2023. Yes keeps 6, No restores 5/2023 on the toolbar, and Cancel
							// returns.
							if (Period != lPeriod || PostingYear != year)
							{
								msg += "Click No if you want to post to period " + Period + " of fiscal year " + PostingYear + ".";
								int response = MBMessageBox.mbMsgBox(msg, 3);
								if (response == 2)	//Cancel
									return;
								else if (response == 7) //No
								{
									lPeriod = Period;
									year = PostingYear;
									mbToolBar1.SetPostingPeriodOnButton(lPeriod, year);
								}
							}
							else
							{
								msg += "Click No to cancel.";
								if (MBMessageBox.mbMsgBox(msg, 4) == MBMessageBox.mbNo)//No
									return;
							}
						}

						// Read again because the No branch may have rewritten the toolbar. Without
						// the prompt, this is the first read.
						mbToolBar1.GetPeriodAndYearFromButton(out lPeriod, out year);

						if(Text1[2].Text.Trim().Length > 0)
						{
							Control possibleControlWithError = Text1[2];
							// Period check is skipped when the date is blank. A result of -1
							// aborts; the control reference may be replaced by the call.
							if (MessageStrings.Pst_Msg(lPeriod, year, ref possibleControlWithError) == -1)
								return;
						}

						// Applies only when the toolbar shows period 0 while the opener's period
						// was not 0.
						if (lPeriod == 0 && Period != 0 && LedgerProcessor.Lgr_Archive_Warning() == true)
							return;
                        
                        // On success the calling list is refreshed and the form closes. On failure
                        // it closes too, unless the failure was a period before an invoice, which
                        // keeps it open to pick another period.
                        if (IsCheckPosting == true)
                        {
                            bool postedToPeriodBeforeInvoice = false;
                            if (PayByHandWrittenCheck(connection, lPeriod, year, out postedToPeriodBeforeInvoice) == true)
                            {
                                // finish the posting
                                Frm4_3_2.DefInstance.UpdateSetToPayList(connection);
								// Message wording follows the product edition.
								string checkOrCheque = "check";
								if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
									checkOrCheque = "cheque";

								MBMessageBox.mbMsgBox("Manual " + checkOrCheque + " posting is complete.");
                                Close();
                                return;
                            }
                            else if (postedToPeriodBeforeInvoice == false)
                            {
                                Close();
                                return;
                            }
                        }
                        else
						{
							// Deposit date is required only here, because the check path hides its
							// frame.
							if (Text1[4].Text.Length == 0)
							{
								MBMessageBox.mbMsgBox("Unable to process payment. Missing required Deposit Date.");
								return;
							}

							// Runs only when posting earlier than the opener's period. Example:
							// opened at 4/2024 and posting to 2/2024 or any 2023 period checks
							// every invoice of every checked row, skipping rows with a second
							// payee.
							if (year < PostingYearPassedIn || (PostingYearPassedIn == year && lPeriod < PeriodPassedIn)) //Posting to a prior period.
								foreach (int index2 in Frm4_3_2.DefInstance.listView1.CheckedIndices)
								{
									var vendRecord = MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.Items[index2].Text);
									var secondPayee = Frm4_3_2.DefInstance.listView1.Items[index2].SubItems[Frm4_3_2.DefInstance.listView1.Columns["SecondPayee"].Index].Text;
									if (secondPayee.Length == 0)
									{
										string invRecords = Frm4_3_2.DefInstance.listView1.Items[index2].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecords"].Index].Text;
										while (invRecords.Length > 0)
										{
											// Str_Nxt_Stx takes the next tab-separated record and
											// shortens invRecords, so the loop ends when the list
											// is used up.
											string tempInvRec = MBString.Str_Nxt_Stx(ref invRecords, "\t");
											string invoicePeriod, invoiceYear;

											if (LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(connection, MBString.Str_Num_Val(tempInvRec), "acpinv", lPeriod, year, out invoicePeriod, out invoiceYear))
											{
												string msg = "Unable to process payment. Payments cannot be posted to periods prior to the invoice." +
													GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
												msg += "You selected " + invoiceYear + " for posting the payments, but invoice record " + tempInvRec + " for vendor " + vendRecord;
												msg += " is posted to " + invoicePeriod + ". The selected period needs to be " + invoicePeriod + " or later.";

												MBMessageBox.mbMsgBox(msg);
												return;
											}
										}
									}
								}

							// The form closes whether or not posting succeeded; only success
							// refreshes the list and shows the message.
							if(PayByExternalElectronicPayment(connection, lPeriod, year))
							{
								Frm4_3_2.DefInstance.UpdateSetToPayList(connection);
								MBMessageBox.mbMsgBox("Bank transfer posting is complete.");
							}
							Close();
						}
                    }
					break;
				case 1:
					// [Cancel
					Close();
					break;
			}
		}

        /// <summary>
        /// Posts only the first checked row. A row with a second payee posts nothing and returns
        /// false. The wait cursor stays on until the end.
        /// </summary>
        private bool PayByExternalElectronicPayment(Connection connection, int period, int postingYear)
		{
            Cursor.Current = Cursors.WaitCursor;
            bool postingSuccessful = false;
            var vendor = MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.CheckedItems[0].Text);
            var secondPayee = Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[Frm4_3_2.DefInstance.listView1.Columns["SecondPayee"].Index].Text;

            if (secondPayee.Length == 0)
			{
				try
				{
					using (var transaction = connection.BeginTransaction())
					{
						// Passes the row's invoice list, amounts and discount, with the cash
						// account, the toolbar period and the deposit date, all on the one
						// transaction.
						var recNum = LedgerProcessor.Lgr_Pst_Vnd_DirectDeposit(transaction, Text1[2].Text, Text1[1].Text, MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.CheckedItems[0].Text), MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[2].Text), MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendDiscountAmount"].Index].Text), Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecords"].Index].Text, Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecordsToPayAmount"].Index].Text, MBString.Str_Num_Val(Text1[3].Text), postingYear, period, string.Empty, Text1[4].Text);
						// When the post date does not match the chosen period, an alert is sent
						// inside the same transaction. It refers to the returned lgrtrn record.
						if (DateFunctions.AlertPostDateMismatch(transaction, period, postingYear, Text1[2].Text) == true)
						{
							ProgramAlertManager.ProgramAlert outboundAlert = ProgramAlertManager.InitializeAlert();
							outboundAlert.RecordNumber = recNum;
							outboundAlert.DrillTable = "lgrtrn";
							outboundAlert.TransactionSource = 29;
							outboundAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
							outboundAlert.PostDateMismatch = true;
							outboundAlert.PostingYear = postingYear;
							outboundAlert.Period = period;
							outboundAlert.TransactionDate = Text1[2].Text;
							ProgramAlertManager.SendProgamAlerts(transaction, outboundAlert);
						} 

						// Success is set only after commit. A SQL exception is logged and shown,
						// and the method returns false.
						transaction.Commit();
						postingSuccessful = true;
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Diagnostics.Log.Exception(ex,"","");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}

            Cursor.Current = Cursors.Default;
			return postingSuccessful;
		}

        /// <summary>
        /// Two passes over the row's parallel tab-separated invoice and amount lists. The first
        /// validates every invoice and stops at the first failure. The second builds the posting
        /// string.
        /// </summary>
        private bool PayByHandWrittenCheck(Connection connection, int period, int postingYear, out bool postedToPeriodBeforeInvoice)
        {
			bool postingSuccessful = false;
			var vendor = MBString.Str_Num_Val(Frm4_3_2.DefInstance.listView1.CheckedItems[0].Text);
			string invoiceRecords = Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecords"].Index].Text;
			string invoicePaymentAmounts = Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendInvoiceRecordsToPayAmount"].Index].Text;

			// check if the transaction is valid
			string origInvoiceRecords = invoiceRecords;
			// Copies kept because Str_Nxt_Str consumes the ref strings; the second pass restores
			// from them.
			string origInvoicePaymentAmounts = invoicePaymentAmounts;
			postedToPeriodBeforeInvoice = false;
			while (invoiceRecords.Length > 0)
			{
				var invoiceRecord = MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref invoiceRecords, "\t"));
				var invoicePaymentAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoicePaymentAmounts, "\t"));

				// validate the transaction
				if (IsValidInvoicePayment(connection, vendor, invoiceRecord, invoicePaymentAmount, period, postingYear, out postedToPeriodBeforeInvoice) == false)
					return false;
			}

			string vendName = Text1[1].Text;
			string remitName = string.Empty;
			string itemNumber = string.Empty;
			// The remit-to name from vndrmt is preferred; if empty, the payable record's vendor
			// name is used.
			string tempRmtNme = MiddleMan.GetField(connection, "vndrmt", "rmtnme", vendor.ToString(), "recnum");
			string tempVndNme = MiddleMan.GetField(connection, "actpay", "vndnme", vendor.ToString(), "recnum");

			if (!string.IsNullOrEmpty(tempRmtNme))
				remitName = tempRmtNme;
			else
				remitName = tempVndNme;

			// Header fields are tab-joined: name, row column 2, discount, vendor number, remit
			// name and an empty item number.
			string vendorData = vendName + "\t" + Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[2].Text + "\t"
				+ Frm4_3_2.DefInstance.listView1.CheckedItems[0].SubItems[Frm4_3_2.DefInstance.listView1.Columns["VendDiscountAmount"].Index].Text;
			vendorData += "\t" + vendor + "\t"
				+ remitName + "\t" + itemNumber + "\t";

			invoiceRecords = origInvoiceRecords;
			invoicePaymentAmounts = origInvoicePaymentAmounts;
			while (invoiceRecords.Length > 0)
			{
				var invoiceRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoiceRecords, "\t"));
				var invoicePaymentAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref invoicePaymentAmounts, "\t"));

				if (invoiceRecord > 0)
				{
					var d = MBString.Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "dscavl", invoiceRecord.ToString(), "recnum"));
					// Each invoice adds record, amount and available discount joined by CHR165,
					// then a tab. Example: invoice 101 paying 50 with discount 2 adds 101, 50 and
					// 2 so joined.
					vendorData += invoiceRecord + MBString.CHR165 + invoicePaymentAmount + MBString.CHR165 + d + "\t";
				}
			}

			try
			{
				using (var transaction = connection.BeginTransaction())
				{
					// Posting and its date alert share the transaction. A SQL exception is logged
					// and shown, and the method returns false.
					var recordNum = LedgerProcessor.Lgr_Pst_Vnd_Chk(transaction, vendorData, Text1[2].Text, MBString.Str_Num_Val(Text1[3].Text), period, postingYear);
					Reporting.CodedReports.PayableReports.HandleVendorCheckPostingDateAlert(transaction, postingYear, period, Text1[2].Text, recordNum);

					transaction.Commit();
					postingSuccessful = true;
				}
			}
			catch (NorveTor.SQL.Exceptions.SQLException ex)
			{
				Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
			}

			return postingSuccessful;
        }


		/// <summary>
		/// Returns true only when the invoice exists as a positive record, the payment fits the
		/// open balance and the period is not before the invoice's period.
		/// postedToPeriodBeforeInvoice is true only for that last case.
		/// </summary>
		private bool IsValidInvoicePayment(Connection connection, decimal vendor, decimal invRec, decimal invoiceToPayAmount, int period, int postingYear, out bool postedToPeriodBeforeInvoice)
		{
			postedToPeriodBeforeInvoice = false;
			if (invRec > 0)
			{
				// One call returns the four fields tab-separated, taken in order below.
				var rec = MiddleMan.GetField(connection, "acpinv", "dscavl,invttl,amtpad,dsctkn", invRec.ToString(), "recnum");

				decimal avlDisc = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref rec, "\t"));
				decimal invoiceTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref rec, "\t"));
				decimal amtPaidToDate = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref rec, "\t"));
				decimal discTaken = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref rec, "\t"));

				// check if it is already paid
				decimal totalApplied, balance;
				// Available discount counts toward the amount applied.
				totalApplied = invoiceToPayAmount + avlDisc;
				balance = invoiceTtl - amtPaidToDate - discTaken;

				// Half-cent tolerance, signed by direction. Example: total 100, paid 40, discount
				// taken 0 gives balance 60. Paying 58 with discount 2 passes; paying 59 overshoots
				// by 1 and fails. For a credit with balance -30, applying -31 fails. An applied
				// total of 0 always passes.
				if ((totalApplied > 0 && ((double)balance - (double)totalApplied) < -.005) || (totalApplied < 0 && ((double)balance - (double)totalApplied) > .005))
				{
					MBMessageBox.mbMsgBox("Unable to record payment. Invoice record# " + invRec + " is set to pay for more than the balance.");
					return false;
				}

				string invPeriod = string.Empty; string invoiceYear = string.Empty;
				if (LedgerProcessor.IsPaymentPeriodBeforeInvoicePeriod(connection, invRec, "acpinv", period, postingYear, out invPeriod, out invoiceYear))
				{
					string msg = "Unable to continue. Payments cannot be posted to periods prior to the invoice." +
						GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
					msg += "You selected " + invoiceYear + " for posting the payment, but invoice record " + invRec + " for vendor " + vendor;
					msg += " is posted to " + invPeriod + ". The selected period needs to be " + invPeriod + " or later.";

					MBMessageBox.mbMsgBox(msg);
					postedToPeriodBeforeInvoice = true;
					return false;
				}

				return true;
			}

			// Non-positive record numbers fail with no message.
			return false;
		}

		#endregion Command Events
		#region Form Events
		/// <summary>
		/// Only resets a pending -1 SkipActivate to 0; otherwise it does nothing.
		/// </summary>
		private void RecordExternalPayment_Activated(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}

		private void RecordExternalPayment_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string l_Str1 = string.Empty;
				int l_Num1 = 0;
				string tableUsed = "mscfld";

				// Captured before the edition and path words are appended.
				orginalFormTitle = this.Text;

				FormManager.Frm_Frm_Lod(ref l_Num1, tableUsed, this, false);
				if (IsCheckPosting)
				{
					if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
						this.Text = this.Text + "Manual Cheque to";
					else
						this.Text = this.Text + "Manual Check to";
				}
				else
					this.Text = this.Text + "Bank Transfer to";
				this.Text = this.Text + " " + PayeeName;
				this.formBasicCaption = this.Text;

				// Save off the period and year passed in so we can determine if we are posting to a prior period.
				PeriodPassedIn = Period;
				PostingYearPassedIn = PostingYear;

				ConfigureToolBar(Period, PostingYear);

				if (Text1[2].Text.Length == 0)
				{ Text1[2].Text = DateUtilities.MBDate.CurDte(); }

				if (IsCheckPosting == true)
				{
					Frame_DepositDate.Visible = false;
					this.Frame_Buttons.Top = this.Frame_DepositDate.Top;
					// Buttons move up into the hidden frame's place and the form shrinks by its
					// height.
					this.Height = this.Height - this.Frame_DepositDate.Height;
				}

				// This may move the toolbar period, but ChangedPeriodFromDate stays false, so a
				// change made at load draws no Save prompt.
				FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
			}
		}

		/// <summary>
		/// Inserts the period button, removes all others, narrows the menu to end at the toolbar
		/// and wires each remaining button to the period action.
		/// </summary>
		private void ConfigureToolBar(int postingPeriod, int postingYear)
		{
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnSave",
				MBToolBar.InsertRelation.InsertBefore, false);
			mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnPeriod" });
			this.MainMenu1.Width = mbToolBar1.Left;

			foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item as ToolStripButton != null)
					item.Click += new EventHandler(this.Btn_Cmd_Click);
			}

			mbToolBar1.SetPostingPeriodOnButton(postingPeriod, postingYear);
		}

		private void RecordExternalPayment_FormClosed(Object sender, FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this, orginalFormTitle);
		}
		/// <summary>
		/// Escape closes the form like Cancel.
		/// </summary>
		private void RecordExternalPayment_KeyDown(Object sender, KeyEventArgs eventArgs)
		{
			int keyCode = (int)eventArgs.KeyCode;
			if (keyCode == (int)Keys.Escape)
			{
				this.Close();
			}
		}
		/// <summary>
		/// Exit acts as the Cancel button.
		/// </summary>
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			Command1_Click(Command1[1], eventArgs);
		}
		public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Act_Prd(this);
		}
		/// <summary>
		/// Routes to the Save button's action.
		/// </summary>
		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			Command1_Click(Command1[0], eventArgs);
		}
		#endregion Form Event

		#region Textbox Events
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int index = 0;

			FormManager.Frm_Txt_Gfc(ref index, Text1[System.Array.IndexOf(this.Text1, eventSender)]);

			// The deposit date box adds a required-entry hint to the status text.
			if (System.Array.IndexOf(this.Text1, eventSender) == 4)
				StatusBar1.Items[0].Text += "  |  * Entry is required";

			LstFcs = 0;
		}
		private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Keys.Shift, Control and Alt are 0x10000, 0x20000 and 0x40000, so this gives 1, 2 and
			// 4 flags. Example: Ctrl+Shift+A is 0x30041, giving 3.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			int index = 0;
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref index);
		}
		private void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			int index = 0;
			FormManager.Frm_Txt_Lng(ref index, ref KeyAscii, Text1[System.Array.IndexOf(this.Text1, eventSender)]);
			// A zeroed key code from the shared handler marks the key as handled so it is
			// swallowed.
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int index = 0;
			int Cancel = 0;

			// Focus left for a lookup button: reset the flag and skip the checks.
			if (LstFcs == -1)
			{ LstFcs = 0; return; }

			if (LstFcs == 0)
			{
				index = System.Array.IndexOf(this.Text1, eventSender);
				Cancel = FormManager.Frm_Txt_Lfc(Text1[index]);
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					index = System.Array.IndexOf(this.Text1, eventSender);
					switch (index)
					{
						case 2:
							// Check to see if you need to set the posting period based
							// on the date entered.
							if (FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text))
							{ ChangedPeriodFromDate = true; }

							// An empty deposit date is filled from a valid transaction date; an
							// entered deposit date is kept.
							if (Text1[4].Text.Trim().Length == 0)
							{
								if (DateUtilities.MBDate.MbIsDate(Text1[2].Text))
								{ Text1[4].Text = Text1[2].Text; }
							}
							break;
					}
				}
			}
		}
		#endregion Text Box Events

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public System.Windows.Forms.Button Btn_Wnd3;
		private VbxTextBox _Text1_3;
		private System.Windows.Forms.Button _Command1_1;
		private System.Windows.Forms.Button _Command1_0;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel pnlBottom;
		public System.Windows.Forms.Button Btn_Wnd2;
		private System.Windows.Forms.Panel Frame_DepositDate;
		private VbxTextBox _Text1_4;
		private System.Windows.Forms.Panel Frame_Buttons;
		public System.Windows.Forms.Button Btn_Wnd1;
		private System.Windows.Forms.Label _Label1_1;

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecordExternalPayment));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.Btn_Wnd3 = new System.Windows.Forms.Button();
			this.Btn_Wnd2 = new System.Windows.Forms.Button();
			this.Btn_Wnd1 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this._Text1_3 = new VbxTextBox();
			this._Command1_1 = new System.Windows.Forms.Button();
			this._Command1_0 = new System.Windows.Forms.Button();
			this._Text1_2 = new VbxTextBox();
			this._Text1_1 = new VbxTextBox();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new MBToolBar();
			this.pnlBottom = new System.Windows.Forms.Panel();
			this.Frame_DepositDate = new System.Windows.Forms.Panel();
			this._Label1_1 = new System.Windows.Forms.Label();
			this._Text1_4 = new VbxTextBox();
			this.Frame_Buttons = new System.Windows.Forms.Panel();
			this.MainMenu1.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.pnlBottom.SuspendLayout();
			this.Frame_DepositDate.SuspendLayout();
			this.Frame_Buttons.SuspendLayout();
			this.SuspendLayout();
			// 
			// Btn_Wnd3
			// 
			this.Btn_Wnd3.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Wnd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd3.FlatAppearance.BorderSize = 0;
			this.Btn_Wnd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Wnd3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Wnd3.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd3.Image")));
			this.Btn_Wnd3.Location = new System.Drawing.Point(390, 3);
			this.Btn_Wnd3.Name = "Btn_Wnd3";
			this.Btn_Wnd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Wnd3.Size = new System.Drawing.Size(20, 23);
			this.Btn_Wnd3.TabIndex = 9;
			this.Btn_Wnd3.TabStop = false;
			this.Btn_Wnd3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Btn_Wnd3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTip1.SetToolTip(this.Btn_Wnd3, "Display lookup window");
			this.Btn_Wnd3.UseVisualStyleBackColor = false;
			this.Btn_Wnd3.Click += new System.EventHandler(this.Btn_Wnd3_Click);
			this.Btn_Wnd3.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this.Btn_Wnd3.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// Btn_Wnd2
			// 
			this.Btn_Wnd2.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Wnd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd2.FlatAppearance.BorderSize = 0;
			this.Btn_Wnd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Wnd2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Wnd2.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd2.Image")));
			this.Btn_Wnd2.Location = new System.Drawing.Point(390, 56);
			this.Btn_Wnd2.Name = "Btn_Wnd2";
			this.Btn_Wnd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Wnd2.Size = new System.Drawing.Size(20, 23);
			this.Btn_Wnd2.TabIndex = 10;
			this.Btn_Wnd2.TabStop = false;
			this.Btn_Wnd2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Btn_Wnd2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTip1.SetToolTip(this.Btn_Wnd2, "Display calendar");
			this.Btn_Wnd2.UseVisualStyleBackColor = false;
			this.Btn_Wnd2.Click += new System.EventHandler(this.Btn_Wnd2_Click);
			this.Btn_Wnd2.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this.Btn_Wnd2.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// Btn_Wnd1
			// 
			this.Btn_Wnd1.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_Wnd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.Btn_Wnd1.FlatAppearance.BorderSize = 0;
			this.Btn_Wnd1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.Btn_Wnd1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Btn_Wnd1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_Wnd1.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd1.Image")));
			this.Btn_Wnd1.Location = new System.Drawing.Point(390, 2);
			this.Btn_Wnd1.Name = "Btn_Wnd1";
			this.Btn_Wnd1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_Wnd1.Size = new System.Drawing.Size(20, 23);
			this.Btn_Wnd1.TabIndex = 17;
			this.Btn_Wnd1.TabStop = false;
			this.Btn_Wnd1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Btn_Wnd1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.ToolTip1.SetToolTip(this.Btn_Wnd1, "Display calendar");
			this.Btn_Wnd1.UseVisualStyleBackColor = false;
			this.Btn_Wnd1.Click += new System.EventHandler(this.Btn_Wnd1_Click);
			this.Btn_Wnd1.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this.Btn_Wnd1.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// MainMenu1
			// 
			this.MainMenu1.AutoSize = false;
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_File,
				this.Mnu_Edit});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(162, 27);
			this.MainMenu1.TabIndex = 18;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator1,
				this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 23);
			this.Mnu_File.Text = "&File";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(90, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(93, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_Period});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 23);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Period
			// 
			this.Mnu_Period.Name = "Mnu_Period";
			this.Mnu_Period.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M);
			this.Mnu_Period.Size = new System.Drawing.Size(153, 22);
			this.Mnu_Period.Text = "P&eriod";
			this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = false;
			this._Text1_3.DataField = "mscfld.extact";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(189, 3);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(200, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 1;
			this._Text1_3.Tag = "";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Command1_1
			// 
			this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_1.Location = new System.Drawing.Point(330, 5);
			this._Command1_1.Name = "_Command1_1";
			this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_1.Size = new System.Drawing.Size(78, 25);
			this._Command1_1.TabIndex = 7;
			this._Command1_1.Text = "Cancel";
			this._Command1_1.UseVisualStyleBackColor = true;
			this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Command1_0
			// 
			this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_0.Location = new System.Drawing.Point(247, 5);
			this._Command1_0.Name = "_Command1_0";
			this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_0.Size = new System.Drawing.Size(78, 25);
			this._Command1_0.TabIndex = 6;
			this._Command1_0.Text = "Save";
			this._Command1_0.UseVisualStyleBackColor = true;
			this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = false;
			this._Text1_2.DataField = "mscfld.extdte";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(189, 56);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(200, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 3;
			this._Text1_2.Tag = "";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = false;
			this._Text1_1.DataField = "mscfld.extnbr";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(189, 29);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(200, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 2;
			this._Text1_1.Tag = "";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 194);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(447, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(432, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(179, 0);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(268, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			// 
			// pnlBottom
			// 
			this.pnlBottom.Controls.Add(this._Text1_3);
			this.pnlBottom.Controls.Add(this.Btn_Wnd3);
			this.pnlBottom.Controls.Add(this.Btn_Wnd2);
			this.pnlBottom.Controls.Add(this._Text1_1);
			this.pnlBottom.Controls.Add(this._Text1_2);
			this.pnlBottom.Location = new System.Drawing.Point(0, 43);
			this.pnlBottom.Name = "pnlBottom";
			this.pnlBottom.Size = new System.Drawing.Size(447, 83);
			this.pnlBottom.TabIndex = 3;
			// 
			// Frame_DepositDate
			// 
			this.Frame_DepositDate.Controls.Add(this._Label1_1);
			this.Frame_DepositDate.Controls.Add(this.Btn_Wnd1);
			this.Frame_DepositDate.Controls.Add(this._Text1_4);
			this.Frame_DepositDate.Location = new System.Drawing.Point(0, 125);
			this.Frame_DepositDate.Name = "Frame_DepositDate";
			this.Frame_DepositDate.Size = new System.Drawing.Size(447, 35);
			this.Frame_DepositDate.TabIndex = 11;
			// 
			// _Label1_1
			// 
			this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_1.Location = new System.Drawing.Point(55, 5);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new System.Drawing.Size(130, 15);
			this._Label1_1.TabIndex = 18;
			this._Label1_1.Text = "* Deposit Date";
			this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_4
			// 
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = false;
			this._Text1_4.DataField = "mscfld.extdep";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(189, 2);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(200, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 4;
			this._Text1_4.Tag = "ND";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Frame_Buttons
			// 
			this.Frame_Buttons.Controls.Add(this._Command1_0);
			this.Frame_Buttons.Controls.Add(this._Command1_1);
			this.Frame_Buttons.Location = new System.Drawing.Point(0, 158);
			this.Frame_Buttons.Name = "Frame_Buttons";
			this.Frame_Buttons.Size = new System.Drawing.Size(447, 35);
			this.Frame_Buttons.TabIndex = 56;
			// 
			// RecordExternalPayment
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(447, 216);
			this.Controls.Add(this.Frame_DepositDate);
			this.Controls.Add(this.Frame_Buttons);
			this.Controls.Add(this.pnlBottom);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(3, 41);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecordExternalPayment";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Record Payment by ";
			this.Activated += new System.EventHandler(this.RecordExternalPayment_Activated);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RecordExternalPayment_FormClosed);
			this.Load += new System.EventHandler(this.RecordExternalPayment_Load);
			this.Shown += new System.EventHandler(this.ExternalElectronicPayment_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RecordExternalPayment_KeyDown);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlBottom.ResumeLayout(false);
			this.pnlBottom.PerformLayout();
			this.Frame_DepositDate.ResumeLayout(false);
			this.Frame_DepositDate.PerformLayout();
			this.Frame_Buttons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Binds designer buttons to Command1: 0 Save and 1 Cancel.
		/// </summary>
		private void InitializeCommand1()
		{
			this.Command1[1] = _Command1_1;
			this.Command1[0] = _Command1_0;
		}

		/// <summary>
		/// Binds the four designer boxes to their Text1 slots; slots 0 and 5 stay null.
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[4] = _Text1_4;
			this.Text1[3] = _Text1_3;
			this.Text1[2] = _Text1_2;
			this.Text1[1] = _Text1_1;
		}
		#endregion Windows Form Designer generated code
	}
}
