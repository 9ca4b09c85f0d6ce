/*
 * Holds the save-time checks and menu handlers of a service invoice form. The checks validate the
 * schedule grid, split tab- and CR-delimited strings into equipment service-date updates and
 * JobCst records, build those strings from the invoice grid, and decide in Chk_Inv whether an
 * invoice may be saved. Most menu handlers write GlobalConstants fields (DlgTxt, DlgTtl, DlgEdt,
 * QGrdDrill) and then open a form that reads them, so those fields must be set before Frm_Shw_Frm
 * is called. Dialogs report back through the same globals, such as "Cancel" in CnPstFdt or
 * RtPstFdt, or -1 in NteEdt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal partial class Frm11_2
	{

		/// <summary>
		/// Saves the schedule grid (Grid1) to "srvsch" inside the caller's transaction and returns
		/// false without writing when a row fails validation. The caller then decides what to do
		/// with the transaction.
		/// </summary>
		private bool SaveServiceScheduleGrid(NorveTor.SQL.Transaction transaction, string parentID, string recnum)
		{
			// Every saved grid row is tied to its parent through these two keys: _idref takes
			// parentID and recnum takes recnum.
			Dictionary<string, string> parentValues = new Dictionary<string, string>();
			parentValues.Add("_idref", parentID);
			parentValues.Add("recnum", recnum);

			int row;
			// Validation runs before SaveGrid, so a single bad row stops the whole grid from being
			// written. The message shows the first bad row's 1-based grid index.
			if (!IsValidServiceScheduleGrid(out row))
			{
				MBMessageBox.mbMsgBox("Unable to save. Row " + row + " needs to be assigned an Employee, Equipment or Vendor.");
				return false;
			}

			DBFunctions.SaveGrid(transaction, "srvsch", Grid1, parentValues);
			return true;
		}

		/// <summary>
		/// Returns true when no row is bogus, and row stays 0. Otherwise it returns false with row
		/// set to the first offending index, because the loop stops at the first match.
		/// </summary>
		private bool IsValidServiceScheduleGrid(out int row)
		{
			row = 0;

			// Only rows 1 through the count that Fnd_Lst returns are checked, so rows past that
			// point are never validated.
			int cnt = GridManager.Fnd_Lst(Grid1);
			for (int intCnt = 1; intCnt <= cnt; intCnt++)
			{
				if (IsBogusRow(intCnt))
				{
					row = intCnt;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A row is bogus when it has something in a charge column but nothing in columns 1, 2 and
		/// 3. For example, a row with an amount in column 5 and empty columns 1 to 3 returns true.
		/// A fully empty row returns false, and so does a row with only column 2 filled.
		/// </summary>
		private bool IsBogusRow(int r)
		{
			bool hasSomeCharges = false;
			// Scans from the last column down to column 4; columns 0 to 3 are never counted as
			// charges. The scan stops at the first non-empty cell.
			for (int intCnt = Grid1.Cols - 1; intCnt > 3; intCnt--)
			{
				if (!String.IsNullOrEmpty(Grid1.get_TextMatrix(r, intCnt)))
				{
					hasSomeCharges = true;
					break;
				}
			}

			if (hasSomeCharges && String.IsNullOrEmpty(Grid1.get_TextMatrix(r, 1)) && String.IsNullOrEmpty(Grid1.get_TextMatrix(r, 2)) && String.IsNullOrEmpty(Grid1.get_TextMatrix(r, 3)))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Egd is a tab-delimited list. For each entry, the service term is read from srveqp for
		/// this customer record, a next service date is computed from the base date, and lstsrv and
		/// nxtsrv are updated. Egd is passed by ref and is consumed, so it comes back empty.
		/// </summary>
		public void Upd_Eqp(NorveTor.SQL.Transaction transaction, ref string Egd)
		{
			string fl_nme = string.Empty;
			string rcd_val = string.Empty;
			string dbs_qry = string.Empty;
			string nxt_trm = string.Empty;
			string lst_dte = string.Empty;
			string trm_num = string.Empty;
			string eqp_num = string.Empty;
			string eqp_lbl = string.Empty;
			string dte_val = string.Empty;
			decimal rec = 0;
			// With an empty list nothing is read from the form and no update runs.
			if (Egd.Length > 0)
			{
				rec = MBString.Str_Num_Val(Text1[4].Text);
				// Picks the base date from the first non-empty of three fields, Text1[25], then
				// Text1[21], then Text1[76]. Only the first is trimmed. Every entry in the list
				// uses this same date.
				dte_val = Text1[25].Text.Trim();
				if (dte_val.Length == 0)
				{
					dte_val = Text1[21].Text;
				}
				if (dte_val.Length == 0)
				{
					dte_val = Text1[76].Text;
				}
				// The loop ends only because Str_Nxt_Str removes each entry from Egd as it reads
				// it.
				while (Egd.Length > 0)
				{
					eqp_lbl = MBString.Str_Nxt_Str(1, ref Egd, "\t");
					Dictionary<string, string> _params = new Dictionary<string, string>();
					_params.Add("recnum", rec.ToString());
					_params.Add("eqpnum", eqp_lbl);

					// The term is looked up by recnum and the raw entry text. The WHERE clause
					// below uses the entry's numeric value instead.
					trm_num = MiddleMan.GetField(transaction, "srveqp", "srvtrm", _params);
					lst_dte = dte_val;
					nxt_trm = MBDate.Dte_New_Trm(lst_dte, trm_num);
					// Dbs_Upd_Qry writes the comma-separated values in rcd_val into the fields
					// named in fl_nme, in order: lstsrv gets the base date and nxtsrv gets the
					// computed next-term date.
					dbs_qry = "Select recnum from srveqp Where recnum = " + rec + " And eqpnum = " + MBString.Str_Num_Val(eqp_lbl);
					fl_nme = "lstsrv,nxtsrv";
					rcd_val = dte_val + "," + nxt_trm + ",";
					MiddleMan.Dbs_Upd_Qry(transaction, dbs_qry, fl_nme, rcd_val);
				}
			}
		}

		/// <summary>
		/// Each CR-separated line of JbCst becomes one new JobCst record. The period, the ledger
		/// record number (Rec) and the posting year come from the parameters, not from the line.
		/// JbCst is consumed through ref.
		/// </summary>
		private void Sav_Job_Cst(NorveTor.SQL.Transaction transaction, decimal Rec, ref string JbCst, int intPeriod, int postingYear)
		{
			string faux = string.Empty;
			while (JbCst.Length > 0)
			{
				// Takes one whole line out of JbCst. The tab-separated fields are then read from
				// that line in turn.
				faux = MBString.Str_Nxt_Str(1, ref JbCst, "\r");

				// Create the JobCst record
				List<RecordDataInfo> dataInfo = new List<RecordDataInfo>();
				// Fields must arrive in exactly this order: wrkord, jobnum, trnnum, dscrpt,
				// trndte, entdte, srcnum, status, bllsts, cstcde, csttyp, cstamt, blgamt, usrnme.
				// A shifted or missing tab puts each later value into the wrong column.
				dataInfo.Add(new RecordDataInfo("wrkord", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("jobnum", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("trnnum", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("dscrpt", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("trndte", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("entdte", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				// actprd comes from intPeriod, so this entry reads no field from the line.
				dataInfo.Add(new RecordDataInfo("actprd", intPeriod.ToString()));
				dataInfo.Add(new RecordDataInfo("srcnum", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("status", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("bllsts", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("cstcde", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("csttyp", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("cstamt", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("blgamt", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("lgrrec", Rec.ToString()));
				dataInfo.Add(new RecordDataInfo("usrnme", MBString.Str_Nxt_Str(1, ref faux, "\t")));
				dataInfo.Add(new RecordDataInfo("postyr", postingYear.ToString()));

				string ignore = string.Empty;
				// The new record's key is returned through the out parameter and is not used here.
				MiddleMan.AddNewParentRecord(transaction, "JobCst", dataInfo, out ignore);
			}
		}

		/// <summary>
		/// Walks the invoice grid (Grid2) and rebuilds both output strings from scratch. Segd gets
		/// one CR-terminated line per row whose first tkfprt value is 1. Egd gets the distinct
		/// positive column-27 totals, tab-terminated.
		/// </summary>
		private void Srv_Eqp(NorveTor.SQL.Connection connection, ref string Segd, ref string Egd)
		{
			int found = 0;
			int cnt = 0;
			int row = 0;
			int blg_lst = 0;
			string rcd_val = string.Empty;
			decimal eqp_rec = 0;
			string dtl_val = string.Empty;
			string trm_num = string.Empty;
			string ent_dte = string.Empty;
			string eqp_lbl = string.Empty;
			decimal eqp_tot = 0;
			// Both ref strings are cleared first, so leftover caller content never survives into
			// the result.
			Segd = "";
			Egd = "";

			// Totals are stored from index 1; index 0 is never filled.
			decimal[] sal_amt = new decimal[101];

			for (int intCnt = 1; intCnt <= (Grid2.Rows - 1); intCnt++)
			{
				eqp_rec = MBString.Str_Num_Val(Grid2.get_TextMatrix(intCnt, 3));
				eqp_lbl = Grid2.get_TextMatrix(intCnt, 4);
				ent_dte = Grid2.get_TextMatrix(intCnt, 25);
				trm_num = Grid2.get_TextMatrix(intCnt, 26);
				eqp_tot = MBString.Str_Num_Val(Grid2.get_TextMatrix(intCnt, 27));
				// Fetches srvprt and oemdur for the row's part record. They are split in that
				// order into blg_lst and row; a missing value reads as 0.
				rcd_val = MiddleMan.GetField(connection, "tkfprt", "srvprt,oemdur", eqp_rec.ToString(), "recnum");
				blg_lst = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rcd_val, "\t"));
				row = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rcd_val, "\t"));

				// Line layout: label, record number, entry date, term, then the second tkfprt
				// value, separated by tabs and ended with CR.
				if (blg_lst == 1)
				{
					Segd = Segd + eqp_lbl + "\t" + eqp_rec + "\t" + ent_dte + "\t" + trm_num + "\t" + row + "\r";
				}
				// Only positive totals are collected. The first one goes straight into slot 1
				// without a search.
				if (eqp_tot > 0)
				{
					if (cnt == 0)
					{
						cnt = 1;
						sal_amt[1] = eqp_tot;
					}
					else
					{
						// Searches the collected totals for eqp_tot, and a result of 0 appends it.
						// For example, if row totals 50, 50 and 20 and the search matches the
						// second 50, Egd ends as "50\t20\t".
						found = MBNumber.Sch_Num_Cur(cnt + 1, sal_amt, eqp_tot, sal_amt.GetUpperBound(0));
						if (found == 0)
						{
							cnt++;
							sal_amt[cnt] = eqp_tot;
						}
					}
				}
			}
			for (int intCnt = 1; intCnt <= cnt; intCnt++ )
			{
				Egd = Egd + sal_amt[intCnt] + "\t";
			}
		}

		/// <summary>
		/// Returns -1 to block the save after showing a message, and usually moves focus to the
		/// field at fault. Returns 0 when every check passes. The totals are recomputed first, and
		/// the checks run in order, each able to stop the save.
		/// </summary>
		public int Chk_Inv(NorveTor.SQL.Connection connection, int PstOpr)
		{
			decimal rec = 0;
			decimal bal = 0;
			decimal inv_ttl = 0;
			int lst_sts = 0;
			int isInitializing = 0;
			bool noChargeSetPaid = false;
			// Totals are refreshed before anything is read, so Text1[43], [50] and [52] hold
			// current values.
			if (Dsp_Ttl(connection, isInitializing) == -1)
			{
				return -1;
			}
			// lst_sts is the status code in the combo; the code below treats 4 as Paid. inv_ttl
			// comes from Text1[43] and bal from Text1[52].
			lst_sts = (int)MBString.Str_Num_Val(ServInvComb[1].Text);
			inv_ttl = MBString.Str_Num_Val(Text1[43].Text);
			bal = MBString.Str_Num_Val(Text1[52].Text);
			// For statuses below Paid, a No Charge invoice (an override box checked and Text1[86]
			// and Text1[89] both 0) is switched to status 4 after the user agrees. Any other zero
			// balance in Text1[50] blocks the save.
			if (lst_sts < 4) //4 - Paid
			{
				if (chkOverride_Taxable.CheckState == CheckState.Checked || chkOverride_NonTax.CheckState == CheckState.Checked)
				{
					if (MBString.Str_Num_Val(Text1[86].Text) == 0 && MBString.Str_Num_Val(Text1[89].Text) == 0)
					{
						if (MBMessageBox.mbMsgBox("Reminder: This is a 'No Charge' invoice." + "\n\n" + "Do you want to continue?", 4) == MBMessageBox.mbNo)
						{
							return -1;
						}

						ListBoxManager.Lst_Dft_Cmb(1, ServInvComb[1], "4");
						noChargeSetPaid = true;
					}
				}
				if (!noChargeSetPaid && MBString.Str_Num_Val(Text1[50].Text) == 0)
				{
					MBMessageBox.mbMsgBox("Status needs to be Paid to save with a Balance of zero.");
					FormManager.Frm_Set_Fcs(ServInvComb[1]);
					return -1;
				}
			}
			// The opposite rule: a Paid status needs Text1[50] to be exactly zero.
			if (Math.Abs(MBString.Str_Num_Val(Text1[50].Text)) != 0 && lst_sts == 4)
			{
				MBMessageBox.mbMsgBox("Balance needs to be zero to save with a Paid status.");
				FormManager.Frm_Set_Fcs(Text1[45]);
				return -1;
			}
			// For a positive total the balance must lie between 0 and the total. For example, with
			// inv_ttl 100, a bal of 120 or -5 fails. For a total of zero or less, bal must lie
			// between inv_ttl and 0, so inv_ttl -50 with bal -60 fails.
			if (inv_ttl > 0)
			{
				if (bal > inv_ttl || bal < 0)
				{
					// The Paid and Discount checks apply only while the field shows the standard
					// window background colour.
					if (Text1[45].BackColor == System.Drawing.SystemColors.Window)
					{
						MBMessageBox.mbMsgBox("The Paid amount is not valid.");
						FormManager.Frm_Set_Fcs(Text1[45]);
						return -1;
					}
				}
				else if (MBString.Str_Num_Val(Text1[39].Text) < 0 && Text1[39].BackColor == System.Drawing.SystemColors.Window)
				{
					MBMessageBox.mbMsgBox("The Discount Available amount is not valid.");
					FormManager.Frm_Set_Fcs(Text1[39]);
					return -1;
				}
			}
			else if (bal < inv_ttl || bal > 0)
			{
				if (Text1[45].BackColor == System.Drawing.SystemColors.Window)
				{
					MBMessageBox.mbMsgBox("The Paid amount is not valid.");
					FormManager.Frm_Set_Fcs(Text1[45]);
					return -1;
				}
			}
			else if (MBString.Str_Num_Val(Text1[39].Text) > 0 && Text1[39].BackColor == System.Drawing.SystemColors.Window)
			{
				MBMessageBox.mbMsgBox("The Discount Available amount is not valid.");
				FormManager.Frm_Set_Fcs(Text1[39]);
				return -1;
			}
			if (Text1[41].BackColor == System.Drawing.SystemColors.Window && Math.Abs(MBString.Str_Num_Val(Text1[41].Text)) > 0)
			{
				//there is a deposit amount that will cause a credit invoice, remind user
				if (MBMessageBox.mbMsgBox("Reminder: This record has a Deposit amount which will cause a credit invoice to be posted." + "\n\n" + "Do you want to continue?", 36, "") != MBMessageBox.mbYes)
				{
					FormManager.Frm_Set_Fcs(Text1[41]);
					return -1;
				}
			}
			if (Text1[42].Text.Trim().Length == 0)
			{
				//Ensure a job is assigned when there are inventory items
				for (int intCnt = 1; intCnt <= (Grid2.Rows - 1); intCnt++)
				{
					if (Grid2.get_TextMatrix(intCnt, 24).Length > 0)
					{ //F/LOC
						MBMessageBox.mbMsgBox("Unable to save. A Job is required when Inventory Locations are included in the invoice grid!");
						FormManager.Frm_Set_Fcs(Text1[42]);
						return -1;
					}
				}
			}
			// The remaining checks run only when PstOpr is 1. Text1[0] holding 0 means the record
			// is new.
			if (PstOpr == 1)
			{
				rec = MBString.Str_Num_Val(Text1[0].Text);
				// A new record gets the next order number from the database if Text1[79] is blank.
				// That number is also copied into Text1[1] when Text1[1] is blank.
				if ((int)rec == 0)
				{
					if (Text1[79].Text.Trim().Length == 0)
					{
						Text1[79].Text = MiddleMan.GetNextField(connection, Text1[79].DataField);
					}
					if (Text1[1].Text.Trim().Length == 0)
					{
						Text1[1].Text = Text1[79].Text;
					}
					lst_sts = (int)MBString.Str_Num_Val(ServInvComb[1].Text);
					if (lst_sts == 9 || lst_sts == 10)
					{ //9 - Rout, 10 - Contract
						// Only status 9 needs a Route. Both 9 and 10 need Next Billing and a
						// non-zero Billing Cycle, and each failure switches to the tab holding the
						// field.
						if (MBString.Str_Num_Val(ServInvComb[1].Text) == 9 && Text1[28].Text.Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. 'Route' is required for Service Routes");
							SSTab1.SelectedIndex = 0;
							FormManager.Frm_Set_Fcs(Text1[28]);
							return -1;
						}
						if (Text1[55].Text.Trim().Length == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. 'Next Billing' is required for Service Routes and Contracts");
							SSTab1.SelectedIndex = 2;
							FormManager.Frm_Set_Fcs(Text1[55]);
							return -1;
						}
						if (MBString.Str_Num_Val(CycleCmb.Text) == 0)
						{
							MBMessageBox.mbMsgBox("Unable to save. 'Billing Cycle' required for Service Routes and Contracts!");
							SSTab1.SelectedIndex = 2;
							FormManager.Frm_Set_Fcs(CycleCmb);
							return -1;
						}
					}
				}
				else
				{
					// For an existing record, the combo status is compared with LstSts. Moving
					// between the group below 4 and the group at 4 or above is refused in either
					// direction, and so is leaving Paid.
					if (lst_sts > 3 && LstSts < 4)
					{
						MBMessageBox.mbMsgBox("The Status cannot be changed to Paid, Void, Quote, or Work Order from Open or Review!");
						return -1;
					}

					if (lst_sts < 4 && LstSts > 3)
					{
						MBMessageBox.mbMsgBox("The Status cannot be changed to Open from Paid, Void, Quote, or Work Order! (Use the Post option to invoice work orders or quotes.)");
						return -1;
					}

					if (LstSts == 4 && lst_sts != 4)
					{
						MBMessageBox.mbMsgBox("The invoice status cannot be changed from Paid!");
						return -1;
					}

					// Check1 checked together with LckEdt equal to 1 blocks the save with standard
					// message 32.
					if (Check1.CheckState == CheckState.Checked && LckEdt == 1)
					{
						int ignore = 0;
						ZalriRix.MasterBuilder.UserMessages.MessageStrings.Std_Msg(32, ref ignore, string.Empty);
						return -1;
					}
				}
			}
			return 0;
		}

		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Stores the current form contents as a template under the key "M11M2", the same key
			// Mnu_Template_Click loads from.
			FormManager.Frm_Sve_Tmp(this, "M11M2", _udfMan); // SOLEY CREATE TEMPLATE FOR INVOICE
		}

		/// <summary>
		/// Stops if the menu item's Tag names a restricted action or Sec_Msg reports a block.
		/// Otherwise it shows the contract posting dialog and calls Pst_Ctc unless the dialog left
		/// "Cancel" in CnPstFdt.
		/// </summary>
		public void Mnu_ServContr_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// CREATE RECURRING TRANSACTIONS
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			using (var con = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{
					return;
				}
				FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Service.PostServiceContracts.DefInstance, 1); // CREATE RECURRING TRANSACTIONS
				if (GlobalConstants.CnPstFdt == "Cancel")
				{
					// The "Cancel" flag is cleared here, so the next use of the dialog starts
					// clean.
					GlobalConstants.CnPstFdt = "";
					return;
				}
				Pst_Ctc(con);
			}
		}

		/// <summary>
		/// Lists records with status 10 in the grid viewer; QGrdDrill is set to 1 before the viewer
		/// opens.
		/// </summary>
		public void Mnu_ServContracts_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.ordnum,srvinv.clnnum,srvinv.dscrpt,srvinv.constd,srvinv.conend,srvinv.invttl From srvinv Where status = 10 order by srvinv.recnum"; //10 - Contract
			GlobalConstants.DlgTtl = "Service Contracts";
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm"); // FORM VIEW SERVICE CONTRACTS
		}

		/// <summary>
		/// Same flow as the contracts handler, but it uses the route posting dialog, the RtPstFdt
		/// flag and Pst_Rut.
		/// </summary>
		public void Mnu_ServRout_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			using (var con = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{
					return;
				}
				FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Service.PostServiceRoutes.DefInstance, 1); // CREATE SERVICE ROUTES
				if (GlobalConstants.RtPstFdt == "Cancel")
				{
					GlobalConstants.RtPstFdt = "";
					return;
				}
				Pst_Rut(con);
			}
		}

		public void Mnu_ServRoutes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.rutnum,srvinv.ordnum,srvinv.clnnum,srvinv.dscrpt,srvinv.empnum From srvinv Where status = 9 order by srvinv.recnum Group By srvinv.rutnum"; //9 - Route
			GlobalConstants.DlgTtl = "Routes";
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm"); // FORM VIEW SERVICE ROUTES
		}

		/// <summary>
		/// Needs a tax district in Text1[74]. A saved invoice (Text1[0] above 0) shows its stored
		/// srtxdt rows for its record number. An unsaved one is calculated first, and the viewer is
		/// given TaxDtl through DlgDta instead.
		/// </summary>
		public void Mnu_TaxDetail_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			if (Text1[74].Text.Trim().Length > 0)
			{
				if (MBString.Str_Num_Val(Text1[0].Text) > 0)
				{
					GlobalConstants.DlgTxt = "Select srtxdt.taxent,srtxdt.sbjtax,srtxdt.taxrte,srtxdt.taxamt From srtxdt where srtxdt.recnum = " + ((long)MBString.Str_Num_Val(Text1[0].Text)).ToString() + " Order By srtxdt.recnum Group By srtxdt.recnum";
					GlobalConstants.DlgTtl = "Sales Tax Detail";
					GlobalConstants.DlgEdt = 0;
					GlobalConstants.AllowGridSortOnGroupedGrid = true;
					FormManager.Frm_Shw_Frm(null, 1, "GridForm"); //FORM VIEW TAX DETAIL
				}
				else
				{
					Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
					GlobalConstants.DlgDta = GlobalConstants.TaxDtl;
					GlobalConstants.DlgEdt = 0;
					GlobalConstants.DlgTtl = "Sales Tax Detail";
					GlobalConstants.DlgTxt = "Select srtxdt.taxent,srtxdt.sbjtax,srtxdt.taxrte,srtxdt.taxamt From srtxdt";
					FormManager.Frm_Shw_Frm(null, 1, "GridForm"); //FORM VIEW TAX DETAIL
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("No tax district selected!");
			}
		}

		/// <summary>
		/// A non-empty DlgTxt after the Templates dialog closes means a template was chosen. The
		/// template is applied, then customer, location and type defaults are applied, then taxes
		/// are recalculated and the posting period is reset.
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.TmpltFrm = "M11M2"; // LOAD TEMPLATES FOR INVOICE ENTRY
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt.Length > 0)
			{
				using (var con = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					FormManager.Frm_Lod_Tmp(this, "M11M2", GlobalConstants.DlgTxt, ref Changes, _udfMan);
					DisplayImportantNote("");
					if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
					{
						ShowCustomFieldsScreen(true, false);
					}
					SSTab1.SelectedIndex = 3;
					EntDta = Grid2.CtlText;
					GridManager.Grd_Arw(Grid2, 2, Mnu_HideAssembly.Checked, Mnu_HideLaborParts.Checked);
					decimal rec = MBString.Str_Num_Val(Text1[4].Text);
					decimal loc = MBString.Str_Num_Val(Text1[5].Text);
					// When both a customer and a location number are set, the location field is
					// rewritten as "number - name". For example, location 5 becomes "5 - "
					// followed by the locnme value.
					if ((rec > 0) && (loc > 0))
					{
						Dictionary<string, string> _params = new Dictionary<string, string>();
						_params.Add("recnum", rec.ToString());
						_params.Add("locnum", loc.ToString());
						string loc_lbl = MiddleMan.GetField(con, "srvloc", "locnme", _params);
						Text1[5].Text = loc.ToString() + " - " + loc_lbl;
					}

					Get_Cln_Dft(con, (MBString.Str_Num_Val(Text1[4].Text).ToString())); //set customer specific defaults just the same as with templates
					Get_Inv_Loc();
					Get_Typ_Dft(0);
					if (chkOverrideTax.Checked)
					{
						allowCanadaSalesTaxEntry = true;
						Mnu_OverrideSalesTaxAmount.Enabled = false;
					}
					SetCanadaTaxRatesFromLocationProvince(con);
					//compute the taxes only after all the customer defaults have been set
					Mnu_Calculate.PerformClick();
					ClearPostingPeriodFields();
					SetPeriodToCompanyDefault(con, true);
					// Passes the current customer record, invoice record and order number to the
					// drop manager.
					_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[4].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[79].Text.Trim());
				}
			}
			// The Template menu item is disabled whenever NumTmpl is 0, whether or not a template
			// was loaded.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}

		/// <summary>
		/// Undo works through the focused control's name: the grid editing boxes TEXT2 and TEXT3
		/// are reverted through Grd_Ctl on Grid1 and Grid2, and any other control receives Ctrl+Z.
		/// </summary>
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (ActiveControl.Name.ToString().ToUpper())
			{
				case "TEXT2":
					GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
					break;
				case "TEXT3":
					GridManager.Grd_Ctl(Grid2, Text3, 90, 2);
					break;
				default:
					SendKeys.Send("^Z");
					break;
			}
		}

		/// <summary>
		/// Toggles the menu check and stores the new state as text in MscTbl.dtalin. The row is
		/// found by dtanme equal to "VerifyStock", padded to 150 characters and upper-cased.
		/// </summary>
		public void Mnu_VerifyStock_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string mscTblQuery = string.Empty;
			Mnu_VerifyStock.Checked = !Mnu_VerifyStock.Checked;

			mscTblQuery = "VerifyStock";
			mscTblQuery = SMB.StringUtilities.MBString.Str_Pad_Wrd(mscTblQuery, 150, false);
			using (NorveTor.SQL.Connection connection = SMB.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_VerifyStock.Checked.ToString(),
							mscTblQuery.ToUpper(), "dtanme");
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException se)
				{
					// A SQL failure is logged and shown; the transaction is disposed without
					// Commit.
					Sage.Diagnostics.Log.Exception(se, "", "");
					MessageStrings.ShowSQLErrorMessage(se.Message);
				}
			}
		}

		/// <summary>
		/// Lists purchase orders with docsrc 4 whose upper-cased docnum matches the order number in
		/// Text1[79]. The order number is padded to 20 characters, and single quotes are doubled
		/// for the SQL literal.
		/// </summary>
		public void Mnu_ViewPO_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string _search_string = string.Empty;
			GlobalConstants.DlgEdt = 0;
			_search_string = SMB.StringUtilities.MBString.Str_Pad_Wrd(Text1[79].Text, 20, false);
			GlobalConstants.DlgTxt = "Select pchord.recnum,pchord.ordnum,pchord.orddte,pchord.vndnum,pchord.dscrpt,pchord.status,pchord.subttl,pchord.pchbal From pchord Where docsrc = 4 And Ucase$(docnum) = '" + _search_string.Replace("'", "''") + " ' order by pchord.recnum";
			GlobalConstants.DlgTtl = "Purchase Orders";
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm"); // FORM VIEW PURCHASE ORDERS
		}

		/// <summary>
		/// Opens the notes editor on the work order notes in Text1[57]. When the editor sets NteEdt
		/// to -1, the text is copied back, Changes is set to -1, and the toolbar notes image shows
		/// whether the notes are non-empty.
		/// </summary>
		public void Mnu_WorkNotes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.DlgTxt = Text1[57].Text; // GET WORK ORDER NOTES
			GlobalConstants.OrgTxt = GlobalConstants.DlgTxt;
			GlobalConstants.NteEdt = 0;
			FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Notes.DefInstance, 1);
			if (GlobalConstants.NteEdt == -1)
			{
				Changes = -1;
				Text1[57].Text = GlobalConstants.DlgTxt;
				if (GlobalConstants.DlgTxt.Length > 0)
				{
					mbToolBar1.SetWorkOrderNotesImage(true);
				}
				else
				{
					mbToolBar1.SetWorkOrderNotesImage(false);
				}
			}
			// DlgTxt is cleared so later dialogs do not pick up the notes text.
			GlobalConstants.DlgTxt = "";
		}

		public void Mnu_WorkOrder_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.DlgEdt = 0;
			// Lists records with status 7 in the grid viewer.
			GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.ordnum,srvinv.clnnum,srvinv.orddte,srvinv.dscrpt,srvinv.slspsn,srvinv.empnum From srvinv Where status = 7 order by srvinv.recnum"; //7 - Open Work Order
			GlobalConstants.DlgTtl = "Work Orders";
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm"); // FORM VIEW WORK ORDERS
		}

		public void Mnu_WrkOrder_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Nothing is shown unless Frm_Vld_Rcd accepts the record number in Text1[0].
			if (!FormManager.Frm_Vld_Rcd(Text1[0]))
			{
				return;
			}
			GlobalConstants.DlgEdt = 0;
			// Lists JobCst rows with status 1 whose upper-cased wrkord matches the order number.
			// The order number is padded to 20 characters with quotes doubled, the same way as the
			// purchase order lookup.
			GlobalConstants.DlgTxt = "Select jobcst.recnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst.csttyp,jobcst.cstamt,jobcst.empnum,jobcst.csthrs From jobcst Where UCase$(jobcst.wrkord) = '" + MBString.Str_Pad_Wrd(Text1[79].Text, 20, false).Replace("'", "''") + " ' And jobcst.status = 1 order by jobcst.recnum Group By jobcst.wrkord"; //1 - open job
			GlobalConstants.DlgTtl = "Costs for Order# " + Text1[79].Text;
			GlobalConstants.QGrdDrill = 1;
			GlobalConstants.AllowGridSortOnGroupedGrid = true;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm"); // FORM VIEW WORK ORDER COSTS
		}
	}
}
