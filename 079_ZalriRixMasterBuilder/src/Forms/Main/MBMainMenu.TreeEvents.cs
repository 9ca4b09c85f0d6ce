/*
 * Drives part of the main menu form: the navigation tree's mouse, drag, expand/collapse and
 * number-key handlers, the license check-out and check-in commands, shutdown, restricted-employee
 * refresh messages, and layout changes for cloud hosting and display scaling. A double-click on
 * the tree goes through RunOldDoubleClickCode. That method first makes sure a server connection
 * exists, then decodes the node name into three menu levels, checks them for the user's group, and
 * passes only leaf nodes to Run_Mnu. Every successful check-out or check-in re-runs
 * SetLicenseCheckoutCheckinOptions so that the two menu items match the new license state. Closing
 * first confirms the exit and may close the other forms; the Closed handler then saves defaults,
 * detaches the refresh subscriber, releases license uses and disposes the shared database
 * connection.
 */
using System.Security.Principal;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using Sage.Contractor.Services;
using Sage.Contractor.Services.Favorites.DataAccess;
using Sage.Contractor.Shared.Favorites.Extensions;
using Sage.Contractor.Shared.Logging;
using Sage.Contractor.Shared.Messaging;
using NorveTor.Database;
using NorveTor.LicenseManager.Presentation;
using NorveTor.ProjectManagement.Time.UI.Menus;
using NorveTor.ProjectManagement.Time.UI.Presenters;
using NorveTor.SDS.Common.Extensions;
using NorveTor.SDS.Common.Model;
using NorveTor.Shared;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.HtmlFiles;
using ZalriRix.MasterBuilder.Forms.TimeCost;
using ZalriRix.MasterBuilder.Forms.Wizards;
using ZalriRix.MasterBuilder.Localization;
using Sage.Sds.Integration;
using ZalriRix.MBVb;
using ZalriRix.LicensingHelper;
using ZalriRix.Refresh.RefreshManager;
using ZalriRix.RefreshManager;
using ZalriRix.MasterBuilder.Data.Favorites;
using ZalriRix.SDS;
using ZalriRix.SDS.UI.Presenters;
using Sage.SS.MultiCurrency;
using static ZalriRix.DataAccess.DatabaseConnection;
using ZalriRix.MasterBuilder;

namespace ZalriRix.MasterBuilder.Forms.Main;

internal partial class MBMainMenu : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {

	/// <summary>
	/// Shows a message and stops when logging is disabled on this machine; otherwise it opens the
	/// log file.
	/// </summary>
	private void OpenLogViewer() {
		if (Sage.Diagnostics.Log.Settings.LoggingDisabled) {
			ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to open the Log Viewer. Logging for " + GateKeeper.FullProdName + " has been disabled on this machine.");
			return;
		}

		Sage.Diagnostics.Log.OpenLogFile(true);
	}

	private void CheckOutLicenseUse() {

		var sb = new System.Text.StringBuilder();
		
		sb.Append( "Check out a product license use if you need to use " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " when your computer will be unable to contact the license server for a period of time.\r\n\n");
		sb.Append( "Checking out a license use reduces the number of licenses available on the server and places a license directly on this computer. The license remains checked out until you use the related option Check In License Use.\r\n\n");
		sb.Append( "Because checking out a license can restrict other users’ access to " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + ", use this option only when necessary.\r\n\n");
		sb.Append( "Do you want to check out a license use?");
		
		// Any answer other than Yes returns before the cursor changes, so nothing is left to
		// restore.
		if ( ZalriRix.Messaging.MBMessageBox.mbMsgBox(sb.ToString(), 4) != MBMessageBox.mbYes)
		{
			return;
		}

		Cursor = System.Windows.Forms.Cursors.WaitCursor;
				
		// The menu items are refreshed only on success, so a failed check-out leaves Check Out
		// offered and Check In hidden.
		if ( ZalriRix.MasterBuilder.AppInit.LicenseManagement.CheckOutUse() )
		{
			SetLicenseCheckoutCheckinOptions();
			ZalriRix.Messaging.MBMessageBox.mbMsgBox( "A product license use has been successfully checked out from the license server.");
		}
		else
		{
			ZalriRix.Messaging.MBMessageBox.mbMsgBox( "The attempt to check out a product license use from the license server failed.");
		}

		Cursor = System.Windows.Forms.Cursors.Default;
		return;
	}

