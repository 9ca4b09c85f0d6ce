namespace ZalriRix.MasterBuilder.Forms.Main
{
	using global::System;
	using global::System.Drawing;
	using global::System.Windows.Forms;

	internal partial class AboutVELNENIX : CodePort.Controls.VbxForm
	{

		#region VB6 Form Management
		static AboutVELNENIX m_vb6FormDefInstance;
		static bool m_InitializingDefInstance;
		/// <summary>
		/// Returns the shared instance, creating a new one when none exists or the last one was
		/// disposed. m_InitializingDefInstance is true only during that construction, so the
		/// constructor records itself as the default instance.
		/// </summary>
		public static AboutVELNENIX DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new AboutVELNENIX();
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
		#endregion

		public ToolTip ToolTip1;
		private void Command1_Click(System.Object eventSender, System.EventArgs eventArgs)
			{
			Close();
		}
		private void AboutVELNENIX_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
			{
			int KeyAscii = eventArgs.KeyChar;
			// Key code 27 is Escape, which closes the dialog.
			if(KeyAscii == 27)
				{
				this.Close();
			}
			// A zero key code marks the key press as handled, so it is not processed further.
			if(KeyAscii == 0)
				{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = (char)(KeyAscii);
		}
		private void AboutVELNENIX_Load(System.Object eventSender, System.EventArgs eventArgs)
			{
			string RegedFax = String.Empty;

			this.Text = "About " + MasterBuilder.AppInit.GateKeeper.FullProdName;
			int FileMajor = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart;
			int FileMinor = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart;
			int FileBuild = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileBuildPart;
			int FilePrivate = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FilePrivatePart;
			string strEXEVersion = FileMajor + "." + FileMinor + "." + FileBuild + "." + FilePrivate;

			string productEdition = String.Empty;
			// Editions other than the two listed leave productEdition empty, so the title line
			// ends with the separator alone.
			switch(MasterBuilder.AppInit.GateKeeper.GetProductEdition())
				{
				case BusinessLogic.ProductEdition.UnitedStates: 
					productEdition = "U.S. Edition"; 
					break;
				case BusinessLogic.ProductEdition.Canada: 
					productEdition = "Canadian Edition"; 
					break;
			}

			RegedFax = SetTaxInfoLine();

			string middleDot = "—";

			string verboseComments = global::System.Diagnostics.FileVersionInfo.GetVersionInfo(global::System.Reflection.Assembly.GetExecutingAssembly().Location).LegalCopyright;
			string year = verboseComments.Substring(verboseComments.IndexOf("©") + 2, 9);
			Label1.Text = MasterBuilder.AppInit.GateKeeper.FullProdNameWithReleaseNumber + middleDot + productEdition + 
				"  (" + strEXEVersion + ")" + GlobalConstants.CrtLnf + 
				RegedFax + GlobalConstants.CrtLnf +
				"Copyright © " + year + " The Sage Group plc or its licensors." + GlobalConstants.CrtLnf 
													+ "All rights reserved.";

			string registeredID = String.Empty, registeredName = String.Empty;
			// When the registration lookup fails, the same four labels are reused to show an
			// explanatory message instead of the name, ID and expiration.
			if (LicensingHelper.ProductRegistration.GetRegistrationInfo(out registeredID, out registeredName))
			{
				label5.Text = registeredName.Replace("&", "&&");   //'Don't let this label interpret any ampersands as keyboard accelerators
				label7.Text = "Sage Customer ID:  " + registeredID;

				DateTime expirationDate = new System.DateTime();
				// The current edition's name is passed as the key for the service plan lookup; on
				// failure the expiration line is left blank.
				if (LicensingHelper.ProductRegistration.GetServicePlanExpirationDate(MasterBuilder.AppInit.GateKeeper.GetProductEdition().ToString(), out expirationDate))
				{
					label8.Text = "Sage Service Plan Expiration:  " + expirationDate.Date.ToShortDateString();
				}
				else
				{
					label8.Text = String.Empty;
				}
			}
			else
			{
				label6.Text = "Unable to display registration information.";
				label5.Text = "We could not retrieve your registration";
				label7.Text = "information from the license server.";
				label8.Text = String.Empty;
			}

			// Need to check to see if system is hosted or not.
			Label4.Text = String.Empty;
			if (MasterBuilder.AppInit.Initialization.IsHosted())
			{
				Label4.Text = "Hosted edition";
			}

			//'Center Form Horizontally, Frame Horizontally, Show Form
			MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);

			// Set all font sizes because VS 2010 changed everything yet again...ouch!
			Label1.Font = new Font(this.Font.FontFamily, 10, FontStyle.Regular);
			label5.Font = new Font(this.Font.FontFamily, (float)(10.0));
			label6.Font = new Font(this.Font.FontFamily, (float)(10.0));
			label7.Font = new Font(this.Font.FontFamily, (float)(10.0));
			label8.Font = new Font(this.Font.FontFamily, (float)(10.0));
			lblEULALink.Font = new Font(this.Font.FontFamily, this.Font.Size, FontStyle.Underline);

			lblCopyrightWarning.Font = new Font("Tahoma", (float)(6.75));

			// Indexes 1 through 7 match the array slots filled at construction, while slots 0 and
			// 8 stay null. Boxes are only checked here and never cleared.
			for(int i = 1; i <= 7; i++)
				{
				if (MasterBuilder.AppInit.GateKeeper.Modules[i])
				{
					Mod_Check[i].CheckState = CheckState.Checked;
				}
			}

			//'Now update the license server connection status
			Label3.Text = MasterBuilder.AppInit.LicenseManagement.LicenseServerConnectionState;

			// In the cloud environment, both the license-PDF link and the system-info link are
			// hidden.
			if (Sage.Cloud.IsSageCloud())
			{
				lblEULALink.Visible = false;
				lblSystemInfoLink.Visible = false;
			}

			lblHiddenEXEVersion.Text = strEXEVersion;
		}

		/// <summary>
		/// Nine slots let one-based indexes 1 to 7 be used directly; the constructor fills them
		/// after InitializeComponent.
		/// </summary>
		public Label[] Lbl_Mod = new Label[9];
		public CodePort.Controls.VbxCheckBox[] Mod_Check = new CodePort.Controls.VbxCheckBox[9];
		private void lblEULALink_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// The agreement PDF is expected in the programs folder and is opened through the
			// shell's "Open" verb.
			var fileName = global::System.IO.Path.Combine(PathUtilities.PathHelper.ProgramsFolder, "EndUserLicenseAgreement.pdf");
			GlobalConstants.ShellExecute(0, "Open", fileName, "", "", 0);
		}

		private void picAboutBanner_DoubleClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Product configuration is reachable from the banner only when the demo config file
			// exists in the shared SQL application-data folder.
			if (IO.FileIO.Exist(IO.FileIO.Combine(PathUtilities.PathHelper.CommonApplicationDataFolderSQL, "MBSalesDemo.cfg")))
			{
				ConfigureProducts();
			}
		}

		/// <summary>
		/// The Conditional attribute removes calls to this method from builds compiled without the
		/// DEBUG symbol.
		/// </summary>
		[global::System.Diagnostics.Conditional("DEBUG")]
		private void ConditionallyConfigureProducts()
		{
			ConfigureProducts();
		}

		/// <summary>
		/// The dialog closes first, then module selection is shown and the main menu refreshes to
		/// reflect any change.
		/// </summary>
		private void ConfigureProducts()
		{
			Close();
			MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ModuleSelection.DefInstance, 1);
			MBMainMenu.DefInstance.RefreshUI();
		}

		// Remove original droped tax file bits and use tax 'DLL' instead
		private string SetTaxInfoLine()
		{
			string strResult = String.Empty;
		
			// Returns an empty string for editions other than the two handled.
			if(MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.UnitedStates)
			{
				PayrollTax.PayrollTaxes taxes_US = new PayrollTax.PayrollTaxes();

				strResult = "U.S. payroll tax file release " + taxes_US.TaxFileVersion + 
							"  (" + taxes_US.TaxFileDate + ")";
			}
			else if(MasterBuilder.AppInit.GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
			{
				PayrollTax.PayrollTaxes_Canada taxes_Can = new PayrollTax.PayrollTaxes_Canada();
				// The Canadian tax date gets the long-format flag only when MBDate's output format
				// is exactly "MM/dd/yyyy".
				bool newLongDateEnabled = (DateUtilities.MBDate.OutputFormat == "MM/dd/yyyy");

				strResult = "Canada payroll tax file release " + taxes_Can.TaxFileVersion + 
					"  (" + taxes_Can.TaxFileDate(newLongDateEnabled) + ")";
			}

			return strResult;
		}

		private void lblSystemInfoLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// A company database must be open, because the information file is generated from it.
			if (DataAccess.DatabaseConnection.singleton.Database == null)
			{
				Messaging.MBMessageBox.mbMsgBox("You need to be logged into a company before displaying system information.");
				return;
			}

			string infoFileName = global::System.IO.Path.Combine(PathUtilities.PathHelper.TempFileFolderSQL, "System Info.txt");
			// The wait cursor covers only the time spent writing the information file.
			this.Cursor = Cursors.WaitCursor;
			RENBEREN.Database.Database_Extensions.CreateInformationFile(DataAccess.DatabaseConnection.singleton.Database, infoFileName);
			this.Cursor = Cursors.Default;

			// WaitForExit blocks the dialog until Notepad closes, so the temporary file is deleted
			// only after the user has finished viewing it.
			global::System.Diagnostics.Process.Start("NOTEPAD.EXE", infoFileName).WaitForExit();
			if (IO.FileIO.Exist(infoFileName))
			{
				IO.FileIO.Delete(infoFileName);
			}
		}


	}
}
