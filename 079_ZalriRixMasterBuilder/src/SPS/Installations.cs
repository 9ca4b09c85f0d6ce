using System.Linq;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.PathUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.SPS
{
	/// <summary>
	/// Entry points that offer to install the components needed for Sage Exchange payments. Each
	/// one asks first and does nothing further if the user answers No.
	/// </summary>
	public static class Installations
	{
		public static void InstallModuleSdk()
		{
			if (MBMessageBox.mbMsgBox("Module SDK is a component that's required for Sage Exchange integration but it's not present on this computer. Would you like to install it now?",
					MBMessageBox.MbBtnConst.mbYesNo) == MBMessageBox.MbRtnConst.mbNo)
			{
				return;
			}

			//Now try doing the install
			string sdkInstallPath =
				FileIO.Combine(PathHelper.ProgramsFolder, @"Plug-ins\SpsModuleSdk.msi");
			// The bundled MSI is preferred. Without it, the code falls back to the Exchange
			// installer, and that fallback skips the second prompt so the user is asked only once.
			if (FileIO.Exist(sdkInstallPath))
			{
				//Sdk is present, run the msi to install
				GlobalConstants.ShellExecute(0, "Open", sdkInstallPath, "", "", 1);
			}
			else
			{
				//SDK installer wasn't found, so run the Sage Exchange installer instead
				InstallExchangeDesktop(false);		
			}

		}

		public static void InstallExchangeDesktop()
		{
			InstallExchangeDesktop(true);
		}

		/// <summary>
		/// When showMessages is false the caller has already asked the user, so no prompt is shown
		/// here.
		/// </summary>
		private static void InstallExchangeDesktop(bool showMessages)
		{
			if (showMessages && MBMessageBox.mbMsgBox("The Sage Exchange desktop application is required for processing payments through Sage Exchange, but it's not present on this computer. We can download it from the web and install it for you. Would you like to install it now?",
				MBMessageBox.MbBtnConst.mbYesNo) == MBMessageBox.MbRtnConst.mbNo)
			{
				return;
			}

			//Now try doing the install
			string sexInstallPath =
				FileIO.Combine(PathHelper.ProgramsFolder, @"Plug-ins\SageExchangeSetup.exe");
			// A copy of the setup program shipped in Plug-ins is used when it is present.
			// Otherwise the download URL is opened through the shell.
			if (FileIO.Exist(sexInstallPath))
			{
				//SageExchangeSetup.exe was located within our program's Plug-ins folder,
				//run it now.
				GlobalConstants.ShellExecute(0, "Open", sexInstallPath, "", "", 1);
			}
			else
			{
				string sexInstallUrl = @"https://installer.example/install/setup.exe";
				GlobalConstants.ShellExecute(0, "Open", sexInstallUrl, "", "", 1);
			}
		}

	}

}
