/*
 * Fills and manages the daily payroll entry grid (Grid1) of a payroll form. Two menu handlers
 * append rows from daily field reports for the work date in WrkDte, one for employee labor and one
 * for equipment. Dsp_Rcd loads the saved daily payroll lines for a date and keeps snapshots of
 * them. Cells are written one at a time through set_TextMatrix at fixed column numbers, and job,
 * phase and cost code names are looked up over one connection per import. The Changes field
 * carries the unsaved state between handlers: imports set it to -1, Dsp_Rcd resets it to 0, and
 * printing and period recaps check it before leaving the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.Messaging;
using Sage.Foundation.Caching;
using Sage.Foundation.Data.UserDefinedFields;
using ZalriRix.MasterBuilder.Forms.Reducer;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SecurityManagement;
using ZalriRix.StringUtilities;
using ZalriRix.UserManagement;
using Sage.Windows.UI;
using Sage.Windows.UI.Controls;
using Sage.Windows.UI.Controls.TextBoxes;
using Sage.Windows.UI.Feedback;
using Sage.Windows.UI.Views.CodeHistory;
using Sage.Windows.UI.Views.TransactionHistory;
using Sage.Windows.Utilities;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.Payroll {
	internal partial class Frm5_5_1 : VbxForm {

		#region Methods

		public void Mnu_ImpEmp_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Menu items whose Tag names a restricted action stop here; an item with no Tag skips
			// the security check.
			if(((System.Windows.Forms.ToolStripMenuItem) eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem) eventSender).Tag.ToString()))
			{
				return;
			}

			string Q_EqNme = String.Empty, WrkStr = String.Empty;
			decimal wrkDec = 0.0m;
			string WrkWrk = String.Empty, WrkWrk1 = String.Empty;
			decimal Wrk_V1 = 0.0m;
			string WrkWrk2 = String.Empty, WrkWrk3 = String.Empty;
			decimal Wrk_V2 = 0.0m, Wrk_V3 = 0.0m;
			string WrkWrk4 = String.Empty;
			decimal Wrk_LstCom = 0.0m;
			int From = 0, To = 0;
			string Sql = String.Empty;
			string Sql_Fields = String.Empty;
			decimal Wrk_V4 = 0.0m, Wrk_V5 = 0.0m;

			// Import only runs when WrkDte parses as a date. The # delimiters around it in the
			// query mark it as a date literal, and rows come back ordered by employee number.
			if(MBDate.MbIsDate(WrkDte))
			{
				Sql_Fields = "fdrpln.empnum,fldrpt.jobnum,fldrpt.phsnum,fdrpln.cstcde,fdrpln.paygrp,fdrpln.paytyp,fdrpln.hrspce,fdrpln.absnce,fdrpln.ntetxt,paytyp.typnme";
				Sql = "Select " + Sql_Fields + " from fdrpln," + "fldrpt,paytyp,fdrpln inner join fldrpt on fdrpln.recnum = fldrpt.recnum, fdrpln inner join paytyp on fdrpln.paytyp = paytyp.recnum " + "where fldrpt.rptdte =  #" + WrkDte + "# " + "order by fdrpln.empnum";

				// ReadData runs the query once; the connection opened below serves only the
				// per-row name lookups and is disposed when the loop ends.
				RowData tdrx = DatabaseConnection.singleton.Database.ReadData(Sql);
				var dre = tdrx.GetFieldData();
				if(dre.Count > 0)
				{
					var dr0 = new string[11];
					// New rows go after the last filled row, so an import adds to the grid instead
					// of replacing it; with rows 1–3 filled, the first imported line lands on row
					// 4.
					From = GridManager.Fnd_Lst(Grid1);
					To = From + 1;
					using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						foreach(string drrow in dre)
						{
							// The indices read below are one above each field's position in the
							// select list: dr0[1] is used as the employee number, dr0[2] as the
							// job, up to dr0[10] as the pay type name.
							dr0 = drrow.ConvertToStringArray();
							Wrk_V2 = dr0[1].Str_Num_Val();
							// One employee the user may not see aborts the whole import. Grd_Put
							// is called from row From+1 to the last filled row with an empty
							// value, and the method then returns without refocusing or touching
							// Changes.
							if(GlobalConstants.UserSubjectToPayrollSecurity && !PayrollSecurity.HasAccessToEmployeeRecord(Wrk_V2))
							{
								GridManager.Grd_Put(Grid1, From + 1, GridManager.Fnd_Lst(Grid1), 1, 0, String.Empty);
								MBMessageBox.mbMsgBox("You are unable to import this Daily Field Report record because you don't have security access to an employee on the record.");
								return;
							}
							// A row is added only when the target is past the end, so existing
							// blank rows are reused first.
							if(To > Grid1.Rows - 1)
							{
								Grid1.AddItem("", To);
							}
							WrkWrk1 = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", Wrk_V2.ToString(), "recnum");
							// GetField returns the two requested fields tab-separated, and each
							// Str_Nxt_Str call takes the next piece of WrkWrk1 by ref, giving
							// first name and then last name. Here and in the lookups below, a
							// number with no match leaves the cell unchanged.
							if(WrkWrk1 != "")
							{
								Grid1.set_TextMatrix(To, 1, Wrk_V2.ToString().Trim() + " - " + MBString.Str_Nxt_Str(1, ref WrkWrk1, "\t") + " " +
								                         MBString.Str_Nxt_Str(1, ref WrkWrk1, "\t"));
							}
							Wrk_V3 = dr0[2].Str_Num_Val();
							WrkWrk3 = MiddleMan.GetField(connection, "actrec", "jobnme", Wrk_V3.ToString(), "recnum");
							if(WrkWrk3 != "")
							{
								Grid1.set_TextMatrix(To, 4,
								                     Wrk_V3.ToString().Trim() + " - " + WrkWrk3);
							}
							Wrk_V4 = dr0[3].Str_Num_Val();

							// Phase is looked up only for a positive number, and jobphs is keyed
							// by phase and job together, so the same phase number can resolve to a
							// different name under each job.
							if(Wrk_V4 > 0)
							{
								var whereFields = new Dictionary<string, string>();
								whereFields.Add("phsnum", Wrk_V4.ToString());
								whereFields.Add("recnum", Wrk_V3.ToString());
								WrkWrk2 = MiddleMan.GetField(connection, "jobphs", "phsnme", whereFields);
								if(WrkWrk2 != "")
								{
									Grid1.set_TextMatrix(To, 8, Wrk_V4.ToString().Trim() + " - " + WrkWrk2);
								}
							}
							Wrk_V5 = dr0[4].Str_Num_Val();
							WrkWrk4 = MiddleMan.GetField(connection, "cstcde", "cdenme", Wrk_V5.ToString(), "recnum");
							if(WrkWrk4 != "")
							{
								Grid1.set_TextMatrix(To, 9, Wrk_V5.ToString().Trim() + " - " + WrkWrk4);
							}

							Wrk_LstCom = dr0[5].Str_Num_Val();
							WrkWrk = MiddleMan.GetField(connection, "paygrp", "grpnme", Wrk_LstCom.ToString(), "recnum");
							if(WrkWrk != "")
							{
								Grid1.set_TextMatrix(To, 11, Wrk_LstCom.ToString().Trim() + " - " + WrkWrk);
							}
							// Pay type gets no lookup; the number and the joined type name from
							// the query form the cell text directly.
							WrkWrk = dr0[6].Str_Num_Val().ToString() + " - " + dr0[10];
							Grid1.set_TextMatrix(To, 10, WrkWrk);

							// The pay type number is parsed back from the cell just written.
							// FirstOrDefault yields 0 when _payTypes has no entry, which leads to
							// the else branch.
							var rowPayType = (int)Grid1.get_TextMatrix(To, 10).Str_Num_Val();
							int sysType = _payTypes.Where(x => x.RecordNumber == rowPayType)
							                       .Select(x => x.SystemPayType)
							                       .FirstOrDefault();
							// System pay type 7 puts the report quantity into column 15 (pieces)
							// without a rate. Every other type first gets a rate through
							// SetPayRate, and the quantity goes to column 13 (hours).
							if(sysType == 7)
							{
								Grid1.set_TextMatrix(To, 15, dr0[7].Str_Num_Val().Str_Fmt_Cur());
							} else
							{
								//get pay rate..
								SetPayRate(sysType,To);
								Grid1.set_TextMatrix(To, 13, dr0[7].Str_Num_Val().Str_Fmt_Cur());
							}

							// SetCompCode runs for row To after the job, cost code and pay columns
							// are filled. Notes then go to column 28 and the absence reason to
							// column 29.
							SetCompCode(To);
							Grid1.set_TextMatrix(To, 28, dr0[9]);

							Wrk_V1 = dr0[8].Str_Num_Val();
							WrkWrk = MiddleMan.GetField(connection, "empabs", "resabs", Wrk_V1.ToString(), "recnum");
							if(WrkWrk != "")
							{
								Grid1.set_TextMatrix(To, 29, Wrk_V1.ToString().Trim() + " - " + WrkWrk);
							}
							To = To + 1;
						}
					}
					// Changes = -1 marks the form as unsaved, so Mnu_Print and Mnu_RcpPrd will
					// offer to save before they proceed.
					GridManager.Grd_Ren(Grid1, 1);
					FormManager.Frm_Set_Fcs(Grid1);
					Changes = -1;
				} else
				{
					MBMessageBox.mbMsgBox("There are no Daily Field Reports with employees for this date!");
				}
			} else
			{
				MBMessageBox.mbMsgBox("Unable to import. A work date is required for this option!");
			}
		}


		public void Mnu_ImpEqp_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if(((System.Windows.Forms.ToolStripMenuItem) eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((System.Windows.Forms.ToolStripMenuItem) eventSender).Tag.ToString()))
			{
				return;
			}
			decimal wrkDec1 = 0.0m;
			decimal wrkDec2 = 0.0m;
			decimal wrkDec3 = 0.0m;
			string s_Unt = String.Empty;
			int i_Unt = 0;
			string Q_EqNme = String.Empty, WrkStr = String.Empty;
			decimal wrkCost = 0.0m;
			string WrkWrk = String.Empty, WrkWrk1 = String.Empty;
			decimal Wrk_V1 = 0.0m;
			string WrkWrk2 = String.Empty, WrkWrk3 = String.Empty;
			decimal Wrk_V2 = 0.0m, Wrk_V3 = 0.0m;
			string WrkWrk4 = String.Empty;
			decimal Wrk_LstCom = 0.0m;
			int From = 0, To = 0;
			string Sql = String.Empty;
			string Sql_Fields = String.Empty;
			decimal Wrk_V4 = 0.0m, Wrk_V5 = 0.0m;

			if(MBDate.MbIsDate(WrkDte))
			{
				// Same flow as the employee import, but over equipment lines. The equipment number
				// from dr0[1] fills column 18 instead of the employee column, and job, phase and
				// cost code use the same lookups.
				Sql_Fields = "fdrpeq.eqpnum,fldrpt.jobnum,fldrpt.phsnum,fdrpeq.cstcde,fdrpeq.eqpunt,fdrpeq.oprtim,fdrpeq.stdtim,fdrpeq.idltim,fdrpeq.ntetxt";
				Sql = "Select " + Sql_Fields + " from fdrpeq," + "fldrpt,fdrpeq inner join fldrpt on fdrpeq.recnum = fldrpt.recnum " + "where fldrpt.rptdte =  #" + WrkDte + "# " + "order by fdrpeq.eqpnum";

				RowData tdrx = DatabaseConnection.singleton.Database.ReadData(Sql);
				var dre = tdrx.GetFieldData();
				if(dre.Count > 0)
				{
					var dr0 = new string[10];
					From = GridManager.Fnd_Lst(Grid1);
					To = From + 1;
					using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						foreach(string drrow in dre)
						{
							dr0 = drrow.ConvertToStringArray();
							if(To > Grid1.Rows - 1)
							{
								Grid1.AddItem("", To);
							}
							Wrk_V2 = dr0[1].Str_Num_Val();
							WrkWrk1 = MiddleMan.GetField(connection, "eqpmnt", "eqpnme", Wrk_V2.ToString(), "recnum");
							if(WrkWrk1 != "")
							{
								Grid1.set_TextMatrix(To, 18,
								                     Wrk_V2.ToString().Trim() + " - " + WrkWrk1);
							}
							Wrk_V3 = dr0[2].Str_Num_Val();
							WrkWrk3 = MiddleMan.GetField(connection, "actrec", "jobnme", Wrk_V3.ToString(), "recnum");
							if(WrkWrk3 != "")
							{
								Grid1.set_TextMatrix(To, 4,
								                     Wrk_V3.ToString().Trim() + " - " + WrkWrk3);
							}
							Wrk_V4 = dr0[3].Str_Num_Val();
							if(Wrk_V4 > 0)
							{
								var whereFields = new Dictionary<string, string>();
								whereFields.Add("phsnum", Wrk_V4.ToString());
								whereFields.Add("recnum", Wrk_V3.ToString());
								WrkWrk2 = MiddleMan.GetField(connection, "jobphs", "phsnme", whereFields);
								if(WrkWrk2 != "")
								{
									Grid1.set_TextMatrix(To, 8, Wrk_V4.ToString().Trim() + " - " + WrkWrk2);
								}
							}
							Wrk_V5 = dr0[4].Str_Num_Val();
							WrkWrk4 = MiddleMan.GetField(connection, "cstcde", "cdenme", Wrk_V5.ToString(), "recnum");
							if(WrkWrk4 != "")
							{
								Grid1.set_TextMatrix(To, 9, Wrk_V5.ToString().Trim() + " - " + WrkWrk4);
							}
							var i_unit = (int)dr0[5].Str_Num_Val();
							// The unit code becomes the label shown in column 19; code 0 writes
							// empty text.
							switch(i_unit)
							{
								case 0:
									s_Unt = "";
									break;
								case 1:
									s_Unt = "1 - Hours";
									break;
								case 2:
									s_Unt = "2 - Days";
									break;
								case 3:
									s_Unt = "3 - Weeks";
									break;
								case 4:
									s_Unt = "4 - Months";
									break;
								case 5:
									s_Unt = "5 - Miles";
									break;
							}
							Grid1.set_TextMatrix(To, 19, s_Unt);


							// Operated, standby and idle times fill columns 20–22 only when
							// nonzero, so zero quantities leave those cells blank instead of
							// showing a formatted zero.
							wrkDec1 = dr0[6].Str_Num_Val();
							if(wrkDec1 != 0)
							{
								Grid1.set_TextMatrix(To, 20, wrkDec1.Str_Fmt_Cur());
							}
							wrkDec2 = dr0[7].Str_Num_Val();
							if(wrkDec2 != 0)
							{
								Grid1.set_TextMatrix(To, 21, wrkDec2.Str_Fmt_Cur());
							}
							wrkDec3 = dr0[8].Str_Num_Val();
							if(wrkDec3 != 0)
							{
								Grid1.set_TextMatrix(To, 22, wrkDec3.Str_Fmt_Cur());
							}
							Grid1.set_TextMatrix(To, 28, dr0[9]);

							To = To + 1;
						}
					}
					GridManager.Grd_Ren(Grid1, 1);
					FormManager.Frm_Set_Fcs(Grid1);
					Changes = -1;
				} else
				{
					MBMessageBox.mbMsgBox("There are no Daily Field Reports with equipment for this date!");
				}
			} else
			{
				MBMessageBox.mbMsgBox("Unable to import. A work date is required for this option!");
			}
		}


		public void Mnu_JobDay_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Passes selector 4 to the shared day-recap routine; Mnu_RepairDay_Click passes 5 to
			// the same routine.
			GetDailyPayrollRecapsFromDay(4);
		}

		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			// Focuses the New toolbar button, then runs the toolbar's command handler with that
			// button as sender, so the menu item takes the same path as a toolbar click.
			FormManager.Frm_Set_Fcs((System.Windows.Forms.ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
			Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"],   eventArgs);
		}
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Refresh();
			// For popup entry 5, a selection that starts left of column 30 and ends on it is
			// pulled back to column 29. This keeps the column later read into LineID out of the
			// action.
			if(Array.IndexOf(Mnu_Pop, eventSender) == 5 && Grid1.ColSel > Grid1.Col && Grid1.ColSel == 30)
			{
				Grid1.ColSel = 29;
			}
			// WndSql is cleared on every call so a lookup filter left from an earlier popup cannot
			// restrict the next lookup window.
			GlobalConstants.WndSql = "";
			switch(Array.IndexOf(Mnu_Pop, eventSender))
			{
				case 0:
					// In the phase column the lookup is limited to the row's job; a job cell of
					// "120 - Main St" gives the filter "recnum = 120". With no job, the user is
					// told and nothing opens.
					if(Grid1.Col == 8)
					{
						if(Grid1.get_TextMatrix(Grid1.Row, 4) != "")
						{
							GlobalConstants.WndSql = "recnum = " + Grid1.get_TextMatrix(Grid1.Row, 4).Str_Num_Val();
							GlobalConstants.WndSrc = 1;
						} else
						{
							MBMessageBox.mbMsgBox("No job entered on this line!");
							FormManager.Frm_Set_Fcs(Grid1);
							return;
						}
					}

					if(Grid1.Col == 3)
					{
						GlobalConstants.WndSrc = 1;
					}
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);

					break;
				case 1:
					if(Grid1.Col == 8)
					{
						if(Grid1.get_TextMatrix(Grid1.Row, 4) == "")
						{
							MBMessageBox.mbMsgBox("You need to first select a job!");
							FormManager.Frm_Set_Fcs(Grid1);
							return;
						}
					}
					// F6 is sent as a keystroke, so the action runs through the focused control's
					// own F6 handling.
					System.Windows.Forms.SendKeys.Send("{F6}");
					break;
				default:
					// Entry 10 (a grid clear, per its message) is refused while the grid holds
					// rows hidden for security.
					if(Array.IndexOf(Mnu_Pop, eventSender) == 10 && Grid1.GridHasHiddenSecureData)
					{
						MBMessageBox.mbMsgBox(
						                      "Unable to clear the grid. This transaction has a job reference that you don't have security access to.");
						return;
					}
					var index = Array.IndexOf(Mnu_Pop, eventSender);
					var origValue = string.Empty;
					// Getting original value from employee ID column
					if(index == 6 && GlobalConstants.UserSubjectToPayrollSecurity)
					{
						// For entry 6 under payroll security, the employee column is read before
						// Grd_Btn changes the grid and then passed to
						// HandlePasteForPayrollSecurity. These three calls must keep this order.
						origValue = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
					}
					GridManager.Grd_Btn(Grid1, index, ref Changes, Text2, Btn_Gtx[1]);
					if(index == 6 && GlobalConstants.UserSubjectToPayrollSecurity)
					{
						HandlePasteForPayrollSecurity(origValue);
					}
					// Entry 12 restores the alignment and widths of the pay type and unit columns
					// after GridManager's action.
					if(index == 12)
					{
						ResetSpecialGridColumns();
					}
					break;
					
			}
			// The early returns above skip these two calls; otherwise popup focus is restored and
			// the cell-entry handler reruns for the current cell.
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
			Grid1_EnterCell(Grid1, eventArgs);
		}

		private void ResetSpecialGridColumns()
		{
			// Columns 10, 19 and 23 get alignment 0 back. Widths are reset only for visible
			// columns, so a column hidden with width 0 stays hidden; with dpiFactor 1.5, column 10
			// becomes 120.
			Grid1.set_ColAlignment(10, 0);
			Grid1.set_ColAlignment(19, 0);
			Grid1.set_ColAlignment(23, 0);
			if(Grid1.get_ColWidth(10) > 0)
			{
				Grid1.set_ColWidth(10, (int)(80 * GlobalConstants.dpiFactor));
			}
			// The two unit columns are resized only when the equipment feature is available.
			if(GateKeeper.Is_Equipment_Available())
			{
				if(Grid1.get_ColWidth(19) > 0)
				{
					Grid1.set_ColWidth(19, (int)(68 * GlobalConstants.dpiFactor));
				}
				if(Grid1.get_ColWidth(23) > 0)
				{
					Grid1.set_ColWidth(23, (int)(88 * GlobalConstants.dpiFactor));
				}
			}
		}

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Cancel stops printing. Yes saves first and stops if Changes is still nonzero,
			// meaning the save did not clear the unsaved state. Any other answer prints without
			// saving.
			switch(FormManager.Frm_Ext_Msg(Changes))
			{
				case (int)System.Windows.Forms.DialogResult.Cancel:
					return;
				case (int)System.Windows.Forms.DialogResult.Yes:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if(Changes != 0)
					{
						return;
					}
					break;
			}
			// These global report selectors have to be set before Frm_Shw_Frm shows
			// ReportPrinting.
			GlobalConstants.RptMn1 = 5;
			GlobalConstants.RptMn2 = 5;
			GlobalConstants.RptMn3 = 1;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}

		public void Mnu_RcpPrd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Period totals come from saved data, so the user is asked to save first; answering No
			// cancels the recap instead of running it without the pending rows.
			if(Changes != 0)
			{
				if(MBMessageBox.mbMsgBox("Reminder: Changes need to be saved to be included in period totals.\n\nDo you want to save changes now?",
				                         (int)System.Windows.Forms.MessageBoxButtons.YesNo + (int)System.Windows.Forms.MessageBoxIcon.Question, "") == (int)System.Windows.Forms.DialogResult.Yes)
				{
					Mnu_Save_Click(Mnu_Save, eventArgs);
				} else
				{
					return;
				}
			}
			using(Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// DoEvents lets pending UI messages, such as the closing prompt, be processed
				// before the recap runs. The sender's index in Mnu_RcpPrd is passed on as the
				// period choice.
				System.Windows.Forms.Application.DoEvents();
				GetDailyPayrollRecapsFromDB(connection, Array.IndexOf(Mnu_RcpPrd, eventSender));
			}
		}

		/// <summary>
		/// Appends one tab-separated segment to Grd for slots 1 through Num of HrsTtl (slot 0 is
		/// never read) and adds each nonzero value into the same Gtl slot. Zeros leave an empty
		/// field, negatives count because of Math.Abs, and the last field ends with a carriage
		/// return. Num 3 with values 8, 0 and 1234.5 appends "8.00\t\t1,234.50\r" and adds to
		/// Gtl[1] and Gtl[3]. Num 0 appends nothing. Both arrays need more than Num elements.
		/// </summary>
		private void AddEmployeeHours(int Num, decimal[] HrsTtl, ref string Grd, decimal[] Gtl)
		{
			for(int I = 1; I <= Num; I++)
			{
				if(Math.Abs(HrsTtl[I]) > 0)
				{
					Grd = Grd + HrsTtl[I].ToString("#,###,##0.00").Trim();
					Gtl[I] += HrsTtl[I];
				}
				if(I < Num)
				{
					Grd = Grd + "\t";
				} else
				{
					Grd = Grd + "\r";
				}
			}
		}

		public void Mnu_RepairDay_Click(System.Object eventSender, System.EventArgs eventArgs)
		{

			GetDailyPayrollRecapsFromDay(5);
		}

		/// <summary>
		/// Loads every daily payroll line saved for pay date Cdt into Grid1, using the field list
		/// in Grid1.Tag as the select list. It then rebuilds the original-line snapshots and leaves
		/// the form marked unchanged.
		/// </summary>
		public void Dsp_Rcd(Connection connection, string Cdt)
		{
			var ctr = 0;
			var i = 0;
			var To = 0;
			var From = 0;
			var WrkWrk = string.Empty;
			var Sql_Fields = string.Empty;
			// Redraw stays off and isDisplayingRecord stays true for the whole load; both are
			// restored only at the end of the method.
			Grid1.Redraw = false;
			Sql_Fields = Grid1.Tag.ToString();
			WrkWrk = "Select " + Sql_Fields + " from dlypyr where paydte = #" + Cdt + "#";
			var RowCnd = true;
			var RowCol = true;
			From = DBFunctions.ReadGrid(connection, WrkWrk, Sql_Fields, Grid1, Text2, RowCnd, RowCol);

			isDisplayingRecord = true;

			Text1[0].Text = MBDate.Parse(Cdt).ToString("dddd, MMMM dd, yyyy");
			Text1[0].BackColor = Text1[0].FindForm().BackColor;
			Text1[0].Enabled = false;
			To = GridManager.Fnd_Lst(Grid1);
			// The template menu is enabled only when the loaded date has no rows.
			Mnu_Template.Enabled = (To <= 0);
			Grid1.CtlEnabled = true;
			FormManager.Frm_Set_Fcs(Grid1);
			Text2.Enabled = true;

			// Both snapshot lists are cleared and refilled from the displayed rows, so they match
			// exactly what was loaded for this date.
			orginalDisplayedDailyPayrollLineIDs.Clear();
			orginalDisplayedDailyPayrollLines.Clear();

			var rowsToHide = new List<int>();

			for(var RowNum = 1; RowNum <= To; RowNum++)
			{
				// Stored unit codes become their labels; a 0 or unknown code keeps its raw text.
				// Column 23 has two extra codes, 6 and 7.
				i = (int)Grid1.get_TextMatrix(RowNum, 19).Str_Num_Val();
				switch(i)
				{
					case 1:
						Grid1.set_TextMatrix(RowNum, 19, "1 - Hours");
						break;
					case 2:
						Grid1.set_TextMatrix(RowNum, 19, "2 - Days");
						break;
					case 3:
						Grid1.set_TextMatrix(RowNum, 19, "3 - Weeks");
						break;
					case 4:
						Grid1.set_TextMatrix(RowNum, 19, "4 - Months");
						break;
					case 5:
						Grid1.set_TextMatrix(RowNum, 19, "5 - Miles");
						break;
				}
				ctr = (int)Grid1.get_TextMatrix(RowNum, 23).Str_Num_Val();
				switch(ctr)
				{
					case 1:
						Grid1.set_TextMatrix(RowNum, 23, "1 - Hours");
						break;
					case 2:
						Grid1.set_TextMatrix(RowNum, 23, "2 - Days");
						break;
					case 3:
						Grid1.set_TextMatrix(RowNum, 23, "3 - Weeks");
						break;
					case 4:
						Grid1.set_TextMatrix(RowNum, 23, "4 - Months");
						break;
					case 5:
						Grid1.set_TextMatrix(RowNum, 23, "5 - Miles");
						break;
					case 6:
						Grid1.set_TextMatrix(RowNum, 23, "6 - Mobilization");
						break;
					case 7:
						Grid1.set_TextMatrix(RowNum, 23, "7 - Not Billable");
						break;
				}

				var guid = Grid1.get_TextMatrix(RowNum, 31);
				//Save original idenifiers
				orginalDisplayedDailyPayrollLineIDs.Add(guid);
				// HideRowsForSecurity collects rows the user may not see into rowsToHide, which
				// then drives the padding and focus steps below.
				HideRowsForSecurity(RowNum, To, ref rowsToHide);

				// Certified has three states: text starting with Y is true, N is false, and
				// anything else, such as blank, stays null.
				bool? certified = null;
				var certifiedText = Grid1.get_TextMatrix(RowNum, 7);
				if(certifiedText.StartsWith("Y"))
				{
					certified = true;
				} else if(certifiedText.StartsWith("N"))
				{
					certified = false;
				}
				
				// Each snapshot copies the row's cells by fixed column number, parsing numeric
				// ones with Str_Num_Val. These numbers follow the column layout ReadGrid produced
				// from Grid1.Tag.
				var dailyPayrollLine = new ZalriRix.BusinessObjects.Payroll.DailyPayroll
				                       {
				                       	LineNumber = RowNum,
				                       	LineID = guid,
					                    EmployeeNumber = Grid1.get_TextMatrix(RowNum, 1).Str_Num_Val(),
					                    Description = Grid1.get_TextMatrix(RowNum, 2),
					                    ServiceWorkOrderNumber = Grid1.get_TextMatrix(RowNum, 3),
					                    Job = Grid1.get_TextMatrix(RowNum, 4).Str_Num_Val(),
					                    EquipmentRepaired = Grid1.get_TextMatrix(RowNum, 5).Str_Num_Val(),
					                    Locality = (int)Grid1.get_TextMatrix(RowNum, 6).Str_Num_Val(),
					                    Certified = certified,
					                    Phase = Grid1.get_TextMatrix(RowNum, 8).Str_Num_Val(),
					                    CostCode = Grid1.get_TextMatrix(RowNum, 9).Str_Num_Val(),
					                    PayType = (int)Grid1.get_TextMatrix(RowNum, 10).Str_Num_Val(),
					                    PayGroup = (int)Grid1.get_TextMatrix(RowNum, 11).Str_Num_Val(),
					                    PayRate = Grid1.get_TextMatrix(RowNum, 12).Str_Num_Val(),
					                    Hours = Grid1.get_TextMatrix(RowNum, 13).Str_Num_Val(),
					                    PieceRate = Grid1.get_TextMatrix(RowNum, 14).Str_Num_Val(),
					                    Pieces = Grid1.get_TextMatrix(RowNum, 15).Str_Num_Val(),
					                    CompCode = (int)Grid1.get_TextMatrix(RowNum, 16).Str_Num_Val(),
					                    Department = Grid1.get_TextMatrix(RowNum, 17).Str_Num_Val(),
					                    OperatedEquipment = Grid1.get_TextMatrix(RowNum, 18).Str_Num_Val(),
					                    OperatedHours = Grid1.get_TextMatrix(RowNum, 20).Str_Num_Val(),
					                    StandbyHours = Grid1.get_TextMatrix(RowNum, 21).Str_Num_Val(),
					                    IdleHours = Grid1.get_TextMatrix(RowNum, 22).Str_Num_Val(),
					                    RentalUnit = (int)Grid1.get_TextMatrix(RowNum, 23).Str_Num_Val(),
					                    RentalOperatedHours = Grid1.get_TextMatrix(RowNum, 24).Str_Num_Val(),
					                    RentalStandbyHours = Grid1.get_TextMatrix(RowNum, 25).Str_Num_Val(),
					                    RentalIdleHours = Grid1.get_TextMatrix(RowNum, 26).Str_Num_Val(),
					                    Userdefined = Grid1.get_TextMatrix(RowNum, 27),
										Notes = Grid1.get_TextMatrix(RowNum, 28),
					                    ReasonForAbsence = (int)Grid1.get_TextMatrix(RowNum, 29).Str_Num_Val()
				                    };
				// The initializer set LineID from column 31, but this line replaces it with column
				// 30, which is the value kept. IDNum takes column 31, the same value added to the
				// ID list above.
				dailyPayrollLine.LineID = Grid1.get_TextMatrix(RowNum, 30);
				dailyPayrollLine.IDNum = Grid1.get_TextMatrix(RowNum, 31);
				orginalDisplayedDailyPayrollLines.Add(dailyPayrollLine);
			}

			//Ensure there are at least 20 rows without data in the grid (with security, display may be filtered and empty 20 rows might not apply due to user alterations)
			while((Grid1.Rows - 1 - rowsToHide.Count) < 20)
			{
				// The loop counts rows below header row 0, filled or not, minus hidden rows, and
				// adds rows until that count reaches 20. With 11 rows and 3 hidden the count is 7,
				// so 13 rows are added.
				Grid1.Row = Grid1.Rows - 1;
				GridManager.Grd_Add(Grid1);
			}
			//Just need to make sure a row that isn't being hidden is the one with focus
			if(rowsToHide.Count > 0)
			{
				for(int r = 1; r <= Grid1.Rows - 1; r++)
				{
					if(!rowsToHide.Contains(r))
					{
						// Focus moves to the first row not in rowsToHide, so the cursor never
						// starts on a hidden row.
						Grid1.Row = r;
						GridManager.Grd_Pos(Grid1);
						break;
					}
				}
			}

			// Col steps to the next column and then back to the first one, so the final assignment
			// is a change even if Col already held that value. The step is skipped when there is
			// no next column.
			From = GridManager.Fnd_Fst_Col(Grid1);
			if((From + 1) < Grid1.Cols)
			{
				Grid1.Col = From + 1;
			}
			Grid1.Col = From;
			// History menus are enabled only when rows were loaded; an empty date gets a fresh,
			// empty gridHistories list.
			if(To > 0)
			{
				if(IsShowingFieldHistory)
				{
					SetFieldHistoryIndicators();
				}
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
			} else
			{
				gridHistories = new List<FieldChange>();
			}
			Grid1.Redraw = true;

			isDisplayingRecord = false;
			GridManager.Grd_Gfc(Grid1);
			// Changes = 0 marks the freshly loaded grid as saved, so Mnu_Print and Mnu_RcpPrd skip
			// their save prompts.
			Changes = 0;
		}
		#endregion
	}
}
