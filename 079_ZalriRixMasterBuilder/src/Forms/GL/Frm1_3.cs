/*
 * Shows one ledger transaction in a window and sets which of the window's actions are available
 * for it. Dsp_Rcd first applies a job-level security check. It then loads the header through
 * DBFunctions.Dbs_Dsp_Rcd and the lines from lgtnln into Grid1, and fills the totals. After that
 * it enables or disables menu items and toolbar buttons according to the transaction type, status
 * and the user's rights. ConfigureToolBar connects the toolbar buttons to Btn_Cmd_Click, which
 * sends each click to the matching menu handler, so toolbar and menu share one code path. The
 * fields at the end of the class hold the state these methods share: the change counter, the
 * permission flags and the transaction objects used when posted records are edited.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using SageBusinessObjects = ZalriRix.BusinessObjects;

using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_3
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		private System.ComponentModel.IContainer components;

		#region Vb6 form definition
		#region Default instance
		private static Frm1_3 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;
		#endregion
		public System.Windows.Forms.ToolTip ToolTip1;
		#endregion
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveTmpl;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Template;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Source;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_JobCost;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Equipment;
		public System.Windows.Forms.ToolStripSeparator Mnu_CostsSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_EqpRev;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Costs;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public VbxTextBox Text2;
		public MBGrid Grid1;
		public VbxCheckBox Check1;
		public VbxCheckBox Reverse;
		public VbxComboBox Combo1;

		public VbxPanel Frame_Total;
		public StatusStrip StatusBar1;
		private ToolStripMenuItem Mnu_Attachments;
		public VbxCheckBox chkCardActive;
		public VbxCheckBox chkCardCleared;
		private ToolStripMenuItem Mnu_ViewRelatedRecords;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public MBToolBar mbToolBar1;
		private ToolStripMenuItem Mnu_ViewElectronicReceipt;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		public VbxComboBox Combo2;
		private ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private ToolStripMenuItem Mnu_ViewSummaryPayrollPostingLog;


		#region Window controls
		/// <summary>
		/// Refreshes the two total labels from Grid1: Label2[0] shows the sum of grid column 4 and
		/// Label2[1] the sum of column 5, each passed through MBString.Str_Fmt_Num with a second
		/// argument of 0. Call it whenever the grid's amounts may have changed, such as after a
		/// load or before printing.
		/// </summary>
		private void Dsp_Ttl()
		{
			Label2[0].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 4), 0);
			Label2[1].Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 5), 0);
		}
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem Mnu_ViewSecurity;
		public AlertNotes ImportantNotes;

		/// <summary>
		/// Loads record RcdNum into the window and then sets the enabled state of the menus and
		/// buttons for it. DBFunctions.Dbs_Dsp_Rcd decides the path: -1 means the record was read,
		/// so its lines are loaded; 0 means a new record, so the history lists are reset; any other
		/// value clears the changes and calls New_Rcd. After that branch, two switches on the
		/// transaction type in Text1[9] set the source and delete actions. A status lookup then
		/// sets the status combo, and a last check can offer to repair double-expensed payroll
		/// postings.
		/// </summary>
		private void Dsp_Rcd(NorveTor.SQL.Connection connection, System.Decimal RcdNum)
		{
			int DayCnt = 0;
			string LosFld = string.Empty;
			int CntLns = 0;
			int liSta = 0;
			string qrySQL;

			// The job-security check runs before any form state is cleared, so a blocked record
			// leaves the window showing what it showed before.
			if (GlobalConstants.UserSubjectToJobLevelSecurity && RecordIsBlockedForJobSecurityAccess(connection, RcdNum))
			{
				MBMessageBox.mbMsgBox("Unable to display record. This transaction has a job reference that you don't have security access to.");
				return;
			}

			// Set the current _transactionDisplayed to null in order to follow the logic found in Btn_Find.Click
			_transactionDisplayed = null;
			// Clear the void flag here to clear the state of the Mnu_Delete button. #1222002 #1267859
            _transactionToVoid = null;
			// These flags are reset before the load so that a failed load or a new record does not
			// keep the edit rights of the record shown earlier.
			_userCanEditPostedRecord = false;
			_displayedTransactionNumber = string.Empty;

            // PrvRcd, LstRcd, Changes and DayCnt are passed by ref, so the call can update this
            // form's navigation and change tracking. The return code picks one of the three
            // branches below.
            int Dbs_Dsp_Rcd = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, (System.Windows.Forms.Form)this, LosFld, ref DayCnt);

			// Passed
			if (Dbs_Dsp_Rcd == -1)
			{
                // data manager
                _dropMan.ClearAll();
                // The data manager is emptied first and then given the numeric value of Text1[0]
                // (passed twice) and the text of Text1[1], so drop items belong to the record just
                // loaded.
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text);

                // Grid1.Tag holds the comma-separated column list, and the line number is always
                // put in front of it. For example, a Tag of ",a,b" gives "lgtnln.linnum,,a,b",
                // which the Replace turns into "lgtnln.linnum,a,b".
                string taggedFields = "lgtnln.linnum," + Grid1.Tag.ToString();
				taggedFields = taggedFields.Replace(",,", ",");
				// Lines are read in linnum order, so grid rows keep the stored line order.
				qrySQL = "Select " + taggedFields + " from lgtnln where recnum = " + RcdNum + " order by lgtnln.linnum";
				const bool front = true;

                // ReadGrid fills Grid1 and returns the number of lines read. The grid must be
                // filled before the totals and the reference fields below are set.
                CntLns = MasterBuilder.Data.DBFunctions.ReadGrid(connection, qrySQL, taggedFields, Grid1, Text2, front, false);

				// set the locked reference variables after the transaction has been read and rows added to Grid1
                int period = (int)MBString.Str_Num_Val(Text1[27].Text);
                // The two values read from Text1[27] and Text1[29] are turned into a calendar
                // month-and-year string for display in Text1[25].
                int year = (int)MBString.Str_Num_Val(Text1[29].Text);
                Text1[25].Text = ZalriRix.BusinessLogic.PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, period,year, true);

				//  Display grid totals on form
				Dsp_Ttl();

				// Set drop menu option
				liSta = (int)MBString.Str_Num_Val(Combo1.Text);

				// Mark grid as protected
				GridManager.Grd_Set_Edt(Grid1, "none");

				// set the transaction number for field history
				_displayedTransactionNumber = this.Text1[1].Text;

				// if field history is being displayed, set the indicators next to updated fields -- ##1476488
				if (IsShowingFieldHistory)
				{
					SetFieldHistoryIndicators();
				}

				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;
                DisplayImportantNote("");
			}
			// New record
			else if (Dbs_Dsp_Rcd == 0)
			{
				// For a new record, the header and grid field-history lists start empty.
				headerHistories = new List<SMB.MasterBuilder.UIManagement.FieldChange>();
				gridHistories = new List<FieldChange>();

                // MBI-13637, clear important notes.
                ImportantNotes.Visible = false;
			}
			else
			{
				// Any return code other than -1 or 0 discards pending changes and resets the
				// window to a blank record.
				Changes = 0;
				New_Rcd();
			}

			// Both views start disabled on every load. Only type 30 re-enables the electronic
			// receipt view, and only type 17 with a source reference re-enables the payroll
			// posting log.
			Mnu_ViewElectronicReceipt.Enabled = false;
            Mnu_ViewSummaryPayrollPostingLog.Enabled = false;

			// The transaction type read here drives both switches below, as well as the colour and
			// Combo2 rules further down.
			int type = (int)MBString.Str_Num_Val(Text1[9].Text);
			switch (type)
			{
				case 5:
				case 6:
				case 7:
				case 8:
				case 11:
				case 12:
				case 16:
				case 17:
				case 22:
				case 23:
					// For this group of types the source view is enabled only when Text1[31] holds
					// a reference; without one, the buttons keep their previous state.
					if (Text1[31].Text.Length > 0)
					{
						Btn_View[1].Enabled = true;
						Mnu_Source.Enabled = true;
                        if (type == 17)
                        {
                            Mnu_ViewSummaryPayrollPostingLog.Enabled = true;
                        }
					}
					break;
				// For types 18 and 19, a non-empty Text1[31] enables the equipment menu item in
				// place of the general source view.
				case 18:
				case 19:
					if (Text1[31].Text.Length > 0)
					{
						Mnu_EqpRev.Enabled = true;
						// OPTIONS: NEW 6.13 Adjustments screen for Equipment Records #113068
						Btn_View[1].Enabled = false;
						Mnu_Source.Enabled = false;
					}
					break;
				// For type 26, the source view is enabled only when an acpinv row exists whose
				// recnum is the value of Text1[31] and whose lgrrec is greater than zero.
				case 26:
					if (Text1[8].Text.Length > 0)
					{
						decimal vchrRecNum = MBString.Str_Num_Val(Text1[31].Text);
						// GetField returns text, and Str_Num_Val turns it into a number. A missing
						// or empty value is then taken as not greater than zero, so the view stays
						// disabled.
						if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "recnum", vchrRecNum.ToString(), "lgrrec")) > 0)
						{
							Btn_View[1].Enabled = true;
							Mnu_Source.Enabled = true;
						}
						else
						{
							Btn_View[1].Enabled = false;
							Mnu_Source.Enabled = false;
						}
					}
					break;
				case 30:
					Mnu_ViewElectronicReceipt.Enabled = true;
					Btn_View[1].Enabled = false;
					Mnu_Source.Enabled = false;
					break;

				default:
					Btn_View[1].Enabled = false;
					Mnu_Source.Enabled = false;
					break;
			}


			// Show if lines can be deleted
			type = (int)MBString.Str_Num_Val(Text1[9].Text);
			switch (type)
			{
				// Type 34 can always be deleted, whatever its other fields hold.
				case 34:
					mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					Mnu_Delete.Enabled = true;
					break;

				// For type 26, Text1[29] must be nonzero. An empty Text1[8] then allows deletion.
				// Otherwise deletion depends on the acppmt row keyed by Text1[31] having an lgrrec
				// greater than zero.
				case 26:
					if (MBString.Str_Num_Val(Text1[29].Text) != 0)
					{
						if (Text1[8].Text.Length == 0)
						{
							mbToolBar1.SetCommandButtonEnablement("btnCut", true);
							Mnu_Delete.Enabled = true;
						}
						else
						{
							decimal lrnTmp = MBString.Str_Num_Val(Text1[31].Text);
							if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "acppmt", "recnum", lrnTmp.ToString(), "lgrrec")) > 0)
							{
								mbToolBar1.SetCommandButtonEnablement("btnCut", true);
								Mnu_Delete.Enabled = true;
							}
							else
							{
								mbToolBar1.SetCommandButtonEnablement("btnCut", false);
								Mnu_Delete.Enabled = false;
							}
						}
					}
					else
					{
						mbToolBar1.SetCommandButtonEnablement("btnCut", false);
						Mnu_Delete.Enabled = false;
					}
					break;

				// For these types, deletion is allowed exactly when Text1[29] is nonzero. Example:
				// "0" disables the cut button and the Delete menu, while "3" enables both.
				case 1:
				case 2:
				case 3:
				case 4:
				case 10:
				case 14:
				case 15:
				case 19:
				case 20:
				case 21:
				case 24:
				case 25:
				case 27:
				case 28:
				case 29:
				case 30:
					if (MBString.Str_Num_Val(Text1[29].Text) != 0)
					{
						mbToolBar1.SetCommandButtonEnablement("btnCut", true);
						Mnu_Delete.Enabled = true;
					}
					else
					{
						mbToolBar1.SetCommandButtonEnablement("btnCut", false);
						Mnu_Delete.Enabled = false;
					}
					break;

				default:
					mbToolBar1.SetCommandButtonEnablement("btnCut", false);
					Mnu_Delete.Enabled = false;
					break;
			}

			//----------------------------------------------------------------------------------
			// E5POST - if transaction is not 0 then do not allow edits
			//----------------------------------------------------------------------------------
			if (Text1[0].Text.Length > 0)
			{
				// display posting items if transaction is not 0
				if (GlobalConstants.UsePeriodSetFromDate)
				{
					// When the posting period is set from the date, the toolbar period button is
					// set to the default period and the current fiscal year.
					mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod,PeriodHelper.GetCurrentFiscalYear(connection));
				}

                // MBI-9497
                // Create a new LedgerTransaction with the period and posting year.
                // This LedgerTransaction, along with the PostingProcessorTask which is created in Post_Process(), 
                // will eventually be passed to RevertPostings() - which will handle reverting the record to
                // it's original form
                if (GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    // The transaction object exists only when editing posted transactions is
                    // turned on, and later code reads it only under the same setting.
                    _transactionDisplayed = new SageBusinessObjects.GL.LedgerTransaction();

                    _transactionDisplayed.Period = (int)MBString.Str_Num_Val(Text1[29].Text);
                    _transactionDisplayed.PostingYear = (int)MBString.Str_Num_Val(Text1[27].Text);
                    
                }

				// The status comes from the lgrtrn row whose RecNum is the value of Text1[0]. It
				// overrides the value taken from Combo1 earlier.
				liSta = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrtrn", "status", MBString.Str_Num_Val(Text1[0].Text).ToString(), "RecNum"));
				if (liSta < 3)
				{
					Combo1.Items.Clear();
					Combo1.Items.Add("1 - Open");
					Combo1.Items.Add("2 - Cleared");
					// The status is used as a list index. Status 1 selects "1 - Open" at index 0,
					// and status 2 selects "2 - Cleared" at index 1. Changes is reset because
					// setting the combo does not count as a user edit.
					Combo1.SelectedIndex = liSta - 1;
					Changes = 0;
				}
				// A void record offers only "3 - Void" and locks the combo. Deletion then stays
				// allowed only for a zero-dollar check record, which overrides what the type
				// switch decided.
				if (liSta == 3)
				{
					Combo1.Items.Clear();
					Combo1.Items.Add("3 - Void");
					Combo1.SelectedIndex = 0;
					Combo1.Enabled = false;

                    if (!IsZeroDollarCheckRecord())
                    {
                        mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                        Mnu_Delete.Enabled = false;
                    }
                    else
                    {
                        mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                        Mnu_Delete.Enabled = true;  
                    }
					Changes = 0;

				}

                if (GlobalConstants.EditingPostedTransactionsEnabled)
                {
                    _transactionDisplayed.Status = liSta;
                }

                // For a stored record, period change and paste start disabled. The block below can
                // re-enable the period change.
                Mnu_Period.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);

				Mnu_Paste.Enabled = false;
				mbToolBar1.SetCommandButtonEnablement("btnPaste", false);

                // A period change needs all of the following: posted-record editing turned on,
                // deletion already allowed, a record that is not a zero-dollar check, and a source
                // reference in Text1[31]. The user must then be a supervisor or have FrmVoid,
                // FrmSave and FrmPrd each equal to -1.
                if (GlobalConstants.EditingPostedTransactionsEnabled && Mnu_Delete.Enabled && !IsZeroDollarCheckRecord() && Text1[31].Text.Length > 0)
                {
                    // Only allow this if the user is a supervisor OR if the user has access to VOID while editing a posted transaction
                    if (Security.IsCurrentUserSupervisor || (FrmVoid == -1 && FrmSave == -1 && FrmPrd == -1))
                    {
                        // Only allow record period changing if record can be deleted
                        Mnu_Period.Enabled = true;
                        mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
                    }
                }
			}

			// For types 14, 15, 34 and 25 through 30, the back colour of Text1[3] and Text1[4] is
			// reset: the security colour if the control has security, otherwise the form's own
			// colour.
			if (type == 14
                || type == 15
				|| type == 34
				|| (type >= 25
                    && type <= 30))
			{
				Text1[3].BackColor = (Text1[3].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity: this.BackColor);
				Text1[4].BackColor = (Text1[4].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity: this.BackColor);
			}

            // Combo2 is shown only for types 3, 4, 19 and 21, and hidden for every other type.
            Combo2.Visible = type == 3 || type == 4 || type == 19 || type == 21;

            // This runs after the type and status are known, because whether the amount can be
            // edited depends on them.
            SetIs1099AmountEditable();			

			//------------------------------------------------------------
			// Reflect changes
			//------------------------------------------------------------
			Grid1_EnterCell(Grid1, new System.EventArgs());

            // DoEvents lets pending window messages from the cell refresh be handled before the
            // grid position is moved.
            System.Windows.Forms.Application.DoEvents();

            // This moves the edit position for Grid1 together with Text2 and Btn_Gtx[1], so the
            // editor box lines up with the current cell.
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);

            //----------------------------------------------------------------------------------
			// SOF-6219 - Determine if current user can edit this transaction
			//----------------------------------------------------------------------------------
            if (GlobalConstants.EditingPostedTransactionsEnabled)
            {
                // Determine if transaction is editable
                bool isPosted = false;
                // The record counts as posted if it has an enabled source view and is not void
                // (status 3). _transactionDisplayed was set above only when Text1[0] is non-empty.
                if (Mnu_Source.Enabled && _transactionDisplayed.Status != 3)
                {
                    isPosted = true;
                }

                // Deletion being allowed also marks the record as posted, unless it is a
                // zero-dollar check. The result is combined with Text1[31] and the save and void
                // permissions in LedgerProcessor.IsEditableRecord.
                if (Mnu_Delete.Enabled && !IsZeroDollarCheckRecord())
                {
                    isPosted = true;
                }

                // Finally, if user has access to this transaction type and user is a supervisor 
                // OR has access to Save, Void, and Display-Only Fields, then the lines are editable
                // and also if the transaction can be deleted then the period can be changed
                _userCanEditPostedRecord = LedgerProcessor.IsEditableRecord(isPosted, Text1[31].Text, FrmSave, FrmVoid);

                // Related records can be viewed only when Text1[34] holds a value.
                Mnu_ViewRelatedRecords.Enabled = Text1[34].Text.Length > 0;
            }

            // Only type 16 records dated after a fixed cutoff are checked for double-expensed
            // payroll postings.
            if (type == 16 && MBDate.GetDateTime(Text1[2].Text) > MBDate.CreateNewDateTime(2024, 10, 1))
            {
                // Row 1 is taken as the base cost (column 4 plus column 5). The loop takes the
                // first later row whose column 1 reads "Adjustment". Example: row 1 holds 100 and
                // 0, so the cost is 100. An Adjustment row holding 0 and 250 gives 250, which is
                // larger, so the repair prompt is shown.
                Decimal grdCost = MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 4)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(1, 5));
                Decimal secondLineAmount = 0m;
                for (int i = 2; i < Grid1.Rows; i++)
                {
                    if (Grid1.get_TextMatrix(i, 1) == "Adjustment")
                    {
                        secondLineAmount = MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 4)) + MBString.Str_Num_Val(Grid1.get_TextMatrix(i, 5));
                        break;
                    }
                }

                // If the second line amount is greater than the first line amount, then this transaction
                // most likely has been double expensed. Ask the user to fix it
                if (secondLineAmount > grdCost)
                {
                    // The message tells the user that the repair covers every similar record, not
                    // just the one on screen.
                    string repairMessage = "This record has duplicate expenses posted with a large offsetting Adjustment amount. " +
                        "The program can automatically fix this record, along with all other similar records.\n\n" +
                        "Sage recommends that you back up your data before performing this fix and then run an accounting audit when the process is finished.";
                    int period = (int) MBString.Str_Num_Val(Text1[29].Text);
                    int year = (int)MBString.Str_Num_Val(Text1[27].Text);
                    // The repair changes the record's accounting period, so a locked period stops
                    // here. The message tells the user to unlock it and recall the record.
                    if (PeriodHelper.Is_Period_Locked(connection, period, year))
                    {
                        MBMessageBox.mbMsgBox(repairMessage + "\n\n" +
                            "Important! Repairing this record will result in accounting changes to accounting period " + Text1[25].Text + ". However, this period is locked.\n\n" +
                            "Before fixing the records, you need to unlock the period and then recall record " + Text1[0].Text + " in this window to redisplay this message.");
                        return;
                    }

                    // The second argument picks the dialog style. Only a mbYes answer runs the
                    // repair; any other answer leaves the data unchanged.
                    if (MBMessageBox.mbMsgBox(repairMessage + "\n\n" +
                        "Do you want to fix these records now?", 260) == MBMessageBox.mbYes)
                    {
                        // The repair works on the whole database through the connection, not on
                        // the displayed record alone.
                        MasterBuilder.Data.DBPayrollFunctions.RepairDoubleExpensedPayrollPostings(connection);

                        // Clear the screen and redisplay the record
                        Decimal currentRecord = MBString.Str_Num_Val(Text1[0].Text);
                        New_Rcd();
                        // The record number is saved before New_Rcd clears the window, then used
                        // to load the record again so the repaired lines are shown.
                        Dsp_Rcd(connection, currentRecord);
                    }
                }
            }
		}

        /// <summary>
        /// Returns true when the current user may not see record because of a job reference. It
        /// returns false when there is no lgrtrn row or its lgrrec is not positive. The check runs
        /// in two stages: first the cost records of the transaction, then each line's account and
        /// sub account. The first job found without access ends the search.
        /// </summary>
        private bool RecordIsBlockedForJobSecurityAccess(NorveTor.SQL.Connection connection, Decimal record)
        {
            bool blocked = false;

            // The security setting is checked here as well, so the method also gives the right
            // answer when called without the caller's check.
            if (GlobalConstants.UserSubjectToJobLevelSecurity && MiddleMan.RecordExists(connection, "lgrtrn", record.ToString(), "recnum"))
            {
                decimal lgrRecord = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgrtrn", "lgrrec", record.ToString(), "recnum"));

                // The linked lgrrec value is the key used to find the subledger rows that carry
                // the job number.
                if (lgrRecord > 0)
                {
                    // MBI-13051: Get lgrrec number to query the supporting tables for the job reference
                    blocked = JobSecurity.NoJobSecurityAccessToCostRecordsForTransaction(connection, lgrRecord, true);

                    // The line-by-line check runs only when the cost-record check did not already
                    // block the record.
                    if (!blocked)
                    {
                        // Just grab the account/sub account values because that's all that's needed
                        string lscfields = "lgract,subact";

                        // Only the account and sub account columns are read, in line order.
                        string grdqry = "Select " + lscfields + " from lgtnln where recnum = " + record.ToString() + " order by lgtnln.linnum";
                        const bool front = true;

                        // Each row is converted to a string array, and elements 1 and 2 are read
                        // as the account and sub account. Lines with no positive account are
                        // skipped.
                        string[] grRow = new string[3];
                        RowData grRowData = MiddleMan_Extensions.ReadData(connection, grdqry, front, false);
                        List<string> grData = grRowData.GetFieldData();

                        foreach (string row in grData)
                        {
                            grRow = MBString.ConvertToStringArray(row);
                            decimal grAct = MBString.Str_Num_Val(grRow[1]);
                            decimal grSub = MBString.Str_Num_Val(grRow[2]);

                            if (grAct > 0)
                            {
                                decimal jobRecord = 0;

                                #region Determine Job Record

                                // When the account equals LgrDed[6], [1] or [2], the job number is
                                // read from acpinv, acrinv or srvinv, matched on lgrrec. Access is
                                // denied if the user cannot reach that job.
                                if (grAct == LedgerProps.LgrDed[6])
                                {
                                    // Get job record from the acpinv subledger record
                                    jobRecord = MBString.Str_Num_Val(MiddleMan.GetField(connection, "acpinv", "jobnum", lgrRecord.ToString(), "lgrrec"));

                                    if (!JobSecurity.HasAccessToJobRecord(jobRecord))
                                    {
                                        blocked = true;
                                        break;
                                    }
                                }

                                if (grAct == LedgerProps.LgrDed[1])
                                {
                                    // Get job record from the acrinv subledger record
                                    jobRecord = MBString.Str_Num_Val(MiddleMan.GetField(connection, "acrinv", "jobnum", lgrRecord.ToString(), "lgrrec"));

                                    if (!JobSecurity.HasAccessToJobRecord(jobRecord))
                                    {
                                        blocked = true;
                                        break;
                                    }
                                }

                                if (grAct == LedgerProps.LgrDed[2])
                                {
                                    // Get job record from the srvinv subledger record
                                    jobRecord = MBString.Str_Num_Val(MiddleMan.GetField(connection, "srvinv", "jobnum", lgrRecord.ToString(), "lgrrec"));

                                    if (!JobSecurity.HasAccessToJobRecord(jobRecord))
                                    {
                                        blocked = true;
                                        break;
                                    }
                                }

                                // Check sub account if specified
                                if (grSub > 0)
                                {
                                    // The sub account value itself is checked as a job record when
                                    // the account is LgrDed[1] or the account's jobsub setting is
                                    // 1.
                                    int subActivityType = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "jobsub", grAct.ToString(), "recnum"));

                                    if ((grAct == LedgerProps.LgrDed[1]) || (subActivityType == 1))
                                    {
                                        if (!JobSecurity.HasAccessToJobRecord(grSub))
                                        {
                                            blocked = true;
                                            break;
                                        }
                                    }                                   
                                }
                                
                                #endregion
                            }
                        }
                    }
                }
            }

            // false means either that no job reference was found or that the user had access to
            // every job found.
            return blocked;
        }

		/// <summary>
		/// Makes Text1[0] the first tab stop and shows it in the toolbar's data area. It adds the
		/// attachments button before the period button, then attaches handlers to every
		/// ToolStripButton in both strips. Handlers are attached with +=, so each call adds another
		/// subscription. The period button starts at the default period and the current fiscal
		/// year, read through a connection opened and disposed just for this.
		/// </summary>
		private void ConfigureToolBar()
		{
			Text1[0].TabIndex = 0;
			mbToolBar1.ShowDataControl(Text1[0]);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);

			foreach (ToolStripItem dataItem in mbToolBar1.toolStrip_DataControl.Items)
			{
				if (dataItem is ToolStripButton)
				{
					dataItem.Click += new EventHandler(Btn_Dta_Click);
				}
			}

			foreach (ToolStripItem commandItem in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (commandItem is ToolStripButton)
				{
					commandItem.Click += new EventHandler(Btn_Cmd_Click);
					commandItem.MouseEnter += new EventHandler(Btn_Cmd_MouseEnter);
					commandItem.MouseLeave += new EventHandler(Btn_Cmd_MouseLeave);
				}
			}

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
			}
		}

		/// <summary>
		/// Moves focus to the next tab stop first, so a pending field edit is finished before the
		/// command runs. The command is then picked by button name and passed to the same handler
		/// as the matching menu item. A name that matches no case does nothing.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);

			switch (((ToolStripButton)eventSender).Name)
			{
				case "btnSave":
					Mnu_Save_Click(Mnu_Save, eventArgs);
					break;
				case "btnNew":
					New_Rcd();
					break;
				case "btnRecall":
					Mnu_Recall_Click(Mnu_Recall, eventArgs);
					break;
				case "btnFind":
					Mnu_Find_Click(Mnu_Find, eventArgs);
					break;
				case "btnAttachments":
					Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
					break;
				case "btnCut":
					Mnu_Delete_Click(Mnu_Delete, eventArgs);
					break;
				case "btnCopy":
					Mnu_Copy_Click(Mnu_Copy, eventArgs);
					break;
				case "btnPaste":
					Mnu_Paste_Click(Mnu_Paste, eventArgs);
					break;
				case "btnPeriod":
					Mnu_Period_Click(Mnu_Period, eventArgs);
					break;
				case "btnNotes":
					Mnu_Notes_Click(Mnu_Notes, eventArgs);
					break;
				// Totals are refreshed before printing so the printout shows the current grid
				// sums.
				case "btnPrint":
					Dsp_Ttl();
					Mnu_Print_Click(Mnu_Print, eventArgs);
					break;
			}
		}

		/// <summary>
		/// LstFcs is -1 while the pointer is over a command button and goes back to 0 when it
		/// leaves.
		/// </summary>
		private void Btn_Cmd_MouseEnter(object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = -1;
		}

		private void Btn_Cmd_MouseLeave(object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		#endregion

		#region Window definition
		private int LstFcs = 0;
		/// <summary>
		/// Count of unsaved changes. Dbs_Dsp_Rcd updates it by ref, and it is reset to 0 after a
		/// record loads or its status combo is set.
		/// </summary>
		private int Changes = 0;
		private decimal PrvRcd = 0;
		private int CstMsg = 0;
		private int EqpMsg = 0;
		/// <summary>
		/// Permission values for void, save and period. The period-change check in Dsp_Rcd treats
		/// -1 in all three as access.
		/// </summary>
		private int FrmVoid = 0;
		private int FrmSave = 0;
		private int FrmPrd = 0;
		private bool TextPop = false;
		private bool modblnPostingDateWarningDisplayed = false;

        // MBI-9430
        private SageBusinessObjects.GL.LedgerTransaction _transactionToVoid = null;

        // MBI-9497
        private SageBusinessObjects.GL.LedgerTransaction _transactionDisplayed = null;


        bool _isMessagingToUnlock = false;


        // SOF-6219
        private bool _userCanEditPostedRecord = false;
        /// <summary>
        /// Last period and posting year that were set.
        /// </summary>
        private int _lastPeriodSet = 0;
        private int _lastPostingYearSet = 0;
        private bool focusOnImportantNotes;
        private bool isZipCodeRequired;
		bool isInitializingComponent;
		bool isDisplayingRecord;
		#endregion
	}
}
