/*
 * Runs the field-history, security-view and custom-field modes of a change-order entry form, and
 * sets up its default instance. Turning field history or security on first switches the other mode
 * off. It then offers to save or discard unsaved edits and reloads the record through Dsp_Rcd on a
 * new connection. Last, it sets the mode flag on the form, on the UDF manager and on any visible
 * bolted custom-fields window. While either mode is on, BlockKeyEntry swallows typing outside
 * Text1[0] and offers to leave the mode. WndProc replays left clicks on the toolbar or menu strip
 * that arrive while the bolted custom-fields window is the active form.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.Common;
using PelraRo.HostingFramework.Proxy;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Forms.BackgroundTasks;
using ZalriRix.MasterBuilder.Forms.ProjectMaintenance;
using ZalriRix.VELNENIXData;
using ZalriRix.MasterBuilder.Forms.ResourceSetupFiscalPeriodSetup;
using ZalriRix.MasterBuilder.Forms.ResourceSetupCodeSetup;
using ZalriRix.MasterBuilder.Forms.ResourceSetupTaxSetup;
using ZalriRix.MasterBuilder.Forms.ResourceSetupCompany;
using ZalriRix.MasterBuilder.Forms.ResourceSetupCashAccSetup;
using ZalriRix.MasterBuilder.Forms.PayTypeMountStates;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_4_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Layout sizes are scaled once, when the form is built, by GlobalConstants.dpiFactor and
		/// then truncated by the int cast. For example, a factor of 1.5 turns the 925 form width
		/// into 1387.5, which is stored as 1387.
		/// </summary>
		int formDesignWidth = (int)(925d * GlobalConstants.dpiFactor);
		int textBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor);
		int mediumTextBoxDesignWidth = (int)(180d * GlobalConstants.dpiFactor);
		int smallTextBoxDesignWidth = (int)(100d * GlobalConstants.dpiFactor);
		int spaceBeforeColumnTwo = (int)(145d * GlobalConstants.dpiFactor);
		int spaceBeforeColumnThree = (int)(115d * GlobalConstants.dpiFactor);
		int spaceBeforeSecondFooterColumn = (int)(128d * GlobalConstants.dpiFactor);
		int spaceBeforeThirdFooterColumn = (int)(140d * GlobalConstants.dpiFactor);
		int spaceBeforeLastFooterColumn = (int)(132d * GlobalConstants.dpiFactor);
		
		
		/// <summary>
		/// ThsFle is the file name this file passes to _udfMan.Populate and to
		/// MiddleMan.RecordExists. The other strings are only declared here.
		/// </summary>
		private string ThsFle = string.Empty;
		private string LstRcd = string.Empty;
		private string QryFil = string.Empty;
		private string CpyTxt = string.Empty;
		private string RouGrd = string.Empty;
		private string ExpLst = string.Empty;
		private string ImpLst = string.Empty;
		private string CurItm = string.Empty;
		private string PrmDta = string.Empty;
		private string SubDta = string.Empty;
		public string ImpJob = string.Empty;
		private string formBasicCaption = string.Empty;
		
        private DropManager _dropMan = new DropManager();
		private ContextMenuStrip popup = new ContextMenuStrip();

        /// <summary>
        /// SetFieldHistoryIndicators fills these lists: the changes to header fields, then the
        /// changes shown in Grid1 and in Grid2. Each call replaces the lists rather than adding to
        /// them.
        /// </summary>
        List<FieldChange> headerHistories = new List<FieldChange>();
        List<FieldChange> primeChangeGridHistories = new List<FieldChange>();
        List<FieldChange> subcontractChangeGridHistories = new List<FieldChange>();

        /// <summary>
        /// _udfMan holds the custom-field data and the mode flags for the current record, and every
        /// custom-field window is bound to it. customFields is the window this form owns when the
        /// UDF screen is bolted. It is replaced rather than reused whenever a redisplay is forced.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        private UDFManager _copyUDMan = new UDFManager();
        private UserDefinedFields customFields = new UserDefinedFields();

		/// <summary>
		/// Tries to load UDF data for ThsFle and the record number in Text1[0] if none is loaded
		/// yet. With still no data, a supervisor is taken to the UDF properties form to define new
		/// fields and anyone else gets the blocked-security message. With data, the current modes
		/// are copied onto the manager and the fields are shown, either in this form's own bolted
		/// window or in the shared default-instance form.
		/// </summary>
		private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay)
		{
            this._udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

			//Needed only for a copy record
			if (this._udfMan.UDFData.Count == 0)
			{
                this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			}

			if (this._udfMan.UDFData.Count == 0)
			{
				if (Security.IsCurrentUserSupervisor)
				{
					UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan, String.Empty);					
					FormManager.Frm_Shw_Frm(UserDefinedFieldProperties.DefInstance, 1);
					this._udfMan.Changes = false; //since this is a new udf setup defer the saving of the record to the add udf screen and then cancel back here
				}
				else
				{
					MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());					
				}
			}
			else
			{
				// The flags are copied before any window is bound to the manager, so a newly
				// created window opens in the same history, security and modal state as this form.
				this._udfMan.IsShowingFieldHistory = this.IsShowingFieldHistory;
				this._udfMan.IsShowingSecurity = this.IsShowingSecurity;
                this._udfMan.IsParentModal = this.Modal;

				if (this._udfMan.IsBoltedEntryScreen)
				{
					// A window that is already visible is only refreshed unless forceRedisplay is
					// set. In every other case the old window is closed and dropped, and a new one
					// is bound to the manager and shown as owned by this form.
					if (customFields != null && customFields.Visible == true && forceRedisplay == false)
					{
						customFields.PopulateEntries();//orig VB6 code did not have the populate, but it makes sense but we do this only when forced not arlready docked and visible
					}
					else
					{
						if (customFields != null)
						{
							customFields.Close();
						}
						customFields = null;

						this.customFields = new UserDefinedFields();
						customFields.SetUDFManager(this._udfMan);
						customFields.Show(this);
					}
					this.Focus();//input focus should be main form                  
				}
				else
				{
					UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
					FormManager.Frm_Shw_Frm(UserDefinedFields.DefInstance, 1);
				}
			}
		}

		/// <summary>
		/// ProcessCmdKey records whether the notes panel held focus before Return or Escape hides
		/// it. When that panel disappears while it had focus, focus moves to the next tab stop so
		/// it is not left on a hidden control.
		/// </summary>
		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Text1[33] is the key used to look up the notes, and existingNotes is passed through to
		/// the lookup. An empty key or an empty result hides the panel. When notes do come back,
		/// only the panel's text is set here.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if(String.IsNullOrEmpty(Text1[33].Text))
			{				
                ImportantNotes.Visible = false;
				return;
			}
            string notesFromDB = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
			if (!string.IsNullOrEmpty(notesFromDB))
			{
                ImportantNotes.SetText(notesFromDB);
			}
			else
			{
                ImportantNotes.Visible = false;
			}
		}

		/// <summary>
		/// Collects audit records for the "prmchg" table, then for every child table DataDefs lists
		/// for it, all under the same record number from Text1[0]. They are shown together in one
		/// sortable list, titled with that number.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(Object sender, EventArgs e)
		{
			decimal index = MBString.Str_Num_Val(Text1[0].Text);
			List<AuditRecord> allHistoryRecords =
				RecordHistory.GetCompleteHistoryForRecord("prmchg", index);

			List<string> childTables = DataDefs.GetChildTables("prmchg");
			foreach (string dataFileName in childTables)
			{
				allHistoryRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(dataFileName, index));
			}

            RecordHistory.DisplayRecordHistory(
                new SortableBindingList<AuditRecord>(allHistoryRecords),
                "History for Change Order " + Text1[0].Text, this);				
		}

		/// <summary>
		/// Branches on the menu item's Checked state. Turning history on first clicks security off
		/// if it is showing. With unsaved edits (form or UDF), Yes saves and stops with the item
		/// unchecked if changes still remain afterwards, No reloads the stored record and drops the
		/// edits, and Cancel unchecks and stops. With a sorted editable line-number grid, Yes
		/// reloads the record and No stops.
		/// </summary>
		private void Mnu_ViewFieldHistory_Click(Object sender, EventArgs e)
		{
			if (Mnu_ViewFieldHistory.Checked) // Show History
			{
				if (IsShowingSecurity)
				{
					Mnu_ViewSecurity.PerformClick();
				}

				if (IsRecordChanged() != 0)
				{
					DialogResult saveSetting = (DialogResult)MBMessageBox.mbMsgBox(
						RecordHistory.UnsavedChangesMessageText, 
						MBMessageBox.MB_BUTTON_ids.mYesNoCancel);

					if (saveSetting == DialogResult.Yes)
					{
						// The record number is read before the save, and after a successful save
						// the record with that number is reloaded.
						decimal index = MBString.Str_Num_Val(
							Text1[0].Text);

						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Mnu_ViewFieldHistory.Checked = true;

                        // Every reload opens its own connection, and the using block disposes it
                        // as soon as Dsp_Rcd returns.
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, index);
                        }
					}
					else if (saveSetting == DialogResult.No)
					{
						decimal index = MBString.Str_Num_Val(
							Text1[0].Text);

                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, index);
                        }					    
					}
					else // DialogResult.Cancel
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				else if (this.sortedEditableGridWithLineNum == true) // a grid is sorted and it's type is "Editable grid with line number"
				{
					DialogResult saveSetting = (DialogResult)MBMessageBox.mbMsgBox(
						RecordHistory.GridSortedMessageText,
						MBMessageBox.MB_BUTTON_ids.mYesNo);

					if (saveSetting == DialogResult.Yes)
					{
						decimal index = MBString.Str_Num_Val(
							Text1[0].Text);

                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, index);
                        }
					}
					else if (saveSetting == DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;							
					}
				}

                // The flags and markers are set only after any reload, so the markers are laid
                // over the stored values and not over edits that were discarded.
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();

                this._udfMan.IsShowingFieldHistory = true;
                // Only a visible bolted window is updated here. A hidden or missing window picks
                // up the flag from the manager the next time ShowCustomFieldsScreen builds it.
                if (this._udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
                {
                    customFields.IsShowingFieldHistory = true;
                    customFields.SetFieldHistoryIndicators();
                }
            }
			else
			{
				// Switching history off clears the flag in the form, the manager and any visible
				// bolted window, then reloads the record.
				IsShowingFieldHistory = false;

                this._udfMan.IsShowingFieldHistory = false;
                if (this._udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
                {
                    customFields.IsShowingFieldHistory = false;
                }
                
                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }             
            }
		}

		/// <summary>
		/// Reads the header field changes for "prmchg" and gets a cutoff time as an out value. That
		/// time becomes the UDF manager's ParentRecordCreationTime. The "pmcgln" and "sbcgln" child
		/// changes are fetched with the cutoff moved one minute later, so a cutoff of 10:00:00 is
		/// passed as 10:01:00. Each grid is paired with its list, and an empty map of background
		/// tab-page controls is passed along.
		/// </summary>
		private void SetFieldHistoryIndicators()
		{
			decimal recordKey = MBString.Str_Num_Val(Text1[0].Text);
            DateTime changeGridHistoryCutoffTime = new DateTime();
            this.headerHistories = RecordHistory.GetFieldChangesForRecord("prmchg", recordKey, out changeGridHistoryCutoffTime);
            _udfMan.ParentRecordCreationTime = changeGridHistoryCutoffTime;

            this.primeChangeGridHistories = RecordHistory.GetFieldChangesForChildRecords(
                "pmcgln", recordKey, changeGridHistoryCutoffTime.AddMinutes(1));
            this.subcontractChangeGridHistories = RecordHistory.GetFieldChangesForChildRecords(
                "sbcgln", recordKey, changeGridHistoryCutoffTime.AddMinutes(1));

            Dictionary<MBGrid, List<FieldChange>> gridHistories = new Dictionary<MBGrid, List<FieldChange>>()
            {
                {Grid1, this.primeChangeGridHistories}, {Grid2, this.subcontractChangeGridHistories}
            };

            Dictionary<string, string> controlsInBackGroundTabPages = new Dictionary<string, string>();

			FormManager.SetHistoryFlagForControls(this, this.headerHistories, gridHistories, controlsInBackGroundTabPages);
		}

		/// <summary>
		/// The form-level handler passes Keys.None as the key code, so neither exception code in
		/// BlockKeyEntry matches and only the active-control test decides. Setting Handled to true
		/// swallows the character.
		/// </summary>
		private void Frm6_4_1_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// Returns true when the key must be blocked. In history mode that happens unless Text1[0]
		/// is the active control or the code is 123; in security mode the code that is let through
		/// is 118. History mode is checked first. With showMessage, the user is asked, and Yes
		/// clicks the matching menu item to leave the mode. The key is blocked either way.
		/// </summary>
		private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
		{ 
			if (IsShowingFieldHistory)
			{
				if (this.ActiveControl != this.Text1[0] && KeyAscii != 123)  //NON_FOCUSABLE ENABLED CONTROLS, CAN BE EDITED EVEN IN HISTORY MODE (like the UDFs...)
				{
					if (showMessage)
					{
						DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(
							RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBox.MB_BUTTON_ids.mYesNo);

						if (result == DialogResult.Yes)
						{
							Mnu_ViewFieldHistory.PerformClick();
						}
					}

					return true;
				}
			}
			if (IsShowingSecurity)
			{
				if (this.ActiveControl != this.Text1[0] && KeyAscii != 118)
				{
					if (showMessage)
					{
						DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(
							"Reminder: Entry cannot be done while viewing security.\n\n" +
							"Do you want to exit this mode and return to normal entry mode?",
                            MBMessageBox.MB_BUTTON_ids.mYesNo);

						if (result == DialogResult.Yes)
						{
							Mnu_ViewSecurity.PerformClick();
						}
					}
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Both steps use the record number in Text1[0]: it loads the UDF data if needed, then
        /// writes the parent record link only when there is data.
        /// </summary>
        private void RefreshCustomFields()
        {
            //Needed only for a copy record
            if (this._udfMan.UDFData.Count == 0)
            {
                this._udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
            }

            //only if we have valid udef. This detects the "add udef mode" where the record has just been saved
            // new record, so no data. In this state we wont try to update, but the dof commit will create the data
            if (this._udfMan.UDFData.Count > 0)
            {
                this._udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
            }
        }        
        
        /// <summary>
        /// Returns -1 when the form's Changes counter is non-zero or the UDF manager reports
        /// changes, otherwise 0. Callers only test whether the result is non-zero.
        /// </summary>
        private int IsRecordChanged()
        {
            if (this.Changes != 0 || this._udfMan.Changes)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

		/// <summary>
		/// While the notes panel is visible, Return or Escape hides it and returns true, so that
		/// key goes no further, not even to the base handling. Every other key goes to the base
		/// class.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			focusOnImportantNotes = ActiveControl == ImportantNotes;// we must check this before we close the ImportantNotes by giving focus to other control

			if (ImportantNotes.Visible)
			{
				if (keyData == Keys.Return || keyData == Keys.Escape)
				{
					ImportantNotes.Visible = false;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

        /// <summary>
        /// Acts only while the bolted custom-fields window is visible and another form is active.
        /// On a child left-button notification it finds the control under the cursor. On the
        /// toolbar, it looks for a command or data button under the cursor and replays the click.
        /// On the menu strip, it opens the item's drop-down or performs its click. A match returns
        /// without calling base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // User clicked on a button or a menu item while custom fields entry screen is active, emulate button click
            // because keydown & keyup events are not fired automatically
            if (this._udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
            {
                if (m.Msg == WM_PARENTNOTIFY && m.WParam.ToInt32() == WM_LBUTTONDOWN && ActiveForm != this)
                {
                    Point msgPos = Cursor.Position;
                    Point posStart = this.PointToClient(msgPos);

                    Control activeControl = GetChildAtPoint(posStart);

                    if (activeControl is MBToolBar)
                    {
                        MBToolBar toolBar = activeControl as MBToolBar;
                        posStart = toolBar.PointToClient(msgPos);

                        foreach (var item in toolBar.toolStrip_CommandButtons.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                var btn = item as ToolStripButton;
                                // Command button bounds are measured inside their own strip, so
                                // the strip's Left is added to put them in toolbar coordinates.
                                // For example, a strip at Left 40 and a button at X 10 give a
                                // rectangle that starts at 50. The data-control buttons are tested
                                // without that offset.
                                Rectangle btnRectangle = new Rectangle(
                                    btn.Bounds.X + toolBar.toolStrip_CommandButtons.Left, btn.Bounds.Y, btn.Bounds.Width, btn.Bounds.Height);

                                if (btn != null && btnRectangle.Contains(posStart))
                                {
                                    // Emulate button press
                                    mouse_event(6/*MOVE & CLICK*/, (uint)posStart.X, (uint)posStart.Y, 0, 0);
                                    return;
                                }
                            }
                        }

                        foreach (var item in toolBar.toolStrip_DataControl.Items)
                        {
                            if (item is ToolStripButton)
                            {
                                var btn = item as ToolStripButton;
                                if (btn.Bounds.Contains(posStart))
                                {
                                    // Emulate button press
                                    mouse_event(6/*MOVE & CLICK*/, (uint)posStart.X, (uint)posStart.Y, 0, 0);
                                    return;
                                }
                            }
                        }
                    }
                    else if (activeControl is MenuStrip)
                    {
                        // Menu button on main form is pressed
                        var menuStrip = activeControl as MenuStrip;
                        posStart = menuStrip.PointToClient(msgPos);

                        foreach (var item in menuStrip.Items)
                        {
                            if (item is ToolStripMenuItem)
                            {
                                var menuItem = item as ToolStripMenuItem;
                                if (menuItem.Bounds.Contains(posStart))
                                {
                                    // Emulate menu button press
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
             
            // Only messages that reach the base handler clear skipBtnCmd; the early returns above
            // leave it as it was.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }


		/// <summary>
		/// Walks the menu tree, recursing into submenus and skipping separators. Any drop-down
		/// holding a tagged leaf item gets DropDownItem_KeyDown on its KeyDown event. Removing the
		/// handler before adding it keeps a single subscription when this method is called again.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			foreach (int index in Enumerable.Range(0, menuItem.DropDownItems.Count))
			{
				if (menuItem.DropDownItems[index] is System.Windows.Forms.ToolStripSeparator)
				{
					continue;
				}
				if (menuItem.DropDownItems[index] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
					}
					else if(menuItem.DropDownItems[index].Tag != null)//add event handler only for options in the menu item
					{                       
                        // The handler is attached to the parent dropdown once, however many tagged leaf
                        // items it holds.
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors AddMenuItemHandlers over the same tree. Removing a handler that is not attached
		/// leaves the event unchanged, so calling this more than once does no harm.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			foreach (int index in Enumerable.Range(0, menuItem.DropDownItems.Count))
			{
				if (menuItem.DropDownItems[index] is System.Windows.Forms.ToolStripSeparator)
				{
					continue;
				}
				if (menuItem.DropDownItems[index] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
					}
					else if (menuItem.DropDownItems[index].Tag != null)
					{ 
						//remove event handler only on the secuired options from the menu item
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;                    
					}
				}
			}
		}

		/// <summary>
		/// Acts only on F7. The sender is the drop-down menu itself, and its option security is set
		/// through FormManager. The security markers on that menu are refreshed only while security
		/// view is on.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
				return;			
			ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(menu);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
			}
		}

		/// <summary>
		/// Works like the history toggle, with two differences. On No, the record is reloaded only
		/// if "recnum" still finds it in ThsFle; otherwise Changes is cleared and a new record is
		/// started. Turning security off starts a new record when Text1[0] is enabled, and
		/// otherwise reloads the record shown.
		/// </summary>
		private void Mnu_ViewSecurity_Click(Object sender, EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked) //Show security
			{
				if (IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}

				if (IsRecordChanged() != 0)
				{
					decimal index = MBString.Str_Num_Val(Text1[0].Text);

					char bullet = Convert.ToChar(8226);
					string notifyString =
						"This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n" +
						"   " + System.Convert.ToString(bullet) + " Click Yes to save your changes." + "\n" +
						"   " + System.Convert.ToString(bullet) + " Click No to discard your changes." + "\n" +
						"   " + System.Convert.ToString(bullet) + " Click Cancel to return to the record without viewing security.";

					DialogResult savedSetting = (DialogResult)MBMessageBox.mbMsgBox(
						notifyString, MBMessageBox.MB_BUTTON_ids.mYesNoCancel);

					if (savedSetting == DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}

                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, index);
                        }
					}
					else if (savedSetting == DialogResult.No)
					{
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            if (MiddleMan.RecordExists(connection, ThsFle, index.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, index);
                            }
                            else
                            {
                                // Changes is zeroed first, so the new-record action starts from a
                                // form marked as having no pending edits.
                                this.Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
					}
					else // DialogResult.Cancel
					{
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}

				IsShowingSecurity = true;
				// The markers are set on both the form and MainMenu1, and ClearSecurityIndicators
				// below takes them off the same pair.
				FormManager.SetSecurityIndicators(this, MainMenu1);

                this._udfMan.IsShowingSecurity = true;
                if (this._udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
                {
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);

                this._udfMan.IsShowingSecurity = false;
                if (this._udfMan.IsBoltedEntryScreen == true && customFields != null && customFields.Visible == true)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }

                if (Text1[0].Enabled) //record has been saved
				{
					Mnu_New.PerformClick();
				}
				else //record could not be saved
				{
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                    } 
                }
			}
		}

        #region DEFAULT INSTANCE AND FORM INITIALIZATION
        /// <summary>
        /// Builds a new form when there is none yet or the old one is disposed.
        /// m_InitializingDefInstance is set around the constructor call so the constructor
        /// registers itself as the default, and the new form is flagged with mHasDefInstance. The
        /// setter replaces the instance without any checks.
        /// </summary>
        public static Frm6_4_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null
                    || m_vb6FormDefInstance.IsDisposed == true)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_4_1();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// When no default instance exists, this form becomes the default if DefInstance is
        /// building it, or if its type declares the assembly's entry point. An exception from that
        /// reflection check is logged and ignored. Then isInitializingComponent brackets
        /// InitializeComponent, the starting tab of SSTab1 is saved, and the remaining Initialize
        /// calls run.
        /// </summary>
        public Frm6_4_1()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is expected
                        //to be for the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
						Sage.Diagnostics.Log.Exception(ex, "", "");
                    }
                }
            }

            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;			
			SSTab1PreviousTab = SSTab1.SelectedIndex;
            InitializeChgComb();
            InitializeCmb_Lst();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Gtx();
            InitializeCheck1();
            InitializeBtn_Wnd();
            InitializeBtn_Sht();
            InitializeText1();
        }
        #endregion

        #region Upgrade Support
        /// <summary>
        /// These are fixed-size control arrays. Text1 has 34 slots, indices 0 to 33. In this file,
        /// slot 0 is read as the record number and slot 33 as the key for the notes lookup.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Gtx = new Button[3];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[5];
        public Button[] Btn_Wnd = new Button[1];
        public VbxCheckBox[] Check1 = new VbxCheckBox[4];
        public VbxComboBox[] ChgComb = new VbxComboBox[2];
        public Button[] Cmb_Lst = new Button[2];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        /// <summary>
        /// When disposing, the designer component container is released before base.Dispose runs.
        /// On the finalizer path only the base is called.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(Disposing);
        }
        #endregion
	}
}
