/*
 * Runs the menu commands of a service record form that keeps its fields in the Text1 control array
 * and its lines in Grid1 and Grid2. The commands delete the shown record and its linked rows, open
 * the dispatch board, list client or location equipment, exit, copy a record once or on a
 * repeating schedule, find records, jump to the ledger transaction, save display preferences to
 * MscTbl, and reset the form to a blank record. Several commands set GlobalConstants dialog fields
 * just before they show a shared modal form such as GridForm or Queries. The Changes flag and
 * IsRecordChanged decide whether the exit, copy and reset paths prompt, save first or stop.
 * New_Rcd does the reset and first offers to save pending edits.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.MBErrorHandling;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.SageBaseUI.Fonts;

using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.UserMessages;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.E10;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.Forms.Service;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessObjects;
using ZalriRix.Messaging;
using ZalriRix.BusinessObjects.Service;
using ZalriRix.Refresh.RefreshManager;
using ZalriRix.RefreshManager;
using ZalriRix.SharedWithWebApi;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.SageBaseUI.UserExperience;
using ZalriRix.SharedBetweenClientAndServer.Telemetry;

namespace ZalriRix.MasterBuilder.Forms.Service
{
	internal partial class Frm11_2
		: ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
				#region User Events

				/// <summary>
				/// Deletes the record whose number is in Text1[0], but only when its stored srvinv
				/// status is from 6 to 10. It leaves at once when the user lacks delete rights, and
				/// does nothing when the number is zero or less, as on an unsaved record.
				/// </summary>
				public void Mnu_DeleteRec_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Stays 0 and is passed unchanged to Dbs_Del_Rcd as the prior status.
                Int32 intPriorStatus = 0;
                String strDeleteSQLStatement = string.Empty;
                Int32 intStatus = 0;
                Decimal lngRecord = 0;

                if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
                    return;

                lngRecord = MBString.Str_Num_Val(Text1[0].Text);

                if (lngRecord > 0)
                {
                    // The status is read from the database by recnum, not from the form. For
                    // example, status 7 passes the range check, while status 5 falls through to
                    // the message that only void records can be deleted.
                    intStatus = (Int32)MBString.Str_Num_Val(MiddleMan.GetField(conn, "srvinv", "status", lngRecord.ToString(), "recnum"));
                    if (intStatus >= 6 && intStatus <= 10)
                    {
                        CpyTxt = FormManager.Frm_Cpy_Txt(this);
                        // If the user declines the confirmation, nothing is deleted and the
                        // handler ends.
                        if (DBFunctions.Dbs_Cnf_Del())
                        {
                            try

                            {
                                // The child deletes, the attachment delete and the header delete
                                // all share one transaction. Commit is reached only when
                                // Dbs_Del_Rcd returns true; otherwise the using block ends without
                                // Commit.
                                using (Transaction transaction = conn.BeginTransaction())
                                {
                                    //' Delete linked records
                                    strDeleteSQLStatement = "Select recnum from " + "srvlin" + " where recnum = " + lngRecord.ToString();
                                    // DeleteRecords takes a select statement that picks the rows
                                    // to remove. The srvlin, srvpmt and srvsch rows are matched on
                                    // the same recnum as the header and are removed before it.
                                    MiddleMan.DeleteRecords(transaction, strDeleteSQLStatement);

                                    strDeleteSQLStatement = "Select recnum from " + "srvpmt" + " where recnum = " + lngRecord.ToString();
                                    MiddleMan.DeleteRecords(transaction, strDeleteSQLStatement);

                                    strDeleteSQLStatement = "Select recnum from " + "srvsch" + " where recnum = " + lngRecord.ToString();
                                    MiddleMan.DeleteRecords(transaction, strDeleteSQLStatement);

                                    //Delete attachments
                                    _dropMan.DeleteAttachments(transaction);
                                    
                                    // The header row in srvinv is deleted last, after its linked
                                    // rows and attachments.
                                    if (DBFunctions.Dbs_Del_Rcd(transaction, "srvinv", lngRecord.ToString(), "recnum", intPriorStatus))
                                    {
                                        transaction.Commit();
                                        // After the commit the form is reset through the New
                                        // command. A refresh message carrying the deleted record
                                        // number is then sent through _dbMonitor, so dispatch
                                        // board views can react to the deletion.
                                        Mnu_New_Click(Mnu_New, eventArgs);
                                        Cursor.Current = Cursors.Default;
                                        RefreshMessage refreshMessage = new RefreshMessage(DatabaseConnection.singleton.Database.Name, DispatchBoardRefreshArea.Message, NotificationCause.WorkOrderDeleted);
                                        refreshMessage.WorkOrderNumber = lngRecord.ToString();
                                        _dbMonitor.Update(refreshMessage);
                                    }
                                }
                                // Returns whether or not the header delete succeeded. On failure
                                // the form keeps showing the record.
                                return;
                            }

                            catch (SQLException SQLErr)
                            {
                                // Only SQLException is caught here; it is logged and shown to the
                                // user, and any other exception propagates to the caller.
                                Log.Exception(SQLErr);
                                MessageStrings.ShowSQLErrorMessage(SQLErr.Message);
                                return;
                            }
                        }
                    }
                    else
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Only void invoices, quotes, work orders, routes and contracts can be deleted from file.");
                    }
                }
                                    
            }
        }
		
        /// <summary>
        /// Opens the dispatch board. The board is editable only when the 11-2 group rights check
        /// returns nonzero and the user either has save rights on this form (FrmSave nonzero) or is
        /// a supervisor.
        /// </summary>
        public void Mnu_Dispatch_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            Boolean makeEditable = false;

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Editable when the user passes the 11-2 group rights (as the main menu checks for the
                // board) and may save on this form.
                if (DBFunctions.Dbs_Vfy_Grp(conn, 11, 2, 0, true) != 0)
                    if (FrmSave != 0 || Security.IsCurrentUserSupervisor)
                        makeEditable = true;
                    else
                        makeEditable = false;
            }

            // The connection is used only for the rights check and is already disposed here. The
            // board also receives this form's delete rights before it is shown.
            mDispatchBoard = (DispatchBoard)FormManager.Frm_Get_Dispatch();
            mDispatchBoard.IsEditable = makeEditable;
            mDispatchBoard.HasDeleteRights = mblnHasFormDeleteRights;
            FormManager.Frm_Shw_Frm(mDispatchBoard);
		}

		/// <summary>
		/// Lists the equipment of the client in Text1[4] in the shared GridForm dialog. The
		/// dialog's query, title and edit mode are passed through GlobalConstants, which must be
		/// set before Frm_Shw_Frm is called.
		/// </summary>
		public void Mnu_EquipCln_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // With no client entered, the user is told so, focus moves to the client field, and no
            // grid is shown.
            if (Text1[4].Text.Length == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display client equipment. No client entered!", ZalriRix.MasterBuilder.UIManagement.Constants.cMsgBoxInfo);
                FormManager.Frm_Set_Fcs(Text1[4]);
                return;
            }

            GlobalConstants.DlgEdt = 0;
            GlobalConstants.ClnLoc = FormManager.Frm_Fst_Str(Text1[4]);
            // The client text goes through Str_Num_Val, so only its numeric value enters the
            // query. Rows are ordered by location number.
            GlobalConstants.DlgTxt = "Select srveqp.locnum,srveqp.eqpnum,srveqp.eqpnme,srveqp.manfct,srveqp.eqpmdl,srveqp.sernum,srveqp.sitloc From srveqp Where srveqp.recnum = " + MBString.Str_Num_Val(Text1[4].Text).ToString() + " order by srveqp.locnum";
            GlobalConstants.DlgTtl = "Client Equipment";
            FormManager.Frm_Shw_Frm(null, UIManagement.Constants.cShwVrMdl, "GridForm");
		}

		/// <summary>
		/// Lists the equipment of one client location, using the same GlobalConstants handoff to
		/// GridForm as the client equipment command.
		/// </summary>
		public void Mnu_EquipLoc_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (Text1[4].Text.Length == 0 || Text1[5].Text.Length == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display equipment for Location. Both Client and Location need to be entered!", ZalriRix.MasterBuilder.UIManagement.Constants.cMsgBoxInfo);
                // Focus goes to the client field when it is empty, and otherwise to the location
                // field.
                if(Text1[4].Text.Length == 0)
                    FormManager.Frm_Set_Fcs(Text1[4]);
                else
                    FormManager.Frm_Set_Fcs(Text1[5]);
                return;
            }

            GlobalConstants.DlgEdt = 0;
            // The query filters on both the numeric client value and the numeric location value.
            GlobalConstants.DlgTxt = "Select srveqp.eqpnum,srveqp.eqpnme,srveqp.manfct,srveqp.eqpmdl,srveqp.sernum,srveqp.sitloc From srveqp Where srveqp.recnum = " + MBString.Str_Num_Val(Text1[4].Text).ToString() + " and srveqp.locnum = " + MBString.Str_Num_Val(Text1[5].Text).ToString() + " ";
            GlobalConstants.DlgTtl = "Location Equipment";
            FormManager.Frm_Shw_Frm(null, UIManagement.Constants.cShwVrMdl, "GridForm");
		}

		/// <summary>
		/// Closes the form after the exit prompt. OK closes at once and Cancel keeps the form open.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(this.IsRecordChanged()))
            {
                case ZalriRix.MasterBuilder.UIManagement.Constants.dbsOK:
                    break;
                case ZalriRix.MasterBuilder.UIManagement.Constants.dbsCancel:
                    return;
                case ZalriRix.MasterBuilder.UIManagement.Constants.dbsSave:
                    // On Save, the form closes only if the save cleared every change. A save that
                    // fails or is refused leaves IsRecordChanged nonzero, and the form stays open.
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (this.IsRecordChanged() != 0)
                        return;
                    break;
            }
            this.Close();
        }


		/// <summary>
		/// Copies the shown saved record. In single mode it builds one unsaved copy on the form; in
		/// repeat mode it saves a series of copies, each one advanced in time from the one before.
		/// </summary>
		public void Mnu_ExptCopy_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string tmpDate = string.Empty;
            string baseDate = string.Empty;

            // A menu item whose Tag names a restricted security action stops the command before
            // any work is done.
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }

            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Int32 intMarkup = 0;
                Int32 i = 0;

                // The copy starts from the saved record, so any pending edits block it.
                if (IsRecordChanged() != 0)
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Changes need to be saved prior to using this copy function!", ZalriRix.MasterBuilder.UIManagement.Constants.cMsgBoxInfo);
                    return;
                }

                bool blnCopySingle = false;
                int lngCpyRpt = 0;
                int lngCpyTms = 0;
                int lngCpyFrm = 0;
                bool blnCpyAtm = false;
                bool blnCpyCcl = false;

                // Shown modally, so the settings below are read only after the user closes the
                // copy dialog.
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(CopyWorkOrders.DefInstance, UIManagement.Constants.cShwVrMdl);

                // Every setting is read into locals before KillDefInstance and Dispose are called
                // on the settings and dialog instances.
                blnCopySingle = CopyWorkOrderSettings.DefInstance.IsSingleCopy;
                lngCpyRpt = CopyWorkOrderSettings.DefInstance.RepeatEvery;
                lngCpyTms = CopyWorkOrderSettings.DefInstance.NumberOfTimes;
                lngCpyFrm = CopyWorkOrderSettings.DefInstance.TimeSchedule;
                blnCpyAtm = CopyWorkOrderSettings.DefInstance.IncludeAttachments;
                blnCpyCcl = CopyWorkOrderSettings.DefInstance.CancelCopy;

                CopyWorkOrderSettings.DefInstance.KillDefInstance();

                CopyWorkOrders.DefInstance.Dispose();

                // A cancelled dialog ends the command with nothing copied.
                if (!blnCpyCcl)
                {
                    if (blnCopySingle == true)
                    {
                        // Copy, New and Paste, in that order, bring the shown content into a fresh
                        // record. Text1[79] and Text1[1] then get new values from GetNextField,
                        // and Text1[2] and Text1[51] are set to the current date, with Text1[103]
                        // following Text1[51].
                        Mnu_Copy.PerformClick();
                        Mnu_New.PerformClick();
                        Mnu_Paste.PerformClick();

                        Text1[79].Text = MiddleMan.GetNextField(conn, Text1[79].DataField);
                        Text1[1].Text = MiddleMan.GetNextField(conn, Text1[1].DataField);
                        Text1[2].Text = MBDate.CurDte();
                        Text1[51].Text = MBDate.CurDte();
                        Text1[103].Text = Text1[51].Text;
                        Text1[19].Text = string.Empty;
                        Text1[22].Text = string.Empty;
                        Text1[20].Text = string.Empty;
                        Text1[23].Text = string.Empty;
                        Text1[21].Text = string.Empty;
                        Text1[13].Text = string.Empty;

                        Text1[24].Text = string.Empty;
                        Text1[26].Text = string.Empty;
                        Text1[25].Text = string.Empty;
                        Text1[27].Text = string.Empty;
                        Text1[32].Text = string.Empty;

                        Grid2.Redraw = false;
                        // Clears columns 11 to 13 of each Grid2 row from 1 to the last used row.
                        // Redraw is off during the loop so the grid repaints once at the end.
                        for (i = 1; i <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid2); i++)
                        {
                            Grid2.set_TextMatrix(i, 11, "");
                            Grid2.set_TextMatrix(i, 12, "");
                            Grid2.set_TextMatrix(i, 13, "");
                        }
                        Grid2.Redraw = true;

                        // Grid1 is cleared completely, then a blank new row is set up.
                        Grid1.Redraw = false;
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Clr_Grd(Grid1);
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
                        Grid1.Redraw = true;

                        Text1[76].Text = string.Empty;
                        Text1[38].Text = string.Empty;
                        Text1[16].Text = string.Empty;
                        Text1[37].Text = string.Empty;
                        Text1[41].Text = string.Empty;
                        Text1[100].Text = string.Empty;
                        Text1[44].Text = string.Empty;
                        Text1[102].Text = string.Empty;
                        Text1[45].Text = string.Empty;
                        Text1[106].Text = string.Empty;

                        // The client and location of the pasted record are stored in LstLoc and
                        // pcurLastClient.
                        LstLoc = MBString.Str_Num_Val(Text1[5].Text);
                        pcurLastClient = MBString.Str_Num_Val(Text1[4].Text);

                        // Totals are recalculated, and Changes is set to -1 so the copy counts as
                        // unsaved until the user saves it.
                        Mnu_Calculate.PerformClick();
                        Changes = -1;
                    }
                    else
                    {
                        // Repeat mode runs only when both the interval and the count are positive.
                        // Otherwise nothing is copied and no message is shown.
                        if (lngCpyRpt > 0 && lngCpyTms > 0)
                        {
                            // The record number is blanked and the line guids are cleared before
                            // the first save.
                            Text1[0].Text = "";
                            this.ClearLineGuids();
                            Text1[41].Text = "";
                            Text1[100].Text = "";
                            Text1[44].Text = "";
                            Text1[102].Text = "";
                            Text1[45].Text = "";
                            Text1[106].Text = "";
                            Text1[51].Text = MBDate.CurDte();
                            Text1[103].Text = Text1[51].Text;

                            // Redetermine tax rates for copy with selected client and location since client may
                            // have changed since the last time copy rates have been determined

                            decimal exemptTaxAmount = MBString.Str_Num_Val(Text1[120].Text);
                            // A nonzero sum of the three override amounts triggers the clearing
                            // below. For example, 0 + 0 + 12.50 gives a nonzero sum, so all four
                            // amounts are blanked and the client defaults and the province tax
                            // rates are loaded again.
                            decimal taxableTaxAmount = MBString.Str_Num_Val(Text1[121].Text);
                            decimal totalTaxAmount = MBString.Str_Num_Val(Text1[122].Text);

                            // If the original transaction had some overrides on sales tax rates, prompt that sales tax
                            // rates for new transactions will be blank. If the user chooses to override sales tax information
                            // again, this is a simple task.

                            if (exemptTaxAmount + taxableTaxAmount + totalTaxAmount != 0)
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("The original record contained overridden sales tax rates which were cleared for the new record(s). If you want to override the tax rates on the new record(s), click on Override Sales Tax Rates under the Options menu.");
                                Text1[120].Text = "";                           // Exempt tax amount
                                Text1[121].Text = "";                           // Taxable tax amount
                                Text1[122].Text = "";                           // Total tax amount
                                Text1[123].Text = "";                           // Chargeable tax amount
                                Get_Cln_Dft(conn, MBString.Str_Num_Val(Text1[4].Text).ToString());
                                this.SetCanadaTaxRatesFromLocationProvince(conn);
                            }

                            string tmpStr = "5";
                            ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref tmpStr);
                            ListBoxManager.Lst_Dft_Cmb(1, ServInvComb[1], "7");

                            // Each pass gets new numbers from GetNextField, advances the dates,
                            // clears the fields named below, and saves.
                            for (i = 1; i <= lngCpyTms; i++)
                            {
                                LstSts = 0;
                                Text1[79].Text = MiddleMan.GetNextField(conn, Text1[79].DataField);
                                Text1[1].Text = MiddleMan.GetNextField(conn, Text1[1].DataField);

                                // The due date in Text1[21] is used when it has a value; otherwise
                                // the date in Text1[2] is used. Both fields then receive the
                                // advanced date, so each pass builds on the one before. For
                                // example, with an interval of 2 and a count of 3, the three saved
                                // copies lie 2, 4 and 6 intervals past the starting date, counted
                                // on the schedule chosen by lngCpyFrm.
                                if (MBString.Str_Num_Val(Text1[21].Text) > 0)
                                    baseDate = Text1[21].Text;
                                else
                                    baseDate = Text1[2].Text;

                                tmpDate = DateFunctions.Dte_Adv_Wrk(conn, lngCpyFrm, baseDate, lngCpyRpt);
                                Text1[2].Text = tmpDate;       // rslced
                                Text1[21].Text = tmpDate;      // rstdue
                                Text1[24].Text = "";
                                Text1[25].Text = "";
                                Text1[26].Text = "";
                                Text1[27].Text = "";
                                Text1[32].Text = "";
                                for (int j = 1; j <= GridManager.Fnd_Lst(Grid1); j++)
                                {
                                    // The date in column 5 of each Grid1 row advances by the same
                                    // interval on each pass, and columns 10 to 14 are cleared.
                                    Grid1.set_TextMatrix(j, 5, DateFunctions.Dte_Adv_Wrk(conn, lngCpyFrm, Grid1.get_TextMatrix(j, 5), lngCpyRpt));
                                    Grid1.set_TextMatrix(j, 10, "");
                                    Grid1.set_TextMatrix(j, 11, "");
                                    Grid1.set_TextMatrix(j, 12, "");
                                    Grid1.set_TextMatrix(j, 13, "");
                                    Grid1.set_TextMatrix(j, 14, "");
                                }

                                // A save result other than -1 ends the whole command right away.
                                // The copies already saved stay saved, and the form is neither
                                // cleared nor reset.
                                if (Sav_Inv(1, -1, ref intMarkup, 0, false, blnCpyAtm) != -1)
                                {
                                    return; // Stop the loop
                                }
                                // The line guids are cleared after each save, so the next pass
                                // starts with none.
                                this.ClearLineGuids();
                            }
                            // The change flags are cleared before the reset, so the reset does not
                            // ask about the last saved copy.
                            Changes = CodePort.VBConstants.vbFalse;
                            _udfMan.Changes = false;
                            Mnu_New_Click(Mnu_New, eventArgs);
                        }
                    }
                }
            }
		}


        /// <summary>
        /// Opens the Queries dialog modally to find a record in the table named by ThsFle. FndQry
        /// stays -1 only while the dialog is open and is set back to 0 once it closes.
        /// </summary>
        public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            //' Find a Record
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;

            FormManager.Frm_Shw_Frm(Queries.DefInstance, UIManagement.Constants.cShwVrMdl);

            GlobalConstants.FndQry = 0;
        }

		/// <summary>
		/// Opens the ledger transaction table at the entry linked to this record. A saved record
		/// number and a link value in Text1[60] are both required.
		/// </summary>
		public void Mnu_GoTrans_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string strLgrec = string.Empty;

            if (MBString.Str_Num_Val(Text1[0].Text) > 0)
            {
                if (Text1[60].Text.Trim().Length > 0)
                {
                    using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Reads RecNum from the lgrtrn row whose lgrrec matches Text1[60], and
                        // passes it through DlgDrl to the table view that opens next.
                        strLgrec = ZalriRix.DataAccess.MiddleMan.GetField(conn, "lgrtrn", "RecNum", Text1[60].Text, "lgrrec");
                        GlobalConstants.DlgDrl = strLgrec;
                        FormManager.Frm_Shw_Tbl("lgrtrn");
                    }
                }
                else
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to locate matching record in Ledger Transaction table.");
                    return;
                }
            }
            else
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to first select an existing record!");
            }
        }

		/// <summary>
		/// Toggles hiding of assembly rows in Grid2 and keeps the current labor and parts setting.
		/// The new checked state is then written to MscTbl.
		/// </summary>
		public void Mnu_HideAssembly_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            string DtaNme = string.Empty;

			Mnu_HideAssembly.Checked = !Mnu_HideAssembly.Checked;

            if (Mnu_HideAssembly.Checked)
                GridManager.Grd_Arw(Grid2, 2, true, Mnu_HideLaborParts.Checked, -1);
            else
                GridManager.Grd_Arw(Grid2, 2, false, Mnu_HideLaborParts.Checked, -1);

            GridManager.Grd_Prop_Reset(Grid2, Text3, Btn_Gtx[2]);

			DtaNme = "M11M2HideAsm";
			// The key is padded with Str_Pad_Wrd to 150 and upper-cased when written, and dtalin
			// gets the checked state as True or False text.
			DtaNme = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(DtaNme, 150, false);

			using(Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using(Transaction transaction = conn.BeginTransaction())
					{
						// assign
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_HideAssembly.Checked.ToString(), DtaNme.ToUpper(), "dtanme");                
						transaction.Commit();
                    
					} // cleans up transaction
                    
				}
                
                catch (SQLException SQLErr)
                {
                    // A failed write is logged and shown to the user. The menu check and the grid
                    // keep the new state even though it was not saved.
                    Log.Exception(SQLErr);
                    MessageStrings.ShowSQLErrorMessage(SQLErr.Message);
                    return;
                }
            }
        }

		/// <summary>
		/// Toggles hiding of labor and parts rows in Grid2 and keeps the current assembly setting.
		/// The state is stored under its own MscTbl key in the same way as the assembly setting.
		/// </summary>
		public void Mnu_HideLaborParts_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            string DtaNme = string.Empty;

			Mnu_HideLaborParts.Checked = ! Mnu_HideLaborParts.Checked;

            if (this.Mnu_HideLaborParts.Checked)
                GridManager.Grd_Arw(Grid2, 2, this.Mnu_HideAssembly.Checked, true);
            else
                GridManager.Grd_Arw(Grid2, 2, this.Mnu_HideAssembly.Checked, false);

			DtaNme = "M11M2HideLbrPrt";
			DtaNme = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(DtaNme, 150, false);

			using(Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using(Transaction transaction = conn.BeginTransaction())
					{

						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_HideLaborParts.Checked.ToString(), DtaNme.ToUpper(), "dtanme");                
						transaction.Commit();
                    
					} // cleans up transaction
                    
				}
                
                catch (SQLException SQLErr)
                {
                    Log.Exception(SQLErr);
                    MessageStrings.ShowSQLErrorMessage(SQLErr.Message);
                    return;
                }
            }
		}

		/// <summary>
		/// Changes is passed by reference, so the image viewer can mark the record as changed.
		/// </summary>
		public void Mnu_Image_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			ZalriRix.MasterBuilder.IO.FileIO.Fil_Img_Vew(Text1[78], ref Changes, ThsFle);
		}

		/// <summary>
		/// Toggles the manufacturer details option and stores it in MscTbl. Only the stored value
		/// and the check mark change here; no grid is redrawn.
		/// </summary>
		public void Mnu_ManufactDetails_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            string DtaNme = string.Empty;

			Mnu_ManufactDetails.Checked = ! Mnu_ManufactDetails.Checked;

			DtaNme = "M11M2Manufact";
			DtaNme = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(DtaNme, 150, false);

			using(Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
                try
				{
					using(Transaction transaction = conn.BeginTransaction())
					{

						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_ManufactDetails.Checked.ToString(), DtaNme.ToUpper(), "dtanme");                
						transaction.Commit();
                    
					} // cleans up transaction
                    
				}
                
                catch (SQLException SQLErr)
				{
                    Log.Exception(SQLErr);
                    MessageStrings.ShowSQLErrorMessage(SQLErr.Message);
                    return;
                }
            }
        }

		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            // Use button click so that _resetToNew flag gets turned off.
            mbToolBar1.toolStrip_CommandButtons.Items["btnNew"].PerformClick();
		}

		/// <summary>
		/// Resets the form to a blank record after offering to save. ignorePriorityChange stays
		/// true during the reset and is set back to false on the cancel path, on the failed save
		/// path and at the end.
		/// </summary>
		private void New_Rcd()
		{
            ignorePriorityChange = true;
        	string DtaNme = string.Empty;
	        string sMyName = string.Empty;
	        string time = string.Empty;

            // Hide alert notes
            AlertNotes.Visible = false;
            Mnu_ViewEmailHistory.Enabled = false;

			var result = FormManager.Frm_Ext_Msg(this.IsRecordChanged());
			
            switch (result)
			{
				case ZalriRix.MasterBuilder.UIManagement.Constants.dbsOK:
					break;
				case ZalriRix.MasterBuilder.UIManagement.Constants.dbsCancel:
					ignorePriorityChange = false;
					return;
				case ZalriRix.MasterBuilder.UIManagement.Constants.dbsSave:
					Mnu_Save_Click(Mnu_Save, new System.EventArgs());
					// If the save leaves changes pending, the reset is abandoned and the current
					// record stays on screen.
					if(this.IsRecordChanged() != 0) { ignorePriorityChange = false; return; }
					break;
			}

			mstrRecNum = "";
			mintLstStat = 0;
			ServInvComb[1].Enabled = true;

            var tmpStr = "";
            ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref tmpStr);

            // In the PsaOffline edition every Canadian tax column is shown, and the tax override
            // options are turned off.
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.PsaOffline)
            {
                this.SetPstTaxColumnsVisible(true);
                this.SetGstTaxColumnsVisible(true);
                this.SetHstTaxColumnsVisible(true);
                this.Mnu_OverrideSalesTaxRates.Enabled = false;
                this.allowCanadaSalesTaxEntry = false;
                this.Mnu_OverrideSalesTaxAmount.Enabled = false;
                this.Mnu_OverrideSalesTaxAmount.Checked = false;
                this.SetPSTLabelsForQuebec(string.Empty);
            }

            // This flag is true only while the form and grids are being cleared. Redraw on both
            // grids is off for the same span.
            this.blnDisplayingRcdNewRcd = true;

            Grid1.Redraw = false;
            Grid2.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);

            ImportantNotes.Visible = false;

            //Initialize Drop manager
            _dropMan.ClearAll();

            //Clear edited records for Field History
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            this.sortedEditableGridWithLineNum = false;
            this.IsShowingFieldHistory = false;

            lastNewRecordNumber = 0;

            _udfMan.ClearData();
            RefreshCustomFields();
            FormManager.SetUDFDefaults(_udfMan);
            if (_udfMan.IsBoltedEntryScreen)
            {
                ShowCustomFieldsScreen(true, true);
            }


            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
            Grid1.Redraw = true;
            Grid2.Redraw = true;

            this.blnDisplayingRcdNewRcd = false;

            this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);

            // Commands that need a saved record are disabled. Paste, Period and Calculate stay
            // available for new entry.
            Mnu_Delete.Enabled = false;
            Mnu_DeleteRec.Enabled = false;
            Mnu_GoTrans.Enabled = false;
            Mnu_ExptCopy.Enabled = false;
            Mnu_NewWkOrd.Enabled = false;
            Mnu_PstRec.Enabled = false;
            Mnu_WrkOrder.Enabled = false;
            Mnu_PayHist.Enabled = false;
            this.mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;
            this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            Mnu_Period.Enabled = true;
            this.mbToolBar1.SetCommandButtonEnablement("btnCalculate", true);
            Mnu_Calculate.Enabled = true;
            mbToolBar1.SetWorkOrderNotesImage(true);
            
            this.ClearPostingPeriodFields();
            
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Uses the period from the date when the type value in ServInvComb[1] is below 4
                // and Text1[76] has text. Otherwise the company default period is used.
                if (MBString.Str_Num_Val(ServInvComb[1].Text) < 4 && Text1[76].Text.Length > 0)
                {
                    this.SetPeriodFromDate(conn, false);
                }
                else
                {
                    this.SetPeriodToCompanyDefault(conn, true);
                }
            }

            // Reset "All Types" selected
            tmpStr = "5";
            ZalriRix.MasterBuilder.UIManagement.ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref tmpStr);

            // Clears the cached client, location, pricing and terms values that other handlers
            // compare against.
            LstLoc = 0; //' Location number
            LstSts = 0;
            pcurLastClient = 0; // LstCln
            SrvCon = 0;         // Selling Price Override, Contact ID
            ClnDsc = 0;
            ClnBas = 0;
            time = ""; //Tim
            sMyName = ""; //SlpRep

            DtaNme = "";
            EmpLoc = ""; //LstLoc
            LstEmp = ""; //LstEmp
            DftEqp = ""; //DftEqp
            DscTerm = ""; //DscTerm
            DueTerm = ""; //DueTerm
            ClnSrs = ""; //ClnSrs

            GlobalConstants.ClnLoc = "";

            MkupTbl = ""; //MkupTbl - Markup Table
            pblnCreatedFromTakeoff = false;
            EntDta = "";
            LckEdt = 0;

            // Set focus on first column/row and set arrows visible on grid 2
            GridManager.Grd_Arw(Grid2, 2, false, false, -1);

            SSTab1.Tag = null;

            FormManager.Frm_Set_Fcs(Text1[0]);

            Mnu_Template.Enabled = true;
            Text1[86].TabStop = false;
            Text1[89].TabStop = false;

            chkOverride_NonTax.TabStop = false;
            chkOverride_Taxable.TabStop = false;

            Enable_Markup(true);

            ignorePriorityChange = false;
            hasSavedDepositAmount = false;
            
            Changes = CodePort.VBConstants.vbFalse;
            _udfMan.Changes = false;

            // This check has to run before _serviceInvoiceToVoid is cleared below. When a void was
            // in progress, the toolbar gets back the last posting period and year that were set.
            if (_serviceInvoiceToVoid != null && _serviceInvoiceToVoid.RecordNumber > 0)
            {
                mbToolBar1.SetPostingPeriodOnButton(this._lastPeriodSet, this._lastPostingYearSet);
            }

            // Reset properties and fields for voiding WOs
            _serviceInvoiceDisplayed = null;
            _serviceInvoiceToVoid = null;
            _userCanEditPostedRecord = false;
            _udfMan.EditedRecordToVoid = 0;

            // Reset taxing rates
            this.gstRate = 0;
            this.pstRate = 0;
            this.hstRate = 0;
            this.isPstCompounded = false;
            this.isClientGSTHSTExempt = false;
            this.isClientPSTExempt = false;
        } // New_Rcd

        #endregion User Events
    } // class Frm11_2

} // namespace ZalriRix.MasterBuilder.Forms.Service
