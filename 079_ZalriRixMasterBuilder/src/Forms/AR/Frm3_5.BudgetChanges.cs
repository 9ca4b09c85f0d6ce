/*
 * Two helpers for the Frm3_5 form. One fills a checkbox list dialog with tab-separated contact
 * rows and sizes its columns. The other builds per-phase, per-cost-code budget totals and merges
 * in change amounts. The budget helper takes the record number from the first Text1 box and loads
 * that record's phases. For each phase it runs a budget query and then a change query, both
 * ordered by cost code, and folds each result with a control-break loop that sums consecutive rows
 * sharing a cost code. Change totals are added onto the matching budget line, or become a line of
 * their own.
 */
#region "Usings"
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using NorveTor.Base;
using NorveTor.Cloud;
using NorveTor.CommandLineParsing;
using NorveTor.ContractorCore;
using NorveTor.DataAccess;
using NorveTor.SQL;
using NorveTor.RefreshManager;
using NorveTor.SageID;
using NorveTor.Licensing;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.ErrorHandling;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.InProductMessaging;
using ZalriRix.MasterBuilder.ReportingUtilities;
using ZalriRix.SageID;
using Sage.Telemetry;


#endregion
namespace ZalriRix.MasterBuilder.Forms.AR {
	partial class Frm3_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {
		#region Utility Functions
		/// <summary>
		/// Builds the dialog but does not show it. Each entry of contacts is one row of ten
		/// tab-separated fields in column order: name, job title, phone, extension, email, cell,
		/// fax, other, other description and notes. The tv_far flags record whether any row has
		/// text in a column, and that decides how the column is sized later.
		/// </summary>
		private ZalriRix.MasterBuilder.Forms.Common.ListViewForm CreateContactSelector(NorveTor.SQL.Connection connection, List<string> contacts) {
			bool tv_far_extension = false;
			bool tv_far_jobtitle = false;
			bool tv_far_cellphone = false;
			bool tv_far_email = false;
			bool tv_far_phonenum = false;
			bool tv_far_fax = false;
			bool tv_far_other = false;
			bool tv_far_notes = false;
			bool tv_far_otherdes = false;
			ListViewForm selector = new ListViewForm();
			
			selector.ShowSelectAllClearAllButtons = true;

			selector.Text = "Select Client Contacts to Import";
			
			selector.List1.CheckBoxes = true;

			selector.List1.FullRowSelect = true;

			selector.List1.MultiSelect = true;

			selector.List1.IsDoubleBuffered = true;

			selector.List1.HeaderStyle = ColumnHeaderStyle.Clickable;

			// Columns are added in the same order the fields are read from each row, so SubItems
			// index n lines up with column n. Reordering either side breaks the per-column width
			// logic below.
			selector.List1.Columns.Add("Contact Name", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Job Title", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Phone#", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Extension", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Email", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Cell Phone#", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Fax#", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Other#", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Other Description", 100, HorizontalAlignment.Left);
			selector.List1.Columns.Add("Notes", 100, HorizontalAlignment.Left);

			//Add data to the list
			foreach (string contactRow in contacts) {
				// A copy is needed because the foreach variable cannot be passed by ref. The same
				// copy is handed to every Str_Nxt_Stx call so successive calls return successive
				// fields.
				string temprow = contactRow;

				// The first field becomes the item text for column 0, and every later field is
				// added as a sub-item.
				var newItem = new ListViewItem(MBString.Str_Nxt_Stx(ref temprow, "\t"));

				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				// Once any row has a non-empty job title, the flag stays true for the rest of the
				// loop. The same OR pattern repeats for each following column.
				tv_far_jobtitle = tv_far_jobtitle || newItem.SubItems[1].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_phonenum = tv_far_phonenum || newItem.SubItems[2].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_extension = tv_far_extension || newItem.SubItems[3].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_email = tv_far_email || newItem.SubItems[4].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_cellphone = tv_far_cellphone || newItem.SubItems[5].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_fax = tv_far_fax || newItem.SubItems[6].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_other = tv_far_other || newItem.SubItems[7].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_otherdes = tv_far_otherdes || newItem.SubItems[8].Text.Length > 0;
				newItem.SubItems.Add(MBString.Str_Nxt_Stx(ref temprow, "\t"));
				tv_far_notes = tv_far_notes || newItem.SubItems[9].Text.Length > 0;

				selector.List1.Items.Add(newItem);
			}

			// Column 0 is always sized to its content plus a margin of 20 pixels scaled by
			// dpiFactor. At a dpiFactor of 1.5 that adds 30 pixels.
			selector.List1.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			selector.List1.Columns[0].Width += (int)(20.0 * GlobalConstants.dpiFactor);

			// A column with text in at least one row fits its content plus 20 scaled pixels. An
			// all-empty column fits only its header plus 12, so at dpiFactor 1.0 an empty Job
			// Title column is header width plus 12. Columns 2 through 8 follow the same rule
			// below.
			if (tv_far_jobtitle) {
				selector.List1.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[1].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(1, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[1].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			if (tv_far_phonenum) {
				selector.List1.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[2].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(2, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[2].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			if (tv_far_extension) {
				selector.List1.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[3].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(3, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[3].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			if (tv_far_email) {
				selector.List1.AutoResizeColumn(4, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[4].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(4, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[4].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			if (tv_far_cellphone) {
				selector.List1.AutoResizeColumn(5, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[5].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(5, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[5].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			if (tv_far_fax) {
				selector.List1.AutoResizeColumn(6, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[6].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(6, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[6].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			if (tv_far_other) {
				selector.List1.AutoResizeColumn(7, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[7].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(7, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[7].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			if (tv_far_otherdes) {
				selector.List1.AutoResizeColumn(8, ColumnHeaderAutoResizeStyle.ColumnContent);
				selector.List1.Columns[8].Width += (int)(20.0 * GlobalConstants.dpiFactor);
			}
			else {
				selector.List1.AutoResizeColumn(8, ColumnHeaderAutoResizeStyle.HeaderSize);
				selector.List1.Columns[8].Width += (int)(12.0 * GlobalConstants.dpiFactor);
			}

			return selector;
		}

		/// <summary>
		/// Returns one line per phase and cost code. Budget amounts and change amounts sit side by
		/// side in the Changed fields of the same object.
		/// </summary>
		private List<BudgetWithChanges> GetBudgetWithChanges(NorveTor.SQL.Connection connection) {
			List<BudgetWithChanges> result = new List<BudgetWithChanges>();
			// Str_Num_Val turns the text of the first Text1 box into the record number used by
			// every query below.
			decimal bidnum = MBString.Str_Num_Val(Text1[0].Text);
			Dictionary<decimal, string> jobphasesWithNames = new Dictionary<decimal, string>();
			string psql = "jobphs.phsnum,jobphs.phsnme";
			// Loads each phase of the record, keyed by phase number. A repeated phase number would
			// make Dictionary.Add throw an ArgumentException.
			string sel = "Select " + psql + " From jobphs Where jobphs.recnum = " + bidnum.ToString();
			string[] adhWhere = new string[3];
			RowData rsbph = connection.ReadData(sel);
			List<string> resbph = rsbph.GetFieldData();

			for (int ctrbph = 0; ctrbph < resbph.Count; ctrbph++) {
				// The converted array is read at index 1 for the phase number and index 2 for the
				// phase name, matching the two selected columns in order.
				adhWhere = MBString.ConvertToStringArray(resbph[ctrbph]);
				jobphasesWithNames.Add(MBString.Str_Num_Val(adhWhere[1]), adhWhere[2]);
			}

			// budget section
			foreach(KeyValuePair<decimal, string> phase in jobphasesWithNames) {
				// Selects this phase's budget lines together with the cost code name. The Order By
				// is what makes rows of one cost code adjacent, and the grouping loop below
				// depends on that.
				string bttsql = "Select bdglin.cstcde,cstcde.cdenme,bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.estunt,bdglin.untcst,bdglin.ntetxt" + 
					" From bdglin,cstcde,bdglin inner join cstcde on bdglin.cstcde = cstcde.recnum" + 
					" Where bdglin.recnum = " + bidnum.ToString() + " And bdglin.phsnum = " + phase.Key.ToString() + 
					" Order By bdglin.cstcde";

				string[] adhRow = new string[16];
				RowData rsPhaseCostCode = connection.ReadData(bttsql);
				resbph = rsPhaseCostCode.GetFieldData();
				decimal hc2__rr_ccd = default(decimal);
				decimal hc3__rr_ccd = default(decimal);
				// The loop has no increment. The inner while advances ctr2 past every row of the
				// current cost code, so each pass of this loop adds exactly one BudgetWithChanges
				// line.
				for (int ctr2 = 0; ctr2 < resbph.Count;) {
					adhRow = MBString.ConvertToStringArray(resbph[ctr2]);
					BudgetWithChanges bLine = new BudgetWithChanges();

					bLine.Phase = phase.Key;
					bLine.PhaseName = phase.Value;

					// hc3 holds the cost code of the group being summed, and hc2 holds the cost
					// code of the row just read. The while runs until the two differ.
					hc2__rr_ccd = MBString.Str_Num_Val(adhRow[1]);
					hc3__rr_ccd = hc2__rr_ccd;
					string cc_rr_nme = string.Empty;
					decimal cc_rr_hou = 0.0m;
					decimal cc_rr_mat = 0.0m;
					decimal cc_rr_lab = 0.0m;
					decimal cc_rr_equ = 0.0m;
					decimal cc_rr_sub = 0.0m;
					decimal cc_rr_oth = 0.0m;
					decimal cc_rr_us6 = 0.0m;
					decimal cc_rr_us7 = 0.0m;
					decimal cc_rr_us8 = 0.0m;
					decimal cc_rr_us9 = 0.0m;
					decimal cc_rr_qty = 0.0m;
					decimal cc_rr_ucs = 0.0m;
					string cc_rr_cmt = string.Empty;
					string xcs_Sep_Cmt = string.Empty;
					// " " cmt glue
					while (hc2__rr_ccd == hc3__rr_ccd) {
						cc_rr_nme = adhRow[2];
						cc_rr_hou = cc_rr_hou + MBString.Str_Num_Val(adhRow[3]);
						cc_rr_mat = cc_rr_mat + MBString.Str_Num_Val(adhRow[4]);
						cc_rr_lab = cc_rr_lab + MBString.Str_Num_Val(adhRow[5]);
						cc_rr_equ = cc_rr_equ + MBString.Str_Num_Val(adhRow[6]);
						cc_rr_sub = cc_rr_sub + MBString.Str_Num_Val(adhRow[7]);
						cc_rr_oth = cc_rr_oth + MBString.Str_Num_Val(adhRow[8]);
						cc_rr_us6 = cc_rr_us6 + MBString.Str_Num_Val(adhRow[9]);
						cc_rr_us7 = cc_rr_us7 + MBString.Str_Num_Val(adhRow[10]);
						cc_rr_us8 = cc_rr_us8 + MBString.Str_Num_Val(adhRow[11]);
						cc_rr_us9 = cc_rr_us9 + MBString.Str_Num_Val(adhRow[12]);
						cc_rr_qty = cc_rr_qty + MBString.Str_Num_Val(adhRow[13]);
						// Unit cost is summed like the amounts, so two rows of 12.50 for one cost
						// code give 25.00.
						cc_rr_ucs = cc_rr_ucs + MBString.Str_Num_Val(adhRow[14]);
						// Non-empty notes are joined with a single space. The separator stays
						// empty until the first note is added, so the result has no leading space.
						if (adhRow[15].Length > 0) {
							cc_rr_cmt = cc_rr_cmt + xcs_Sep_Cmt + adhRow[15];
							xcs_Sep_Cmt = " ";
						}

						// The row array is replaced with an empty one of the same length before
						// the next row is read.
						adhRow = new string[adhRow.GetUpperBound(0) + 1];
						ctr2 = ctr2 + 1;
						if (ctr2 < resbph.Count) {
							adhRow = MBString.ConvertToStringArray(resbph[ctr2]);
							hc2__rr_ccd = MBString.Str_Num_Val(adhRow[1]);
						} else {
							// When rows run out, -1 differs from the current code, which ends the
							// group and also lets the outer for loop exit.
							hc2__rr_ccd = -1.0m;
						}
					}
					// The group's cost code comes from hc3, because hc2 already holds the next
					// group's code or the -1 sentinel.
					bLine.CostCode = hc3__rr_ccd;
					bLine.CostCodeName = cc_rr_nme;
					bLine.Hours = cc_rr_hou;
					bLine.Material = cc_rr_mat;
					bLine.Labor = cc_rr_lab;
					bLine.Equipment = cc_rr_equ;
					bLine.Subcontract = cc_rr_sub;
					bLine.Other = cc_rr_oth;
					bLine.UserDefType6 = cc_rr_us6;
					bLine.UserDefType7 = cc_rr_us7;
					bLine.UserDefType8 = cc_rr_us8;
					bLine.UserDefType9 = cc_rr_us9;
					bLine.Quantity = cc_rr_qty;
					bLine.UnitCost = cc_rr_ucs;
					bLine.Notes = cc_rr_cmt;
					result.Add(bLine);
				}

				// change order section
				string chgsql = "Select sbcgln.cstcde,cstcde.cdenme,sbcgln.chghrs,sbcgln.bdgprc,sbcgln.chgunt,sbcgln.csttyp" + 
					" From sbcgln,prmchg,cstcde,sbcgln inner join prmchg On prmchg.recnum = sbcgln.recnum, sbcgln inner join cstcde on sbcgln.cstcde = cstcde.recnum" + 
					" Where prmchg.jobnum = " + bidnum.ToString() + " And prmchg.phsnum = " + phase.Key.ToString() + " And prmchg.status = 1" + 
					" Order By sbcgln.cstcde";

				// Selects change lines from prmchg records with this job number, this phase and
				// status 1. They are ordered by cost code so the same control-break grouping
				// applies.
				string[] adr1 = new string[7];
				RowData rszch = connection.ReadData(chgsql);
				resbph = rszch.GetFieldData();
				decimal co2__rr_ccd = default(decimal);
				decimal co3__rr_ccd = default(decimal);
				// As with the budget loop, the inner while advances the counter, so each pass
				// produces one cost code's change totals.
				for (int co2_xz_ctr = 0; co2_xz_ctr < resbph.Count;){
					adr1 = MBString.ConvertToStringArray(resbph[co2_xz_ctr]);
					co2__rr_ccd = MBString.Str_Num_Val(adr1[1]);
					co3__rr_ccd = co2__rr_ccd;
					string co_cco_nme = string.Empty;
					decimal co_cco_hou = 0.0m;
					decimal co_cco_mat = 0.0m;
					decimal co_cco_lab = 0.0m;
					decimal co_cco_equ = 0.0m;
					decimal co_cco_sub = 0.0m;
					decimal co_cco_oth = 0.0m;
					decimal co_cco_us6 = 0.0m;
					decimal co_cco_us7 = 0.0m;
					decimal co_cco_us8 = 0.0m;
					decimal co_cco_us9 = 0.0m;
					decimal co_cco_qty = 0.0m;
					while (co2__rr_ccd == co3__rr_ccd) {
						co_cco_nme = adr1[2];
						co_cco_hou = co_cco_hou + MBString.Str_Num_Val(adr1[3]);
						// Column 6 picks the bucket that receives the amount in column 4: 1
						// material, 2 labor, 3 equipment, 4 subcontract, 5 other, 6 to 9 the
						// user-defined types. Any other value adds nothing to a bucket, though
						// hours and quantity are still summed. For example, a type 2 row of 400
						// adds 400 to labor.
						switch (MBString.Str_Num_Val(adr1[6])) {
							case 1.0m:
								co_cco_mat = co_cco_mat + MBString.Str_Num_Val(adr1[4]);
								break;
							case 2.0m:
								co_cco_lab = co_cco_lab + MBString.Str_Num_Val(adr1[4]);
								break;
							case 3.0m:
								co_cco_equ = co_cco_equ + MBString.Str_Num_Val(adr1[4]);
								break;
							case 4.0m:
								co_cco_sub = co_cco_sub + MBString.Str_Num_Val(adr1[4]);
								break;
							case 5.0m:
								co_cco_oth = co_cco_oth + MBString.Str_Num_Val(adr1[4]);
								break;
							case 6.0m:
								co_cco_us6 = co_cco_us6 + MBString.Str_Num_Val(adr1[4]);
								break;
							case 7.0m:
								co_cco_us7 = co_cco_us7 + MBString.Str_Num_Val(adr1[4]);
								break;
							case 8.0m:
								co_cco_us8 = co_cco_us8 + MBString.Str_Num_Val(adr1[4]);
								break;
							case 9.0m:
								co_cco_us9 = co_cco_us9 + MBString.Str_Num_Val(adr1[4]);
								break;
						}
						co_cco_qty = co_cco_qty + MBString.Str_Num_Val(adr1[5]);
						adr1 = new string[adr1.GetUpperBound(0) + 1];
						co2_xz_ctr++;
						if (co2_xz_ctr < resbph.Count) {
							adr1 = MBString.ConvertToStringArray(resbph[co2_xz_ctr]);
							co2__rr_ccd = MBString.Str_Num_Val(adr1[1]);
						} else {
							co2__rr_ccd = -1.0m;
						}
					}
					// check to see if this cost code exists in the result
					BudgetWithChanges inWeb = result.Find(x => x.Phase == phase.Key && x.CostCode == co3__rr_ccd);
					if (inWeb != null) {
						// Update the "Changed" values
						inWeb.HoursChanged = inWeb.HoursChanged + co_cco_hou;
						inWeb.MaterialChanged = inWeb.MaterialChanged + co_cco_mat;
						inWeb.LaborChanged = inWeb.LaborChanged + co_cco_lab;
						inWeb.EquipmentChanged = inWeb.EquipmentChanged + co_cco_equ;
						inWeb.SubcontractChanged = inWeb.SubcontractChanged + co_cco_sub;
						inWeb.OtherChanged = inWeb.OtherChanged + co_cco_oth;
						inWeb.UserDefType6Changed = inWeb.UserDefType6Changed + co_cco_us6;
						inWeb.UserDefType7Changed = inWeb.UserDefType7Changed + co_cco_us7;
						inWeb.UserDefType8Changed = inWeb.UserDefType8Changed + co_cco_us8;
						inWeb.UserDefType9Changed = inWeb.UserDefType9Changed + co_cco_us9;
						inWeb.QuantityChanged = inWeb.QuantityChanged + co_cco_qty;
					} else {
						// A cost code with changes but no budget line gets its own line. Its base
						// budget fields stay at their defaults and only the Changed fields are
						// set.
						BudgetWithChanges cLine = new BudgetWithChanges();

						cLine.Phase = phase.Key;
						cLine.PhaseName = phase.Value;
						cLine.CostCode = co3__rr_ccd;
						cLine.CostCodeName = co_cco_nme;
						cLine.HoursChanged = co_cco_hou;
						cLine.MaterialChanged = co_cco_mat;
						cLine.LaborChanged = co_cco_lab;
						cLine.EquipmentChanged = co_cco_equ;
						cLine.SubcontractChanged = co_cco_sub;
						cLine.OtherChanged = co_cco_oth;
						cLine.UserDefType6Changed = co_cco_us6;
						cLine.UserDefType7Changed = co_cco_us7;
						cLine.UserDefType8Changed = co_cco_us8;
						cLine.UserDefType9Changed = co_cco_us9;
						cLine.QuantityChanged = co_cco_qty;
						result.Add(cLine);
					}
				}
			}

			// Lines come phase by phase. Within a phase, budget lines are in cost-code order and
			// change-only lines follow them.
			return result;
		}
		#endregion
	}
}
