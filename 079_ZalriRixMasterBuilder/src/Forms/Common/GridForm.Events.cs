/*
 * Handles the print and save menu commands of a grid-editing form, plus a few row and account
 * helpers. Printing either gathers check rows for a deposit slip, or offers to save pending edits
 * and then passes report selectors or the grid's contents to ReportPrinting through
 * GlobalConstants. Saving runs a security check, a field-type based grid validation and
 * table-specific rules chosen by TblNme. It then either writes the grid rows inside a transaction
 * or, when GlobalConstants.DlgSav is 1, hands the grid text back to the caller through
 * GlobalConstants.DlgRtn. PrntSve, Changes and DlgSav link the three steps: print sets PrntSve to
 * -1 so the save keeps the form open, and reads Changes afterwards to see whether the save
 * succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL.Common;
using static NorveTor.SQL.Constants;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.CurrencyHelpers;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.CUST;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.Forms.PY;
using ZalriRix.MasterBuilder.MiddleLayer;
using ZalriRix.MasterBuilder.ORM.BusinessRules;
using ZalriRix.MasterBuilder.Reporting;
using static ZalriRix.MasterBuilder.Reporting.CodedReports.GeneralLedger;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.ORM.BusinessRules.GeneralLedger;


namespace ZalriRix.MasterBuilder.Forms.Common {
	internal partial class GridForm {
        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            // Deposit-slip mode skips the unsaved-changes prompt and prints only from what is on
            // screen: column 1 is the check number and column 2 the amount.
            if (this.isDepositSlip)
            {
                List<CheckToDeposit> checks = new List<CheckToDeposit>();

                // Fnd_Lst is re-read on every pass, so the loop runs from row 1 up to whatever the
                // grid reports as its last row.
                for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
                {
                    decimal amount = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 2));
                    string checkNumber = Grid1.get_TextMatrix(i, 1).Trim();

                    // Rows with an amount above zero need a check number. A row with no amount but
                    // a check number is rejected. A row with neither is skipped, and so is a row
                    // with a negative amount and no number.
                    if (amount > 0)
                    {
                        if (checkNumber.Length == 0)
                        {
                            string msg = "Before you can print a deposit slip, you need to enter the check number on row " + i.ToString() + ".";

                            // Only this message is localised. The missing-amount message below
                            // keeps its wording for every edition.
                            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                msg = msg.Replace("check", "cheque");

                            MBMessageBox.mbMsgBox(msg);
                            return;
                        }

                        CheckToDeposit check = new CheckToDeposit()
                        {
                            CheckNumber = checkNumber,
                            Amount = amount
                        };

                        checks.Add(check);
                    }
                    else if (checkNumber.Length > 0) //amount == 0 and checkNumber != empty -> not valid
                    {
                        MBMessageBox.mbMsgBox("Before you can print the deposit slip, you need to enter the deposit amount on row " + i.ToString() + ".");
                        return;
                    }
                }

                GlobalConstants.RptMn1 = 1;
                GlobalConstants.RptMn2 = 10;
                GlobalConstants.RptMn3 = 0;
                // The check list reaches the report through a static field. It is set just before
                // the report form is shown and cleared once that call returns, so it holds this
                // list only while this report is produced.
                ZalriRix.MasterBuilder.Reporting.CodedReports.GeneralLedger.checksToDeposit = checks;
                FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
                ZalriRix.MasterBuilder.Reporting.CodedReports.GeneralLedger.checksToDeposit = null;
                return;
            }

			if (!Grid1.NoEditFlag) {
				// Frm_Ext_Msg is handed the Changes flag. A result of 2 abandons printing. A
				// result of 6 saves first. Any other result prints without saving.
				switch (FormManager.Frm_Ext_Msg(Changes)) {
					case 2:
						return;
					case 6:
						// PrntSve = -1 tells Mnu_Save_Click not to close the form after a
						// successful save. The save also restores the grid text from its snapshot,
						// so the print below sees the same rows.
						PrntSve = - 1;
						this.Mnu_Save_Click(Mnu_Save, eventArgs);
						PrntSve = 0;
						// Mnu_Save_Click resets Changes to 0 only after a successful write, so a
						// nonzero value here means the save failed or was stopped by validation,
						// and printing is abandoned.
						if (Changes != 0) {
							return;
						}
						break;
				}
			}
			// Pay groups print a fixed report chosen by the three selector values instead of a
			// dump of the grid.
			if (TblNme.ToLower() == "paygrp") {
				GlobalConstants.RptMn1 = 5;
				GlobalConstants.RptMn2 = 3;
				GlobalConstants.RptMn3 = 4;
				FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
				return;
			}
			// For every other table the grid's contents are copied into GlobalConstants.GridData
			// for the generic grid report.
			GridPrintIntializer prntInit = new GridPrintIntializer();
			prntInit.Init_GridPrinting(Grid1);
			GlobalConstants.GridData = prntInit.GridData;
			GlobalConstants.RptMn1 = 0;
			GlobalConstants.RptMn2 = 1;
			GlobalConstants.RptMn3 = 0;

			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, 1);
		}
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs) {
            // Forms whose toolbar has no Save button ignore this command. That includes a call
            // coming from the print path.
            if (!mbToolBar1.toolStrip_CommandButtons.Items.ContainsKey( "btnSave" ) )
            {
                return;
            }

			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				int i_objects = 0, lgrCol = 0, i = 0, actCol = 0, equCol = 0;
				decimal lgrAct;
				string tmpAct = string.Empty, tmpTyp = string.Empty;
                int servRow = 0, stCol = 0, servType = 0, srvIns = 0;
                string tmpStr = "", IDs = "";
                int valType = 0;
                bool showAvailableCheckno = false;
                bool saveFailed = false;
				MiddleMan.FldPrp fldPrp = default(MiddleMan.FldPrp);
				System.Text.StringBuilder stId = new System.Text.StringBuilder();
				stId.Append("");
				string id = "\t";
                // ResetDlgSav == -1 forces dialog-return mode. The grid is then handed back
                // through DlgRtn instead of being written to the database.
                if (ResetDlgSav == -1)
                {
                    GlobalConstants.DlgSav = 1;
                }
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;
                // Grid1.Tag holds the grid's comma-separated field list. Only the first field is
                // read here, and its properties decide which validation level (valType)
                // Dbs_Grd_Vld uses.
                IDs = Convert.ToString(Grid1.Tag);
                tmpStr = MBString.Str_Nxt_Str(1, ref IDs, ",");
                MiddleMan.Dbs_Get_Prp_New(ref tmpStr, ref fldPrp);
                if (fldPrp.FldTyp.ToUpper() != "C")
                {
                    // First six characters of the first field name, uppercased. With
                    // "grplst.srccde" it gives "GRPLST", which runs an extra level-2 validation
                    // before the level-1 one.
                    string relField = tmpStr.Substring(0, Math.Min(tmpStr.Length, 6)).ToUpper();
                    if (relField == "GRPLST")
                    {
                        #region ValidateSourceCode
                        if (DBFunctions.Dbs_Grd_Vld(Grid1, 2, false) != 0)
                        return;
                        #endregion
                        valType = 1;
                    }
                    else if (relField != "VNDCRT" && relField != "FDRPIN" && relField != "FDRPMT" && relField != "PLNRCV")
                    valType = 1;
                       
                }
                else if (tmpStr.ToUpper().StartsWith("USRLST"))
                {
                    valType = 1;
                }
                if (FormManager.Frm_Vfy_Txt(this, 0) == 0) return;
				if (DBFunctions.Dbs_Grd_Vld(Grid1,valType , false) != 0) return;
                // The delete-reference check runs only when the grid is written to the database
                // (DlgSav 0), and never for csttyp. csttyp is also the only table that skips the
                // generic write below.
                if (this.TblNme.ToLower() != "csttyp")
                {
                    if (GlobalConstants.DlgSav == 0)
                    {
                        if (GridManager.GridHasDeleteReferences(Grid1, TblNme.ToLower(), this._parentFields)) return;
                    }
                }
                // i_objects is the last used row, taken once before the table rules run. The
                // loops, the snapshot and the restore below all use it.
                i_objects = GridManager.Fnd_Lst(Grid1);
                switch (TblNme.ToLower())
				{
					// For payroll posting rows, each account's acttyp is looked up by record
					// number. Column 4 must be type 13. Column 5 must be nonzero and type 14 when
					// equipment is available. Column 6 must be type 15 or 16. The first failing
					// row stops the save and moves the cursor to the column set below.
					case "paypst":
						if (i_objects > 0) {
							i = 1;
							while (true)
							{
								lgrAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 4));
								lgrCol = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", lgrAct.ToString(),
									"recnum"));
								if (lgrCol != 13)
								{
									MBMessageBox.mbMsgBox("The Account you entered is not valid. Job Wage account needs to be in direct expense range!");
									Grid1.Row = i;
									Grid1.Col = 3;
									return;
								}

                                if (AppInit.GateKeeper.Is_Equipment_Available())
                                {
                                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5)) == 0)
                                    {
                                        MBMessageBox.mbMsgBox("Unable to save. Missing Equip/Shop Wages account on row# " + i.ToString());
                                        Grid1.Row = i;
                                        Grid1.Col = 4;
                                        return;
                                    }

   									equCol = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp",
										MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5)).ToString(), "recnum"));
									if (equCol != 14)
									{
										MBMessageBox.mbMsgBox("The Account you entered is not valid. Shop Wage account needs to be in equip/shop expense range!");
										Grid1.Row = i;
										Grid1.Col = 4;
										return;
									}
								}
								actCol = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp",
									MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 6)).ToString(), "recnum"));
								if (actCol != 15 && actCol != 16)
								{
									MBMessageBox.mbMsgBox("The Account you entered is not valid. Other Wage account needs to be in either overhead or administration expense range!");
									Grid1.Row = i;
									Grid1.Col = 5;
									return;
								}
								i = (i + 1);
								if (i > i_objects) break;
							}
						}
						break;
					// Each row's calculation number in column 1 must have a nonempty benovr value
					// in payded. An empty result means the calculation may not be used in pay
					// groups.
					case "benfit":
						i = 1;
						while (i <= GridManager.Fnd_Lst(Grid1))
						{
							tmpTyp = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 1)).ToString();
							{
								tmpAct = MiddleMan.GetField(connection, "payded", "benovr", tmpTyp, "recnum");
								if (tmpAct == "")
								{
									MBMessageBox.mbMsgBox("Unable to save. The Calculation on line " + i + " is not designated for use in paygroups!", 64);
									Grid1.Col = 1;
									Grid1.Row = i;
									return;
								}
							}
							i = (i + 1);
						}
						break;
					case "invqty":
						i = 1;
						while (i <= GridManager.Fnd_Lst(Grid1))
						{
							// A row with data in column 6, 7, 9 or 10 must also have a location
							// number in column 1. Rows that are empty in all five columns pass.
							if ((Grid1.get_TextMatrix(i, 6) != "" || Grid1.get_TextMatrix(i, 7) != "" || Grid1.get_TextMatrix(i, 9) != "" || Grid1.get_TextMatrix(i, 10) != "") && Grid1.get_TextMatrix(i, 1) == "")
							{
								MBMessageBox.mbMsgBox("Unable to save. Line " + i.ToString().Trim() + " does not have a location number!", 64);
								Grid1.Row = i;
								Grid1.Col = (short) GridManager.Fnd_Fst_Col(Grid1);
								Grid1.MakeCellVisible();
								return;
							}
							i = (i + 1);
						}
						break;
					case "csttyp":
						FormManager.Frm_Cst_Typ(Grid1);
						break;
					// Duplicate check over all rows. stId collects state codes and id collects ID
					// numbers, each followed by a tab. The IDs are wrapped in tabs on both sides,
					// so "\t12\t" does not match an existing "\t112\t". The state test searches
					// for the bare code without tab bounds.
					case "stetax":
						if (i_objects > 0)
						{
							i = 1;
							while (true)
							{
								if (stId.ToString().IndexOf(Grid1.get_TextMatrix(i, 1)) >= 0)
								{
									MBMessageBox.mbMsgBox(Grid1.get_TextMatrix(i, 1) + " is a duplicate state. States can only be listed once.");
									return;
								}
								if (id.IndexOf("\t" + Grid1.get_TextMatrix(i, 2).Trim() + "\t") >= 0)
								{
									MBMessageBox.mbMsgBox(Grid1.get_TextMatrix(i, 2) + " is a duplicate ID number.");
									return;
								}
								stId.Append(Grid1.get_TextMatrix(i, 1) + "\t");
								id = id + Grid1.get_TextMatrix(i, 2).Trim() + "\t";
								i = (i + 1);
								if (i > i_objects) break;
							}
						}
						break;
					case "srvtyp":
						if (i_objects > 0)
						{
							var actColList = new List<int>();
							var srvinCol = 0;
							int srv = 0;
							// Walks the Tag field list and records 1-based column positions: every
							// column related to lgract.recnum is an account column, and
							// srvtyp.csttyp marks the cost-type column. With Tag
							// "srvtyp.a,srvtyp.csttyp,srvtyp.lgr", where srvtyp.lgr relates to
							// lgract.recnum, actColList is {3} and srvinCol is 2.
							string srType = Grid1.Tag.ToString();
							while (srType.Length > 0)
							{
								srv = srv + 1;
								tmpStr = MBString.Str_Nxt_Stx(ref srType, ",");
								MiddleMan.Dbs_Get_Prp_New(ref tmpStr, ref fldPrp);
								if (fldPrp.RelFld.ToLower() == "lgract.recnum")
                                {
									actColList.Add(srv);
								}
								if (tmpStr == "srvtyp.csttyp")
									srvinCol = srv;
							}
							for (i = 1; i <= i_objects; i++)
							{
								foreach (var actInCol in actColList)
								{
									lgrAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, actInCol));
                                    // Dedicated controlling accounts, as listed in
                                    // LedgerProps.LgrDed, are rejected in every account column
                                    // before the cost-type rule is checked.
                                    if (IsDedicatedAccount(lgrAct))
                                    {
                                        MBMessageBox.mbMsgBox("The Account you entered is not valid. Dedicated controlling accounts are not allowed in this grid.");
                                        Grid1.Row = i;
                                        Grid1.Col = actInCol;
                                        Grid1.MakeCellVisible();
                                        return;
                                    }

									if (LedgerProps.RequireCostTypeOnExpenseAccount == 1)
									{
										// GetField returns the account's acttyp and csttyp as one
										// tab-separated string. They are split in that order with
										// Str_Nxt_Stx.
										string acctAttributes = MiddleMan.GetField(connection, "lgract", "acttyp,csttyp", lgrAct.ToString(), "recnum");
										int actType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref acctAttributes, "\t"));
										int costType = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref acctAttributes, "\t"));
										if (actType == 3 /*Job_Wages*/ || actType == 13 /*Job_Wages2*/)
										{
											int selCostType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(i, srvinCol));
											// For these account types the ledger account must
											// carry a cost type, and it must equal the cost type
											// chosen on the same row. A mismatch looks up both
											// type names so the message can show them.
											if(costType == 0)
											{
												MBMessageBox.mbMsgBox("The Account you entered is not valid. " + Grid1.get_TextMatrix(i, actInCol) + " is missing the required Cost Type assignment in 1-7 General Ledger Accounts.");
												Grid1.Row = i;
												Grid1.Col = actInCol;
												Grid1.MakeCellVisible();
												return;
											}
											else if( costType != selCostType )
											{
												string ledCostType = MiddleMan.GetField(connection, "csttyp", "typnme", costType.ToString(), "recnum");
												string selCostTypeStr = MiddleMan.GetField(connection, "csttyp", "typnme", selCostType.ToString(), "recnum");
												MBMessageBox.mbMsgBox("Unable to save. The Cost Type (" + selCostTypeStr + ") you entered needs to match the assigned cost type of the ledger account " + Grid1.get_TextMatrix(i,actInCol) + " (" + ledCostType + ").");
												Grid1.Row = i;
												Grid1.Col = srvinCol;
												Grid1.MakeCellVisible();
												return;
											}
										}
									}
								}
							}
						}
						break;
					case "inctyp":
					case "mtgtyp":
						// These two tables always take the database-write branch. DlgSav is
						// cleared here and set back to 1 after the write, through
						// showAvailableCheckno.
						if (GlobalConstants.DlgSav != 0)
						{
							GlobalConstants.DlgSav = 0;
						}
						showAvailableCheckno = true;
						break;
					case "ca_tax":
						if (!this.ValidateCanadaSalesTaxSetup(connection, i_objects))
							return;
						break;
					case "srvgeo":
						// When columns 1 and 2 are filled and column 3 is empty, column 3 gets the
						// fixed value "255|0|0|0" before saving.
						for (int k = 1; k <= i_objects; k++)
						{
							if (!string.IsNullOrEmpty(Grid1.get_TextMatrix(k, 1))
								&& !string.IsNullOrEmpty(Grid1.get_TextMatrix(k, 2))
								&& string.IsNullOrEmpty(Grid1.get_TextMatrix(k, 3)))
							{
								Grid1.set_TextMatrix(k, 3, "255|0|0|0");
							}
						}
						break;
					case "grplst":
						if (!this.ValidateGLSourceSecurity(connection, i_objects))
							return;
						break;
				}
                // DlgSav picks the outcome: 0 writes the rows to the database and 1 returns the
                // grid text to the caller. Any other value changes nothing and leaves Changes
                // untouched.
                switch (GlobalConstants.DlgSav)
				{
					case 0:
                        if (this.TblNme.ToLower() == "srvloc")
                        {
                            // For srvloc the field list gets linnum in front of the grid's fields.
                            // Replace collapses the doubled comma when Tag starts with one, so
                            // ",a" becomes "srvloc.linnum,a".
                            FldStr = ("srvloc.linnum," + this.Grid1.Tag.ToString()).Replace(",,", ",");
                        }

						// Blank rows are only removed for tables without a "<table>.linnum" field.
						// Tables with line numbers keep every row.
						if (TblNme.ToLower() != "csttyp")
						{
							string fldList = MiddleMan.GetFieldList(TblNme, true).ToLower();
							bool containsLineNbr = fldList.Contains(TblNme.ToLower() + ".linnum");
							if( !containsLineNbr )
							{
								this.RemoveBlankRows(TblNme);
							}

							using(NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
							{
								string TempString = string.Empty;
								if (TblNme.ToLower() != "srvloc")
								{
									// TempString is a snapshot of rows 1..i_objects taken before
									// saving. It is written back to the grid after a failure, or
									// after a successful save started from printing, so the grid
									// shows the text it had before the save.
									TempString = GridManager.Grd_Get(Grid1, 1, i_objects, 0, Grid1.Cols - 1);
								}

								try
								{
									using(NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
									{
										if (TblNme.ToLower() != "srvloc")
										{
											DBFunctions.SaveGridForm(transaction, TblNme, Grid1, TempString, _parentFields);													
										}
										else
										{
											DBFunctions.SaveGrid_NoLineNumber(transaction, TblNme, Grid1, _parentFields, string.Empty);
										}
										// Commit runs inside the try, so a failure while
										// committing is caught too and handled like a write
										// failure.
										transaction.Commit();

										if (TblNme.ToLower() != "srvloc" && PrntSve == -1)
										{
											GridManager.Grd_Put(Grid1, 1, i_objects, 1, Grid1.Cols - 1, TempString);
										}
									}
								}
								catch (NorveTor.SQL.Exceptions.SQLException sqlException)
								{
									// Database errors and other exceptions are handled alike: show
									// the message, mark the save as failed and restore the
									// snapshot. Because Changes stays nonzero, a print that called
									// this save is abandoned.
									MessageStrings.ShowSQLErrorMessage(sqlException.Message);
									saveFailed = true;

									if (TblNme.ToLower() != "srvloc")
									{
										GridManager.Grd_Put(Grid1, 1, i_objects, 1, Grid1.Cols - 1, TempString);
									}
								}
								catch (Exception ex)
								{
									MBMessageBox.mbMsgBox(ex.Message);
									saveFailed = true;
									if (TblNme.ToLower() != "srvloc")
									{
										GridManager.Grd_Put(Grid1, 1, i_objects, 1, Grid1.Cols - 1, TempString);
									}
								}
							}
						}

						if (showAvailableCheckno)
						{
							GlobalConstants.DlgSav = 1;
						}

						// On failure the method returns before Changes is cleared, so the form
						// stays open with its unsaved state.
						if (saveFailed)
						{
							return;
						}

						Changes = 0;

                        // A copy-user save clears its flag and returns without closing the form.
                        if (mblnCopyUserSave)
                        {
                            mblnCopyUserSave = false;
                            return;
                        }

						// PrntSve is 0 unless the save was started from Mnu_Print_Click, so a
						// normal save closes the form through its Exit handler.
						if (PrntSve == 0)
						{							
							Mnu_Exit_Click(Mnu_Exit, eventArgs);
						}
						break;
					case 1://just refresh
						if (i_objects > 0)
						{
							// For referrals, the grid is searched for the value of row 0, column
							// 1. A match means a row refers to itself, and servRow gives that line
							// number.
							if (TblNme.ToLower() == "referl")
							{
								string relTest = GridManager.Grd_Get(Grid1, 1, 0, 1, 1);
								GridManager.Grd_Sch(2, ref servRow, relTest, ChkRef);
								if (servRow > 0)
								{
									MBMessageBox.mbMsgBox("Unable to save. Referral by oneself is not allowed. See line# " + servRow.ToString());
									return;
								}
							}

                            // stCol, servType and srvIns are still 0 at this point, so these are
                            // the bounds passed to Grd_Get. The result is handed back to the
                            // caller in DlgRtn, or an empty string when the grid has no rows.
                            GlobalConstants.DlgRtn = GridManager.Grd_Get(Grid1, stCol, i_objects, servType, srvIns);
                        }
						else
						{

                            GlobalConstants.DlgRtn = "";
						}

						Changes = 0;

						// Dialog mode is switched off after one use and SavGrdStr is set to -1
						// before the form closes.
						GlobalConstants.DlgSav = 0;
						GlobalConstants.SavGrdStr = - 1;
						if (PrntSve == 0)
						{
							Mnu_Exit_Click(Mnu_Exit, eventArgs);
						}
						break;
				}
			}
		}

        private void RemoveBlankRows(string table)
        {
            // Only remove blank rows when the grid has an id column.
            string gridFieldList = this.Grid1.Tag.ToString();
            // Blank-row removal relies on a "<table>._idnum" entry in the Tag field list. When
            // Str_Ins_Col finds none (0 or less), no rows are removed.
            int lineNumberCol = MBString.Str_Ins_Col(gridFieldList, table.ToLower() + "._idnum", ",");
            if (lineNumberCol > 0)
            {
                this.RemoveBlankRows(lineNumberCol);
            }
        }

        /// <summary>
        /// A row counts as blank when every cell from column 1 up to the one before idColumn is
        /// empty. Cells from idColumn on are ignored.
        /// </summary>
        private void RemoveBlankRows(int idColumn)
        {
            string[] columnData = null;

            for (int i = 1; i <= GridManager.Fnd_Lst(this.Grid1); i++)
            {
                // A new array the width of the grid is filled with row i's cell text by Grd_Gtl.
                // Column 0 is never checked.
                columnData = new string[this.Grid1.Cols];
                GridManager.Grd_Gtl(this.Grid1, i, columnData);

                // If no data found on this row before the idColumn, then remove the entire row.
                bool found = true;
                for (int j = 1; j < idColumn; j++)
                {
                    if (columnData[j].Length > 0)
                    {
                        found = false;
                        break;
                    }
                }

                if (found)
                {
                    int num1 = 0, num2 = 0;

                    // Selects the whole row from column 1 to the last column, so Grd_Cut removes
                    // its contents.
                    this.Grid1.Row = i;
                    this.Grid1.RowSel = i;
                    this.Grid1.Col = 1;
                    this.Grid1.ColSel = this.Grid1.Cols - 1;
                    GridManager.Grd_Cut(this.Grid1, ref num1, ref num2, true);

                    // Recurse, just in case we removed the last row shifting the previous
                    // rows up into this area.
                    this.RemoveBlankRows(idColumn);
                }
            }
        }

        /// <summary>
        /// Builds one record and adds it through AddNewParentRecord inside the caller's
        /// transaction. With an empty date, the date and times come from columns 1-3, type from 4,
        /// employee from 5, and the client from the argument. With a date, each field moves one
        /// column left and the client comes from column 5. Column 6 always holds the note text. The
        /// returned line number is not used.
        /// </summary>
        private void SaveCalNteRecord(NorveTor.SQL.Transaction transaction, int row, string date, string client)
        {
            List<RecordDataInfo> fields = new List<RecordDataInfo>();

            if (string.IsNullOrEmpty(date)) 
            {
                fields.Add(new RecordDataInfo("caldte", Grid1.get_TextMatrix(row, 1)));
                fields.Add(new RecordDataInfo("caltim", Grid1.get_TextMatrix(row, 2)));
                fields.Add(new RecordDataInfo("endtim", Grid1.get_TextMatrix(row, 3)));
                fields.Add(new RecordDataInfo("apttyp", Grid1.get_TextMatrix(row, 4)));
                fields.Add(new RecordDataInfo("empnum", Grid1.get_TextMatrix(row, 5)));
                fields.Add(new RecordDataInfo("clnnum", client));
            }
            else
            {
                fields.Add(new RecordDataInfo("caldte", date));
                fields.Add(new RecordDataInfo("caltim", Grid1.get_TextMatrix(row, 1)));
                fields.Add(new RecordDataInfo("endtim", Grid1.get_TextMatrix(row, 2)));
                fields.Add(new RecordDataInfo("apttyp", Grid1.get_TextMatrix(row, 3)));
                fields.Add(new RecordDataInfo("empnum", Grid1.get_TextMatrix(row, 4)));
                fields.Add(new RecordDataInfo("clnnum", Grid1.get_TextMatrix(row, 5)));
            }

            fields.Add(new RecordDataInfo("caltxt", Grid1.get_TextMatrix(row, 6)));

            string linNum;
            MiddleMan.AddNewParentRecord(transaction, TblNme, fields, out linNum);
        }

        private string FindClientNumber(string QryStr)
        {
            // Takes the text after "clnnum =" plus one space, up to the next space. For "clnnum =
            // 42 order by" idx is 9 and endIdx is 11, giving "42". A space must follow the number.
            int idx = QryStr.IndexOf("clnnum =") + 9;
            int endIdx = QryStr.IndexOf(" ", idx);

            string clientNumber = QryStr.Substring(idx, endIdx - idx);

            return clientNumber;
        }

        private bool IsDedicatedAccount(decimal accountToTest)
        {
            // Zero and negative account numbers are never treated as dedicated. Others are
            // compared with the eight entries LgrDed[0] to LgrDed[7].
            if (accountToTest > 0)
            {
                for (int j = 0; j <= 7; j++)
                {
                    if (accountToTest == LedgerProps.LgrDed[j])
                    {
                        return true;
                    }
                }
            }

            return false;
        }

	}

}