	/// <summary>
	/// Unlike check-out, this asks for no confirmation. It shows the wait cursor around CheckInUse
	/// and refreshes the menu items only when the check-in succeeds.
	/// </summary>
	private void CheckInLicenseUse() {
		Cursor = System.Windows.Forms.Cursors.WaitCursor;

		if ( ZalriRix.MasterBuilder.AppInit.LicenseManagement.CheckInUse() )
		{
			SetLicenseCheckoutCheckinOptions();
			ZalriRix.Messaging.MBMessageBox.mbMsgBox( "The checked out product license use has been successfully returned to the license server.");
		}
		else
		{
			ZalriRix.Messaging.MBMessageBox.mbMsgBox( "The attempt to check your product license use back in to the license server failed.");
		}

		Cursor = System.Windows.Forms.Cursors.Default;
		return;
	}

	/// <summary>
	/// Set the License Server LicenseCheckoutCheckin menu options
	/// </summary>
	public void SetLicenseCheckoutCheckinOptions()
	{
		//if this is the license server, CheckoutCheckin N/A
		if ( ZalriRix.LicensingHelper.ServerProperties.IsThisLicenseServer() )
		{
			mnuCheckOut.Available = false;
			mnuCheckIn.Available = false;
		}
		else if ( ZalriRix.LicensingHelper.ServerConnection.HasCheckedOutLicense )
		{
			// A machine holding a checked-out license can only check it in, so away from the
			// license server exactly one of the two items is available at a time.
			mnuCheckOut.Available = false;
			mnuCheckIn.Available = true;
		}
		else
		{
			mnuCheckOut.Available = true;
			mnuCheckIn.Available = false;
		}
	}


	/// <summary>
	/// Prompts only when ReLoad is 0; any other value lets the close go ahead silently. The first
	/// visible form of this product that is not on the name exclusion list triggers the
	/// unsaved-data warning. If there is no such form, a plain exit confirmation is shown instead,
	/// unless the NoExitWarning setting is set.
	/// </summary>
	private void MainMenu_Closing(System.Object eventSender, System.ComponentModel.CancelEventArgs eventArgs)
	{
		bool blnForms = false;
		if ( ReLoad == 0 )
		{
			foreach ( System.Windows.Forms.Form frm in System.Windows.Forms.Application.OpenForms )
			{
				// The excluded names are the main menu itself and helper windows, so they don't
				// count as open work that could lose data.
				if ( frm.ProductName == ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName && frm.Name != "Lookup" && frm.Name != "ButtonIcons" && frm.Name != "WizardFields" && frm.Name != "CompanyList" && frm.Name != "MBMainMenu" && frm.Name != "TakeoffLaunch" && frm.Name != "CommonDialog" && frm.Name != "ReportPrinting" && frm.Visible )
				{
					if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: You have open windows. If you exit now you will lose any unsaved data.\n\nDo you want to exit?", 4) == MBMessageBox.mbNo)
					{
						eventArgs.Cancel = true;
						return;
					}
					blnForms = true;
					
					// One warning covers all open windows, so the search stops at the first match.
					break;
				}
			}
			if ( ! blnForms )
			{
				if ( ! Sage.Settings.Application.IsSet( "NoExitWarning") )
				{
					// Any result other than 6 cancels the close.
					if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Exit " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + "?", 36, "") != 6)
					{
						eventArgs.Cancel = true;
						return;
					}
				}
			}
			else
			{
				// The forms are first copied into a list so that closing them does not change
				// Application.OpenForms while it is being enumerated. The main menu and Splash are
				// left out.
				var f = new List<System.Windows.Forms.Form>();
				
				foreach ( System.Windows.Forms.Form x in System.Windows.Forms.Application.OpenForms )
				{
					if ( x.Name != "MBMainMenu" && x.Name != "Splash" )
					{
						f.Add(x);
					}
				}
				for (int i = 0; i <= f.Count - 1; i++)
				{
					// The cast makes the call bind to the Close seen through VbxForm, which
					// matters if VbxForm declares its own Close with new.
					if ( f[i] is VbxForm )
					{
						((VbxForm) f[i]).Close();
					}
					else
					{
						f[i].Close();
					}
				}
			}
		}
	}

