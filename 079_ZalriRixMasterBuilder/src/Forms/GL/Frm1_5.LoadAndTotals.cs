/*
 * Sets up and drives the bank reconciliation grid of this form: loading captions and layout,
 * toggling row status between blank, Clear and Match, and recomputing the displayed totals.
 * Btn_Display_Click refreshes the grid through Dsp_Rcd and GetBankFeeds, and every status change
 * ends in Dsp_Ttl, which reads the grid back section by section. The Changes and GrdChg fields are
 * shared dirty flags, with -1 meaning unsaved edits. New_Rcd, Mnu_Exit_Click and FormClosing all
 * run the same save prompt before discarding them. The bankRecRecord field decides whether a saved
 * reconciliation is loaded, which turns off grid editing and turns on status-override tracking in
 * Mnu_GoToTrans_Click.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.PO;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessEntities;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using Microsoft.VisualBasic;
using PelraRo.Core.Data;

#endregion
namespace ZalriRix.MasterBuilder.Forms.GL
{
    /// <summary> 
    /// Cash Bal,  Add check,  Bank rec
    /// </summary>
    internal partial class Frm1_5 : VbxForm
    {
        #region Event handlers



        private void Frm1_5_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Holds only the key passed to Frm_Frm_Lod below; no SQL text is built here.
            string sSQLSmt = String.Empty;
            // Redraw stays off until the column setup, captions and hidden columns are done, and
            // is turned back on further down.
            Grid1.Redraw = false;
            // The Tag lists the table columns that feed grid columns in order. Column 7 (trnhsh)
            // is the bank-feed reference that the Clear and Open logic checks to choose between
            // Match and Clear.
            Grid1.Tag = "lgrtrn.recnum,lgrtrn.status,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.chkamt,lgrtrn.trnhsh";
            GridManager.Grd_Set_Edt(Grid1, "NONE");
            FrmSave = GlobalConstants.PmSave;
            sSQLSmt = "mscfld";
            // Button positions are read before Frm_Frm_Lod runs and are reapplied below, scaled by
            // dpiFactor.
            Point mainButtonPosition = Btn_View[1].Location;
            Point listButtonPosition = Btn_View[2].Location;
            Point writeButtonPosition = Btn_View[3].Location;
            formBasicCaption = Text;
            ConfigureToolBar();
            // Passed to GridManager.Grd_Lfc when the grid loses focus.
            otherGridControls = new List<Control>
            {
                Btn_Display, Btn_Grd[12], Btn_Grd[13]
            };
            // Header captions and column alignment are set after Frm_Frm_Lod so that they override
            // what the load routine puts in row 0.
            FormManager.Frm_Frm_Lod(ref Changes, sSQLSmt, this);
            Grid1.set_ColAlignment(2, 3);
            Grid1.set_TextMatrix(0, 2, "Status");
            Grid1.set_TextMatrix(0, 3, "Transaction#");
            Grid1.set_TextMatrix(0, 4, "Date");

            // Each saved X and Y is multiplied by dpiFactor and truncated to int. For example, 100
            // with a factor of 1.25 gives 125.
            Btn_View[1].Location = new Point((int)(mainButtonPosition.X * GlobalConstants.dpiFactor), (int)(mainButtonPosition.Y * GlobalConstants.dpiFactor));
            Btn_View[2].Location = new Point((int)(listButtonPosition.X * GlobalConstants.dpiFactor), (int)(listButtonPosition.Y * GlobalConstants.dpiFactor));
            Btn_View[3].Location = new Point((int)(writeButtonPosition.X * GlobalConstants.dpiFactor), (int)(writeButtonPosition.Y * GlobalConstants.dpiFactor));

            // The Cloud edition uses the spelling "Cheques". For this reason the total and click
            // logic accept both "Checks" and "Cheques" as the section header.
            if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Cloud)
            {
                Btn_View[2].Text = "Add Cheques/Charges";
                Label3[1].Text = "Cheques Displayed";
                Label4[1].Text = "Cheques Cleared";
                Mnu_AddCheck.Text = "&Add Cheques/Bank Charges";
                ToolTip1.SetToolTip(_Btn_View_2, "Adds cheques/bank charges and refreshes the reconciliation grid");
            }
            
            // Only supervisors keep the View menu.
            if (!ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            // Column 7 holds the bank-feed reference. It is kept at width 0, and recorded as
            // hidden through Grd_View_Upd, unless the QA flag asks to show hidden columns.
            if (!GlobalConstants.gblnQAShowHiddenColumns)
            {
                Grid1.set_ColWidth(7, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "7", "-1");
            }

            Btn_Reverse.Visible = false;
            toolStripSeparator3.Visible = false;
            Mnu_UndoFinal.Visible = false;

            Grid1.Redraw = true;

            // Each top-level menu item gets its handlers here. Frm1_5_Closed removes them again.
            foreach(ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(menuItem);
            }
            // Both dirty flags are cleared last so that the setup above does not count as an
            // unsaved edit.
            Changes = 0;
            GrdChg = 0;
            StatusBar1.Items[1].Text = string.Empty;
            WindowState = FormManager.GetDefaultWindowState(this);
        }
        /// <summary>
        /// Recomputes the summary boxes from the grid. The grid is read as three sections in order:
        /// rows before the "Deposits" header, then rows up to the "Checks"/"Cheques" header, then
        /// the rest up to the last filled row. Column 6 is the amount and column 2 the status,
        /// where blank means not cleared. When isSavedReconciliation is true, the two balance boxes
        /// Text11 and Text12 are left unchanged.
        /// </summary>
        public void Dsp_Ttl(bool isSavedReconciliation = false)
        {
            string sFrmt = String.Empty;
            decimal cdep = 0, ddep = 0;
            decimal dcsh = 0, ccsh = 0;
            int cdepcnt = 0, ddepcnt = 0;
            int dcshcnt = 0, ccshcnt = 0;
            decimal ttlclr = 0, ttlall = 0;
            decimal adjclr = 0;
            int rCount = 0, Rows = 0;
            decimal dbtamt = 0, crdamt = 0;
            String sSQLSmt = String.Empty, dtestr = String.Empty;
            String[] rMatch = null;
            Decimal glAcntNew = 0;
            // AdjTtlRec is set to -1 by Btn_Display_Click only when a date is entered while edits
            // are pending. The ledger query therefore runs once for that display and is turned off
            // again below.
            if (AdjTtlRec == -1)
            {
                glAcntNew = MBString.Str_Num_Val(Text1[1].Text);
                if (Text1[2].Text.Length > 0)
                {
                    dtestr = Text1[2].Text.Trim();
                    // Keeps only digits, '/', '-' and '.' from the typed date before it is placed
                    // between the # delimiters of the query.
                    dtestr = new string(dtestr.Where(ch => char.IsDigit(ch) || ch == '/' || ch == '-' || ch == '.').ToArray());
                    sSQLSmt = "Select lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln " + "inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum " + "where lgtnln.lgract = " + glAcntNew + " and lgrtrn.status < 3 and lgrtrn.trndte > #" + dtestr + "#";
                   
                    rMatch = new String[3];
                    var _db = DatabaseConnection.singleton.Database;
                    RowData rsSQL = _db.ReadData(sSQLSmt);
                    System.Collections.Generic.List<string> liList = rsSQL.GetFieldData();
                    foreach (string strCSVRow in liList)
                    {
                        // Each row is split into an array, with the debit read from index 1 and
                        // the credit from index 2.
                        rMatch = MBString.ConvertToStringArray(strCSVRow);
                        dbtamt = dbtamt + MBString.Str_Num_Val(rMatch[1]);
                        crdamt = crdamt + MBString.Str_Num_Val(rMatch[2]);
                    }
                    // Removes the effect of later ledger lines from the running total. Example:
                    // TtlRec 5000, later debits 700 and credits 200 give TtlRecDte 5000 - 700 +
                    // 200 = 4500.
                    TtlRecDte = TtlRec - dbtamt + crdamt;
                }
                AdjTtlRec = 0;
            }
            Rows = GridManager.Fnd_Lst(Grid1);
            rCount = 1;
            // Do-while loops always process their first row. Each header row therefore ends one
            // loop and becomes the first row of the next; a row adds to the totals only if its
            // column 6 is not empty.
            do
            {
                if (Grid1.get_TextMatrix(rCount, 6).Length > 0)
                {
                    ttlall = ttlall + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    // In the first section, a blank-status amount goes into ttlclr and a marked
                    // amount into adjclr. Every amount also goes into ttlall.
                    if (Grid1.get_TextMatrix(rCount, 2).Length == 0)
                    {
                        ttlclr = ttlclr + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    }
                    else
                    {
                        adjclr = adjclr + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    }
                }
                rCount = rCount + 1;
            } while (Grid1.get_TextMatrix(rCount, 1) != "Deposits");
            do
            {
                if (Grid1.get_TextMatrix(rCount, 6).Length > 0)
                {
                    // Every deposit counts toward ddepcnt and ddep. Blank-status deposits also add
                    // to ttlclr, and marked ones go into the cleared pair cdepcnt and cdep.
                    ddepcnt = ddepcnt + 1;
                    ddep = ddep + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    if (Grid1.get_TextMatrix(rCount, 2).Length == 0)
                    {
                        ttlclr = ttlclr + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    }
                    else
                    {
                        cdepcnt = cdepcnt + 1;
                        cdep = cdep + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    }
                }
                rCount = rCount + 1;
            } while (Grid1.get_TextMatrix(rCount, 1) != "Checks" && Grid1.get_TextMatrix(rCount, 1) !="Cheques");
            do
            {
                if (Grid1.get_TextMatrix(rCount, 6).Length > 0)
                {
                    // Checks mirror deposits but subtract from ttlclr when blank. Marked checks
                    // feed ccshcnt and ccsh.
                    dcshcnt = dcshcnt + 1;
                    dcsh = dcsh + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    if (Grid1.get_TextMatrix(rCount, 2).Length == 0)
                    {
                        ttlclr = ttlclr - MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    }
                    else
                    {
                        ccshcnt = ccshcnt + 1;
                        ccsh = ccsh + MBString.Str_Num_Val(Grid1.get_TextMatrix(rCount, 6));
                    }
                }
                rCount = rCount + 1;
            } while (rCount != Rows+1);

            sFrmt = "###,###,###,###,##0.00";

            // The "######" format has no required digit, so a count of zero appears as an empty
            // box rather than "0".
            Text2.Text = ddepcnt.ToString("######");
            Text3.Text = ddep.ToString(sFrmt);
            Text4.Text = cdepcnt.ToString("######");
            Text5.Text = cdep.ToString(sFrmt);
            Text7.Text = dcshcnt.ToString("######");
            Text8.Text = dcsh.ToString(sFrmt);
            Text9.Text = ccshcnt.ToString("######");
            Text10.Text = ccsh.ToString(sFrmt);

            if (!isSavedReconciliation)
            {
                if (Text1[2].Text.Length == 0)
                {
                    // With no date, the book total TtlRec is used directly. Example: TtlRec 1000,
                    // ddep 300, dcsh 200, ttlall 0 gives 1000 - 300 + 200 - 0 = 900.00.
                    Text11.Text = (TtlRec - ddep + dcsh - ttlall).ToString(sFrmt);
                    Text12.Text = (TtlRec - ttlclr).ToString(sFrmt);
                }
                else
                {
                    // With a date, the date-adjusted TtlRecDte replaces TtlRec. Text12 is then
                    // built from the value just written to Text11, plus cleared deposits, minus
                    // cleared checks, plus marked first-section amounts.
                    Text11.Text = (TtlRecDte - ddep + dcsh - ttlall).ToString(sFrmt);
                    Text12.Text = (MBString.Str_Num_Val(Text11.Text) + cdep - ccsh + adjclr).ToString(sFrmt);
                }
            }

            FormManager.Frm_Set_Fcs(Grid1);
        }
        private void Btn_Display_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // A dirty grid must be confirmed before redisplay, because the grid is cleared and
            // rebuilt. Declining leaves everything as it is.
            if (GrdChg == -1)
            {
                if (MBMessageBox.mbMsgBox("Your changes have not been saved. Displaying will clear existing grid and changes will be lost." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 36, "") == (int)MsgBoxResult.No)
                {
                    return;
                }
                GrdChg = 0;
            }
            if (Text1[1].Text.Length > 0)
            {
                Text1[1].BackColor = Text1[1].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
                // Turns on the date-adjusted total for the next Dsp_Ttl only when a date is
                // present and the form has pending changes.
                if (Text1[2].Text.Length > 0 && Changes == -1)
                {
                    AdjTtlRec = -1;
                }
                GridManager.Clr_Grd(Grid1);
                Grid1.Col = 1;
                // Clears any bold and alignment left on column 1 (such as section headers) from
                // the previous display, for every row below the header.
                for (int i = 1; i <= Grid1.Rows - 1; i++)
                {
                    Grid1.Row = i;
                    Grid1.CellFontBold = false;
                    Grid1.CellAlignment = 7;
                }
                // Bank feeds are fetched only after Dsp_Rcd reports that the records loaded.
                if (Dsp_Rcd())
                {
                    GetBankFeeds();
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("You need to first select an account to display!");
            }

		}
        /// <summary>
        /// Handles both grid buttons. Index 12 is Open, which blanks the status of the selected
        /// rows; any other index acts as Clear, which sets Match or Clear. Both work over the rows
        /// from Grid1.Row to RowSel, with RowSel capped at the last filled row. Header rows are
        /// skipped.
        /// </summary>
        private void Btn_Grd_Click(Object eventSender, System.EventArgs eventArgs)
        {
            int intRcd = 0;
            int intRow = 0;
			int LstRow = 0;
			LstRow = GridManager.Fnd_Lst(Grid1);
			if (LstRow > 0)
			{
				intRow = Grid1.RowSel;
				if (intRow > LstRow) { intRow = LstRow; }

                // Collects the ledger record numbers that share a bank-feed match with the rows
                // being opened. Those rows are unmarked together after the loop.
                List<decimal> matchingGlRecords = new List<decimal>();

				for (intRcd = Grid1.Row; intRcd <= intRow; intRcd++)
                {
                    //Open button
                    if (Array.IndexOf(Btn_Grd, eventSender) == 12)
                    {
                        if (Grid1.get_TextMatrix(Grid1.Row, 1).Length > 0 && Grid1.get_TextMatrix(intRcd, 1) != "Checks" && Grid1.get_TextMatrix(intRcd, 1) != "Cheques" && Grid1.get_TextMatrix(intRcd, 1) != "Deposits" && Grid1.get_TextMatrix(intRcd, 1) != "Adjustments")
                        {
                            // Opening a row marks the form dirty only if the row had a status. A
                            // bank-feed reference in column 7 also pulls in the other ledger rows
                            // tied to the same feed match.
                            if (Grid1.get_TextMatrix(intRcd, 2).Length > 0)
                            {
                                Changes = -1;
                                GrdChg = -1;
                                if(!string.IsNullOrEmpty(Grid1.get_TextMatrix(intRcd, 7)))
                                {
                                    OpenBankFeedClearedReconciliation(Grid1.get_TextMatrix(intRcd, 7), matchingGlRecords);
                                }
                            }
                            Grid1.set_TextMatrix(intRcd, 2, "");
                        }
                    }
                    //Clear button
                    else
                    {
                        if (Grid1.get_TextMatrix(Grid1.Row, 1).Length > 0 && Grid1.get_TextMatrix(intRcd, 1) != "Checks" && Grid1.get_TextMatrix(intRcd, 1) != "Cheques" && Grid1.get_TextMatrix(intRcd, 1) != "Deposits" && Grid1.get_TextMatrix(intRcd, 1) != "Adjustments")
                        {
                            // A row already marked Clear or Match does not make the form dirty
                            // again. The status is still rewritten.
                            if (Grid1.get_TextMatrix(intRcd, 2) != "Clear" && Grid1.get_TextMatrix(intRcd, 2) != "Match")
                            {
                                Changes = -1;
                                GrdChg = -1;
                            }

                            // Rows with a bank-feed reference in column 7 become Match and all
                            // other rows become Clear. Double-click and Enter use the same rule.
                            if (!string.IsNullOrEmpty(Grid1.get_TextMatrix(intRcd, 7)))
                            {
                                Grid1.set_TextMatrix(intRcd, 2, "Match");
                            }
                            else
                            {
                                Grid1.set_TextMatrix(intRcd, 2, "Clear");
                            }
                        }
                    }
				}

                // Refreshes the check-mark pictures in column 2 for the rows just changed.
                SetGridCheckMark(2, Grid1.Row, intRow);

                if(matchingGlRecords.Count > 0)
                {
                    for(int x = 1; x <= LstRow; x ++)
                    {
                        // Column 1 may carry a leading 'P' before the ledger record number, so it
                        // is stripped before parsing. Any row that parses to 0 is ignored.
                        decimal glRecord = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 1).TrimStart('P').Trim());
                        if(glRecord > 0 && matchingGlRecords.Contains(glRecord))
                        {
                            Grid1.set_TextMatrix(x, 2, "");

                            Grid1.SetCellPicture(null, x, 2, true);

                            // Keeps the in-memory feed list in step with the grid. The record is
                            // removed from the feed transaction's user-assigned matches, and that
                            // transaction's status is reset to 0.
                            if (bankFeedsTransactions != null)
                            {
                                int indexOfFeedTransaction = bankFeedsTransactions.FindIndex(transaction => transaction.UserAssignedLedgerRecordMatches.Contains(glRecord));
                                if(indexOfFeedTransaction > -1)
                                {
                                    bankFeedsTransactions[indexOfFeedTransaction].UserAssignedLedgerRecordMatches.Remove(glRecord);
                                    bankFeedsTransactions[indexOfFeedTransaction].ReconciliationStatus = 0;
                                }
                            }
                            Grid1.set_TextMatrix(x, 7, "");
                        }
                    }
                }

				// Totals are recomputed once after all rows change. The cursor then moves to the
				// row after the selection when one exists, and scrolls if needed.
				Dsp_Ttl();
				if (intRow + 1 < LstRow + 1) {
					Grid1.Row = intRow + 1;
					if (!Grid1.get_RowIsVisible(intRow + 1))
					{
						Grid1.MakeCellVisible();
					}
                }
			}

        }

        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The index of the clicked button selects the Text1 box with the same index.
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // LstFcs is -1 while the pointer is over one of these buttons and 0 after it leaves.
            // The Btn_Wnd handlers do the same.
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Routes each view button to the menu handler with the same action: 1 goes to the
        /// transaction, 2 adds checks, 3 adds deposits. The button is then disabled and re-enabled.
        /// </summary>
        private void Btn_View_Click(Object eventSender, System.EventArgs eventArgs)
        {
            System.Int32 Index;
            Index = Array.IndexOf(Btn_View, eventSender);
            switch (Index)
            {
                case 1: 
                    Mnu_GoToTrans_Click(Mnu_GoToTrans, eventArgs);
                    break;
                case 2: 
                    Mnu_AddCheck_Click(Mnu_AddCheck, eventArgs);
                    break;
                case 3: 
                    Mnu_AddDeposit_Click(Mnu_AddDeposit, eventArgs);
                    break;
            }
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

        private void Btn_Wnd_Click(Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }



        /// <summary>
        /// Resets the form for a new reconciliation. If there are unsaved changes, FormManager's
        /// prompt runs first: answer 2 aborts, and answer 6 saves and goes on only if the save
        /// leaves Changes at 0.
        /// </summary>
        private void New_Rcd()
        {
            int Ans = FormManager.Frm_Ext_Msg(Changes);
            switch (Ans)
            {
                case 2:
                    return;
                case 6: //Yes, save and then load next record
                    {
                        Mnu_Save_Click(Mnu_Save, new EventArgs());
                        if (Changes != 0)
                        {
                            return;
                        }

                        break;
                    }
            }
            Text1[1].BackColor = Text1[1].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
            Text1[2].BackColor = Text1[2].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;
            Text1[4].BackColor = Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : SystemColors.Window;

            // Clears any bank feed state from the previous account, so those menus start disabled
            // and no stale feed transactions remain.
            Mnu_ConnectToBankFeeds.Enabled = false;
            Mnu_DisconnectBankFeeds.Enabled = false;
            bankFeedsTransactions = null;
            Mnu_ShowBankFeedsTransactions.Enabled = false;

            ConfigureFormForExistingRecord(false);

            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            GrdChg = 0;
            Grid1.Col = 1;
            // The empty grid gets 21 rows: the header row 0 and 20 blank data rows, each reset to
            // plain, unbolded formatting in column 1.
            Grid1.Rows = 21;
            for (int i = 1; i <= Grid1.Rows - 1; i++)
            {
                Grid1.Row = i;
                Grid1.CellFontBold = false;
                Grid1.CellAlignment = 7;
            }
            
            Grid1.Row = 1;

            SetGridCheckMark(2, 1, Grid1.Rows - 1);

            // Overrides recorded by Mnu_GoToTrans_Click for a saved reconciliation are dropped,
            // and the override display is redrawn only if there was anything to clear.
            if(existingStausChanged.Count > 0 || existingAccountChanged.Count > 0)
            {
                existingStausChanged.Clear();
                existingAccountChanged.Clear();
                DisplayGridCellOverride(true);
            }

            FormManager.Frm_Set_Fcs(Text1[1]);
            // Zero means no saved reconciliation is loaded. This re-enables the grid editing
            // handlers that check bankRecRecord.
            bankRecRecord = 0;
        }
        #endregion

        private void Frm1_5_FormClosing(Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            var UnloadMode = eventArgs.CloseReason;
            // Only closes started by the user, Windows shutdown or Task Manager get the save
            // prompt. Other close reasons pass through without one.
            if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing || UnloadMode == CloseReason.TaskManagerClosing)
            {
                int ret = FormManager.Frm_Ext_Msg(Changes);
                switch (ret)
                {
                    case 2:
                        eventArgs.Cancel = true;
                        return;
                    case 6: //Yes
                        {
                            // Closing is cancelled if saving leaves Changes non-zero.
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


        /// <summary>
        /// Undoes the Load setup: removes the menu handlers, disposes the grid popup and unloads
        /// the form from the global registry.
        /// </summary>
        private void Frm1_5_Closed(Object eventSender, System.EventArgs eventArgs)
        {
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }

            popup.Dispose();

            FormManager.Frm_Unl_Glb(this);

        }

         private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
         {
             GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text6);
         }

        /// <summary>
        /// Toggles the status of the current row the same way as the Clear and Open buttons. It
        /// does nothing while a saved reconciliation is loaded.
        /// </summary>
        private void Grid1_DblClick(Object eventSender, System.EventArgs eventArgs)
        {
            if(bankRecRecord == 0)
            {
                int Rows = 0;
                Rows = GridManager.Fnd_Lst(Grid1);
                List<decimal> matchingGlRecords = new List<decimal>();
                if (Rows > 0 && Grid1.get_TextMatrix(Grid1.Row, 1).Length > 0 && Grid1.get_TextMatrix(Grid1.Row, 1) != "Checks" && Grid1.get_TextMatrix(Grid1.Row, 1) != "Cheques" && Grid1.get_TextMatrix(Grid1.Row, 1) != "Deposits" && Grid1.get_TextMatrix(Grid1.Row, 1) != "Adjustments")
                {
                    // A marked row goes back to blank. If the row has a bank-feed reference, the
                    // other ledger rows in that match are collected for unmarking below.
                    if (Grid1.get_TextMatrix(Grid1.Row, 2) == "Clear" || Grid1.get_TextMatrix(Grid1.Row, 2) == "Match")
                    {
                        Grid1.set_TextMatrix(Grid1.Row, 2, "");
                        if(!string.IsNullOrEmpty(Grid1.get_TextMatrix(Grid1.Row, 7)))
                        {
                            OpenBankFeedClearedReconciliation(Grid1.get_TextMatrix(Grid1.Row, 7), matchingGlRecords);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Grid1.get_TextMatrix(Grid1.Row, 7)))
                        {
                            Grid1.set_TextMatrix(Grid1.Row, 2, "Match");
                        }
                        else
                        {
                            Grid1.set_TextMatrix(Grid1.Row, 2, "Clear");
                        }
                    }
                    // Totals are recomputed right away. They are recomputed again after linked
                    // rows are unmarked, so both states are reflected.
                    Dsp_Ttl();
                    GrdChg = -1;
                    Changes = -1;
                }

                SetGridCheckMark(2, Grid1.Row, Grid1.Row);

                if (matchingGlRecords.Count > 0)
                {
                    for (int x = 1; x <= Rows; x++)
                    {
                        // Same linked-row cleanup as Btn_Grd_Click: strip a leading 'P', match the
                        // record number, clear status, picture and column 7, and detach it from
                        // its feed transaction.
                        decimal glRecord = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 1).TrimStart('P').Trim());
                        if (glRecord > 0 && matchingGlRecords.Contains(glRecord))
                        {
                            Grid1.set_TextMatrix(x, 2, "");

                            Grid1.SetCellPicture(null, x, 2, true);

                            if (bankFeedsTransactions != null)
                            {
                                int indexOfFeedTransaction = bankFeedsTransactions.FindIndex(transaction => transaction.UserAssignedLedgerRecordMatches.Contains(glRecord));
                                if (indexOfFeedTransaction > -1)
                                {
                                    bankFeedsTransactions[indexOfFeedTransaction].UserAssignedLedgerRecordMatches.Remove(glRecord);
                                    bankFeedsTransactions[indexOfFeedTransaction].ReconciliationStatus = 0;
                                }
                            }
                            Grid1.set_TextMatrix(x, 7, "");
                        }
                    }
                    Dsp_Ttl();
                }
            }
        }
        
       private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
       {
            // Enter toggles the current row through the double-click logic and then moves down one
            // row, stopping at the last grid row.
            if (bankRecRecord == 0 && eventArgs.KeyCode == Keys.Return)
            {
                EventArgs grid1DblClickEventArgs = new EventArgs();

                Grid1_DblClick(Grid1, grid1DblClickEventArgs);

                if (Grid1.Row < Grid1.Rows - 1)
                {
                    Grid1.Row++;
                    Grid1.MakeCellVisible();
                }
            }
        }

        private void Grid1_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
        {

        }
        
        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
         }
         
		 private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		 {
            GridManager.Grd_Lfc(Grid1, Text6, Btn_Gtx[1], otherGridControls);
		 }
         
		 private void Grid1_Enter(System.Object sender, System.EventArgs e)
         {
             GridManager.Grd_Gfc(Grid1);
         }

        private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            Boolean Cancel = false;
            // The context menu is offered only when no saved reconciliation is loaded. The string
            // lists the popup menu item indices passed to Grd_Mse_Dwn.
            if (bankRecRecord == 0)
            {
                GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text6, this, "0,1,2,3,4,6,7,8,9,10,12,13,17,18,21,22", ref Cancel, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
            }

        }
        
        private void Grid1_MultiCellSelectionChanged(object Sender, System.EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[1], Text6, Grid1, false);
            // The selection sum is skipped while Redraw is off, so batch updates do not recompute
            // it for every cell.
            if(Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
            }

            if(Grid1.Col == 2 && bankRecRecord == 0)
            {
                StatusBar1.Items[0].Text = "Use the Clear/Open buttons or double click on items to change the status";
            }
            else
            {
                StatusBar1.Items[0].Text = string.Empty;
            }
        }

        public void mnu_Context_Click(Object eventSender, System.EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager helpview = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpview.ShowHelp(HelpContextID);
            }
        }
        
        /// <summary>
        /// Opens the ledger transaction named by the record number in column 1 of the current row.
        /// A value of 0 means the row holds no record, and the error message is shown.
        /// </summary>
        public void Mnu_GoToTrans_Click(Object eventSender, System.EventArgs eventArgs)
        {
            string sMtch = string.Empty;
            sMtch = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString();
            if (double.Parse(sMtch) != 0)
            {
                GlobalConstants.DlgDrl = sMtch;
                FormManager.Frm_Shw_Tbl("lgrtrn");
                // For a loaded saved reconciliation, the stored status of the transaction is
                // compared with the grid mark. A Clear or Match row whose ledger status is not 2
                // is recorded in existingStausChanged (grid row to record number). A row that
                // later shows status 2 is removed. The override display is redrawn only when that
                // map changes.
                if (bankRecRecord > 0)
                {
                    using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        int reconStatus = (int)MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgrtrn", "status", sMtch, "recnum"));

                        bool shouldPresentOverride = false;
                        if (Grid1.get_TextMatrix(Grid1.Row, 2) == "Clear" || Grid1.get_TextMatrix(Grid1.Row, 2) == "Match")
                        {
                            if (reconStatus != 2)
                            {
                                if (!existingStausChanged.ContainsKey(Grid1.Row))
                                {
                                    existingStausChanged.Add(Grid1.Row, MBString.Str_Num_Val(sMtch));
                                    shouldPresentOverride = true;
                                }
                            }
                            else
                            {
                                if (existingStausChanged.ContainsKey(Grid1.Row))
                                {
                                    existingStausChanged.Remove(Grid1.Row);
                                    shouldPresentOverride = true;
                                }
                            }
                        }

                        if (shouldPresentOverride)
                        {
                            DisplayGridCellOverride(false);
                        }
                    }
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("Unable to locate matching record in Ledger Transaction table.");
            }
        }

        /// <summary>
        /// Uses the same prompt and save rule as New_Rcd before closing the form.
        /// </summary>
        public void Mnu_Exit_Click(Object eventSender, System.EventArgs eventArgs)
		{
            int Ans = FormManager.Frm_Ext_Msg(Changes);
            switch (Ans)
            {
                case 2:
                    return;
                case 6: //Yes, save and then close
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }

                        break;
                    }
            }
            this.Close();

		}
        public void mnu_Help_Click(Object eventSender, System.EventArgs eventArgs)
        {

        }
       public void Mnu_New_Click(Object eventSender, System.EventArgs eventArgs)
       {
            // Moves focus to the toolbar New button and runs the toolbar command handler for it,
            // so a new record from the menu takes the same path as from the toolbar.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
       }
        public void Mnu_Pop_Click(Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();
            // The index of the clicked popup item selects the grid command. A grid change reported
            // through GrdChg also marks the whole form dirty.
            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref GrdChg, Text6);
            if (GrdChg == -1)
            {
                Changes = -1;
            }
        }
		 public void Mnu_Print_Click(Object eventSender, System.EventArgs eventArgs)
		 {
            // These three globals select the report group that the ReportPrinting form opens with.
            GlobalConstants.RptMn1 = 1;
            GlobalConstants.RptMn2 = 5;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
		 }
    }
}
