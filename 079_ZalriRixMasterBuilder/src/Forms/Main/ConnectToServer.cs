using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorveTor.Database;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// The program's connect step: the user picks the SQL Server instance and signs in (Windows or
	/// SQL Server authentication). On success DatabaseConnection.Server is set, the choice is kept
	/// in MBMainMenu's ConnectToServer_ settings, ValidDatabases lists the companies this program
	/// can open there, and the dialog closes with OK.
	/// (Database administration, 019, has its own ConnectToServer that also installs and sets up
	/// servers; this one only connects.)
	/// </summary>
	internal class ConnectToServer : Form
	{
		private const int WindowsAuthentication = 0;
		private const int SqlServerAuthentication = 1;

		private Label lblServerName;
		private ComboBox cmbServerName;
		private Label lblAuthentication;
		private ComboBox cmbAuthentication;
		private Label lblUserName;
		private TextBox txtUserName;
		private Label lblPassword;
		private TextBox txtPassword;
		private Button btnConnect;
		private Button btnCancel;

		/// <summary>
		/// The companies on the connected server at the version this program needs and of the
		/// installed edition; empty until Connect succeeds.
		/// </summary>
		public List<DatabaseInfo_Extended> ValidDatabases { get; } = new List<DatabaseInfo_Extended>();

		public ConnectToServer()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblServerName = new Label();
			this.cmbServerName = new ComboBox();
			this.lblAuthentication = new Label();
			this.cmbAuthentication = new ComboBox();
			this.lblUserName = new Label();
			this.txtUserName = new TextBox();
			this.lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.btnConnect = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblServerName.AutoSize = true;
			this.lblServerName.Location = new Point(12, 18);
			this.lblServerName.Name = "lblServerName";
			this.lblServerName.Text = "Server name:";

			this.cmbServerName.Location = new Point(130, 14);
			this.cmbServerName.Name = "cmbServerName";
			this.cmbServerName.Size = new Size(280, 21);
			this.cmbServerName.TabIndex = 0;

			this.lblAuthentication.AutoSize = true;
			this.lblAuthentication.Location = new Point(12, 50);
			this.lblAuthentication.Name = "lblAuthentication";
			this.lblAuthentication.Text = "Authentication:";

			this.cmbAuthentication.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbAuthentication.Items.AddRange(new object[] { "Windows Authentication", "SQL Server Authentication" });
			this.cmbAuthentication.Location = new Point(130, 46);
			this.cmbAuthentication.Name = "cmbAuthentication";
			this.cmbAuthentication.Size = new Size(280, 21);
			this.cmbAuthentication.TabIndex = 1;
			this.cmbAuthentication.SelectedIndexChanged += new EventHandler(this.cmbAuthentication_SelectedIndexChanged);

			this.lblUserName.AutoSize = true;
			this.lblUserName.Location = new Point(12, 82);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Text = "Login:";

			this.txtUserName.Location = new Point(130, 78);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new Size(280, 20);
			this.txtUserName.TabIndex = 2;

			this.lblPassword.AutoSize = true;
			this.lblPassword.Location = new Point(12, 114);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Text = "Password:";

			this.txtPassword.Location = new Point(130, 110);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new Size(280, 20);
			this.txtPassword.TabIndex = 3;
			this.txtPassword.UseSystemPasswordChar = true;

			this.btnConnect.Location = new Point(254, 150);
			this.btnConnect.Name = "btnConnect";
			this.btnConnect.Size = new Size(75, 25);
			this.btnConnect.TabIndex = 4;
			this.btnConnect.Text = "Connect";
			this.btnConnect.UseVisualStyleBackColor = true;
			this.btnConnect.Click += new EventHandler(this.btnConnect_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(335, 150);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnConnect;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(424, 190);
			this.Controls.AddRange(new Control[] { this.lblServerName, this.cmbServerName, this.lblAuthentication, this.cmbAuthentication,
				this.lblUserName, this.txtUserName, this.lblPassword, this.txtPassword, this.btnConnect, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectToServer";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Connect to Server";
			this.Load += new EventHandler(this.ConnectToServer_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void ConnectToServer_Load(object sender, EventArgs e)
		{
			this.Text = "Connect to Server - " + GateKeeper.FullProdName;
			this.LoadSettings();
		}

		/// <summary>
		/// Fills the fields from the kept settings: the last server, the earlier ones to choose
		/// from, the last login and authentication.
		/// </summary>
		private void LoadSettings()
		{
			this.cmbServerName.Items.Clear();
			foreach (string server in new[] { MBMainMenu.ConnectToServer_LastServerName, MBMainMenu.ConnectToServer_PreviousServer1,
				MBMainMenu.ConnectToServer_PreviousServer2, MBMainMenu.ConnectToServer_PreviousServer3,
				MBMainMenu.ConnectToServer_PreviousServer4, MBMainMenu.ConnectToServer_PreviousServer5 })
			{
				if (!string.IsNullOrEmpty(server) && !this.cmbServerName.Items.Contains(server))
				{
					this.cmbServerName.Items.Add(server);
				}
			}
			this.cmbServerName.Text = MBMainMenu.ConnectToServer_LastServerName ?? string.Empty;
			this.txtUserName.Text = MBMainMenu.ConnectToServer_LastLoginName ?? string.Empty;
			this.cmbAuthentication.SelectedIndex =
				MBMainMenu.ConnectToServer_AuthenticationMode == SqlServerAuthentication ? SqlServerAuthentication : WindowsAuthentication;
		}

		private void cmbAuthentication_SelectedIndexChanged(object sender, EventArgs e)
		{
			bool sqlServerAuthentication = this.cmbAuthentication.SelectedIndex == SqlServerAuthentication;
			this.txtUserName.Enabled = sqlServerAuthentication;
			this.txtPassword.Enabled = sqlServerAuthentication;
		}

		private void btnConnect_Click(object sender, EventArgs e)
		{
			this.Connect();
		}

		/// <summary>
		/// Connects with what the fields hold (without the dialog shown, with the kept settings).
		/// On success the server becomes DatabaseConnection.Server and the dialog answers OK; on
		/// failure the user is told why and DatabaseConnection.Server is left as it was.
		/// </summary>
		public void Connect()
		{
			if (this.cmbServerName.Items.Count == 0 && this.cmbAuthentication.SelectedIndex < 0)
			{
				this.LoadSettings();
			}

			string serverName = this.cmbServerName.Text.Trim();
			if (serverName.Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the name of the SQL Server to connect to.");
				return;
			}

			bool sqlServerAuthentication = this.cmbAuthentication.SelectedIndex == SqlServerAuthentication;
			Server server = sqlServerAuthentication
				? new Server(serverName, this.txtUserName.Text.Trim(), this.txtPassword.Text)
				: new Server(serverName);

			using (new WaitCursor(this))
			{
				try
				{
					// Any failure to reach the server or to sign in throws here.
					server.EnumerateDatabases();
				}
				catch (Exception ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					server.Dispose();
					MBMessageBox.mbMsgBox("Unable to connect to the SQL Server “" + serverName + "”.\r\n\r\n" + ex.Message);
					return;
				}

				DatabaseConnection.Server = server;
				// The signed-in login is the program's user (usrlst.usrnme), which the company open,
				// the security groups and the ledger's user name read.
				GlobalConstants.CurUsr = server.CurrentLogin();
				ZalriRix.BusinessLogic.LedgerProps.CurrentUser = GlobalConstants.CurUsr;
				PathHelper.ProductShareName = MiddleMan.GetProductShareName(server);

				this.KeepSettings(serverName, sqlServerAuthentication);

				var requiredVersion = Database_Extensions.GetRequiredDatabaseVersion();
				var productEdition = GateKeeper.GetProductEdition();
				this.ValidDatabases.Clear();
				this.ValidDatabases.AddRange(server.EnumerateValidRalviZoDatabases_WithExtendedProperties(10)
					.Where(x => x.Version == requiredVersion && (int)x.Edition == (int)productEdition));
			}

			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The connected server becomes the last one; the earlier ones move down a slot.
		/// </summary>
		private void KeepSettings(string serverName, bool sqlServerAuthentication)
		{
			if (!string.Equals(MBMainMenu.ConnectToServer_LastServerName, serverName, StringComparison.OrdinalIgnoreCase))
			{
				List<string> previous = new List<string> { MBMainMenu.ConnectToServer_LastServerName, MBMainMenu.ConnectToServer_PreviousServer1,
					MBMainMenu.ConnectToServer_PreviousServer2, MBMainMenu.ConnectToServer_PreviousServer3,
					MBMainMenu.ConnectToServer_PreviousServer4 };
				previous.RemoveAll(s => string.IsNullOrEmpty(s) || string.Equals(s, serverName, StringComparison.OrdinalIgnoreCase));
				while (previous.Count < 5)
				{
					previous.Add(string.Empty);
				}
				MBMainMenu.ConnectToServer_PreviousServer1 = previous[0];
				MBMainMenu.ConnectToServer_PreviousServer2 = previous[1];
				MBMainMenu.ConnectToServer_PreviousServer3 = previous[2];
				MBMainMenu.ConnectToServer_PreviousServer4 = previous[3];
				MBMainMenu.ConnectToServer_PreviousServer5 = previous[4];
			}
			MBMainMenu.ConnectToServer_LastServerName = serverName;
			MBMainMenu.ConnectToServer_AuthenticationMode = sqlServerAuthentication ? SqlServerAuthentication : WindowsAuthentication;
			if (sqlServerAuthentication)
			{
				MBMainMenu.ConnectToServer_LastLoginName = this.txtUserName.Text.Trim();
			}
		}
	}
}
