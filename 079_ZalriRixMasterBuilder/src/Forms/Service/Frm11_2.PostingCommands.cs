/*
 * Menu handlers for the service work order form post work orders to invoices, print the current
 * record, toggle the print-notes setting, build a purchase order from material lines, list quotes,
 * recall, save, and save then print. Both posting paths follow the same order: load the record
 * into the controls with Dsp_Rcd, check its status and grid, run Dsp_Ttl, fill dates and period
 * with Set_Dte, then save with Sav_Inv. Data passes to other windows through GlobalConstants
 * fields, such as GlbPstWrk and MultPstRtn for the selection list and PrtRecNum for reports. Form
 * fields shared with other handlers include postMultipleToCurrentPeriod, which Mnu_PostMult_Click
 * sets and Set_Dte reads, and lastNewRecordNumber, which Mnu_Save_Click clears and the print
 * handlers read when the record had no number.
 */
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Interfaces;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.OBDBC;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Service.WorkOrderSettings;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Bootstrap;
using ZalriRix.Messaging;
using ZalriRix.DateUtilities;
namespace ZalriRix.MasterBuilder.Forms.Service {
	internal partial class Frm11_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {
		
		/// <summary>
		/// Builds a list of status 7 work orders, lets the user pick some in
		/// PostMultipleWorkOrders, then posts each pick by loading it into this form, checking it,
		/// setting its dates and saving it as an invoice, and finally reports how many saves
		/// succeeded.
		/// </summary>
		public void Mnu_PostMult_Click(Object eventSender, EventArgs eventArgs)
		{
		    // The menu item's Tag carries the security action key, and a restricted action leaves
		    // before any query runs.
		    if ((eventSender as ToolStripMenuItem).Tag != null && FormManager.FormActionRestrictedSecurity((eventSender as ToolStripMenuItem).Tag.ToString()))
		    {
		        return;
		    }
			// A true result from Sec_Msg for the current user and FrmSave ends the handler, as it
			// does in the other saving handlers here.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			using (var con = DatabaseConnection.singleton.Database.CreateConnection())
			{

                var tempid = 0;
                var pstrecs = 0;
                var lst = 0;
                var strarrayjob = "";
                var strarrayrecnum = "";
                var strings = new StringBuilder();
                strings.Append(string.Empty); 
                var i = decimal.Zero;

                var sortcol = decimal.Zero;
                var sorttype = string.Empty;
                var sortdrilist = string.Empty;
                
                
                // Each row is read at positions 1 to 10 in the order of this list, so position 1
                // is recnum, 3 and 4 are the client number and name, 5 to 7 the employee, and 8 to
                // 10 the three dates.
                sortdrilist = "srvinv.recnum,srvinv.invnum,srvinv.clnnum,reccln.clnnme,srvinv.empnum,employ.fstnme,employ.lstnme,srvinv.findte,srvinv.schdte,srvinv.dspdte";

                // A record qualifies when any one of its finish, schedule or dispatch dates is on
                // or before today and later than 01/01/1980, and results are ordered by finish
                // date, then dispatch date, then recnum.
                sorttype = "Select " + sortdrilist + " From srvinv, reccln, employ, srvinv Inner Join reccln On srvinv.clnnum = reccln.recnum, srvinv Inner Join employ on srvinv.empnum = employ.recnum Where srvinv.status = 7 And ((srvinv.findte <= #" +
                           MBDate.CurDte() + "# and srvinv.findte > #01/01/1980#) Or (srvinv.schdte <= #" + MBDate.CurDte() + "# and srvinv.schdte > #01/01/1980#) Or (srvinv.dspdte <= #" + MBDate.CurDte() + "# and srvinv.dspdte > #01/01/1980#)) Order by srvinv.findte,srvinv.dspdte,srvinv.recnum";

                string[] strspltline = new string[11];
                
                var rowData = con.ReadData(sorttype);
                var dataSrvinv = rowData.GetFieldData();
                // rowIndex only advances inside the inner loop, which appends rows while their
                // recnum matches. For rows with recnum 5, 5, 8 it writes two lines for 5, stops
                // when it reads 8, and the outer pass restarts at that row. At the end of the
                // data, -1 ends the inner loop.
                for (int rowIndex = 0; rowIndex < dataSrvinv.Count; )
                {
                    strspltline = dataSrvinv[rowIndex].ConvertToStringArray();
                    sortcol = strspltline[1].Str_Num_Val();
                    i = sortcol;
                    while (i == sortcol)
                    {
                        var empFname = string.Empty;
                        // The employee text is added only when empnum is positive, but its tab is
                        // always written so the later columns keep their positions.
                        if (strspltline[5].Str_Num_Val() > decimal.Zero)
                        {
                            empFname = strspltline[5] + " - " + strspltline[6] + " " + strspltline[7];
                        }
                        // One tab-separated line per row, ended by "\r", which is the format the
                        // selection window receives through GlbPstWrk.
                        strings.Append(strspltline[1] + "\t" + strspltline[2] + "\t" + strspltline[3] + " - " + strspltline[4] + "\t" + empFname + "\t" + strspltline[8] + "\t" + strspltline[9] + "\t" + strspltline[10] + "\r");
                        rowIndex++;
                        if (rowIndex < dataSrvinv.Count) // there is data
                        {
                            strspltline = dataSrvinv[rowIndex].ConvertToStringArray();
                            i = strspltline[1].Str_Num_Val();
                        }
                        else
                        {
                            i = decimal.MinusOne;
                        }
                    }
                }

                // The builder started empty, so zero length means the query returned no rows.
                if (strings.ToString().Length == 0)
				{
					MBMessageBox.mbMsgBox("There are no Service Work Orders to post!");
					return;
				}

				// The selection window takes its list from GlbPstWrk, and its picks are read from
				// MultPstRtn as soon as the call returns. MultPstRtn is then cleared so a later
				// run cannot reuse an old selection.
				GlobalConstants.GlbPstWrk = "";
				GlobalConstants.GlbPstWrk = strings.ToString();
				FormManager.Frm_Shw_Frm(PostMultipleWorkOrders.DefInstance, 1);

				strarrayrecnum = GlobalConstants.MultPstRtn;
				GlobalConstants.MultPstRtn = "";

				if (strarrayrecnum.Trim().Length > 0)
                {
                    // The company option decides whether the PostingOptions dialog appears: with
                    // none selected the user picks an option, and with apply-new-date only the
                    // date entry is shown. The choice, date and cancel flag are read from the
                    // settings before its default instance is killed and the dialog disposed, so
                    // the next posting starts fresh.
                    WorkOrderPostingOption postingOption = GetCompanyPostingOption(con);
                    string newPostingDate = string.Empty;
                    bool cancel = false;
                    if (postingOption == WorkOrderPostingOption.eNoneSelected || postingOption == WorkOrderPostingOption.eApplyNewDate)
                    {
                        PostingOptionSettings s = PostingOptionSettings.DefInstance;
                        if (postingOption == WorkOrderPostingOption.eApplyNewDate)
                        {
                            s.DisplayInvoiceDateEntryOnly = true;
                        }

                        FormManager.Frm_Shw_Frm(PostingOptions.DefInstance, 1);
                        newPostingDate = s.InvoiceDate;
                        postingOption = (Frm11_2.WorkOrderPostingOption)s.SelectedPostingOption;
                        cancel = s.Cancel;

                        s.KillDefInstance();
                        PostingOptions.DefInstance.Dispose();
                        if (cancel)
                        {
                            return;
                        }
                    }

                    var bolcont = false;

                    // When periods come from transaction dates, Yes keeps the per-record period,
                    // No sets postMultipleToCurrentPeriod so Set_Dte uses the company default
                    // period, and Cancel posts nothing. Without that setting, a plain Yes/No
                    // confirmation is shown.
                    if (GlobalConstants.UsePeriodSetFromDate)
                    {
                        postMultipleToCurrentPeriod = false;

                        var argvMSG = "Reminder: The selected work order(s) will be invoiced." + GlobalConstants.CrtLnf;
                        argvMSG = argvMSG + "Due to your company settings, the program will set the posting period using the transaction date on each record." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                        argvMSG = argvMSG + "Do you want to continue?" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf;
                        argvMSG = argvMSG + "Click No to post to the current period, " + LedgerProps.DefaultPeriod.ToString() + ".";
                        var ans = MBMessageBox.mbMsgBox(argvMSG, (int) Microsoft.VisualBasic.MsgBoxStyle.YesNoCancel);

                        if (ans == (int)Microsoft.VisualBasic.MsgBoxResult.Cancel)
                        {
                            return;
                        }
                        else if (ans == (int)Microsoft.VisualBasic.MsgBoxResult.No)
                        {
                            postMultipleToCurrentPeriod = true;
                            bolcont = true;
                        }
                        else if (ans == (int)Microsoft.VisualBasic.MsgBoxResult.Yes)
                        {
                            bolcont = true;
                        }
                    }
                    else
                    {
                        var ans = ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: The selected work order(s) will be invoiced." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", (int)Microsoft.VisualBasic.MsgBoxStyle.YesNo | (int)Microsoft.VisualBasic.MsgBoxStyle.Question);
                        if (ans == (int)Microsoft.VisualBasic.MsgBoxResult.Yes)
                        {
                            bolcont = true;
                        }
                    }
                    if (bolcont == true)
                    {
                        // Str_Nxt_Str takes the next "\r"-separated entry from strarrayrecnum,
                        // which is passed by ref, and the loop relies on the string shrinking to
                        // end.
                        while (strarrayrecnum.Length > 0)
                        {
                            strarrayjob = MBString.Str_Nxt_Str(1, ref strarrayrecnum, "\r").Trim();
                            // The status is read again from the loaded controls, so a work order
                            // whose status is no longer 7 since the list was built is skipped with
                            // a message, and the batch goes on.
                            Dsp_Rcd(con, strarrayjob.Str_Num_Val());
                            if (ServInvComb[1].Text.Str_Num_Val() != 7)
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post work order that has already been posted by another user.\n\nPosting process will continue for any remaining records that have been selected.", (int)Microsoft.VisualBasic.MsgBoxStyle.Information);
                                continue;
                            }
                            var billflag = false;
                            // Any grid line with text in column 12 marks the work order as partly
                            // billed, and the whole record is skipped.
                            for (int k = 1; k <= GridManager.Fnd_Lst(Grid2); k++)
                            {
                                if (Grid2.get_TextMatrix(k, 12).Length > 0)
                                {
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post partially billed records. Complete the billing process through 'Create Partial Invoice' on the Options menu.\n\nPosting process will continue for any remaining records that have been selected.", (int)Microsoft.VisualBasic.MsgBoxStyle.Information);
                                    billflag = true;
                                    break;
                                }
                            }
                            if (billflag)
                                continue;
                            // A -1 from Dsp_Ttl skips this record. Otherwise the dates are set for
                            // posting and the record is saved. A nonzero Sav_Inv result counts as
                            // posted, while a zero result with tempid set stops the remaining
                            // records.
                            if (Dsp_Ttl(con, lst) == -1)
                            {
                                ZalriRix.Messaging.MBMessageBox.mbMsgBox("The posting process will continue for any remaining records that have been selected.", (int)Microsoft.VisualBasic.MsgBoxStyle.Information);
                            }
							else
							{
								Set_Dte(2, postingOption, newPostingDate);
                                if (Sav_Inv(2, -1, ref tempid, lst, true) != 0)
                                {
                                    pstrecs = pstrecs + 1;
                                }
                                else
                                {
                                    if (tempid != 0)
                                    {
                                        break;
                                    }
                                }
                            }
						}
						if (pstrecs > 0)
						{
							MBMessageBox.mbMsgBox(pstrecs + " invoice(s) posted.");
						}
						// Change tracking is reset and the form cleared, so the last record loaded
						// by the batch is not left looking like an unsaved edit.
						Changes = 0;
                        _udfMan.Changes = false;
                        Mnu_New_Click(Mnu_New, eventArgs);
					}
				}
			}
		}
		/// <summary>
		/// The record number is captured before any save, because a new record shows 0 and only
		/// gets its number through lastNewRecordNumber after saving.
		/// </summary>
		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string recText = Text1[0].Text;
			// Case 2 leaves without printing. Case 6 saves first and stops if the record still
			// reports changes, meaning the save did not complete.
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					if (recText.Str_Num_Val() == 0) { recText = lastNewRecordNumber.ToString(); }
					break;
			}
			// The report selector takes PrtRecNum as a "table.column,value" string together with
			// the menu numbers 11, 2 and 0.
			GlobalConstants.PrtRecNum = "srvinv.recnum," + recText;
			GlobalConstants.RptMn1 = 11;
			GlobalConstants.RptMn2 = 2;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		/// <summary>
		/// Flips the menu check and stores the new state as text ("True" or "False") in the MscTbl
		/// row whose dtanme is the padded, upper-cased key, the same key form used for the MscTbl
		/// lookup in Mnu_PurchOrd_Click.
		/// </summary>
		public void mnu_Prt_Nte_Click(Object eventSender, EventArgs eventArgs)
		{
			var strMform = "";
			Mnu_Prt_Nte.Checked = !Mnu_Prt_Nte.Checked;
			strMform = "M11M2PrtNte";
			strMform = strMform.Str_Pad_Wrd(150);
			using (var con = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (var transaction = con.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_Prt_Nte.Checked.ToString(), strMform.ToUpper(), "dtanme");
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException z)
				{
					// A SQL failure is logged and shown. The menu check has already been flipped
					// by then.
					Sage.Diagnostics.Log.Exception(z);
					MessageStrings.ShowSQLErrorMessage(z.Message);
				}
			}
		}
		/// <summary>
		/// Posts only the work order now shown, after security, save-permission, selection-window,
		/// status and billing checks.
		/// </summary>
		public void Mnu_PstRec_Click(Object eventSender, EventArgs eventArgs)
		{
		    if ((eventSender as ToolStripMenuItem).Tag != null && FormManager.FormActionRestrictedSecurity((eventSender as ToolStripMenuItem).Tag.ToString()))
		    {
		        return;
		    }
			var Changes = 0;
			int tempid = 0;
			int lstswork = 0;
			int lst = 0;
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			using (var con = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Refuses to post while an open PostMultipleWorkOrders list holds this record.
				// Each list line starts with the recnum, so its numeric value is compared with the
				// current record number.
				var currec = Text1[0].Text.Str_Num_Val();
				foreach (Form tempFormObj in Application.OpenForms)
				{
					if (tempFormObj.Name == "PostMultipleWorkOrders")
					{
						for (int i = 0; i <= PostMultipleWorkOrders.DefInstance.List1.Items.Count - 1; i++)
						{
						    var selectedItem = PostMultipleWorkOrders.DefInstance.List1.Items[i].ToString();
						    var selectedRcd = selectedItem.Str_Num_Val();
						    if (currec == selectedRcd)
						    {
						        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to post. You need to first close the Work Order Selection for Posting window.");
						        return;
						    }
						}
					}
				}
               
				// Posting needs the status combo to still match LstSts and to be 7. The status is
				// then read again from srvinv, to catch a posting by another user since the record
				// was loaded.
				if (LstSts == ServInvComb[1].Text.Str_Num_Val())
				{
					lstswork = (int) ServInvComb[1].Text.Str_Num_Val();
					if (lstswork == 7)
					{
						if (MiddleMan.GetField(con, "srvinv", "status", Text1[0].Text, "recnum").Str_Num_Val() != 7)
						{
							MBMessageBox.mbMsgBox("This work order has already been posted by another user.", 64, "");
							return;
						}
						// The invoice number is validated only for a record that already has a
						// number.
						if (Text1[0].Text.Str_Num_Val() > decimal.Zero)
						{
						    if (!Valid_Invoice_Num())
						    {
						        return;
						    }
						}
						for (int i = 1; i <= GridManager.Fnd_Lst(Grid2); i++)
						{
							if (Grid2.get_TextMatrix(i, 12).Length > 0)
							{
								MBMessageBox.mbMsgBox("Unable to post partially billed records. Complete the billing process through 'Create Partial Invoice' on the Options menu.", 64);
								return;
							}
						}
                        WorkOrderPostingOption postingOption = GetCompanyPostingOption(con);
                        string newPostingDate = string.Empty;
                        bool cancel = false;
                        if (postingOption == WorkOrderPostingOption.eNoneSelected || postingOption == WorkOrderPostingOption.eApplyNewDate)
                        {
                            PostingOptionSettings s = PostingOptionSettings.DefInstance;
                            if (postingOption == WorkOrderPostingOption.eApplyNewDate)
                            {
                                s.DisplayInvoiceDateEntryOnly = true;
                            }

                            FormManager.Frm_Shw_Frm(PostingOptions.DefInstance, 1);
                            newPostingDate = s.InvoiceDate;
                            postingOption = (Frm11_2.WorkOrderPostingOption)s.SelectedPostingOption;
                            cancel = s.Cancel;

                            s.KillDefInstance();
                            PostingOptions.DefInstance.Dispose();
                            if (cancel)
                            {
                                return;
                            }
                        }

                        // Only a Yes goes on to totals, dates and the save. A -1 from Dsp_Ttl or
                        // Sav_Inv leaves before the status combo is reset to LstSts.
                        if (MBMessageBox.mbMsgBox("Reminder: This work order will be invoiced." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", (int) Microsoft.VisualBasic.MsgBoxStyle.YesNo | (int) Microsoft.VisualBasic.MsgBoxStyle.Question) == (int)Microsoft.VisualBasic.MsgBoxResult.Yes)
						{
							if (Dsp_Ttl(con, lst) == -1)
							{
								return;
							}
							Set_Dte(2, postingOption, newPostingDate);
                            Changes = Sav_Inv(2, 0, ref tempid, lst, true);
                            if (Changes == -1)
                            {
                                return;
                            }
							ListBoxManager.Lst_Dft_Cmb(1, ServInvComb[1], LstSts.ToString());
						}
					}
					else
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("The posting option is only for invoicing existing work orders!", 64, "");
						return;
					}
				}
				else
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("The posting option is only for invoicing existing work orders!", 64, "");
					return;
				}
			}
		}
		/// <summary>
		/// Shorthand for callers without a posting choice. The option is treated as eNoneSelected,
		/// which for Opr 2 means today's date.
		/// </summary>
		private void Set_Dte(int Opr)
		{
            Set_Dte(Opr, WorkOrderPostingOption.eNoneSelected, string.Empty);
		}

        /// <summary>
        /// Opr 1 fills the date in Text1[76] with today only when it is empty and records that in
        /// strfindte. Opr 2 picks the date from the posting option. Both then set the period when
        /// it is derived from dates, and recompute the fields in Text1[11] and Text1[12] from
        /// DueTerm and DscTerm.
        /// </summary>
        private void Set_Dte(int Opr, WorkOrderPostingOption postingOption, string newPostingDate)
        {
            var duedte = string.Empty;
            var discdte = string.Empty;
            var newdte = string.Empty;
            var strfindte = false;
            var onlypostatentry = false;
            if (Opr == 1)
            {
                if (Text1[76].Text.Trim().Length == 0)
                {
                    Text1[76].Text = MBDate.CurDte();
                    strfindte = true;
                }
            }
            else if (Opr == 2)
            {
                switch (postingOption)
                {
                    // With no option or the system-date option, today's date replaces any existing
                    // date.
                    case WorkOrderPostingOption.eNoneSelected:
                    case WorkOrderPostingOption.eUseSystemDate:
                        Text1[76].Text = MBDate.CurDte();
                        break;
                    // An existing date is kept and onlypostatentry is set, so that non-empty
                    // Text1[11] and Text1[12] values also survive below.
                    case WorkOrderPostingOption.eUseExistingDate:
                        if (Text1[76].Text.Length == 0)
                        {
                            Text1[76].Text = MBDate.CurDte();
                        }
                        else
                        {
                            onlypostatentry = true;
                        }
                        break;
                    case WorkOrderPostingOption.eApplyNewDate:
                        Text1[76].Text = newPostingDate;
                        break;
                    default:
                        break;
                }
            }

            using (var con = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // The period is changed only when the company derives it from dates. It is
                // computed from Text1[76] unless the user chose the current period in
                // Mnu_PostMult_Click, and if no period can be found for the date, the company
                // default is used.
                if (GlobalConstants.UsePeriodSetFromDate)
                {
                    if (postMultipleToCurrentPeriod)
                    {
                        SetPeriodToCompanyDefault(con, false);
                    }
                    else
                    {
                        int resultPeriod = -1, resultFiscalYear = -1;
                        bool isOpeningBalance = false;
                        if (FormManager.CanSetPostingPeriodFromDate(con, this.mbToolBar1, Text1[76].Text, out resultPeriod, out resultFiscalYear, isOpeningBalance))
                        {
                            this.mbToolBar1.SetPostingPeriodOnButton(resultPeriod, resultFiscalYear);
                            FormManager.UpdatePeriodInfoFields(con, this.mbToolBar1, Text1[47], Text1[95], Text1[99]); // Post Per, Fiscal Yr, Base Year
                            // After the period fields are refreshed, Text1[111] is given the same
                            // value as Text1[99].
                            Text1[111].Text = Text1[99].Text;
                        }
                        else
                        {
                            SetPeriodToCompanyDefault(con, false);
                        }
                    }
                }
            }
            // For posting, the status combo is set through Lst_Set_Itm with "5" and then
            // Lst_Dft_Cmb with "1" before the save runs.
            if (Opr > 1)
            {
                var whatstatus = "5";
                ListBoxManager.Lst_Set_Itm(ServInvComb[1], ref whatstatus);
                ListBoxManager.Lst_Dft_Cmb(1, ServInvComb[1], "1");
            }
            newdte = Text1[76].Text;
            // Both derived dates are computed from Text1[76] through Dte_New_Trm, and an empty
            // result triggers the fallbacks below.
            duedte = MBDate.Dte_New_Trm(newdte, DueTerm);
            discdte = MBDate.Dte_New_Trm(newdte, DscTerm);
            // Rewritten when posting, when Opr 1 just filled the date, or when the field is empty.
            // For example, when posting with eUseExistingDate and Text1[11] already holds a date,
            // onlypostatentry blocks the inner test and the date is kept.
            if (Opr > 1 | strfindte | Text1[11].Text.Trim().Length == 0)
            {
                if (!onlypostatentry || Text1[11].Text.Trim().Length <= 0)
                {
                    if (duedte.Length > 0)
                    {
                        Text1[11].Text = duedte;
                    }
                    else
                    {
                        Text1[11].Text = newdte;
                    }
                }
            }
            if (Opr > 1 | strfindte || Text1[12].Text.Trim().Length == 0)
            {
                if (!onlypostatentry || Text1[12].Text.Trim().Length <= 0)
                {
                    if (discdte.Length > 0)
                    {
                        Text1[12].Text = discdte;
                    }
                    else
                    {
                        // The fallback copies Text1[11], which by now holds the new due date if it
                        // was rewritten above.
                        Text1[12].Text = Text1[11].Text;
                    }
                }
            }
        }
		/// <summary>
		/// Opens a new purchase order form filled from this work order's header and its qualifying
		/// material lines, with per-line taxability in the multi-state tax edition.
		/// </summary>
		public void Mnu_PurchOrd_Click(Object eventSender, EventArgs eventArgs)
		{
            if ((eventSender as ToolStripMenuItem).Tag != null && FormManager.FormActionRestrictedSecurity((eventSender as ToolStripMenuItem).Tag.ToString()))
            {
                return;
            }
			using (var con = DatabaseConnection.singleton.Database.CreateConnection())
			{
                var fprtname = string.Empty;
                var strpman = string.Empty;
                var strplocnme = string.Empty;
                System.Text.StringBuilder strgtmprn = new StringBuilder();
                strgtmprn.Append(string.Empty);
                var strgprtinfo = string.Empty;
                var strpla = string.Empty;
                var lsts = 0;
                var strmpman = string.Empty;
                var strnme = string.Empty;

                // Any result other than -1 from Dbs_Vfy_Grp(con, 6, 6, 1) ends the handler before
                // the form is built.
                if (DBFunctions.Dbs_Vfy_Grp(con, 6, 6, 1) != -1)
				{
					return;
				}
				System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
				var Frm6_6_1 = new Frm6_6_1();
				Frm6_6_1.BackgroundLoad();
				// The purchase order number is the next value for pchord.ordnum, and header fields
				// are copied from this form's Text1 controls.
				strnme = MiddleMan.GetNextField(con, "pchord.ordnum");
				Frm6_6_1.Text1[1].Text = strnme;
				Frm6_6_1.Text1[2].Text = MBDate.CurDte();
				Frm6_6_1.Text1[3].Text = Text1[42].Text;
				Frm6_6_1.Text1[3].BackColor = this.BackColor;
				Frm6_6_1.Text1[31].Text = Text1[79].Text;
				Frm6_6_1.Text1[35].Text = "4";
				Frm6_6_1.Text1[21].Text = Text1[14].Text;
				Frm6_6_1.Text1[27].Text = Text1[74].Text;
                Frm6_6_1.Text1[24].Text = Text1[8].Text;
				Frm6_6_1.Text1[23].Text = Text1[34].Text;
				Frm6_6_1.Text1[26].Text = Text1[48].Text;
				Frm6_6_1.Text1[32].Text = Text1[56].Text;
				Frm6_6_1.Text1[25].Text = Text1[58].Text;
				Frm6_6_1.Text1[7].Text = "Work Order Materials";
				Frm6_6_1.PchComb[1].SelectedIndex = 0;
				GlobalConstants.DlgTxt = "";
				strmpman = "M6M6M1Manufact";
				strmpman = strmpman.Str_Pad_Wrd(150).ToUpper();
				// An empty MscTbl value counts as "False", and only a non-"False" value adds the
				// manufacturer data to each line description.
				strpman = MiddleMan.GetField(con, "MscTbl", "DtaLin", strmpman, "dtanme");
				if (strpman.Length == 0)
				{
					strpman = "False";
				}
				var newitemarray = new GridManager.GridColumnValues();
				newitemarray.GridValues = new System.Collections.Generic.List<GridManager.GridColumnValues.GridValue>();
                var j = 0;
				
				#region Line Item Tax
				// In the multi-state tax edition, the Y/N taxability flags for slots 1 to 9 come
				// from the tax district in Text1[74]. If the actrec record in Text1[42] has the
				// same first field as that district, its own flags are read as overrides, and slot
				// 0 stays unused.
				var iTaxEd = ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition();
				bool bIsMultiStateTax = (iTaxEd == ZalriRix.BusinessLogic.ProductEdition.eMultiStateTax);
				int TaxDst = (int)Text1[74].Text.Str_Num_Val();
				var dMTax = Text1[42].Text.Str_Num_Val();
				string[] cmdTaxDst = new string[10];
				string[] cmdInvTax = new string[10];
				if (bIsMultiStateTax)
				{
					string szLoadedSQL = "";
					if (TaxDst > 0)
					{
						szLoadedSQL = MiddleMan.GetField(con, "taxdst", "mattax,labtax,eqptax,subtax,othtax,usrcs6,usrcs7,usrcs8,usrcs9", TaxDst.ToString(), "recnum");
						for (int iCtrl = 1; iCtrl < 10; iCtrl++)
						{
							cmdTaxDst[iCtrl] = MBString.Str_Nxt_Stx(ref szLoadedSQL, "\t");
						}
					}

					if (dMTax > decimal.Zero)
					{
						szLoadedSQL = MiddleMan.GetField(con, "actrec", "slstax,csttym,csttyl,csttye,csttys,csttyo,usrcs6,usrcs7,usrcs8,usrcs9", dMTax.ToString(), "Recnum");
						int iTDst = (int)MBString.Str_Nxt_Stx(ref szLoadedSQL, "\t").Str_Num_Val();
						if (iTDst == TaxDst)
						{
							for (int iCtrl = 1; iCtrl < 10; iCtrl++)
							{
								cmdInvTax[iCtrl] = MBString.Str_Nxt_Stx(ref szLoadedSQL, "\t");
							}
						}
					}
				}
				#endregion
				
				for (int i = 1; i <= GridManager.Fnd_Lst(Grid2); i++)
				{
					if (Grid2.get_TextMatrix(i, 9).Str_Num_Val() > decimal.Zero) // i is current line # in invoice
					{
						if (Grid2.get_TextMatrix(i, 1).Str_Num_Val() > decimal.Zero) // srvinv # = existing inv
						{
							continue;
						}
						lsts = (int) Grid2.get_TextMatrix(i, 14).Str_Num_Val();
						if (lsts < 2 || lsts > 4)
						{
							j = j + 1;
							if (Grid2.get_TextMatrix(i, 3).Trim().Length > 0)
							{
								// The tkfprt lookup returns tab-separated name, manufacturer name
								// and manufacturer number. Each pass of the loop reads three
								// fields, and the last pass sets the values used here.
								strplocnme = MiddleMan.GetField(con, "tkfprt", "prtnme,mannme,mannum", Grid2.get_TextMatrix(i, 3).Str_Num_Val().ToString(), "recnum");
								while (strplocnme.Length > 0)
								{
									fprtname = MBString.Str_Nxt_Str(1, ref strplocnme, "\t");
									strgtmprn = new System.Text.StringBuilder(MBString.Str_Nxt_Str(1, ref strplocnme, "\t"));
									strgprtinfo = MBString.Str_Nxt_Str(1, ref strplocnme, "\t");
								}
								if (strgtmprn.ToString().Length > 0)
								{
									strgtmprn.Append("; ");
								}
								if (strgprtinfo.Length > 0)
								{
									strgprtinfo = strgprtinfo + "; ";
								}
								if (strpman == "False")
								{
									strpla = fprtname;
								}
								else
								{
									// The part name is cut so the whole description fits in 75
									// characters. A 10-character manufacturer name plus "; " and
									// an 8-character number plus "; " leave 53 characters for the
									// name.
									strpla = 
										strgtmprn.ToString() + strgprtinfo +
										fprtname.Substring(0, Math.Min(fprtname.Length, 75 - (strgtmprn.ToString().Length + strgprtinfo.Length)));
								}
							}
							else
							{
								// Lines without a part reference use the description text in grid
								// column 4.
								strpla = Grid2.get_TextMatrix(i, 4);
							}
							GridManager.AddBlankRowToList(Grid1, j, ref newitemarray.GridValues);
							GridManager.SetGridCellText(j, 1, Grid2.get_TextMatrix(i, 3), ref newitemarray.GridValues);
							GridManager.SetGridCellText(j, 2, strpla, ref newitemarray.GridValues);
							GridManager.SetGridCellText(j, 3, Grid2.get_TextMatrix(i, 5), ref newitemarray.GridValues);
							GridManager.SetGridCellText(j, 4, Grid2.get_TextMatrix(i, 6), ref newitemarray.GridValues);
							GridManager.SetGridCellText(j, 5, Grid2.get_TextMatrix(i, 9), ref newitemarray.GridValues);
							GridManager.SetGridCellText(j, 15, Grid2.get_TextMatrix(i, 14), ref newitemarray.GridValues);

							#region Line Item Tax
							// The line's column 14 value picks the slot. A non-empty record
							// override replaces the district flag, and Y/N become Yes/No for
							// column 16.
							if (bIsMultiStateTax && TaxDst > 0)
							{
								string szInvLC = "";
								if (cmdTaxDst[lsts] != null) szInvLC = cmdTaxDst[lsts].ToUpper();
								if (dMTax > decimal.Zero && cmdInvTax[lsts] != null && cmdInvTax[lsts].Length > 0) szInvLC = cmdInvTax[lsts].ToUpper();
								if (szInvLC == "Y") szInvLC = "Yes";
								else if (szInvLC == "N") szInvLC = "No";
								GridManager.SetGridCellText(j, 16, szInvLC, ref newitemarray.GridValues);
							}
							#endregion
						}
					}
				}
				// The new form's own taxability lookups run before the lines are put into its
				// grid, and the wait cursor is cleared only after the form has been shown.
				Frm6_6_1.GetTaxDistrictCostTypeTaxability(con);
				Frm6_6_1.GetJobCostTypeTaxability(con);
				GridManager.Grd_Put(Frm6_6_1.Grid1, 1, newitemarray, true);
				FormManager.Frm_Shw_Frm(Frm6_6_1, 1);
				System.Windows.Forms.Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// The grid window reads its query, title and drill flag from GlobalConstants, and here it
		/// lists records with status 6 under the title "Quotes".
		/// </summary>
		public void Mnu_Quotes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgTxt = "Select srvinv.recnum,srvinv.ordnum,srvinv.clnnum,srvinv.orddte,srvinv.dscrpt,srvinv.slspsn,srvinv.invttl From srvinv Where status = 6 order by srvinv.recnum";
			GlobalConstants.DlgTtl = "Quotes";
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}
		/// <summary>
		/// After the same save prompt used for printing, Frm_Lst_Rcd returns a record number
		/// through LstRcd, and only a positive number is loaded.
		/// </summary>
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			var currec = (decimal) 0;
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
                    return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
                        return;
					}
					break;
			}
			currec = FormManager.Frm_Lst_Rcd(ref LstRcd, this);
			if (currec > decimal.Zero)
			{
				using (var con = DatabaseConnection.singleton.Database.CreateConnection())
				{
				    Dsp_Rcd(con, currec);
				}
			}
			FormManager.Frm_Nxt_Tab(this);
		}
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			int newInvNum = 0;
			// Cleared so the print handlers cannot pick up a number left by an earlier save.
			lastNewRecordNumber = 0;

			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}
			// The flag stays set through the save and the dispatch board refresh, and is cleared
			// only afterwards.
			ignorePriorityChange = true;

			int tempRecNum = 0;
			Sav_Inv(1, 0, ref tempRecNum, newInvNum, false);

			// Update dispatch board if open
			if (mDispatchBoard == null && FormManager.CountFormsInCollection("DispatchBoard") > 0)
			{
				mDispatchBoard = (DispatchBoard)FormManager.Frm_Get_Dispatch();
			} 
			if (mDispatchBoard != null && mDispatchBoard.Visible)
			{
				mDispatchBoard.UpdateBoard();
			}

			ignorePriorityChange = false;
		}
		/// <summary>
		/// Saves and prints without the prompt that Mnu_Print_Click shows. A record with no changes
		/// goes straight to Mnu_Print.
		/// </summary>
		private void Mnu_SavePrint_Click(System.Object sender, System.EventArgs e)
		{
			if (IsRecordChanged() != 0)
			{
				// Taken before saving, because a new record shows 0 and only gets its number
				// through lastNewRecordNumber after the save.
				decimal oldRecordNum = Text1[0].Text.Str_Num_Val();

				Mnu_Save.PerformClick();

				if (IsRecordChanged() != 0)
				{
					return;
				}

				decimal recordnumber = 0;
				if (oldRecordNum > decimal.Zero)
				{
					recordnumber = oldRecordNum;
				}
				else
				{
					recordnumber = lastNewRecordNumber;
				}
				GlobalConstants.PrtRecNum = "srvinv.recnum," + recordnumber;
				GlobalConstants.RptMn1 = 11;
				GlobalConstants.RptMn2 = 2;
				GlobalConstants.RptMn3 = 0;
				FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
			}
            else
            {
                Mnu_Print.PerformClick();
            }
        }
    } // vbxForm
} // namespace ZalriRix.MasterBuilder.Forms.Service
