using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// 3-7 Progress Billing: save, save and print, submit, sales tax override, the grid pick list
	/// and the job defaults. The save follows the first save of this form's Mnu_Next_Click (aiafrm
	/// header, aialin lines, bllbas from the billing option) and the custom field checks of 3-6.
	/// </summary>
	internal partial class Frm3_7
	{
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;
			if (IsRecordChanged() == 0) return;

			decimal arnum = MBString.Str_Num_Val(Text1[0].Text);
			if (FormManager.Frm_Vfy_Txt(this, arnum) == 0) return;
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 0) != 0) return;

			// Amounts typed since the last calculation must be recalculated before they are stored.
			if (RequiresCalculation)
			{
				MBMessageBox.mbMsgBox("Reminder: Changes have been made to the grid. You need to recalculate before saving!");
				return;
			}

			string missingRequiredFieldName;
			if (_udfMan.UDFData.Count == 0)
				_udfMan.Populate(ThsFle, arnum);
			if (_udfMan.UDFData.Count > 0)
			{
				if (customFields != null && customFields.Visible)
				{
					customFields.Focus();
					if (FormManager.Frm_Vfy_Txt(customFields, arnum) == 0)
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
			if (!FormManager.HasUDFRequiredFields(_udfMan, arnum, out missingRequiredFieldName))
			{
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.MissingTableDotField = missingRequiredFieldName;
					customFields.Focus();
					customFields.SetFocusToMissingRequiredField();
				}
				else
				{
					UserDefinedFields.DefInstance.MissingTableDotField = missingRequiredFieldName;
					ShowCustomFieldsScreen(false, true);
				}
				return;
			}

			decimal savedRecord = 0;
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction dbTransaction = db.BeginTransaction())
					{
						string idref = string.Empty;
						savedRecord = DBFunctions.Dbs_Sav_Frm(dbTransaction, ref LstRcd, ThsFle, this, string.Empty, out idref);
						if (savedRecord == 0M)
						{
							return;
						}
						LstRcd = savedRecord.ToString();

						Dictionary<string, string> fields = new Dictionary<string, string>();
						fields.Add("_idref", idref);
						fields.Add("recnum", savedRecord.ToString());
						DBFunctions.SaveGrid(dbTransaction, "aialin", this.Grid1, fields);

						// bllbas: 1 bills by cost code (Option1[0]), 0 by division.
						MiddleMan.IsUpdatedField(dbTransaction, "aiafrm", "bllbas", Option1[0].Checked ? "1" : "0", savedRecord.ToString(), "recnum", false);

						_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[7].Text), savedRecord);
						_dropMan.Save(dbTransaction);
						_udfMan.UpdateParentRecord(savedRecord);
						_udfMan.Save(dbTransaction, idref);
						dbTransaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}

			if (GlobalConstants.AssNew == -1)
			{
				DBFunctions.Dbs_Sav_Frm_AssNewMsg(savedRecord);
			}
			Changes = 0;
			_udfMan.Changes = false;
			// The stored record is shown again, so the menus follow its status.
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(db, savedRecord);
			}
		}

		private void Mnu_SavePrint_Click(object sender, EventArgs e)
		{
			if (IsRecordChanged() != 0)
			{
				Mnu_Save.PerformClick();
				if (IsRecordChanged() != 0) return;

				GlobalConstants.PrtRecNum = "aiafrm.recnum," + Text1[0].Text;
				GlobalConstants.RptMn1 = 3;
				GlobalConstants.RptMn2 = 7;
				GlobalConstants.RptMn3 = 0;
				FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
			}
			else
			{
				Mnu_Print.PerformClick();
			}
		}

		/// <summary>
		/// Changes an open application (status 1) to 2-Submitted, saving pending edits first.
		/// </summary>
		public void Mnu_Submit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;

			if (IsRecordChanged() != 0)
			{
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (IsRecordChanged() != 0) return;
			}
			if (MBString.Str_Num_Val(Text1[0].Text) == 0) return;
			if (MBString.Str_Num_Val(Text1[35].Text) != 1M)
			{
				MBMessageBox.mbMsgBox("Unable to submit application. Status needs to be Open!");
				return;
			}
			if (MBMessageBox.mbMsgBox("This application will be changed to Submitted.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
				return;

			decimal record = MBString.Str_Num_Val(Text1[0].Text);
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = db.BeginTransaction())
					{
						MiddleMan.IsUpdatedField(transaction, "aiafrm", "status", "2", record.ToString(), "recnum", false);
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				Dsp_Rcd(db, record);
			}
		}

		private void Mnu_OverrideSalesTaxRates_Click(object sender, EventArgs e)
		{
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
				return;

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (Text1[7].Text.Length == 0)
				{
					MBMessageBox.mbMsgBox("You need to first select a job.");
					return;
				}
				string province = MiddleMan.GetField(connection, "actrec", "state_", MBString.Str_Num_Val(Text1[7].Text).ToString(), "recnum");
				if (!MBString.IsCanadaAddress(province))
				{
					MBMessageBox.mbMsgBox("Unable to override sales tax rates. The selected job does not have a Canadian address.");
					return;
				}
				using (OverrideCanadaTaxRates overrideTaxRates = new OverrideCanadaTaxRates())
				{
					overrideTaxRates.ProvinceCode = province.ToUpper();
					overrideTaxRates.GstTaxRate = gstRate;
					overrideTaxRates.PstTaxRate = pstRate;
					overrideTaxRates.HstTaxRate = hstRate;
					overrideTaxRates.ShowDialog();
					if (overrideTaxRates.DialogResult == DialogResult.OK)
					{
						gstRate = overrideTaxRates.GstTaxRate;
						pstRate = overrideTaxRates.PstTaxRate;
						hstRate = overrideTaxRates.HstTaxRate;
						SetTaxColumnsVisibleFromRates(province);
						// Recalculating shows the new tax amounts on the lines.
						Clc_Lin(LstClc == 0 ? 2 : LstClc);
						Changes = -1;
					}
				}
			}
		}

		/// <summary>
		/// Tax on one line: GST, PST and HST on this period's billing (columns 9 and 13, the row
		/// total Clc_Ttl uses). PST is charged on amount plus GST when it is compounded. The job's
		/// exemptions have already zeroed the rates.
		/// </summary>
		private void CalculateCanadaSalesTaxForGridRow(int row)
		{
			decimal amount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.CurrentComplete))
				+ MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.CurrentStored));
			if (amount == 0)
			{
				Grid1.set_TextMatrix(row, (int)GridColumn.GSTAmount, "");
				Grid1.set_TextMatrix(row, (int)GridColumn.PSTAmount, "");
				Grid1.set_TextMatrix(row, (int)GridColumn.HSTAmount, "");
				return;
			}
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToGST).Length == 0)
				Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToGST, gstRate > 0 ? "Yes" : "");
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToPST).Length == 0)
				Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToPST, pstRate > 0 ? "Yes" : "");
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToHST).Length == 0)
				Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToHST, hstRate > 0 ? "Yes" : "");

			decimal gstAmount = 0, pstAmount = 0, hstAmount = 0;
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToGST).StartsWith("Y"))
				gstAmount = amount * gstRate / 100;
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToPST).StartsWith("Y"))
				pstAmount = (isPstCompounded ? amount + gstAmount : amount) * pstRate / 100;
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToHST).StartsWith("Y"))
				hstAmount = amount * hstRate / 100;
			Grid1.set_TextMatrix(row, (int)GridColumn.GSTAmount, MBString.Str_Fmt_Num(gstAmount, 4));
			Grid1.set_TextMatrix(row, (int)GridColumn.PSTAmount, MBString.Str_Fmt_Num(pstAmount, 4));
			Grid1.set_TextMatrix(row, (int)GridColumn.HSTAmount, MBString.Str_Fmt_Num(hstAmount, 4));
		}

		/// <summary>
		/// Reads the job's sales tax defaults (as 3-11 does): the province rates, zeroed for the
		/// job's federal (catxex) and provincial (pstexm) exemptions, and shows the tax columns
		/// that apply.
		/// </summary>
		private void Get_Job_Defaults(Connection connection)
		{
			gstRate = 0;
			pstRate = 0;
			hstRate = 0;
			isPstCompounded = false;
			isJobGSTHSTExempt = false;
			isJobPSTExempt = false;
			string province = string.Empty;

			decimal job = MBString.Str_Num_Val(Text1[7].Text);
			if (job != 0 && GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				string taxData = MiddleMan.GetField(connection, "actrec", "state_,catxex,pstexm", job.ToString(), "recnum");
				province = MBString.Str_Nxt_Stx(ref taxData, "\t");
				isJobGSTHSTExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxData, "\t")) == 1;
				isJobPSTExempt = MBString.Str_Num_Val(taxData) == 1;
				if (province.Length > 0 && !(isJobGSTHSTExempt && isJobPSTExempt))
				{
					CanadaSalesTax.GetCanadaSalesTaxRates(connection, province, out gstRate, out pstRate, out hstRate, out isPstCompounded);
					if (isJobPSTExempt)
						pstRate = 0;
					if (isJobGSTHSTExempt)
					{
						gstRate = 0;
						hstRate = 0;
					}
				}
			}
			SetTaxColumnsVisibleFromRates(province);
		}

		private void SetTaxColumnsVisibleFromRates(string province)
		{
			bool canada = GateKeeper.GetProductEdition() == ProductEdition.Canada;
			SetGstTaxColumnsVisible(canada && gstRate > 0);
			SetPstTaxColumnsVisible(canada && pstRate > 0);
			SetHstTaxColumnsVisible(canada && hstRate > 0);
			SetPSTLabelsForQuebec(province);
		}

		/// <summary>
		/// F8 pick list: cost divisions in column 1 and cost codes in column 2, the chosen name
		/// going into the description column.
		/// </summary>
		private void Pck_Lst(Connection connection)
		{
			if (!Grid1.Picklist) return;
			switch (Grid1.Col)
			{
				case (int)GridColumn.Division:
					GlobalConstants.WndTbl = "cstdiv";
					GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,3", "cstdiv.recnum,cstdiv.divnme", 0, 1, 0M);
					break;
				case (int)GridColumn.CostCode:
					GlobalConstants.WndTbl = "cstcde";
					GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "2,3", "cstcde.recnum,cstcde.cdenme", 0, 2, 0M);
					break;
				default:
					return;
			}
			RequiresCalculation = true;
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
		}
	
		/// <summary>
		/// Options - Setup: the application's hidden setup fields in a window of their own.
		/// </summary>
		public void Mnu_Setup_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			BillingSetup.Show(this, new[] { "Architect", "Architect's Job#", "Primary Retention Rate", "Material Stored Retention Rate", "Secondary Retention Rate", "Maximum Retention", "Tax District", "Income Account", "Subaccount", "User Defined #1", "User Defined #2" },
				new Control[] { Text1[5], Text1[3], Text1[2], Text1[8], Text1[41], Text1[9], Text1[14], Text1[15], Text1[16], Text1[17], Text1[18] });
		}

		/// <summary>
		/// Sets each line's total completed (previous + this period + stored) to the job cost
		/// posted to its cost code (jobcst, status 1, as 6-8-1 reads cost to date), by changing
		/// this period's amount, then works out the percents. Lines are matched by cost code, so
		/// the application needs to be billed by cost code.
		/// </summary>
		public void Mnu_UpdTtlCost_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Upd_Ttl("Select cstcde, Sum(cstamt) As amount From jobcst Where jobnum = @jobnum And phsnum = @phsnum And status = 1 Group By cstcde");
		}

		/// <summary>
		/// As Mnu_UpdTtlCost_Click, from the amounts billed on the job's receivable invoice lines
		/// (arivln.extprc by cost code, voided invoices, status 5, left out).
		/// </summary>
		public void Mnu_UpdTtlBilling_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Upd_Ttl("Select arivln.cstcde, Sum(arivln.extprc) As amount From arivln Inner Join acrinv On acrinv.recnum = arivln.recnum Where acrinv.jobnum = @jobnum And acrinv.phsnum = @phsnum And acrinv.status < 5 Group By arivln.cstcde");
		}

		/// <summary>
		/// Sets each line's total completed to the amount the query gives its cost code (cstcde,
		/// amount; parameters @jobnum and @phsnum).
		/// </summary>
		private void Upd_Ttl(string query)
		{
			decimal job = MBString.Str_Num_Val(Text1[7].Text);
			if (job <= 0)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.", 64);
				return;
			}
			if (!Option1[0].Checked)
			{
				MBMessageBox.mbMsgBox("Unable to update. The application needs to be billed by cost code.");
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
			Dictionary<decimal, decimal> costByCode = new Dictionary<decimal, decimal>();
			foreach (DataRow line in costs.Rows)
			{
				costByCode[MBString.Str_Num_Val(Convert.ToString(line["cstcde"]))] = line["amount"] == DBNull.Value ? 0 : Convert.ToDecimal(line["amount"]);
			}
			int lastRow = GridManager.Fnd_Lst(Grid1);
			for (int row = 1; row <= lastRow; row++)
			{
				decimal cost;
				costByCode.TryGetValue(MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.CostCode)), out cost);
				decimal current = cost - MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.PrevComplete))
					- MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.TotalStored));
				Grid1.set_TextMatrix(row, (int)GridColumn.CurrentComplete, current != 0 ? MBString.Str_Fmt_Cur(current) : string.Empty);
			}
			Clc_Lin(2);
			LstClc = 2;
			Changes = -1;
		}
	}
}