	/// <summary>
	/// Defaults are saved only while a database is set, and the shared connection is disposed last,
	/// after that save. The event handler is removed before Disconnect so that no further messages
	/// reach this closing form.
	/// </summary>
	private void MainMenu_Closed(System.Object eventSender, System.EventArgs eventArgs)
	{
		if ( singleton.Database != null )
		{
			SaveDefaults();
		}

		if (_subscriber != null)
		{
			_subscriber.MessageReceivedEvent -= RestrictedEmployeeRefreshSubscriber_MessageReceivedEvent;
			_subscriber.Disconnect();
		}

		//release uses here, since its on thread and may need to be executed after closed event of mainmenu is called
		ZalriRix.MasterBuilder.AppInit.LicenseManagement.ReleaseUses();

		ZalriRix.MasterBuilder.AppInit.Initialization.Cls_Prg();
		ZalriRix.DataAccess.DatabaseConnection.singleton.Dispose();
	}
	/// <summary>
	/// Ignores null messages and any message rejected by ShouldRefreshRestrictedEmployee. Archive
	/// and Unrestricted both remove the employee from the restricted list, Restricted adds them,
	/// and any other cause changes nothing. The employee text is read as a number with Str_Num_Val.
	/// </summary>
	private void RestrictedEmployeeRefreshSubscriber_MessageReceivedEvent(object sender, RestrictedEmployeeRefreshableObjectUpdateEventArgs e)
	{
		if (e.EmployeeMessage != null && ShouldRefreshRestrictedEmployee(e.EmployeeMessage))
		{
			var currentValue = ZalriRix.Refresh.RefreshManager.RestrictedEmployeePublisher.SuppressUpdates;
			// Publisher updates are suppressed while the local list changes, so that applying a
			// received message does not itself publish updates.
			ZalriRix.Refresh.RefreshManager.RestrictedEmployeePublisher.SuppressUpdates = true;

			decimal employeeNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(e.EmployeeMessage.Employee);

			switch (e.EmployeeMessage.Cause)
			{
				case RestrictedEmployeeNotificationCause.Archive:
				case RestrictedEmployeeNotificationCause.Unrestricted:
					ZalriRix.DataAccess.PayrollSecurity.RemoveEmployeeFromRestrictedEmployeeList(employeeNumber);
					break;
				case RestrictedEmployeeNotificationCause.Restricted:
					ZalriRix.DataAccess.PayrollSecurity.AddEmployeeToRestrictedEmployeeList(employeeNumber);
					break;
			}
			// Restores the saved value rather than false, so a suppression already in force before
			// this handler stays in force.
			ZalriRix.Refresh.RefreshManager.RestrictedEmployeePublisher.SuppressUpdates = currentValue;
		}
	}
	private void RestrictedEmployeeRefreshSubscriber_ConnectionStatusUpdateEvent(object sender, RestrictedEmployeeRefreshConnectionStatusEventArgs e)
	{

	}
	/// <summary>
	/// Returns true only when all three checks pass: the user is subject to payroll security,
	/// IsSameDatabaseName matches the message's database with the open one, and SuppressRefresh is
	/// off. Reads singleton.Database.Name, so a database must be open.
	/// </summary>
	private bool ShouldRefreshRestrictedEmployee(RestrictedEmployeeRefreshMessage message)
	{
		if (!GlobalConstants.UserSubjectToPayrollSecurity)
			return false;
		//Don't responde to messages sent from our database
		if (!RestrictedEmployeeRefreshMonitor.IsSameDatabaseName(singleton.Database.Name, message.DatabaseName))
			return false;
		if (SuppressRefresh)
			return false;
		return true;
	}

