/*
 * Menu and control event handlers for a record-entry form over the table named by ThsFle, whose
 * record number sits in Text1[0] and is printed as reqinf.recnum. Commands that leave the current
 * record (New, Exit, Print, Recall) first run the same save prompt. Save runs security, lock,
 * field and custom-field checks, then writes the form, its routing grid, the attachments held by
 * _dropMan and the custom fields held by _udfMan in one transaction. A successful save or delete
 * ends in Mnu_New_Click, which clears the form, so the number of a newly saved record is kept in
 * lastNewRecordNumber for the print commands. Copy and Paste share CpyTxt and _copyUDMan, and
 * combo and text box key handlers let field-history and field-security modes intercept keys before
 * FormManager sees them.
 */
using Sage.PathUtilities;
using ZalriRix.IxteDex.ATXBratalinErrorLibrary;
using ZalriRix.IxteDex.ATXForms;
using ZalriRix.IxteDex.ATXWebService;
using ZalriRix.IxteDex.Converter;
using ZalriRix.ZenteRio;
using ZalriRix.BratalinWebServiceLayer.QueryManager;
using ZalriRix.AddressFormatting;
using ZalriRix.ARInterface;
using ZalriRix.BusinessLogic.Constants;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Constants;
using ZalriRix.BusinessObjects.DcffJobs;
using ZalriRix.BusinessObjects.TimeSheets;
using ZalriRix.BusinessObjects.UserInfo;
using ZalriRix.CloudServices;
using ZalriRix.CreativeArtworks;
using ZalriRix.CrystalReports;
using ZalriRix.Currency;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.SQL;
using ZalriRix.DateUtilities;
using Sage.Diagnostics;
using ZalriRix.DrillDown.Forms;
using ZalriRix.EmailLibrary;
using ZalriRix.EmployeeExpenses.CoreBusinessObjects;
using ZalriRix.EmployeeExpenses.DataAccess;
using ZalriRix.FaxServerEngine;
using ZalriRix.FileUtilities;
using ZalriRix.GlobalThemeProvider;
using ZalriRix.InProductMessaging.Sage30Controls.Common;
using ZalriRix.InventoryManagement.Common.Constants;
using ZalriRix.InventoryManagement.DataAccess;
using ZalriRix.InventoryManagement.DataAccess.Common;
using ZalriRix.InventoryManagement.IMServiceLayer;
using ZalriRix.LicensingHelper;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Customizations;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.DataExchange;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.ContactManagement;
using ZalriRix.MasterBuilder.Forms.EmployeeManagement;
using ZalriRix.MasterBuilder.Forms.OpportunityManagement;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.Forms.SalesOrderManagement;
using ZalriRix.MasterBuilder.Interfaces;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.LotSerial;
using ZalriRix.MasterBuilder.PrintHandlers;
using ZalriRix.MasterBuilder.PrintHandlers.Delivery;
using ZalriRix.MasterBuilder.SharedWithWebApi;
using ZalriRix.MasterBuilder.SubContract;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.MSProj;
using ZalriRix.NumberUtilities;
using ZalriRix.PaymentLogic.AbstractBusinessLogic;
using ZalriRix.PaymentLogic.PaymentObjects;
using ZalriRix.POConversion;
using ZalriRix.PrintingUtilities;
using ZalriRix.RefreshManager;
using ZalriRix.ReportManager;
using ZalriRix.ResetDatasource;
using ZalriRix.ShopManagement.LaborConstants;
using ZalriRix.ShopManagement.ServiceLayer;
using ZalriRix.ShopManagement.ServiceLayer.ShopTickets;
using ZalriRix.ShopManagement.ShopTicketsOperations;
using ZalriRix.ShopManagement.ShopTicketsOperations.ShopTicketsDataAccess;
using ZalriRix.ShopManagement.ShopTicketsOperations.ShopTicketsDataAccess.ExtractQueryConstants;
using ZalriRix.SpsWrapper;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.UpgradeHelper;
using ZalriRix.Vision.Customization;
using ZalriRix.Vision.VisionCommon;
using ZalriRix.Vision.VisionDb;
using ZalriRix.Webapi.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_2 : CodePort.Controls.VbxForm
	{
		private void Frm6_11_2_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			//code converted to work with the Menu Management from within Master Builder
			foreach (ToolStripMenuItem menu in MainMenu1.Items)
			{
				// Handlers are detached from every top-level menu item so the closed form is no
				// longer reachable through them.
				RemoveMenuItemHandlers(menu);
			}
			_dropMan.Dispose();

			// The form is unregistered from the form manager, and then the shared window query
			// globals are reset so the next form does not inherit this form's values.
			FormManager.Frm_Unl_Glb(this);

			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;

			//********************************
			//To fix an issue where the custom field screen was displaying on the screen on a previous
			// record after this form was closed, the custom fields are now closed when this form closes
			//******************************** 
			if (customFields != null)
			{
				// The separate custom fields window is closed and disposed with this form, so it
				// cannot stay on screen showing the last record's values.
				customFields.Close();
				customFields.Dispose();
			}
		}

		private void Frm6_11_2_LocationChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Moves made while the designer code is still running or before load finishes are
			// ignored.
			if (isInitializingComponent || !HasLoaded)
				return;

			if (_udfMan.IsBoltedEntryScreen && (customFields != null && customFields.Visible))
			{
				// The bolted custom fields window is kept docked against the right edge: a form at
				// Left 100 with Width 800 puts it at Left 900, with the same Top.
				customFields.Left = Left + Width;
				customFields.Top = Top;
			}
		}

		public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The help manager is created only for this call and disposed once the topic for
			// HelpContextID has been shown.
			using (var helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}

		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The on-screen text is captured into CpyTxt, the buffer that Mnu_Paste_Click reads.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);

			// Each custom field is copied into a fresh UDFObject in a new manager, so clearing or
			// editing _udfMan later does not change what will be pasted.
			_copyUDMan = new UIManagement.UDFManager();
			foreach (var udfColumn in _udfMan.UDFData)
			{
				UIManagement.UDFObject d = new UIManagement.UDFObject(udfColumn.TableDotField, udfColumn.DisplayOrder, udfColumn.Value, udfColumn.IsCheckbox);
				_copyUDMan.UDFData.Add(d);
			}
		}

		public void Mnu_Count_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Crsr1 = 0;
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The count covers the whole ThsFle table, not the current record; the connection
				// is closed once the message has been shown.
				Crsr1 = Data.DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
				ZalriRix.Messaging.MBMessageBox.mbMsgBox(Crsr1.ToString() + " records found.");
			}
		}
		// Delete Record

		/// <summary>
		/// Delete the current record on screen, if the user has form delete rights
		/// </summary>
		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string Del = String.Empty;
			int i = 0;
			string Crs1 = String.Empty;
			string Rte1 = String.Empty;
			string Rfi1 = String.Empty;
			string RfiNum = String.Empty;
			bool anyFailedRoute = false;

			// The check shows its own message when the user lacks delete rights and returns true,
			// in which case nothing is deleted.
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}

			// The record's text is copied into CpyTxt before deletion, the same buffer Paste
			// reads.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			RfiNum = MBString.Str_Num_Val(Text1[0].Text).ToString();

			if (DBFunctions.Dbs_Cnf_Del())
			{
				//database connection
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (var transaction = connection.BeginTransaction())
						{
							//Clear the current routing first
							_dropMan.DeleteAttachments(transaction);

							//Check route rules
							anyFailedRoute = Data.DBFunctions.DeleteRoutingFailed(transaction, MBString.Str_Num_Val(RfiNum), ThsFle, i);

							// The record is deleted only when no routing rule blocks it; when the
							// routing check fails or Dbs_Del_Rcd returns false, the transaction is
							// disposed without Commit.
							if (!anyFailedRoute && Data.DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, RfiNum, "recnum", i))
							{
								transaction.Commit();
								// After a committed delete the form is reset to a blank new
								// record.
								Mnu_New_Click(this.Mnu_New, eventArgs);
							}
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException ex)
					{
						// SQL errors are logged and shown, and the record stays on screen.
						Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
					}
				}
			}
		}
		// Exit

		/// <summary>
		/// Exits the screen.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The save prompt result drives the exit: 2 cancels, 6 saves first and stays open if
			// the record still shows changes afterwards (save failed or was stopped), and any
			// other value closes without saving.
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
				default:
					break;
			}

			Close();
		}
		//Find

		/// <summary>
		/// Find
		/// </summary>
		public void Mnu_Find_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// FndQry is -1 only while the query form is shown and back to 0 after it returns;
			// DlgTxt tells the query form which table to search.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}
		//Help
		public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
		}
		//New Record

		/// <summary>
		/// New
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same save prompt as Exit: 2 keeps the current record, 6 saves and stops if changes
			// remain, other values discard the edits.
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
				default:
					break;
			}

			// The form fields, attachments, header field history and history menu state are all
			// reset so nothing from the previous record carries over.
			FormManager.Frm_Clr_Frm(this, ref Changes);
			_dropMan.ClearAll();
			headerHistories = new List<UIManagement.FieldChange>();
			this.Mnu_ViewFieldHistory.Checked = false;
			this.Mnu_ViewRecordHistory.Enabled = false;
			this.Mnu_ViewFieldHistory.Enabled = false;
			this.IsShowingFieldHistory = false;

			ImportantNotes.Visible = false;

			// Custom field values are cleared and then their defaults reapplied; the bolted custom
			// fields window is reopened for the new record.
			_udfMan.ClearData();
			RefreshCustomFields();
			UIManagement.FormManager.SetUDFDefaults(_udfMan);

			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			// A blank record cannot be cut or deleted but can receive a paste or a template.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Paste.Enabled = true;
			Mnu_Template.Enabled = true;
			LckEdt = 0;
			RouGrd = "";
			RouGrdChg = 0;
			GlobalConstants.JobAct = "";
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
			// Clearing lastNewRecordNumber here is why Mnu_Save_Click must set it after calling
			// this method.
			lastNewRecordNumber = default(decimal);

			// When Frm6_12 is open, its Text1[1] value is copied into Text1[3] for cross
			// reference.
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{
				//** set the number on the RFI form to the last RFP number created
				//** this is so you can see this number on the page for easy cross reference
				Text1[3].Text = Frm6_12.DefInstance.Text1[1].Text;
			}

			// Changes are cleared last, so the defaults and the cross-reference number set above
			// do not leave the new record marked as changed.
			Changes = 0;
			_udfMan.Changes = false;
		}
		//Edit Note

		/// <summary>
		/// Displays notes as notes on Job
		/// </summary>
		public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The note text is read before the editor opens; the editor may set Changes through
			// its ref argument.
			string notes = Text1[33].Text;
			FormManager.Frm_Edt_Nte(this.Text1[33], ref Changes);
			// The important-notes panel is refreshed unless HideImportantNotesPopUpOnSave is set,
			// in which case it is hidden.
			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(notes);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}
		//Paste
		/// <summary>
		/// Paste
		/// </summary>
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Pasted text is written into the form and may mark Changes; Check1[3] is then
			// unchecked on the pasted record.
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			Check1[3].CheckState = CheckState.Unchecked;
			// Attachments are re-pointed at the values now in Text1[3], Text1[0] and Text1[5].
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[5].Text.Trim());
			//copy custom fields
			foreach (var udfColumn in _copyUDMan.UDFData)
			{
				// Copied custom fields are matched by TableDotField; a copied field with no match
				// on this form is skipped.
				var udfToPasteTo = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				if (udfToPasteTo != null)
				{
					udfToPasteTo.Value = udfColumn.Value;
				}
			}
			// The custom fields are tied to the current record number; for an unsaved record
			// Text1[0] reads as 0.
			_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
				ShowCustomFieldsScreen(true, false);
		}
		//Print

		public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The record number is read before any save, because a save ends by clearing the form.
			string recText = Text1[0].Text;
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
					// A new record has number 0 on screen, so the number the save just assigned is
					// printed instead: saving a new record as 120 prints reqinf.recnum,120.
					if (MBString.Str_Num_Val(recText) == 0) { recText = lastNewRecordNumber.ToString(); }
					break;
				default:
					break;
			}

			// The report reads the record as a table.field name and value pair, and the 6, 11, 2
			// menu indices select the report.
			GlobalConstants.PrtRecNum = "reqinf.recnum," + recText;
			//** Template G names are different than the normal values so we use the different report name
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 11;
			GlobalConstants.RptMn3 = 2;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
		}
		//Recall

		/// <summary>
		/// Recall
		/// </summary>
		public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same save prompt as Exit before another record replaces the current one.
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
				default:
					break;
			}

			// Frm_Lst_Rcd picks a record using LstRcd, which Dbs_Sav_Frm also updates; it is
			// displayed and focus moves to the next tab.
			Dsp_Rcd(FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			FormManager.Frm_Nxt_Tab(this);
		}
		//Routing
		public void Mnu_Routing_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Routing reuses the third view button's handler.
			this.Btn_View_Click(Btn_View[2], eventArgs);
		}
		//Save Function

		/// <summary>
		/// Save click event.  Save or insert.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			var sql = string.Empty;
			var FlsKey = string.Empty;
			var FndCmtKy = string.Empty;
			decimal ActNum = 0;
			var iSecCde = string.Empty;
			decimal RfiNum = 0;
			// Cleared on every attempt so a failed save leaves no stale number for the print
			// commands.
			lastNewRecordNumber = 0;

			// A true result from Sec_Msg means the user may not save, and nothing is written.
			if (System.Convert.ToBoolean(MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)))
			{
				return;
			}

			// Only a record whose change check returns -1 is saved; otherwise the method does
			// nothing.
			if (IsRecordChanged() == -1)
			{
				//Procedure changes
				RfiNum = MBString.Str_Num_Val(Text1[0].Text);
				GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();

				// An existing record with Check1[3] checked while LckEdt is 1 is refused with
				// standard message 32.
				if (RfiNum > 0 && Check1[3].CheckState == CheckState.Checked && LckEdt == 1)
				{
					int holdInt2 = 0;
					MessageStrings.Std_Msg(32, ref holdInt2, string.Empty);
					return;
				}

				// A return of 0 from field verification stops the save; the verifier receives the
				// record number.
				if (FormManager.Frm_Vfy_Txt(this, RfiNum) == 0)
				{
					return;
				}

				// Custom fields are loaded for this record when none are loaded yet, so the checks
				// below always see them.
				if (_udfMan.UDFData.Count == 0)
				{
					_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
				}
				string missingTableDotField = string.Empty;
				//Check that custom fields screen is actually visible before validating it
				if (_udfMan.UDFData.Count > 0)
				{
					// An open custom fields window is verified directly; otherwise the loaded
					// values are checked and the window is opened with the invalid entry flagged.
					if (customFields != null && customFields.Visible)
					{
						customFields.Focus(); //set focus to custom fields to check values
						if (FormManager.Frm_Vfy_Txt(customFields, RfiNum) == 0)
						{
							return;
						}

						Focus();
					}
					else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
					{
						UserDefinedFields.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(false, true);
						return;
					}
				}
				// When a required custom field is empty, focus goes to it in the bolted window if
				// that is open, else the shared custom fields form is shown with the missing field
				// set.
				if (!FormManager.HasUDFRequiredFields(_udfMan, RfiNum, out missingTableDotField))
				{
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.MissingTableDotField = missingTableDotField;
						customFields.Focus();
						customFields.SetFocusToMissingRequiredField();
					}
					else
					{
						UserDefinedFields.DefInstance.MissingTableDotField = missingTableDotField;
						ShowCustomFieldsScreen(false, true);
					}
					return;
				}

				//database connection
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (var transaction = connection.BeginTransaction())
						{
							string FndFls = string.Empty;
							// Dbs_Sav_Frm returns the saved record's number, new or existing, and
							// 0 on failure; a return of 0 leaves the method before Commit.
							ActNum = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, iSecCde, out FndFls);
							if (ActNum == 0)
							{
								return;
							}

							// Save routing grid when needed
							FndCmtKy = ActNum.ToString();
							// The grid is written when it holds rows or its change flag is -1, so
							// a grid that is now empty is still passed to SaveGridFromString.
							if (RouGrd != "" || RouGrdChg == -1)
							{
								string Hdrs = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,_idnum";
								Dictionary<string, string> additionalDataFields = new Dictionary<string, string>();
								// Each routing row is linked back to this record by its number in
								// rourec and the table name in routbl.
								additionalDataFields.Add("rourec", FndCmtKy);
								additionalDataFields.Add("routbl", ThsFle);
								DBFunctions.SaveGridFromString(transaction, "routin", Hdrs, RouGrd, additionalDataFields);
							}

							//Double check for dropbox in case user saved a new record without hitting enter after typing the name
							_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), ActNum);
							_dropMan.Save(transaction);
							_udfMan.UpdateParentRecord(ActNum);
							_udfMan.Save(transaction, FndFls);
							// Form, routing, attachments and custom fields commit together; any
							// earlier return leaves the transaction uncommitted.
							transaction.Commit();
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException ex)
					{
						Log.Exception(ex);
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						// Returning here keeps the unsaved record and its changes on screen.
						return;
					}
				}

				if (System.Convert.ToInt32(GlobalConstants.AssNew) == -1)
				{
					// When AssNew is -1 a message about the newly assigned number is shown.
					DBFunctions.Dbs_Sav_Frm_AssNewMsg(ActNum);
				}
				// Change flags are cleared before Mnu_New_Click, so its save prompt starts from an
				// unchanged state.
				Changes = 0;
				_udfMan.Changes = false;
				Mnu_New_Click(Mnu_New, eventArgs);
				if (RfiNum == 0)
				{
					FormManager.Frm_Set_Fcs(Text1[3]);
					// For a new record the assigned number is stored after Mnu_New_Click, which
					// resets it to 0.
					this.lastNewRecordNumber = ActNum;
				}
			}
		}

		/// <summary>
		/// Save and Print the Record.  Will only work when the user has both save and print rights.
		/// </summary>
		private void Mnu_SavePrint_Click(object sender, EventArgs e)
		{
			// Check for a changed record.  Prompt user if there is a changed record and do not print.
			if (IsRecordChanged() != 0)
			{
				// Read before the save, since a successful save clears the form through
				// Mnu_New_Click.
				decimal currentRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
				// Save the record
				Mnu_Save.PerformClick();
				if (IsRecordChanged() != 0)
				{
					// Changes still pending mean the save failed or was stopped, so nothing is
					// printed.
					return;
				}
				decimal printRecordNumber = 0;
				if (currentRecordNumber > 0)
				{
					printRecordNumber = currentRecordNumber;
				}
				else
				{
					// Example: editing record 57 prints 57; a new record shows 0, so the number
					// the save assigned, kept in lastNewRecordNumber, is printed.
					printRecordNumber = lastNewRecordNumber;
				}
				GlobalConstants.PrtRecNum = "reqinf.recnum," + printRecordNumber.ToString();
				//** Template G names are different than the normal values so we use the different report name
				GlobalConstants.RptMn1 = 6;
				GlobalConstants.RptMn2 = 11;
				GlobalConstants.RptMn3 = 2;
				FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));

			} 
			else
			{
				//Print the record.
				Mnu_Print.PerformClick();
			}
		}

		//Save As Template

		/// <summary>
		/// Save Template
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Templates are stored under the key M6M11M2, the same key Mnu_Template_Click loads
			// from, along with the custom field values.
			FormManager.Frm_Sve_Tmp(this, "M6M11M2", _udfMan);
		}
		//Template Open

		/// <summary>
		/// Load Template
		/// </summary>
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			//** Template G names are different than the normal values so we two different name
			GlobalConstants.TmpltFrm = "M6M11M2";
			// The templates form leaves the chosen template name in DlgTxt; an empty value means
			// nothing was chosen and the form is left as it is.
			FormManager.Frm_Shw_Frm(Forms.Common.Templates.DefInstance, 1);
			if (GlobalConstants.DlgTxt != "")
			{
				FormManager.Frm_Lod_Tmp(this, "M6M11M2", GlobalConstants.DlgTxt, ref Changes, _udfMan);
				DisplayImportantNote("");
				// After loading, the important-notes panel is refreshed, the bolted custom fields
				// are shown, and attachments are re-pointed at the loaded values.
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
					ShowCustomFieldsScreen(true, false);

				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[5].Text.Trim());
			}
			// When no templates remain, the Template menu is disabled.
			if (System.Convert.ToInt32(GlobalConstants.NumTmpl) == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}

		private void RFITyp_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Any click or selection change marks the record as changed.
			Changes = -1;
		}

		private void RFITyp_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			RFITyp_Click(eventSender, eventArgs);
		}

		private void RFITyp_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Entry into the combo is handed to FormManager.
			FormManager.Frm_Cmb_Gfc(RFITyp);
		}

		private void RFITyp_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			// The key code is passed by reference so FormManager can process it.
			int KeyCode = (int)eventArgs.KeyCode;
			// In field-history mode every key is swallowed; F12 also opens the history of this
			// combo's data field when it has change history.
			if (this.IsShowingFieldHistory)
			{
				//If the VbxTextbox object is given, show field history if the textbox HasChangeHistory if F12 is pressed.
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox field = (VbxComboBox)eventSender;
					UIManagement.RecordHistory.ShowFieldHistory(this.headerHistories, field.DataField, "Request for Information", this.Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			//***** secure the key *****
			if (this.IsShowingSecurity)
			{
				// In field-security mode every key except F7 is swallowed, and after F7 is
				// processed the combo's security indicator is refreshed.
				if (eventArgs.KeyCode != Keys.F7)
				{
					//When showing field security, F7 is the only key that should be processed
					eventArgs.Handled = true;
					return;
				}
			}
			FormManager.Frm_Cmb_Dwn(RFITyp, ref KeyCode);

			if (this.IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(RFITyp);
			}
		}

		private void RFITyp_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// FormManager may change the character or set it to 0; 0 marks the key handled, and
			// the possibly changed character is written back.
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Status_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Same change marking as the RFITyp combo.
			Changes = -1;
		}

		private void Status_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			Status_Click(eventSender, eventArgs);
		}

		private void Status_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Status);
		}

		/// <summary>
		/// Unlike RFITyp, this combo has no field-security branch; only field-history mode
		/// intercepts keys.
		/// </summary>
		private void Status_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			if (this.IsShowingFieldHistory)
			{
				//If the VbxTextbox object is given, show field history if the textbox HasChangeHistory if F12 is pressed.
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox field = (VbxComboBox)eventSender;
					UIManagement.RecordHistory.ShowFieldHistory(this.headerHistories, field.DataField, "Request for Information", this.Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			FormManager.Frm_Cmb_Dwn(Status, ref KeyCode);
		}

		private void Status_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// Same character filtering as RFITyp_KeyPress.
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			String defaultRfiNumber = string.Empty;

			//***** disable undo on entry of form *****
			LstFcs = 0;
			// The box that raised the event is found by its index in the Text1 array.
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
			// A default number is offered only for a new record (empty Text1[0]), on entry into an
			// empty Text1[5] whose background is SystemColors.Window, and only when Text1[3] has a
			// value.
			if (Text1[System.Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "")
			{
				if (Array.IndexOf(Text1, eventSender) == 5 && Text1[5].Text == "")
				{
					if (Text1[3].Text != "")
					{
						defaultRfiNumber = FormManager.RfpRfiNumberDefault(Text1[5].DataField, Text1[3].Text, Text1[8].Text);
						// An empty default leaves the box unchanged; a non-empty one is written
						// and marks the record as changed.
						if (defaultRfiNumber.Length > 0)
						{
							FormManager.Frm_Dft_Txt(Text1[5], defaultRfiNumber);
							Changes = -1;
						}
					}
				}
			}
		}

		private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// The modifier bits of KeyData are shifted down: Shift gives 1, Ctrl 2, Alt 4, so
			// Ctrl+F7 yields 2.
			int Shift = (int)eventArgs.KeyData / 65536;
			// Field-history and field-security modes intercept keys as in the combo handlers,
			// before any key reaches FormManager.
			if (this.IsShowingFieldHistory)
			{
				//If the VbxTextbox object is given, show field history if the textbox HasChangeHistory if F12 is pressed.
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxTextBox field = (VbxTextBox)eventSender;
					UIManagement.RecordHistory.ShowFieldHistory(this.headerHistories, field.DataField, "Request for Information", this.Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			//***** secure the key *****
			if (this.IsShowingSecurity)
			{
				if (eventArgs.KeyCode != Keys.F7)
				{
					//When showing field security, F7 is the only key that should be processed
					eventArgs.Handled = true;
					return;
				}
			}

			LstFcs = 0;
			// FormManager handles the key for the box, given the table-qualified field names built
			// from ThsFle and the literal job.
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
			//update the zip code required flag, when F7 is pressed
			if (eventArgs.KeyCode == Keys.F7)
			{
				// F7 on Text1[23] recalculates whether a zip code is required and resizes the
				// label tied to Text1[21] and Text1[23] to match.
				if (Array.IndexOf(Text1, eventSender) == 23)
				{
					isZipCodeRequired = FormManager.IsZipCodeRequired(Text1[23]);
					FormManager.ResizeLabelForZipCodeTextBoxForCanada(Text1[21], Text1[23], isZipCodeRequired);
				}
			}

			if (this.IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}
		}

		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			// FormManager may change the character or set it to 0; 0 marks the key handled, and
			// the possibly changed character is written back.
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}
	}
}
