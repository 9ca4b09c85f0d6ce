/*
 * Computes Canadian holdback and GST/PST/HST amounts for each row of a receivable grid, and shows
 * or hides the tax and holdback columns depending on which tax rates are configured.
 * CalculateCanadaHoldbackForGridRow writes the net line amount to column 11, and
 * CalculateCanadaSalesTaxForGridRow reads that column as its taxable base, so the holdback step
 * must run first for a row. The form-wide flag blnHoldbackManuallyEntered decides whether holdback
 * is computed from a rate or taken as typed, and ValidateManuallyEnteredHoldbackAmount is the only
 * code here that sets it. The form also has field-history and security viewing modes, each driven
 * by a menu toggle; while either mode is on, BlockKeyEntry discards keystrokes. The remaining
 * members handle the posting period, the Important Notes popup and creation of the form's default
 * instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
namespace ZalriRix.MasterBuilder.Forms.AR
{
	partial class Frm3_11 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Message box buttons of the questions this screen asks.
		/// </summary>
		private static class MBButtons
		{
			/// <summary>
			/// These are passed as the buttons argument of mbMsgBox, and the int it returns is cast
			/// to DialogResult and compared with Yes or No; 3 and 4 match the Win32 MB_YESNOCANCEL
			/// and MB_YESNO style values.
			/// </summary>
			public const int YesNoCancel = 3;
			public const int YesNo = 4;
		}

		
		#region Windows Form Designer


		/// <summary>
		/// Design sizes are scaled by dpiFactor and then truncated by the int cast; at a factor of
		/// 1.5 the 950 form width becomes 1425.
		/// </summary>
		private int formDesignWidth = (int)(950 * GlobalConstants.dpiFactor);
		private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
		private int mediumTextBoxDesignWidth = (int)(125 * GlobalConstants.dpiFactor);
		private int smallTextBoxDesignWidth = (int)(120 * GlobalConstants.dpiFactor);
		private int comboBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
		private int spaceBeforeColumnTwo = (int)(165 * GlobalConstants.dpiFactor);
		private int spaceBeforeColumnThree = (int)(110 * GlobalConstants.dpiFactor);
		private int spaceBetweenFooterColumns = (int)(112 * GlobalConstants.dpiFactor);
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
		public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
		public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
		public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[4];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[] ConTyp = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox[2];
		public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
		/// <summary>
		/// Control arrays are indexed by control number; Text1 has 49 slots (0 to 48), which covers
		/// indices 0, 2, 33, 41 and 42 used below.
		/// </summary>
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[49];
		private string invoiceNumber = string.Empty;
		private string ThsFle = string.Empty;
		private string LstRcd = string.Empty;
		private string QryFil = string.Empty;
		private string CpyTxt = string.Empty;
		private ZalriRix.MasterBuilder.Forms.Common.JobCosts RcArJb = new ZalriRix.MasterBuilder.Forms.Common.JobCosts();
		private ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts RcArEq = new ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts();
		private string DueTerm = string.Empty;
		private string DftAcct = string.Empty;
		private string DftTxDst = string.Empty;
		private string DftSubAcct = string.Empty;
		private string DscTerm = string.Empty;
		private string EntDta = string.Empty;
		private ZalriRix.MasterBuilder.UIManagement.DropManager _dropMan = new ZalriRix.MasterBuilder.UIManagement.DropManager();
        private ContextMenuStrip popup = new ContextMenuStrip();
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Holds each column hidden by SetColumnVisibility together with the width it had before
		/// hiding. An entry exists only while that column is hidden.
		/// </summary>
		private Dictionary<GridColumn, int> hiddenColumnsAndWidths = new Dictionary<GridColumn, int>();
		/// <summary>
		/// Filled by SetFieldHistoryIndicators with the header-table and grid-line changes that are
		/// flagged on screen.
		/// </summary>
		private List<ZalriRix.MasterBuilder.UIManagement.FieldChange> headerHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
		private List<ZalriRix.MasterBuilder.UIManagement.FieldChange> gridHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
		#region Canada Sales Tax Methods
		/// <summary>
		/// Auto mode reads the rate from column 9, seeding it from the form's holdbackRate if the
		/// cell is blank, and computes amount = total × rate / 100. With a total of 1000 and a rate
		/// of 10, the holdback is 100 and the line amount is 900. Manual mode reads the amount from
		/// column 10 and works the rate back from it, so 50 on 1000 gives 5. Both modes write the
		/// amount to column 10 and total minus holdback to column 11.
		/// </summary>
		private void CalculateCanadaHoldbackForGridRow(int row)
		{
			// This local shadows the form field of the same name, which is why the default on the
			// blank-cell path is read through this.holdbackRate.
			decimal holdbackRate = 0;
			decimal holdbackAmount = 0;
			decimal lineAmount = 0;

			decimal rowTotal = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 7));

			if (rowTotal != 0)
			{
				if (!blnHoldbackManuallyEntered)
				{
					// Only a blank rate is seeded, so a rate already typed into the row is kept.
					if (Grid1.get_TextMatrix(row, 9).Length == 0)
					{
						Grid1.set_TextMatrix(row, 9, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(this.holdbackRate));
					}
					holdbackRate = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 9));

					holdbackAmount = rowTotal * holdbackRate / 100;
				}
				else
				{
					holdbackAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 10));
					// A zero entered amount leaves the derived rate at 0. rowTotal is already
					// known to be non-zero, so the division cannot divide by zero.
					if (holdbackAmount != 0)
					{
						holdbackRate = (holdbackAmount / rowTotal) * 100;
					}
					Grid1.set_TextMatrix(row, 9, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(holdbackRate));
				}
				// Column 11 is the taxable base that CalculateCanadaSalesTaxForGridRow reads.
				lineAmount = rowTotal - holdbackAmount;

				Grid1.set_TextMatrix(row, 10, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(holdbackAmount));
				Grid1.set_TextMatrix(row, 11, ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(lineAmount));
			}
			else
			{
				// A zero total blanks the rate, amount and net cells rather than showing zeros.
				Grid1.set_TextMatrix(row, 9, string.Empty);
				Grid1.set_TextMatrix(row, 10, string.Empty);
				Grid1.set_TextMatrix(row, 11, string.Empty);
			}
		}
		/// <summary>
		/// Taxes the net amount in column 11. Each tax applies when its flag column (12 GST, 14
		/// PST, 16 HST) starts with "Y". The amounts go to columns 13, 15 and 17 with a precision
		/// argument of 4. When PST is compounded it is charged on base plus GST. For example, with
		/// a base of 900, GST at 5 and PST at 7, GST is 45 and PST is 945 × 7 / 100 = 66.15;
		/// without compounding PST is 63.
		/// </summary>
		private void CalculateCanadaSalesTaxForGridRow(int row)
		{
			decimal salesTaxableAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 11));

			if (salesTaxableAmount != 0)
			{
				decimal gstAmount = 0;
				decimal pstAmount = 0;
				decimal hstAmount = 0;

				// Blank flags default to "Yes" only when that tax has a rate above zero, so an
				// existing "No" or other entry is left alone.
				if (Grid1.get_TextMatrix(row, 12).Length == 0)
				{
					Grid1.set_TextMatrix(row, 12, (gstRate > 0 ? "Yes" : ""));
				}
				if (Grid1.get_TextMatrix(row, 14).Length == 0)
				{
					Grid1.set_TextMatrix(row, 14, (pstRate > 0 ? "Yes" : ""));
				}
				if (Grid1.get_TextMatrix(row, 16).Length == 0)
				{
					Grid1.set_TextMatrix(row, 16, (hstRate > 0 ? "Yes" : ""));
				}

				// The match is case-sensitive, so a blank flag or any text not starting with a
				// capital Y means the row is not subject to that tax.
				bool gstIsActive = Grid1.get_TextMatrix(row, 12).StartsWith("Y");
				bool pstIsActive = Grid1.get_TextMatrix(row, 14).StartsWith("Y");
				bool hstIsActive = Grid1.get_TextMatrix(row, 16).StartsWith("Y");

				if (gstIsActive)
				{
					// GST is computed before PST because compounded PST needs the GST amount; when
					// GST is inactive, that amount stays 0.
					gstAmount = (salesTaxableAmount) * this.gstRate / 100;
				}
				if (pstIsActive)
				{
					if (this.isPstCompounded)
					{
						pstAmount = (salesTaxableAmount + gstAmount) * this.pstRate / 100;
					}
					else
					{
						pstAmount = (salesTaxableAmount) * this.pstRate / 100;
					}
				}
				if (hstIsActive)
				{
					hstAmount = salesTaxableAmount * hstRate / 100;
				}

				//Set Gst/Pst/Hst amounts on grid.
				Grid1.set_TextMatrix(row, 13, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(gstAmount, 4));
				Grid1.set_TextMatrix(row, 15, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(pstAmount, 4));
				Grid1.set_TextMatrix(row, 17, ZalriRix.StringUtilities.MBString.Str_Fmt_Num(hstAmount, 4));
			}
			else
			{
				// A zero base also clears column 11 itself, along with every tax flag and amount
				// cell.
				Grid1.set_TextMatrix(row, 11, string.Empty);
				Grid1.set_TextMatrix(row, 12, string.Empty);
				Grid1.set_TextMatrix(row, 13, string.Empty);
				Grid1.set_TextMatrix(row, 14, string.Empty);
				Grid1.set_TextMatrix(row, 15, string.Empty);
				Grid1.set_TextMatrix(row, 16, string.Empty);
				Grid1.set_TextMatrix(row, 17, string.Empty);
			}
		}
		/// <summary>
		/// With an empty province, the missing-rates warning in the other overload can never fire.
		/// </summary>
		private void SetCanadaSalesTaxColumnVisibility(NorveTor.SQL.Connection connection)
		{
			SetCanadaSalesTaxColumnVisibility(connection, string.Empty);
		}
		private void SetCanadaSalesTaxColumnVisibility(NorveTor.SQL.Connection connection, string province)
		{

			int holdbackColumnMinimumWidth = (int)(90 * GlobalConstants.dpiFactor);

			//Ensure that all the cells with values in grid is cleared when GST/PST/HST Rate isn't set up.
			for (int row = 1; row < Grid1.Rows; row++)
			{
				// The loop starts at row 1 because row 0 holds the column captions, which
				// SetPSTLabelsForQuebec writes. Only the flag cells are blanked for taxes whose
				// rate is zero.
				if (gstRate == 0)
				{
					Grid1.set_TextMatrix(row, 12, string.Empty);
				}
				if (pstRate == 0)
				{
					Grid1.set_TextMatrix(row, 14, string.Empty);
				}
				if (hstRate == 0)
				{
					Grid1.set_TextMatrix(row, 16, string.Empty);
				}
			}
		
			//Grid columns must always be displayed.  When w/h tax is disabled the grid columns should be set to Hidden.
			SetGstTaxColumnsVisible(gstRate > 0);
			SetPstTaxColumnsVisible(pstRate > 0);
			SetHstTaxColumnsVisible(hstRate > 0);


			//Display message when default tax rate is not found in db for the specified province.
			if (!string.IsNullOrEmpty(province) && Text1[0].Text.Length == 0 && ZalriRix.StringUtilities.MBString.IsCanadaAddress(province) && !ZalriRix.BusinessLogic.CanadaSalesTax.IsProvinceTaxRatesSetup(connection, province))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("WARNING: There is no sales tax setup for '" + province.ToUpper() + "', which is the province specified in the job's address. Sales tax cannot be computed.");
			}
		}
		/// <summary>
		/// Checks the current row (Grid1.Row). A positive total needs 0 ≤ holdback ≤ total, and a
		/// negative total (a credit) needs total ≤ holdback ≤ 0. A zero total allows only a zero
		/// holdback. For a total of -200, a holdback of -50 passes and -250 fails. Both messages in
		/// a branch can appear for one entry.
		/// </summary>
		private bool ValidateManuallyEnteredHoldbackAmount()
		{
			bool holdbackAmountIsValid = true;

			decimal rowTotalAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7));
			decimal rowHoldbackAmount = ZalriRix.StringUtilities.MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 10));

			if (rowTotalAmount > 0)
			{
				if (rowHoldbackAmount > rowTotalAmount)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. The Holdback Amount cannot exceed the Total.");
                    holdbackAmountIsValid = false;
				}
				if (rowHoldbackAmount < 0)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. The Holdback Amount cannot be negative on an invoice.");
                    holdbackAmountIsValid = false;
				}
			}
			else if (rowTotalAmount < 0)
			{
				if (rowHoldbackAmount < rowTotalAmount)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. The Holdback Amount cannot exceed the Total.");
                    holdbackAmountIsValid = false;
				}
				if (rowHoldbackAmount > 0)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. The Holdback Amount cannot be positive on a credit.");
                    holdbackAmountIsValid = false;
				}
			}
			else
			{
				if (rowHoldbackAmount != 0)
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Holdback Amount you entered is not valid. Holdback Amount cannot be entered when there is no Total");
                    holdbackAmountIsValid = false;
				}
			}

			if (holdbackAmountIsValid)
			{
                // DoEvents lets queued window messages run before the modal reminder opens.
                System.Windows.Forms.Application.DoEvents();
				// The reminder is asked only the first time. It returns true whichever answer is
				// given, but only Yes switches the form to manual holdback.
				if (!this.blnHoldbackManuallyEntered && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: You have manually entered a Holdback Amount. The program will no longer automatically compute holdback for this record.\n\nDo you want to continue?", MBButtons.YesNo) == (int)DialogResult.Yes)
				{
					this.blnHoldbackManuallyEntered = true;
				}
			}
			else
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Hiding stores the current width, sets it to 0 and records "-1" for that column through
		/// Grd_View_Upd, whose result is kept in UserTag1. Showing restores the stored width,
		/// records it the same way and removes the entry. Because both paths check the dictionary
		/// first, repeated calls do nothing extra.
		/// </summary>
		private void SetColumnVisibility(List<GridColumn> columns, bool visible)
		{
			foreach (GridColumn column in columns)
			{
				if (visible)
				{
					if (hiddenColumnsAndWidths.Keys.Contains(column))
					{
						int originalColumnWidth = hiddenColumnsAndWidths[column];

						Grid1.set_ColWidth((int)column, originalColumnWidth);
						Grid1.UserTag1 = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), originalColumnWidth.ToString());

						hiddenColumnsAndWidths.Remove(column);
					}
				}
				else
				{
					//Save Column Width (Ensures that the column returns to its original width)
					if (!hiddenColumnsAndWidths.Keys.Contains(column))
					{
						// Without the guard, a second hide would store the width 0 and the column
						// could never get its real width back.
						hiddenColumnsAndWidths[column] = Grid1.get_ColWidth((int)column);

						Grid1.set_ColWidth((int)column, 0);
						Grid1.UserTag1 = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_View_Upd(Grid1, ((int)column).ToString(), "-1");
					}
				}
			}
		}
		/// <summary>
		/// This method, and the GST and HST methods that follow, each pass a single subject-to flag
		/// column to SetColumnVisibility.
		/// </summary>
		private void SetPstTaxColumnsVisible(bool visible)
		{
			List<GridColumn> columnsToHide = new List<GridColumn>();

			//Subject to PST
			columnsToHide.Add(GridColumn.IsSubjectToPST);

			SetColumnVisibility(columnsToHide, visible);
		}
		private void SetGstTaxColumnsVisible(bool visible)
		{
			List<GridColumn> columnsToHide = new List<GridColumn>();

			//Subject to GST
			columnsToHide.Add(GridColumn.IsSubjectToGST);

			SetColumnVisibility(columnsToHide, visible);
		}
		private void SetHstTaxColumnsVisible(bool visible)
		{
			List<GridColumn> columnsToHide = new List<GridColumn>();

			//Subject to HST
			columnsToHide.Add(GridColumn.IsSubjectToHST);

			SetColumnVisibility(columnsToHide, visible);
		}
		private void SetHoldbackColumnsVisible(bool visible, bool isVisibleConditional)
		{
			//Hide the columns for a saved record whose holdback (field 41) is zero.
			if (isVisibleConditional && Text1[0].Text.Length > 0 && ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[41].Text) == 0)
			{
				// Only this call's copy of visible changes. When isVisibleConditional is false,
				// the caller's value is used as given.
				visible = false;
			}

			List<GridColumn> columnsToHide = new List<GridColumn>();

			//Holdback %
			columnsToHide.Add(GridColumn.HoldbackRate);
			//Holdback Amount
			columnsToHide.Add(GridColumn.HoldbackAmount);

			SetColumnVisibility(columnsToHide, visible);
		}
		/// <summary>
		/// The province must not be null because ToUpper is called on it. The comparison ignores
		/// case, so "qc" also switches the grid captions in row 0, the Text1[42] label and label1
		/// to the QST wording.
		/// </summary>
		private void SetPSTLabelsForQuebec(string province)
		{
			if (province.ToUpper() == "QC")
			{
				Grid1.set_TextMatrix(0, 14, "Subject to QST");
				Grid1.set_TextMatrix(0, 15, "QST Amount");
				Text1[42].UpdateDynamicLabel("QST Taxable", this.Text1[42].ForeColor);
				label1.Text = "QST Amount";
			}
			else
			{
				Grid1.set_TextMatrix(0, 14, "Subject to PST");
				Grid1.set_TextMatrix(0, 15, "PST Amount");
				Text1[42].UpdateDynamicLabel("PST Taxable", this.Text1[42].ForeColor);
				label1.Text = "PST Amount";
			}
		}
		#endregion
		#region Record History
		/// <summary>
		/// Gathers the audit history of the "rccrec" row and of each of its child tables under the
		/// same numeric key from Text1[0], then shows all of it as one sortable list.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal headerKey = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

			List<ZalriRix.MasterBuilder.UIManagement.AuditRecord> auditRecords = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetCompleteHistoryForRecord("rccrec", headerKey);

			foreach (string childTable in ZalriRix.DataAccess.DataDefs.GetChildTables("rccrec"))
			{
				auditRecords.AddRange(ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetCompleteHistoryForRecord(childTable, headerKey));
			}

			ZalriRix.MasterBuilder.UIManagement.RecordHistory.DisplayRecordHistory(new SortableBindingList<ZalriRix.MasterBuilder.UIManagement.AuditRecord>(auditRecords), ("History for Recurring Receivable " + Text1[0].Text), this);
		}
		/// <summary>
		/// Turning the mode on first leaves security view. Unsaved changes then get a Yes/No/Cancel
		/// choice: Yes saves and reloads, No reloads the stored record and drops the edits, and
		/// Cancel unticks the menu. A sorted editable grid is reloaded in its stored order before
		/// history is shown. Turning the mode off reloads the record normally.
		/// </summary>
		private void Mnu_ViewFieldHistory_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Mnu_ViewFieldHistory.Checked)
			{
				if (this.IsShowingSecurity)
				{
					Mnu_ViewSecurity.PerformClick();
				}

				if (Changes != 0)
				{
					DialogResult response = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(ZalriRix.MasterBuilder.UIManagement.RecordHistory.UnsavedChangesMessageText, MBButtons.YesNoCancel);

					if (response == DialogResult.Yes)
					{
						//Save changes
						decimal holdId = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

						Mnu_Save.PerformClick();

						// If the save failed or was refused, changes remain and field history is
						// abandoned so no edits are lost.
						if (Changes != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}

						//Fill frame to show last saved data rather than deleting current data.
						Mnu_ViewFieldHistory.Checked = true;
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, holdId);
						}
					}
					else if (response == DialogResult.No)
					{
						//Refill frame without saving changes
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
						}
					}
					else
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				else if (this.sortedEditableGridWithLineNum)
				{
					DialogResult response = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(ZalriRix.MasterBuilder.UIManagement.RecordHistory.GridSortedMessageText, MBButtons.YesNo);

					if (response == DialogResult.Yes)
					{
						//Refill frame with data in original grid order.
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
						}
					}
					else if (response == DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}

				// The flag is set only after any reload above, and the indicators are then loaded
				// for the record now on screen.
				this.IsShowingFieldHistory = true;
				SetFieldHistoryIndicators();
			}
			else
			{
				this.IsShowingFieldHistory = false;
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
				}
			}
		}
		/// <summary>
		/// Loads the header changes first because the timestamp they return is passed to the
		/// child-line query on "rcarln". Both lists are then handed to FormManager to mark the
		/// changed controls and grid cells.
		/// </summary>
		private void SetFieldHistoryIndicators()
		{
			decimal recordKey = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
			DateTime timestamp = default(DateTime);

			this.headerHistories = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetFieldChangesForRecord("rccrec", recordKey, out timestamp);
			this.gridHistories = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetFieldChangesForChildRecords("rcarln", recordKey, timestamp);
			
			ZalriRix.MasterBuilder.UIManagement.FormManager.SetHistoryFlagForControls(this, this.headerHistories, Grid1, this.gridHistories);
		}
		private void Frm3_11_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			//Cancel the key if Field History or Security is being shown
			// Function keys raise no KeyPress, so no toggle key is passed here.
			eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
		}
		/// <summary>
		/// Returns true to block input while a viewing mode is on, unless focus is in Text1[0]. F12
		/// is let through in field history and F7 in security. Field history is checked first, so
		/// if both flags were set only its prompt appears. Answering Yes to the prompt leaves the
		/// mode through its menu item.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			if (this.IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != (int)Keys.F12)
			{
				if (showMessage && ZalriRix.Messaging.MBMessageBox.mbMsgBox(ZalriRix.MasterBuilder.UIManagement.RecordHistory.InViewHistoryModeReminderMessageText, MBButtons.YesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}
			else if (this.IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != (int)Keys.F7)
			{
				if (showMessage && ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MBButtons.YesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}
		#endregion
		#region Drop-Down Security
		/// <summary>
		/// Adds the F7 security handler to each drop-down that holds a tagged leaf item, going down
		/// through submenus. The handler is added once per drop-down, however many tagged items it
		/// holds. RemoveMenuItemHandlers walks the same tree to remove it.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						// A submenu gets the handler on its own drop-down, not on the parent's.
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// Removing before adding keeps a single subscription when a drop-down
						// holds several tagged items; removing a delegate that was never added
						// does nothing in .NET.
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
						menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
				{
					if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					}
					else if (menuItem.DropDownItems[i].Tag != null)
					{
						// Walks the same tree as AddMenuItemHandlers, so each drop-down that
						// received the handler loses it.
						menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
					}
				}
			}
		}
		/// <summary>
		/// sender is the drop-down the handler was attached to, and a ToolStripMenuItem's DropDown
		/// is a ToolStripDropDownMenu, which makes the cast valid. F7 sets the option security for
		/// that menu, and the on-screen indicator is refreshed only while security view is on.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F7)
			{
				ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;
				ZalriRix.MasterBuilder.UIManagement.FormManager.SetOptionSecurity(menu);
				
				if (this.IsShowingSecurity)
				{
					ZalriRix.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
				}
			}
		}
		/// <summary>
		/// Works like the field-history toggle, with two differences. On No, a record key that no
		/// longer exists in ThsFle under "recnum" leads to a new record instead of a reload.
		/// Turning the mode off goes to a new record when Text1[0] is enabled, and otherwise
		/// reloads the record.
		/// </summary>
		private void Mnu_ViewSecurity_Click(Object eventSender, EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked)
			{
				if (this.IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}

				if (Changes != 0)
				{
					decimal holdId = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
					// Code point 8226 is the Unicode bullet, used to mark the three answer lines
					// in the question.
					char bullet = Convert.ToChar(8226);
					string question = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   " + bullet.ToString() + " Click Yes to save your changes.\n   " + bullet.ToString() + " Click No to discard your changes.\n   " + bullet.ToString() + " Click Cancel to return to the record without viewing security.";
					DialogResult response = (DialogResult)ZalriRix.Messaging.MBMessageBox.mbMsgBox(question, MBButtons.YesNoCancel);

					if (response == DialogResult.Yes)
					{
						//Save changes
						Mnu_Save.PerformClick();

						if (Changes != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}

						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, holdId);
						}
					}
					else if (response == DialogResult.No)
					{
						//Refill frame without saving changes
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							if (ZalriRix.DataAccess.MiddleMan.RecordExists(connection, ThsFle, holdId.ToString(), "recnum"))
							{
								Dsp_Rcd(connection, holdId);
							}
							else
							{
								//Record does not exist so just create a new one.
								Changes = 0;
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}

				this.IsShowingSecurity = true;
				ZalriRix.MasterBuilder.UIManagement.FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				this.IsShowingSecurity = false;
				ZalriRix.MasterBuilder.UIManagement.FormManager.ClearSecurityIndicators(this, MainMenu1);

				if (Text1[0].Enabled)
				{
					Mnu_New.PerformClick();
				}
				else
				{
					using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(connection, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}
		}
		#endregion
		#region Sage One Events and Methods
		/// <summary>
		/// The posting period is derived from the date typed in Text1[2].
		/// </summary>
		private void SetPeriodFromDate(NorveTor.SQL.Connection connection)
		{
			ZalriRix.MasterBuilder.UIManagement.FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
		}
		private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection)
		{
			// The toolbar is reset to the ledger's default period for the current fiscal year only
			// when the period is set from the date.
			if (GlobalConstants.UsePeriodSetFromDate)
			{
				mbToolBar1.SetPostingPeriodOnButton(ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, ZalriRix.BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));
			}
		}
		#endregion
		#region Important Notes
		private void ImportantNotes_VisibleChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// focusOnImportantNotes is set in ProcessCmdKey before the popup is hidden, so this
			// check sees whether the popup had focus at the moment it closed; only then does focus
			// move to the next tab stop.
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
		}
		/// <summary>
		/// The popup is hidden when Text1[33] is empty or when GetImportantNotes returns nothing.
		/// This method never sets Visible to true itself.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(Text1[33].Text)) //33 = Import Notes control
			{
				ImportantNotes.Visible = false;
			}
			else
			{
				string notesCorrectSize = ZalriRix.StringUtilities.MBString.GetImportantNotes(Text1[33].Text, existingNotes);
				if (!string.IsNullOrEmpty(notesCorrectSize))
				{
					ImportantNotes.SetText(notesCorrectSize);
				}
				else
				{
					ImportantNotes.Visible = false;
				}
			}
		}
		#endregion
		#region Process Command Key
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
		{
			// This must be recorded before the popup is hidden below, because hiding it raises
			// ImportantNotes_VisibleChanged, which reads this flag.
			focusOnImportantNotes = (this.ActiveControl == this.ImportantNotes);

			// Only continue if the Important Notes field is present.
			if (this.ImportantNotes.Visible)
			{
				// Enter or Esc was pressed
				if (keyData == Keys.Return || keyData == Keys.Escape)
				{
					// Close the Important Notes field.
					this.ImportantNotes.Visible = false;

					// Exit the subroutine
					return true;
				}
			}

			// Hand off control to base component since no custom handling was specified.
			return base.ProcessCmdKey(ref msg, keyData);
		}
		#endregion
		#region Auto-Generated Code
		/// <summary>
		/// Creates the form lazily and recreates it after disposal. m_InitializingDefInstance is
		/// true during construction so that the constructor registers the new form as the default;
		/// the setter replaces the shared instance directly.
		/// </summary>
		public static Frm3_11 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm3_11();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}
		#endregion
		#region Upgrade Support

		/// <summary>
		/// When no default instance exists, the new form becomes the default if it is being built
		/// through DefInstance, or if its type declares the assembly's entry point. Any exception
		/// from that check is logged and construction continues. After that,
		/// isInitializingComponent stays true while the designer code runs.
		/// </summary>
		public Frm3_11()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					//This is a trick to determine if this is the startup form
					try
					{
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception e)
					{
						Sage.Diagnostics.Log.Exception(e, "", "");
					}
				}
			}
			//This call is required by the Windows Form Designer.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			// The control-array initializers run after InitializeComponent, once
			// isInitializingComponent has been cleared.
			InitializeMnu_Pop();
			InitializeConTyp();
			InitializeBtn_Find();
			InitializeBtn_Sht();
			InitializeBtn_Gtx();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeText1();
		}

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// Managed components are released only on an explicit dispose, while base.Dispose runs
			// on every path.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		#endregion
		#endregion
	}
}
