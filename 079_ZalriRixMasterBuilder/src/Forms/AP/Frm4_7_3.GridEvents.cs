/*
 * Handles keyboard, mouse, cell-navigation and popup-menu events for the line-item grid Grid1,
 * plus the template, undo, copy, equipment and exit menu commands. Most handlers pass the event on
 * to GridManager routines, which share the editor box Text2, the button Btn_Gtx[1] and the Changes
 * counter. Around those calls the form adds its own steps. In the Canada edition, delete, cut or
 * paste on the quantity or cost columns runs RecalcSalesTaxOnRows before the grid edit and Ttl_Clc
 * after it. EntDta holds the cell text as it was on entry, and comparing it with Grid1.CtlText on
 * leave decides whether anything is recomputed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using SQL = NorveTor.SQL;
namespace ZalriRix.MasterBuilder.Forms.AP
{
	/// <summary>
	/// Recurring Accounts Payable or Credit Card Charge Transactions
	/// </summary>
	internal partial class Frm4_7_3 : VbxForm
	{		
        #region event handlers 

        /// <summary>
        /// Runs its steps in a fixed order: the Canada sales-tax step for delete, cut or paste,
        /// then the province filter for column 10, then GridManager.Grd_Dwn_Spc, then either the F8
        /// pick list or the general Grd_Dwn handling, and last the totals recalculation for delete,
        /// cut or paste.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Int32 X = 0;
            // Starts empty, so Ttl_Clc below gets an empty list unless the Canada recalculation on
            // columns 5 or 6 actually ran.
            List<int> changedRows = new List<int>();

            // Handle swap& recalc of ONLY sales tax column after a Delete, Cut or Paste operation if company is Canada

            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                // Modifiers must equal Keys.Control exactly, so Ctrl+Shift+X or Ctrl+Shift+V do
                // not count as cut or paste here.
                if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X) || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V))
                {
                    // When either Text1[9] or Text1[4] holds text, the grid cells are marked as
                    // overridden instead of having their tax recalculated.
                    if (Text1[9].Text.Length > 0 || Text1[4].Text.Length > 0)
                    {
                        SetOverriddenGridCells(true);
                    }
                    else
                    {
                        // Only the quantity (5) and unit cost (6) columns trigger a recalculation;
                        // any other column leaves changedRows empty.
                        switch (Grid1.Col)
                        {
                            case 5:
                            case 6:
                                changedRows = RecalcSalesTaxOnRows();
                                // The flag is set only when at least one row changed, and while it
                                // is set Grid1_LeaveCellSpecial skips its own RecalcSalesTaxOnRows
                                // call.
                                supressRecalcTaxMessage = changedRows.Count > 0;
                                break;
                            default:
                                break;
                        }
                    }
                }

            }
            // Column 10 is the tax code column; the province abbreviation of the record chosen in
            // Text1[45] becomes a filter in GlobalConstants.WndSql.
            if (Grid1.Col == 10)
            {

                // Zero or a negative value skips the ca_tax lookup, so no province filter is set.
                Int32 recnum = (Int32)MBString.Str_Num_Val(Text1[45].Text);
                if (recnum > 0)
                {
                    // find out the Canadian sales tax (PST+GST) value
                    using (SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Reads field prvabr from table ca_tax for the row whose recnum matches;
                        // an empty result sets no filter.
                        String strProv = MiddleMan.GetField(db, "ca_tax", "prvabr", recnum.ToString(), "recnum");
                        if (strProv.Length > 0)
                        {
                            // The abbreviation is upper-cased and any single quote is doubled, so
                            // the value stays a valid SQL string literal.
                            GlobalConstants.WndSql = "UPPER(prvabr) = '" + strProv.ToUpper().Replace("'", "''") + " '";
                        }
                    }
                }
            }

            GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
			// F8 opens the pick list only when the selection is a single cell, that is, when the
			// selected column and row equal the current ones.
			if (eventArgs.KeyCode == Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{
                // The connection is opened just for the pick list and disposed when Pck_Lst
                // returns.
                using (SQL.Connection oDB = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(oDB);
                }
			}
			else
			{

				// X starts at 0 and is passed by reference.
				GridManager.Grd_Dwn(ref X, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
                
                // The security indicator is refreshed only when the form is showing security.
                if (IsShowingSecurity)
                    FormManager.UpdateSecurityIndicator(this.Grid1);
			}
			//handle total recalc after delete, cut or paste operation
			if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X) || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V))
			{
                // Clearing the flag before Ttl_Clc lets later leave-cell events recalculate sales
                // tax again.
                supressRecalcTaxMessage = false;
				Ttl_Clc(changedRows);

                // After a paste, when an override field is filled, DisplayGridCellOverride(false)
                // runs once the totals have been recomputed.
                if (Text1[9].Text.Length > 0 || Text1[4].Text.Length > 0)
                {
                    if (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.V)
                    {
                        this.DisplayGridCellOverride(false);
                    }
                }
			}

		}

		/// <summary>
		/// Clears GlobalConstants.WndSql first, so a filter only exists for this key press when the
		/// cell is in column 10 and a province is found.
		/// </summary>
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			GlobalConstants.WndSql = string.Empty;
			// The character code is copied into KeyAscii and passed by reference to Grd_Prs.
			Int32 KeyAscii = eventArgs.KeyChar;
            // file for state-wide sales tax value:
            if (Grid1.Col == 10)
            {
                Int32 recnum = (Int32)MBString.Str_Num_Val(Text1[45].Text);
                if (recnum > 0)
                {
                    // find out the Canadian sales tax (PST+GST) value
                    using (SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        String strProv = MiddleMan.GetField(db, "ca_tax", "prvabr", recnum.ToString(), "recnum");
                        if (strProv.Length > 0)
                        {
                            GlobalConstants.WndSql = "UPPER(prvabr) = '" + strProv.ToUpper().Replace("'", "''") + " '";
                        }
                    }
                }
            }
			GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
		}


        /// <summary>
        /// Does nothing while Grid1.Redraw is false. Otherwise it compares EntDta, the text when
        /// the cell was entered, with the current text to find out whether the cell was edited.
        /// </summary>
        private void Grid1_LeaveCellSpecial(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Grid1.Redraw)
			{
				Decimal Qty;
                Qty = new Decimal();
				Int32 Exemption = 0;
				Int32 CAC = 0;
				Int32 Item = 0;
				Int32 WhsCde = 0;
				String WhsKey = String.Empty;
				Int32 IDSE = 0;
				Int32 DSE = 0;
				String IE = String.Empty;
                List<Int32> changedRows = new List<int>();

				switch(Grid1.Col)
				{
					case 1 :  //Item 
						// Imports item details only when the item text changed and is not empty.
						if (EntDta != Grid1.CtlText && Grid1.CtlText.Length > 0)
						{
                            using (SQL.Connection db = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // Resolves to the string "2,prtnme,3,alpnum,4,prtunt".
                                IE = 2.ToString() + ",prtnme," + 3.ToString() + ",alpnum," + 4.ToString() + ",prtunt";
                                IDSE = this.mIncludeManufacturerDetails;
                                // Item, warehouse code, exemption, CAC and quantity are all zero
                                // and the warehouse key is empty. DftAcct and DftSubAcct are each
                                // passed twice. The totals are redisplayed afterwards.
                                GridManager.Grd_Imp(db, Item, DftAcct, DftAcct, DftSubAcct, DftSubAcct, WhsKey, WhsCde, Exemption, CAC, 1, Grid1, IE, Exemption, Qty, IDSE);
                                this.Dsp_Ttl();
                            }
						}
						break;
					case 5 :  //Quantity
					case 6 :  //Unit Cost
						//check for an OverRide value in the sales tax field
						//if found, give user chance to cancel entry 
                        if ((GateKeeper.GetProductEdition() == ProductEdition.Loaded) && (Grid1.Col == 6) && Mnu_POSalesTax.Checked && (EntDta != Grid1.CtlText) && (TaxDist > 0))
						{
							// The prompt appears only when a sales tax row exists and is the row
							// being edited.
							int sTaxRow = Sales_Tax_Row();
							if ((sTaxRow > 0) && (Grid1.Row == sTaxRow))
							{                           
								Application.DoEvents();
								// Once the user answers Yes, blnSkipSalesTax is set and the prompt
								// is not shown again. A No answer leaves the flag unset, so the
								// next edit prompts again.
								if (!blnSkipSalesTax && MBMessageBox.mbMsgBox(((("Reminder: You have manually entered a sales tax amount. " + "The program will no longer automatically compute sales tax for this " + "record.") + "\n\n") + "Do you want to continue?"), MBMessageBox.mb_enum_message_boxes_styles.mbYesNo) == MBMessageBox.mb_enum_message_boxes_statuses.mbYes)
								{
									blnSkipSalesTax = true;
									// Column 2 is the description cell of the sales tax row.
									Grid1.set_TextMatrix(Grid1.Row, 2, "Sales Tax (manually entered)"); //Description
								}
							}

						}
                        else if ((GateKeeper.GetProductEdition() == ProductEdition.Canada) && (EntDta != Grid1.CtlText) && !supressRecalcTaxMessage)
                        {
                            changedRows = RecalcSalesTaxOnRows();
                        }
						break;
					case 10 :  //State/Local Sales Tax Code
                        // In the Canada edition, leaving the tax code column refreshes the tax
                        // amounts before GridManager.Grd_Lvc, with pending window messages
                        // processed before and after.
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                        {
                            Application.DoEvents();
                            this.UpdateTaxAmounts();
                            
                            GridManager.Grd_Lvc(Grid1);
                            Application.DoEvents();
                        }
						break;
                    case 11:
                    case 12:
                    case 13:

                        // Editing a GST, PST or HST cell in the Canada edition calls
                        // SetOverriddenGridCells(false), and only when the value changed.
                        if ((GateKeeper.GetProductEdition() == ProductEdition.Canada) && (EntDta != Grid1.CtlText))
                        {
                            this.SetOverriddenGridCells(false);
                        }
                        break;
				}
				//handle total recalc after delete, cut or paste operation
                if (EntDta != Grid1.CtlText)
                {
                    Ttl_Clc(changedRows);
                }

				// Storing the current text means the next leave compares against this value.
				EntDta = Grid1.CtlText;
			}
		}

		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}
	
		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref this.popup);
		}

		private void Grid1_MultiCellSelectionChanged(System.Object Sender, System.EventArgs e)
		{
			this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
		}

		/// <summary>
		/// Calls GridManager.Grd_Chg first. Then, when the grid is redrawing, it updates the
		/// selected-cell sum and, depending on the column just entered, fills in a default through
		/// Grd_Dft, mostly only when the target cell is empty. One connection serves all the
		/// lookups.
		/// </summary>
		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
			String GRT = String.Empty;
			String NAM = String.Empty;
			String RAC = String.Empty;
			String REX = String.Empty;
			String SAC = String.Empty;
			String SUB = String.Empty;
			String LTE = String.Empty;
			Int32 JBD = 0;
			String RST = String.Empty;
			String TYP = String.Empty;
			String LGD = String.Empty;
			String SRK = String.Empty;
			String DGL = String.Empty;
			Decimal TMP;
            TMP = new Decimal();

			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);

			if (Grid1.Redraw)
			{
				this.StatusBar1.Items[1].Text = this.Grid1.GetTextForSumOfSelectedCells(true);
                using (SQL.Connection oDB = DatabaseConnection.singleton.Database.CreateConnection()) {
                    switch(Grid1.Col)
				    {
					    case 2 :  //Description
						    // Defaults the first row's description from Text1[7], but only when
						    // both the item and description cells of that row are empty.
						    if (Grid1.Row == 1 && Grid1.get_TextMatrix(Grid1.Row, 2) == "" && Grid1.get_TextMatrix(Grid1.Row, 1) == "" && Text1[7].Text != "")
						    {
								GridManager.Grd_Dft(2, Text2, Grid1, Text1[7].Text);
						    }
						    break;
					    case 5 :  //Quantity, Cost, Total
					    case 6 :  
					    case 7 :  
						    // An empty quantity defaults to "1.0000" when the cursor enters column
						    // 5.
						    if (Grid1.Col == 5 && Grid1.get_TextMatrix(Grid1.Row, 5) == "")
						    {
							    GridManager.Grd_Dft(2, Text2, Grid1, "1.0000");
						    }
						    // Total = quantity × unit cost, for example 2 × 12.50 = 25.00 written
						    // to column 7. A product of 0.004 or less in magnitude, such as 0.001
						    // × 3 = 0.003, blanks the total cell instead.
						    TMP = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 5)) * MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 6));
						    if (Math.Abs(TMP) > 0.004m)
						    {
							    Grid1.set_TextMatrix(Grid1.Row, 7, MBString.Str_Fmt_Cur(TMP));
							    if (Grid1.Col == 7)
							    {
								    // When the cursor is on the total column itself, the editor
								    // box shows the same formatted value.
								    Text2.Text = MBString.Str_Fmt_Cur(TMP);
							    }
						    }
						    else
						    {
							    Grid1.set_TextMatrix(Grid1.Row, 7, string.Empty);
						    }
						    break;
                        case 10:    //gl_tax_code
                            // An empty tax code cell defaults to the value in Text1[45], if that
                            // value is present.
                            if (Grid1.get_TextMatrix(Grid1.Row, 10) == "" && Text1[45].Text.Length > 0)
                            {
                                GridManager.Grd_Dft(2, Text2, Grid1, Text1[45].Text);
                            }
                            break;

                        case 11://gl_gst
                        case 12://gl_pst
                        case 13://gl_hst
                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                            {
                                switch (Grid1.Col)
                                {
                                    case 11:
                                        if (Grid1.get_TextMatrix(Grid1.Row, 11) == "")
                                        {
                                            // lastTaxCode caches the code whose rates were last
                                            // loaded, so SetCanadaTaxRatesFromLine only runs when
                                            // this row's code differs.
                                            if (lastTaxCode != MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10)))
                                            {
                                                lastTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));

                                                this.SetCanadaTaxRatesFromLine(oDB, Grid1.Row);

                                            }
                                            // Column 9 is the taxable amount. For example, 123.45
                                            // at a 5% rate gives 6.1725, which rounds to 6.17.
                                            decimal taxableAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9));

                                            decimal amt = Math.Round(taxableAmount * this.gstRate / 100, 2, MidpointRounding.AwayFromZero);//round up or down, depending

                                            // A zero amount leaves the cell empty rather than
                                            // writing 0.00.
                                            if (amt != 0) GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(amt));
                                        }
                                        break;
                                    case 12:
                                        if (Grid1.get_TextMatrix(Grid1.Row, 12) == "")
                                        {
                                            if (lastTaxCode != MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10)))
                                            {
                                                lastTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));

                                                this.SetCanadaTaxRatesFromLine(oDB, Grid1.Row);

                                            }
                                            decimal taxableAmount = 0;
                                            // Compounded PST is charged on the taxable amount plus
                                            // the GST in column 11. With 100.00, GST of 5.00 and
                                            // 7% PST, that gives 105.00 × 7 / 100 = 7.35; without
                                            // compounding it is 7.00.
                                            if (this.isPstCompounded)
                                            {
                                                taxableAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 11));
                                            }
                                            else
                                            {
                                                taxableAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9));
                                            }
                                            // Midpoints round away from zero, so 0.125 becomes
                                            // 0.13.
                                            decimal amt = Math.Round(taxableAmount * this.pstRate / 100, 2, MidpointRounding.AwayFromZero);//round up or down, depending

                                            if (amt != 0) GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(amt));
                                        }
                                        break;
                                    case 13:
                                        if (Grid1.get_TextMatrix(Grid1.Row, 13) == "")
                                        {
                                            if (lastTaxCode != MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10)))
                                            {
                                                lastTaxCode = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));

                                                this.SetCanadaTaxRatesFromLine(oDB, Grid1.Row);

                                            }
                                            decimal taxableAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 9));

                                            // HST uses the taxable amount alone, rounded the same
                                            // way as GST.
                                            decimal amt = Math.Round(taxableAmount * this.hstRate / 100, 2, MidpointRounding.AwayFromZero);//round up or down, depending

                                            if (amt != 0) GridManager.Grd_Dft(2, Text2, Grid1, MBString.Str_Fmt_Cur(amt));
                                        }
                                        break;
                                }

                            }
                            break;
					    case 14 :  //Revenue/Expense
						    // When the row's item matches this.Part, the cached Stock value is
						    // used; otherwise stkitm is read from tkfprt.
						    if (Grid1.get_TextMatrix(Grid1.Row, 14) == "")
						    {
							    if (Grid1.get_TextMatrix(Grid1.Row, 1) != "")
							    {
								    if (Grid1.get_TextMatrix(Grid1.Row, 1) == this.Part)
								    {
									    SRK = this.Stock;
								    }
								    else
								    {
                                        SRK = MiddleMan.GetField(oDB, "tkfprt", "stkitm", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum");
								    }
							    }
							    // A stock item defaults to ledger account LgrDed[3], shown as
							    // "number - short name". A non-stock row, or a row with no item,
							    // gets DftAcct.
							    if (SRK != "")
							    {
								    if (RAC == "")
								    {
									    TYP = MiddleMan.GetField(oDB, "lgract", "shtnme", LedgerProps.LgrDed[3].ToString(), "recnum");
									    RAC = LedgerProps.LgrDed[3].ToString().Trim() + " - " + TYP;
								    }								
								    GridManager.Grd_Dft(2, Text2, Grid1, RAC);
							    }
							    else
							    {
								    GridManager.Grd_Dft(2, Text2, Grid1, DftAcct);
							    }
						    }
						    break;
					    case 15 :  //Sub 
						    // Filled only when the account column 14 is set; reads subact and
						    // jobsub, tab-separated, from lgract for GlobalConstants.CtlAct.
						    if (Grid1.get_TextMatrix(Grid1.Row, 15) == "" && Grid1.get_TextMatrix(Grid1.Row, 14) != "")
						    {
                                GRT = MiddleMan.GetField(oDB, "lgract", "subact,jobsub", GlobalConstants.CtlAct, "recnum");
						        RST = MBString.Str_Nxt_Str(1, ref GRT, "\t");
						        JBD = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref GRT, "\t"));
                                // A blank subact means no default. Otherwise a jobsub of 1 with a
                                // job in Text1[6] uses that job number, and failing that DptNum is
                                // used when it is not blank.
                                if (RST.Trim().Length > 0 )
                                {
                                    if (Text1[6].Text.Length > 0 && JBD == 1)
                                    {
                                        REX = MBString.Str_Num_Val(Text1[6].Text).ToString();
                                        // lgrsub is keyed by both recnum and ctract, the numeric
                                        // value of the account in column 14.
                                        Dictionary<String, String> compositeKeyFieldValuePairs = new Dictionary<String, String>();
                                        compositeKeyFieldValuePairs.Add("recnum", REX);
                                        compositeKeyFieldValuePairs.Add("ctract", MBString.Str_Num_Val(Grid1.get_TextMatrix( Grid1.Row, 14)).ToString());
                                        NAM = MiddleMan.GetField(oDB, "lgrsub", "shtnme", compositeKeyFieldValuePairs);
                                        GridManager.Grd_Dft(2, Text2, Grid1, REX + " - " + NAM);
                                    }
                                    else if (this.DptNum.Trim().Length > 0)
                                    {
                                        Dictionary<String, String> compositeKeyFieldValuePairs = new Dictionary<String, String>();
                                        compositeKeyFieldValuePairs.Add("recnum", DptNum);
                                        compositeKeyFieldValuePairs.Add("ctract", MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)).ToString());
                                        NAM = MiddleMan.GetField(oDB, "lgrsub", "shtnme", compositeKeyFieldValuePairs);
                                        GridManager.Grd_Dft(2, Text2, Grid1, DptNum.Trim() + " - " + NAM);
                                    }
                                }
						    }
						    break;
					    case 16 :  //Location
						    // For an empty location cell, if the account is not LgrDed[3] the
						    // cell's properties are reset; otherwise the item's location is used
						    // as a default.
						    if (Grid1.get_TextMatrix(Grid1.Row, 16) == "" && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)) != LedgerProps.LgrDed[3])
						    {
							    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
						    }
						    else if (Grid1.get_TextMatrix(Grid1.Row, 16) == "" && Grid1.get_TextMatrix(Grid1.Row, 1) != "")
						    {
							    if (Grid1.get_TextMatrix(Grid1.Row, 1) == this.Part)
							    {
								    // The cached part gets a location only when both Stock and
								    // PartLoc are non-empty.
								    if (this.Stock != "" && this.PartLoc != "")
								    {
                                        LGD = MiddleMan.GetField(oDB, "invloc", "locnme", PartLoc, "recnum");
									    GridManager.Grd_Dft(2, Text2, Grid1, PartLoc + " - " + LGD);
								    }
							    }
							    else
							    {
								    // stkitm and dftloc come back tab-separated; both must be
								    // non-empty before the location name is looked up.
								    GRT = MiddleMan.GetField(oDB, "tkfprt", "stkitm,dftloc", Grid1.get_TextMatrix(Grid1.Row, 1), "recnum");
								    NAM = MBString.Str_Nxt_Str(1, ref GRT, "\t");
								    RAC = MBString.Str_Nxt_Str(1, ref GRT, "\t");
								    if (NAM != "" && RAC != "")
								    {
									    LGD = MiddleMan.GetField(oDB, "invloc", "locnme", RAC, "recnum");
									    GridManager.Grd_Dft(2, Text2, Grid1, RAC + " - " + LGD);
								    }
							    }
						    }
						    break;
					    case 17 :  //Project
						    // The project cell is reset the same way when it is empty and the
						    // account is not LgrDed[3].
						    if (Grid1.get_TextMatrix(Grid1.Row, 17) == "" && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 14)) != LedgerProps.LgrDed[3])
						    {
							    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
						    }
						    break;
				    }
                    // The hint is appended once; status text that already contains "red" in any
                    // letter case is left unchanged.
                    if (this.IsGridColumnOverridden(Grid1.Col, Grid1.Row) && !StatusBar1.Items[0].Text.ToUpper().Contains("RED"))
                    {
                        StatusBar1.Items[0].Text += " (overridden cells displayed in red - press delete to remove override)";
                    }

                }
			}

		}
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Opens help at this form's HelpContextID for the current product edition and disposes
            // the viewer afterwards.
            using (ZalriRix.HelpViewer.HelpManager helpViewer = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {

                helpViewer.ShowHelp(this.HelpContextID);
            }
		}
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            using (SQL.Connection oDB = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Grid1.Refresh();
                Int32 I = 0;

                I = Array.IndexOf(Mnu_Pop, eventSender);
                
                
                // Clearing the filter first means only the selection-list branch for column 10 can
                // set one.
                GlobalConstants.WndSql = "";
                switch(I)
                {
                    case 0:
                        { //Selection List
                            int X = this.Grid1.Col;
                            // This is the same province filter as the key handlers use, built with
                            // the shared connection.
                            if (X == 10)
                            {

                                Int32 recnum = (Int32)MBString.Str_Num_Val(Text1[45].Text);
                                if (recnum > 0)
                                {
                                    // find out the Canadian sales tax (PST+GST) value
                                    String strProv = MiddleMan.GetField(oDB, "ca_tax", "prvabr", recnum.ToString(), "recnum");
                                    if (strProv.Length > 0)
                                    {
                                        GlobalConstants.WndSql = "UPPER(prvabr) = '" + strProv.ToUpper().Replace("'", "''") + " '";
                                    }
                                }
                            }
                            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                            break;
                        }
                    case 2:
                        {
                            Pck_Lst(oDB);
                            break;
                        }
                    // These four menu positions are treated like delete, cut and paste: the Canada
                    // pre-step runs, then Grd_Btn, then the override display step and Ttl_Clc.
                    case 4:
                    case 6:
                    case 9:
                    case 10:
                        {

                            List<int> changedRows = new List<int>();
                            { //Delete //Cut // Paste
                                if ( GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                {
                                    // handle Swap & Recalc of ONLY Sales Tax Column after a Delete, Cut or Paste operation if company is Canada
                                    if (Text1[9].Text.Length > 0 || Text1[4].Text.Length > 0)
                                    {
                                        // With an override field filled, only position 4 marks the
                                        // cells as overridden; the tax recalculation runs only for
                                        // positions 4 and 6 on column 5 or 6.
                                        if (Array.IndexOf(this.Mnu_Pop, eventSender) == 4)
                                        {
                                            this.SetOverriddenGridCells(true);
                                        }
                                    }
                                    else if (I == 4 || I == 6)
                                    {
                                        int X = this.Grid1.Col;
                                        switch (X)
                                        {
                                            case 5:
                                            case 6:
                                                changedRows = RecalcSalesTaxOnRows();
                                                supressRecalcTaxMessage = changedRows.Count > 0;
                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                }
                                GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                {
                                    supressRecalcTaxMessage = false;
                                    // handle Swap & Recalc of ONLY Sales Tax Column after a Delete, Cut or Paste operation if company is Canada
                                    if (Text1[9].Text.Length > 0 || Text1[4].Text.Length > 0)
                                    {
                                        // Position 6, with an override field filled, calls
                                        // DisplayGridCellOverride(false) after the grid operation.
                                        if (Array.IndexOf(this.Mnu_Pop, eventSender) == 6)
                                        {
                                            this.DisplayGridCellOverride(false);
                                        }
                                    }
                                }
                                // Resetting EntDta to the current text stops the next leave-cell
                                // event from treating this result as a fresh edit.
                                EntDta = Grid1.CtlText;

                                //handle total recalc after delete, cut or paste operation
                                supressRecalcTaxMessage = false;
                                // changedRows is empty unless the Canada recalculation ran above.
                                Ttl_Clc(changedRows);

                            }
                            break;
                        }

                    default:
                        { //Grid Popup / Column sensitive menu
                            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                            EntDta = Grid1.CtlText;
                            break;
                        }
                }
                // Runs after every branch, including an index of -1.
                GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
            }
		}


		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Saves the current entries as a template under the key "M4M7M3".
            FormManager.Frm_Sve_Tmp(this, "M4M7M3");
		}
		/// <summary>
		/// Shows the template dialog for "M4M7M3". A non-empty GlobalConstants.DlgTxt loads that
		/// template, clears Text1[1] and moves focus.
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			String GRT = String.Empty;
			GlobalConstants.TmpltFrm = "M4M7M3";
            FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);

            if (GlobalConstants.DlgTxt != "")
            {
                FormManager.Frm_Lod_Tmp(this, "M4M7M3", GlobalConstants.DlgTxt, ref Changes, ref EntDta);
				DisplayImportantNote("");
				Dsp_Ttl();
                Text1[1].Text = String.Empty;             
                FormManager.Frm_Set_Fcs(Text1[5]);
                FormManager.Frm_Set_Fcs(this.cmbCardIssuer);                
                // A positive number in Text1[5] updates the AP drop manager with that number;
                // otherwise the GL drop manager is updated with 0.
                if (MBString.Str_Num_Val(Text1[5].Text) > 0)
                {
                    _dropManAP.UpdateParentOwner(MBString.Str_Num_Val(Text1[5].Text), 0, Text1[1].Text.Trim());
                }
                else
                {
                    _dropManGL.UpdateParentOwner(0, 0, Text1[1].Text.Trim());
                }
			}
			// This check runs whether or not a template was loaded; with no templates left the
			// menu item is disabled.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}

		}

		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// When the grid editor box has focus, the undo goes through GridManager.Grd_Ctl.
			// Otherwise a Ctrl+Z keystroke is sent to the active control.
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
                GridManager.Grd_Ctl(Grid1, Text2, (short)Keys.Z, 2);
				return;
			}
			SendKeys.Send("^Z");
		}
		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // The copied text is kept in CpyTxt.
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}
		public void Mnu_Equipment_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//if entered from other form, use existing selections as defaults
			//otherwise, this would be new entry, so use As Added defaults

            GlobalConstants.WndSql = "";
			Int32 TerSch = 0;
			String JBN = string.Empty;
			String QCK = string.Empty;
			Decimal CAC = new Decimal();
            Decimal CST = new Decimal();
			Decimal CBD = new Decimal();
			Decimal ELNETIA = new Decimal();
            Decimal TST = new Decimal();			
            Decimal VNO = 0;
			// FrmSave is stored in GlobalConstants.PmSave before the equipment form opens.
			GlobalConstants.PmSave = FrmSave;			
			VNO = MBString.Str_Num_Val(Text1[5].Text);
            Decimal[] fLedgerDistribution = new Decimal[10];
            // A result of 0 from Frm_Vfy_Txt stops here, before any ledger lines are built.
            if (FormManager.Frm_Vfy_Txt(this, 0, VNO) == 0)
			{
				return;
			}			
            //Generate each ledger transaction that would have been created by this record  
            if (LedgerProcessor.Lgr_Mak_Grd(0, 26, 0, ref TST, ref CST, ref CBD, ref ELNETIA, ref CAC, ref QCK, Grid1, ref JBN, TerSch, ref fLedgerDistribution) == 0)
			{


				// Tag is tab-separated: Text1[7], then either the vendor code and type defaults,
				// or the three cost code, cost type and equipment values.
				CrdEqp.Tag = Text1[7].Text + "\t";
                
				if (this.VndCdeDft.Length > 0 || this.VndTypDft.Length > 0)
                {					
					CrdEqp.Tag = CrdEqp.Tag.ToString() + this.VndCdeDft + 
                        "\t" + this.VndTypDft;
				}
				else
				{					
                    CrdEqp.Tag = CrdEqp.Tag.ToString() + this._AddTranEqpCostCode + 
                        "\t" + this._AddTranEqpCostType + "\t" + this._AddTranEquipment;
				}

                // The total is shown only above 0.004 in magnitude, formatted so 1234.5 reads
                // "1,234.50".
                if (Math.Abs(CST) > 0.004m) { CrdEqp.lbl_LgrTotal.Text = CST.ToString("###,###,##0.00"); }                
                this.modblnPostingDateWarningDisplayed = false;
				FormManager.Frm_Shw_Frm(CrdEqp, 0);
			}
            
		}

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Cancel keeps the form open. Yes saves first and stays open if Changes is still
			// non-zero. Any other answer closes without saving.
			switch(FormManager.Frm_Ext_Msg(Changes))
			{
				case MBMessageBox.mb_enum_message_boxes_statuses.mbCancel:
					return;
				case MBMessageBox.mb_enum_message_boxes_statuses.mbYes:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						return;
					}
					break;
			}
			this.Close();
		}

        #endregion event handlers management 

	}
}