	private void splitContainer1_Panel2_MouseDown(System.Object sender, MouseEventArgs e)
	{
		// A click in the panel above the desktop area's top edge opens the company list modally.
		if (e.Y < Desktop1.Top)
			CompanyList.DefInstance.ShowDialog(this);
	}

	
	/// <summary>
	/// Does nothing unless Sage.Cloud.IsSageCloud reports true. It hides live chat and trims the
	/// support menu down to cloud-relevant entries plus the log viewer, removes the Resources menu
	/// and hides the license server link.
	/// </summary>
	private void ConfigureFormForSageCloud() {
		if ( ! Sage.Cloud.IsSageCloud() ) {
			return;
		}

		btnLiveChat.Visible = false;
		btnLiveChat.Enabled = false;

		// The offset is the gap between Messages and the hidden LiveChat button, measured before
		// any button moves. For example, with LiveChat at 10 and Messages at 50 the offset is 40:
		// Messages moves to 10, a Help button at 90 moves to 50, and the spacing between buttons
		// is kept.
		var buttonOnLeftOffset = btnMessages.Left - btnLiveChat.Left;
		btnMessages.Left -= buttonOnLeftOffset;
		btnHelp.Left -= buttonOnLeftOffset;
		btnMenu.Left -= buttonOnLeftOffset;
		btnSettings.Left -= buttonOnLeftOffset;
		btnDashboard.Left -= buttonOnLeftOffset;
		btnCalendar.Left -= buttonOnLeftOffset;
		btnCalc.Left -= buttonOnLeftOffset;

		sageSupportToolStripMenuItem.DropDownItems.Remove(toolStripSeparator6);
		sageSupportToolStripMenuItem.DropDownItems.Remove(downloadsAndUpdatesToolStripMenuItem);
		sageSupportToolStripMenuItem.DropDownItems.Remove(liveChatToolStripMenuItem);
		sageSupportToolStripMenuItem.DropDownItems.Remove(enterASupportTicketToolStripMenuItem);
		sageSupportToolStripMenuItem.DropDownItems.Remove(toolStripSeparator1);
		sageSupportToolStripMenuItem.DropDownItems.Remove(remoteSupportSessionToolStripMenuItem);
		sageSupportToolStripMenuItem.DropDownItems.Remove(supportUtilitiesToolStripMenuItem);

		sageSupportToolStripMenuItem.DropDownItems.Add(Mnu_OpenLogViewer);

		menuStrip1.Items.Remove(resourcesToolStripMenuItem);
		lnkLicenseServer.Visible = false;
	}

