/*
 * Loads one record into the form and sets which buttons, menus and grid columns are usable for its
 * status. It also checks whether the linked ledger invoice may be voided, and wires the toolbar
 * buttons to their handlers. Dsp_Rcd fills the header and the schedule grid through DBFunctions,
 * then applies the enablement for the status code held in Text1[35]. Vfy_VoidCurr reads the
 * invoice linked through Text1[38]. The toolbar, navigation and lookup handlers pass their work on
 * to the menu handlers and to Dsp_Rcd. These methods share form state such as Changes, LstFcs,
 * LstRcd, IsShowingFieldHistory and skipBtnCmd.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	#region Partial Class 1
	internal partial class Frm3_7: VbxForm
	{
		/// <summary>
		/// Displays the transactions and detail records that involves the selected record.
		/// </summary>
		/// <param name="connection"></param>
		/// <param name="RcdNum"></param>
		private void Dsp_Rcd(Connection connection, decimal RcdNum)
		{
			int i = 0;
			int n = 0;

			string rcdcnt = string.Empty;

			string job_Nme = string.Empty;
			string Look_Wrk = String.Empty;

			int frm_Rte = 0;
			string SQL = string.Empty;
			string Fld_Nms = string.Empty;

			bool blnEnableDrillDown = true;

			// Reset first so that the new-record and empty-record paths leave this at zero; only
			// the existing-record path fills it in again, from Text1[34].
			invoiceTotalAtRecordDisplay = 0;

			int ttlrcd = -1;

			// Dbs_Dsp_Rcd fills the form and updates PrvRcd, LstRcd and Changes by reference. Its
			// return value picks the branch below: -1 means an existing record was shown, 0 means
			// a new record, and any other value is handled as an empty form.
			int rcdsts = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, rcdcnt, ref ttlrcd);

			if(rcdsts == -1)
			{
				//... Display Record
				Text1[27].ReadOnly = true;
				// The two retention total boxes are locked and given the form's background here;
				// only the status 1 and 2 cases further down unlock them again.
				Text1[27].BackColor = BackColor;
                Text1[62].ReadOnly = true;
                Text1[62].BackColor = BackColor;

                // Go back to the normal text colour before the override check, so red text from
                // the previous record does not carry over to a record without an override.
                Text1[27].ForeColor = SystemColors.WindowText;
                Text1[62].ForeColor = SystemColors.WindowText;

                _dropMan.ClearAll();
                // Point the drop manager at the parent record identified by Text1[7], Text1[0] and
                // the trimmed Text1[4].
                _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[7].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[4].Text.Trim());

				_udfMan.ClearAll();
				// Custom fields are loaded for this record number; the bolted entry screen is
				// opened only when at least one value came back.
				_udfMan.Populate(ThsFle, RcdNum);
				_udfMan.ParentRecordExists = true;
				if(_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
					ShowCustomFieldsScreen(true, false);

				if(Text1[16].Text.Length > 0)
				{
					// The job number is parsed to a number and turned back into a string before
					// the lookup, so the key uses the numeric form of the text.
					job_Nme = MBString.Str_Num_Val(Text1[16].Text).ToString().Trim();

					Dictionary<string, string> fieldList = new Dictionary<string, string>();
					fieldList.Add("recnum", job_Nme);
					fieldList.Add("ctract", MBString.Str_Num_Val(Text1[15].Text).ToString());

					// The short name comes from lgrsub, matched on the job number and on the
					// contract number in Text1[15]; the box then shows, for example, "1200 -
					// Main".
					Look_Wrk = MiddleMan.GetField(connection, "lgrsub", "shtnme", fieldList);

					Text1[16].Text = job_Nme.Trim() + " - " + Look_Wrk;
				}

				// bllbas of the aiafrm row whose recnum is Text1[0] picks the option: 0 selects
				// Option1[1] and any other value selects Option1[0]. Both options are then locked,
				// and only the new-record path enables them again.
				frm_Rte = (int) MBString.Str_Num_Val(MiddleMan.GetField(connection, "aiafrm", "bllbas", Text1[0].Text, "recnum"));
				if(frm_Rte == 0)
				{
					Option1[1].Checked = true;
				}
				else
				{
					Option1[0].Checked = true;
				}

				Option1[0].Enabled = false;
				Option1[1].Enabled = false;

				// Red text is appearing now in the retention total controls to clearly indicate an override is in place
				if(chkRetentionTotalOverridden.Checked == true)
				{
					Text1[27].ForeColor = Color.Red;
                    Text1[62].ForeColor = Color.Red;

                    // A blank overridden total is shown as an explicit "0.00", so that the red
                    // override marking has a value to show.
                    if(Text1[27].Text.Length == 0)
					    Text1[27].Text = "0.00";
                    if(Text1[62].Text.Length == 0)
                        Text1[62].Text = "0.00";
                }

				// linnum is put in front of the columns kept in Grid1.Tag, and a doubled comma is
				// collapsed. For example, a Tag of ",aialin.dscrpt" gives
				// "aialin.linnum,,aialin.dscrpt", which becomes "aialin.linnum,aialin.dscrpt".
				Fld_Nms = ("aialin.linnum," + 
				          Grid1.Tag.ToString()).Replace(",,", ",");
				// The schedule lines of this record are selected by recnum and ordered by line
				// number, so grid row order follows linnum.
				SQL = "Select " + 
				      Fld_Nms + 
				      " from aialin where recnum = " + 
				      RcdNum.ToString() + 
				      " order by aialin.linnum";
				i = DBFunctions.ReadGrid(connection, SQL, Fld_Nms, Grid1, Text2);

				// These steps run only after the grid has been read, because they act on the rows
				// that were just loaded.
				DisplayGridCellOverride(false);
				Get_Job_Defaults(connection);

				// When field history mode is on, the change markers are applied to the header and,
				// if the bolted custom field screen is open, to that screen as well.
				if(IsShowingFieldHistory)
				{
					SetFieldHistoryIndicators();
					if(_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.SetFieldHistoryIndicators();
					}
				}

				// After Grid is populated capture the bill to display on the screen
				invoiceTotalAtRecordDisplay = MBString.Str_Num_Val(Text1[34].Text);
				Mnu_ViewRecordHistory.Enabled = true;
				Mnu_ViewFieldHistory.Enabled = true;

				// The grid rows loaded here are in linnum order, so the sorted-with-line-number
				// flag is cleared for this record.
				sortedEditableGridWithLineNum = false;
				DisplayImportantNote("");

			} // Display existing record
			else if(rcdsts == 0)
			{
				// A new record has no change history, so both history lists start empty and any
				// F12 history lookup finds nothing.
				headerHistories = new List<FieldChange>();
				gridHistories = new List<FieldChange>();

				ImportantNotes.Visible = false;

				RefreshCustomFields();
				_udfMan.ParentRecordExists = false;
				// The custom field parent is updated with the number in Text1[0] only when the
				// bolted screen is already open.
				if(_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
					ShowCustomFieldsScreen(true, false);
				}

				// A new record defaults to Option1[0] and leaves both options free to change,
				// unlike an existing record.
				Option1[0].Checked = true;

				Option1[0].Enabled = true;
				Option1[1].Enabled = true;
			} // New record
			else
			{
				// Changes is cleared before New_Rcd so that the empty form does not count as
				// edited.
				Changes = 0;
				New_Rcd();
			} // Display empty record

			// Budget and Proposal are usable only while Text1[0] is empty; they are disabled once
			// a record number is shown.
			if(Text1[0].Text.Length > 0)
			{
				Mnu_Budget.Enabled = false;
				Mnu_Proposal.Enabled = false;
			}
			else
			{
				Mnu_Budget.Enabled = true;
				Mnu_Proposal.Enabled = true;
			}

			Mnu_Template.Enabled = false;

			//' Update menu items to reflect new status of entry
			n = (int) MBString.Str_Num_Val(Text1[35].Text);

			// Disable drill down button when invoice amount total is 0
			if(
			    (n > 1) && 
			    (MBString.Str_Num_Val(Text1[38].Text) == decimal.Zero) && 
					(MBString.Str_Num_Val(Text1[34].Text) == decimal.Zero)
			)
				blnEnableDrillDown = false;

			EntDta = "";

			switch(n)
			{

				// While the record is being entered, Submit (Btn_View[2]) is the only usable
				// action button, posting is off, and the period is set to the company default.
				case 1: 

					// Entering 
					Btn_View[5].Enabled = false;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = true;
					Btn_View[4].Enabled = false;

					mbToolBar1.SetCommandButtonEnablement("btnSave", true);
					mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
					mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);

					Mnu_Save.Enabled = true;
					Mnu_SavePrint.Enabled = true;
					Mnu_Calculate.Enabled = true;
					Mnu_UpdChanges.Enabled = true;
					Mnu_CostUpd.Enabled = true;
					Mnu_Total.Enabled = true;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = true;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = false;

					SetPeriodToCompanyDefault(connection);

					//... Schedule of Values

					if(MBString.Str_Num_Val(Text1[0].Text) > decimal.Zero)
					{
						if(Mnu_EditSched.Checked == true)
						{
							GridManager.Grd_Set_Edt(Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.schamt,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");
						}
						else
						{
                            GridManager.Grd_Set_Edt(Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");
                        }
					}

                    Mnu_OverrideSalesTaxRates.Enabled = true;
                    // The retention totals are unlocked and get the normal window background so
                    // they can be typed in.
                    Text1[27].ReadOnly = false;
                    Text1[27].BackColor = SystemColors.Window;

                    Text1[62].ReadOnly = false;
                    Text1[62].BackColor = SystemColors.Window;
                    break;

				// A fully edited record can be posted (Btn_View[3] and Mnu_Post) but not submitted
				// again. Its period comes from SetPeriodFromDate, and the grid columns are set
				// without checking Text1[0].
				case 2: 
					// Fully Edited 
					Btn_View[5].Enabled = false;
					Btn_View[3].Enabled = true;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = false;

					mbToolBar1.SetCommandButtonEnablement("btnSave", true);
					mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", true);
					mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);

					Mnu_Save.Enabled = true;
					Mnu_SavePrint.Enabled = true;
					Mnu_Calculate.Enabled = true;
					Mnu_UpdChanges.Enabled = true;
					Mnu_CostUpd.Enabled = true;
					Mnu_Total.Enabled = true;
					Mnu_Period.Enabled = true;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = true;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = false;

					SetPeriodFromDate(connection);

					//... Schedule of Values

					if(Mnu_EditSched.Checked == true)
					{
						GridManager.Grd_Set_Edt(Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.schamt,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");
					}
					else
					{
						GridManager.Grd_Set_Edt(Grid1, "aialin.divnum,aialin.cstcde,aialin.dscrpt,aialin.vndnum,aialin.chgamt,aialin.curbll,aialin.retrte,aialin.curstr,aialin.pctcmp,aialin.taxabl,aialin.gstsbj,aialin.pstsbj,aialin.hstsbj,aialin.usrdf1,aialin.ntetxt,aialin.curret,aialin.strret");
					}

                    Mnu_OverrideSalesTaxRates.Enabled = true;
                    Text1[27].ReadOnly = false;
                    Text1[27].BackColor = SystemColors.Window;

                    Text1[62].ReadOnly = false;
                    Text1[62].BackColor = SystemColors.Window;
                    break;

				// An invoiced record is read-only: saving and calculating are off and the grid
				// gets "none" for editable columns. Only Next and Delete stay available, and
				// drill-down depends on blnEnableDrillDown. The retention boxes are not unlocked
				// here.
				case 3: 
					// Invoiced 
					Btn_View[5].Enabled = blnEnableDrillDown;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = true;

					mbToolBar1.SetCommandButtonEnablement("btnSave", false);
					mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
					mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);

					Mnu_Save.Enabled = false;
					Mnu_SavePrint.Enabled = false;
					Mnu_Calculate.Enabled = false;
					Mnu_UpdChanges.Enabled = false;
					Mnu_CostUpd.Enabled = false;
					Mnu_Total.Enabled = false;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = true;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = blnEnableDrillDown;

					SetPeriodToCompanyDefault(connection);

					//... Schedule of Values

					GridManager.Grd_Set_Edt(Grid1, "none");

                    Mnu_OverrideSalesTaxRates.Enabled = false;
                    break;

				// A void record is handled like an invoiced one, except that Next is also
				// disabled.
				case 4: 
					// Void 
					Btn_View[5].Enabled = blnEnableDrillDown;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = false;

					mbToolBar1.SetCommandButtonEnablement("btnSave", false);
					mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
					mbToolBar1.SetCommandButtonEnablement("btnCut", true);
					mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);

					Mnu_Save.Enabled = false;
					Mnu_SavePrint.Enabled = false;
					Mnu_Calculate.Enabled = false;
					Mnu_UpdChanges.Enabled = false;
					Mnu_CostUpd.Enabled = false;
					Mnu_Total.Enabled = false;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = true;
					Mnu_Invoice.Enabled = blnEnableDrillDown;

					SetPeriodToCompanyDefault(connection);

					//... Schedule of Values

					GridManager.Grd_Set_Edt(Grid1, "none");

                    Mnu_OverrideSalesTaxRates.Enabled = false;
                    break;

				//... Forced Void from AP transaction
				//... prevents record from unvoiding
				case 5: 

					Btn_View[5].Enabled = blnEnableDrillDown;
					Btn_View[3].Enabled = false;
					Btn_View[2].Enabled = false;
					Btn_View[4].Enabled = false;

					mbToolBar1.SetCommandButtonEnablement("btnSave", false);
					mbToolBar1.SetCommandButtonEnablement("btnSaveAndPrint", false);
					mbToolBar1.SetCommandButtonEnablement("btnCut", false);
					mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
					mbToolBar1.SetCommandButtonEnablement("btnCalculate", false);

					Mnu_Save.Enabled = false;
					Mnu_SavePrint.Enabled = false;
					Mnu_Calculate.Enabled = false;
					Mnu_UpdChanges.Enabled = false;
					Mnu_CostUpd.Enabled = false;
					Mnu_Total.Enabled = false;
					Mnu_Period.Enabled = false;
					Mnu_Submit.Enabled = false;
					Mnu_Post.Enabled = false;
					Mnu_Next.Enabled = false;
					Mnu_Delete.Enabled = false;
					Mnu_Invoice.Enabled = blnEnableDrillDown;

					SetPeriodToCompanyDefault(connection);

					//... Schedule of Values

					GridManager.Grd_Set_Edt(Grid1, "none");

                    Mnu_OverrideSalesTaxRates.Enabled = false;
                    break;
			}

            // Pending window messages are processed so the control changes above take effect
            // before the grid is read back.
            Application.DoEvents();

			// Both grid snapshots are taken after every display, so they hold the grid exactly as
			// it was just loaded; GrdCmp2 covers the AmountCols columns.
			GrdCmp = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
			object[] args = {
				1, 0, AmountCols
			};
			GrdCmp2 = GridManager.Grd_Get(Grid1, 1, 0, AmountCols);

			// The line-notes button Btn_Gtx[1] is moved to match the grid and its edit box Text2.
			GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
		}

		/// <summary>
		/// Returns true only when the user confirms the void and, if the linked ledger invoice
		/// exists, every check on it passes. The invoice record number, its period and its posting
		/// year are handed back to the caller through the ref parameters.
		/// </summary>
		private bool Vfy_VoidCurr(ref decimal CurInvRcd, ref int CurPst, ref int currentPostingYear)
		{
			int lmtStt = 00;
			decimal CurInvTtl = 00;
			decimal CurInvPad = 00;
			string SQL = string.Empty;
            decimal acrinvLgrRef = 0;
            // Text1[38] holds the ledger reference; zero means there is no linked transaction, and
            // the method stops before opening a connection.
            acrinvLgrRef = MBString.Str_Num_Val(Text1[38].Text);

            if (acrinvLgrRef == decimal.Zero)
            {
                MBMessageBox.mbMsgBox("Unable to void invoice. Ledger transaction not found.");
                return false;
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The six acrinv columns come back as one tab-separated string. Each Str_Nxt_Str
                // call removes the next field from SQL, so the reads below must stay in the same
                // order as the column list.
                SQL = MiddleMan.GetField(connection, "acrinv", "recnum,dsctkn,amtpad,status,actper,postyr", acrinvLgrRef.ToString(), "lgrrec");

				CurInvRcd = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SQL, "\t"));

				// The second field (dsctkn) goes into CurInvPad and the third (amtpad) into
				// CurInvTtl; a nonzero value in either one blocks the void further down.
				CurInvPad = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SQL, "\t"));

				CurInvTtl = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SQL, "\t"));

				lmtStt = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SQL, "\t"));

				CurPst = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SQL, "\t"));

				currentPostingYear = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref SQL, "\t"));

				// These checks run only when an acrinv row was found. Without one, the method goes
				// straight to the confirmation prompt.
				if(CurInvRcd > 0)
				{
					if(LedgerProcessor.HasDuplicateLedgerRef(connection, acrinvLgrRef, false))
						return false;

					// The checks run in a fixed order, and the first one that fails returns false:
					// duplicate ledger reference, period 0 (prior year), locked period, any
					// payment amount, status above 3, GL status, then the cost void check.
					if(CurPst == 0)
					{
						MBMessageBox.mbMsgBox("Unable to void current application. Invoice is posted to prior year!", 64, "");
						return false;
					}

                    if (PeriodHelper.Is_Period_Locked(connection, CurPst, currentPostingYear))
					{
						MBMessageBox.mbMsgBox("Unable to void current application. Invoice is posted to a locked accounting period.", 64, "");
						return false;
					}
					if(Math.Abs((Double) CurInvTtl) > 0 || Math.Abs((Double) CurInvPad) > 0)
					{
						MBMessageBox.mbMsgBox("Unable to void current application. Invoice is partially paid!", 64, "");
						return false;
					}
					else if(lmtStt > 3)
					{
						MBMessageBox.mbMsgBox("Unable to void current application. Invoice is paid or void!", 64, "");
						return false;
					}
					else if(!LedgerProcessor.Lgr_Valid_GL_Status_For_Void(connection, acrinvLgrRef,true))
						return false;
					else if (ZalriRix.BusinessLogic.GL.Vfy_Cst_Vod(connection, acrinvLgrRef) != 0)
						return false;
				}

				// Only a No answer cancels; any other result from the box lets the void go ahead.
				if(MBMessageBox.mbMsgBox("You are about to void this record.\n\nDo you want to continue?", 36) == MBMessageBox.vbNo)
				{
					return false;
				}

				return true;
			}
		}
	}
	#endregion

    #region Partial Class 2
    internal partial class Frm3_7 : VbxForm
    {
        /// <summary>
        /// Each call adds buttons and subscribes handlers again, so calling it more than once would
        /// fire every click handler more than once.
        /// </summary>
        private void ConfigureToolBar()
        {
            // Add Required Properties of the control.
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);

            // Add Required commandbuttons to the MBToolBar control.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.UserDefinedFields, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, false);

            // Removing the buttons of the CommandButton toolstrip

            mbToolBar1.RemoveCommandButton("btnCopy", false);
            mbToolBar1.RemoveCommandButton("btnPaste", false);

            // Add event handler for toobarclick.
            foreach (ToolStripItem _item in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (_item is ToolStripButton)
                    _item.Click += new EventHandler(Btn_Dta_Click);
            }

            // Add event handler for button click.
            foreach (ToolStripItem _item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (_item is ToolStripButton)
                {
                    _item.Click += new EventHandler(Btn_Cmd_Click);
                    _item.MouseEnter += new EventHandler(Btn_Cmd_MouseEnter);
                    _item.MouseLeave += new EventHandler(Btn_Cmd_MouseLeave);
                }
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The period button starts at the ledger default period and the current fiscal
                // year, read over a short-lived connection.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        /// <summary>
        /// Executed when CommandButton got clicked.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The comparison is true only when skipBtnCmd is false. After a command runs on the
            // bolted entry screen the flag is set to true, so later clicks do nothing while it
            // stays true.
            FormManager.Frm_Nxt_Tab(this);
            if (skipBtnCmd == !true)
            {
                // ' Select the appropriate command
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnSave": Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;
                    case "btnSaveAndPrint": Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
                        break;
                    case "btnNew": New_Rcd();
                        break;
                    case "btnRecall": Mnu_Recall_Click(Mnu_Recall, eventArgs);
                        break;
                    case "btnFind": Mnu_Find_Click(Mnu_Find, eventArgs);
                        break;
                    case "btnAttachments": Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                        break;
                    case "btnCut": Mnu_Delete_Click(Mnu_Delete, eventArgs);
                        break;
                    case "btnPeriod": Mnu_Period_Click(Mnu_Period, eventArgs);
                        break;
                    case "btnUserDefinedFields": Mnu_UserDefinedFields_Click(Mnu_UserDefinedFields, eventArgs);
                        break;
                    case "btnNotes": Mnu_Notes_Click(Mnu_Notes, eventArgs);
                        break;
                    case "btnCalculate": Mnu_Calculate_Click(Mnu_Calculate, eventArgs);
                        break;
                    case "btnPrint": Mnu_Print_Click(Mnu_Print, eventArgs);
                        break;
                }
                if (_udfMan.IsBoltedEntryScreen)
                    skipBtnCmd = true;
            }
        }

        /// <summary>
        /// Executed when Enter the CommandButton.
        /// </summary>
        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // LstFcs is -1 while the pointer is over a command button and goes back to 0 when the
            // pointer leaves.
            LstFcs = -1;

        }

        /// <summary>
        /// Executed when Leave the CommandButton.
        /// </summary>
        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Executed when DataControl got clicked.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal Dta_Num = 0;
                // ' Display confirm save message if record is changed
                switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
                {
                    case 2: // Cancel
                        // These early returns happen before the data strip is disabled, so they do
                        // not leave the navigation buttons switched off.
                        return;
                    case MBMessageBox.vbYes:
                        {
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (IsRecordChanged() != 0)
                                return;
                            break;
                        }
                    case MBMessageBox.vbNo:
                        {
                            Changes = 0;
                            _udfMan.Changes = false;
                            Mnu_New_Click(Mnu_New, eventArgs);
                            break;
                        }
                }

                // ... Disable All Toolbar Buttons Temporarily
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                // Previous and Next move relative to LstRcd, which Dbs_Dsp_Rcd updates. Lookup
                // opens a window tied to Text1[0].
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst": // ...First Record
                        Dta_Num = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious": // ...Previous Record
                        Dta_Num = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup": // ...Unique Lookup
                        Dta_Num = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext": // ...Next Record
                        Dta_Num = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast": // ...Last Record
                        Dta_Num = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                }

                // A result of zero means no record was found and nothing is shown. Otherwise field
                // history mode is switched off before the record is displayed.
                if(Dta_Num > decimal.Zero)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, Dta_Num);
                }
            }

            // Re-enable all DataControl buttons that were disabled temporarily
            ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

            // Focus moves to the first input field only when the important-notes panel is hidden.
            if (this.ImportantNotes.Visible == false)
            {
                // Set the tab to the first input field
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Executed when Calculator button is clicked.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // WndSql is cleared before a lookup window opens. Only index 1, the line-notes window
            // over Grid1 and Text2, is handled, and it may update Changes.
            GlobalConstants.WndSql = "";
            switch (Array.IndexOf(this.Btn_Gtx, eventSender))
            {
                case 1: // ...Line Notes
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
            }
        }

        /// <summary>
        /// Executed when Lookup Button is Clicked.
        /// </summary>
        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The lookup writes into the Text1 box whose index matches the clicked button, and
            // filters by the phsnum and jobnum columns of ThsFle.
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(this.Btn_Sht, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        /// <summary>
        /// Executed when Enter the Lookup button.
        /// </summary>
        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            //' Set last button
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            //' Reset last button
            LstFcs = 0;
        }

        /// <summary>
        /// Executed when DrillDown button is clicked.
        /// </summary>
        private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // A control whose Tag names a restricted action returns before anything runs; a null
            // Tag skips the security check.
            System.Windows.Forms.Control control = (System.Windows.Forms.Control)eventSender;
            if(control.Tag != null)
            {
                if(FormManager.FormActionRestrictedSecurity(control.Tag.ToString()))
                {
                    return;
                }
            }

            string FlePth = string.Empty;
            int index = Array.IndexOf(this.Btn_View, eventSender);
            switch(index)
            {
                case 1: // ...Setup
					Mnu_Setup_Click(Mnu_Setup, eventArgs);
					break;
				case 2: // ...Submit
					Mnu_Submit_Click(Mnu_Submit, eventArgs);
					break;
				case 3: // ...Post
					Mnu_Post_Click(Mnu_Post, eventArgs);
					break;
				case 4: // ...Next
					Mnu_Next_Click(Mnu_Next, eventArgs);
					break;
				case 5: // ...Invoice
					// The invoice is found by matching Text1[38] against acrinv.lgrrec. Its record
					// number is put in GlobalConstants.DlgDrl before the acrinv table is shown.
					if (Text1[38].Text.Length > 0)
					{
						using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							FlePth = MiddleMan.GetField(connection, "acrinv", "RecNum", Text1[38].Text, "lgrrec");
							GlobalConstants.DlgDrl = FlePth;
							FormManager.Frm_Shw_Tbl("acrinv");
						}
					}
					else
					{
						MBMessageBox.mbMsgBox("No invoice record found!");
						return;
					}
					break;
			}

			// Only a button that is still enabled is toggled, and a disabled button stays
			// disabled.
			if (this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled == true)
            {
                // ...Refresh data control show changes made in child forms
                this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = false;
                this.Btn_View[Array.IndexOf(this.Btn_View, eventSender)].Enabled = true;
            }
        }

        /// <summary>
        /// Executed when lookup window button is clicked.
        /// </summary>
        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        // Works like the quick lookup above but opens the lookup window, with the same job column
        // filters.
        FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(this.Btn_Wnd, eventSender)], ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
        }

        /// <summary>
        /// Executed when Enter the lookup window button.
        /// </summary>
        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            //' Set last button
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            //' Reset last button
            LstFcs = 0;
        }

        /// <summary>
        /// Executed when Checkbox is clicked.
        /// </summary>
        private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // -1 marks the record as changed, which IsRecordChanged reads when the form asks
            // whether to save.
            Changes = -1;
        }

        /// <summary>
        /// Executed when Checkbox is changed.
        /// </summary>
        private void Check1_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Forwarding the state change means both a click and a change of CheckState mark the
            // record as changed.
            Check1_Click(eventSender, eventArgs);
        }

      /// <summary>
        /// Executed when Checkbox gets focus.
        /// </summary>
        private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // ' Select the text of a control when it received focus
            FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(this.Check1, eventSender)]);
        }

        private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // ' Key Down function for Check Boxes
            short KeyCode = (short)eventArgs.KeyCode;
            // In field history mode every key is swallowed so the box cannot change; F12 on a box
            // with recorded changes shows that field's history from headerHistories.
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox item = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, item.DataField, "Vendor", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
            }
            else
            {
                // Outside history mode the key goes to the shared check box handler, and the
                // security indicator is refreshed when security display is on.
                FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(this.Check1, eventSender)], KeyCode);

                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(this.Check1, eventSender)]);
                }
            }
        }
    }
    #endregion
}
