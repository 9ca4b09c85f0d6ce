/*
 * Partial form class for a payroll entry screen. It runs two read-only view modes, field history
 * and security, which are toggled from menu items and cannot both be on. It also handles keyboard
 * and mouse routing around an important-notes panel and a docked custom-fields panel, and it hosts
 * administrative and preference menu commands. Both modes follow the same path: they check for
 * unsaved changes, redisplay the record with Dsp_Rcd on a fresh connection, then set flags on the
 * form, on _udfMan and on the visible customFields panel. BlockKeyEntry reads those flags to
 * refuse typing until the user leaves the mode.
 */
namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	#region Using directives
using System;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
	#endregion
	
	#region Type Frm5_2_2

	partial class Frm5_2_2 : VbxForm
	{
		/// <summary>
		/// Reads the menu's Checked state to decide whether history mode is being entered or left.
		/// The unchecked branch clears the history flags and redisplays the record number shown in
		/// Text1[0].
		/// </summary>
		private void Mnu_ViewFieldHistory_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Mnu_ViewFieldHistory.Checked)
			{
				if (IsShowingSecurity)
				{
					// Turns security view off first so that the two view modes are never active
					// together.
					Mnu_ViewSecurity.PerformClick();
				}
				// IsRecordChanged returns -1 for pending edits. Yes saves and then views, No
				// reloads the stored record and drops the edits, and Cancel unchecks the menu and
				// stays in entry mode.
				if (IsRecordChanged() == -1)
				{
					DialogResult msgBoxResult = (DialogResult) Messaging.MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int) MessageBoxButtons.YesNoCancel);
					if (msgBoxResult == System.Windows.Forms.DialogResult.Yes)
					{
						// The record number is read before Mnu_Save runs, and this value is the
						// one redisplayed after the save.
						decimal recordToLoad = MBString.Str_Num_Val(Text1[0].Text);
						// save the modified update record.
						Mnu_Save.PerformClick();
						// Changes still pending after the save mean it did not complete, for
						// example because a validation failed. History mode is then abandoned.
						if (IsRecordChanged() == -1)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Mnu_ViewFieldHistory.Checked = true;
						//after saving, the current record is viewed in history mode
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, recordToLoad);
						}
					}
					else if (msgBoxResult == System.Windows.Forms.DialogResult.No)
					{
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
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
					// A sorted editable grid also prompts. Yes reloads the record, and No cancels
					// the mode. Any other result falls through into history mode without a reload.
					DialogResult msgBoxResult = (DialogResult) Messaging.MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, (int) MessageBoxButtons.YesNo);
					if (msgBoxResult == System.Windows.Forms.DialogResult.Yes)
					{
						decimal recordToLoad = MBString.Str_Num_Val(Text1[0].Text);
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, recordToLoad);
						}
					}
					else if (msgBoxResult == System.Windows.Forms.DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				// Whichever path reaches this point enters history mode. The flag is set on the
				// form, on the user-defined fields manager and, on a bolted entry screen, on the
				// visible customFields panel too.
				IsShowingFieldHistory = true;

				SetFieldHistoryIndicators();

				_udfMan.IsShowingFieldHistory = true;
				if (_udfMan.IsBoltedEntryScreen)
				{
					if (customFields != null && customFields.Visible)
					{
						customFields.IsShowingFieldHistory = true;
						customFields.SetFieldHistoryIndicators();
					}
				}
			}
			else
			{
				IsShowingFieldHistory = false;
				_udfMan.IsShowingFieldHistory = false;
				if (_udfMan.IsBoltedEntryScreen)
				{
					if (customFields != null && customFields.Visible)
					{
						customFields.IsShowingFieldHistory = false;
					}
				}
				using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
				}
			}
		}
		
		/// <summary>
		/// Loads change histories for the header record ("payrec") and for its timecard lines
		/// ("tmcdln"), then flags the changed controls and grid cells through FormManager.
		/// </summary>
		private void SetFieldHistoryIndicators()
		{
			decimal recordToLoad = MBString.Str_Num_Val(Text1[0].Text);
			DateTime recordCreationTime = new DateTime();
			
			// Find header control histories
			headerHistories = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetFieldChangesForRecord("payrec", recordToLoad, out recordCreationTime);
			
			// Keep track in user defined fields manager for subsequent runs
			_udfMan.ParentRecordCreationTime = recordCreationTime;
			
			// Find the grid line histories.
			timecardGridHistories = ZalriRix.MasterBuilder.UIManagement.RecordHistory.GetFieldChangesForChildRecords("tmcdln", recordToLoad, recordCreationTime);
			
			ZalriRix.MasterBuilder.UIManagement.FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, timecardGridHistories, null);
		}
		
		private void Frm5_2_2_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// The key code passed here is always Keys.None, so the F12 and F7 exemptions in
			// BlockKeyEntry never apply to key presses routed through this handler.
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}
		
		/// <summary>
		/// Returns true to swallow input while either view mode is on, except when the focus is on
		/// the record-number box Text1[0] or the key is that mode's own toggle key. History mode is
		/// checked before security mode. When showMessage is set and the user answers Yes, the mode
		/// is turned off through its menu item.
		/// </summary>
		private bool BlockKeyEntry(System.Object sender, int KeyAscii, bool showMessage)
		{
			
			if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != (int) System.Windows.Forms.Keys.F12)
			{
				if (showMessage && Messaging.MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes) //YES
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}
			if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != (int) System.Windows.Forms.Keys.F7)
			{
				if (showMessage && Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == MBMessageBox.mbYes) //YES
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}
		
		private void Mnu_ChangePeriodForPostedRecords_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Needs both exclusive database access and supervisor rights. This guard repeats in
			// the other administrative commands.
			if (!DatabaseConnection.singleton.ExclusiveAccess || !BusinessLogic.Security.IsCurrentUserSupervisor)
			{
				Messaging.MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
				return;
			}
			FormManager.Frm_Shw_Frm(ChangePostedPeriod.DefInstance, 1);
		}
		
		private void Mnu_ChangeJobForComputedPayroll_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (!DatabaseConnection.singleton.ExclusiveAccess || !BusinessLogic.Security.IsCurrentUserSupervisor)
			{
				Messaging.MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
				return;
			}
			// Passes the displayed record number to the dialog before it is shown.
			ChangeComputedJob.DefInstance.displayedPayrollRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
			FormManager.Frm_Shw_Frm(ChangeComputedJob.DefInstance, 1);
		}
		
		private void Mnu_CreateSalariedEmployeeRecords_Click(System.Object eventSender, System.EventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem) eventSender;
			// A non-null Tag holds the security key for this action. A restricted result stops the
			// command before the dialog opens.
			if (menuItem.Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(menuItem.Tag.ToString())) return;
			}
			using (CreateSalariedPayroll dialog = new CreateSalariedPayroll())
			{
				dialog.ShowDialog();
			}
		}
		
		private void Mnu_SkipSalariedInNextRecordDefault_Click(System.Object eventSender, System.EventArgs e)
		{
			// The menu's checked state is flipped here and then persisted as "True" or "False"
			// from bool.ToString().
			Mnu_SkipSalariedInNextRecordDefault.Checked = !Mnu_SkipSalariedInNextRecordDefault.Checked;
			// The key includes the current user, so this preference is stored per user. The key
			// string is padded to 150 through Str_Pad_Wrd before use.
			string title = MBString.Str_Pad_Wrd("SkipSalaryInNextRec" + GlobalConstants.CurUsr, 150, false);
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction trans = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(trans, "MscDta", "dtalin", Mnu_SkipSalariedInNextRecordDefault.Checked.ToString(), title, "dtanme");
						trans.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
		
		/// <summary>
		/// Populates the custom-field data only when it is empty. It then updates the parent link
		/// only if data exists, so a record with no custom fields skips the update.
		/// </summary>
		private void RefreshCustomFields()
		{
			if (_udfMan.UDFData.Count == 0)
				_udfMan.Populate(ThsFle, MBString.Str_Num_Val(Text1[0].Text));
			if (_udfMan.UDFData.Count > 0)
				_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
		}
		
		/// <summary>
		/// Returns -1 when the form or the custom fields hold unsaved edits and 0 otherwise. A
		/// record that cannot be edited or voided always reports 0.
		/// </summary>
		private int IsRecordChanged()
		{
			if (canEditOrVoid)
			{
				if (this.Changes != 0 || _udfMan.Changes)
				{
					return -1;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
			
		}
		
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Records whether the notes panel had focus before a key closes it.
			// ImportantNotes_VisibleChanged reads this flag afterwards.
			focusOnImportantNotes = (this.ActiveControl == ImportantNotes);
			if (ImportantNotes.Visible)
			{
				// Enter or Escape only hide the visible notes panel and are consumed. They do not
				// reach normal command-key handling.
				if (keyData == System.Windows.Forms.Keys.Enter || keyData == System.Windows.Forms.Keys.Escape)
				{
					ImportantNotes.Visible = false;
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		/// <summary>
		/// While the custom-fields panel is shown on a bolted entry screen and this form is not the
		/// active form, left-button parent notifications are hit-tested against the toolbar and the
		/// main menu.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
			{
				// WParam is compared against WM_LBUTTONDOWN to pick out left-button presses among
				// the child notifications.
				if (m.Msg == WM_PARENTNOTIFY && m.WParam.ToInt32() == WM_LBUTTONDOWN)
				{
					if (Form.ActiveForm != this)
					{
						System.Drawing.Point cursorLoc = System.Windows.Forms.Cursor.Position;
						// The cursor position is converted to form client coordinates to find the
						// child control, and then to toolbar or menu coordinates for the item
						// tests.
						System.Drawing.Point clientLoc = PointToClient(cursorLoc);
						System.Windows.Forms.Control childHit = GetChildAtPoint(clientLoc);
						if (childHit is MBToolBar)
						{
							MBToolBar toolbar = childHit as MBToolBar;
							clientLoc = toolbar.PointToClient(cursorLoc);
							foreach (object item in toolbar.toolStrip_CommandButtons.Items)
							{
								if (item is ToolStripButton)
								{
									ToolStripButton button = item as ToolStripButton;
									// Command-button bounds are offset by the strip's Left so that
									// they can be compared with the toolbar-relative click point.
									// The data-control buttons below use their Bounds unchanged.
									System.Drawing.Rectangle itemRec = new System.Drawing.Rectangle((button.Bounds.X + toolbar.toolStrip_CommandButtons.Left), button.Bounds.Y, button.Bounds.Width, button.Bounds.Height);
									if (button != null && itemRec.Contains(clientLoc))
									{
										// On a hit, mouse_event is called with the click position
										// and the method returns, so base.WndProc is skipped for
										// this message.
										mouse_event(0x0002 | 0x0004, (uint) clientLoc.X, (uint) clientLoc.Y, 0, 0);
										return;
									}
								}
							}
							foreach (object item in toolbar.toolStrip_DataControl.Items)
							{
								if (item is ToolStripButton)
								{
									ToolStripButton button = item as ToolStripButton;
									if (button.Bounds.Contains(clientLoc))
									{
										mouse_event(0x0002 | 0x0004, (uint) clientLoc.X, (uint) clientLoc.Y, 0, 0);
										return;
									}
								}
							}
						}
						else if (childHit is MenuStrip)
						{
							MenuStrip menu = childHit as MenuStrip;
							clientLoc = menu.PointToClient(cursorLoc);
							foreach (object item in menu.Items)
							{
								if (item is ToolStripMenuItem)
								{
									ToolStripMenuItem menuItem = item as ToolStripMenuItem;
									// A menu item under the cursor opens its drop-down if it has
									// one and is clicked otherwise, and the message is not passed
									// on.
									if (menuItem.Bounds.Contains(clientLoc))
									{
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
			
			base.WndProc(ref m);
			// Cleared after every message that reaches the base handler.
			skipBtnCmd = false;
		}
		
		private void Frm5_2_2_Deactivate(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Calls the leave handler of the grid on the selected tab: Grid1 for tab 0 and Grid2
			// for any other tab.
			if (SSTab1.SelectedIndex == 0)
			{
				Grid1_Leave(eventSender, eventArgs);
			}
			else
			{
				Grid2_Leave(eventSender, eventArgs);
			}
		}
		
		/// <summary>
		/// The KeyDown handler is attached once to each parent drop-down that holds tagged leaf
		/// items. RemoveMenuItemHandlers walks the same tree to remove it.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			// Separators are skipped, and items with children are recursed into.
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
				{
					if (menuItem.DropDownItems[i] is ToolStripMenuItem)
					{
						// Recursion to get all the items of the drop down menu.
						if (((ToolStripDropDownItem) menuItem.DropDownItems[i]).DropDownItems.Count > 0)
							AddMenuItemHandlers((ToolStripMenuItem) menuItem.DropDownItems[i]);
                        else if (menuItem.DropDownItems[i].Tag != null)
						{
							// Removing before adding keeps repeated calls from attaching the
							// handler more than once to the same drop-down.
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
							menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Mirrors AddMenuItemHandlers and detaches the handler from every parent drop-down that
		/// has a tagged leaf.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
				{
					if (menuItem.DropDownItems[i] is ToolStripMenuItem)
					{
						// Recursion to get all the items of the drop down menu.
						if (((ToolStripDropDownItem) menuItem.DropDownItems[i]).DropDownItems.Count > 0)
							RemoveMenuItemHandlers((ToolStripMenuItem) menuItem.DropDownItems[i]);
                        else if (menuItem.DropDownItems[i].Tag != null)
						{
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						}
					}
				}
			}
		}
		
		private void DropDownItem_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Only F7 acts. It sets option security for the drop-down that raised the key, and it
			// refreshes that menu's indicator when security view is on.
			if (e.KeyCode != System.Windows.Forms.Keys.F7)
			{
				return; 
			}
			
			ToolStripDropDownMenu itemMenu = (ToolStripDropDownMenu) sender;
			FormManager.SetOptionSecurity(itemMenu);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, itemMenu);
			}
		}

		/// <summary>
		/// Like the field-history handler, it is driven by the Checked state. Entering the mode
		/// turns off history view, resolves unsaved changes and then marks the secured menus.
		/// Leaving the mode clears the marks and returns the form to a new or redisplayed record.
		/// </summary>
		private void Mnu_ViewSecurity_Click(System.Object sender, System.EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked)
			{
				if (IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				if (IsRecordChanged() == -1)
				{
					decimal currRecordNumber = MBString.Str_Num_Val(Text1[0].Text);
					
					char charSquareBullet = Convert.ToChar(8226);
					string strPrompt = "This record contains unsaved changes. " + "Do you want to save these changes before viewing security?\n\n   " 
						+ charSquareBullet + " Click Yes to save your changes.\n   " 
						+ charSquareBullet + " Click No to discard your changes.\n   " 
						+ charSquareBullet + " Click Cancel to return to the record without viewing security.";
					DialogResult msgBoxResult = (DialogResult) Messaging.MBMessageBox.mbMsgBox(strPrompt, (int) MessageBoxButtons.YesNoCancel);
					
					if (msgBoxResult == System.Windows.Forms.DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						// Check to see if the save did occur. The MessageBox shown by Mnu_Save_Click or Update1 might have been canceled
						// or in the case of Validation it just brings focus to the control with the error.
						// In this case the Changes member would still be set to -1 so we just need to check the value of Changes
						// If the record is cancelled, undo the check
						if (IsRecordChanged() == -1)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}
						
						// Select the record; this is mostly so if the user saves the 
						// record the lock is placed on it for save
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, currRecordNumber);
						}
					}
					else if (msgBoxResult == System.Windows.Forms.DialogResult.No)
					{
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							// On No, a record already stored in ThsFle is redisplayed. A record
							// never saved has its change count cleared and is replaced with a new
							// blank record.
							if (MiddleMan.RecordExists(connection, ThsFle, currRecordNumber.ToString(), "recnum"))
							{
								// Select the current record
								Dsp_Rcd(connection, currRecordNumber);
							}
							else
							{
								// Fix the scenario where the current record has not been saved yet.
								// This is causing the Edit/Changes mode to be in effect after the
								// message box is shown.
								Changes = 0;
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}
				// The flag is set on the form, on the custom-fields manager and on the visible
				// customFields panel, matching the history path.
				IsShowingSecurity = true;

				ZalriRix.MasterBuilder.UIManagement.FormManager.SetSecurityIndicators(this, MainMenu1);

				_udfMan.IsShowingSecurity = true;
				if (_udfMan.IsBoltedEntryScreen)
				{
					if (customFields != null && customFields.Visible)
					{
						customFields.IsShowingSecurity = true;
						customFields.SetSecurityIndicators();
					}
				}
			}
			else
			{
				IsShowingSecurity = false;
				ZalriRix.MasterBuilder.UIManagement.FormManager.ClearSecurityIndicators(this, MainMenu1);

				_udfMan.IsShowingSecurity = false;
				if (_udfMan.IsBoltedEntryScreen)
				{
					if (customFields != null && customFields.Visible)
					{
						customFields.IsShowingSecurity = false;
						customFields.ClearSecurityIndicators();
					}
				}
				
				// An enabled record-number box leads to a new record. Otherwise the shown record
				// is redisplayed.
				if (Text1[0].Enabled)
				{
					Mnu_New.PerformClick();
				}
				else
				{
					using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}

		}
		
		private void Mnu_DirectDepositNetDistribution_Click(System.Object eventSender, System.EventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem) eventSender;
			if (menuItem.Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(menuItem.Tag.ToString())) return;
			}
			// Stops when Text1[0] does not hold a valid record.
			if (!FormManager.Frm_Vld_Rcd(Text1[0])) return;
			
			string fieldsList = string.Empty;
			// The column list depends on the product edition. Other editions leave it empty.
			if (GateKeeper.GetProductEdition() == ProductEdition.PremiumAccounting)
				fieldsList = "ddpnet.actnum,ddpnet.acttyp,ddpnet.rtnmbr,ddpnet.rtetyp,ddpnet.amount";
			else if (GateKeeper.GetProductEdition() == ProductEdition.PremiumConstruction)
				fieldsList = "ddpnet.eftact,ddpnet.eftrtn,ddpnet.eftiid,ddpnet.rtetyp,ddpnet.amount";

			// Builds the query that the generic grid form reads from GlobalConstants. For record
			// 125 the text contains "where recnum = 125", and the rows are ordered by idxnum.
			GlobalConstants.DlgTxt = "Select " + fieldsList + " from ddpnet where recnum = " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " order by ddpnet.idxnum Group By ddpnet.recnum";
			GlobalConstants.DlgTtl = "Direct Deposit Net Pay Distribution";
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.AllowGridSortOnGroupedGrid = true;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}


		/// <summary>
		/// Focus moves to the next tab stop only when the notes panel had focus at the moment it
		/// was hidden by a key.
		/// </summary>
		private void ImportantNotes_VisibleChanged(object sender, System.EventArgs e)
		{
			if (!ImportantNotes.Visible && focusOnImportantNotes)
			{
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		/// <summary>
		/// Text1[33] holds the notes. With no text the panel is hidden. Otherwise
		/// MBString.GetImportantNotes combines the text with existingNotes, and only a non-empty
		/// result is shown.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(Text1[33].Text))
			{
				ImportantNotes.Visible = false;
				return;
			}
			string newNote = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
			if (!string.IsNullOrEmpty(newNote))
			{
				ImportantNotes.SetText(newNote);
				return;
			}
			ImportantNotes.Visible = false;
		}

		private void ShowPayTypeTotalLabels(NorveTor.SQL.Connection connection)
		{
			// Stores the custom pay types in _payTypes and walks system pay types 1 through 9.
			_payTypes = BusinessLogic.Payroll.GetCustomPayTypes(connection);
			for (int i = 1; i < 10; i++)
			{
				// Takes the name of the type marked as default for system pay type i, or null when
				// there is none.
				string description = _payTypes.Where(x => x.SystemPayType == i && x.IsDefaultForSystempayType).Select(x => x.TypeName).FirstOrDefault();
				if (description != null)
				{
					switch (i)
					{
						case 1:
							lblRegular.Text = description;
							break;
						case 2:
							lblOvertime.Text = description;
							break;
						case 3:
							lblPremium.Text = description;
							break;
						case 4:
							lblSick.Text = description;
							break;
						case 5:
							lblVacation.Text = description;
							break;
						case 6:
							lblHoliday.Text = description;
							break;
						case 7:
							lblPieces.Text = description;
							break;
						case 8:
							lblPerDiem.Text = description;
							break;
						case 9:
							lblMisc.Text = description;
							break;
					}
				}
				else
				{
					// When a system pay type has no default, its label and total boxes are hidden.
					// Types 8 and 9 have one box each, and the others have two. For example, with
					// no default for type 8 only lblPerDiem and Text1[18] are hidden.
					switch (i)
					{
						case 1:
							lblRegular.Visible = false;
							Text1[19].Visible = false;
							Text1[22].Visible = false;
							break;
						case 2:
							lblOvertime.Visible = false;
							Text1[20].Visible = false;
							Text1[23].Visible = false;
							break;
						case 3:
							lblPremium.Visible = false;
							Text1[21].Visible = false;
							Text1[13].Visible = false;
							break;
						case 4:
							lblSick.Visible = false;
							Text1[24].Visible = false;
							Text1[26].Visible = false;
							break;
						case 5:
							lblVacation.Visible = false;
							Text1[25].Visible = false;
							Text1[27].Visible = false;
							break;
						case 6:
							lblHoliday.Visible = false;
							Text1[15].Visible = false;
							Text1[8].Visible = false;
							break;
						case 7:
							lblPieces.Visible = false;
							Text1[34].Visible = false;
							Text1[17].Visible = false;
							break;
						case 8:
							lblPerDiem.Visible = false;
							Text1[18].Visible = false;
							break;
						case 9:
							lblMisc.Visible = false;
							Text1[29].Visible = false;
							break;
					} // End switch
				}
			}
		}
		
		private void Mnu_DefaultOvertime_Click(System.Object eventSender, System.EventArgs e)
		{
			ToolStripMenuItem menuItem = (ToolStripMenuItem) eventSender;
			if (menuItem.Tag != null)
			{
				if (FormManager.FormActionRestrictedSecurity(menuItem.Tag.ToString())) return;
			}
			string title  = string.Empty;
			// Flipped before saving, like the salaried-skip preference.
			Mnu_DefaultOvertime.Checked = !Mnu_DefaultOvertime.Checked;
			//Use the menu item name as The dtanme Key
			title = "DefaultOvertime";
			title = MBString.Str_Pad_Wrd(title, 150, false);
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction trans = connection.BeginTransaction())
					{
						// Add Update
						MiddleMan.IsUpdatedRecord(trans, "MscTbl", "dtalin", Mnu_DefaultOvertime.Checked.ToString(), title, "dtanme");
						trans.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
		
		private void Mnu_RecalculateFederalOvertime_Click(System.Object sender, System.EventArgs e)
		{
			// Uses the same exclusive-access and supervisor guard as the other administrative
			// commands before opening the recalculation form.
			if (!DatabaseConnection.singleton.ExclusiveAccess || !BusinessLogic.Security.IsCurrentUserSupervisor)
			{
				Messaging.MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
				return;
			}
			FormManager.Frm_Shw_Frm(RecalcFederalOvertime.DefInstance, 1);
		}
		
	} // End of Type Frm5_2_2
	#endregion
} //End of Namespace ZalriRix.MasterBuilder.Forms.Payroll
