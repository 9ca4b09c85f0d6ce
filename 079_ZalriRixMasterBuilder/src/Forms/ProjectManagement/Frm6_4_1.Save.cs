/*
 * Saves a change order from this entry form and handles the form's menu, tab and header-field
 * events. Mnu_Save_Click runs a fixed chain of checks on one connection: record status and lock,
 * grid and custom-field validation, a row-by-row check of the subcontract grid against the subcon
 * table, and posting-period assignment. Each check can end the save early. Only after all of them
 * pass does it write the header, both grids, routings, attachments, custom fields and the related
 * subcontract record in one transaction. Mnu_SavePrint_Click relies on lastNewRecordNumber, which
 * a successful save of a new record sets. Text2 and Text3 are in-place editors that overlay Grid1
 * and Grid2.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using Exceptions = NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_4_1 : VbxForm
	{
		#region Entry Screen Methods

		/// <summary>
		/// Each check below returns early and leaves Changes as it was, so the user can correct the
		/// entry and save again. Only a successful commit resets the change flags and then either
		/// closes the dialog or clears the form for a new entry.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string recordNumberString = String.Empty;
			decimal recordNumber = 0;
			decimal savedRecordNumber = 0;
			string distinctVendorCode = String.Empty;
			string errorMessage = String.Empty;
			int subcontractCount = 0;
			string rsSubcontracts = String.Empty;
			string ln = String.Empty;
			string msg2 = String.Empty;
			var invalidRow = new System.Text.StringBuilder();
			invalidRow.Append(String.Empty);
			string subcontractvendorID = String.Empty;
			string subcontractSequenceNumber = String.Empty;
			string status = String.Empty;
			int Inx = 0;
			// Reset on every attempt so that Save and Print never reuses the number from an
			// earlier save when this one fails or edits an existing record.
			lastNewRecordNumber = 0;
			
			#region Initialization
			// When Sec_Msg returns true for the current user and FrmSave, the save stops before
			// any database work.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}				
			#endregion
			
			// The same connection serves every lookup below and the transaction, and it is
			// disposed on every return path.
			using (NorveTor.SQL.Connection jetConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				#region CheckLock
				
				//  Check Lock status
				if (MBString.Str_Num_Val(MiddleMan.GetField(jetConnection, "prmchg", "status", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum")) > 4)
				{
					// A status above 4 also clears both change flags, so the form stops treating
					// the rejected edits as unsaved.
					MBMessageBox.mbMsgBox("Unable to save change order with Void or Rejected status.");
					Changes = 0;
					_udfMan.Changes = false;
					return;
				}
				
				// Captured before saving; a value of 0 marks a new change order and later decides
				// where focus goes and whether lastNewRecordNumber is set.
				recordNumber = MBString.Str_Num_Val(Text1[0].Text);
				GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
				// True only when CurItm is set and Text1[8] holds text that evaluates to zero; it
				// later picks the "/0" form of the ExpLst entry.
				bool curItm = false;
				if (!(CurItm == "" || Text1[8].Text.Trim().Length <= 0))
				{
					if (MBString.Str_Num_Val(Text1[8].Text) == 0)
					{
						curItm = true;
					}
				}
				// A result of 0 from the header field check stops the save.
				if (FormManager.Frm_Vfy_Txt(this, recordNumber) == 0)
				{
					return;
				}				
				// A change order not yet in prmchg gets today's date and the current user stamped
				// into Text1[15] and Text1[16]. An existing one is refused with standard message
				// 32 when Check1[2] is checked and LckEdt is 1.
				if (!MiddleMan.RecordExists(jetConnection, "prmchg", Text1[0].Text.Trim(), "recnum"))
				{
					//new change order
					Text1[15].Text = MBDate.CurDte();
					Text1[16].Text = GlobalConstants.CurUsr;
				}
				else
				{	
					if (Check1[2].CheckState == CheckState.Checked && LckEdt == 1)
					{
						int i18 = 0;
						MessageStrings.Std_Msg(32, ref i18, String.Empty);
						return;
					}						
				}
				
				#endregion
				
				#region Grid Validation
				// Any nonzero result from either grid's validation stops the save.
				if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				{
					return;
				}
				if (DBFunctions.Dbs_Grd_Vld(Grid2, 0, false) != 0)
				{
					return;
				}
				#endregion
				
				#region UDF Validation
				string missingRequiredField = String.Empty;
				// Custom field data is loaded on demand for the current record number when nothing
				// is cached yet.
				if (_udfMan.UDFData.Count == 0) 
				{
					_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
				}
				
				if (_udfMan.UDFData.Count > 0) 
				{
					// A visible custom fields panel is verified in place and focus then returns to
					// the form. Otherwise the entries are checked through _udfMan, and the custom
					// fields screen opens flagged as invalid.
					if (customFields != null && customFields.Visible) 
					{
						customFields.Focus();
						if (FormManager.Frm_Vfy_Txt(customFields, recordNumber) == 0)
						{
							return;
						}
						
						Focus();
					}
					else if (! FormManager.IsValidCustomFieldEntries(_udfMan)) 
					{
						Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(false, true);
						return;
					}
					
				}
				
				// Missing required fields are reported on the bolted panel when it is showing, and
				// otherwise through the shared UserDefinedFields screen.
				if (!FormManager.HasUDFRequiredFields(_udfMan, recordNumber, out missingRequiredField)) 
				{
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.MissingTableDotField = missingRequiredField;
						customFields.Focus();
						customFields.SetFocusToMissingRequiredField();
					}
					else 
					{
						Common.UserDefinedFields.DefInstance.MissingTableDotField = missingRequiredField;
						ShowCustomFieldsScreen(false, true);
					}
					
					return;
				}
				#endregion					
				
				#region Validate Grid2 Data
				
				//Initialize
				subcontractCount = GridManager.Fnd_Lst(Grid2);
				// Starts empty and becomes ", " after the first flagged row, so the list reads "2,
				// 5" with no leading comma.
				var keySeperator = "";
				
				//Fat finger protection before a save. Missing Vendor, Subcontract Number, Change Order Number, or Status on the Pending Change Order Summary grid 
				for (int i2 = 1; i2 <= subcontractCount; i2++)
				{
					// Rows 1 through subcontractCount are checked, so row 0 is skipped. Column 6
					// is the vendor number and column 7 is the subcontract record number, as the
					// query below uses them.
					distinctVendorCode = Grid2.get_TextMatrix(i2, 6);
					subcontractvendorID = Grid2.get_TextMatrix(i2, 7);
					msg2 = Grid2.get_TextMatrix(i2, 8);
					status = Grid2.get_TextMatrix(i2, 9);
					subcontractSequenceNumber = Grid2.get_TextMatrix(i2, 10);
					
					// A row fails when any of columns 6, 7, 9 or 10 is filled but another of them
					// is blank. Column 8 may stay blank unless it is filled itself. A fully blank
					// row passes. For example, vendor 12 with a blank status is flagged.
					bool rowDataIsInvalid = false;
					
					if (distinctVendorCode != "")
					{
						if (subcontractvendorID == "" || status == "" || subcontractSequenceNumber == "")
						{
							rowDataIsInvalid = true;
						}
					}
					if (subcontractvendorID != "")
					{
						if (distinctVendorCode == "" || status == "" || subcontractSequenceNumber == "")
						{
							rowDataIsInvalid = true;
						}
					}
					if (msg2 != "")
					{
						if (distinctVendorCode == "" || subcontractvendorID == "" || status == "" || subcontractSequenceNumber == "")
						{
							rowDataIsInvalid = true;
						}
					}
					if (status != "")
					{
						if (distinctVendorCode == "" || subcontractvendorID == "" || subcontractSequenceNumber == "")
						{
							rowDataIsInvalid = true;
						}
					}
					if (subcontractSequenceNumber != "")
					{
						if (distinctVendorCode == "" || subcontractvendorID == "" || status == "")
						{
							rowDataIsInvalid = true;
						}
					}
					
					if (rowDataIsInvalid == true)
					{
						// A row number is appended only when "n," is not already in the list.
						if (invalidRow.ToString().IndexOf(i2.ToString() + ",") + 1 == 0)
						{
							invalidRow.Append(keySeperator + i2.ToString().Trim());
							keySeperator = ", ";
						}
					}
				}							
				
				if (invalidRow.ToString() != "")
				{
					// All offending rows are reported together in one message, after a line break.
					MBMessageBox.mbMsgBox("Unable to save. Missing Vendor, Subcontract, Change# or Status on row#: " + GlobalConstants.CrtLnf + invalidRow.ToString());
					return;
				}
				
				//If any subcontract numbers break subcontract validation
				keySeperator = "";
				for (int i2 = 1; i2 <= subcontractCount; i2++)
				{
					// Only rows with a vendor are checked, because the first pass already rejected
					// rows where other columns were filled but the vendor was blank.
					distinctVendorCode = Grid2.get_TextMatrix(i2, 6);
					
					//No need to rerun the validations if the vendor is blank because it was found to be empty in the step above
					if (distinctVendorCode != "")
					{	
						//If the subcontract number is not tied to so many attributes of this change order, we know the data is bad.
						rsSubcontracts = 
							"Select recnum from subcon " + 
								"Where jobnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString() +
								" And phsnum = " + MBString.Str_Num_Val(Text1[8].Text).ToString() +
								" and vndnum = " + MBString.Str_Num_Val(Grid2.get_TextMatrix(i2, 6)).ToString() + 
								" and status >= 3 and status <=5";
						
						// Each returned record is split with ConvertToStringArray, and element 1
						// is the value compared with column 7.
						string[] arrRsRecords = new string[2];
						
						RowData bRsRecords = jetConnection.ReadData(rsSubcontracts);
						List<string> records = bRsRecords.GetFieldData();
						
						
						// Inx stays 0 unless some record matches. For example, if column 7 holds
						// 104 and the query returns 101 and 104, Inx becomes -1 and the row
						// passes.
						Inx = 0;
						foreach (string rec in records)
						{
							
							arrRsRecords = MBString.ConvertToStringArray(rec);

							if (MBString.Str_Num_Val(arrRsRecords[1]) == MBString.Str_Num_Val(Grid2.get_TextMatrix(i2, 7)))
							{
								Inx = -1;
							}
						}
						// A row with no matching subcontract for this job, phase and vendor with
						// status 3 through 5 is listed once in errorMessage.
						if (Inx == 0 && errorMessage.IndexOf(i2.ToString() + ",") + 1 == 0)
						{
							errorMessage = errorMessage + keySeperator + i2.ToString();
							keySeperator = ", ";
						}
					}
				}
				if (errorMessage != "")
				{
					MBMessageBox.mbMsgBox("Unable to save. Subcontract does not have an 'Open' status; or is not for this Vendor, Job and Phase on row#: " + errorMessage);
					return;
				}
				#endregion
				
				#region Grid Validations
				// When an existing record has ChgStas 1, the save needs an explicit Yes to
				// continue.
				if (Text1[0].Text != "" && ChgStas == 1)
				{
					if(MBMessageBox.mbMsgBox("Warning: This change order has already been Approved.\n\nDo you want to save changes?", 36,"")!=MBMessageBox.mbYes)
					{
						return;
					}						
				}
				#endregion
				
				#region Warn on Future Job Status
				
				// Asked only for new records and at most once. Text1_Leave on the job field sets
				// the same flag, so a reminder already shown there is not repeated.
				if (MBString.Str_Num_Val(Text1[0].Text) == 0 && !mblnDisplayedClosedJobReminder && Text1[3].Text.Trim().Length > 0)
				{
					var systemStatus = ZalriRix.BusinessLogic.JobWarnings.GetJobSystemStatus(jetConnection, MBString.Str_Num_Val(Text1[3].Text));
					if (systemStatus == 5 || systemStatus == 6)
					{
						mblnDisplayedClosedJobReminder = true;
						if (MBMessageBox.mbMsgBox("Reminder: The job has a completed or closed system status." +
						    						"\n\nDo you want to save this change order anyway?", 36) == MBMessageBox.mbNo)
						{
							FormManager.Frm_Set_Fcs(Text1[3]);
							return;
						}
					}
				}
				#endregion
				
				#region Post Date Processing
				// A posting period is assigned only when ChgComb[1] is at index 0 and no year is
				// stored in Text1[31]. An existing period is therefore kept on later saves.
				if (ChgComb[1].SelectedIndex == 0)
				{
					
					if (Text1[31].Text.Length == 0)
					{
						int mbPeriod = 0;
						int mbYear = 0;
						
						// The toolbar's period and year are the default target.
						mbToolBar1.GetPeriodAndYearFromButton(out mbPeriod, out mbYear);
						
						// A blank approved date is temporarily set to today for the period check,
						// and tempCopy remembers this so the date can be cleared again if the
						// check fails.
						bool tempCopy = false;
						if (Text1[4].Text == "") 
						{
							tempCopy = true;
							Text1[4].Text = MBDate.CurDte();
						}
						
						if (GlobalConstants.UsePeriodSetFromDate) 
						{
							int calcPeriod = -1, calcYear = -1;
							bool outsideOfFiscalCalendar = false, periodIsBlank, yearIsBlank;
							// When a period can be derived from the approved date, the user
							// chooses. A response of 6 takes the calculated period, 2 stops the
							// save, and any other answer keeps the toolbar period.
							if (FormManager.CanSetPostingPeriodFromDate(jetConnection, mbPeriod, mbYear, Text1[4].Text, out calcPeriod, out calcYear, outsideOfFiscalCalendar, out periodIsBlank, out yearIsBlank)) 
							{
								var newMBPeriodMessage = "The program will save this record to period " + calcPeriod.ToString() + " of fiscal year " + calcYear.ToString() + ", based on approved date of " + Text1[4].Text + ".";
								newMBPeriodMessage += "\n\nDo you want to continue?";
								newMBPeriodMessage += GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Click No if you want to save the record to the current period " + mbPeriod.ToString() + " of fiscal year " + mbYear.ToString() + ".";
								
								int response = MBMessageBox.mbMsgBox(newMBPeriodMessage, 3);
								if (response == 6) 
								{
									mbPeriod = calcPeriod;
									mbYear = calcYear;
								} 
								else if (response == 2) 
								{
									return;
								}
							}
						}
						
						// The period, year and calendar month are written before Dte_Vfy_Pst. On
						// -1 they are cleared again, because a filled Text1[31] would make the
						// next save skip this block.
						Text1[26].Text = mbPeriod.ToString();
						Text1[31].Text = mbYear.ToString();
						Text1[32].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(jetConnection, mbYear, mbPeriod, true);
						if (Dte_Vfy_Pst(jetConnection, mbPeriod, mbYear, Text1[4].Text, tempCopy) == -1)
						{
							
							Text1[26].Text = "";
							Text1[31].Text = "";
							Text1[32].Text = ""; //calculated while saving, so clear it out
							if (tempCopy)
							{
								Text1[4].Text = "";
							}
							return;
						}
					}
				}
				else 
				{
					// For any other ChgComb[1] selection, the period, year, calendar month and
					// approved date are all cleared.
					Text1[26].Text = "";
					Text1[31].Text = "";
					Text1[32].Text = ""; //calculated while saving, so clear it out
					Text1[4].Text = "";
					
					//T&M change orders don't default to having later attached costs charged against them
					if (MBString.Str_Num_Val(ChgComb[1].Text) == 5) 
					{
						Check1[1].Checked = false;
					}
				}
				
				#endregion
				
				
				#region Update Ttl
				// Totals are recalculated so that the saved header matches the grids.
				Clc_Ttl();
				#endregion
				
				#region Database Save
				try
				{
					// Every write below shares this transaction. An early return or an exception
					// leaves the method without reaching Commit.
					using (var tran = jetConnection.BeginTransaction())
					{
						//Top tabs
						var rowGuid = string.Empty;
						// The header is saved first because its new record number and rowGuid key
						// every child row. A result of 0 ends the save.
						savedRecordNumber = DBFunctions.Dbs_Sav_Frm(tran, ref LstRcd, ThsFle, this, recordNumberString, out rowGuid);
						if (savedRecordNumber == 0)
						{
							return;
						}

						recordNumberString = savedRecordNumber.ToString();

						//Grid tabs
						var masterGridFields = new Dictionary<string, string>();
						masterGridFields.Add("_idref", rowGuid);
						masterGridFields.Add("recnum", savedRecordNumber.ToString());
						DBFunctions.SaveGrid(tran, "pmcgln", Grid1, masterGridFields);
						DBFunctions.SaveGrid(tran, "sbcgln", Grid2, masterGridFields);
						
						//Routings tab
						if (RouGrd != "" || RouGrdChg == -1)
						{
							ln = "routin.routto,routin.dscrpt,routin.sentdt,routin.needdt,routin.retdte,routin.ntetxt,routin._idnum";
							masterGridFields.Clear();
							masterGridFields.Add("rourec", recordNumberString);
							masterGridFields.Add("routbl", ThsFle);
							DBFunctions.SaveGridFromString(tran, "routin", ln, RouGrd, masterGridFields);
						}
						// Attachments and custom fields are re-pointed to the saved record number
						// before their own saves, all before Commit.
						_dropMan.UpdateAttachments(MBString.Str_Num_Val(Text1[3].Text), savedRecordNumber);
						_dropMan.Save(tran);
						_udfMan.UpdateParentRecord(savedRecordNumber);
						_udfMan.Save(tran, rowGuid);
									
						UpdateRelatedSubcontractRecord(tran, savedRecordNumber);
									
						//End
						tran.Commit();
					}
				}
				catch (Exceptions.SQLException ex)
				{
					// Only SQL exceptions are caught here. They are logged and shown, and the
					// change flags stay set so the user can retry.
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				
				if (GlobalConstants.AssNew == -1)
				{
					// When AssNew is -1, the assigned record number is reported to the user.
					DBFunctions.Dbs_Sav_Frm_AssNewMsg(savedRecordNumber);
				}
				Changes = 0;
				_udfMan.Changes = false;
				
				//cache it, if necessary
				if (CurItm != "")
				{
					if (Text1[8].Text == "")
					{
						if (!curItm)
						{
							ExpLst = ExpLst + CurItm + ",";
						}
						else
						{
							ExpLst = ExpLst + CurItm + "/0,";
						}
					}
					else
					{
						ExpLst = ExpLst + CurItm + "/" + MBString.Str_Num_Val(Text1[8].Text).ToString().Trim() + ",";
					}
				}
				
				// A cost-to-complete import closes the dialog with OK. Otherwise Mnu_New clears
				// the form, and for a new record focus returns to the job field and the saved
				// number is kept for Save and Print.
				if (IsCostToCompleteImport) 
				{
					DialogResult = DialogResult.OK;
				} 
				else 
				{
					Mnu_New_Click(Mnu_New, eventArgs);
					if (recordNumber == 0)
					{
						FormManager.Frm_Set_Fcs(Text1[3]);
						lastNewRecordNumber = savedRecordNumber;
					}
				}
				#endregion
			}
		}
		
		/// <summary>
		/// Saves pending changes first by clicking Save. If changes remain afterwards, the save did
		/// not complete and nothing prints. With no pending changes, it simply runs Print.
		/// </summary>
		private void Mnu_SavePrint_Click(System.Object sender, System.EventArgs e)
		{
			if (IsRecordChanged() != 0)
			{
				// save the current record first; but if it's a new record, it's to be saved as the current record number
				decimal recText1 = MBString.Str_Num_Val(Text1[0].Text); 
				Mnu_Save.PerformClick();
				if (IsRecordChanged() != 0)
				{
					return;
				}
				
				decimal recordNum;
				if (recText1 > 0)
				{
					recordNum = recText1;
				}
				else
				{
					recordNum = lastNewRecordNumber;
				}
				
				// Tells the report screen which prmchg record to print, for example
				// "prmchg.recnum,123".
				GlobalConstants.PrtRecNum = "prmchg.recnum," + recordNum.ToString();
				GlobalConstants.RptMn1 = 6;
				GlobalConstants.RptMn2 = 4;
				GlobalConstants.RptMn3 = 2;
				FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
			} 
			else
			{
				Mnu_Print.PerformClick();
			}
		}
		
		/// <summary>
		/// Frm_Cmb_Prs may replace the key. A result of 0 marks the keypress handled so the combo
		/// ignores it.
		/// </summary>
		void ChgComb_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			var keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			FormManager.Frm_Cmb_Prs(ref keyAscii);
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}
		
		/// <summary>
		/// Templates for this form are stored under the key "M6M4M1", together with the custom
		/// field values.
		/// </summary>
		public void Mnu_SaveTmpl_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Sve_Tmp(this, "M6M4M1", _udfMan);
		}
		
		public void Mnu_Template_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.TmpltFrm = "M6M4M1";
			FormManager.Frm_Shw_Frm(Templates.DefInstance, 1);
			// A nonempty DlgTxt means a template was picked. After loading it, the note, custom
			// fields panel, totals and attachment owner are refreshed to match the loaded values.
			if (GlobalConstants.DlgTxt != "")
			{
				FormManager.Frm_Lod_Tmp(this, "M6M4M1", GlobalConstants.DlgTxt, ref Changes, _udfMan);
				DisplayImportantNote("");
				
				if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0) 
				{
					ShowCustomFieldsScreen(true, false);
				}
				
				Clc_Ttl();
				_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());
			}
			// With no templates left, the menu item is disabled.
			if (GlobalConstants.NumTmpl == 0)
			{
				Mnu_Template.Enabled = false;
			}
		}
		#endregion
		
		#region Undo Methods
		/// <summary>
		/// An active grid editor undoes through its grid with Grd_Ctl. Any other control receives
		/// Ctrl+Z through SendKeys.
		/// </summary>
		public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			switch (ActiveControl.Name.ToUpper())
			{
				case "TEXT2":
					GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
					break;
				case "TEXT3":
					GridManager.Grd_Ctl(Grid2, Text3, 90, 2);
					break;
				default:
					SendKeys.Send("^Z");
					break;
			}
		}
		#endregion
		
		#region Tab Control Events
		
		/// <summary>
		/// When the previous tab was 1, Grid1's text is stored in PrmDta and Grid1 is re-entered;
		/// otherwise Grid2's text goes to SubDta and Grid2 is re-entered.
		/// </summary>
		void SSTab1_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (SSTab1PreviousTab == 1)
			{
				PrmDta = Grid1.CtlText;
				Grid1_Enter(Grid1, eventArgs);
				FormManager.Frm_Set_Fcs(Grid1);
			}
			else
			{
				SubDta = Grid2.CtlText;
				Grid2_Enter(Grid2, eventArgs);
				FormManager.Frm_Set_Fcs(Grid2);
			}
			// Records the new tab so the next change knows which tab was left.
			SSTab1PreviousTab = SSTab1.SelectedIndex;
			
		}
		
		void SSTab1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			
			var keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			// Escape (27) triggers the Exit menu action.
			if (keyAscii == 27)
			{
				Mnu_Exit_Click(Mnu_Exit, eventArgs);
			}
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}
		
		#endregion
		
		#region Header Field Events
		void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			string selectString = String.Empty;
			int X1 = 0;
			int numRecords = 0;
			string[] chargeNumbers = new string[1];
			string[] formattedChargeNumbers = new string[1];
			string[] arrRsRecords = new string[2];
			
			// Defaults are filled only on a new record, when Text1[0] is blank, and only for a
			// field whose back colour is SystemColors.Window.
			if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "")
			{
				if (Array.IndexOf(Text1, eventSender) == 11)
				{
					using (var jetConnection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						if (Text1[11].Text == "" && Text1[3].Text != "")
						{
							// Field 11 takes the job's pchord value from actrec, and a nonempty
							// value marks the form changed.
							Text1[11].Text = MiddleMan.GetField(jetConnection, "actrec", "pchord", MBString.Str_Num_Val(Text1[3].Text).ToString(), "recnum").ToString();
							if (Text1[11].Text.Trim() != "")
							{
								Changes = -1;
							}
						}
					}
				}
			}
			
			LstFcs = 0;
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
			
			if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window) && Text1[0].Text.Trim() == "")
			{
				if (Array.IndexOf(Text1, eventSender) == 1)
				{
					if (Text1[1].Text == "" && Text1[3].Text != "")
					{
						// With the "NEXT BY JOB" default, existing change numbers for the job and
						// phase are read in order. When there are none, the number starts at "1".
						if (MiddleMan.Dbs_Get_Prp_New(Text1[1].DataField).Defalt.ToUpper() == "NEXT BY JOB")
						{
							//get max change number for the job and phase							
							selectString = 
								"Select chgnum From prmchg Where jobnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString() + 
								" And phsnum = " + MBString.Str_Num_Val(Text1[8].Text).ToString() + " Order by prmchg.chgnum";
							
							RowData bRsRecords = DatabaseConnection.singleton.Database.ReadData(selectString);
							List<string> records = bRsRecords.GetFieldData();
							
							if (records.Count == 0)
							{
								Text1[1].Text = "1";
								Changes = -1;
								return;
							}
							
							foreach (string rec in records)
							{
								arrRsRecords = MBString.ConvertToStringArray(rec);
								numRecords++;
								// Both arrays are filled from index 1 upward, leaving element 0
								// unused, and are then passed to Incr_Chg to pick the next number.
								Array.Resize(ref chargeNumbers, numRecords + 1);
								Array.Resize(ref formattedChargeNumbers, numRecords + 1);
								chargeNumbers[numRecords] = arrRsRecords[1];
								
								//pad with leading zeroes, make numeric partdnumber fields String, convert negative sign to zero to pad
								formattedChargeNumbers[numRecords] = MBString.Str_Pad_Str(arrRsRecords[1], "0", 8);
								formattedChargeNumbers[numRecords] = formattedChargeNumbers[numRecords].Replace("-", "0");
							}

							Incr_Chg(chargeNumbers, formattedChargeNumbers, Text1[1], X1);
							
						}
					}
				}
			}
		}
		
		void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			var keyCode = (int) eventArgs.KeyCode;
			// Dividing KeyData by 65536 leaves the modifier bits. For example, Ctrl+F gives
			// 0x20046 / 65536 = 2.
			var Shift = (int) eventArgs.KeyData / 65536;
			
			// While field history is showing, every key is swallowed, and F12 opens the history
			// for a field that has any.
			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var currentTextbox = (VbxTextBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, currentTextbox.DataField, "Change Order", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			// While security is showing, only F7 is passed on.
			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}
			
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], keyCode, Shift, ref Changes, ThsFle + ".phsnum", ThsFle + ".jobnum", "job");
			
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}
		}
		
		void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			
			var keyAscii = Convert.ToInt32(eventArgs.KeyChar);
			// Frm_Txt_Lng may zero the key, and a zero key is marked handled.
			FormManager.Frm_Txt_Lng(ref Changes, ref keyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (keyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(keyAscii);
		}
		
		void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int rtnVal = 0;
			decimal recordNumber = 0;
			
			// Leaving the record number field with a positive value loads that record, unless
			// Import is -1.
			if (Array.IndexOf(Text1, eventSender) == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0)
			{
				recordNumber = MBString.Str_Num_Val(Text1[0].Text);
				if (Import != -1)
				{
					using (var jetConnection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(jetConnection, recordNumber);
					}
				}
			}
			else
			{
				// A LstFcs of -1 skips the leave handling once and resets it to 0.
				if (LstFcs == -1)
				{
					LstFcs = 0;
					return;
				}
				else if (LstFcs == 0)
				{
					if (ActiveForm != null)
					{
						if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == ActiveForm.Text)
						{
							// Leaving the phase field updates JobAct, but only while this form is
							// the active form.
							if (Array.IndexOf(Text1, eventSender) == 8)
							{
								GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
							}
						}
					}
					
					rtnVal = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
					// On a new record, leaving the job field shows the closed-job reminder and
					// sets the flag so that the save does not ask again.
					if (Array.IndexOf(Text1, eventSender) == 3 && Text1[3].Text.Trim().Length > 0 && Text1[0].Text.Trim().Length == 0)
					{
						using (var jetConnection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							var systemStatus = ZalriRix.BusinessLogic.JobWarnings.GetJobSystemStatus(jetConnection, MBString.Str_Num_Val(Text1[3].Text));
							if (systemStatus == 5 || systemStatus == 6)
							{
								MBMessageBox.mbMsgBox("Reminder: This job has a completed or closed system status.");
								mblnDisplayedClosedJobReminder = true;
							}
						}
					}
					else if (Array.IndexOf(Text1, eventSender) == 4 && MBString.Str_Num_Val(Text1[0].Text) == 0 && MBString.Str_Num_Val(ChgComb[1].Text) == 1)
					{
						using (var jetConnection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							FormManager.SetPostingPeriodFromDate(jetConnection, mbToolBar1, Text1[4].Text);
						}
					}
				}
			}
		}
		#endregion
		
		/// <summary>
		/// Text2 is the in-place editor for Grid1 and forwards its text to the grid cell.
		/// </summary>
		void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			UIManagement.GridManager.Grd_Tbc(Grid1, Text2);
		}
		
		void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			UIManagement.GridManager.Grd_Fcs(Grid1, Text2);
		}
		
		void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			var KeyCode = (int) eventArgs.KeyCode;
			UIManagement.GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}
		
		void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// A connection is opened for each keypress, because Grd_Prt may look up data for the
			// cell.
			using (var jetConnection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				var KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
				UIManagement.GridManager.Grd_Prt(jetConnection, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}
		
		void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Grid1's leave-cell handling runs only when this form is the active form. After that,
			// Text2 is always hidden.
			if (ActiveForm != null)
			{
				if (Text == ActiveForm.Text)
				{
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			
			UIManagement.GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		void Text3_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Text3's text is copied straight into Grid2's current cell on every change.
			Grid2.CtlText = Text3.Text;
		}
		
		void Text3_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			UIManagement.GridManager.Grd_Fcs(Grid2, Text3);
		}
	}
}
