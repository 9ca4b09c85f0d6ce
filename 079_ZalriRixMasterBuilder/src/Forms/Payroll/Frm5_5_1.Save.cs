/*
 * Validates and saves a daily payroll grid for one work date, and handles the form's template,
 * time card, undo, setting-toggle and date-entry events. Mnu_Save_Click checks each grid row in
 * turn. It stops at the first failing rule and puts the grid cursor on the cell at fault. Lines
 * the user accepts despite having no budget are collected along the way. Only after every row
 * passes does a second connection open one transaction. That transaction deletes dropped lines,
 * updates and inserts lines, and sends a no-budget alert before committing. The two toggle
 * handlers store their menu state in MscTbl, and the saved VerifyCostCodes flag decides whether
 * the save runs its budget check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Data;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using System.Text;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_5_1 : CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Nothing is written until every row has passed validation, so any early return leaves the
		/// database untouched. The save stops at the security check or at the grid-wide validation.
		/// When WrkDte is empty it skips to the "No valid date found!" message.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// This connection serves only validation reads and the final redisplay. All writes go
			// through localConnection2 and its transaction further down.
			using (Connection localConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				System.Text.StringBuilder strMsg = new System.Text.StringBuilder();
				strMsg.Append("");
				string WrkTbl = "";
				string WrkFld = "";
				string WrkFld2 = "";
				string strJobNme = "";
				string strWhere = "";
				decimal dblEmpNum;
				decimal dblEqpNum;
				decimal dblOprEqp;
				decimal dblJobNum;
				decimal dblPhsNum;
				decimal dblCstCde;
				decimal dblLbrBdg = 0;
				decimal dblChgBdg = 0;
				int Typ;
				decimal tme;
				List<string> details = new List<string>();
				// A true result from the security check for the current user and FrmSave ends the
				// handler before any row is examined.
				if (Convert.ToBoolean(MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)))
				{
					return;
				}
				if (WrkDte != "")
				{
					// Any nonzero result from the grid-wide check on column 0 stops the save
					// silently here.
					if (Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0) != 0)
					{
						return;
					}
					Cursor.Current = Cursors.WaitCursor;
					Dictionary<int, string> details2 = new Dictionary<int, string>();
					int insarg = 0;
					// Row 0 holds the column captions, which the messages below read, so data rows
					// run from 1 to dblRowCnt. That count also bounds the insert loop after the
					// updates.
					int dblRowCnt = GridManager.Fnd_Lst(Grid1, 30);
					// Holds job numbers whose status has already been checked, so Dbs_Job_Sts runs
					// once per distinct job, including job 0, per save.
					List<decimal> rowsdone = new List<decimal>();
					for (int iRowcurrent = 1; iRowcurrent <= dblRowCnt; iRowcurrent++)
					{
						// Every cell is parsed with Str_Num_Val, so blank or non-numeric text is
						// compared below as a number rather than as text.
						tme = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 13).ToString());
						Typ = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 10).ToString());
						dblEmpNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 1).ToString());
						dblJobNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 4).ToString());
						dblEqpNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 5).ToString());
						dblPhsNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 8).ToString());
						dblCstCde = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 9).ToString());
						dblOprEqp = MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 18).ToString());
						if (!rowsdone.Contains(dblJobNum))
						{
							// A true result aborts the save and focuses the job cell in column 4.
							// No message is shown from this method in that case.
							if (Data.DBFunctions.Dbs_Job_Sts(localConnection, dblJobNum, iRowcurrent))
							{
								Cursor.Current = Cursors.Default;
								FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Row = iRowcurrent;
								// Rows past 5 scroll so the bad row sits third from the top: row 9
								// gives TopRow 7. Rows 1 to 5 reset TopRow to 1. Every failure
								// branch below repeats this rule.
								if (iRowcurrent > 5)
								{
									Grid1.TopRow = iRowcurrent - 2;
								}
								else
								{
									Grid1.TopRow = 1;
								}
								Grid1.Col = 4;
								Grid1.LeftCol = 4;
								return;
							}
							rowsdone.Add(dblJobNum);
						}
						// Looks up the system pay type of the pay type record whose RecordNumber
						// equals Typ. If no record matches, FirstOrDefault yields 0 and that value
						// is switched on.
						switch (_payTypes.Where(x => x.RecordNumber == Typ).Select(x => x.SystemPayType).FirstOrDefault())
						{
							case (int)SystemPayType.PerDiem:
								// Math.Abs makes negative hours fail too, so -2 hours on a Per
								// Diem line is rejected just like 2.
								if (Math.Abs(tme) > 0)
								{
									MBMessageBox.mbMsgBox("Unable to save. You cannot use Hours with the Per Diem system pay type.");
									Cursor.Current = Cursors.Default;
									FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Row = iRowcurrent;
									if (iRowcurrent > 5)
									{
										Grid1.TopRow = iRowcurrent - 2;
									}
									else
									{
										Grid1.TopRow = 1;
									}
									Grid1.Col = 13;
									Grid1.LeftCol = 10;
									return;
								}
								break;
							case (int)SystemPayType.Miscellaneous:
								if (Math.Abs(tme) > 0)
								{
									MBMessageBox.mbMsgBox("Unable to save. You cannot use Hours with the Miscellaneous system pay type.");
									Cursor.Current = Cursors.Default;
									FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Row = iRowcurrent;
									if (iRowcurrent > 5)
									{
										Grid1.TopRow = iRowcurrent - 2;
									}
									else
									{
										Grid1.TopRow = 1;
									}
									Grid1.Col = 13;
									Grid1.LeftCol = 10;
									return;
								}
								break;
						}
						// A positive job, repaired equipment or operated equipment number makes a
						// nonzero cost code in column 9 mandatory.
						if ((dblJobNum > 0 || dblEqpNum > 0 || dblOprEqp > 0))
						{
							if (dblCstCde == 0)
							{
								MBMessageBox.mbMsgBox("Unable to save. Cost Code required on lines with entry for Job, Equipment Repaired, or Operated Equipment.");
								Cursor.Current = Cursors.Default;
								FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Row = iRowcurrent;
								if (iRowcurrent > 5)
								{
									Grid1.TopRow = iRowcurrent - 2;
								}
								else
								{
									Grid1.TopRow = 1;
								}
								Grid1.Col = 9;
								Grid1.LeftCol = 9;
								return;
							}
						}
						// Job and repaired equipment are mutually exclusive on one line. The
						// cursor goes to column 6, not to either number's column.
						if ((dblJobNum > 0 && dblEqpNum > 0))
						{
							MBMessageBox.mbMsgBox("Unable to save. Both a Job and Equipment Repaired cannot be on the same line!");
							Cursor.Current = Cursors.Default;
							FormManager.Frm_Set_Fcs(Grid1);
							Grid1.Row = iRowcurrent;
							if (iRowcurrent > 5)
							{
								Grid1.TopRow = iRowcurrent - 2;
							}
							else
							{
								Grid1.TopRow = 1;
							}
							Grid1.Col = 6;
							Grid1.LeftCol = 6;
							return;
						}
						// When column 12, the hours or column 14 is nonzero, the line needs an
						// employee, a pay type and a comp code, checked in that order.
						if (Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 12))) > 0 || Math.Abs(tme) > 0 || Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 14))) > 0)
						{
							if (MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 1)) == 0)
							{
								MBMessageBox.mbMsgBox("Unable to save. Missing Employee.");
								Cursor.Current = Cursors.Default;
								FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Row = iRowcurrent;
								if (iRowcurrent > 5)
								{
									Grid1.TopRow = iRowcurrent - 2;
								}
								else
								{
									Grid1.TopRow = 1;
								}
								Grid1.Col = 1;
								Grid1.LeftCol = 1;
								return;
							}
							if (MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 10)) == 0)
							{
								MBMessageBox.mbMsgBox("Unable to save. Missing Pay Type.");
								Cursor.Current = Cursors.Default;
								FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Row = iRowcurrent;
								if (iRowcurrent > 5)
								{
									Grid1.TopRow = iRowcurrent - 2;
								}
								else
								{
									Grid1.TopRow = 1;
								}
								Grid1.Col = 10;
								Grid1.LeftCol = 10;
								return;
							}
							if (MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 16)) == 0)
							{
								MBMessageBox.mbMsgBox("Unable to save. Missing Comp Code.");
								Cursor.Current = Cursors.Default;
								FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Row = iRowcurrent;
								if (iRowcurrent > 5)
								{
									Grid1.TopRow = iRowcurrent - 2;
								}
								else
								{
									Grid1.TopRow = 1;
								}
								Grid1.Col = 16;
								Grid1.LeftCol = 16;
								return;
							}
						}
						else
						{
							// A line with an employee but no amounts still needs a comp code and a
							// pay type, checked here in the reverse order. A line with neither is
							// skipped by both branches.
							if (MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 1)) > 0)
							{
								if (MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 16)) == 0)
								{
									MBMessageBox.mbMsgBox("Unable to save. Missing Comp Code.");
									Cursor.Current = Cursors.Default;
									FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Row = iRowcurrent;
									if (iRowcurrent > 5)
									{
										Grid1.TopRow = iRowcurrent - 2;
									}
									else
									{
										Grid1.TopRow = 1;
									}
									Grid1.Col = 16;
									Grid1.LeftCol = 16;
									return;
								}
								if (MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 10)) == 0)
								{
									MBMessageBox.mbMsgBox("Unable to save. Missing Pay Type.");
									Cursor.Current = Cursors.Default;
									FormManager.Frm_Set_Fcs(Grid1);
									Grid1.Row = iRowcurrent;
									if (iRowcurrent > 5)
									{
										Grid1.TopRow = iRowcurrent - 2;
									}
									else
									{
										Grid1.TopRow = 1;
									}
									Grid1.Col = 10;
									Grid1.LeftCol = 10;
									return;
								}
							}
						}
						// A nonzero value in any of columns 20, 21, 22, 24, 25 or 26 requires
						// operated equipment in column 18.
						if (Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 20))) > 0 || Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 21))) > 0 || Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 22))) > 0 || Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 24))) > 0 || Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 25))) > 0 || Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(iRowcurrent, 26))) > 0)
						{
							if (dblOprEqp == 0)
							{
								MBMessageBox.mbMsgBox("Unable to save. Missing Operated Equipment.");
								Cursor.Current = Cursors.Default;
								FormManager.Frm_Set_Fcs(Grid1);
								Grid1.Row = iRowcurrent;
								if (iRowcurrent > 5)
								{
									Grid1.TopRow = iRowcurrent - 2;
								}
								else
								{
									Grid1.TopRow = 1;
								}
								Grid1.Col = 18;
								Grid1.LeftCol = 18;
								return;
							}
						}

						// The guard on dblOprEqp > 0 keeps two blank equipment cells, both 0, from
						// matching.
						if (dblOprEqp > 0 && dblEqpNum == dblOprEqp)
						{
							MBMessageBox.mbMsgBox("Unable to save. The same equipment number cannot be listed as both Operated Equipment and Equipment Repaired.");
							Cursor.Current = Cursors.Default;
							FormManager.Frm_Set_Fcs(Grid1);
							Grid1.Row = iRowcurrent;
							if (iRowcurrent > 5)
							{
								Grid1.TopRow = iRowcurrent - 2;
							}
							else
							{
								Grid1.TopRow = 1;
							}
							Grid1.Col = 5;
							Grid1.LeftCol = 5;
							return;
						}
						//check work order existance
						if (Grid1.get_TextMatrix(iRowcurrent, 3).Trim() != "")
						{
							// The raw cell text goes to Dbs_Fnd_Wrk. A zero count fails the save,
							// and the message names the column by its caption in row 0.
							decimal dblWrkCnt = Data.DBFunctions.Dbs_Fnd_Wrk(localConnection, Grid1.get_TextMatrix(iRowcurrent, 3));
							if (dblWrkCnt == 0)
							{
								MBMessageBox.mbMsgBox("Unable to save. " + Grid1.get_TextMatrix(0, 3).Trim() + " on Row " + iRowcurrent.ToString().Trim() + " does not exist!");
								Grid1.Row = iRowcurrent;
								Grid1.Col = 1;
								Grid1.Col = 3;
								return;
							}
							else
							{
								// Normalizes the order number: it is trimmed, cut to its first 20
								// characters, uppercased and padded by Str_Pad_Wrd to 20. For
								// example " wo-12 " becomes "WO-12" padded to width 20.
								string ordernumber = MBString.Str_Pad_Wrd(Grid1.get_TextMatrix(iRowcurrent, 3).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(iRowcurrent, 3).Trim().Length, 20)).ToUpper(), 20);
								// details caches normalized order numbers, so the void prompt is
								// asked at most once per order in one save.
								if (!details.Contains(ordernumber))
								{
									// When this query finds no srvinv row for the order with a
									// status other than 5, the user is warned. No is the default
									// answer and cancels the whole save.
									if (DBFunctions.Dbs_Fnd_Qry(localConnection, "select recnum from srvinv where Ucase$(ordnum) = '" + ordernumber.Replace("'", "''") + " ' and status <> 5") == false)
									{
										if (MBMessageBox.mbMsgBox("Warning: The status of the " + Grid1.get_TextMatrix(0, 3).Trim() + " on Row " + iRowcurrent.ToString().Trim() + " is Void.\n\nDo you want to allocate time to this work order?", MsgBoxStyle.YesNo + MsgBoxStyle.DefaultButton2) == MsgBoxResult.No)
										{
											Grid1.Row = iRowcurrent;
											Grid1.Col = 1;
											Grid1.Col = 3;
											return;
										}
									}
									details.Add(ordernumber);
								}
							}
						}
						// The budget check runs only while the Verify Cost Code menu item is
						// checked, and only on lines with a job number.
						if (Mnu_VerifyCostCode.Checked == true)
						{
							// Both budgets are reset per row so an earlier row's figures cannot
							// hide a missing budget on this one.
							dblLbrBdg = 0;
							dblChgBdg = 0;
							if (dblJobNum > 0)
							{
								WrkTbl = "bdglin.labbdg";
								// The SQL is built by concatenating the three decimal values. Only
								// the first returned row is read, taking index 1 of its converted
								// field array.
								strWhere = "Select " + WrkTbl + " From Bdglin where Bdglin.recnum = " + dblJobNum.ToString() + " And Bdglin.phsnum = " + dblPhsNum.ToString() + " And Bdglin.cstcde = " + dblCstCde.ToString();
								string[] WrkStr = new string[2]
								{
									String.Empty,
									String.Empty
								};
								RowData dbFunResult = localConnection.ReadData(strWhere);
								List<string> resList = dbFunResult.GetFieldData();
								if (resList.Count > 0)
								{
									WrkStr = MBString.ConvertToStringArray(resList[0]);
									dblLbrBdg = MBString.Str_Num_Val(WrkStr[1].ToString());
								}
								WrkTbl = "sbcgln.bdgprc";
								// Unlike the labor budget, every matching row here is summed: the
								// budgets of sbcgln lines with csttyp 2 whose prmchg row has
								// status 1.
								strWhere = "Select " + WrkTbl + " From sbcgln,prmchg,sbcgln inner join prmchg on sbcgln.recnum = prmchg.recnum where prmchg.jobnum = " + dblJobNum.ToString() + " And prmchg.phsnum = " + dblPhsNum.ToString() + " And prmchg.status = 1 And sbcgln.cstcde = " + dblCstCde.ToString() + " And sbcgln.csttyp = 2";
								WrkStr = new string[2]
								{
									String.Empty,
									String.Empty
								};
								RowData dbRetRes = localConnection.ReadData(strWhere);
								List<string> resList2 = dbRetRes.GetFieldData();
								foreach (string res in resList2)
								{
									WrkStr = MBString.ConvertToStringArray(res);
									dblChgBdg = dblChgBdg + MBString.Str_Num_Val(WrkStr[1].ToString());
								}

								// The prompt appears only when the two amounts sum to zero. Labor
								// 0 with change 150 passes quietly, while labor 100 with change
								// -100 also sums to 0 and triggers the prompt.
								if ((dblLbrBdg + dblChgBdg) == 0)
								{
									strJobNme = MiddleMan.GetField(localConnection, "actrec", "jobnme", dblJobNum.ToString(), "recnum");
									// The phase name is fetched only for a positive phase. WrkFld2
									// may keep an earlier row's value, but it is printed only in
									// the positive-phase branch.
									if (dblPhsNum > 0)
									{
										{
											var withBlock = new Dictionary<string, string>();
											withBlock.Add("phsnum", dblPhsNum.ToString());
											withBlock.Add("recnum", dblJobNum.ToString());
											WrkFld2 = MiddleMan.GetField(localConnection, "jobphs", "phsnme", withBlock);
										}
									}
									WrkFld = MiddleMan.GetField(localConnection, "cstcde", "cdenme", dblCstCde.ToString(), "recnum");
									// The summary lines end in carriage returns, and the cost type
									// line is fixed at 2 - Labor, matching the csttyp filter
									// above.
									strMsg = new StringBuilder("     Job:   " + dblJobNum.ToString() + " - " + strJobNme + "\r");
									if (dblPhsNum > 0)
									{
										strMsg.Append($"     Phase:   {dblPhsNum.ToString()} - {WrkFld2}\r");
									}
									else
									{
										strMsg.Append("     Phase:\r");
									}
									strMsg.Append($"     Cost Code:   {dblCstCde.ToString()} - {WrkFld}\r");
									strMsg.Append("     Cost Type:   2 - Labor\r");
									// Any answer but Yes aborts the entire save, not just this
									// line.
									if (MBMessageBox.mbMsgBox("Reminder: No budget amount found for line# " + iRowcurrent.ToString().Trim() + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + strMsg.ToString() + "\n\nDo you want to save anyway?", MsgBoxStyle.YesNo + MsgBoxStyle.Question + MsgBoxStyle.DefaultButton2, "") != (int)System.Windows.Forms.DialogResult.Yes)
									{
										Cursor.Current = Cursors.Default;
										return;
									}
									else
									{
										// Each accepted line is stored as tab-separated employee,
										// job, phase, cost code and 2. Its key comes from insarg,
										// so keys run 0, 1, 2 in order of acceptance.
										string details3 = dblEmpNum.ToString() + "\t" + dblJobNum.ToString() + "\t" + dblPhsNum.ToString() + "\t" + dblCstCde.ToString() + "\t" + "2";
										details2.Add(insarg++, details3);
									}
								}
							}
						}
					}
					// toDelete holds the ids that were in orginalDisplayedDailyPayrollLineIDs but
					// are no longer among the grid's row ids.
					List<string> AllRowsIds = Grid1.GetGUIDs();
					List<string> toDelete = new List<string>();
					foreach (string orgId in orginalDisplayedDailyPayrollLineIDs)
					{
						if (!AllRowsIds.Contains(orgId))
						{
							toDelete.Add(orgId);
						}
					}
					// Deletes, updates, inserts and the alert share one transaction. On
					// SQLException Commit is skipped, the error is logged and shown, and Changes
					// stays unchanged.
					using (Connection localConnection2 = DatabaseConnection.singleton.Database.CreateConnection())
					{
						try
						{
							using (Transaction localTransaction = localConnection2.BeginTransaction())
							{
								// remove records
								foreach (string gui in toDelete)
								{
									// Removing the id from AllRowsIds keeps the deleted line out
									// of the update loop below.
									MiddleMan.DeleteRecord(localTransaction, "dlypyr", gui, "_idnum");
									AllRowsIds.Remove(gui);
								}

								int QryPos = 1;
								// Grid row QryPos is paired with AllRowsIds[iRowcurrent], and both
								// advance together. With 4 ids, for example, rows 1 to 3 are
								// updated and QryPos ends at 4.
								for (int iRowcurrent = 1; iRowcurrent < AllRowsIds.Count; iRowcurrent++)
								{
									bool sendException = false;
									List<string> alterFields = new List<string>();
									string[] linedata = new string[Grid1.Cols];
									// Builds the field data for grid row QryPos and fills linedata
									// through the ref argument. The flag is false here and true
									// for new rows.
									List<RecordDataInfo> recordinfo = PopulateRecordDataInfo(QryPos, false, ref linedata);
									// When IsLineDataModified is false and the line exists, all 30
									// field names are passed. When it is false and the line is
									// missing, the update is skipped. When it is true, the list
									// passed stays empty.
									if (!IsLineDataModified(linedata, AllRowsIds[iRowcurrent]))
									{
										if (LineExistsInDatabase(localTransaction, AllRowsIds[iRowcurrent]))
										{
											alterFields.Add("empnum");
											alterFields.Add("dscrpt");
											alterFields.Add("wrkord");
											alterFields.Add("jobnum");
											alterFields.Add("eqpnum");
											alterFields.Add("loctax");
											alterFields.Add("crtfid");
											alterFields.Add("phsnum");
											alterFields.Add("cstcde");
											alterFields.Add("paytyp");
											alterFields.Add("paygrp");
											alterFields.Add("payrte");
											alterFields.Add("payhrs");
											alterFields.Add("pcerte");
											alterFields.Add("pieces");
											alterFields.Add("cmpcde");
											alterFields.Add("dptmnt");
											alterFields.Add("opreqp");
											alterFields.Add("eqpunt");
											alterFields.Add("oprhrs");
											alterFields.Add("stdhrs");
											alterFields.Add("idlhrs");
											alterFields.Add("bllunt");
											alterFields.Add("oprbll");
											alterFields.Add("stdbll");
											alterFields.Add("idlbll");
											alterFields.Add("usrdf1");
											alterFields.Add("ntetxt");
											alterFields.Add("absnce");
											alterFields.Add("lineid");
										}
										else
										{
											sendException = true;
										}
									}
									if (!sendException)
										MiddleMan.IsUpdatedRecord(localTransaction, "dlypyr", recordinfo, AllRowsIds[iRowcurrent], "_idnum", alterFields);
									// QryPos advances even for skipped lines so later grid rows
									// stay paired with their ids.
									QryPos += 1;
								}

								//Check for new rows that need to be added.
								if (AllRowsIds.Count <= dblRowCnt)
								{
									// Rows past those paired with ids are inserted. Continuing the
									// example, with dblRowCnt 6, rows 4, 5 and 6 become new
									// records.
									for (; QryPos <= dblRowCnt; QryPos++)
									{
										string[] linedata = new string[Grid1.Cols];
										List<RecordDataInfo> recordinfo = PopulateRecordDataInfo(QryPos, true, ref linedata);

										string tmpstr = string.Empty;
										MiddleMan.AddNewParentRecord(localTransaction, "dlypyr", recordinfo, out tmpstr);
									}
								}

								// An alert is sent only when the user chose to save at least one
								// line with no budget, and it carries the collected list and the
								// work date.
								if (details2.Count > 0)
								{
									ProgramAlertManager.ProgramAlert palert = ProgramAlertManager.InitializeAlert();
									palert.RecordNumber = -1;
									palert.DrillTable = "dlypyr";
									palert.TransactionSource = 18; // 5-5-1 Daily Payroll Entry, as ProgramAlertManager reads source 18
									palert.TransactionEnteredBy = GlobalConstants.CurUsr;
									palert.JobCostNoBudget = details2.Count > 0;
									palert.JobCostNoBudgetList = details2;
									palert.TransactionDate = WrkDte;
									ProgramAlertManager.SendProgamAlerts(localTransaction, palert);
								}
								// Committing after the alert makes the alert part of the same unit
								// as the payroll changes.
								localTransaction.Commit();
							}
						}
						catch (SQLException err)
						{
							Sage.Diagnostics.Log.Exception(err, "", "");
							MessageStrings.ShowSQLErrorMessage(err.Message);
							Cursor.Current = Cursors.Default;
							return;
						}
						// Clearing Changes and redisplaying WrkDte through the still-open first
						// connection reloads the saved lines.
						Changes = 0;
						Cursor.Current = Cursors.Default;
						MBMessageBox.mbMsgBox("This daily payroll record has been saved.");
						Dsp_Rcd(localConnection, WrkDte);
						return;
					}
				}
				// Reached only when WrkDte is empty.
				MBMessageBox.mbMsgBox("No valid date found!");
			}
		}
		/// <summary>
		/// Saves under the key "M5M5M1", the same key Mnu_Template_Click loads from.
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M5M5M1");
		}
		/// <summary>
		/// A non-empty DlgTxt after the Templates dialog closes means a template was chosen. The
		/// handler then loads it, blanks column 30 in every loaded row and reruns the cell-enter
		/// handler. The menu item is disabled once no templates remain.
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.TmpltFrm = "M5M5M1";
			FormManager.Frm_Shw_Frm(Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt != "")
			{
				FormManager.Frm_Lod_Tmp(this, "M5M5M1", GlobalConstants.DlgTxt, ref Changes);
				for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
				{
					Grid1.set_TextMatrix(i, 30, "");
				}
				Grid1_EnterCell(Grid1, eventArgs);
			}
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}
		/// <summary>
		/// A restricted Tag ends the handler. FrmPrd and FrmSave reach the time card dialog through
		/// globals. Clr551 is zeroed before the dialog, and -1 afterwards triggers Mnu_New_Click
		/// and is reset to 0.
		/// </summary>
		public void Mnu_TimeCards_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag is object && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			GlobalConstants.Clr551 = 0;
			GlobalConstants.PmPrd = FrmPrd;
			GlobalConstants.PmSave = FrmSave;
			FormManager.Frm_Shw_Frm(CreateTimecards.DefInstance, 1);
			if (GlobalConstants.Clr551 == -1)
			{
				GlobalConstants.Clr551 = 0;
				Mnu_New_Click(Mnu_New, eventArgs);
			}
		}
		/// <summary>
		/// When Text2 is active, undo goes through Grd_Ctl. Otherwise Ctrl+Z is sent as keystrokes
		/// to whatever control has focus.
		/// </summary>
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (this.ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				return;
			}
			SendKeys.Send("^Z");
		}
		public void Mnu_UseHighRate_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string strsql = String.Empty;
			// Inverts the check mark: Checked == false converts to 1 or 0 and back to a bool.
			Mnu_UseHighRate.Checked = Convert.ToBoolean(Convert.ToInt32(Mnu_UseHighRate.Checked == false));
			strsql = "M5M2M2UseHigh";
			// The setting name is padded to 150 to match the dtanme key. dtalin receives "True" or
			// "False" from bool.ToString, and the check mark keeps its new state even if the write
			// raises SQLException.
			strsql = MBString.Str_Pad_Wrd(strsql, 150);
			using (Connection localConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction localTransaction = localConnection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(localTransaction, "MscTbl", "dtalin", Mnu_UseHighRate.Checked.ToString(), strsql, "dtanme");
						localTransaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
		public void Mnu_VerifyCostCode_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string strsql = String.Empty;
			// Same inversion and MscTbl write as Mnu_UseHighRate_Click, under the padded name
			// "VerifyCostCodes". Mnu_Save_Click reads this menu item's Checked state to decide
			// whether to run its budget check.
			Mnu_VerifyCostCode.Checked = Convert.ToBoolean(Convert.ToInt32(Mnu_VerifyCostCode.Checked == false));
			strsql = "VerifyCostCodes";
			strsql = MBString.Str_Pad_Wrd(strsql, 150);
			using (Connection localConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction localTransaction = localConnection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(localTransaction, "MscTbl", "dtalin", Mnu_VerifyCostCode.Checked.ToString(), strsql, "dtanme");
						localTransaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Gfc(ref Changes, (VbxTextBox)eventSender);
		}
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Modifier flags sit above the low 16 bits of Keys, so dividing by 0x10000 gives 1 for
			// Shift, 2 for Ctrl and 4 for Alt. Shift+A is 0x10041 and yields 1.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			FormManager.Frm_Key_Dwn((VbxTextBox)eventSender, KeyCode, Shift, ref Changes);
		}
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// A KeyAscii of 0 from Frm_Txt_Lng suppresses the key. Any other value is written
			// back, so the helper may substitute a character.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, (VbxTextBox)eventSender);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char)KeyAscii;
		}
		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The redisplay happens only when the sender's form has the same caption as the active
			// form. It always reads Text1[0], and an unparseable date leaves WrkDte and the grid
			// unchanged.
			if ((System.Windows.Forms.Form.ActiveForm != null))
			{
				if (((VbxTextBox)eventSender).FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
				{
					string strDte = MBDate.FormatDate(Text1[0].Text);
					if (strDte != String.Empty)
					{
						using (Connection localConnection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							WrkDte = strDte;
							Dsp_Rcd(localConnection, WrkDte);
						}
					}
				}
			}
		}
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Each edit in Text2 is passed with the grid to Grd_Tbc.
			GridManager.Grd_Tbc(Grid1, Text2);
		}
	}
}
