/*
 * Loads a credit card issuer's uncleared transactions into Grid1 for reconciliation. Dsp_Rcd reads
 * the issuer from cmbCardIssuer and an optional cutoff date from Text1[2]. It has
 * Dsp_Rcd_CCPayments collect payment entries (srcnum 28) into the Pymnt arrays, and
 * DisplayCCPaymentsInGrid writes them under a bold Payments heading. It then gathers the remaining
 * pricrd and ledger entries into the parallel RcdNum, TrnDate, Amt and SubAccount arrays, sorts
 * them in place with Dsp_Rcd_Swp_Rcd and writes them under bold sub-account headings from
 * AddSubAccountRow. All arrays are 1-based with slot 0 unused, pricrd entries carry negated record
 * numbers, and cardRows and rowSubaccount record which grid rows are headings and which
 * sub-account each row belongs to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.Messaging.ClientSideMessaging.ProductMessaging;
using PelraRo.HostingFramework.Proxy;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.ReportDefinitionFileHelpers;
using ZalriRix.SpecificAccountDefinition;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.DataAccessHelpers;
using ZalriRix.Messaging.ClientSideMessaging;
using ZalriRix.NumberUtilities;
using ZalriRix.SecurityManager;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.Xml.BusinessClasses;
using Sage.Net;
using NorveTor.SQL;
using NorveTor.Xml.TransactionXmlManager;
using NorveTor.Bratalin;



namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_5
		: VbxForm 
	{
		private int Changes;
		/// <summary>
		/// Refreshed by Dsp_Rcd with the numeric value of Text1[4] each time the grid is rebuilt.
		/// </summary>
		private decimal TtlRec;
		private decimal TtlRecDte;
		private int AdjTtlRec;
		private int FrmSave;
		private int GrdChg;
		private int LstFcs;
		/// <summary>
		/// Grid row numbers of the bold heading rows, meaning the Payments heading and every
		/// sub-account heading; rebuilt by Dsp_Rcd and queried through IsCreditCardRow.
		/// </summary>
		private List<int> cardRows;
		private decimal existingDisplayedReconciliationRecord;
		private List<BankFeedsTransaction> bankFeedsTransactions;
		private bool isInitializingComponent;
		private static Frm4_7_5 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_GoToTrans;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public VbxTextBox Text6;
		public MBGrid Grid1;
		public System.Windows.Forms.Button Btn_Display;
		private VbxTextBox _Text1_4;
		private System.Windows.Forms.Button _Btn_Grd_13;
		private System.Windows.Forms.Button _Btn_Grd_12;
		public VbxPanel Frame_GridBtn;
		private VbxTextBox _Text1_2;
		public System.Windows.Forms.Label Label6;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_AddTrans;
        private System.Windows.Forms.ToolStripMenuItem Mnu_RefreshGrid;
        public VbxComboBox cmbCardIssuer;
        private VbxPanel vbxPanel1;
        private System.Windows.Forms.Button _Btn_View_2;
        private System.Windows.Forms.Button _Btn_View_1;
        private System.Windows.Forms.Label _Label5_0;
        private System.Windows.Forms.Label _Label4_0;
        private System.Windows.Forms.Label _Label3_0;
        public VbxTextBox Text11;
        public VbxTextBox Text3;
        public VbxTextBox Text12;
        public VbxTextBox Text5;
        private System.Windows.Forms.Label _Label5_1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public VbxTextBox Text8;
        public VbxTextBox Text7;
        public VbxComboBox cmbCardAccounts;
        private System.Windows.Forms.ToolStripMenuItem Mnu_PreviousReconciliations;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SavedReconciliaitons;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem Mnu_UndoFinal;
		private ToolStripMenuItem Mnu_BankFeeds;
		private ToolStripMenuItem Mnu_ConnectToBankFeeds;
		private ToolStripMenuItem Mnu_DisconnectBankFeeds;
		private ToolStripMenuItem Mnu_ShowBankFeedsTransactions;
		private ToolStripSeparator toolStripSeparator2;

		/// <summary>
		/// Rebuilds Grid1 from scratch. It clears the grid, the combo and the row maps, shows
		/// payments first and then every other uncleared entry for the issuer sorted by
		/// sub-account, sign and date, and finally refreshes totals, alignment, focus and menu
		/// state. Drawing stays off until all rows are written, so the grid repaints once.
		/// </summary>
		private void Dsp_Rcd(Connection connection)
		{
			string Cleared = String.Empty;
			string RcdCheckNumber = String.Empty;
			string TrnDte = String.Empty;
			string Dscrpt = String.Empty;
			string Reconciled = String.Empty;
			string Reference = String.Empty;
			string Clp = String.Empty;
			int kk = 0;
			int NumChg;
			decimal recordCard = 0;
			decimal recordNumber;
			decimal prevRecordNumber;
			decimal detailNumber;
			decimal prevDetailNumber;
			int Cnt = 0;
			string Sql;
			string DtaStr;
			string FaxNme = String.Empty;
			string Formatstring;
			decimal TtlDbt;
			decimal TtlCrd;
			string varOrder = String.Empty;
			string CardAccountForNewUnrecoTrans;
			bool Fdg;
			Grid1.Redraw = false;
			// A non-empty Text1[2] acts as a cutoff that limits ledger lines to trndte on or
			// before it; when it is empty there is no date limit. The same value is passed on to
			// the payments query.
			CardAccountForNewUnrecoTrans = Text1[2].Text.Trim();
			DtaStr = recordCard.ToString();
			TtlRec = MBString.Str_Num_Val(Text1[4].Text);
			// The issuer combo's text is parsed as a number and used as the control account in
			// every query below.
			decimal ctrlAccount = MBString.Str_Num_Val(cmbCardIssuer.Text);
            GridManager.Clr_Grd(Grid1);
            cmbCardAccounts.SelectedIndex = -1;
            cmbCardAccounts.Items.Clear();
            // Headings and combo items are regenerated below, so nothing from a previous display
            // may survive.
            cardRows = new List<int>();

			// Each array starts with a single unused slot 0; entries are stored from index 1, and
			// the arrays grow by one per entry.
			RcdNum = new decimal[1];
			TrnDate = new string[1];
			Amt = new decimal[1];
            SubAccount = new decimal[1];
			PymntRcdNum = new decimal[1];
			PymntTrnDate = new string[1];
			PymntAmt = new decimal[1];
            PymntSubAccount = new decimal[1];
            int NumPymntRcd = 0;

            // Maps each grid row to the sub-account it belongs to; payment rows map to 0.
            rowSubaccount = new Dictionary<int, decimal>();

            // The Pymnt arrays passed by ref are the form's fields, so DisplayCCPaymentsInGrid
            // reads what this call fills. kk comes back as the last grid row written by the
            // payments block, or 1 when there were no payments.
            Dsp_Rcd_CCPayments(connection, ctrlAccount, CardAccountForNewUnrecoTrans, ref NumPymntRcd, ref PymntRcdNum, ref PymntTrnDate, ref PymntAmt, ref PymntSubAccount);
            DisplayCCPaymentsInGrid(connection, ref kk, NumPymntRcd);

            // Selects pricrd entries that are not payments (srcnum 28), not yet cleared (ccrclr =
            // 0) and not status 3.
            Sql = "Select recnum,trndte,dbtamt,crdamt,subact From pricrd where issuer = " + ctrlAccount.ToString() + " and status <> 3 and srcnum <> 28 and ccrclr = 0";
            string[] varFlds = new string[6];
            RowData rowData = connection.ReadData(Sql);
			List<string> records = rowData.GetFieldData();
            foreach (var record in records)
            {
                // Fields are read from index 1 in select-list order: 1 recnum, 2 trndte, 3 dbtamt,
                // 4 crdamt, 5 subact.
                varFlds = MBString.ConvertToStringArray(record);
                Cnt = Cnt + 1;
                Array.Resize(ref RcdNum, Cnt + 1);
                Array.Resize(ref TrnDate, Cnt + 1);
                Array.Resize(ref Amt, Cnt + 1);
                Array.Resize(ref SubAccount, Cnt + 1);

                // Negated so that later code can tell a pricrd entry (RcdNum < 0) from a ledger
                // entry (RcdNum > 0).
                RcdNum[Cnt] = -MBString.Str_Num_Val(varFlds[1]);
                TrnDate[Cnt] = varFlds[2];
                SubAccount[Cnt] = MBString.Str_Num_Val(varFlds[5]);
                // The amount is the absolute crdamt minus dbtamt. For example, crdamt -40 with
                // dbtamt 0 gives 40, and crdamt 0 with dbtamt 25 gives -25.
                Amt[Cnt] = Math.Abs(MBString.Str_Num_Val(varFlds[4])) - MBString.Str_Num_Val(varFlds[3]);
            }

            // Any # typed into the cutoff is stripped so the value sits cleanly between the # date
            // delimiters of the query.
            if (CardAccountForNewUnrecoTrans.Length > 0)
            {
                Sql = "Select lgrtrn.recnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.active,lgtnln.subact from lgtnln,lgrtrn,lgtnln " +
                            "inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ctrlAccount.ToString() + " and lgrtrn.status <> 3 and lgrtrn.srcnum <> 28 and lgrtrn.ccrclr = 0 and lgrtrn.trndte <= #" + CardAccountForNewUnrecoTrans.Replace("#", String.Empty) + "#";
            }
            else
            {
                Sql = "Select lgrtrn.recnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.active,lgtnln.subact from lgtnln,lgrtrn,lgtnln " +
                      "inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ctrlAccount.ToString() + " and lgrtrn.status <> 3 and lgrtrn.srcnum <> 28 and lgrtrn.ccrclr = 0 ";
            }

            // Ordering by recnum and then subact puts the lines of one record and sub-account next
            // to each other, which the grouping loop below depends on.
            Sql += " Order by lgrtrn.recnum,lgtnln.subact,lgrtrn.trndte";
			varFlds = new string[7];
			RowData rowDataTwo = connection.ReadData(Sql);
			List<string> recordList = rowDataTwo.GetFieldData();
            recordNumber = 0;
            detailNumber = 0;
            prevRecordNumber = 0;
            prevDetailNumber = 0;
            TtlDbt = 0;
            TtlCrd = 0;
            int i = 0;

			while (i < recordList.Count)
			{
                // In this query field 6 is subact; field 5 (active) is not used by this loop.
                varFlds = MBString.ConvertToStringArray(recordList[i]);
                i++;
                recordNumber = MBString.Str_Num_Val(varFlds[1]);
                detailNumber = MBString.Str_Num_Val(varFlds[6]);

                // Consecutive lines with the same recnum and subact are merged into one entry by
                // summing their debits and credits; a new pair opens a new slot.
                if (recordNumber == prevRecordNumber && detailNumber == prevDetailNumber)
                {
                    TtlDbt = TtlDbt + MBString.Str_Num_Val(varFlds[3]);
                    TtlCrd = TtlCrd + MBString.Str_Num_Val(varFlds[4]);
                }
                else
                {
                    Cnt = Cnt + 1;
                    Array.Resize(ref RcdNum, Cnt + 1);
                    Array.Resize(ref TrnDate, Cnt + 1);
                    Array.Resize(ref Amt, Cnt + 1);
                    Array.Resize(ref SubAccount, Cnt + 1);

                    RcdNum[Cnt] = MBString.Str_Num_Val(varFlds[1]);
                    TrnDate[Cnt] = varFlds[2];
                    SubAccount[Cnt] = MBString.Str_Num_Val(varFlds[6]);
                    TtlDbt = MBString.Str_Num_Val(varFlds[3]);
                    TtlCrd = MBString.Str_Num_Val(varFlds[4]);
                }

                // Rewritten after every line, so the slot always holds the running credit minus
                // debit. For example, debit 30 and debit 20 on recnum 10 / subact 5 leave Amt =
                // -50.
                Amt[Cnt] = TtlCrd - TtlDbt;
                prevRecordNumber = recordNumber;
                prevDetailNumber = detailNumber;
            }

            // Sort pass 1 is a gnome-style insertion sort by ascending sub-account.
            // Dsp_Rcd_Swp_Rcd swaps Qq and Qq+1 and steps Qq back, so a smaller entry walks left
            // until it meets one that is not larger. Only a strict less-than swaps, so equal keys
            // keep their order. Nothing moves when Cnt is 0 or 1.
            int Qq = 1;
			while (Qq < Cnt)
			{
				Fdg = false;
				while (Qq > 0)
				{
					if (SubAccount[Qq + 1] < SubAccount[Qq])
					{
						Dsp_Rcd_Swp_Rcd(ref Qq, RcdNum, TrnDate, Amt, SubAccount);
                    }
					else
					{
						Fdg = true;
					}
					if (Fdg) break;
                }
				Qq = Qq + 1;
            }

            // Sort pass 2 works within one sub-account: negative amounts move ahead of positive
            // and zero ones and are ordered most negative first. Positive and zero amounts never
            // move, and no entry crosses into another sub-account.
            Qq = 1;
			while (Qq < Cnt)
			{
				Fdg = false;
				while (Qq > 0)
				{
					if (SubAccount[Qq + 1] == SubAccount[Qq])
					{
						if (Amt[Qq + 1] < Amt[Qq] && Amt[Qq + 1] < 0)
						{
							Dsp_Rcd_Swp_Rcd(ref Qq, RcdNum, TrnDate, Amt, SubAccount);
						}
						else
						{
							Fdg = true;
						}
					}
					else
					{
						Fdg = true;
					}
					if (Fdg) break;
                }
				Qq = Qq + 1;
			}

            // Sort pass 3 orders neighbours in one sub-account that share a sign by ascending date
            // via MBDate.Date2Num, so negatives and positives each read oldest first. Zero amounts
            // match neither sign and stay where they are.
            Qq = 1;
			while (Qq < Cnt)
			{
				Fdg = false;
				while (Qq > 0)
				{
					if (SubAccount[Qq + 1] == SubAccount[Qq])
					{
						if (((Amt[Qq] < 0 && Amt[Qq + 1] < 0) || (Amt[Qq] > 0 && Amt[Qq + 1] > 0)) &&
							MBDate.Date2Num(TrnDate[(Qq + 1)]) < MBDate.Date2Num(TrnDate[Qq]))
						{
							Dsp_Rcd_Swp_Rcd(ref Qq, RcdNum, TrnDate, Amt, SubAccount);
						}
						else
						{
							Fdg = true;
						}
                    }
					else
					{
						Fdg = true;
					}

					if (Fdg) break;
				}
				Qq = Qq + 1;
            }
            // Amounts get thousands separators and two decimals; for example, 1234.5 becomes
            // 1,234.50.
            Formatstring = "###,###,###,###,##0.00";
			// If slot 0 is the only slot, no non-payment entries were found and nothing more is
			// written.
			if (SubAccount.GetUpperBound(0) > 0)
			{
				// kk above 1 means the payments block was written and kk points at its last row,
				// so step one past it. For example, three payments fill rows 2 to 4 under the
				// heading at row 1, and the first sub-account heading goes to row 5.
				if (kk > 1)
				{
					kk = kk + 1;
				}
                // The first heading is for the smallest sub-account, which pass 1 has put in slot
                // 1; AddSubAccountRow leaves kk on the row after that heading.
                decimal lastSubAccount = SubAccount[1];
                AddSubAccountRow(connection, SubAccount[1], ref lastSubAccount, ctrlAccount, ref kk);

                // Stepped back because the loop increments kk before writing each entry.
                kk = kk - 1;
                for (Qq = 1; Qq <= Cnt; Qq++)
                {
                    kk = kk + 1;

                    if (RcdNum[Qq] > 0)
                    {
                        // Because entries are sorted by sub-account, a larger value marks the
                        // start of a new group. Its heading takes the current row and kk moves
                        // down, so the entry lands after the heading.
                        if (SubAccount[Qq] > lastSubAccount)
                        {
                            AddSubAccountRow(connection, SubAccount[Qq], ref lastSubAccount, ctrlAccount, ref kk);
                        }

                        // Returns the listed ledger fields as one tab-separated string; each
                        // Str_Nxt_Str call takes the next piece in the listed order.
                        DtaStr = MiddleMan.GetField(connection, "lgrtrn", "trnnum,trndte,dscrpt,payee1,ccract,trnhsh", RcdNum[Qq].ToString(), "recnum");
                        RcdCheckNumber = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        TrnDte = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Dscrpt = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        FaxNme = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Cleared = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        varOrder = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        // The hash only counts as a bank match if it exists among the bank
                        // transactions; otherwise it is dropped and the row can show Clear at
                        // most.
                        if (!TranHashExistsInBankTran(connection, varOrder))
                        {
                            varOrder = String.Empty;
                        }

                        // ccract = 1 marks a cleared entry, shown as Match when a bank hash
                        // remains and Clear otherwise; uncleared rows show blank.
                        if (Cleared == "1")
                        {
                            if (varOrder.Length > 0)
                            {
                                Reconciled = "Match";
                            }
                            else
                            {
                                Reconciled = "Clear";
                            }
                        }
                        else
                        {
                            Reconciled = "";
                        }

                        // The payee is used as the reference text when present; otherwise the
                        // description is used.
                        if (FaxNme.Length == 0)
                        {
                            Reference = Dscrpt;
                        }
                        else
                        {
                            Reference = FaxNme;
                        }

                        // Negative amounts go in the first amount column and positive ones in the
                        // second, leaving the other column empty. The row's columns are record
                        // number, status, number, date, reference, negative amount, positive
                        // amount and hash.
                        if (Amt[Qq] < 0)
                        {
                            Clp = RcdNum[Qq] + "\t" + Reconciled + "\t" + RcdCheckNumber +
                                  "\t" + TrnDte + "\t" + Reference + "\t" +
                                  Amt[Qq].ToString(Formatstring) +
                                  "\t\t" +
                                  varOrder + GlobalConstants.CrtLnf;
                        }
                        else
                        {
                            Clp = RcdNum[Qq] + "\t" + Reconciled + "\t" + RcdCheckNumber +
                                  "\t" + TrnDte + "\t" + Reference + "\t\t" +
                                  Amt[Qq].ToString(Formatstring) + "\t"
                                  + varOrder + GlobalConstants.CrtLnf;
                        }
                    }
                    else
                    {
                        if (SubAccount[Qq] > lastSubAccount)
                        {
                            AddSubAccountRow(connection, SubAccount[Qq], ref lastSubAccount, ctrlAccount, ref kk);
                        }

                        // The record number is made positive again for the pricrd lookup; here
                        // paydsc supplies the reference and active supplies the cleared flag.
                        DtaStr = MiddleMan.GetField(connection, "pricrd", "trnnum,trndte,paydsc,active,trnhsh", Math.Abs(RcdNum[Qq]).ToString(),
                            "recnum");
                        RcdCheckNumber = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        TrnDte = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Reference = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Cleared = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        varOrder = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");

                        if (Cleared == "1")
                        {
                            if (varOrder.Length > 0)
                            {
                                Reconciled = "Match";
                            }
                            else
                            {
                                Reconciled = "Clear";
                            }
                        }
                        else
                        {
                            Reconciled = "";
                        }

                        if (Amt[Qq] < 0)
                        {
                            // The P prefix and the absolute record number mark a pricrd row in
                            // column 1.
                            Clp = "P  " + Math.Abs(RcdNum[Qq]) + "\t" + Reconciled + "\t" + RcdCheckNumber + "\t" +
                                  TrnDte + "\t" + Reference + "\t" +
                                  Amt[Qq].ToString(Formatstring) + "\t\t"
                                  + varOrder + GlobalConstants.CrtLnf;
                        }
                        else
                        {
                            Clp = "P  " + Math.Abs(RcdNum[Qq]) + "\t" + Reconciled + "\t" + RcdCheckNumber + "\t" +
                                  TrnDte + "\t" + Reference + "\t\t" +
                                  Amt[Qq].ToString(Formatstring) + "\t"
                                  + varOrder + GlobalConstants.CrtLnf;
                        }
                    }

                    // The grid grows on demand; Rows includes row 0, so writing row kk needs Rows
                    // of at least kk + 1.
                    if (Grid1.Rows - 1 < kk)
                    {
                        Grid1.Rows = kk + 1;
                    }

                    // Selecting from column 1 to the last column lets the tab-separated Clip text
                    // fill the whole row.
                    Grid1.Row = kk;
                    Grid1.RowSel = kk;
                    Grid1.Col = 1;
                    Grid1.ColSel = Grid1.Cols - 1;
                    Grid1.Clip = Clp;

					// Only the first mapping for a row is kept; each entry row maps to the
					// sub-account of its group.
					if (!rowSubaccount.ContainsKey(kk))
						rowSubaccount.Add(kk, lastSubAccount);
                }
			}


			// The Fnd_Lst result bounds the check-mark setup and the heading alignment loop below.
			NumChg = GridManager.Fnd_Lst(Grid1);
			SetGridCheckMark(2, 1, NumChg);
			Dsp_Ttl(connection, false);

			Cursor.Current = Cursors.Default;

			Grid1.Row = 1;
			Grid1.Col = 1;
			Grid1.MakeCellVisible();
			GridManager.Grd_Ren(Grid1, 1);
            Grid1.Redraw = true;

            Grid1.Col = 2;

            // Heading rows found in cardRows get column 2 left-aligned.
            for (kk=1; kk<=NumChg; kk++)
			{
                if (IsCreditCardRow(kk))
                {
                    Grid1.Row = kk;
                    Grid1.CellAlignment = 0;  // left
                }
			}

			Grid1.Refresh();
			FormManager.Frm_Set_Fcs(Grid1);
			
			Grid1.Col = 1;
			// Walks rows 1 to 4 in column 1 and stops at the first non-bold one, so the current
			// row lands on the first transaction rather than on a heading.
			for (kk=1; kk<=4; kk++)
			{
				Grid1.Row = kk;
				if (!Grid1.CellFontBold) break;
			}

			Grid1.Col = 2;

			// The go-to-transaction menu and the view button are enabled when Fnd_Lst reports at
			// least one row.
			if (GridManager.Fnd_Lst(Grid1) > 0)
			{
				Mnu_GoToTrans.Enabled = true;
				Btn_View[1].Enabled = true;
			}

			Grid1.ResetScrollBarsToZero();
		}

        /// <summary>
        /// Collects uncleared payment entries (srcnum 28) for the issuer into the four Pymnt
        /// arrays, replacing what they held, and adds their count to the incoming NumPymntRcd.
        /// pricrd entries are negated as in Dsp_Rcd, ledger lines are merged per record, and the
        /// whole list is then sorted by date.
        /// </summary>
        private void Dsp_Rcd_CCPayments(Connection connection, decimal ctrlAccount, string CutDte, ref int NumPymntRcd, ref decimal[] PymntRcdNum, ref string[] PymntTrnDate, ref decimal[] PymntAmt, ref decimal[] PymntSubAccount)
        {
            string Sql;
            bool Fdg;

            // Reset to one unused slot; through ref, this replaces the caller's arrays.
            PymntRcdNum = new decimal[1];
            PymntTrnDate = new string[1];
            PymntAmt = new decimal[1];
            PymntSubAccount = new decimal[1];

            Sql = "Select recnum,trndte,dbtamt,crdamt,subact From pricrd where issuer = " + ctrlAccount.ToString() +
                    " and status <> 3 and ccrclr = 0 and srcnum = 28";
            string[] varFlds = new string[6];
            RowData rowData = connection.ReadData(Sql);
            List<string> records = rowData.GetFieldData();
            foreach (var record in records)
            {
                varFlds = MBString.ConvertToStringArray(record);
                NumPymntRcd = NumPymntRcd + 1;
                Array.Resize(ref PymntRcdNum, NumPymntRcd + 1);
                Array.Resize(ref PymntTrnDate, NumPymntRcd + 1);
                Array.Resize(ref PymntAmt, NumPymntRcd + 1);
                Array.Resize(ref PymntSubAccount, NumPymntRcd + 1);

                PymntRcdNum[NumPymntRcd] = -MBString.Str_Num_Val(varFlds[1]);
                PymntTrnDate[NumPymntRcd] = varFlds[2];
                PymntSubAccount[NumPymntRcd] = MBString.Str_Num_Val(varFlds[5]);
                PymntAmt[NumPymntRcd] = Math.Abs(MBString.Str_Num_Val(varFlds[4])) - MBString.Str_Num_Val(varFlds[3]);
            }

            if (CutDte.Length > 0)
            {
                Sql = "Select lgrtrn.recnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.active,lgtnln.subact from lgtnln,lgrtrn,lgtnln " +
                            "inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ctrlAccount.ToString() + " and lgrtrn.status <> 3 and lgrtrn.ccrclr = 0 and lgrtrn.srcnum = 28 and lgrtrn.trndte <= #" + CutDte.Replace("#", String.Empty) + "#";
            }
            else
            {
                Sql = "Select lgrtrn.recnum,lgrtrn.trndte,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.active,lgtnln.subact from lgtnln,lgrtrn,lgtnln " +
                      "inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ctrlAccount.ToString() + " and lgrtrn.status <> 3 and lgrtrn.srcnum = 28 and lgrtrn.ccrclr = 0 ";
            }

            // Ordered by date only, not by record number.
            Sql += " Order by lgrtrn.trndte";
            varFlds = new string[7];
            RowData rowDataTwo = connection.ReadData(Sql);
            List<string> recordList = rowDataTwo.GetFieldData();

            int i = 0;
            // The outer loop opens one entry per record, and the inner loop consumes every
            // following row with the same recnum. A record's lines therefore merge into one amount
            // regardless of sub-account, and the sub-account comes from its first line. Only
            // consecutive rows are merged.
            while (i < recordList.Count)
            {
                varFlds = MBString.ConvertToStringArray(recordList[i]);

                NumPymntRcd = NumPymntRcd + 1;
                Array.Resize(ref PymntRcdNum, NumPymntRcd + 1);
                Array.Resize(ref PymntTrnDate, NumPymntRcd + 1);
                Array.Resize(ref PymntAmt, NumPymntRcd + 1);
                Array.Resize(ref PymntSubAccount, NumPymntRcd + 1);

                PymntRcdNum[NumPymntRcd] = MBString.Str_Num_Val(varFlds[1]);
                PymntTrnDate[NumPymntRcd] = varFlds[2];
                PymntSubAccount[NumPymntRcd] = MBString.Str_Num_Val(varFlds[6]);

                decimal prevRcdNumber;
                decimal varRcdNum;
                decimal TtlDbt;
                decimal TtlCrd;

                varRcdNum = MBString.Str_Num_Val(varFlds[1]);
                prevRcdNumber = MBString.Str_Num_Val(varFlds[1]);
                TtlDbt = 0;
                TtlCrd = 0;
                while (varRcdNum == prevRcdNumber)
                {
                    TtlDbt = TtlDbt + MBString.Str_Num_Val(varFlds[3]);
                    TtlCrd = TtlCrd + MBString.Str_Num_Val(varFlds[4]);

                    i = i + 1;

                    if (i < recordList.Count)
                    {
                        varFlds = MBString.ConvertToStringArray(recordList[i]);
                        varRcdNum = MBString.Str_Num_Val(varFlds[1]);
                    }
                    else
                    {
                        // -1 ends the inner loop once the rows run out; i then equals Count, so
                        // the outer loop ends too.
                        varRcdNum = -1;
                    }
                }
                // For example, a record with credit 100 on one line and debits of 100 and 20 on
                // two others gives 100 - 120 = -20.
                PymntAmt[NumPymntRcd] = TtlCrd - TtlDbt;
            }

            // The same gnome-style step as in Dsp_Rcd orders all payments by ascending date; after
            // each chain of swaps, Qq++ moves forward again.
            for (int Qq = 1; Qq < NumPymntRcd; Qq++)
            {
                Fdg = false;
                while (Qq > 0)
                {
                    if (MBDate.Date2Num(PymntTrnDate[(Qq + 1)]) < MBDate.Date2Num(PymntTrnDate[Qq]))
                    {
                        Dsp_Rcd_Swp_Rcd(ref Qq, PymntRcdNum, PymntTrnDate, PymntAmt, PymntSubAccount);
                    }
                    else
                    {
                        Fdg = true;
                    }

                    if (Fdg) break;
                }
            }
        }

        /// <summary>
        /// Writes the payments gathered by Dsp_Rcd_CCPayments, read from the Pymnt fields, under a
        /// bold Payments heading at row 1. Row ends on the last payment row, or stays 1 when there
        /// are none, so Dsp_Rcd can start its headings at row 1.
        /// </summary>
        private void DisplayCCPaymentsInGrid(Connection connection, ref int Row, int NumPymntRcd)
        {
            int Cnt = 0;
            string varOrder = String.Empty;
            string RcdCheckNumber = String.Empty;
            string Cleared = String.Empty;
            string FaxNme = String.Empty;
            string TrnDte = String.Empty;
            string Dscrpt = String.Empty;
            string Reconciled = String.Empty;
            string Reference = String.Empty;
            string Clp = String.Empty;
            string DtaStr = String.Empty;
            string Formatstring = String.Empty;
            Formatstring = "###,###,###,###,##0.00";

            Row = 1;
            if (PymntRcdNum.GetUpperBound(0) > 0)
            {
                Clp = "Payments\t\t\t\t\t\t" + GlobalConstants.CrtLnf;

                // The heading row is recorded in cardRows before Dsp_Rcd_Add_Row advances Row.
                cardRows.Add(Row);
                Dsp_Rcd_Add_Row(ref Row, Clp);

                // Stepped back because the loop increments Row before each payment, so the first
                // payment lands on row 2.
                Row = Row - 1;
                for (Cnt = 1; Cnt <= NumPymntRcd; Cnt++)
                {
                    Row = Row + 1;
                    // Payment rows belong to no sub-account and map to 0; rows only increase, so
                    // Add never meets a duplicate key in the dictionary Dsp_Rcd just created.
                    rowSubaccount.Add(Row, 0);
                    // Positive numbers are ledger records and negative ones pricrd records, as in
                    // Dsp_Rcd; the cell layout and the Match/Clear rule match Dsp_Rcd's rows.
                    if (PymntRcdNum[Cnt] > 0)
                    {
                        DtaStr = MiddleMan.GetField(connection, "lgrtrn",
                            "trnnum,trndte,dscrpt,payee1,ccract,trnhsh",
                            PymntRcdNum[Cnt].ToString(),
                            "recnum");
                        RcdCheckNumber = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        TrnDte = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Dscrpt = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        FaxNme = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Cleared = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        varOrder = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        if (!TranHashExistsInBankTran(connection, varOrder))
                        {
                            varOrder = String.Empty;
                        }

                        if (Cleared == "1")
                        {
                            if (varOrder.Length > 0)
                            {
                                Reconciled = "Match";
                            }
                            else
                            {
                                Reconciled = "Clear";
                            }
                        }
                        else
                        {
                            Reconciled = "";
                        }

                        if (FaxNme.Length == 0)
                        {
                            Reference = Dscrpt;
                        }
                        else
                        {
                            Reference = FaxNme;
                        }

                        if (PymntAmt[Cnt] < 0)
                        {
                            Clp = PymntRcdNum[Cnt] + "\t" + Reconciled + "\t" + RcdCheckNumber +
                                  "\t" +
                                  TrnDte + "\t" + Reference + "\t" +
                                  PymntAmt[Cnt].ToString(Formatstring) + "\t\t" +
                                  varOrder + GlobalConstants.CrtLnf;
                        }
                        else
                        {
                            Clp = PymntRcdNum[Cnt] + "\t" + Reconciled + "\t" + RcdCheckNumber +
                                  "\t" +
                                  TrnDte + "\t" + Reference + "\t" +
                                  "\t" + PymntAmt[Cnt].ToString(Formatstring) + "\t" +
                                  varOrder + GlobalConstants.CrtLnf;
                        }
                    }
                    else
                    {
                        DtaStr = MiddleMan.GetField(connection, "pricrd", "trnnum,trndte,paydsc,active,trnhsh",
                            Math.Abs(PymntRcdNum[Cnt])
                                .ToString(), "recnum");
                        RcdCheckNumber = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        TrnDte = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Reference = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        Cleared = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        varOrder = MBString.Str_Nxt_Str(1, ref DtaStr, "\t");
                        // pricrd payments also go through the bank hash check before Match is
                        // shown.
                        if (!TranHashExistsInBankTran(connection, varOrder))
                        {
                            varOrder = String.Empty;
                        }

                        if (Cleared == "1")
                        {
                            if (varOrder.Length > 0)
                            {
                                Reconciled = "Match";
                            }
                            else
                            {
                                Reconciled = "Clear";
                            }
                        }
                        else
                        {
                            Reconciled = "";
                        }

                        if (PymntAmt[Cnt] < 0)
                        {
                            Clp = "P  " + Math.Abs(PymntRcdNum[Cnt]) + "\t" + Reconciled + "\t" +
                                  RcdCheckNumber + "\t" + TrnDte +
                                  "\t" + Reference + "\t" + PymntAmt[Cnt].ToString(Formatstring) +
                                  "\t\t" + varOrder + GlobalConstants.CrtLnf;
                        }
                        else
                        {
                            Clp = "P  " + Math.Abs(PymntRcdNum[Cnt]) + "\t" + Reconciled + "\t" +
                                  RcdCheckNumber + "\t" + TrnDte +
                                  "\t" + Reference + "\t" +
                                  "\t" + PymntAmt[Cnt].ToString(Formatstring) + "\t" + varOrder +
                                  GlobalConstants.CrtLnf;
                        }
                    }

                    if (Grid1.Rows - 1 < Row)
                    {
                        Grid1.Rows = Row + 1;
                    }

                    Grid1.Row = Row;
                    Grid1.RowSel = Row;
                    Grid1.Col = 1;
                    Grid1.ColSel = Grid1.Cols - 1;
                    Grid1.Clip = Clp;
                }
            }
        }

        /// <summary>
        /// Reports whether Row is one of the heading rows stored in cardRows, meaning the Payments
        /// heading or a sub-account heading, by a linear search; it returns false for any other
        /// row.
        /// </summary>
        public bool IsCreditCardRow(int Row)
        {
            bool returnValue = false;

            foreach (int r in cardRows)
            {
                if (r == Row)
                {
                    returnValue = true;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Writes a bold heading "subaccount - shtnme" at Row, with the name looked up in lgrsub by
        /// recnum and ctract. It records the row in cardRows, adds the same text to cmbCardAccounts
        /// and advances Row by one. lastSubAccount is updated so the caller can detect the next
        /// change; for example, sub-account 3 named Fuel gives "3 - Fuel".
        /// </summary>
        private void AddSubAccountRow(Connection connection, decimal subAccount, ref decimal lastSubAccount, decimal ctrlAccount, ref int Row)
        {
            lastSubAccount = subAccount;
            string DtaStr = String.Empty;
			Dictionary<string, string> DtaRec = new Dictionary<string, string>();
            DtaRec.Add("recnum",lastSubAccount.ToString());
            DtaRec.Add("ctract", ctrlAccount.ToString());
            DtaStr = MiddleMan.GetField(connection, "lgrsub", "shtnme", DtaRec);

            string Clp = lastSubAccount + " - " + DtaStr + "\t\t\t\t\t" + GlobalConstants.CrtLnf;

            cardRows.Add(Row);
            cmbCardAccounts.Items.Add(lastSubAccount + " - " + DtaStr);
            Dsp_Rcd_Add_Row(ref Row, Clp);
        }

        /// <summary>
        /// Writes Clp from column 1 of Row with the cell set bold, growing the grid if needed, then
        /// moves Row to the next line.
        /// </summary>
        private void Dsp_Rcd_Add_Row(ref int Row, string Clp)
        {
			if (Grid1.Rows - 1 < Row)
			{
				Grid1.Rows = Row + 1;
			} // hdg

			Grid1.Row = Row;
			Grid1.Col = 1;
			Grid1.CellFontBold = true;
            Grid1.Clip = Clp;
            Row = Row + 1;
		}

		/// <summary>
		/// Swaps entries Cnt and Cnt + 1 in all four parallel arrays so each entry's fields stay
		/// together, then decrements Cnt so the caller compares the moved entry with its new left
		/// neighbour. For example, SubAccount {_, 5, 2} with Cnt 1 becomes {_, 2, 5} with Cnt 0,
		/// which ends the caller's inner loop.
		/// </summary>
		private void Dsp_Rcd_Swp_Rcd(ref int Cnt, decimal[] RcdNum, string[] TrnDate, decimal[] Amt, decimal[] SubAccount)
		{
			MBNumber.Swp_Num_Cur(ref RcdNum[Cnt], ref RcdNum[Cnt + 1]);
			MBString.Str_Swp_Str(ref TrnDate[Cnt], ref TrnDate[Cnt + 1]);
			MBNumber.Swp_Num_Cur(ref Amt[Cnt], ref Amt[Cnt + 1]);
			MBNumber.Swp_Num_Cur(ref SubAccount[Cnt], ref SubAccount[Cnt + 1]);
			Cnt = Cnt - 1;
        }
    }
}
