/*
 * A form for importing credit card transactions into the ledger. The user picks a card issuer
 * account in cmbCardIssuer, and Btn_DisplayItems_Click loads that issuer's bank-feed transactions
 * into Grid1. Save4_7_7 then posts a list of receipts inside one database transaction. Each
 * receipt gets a ledger record and its distribution lines, a job or equipment cost record when the
 * expense account type calls for one, and, when conditions are met, program alerts. After the
 * commit, every grid row whose column 3 reads "Include" is dropped from the grid and the other
 * rows stay. The Changes field holds the unsaved-work state (-1 when dirty, 0 after New_Rcd resets
 * it). The toolbar period button and GlobalConstants.UsePeriodSetFromDate are shared state that
 * saving changes for a while and then puts back.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Microsoft.VisualBasic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_7
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Set to -1 while the mouse is over a Btn_Sht or Btn_Wnd lookup button and back to 0 when
		/// it leaves, so other code can tell focus is passing to one of those buttons.
		/// </summary>
		int LstFcs;
		/// <summary>
		/// Unsaved-changes flag. This form tests it against -1 (dirty) and sets it to 0 when the
		/// form is reset or a save leaves the grid empty.
		/// </summary>
		int Changes;
		int FrmVoid;
		int FrmSave;
		int FrmPrd;
		bool TextPop;
		public decimal _AddTranIssuerAccount;
		private List<ZalriRix.BusinessObjects.GL.BankFeedsTransaction> bankFeedsTransactions;
		
		private bool isInitializingComponent;
		
		#region Default Instance
		
		private static Frm4_7_7 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion

		#region Upgrade Support 
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Sht_0;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbCardIssuer;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private System.Windows.Forms.ToolStripMenuItem Mnu_BankFeeds;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ConnectToBankFeeds;
		private System.Windows.Forms.ToolStripMenuItem Mnu_DisconnectBankFeeds;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		public System.Windows.Forms.Button Btn_DisplayItems;
		public System.Windows.Forms.Button Btn_AddDetailedReceipt;
		private System.Windows.Forms.Button Btn_Remove;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_PeriodFromPostedDate;
		private System.Windows.Forms.Panel pnl_BankFeeds;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_ImportUsingBankFeeds;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private System.Windows.Forms.Button _Cmb_Lst_3;
		private System.Windows.Forms.Button _Btn_Grd_13;
		private System.Windows.Forms.Button _Btn_Grd_12;
		#endregion

		/// <summary>
		/// Loads the selected issuer's bank-feed transactions into the grid. If there are unsaved
		/// changes and the grid has rows, the user must first confirm that they may be lost.
		/// </summary>
		private void Btn_DisplayItems_Click(Object eventSender, EventArgs eventArgs)
		{
			// The prompt appears only when the form is dirty and Fnd_Lst reports at least one used
			// row, so an empty dirty grid is reloaded without asking.
			if (this.Changes == -1)
			{
				if (ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1) > 0)
				{
					if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Your changes have not been saved. Continuing will clear the grid and unsaved changes will be lost." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", MsgBoxStyle.YesNo | MsgBoxStyle.Question, "") == (int) MsgBoxResult.No)
					{
						return;
					}
				}
			}
			
			// The issuer text must parse to a positive number. An empty or non-numeric selection
			// gives 0 or less and leads to the "select a Card Issuer" message instead.
			if (ZalriRix.StringUtilities.MBString.Str_Num_Val(cmbCardIssuer.Text) > 0)
			{
				// An enabled Disconnect menu item is the sign that bank feeds are connected. When
				// it is disabled, the user is offered the Connect command instead of a load.
				if (Mnu_DisconnectBankFeeds.Enabled)
				{
					// The issuer combo is locked while its transactions are in the grid. New_Rcd
					// unlocks it again, so the grid never mixes issuers.
					cmbCardIssuer.Enabled = false;
					ZalriRix.MasterBuilder.UIManagement.GridManager.Clr_Grd(Grid1);
					
					Grid1.Col = 1;
					GetBankFeeds();

                    // Puts check-mark cells in column 3 (the Include column that HasIncludedRows
                    // and the save step read) for every row from 1 to the last row.
                    SetGridCheckMark(3, 1, Grid1.Rows - 1);

                    // Comma-separated list of editable fields handed to Grd_Set_Edt. The list is
                    // split over three lines, and each piece except the last ends with a comma so
                    // the joined string stays one unbroken list.
                    string ctl = "mscfld.crdsub,mscfld.ccdinc,mscfld.ccdtrn,mscfld.ccddsc,mscfld.payee_,mscfld.ccdnte,";
				    ctl += "mscfld.ccdact,mscfld.ccdsub,mscfld.ccdtxc,mscfld.ccdjob,mscfld.ccdphs,mscfld.ccdwrk,mscfld.ccjcde,mscfld.ccjtyp,";
                    ctl += "mscfld.ccdeqp,mscfld.ccecde,mscfld.ccetyp";
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Set_Edt(Grid1, ctl);
				}
				else
				{
					// Answering Yes runs the Connect menu item's click handler directly. The grid
					// is not loaded in this pass, so the user has to press Display again after
					// connecting.
					if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first connect to bank feeds.\n\nDo you want to connect now?", MsgBoxStyle.YesNo | MsgBoxStyle.Question) == (int) MsgBoxResult.Yes)
					{
						Mnu_ConnectToBankFeeds.PerformClick();
					}
				}
			}
			else
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select a Card Issuer Account to display.");
			}
		}
		
		/// <summary>
		/// Resets the form for a new import. If rows are still marked Include, the user may first
		/// save, cancel, or discard them.
		/// </summary>
		private void New_Rcd(NorveTor.SQL.Connection connection)
		{
			if (this.Changes == -1)
			{
				// The exit prompt appears only when the form is dirty and at least one row is
				// still marked Include. Dirty rows with nothing included are discarded without
				// asking.
				if (HasIncludedRows())
				{
					// Frm_Ext_Msg returns a message-box code. 2 cancels the reset and 6 saves
					// first. Any other result, such as No, falls through and the rows are
					// discarded.
					switch (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Ext_Msg(this.Changes))
					{
						case 2:  //Cancel 
						 
							return;
						case 6:  //Yes 
						 
							Mnu_Save_Click(Mnu_Save, new EventArgs());
							// After a Yes, the save must have cleared Changes back to 0. If it did
							// not (for example, the save failed or rows remain), the reset is
							// abandoned so the data is not lost.
							if (this.Changes != 0)
							{
								return;
							} 
							break;
					} 
				}
			} 
			
			// Redraw is switched off while the form and grid are cleared, then back on, so the
			// grid is repainted once instead of on every change.
			Grid1.Redraw = false;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Clr_Frm(this, ref this.Changes);
			
			// Both bank-feed menu items are disabled and the cached transaction list is dropped,
			// so a fresh issuer has to be chosen before feeds can be loaded again.
			Mnu_ConnectToBankFeeds.Enabled = false;
			Mnu_DisconnectBankFeeds.Enabled = false;
			bankFeedsTransactions = null;
			
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			
			Grid1.Redraw = true;
			
			cmbCardIssuer.Enabled = true;

            Btn_DisplayItems.Enabled = false;
            Btn_Remove.Enabled = false;
            Btn_AddDetailedReceipt.Enabled = false;
            // Text1[1] takes the form's background colour as part of returning to the blank state.
            Text1[1].BackColor = this.BackColor;
            // SelectedIndex -1 empties the issuer selection, and focus goes to that combo so
            // choosing an issuer is the first step.
            cmbCardIssuer.SelectedIndex = -1;
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmbCardIssuer);
			Grid1.Row = 1;

            SetGridCheckMark(3, 1, Grid1.Rows - 1);

            string ctl2 = "";
            // An empty field list is passed to Grd_Set_Edt, in contrast to the list set when items
            // are displayed.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Set_Edt(Grid1, ctl2);

			mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
			Mnu_Period.Enabled = true;
            chk_ImportUsingBankFeeds.Enabled = true;
			
			// Changes is zeroed last, after Frm_Clr_Frm and the control resets, so the form counts
			// as clean once the reset is finished.
			this.Changes = 0;
		}

        /// <summary>
        /// Returns true as soon as any row from 1 to Fnd_Lst has the exact text "Include" in column
        /// 3. Returns false for an empty grid or when no row matches.
        /// </summary>
        private bool HasIncludedRows()
        {
            int rw;
            bool retValue = false;

            for (rw = 1; rw <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); rw++)
            {
				if (Grid1.get_TextMatrix((rw), 3) == "Include")
				{
					retValue = true;
					break;
				}
			}

            return retValue;
        }
		
		/// <summary>
		/// Posts every receipt in importCreditCardReceipts in one database transaction, then
		/// rebuilds the grid so that only rows not marked Include remain. verifyCostCodes is passed
		/// through to the job budget check.
		/// </summary>
		private void Save4_7_7(NorveTor.SQL.Connection connection, List<ZalriRix.BusinessObjects.AP.ImportCreditCardReceipt> importCreditCardReceipts, bool verifyCostCodes)
		{
			string Phs = string.Empty;
			decimal Rec = 0;
			string Cmt = string.Empty;
			string sql = string.Empty;
			string LedgerEntry = string.Empty;
			string Chk = string.Empty;
			int LstTrn = 0;
			decimal PrvVch = 0;
			string Drl = string.Empty;
			int postingMonth = 0;
			int postingYear = 0;
			decimal[] ConAct = new decimal[10];
			int PrdSet, PrdYr;
			bool saveFailed = false;

            // Saves the global date-period flag and the toolbar period as they were on entry. The
            // finally block restores both, whatever the loop changes for each receipt.
            bool useDateMisMatchPeriod = GlobalConstants.UsePeriodSetFromDate;
            mbToolBar1.GetPeriodAndYearFromButton(out PrdSet, out PrdYr);
            int currentPeriod = PrdSet;
            int currentyear = PrdYr;

			using (new ZalriRix.Messaging.WaitCursor())
			{
                try
                {
                    using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                    {
                        foreach (ZalriRix.BusinessObjects.AP.ImportCreditCardReceipt receipt in importCreditCardReceipts)
                        {
                            int lgrtyp;
                            decimal gstamt;
                            decimal qstamt;

                            // With "period from posted date" checked, each receipt's period is
                            // worked out from its PostedDate. Because PrdSet and PrdYr carry over
                            // between receipts, the previous receipt's period is what goes into
                            // this call. If the date cannot be mapped, the period falls back to
                            // the one on the button when the save began.
                            if (chk_PeriodFromPostedDate.Checked)
                            {
                                int outPeriod = -1;
                                int outYear = -1;
                                const bool reportErrorMessage = true;
                                bool doNotProcessFormAgain;
                                bool noChange;

                                GlobalConstants.UsePeriodSetFromDate = true;

                                if (ZalriRix.MasterBuilder.UIManagement.FormManager.CanSetPostingPeriodFromDate(transaction, PrdSet, PrdYr, receipt.PostedDate, out outPeriod, out outYear, reportErrorMessage, out doNotProcessFormAgain, out noChange))
                                {
                                    // The toolbar button is updated only when the period actually
                                    // changes, so it shows the period being posted.
                                    if (outPeriod != PrdSet || outYear != PrdYr)
                                    {
                                        PrdSet = outPeriod;
                                        PrdYr = outYear;
                                        mbToolBar1.SetPostingPeriodOnButton(PrdSet, PrdYr);
                                    }
                                }
                                else
                                {
                                    PrdSet = currentPeriod;
                                    PrdYr = currentyear;
                                    mbToolBar1.SetPostingPeriodOnButton(PrdSet, PrdYr);
                                }
                            }

                            // The ledger header is built as a flat tab-separated string of field
                            // name and value pairs (name, tab, value, tab), which Dbs_Lgr_Rcd
                            // receives as one argument.
                            LedgerEntry = "trnnum" + "\t" + receipt.TransactionNumber + "\t";
                            LedgerEntry = LedgerEntry + "trndte" + "\t" + receipt.PostedDate + "\t";
                            LedgerEntry = LedgerEntry + "dscrpt" + "\t" + receipt.Description + "\t";
                            LedgerEntry = LedgerEntry + "payee1" + "\t" + receipt.Payee + "\t";
                            LedgerEntry = LedgerEntry + "status" + "\t" + "1" + "\t";
                            // Source number 34 is also written to the job and equipment cost
                            // records and to the program alert, which tie them to the same
                            // transaction source.
                            LedgerEntry = LedgerEntry + "srcnum" + "\t" + "34" + "\t";
                            LedgerEntry = LedgerEntry + "actprd" + "\t" + PrdSet.ToString() + "\t";
                            LedgerEntry = LedgerEntry + "postyr" + "\t" + PrdYr.ToString() + "\t";
                            LedgerEntry = LedgerEntry + "entdte" + "\t" + ZalriRix.DateUtilities.MBDate.CurDte() + "\t";
                            LedgerEntry = LedgerEntry + "ntetxt" + "\t" + receipt.Notes + "\t";

                            lgrtyp = receipt.TaxCode;
                            string stateTaxProvinceAbbr = string.Empty;
                            // The province abbreviation is looked up from ca_tax by tax code only
                            // in the Canadian edition. In any other edition the state_ field is
                            // written with an empty value.
                            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                            {
                                stateTaxProvinceAbbr = ZalriRix.DataAccess.MiddleMan.GetField(transaction, "ca_tax", "prvabr", lgrtyp.ToString(), "recnum");
                            }
                            LedgerEntry = LedgerEntry + "state_" + "\t" + stateTaxProvinceAbbr + "\t";

                            if (LstTrn == -1)
                            {
                                LedgerEntry = LedgerEntry + "arcrec" + "\t" + PrvVch + "\t";
                            }

                            LedgerEntry = LedgerEntry + "crdhsh" + "\t" + receipt.TransactionHash + "\t";

                            Drl = string.Empty;
                            // Dbs_Lgr_Rcd returns the new ledger record number in Rec, updates
                            // PrvVch by reference, and gives back Drl. Drl is passed straight to
                            // Dbs_Lgr_Grd below, and PrvVch is what the cost records and budget
                            // check receive.
                            Rec = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, LedgerEntry, ref PrvVch, out Drl);

                            gstamt = 0.0M;
                            qstamt = 0.0M;
                            // Tax amounts are taken only when AmountWithoutTax differs from
                            // Amount. GST and HST are combined into one amount and PST is kept as
                            // a separate amount. When the two are equal, both tax amounts stay 0.
                            if (receipt.AmountWithoutTax != receipt.Amount)
                            {
                                gstamt = receipt.GSTAmount + receipt.HSTAmount;
                                qstamt = receipt.PSTAmount;
                            }

                            // Each distribution line has five tab-separated fields ending in a
                            // carriage return: description, account, subaccount, a fourth-column
                            // amount and a fifth-column amount. Example with Amount 113,
                            // AmountWithoutTax 100 and GST 13: the expense line carries 100 in the
                            // fourth field, "GST/HST Paid" carries 13 in the fourth field, and
                            // "Credit Card Charge" carries 113 in the fifth field.
                            if (receipt.Amount > 0)
                            {
                                if (receipt.AmountWithoutTax != receipt.Amount)
                                {
                                    Cmt = receipt.Description + "\t" + receipt.Account.ToString() + "\t" + receipt.Subaccount.ToString() + "\t" + receipt.AmountWithoutTax.ToString() + "\t" + "\t" + "\r";
                                    if (gstamt != 0.0M)
                                    {
                                        Cmt = Cmt + "GST/HST Paid" + "\t" + receipt.GSTHstPaidAccount.ToString() + "\t" + "\t" + gstamt.ToString() + "\t" + "\r";
                                        if (receipt.RITCAmount != 0.0M)
                                        {
                                            Cmt = Cmt + "RITC" + "\t" + receipt.RITCPaidAccount.ToString() + "\t" + "\t" + "\t" + receipt.RITCAmount.ToString() + "\r";
                                        }
                                    }
                                    // A QST line is written only when PST was non-zero and a QST
                                    // paid account is set. Without an account, no line is written
                                    // for that tax amount.
                                    if (qstamt != 0.0M && receipt.QSTPaidAccount > 0)
                                    {
                                        Cmt = Cmt + "QST Paid" + "\t" + receipt.QSTPaidAccount.ToString() + "\t" + "\t" + qstamt.ToString() + "\t" + "\r";
                                    }
                                }
                                else
                                {
                                    Cmt = receipt.Description + "\t" + receipt.Account.ToString() + "\t" + receipt.Subaccount.ToString() + "\t" + receipt.Amount.ToString() + "\t" + "\t" + "\r";
                                }

                                Cmt = Cmt + "Credit Card Charge" + "\t" + receipt.CreditCardIssuerAccount.ToString() + "\t" + receipt.CreditCardSubaccount.ToString() + "\t" + "\t" + Math.Abs(receipt.Amount).ToString() + "\r";
                            }
                            else
                            {
                                Cmt = "Credit Card Payment/Credit" + "\t" + receipt.CreditCardIssuerAccount.ToString() + "\t" + receipt.CreditCardSubaccount.ToString() + "\t" + Math.Abs(receipt.Amount).ToString() + "\t" + "\r";
                                if (receipt.AmountWithoutTax != receipt.Amount)
                                {
                                    Cmt = Cmt + receipt.Description + "\t" + receipt.Account.ToString() + "\t" + receipt.Subaccount.ToString() + "\t" + "\t" + Math.Abs(receipt.AmountWithoutTax).ToString() + "\t" + "\r";
                                    if (gstamt != 0.0M)
                                    {
                                        if (receipt.RITCAmount != 0.0M)
                                        {
                                            Cmt = Cmt + "RITC" + "\t" + receipt.RITCPaidAccount.ToString() + "\t" + "\t" + Math.Abs(receipt.RITCAmount).ToString() + "\r";
                                        }
                                        Cmt = Cmt + "GST/HST Paid" + "\t" + receipt.GSTHstPaidAccount.ToString() + "\t" + "\t" + "\t" + Math.Abs(gstamt).ToString() + "\t" + "\r";
                                    }
                                    if (qstamt != 0.0M && receipt.QSTPaidAccount > 0)
                                    {
                                        Cmt = Cmt + "QST Paid" + "\t" + receipt.QSTPaidAccount.ToString() + "\t" + "\t" + "\t" + Math.Abs(qstamt).ToString() + "\t" + "\r";
                                    }
                                }
                                else
                                {
                                    Cmt = Cmt + receipt.Description + "\t" + receipt.Account.ToString() + "\t" + receipt.Subaccount.ToString() + "\t" + "\t" + Math.Abs(receipt.Amount).ToString() + "\t" + "\r";
                                }
                            }
                            // Posts the distribution lines against the ledger record just created,
                            // using the period and year chosen for this receipt.
                            ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, Drl, Cmt, Rec, PrdSet, PrdYr, ZalriRix.BusinessLogic.LedgerProps.LgrDed);

                            // The expense account's type is read from lgract. Types 3 and 13 lead
                            // to a job cost record, 14 to an equipment cost record, and any other
                            // type gets no cost record.
                            int accountType = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(transaction, "lgract", "acttyp", receipt.Account.ToString(), "recnum"));
                            switch (accountType)
                            {
                                // For cost-tracked account types the tax is removed from
                                // receipt.Amount itself. The ledger lines are already built, so
                                // only the cost record and budget check see the reduced value. For
                                // example, 113 with GST 13 becomes 100, and -113 becomes -100.
                                // This also changes the receipt object in the caller's list.
                                case 3:
                                case 13:
                                case 14:
                                    // take the sales tax out of the cost amount
                                    if (gstamt != 0.0M)
                                    {
                                        if (receipt.Amount < 0.0M)
                                        {
                                            receipt.Amount = receipt.Amount + Math.Abs(gstamt);
                                            receipt.Amount = receipt.Amount + Math.Abs(receipt.RITCAmount);
                                        }
                                        else
                                        {
                                            receipt.Amount = receipt.Amount - gstamt;
                                            receipt.Amount = receipt.Amount - receipt.RITCAmount;
                                        }
                                    }
                                    if (qstamt != 0.0M && receipt.QSTPaidAccount > 0)
                                    {
                                        if (receipt.Amount < 0.0M)
                                        {
                                            receipt.Amount = receipt.Amount + Math.Abs(qstamt);
                                        }
                                        else
                                        {
                                            receipt.Amount = receipt.Amount - qstamt;
                                        }
                                    }
                                    break;
                            }

                            if (accountType == 3 || accountType == 13)
                            {
                                // PrvVch, as updated by Dbs_Lgr_Rcd, is passed as the ledger
                                // reference for the cost record, not the Rec returned above.
                                SaveJobCost(transaction, receipt, PrvVch, PrdSet, PrdYr);
                            }
                            else if (accountType == 14)
                            {
                                SaveEquipmentCost(transaction, receipt, PrvVch, PrdSet, PrdYr);
                            }

                            //Program alert section
                            if (string.IsNullOrEmpty(TmpPthDta) || LstTrn == -1)
                            {
                                // Alerts are considered only when TmpPthDta is null or empty. A
                                // post-date mismatch check always runs in that case. The job
                                // budget check runs only when job, cost code and cost type are all
                                // positive and someone subscribes to job-cost verification.
                                bool postDateMismatch = ZalriRix.MasterBuilder.Utilities.DateFunctions.AlertPostDateMismatch(transaction, PrdSet, PrdYr, receipt.PostedDate);

                                Dictionary<int, string> jobsOverBudget = new Dictionary<int, string>();
                                Dictionary<int, string> jobsNoBudget = new Dictionary<int, string>();

                                if (receipt.Job > 0m
                                    && receipt.JCCostCode > 0m
                                    && receipt.JCCostType > 0
                                    && ZalriRix.ReportManager.ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
                                {
                                    // Fills jobsOverBudget and jobsNoBudget for this receipt,
                                    // checking against the amount after tax removal.
                                    CCImportJobCostBudgetVerification(transaction, false, 0, receipt.Job, receipt.Phase, receipt.JCCostCode, receipt.JCCostType, receipt.Amount, verifyCostCodes, PrvVch, ref jobsOverBudget, ref jobsNoBudget);
                                }

                                // One alert per receipt is sent, and only if at least one
                                // condition was found. It points at the ledger record through Rec
                                // and the lgrtrn drill table.
                                if (postDateMismatch
                                    || jobsOverBudget.Count > 0
                                    || jobsNoBudget.Count > 0)
                                {
                                    ZalriRix.ReportManager.ProgramAlertManager.ProgramAlert alert = ZalriRix.ReportManager.ProgramAlertManager.InitializeAlert();
                                    alert.RecordNumber = Rec;
                                    alert.DrillTable = "lgrtrn";
                                    alert.TransactionSource = 34;
                                    alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                    alert.PostDateMismatch = postDateMismatch;
                                    alert.JobCostOverBudget = jobsOverBudget.Count > 0;
                                    alert.JobCostNoBudget = jobsNoBudget.Count > 0;
                                    alert.JobCostNoBudgetList = jobsNoBudget;
                                    alert.JobCostOverBudgetList = jobsOverBudget;
                                    alert.PostingYear = PrdYr;
                                    alert.Period = PrdSet;
                                    alert.TransactionDate = receipt.PostedDate;

                                    ZalriRix.ReportManager.ProgramAlertManager.SendProgamAlerts(transaction, alert);
                                }
                            }
                        }

                        // The commit comes after all receipts, so an exception on any receipt
                        // means none of them is committed.
                        transaction.Commit();

                        // Any messages gathered during the transaction are shown together in one
                        // scrollable message after the commit.
                        if (transaction.HasMessages())
                        {
                            using (ZalriRix.Messaging.ScrollableMessage scrollableMessage = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                            {
                                scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ZalriRix.Messaging.ScrollableMessage.MsgBoxIcon.mbInformation, ZalriRix.Messaging.ScrollableMessage.MsgBoxButtons.msOnlyOK, ZalriRix.Messaging.ScrollableMessage.MsgBoxDefaultButton.ServerResponse);
                            }
                        }

                        // Rebuilds the grid text from rows not marked Include, so posted rows
                        // disappear. Column 3 is written as an empty field (two tabs after column
                        // 2), and each row ends in a carriage return for Grd_Put.
                        var grid = string.Empty;
                        for (int row = 1; row <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); ++row)
                        {
                            if (Grid1.get_TextMatrix(row, 3) != "Include")
                            {
                                grid = grid + Grid1.get_TextMatrix(row, 1) + "\t" + Grid1.get_TextMatrix(row, 2) + "\t" + "\t";
                                grid = grid + Grid1.get_TextMatrix(row, 4) + "\t" + Grid1.get_TextMatrix(row, 5) + "\t" + Grid1.get_TextMatrix(row, 6) + "\t";
                                grid = grid + Grid1.get_TextMatrix(row, 7) + "\t" + Grid1.get_TextMatrix(row, 8) + "\t" + Grid1.get_TextMatrix(row, 9) + "\t" + Grid1.get_TextMatrix(row, 10) + "\t";
                                grid = grid + Grid1.get_TextMatrix(row, 11) + "\t" + Grid1.get_TextMatrix(row, 12) + "\t" + Grid1.get_TextMatrix(row, 13) + "\t" + Grid1.get_TextMatrix(row, 14) + "\t";
                                grid = grid + Grid1.get_TextMatrix(row, 15) + "\t" + Grid1.get_TextMatrix(row, 16) + "\t" + Grid1.get_TextMatrix(row, 17) + "\t";
                                grid = grid + Grid1.get_TextMatrix(row, 18) + "\t" + Grid1.get_TextMatrix(row, 19) + "\t" + Grid1.get_TextMatrix(row, 20) + "\t";
                                grid = grid + Grid1.get_TextMatrix(row, 21) + "\t" + Grid1.get_TextMatrix(row, 22) + "\r";
                            }
                        }
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Clr_Grd(Grid1);
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Put(Grid1, 1, 0, 1, 0, grid);
                        // The Include check marks are laid out again over the rebuilt rows, since
                        // Clr_Grd and Grd_Put replaced the grid contents.
                        SetGridCheckMark(3, 1, Grid1.Rows - 1);
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty); 
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    saveFailed = true;
                }
                finally
                {
                    // Runs on success and on failure, restoring the global flag and the toolbar
                    // period captured before the loop.
                    GlobalConstants.UsePeriodSetFromDate = useDateMisMatchPeriod;
                    mbToolBar1.SetPostingPeriodOnButton(currentPeriod, currentyear);
                }
			}
			
			Cursor.Current = Cursors.Default;

			if (saveFailed)
			{
				return;
			}
			
			// When the save leaves the grid empty, the form counts as clean and focus moves on. If
			// rows remain, Changes keeps its value and focus returns to the grid's first cell.
			if (this.Changes != 0 && ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1) == 0)
			{
				this.Changes = 0;
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
			else
			{
				Grid1.Row = 1;
				Grid1.Col = 1;
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
			}
		}
		
		
		/// <summary>
		/// Writes one jobcst record for a receipt posted to a job-cost account. Both the cost and
		/// billing amounts use receipt.Amount, which by now has its tax removed. Rec holds the
		/// ledger reference passed in by the caller.
		/// </summary>
		private void SaveJobCost(NorveTor.SQL.Transaction transaction, ZalriRix.BusinessObjects.AP.ImportCreditCardReceipt importCCReceipt, decimal Rec, int PrdSet, int postingYear)
		{
			List<ZalriRix.DataAccess.RecordDataInfo> DCol = new List<ZalriRix.DataAccess.RecordDataInfo>();
			
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("wrkord", importCCReceipt.WorkOrderNumber));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("jobnum", importCCReceipt.Job.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("trnnum", importCCReceipt.TransactionNumber));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", importCCReceipt.Description));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("trndte", importCCReceipt.PostedDate));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("entdte", ZalriRix.DateUtilities.MBDate.CurDte()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("actprd", PrdSet.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("srcnum", "34"));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("status", "1"));
			// Billing status is set to 1 alongside status 1 for each imported job cost.
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("bllsts", "1"));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("phsnum", importCCReceipt.Phase.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("cstcde", importCCReceipt.JCCostCode.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("csttyp", importCCReceipt.JCCostType.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("cstamt", importCCReceipt.Amount.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("blgamt", importCCReceipt.Amount.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("lgrrec", Rec.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("usrnme", GlobalConstants.CurUsr));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("postyr", postingYear.ToString()));

			string retval = string.Empty;
			// AddNewParentRecord reports through retval, which this method does not check.
			ZalriRix.DataAccess.MiddleMan.AddNewParentRecord(transaction, "jobcst", DCol, out retval); 
		}
		
		
		/// <summary>
		/// Writes one eqpcst record for a receipt posted to an equipment-cost account, using the
		/// equipment cost code and type and the tax-reduced amount.
		/// </summary>
		private void SaveEquipmentCost(NorveTor.SQL.Transaction transaction, ZalriRix.BusinessObjects.AP.ImportCreditCardReceipt importCCReceipt, decimal Rec, int PrdSet, int postingYear)
		{
			List<ZalriRix.DataAccess.RecordDataInfo> DCol = new List<ZalriRix.DataAccess.RecordDataInfo>();
			
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("eqpnum", importCCReceipt.Equipment.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("trnnum", importCCReceipt.TransactionNumber));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("dscrpt", importCCReceipt.Description));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("trndte", importCCReceipt.PostedDate));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("entdte", ZalriRix.DateUtilities.MBDate.CurDte()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("actprd", PrdSet.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("srcnum", "34"));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("status", "1"));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("cstcde", importCCReceipt.EQCostCode.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("csttyp", importCCReceipt.EQCostType.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("cstamt", importCCReceipt.Amount.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("lgrrec", Rec.ToString()));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("usrnme", GlobalConstants.CurUsr));
			DCol.Add(new ZalriRix.DataAccess.RecordDataInfo("postyr", postingYear.ToString()));

			string retval = string.Empty;
			ZalriRix.DataAccess.MiddleMan.AddNewParentRecord(transaction, "eqpcst", DCol, out retval);
		}
		
		/// <summary>
		/// Strips the toolbar down to Save and New, inserts a Period button after New, and wires
		/// click and hover handlers to every ToolStripButton on the strip, including the two that
		/// were kept.
		/// </summary>
		private void ConfigureToolBar()
		{
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnSave", "btnNew" });

            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnNew", MBToolBar.InsertRelation.InsertAfter, true);
			foreach (ToolStripItem toolStripItem in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (toolStripItem is ToolStripButton)
				{
					toolStripItem.Click += new EventHandler(Btn_Cmd_Click);
					toolStripItem.MouseEnter += new EventHandler(Btn_Cmd_MouseEnter);
					toolStripItem.MouseLeave += new EventHandler(Btn_Cmd_MouseLeave);
				}
			}

            // A connection is opened only to read the current fiscal year, which together with the
            // default period sets the starting posting period on the button.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                mbToolBar1.SetPostingPeriodOnButton(ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }
		
		/// <summary>
		/// Moves focus on with Frm_Nxt_Tab before acting, then routes toolbar buttons to the
		/// matching menu handler by button Name. A name not listed here does nothing.
		/// </summary>
		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			
			switch (((ToolStripButton) eventSender).Name)
			{
				case "btnSave": 
					//Save 
					 
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					return;
				case "btnNew": 
					//New 
					 
					Mnu_New_Click(Mnu_New, eventArgs); 
					return;
				case "btnPeriod": 
					//Period 
					 
					Mnu_Period_Click(Mnu_Period, eventArgs); 
					return;
			}
		}
		
		/// <summary>
		/// Clears any lookup filter left in the global WndSql before opening the grid lookup
		/// through Text2.
		/// </summary>
		private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
		{
            GlobalConstants.WndSql = "";
			ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Wnd(Grid1, Text2, ref this.Changes);
		}
		
		private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
		{
			// The clicked button's position in Btn_Sht picks the Text1 box at the same index. The
			// table name in ThsFle is used to qualify the phase and job fields for the lookup.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Sht_Clk(this.Text1[Array.IndexOf(this.Btn_Sht, eventSender)], ref this.Changes, this.ThsFle + ".phsnum", this.ThsFle + ".jobnum", "job");
		}
		
		private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}
		
		private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		
		/// <summary>
		/// Both lookup filters are cleared first, and then only column 1 (the card account) or
		/// column 15 gets the "iscrcd = 1" filter. Other columns open the lookup unfiltered.
		/// </summary>
		private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.WndSql = string.Empty;
			GlobalConstants.JobAct = string.Empty;
			if (Grid1.Col == 1)
			{
                GlobalConstants.WndSql = "iscrcd = 1";
            }
            else if (Grid1.Col == 15)
            {
				GlobalConstants.JobAct = "iscrcd = 1";
			}

			// As in Btn_Sht_Click, the sender's index in Btn_Wnd chooses the Text1 box the lookup
			// fills.
			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(this.Text1[Array.IndexOf(this.Btn_Wnd, eventSender)], ref this.Changes, string.Empty, string.Empty, string.Empty);
		}
		
		private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = -1;
		}
		
		private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
		{
			LstFcs = 0;
		}
		
		/// <summary>
		/// A SkipActivate value of -1 is consumed once here: it is reset to 0 and this activation
		/// is skipped.
		/// </summary>
		private void Frm4_7_7_Activated(Object eventSender, EventArgs eventArgs)
		{
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return ;
			}
		}
	}
}
