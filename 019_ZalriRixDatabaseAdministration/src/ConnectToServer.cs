/*
 * Runs the dialog that picks a local SQL Server instance, signs in to it and, on success,
 * reconfigures that instance and the machine before publishing it as Program.ConnectedServer. Load
 * and a five-second timer fill the server list from running local instances. SetControlStates
 * recomputes enabling, visibility, title and height after nearly every edit, switching between a
 * connect layout and a create-login layout according to SqlInstallation.SQLPassword. Connect
 * checks the instance through a nested chain of requirements, applies fixes that may set
 * restartRequired, saves settings and closes with DialogResult.OK; with hasUI false it throws
 * instead of prompting in most branches and applies fixes without asking. A separate path installs
 * SQL Server Express, sharing CurrentlyDownloading and downloadCancel with the connect and cancel
 * handlers.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using Sage.Peers.CRMServices;
using NorveTor.BusinessLogic;
using NorveTor.Cloud;
using NorveTor.Database;
// using NorveTor.SageID; (no such namespace; SageID is Sage.SageID, aliased for the project)
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ZalriRix.DatabaseAdministration
{
  /// <summary>
  /// The form closes with DialogResult.OK only at the end of a successful Connect. Cancel comes
  /// from the cancel button, the update-in-progress timer, a failed file-share check or a failed
  /// global-database check.
  /// </summary>
  public class ConnectToServer : Form
  {
        /// <summary>
        /// Passed by reference into the installer calls, so when btnCancel_Click or a successful
        /// Connect sets it to true, a running install can see the change.
        /// DownloadSQLExpress_LinkClicked resets it to false before starting a new install.
        /// </summary>
        private bool downloadCancel;
        /// <summary>
        /// True while an install is being confirmed or runs. SetControlStates locks the inputs in
        /// that state, and DownloadSQLExpress checks it so a second install cannot start while
        /// DoEvents processes queued clicks.
        /// </summary>
        bool CurrentlyDownloading;
        /// <summary>
        /// Form height captured right after InitializeComponent. SetControlStates starts from this
        /// value on every call, so the extra create-login height is added once and never
        /// accumulates.
        /// </summary>
        private int _originalHeight;

        /// <summary>
        /// Win32 symbolic-link call used by CreateSageIDDirsWithPerms. The first argument is the
        /// link to create and the second is its target; a nonzero result marshals to true.
        /// </summary>
        [DllImport("kernel32.dll")]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool CreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, int dwFlags);
                                          
        /// <summary>
        /// Decides whether the install-SQL link may be shown. It is false whenever
        /// Cloud.IsSageCloud() reports true, and every place in this form that shows the link reads
        /// this property.
        /// </summary>
        bool CanInstallSQL
        {
            get
            {
                if (Cloud.IsSageCloud())
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Server principal names that GetLogins fetches once and LoginExits reuses on every
        /// SetControlStates call in create-login mode. The list is also the lock object that
        /// GetLogins locks on.
        /// </summary>
        List<string> CachedLogins = new List<string>();

        /// <summary>
        /// Records the designer height as the baseline for SetControlStates. When Program.ShiftHeld
        /// is set, the install link is shown at once instead of after the countdown timer.
        /// </summary>
        public ConnectToServer()
        {
            using ( new ScopeLogger() )
            {
                InitializeComponent();
                _originalHeight = Height;
                if ( Program.ShiftHeld )
                    DownloadSQLExpress_Link.Visible = CanInstallSQL;

                // The tooltip names the minimum and preferred SQL Server versions by looking both
                // up in SQLVersionDescriptions, so its text follows whatever those constants hold.
                toolTip1.SetToolTip( DownloadSQLExpress_Link,
                    Application.ProductName + @" requires Microsoft " +
                    NorveTor.Database.MinimumSQLServerVersion.SQLVersionDescriptions[
                        NorveTor.Database.MinimumSQLServerVersion.MinimumSQLServer] + @" or later, but SQL Server was not detected on this machine." +
                    "\r\n\r\n" +
                    NorveTor.Database.MinimumSQLServerVersion.SQLVersionDescriptions[
                        NorveTor.Database.MinimumSQLServerVersion.PreferedSQLServer] +
                    @" Express Edition is available free from Microsoft." + "\r\n" +
                    "\r\n" +
                    @"Click the link to download and install " +
                    NorveTor.Database.MinimumSQLServerVersion.SQLVersionDescriptions[
                        NorveTor.Database.MinimumSQLServerVersion.PreferedSQLServer] + " Express Edition." );

            }
        }

        /// <summary>
        /// Fills the server list with running local instances in sorted order, then picks the first
        /// selection. The saved last server wins; failing that, the first entry ending in the
        /// default instance name; failing that, the first running instance. For example, with no
        /// saved name and PC\A and PC\X listed, where X is the default instance name, PC\X is
        /// selected.
        /// </summary>
        private void ConnectToServer_Load( object sender, EventArgs e )
        {
      using ( new ScopeLogger() )
      {
        var localServers = Server.EnumerateRunningLocalSQLServers();
        localServers.Sort();

        foreach ( var svr in localServers )
        {
          AddServer( svr );
        }

        if ( string.IsNullOrEmpty( Main.ConnectToServer_LastServerName ) )
        {
          var found = false;
          foreach ( string s in cmbServerName.Items )
          {
            // Matches entries whose part after the backslash is the default install name. Because
            // the list is sorted, the first such entry in sort order is chosen.
            if ( s.EndsWith( $"\\{SqlInstallation.DefaultInstanceName}" ) )
            {
              cmbServerName.SelectedItem = s;
              found = true;
              break;
            }
          }

          // Count() > 0 guards the index below. With no running instances the box stays empty, and
          // the countdown timer may later reveal the install link.
          if ( !found && localServers.Count() > 0 )
          {
            cmbServerName.Text = localServers[0];
          }
        }
        else
        {
          cmbServerName.Text = Main.ConnectToServer_LastServerName;
        }

        // Assigning the saved index raises cmbAuthentication_SelectedIndexChanged when it differs
        // from the current one, and that handler fills the user box. SetControlStates runs in any
        // case, so the buttons match even when the index did not change.
        cmbAuthentication.SelectedIndex = Main.ConnectToServer_AuthenticationMode;
        SetControlStates();
      }
    }

    /// <summary>
    /// Skips blank names and names already listed, so Load and FindSQLServerTimer_Tick can pass the
    /// same enumeration again and again without growing the list.
    /// </summary>
    private void AddServer( string serverName )
    {
      using ( new ScopeLogger() )
        if ( !string.IsNullOrEmpty( serverName ) && !cmbServerName.Items.Contains( serverName ) )
          cmbServerName.Items.Add( serverName );
    }

    private void cmbAuthentication_SelectedIndexChanged( object sender, EventArgs e )
    {
      using ( new ScopeLogger() )
      {
        if ( cmbAuthentication.SelectedIndex == 0 )
        {
          label3.Text = "User name:";
          label3.Enabled = false;
          label4.Enabled = false;
          var userName = $@"{System.Environment.UserDomainName}\{System.Environment.UserName}";
          txtUserName.Text = userName;
          txtUserName.Enabled = false;
          txtPassword.Text = string.Empty;
          txtPassword.Enabled = false;
        }
        else
        {
          label3.Text = "Login:";
          label3.Enabled = true;
          label4.Enabled = true;
          txtUserName.Text = Main.ConnectToServer_LastLoginName;
          txtUserName.Enabled = true;
          txtPassword.Text = string.Empty;
          txtPassword.Enabled = true;
          txtUserName.Focus();
        }

        SetControlStates();
      }
    }

    /// <summary>
    /// Recomputes the whole dialog from the current state in three exclusive cases. An install in
    /// progress locks everything. A Microsoft account forces SQL authentication and shows either
    /// the login layout or the create-login layout. Otherwise the normal connect layout applies.
    /// Title and height start from their defaults and are applied at the end, so each call fully
    /// determines them.
    /// </summary>
    private void SetControlStates()
        {
            var title = "Connect to SQL Server";
            var newHeight = _originalHeight;

      // Even Cancel is disabled during an install. DownloadSQLExpress re-enables the controls by
      // clearing CurrentlyDownloading and calling this method again.
      if ( CurrentlyDownloading )
      {
        cmbServerName.Enabled = false;
        cmbAuthentication.Enabled = false;
        txtUserName.Enabled = false;
        txtPassword.Enabled = false;
        lblConformPassword.Visible = false;
        txtPasswordConfirm.Visible = false;
        lblShowPassword.Visible = false;
        lblGeneratePassword.Visible = false;
        btnCancel.Enabled = false;
      }
      else if ( Sage.Environment.User.IsMicrosoftAccount() )
      {
        label3.Text = "Login:";
        cmbServerName.Enabled = true;
        cmbAuthentication.Enabled = false;
        cmbAuthentication.SelectedIndex = 1;
        txtUserName.Enabled = true;
        txtPassword.Enabled = true;
        lblShowPassword.Visible = true;

        // An empty SqlInstallation.SQLPassword selects the plain login layout. A non-empty one,
        // set when an install generated an sa password, selects the create-login layout until
        // btnCreate_Click clears it.
        if ( string.IsNullOrEmpty( SqlInstallation.SQLPassword ) )
        {
          //Login
          btnConnect.Visible = true;
          btnCreate.Visible = false;
          txtPasswordConfirm.Visible = false;
          txtPasswordConfirm.Enabled = false;
          lblConformPassword.Visible = false;
          lblGeneratePassword.Visible = false;

          // Connect needs a non-blank server and user plus a password. The password is not
          // trimmed, so a password made only of spaces counts as entered.
          btnConnect.Enabled = !CurrentlyDownloading 
            && cmbAuthentication.SelectedIndex == 1
            && !string.IsNullOrEmpty( cmbServerName.Text.Trim() )
            && !string.IsNullOrEmpty( txtUserName.Text.Trim() ) 
            && !string.IsNullOrEmpty( txtPassword.Text );

        }
        else
        {
          //Create login
          newHeight = _originalHeight + ( txtPasswordConfirm.Bottom - txtPassword.Bottom );
          // The form grows by the distance between the bottoms of the confirm box and the password
          // box to make room for the confirm row. In the designer's 96-DPI layout that is 178 −
          // 149 = 29 pixels.
          title = "Create SQL Server Login";
          // The server box is locked because both the login lookup and btnCreate_Click connect to
          // the server named there.
          cmbServerName.Enabled = false;

          btnConnect.Visible = false;
          btnCreate.Visible = true;
          label3.Text = "Create Login:";

          txtPasswordConfirm.Visible = true;
          txtPasswordConfirm.Enabled = true;
          lblConformPassword.Visible = true;
          lblGeneratePassword.Visible = true;

          Text = "Create SQL Server Login";

          // Reads the cached login list, or fills it, on every call in this layout, which includes
          // each keystroke in the user, password and confirm boxes.
          var exits = LoginExits( txtUserName.Text );

          // Only the first failing rule is shown: empty name, then non-alphanumeric characters,
          // then an existing login, then the password rules. For example, 'bob smith' reports the
          // letters-and-digits rule before the existence check is reached.
          if ( string.IsNullOrEmpty( txtUserName.Text ) )
          {
            lblLoginCreateError.Visible = lblReason.Visible = true;
            lblReason.Text = @"SQL Server login cannot be empty.";
          }
          else if ( !txtUserName.Text.All( Char.IsLetterOrDigit ) )
          {
            lblLoginCreateError.Visible = lblReason.Visible = true;
            lblReason.Text = @"SQL Server login must be only letters and digits.";
          }
          else if ( exits )
          {
            lblLoginCreateError.Visible = lblReason.Visible = true;
            lblReason.Text = @"SQL Server login '" + txtUserName.Text + @"' already exists.";
          }
          else if ( !GoodPassword( txtPassword.Text, txtPasswordConfirm.Text, out var reason ) )
          {
            lblLoginCreateError.Visible = lblReason.Visible = true;
            lblReason.Text = reason;
          }
          else
          {
            lblLoginCreateError.Visible = lblReason.Visible = false;
          }

          // Create needs every rule to pass. The discarded reason from GoodPassword is not needed
          // here because the label above already shows it.
          btnCreate.Enabled = !CurrentlyDownloading 
            && cmbAuthentication.SelectedIndex == 1
            && !string.IsNullOrEmpty( cmbServerName.Text.Trim() ) 
            && !string.IsNullOrEmpty( txtUserName.Text.Trim() )
            && txtPassword.Text == txtPasswordConfirm.Text
            && GoodPassword( txtPassword.Text, txtPasswordConfirm.Text, out var _)
            && !exits;
        }
      }
      else
      {
        // Normal layout: the confirm, reveal and generate controls are hidden and Create is
        // disabled, so only Connect can act.
        cmbServerName.Enabled = true;
        cmbAuthentication.Enabled = true;

        lblConformPassword.Visible = false;
        txtPasswordConfirm.Visible = false;
        lblShowPassword.Visible = false;
        lblGeneratePassword.Visible = false;
        btnCancel.Enabled = true;

        btnCreate.Visible = false;
        btnCreate.Enabled = false;
        lblConformPassword.Visible = false;
        lblGeneratePassword.Visible = false;

        // Windows authentication needs no password, so only the server and the filled-in user name
        // are required.
        if ( cmbAuthentication.SelectedIndex == 0 )
          btnConnect.Enabled = !CurrentlyDownloading && !string.IsNullOrEmpty( cmbServerName.Text.Trim() )
            && !string.IsNullOrEmpty( txtUserName.Text.Trim() );
        else
          btnConnect.Enabled = !CurrentlyDownloading && !string.IsNullOrEmpty( cmbServerName.Text.Trim() )
            && !string.IsNullOrEmpty( txtUserName.Text.Trim() ) 
            && !string.IsNullOrEmpty( txtPassword.Text );
      }

            // Applied last, so every branch ends with the default title and height unless the
            // create-login branch changed them.
            Text = title;
            Height = newHeight;
        }

        /// <summary>
        /// Checks a password pair against rules in a fixed order and puts the first failure into
        /// reason, which stays empty on success. Because the first failing rule wins, 'short' typed
        /// twice reports the 8-character minimum even though it also lacks mixed case, digits and
        /// special characters.
        /// </summary>
        private bool GoodPassword( string p1, string p2, out string reason )
        {
            var good = false;
            reason = "";
            // Both stripped forms come from extension methods and are computed before any check.
            // The letter, digit and case rules look at these forms, while the final
            // special-character rule looks at p1 itself.
            var p1NoSpecial = p1.RemoveSpecialCharacters();
            var p1Alpha = p1.RemoveNonAlphaNumeric();
            if( string.IsNullOrEmpty( p1 ) || string.IsNullOrEmpty( p1 ) )
            {
                reason = "Empty passwords are not permitted.";
            }
            else if( p1 != p2 )
            {
                reason = "Passwords do not match.";
            }
            else if( p1.Length < 8 )
            {
                reason = "Passwords must be at least 8 characters.";
            }
            else if( string.IsNullOrEmpty( p1NoSpecial ) )
            {
                reason = "Passwords must contain at least one letter and one digit.";
            }
            else if( p1Alpha.All( char.IsLower ) || p1Alpha.All( char.IsUpper ) )
            {
                reason = "Passwords must contain upper and lower case letters.";
            }
            else if( p1NoSpecial.All( c => char.IsLetter( c ) ) )
            {
                reason = "Passwords must contain at least one digit.";
            }
            else if( p1NoSpecial.All( c => char.IsDigit( c ) ) )
            {
                reason = "Passwords must contain at least one letter.";
            }
            else if( p1.All( c => char.IsLetterOrDigit( c ) ) )
            {
                reason = "Passwords must contain special characters.";
            }
            else
            {
                good = true;
            }

            return good;
        }

        /// <summary>
        /// Exact, case-sensitive match against the cached principal list from GetLogins.
        /// </summary>
        private bool LoginExits( string login )
        {
            return GetLogins().Contains( login );
        }

        /// <summary>
        /// Reads the server principals by connecting as sa with SqlInstallation.SQLPassword and the
        /// selected authentication, but only while the cache is empty. Once the cache holds any
        /// names, later calls return the same list without reconnecting, even if the server box
        /// text has changed. The caller receives the shared field itself.
        /// </summary>
        private List<string> GetLogins()
        {
            lock( CachedLogins )
            {
                if( CachedLogins.Count == 0 )
                {
                    using( Server theServer = Server_Extensions.CreateServer( cmbServerName.Text
                      , ( Server.Authentication )cmbAuthentication.SelectedIndex
                      , "sa", SqlInstallation.SQLPassword ) )
                    {
                        CachedLogins.AddRange( theServer.GetServerPrincipals() );
                    }
                }
                return CachedLogins;
            }
        }

    /// <summary>
    /// btnCreate_Click also calls this handler directly, with null arguments, after it creates a
    /// login.
    /// </summary>
    private void btnConnect_Click( object sender, EventArgs e )
    {
      using ( new ScopeLogger() )
        Connect();
    }

        /// <summary>
        /// Connects with the dialog's current values and walks a nested chain of requirements:
        /// connection possible, minimum version, local instance, required collation, English
        /// language and sysadmin membership. When a requirement fails, it shows a message and
        /// refocuses the server box if hasUI is true, or throws if it is false. Once all pass, it
        /// reconfigures the instance and machine, publishes the server globally, saves settings and
        /// closes with OK.
        /// </summary>
        internal void Connect( bool hasUI = true )
        {
            using ( new ScopeLogger() )
            using( new WaitCursor() )
            {
                // The format check runs only with a UI. Without one, a malformed name goes
                // straight to CreateServer, and any failure comes out through the catch blocks
                // below.
                if( hasUI && !Server.ProperlyFormattedDataSource( cmbServerName.Text ) )
                {
                    MBMessageBox.mbMsgBox(
            $"The format of the SQL Server name is incorrect.\r\n\r\nThe usual format is “ServerName\\InstanceName” such as “{System.Environment.MachineName}\\SAGE100CON”.\r\n\r\nFor the rare situation when the default-unnamed SQL Server instance is desired, the format is just the ServerName, such as “{System.Environment.MachineName}”." );
                    cmbServerName.Focus();
                    return;
                }

                // The returned string is reused near the end as a file path: if no file exists
                // there, the master database connection settings are written to it as JSON.
                string dataSourceNoOverrides =
                    SharedUtilities.ApplyServerConnectionStringOverrides( cmbServerName.Text );
                NorveTor.SQL.ConnectionSettings cxSetting = SharedUtilities.GetConnectionSettings( dataSourceNoOverrides );

                // In cloud mode the credentials come from UseSageID instead of the dialog. If it
                // returns false, Connect stops before any server object is created.
                if( Cloud.IsSageCloud() )
                {
                  // in Sage Cloud bootstrap mode, hold shift+ctrl while clicking connect to reset the SageID log in
                  if ((ModifierKeys & (Keys.Shift | Keys.Control)) == (Keys.Shift | Keys.Control))
                  {
                    SageID.DeleteUsersSageIDInfo();
                  }
                  if (!UseSageID())
                  {
                    return;
                  }
                }

                // The authentication index is cast straight to Server.Authentication, so the combo
                // order must match the enum's numeric order. The user name is trimmed, but the
                // password is passed as typed.
                using ( Server theServer = Server_Extensions.CreateServer( cmbServerName.Text,
                    ( Server.Authentication ) cmbAuthentication.SelectedIndex, txtUserName.Text.Trim(),
                    txtPassword.Text ) )
                {
                    try
                    {
                        // In cloud mode a bootstrap login is created before SupportSageID and the
                        // connection test. Cloud.UsesSQLAuthorization() decides between creating a
                        // SQL login and a Windows login.
                        if( Cloud.IsSageCloud() )
                        {
                            if( Cloud.UsesSQLAuthorization() )
                            {
                                string Email = SageID.GetUserSageIDEmail();
                                string Password = SageID.GetUserSageIDEmail();

                                // A null lookup aborts the connection and deletes the stored ID
                                // info, so the next attempt starts a fresh sign-in through
                                // UseSageID.
                                if( Cloud.Login.GetLoginByEmail( Email, Password ) == null )
                                {
                                    MBMessageBox.mbMsgBox( "“" + Password + "”\r\nis not a user in Sage 100 Contractor Cloud." );
                                    SageID.DeleteUsersSageIDInfo();
                                    return;
                                }

                                SageCloud.CreateSQLLogin_UsingBootstrap();
                            }
                            else
                            {
                                SageCloud.CreateWindowsLogin_UsingBootstrap();
                            }
                        }

                        // This will do nothing unless we are pointed at SageID.
                        Server_Extensions.SupportSageID( theServer );

                        // When no connection is possible, no branch below runs and Connect returns
                        // without a message.
                        if( theServer.ConnectionPossible() )
                        {
                            theServer.LogSQLEnvironment();

                            // cfg holds per-server Rejected flags that suppress repeated prompts.
                            // Changes made below are written back only when the flow reaches
                            // SaveConfigurationSettings near the end, so an early return or an
                            // exception discards them.
                            ConfigurationSettings cfg = SharedUtilities.GetConfigurationSettings( cmbServerName.Text );

                            // The numeric version is compared with the minimum here and is also
                            // shown in the upgrade message in the final else.
                            var smoServerVersion = theServer.GetVersion();
                            // Versions below the minimum go to the final else, which offers an
                            // upgrade of the same instance name.
                            if( smoServerVersion >= NorveTor.Database.MinimumSQLServerVersion.MinimumSQLServer )
                            {
                                // Only instances on this computer pass. The service, firewall and
                                // power changes below all act on the local machine.
                                if( theServer.IsServerLocal() )
                                {
                                    // The default collation must match exactly. Any other
                                    // collation leads to the offer to install a new instance.
                                    if( theServer.GetCollation() == Server.Collation.SQL_Latin1_General_CP1_CI_AS )
                                    {
                                        if( theServer.GetLanguage() == Server.Language.English )
                                        {
                                            // Sysadmin membership is required because the steps
                                            // below change service startup modes, trace flags,
                                            // memory, security mode and logins.
                                            if( theServer.IsCurrentUserSysAdmin() )
                                            {
                                                // This is the first change made on a qualified
                                                // server. Failures are logged inside the method and
                                                // never stop the connection.
                                                DropBuiltInUsersLogin( theServer );

                                                // Start SQL

                                                string serviceName = theServer.ServiceName;
                                                // All three services are set to start automatically
                                                // before the running check. The startup settings are
                                                // therefore stored even when the start attempt below
                                                // fails.
                                                Server.SetLocalServiceStartupMode( serviceName,
                                                    ServiceStartMode.Automatic );
                                                Server.SetLocalSQLServerBrowserStartupMode(
                                                    ServiceStartMode.Automatic );
                                                Server.SetLocalServerServiceStartupMode(
                                                    ServiceStartMode.Automatic );

                                                // The Server service gets one start attempt. If it
                                                // still is not running, the else branch near the end
                                                // reports the failure and the instance is not used.
                                                if( !theServer.IsLocalServerServiceRunning() )
                                                {
                                                    Server.StartLocalServerService();
                                                }

                                                if( theServer.IsLocalServerServiceRunning() )
                                                {
                                                    // The two removed names do not count as user
                                                    // databases, so an instance that holds only them is
                                                    // treated as brand new.
                                                    List<string> nonSystemDatabases =
                                                        theServer.EnumerateNonSystemDatabases();
                                                    nonSystemDatabases.Remove( "RalviZo_Global" );
                                                    nonSystemDatabases.Remove( "SageApplicationTelemetry" );
                                                    List<DatabaseInfo> validRENBERENDatabases =
                                                    theServer.EnumerateAllValidRalviZoDatabases();
                                                    // brandNewServer selects automatic setup without
                                                    // prompts in the memory, first-time setup and
                                                    // restart steps below.
                                                    var brandNewServer = nonSystemDatabases.Count == 0;

                                                    // This prompt appears only with a UI, only when no
                                                    // valid product database exists, and only when at
                                                    // least one other database does. Answering Yes
                                                    // abandons the connection. For example, three
                                                    // foreign databases produce the text 'contains 3
                                                    // unknown databases'.
                                                    if( hasUI && validRENBERENDatabases.Count == 0 &&
                                                        nonSystemDatabases.Count > 0 )
                                                    {
                                                        int count = nonSystemDatabases.Count;

                                                        if( MBMessageBox.mbMsgBox(
                                                        $"The SQL Server instance selected (“{System.Environment.MachineName}\\{theServer.InstanceName}”) " +
                                                        $"contains {count} unknown database{( count > 1 ? "s" : "" )}.\r\n\r\n" +
                                                        @"Sage suggests you use a separate instance of SQL Server for Sage 100 Contractor." + "\r\n\r\n" +
                                                        $"You can create a new SQL Server instance by installing from your original Microsoft® SQL Server® media or by installing Microsoft® SQL Server® Express." + "\r\n\r\n" +
                                                        $@"{MinimumSQLServerVersion.SQLVersionDescriptions[MinimumSQLServerVersion.PreferedSQLServer]} Express Edition is available free from Microsoft." + "\r\n\r\n" +
                                                        $"Do you want to use a different SQL Server instance?\r\n",
                                                        MBMessageBoxButtons.YesNo ) == DialogResult.Yes )
                                                        {
                                                            // After Yes, the install link is offered and focus
                                                            // returns to the server box so that another instance
                                                            // can be chosen.
                                                            DownloadSQLExpress_Link.Visible = CanInstallSQL;
                                                            cmbServerName.Focus();
                                                            return; // don't connect
                                                        }
                                                    }

                                                    // restartRequired collects every change below that
                                                    // takes effect only after a SQL service restart. One
                                                    // restart at the end covers all of them.
                                                    bool restartRequired = false;
                                                    // Both sizes are compared in the same unit, which
                                                    // the memory prompt displays as MB.
                                                    int instanceMemSize = theServer.GetSQLMemorySize();
                                                    int serverMemSize = theServer.GetServerMemorySize();

                                                    // make sure we have traceflag 272
                                                    if( !theServer.IsTraceFlagSet( 272 ) )
                                                    {
                                                        // The flag is set whenever it is missing, and a
                                                        // restart is recorded so that the change takes
                                                        // effect.
                                                        theServer.SetTraceFlag( 272, false );
                                                        restartRequired = true;
                                                    }

                                                    // In cloud mode, remote access is turned off
                                                    // whenever it is on.
                                                    if( Cloud.IsSageCloud() && theServer.GetRemoteAccess() )
                                                    {
                                                        theServer.SetRemoteAccess( false );
                                                        restartRequired = true;
                                                    }


                                                    // make sure we are not using 100% of the server's RAM for this 
                                                    // instance of SQL. (a previous type of installer set it to the 
                                                    // maximum possible)
                                                    bool memoryNotYetSet = instanceMemSize == int.MaxValue;
                                                    // int.MaxValue marks memory that was never
                                                    // configured, and a setting larger than the
                                                    // machine's memory is corrected too. Worked values
                                                    // for the formula below: 16384 MB gives (16 + 1) / 4
                                                    // = 4 by integer division, times 1024 = 4096 MB.
                                                    // 8192 MB gives 9 / 4 = 2, so 2048 MB. 2048 MB gives
                                                    // 3 / 4 = 0, which the lower bound raises to 1024
                                                    // MB.
                                                    if( memoryNotYetSet || instanceMemSize > serverMemSize )
                                                    {
                                                        // round down to nearest 1GB * 4 (1024 * 4)
                                                        int newInstanceMemSize = ((serverMemSize / 1024 + 1) / 4) * 1024;

                                                        // never exceed 4GB
                                                        if( newInstanceMemSize > 4096 )
                                                        {
                                                            newInstanceMemSize = 4096;
                                                        }

                                                        // never set below 1GB
                                                        if( newInstanceMemSize < 1024 )
                                                        {
                                                            newInstanceMemSize = 1024;
                                                        }

                                                        // Always set at 4096 for SageCloud.
                                                        if( Cloud.IsSageCloud() )
                                                        {
                                                            // The cloud override replaces whatever the clamps
                                                            // produced, so cloud instances get 4096 MB
                                                            // regardless of machine size.
                                                            newInstanceMemSize = 4096;
                                                        }

                                                        // A brand-new server gets the new size without a
                                                        // prompt. An existing server is changed with consent
                                                        // under a UI, or always without one, unless
                                                        // cfg.RAMFixRejected records an earlier No.
                                                        if( brandNewServer )
                                                        {
                                                            theServer.SetSQLMemorySize( newInstanceMemSize, false );
                                                            restartRequired = true;
                                                        }
                                                        else if( !cfg.RAMFixRejected )
                                                        {
                                                            if( hasUI )
                                                            {
                                                                if( MBMessageBox.mbMsgBox(
                                                                    $"The memory allocation for the SQL Server service\r\n“{theServer.ServiceName}” is currently\r\nset to {instanceMemSize:###,###,###,###} MB.\r\n\r\nHaving the memory allocation set this large can cause performance problems.\r\n\r\nDo you want to change it to {newInstanceMemSize:###,###} MB?\r\n\r\nIf you click No, you can manually change the memory allocation in Database Administration.",
                                                                    MBMessageBoxButtons.YesNo ) ==
                                                                    DialogResult.Yes )
                                                                {
                                                                    theServer.SetSQLMemorySize(
                                                                        newInstanceMemSize, false );
                                                                    restartRequired = true;
                                                                }
                                                                else
                                                                {
                                                                    // Once cfg is saved, this refusal stops the prompt
                                                                    // on later connections to the same server.
                                                                    cfg.RAMFixRejected = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Without a UI, the new size is applied directly,
                                                                // because the rejected flag was already checked
                                                                // above.
                                                                theServer.SetSQLMemorySize( newInstanceMemSize, false );
                                                                restartRequired = true;
                                                            }
                                                        }
                                                    }

                                                    // First-time setup runs only when there are no user
                                                    // databases and memory was never configured.
                                                    // Otherwise the optional fixes in the else branch
                                                    // run instead.
                                                    if( brandNewServer && memoryNotYetSet )
                                                    {
                                                        // Set up all the new server's stuff here 
                                                        if( theServer.GetServerAuthenticationModeConfiguration() != Server.Authentication.SQLServer )
                                                        {
                                                            // Turning off integrated-only security also enables
                                                            // SQL Server logins, which the login creation
                                                            // elsewhere in this form depends on.
                                                            theServer.SetIntegratedSecurityOnly( false, false );
                                                            restartRequired = true;
                                                        }

                                                        // Start SQL Browser for good measure!
                                                        if( !theServer.IsLocalSQLBrowserServiceRunning() )
                                                        {
                                                            // Starting the browser service does not need a SQL
                                                            // restart, so restartRequired is left unchanged
                                                            // here.
                                                            Server.StartLocalSQLBrowserService();
                                                        }

                                                        // Firewall exceptions and TCP/IP are checked and
                                                        // created independently. Only the TCP/IP change
                                                        // needs a restart.
                                                        if( !theServer.HasFirewallExceptions() )
                                                        {
                                                            theServer.CreateFirewallExceptionsForSQLServer();
                                                        }

                                                        if( !theServer.GetTCPIPEnabled() )
                                                        {
                                                            theServer.SetTCPIPEnabled( true, false );
                                                            restartRequired = true;
                                                        }

                                                        // Connection limiting uses an XML file in the server
                                                        // settings directory, named after the instance. It
                                                        // is skipped in cloud mode and cloud installs, which
                                                        // remove connection limits after connecting.
                                                        if( !Cloud.IsSageCloud() && !Cloud.IsSageCloudInstall() )
                                                        {
                                                            string restrictedApplicationsXMLFilePath = Path.Combine(
                                                                PathHelper.SettingsDirectoryOnServer,
                                                                theServer.InstanceName + "_RestrictedApplications.xml" );
                                                            theServer.LimitSQLConnections(
                                                                restrictedApplicationsXMLFilePath, false );
                                                        }

                                                        // Move temp database if the instance is named 'SAGE100CON'
                                                        if( theServer.InstanceName.Equals( "SAGE100CON",
                                                            StringComparison.OrdinalIgnoreCase ) )
                                                        {
                                                            // For the single instance name compared above,
                                                            // tempdb is moved into the company database
                                                            // directory created here. The move needs a restart.
                                                            string databaseCompanyDirectory =
                                                                Server_Extensions.CreateDatabaseCompanyDirectory(
                                                                    theServer );
                                                            theServer.MoveTempDatabaseLocation(
                                                                databaseCompanyDirectory );
                                                            restartRequired = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Optional (ignorable) issues 

                                                        // stop using mixed-mode security
                                                        if( hasUI &&
                                                            theServer.GetServerAuthenticationModeConfiguration() !=
                                                            Server.Authentication.SQLServer &&
                                                            !cfg.MixedModeFixRejected )
                                                        {
                                                            // Each optional fix prompts only while its cfg flag
                                                            // is clear. No sets the flag so the question is not
                                                            // asked again; Yes applies the fix and leaves the
                                                            // flag clear.
                                                            var r = MBMessageBox.mbMsgBox(
                                                                "Migrated databases require SQL Authentication.\r\n\r\nDo you want to turn on SQL Authentication now?\r\n\r\nIf you click No, you need to manually enabled “mixed-mode” security in Database Administration.",
                                                                MBMessageBoxButtons.YesNo );
                                                            if( r == DialogResult.Yes )
                                                            {
                                                                theServer.SetIntegratedSecurityOnly( false, false );
                                                                restartRequired = true;
                                                            }
                                                            else
                                                            {
                                                                cfg.MixedModeFixRejected = true;
                                                            }
                                                        }

                                                        // make sure sql server browser service is running 
                                                        if( !theServer.IsLocalSQLBrowserServiceRunning() &&
                                                            !cfg.BrowserServiceFixRejected )
                                                        {
                                                            // Without a UI, the browser service is started
                                                            // directly. The rejected-flag check above still
                                                            // applies.
                                                            if( hasUI )
                                                            {
                                                                var r = MBMessageBox.mbMsgBox(
                                                                    "Sage 100 Contractor uses the SQL Server Browser service to connect to Microsoft® SQL Server®.\r\n\r\nDo you want to start the SQL Server Browser service now?\r\n\r\nIf you click No, you need to start the SQL Server Browser service manually in the Services control panel.",
                                                                    MBMessageBoxButtons.YesNo );
                                                                if( r == DialogResult.Yes )
                                                                {
                                                                    Server.StartLocalSQLBrowserService();
                                                                }
                                                                else
                                                                {
                                                                    cfg.BrowserServiceFixRejected = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                Server.StartLocalSQLBrowserService();
                                                            }
                                                        }

                                                        // Taken care of other places when the product is actually running...
                                                        if( theServer.HasFirewallExceptions()
                                                        ) // Do not offer to fix for the "Determine" firewall exceptions; those will be created as needed at app runtime.
                                                        {
                                                            // The requirement for TCPIP was added in Sage100C 2017, so we ensure here
                                                            // that any installatins that pre-exists still has the TCPIP enabled
                                                            if( !theServer.HasFirewallExceptions( theServer ) )
                                                            {
                                                                // When exceptions exist but fail the
                                                                // instance-specific check, they are deleted and
                                                                // recreated, and TCP/IP is turned on if it is off.
                                                                theServer.DeleteFirewallExceptionsForSQLServer();
                                                                theServer.CreateFirewallExceptionsForSQLServer();
                                                                if( !theServer.GetTCPIPEnabled() )
                                                                {
                                                                    theServer.SetTCPIPEnabled( true, false );
                                                                    restartRequired = true;
                                                                }
                                                            }
                                                        }
                                                        else if( !cfg.FirewallFixRejected )
                                                        {
                                                            // When no exceptions exist, the usual pattern
                                                            // applies: prompt with a UI, act directly without
                                                            // one, and remember a No in cfg.FirewallFixRejected.
                                                            if( hasUI )
                                                            {
                                                                var result = MBMessageBox.mbMsgBox(
                                                                    "Sage 100 Contractor requires two inbound firewall exceptions to connect to SQL Server.\r\n\r\nDo you want to create these exceptions now?\r\n\r\nIf you click No, you need to create the firewall exceptions manually in the Windows Firewall with Advanced Security control panel.",
                                                                    MBMessageBoxButtons.YesNo );

                                                                if( result == DialogResult.Yes )
                                                                {
                                                                    theServer.CreateFirewallExceptionsForSQLServer();
                                                                    if( !theServer.GetTCPIPEnabled() )
                                                                    {
                                                                        theServer.SetTCPIPEnabled( true, false );
                                                                        restartRequired = true;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    cfg.FirewallFixRejected = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                theServer.CreateFirewallExceptionsForSQLServer();
                                                                if( !theServer.GetTCPIPEnabled() )
                                                                {
                                                                    theServer.SetTCPIPEnabled( true, false );
                                                                    restartRequired = true;
                                                                }
                                                            }
                                                        }

                                                        // The one-time key joins a fixed prefix, the '¦'
                                                        // separator and the instance name, so each instance
                                                        // has its own marker in the application settings.
                                                        string oneTimeTrace272Key = $"OneTimeTrace272Application¦{theServer.InstanceName}";

                                                        // ensure traceflag 272 is double-checked the first time we connect to the SQL Server/instance from this computer
                                                        if( !theServer.IsTraceFlagSet( 272 ) &&
                                                        !Settings.Application.IsSet( oneTimeTrace272Key ) )
                                                        {
                                                            // After this second attempt the key is stored with
                                                            // an empty value. IsSet then reports it as present,
                                                            // so this block does not run again for this client
                                                            // and instance.
                                                            theServer.SetTraceFlag( 272, true );
                                                            Settings.Application.SetSetting( oneTimeTrace272Key,
                                                                "" ); // never do this again for this client and instance
                                                        }
                                                    }

                                                    // Notify if the computer will go to sleep when inactive due to the PowerPlan preferences 
                                                    try
                                                    {
                                                        // Power-plan handling has its own try block, so any
                                                        // failure reading or changing the plan is only
                                                        // logged and the connection continues.
                                                        Server.Power.Plan powerPlan = Server.Power.GetActivePlan();

                                                        // A nonzero idle timeout or a nonzero disk spin-down
                                                        // timeout triggers the fix. The message wording
                                                        // names whichever of the two is set, or both.
                                                        if( ( powerPlan.ComputerIdleTimeout > 0 ) ||
                                                            ( powerPlan.DiskSpindownTimeout > 0 ) )
                                                        {
                                                            if( !cfg.PowerPlanFixRejected )
                                                            {
                                                                if( hasUI )
                                                                {
                                                                    string powerPlanIssues = string.Empty;

                                                                    if( ( powerPlan.ComputerIdleTimeout > 0 ) &&
                                                                    ( powerPlan.DiskSpindownTimeout > 0 ) )
                                                                        powerPlanIssues =
                                                                        "the computer to sleep and/or hibernate and disks to spin down";
                                                                    else if( powerPlan.ComputerIdleTimeout > 0 )
                                                                        powerPlanIssues =
                                                                        "the computer to sleep and/or hibernate";
                                                                    else
                                                                        powerPlanIssues =
                                                                        "disks to spin down";

                                                                    string message =
                                                                        $"This server needs to be available at all times for normal operation of Sage 100 Contractor. Sage recommends that you set this server's power plan so the server does not sleep, hibernate, spin-down disks, etc.\r\n\r\nCurrently, the server's power plan allows {powerPlanIssues} when the computer is idle.\r\n\r\nDo you want to resolve this by switching to the high performance power plan?\r\n\r\nIf you click No, you need to either manually modify the power plan in the Power Options control panel or in the Sage 100 Contractor Database Administration Toolbox.";

                                                                    DialogResult result = MBMessageBox.mbMsgBox( message,
                                                                        MBMessageBoxButtons.YesNo );

                                                                    if( result == DialogResult.Yes )
                                                                    {
                                                                        // Yes switches the active plan to high performance.
                                                                        // No records the refusal in cfg so the prompt is not
                                                                        // repeated.
                                                                        Server.Power.SetPlanToHighPerformance();
                                                                    }
                                                                    else
                                                                    {
                                                                        cfg.PowerPlanFixRejected = true;
                                                                    }
                                                                }
                                                                else
                                                                    Server.Power.SetPlanToHighPerformance();
                                                            }
                                                        }
                                                    }
                                                    catch( Exception ex )
                                                    {
                                                        Log.Exception( ex );
                                                    }

                                                    // Restart policy: cloud mode and brand-new servers
                                                    // restart without asking. An existing server asks
                                                    // when a UI is present and restarts directly without
                                                    // one.
                                                    if( restartRequired )
                                                    {
                                                        if( Cloud.IsSageCloud() )
                                                        {
                                                            theServer.StopLocalSQLService();
                                                            theServer.StartLocalSQLService();
                                                        }
                                                        else if( brandNewServer )
                                                        {
                                                            theServer.StopLocalSQLService();
                                                            theServer.StartLocalSQLService();
                                                        }
                                                        else if( hasUI )
                                                        {
                                                            if( MBMessageBox.mbMsgBox(
                                                                "Changes to Microsoft SQL Server require that the SQL service be restarted.\r\n\r\nDo you want to restart the SQL Server service now?\r\n\r\nIf you click No, you need to restart SQL Server manually in the Services control panel.",
                                                                MBMessageBoxButtons.YesNo ) == DialogResult.Yes )
                                                            {
                                                                theServer.StopLocalSQLService();
                                                                theServer.StartLocalSQLService();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            theServer.StopLocalSQLService();
                                                            theServer.StartLocalSQLService();
                                                        }
                                                    }

                                                    // We ran into a situation where the login for 'NT AUTHORITY\SYSTEM' was disabled 
                                                    // and DBA was able to set up a job under that account.  Make sure the login is enabled
                                                    // in order for jobs to work under that account and await completion.
                                                    bool? success = theServer.VerifyLoginForSystemAccount();
                                                    // VerifyLoginForSystemAccount returns null when the
                                                    // SYSTEM login is missing and false when it is
                                                    // disabled. Both cases lead here, and the outcome
                                                    // decides whether scheduled tasks run as SYSTEM or
                                                    // as the current Windows user.
                                                    if( ( success == null ) || ( success == false ) )
                                                    {
                                                        string userNameParamForPasswordDialog = string.Empty;

                                                        if( string.IsNullOrEmpty( System.Environment.UserDomainName ) )
                                                            userNameParamForPasswordDialog = System.Environment.UserName;
                                                        else
                                                            userNameParamForPasswordDialog =
                                                            System.Environment.UserDomainName + "\\" + System.Environment.UserName;

                                                        // A stored refusal skips the prompt and keeps tasks
                                                        // on the current user's account.
                                                        if( !cfg.SystemUserAccountRejected )
                                                        {
                                                            if( hasUI )
                                                            {
                                                                string description = string.Empty;
                                                                string action = string.Empty;

                                                                if( success == null )
                                                                {
                                                                    description = "missing";
                                                                    action = "create";
                                                                }
                                                                else
                                                                {
                                                                    description = "disabled";
                                                                    action = "enable";
                                                                }

                                                                if( MBMessageBox.mbMsgBox(
                                                                    $"A SQL Server login for the SYSTEM user account ensures that Windows can install and configure updates to SQL Server, and that nightly maintenance and backup tasks of Sage 100 Contractor companies are consistently performed. \r\n\r\nHowever, the SQL Server login for the SYSTEM account is {description}. Do you want to {action} the SYSTEM login now?\r\n                                                                \r\nIf you click No, Sage 100 Contractor will create nightly backups using your {userNameParamForPasswordDialog} account. You will need to enter your password each time you create or modify task schedules. Also, nightly tasks might not be processed if your password changes or your account is deleted.",
                                                                    MBMessageBoxButtons.YesNo ) == DialogResult.Yes )
                                                                {
                                                                    if( success == null )
                                                                        theServer.CreateLoginForSystemAccount();
                                                                    else
                                                                        theServer.EnableLoginForSystemAccount();
                                                                    // SYSTEM becomes the task account only after its
                                                                    // login has been created or enabled.
                                                                    TaskManager.userAccountForTasks = "SYSTEM";
                                                                }
                                                                else
                                                                {
                                                                    TaskManager.userAccountForTasks =
                                                                    userNameParamForPasswordDialog;
                                                                    cfg.SystemUserAccountRejected = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if( success == null )
                                                                    theServer.CreateLoginForSystemAccount();
                                                                else
                                                                    theServer.EnableLoginForSystemAccount();
                                                                TaskManager.userAccountForTasks = "SYSTEM";
                                                            }
                                                        }
                                                        else
                                                        {
                                                            TaskManager.userAccountForTasks =
                                                            userNameParamForPasswordDialog;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With a working SYSTEM login the earlier refusal is
                                                        // cleared, so a login that later goes missing or is
                                                        // disabled triggers the prompt again.
                                                        TaskManager.userAccountForTasks = "SYSTEM";
                                                        cfg.SystemUserAccountRejected = false;
                                                    }
                                                    
                                                    try
                                                    {
                                                        // Adding SYSTEM to sysadmin is attempted on every
                                                        // successful connection. A failure is logged and
                                                        // ignored.
                                                        theServer.AddLoginToSysAdminRole( "NT AUTHORITY\\SYSTEM" );
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Log.Exception(ex);
                                                    }

                                                    // Setting downloadCancel tells any install still
                                                    // running, through the shared reference, to stop.
                                                    // The install link and progress label are then
                                                    // hidden.
                                                    downloadCancel = true;
                                                    DownloadSQLExpress_Link.Visible = false;
                                                    DownloadPercent.Visible = false;
                                                    // Published before the remaining steps because
                                                    // WarnOnSALogin, WarnAboutSQL2014EOL and the
                                                    // telemetry task read Program.ConnectedServer.
                                                    Program.ConnectedServer = theServer;


                                                    // PrepareForSMB runs before the cloud
                                                    // connection-limit removal and the login mirroring.
                                                    Server_Extensions.PrepareForSMB( Program.ConnectedServer );

                                                    // Cloud and cloud-install machines remove connection
                                                    // limits. This is the counterpart of the
                                                    // LimitSQLConnections call that first-time setup
                                                    // skips for them.
                                                    if( Cloud.IsSageCloud() || Cloud.IsSageCloudInstall() )
                                                        Program.ConnectedServer.RemoveConnectionLimits();

                                                    // Does nothing outside cloud mode or without an ID,
                                                    // and logs any failure instead of raising it.
                                                    EnsureAllSageCloudLoginsExist( Program.ConnectedServer );

                                                    // The log files are written where we are running from, but we want them in 
                                                    // the log directory (which is in the common data directory), from now on...
                                                    foreach( string slogFile in Directory.GetFiles( Settings.Application.GetPath(), "*.slg" ) )
                                                    {
                                                        // Each .slg file beside the application is moved to
                                                        // the log directory: the log is closed, the file is
                                                        // copied unless the destination exists, the source
                                                        // is deleted and logging restarts at the new path. A
                                                        // copy failure is swallowed, but a delete failure is
                                                        // not caught here and reaches the outer handlers.
                                                        string sourceSLOG = slogFile;
                                                        string destSLOG = Path.Combine( PathHelper.LogFileDirectory, Path.GetFileName( slogFile ) );

                                                        if( !sourceSLOG.Equals( destSLOG, StringComparison.OrdinalIgnoreCase ) )
                                                        {
                                                            string slgFile = Log.FileName;
                                                            Log.Close();
                                                            try
                                                            {
                                                                if ( !File.Exists( destSLOG ) )
                                                                    File.Copy( sourceSLOG, destSLOG );
                                                            }
                                                            catch( Exception )
                                                            {
                                                                // We don't have write access so we will still log to the deployment directory.
                                                            }
                                                            File.Delete( slogFile );

                                                            // Logging restarts under the log directory using the
                                                            // name of the log that was open, which is not
                                                            // necessarily the file just moved.
                                                            slgFile = Path.Combine( PathHelper.LogFileDirectory, Path.GetFileName( slgFile ) );
                                                            Program.PrepareForSlogging( slgFile );
                                                        }
                                                    }

                                                    // The same server object becomes the shared
                                                    // connection and data source for the database layer.
                                                    // The database version, backup location and share
                                                    // name are derived after this.
                                                    DatabaseConnection.Server = theServer;
                                                    DatabaseManager.DataSource = theServer.DataSource;

                                                    DatabaseManager.SetLatestDatabaseVersion();
                                                    DatabaseManager.SetDefaultBackupLocation();

                                                    // The product share name read from the server is
                                                    // used by both the share check and
                                                    // OneTimeUserDirectoryRename.
                                                    PathHelper.ProductShareName = MiddleMan.GetProductShareName( DatabaseConnection.Server );

                                                    // A share that is missing or not writable is fatal:
                                                    // the dialog result is set to Cancel, and the thrown
                                                    // IOException is caught by the general handler
                                                    // below, which logs it and, with a UI, shows a
                                                    // second message.
                                                    if ( !Sage.Environment.Network.IsShareAvailable(PathHelper.ProductShareName, true) )
                                                    {
                                                        string s = "Windows File Sharing is not working properly.\r\n\r\nSpecifically, the file share named\r\n“" + PathHelper.ProductShareName
                                                                                          + "” cannot be access with read and write permissions.\r\n\r\nContact your IT professional to fix Windows File Sharing.";
                                                        Log.Error(s);
                                                        MBMessageBox.mbMsgBox(s);
                                                        DialogResult = DialogResult.Cancel;
                                                        throw new System.IO.IOException(s);
                                                    }
                                                    // The user and partner data directories are created
                                                    // only after the share has passed the read/write
                                                    // check.
                                                    PathHelper.CreateUserDataDirectoryOnServer();
                                                    PathHelper.CreatePartnerDataDirectoryOnServer();

                                                    // Saved only after the share check passes, so a
                                                    // failed share keeps the previous server history.
                                                    SaveConnectionSettings();

                                                    // The sa warning, the end-of-life warning and the
                                                    // interceptor install happen only with a UI.
                                                    if( hasUI )
                                                    {
                                                        WarnOnSALogin();
                                                        WarnAboutSQL2014EOL();
                                                        SSMSInterceptor.Installer.Install();
                                                    }

                                                    // Runs on every successful connection. The
                                                    // user-database count above already excluded this
                                                    // database name.
                                                    DropSageApplicationTelemetryDatabase( Program.ConnectedServer );

                                                    ReportAppTelInformation();

                                                    // Skipped when the override lookup returned an empty
                                                    // string. An existing file at that path is left
                                                    // untouched, so the settings from the first
                                                    // successful connection are kept.
                                                    if ( !string.IsNullOrEmpty(dataSourceNoOverrides) )
                                                    {
                                                        // The master database is opened only to capture its
                                                        // connection string builder, then disposed.
                                                        using ( var masterDb = theServer.GetMasterDatabase() )
                                                        {
                                                            var cs = new NorveTor.SQL.ConnectionSettings(masterDb.ConnectionStringBuilder);

                                                            var jsonToSave = NorveTor.SQL.ConnectionSettings.Serialize( cs );
                                                            if ( !File.Exists( dataSourceNoOverrides ) )
                                                            {
                                                                // The new file grants read access to everyone and
                                                                // full control to administrators and LocalSystem.
                                                                // The ACL is applied at creation, and the handle is
                                                                // closed before WriteAllText fills the file.
                                                                var filesec= new FileSecurity();
                                                                var worldSID = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                                                                var adminSID= new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);
                                                                var systemSID= new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null);
                                                                filesec.AddAccessRule(new FileSystemAccessRule(worldSID, FileSystemRights.Read, AccessControlType.Allow));
                                                                filesec.AddAccessRule(new FileSystemAccessRule(adminSID, FileSystemRights.FullControl, AccessControlType.Allow));
                                                                filesec.AddAccessRule(new FileSystemAccessRule(systemSID, FileSystemRights.FullControl, AccessControlType.Allow));
                                                                File.Create(dataSourceNoOverrides, 4096, FileOptions.None, filesec).Dispose();
                                                                File.WriteAllText( dataSourceNoOverrides, jsonToSave );
                                                            }
                                                        }
                                                    }

                                                    // Saves every Rejected flag and every decision made
                                                    // above for this server name.
                                                    SharedUtilities.SaveConfigurationSettings( cmbServerName.Text, cfg );

                                                    // We need to do a one-time rename of the user directories I created for V2022.
                                                    OneTimeUserDirectoryRename();

                                                    // Check for GlobalDatabase here too. No matter what credentials the client connects with.
                                                    if( !EnsureSageGlobalDatabaseExists( Program.ConnectedServer ) )
                                                    {
                                                        var errorMessage = $"\r\nThe Sage 100 Contractor Global Database\r\n(“{NorveTor.SQL.Server.GlobalDatabaseName}”) is not valid.\r\n\r\nContact Sage Customer Support for help.\r\n";
                                                        MBMessageBox.mbMsgBox( errorMessage.Trim() );
                                                        DialogResult = DialogResult.Cancel;
                                                        Application.Exit();
                                                        return;
                                                    }

                                                    // This is the only place where the dialog closes
                                                    // with OK.
                                                    DialogResult = DialogResult.OK;
                                                    Close();
                                                }
                                                else
                                                {
                                                    // Reached when the service check above still fails
                                                    // after the start attempt.
                                                    if( hasUI )
                                                    {
                                                        Cursor = Cursors.Default;
                                                        MBMessageBox.mbMsgBox(
                                                            "Unable to start the Server service on the local machine.\r\n\r\nThe Server service is required for network file-sharing which is used by Sage 100 Contractor.\r\n\r\nCheck the System Event Log and contact your system administrator." );
                                                        cmbServerName.Focus();
                                                        DownloadSQLExpress_Link.Visible = CanInstallSQL;
                                                    }
                                                    else
                                                    {
                                                        throw new Exception(
                                                            @"Unable to start the SQL Server service on the local machine." );
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Logins that are not sysadmin stop here, before any
                                                // of the configuration steps in the branch above.
                                                if( hasUI )
                                                {
                                                    Cursor = Cursors.Default;
                                                    MBMessageBox.mbMsgBox(
                                                        @"You need to connect to SQL Server with a login that is a member of the “sysadmin” server role." );
                                                    cmbServerName.Focus();
                                                    DownloadSQLExpress_Link.Visible = CanInstallSQL;
                                                }
                                                else
                                                {
                                                    throw new Exception(
                                                        @"You need to connect to SQL Server with a login that is a member of the “sysadmin” server role." );
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A non-English server language cannot be repaired
                                            // here. The message points to the connection settings
                                            // XML instead.
                                            if( hasUI )
                                            {
                                                Cursor = Cursors.Default;
                                                MBMessageBox.mbMsgBox(
                                                    "The client needs to connect to the server using “English” as the connection language." +
                                                    "\r\n\r\n" +
                                                    "Ensure that <CurrentLanguage> is set to “English” in the Connection Settings XML file." );
                                                cmbServerName.Focus();
                                            }
                                            else
                                            {
                                                throw new Exception(
                                                    @"The client needs to connect to the server using “English” as the connection language." );
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // A wrong server collation cannot be changed in place, so
                                        // the only offer is to install a new instance under the
                                        // default instance name.
                                        if( hasUI )
                                        {
                                            Cursor = Cursors.Default;
                                            if( MBMessageBox.mbMsgBox(
                                                @"The SQL Server instance you are trying to connect to does not use the required default collation."
                                                + "\r\n\r\n" +
                                                "You need to connect to a SQL Server with a default server collation set to “SQL_Latin1_General_CP1_CI_AS”."
                                                + "\r\n\r\n" + "The default collation of a SQL Server instance cannot be changed." + "\r\n\r\n" +
                                                "You need to create a new SQL Server instance with the default server collation by installing from your original Microsoft® SQL Server® media or by installing Microsoft® SQL Server® Express." +
                                                "\r\n\r\n" + MinimumSQLServerVersion.SQLVersionDescriptions[MinimumSQLServerVersion.PreferedSQLServer] + @" Express Edition is available free from Microsoft." +
                                                "\r\n\r\n" + "Do you want to download and install it now?\r\n",
                                                MBMessageBoxButtons.YesNo ) == DialogResult.Yes )
                                            {
                                                // A null instance name makes DownloadSQLExpress use
                                                // SqlInstallation.DefaultInstanceName.
                                                DownloadSQLExpress( null, @"install" );
                                            }

                                            DownloadSQLExpress_Link.Visible = CanInstallSQL;
                                            cmbServerName.Focus();
                                        }
                                        else
                                        {
                                            throw new Exception(
                                                @"The SQL Server instance you are trying to connect to does not use the required default collation." );
                                        }
                                    }
                                }
                                else
                                {
                                    // Remote instances are refused, and the message asks for a
                                    // local instance name.
                                    if( hasUI )
                                    {
                                        Cursor = Cursors.Default;
                                        MBMessageBox.mbMsgBox(
                                            @"The SQL Server instance you are trying to connect to is not running on this computer. You need to enter the name of a local SQL Server instance." );

                                        DownloadSQLExpress_Link.Visible = CanInstallSQL;
                                        cmbServerName.Focus();
                                    }
                                    else
                                    {
                                        throw new Exception(
                                            @"The SQL Server instance you are trying to connect to is not running on this computer. You need to enter the name of a local SQL Server instance." );
                                    }
                                }
                            }
                            else
                            {
                                if( hasUI )
                                {
                                    // The version shown to the user is the text before the first
                                    // '-' of the version string, followed by the numeric version
                                    // in parentheses.
                                    string version = theServer.GetVersionString().Split( '-' )[0].Trim();

                                    Cursor = Cursors.Default;
                                    string text =
                                        string.Format(
                                            Application.ProductName + @" requires Microsoft® " +
                                            NorveTor.Database.MinimumSQLServerVersion.SQLVersionDescriptions[
                                                NorveTor.Database.MinimumSQLServerVersion.MinimumSQLServer] +
                                            @" or later, but " + theServer.DataSource + @" is running “" + version + " (" +
                                            smoServerVersion.ToString() + ")”.\r\n\r\n" +
                                            NorveTor.Database.MinimumSQLServerVersion.SQLVersionDescriptions[
                                                NorveTor.Database.MinimumSQLServerVersion.PreferedSQLServer] +
                                            " Express Edition is available free from Microsoft.\r\n\r\nDo you want to download and install it now?\r\n",
                                            Application.ProductName,
                                            NorveTor.Database.MinimumSQLServerVersion.SQLVersionDescriptions[
                                                NorveTor.Database.MinimumSQLServerVersion.MinimumSQLServer]
                                                .Replace( "Server", @"Server®" ),
                                            theServer.DataSource, "“" + version + " (" +
                                            smoServerVersion.ToString() + ")”" );

                                    Cursor = Cursors.Default;

                                    DialogResult result = MBMessageBox.mbMsgBox( text,
                                        MBMessageBoxButtons.YesNo );

                                    if( result == DialogResult.Yes )
                                    {
                                        // Yes upgrades the same instance. DownloadSQLExpress
                                        // treats the 'upgrade to' action as needing a system
                                        // restart.
                                        DownloadSQLExpress( theServer.InstanceName, @"upgrade to" );
                                    }

                                    DownloadSQLExpress_Link.Visible = CanInstallSQL;
                                    cmbServerName.Focus();
                                }
                                else
                                {
                                    throw new Exception(
                                        @"The SQL Server instance you are trying to connect to does not meet the minimum version requirements." );
                                }
                            }
                        }
                    }
                    catch( NorveTor.SQL.Exceptions.LoginFailureException lfe )
                    {
                        // With a UI, a login failure is logged and shown through its ToString
                        // text. Without one, the exception is rethrown with its original stack.
                        if( hasUI )
                        {
                            Log.Exception( lfe );
                            MBMessageBox.mbMsgBox( lfe.ToString() );
                            DownloadSQLExpress_Link.Visible = CanInstallSQL;
                            cmbServerName.Focus();
                        }
                        else
                        {
                            throw;
                        }
                    }
                    catch( NorveTor.SQL.Exceptions.SQLException sqle )
                    {
                        // Database-layer errors get a generic failure message with the exception
                        // text. The cursor is reset first so the message box is not shown under a
                        // wait cursor.
                        if( hasUI )
                        {
                            Log.Exception( sqle );
                            Cursor = Cursors.Default;
                            MBMessageBox.mbMsgBox(
                                string.Format( "Failed to connect to the specified SQL Server.\r\n\r\n{0}",
                                sqle.ToString() ) );
                            DownloadSQLExpress_Link.Visible = CanInstallSQL;
                            cmbServerName.Focus();
                        }
                        else
                        {
                            throw;
                        }
                    }
                    catch( Exception ex )
                    {
                        // Also receives exceptions thrown on purpose above, such as the file-share
                        // IOException, so with a UI those are shown a second time through this
                        // message.
                        if( hasUI )
                        {
                            Log.Exception( ex );
                            Cursor = Cursors.Default;
                            MBMessageBox.mbMsgBox(
                                string.Format( "Failed to connect to the specified SQL Server.\r\n\r\n{0}",
                                ex.ToString() ) );
                            DownloadSQLExpress_Link.Visible = CanInstallSQL;
                            cmbServerName.Focus();
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the global database if it does not exist, logging any creation failure. The
        /// database then counts as valid only when its marker extended property equals the fixed
        /// identifier in the code. Any exception, including one from opening the database, gives
        /// false, and Connect then exits the application.
        /// </summary>
        private static bool EnsureSageGlobalDatabaseExists( NorveTor.SQL.Server server )
        {
            var result = false;
            try
            {
                // attempt to create the Global Database if it doesn't exist. This function handles if the DB already exist
                if( !server.DoesGlobalDatabaseExist() )
                {
                    try
                    {
                        server.CreateGlobalDatabase();
                    }
                    catch(Exception ex )
                    {
                        Log.Exception( ex );
                    }
                }
                // verify that the Global Database is valid
                using( var db = server.GetGlobalDatabase() )
                {
                    // Only an exact ordinal match of the marker property marks the database as
                    // valid.
                    result = db.GetExtendedProperty_String( "GlobalDatabaseMarker" ) ==
                        "09C00A6B-A5D3-4488-AEBF-395F08A61B60";
                }
            }
            catch( Exception ex )
            {
                Log.Exception( ex );
            }

            return result;
        }

        /// <summary>
        /// In cloud mode with an ID present, reads every cloud login visible to the current email
        /// and mirrors each other user onto the server. A SQL login is created with that user's
        /// bootstrap password if missing, then sysadmin membership is added or removed to match
        /// IsSystemAdministrator. Each login's failure is logged and the loop moves on.
        /// </summary>
        private static void EnsureAllSageCloudLoginsExist( NorveTor.SQL.Server server )
        {
            try
            {
                if( Cloud.IsSageCloud() && SageID.IsSageID() )
                {
                    string Email = SageID.GetUserSageIDEmail();

                    if( !string.IsNullOrEmpty( Email ) )
                    {
                        foreach( Cloud.Login login in Cloud.Login.GetLogins( Email ) )
                        {
                            // The case-insensitive comparison skips the signed-in user's own
                            // login.
                            if( !string.Equals( Email, login.Email, StringComparison.OrdinalIgnoreCase ) )
                            {
                                try
                                {
                                    if( !( server.HasLogin( login.Email ) ) )
                                    {
                                        server.CreateLogin( login.Email, Server.Authentication.SQLServer, SageID.GetBootStrapPassword( login.Email ) );
                                    }

                                    if( login.IsSystemAdministrator )
                                    {
                                        server.AddLoginToSysAdminRole( login.Email );
                                    }
                                    else
                                    {
                                        server.RemoveLoginFromSysAdminRole( login.Email );
                                    }
                                }
                                catch( Exception ex )
                                {
                                    Log.Exception( ex );
                                }
                            }
                        }
                    }
                    else
                    {
                        // An empty email only logs an error, and no logins are mirrored.
                        Log.Error( "Sage.SageID.GetUserSageIDEmail() returned null or String.Empty." );
                    }
                }
            }
            catch( Exception ex )
            {
                Log.Exception( ex );
            }
        }

        /// <summary>
        /// Drops the telemetry database only when the login used by this connection is sysadmin.
        /// Failures are logged rather than raised.
        /// </summary>
        private static void DropSageApplicationTelemetryDatabase( NorveTor.SQL.Server server )
        {
            try
            {
                if( server.IsLoginSysAdmin( server.UserName ) )
                {
                    server.DropAppTelDatabase( "SageApplicationTelemetry" );
                }
            }
            catch( Exception ex )
            {
                Log.Exception( ex );
            }
        }

  private void DropBuiltInUsersLogin( NorveTor.SQL.Server server )
  {
    try
    {
      if ( !Settings.Shared.IsSet( "DontDropBuiltInUsersLogin" ) )
      {
        // Runs against master. The transient exception the comment below mentions is caught and
        // logged by the outer handler.
        using( var db = server.GetMasterDatabase() )
        {
          // this throws a temporary exception on Japanese SQL 2014 Express and 2016 Express servers
          db.ExecuteNonQuery(
            @"IF (EXISTS(SELECT * FROM [sys].[syslogins] WHERE [name] = N'BUILTIN\users')) DROP LOGIN [BUILTIN\users];" );
        }
      }
    }
    catch( Exception ex )
    {
      Log.Exception( ex );
    }
  }

  /// <summary>
  /// Renames each directory under User Data from the underscore form to the '¦' form, at most once
  /// per application settings store. The completion flag is set only when every rename succeeded.
  /// Otherwise the failures go to RepairFailures.txt and a message box, and the whole pass runs
  /// again on the next connection.
  /// </summary>
  private void OneTimeUserDirectoryRename()
  {
    using ( new ScopeLogger() )
    {
      if ( !Settings.Application.IsSet( "OneTimeUserDirectoryRenameCompleted" ) )
      {
        try
        {
          // For a local account the domain equals the machine name, so the host is taken from the
          // share path instead. '\\HOST\Share' splits on '\' into '', '', 'HOST', 'Share', and
          // index 2 gives 'HOST'.
          string domain = System.Environment.UserDomainName;

          if ( domain.Equals( System.Environment.MachineName, StringComparison.OrdinalIgnoreCase ) )
            domain = PathHelper.ProductShareName.Split( '\\' )[2];

          var directoriesWithProblems = new List<string>();

          string userDir = Path.Combine( PathHelper.CommonDataDirectoryOnServer, "User Data" );

          // Directories without an underscore are left as they are.
          foreach ( string dir in Directory.GetDirectories( userDir ) )
          {
            string name = Path.GetFileName( dir );
            // Exactly one underscore and no '¦': the underscore becomes the delimiter, so 'PC_bob'
            // becomes 'PC¦bob'.
            if ( name.Contains( "_" ) && ( name.IndexOf( "_", StringComparison.OrdinalIgnoreCase ) ==
                                         name.LastIndexOf( "_", StringComparison.OrdinalIgnoreCase ) ) && !name.Contains( "¦" ) ) // but no "¦"
            {
              string goodName = Path.Combine( userDir, name.Replace( "_", "¦" ) );

              try
              {
                Directory.Move( dir, goodName );
              }
              catch ( Exception e )
              {
                Log.Exception( e );
                directoriesWithProblems.Add( dir );
              }
            }
            else if ( name.Contains( "_" ) && name.Contains( "¦" ) )
            {
              // Should be no fix needed.  Two underscores, but the right delimiter.
            }
            else if ( name.Contains( "_" ) &&
                      ( name.IndexOf( "_", StringComparison.OrdinalIgnoreCase ) !=
                        name.LastIndexOf( "_", StringComparison.OrdinalIgnoreCase ) ) )
            {
              // With several underscores, only a known prefix can be split. With domain CORP,
              // 'CORP_bob_smith' becomes 'CORP¦bob_smith', and the later underscores stay in the
              // user name.
              if ( name.StartsWith( domain + "_" ) ) // do an explicit replace of the first underscore for this case
              {
                var nameNoDir = Path.GetFileName( name );
                string goodName = Path.Combine( userDir,
                  $"{domain}¦{nameNoDir.Substring( domain.Length + 1 )}" );

                try
                {
                  Directory.Move( dir, goodName );
                }
                catch ( Exception e )
                {
                  Log.Exception( e );
                  directoriesWithProblems.Add( dir );
                }
              }
              else
              if ( name.StartsWith( System.Environment.MachineName + "_" ) )
              {
                // The same split for a machine-name prefix, tried only when the domain prefix does
                // not match.
                var nameNoDir = Path.GetFileName( name );
                string goodName = Path.Combine( userDir,
                  $"{System.Environment.MachineName}¦{nameNoDir.Substring( System.Environment.MachineName.Length + 1 )}" );

                try
                {
                  Directory.Move( dir, goodName );
                }
                catch ( Exception e )
                {
                  Log.Exception( e );
                  directoriesWithProblems.Add( dir );
                }
              }
              else
                directoriesWithProblems.Add( dir );
            }
          }

          // Names with several underscores and neither prefix are never renamed automatically, so
          // they appear in the failure list on every run.
          if ( directoriesWithProblems.Count > 0 )
          {
            string message =
              $"Failure while performing the one-time repair to user directories.\r\n\r\nThe following directories could not be renamed:\r\n{string.Join( System.Environment.NewLine, directoriesWithProblems.ToArray() )}\r\n\r\nPlease manually rename these directories or contact Sage support.\r\n\r\nThe name of the directories should be MachineName¦UserName or DomainName¦UserName." +
              "\r\n\r\nBecause the domain name has an underscore and/or the user name has an underscore, Database Administration was unable to determine the proper correction." +
              "\r\n\r\nThe desired delimiter character '¦' (Unicode U+00A6) is not a standard pipe character and cannot be typed with a normal keyboard."
              + $"\r\n\r\nPlease copy the delimiter character from the file '{Path.Combine( userDir, "RepairFailures.txt" )}' into the clipboard and manually correct the directory name(s). \r\n";
            // The text file contains the '¦' character so it can be copied. The file is rewritten
            // on every failing run.
            File.WriteAllText( Path.Combine( userDir, "RepairFailures.txt" ), message );
            MBMessageBox.mbMsgBox( message );
          }
          else
          {
            // FlipSetting marks the pass as complete, and the outer IsSet check then skips this
            // method on later connections.
            Settings.Application.FlipSetting( "OneTimeUserDirectoryRenameCompleted" );
          }
        }
        catch ( Exception e )
        {
          Log.Exception( e );
        }
      }
    }
  }

    /// <summary>
    /// Gathers telemetry on a thread-pool task so Connect is not held up. The task builds its own
    /// server object from the values of Program.ConnectedServer.
    /// </summary>
    private void ReportAppTelInformation()
        {
            // We need to do this not on the UI thread.
            Task.Run(() =>
            {
                // Names the worker thread so that its log entries can be told apart.
                Log.SetCurrentThreadName("Report AppTel Information");
                using ( new ScopeLogger() )
                {
                    Sage.ApplicationTelemetry.AppTel.MachineData();

                    // Windows authentication is inferred from an empty stored password, not from
                    // the dialog's selection.
                    var server = Server_Extensions.CreateServer( Program.ConnectedServer.DataSource,
                      string.IsNullOrEmpty( Program.ConnectedServer.Password )
                        ? Server.Authentication.Windows
                        : Server.Authentication.SQLServer, Program.ConnectedServer.UserName, Program.ConnectedServer.Password );

                    Server_Extensions.RecordSQLServerInformation( server );
                }

            });
        }

  /// <summary>
  /// Warns only when the connection used the sa login and the current Windows user is also a
  /// sysadmin, so Windows authentication would have worked.
  /// </summary>
  private void WarnOnSALogin()
  {
    using ( new ScopeLogger() )
    {
      if( Program.ConnectedServer.UserName.Equals( "sa", StringComparison.OrdinalIgnoreCase ) &&
          Program.ConnectedServer.IsLoginSysAdmin( PathHelper.WindowsUserName ) )
      {
        MBMessageBox.mbMsgBox(
          $"You should only use the 'sa' login to connect to SQL Server instances in emergencies.\r\n" +
          $"\r\n" +
          $"Your windows authentication login ({PathHelper.WindowsUserName}) is " +
          $"a member of the sysadmin server role and should be used with Windows Authentication to " +
          $"connect to this SQL Server instance." );
      }
    }
  }

  /// <summary>
  /// Shows one of two end-of-life messages for version 12 instances unless IgnoreSQL2014EOLWarning
  /// is set. The Simulate settings force the version match and the past-cutoff wording. With a UI,
  /// the message appears on every connection.
  /// </summary>
  private void WarnAboutSQL2014EOL()
  {
    using ( new ScopeLogger() )
    {
      if ( Settings.Shared.IsSet( "IgnoreSQL2014EOLWarning" ) )
        return;

      if ( Settings.Shared.IsSet( "SimulateSQL2014Instance" ) ||
           Program.ConnectedServer.GetVersion().Major == 12 ) // 2014
      {
        var now = DateTime.Now;
        // Compares local time with a fixed cutoff in the code. After the cutoff, the wording says
        // support has already ended.
        if ( Settings.Shared.IsSet( "SimulateSQL2014EOL" ) || now > new DateTime( 2024, 07, 09 ) )
        {

          MBMessageBox.mbMsgBox( "SQL Server 2014 has reached its official end of life and \r\n" +
                                 "is no longer supported by Microsoft." + "\r\n\r\n" +
                                 "Sage strongly recommends that you upgrade this \r\nSQL Server instance." );
        }
        else
        {
          MBMessageBox.mbMsgBox( "SQL Server 2014 will reach its official end of life on \r\n" +
                                 "July 9, 2024. Microsoft will not support it after this date." + "\r\n\r\n" +
                                 "Sage strongly recommends that you upgrade this \r\nSQL Server instance before that date." );
        }
      }
    }
  }

    /// <summary>
    /// Writes eight installer batch scripts from embedded resources into path, replacing any files
    /// with the same names. A missing or invalid directory makes WriteAllText throw to the caller.
    /// </summary>
    internal static void CreateBatchFiles( string path )
    {
      using ( new ScopeLogger() )
      {
        File.WriteAllText( Path.Combine( path, "InstallSQL2014InstanceFromMedia.bat" ),
          Resource1.InstallSQL2014InstanceFromMedia );
        File.WriteAllText( Path.Combine( path, "InstallSQL2016InstanceFromMedia.bat" ),
          Resource1.InstallSQL2016InstanceFromMedia );
        File.WriteAllText( Path.Combine( path, "InstallSQL2017InstanceFromMedia.bat" ),
          Resource1.InstallSQL2017InstanceFromMedia );
        File.WriteAllText( Path.Combine( path, "InstallSQL2019InstanceFromMedia.bat" ),
          Resource1.InstallSQL2019InstanceFromMedia );
        File.WriteAllText( Path.Combine( path, "InstallSQL2022InstanceFromMedia.bat" ),
          Resource1.InstallSQL2022InstanceFromMedia );
        File.WriteAllText( Path.Combine( path, "InstallSQL2022ExpressInstanceFromDownload.bat" ),
          Resource1.InstallSQL2022ExpressInstanceFromDownload );
        File.WriteAllText( Path.Combine( path, "UpgradeToSQL2022ExpressFromDownload.bat" ),
          Resource1.UpgradeToSQL2022ExpressFromDownload );
        File.WriteAllText( Path.Combine( path, "UpgradeToSQL2022FromMedia.bat" ),
          Resource1.UpgradeToSQL2022FromMedia );
      }
    }

    /// <summary>
    /// Compares free space on the drive holding the Windows system directory with the required
    /// size. The arithmetic is done in decimal, so 6 GB becomes 6,442,450,944 bytes without int
    /// overflow. The SimulateLowDriveSpaceForSQL setting forces false.
    /// </summary>
    private bool EnoughSpaceOnRootDriveForSQLExpress()
    {
      var gigs = ( decimal )SqlInstallation.GetRequiredSpaceInGB();

            using (new ScopeLogger())
            {
                if (Settings.Shared.IsSet("SimulateLowDriveSpaceForSQL"))
                    return false;

                var rootDirInfo = new DriveInfo( Path.GetPathRoot( System.Environment.SystemDirectory ) );
                return rootDirInfo.AvailableFreeSpace > gigs * 1024 * 1024 * 1024;
            }
    }

    /// <summary>
    /// Installs or upgrades SQL Server Express with updates and tools after checking for a pending
    /// Windows restart and enough disk space. A null instanceName means the default instance, and
    /// an action starting with 'upgrade' means a restart is needed afterwards. Whatever the
    /// outcome, including a declined prompt, the tail resets the progress UI and calls
    /// SetControlStates.
    /// </summary>
    private void DownloadSQLExpress( string instanceName, string action )
    {
      using ( new ScopeLogger() )
      {
        // A pending Windows update restart blocks the install entirely, and nothing else in the
        // method runs.
        if( Sage.Environment.OS.UpdateRestartRequired() )
        {
          MBMessageBox.mbMsgBox(
            "Before you can install SQL Server, Windows needs to restart this machine.\r\n\r\nAfter " +
            "restarting the machine, install any pending Windows Updates, and restart once more." );
          return;
        }

        // Too little space shows the requirement and offers the link again, without touching
        // CurrentlyDownloading.
        if ( !EnoughSpaceOnRootDriveForSQLExpress() )
        {
          MBMessageBox.mbMsgBox($"There is insufficient hard disk space to install {SqlInstallation.Description}.\r\n\r\n{SqlInstallation.Description} requires at least {SqlInstallation.GetRequiredSpaceInGB():N0} GB of free space on your system drive.");
          DownloadSQLExpress_Link.Visible = CanInstallSQL;
          return;
        }

        using ( new WaitCursor( this ) )
        {
          // DoEvents lets the wait cursor paint, but it also lets queued clicks run.
          Application.DoEvents();

          // When CurrentlyDownloading is already true, the install block is skipped and only the
          // reset steps below run.
          if ( !CurrentlyDownloading )
          {
            CurrentlyDownloading = true;

            // Only the prefix is checked, so 'upgrade to' counts as an upgrade and 'install' does
            // not.
            bool upgradeAction = action.StartsWith( "upgrade" );
            if ( MBMessageBox.mbMsgBox(
              "Click OK to " + action + ":" + SqlInstallation.Everything_InstallList + "\r\n\r\nThis should take about 10 to 15 minutes.\r\n\r\n" +
              ( upgradeAction ? "A system restart will be required." : "" ),
              MBMessageBoxButtons.OKCancel ) == DialogResult.OK )
            {
              using ( new WaitCursor( this ) )
              {
                DownloadPercent.Visible = true;
                DownloadSQLExpress_Link.Visible = false;
                CurrentlyDownloading = true;
                btnConnect.Enabled = false;
                Application.DoEvents();

                // Null selects the default instance, as used by the collation-failure offer in
                // Connect.
                if ( instanceName == null )
                  instanceName = SqlInstallation.DefaultInstanceName;

                var processResult = new List<int>();
                // downloadCancel is passed by reference, so Cancel or a later successful Connect
                // can flip it while the install runs. Progress is written into the DownloadPercent
                // label and exit codes are appended to processResult.
                if ( SqlInstallation.InstallSQLExpressWithUpdatesAndTools( SqlInstallation.SQL_CU_SSMS,
                  instanceName, DownloadPercent, processResult, ref downloadCancel ) )
                {
                  // Exit code 3010 counts as restart-needed. On restart, the SQL service is
                  // stopped and OK schedules a reboot in five seconds through shutdown.exe, then
                  // exits the application.
                  if ( processResult.Contains( 3010 ) ||
                       upgradeAction ) // Needs restart (true for upgrades since the client tools get uninstalled and installed again.)
                  {
                    Program.ConnectedServer?.StopLocalSQLService();

                    if ( MBMessageBox.mbMsgBox(
                      "A system restart is required to complete the " + SqlInstallation.SQL_CU_SSMS[0].Name +
                      " installation.\r\n\r\nClick OK to restart this computer now.",
                      MBMessageBoxButtons.OK ) == DialogResult.OK )
                    {
                      Process.Start( "shutdown.exe", "-r -t 5" );
                      Application.Exit();
                    }
                  }
                  else if ( !string.IsNullOrEmpty( SqlInstallation.SQLPassword ) )
                  {
                    // A non-empty SqlInstallation.SQLPassword means the install generated an sa
                    // password. It is shown and saved to a file, the interceptor flag is cleared,
                    // and SetControlStates switches Microsoft accounts to the create-login layout.
                    MBMessageBox.mbMsgBox( SqlInstallation.InstallationSuccessfulMessageText(
                      instanceName, SqlInstallation.SQLPassword ) );
                    SavePasswordFile( instanceName, "sa", SqlInstallation.SQLPassword );
                    Settings.Shared.ClearSetting( "InterceptorInstalled" );
                    SetControlStates();
                    // With WarnForMicrosoftAccounts set, the user box is cleared and focused;
                    // focus then moves to Connect on the next line in either case.
                    if ( Settings.Shared.IsSet( "WarnForMicrosoftAccounts" ) )
                    {
                      txtUserName.Text = "";
                      txtUserName.Focus();
                    }

                    btnConnect.Focus();
                  }
                }
                else
                {
                  // On failure the exit codes are logged, and the sa password is still saved to a
                  // file when it is non-empty.
                  Log.Error( "Failed to install SQL Server, CU, or SSMS." );
                  Log.Error( "Return codes: " + string.Join( ", ", processResult ) );
                  SavePasswordFile( instanceName, "sa", SqlInstallation.SQLPassword );
                }
              }
            }
          }

          // The tail runs after every path through the block above, leaving Connect enabled and
          // the link hidden.
          DownloadPercent.Visible = false;
          DownloadSQLExpress_Link.Visible = false;
          CurrentlyDownloading = false;
          btnConnect.Enabled = true;
          Cursor.Current = Cursors.Arrow;
          Cursor = Cursors.Arrow;
          SetControlStates();
          Application.DoEvents();
        }
      }
    }

    /// <summary>
    /// downloadCancel is set before closing so that an install still running sees the request.
    /// </summary>
    private void btnCancel_Click( object sender, EventArgs e )
        {
            using ( new ScopeLogger() )
            {
                downloadCancel = true;
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

    /// <summary>
    /// Keeps a history of six server names. When the server has changed, each previous slot shifts
    /// down one place and slot 5 is dropped. For example, last A and previous1 B, then a connection
    /// to C, give last C, previous1 A, previous2 B; connecting to C again changes nothing.
    /// </summary>
    private void SaveConnectionSettings()
    {
      using ( new ScopeLogger() )
      {
        if ( cmbServerName.Text != Main.ConnectToServer_LastServerName )
        {
          Main.ConnectToServer_PreviousServer5 =
            Main.ConnectToServer_PreviousServer4;
          Main.ConnectToServer_PreviousServer4 =
            Main.ConnectToServer_PreviousServer3;
          Main.ConnectToServer_PreviousServer3 =
            Main.ConnectToServer_PreviousServer2;
          Main.ConnectToServer_PreviousServer2 =
            Main.ConnectToServer_PreviousServer1;
          Main.ConnectToServer_PreviousServer1 =
            Main.ConnectToServer_LastServerName; // this was the previous server name
          Main.ConnectToServer_LastServerName =
            cmbServerName.Text; // this is the new one
        }

        Main.ConnectToServer_AuthenticationMode =
          cmbAuthentication.SelectedIndex;

        if ( txtUserName.Enabled )
          Main.ConnectToServer_LastLoginName =
            txtUserName.Text;

        // Saves the settings object through Properties.Settings.Default after the values above are
        // assigned.
        SMB.DatabaseAdministration.Properties.Settings.Default.Save();
      }
    }

    /// <summary>
    /// A quick enable check on every text change. SetControlStates may later replace it with its
    /// fuller rules.
    /// </summary>
    private void cmbServerName_TextChanged( object sender, EventArgs e )
    {
      using ( new ScopeLogger() )
        btnConnect.Enabled = cmbServerName.Text.Trim().Length > 0 && !CurrentlyDownloading;
    }

    /// <summary>
    /// Conditional('DEBUG') removes calls to this method from non-DEBUG builds, so the relative
    /// path applies only to debug runs.
    /// </summary>
    [Conditional( "DEBUG" )]
    private static void UseDevMachineDirname( ref string dirName )
    {
            dirName = @".\..\..\..\SageIdShim\bin\Debug\SageIDShim.exe.WebView2";
    }

    /// <summary>
    /// When the WebView2 data folder is absent under the program directory, creates one under
    /// ProgramData and grants BUILTIN\Users full control, inherited by subfolders and files. It
    /// then makes the program-directory path a directory symbolic link to that folder. If the
    /// source path already exists, nothing is done; failures are logged.
    /// </summary>
    private static void CreateSageIDDirsWithPerms()
    {
            string srcPath = System.Environment.ExpandEnvironmentVariables(@"%ProgramFiles(x86)%\Sage\Sage 100 Contractor SQL\SageIDShim\SageIDShim.exe.WebView2");
            string destPath = System.Environment.ExpandEnvironmentVariables(@"%ProgramData%\Sage\Sage 100 Contractor SQL\SageIDShim.exe.WebView2");

            try
            {
                if (Directory.Exists(srcPath) == false)
                {
                    Directory.CreateDirectory(destPath);

                    DirectorySecurity security = Directory.GetAccessControl(destPath);
                    SecurityIdentifier user = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                    security.AddAccessRule(new FileSystemAccessRule(user, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit  , PropagationFlags.None, AccessControlType.Allow));

                    DirectoryInfo dInfo = new DirectoryInfo(destPath);
                    dInfo.SetAccessControl(security);

                    // A false return is only logged and is not retried.
                    bool ok = CreateSymbolicLink(srcPath, destPath, 1); // 1 is Directory.
                    if (ok)
                    {
                        Log.Diagnostic($"Created symbolic link from “{srcPath}” to “{destPath}”.");
                    }
                    else
                    {
                        Log.Error("Failed to create symbolic link from “" + srcPath + "” to “" + destPath + "”.");
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed to create symbolic link from “" + srcPath + "” to “" + destPath + "”.");
                Log.Exception(ex);
            }
    }

    /// <summary>
    /// Shows the ID sign-in. When stored ID info can be read, it switches to SQL authentication
    /// with the email and bootstrap password and locks those fields. A cancelled sign-in closes the
    /// dialog through btnCancel_Click. Returns true only when the fields were filled.
    /// </summary>
    private bool UseSageID()
        {
            bool settingsUpdated = false;

            if ( SageID.Login( this, Application.ProductName + " - Log into Sage ID" ) )
            {
                string Email, Password, BootStrapPassword;
                DateTime Expiration;
                if( SageID.GetUsersSageIDInfo( out Email, out Password, out BootStrapPassword, out Expiration ) )
                {
                    // Setting the index raises cmbAuthentication_SelectedIndexChanged when it
                    // changes, and that handler refills the user box. The email and password
                    // assigned next overwrite it.
                    cmbAuthentication.SelectedIndex = 1;
                    txtUserName.Text = Email;
                    txtPassword.Text = BootStrapPassword;
                    txtUserName.Enabled = txtPassword.Enabled = cmbAuthentication.Enabled = false;

                    settingsUpdated = true;
                }
            }
            else
            {
                btnCancel_Click( null, EventArgs.Empty );
            }

            return settingsUpdated;
        }

    /// <summary>
    /// On first display: applies stored ID credentials, or exits the application if that fails. It
    /// then focuses the first empty credential box and resumes an SQL install that a restart
    /// interrupted.
    /// </summary>
    private void ConnectToServer_Shown( object sender, EventArgs e )
    {
      using ( new ScopeLogger() )
      {
        this.EnsureVisible();

        // If the user created a Sage ID before we got to Shown,
        // pass the ID info into the connection data and attempt to connect to the server.
                if ( SageID.IsSageID() )
                {
                    if ( !UseSageID() )
                    {
                        Application.Exit();
                    }
                }

                // Focus goes to the user box when it is empty and to the password box otherwise.
                if( txtPassword.Enabled )
        {
          if( string.IsNullOrEmpty( txtUserName.Text ) )
            if( string.IsNullOrEmpty( txtUserName.Text ) )
              txtUserName.Focus();
            else
              txtPassword.Focus();
          else
            txtPassword.Focus();
        }

        // The stored instance name is cleared before installing, so the resume runs at most once
        // even if the install fails.
        if ( Settings.Application.IsSet( "SQLInstallRestart" ) )
        {
          string instanceName = Settings.Application.GetSetting( "SQLInstallRestart" );
          Settings.Application.ClearSetting( "SQLInstallRestart" );

          CurrentlyDownloading = true;
          DownloadSQLExpress_Link.Visible = false;
          DownloadPercent.Text = "Continuing SQL Server install…";
          DownloadPercent.Visible = true;
          btnConnect.Enabled = false;

          Application.DoEvents();

          using ( new WaitCursor( this ) )
          {
            var processResult = new List<int>();

            // The resume installs only SqlInstallation.CU, and exit code 3010 again leads to a
            // reboot prompt.
            if ( SqlInstallation.InstallSQLExpressWithUpdatesAndTools( SqlInstallation.CU,
              instanceName, DownloadPercent, processResult, ref downloadCancel ) )
            {
              if ( processResult.Contains( 3010 ) ) // Needs restart.
              {
                Program.ConnectedServer.StopLocalSQLService();

                if ( MBMessageBox.mbMsgBox(
                  "A system restart is required to complete the " + SqlInstallation.CU[0].Name +
                  " installation.\r\n\r\nClick OK to restart this computer now.",
                  MBMessageBoxButtons.OK ) == DialogResult.OK )
                {
                  Process.Start( "shutdown.exe", "-r -t 5" );
                  Application.Exit();
                }
              }
            }
          }

          DownloadPercent.Visible = false;
          DownloadSQLExpress_Link.Visible = false;
          CurrentlyDownloading = false;
          btnConnect.Enabled = true;
          Application.DoEvents();
        }
      }
    }

    /// <summary>
    /// One-shot timer: it fires once, a second after start, and disables itself. If no server has
    /// been found by then, the install link appears.
    /// </summary>
    private void CountdownToShowDownloadSQLExpressTimer_Tick( object sender, EventArgs e )
    {
      using ( new ScopeLogger() )
      {
        if ( cmbServerName.Items.Count == 0 )
        {
          DownloadSQLExpress_Link.Visible = CanInstallSQL;
        }

        CountdownToShowDownloadSQLExpressTimer.Enabled = false;
      }
    }

    /// <summary>
    /// Derives the target instance from the server text. 'PC\INST' gives INST with action 'upgrade
    /// to'. A name with no backslash, such as 'PC', gives 'PC' itself. An empty part, as in '' or
    /// 'PC\', falls back to the default instance with action 'install'. The credential inputs are
    /// locked during the call and unlocked afterwards.
    /// </summary>
    private void DownloadSQLExpress_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
    {
      using ( new ScopeLogger() )
      {
        downloadCancel = false;
        DownloadSQLExpress_Link.Visible = false;

        string[] parts = cmbServerName.Text.Split( '\\' );
        string instanceName = parts.Length == 1 ? parts[0] : parts[1];
        string action = @"upgrade to";

        if ( string.IsNullOrEmpty( instanceName ) )
        {
          instanceName = SqlInstallation.DefaultInstanceName;
          action = @"install";
        }

        txtPassword.Enabled = false;
        cbxSavePassword.Enabled = false;
        btnCancel.Enabled = false;
        lblShowPassword.Enabled = false;

        DownloadSQLExpress( instanceName, action );

        SetControlStates();
        cbxSavePassword.Enabled = true;
        txtPassword.Enabled = true;
        btnCancel.Enabled = true;
        lblShowPassword.Enabled = true;
      }
    }

    /// <summary>
    /// Polls every five seconds for running local instances. It adds new ones and puts the first
    /// one found into the server box when the box is empty.
    /// </summary>
    private void FindSQLServerTimer_Tick( object sender, EventArgs e )
    {
      using ( new ScopeLogger() )
      {
        var localServers = Server.EnumerateRunningLocalSQLServers();

        foreach ( var svr in localServers )
        {
          AddServer( svr );

          if ( string.IsNullOrEmpty( cmbServerName.Text ) )
            cmbServerName.Text = svr;
        }
      }
    }

    /// <summary>
    /// The link and timer check run first, then the full control-state refresh.
    /// </summary>
    private void cmbServerName_SelectedIndexChanged( object sender, EventArgs e )
    {
      using ( new ScopeLogger() )
        EnableSQLDownloadAlways();

      SetControlStates();
    }

    /// <summary>
    /// With the ShowDownloadSQL setting, the link is shown whenever CanInstallSQL allows and the
    /// countdown timer restarts, checking again after a second.
    /// </summary>
    private void EnableSQLDownloadAlways()
    {
      using ( new ScopeLogger() )
      {
        if ( Settings.Application.IsSet( "ShowDownloadSQL" ) )
        {
          DownloadSQLExpress_Link.Visible = CanInstallSQL;
          CountdownToShowDownloadSQLExpressTimer.Enabled = true;
        }
      }
    }

    /// <summary>
    /// F1 anywhere on the form opens help, and returning true marks the key as handled.
    /// </summary>
    protected override bool ProcessCmdKey( ref Message msg, Keys keyData )
    {
      using ( new ScopeLogger() )
      {
        if ( keyData == Keys.F1 )
        {
          ShowHelp();
          return true;
        }

        return base.ProcessCmdKey( ref msg, keyData );
      }
    }

    private void ConnectToServer_HelpButtonClicked( object sender, CancelEventArgs e )
    {
      using ( new ScopeLogger() )
        ShowHelp();
    }

    private void ShowHelp()
    {
      using ( new ScopeLogger() )
      {
        using ( HelpManager helpMgr = new HelpManager( HelpSystem.DatabaseAdministration ) )
        {
          // The help topic is chosen by casting the HelpFile value to int, and the manager is
          // disposed after the call.
          helpMgr.ShowHelp( (int)HelpFile.ConnectToSQLServer );
        }
      }
    }

        /// <summary>
        /// Each change re-runs the create-login checks, including the cached login lookup.
        /// </summary>
        private void txtUserName_TextChanged(object sender, EventArgs e)
        {
            // Update OK/Create button.
            SetControlStates();
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            // Update OK/Create button.
            SetControlStates();
        }

        /// <summary>
        /// Typing in the server box refreshes the control states and may show the install link
        /// again.
        /// </summary>
        private void cmbServerName_TextUpdate(object sender, EventArgs e)
        {
            SetControlStates();
            EnableSQLDownloadAlways();
        }

        /// <summary>
        /// Connects as sa with the generated SqlInstallation.SQLPassword, creates the SQL login
        /// typed in the dialog and adds it to sysadmin; a CreateLogin result of -1 counts as
        /// success. On success the generated password is cleared, so SetControlStates returns to
        /// the login layout, the password is saved to a file and Connect starts. On failure, the
        /// exception text is added to the error shown.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            var success = false;
            // The base error text is built before the attempt so that the catch block can append
            // the exception to it.
            var error = @"Failed to create SQL Server login '" + txtUserName.Text + @"'.";
            var instance = "";
            try
            {
                using (var theServer = Server_Extensions.CreateServer(cmbServerName.Text
                    , (Server.Authentication)cmbAuthentication.SelectedIndex
                    , "sa", SqlInstallation.SQLPassword))
                {
                    // The instance name is captured for the password file name before the server
                    // object is disposed.
                    instance = theServer.InstanceName;
                    // Sysadmin membership is added only after a successful create. Connect later
                    // requires it.
                    success = theServer.CreateLogin(txtUserName.Text, Server.Authentication.SQLServer, txtPassword.Text) == -1;
                    if (success)
                    {
                        theServer.AddLoginToSysAdminRole(txtUserName.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                error += $"\r\n\r\n{ex}";
            }

            if (success)
            {
                SqlInstallation.SQLPassword = string.Empty;
                SavePasswordFile(instance, txtUserName.Text, txtPassword.Text);
                SetControlStates();
                btnConnect.Enabled = false; // We need to allow a time for the login to show.
                // Connect runs with the dialog's values, now the new login and its password under
                // the SQL authentication that the Microsoft-account layout forces.
                btnConnect_Click(this, null);
            }
            else
            {
                MessageBox.Show(this, error, "Create SQL Login Failure"
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);

                SetControlStates();
            }
        }

        private void txtPasswordConfirm_TextChanged(object sender, EventArgs e)
        {
            SetControlStates();
        }

        /// <summary>
        /// The password stays visible only while the eye label is pressed. Releasing the button or
        /// moving off the label hides it again.
        /// </summary>
        private void lblShowPassword_MouseDown(object sender, MouseEventArgs e)
        {
            txtPassword.UseSystemPasswordChar = false;
            txtPasswordConfirm.UseSystemPasswordChar = false;
        }

        private void lblShowPassword_MouseLeave(object sender, EventArgs e)
        {
            txtPassword.UseSystemPasswordChar = true;
            txtPasswordConfirm.UseSystemPasswordChar = true;
        }

        private void lblShowPassword_MouseUp(object sender, MouseEventArgs e)
        {
            txtPassword.UseSystemPasswordChar = true;
            txtPasswordConfirm.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// Writes the password as text to a file in the user's Documents subfolder, then passes the
        /// path to Sage.IO.File.Encrypt. For login sa and instance X the file is named 'sa password
        /// for “X”.txt'. An empty password writes nothing.
        /// </summary>
        private void SavePasswordFile(string instanceName, string login, string password)
        {
            if (string.IsNullOrEmpty(password))
                return;

            var RalviZoDirectory = System.Environment.ExpandEnvironmentVariables(@"%USERPROFILE%\Documents\Sage 100 Contractor");
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(RalviZoDirectory);

            var password_file = Path.Combine(RalviZoDirectory, login + @" password for “" + instanceName +@"”.txt");
            File.WriteAllText(password_file, password);
            Sage.IO.File.Encrypt(password_file);
        }

        /// <summary>
        /// Wired to the generate label. Filling both boxes with the same generated password raises
        /// their TextChanged handlers, so SetControlStates checks the pair again.
        /// </summary>
        private void label6_Click(object sender, EventArgs e)
        {
            txtPassword.Text = txtPasswordConfirm.Text = SqlInstallation.CreatePassword();
        }

        /// <summary>
        /// Runs once a second. A machine update in progress closes the dialog with Cancel.
        /// </summary>
        private void UpdateInProgress_Timer_Tick( object sender, EventArgs e )
        {
      if ( Sage.Environment.Machine.IsUpdateInProgress() )
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container that owns the timers and tooltip; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// Enabled at design time with a one-second interval. Its handler turns it off after the
        /// first tick.
        /// </summary>
        private System.Windows.Forms.Timer CountdownToShowDownloadSQLExpressTimer;
        private System.Windows.Forms.LinkLabel DownloadSQLExpress_Link;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label DownloadPercent;
        /// <summary>
        /// Enabled at design time with a five-second interval, and never stopped in this file.
        /// </summary>
        private System.Windows.Forms.Timer FindSQLServer_Timer;
        /// <summary>
        /// Internal access lets other code in the assembly read or set the server name and
        /// credentials.
        /// </summary>
        internal System.Windows.Forms.ComboBox cmbServerName;
        internal System.Windows.Forms.ComboBox cmbAuthentication;
        private System.Windows.Forms.Button btnConnect;
        internal System.Windows.Forms.TextBox txtPassword;
        internal System.Windows.Forms.TextBox txtUserName;
        internal System.Windows.Forms.TextBox txtPasswordConfirm;
        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Label lblShowPassword;
        private System.Windows.Forms.Label lblLoginCreateError;
        private System.Windows.Forms.Label lblReason;
        private System.Windows.Forms.Label lblConformPassword;
        private System.Windows.Forms.Label lblGeneratePassword;
        private System.Windows.Forms.CheckBox cbxSavePassword;
        private System.Windows.Forms.Timer UpdateInProgress_Timer;

        /// <summary>
        /// Disposes the components container, which owns the timers and tooltip, before the base
        /// form is disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. btnConnect and btnCreate share one position, and SetControlStates shows
        /// only one of them; the download link, progress label and reason label also share a
        /// position. AcceptButton makes Enter click Connect, and CancelButton maps Escape to
        /// Cancel. DPI scaling adjusts the pixel positions that SetControlStates uses to compute
        /// the height.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectToServer));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.cmbServerName = new System.Windows.Forms.ComboBox();
            this.cmbAuthentication = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.CountdownToShowDownloadSQLExpressTimer = new System.Windows.Forms.Timer(this.components);
            this.DownloadSQLExpress_Link = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblShowPassword = new System.Windows.Forms.Label();
            this.lblGeneratePassword = new System.Windows.Forms.Label();
            this.DownloadPercent = new System.Windows.Forms.Label();
            this.FindSQLServer_Timer = new System.Windows.Forms.Timer(this.components);
            this.txtPasswordConfirm = new System.Windows.Forms.TextBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.lblLoginCreateError = new System.Windows.Forms.Label();
            this.lblReason = new System.Windows.Forms.Label();
            this.lblConformPassword = new System.Windows.Forms.Label();
            this.cbxSavePassword = new System.Windows.Forms.CheckBox();
            this.UpdateInProgress_Timer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "SQL Server name:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "Authentication:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(19, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "User name:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 129);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(60, 15);
            this.label4.TabIndex = 3;
            this.label4.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(145, 126);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(252, 23);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            // 
            // cmbServerName
            // 
            this.cmbServerName.FormattingEnabled = true;
            this.cmbServerName.Location = new System.Drawing.Point(145, 38);
            this.cmbServerName.Name = "cmbServerName";
            this.cmbServerName.Size = new System.Drawing.Size(252, 23);
            this.cmbServerName.TabIndex = 0;
            this.cmbServerName.SelectedIndexChanged += new System.EventHandler(this.cmbServerName_SelectedIndexChanged);
            this.cmbServerName.TextUpdate += new System.EventHandler(this.cmbServerName_TextUpdate);
            this.cmbServerName.TextChanged += new System.EventHandler(this.cmbServerName_TextChanged);
            // 
            // cmbAuthentication
            // 
            this.cmbAuthentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAuthentication.FormattingEnabled = true;
            this.cmbAuthentication.Items.AddRange(new object[] {
            "Windows Authentication",
            "SQL Server Authentication"});
            this.cmbAuthentication.Location = new System.Drawing.Point(145, 67);
            this.cmbAuthentication.Name = "cmbAuthentication";
            this.cmbAuthentication.Size = new System.Drawing.Size(252, 23);
            this.cmbAuthentication.TabIndex = 1;
            this.cmbAuthentication.SelectedIndexChanged += new System.EventHandler(this.cmbAuthentication_SelectedIndexChanged);
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnConnect.Location = new System.Drawing.Point(231, 159);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(80, 28);
            this.btnConnect.TabIndex = 6;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(317, 159);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 28);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(145, 97);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(252, 23);
            this.txtUserName.TabIndex = 2;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // CountdownToShowDownloadSQLExpressTimer
            // 
            this.CountdownToShowDownloadSQLExpressTimer.Enabled = true;
            this.CountdownToShowDownloadSQLExpressTimer.Interval = 1000;
            this.CountdownToShowDownloadSQLExpressTimer.Tick += new System.EventHandler(this.CountdownToShowDownloadSQLExpressTimer_Tick);
            // 
            // DownloadSQLExpress_Link
            // 
            this.DownloadSQLExpress_Link.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.DownloadSQLExpress_Link.AutoSize = true;
            this.DownloadSQLExpress_Link.Location = new System.Drawing.Point(35, 193);
            this.DownloadSQLExpress_Link.Name = "DownloadSQLExpress_Link";
            this.DownloadSQLExpress_Link.Size = new System.Drawing.Size(139, 15);
            this.DownloadSQLExpress_Link.TabIndex = 8;
            this.DownloadSQLExpress_Link.TabStop = true;
            this.DownloadSQLExpress_Link.Text = "Install SQL Server Express";
            this.DownloadSQLExpress_Link.Visible = false;
            this.DownloadSQLExpress_Link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.DownloadSQLExpress_LinkClicked);
            // 
            // lblShowPassword
            // 
            this.lblShowPassword.AutoSize = true;
            this.lblShowPassword.Font = new System.Drawing.Font("Segoe UI Symbol", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblShowPassword.Location = new System.Drawing.Point(395, 121);
            this.lblShowPassword.Margin = new System.Windows.Forms.Padding(0);
            this.lblShowPassword.Name = "lblShowPassword";
            this.lblShowPassword.Size = new System.Drawing.Size(38, 32);
            this.lblShowPassword.TabIndex = 5;
            this.lblShowPassword.Text = "👁";
            this.lblShowPassword.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.lblShowPassword, "Press to reveal your password.");
            this.lblShowPassword.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblShowPassword_MouseDown);
            this.lblShowPassword.MouseLeave += new System.EventHandler(this.lblShowPassword_MouseLeave);
            this.lblShowPassword.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblShowPassword_MouseUp);
            // 
            // lblGeneratePassword
            // 
            this.lblGeneratePassword.AutoSize = true;
            this.lblGeneratePassword.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblGeneratePassword.Location = new System.Drawing.Point(399, 154);
            this.lblGeneratePassword.Name = "lblGeneratePassword";
            this.lblGeneratePassword.Size = new System.Drawing.Size(31, 25);
            this.lblGeneratePassword.TabIndex = 12;
            this.lblGeneratePassword.Text = "🗲";
            this.toolTip1.SetToolTip(this.lblGeneratePassword, "Click to generate a password.");
            this.lblGeneratePassword.Visible = false;
            this.lblGeneratePassword.Click += new System.EventHandler(this.label6_Click);
            // 
            // DownloadPercent
            // 
            this.DownloadPercent.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.DownloadPercent.AutoSize = true;
            this.DownloadPercent.Location = new System.Drawing.Point(35, 193);
            this.DownloadPercent.Name = "DownloadPercent";
            this.DownloadPercent.Size = new System.Drawing.Size(109, 15);
            this.DownloadPercent.TabIndex = 7;
            this.DownloadPercent.Text = "Percent complete...";
            this.DownloadPercent.Visible = false;
            // 
            // FindSQLServer_Timer
            // 
            this.FindSQLServer_Timer.Enabled = true;
            this.FindSQLServer_Timer.Interval = 5000;
            this.FindSQLServer_Timer.Tick += new System.EventHandler(this.FindSQLServerTimer_Tick);
            // 
            // txtPasswordConfirm
            // 
            this.txtPasswordConfirm.Location = new System.Drawing.Point(145, 155);
            this.txtPasswordConfirm.Name = "txtPasswordConfirm";
            this.txtPasswordConfirm.Size = new System.Drawing.Size(252, 23);
            this.txtPasswordConfirm.TabIndex = 4;
            this.txtPasswordConfirm.UseSystemPasswordChar = true;
            this.txtPasswordConfirm.Visible = false;
            this.txtPasswordConfirm.TextChanged += new System.EventHandler(this.txtPasswordConfirm_TextChanged);
            // 
            // btnCreate
            // 
            this.btnCreate.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnCreate.Location = new System.Drawing.Point(231, 159);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(80, 28);
            this.btnCreate.TabIndex = 7;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Visible = false;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // lblLoginCreateError
            // 
            this.lblLoginCreateError.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblLoginCreateError.BackColor = System.Drawing.SystemColors.Control;
            this.lblLoginCreateError.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblLoginCreateError.ForeColor = System.Drawing.Color.Red;
            this.lblLoginCreateError.Location = new System.Drawing.Point(8, 190);
            this.lblLoginCreateError.Name = "lblLoginCreateError";
            this.lblLoginCreateError.Size = new System.Drawing.Size(21, 18);
            this.lblLoginCreateError.TabIndex = 9;
            this.lblLoginCreateError.Text = "⚠";
            this.lblLoginCreateError.Visible = false;
            // 
            // lblReason
            // 
            this.lblReason.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblReason.AutoSize = true;
            this.lblReason.Location = new System.Drawing.Point(35, 193);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new System.Drawing.Size(304, 15);
            this.lblReason.TabIndex = 10;
            this.lblReason.Text = "Passwords must contain at least one letter and one digit.";
            this.lblReason.Visible = false;
            // 
            // lblConformPassword
            // 
            this.lblConformPassword.AutoSize = true;
            this.lblConformPassword.Location = new System.Drawing.Point(19, 158);
            this.lblConformPassword.Name = "lblConformPassword";
            this.lblConformPassword.Size = new System.Drawing.Size(107, 15);
            this.lblConformPassword.TabIndex = 11;
            this.lblConformPassword.Text = "Confirm password:";
            // 
            // cbxSavePassword
            // 
            this.cbxSavePassword.AutoSize = true;
            this.cbxSavePassword.Location = new System.Drawing.Point(38, 157);
            this.cbxSavePassword.Name = "cbxSavePassword";
            this.cbxSavePassword.Size = new System.Drawing.Size(103, 19);
            this.cbxSavePassword.TabIndex = 6;
            this.cbxSavePassword.Text = "Save password";
            this.cbxSavePassword.UseVisualStyleBackColor = true;
            this.cbxSavePassword.Visible = false;
            // 
            // UpdateInProgress_Timer
            // 
            this.UpdateInProgress_Timer.Enabled = true;
            this.UpdateInProgress_Timer.Interval = 1000;
            this.UpdateInProgress_Timer.Tick += new System.EventHandler(this.UpdateInProgress_Timer_Tick);
            // 
            // ConnectToServer
            // 
            this.AcceptButton = this.btnConnect;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(432, 217);
            this.Controls.Add(this.cbxSavePassword);
            this.Controls.Add(this.lblConformPassword);
            this.Controls.Add(this.txtPasswordConfirm);
            this.Controls.Add(this.lblReason);
            this.Controls.Add(this.lblLoginCreateError);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.cmbAuthentication);
            this.Controls.Add(this.cmbServerName);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DownloadPercent);
            this.Controls.Add(this.DownloadSQLExpress_Link);
            this.Controls.Add(this.lblShowPassword);
            this.Controls.Add(this.lblGeneratePassword);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectToServer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect to SQL Server";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ConnectToServer_HelpButtonClicked);
            this.Load += new System.EventHandler(this.ConnectToServer_Load);
            this.Shown += new System.EventHandler(this.ConnectToServer_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
