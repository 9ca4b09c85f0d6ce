/*
 * Loads a job and its proposal lines into this form, keeps the proposal totals current, rounds
 * amounts, and handles closing, resizing and cleanup of the form. Dsp_Rcd reads the job and then
 * its proposal. It rebuilds the phase list in BdgtCombo, fills Grid1 with the selected phase's
 * lines and calls Dsp_Ttl, which writes the row and column totals into Grid1 and Grid2. Dsp_Rcd
 * shares form state such as Changes, NoProp, Display and the custom-field manager with the rest of
 * the class. Rnd_Prp is a standalone string-based rounding helper. The event handlers prompt to
 * save on close, re-dock the custom fields window on resize and release resources once the form is
 * closed.
 */
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	using Sage.BankingCloud.Client;
	using Sage.BankingCloud.Common;
	using Sage.Diagnostics;
	using Sage.InProductMessaging;
	using NorveTor.DataAccess;
	using NorveTor.DateUtilities;
	using NorveTor.NumberUtilities;
	using NorveTor.SageID;
	using NorveTor.SQL;
	using NorveTor.StringUtilities;
	using ZalriRix.DataAccess;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.CodePort.Visual_Basic__6._0_Support;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.DTOs;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.Messaging;
	using ZalriRix.PathUtilities;
	using ZalriRix.StringUtilities;


	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;

	using CustomControls;

	internal partial class Frm6_9 : VbxForm
	{
		#region General Procedures

		/// <summary>
		/// Recomputes the totals from what is on screen. Grid2 row 1 holds the column totals of
		/// Grid1. Grid2 row 2 holds the stored totals of every phase of the job, with the stored
		/// lines of the selected phase replaced by the current grid values.
		/// </summary>
		private void Dsp_Ttl(Transaction transaction)
		{
			// Accumulators for the all-phase query. Each is paired with a current-phase
			// accumulator declared below and is reduced by it in the variance step.
			decimal cln = 0;
			decimal clf = 0;
			decimal clc = 0;
			decimal cle = 0;
			decimal cld = 0;
			decimal clh = 0;
			decimal cli = 0;
			decimal clg = 0;
			decimal clj = 0;
			decimal clk = 0;
			decimal cll = 0;

			decimal cpo = 0;
			decimal cpm = 0;
			decimal cpl = 0;
			decimal cpk = 0;
			decimal cpj = 0;
			decimal cpi = 0;
			decimal cph = 0;
			decimal cpg = 0;

			decimal cst = 0;
			string slt;

			int fou = 0;
			string[] cra = new string[11];
			RowData showRecord;
			List<string> retList;

			decimal FldPrp;

			int Lp1;

			string fmtnum;
			fmtnum = "###,###,###,###,##0.00";

			// Without a job in Text1[0] there is no record number to query, so nothing is
			// recalculated.
			if (Text1[0].Text.Length == 0) { return; }

			//Quote take off
			for (Lp1 = 1; Lp1 <= GridManager.Fnd_Lst(Grid1); Lp1++)
			{
				// Column 13 of each row becomes the sum of cost columns 4 through 12 of the same
				// row.
				FldPrp = MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 4));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 5));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 6));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 7));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 8));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 9));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 10));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 11));
				FldPrp += MBString.Str_Num_Val(Grid1.get_TextMatrix(Lp1, 12));

				// A zero row total is left blank rather than shown as 0.00, which the format
				// string would otherwise produce.
				if (FldPrp != 0)
				{
					Grid1.set_TextMatrix(Lp1, 13, FldPrp.ToString(fmtnum));
				}
				else
				{
					Grid1.set_TextMatrix(Lp1, 13, "");
				}
			}

			// Row 1 of Grid2 takes the column totals of Grid1 columns 4 to 13, shifted into Grid2
			// columns 0 to 9.
			Grid2.set_TextMatrix(1, 0, GridManager.Grd_Ttl(Grid1, 4).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 1, GridManager.Grd_Ttl(Grid1, 5).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 2, GridManager.Grd_Ttl(Grid1, 6).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 3, GridManager.Grd_Ttl(Grid1, 7).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 4, GridManager.Grd_Ttl(Grid1, 8).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 5, GridManager.Grd_Ttl(Grid1, 9).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 6, GridManager.Grd_Ttl(Grid1, 10).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 7, GridManager.Grd_Ttl(Grid1, 11).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 8, GridManager.Grd_Ttl(Grid1, 12).ToString(fmtnum));
			Grid2.set_TextMatrix(1, 9, GridManager.Grd_Ttl(Grid1, 13).ToString(fmtnum));

			//Last
			slt = "Select matprp,labprp,eqpprp,subprp,othprp,usrcs6,usrcs7,usrcs8,usrcs9,ttlprp from prplin where recnum = " + MBString.Str_Num_Val(Text1[0].Text) + " and PhsNum = " + MBString.Str_Num_Val(BdgtCombo.Text);

			// Sums the stored lines of only the phase currently shown in BdgtCombo. Positions 1 to
			// 10 of each converted row feed ten accumulators, and position 0 is not read.
			cra = new string[11];
			showRecord = MiddleMan.ReadData(transaction, slt);
			retList = showRecord.GetFieldData();

			foreach (string rigf in retList)
			{
				cra = MBString.ConvertToStringArray(rigf);
				// fou records that at least one stored line was found by either query.
				fou = -1;
				cst += MBString.Str_Num_Val(cra[1]);
				cli += MBString.Str_Num_Val(cra[2]);
				cll += MBString.Str_Num_Val(cra[3]);
				cld += MBString.Str_Num_Val(cra[4]);
				cpo += MBString.Str_Num_Val(cra[5]);
				cpl += MBString.Str_Num_Val(cra[6]);
				cpi += MBString.Str_Num_Val(cra[7]);
				cpk += MBString.Str_Num_Val(cra[8]);
				cpj += MBString.Str_Num_Val(cra[9]);
				cph += MBString.Str_Num_Val(cra[10]);
			}


			//This
			slt = "Select matprp,labprp,eqpprp,subprp,othprp,usrcs6,usrcs7,usrcs8,usrcs9,ttlprp from prplin where recnum = " + MBString.Str_Num_Val(Text1[0].Text);

			// Sums the stored lines of all phases of the same record, with no phase filter.
			cra = new string[11];
			showRecord = MiddleMan.ReadData(transaction, slt);
			retList = showRecord.GetFieldData();

			foreach (string rigt in retList)
			{
				cra = MBString.ConvertToStringArray(rigt);
				fou = -1;
				clc += MBString.Str_Num_Val(cra[1]);
				cln += MBString.Str_Num_Val(cra[2]);
				clk += MBString.Str_Num_Val(cra[3]);
				cle += MBString.Str_Num_Val(cra[4]);
				clg += MBString.Str_Num_Val(cra[5]);
				clj += MBString.Str_Num_Val(cra[6]);
				cpm += MBString.Str_Num_Val(cra[7]);
				clf += MBString.Str_Num_Val(cra[8]);
				clh += MBString.Str_Num_Val(cra[9]);
				cpg += MBString.Str_Num_Val(cra[10]);
			}

			// Turns each all-phase sum into "all phases except the selected one" by subtracting
			// the selected phase's stored sum. When neither query returned rows, every sum is
			// already zero.
			if (fou == -1) // Set variance
			{
				clc -= cst;
				cln -= cli;
				clk -= cll;
				cle -= cld;
				clg -= cpo;
				clj -= cpl;
				cpm -= cpi;
				clf -= cpk;
				clh -= cpj;
				cpg -= cph;
			}

			// Adds the on-screen totals back in. For example, 5,000.00 stored across all phases,
			// minus 1,200.00 stored for this phase, plus 1,000.00 now in the grid, gives 4,800.00.
			Grid2.set_TextMatrix(2, 0, (clc + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 0))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 1, (cln + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 1))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 2, (clk + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 2))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 3, (cle + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 3))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 4, (clg + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 4))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 5, (clj + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 5))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 6, (cpm + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 6))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 7, (clf + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 7))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 8, (clh + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 8))).ToString(fmtnum));
			Grid2.set_TextMatrix(2, 9, (cpg + MBString.Str_Num_Val(Grid2.get_TextMatrix(1, 9))).ToString(fmtnum));
		}

		/// <summary>
		/// Shows the record RcdNum. It first looks the number up in actrec and then in propsl.
		/// Return -1 from Dbs_Dsp_Rcd means found and 0 means not found. Any other value starts a
		/// new record through New_Rcd. The grid-positioning calls at the end run on every path.
		/// </summary>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int _itm = 0;
			string _cls = string.Empty;
			int X = 0;
			int ret;
			string Pen;
			int ej;
			string _atz;
			string _nam;
			string lastRecord;
			string ilk;

			// Cleared here and set to -1 only when the job exists but has no proposal.
			NoProp = 0;
			//Display record
			ret = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, _cls, ref _itm);
			// The job exists, so the phase list and the proposal are loaded for it.
			if (ret == -1)
			{
				_dropMan.ClearAll();
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
				Grid1.CtlEnabled = true;
				// Display is held at -1 only while the combo is cleared, refilled with its first
				// item and selected, then set back to 0.
				Display = -1;
				BdgtCombo.Items.Clear();
				BdgtCombo.Items.Add("0 - None");
				BdgtCombo.SelectedIndex = 0;
				bool v2Budgets = false;
				Display = 0;
				// Only phases with a number above zero are added after the fixed "0 - None" entry.
				// v2Budgets records whether any were added, and that decides later whether the
				// combo is enabled.
				ilk = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + RcdNum + " ORDER BY  jobphs.phsnum";
				string[] cra = new string[3];
				RowData showRecord = MiddleMan_Extensions.ReadData(connection, ilk);
				List<string> retList = showRecord.GetFieldData();
				if (retList.Count > 0)
				{
					foreach (string rigu in retList)
					{
						cra = MBString.ConvertToStringArray(rigu);
						if (MBString.Str_Num_Val(cra[1]) > 0)
						{
							BdgtCombo.Items.Add(cra[1] + " - " + cra[2]);
							v2Budgets = true;
						}
					}
				}
				Text1[28].Text = "";
				Text1[30].Text = "";
				// When the lookup left the job field empty, it is refilled as "number - job name"
				// from actrec.
				if (Text1[0].Text == "")
				{
					lastRecord = MiddleMan.GetField(connection, "actrec", "jobnme", RcdNum.ToString(), "recnum");
					Text1[0].Text = RcdNum.ToString() + " - " + lastRecord.Trim();
				}
				// Kept so the job text can be restored if the proposal lookup below finds nothing.
				_nam = Text1[0].Text;
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
				// Second lookup, into propsl for the same record number, with flag X = 0 instead
				// of -1.
				ret = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, X, "propsl", RcdNum, this, _cls, ref _itm);
				if (ret == -1)
				{
					_udfMan.ClearAll();
					_udfMan.Populate(ThsFle, RcdNum);
					_udfMan.ParentRecordExists = true;
					if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
					{
						ShowCustomFieldsScreen(true, false);
					}
					Text1[0].Enabled = false;
					mbToolBar1.SetDataLookupButtonEnablement(false);
					DisplayImportantNote("");
					Grid1.Redraw = false;

					// LckEdt mirrors the current state of Check1.
					LckEdt = (int)Check1.CheckState;

					// The stored colshw value fixes the layout option. 0 selects Option1[1] and
					// the bid item recap, and any other value selects Option1[0] and the cost code
					// recap. Both options are then disabled, so an existing proposal's layout
					// cannot be switched here.
					ej = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "propsl", "colshw", Text1[0].Text, "recnum"));
					if (ej == 0)
					{
						Option1[0x1].Checked = true;
						Mnu_BidItmRecap.Enabled = true;
						Mnu_CostCdeRecap.Enabled = false;
					}
					else
					{
						Option1[0].Checked = true;
						Mnu_BidItmRecap.Enabled = false;
						Mnu_CostCdeRecap.Enabled = true;
					}
					Option1[0].Enabled = false;
					Option1[0x1].Enabled = false;
					GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[0].Text).ToString();

					Pen = "prplin.itmnum,prplin.cstcde,prplin.dscrpt,prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.ttlprp,prplin.usrdf1,prplin.ntetxt,prplin.matorg,prplin.laborg,prplin.eqporg,prplin.suborg,prplin.othorg,prplin.cs6org,prplin.cs7org,prplin.cs8org,prplin.cs9org,prplin.ttlorg,prplin._idnum";

					// The combo was just reset to its first item, so this reads the lines of the
					// phase that item names, in line order.
					_atz = MBString.Str_Num_Val(BdgtCombo.Text).ToString();
					ilk = "Select " + Pen + " from prplin where recnum = " + RcdNum + " and phsnum = " + _atz + " order by prplin.linnum";
					ej = DBFunctions.ReadGrid(connection, ilk, Pen, Grid1, Text2);
					// In the Option1[1] layout, a filled grid whose first row has no value in
					// column 1 gets "0 - None" there.
					if ((ej != 0) && Option1[1].Checked && (Grid1.get_TextMatrix(1, 1) == "") && (GridManager.Fnd_Lst(Grid1) > 0))
					{
						Grid1.set_TextMatrix(1, 1, "0 - None");
					}
					// Totals are computed only after the grid is filled, because Dsp_Ttl reads
					// Grid1 directly.
					Dsp_Ttl(connection);
					// Import is offered only for an empty proposal. In that case the two specific
					// import entries are still disabled.
					if (GridManager.Fnd_Lst(Grid1) != 0)
					{
						Mnu_Import.Enabled = false;
					}
					else
					{
						Mnu_Import.Enabled = true;
						Mnu_ImpPro.Enabled = false;
						Mnu_ImpBudget.Enabled = false;
					}
					Mnu_Export.Enabled = true;
					Mnu_Delete.Enabled = true;
					mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
					// Loading fills controls, so the change flags are cleared afterwards and the
					// freshly shown record starts with no pending edits.
					Changes = 0;
					_udfMan.Changes = false;

					if (IsShowingFieldHistory)
					{
						SetFieldHistoryIndicators();
						if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
						{
							customFields.SetFieldHistoryIndicators();
						}
					}

					// Pairs with the Redraw = false above, so the grid repaints once after loading
					// and totals.
					Grid1.Redraw = true;
				}
				else if (ret == 0)
				{
					// The job exists but has no proposal yet. The field histories and custom
					// fields are reset for a new one.
					headerHistories = new List<FieldChange>();
					gridHistories = new List<FieldChange>();

					RefreshCustomFields();
					_udfMan.ParentRecordExists = false;

					ImportantNotes.Visible = false;
					if (_udfMan.IsBoltedEntryScreen)
					{
						if (customFields != null && customFields.Visible)
						{
							_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
							ShowCustomFieldsScreen(true, false);
						}
					}

					// NoProp = -1 marks this job-without-proposal state for the rest of the form.
					NoProp = -1;
					Text1[0].Enabled = false;
					// Restores the job text saved before the propsl lookup.
					Text1[0].Text = _nam;
					mbToolBar1.SetDataLookupButtonEnablement(false);
					Hotlist[3].CheckState = CheckState.Unchecked;
					LckEdt = (int)Check1.CheckState;

					Text1[33].Text = ""; // Custom fields
					// A new proposal starts in the Option1[0] layout, with both options left
					// enabled so the user can choose. Export and Delete stay off because there is
					// nothing stored yet.
					Option1[0].Checked = true;
					Option1[0].Enabled = true;
					Option1[0x1].Enabled = true;
					Mnu_BidItmRecap.Enabled = true;
					Mnu_CostCdeRecap.Enabled = true;
					Mnu_Import.Enabled = true;
					Mnu_ImpPro.Enabled = true;
					Mnu_ImpBudget.Enabled = true;
					Mnu_Export.Enabled = false;
					Mnu_Delete.Enabled = false;

					mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
					Changes = 0;
					_udfMan.Changes = false;
				}
				else
				{
					Changes = 0;
					New_Rcd();
				}
				// The phase combo is usable only when the job has at least one numbered phase.
				BdgtCombo.Enabled = v2Budgets;
				// The inactive warning is shown once per job. Redisplaying the same job number
				// does not repeat it until a different inactive job has been warned about.
				if (DBFunctions.IsInactiveJob(connection, RcdNum) && RcdNum != lastInactiveJobWarned)
				{
					MBMessageBox.mbMsgBox("Warning: Job " + Text1[0].Text + " is Inactive.");
					lastInactiveJobWarned = RcdNum;
				}
			}
			else if (ret == 0)
			{
				// The job number was not found in actrec, so the phase combo is locked and the
				// histories and custom fields are cleared.
				BdgtCombo.Enabled = false;

				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();

				RefreshCustomFields();
				_udfMan.ParentRecordExists = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);
				}
			}
			else
			{
				// Any other result from the job lookup starts a blank record.
				Changes = 0;
				New_Rcd();
			}

			// Runs after every branch to reset the grid's current cell, capture its text in EntDta
			// and reposition the Btn_Gtx[1] and Text2 editing controls.
			GridManager.Grd_Gfc(Grid1);
			EntDta = Grid1.CtlText;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, false);
		}

		/// <summary>
		/// Rounds the amount string Num up to the next multiple of Rdd, working on its digits as
		/// text. It expects two decimal places. A zero value returns 0, and any Rdd other than 1,
		/// 10 or 100 also returns 0.
		/// </summary>
		public decimal Rnd_Prp(string Num, int Rdd)
		{
			decimal Rnd_PrpRet = default(decimal);
			// Num is amount to be rounded
			// Rdd  1 = To the nearest dollar
			// Rdd 10 = To the nearest $10
			// Rdd 100 = To the nearest $100

			string FixNum = string.Empty;
			string Lst2 = string.Empty;
			string Lst5 = string.Empty;
			string Back1 = string.Empty;
			decimal UNum;

			if (MBString.Str_Num_Val(Num) == 0)
			{
				Rnd_PrpRet = 0;
			}
			else
			{
				switch (Rdd)
				{
					case 1:
						// Any nonzero cents from 01 to 50 get 0.51 added, so rounding always goes
						// up. For example, "12.30" becomes 12.81 and rounds to 13. "12.70" already
						// rounds to 13, and "12.00" stays 12.
						UNum = MBString.Str_Num_Val(Num);
						if ((MBString.Str_Num_Val(Num.Trim().Substring(Num.Trim().Length - Math.Min(Num.Trim().Length, 2))) <= 50) && MBString.Str_Num_Val(Num.Trim().Substring(Num.Trim().Length - Math.Min(Num.Trim().Length, 2))) != 0)
						{
							UNum += 0.51m;
						}
						Rnd_PrpRet = Math.Round(UNum, 0, MidpointRounding.AwayFromZero);
						break;
					case 10:
						// Left-pads short amounts so a tens digit exists. For example, "5.00"
						// becomes "05.00".
						FixNum = Num.Trim();
						if (FixNum.Length == 3)
						{
							FixNum = "00" + FixNum;
						}
						else if (FixNum.Length == 4)
						{
							FixNum = "0" + FixNum;
						}

						// Lst2 is the tail of the string starting at the tens digit. For example,
						// "123.45" gives "23.45".
						if (FixNum.Length > FixNum.IndexOf('.') + 1 + 1)
						{
							Lst2 = FixNum.Substring(FixNum.Length - Math.Min(FixNum.Length, 5));
						}
						else
						{
							Lst2 = FixNum.Substring(FixNum.Length - Math.Min(FixNum.Length, 4));
						}

						// Amounts ending in "0.00" are already multiples of 10 and are returned
						// unchanged.
						if (!Num.EndsWith("0.00"))
						{
							// The tail is replaced by the next tens value. For example, "123.45"
							// has tens digit 2, so its tail becomes "30" and the result is 130.
							switch (Lst2.Substring(0, Math.Min(Lst2.Length, 1)))
							{
								case "1":
									FixNum = FixNum.Replace(Lst2, "20");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "2":
									FixNum = FixNum.Replace(Lst2, "30");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "3":
									FixNum = FixNum.Replace(Lst2, "40");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "4":
									FixNum = FixNum.Replace(Lst2, "50");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "5":
									FixNum = FixNum.Replace(Lst2, "60");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "6":
									FixNum = FixNum.Replace(Lst2, "70");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "7":
									FixNum = FixNum.Replace(Lst2, "80");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "8":
									FixNum = FixNum.Replace(Lst2, "90");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "9":
									// A tens digit of 9 carries into the hundreds. Strings of five
									// characters or less, such as "95.20", return 100.
									if (Num.Length <= 5)
									{ //One and Two Digit Dollar Amounts
										Rnd_PrpRet = 100;
									}
									else
									{
										// Cents are zeroed and 10 minus the units digit is added.
										// For example, "1295.20" becomes "1295.00", whose units
										// digit 5 gives 1295 + 5 = 1300.
										FixNum = Num.Substring(0, Num.IndexOf('.') + 1) + "00"; //To the left of the period
										Lst5 = FixNum.Substring(FixNum.Length - Math.Min(FixNum.Length, 4));
										//To the right of the period
										Back1 = Lst5.Substring(0, Math.Min(Lst5.Length, 1));
										switch (Back1)
										{
											case "1":
												Rnd_PrpRet = 9 + MBString.Str_Num_Val(FixNum);
												break;
											case "2":
												Rnd_PrpRet = 8 + MBString.Str_Num_Val(FixNum);
												break;
											case "3":
												Rnd_PrpRet = 7 + MBString.Str_Num_Val(FixNum);
												break;
											case "4":
												Rnd_PrpRet = 6 + MBString.Str_Num_Val(FixNum);
												break;
											case "5":
												Rnd_PrpRet = 5 + MBString.Str_Num_Val(FixNum);
												break;
											case "6":
												Rnd_PrpRet = 4 + MBString.Str_Num_Val(FixNum);
												break;
											case "7":
												Rnd_PrpRet = 3 + MBString.Str_Num_Val(FixNum);
												break;
											case "8":
												Rnd_PrpRet = 2 + MBString.Str_Num_Val(FixNum);
												break;
											case "9":
												Rnd_PrpRet = 1 + MBString.Str_Num_Val(FixNum);
												break;
											case "0":
												Rnd_PrpRet = 10 + MBString.Str_Num_Val(FixNum);
												break;
										}
									}
									break;
								// A tens digit of 0 becomes "10". For example, "1205.00" gives the
								// tail "05.00", which yields 1210.
								case "0":
									FixNum = FixNum.Replace(Lst2, "10");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
							}
						}
						else
						{
							Rnd_PrpRet = MBString.Str_Num_Val(Num);
						}
						break;
					case 100:
						// Pads to six characters so a hundreds digit exists. For example, "5.00"
						// becomes "0005.00" and rounds to 100.
						FixNum = Num.Trim();
						switch (FixNum.Length)
						{
							case 3:
								FixNum = "000" + FixNum;
								break;
							case 4:
								FixNum = "00" + FixNum;
								break;
							case 5:
								FixNum = "0" + FixNum;
								break;
						}
						// Lst2 starts at the hundreds digit. For example, "1234.56" gives
						// "234.56", which becomes "300" for a result of 1300.
						if (FixNum.Length > FixNum.IndexOf('.') + 1 + 1)
						{
							Lst2 = FixNum.Substring(FixNum.Length - Math.Min(FixNum.Length, 6));
						}
						else
						{
							Lst2 = FixNum.Substring(FixNum.Length - Math.Min(FixNum.Length, 5));
						}

						// Amounts ending in "00.00" are already multiples of 100 and are returned
						// unchanged.
						if (!Num.EndsWith("00.00"))
						{
							switch (Lst2.Substring(0, Math.Min(Lst2.Length, 1)))
							{
								case "1":
									FixNum = FixNum.Replace(Lst2, "200");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "2":
									FixNum = FixNum.Replace(Lst2, "300");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "3":
									FixNum = FixNum.Replace(Lst2, "400");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "4":
									FixNum = FixNum.Replace(Lst2, "500");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "5":
									FixNum = FixNum.Replace(Lst2, "600");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "6":
									FixNum = FixNum.Replace(Lst2, "700");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "7":
									FixNum = FixNum.Replace(Lst2, "800");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "8":
									FixNum = FixNum.Replace(Lst2, "900");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
								case "9":
									// A hundreds digit of 9 carries into the thousands. Strings of
									// six characters or less, such as "950.00", return 1000.
									if (Num.Length <= 6)
									{
										Rnd_PrpRet = 1000;
									}
									else
									{
										// Drops the units and cents and adds 100 minus the tens
										// value. For example, "1950.25" becomes "1950.00", whose
										// tens digit 5 gives 1950 + 50 = 2000.
										FixNum = Num.Substring(0, Num.IndexOf('.') + 1 - 2) + "0.00";
										Lst5 = FixNum.Substring(FixNum.Length - Math.Min(FixNum.Length, 5));
										switch (Lst5.Substring(0, Math.Min(Lst5.Length, 1)))
										{
											case "1":
												Rnd_PrpRet = 90 + MBString.Str_Num_Val(FixNum);
												break;
											case "2":
												Rnd_PrpRet = 80 + MBString.Str_Num_Val(FixNum);
												break;
											case "3":
												Rnd_PrpRet = 70 + MBString.Str_Num_Val(FixNum);
												break;
											case "4":
												Rnd_PrpRet = 60 + MBString.Str_Num_Val(FixNum);
												break;
											case "5":
												Rnd_PrpRet = 50 + MBString.Str_Num_Val(FixNum);
												break;
											case "6":
												Rnd_PrpRet = 40 + MBString.Str_Num_Val(FixNum);
												break;
											case "7":
												Rnd_PrpRet = 30 + MBString.Str_Num_Val(FixNum);
												break;
											case "8":
												Rnd_PrpRet = 20 + MBString.Str_Num_Val(FixNum);
												break;
											case "9":
												Rnd_PrpRet = 10 + MBString.Str_Num_Val(FixNum);
												break;
											case "0":
												Rnd_PrpRet = 100 + MBString.Str_Num_Val(FixNum);
												break;
										}
									}
									break;
								case "0":
									FixNum = FixNum.Replace(Lst2, "100");
									Rnd_PrpRet = MBString.Str_Num_Val(FixNum);
									break;
							}
						}
						else
						{
							Rnd_PrpRet = MBString.Str_Num_Val(Num);
						}
						break;
				}
			}
			// Still 0 here for any Rdd outside 1, 10 and 100.
			return Rnd_PrpRet;
		}
		#endregion

		#region "Events"

		#region "Form events"

		/// <summary>
		/// Asks about unsaved changes only for user, Task Manager and Windows shutdown closes. Any
		/// other close reason proceeds without a prompt.
		/// </summary>
		private void Frm6_9_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			CloseReason Cancel = eventArgs.CloseReason;
			switch (Cancel)
			{
				//Windows is Logging off or Shutting down
				case CloseReason.WindowsShutDown:
				case CloseReason.UserClosing:
				case CloseReason.TaskManagerClosing: //Task Manager Closing
					// Results other than 2 and 6 fall through, and the form closes without saving.
					switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
					{
						case 2: //Cancel
							eventArgs.Cancel = true;
							return;
						case 6: //Save and Proceed
							// The save can leave the record changed, for example when it does not
							// complete, and in that case the close is cancelled rather than losing
							// the edits.
							Mnu_Save_Click(Mnu_Save, eventArgs);
							//If we did not save then exit
							if (IsRecordChanged() != 0)
							{
								eventArgs.Cancel = true;
								return;
							}
							break;
					}
					break;
			}
		}

		/// <summary>
		/// Re-lays out the header controls relative to BdgtCombo, scaled by dpiFactor. It also
		/// rescrolls the grid, keeps the custom fields window docked to the right edge and
		/// recomputes the title for the new width.
		/// </summary>
		private void Frm6_9_Resize(Object eventSender, EventArgs eventArgs)
		{
			mbToolBar1.ResizeJobDataControl();
			Option1[0].Left = BdgtCombo.Right + (int)(48 * GlobalConstants.dpiFactor);
			Option1[1].Left = Option1[0].Left;
			Hotlist[3].Left = Option1[0].Right + (int)(40 * GlobalConstants.dpiFactor);
			Check1.Left = Hotlist[3].Left;
			// Both grids stop repainting during the scroll update. Errors are logged and
			// swallowed, so Redraw is always turned back on.
			Grid1.Redraw = false;
			Grid2.Redraw = false;
			try
			{
				GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
			}
			Grid1.Redraw = true;
			Grid2.Redraw = true;

			_udfMan.IsParentMaximized = WindowState == FormWindowState.Maximized;

			//dock the custom fields window with the parent visually
			if (_udfMan.IsBoltedEntryScreen)
			{
				//if the parent is maximized then the custom fields window will be closed, otherwise it will be moved the parent
				if (WindowState == FormWindowState.Maximized)
				{
					if (customFields != null)
					{
						customFields.Close();
						customFields = null;
						_udfMan.SaveDocking(false);
					}
				}
				else
				{
					if (customFields != null)
					{
						// Keeps the custom fields window against the right edge of this form and
						// aligned with its top.
						customFields.Left = Left + Width;
						customFields.Top = Top;

						//only size down, never up, otherwise, it throws sizing exception if the parent is minimized
						if (customFields.Height > Height)
						{
							customFields.Height = Height;
						}
					}
				}
			}

			// The caption is rebuilt from the base caption for the current width and font.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
		}

		/// <summary>
		/// Releases what the form owns once it is closed: menu handlers, the popup, the drop
		/// manager and the custom fields window. It also clears the global window query state.
		/// </summary>
		private void Frm6_9_Closed(Object eventSender, EventArgs eventArgs)
		{
			// Handlers are removed for each top-level menu item, and RemoveMenuItemHandlers
			// receives each item in turn.
			foreach (System.Windows.Forms.ToolStripMenuItem MainMenu in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(MainMenu);
			}

			popup.Dispose();
			_dropMan.Dispose();
			//Erase the current form
			FormManager.Frm_Unl_Glb(this);
			// Resets the global window query state once this form is gone.
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			if (customFields != null)
			{
				customFields.Close();
				customFields.Dispose();
			}
		}
		#endregion //Form events
		#endregion //"Events"

	}
}
