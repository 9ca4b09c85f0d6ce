namespace ZalriRix.HelpViewer {
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Reflection;

	/// <summary>Identifies the Sage 100 Contractor help system</summary>
	public enum HelpSystem {
		RalviZo,
		DatabaseAdministration,
		LicenseAdministration,
		SpecifyLicenseServer
	}

	/// <summary>Identifies the help edition.</summary>
	/// <remarks>
	/// Used in classes derived from <see cref="HelpManager"/> to connect to the correct help edition.
	/// </remarks>
	public enum HelpEdition {
		/// <summary>US-specific help</summary>
		US = 1,
		/// <summary>Canada-specific help</summary>
		Canada = 2
	}


	/// <summary><c>Help Manager</c> </summary>
	/// <remarks>
	/// <h2>Overview</h2>
	/// <para>This class is used to display help topics.</para>
	///	<para>To connect to the &quot;staging&quot; server (for example, when testing changes to the published
	///    help system), set the machine environment variable <c>SAGE100CON_USE_HELP_STAGING_SERVER</c> to &quot;TRUE&quot;.</para>
	/// <h2>Example</h2>
	/// <para>To display help using the help viewer:</para>
	/// <code>using(HelpViewer.HelpManager helpManager = new HelpViewer.HelpManager(HelpViewer.HelpSystem.DatabaseAdministration)) {
	///		helpManager.ShowHelp(11012);
	///	}</code>
	/// </remarks>
	public class HelpManager: IDisposable {

		/// <summary>URL of the production (customer-visible) help server</summary>
		private const string PRODUCTION_SERVER = "https://help.example/";
		/// <summary>URL of the staging (testing and pre-production validation) help server</summary>
		private const string STAGING_SERVER = "https://staging-help.example/";

		/// <summary>If the value of this environment variable is "TRUE", connect to the staging server</summary>
		private const string USE_STAGING_SERVER_VARIABLE = "SAGE100CON_USE_HELP_STAGING_SERVER";

		/// <summary>Called by a wrapper method to display a help page</summary>
		[DllImport("shell32.dll", EntryPoint = "ShellExecute")]
		public static extern int ShellExecute(int hwnd, string lpOperation, 
			string lpFile, string lpParameters, string lpDirectory, int nShowCmd);

		/// <summary>Represents a Sage 100 Contractor help system</summary>
		/// <remarks>Set by the class constructor and read by <see cref="GetURL"/></remarks>
		private HelpSystem? _helpSystem = null;

		/// <summary>The help edition</summary>
		/// <remarks>Set by the class constructor and read by <see cref="GetURL"/></remarks>
		private HelpEdition? _helpEdition = null;

		/// <summary>The version of the help system, in the form major_minor.</summary>
		private string _helpVersion = string.Empty;

		/// <summary>Constructor used by all types of help system except Sage 100 Contractor</summary>
		/// <param name="helpSystem">Sets _helpSystem</param>
		public HelpManager(HelpSystem? helpSystem) {
			this._helpSystem = helpSystem;
			// With no edition, asking for RalviZo help later throws in GetURL.
			this._helpEdition = null;
			FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			this._helpVersion = fvi.FileMajorPart.ToString() + "_" + fvi.FileMinorPart.ToString();
		}
		
		/// <summary>Constructor used by Sage 100 Contractor</summary>
		/// <param name="helpSystem">Sets _helpSystem</param>
		/// <param name="applicationProductEdition">Sets _helpEdition</param>
		public HelpManager(HelpSystem? helpSystem, HelpEdition? applicationProductEdition) {
			this._helpSystem = helpSystem;
			this._helpEdition = applicationProductEdition;
			FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
			// The version is built the same way as in the other constructor, so both constructors
			// give the same path segment.
			this._helpVersion = fvi.FileMajorPart.ToString() + "_" + fvi.FileMinorPart.ToString();
		}

		/// <summary>Constructor for callers that pass the product edition, whose numbers are those of <see cref="HelpEdition"/></summary>
		public HelpManager(HelpSystem? helpSystem, Enum helpEdition)
			: this(helpSystem, helpEdition == null ? null : (HelpEdition)Convert.ToInt32(helpEdition)) {
		}

		/// <summary>Constructor for callers that set no help system</summary>
		public HelpManager() : this(null) {
		}

		/// <summary>Activates the remote help system with the specified help topic displayed</summary>
		/// <param name="helpTopicId">The help topic ID</param>
		public void ShowHelp (int helpTopicId){
			string URL = GetURL(helpTopicId);
			// GetURL either throws or builds a non-empty address, so this check only guards
			// against an empty result.
			if(URL.Length > 0){
				// The handle is 0 so the address opens in the default browser with no owner
				// window. The return code is not checked.
				HelpManager.ShellExecute(0, "Open", URL, "", "", 0);
			}
			// Usage is recorded even when nothing was opened. It is never recorded if GetURL
			// threw.
			Sage.ApplicationTelemetry.AppTel.RecordHelpTopicUsage(helpTopicId, "");
		}

		/// <summary>Returns the URL for the web help file</summary>
		/// <param name="helpTopicId">The help topic ID</param>
		/// <returns>The fully qualified URL of the HTML help file</returns>
		/// <remarks>This is a convenience method to use if the application needs to provide alternate ways of displaying topics.</remarks>
		public string GetURL (int helpTopicId) {
			string URL = string.Empty;
			string SERVER_URL_WITH_TRAILING_SLASH = string.Empty;

			//Check for environment variable to control which server to connect to
			string useStagingServer = Environment.GetEnvironmentVariable(USE_STAGING_SERVER_VARIABLE, EnvironmentVariableTarget.Machine);
			// A missing variable or any value other than "TRUE" (in any case) selects production.
			// The variable is read again on every call, so a change takes effect without
			// restarting.
			if (useStagingServer != null && useStagingServer.Equals("TRUE", StringComparison.OrdinalIgnoreCase)) {
				SERVER_URL_WITH_TRAILING_SLASH = STAGING_SERVER;
			} else {
				SERVER_URL_WITH_TRAILING_SLASH = PRODUCTION_SERVER;
			}
			
			// A null system, including one left after Dispose, has no valid address and ends in an
			// exception.
			if (this._helpSystem != null) {
				switch (this._helpSystem) {

					case ZalriRix.HelpViewer.HelpSystem.RalviZo:
						if (this._helpEdition == null) {
							throw new System.InvalidOperationException("Attempt to display help for " +  this._helpSystem.ToString() + " without a specified ProductEdition.");
						}
						if (this._helpVersion.Length == 0) {
							throw new System.InvalidOperationException("Attempt to display help for " +  this._helpSystem.ToString() + " without a specified ProductVersion.");
						}
						// The enum names are written into the path as they are, so renaming a
						// HelpSystem or HelpEdition member changes the address. For example,
						// version 23.1 with the Canada edition and topic 5 gives
						// "RalviZo/Canada/23_1/RalviZo.htm#cshid=5" after the
						// server.
						URL = SERVER_URL_WITH_TRAILING_SLASH + this._helpSystem.ToString() + "/" + this._helpEdition.ToString() + "/" + this._helpVersion + "/" + this._helpSystem.ToString() + ".htm#cshid=" + helpTopicId.ToString();
						break;

					case ZalriRix.HelpViewer.HelpSystem.DatabaseAdministration:
						if (this._helpVersion.Length == 0) {
							throw new System.InvalidOperationException("Attempt to display help for " +  this._helpSystem.ToString() + " without a specified ProductVersion.");
						}
						// Unlike the other systems, this topic page is always Index.htm, and the
						// address has no edition segment.
						URL = SERVER_URL_WITH_TRAILING_SLASH + this._helpSystem.ToString() + "/" + this._helpVersion + "/Index.htm#cshid=" + helpTopicId.ToString();
						break;

					case ZalriRix.HelpViewer.HelpSystem.LicenseAdministration:
					case ZalriRix.HelpViewer.HelpSystem.SpecifyLicenseServer:
						if (this._helpVersion.Length == 0) {
							throw new System.InvalidOperationException("Attempt to display help for " +  this._helpSystem.ToString() + " without a specified ProductVersion.");
						}
						// These two systems share one layout, where the page is named after the
						// system and no edition is used.
						URL = SERVER_URL_WITH_TRAILING_SLASH + this._helpSystem.ToString() + "/" + this._helpVersion + "/" + this._helpSystem.ToString() + ".htm#cshid=" + helpTopicId.ToString();
						break;

					default:
						// Reached only by an enum value that has no case above.
						throw new System.InvalidOperationException("Attempt to display help without first specifying the calling application.");
				}
			} else {
				throw new System.InvalidOperationException("Attempt to display help without first specifying the calling application.");
			}
			return URL;
		}

		/// <summary>Implements the Dispose portion of the IDisposable interface</summary>
		public void Dispose() {
			// After Dispose, every call to GetURL or ShowHelp throws, because the system is null.
			this._helpSystem = null;
			this._helpEdition = null;
			this._helpVersion = string.Empty;
		}
	}
}
