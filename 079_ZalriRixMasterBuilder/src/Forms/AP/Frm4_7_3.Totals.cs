/*
 * Calculates and shows the totals of an accounts payable invoice entry form, and handles its
 * toolbar, lookup buttons, grid events, loading, closing and resizing. Ttl_Clc walks the invoice
 * grid and prices each line from columns 5 and 6. In the Accounting edition it rebuilds a sales
 * tax row from the tax district's entity rates. In the Canada edition it computes per-line GST,
 * PST, HST and the column-12 amount from rates loaded for each line's tax code, then writes the
 * footer totals. Load picks the totals frame, hides the Y columns 19 to 24 that Ttl_Clc reads, and
 * reads the sales tax menu setting Ttl_Clc checks. Resize and CompressTheForm lay fields out by
 * the difference from the design width, and closing asks to save while Changes is nonzero.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using Microsoft.VisualBasic;

#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.Forms.AP
{

    internal partial class Frm4_7_3 : VbxForm
    {
        #region Old Code
        /// <summary>
        /// Recalculates line amounts and totals from the grid. recalcRows lists grid rows whose
        /// Canadian taxes are recomputed even when neither Text1[9] nor Text1[4] has text and even
        /// when the row's per-tax Y columns are not set.
        /// </summary>
        private void Ttl_Clc(List<int> recalcRows)
        {
            decimal curTtl = 0M;
            decimal curLin = 0M;
            string strAmt = string.Empty;
            strAmt = "###,###,###,###,##0.00";
            decimal curGstTtl = 0M;
            decimal curPstTtl = 0M;
            decimal curQstTtl = 0M;
            decimal curHstTtl = 0M;
            decimal curRitcTtl = 0M;
            decimal curUnitCostTtl = 0M;
            decimal curFrtRat = 0M;
            decimal curFrtRt = 0M;
            decimal curFrtFnl = 0M;
            decimal curFrtTtl = 0M;
            string lstFrtTx = string.Empty;
            string strEnt = string.Empty;
            decimal curCalQtx = 0;

            decimal curTaxTtl = 0M;
            int slsTxRow = 0;
            // One connection serves every tax-rate and tax-district lookup of the pass and is
            // disposed on every exit, including the early return in the Accounting branch.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection()) {
                // Sums the line amounts of rows listed in taxablePOLines, and only while Text1[9]
                // has text; it is the base for the recomputed sales tax row in the Accounting
                // edition.
                decimal taxableTtlForSlsTxSummation = 0;
                // Rows start at 1 and Fnd_Lst gives the last row, so an empty grid goes straight
                // to the totals.
                for (int x = 1; x <= GridManager.Fnd_Lst(Grid1); x++)
                {
                    // Line amount is quantity times price rounded to two places, e.g. 4 x 2.50 =
                    // 10.00.
                    curLin = MBNumber.Rnd_Num(
                        MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 5)) *
                        MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 6)),
                        2);
                    // After rounding to cents, a magnitude above .004 means a nonzero amount; zero
                    // lines get a blank column 7 and add nothing to any total.
                    if (Math.Abs(curLin) > .004M)
                    {
                        Grid1.set_TextMatrix(x, 7, MBString.Str_Fmt_Cur(curLin));
                        if (Text1[9].Text.Length > 0 &&
                            taxablePOLines.Contains(x)) {
                            taxableTtlForSlsTxSummation += curLin;
                        }
                        // curTtl takes in every nonzero line, including the sales tax row itself,
                        // which the Accounting branch later takes out and adds back.
                        curTtl += curLin;
                    }
                    else
                    {
                        Grid1.set_TextMatrix(x, 7, "");
                    }

                    // Per-line taxes are worked out only in the Canada edition; other editions
                    // only total the line amounts.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        decimal taxable;
                        decimal curQstLin = 0M;
                        decimal curPstLin = 0M;
                        decimal curGstLin = 0M;
                        decimal curHstLin = 0M;
                        decimal curRitcLin = 0M;
                        int taxCodeOnCurrentRow = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 10));
                        // lastTaxCode is a form field, so it carries over between rows and between
                        // calls. Rates are reloaded only when column 10 differs from the last code
                        // seen. Consecutive rows with the same code reuse gstRate, pstRate,
                        // hstRate and ritcRate.
                        if (lastTaxCode != MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 10))) {
                            lastTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 10));
                            SetCanadaTaxRatesFromLine(connection, x);
                        }
                        // Taxes are computed only when Text1[9] or Text1[4] has text or the row is
                        // in recalcRows; otherwise the else branch keeps the amounts already in
                        // columns 11 to 13.
                        if (Text1[9].Text.Length > 0 || Text1[4].Text.Length > 0 || recalcRows.Contains(x)) {
                            // curQstLin is still zero here, so the taxable base equals the line
                            // amount.
                            taxable = curLin - curQstLin;
                            if (taxable != decimal.Zero) {
                                Grid1.set_TextMatrix(x, 9, MBString.Str_Fmt_Cur(taxable));
                            } else {
                                Grid1.set_TextMatrix(x, 9, string.Empty);
                            }
                            // A Y in column 20 keeps the GST already in column 11. Otherwise GST
                            // is computed only when column 19 starts with Y or the row is being
                            // recalculated; when neither holds, it stays zero and column 11 is
                            // blanked. Example: taxable 100.00 at gstRate 5 gives 5.00.
                            if (!Grid1.get_TextMatrix(x, 20).ToUpper().StartsWith("Y")) {
                                if (Grid1.get_TextMatrix(x, 19).ToUpper().StartsWith("Y") ||
                                recalcRows.Contains(x)) {
                                    curGstLin = Math.Round((taxable * gstRate) / 100, 2, MidpointRounding.AwayFromZero);
                                }
                                if (curGstLin != decimal.Zero) {
                                    Grid1.set_TextMatrix(x, 11, MBString.Str_Fmt_Cur(curGstLin));
                                } else {
                                    Grid1.set_TextMatrix(x, 11, string.Empty);
                                }
                            } else {
                                curGstLin = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 11));
                            }
                            // Columns 22 and 21 play the same roles for PST in column 12. With
                            // isPstCompounded the base includes this row's GST: 100.00 plus 5.00
                            // GST at pstRate 7 gives round(105.00 x 7 / 100) = 7.35, and without
                            // compounding it gives 7.00.
                            if (!Grid1.get_TextMatrix(x, 22).ToUpper().StartsWith("Y")) {
                                decimal pstBase = taxable;
                                if (isPstCompounded) {
                                    pstBase += curGstLin;
                                }
                                if (Grid1.get_TextMatrix(x, 21).ToUpper().StartsWith("Y") || recalcRows.Contains(x)) {
                                    curPstLin = Math.Round((pstBase * pstRate) / 100, 2, MidpointRounding.AwayFromZero);
                                }
                                if (curPstLin != decimal.Zero) {
                                    Grid1.set_TextMatrix(x, 12, MBString.Str_Fmt_Cur(curPstLin));
                                } else {
                                    Grid1.set_TextMatrix(x, 12, string.Empty);
                                }
                            } else {
                                curPstLin = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 12));
                            }
                            // Columns 24 and 23 do the same for HST in column 13, always on the
                            // uncompounded base.
                            if (!Grid1.get_TextMatrix(x, 24).ToUpper().StartsWith("Y")) {
                                if (Grid1.get_TextMatrix(x, 23).ToUpper().StartsWith("Y") || recalcRows.Contains(x)) {
                                    curHstLin = Math.Round((taxable * hstRate) / 100, 2, MidpointRounding.AwayFromZero);
                                }
                                if (curHstLin != decimal.Zero) {
                                    Grid1.set_TextMatrix(x, 13, MBString.Str_Fmt_Cur(curHstLin));
                                } else {
                                    Grid1.set_TextMatrix(x, 13, string.Empty);
                                }
                            } else {
                                curHstLin = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 13));
                            }
                        } else {
                            // Without header text or a recalc request, only column 9 is refreshed
                            // and the stored tax amounts are read back unchanged.
                            curQstLin = decimal.Zero;
                            taxable = curLin - curQstLin;
                            if (taxable != decimal.Zero) {
                                Grid1.set_TextMatrix(x, 9, MBString.Str_Fmt_Cur(taxable));
                            } else {
                                Grid1.set_TextMatrix(x, 9, string.Empty);
                            }
                            curGstLin = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 11));
                            curPstLin = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 12));
                            curHstLin = MBString.Str_Num_Val(Grid1.get_TextMatrix(x, 13));
                        }
                        // The guard avoids dividing by zero. The HST is grossed up to its base and
                        // ritcRate applied: HST 13.00 at hstRate 13 gives a base of 100.00, and
                        // ritcRate 8 gives 8.00. A nonzero result overwrites column 12 and
                        // replaces the row's PST.
                        if (hstRate != 0) {
                            decimal grossUpAmount = Math.Round(curHstLin / (hstRate / 100), 2, MidpointRounding.AwayFromZero);
                            curRitcLin = Math.Round(grossUpAmount * ritcRate / 100, 2, MidpointRounding.AwayFromZero);
                            if (curRitcLin != 0) {
                                Grid1.set_TextMatrix(x, 12, MBString.Str_Fmt_Cur(curRitcLin));
                                curPstLin = curRitcLin;
                            }
                        }
                        curUnitCostTtl = curUnitCostTtl + curLin;
                        curFrtRat = curFrtRat + curQstLin;
                        curGstTtl = curGstTtl + curGstLin;
                        // When the column-12 amount came from the ritcRate step, curPstLin equals
                        // curRitcLin and nets to zero here, so that amount counts only in
                        // curRitcTtl; otherwise the full PST counts.
                        curPstTtl = curPstTtl + curPstLin - curRitcLin;
                        curHstTtl = curHstTtl + curHstLin;
                        curRitcTtl = curRitcTtl + curRitcLin;
                    }                    
                }

                // Starts from the sum of nonzero line amounts; only the Accounting branch uses it
                // further.
                curTaxTtl = curTtl;

                // The Accounting edition writes only Text1[25] and Text1[44] and returns before
                // the Canada footer.
                if (GateKeeper.GetProductEdition() == ProductEdition.Accounting) {
                    // The sales tax row is rebuilt only when the menu option is checked,
                    // blnSkipSalesTax is false and TaxDist is positive, and then only if
                    // Sales_Tax_Row returns a positive row.
                    if (Mnu_POSalesTax.Checked && !blnSkipSalesTax && TaxDist > 0) {
                        slsTxRow = Sales_Tax_Row();
                        if (slsTxRow > 0) {
                            // The row's old amount is taken out of the total first, so it is not
                            // counted twice when the new amount is added back below.
                            curCalQtx = MBString.Str_Num_Val(Grid1.get_TextMatrix(slsTxRow, 7));
                            curTaxTtl = curTaxTtl - curCalQtx;
                            //calculate tax % based on tax dist
                            lstFrtTx = ZalriRix.DataAccess.MiddleMan.GetField(connection, "taxdst", "entty1,entty2,entty3,entty4,entty5", TaxDist.ToString(), "recnum");
                            // The district record yields its entity numbers as tab-separated text.
                            // Str_Nxt_Str takes them off one at a time until the string is empty,
                            // and each entity's taxrt1 is added into curFrtFnl.
                            while (lstFrtTx.Length > 0) {
                                strEnt = MBString.Str_Nxt_Str(1, ref lstFrtTx, "\t");
                                curFrtRt = MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "taxent", "taxrt1", strEnt, "recnum"));
                                curFrtFnl = curFrtFnl + curFrtRt;
                            }
                            // Example: taxable lines of 200.00 with entity rates 6 and 1.5 give
                            // 200.00 x 7.5 / 100 = 15.00, written as quantity 1.0000 and unit
                            // price 15.000000.
                            curFrtTtl = (taxableTtlForSlsTxSummation * curFrtFnl) / 100;
                            if (curFrtTtl >= 0) {
                                Grid1.set_TextMatrix(slsTxRow, 5, "1.0000");
                                Grid1.set_TextMatrix(slsTxRow, 6, curFrtTtl.ToString("##,###,##0.000000"));
                                Grid1.set_TextMatrix(slsTxRow, 7, MBString.Str_Fmt_Num(curFrtTtl, 0));
                            } else {
                                // A negative tax is stored as quantity -1.0000 with the absolute
                                // amount as unit price, so quantity times price still carries the
                                // sign.
                                Grid1.set_TextMatrix(slsTxRow, 5, "-1.0000");
                                Grid1.set_TextMatrix(slsTxRow, 6, System.Math.Abs(curFrtTtl).ToString("##,###,##0.000000"));
                                Grid1.set_TextMatrix(slsTxRow, 7, MBString.Str_Fmt_Num(curFrtTtl, 0));
                            }
                            // The total takes back the amount as written to column 7, not the
                            // unrounded curFrtTtl.
                            curTaxTtl = curTaxTtl + MBString.Str_Num_Val(Grid1.get_TextMatrix(slsTxRow, 7));
                        }
                    }

                    Text1[25].Text = MBString.Str_Fmt_Cur(curTaxTtl);
                    Text1[44].Text = Text1[25].Text;
                    return;
                }

                if (GateKeeper.GetProductEdition() == ProductEdition.Canada) {
                    int taxRecordNumber = (int)MBString.Str_Num_Val(Text1[45].Text);
                    // For a Quebec tax code when taxSetupHasQSTPaidAccount is set, the accumulated
                    // PST moves to the QST total and the PST box is left blank.
                    if (CanadaSalesTax.IsTaxCodeForQuebec(connection, taxRecordNumber) && taxSetupHasQSTPaidAccount) {
                        curQstTtl = curPstTtl;
                        curPstTtl = decimal.Zero;
                    }
                    // Grand total is the line total plus all taxes, less curFrtRat: 100.00 + 5.00
                    // GST + 7.35 PST gives 112.35, written to both Text1[44] and Text1[25].
                    decimal curNonCrTtl = curUnitCostTtl - curFrtRat;
                    curNonCrTtl = curNonCrTtl + curPstTtl + curGstTtl + curHstTtl + curQstTtl;
                    Text1[40].Text = MBString.Str_Fmt_Cur(curUnitCostTtl);
                    // Each zero tax total leaves its box empty instead of showing a formatted
                    // zero.
                    if (curGstTtl != 0) {
                        Text1[41].Text = MBString.Str_Fmt_Cur(curGstTtl);
                    } else {
                        Text1[41].Text = string.Empty;
                    }
                    if (curPstTtl != 0) {
                        Text1[42].Text = MBString.Str_Fmt_Cur(curPstTtl);
                    } else {
                        Text1[42].Text = string.Empty;
                    }
                    if (curHstTtl != 0) {
                        Text1[43].Text = MBString.Str_Fmt_Cur(curHstTtl);
                    } else {
                        Text1[43].Text = string.Empty;
                    }
                    if (curRitcTtl != 0) {
                        Text1[46].Text = MBString.Str_Fmt_Cur(curRitcTtl);
                    } else {
                        Text1[46].Text = string.Empty;
                    }
                    Text1[44].Text = MBString.Str_Fmt_Cur(curNonCrTtl);
                    Text1[25].Text = MBString.Str_Fmt_Cur(curNonCrTtl);
                    Text1[63].Text = "";
                }                
            }
        }
        #endregion

        #region Old Code

        /// <summary>
        /// Looks for another invoice of the same vendor with the same invoice number and a Status
        /// below 5. Returns 0 when none is found, when no positive vendor number is entered, or
        /// when the user chooses to save anyway; returns -1 when the user declines.
        /// </summary>
        public int Vfy_Inv(Connection connection)
        {
            int returnValue = 0;
            string strInvoice = string.Empty;
            string strTbl = string.Empty;

            returnValue = 0;
            decimal vendorNumber = 0M;
            vendorNumber = MBString.Str_Num_Val(Text1[5].Text);
            if (vendorNumber > 0M)
            {
                // The invoice number is padded to 20 characters by Str_Pad_Wrd, and its single
                // quotes are doubled so they stay inside the SQL string literal.
                strTbl = "Select recnum From AcpInv Where UCase$(InvNum) = '" +
                MBString.Str_Pad_Wrd(Text1[1].Text, 20, false).Replace("'", "''") +
                         " ' and VndNum = " + vendorNumber.ToString() + " And Status < 5";

                var field = new string[2];
                RowData rowData = connection.ReadData(strTbl);
                List<string> fieldData = rowData.GetFieldData();
                // Only the first matching row is used for the message.
                if (fieldData.Count > 0) {
                    field = fieldData[0].ConvertToStringArray();
                    // Any answer other than Yes sets the -1 result.
                    if (MBMessageBox.mbMsgBox(
                                    "An invoice already exists for this vendor with the same invoice number (Invoice# " +
                                    Text1[1].Text + ") on Invoice Record# " + field[1] +
                                    "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?",
                                    (int)MsgBoxStyle.YesNo | (int)MsgBoxStyle.Question,
                                    "") !=
                                    (int)MsgBoxResult.Yes) {
                        returnValue = -1;
                    }
                }
            }

            return returnValue;
        }


        /// <summary>
        /// Trims the shared toolbar to the buttons this form uses, inserts Period before
        /// Attachments and SaveAutoCost after Save, then attaches the click and mouse handlers. The
        /// buttons are added before the loop so the new ones are wired too, and each call adds the
        /// handlers again to every ToolStripButton present.
        /// </summary>
        private void ConfigureToolBar() {
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] {
                "btnSave",
                "btnNew",
                "btnFindSeparator",
                "btnAttachments",
                "btnNotes",
            });

            mbToolBar1.AddCommandButton(
                         MBToolBar.CommandButton.Period,
                         "btnAttachments",
                         MBToolBar.InsertRelation.InsertBefore,
                         true);

            //Add the special buttons
            mbToolBar1.AddCommandButton(
                            MBToolBar.CommandButton.SaveAutoCost,
                            "btnSave",
                            MBToolBar.InsertRelation.InsertAfter,
                            true);
            foreach (ToolStripItem tool in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (tool is ToolStripButton)
                {
                    tool.Click += Btn_Cmd_Click;
                    tool.MouseEnter += Btn_Cmd_MouseEnter;
                    tool.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }

            // The period button shows LedgerProps.DefaultPeriod with the current fiscal year, read
            // through a short-lived connection.
            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                mbToolBar1.SetPostingPeriodOnButton(
                    LedgerProps.DefaultPeriod,
                    PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        /// <summary>
        /// Calls Frm_Nxt_Tab first, then routes by button name to the matching menu handler, so
        /// toolbar and menu share one code path. Names missing from the switch do nothing.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
        {
            // Pg2
            FormManager.Frm_Nxt_Tab(this);
            var idx = ((ToolStripButton)eventSender).Name;
            switch (idx)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    Mnu_New_Click(Mnu_New, eventArgs);
                    break;
                case "btnAttachments":
                    Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                    break;
                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                case "btnSaveAutoCost":
                    Mnu_AutoCost_Click(Mnu_AutoCost, eventArgs);
                    break;
            }
            ;
        }

        private void Btn_Gtx_Click(object eventSender, System.EventArgs eventArgs)
        {
            // Pg3
            GlobalConstants.WndSql = "";
            // Changes is passed by reference, so Grd_Wnd can update the form's change count.
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        /// <summary>
        /// Chooses the action from the sender's position in Btn_Sht. Index 4 looks up the subcon
        /// record for Text1[4], uppercased and padded to 20, and index 9 finds the order through
        /// Fnd_Ord and stores it in PORec. Each of those opens its table with the record number in
        /// DlgDrl, and any other index hands the matching Text1 box to Frm_Sht_Clk.
        /// </summary>
        private void Btn_Sht_Click(object eventSender, System.EventArgs eventArgs)
        {
            // Pg3
            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                string keyfnd = string.Empty;
                string partnum = string.Empty;
                int Index;
                var control = Btn_Sht;
                Index = Array.IndexOf(control, eventSender);
                switch (Index)
                {
                    case 4:
                        partnum = MBString.Str_Pad_Wrd(Text1[4].Text, 20, false).ToUpper();
                        keyfnd = ZalriRix.DataAccess.MiddleMan.GetField(connection, "subcon", "recnum", partnum, "ctcnum");
                        GlobalConstants.DlgDrl = keyfnd;
                        FormManager.Frm_Shw_Tbl("subcon");
                        break;

                    case 9:
                        PORec = Fnd_Ord(connection, 5);
                        GlobalConstants.DlgDrl = PORec.ToString();
                        FormManager.Frm_Shw_Tbl("pchord");
                        break;
                    default:
                        FormManager.Frm_Sht_Clk(
                            Text1[Array.IndexOf(Btn_Sht, eventSender)],
                            ref Changes,
                            "acpinv.phsnum",
                            "acpinv.jobnum",
                            "job");
                        break;
                }
            }
            ;
        }

        /// <summary>
        /// LstFcs is -1 while the pointer is over a shortcut button and goes back to 0 when it
        /// leaves.
        /// </summary>
        private void Btn_Sht_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            // Pg3
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            // Pg3
            LstFcs = 0;
        }

        /// <summary>
        /// Works like the default Btn_Sht case, but the field names are built from ThsFle, which
        /// Load sets to acpinv.
        /// </summary>
        private void Btn_Wnd_Click(object eventSender, System.EventArgs eventArgs)
        {
            // Pg3
            var control = Btn_Wnd;
            FormManager.Frm_Wnd_Clk(
                Text1[Array.IndexOf(control, eventSender)],
                ref Changes,
                ThsFle + ".phsnum",
                ThsFle + ".jobnum",
                "job");
        }

        /// <summary>
        /// Same LstFcs values as the Btn_Sht mouse handlers.
        /// </summary>
        private void Btn_Wnd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            // Pg3
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            // Pg3
            LstFcs = 0;
        }

        /// <summary>
        /// A SkipActivate of -1 is consumed by exactly one activation, which resets it to 0 and
        /// does nothing else.
        /// </summary>
        private void Frm4_7_3_Activated(object eventSender, System.EventArgs eventArgs)
        {
            // Pg4
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        private void Frm4_7_3_Load(object eventSender, System.EventArgs eventArgs)
        {
            // Pg4

            string strFld = string.Empty;
            string mscRecord = string.Empty;
            string key = string.Empty;

            // Redraw stays off until the end of Load, so the layout and column changes are not
            // painted one at a time.
            Grid1.Redraw = false;
            switch (GateKeeper.GetProductEdition()) {
                // Accounting shows Frame_Total, moves the grid up under Text1[45] and hides
                // Calculate; Canada shows Frame_Total_Canada in front.
                case ProductEdition.Accounting:
                    Grid1.Top = Text1[45].Top + 2;
                    Frame_Total.Visible = true;
                    Frame_Total_Canada.Visible = false;
                    Frame_Total_Canada.SendToBack();
                    Calculate.Visible = false;
                    break;
                case ProductEdition.Canada:
                    Frame_Total.Visible = false;
                    Frame_Total_Canada.Visible = true;
                    Frame_Total_Canada.BringToFront();
                    break;
            }

            // ThsFle gives the table prefix Btn_Wnd_Click uses, and formBasicCaption keeps the
            // caption Resize passes to GetDynamicWindowTitle.
            ThsFle = "acpinv";
            formBasicCaption = this.Text;
            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            ImportantNotes.SetFonts();

            // The grid height follows whichever totals frame is visible, leaving 6 pixels above
            // it; the Canada layout uses the group box's maximum height.
            if (Frame_Total.Visible) {
                groupBox1.Height = groupBox1.MinimumSize.Height;
                Grid1.Height = Frame_Total.Top - Grid1.Top - 6;
            } else if (Frame_Total_Canada.Visible) {
                groupBox1.Height = groupBox1.MaximumSize.Height;
                Grid1.Height = Frame_Total_Canada.Top - Grid1.Top - 6;
            }

            //Hide unused columns InvLin
            Grid1.set_ColWidth(26, 0);
            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(26), "-1");
            Grid1.set_ColWidth(8, 0);
            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(8), "-1");
            Grid1.set_ColWidth(9, 0);
            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(9), "-1");
            Grid1.set_ColWidth(27, 0);
            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(27), "-1");
            // Columns 19 to 24 hold the Y values Ttl_Clc reads to compute or keep GST, PST and
            // HST; they stay visible only when gblnQAShowHiddenColumns is true.
            if (GlobalConstants.gblnQAShowHiddenColumns == false)
            {
                Grid1.set_ColWidth(19, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(19), "-1");
                Grid1.set_ColWidth(20, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(20), "-1");
                Grid1.set_ColWidth(21, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(21), "-1");
                Grid1.set_ColWidth(22, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(22), "-1");
                Grid1.set_ColWidth(23, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(23), "-1");
                Grid1.set_ColWidth(24, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(24), "-1");
                Grid1.set_ColWidth(27, 0);
                Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(27), "-1");
            }

            Grid1.set_ColWidth(25, 0);
            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, Convert.ToString(25), "-1");

            // Users who are not supervisors lose the View menu.
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            //Set Security
            FrmSave = GlobalConstants.PmSave;
            FrmVoid = GlobalConstants.PmVoid;
            FrmPrd = GlobalConstants.PmPrd;

            // Both credit card cost child forms get this form's handle and name before
            // BackgroundLoad.
            CrdCst.mlngParentHandle = this.Handle.ToInt32();
            CrdCst.mstrParentName = this.Name;
            CrdCst.BackgroundLoad();
            CrdCst.Text = "Credit Card Receipts Job Costs";
            CrdEqp.mlngParentHandle = this.Handle.ToInt32();
            CrdEqp.mstrParentName = this.Name;
            CrdEqp.BackgroundLoad();
            CrdEqp.Text = "Credit Card Receipts Equipment Costs";

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada) {
                SetPSTGSTAmountColumnsVisible(true);
                SetHSTAmountColumnVisible(true);
            }

            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) {
                SetPeriodFromDate(connection);

                // The setting is looked up in MscTbl by its key padded to 150 characters and
                // uppercased.
                key = "M4M7M3POSalesTax";
                key = MBString.Str_Pad_Wrd(key, 150, false).ToUpper();

                strFld = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", key, "dtanme");
                // A missing setting counts as True. Otherwise "true" checks the option and "false"
                // clears it. Any other text is parsed as a number, where nonzero checks it, e.g.
                // "-1" checks and "0" clears, and non-numeric text makes Double.Parse throw.
                if (strFld == "") {
                    strFld = "True";
                }
                Mnu_POSalesTax.Checked = (strFld.ToLower().Equals("true") ||
                                          (!strFld.ToLower().Equals("false")
                                           && Convert.ToBoolean(Double.Parse(strFld))));
            }
            Grid1.Redraw = true;
            // Changes is reset at the end so the field updates made while loading do not count as
            // unsaved edits.
            Changes = 0;
            StatusBar1.Items[1].Text = string.Empty;
            WindowState = FormManager.GetDefaultWindowState(this);            
        }

        /// <summary>
        /// Passes an empty recalc list, so Canadian taxes are recomputed only on rows whose Y
        /// columns ask for it, and only while Text1[9] or Text1[4] has text.
        /// </summary>
        private void Dsp_Ttl()
        {
            // Pg4 - Displays the results
            Ttl_Clc(new List<int>());
        }

        /// <summary>
        /// Only user, Windows shutdown and Task Manager closes are checked for unsaved changes;
        /// other reasons close without a prompt. Cancel keeps the form open, Yes saves first, and
        /// any other answer lets it close.
        /// </summary>
        private void Frm4_7_3_FormClosing(object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            // Pg4
            switch (eventArgs.CloseReason)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        case (int)MsgBoxResult.Cancel:
                            eventArgs.Cancel = true;
                            break;
                        case (int)MsgBoxResult.Yes:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            // If Changes is still nonzero after Mnu_Save_Click, the save did not
                            // clear it and the close is cancelled.
                            if (Changes != 0)
                            {
                                eventArgs.Cancel = true;
                            }

                            break;
                    }
                    ;
                    break;
            }
            ;
        }

        /// <summary>
        /// Does nothing while isInitializingComponent is set. Otherwise it rebuilds the title for
        /// the new width and lets Grd_Scrl adjust Btn_Gtx[1] and Text2 against the grid with redraw
        /// off. It then resizes the fields.
        /// </summary>
        private void Frm4_7_3_Resize(object eventSender, System.EventArgs eventArgs)
        {
            // Pg4
            if (isInitializingComponent) {
                return;
            }

            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
            Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
            CompressTheForm();
        }

        /// <summary>
        /// Narrows fields by how far the form is below its design width, or widens them when it is
        /// larger and shrink is negative. Integer division splits the shrink over two field columns
        /// and four footer boxes: a form 101 pixels narrower makes each column field 50 narrower
        /// and each footer box 25 narrower.
        /// </summary>
        private void CompressTheForm() {
            int shrink = formDesignWidth - Width;
            int columns = 2;
            int columnDivideShrink = shrink / columns;
            int footerColumns = 4;
            int footerDivideShrink = shrink / footerColumns;

            cmbCardIssuer.Width = comboBoxDesignWidth - columnDivideShrink;
            cmbCreditCard.Width = comboBoxDesignWidth - columnDivideShrink;
            Text1[5].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[9].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[4].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[3].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[7].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[45].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[1].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[2].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[6].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[8].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[17].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[18].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[15].Width = textBoxDesignWidth - columnDivideShrink;
            Text1[47].Width = smallTextBoxDesignWidth - columnDivideShrink;
            groupBox1.Width = groupBoxDesignWidth - columnDivideShrink;

            // The buttons beside Text1[9] and Text1[4] sit past the text box plus one window
            // button and one shortcut button.
            RefreshGridFromPO.Left = Text1[9].Left + Text1[9].Width + Btn_Wnd[0].Width + Btn_Sht[0].Width;
            Ctc_Btn.Left = Text1[4].Left + Text1[4].Width + Btn_Wnd[0].Width + Btn_Sht[0].Width;

            _Cmb_Lst_3.Left = cmbCardIssuer.Left + cmbCardIssuer.Width;
            _Cmb_Lst_5.Left = cmbCreditCard.Left + cmbCreditCard.Width;

            // The second column starts spaceBeforeColumnTwo past Text1[3]'s right edge, so it
            // moves left as the first column shrinks.
            int column2Left = Text1[3].Left + Text1[3].Width + spaceBeforeColumnTwo;
            chkPrintReceiptOnSave.Left = column2Left;
            Text1[1].Left = column2Left;
            Text1[2].Left = column2Left;
            Text1[6].Left = column2Left;
            Text1[8].Left = column2Left;
            Text1[17].Left = column2Left;
            Text1[18].Left = column2Left;
            Text1[15].Left = column2Left;
            Text1[47].Left = column2Left;

            // dpiFactor scales the fixed 4-pixel gap between Text1[47] and Calculate.
            Calculate.Left = Text1[47].Left + Text1[47].Width + (int)(4 * GlobalConstants.dpiFactor);

            if (GateKeeper.GetProductEdition() == ProductEdition.Accounting) {
                // In Accounting the total box Text1[25] is right-aligned with Text1[18].
                Text1[25].Left = Text1[18].Left + Text1[18].Width - Text1[25].Width;
                Text1[63].Width = footerTextBoxDesignWidth - footerDivideShrink;
            } else if (GateKeeper.GetProductEdition() == ProductEdition.Canada) {
                Text1[40].Width = footerTextBoxDesignWidth - footerDivideShrink;
                Text1[41].Width = footerTextBoxDesignWidth - footerDivideShrink;
                Text1[42].Width = footerTextBoxDesignWidth - footerDivideShrink;
                Text1[43].Width = footerTextBoxDesignWidth - footerDivideShrink;
                Text1[44].Width = footerTextBoxDesignWidth - footerDivideShrink;

                // The Canada footer boxes are chained left to right. Text1[43] is pulled back when
                // its right edge would come within 12 scaled pixels of the grid's right edge, and
                // Text1[44] shares its left edge.
                Text1[41].Left = Text1[40].Right + spaceBetweenFooterColumns;
                Text1[42].Left = Text1[41].Right + spaceBetweenFooterColumns;
                Text1[43].Left = Text1[42].Right + spaceBetweenFooterColumns + 4;
                if (Text1[43].Right > Grid1.Right - (int)(12 * GlobalConstants.dpiFactor)) {
                    Text1[43].Left = Grid1.Right - (int)(12 * GlobalConstants.dpiFactor) - Text1[43].Width;
                }
                Text1[44].Left = Text1[43].Left;
            }
        }

        private void Grid1_ColResize(object eventSender, System.EventArgs eventArgs)
        {
            // Pg6
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        /// <summary>
        /// ascdsc starts false on each double-click and is passed by reference; after the sort the
        /// multi-selection is cleared and the current row and headers repainted.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(object eventSender, System.EventArgs eventArgs)
        {
            // Pg6
            var ascdsc = false;
            GridManager.Grd_Srt(Grid1, false, ref ascdsc);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(object eventSender, System.EventArgs eventArgs)
        {
            // Pg6
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        /// <summary>
        /// EntDta keeps the cell's text as it was when the cell was entered.
        /// </summary>
        private void Grid1_EnterCell(object eventSender, System.EventArgs eventArgs)
        {
            // Pg6
            EntDta = Grid1.CtlText;
        }

        /// <summary>
        /// Clears WndSql on grid entry, as Btn_Gtx_Click does, before Grd_Gfc runs.
        /// </summary>
        private void Grid1_Enter(object eventSender, System.EventArgs eventArgs)
        {
            // Pg6
            GlobalConstants.WndSql = "";
            GridManager.Grd_Gfc(Grid1);
        }
        #endregion


    }
}
