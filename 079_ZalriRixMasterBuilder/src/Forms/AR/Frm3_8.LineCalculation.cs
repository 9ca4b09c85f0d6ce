using System;
using System.Data;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// 3-8 Loan Draw Requests: the line calculation and the calculate, round, void, import,
	/// edit-scheduled and pick list actions, after the same-named members of 3-7 Progress Billing.
	/// The lonlin grid columns are those Clc_Ttl totals: 1 cost code, 2 name, 3 vendor,
	/// 4 scheduled, 5 change orders, 6 contract, 7 previous, 8 current, 9 percent complete,
	/// 10 total completed, 11 balance to complete.
	/// </summary>
	internal partial class Frm3_8
	{
		private const int ColCostCode = 1, ColCodeName = 2, ColVendor = 3, ColScheduled = 4, ColChanges = 5, ColContract = 6,
			ColPrevious = 7, ColCurrent = 8, ColPercent = 9, ColCompleted = 10, ColBalance = 11;

		/// <summary>
		/// Works out every line: contract = scheduled + changes. Option 1 takes the percent
		/// complete and sets this draw to contract × percent less previous draws; option 2 keeps
		/// the amounts and sets the percent. Completed and balance follow from them.
		/// </summary>
		public void Clc_Lin(int Opt)
		{
			if (Opt == 0)
			{
				return;
			}
			int lastRow = GridManager.Fnd_Lst(Grid1);
			for (int row = 1; row <= lastRow; row++)
			{
				decimal contract = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColScheduled)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColChanges));
				decimal previous = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColPrevious));
				decimal current = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColCurrent));
				decimal percent = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColPercent));
				if (Opt == 1)
				{
					current = MBNumber.Rnd_Num(contract * percent / 100, 2) - previous;
				}
				else
				{
					percent = contract != 0 ? 100 * (previous + current) / contract : 0;
				}
				SetAmount(row, ColContract, contract);
				SetAmount(row, ColCurrent, current);
				Grid1.set_TextMatrix(row, ColPercent, percent != 0 ? MBString.Str_Fmt_Num(percent, 2) : string.Empty);
				SetAmount(row, ColCompleted, previous + current);
				SetAmount(row, ColBalance, contract - previous - current);
			}
			Clc_Ttl();
		}

		private void SetAmount(int row, int column, decimal amount)
		{
			Grid1.set_TextMatrix(row, column, amount != 0 ? MBString.Str_Fmt_Cur(amount) : string.Empty);
		}

		public void Mnu_Calculate_Click(Object eventSender, EventArgs eventArgs)
		{
			GlobalConstants.Source = 8;
			FormManager.Frm_Shw_Frm(CalculateGrid.DefInstance, 1);
			int option = (int)MBString.Str_Num_Val(GlobalConstants.TmpNte);
			if (option > 0)
			{
				LstClc = option;
				Clc_Lin(option);
				Changes = -1;
			}
		}

		/// <summary>Rounds this draw's amount of each line to whole dollars, then works out the percents.</summary>
		public void Mnu_Round_Click(Object eventSender, EventArgs eventArgs)
		{
			int lastRow = GridManager.Fnd_Lst(Grid1);
			for (int row = 1; row <= lastRow; row++)
			{
				string before = Grid1.get_TextMatrix(row, ColCurrent);
				decimal rounded = MBNumber.Rnd_Num(MBString.Str_Num_Val(before), 0);
				if (rounded != 0)
				{
					Grid1.set_TextMatrix(row, ColCurrent, rounded.ToString("###,###,##0.00"));
				}
				if (Grid1.get_TextMatrix(row, ColCurrent) != before)
				{
					Changes = -1;
				}
			}
			Clc_Lin(2);
			LstClc = 2;
		}

		/// <summary>Voids the draw request (status 5) after a confirmation; the record stays on file.</summary>
		public void Mnu_Void_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal record = MBString.Str_Num_Val(Text1[0].Text);
			if (record == 0)
			{
				return;
			}
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;
			if ((int)MBString.Str_Num_Val(Text1[8].Text) == 5)
			{
				MBMessageBox.mbMsgBox("Unable to void. This request is already voided.");
				return;
			}
			if (MBMessageBox.mbMsgBox("You are about to void this record.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes)
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedField(transaction, "lonfrm", "status", "5", record.ToString(), "recnum", false);
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				Changes = 0;
				Dsp_Rcd(connection, record);
			}
		}

		/// <summary>Fills the scheduled amounts from the job budget (bdglin total budget per cost code).</summary>
		public void Mnu_Budget_Click(Object eventSender, EventArgs eventArgs)
		{
			ImportScheduledAmounts("bdglin", "ttlbdg", "budget");
		}

		/// <summary>Fills the scheduled amounts from the job proposal (prplin total per cost code).</summary>
		public void Mnu_Proposal_Click(Object eventSender, EventArgs eventArgs)
		{
			ImportScheduledAmounts("prplin", "ttlprp", "proposal");
		}

		private void ImportScheduledAmounts(string table, string amountField, string source)
		{
			decimal job = MBString.Str_Num_Val(Text1[1].Text);
			if (job <= 0)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.");
				return;
			}
			if (GridManager.Fnd_Lst(Grid1) > 0 && MBMessageBox.mbMsgBox("Reminder: Importing will replace the existing lines.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes)
			{
				return;
			}

			DataTable lines;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("@recnum", job);
				command.SetParameter("@phsnum", MBString.Str_Num_Val(Text1[30].Text));
				lines = command.FillTable("Select " + table + ".cstcde, cstcde.cdenme, Sum(" + table + "." + amountField + ") As amount From " + table +
					" Left Join cstcde On cstcde.recnum = " + table + ".cstcde Where " + table + ".recnum = @recnum And " + table + ".phsnum = @phsnum And " + table + ".cstcde > 0" +
					" Group By " + table + ".cstcde, cstcde.cdenme Order By " + table + ".cstcde");
			}
			if (lines.Rows.Count == 0)
			{
				MBMessageBox.mbMsgBox("No " + source + " lines found for this job and phase.");
				return;
			}

			Grid1.Redraw = false;
			GridManager.Clr_Grd(Grid1);
			int row = 0;
			foreach (DataRow line in lines.Rows)
			{
				row++;
				if (Grid1.Rows - 1 < row)
				{
					Grid1.AddItem(string.Empty, row);
				}
				Grid1.set_TextMatrix(row, ColCostCode, MBString.Str_Num_Val(Convert.ToString(line["cstcde"])).ToString());
				Grid1.set_TextMatrix(row, ColCodeName, Convert.ToString(line["cdenme"]).Trim());
				SetAmount(row, ColScheduled, line["amount"] == DBNull.Value ? 0 : Convert.ToDecimal(line["amount"]));
			}
			GridManager.Grd_Ren(Grid1, 1);
			Clc_Lin(2);
			Grid1.Redraw = true;
			LstClc = 2;
			Changes = -1;
		}

		/// <summary>
		/// Allows or stops editing of the scheduled amounts; the choice is kept for the company in
		/// MscTbl, as 3-7 keeps its own.
		/// </summary>
		public void Mnu_EditSched_Click(Object eventSender, EventArgs eventArgs)
		{
			Mnu_EditSched.Checked = !Mnu_EditSched.Checked;
			string key = MBString.Str_Pad_Wrd("M3M8EditScheduled", 150, false).ToUpper();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_EditSched.Checked.ToString(), key, "dtanme");
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
			GridManager.Grd_Set_Edt(Grid1, Mnu_EditSched.Checked
				? "lonlin.cstcde,lonlin.cdenme,lonlin.vndnum,lonlin.schamt,lonlin.chgord,lonlin.curbll,lonlin.pctcmp,lonlin.usrdf1,lonlin.ntetxt"
				: "lonlin.cstcde,lonlin.cdenme,lonlin.vndnum,lonlin.chgord,lonlin.curbll,lonlin.pctcmp,lonlin.usrdf1,lonlin.ntetxt");
		}

		/// <summary>F8 pick list: cost codes in column 1 (with their names) and vendors in column 3.</summary>
		private void Pck_Lst(Connection connection)
		{
			if (!Grid1.Picklist) return;
			switch (Grid1.Col)
			{
				case ColCostCode:
					GlobalConstants.WndTbl = "cstcde";
					GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,2", "cstcde.recnum,cstcde.cdenme", 0, 3, 0M);
					break;
				case ColVendor:
					GlobalConstants.WndTbl = "actpay";
					GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "3", "actpay.recnum", 0, 4, 0M);
					break;
				default:
					return;
			}
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
		}
	
		/// <summary>Adds the approved change orders (PmCgLn approved price) to the lines with the same cost code, as 3-7 does.</summary>
		public void Mnu_ChgExiLines_Click(Object eventSender, EventArgs eventArgs)
		{
			DataTable changes = ReadApprovedChanges();
			if (changes == null) return;
			if (MBMessageBox.mbMsgBox("Reminder: Change orders will be added to line items with the same cost codes.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes) return;

			string missing = string.Empty;
			int lastRow = GridManager.Fnd_Lst(Grid1);
			foreach (DataRow change in changes.Rows)
			{
				decimal code = MBString.Str_Num_Val(Convert.ToString(change["cstcde"]));
				bool found = false;
				for (int row = 1; row <= lastRow && !found; row++)
				{
					if (MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColCostCode)) == code)
					{
						SetAmount(row, ColChanges, MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColChanges)) + Convert.ToDecimal(change["amount"]));
						found = true;
					}
				}
				if (!found)
				{
					missing += (missing.Length > 0 ? ", " : string.Empty) + code.ToString();
				}
			}
			Clc_Lin(2);
			LstClc = 2;
			Changes = -1;
			if (missing.Length > 0)
			{
				MBMessageBox.mbMsgBox("No line was found for cost codes " + missing + ". Those change orders were not added.");
			}
		}

		/// <summary>Adds the approved change orders as new lines, one per cost code.</summary>
		public void Mnu_ChgAppend_Click(Object eventSender, EventArgs eventArgs)
		{
			DataTable changes = ReadApprovedChanges();
			if (changes == null) return;
			if (MBMessageBox.mbMsgBox("Reminder: Change orders will be appended as new lines.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes) return;

			int row = GridManager.Fnd_Lst(Grid1);
			foreach (DataRow change in changes.Rows)
			{
				row++;
				if (Grid1.Rows - 1 < row)
				{
					Grid1.AddItem(string.Empty, row);
				}
				Grid1.set_TextMatrix(row, ColCostCode, MBString.Str_Num_Val(Convert.ToString(change["cstcde"])).ToString());
				Grid1.set_TextMatrix(row, ColCodeName, Convert.ToString(change["cdenme"]).Trim());
				SetAmount(row, ColChanges, Convert.ToDecimal(change["amount"]));
			}
			GridManager.Grd_Ren(Grid1, 1);
			Clc_Lin(2);
			LstClc = 2;
			Changes = -1;
		}

		/// <summary>Approved (status 1) change order amounts of the job and phase by cost code, or null with none.</summary>
		private DataTable ReadApprovedChanges()
		{
			decimal job = MBString.Str_Num_Val(Text1[1].Text);
			if (job <= 0)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.", 64);
				return null;
			}
			DataTable changes;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("@jobnum", job);
				command.SetParameter("@phsnum", MBString.Str_Num_Val(Text1[30].Text));
				changes = command.FillTable("Select pmcgln.cstcde, cstcde.cdenme, Sum(pmcgln.aprprc) As amount From pmcgln Inner Join prmchg On prmchg.recnum = pmcgln.recnum" +
					" Left Join cstcde On cstcde.recnum = pmcgln.cstcde Where pmcgln.cstcde > 0 And prmchg.jobnum = @jobnum And prmchg.phsnum = @phsnum And prmchg.status = 1" +
					" Group By pmcgln.cstcde, cstcde.cdenme Order By pmcgln.cstcde");
			}
			if (changes.Rows.Count == 0)
			{
				MBMessageBox.mbMsgBox("No approved changes found!", 64);
				return null;
			}
			return changes;
		}

		/// <summary>
		/// Sets each line's total completed to the job cost posted to its cost code (jobcst,
		/// status 1, as 6-8-1 reads cost to date): this draw becomes that cost less the previous
		/// draws, and the percents follow.
		/// </summary>
		public void Mnu_CostAmts_Click(Object eventSender, EventArgs eventArgs)
		{
			Upd_Ttl("Select cstcde, Sum(cstamt) As amount From jobcst Where jobnum = @jobnum And phsnum = @phsnum And status = 1 Group By cstcde");
		}

		/// <summary>
		/// As Mnu_CostAmts_Click, from the amounts billed on the job's receivable invoice lines
		/// (arivln.extprc by cost code, voided invoices, status 5, left out).
		/// </summary>
		public void Mnu_BillAmts_Click(Object eventSender, EventArgs eventArgs)
		{
			Upd_Ttl("Select arivln.cstcde, Sum(arivln.extprc) As amount From arivln Inner Join acrinv On acrinv.recnum = arivln.recnum Where acrinv.jobnum = @jobnum And acrinv.phsnum = @phsnum And acrinv.status < 5 Group By arivln.cstcde");
		}

		/// <summary>
		/// Sets each line's total completed to the amount the query gives its cost code (cstcde,
		/// amount; parameters @jobnum and @phsnum).
		/// </summary>
		private void Upd_Ttl(string query)
		{
			decimal job = MBString.Str_Num_Val(Text1[1].Text);
			if (job <= 0)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.", 64);
				return;
			}
			DataTable costs;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("@jobnum", job);
				command.SetParameter("@phsnum", MBString.Str_Num_Val(Text1[30].Text));
				costs = command.FillTable(query);
			}
			int lastRow = GridManager.Fnd_Lst(Grid1);
			for (int row = 1; row <= lastRow; row++)
			{
				decimal code = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColCostCode));
				decimal cost = 0;
				foreach (DataRow line in costs.Rows)
				{
					if (MBString.Str_Num_Val(Convert.ToString(line["cstcde"])) == code && line["amount"] != DBNull.Value)
					{
						cost = Convert.ToDecimal(line["amount"]);
					}
				}
				SetAmount(row, ColCurrent, cost - MBString.Str_Num_Val(Grid1.get_TextMatrix(row, ColPrevious)));
			}
			Clc_Lin(2);
			LstClc = 2;
			Changes = -1;
		}
	}
}
