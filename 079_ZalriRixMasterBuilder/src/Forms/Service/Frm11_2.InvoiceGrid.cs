/*
 * Fills the service invoice form's client and location fields from database lookups, warns about
 * past-due balances for a client on an unnumbered invoice, and handles the events of the invoice
 * detail grid Grid2. Grid2 events work through shared state: EntDta holds a cell's text on entry
 * so that Grid2_LeaveCellSpecial can tell whether it was edited, and mSuppressGridImportAssembly,
 * set around keyboard handling, decides whether leaving column 1 or 3 imports an assembly or part.
 * Lookups on column 27 first store a client filter in GlobalConstants.WndSql and WndSrc, and other
 * columns clear it. Posted invoices are unlocked through MessagedAndUnlockedForEdit before
 * double-click or key edits go on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.Contractor;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic.Service;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessObjects;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Official;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.SharedWithAll;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.PrintingUtilities;
using ZalriRix.BusinessObjects.Xsd;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder.FormPeripherals;
using SharedBetweenClientAndServer = ZalriRix.SharedBetweenClientAndServer;
using ZalriRix.SharedBetweenClientAndServer.Logging;
using System.Linq.Expressions;
using ZalriRix.Foundation;
using ZalriRix.SharedWithWebApi.Models;
using ZalriRix.SharedWithWebApi.Models.ClientInformation;
using ZalriRix.SharedWithWebApi.ExtensionMethods;
using ZalriRix.DataAccess.HelperExtensions;
using System.Reflection;
namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal partial class Frm11_2
		: VbxForm
	{
		/// <summary>
		/// Runs only when Cln is above zero. The client and location captions are filled only while
		/// Text1[4] is empty. The contact, address, tax district and geo fields then come from the
		/// service location when Locat is above zero, and from the client record and its first
		/// contact line otherwise. Each result is shown as "code - name", and the client's
		/// financial condition is checked last.
		/// </summary>
		public void Fll_Cln(decimal Cln, decimal Locat)
		{
            using (NorveTor.SQL.Connection oConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // LicNum and SgeGeo end up holding the looked-up tax district name and geo
                // description, and ClnCde holds the location name.
                string ClnCde = string.Empty,
                    LicNum = string.Empty,
                    SgeGeo = string.Empty,
                    LocNme = string.Empty,
                    TxtRte = string.Empty,
                    Txts = string.Empty;

                int TxtCde = 0;

                if (Cln > decimal.Zero)
                {

                    // An empty client field means the captions are set here, so a caption the user
                    // already chose is never overwritten by this call.
                    if (Text1[4].Text.Trim().Length == 0)
                    {
                        LocNme = MiddleMan.GetField(oConnection, "reccln", "clnnme", Cln.ToString(), "recnum");
                        Text1[4].Text = Cln.ToString().Trim() + " - " + LocNme;
                        // The location caption is filled only with the client caption, so an
                        // existing client caption with a new location leaves Text1[5] unchanged.
                        if (Locat > decimal.Zero)
                        {
                            Dictionary<string, string> fieldAndValues = new Dictionary<string, string>();
                            fieldAndValues.Add("recnum", Cln.ToString());
                            fieldAndValues.Add("locnum", Locat.ToString());
                            // The location row is keyed by both recnum and locnum, so the same
                            // locnum under another client is a different row.
                            ClnCde = MiddleMan.GetField(oConnection, "srvloc", "locnme", fieldAndValues);
                            Text1[5].Text = Locat.ToString().Trim() + " - " + ClnCde;
                        }
                    }
                    if (Locat > decimal.Zero)
                    {
                        Dictionary<string, string> fieldAndValues = new Dictionary<string, string>();
                        fieldAndValues.Add("recnum", Cln.ToString());
                        fieldAndValues.Add("locnum", Locat.ToString());

                        // The field list order fixes the order of the tab-separated values read
                        // below, so the Str_Nxt_Str assignments must follow it exactly: adding or
                        // moving a field here means moving the matching assignment.
                        Txts = MiddleMan.GetField(oConnection, "srvloc", "contct," +
                                                                                "phnnum," +
                                                                                "addrs1," +
                                                                                "addrs2," +
                                                                                "ctynme," +
                                                                                "state_," +
                                                                                "zipcde," +
                                                                                "maploc," +
                                                                                "taxdst," +
                                                                                "srvgeo," +
                                                                                "crsstr", fieldAndValues);
                        Text1[6].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[40].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[8].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[34].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[48].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[56].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[58].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[9].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        // taxdst goes into TxtRte and srvgeo into TxtCde rather than into a text
                        // box, because both are resolved to names after the branch.
                        TxtRte = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        TxtCde = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Txts, "\t"));
                        Text1[10].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                    }
                    else
                    {
                        string fieldNames = "cntnme,phnnum";
                        // linnum = 1 selects only the client's first contact line, which supplies
                        // the contact name and phone when no location is given.
                        string sqlString = $"SELECT {fieldNames} FROM clncnt WHERE recnum = {Cln.ToString()} AND linnum = 1";

                        string[] secondaryContactData = new string[3];
                        RowData rows = oConnection.ReadData(sqlString);
                        List<string> output = rows.GetFieldData();

                        // Both fields are cleared first, so a client without a first contact line
                        // shows blanks instead of the previous client's contact.
                        Text1[6].Text = string.Empty;
                        Text1[40].Text = string.Empty;
                        if (output.Count > 0) //check if the first 'secondary contact' record exists
                        {
                            // The converted row is read at indexes 1 and 2 for cntnme and phnnum,
                            // in the order of fieldNames.
                            secondaryContactData = MBString.ConvertToStringArray(output[0]);
                            Text1[6].Text = secondaryContactData[1];
                            Text1[40].Text = secondaryContactData[2];
                        }

						// The assignments below must follow this field order. Here region, not
						// srvgeo, fills TxtCde, and expdte goes into Text1[37], which is later
						// passed to Verify_Client_Financial_Condition. In the location branch
						// Text1[37] is not refilled, so the check gets whatever it already held.
						string clientInfoFields = "addrs1,addrs2,ctynme,state_,zipcde,maploc,taxdst,region,exmnum,crdnum,expdte,crdnme,crsstr,altnte";
                        Txts = MiddleMan.GetField(oConnection, "reccln", clientInfoFields, Cln.ToString(), "recnum");
                        Text1[8].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[34].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[48].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[56].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[58].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[9].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        TxtRte = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        TxtCde = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Txts, "\t"));
                        Text1[77].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[38].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[37].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[16].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");
                        Text1[10].Text = MBString.Str_Nxt_Str(1, ref Txts, "\t");

                        // altnte is the last field, so clientAlertNotes takes whatever remains
                        // after the earlier fields are consumed.
                        clientAlertNotes = MBString.Str_Nxt_Str(1, ref Txts, "\t");
					}

					// Called in both branches after the address and state fields are filled and
					// before the tax district caption is built.
					SetCanadaTaxRatesFromLocationProvince(oConnection);

					// An empty district clears Text1[74]. Otherwise it shows code and name, e.g.
					// TxtRte "12" with name "Metro" gives "12 - Metro". Grid2_LeaveCellSpecial
					// later reads the numeric value of this field as the tax district.
					if (TxtRte.Length > 0)
                    {
						LicNum = MiddleMan.GetField(oConnection, "taxdst", "dstnme", TxtRte, "recnum");
                        Text1[74].Text = TxtRte + " - " + LicNum;
                    }
                    else
                    {
                        Text1[74].Text = "";
                    }
                    // A geo code of zero, also the result for a blank or non-numeric field, clears
                    // Text1[75] instead of showing a caption.
                    if (TxtCde > 0)
                    {
						SgeGeo = MiddleMan.GetField(oConnection, "srvgeo", "dscrpt", TxtCde.ToString(), "recnum");
                        Text1[75].Text = TxtCde.ToString().Trim() + " - " + SgeGeo;
                    }
                    else
                    {
                        Text1[75].Text = "";
                    }
                    Verify_Client_Financial_Condition(Cln.ToString(), Text1[37].Text);
                }
            }
		}

		/// <summary>
		/// Shows a reminder only for an invoice with no number yet (Text1[0] value zero) and a
		/// non-empty client number whose client ending balance is above zero. It then sums open
		/// invoices, and the message appears only when at least one is past due.
		/// </summary>
		public void Vfy_Bal(string strClientNumber)
		{
            decimal curBal = decimal.Zero,
                    pastDue = decimal.Zero;

            string lgrNme = string.Empty,
                   sttBck = string.Empty;

            if (MBString.Str_Num_Val(Text1[0].Text) == decimal.Zero && strClientNumber != "")
            {
                using (NorveTor.SQL.Connection oConnection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    if (MBString.Str_Num_Val(MiddleMan.GetField(oConnection, "reccln", "endbal", strClientNumber, "recnum")) > decimal.Zero)
                    {
                        lgrNme = "duedte,invbal";
                        // Only invoices with Status below 4 count. The client number is turned
                        // into a culture-invariant number so the SQL literal never has a locale
                        // decimal separator.
                        sttBck = "Select " + lgrNme + " from srvinv where clnnum = " + MBString.Str_Num_Val(strClientNumber).ToString(System.Globalization.CultureInfo.InvariantCulture) + " And Status < 4";

                        string[] tempArray = new string[3];
                        RowData rows = oConnection.ReadData(sttBck);
                        List<string> output = rows.GetFieldData();

                        foreach (string currentRow in output)
                        {
                            tempArray = MBString.ConvertToStringArray(currentRow);
                            // Rows with an empty due date add to neither total.
                            if (tempArray[1].Length > 0)
                            {
                                // An invoice due before today adds to both totals, and one due
                                // today or later adds only to curBal. For example, 100 due
                                // yesterday and 50 due next week give curBal 150 and pastDue 100.
                                if (MBDate.Date2Num(tempArray[1]) < MBDate.Date2Num(MBDate.CurDte()))
                                {
                                    pastDue += MBString.Str_Num_Val(tempArray[2]);
                                    curBal += MBString.Str_Num_Val(tempArray[2]);
                                }
                                else
                                {
                                    curBal += MBString.Str_Num_Val(tempArray[2]);
                                }
                            }
                        }
                        // A client with a positive balance but nothing overdue gets no message,
                        // and the amounts are formatted like "$1,234.50".
                        if (pastDue > decimal.Zero)
                        {
                            MBMessageBox.mbMsgBox("Reminder: Client# " + strClientNumber + " has an outstanding balance of " + curBal.ToString("$###,###,##0.00") + " and a past due balance of " + pastDue.ToString("$###,###,##0.00") + ".",
                                0x00000040);
                        }
                    }
                }
            }
        }


		/// <summary>
		/// Delegates scrolling of Grid1 to GridManager, together with its edit button and overlay
		/// text box.
		/// </summary>
		private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1,  Btn_Gtx[1],  Text2);
		}

		private void Grid2_ColResize(Object eventSender, EventArgs eventArgs)
		{
			// Delegates column resizing of Grid2 to GridManager so its edit button and overlay
			// text box Text3 follow the columns.
			GridManager.Grd_Col_Sze(Btn_Gtx[2], Grid2,  Text3);
		}

		/// <summary>
		/// Sorting is refused when CanSortInvoiceDetailsGrid returns false. The message takes
		/// column names from header row 0 of columns 1 and 3. Either way the multi-selection is
		/// cleared and the current cells are repainted.
		/// </summary>
		private void Grid2_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
		{
			if (!CanSortInvoiceDetailsGrid())
			{
				MBMessageBox.mbMsgBox("Unable to sort the grid when it contains values in either the " + Grid2.get_TextMatrix(0, 1) + " column or the " +
					"'Arrow' column (between " + Grid2.get_TextMatrix(0, 1) + " and " + Grid2.get_TextMatrix(0, 3) + ").");
			}
			else
			{
                // sortedEditableGridWithLineNum is passed by reference, so GridManager can update
                // this form's sort state.
                GridManager.Grd_Srt(Grid2, false, ref sortedEditableGridWithLineNum);
			}

			Grid2.ClearMultiSelect();
			Grid2.RepaintCurrentRowAndColumnHeaderCells();
		}

		/// <summary>
		/// Optionally unlocks a posted invoice for editing, then acts on the double-clicked column.
		/// Column 2 toggles a part row between A and P and reprices it, column 27 opens a lookup
		/// filtered to the current client, and any other column gets the default grid double click
		/// with no lookup filter.
		/// </summary>
		private void Grid2_DblClick(Object eventSender, EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection oConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal Cgn = decimal.Zero,
                        Cnt = decimal.Zero;

                if (GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    // Unlocking is tried only when no invoice is being voided, an invoice number
                    // is shown and its status is below 4, and IsEditingVoidableRecord allows it.
                    // Focus then goes back to the grid.
                    if ((_serviceInvoiceToVoid == null || _serviceInvoiceToVoid.RecordNumber == decimal.Zero))
                    {
                        if (Text1[0].Text.Length > 0 && _serviceInvoiceDisplayed.Status < 4)
                        {
                            if (LedgerProcessor.IsEditingVoidableRecord(eventSender, true, 0, 0, Text3.DataField, _userCanEditPostedRecord, _exceptionFields))
                            {
                                MessagedAndUnlockedForEdit(oConnection);
                                FormManager.Frm_Set_Fcs(Grid2);
                            }
                        }
                    }
                }

				switch (Grid2.Col)
				{
					case 2:
						// Columns 2 and 27 are editable only when ServInvComb[1] holds a value
						// above 5 or the invoice has no number yet. Otherwise the double click
						// does nothing on them.
						if (MBString.Str_Num_Val(ServInvComb[1].Text) > new decimal(5.0) ||
						    MBString.Str_Num_Val(Text1[0].Text) == decimal.Zero)
						{
							// Cgn is the number in column 1 of the clicked row, and a value above
							// zero means the row holds one.
							Cgn = MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 1));
							//if there is a part in the first column
							if (Cgn > decimal.Zero)
							{
								bool coveredByServiceContract = IsCoveredByServiceContract();
								// The cell text toggles: "A" becomes "P" and reads cpmsel or
								// prmsel, while any other text becomes "A" and reads cadsel or
								// addsel. The contract variant is chosen when
								// IsCoveredByServiceContract returns true.
								if ((Convert.ToString(Grid2.CtlText)) == "A")
								{
									Grid2.CtlText = "P";
									if (coveredByServiceContract)
									{
										Cnt = MBString.Str_Num_Val(MiddleMan.GetField(oConnection, "assemb", "cpmsel", Cgn.ToString(), "recnum"));
									}
									else
									{
										Cnt = MBString.Str_Num_Val(MiddleMan.GetField(oConnection, "assemb", "prmsel", Cgn.ToString(), "recnum"));
									}
								}
								else
								{
									Grid2.CtlText = "A";
									if (coveredByServiceContract)
									{
										Cnt = MBString.Str_Num_Val(MiddleMan.GetField(oConnection, "assemb", "cadsel", Cgn.ToString(), "recnum"));
									}
									else
									{
										Cnt = MBString.Str_Num_Val(MiddleMan.GetField(oConnection, "assemb", "addsel", Cgn.ToString(), "recnum"));
									}
								}
								//apply line discount value
								Cnt -= Cnt*ClnDsc/new decimal(100.0);
								// A zero or missing price leaves column 8 unchanged. A positive
								// one is written with six decimals, e.g. 180 as "180.000000".
								if (Cnt > decimal.Zero)
								{
									Grid2.set_TextMatrix(Grid2.Row, 8, Cnt.ToString("###,###,###,###.000000"));
								}
							}
							else
							{
								GridManager.Grd_Dbc(Grid2, Text3);
							}

							// Changes = -1 is set whether the row was repriced or handed to the
							// default double click, as long as the edit condition passed.
							Changes = -1;
						}
						break;
					case 27:
						if (MBString.Str_Num_Val(ServInvComb[1].Text) > new decimal(5.0) || MBString.Str_Num_Val(Text1[0].Text) == decimal.Zero)
						{
							//if there is a client in the client cell
							if (Text1[4].Text.Length > 0)
							{
								// The client number taken from Text1[4] becomes the lookup filter
								// "recnum = <client>" with WndSrc 1, and Grd_Dbc opens column 27
								// with it.
								GlobalConstants.ClnEqp = FormManager.Frm_Fst_Str(Text1[4]);
								GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
								GlobalConstants.WndSrc = 1;
								GridManager.Grd_Dbc(Grid2, Text3);
							}
							else
							{
								MBMessageBox.mbMsgBox("Reminder: A client needs to be selected before information can be entered in the invoice grid.",
								        0x00000040, GateKeeper.FullProdName);
							}
						}
						break;
					default:
						// The filter is cleared before the default double click so a column 27
						// client filter left in GlobalConstants does not apply to other columns.
						GlobalConstants.WndSql = "";
						GlobalConstants.WndSrc = 0;
						GridManager.Grd_Dbc(Grid2, Text3);
						break;
				}
			}
		}

		private void Grid2_EnterCell(Object eventSender, EventArgs eventArgs)
		{
			// The text of each cell is saved on entry. Grid2_LeaveCellSpecial compares it with the
			// text on leaving to decide whether to import.
			EntDta = Grid2.get_TextMatrix(Grid2.Row, Grid2.Col);
		}

		private void Grid2_Enter(Object eventSender, EventArgs eventArgs)
		{
			// Entering the grid switches to tab 3 unless blnDisplayingRcdNewRcd is true, and then
			// Grd_Gfc runs in both cases.
			if (blnDisplayingRcdNewRcd == false && SSTab1.SelectedIndex != 3)
			{
				SSTab1.SelectedIndex = 3;
			}
			GridManager.Grd_Gfc(Grid2);
		}

		/// <summary>
		/// F12 shows a cell's change history and stops there. F8 with a single-cell selection opens
		/// the pick list. Other keys go to Grd_Dwn, after a possible posted-invoice unlock and
		/// lookup filter setup. Delete and Ctrl+V/Ctrl+X also refresh column 2 afterwards.
		/// </summary>
		private void Grid2_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
		{
            int Cnt = 0;
			int KeyCde = (int)eventArgs.KeyCode;
			// KeyData carries its modifier flags above the low 16 bits (Shift 0x10000, Control
			// 0x20000, Alt 0x40000), so dividing gives 1 for Shift, 2 for Control, 3 for both, and
			// so on.
			int Shft = (int)eventArgs.KeyData / 0x10000;
			bool NoFnd = false;

			if (eventArgs.KeyCode == Keys.F12) //F12 is to display History
			{
				if (Grid2.CurrentCellHasChangeHistory)
				{
					// The last column of each row holds the record ID matched against the history
					// entries, and the current column's data field narrows them to this cell.
					int rIdCol = Grid2.Cols - 1;
					string cDataField = GridManager.GetFieldOfColumnNumber(Grid2, Grid2.Col);
					List<FieldChange> lstCurGridCellHistory = invoiceGridHistories.FindAll(x => x.RecordID == Grid2.get_TextMatrix(Grid2.Row, rIdCol) && x.DataField == cDataField);
					if (lstCurGridCellHistory.Count > 0) //grid cell contains change history, trigger display of row/column names in the popup history window
						RecordHistory.ShowFieldHistory(lstCurGridCellHistory, lstCurGridCellHistory[0].DataField, "Row", Grid2.Row.ToString(), this);
					// F12 on a cell with history is marked handled and returns before any other
					// processing. Without history it falls through like any other key.
					eventArgs.Handled = true;
					return;
				}
			}

            using (NorveTor.SQL.Connection oConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    if ((_serviceInvoiceToVoid == null || _serviceInvoiceToVoid.RecordNumber == decimal.Zero))
                    {
                        if (Text1[0].Text.Length > 0 && _serviceInvoiceDisplayed.Status < 4)
                        {
                            // Col == ColSel limits unlocking to a selection inside a single
                            // column. After a successful unlock Grd_Dbc starts editing the current
                            // cell.
                            if ((Grid2.Col == Grid2.ColSel) && LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCde, Shft, Text3.DataField, _userCanEditPostedRecord, _exceptionFields))
                            {
                                if (MessagedAndUnlockedForEdit(oConnection) == true)
                                {
                                    FormManager.Frm_Set_Fcs(Grid2);
                                    GridManager.Grd_Dbc(Grid2, Text3);
                                }
                            }

                        }
                    }
                }

                switch (eventArgs.KeyCode)
                {
                    // Delete, Ctrl+V and Ctrl+X set NoFnd, which clears
                    // mSuppressGridImportAssembly during Grd_Dwn and refreshes column 2
                    // afterwards.
                    case Keys.Delete:
                        NoFnd = true;
                        break;
                    case Keys.V:
                    case Keys.X:
                        if (eventArgs.Control == true)
                        {
                            NoFnd = true;
                        }
						break;
                }

                if (eventArgs.KeyCode == Keys.F4 || eventArgs.KeyCode == Keys.F5)
                {
                    // On column 27, F4 and F5 set the client filter only when a client is shown,
                    // so with no client the earlier WndSql and WndSrc stay as they were.
                    if (Grid2.Col == 27)
                    {
                        if (Text1[4].Text.Trim().Length > 0)
                        {
                            GlobalConstants.ClnEqp = FormManager.Frm_Fst_Str(Text1[4]);
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                            GlobalConstants.WndSrc = 1;
                        }
                    }
                    else
                    {
                        GlobalConstants.WndSql = "";
                        GlobalConstants.WndSrc = 0;
                    }
                }
                // F8 needs a single-cell selection and returns after Pck_Lst, so Grd_Dwn does not
                // run for it.
                if (eventArgs.KeyCode == Keys.F8 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
                {
                    Pck_Lst(oConnection);
                    return;
                }
                else
                {
                    if (NoFnd) //disable assembly import when deleting an invoice row or pasting by turning off the check flag for this situation
                    {
                        // The flag is false during Grd_Dwn only for NoFnd keys and is set back to
                        // true after every Grd_Dwn call. Grid2_LeaveCellSpecial runs its import
                        // only while the flag is false.
                        mSuppressGridImportAssembly = false;
                    }
                    GridManager.Grd_Dwn(ref Cnt, 0, ref Changes, Grid2, Text3, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[2]);
                    if (IsShowingSecurity)
                    {
                        FormManager.UpdateSecurityIndicator(Grid2);
                    }
                    mSuppressGridImportAssembly = true; //turn this back on so mouse actions to create new rows will be parsed for assemblies
                }

				if (NoFnd)
				{
					// Column 2 is redrawn with the current hide-assembly and hide-labor-parts menu
					// settings after rows were deleted, cut or pasted.
					GridManager.Grd_Arw(Grid2, 2, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked);
				}
			}
		}

		/// <summary>
		/// With no client selected, every key is swallowed, Text3 is cleared and focus moves to the
		/// client field. Otherwise a space in column 2 cycles its marker, '?' only sets the lookup
		/// filter, and other keys go to Grd_Prs.
		/// </summary>
		private void Grid2_KeyPressEvent(Object eventSender, KeyPressEventArgs eventArgs)
		{
            if (Text1[4].Text.Trim().Length == 0)
            {
                // Setting KeyChar to zero cancels the typed character.
                eventArgs.KeyChar = (char)0;
                MessageBox.Show("Reminder: A client needs to be selected before information can be entered in the invoice grid.", GateKeeper.FullProdName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Text3.Text = "";
                FormManager.Frm_Set_Fcs(Text1[4]);
            }
            else
            {
                if (eventArgs.KeyChar == ' ' && Grid2.Col == 2)
                {
                    // With a number in column 1 the space toggles "A" and "P". With a value in
                    // column 3 it cycles "" → " " → "  " → "". If the needed column is empty the
                    // cell is cleared, and "  " is always cleared.
                    switch (Grid2.get_TextMatrix(Grid2.Row, Grid2.Col))
                    {
                        case "A":
                            if (Grid2.get_TextMatrix(Grid2.Row, 1).Length > 0)
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "P");
                            }
                            else
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "");
                            }
                            break;
                        case "P":
                            if (Grid2.get_TextMatrix(Grid2.Row, 1).Length > 0)
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "A");
                            }
                            else
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "");
                            }
                            break;
                        case " ":
                            if (Grid2.get_TextMatrix(Grid2.Row, 3).Length > 0)
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "  ");
                            }
                            else
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "");
                            }
                            break;
                        case "  ":
                            Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "");
                            break;
                        default:
                            if (Grid2.get_TextMatrix(Grid2.Row, 3).Length > 0)
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, " ");
                            }
                            else
                            {
                                Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, "");
                            }
                            break;
                    }
                    GridManager.Grd_Arw(Grid2, 2, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked);
                }
                else
                {
                    // '?' is not passed on to Grd_Prs. It only prepares the lookup filter,
                    // client-limited for column 27 and cleared for other columns.
                    if (eventArgs.KeyChar == '?')
                    {
                        if (Grid2.Col == 27)
                        {
                            GlobalConstants.ClnEqp = FormManager.Frm_Fst_Str(Text1[4]);
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                            GlobalConstants.WndSrc = 1;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "";
                            GlobalConstants.WndSrc = 0;
                        }
                    }
                    else
                    {
                        // keyChar is passed by reference, so Grd_Prs may change it, and no key is
                        // processed while _isMessagingToUnlock is true.
                        int keyChar = eventArgs.KeyChar;

                        //disable keypress routine while messaging to unlock
                        if (!_isMessagingToUnlock)
                        {
                            GridManager.Grd_Prs(ref keyChar, Grid2, Text3, ref Changes, Btn_Gtx[2]);
                        }
                    }
                }
            }
		}

		/// <summary>
		/// After a cell is left, imports an assembly for a number in column 1 or a part for a
		/// number in column 3. The import runs only while redraw is on and imports are not
		/// suppressed, and only when the cell's value is above zero and either changed since entry
		/// or the selected row is blank.
		/// </summary>
		private void Grid2_LeaveCellSpecial(Object eventSender, EventArgs eventArgs)
		{
            using (NorveTor.SQL.Connection oConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Cnt = 0;
                int Mnf = 0;
                string Act = string.Empty;
                string taxDistrict = string.Empty;

                int assembliesOn = 0;
                int labPartsOn = 0;
                int manufactDetailsOn = 0;
                int CstSet = 0;
                int rowIndex = 0;

                // Row moves made here are done with Redraw off, so they do not start this import
                // again.
                if (Grid2.Redraw == true)
                {
                    if (!mSuppressGridImportAssembly)
                    {
                        // The menu states become -1 or 0, the integer flags the GridManager import
                        // routines take.
                        manufactDetailsOn = Mnu_ManufactDetails.Checked ? -1 : 0;
                        labPartsOn = Mnu_HideLaborParts.Checked ? -1 : 0;
                        assembliesOn = Mnu_HideAssembly.Checked ? -1 : 0;
                        taxDistrict = MBString.Str_Num_Val(Text1[74].Text).ToString();
                        //detect if the row will be empty, detects the last row in a paste-body grid selection, don't import assembly or part if empty
                        bool atBlankRow = (Grid2.get_TextMatrix(Grid2.RowSel, 4).Length == 0 && Grid2.get_TextMatrix(Grid2.RowSel, 6).Length == 0);

                        if ((EntDta != Grid2.get_TextMatrix(Grid2.Row, Grid2.Col) || atBlankRow)
                            && MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, Grid2.Col)) > decimal.Zero)
                        {

                            bool CoveredByServiceContract = false;

                            switch (Grid2.Col)
                            {
                                case 1:
                                    rowIndex = Grid2.Row;
                                    Mnf = Mnu_Asm_Nte.Checked ? -1 : 0;
                                    // Act pairs a grid column number with the field filled into
                                    // it, e.g. column 8 gets price and column 23 gets subact.
                                    Act = "5," + "alpnum,"
                                                 + "6," + "prtunt,"
                                                 + "7," + "labunt,"
                                                 + "8," + "price,"
                                                 + "14," + "csttyp,"
                                                 + "15," + "taxble,"
                                                 + "22," + "lgract,"
                                                 + "23," + "subact";
                                    CoveredByServiceContract = IsCoveredByServiceContract();
                                    // The tax and non-tax accounts, the tax district, and the
                                    // client base and discount are passed so GridManager can price
                                    // and account the imported rows.
                                    GridManager.Grd_Ima(oConnection, CstSet, TaxAct, NtxAct, TaxSub, NtxSub, taxDistrict, 1, assembliesOn, ClnNum, CoveredByServiceContract, Mnf, Cnt, labPartsOn, Grid2, Act, ClnBas, ClnDsc, manufactDetailsOn);
                                    Grid2.Redraw = false;
                                    // The row is restored after the import, with Redraw off during
                                    // the move, and the method returns so the column 3 check is
                                    // skipped.
                                    Grid2.Row = rowIndex;
                                    Grid2.Redraw = true;
                                    return; // exit checking for part or assembly names in other cells, just found an assembly to import
                                case 3:
                                    // The same column 3 number as the last import is skipped once
                                    // and laborPartNumber is cleared, so entering it again later
                                    // imports it again.
                                    if (laborPartNumber != Grid2.get_TextMatrix(Grid2.Row, 3))
                                    {
                                        Mnf = Mnu_Prt_Nte.Checked ? -1 : 0;
                                        Act = "4," + "prtnme,"
                                                     + "5," + "alpnum,"
                                                     + "6," + "prtunt,"
                                                     + "7," + "labunt,"
                                                     + "8," + "price,"
                                                     + "14," + "csttyp,"
                                                     + "15," + "taxble,"
                                                     + "22," + "lgract,"
                                                     + "23," + "subact,"
                                                     + "29," + "ntetxt";
                                        int returnCount = 0;
                                        GridManager.Grd_Imp(oConnection, CstSet, TaxAct, NtxAct, TaxSub, NtxSub, taxDistrict, Mnf, -1, labPartsOn, 3, Grid2, Act, ClnBas, ClnDsc, manufactDetailsOn, decimal.Zero, decimal.Zero, decimal.Zero, ref returnCount);
                                        Grid2.Redraw = false;
                                        // A non-zero returnCount means rows were imported. The
                                        // part number is remembered and the current row moves up
                                        // one.
                                        if (returnCount != 0)
                                        {
                                            laborPartNumber = Grid2.get_TextMatrix(Grid2.Row, 3);
                                            Grid2.Row = Grid2.Row - 1;
                                        }
                                        else
                                        {
                                            laborPartNumber = string.Empty;
                                        }
                                        Grid2.Redraw = true;
                                    }
                                    else
                                    {
                                        laborPartNumber = string.Empty;
                                    }
                                    break;
                            } // case 
                        }
                    }// !mSuppressGridImportAssembly
                }
            }
		}

		private void Grid2_LeaveCell(Object eventSender, EventArgs eventArgs)
		{
			// Delegates the ordinary leave-cell handling of Grid2 to GridManager.
			GridManager.Grd_Lvc(Grid2);
		}

		private void Grid2_Leave(Object eventSender, EventArgs eventArgs)
		{
			// Delegates leaving the grid to GridManager with the overlay text box and edit button.
			GridManager.Grd_Lfc(Grid2, Text3, Btn_Gtx[2]);
		}

		private void Grid2_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
		{	
			Point point = new Point(eventArgs.X, eventArgs.Y);

			// The popup menu, pop text box and popup are passed by reference so GridManager can
			// create or replace them for a right click at this point.
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[2], Grid2, Text3, this, string.Empty, ref TextPop, point, ref popup);
		}

		private void Grid2_MultiCellSelectionChanged(Object Sender, EventArgs e)
		{
            // Status bar item 1 shows the text GetTextForSumOfSelectedCells returns for the new
            // selection.
            StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
        }
	} //end of Frm11_2 class
} //end of namespace ZalriRix.MasterBuilder.Forms.Service