	private void ConfigureFormForDpi() {

		// Each size is multiplied by dpiFactor and truncated by the int cast. For example, at
		// factor 1.25 a width of 75 becomes 93 (93.75 cut down).
		pnlLogo.Size = new Size((int)(pnlLogo.Width * GlobalConstants.dpiFactor), TABHEIGHT + 8);
		pnlButtons.Height = (int)(pnlButtons.Height * GlobalConstants.dpiFactor);
		btnLiveChat.Size = new Size((int)(btnLiveChat.Width * GlobalConstants.dpiFactor), (int)(btnLiveChat.Height * GlobalConstants.dpiFactor));
		btnHelp.Size = new Size((int)(btnHelp.Width * GlobalConstants.dpiFactor), (int)(btnHelp.Height * GlobalConstants.dpiFactor));
		btnMessages.Size = new Size((int)(btnMessages.Width * GlobalConstants.dpiFactor), (int)(btnMessages.Height * GlobalConstants.dpiFactor));
		btnMenu.Size = new Size((int)(btnMenu.Width * GlobalConstants.dpiFactor), (int)(btnMenu.Height * GlobalConstants.dpiFactor));
		btnSettings.Size = new Size((int)(btnSettings.Width * GlobalConstants.dpiFactor), (int)(btnSettings.Height * GlobalConstants.dpiFactor));
		btnDashboard.Size = new Size((int)(btnDashboard.Width * GlobalConstants.dpiFactor), (int)(btnDashboard.Height * GlobalConstants.dpiFactor));
		btnCalendar.Size = new Size((int)(btnCalendar.Width * GlobalConstants.dpiFactor), (int)(btnCalendar.Height * GlobalConstants.dpiFactor));
		btnCalc.Size = new Size((int)(btnCalc.Width * GlobalConstants.dpiFactor), (int)(btnCalc.Height * GlobalConstants.dpiFactor));
		// Buttons are chained left to right, 4 pixels after the previous button's right edge,
		// starting from btnLiveChat.Right whether or not it is visible. Running this after
		// ConfigureFormForSageCloud would therefore undo that method's left shift.
		btnMessages.Left = btnLiveChat.Right + 4;
		btnHelp.Left = btnMessages.Right + 4;
		btnMenu.Left = btnHelp.Right + 4;
		btnSettings.Left = btnMenu.Right + 4;
		btnDashboard.Left = btnSettings.Right + 4;
		btnCalendar.Left = btnDashboard.Right + 4;
		btnCalc.Left = btnCalendar.Right + 4;

		// The company link is right-aligned in the status strip. The license server and database
		// admin links both get the same position to its left, with a scaled 16-pixel gap.
		lnkCompany.Left = statusStrip1.Width - lnkCompany.Width - (int)(8.0 * GlobalConstants.dpiFactor);
		lnkLicenseServer.Left = lnkCompany.Left - lnkLicenseServer.Width - (int)(16.0 * GlobalConstants.dpiFactor);
		lnkDatabaseAdmin.Left = lnkCompany.Left - lnkDatabaseAdmin.Width - (int)(16.0 * GlobalConstants.dpiFactor);
		// The top offset is 3 only when dpiFactor is exactly 1.25; every other factor uses 4.
		lnkCompany.Top = statusStrip1.Top + (GlobalConstants.dpiFactor == 1.25 ? 3 : 4);
		lnkLicenseServer.Top = lnkCompany.Top;
		lnkDatabaseAdmin.Top = lnkCompany.Top;

		// Each tab checkbox is stacked 4 pixels below the previous one, so the statements must run
		// in this order. panel1 further down depends on chkTab9's final position.
		rdoShowSelected.Top = rdoHideAll.Bottom + 6;
		chkTab1.Top = rdoShowSelected.Bottom + 4;
		chkTab2.Top = chkTab1.Bottom + 4;
		chkTab3.Top = chkTab2.Bottom + 4;
		chkTab4.Top = chkTab3.Bottom + 4;
		chkTab5.Top = chkTab4.Bottom + 4;
		chkTab6.Top = chkTab5.Bottom + 4;
		chkTab7.Top = chkTab6.Bottom + 4;
		chkTab8.Top = chkTab7.Bottom + 4;
		chkTab9.Top = chkTab8.Bottom + 4;

		// Only chkTab1's left edge is scaled; the other checkboxes and btnApply take their
		// positions from it.
		chkTab1.Left = (int)(chkTab1.Left * GlobalConstants.dpiFactor);
		chkTab2.Left = chkTab1.Left;
		chkTab3.Left = chkTab1.Left;
		chkTab4.Left = chkTab1.Left;
		chkTab5.Left = chkTab1.Left;
		chkTab6.Left = chkTab1.Left;
		chkTab7.Left = chkTab1.Left;
		chkTab8.Left = chkTab1.Left;
		chkTab9.Left = chkTab1.Left;

		panel1.Top = chkTab9.Bottom + 28;
		panel1.Height = (int)(panel1.Height * GlobalConstants.dpiFactor);
		btnApply.Size = new Size((int)(btnApply.Width * GlobalConstants.dpiFactor), (int)(btnApply.Height * GlobalConstants.dpiFactor));
		btnCancel.Size = new Size((int)(btnCancel.Width * GlobalConstants.dpiFactor), (int)(btnCancel.Height * GlobalConstants.dpiFactor));
		btnApply.Left = chkTab1.Left - 1;
		btnCancel.Left = btnApply.Right + 4;

		pnlCustomizeButton.Height = (int)(pnlCustomizeButton.Height * GlobalConstants.dpiFactor);

		Desktop1.ConfigureFor120DPI();
		bigTab1.ConfigureFor120DPI(TABHEIGHT);
		// TABWIDTH is read only after bigTab1 has been reconfigured, so it holds the scaled tab
		// width.
		TABWIDTH = bigTab1.GetTabWidth();
		if (GlobalConstants.dpiFactor > 1.0)
		{
			bigTab1.Height -= 2;
		}
	}

