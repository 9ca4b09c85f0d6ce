/*
 * Handles the credit card receipt import grid (Grid1), where each row is either a bank feed
 * transaction, identified by a hash in column 22, or a manually imported line. Adding a detailed
 * receipt checks the row's issuer account and its charge and credit amounts, then opens Frm4_7_3
 * with the row's values; when that dialog returns OK, the row is cut from the grid. Removing a
 * bank feed row also deletes its bnktrn record and its entry in the bankFeedsTransactions list.
 * The Btn_Grd buttons set or clear the "Include" text in column 3 and redraw its check pictures.
 * The handlers share Grid1, the Changes flag, the edit box Text2 and bankFeedsTransactions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.AP
{

	internal partial class Frm4_7_7 : VbxForm
	{

		private void btn_AddDetailedReceipt_Click(System.Object sender, System.EventArgs e)
		{
			Grid1.HighlightRow_Special();
			//verify that the user set the card issuer account in the dropdown
			if (MBString.Str_Num_Val(cmbCardIssuer.Text) == 0)
			{
				// Str_Num_Val of the combo text gives 0 when no issuer account number is selected,
				// so nothing is saved until the user picks one.
				MBMessageBox.mbMsgBox("Unable to save. You need to select a Card Issuer Account before saving the receipt.");
				FormManager.Frm_Set_Fcs(cmbCardIssuer);
				return;
			}

			decimal Debit;
			decimal Credit;
			decimal ManualCardAmount = 0m;
			// Column 7 holds the charge amount and column 8 the credit amount of the current row.
			Debit = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7));
			Credit = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 8));
			// A row with both amounts set is rejected and focus goes to its charge cell.
			if (Debit != 0 && Credit != 0)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Line " + Grid1.Row + " can have an entry in the Charge Amount column or the Credit Amount column, but not in both columns.");
				SetFocusToGridError(Grid1.Row, 7);
				return;
			}
			// The sign of ManualCardAmount tells a charge from a credit: a charge of 25 gives 25
			// and a credit of 10 gives -10. With both empty it stays 0.
			if (Debit != 0 || Credit != 0)
			{
				if (Debit != 0)
				{
					ManualCardAmount = Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7)));
				}
				else
				{
					ManualCardAmount = -1 * Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 8)));
				}
			}

			// An enabled Btn_DisplayItems selects the bank feed path. In that path nothing happens
			// when the row has no hash or the hash is not in bankFeedsTransactions.
			if (Btn_DisplayItems.Enabled)
			{
				// if the line has a transaction hash then is a bank feed transaction to be imported from the Sage Credit Card Bank feed imports table
				//else is a manual import
				string trnHash = Grid1.get_TextMatrix(Grid1.Row, 22);
				if (trnHash.Length > 0)
				{
					var rt = bankFeedsTransactions.FindIndex(a => a.TransactionHash == trnHash);
					if (rt > -1)
					{
						//show the Add detailed receipt dialog
						using (Frm4_7_3 oFrm = new Frm4_7_3())
						{
							// On the bank feed path the issuer account comes from the combo, while
							// the manual path reads it from grid column 1. ManualCardAmount is not
							// passed here, because the dialog receives the matched bank feed
							// transaction instead.
							oFrm._AddTranIssuerAccount = MBString.Str_Num_Val(cmbCardIssuer.Text);
							oFrm._AddTranCardAccount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2));
							oFrm.bankFeedsTransaction = bankFeedsTransactions[rt];
							oFrm._AddTranTransactionNumber = Grid1.get_TextMatrix(Grid1.Row, 4);
							oFrm._AddTranDescription = Grid1.get_TextMatrix(Grid1.Row, 5);
							oFrm._AddTranPayee = Grid1.get_TextMatrix(Grid1.Row, 6);
							oFrm._AddTranManualPostedDate = Grid1.get_TextMatrix(Grid1.Row, 9);
							oFrm._AddTranNotes = Grid1.get_TextMatrix(Grid1.Row, 10);
							oFrm._AddTranJob = Grid1.get_TextMatrix(Grid1.Row, 14);
							oFrm._AddTranPhase = Grid1.get_TextMatrix(Grid1.Row, 15);
							oFrm._AddTranGLAccount = Grid1.get_TextMatrix(Grid1.Row, 11);
							oFrm._AddTranSubAccount = Grid1.get_TextMatrix(Grid1.Row, 12);
							oFrm._AddTranTaxCode = Grid1.get_TextMatrix(Grid1.Row, 13);
							oFrm._AddTranWorkOrder = Grid1.get_TextMatrix(Grid1.Row, 16);
							oFrm._AddTranJobCostCode = Grid1.get_TextMatrix(Grid1.Row, 17);
							oFrm._AddTranJobCostType = Grid1.get_TextMatrix(Grid1.Row, 18);
							oFrm._AddTranEquipment = Grid1.get_TextMatrix(Grid1.Row, 19);
							oFrm._AddTranEqpCostCode = Grid1.get_TextMatrix(Grid1.Row, 20);
							oFrm._AddTranEqpCostType = Grid1.get_TextMatrix(Grid1.Row, 21);
							oFrm._AddTranTransactionHash = Grid1.get_TextMatrix(Grid1.Row, 22);
							oFrm.ShowDialog();
							// The row is cut from the grid only when the dialog closes with OK. A
							// cancelled dialog leaves the row in place.
							if (oFrm.DialogResult == DialogResult.OK)
							{
								RemoveJustAddedDetailReceiptFromGrid(false); // this method removes from the 4-7-7 grid the line that was just added/saved in the Payables receipt in the 4-7-3 form
							}
						}
					}
				}

			}
			else
			{
				//show the Add detailed receipt dialog from a manual import
				using (Frm4_7_3 oFrm = new Frm4_7_3())
				{
					// With bankFeedsTransaction null and IsManualImportCreditCardReceipt true,
					// Frm4_7_3 gets the signed amount worked out above.
					oFrm._AddTranIssuerAccount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1));
					oFrm._AddTranCardAccount = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2));
					oFrm.bankFeedsTransaction = null;
					oFrm._AddTranTransactionNumber = Grid1.get_TextMatrix(Grid1.Row, 4);
					oFrm._AddTranDescription = Grid1.get_TextMatrix(Grid1.Row, 5);
					oFrm._AddTranPayee = Grid1.get_TextMatrix(Grid1.Row, 6);
					oFrm._AddTranManualCardAmount = ManualCardAmount;
					oFrm._AddTranManualPostedDate = Grid1.get_TextMatrix(Grid1.Row, 9);
					oFrm._AddTranNotes = Grid1.get_TextMatrix(Grid1.Row, 10);
					oFrm._AddTranJob = Grid1.get_TextMatrix(Grid1.Row, 14);
					oFrm._AddTranPhase = Grid1.get_TextMatrix(Grid1.Row, 15);
					oFrm._AddTranGLAccount = Grid1.get_TextMatrix(Grid1.Row, 11);
					oFrm._AddTranSubAccount = Grid1.get_TextMatrix(Grid1.Row, 12);
					oFrm._AddTranTaxCode = Grid1.get_TextMatrix(Grid1.Row, 13);
					oFrm._AddTranWorkOrder = Grid1.get_TextMatrix(Grid1.Row, 16);
					oFrm._AddTranJobCostCode = Grid1.get_TextMatrix(Grid1.Row, 17);
					oFrm._AddTranJobCostType = Grid1.get_TextMatrix(Grid1.Row, 18);
					oFrm._AddTranEquipment = Grid1.get_TextMatrix(Grid1.Row, 19);
					oFrm._AddTranEqpCostCode = Grid1.get_TextMatrix(Grid1.Row, 20);
					oFrm._AddTranEqpCostType = Grid1.get_TextMatrix(Grid1.Row, 21);
					oFrm.IsManualImportCreditCardReceipt = true;
					oFrm.ShowDialog();
					if (oFrm.DialogResult == DialogResult.OK)
					{
						RemoveJustAddedDetailReceiptFromGrid(true); // this method removes from the 4-7-7 grid the line that was just added/saved in the Payables receipt in the 4-7-3 form
					}
				}
			}
		}
		/// <summary>
		/// Clears the edit pattern, selects the current row from the first visible column to the
		/// last column, and cuts it with Grd_Cut. The edit pattern is restored only for bank feed
		/// rows; for manual receipts it stays at the empty string set first. The edit box then
		/// moves to column 1 of the new current row.
		/// </summary>
		private void RemoveJustAddedDetailReceiptFromGrid(bool isManualCreditCardreceipt)
		{
			int ReturnStatus = 0;

			GridManager.Grd_Set_Edt(Grid1, "");
			Grid1.Col = Grid1.FirstVisibleColumn;
			Grid1.RowSel = Grid1.Row;
			// Cols - 1 is the last column index, so the selection covers the whole row.
			Grid1.ColSel = Grid1.Cols - 1;
			GridManager.Grd_Cut(Grid1, ref Changes, ref ReturnStatus, true);

			if (!isManualCreditCardreceipt)
			{
				string EditPatternCols = "mscfld.crdsub,mscfld.ccdinc,mscfld.ccdtrn,mscfld.ccddsc,mscfld.payee_,mscfld.ccdchg,";
				EditPatternCols += "mscfld.ccdcrd,mscfld.pstdte,mscfld.ccdnte,mscfld.ccdact,mscfld.ccdsub,mscfld.ccdtxc,mscfld.ccdjob,";
				EditPatternCols += "mscfld.ccdphs,mscfld.ccdwrk,mscfld.ccjcde,mscfld.ccjtyp,mscfld.ccdeqp,mscfld.ccecde,mscfld.ccetyp";
				GridManager.Grd_Set_Edt(Grid1, EditPatternCols);
			}
			Grid1.ClearMultiSelect();
			Grid1.Col = 1;
			// Grt_Mve_Pos places Text2 over the current cell, and the next line copies that cell's
			// text into it so the edit box matches the row that is now current.
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			Text2.Text = Grid1.Text;
		}
		private void ConfigureForm()
		{

			// Column 1 (issuer account) and column 22 (hash) are hidden by setting their width to
			// 0 and recording "-1" in the grid view through Grd_View_Upd, unless the QA flag asks
			// to show hidden columns.
			if (!GlobalConstants.gblnQAShowHiddenColumns)
			{
				//Issuer GL Account
				Grid1.set_ColWidth(1, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 1.ToString(), "-1");
				//Bank Feed Transaction Hash	
				Grid1.set_ColWidth(22, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 22.ToString(), "-1");
			}

			//Contractor does not have job costing so hide the Job Cost code
			if (GateKeeper.GetProductEdition() == ProductEdition.Contractor)
			{
				//Job Cost Code
				Grid1.set_ColWidth(13, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 13.ToString(), "-1");
			}

			// The work order column 16 is hidden when Is_Service_Available returns false.
			if (!GateKeeper.Is_Service_Available())
			{
				//Workorder
				Grid1.set_ColWidth(16, 0);
				Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, 16.ToString(), "-1");
			}

		}

		/// <summary>
		/// Any row without a hash is cut from the grid at once. A bank feed row is cut only after
		/// the user answers Yes and no SQLException is raised.
		/// </summary>
		private void btnRemove_Click(System.Object sender, System.EventArgs e)
		{
			bool proceed = true;
			Grid1.HighlightRow_Special();

			//check if it's a bank feed line
			string trnHash = Grid1.get_TextMatrix(Grid1.Row, 22);
			if (trnHash.Length > 0)
			{
				//if it's bank feed line verify that the user does not want to delete
				if (MBMessageBox.mbMsgBox("Warning: If you remove this Bank Feed transaction, it will not be available to import into " + GateKeeper.FullProdName + " or 4-7-5 Credit Card Reconciliation in the future." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to remove this bank feed transaction?", MBMessageBox.MsgBoxButton.YesNo) == MBMessageBox.MsgBoxResult.Yes)
				{
					//verify that the user want to delete so delete the transaction
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						try
						{
							using (Transaction databasetransaction = connection.BeginTransaction())
							{
								Dictionary<String, String> fieldnameSearchPairs = new Dictionary<string, string>();
								fieldnameSearchPairs.Add("trnhsh", trnHash);
								// The bnktrn row is matched on its trnhsh field, and the
								// transaction is committed only when Dbs_Del_Rcd returns true. The
								// list entry below is removed whenever no exception occurs, even
								// if the delete returned false.
								if (DBFunctions.Dbs_Del_Rcd(databasetransaction, "bnktrn", fieldnameSearchPairs, -1) == true)
								{
									databasetransaction.Commit();
								}
								var tTransaction = bankFeedsTransactions.FindIndex(a => a.TransactionHash == trnHash);
								if (tTransaction > -1)
								{
									bankFeedsTransactions.Remove(bankFeedsTransactions[tTransaction]);
								}
							}

						}
						catch (SQLException SQLEx)
						{
							// The SQL error is shown and proceed is set to false, so a failed
							// delete leaves the grid row in place.
							MessageStrings.ShowSQLErrorMessage(SQLEx.Message);
							proceed = false;
						}
					}
				}
				else
				{
					proceed = false;
				}
			}
			if (proceed)
			{
				//This message is for the row that is going to be removed from the grid
				int ReturnStatus = 0;
				GridManager.Grd_Set_Edt(Grid1, "");
				Grid1.Col = Grid1.FirstVisibleColumn;
				Grid1.ColSel = Grid1.Cols - 1;
				Grid1.RowSel = Grid1.Row;
				// Grd_Cut receives false here, where RemoveJustAddedDetailReceiptFromGrid passes
				// true.
				GridManager.Grd_Cut(Grid1, ref Changes, ref ReturnStatus, false);
				string EditPatternCols = "mscfld.crdsub,mscfld.ccdinc,mscfld.ccdtrn,mscfld.ccddsc,mscfld.payee_,mscfld.ccdchg,";
				EditPatternCols += "mscfld.ccdcrd,mscfld.pstdte,mscfld.ccdnte,mscfld.ccdact,mscfld.ccdsub,mscfld.ccdtxc,mscfld.ccdjob,";
				EditPatternCols += "mscfld.ccdphs,mscfld.ccdwrk,mscfld.ccjcde,mscfld.ccjtyp,mscfld.ccdeqp,mscfld.ccecde,mscfld.ccetyp";
				GridManager.Grd_Set_Edt(Grid1, EditPatternCols);
				Grid1.ClearMultiSelect();
				Grid1.Col = 1;
				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
				Text2.Text = Grid1.Text;
			}

		}

		/// <summary>
		/// Works on the selected rows from Grid1.Row through RowSel, with the end limited to the
		/// row count from Fnd_Lst. For example, with rows 3 to 5 selected and 4 rows, only rows 3
		/// and 4 change.
		/// </summary>
		private void Btn_Grd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int I = 0;
			int J = 0;
			int NumRows = 0;

			NumRows = GridManager.Fnd_Lst(Grid1);
			if (NumRows > 0)
			{
				J = Grid1.RowSel;
				if (J > NumRows)
				{
					J = NumRows;
				}

				I = Grid1.Row;

				// Each selected row with an empty issuer cell first receives the combo's text, so
				// the include test below can succeed for it.
				for (; I <= J; I++)
				{
					if (string.IsNullOrEmpty(Grid1.get_TextMatrix(I, 1)))
					{
						Grid1.set_TextMatrix(I, 1, cmbCardIssuer.Text);
					}
				}

				I = Grid1.Row;

				//Clear or set flag for every row in the selected range.
				for (; I <= J; I++)
				{

					//Update the multi selected rows to handle the Exclude Button
					if (Array.IndexOf(Btn_Grd, eventSender) == 13)
					{
						if (Grid1.get_TextMatrix(I, 3).Length > 0)
						{
							Changes = -1;
						}
						Grid1.set_TextMatrix(I, 3, "");
					}
					else
					{
						if (Grid1.get_TextMatrix(I, 3) != "Include")
						{
							Changes = -1;
						}
						bool includeItem = false;
						decimal CCIssuerGLAccount = MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 1));
						decimal CreditGLAccount = MBString.Str_Num_Val(Grid1.get_TextMatrix(I, 2));
						// A row becomes "Include" only when both the issuer account in column 1
						// and the account in column 2 parse to values above 0. Changes is set to
						// -1 whenever the cell did not already read "Include", even if the row
						// fails this test.
						includeItem = CCIssuerGLAccount > 0 && CreditGLAccount > 0;

						if (includeItem)
						{
							Grid1.set_TextMatrix(I, 3, "Include");
						}

					}

				}

				SetGridCheckMark(3, Grid1.Row, J);

				// After the update the cursor moves to the row below the range, scrolling if
				// needed. On the last row (J equal to NumRows) it stays where it is.
				if ((J + 1) < (NumRows + 1))
				{
					Grid1.Row = J + 1;
					if (!Grid1.get_RowIsVisible(J + 1))
					{
						Grid1.MakeCellVisible();
					}
				}

			}

		}
		/// <summary>
		/// Draws the GridCheck picture in column Col for each row from firstRow to lastRow whose
		/// text is "Include", and erases the picture for every other row. TopRow, RowSel and ColSel
		/// are saved first, with redraw turned off during the loop. After the loop they are put
		/// back, and Row is set to the saved RowSel. Exceptions are logged, not rethrown.
		/// </summary>
		private void SetGridCheckMark(int Col, int firstRow, int lastRow)
		{
			string Txt = string.Empty;
			int I = 0;
			int SaveTopRow = 0;
			int SaveRow = 0;
			int SaveCol = 0;

			try
			{

				//' We don't want the screen "flickering" so we're going to turn off redraws
				SaveTopRow = Grid1.TopRow;
				SaveRow = Convert.ToInt32(Grid1.RowSel);
				SaveCol = Convert.ToInt32(Grid1.ColSel);
				Grid1.Redraw = false;

				//' This code was added because setting up the picture causes the column width
				//' to be 0 on items that don't display columns.
				if (Grid1.get_ColWidth(Col) > 0 && Grid1.get_ColWidth(Col) < 17)
				{
					Grid1.set_ColWidth(Col, 17);
				}

				for (I = firstRow; I <= lastRow; I++) //Don't just loop through the selected rows.
				{

					Grid1.ColSel = Grid1.Cols - 1;
					Txt = Grid1.get_TextMatrix(I, Col);

					if (Grid1.get_TextMatrix(I, Col) == "Include")
					{
						Grid1.SetCellPicture(ZalriRix.MasterBuilder.Properties.Resources.GridCheck, I, Col, true);

					}
					else
					{
						// Need to "Erase" the graphic Cell
						Grid1.SetCellPicture(null, I, Col);

					}

				}

				//' Restore the grid like it was and turn redraws back on
				Grid1.RowSel = SaveRow;
				Grid1.Row = SaveRow;
				Grid1.ColSel = SaveCol;
				Grid1.TopRow = SaveTopRow;
				Grid1.Redraw = true;

			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
			}

		}
		/// <summary>
		/// Opens a transaction on the given connection, runs the Transaction overload with the same
		/// arguments, and commits before returning its result. The over-budget and no-budget
		/// dictionaries are passed by ref, so entries added by the inner call reach the caller.
		/// </summary>
		private bool CCImportJobCostBudgetVerification(Connection connection, bool showWarningMessage, int row, decimal job, decimal phase, decimal costCode, decimal costType, decimal costAmount, bool verifyCostCodes, decimal jobCostLedgerRef, ref Dictionary<int, string> jobCostOverBudgetList, ref Dictionary<int, string> jobCostNoBudgetList)
		{
			bool isCostWithinBudget = false;
			using (Transaction databasetransaction = connection.BeginTransaction())
			{
				isCostWithinBudget = CCImportJobCostBudgetVerification(databasetransaction, showWarningMessage, row, job, phase, costCode, costType, costAmount, verifyCostCodes, jobCostLedgerRef, ref jobCostOverBudgetList, ref jobCostNoBudgetList);
				databasetransaction.Commit();

			}
			return isCostWithinBudget;
		}

	}
}
