/*
 * Menu handlers for the unit price billing form that save, print, submit, post and roll forward an
 * application, with helpers for sales tax, retention checks and filling the lines from other job
 * data. A save runs through guards in Mnu_Save_Click and CustomFieldsAreValid, then SaveRecord
 * writes the header, lines, attachments and custom fields in one transaction, and Dsp_Rcd reloads
 * the stored record. The status in Text1[35] moves from 1 (open) to 2 on submit, and from 3
 * (posted) to 4 when Mnu_Next_Click builds the following application from the current one. The
 * fields gstRate, pstRate, hstRate and isPstCompounded are set by Get_Job_Defaults or the override
 * dialog and read by CalculateCanadaSalesTaxForGridRow. Changes and IsRecordChanged track unsaved
 * edits: handlers that fill the grid set Changes to -1, and only a committed save clears it.
 */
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
	/// 3-9 Unit Price Billing: save, save and print, submit, post, next application, sales tax
	/// override and defaults, the retention override check. Modelled on the same-named members of
	/// 3-7 Progress Billing; the header is untbll (job in Text1[6], status in Text1[35]) and the
	/// lines untlin.
	/// </summary>
	internal partial class Frm3_9
	{
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;
			// With nothing changed the handler returns silently; callers such as Mnu_Submit_Click
			// and Mnu_SavePrint_Click test IsRecordChanged again afterwards to learn whether the
			// save went through.
			if (IsRecordChanged() == 0) return;

			// The record number shown in Text1[0] is the one the header and custom field checks
			// are run against.
			decimal record = MBString.Str_Num_Val(Text1[0].Text);
			if (FormManager.Frm_Vfy_Txt(this, record) == 0) return;
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 0) != 0) return;
			// RequiresCalculation blocks the save until the grid has been recalculated, so the
			// stored amounts are the ones worked out from the current lines.
			if (RequiresCalculation)
			{
				MBMessageBox.mbMsgBox("Reminder: Changes have been made to the grid. You need to recalculate before saving!");
				return;
			}
			if (!CustomFieldsAreValid(record)) return;

			// SaveRecord has already shown any database error, so a 0 here just ends the handler
			// with the form still marked as changed.
			decimal savedRecord = SaveRecord();
			if (savedRecord == 0) return;

			// When AssNew is -1, the saved record number is reported through Dbs_Sav_Frm_AssNewMsg
			// before the form reloads.
			if (GlobalConstants.AssNew == -1)
			{
				DBFunctions.Dbs_Sav_Frm_AssNewMsg(savedRecord);
			}
			// A new connection is opened because SaveRecord disposes its own; Dsp_Rcd reloads the
			// form from what was stored.
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Rcd(db, savedRecord);
			}
		}

		/// <summary>Custom field checks before a save, as on 3-7.</summary>
		private bool CustomFieldsAreValid(decimal record)
		{
			string missingRequiredFieldName;
			// Populate runs only while no custom field data is loaded, so data _udfMan already
			// holds is kept.
			if (_udfMan.UDFData.Count == 0)
				_udfMan.Populate(ThsFle, record);
			if (_udfMan.UDFData.Count > 0)
			{
				// With the custom field window open, its entries are verified with focus moved to
				// it and focus returns here only on success; otherwise the held entries are
				// checked and the custom field screen is shown flagged as having an invalid entry.
				if (customFields != null && customFields.Visible)
				{
					customFields.Focus();
					if (FormManager.Frm_Vfy_Txt(customFields, record) == 0)
						return false;
					this.Focus();
				}
				else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
				{
					UserDefinedFields.DefInstance.HasInvalidEntry = true;
					ShowCustomFieldsScreen(false, true);
					return false;
				}
			}
			// The required field check runs even when no custom fields exist; the out value names
			// the missing table.field so focus can be put on it in the open window or in the
			// shared UserDefinedFields screen.
			if (!FormManager.HasUDFRequiredFields(_udfMan, record, out missingRequiredFieldName))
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
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes the header and its lines in one transaction; returns the record number, or 0
		/// when nothing was saved.
		/// </summary>
		private decimal SaveRecord()
		{
			decimal savedRecord = 0;
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction dbTransaction = db.BeginTransaction())
					{
						string idref = string.Empty;
						// Dbs_Sav_Frm writes the header from the form's controls, updates LstRcd
						// by reference and returns the idref the lines are keyed to; a 0 returns
						// inside the using, so the transaction is disposed without a commit.
						savedRecord = DBFunctions.Dbs_Sav_Frm(dbTransaction, ref LstRcd, ThsFle, this, string.Empty, out idref);
						if (savedRecord == 0M)
						{
							return 0;
						}
						LstRcd = savedRecord.ToString();
						// Each untlin row is saved with the header's _idref and recnum so the
						// lines stay linked to this header.
						Dictionary<string, string> fields = new Dictionary<string, string>();
						fields.Add("_idref", idref);
						fields.Add("recnum", savedRecord.ToString());
						DBFunctions.SaveGrid(dbTransaction, "untlin", Grid1, fields);

						// Attachments are pointed at the job in Text1[6] and this record number
						// before being saved in the same transaction.
						_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[6].Text), savedRecord);
						_dropMan.Save(dbTransaction);
						_udfMan.UpdateParentRecord(savedRecord);
						_udfMan.Save(dbTransaction, idref);
						// The commit comes only after header, lines, attachments and custom fields
						// are all written, so an exception at any step leaves none of them
						// committed.
						dbTransaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					// The exception is logged and shown, and 0 is returned without clearing
					// Changes, so the form still counts as unsaved.
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return 0;
				}
			}
			// Change flags are cleared only after a successful commit.
			Changes = 0;
			_udfMan.Changes = false;
			return savedRecord;
		}

		private void Mnu_SavePrint_Click(object sender, EventArgs e)
		{
			if (IsRecordChanged() != 0)
			{
				// PerformClick runs the save handler; if the record still counts as changed, the
				// save was refused or failed and nothing is printed.
				Mnu_Save.PerformClick();
				if (IsRecordChanged() != 0) return;

				// PrtRecNum as "untbll.recnum,<number>" with RptMn1..3 set to 3, 9, 0 chooses the
				// record and report that ReportPrinting shows.
				GlobalConstants.PrtRecNum = "untbll.recnum," + Text1[0].Text;
				GlobalConstants.RptMn1 = 3;
				GlobalConstants.RptMn2 = 9;
				GlobalConstants.RptMn3 = 0;
				FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
			}
			else
			{
				Mnu_Print.PerformClick();
			}
		}

		/// <summary>Changes an open application (status 1) to 2-Submitted.</summary>
		public void Mnu_Submit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The menu item's Tag holds the action key checked by FormActionRestrictedSecurity;
			// the type test lets the handler be called with other senders without a failed cast.
			if (eventSender is ToolStripMenuItem && ((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;
			if (IsRecordChanged() != 0)
			{
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (IsRecordChanged() != 0) return;
			}
			decimal record = MBString.Str_Num_Val(Text1[0].Text);
			// A record number of 0 means no saved application to submit.
			if (record == 0) return;
			if (MBString.Str_Num_Val(Text1[35].Text) != 1M)
			{
				MBMessageBox.mbMsgBox("Unable to submit application. Status needs to be Open!");
				return;
			}
			if (MBMessageBox.mbMsgBox("This application will be changed to Submitted.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
				return;

			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = db.BeginTransaction())
					{
						// The status column of the header whose recnum matches is set to "2" in
						// its own transaction.
						MiddleMan.IsUpdatedField(transaction, ThsFle, "status", "2", record.ToString(), "recnum", false);
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				// Reached only after a successful commit, so the reload shows the new status.
				Dsp_Rcd(db, record);
			}
		}

		public void Mnu_Post_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (eventSender is ToolStripMenuItem && ((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			// Unsaved edits are checked before the security check; Post then works with this
			// connection.
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Posting creates the invoice from the stored record, so unsaved edits block it.
				if (IsRecordChanged() != 0)
				{
					MBMessageBox.mbMsgBox("Reminder: Your changes need to be saved before invoicing!");
					return;
				}
				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
					return;
				Post(db);
			}
		}

		/// <summary>
		/// Closes a posted application (status 3 to 4) and starts the next one from it: the
		/// application number goes up by one, the period moves on by the billing cycle, this
		/// period's quantities and amounts are added into the previous columns, and the retention
		/// held so far becomes the previous holdback. Both records are written in one transaction.
		/// </summary>
		public void Mnu_Next_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (eventSender is ToolStripMenuItem && ((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				return;
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;

			// Only a posted application (status 3) can be rolled forward.
			if (MBString.Str_Num_Val(Text1[35].Text) != 3M)
			{
				MBMessageBox.mbMsgBox("Unable to create next application. Status needs to be Posted!");
				return;
			}
			// The new application is built from the form's current contents, so unsaved edits
			// would be carried into it.
			if (IsRecordChanged() != 0)
			{
				MBMessageBox.mbMsgBox("Unable to create next application. Changes have been made to the application!");
				return;
			}
			if (MBMessageBox.mbMsgBox("Reminder: A new record will be created and this one will become Closed.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
				return;

			decimal newRecord = 0;
			using (Connection db = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction dbTransaction = db.BeginTransaction())
					{
						// The current application becomes Closed.
						MiddleMan.IsUpdatedField(dbTransaction, ThsFle, "status", "4", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", false);

						// The header text is copied, New_Rcd clears the form for a new record
						// inside this transaction, and Frm_Pst_Txt pastes the copy back, so the
						// new application starts with this one's header values.
						string copiedText = FormManager.Frm_Cpy_Txt(this);
						New_Rcd(dbTransaction);
						FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, copiedText);

						Text1[35].Text = "1";
						// The application number in Text1[4] goes up by one, for example 5 becomes
						// 6.
						Text1[4].Text = (MBString.Str_Num_Val(Text1[4].Text) + 1).ToString();
						// Dte_New_Trm works out the new period date from Text1[11] and the term in
						// Text1[10].
						Text1[11].Text = MBDate.Dte_New_Trm(Text1[11].Text, Text1[10].Text);
						// These header fields are cleared so the new application does not carry
						// them over.
						foreach (int index in new[] { 13, 29, 30, 38, 45, 47, 48, 51, 52, 56, 57, 62, 65, 66, 67, 68 })
						{
							Text1[index].Text = string.Empty;
						}

						// Rows 1 through the last used row found by Fnd_Lst are rolled forward;
						// row 0 is the header row.
						for (int row = 1; row <= GridManager.Fnd_Lst(Grid1); row++)
						{
							// For example previous 10.0000 and current 4.0000 become previous
							// 14.0000 and an empty current cell.
							RollForward(row, (int)GridColumn.PrevQuantity, (int)GridColumn.CurrentQuantity, "###,###,##0.0000");
							RollForward(row, (int)GridColumn.PrevAmount, (int)GridColumn.CurrentAmount, "###,###,##0.00");
							// The row's retention so far, formatted to two places, becomes its
							// previous holdback.
							Grid1.set_TextMatrix(row, (int)GridColumn.PreviousHoldback, MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.Retention)).ToString("###,###,##0.00"));
						}

						// Totals are worked out first so Text1[27] and Text1[36] hold current
						// values to copy, then again after the copy so totals use the new previous
						// values.
						Clc_Ttl(db);
						// Retention and billing so far carry into the previous fields.
						Text1[1].Text = MBString.Str_Num_Val(Text1[27].Text).ToString();
						Text1[40].Text = MBString.Str_Num_Val(Text1[36].Text).ToString();
						Clc_Ttl(db);

						string idref = string.Empty;
						// The new header is written in the same transaction as the closing of the
						// old one, so both changes commit or neither does.
						newRecord = DBFunctions.Dbs_Sav_Frm(dbTransaction, ref LstRcd, ThsFle, this, string.Empty, out idref);
						Dictionary<string, string> fields = new Dictionary<string, string>();
						fields.Add("_idref", idref);
						fields.Add("recnum", newRecord.ToString());
						DBFunctions.SaveGrid(dbTransaction, "untlin", Grid1, fields);
						dbTransaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				// Change flags are cleared only after the commit, then the form loads the new
				// application.
				Changes = 0;
				_udfMan.Changes = false;
				if (GlobalConstants.AssNew == -1)
				{
					DBFunctions.Dbs_Sav_Frm_AssNewMsg(newRecord);
				}
				Dsp_Rcd(db, newRecord);
			}
		}

		/// <summary>Adds this period's cell into the previous cell and clears this period's.</summary>
		private void RollForward(int row, int previousColumn, int currentColumn, string format)
		{
			decimal total = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, previousColumn)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(row, currentColumn));
			// A zero sum leaves the cell empty rather than showing 0.
			Grid1.set_TextMatrix(row, previousColumn, total != 0 ? total.ToString(format) : string.Empty);
			Grid1.set_TextMatrix(row, currentColumn, string.Empty);
		}

		private void Mnu_OverrideSalesTaxRates_Click(object sender, EventArgs e)
		{
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
				return;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// A job is required because the province is read from its actrec record.
				if (Text1[6].Text.Length == 0)
				{
					MBMessageBox.mbMsgBox("You need to first select a job.");
					return;
				}
				// The job's actrec.state_ value must be accepted by IsCanadaAddress before rates
				// can be overridden.
				string province = MiddleMan.GetField(connection, "actrec", "state_", MBString.Str_Num_Val(Text1[6].Text).ToString(), "recnum");
				if (!MBString.IsCanadaAddress(province))
				{
					MBMessageBox.mbMsgBox("Unable to override sales tax rates. The selected job does not have a Canadian address.");
					return;
				}
				using (OverrideCanadaTaxRates overrideTaxRates = new OverrideCanadaTaxRates())
				{
					// The dialog starts from the rates in use; only OK copies its rates back, and
					// they stay in force until Get_Job_Defaults reloads the job's rates.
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
						// Recalculation makes the line taxes use the new rates.
						Mnu_Calculate.PerformClick();
					}
				}
			}
		}

		/// <summary>
		/// Tax on one line's amount this period (column 15, as Clc_Ttl reads it); PST on amount
		/// plus GST when compounded.
		/// </summary>
		private void CalculateCanadaSalesTaxForGridRow(int row)
		{
			decimal amount = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.CurrentAmount));
			// A zero amount clears all three tax cells and leaves the Yes flags as they are.
			if (amount == 0)
			{
				Grid1.set_TextMatrix(row, (int)GridColumn.GSTAmount, "");
				Grid1.set_TextMatrix(row, (int)GridColumn.PSTAmount, "");
				Grid1.set_TextMatrix(row, (int)GridColumn.HSTAmount, "");
				return;
			}
			// A blank flag becomes "Yes" when that tax's rate is above zero and stays blank
			// otherwise; a flag already entered is kept.
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToGST).Length == 0)
				Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToGST, gstRate > 0 ? "Yes" : "");
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToPST).Length == 0)
				Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToPST, pstRate > 0 ? "Yes" : "");
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToHST).Length == 0)
				Grid1.set_TextMatrix(row, (int)GridColumn.IsSubjectToHST, hstRate > 0 ? "Yes" : "");

			decimal gstAmount = 0, pstAmount = 0, hstAmount = 0;
			// Any flag beginning with "Y" counts as taxable.
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToGST).StartsWith("Y"))
				gstAmount = amount * gstRate / 100;
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToPST).StartsWith("Y"))
				pstAmount = (isPstCompounded ? amount + gstAmount : amount) * pstRate / 100;
			if (Grid1.get_TextMatrix(row, (int)GridColumn.IsSubjectToHST).StartsWith("Y"))
				hstAmount = amount * hstRate / 100;
			// Each tax amount is written with four decimal places.
			Grid1.set_TextMatrix(row, (int)GridColumn.GSTAmount, MBString.Str_Fmt_Num(gstAmount, 4));
			Grid1.set_TextMatrix(row, (int)GridColumn.PSTAmount, MBString.Str_Fmt_Num(pstAmount, 4));
			Grid1.set_TextMatrix(row, (int)GridColumn.HSTAmount, MBString.Str_Fmt_Num(hstAmount, 4));
		}

		/// <summary>
		/// The job's sales tax rates for its province, zeroed for its federal (catxex) and
		/// provincial (pstexm) exemptions, and the tax columns that apply.
		/// </summary>
		private void Get_Job_Defaults(Connection connection)
		{
			// Rates and flags are reset first, so job 0, a non-Canadian edition or a job with no
			// province leaves all rates at zero.
			gstRate = 0;
			pstRate = 0;
			hstRate = 0;
			isPstCompounded = false;
			isJobGSTHSTExempt = false;
			isJobPSTExempt = false;
			string province = string.Empty;

			decimal job = MBString.Str_Num_Val(Text1[6].Text);
			if (job != 0 && GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				// The three columns come back tab-separated; Str_Nxt_Stx takes the next piece off
				// taxData by reference, leaving pstexm as the remainder; for "AB\t0\t1" the job is
				// PST exempt only.
				string taxData = MiddleMan.GetField(connection, "actrec", "state_,catxex,pstexm", job.ToString(), "recnum");
				province = MBString.Str_Nxt_Stx(ref taxData, "\t");
				isJobGSTHSTExempt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taxData, "\t")) == 1;
				isJobPSTExempt = MBString.Str_Num_Val(taxData) == 1;
				// When both exemptions apply the rates are not looked up and stay zero.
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
			// Called on every path so the tax columns are hidden whenever their rates are zero.
			SetTaxColumnsVisibleFromRates(province);
		}

		private void SetTaxColumnsVisibleFromRates(string province)
		{
			// Each set of tax columns is shown only in the Canadian edition and only while its
			// rate is above zero.
			bool canada = GateKeeper.GetProductEdition() == ProductEdition.Canada;
			SetGstTaxColumnsVisible(canada && gstRate > 0);
			SetPstTaxColumnsVisible(canada && pstRate > 0);
			SetHstTaxColumnsVisible(canada && hstRate > 0);
			SetPSTLabelsForQuebec(province);
		}

		/// <summary>
		/// An entered retention must have the sign of the amount billed to date on its row and
		/// must not be larger than it (the rule 3-7 applies to its retention overrides). The first
		/// failing row stops the check; the cell of the first row is cleared and selected.
		/// </summary>
		private bool ValidateRetentionAmount(int firstRow, int lastRow)
		{
			// The two row numbers may be passed in either order.
			int fromRow = Math.Min(firstRow, lastRow);
			int toRow = Math.Max(firstRow, lastRow);
			bool valid = true;
			for (int row = fromRow; row <= toRow && valid; row++)
			{
				// The row number is added to the message only when more than one row is checked.
				string rowText = toRow > fromRow ? " for row " + row.ToString() : string.Empty;
				decimal billed = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.TotalAmount));
				decimal retention = MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.RetentionAmount));
				// Captions come from header row 0, so messages use the grid's own column titles.
				string retentionCaption = Grid1.get_TextMatrix(0, (int)GridColumn.RetentionAmount);
				string billedCaption = Grid1.get_TextMatrix(0, (int)GridColumn.TotalAmount);
				// A billed amount of 0 counts as positive; a retention of 0 always passes. With
				// billed 500, retention 600 fails the size test; with billed -500, retention -200
				// passes and -600 fails.
				if (billed >= 0 && retention < 0)
				{
					MBMessageBox.mbMsgBox("The " + retentionCaption + rowText + " is not valid. The amount cannot be negative when the " + billedCaption + " is a positive amount.");
					valid = false;
				}
				else if (billed < 0 && retention > 0)
				{
					MBMessageBox.mbMsgBox("The " + retentionCaption + rowText + " is not valid. The amount cannot be positive when the " + billedCaption + " is a negative amount.");
					valid = false;
				}
				else if (Math.Abs(retention) > Math.Abs(billed))
				{
					MBMessageBox.mbMsgBox("The " + retentionCaption + rowText + " is not valid. The amount cannot exceed the " + billedCaption + " amount of " + MBString.Str_Fmt_Cur(billed) + ".");
					valid = false;
				}
			}
			if (!valid)
			{
				Grid1.set_TextMatrix(fromRow, (int)GridColumn.RetentionAmount, string.Empty);
				Grid1.Row = fromRow;
				Grid1.Col = (int)GridColumn.RetentionAmount;
			}
			return valid;
		}
	
		/// <summary>
		/// Options - Setup: the application's hidden setup fields in a window of their own.
		/// </summary>
		private void Mnu_Setup_Click(object sender, EventArgs e)
		{
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
				return;
			// Captions and controls are paired by position, eight of each.
			BillingSetup.Show(this, new[] { "Architect", "Architect's Job#", "Retention Rate", "Tax District", "Income Account", "Subaccount", "User Defined #1", "User Defined #2" },
				new Control[] { Text1[5], Text1[3], Text1[2], Text1[14], Text1[15], Text1[16], Text1[17], Text1[18] });
		}

		/// <summary>
		/// Sets each line's total quantity (previous + current) to the quantity completed on the
		/// job's daily field reports (6-11-6, fdrpun.cmptdy by bid item) for the phase, by changing
		/// the current quantity; the amounts are then worked out.
		/// </summary>
		private void Mnu_UpdTtl_Click(object sender, EventArgs e)
		{
			decimal job = MBString.Str_Num_Val(Text1[6].Text);
			// The job number must be above zero.
			if (job <= 0)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.");
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				DataTable units;
				using (Command command = connection.CreateCommand())
				{
					// Reports are matched on the job and on the phase in Text1[12].
					command.SetParameter("@jobnum", job);
					command.SetParameter("@phsnum", MBString.Str_Num_Val(Text1[12].Text));
					units = command.FillTable("Select fdrpun.itmnum, fdrpun.cmptdy From fdrpun Inner Join fldrpt On fldrpt.recnum = fdrpun.recnum Where fldrpt.jobnum = @jobnum And fldrpt.phsnum = @phsnum");
				}
				// Completed quantities are summed per item across all matching reports;
				// TryGetValue leaves 0 for an item seen for the first time.
				Dictionary<decimal, decimal> completed = new Dictionary<decimal, decimal>();
				foreach (DataRow unit in units.Rows)
				{
					decimal item = MBString.Str_Num_Val(Convert.ToString(unit["itmnum"]));
					decimal quantity;
					completed.TryGetValue(item, out quantity);
					completed[item] = quantity + MBString.Str_Num_Val(Convert.ToString(unit["cmptdy"]));
				}
				int lastRow = GridManager.Fnd_Lst(Grid1);
				for (int row = 1; row <= lastRow; row++)
				{
					decimal total;
					// A row with no matching report quantity gets a total of 0. With 12 completed
					// and 8 previous, current becomes 4; with none completed and 8 previous, it
					// becomes -8.
					completed.TryGetValue(MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.BidItem)), out total);
					decimal current = total - MBString.Str_Num_Val(Grid1.get_TextMatrix(row, (int)GridColumn.PrevQuantity));
					Grid1.set_TextMatrix(row, (int)GridColumn.CurrentQuantity, current != 0 ? MBString.Str_Fmt_Num(current, 4) : string.Empty);
				}
				// Clc_Lin works out the line amounts from the new quantities.
				Clc_Lin(connection);
			}
			// Changes set to -1 marks the form as changed, so the new quantities must be saved.
			Changes = -1;
		}

		/// <summary>
		/// Fills the lines from the job's unitary proposal (6-10, unprln) for the phase: one line
		/// per bid item with its code, unit, proposed quantity and total, the unit price being
		/// total / quantity; the amounts are then worked out.
		/// </summary>
		private void Mnu_Proposal_Click(object sender, EventArgs e)
		{
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
				return;
			decimal job = MBString.Str_Num_Val(Text1[6].Text);
			if (job <= 0)
			{
				MBMessageBox.mbMsgBox("Job# needs to be entered first.");
				return;
			}
			// The replace prompt appears only when the grid already has lines.
			if (GridManager.Fnd_Lst(Grid1) > 0 && MBMessageBox.mbMsgBox("Reminder: Importing will replace the existing lines.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes)
				return;

			DataTable items;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				using (Command command = connection.CreateCommand())
				{
					command.SetParameter("@recnum", job);
					command.SetParameter("@phsnum", MBString.Str_Num_Val(Text1[12].Text));
					// Proposal lines are grouped by bid item: quantity and total are summed, code
					// and unit take the Max, items numbered 0 or less are left out, and the left
					// join keeps items that have no biditm name.
					items = command.FillTable("Select unprln.biditm, biditm.itmnme, Max(unprln.itmcde) As itmcde, Max(unprln.untdsc) As untdsc, Sum(unprln.numunt) As qty, Sum(unprln.ttlcst) As total" +
						" From unprln Left Join biditm On biditm.recnum = unprln.recnum And biditm.itmnum = unprln.biditm" +
						" Where unprln.recnum = @recnum And unprln.phsnum = @phsnum And unprln.biditm > 0 Group By unprln.biditm, biditm.itmnme Order By unprln.biditm");
				}
				if (items.Rows.Count == 0)
				{
					MBMessageBox.mbMsgBox("No unitary proposal lines found for this job and phase.");
					return;
				}

				// Redraw stays off while the grid is cleared and refilled.
				Grid1.Redraw = false;
				GridManager.Clr_Grd(Grid1);
				int row = 0;
				foreach (DataRow item in items.Rows)
				{
					row++;
					// Row 0 is the header, so rows are added only when the grid has fewer data
					// rows than items.
					if (Grid1.Rows - 1 < row)
					{
						Grid1.AddItem(string.Empty, row);
					}
					// A null sum is treated as 0.
					decimal quantity = item["qty"] == DBNull.Value ? 0 : Convert.ToDecimal(item["qty"]);
					decimal total = item["total"] == DBNull.Value ? 0 : Convert.ToDecimal(item["total"]);
					Grid1.set_TextMatrix(row, (int)GridColumn.BidItem, MBString.Str_Num_Val(Convert.ToString(item["biditm"])).ToString() + " - " + Convert.ToString(item["itmnme"]).Trim());
					Grid1.set_TextMatrix(row, (int)GridColumn.ItemCode, Convert.ToString(item["itmcde"]).Trim());
					Grid1.set_TextMatrix(row, (int)GridColumn.Unit, Convert.ToString(item["untdsc"]).Trim());
					Grid1.set_TextMatrix(row, (int)GridColumn.SchedQuantity, quantity != 0 ? MBString.Str_Fmt_Num(quantity, 4) : string.Empty);
					// The unit price is total divided by quantity, for example 1500 over 12 gives
					// 125.0000; a zero quantity leaves it empty and avoids dividing by zero.
					Grid1.set_TextMatrix(row, (int)GridColumn.UnitPrice, quantity != 0 ? MBString.Str_Fmt_Num(total / quantity, 4) : string.Empty);
					Grid1.set_TextMatrix(row, (int)GridColumn.SchedAmount, total != 0 ? MBString.Str_Fmt_Cur(total) : string.Empty);
				}
				GridManager.Grd_Ren(Grid1, 1);
				Grid1.Redraw = true;
				// Clc_Lin works out the line amounts from the imported values before the form is
				// marked as changed.
				Clc_Lin(connection);
			}
			Changes = -1;
		}
	}
}
