using Microsoft.VisualBasic;
using System.Collections.Generic;
using is100connect.shared;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.RefreshManager;
using ZalriRix.Refresh.RefreshManager;
using ZalriRix.ServiceClient.ClientHelpers;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;
using System.Linq;
using PelraRo.Licensing.Client;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_6 : VbxForm
    {
		public void Mnu_Delete_Click(Object eventSender, System.EventArgs eventArgs)
		{
			int LstSrc = 0;
			string Msgtxt = string.Empty;
			string WrkSql = string.Empty;
			string revHstry = string.Empty;
			string WrkNum = string.Empty;
			// The delete-rights check comes before any connection is opened, so a refused user
			// causes no database work.
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights)) return;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
			// The current screen text is kept so that Paste can still offer it after the delete
			// clears the form.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			
			//HERE check to make sure no ledger entries
			WrkNum = MBString.Str_Num_Val(Text1[0].Text).ToString();
			// Any ledger line posted to this client under the LgrDed[2] account blocks the delete,
			// whatever its amount.
			WrkSql = " Select recnum from lgtnln"  + 
				" where lgtnln.lgract = " + LedgerProps.LgrDed[2] + " And lgtnln.subact = " + WrkNum;
			
			if (MiddleMan.Dbs_Qry_Cnt(connection, WrkSql) > 0)
			{
				MBMessageBox.mbMsgBox("Unable to delete. Client#" + WrkNum + " has ledger activity.");
				return;
			}
			
			//check to make sure no open service invoices
			string tmpstr = "recnum,status";						

			// Fields come back from index 1, so snbsran[1] is recnum and snbsran[2] is status, in
			// the order they are selected here.
			revHstry = "Select " + tmpstr + " from srvinv Where clnnum = " + WrkNum;
			string[] snbsran = new string[3];
			RowData rowData = connection.ReadData(revHstry);
			List<string> data = rowData.GetFieldData();
			bool IsOpenServiceInvoices = false;
			List<decimal> draftServiceInvoices = new List<decimal>();
			foreach (string parsedItem in data)
			{
				snbsran = MBString.ConvertToStringArray(parsedItem);
				// A status below 4 stops the whole delete. A status from 6 to 10 marks a draft,
				// which is removed along with the client. Statuses 4, 5 and above 10 neither block
				// the delete nor get removed.
				decimal status = MBString.Str_Num_Val(snbsran[2]);
				//is incomplete
				if (status < 4)
				{
					IsOpenServiceInvoices = true;
					// One open invoice is enough to refuse, so the rest of the rows are not read.
					break;
				}
				//is draft
				else if (status >= 6 && status <= 10)
				{
					draftServiceInvoices.Add(MBString.Str_Num_Val(snbsran[1]));
				}
			}
			if (IsOpenServiceInvoices)
			{
				MBMessageBox.mbMsgBox("Unable to delete. Client#" + WrkNum + " has open service invoices/credits.");
				return;
			}
			//check to make sure no references
			if (DBFunctions.HasDeleteReferences(connection, MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum", ThsFle))	return;
			
			if (DBFunctions.Dbs_Cnf_Del())
			{
				try
				{
					// The drafts, the client row, its e-mail and fax list rows and its attachments
					// are all removed in one transaction. Any failed step rolls back and returns,
					// so nothing is half deleted.
					using (Transaction transaction = connection.BeginTransaction())
					{
						DispatchBoardRefreshMonitor dispatchBoardRefreshMonitor = new DispatchBoardRefreshMonitor();
						// The drafts go before the client row, so no draft is left behind when the
						// client is gone.
						foreach (decimal workOrder in draftServiceInvoices)
						{
							if (MiddleMan.DeleteRecord(transaction, "srvinv", workOrder.ToString(), "recnum"))
							{
								AttachmentsManager.DeleteAttachments(transaction, "srvinv", workOrder);
							}
							else
							{
								transaction.Rollback();
								return;
							}
							RefreshMessage unschedulingMessage = new RefreshMessage(DatabaseConnection.singleton.Database.Name, DispatchBoardRefreshArea.Unscheduling, NotificationCause.Deleted)
							{
								WorkOrderNumber = workOrder.ToString()
							};
							// Each deleted draft sends its own unscheduling refresh, so the
							// dispatch board stops showing that work order.
							dispatchBoardRefreshMonitor.Update(unschedulingMessage);
						}
						Dictionary<string, string> recLn = new Dictionary<string, string>();
						recLn.Add("recnum", WrkNum);
						if (DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, recLn, LstSrc))
						{
							//remove email reference
							WrkSql = "Select ent_id from emllst where ent_id = " + WrkNum + " and enttyp = 'C '";
							MiddleMan.DeleteRecords(transaction, WrkSql);
							//remove fax reference
							WrkSql = "Select ent_id from faxlst where ent_id = " + WrkNum + " and enttyp = 'C '";
							MiddleMan.DeleteRecords(transaction, WrkSql);
							_dropMan.DeleteAttachments(transaction);
						}
						else
						{
							// If the client row could not be deleted, the draft deletions above
							// are undone as well.
							transaction.Rollback();
							return;
						}
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				// The form is cleared only after a commit. A failed SQL call returns above and
				// leaves the record on screen.
				Mnu_New_Click(Mnu_New, eventArgs);
			}
            }
		}

		public void Mnu_Equipment_Click(Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[2], eventArgs);
		}

		public void Mnu_Exit_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// A result of 2 leaves the form open. A result of 6 saves first, and if changes still
			// remain afterwards the save failed, so the form stays open.
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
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
			
			Close();
		}
		public void Mnu_Find_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// FndQry is -1 only while the find screen is open. It is reset to 0 as soon as that
			// call returns.
			GlobalConstants.FndQry = - 1;
			
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			
			FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}
		public void mnu_Help_Click(Object eventSender, System.EventArgs eventArgs)
		{
			
		}

		public void Mnu_JobList_Click(Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[1], eventArgs);
		}
		public void Mnu_Locations_Click(Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[3], eventArgs);
		}

		public void Mnu_New_Click(Object eventSender, System.EventArgs eventArgs)
		{
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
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

			// The record reservation on the previous client is released before the screen is
			// cleared, so it is not held by an empty form.
			if (lastReservation.Length > 0)
			{
				clientRecordReservation.Release(lastReservation);
				lastReservation = string.Empty;
			}
			
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			_dropMan.ClearAll();
			ImportantNotes.Visible = false;
			
			// The history state is reset here because a blank record has no saved fields to show
			// history for.
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			sortedEditableGridWithLineNum = false;
			IsShowingFieldHistory = false;
			Mnu_ViewStatementEmailHistory.Enabled = false;

			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			//this empties the screen so let the user know they can add in any custom Fields; display the custom field screen to make it seem more obvious.
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			Btn_View[1].Enabled = false;
			Btn_View[2].Enabled = false;
			Btn_View[3].Enabled = false;
			Btn_View[4].Enabled = false;
			Btn_View[5].Enabled = false;
			Btn_View[6].Enabled = false;
			Btn_View[7].Enabled = false;
			Btn_View[9].Enabled = false;
            Btn_View[8].Enabled = false;
            Btn_View[10].Enabled = false;

			//if the user presses CTRL+V on a new record the paste would never be enabled,
			//so the option should be enabled from the start
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Paste.Enabled = true;
			Mnu_JobList.Enabled = false;
			Mnu_Equipment.Enabled = false;
			Mnu_Locations.Enabled = false;
			Mnu_ARInvoices.Enabled = false;
			Mnu_SrvInvoices.Enabled = false;
			Mnu_SrvContracts.Enabled = false;
			Mnu_SrvOrders.Enabled = false;
			Mnu_Delete.Enabled = false;
			Mnu_Payments.Enabled = false;
			Mnu_ServiceQuotes.Enabled = false;
			Mnu_CompletedOrders.Enabled = false;
			//Don't disable templates! They are used for all screens, not just Client
			Mnu_Template.Enabled = true;
			_DisplayedEmailList.Clear();
			_DisplayedFaxList.Clear();
			ResetPhoneSearch();
			
			// Changes is zeroed last because the clearing and defaulting steps above may set it.
			Changes = 0;
			_udfMan.Changes = false;
			Mnu_Inactive.Enabled = false;
			Mnu_Inactive.Checked = false;
		}
		public void Mnu_Notes_Click(Object eventSender, System.EventArgs eventArgs)
		{
			// The name is read before the notes editor runs, so the important-note popup uses the
			// name as it was when the editor opened.
			string clientName = Text1[28].Text;
			FormManager.Frm_Edt_Nte(Text1[28], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
			    DisplayImportantNote(clientName);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
		}
		public void Mnu_Paste_Click(Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			// Text1[26] and Text1[27] are blanked, and the line references in the grid are
			// cleared, so the pasted copy does not carry those values from the source record.
			Text1[26].Text = "";
			Text1[27].Text = "";
			ClearLineRef();
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

			foreach (UDFObject udfColumn in _copyUDMan.UDFData)
			{
				// Custom field values are matched by TableDotField. A field that exists only in
				// the copied set is skipped.
				var udfObject = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				if (udfObject != null)
					udfObject.Value = udfColumn.Value;
			}
			_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
			//displays a message to the user to fill out the fields
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, false);
			}
		}
		public void Mnu_Payments_Click(Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null &&
				FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			string txt = string.Empty;
			string WrkSql = string.Empty;
			string[] tmpa1 = new string[9];
			string[] tmpa2 = new string[8];
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				RowData rowData = default(RowData);
				List<string> parsedSubData = default(List<string>);
				txt = "";
				
				if (!FormManager.Frm_Vld_Rcd(Text1[0]))
					return;
				WrkSql = "Select acrinv.jobnum,acrpmt.dscrpt,acrinv.invnum,acrpmt.chkdte," + 
					"acrpmt.chknum,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd " + 
					"From acrpmt,acrinv,actrec,acrpmt inner join acrinv on acrpmt.recnum = acrinv.recnum,acrinv inner join actrec on acrinv.jobnum = actrec.recnum " + 
					"Where actrec.clnnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " " + 
					"And acrinv.status < 5 " +  
					"order by acrpmt.chkdte";
				
				tmpa1 = new string[9];
				rowData = connection.ReadData(WrkSql);
				List<string> data = rowData.GetFieldData();
				foreach (string parsedItem in data)
				{
					tmpa1 = MBString.ConvertToStringArray(parsedItem);
					// The payments are laid out tab-separated in the grid's column order. The
					// first part of each row names the invoice source.
					txt = txt + "A/R" + "\t" + tmpa1[1] + "\t" + tmpa1[2] + "\t" + tmpa1[3] + "\t" + tmpa1[4] + "\t" + tmpa1[5] + "\t" + tmpa1[6] + "\t" + tmpa1[7] + "\t" + tmpa1[8] + "\r";
				}
				
				WrkSql = "Select srvpmt.dscrpt,srvinv.invnum,srvpmt.chkdte,srvpmt.chknum,"  + 
					"srvpmt.amount,srvpmt.dsctkn,srvpmt.aplcrd " + 
					"From srvpmt,srvinv,srvpmt inner join srvinv on srvpmt.recnum = srvinv.recnum " + 
					"Where srvinv.clnnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " " + 
					"And srvinv.status < 5 " + 
					"order by srvpmt.chkdte";
				
				tmpa2 = new string[8];
				rowData = connection.ReadData(WrkSql);
				parsedSubData = rowData.GetFieldData();
				foreach (string parsedSubItem in parsedSubData)
				{
					tmpa2 = MBString.ConvertToStringArray(parsedSubItem);
					// The doubled tab leaves the Job column empty, because service payments have
					// no job. Without it, every later column would shift one place left.
					txt = txt + "Service" + "\t" + "\t" + tmpa2[1] + "\t" + tmpa2[2] + "\t" + tmpa2[3] + "\t" + tmpa2[4] + "\t" + tmpa2[5] + "\t" + tmpa2[6] + "\t" + tmpa2[7] + "\r";
				}
				
				GlobalConstants.DlgDta = txt;
				GlobalConstants.DlgTtl = "Payment History";
				GlobalConstants.DlgTag = "";
				GlobalConstants.DlgTag = GlobalConstants.DlgTag + ",acrinv.jobnum,acrpmt.dscrpt,acrinv.invnum,acrpmt.chkdte,acrpmt.chknum,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd";
                GlobalConstants.DlgFmt = "Row   |<Invoice Source|<Job           |<Description          |>Invoice#    |<Date      |>Trans#        |>Amount Paid   |>Discount Taken|>Credit Taken   ";

				GlobalConstants.DlgTxt = "";
				GlobalConstants.DlgEdt = 0;
				
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}
		public void Mnu_Print_Click(Object eventSender, System.EventArgs eventArgs)
		{
			switch(FormManager.Frm_Ext_Msg(IsRecordChanged()))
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
			
			if (Text1[0].Enabled == false)
			{
				// The report is tied to this record only when the key field is locked, which means
				// a record is loaded.
				GlobalConstants.PrtRecNum = "reccln.recnum," + Text1[0].Text;
			}
			GlobalConstants.RptMn1 = 3; //Client Module
			GlobalConstants.RptMn2 = 6; //Client Report#
			GlobalConstants.RptMn3 = 0; //Client Custom Report#
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
		public void Mnu_Recall_Click(Object eventSender, System.EventArgs eventArgs)
		{
			int Result = FormManager.Frm_Ext_Msg(IsRecordChanged());
			
			switch (Result)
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
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				//Show the list and return the list number
				Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}
		public void Mnu_Referred_Click(Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null &&
				FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			string Rcv = string.Empty;
			Rcv = Text1[0].Text;
			// Referrals need a client record that has been saved. A non-zero result from
			// Frm_Rec_Vld means it exists or was just saved.
			if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Rcv, "reccln", "referrals", "client") != 0)
			{
				GlobalConstants.DlgEdt = - 1;
				GlobalConstants.DlgSav = 0;
				GlobalConstants.DlgTxt = "Select referl.referd,referl.refdte,referl.refsle,referl.refnte " + 
					"from referl where referl.clnnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " " + 
					"order by referl.refdte";

				GlobalConstants.DlgTtl = "Referred";
				GlobalConstants.DlgParentFields = "referl.clnnum" + "\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
				GlobalConstants.ClnRef = Text1[0].Text.Trim() + " - " + Text1[1].Text.Trim();
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}
		public void Mnu_ReferrredBy_Click(Object eventSender, System.EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null &&
				FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			string Rcv = string.Empty;
			Rcv = Text1[0].Text;
			if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Rcv, "reccln", "referred by records", "client") != 0)
			{
				GlobalConstants.ReferByID = - 1;
				GlobalConstants.DlgEdt = - 1;
				GlobalConstants.DlgSav = 0;
				GlobalConstants.DlgTxt = "Select referl.clnnum,referl.refdte,referl.refsle,referl.refnte " + 
					"from referl where referl.referd = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " " + 
					"order by referl.refdte";

				GlobalConstants.DlgTtl = "Referred By";
				GlobalConstants.DlgParentFields = "referl.referd" + "\t" + MBString.Str_Num_Val(Text1[0].Text).ToString();
				GlobalConstants.ClnRef = Text1[0].Text.Trim() + " - " + Text1[1].Text.Trim();
				FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			}
		}

		/// <summary>
		/// Returns -1 when the record exists or was saved here, and 0 otherwise. A recnum of zero
		/// or less is refused with a message.
		/// </summary>
		public int Frm_Rec_Vld(ref int SavBtn, ref int SavSuc, string recnum, 
			string TblNme, string Dscrpt, string RecNme)
		{
			int result = 0;
			if (MBString.Str_Num_Val(recnum) > 0)
			{
				// A read-only key field counts as new. An editable one counts as new only when no
				// row with that recnum is found in the table.
				bool newClient = Text1[0].ReadOnly;
				//Check to see if current new client was already saved and coming from a different button/entry point or not
				if (!newClient)
				{
					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						if (!MiddleMan.RecordExists(connection, TblNme, recnum, "recnum"))
						{
							newClient = true;
						}
					}
				}

				if (newClient)
				{
					if (MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", the " + RecNme + " record needs to be saved." + "\n\n" + "Do you want to save this " + RecNme + " now?", 36) == (int)MsgBoxResult.Yes)
					{
						// SavBtn set to -1 stops Mnu_Save_Click from clearing the form after it
						// saves. SavSuc then shows whether the save succeeded.
						SavBtn = - 1;
						SavSuc = 0;
						Mnu_Save_Click(Mnu_Save, new System.EventArgs());
						SavBtn = 0;
						
						if (SavSuc != 0)
						{
							result = - 1;
						}
					}
				}
				else
				{
					result = - 1;
				}
			}
			else
			{
				MBMessageBox.mbMsgBox("Before entering " + Dscrpt + ", you need to first enter the " + RecNme + " number!");
			}
			return result;
		}
		public void Mnu_Save_Click(Object eventSender, System.EventArgs eventArgs)
		{
			int ClnCnt = 0;
			string Msgtxt = string.Empty;
			decimal WrkNum;
			WrkNum = default(decimal);
			string WrkSql = string.Empty;
			string revHstry = string.Empty;
			string LngTxt = string.Empty;
			string DscTxt = string.Empty;
			string PthTxt = string.Empty;

			string drft = string.Empty;
			string ClientName = string.Empty;
			string ReturnMessage = string.Empty;
			if (Convert.ToBoolean(MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))) return;
			
			WrkNum = MBString.Str_Num_Val(Text1[0].Text);
			
			//Copy physical address over to billing IF nothing is entered on the billing address and there's something entered on the physical address.
			if ((Text1[32].Text.Trim().Length == 0) && (Text1[33].Text.Trim().Length == 0) && (Text1[34].Text.Trim().Length == 0) && (Text1[53].Text.Trim().Length == 0) && (Text1[31].Text.Trim().Length == 0))
			{
				// The physical address is offered as the billing address only when all five
				// billing fields are blank and at least one physical field has text. The copy
				// happens before validation, so the copied values are checked too.
				if ((Text1[5].Text.Trim().Length > 0) || (Text1[6].Text.Trim().Length > 0) || (Text1[7].Text.Trim().Length > 0) || (Text1[52].Text.Trim().Length > 0) || (Text1[8].Text.Trim().Length > 0))
				{
					if (MBMessageBox.mbMsgBox("Do you want to copy the Physical Address to the Billing Address?", 36) == (int)MsgBoxResult.Yes)
					{
						Text1[32].Text = Text1[5].Text;
						Text1[33].Text = Text1[6].Text;
						Text1[34].Text = Text1[7].Text;
						Text1[53].Text = Text1[52].Text;
						Text1[31].Text = Text1[8].Text;
					}
				}
			}
			//Check For Valid Data
			if (FormManager.Frm_Vfy_Txt(this, WrkNum) == 0)
			{
				return;
			}
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
			{
				return;
			}

			drft = "";
			string customFieldsMissingRequired = string.Empty;

			// Custom fields are loaded if none are in memory, so the required-field checks below
			// have data to test.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			}

			//UDF Check For Valid Data
			if (_udfMan.UDFData.Count > 0)
			{
				//check isn't in the scope of the IF statement above because they might've just changed the Entry Screen to be bolted and have 0 existing UDFs
				if (customFields != null && customFields.Visible) //the Custom Fields screen is displayed
				{
					// Focus is moved before the check so that an open dropdown commits its value.
					customFields.Focus(); //close any dropdown boxes or something so the data gets updated. This is why it could break occassionally
					if (FormManager.Frm_Vfy_Txt(customFields, WrkNum) == 0)
					{
						return;
					}
					this.Focus();
				}
				else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
				{
					UserDefinedFields.DefInstance.HasInvalidEntry = true;
					ShowCustomFieldsScreen(false, true);
					return;
				}
			}

			if (!FormManager.HasUDFRequiredFields(_udfMan, WrkNum, out customFieldsMissingRequired))
			{
				//displays the error message and sets focus to the field that needs corrected
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.MissingTableDotField = customFieldsMissingRequired;
					customFields.Focus();
					customFields.SetFocusToMissingRequiredField();
					return;
				}
				UserDefinedFields.DefInstance.MissingTableDotField = customFieldsMissingRequired;
				ShowCustomFieldsScreen(false, true);
				return;
			}
			
			bool wasSuccessful = false;
			
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
					//Must save notes first since screen is considered a "button save"
					string agglomeratedNotePathAndGridData = string.Empty;
					// A WrkNum of 0 means the form save failed. Returning inside the using block
					// disposes the transaction without committing it.
					WrkNum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, drft, out agglomeratedNotePathAndGridData);
					if (WrkNum == 0)
					{
						return;
					}

					//read all email addresses for this client
					string emailListFromGrip = DBFunctions.Dbs_Read_Distribution_List(transaction, "emllst", "e_mail", Text1[0].Text, "C");
					// Each e-mail stored for this client is compared against the grid. A changed
					// address is updated in place, and one missing from the grid is deleted.
					while (!string.IsNullOrEmpty(emailListFromGrip)) //check for if the email is in the grip; if not then delete
					{
						//get the email from the VALUES( x,x,x,'x'); x part
						string email = MBString.Str_Nxt_Stx(ref emailListFromGrip, "\t");
						// Quotes are doubled so the address can sit inside the SQL literal. The
						// trailing space inside the quotes is part of the value being compared.
						string emailSql = "SELECT e_mail FROM emllst " + "WHERE ent_id = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And enttyp = 'C ' " + "And e_mail = '" + email.Replace("'", "''") + " '";

						//find if Email/Fax LineGuid (auto gen Guid in each grid to match up save/restores) exists in the grid
						string lineRef = FindLineRefForEmail(email);
						bool foundEmail = false;

						if (lineRef.Length > 0)  //use column check since saving needs to parse the grid itself which would be messy to reload it
						{
							string grdEmail = GetCellTextByLineRef(lineRef, 5);
							if (grdEmail.Length > 0)
							{
								foundEmail = true;
								//has the email address (grid could be empty)been changed from the one in the DB?
								if (grdEmail != email)
								{
									//if changed => update DB
									MiddleMan.Dbs_Upd_Qry(transaction, emailSql, "e_mail", grdEmail);
								}
							}
						}
						else //check if this Email/Fax is two entries in the DB and Grip has it but it's no longer linked to the current Guid
						{
							// With no line reference, the address is looked for anywhere in column
							// 5. This keeps rows that are no longer linked to their original guid.
							foundEmail = ScheduleEmailOrFaxExistsInGrid(email, 5);
						}

						//if not in the grid => delete
						if (!foundEmail)
						{
							MiddleMan.DeleteRecords(transaction, emailSql);
						}
					}

					//read all fax numbers for this client
					string faxListFromGrip = DBFunctions.Dbs_Read_Distribution_List(transaction, "faxlst", "faxnum", Text1[0].Text, "C");
					while (!string.IsNullOrEmpty(faxListFromGrip)) //check for if the fax is in the grip; if not then delete
					{
						string fax = MBString.Str_Nxt_Stx(ref faxListFromGrip, "\t");
						string faxSql = "SELECT faxnum FROM faxlst " + "WHERE ent_id = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " And enttyp = 'C ' " + "And faxnum = '" + fax.Replace("'", "''") + " '";

						//find if Email/Fax LineGuid (auto gen Guid in each grid to match up save/restores) exists in the grid
						string lineRef = FindLineRefForFax(fax);
						bool foundFax = false;

						//use column check since saving needs to parse the grid itself which would be messy to reload it
						if (lineRef.Length > 0)
						{
							// Fax numbers are held in grid column 7, where e-mail addresses use
							// column 5.
							string grdFax = GetCellTextByLineRef(lineRef, 7);
							if (grdFax.Length > 0)
							{
								foundFax = true;
								if (grdFax != fax)
								{
									MiddleMan.Dbs_Upd_Qry(transaction, faxSql, "faxnum", grdFax);
								}
							}
						}
						else //check if this Email/Fax is two entries in the DB and Grip has it but it's no longer linked to the current Guid
						{
							foundFax = ScheduleEmailOrFaxExistsInGrid(fax, 7);
						}

						//if not in the grid => delete
						if (!foundFax)
						{
							MiddleMan.DeleteRecords(transaction, faxSql);
						}
					}

					// New guids are assigned only after the e-mail and fax rows are reconciled, so
					// rows added in this session never match a stored entry.
					Assign_LineGuids(); //Assign LineGuids if they don't already exist
					Dictionary<string, string> recLn = new Dictionary<string, string>();
					recLn.Add("_idref", agglomeratedNotePathAndGridData);
					recLn.Add("recnum", WrkNum.ToString());
					DBFunctions.SaveGrid(transaction, "clncnt", Grid1, recLn);

					ClnCnt = 1;
					LngTxt = "";
					DscTxt = "";
					
					// The loop stops at the first checked option. If none is checked, ClnCnt ends
					// at 4, and 4 is what is stored in bilbas.
					for (ClnCnt = 1; ClnCnt <= 3; ClnCnt++)
					{
						if (Option1[ClnCnt].Checked)
						{
							break;
						}
					}

					LngTxt = "bilbas";
					DscTxt = ClnCnt.ToString();

					if (Check1[6].Checked)
					{
						// Eleven field names are added after bilbas, and eleven tabs are added
						// after its value. That gives 12 names matching 12 values, the last eleven
						// empty, so these vault fields are cleared.
						LngTxt = LngTxt + "\tvaltid\tvltnme\tvltmin\tvltlnm\tvltad1\tvltad2\tvltcty\tvltste\tvltzip\tvltcnt\tvlteml";
						DscTxt = DscTxt + "\t\t\t\t\t\t\t\t\t\t\t";
					}

					MiddleMan.IsUpdatedField(transaction, ThsFle, LngTxt, DscTxt, WrkNum.ToString(), "recnum", false);

					_dropMan.UpdateAttachments(WrkNum, WrkNum);
					_dropMan.Save(transaction);

					// The custom fields are re-pointed to the saved record number before they are
					// saved, so values for a new record attach to the right row.
					_udfMan.UpdateParentRecord(WrkNum); //Update the parent record ID for New records
					_udfMan.Save(transaction, agglomeratedNotePathAndGridData); //Save the Custom Field values.

					transaction.Commit();
					wasSuccessful = true;
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
			
			if (wasSuccessful)
			{
				if (GlobalConstants.AssNew == - 1)
				{
					DBFunctions.Dbs_Sav_Frm_AssNewMsg(WrkNum);
				}
				Changes = 0;
				_udfMan.Changes = false;
				SavSuc = - 1;
				// When the save was started from another entry point (SavBtn non-zero), the form
				// is left as it is for the caller.
				if (SavBtn != 0) return;
				Mnu_New_Click(Mnu_New, eventArgs);
				if (OnlFrm != 0)
				{
					// For a form opened from another screen, the saved number is passed back
					// through DlgTxt before the form closes.
					GlobalConstants.DlgTxt = WrkNum.ToString();
					Mnu_Exit_Click(Mnu_Exit, eventArgs);
				}
			}
		}

	/// <summary>
	/// Locates the guid that was assigned to the Grid's for Emails/Fax. This is used to compare the LineRef saved in the
    /// DB vs. what's in the grid on save. If it's different it will update the Db; if it's not found then there was a delete
    /// if it's not there and can't be deleted either: then the user changed the value from a saved name that created two row 
    /// entries previously one from the DB and one from the Grid
	/// </summary>
	/// <param name="emailAddress">Email that needs found in the grid</param>
	/// <returns>LineGuid (or empty string if not found)</returns>
		private string FindLineRefForEmail(string emailAddress)
        {
			string lineRef = string.Empty;

			foreach (KeyValuePair<string, string> item in _DisplayedEmailList)
            {
				if (item.Value == emailAddress)
				{
					lineRef = item.Key;
					break;
				}
            }

			return lineRef;
        }

        private string FindLineRefForFax(string fax)
        {
            string lineRef = string.Empty;

            foreach (KeyValuePair<string, string> item in _DisplayedFaxList)
            {
                if (item.Value == fax)
                {
                    lineRef = item.Key;
                    break;
                }
            }

            return lineRef;
        }

		private string GetCellTextByLineRef(string lineRef, int gridCol)
        {
			string gridText = string.Empty;
			// Grid rows start at 1. Column 11 holds each row's line reference.
			int findLen = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);
			
			for (int i = 1; i <= findLen; i++)
			{
				string currLineRef = Grid1.get_TextMatrix(i, 11);
				if (currLineRef == lineRef)
				{
					gridText = Grid1.get_TextMatrix(i, gridCol);
					break;
				}
			}

			return gridText;
        }

		private void Assign_LineGuids()
		{
			int findLen = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1);
			
			for (int i = 1; i <= findLen; i++)
			{
				if (Grid1.get_TextMatrix(i, 11).Length == 0)
				{
					string guid = Guid.NewGuid().ToString();
					// Dashes are removed and letters uppercased, so each reference is 32 uppercase
					// hexadecimal characters.
					guid = guid.Replace("-", "").ToUpper();
					Grid1.set_TextMatrix(i, 11, guid);
				}
			}
		}
	}
}