	/// <summary>
	/// With no server, this shows ConnectToServer, loads the company list with the databases that
	/// dialog found valid, shows the list and returns without running the node. With a server, a
	/// selection the user's group may not use collapses the node. Nodes that have children only
	/// open and close, and leaf nodes reach Run_Mnu.
	/// </summary>
	private void RunOldDoubleClickCode(TreeNode treeNode) {

		if ( ZalriRix.DataAccess.DatabaseConnection.Server == null ) {

			using ( var frm = new ConnectToServer() ) {
				if ( frm.ShowDialog(this) == DialogResult.Cancel || ZalriRix.DataAccess.DatabaseConnection.Server == null ) {
					return;
				}

				CompanyList.DefInstance.InitialCompanies.Clear();
				CompanyList.DefInstance.InitialCompanies.AddRange(frm.ValidDatabases);
				CompanyList.DefInstance.ShowDialog(this);
			}

			return;

		}

		if ( treeNode == null ) {
			return;
		}

		if ( treeNode.Name == "opencompany" ) {
			CompanyList.DefInstance.ShowDialog(this);
			return;
		}

		int mnu1, mnu2, mnu3;
		ZalriRix.NumberUtilities.MBNumber.ConvertMenuKeyToLevelValues(treeNode.Name, out mnu1, out mnu2, out mnu3);
		if ( ! ZalriRix.MasterBuilder.Data.DBFunctions.IsValidMenuSelectionForGroup(mnu1, mnu2, mnu3) ) {
			treeNode.Collapse();
			return;
		}

		if ( treeNode.GetNodeCount(false) > 0 ) {
			return;
		}

		Cursor.Current = Cursors.WaitCursor;
		// Lets pending window messages, including the cursor change, be handled before Run_Mnu
		// starts.
		Application.DoEvents();
		Run_Mnu(mnu1, mnu2, mnu3);
	}

	/// <summary>
	/// Dragging is allowed only while bigTab1 is disabled, and only with the left button. The child
	/// check looks at the selected node, which OnTreeMouseDown has already set to the node under
	/// the pointer.
	/// </summary>
	void TV1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {
		if ( bigTab1.Enabled ) {
			return;
		}

		if ( TV1.SelectedNode != null && TV1.SelectedNode.Nodes.Count > 0 ) {
			return;
		}

		var treeNode = (TreeNode) e.Item;
		if ( e.Button == MouseButtons.Left ) {
			// The drag data is CHR165 followed by the node's text, a slash and the node's name,
			// offered as a copy.
			TV1.DoDragDrop(ZalriRix.StringUtilities.MBString.CHR165 + treeNode.Text + "/" + treeNode.Name, DragDropEffects.Copy);
		}
	}

	private void OnTreeDoubleClick(object sender, System.EventArgs e)
	{
		var treeView = (TreeView) sender;
		// Runs whichever node OnTreeMouseDown selected, which is null when the click was on empty
		// space.
		RunOldDoubleClickCode(treeView.SelectedNode);
	}

	private void OnTreeMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
	{
		var treeView = (TreeView) sender;

		// Selects the node under the pointer, or clears the selection when there is none.
		treeView.SelectedNode = treeView.GetNodeAt(e.Location);
		
		if ( treeView.SelectedNode != null )
		{
			// A click within the indent width for the node's level toggles a parent node. For
			// example, with Indent 19 a level-1 node toggles for any X up to 38.
			if ( e.X <= treeView.Indent * (treeView.SelectedNode.Level + 1) && treeView.SelectedNode.Nodes.Count > 0 )
			{
				if ( treeView.SelectedNode.IsExpanded )
				{
					treeView.SelectedNode.Collapse();
				}
				else
				{
					treeView.SelectedNode.Expand();
				}
			}
			SetSelectedNodeImage(treeView.SelectedNode);
		}
	}

	/// <summary>
	/// Changes the image  
	/// </summary>
	private void SetSelectedNodeImage(TreeNode treeNode)
	{
		if ( treeNode.Nodes.Count > 0 )
		{
			if ( treeNode.IsExpanded )
			{
				treeNode.SelectedImageKey = "Open";
				treeNode.ImageKey = "Open";
			}
			else
			{
				treeNode.SelectedImageKey = "Closed";
				treeNode.ImageKey = "Closed";
			}
		}
	}

    private void MenuTreeEnter(object eventSender, System.EventArgs eventArgs)
    {
        // Clearing the desktop focus flag and hiding the tab menus keeps them from staying active
        // while the tree has focus.
        mblnDesktopHasFocus = false;
        HideAllTabMenus();
    }

