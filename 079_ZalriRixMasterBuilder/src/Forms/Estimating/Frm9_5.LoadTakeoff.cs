/*
 * Loads a takeoff's bid items, phases, line details, global values and bid-summary settings from
 * the database into the form's grids and controls. It also refreshes the detail grid for the
 * selected bid item and phase, applies replacement values to single data cells, works out the bid
 * summary labels, and routes toolbar button clicks to menu handlers. Red_Tkf fills Grid_Data
 * grouped by bid item, then calls Red_Grd, which copies the matching rows into Grid6 shifted left
 * by two columns. Calc_Bid_Summary writes formatted labels and then parses them back, so its steps
 * must run in the order written.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    internal partial class Frm9_5 : VbxForm
    {
        /// <summary>
        /// Builds the bid summary from the totals row of Grid2 plus liability insurance, use tax
        /// and bonding. Each of these three goes into cost or overhead depending on its chk_Include
        /// box. Displayed totals are computed by re-parsing the label text that was just written,
        /// so they carry the formatting of Str_Fmt_Cur. A second set of calculated totals uses the
        /// curCalc* arguments. The final bid comes from the calculated bid unless chkLockBid is
        /// checked, in which case the bid already typed into Text7[11] is kept and the final margin
        /// and profit are derived from it.
        /// </summary>
        private void Calc_Bid_Summary(decimal curLiabInsTotal, decimal curUseTax, decimal curBondingTotal, decimal curCalcLiabIns, decimal curCalcUseTax, decimal curCalcBonding, decimal curMarkupRateDecimal, decimal curMarkupDollarAmount, decimal curGrossMarginRateDecimal, decimal curBidAmount, decimal curCalcBidTotal)
        {
            // These three stay zero unless their option branch below runs. They are still read
            // later, so curBidMod adds nothing to profit unless markup mode is on.
            decimal curPrice = 0;
            decimal curMargin = 0;
            decimal curBidMod = 0;

            // Copies row 2 of Grid2 into the grid-total labels. Margin is read from column 5 and
            // bid from column 4, not in column order.
            lblGrdCstTtl.Text = Grid2.get_TextMatrix(2, 1);
            lblGrdOvhTtl.Text = Grid2.get_TextMatrix(2, 2);
            lblGrdPftTtl.Text = Grid2.get_TextMatrix(2, 3);
            lblGrdMrg.Text = Grid2.get_TextMatrix(2, 5);
            lblGrdBidTtl.Text = Grid2.get_TextMatrix(2, 4);

            // When checked, insurance counts as cost and its overhead shows 0.00. When unchecked,
            // the amount moves to overhead and cost shows 0.00. Price shows the full amount either
            // way, so insurance always reaches the bid total.
            if (chk_Include[1].CheckState == CheckState.Checked)
            {
                lblInsuranceCost.Text = MBString.Str_Fmt_Cur(curLiabInsTotal);
                lblInsuranceOvh.Text = "0.00";
                lblInsurancePrice.Text = MBString.Str_Fmt_Cur(curLiabInsTotal);
            }
            else
            {
                lblInsuranceCost.Text = "0.00";
                lblInsuranceOvh.Text = MBString.Str_Fmt_Cur(curLiabInsTotal);
                lblInsurancePrice.Text = MBString.Str_Fmt_Cur(curLiabInsTotal);
            }

            // Use tax follows the same cost-or-overhead rule as insurance, keyed on
            // chk_Include[2].
            if (chk_Include[2].CheckState == CheckState.Checked)
            {
                lblUseTaxCost.Text = MBString.Str_Fmt_Cur(curUseTax);
                lblUseTaxOvh.Text = "0.00";
                lblUseTaxPrice.Text = MBString.Str_Fmt_Cur(curUseTax);
            }
            else
            {
                lblUseTaxCost.Text = "0.00";
                lblUseTaxOvh.Text = MBString.Str_Fmt_Cur(curUseTax);
                lblUseTaxPrice.Text = MBString.Str_Fmt_Cur(curUseTax);
            }
            // Bonding follows the same rule, keyed on chk_Include[3].
            if (chk_Include[3].CheckState == CheckState.Checked)
            {
                lblBondingCost.Text = MBString.Str_Fmt_Cur(curBondingTotal);
                lblBondingOvh.Text = "0.00";
                lblBondingPrice.Text = MBString.Str_Fmt_Cur(curBondingTotal);
            }
            else
            {
                lblBondingCost.Text = "0.00";
                lblBondingOvh.Text = MBString.Str_Fmt_Cur(curBondingTotal);
                lblBondingPrice.Text = MBString.Str_Fmt_Cur(curBondingTotal);
            }

            // Reads back the labels set above. For example, grid cost 800 plus checked insurance
            // 50, unchecked use tax (shown 0.00) and checked bonding 20 gives 870.00.
            lblCostTtl.Text = MBString.Str_Fmt_Cur(	MBString.Str_Num_Val(lblGrdCstTtl.Text) +
                                                    MBString.Str_Num_Val(lblInsuranceCost.Text) +
                                                    MBString.Str_Num_Val(lblUseTaxCost.Text) +
                                                    MBString.Str_Num_Val(lblBondingCost.Text));

            lblOvhTtl.Text = MBString.Str_Fmt_Cur(	MBString.Str_Num_Val(lblGrdOvhTtl.Text) +
                                                    MBString.Str_Num_Val(lblInsuranceOvh.Text) +
                                                    MBString.Str_Num_Val(lblUseTaxOvh.Text) +
                                                    MBString.Str_Num_Val(lblBondingOvh.Text));

            // Profit is taken straight from the grid; none of the three extras change it.
            lblPftTtl.Text = lblGrdPftTtl.Text;

            // All three price labels are added whatever the checkboxes say, because the checkboxes
            // only decide between cost and overhead.
            decimal curBidTotal = MBString.Str_Num_Val(lblGrdBidTtl.Text) +
                                  MBString.Str_Num_Val(lblInsurancePrice.Text) +
                                  MBString.Str_Num_Val(lblUseTaxPrice.Text) +
                                  MBString.Str_Num_Val(lblBondingPrice.Text);

            lblBidTtl.Text = MBString.Str_Fmt_Cur(curBidTotal);

            // Guards the division. A bid of 1000 and a cost total of 870 gives (130 / 1000) * 100
            // = 13.00 %.
            if (curBidTotal != 0)
            {
                lblMrgTtl.Text = MBString.Str_Fmt_Cur(((curBidTotal - MBString.Str_Num_Val(lblCostTtl.Text)) /
                                                        curBidTotal) * 100m) + " %";
            }
            else
            {
                lblMrgTtl.Text = "0.00 %";
            }

            // The calculated totals start from the grid figures but add the curCalc* arguments
            // rather than the displayed amounts. They are split between cost and overhead by the
            // same checkboxes.
            decimal curCalcTotalCost = MBString.Str_Num_Val(lblGrdCstTtl.Text);
            decimal curCalcTotalOvh = MBString.Str_Num_Val(lblGrdOvhTtl.Text);

            if (chk_Include[1].CheckState == CheckState.Checked)
            {
                curCalcTotalCost = curCalcTotalCost + curCalcLiabIns;
            }
            else
            {
                curCalcTotalOvh = curCalcTotalOvh + curCalcLiabIns;
            }

            if (chk_Include[2].CheckState == CheckState.Checked)
            {
                curCalcTotalCost = curCalcTotalCost + curCalcUseTax;
            }
            else
            {
                curCalcTotalOvh = curCalcTotalOvh + curCalcUseTax;
            }

            if (chk_Include[3].CheckState == CheckState.Checked)
            {
                curCalcTotalCost = curCalcTotalCost + curCalcBonding;
            }
            else
            {
                curCalcTotalOvh = curCalcTotalOvh + curCalcBonding;
            }

            decimal curCalcTotalPft = MBString.Str_Num_Val(lblGrdPftTtl.Text);

            // Markup mode: the result is rounded to 2 places. A grid bid of 1000, a rate of 0.10
            // and a dollar amount of 50 give 150.00.
            if (optMarginOrMarkup[2].Checked)
            {
                curBidMod = MBNumber.Rnd_Num((MBString.Str_Num_Val(lblGrdBidTtl.Text)
                      * curMarkupRateDecimal) + curMarkupDollarAmount, 2);
                lblTtlMkup.Text = MBString.Str_Fmt_Cur(curBidMod);
            }
            // Margin mode: with a positive gross margin rate, the margin is the bid amount minus
            // the displayed cost total. Otherwise it is displayed overhead plus profit. curPrice
            // is set in parallel from the calculated figures.
            if (optMarginOrMarkup[1].Checked)
            {
                if (curGrossMarginRateDecimal > 0)
                {
                    curMargin = curBidAmount - MBString.Str_Num_Val(lblCostTtl.Text);
                    curPrice = curCalcBidTotal - curCalcTotalCost;
                }
                else
                {
                    curMargin = MBString.Str_Num_Val(lblOvhTtl.Text) + MBString.Str_Num_Val(lblPftTtl.Text);
                    curPrice = curCalcTotalOvh + curCalcTotalPft;
                }

                lblMrgAmt.Text = MBString.Str_Fmt_Cur(curMargin);
            }

            // With a positive gross margin rate, the margin label repeats the text of Text7[10] as
            // typed, and profit is curPrice minus calculated overhead. Otherwise the margin is
            // recomputed from the calculated bid and cost.
            if (curGrossMarginRateDecimal > 0)
            {
                /* Set margin for this bid */
                lblClcPft.Text = MBString.Str_Fmt_Cur(curPrice - curCalcTotalOvh);
                lblClcMrg.Text = Text7[10].Text + " %";
                lblClcBid.Text = MBString.Str_Fmt_Cur(curCalcBidTotal);
            }
            else
            {
                lblClcPft.Text = MBString.Str_Fmt_Cur(curCalcTotalPft + curBidMod);
                lblClcBid.Text = MBString.Str_Fmt_Cur(curCalcBidTotal);
                if (curCalcBidTotal != 0)
                {
                    lblClcMrg.Text = MBString.Str_Fmt_Cur(((curCalcBidTotal - curCalcTotalCost) / curCalcBidTotal) * 100m) + " %";
                }
                else
                {
                    lblClcMrg.Text = "0.00 %";
                }
            }

            // When unlocked, the calculated bid, margin and profit overwrite the final fields.
            // When locked, the typed bid is kept and only reformatted. For example, a bid of 1200,
            // cost 870 and overhead 100 give a final margin of 27.50 % and a profit of 230.00.
            if (chkLockBid.CheckState == 0)
            {
                Text7[11].Text = lblClcBid.Text;
                lblFinalMrg.Text = lblClcMrg.Text;
                lblFinalPft.Text = lblClcPft.Text;
            }
            else
            {
                curBidAmount = MBString.Str_Num_Val(Text7[11].Text);
                Text7[11].Text = MBString.Str_Fmt_Cur(curBidAmount);

                if (curBidAmount != 0)
                {
                    lblFinalMrg.Text = MBString.Str_Fmt_Cur(((curBidAmount - MBString.Str_Num_Val(lblCostTtl.Text)) / curBidAmount) * 100m) + " %";
                }
                else
                {
                    lblFinalMrg.Text = "0.00 %";
                }

                lblFinalPft.Text = MBString.Str_Fmt_Cur(curBidAmount - MBString.Str_Num_Val(lblCostTtl.Text) - MBString.Str_Num_Val(lblOvhTtl.Text));
            }

            // Stores the final bid as a number, whichever branch set Text7[11].
            mcurCalcValue[11] = MBString.Str_Num_Val(Text7[11].Text);

            lblFinalBidAmount.Text = Text7[11].Text;
        }

        /// <summary>
        /// Applies a replacement to one cell of Grid_Data. With FctStr "=", only the listed columns
        /// change, and columns 16, 18, 20, 21 or any unlisted column are left alone. Any other
        /// FctStr multiplies the cell's numeric value by RpcStr.
        /// </summary>
        public void Src_Rpc(NorveTor.SQL.Connection connection, int Row, int Col, string FctStr, string RpcStr)
        {
            if (FctStr == "=")
            {
                switch (Col)
                {
                    // These columns are matched but deliberately left unchanged.
                    case 16:
                        break;
                    case 18:
                        break;
                    case 20:
                        break;
                    case 21:
                        break;
                    // Column 5 also moves Grid_Data.Row to this row before Grd_Imp_Estimating
                    // runs. The last argument is true only in the Contractor edition.
                    case 5:
                        Grid_Data.set_TextMatrix(Row, 5, RpcStr);
                        Grid_Data.Row = Row;
                        bool _hideSubpartsAndBidItemsFlag = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Contractor;
                        GridManager.Grd_Imp_Estimating(connection, PrcOpt, TaxDst, Mnu_Prt_Nte.Checked, Grid_Data, MManufact.Checked, _hideSubpartsAndBidItemsFlag);
                        break;
                    case 10:
                        // Stored with 4 decimal places through Str_Fmt_Num.
                        Grid_Data.set_TextMatrix(Row, 10, MBString.Str_Fmt_Num(MBString.Str_Num_Val(RpcStr), 4));
                        break;
                    case 15:
                        // Lookup columns store "code - name". The name comes from
                        // MiddleMan.GetField on the given table, keyed by recnum.
                        Grid_Data.set_TextMatrix(Row, 15, RpcStr + " - " + MiddleMan.GetField(connection, "taxdst", "dstnme", RpcStr, "recnum"));
                        break;
                    case 17:
                        // Columns 17 and 19 take the replacement text as given.
                        Grid_Data.set_TextMatrix(Row, 17, RpcStr);
                        break;
                    case 19:
                        Grid_Data.set_TextMatrix(Row, 19, RpcStr);
                        break;
                    case 22:
                        Grid_Data.set_TextMatrix(Row, 22, RpcStr + " - " + MiddleMan.GetField(connection, "actpay", "vndnme", RpcStr, "recnum"));
                        break;
                    case 23:
                        Grid_Data.set_TextMatrix(Row, 23, RpcStr + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", RpcStr, "recnum"));
                        break;
                    case 24:
                        Grid_Data.set_TextMatrix(Row, 24, RpcStr + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", RpcStr, "recnum"));
                        break;
                    case 25:
                        Grid_Data.set_TextMatrix(Row, 25, RpcStr + " - " + MiddleMan.GetField(connection, "schtsk", "tsknme", RpcStr, "recnum"));
                        break;
                }
            }
            else
            {
                // Example: a cell holding 12.5 with RpcStr "2" becomes "25.0". decimal.ToString is
                // used, not the grid's number formatting.
                Grid_Data.set_TextMatrix(Row, Col, (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(Row, Col)) * MBString.Str_Num_Val(RpcStr)).ToString());
            }
        }

        /// <summary>
        /// RetainMouse is true only when FrmLod is 0, so the cursor is left alone then. Any other
        /// FrmLod value makes Red_Grd restore the default cursor at the end.
        /// </summary>
        public void Red_Grd(int RowIdx)
        {
            Red_Grd(RowIdx, FrmLod == 0);
        }
        
        /// <summary>
        /// Rebuilds Grid6 from Grid_Data, starting at RowIdx. It walks forward while column 1
        /// equals the selected bid item and copies only rows whose column 2 equals the selected
        /// phase. RowIdx must be the first row of that bid item and rows must be grouped by item,
        /// because the walk stops at the first non-matching item. Grid_Data column c + 2 feeds
        /// Grid6 column c.
        /// </summary>
        public void Red_Grd(int RowIdx, bool RetainMouse)
        {
            int Idx = 0;
            // Redraw stays off through the clear and fill and is turned back on only at the end.
            Grid6.Redraw = false;
            GridManager.Grd_Ers(Grid6, 1, 0, 1, 0, true);
            GridManager.Grd_Arw(Grid6, ArwCol, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked, 0, true);
            GridManager.Grd_Lck(Grid6, LckCol, true);
            Text6.Text = string.Empty;
            // If RowIdx is past the data, Grid6 stays empty but is still trimmed, reformatted and
            // totalled below.
            if (Grid_Data.Rows > RowIdx)
            {
                Idx = 1;
                decimal selectedBidItem = 0;

                // Combo items read "number - name". The same Str_Num_Val parse is what Red_Tkf
                // uses as itmnum in its queries. A null selection compares as 0.
                if (ptotkfcomb[1].SelectedItem != null)
                {
                    selectedBidItem = MBString.Str_Num_Val(ptotkfcomb[1].SelectedItem.ToString());
                }

                decimal selectedPart = 0;

                if (ptotkfcomb[5].SelectedItem != null)
                {
                    selectedPart = MBString.Str_Num_Val(ptotkfcomb[5].SelectedItem.ToString());
                }
                while (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(RowIdx, 1)) == selectedBidItem)
                {
                    if (MBString.Str_Num_Val(Grid_Data.get_TextMatrix(RowIdx, 2)) == selectedPart)
                    {
                        for (int Col = 1; Col <= Grid6.Cols - 1; Col++)
                        {
                            // In the Contractor edition, source column 15 holds the "Yes"/"No"
                            // text written by Red_Tkf. "NO" in any letter case is shown as blank.
                            if (Col == 13 && AppInit.GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                            {
                                if (string.Compare(Grid_Data.get_TextMatrix(RowIdx, Col + 2).ToUpper(), "NO", false) == 0)
                                    Grid6.set_TextMatrix(Idx, Col, "");
                                else
                                Grid6.set_TextMatrix(Idx, Col, Grid_Data.get_TextMatrix(RowIdx, Col + 2));
                            }
                            else
                            {
                                Grid6.set_TextMatrix(Idx, Col, Grid_Data.get_TextMatrix(RowIdx, Col + 2));
                            }
                        }
                        // A lock marker "L" copied from the data is replaced by a single space in
                        // the display grid.
                        if (Grid6.get_TextMatrix(Idx, LckCol) == "L")
                        {
                            Grid6.set_TextMatrix(Idx, LckCol, new string(' ', 1));
                        }
                        Idx++;
                        // Grows Grid6 one row at a time so a spare row always follows the last
                        // filled one.
                        if (Idx >= Grid6.Rows - 1)
                        {
                            Grid6.Rows = Grid6.Rows + 1;
                        }
                    }
                    RowIdx++;
                    // Stops at the last data row so get_TextMatrix is never called past the end.
                    if (RowIdx == Grid_Data.Rows)
                        break;
                }
            }
            int EdsIdx = GridManager.Fnd_Lst(Grid6);

            // Keeps at least 21 rows. For example, a last used row of 5 becomes 19, so a grid with
            // more than 21 rows is cut to 21. A last used row of 30 caps it at 32. This step only
            // shrinks the grid, never grows it.
            if (EdsIdx < 19)
            {
                EdsIdx = 19;
            }
            if (Grid6.Rows > EdsIdx + 2)
            {
                Grid6.Rows = EdsIdx + 2;
            }

            // Arrow and lock formatting are applied again because the rows were rewritten after
            // the first pass.
            GridManager.Grd_Arw(Grid6, ArwCol, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked, 0, true);
            GridManager.Grd_Lck(Grid6, LckCol, true);
            GridManager.Grd_Ren(Grid6, 1);
            Dsp_Ttl();
            Grid6.Redraw = true;
            if (!RetainMouse)
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Loads the takeoff numbered in Text1[0]. If that number is not positive, only the two
        /// buffer calls run. Every description lookup in between sits between the StartBuffer and
        /// EndBuffer calls.
        /// </summary>
        private void Red_Tkf(NorveTor.SQL.Connection connection)
        {
            StringBuilder Fld = new StringBuilder();
            int Col = 0;
            string CurApl = string.Empty;
            string ApLst = string.Empty;
            int ApCnt = 0;
            string Cmd = string.Empty;
            string Dat = string.Empty;
            string Ary_1_Obj = string.Empty;
            int etkSrc = 0;
            int ArraySizer = 0;

            DBFunctions.Dbs_Red_Dsc(connection, "", "", SetBuffer.StartBuffer);
            if (MBString.Str_Num_Val(Text1[0].Text) > 0)
            {
                // Shows the wait cursor and pic_Temp and sets FrmLod to -1 while combos are
                // filled. DoEvents lets these paint before the queries run.
                this.Cursor = Cursors.WaitCursor;
                pic_Temp.Visible = true;
                pic_Temp.BringToFront();
                FrmLod = -1;
                Application.DoEvents();
                PopulateComboDefaults();
                // TkfJob holds the parsed takeoff number and is used as recnum in every query and
                // lookup below. The number box is then disabled so it can't change mid-session.
                GlobalConstants.TkfJob = MBString.Str_Num_Val(Text1[0].Text).ToString();
                Text1[0].Enabled = false;
                Text1[0].BackColor = Text1[0].FindForm().BackColor;
                // Fields are read from index 1, with ArraySeed[1] being itmnum. Only items
                // numbered above 0 are added, as "number - name", to each of combos 1 to 4.
                CurApl = "Select biditm.itmnum,biditm.itmnme,biditm.ovrhed,biditm.profit From biditm where biditm.recnum = " + GlobalConstants.TkfJob + " ORDER BY  biditm.itmnum";
                string[] ArraySeed = new string[5];

                RowData readerBidItem = connection.ReadData(CurApl);
                System.Collections.Generic.List<string> data = readerBidItem.GetFieldData();

                foreach (string sData in data)
                {
                    ArraySeed = MBString.ConvertToStringArray(sData);
                    if (MBString.Str_Num_Val(ArraySeed[1]) > 0)
                    {
                        for (int i = 1; i <= 4; i++)
                            ptotkfcomb[i].Items.Add(ArraySeed[1] + " - " + ArraySeed[2]);
                    }  
                }

                // Phases fill combos 5 to 8 the same way.
                CurApl = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + GlobalConstants.TkfJob + " ORDER BY  jobphs.phsnum";
                ArraySeed = new string[3];

                RowData readerJobPhase = connection.ReadData(CurApl);
                data = readerJobPhase.GetFieldData();

                foreach (string sData in data)
                {
                    ArraySeed = MBString.ConvertToStringArray(sData);
                    if (MBString.Str_Num_Val(ArraySeed[1]) > 0)
                    {
                        for (int i = 5; i <= 8; i++)
                            ptotkfcomb[i].Items.Add(ArraySeed[1] + " - " + ArraySeed[2]);
                    }
                }

                SetComboSelectionDefaults();
                FrmLod = 0;
                bool rowTagExists = false;
                // Bid items are queried in the order of combo 1, and lines are ordered by phase
                // and line within each item. This keeps Grid_Data grouped by bid item, which
                // Red_Grd depends on.
                Grid_Data.ClearAll();
                for (int tmpRow = 0; tmpRow <= ptotkfcomb[1].Items.Count - 1; tmpRow++)
                {
                    Cmd = MBString.Str_Num_Val(ptotkfcomb[1].Items[tmpRow].ToString()).ToString();
                    Fld.Remove(0, Fld.Length);
                    // The field list is itmnum, phsnum, then the fields named in Grid6.Tag, then
                    // pstsbj in the Contractor edition, then linnum and rowtag. If Grid6.Tag held
                    // three fields, a non-Contractor list has 6 commas, so ApCnt is 7.
                    Fld.Append("tkflin.itmnum,tkflin.phsnum," + System.Convert.ToString(Grid6.Tag));
                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                        Fld.Append(",tkflin.pstsbj");
                    Fld.Append(",tkflin.linnum,tkflin.rowtag");
                    // ","[0] is the comma character; positions found here line up with bidIndex
                    // below.
                    ApCnt = MBString.Str_Ins_Cnt(Fld.ToString(), Convert.ToString(","[0])) + 1;
                    int linNumField = MBString.Str_Ins_Col(Fld.ToString(), "tkflin.linnum", Convert.ToString(","[0]));
                    int etkoGUIDCol = MBString.Str_Ins_Col(Fld.ToString(), "tkflin.rowtag", Convert.ToString(","[0]));
                    CurApl = "Select " + Fld + " from tkflin where tkflin.recnum = " + GlobalConstants.TkfJob + 
                        " and tkflin.itmnum = " + Cmd + "  Order by tkflin.phsnum, tkflin.linnum";
                    ArraySeed = new string[ApCnt];
                    RowData readBidItemDetail = connection.ReadData(CurApl);
                    data = readBidItemDetail.GetFieldData();
                    
                    foreach (string sData in data)
                    {
                        string _rawGUID = string.Empty;
                        int _updateQty = 0;
                        ArraySeed = MBString.ConvertToStringArray(sData);
                        // Col, passed by ref to Add_Row, is the row index the fields of this
                        // record are written to.
                        Add_Row(ref Col);
                        for (int bidIndex = 1; bidIndex <= ApCnt; bidIndex++)
                        {
                            ApLst = "";
                            // Each field index doubles as the Grid_Data column it is written to.
                            switch (bidIndex)
                            {
                                // A missing or zero item or phase number is stored as "0".
                                case 1:
                                case 2:
                                    if (MBString.Str_Num_Val(ArraySeed[bidIndex]) == 0)
                                        ApLst = "0";
                                    else
                                        ApLst = ArraySeed[bidIndex];
                                    break;
                                // In the MasterBuilder edition, field 15 becomes "code -
                                // description". In the Contractor edition it becomes "Yes" or "No"
                                // from field 31, and any other value leaves it blank.
                                case 15:
                                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.MasterBuilder && ArraySeed[bidIndex].Length > 0)
                                        ApLst = ArraySeed[bidIndex] + " - " + DBFunctions.Dbs_Red_Dsc(connection, "taxdst", ArraySeed[bidIndex]);
                                    if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Contractor)
                                    {
                                        if (ArraySeed[31].ToUpper() == "Y")
                                        {
                                            ApLst = "Yes";
                                        }
                                        else if (ArraySeed[31].ToUpper() == "N")
                                        {
                                            ApLst = "No";
                                        }
                                    }
                                    break;
                                // Fields 22 to 26 get "code - description" when non-empty and stay
                                // blank otherwise.
                                case 22:
                                    if (ArraySeed[bidIndex].Length > 0)
                                        ApLst = ArraySeed[bidIndex] + " - " + DBFunctions.Dbs_Red_Dsc(connection, "actpay", ArraySeed[bidIndex]);
                                    break;
                                case 23:
                                    if (ArraySeed[bidIndex].Length > 0)
                                        ApLst = ArraySeed[bidIndex] + " - " + DBFunctions.Dbs_Red_Dsc(connection, "cstcde", ArraySeed[bidIndex]);
                                    break;
                                case 24:
                                    if (ArraySeed[bidIndex].Length > 0)
                                        ApLst = ArraySeed[bidIndex] + " - " + DBFunctions.Dbs_Red_Dsc(connection, "csttyp", ArraySeed[bidIndex]);
                                    break;
                                case 25:
                                    if (ArraySeed[bidIndex].Length > 0)
                                        ApLst = ArraySeed[bidIndex] + " - " + DBFunctions.Dbs_Red_Dsc(connection, "schtsk", ArraySeed[bidIndex]);
                                    break;
                                case 26:
                                    if (ArraySeed[bidIndex].Length > 0)
                                        ApLst = ArraySeed[bidIndex] + " - " + DBFunctions.Dbs_Red_Dsc(connection, "invloc", ArraySeed[bidIndex]);
                                    break;
                                default:
                                    // The rowtag and linnum fields are kept aside and not written
                                    // as text, so their columns receive an empty string.
                                    if (bidIndex == etkoGUIDCol)
                                    {
                                        _rawGUID = ArraySeed[bidIndex]; //hold on to it for processing after we are done loading the grid. 
                                    }
                                    else if (bidIndex == linNumField)
                                    {
                                        _updateQty = (int)MBString.Str_Num_Val(ArraySeed[bidIndex]);
                                    }
                                    else
                                    {
                                        ApLst = ArraySeed[bidIndex];
                                    }
                                    break;
                            }
                            // Fields past the grid's column count are dropped.
                            if (bidIndex < Grid_Data.Cols)
                                Grid_Data.set_TextMatrix(Col, bidIndex, ApLst);
                        }
                        // A row with any rowtag is recorded. Text after the CHR172 separator
                        // becomes the second id and text before it the first. With no separator
                        // the second id stays empty and rowTagExists is unchanged. The second id
                        // is also cleared when etkoID is 0.
                        if (!string.IsNullOrEmpty(_rawGUID))
                        {
                            //the raw value may carry a second id after an 8-bit separator character; split it off
                            string _cleanGUID = string.Empty;
                            int index = _rawGUID.IndexOf(MBString.CHR172);
                            if (index > -1)
                            {
                                rowTagExists = true; //only try to highlight rows if we actually have at least one row tagged
                                //this GUID has the 8-bit char in it, grab the info then strip it
                                _cleanGUID = _rawGUID.Substring(index + 1);
                                _rawGUID = _rawGUID.Substring(0, index);
                                if ((etkoID == 0)) _cleanGUID = string.Empty; //not connected to et engine, doesnt matter;
                            }
                            taggedRows.Add(new TaggedRow(_updateQty, MBString.Str_Num_Val(ArraySeed[1]), MBString.Str_Num_Val(ArraySeed[2]), ArraySeed[6], _rawGUID, _cleanGUID));
                        }
                    }
                }
                // The update menu items appear only if at least one rowtag held the separator.
                SetExternalUpdateMenuOptionsVisible(rowTagExists);
                // Pointers must be rebuilt before Red_Grd, which starts from GetBidItemPointer(0).
                UpdateGridPointers();
                Red_Grd(GetBidItemPointer(0));
                CurApl = "glbvar.linnum,glbvar.dscrpt,glbvar.abvnme,glbvar.untdsc,glbvar.glbval,glbvar.ntetxt,glbvar._idnum";
                string strQr = "Select " + CurApl + "  From glbvar where glbvar.recnum = " + GlobalConstants.TkfJob + " Order By glbvar.linnum";
                
                DBFunctions.ReadGrid(connection, strQr, CurApl, Grid1, Text2, true, false);
                // A non-empty note switches the toolbar's notes image on.
                Text1[3].Text = MiddleMan.GetField(connection, "ptotkf", "ntetxt", GlobalConstants.TkfJob, "recnum");
                mbToolBar1.SetNotesImage(Text1[3].Text.Length > 0);
                DisplayImportantNote("");
                // PrcOpt is used directly as the toolbar combo's index and is later passed to
                // Grd_Imp_Estimating in Src_Rpc.
                PrcOpt = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "ptotkf", "prtprc", GlobalConstants.TkfJob, "recnum"));
                ((ToolStripComboBox)mbToolBar1.toolStrip_DataControl.Items["cmbPartCostDefault"]).SelectedIndex = PrcOpt;
                // One GetField call returns these 42 columns tab-separated. Each Str_Nxt_Str call
                // below consumes the next value, so the read order must match this list exactly.
                // Text3[0..23] take paysbj through bndcde, Combo1 takes the three types,
                // chk_Include the three inc flags, ptotkfcomb 2-4 and 6-8 the items and phases,
                // then mrgmrk, mrgovr, mrkrte, mrkdlr, bidovr and lckbid.
                Ary_1_Obj = "paysbj,subsbj,bidsbj,taxsbj,bndlt1,bndlt2,bndlt3,payrte,subrte,bidrte,taxrte,lt1rte,lt2rte,lt3rte,payamt,subamt,bidamt,taxamt,lt1amt,lt2amt,lt3amt,inscde,taxcde,bndcde,instyp,taxtyp,bndtyp,insinc,taxinc,bndinc,insitm,taxitm,bnditm,insphs,taxphs,bndphs,mrgmrk,mrgovr,mrkrte,mrkdlr,bidovr,lckbid";
                Dat = MiddleMan.GetField(connection, "ptotkf", Ary_1_Obj, GlobalConstants.TkfJob, "recnum");

                int Ary_1_Int = 0;
                for (etkSrc = 0; etkSrc <= 23; etkSrc++)
                {
                    Text3[etkSrc].Text = MBString.Str_Nxt_Str(1, ref Dat, "\t");
                    // Text3[21] to Text3[23] hold codes and get their cstcde description appended
                    // when positive.
                    if (etkSrc > 20 && MBString.Str_Num_Val(Text3[etkSrc].Text) > 0)
                        Text3[etkSrc].Text = Text3[etkSrc].Text + " - " + DBFunctions.Dbs_Red_Dsc(connection, "cstcde", Text3[etkSrc].Text);
                }
                // With the "###,###,###" format, 250000 shows as "250,000" and 0 shows as an empty
                // string.
                for (etkSrc = 4; etkSrc <= 5; etkSrc++)
                    Text3[etkSrc].Text = MBString.Str_Num_Val(Text3[etkSrc].Text).ToString("###,###,###");
                // This replaces the bndlt3 value just read with Text3[5] plus "+", e.g.
                // "1,000,000+".
                Text3[6].Text = Text3[5].Text + "+";

                for (Ary_1_Int = 0; Ary_1_Int <= 2; Ary_1_Int++)
                {
                    ListBoxManager.Lst_Dft_Cmb(1, Combo1[Ary_1_Int], MBString.Str_Nxt_Str(1, ref Dat, "\t"));
                }
                for (Ary_1_Int = 1; Ary_1_Int <= 3; Ary_1_Int++)
                {
                    // The stored number is cast to CheckState: 0 is unchecked, 1 checked and 2
                    // indeterminate.
                    chk_Include[Ary_1_Int].CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dat, "\t"));
                }

                for (Ary_1_Int = 2; Ary_1_Int <= 4; Ary_1_Int++)
                {
                    ListBoxManager.Lst_Dft_Cmb(1, ptotkfcomb[Ary_1_Int], MBString.Str_Nxt_Str(1, ref Dat, "\t"));
                }
                for (Ary_1_Int = 6; Ary_1_Int <= 8; Ary_1_Int++)
                {
                    ListBoxManager.Lst_Dft_Cmb(1, ptotkfcomb[Ary_1_Int], MBString.Str_Nxt_Str(1, ref Dat, "\t"));
                }
                ArraySizer = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dat, "\t"));
                // A value of 1 selects margin mode and 2 selects markup mode. Any other value
                // leaves both options as they were.
                if (ArraySizer == 1)
                {
                    optMarginOrMarkup[1].Checked = true;
                }
                else if (ArraySizer == 2)
                {
                    optMarginOrMarkup[2].Checked = true;
                }

                // mrgovr, mrkrte, mrkdlr and bidovr go to Text7[10], [8], [9] and [11] in that
                // order.
                Text7[10].Text = MBString.Str_Nxt_Str(1, ref Dat, "\t");
                Text7[8].Text = MBString.Str_Nxt_Str(1, ref Dat, "\t");
                Text7[9].Text = MBString.Str_Nxt_Str(1, ref Dat, "\t");
                Text7[11].Text = MBString.Str_Nxt_Str(1, ref Dat, "\t");

                chkLockBid.CheckState = (CheckState)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Dat, "\t"));
                img_LockIcon.Visible = chkLockBid.Checked;

                lblFinalBidAmount.Text = Text7[11].Text;

                pic_Temp.Visible = false;
                pic_Temp.SendToBack();
                // Runs after the grid is filled and taggedRows is populated.
                UpdateGridRowTagIndicators();
                chkLockEdit.Checked = MiddleMan.GetField(connection, "ptotkf", "lckedt", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum") == "1";

                // Resets the change counter so that loading is not treated as an edit.
                Changes = 0;
            }
            DBFunctions.Dbs_Red_Dsc(connection, "", "", SetBuffer.EndBuffer);
        }

        private void SetExternalUpdateMenuOptionsVisible(bool hasExternalQty)
        {
            // Without a nonzero etkoID the menu items stay hidden, even when tagged rows exist.
            if (etkoID == 0) hasExternalQty = false;

            mnuEtkoSep1.Visible = hasExternalQty;
            mnu_UpdateGridFromEtakeoff.Visible = hasExternalQty;
            mnuEtkoSep2.Visible = hasExternalQty;
            mnu_UpdateTakeoffFromEtakeoff.Visible = hasExternalQty;
        }

        /// <summary>
        /// Every click first calls FirstFocusOnTabPage and then returns early while skipBtnCmd is
        /// set. The sender must be a ToolStripButton; names not listed do nothing. On a bolted
        /// entry screen, skipBtnCmd is set after one handled click, so further clicks are ignored
        /// until something else clears it.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
        {
            FirstFocusOnTabPage();
            if (skipBtnCmd)
                return;
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    Mnu_New_Click(Mnu_New, eventArgs);
                    break;
                case "btnRecall":
                    Mnu_Recall_Click();
                    break;
                case "btnUserDefinedFields":
                    Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
                    break;
                case "btnAttachments":
                    Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                case "btnCalculate":
                    Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
            if (_udfMan.IsBoltedEntryScreen)
                skipBtnCmd = true;
        }
    }
}
