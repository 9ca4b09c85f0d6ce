using System;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;

using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal partial class Frm11_2: CodePort.Controls.VbxForm

	{
		/// <summary>
		/// Text1 indexes by the srvinv field each box shows (see the boxes' DataField).
		/// </summary>
		private enum Txt
		{
			RecordNumber = 0,
			Type = 3,
			Note = 4,
			Province = 56,
			Date = 76,
			RecordPeriod = 47,
			RecordYear = 95,
			RecordYearAlt = 99,
			SubjectToGst = 104,
			GstAmount = 105,
			SubjectToPst = 108,
			PstAmount = 109,
			PostingDate = 111,
			SubjectToHst = 112,
			HstAmount = 113,
			EnteredSalesTaxRate1 = 120,
			EnteredSalesTaxRate2 = 121,
			EnteredSalesTaxRate3 = 122,
			EnteredSalesTaxRatePstCompounded = 123
		}

		/// <summary>
		/// Which invoice date posting a work order uses: none chosen yet, today's date, the date
		/// the work order has, or a new date entered when posting (see Set_Dte).
		/// </summary>
		internal enum WorkOrderPostingOption
		{
			eNoneSelected = 0,
			eUseSystemDate = 1,
			eUseExistingDate = 2,
			eApplyNewDate = 3
		}

		/// <summary>
		/// The tabs (SSTab1) whose grids the pop-up menus work on: the schedule grid (Grid1) on
		/// tab 1, the invoice lines (Grid2) on tab 3, "Invoice Details".
		/// </summary>
		private enum TabCategory
		{
			ClientUs = 1,
			InvDt = 3
		}

		/// <summary>
		/// Message box buttons, as the VB style numbers MBMessageBox.mbMsgBox takes.
		/// </summary>
		private enum eMstBliButton
		{
			eOkOnly = 0,
			eYesNo = 4
		}

		/// <summary>
		/// Set_Dte's operation for an invoice made from the work order: the date comes from the
		/// posting option, as when posting (Set_Dte 2).
		/// </summary>
		private enum EtrDte
		{
			UseInvoiceDte = 2
		}

		/// <summary>
		/// Sav_Inv's operation for saving the window's record (with an empty record number it is
		/// added as a new one).
		/// </summary>
		private enum SsvSav
		{
			eNewRecord = 1
		}

		/// <summary>
		/// Work order statuses, 1-based as in the status box (ServInvComb[1]). Bold (0) is no
		/// status: the box is left without a selection until the record is calculated again.
		/// </summary>
		private enum enumWorkOrderInvoiceStatus
		{
			Bold = 0,
			QuotedWorkOrder = 1,
			OpenWorkOrder = 2,
			ServiceInvoice = 3,
			OpenInvoice = 4,
			OpenInvoiceWithPartialPayment = 5,
			PaidInvoice = 6,
			OnHoldQuote = 7,
			OnHoldWorkOrder = 8,
			OpenCreditMemo = 9,
			ApplyCreditMemo = 10
		}

		/// <summary>
		/// The Canada sales tax columns of the line grid (Grid2), as CalculateCanadaSalesTaxForGridRow
		/// fills them.
		/// </summary>
		private enum InvoiceGridColumn
		{
			IsSubjectToGST = 16,
			GSTAmount = 17,
			IsSubjectToPST = 18,
			PSTAmount = 19,
			IsSubjectToHST = 20,
			HSTAmount = 21
		}

		private void Mnu_UserDefinedFields_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ShowCustomFieldsScreen(false, true);
		}

		/// <summary>
		/// The same Canada sales tax columns of the line grid under the names the Quebec labels
		/// and the rate clearing use.
		/// </summary>
		private enum InvOth
		{
			cIsSubjGSTL = InvoiceGridColumn.IsSubjectToGST,
			cIsSubjPSTL = InvoiceGridColumn.IsSubjectToPST,
			cPstA = InvoiceGridColumn.PSTAmount,
			cIsSubjHSTL = InvoiceGridColumn.IsSubjectToHST
		}

		/// <summary>
		/// Shows the record's custom fields, as the other record windows do: the bolted screen
		/// beside the window, else the custom fields dialog. With no custom fields defined, a
		/// supervisor gets the dialog to define one and everyone else the blocked message. A
		/// display needed for a change (a copied record's values) redraws the bolted screen.
		/// </summary>
		private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus = false, bool forceRedisplay = false, bool displayForChangeNeeded = false)
		{
			_udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}

			if (_udfMan.UDFData.Count == 0)
			{
				if (BusinessLogic.Security.IsCurrentUserSupervisor)
				{
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
					UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance, 1);
					// Defining a field from here does not mark the record as changed.
					_udfMan.Changes = false;
				}
				else
				{
					Messaging.MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
				}
			}
			else
			{
				_udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
				_udfMan.IsShowingSecurity = this.IsShowingSecurity;
				_udfMan.IsParentModal = this.Modal;

				if (_udfMan.IsBoltedEntryScreen)
				{
					if (customFields != null && customFields.Visible && !forceRedisplay && !displayForChangeNeeded)
					{
						customFields.PopulateEntries();
					}
					else
					{
						if (customFields != null)
						{
							customFields.Close();
						}
						customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();
						customFields.SetUDFManager(_udfMan);
						customFields.Show(this);
					}
					this.Focus();
				}
				else
				{
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
					UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance, 1);
				}
			}
		}

		/// <summary>
		/// Shows the important part of the work order's notes (Text1[33]) that was not in
		/// existingNotes, as the other record windows do; empty notes hide the panel.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(Text1[33].Text))
			{
				ImportantNotes.Visible = false;
				return;
			}
			string notes = StringUtilities.MBString.GetImportantNotes(Text1[33].Text, existingNotes);
			if (!string.IsNullOrEmpty(notes))
			{
				ImportantNotes.SetText(notes);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			// When the panel hides with the focus in it, the focus moves on to the next box.
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Empties the row ids (each grid's last column) of both grids' lines, so a copied or
		/// repeated work order saves its lines as new ones.
		/// </summary>
		private void ClearLineGuids()
		{
			for (int i = 1; i <= UIManagement.GridManager.Fnd_Lst(Grid1); i++)
			{
				Grid1.set_TextMatrix(i, Grid1.Cols - 1, string.Empty);
			}
			for (int i = 1; i <= UIManagement.GridManager.Fnd_Lst(Grid2); i++)
			{
				Grid2.set_TextMatrix(i, Grid2.Cols - 1, string.Empty);
			}
		}

		/// <summary>
		/// Empties the posting period, posting year and the two boxes that show them as month and
		/// year.
		/// </summary>
		private void ClearPostingPeriodFields()
		{
			Text1[(int)Txt.RecordPeriod].Text = string.Empty;
			Text1[(int)Txt.RecordYear].Text = string.Empty;
			Text1[(int)Txt.RecordYearAlt].Text = string.Empty;
			Text1[(int)Txt.PostingDate].Text = string.Empty;
		}

		private void SetCanadaTaxRatesFromLocationProvince(NorveTor.SQL.Connection connection)
		{
			if (AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
			{
				//Continue if this is a Canada edition

				//Get the location province
                String strLocationProvince = Text1[(int)Txt.Province].Text;
				//Get the sales tax rates for the province
				if (!isClientGSTHSTExempt || !isClientPSTExempt)
				{
					// The warning only shows for a new record (blank record number) with no
					// province, so loading an existing record never raises it.
					if (Text1[(int)Txt.RecordNumber].Text.Length == 0 && strLocationProvince.Length == 0)
					{
						Messaging.MBMessageBox.mbMsgBox("WARNING: A province is not specified in the address, therefore sales tax cannot be computed.");
					}

					// When voiding, the rates already held are left untouched so the void uses the
					// original tax.
					if (_serviceInvoiceToVoid == null)
				    {
				        decimal enteredSalesTaxRate1 = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.EnteredSalesTaxRate1].Text);
				        decimal enteredSalesTaxRate2 = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.EnteredSalesTaxRate2].Text);
				        decimal enteredSalesTaxRate3 = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.EnteredSalesTaxRate3].Text);
				        // A non-zero sum of the three entered rates means rates were already
				        // stored or overridden for this record, so they win over the province
				        // lookup. Exemptions are not re-applied to them.
				        if (enteredSalesTaxRate1 + enteredSalesTaxRate2 + enteredSalesTaxRate3 != 0)
				        {
				            if (StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.EnteredSalesTaxRatePstCompounded].Text) == 1)
				            {
				                isPstCompounded = true;
				            }
				            else
				            {
				                isPstCompounded = false;
				            }
				            gstRate = enteredSalesTaxRate1;
				            pstRate = enteredSalesTaxRate2;
				            hstRate = enteredSalesTaxRate3;
				            
				        }
				        else
				        {
				            // Rates come from the province setup, then exemption flags zero the
				            // matching rates. GST and HST are cleared together because one flag
				            // covers both.
				            BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRates(connection, strLocationProvince, out gstRate, out pstRate, out hstRate,out isPstCompounded);
				            if (isClientPSTExempt)
				            {
				                pstRate = 0;
				            }
				            if (isClientGSTHSTExempt)
				            {
				                gstRate = 0;
				                hstRate = 0;
				            }
				        }
				        
				    }
				}
				else 
				{
					gstRate = 0;
					pstRate = 0;
					hstRate = 0;
					isPstCompounded = false;
				}

				// The status is read from the second combo as a number. Values above 5 are treated
				// here the same as a new record, allowing rate overrides and a rebuild of the
				// column layout.
				int serviceInvoiceStatus = (int)StringUtilities.MBString.Str_Num_Val(ServInvComb[1].Text);

				//Check if this record was posted
				if(strLocationProvince.Length == 2)
				{
					if(StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text) == 0)
					{
						// Overriding is only offered for a Canadian address that has some tax, for
						// example 5 + 7 + 0 = 12 > 0. A province with all rates zero gives nothing
						// to override.
						Mnu_OverrideSalesTaxRates.Enabled = StringUtilities.MBString.IsCanadaAddress(strLocationProvince) && (pstRate + gstRate + hstRate) > 0;
					}
					else if(serviceInvoiceStatus > 5)
					{
						Mnu_OverrideSalesTaxRates.Enabled = StringUtilities.MBString.IsCanadaAddress(strLocationProvince) && (pstRate + gstRate + hstRate) > 0;
					}
					else
					{
						Mnu_OverrideSalesTaxRates.Enabled = false;

						//Don't allow overriding to occur if a record is being voided, and
						//this will preserve the original tax rates.
						
					}
				}
				else
				{
					Mnu_OverrideSalesTaxRates.Enabled = false;
				}
				//If canada sales tax overriding option is not checked, restrict entry
				if (!chkOverrideTax.Checked)
				{
					allowCanadaSalesTaxEntry = false;
				}
				// The amount override follows the rate override, so it is only available when
				// rates can be overridden.
				Mnu_OverrideSalesTaxAmount.Enabled = Mnu_OverrideSalesTaxRates.Enabled;

				// Column visibility is not rebuilt while voiding, so the grid keeps the layout of
				// the record being voided.
				if (_serviceInvoiceToVoid == null)
					SetCanadaSalesTaxColumnVisibility(connection, false, strLocationProvince);
				
				// Labels are reset on every call, so moving from QC to another province puts the
				// PST text back.
				SetPSTLabelsForQuebec(strLocationProvince);
				
			} //if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
		}

		/// <summary>
		/// Rates are worked back from the stored totals. For example, a GST amount of 13 on a
		/// taxable 260 gives 13 / 260 * 100 = 5. A zero taxable amount gives a rate of 0, which
		/// avoids dividing by zero.
		/// </summary>
		private void SetSalesTaxRatesForEditingPostedRecord()
		{
          
			// Set the sales tax rates using the transactions (posted record only)
            decimal subjectToGst = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.SubjectToGst].Text);
			decimal gstAmt;
			if (subjectToGst != 0)
			{
				gstAmt = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.GstAmount].Text);
				gstRate = (gstAmt / subjectToGst) * 100;
			}
			else
			{
				gstRate = 0;
			}

            decimal subjectToPst = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.SubjectToPst].Text);
			decimal pstAmt;
			if (subjectToPst != 0)
			{
				pstAmt = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.PstAmount].Text);
				pstRate = (pstAmt / subjectToPst) * 100;
			}
			else
			{
				pstRate = 0;
			}

            decimal subjectToHst = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.SubjectToHst].Text);
			decimal hstAmt;
			if (subjectToHst != 0)
			{
				hstAmt = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.HstAmount].Text);
				hstRate = (hstAmt / subjectToHst) * 100;
			}
			else
			{
				hstRate = 0;
			}
		}

		// Set columns visible for record entry. 
		//If 'gst subject', 'pst subject', ''hst subject', 'gst', 'pst' or 'hst'
		//columns are to be visible we need to make them visible in the actual grid.
		private void SetCanadaSalesTaxColumnVisibility(NorveTor.SQL.Connection connection, bool isOverridding)
		{
			// An empty province skips the "no tax setup" warning in the overload below.
			SetCanadaSalesTaxColumnVisibility(connection, isOverridding, string.Empty);
		}

		private void SetCanadaSalesTaxColumnVisibility(NorveTor.SQL.Connection connection, bool isOverridding, string province)
		{
			// A new record, an override, or a status above 5 uses the current rates. Any other
			// loaded record shows only the columns that hold stored taxable amounts.
			if (Text1[(int)Txt.RecordNumber].Text.Length == 0 | isOverridding || StringUtilities.MBString.Str_Num_Val(ServInvComb[1].Text) > 5)
			{
				//Clear the gst, pst and hst subject values of each row when the rate is zero
				for (int rowIndex = 1; rowIndex <= Grid2.Rows - 1; rowIndex++)
				{
					if(gstRate == 0)
					{
						Grid2.set_TextMatrix(rowIndex, (int)InvOth.cIsSubjGSTL, string.Empty);
					}
					if(pstRate == 0)
					{
						Grid2.set_TextMatrix(rowIndex, (int)InvOth.cIsSubjPSTL, string.Empty);
					}
					if(hstRate == 0)
					{
						Grid2.set_TextMatrix(rowIndex, (int)InvOth.cIsSubjHSTL, string.Empty);
					}
				}


				//Make all columns invisible if the client is fully exempt
				if (isClientGSTHSTExempt & isClientPSTExempt)
				{
					SetGstTaxColumnsVisible(false);
					SetPstTaxColumnsVisible(false);
					SetHstTaxColumnsVisible(false);
				}
				else //Otherwise, make visible only if rate is greater than 0
				{
					SetGstTaxColumnsVisible(gstRate > 0);
					SetPstTaxColumnsVisible(pstRate > 0);
					SetHstTaxColumnsVisible(hstRate > 0);

					// The warning is only for a new record with a Canadian province that has no
					// rate setup.
					if ((!string.IsNullOrEmpty(province)) 
					    && (Text1[(int)Txt.RecordNumber].Text.Length == 0)
					    && (StringUtilities.MBString.IsCanadaAddress(province))
					    && (!BusinessLogic.CanadaSalesTax.IsProvinceTaxRatesSetup(connection, province)))
					{
						Messaging.MBMessageBox.mbMsgBox("WARNING: There is no sales tax setup for '" + province.ToUpper() + "', which is the province specified in the Location tab. Sales tax cannot be computed.");
					}
				}
				
			}
			else
			{
                decimal dGstSubject = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.SubjectToGst].Text);
                decimal dPstSubject = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.SubjectToPst].Text);
                decimal dHstSubject = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.SubjectToHst].Text);

				//Only make columns visible if corresponding taxable amount is not empty
				SetGstTaxColumnsVisible(dGstSubject != 0);
				SetPstTaxColumnsVisible(dPstSubject != 0);
				SetHstTaxColumnsVisible(dHstSubject != 0);
				
			}
		} //SetCanadaSalesTaxVisibility

		// Set visibility of pst columns: pst subject and pst amounts.
		private void SetPstTaxColumnsVisible(bool visible)
		{
			var columns = new List<InvoiceGridColumn>();
			columns.Add(InvoiceGridColumn.IsSubjectToPST);
			columns.Add(InvoiceGridColumn.PSTAmount);

			SetColumnVisibility(columns, visible);
		}

		// Set visibility of gst columns: gst subject and gst amounts.
		private void SetGstTaxColumnsVisible(bool visible)
		{
			var columns = new List<InvoiceGridColumn>();
			columns.Add(InvoiceGridColumn.IsSubjectToGST);
			columns.Add(InvoiceGridColumn.GSTAmount);

			SetColumnVisibility(columns, visible);
		}

		// Set visibility of hst columns: hst subject and hst amounts.
		private void SetHstTaxColumnsVisible(bool visible)
		{
			var columns = new List<InvoiceGridColumn>();
			columns.Add(InvoiceGridColumn.IsSubjectToHST);
			columns.Add(InvoiceGridColumn.HSTAmount);

			SetColumnVisibility(columns, visible);
		}

		// Set the columns in 'columns' to visible or not
		private void SetColumnVisibility(List<InvoiceGridColumn> columns, bool visible)
		{
			// Each hidden column keeps its width in hiddenColumnsAndWidths, and the two branches
			// use this map to stay idempotent. Hiding an already hidden column would store 0 as
			// its width. Showing a column that was never hidden would have no width to restore.
			foreach (InvoiceGridColumn column in columns)
			{
				if (visible)
				{
					if (hiddenColumnsAndWidths.Keys.Contains(column))
					{
						int originalWidth = hiddenColumnsAndWidths[column];
						Grid2.set_ColWidth((int)column, originalWidth);
						// The saved grid view is updated along with the width. "-1" marks a hidden
						// column and the real width marks a restored one.
						Grid2.UserTag1 = UIManagement.GridManager.Grd_View_Upd(Grid2, ((int) column).ToString(), originalWidth.ToString());
						hiddenColumnsAndWidths.Remove(column);
					}
				}
				else
				{
					if (!hiddenColumnsAndWidths.Keys.Contains(column))
					{
						// The width is saved before it is set to 0, so a later show can restore
						// it.
						hiddenColumnsAndWidths[column] = Grid2.get_ColWidth((int)column);
						Grid2.set_ColWidth((int)column, 0);
						Grid2.UserTag1 = UIManagement.GridManager.Grd_View_Upd(Grid2, ((int) column).ToString(), "-1");
					}
				}
			}
		}

		private void Mnu_OverrideSalesTaxAmount_Click(Object sender, System.EventArgs e)
		{
			// A menu item with no Tag skips the security check.
			if (((ToolStripMenuItem)sender).Tag != null)
			{
				if (UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
				{
					return;
				}
			}

			int resultButton = 0;
			UserMessages.MessageStrings.Std_Msg(34, ref resultButton,"");

			// Only a Yes answer unlocks tax entry. The menu item is then disabled so the prompt
			// cannot be repeated until the rates are set again.
			if (resultButton == (int)MsgBoxResult.Yes)
			{
				allowCanadaSalesTaxEntry = true;
				Mnu_OverrideSalesTaxAmount.Enabled = false;
			}
		} //Mnu_OverrideSalesTaxAmount_Click

		private void SetPSTLabelsForQuebec(String province)
		{
			//If the location for this record is QUEBEC, change column headings and labels from
			//PST to QST
            if (province.ToUpper() == "QC")
			{
				//Service Invoice Grid
				Grid2.set_TextMatrix(0, (int)InvOth.cIsSubjPSTL, "Subject to QST");
				Grid2.set_TextMatrix(0, (int)InvOth.cPstA, "QST Amount");

				//Summary Panel on right side of the form
                Text1[(int)Txt.SubjectToPst].UpdateDynamicLabel("QST Taxable", Text1[(int)Txt.SubjectToPst].ForeColor);
                Text1[(int)Txt.PstAmount].UpdateDynamicLabel("QST", Text1[(int)Txt.PstAmount].ForeColor);

			}
                else
			{
				//Service Invoice Grid
				Grid2.set_TextMatrix(0, (int)InvOth.cIsSubjPSTL, "Subject to PST");
				Grid2.set_TextMatrix(0, (int)InvOth.cPstA, "PST Amount");

				//Summary Panel on right side of the form
                Text1[(int)Txt.SubjectToPst].UpdateDynamicLabel("PST Taxable", Text1[(int)Txt.SubjectToPst].ForeColor);
                Text1[(int)Txt.PstAmount].UpdateDynamicLabel("PST", Text1[(int)Txt.PstAmount].ForeColor);
			}
			
		}
		private void Mnu_ViewRecordHistory_Click(Object sender, System.EventArgs e)
		{
			decimal recNum = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text);
            List<UIManagement.AuditRecord> auditRecords = UIManagement.RecordHistory.GetCompleteHistoryForRecord(DataAccess.DataDefs.Srvinv.Table, recNum);

			//Add history records for any child tables.
			var childTables = DataAccess.DataDefs.GetChildTables(DataAccess.DataDefs.Srvinv.Table);
			foreach (string childTable in childTables)
			{
				auditRecords.AddRange(UIManagement.RecordHistory.GetCompleteHistoryForRecord(childTable, recNum));
			}

			UIManagement.RecordHistory.DisplayRecordHistory(
				new SortableBindingList<UIManagement.AuditRecord>(auditRecords), 
				"History for " + this.Text + " " + Text1[(int)Txt.RecordNumber].Text, this);
		}

		private void Mnu_ViewFieldHistory_Click(Object sender, System.EventArgs e)
		{
			if (Mnu_ViewFieldHistory.Checked == true) // turning on
			{
				// History and security views cannot both be on, so security is switched off first.
				if (IsShowingSecurity)
				{
					Mnu_ViewSecurity.PerformClick();
				}

				if (IsRecordChanged() != 0)
				{
                    System.Windows.Forms.DialogResult dlgResult = (System.Windows.Forms.DialogResult) Messaging.MBMessageBox.mbMsgBox(UIManagement.RecordHistory.UnsavedChangesMessageText, 3);
					if (dlgResult == System.Windows.Forms.DialogResult.Yes)
					{
                        decimal recordNumber = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text);
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						// The save may reset the menu check, so it is put back on before the
						// record is shown again.
						Mnu_ViewFieldHistory.Checked = true;
						using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, recordNumber);
						}
					}
					else if (dlgResult == System.Windows.Forms.DialogResult.No)
					{
						using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text));
						}
					}
					else
					{
						// Cancel leaves the mode off and shows no indicators.
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				else if (sortedEditableGridWithLineNum)
				{
                    System.Windows.Forms.DialogResult dlgResult = (System.Windows.Forms.DialogResult)Messaging.MBMessageBox.mbMsgBox(UIManagement.RecordHistory.GridSortedMessageText, 4);
					if (dlgResult == System.Windows.Forms.DialogResult.Yes)
					{
                        decimal recordNumber = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text);

						using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, recordNumber);
						}
					}
					else if (dlgResult == System.Windows.Forms.DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}

				IsShowingFieldHistory = true;
				SetFieldHistoryIndicators();

				_udfMan.IsShowingFieldHistory = true;

				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = true;
					customFields.SetFieldHistoryIndicators();
				}
			}
			else
			{
				IsShowingFieldHistory = false;

				_udfMan.IsShowingFieldHistory = false;

				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = false;
				}

				using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text));
				}
			}
		}

		// This puts up indicators that say, "hey, look at the history for this when there is history data"
		private void SetFieldHistoryIndicators()
		{
			// Redraw stays off while the indicators are set so the grids repaint once. Both are
			// turned back on at the end of the method.
			Grid1.Redraw = false;
			Grid2.Redraw = false;
			if (IsShowingFieldHistory)
			{
				decimal recordNumber = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text);

				//Header
				DateTime parentRecordCreationTime;
                headerHistories = UIManagement.RecordHistory.GetFieldChangesForRecord(ZalriRix.DataAccess.DataDefs.Srvinv.Table, recordNumber, out parentRecordCreationTime);

				_udfMan.ParentRecordCreationTime = parentRecordCreationTime;
                
				//Service schedule grid 
                scheduleGridHistories = UIManagement.RecordHistory.GetFieldChangesForChildRecords(ZalriRix.DataAccess.DataDefs.Srvsch.Table, recordNumber, parentRecordCreationTime.AddMinutes(1));

				//Service Invoice Grid
                invoiceGridHistories = UIManagement.RecordHistory.GetFieldChangesForChildRecords(ZalriRix.DataAccess.DataDefs.Srvlin.Table, recordNumber, parentRecordCreationTime.AddMinutes(1));

				var dataGridHistories = new Dictionary<UIManagement.MBGrid, List<UIManagement.FieldChange>>();
				dataGridHistories.Add(Grid1, scheduleGridHistories);
				dataGridHistories.Add(Grid2, invoiceGridHistories);

                var hasCustomFieldHistory = new Dictionary<string, string>();
				UIManagement.FormManager.SetHistoryFlagForControls(this, headerHistories, dataGridHistories, hasCustomFieldHistory);
			}
			else
			{
				scheduleGridHistories = new List<UIManagement.FieldChange>();
				invoiceGridHistories = new List<UIManagement.FieldChange>();
				UIManagement.FormManager.ClearHistoryIndicatorsForControls(this);
			}
			Grid1.Redraw = true;
			Grid2.Redraw = true;
		}

        private void Frm11_2_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
			//If we're showing the history then we might need to disable key entry.  An exception is
			//for key entry on the header

            if (IsShowingFieldHistory && this.ActiveControl != Text1[(int) Txt.RecordNumber] && KeyAscii != (int) Keys.F12)
		    {
                if(showMessage)
                {
                    var response = Messaging.MBMessageBox.mbMsgBox(UIManagement.RecordHistory.InViewHistoryModeReminderMessageText, (int)MessageBoxButtons.YesNo); //View History/Normal
                    if (response == (int)DialogResult.Yes)
                    {
                        Mnu_ViewFieldHistory.PerformClick();
                    }
                }
		        return true;
		    }

			//If we're showing the security then we might need to disable key entry.  An exception is
			//for key entry on the header.

            if (IsShowingSecurity && this.ActiveControl != Text1[(int) Txt.RecordNumber] && KeyAscii != (int) Keys.F7)
			{
			    if(showMessage)
			    {
			        var response = Messaging.MBMessageBox.mbMsgBox(
			            "Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int) MessageBoxButtons.YesNo); //View History/Normal
			        if (response == (int) DialogResult.Yes)
			        {
			            Mnu_ViewSecurity.PerformClick();
			        }
			    }
			    return true;
			}

		    return false;
        }



		private void Mnu_ViewClientAlert_Click(Object eventSender, System.EventArgs e)
		{
            AlertNotes.SetText(clientAlertNotes);
		}

		private void RefreshCustomFields()
		{
			// Custom fields are loaded once. After that, only the parent record number is updated.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text));
			}

			if (_udfMan.UDFData.Count > 0)
			{
				_udfMan.UpdateParentRecord(StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text));
			}
		}

		//Handles when Client Notes frm has been exited. Makes sure the txtClientNote
		//on the main frm is cleared and sets the focus back to cboType
		private void _Text1_4_TextChanged(Object eventSender, System.EventArgs eventArgs)
		{
            if (string.IsNullOrEmpty(Text1[(int)Txt.Note].Text))
			{
				AlertNotes.Visible = false;
			}
		}

        private void AlertNotes_VisibleChanged(object sender, EventArgs e)
        {
            //If we are trying to close the control, set the focus
            if (!AlertNotes.Visible)
            {
                UIManagement.FormManager.Frm_Set_Fcs(Text1[(int)Txt.Type]);
            }
        }

		private int IsRecordChanged()
		{
			if (Changes != 0 || _udfMan.Changes)
			{
				// -1 stands for "changed" in the VB True style. Callers only compare the result
				// with 0.
				return -1;
			}
			else
			{
				return 0;
			}
		}
		private void Mnu_ViewEmailHistory_Click(Object eventSender, System.EventArgs e)
		{
			if (((ToolStripMenuItem) eventSender).Tag != null)
			{
				if (UIManagement.FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
				{
					return;
				}
			}

            GlobalConstants.DlgTxt = 
                "Select " + 
                "srvhst.lstdte," +
                "srvhst.method," +
                "srvhst.sntfrm," +
                "srvhst.sentto," +
                "srvhst.sentcc," +
                "srvhst.sntbcc," +
                "srvhst.status" +
                " From " +
                 "srvhst" + 
                " Where " +
                 "srvhst.Recnum = " + StringUtilities.MBString.Str_Num_Val(Text1[(int) Txt.RecordNumber].Text).ToString() +
                " Order By " +
                "srvhst.lstdte DESC";

            GlobalConstants.DlgTtl = "Document Sent History for Service Record# " + StringUtilities.MBString.Str_Num_Val(Text1[(int) Txt.RecordNumber].Text).ToString();
			GlobalConstants.DlgEdt = 0;
			UIManagement.FormManager.Frm_Shw_Frm(null, (int)FormShowConstants.Modal, "GridForm");
		}



		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			//Check for ENTER key press in notes field
			focusOnImportantNotes = this.ActiveControl == ImportantNotes || this.ActiveControl == AlertNotes;
            if (AlertNotes.Visible || ImportantNotes.Visible)
			{
				// Return or Escape closes both note popups and is consumed, so it does not reach
				// the focused control.
				if (keyData == Keys.Return || keyData == Keys.Escape)
				{
                    AlertNotes.Visible = false;
                    ImportantNotes.Visible = false;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			{
				if (m.Msg == WM_PARENTNOTIFY)
				{
					if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
					{
						// When the custom-fields window is active, a first click on this form's
						// toolbar or menu would only activate the form. The click is replayed so
						// it also acts on the button or item.
						if (Form.ActiveForm != this)
						{
							System.Drawing.Point clickPoint = Cursor.Position;
							System.Drawing.Point mousePoint = this.PointToClient(clickPoint);
							Control childAtTopLevel = this.GetChildAtPoint(mousePoint);
							if (childAtTopLevel is MBToolBar)
							{
								MBToolBar toolBar = childAtTopLevel as MBToolBar;
								mousePoint = toolBar.PointToClient(clickPoint);
								foreach (object control in toolBar.toolStrip_CommandButtons.Items)
								{
									if (control is ToolStripButton)
									{
										ToolStripButton item = control as ToolStripButton;
										System.Drawing.Rectangle itemBounds = new System.Drawing.Rectangle(item.Bounds.X + toolBar.toolStrip_CommandButtons.Left, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
										if (item != null)
										{
											if (itemBounds.Contains(mousePoint))
											{
												// left button down and up
												mouse_event(6u, (uint)mousePoint.X, (uint)mousePoint.Y, 0, 0);
												return;
											}
										}
									}
								}

								foreach (object control in toolBar.toolStrip_DataControl.Items)
								{
									if (control is ToolStripButton)
									{
										ToolStripButton item = control as ToolStripButton;
										if (item.Bounds.Contains(mousePoint))
										{
											// left button down and up
											mouse_event(6u, (uint)mousePoint.X, (uint)mousePoint.Y, 0, 0);
											return;
										}
									}
								}
							}
							else if (childAtTopLevel is MenuStrip)
							{
								MenuStrip menu = childAtTopLevel as MenuStrip;
								mousePoint = menu.PointToClient(clickPoint);
								foreach (object control in menu.Items)
								{
									if (control is ToolStripMenuItem)
									{
										ToolStripMenuItem item = control as ToolStripMenuItem;
										if (item.Bounds.Contains(mousePoint))
										{
											if (item.HasDropDownItems)
											{
												item.ShowDropDown();
											}
											else
											{
												item.PerformClick();
											}
											return;
										}
									}
								}
							}
						}
					}
				}
			}

			base.WndProc(ref m);

			// This flag is cleared after every message is handled, so it only suppresses for the
			// message being processed.
			skipBtnCmd = false;
		}

		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int j = 0; j < menuItem.DropDownItems.Count; j++)
			{
				if (menuItem.DropDownItems[j] is ToolStripSeparator)
					continue;

				if (menuItem.DropDownItems[j] is ToolStripMenuItem)
				{
					// The walk recurses into submenus. A drop-down gets one KeyDown subscription,
					// however many tagged leaf items it holds, and RemoveMenuItemHandlers walks
					// the same tree to remove it.
					if (((ToolStripDropDownItem)(menuItem.DropDownItems[j])).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)(menuItem.DropDownItems[j]));
					}
					else
					{
						if (menuItem.DropDownItems[j].Tag != null)
						{
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
							menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int j = 0; j < menuItem.DropDownItems.Count; j++)
			{
				if (menuItem.DropDownItems[j] is ToolStripSeparator)
					continue;

				if (menuItem.DropDownItems[j] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)(menuItem.DropDownItems[j])).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)(menuItem.DropDownItems[j]));
					}
					else
					{
						if (menuItem.DropDownItems[j].Tag != null)
						{
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			// F7 on an open drop-down sets security for that menu and refreshes its indicator
			// while security is shown.
			if (e.KeyCode == Keys.F7)
			{
				var dropDownMenu = (ToolStripDropDownMenu)sender;
        		UIManagement.FormManager.SetOptionSecurity(dropDownMenu);

				if (IsShowingSecurity)
				{
					UIManagement.FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenu);
				}
			}
		}

		private void Mnu_ViewSecurity_Click(System.Object sender, EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked == true) // turning on
			{
				if (IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}

				if (IsRecordChanged() != 0)
				{
                    decimal recordNumber = StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text);
					// 8226 is the bullet character used in the message list.
					char bullet = Convert.ToChar(8226);
					string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?" +
						"\n\n   " + bullet + " Click Yes to save your changes." +
						"\n   " + bullet + " Click No to discard your changes." +
						"\n   " + bullet + " Click Cancel to return to the record without viewing security.";

                    System.Windows.Forms.DialogResult dlgResult = (System.Windows.Forms.DialogResult) Messaging.MBMessageBox.mbMsgBox(message, 3);
                    if (dlgResult == System.Windows.Forms.DialogResult.Yes)
					{
						Mnu_Save.PerformClick();

						// A save that failed or left changes behind cancels security view, so
						// unsaved edits are not lost.
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}
						else
						{
							using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
							{
								Dsp_Rcd(connection, recordNumber);
							}
						}
					}
					else if (dlgResult == System.Windows.Forms.DialogResult.No)
					{
						using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							// A new record that was never saved has no row to reload, so the form
							// starts a new record after discarding.
							if (DataAccess.MiddleMan.RecordExists(connection, ThsFle, recordNumber.ToString(), "recnum"))
							{
								Dsp_Rcd(connection, recordNumber);
							}
							else
							{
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

				IsShowingSecurity = true;
				UIManagement.FormManager.SetSecurityIndicators(this, MainMenu1);

				_udfMan.IsShowingSecurity = true;

				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = true;
					customFields.SetSecurityIndicators();
				}
			}
			else //turning off
			{
				IsShowingSecurity = false;
				UIManagement.FormManager.ClearSecurityIndicators(this, MainMenu1);

				_udfMan.IsShowingSecurity = false;

				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingSecurity = false;
					customFields.ClearSecurityIndicators();
				}

				// An enabled record number field means no record is loaded, so the form starts a
				// new record instead of reloading one.
				if (Text1[(int)Txt.RecordNumber].Enabled)
				{
					//Record number is blank.  For some reason the command to simulate CTRL-N doesn't work when security is being viewed, so call Mnu_New function
					Mnu_New.PerformClick();
				}
				else
				{
					using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(connection, StringUtilities.MBString.Str_Num_Val(Text1[(int)Txt.RecordNumber].Text));
					}
				}
			}
		}

		/// <summary>
		/// Try to use org prd period to set posting fields.
		/// </summary>
		private void SetPeriodFromDate(NorveTor.SQL.Connection connection, bool clearedPostingFields)
        {
            bool updatePostingFields = UIManagement.FormManager.SetPostingPeriodFromDate(connection, mbToolBar1,
                Text1[(int)Txt.Date].Text);

            // The posting fields are only filled when the period changed and the caller has not
            // just cleared them.
            if (updatePostingFields && !clearedPostingFields)
            {
                UIManagement.FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[(int)Txt.RecordPeriod],
                    Text1[(int)Txt.RecordYear], Text1[(int)Txt.RecordYearAlt]);
                Text1[(int)Txt.PostingDate].Text = Text1[(int)Txt.RecordYearAlt].Text;
            }
		}

        private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection, bool clearedPostingFields)
        {
            // The company default only applies when the option to set the period from the date is
            // on.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(BusinessLogic.LedgerProps.DefaultPeriod,
                    BusinessLogic.PeriodHelper.GetCurrentFiscalYear(connection));

                if (!clearedPostingFields)
                {
                    UIManagement.FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[(int)Txt.RecordPeriod],
                        Text1[(int)Txt.RecordYear], Text1[(int)Txt.RecordYearAlt]);
                    Text1[(int)Txt.PostingDate].Text = Text1[(int)Txt.RecordYearAlt].Text;
                }
            }
		}
    }
}
