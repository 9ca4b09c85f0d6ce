/*
 * Restores the main menu window from saved settings, either from a reader that yields values one
 * line at a time in a fixed order or from an XML document with named elements, and then lays out
 * the activity-center tab strip, the side menu and the desktop. A clicked tab opens tabMenu1,
 * hovering over an item with an arrow opens tabMenu2 and then tabMenu3, and each level hides the
 * ones below it. The settings panel records each option's value before its first change in the
 * control's Tag, so Cancel can put it back, and both Apply and Cancel then clear the Tags. Desktop
 * edit mode disables navigation, shows the side menu and closes settings for the duration, then
 * restores the earlier layout from menuRestore, restoreSettings and menuTab. CloseCompany closes
 * every other form and returns the window to its not-logged-in state.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;

using Sage.Diagnostics;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Collections;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.BusinessContacts;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.EmailMarketing;
using ZalriRix.MasterBuilder.Forms.Payroll;
using ZalriRix.MasterBuilder.Forms.SalesMarketing;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.RDABase;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.EntitlementInterfaces;
using ZalriRix.LicensingInterfaces;
using ZalriRix.LicensingProxy;
using ZalriRix.MasterBuilder.Forms.Job_Estimating;
using ZalriRix.MasterBuilder.Forms.Job_Costing.Estimation;
using SDataAccess = ZalriRix.MasterBuilder.Data;
using SDB = NorveTor.Database;
using SDebugging = Sage.Diagnostics;
using SWindows = System.Windows;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.BusinessObjects;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder.Forms.AccountsPayable;



namespace ZalriRix.MasterBuilder.Forms.Main
{
	internal partial class MBMainMenu : VbxForm
	{
		#region Settings
		//=================================================== Load/Save Settings =============================================
		private void ParsePreSQLDefaults(GenReader rdr)
		{
			// Get last settings

			WindowState = (System.Windows.Forms.FormWindowState)int.Parse(rdr.ReadLine());
			// Values are consumed strictly in file order: window state, height, width, top, left,
			// two string lines, tab index, hidden keys, big-tab height, splitter distance, one
			// flag per checkTabs entry from index 1, and then the hide-all flag. A missing or
			// non-numeric line makes int.Parse or bool.Parse throw, and nothing in this method
			// catches it.
			this.Height = int.Parse(rdr.ReadLine());
			this.Width = int.Parse(rdr.ReadLine());
			this.Top = int.Parse(rdr.ReadLine());
			this.Left = int.Parse(rdr.ReadLine());

			string cServerName = rdr.ReadLine();  // no longer used
			string cCompany = rdr.ReadLine();

			tabControl1.SelectedIndex = int.Parse(rdr.ReadLine());
			tabControl1.SelectTab(tabControl1.SelectedIndex);

			hiddenKeys = rdr.ReadLine();
			// These three keys are removed before any renumbering, so keys that are later renamed
			// onto the same text are not removed with them.
			hiddenKeys = hiddenKeys.Replace("7-1-0|", "");
			hiddenKeys = hiddenKeys.Replace("7-4-0|", "");
			hiddenKeys = hiddenKeys.Replace("7-5-0|", "");

			// Renumbering runs from low to high so that no key is shifted twice. For example,
			// "7-3-0|7-6-0|" becomes "7-2-0|7-6-0|" and then "7-2-0|7-3-0|". If 7-6-0 were mapped
			// first, its new 7-3-0 would then be moved again to 7-2-0.
			hiddenKeys = hiddenKeys.Replace("7-2-0|", "7-1-0|");
			hiddenKeys = hiddenKeys.Replace("7-3-0|", "7-2-0|");
			hiddenKeys = hiddenKeys.Replace("7-3-1|", "7-2-1|");
			hiddenKeys = hiddenKeys.Replace("7-3-2|", "7-2-2|");

			hiddenKeys = hiddenKeys.Replace("7-6-0|", "7-3-0|");
			hiddenKeys = hiddenKeys.Replace("7-8-0|", "7-4-0|");
			hiddenKeys = hiddenKeys.Replace("7-7-0|", "7-5-0|");
			hiddenKeys = hiddenKeys.Replace("7-9-0|", "7-6-0|");
			
			bigTab1.Height = int.Parse(rdr.ReadLine());
			splitContainer1.SplitterDistance = int.Parse(rdr.ReadLine());
			// In this format, a splitter distance of zero is how a collapsed side menu is stored.
			// The button text is switched so that its first four letters read "Show", which is
			// what btnMenu_Click passes to ManageSystemMenu.
			if (splitContainer1.SplitterDistance == 0)
			{
				splitContainer1.Panel1Collapsed = true;
				btnMenu.Text = "Show &Menu";
			}
			// Activity center tabs
			for (int I = 1; I < this.checkTabs.Length; I++)
			{
				// Starts at 1 because checkTabs[0] is the Home placeholder set up in
				// SetUpSettingCheckboxes, and no flag is stored for it.
				checkTabs[I].Checked = bool.Parse(rdr.ReadLine());
			}
			rdoHideAll.Checked = bool.Parse(rdr.ReadLine());

			// A stored tab height of zero means the tab strip was hidden. Passing isInit as true
			// lets ShowSelectedTabs trust the Checked flags, even though the checkboxes have not
			// yet been made visible.
			if (bigTab1.Height != 0)
			{
				ConfigureTheDesktop(true, true);
			}
			else
			{
				ConfigureTheDesktop(false, true);
			}

			// This format stores no authentication mode, so it is set to 1 here.
			ConnectToServer_AuthenticationMode = 1;
		}

		//This function is a complete REWRIGTING of previous code from File.Open from (text file
		//	to completely XML file)
		private void ParseDefaults(string path)
		{
			// The XElement casts behave differently when an element is missing. An (int) cast on a
			// missing element throws ArgumentNullException, which is not caught here, while a
			// (string) cast simply yields null. A missing MainSettings, ConnectToServerSettings or
			// CompanyListSettings section gives a null element, and the next Element call on it
			// throws.
			XDocument xmlDoc = XDocument.Load(path);

			XElement mainSetting = xmlDoc.Root.Element("MainSettings");

			#region    ":: START MAIN SETTING"
			// Get last settings
			WindowState = (FormWindowState)(int)mainSetting.Element("WindowState");

			this.Height = (int)mainSetting.Element("WindowHeight");
			this.Width = (int)mainSetting.Element("WindowWidth");
			this.Top = (int)mainSetting.Element("WindowTop");
			this.Left = (int)mainSetting.Element("WindowLeft");

			// The position is checked as soon as size and location have been restored. If the
			// window's centre lies in no monitor's working area, the window is moved onto the
			// primary screen in the Normal state.
			if (!IsWindowLocationAcceptable())
			{
				CenterWindowOnPrimaryScreen();
			}

			defaultCompany = (string)mainSetting.Element("LastCompany");

			tabControl1.SelectedIndex = (int)mainSetting.Element("LastActivityCenter");
			tabControl1.SelectTab(tabControl1.SelectedIndex);

			hiddenKeys = (string)mainSetting.Element("MyMenuSettings");

			bigTab1.Height = (int)mainSetting.Element("BigTabHeight");
			splitContainer1.SplitterDistance = (int)mainSetting.Element("SplitterDistance");

			try
			{
				// Only the boolean flags are guarded. A missing element gives bool.Parse a null
				// string, which throws; the exception is logged and every flag after it keeps its
				// current value. For example, if Tab3Visibility is absent, tabs 3 to 9 and
				// HideAllTabs are left unchanged.
				splitContainer1.Panel1Collapsed = bool.Parse((string)mainSetting.Element("HideMenu"));

				// Activity center tabs
				for (int I = 1; I < this.checkTabs.Length; I++)
				{
					checkTabs[I].Checked = bool.Parse((string)mainSetting.Element("Tab" + I.ToString() + "Visibility"));
				}

				rdoHideAll.Checked = bool.Parse((string)mainSetting.Element("HideAllTabs"));
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
			}

			// Unlike the line format, the collapsed state is stored directly, so the button text
			// is derived from the restored flag.
			if (splitContainer1.Panel1Collapsed)
			{
				btnMenu.Text = "Show &Menu";
			}

			if (bigTab1.Height != 0)
			{
				ConfigureTheDesktop(true, true);
			}
			else
			{
				ConfigureTheDesktop(false, true);
			}
			#endregion  //:: END MAIN SETTING


			#region    "::START - ConnectToServerSettings"

			XElement connectServerElement = xmlDoc.Root.Element("ConnectToServerSettings");

			// Missing server or login entries become null, but a missing AuthenticationMode
			// throws.
			ConnectToServer_LastServerName = (string)connectServerElement.Element("LastServerName");
			ConnectToServer_PreviousServer1 = (string)connectServerElement.Element("PreviousServer1");
			ConnectToServer_PreviousServer2 = (string)connectServerElement.Element("PreviousServer2");
			ConnectToServer_PreviousServer3 = (string)connectServerElement.Element("PreviousServer3");
			ConnectToServer_PreviousServer4 = (string)connectServerElement.Element("PreviousServer4");
			ConnectToServer_PreviousServer5 = (string)connectServerElement.Element("PreviousServer5");
			ConnectToServer_AuthenticationMode = (int)connectServerElement.Element("AuthenticationMode");
			ConnectToServer_LastLoginName = (string)connectServerElement.Element("LastLoginName");

			#endregion //"::END - ConnectToServerSettings"

			#region   "::START - CompanyListSettings"
			XElement companyListElement = xmlDoc.Root.Element("CompanyListSettings");

			// Both sizes are (int) casts, so either element being absent throws.
			CompanyList_WindowHeight = (int)companyListElement.Element("WindowHeight");
			CompanyList_WindowWidth = (int)companyListElement.Element("WindowWidth");

			#endregion   "::END - CompanyListSettings"

			xmlDoc = null;

		}

		/// <summary>
		/// Returns true for the first screen that meets all three tests: the top is not above its
		/// working area, the top plus 48 pixels scaled by dpiFactor is above its bottom, and the
		/// window's centre lies inside it. For example, a window at (100,100) with size 800x600 has
		/// its centre at (500,400), and that point must fall inside some screen's working area.
		/// </summary>
		private bool IsWindowLocationAcceptable()
		{
			foreach (var screen in System.Windows.Forms.Screen.AllScreens)
			{
				var bottomThreshold = this.DisplayRectangle.Top + (int)(48 * GlobalConstants.dpiFactor);

				if (this.DisplayRectangle.Top >= screen.WorkingArea.Top // Top of window cannot be located off any monitor.
					&& bottomThreshold < screen.WorkingArea.Bottom // Previously, if Top was still close to the bottom of the monitor, the 
					// application was not able to load. The MBMainMenu is now able 
					// to load even if the Top position is near the bottom of the monitor.
					&& screen.WorkingArea.Contains(new Point(this.Location.X + this.Size.Width / 2, this.Location.Y + this.Size.Height / 2)))
				{
					// Center of window is completely on top of a monitor.
					return true;
				}
			}

			// Default position last used will not work at application start, so the MBMainMenu is centered on primary screen.
			return false;
		}

		/// <summary>
		/// Clamps the size to the primary working area, then centres the window in it. For a
		/// working area at (0,0) of size 1920x1040 and a window of 800x600, Top = 0 + 520 - 300 =
		/// 220 and Left = 0 + 960 - 400 = 560. lastState is set together with WindowState so the
		/// two agree. If no screen reports itself as primary, nothing is changed.
		/// </summary>
		private void CenterWindowOnPrimaryScreen()
		{
			foreach (var screen in System.Windows.Forms.Screen.AllScreens)
			{
				if (screen.Primary)
				{
					if (this.Width > screen.WorkingArea.Width)
						this.Width = screen.WorkingArea.Width;
					if (this.Height > screen.WorkingArea.Height)
						this.Height = screen.WorkingArea.Height;

					//Center window on primary monitor.
					this.Top = screen.WorkingArea.Top + screen.WorkingArea.Height / 2 - this.Height / 2;
					this.Left = screen.WorkingArea.Left + screen.WorkingArea.Width / 2 - this.Width / 2;

					this.WindowState = FormWindowState.Normal;
					lastState = FormWindowState.Normal;
					return;
				}
			}
		}
		#endregion  //Settings


		#region "Close Company"
		private void CloseCompany()
		{
			// The forms are copied into a list first because closing a form removes it from
			// Application.OpenForms, and changing that collection while enumerating it would break
			// the loop. The company list and the main menu itself are kept open.
			List<Form> openForms = new List<Form>();

			foreach (Form f in System.Windows.Forms.Application.OpenForms)
				if (f != null && f.Name != "CompanyList" && f.Name != "MBMainMenu")
					openForms.Add(f);

			for (int i = 0; i < openForms.Count; i++)
			{
				// The cast calls a Close that VbxForm declares with new, instead of Form.Close. If
				// VbxForm overrides Close, both branches run the same code.
				if (openForms[i] is VbxForm)
					((VbxForm)openForms[i]).Close();
				else
					openForms[i].Close();
			}

			// Resets the window to its not-logged-in look: the tab strip shows only the home
			// title, the desktop is emptied, and the tree holds a single "Open Company" node,
			// which is selected.
			myMenu.Nodes.Clear();

			List<string> titles = new List<string>();
			titles.Add("Home & Resources");
			bigTab1.SetTitles(titles);
			Desktop1.ClearAll();

			tsLabelCompany.Text = "You are not logged in to any company";
			tsLabelAccess.Visible = false;
			tsLabelAdministrator.Visible = false;
			lnkCompany.Text = "Open Company";

			TV1.Nodes.Clear();
			TV1.Nodes.Add("opencompany", "Open Company");
			TV1.SelectedNode = TV1.Nodes[0];

			MiddleMan.ClearFieldLibraryCache(true);

			btnDashboard.Enabled = false;
			btnCalendar.Enabled = false;
			btnCalc.Enabled = false;

			// The shared connection is disposed only when a database is open, so calling this with
			// no company open just resets the UI.
			if (DatabaseConnection.singleton.Database != null)
			{
				DatabaseConnection.singleton.Dispose();
			}
		}
		#endregion

		#region "TabMenu Methods"

		// Called when user clicks on non-menu part of Desktop object.
		// (Mouse down after menu is hidden.
		private void Desktop1_OnHideMenus()
		{
			// ignoreMenuHide works as a one-shot flag: a single mouse-down is ignored and the flag
			// is reset, so the next one hides the menus.
			if (!this.ignoreMenuHide)
				HideAllTabMenus();
			else
				this.ignoreMenuHide = false;
		}

		private void Desktop1_OnShortcutClicked(ZalriRix.MasterBuilder.CodePort.Controls.ShortcutClickedEventArgs scea)
		{
			// An external shortcut starts a process with MenuRef as the file name. Win32Exception
			// is caught on its own so the message can name that file; any other exception shows
			// only its own message.
			if (scea.IsExternalApp)
			{
				var startProc = new Process();
				startProc.StartInfo.FileName = scea.MenuRef;
				try
				{
					startProc.Start();
				}
				catch (Win32Exception winErr)
				{
					Sage.Diagnostics.Log.Exception(winErr, "", "");
					MBMessageBox.mbMsgBox("There was an error attempting to open the file '" + scea.MenuRef + ".' " + winErr.Message + ".");
				}
				catch (Exception ex)
				{
					Sage.Diagnostics.Log.Exception(ex, "", "");
					MBMessageBox.mbMsgBox(ex.Message + ".");
				}
			}
			else if (DatabaseConnection.singleton.Database != null)
			{
				// Company-bound shortcuts are ignored while no database is open.
				if (scea.IsQuery)
				{
					RunQuery(scea.MenuRef, scea.SubText, scea.MenuKey, scea.ID);
				}
				else
				{
					RunMenuRef(scea.MenuRef, scea.SubText, scea.ID);
				}
			}
		}

		private void bigTab1_OnTabClicked(BigTabEventArgs tea)
		{
			// Menus are hidden before anything else. The desktop shortcuts are rebuilt for the
			// clicked tab only while a company is open.
			this.HideAllTabMenus();

			// Refreshes shortcut icons on click to reflect current preferences.
			if (DatabaseConnection.singleton.Database != null)
			{
				Desktop1.Populate(tea.Title);
			}
		}

		private void bigTab1_OnTabShowMenu(BigTabEventArgs tea)
		{
			// An empty tab title is treated as a request to hide every menu instead of opening
			// one.
			if (String.IsNullOrEmpty(tea.Title))
			{
				this.HideAllTabMenus();
				return;
			}

			this.ShowTabMenu(tea);
		}

		private void ShowTabMenu(BigTabEventArgs tea)
		{
			// Stops an error from being thrown when launching a screen and exiting the company quickly.
			if (this.isLoading)
				return;

			// The menu opens only while this form is the active form; the two forms are compared
			// by their Text.
			if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
			{
				this.HideSubMenus();
				this.tabMenu1.PopulateNodes(tea.Title, MBMainMenu.TABWIDTH);
				this.tabMenu1.SelectFirstItem();
				// When the side menu is shown, the menu is shifted right by the splitter distance
				// plus 4.
				if (this.splitContainer1.Panel1Collapsed)
					this.tabMenu1.Left = tea.LeftEdge;
				else
					this.tabMenu1.Left = tea.LeftEdge + this.splitContainer1.SplitterDistance + 4;
				this.tabMenu1.Top = this.Desktop1.Top - 2;
				// Moves the menu left one pixel at a time until its right edge fits. For example,
				// with a client width of 1000, Left 900 and Width 200, it stops at Left 800.
				// OffsetLeft then records how far the menu sits from the tab's own left edge.
				while (this.tabMenu1.Left + this.tabMenu1.Width > this.ClientSize.Width)
					this.tabMenu1.Left--;
				this.tabMenu1.OffsetLeft = tea.LeftEdge + this.splitContainer1.SplitterDistance - this.tabMenu1.Left;

				this.tabMenu1.Invalidate();
				this.tabMenu1.Visible = true;
				this.tabMenu1.BringToFront();
			}
		}

		private void tabMenu1_OnHideSubmenu()
		{
			// Hiding a level hides the one below it: tabMenu1 hides tabMenu2, and tabMenu2 hides
			// tabMenu3.
			this.tabMenu2.Visible = false;
		}

		private void tabMenu2_OnHideSubmenu()
		{
			this.tabMenu3.Visible = false;
		}

		private void tabMenu1_VisibleChanged(object sender, EventArgs e)
		{
			// Clears the tab highlight whenever the first-level menu disappears, however it was
			// hidden.
			if (!this.tabMenu1.Visible)
			{
				bigTab1.ClearHighlight();
			}
		}

		// Called when user hovers over first submenu item with an arrow.
		private void tabMenu1_OnShowSubmenu(TabMenuClickEventArgs tea)
		{
			// The licensing entry builds its submenu when it is opened instead of using the node's
			// stored submenu. An empty list opens nothing.
			if (!this.tabMenu1.IsLicensing())
			{
				this.ShowSubMenu(this.tabMenu2, tea.Submenu, tea.RowY);
			}
			else
			{
				var submenu = this.ConfigureLicensingSubmenu();
				if (submenu.Count > 0)
					this.ShowSubMenu(this.tabMenu2, submenu, tea.RowY);
			}
		}

		private void tabMenu2_OnShowSubmenu(TabMenuClickEventArgs tea)
		{
			this.ShowSubMenu(this.tabMenu3, tea.Submenu, tea.RowY);
		}

		// Called when a door is clicked on one of the three tab menus.
		private void OnTabMenuClicked(TabMenuClickEventArgs tea)
		{
			// The command runs first, and only afterwards are all menus closed.
			this.Run_Mnu(tea.MenuNode.Menu1, tea.MenuNode.Menu2, tea.MenuNode.Menu3);
			this.HideAllTabMenus();
		}

		// Shows a submenu and bring it to top. Also hides any previously
		// viewed submenu below this one.
		private void ShowSubMenu(TabMenu subMenu, List<TabMenuNode> nodes, int y)
		{
			subMenu.PopulateNodes(nodes, MBMainMenu.TABWIDTH);
			// A second-level menu opens to the right of tabMenu1, overlapping it by 5 pixels, when
			// it fits; otherwise it opens to the left, overlapping by 10. For example, tabMenu1 at
			// Left 300 with Width 200, a submenu of width 250 and a client width of 700 gives 750,
			// which does not fit, so Left = 300 - 250 + 10 = 60.
			if (subMenu.Name == "tabMenu2")
			{
				if (this.tabMenu1.Left + this.tabMenu1.Width + subMenu.Width < this.ClientSize.Width)
					subMenu.Left = this.tabMenu1.Left + this.tabMenu1.Width - 5;
				else
					subMenu.Left = this.tabMenu1.Left - subMenu.Width + 10;

				subMenu.Top = this.tabMenu1.Top + y;
				subMenu.SetParentHeightAndLocation(this.tabMenu1.Top + this.tabMenu1.Height, this.tabMenu1.Left);
				// Opening a new second level hides any third level left over from the previous
				// item.
				this.tabMenu3.Hide();
			}
			else
			{
				// A third-level menu is placed the same way, but relative to tabMenu2.
				if (this.tabMenu2.Left + this.tabMenu2.Width + subMenu.Width < this.ClientSize.Width)
					subMenu.Left = this.tabMenu2.Left + this.tabMenu2.Width - 5;
				else
					subMenu.Left = this.tabMenu2.Left - subMenu.Width + 10;

				subMenu.Top = this.tabMenu2.Top + y;
				subMenu.SetParentHeightAndLocation(this.tabMenu2.Top + this.tabMenu2.Height, this.tabMenu2.Left);
			}

			subMenu.Invalidate();
			subMenu.Visible = true;
			subMenu.BringToFront();
		}

		private void HideAllTabMenus()
		{
			this.tabMenu1.TurnOff();
			this.bigTab1.ResetMouseFlags();
			this.HideSubMenus();
		}

		private void HideSubMenus()
		{
			this.tabMenu2.TurnOff();
			this.tabMenu3.TurnOff();
		}

		/// <summary>
		/// Menu availability is refreshed first so that the check-out and check-in entries match
		/// the current license state. In a cloud environment the list stays empty, so the caller
		/// shows no submenu.
		/// </summary>
		private List<TabMenuNode> ConfigureLicensingSubmenu()
		{
			var nodes = new List<TabMenuNode>();
			// Update state of visible menu items.
			this.SetLicenseCheckoutCheckinOptions();
			if (!Sage.Cloud.IsSageCloud())
			{
				if (this.mnuCheckOut.Available)
					nodes.Add(new TabMenuNode("Check Out License Use%99-20-0"));
				if (this.mnuCheckIn.Available)
					nodes.Add(new TabMenuNode("Check In License Use%99-20-1"));
				nodes.Add(new TabMenuNode("Change License Server%99-20-2"));
			}
			return nodes;
		}
		#endregion //"TabMenu Methods"

		#region "Settings Methods"
		private void rdoShowSelected_CheckedChanged(object sender, EventArgs e)
		{
			// The tab checkboxes can be edited only while "show selected" is chosen.
			for (int i = 1; i < this.checkTabs.Length; i++)
			{
				this.checkTabs[i].Enabled = this.rdoShowSelected.Checked;
			}

			// Update rdoHideAll tag before enabling or disabling activity center buttons.
			// (Don't do this when canceling out of settings.)
			if (!this.isSettingsCancel && this.rdoHideAll.Tag == null)
				this.rdoHideAll.Tag = !this.rdoHideAll.Checked;
		}

		private void btnApply_Click(object sender, EventArgs e)
		{
			// The auto-launch flag needs a database, so it is saved only while a company is open.
			if (DatabaseConnection.singleton.Database != null)
			{
				this.SaveAutoLaunch();
			}

			// Tags are cleared so that the next settings session records fresh values before
			// change.
			this.ClearCheckTabs();

			// Restore hidden menu.
			if (this.restoreSettings)
				this.ReHideMenu();

			// Applies changes.
			this.ConfigureTheDesktop(this.rdoShowSelected.Checked, false);
			this.btnMenu.Enabled = rdoShowSelected.Checked;
			this.ResetMenuTree();

			Desktop1.Refresh();
		}


		private void SaveAutoLaunch()
		{
			// Set unique number for key.
			string keyValue = "DSHBRDLOAD" + GlobalConstants.CurUsr;
			// The key is built from a fixed prefix and the current user number, then passed
			// through Str_Pad_Wrd with a length of 150. The same padded value is written to dtanme
			// and used as the constraint for the row to update.
			keyValue = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(keyValue, 150, false);

			var recordDataInfoList = new List<RecordDataInfo>();
			recordDataInfoList.Add(new RecordDataInfo("dtanme", keyValue));
			// The flag is stored as text, either "True" or "False", as produced by bool.ToString.
			recordDataInfoList.Add(new RecordDataInfo("dtalin", this.chkAutoLaunch.Checked.ToString()));

			var constraintsCol = new Dictionary<string, string>();
			constraintsCol.Add("dtanme", keyValue);

			using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction trans = conn.BeginTransaction())
					{
						// If IsUpdatedRecord throws a SQLException, Commit is never reached, and
						// the error is logged and shown. Other exception types are not caught
						// here.
						MiddleMan.IsUpdatedRecord(trans, "MscTbl", recordDataInfoList, constraintsCol);
						trans.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException sqlErr)
				{
					Sage.Diagnostics.Log.Exception(sqlErr, "", "");
					MessageStrings.ShowSQLErrorMessage(sqlErr.Message);
				}
			}
		}

		private void ConfigureTheDesktop(bool isShowTab, bool isInit)
		{
			// With tabs shown, the classic menu strip is hidden. Without tabs, the home tab is
			// selected, the top panel collapses to zero height, the tab control fills the whole
			// split panel, and the menu strip is shown.
			if (isShowTab)
			{
				this.ShowSelectedTabs(isInit);
				menuStrip1.Visible = false;
			}
			else
			{
				this.bigTab1.SelectHomeTab();
				this.SetTopPanelHeight(0);
				this.tabControl1.Top = 0;
				this.tabControl1.Height = this.splitContainer1.Height;
				menuStrip1.Visible = true;

				// In a hosted environment, two menu strip items are hidden in the no-tab layout.
				if (Initialization.IsHosted())
				{
					this.resourcesToolStripMenuItem.Visible = false;
					this.productEnhancementProgramToolStripMenuItem.Visible = false;
				}
			}
		}

		// Re-hides menu after return from Settings.
		private void ReHideMenu()
		{
			// Clearing restoreSettings makes the re-hide happen once per settings session.
			this.splitContainer1.Panel1Collapsed = true;
			this.restoreSettings = false;
		}

		private void ShowSelectedTabs(bool isInit)
		{
			// With "hide all" checked, the layout is left exactly as it is.
			if (this.rdoHideAll.Checked)
				return;

			this.SetTopPanelHeight(MBMainMenu.TABHEIGHT);
			this.tabControl1.Top = MBMainMenu.TABHEIGHT;
			this.tabControl1.Height = this.splitContainer1.Height - MBMainMenu.TABHEIGHT;

			bool[] boolTabs = new bool[checkTabs.Length];

			// Home tab is automatically shown.
			boolTabs[0] = true;

			for (int i = 1; i < checkTabs.Length; ++i)
			{
				// Index 0 is always visible. For the others, a tab is shown only if it is checked
				// and its checkbox is visible. isInit bypasses the visibility test, because at
				// startup PopulateSettingsOptions has not yet made any checkbox visible.
				boolTabs[i] = (this.checkTabs[i].Visible || isInit) && this.checkTabs[i].Checked;
			}

			this.bigTab1.SetVisibleTabs(boolTabs);
		}

		private void SetTopPanelHeight(int height)
		{
			// The logo panel is always 8 pixels taller than the tab strip, so a height of 0 still
			// leaves it 8 pixels tall.
			this.pnlLogo.Height = height + 8;
			this.bigTab1.Height = height;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Values must be restored from the Tags before ClearCheckTabs empties them; in the
			// other order the recorded values would be lost.
			this.ResetCheckableOptions();
			this.ClearCheckTabs();

			// Restore hidden menu.
			if (this.restoreSettings)
				this.ReHideMenu();

			// Cancels the changes.
			this.ResetMenuTree();
		}

		private void ResetCheckableOptions()
		{
			// isSettingsCancel stays set while the values are restored, so the CheckedChanged
			// handler does not record new Tags. Only direct children of pnlSettings are visited,
			// and controls whose Tag is null keep their current value.
			this.isSettingsCancel = true;
			foreach (Control c in this.pnlSettings.Controls)
			{
				if (c is RadioButton)
				{
					RadioButton r = (RadioButton)c;
					if (r.Tag != null)
						r.Checked = (bool)r.Tag;
				}
				else if (c is CheckBox)
				{
					CheckBox b = (CheckBox)c;
					if (b.Tag != null)
						b.Checked = (bool)b.Tag;
				}
			}
			this.isSettingsCancel = false;
		}

		private void ClearCheckTabs()
		{
			foreach (Control c in this.pnlSettings.Controls)
			{
				c.Tag = null;
			}
		}

		private void ResetMenuTree()
		{
			this.pnlSettings.Visible = false;
			this.tabControl1.Visible = true;
			// Puts the side menu back to the collapsed state that ShowDesktopSettings recorded in
			// isMenuHidden.
			this.splitContainer1.Panel1Collapsed = this.isMenuHidden;
			this.btnMenu.Enabled = true;
			this.btnSettings.Enabled = true;
			this.restoreSettings = false;
		}
		#endregion

		#region "System Menu"
		private void btnMenu_Click(object sender, EventArgs e)
		{
			this.HideAllTabMenus();
			// The first four characters of the button text choose the action: "Show &Menu" gives
			// "Show" and "Hide &Menu" gives "Hide".
			this.ManageSystemMenu(this.btnMenu.Text.Substring(0, 4));
		}

		private void ManageSystemMenu(string action)
		{
			// An empty action does nothing, which is how ManageDesktopConfig leaves the menu alone
			// when nothing needs restoring. Any other text apart from "show" (in any case) hides
			// the menu.
			if (action == String.Empty)
				return;

			if (action.ToLower() == "show")
			{
				this.isMenuHidden = false;
				this.tabControl1.Visible = true;
				this.splitContainer1.Panel1Collapsed = false;
				this.splitContainer1.Enabled = true;
				this.Desktop1.TabLeft = 0;
				this.btnMenu.Text = "Hide &Menu";
			}
			else
			{
				this.isMenuHidden = true;
				this.tabControl1.Visible = false;
				this.splitContainer1.Panel1Collapsed = true;
				this.Desktop1.TabLeft = this.bigTab1.Left;
				this.btnMenu.Text = "Show &Menu";
			}
			this.Desktop1.Invalidate();
		}

		private void btnSettings_Click(object sender, EventArgs e)
		{
			this.HideAllTabMenus();
			this.ShowDesktopSettings();
		}

		private void ShowDesktopSettings()
		{
			// The current collapse state is saved before the side panel is forced open, so
			// ResetMenuTree can restore it. The settings panel takes the tab control's size,
			// location and anchor, covering its place.
			isMenuHidden = this.splitContainer1.Panel1Collapsed;
			this.tabControl1.Visible = false;
			this.pnlSettings.Size = this.tabControl1.Size;
			this.pnlSettings.Location = this.tabControl1.Location;
			this.pnlSettings.Anchor = this.tabControl1.Anchor;
			this.pnlSettings.Visible = true;
			this.splitContainer1.Panel1Collapsed = false;

			// If the splitter is narrower than the logo, it is widened, and restoreSettings makes
			// Apply or Cancel collapse it again.
			if (this.splitContainer1.SplitterDistance < MBMainMenu.LOGOWIDTH)
			{
				this.restoreSettings = true;
				this.splitContainer1.SplitterDistance = MBMainMenu.LOGOWIDTH;
			}
			this.btnMenu.Enabled = false;
			this.btnSettings.Enabled = false;
			this.PopulateSettingsOptions();

			// The tab-visibility radio buttons are offered only while a company is open.
			if (DatabaseConnection.singleton.Database == null)
			{
				rdoHideAll.Visible = false;
				rdoShowSelected.Visible = false;
			}
			else
			{
				rdoHideAll.Visible = true;
				rdoShowSelected.Visible = true;
			}
		}

		private void PopulateSettingsOptions()
		{
			List<string> titles = this.bigTab1.GetTabTitles();

			for (int i = 0; i < titles.Count; i++)
			{
				// Checkbox i is given the title of tab i, with "&" replaced so it is not read as a
				// mnemonic; for example, "Home & Resources" shows as "Home and Resources".
				// Checkboxes with no matching tab are hidden.
				checkTabs[i].Text = titles[i].Replace("&", "and");
				checkTabs[i].Visible = true;
			}

			for (int i = titles.Count; i < checkTabs.Length; i++)
			{
				checkTabs[i].Visible = false;
			}

			// Enable or disable options.
			this.rdoHideAll.Enabled = btnMenu.Text.StartsWith("Hide");

			// Check Hide All Tabs if tabs are already hidden.
			if (this.bigTab1.Height == 0)
				this.rdoHideAll.Checked = true;
		}
		#endregion

		#region "Extras"
		private void btnDashboard_Click(object sender, EventArgs e)
		{
			this.HideAllTabMenus();
			this.DisplayTheDashboard();
		}

		private void DisplayTheDashboard()
		{
			string dashLaunch = null;

			if (DatabaseConnection.singleton.Database == null)
			{
				MBMessageBox.mbMsgBox("You need to open a company before the Dashboard can be displayed.");
			}
			else
			{
				// Supervisors always get the dashboard. Other users get it when the stored
				// dashboard setting contains "Executive" and the group check returns a non-zero
				// result. Failing that, they get the alert list if they have alerts routed to the
				// dashboard, and otherwise a no-access message.
				if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
				{
					FormManager.Frm_Shw_Frm(MyDashboard.DefInstance, 0);
				}
				else
				{
					using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
					{
						dashLaunch = MiddleMan.GetField(conn, "dbprps", "dshbrd", "", "cmpnme");

						if (dashLaunch.IndexOf("Executive") >= 0
							&& SDataAccess.DBFunctions.Dbs_Vfy_Grp(conn, 0, 0, 0, true) != 0)
						{
							FormManager.Frm_Shw_Frm(MyDashboard.DefInstance, 0);
						}
						else if (ZalriRix.ReportManager.ProgramAlertManager.UserHasProgramAlertsToDashboard(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.CurUsr))
						{
							AlertNotices.DefInstance._UnreadAlertsOnly = false;
							AlertNotices.DefInstance.PopulateAlertList();
							AlertNotices.DefInstance.ShowLaunchAtLogonMenu(conn);
							FormManager.Frm_Shw_Frm(AlertNotices.DefInstance, 0);
						}
						else
						{
							MBMessageBox.mbMsgBox("You have not been granted access rights to view the Dashboard.");
						}
					}
				}
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			this.HideAllTabMenus();
			using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(this.HelpContextID);
			}
		}

		private void btnCalendar_Click(object sender, EventArgs e)
		{
			this.HideAllTabMenus();
			FormManager.Frm_Shw_Frm(Calendar.DefInstance, 1);
		}

		private void btnCalc_Click(object sender, EventArgs e)
		{
			this.HideAllTabMenus();
			FormManager.Frm_Shw_Frm(Calculator.DefInstance, 1);
		}

		private void Timer1_Tick(object sender, EventArgs e)
		{
			// The timer turns itself off on its first tick, so it fires only once each time it is
			// enabled.
			this.Timer1.Enabled = false;
		}
		#endregion

		private void lnkCompany_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{

			// With no server connected, the connect dialog runs first. Cancelling it, or closing
			// it without a server set, ends the click. Otherwise the company list's starting
			// entries are replaced with the databases the dialog found.
			if (DatabaseConnection.Server == null)
			{
				using (var connectToServer = new ConnectToServer())
				{
					if (connectToServer.ShowDialog(this) == DialogResult.Cancel ||
						DatabaseConnection.Server == null)
					{
						return;
					}


					// Populate initial companies.
					CompanyList.DefInstance.InitialCompanies.Clear();
					CompanyList.DefInstance.InitialCompanies.AddRange(connectToServer.ValidDatabases);
				}
			}
			this.HideAllTabMenus();
			CompanyList.DefInstance.ShowDialog(this);

			CompanyList.DefInstance.Refresh();
		}

		#region Events

		private void Desktop1_OnSetEditMode(EditModeEventArgs ema)
		{
			// While editing, the tab strip and every option button are disabled, so the user
			// cannot move away from the desktop in the middle of an edit.
			if (ema.IsEdit)
				bigTab1.Enabled = false;
			else
				bigTab1.Enabled = true;
			this.ManageOptionButtons(bigTab1.Enabled);
			this.ManageDesktopConfig(ema.IsEdit);

		}

		// Cleans desktop view while editing
		private void ManageDesktopConfig(bool isEdit)
		{
			// Entering edit mode remembers the current tab. If the side menu is hidden (the button
			// reads "Show"), it is shown and "hide" is recorded so that leaving edit mode hides it
			// again; otherwise menuRestore stays empty and leaving does nothing to the menu. An
			// open settings panel is closed, and the flag set here reopens it when editing ends.
			if (isEdit)
			{
				this.menuRestore = String.Empty;
				this.restoreSettings = false;
				this.menuTab = this.tabControl1.SelectedIndex;

				// Hide menu if visible.
				if (this.btnMenu.Text.StartsWith("Show"))
				{
					this.menuRestore = "hide";
					this.ManageSystemMenu("show");
				}

				// Restore tab configuration is coming from Settings.
				// Show Home tab. (Note: Settings go away and return to previous desktop, so can't save menu tab.)
				if (this.pnlSettings.Visible)
				{
					this.ResetMenuTree();
					this.restoreSettings = true;
				}
				if (this.myMenu.Visible)
				{
					this.tabControl1.SelectedIndex = 0;
				}
			}
			else
			{
				// Restore menu.
				this.ManageSystemMenu(this.menuRestore);
				// Reopening settings replaces the tab restore, because the settings panel covers
				// the tab control.
				if (this.restoreSettings)
				{
					this.ShowDesktopSettings();
				}
				else
				{
					this.tabControl1.SelectedIndex = this.menuTab;
				}
			}
		}

		// Prevents involuntary navigation while editing.
		private void ManageOptionButtons(bool enabled)
		{
			this.btnMessages.Enabled = enabled;
			this.btnMenu.Enabled = enabled;
			this.btnSettings.Enabled = enabled;
			this.btnDashboard.Enabled = enabled;
			this.btnHelp.Enabled = enabled;
			this.btnCalendar.Enabled = enabled;
			this.btnCalc.Enabled = enabled;
			this.lnkLicenseServer.Enabled = enabled;
			this.lnkCompany.Enabled = enabled;
		}
		#endregion //"Events"
		private void SetUpSettingCheckboxes()
		{
			// Index 0 gets a standalone CheckBox that is never placed on the form, so every loop
			// over checkTabs starts at 1. The array must hold at least ten entries.
			checkTabs[0] = new CheckBox(); // No option to have Home Menu Hidden Inside Setting.
			checkTabs[1] = chkTab1;
			checkTabs[2] = chkTab2;
			checkTabs[3] = chkTab3;
			checkTabs[4] = chkTab4;
			checkTabs[5] = chkTab5;
			checkTabs[6] = chkTab6;
			checkTabs[7] = chkTab7;
			checkTabs[8] = chkTab8;
			checkTabs[9] = chkTab9;
		}
		private void mnuResourceOptionClick(object sender, EventArgs e)
		{
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			// The item's Tag holds a menu key. It is split into three level values, and only the
			// second and third are passed to RunResource.
			string menuKey = item.Tag.ToString();

			if (String.IsNullOrEmpty(menuKey))
				return;

			int iGM;
			int iRM;
			int iFunction;
			MBNumber.ConvertMenuKeyToLevelValues(menuKey, out iGM, out iRM, out iFunction);
			RunResource(iRM, iFunction);
		}

		private void pnlLogo_MouseEnter(object sender, EventArgs e)
		{
			//  Hide tabmenu when mouse enter to logo panel PVX#29085
			this.HideAllTabMenus();
		}

		private void StoreOriginalMyMenuTree()
		{
			// Result of this nested loop is that first time this function is called, originalMyMenu
			// contains an exact copy of myMenu. Because customizeMyMenu manipulates the visiblity of
			// nodes when user adds or removed, the original set is preserved here.
			for (var i = 0; i < this.myMenu.Nodes.Count; ++i)
				this.CloneMenuTreeNode(this.myMenu.Nodes[i], this.originalMyMenu);
		}

		private void btnCustomize_Click(object sender, EventArgs e)
		{
			using (CustomMyMenu customMyMenu = new CustomMyMenu())
			{
				// The dialog works on the preserved original tree and the current hidden keys. The
				// menu is rebuilt only when the dialog reports a save.
				customMyMenu.SetNodes(originalMyMenu.Nodes, this.hiddenKeys);
				customMyMenu.ShowDialog(this);

				if (customMyMenu.IsSave)
					this.RebuildMyMenu(customMyMenu.GetHiddenNodeKeys());
			}
		}
	}
}
