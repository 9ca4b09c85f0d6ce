using System.Linq;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	partial class MBMainMenu : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region Vb2Cs Class State Remainder

		public string defaultCompany = string.Empty;
		public string connection = string.Empty;
		ZalriRix.MasterBuilder.DesktopManagement.TabMenuManager menuMan = new ZalriRix.MasterBuilder.DesktopManagement.TabMenuManager();
		string menuRestore = string.Empty;
		int menuTab = -1;
		System.Windows.Forms.TreeView originalMyMenu = new System.Windows.Forms.TreeView();

public static MBMainMenu DefInstance {
			get {
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new MBMainMenu();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set {
				m_vb6FormDefInstance = value;
			}
		}

		string hiddenKeys = string.Empty;

		private void RebuildMyMenu(string keys)
		{
			hiddenKeys = keys;
			myMenu.Nodes.Clear();
			for (int i = 0; i < originalMyMenu.Nodes.Count; i++)
			{
				if (!hiddenKeys.Contains("|" + originalMyMenu.Nodes[i].Name + "|"))
				{
					var l2 = CloneMenuTreeNode(originalMyMenu.Nodes[i], myMenu);
					HideChildren(l2);
				}
			}
		}

		private void HideChildren(System.Windows.Forms.TreeNode parentNode)
		{
			for (int childIndex = parentNode.Nodes.Count - 1; childIndex >= 0; --childIndex)
			{
				if (hiddenKeys.Contains("|" + parentNode.Nodes[childIndex].Name + "|"))
				{
					parentNode.Nodes[childIndex].Remove();
				}
				else
				{
					HideChildren(parentNode.Nodes[childIndex]);
				}
			}
		}

		private System.Windows.Forms.TreeNode CloneMenuTreeNode(System.Windows.Forms.TreeNode nodeToClone, System.Windows.Forms.TreeView treeViewToCloneInto)
		{
			var newNode = treeViewToCloneInto.Nodes.Add(nodeToClone.Name, "");

			newNode.NodeFont = new System.Drawing.Font(myMenu.Font.Name, myMenu.Font.Size, System.Drawing.FontStyle.Bold);

			newNode.Text = nodeToClone.Text;

			newNode.ImageKey = "Closed";
			newNode.SelectedImageKey = "Closed";

			newNode.Tag = nodeToClone.Tag;

			for (int nodeIndex = 0; nodeIndex < nodeToClone.GetNodeCount(false); nodeIndex++)
			{
				var cn = (System.Windows.Forms.TreeNode)nodeToClone.Nodes[nodeIndex].Clone();
				newNode.Nodes.Add(cn);
			}

			return newNode;
		}

		private void TV1_VisibleChanged(object sender, System.EventArgs e)
		{
			if (TV1.Nodes.Count > 0 && TV1.Visible)
			{
				TV1.Select();
				TV1.SelectedNode = TV1.Nodes[0];
			}
		}

		private void myMenu_VisibleChanged(object sender, System.EventArgs e)
		{
			if (myMenu.Nodes.Count > 0 && myMenu.Visible)
			{
				myMenu.Select();
				myMenu.SelectedNode = myMenu.Nodes[0];
			}
		}

		internal void CreateShortcut(string menuRef, string title, string tabTitle, string subtitle)
		{
			(this as ZalriRix.MasterBuilder.Forms.Main.MBMainMenu).CreateShortcut(menuRef, title, tabTitle, subtitle, string.Empty);
		}
		internal void CreateShortcut(string menuRef, string title, string tabTitle, string subtitle, string menuKey)
		{
			Desktop1.CreateShortcut(menuRef, title, tabTitle, subtitle, menuKey);
			Desktop1.RefreshAll();
		}

		internal System.Collections.Generic.List<string> GetTabTitles()
		{
			return bigTab1.GetTabTitles();
		}

		private void tabControl1_Selecting(object sender, System.Windows.Forms.TabControlCancelEventArgs e)
		{
			if (!bigTab1.Enabled)
				tabControl1.SelectedIndex = 0;
		}

		private void MBMainMenu_LocationChanged(object sender, System.EventArgs e)
		{
			if (IsChangingFromMaximizedToNormal)
			{
				IsChangingFromMaximizedToNormal = false;
				if (!IsWindowLocationAcceptable())
					CenterWindowOnPrimaryScreen();
			}

			PreserveCurrentScreenSizeAndLocation();
		}

		private void MBMainMenu_SizeChanged(object sender, System.EventArgs e)
		{
			PreserveCurrentScreenSizeAndLocation();
		}

		private void PreserveCurrentScreenSizeAndLocation()
		{
			if (WindowState == System.Windows.Forms.FormWindowState.Normal)
			{
				preMinOrMaxHeight = Height;
				preMinOrMaxWidth = Width;
				preMinOrMaxTop = Top;
				preMinOrMaxLeft = Left;
			}
		}

		private void OnSettingsCheckChanged(object sender, System.EventArgs e)
		{
			if (isSettingsCancel)
				return;

			var cb = (System.Windows.Forms.CheckBox)sender;
			if (cb.Tag == null)
				cb.Tag = !cb.Checked;
		}

		private void rdoHideAll_CheckedChanged(object sender, System.EventArgs e)
		{
			if (isSettingsCancel)
				return;

			if (rdoHideAll.Tag == null)
				rdoHideAll.Tag = !rdoHideAll.Checked;
		}

		internal void RefreshUI()
		{
			if (string.IsNullOrEmpty(ZalriRix.MasterBuilder.GlobalConstants.CurUsr))
				return;

			using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Fill_MenuOutline(conn, false);
			}

			Desktop1.LoadProcessMaps(ZalriRix.MasterBuilder.GlobalConstants.CurUsr, menuMan.GetTitles(), false);
			bigTab1.SelectHomeTab();
			bigTab1.Refresh();
		}

		private void mnuChangeServerOnly_Click(object sender, System.EventArgs e)
		{
			ChangeLicenseServer();
		}

		private void chkAutoLaunch_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ZalriRix.DataAccess.DatabaseConnection.singleton.Database == null)
			{
				isDashboardOverride = true;
				return;
			}

			SaveAutoLaunch();
		}

		private void splitContainer1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			// Make sure all tabs are redrawn
			if (!splitContainer1.Panel1Collapsed)
				tabControl1.Refresh();
		}

		private void pnlButtons_MouseEnter(object sender, System.EventArgs e)
		{
			HideAllTabMenus();
		}

		private void myMenu_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}
		#endregion

		#region Vb2Cs Class Method Remainder
		void OnHideAllMenusFired()
		{
			HideAllTabMenus();
		}

		private void Desktop1_MouseEnter(object sender, System.EventArgs e)
		{
			if (!tabMenu1.Visible)
			{
				bigTab1.ClearHighlight();
			}
		}

		private void MBMainMenu_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			Desktop1.Close(ZalriRix.MasterBuilder.GlobalConstants.CurUsr);
		}

		private void UpdateDesktopShortCutUserMaps(string loginName)
		{
			var mapsToBeRemovedMenuRefs = new System.Collections.Generic.List<ZalriRix.MasterBuilder.DesktopManagement.ShortCut>
			{
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-1-0", "Create New|Company"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-4-0", "Rebuild|Indexes"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-5-0", "Update|Databases"),
			};

			var mapsToBeMovedMenuRefsFrom = new System.Collections.Generic.List<ZalriRix.MasterBuilder.DesktopManagement.ShortCut>
			{
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("4-7-1", "Add/Edit |Issuer |Accounts"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("4-7-2", "Add/Edit |Credit Cards"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("4-7-3", "Enter Credit |Card Receipts"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("4-7-4", "Enter |Recurring |Charges"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("4-7-5", "Reconcile |Credit Card |Statements"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-2-0", "Company|Information"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-3-1", "Security|Groups"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-3-2", "User List"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-6-0", "Repair|Database"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-7-0", "Scheduled|Reports|Manager"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-8-0", "Contact|Manager"),
				new ZalriRix.MasterBuilder.DesktopManagement.ShortCut("7-9-0", "Alerts Manager"),
			};

			var menuRefFromTo = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "7-2-0", "7-1-0" },
				{ "7-3-1", "7-2-1" },
				{ "7-3-2", "7-2-2" },
				{ "7-6-0", "7-3-0" },
				{ "7-8-0", "7-4-0" },
				{ "7-7-0", "7-5-0" },
				{ "7-9-0", "7-6-0" },
			};

			var menuRefFromToText = new System.Collections.Generic.Dictionary<string, string>
			{
				{ "4-7-1", "Card Issuer |Accounts" },
				{ "4-7-2", "Credit Cards" },
				{ "4-7-3", "Credit Card|Receipts" },
				{ "4-7-4", "Recurring |Credit Card |Charges" },
				{ "4-7-5", "Reconcile |Credit Card |Accounts" },
			};

			var mapFileNames = new System.Collections.Generic.List<string>();

			try
			{
				var dir = new System.IO.DirectoryInfo(ZalriRix.PathUtilities.PathHelper.UserMapsFolderSQL(loginName));
				var files = dir.GetFiles("*.map", System.IO.SearchOption.AllDirectories);

				foreach (var file in files)
				{
					mapFileNames.Add(file.FullName);
				}

				foreach (var mapFileName in mapFileNames)
				{
					bool mapChanged = false;
					var lineProcessMapContents = new System.Text.StringBuilder();

					string strLineProcessMap = string.Empty;
					using (var streamReaderFromFunctionKeyMap = new ZalriRix.MasterBuilder.IO.GenReader(mapFileName))
					{
						while ((strLineProcessMap = streamReaderFromFunctionKeyMap.ReadLine()) != null)
						{
							if (strLineProcessMap == "[shortcut]")
							{
								var header = strLineProcessMap;
								string menuRef = string.Empty;
								string tabTitle = string.Empty;
								string formTitle = string.Empty;
								string subTitle = string.Empty;
								string menuKey = string.Empty;
								string orginalText = string.Empty;

								strLineProcessMap = streamReaderFromFunctionKeyMap.ReadLine();
								if (strLineProcessMap != null)
									menuRef = strLineProcessMap; // Shortcut menuRef
								strLineProcessMap = streamReaderFromFunctionKeyMap.ReadLine();
								if (strLineProcessMap != null)
									tabTitle = strLineProcessMap; // Shortcut tabTitle
								strLineProcessMap = streamReaderFromFunctionKeyMap.ReadLine();
								if (strLineProcessMap != null)
									formTitle = strLineProcessMap; // Shortcut formTitle
								strLineProcessMap = streamReaderFromFunctionKeyMap.ReadLine();
								if (strLineProcessMap != null)
									subTitle = strLineProcessMap; // Shortcut subtitle
								strLineProcessMap = streamReaderFromFunctionKeyMap.ReadLine();
								if (strLineProcessMap != null)
									menuKey = strLineProcessMap; // shortcut menuKey
								strLineProcessMap = streamReaderFromFunctionKeyMap.ReadLine();
								if (strLineProcessMap != null)
									orginalText = strLineProcessMap; // shortcut origianlMenuTitleText

								var removeShortCuts = mapsToBeRemovedMenuRefs.Where((shortCutRemove) => shortCutRemove.MenuRef == menuRef && shortCutRemove.OriginalText == orginalText);
								if (removeShortCuts.Count() == 0)
								{
									var shortCutsRename = mapsToBeMovedMenuRefsFrom.Where((shortCutReName) => shortCutReName.MenuRef == menuRef && shortCutReName.OriginalText == orginalText);
									if (shortCutsRename.Count() > 0)
									{
										foreach (var shortCutReName in shortCutsRename)
										{
											var menuRefFrom = shortCutReName.MenuRef;
											var menuRefTo = string.Empty;

											if (menuRefFromTo.TryGetValue(menuRefFrom, out menuRefTo))
											{
												mapChanged = true;
												lineProcessMapContents.AppendLine(header);
												lineProcessMapContents.AppendLine(menuRefTo);
												lineProcessMapContents.AppendLine(tabTitle);
												lineProcessMapContents.AppendLine(formTitle);
												lineProcessMapContents.AppendLine(subTitle);
												lineProcessMapContents.AppendLine(menuKey);
												lineProcessMapContents.AppendLine(orginalText);
											}

											var tabTitleText = string.Empty;
											if (menuRefFromToText.TryGetValue(menuRefFrom, out tabTitleText))
											{
												mapChanged = true;
												lineProcessMapContents.AppendLine(header);
												lineProcessMapContents.AppendLine(menuRef);
												lineProcessMapContents.AppendLine(tabTitleText);
												lineProcessMapContents.AppendLine(formTitle);
												lineProcessMapContents.AppendLine(subTitle);
												lineProcessMapContents.AppendLine(tabTitleText);
												lineProcessMapContents.AppendLine(tabTitleText);
											}
											break;
										}
									}
									else
									{
										lineProcessMapContents.AppendLine(header);
										lineProcessMapContents.AppendLine(menuRef);
										lineProcessMapContents.AppendLine(tabTitle);
										lineProcessMapContents.AppendLine(formTitle);
										lineProcessMapContents.AppendLine(subTitle);
										lineProcessMapContents.AppendLine(menuKey);
										lineProcessMapContents.AppendLine(orginalText);
									}
								}
								else
								{
									mapChanged = true;
								}
							}
							else
							{
								lineProcessMapContents.AppendLine(strLineProcessMap);
							}
						}
					}

					if (mapChanged == true)
					{
						using (var streamWriterFromFunctionKeyMap = new ZalriRix.MasterBuilder.IO.GenWriter(mapFileName))
						{
							var contents = lineProcessMapContents.ToString();
							contents = contents.Replace("\r\n", "\r");
							while (contents.Length > 0)
							{
								var sTestPath = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref contents, "\r");
								streamWriterFromFunctionKeyMap.WriteLine(sTestPath);
							}
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
			}
		}

		private void SetupDatabaseAdminLink()
		{
			lnkDatabaseAdmin.Visible = false;
			if (ZalriRix.DataAccess.DatabaseConnection.Server.IsCurrentUserSysAdmin())
			{
				if (ZalriRix.DataAccess.DatabaseConnection.Server.IsServerLocal())
					lnkDatabaseAdmin.Text = "Start Database Administration";
				else
					lnkDatabaseAdmin.Text = string.Format("Open Remote Desktop for {0}", ZalriRix.DataAccess.DatabaseConnection.Server.ServerName);

				lnkDatabaseAdmin.Visible = true;
			}
			return;
		}

		private void lnkDatabaseAdmin_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (ZalriRix.DataAccess.DatabaseConnection.Server.IsCurrentUserSysAdmin())
				{
					if (ZalriRix.DataAccess.DatabaseConnection.Server.IsServerLocal())
					{
						try
						{
							System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
							startInfo.FileName = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), "Contoso\\Sage 100 Contractor SQL\\Sage.100.Contractor.DatabaseAdministration.exe");
							startInfo.WorkingDirectory = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), "Contoso\\Sage 100 Contractor SQL");
							System.Diagnostics.Process.Start(startInfo);
						}
						catch (System.ComponentModel.Win32Exception ex)
						{
							Sage.Diagnostics.Log.Exception(ex, "", "");
							// USER CANCELLED means we have nothing to do
							if (ex.NativeErrorCode != 1223)
							{
								Diagnostic.Log.LogException(ex);
							}
						}
						catch (System.Exception ex)
						{
							Sage.Diagnostics.Log.Exception(ex, "", "");
							Diagnostic.Log.LogException(ex);
						}
					}
					else
					{
						try
						{
							System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();
							startInfo.FileName = "mstsc.exe";
							startInfo.Arguments = string.Format("/v:\"{0}\" /f", ZalriRix.DataAccess.DatabaseConnection.Server.ServerName);
							System.Diagnostics.Process.Start(startInfo);
						}
						catch (System.ComponentModel.Win32Exception ex)
						{
							Sage.Diagnostics.Log.Exception(ex, "", "");
							// USER CANCELLED means we have nothing to do
							if (ex.NativeErrorCode != 1223)
							{
								Diagnostic.Log.LogException(ex);
							}
						}
						catch (System.Exception ex)
						{
							Sage.Diagnostics.Log.Exception(ex, "", "");
							Diagnostic.Log.LogException(ex);
						}
					}
				}
			}
			catch (System.Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				Diagnostic.Log.LogException(ex);
			}
		}

		private void SpaceWarning_BalloonTipClicked(object sender, System.EventArgs e)
		{
			using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp((int)ZalriRix.HelpViewer.HelpTopic.HR_DashboardGraphWarning);
			}
		}

		private void lnkCompany_SizeChanged(object sender, System.EventArgs e)
		{
			lnkCompany.Left = statusStrip1.Width - lnkCompany.Width - (int)(8 * GlobalConstants.dpiFactor);
			lnkLicenseServer.Left = lnkCompany.Left - lnkLicenseServer.Width - (int)(16 * GlobalConstants.dpiFactor);
			lnkDatabaseAdmin.Left = lnkCompany.Left - lnkDatabaseAdmin.Width - (int)(16 * GlobalConstants.dpiFactor);
		}

		private void lnkDatabaseAdmin_SizeChanged(object sender, System.EventArgs e)
		{
			lnkDatabaseAdmin.Left = lnkCompany.Left - lnkDatabaseAdmin.Width - (int)(16 * GlobalConstants.dpiFactor);
		}

		private void BackupWarning_NotifyIcon_BalloonTipClicked(object sender, System.EventArgs e)
		{
			using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp((int)ZalriRix.HelpViewer.HelpTopic.HR_NoRecentBackupsWarning);
			}
		}

		private void BackupWarning_NotifyIcon_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			WarnForNoDatabaseBackup();
		}

		private void btnLiveChat_Click(object sender, System.EventArgs e)
		{
			HideAllTabMenus();
			RunResource(4, 3);
		}

		private static void ReinstallAmyuniPrintersIfBroken()
		{
			const string strPdfPrinterName = "Sage 100 Contractor PDF Export";
			const string strRtfPrinterName = "Sage 100 Contractor RTF Export";
			bool isPdfPrinterKeyMissing = false;
			bool isRtfPrinterKeyMissing = false;

			Microsoft.Win32.RegistryKey hkeySoftArm = Microsoft.Win32.Registry.CurrentConfig.OpenSubKey("Software\\" + strPdfPrinterName);
			if (hkeySoftArm == null)
			{
				foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
				{
					if (printerName == strPdfPrinterName)
					{
						isPdfPrinterKeyMissing = true;
						break;
					}
				}
			}
			hkeySoftArm = Microsoft.Win32.Registry.CurrentConfig.OpenSubKey("Software\\" + strRtfPrinterName);
			if (hkeySoftArm == null)
			{
				foreach (string printerName in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
				{
					if (printerName == strRtfPrinterName)
					{
						isRtfPrinterKeyMissing = true;
						break;
					}
				}
			}
			if (isPdfPrinterKeyMissing == false && isRtfPrinterKeyMissing == false)
				return;

			string msg = string.Empty;
			if (isPdfPrinterKeyMissing && isRtfPrinterKeyMissing)
				msg = "The PDF and RTF printers for Sage 100 Contractor are not operational (most likely due to a recent Windows update).\n\nThe program will reinstall the printers now to resolve this issue.";
			else if (isPdfPrinterKeyMissing)
				msg = "The PDF printer for Sage 100 Contractor is not operational (most likely due to a recent Windows update).\n\nThe program will reinstall the PDF printer now to resolve this issue.";
			else
				msg = "The RTF printer for Sage 100 Contractor is not operational (most likely due to a recent Windows update).\n\nThe program will reinstall the RTF printer now to resolve this issue.";

			ZalriRix.Messaging.MBMessageBox.mbMsgBox(msg);
			if (isPdfPrinterKeyMissing)
			{
				string strPdfExecutable = System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.RalviZoRootInstallationFolder, "PdfInstall.exe");
				if (System.IO.File.Exists(strPdfExecutable))
				{
					using (System.Diagnostics.Process process = new System.Diagnostics.Process())
					{
						process.StartInfo.FileName = strPdfExecutable;
						process.StartInfo.Arguments = "\" -s\"";
						try
						{
							process.Start();
							process.WaitForExit();
						}
						catch (System.Exception ex)
						{
							Sage.Diagnostics.Log.Exception(ex, "", "");
						}
					}
				}
			}
			if (isRtfPrinterKeyMissing)
			{
				string strRtfExecutable = System.IO.Path.Combine(ZalriRix.PathUtilities.PathHelper.RalviZoRootInstallationFolder, "RtfInstall.exe");
				if (System.IO.File.Exists(strRtfExecutable))
				{
					using (System.Diagnostics.Process process = new System.Diagnostics.Process())
					{
						process.StartInfo.FileName = strRtfExecutable;
						process.StartInfo.Arguments = "\" -s\"";
						try
						{
							process.Start();
							process.WaitForExit();
						}
						catch (System.Exception ex)
						{
							Sage.Diagnostics.Log.Exception(ex, "", "");
						}
					}
				}
			}
		}

		private void UpdateIpmMessagesButton()
		{
			if (IsIpmEnabled == false)
				return;

			btnMessages.Tag = "IpmIsInitialized";
			btnMessages.Invalidate();
		}

		private void btnMessages_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (btnMessages.Tag == null)
				return;

			int msg = ZalriRix.MasterBuilder.SageInProductMessaging.Controller.NumberOfMessages;
			int newMsg = ZalriRix.MasterBuilder.SageInProductMessaging.Controller.NumberOfNewMessages;

			if (msg > 0)
			{
				if (newMsg > 0)
				{
					if (newMsg > 9)
						newMsg = 0;

					var image = imgNotificationIcons.Images[newMsg];
					var sizeFormatterPaint = new System.Drawing.Point(btnMessages.Width - 14, -2);
					e.Graphics.DrawImage(image, sizeFormatterPaint);

					var sizeFormatterButton = new System.Drawing.Point(btnMessages.Right - 14, btnMessages.Top - 2);
					var g = pnlButtons.CreateGraphics();
					g.DrawImage(image, sizeFormatterButton);
				}
				else
				{
					pnlButtons.Invalidate();
				}
			}
			else
			{
				pnlButtons.Invalidate();
			}
		}

		private void btnMessages_Click(object sender, System.EventArgs e)
		{
			bool openCarouselForNewMessages = true;
			ViewIpmMessages(openCarouselForNewMessages);
		}

		private void ViewIpmMessages(bool openCarouselForNewMessages = false)
		{
			if (IsIpmEnabled == false)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Contoso messaging has been disabled for this computer.");
				return;
			}
			ZalriRix.MasterBuilder.SageInProductMessaging.Controller.GetMessages();

			if (ZalriRix.MasterBuilder.SageInProductMessaging.Controller.NumberOfMessages == 0)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have no active messages from Contoso.");
				return;
			}

			if (openCarouselForNewMessages == true && ZalriRix.MasterBuilder.SageInProductMessaging.Controller.NumberOfNewMessages > 0)
				ZalriRix.MasterBuilder.SageInProductMessaging.Controller.DisplayMessageCarosel();
			else
				ZalriRix.MasterBuilder.SageInProductMessaging.Controller.DisplayMessagingCenter();

			ZalriRix.MasterBuilder.SageInProductMessaging.Controller.GetMessages();
		}

		private void OnIpmTimerElapsed(object sender, System.EventArgs args)
		{
			if (IsIpmEnabled == false)
				return;

			if (ZalriRix.MasterBuilder.SageInProductMessaging.Controller.RefreshCycle == ZalriRix.MasterBuilder.SageInProductMessaging.Controller.CycleType.Never)
				return;

			System.DateTime currentTime = System.DateTime.Now;
			var needsRefresh = false;

			switch (ZalriRix.MasterBuilder.SageInProductMessaging.Controller.RefreshCycle)
			{
				case ZalriRix.MasterBuilder.SageInProductMessaging.Controller.CycleType.Midnight:
					if (currentTime.Hour == 0 && currentTime.Minute == ZalriRix.MasterBuilder.SageInProductMessaging.Controller.RefreshMinute)
						needsRefresh = true;
					break;

				case ZalriRix.MasterBuilder.SageInProductMessaging.Controller.CycleType.Hourly:
					if (currentTime.Minute == ZalriRix.MasterBuilder.SageInProductMessaging.Controller.RefreshMinute)
						needsRefresh = true;
					break;

				case ZalriRix.MasterBuilder.SageInProductMessaging.Controller.CycleType.EveryMinute:
					needsRefresh = true;
					break;
			}

			if (needsRefresh)
				ZalriRix.MasterBuilder.SageInProductMessaging.Controller.RefreshMessages();

			ZalriRix.MasterBuilder.SageInProductMessaging.Controller.GetMessages();
		}

		private void IpmMessagesChanged(object sender, System.EventArgs e)
		{
			UpdateIpmMessagesButton();
		}

		private void UpdateInProgress_Timer_Tick(object sender, System.EventArgs e)
		{
			if (Sage.Environment.Machine.IsUpdateInProgress())
			{
				UpdateInProgress_Timer.Stop();
				Sage.Environment.Machine.LogoffMachineAfterDelay(this, 15, true);
			}
		}

		ZalriRix.Refresh.RefreshManager.RestrictedEmployeeRefreshMonitor _monitor = new ZalriRix.Refresh.RefreshManager.RestrictedEmployeeRefreshMonitor();
		#endregion

		#region Vb2Cs Class State

		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] imgIcon = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
		public System.Windows.Forms.LinkLabel[] lblLinks = new System.Windows.Forms.LinkLabel[1];

		string SpaceWarningBalloonTipTitle = "";
		string SpaceWarningBalloonTipText = "";
		string MessageForDuplicateLinkNumbersInLedger = "During the latest upgrade, a scan of the Ledger Transactions table found duplicated link numbers (Link#s) in your database. Although this condition is harmless in most circumstances, it will prevent you from voiding a record that has a duplicated link number.\n\nTo resolve this issue, please contact Customer Support, referencing Knowledgebase article 'Duplicate link numbers in software (108647)'.";

		System.Windows.Forms.CheckBox[] checkTabs = new System.Windows.Forms.CheckBox[10];
		#endregion

		#region Vb2Cs Class Method

		public MBMainMenu()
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
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (System.Exception exc)
					{
						Sage.Diagnostics.Log.Exception(exc, "", "");
					}
				}
			}

			InitializeComponent();
		}
		#endregion

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
	}
}
