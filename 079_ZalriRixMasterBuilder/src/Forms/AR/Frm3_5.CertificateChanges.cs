/*
 * Handles several parts of the job entry form: the important-notes panel, reading vendor
 * certificates from the database or from the saved grid text, and choosing which database record
 * an edited certificate row should update when others may have changed it since loading.
 * Certificate rows are compared as text, so both read paths turn dates and Y/N flags into the same
 * shapes, and saving maps the flags back to Y/N. It also drives the record and field history
 * views, scrolls the row of Btn_View buttons inside Frame1[0], toggles the job's inactive flag,
 * and appends contacts imported from the job's client to Grid1.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.AP;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Forms.AR.Excel_Export;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.PathUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.SageID;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	internal partial class Frm3_5 : CodePort.Controls.VbxForm
	{
		#region "ImportantNotes"
		/// <summary>
		/// Once the important-notes panel is hidden, focus moves to the next tab stop, but only
		/// while focusOnImportantNotes is set, so hiding it at other times leaves focus where it
		/// is.
		/// </summary>
		private void ImportantNotes_VisibleChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}
		
		/// <summary>
		/// Shows the notes GetImportantNotes builds from the value in Text1[39] and existingNotes;
		/// an empty Text1[39] or an empty result hides the panel instead.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(Text1[39].Text))
			{
				ImportantNotes.Visible = false;
				return;
			}
			
			string importantNote = ZalriRix.StringUtilities.MBString.GetImportantNotes(Text1[39].Text, existingNotes);
			if (!string.IsNullOrEmpty(importantNote))
			{
				ImportantNotes.SetText(importantNote);
			}
			else
			{
				ImportantNotes.Visible = false;
				return;
			}
		}
		#endregion
		
		#region "Certificates"
		/// <summary>
		/// Runs the caller's query as given and turns each row into a VendorCertificate; jobNumber
		/// is not used in the query and is only stamped on each result. The query must return
		/// columns in this order: vendor number, description, received date, expiry date, warn
		/// flag, stop-pay flag, notes, record GUID. No rows gives an empty list.
		/// </summary>
		private List<VendorCertificate> GetJobCertificatesFromDatabase(decimal jobNumber, string query)
		{
			IList<VendorCertificate> certificates = new List<VendorCertificate>();
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				using (NorveTor.SQL.Command cmd = connection.CreateCommand())
				{
					var rdr = cmd.ExecuteQuery(query);
					if (rdr.HasRows)
					{
						while (rdr.Read())
						{
							var vendorNumber = rdr.GetInt64(0);
							var description = rdr.GetString(1);
							DateTime? receivedDateAsDate = rdr.GetDateTime_Nullable(2);
							DateTime? expiresDateAsDate = rdr.GetDateTime_Nullable(3);
							var warnWhenExpired = rdr.GetString(4);
							var stopPaymentWhenExpired = rdr.GetString(5);
							var notes = rdr.GetString(6);
							// Guid.ToString gives lowercase hex, so the id is upper-cased; record
							// ids are later compared with case-sensitive string equality against
							// ids held in the grid.
							var recordId = rdr.GetGuid(7).ToString().ToUpper();
							
							var cert = new VendorCertificate(vendorNumber);
							cert.Description = description;
							cert.Notes = notes;
							cert.RecordId = recordId;
							cert.JobNumber = jobNumber;
							// Dates become text through MBDate.FormatDate, and a null date becomes
							// an empty string, because grid rows hold dates as text and
							// GetIDForMatchingDatabaseRecord matches them by exact string
							// equality.
							if (receivedDateAsDate != null)
							{
								cert.ReceivedDate = MBDate.FormatDate(receivedDateAsDate.Value);
							}
							else
							{
								cert.ReceivedDate = string.Empty;
							}
							
							if (expiresDateAsDate != null)
							{
								cert.ExpiresDate = MBDate.FormatDate(expiresDateAsDate.Value);
							}
							else
							{
								cert.ExpiresDate = string.Empty;
							}
							
							// The flag has three states: the table's Y value gives true, N gives
							// false, and anything else gives null.
							// CreateRecordDataInfoFromCertObject maps these back the same way.
							if (warnWhenExpired == ZalriRix.DataAccess.Generated.vndcrt.cntwrn.ValuesType.Y)
							{
								cert.IsWarnIfExpired = true;
							}
							else if (warnWhenExpired == ZalriRix.DataAccess.Generated.vndcrt.cntwrn.ValuesType.N)
							{
								cert.IsWarnIfExpired = false;
							}
							else
							{
								cert.IsWarnIfExpired = null;
							}
							
							if (stopPaymentWhenExpired == ZalriRix.DataAccess.Generated.vndcrt.stppay.ValuesType.Y)
							{
								cert.IsStopPayIfExpired = true;
							}
							else if (stopPaymentWhenExpired == ZalriRix.DataAccess.Generated.vndcrt.stppay.ValuesType.N)
							{
								cert.IsStopPayIfExpired = false;
							}
							else
							{
								cert.IsStopPayIfExpired = null;
							}
							
							certificates.Add(cert);
						}
					}
				}
			}
			
			return new List<VendorCertificate>(certificates);
		}
		
		//The array is 1-based because of how code was brought over from original VB6 code.
		private List<VendorCertificate> GetListOfCertificatesFromSavedGrid(decimal jobNumber, string gridString)
		{
			// Each pass lets GridManager.Grd_Lin fill rowData from the next row while advancing
			// gridString by ref, and the loop goes on while Str_Not_Ins still finds
			// GlobalConstants.GrdStp in what remains.
			List<VendorCertificate> certificates = new List<VendorCertificate>();
			int headerIndex = 0;
			while (ZalriRix.StringUtilities.MBString.Str_Not_Ins(0, gridString, GlobalConstants.GrdStp))
			{
				// Eight columns are read starting at index 1, so slot 0 is never used.
				string[] rowData = new string[8 + 1];
				GridManager.Grd_Lin(ref headerIndex, ref gridString, rowData);
				// The vendor number text goes through Str_Num_Val. The record id is kept exactly
				// as the grid holds it, and an empty id makes GetRecordIdToUpdate return an empty
				// string.
				decimal vendorNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(rowData[1]);
				string description = rowData[2];
				string receivedDate = rowData[3];
				string expirationDate = rowData[4];
				string warnWhenExpired = rowData[5];
				string stopPaymentWhenExpired = rowData[6];
				string notes = rowData[7];
				string recordId = rowData[8];
				
				VendorCertificate cert = new VendorCertificate(vendorNumber);
				cert.Description = description;
				cert.ReceivedDate = receivedDate;
				cert.ExpiresDate = expirationDate;
				cert.Notes = notes;
				cert.RecordId = recordId;
				cert.JobNumber = jobNumber;
				
				// Unlike the exact match on the database path, StartsWith is used here, so grid
				// text that merely begins with the Y or N value still maps to true or false.
				if (warnWhenExpired.StartsWith(ZalriRix.DataAccess.Generated.vndcrt.cntwrn.ValuesType.Y))
				{
					cert.IsWarnIfExpired = true;
				}
				else if (warnWhenExpired.StartsWith(ZalriRix.DataAccess.Generated.vndcrt.cntwrn.ValuesType.N))
				{
					cert.IsWarnIfExpired = false;
				}
				else
				{
					cert.IsWarnIfExpired = null;
				}
				
				if (stopPaymentWhenExpired.StartsWith(ZalriRix.DataAccess.Generated.vndcrt.stppay.ValuesType.Y))
				{
					cert.IsStopPayIfExpired = true;
				}
				else if (stopPaymentWhenExpired.StartsWith(ZalriRix.DataAccess.Generated.vndcrt.stppay.ValuesType.N))
				{
					cert.IsStopPayIfExpired = false;
				}
				else
				{
					cert.IsStopPayIfExpired = null;
				}
				
				certificates.Add(cert);
			}
			
			return new List<VendorCertificate>(certificates);
		}
		
		/// <summary>
		/// Only vendor number, description, both date strings, the two nullable flags and notes are
		/// compared; RecordId and JobNumber are ignored. A null flag differs from both true and
		/// false, so clearing a flag counts as a change.
		/// </summary>
		private bool HasRowBeenModified(VendorCertificate cert, VendorCertificate originalCert)
		{
			//because we do not track every field, comparing what we do track should be good enough.
			return (cert.VendorNumber != originalCert.VendorNumber
			        || cert.Description != originalCert.Description
			        || cert.ReceivedDate != originalCert.ReceivedDate
			        || cert.ExpiresDate != originalCert.ExpiresDate
			        || cert.IsWarnIfExpired != originalCert.IsWarnIfExpired
			        || cert.IsStopPayIfExpired != originalCert.IsStopPayIfExpired
			        || cert.Notes != originalCert.Notes);
		}
		
		/// <summary>
		/// Returns the database id an edited certificate row should update, or an empty string when
		/// the row has no RecordId or nothing matches. The stored record's date is compared with
		/// timeOfLoadingRecordsFromDatabase: an earlier value keeps the row's own id. A later
		/// value, or no value at all, makes it re-read the vendor's current certificates and match
		/// against them.
		/// </summary>
		private string GetRecordIdToUpdate(NorveTor.SQL.Connection connection, DateTime timeOfLoadingRecordsFromDatabase,
		                                   decimal jobNumber, VendorCertificate cert, VendorCertificate originalCert,
		                                   List<VendorCertificate> certsFromOriginalGrid, string originalQuery)
		{
			string recordId = string.Empty;
			if (cert.RecordId.Length > 0)
			{
				//we have the original record id - use it to update the proper record
				DateTime? insertDateAsDate = null;
				
				//query for the updated date
				string fields = ZalriRix.DataAccess.MiddleMan.GetField(connection, ZalriRix.DataAccess.Generated.vndcrt.TABLE_NAME, "insdte,upddte", cert.RecordId, "_idnum");
				// GetField returns the requested columns as tab-separated text; an empty result
				// leaves insertDateAsDate null, which sends the row to the re-query branch below.
				if (fields.Length > 0)
				{
					string insertDate = MBString.Str_Nxt_Str(2, ref fields, "\t");
					// An empty value is replaced by the text of a default DateTime (year 1) before
					// parsing; if that parses, it is earlier than any load time and the original
					// id is kept.
					if (insertDate.Length == 0)
					{
						insertDate = new DateTime().Date.ToString();
					}
					insertDateAsDate = MBDate.GetDateTime(insertDate);
				}
				
				if (insertDateAsDate.HasValue && insertDateAsDate.Value < timeOfLoadingRecordsFromDatabase)
				{
					//no one has updated this record since we first loaded it into the grid
					//we can use the original record id
					recordId = cert.RecordId;
				}
				else
				{
					//someone else has updated this record
					//use the original query and look for a record that contains our vendor number
					string query = originalQuery.Replace(" Where ", " Where recnum = " + cert.VendorNumber.ToString() + " and ");
					List<VendorCertificate> currentCertsForVendorAndJob = GetJobCertificatesFromDatabase(jobNumber, query);
					recordId = GetIDForMatchingDatabaseRecord(cert, originalCert, certsFromOriginalGrid, currentCertsForVendorAndJob);
				}
			}
			
			return recordId;
		}
		
		/// <summary>
		/// Picks an id from the freshly read certificates, trying matches from strictest to loosest
		/// and taking the first hit of each List.Find. The order is: same description and id; then
		/// the only certificate, if exactly one came back and the original grid had one for this
		/// vendor; then description with both original dates; description with expiry; description
		/// with received date; description alone. It matches against the original grid row, not the
		/// edited one, and returns empty when nothing matches.
		/// </summary>
		private string GetIDForMatchingDatabaseRecord(VendorCertificate cert, VendorCertificate originalCert, List<VendorCertificate> certsFromOriginalGrid, List<VendorCertificate> currentCertsForVendorAndJob)
		{
			string recordId = string.Empty;
			VendorCertificate matchingCert = currentCertsForVendorAndJob.Find(x => x.Description == originalCert.Description && x.RecordId == originalCert.RecordId);
			if (matchingCert != null)
			{
				recordId = matchingCert.RecordId;
			}
			else if (currentCertsForVendorAndJob.Count == 1 && certsFromOriginalGrid.FindAll(x => x.VendorNumber == cert.VendorNumber).Count == 1)
			{
				//if the vendor only has their 1 certificate setup and originally only had 1 certificate set up
				//assume that we should update their record
				recordId = currentCertsForVendorAndJob[0].RecordId;
			}
			else
			{
				matchingCert = currentCertsForVendorAndJob.Find(x => x.Description == originalCert.Description
				                                                && x.ExpiresDate == originalCert.ExpiresDate
				                                                && x.ReceivedDate == originalCert.ReceivedDate);
				if (matchingCert != null)
				{
					recordId = matchingCert.RecordId;
				}
				else
				{
					//we either rolled over or the dates were updated
					matchingCert = currentCertsForVendorAndJob.Find(x => x.Description == originalCert.Description
					                                                && x.ExpiresDate == originalCert.ExpiresDate);
					if (matchingCert != null)
					{
						recordId = matchingCert.RecordId;
					}
					else
					{
						//the received date and the expiration date were both updated
						matchingCert = currentCertsForVendorAndJob.Find(x => x.Description == originalCert.Description
						                                                && x.ReceivedDate == originalCert.ReceivedDate);
						if (matchingCert != null)
						{
							recordId = matchingCert.RecordId;
						}
						else
						{
							//no dates match - just the description
							matchingCert = currentCertsForVendorAndJob.Find(x => x.Description == originalCert.Description);
							if (matchingCert != null)
							{
								recordId = matchingCert.RecordId;
							}
						}
					}
				}
			}
			
			return recordId;
		}
		
		/// <summary>
		/// Copies the tracked fields, VendorNumber and JobNumber into a new certificate with the
		/// given SavingMode and an empty RecordId, so GetRecordIdToUpdate would return empty for
		/// the copy.
		/// </summary>
		private VendorCertificate CreateNewCertFromExisting(VendorCertificate existingCert, VendorCertificate.SaveMode saveMode)
		{
			VendorCertificate cert = new VendorCertificate(existingCert.VendorNumber);
			cert.JobNumber = existingCert.JobNumber;
			cert.Description = existingCert.Description;
			cert.ReceivedDate = existingCert.ReceivedDate;
			cert.ExpiresDate = existingCert.ExpiresDate;
			cert.IsWarnIfExpired = existingCert.IsWarnIfExpired;
			cert.IsStopPayIfExpired = existingCert.IsStopPayIfExpired;
			cert.Notes = existingCert.Notes;
			cert.RecordId = string.Empty;
			cert.SavingMode = saveMode;
			return cert;
		}
		
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Need to refactor - merge with Frm3_2.CreateRecordDataInfoFromCertObject")]
		private List<RecordDataInfo> CreateRecordDataInfoFromCertObject(VendorCertificate cert)
		{
			// Builds the column and value pairs for a vndcrt row from a certificate, with numbers
			// written through ToString and dates in the text form the certificate already holds.
			List<RecordDataInfo> dataInfos = new List<RecordDataInfo>();
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.recnum_FIELD, cert.VendorNumber.ToString()));
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.jobnum_FIELD, cert.JobNumber.ToString()));
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.dscrpt_FIELD, cert.Description));
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.dtercv_FIELD, cert.ReceivedDate));
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.expdte_FIELD, cert.ExpiresDate));
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.ntetxt_FIELD, cert.Notes));
			// This is the reverse of the read mapping: true writes the table's Y value, false
			// writes N, and null writes an empty string.
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.cntwrn_FIELD, cert.IsWarnIfExpired != null ? cert
			                                                                                 .IsWarnIfExpired.Value ? ZalriRix.DataAccess.Generated.vndcrt.cntwrn.ValuesType.Y : ZalriRix.DataAccess.Generated.vndcrt.cntwrn.ValuesType.N : string.Empty));
			dataInfos.Add(new RecordDataInfo(ZalriRix.DataAccess.Generated.vndcrt.stppay_FIELD, cert.IsStopPayIfExpired != null ? cert
			                                                                                 .IsStopPayIfExpired.Value ? ZalriRix.DataAccess.Generated.vndcrt.stppay.ValuesType.Y : ZalriRix.DataAccess.Generated.vndcrt.stppay.ValuesType.N : string.Empty));
			return dataInfos;
		}
		#endregion
		
		
		#region "History"
		/// <summary>
		/// Gathers the audit trail for the job number in Text1[0] from actrec and from every child
		/// table DataDefs lists for it, using the same number for each. All entries are shown
		/// together in one sortable list headed with the job text.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(Object eventSender, EventArgs eventArgs)
		{
			
			decimal jobNumber = MBString.Str_Num_Val(Text1[0].Text);

			var auditRecords = RecordHistory.GetCompleteHistoryForRecord("actrec", jobNumber);
			
			var childTables = ZalriRix.DataAccess.DataDefs.GetChildTables("actrec");
			foreach (var table in childTables)
			{
				auditRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(table, jobNumber));
			}

			string headerElement = $"History for Job {Text1[0].Text}";
			var binding = new SortableBindingList<AuditRecord>(auditRecords);
			RecordHistory.DisplayRecordHistory(binding, headerElement, this);
		}


        //Toggles the field history indicators for the header controls
        //on or off depending on the state of the The Mnu_ViewFieldHistory.
        //Called by clicking on Mnu_ViewFieldHistory at the "View" menu. (Shortcut key Ctrl+Alt+F)
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="refactored")]
		private void Mnu_ViewFieldHistory_Click(Object eventSender, EventArgs eventArgs)
		{
			// Turning field history on first leaves the Security view. Before the indicators are
			// set, the user is asked about unsaved changes or a sorted editable grid. Cancel on
			// the first prompt, or No on the second, unchecks the menu item and stops.
			if (Mnu_ViewFieldHistory.Checked)
			{
				//Is the Security view showing?
				if (IsShowingSecurity)
				{
					//Leave the Security view.  Reset the view of our main form.
					Mnu_ViewSecurity.PerformClick();
				}
				
				//determine if the record has been changed
				if (IsRecordChanged() != 0)
				{
					//display a message about asking to save
					//a modified record when viewing field history information.
					DialogResult result = (DialogResult) MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (ushort) MsgBoxStyle.YesNoCancel);
					if (result == DialogResult.Yes)
					{
						//They want to save any changes - update the record in the database
						decimal jobNum = MBString.Str_Num_Val(Text1[0].Text);
						Mnu_Save.PerformClick();
						// If IsRecordChanged still reports changes after Mnu_Save runs, field
						// history stays off and the menu item is unchecked.
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Mnu_ViewFieldHistory.Checked = true;
						
						//and redisplay the record.
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, jobNum);
						}
					}
					else if (result == DialogResult.No)
					{
						// Choosing No redisplays the record for Text1[0] without saving, so the
						// edited values on screen are replaced before the indicators are set.
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
						}
					}
					else
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				else if (sortedEditableGridWithLineNum)
				{
					DialogResult result = (DialogResult) MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, (ushort) MsgBoxStyle.YesNo);
					decimal jobNum = MBString.Str_Num_Val(Text1[0].Text);
					
					if (result == DialogResult.Yes)
					{
						using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, jobNum);
						}
					}
					else if (result == DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				
				// The flag is set before SetFieldHistoryIndicators runs, and _udfMan receives the
				// same flag so its controls can mark history as they appear.
				IsShowingFieldHistory = true;
				SetFieldHistoryIndicators();
				
				//The rest of the controls will handle their own creation of indicators
				//when they become visible
				_udfMan.IsShowingFieldHistory = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = true;
					customFields.SetFieldHistoryIndicators();
				}
			}
			else
			{
				//They do not want to view the Field History.
				//Redisplay this record to remove change history from the form
				IsShowingFieldHistory = false;
				//The rest of the controls will handle their own removal of indicators
				//when they become invisible
				_udfMan.IsShowingFieldHistory = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = false;
				}
				
				// Turning history off clears every flag first and then redisplays, so the
				// redisplay runs with IsShowingFieldHistory false and draws no indicators.
				using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
				}
			}
		}
		
		/// <summary>
		/// Order matters here. The header history call returns the job record's creation time
		/// through its out parameter, and that time goes both to _udfMan and to the jobcnt
		/// child-record lookup, so it must be fetched first. FormManager then flags header controls
		/// and Grid1 cells from the two result sets.
		/// </summary>
		private void SetFieldHistoryIndicators()
		{
			decimal jobNumber = MBString.Str_Num_Val(Text1[0].Text);
			var createDate = new DateTime();
			headerHistories = RecordHistory.GetFieldChangesForRecord("actrec", jobNumber, out createDate);
			
			//remember the parent's timestamp for use by the child forms (specifically the UDF form)
			//so that it can figure out what record to update
			_udfMan.ParentRecordCreationTime = createDate;
			
			//grab the histories of the children
			gridHistories = RecordHistory.GetFieldChangesForChildRecords("jobcnt", jobNumber, createDate);
			
			FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, null);
		}
		#endregion
		
		#region "Key Prevention"
		/// <summary>
		/// Every key press on the form goes through BlockKeyEntry; a true result marks the key
		/// handled, so it never reaches the control.
		/// </summary>
		private void Frm3_5_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
		}
		#endregion
		
		
		/// <summary>
		/// The menu item acts as a click on button 11.
		/// </summary>
		private void Mnu_APInvoices_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[11], eventArgs);
		}

		/// <summary>
		/// Button positions hold visibility: a Left of -100 parks a button off-screen, and any Left
		/// above zero counts as shown. Buttons up to the first visible one are parked, the next is
		/// placed at buttonSpacing, and the rest follow in index order. Example with spacing 6,
		/// width 80 and first visible 2: buttons 1 and 2 are parked, 3 sits at 6, 4 at 92 and 5 at
		/// 178.
		/// </summary>
		private void btnRight_Click(System.Object eventSender, EventArgs eventArgs) //Moves displayed buttons to the right by one.
		{
			int firstVisibleButton = GetFirstVisibleButton();
			// Buttons 10 and 11 are made visible before the re-layout, so ShowHideMoreButtons can
			// decide their visibility again from the new positions.
			Btn_View[10].Visible = true;
			Btn_View[11].Visible = true;
			
			int nextLeft = buttonSpacing;
			
			for (int intCtr = 1; intCtr < Btn_View.Length; intCtr++)
			{
				if (intCtr <= firstVisibleButton)
				{
					//hide this button
					Btn_View[intCtr].Left = -100;
				}
				else if (intCtr == firstVisibleButton + 1)
				{
					//show this button
					Btn_View[intCtr].Left = buttonSpacing;
				}
				else
				{
					nextLeft = nextLeft + Btn_View[intCtr - 1].Width + buttonSpacing;
					Btn_View[intCtr].Left = nextLeft;
				}
			}
			
			ShowHideMoreButtons();

		}

		/// <summary>
		/// The reverse of btnRight_Click: the button just before the first visible one is placed at
		/// buttonSpacing, earlier ones are parked at -100, and the rest follow in order.
		/// ShowHideButton enables btnLeft only while button 1 has a negative Left.
		/// </summary>
		private void btnLeft_Click(System.Object eventSender, EventArgs eventArgs) //Moves displayed buttons to the left by one.
		{

			int firstVisibleButton = GetFirstVisibleButton();
			
			Btn_View[10].Visible = true;
			Btn_View[11].Visible = true;
			Btn_View[12].Visible = true;
			
			int nextLeft = buttonSpacing;
			
			for (int intCtr = 1; intCtr < Btn_View.Length; intCtr++)
			{
				if (intCtr < firstVisibleButton - 1)
				{
					//hide this button
					Btn_View[intCtr].Left = -100;
				}
				else if (intCtr == firstVisibleButton - 1)
				{
					//show this button
					Btn_View[intCtr].Left = buttonSpacing;
				}
				else
				{
					nextLeft = nextLeft + Btn_View[intCtr - 1].Width + buttonSpacing;
					Btn_View[intCtr].Left = nextLeft;
				}
			}
			
			ShowHideMoreButtons();

		}

		/// <summary>
		/// Returns the lowest index from 1 whose Left is above zero, or 0 when every button is
		/// parked or at zero.
		/// </summary>
		private int GetFirstVisibleButton()
		{
			int firstVisibleButton = 0;
			for (int intCtr = 1; intCtr < Btn_View.Length; intCtr++)
			{
				if (Btn_View[intCtr].Left > 0)
				{
					firstVisibleButton = intCtr;
					break;
				}
			}

			return firstVisibleButton;
		}

		//Total the lengths of all the buttons
		private int GetWidthForAllButtons()
		{
			// Starts from button 1's current Left, adds each button's width plus buttonSpacing,
			// then adds the scroll panel's width; the last button is left out when there is no
			// service module. Example: Left 6, eleven buttons of width 80, spacing 6 and panel 40
			// give 6 + 11 × 86 + 40 = 992.
			int totalWidth = Btn_View[1].Left;
			int arraySize = Btn_View.Length - 1;
			if (!hasServiceModule)
			{
				arraySize--;
			}
			
			for (int intCtr = 1; intCtr <= arraySize; intCtr++)
			{
				totalWidth += Btn_View[intCtr].Width + buttonSpacing;
			}
			
			//add the left/right buttons
			totalWidth += pnlLeftRight.Width;
			
			return totalWidth;
		}

		/// <summary>
		/// Re-evaluates buttons 10, 11 and 12 in that order. The full-layout and restore steps in
		/// ShowHideButton run only on the call for the last index, so they come after the others.
		/// </summary>
		private void ShowHideMoreButtons()
		{
			//Net Billings Button
			ShowHideButton(10);
			
			//Schedule of Values Button
			ShowHideButton(11);
			
			//Service Billings
			ShowHideButton(12);
		}

		/// <summary>Shows or hides a button</summary>
		/// <param name="buttonIndex">Index to Btn_View array</param>
		private void ShowHideButton(int buttonIndex)
		{
			//Step 1 - Hide the element if it is too big
			int arraySize = Btn_View.Length - 1;
			// Without the service module the last index drops by one and button 12 is hidden, so
			// the last button considered is the one before it.
			if (!hasServiceModule)
			{
				arraySize--;
				Btn_View[12].Visible = false;
			}
			
			bool showButtonDueToResize = false;
			
			// When called for the last button and Frame1[0] is wider than widthForAllButtons,
			// every button is laid out from buttonSpacing and shown. Otherwise the button is
			// hidden if its right edge plus buttonSpacing plus the scroll panel would pass the
			// frame's width. Example: Left 900, width 80, spacing 6 and panel 40 need a frame of
			// at least 1026.
			if (buttonIndex == arraySize && Frame1[0].Width > widthForAllButtons)
			{
				//Show all buttons - the width already determined
				for (int intCtr = 1; intCtr <= arraySize; intCtr++)
				{
					if (intCtr == 1)
					{
						Btn_View[intCtr].Left = buttonSpacing;
					}
					else
					{
						Btn_View[intCtr].Left = Btn_View[intCtr - 1].Left + Btn_View[intCtr - 1].Width + buttonSpacing;
					}
					Btn_View[intCtr].Visible = true;
				}
				
				showButtonDueToResize = true;
			}
			else if (Frame1[0].Width < Btn_View[buttonIndex].Left + Btn_View[buttonIndex].Width + buttonSpacing + pnlLeftRight.Width)
			{
				//Button is beyond the visible region
				Btn_View[buttonIndex].Visible = false;
			}
			else
			{
				//Button is with the normal region
				Btn_View[buttonIndex].Visible = true;
				
				// After the last button is shown, parked buttons 3, 2 and 1 are brought back in
				// that order, each only if the span from it to the last button still fits. Each
				// ShowButton re-lays the buttons from that index on, so restoring 2 after 3 shifts
				// 3 to the right.
				if (buttonIndex == arraySize)
				{
					//Show more if room
					if (Btn_View[3].Left < 0 && IsRoomForButton(3, arraySize))
					{
						ShowButton(3, arraySize);
					}
					if (Btn_View[2].Left < 0 && IsRoomForButton(2, arraySize))
					{
						ShowButton(2, arraySize);
					}
					if (Btn_View[1].Left < 0 && IsRoomForButton(1, arraySize))
					{
						ShowButton(1, arraySize);
					}
				}
			}

			//Step 2 - Set scroll buttons' enabled properties
			//Enable or disable the Move Right button
			if (Btn_View[arraySize].Visible && Btn_View[arraySize].Left < pnlLeftRight.Left)
			{
				// btnRight is disabled once the last button is visible to the left of the scroll
				// panel, since nothing remains to scroll into view.
				btnRight.Enabled = false;
			}
			else
			{
				btnRight.Enabled = true;
			}
			//Enable or disable the Move Left button
			btnLeft.Enabled = Btn_View[1].Left < 0;
			
			// FixButtonSpacing runs only for the last button, and not after a full layout, which
			// has already spaced every button.
			if (!showButtonDueToResize && buttonIndex == arraySize)
			{
				FixButtonSpacing(arraySize);
			}
		}

		/// <summary>
		/// Repacks the buttons that are on-screen (Left above zero, visible, left of the scroll
		/// panel). The first goes to buttonSpacing, and each later one goes right after the button
		/// with the preceding index.
		/// </summary>
		private void FixButtonSpacing(int numberButtons)
		{
			int visibleButtonCount = 0;
			
			for (int intCtr = 1; intCtr <= numberButtons; intCtr++)
			{
				if (Btn_View[intCtr].Left > 0 && Btn_View[intCtr].Visible && Btn_View[intCtr].Left < pnlLeftRight.Left)
				{
					visibleButtonCount++;
					
					if (visibleButtonCount == 1)
					{
						Btn_View[intCtr].Left = buttonSpacing;
					}
					else
					{
						Btn_View[intCtr].Left = Btn_View[intCtr - 1].Left + Btn_View[intCtr - 1].Width + buttonSpacing;
					}
				}
			}
		}

		/// <param name="buttonIndex">Index of the button being tested</param>
		/// <param name="numberButtons">Size of Btn_View()</param>
		private bool IsRoomForButton(int buttonIndex, int numberButtons)
		{
			// Sums a leading buttonSpacing plus each width and buttonSpacing from buttonIndex to
			// numberButtons, and reports room when Frame1[0] is wider than that total plus the
			// scroll panel. Example: buttons 2 to 11 with width 80 and spacing 6 need 6 + 10 × 86
			// = 866, so the frame must exceed 866 plus the panel width.
			bool roomAvailable = false;
			
			int widthOfButtons = 0;
			
			for (int intCtr = buttonIndex; intCtr <= numberButtons; intCtr++)
			{
				if (intCtr == buttonIndex)
				{
					widthOfButtons = buttonSpacing;
				}
				
				widthOfButtons = widthOfButtons + Btn_View[intCtr].Width + buttonSpacing;
			}
			
			if (Frame1[0].Width > widthOfButtons + pnlLeftRight.Width)
			{
				roomAvailable = true;
			}
			
			return roomAvailable;
		}

		/// <param name="buttonIndex">Index of the button being shown</param>
		/// <param name="numberButtons">Size of Btn_View()</param>
		private void ShowButton(int buttonIndex, int numberButtons)
		{
			// Places buttonIndex at buttonSpacing and chains the rest up to the last index; lower
			// buttons keep their parked positions, so they stay off-screen.
			for (int intCtr = buttonIndex; intCtr <= numberButtons; intCtr++)
			{
				if (intCtr == buttonIndex)
				{
					Btn_View[intCtr].Left = buttonSpacing;
				}
				else
				{
					Btn_View[intCtr].Left = Btn_View[intCtr - 1].Left + Btn_View[intCtr - 1].Width + buttonSpacing;
				}
			}
		}

		/// <summary>
		/// The menu item acts as a click on button 12.
		/// </summary>
		private void Mnu_ServiceInvoices_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[12], eventArgs);
		}
		
		/// <summary>
		/// The menu check is flipped before writing, and its new state decides the stored value:
		/// checked writes 1 to the job's inactv field, unchecked writes 0.
		/// </summary>
		private void Mnu_Inactive_Click(System.Object eventSender, EventArgs eventArgs)
		{
			//Toggles the status of a record to active or inactive
			
			Mnu_Inactive.Checked = !Mnu_Inactive.Checked;
			
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
					{
						int intActive = 0;
						if (Mnu_Inactive.Checked)
						{
							intActive = 1;
						}
						
						// The job is identified by the raw text of Text1[0], used as its recnum.
						MiddleMan.IsUpdatedField(transaction, ZalriRix.DataAccess.Generated.actrec.TABLE_NAME, ZalriRix.DataAccess.Generated.actrec.inactv_FIELD, intActive.ToString(), Text1[0].Text, ZalriRix.DataAccess.Generated.actrec.recnum_FIELD, false);
						
						transaction.Commit();
						
						// The status label changes only after Commit returns. A SQLException from
						// the update or the commit skips this step, is logged and is shown to the
						// user.
						if (Mnu_Inactive.Checked)
						{
							Text1[64].Text = "Inactive";
						}
						else
						{
							Text1[64].Text = string.Empty;
						}
					}
				}
				catch (SQLException se)
				{
					Debug.Print(se.ToString());
					Sage.Diagnostics.Log.Exception(se, "", "");
					MessageStrings.ShowSQLErrorMessage(se.Message);
				}
			}
		}
		
		/// <summary>
		/// Requires a client in Text1[3], and if Grid1 already has rows the user must agree to
		/// append. That client's contacts are offered in a checklist, and the checked ones are
		/// written to Grid1 across columns 1 to 10, starting one row past the Fnd_Lst count.
		/// </summary>
		private void btnImportClientContacts_Click(System.Object eventSender, EventArgs eventArgs)
		{
			if (Text1[3].Text.Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to import client contacts. You need to assign a client for this job.");
				FormManager.Frm_Set_Fcs(Text1[3]);
				return;
			}
			
			int numGridRows = GridManager.Fnd_Lst(Grid1);
			if (numGridRows > 0)
			{
				//the grid already has contacts
				string message = "This job already has contacts. Importing additional contacts will add them to the existing contacts.\n\nDo you want to add contacts to the end of the list?";
				if ((MsgBoxResult) MBMessageBox.mbMsgBox(message, (ushort) MsgBoxStyle.YesNo) == MsgBoxResult.No)
				{
					FormManager.Frm_Set_Fcs(Grid1);
					return;
				}
			}
			
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Cursor.Current = Cursors.WaitCursor;
				List<string> contacts = GetContactsFromClient(connection);
				Cursor.Current = Cursors.Default;
				// A client with no contact rows ends the import with a message before any dialog
				// is shown.
				if (contacts.Count == 0)
				{
					MBMessageBox.mbMsgBox("No contacts found for Client " + Text1[3].Text + ".");
					return;
				}
				
				Cursor.Current = Cursors.WaitCursor;
				List<string> selectedContacts = new List<string>();
				using (ListViewForm selector = CreateContactSelector(connection, contacts))
				{
					if (selector.ShowDialog() == DialogResult.OK)
					{
						foreach (ListViewItem checkedItem in selector.List1.CheckedItems)
						{
							// Each checked item's ten sub-items are joined with tabs into one grid
							// row.
							selectedContacts.Add(checkedItem.SubItems[0].Text + "\t" + checkedItem.SubItems[1].Text +
							                     "\t" + checkedItem.SubItems[2].Text + "\t" + checkedItem.SubItems[3].Text +
							                     "\t" + checkedItem.SubItems[4].Text + "\t" + checkedItem.SubItems[5].Text +
							                     "\t" + checkedItem.SubItems[6].Text + "\t" + checkedItem.SubItems[7].Text +
							                     "\t" + checkedItem.SubItems[8].Text + "\t" + checkedItem.SubItems[9].Text);
						}
					}
				}
				
				Cursor.Current = Cursors.Default;
				// A closed dialog or no checked items leaves Grid1 untouched.
				if (selectedContacts.Count > 0)
				{
					// Rows are joined with carriage returns to form the block Grd_Put writes.
					// Example: 3 existing rows and 2 chosen contacts start writing at row 4, with
					// 6 passed as the end row.
					string joinedContacts = string.Empty;
					foreach (string con in selectedContacts)
					{
						joinedContacts += con + "\r";
					}
					
					GridManager.Grd_Put(Grid1, (numGridRows + 1), numGridRows + 1 + selectedContacts.Count, 1, 10, joinedContacts);
				}
			}
		}
		
		/// <summary>
		/// Reads the ten contact columns for the client number in Text1[3], ordered by linnum, and
		/// returns each row as tab-separated text in the same column order. ConvertToStringArray's
		/// result is read from index 1 through 10.
		/// </summary>
		private List<string> GetContactsFromClient(NorveTor.SQL.Connection connection)
		{
			List<string> importedContacts = new List<string>();
			string fields = "cntnme,jobttl,phnnum,phnext,e_mail,cllphn,faxnum,othphn,othdsc,ntetxt";
			string query = "Select " + fields + " from clncnt where recnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString() + " order by linnum";
			string[] values = new string[10 + 1];
			var rowData = MiddleMan_Extensions.ReadData(connection, query, true, false);
			var fieldData = rowData.GetFieldData();
			foreach (var value in fieldData)
			{
				values = MBString.ConvertToStringArray(value);
				importedContacts.Add(values[1] + "\t" + values[2] + "\t" + values[3] + "\t" + values[4] + "\t" + values[5] + "\t" + values[6] + "\t" + values[7] + "\t" + values[8] + "\t" + values[9] + "\t" + values[10]);
			}
			
			return importedContacts;
		}

	}
}
