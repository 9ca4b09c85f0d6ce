using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_3_1 : CodePort.Controls.VbxForm
	{
		private void Mnu_Attachments_Click(Object eventSender, EventArgs eventArgs)
		{
			var attachmentsChanged = false;

			// batch processing - update drop manager to work with current record
			_dropMan.UpdateParentOwner(StringUtilities.MBString.Str_Num_Val(Text1[0].Text), StringUtilities.MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);

            // The Attachments form is a shared instance, so it must be bound to this form's drop
            // manager each time, after the manager has been moved to the current record.
            Common.Attachments.DefInstance.SetDropManager(_dropMan);

			ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.Attachments.DefInstance);

			if (_dropMan.Changes)
			{
				// -1 marks the form as changed. IsRecordChanged treats any nonzero value as
				// changed.
				Changes = -1;
			}

			// The button state reflects whether any attachments remain, not whether they changed.
			if (_dropMan.HasUndeletedItems())
			{
				attachmentsChanged = true;
			}

			FormManager.Frm_Load_Attachment_Button(attachmentsChanged, this);
		}

		/// <summary>
		/// Checks run in order. The first failure shows its message, moves focus to the offending
		/// field and returns false. The (int) casts truncate, so a box entry of "12.7" is treated
		/// as Box 12.
		/// </summary>
		private bool IsValidW2Code() // IM24483
		{
			var result = true;
	    var intBoxVal = (int)StringUtilities.MBString.Str_Num_Val(Text1[12].Text);
	    var optionVal = (int)StringUtilities.MBString.Str_Num_Val(Combo1[1].Text);
	    string w2CodeText = Text1[13].Text;

			if (optionVal == 16 && intBoxVal != 10)
			{
				// K while 16 requires 10
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The W-2 Box value you entered is not valid. Dependent care benefits should be in Box 10.");
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[12]);
				result = false;
				return result;
			}
			if (optionVal == 17 && intBoxVal != 9)
			{
				// K while 17 requires 9
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The W-2 Box value you entered is not valid. Advance EIC payments should be in Box 9.");
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[12]);
				result = false;
				return result;
			}
			if (optionVal == 19 && intBoxVal != 12)
			{
				// K while 19 requires 12
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The W-2 Box value you entered is not valid. Elective deferrals should be in Box 12.");
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[12]);
				result = false;
				return result;
			}
			// Box 14 only requires a code to be present. Its value is not checked, unlike Box 12.
			if (intBoxVal == 14 && w2CodeText.Trim().Length == 0)
			{
				// Box 14 requires a W-2 code
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. Missing W-2 Code for Box 14.");
				ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[13]);
				result = false;
				return result;
			}
			if (intBoxVal == 12)
			{
				if (Text1[13].Text.Trim().Length == 0)
				{
					// require 13
					ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. Missing W-2 Code for Box 12.");
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[13]);
					result = false;
					return result;
				}
				// On an invalid code, the W2Box12Codes form is shown with the error text. It is
				// disposed when closed.
				if (IsValidBox12W2Code() == false)
				{
					// validate the valid range
					using (var frmW2Codes = new W2Box12Codes()) // IM24483 - Deferments Contributions
					{
						frmW2Codes.SetInvalidW2Box12Code("Unable to save. The W-2 Code you entered is not valid for Box 12.");
						frmW2Codes.ShowDialog();
					}

					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[13]);
					result = false;
					return result;
				}
			}
			return result;
		}

		/// <summary>
		/// Input is trimmed and upper-cased, so " dd" matches "DD". More than two characters, or an
		/// empty entry, returns false.
		/// </summary>
		private bool IsValidBox12W2Code() // IM24483
		{
			var result = false;
			string text = Text1[13].Text;
			if (text.Trim().Length > 2)
			{
				// must be one or two characters
				result = false;
			}
			else
			{
				switch(text.Trim().ToUpper())
				{
					case "AA":
					case "TA":
					case "BB":
					case "DD":
					case "EE":
					case "FF":
					case "GG":
					case "HH":
					case "II":
					case "TP":
					case "TT":
					case "A":
					case "B":
					case "C":
					case "D":
					case "E":
					case "F":
					case "G":
					case "H":
					case "J":
					case "K":
					case "L":
					case "M":
					case "N":
					case "P":
					case "Q":
					case "R":
					case "S":
					case "T":
					case "V":
					case "W":
					case "Y":
					case "Z":
						result = true;
						break;

					default:
						result = false;
						break;
				}
			}
			return result;
		}

  // IM23535
  private void Frm5_3_1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
  {
   // Locked entry keys if showing history
   if ((eventArgs.KeyCode == Keys.Space))
   {
    // Only Space is filtered here, silently. KeyPress handles typed characters and shows the
    // reminder. Keys.Space is 32, the same code as ' ', so BlockKeyEntry's character comparisons
    // still work. A handled key skips the hot-key processing below.
    eventArgs.Handled = BlockKeyEntry(eventSender, (ushort)eventArgs.KeyCode, false);
   }

   if (!eventArgs.Handled)
   {
    FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
   }
  }

		// IM22328
		private void Mnu_UserDefinedFields_Click(Object eventSender, EventArgs eventArgs)
		{
			// forceRedisplay true always rebuilds the bolted window instead of refreshing it.
			ShowCustomFieldsScreen(false, true);
		}

		private void ShowCustomFieldsScreen(bool skipCustomFieldsEntryFocus, bool forceRedisplay = false)
		{
			// the SkipSettingFocusToFirstControl prevents focus shifting to the custom fields entries control in certain batch processing scenarios, e.g. import
			_udfMan.SkipSettingFocusToFirstControl = skipCustomFieldsEntryFocus;

			// Populated lazily. The second check below runs after populating, so "still empty"
			// means no UDFs are defined at all.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}

			if (_udfMan.UDFData.Count == 0)
			{
				// no UDFs stored in the database yet
				if (Security.IsCurrentUserSupervisor)
				{
					// show the form for users defined screens
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.IsNewUDF = true;
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance.SetUDFManager(_udfMan);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFieldProperties.DefInstance);
					// sync the flags for convenience
					_udfMan.Changes = false;
				}
				else
				{
					ZalriRix.Messaging.MBMessageBox.mbMsgBox(_udfMan.GetBlockedSecurityMessage());
				}
			}
			else
			{
				// user defined fields exist for the calculation
				// copy the state from this form to the UDF manager
				_udfMan.IsShowingFieldHistory = IsShowingFieldHistory;
				_udfMan.IsShowingSecurity = IsShowingSecurity;
				_udfMan.IsParentModal = Modal;

				if (_udfMan.IsBoltedEntryScreen)
				{
					// this customer has BOLT screens modified to set up the appropriate entry fields
					if (customFields != null && customFields.Visible && !forceRedisplay)
					{
						// refresh the custom fields entries for this record
						customFields.PopulateEntries();
					}
					else
					{
						if (customFields != null)
						{
							customFields.Close();
						}
						customFields = null;
						customFields = new ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields();
						customFields.SetUDFManager(_udfMan);
						customFields.Show(this);
					}
					// Keep the focus on this screen - bug 56892
					this.Focus();
				}
				else
				{
					ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance.SetUDFManager(_udfMan);
					ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.Common.UserDefinedFields.DefInstance);
				}
			}
		}

		private void Mnu_ViewRecordHistory_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal selectedRecord = StringUtilities.MBString.Str_Num_Val(Text1[0].Text);

			var recordHistory = RecordHistory.GetCompleteHistoryForRecord("payded", selectedRecord);

			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(recordHistory), "History for Payroll Calculation " + Text1[0].Text, this);
		}

		// IM23288 - Audit trail changes for changes to the database
		private void Mnu_ViewFieldHistory_Click(Object eventSender, EventArgs eventArgs)
		{
			if (Mnu_ViewFieldHistory.Checked)
			{
				// need to turn off security mode first, if turned on
				if (IsShowingSecurity)
				{
					// History and security modes are exclusive. Clicking the security item runs
					// its own off-branch. Each handler clicks the other only while that mode is
					// on, so the two never loop.
					Mnu_ViewSecurity.PerformClick();
				}

				if (IsRecordChanged() != 0)
				{
					DialogResult result = (DialogResult)Messaging.MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, EnumDefines.MbButtons.vbYesNoCancel);
					if (result == DialogResult.Yes)
					{
						// Read before the save so the redisplay targets the record that was being
						// edited.
						decimal selectedRecordNumber = StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text);
						Mnu_Save.PerformClick();
						if (IsRecordChanged() != 0)
						{
							// the save did not go through
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Mnu_ViewFieldHistory.Checked = true;
						using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) //Open connection
						{
							Dsp_Rcd(connection, selectedRecordNumber);
						}
					}
					else if (result == DialogResult.No)
					{
						using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) //Open connection
						{
							// No discards the edits by reloading the stored record.
							Dsp_Rcd(connection, StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text));
						}
					}
					else
					{
						// cancel
						// Reset the checkmark
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}

				IsShowingFieldHistory = true;
				SetFieldHistoryIndicators();

				// IM23288 view field history support for UDFs
				_udfMan.IsShowingFieldHistory = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = true;
					customFields.SetFieldHistoryIndicators();
				}
			}
			else
			{
				//Turn off indicators
				IsShowingFieldHistory = false;
				// IM23288 view field history support for UDFs
				_udfMan.IsShowingFieldHistory = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.IsShowingFieldHistory = false;
				}

				using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) //Open connection
				{
					Dsp_Rcd(connection, StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text));
				}
			}
		}

		private void SetFieldHistoryIndicators()
		{
			decimal selectedRecord = StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
            // The creation time goes to the UDF manager so UDF field history uses the parent
            // record's creation time.
            headerHistories = RecordHistory.GetFieldChangesForRecord("payded", selectedRecord, out DateTime recordCreateTime);
            _udfMan.ParentRecordCreationTime = recordCreateTime;
			FormManager.SetHistoryFlagForControls(this, headerHistories);
		}

		private void Frm5_3_1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			// Locked entry keys if showing history
			eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
		}

		/// <summary>
		/// Returns true to swallow the key. Text1[0] stays editable so another record can still be
		/// chosen. '{' passes in history mode and 'v' passes in security mode. History mode is
		/// checked before security mode.
		/// </summary>
		private bool BlockKeyEntry(Object eventSender, int KeyAscii, bool showMessage)
		{
			if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != '{')
			{
				// History mode
				if (showMessage && Messaging.MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, EnumDefines.MbButtons.vbYesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				return true;
			}
			else if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 'v')
			{
				// Security mode
				if (showMessage && Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", EnumDefines.MbButtons.vbYesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewSecurity.PerformClick();
				}
				return true;
			}
			return false;
		}

		private void RefreshCustomFields()
		{
			// Populated only when empty. The parent record is updated only when UDFs exist.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}

			if (_udfMan.UDFData.Count > 0)
			{
				_udfMan.UpdateParentRecord(StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
			}
		}

		/// <summary>
		/// Returns -1 or 0 rather than bool. Edits in the custom fields count as record changes
		/// too.
		/// </summary>
		private int IsRecordChanged()
		{
			if (Changes != 0 || _udfMan.Changes)
			{
				return -1;
			}
			else
			{
				return 0;
			}
		}

        // IM23720 - Payroll Calculations screen: the Hand Key (Ctrl + K) and lookup(F9) keys don't work
        // On the Payroll Calculations screen, the lookup (F9) and hand key (Ctrl + K) keys do not work on the following fields:
        //     Expense G/L account
        //     Job expense G/L account
        //     Overtime tax G/L account
        //     Payroll liability G/L account
        // This bug started by the screen validation fix (IM21232). 
        // Resolution -- If the ImportantNotes control is visible, treat Enter and Esc keys as usual but do not process and event; allowing the ActiveControl
        // to handle the keystroke is the best way to handle this issue.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Recorded on every command key, before the notes may be hidden, so
            // ImportantNotes_VisibleChanged knows whether focus was on the notes and should move
            // to the next field.
            focusOnImportantNotes = (ActiveControl == ImportantNotes);

            if (ImportantNotes.Visible)
            {
                // Only Enter and Esc are consumed while the notes are shown. Returning true stops
                // further processing of those keys. Every other key, including F9 and Ctrl+K, goes
                // through base processing to the active control.
                if (((keyData == Keys.Return) || (keyData == Keys.Escape)) )
                {
                    // Enter or Esc hides the important notes.
                    ImportantNotes.Visible = false;

                    // NOTE: returns True or Frm_Nxt_Tab will never get called and no other form events will be triggered.
                    return true;
                }
            }
            // NOTE: Funnel the F9 and ctrl+K event thru the usual processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }

       
        // IM23535 - Frm 5.3.1 (Payroll Calculations setup screen) single clicking on toolbar buttons changes focus but does not click button
        // This override introduces a few questionable assumptions, but they should be true in all but extreme stresses on the system with quickly firing messages.
        protected override void WndProc(ref Message m)
        {
            // Runs only while the bolted custom-fields window is visible. A left-button press
            // reported through WM_PARENTNOTIFY while this form is not the active form would
            // otherwise only activate the form, so the click is replayed on the toolbar or menu
            // item under the cursor.
            if (_udfMan.IsBoltedEntryScreen &&
            customFields != null &&
            customFields.Visible) 
            {
                if (m.Msg == WM_PARENTNOTIFY) 
                {
                    // Is it a left mouse button down?
                    if (m.WParam.ToInt32() == WM_LBUTTONDOWN && Form.ActiveForm != this) 
                    {
                        // Mimic a left mouse click on the toolbar button using mouse events  and simulating the found button's position
                        var curPos = Cursor.Position; // screen coordinates
                        var localPos = PointToClient(curPos);
                        var child = GetChildAtPoint(localPos); // local coordinates

                        if ((child is ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar)) //toolbar 
                        {
                            var toolbar = child as ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar;

                            localPos = toolbar.PointToClient(curPos);

                            foreach (var item in toolbar.toolStrip_CommandButtons.Items) 
                            {
                                if (item is ToolStripButton) 
                                {
                                    var button = item as ToolStripButton;

                                    // Command-button bounds are relative to
                                    // toolStrip_CommandButtons, so the strip's Left is added to X
                                    // to compare in toolbar coordinates.
                                    Rectangle toolbuttonBounds = 
                                        new Rectangle(
                                            button.Bounds.X + toolbar.toolStrip_CommandButtons.Left, 
                                            button.Bounds.Y, 
                                            button.Bounds.Width, 
                                            button.Bounds.Height);

                                    if ((button != null) && (toolbuttonBounds.Contains(localPos))) 
                                    {
                                        // The flags carry no move flag, so the synthesized down
                                        // and up happen at the current cursor position, which is
                                        // over the button. Returning here skips base.WndProc for
                                        // this message.
                                        mouse_event(0x0002 /*left mouse down*/ | 0x0004 /*left mouse up*/, (uint)localPos.X, (uint)localPos.Y, 0, 0);

                                        return;
                                    }
                                }
                            }

                            foreach (var item in toolbar.toolStrip_DataControl.Items) 
                            {
                                if (item is ToolStripButton) 
                                {
                                    var button = item as ToolStripButton;

                                    if (button.Bounds.Contains(localPos)) 
                                    {
                                        mouse_event(0x0002 /*left mouse down*/ | 0x0004 /*left mouse up*/, (uint)localPos.X, (uint)localPos.Y, 0, 0);

                                        return;
                                    }
                                }
                            }
                        }
                        else if ((child is MenuStrip)) 
                        {
                            var menustrip = child as MenuStrip;

                            localPos = menustrip.PointToClient(curPos);

                            foreach (var item in menustrip.Items) 
                            {
                                if (item is ToolStripMenuItem) 
                                {
                                    var menuitem = item as ToolStripMenuItem;

                                    if (menuitem.Bounds.Contains(localPos)) 
                                    {
                                        if (menuitem.HasDropDownItems) 
                                        {
                                            // Items with a submenu are only opened. Leaf items are
                                            // clicked directly so their own handlers do the
                                            // toggling.
                                            menuitem.ShowDropDown();

                                        } else
                                        {
                                            // IM23538
                                            // The history and security items under the Options menu around toggle like behaviors; sometimes, it gets into a confused state.
                                            // Leave this IM23535 fix in place, but this should also stop the recent strange options toggling behaviors.
                                            menuitem.PerformClick();

                                        }

                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            } 
            // Continue processing all messages
            base.WndProc(ref m);

            // IM23535 - reset the skip
            skipBtnCmd = false;
        }
        // END IM23535

        // IM23538 - search drop down menus too for security indicators
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks submenus recursively. The KeyDown handler is attached once to each parent
            // drop-down that holds tagged leaf items. RemoveMenuItemHandlers walks the same tree
            // to remove it.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripSeparator)
                {
                    continue;
                }

                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (menuItem.DropDownItems[i] is ToolStripSeparator)
                {
                    continue;
                }

                if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else
                    {
                        if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }
        // END IM23538

        private void Mnu_Update_Click(Object eventSender, EventArgs eventArgs)
        {
            // These update options only trigger the payroll security block.
            ZalriRix.MasterBuilder.Data.DBFunctions.BlockedDueToPayrollSecurity();
        }

        private void Mnu_UpdateRateMax_Click(Object eventSender, EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.Data.DBFunctions.BlockedDueToPayrollSecurity();
        }

        private void Mnu_UpdateMaxOnly_Click(Object eventSender, EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.Data.DBFunctions.BlockedDueToPayrollSecurity();
        }

        // IM23572 - setting to allow Non standard expense accounts
        private void Mnu_AllowNonStandardExpenseAccounts_Click(Object eventSender, EventArgs eventArgs)
        {
            // Only supervisors may change this setting, in either direction.
            if (!Security.IsCurrentUserSupervisor)
            {
                Messaging.MBMessageBox.mbMsgBox("Company administrator rights are required to access this option!");
                return;
            }

            string strDtaFld;
            // Unchecked here means the option is about to be turned on. Only enabling asks for
            // confirmation. Turning it off goes straight through.
            if (!Mnu_AllowNonStandardExpenseAccounts.Checked)
            {
                // seems too be selecting it, need to present them with a scary message
                var bullet = Convert.ToChar(8226); //convert the ascii value to character bvalue
                string strMessage = "WARNING: Contoso recommends that you do not allow non-standard expense accounts. Turning on this option can have unexpected and undesirable consequences." +
                                    "\n\nFor example:" +
                                    "\n\n   " + bullet + "  If the Job Expense account for a calculation is not in the Direct Expense account range, the amounts computed for the calculation will not be included in job costs." +
                                    "\n\n   " + bullet + "  Using a direct expense account for Overhead Expense can create unexpected job costs, as well as cause direct expenses and job costs to not match.";

                // OR'd into the button flags so Cancel is the default.
                const int defaultButton2 = 256; // makes the second button the default
                if (Messaging.MBMessageBox.mbMsgBox(strMessage + "\n\nIf you are sure you want to allow non-standard expense accounts in payroll calculations, select OK.", EnumDefines.MbButtons.vbOKCancel | defaultButton2) ==
                    (int)DialogResult.Cancel)
                {
                    return;
                }
            }

            // Toggled before saving so the stored value is the new state. It is written to dtalin
            // as "True" or "False".
            Mnu_AllowNonStandardExpenseAccounts.Checked = !Mnu_AllowNonStandardExpenseAccounts.Checked;

            strDtaFld = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("M5M3M1_AllowNonStandardExpenseAccounts", 150, false);

            using (var connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                try
                {
                    using (var tr = connection.BeginTransaction())
                    {
                        DataAccess.MiddleMan.IsUpdatedRecord(tr, "MscTbl", "dtalin", Mnu_AllowNonStandardExpenseAccounts.Checked.ToString(), strDtaFld, "dtanme");
                        tr.Commit();
                    }
                }
                catch (RENBEREN.SQL.Exceptions.SQLException exSQL)
                {
                    Sage.Diagnostics.Log.Exception(exSQL);
                    MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(exSQL.Message);
                }
            }
        }

        // IM23571
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }

            // The handler is attached to a drop-down, so the sender is always the drop-down menu,
            // not an item.
            var dropDown = (ToolStripDropDownMenu)sender;

            FormManager.SetOptionSecurity(dropDown);

            // Indicators are redrawn only while security is being shown.
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
            }
        }

        // IM22632
        // IM23371
        private void Mnu_ViewSecurity_Click(Object eventSender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
 
                // need to turn off history mode (if on) first, if turned on
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (IsRecordChanged() != 0)
                {
                    decimal selectedRecordNumber = StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text);
                    var bullet = Convert.ToChar(8226); //convert the ascii value to character bvalue
                    var boxMessage = "This record contains unsaved changes. Do you want to save these changes before viewing security?"
                        + "\n\n   " + bullet + " Click Yes to save your changes."
                        + "\n   " + bullet + " Click No to discard your changes."
                        + "\n   " + bullet + " Click Cancel to return to the record without viewing security.";
                    DialogResult result = (DialogResult)Messaging.MBMessageBox.mbMsgBox(boxMessage, EnumDefines.MbButtons.vbYesNoCancel);

                    if (result == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        // Changes still pending after the save means the save did not go through,
                        // so security mode is not entered.
                        if (IsRecordChanged() != 0)
                        {
                            // if the save button failed - bug 56792
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) //Open connection
                            {
                                Dsp_Rcd(connection, selectedRecordNumber);
                            }
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) //Open connection
                        {
                            // check if the current record still exists - bug 57825
                            if (ZalriRix.DataAccess.MiddleMan.RecordExists(
                                    connection, ThsFle, selectedRecordNumber.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, selectedRecordNumber);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        // cancel - bug 56792
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                IsShowingSecurity = true;
                ZalriRix.MasterBuilder.UIManagement.FormManager.SetSecurityIndicators(this, MainMenu1);

                // IM23288 view security support for UDFs
                _udfMan.IsShowingSecurity = true;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    // The bolted window only gets the mode while it is visible. _udfMan always
                    // carries it, so a window opened later picks it up.
                    customFields.IsShowingSecurity = true;
                    customFields.SetSecurityIndicators();
                }
            }
            else
            {
                IsShowingSecurity = false;
                ZalriRix.MasterBuilder.UIManagement.FormManager.ClearSecurityIndicators(this, MainMenu1);
                // IM23288 view security support for UDFs
                _udfMan.IsShowingSecurity = false;
                if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
                {
                    customFields.IsShowingSecurity = false;
                    customFields.ClearSecurityIndicators();
                }

                // When leaving security mode, an enabled Text1[0] leads to a new record. Otherwise
                // the shown record is reloaded so the indicators are redrawn away.
                if (Text1[0].Enabled == true)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (RENBEREN.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection()) //Open connection
                    {
                        // Force a refresh
                        Dsp_Rcd(connection, StringUtilities.MBString.Str_Num_Val(this.Text1[0].Text));
                    }
                }
            }
        }

       // IM23720
       // On the Payroll Calculations screen, the lookup (F9) and hand key (Ctrl + K) keys do not work on the following fields:
       //     Expense G/L account
       //     Job expense G/L account
       //     Overtime tax G/L account
       //     Payroll liability G/L account

        // When the Important notes control was hidden while it had the focus, i.e.
        // the user pressed <Enter> or <Esc>, move on to the next field.
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Moves on only when the notes were hidden while they had focus, as recorded in
            // ProcessCmdKey.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // A blank Text1[32], or no notes returned for it, hides the control. This method never
            // makes the notes visible itself.
            if (string.IsNullOrEmpty(Text1[32].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            string importantNotes = StringUtilities.MBString.GetImportantNotes(Text1[32].Text, existingNotes);
            if (!string.IsNullOrEmpty(importantNotes))
            {
                ImportantNotes.SetText(importantNotes);
                return;
            }

            ImportantNotes.Visible = false;
        }

        private bool IsDuplicateCalculation(RENBEREN.SQL.Connection connection, string taxTypeComboText, decimal thisRecord)
        {
            // A result of 0 means no calculation has this tax type. A match on this record is
            // allowed, so editing calculation 5 finds 5 and passes, while finding 7 reports
            // calculation 7.
            decimal existingCalculation =
                StringUtilities.MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection
                    , "payded"
                    , "recnum"
                    , StringUtilities.MBString.Str_Num_Val(taxTypeComboText).ToString()
                    , "taxtyp"));

            // if it exists, and itn't us, it's an error
            if (existingCalculation > 0 && existingCalculation != thisRecord)
            {
                Messaging.MBMessageBox.mbMsgBox 
                    ( "Unable to save. Only one calculation with Tax Type "
                        + taxTypeComboText + " is allowed."
                        + "\n\nCalculation " + existingCalculation.ToString() 
                        + " already exists for this Tax Type."
                    );
                return true;
            }
            return false;
        }

        private bool IsDuplicateCalculationForState(RENBEREN.SQL.Connection connection,  string taxTypeComboText, string taxState, decimal thisRecord)
        {
            // Quotes are doubled because the state is embedded in the SQL text. A null state
            // becomes empty.
            string safeTaxState = (taxState ?? string.Empty).Replace("'", "''");
            string query = "Select recnum from payded where taxtyp = " + StringUtilities.MBString.Str_Num_Val(taxTypeComboText).ToString() + " and taxste = '" + safeTaxState + " '";
            string[] row = new string[2];

            var rowData = DataAccess.MiddleMan_Extensions.ReadData(connection, query);
            var rowDataValue = rowData.GetFieldData();
            foreach (var rowDataItem in rowDataValue)
            {
                row = StringUtilities.MBString.ConvertToStringArray(rowDataItem);

                decimal existingCalcNum = StringUtilities.MBString.Str_Num_Val(row[1]);

                // The first row belonging to a different calculation stops the save and is the one
                // reported.
                if (existingCalcNum != thisRecord)
                {
                    Messaging.MBMessageBox.mbMsgBox 
                        ( "Unable to save. Only one calculation with Tax Type "
                            + taxTypeComboText 
                            + " is allowed per Tax State."
                            + "\n\nCalculation " + existingCalcNum.ToString() 
                            + " already exists for this Tax Type and Tax State."
                        );
                    return true;
                }
            }

            return false;
        }

        // IM29392 - Need the ability to not automatically default Workers Comp hours to the state of the Job 
        // The Workers' comp accrual range validation only checks the range of the existing calc when creating a new one, so if they delete
        // the current calc and create a new one, without stating with no state, the calcs would validate differently.
        private bool HasWorkersCompCalcWithNoState(RENBEREN.SQL.Connection connection, decimal thisRecord)
        {
            string strQry;
            const int defaultButton2 = 256; // makes the second button the default

            // if not set, warn, as that means all hours (by any employee on the job or in general - see WorkersCompReduceJobHours)
            if (this.Text1[9].Text.Trim().Length == 0) // TaxState
            {
                strQry = "Select recnum from payded where taxtyp = 11"; // All Workers' comp (11)
                if (DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, strQry, true, true) > 0) 
                {
                    // not blank - has existing calcs
                    string msg = "Warning. You have not assigned a tax state to the Workers' Compensation calculation you are creating."
                    + "\n\nWithout an assigned tax state, this calculation will include all hours, including hours computed by other state-specific workers' comp calculations."
                    + "\n\nTo make sure that workers' comp is calculated properly for each state, you need to assign the appropriate state to this record before saving it."
                    + "\n\nDo you want to continue saving this calculation?";
                    if (Messaging.MBMessageBox.mbMsgBox(msg, EnumDefines.MbButtons.vbYesNo | defaultButton2) == (int)DialogResult.No) //IM84300
                    {
                        return true;
                    }
                }
            }

            // verify that there are not existing calcs with no tax state - IM26458 - 2018.2CU2 support request
            strQry = "Select recnum from payded where taxste = '" + string.Empty + " ' and taxtyp = 11";
            // This second warning runs regardless of this record's state.
            if (DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, strQry, true, true) > 0)
            {
                string msg = "Warning. A Workers' Compensation calculation exists that has no assigned state."
                    + "\n\nWithout an assigned tax state, workers' comp calculations are based on all hours, including hours computed by this calculation."
                    + "\n\nTo make sure that workers' comp is calculated properly for each state, you need to assign the proper state to the existing workers' comp calculation."
                    + "\n\nDo you want to continue saving this calculation?";
                if (Messaging.MBMessageBox.mbMsgBox(msg, EnumDefines.MbButtons.vbYesNo) == (int)DialogResult.No)
                {
                    return true;
                }
            }

            return false;
        }

        // IM26565 - Execution Agent strips a group subtotal when saving the calc to History
        // Ordinarily we obtain the response to the local income tax dialog as part of setting properties on the calculation,
        // but when this calc is part of the execution agent, we need an alternative way of getting the question answered. In  
        // this case, the pseudo-solution is to not care about being exactly right on this edge case - the program behaviors
        // and results would not be as the customer intended anyway; so it isn't our purpose or responsibility to fix their process.
        // We only will differ from their expectations, in this regard, but available evidence suggests that they've had this 'behavior',
        // so it can't be out of place with what they expect.
        private bool HasElectiveDeferralCalcSubjectToLocalIncomeTax(RENBEREN.SQL.Connection connection)
        {
            // True when any tax type 19 calculation has loctax set to 1. The count is read inside
            // a no-op transaction that is committed at the end.
            bool result = false;

            using (var tescon = connection.BeginNoopTransaction("", false))
            {
                string strQry = "SELECT recnum FROM payded WHERE taxtyp = 19 AND loctax = 1";
                result = DataAccess.MiddleMan.ReadDataCount(tescon, strQry, true, true, true) > 0;
                tescon.Commit();
            }

            return result;
        }

	}
}
