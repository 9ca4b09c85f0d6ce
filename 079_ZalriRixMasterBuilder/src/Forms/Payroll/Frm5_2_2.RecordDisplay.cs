/*
 * Loads a payroll time record and its employee details into the form, and sets which controls stay
 * enabled from the record's status, check year and the user's rights. The form's text boxes and
 * grids hold the state that the methods share. Dsp_Rcd must run first: it sets the original check
 * year and the warning flag that the check-year methods read, and it wraps one field in braces
 * that SavedRec strips before saving. Dte_Hrs and DefaultOvertimePayType total hours from the time
 * grid. Fil_Clc_Grd and SavDed fill and save the deduction grid, and
 * DailyFieldReportImportSetPayRte sets a pay rate on one time row.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.Foundation;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_2 : VbxForm
	{
		/// <summary>
		/// Shows record RcdNum, or leaves the form unchanged when RcdNum is zero. A read result of
		/// -1 runs the full display path. A result of 0 clears the history lists and the
		/// custom-field parent. Any other result discards pending changes and starts a new record.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int RedDedFlag = 0;
			string LstPrd = string.Empty;
			string Dly = string.Empty;
			string StrSav = string.Empty;
			string GrpNme = string.Empty;
			string DptCde = string.Empty;
            string DptNme = string.Empty;
			int WrkFlg = 0;
			decimal SltRte = 0;
			decimal HghRte = 0;
			string JobCde = string.Empty;
			decimal Asn = 0;
			string EtrNam = string.Empty;
			string LdgAcc = string.Empty;
			string Dsc = string.Empty;
			string Dte = string.Empty;
			string Day = string.Empty;
			int PryPrc = 0;
			int FsdCrf = 0;
			int DefHrs = 0;
			string GrsCde = string.Empty;
			int ChkYr = 0;
			var cmd = string.Empty;
			int LinNum = 0;
			int RecStatus = 0;

			if (RcdNum != 0)
			{
				Text1[0].Text = RcdNum.ToString();
			}
			else
			{
				return;
			}
			// These are reset before the read so values from the previously shown record don't
			// carry over; the check-year test further down may set canEditOrVoid back to false.
			canEditOrVoid = true;
			OriginalCheckDateYear = 0;
			OriginalCheckDate = string.Empty;

			int readRecResult = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, LstPrd, ref RedDedFlag);
			if (readRecResult == -1)
			{
				DisplayImportantNote(string.Empty);
				_dropMan.ClearAll();

				_udfMan.ClearAll();
				_udfMan.Populate(ThsFle, RcdNum);
				_udfMan.ParentRecordExists = true;
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				{
					ShowCustomFieldsScreen(true, false);
				}

				System.Windows.Forms.Application.DoEvents();
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[1].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

				// The stored status number is replaced by "number - label". The status is read
				// back from this text further down, so the number must stay first. Values outside
				// 1 to 5 keep their raw text.
				switch ((int) MBString.Str_Num_Val(Text1[40].Text))
				{
					case 1:
						Text1[40].Text = "1 - Open";
						break;
					case 2:
						Text1[40].Text = "2 - Computed";
						break;
					case 3:
						Text1[40].Text = "3 - Posted";
						break;
					case 4:
						Text1[40].Text = "4 - Reverse";
						break;
					case 5:
						Text1[40].Text = "5 - Void";
						break;
				}
				// IsCheckDateChangedToDifferentYear compares later edits with this original year,
				// and clearing the accepted flag makes the year warning apply again to each newly
				// shown record.
				LstChk = Text1[4].Text;
				OriginalCheckDate = Text1[5].Text;
				OriginalCheckDateYear = MBDate.GetYearValue(Text1[5].Text);
				CheckYearChangedWarningAccepted = false;
				
				// read timecard with line numbers, required in multi day hours report.
				cmd = ("tmcdln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
				StrSav = "Select " + cmd + " from tmcdln where recnum = " + RcdNum.ToString() + " order by tmcdln.linnum";
				int Rws = DBFunctions.ReadGrid(connection, StrSav, cmd, Grid1, Text2, true, false);

				int Lst = GridManager.Fnd_Lst(Grid1);
				
				// Check for Job Level Security after the time card data got populated in grid
				for (int Cnt = 1; Cnt <= Lst; Cnt++)
				{
					if (GlobalConstants.UserSubjectToJobLevelSecurity)
					{
						var selectedJob = MBString.Str_Num_Val(Grid1.get_TextMatrix(Cnt, 5));
                        
						if (!JobSecurity.HasAccessToJobRecord(selectedJob))
						{
							Grid1.set_RowHeight(Cnt, 0);
						}
					}
				}
				
				// For Computed (2) or Posted (3) records of pay record type 1, 7 or 2, each time
				// row is copied into the arrays. The arrays are 1-based with slot 0 unused, so
				// they are sized to the last row plus one.
				RecStatus = (int) MBString.Str_Num_Val(Text1[40].Text);
				switch (RecStatus)
				{
					case 2 : 
					case 3 : 
						// 1 Open, 2 Computed, 3 Posted, 4 Reverse, 5 Void
						WrkFlg = (int) MBString.Str_Num_Val(PayRecCmb[0].Text);
						switch (WrkFlg)
						{
							case 1 : 
							case 7 : 
							case 2 : 
								Lst = GridManager.Fnd_Lst(Grid1);
								DteAry = new string[Lst + 1];
								DayAry = new string[Lst + 1];
								DscAry = new string[Lst + 1];
								CrtAry = new string[Lst + 1];
								UsrAry = new string[Lst + 1];
								NteAry = new string[Lst + 1];
								AbsAry = new string[Lst + 1];
								for (int ndx_Grd = 1; ndx_Grd <= Lst; ndx_Grd++)
								{
									Dte = Grid1.get_TextMatrix(ndx_Grd, 1);
									DteAry[ndx_Grd] = Dte;
									Day = Grid1.get_TextMatrix(ndx_Grd, 2);
									DayAry[ndx_Grd] = Day;
									Dsc = Grid1.get_TextMatrix(ndx_Grd, 3);
									DscAry[ndx_Grd] = Dsc;
									// Keeps only the first character of column 8; Math.Min makes
									// an empty cell give "" and not throw.
									StrSav = Grid1.get_TextMatrix(ndx_Grd, 8).Substring(0, Math.Min(Grid1.get_TextMatrix(ndx_Grd, 8).Length, 1));
									CrtAry[ndx_Grd] = StrSav;
									UsrAry[ndx_Grd] = Grid1.get_TextMatrix(ndx_Grd, 20);
									NteAry[ndx_Grd] = Grid1.get_TextMatrix(ndx_Grd, 21);
									AbsAry[ndx_Grd] = Grid1.get_TextMatrix(ndx_Grd, 19);
								} 
								break;
						}
						break;
				}

				// With CurrentPayrollYear Y, a check year of Y-1 or later stays editable and Y-2
				// locks the record. When Y is 0 the flag keeps the true set at the start.
				if (this.CurrentPayrollYear > 0)
				{
					ChkYr = MBDate.GetYearValue(this.Text1[5].Text);
					this.canEditOrVoid = ChkYr >= (CurrentPayrollYear - 1); 
					
				}
				
				Ebl_Gds();
				if (Text1[31].Text != string.Empty)
				{
					Btn_View[1].Enabled = true;
					Mnu_GoToTrans.Enabled = true;
				}
				else
				{
					Btn_View[1].Enabled = false;
					Mnu_GoToTrans.Enabled = false;
				}
				PayRecCmb[0].Enabled = false;
				mbToolBar1.SetCommandButtonEnablement("btnCut", true);
				Mnu_Delete.Enabled = true;
				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
				Mnu_Paste.Enabled = false;
				Mnu_Template.Enabled = false;
				// The state sick hours summary is offered only for Open (1) records.
				bool statePayrollInspectorSummaryStatus = RecStatus == 1;
				Mnu_StateSickHoursSummary.Enabled = statePayrollInspectorSummaryStatus;
				Btn_View[5].Enabled = statePayrollInspectorSummaryStatus;

				// The value is shown wrapped in braces. SavedRec removes the first and last
				// characters before saving, so the two must stay paired.
				if (Text1[18].Text != string.Empty)
				{
					if (!Text1[18].Text.StartsWith("{"))
					{
						Text1[18].Text = "{" + Text1[18].Text + "}";
					}
				}
				else
				{
					Text1[18].Text = string.Empty;
				}

				decimal EmpId = 0;
				StrSav = string.Empty;
				EmpId = MBString.Str_Num_Val(Text1[1].Text);
				// Reads the employee fields as one tab-delimited string. Each Str_Nxt_Str call
				// removes the next field through ref, so the order of these assignments must match
				// the column list.
				StrSav = MiddleMan.GetField(connection, "employ", "salary,wrkcmp,paygrp,taxste,payprd,paypst," + "exmovr,crtrpt,dirdep,locwrk,loctax,vacdue,accvac,vacrte", EmpId.ToString(), "recnum");
                Salary = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                decimal Cmp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                decimal Grp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                EmpSte = MBString.Str_Nxt_Str(1, ref StrSav, "\t");
                EmpPrd = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                EmpPst = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                OTExmpt = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                NoCert = MBString.Str_Nxt_Str(1, ref StrSav, "\t");
                int DirDep = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                EmpWorkLocale = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                EmpResLocale = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                VacDue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                AccumulatedVacationHours = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
                VacationRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));

				// Each label is built as "code - name" only when the lookup returns a name;
				// otherwise it stays empty.
				EmpCmp = "";
				if (Cmp > 0)
				{
					GrpNme = MiddleMan.GetField(connection, "wkrcmp", "cdenme", Cmp.ToString(), "recnum");
					if (GrpNme != "")
					{
						EmpCmp = Cmp.ToString().Trim() + " - " + GrpNme;
					}
				}
				EmpGrp = "";
				if (Grp > 0)
				{
					DptNme = MiddleMan.GetField(connection, "paygrp", "grpnme", Grp.ToString(), "recnum");
					if (DptNme != "")
					{
						EmpGrp = Grp.ToString().Trim() + " - " + DptNme;
					}
				}
				// The department takes two lookups: the employee's paypst record gives the
				// department code, then dptmnt gives its name.
				EmpDpt = "";
				if (EmpPst > 0)
				{
					DptCde = MiddleMan.GetField(connection, "paypst", "dptmnt", EmpPst.ToString(), "recnum");
					if (DptCde != "")
					{
						DptNme = MiddleMan.GetField(connection, "dptmnt", "dptnme", DptCde, "recnum");
						if (DptNme != "")
						{
							EmpDpt = DptCde.Trim() + " - " + DptNme;
						}
					}
				}
				// Direct deposit stays usable only for direct-deposit employees on an editable
				// record.
				if (DirDep == 1 && this.canEditOrVoid) { DirDepos.Enabled = true; }
				else { DirDepos.Enabled = false; }

				ShowEmployeeAccruedVacationDue();

				// The ACA and federal overtime fields apply only to the PayrollTaxIncome edition;
				// red text marks values whose override box is checked.
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.PayrollTaxIncome)
				{
					SetACAHoursVariablesAndTextboxes();
					if (this.chkACAOverride.Checked)
					{
						Text1[44].ForeColor = Color.Red;
						Text1[45].ForeColor = Color.Red;
					}
					else
					{
						Text1[44].ForeColor = SystemColors.WindowText;
						Text1[45].ForeColor = SystemColors.WindowText;
					}

					SetFederalOvertimeFieldsEnablement();
					if (this.chkFedOvtOverride.Checked)
					{
						Text1[51].ForeColor = Color.Red;
						Text1[52].ForeColor = Color.Red;
					}
					else
					{
						Text1[51].ForeColor = SystemColors.WindowText;
						Text1[52].ForeColor = SystemColors.WindowText;
					}
				}

				// The EnterCell handlers are called with the grids as sender, as if the user had
				// entered the current cells, once all header and grid data are loaded.
				Clc_Grd();
				Grid1_EnterCell(Grid1, new EventArgs());
				Grid2_EnterCell(Grid2, new EventArgs());
				
				if (IsShowingFieldHistory)
				{
					SetFieldHistoryIndicators();

					if (this._udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
					{
						this.customFields.SetFieldHistoryIndicators();
					}
				}

				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
				sortedEditableGridWithLineNum = false;
				// Save, delete and the change commands follow canEditOrVoid, overriding the
				// unconditional enabling of delete and cut above.
				this.Mnu_Save.Enabled = this.canEditOrVoid;
				mbToolBar1.SetCommandButtonEnablement("btnSave", this.canEditOrVoid);
				Mnu_Delete.Enabled = this.canEditOrVoid;
				mbToolBar1.SetCommandButtonEnablement("btnCut", this.canEditOrVoid);

				Mnu_ChangeJobForComputedPayroll.Enabled = this.canEditOrVoid;
				Mnu_ChangePeriodForPostedRecords.Enabled = this.canEditOrVoid;
			}
			else if (readRecResult == 0)
			{
				// Read result 0: fresh history lists and hidden notes. The custom fields are
				// refreshed with no existing parent record, and the bolted screen, if visible, is
				// pointed at the number in the key box.
				headerHistories = new List<FieldChange>();
				timecardGridHistories = new List<FieldChange>();

				ImportantNotes.Visible = false;

				RefreshCustomFields();
				_udfMan.ParentRecordExists = false;

				if (_udfMan.IsBoltedEntryScreen && this.customFields != null && this.customFields.Visible)
				{
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);
				}
			}
			else
			{
				Changes = 0;
				this.New_Rcd();
			}
			System.Windows.Forms.Application.DoEvents();
			// Runs after all three result branches.
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
			GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3, true);
		}
		
		/// <summary>
		/// True only when an original year is known (above 0) and the box holds a valid date whose
		/// year differs. A half-typed or invalid date returns false, so no warning fires while the
		/// date is being entered.
		/// </summary>
		private bool IsCheckDateChangedToDifferentYear()
		{
			if (!MBDate.MbIsDate(this.Text1[5].Text))
			{
				return false;
			}

			return (this.OriginalCheckDateYear > 0 && MBDate.GetYearValue(this.Text1[5].Text) != this.OriginalCheckDateYear);
		}

		/// <summary>
		/// Returns nothing; callers learn the outcome only through CheckYearChangedWarningAccepted.
		/// Users without supervisor rights, or without payroll admin rights while a payroll admin
		/// exists, get a message and the flag stays false, so each attempt warns again. Entitled
		/// users get a yes/no prompt.
		/// </summary>
		private void WarnCheckDateChangedToDifferentYear(bool isSavingRecord)
		{
			if (!this.CheckYearChangedWarningAccepted)
			{
				// The Canada edition uses the spelling "cheque" in every message.
				string dateNomenclature = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada ? "cheque" : "check";

				if (!Security.IsCurrentUserSupervisor || (PayrollSecurity.PayrollAdminExists && !PayrollSecurity.UserHasPayrollAdminRights))
				{
					// When called during a save, the message starts with "Unable to save."
					var warning = isSavingRecord ? "Unable to save. " : string.Empty;

					if (Security.IsCurrentUserSupervisor)
					{
						MBMessageBox.mbMsgBox(warning + "You also need payroll administration rights to change the year of a " + dateNomenclature + " date.");
					}
					else if (PayrollSecurity.PayrollAdminExists)
					{
						MBMessageBox.mbMsgBox(warning + "You need both company administrator rights and payroll administration rights to change the year of a " + dateNomenclature + " date.");
					}
					else
					{
						MBMessageBox.mbMsgBox(warning + "You need company administrator rights to change the year of a " + dateNomenclature + " date.");
					}
				}
				else
				{
					// A return of 7 moves focus back to the check date and leaves the flag false;
					// any other answer accepts the change until Dsp_Rcd resets the flag.
					if (MBMessageBox.mbMsgBox("Warning: You are changing the year of the " + dateNomenclature + " date. Changing the year on the " + dateNomenclature + " date will cause " + AppInit.GateKeeper.FullProdName + " to recalculate payroll reports.\n\nDo you want to continue?", 260) == 7)
					{
						FormManager.Frm_Set_Fcs(Text1[5]);
						return;
					}
					this.CheckYearChangedWarningAccepted = true;
				}
			}
		}

		public void Dte_Hrs()
		{
			string sSysTyp = string.Empty;
			string s = string.Empty;
			int SysTyp = 0;
			string PrvDte = string.Empty;
			string sDly = string.Empty;
			string Hrt = string.Empty;
			int Rnm = 0;

			// Reads columns 1 (date), 11 (pay type) and 14 (hours) for the rows above the current
			// row as carriage-return delimited strings, which are then taken apart in step.
			Rnm = Grid1.Row - 1;
			Hrt = GridManager.Grd_Get(Grid1, 1, Rnm, 1, 1);
			sSysTyp = GridManager.Grd_Get(Grid1, 1, Rnm, 11, 11);
			sDly = GridManager.Grd_Get(Grid1, 1, Rnm, 14, 14);
			// The field Hrt is reset each time the date changes, so it ends as the total for the
			// last run of equal dates. Rows dated D1 8, D2 5, D2 3 give 8, then 5, then 8.
			while (Hrt.Length > 0)
			{
				Cdt = MBString.Str_Nxt_Str(1, ref Hrt, "\r");
				SysTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref sSysTyp, "\r"));
				s = MBString.Str_Nxt_Str(1, ref sDly, "\r");
				if (Cdt != PrvDte) { this.Hrt = (decimal)0.0; }
				// Overtime and premium rows add zero, so only the other pay types count toward the
				// daily total.
				if (SysTyp == (int)SystemPayType.OVERTIME || SysTyp == (int)SystemPayType.PREMIUM) { s = ""; }
				this.Hrt = this.Hrt + MBString.Str_Num_Val(s); 
				PrvDte = Cdt;
			}
		}

        /// <summary>
        /// Determines whether overtime pay type in time record needs to be chosen by default.
        /// </summary>
        /// <param name="enteredDate">Date of the time record row.</param>
        /// <returns>overtime flag; true if the employee has 40 or more regular hours in the week of the entered date</returns>
        public bool DefaultOvertimePayType(string enteredDate)
		{
			// For a biweekly employee (EmpPrd 2), hours from the second week of the period are
			// kept apart from the first week's.
			decimal weekHours = 0;
            decimal biweeklyHours = 0;

			bool overtimeFlag = false;

			string str = string.Empty;

			str = Text1[2].Text;
			int lastRow = GridManager.Fnd_Lst(Grid1);
			int firstDay = 0;
			int lastDay = 0;
			int enteredDateInt = 0;

			// Needs both the period start (Text1[2]) and end (Text1[3]), and an entered date
			// inside them; otherwise the result is false.
			if (str.Length > 0)
			{
				str = Text1[3].Text;
				if (str.Length > 0)
				{
					firstDay = MBDate.Date2Num(Text1[2].Text);
					lastDay = MBDate.Date2Num(Text1[3].Text);

					enteredDateInt=MBDate.Date2Num(enteredDate);
					if(enteredDateInt >= firstDay && enteredDateInt <= lastDay)
					{
						using (DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							for (int curRow = 1; curRow <= lastRow; ++curRow)
							{
								str = Grid1.get_TextMatrix(curRow, 1);
								int rowPayType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(curRow, 11));
								// The grid holds a pay type record number, which is mapped to its
								// system pay type; a number not found in _payTypes yields 0.
								int rowSysType = _payTypes.Where(x => x.RecordNumber == rowPayType).Select(x => x.SystemPayType).FirstOrDefault();

								var rowRegHours = MBString.Str_Num_Val(Grid1.get_TextMatrix(curRow, 14));
								if (str.Length != 0)
								{
									if (rowSysType == (int)SystemPayType.REGULAR)
									{
										int rowDate = MBDate.Date2Num(str);

										// Date is in Pay Period
										if (rowDate >= firstDay && rowDate <= lastDay)
										{
											// if pay period is biweekly and row is in second week, save to next hours.
											// else save to week hours.
											if(EmpPrd==2 && rowDate >=firstDay+7)
											{
												biweeklyHours += rowRegHours;
											}
											else
											{
												weekHours += rowRegHours;
											}
										}
									}
								}
							} 
							// An entered date of N+9 for a biweekly employee is judged against
							// second-week hours only; otherwise first-week or whole-period hours
							// are used.
							if (EmpPrd == 2 && enteredDateInt >= firstDay+7)
							{
								overtimeFlag = biweeklyHours >= 40;
							}
							else
							{
								overtimeFlag = weekHours >= 40;
							}
						}

					}
				}
			}
			return overtimeFlag;
		}

		/// <summary>
		/// Builds the deduction list text, one line per payded record: "recnum - clcnme", a tab,
		/// then the type label and a carriage return. The text goes into Grid2 through Grd_Put, and
		/// the resulting grid text is kept in ClcDta.
		/// </summary>
		public void Fil_Clc_Grd()
		{
			int clctyp = 0;
			string Crd = string.Empty;
			// character, carriage return delimited array
			string cmd = string.Empty;
			string c = string.Empty;
			cmd = "payded.recnum,payded.clcnme,payded.clctyp";
			cmd = "Select " + cmd + " from payded order by payded.recnum";
			string[] d = new string[4];

			RowData rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, cmd);
			var AllFldAry = rowData.GetFieldData();
			foreach (var fldary in AllFldAry)
			{

				// The fields are read from indexes 1 to 3 in select order. A type outside 1 to 5
				// adds neither label nor row break.
				d = MBString.ConvertToStringArray(fldary);
				Crd = Crd + d[1] + " - " + d[2] + "\t";
				clctyp = (int) MBString.Str_Num_Val(d[3]);
				switch (clctyp)
				{
					case 1 : 
						Crd = Crd + "1 - Deduct from Employee\r";
						break;
					case 2 : 
						Crd = Crd + "2 - Add to Gross\r";
						break;
					case 3 : 
						Crd = Crd + "3 - Employer Cost\r";
						break;
					case 4 : 
						Crd = Crd + "4 - Add/Deduct\r";
						break;
					case 5 : 
						Crd = Crd + "5 - Accrue Hours\r";
						break;
				}
			}
			if (Crd.Length > 0)
			{
				GridManager.Grd_Put(Grid2, 1, 0, 1, 2, Crd);
			}

			ClcDta = Grid2.CtlText;
		}

		/// <summary>
		/// Rows whose column 1 is positive fill the 1-based arrays at their own row index; other
		/// rows keep default zero or null entries. ClcLmt and ClcOth are passed with all-zero
		/// entries.
		/// </summary>
		private void SavDed(Transaction transaction, ClcAry[] ClcPrp, decimal RcdNbr)
		{
			string StrSav = string.Empty;
			int Det = 0;
            Cursor.Current = Cursors.WaitCursor;
            int Lst = GridManager.Fnd_Lst(Grid2);
			int[] ClcDdn = new int[Lst + 1];
			decimal[] EmpDdn = new decimal[Lst + 1];
			string[] ClcTxt = new string[Lst + 1];
			decimal[] ClcLmt = new decimal[Lst + 1];
			decimal[] ClcOth = new decimal[Lst + 1];

			for (int Ctr = 1; Ctr <= Lst; Ctr++)
			{
				Det = (int) MBString.Str_Num_Val(Grid2.get_TextMatrix(Ctr, 1));
				if (Det > 0)
				{
					ClcDdn[Ctr] = Det;
					EmpDdn[Ctr] = MBString.Str_Num_Val(Grid2.get_TextMatrix(Ctr, 3));
					ClcTxt[Ctr] = Grid2.get_TextMatrix(Ctr, 4);
				}
			}

			// Clc_Red_Ded fills ClcPrp from the collected numbers before they are saved.
			Clc_Red_Ded(ClcDdn, ref ClcPrp);
			// When the grid has rows, the parent id and employee number come from payrec in that
			// tab order, and the payroll year from dbprps. With no rows, the record's tmcddd rows
			// are deleted.
			if (Lst  > 0)
			{
				string fieldValues = MiddleMan.GetField(transaction, "payrec", "_idnum,empnum", RcdNbr.ToString(), "recnum");
				string parentID = MBString.Str_Nxt_Stx(ref fieldValues, "\t");
				decimal employeeID = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref fieldValues, "\t"));
				string StrPrd = MiddleMan.GetField(transaction, "dbprps", "pryear", "", "");
				int PrvYr = (int) MBString.Str_Num_Val(StrPrd);
				DBPayrollFunctions.Pay_Sav_Pyd(transaction, parentID, 2, RcdNbr, ClcPrp, EmpDdn, ClcTxt, ClcLmt, ClcOth, employeeID, Text1[5].Text, PrvYr);
			}
			else
			{
				StrSav = "Select recnum from tmcddd Where recnum = " + RcdNbr.ToString();
				MiddleMan.DeleteRecords(transaction, StrSav);
			}
            Cursor.Current = Cursors.Default;
		}

		private bool SavedRec(Transaction transaction, ref decimal RcdNbr, ref string RcdStr, out string parentID)
		{
			string StrSav = string.Empty;

			// Removes the last and then the first character, so "{abc}" becomes "abc". This undoes
			// the braces added by Dsp_Rcd, and the box keeps the stripped text after the save.
			if (Text1[18].Text != "")
			{
				StrSav = Text1[18].Text;
				StrSav = StrSav.Substring(0, StrSav.Length - 1);
				StrSav = StrSav.Substring(StrSav.Length - (StrSav.Length - 1));
				Text1[18].Text = StrSav;
			}


            this.Cursor = Cursors.WaitCursor;

			// Save main record : 

			RcdNbr = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, string.Empty, out parentID);
			RcdStr = RcdNbr.ToString();

			this.Cursor = Cursors.Default;
			if (RcdNbr == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns a comma list of popup items to disable; an empty string leaves them all enabled.
		/// </summary>
		private void Set_Disabl_Pop(ref string Disabled)
		{
			int PayRecTyp = 0;
			Disabled = string.Empty;

			PayRecTyp = (int) MBString.Str_Num_Val(PayRecCmb[0].Text);
			switch (PayRecTyp)
			{
				// For pay record types 1, 7 and 2, the items are disabled once the status is above
				// 1 (Open).
				case 1 : 
				case 7 : 
				case 2 : 
					// 1 Open, 2 Computed, 3 Posted, 4 Reverse, 5 Void
					if (MBString.Str_Num_Val(Text1[40].Text) > 1)
					{ //   1 Open
						//  disable all but view records summary
						Disabled = "4,6,8,9,10";
					}

					break;
				default : 
					// For other types, a new record (number 0) disables the items only when the
					// type isn't 4 and the first tab is selected; a saved record always disables
					// them.
					if (MBString.Str_Num_Val(Text1[0].Text) == 0)
					{ 
						if (PayRecTyp != 4 && SSTab1.SelectedIndex == 0)
						{
							//  disable time and dollar amounts grids
							Disabled = "4,6,8,9,10";
						}
					}
					else
					{
						//  disable All New record benches
						Disabled = "4,6,8,9,10";
					}
					break;
			}
		}

		private void DailyFieldReportImportSetPayRte(Connection connection, int systemPayType, int row)
		{
			// Column 12 holds a pay group number. Only a positive number reads the group's three
			// rates; a blank cell sets usePayrate, which forces the form's own rates.
			decimal PayRt1 = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 12));

			decimal payRate1 = 0;
			decimal payRate2 = 0;
			decimal payRate3 = 0;
			bool usePayrate = false;

			if (PayRt1 > 0)
			{
				string StrSav = MiddleMan.GetField(connection, "paygrp", "payrt1,payrt2,payrt3", PayRt1.ToString(), "recnum");
				payRate1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
				payRate2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
				payRate3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref StrSav, "\t"));
			}
			else if (Grid1.get_TextMatrix(row, 12) == string.Empty)
			{
				usePayrate = true;
			}

			// Regular, sick, vacation and holiday use rate 1 against Text1[7], overtime uses rate
			// 2 against Text1[9], and premium uses rate 3 against Text1[10]. Other pay types leave
			// column 13 unchanged.
			switch (systemPayType)
			{
				case (int)SystemPayType.REGULAR:
				case (int)SystemPayType.SICK:
				case (int)SystemPayType.VACATION:
				case (int)SystemPayType.HOLIDAY:
					// Without the high-rate option, any positive group rate wins. With it, a group
					// rate of 25 against a form rate of 22 gives 25, but against 30 gives 30.
					if (!usePayrate && payRate1 > 0 && !Mnu_UseHighRate.Checked)
					{
						// The format gives four decimals with digit grouping, so 1234.5 is written
						// as 1,234.5000.
						Grid1.set_TextMatrix(row, 13, payRate1.ToString("###,###,##0.0000"));
					}
					else if (!usePayrate && payRate1 > MBString.Str_Num_Val(Text1[7].Text) && Mnu_UseHighRate.Checked)
					{
						Grid1.set_TextMatrix(row, 13, payRate1.ToString("###,###,##0.0000"));
					}
					else
					{
						Grid1.set_TextMatrix(row, 13, Text1[7].Text);
					}
					break;
				case (int)SystemPayType.OVERTIME:
					if (!usePayrate && payRate2 > 0 && !Mnu_UseHighRate.Checked)
					{
						Grid1.set_TextMatrix(row, 13, payRate2.ToString("###,###,##0.0000"));
					}
					else if (!usePayrate && payRate2 > MBString.Str_Num_Val(Text1[9].Text) && Mnu_UseHighRate.Checked)
					{
						Grid1.set_TextMatrix(row, 13, payRate2.ToString("###,###,##0.0000"));
					}
					else
					{
						Grid1.set_TextMatrix(row, 13, Text1[9].Text);
					}
					break;
				case (int)SystemPayType.PREMIUM:
					if (!usePayrate && payRate3 > 0 && !Mnu_UseHighRate.Checked)
					{
						Grid1.set_TextMatrix(row, 13, payRate3.ToString("###,###,##0.0000"));
					}
					else if (!usePayrate && payRate3 > MBString.Str_Num_Val(Text1[10].Text) && Mnu_UseHighRate.Checked)
					{
						Grid1.set_TextMatrix(row, 13, payRate3.ToString("###,###,##0.0000"));
					}
					else
					{
						Grid1.set_TextMatrix(row, 13, Text1[10].Text);
					}
					break;
			}
		}

	}
}
