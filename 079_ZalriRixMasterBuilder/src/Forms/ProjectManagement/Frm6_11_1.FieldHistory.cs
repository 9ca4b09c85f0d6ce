/*
 * Runs the Request for Proposal screen's field-history and security modes, attachment
 * drag-and-drop, user-defined fields and cost-type tax defaults. The Shown handler sizes and
 * titles the form, opens the bolted custom-fields window when there is field data, shows a record
 * number handed over in GlobalConstants.DlgDrl and loads the drop manager. Field history and
 * security are exclusive toggles: each menu handler first switches the other mode off and offers
 * to save or discard unsaved edits (IsRecordChanged). It then redisplays through Dsp_Rcd and
 * pushes the mode into _udfMan and any visible customFields window. While either mode is on,
 * BlockKeyEntry swallows typing. GetJobCostTypeTaxability and GetTaxDistrictCostTypeTaxability
 * fill the arrays that GetTaxableRowDefault reads.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessLogic.Accounting;
using ZalriRix.CodeModules;
using ZalriRix.DataAccess;
using ZalriRix.ErrorManagement;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

#endregion Using Directives
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_11_1 : VbxForm
	{
        #region (010) Form_Load 
        #region Form Constants and Data Members

        //This is used only to support the DLL client and VB6 Forms that do not support a.DefInstance.Show()
        public static Frm6_11_1 DefInstance
        {
            // Builds a new instance on first use, or when the cached one has been disposed, so
            // callers always receive a live form.
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // m_InitializingDefInstance is true only while the constructor runs and goes
                    // back to false straight after.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_11_1();
                    m_InitializingDefInstance = false;
                    // mHasDefInstance is set only after construction finishes, so it is still
                    // false while the constructor runs.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Stores the value with no checks; assigning null makes the next get build a fresh
                // instance.
                m_vb6FormDefInstance = value;
            }
        }

        #endregion Form Constants and Data Members
        #region Form_Load

        #endregion Form_Load
        #endregion (010) Form_Load
        #region 020 Form Events
		#region (021) Form_Shown
		/// <summary>
		/// Order matters here: size, then title, then custom fields, then any handed-over record,
		/// then the job-desktop defaults, and last the attachment owner keys, which read the fields
		/// those steps fill.
		/// </summary>
		private void Frm6_11_1_Shown(System.Object eventSender, System.EventArgs eventArgs)
		{
            #region Code to Resolve RecordHistory.cs Screen Resizing Problem

            // Runs before the title is built, because GetDynamicWindowTitle below takes
            // this.Width.
            CompressTheForm();            

            #endregion Code to Resolve RecordHistory.cs Screen Resizing problem
            #region Refresh  MB-Specific Code

            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
            // Recorded before the bolted custom-fields window may be opened below, so the UDF
            // manager already knows the parent's window state.
            _udfMan.IsParentMaximized = this.WindowState == FormWindowState.Maximized;
            
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (_udfMan.UDFData.Count > 0)
                {
                    // Passes true twice: skip focusing the first custom field, and build a new
                    // bolted window even if one is already visible.
                    this.ShowCustomFieldsScreen(true, true);
                }
            }

            FormManager.Frm_Tmp_Mnu(this, "M6M11M1");
            // A positive number in DlgDrl is a record to display; an empty or non-numeric value
            // reads as 0 and nothing is shown.
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                
                // Cleared after use so a later Shown event does not display the same record again.
                GlobalConstants.DlgDrl = "";
            }
			
            if (this.mblnLoadedFromJobDesktop)
            {
                // The flag is one-shot: it is reset first so the job defaults are applied only
                // once.
                this.mblnLoadedFromJobDesktop = false;

                
                this.Get_Job_Dft();
                // Both change counters are zeroed after Get_Job_Dft, so the defaults it fills in
                // are not reported as unsaved by IsRecordChanged.
                this.Changes = 0;
                this._udfMan.Changes = false;
            }
            
            // Keys the drop manager to the current Text1[3], Text1[0] and trimmed Text1[1] values,
            // so attachments dropped later belong to the record on screen.
            _dropMan.Populate("actrec", MBString.Str_Num_Val(Text1[3].Text), ThsFle, MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim(), "Request for Proposal");
            #endregion Refresh  MB-Specific Code
		}		
        #endregion (021) Form_Shown
        #region Drag Drop Attachment Requirements

        /// <summary>
        /// Only a successful StoreFiles shows the attachment button and sets Changes to -1, which
        /// IsRecordChanged treats as unsaved.
        /// </summary>
        private void Frm6_11_1_DragDrop(System.Object sender, DragEventArgs e)
        {
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                this.Changes = -1;
            }
        }

        private void Frm6_11_1_DragEnter(System.Object sender, DragEventArgs e)
        {
            // e is passed by ref so the drop manager can set the drag effect the cursor shows.
            _dropMan.SetEffect(ref e);
        }
        #region Frm_Load_Attachment_Button

        /// <summary>
        /// The attachment button is forced visible only when items that were not deleted remain
        /// after the attachments screen returns.
        /// </summary>
        private void Mnu_Attachments_Click(Object sender, System.EventArgs e)
        {
            bool forceDisplayAttachmentButton = false;
            
            // Owner keys are refreshed from the current field values first, because they may
            // differ from those set when the form was shown.
            _dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[3].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[1].Text.Trim());

            Common.Attachments.DefInstance.SetDropManager(_dropMan);
            // The shared Attachments form works on this form's own drop manager, so its Changes
            // flag can be read as soon as this call returns.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(Common.Attachments.DefInstance, 1);
            if (_dropMan.Changes)
            {
                this.Changes = -1;
            }

            if (_dropMan.HasUndeletedItems())
            {
                forceDisplayAttachmentButton = true;
            }
            FormManager.Frm_Load_Attachment_Button(forceDisplayAttachmentButton, this);
        }
        #endregion Frm_Load_Attachment_Button	
        #endregion Drag Drop Attachment Requirements

        /// <summary>
        /// Space goes through BlockKeyEntry with no message; only when it is not blocked do keys
        /// reach the hot-key processor, which may update isDisplayingRecord by ref.
        /// </summary>
        private void Frm6_11_1_KeyDown(System.Object sender, KeyEventArgs eventArgs)
        {
            
            if(eventArgs.KeyCode == Keys.Space) 
            {
                // The Space key code never matches the 123 or 118 exemptions, so Space is
                // swallowed in either viewing mode unless Text1[0] has focus.
                eventArgs.Handled = BlockKeyEntry(sender, (int)eventArgs.KeyCode, false); 
            }

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }
        #region (023)  Binding / KeyNav events

        #endregion (023) Binding / KeyNav events
        #endregion (020) Form Events
        #region 030 Control Events
		
        #region (031) Mnu_UserDefinedFields
        private void Mnu_UserDefinedFields_Click(System.Object sender, EventArgs e)
        {
            // The menu path passes false for focus skipping, so the first custom field receives
            // focus, and it still forces a fresh bolted window.
            ShowCustomFieldsScreen(false, true);
        }

        /// <summary>
        /// Shows the custom fields screen.
        /// <b>Applicable only for Bolted form.</b>
        /// </summary>
        /// <param name="skipCustomFieldsEntryFocus"><Object>true</Object> to skip the focus on the first field in the custom entry form,
        /// or <Object>false</Object> otherwise</param>
        /// <param name="forceRedisplay"><Object>true</Object>to open the bolted U.D.F screen separately and focus on it,
        /// or <Object>false</Object> otherwise to focus it on the main form if it's available</param>
        private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
        {
            // Stored on the manager before any screen opens, because the custom-fields screens
            // read it from there.
            _udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;
            // UDF data is loaded lazily and only once; a second call finds the list already
            // filled.
            if (_udfMan.UDFData.Count == 0)
            {
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }
            
            // Still empty after Populate means no fields are defined: supervisors get the property
            // editor, other users only a blocked-security message.
            if (_udfMan.UDFData.Count == 0)
            {
                if (Security.IsCurrentUserSupervisor)
                {
                    //M8559
                    //Set the flag for new UDF to avoid the "Changes Not Saved" prompt
                    //during the NEW/FIRST function. This is only applicable if the 
                    //first action is clicking on the UDF unstead of the NEW / FIRST
                    //function.
                    Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;

                    // An empty string is passed as the second argument to the property editor's
                    // manager.
                    Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, string.Empty);
                    FormManager.Frm_Shw_Frm(Common.UserDefinedFieldProperties.DefInstance, 1);
                    // Reset after the editor returns, so defining fields does not mark the record
                    // as unsaved.
                    _udfMan.Changes = false;
                }
                else
                {
                    MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
                }
            }
            else
            { 
                // Copies the current viewing modes and modal state onto the manager so the
                // custom-fields screen opens in the same mode.
                _udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
                _udfMan.IsShowingSecurity = this.IsShowingSecurity;
                _udfMan.IsParentModal = this.Modal;

                if (_udfMan.IsBoltedEntryScreen)
                {
                    // A visible bolted window is refreshed in place unless forceRedisplay asks for
                    // a new one.
                    if (customFields != null && customFields.Visible && !forceRedisplay)
                    {
                        // In case the bolted UDF screen has been already displayed.
                        customFields.PopulateEntries();                        
                    }
                    else
                    {
                        // A non-null reference whose window is not visible, or a forced redisplay,
                        // is closed first so the old window is not left behind.
                        if (customFields != null)
                        {
                            // In case the bolted UDF screen has been already closed, but the cached set a reference to the object.
                            // For this case, the close() will dispose the UDF screen.
                            customFields.Close();
                        }

                        // In case this the first time or U.D.F is not yet closed.
                        customFields = null;
                        // A new window is created each time and shown modeless with this form as
                        // owner.
                        customFields = new Common.UserDefinedFields();
                        customFields.SetUDFManager(this._udfMan);
                        customFields.Show(this);
                    }

                    // Focus returns to the main form after the bolted window opens, so the main
                    // form stays the active entry surface.
                    this.Focus();
                }
                else
                {
                    // Non-bolted screens reuse the shared DefInstance, so the manager must be set
                    // again before each display.
                    Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
                    FormManager.Frm_Shw_Frm(Common.UserDefinedFields.DefInstance, 1);
                }
            }
        }
        #endregion (031) Mnu_UserDefinedFields

		/// <summary>
		/// focusOnImportantNotes is captured in ProcessCmdKey before the panel hides; focus moves
		/// to the next tab stop only when the panel had it.
		/// </summary>
		private void ImportantNotes_VisibleChanged(Object sender, System.EventArgs e)
		{
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// An empty Text1[33] hides the notes panel and returns without calling GetImportantNotes.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			//M4412B Display the appropriate text to be displayed in the frmalert form.Return any 
			//new Info/Note text to be appended to existingNotes 
			if (string.IsNullOrEmpty(this.Text1[33].Text))
			{
				this.ImportantNotes.Visible = false;
				return;
			}

			// GetImportantNotes combines the Text1[33] text with existingNotes; a non-empty result
			// is shown, an empty one hides the panel.
			string notes = MBString.GetImportantNotes(this.Text1[33].Text, existingNotes);
			
			//M4412B Push any new important notes concatenated into edit box.
			if (!string.IsNullOrEmpty(notes))
			{
				this.ImportantNotes.SetText(notes);
			}
			else
			{
				this.ImportantNotes.Visible = false;
			}
		}
        #endregion 030 Control Events
        #region 040 Field-Specific Methods
        #region 040x (00-window) Field-Specific

        // BM
        #region Get_Line_Format_Misc

		private string GetTaxableRowDefault(int row)
		{
			// Returns "Yes", "No", another uppercased value, or an empty string when the row's
			// cost type is 0 or less or neither array has a value.
			string isTaxableDefault = string.Empty;
			// Column 9 of the grid row holds the cost type number that indexes both taxability
			// arrays.
			int csttyp = (int) MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 9));
			if (csttyp > 0)
			{
				// Example: cost type 3 with district "y" and job "N" first becomes "Y", then the
				// job value overrides it, giving "No".
				if (TaxDistrictCostTypeTaxable[csttyp] != null)
				{
					isTaxableDefault = TaxDistrictCostTypeTaxable[csttyp].ToUpper();
				}

				// The job value wins only when it is non-empty; a null or empty job slot leaves
				// the district value in place.
				if (JobCostTypeTaxable[csttyp] != null && JobCostTypeTaxable[csttyp].Length > 0)
				{
					isTaxableDefault = JobCostTypeTaxable[csttyp].ToUpper();
				}
			}

			// Only single-letter Y and N are expanded; any other value is returned uppercased as
			// it is.
			if (isTaxableDefault == "Y")
			{
				isTaxableDefault = "Yes";
			}
			else if (isTaxableDefault == "N")
			{
				isTaxableDefault= "No";
			}

			return isTaxableDefault;
		}

		/// <summary>
		/// Runs only in the Chargemaster edition; in any other edition both arrays keep their
		/// current contents.
		/// </summary>
		private void GetTaxDistrictCostTypeTaxability(NorveTor.SQL.Connection connection)
		{
			if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Chargemaster)
			{
				if (Text1[27].Text.Length > 0)
				{
					// Text1[27] is used as the taxdst record number; the nine tax flags come back
					// in one string that Str_Nxt_Stx consumes from the front.
					string fldsTax = MiddleMan.GetField(connection, "taxdst","mattax,labtax,eqptax,subtax,othtax,usrcs6,usrcs7,usrcs8,usrcs9", Text1[27].Text, "recnum");
					// Stored at index + 1 so slots 1 to 9 match the cost type numbers
					// GetTaxableRowDefault reads; slot 0 is left unset.
					for (int index = 0; index < 9; ++index)
					{
						TaxDistrictCostTypeTaxable[index + 1] = MBString.Str_Nxt_Stx(ref fldsTax);
					}

					decimal lngnumJob = MBString.Str_Num_Val(Text1[3].Text);
					if (lngnumJob > 0)
					{
						// When the job's slstax differs from Text1[27], the job array is emptied
						// so the district flags decide the defaults.
						if (MBString.Str_Num_Val(Text1[27].Text) != MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "slstax", lngnumJob.ToString(), "Recnum")))
						{
							JobCostTypeTaxable = new string[10];
						}
					}
					else
					{
						// With no job number (0 or less), there is nothing to override the
						// district flags, so the job array is emptied.
						JobCostTypeTaxable = new string[10];
					}
				}
				else
				{
					// An empty district clears the district array, so only job values can supply
					// defaults.
					TaxDistrictCostTypeTaxable = new string[10];
				}
			}
		}

		/// <summary>
		/// The first field read (slstax) must be consumed before the loop, so the remaining nine
		/// fields land in slots 1 to 9.
		/// </summary>
		private void GetJobCostTypeTaxability(NorveTor.SQL.Connection connection)
		{
			decimal lngnum = MBString.Str_Num_Val(Text1[3].Text);
			// Reset on every call so values from a previous job never survive, even when the job
			// lookup below finds nothing.
			JobCostTypeTaxable = new string[10];

			if (lngnum > 0)
			{
				string flds = MiddleMan.GetField(connection, "actrec", "slstax,csttym,csttyl,csttye,csttys,csttyo,usrcs6,usrcs7,usrcs8,usrcs9", lngnum.ToString(), "Recnum");
				if (flds.Length > 0)
				{
					int taxDistrict = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref flds));
					// Job flags are taken only when the job's tax district equals Text1[27]; for
					// example, district 5 against Text1[27] of 7 leaves all slots null.
					if (taxDistrict == MBString.Str_Num_Val(Text1[27].Text))
					{
						for (int index = 1; index < 10; ++index)
						{
							JobCostTypeTaxable[index] = MBString.Str_Nxt_Stx(ref flds);
						}
					}
				}
			}
		}

		#endregion BM
        #endregion 040x (00-window) Field-Specific
        #endregion 040 Field-Specific Methods   
        #region 050 Record-wide Methods
		
		#region (00-window) History Requirements
		/// <summary>
		/// Gathers the header table's audit rows, then appends the rows of every child table
		/// returned by DataDefs, all keyed by the same record number.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			decimal recnum = MBString.Str_Num_Val(this.Text1[0].Text);
			
			List<UIManagement.AuditRecord> historyResults = UIManagement.RecordHistory.GetCompleteHistoryForRecord("reqprp", recnum);

		    var childTables = DataDefs.GetChildTables("reqprp");
		    foreach (var table in childTables)
		    {
		        // Child history is looked up with the parent's record number.
		        historyResults.AddRange(UIManagement.RecordHistory.GetCompleteHistoryForRecord(table, recnum));
		    }

            // The merged list is wrapped in a SortableBindingList for the history display; the
            // title appends the raw Text1[0] text.
            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(historyResults), "History for Request for Proposal " + this.Text1[0].Text, this);
		}

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            // Checked true is the path into history mode; the else branch leaves it.
            if (this.Mnu_ViewFieldHistory.Checked)
            {
                // The modes are exclusive; PerformClick runs the security handler's exit path
                // before history mode starts.
                if (this.IsShowingSecurity)
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }

                // Yes saves and redisplays, No discards by reloading from the database, and Cancel
                // unticks the menu and stays in entry mode.
                if (this.IsRecordChanged() != 0)
                {
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int)MessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        // The record number is read before the save runs and is used for the
                        // redisplay afterwards.
                        decimal recnum = MBString.Str_Num_Val(this.Text1[0].Text);
                        this.Mnu_Save.PerformClick();
                        // A save that leaves changes pending aborts the switch, so history is
                        // never shown over unsaved data.
                        if (this.IsRecordChanged() != 0)
                        {
                            this.Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                        // Re-ticked after the save, which runs through Mnu_Save before this point.
                        this.Mnu_ViewFieldHistory.Checked = true;

                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, recnum);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                        }
                    }
                    else
                    {
                        this.Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }
                else if (this.sortedEditableGridWithLineNum)
                {
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, (int)MessageBoxButtons.YesNo);

                    if (result == DialogResult.Yes)
                    {
                        decimal recnum = MBString.Str_Num_Val(this.Text1[0].Text);

                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, recnum);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        this.Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // Set before SetFieldHistoryIndicators, which branches on this flag.
                this.IsShowingFieldHistory = true;

                this.SetFieldHistoryIndicators();
                this._udfMan.IsShowingFieldHistory = true;

                if (this._udfMan.IsBoltedEntryScreen)
                {
                    if (this.customFields != null && this.customFields.Visible)
                    {
                        this.customFields.IsShowingFieldHistory = true;
                        this.customFields.SetFieldHistoryIndicators();
                    }
                }
            }
            else
            {
                // Leaving history mode clears the flags on the form, the manager and a visible
                // bolted window, then reloads the record.
                this.IsShowingFieldHistory = false;
                this._udfMan.IsShowingFieldHistory = false;
                
                if (this._udfMan.IsBoltedEntryScreen)
                {
                    if (this.customFields != null && this.customFields.Visible)
                    {
                        this.customFields.IsShowingFieldHistory = false;
                    }
                }
                
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                }
            }
        }

        /// <summary>
        /// Grid redraw is suspended while the indicators change and restored at the end on both
        /// paths.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            this.Grid1.Redraw = false;

            if (this.IsShowingFieldHistory)
            {
                decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
                DateTime recordCreationTime;
				// Returns the header's changed fields and gives back the record's creation time
				// through the out parameter.
				headerHistories = UIManagement.RecordHistory.GetFieldChangesForRecord("reqprp", recordNumber, out recordCreationTime);
                this._udfMan.ParentRecordCreationTime = recordCreationTime;
				// Child line changes are fetched from one minute after the header's creation time;
				// for example, a header created at 09:00:00 passes 09:01:00.
				gridHistories = RecordHistory.GetFieldChangesForChildRecords("rqprln", recordNumber, recordCreationTime.AddMinutes(1));
                // Flags the header controls and grid cells from the two change lists; null is
                // passed as the last argument.
                FormManager.SetHistoryFlagForControls(this, headerHistories, this.Grid1, gridHistories, null);
            }
            else
            {
                // The grid change list is replaced with an empty one instead of being left holding
                // the previous record's changes.
                this.gridHistories = new List<UIManagement.FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this); //M5562 - Need to clear header indicators
            }

            this.Grid1.Redraw = true;
        }
		#endregion History Requirements	



        /// <summary>
        /// Every character key goes through BlockKeyEntry with code 0 and messages on, so typing in
        /// either viewing mode prompts the user.
        /// </summary>
        private void Frm6_11_1_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
		{
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

        /// <summary>
        /// Returns true to swallow the key; typing is let through when Text1[0] is the active
        /// control or the code is that mode's exempt value.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // You can display field history or the main form but NOT both simultaneously.

            //M5564-Prevent user from being able to type into the screen.
            //Allow edits via mouseclick into Text1[0].
            if (this.IsShowingFieldHistory && this.ActiveControl != this.Text1[0] && KeyAscii != 123)
            {
                // Field history is checked before security; a Yes answer leaves the mode through
                // the menu handler, and the key is swallowed either way.
                if (showMessage && (MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes))
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }

                return true;
            }

            //Prevent user from being able to type into the screen
            //Allow edits via mouseclick into Text1[0]
            if (this.IsShowingSecurity && this.ActiveControl != this.Text1[0] && KeyAscii != 118) //118 is for Security Menu (cntl+v)
            {
                // Same rule for security mode: prompt only when showMessage is true, and block the
                // key whatever the answer.
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\n" +
                                                        "Do you want to exit this mode and return to normal entry mode?",
                                                        (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        //(050x Save, Sec, Hist record-wide methods go next)
        #region 050x (00-form) Global Methods

        //M4433 - Refresh the U.D.F. entry before save.
        private void RefreshCustomFields()
        {
            //M3553: Check for data from database, otherwise create new manager info
            if (_udfMan.UDFData.Count == 0)
            {
                // Loads field data when none is cached yet, keyed to the current record number.
                _udfMan.Populate(ThsFle, MBString.Str_Num_Val(this.Text1[0].Text));
            }

            if (_udfMan.UDFData.Count > 0)
            {
                // Only a manager with field data is pointed at the current record number; with no
                // fields nothing is updated.
                _udfMan.UpdateParentRecord(MBString.Str_Num_Val(this.Text1[0].Text));
            }
        }
		#endregion 050x (00-form) Global Methods

		#region (1x-group) / Field Group #1
        #endregion (1x-group) / Field Group #1
		#region 050x Utility methods
        #region (100) Form utility / misc

        /// <summary>
        /// Returns 0 only when the form's Changes counter is 0 and the UDF manager has no changes;
        /// otherwise -1, which callers test with != 0.
        /// </summary>
        private int IsRecordChanged()
        {
            #region IS THL SCRN UNSAVD? 
            if (this.Changes == 0 && !this._udfMan.Changes)
            {
                return 0;
            }
            else
            {
                return -1;
            }
            #endregion IS THL SCRN UNSAVD?  
        }
        #endregion (100)       
		#endregion 050x Utility methods

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // Captured before the panel can be hidden below, because hiding fires
            // ImportantNotes_VisibleChanged, which reads this flag.
            focusOnImportantNotes = ActiveControl == ImportantNotes;
            if (ImportantNotes.Visible)
            {
                // Return or Escape closes a visible notes panel and is consumed here, so the key
                // does not reach the control underneath.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// Acts only while a bolted custom-fields window is visible: a left-button press on this
        /// form, while another form is active, is turned into a click on the toolbar or menu item
        /// under the cursor.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The original code that relies on VB COM events and actively changes focuses only on the bolted screens.
            if (_udfMan.IsBoltedEntryScreen)
            {
                if (customFields != null && customFields.Visible)
                {
                    if (m.Msg == WM_PARENTNOTIFY)
                    {
                        if (m.WParam.ToInt32() == WM_LBUTTONDOWN)
                        {
                            // Only when this form is not active, which is when the press would not
                            // otherwise reach the item under the cursor.
                            if(Form.ActiveForm != this)
                            {
                                Point cursorPos = Cursor.Position;
                                // The cursor is mapped into this form's client space to find the
                                // top-level child under it, then remapped into that child's own
                                // space.
                                Point clientPoint = this.PointToClient(cursorPos);
                                Control childControl = this.GetChildAtPoint(clientPoint);

                                if (childControl as MBToolBar != null)
                                {
                                    MBToolBar toolBar = childControl as MBToolBar;
                                    clientPoint = toolBar.PointToClient(cursorPos);
                                    foreach (Object item in toolBar.toolStrip_CommandButtons.Items)
                                    {
                                        if(item is ToolStripButton)
                                        {
                                            ToolStripButton button = item as ToolStripButton; 
                                            // Command-button bounds are relative to their strip,
                                            // so the strip's Left offset is added to compare them
                                            // with the toolbar-relative point.
                                            Rectangle buttonRect = new Rectangle(button.Bounds.X + toolBar.toolStrip_CommandButtons.Left, button.Bounds.Y,
                                                button.Bounds.Width, button.Bounds.Height);

                                            if (button != null && buttonRect.Contains(clientPoint))
                                            {
                                                // Left button down and up
                                                mouse_event(0x0002 | 0x0004, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                                return;
                                            }
                                        }
                                    }
                                    
                                    foreach(Object item in toolBar.toolStrip_DataControl.Items)
                                    {
                                        if (item is ToolStripButton)
                                        {
                                            ToolStripButton button = item as ToolStripButton; 
                                            // Data-control buttons are compared using their bounds
                                            // as they stand, with no strip offset.
                                            if (button.Bounds.Contains(clientPoint))
                                            {
                                                // Left button down and up
                                                mouse_event(0x0002 | 0x0004, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                                return;
                                            }
                                        }                                            
                                    }
                                }
                                else if (childControl as MenuStrip != null)
                                {
                                    MenuStrip menuStp = childControl as MenuStrip;
                                    clientPoint = menuStp.PointToClient(cursorPos);
                                    foreach (Object item in menuStp.Items)
                                    {
                                        if (item is ToolStripMenuItem)
                                        {
                                            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                                            if (menuItem.Bounds.Contains(clientPoint))
                                            {
                                                // A top menu item with a drop-down is opened; a leaf
                                                // item is clicked directly.
                                                if (menuItem.HasDropDownItems)
                                                {
                                                    menuItem.ShowDropDown();
                                                }
                                                else
                                                {
                                                    menuItem.PerformClick();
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
            }
            
            // Reached only when no forwarded click returned early; skipBtnCmd is reset after each
            // message that reaches base processing.
            base.WndProc(ref m);  
            skipBtnCmd = false;                  
        }
        #region 051x Base Toolstrip functions

        private void Mnu_SavePrint_Click(Object sender, System.EventArgs e)
        {
            // With unsaved edits the record is saved first and printed through the report screen;
            // otherwise the ordinary Print command runs.
            if (this.IsRecordChanged() != 0)
            {
                decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);

                Mnu_Save.PerformClick();
                // A save that leaves changes pending stops the print.
                if (IsRecordChanged() != 0)
                {
                    return;
                }

                decimal printRecNumber;
                // A new record reads 0 from Text1[0], so the number kept in lastNewRecordNumber is
                // used; for example, 125 gives "reqprp.recnum,125".
                if (recordNumber > 0)
                    printRecNumber = recordNumber;
                else
                    printRecNumber = lastNewRecordNumber;

                GlobalConstants.PrtRecNum = "reqprp.recnum," + printRecNumber.ToString();
                // The three menu numbers match the "M6M11M1" menu id used on Shown.
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 11;
                GlobalConstants.RptMn3 = 1;
                // The modal flag is converted to 1 or 0 for Frm_Shw_Frm.
                FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, Convert.ToInt32(this.Modal));
            }
            else
            {
                Mnu_Print.PerformClick();
            }           
        }
        #endregion 051x Base Toolstrip functions        
       	#endregion 050x Utility methods
		
		#region Record-Wide Functionality
		
		#region 050x Record-wide-methods (Crystal RPT functions, SYS variables, etc)
		#endregion 050x Record-wide-methods (Crystal RPT functions, SYS variables, etc)
		
		#endregion Record-Wide Functionality   

		#region (44-group) / Field Group # 3
		#endregion (44-group) / Field Group # 3

        // BM UI
		#region BBBB Menu events
		#region BBB1 Print routine
		#endregion BBB1 Print routine
		#region BBB2 Options - Menu UDF M1M4M9
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the drop-down recursively: separators and non-menu items are skipped, submenus
            // are descended into, and only tagged leaf items count.
            for (int index = 0; index < menuItem.DropDownItems.Count; index++)
            {
                if (!(menuItem.DropDownItems[index] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[index] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
                        }
                        else if (menuItem.DropDownItems[index].Tag != null)
                        {
                            // The handler is attached to the parent drop-down, not the item, once however
                            // many tagged leaf items it holds.
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            // Removing before adding keeps repeated calls from stacking duplicate
                            // subscriptions.
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }                    
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers over the same tree, so every drop-down that gained the
        /// handler loses it.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int index = 0; index < menuItem.DropDownItems.Count; index++)
            {
                if (!(menuItem.DropDownItems[index] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[index] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
                        }
                        else if (menuItem.DropDownItems[index].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }                    
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 acts; all other keys fall through untouched.
            if (e.KeyCode != Keys.F7)
                return;

            // The cast holds because the handler is only attached to menu drop-downs in
            // AddMenuItemHandlers.
            ToolStripDropDownMenu optionMenu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(optionMenu);

            // The security indicator for the menu is refreshed only while security mode is on.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, optionMenu);
            }
        }

        #endregion BBB2 Options - Menu UDF M1M4M9

        private void Mnu_ViewSecurity_Click(System.Object sender, System.EventArgs eventArgs)
        {
            // Checked true is the path into security mode and mirrors the field-history handler.
            if (this.Mnu_ViewSecurity.Checked)
            {
                // History mode is switched off first, since the two modes are exclusive.
                if (this.IsShowingFieldHistory)
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }

                if (this.IsRecordChanged() != 0)
                {
                    decimal recnum = MBString.Str_Num_Val(Text1[0].Text);

                    char bullet = Convert.ToChar(8226);
                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?";

                    message += ("\n\n" +
                                "   " + bullet + " Click Yes to save your changes.\n" +
                                "   " + bullet + " Click No to discard your changes.\n" +
                                "   " + bullet + " Click Cancel to return to the record without viewing security.");

                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(message, (int)System.Windows.Forms.MessageBoxButtons.YesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        // After a save, changes still pending abort the switch; a clean save
                        // reloads the record by the number read before saving.
                        this.Mnu_Save.PerformClick();

                        if (this.IsRecordChanged() != 0)
                        {
                            this.Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection, recnum);
                            }
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Discarding reloads the record when it exists in ThsFle; otherwise
                            // Changes is zeroed before New, so the discarded edits no longer count
                            // as unsaved.
                            if (MiddleMan.RecordExists(connection, this.ThsFle, recnum.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, recnum);
                            }
                            else
                            {
                                Changes = 0;
                                this.Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        this.Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                // The flags are set on the form, the manager and any visible bolted window, so all
                // of them show security indicators together.
                this.IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
                this._udfMan.IsShowingSecurity = true;

                if (this._udfMan.IsBoltedEntryScreen)
                {
                    if (this.customFields != null && this.customFields.Visible)
                    {
                        this.customFields.IsShowingSecurity = true;
                        this.customFields.SetSecurityIndicators();
                    }
                }
            }
            else
            {
                // Leaving security mode clears the indicators on the form, the manager and a
                // visible bolted window before the record is restored.
                this.IsShowingSecurity = false;
                ZalriRix.MasterBuilder.UIManagement.FormManager.ClearSecurityIndicators(this, this.MainMenu1);
                this._udfMan.IsShowingSecurity = false;

                if (this._udfMan.IsBoltedEntryScreen)
                {
                    if (this.customFields != null && this.customFields.Visible)
                    {
                        this.customFields.IsShowingSecurity = false;
                        this.customFields.ClearSecurityIndicators();
                    }
                }

                //Re-instate record
                if (this.Text1[0].Enabled)
                {
                    // An enabled Text1[0] leads to New; otherwise the record is reloaded by its
                    // number.
                    this.Mnu_New.PerformClick();
                }
                else
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                    }
                }
            }
        }
		#endregion BBBB Menu events
		
    }
}