	private void OnAfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
	{
		var treeView = (TreeView) sender;
		// Selecting the expanded node means number keys in Tree_Key_Prs then pick among its
		// children.
		treeView.SelectedNode = e.Node;
		SetSelectedNodeImage(treeView.SelectedNode);
	}

	private void OnAfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e) {

		var treeView = (TreeView) sender;

		// The previous selection is saved and restored, so collapsing a node updates its icon
		// without moving the selection.
		TreeNode selectedNode = treeView.SelectedNode;
		treeView.SelectedNode = e.Node;
		SetSelectedNodeImage(treeView.SelectedNode);
		treeView.SelectedNode = selectedNode;
	}

	/// <summary>
	/// Keyboard is only used to search within the visible menu item list
	/// </summary>
	private void Tree_Key_Prs(System.Windows.Forms.TreeView visibleMenu, ref int KeyAscii) {
		// Only execute if one of the tree view controls has focus
		if ( ! TV1.Focused && ! myMenu.Focused )
		{
			return;
		}

		string strKeyAscii;
		// The key is consumed by zeroing KeyAscii. A "1" typed while Timer1 is off starts the
		// timer and selects item 1 for now. A key typed while the timer runs is prefixed with "1"
		// when its value is no greater than the number after LstMnu's first character, so "1" then
		// "2" gives 12. Any key other than the starting "1" stops the timer.
		strKeyAscii = Convert.ToChar(KeyAscii).ToString();

		KeyAscii = 0;
		if ( strKeyAscii == "1" && ! Timer1.Enabled )
		{
			Timer1.Enabled = true;
		}
		else
		{
			if ( Timer1.Enabled )
			{
				if ( ZalriRix.StringUtilities.MBString.Str_Num_Val(strKeyAscii) <= ZalriRix.StringUtilities.MBString.Str_Num_Val(LstMnu.ToString().Substring(1)) )
				{
					strKeyAscii = "1" + strKeyAscii;
				}
			}
			Timer1.Enabled = false;
		}


		int intKeyAscii = Convert.ToInt32(strKeyAscii);
		// For an expanded node the number selects a child by 1-based position; a number outside 1
		// to the child count is ignored.
		if ( visibleMenu.SelectedNode.IsExpanded )
		{
			if ( intKeyAscii >= 1 && intKeyAscii <= visibleMenu.SelectedNode.Nodes.Count )
			{
				visibleMenu.SelectedNode = visibleMenu.SelectedNode.Nodes[intKeyAscii - 1];
			}
		}
		else
		{
			// Check top level menu item
			if ( visibleMenu.SelectedNode.Level == 0 )
			{
				// For a collapsed node the number is matched against the value Str_Num_Val reads
				// from the text of each node on the same level. Numbers above the last sibling's
				// value are skipped without searching.
				decimal numLastMenuItem = ZalriRix.StringUtilities.MBString.Str_Num_Val(visibleMenu.Nodes[visibleMenu.Nodes.Count - 1].Text);
				if ( intKeyAscii <= numLastMenuItem )
				{
					foreach ( TreeNode node in visibleMenu.Nodes )
					{
						var numValue = ZalriRix.StringUtilities.MBString.Str_Num_Val(node.Text);
						if ( numValue == intKeyAscii )
						{
							visibleMenu.SelectedNode = node;
							return;
						}
					}
				}
			}
			else
			{
				var numLastMenuItem = ZalriRix.StringUtilities.MBString.Str_Num_Val(visibleMenu.SelectedNode.Parent.Nodes[visibleMenu.SelectedNode.Parent.Nodes.Count - 1].Text);
				if ( intKeyAscii <= numLastMenuItem )
				{
					foreach ( TreeNode node in visibleMenu.SelectedNode.Parent.Nodes )
					{
						var numValue = ZalriRix.StringUtilities.MBString.Str_Num_Val(node.Text);
						if ( numValue == intKeyAscii )
						{
							visibleMenu.SelectedNode = node;
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// This overload lets RunOldDoubleClickCode run a menu item from its three level values alone.
	/// </summary>
	public void Run_Mnu(int Mn1, int Mn2, int Mn3)
	{
		Run_Mnu(Mn1, Mn2, Mn3, string.Empty);
	}
}
