/*
 * Handles the Save command of the payroll record form. It checks the header, the timecard grid
 * (Grid1) and the calculations grid (Grid2), then writes the record inside database transactions.
 * Mnu_Save_Click runs its checks in a fixed order: permission, security, status unchanged since
 * recall, check date year, field and grid verification, custom fields, per diem and state sick
 * hours, line order and work orders, per-line pay type rules, and budgets. It returns at the first
 * failure, often after moving the focus to the control at fault. Existing records are saved by
 * status (payTot) and new records by record type (rotNum), each branch on its own connection and
 * transaction, while the outer connection serves lookups. Record types 3, 4 and 6 are then posted
 * by PostPayrollRecord in a separate transaction, and a successful save resets the form through
 * Mnu_New_Click.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.StandardModules;
using System;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.UIManagement;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using static ZalriRix.StringUtilities.MBString;


namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_2 : VbxForm
	{
		/// <summary>
		/// Each check below can end the save by returning, and nothing is written until one of the
		/// switch branches near the end opens its save transaction.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// When canEditOrVoid is false the method returns before it opens any connection or
			// shows any message.
			if (!canEditOrVoid)
			{
				return;
			}
			// This connection serves only the lookups and validation reads. Every branch that
			// writes opens its own connection and transaction further down.
			using (NorveTor.SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection())
			{

				decimal calcTotal = 0M;
				string calcList = string.Empty;
				System.Text.StringBuilder rsCodeComparison = new System.Text.StringBuilder();
				rsCodeComparison.Append(string.Empty);

				string cstCodeDsc = string.Empty;
				string jobPhsName = string.Empty;
				string jobDsc = string.Empty;
				string sqlItems = string.Empty;
				string fieldList = string.Empty;
				decimal chgBdgPrc = 0M;
				decimal bdgPrc = 0M;
				int outWIP = 0;
				decimal pcsNum = 0M;
				decimal pcsRte = 0M;
				decimal labHrs = 0M;
				decimal payRate = 0M;
				decimal costCde = 0M;
				decimal phsNum = 0M;
				decimal eqpNum = 0M;
				decimal jobRecNum = 0M;
				decimal tstWrk = 0M;
				int lastRow = 0;
				string cLin_Pcs = string.Empty;
				string cLin = string.Empty;
				int payTot = 0;
				int rotNum = 0;
				int I = 0;
				decimal perDms = 0M;
				string rec2Save = string.Empty;
				ClcAry[] curResDat = default(ClcAry[]); //Current Calculation Result Array
				// Holds the padded, upper-cased names of work orders already checked for status,
				// so each distinct work order costs at most one query and one prompt per save.
				List<string> workOrdersWithCheckDone = new List<string>() { };

				//  Perform Security Check
				if (UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{
					return;
				}


				// Text1[0] holds the payroll record number, and zero means a new record. perDms
				// keeps this first value because SavedRec can replace curPayRecNum through its ref
				// parameter when it inserts.
				decimal curPayRecNum = Str_Num_Val(Text1[0].Text);
				perDms = curPayRecNum;
				// rotNum is the record type from the combo and payTot is the status from
				// Text1[40]. Together they choose the save branch at the end.
				rotNum = (int)Str_Num_Val(PayRecCmb[0].Text);
				payTot = (int)Str_Num_Val(Text1[40].Text);
				if (curPayRecNum > 0)  // If this is an existing record
				{
					//validate that we're not messing up our allocations by double saving a record not designed for repeat allocations.
					Dictionary<string, decimal> keyFields = new Dictionary<string, decimal>();
					// The status on the form is compared with the stored payrec row for this
					// record number. If they differ, the save is refused and Changes is cleared
					// before returning.
					keyFields.Add("status", Str_Num_Val(Text1[40].Text));
					if (MiddleMan.FieldValueHasChanged(con, keyFields, "payrec", curPayRecNum))
					{
						MBMessageBox.mbMsgBox("Unable to save. The Status of this record has been changed. You need to first recall this record to make any changes.");
						Changes = 0;
						return;
					}

				}
				// mblnCheckDateValidationMessageDisplayed ensures the invalid date message is only displayed once per session.
				if (payTot <= 3 || curPayRecNum == 0)
				{
					bool checkYearChanged;
					// This runs only while the once-per-session flag is unset, and
					// Verify_CheckDate_Year may set that flag through its ref argument. A true
					// result puts the focus on the check date box Text1[5] and stops the save.
					if (!mblnCheckDateValidationMessageDisplayed && DBPayrollFunctions.Verify_CheckDate_Year(Text1[5].Text, CurrentPayrollYear, true, ref mblnCheckDateValidationMessageDisplayed, out checkYearChanged))
					{
						FormManager.Frm_Set_Fcs(Text1[5]);
						return;
					}
				}
				if (curPayRecNum > 0)
				{
					// For an existing record with status 2 or 3, moving the check date into
					// another year needs confirmation through WarnCheckDateChangedToDifferentYear.
					// If CheckYearChangedWarningAccepted stays false, the save stops.
					if (payTot == 2 || payTot == 3)
					{
						if (IsCheckDateChangedToDifferentYear())
						{
							WarnCheckDateChangedToDifferentYear(true);
							if (!CheckYearChangedWarningAccepted)
							{
								return;
							}
						}
					}
				}
				// Both grids are recalculated before any of the checks below read them.
				Clc_Grid1();
				Clc_Grid2();

				// Text1[18] is captured before verification and written back once verification
				// passes, so the user's entry replaces whatever verification left in that box.
				string savPayHld = Text1[18].Text;
				if (FormManager.Frm_Vfy_Txt(this, curPayRecNum) == 0)
				{
					return;
				}
				Text1[18].Text = savPayHld;
				// Dbs_Grd_Vld returns nonzero when a grid fails. The tab that holds that grid is
				// selected before returning: 0 for Grid1 and 1 for Grid2.
				if (DBFunctions.Dbs_Grd_Vld(Grid1, 0) != 0)
				{
					SSTab1.SelectedIndex = 0;
					return;
				}
				if (DBFunctions.Dbs_Grd_Vld(Grid2, 1) != 0)
				{
					SSTab1.SelectedIndex = 1;
					return;
				}

				//string that tells what column is blank or has the incorrect item (fails verification)
				string nextFollowProperty = string.Empty;

				//Handled UDFs on save
				if (_udfMan.UDFData.Count == 0)
					_udfMan.Populate(ThsFle, curPayRecNum);
				// UDF data is loaded for this record only when none is loaded yet. If the custom
				// fields panel is visible, its own text boxes are verified. Otherwise the stored
				// entries are checked, and on an invalid entry the custom fields screen opens with
				// HasInvalidEntry set.
				if (_udfMan.UDFData.Count > 0)
				{
					if (customFields != null && customFields.Visible)
					{
						customFields.Focus();
						if (FormManager.Frm_Vfy_Txt(customFields, curPayRecNum) == 0)
							return;
						this.Focus();
					}
					else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
					{
						UserDefinedFields.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(false, true);
						return;
					}
				}
				// nextFollowProperty names the missing required table.field. A visible bolted-in
				// panel gets the focus on that field directly. In every other case the separate
				// custom fields screen is told which field is missing and then shown.
				if (!FormManager.HasUDFRequiredFields(_udfMan, curPayRecNum, out nextFollowProperty))
				{
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.MissingTableDotField = nextFollowProperty;
						customFields.Focus();
						customFields.SetFocusToMissingRequiredField();
						return;
					}
					UserDefinedFields.DefInstance.MissingTableDotField = nextFollowProperty;
					ShowCustomFieldsScreen(false, true);
					return;
				}

				if (payTot == 1)
				{
					//Verify Not Setting Per Diem on any line waiting to save.
					int taxType = (int)Str_Num_Val(MiddleMan.GetField(con, "payded", "recnum", "15", "taxtyp"));
					// A tax type of zero skips this check. Otherwise every Grid2 row whose
					// calculation number in column 1 equals that tax type must not be marked Y in
					// column 4. The first row that is marked gets selected and is named by its row
					// number in the message.
					if (taxType > 0)
					{
						// Rows run from 1 to Fnd_Lst because row 0 holds the column titles; the
						// work order messages below read their column name from row 0.
						for (I = 1; I <= GridManager.Fnd_Lst(Grid2); I++)
						{
							if ((int)Str_Num_Val(Grid2.get_TextMatrix(I, 1)) == taxType)
							{
								if (Grid2.get_TextMatrix(I, 4).StartsWith("Y"))
								{
									SSTab1.SelectedIndex = 1;
									Grid2.Row = I;
									Grid2.Col = 4;
									Cursor = System.Windows.Forms.Cursors.Default;
									MBMessageBox.mbMsgBox("Unable to save. Per Diem amounts cannot be overridden in the Calculations grid. (See Row " + I + ")");
									return;
								}
							}
						}
					}
					// State sick hours are reconciled only in the United States edition, and only
					// when the employee has state sick settings for the date in Text1[2].
					if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
					{
						decimal curEmpRecNum = Str_Num_Val(Text1[1].Text);
						DateTime curCheckDate = MBDate.GetDateTime(Text1[2].Text);
						List<ZalriRix.BusinessObjects.Payroll.StateSickHours> stateSickList = BusinessLogic.Payroll.GetEmployeeStateSickHours(con, curEmpRecNum, curCheckDate);
						Dictionary<string, decimal> sickTakenList = new Dictionary<string, decimal>();
						if (stateSickList.Count > 0)
						{
							//check if sick is used in the pay record.
							for (int line = 1; line <= GridManager.Fnd_Lst(Grid1); line++)
							{
								int rowPayType = (int)Str_Num_Val(Grid1.get_TextMatrix(line, 11));
								int curSystemPayType = _payTypes.Where(x => x.RecordNumber == rowPayType).Select(x => x.SystemPayType).FirstOrDefault();
								if (curSystemPayType == 4)
								{
									decimal curSickHours = Str_Num_Val(Grid1.get_TextMatrix(line, 14));

									//to find record num of sick in timecard entry, determine tax state
									string curTaxState = Text1[6].Text;
									int accNum = (int)Str_Num_Val(Grid1.get_TextMatrix(line, 7));
									if (accNum > 0)
									{
										curTaxState = MiddleMan.GetField(con, "loctax", "inctax", accNum.ToString(), "recnum");
									}
									if (sickTakenList.ContainsKey(curTaxState))
									{
										sickTakenList[curTaxState] += curSickHours;
									}
									else
									{
										sickTakenList.Add(curTaxState, curSickHours);
									}
								}
							}

							//if sick is used, determine if user has re-calculated after changing the sick hours taken.
							int grid2Cnt = GridManager.Fnd_Lst(Grid2);
							// Second pass over Grid2: a row whose calculation number is a state's
							// sick-taken calculation gets that state's total in column 3, unless
							// column 4 starts with Y. A matched state is removed from the list, so
							// a later row for the same state, or a row for a state with no sick
							// hours, has its amount blanked unless overridden.
							for (int line = 1; line <= grid2Cnt; line++)
							{
								int rowCalcNumber = (int)Str_Num_Val(Grid2.get_TextMatrix(line, 1));
								ZalriRix.BusinessObjects.Payroll.StateSickHours sickAccrued = stateSickList.Find(x => x.CalcNumber_Taken == rowCalcNumber);
								if (sickAccrued != null)
								{
									if (sickTakenList.ContainsKey(sickAccrued.State)) //state has sick taken, apply value to grid2
									{
										if (!Grid2.get_TextMatrix(line, 4).StartsWith("Y"))
											Grid2.set_TextMatrix(line, 3, Str_Fmt_Cur(sickTakenList[sickAccrued.State]).ToString());
										sickTakenList.Remove(sickAccrued.State); //found state, don't need value anymore
									}
									else if (!Grid2.get_TextMatrix(line, 4).StartsWith("Y")) //state not in taken list, remove value (if not manually set)
										Grid2.set_TextMatrix(line, 3, "");
								}
							}

							//last, look for remaining needed state calculations (not manually entered)
							foreach (var sickTakenHours in sickTakenList)
							{
								// States still in sickTakenList had no Grid2 row, so a row is
								// appended after the last used one. Column 1 gets the calculation
								// number with its payded description, and column 3 gets the hours.
								var sickAccrued = stateSickList.Find(x => x.State == sickTakenHours.Key);
								if (sickAccrued != null)
								{
									grid2Cnt = grid2Cnt + 1;
									Grid2.set_TextMatrix(grid2Cnt, 1, sickAccrued.CalcNumber_Taken + " - " + DBFunctions.Dbs_Red_Dsc(con, "payded", sickAccrued.CalcNumber_Taken.ToString()));
									Grid2.set_TextMatrix(grid2Cnt, 3, Str_Fmt_Cur(sickTakenHours.Value));
								}
							}

							//user must recalculate to verify sick hours taken.
							if (!VerifyStateSickHoursTaken(con, stateSickList))
								return;
						}
					}
				}



				// Verify the order of negative lines and the work orders on timecard lines
				cLin = "N";
				cLin_Pcs = "N";
				// Runs for status 1 or for a new record with an empty Text1[0]. cLin and cLin_Pcs
				// switch to Y at the first positive hours or pieces, and any negative value after
				// that fails. Example: hours of -2, 5 and -1 on rows 1 to 3 pass rows 1 and 2 and
				// reject row 3.
				if (payTot == 1 || Text1[0].Text == "")
				{
					// lastRow is set only here. For any other record it stays 0, and the per-line
					// loop further down runs no iterations.
					lastRow = GridManager.Fnd_Lst(Grid1);
					for (I = 1; I <= lastRow; I++)
					{
						if (Str_Num_Val(Grid1.get_TextMatrix(I, 14)) > 0M)
						{
							cLin = "Y";
						}
						if (Str_Num_Val(Grid1.get_TextMatrix(I, 16)) > 0M)
						{
							cLin_Pcs = "Y";
						}
						if (Str_Num_Val(Grid1.get_TextMatrix(I, 14)) < 0M && cLin == "Y")
						{
							MBMessageBox.mbMsgBox("Unable to save. Row " + I.ToString().Trim() + " has negative hours and needs to come before the lines with positive hours!");
							return;
						}
						if (Str_Num_Val(Grid1.get_TextMatrix(I, 16)) < 0M && cLin_Pcs == "Y")
						{
							MBMessageBox.mbMsgBox("Unable to save. Row " + I.ToString().Trim() + " has negative pieces and needs to come before the lines with positive pieces!");
							return;
						}
						if (Grid1.get_TextMatrix(I, 4).Trim() != "")
						{
							// A result of 0 from Dbs_Fnd_Wrk leads to the message that the work
							// order in column 4 does not exist. Col is then set to 1 and then 4,
							// which leaves that cell selected.
							tstWrk = DBFunctions.Dbs_Fnd_Wrk(con, Grid1.get_TextMatrix(I, 4));
							if (tstWrk == 0M)
							{
								MBMessageBox.mbMsgBox("Unable to save. " + Grid1.get_TextMatrix(0, 4).Trim() + " on Row " + I.ToString().Trim() + " does not exist!");
								Grid1.Row = I;
								Grid1.Col = 1;
								Grid1.Col = 4;
								return;
							}
							else
							{
								// The name is trimmed, cut to at most 20 characters, upper-cased
								// and padded to 20 by Str_Pad_Wrd. Work orders that differ only in
								// case or surrounding spaces therefore share one entry in
								// workOrdersWithCheckDone.
								string workOrderName = StringUtilities.MBString.Str_Pad_Wrd(Grid1.get_TextMatrix(I, 4).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(I, 4).Trim().Length, 20)).ToUpper(), 20, false);
								if (!workOrdersWithCheckDone.Contains(workOrderName))
								{
									// When the query finds no srvinv row for this order number
									// with a status other than 5, the user is warned. Answering No
									// selects the cell and stops the save; any other answer lets
									// the order through.
									if (!DBFunctions.Dbs_Fnd_Qry(con, "select recnum from srvinv where Ucase$(ordnum) = '" + workOrderName.Replace("'", "''") + " ' and status <> 5", false))
									{
										if (MBMessageBox.mbMsgBox("Warning: The status of the " + Grid1.get_TextMatrix(0, 4).Trim() + " on Row " + I.ToString().Trim() + " is Void.\n\nDo you want to allocate time to this work order?", 4 + 256) == MsgBoxResult.No)
										{
											Grid1.Row = I;
											Grid1.Col = 1;
											Grid1.Col = 4;
											return;
										}
									}
									// The name is recorded after its first check whether or not a
									// prompt appeared, so later rows with the same work order skip
									// both the query and the prompt.
									workOrdersWithCheckDone.Add(workOrderName);
								}
							}
						}
					}
				}

				// Verify pay types, jobs, equipment and budgets on timecard lines
				Dictionary<int, string> budgetAlerts = new Dictionary<int, string>();
				// budgetAlerts gets one tab-separated entry (job, phase, cost code and cost type
				// 2) for each line the user chose to save without a budget. Entries are keyed by
				// alertIndex in the order found and passed to HandleAlerts inside the save
				// transaction.
				int alertIndex = 0;
				// Dbs_Job_Sts runs once for each distinct job number on the grid, including 0 for
				// lines without a job. A true result stops the save.
				List<decimal> checkedJobs = new List<decimal>();
				for (int line = 1; line <= lastRow; line++)
				{
					jobRecNum = Str_Num_Val(Grid1.get_TextMatrix(line, 5));
					eqpNum = Str_Num_Val(Grid1.get_TextMatrix(line, 6));
					phsNum = Str_Num_Val(Grid1.get_TextMatrix(line, 9));
					costCde = Str_Num_Val(Grid1.get_TextMatrix(line, 10));
					int rowPayType = (int)Str_Num_Val(Grid1.get_TextMatrix(line, 11));
					// A pay type number not found in _payTypes gives 0 from FirstOrDefault, and 0
					// matches no case of the switch below.
					int sysPayType = _payTypes.Where(x => x.RecordNumber == rowPayType).Select(x => x.SystemPayType).FirstOrDefault();
					payRate = Str_Num_Val(Grid1.get_TextMatrix(line, 13));
					labHrs = Str_Num_Val(Grid1.get_TextMatrix(line, 14));
					pcsRte = Str_Num_Val(Grid1.get_TextMatrix(line, 15));
					pcsNum = Str_Num_Val(Grid1.get_TextMatrix(line, 16));
					// hasDate is true for any text in column 1. isCertified is true when column 8
					// starts with Y.
					bool hasDate = Grid1.get_TextMatrix(line, 1).Length > 0;
					bool isCertified = Grid1.get_TextMatrix(line, 8).StartsWith("Y");

					if (!checkedJobs.Contains(jobRecNum))
					{
						if (DBFunctions.Dbs_Job_Sts(con, jobRecNum, line))
						{
							return;
						}
						checkedJobs.Add(jobRecNum);
					}

					// System pay types 1 to 6 need hours and either a rate or salary text, and
					// refuse piece rates and pieces. Type 7 needs a piece rate and pieces, and
					// refuses an hourly rate and record type 4. Types 8 and 9 need a rate and
					// refuse hours, piece rates and pieces. Any other value skips these checks.
					switch (sysPayType)
					{
						case 1:
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:
							// A zero rate passes only when Text1[16] holds text; any text there,
							// even zero, satisfies this test.
							if (payRate == 0M && Text1[16].Text == "")
							{
								ShowTimecardLineError("Unable to save. Pay Rates are required with hourly types of pay unless a Salary amount is entered above.", line, 11, 13);
								return;
							}
							if (labHrs == 0M)
							{
								ShowTimecardLineError("Unable to save. Hours are required with hourly types of pay.", line, 11, 14);
								return;
							}
							if (Math.Abs(pcsRte) > 0M)
							{
								ShowTimecardLineError("Unable to save. Piece Rates are not allowed with hourly types of pay.", line, 11, 15);
								return;
							}
							if (Math.Abs(pcsNum) > 0M)
							{
								ShowTimecardLineError("Unable to save. Pieces are not allowed with hourly types of pay.", line, 11, 16);
								return;
							}
							break;
						case 7:
							if (rotNum == 4)
							{
								ShowTimecardLineError("Unable to save. You cannot use the Piece system pay type on startup records.", line, 10, 11);
								return;
							}
							if (Math.Abs(payRate) > 0M)
							{
								ShowTimecardLineError("Unable to save. You cannot use hourly pay rates with the Piece system pay type.", line, 11, 13);
								return;
							}
							if (pcsRte == 0M)
							{
								ShowTimecardLineError("Unable to save. You need to specify a Piece Rate with the Piece system pay type.", line, 11, 15);
								return;
							}
							if (pcsNum == 0M)
							{
								ShowTimecardLineError("Unable to save. You need to specify Pieces with the Piece system pay type.", line, 11, 16);
								return;
							}
							break;
						case 8:
							if (payRate == 0M)
							{
								ShowTimecardLineError("Unable to save. You need to specify a Pay Rate amount with a Per Diem system pay type.", line, 11, 13);
								return;
							}
							if (Math.Abs(labHrs) > 0M)
							{
								ShowTimecardLineError("Unable to save. You cannot use Hours with the Per Diem system pay type.", line, 11, 14);
								return;
							}
							if (Math.Abs(pcsRte) > 0M)
							{
								ShowTimecardLineError("Unable to save. You cannot use Piece Rate with Per Diem system pay type.", line, 11, 15);
								return;
							}
							if (Math.Abs(pcsNum) > 0M)
							{
								ShowTimecardLineError("Unable to save. You cannot use Pieces with the Per Diem system pay type.", line, 11, 16);
								return;
							}
							break;
						case 9:
							if (payRate == 0M)
							{
								ShowTimecardLineError("Unable to save. You need to specify a Pay Rate for the Miscellaneous system pay type.", line, 11, 13);
								return;
							}
							if (Math.Abs(labHrs) > 0M)
							{
								ShowTimecardLineError("Unable to save. You cannot use Hours with the Miscellaneous system pay type.", line, 11, 14);
								return;
							}
							if (Math.Abs(pcsRte) > 0M)
							{
								ShowTimecardLineError("Unable to save. You cannot use Piece Rates with the Miscellaneous system pay type.", line, 11, 15);
								return;
							}
							if (Math.Abs(pcsNum) > 0M)
							{
								ShowTimecardLineError("Unable to save. You cannot use Pieces with the Miscellaneous system pay type.", line, 11, 16);
								return;
							}
							break;
					}

					// The remaining checks show their own message and then focus the cell through
					// FocusTimecardCell.
					if (isCertified && !hasDate)
					{
						MBMessageBox.mbMsgBox("Unable to save. You need to specify a date for a timecard line that is certified.");
						Cursor = System.Windows.Forms.Cursors.Default;
						FocusTimecardCell(line, 1, 1);
						return;
					}
					// A department in column 18 is refused on a job line whose actrec record has a
					// nonzero pstwip value.
					if (jobRecNum > 0M && Str_Num_Val(Grid1.get_TextMatrix(line, 18)) > 0M)
					{
						outWIP = (int)Str_Num_Val(MiddleMan.GetField(con, "actrec", "pstwip", jobRecNum.ToString(), "recnum"));
						if (outWIP != 0)
						{
							ShowTimecardLineError("Unable to save. Department not allowed with Job that posts to WIP.", line, 17, 18, true);
							return;
						}
					}
					// A line with a job or equipment must have a cost code and may not have both.
					// The cost code check comes first, so a line with both and no cost code
					// reports the missing cost code.
					if (jobRecNum > 0M || eqpNum > 0M)
					{
						if (costCde == 0M)
						{
							MBMessageBox.mbMsgBox("Unable to save. Cost code required on lines with Job or Equipment.");
							Cursor = System.Windows.Forms.Cursors.Default;
							FocusTimecardCell(line, 10, 10, true);
							return;
						}
					}
					if (jobRecNum > 0M && eqpNum > 0M)
					{
						MBMessageBox.mbMsgBox("Unable to save. Both Job and Equipment not allowed on same line.");
						Cursor = System.Windows.Forms.Cursors.Default;
						FocusTimecardCell(line, 5, 6, true);
						return;
					}

					if (Mnu_VerifyCostCode.Checked)
					{
						// The budget check runs only when Verify Cost Code is checked and the line
						// has a job. It adds the labor budget from bdglin for the job, phase and
						// cost code to the change order amounts from sbcgln with prmchg status 1
						// and cost type 2.
						bdgPrc = 0M;
						chgBdgPrc = 0M;
						if (jobRecNum > 0M)
						{
							//Labor budget of the job
							fieldList = "bdglin.labbdg";
							sqlItems = "Select " + fieldList + " From Bdglin where Bdglin.recnum = " + jobRecNum.ToString() + " And Bdglin.phsnum = " + phsNum.ToString() + " And Bdglin.cstcde = " + costCde.ToString();
							string[] values;
							RowData budgetData = con.ReadData(sqlItems);
							List<string> budgetRows = budgetData.GetFieldData();
							// Only the first bdglin row is used, and the amount is the second
							// converted column. With no row, the budget stays 0.
							if (budgetRows.Count > 0)
							{
								values = ConvertToStringArray(budgetRows[0]);
								bdgPrc = Str_Num_Val(values[1]);
							}

							//Labor budget of approved change orders
							fieldList = "sbcgln.bdgprc";
							sqlItems = "Select " + fieldList + " From sbcgln,prmchg,sbcgln inner join prmchg on sbcgln.recnum = prmchg.recnum where prmchg.jobnum = " + jobRecNum.ToString() + " And prmchg.phsnum = " + phsNum.ToString() + " And prmchg.status = 1 And sbcgln.cstcde = " + costCde.ToString() + " And sbcgln.csttyp = 2";
							RowData changeData = con.ReadData(sqlItems);
							List<string> changeRows = changeData.GetFieldData();
							foreach (string changeRow in changeRows)
							{
								values = ConvertToStringArray(changeRow);
								chgBdgPrc += Str_Num_Val(values[1]);
							}

							// The prompt appears only when the combined budget is exactly 0. For
							// example, a budget of 500 with change orders of -500 also prompts.
							// The message lists the job, the phase (left blank when the phase is
							// 0), the cost code and cost type 2.
							if (bdgPrc + chgBdgPrc == 0M)
							{
								jobDsc = MiddleMan.GetField(con, "actrec", "jobnme", jobRecNum.ToString(), "recnum");
								if (phsNum > 0M)
								{
									Dictionary<string, string> phaseKeys = new Dictionary<string, string>();
									phaseKeys.Add("phsnum", phsNum.ToString());
									phaseKeys.Add("recnum", jobRecNum.ToString());
									jobPhsName = MiddleMan.GetField(con, "jobphs", "phsnme", phaseKeys);
								}
								cstCodeDsc = MiddleMan.GetField(con, "cstcde", "cdenme", costCde.ToString(), "recnum");
								rsCodeComparison = new System.Text.StringBuilder("     Job:   " + jobRecNum.ToString() + " - " + jobDsc + "\r");
								if (phsNum > 0M)
								{
									rsCodeComparison.Append("     Phase:   " + phsNum.ToString() + " - " + jobPhsName + "\r");
								}
								else
								{
									rsCodeComparison.Append("     Phase:\r");
								}
								rsCodeComparison.Append("     Cost Code:   " + costCde.ToString() + " - " + cstCodeDsc + "\r");
								rsCodeComparison.Append("     Cost Type:   2 - Labor\r");
								// Any answer other than Yes stops the save; Yes records the line
								// for HandleAlerts.
								if (MBMessageBox.mbMsgBox("Reminder: No budget amount found for line# " + line.ToString().Trim() + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + rsCodeComparison.ToString() + "\n\nDo you want to save anyway?", 4 + 48 + 256, "") != MsgBoxResult.Yes)
								{
									Cursor = System.Windows.Forms.Cursors.Default;
									return;
								}
								budgetAlerts.Add(alertIndex, jobRecNum.ToString() + "\t" + phsNum.ToString() + "\t" + costCde.ToString() + "\t2");
								alertIndex++;
							}
						}
					}
				}

				// payRecTyp reads the same combo as rotNum. For a new record of type 2, 3, 5 or 6
				// with direct deposit checked, the user must confirm that the record joins the
				// direct deposit batch; No focuses the checkbox.
				int payRecTyp = (int)Str_Num_Val(PayRecCmb[0].Text);
				if (curPayRecNum == 0M)
				{
					if (payRecTyp > 1 && payRecTyp < 7 && payRecTyp != 4)
					{
						if (DirDepos.CheckState == CheckState.Checked)
						{
							if (MBMessageBox.mbMsgBox("Warning: This record will be included in the Direct Deposit batch file.\n\nDo you want to continue?", 4 + 256, "") == MsgBoxResult.No)
							{
								FormManager.Frm_Set_Fcs(DirDepos);
								return;
							}
						}
					}
				}
				// Check for Federal Overtime Hours with No Qualifying OT Compensation on timecard record (applies to timecard only)
				if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.UnitedStates)
				{
					// Applies only to status 1 records without the federal overtime override,
					// where the overtime hours in Text1[51] are above zero and the compensation in
					// Text1[52] is exactly zero. No focuses the compensation box.
					if (payTot == 1 && !chkFedOvtOverride.Checked && Str_Num_Val(Text1[51].Text) > 0 && Str_Num_Val(Text1[52].Text) == 0)
					{
						if (MBMessageBox.mbMsgBox("Warning: This record includes Federal Overtime Hours but no Federal Qualified Overtime Compensation.\n\nThis may indicate a problem with the pay types or pay rates entered in the timecard grid.\n\nPlease review and correct the timecard details or manually enter the correct Federal Qualified Overtime Compensation amount.\n\nDo you want to continue?", 4 + 256, "") == MsgBoxResult.No)
						{
							FormManager.Frm_Set_Fcs(Text1[52]);
							return;
						}
					}
				}

				if (curPayRecNum > 0)
				{
					if (payTot == 2 || payTot == 3)
					{
						// Dte_Dft_Qtr derives a quarter from the check date in Text1[5] and
						// compares it with Text1[12]. For example, a derived quarter of 2 against
						// a displayed 3 prompts, and No focuses the quarter box.
						int saveQTR = MBDate.Dte_Dft_Qtr(Text1[5].Text);
						int displayQTR = (int)Str_Num_Val(Text1[12].Text);
						if (saveQTR != displayQTR)
						{
							if (MBMessageBox.mbMsgBox(
								"Warning: The Check Date does not fall within Quarter " +
								displayQTR + ".\n\nDo you want to continue?", 4 + 256, "") == MsgBoxResult.No)
							{
								FormManager.Frm_Set_Fcs(Text1[12]);
								return;
							}
						}
					}

					// Existing record: save according to its status
					switch (payTot)
					{
						// Status 1 writes the header through SavedRec, then the timecard lines,
						// deductions, attachments, custom fields and budget alerts, and commits
						// them together. If SavedRec returns false, the method returns and the
						// transaction is disposed without Commit.
						case 1:
							{
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											string headerId = string.Empty;
											if (!SavedRec(transaction, ref curPayRecNum, ref rec2Save, out headerId))
												return;
											//Save child lines
											Dictionary<string, string> constraints = new Dictionary<string, string>();
											// _idref and recnum tie each saved Grid1 row to the
											// header id and record number that SavedRec produced.
											constraints.Add("_idref", headerId);
											constraints.Add("recnum", curPayRecNum.ToString());
											DBFunctions.SaveGrid(transaction, "tmcdln", Grid1, constraints);
											SavDed(transaction, curResDat, curPayRecNum);
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											_udfMan.Save(transaction, headerId);
											HandleAlerts(transaction, budgetAlerts, curPayRecNum);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								// When AssNew is -1, Dbs_Sav_Frm_AssNewMsg runs after the commit,
								// outside the transaction.
								if (GlobalConstants.AssNew == -1)
									DBFunctions.Dbs_Sav_Frm_AssNewMsg(curPayRecNum);
								break;
							}
						// Status 2 stamps the check number on cost records and then updates only
						// the payrec header fields listed below. Timecard lines and calculations
						// are not rewritten on this path.
						case 2:
							{
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											UpdateCostRecordsCheckNum(transaction, LstChk, curPayRecNum, payTot);
											// Record types 1, 2 and 7 also run Upd_Crt, and types
											// 3 to 6 only update the header. Any other type
											// updates neither.
											switch (rotNum)
											{
												case 1:
												case 2:
												case 7:
													List<RecordDataInfo> rdiList = new List<RecordDataInfo>() {
														new RecordDataInfo("strprd",Text1[2].Text),
														new RecordDataInfo("payprd",Text1[3].Text),
														new RecordDataInfo("chknum",Text1[4].Text),
														new RecordDataInfo("chkdte",Text1[5].Text),
														new RecordDataInfo("taxste",Text1[6].Text),
														new RecordDataInfo("dirdep",Convert.ToInt32(DirDepos.CheckState).ToString()),
														new RecordDataInfo("ntetxt",Text1[33].Text),
														new RecordDataInfo("acahr1",Text1[44].Text),
														new RecordDataInfo("acahr2",Text1[45].Text),
														new RecordDataInfo("acaovr",	chkACAOverride.Checked ? "1" : "0"),
														new RecordDataInfo("fovthr", Text1[51].Text),
														new RecordDataInfo("fovtwg", Text1[52].Text),
														new RecordDataInfo("fotovr", chkFedOvtOverride.Checked ? "1" : "0") };
													MiddleMan.IsUpdatedRecord(transaction, "payrec", rdiList, curPayRecNum.ToString(), "recnum");
													Upd_Crt(transaction);
													break;
												case 3:
												case 4:
												case 5:
												case 6:
													List<RecordDataInfo> rdiList1 = new List<RecordDataInfo>() {
														new RecordDataInfo("strprd",Text1[2].Text),
														new RecordDataInfo("payprd",Text1[3].Text),
														new RecordDataInfo("chknum",Text1[4].Text),
														new RecordDataInfo("chkdte",Text1[5].Text),
														new RecordDataInfo("taxste",Text1[6].Text),
														new RecordDataInfo("dirdep",	Convert.ToInt32(DirDepos.CheckState).ToString()),
														new RecordDataInfo("ntetxt",Text1[33].Text),
														new RecordDataInfo("acahr1",Text1[44].Text),
														new RecordDataInfo("acahr2",Text1[45].Text),
														new RecordDataInfo("acaovr",	chkACAOverride.Checked ? "1" : "0"),
														new RecordDataInfo("fovthr", Text1[51].Text),
														new RecordDataInfo("fovtwg", Text1[52].Text),
														new RecordDataInfo("fotovr", chkFedOvtOverride.Checked ? "1" : "0") };
													MiddleMan.IsUpdatedRecord(transaction, "payrec", rdiList1, curPayRecNum.ToString(), "recnum");
													break;
											}
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											//Handle UDF Saves for attachment maintenance and new attachments if any
											string recId = MiddleMan.GetField(transaction, "payrec", "_idnum", curPayRecNum.ToString(), "recnum");
											_udfMan.Save(transaction, recId);
											// Prior year sick hours and quarter-to-date values
											// change in the same transaction.
											// RepairBalancesForCheckYearChange runs only after the
											// commit succeeds, because a SQLException returns
											// before it.
											UpdatePriorYearStateSickHours(transaction, curPayRecNum);
											UpdateQTD(transaction);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								RepairBalancesForCheckYearChange();
								break;
							}
						// Status 3 always updates the header whatever the record type, and adds
						// Upd_Crt for types 1, 2 and 7; the remaining steps match status 2.
						case 3:
							{
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											UpdateCostRecordsCheckNum(transaction, LstChk, curPayRecNum, payTot);
											List<RecordDataInfo> rdiList = new List<RecordDataInfo>() {
												new RecordDataInfo("strprd",Text1[2].Text),
												new RecordDataInfo("payprd",Text1[3].Text),
												new RecordDataInfo("chknum",Text1[4].Text),
												new RecordDataInfo("chkdte",Text1[5].Text),
												new RecordDataInfo("taxste",Text1[6].Text),
												new RecordDataInfo("dirdep",	Convert.ToInt32(DirDepos.CheckState).ToString()),
												new RecordDataInfo("ntetxt",Text1[33].Text),
												new RecordDataInfo("acahr1",Text1[44].Text),
												new RecordDataInfo("acahr2",Text1[45].Text),
												new RecordDataInfo("acaovr",	chkACAOverride.Checked ? "1" : "0"),
												new RecordDataInfo("fovthr", Text1[51].Text),
													new RecordDataInfo("fovtwg", Text1[52].Text),
													new RecordDataInfo("fotovr", chkFedOvtOverride.Checked ? "1" : "0") };
											MiddleMan.IsUpdatedRecord(transaction, "payrec", rdiList, curPayRecNum.ToString(), "recnum");
											if (rotNum == 1 || rotNum == 2 || rotNum == 7)
											{
												Upd_Crt(transaction);
											}
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											//Handle UDF Saves for attachment maintenance and new attachments if any
											string recId = MiddleMan.GetField(transaction, "payrec", "_idnum", curPayRecNum.ToString(), "recnum");
											_udfMan.Save(transaction, recId);
											UpdatePriorYearStateSickHours(transaction, curPayRecNum);
											UpdateQTD(transaction);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								RepairBalancesForCheckYearChange();
								break;
							}
						// Statuses 4 and 5 update only the header, attachments and custom fields,
						// with no Upd_Crt, sick hours, QTD or balance repair. A status outside 1
						// to 5 matches no case, saves nothing and still reaches the form reset
						// below.
						case 4:
						case 5:
							{
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											UpdateCostRecordsCheckNum(transaction, LstChk, curPayRecNum, payTot);
											List<RecordDataInfo> rdiList1 = new List<RecordDataInfo>() {
												new RecordDataInfo("strprd",Text1[2].Text),
												new RecordDataInfo("payprd",Text1[3].Text),
												new RecordDataInfo("chknum",Text1[4].Text),
												new RecordDataInfo("chkdte",Text1[5].Text),
												new RecordDataInfo("taxste",Text1[6].Text),
												new RecordDataInfo("dirdep",	Convert.ToInt32(DirDepos.CheckState).ToString()),
												new RecordDataInfo("ntetxt",Text1[33].Text),
												new RecordDataInfo("acahr1",Text1[44].Text),
												new RecordDataInfo("acahr2",Text1[45].Text),
												new RecordDataInfo("acaovr",	chkACAOverride.Checked ? "1" : "0"),
												new RecordDataInfo("fovthr", Text1[51].Text),
												new RecordDataInfo("fovtwg", Text1[52].Text),
												new RecordDataInfo("fotovr", chkFedOvtOverride.Checked ? "1" : "0") };
											MiddleMan.IsUpdatedRecord(transaction, "payrec", rdiList1, curPayRecNum.ToString(), "recnum");
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											//Handle UDF Saves for attachment maintenance and new attachments if any
											string recId = MiddleMan.GetField(transaction, "payrec", "_idnum", curPayRecNum.ToString(), "recnum");
											_udfMan.Save(transaction, recId);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								break;
							}
					}
				}
				else
				{
					// New record: save according to its record type
					switch (rotNum)
					{
						// A new record of type 1, 2 or 7 saves the header, timecard lines,
						// deductions, attachments, custom fields and alerts in one transaction,
						// without posting.
						case 1:
						case 2:
						case 7:
							{
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										// In QA test mode this message blocks before the
										// transaction begins, giving the pause its text describes.
										if (GlobalConstants.gblnQATestTransProcessing)
										{
											MBMessageBox.mbMsgBox("Create a new record referencing a newly added Comp Code, Cost Code or Equipment. When this message is displayed, use another instance of the program to delete the newly added referenced item and click OK.");
										}
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											string headerId = string.Empty;
											if (!SavedRec(transaction, ref curPayRecNum, ref rec2Save, out headerId))
												return;
											//Save child lines
											Dictionary<string, string> constraints = new Dictionary<string, string>();
											constraints.Add("_idref", headerId);
											constraints.Add("recnum", curPayRecNum.ToString());
											DBFunctions.SaveGrid(transaction, "tmcdln", Grid1, constraints);
											SavDed(transaction, curResDat, curPayRecNum);
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											_udfMan.Save(transaction, headerId);
											HandleAlerts(transaction, budgetAlerts, curPayRecNum);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								if (GlobalConstants.AssNew == -1)
									DBFunctions.Dbs_Sav_Frm_AssNewMsg(curPayRecNum);
								break;
							}
						// Type 3 saves no timecard lines. Calculations, YTD values, attachments
						// and custom fields are committed, then PostPayrollRecord posts the record
						// separately.
						case 3:
							{
								// Grid2's column 3 is collected into one string. When Str_Not_Ins
								// returns false for it, the user must confirm saving without
								// calculations.
								calcList = GridManager.Grd_Get(Grid2, 1, 0, 3, 3);
								if (!Str_Not_Ins(0, calcList, GlobalConstants.GrdStp))
								{
									if (MBMessageBox.mbMsgBox("Reminder: No calculations have been entered.\n\nDo you want to save anyway?", 4 + 32, "") != MsgBoxResult.Yes)
									{
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											string headerId = String.Empty;
											if (!SavedRec(transaction, ref curPayRecNum, ref rec2Save, out headerId))
												return;
											SavDed(transaction, curResDat, curPayRecNum);
											UpdatePayrollRecordYTD(transaction, curPayRecNum);
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											_udfMan.Save(transaction, headerId);
											HandleAlerts(transaction, budgetAlerts, curPayRecNum);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										Cursor = System.Windows.Forms.Cursors.Default;
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										return;
									}
								}
								// Posting runs after the save has committed, so a posting failure
								// leaves the saved record in place. A false result skips the form
								// reset.
								if (!PostPayrollRecord(curPayRecNum))
									return;
								break;
							}
						// Type 4 saves timecard lines, calculations and YTD values and then posts.
						// The empty check uses the column 3 total, so amounts that cancel out,
						// such as 50 and -50, also prompt.
						case 4:
							{
								if (GridManager.Grd_Ttl(Grid2, 3) == 0M)
								{
									if (MBMessageBox.mbMsgBox("Reminder: No calculations have been entered.\n\nDo you want to save anyway?", 4 + 32, "") != MsgBoxResult.Yes)
									{
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											string headerId = String.Empty;
											if (!SavedRec(transaction, ref curPayRecNum, ref rec2Save, out headerId))
												return;
											//Save child lines
											Dictionary<string, string> constraints = new Dictionary<string, string>();
											constraints.Add("_idref", headerId);
											constraints.Add("recnum", curPayRecNum.ToString());
											DBFunctions.SaveGrid(transaction, "tmcdln", Grid1, constraints);
											SavDed(transaction, curResDat, curPayRecNum);
											UpdatePayrollRecordYTD(transaction, curPayRecNum);
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											//Handle UDF Saves for attachment maintenance and new attachments if any
											_udfMan.Save(transaction, headerId);
											HandleAlerts(transaction, budgetAlerts, curPayRecNum);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										Cursor = System.Windows.Forms.Cursors.Default;
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										return;
									}
								}
								if (!PostPayrollRecord(curPayRecNum))
									return;
								break;
							}
						// Type 5 needs an advance of at least 0.01 in Text1[11] and saves no grid
						// rows. Here Pay_Upd_Pyr runs inside the save transaction, so a nonzero
						// result rolls back the new record too.
						case 5:
							{
								if (Str_Num_Val(Text1[11].Text) < .01M)
								{
									MBMessageBox.mbMsgBox("Reminder: No advance amount entered.");
									FormManager.Frm_Set_Fcs(Text1[11]);
									Cursor = System.Windows.Forms.Cursors.Default;
									return;
								}
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{

											string headerId = String.Empty;
											if (!SavedRec(transaction, ref curPayRecNum, ref rec2Save, out headerId))
												return;
											UpdatePayrollRecordYTD(transaction, curPayRecNum);
											// A result of 0 commits everything. Otherwise any
											// collected transaction errors are shown, the
											// transaction is rolled back, and the method goes on
											// to the form reset.
											if (DBPayrollFunctions.Pay_Upd_Pyr(transaction, null, 1M, curPayRecNum, _payTypes) == 0)
											{
												_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
												_dropMan.Save(transaction);
												_udfMan.UpdateParentRecord(curPayRecNum);
												_udfMan.Save(transaction, headerId);
												HandleAlerts(transaction, budgetAlerts, curPayRecNum);
												transaction.Commit();

												if (GlobalConstants.AssNew == -1)
													DBFunctions.Dbs_Sav_Frm_AssNewMsg(curPayRecNum);
											}
											else
											{
												if (transaction.HasErrors())
												{
													using (ScrollableMessage sm = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
													{
														sm.Show(transaction.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical, ScrollableMessage.MsgBoxButtons.OKOnly);
													}
												}
												transaction.Rollback();
											}


										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								break;
							}
						// Type 6 saves calculations without updating YTD values and then posts,
						// with the same zero-total prompt as type 4.
						case 6:
							{
								calcTotal = GridManager.Grd_Ttl(Grid2, 3);
								if (calcTotal == 0M)
								{
									if (MBMessageBox.mbMsgBox("Reminder: No calculations have been entered.\n\nDo you want to save anyway?", 4 + 32, "") != MsgBoxResult.Yes)
									{
										Cursor = System.Windows.Forms.Cursors.Default;
										return;
									}
								}
								using (NorveTor.SQL.Connection saveCon = DatabaseConnection.singleton.Database.CreateConnection())
								{
									try
									{
										using (NorveTor.SQL.Transaction transaction = saveCon.BeginTransaction())
										{
											string headerId = String.Empty;
											if (!SavedRec(transaction, ref curPayRecNum, ref rec2Save, out headerId))
												return;
											SavDed(transaction, curResDat, curPayRecNum);
											_dropMan.UpdateAttachments(Str_Num_Val(Text1[1].Text), curPayRecNum);
											_dropMan.Save(transaction);
											_udfMan.UpdateParentRecord(curPayRecNum);
											_udfMan.Save(transaction, headerId);
											HandleAlerts(transaction, budgetAlerts, curPayRecNum);
											transaction.Commit();
										}
									}
									catch (NorveTor.SQL.Exceptions.SQLException ex)
									{
										Sage.Diagnostics.Log.Exception(ex, "", "");
										Cursor = System.Windows.Forms.Cursors.Default;
										MessageStrings.ShowSQLErrorMessage(ex.Message);
										return;
									}
								}
								if (!PostPayrollRecord(curPayRecNum))
									return;
								break;
							}
					}

					//Defaults
					DftStart = Text1[2].Text;
					// Along with DftStart, the period end and record type are kept as defaults for
					// the next entry. This is set only for new records, even when the record type
					// matched no case.
					DftEnd = Text1[3].Text;
					DftTyp = (int)Str_Num_Val(PayRecCmb[0].Text);
				}

				// LstEmp keeps the employee number, and both change flags are cleared before
				// Mnu_New_Click resets the form.
				LstEmp = Str_Num_Val(Text1[1].Text);
				Changes = 0;
				_udfMan.Changes = false;
				Mnu_New_Click(Mnu_New, eventArgs);
				Cursor = System.Windows.Forms.Cursors.Default;
				// perDms holds the record number from before the save, so only a new record sends
				// the focus to the employee box Text1[1].
				if (perDms == 0M)
				{
					FormManager.Frm_Set_Fcs(Text1[1]);
				}
			}
		} //End of the Mnu_Save_Click event

		// Posts a saved payroll record; returns false when a database error was reported.
		private bool PostPayrollRecord(decimal payRecNum)
		{
			// Uses its own connection and transaction, opened after the record's save has
			// committed. A nonzero Pay_Upd_Pyr result shows any collected errors and rolls back
			// only the posting, yet the method still returns true; only a SQLException returns
			// false.
			using (NorveTor.SQL.Connection postCon = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction postTransaction = postCon.BeginTransaction())
					{
						if (DBPayrollFunctions.Pay_Upd_Pyr(postTransaction, null, 1M, payRecNum, _payTypes) == 0)
						{
							postTransaction.Commit();
							// AssNew handling runs only after the posting commit.
							if (GlobalConstants.AssNew == -1)
								DBFunctions.Dbs_Sav_Frm_AssNewMsg(payRecNum);
						}
						else
						{
							if (postTransaction.HasErrors())
							{
								using (ScrollableMessage sm = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
								{
									sm.Show(postTransaction.CreateConcatenatedError(), ScrollableMessage.MsgBoxIcon.Critical, ScrollableMessage.MsgBoxButtons.OKOnly);
								}
							}
							postTransaction.Rollback();
						}
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					Cursor = System.Windows.Forms.Cursors.Default;
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return false;
				}
			}
			return true;
		}

		// Shows a timecard line error and moves the focus to the offending cell.
		private void ShowTimecardLineError(string message, int row, int leftCol, int col, bool colFirst = false)
		{
			MBMessageBox.mbMsgBox(message);
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			FocusTimecardCell(row, leftCol, col, colFirst);
		}

		private void FocusTimecardCell(int row, int leftCol, int col, bool colFirst = false)
		{
			// Switches to the timecard tab, focuses Grid1 and selects the row. Past row 5 the grid
			// scrolls so the row sits two below the top: row 10 gives TopRow 8, while row 4 gives
			// TopRow 1.
			SSTab1.SelectedIndex = 0;
			FormManager.Frm_Set_Fcs(Grid1);
			Grid1.Row = row;
			if (row > 5)
			{
				Grid1.TopRow = row - 2;
			}
			else
			{
				Grid1.TopRow = 1;
			}
			// colFirst sets Col before LeftCol instead of after. The department, cost code and
			// job/equipment errors pass true.
			if (colFirst)
			{
				Grid1.Col = col;
				Grid1.LeftCol = leftCol;
			}
			else
			{
				Grid1.LeftCol = leftCol;
				Grid1.Col = col;
			}
		}
	}
}
