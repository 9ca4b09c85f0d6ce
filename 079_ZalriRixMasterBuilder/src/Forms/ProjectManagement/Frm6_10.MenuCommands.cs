/*
 * Event handlers for the job proposal form: the phase recap grid, the grid pop-up menu, saving,
 * recall and printing, copying current values into the original columns, and key, focus,
 * drag-and-drop and attachment events. Handlers pass parameters to other screens by setting
 * GlobalConstants fields (Dlg*, Wnd*, Rpt*, PrtRecNum) just before calling FormManager.Frm_Shw_Frm
 * or a GridManager routine, so those assignments must come first. The shared Changes flag and
 * IsRecordChanged() track unsaved edits. cmbPhase is disabled whenever a handler sees a pending
 * change and is re-enabled only after a successful save. Handlers that read data open their own
 * connection in a using block instead of holding one on the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIControls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.SpsWrapper;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	#region Form
	internal partial class Frm6_10:VbxForm
	{
		#region User Code
        public void Mnu_PhaseRecap_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // A tagged menu item whose tag is restricted by FormActionRestrictedSecurity ends the
            // handler before any query runs; an untagged item skips the check.
            if (((ToolStripMenuItem) eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // totGross and totAvgCst hold the two ratio columns of the totals row. intTot1 to
                // intTot4 accumulate the four per-phase sums across all phases.
                decimal totGross = 0;
                decimal totAvgCst = 0;

                var stringBuilder = new System.Text.StringBuilder();
                // Appending an empty string leaves the builder empty, so the totals row further
                // down is only added when at least one phase row was written.
                stringBuilder.Append(string.Empty);

                var curDesc = string.Empty;
                var sAvgStr = string.Empty;
                var sUniPrcOrg = string.Empty;

                decimal grossOrg = 0;
                decimal uniPrcOrg = 0;
                decimal sumGross = 0;
                decimal gntIttOrg = 0;
                decimal avgCst = 0;
                decimal grossTot = 0;
                decimal intTot1 = 0;
                decimal intTot2 = 0;
                decimal intTot3 = 0;
                decimal intTot4 = 0;
                var sql = string.Empty;
                var phsList = new List<string>();

                var recNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text).ToString();

                // Get a list of all phases found in unprln table
                sql = "Select phsnum From Unprln Where RecNum = " + recNum + " And biditm > 0 order by unprln.phsnum";

                // Read the unprln table looking for items to add to PHASE recap (grid)
                var tempDataTable = connection.ReadData(sql);
                List<string> fieldData = tempDataTable.GetFieldData();

                if (fieldData.Count > 0)
                {
                    // The phase list built from the first query drives one detail query per phase.
                    phsList = CreateList(fieldData);

                    foreach (var ph in phsList)
                    {
                        sql = "Select phsnum,numunt,ttlcst,untorg,ttlorg From Unprln Where RecNum = " + recNum + " And PhsNum = " + MBString.Str_Num_Val(ph).ToString();
                        string[] xx = new string[6];

                        var tempDataTable1 = connection.ReadData(sql);
                        List<string> fieldData1 = tempDataTable1.GetFieldData();

                        // Every per-phase accumulator is reset here so that values from the
                        // previous phase do not carry into this row.
                        sumGross = 0;
                        avgCst = 0;
                        gntIttOrg = 0;
                        uniPrcOrg = 0;
                        grossOrg = 0;
                        grossTot = 0;

                        // Each returned row is split into an array, and positions 2 to 5 are added
                        // into the four phase sums.
                        foreach (var s in fieldData1)
                        {
                            xx = MBString.ConvertToStringArray(s);
                            sumGross = sumGross + MBString.Str_Num_Val(xx[2]);
                            gntIttOrg = gntIttOrg + MBString.Str_Num_Val(xx[3]);
                            grossOrg = grossOrg + MBString.Str_Num_Val(xx[4]);
                            grossTot = grossTot + MBString.Str_Num_Val(xx[5]);
                        }

                        // The phase sums are added to the grand totals before the ratios are
                        // taken, so the totals row uses summed values rather than an average of
                        // per-phase ratios.
                        intTot1 = intTot1 + sumGross;
                        intTot2 = intTot2 + gntIttOrg;
                        intTot3 = intTot3 + grossOrg;
                        intTot4 = intTot4 + grossTot;

                        // The guard leaves avgCst at 0 when the summed quantity is zero or
                        // negative, avoiding a division by zero; for example, sums of 10 and 250
                        // give 25.0000.
                        if (sumGross > 0)
                        {
                            avgCst = gntIttOrg / sumGross;
                        }

                        sAvgStr = avgCst.ToString(formatDec4);

                        // The same guard applies here: with grossOrg at 0 the unit value stays 0
                        // instead of dividing by zero.
                        if (grossOrg > 0)
                        {
                            uniPrcOrg = grossTot / grossOrg;
                        }

                        sUniPrcOrg = uniPrcOrg.ToString(formatDec4);

                        // A non-zero phase is labelled with its name read from jobphs for this
                        // job. Phase 0 has no jobphs lookup and is shown as "0 - None".
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(ph) != 0)
                        {
                            var where = new Dictionary<string, string>();
                            where.Add("phsnum", ph);
                            where.Add("recnum", recNum);
                            curDesc = MiddleMan.GetField(connection, "jobphs", "phsnme", where);
                            stringBuilder.Append(ph + " - " + curDesc + "\t");//to be used in Grid
                        }
                        else
                        {
                            stringBuilder.Append("0 - None" + "\t");
                        }

                        // The fields of a phase row are tab-separated and the row ends with a
                        // carriage return, which is the row format the grid dialog reads from
                        // DlgDta.
                        stringBuilder.Append(sumGross.ToString(formatDec4) + "\t");
                        stringBuilder.Append(sAvgStr + "\t");
                        stringBuilder.Append(gntIttOrg.ToString(formatDec2) + "\t");
                        stringBuilder.Append(grossOrg.ToString(formatDec4) + "\t");
                        stringBuilder.Append(sUniPrcOrg + "\t");
                        stringBuilder.Append(grossTot.ToString(formatDec4) + "\r");
                    }
                }
                if (stringBuilder.ToString() != "")
                {
                    if (intTot1 > 0)
                    {
                        // The totals row ratios are computed from the grand totals and use the
                        // same positive-divisor guards as the phase rows.
                        totAvgCst = intTot2 / intTot1;
                    }

                    if (intTot3 > 0)
                    {
                        totGross = intTot4 / intTot3;
                    }

                    // The leading tab leaves the phase column of the totals row blank.
                    stringBuilder.Append("\t");
                    stringBuilder.Append(intTot1.ToString(formatDec4) + "\t");
                    stringBuilder.Append(totAvgCst.ToString(formatDec4) + "\t");
                    stringBuilder.Append(intTot2.ToString(formatDec2) + "\t");
                    stringBuilder.Append(intTot3.ToString(formatDec4) + "\t");
                    stringBuilder.Append(totGross.ToString(formatDec4) + "\t");
                    stringBuilder.Append(intTot4.ToString(formatDec2) + "\r");
                }

                // These dialog globals must be set before the grid form is shown, because that
                // form reads its data, title and column layout from them.
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgDta = stringBuilder.ToString();
                GlobalConstants.DlgTtl = "Phase Recap";
                GlobalConstants.DlgFmt = "Row   |<Phase           |>Quantity    |>Unit Price   |>Total Price  |>Orig Quantity  |>Orig Unit Price |>Orig Total Price ";
                GlobalConstants.DlgTxt = "";
                GlobalConstants.AllowGridSortOnGroupedGrid = true;
                // The carriage-return count is reduced by one, so the totals row that ends DlgDta
                // is left out of the rows counted before grouping.
                GlobalConstants.RowCountBeforeGroup = MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }

		public void Mnu_Pop_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Grid1.Refresh();
				GlobalConstants.WndSql = "";
				GlobalConstants.WndSrc = 0;
				// The position of the clicked item within the Mnu_Pop array picks the action.
				// Positions without their own case, including a sender not found in the array,
				// fall to default.
				switch (Array.IndexOf(Mnu_Pop, eventSender))
				{

					case 0 :  //Edit Grid
						// When column 1 is being edited, the lookup window is limited to the
						// current job's records through WndSql and WndSrc. Job number 0 stops the
						// edit and returns focus to the job field.
						if (Grid1.Col == 1)
						{
							GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text).ToString();
							if (GlobalConstants.JobAct == "0")
							{
								MBMessageBox.mbMsgBox("You need to first select a job");
								FormManager.Frm_Set_Fcs(Text1[MasterIndices.Form6_10.JobNumber]);
								return;
							}
							GlobalConstants.WndSql = "recnum = " + GlobalConstants.JobAct;
							GlobalConstants.WndSrc = 1;
						}
						GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
						break;
					case 1 :  //Duplicate Grid Line
						// Duplicating a line sends the F6 key to the grid instead of calling a
						// GridManager routine directly.
						SendKeys.Send("{F6}");
						break;
					case 2 :  //Pick List
						Pick_List(connection);
						break;
					// These four positions run the same grid action as default, then also
					// recompute the displayed totals through Dsp_Ttl.
					case 4 : 
					case 6 : 
					case 9 : 
					case 10 : 
						GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
						EntDta = Grid1.CtlText;
						Dsp_Ttl(connection);
						break;
					default:
						GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
						EntDta = Grid1.CtlText;
						break;
				}

				// After any pop-up action, a pending change locks the phase selector until the
				// record is saved.
				if (IsRecordChanged() != 0)
				{
					cmbPhase.Enabled = false;
				}
				GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
			}
		}

        /// <summary>
        /// Adds to biditm every bid item number that appears in the grid but not yet for this job.
        /// It runs inside the save transaction, so these inserts commit only together with the rest
        /// of the save.
        /// </summary>
        private void AddMissingBidItems(Transaction transaction)
        {
            var recNum = MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text).ToString();

            Dictionary<decimal, string> bidItemList = GetBidItems();
            // Refreshes the form-level jobBidItems with the job's current bid items, which the
            // containment test below checks against.
            jobBidItems = GetJobData(transaction, "Select itmnum, itmnme from biditm where recnum = " + recNum);

            // New bid item rows are linked to the job's actrec record through its _idnum, stored
            // in each child's _idref.
            var actRecordIdnum = MiddleMan.GetField(transaction, "actrec", "_idnum", recNum, "recnum");

            foreach (KeyValuePair<decimal, string> bidItem in bidItemList)
            {
                if (!jobBidItems.ContainsKey(bidItem.Key))
                {
                    var childData = new List<RecordDataInfo>();
                    childData.Add(new RecordDataInfo("_idref", actRecordIdnum));
                    childData.Add(new RecordDataInfo("recnum", recNum));
                    childData.Add(new RecordDataInfo("itmnum", bidItem.Key.ToString()));
                    childData.Add(new RecordDataInfo("itmnme", bidItem.Value));
                    // Items created this way are always stored with item type 1.
                    childData.Add(new RecordDataInfo("itmtyp", "1")); // indicates a Regular Item

                    MiddleMan.AddNewChildRecord(transaction, "biditm", childData);
                }
            }
        }

        /// <summary>
        /// Builds a map from the item number and name parsed out of column 1 of each grid row, from
        /// row 1 to the row given by Fnd_Lst. When two rows parse to the same number, the first
        /// row's name is kept and later ones are ignored.
        /// </summary>
        private Dictionary<decimal, string> GetBidItems()
        {
            decimal itemNumber = 0.0m;
            string itemDescription = string.Empty;
            Dictionary<decimal, string> bidItems = new Dictionary<decimal, string>();

            for (var row = 1; row <= GridManager.Fnd_Lst(Grid1); row++)
            {
                ParseNumberAndName(Grid1.get_TextMatrix(row, 1), out itemNumber, out itemDescription);

                if (!bidItems.ContainsKey(itemNumber))
                {
                    bidItems.Add(itemNumber, itemDescription);
                }
            }

            return bidItems;
        }

		public void Mnu_Print_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// A prompt result of 2 cancels printing. A result of 6 saves first and stops if the
			// record is still changed afterwards. Any other result prints without saving.
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2 : 
					return;
				case 6 : 
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}
			// The report is selected by the menu numbers 6, 10, 0 and filtered to this job through
			// PrtRecNum.
			GlobalConstants.PrtRecNum = "actrec.recnum," + Text1[MasterIndices.Form6_10.JobNumber].Text;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 10;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, 0);
		}

		public void Mnu_Recall_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// This uses the same unsaved-changes prompt as printing, so a failed save never
			// discards edits by loading another record.
			var result = FormManager.Frm_Ext_Msg(IsRecordChanged());
			switch (result)
			{
				case 2 : 
					return;
				case 6 : 
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Frm_Lst_Rcd takes LstRcd by reference and gives the record number that Dsp_Rcd
				// loads.
				Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}

		public void Mnu_Save_Click(Object eventSender, System.EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				var recIdent = string.Empty;
				var ttlPhs = string.Empty;
				var numData = string.Empty;
				var numStr = string.Empty;

				//Check the security
				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{
					return;
				}

				//Check to see if the form has changed since the last save
				if (IsRecordChanged() == -1)
				{
					numStr = MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text).ToString();

					if (numStr == "0")
					{
						MBMessageBox.mbMsgBox("Unable to save the proposal. The Job number you entered is not valid.");
						return;
					}

					// An existing untprp record for this job cannot be saved again while Check1[1]
					// is checked and LckEdt is 1; message 32 is shown instead.
					if (MiddleMan.RecordExists(connection, "untprp", numStr, "recnum") && Check1[1].CheckState == CheckState.Checked && LckEdt == 1)
					{
						int dummy = 0;
						MessageStrings.Std_Msg(32, ref dummy, string.Empty);
						return;
					}

					// Field validation and grid validation must both pass before the custom fields
					// are checked.
					if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
					{
						return;
					}
					if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
					{
						return;
					}

					//Validate the custom fields
					var missingField = string.Empty;
					// The custom field data is loaded on demand if it has not been populated yet,
					// so the checks below do not pass just because it is empty.
					if (_udfMan.UDFData.Count == 0)
					{
						_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text));
					}

					if (_udfMan.UDFData.Count > 0)
					{
						// If the custom fields panel is open, it is validated in place and focus
						// goes back to this form. Otherwise invalid entries open the custom fields
						// screen and the save stops.
						if (customFields != null && customFields.Visible)
						{
							customFields.Focus();
							if (FormManager.Frm_Vfy_Txt(customFields, MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text)) == 0)
							{
								return;
							}
							this.Focus();
						}
						else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
						{
							Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
							ShowCustomFieldsScreen(false, true);
							return;
						}
					}

					// Missing required custom fields stop the save. Focus goes to the missing
					// field on the open panel, or the custom fields screen is opened with that
					// field marked.
					if (!FormManager.HasUDFRequiredFields(_udfMan, MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text), out missingField))
					{
						if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
						{
							customFields.MissingTableDotField = missingField;
							customFields.Focus();
							customFields.SetFocusToMissingRequiredField();
							return;
						}
						Common.UserDefinedFields.DefInstance.MissingTableDotField = missingField;
						ShowCustomFieldsScreen(false, true);
						return;
					}

					//*****************************************
					//* Store the Modified By and Date Modified
					//*****************************************
					Text1[MasterIndices.Form6_10.ModifiedDate].Text = MBDate.CurDte();
					Text1[MasterIndices.Form6_10.ModifiedBy].Text = GlobalConstants.CurUsr;

					try
					{
						using (Transaction transaction = connection.BeginTransaction())
						{
                            // Missing bid items are inserted first, so the item numbers that the
                            // grid lines use exist for the job within the same transaction.
                            AddMissingBidItems(transaction);

							recIdent = string.Empty;
							//Save to the UNTPRP
							DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, "untprp", this, ttlPhs, out recIdent);
							Dsp_Ttl(transaction);

							//Save to the UNPRLN
							numData = MBString.Str_Num_Val(cmbPhase.Text).ToString();
                            var insertTable = new Dictionary<string, string>();
                            insertTable.Add("_idref", recIdent);
                            insertTable.Add("recnum", numStr.ToString());
                            insertTable.Add("phsnum", numData);
                            // Every grid line is saved to unprln with the header reference, the
                            // job number and the phase number parsed from cmbPhase.
                            DBFunctions.SaveGrid(transaction, "unprln", Grid1, insertTable);

                            //******************************************
                            //* Update attachment records
                            //******************************************
                            _dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text), MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text));
							_dropMan.Save(transaction);
                            _udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text));
							_udfMan.Save(transaction, recIdent);
							// Nothing is committed until attachments and custom fields have also
							// been saved. A failure before this point leaves the commit unrun.
							transaction.Commit();
						}
					}
					catch (SQLException ex)
					{
						Sage.Diagnostics.Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						return;
					}

					// Only a committed save clears the change flags, disables the import menus and
					// unlocks the phase selector.
					Changes = 0;
					_udfMan.Changes = false;

					Mnu_Import.Enabled = false;
					Mnu_ImpProposal.Enabled = false;
					cmbPhase.Enabled = true;
				}
			}
		}

        public void Mnu_SetProposal_Click(Object eventSender, System.EventArgs eventArgs)
        {
            if (((ToolStripMenuItem) eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }
            
            var original = 0;
            var gridRows = 0;
            
            gridRows = GridManager.Fnd_Lst(Grid1);
            
            // Any row with a value already in column 12 means the original values have been set
            // before, and the user must confirm overwriting them.
            for (var i = 1; i <= gridRows; i++)
			{
				if (Grid1.get_TextMatrix(i, 12) != "")
				{
					original = -1;
				}
			}
            
            // The value 36 is passed as the message box style, and only an mbYes answer continues.
            if (original == -1 && MBMessageBox.mbMsgBox("The original proposal has already been set for this job and phase.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
			{
				return;
			}
            
            // For each row, column 7 is copied to 12, column 6 to 11 and column 5 to 10,
            // overwriting any earlier original values.
            for (var row = 1; row <= gridRows; row++)
			{
				Grid1.set_TextMatrix(row, 12, Grid1.get_TextMatrix(row, 7));
				Grid1.set_TextMatrix(row, 11, Grid1.get_TextMatrix(row, 6));
				Grid1.set_TextMatrix(row, 10, Grid1.get_TextMatrix(row, 5));
			}

			// Changes is set to -1 just before the test, so the phase selector is always disabled
			// here.
			Changes = -1;
            
			if (Changes != 0)
			{
				cmbPhase.Enabled = false;
			}

			FormManager.Frm_Set_Fcs(Grid1);
		}
		
        void Mnu_SavePrint_Click(System.Object sender, System.EventArgs e)
		{
			if (IsRecordChanged() != 0)
			{
				// The save runs through the menu item's PerformClick; if the record is still
				// changed afterwards, the save failed or was refused and nothing is printed.
				Mnu_Save.PerformClick();
				if (IsRecordChanged() != 0)
				{
					return;
				}

                GlobalConstants.PrtRecNum = "actrec.recnum," + Text1[MasterIndices.Form6_10.JobNumber].Text;
				GlobalConstants.RptMn1 = 6;
				GlobalConstants.RptMn2 = 10;
				GlobalConstants.RptMn3 = 0;
				// The report form is shown with the modality taken from this form's Modal value.
				FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
			}
			else
			{
				// With nothing to save, the print menu handles the request on its own.
				Mnu_Print.PerformClick();
			}
		}

		public void Mnu_Undo_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// Undo inside the grid cell editor goes to Grd_Ctl; anywhere else the standard Ctrl+Z
			// keystroke is sent.
			if (ActiveControl.Name.ToUpper() == "TEXT2")
			{
				GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
				return;
			}
			SendKeys.Send("^Z");
		}

		private void Text1_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			if (IsRecordChanged() != 0)
			{
				cmbPhase.Enabled = false;
			}
		}

		private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			var keyCode = (int)eventArgs.KeyCode;
			// The modifier keys sit in the high word of KeyData, so dividing by 0x10000 gives
			// Shift as 1, Control as 2 and Alt as 4; Ctrl+F5, for example, is 0x20074, which gives
			// 2.
			var shift = (int)eventArgs.KeyData / 0x10000;
			// While field history is shown, every key is swallowed. F12 on a text box that has
			// change history opens that history.
			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var textBox = (VbxTextBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, textBox.DataField, "Unitary Proposal", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}

			// In security display mode, every key except F7 is swallowed.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			// F5 lookup on the job number field is refused while the toolbar's lookup button is
			// disabled.
			if (Array.IndexOf(Text1, eventSender) == MasterIndices.Form6_10.JobNumber && keyCode == (int) Keys.F5 && 
                mbToolBar1.GetDataLookupButtonEnablement() == false)
			{
				MBMessageBox.mbMsgBox("Unable to use Lookup Window when a job is already displayed.");
                return;
			}
			// LstFcs is reset before key handling so that the next Leave event on this field runs
			// its checks.
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], keyCode, shift, ref Changes);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}

			if (IsRecordChanged() != 0)
			{
				cmbPhase.Enabled = false;
			}
		}

		private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			// Frm_Txt_Lng may change or clear the key code. A result of 0 marks the key as handled
			// so it is not typed.
			var keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Txt_Lng(ref Changes, ref keyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (IsRecordChanged() != 0)
			{
				cmbPhase.Enabled = false;
			}
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}

		private void Text1_Leave(Object eventSender, System.EventArgs eventArgs)
		{
			decimal jobNumber = 0;
			var errFlag = 0;

			// A LstFcs of -1 skips this one Leave event and resets it, so the next Leave is
			// processed normally.
			if (LstFcs == -1)
			{
				LstFcs = 0;
				return;
			}
			else if (LstFcs == 0)
			{
				errFlag = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				if(Form.ActiveForm != null)
				{
					// The record is only loaded when this form is the active form and the field
					// left is the non-empty job number field.
					if(Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
						var index = Array.IndexOf(Text1, eventSender);
						if (index == MasterIndices.Form6_10.JobNumber && Text1[MasterIndices.Form6_10.JobNumber].Text != "")
						{
							jobNumber = MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text);
							using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
								Dsp_Rcd(connection, jobNumber);
						}
					}
				}
			}
		}

		private void Text2_TextChanged(Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Tbc(Grid1, Text2);
		}

		private void Text2_Enter(Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			var keyCode = (int)eventArgs.KeyCode;
			// F8 opens the pick list only when the selection is a single cell; every other key
			// goes to Grt_Dwn.
			if (keyCode == (int) Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
			{			
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Pick_List(connection);
				}
			}
			else
			{
				GridManager.Grt_Dwn(Grid1, Text2, keyCode, ref Changes);
			}
		}

		private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				var keyAscii = Convert.ToInt32(eventArgs.KeyChar);
				// Grd_Prt can change the key code; 0 suppresses the character.
				GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref keyAscii);
				if (IsRecordChanged() != 0)
				{
					cmbPhase.Enabled = false;
				}
				if (keyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(keyAscii);
			}
		}

		private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			// Mouse buttons are high-word flags, so dividing by 0x100000 maps Left to 1, Right to
			// 2 and Middle to 4 for Grt_Mse_Dwn.
			var button = (int) eventArgs.Button / 0x100000;
			GridManager.Grt_Mse_Dwn(button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The cell edit is passed to Grid1_LeaveCell only when this form is still active. The
			// editor is hidden in either case.
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				Grid1_LeaveCell(Grid1, eventArgs);
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Pick_List(Connection connection)
		{
			// Nothing happens unless the grid has a pick list. A blank job number stops with a
			// message and moves focus to that field.
			if (Grid1.Picklist)
			{
				GlobalConstants.WndSql = "";
				if (Text1[MasterIndices.Form6_10.JobNumber].Text == "")
				{
					MBMessageBox.mbMsgBox("You need to first select a job");
					FormManager.Frm_Set_Fcs(Text1[MasterIndices.Form6_10.JobNumber]);
					return;
				}
				GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text).ToString();
				// The lookup is limited to this job's biditm rows through WndSql, WndTbl and
				// WndSrc before Imp_Lst imports the chosen items into the grid.
				GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text).ToString();
				GlobalConstants.WndTbl = "biditm";
				GlobalConstants.WndSrc = 1;
				GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1,2,3,4,5", "biditm.itmnum,biditm.itmnme,biditm.itmcde,biditm.itmnme,biditm.untdsc,biditm.bidqty", 0, 5, MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text));
				if (IsRecordChanged() != 0)
				{
					cmbPhase.Enabled = false;
				}
				GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
			}
		}

		/// <summary>
		/// Sets the form's title on the Shown event
		/// </summary>
		private void Frm6_10_Shown(System.Object sender, System.EventArgs e)
		{

            // The title is recomputed from the form's width and font each time the form is shown.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            _udfMan.IsParentMaximized = (WindowState == FormWindowState.Maximized);
            
            if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
            {
                ShowCustomFieldsScreen(true, true);
            }

			// A positive DlgDrl value opens that record straight away. It is then cleared so that
			// a later showing of the form does not load it again.
			if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
			{
				decimal windowNumber = MBString.Str_Num_Val(GlobalConstants.DlgDrl);
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, windowNumber);
				}
				GlobalConstants.DlgDrl = "";
			}
			// The attachment manager is loaded for the current job number, which may be the record
			// just opened above.
			_dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text), ThsFle, MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text), Text1[MasterIndices.Form6_10.JobNumber].Text, "");
		}

        private void Frm6_10_DragEnter(object sender, DragEventArgs e)
        {
            _dropMan.SetEffect(ref e);
        }

        private void Frm6_10_DragDrop(object sender, DragEventArgs e)
        {
            // Dropped files mark the form as changed only when StoreFiles accepts them.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Mnu_Attachments_Click(System.Object sender, System.EventArgs e)
		{
			var isAttachments = false;

			// The attachment manager is pointed at the current job before the attachments window
			// is opened with it.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text), MBString.Str_Num_Val(Text1[MasterIndices.Form6_10.JobNumber].Text), Text1[MasterIndices.Form6_10.JobNumber].Text);
			Common.Attachments.DefInstance.SetDropManager(_dropMan);
			FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);

			// After the window closes, attachment edits mark the form as changed, and the button
			// reflects whether any attachments are still undeleted.
			if (_dropMan.Changes)
			{
				Changes = -1;
			}

			if (_dropMan.HasUndeletedItems())
			{
				isAttachments = true;
			}

			FormManager.Frm_Load_Attachment_Button(isAttachments, this);
		}

        private void Frm6_10_KeyDown(System.Object sender, KeyEventArgs eventArgs)
        {
            // The space key is offered to BlockKeyEntry first. Hotkey processing runs only for
            // keys still unhandled.
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = this.BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, true);
            }
            
            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

		#endregion
	}
	#endregion
}
