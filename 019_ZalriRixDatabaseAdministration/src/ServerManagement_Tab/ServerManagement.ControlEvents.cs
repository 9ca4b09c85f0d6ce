/*
 * Keeps the server management tab's controls in step with the chosen operation and with user
 * input. SetControlsEnablement switches the whole tab between an idle state and a busy state in
 * which Cancel is the usable button. Showing the tab loads databases, servers and a temporary
 * restricted-applications file, and hiding it deletes that file. Most input handlers clear
 * lblOutput and then call SetButtonEnablement, so the main action button follows the current
 * selections. Selecting a connector fills its login fields and records which companies were
 * checked at first, for later comparison.
 */
namespace ZalriRix.DatabaseAdministration.ServerManagement_Tab
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Net.Http;
    using System.Threading;
    using System.Windows.Forms;
    using Sage.Diagnostics;
    using ZalriRix.DatabaseAdministration.Common;
    using ZalriRix.DatabaseAdministration.ServerManagement_Tab.ConnectorManagement;
    using ZalriRix.DateUtilities;
    using ZalriRix.LicensingHelper;
    using ZalriRix.PathUtilities;
    // using ZalriRix.SageID; (no such namespace; SageID is Sage.SageID, aliased for the project)
    using Sage._100Contractor.Data;
    using Sage._100Contractor.Web;
    using Sage._100Contractor.Web.DataManagement;
    using Sage._100Contractor.Web.Managers.Login;

    public partial class ServerManagement : UserControl
    {
        /// <summary>
        /// Sets the state of each child control of the provided root based on the provided value.
        /// </summary>
        /// <param name="areControlsEnabled">True to make each child control's appearance enabled.  False to make it disabled.</param>
        private void SetControlsEnablement(bool areControlsEnabled)
        {
            // True restores the idle state and false gives the busy state, in which Cancel is
            // enabled and almost everything else is disabled.
            using (var logger = new ScopeLogger())
            {
                // The list comes from TabPageUtilities.GetAllControls(this), so it can include
                // controls nested inside panels as well as direct children.
                var controlList = TabPageUtilities.GetAllControls(this);

                foreach (Control control in controlList)
                {
                    // lblOutput is skipped in both states, so status text stays readable whatever
                    // the enablement.
                    if (control.Name != @"lblOutput")
                    {
                        if (areControlsEnabled)
                        {
                            // btnDoIt is not simply enabled here, because SetButtonEnablement
                            // decides whether the current inputs allow the operation to run.
                            if (control.Name == @"btnDoIt")
                            {
                                this.SetButtonEnablement();
                            }
                            else if (control.Name == @"btnCancel")
                            {
                                // When the tab returns to idle, Cancel is turned off, the reverse
                                // of the busy branch below.
                                control.Enabled = false;
                            }
                            else if (control is Label || control is CheckBox)
                            {
                                // Labels and check boxes only get a new text colour and their
                                // Enabled property is not touched, so the change is in appearance
                                // only.
                                control.ForeColor = UIManagement.EnabledTextColor;
                            }
                            else if (control is ScheduleSettings)
                            {
                                ((ScheduleSettings)control).SetEnablement(this.chkCreateNightlyTaskOnMove.Checked);
                            }
                            else if (control.Name != @"btnRestartAadap" && control.Name != @"btnStopStartApi"
                                && control.Name != @"btnTestApi" && control.Name != @"btnTestEndpoint" && control.Name != @"btnOpenIISLog")
                            {
                                // The Web API service buttons are excluded here because their
                                // enablement depends on live service and website status, which is
                                // set below.
                                control.Enabled = true;
                            }
                            else { /* ignore "aadap", StopStart Api, Test Api, "Test Endpoint" and Open IIS Log buttons */ }

                            // This status check sits inside the loop, so it runs again for each
                            // control while ManageWebApi is selected.
                            if (SelectedOperationIndex == (int)Operation.ManageWebApi)
                            {
                                // GetServiceStatus(AadapServiceName) queries the service, and
                                // SetAadapButtonAndStatus then sets the excluded aadap button and
                                // its status from the result.
                                this.SetAadapButtonAndStatus(SetupWebApi.GetServiceStatus(AadapServiceName));
                                this.SetStopStartApiAndTestButtonsAndStatus(SetupWebApi.GetWebsiteStatus(WebsiteName));
                            }
                        }
                        else
                        {
                            // In the busy state Cancel is the one control that is switched on.
                            if (control.Name == @"btnCancel")
                            {
                                control.Enabled = true;
                            }
                            else if (control is Label || control is CheckBox)
                            {
                                control.ForeColor = UIManagement.DisabledTextColor;
                            }
                            else if (control is ScheduleSettings)
                            {
                                ((ScheduleSettings)control).SetEnablement(false);
                            }
                            else
                            {
                                // Includes btnDoIt and the Web API buttons that the enabling
                                // branch leaves alone.
                                control.Enabled = false;
                            }
                        }
                    }

                    // Refresh runs once per control so that each change is painted right away
                    // rather than after the loop ends.
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Checking companies matters only for AddNewCompany and ManageConnectors, and every other
        /// operation ignores it.
        /// </summary>
        private void smbListView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                if (SelectedOperationIndex == (int)Operation.AddNewCompany)
                {
                    // Any earlier result message no longer applies once the selection changes.
                    lblOutput.Text = string.Empty;
                    lblOutput.Refresh();

                    // A first value from the checked count. SetButtonEnablement at the end of this
                    // branch can still override it.
                    btnDoIt.Enabled = smbListView1.CheckedItems.Count > 0;

                    // The caption's last word is made plural or singular to match the count. For
                    // example, "Add Company" becomes "Add Companies" with two items checked: the
                    // trailing "y" is dropped and "ies" is appended.
                    if (smbListView1.CheckedItems.Count > 1)
                    {
                        if (btnDoIt.Text.EndsWith(@"y"))
                        {
                            btnDoIt.Text = btnDoIt.Text.Substring(0, btnDoIt.Text.Length - 1) + "ies";
                        }
                    }
                    else
                    {
                        // Going back from two items to one, "Add Companies" loses its last three
                        // characters, giving "Add Compan", and "y" is appended to make "Add
                        // Company".
                        if (btnDoIt.Text.EndsWith(@"s"))
                        {
                            btnDoIt.Text = btnDoIt.Text.Substring(0, btnDoIt.Text.Length - 3) + "y";
                        }
                    }

                    this.SetButtonEnablement();
                }
                else if (SelectedOperationIndex == (int)Operation.ManageConnectors)
                {
                    // In ManageConnectors the checked companies are the ones the connector login
                    // should be a user of, so the update-login button is re-evaluated.
                    SetUpdateLoginButtonEnablement();
                }
                else { /* Do not do anything on item checked if the operation is not AddNewCompany or ManageConnectors */ }
            }
        }

        private void ServerManagement_VisibleChanged(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // Everything is loaded each time the tab becomes visible, so it shows current
                // server state.
                if (this.Visible)
                {
                    // Creates and immediately shows a panel that will display a "wait" message while the tab finishes loading.
                    using (var displayMessagePanel = new Panel()
                    {
                        BackColor = this.BackColor,
                        Location  = this.Location,
                        Parent    = this,
                        Size      = this.Size
                    })
                    {
                        // The empty panel covers the whole control. Disposing it at the end of the
                        // using block removes it from its parent and uncovers the finished tab.
                        displayMessagePanel.BringToFront();

                        // Processes pending messages so the covering panel is painted before the
                        // blocking load work begins.
                        Application.DoEvents();

                        // the line below sleeps for a fifth of a second to let the UI catch up and do some processing before we step onto the UI thread
                        Thread.Sleep(200);

                        // Databases are loaded only when the shared cache is empty, so earlier
                        // loads are reused.
                        if (DatabaseManager.Databases.Count == 0)
                        {
                            DatabaseManager.LoadAllDatabases();
                            Debug.WriteLine(@"Executed DatabaseManager.LoadAllDatabases() in ServerManagement.ServerManagement_VisibleChanged()");
                        }

                        // Local servers are loaded first, then the list controls are filled.
                        this.LoadLocalServers();

                        this.PopulateListControl();
                        this.PopulateServersList();

                        // The temporary file made here is the one EditRestrictions_Button_Click
                        // passes to the EnableApplications dialog. It is deleted again when the
                        // tab is hidden.
                        this.CreateRestrictedApplicationsTempFile();

                        // The form is configured last, after the lists are filled, so it sees the
                        // loaded data.
                        this.ConfigureFormForSelectedTask((Operation)this.SelectedOperationIndex);

                        Application.DoEvents();
                    }

                    Application.DoEvents();
                }
                else
                {
                    // Pairs with CreateRestrictedApplicationsTempFile above.
                    this.DeleteRestrictedApplicationsTempFile();
                }
            }
        }

        /// <summary>
        /// Best-effort deletion: paths that don't exist are skipped, and a failed delete is logged
        /// without stopping the rest of the list.
        /// </summary>
        private void DeleteFiles(List<string> files)
        {
            using (var logger = new ScopeLogger())
            {
                foreach (string filespec in files)
                {
                    if (File.Exists(filespec))
                    {
                        try
                        {
                            File.Delete(filespec);
                        }
                        catch (Exception exc)
                        {
                            Log.Exception(exc);
                        }
                    }
                }
            }
        }

        private void ServerManagement_Resize(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // Cancel sits to the left of btnDoIt with a gap scaled by DPI. At DpiFactor 1.5
                // the gap is (int)(6 × 1.5) = 9 pixels.
                btnCancel.Location = new Point(btnDoIt.Left - btnCancel.Width - (int)(6 * UIManagement.DpiFactor), btnDoIt.Top);

                // This gap stays a fixed 6 pixels and is not scaled by DPI.
                btnConfigureConnector.Location = new Point(btnStartStopConnectorServices.Left - btnConfigureConnector.Width - 6, btnStartStopConnectorServices.Top);

                cmbSqlServers.Refresh();
                cmbConnectors.Refresh();

                // The guard makes sure column 0 exists before it is resized.
                if (this.smbListView1.Columns.Count > 0)
                {
                    // The single column fills the list less a DPI-scaled margin. For example, a
                    // 400-pixel list at DpiFactor 1.0 gets a 372-pixel column.
                    this.smbListView1.Columns[0].Width = this.smbListView1.Width - (int)(28 * UIManagement.DpiFactor);
                }

                // Invalidate forces ServerManagement_Paint to run, so the custom list border is
                // redrawn at the new size.
                this.Invalidate();
            }
        }

        private void ServerManagement_Paint(object sender, PaintEventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // The border is drawn only while the list is shown, so no outline is left behind
                // when the list is hidden.
                if (smbListView1.Visible)
                {
                    UIManagement.DrawCustomSMBListViewBorder(e, smbListView1);
                }
            }
        }

        private void createServerPanel_Paint(object sender, PaintEventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // Draws a custom border for pnlTextBoxBackground while this panel paints.
                UIManagement.DrawCustomTextBoxBorder(e, pnlTextBoxBackground);
            }
        }

        /// <summary>
        /// Invalidating on resize repaints the panel, and with it the custom border, at the new
        /// size.
        /// </summary>
        private void createServerPanel_Resize(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                ((Control)sender).Invalidate();
            }
        }

        /// <summary>
        /// Draws a custom border for pnlTextBoxBackground2 while this panel paints.
        /// </summary>
        private void pnlFileLocation_Paint(object sender, PaintEventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                UIManagement.DrawCustomTextBoxBorder(e, pnlTextBoxBackground2);
            }
        }

        /// <summary>
        /// Invalidating on resize repaints the panel, and with it the custom border, at the new
        /// size.
        /// </summary>
        private void pnlFileLocation_Resize(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                ((Control)sender).Invalidate();
            }
        }

        private void chkCreateNightlyTaskOnRestore_CheckedChanged(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // Whether scheduleSettings1 is usable follows chkCreateNightlyTaskOnMove, the same
                // check box SetControlsEnablement reads.
                scheduleSettings1.SetEnablement(chkCreateNightlyTaskOnMove.Checked);
            }
        }

        private void cmbSqlServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // A new server choice clears the old result message and re-evaluates the action
                // button.
                lblOutput.Text = string.Empty;
                this.SetButtonEnablement();
            }
        }

        private void cmbConnectors_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                lblOutput.Text = string.Empty;

                // Each known connector has its own SQL login name. Any other text falls through to
                // the last branch, which clears both labels.
                if (cmbConnectors.Text == SageFieldOps.ConnectorName)
                {
                    lblConnectorDescription.Text = SageFieldOps.GetDescriptionText();

                    if (this.SelectedOperationIndex == (int)Operation.ManageConnectors)
                    {
                        // With ManageConnectors selected, the login panel is filled from the
                        // connected server using this connector's login name.
                        string loginName = @"SFO_User";

                        this.txtSqlServerInstance.Text = Program.ConnectedServer.DataSource.ToUpper();
                        this.txtConnectorLogin.Text = loginName;
                        txtConnectorPassword.UseSystemPasswordChar = true;
                        btnShowConnectorPassword.Text = @"Show Password";
                        btnShowConnectorPassword.Enabled = false;

                        // If the login already exists, MaskedPassword is shown in place of the
                        // password. Otherwise the box is left empty for a new one.
                        if (Program.ConnectedServer.HasLogin(loginName))
                        {
                            this.txtConnectorPassword.Text = MaskedPassword;
                        }
                        else
                        {
                            this.txtConnectorPassword.Text = string.Empty;
                        }

                        // Each company is checked when the login is already a user in it. Each
                        // change can raise smbListView1_ItemChecked, which re-evaluates the
                        // update-login button.
                        foreach (ListViewItem item in smbListView1.Items)
                        {
                            item.Checked = TabPageUtilities.LoginExistsAsUserInCompany(item.Text, loginName);
                        }

                        // The snapshot is taken after the loop, so it records the server's current
                        // memberships before the user edits them.
                        this.originallySelectedCompanyIndexes = SnapshotCheckedIndices(this.smbListView1.CheckedIndices);

                        this.pnlManageConnector.Visible = false;
                        this.pnlManageLogin.Visible = true;
                    }
                    else if (this.SelectedOperationIndex == (int)Operation.ManageService)
                    {
                        // ManageService shows the service panel instead of the login panel.
                        GetConnectorServiceInformation();

                        this.pnlManageConnector.Visible = true;
                        this.pnlManageLogin.Visible = false;
                    }
                    else { /* no work planned for this case */ }
                }
                else if (cmbConnectors.Text == hh2CloudServices.ConnectorName)
                {
                    lblConnectorDescription.Text = hh2CloudServices.GetDescriptionText();

                    if (this.SelectedOperationIndex == (int)Operation.ManageConnectors)
                    {
                        // Same steps as the branch above, using this connector's login name.
                        string loginName = @"hh2_User";

                        this.txtSqlServerInstance.Text = Program.ConnectedServer.DataSource.ToUpper();
                        this.txtConnectorLogin.Text = loginName;
                        txtConnectorPassword.UseSystemPasswordChar = true;
                        btnShowConnectorPassword.Text = @"Show Password";
                        btnShowConnectorPassword.Enabled = false;

                        // If the login already exists, MaskedPassword is shown. Otherwise the box
                        // is left empty.
                        if (Program.ConnectedServer.HasLogin(loginName))
                        {
                            this.txtConnectorPassword.Text = MaskedPassword;
                        }
                        else
                        {
                            this.txtConnectorPassword.Text = string.Empty;
                        }

                        foreach (ListViewItem item in smbListView1.Items)
                        {
                            item.Checked = TabPageUtilities.LoginExistsAsUserInCompany(item.Text, loginName);
                        }

                        // Records the companies checked from server state, before the user makes
                        // any edits.
                        this.originallySelectedCompanyIndexes = SnapshotCheckedIndices(this.smbListView1.CheckedIndices);

                        this.pnlManageConnector.Visible = false;
                        this.pnlManageLogin.Visible = true;
                    }
                    else if (this.SelectedOperationIndex == (int)Operation.ManageService)
                    {
                        GetConnectorServiceInformation();

                        this.pnlManageConnector.Visible = true;
                        this.pnlManageLogin.Visible = false;
                    }
                    else { /* no work planned for this case */ }
                }
                else
                {
                    // With no known connector selected, the description and service status are
                    // cleared.
                    lblConnectorDescription.Text = string.Empty;
                    lblConnectorServiceStatus.Text = string.Empty;
                }

                SetButtonEnablement();
            }
        }

        private void btnBrowseSetupFile_Click(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // Only these two operations take a file. The dialog starts in the server's
                // downloads directory.
                if ((SelectedOperationIndex == (int)Operation.PreConfigureWebServer) || (SelectedOperationIndex == (int)Operation.ApplyLicenseFile)) // Run Setup and License Files Now
                {
                    openFileDialog1.InitialDirectory = PathHelper.DownloadsDirectoryOnServer;
                    openFileDialog1.ShowDialog();

                    // The dialog's result is not checked; a non-empty FileName is taken as a
                    // selection.
                    if (openFileDialog1.FileName.Length > 0)
                    {
                        txtFileLocation.Text = openFileDialog1.FileName;
                        SendKeys.Send(@"{TAB}");  // used for "committing" the update of the textbox so it will see the update in the corresponding change event.
                    }
                }
                else { /* ignore this for nothing requires a file */ }
            }
        }

        private void txtFileLocation_TextChanged(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // An edited path clears the old message and re-evaluates whether the action can
                // run.
                lblOutput.Text = string.Empty;
                this.SetButtonEnablement();
            }
        }

        private void EditRestrictions_Button_Click(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // The dialog edits the temporary file made in ServerManagement_VisibleChanged and
                // also gets the LimitSysAdminLocalMachine_CheckBox setting. The using block
                // disposes the dialog after it closes.
                using (EnableApplications dialog = new EnableApplications(tempRestrictedAppFileName, LimitSysAdminLocalMachine_CheckBox.Checked))
                {
                    dialog.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Displays a dialog that allows the user to select a new data drive.
        /// </summary>
        private void btnSelectNewDataDrive_Click(object sender, EventArgs e)
        {
            using (var logger = new ScopeLogger())
            {
                // The old message is cleared before the prompt opens, so it is gone even if the
                // user cancels.
                lblOutput.Text = string.Empty;
                lblOutput.Refresh();

                using (DataLocationPrompt dataLocationPrompt = new DataLocationPrompt())
                {
                    dataLocationPrompt.ShowDialog();

                    // DriveSelected is read from the DataLocationPrompt type itself, not the
                    // instance. If it is null or empty, the method returns and leaves
                    // selectedDataDrive and the button state unchanged.
                    if (string.IsNullOrEmpty(DataLocationPrompt.DriveSelected))
                    {
                        return;
                    }

                    selectedDataDrive = DataLocationPrompt.DriveSelected;
                }

                // The action button is re-evaluated only after a drive was actually chosen.
                this.SetButtonEnablement();
            }
        }
    }
}
