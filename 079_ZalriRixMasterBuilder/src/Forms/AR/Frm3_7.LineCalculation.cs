/*
 * Drives the line grid of a progress billing application: editing events, importing budget lines,
 * pulling in approved change orders, and recalculating each line's billed, retention and balance
 * amounts. Grid events hand most editing to GridManager, add default tax answers when empty tax
 * cells are entered, and rerun retention when a completed or stored retention cell changes. The
 * budget and change-order menus read job and phase numbers from the header text boxes, query the
 * database, and write amounts into the grid. Both change-order menus end by calling
 * Mnu_Calculate_Click, which asks for a calculation option and hands it to Clc_Lin. Clc_Lin
 * rewrites every line, then refreshes totals through Clc_Ttl and takes a new snapshot in GrdCmp2.
 */
namespace ZalriRix.MasterBuilder.Forms.AR
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using NorveTor.SQL;
    using ZalriRix.BusinessLogic;
    using ZalriRix.DataAccess;
    using ZalriRix.HelpViewer;
    using ZalriRix.Messaging;
    using ZalriRix.MasterBuilder;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.NumberUtilities;
    using ZalriRix.StringUtilities;

    /// <summary>
    /// Represents the progress billing application form, providing functionality for calculating line amounts, retention and change orders.
    /// </summary>
    internal partial class Frm3_7 : VbxForm
    {
        #region Private Methods

        /// <summary> Handle the Grid1 KeyPressEvent event. </summary>
        private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
        {
            // The key character is copied into an int so GridManager.Grd_Prs can take it by
            // reference, together with the Changes counter and the overlay text box Text2.
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        /// <summary> Handle the Grid1 LeaveCell event. </summary>
        private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        /// <summary> Handle the Grid1 Leave event. </summary>
        private void Grid1_Leave(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        /// <summary> Handle the Grid1 LeaveCellSpecial event. </summary>
        private void Grid1_LeaveCellSpecial(object eventSender, EventArgs eventArgs)
        {
            // Nothing here runs while Redraw is off, so cell changes made by code with painting
            // turned off do not start a retention recalculation.
            if (Grid1.Redraw)
            {
                // Column 11 pairs with the override flag in column 30, the same pairing Clc_Lin
                // uses when it decides whether to keep a typed amount or compute one.
                if (Grid1.Col == 11)
                {
                    // Recalculation runs only when the cell text differs from EntDta, so leaving a
                    // cell without editing it does not reset overrides or recompute retention.
                    if (EntDta != Grid1.CtlText)
                    { 
                        // When validation fails the handler returns at once, before the overrides
                        // are refreshed and before a blank cell is turned into 0.00.
                        if (!ValidateCompleteRetentionAmount(Grid1.Row, Grid1.RowSel))
                        {
                            return;
                        }

                        SetOverriddenGridCells(false);
                        RecalculateRetention(Grid1.Row, Grid1.RowSel);
                    }

                    // A cleared cell on a row flagged as overridden gets "0.00", which keeps the
                    // override visible as an explicit zero. Clc_Lin likewise writes overridden
                    // zeros instead of blanking them.
                    if (Grid1.CtlText == "" && Grid1.get_TextMatrix(Grid1.Row, 30).StartsWith("Y"))
                    {
                        Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, "0.00");
                    }
                }

                // Column 15 follows the same rules as column 11, but validates the stored
                // retention for the current row only and reads its override flag from column 31.
                if (Grid1.Col == 15)
                {
                    if (EntDta != Grid1.CtlText)
                    {
                        if (!ValidateStoredRetentionAmount(Grid1.Row))
                        {
                            return;
                        }

                        SetOverriddenGridCells(false);
                        RecalculateRetention(Grid1.Row, Grid1.RowSel);
                    }

                    if (Grid1.CtlText == "" && Grid1.get_TextMatrix(Grid1.Row, 31).StartsWith("Y"))
                    {
                        Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, "0.00");
                    }
                }
            }
        }

        /// <summary> Handle the Grid1 MouseDownEvent event. </summary>
        private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        /// <summary> Handle the Grid1 MultiCellSelectionChanged event. </summary>
        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            // Status bar item 1 shows the sum of the selected cells, so the total follows the
            // selection while a range is dragged.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary> Handle the Grid1 RowColChange event. </summary>
        private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
        {
            int I = 0;

            // Grd_Chg runs on every row or column change, even while Redraw is off. The defaults
            // and status text below run only while Redraw is on.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);

            string TmpPst = string.Empty;
            if (Grid1.Redraw)
            { 
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                I = Grid1.Row;
                switch (Grid1.Col)
                {
                    // In the United States edition, entering an empty taxable cell in column 21
                    // fills in "Yes", but only when the header tax field Text1[14] has some text.
                    case 21:
                        if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates && Grid1.get_TextMatrix(I, 21).Length == 0)
                        {
                            if (Text1[14].Text.Length > 0)
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, "Yes");
                            }
                        }

                        break;

                    // In the Canada edition, columns 22, 24 and 26 are the yes/no cells for the
                    // GST, PST and HST rates. An empty cell gets "Yes" when the matching rate is
                    // above zero and "No" otherwise, e.g. with pstRate 0 column 24 gets "No".
                    case 22:
                        if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 22).Length == 0)
                        {
                            if (this.gstRate > 0)
                            {
                                TmpPst = "Yes";
                            }
                            else
                            {
                                TmpPst = "No";
                            }

                            GridManager.Grd_Dft(2, Text2, Grid1, TmpPst);
                        }

                        break;

                    case 24:
                        if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 24).Length == 0)
                        {
                            if (this.pstRate > 0)
                            {
                                TmpPst = "Yes";
                            }
                            else
                            {
                                TmpPst = "No";
                            }

                            GridManager.Grd_Dft(2, Text2, Grid1, TmpPst);
                        }
                        
                        break;

                    case 26:
                        if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.get_TextMatrix(Grid1.Row, 26).Length == 0)
                        {
                            if (this.hstRate > 0)
                            {
                                TmpPst = "Yes";
                            }
                            else
                            {
                                TmpPst = "No";
                            }

                            GridManager.Grd_Dft(2, Text2, Grid1, TmpPst);
                        }

                        break;
                }

                // The status text for an overridden cell names the amount by the column's header
                // text from row 0. The Delete hint is added only when Grd_Edt reports that the
                // grid can be edited.
                if (IsGridColumnOverridden(Grid1.Col, Grid1.Row))
                {
                    string unOverrideInstructions = string.Empty;

                    if (GridManager.Grd_Edt(Grid1, false))
                    {
                        unOverrideInstructions = "; press Delete to remove the override and resume having the amount calculated";
                    }

                    StatusBar1.Items[0].Text = "Overridden " + Grid1.get_TextMatrix(0, Grid1.Col) + " amount displayed in red" + unOverrideInstructions;
                }
            }
        }

        /// <summary> Handle the Grid1 Scroll event. </summary>
        private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        /// <summary> Handle the Mnu_Budget Click event. </summary>
        public void Mnu_Budget_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A menu item with a Tag is checked against form security first, and a restricted
            // action ends the handler before any database work starts.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int pos = 0;
                string lstCde = string.Empty;
                int lstPos = 0;
                string savArr = string.Empty;
                string tmpNme = string.Empty;
                string tmpInf = string.Empty;
                int I = 0;
                string TmpVal = string.Empty;
                decimal PjbNum = 0;
                decimal PphNum = 0;
                decimal tmpBdg = 0;
                decimal[] tmpAmt = new decimal[0];
                decimal[] tmpPrc = new decimal[0];
                string[] divArr = new string[0];
                decimal tmpPjb = 0;
                decimal trdNum = 0;

                // Text1[7] holds the job number and Text1[30] the phase number. Both go straight
                // into the budget query, and a job of zero or less stops the import.
                PjbNum = MBString.Str_Num_Val(Text1[7].Text);
                PphNum = MBString.Str_Num_Val(Text1[30].Text);
                if (PjbNum <= 0)
                {
                    MBMessageBox.mbMsgBox("Job# needs to be entered first.");
                    return;
                }

                // The existing total of column 1 is used only to decide whether to warn. A grid
                // whose total is zero or negative is overwritten without asking.
                tmpBdg = GridManager.Grd_Ttl(Grid1, 1);
                if (tmpBdg > 0 && MBMessageBox.mbMsgBox("Reminder: Importing will delete existing progress billing.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes)
                {                     
                        return;
                }

                // When Check1[1] is unchecked the query is limited to the current phase; when
                // checked, budget lines from every phase of the job are read.
                if (Check1[1].CheckState == CheckState.Unchecked)
                {
                    TmpVal = "Select cstcde,ttlbdg From BdgLin Where RecNum = " + PjbNum + " and phsnum = " + PphNum + " " + "And CstCde > 0 and ttlbdg <> 0 " + "Order By bdglin.cstcde";
                }
                else
                {
                    TmpVal = "Select cstcde,ttlbdg From BdgLin Where RecNum = " + PjbNum + " And CstCde > 0 and ttlbdg <> 0 " + "Order By bdglin.cstcde";
                }

                string[] tmpArr = new string[3];
                RowData rowData = conn.ReadData(TmpVal);
                List<string> queryResults = rowData.GetFieldData();
                if (queryResults.Count <= 0)
                {
                    MBMessageBox.mbMsgBox("No budget detail found for this job/phase!");
                    return;
                }

                // The rows come sorted by cost code, so consecutive rows with the same code are
                // added into one entry. tmpAmt holds the code and tmpPrc the running budget, both
                // from index 1. For example, rows (101, 500), (101, 250), (102, 300) give
                // tmpAmt[1]=101, tmpPrc[1]=750, tmpAmt[2]=102, tmpPrc[2]=300. Because the query
                // keeps only codes above zero and tmpPjb starts at 0, the first row always starts
                // a new entry.
                foreach(string queryResult in queryResults)
                {
                    tmpArr = MBString.ConvertToStringArray(queryResult);
                    trdNum = MBString.Str_Num_Val(tmpArr[1]);
                    if (trdNum != tmpPjb)
                    {
                        lstPos++;
                        System.Array.Resize(ref tmpAmt, lstPos + 1);
                        System.Array.Resize(ref tmpPrc, lstPos + 1);
                        tmpPjb = trdNum;
                        tmpAmt[lstPos] = trdNum;
                        tmpPrc[lstPos] = MBString.Str_Num_Val(tmpArr[2]);
                    }
                    else
                    {
                        tmpPrc[lstPos] += MBString.Str_Num_Val(tmpArr[2]);
                    }
                }

                // With Option1[0] checked there is one grid line per cost code; otherwise cost
                // codes are rolled up into one line per division.
                if (Option1[0].Checked)
                {
                    for (I = 1; I <= tmpAmt.GetUpperBound(0); I++)
                    {
                        if (Math.Abs(tmpPrc[I]) > 0)
                        {
                            tmpNme = DataAccess.MiddleMan.GetField(conn, "cstcde", "cdenme", tmpAmt[I].ToString(), "recnum");
                            // Each line is tab separated and ends with a carriage return. The cost
                            // code text follows a leading tab while division text comes first, and
                            // the budget amount is written twice. The tab counts place both
                            // amounts in the same fields for both layouts.
                            tmpInf = tmpInf + '\t' + tmpAmt[I].ToString() + " - " + tmpNme + "\t\t\t" + MBString.Str_Fmt_Cur(tmpPrc[I]) + "\t\t" + MBString.Str_Fmt_Cur(tmpPrc[I]) + '\r';
                        }
                    }
                }
                else
                {
                    // For each cost code its division is looked up. Divisions already stored in
                    // divArr are skipped, so each division is totalled once, at its first cost
                    // code.
                    for (I = 1; I <= tmpAmt.GetUpperBound(0); I++)
                    {
                        TmpVal = DataAccess.MiddleMan.GetField(conn, "cstcde", "divnum", tmpAmt[I].ToString(), "recnum");
                        pos++;
                        System.Array.Resize(ref divArr, pos + 1);
                        lstCde = TmpVal;
                        tmpBdg = 0;
                        // divArr[pos] is filled only after this search, so the search covers the
                        // divisions of earlier cost codes only. A result of 0 is treated as not
                        // yet seen.
                        lstPos = MBString.Str_Sch_Lst(divArr, TmpVal);
                        if (lstPos == 0)
                        {
                            // The inner pass looks up the division of every cost code again and
                            // adds the budgets of those that match, so codes scattered through the
                            // sorted list still land in one division total.
                            for (int i = 1; i <= tmpAmt.GetUpperBound(0); i++)
                            {
                                lstCde = DataAccess.MiddleMan.GetField(conn, "cstcde", "divnum", tmpAmt[i].ToString(), "recnum");
                                if (lstCde == TmpVal)
                                {
                                    tmpBdg += tmpPrc[i];
                                }
                            }

                            if (Math.Abs(tmpBdg) > 0)
                            {
                                savArr = DataAccess.MiddleMan.GetField(conn, "cstdiv", "divnme", TmpVal, "recnum");
                                tmpInf = tmpInf + TmpVal + " - " + savArr + "\t\t\t\t" + MBString.Str_Fmt_Cur(tmpBdg) + "\t\t" + MBString.Str_Fmt_Cur(tmpBdg) + '\r';
                            }
                        }

                        divArr[pos] = TmpVal;
                    }
                }

                // All built lines are written into the grid from row 1, column 1 in one call.
                // Totals are then recomputed and Changes is set to -1 to mark the form as edited.
                GridManager.Grd_Put(Grid1, 1, 0, 1, 0, tmpInf);
                Clc_Ttl(conn);
                Changes = -1;
            }
        }

        /// <summary> Handle the Mnu_Calculate Click event. </summary>
        public void Mnu_Calculate_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int I = 0;
            // Source = 7 is set before CalculateGrid is shown, and the chosen option is read from
            // GlobalConstants.TmpNte right after the show call returns.
            GlobalConstants.Source = 7;

            FormManager.Frm_Shw_Frm(CalculateGrid.DefInstance, 1);

            I = (int)MBString.Str_Num_Val(GlobalConstants.TmpNte);
            // A zero or unreadable option means nothing was chosen and the grid is left alone.
            // Otherwise the option is kept in LstClc and applied.
            if (I > 0)
            {
                LstClc = I;
                Clc_Lin(I);
                Changes = -1;
            }
        }

        /// <summary> Recalculate the amounts of every grid line with the given calculation option. </summary>
        public void Clc_Lin(int Opt)
        {
            decimal tmpRte = 0;
            decimal newRte = 0;
            int pos = 0;

            // pos is the last used grid row. Each row loop below covers rows 1 through pos, and
            // row 0 is the header.
            pos = GridManager.Fnd_Lst(Grid1);
            if (Opt == 0)
            {
                return;
            }

            // Canada edition prompts say "holdback" where other editions say "retention". Only the
            // wording changes.
            string retTxt = "retention";
            string RetTxt = "Retention";
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                retTxt = "holdback";
                RetTxt = "Holdback";
            }

            // When a secondary rate (Text1[41]) is entered, the material stored rate Text1[8] must
            // be empty or equal the primary rate Text1[2], or calculation stops before any row
            // changes.
            if (Text1[41].Text.Length > 0 && Text1[8].Text.Length > 0 && Text1[8].Text != Text1[2].Text)
            {
                MBMessageBox.mbMsgBox("Unable to save application. The Material Stored " + RetTxt + " Rate needs to be either the same as the Primary " + RetTxt + " Rate or zero when using a Secondary " + RetTxt + " Rate.");
                return;
            }

            List<int> rteCols = new List<int>();
            rteCols.Add(10);
            GridManager.GridColumnValues rteVals = GridManager.Grd_Get(Grid1, 1, 0, rteCols);
            // Column 10 holds each line's completed retention rate. If a primary rate is set, no
            // line has a rate yet, and the user answers Yes, newRte later overwrites column 10 on
            // every line that is recalculated.
            if (MBString.Str_Num_Val(Text1[2].Text) > 0 && !GridHasRetention(rteVals) && MBMessageBox.mbMsgBox(RetTxt + " rates have not been assigned to lines.\n\nDo you want to apply " + retTxt + " rate to all line items?", 36) == MBMessageBox.mbYes)
            {
                newRte = MBString.Str_Num_Val(Text1[2].Text);
            }

            // With a secondary rate, every nonzero line rate in column 10 must equal the primary
            // rate. One different rate cancels the whole calculation.
            if (Text1[41].Text.Length > 0)
            {
                foreach (GridManager.GridColumnValues.GridValue rteVal in rteVals.GridValues)
                {
                    tmpRte = MBString.Str_Num_Val(rteVal.CellText);
                    if (tmpRte != 0 && tmpRte != MBString.Str_Num_Val(Text1[2].Text))
                    {
                        MBMessageBox.mbMsgBox("Unable to calculate. Variable " + retTxt + " rates are not allowed when using a Secondary " + RetTxt + " Rate. The Completed " + RetTxt + " Rate column needs to be either the same as the Primary " + RetTxt + " Rate or blank.");
                        return;
                    }
                }
            }

            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
            {
                List<int> taxCols = new List<int>();
                taxCols.Add(21);
                GridManager.GridColumnValues taxVals = GridManager.Grd_Get(Grid1, 1, 0, taxCols);
                // United States edition only: when a tax amount is entered in Text1[14] and no
                // line says "Yes" in column 21, the user may mark every line from 1 to pos as
                // taxable before the amounts are computed.
                if (MBString.Str_Num_Val(Text1[14].Text) > 0 && !GridHasTaxableYes(taxVals) && MBMessageBox.mbMsgBox("No lines have been designated as taxable amounts.\n\nDo you want to set all line items as taxable?", 36) == MBMessageBox.mbYes)
                {
                    for (int i = 1; i <= pos; i++)
                    {
                        Grid1.set_TextMatrix(i, 21, "Yes");
                    }
                }
            }

            for (int row = 1; row <= pos; row++)
            {
                bool strOvr = false;
                bool cmpOvr = false;
                // Each row's amount columns are loaded into a dictionary keyed by column number.
                // The reads of columns 5, 6, 8, 10, 12, 13 and 17 below depend on those keys being
                // present, and amt.Add would throw if a column came back twice.
                GridManager.GridColumnValues rowVals = GridManager.Grd_Get(Grid1, row, row, AmountCols);
                if (rowVals.GridValues.Count > 0)
                {
                    Dictionary<int, decimal> amt = new Dictionary<int, decimal>();
                    foreach (GridManager.GridColumnValues.GridValue cell in rowVals.GridValues)
                    {
                        amt.Add(cell.Column, MBString.Str_Num_Val(cell.CellText));
                    }

                    if (newRte > 0)
                    {
                        amt[10] = newRte;
                    }

                    // Column 7 is the sum of columns 5 and 6, and column 14 the sum of columns 12
                    // and 13. Column 6 is the column that both change-order menus fill.
                    amt[7] = amt[5] + amt[6];
                    amt[14] = amt[12] + amt[13];
                    // Stored retention in column 15 keeps the typed value when the column 31 flag
                    // starts with Y. Otherwise it is column 14 times the rate in Text1[8], rounded
                    // to cents, e.g. 1000 at 5 gives 50.00.
                    if (Grid1.get_TextMatrix(row, 31).ToUpper().StartsWith("Y"))
                    {
                        amt[15] = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 15));
                        strOvr = true;
                    }
                    else
                    {
                        amt[15] = MBNumber.Rnd_Num(amt[14] * MBString.Str_Num_Val(Text1[8].Text) / 100, 2);
                    }

                    switch (Opt)
                    {
                        // Option 1 works from the percent in column 17. For example, column 7 =
                        // 12000, column 17 = 50, column 8 = 3000 and column 14 = 1000 give column
                        // 9 = 6000 - 3000 - 1000 = 2000 and column 16 = 6000.
                        case 1:
                            amt[9] = MBNumber.Rnd_Num(amt[7] * amt[17] / 100, 2) - amt[8] - amt[14];
                            amt[16] = amt[8] + amt[9] + amt[14];
                            break;

                        // Option 2 keeps column 9 and derives the percent. With column 16 = 6000
                        // and column 7 = 12000, column 17 = 50. A zero column 7 gives 0 instead of
                        // dividing by zero.
                        case 2:
                            amt[16] = amt[8] + amt[9] + amt[14];
                            if (Math.Abs(amt[7]) > 0)
                            {
                                amt[17] = 100 * amt[16] / amt[7];
                            }
                            else
                            {
                                amt[17] = 0;
                            }

                            break;
                    }

                    // Completed retention in column 11 keeps the typed value when the column 30
                    // flag starts with Y. Otherwise it is columns 8 plus 9 times the rate in
                    // column 10, rounded, e.g. 5000 at 10 gives 500.00.
                    if (Grid1.get_TextMatrix(row, 30).ToUpper().StartsWith("Y"))
                    {
                        amt[11] = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 11));
                        cmpOvr = true;
                    }
                    else
                    {
                        amt[11] = MBNumber.Rnd_Num((amt[8] + amt[9]) * amt[10] / 100, 2);
                    }

                    // Column 18 is the balance left (7 minus 16), and column 19 is total retention
                    // (11 plus 15), e.g. 500 + 50 = 550.
                    amt[18] = amt[7] - amt[16];
                    amt[19] = amt[11] + amt[15];
                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        // The Canada tax routine writes columns 23, 25 and 27 in the grid itself.
                        // They are read back into the dictionary so the write-back loop below
                        // keeps those results.
                        CalculateCanadaSalesTaxForGridRow(row);
                        amt[23] = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 23));
                        amt[25] = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 25));
                        amt[27] = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 27));
                    }

                    foreach (KeyValuePair<int, decimal> cell in amt)
                    {
                        // Zero amounts are written as empty cells, except overridden columns 11
                        // and 15, which stay as 0.00 so the override can still be seen.
                        if (Math.Abs(cell.Value) > 0 || (cell.Key == 11 && cmpOvr) || (cell.Key == 15 && strOvr))
                        {
                            Grid1.set_TextMatrix(row, cell.Key, MBString.Str_Fmt_Cur(cell.Value));
                        }
                        else
                        {
                            Grid1.set_TextMatrix(row, cell.Key, string.Empty);
                        }
                    }
                }
            }

            // Totals need a database connection, so one is opened only for Clc_Ttl after all rows
            // are done.
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Clc_Ttl(conn);
            }

            // GrdCmp2 is refreshed with the amount columns of all rows after recalculation.
            GrdCmp2 = GridManager.Grd_Get(Grid1, 1, 0, AmountCols);
        }

        /// <summary> Handle the Mnu_ChgAppend Click event. </summary>
        public void Mnu_ChgAppend_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int pos = 0;
            string TmpVal = string.Empty;
            string tmpCrt = string.Empty;
            int TmpSrc = 0;
            int lstPos = 0;
            string tmpSql = string.Empty;
            decimal PjbNum = 0;
            decimal PphNum = 0;
            // The job and phase are read as in the budget import, and Check1[1] again decides
            // whether the change-order query is limited to the current phase.
            PjbNum = MBString.Str_Num_Val(Text1[7].Text);
            PphNum = MBString.Str_Num_Val(Text1[30].Text);
            if (PjbNum > 0)
            {
                using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    if (Check1[1].CheckState == CheckState.Unchecked)
                    {
                        tmpSql = "Select Prmchg.chgnum,Prmchg.dscrpt,Prmchg.appamt " + "From PrmChg Where PrmChg.JobNum = " + PjbNum + " And PrmChg.PhsNum = " + PphNum + " And PrmChg.Status = 1 and Prmchg.appamt <> 0";
                    }
                    else
                    {
                        tmpSql = "Select Prmchg.chgnum,Prmchg.dscrpt,Prmchg.appamt " + "From PrmChg Where PrmChg.JobNum = " + PjbNum + " And PrmChg.Status = 1 and Prmchg.appamt <> 0";
                    }
            
                    string[] tmpArr = new string[4];
                    RowData rowData = conn.ReadData(tmpSql);
                    List<string> queryResults = rowData.GetFieldData();
                    // New change-order lines are added after the last used row, at pos + 1.
                    pos = GridManager.Fnd_Lst(Grid1);
                    lstPos = pos + 1;
                    if (queryResults.Count > 0)
                    {
                        tmpCrt = "Reminder: Change orders will be added as additional line items." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
                        if (MBMessageBox.mbMsgBox(tmpCrt, 36) == MBMessageBox.mbYes)
                        {
                            // Column 6 is cleared on every existing line before the change orders
                            // are applied. Amounts for change orders that no longer come back from
                            // the query therefore do not stay in the grid.
                            for (int i = 1; i <= pos; i++)
                            {
                                Grid1.set_TextMatrix(i, 6, "");
                            }

                            foreach(string queryResult in queryResults)
                            {
                                tmpArr = MBString.ConvertToStringArray(queryResult);
                                // Column 3 of the grid is read again for every change order, so a
                                // line added earlier in this loop is found if the same number
                                // comes back again.
                                TmpVal = GridManager.Grd_Get(Grid1, 1, 0, 3, 3);
                                GridManager.Grd_Sch(3, ref TmpSrc, TmpVal, "Change Order# " + tmpArr[1].Trim());
                                // A line already labelled with this change order number only has
                                // its column 6 amount updated, and no new line is added.
                                if (TmpSrc != 0)
                                {
                                    Grid1.set_TextMatrix(TmpSrc, 6, tmpArr[3]);
                                    continue;
                                }
                                else
                                {
                                    // The grid grows one row at a time as needed. Rows must be
                                    // lstPos + 1 because row 0 is the header, and Grd_Ren is then
                                    // called on the grid.
                                    if (Grid1.Rows < lstPos + 1)
                                    {
                                        Grid1.Rows = lstPos + 1;
                                        GridManager.Grd_Ren(Grid1, 1);
                                    }
                                }

                                Grid1.set_TextMatrix(lstPos, 3, "Change Order# " + tmpArr[1].Trim());
                                Grid1.set_TextMatrix(lstPos, 6, tmpArr[3]);
                                lstPos++;
                            }

                            // After the lines are in, the calculation prompt is shown through the
                            // same handler as the menu, so the new column 6 amounts flow into the
                            // totals.
                            Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
                            Changes = -1;
                            return;
                        }
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("No approved changes found!", 64);
                    }
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("Job# needs to be entered first.", 64);
            }
        }

        /// <summary> Handle the Mnu_ChgExiLines Click event. </summary>
        public void Mnu_ChgExiLines_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Answ = 0;
                string TmpCde = string.Empty;
                string TmpName = string.Empty;
                string TmpStr = string.Empty;
                string TmpVal = string.Empty;
                string TmpAnd = string.Empty;
                System.Text.StringBuilder tmpMsg = new System.Text.StringBuilder();

                tmpMsg.Append(string.Empty);
                int TmpSrc = 0;
                string tmpNme = string.Empty;
                decimal tmpAmt = 0;
                string tmpTxt = string.Empty;
                string[] tmpArr;
                string tmpSql = string.Empty;
                string TmpCrt = string.Empty;
                decimal PjbNum = 0;
                decimal PphNum = 0;
                decimal[] tmpCur = new decimal[0];
                int pos = 0;

                // tmpCur gets one slot per grid row. Change order amounts are added into the slot
                // of the matching row number, and slot 0 stays unused.
                pos = GridManager.Fnd_Lst(Grid1);

                System.Array.Resize<decimal>(ref tmpCur, pos + 1);

                PjbNum = MBString.Str_Num_Val(Text1[7].Text);
                PphNum = MBString.Str_Num_Val(Text1[30].Text);

                if (PjbNum <= 0)
                {
                    MBMessageBox.mbMsgBox("Job# needs to be entered first.", 64);
                    return;
                }

                // Option1[0] sets the matching mode here as in the budget import: change orders
                // are applied by cost code when checked and by division otherwise.
                if (Option1[0].Checked)
                {
                    if (Check1[1].CheckState == CheckState.Unchecked)
                    {
                        tmpSql = "Select PmCgLn.CstCde,PmCgLn.AprPrc " + "From PmCgLn,PrmChg,PmCgLn Inner Join PrmChg On PrmChg.RecNum = PmCgLn.RecNum " + "Where PmCgLn.CstCde > 0 And PrmChg.JobNum = " + PjbNum + " And PrmChg.PhsNum = " + PphNum + " and PrmChg.Status = 1 " + "Order By PmCgLn.CstCde";
                    }
                    else
                    {
                        tmpSql = "Select PmCgLn.CstCde,PmCgLn.AprPrc " + "From PmCgLn,PrmChg,PmCgLn Inner Join PrmChg On PrmChg.RecNum = PmCgLn.RecNum " + "Where PmCgLn.CstCde > 0 And PrmChg.JobNum = " + PjbNum + " and PrmChg.Status = 1 " + "Order By PmCgLn.CstCde";
                    }

                    tmpArr = new string[3];
                    RowData cmdPcoCstcd = conn.ReadData(tmpSql);
                    List<string> queryResults = cmdPcoCstcd.GetFieldData();
                    if (queryResults.Count <= 0)
                    {
                        MBMessageBox.mbMsgBox("No approved changes found!", 64);
                    }
                    else
                    {
                        TmpCrt = "Reminder: Change orders will be added to line items with the same cost codes." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
                        if (MBMessageBox.mbMsgBox(TmpCrt, 36) == MBMessageBox.mbYes)
                        {
                            // Grid text for the search is read once before the loop. This menu
                            // only adds to existing lines and never adds rows.
                            TmpStr = GridManager.Grd_Get(Grid1, 1, 0, 2, 2);
                            foreach(string queryResult in queryResults)
                            {
                                tmpArr = MBString.ConvertToStringArray(queryResult);
                                tmpAmt = MBString.Str_Num_Val(tmpArr[1]);
                                // The search label is built as "code - name", the same format the
                                // budget import writes for cost code lines.
                                TmpCde = DataAccess.MiddleMan.GetField(conn, "cstcde", "cdenme", tmpArr[1].Trim(), "recnum");
                                TmpVal = tmpArr[1].Trim() + " - " + TmpCde;
                                GridManager.Grd_Sch(2, ref TmpSrc, TmpStr, TmpVal);
                                if (TmpSrc == 0)
                                {
                                    // A label with no matching line is added to the warning list
                                    // only once, separated by ", ".
                                    if (tmpMsg.ToString().IndexOf(TmpVal) + 1 == 0)
                                    {
                                        tmpMsg.Append(TmpAnd + TmpVal);
                                        TmpAnd = ", ";
                                    }
                                }
                                else
                                {
                                    tmpCur[TmpSrc] += MBString.Str_Num_Val(tmpArr[2]);
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }

                    if (tmpMsg.ToString().Length > 0)
                    {
                        TmpCrt = "Warning: The following cost codes have change orders but are not included on this application: " + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + tmpMsg.ToString().Trim() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "The changes for these cost codes will not be included in this update.";
                        // The warning lists the cost codes that have no line. A result of 2 leads
                        // to the cancel message, and any other answer goes on without those
                        // amounts.
                        Answ = MBMessageBox.mbMsgBox(TmpCrt, 257);
                        if (Answ == 2)
                        {
                            MBMessageBox.mbMsgBox("Update canceled. Add cost codes to this application or correct the cost codes on change orders, then rerun this update.");
                            return;
                        }
                    }

                    // Every line from 1 to pos gets its column 6 replaced. Lines with a summed
                    // amount get it formatted, e.g. 1234.5 as "1,234.50", and all others are
                    // cleared.
                    for (int i = 1; i <= pos; i++)
                    {
                        if (Math.Abs(tmpCur[i]) > 0)
                        {
                            TmpStr = tmpCur[i].ToString("###,###,##0.00") + "\r";
                            tmpNme = "-1";
                        }
                        else
                        {
                            TmpStr = "";
                        }

                        GridManager.Grd_Put(Grid1, i, i, 6, 6, TmpStr);
                    }

                    // tmpNme is set to "-1" only when at least one line received a nonzero amount.
                    // Only in that case does the calculation prompt run and the form get marked as
                    // changed.
                    if (tmpNme == "-1")
                    {
                        Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
                        Changes = -1;
                        return;
                    }
                }
                else
                {
                    if (Check1[1].CheckState == CheckState.Unchecked)
                    {
                        // The division query also returns each cost code's division, so fields run
                        // division, cost code and approved price from index 1.
                        tmpSql = "Select CstCde.DivNum,PmCgLn.CstCde,PmCgLn.AprPrc " + "From  PmCgLn,CstCde,PrmChg,PmCgLn Inner Join PrmChg On PmCgLn.RecNum = PrmChg.RecNum, " + "PmCgLn Inner Join CstCde On PmCgLn.CstCde = CstCde.RecNum Where Pmcgln.Cstcde > 0 " + "And PrmChg.JobNum = " + PjbNum + " And PrmChg.PhsNum = " + PphNum + " and PrmChg.Status = 1 " + "Order By PmCgLn.CstCde";
                    }
                    else
                    {
                        tmpSql = "Select CstCde.DivNum,PmCgLn.CstCde,PmCgLn.AprPrc " + "From  PmCgLn,CstCde,PrmChg,PmCgLn Inner Join PrmChg On PmCgLn.RecNum = PrmChg.RecNum, " + "PmCgLn Inner Join CstCde On PmCgLn.CstCde = CstCde.RecNum Where Pmcgln.Cstcde > 0 " + "And PrmChg.JobNum = " + PjbNum + " and PrmChg.Status = 1 " + "Order By PmCgLn.CstCde";
                    }

                    tmpArr = new string[4];
                    RowData cmdPcoDvinum = conn.ReadData(tmpSql);
                    List<string> queryResults = cmdPcoDvinum.GetFieldData();
                    if (queryResults.Count <= 0)
                    {
                        MBMessageBox.mbMsgBox("No approved changes found!", 64);
                    }
                    else
                    {
                        TmpCrt = "Reminder: Change orders will be added to line items with the same division numbers." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
                        if (MBMessageBox.mbMsgBox(TmpCrt, 36) == MBMessageBox.mbYes)
                        {
                            tmpTxt = GridManager.Grd_Get(Grid1, 1, 0, 1, 1);
                            foreach(string queryResult in queryResults)
                            {
                                tmpArr = MBString.ConvertToStringArray(queryResult);
                                // Rows with an empty division are skipped, so their amounts are
                                // not added and do not appear in the warning.
                                if (tmpArr[1].Length > 0)
                                {
                                    TmpName = DataAccess.MiddleMan.GetField(conn, "cstdiv", "divnme", tmpArr[1], "recnum");
                                    // Division labels use the same "number - name" format the
                                    // budget import writes for division lines.
                                    TmpVal = tmpArr[1] + " - " + TmpName;
                                    GridManager.Grd_Sch(2, ref TmpSrc, tmpTxt, TmpVal);
                                    if (TmpSrc == 0)
                                    {
                                        if (tmpMsg.ToString().IndexOf(TmpVal) + 1 == 0)
                                        {
                                            tmpMsg.Append(TmpAnd + TmpVal);
                                            TmpAnd = ", ";
                                        }
                                    }
                                    else
                                    {
                                        tmpCur[TmpSrc] += MBString.Str_Num_Val(tmpArr[3]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }

                    if (tmpMsg.ToString().Length > 0)
                    {
                        TmpCrt = "Warning: The following divisions have change orders but are not included on this application: " + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + tmpMsg.ToString().Trim() + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "The changes for these divisions will not be included in this update.";
                        Answ = MBMessageBox.mbMsgBox(TmpCrt, 257);
            
                        if (Answ == 2)
                        {
                            MBMessageBox.mbMsgBox("Update canceled. Add divisions to this application or correct the cost codes on change orders, then rerun this update.");
                            return;
                        }
                    }

                    // As in the cost code path, column 6 is rewritten on every line, with division
                    // totals where there are any and empty text elsewhere.
                    for (int i = 1; i <= pos; i++)
                    {
                        if (Math.Abs(tmpCur[i]) > 0)
                        {
                            TmpVal = tmpCur[i].ToString("###,###,##0.00") + "\r";
                            tmpNme = "-1";
                        }
                        else
                        {
                            TmpVal = "";
                        }

                        GridManager.Grd_Put(Grid1, i, i, 6, 6, TmpVal);
                    }

                    if (tmpNme == "-1")
                    {
                        Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
                        Changes = -1;
                        return;
                    }
                }
            }
        }

        /// <summary> Handle the mnu_Context Click event. </summary>
        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The help viewer is created for the current product edition and opened at this form's
            // HelpContextID. The using block disposes it after ShowHelp returns.
            using (HelpManager Help = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                Help.ShowHelp(HelpContextID);
            }
        }

        #endregion Private Methods
    }
}
