/*
 * Handles the invoice detail grid (Grid2) and recomputes invoice totals into the Text1 text boxes.
 * Grid2_RowColChange runs on each cell move: it hands editing state to GridManager, then either
 * resets the cell's edit properties or seeds a default value, depending on the column. Some
 * defaults come from database lookups; others come from form fields such as gstRate, pstRate,
 * hstRate, TaxAct, NtxAct, TaxSub and EmpLoc. Mnu_Calculate_Click calls Dsp_Ttl, which reads each
 * grid row and writes its quantity and amount into columns 9 and 10. It then adds up taxable and
 * non-taxable amounts for the United States or Canada edition and fills the summary boxes.
 * Read_Cstm_Mkup must succeed before the per-row Aply_Cstm_Mkup calls, and a -1 from either stops
 * the totals.
 */
using System;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Core;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Forms.Service;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIFramework;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal partial class Frm11_2 : VbxForm
	{
		#region Events

        /// <summary>
        /// Before any per-column work, GridManager.Grd_Chg updates the editor state for the new
        /// cell. If Grid2 is not redrawing, the handler leaves after that call, so no defaults are
        /// written while the grid is being filled.
        /// </summary>
        private void Grid2_RowColChange(object eventSender, EventArgs eventArgs)
        {
            string UserDefaultLocation = string.Empty;
            string EmpLoc = string.Empty;
            string LocNum = string.Empty;
            string queryVal = string.Empty;
            int subAct = 0;
            decimal rowActNum;
            rowActNum = 0M;
            string UsTkTax = string.Empty;
            string taxKey = string.Empty;
            int rowTaxTyp = 0;
            decimal taxKeyVal;
            taxKeyVal = 0M;
            int selectedServ_Inv = 0;

            var isCanadaTaxActive = false;

            // The flag is set only when Canada entry is allowed and the cell is column 17, 19 or
            // 21. Dsp_Ttl reads these three columns as the row's GST, PST and HST amounts.
            if (allowCanadaSalesTaxEntry)
            {
                if (Grid2.Col == 17 || Grid2.Col == 19 || Grid2.Col == 21)
                {
                    isCanadaTaxActive = true;
                }
            }

            GridManager.Grd_Chg(Btn_Gtx[2], Text3, Grid2, Text1[0].Enabled, false, _userCanEditPostedRecord, this._exceptionFields, isCanadaTaxActive);

            // If the grid has not been refreshed, leave...
            if (!Grid2.Redraw)
                return;

            // Puts the sum of Grid1's selected cells into the second status bar item.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

            // The numeric type from ServInvComb[1] decides in most cases below whether the cell's
            // properties are reset.
            selectedServ_Inv = (int)MBString.Str_Num_Val(ServInvComb[1].Text);

            switch (Grid2.Col)
            {
                // TKITM/Description
                case 1:
                case 3:
                case 7:
                case 8:
                // Tax Subaccount
                case 27:
                    // The reset only happens when the type is below 6 or exactly 8 and Text1[0]
                    // holds text. For example, type 5 with Text1[0] set to "12" resets the cell,
                    // but type 6 or 7 never does. The same test is repeated in cases 15 and 22
                    // through 26.
                    if ((selectedServ_Inv < 6) || (selectedServ_Inv == 8))
                    {
                        if (Text1[0].Text.Length > 0)
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }

                    //Sales tax exempt
                    if (Grid2.Col == 3)
                    {
                        // Column 3 is also reset whenever column 1 of the same row is non-empty,
                        // whatever the type.
                        if (Grid2.get_TextMatrix(Grid2.Row, 1).Length > 0)
                        {
							GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                        }
                    }
                    break;

                // Taxable
                case 2:
                    ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, this._exceptionFields, true);
                    break;

                // Units
                case 4:
                    // Only the first row gets this default: Text1[3] is written into its empty
                    // column 4 when Text1[3] has text.
                    if ((Grid2.Row == 1) && (Grid2.get_TextMatrix(Grid2.Row, 4) == "") && (Text1[3].Text != ""))
                    {
						GridManager.Grd_Dft(2, Text3, Grid2, Text1[3].Text);
                    }
                    break;

                // Prompt User for Sales Tax
                case 15:
                    // The taxable default in column 15 applies only in the United States edition.
                    if (GateKeeper.GetProductEdition() != ProductEdition.UnitedStates)
                        break;

                    if ((selectedServ_Inv < 6) || (selectedServ_Inv == 8))
                    {
                        if (Text1[0].Text.Length > 0)
                            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }

                    // A default is written only when column 15 is blank after trimming and
                    // Text1[77] is empty. Text1[74] supplies the tax key record used for the
                    // lookup.
                    if (((Grid2.get_TextMatrix(Grid2.Row, 15).Trim().Length == 0) && (Text1[77].Text.Length == 0)))
                    {
                        taxKeyVal = MBString.Str_Num_Val(Text1[74].Text);
                        if (taxKeyVal > decimal.Zero)
                        {
                            rowTaxTyp = (int)MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 14));
                            // The row's type in column 14 picks which taxdst field to read, and
                            // types 0 and 1 share the same field. Any other type leaves UsTkTax as
                            // an empty string.
                            switch (rowTaxTyp)
                            {
                                case 0:
                                case 1:
                                    UsTkTax = "mattax";
                                    break;
                                case 2:
                                    UsTkTax = "labtax";
                                    break;
                                case 3:
                                    UsTkTax = "eqptax";
                                    break;
                                case 4:
                                    UsTkTax = "subtax";
                                    break;
                                case 5:
                                    UsTkTax = "othtax";
                                    break;
                                case 6:
                                    UsTkTax = "usrcs6";
                                    break;
                                case 7:
                                    UsTkTax = "usrcs7";
                                    break;
                                case 8:
                                    UsTkTax = "usrcs8";
                                    break;
                                case 9:
                                    UsTkTax = "usrcs9";
                                    break;
                            }
                            using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
                            {
                                taxKey = MiddleMan.GetField(connection, "taxdst", UsTkTax, taxKeyVal.ToString(), "recnum");
                            }
                            // Only the exact result "Y" gives "Yes". Any other result, and a tax
                            // key of zero or less, gives "No".
                            if (taxKey == "Y")
                            {
								GridManager.Grd_Dft(2, Text3, Grid2, "Yes");
                            }
                            else
                            {
								GridManager.Grd_Dft(2, Text3, Grid2, "No");
                            }
                        }
                        else
                        {
							GridManager.Grd_Dft(2, Text3, Grid2, "No");
                        }
                    }
                    break;

                // Sales Tax Code
                case 16:
                    // In the Canada edition, an empty column 16 defaults to "Yes" when gstRate is
                    // positive. Cases 18 and 20 follow the same pattern using pstRate and hstRate.
                    if ((GateKeeper.GetProductEdition() != ProductEdition.Canada)
                        || Grid2.get_TextMatrix(Grid2.Row, 16).Length != 0)
                    {
                        break;
                    }

                    GridManager.Grd_Dft(2, Text3, Grid2, this.gstRate > decimal.Zero ? "Yes" : "No");

                    break;

                // PST Code.
                case 18:
                    if ((GateKeeper.GetProductEdition() != ProductEdition.Canada)
                        || Grid2.get_TextMatrix(Grid2.Row, 18).Length != 0)
                    {
                        break;
                    }

                    GridManager.Grd_Dft(2, Text3, Grid2, this.pstRate > decimal.Zero ? "Yes" : "No");

                    break;

                // HST Code.
                case 20:
                    if ((GateKeeper.GetProductEdition() != ProductEdition.Canada)
                        || Grid2.get_TextMatrix(Grid2.Row, 20).Length != 0)
                    {
                        break;
                    }

                    GridManager.Grd_Dft(2, Text3, Grid2, this.hstRate > decimal.Zero ? "Yes" : "No");

                    break;

                // Non taxable Account
                case 22:
                    if ((selectedServ_Inv < 6) || (selectedServ_Inv == 8))
                    {
                        if (Text1[0].Text.Length > 0)
							GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }
                    // An empty account column defaults to TaxAct only when column 15 is exactly
                    // "Yes". Any other text, including "yes" in lower case, gets NtxAct.
                    if (Grid2.get_TextMatrix(Grid2.Row, 22).Trim().Length == 0)
                    {
                        if (Grid2.get_TextMatrix(Grid2.Row, 15) == "Yes")
                        {
							GridManager.Grd_Dft(2, Text3, Grid2, TaxAct);
                        }
                        else
                        {
							GridManager.Grd_Dft(2, Text3, Grid2, NtxAct);
                        }
                    }
                    break;

                // Non Taxable Subaccount
                case 23:
                    if ((selectedServ_Inv < 6) || (selectedServ_Inv == 8))
                    {
                        if (Text1[0].Text.Length > 0)
							GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }

                    if (Grid2.get_TextMatrix(Grid2.Row, 23).Trim().Length == 0)
                    {
                        // Looks up the subact value of the row's column 22 account in lgract.
                        // TaxSub is written into the empty column 23 only when that value is 2;
                        // otherwise the cell stays empty.
                        rowActNum = MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 22));
                        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
                        {
                            subAct = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", rowActNum.ToString(), "Recnum"));
                        }
                        if (subAct == 2)
                        {
							GridManager.Grd_Dft(2, Text3, Grid2, TaxSub);
                        }
                    }
                    break;

                // Location
                case 24:
                    if ((selectedServ_Inv < 6) || (selectedServ_Inv == 8))
                    {
                        if (Text1[0].Text.Length > 0)
							GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, this._exceptionFields);
                    }
                    // When column 3 names an item, its stkitm and dftloc fields come back from
                    // tkfprt as one tab-separated string. They are read in turn into
                    // UserDefaultLocation and then EmpLoc.
                    if (Grid2.get_TextMatrix(Grid2.Row, 3).Length > 0)
                    {
                        using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
                        {
                            LocNum = MiddleMan.GetField(connection, "tkfprt", "stkitm,dftloc", Grid2.get_TextMatrix(Grid2.Row, 3), "recnum");
                            UserDefaultLocation = MBString.Str_Nxt_Str(1, ref LocNum, "\t");
                            EmpLoc = MBString.Str_Nxt_Str(1, ref LocNum, "\t");
                            if ( (Grid2.get_TextMatrix(Grid2.Row, 24).Length == 0)
                                && (UserDefaultLocation.Length > 0) )
                            {
                                // The form-level EmpLoc field takes priority over the location
                                // just read. When the field is empty, the location code is looked
                                // up in invloc and the default becomes "code - name", for example
                                // "3 - Main Yard".
                                if ( this.EmpLoc.Length > 0 )
                                {
                                    GridManager.Grd_Dft(2, Text3, Grid2, this.EmpLoc);
                                }
                                else if ( EmpLoc.Length > 0 )
                                {
                                    queryVal = MiddleMan.GetField(connection
                                        , "invloc"
                                        , "locnme"
                                        , EmpLoc
                                        , "recnum");
                                    GridManager.Grd_Dft(2, Text3, Grid2, $"{EmpLoc} - {queryVal}");
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no item in column 3 and no location entered, the cell's properties
                        // are reset.
                        if (Grid2.get_TextMatrix(Grid2.Row, 24).Length == 0)
                        {
							GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                        }
                    }
                    break;

                // G/LProject
                case 25:
                    if ((selectedServ_Inv < 6) || (selectedServ_Inv == 8))
                    {
                        if (Text1[0].Text.Length > 0)
							GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }
                    // The G/L project cell is reset when both it and column 3 are empty. Case 26
                    // applies the same test to the D/O column.
                    if ((Grid2.get_TextMatrix(Grid2.Row, 25).Length == 0)
                        && (Grid2.get_TextMatrix(Grid2.Row, 3).Length == 0))
                    {
						GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }
                    break;

                // D/O
                case 26:
                    if ((selectedServ_Inv < 6) || (selectedServ_Inv == 8))
                    {
                        if (Text1[0].Text.Length > 0)
							GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }
                    if ((Grid2.get_TextMatrix(Grid2.Row, 26).Length == 0)
                        && (Grid2.get_TextMatrix(Grid2.Row, 3).Length == 0))
                    {
						GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2], _userCanEditPostedRecord, _exceptionFields);
                    }
                    break;
            }
        }

        #region [DE10169] - Invoice detail grid cannot be sorted when Grid2.Rows > 1
        /// <summary>
        /// Returns true only when every data row from 1 to Rows-1 has empty columns 1 and 2,
        /// stopping at the first row that has text. For example, with Rows = 31 and text in column
        /// 2 of row 5, the loop stops at 5, and 5 &lt; 31 returns false. With only the header row
        /// (Rows = 1) the loop never runs, and 1 &gt;= 1 returns true.
        /// </summary>
        private bool CanSortInvoiceDetailsGrid()
        {
            var invoiceDetailsGridCanSort = false;
            var hasTKITM1Value = false;
            var hasTKITMDesc3Value = false;
            //First non-header (Row) index in the Grid
            var gridRowIndex = 1;
            var totalInvoiceDetailGridRows = Grid2.Rows; //e.g. 31 means 30 rows with values
            while (gridRowIndex < totalInvoiceDetailGridRows)
            {
                hasTKITM1Value = Grid2.get_TextMatrix(gridRowIndex, 1).Length > 0; //e.g Grid2(Row:1; Col:1/TKITM) has a value
                hasTKITMDesc3Value = Grid2.get_TextMatrix(gridRowIndex, 2).Length > 0; //e.g. Grid2(Row:1; Col:2/TKITMDesc3) has a value

                //we don't want to sort if there's a value in TKITM or TKITMDesc3 columns
                if (hasTKITM1Value || hasTKITMDesc3Value)
                {
                    break;
                }

                //check next grid row if TKITM & TKITMDesc3 columns of the current grid row are empty
                gridRowIndex = gridRowIndex + 1; //increment to next grid row index
            }

            //all grid rows are empty fr TKITM & TKITMDesc3 columns, then allow sort action on the grid
			if (gridRowIndex >= totalInvoiceDetailGridRows)
				invoiceDetailsGridCanSort = true;
            return invoiceDetailsGridCanSort;

        }
        #endregion

		/// <summary>
		/// Flips the menu check mark and then stores the new state in MscTbl's dtalin field as the
		/// Boolean's string form, "True" or "False". The record is matched on dtanme against the
		/// name padded to 150 characters by Str_Pad_Wrd.
		/// </summary>
		public void mnu_Asm_Nte_Click(Object eventSender, EventArgs eventArgs)
		{
			string SqlStr = String.Empty;
			Mnu_Asm_Nte.Checked = !Mnu_Asm_Nte.Checked;
			SqlStr = "M11M2AsmNte";
			SqlStr = MBString.Str_Pad_Wrd(SqlStr, 150, false);
            using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
            {
                try
                {
                    using ( Transaction tx = connection.BeginTransaction() )
                    {
                        MiddleMan.IsUpdatedRecord(tx, "MscTbl", "dtalin", Mnu_Asm_Nte.Checked.ToString(), SqlStr, "dtanme");
                        // The update only persists once the transaction commits. A SQLException is
                        // logged and shown to the user instead of being thrown.
                        tx.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    Log.Exception(ex, "", "");
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                }
            }
        }

        /// <summary>
        /// Recalculation is allowed only when Text1[0] has a numeric value of 0 or the type is
        /// above 5. For example, Text1[0] = "1024" with type 3 is refused, but the same invoice
        /// with type 6 is recalculated. Dsp_Ttl checks the same condition before touching any rows.
        /// </summary>
        public void Mnu_Calculate_Click(Object eventSender, EventArgs eventArgs)
        {
            if ( ( (MBString.Str_Num_Val(Text1[0].Text) == 0M)
                || (MBString.Str_Num_Val(ServInvComb[1].Text) > 5M) ) )
            {
                using ( Connection connection = DatabaseConnection.singleton.Database.CreateConnection() )
                {
                    Dsp_Ttl(connection, 0);
                }
            }
            else
            {
                MBMessageBox.mbMsgBox("Unable to recalculate existing invoice!");
            }
        }

        /// <summary>
        /// Returns 0 when it finishes and -1 as soon as Read_Cstm_Mkup or Aply_Cstm_Mkup returns
        /// -1. If the condition below fails, no rows are processed and only Text1[49] is rewritten.
        /// </summary>
        private int Dsp_Ttl(Connection connection
            , int SrcType)
        {
            // Discount percentage
            decimal diamt;

            // Amount
            decimal amt;
            amt = 0M;

            // Subtotal
            decimal sbttl;
            sbttl = 0M;

            // Total
            decimal ttl;
            ttl = 0M;

            // [DE7958]: initialized TaxRoundUp
            int TaxRoundUp = 0;

            // Retention percentage
            decimal rtanamt;
            rtanamt = 0M;

            // Unit of measure
            decimal unts;
            unts = 0M;

            // Non Taxable amount
            decimal ntxamt;
            ntxamt = 0M;
            decimal sttx1;
            sttx1 = 0M;
            decimal rctm;
            decimal CustTax;
            decimal retentionAmt;
            retentionAmt = 0M;
            decimal taxKey;
            decimal salesTax;
            salesTax = 0M;

            var totalCanadaAmount = 0M;
            var totalGstTaxable = 0M;
            var totalGst = 0M;
            var totalPstTaxable = 0M;
            var totalGstOnPstTaxable = 0M;
            var totalPst = 0M;
            var totalHstTaxable = 0M;
            var totalHst = 0M;

            taxKey = MBString.Str_Num_Val(Text1[74].Text);
            CustTax = MBString.Str_Num_Val(Text1[4].Text);
            // The customer's discount rate (dscrte) is read from reccln using the customer number
            // in Text1[4]. It later drives the discount written to Text1[39] and Text1[101].
            rctm = MBString.Str_Num_Val(MiddleMan.GetField(connection, "reccln", "dscrte", CustTax.ToString(), "recnum"));
            // unts starts at 1 and carries over from row to row. A row whose column 2 is a single
            // space multiplies by the units of the most recent row with a positive column 1, or by
            // 1 if there has been none.
            unts = 1M;
            // The custom markup data must be loaded once before any row's Aply_Cstm_Mkup call.
            var retVal = Read_Cstm_Mkup();
            if (retVal == -1)
                return -1;

            // AP invoice
            if ( ( ( MBString.Str_Num_Val(Text1[0].Text) == 0M )
                | ( MBString.Str_Num_Val(ServInvComb[1].Text) > 5M ) ) )
            {
                // Row 0 is the header, so rows 1 through Rows-1 are processed.
                for (int row = 1; row <= -1 + Grid2.Rows; row++)
                {
                    diamt = MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 1));
                    var grdCmnt = Grid2.get_TextMatrix(row, 2);
                    var totalRowAmt = 0M;
                    // A row with a positive column 1 treats column 7 as units and column 8 as
                    // price, and carries the units as amt. Otherwise column 7 is scaled according
                    // to column 2: blank keeps it as is, a single space multiplies by unts, and
                    // any other text multiplies by the previous row's column 9. For example, units
                    // 3 on one row, then a " " row with column 7 = 2 and price 10, gives amt 6 and
                    // a total of 60.00.
                    if (diamt > 0M)
                    {
                        unts = MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 7));
                        var rowAmt = MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 8));
                        amt = unts;
                        totalRowAmt = MBNumber.Rnd_Num(unts * rowAmt, 2);
                    }
                    else
                    {
                        var rowAmt = MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 7));
                        if (grdCmnt.Length == 0)
                            amt = rowAmt;
                        else if (grdCmnt == " ")
                            amt = (rowAmt * unts);
                        else
                        {
                            var tmpAmt = MBString.Str_Num_Val(Grid2.get_TextMatrix(row - 1, 9));
                            amt = rowAmt * tmpAmt;
                        }
                        // Markup is applied using the absolute amount. Column 8 is read only after
                        // this call returns, so the row total uses whatever price the row holds at
                        // that point.
                        retVal = Aply_Cstm_Mkup(connection, row, Math.Abs(amt));
                        if (retVal == -1)
                            return -1;

                        var rowPrice = MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 8));
                        totalRowAmt = MBNumber.Rnd_Num(amt * rowPrice, 2);
                    }

                    // Quantities smaller than 0.0001 in magnitude are shown as blank; others are
                    // shown with four decimals. Column 9 is the value the next row reads when its
                    // column 2 holds other text.
                    if ( Math.Abs( amt ) >= .0001M )
						Grid2.set_TextMatrix(row, 9, amt.ToString("###,###,##0.0000"));
					else
						Grid2.set_TextMatrix(row, 9, "");
					Grid2.set_TextMatrix(row, 10, MBString.Str_Fmt_Num(totalRowAmt, 0));

                    // In the Canada edition, each row's tax is calculated first, then its GST, PST
                    // and HST amounts (columns 17, 19, 21) are added up. The row total counts
                    // toward a taxable base when the matching flag column (16, 18, 20) starts with
                    // "Y". GST on PST-taxable rows is kept separately for compounding.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                    {
                        CalculateCanadaSalesTaxForGridRow(row, totalRowAmt);
                        totalCanadaAmount += totalRowAmt;
                        if (Grid2.get_TextMatrix(row, 16).StartsWith("Y"))
                        {
                            totalGstTaxable += totalRowAmt;
                        }
                        totalGst += MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 17));
                        if (Grid2.get_TextMatrix(row, 18).StartsWith("Y"))
                        {
                            totalPstTaxable += totalRowAmt;
                            totalGstOnPstTaxable += MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 17));
                        }
                        totalPst += MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 19));
                        if (Grid2.get_TextMatrix(row, 20).StartsWith("Y"))
                        {
                            totalHstTaxable += totalRowAmt;
                        }
                        totalHst += MBString.Str_Num_Val(Grid2.get_TextMatrix(row, 21));
                    }
                    else if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                    {
                        // A row marked "Yes" counts as taxable unless Text1[77] has text. In that
                        // case the row is changed to "No" and counted as non-taxable.
                        if (Grid2.get_TextMatrix(row, 15) == "Yes")
                        {
                            if (Text1[77].Text.Length > 0)
                            {
                                Grid2.set_TextMatrix(row, 15, "No");
                                ntxamt = ntxamt + totalRowAmt;
                            }
                            else
                                sttx1 = sttx1 + totalRowAmt;
                        }
                        else
                        {
                            ntxamt = ntxamt + totalRowAmt;
                        }
                    }
                }

                if (GateKeeper.GetProductEdition() == ProductEdition.UnitedStates)
                {
                    // The taxable base is adjusted by a percentage (Text1[81]) plus a fixed amount
                    // (Text1[82]). For example, sttx1 100 with 10 and 5 gives Text1[87] = 15 and
                    // Text1[92] = 115. Unless the override box is checked, 115 then becomes
                    // Text1[86] and the taxable base.
                    Text1[80].Text = MBString.Str_Fmt_Num(sttx1, 0);
                    Text1[87].Text = MBString.Str_Fmt_Num(
                        sttx1 * (MBString.Str_Num_Val(Text1[81].Text) / 100M) +
                        MBString.Str_Num_Val(Text1[82].Text), 0);
                    Text1[92].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[87].Text) + sttx1, 0);
                    if (chkOverride_Taxable.CheckState == CheckState.Unchecked)
                        Text1[86].Text = Text1[92].Text;
                    sttx1 = MBString.Str_Num_Val(Text1[86].Text);
                    Text1[86].Text = MBString.Str_Fmt_Cur(sttx1);
                    Text1[54].Text = MBString.Str_Fmt_Num(sttx1, 0);
                    // The non-taxable amount goes through the same steps, using Text1[83] and
                    // Text1[85] into Text1[88] and Text1[90]. The result lands in Text1[89] unless
                    // chkOverride_NonTax is checked.
                    Text1[84].Text = MBString.Str_Fmt_Num(ntxamt, 0);
                    Text1[88].Text = MBString.Str_Fmt_Num(
                        ntxamt * (MBString.Str_Num_Val(Text1[83].Text) / 100M) +
                        MBString.Str_Num_Val(Text1[85].Text), 0);
                    Text1[90].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[88].Text) + ntxamt, 0);
                    if (chkOverride_NonTax.CheckState == CheckState.Unchecked)
                        Text1[89].Text = Text1[90].Text;
                    ntxamt = MBString.Str_Num_Val(Text1[89].Text);
                    Text1[89].Text = MBString.Str_Fmt_Cur(ntxamt);
                    Text1[46].Text = MBString.Str_Fmt_Num(ntxamt, 0);
                    retentionAmt = MBString.Str_Num_Val(Text1[5].Text);
                    // TaxRoundUp is -1 when called with SrcType 10 or when the type is 10, and 0
                    // otherwise.
                    if (SrcType == 10 || (MBString.Str_Num_Val(ServInvComb[1].Text) == 10M))
                        TaxRoundUp = -1;

                    // Sales tax is calculated on the adjusted taxable base, using the tax key,
                    // customer, retention amount from Text1[5], and the period and posting year
                    // selected on the toolbar.
                    salesTax = LedgerProcessor.Lgr_Clc_Stx
                    (
                        connection,
                        sttx1,
                        rtanamt,
                        taxKey,
                        "11-2",
                        TaxRoundUp,
                        retentionAmt,
                        CustTax,
                        mbToolBar1.GetPeriodNumberFromButton(),
                        mbToolBar1.GetPostingYearNumberFromButton()
                    );

                    // Tax under half a cent in magnitude is shown as blank. The tax detail menu is
                    // only switched on here, never off.
                    if (Math.Abs(salesTax) >= .005M)
                    {
                        Text1[53].Text = MBString.Str_Fmt_Cur(salesTax);
                        Mnu_TaxDetail.Enabled = true;
                    }
                    else
                    {
                        Text1[53].Text = "";
                    }
                    Text1[117].Text = Text1[53].Text;
                    // The invoice total is taxable plus non-taxable plus tax. The balance in
                    // Text1[50] is that total minus the sum of Text1[44] and Text1[45].
                    Text1[43].Text = MBString.Str_Fmt_Num(sttx1 + ntxamt + salesTax, 0);
                    Text1[118].Text = Text1[43].Text;
                    ttl = MBString.Str_Num_Val(Text1[44].Text) + MBString.Str_Num_Val(Text1[45].Text);
                    Text1[52].Text = MBString.Str_Fmt_Num(ttl, 0);
                    Text1[110].Text = Text1[52].Text;
                    sbttl = MBString.Str_Num_Val(Text1[43].Text) - ttl;
                    Text1[50].Text = MBString.Str_Fmt_Num(sbttl, 0);
                    Text1[119].Text = Text1[50].Text;
                    // The discount is the customer rate applied to taxable plus non-taxable,
                    // rounded to 2 places, and is only recalculated when the rate is non-zero. It
                    // is then capped at a positive balance, floored at a negative one, and cleared
                    // when the balance is zero. For example, rate 2 on 1000 gives 20.00, but with
                    // a balance of 15 it becomes 15.
                    if ( rctm != 0M )
						Text1[39].Text = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(rctm * (ntxamt + sttx1) / 100M, 2), 0);
					if (sbttl > 0M)
                    {
                        if (MBString.Str_Num_Val(Text1[39].Text) > sbttl)
                            Text1[39].Text = MBString.Str_Fmt_Num(sbttl, 0);
                    }
                    else
                    if (sbttl < 0M)
                    {
                        if (MBString.Str_Num_Val(Text1[39].Text) < sbttl)
                            Text1[39].Text = MBString.Str_Fmt_Num(sbttl, 0);
                    }
                    else
                        Text1[39].Text = "";
                    Text1[101].Text = Text1[39].Text;
                }
                else
                if ( GateKeeper.GetProductEdition() == ProductEdition.Canada )
                {
                    // Round up all locally modified values.
                    totalPst = Math.Round(totalPst, 2, MidpointRounding.AwayFromZero);
                    // The tax totals are rounded to cents with midpoints rounded away from zero,
                    // so 0.125 becomes 0.13.
                    totalGst = Math.Round(totalGst, 2, MidpointRounding.AwayFromZero);
                    totalHst = Math.Round(totalHst, 2, MidpointRounding.AwayFromZero);

                    Text1[104].Text = MBString.Str_Fmt_Cur(totalGstTaxable);
                    Text1[105].Text = MBString.Str_Fmt_Cur(totalGst);

                    // When PST is compounded, its base includes the GST on PST-taxable rows. For
                    // example, 100 PST-taxable with 5 GST gives a PST base of 105.
                    if (this.isPstCompounded)
                    {
                        Text1[108].Text = MBString.Str_Fmt_Cur(totalPstTaxable + totalGstOnPstTaxable);
                    }
                    else
                    {
                        Text1[108].Text = MBString.Str_Fmt_Cur(totalPstTaxable);
                    }

                    Text1[109].Text = MBString.Str_Fmt_Cur(totalPst);
                    Text1[112].Text = MBString.Str_Fmt_Cur(totalHstTaxable);
                    Text1[113].Text = MBString.Str_Fmt_Cur(totalHst);
                    Text1[116].Text = MBString.Str_Fmt_Cur(totalCanadaAmount);

                    Text1[117].Text = MBString.Str_Fmt_Cur(totalPst + totalGst + totalHst);
                    Text1[53].Text = Text1[117].Text;
                    Text1[118].Text = MBString.Str_Fmt_Cur(totalCanadaAmount + totalPst + totalGst + totalHst);
                    Text1[43].Text = Text1[118].Text;
                    // The amount deducted in Canada comes from Text1[102] and Text1[106], and the
                    // balance is the grand total minus that amount.
                    ttl = MBString.Str_Num_Val(Text1[102].Text) + MBString.Str_Num_Val(Text1[106].Text);
                    Text1[110].Text = MBString.Str_Fmt_Num(ttl, 0);
                    Text1[52].Text = Text1[110].Text;
                    sbttl = MBString.Str_Num_Val(Text1[118].Text) - ttl;
                    Text1[119].Text = MBString.Str_Fmt_Num(sbttl, 0);
                    Text1[50].Text = Text1[119].Text;

                    // The same discount rule as the United States path applies, based on
                    // totalCanadaAmount, and the result is copied back to Text1[39].
                    if ( rctm != 0M )
						Text1[101].Text = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(rctm * totalCanadaAmount / 100M, 2), 0);
					if ( sbttl > 0M )
                    {
                        if ( MBString.Str_Num_Val(Text1[101].Text) > sbttl )
                            Text1[101].Text = MBString.Str_Fmt_Num(sbttl, 0);
                    }
                    else if ( sbttl < 0M )
                    {
                        if ( MBString.Str_Num_Val(Text1[101].Text) < sbttl )
                            Text1[101].Text = MBString.Str_Fmt_Num(sbttl, 0);
                    }
                    else
                    {
                        Text1[101].Text = "";
                    }
                    Text1[39].Text = Text1[101].Text;
                }
            }

            // Runs on every return of 0, including when no rows were processed, and rewrites
            // Text1[49] from the balance in Text1[50].
            Text1[49].Text = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Text1[50].Text), 0);
            
            return 0;
        }
        #endregion
    }
}
