/*
 * Runs the employee payroll form's security view, W-4 tab, hiring-history logging and state
 * sick-hours report. The message hook lets clicks on this form's toolbar or menu still work while
 * the locked custom-fields grid is open. Mnu_ViewSecurity_Click and the F7 menu handlers set or
 * clear security indicators through FormManager. Hire-history saving compares the current status
 * and dates against the displayed* fields and writes at most one matching emphre child row per
 * day. ShowStateSickHours builds tab-separated rows, hands them to the shared GridForm through
 * GlobalConstants.Dlg* values, then opens it.
 */
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	internal partial class Frm5_2_1 : VbxForm
	{
        /// <summary>
        /// Catches left-button WM_PARENTNOTIFY messages while the bolted custom-fields grid is
        /// visible and this form is not the active form. It finds the child control under the
        /// cursor and forwards clicks that land on it. A forwarded click returns early, so neither
        /// base.WndProc nor the skipBtnCmd reset runs for that message.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // If the locked grid section is active (the user is currently viewing/editing user-defined fields), see if the
            // user has clicked on the outside of the locked grid. If so, close the locked grid.
            if ((_udfMan.IsBoltedEntryScreen && (customFields != null) && (customFields.Visible)) && (m.Msg == WM_PARENTNOTIFY)) {
                // The whole WParam must equal WM_LBUTTONDOWN, so only left-button notifications
                // are handled here.
                if ((m.WParam.ToInt32() == WM_LBUTTONDOWN)) {
                    // The parent form is not active, so you clicked on something on this form. See what it was and,
                    // if it's not the locked grid, fire off the appropriate command
                    if (!(Form.ActiveForm == this)) {
                        // Cursor.Position is in screen coordinates. PointToClient maps it to this
                        // form so GetChildAtPoint can find the top-level child under it.
                        Point pt = Cursor.Position;
                        Point pt2 = PointToClient(pt);
                        Control ctl = GetChildAtPoint(pt2);
                        if (ctl is MBToolBar) {
                            MBToolBar toolbar = ctl as MBToolBar;

                            // The point is mapped again into the toolbar's own coordinates, since
                            // the button Bounds checks below are measured against the toolbar.
                            Point clientPoint = toolbar.PointToClient(pt);
                            foreach (var item in toolbar.toolStrip_CommandButtons.Items) {
                                if (item is ToolStripButton) {
                                    var btn = (ToolStripButton)item;
                                    // Command-button bounds are shifted right by the command
                                    // strip's Left offset before the hit test, because the strip
                                    // may not start at the toolbar's left edge.
                                    Rectangle rect = new Rectangle(btn.Bounds.X + toolbar.toolStrip_CommandButtons.Left, btn.Bounds.Y, btn.Bounds.Width, btn.Bounds.Height);

                                    if (btn != null && rect.Contains(clientPoint)) {
                                        // A hit calls mouse_event with the toolbar-relative point
                                        // and returns without calling base.WndProc.
                                        mouse_event(0x0006, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                        return;
                                    }
                                }
                            }

                            // Data-control buttons are tested against their raw Bounds, with no
                            // strip offset.
                            foreach (var item in toolbar.toolStrip_DataControl.Items) {
                                if (item is ToolStripButton) {
                                    var btn = (ToolStripButton)item;

                                    if (btn.Bounds.Contains(clientPoint)) {
                                        mouse_event(0x0006, (uint)clientPoint.X, (uint)clientPoint.Y, 0, 0);
                                        return;
                                    }
                                }
                            }
                        } else if (ctl is MenuStrip) {
                            MenuStrip menu = ctl as MenuStrip;

                            Point clientPoint = menu.PointToClient(pt);
                            foreach (var item in menu.Items) {
                                if (item is ToolStripMenuItem) {
                                    var mnu = (ToolStripMenuItem)item;

                                    if (mnu.Bounds.Contains(clientPoint)) {
                                        // A top-level menu entry that has children opens its
                                        // drop-down; a leaf entry runs its click handler directly.
                                        if (mnu.HasDropDownItems) {
                                            mnu.ShowDropDown();
                                        } else {
                                            mnu.PerformClick();
                                        }
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // skipBtnCmd is cleared after every message that reaches the base handler.
            base.WndProc(ref m);
            skipBtnCmd = false;
        }

        /// <summary>
        /// Replaces each W-4 step label's font with a bold copy of its current font, then loads the
        /// blank W-4 image into the preview panel.
        /// </summary>
        private void InitializeW4InfoTabControls()
        {
            // Bold W-4 section header text
            lblW4StepOne.Font = new System.Drawing.Font(lblW4StepOne.Font, System.Drawing.FontStyle.Bold);
            lblW4StepTwo.Font = new System.Drawing.Font(lblW4StepTwo.Font, System.Drawing.FontStyle.Bold);
            lblW4StepThree.Font = new System.Drawing.Font(lblW4StepThree.Font, System.Drawing.FontStyle.Bold);
            lblW4StepFour.Font = new System.Drawing.Font(lblW4StepFour.Font, System.Drawing.FontStyle.Bold);
            lblW4StepFive.Font = new System.Drawing.Font(lblW4StepFive.Font, System.Drawing.FontStyle.Bold);

            // Bold W-4 Step description text
            lblStep1c.Font = new System.Drawing.Font(lblStep1c.Font, System.Drawing.FontStyle.Bold);
            lblStep2c.Font = new System.Drawing.Font(lblStep2c.Font, System.Drawing.FontStyle.Bold);
            lblStep3.Font = new System.Drawing.Font(lblStep3.Font, System.Drawing.FontStyle.Bold);
            lblStep4a.Font = new System.Drawing.Font(lblStep4a.Font, System.Drawing.FontStyle.Bold);
            lblStep4b.Font = new System.Drawing.Font(lblStep4b.Font, System.Drawing.FontStyle.Bold);
            lblStep4c.Font = new System.Drawing.Font(lblStep4c.Font, System.Drawing.FontStyle.Bold);

            pnlW4Image.BackgroundImage = global::ZalriRix.MasterBuilder.Properties.Resources.W4_blank;
        }

        /// <summary>
        /// Disabling Check1[10] and Check1[12] also unchecks them, so no W-4 choice stays set while
        /// the boxes are unavailable. Enabling does not restore their earlier state.
        /// </summary>
        private void EnableW4Controls(bool isEnable)
		{
			if (isEnable)
			{
				Check1[10].Enabled = true;
				Check1[12].Enabled = true;
			}
			else
			{
				Check1[10].Checked = false;
				Check1[10].Enabled = false;
				Check1[12].Checked = false;
				Check1[12].Enabled = false;
			}

			// Always update these 5 numeric text boxes along with the 2 check boxes
			for (int i = 96; i <= 100; i++) {
				// Text1[96] through Text1[100] only change text and back color here, never
				// Enabled. A field with security keeps the security color in both states.
				// Otherwise enabled fields use the window color and disabled fields take the
				// form's color.
				if (isEnable) {
                    Text1[i].BackColor = Text1[i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                } else {
					// Disabling clears these values, so a later save does not keep stale W-4
					// amounts.
					Text1[i].Text = "";
                    Text1[i].BackColor = Text1[i].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;
				}
			}
		}

		// when leaving this ctl clear the w4 image 
		private void W4_Control_Leave(object sender, EventArgs e)
		{
			// Restores the blank W-4 image, undoing whatever step-specific image was shown while a
			// W-4 control had focus.
			pnlW4Image.BackgroundImage = global::ZalriRix.MasterBuilder.Properties.Resources.W4_blank;
		}

		/// <summary>
		/// Saves whatever image the panel shows to a fixed W_4_Image file name in the temp folder,
		/// replacing any earlier copy. It then opens that file with the shell "open" verb. Any
		/// failure, such as a missing image, a write error or a failed launch, is logged and
		/// swallowed.
		/// </summary>
		private void pnlW4Image_Click(object sender, EventArgs e)
		{
			// need to launch the image
			try
			{
				string filename = System.IO.Path.Combine (PathHelper.TempFileFolderSQL, "W4_Image.png");
				pnlW4Image.BackgroundImage.Save (filename);

				System.Diagnostics.Process proc = new System.Diagnostics.Process();
				proc.StartInfo.FileName = filename;
				proc.StartInfo.Verb = "open";
				proc.Start (); 
			}
			catch (Exception ex)
			{				
				Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
			}
		}

		#region Security and Tool Tip Text

		// recursive function that finds all menu items and attaches a key down listener
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			// Walks the drop-down tree depth first. Only menu items that are leaves and carry a
			// Tag count as secured. The handler is attached to the parent's DropDown rather than
			// to the item itself.
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				// ignore separators
				if (menuItem.DropDownItems[i] is ToolStripSeparator)
					continue;

				// make sure the child item is a menu item
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
					continue;

				// if the child item has children, recurse into it
				if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
				{
					// Branch items are only recursed into. Their own dropdown gets a handler only
					// if it directly holds a tagged leaf.
					AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					continue;
				}

				// if the child menu item doesn't have a tag, we don't have to worry
				// about security and can just ignore it
				if (menuItem.DropDownItems[i].Tag == null)
					continue;


				// the menu item is a leaf node, and has security, so attach a handler
				menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
				// Removing before adding keeps exactly one subscription per dropdown, even when
				// several tagged leaves share it or this method runs again.
				menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
			}
		}

		// recursive function that finds all menu items and removes the key down listener
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			// Mirrors AddMenuItemHandlers, detaching the same dropdown-level handler. Removing one
			// that was never attached does nothing.
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				// ignore separators
				if (menuItem.DropDownItems[i] is ToolStripSeparator)
					continue;

				// make sure the child item is a menu item
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem))
					continue;

				// if the child item has children, recurse into it
				if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
				{
					RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
					continue;
				}

				// if the child menu item doesn't have a tag, we don't have to worry
				// about security and can just ignore it
				if (menuItem.DropDownItems[i].Tag == null)
					continue;


				// the menu item is a leaf node, and has security, so remove the handler
				menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
			}
		}

		// we can't catch this event on the form, nor seem to be able to catch
		// it on the control, so we have to catch it on any drop down items
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			// if it's not the right key, return
			if (e.KeyCode != Keys.F7)
				return;

			// The sender is the dropdown the handler was attached to, not the highlighted item, so
			// the cast to ToolStripDropDownMenu matches how AddMenuItemHandlers subscribes.
			ToolStripDropDownMenu dropDownMenu = (ToolStripDropDownMenu)sender;

			// F7 on an open secured menu sets option security for that dropdown. The indicator is
			// refreshed only while the security view is on, so the markers stay current.
			FormManager.SetOptionSecurity(dropDownMenu);

			if (IsShowingSecurity)
				FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenu);
		}

		/// <summary>
		/// Reads Mnu_ViewSecurity.Checked after it has already toggled. Checked turns the security
		/// view on and unchecked turns it off. Field history is switched off first, so both views
		/// are never shown at once.
		/// </summary>
		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			if(Mnu_ViewSecurity.Checked == true)
			{
				if (IsShowingFieldHistory)
					Mnu_ViewFieldHistory.PerformClick();

				// Pending edits must be resolved before entering the view. The key is kept from
				// Text1[0] so the same record can be reloaded after saving or discarding.
				if (IsRecordChanged() != 0)
				{
					decimal holdkey = MBString.Str_Num_Val(Text1[0].Text);

                    char bulletChar = Convert.ToChar(8226);
                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
												  "   " + bulletChar + " Click Yes to save your changes.\n" +
                                                  "   " + bulletChar + " Click No to discard your changes.\n" +
												  "   " + bulletChar + " Click Cancel to return to the record without viewing security.";

                    // The reply is cast to DialogResult. Yes saves, No discards, and any other
                    // answer counts as Cancel.
                    var result = (DialogResult)MBMessageBox.mbMsgBox(message, 3);
					if(result == DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						// If changes are still pending after the save, the save did not complete.
						// The menu check is undone and the view is not entered.
						if (IsRecordChanged() != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}

                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                            Dsp_Rcd(connection, holdkey);
                    }
					else if(result == DialogResult.No)
                    {
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // Discarding reloads the stored record when it exists. For a record
                            // never saved, Changes is zeroed and a blank new record is started
                            // instead.
                            if (MiddleMan.RecordExists(connection, ThsFle, holdkey.ToString(), "recnum"))
                                Dsp_Rcd(connection, holdkey);
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
					else
                    {
                        // Cancel restores the unchecked state so the menu matches the form.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

				IsShowingSecurity = true;

                // The form flag is set before the indicators are painted. The custom-fields
                // manager and the visible bolted grid are switched on as well, so every part of
                // the screen shows security.
                FormManager.SetSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = true;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
					customFields.IsShowingSecurity = true;
					customFields.SetSecurityIndicators();
				}
			}
			else
			{
				// Turning the view off clears indicators on the form, its menus and any visible
				// custom-fields grid.
				IsShowingSecurity = false;

                FormManager.ClearSecurityIndicators(this, MainMenu1);

                _udfMan.IsShowingSecurity = false;
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible) {
					customFields.IsShowingSecurity = false;
					customFields.ClearSecurityIndicators();
				}


                // The screen is then refreshed. With Text1[0] enabled a new record is started;
                // otherwise the record whose number is in Text1[0] is redisplayed.
                if (Text1[0].Enabled)
                    Mnu_New.PerformClick();
                else
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
                }
            }
        }

		/// <summary>
		/// Builds a history entry that always carries the current and previous status. A date is
		/// carried only if it changed, otherwise it is left empty. For example, a status change
		/// from 1 to 2 with the same hire date and a new inactive date yields an empty HireDate and
		/// the new InactiveDate.
		/// </summary>
		private EmployeeHireHistory GetHiringHistoryChange(decimal employeeNumber, int employeeStatus, int originalEmployeeStatus, string newHireDate, string originalHireDate, string newInactiveDate, string orignialInactiveDate)
		{
			EmployeeHireHistory hireHistoryChange = new EmployeeHireHistory();
			hireHistoryChange.EmployeeNumber = employeeNumber;
			hireHistoryChange.Status = employeeStatus;
			hireHistoryChange.PreviousStatus = originalEmployeeStatus;
			if (newHireDate != originalHireDate)
				hireHistoryChange.HireDate = newHireDate;
			else
				hireHistoryChange.HireDate = string.Empty;

			if (newInactiveDate != orignialInactiveDate)
				hireHistoryChange.InactiveDate = newInactiveDate;
			else
				hireHistoryChange.InactiveDate = string.Empty;

			return hireHistoryChange;
		}

		private void Mnu_HiringHistory_Click(object sender, EventArgs eventArgs)
		{
			// Delegates to the view-button handler using Btn_View[7].
			Btn_View_Click(Btn_View[7], eventArgs);
		}

		/// <summary>
		/// Writes a hiring-history row only when the status combo, hire date (Text1[17]) or
		/// inactive date (Text1[22]) differs from the displayed* values. It must run inside the
		/// save transaction that owns parentID.
		/// </summary>
		private void SaveStatusChangesOrHireDateChangesToHiringHistory(Transaction transaction, decimal employeeNumber, string parentID)
		{
			var currentStatus = (int)MBString.Str_Num_Val(EmplComb[0].Text);
			if (displayedStatus != currentStatus 
				|| displayedHireDate != Text1[17].Text 
				|| displayedInactiveDate != Text1[22].Text) {
				var hireHistoryChange = GetHiringHistoryChange(employeeNumber, currentStatus, displayedStatus, Text1[17].Text, displayedHireDate, Text1[22].Text, displayedInactiveDate);
				SaveHiringHistory(transaction, hireHistoryChange, parentID);
			}
		}

		private void SaveHiringHistory(Transaction transaction, EmployeeHireHistory hireHistoryChange, string parentID)
		{
			// Skips the insert when today's history already has a matching row. The new row is
			// stamped with today's change date and linked to the parent through _idref.
			if (!HireHistoryEntryExist(transaction, hireHistoryChange.EmployeeNumber, hireHistoryChange.Status, hireHistoryChange.HireDate, hireHistoryChange.InactiveDate)) {
				List<RecordDataInfo> recDataInfo = new List<RecordDataInfo>();

				recDataInfo.Add(new RecordDataInfo("empnum", hireHistoryChange.EmployeeNumber.ToString()));
				recDataInfo.Add(new RecordDataInfo("chgdte", MBDate.CurDte()));
				recDataInfo.Add(new RecordDataInfo("prvsts", hireHistoryChange.PreviousStatus.ToString()));
				recDataInfo.Add(new RecordDataInfo("status", hireHistoryChange.Status.ToString()));
				recDataInfo.Add(new RecordDataInfo("dtehre", hireHistoryChange.HireDate));
				recDataInfo.Add(new RecordDataInfo("dteina", hireHistoryChange.InactiveDate));

				recDataInfo.Add(new RecordDataInfo("_idref", parentID));

				MiddleMan.AddNewChildRecord(transaction, "emphre", recDataInfo);
			}
		}

		/// <summary>
		/// Looks for an emphre row for this employee with today's change date and the given status.
		/// A date filter is added only when that date is non-empty. For example, with no date
		/// changes, a second same-day save to the same status finds the first row and is not
		/// written.
		/// </summary>
		private bool HireHistoryEntryExist(Transaction transaction, decimal employee, int status, string hireDate, string inactiveDate)
		{
			bool HireHistoryEntryExist = false;
			string hireHistoryID = "emphre._idnum";
			string query = "Select " + hireHistoryID + " from emphre where empnum = " + employee;
			// Date values are wrapped in # delimiters. Any # already in a supplied date is
			// stripped first, so the literal stays well formed.
			query += " And chgdte = #" + DateUtilities.MBDate.CurDte() + "# And status = " + status;
			if (hireDate != null && hireDate.Length > 0)
				query += " And dtehre = #" + hireDate.Replace("#", string.Empty) + "#";
			if (inactiveDate != null && inactiveDate.Length > 0)
				query += " And dteina = #" + inactiveDate.Replace("#", string.Empty) + "#";
			// Any returned field data means a match, so an empty result lets SaveHiringHistory
			// insert.
			var rowData = transaction.ReadData(query);
			List<string> fieldData = rowData.GetFieldData();
			HireHistoryEntryExist = (fieldData.Count > 0);
			return HireHistoryEntryExist;
		}

		private void Mnu_Update_Click(object sender, EventArgs e)
		{
			// Only calls DBFunctions.BlockedDueToPayrollSecurity.
			DBFunctions.BlockedDueToPayrollSecurity();
		}

		private void Mnu_StateSickHoursSummary_Click(object sender, EventArgs eventArgs)
		{
			// Delegates to the view-button handler using Btn_View[8].
			Btn_View_Click(Btn_View[8], eventArgs);
		}

        /// <summary>
        /// Supervisors always have access. For other users, each of the three employ fields is
        /// checked against GlobalConstants.ScrLst (lower-cased). The first one found denies access
        /// and stops the loop.
        /// </summary>
        private bool HasSecurityForHireHistory()
        {
            bool hasSecurityForHireHistory = true;
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                string Fld = "employ.dtehre,employ.status,employ.dteina";
                while (Fld.Length > 0)
                {
                    // Str_Nxt_Stx takes the next comma-separated name off Fld by reference, which
                    // is what lets the while loop end.
                    string NxtFld = MBString.Str_Nxt_Stx(ref Fld, ",");
                    if (ZalriRix.MasterBuilder.GlobalConstants.ScrLst.IndexOf(NxtFld.ToLower()) >= 0)
                    {
                        hasSecurityForHireHistory = false;
                        break;
                    }
                }
            }
            return hasSecurityForHireHistory;
        }

        /// <summary>
        /// Reads the ACH email in Text1[57]. An empty value passes. A value that fails
        /// Str_Valid_Email shows a message and returns true, and the message names semicolons when
        /// one is present.
        /// </summary>
        private bool IsInvalidACHEmailAddress()
        {
            string email = Text1[57].Text;
            if (email.Length > 0 && !email.Str_Valid_Email())
            {
                string message = "The email address you entered is not valid.";
                if (email.Contains(";"))
                    message += " Semicolon characters are not allowed.";

                MBMessageBox.mbMsgBox(message);
                return true;
            }

            return false;
        }
		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			// When the notes box hides while focusOnImportantNotes is set, focus moves to the next
			// tab stop, so it is not left on a hidden control.
			if (!ImportantNotes.Visible && focusOnImportantNotes)
				FormManager.Frm_Nxt_Tab(this);
		}

		/// <summary>
		/// Hides the notes box when Text1[7] is empty, or when GetImportantNotes finds nothing new
		/// beyond existingNotes. Otherwise the box gets the extracted text.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			if (string.IsNullOrEmpty(Text1[7].Text))
			{
				ImportantNotes.Visible = false;
				return;
			}

			var exclamationText = MBString.GetImportantNotes(Text1[7].Text, existingNotes);
			if (!string.IsNullOrEmpty(exclamationText))
			{
				ImportantNotes.SetText(exclamationText);
				return;
			}

			ImportantNotes.Visible = false;
		}


        /// <summary>
        /// Goes through grid rows 1 to the last row from Fnd_Lst. Column 1 holds a payded record
        /// number and column 2 the flag this method sets. Only rows whose payded tax type is 5 are
        /// changed; all other rows keep their column 2.
        /// </summary>
        private void SetFitCalculationExemptOrActive(Connection connection)
        {
            for (int idx = 1; idx <= GridManager.Fnd_Lst(Grid1); idx++)
            {
                string stringValue = MiddleMan.GetField(connection, "payded", "taxtyp", Grid1.get_TextMatrix(idx, 1), "recnum");
                // GetField returns tab-separated text. Only the first field is parsed as the
                // numeric tax type.
                var taxtyp = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref stringValue, "\t"));

                if (taxtyp == 5)
                {
                    // A checked Check1[12] forces "No". Otherwise the stored employ.w4_exm value
                    // is read rather than the screen. A stored 1 writes "Yes"; any other value
                    // leaves the cell unchanged.
                    if (Check1[12].Checked == true)
                        Grid1.set_TextMatrix(idx, 2, "No");
                    else
                    {
                        stringValue = MiddleMan.GetField(connection, "employ", "w4_exm", Text1[0].Text.Trim(), "recnum");
                        var gridDetailValue = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref stringValue, "\t");
                        var w4ExemptValue = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(gridDetailValue);
                        if (w4ExemptValue == 1)
                            Grid1.set_TextMatrix(idx, 2, "Yes");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the state sick-hours summary for the employee in Text1[0] and shows it in
        /// GridForm. It uses two layouts: a wider one when any state is still in its waiting
        /// period, and a narrower one otherwise.
        /// </summary>
        private void ShowStateSickHours()
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string outputText = string.Empty;
                bool anyEmployeeInWaitingPeriod = false;
                List<StateSickHours> sickHoursForPreviousYear = new List<StateSickHours>();
                // The prior-year summary is taken from one year before dbprps.pryear. The year
                // check means a missing or zero setting (giving -1) skips the lookup, leaving the
                // list empty.
                int priorYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
                priorYear = priorYear - 1;
                if (priorYear > 2000)
                    sickHoursForPreviousYear = ZalriRix.BusinessLogic.Payroll.GetEmployeeStateSickHoursSummaryForPriorYear(connection, MBString.Str_Num_Val(Text1[0].Text), priorYear);

                List<StateSickHours> sickHours = ZalriRix.BusinessLogic.Payroll.GetEmployeeStateSickHours(connection, MBString.Str_Num_Val(Text1[0].Text), DateTime.Now);
                // This is decided before the loop, so every row and the header use the same
                // layout. Setting it again inside the loop does not change the outcome.
                anyEmployeeInWaitingPeriod = sickHours.Any(x => x.WaitingPeriodExpiration != null && x.IsWithinWaitingPeriod);

                foreach (var employeeSickHours in sickHours)
                {
                    // A carry-over limit or waiting period of zero shows as a blank cell, not 0.
                    string carryOver = employeeSickHours.CarryOverLimit == 0 ? string.Empty : employeeSickHours.CarryOverLimit.ToString();
                    string waitingPeriod = employeeSickHours.WaitingPeriodDays == 0 ? string.Empty : employeeSickHours.WaitingPeriodDays.ToString();
                    string waitingPeriodExpiration = string.Empty;
                    if (employeeSickHours.WaitingPeriodExpiration != null && employeeSickHours.IsWithinWaitingPeriod)
                    {
                        anyEmployeeInWaitingPeriod = true;
                        waitingPeriodExpiration = MBDate.FormatDate((DateTime)employeeSickHours.WaitingPeriodExpiration);
                    }
                    // Prior-year banked hours are matched by state. A state missing from last year
                    // shows 0.
                    StateSickHours prev = sickHoursForPreviousYear.Find(x => x.State == employeeSickHours.State);
                    decimal hoursBankedForPreviousYear = 0;
                    if (prev != null)
                        hoursBankedForPreviousYear = prev.HoursBanked;
                    // A wide-layout row has 15 fields, matching the 15 headers after Row. The last
                    // two split available hours into pending and now.
                    if (anyEmployeeInWaitingPeriod)
                    {
                        if (employeeSickHours.IsWithinWaitingPeriod)
                        {
                            // A state still waiting puts its available hours in the pending column
                            // and 0.00 in the now column.
                            outputText += employeeSickHours.State + "\t"
                              + waitingPeriod + "\t"
                              + waitingPeriodExpiration + "\t"
                              + hoursBankedForPreviousYear.Str_Fmt_Cur() + "\t"
                              + carryOver + "\t"
                              + employeeSickHours.HoursCarriedOver.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.AccrualMax_Total.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.AccrualMax_Annual.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAccrued_YTD.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAccrued_Total.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.TakenLimit.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursTaken.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursBanked.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAvailable.Str_Fmt_Cur() + "\t0.00" + "\r";
                        }
                        else
                        {
                            // A state past its waiting period is the reverse: 0.00 pending and its
                            // available hours under now.
                            outputText += employeeSickHours.State + "\t"
                              + waitingPeriod + "\t"
                              + waitingPeriodExpiration + "\t"
                              + hoursBankedForPreviousYear.Str_Fmt_Cur() + "\t"
                              + carryOver + "\t"
                              + employeeSickHours.HoursCarriedOver.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.AccrualMax_Total.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.AccrualMax_Annual.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAccrued_YTD.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAccrued_Total.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.TakenLimit.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursTaken.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursBanked.Str_Fmt_Cur() + "\t"
                              + "0.00" + "\t"
                              + employeeSickHours.HoursAvailable.Str_Fmt_Cur() + "\r";
                        }
                    }
                    else
                    {
                        // The narrow layout has 12 fields per row, matching its 12 headers. Fields
                        // are separated by tabs and rows end with \r.
                        outputText += employeeSickHours.State + "\t"
                              + hoursBankedForPreviousYear.Str_Fmt_Cur() + "\t"
                              + carryOver + "\t"
                              + employeeSickHours.HoursCarriedOver.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.AccrualMax_Total.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.AccrualMax_Annual.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAccrued_YTD.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAccrued_Total.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.TakenLimit.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursTaken.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursBanked.Str_Fmt_Cur() + "\t"
                              + employeeSickHours.HoursAvailable.Str_Fmt_Cur() + "\r";
                    }
                }
                // GridForm reads these shared globals, so all of them, including DlgFmt below,
                // must be set before Frm_Shw_Frm. The \n in the headers needs
                // DoubleHeightHeaderRow.
                GlobalConstants.DlgDta = outputText;
                GlobalConstants.DlgTag = "";
                GlobalConstants.DlgTxt = "";
                GlobalConstants.DlgEdt = 0;
                GlobalConstants.DlgTtl = "Sick Hours Accrued and Taken";
                GlobalConstants.DoubleHeightHeaderRow = true;
                if (anyEmployeeInWaitingPeriod)
                    GlobalConstants.DlgFmt =
                          "Row "
                        + "|<State  "
                        + "|>Waiting Period\n(days) "
                        + "|<Waiting Period\nExpiration "
                        + "|>Hours Banked\nfrom Prior Year "
                        + "|>Carry Over\nLimit "
                        + "|>Hours Carried Over\nfrom Prior Year "
                        + "|>Accrual Cap\n(Total) "
                        + "|>Accrual Limit\n(Annual) "
                        + "|>Hours Accrued\nYear to Date "
                        + "|>Hours Accrued\nTotal "
                        + "|>Taken Limit\n(Annual) "
                        + "|>Hours Taken\nYear to Date "
                        + "|>Hours\nBanked "
                        + "|>Hours Available\nPending Waiting Period "
                        + "|>Hours Available\nNow";
                else
                    GlobalConstants.DlgFmt =
                          "Row "
                        + "|<State  "
                        + "|>Hours Banked\nfrom Prior Year "
                        + "|>Carry Over\nLimit "
                        + "|>Hours Carried Over\nfrom Prior Year "
                        + "|>Accrual Cap\n(Total) "
                        + "|>Accrual Limit\n(Annual) "
                        + "|>Hours Accrued\nYear to Date "
                        + "|>Hours Accrued\nTotal "
                        + "|>Taken Limit\n(Annual) "
                        + "|>Hours Taken\nYear to Date "
                        + "|>Hours\nBanked "
                        + "|>Hours\nAvailable";
                // Opens the shared grid form, which displays the data just placed in the Dlg*
                // globals.
                FormManager.Frm_Shw_Frm(null, 1, "GridForm");
            }
        }
        #endregion

        /// <summary>
        /// Gives one shared form instance, making a new one when none exists or the last was
        /// disposed.
        /// </summary>
        public static Frm5_2_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // m_InitializingDefInstance is true only while the constructor runs, so
                    // construction can tell it is building the default instance.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm5_2_1();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Assigning null here forces the next get to build a fresh form.
                m_vb6FormDefInstance = value;
            }
        }
    }
}
