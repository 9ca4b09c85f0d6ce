/*
 * Runs a card-issuer reconciliation screen: the user picks an issuer, Display loads its
 * transactions into Grid1, and rows are then marked "Clear" or "Match" or unmarked with buttons, a
 * double click or Enter, while Dsp_Ttl recomputes the totals shown in the text boxes. The handlers
 * share the Changes and GrdChg flags, where -1 means unsaved edits, and the New, Exit and closing
 * paths check them before discarding work. existingDisplayedReconciliationRecord switches the form
 * into a saved-reconciliation view: while it is nonzero, grid toggling and the popup menu are off
 * and Display undoes that view instead of loading. Load must run first, because it wires the
 * toolbar and menu handlers and fills the issuer list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.ServiceLib;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.HelperClasses;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.VELNENIXCommon;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;
using NorveTor.SQL.Extensions;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_5
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region ConfigureToolbar
		/// <summary>
		/// Cuts the toolbar down to save, new and print plus two separators, inserts a refresh-grid
		/// button, then sends every remaining button to Btn_Cmd_Click. Load runs it once, and each
		/// further call would add another Click subscription to every button.
		/// </summary>
		private void ConfigureToolBar()
		{
			mbToolBar1.RemoveAllCommandButtonsExcept(
				new[]
				{
					"btnSave",
					"btnSaveSeparator",
					"btnNew",
					"btnFindSeparator",
					"btnPrint",
				});

			// This placement depends on "btnPrint" being kept by the removal call above.
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshGrid, "btnPrint", MBToolBar.InsertRelation.InsertBefore);

			foreach (ToolStripItem toolStripItem in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				// Only ToolStripButton items get the handler, so separators are skipped and the
				// cast in Btn_Cmd_Click always receives a button.
				if (toolStripItem is ToolStripButton)
				{
					toolStripItem.Click += Btn_Cmd_Click;
				}
			}
		}

		/// <summary>
		/// Routes toolbar clicks by button Name to the same handlers the menus use, so both paths
		/// behave the same. A name not listed here does nothing beyond the Frm_Nxt_Tab call.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
			var button = (ToolStripButton) eventSender;
			switch (button.Name)
			{
				case "btnSave":
				{
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				}
				case "btnNew":
				{
					New_Rcd();
					break;
				}
				case "btnRefreshGrid":
				{
					Mnu_RefreshGrid_Click(Mnu_RefreshGrid, eventArgs);
					break;
				}
				case "btnPrint":
				{
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
				}
			}
		}
		#endregion

		#region Display click logic
		private void Btn_Display_Click(object eventSender, EventArgs eventArgs)
		{
			// A nonzero record number means a saved reconciliation is on screen. Display then only
			// reverses that view through ReverseFinal and loads nothing, so a second click is
			// needed to load.
			if (this.existingDisplayedReconciliationRecord > 0)
			{
				//undo current display of existing reconciliation so new existing or outstanding can be displayed
				ReverseFinal();
				return;
			}

			// The warning appears only when GrdChg is -1. Answering No leaves the grid and its
			// unsaved marks untouched.
			if (((GrdChg == -1)
				 && MBMessageBox.mbMsgBox("Your changes have not been saved. Continuing will clear the grid and unsaved changes will be lost."
										  + GlobalConstants.CrtLnf
										  + GlobalConstants.CrtLnf
										  + "Do you want to continue?",
										  (int) MessageBoxButtons.YesNo + (int) MessageBoxIcon.Question, "") == (int) DialogResult.No))
			{
				return;
			}


			// Loading goes ahead only when the issuer combo text yields a number above zero.
			// Otherwise the message below is shown and nothing is cleared.
			if (MBString.Str_Num_Val(cmbCardIssuer.Text) > 0)
			{
				//they are going to want to verify all transactions and possibly add more

				// disable the cmbCardIssuer when the Display is clicked
				cmbCardIssuer.Enabled = false;
				Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
				// Setting AdjTtlRec to -1 makes the next Dsp_Ttl rebuild TtlRecDte from ledger
				// lines dated after the beginning date. Dsp_Ttl resets the flag itself afterwards.
				if (Text1[2].Text.Length > 0 && Changes == -1)
				{	//if they for some reason changed the dates after opening a new, the
					//running totals in the lower left of the screen would be wrong without this.
					AdjTtlRec = -1;
				}
				// The grid is cleared and rows from 1 down lose bold and get right alignment, so
				// formatting from an earlier display does not carry into the new one. Row 0 is the
				// header and is left alone.
				GridManager.Clr_Grd(Grid1);
				Grid1.Col = 1;
				for (int i = 1; i <= Grid1.Rows - 1; i++)
				{
					Grid1.Row = i;
					Grid1.CellFontBold = false;
					Grid1.CellAlignment = (int) MBGrid.AlignmentSettings.flexAlignTopRight;
				}
                // Dsp_Rcd uses this connection, and the connection is disposed when the block
                // ends. GetBankFeeds is called without it.
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection);
					GetBankFeeds();

					// The card-account combo is enabled only when loading put items in it. New_Rcd
					// empties it and disables it again.
					if(this.cmbCardAccounts.Items.Count > 0)
					{
						this.cmbCardAccounts.Enabled = true;
					}
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("You need to first select a Card Issuer Account to display.");
			}
		}
		#endregion

		#region Grd_Click logic
		/// <summary>
		/// Applies one button to the selected block, from Grid1.Row to RowSel, clamped to the last
		/// transaction row. Button index 12 removes marks. Any other index sets "Match" on rows
		/// holding a bank-feed id and "Clear" on the rest. Credit-card rows are skipped. Example:
		/// Row 3, RowSel 4 and last row 6 process rows 3–4 and then move the cursor to row 5. If
		/// RowSel is below Row, the loop does not run.
		/// </summary>
		private void Btn_Grd_Click(object eventSender, EventArgs eventArgs)
		{
			int j = 0;
			int i = 0;
			int lastTransactionRow = 0;
			lastTransactionRow = GridManager.Fnd_Lst(Grid1);
			if (lastTransactionRow > 0)
			{
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					i = Grid1.RowSel;
					if (i > lastTransactionRow)
					{
						i = lastTransactionRow;
					}
					j = Grid1.Row;
					for (; j <= i; j++)
					{
						if (Array.IndexOf(this.Btn_Grd, eventSender) == 12)
						{
							// Make Changes
							if (!this.IsCreditCardRow(j))
							{
								// The form counts as changed only when a mark was actually
								// removed, so unmarking an empty row keeps Changes at its current
								// value.
								if (Grid1.get_TextMatrix(j, (int) MBGrid.ColumnSettings.flxClr).Length > 0)
								{
									Changes = -1;
									GrdChg = -1;
								}
								Grid1.set_TextMatrix(j, (int) MBGrid.ColumnSettings.flxClr, "");
							}
						}
						else
						{
							if(!this.IsCreditCardRow(j))
							{
								// Re-marking a row that already shows "Clear" or "Match" does not
								// flag a change, even if the label switches between the two.
								if (Grid1.get_TextMatrix(j, (int)MBGrid.ColumnSettings.flxClr) != "Clear"
									&& Grid1.get_TextMatrix(j, (int)MBGrid.ColumnSettings.flxClr) != "Match")
								{
									Changes = -1;
									GrdChg = -1;
								}
	
								if (Grid1.get_TextMatrix(j, (int) MBGrid.ColumnSettings.flxBankFeedBankTransactionIdColumn).Length > 0)
								{
									Grid1.set_TextMatrix(j, (int) MBGrid.ColumnSettings.flxClr, "Match");
								}
								else
								{
									Grid1.set_TextMatrix(j, (int) MBGrid.ColumnSettings.flxClr, "Clear");
								}
							}
						}
	
					}
					// Check-mark pictures are redrawn for the same range the loop processed.
					// Grid1.Row has not moved yet, so the range starts where the loop started.
					this.SetGridCheckMark((int) MBGrid.ColumnSettings.flxClr, Grid1.Row, i);

					Dsp_Ttl(connection);
					// The cursor moves to the row after the block only if that row is still a
					// transaction row (i + 1 ≤ last row), and it scrolls only when that row is off
					// screen.
					if (i + 1 < lastTransactionRow + 1)
					{
						Grid1.Row = i + 1;
						if (!Grid1.get_RowIsVisible(i + 1))
						{
							Grid1.MakeCellVisible();
						}
					}
				}
			}
		}
		#endregion

		#region Grd_View Logic
		private void Btn_View_Click(object eventSender, EventArgs eventArgs)
		{
			// Index 1 opens the selected transaction and index 2 adds one. Any other index only
			// goes through the Enabled toggle below.
			switch (Array.IndexOf(this.Btn_View, eventSender))
			{
					case 1 :
					{
						Mnu_GoToTrans_Click(Mnu_GoToTrans, eventArgs);
						break;
					}
					case 2 :
					{
						Mnu_AddTrans_Click(Mnu_AddTrans, eventArgs);
						break;
					}
			}
			// Whatever the called handler set, the clicked button always ends up enabled.
			Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = false;
			Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = true;
		}
		#endregion

		#region New_Rcd

		//-------------------------------------------------------------------------
		//  Form level procedures and functions
		//-------------------------------------------------------------------------
		private void New_Rcd()
		{
			// Cancel aborts. Yes saves first and aborts if Changes is still nonzero, which means
			// the save did not complete. Any other answer discards the edits and goes on clearing.
			int response = FormManager.Frm_Ext_Msg(Changes);
			switch (response)
			{
				case (int) DialogResult.Cancel:
				{
					return; 
				}
				case (int) DialogResult.Yes:
				{
					Mnu_Save_Click(Mnu_Save, new EventArgs());
					if (Changes != 0)
					{
						return;
					}

					break;
				}
			}
            //clear display controls
            this.cmbCardAccounts.SelectedIndex = -1;
            // This reverses what Display did: the card accounts are emptied and locked, and the
            // issuer combo is unlocked for a new choice.
            this.cmbCardAccounts.Items.Clear();
            this.cmbCardAccounts.Enabled = false;
            this.cmbCardIssuer.Enabled = true;
            //redraw = false only works on grid and if on, the forms controls can appear on top or behind grid
            Grid1.Redraw = false;
			// Redraw was turned off just above and is turned back on only after the grid is
			// rebuilt, so the clearing steps in between are not painted one by one.
			FormManager.Frm_Clr_Frm(this, ref Changes);

 			//clear bank feeds variables
			this.Mnu_ConnectToBankFeeds.Enabled = false;
			this.Mnu_DisconnectBankFeeds.Enabled = false;
			// Dropping the bank-feed list matters because Grid1_DblClick checks it for null before
			// editing feed matches.
			bankFeedsTransactions = null;
			this.Mnu_ShowBankFeedsTransactions.Enabled = false;
 
			// As in Load, a single issuer is chosen automatically, and otherwise the selection is
			// left empty.
			if (cmbCardIssuer.Items.Count == 1)
			{
				this.cmbCardIssuer.SelectedIndex = 0;
			}
			else
			{
				this.cmbCardIssuer.SelectedIndex = -1;
			}

			//set buttons and controls to initial view
			ConfigureFormForExistingRecord(false);
			Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
			Text1[4].Visible = false;
			Label6.Visible = false;
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			// Dsp_Ttl looks up each grid row in rowSubaccount, so stale entries would be counted
			// against rows of the next display.
			rowSubaccount.Clear();

			// With GrdChg at 0, the next Display does not show the unsaved-changes warning.
			GrdChg = 0;
			
			Grid1.Col = 1;
			// The grid is reset to header row 0 plus 20 blank rows (1–20). The formatting loop and
			// SetGridCheckMark both cover exactly rows 1 to Rows - 1.
			Grid1.Rows = 21;
			for (int i = 1; i <= Grid1.Rows - 1; i++)
			{
				Grid1.Row = i;
				Grid1.CellFontBold = false;
				Grid1.CellAlignment = (int) MBGrid.AlignmentSettings.flexAlignTopRight;
			}
			Grid1.Row = 1;

			SetGridCheckMark((int) MBGrid.ColumnSettings.flxClr, 1, Grid1.Rows - 1);
			Mnu_GoToTrans.Enabled = false;
			Btn_View[1].Enabled = false;

			//make sure grid colors go back to black before closing form
			if (existingClearedCardRecChangedRecords.Count > 0)
			{
				existingClearedCardRecChangedRecords.Clear();
				this.DisplayGridCellOverride(true);
			}

			FormManager.Frm_Set_Fcs(cmbCardIssuer);
			// Clearing this last turns grid toggling, Enter and the popup menu back on, and makes
			// Display load data instead of reversing a view.
			existingDisplayedReconciliationRecord = 0;
		}

		//-------------------------------------------------------------------------
		//  Form level events
		//-------------------------------------------------------------------------
		#endregion

		#region Frm4_7_5_Load

		private void Frm4_7_5_Load(object eventSender, EventArgs eventArgs)
		{
			// Prepares the grid and toolbar, runs the shared form loader on "mscfld", fills the
			// issuer list and attaches the menu handlers.
			string sFileName = String.Empty;
			
			Grid1.Redraw = false;
			// The tag and FrmSave are set before Frm_Frm_Lod, so both are in place when the loader
			// receives the form.
			Grid1.Tag = "lgrtrn.recnum,mscfld.verify,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,mscfld.crdpay,mscfld.charge,lgrtrn.trnhsh";
			FrmSave = GlobalConstants.PmSave;

			sFileName = "mscfld";
			// Both button positions are read before Frm_Frm_Lod and written back after it, so
			// these buttons keep their designer X positions whatever the loader does to the
			// layout.
			int goToTransButtonPosition = Btn_View[1].Location.X;
            int addTransButtonPosition = Btn_View[2].Location.X;

			formBasicCaption = Text;

			ConfigureToolBar();


			// Add the controls that need to be wired to wyswig and validations
			otherGridControls = new List<Control>() {
				Btn_Grd[12],
				Btn_Grd[13]
			};

			FormManager.Frm_Frm_Lod(ref Changes, sFileName, this);

            Text1[4].Text = string.Empty;

			// The header captions and the clear-column alignment are set after the loader runs, so
			// these values are the ones that stay.
			Grid1.set_ColAlignment((int) MBGrid.ColumnSettings.flxClr, 3);
			Grid1.set_TextMatrix(0, (int) MBGrid.ColumnSettings.flxRef, "Transaction#");
			Grid1.set_TextMatrix(0, (int) MBGrid.ColumnSettings.flxTrnDte, "Date");
			Btn_View[1].Left = goToTransButtonPosition;
			Btn_View[2].Left = addTransButtonPosition;

			Grid1.Redraw = true;
			FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

			if (cmbCardIssuer.Items.Count == 1)
			{
				cmbCardIssuer.SelectedIndex = 0;
			}
			Mnu_GoToTrans.Enabled = false;
			Btn_View[1].Enabled = false;
			toolStripSeparator3.Visible = false;
			Mnu_UndoFinal.Visible = false;
            // Unless the QA flag is set, column 8 is hidden by giving it zero width, and the
            // result of Grd_View_Upd is stored in UserTag1.
            if (!GlobalConstants.gblnQAShowHiddenColumns)
            {
                Grid1.set_ColWidth(8, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "8", "-1");
            }
            // The View menu is removed before handlers are attached, so non-supervisors never get
            // handlers for its items.
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            // Frm4_7_5_Closed removes these handlers with a matching loop over the same top-level
            // items.
            foreach (ToolStripMenuItem topLevelNode in MainMenu1.Items)
            {
                AddMenuItemHandlers(topLevelNode);
            }
            // The flags are zeroed last, so anything the loading steps marked as changed does not
            // count as unsaved.
            Changes = 0;
			GrdChg = 0;
			StatusBar1.Items[1].Text = string.Empty;
			WindowState = FormManager.GetDefaultWindowState(this);
		}

		#endregion

		#region Dsp_Ttl()

		/// <summary>
		/// Sums the transaction rows and writes the totals to the text boxes. Only rows with a
		/// payment or deposit count. dTtlSvd takes every such row, dTtlCln takes unmarked rows, and
		/// dTtlChk/dTtlDep take the payment and deposit of marked rows. Example: a marked 100
		/// payment and an unmarked 40 deposit give dTtlSvd 140, dTtlCln 40, Text3 "100.00" and
		/// Text5 "0.00". With TtlRec 500 and no beginning date, Text11 is "360.00" and Text12 is
		/// "460.00".
		/// </summary>
		public void Dsp_Ttl(Connection connection, bool isSavedReconciliation = false)
		{
			string sFrtStr = String.Empty;
			decimal dTtlChk;
			dTtlChk = 0;
			decimal dTtlDep;
			dTtlDep = 0;
			decimal dTtlSvd;
			dTtlSvd = 0;
			decimal dTtlCln;
			dTtlCln = 0;
			int iRowCnt = 0;
			int iRow = 0;
			decimal dTtlDatRec;
			dTtlDatRec = 0;
			decimal dTtlDteChg;
			dTtlDteChg = 0;
			string sTmpDte = String.Empty;
			string sTmpSql;
			sTmpSql = String.Empty;

			// The ledger query runs only once per AdjTtlRec = -1 request. The flag returns to 0
			// even when no beginning date is entered.
			if (AdjTtlRec == -1)
			{
				//check if beginning date changed
				if (Text1[2].Text.Length > 0)
				{
					decimal dCardIssuerAccount = MBString.Str_Num_Val(this.cmbCardIssuer.Text);
					sTmpDte = Text1[2].Text.Trim();
					DateTime beginningDate;
					// If the date does not parse, both sums stay 0 and TtlRecDte becomes TtlRec
					// unchanged.
					if (DateTime.TryParse(sTmpDte, out beginningDate))
					{
						// The issuer number and the raw date text are joined into the SQL. The
						// date sits between # signs as a date literal, and only transactions whose
						// status is not 3 are read.
						sTmpSql = "Select lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + dCardIssuerAccount.ToString() + " and lgrtrn.status <> 3 and lgrtrn.trndte > #" + sTmpDte + "#";
						string[] dataRow = new string[3];
						RowData tableData = connection.ReadData(sTmpSql);

						List<string> results = tableData.GetFieldData();
						foreach (string row in results)
						{
							dataRow = MBString.ConvertToStringArray(row);
							// Field 1 of each converted row adds to dTtlDteChg and field 2 to
							// dTtlDatRec. Then TtlRecDte = TtlRec + dTtlDteChg − dTtlDatRec; for
							// example, 500 + 30 − 10 = 520.
							dTtlDteChg = dTtlDteChg + MBString.Str_Num_Val(dataRow[1]);
							dTtlDatRec = dTtlDatRec + MBString.Str_Num_Val(dataRow[2]);
						}
					}
					TtlRecDte = TtlRec + dTtlDteChg - dTtlDatRec;
				}
				AdjTtlRec = 0;
			}
			iRowCnt = GridManager.Fnd_Lst(Grid1);
			iRow = 1;

            decimal cardTransactionAccountNumber = MBString.Str_Num_Val(this.cmbCardAccounts.Text);
            var totalClearedForSelectedCardAccount = 0.0M;
            var totalUnclearedForSelectedCardAccount = 0.0M;

			// This guard is required. With no rows, iRow would be 2 after the first pass, and the
			// exit test "iRow != 1" would never be met.
			if (iRowCnt > 0)
			{
				do
				{
					if (Grid1.get_TextMatrix(iRow, (int) MBGrid.ColumnSettings.flxPayment).Length > 0
						|| Grid1.get_TextMatrix(iRow, (int) MBGrid.ColumnSettings.flxDeposit).Length > 0)
					{
						// Payment and deposit are added together, so a row counts once whichever
						// column holds its amount.
						decimal transactionTotal = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRow, (int) MBGrid.ColumnSettings.flxPayment)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(iRow, (int) MBGrid.ColumnSettings.flxDeposit));
                        dTtlSvd = dTtlSvd + transactionTotal;

						if (Grid1.get_TextMatrix(iRow, (int) MBGrid.ColumnSettings.flxClr).Length == 0)
						{
							dTtlCln = dTtlCln + transactionTotal;
						}
						else
						{
							dTtlChk = dTtlChk + MBString.Str_Num_Val(Grid1.get_TextMatrix(iRow, (int) MBGrid.ColumnSettings.flxPayment));
							dTtlDep = dTtlDep + MBString.Str_Num_Val(Grid1.get_TextMatrix(iRow, (int) MBGrid.ColumnSettings.flxDeposit));
						}

                        // Per-account totals apply only when a card account is selected. A row
                        // counts when rowSubaccount maps it to that account and it is marked. Its
                        // payment goes to Text7 and its deposit to Text8.
                        if(cardTransactionAccountNumber > 0)
                        {
                            var lgract = 0.0M;
                            if (this.rowSubaccount.TryGetValue(iRow, out lgract) && (lgract == cardTransactionAccountNumber) 
                                                              && this.Grid1.get_TextMatrix(iRow, (int)MBGrid.ColumnSettings.flxClr).Length > 0)
                            {
                                totalClearedForSelectedCardAccount += MBString.Str_Num_Val(this.Grid1.get_TextMatrix(iRow, (int)MBGrid.ColumnSettings.flxPayment));
                                totalUnclearedForSelectedCardAccount += MBString.Str_Num_Val(this.Grid1.get_TextMatrix(iRow, (int)MBGrid.ColumnSettings.flxDeposit));
                            }
                        }
					}
					iRow++;
				} while (iRow != iRowCnt + 1);
			}

			// The format adds thousands separators and always two decimals; for example, 1234.5
			// becomes "1,234.50".
			sFrtStr = "###,###,###,###,##0.00";
			Text3.Text = dTtlChk.ToString(sFrtStr);
			Text5.Text = dTtlDep.ToString(sFrtStr);

            if (cardTransactionAccountNumber > 0)
            {
                this.Text7.Text = totalClearedForSelectedCardAccount.ToString(sFrtStr);
                this.Text8.Text = totalUnclearedForSelectedCardAccount.ToString(sFrtStr);
            }
            else
            {
                this.Text7.Text = String.Empty;
                this.Text8.Text = String.Empty;
            }

			// For a saved reconciliation, Text11 and Text12 keep the values they already had.
			if (isSavedReconciliation == false)
			{
				//calculate the stmt and charges in outstanding
				if (Text1[2].Text.Length == 0)
				{
					Text11.Text = (TtlRec - dTtlSvd).ToString(sFrtStr);
					Text12.Text = (TtlRec - dTtlCln).ToString(sFrtStr);
				}
				else
				{
					Text11.Text = (TtlRecDte - dTtlSvd).ToString(sFrtStr);
					// Text12 is built by reading Text11 back from its formatted text and adding
					// the marked payments and deposits.
					Text12.Text = ((MBString.Str_Num_Val(Text11.Text) + dTtlChk + dTtlDep)).ToString(sFrtStr);
				}
			}

			//set the control that should have focus when we leave this sub
			FormManager.Frm_Set_Fcs(Grid1);
		}
		#endregion

		#region Frm4_7_5_Closing
		/// <summary>
		/// Only shutdown, user-initiated and Task Manager closes show the save prompt. The form
		/// stays open on Cancel or when a Yes-save leaves Changes nonzero.
		/// </summary>
		private void Frm4_7_5_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
		{
			CloseReason Cancel = eventArgs.CloseReason;
			if (Cancel == CloseReason.WindowsShutDown || Cancel == CloseReason.UserClosing || Cancel == CloseReason.TaskManagerClosing)
			{
				int response = FormManager.Frm_Ext_Msg(Changes);
				switch (response)
				{
					case (int) DialogResult.Cancel:
					{
						eventArgs.Cancel = true;
						return;
					}
					case (int) DialogResult.Yes:
					{
						Mnu_Save_Click(Mnu_Save, eventArgs);
						if (Changes != 0)
						{
							eventArgs.Cancel = true;
							return;
						}

						break;
					}
				}
			}
		}
		#endregion

		#region Frm4_7_5_Closed
		/// <summary>
		/// Handlers are detached and the popup is disposed before Frm_Unl_Glb, which mirrors the
		/// attach steps done in Load.
		/// </summary>
		private void Frm4_7_5_Closed(object eventSender, EventArgs eventArgs)
		{
            foreach (ToolStripMenuItem topLevelNode in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(topLevelNode);
            }
            popup.Dispose();
            FormManager.Frm_Unl_Glb(this);
		}
		#endregion

		#region grid logic
		public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
            // The help manager is disposed right after ShowHelp returns.
            using (var helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
		}

		private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text6);
		}

		/// <summary>
		/// Toggles the current row's mark, but only when no saved reconciliation is shown, the row
		/// is not a credit-card row and it has a record number. A marked row is unmarked. An
		/// unmarked row becomes "Match" if it has a bank-feed id, or "Clear" if not.
		/// </summary>
		private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
		{
		    if (this.existingDisplayedReconciliationRecord == 0)
		    {
		        int i = 0;
		        i = GridManager.Fnd_Lst(Grid1);
                List<decimal> matchedGlRecords = new List<decimal>();
                using(var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    if ((i > 0)
                        && !this.IsCreditCardRow(Grid1.Row))
                    {
                        if (Grid1.get_TextMatrix(Grid1.Row, (int)MBGrid.ColumnSettings.flxRecord).Length
                            > 0)
                        {
                            if (Grid1.get_TextMatrix(
                                Grid1.Row,
                                (int)MBGrid.ColumnSettings.flxClr) == "Clear"
                                || Grid1.get_TextMatrix(
                                    Grid1.Row,
                                    (int)MBGrid.ColumnSettings.flxClr) == "Match")
                            {
                                Grid1.set_TextMatrix(
                                    Grid1.Row,
                                    (int)MBGrid.ColumnSettings.flxClr,
                                    "");

                                if (Grid1.get_TextMatrix(Grid1.Row,
                                    (int)MBGrid.ColumnSettings.flxBankFeedBankTransactionIdColumn).Length > 0)
                                {
                                    // Unmarking a feed-matched row lets
                                    // OpenBankFeedClearedReconciliation fill matchedGlRecords. The
                                    // loop below then unmatches every row listed there.
                                    this.OpenBankFeedClearedReconciliation(
                                        Grid1.get_TextMatrix(
                                            Grid1.Row,
                                            (int)MBGrid.ColumnSettings.flxBankFeedBankTransactionIdColumn),
                                        matchedGlRecords);
                                }
                            }
                            else if (Grid1.get_TextMatrix(
                                    Grid1.Row,
                                    (int)MBGrid.ColumnSettings.flxBankFeedBankTransactionIdColumn).Length > 0)
                            {
                                Grid1.set_TextMatrix(
                                    Grid1.Row,
                                    (int)MBGrid.ColumnSettings.flxClr,
                                    "Match");
                            }
                            else
                            {
                                Grid1.set_TextMatrix(
                                    Grid1.Row,
                                    (int)MBGrid.ColumnSettings.flxClr,
                                    "Clear");
                            }
                            Dsp_Ttl(connection);
                            GrdChg = -1;
                            Changes = -1;
                        }
                    }
                    // The check mark of the current row is redrawn even when none of the
                    // conditions above allowed a toggle.
                    this.SetGridCheckMark(
                        (int)MBGrid.ColumnSettings.flxClr,
                        Grid1.Row,
                        Grid1.Row);

                    if (matchedGlRecords.Count > 0)
                    {
                        for (int row = 1; row <= i; row++)
                        {
                            // A leading "P" is removed before the number is parsed; for example,
                            // "P 1234" becomes "1234".
                            string gridGlRecord = Grid1.get_TextMatrix(row, (int)MBGrid.ColumnSettings.flxRecord).TrimStart('P').Trim();
                            decimal glRecord = MBString.Str_Num_Val(gridGlRecord);

                            if (glRecord > 0 && matchedGlRecords.Contains(glRecord))
                            {
                                Grid1.set_TextMatrix(
                                    row,
                                    (int)MBGrid.ColumnSettings.flxClr,
                                    "");
                                Grid1.SetCellPicture(null, row, (int)MBGrid.ColumnSettings.flxClr, true);
                                if (this.bankFeedsTransactions != null)
                                {
                                    // Only the first feed transaction that holds this record is
                                    // updated. Its match is removed and its status goes back to
                                    // Pending.
                                    int bankFeedsTransactionIndex = this.bankFeedsTransactions.FindIndex(
                                        a => a.UserAssignedLedgerRecordMatches.Contains(glRecord));
                                    if (bankFeedsTransactionIndex > -1)
                                    {
                                        this.bankFeedsTransactions[bankFeedsTransactionIndex].UserAssignedLedgerRecordMatches.Remove(
                                            glRecord);
                                        this.bankFeedsTransactions[bankFeedsTransactionIndex].ReconciliationStatus = TransactionReconciliationStatus.Pending;
                                    }
                                }
                                Grid1.set_TextMatrix(
                                    row,
                                    (int)MBGrid.ColumnSettings.flxBankFeedBankTransactionIdColumn,
                                    "");
                            }
                        }
                        // Totals are computed a second time because more rows lost their marks
                        // after the first Dsp_Ttl call.
                        this.Dsp_Ttl(connection);
                    }

                }
		    }
		}

        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
			GridManager.Grd_Gfc(Grid1);
            StatusBar1.Items[0].Text = "Use the Verify/Open buttons or double click on item to change verified checkmark";
        }

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
		    if (this.existingDisplayedReconciliationRecord == 0)
		    {
		       
		        // Enter acts like a double click on the current row and then moves down one row,
		        // stopping at the last grid row.
		        if (eventArgs.KeyCode == Keys.Return)
		        {
		            var eventArg = new EventArgs();
		            Grid1_DblClick(Grid1, eventArg);
		            if (Grid1.Row < Grid1.Rows - 1)
		            {
		                Grid1.Row++;
		                Grid1.MakeCellVisible();
		            }
		        }
		    }
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {
			// Escape is swallowed and sent through the Exit menu, so the unsaved-changes prompt
			// still applies.
			if (eventArgs.KeyChar == (char)27)
			{
				eventArgs.KeyChar = '\0';
				Mnu_Exit.PerformClick();
				return;
			}
        }

        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
			GridManager.Grd_Lvc(Grid1);
        }

		private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text6, Btn_Gtx[1], otherGridControls);
		}

		private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
		{			
			bool hideRowDeleteOption = false;
		    // The popup menu is offered only while no saved reconciliation is shown.
		    if (this.existingDisplayedReconciliationRecord == 0)
		    {
		        GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, this.Btn_Gtx[1], Grid1, Text6, this, "4,6,7,8,9,10,12,13,17,18,21,22",
		                                ref hideRowDeleteOption, new Point(eventArgs.X, eventArgs.Y), ref this.popup);
		    }
		}

        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

		private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
		{
			GridManager.Grd_Chg(Btn_Gtx[1], Text6, Grid1, true);

            // The status-bar sum is updated only while Redraw is on, so it is skipped during bulk
            // grid updates.
            if (this.Grid1.Redraw)
            {
                this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
            }
        }
		#endregion

		#region Mnu_GoToTrans
		/// <summary>
		/// Opens the row's ledger transaction. If the record parses to 0, it shows the
		/// previous-year message instead. After the opened form returns, the grid is refreshed in
		/// normal mode, or the override list is updated when a saved reconciliation is shown.
		/// </summary>
		public void Mnu_GoToTrans_Click(Object eventSender, EventArgs eventArgs)
		{
			string sRec = String.Empty;
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
		    if (!this.IsCreditCardRow(Grid1.Row) && Grid1.get_TextMatrix(Grid1.Row, (int) MBGrid.ColumnSettings.flxRecord).Length > 0)
			{
				sRec = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, (int) MBGrid.ColumnSettings.flxRecord)).ToString();
				if (double.Parse(sRec) != 0)
				{
					GlobalConstants.DlgDrl = sRec;
					string tableToOpen = "lgrtrn";
					string data = MiddleMan.GetField(connection, "lgrtrn", "srcnum,vndnum,lgrrec", sRec, "recnum");
                    // Str_Nxt_Stx consumes data by ref, so the three calls read srcnum, vndnum and
                    // lgrrec in the order they were requested.
                    int srcnum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
                    decimal vndnum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
                    decimal lgrrec = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));

					// Only source number 26 with a vendor above zero looks for a matching AP
					// invoice. The user is offered that invoice only when one exists.
					if (srcnum == 26 && vndnum > 0)
					{
						decimal lgrrecAsApInvoiceRecord = MBString.Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "recnum", lgrrec.ToString(), "lgrrec"));
						if (lgrrecAsApInvoiceRecord > 0 && MBMessageBox.mbMsgBox("Do you want to go to the AP invoice for this credit card receipt transaction?"
												+ GlobalConstants.CrtLnf
												+ GlobalConstants.CrtLnf
												+ "To go to the GL transaction, answer 'No'.", (int) MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
						{
							tableToOpen = "acpinv";
							GlobalConstants.DlgDrl = lgrrecAsApInvoiceRecord.ToString();
						}
					}
					FormManager.Frm_Shw_Tbl(tableToOpen);
					// In normal mode, the verified records are collected before the refresh so
					// their marks survive it. The clicked row is then selected again.
					if (this.existingDisplayedReconciliationRecord == 0)
					{
						int clickedRow = Grid1.Row;
						int lastTransactionRow = GridManager.Fnd_Lst(Grid1);
						var matchedGlRecords = new List<string>();
                        this.BuildVerifiedLedgerRecordList(lastTransactionRow, matchedGlRecords);
                        this.RefreshGrid(matchedGlRecords);
						Grid1.Row = clickedRow;
						Grid1.MakeCellVisible();
					}
					else
					{
						int clearedCardTransactionNumber = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrtrn", "ccrclr", sRec, "recnum"));
						var modifiedOverride = false;
						if (this.Grid1.get_TextMatrix(this.Grid1.Row, (int) MBGrid.ColumnSettings.flxClr) == "Clear"
							|| this.Grid1.get_TextMatrix(this.Grid1.Row, (int)MBGrid.ColumnSettings.flxClr) == "Match")
						{
							// A marked row whose ledger ccrclr is 0 is added to the overrides,
							// keyed by grid row. A marked row with a nonzero value is removed from
							// them. Cell colors are redrawn only when the dictionary changed.
							if (clearedCardTransactionNumber == 0)
							{
								if (!this.existingClearedCardRecChangedRecords.ContainsKey(this.Grid1.Row))
								{
									this.existingClearedCardRecChangedRecords.Add(this.Grid1.Row, MBString.Str_Num_Val(sRec));
									modifiedOverride = true;
								}
							}
							else if (this.existingClearedCardRecChangedRecords.ContainsKey(this.Grid1.Row))
							{
								this.existingClearedCardRecChangedRecords.Remove(this.Grid1.Row);
								modifiedOverride = true;
							}
						}

						if (modifiedOverride)
						{
							this.DisplayGridCellOverride(false);
						}
					}
				}
				else
				{
					MBMessageBox.mbMsgBox("The program is unable to open transactions from the previous year.");
				}
			}
	            }
		}
		#endregion

		#region Mnu_UndoFinal

		private void Mnu_UndoFinal_Click(object sender, EventArgs eventArgs)
		{
			//reverses the display that the existing reconciliation record had
			ReverseFinal();
		}

		#endregion

		#region Mnu_Exit
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Uses the same prompt rules as New_Rcd. The form closes only after a discard or a
			// save that leaves Changes at 0.
			int response = FormManager.Frm_Ext_Msg(Changes);
			switch (response)
			{
				case (int) DialogResult.Cancel:
				{
					return; 
				}
				case (int) DialogResult.Yes:
				{
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}

					break;
				}
			}
			Close();
		}
		#endregion

		#region mnu_Help_Click
        public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
		{
		}
		#endregion

		#region Mnu_New_Click
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Focuses the toolbar New button, then goes through Btn_Cmd_Click, so the menu path
			// also calls Frm_Nxt_Tab before New_Rcd.
			FormManager.Frm_Set_Fcs((ToolStripButton) mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
		}
		#endregion

		#region Mnu_Pop_Click
		public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
		{
			Grid1.Refresh();
            // GrdChg is passed by ref. When the call sets it to -1, the form-wide Changes flag
            // follows. Neither flag is reset here.
            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref GrdChg, Text6);
            
            if (GrdChg == -1)
            {
                Changes = -1;
            }

		}
		#endregion

		#region Mnu_Print_Click
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The three report values 4, 7 and 5 follow the digits in the form's name. They are
			// set before the report form is shown, and Modal is passed to it as 0 or 1.
			GlobalConstants.RptMn1 = 4;
			GlobalConstants.RptMn2 = 7;
			GlobalConstants.RptMn3 = 5;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		#endregion
	}
}
