/*
 * A user control that manages administrators in two modes: company administrators stored in each
 * company database, and server logins held either on the connected SQL Server or, in cloud mode,
 * through the Cloud.Login API. SelectedOperationIndex, set from outside, picks the task; showing
 * the control or changing the company calls ConfigureFormForSelectedTask, which shows one set of
 * panels and loads that task's data. Input events call SetButtonEnablement to gate the action
 * button, and btnDoIt sends the current Operation to RunTask. RunTask disables the controls, runs
 * the database or cloud calls, and writes a status line to lblOutput. SqlLogins is a cache of
 * server logins that is reloaded after each change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.Messaging;
using static Twilio;
using NorveTor.Database;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Login = NorveTor.SQL.Server.Login;
using Authentication = NorveTor.SQL.Server.Authentication;
using Server = NorveTor.Database.Server_Extensions;

namespace ZalriRix.DatabaseAdministration.Admins_Tab
{
	public partial class Admins : UserControl
	{
		/// <summary>
		/// Cache of the connected server's logins, including NT AUTHORITY accounts. The pickers,
		/// the list view, the sysadmin comparison and deletion all read it. GetSqlServerLogins
		/// replaces it, and RunTask removes entries as logins are dropped.
		/// </summary>
		List<Login>						SqlLogins			= new List<Login>();
		List<Cloud.Login>				SppLogins			= new List<Cloud.Login>();

		/// <summary>
		/// The numeric values match SelectedOperationIndex for every task except index 1.
		/// GetCurrentOperation maps index 1 to NewCompanyAdmin or ModifyCompanyAdmins depending on
		/// whether the chosen company has any users.
		/// </summary>
		enum Operation
		{
			NewCompanyAdmin					= 0,
			ModifyCompanyAdmins				= 1,
			NewSystemLogin					= 2,
			ModifySystemLogin				= 3,
			RemoveSystemLogins				= 4,
		}

		/// <summary>
		/// Public so the host can choose the task before the control becomes visible.
		/// Admins_VisibleChanged reads it each time the control is shown.
		/// </summary>
		public int SelectedOperationIndex = 0;

		/// <summary>
		/// Cleared at the start of RunTask and set by btnCancel_Click. The login-removal loop
		/// checks it before each item, so a cancel takes effect between logins, never in the middle
		/// of one.
		/// </summary>
		bool UserHasCancelled		= false;

		public Admins()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sizes the embedded login panel to the company combo box and positions its rows at fixed
		/// offsets multiplied by UIManagement.DpiFactor, so the rows line up at any scaling. For
		/// example, with a factor of 1.5 the password row sits at 141.
		/// </summary>
		private void Admins_Load(object sender, EventArgs e)
		{
			createSqlLoginPanel.cmbAuthentication.Width	= cmbDatabases.Width;
			// The text boxes are 4 pixels narrower than the combo box, which keeps their right
			// edges inside the bordered area.
			createSqlLoginPanel.txtUserName.Width		= cmbDatabases.Width - 4;
			createSqlLoginPanel.txtPassword.Width		= cmbDatabases.Width - 4;

			createSqlLoginPanel.label2.Top				= (int)(4 * UIManagement.DpiFactor);
			createSqlLoginPanel.lblUserName.Top			= (int)(48 * UIManagement.DpiFactor);
			createSqlLoginPanel.txtUserName.Top			= (int)(48 * UIManagement.DpiFactor);
			createSqlLoginPanel.lblPassword.Top			= (int)(94 * UIManagement.DpiFactor);
			createSqlLoginPanel.txtPassword.Top			= (int)(94 * UIManagement.DpiFactor);
			createSqlLoginPanel.chkAddSysAdminRole.Top	= (int)(136 * UIManagement.DpiFactor);

			// In cloud mode only SQL Server authentication is offered, so the choice is fixed and
			// the combo box is locked.
			if (Cloud.IsSageCloud())
			{
				createSqlLoginPanel.cmbAuthentication.SelectedIndex	= (int)Authentication.SQLServer;
				createSqlLoginPanel.cmbAuthentication.Enabled		= false;
			}

			smbListView1.GridLines			= false;
			smbListView1.BorderStyle		= BorderStyle.None;

			// Starts disabled until SetButtonEnablement finds the inputs complete.
			btnDoIt.Enabled					= false;
		}

		/// <summary>
		/// Fills the company picker from DatabaseManager.Databases. The combo box is sorted, so the
		/// display order does not follow the source list.
		/// </summary>
		void LoadDatabaseList()
		{
			cmbDatabases.Items.Clear();

			foreach (DatabaseInfo dbInfo in DatabaseManager.Databases)
			{
				cmbDatabases.Items.Add(dbInfo.DatabaseName);
			}
		}

		/// <summary>
		/// Lists the logins that can be made company administrators. Only NT AUTHORITY\SYSTEM is
		/// left out, compared in upper case; other NT AUTHORITY accounts still appear.
		/// </summary>
		void LoadSqlServerLoginList()
		{
			cmbSqlLogins.Items.Clear();

			foreach (Login sqlLogin in this.SqlLogins)
			{
				if (sqlLogin.Name.ToUpper() != @"NT AUTHORITY\SYSTEM")
				{
					cmbSqlLogins.Items.Add(sqlLogin.Name);
				}
			}
		}

		/// <summary>
		/// Rebuilds the list as one checkbox column of server logins. With showAdminsAsChecked,
		/// each check mirrors IsSysAdmin and NT AUTHORITY\SYSTEM is included. Without it, every NT
		/// AUTHORITY account is skipped and nothing starts checked.
		/// </summary>
		void LoadSqlServerLoginListView(bool showAdminsAsChecked)
		{
			smbListView1.Clear();

			if (showAdminsAsChecked)
			{
				smbListView1.Columns.Add("System Logins (selected logins are system administrators)",
					smbListView1.Width - (int)(28 * UIManagement.DpiFactor)); //ADMIN-64102 Preserve scale for checkbox column
			}
			else
			{
				smbListView1.Columns.Add("System Logins", smbListView1.Width - 28);
			}

			// The column tag tells SMBListView the data type of the column.
			smbListView1.Columns[0].Tag		= ColumnDataType.String;

			foreach (Login sqlLogin in this.SqlLogins)
			{
				// Any name beginning with NT AUTHORITY takes this branch. Only SYSTEM can be added
				// here, and only in sysadmin mode, so other service accounts never appear in the
				// list.
				if (sqlLogin.Name.StartsWith("NT AUTHORITY", StringComparison.OrdinalIgnoreCase))
				{
					//Only add the login "NT AUTHORITY\SYSTEM" when administrators are shown as checked
					if (sqlLogin.Name.ToUpper() == @"NT AUTHORITY\SYSTEM" && showAdminsAsChecked)
					{
						ListViewItem item = new ListViewItem(sqlLogin.Name);
						item.Checked = sqlLogin.IsSysAdmin;

						smbListView1.Items.Add(item);
					}
				}
				else
				{
					ListViewItem item = new ListViewItem(sqlLogin.Name);
					if (showAdminsAsChecked)
					{
						item.Checked = sqlLogin.IsSysAdmin;
					}

					Log.Diagnostic($"LoadSqlServerLoginListView{"\t\t"}newItem.Text: {item.Text}{"\t"}Program.ConnectedServer.UserName: {Program.ConnectedServer.UserName}");

					// The login used for the current connection is greyed out so it stands apart.
					// smbListView1_ItemChecked stops its check state from being changed against
					// the user's own interest.
					if (item.Text.Equals(Program.ConnectedServer.UserName, StringComparison.OrdinalIgnoreCase))
					{
						item.ForeColor	= UIManagement.DisabledListItemColor;
					}

					smbListView1.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Reloads the SqlLogins cache only while a server connection exists. With no connection
		/// the old cache is kept, which may be empty.
		/// </summary>
		void GetSqlServerLogins()
		{
			if (Program.ConnectedServer != null)
			{
				this.SqlLogins = Program.ConnectedServer.GetServerLogins_IncludeNTAuthorityAccounts();
			}
		}

		/// <summary>
		/// Fills the cloud login picker with the email of each unlocked login visible to the
		/// caller's API login. Locked logins cannot be selected for editing.
		/// </summary>
		void LoadSppLoginList()
		{
			cmbSppLogins.Items.Clear();

			string sageIDEmail = SageID.GetUserSageIDEmail();
			foreach (Cloud.Login sppLogin in Cloud.Login.GetLogins(sageIDEmail))
			{
				if (!sppLogin.Locked)
				{
					cmbSppLogins.Items.Add(sppLogin.Email);
				}
			}
		}

		/// <summary>
		/// Builds a four-column list of unlocked cloud logins for the removal task. Email gets the
		/// width that remains after 480 and 28 scaled units are taken away. With a factor of 1 and
		/// a width of 609, that gives 101 pixels.
		/// </summary>
		void LoadSppSystemLoginListView()
		{
			smbListView1.Clear();
			smbListView1.Columns.Add("Email", smbListView1.Width - (int)(480 * UIManagement.DpiFactor) - (int)(28 * UIManagement.DpiFactor)); //ADMIN-64102 Preserve scale for checkbox column
			smbListView1.Columns.Add("First Name", (int)(140 * UIManagement.DpiFactor));
			smbListView1.Columns.Add("Last Name", (int)(152 * UIManagement.DpiFactor));
			// The System Admin column shows "Yes" or "No" text, not a check state, so checks in
			// this list only mark rows for deletion.
			smbListView1.Columns.Add("System Admin", (int)(108 * UIManagement.DpiFactor));

			smbListView1.Columns[0].Tag		= ColumnDataType.String;
			smbListView1.Columns[1].Tag		= ColumnDataType.String;
			smbListView1.Columns[2].Tag		= ColumnDataType.String;
			smbListView1.Columns[3].Tag		= ColumnDataType.String;

			string sageIDEmail = SageID.GetUserSageIDEmail();
			foreach (Cloud.Login sppLogin in Cloud.Login.GetLogins(sageIDEmail))
			{
				if (!sppLogin.Locked)
				{
					ListViewItem item = new ListViewItem(sppLogin.Email);
					item.SubItems.Add(sppLogin.FirstName);
					item.SubItems.Add(sppLogin.LastName);
					item.SubItems.Add(sppLogin.IsSystemAdministrator ? "Yes" : "No");

					if (item.Text.Equals(Program.ConnectedServer.UserName, StringComparison.OrdinalIgnoreCase) || sppLogin.Locked)
					{
						item.ForeColor = UIManagement.DisabledListItemColor;
					}
					smbListView1.Items.Add(item);
				}
			}

			// The list is sorted by email explicitly after loading, using the custom comparer on
			// column 0.
			smbListView1.ListViewItemSorter = new ListViewItemComparer(0, ColumnDataType.String);
			smbListView1.Sort();
		}

		/// <summary>
		/// Shows the controls for one task and hides the rest. isChangingTask is true when the task
		/// itself changes, which resets the company selection and the list layout. It is false when
		/// a company choice switches between the new-admin and modify-admins layouts.
		/// </summary>
		void ConfigureFormForSelectedTask(Operation task, bool isChangingTask)
		{
			// A panel with the control's background color covers everything while controls are
			// moved and shown. Disposing it at the end of the using block uncovers the finished
			// layout in one step, so intermediate states are not shown.
			using (Panel parentPanel = new Panel())
			{
				parentPanel.BackColor			= this.BackColor;
				parentPanel.Location			= this.Location;
				parentPanel.Parent				= this;
				parentPanel.Size				= this.Size;
				parentPanel.BringToFront();
				// DoEvents paints the cover panel before the rearranging starts, and the short
				// sleep keeps it in place.
				Application.DoEvents();
				Thread.Sleep(200);

				btnResetPassword.Visible		= false;
				btnResetAzureCredentials.Visible = false;

				// Each task change reloads the server logins, so pickers built below see logins
				// created or dropped elsewhere.
				GetSqlServerLogins();

				switch (task)
				{
					case Operation.NewCompanyAdmin:
						if (isChangingTask)
						{
							lblInstructionsForEmptyUserList.Visible	= false;
							// Clearing the company raises cmbDatabases_SelectedIndexChanged. For
							// this task that handler only clears the output, because
							// GetCurrentOperation does not return ModifyCompanyAdmins unless the
							// index is 1.
							cmbDatabases.SelectedIndex				= -1;

							createCompanyAdminPanel.SendToBack();
							// Moves the panel up so the login picker sits directly under the
							// company row, and sends it to the back so its instruction label stays
							// hidden under databasesPanel. With the designer values, 85 minus 74
							// gives a Top of 11, which places the picker at 85.
							createCompanyAdminPanel.Top				= databasesPanel.Bottom - cmbSqlLogins.Top;
						}
						else
						{
							lblInstructionsForEmptyUserList.Visible	= true;

							// Reached from the company handler when the chosen company has no
							// users. The panel sits fully below the company row, so the empty-list
							// instructions show above the login picker.
							createCompanyAdminPanel.Top				= databasesPanel.Bottom;
						}

						//Config ListView Controls
						smbListView1.Visible	= false;

						//Config "Add system" controls
						createSqlLoginPanel.Visible		= false;
						pnlSppLogin.Visible				= false;

						btnCancel.Visible = false;
						databasesPanel.Visible			= true;

						createCompanyAdminPanel.Visible	= true;

						LoadSqlServerLoginList();

						toolTip1.SetToolTip(btnDoIt, "Create admin user for the selected company");
						btnDoIt.Text					= "Create Admin User";
						break;

					case Operation.ModifyCompanyAdmins:
						if (isChangingTask)
						{
							smbListView1.Clear();
							smbListView1.Columns.Add("Users (selected users are company administrators)",
								smbListView1.Width - (int)(28 * UIManagement.DpiFactor)); //Preserve scale for checkbox column
							smbListView1.Top		= databasesPanel.Bottom;
							// The list fills the space from the company row down to 40 scaled
							// units above the action button.
							smbListView1.Height		= btnDoIt.Top - smbListView1.Top - (int)(40 * UIManagement.DpiFactor);
							smbListView1.Columns[0].Tag = ColumnDataType.String;

							cmbDatabases.SelectedIndex		= -1;
						}

						//Config "Add system" controls
						createSqlLoginPanel.Visible		= false;
						pnlSppLogin.Visible				= false;
						createCompanyAdminPanel.Visible = false;

						btnCancel.Visible = false;
						databasesPanel.Visible			= true;
						// The list appears only once a company is chosen. After a task change the
						// index was just set to -1, so the list starts hidden.
						smbListView1.Visible			= cmbDatabases.Text.Trim().Length > 0;

						toolTip1.SetToolTip(btnDoIt, "Update admin users for the selected company");
						btnDoIt.Text					= "Update Admin Users";
						break;

					case Operation.NewSystemLogin:
						databasesPanel.Visible			= false;
						smbListView1.Visible			= false;
						createCompanyAdminPanel.Visible = false;
						btnCancel.Visible = false;
						if (Cloud.IsSageCloud())
						{
							createSqlLoginPanel.Visible	= false;

							// Creating a cloud login needs no picker, so the picker panel is
							// hidden and the user-info panel moves up into its place. The email
							// box is editable here.
							pnlSelectSppLogin.SendToBack();
							pnlSelectSppLogin.Visible	= false;
							pnlSppLoginUserInfo.Top		= pnlSelectSppLogin.Top;
							txtSppLoginEmail.TabStop	= true;
							pnlSppLogin.Visible			= true;
							txtSppLoginEmail.Text		= string.Empty;
							txtSppLoginFirstName.Text	= string.Empty;
							txtSppLoginLastName.Text	= string.Empty;
							chkAddSppLoginToAdministrators.Checked = false;
						}
						else
						{
							pnlSppLogin.Visible			= false;

							createSqlLoginPanel.Visible	= true;
							createSqlLoginPanel.txtUserName.Text = string.Empty;
							createSqlLoginPanel.txtPassword.Text = string.Empty;
						}

						toolTip1.SetToolTip(btnDoIt, "Create system login");
						btnDoIt.Text					= "Create System Login";
						break;

					case Operation.ModifySystemLogin:
						createSqlLoginPanel.Visible		= false;
						pnlSppLogin.Visible				= false;

						databasesPanel.Visible			= false;
						createCompanyAdminPanel.Visible = false;
						btnCancel.Visible = false;

						if (Cloud.IsSageCloud())
						{
							try
							{
								Cursor = Cursors.WaitCursor;
								Application.DoEvents();

								smbListView1.Visible		= false;

								pnlSelectSppLogin.Visible	= true;
								pnlSelectSppLogin.BringToFront();
								// When modifying a cloud login, the login is chosen in
								// cmbSppLogins, so the email box is taken out of the tab order.
								txtSppLoginEmail.TabStop	= false;
								pnlSppLogin.Visible			= true;
								txtSppLoginEmail.Text		= string.Empty;
								txtSppLoginFirstName.Text	= string.Empty;
								txtSppLoginLastName.Text	= string.Empty;
								chkAddSppLoginToAdministrators.Checked = false;
								btnResetPassword.Visible	= true;
								btnResetAzureCredentials.Visible	= true;
								// The cloud lookup can be slow, so the wait cursor is set first
								// and the finally block always restores it.
								LoadSppLoginList();
							}
							finally
							{
								Cursor = Cursors.Default;
							}
						}
						else
						{
							pnlSppLogin.Visible			= false;

							LoadSqlServerLoginListView(true);
							// The server-login list starts near the top because the company row is
							// hidden for this task.
							smbListView1.Top			= (int)(41 * UIManagement.DpiFactor);
							smbListView1.Height			= btnDoIt.Top - smbListView1.Top - (int)(40 * UIManagement.DpiFactor);
							smbListView1.Visible		= true;
						}

						toolTip1.SetToolTip(btnDoIt, "Update system login");
						btnDoIt.Text					= "Update System Login";
						break;

					case Operation.RemoveSystemLogins:
						createSqlLoginPanel.Visible		= false;
						pnlSppLogin.Visible				= false;
						databasesPanel.Visible			= false;
						createCompanyAdminPanel.Visible = false;

						if (Cloud.IsSageCloud())
						{
							// Removal lists cloud logins in cloud mode and server logins
							// otherwise. Neither list pre-checks administrators, so checks only
							// mark logins to delete.
							LoadSppSystemLoginListView();
						}
						else
						{
							LoadSqlServerLoginListView(false);
						}

						smbListView1.Top				= (int)(41 * UIManagement.DpiFactor);
						smbListView1.Height				= btnDoIt.Top - smbListView1.Top - (int)(40 * UIManagement.DpiFactor);
						smbListView1.Visible			= true;
						btnCancel.Visible				= true;

						toolTip1.SetToolTip(btnDoIt, "Delete selected system logins");
						btnDoIt.Text					= "Delete System Logins";
						break;
				}

				lblOutput.Text					= string.Empty;

				// Runs after the visibility changes, because SetButtonEnablement decides which
				// inputs to check from what is visible.
				SetButtonEnablement();
				Application.DoEvents();
			}
			Application.DoEvents();
		}

		/// <summary>
		/// Enables btnDoIt from the first visible input area, in priority order: the list view
		/// needs at least one checked row, and the company panel needs a chosen login.
		/// </summary>
		void SetButtonEnablement()
		{
			if (smbListView1.Visible)
			{
				btnDoIt.Enabled					= smbListView1.CheckedItems.Count > 0;
			}
			else if (createCompanyAdminPanel.Visible)
			{
				btnDoIt.Enabled					= cmbSqlLogins.Text.Length > 0;
			}
			else if (createSqlLoginPanel.Visible)
			{
				// Authentication index 0 needs only a user name; index 1 also needs a password.
				// Any other index leaves the button's state as it was.
				if (createSqlLoginPanel.cmbAuthentication.SelectedIndex == 0)
				{
					btnDoIt.Enabled				= (createSqlLoginPanel.txtUserName.Text.Length > 0);
				}
				else if (createSqlLoginPanel.cmbAuthentication.SelectedIndex == 1)
				{
					btnDoIt.Enabled				= (createSqlLoginPanel.txtUserName.Text.Length > 0 && createSqlLoginPanel.txtPassword.Text.Length > 0);
				}
			}
			else if (pnlSppLogin.Visible)
			{
				// Every cloud name field must contain text other than whitespace. The email format
				// is checked later by IsValidSppLoginInformation when the task runs.
				btnDoIt.Enabled				= (txtSppLoginEmail.Text.Trim().Length > 0 &&
											  txtSppLoginFirstName.Text.Trim().Length > 0 &&
											  txtSppLoginLastName.Text.Trim().Length > 0);
				// The reset buttons depend only on a login being chosen in the picker, not on the
				// text boxes.
				if (cmbSppLogins.Visible)
				{
					btnResetPassword.Enabled		= cmbSppLogins.Text.Length > 0;
					btnResetAzureCredentials.Enabled	= cmbSppLogins.Text.Length > 0;
				}
			}
			// Cancel is always switched off here. Only the removal branch of RunTask turns it on,
			// while its loop runs.
			btnCancel.Enabled = false;
		}

		/// <summary>
		/// Acts only for operation index 1. It loads the chosen company's users with their admin
		/// flag, then picks the layout: no users gives the new-admin layout, and otherwise the
		/// modify list is shown.
		/// </summary>
		private void cmbDatabases_SelectedIndexChanged(object sender, EventArgs e)
		{
			lblOutput.Text	= string.Empty;

			if (GetCurrentOperation(true) == Operation.ModifyCompanyAdmins)
			{
				smbListView1.Items.Clear();

				if (cmbDatabases.SelectedIndex >= 0)
				{
					// Each using block closes the reader, command, connection and database handle,
					// innermost first, even if the query throws.
					using (Database datatbase = Program.ConnectedServer.GetDatabase(cmbDatabases.Text))
					{
						using (Connection connection = datatbase.CreateConnection())
						{
							using (Command command = connection.CreateCommand())
							{
								using (Reader reader = command.ExecuteQuery("SELECT [usrnme],[cmpadm] FROM [usrlst] ORDER BY [usrnme]"))
								{
									while (reader.Read())
										{
										ListViewItem item	= new ListViewItem(reader.GetString(0).Trim());
										// A user is shown as an administrator when the stored flag
										// begins with "Y". Any other value, including an empty
										// one, leaves the row unchecked.
										item.Checked		= reader.GetString(1).StartsWith("Y");
										smbListView1.Items.Add(item);
									}
								}
							}
						}
					}

					if (smbListView1.Items.Count == 0)
					{
						// With no users the modify list cannot be used, so the form falls back to
						// creating the company's first administrator. isChangingTask is false
						// here, so the company selection is kept.
						ConfigureFormForSelectedTask(Operation.NewCompanyAdmin, false);
					}
					else
					{
						// The list items loaded above stay in place, because configuring with
						// isChangingTask false does not clear the list. Its visibility then
						// follows the non-empty company name.
						ConfigureFormForSelectedTask(Operation.ModifyCompanyAdmins, false);
					}
				}

				SetButtonEnablement();
			}
		}

		/// <summary>
		/// Runs the task for the current operation and shows one summary line in lblOutput. An
		/// empty message leaves the output blank.
		/// </summary>
		void RunTask(Operation operation)
		{
			bool hasError			= false;
			string message			= string.Empty;

			lblOutput.Text			= string.Empty;

			UserHasCancelled		= false;
			// All controls are disabled first. The removal branch then turns Cancel back on, so
			// the order of these two steps matters.
			SetControlsEnablement(false);

			switch (operation)
			{
				case Operation.ModifyCompanyAdmins:
						Cursor = Cursors.WaitCursor;

						using (Database database = Program.ConnectedServer.GetDatabase(cmbDatabases.Text))
						{
							using (Connection connection = database.CreateConnection())
							{
								// Every row is written back, checked or not. Each row gets its own
								// command, and a failure on one user is logged and does not stop
								// the rest.
								foreach (ListViewItem item in smbListView1.Items)
								{
									using (Command command = connection.CreateCommand())
									{
										command.SetParameter("admin", item.Checked ? "Y" : "N");
										command.SetParameter("userName", item.Text);

										try
										{
											command.ExecuteNonQuery("UPDATE [dbo].[usrlst] SET [cmpadm] = @admin WHERE [usrnme] = @userName");
										}
										catch (Exception exception)
										{
											Log.Exception(exception);
											hasError			= true;
										}
									}
								}
							}
						}

						// If any row failed, message stays empty, so the only sign of failure is
						// in the log.
						if (hasError == false)
						{
							message							= "Company administrators have been updated for '" + cmbDatabases.Text + "'.";
						}
					break;

				case Operation.NewCompanyAdmin:
						Cursor = Cursors.WaitCursor;
						string errorMessage = string.Empty;

						// The cache entry is added only when the call reports success. The message
						// chosen below depends on whether errorMessage has text, not on the return
						// value.
						if (TabPageUtilities.AddCompanyAdminUser(cmbDatabases.Text, SqlLogins, cmbSqlLogins.Text, out errorMessage))
						{
							Server.AddCompanyToCache(DatabaseConnection.Server, cmbSqlLogins.Text, cmbDatabases.Text); //ADMIN-56999
						}

						if (errorMessage.Length > 0)
						{
							message							= "A company administrator user could not be created for '" + cmbSqlLogins.Text + "'. " + errorMessage;
						}
						else
						{
							message							= "A company administrator user '" + cmbSqlLogins.Text + "' has been created for '" + cmbDatabases.Text + "'.";
						}
					break;

				case Operation.NewSystemLogin:

						if (Cloud.IsSageCloud())
						{
							// Validation shows its own message box and focuses the bad field. On
							// failure, message stays empty and nothing else runs.
							if (IsValidSppLoginInformation())
							{
								Cursor = Cursors.WaitCursor;

								string	apiLogin		= SageID.GetUserSageIDEmail();
								string email			= this.txtSppLoginEmail.Text.Trim();
								string firstName		= this.txtSppLoginFirstName.Text.Trim();
								string lastName			= this.txtSppLoginLastName.Text.Trim();
								bool isSysAdmin			= this.chkAddSppLoginToAdministrators.Checked;

								//Check if there are pending tasks and prevent any attempts to execute tasks for this login.
								if (!Cloud.Login.HasPendingTasks(apiLogin, email)) //Only do it if there were NO pending tasks
								{
									Cloud.Login login = Cloud.Login.GetLoginByEmail(apiLogin, email);
									// An email that already has a cloud login is updated with the
									// entered names and admin flag. The user sees the same
									// "created" message as for a new login.
									if (login != null) //An existing login was found so we are going to edit
									{
										Cloud.Login updatedLogin;
										string errMsg;
										if (Cloud.Login.UpdateLogin(apiLogin, login.Id, email, firstName, lastName, isSysAdmin, out updatedLogin, out errMsg))
										{
											string isSysAdminRole = isSysAdmin ? " administrator" : string.Empty;
											message = $"System{isSysAdminRole} login has been created for {firstName} {lastName}.";
											MBMessageBox.mbMsgBox($"A system{isSysAdminRole} login has been created for {firstName} {lastName}.\n\nPlease note that it can take up to 15 minutes before this login is ready for use. It will not be available to be modified or deleted until then.");

											// The form is cleared only on success, so a failed
											// attempt keeps the entered values for another try.
											this.txtSppLoginEmail.Text				= string.Empty;
											this.txtSppLoginFirstName.Text			= string.Empty;
											this.txtSppLoginLastName.Text			= string.Empty;
											this.chkAddSppLoginToAdministrators.Checked	= false;
										}
										else
										{
											Cursor = Cursors.Default;
											message = "Unable to create login.";
											MBMessageBox.mbMsgBox($"Unable to create login for {firstName} {lastName}.\n\n{errMsg}");
											Log.Diagnostic("Unable to update an existing customer user.\n\n" + errMsg);
										}
									}
									else
									{
										string errmsg;
										if (Cloud.Login.InsertLogin(apiLogin, email, firstName, lastName, isSysAdmin, out errmsg))
										{
											string isSysAdminRole = isSysAdmin ? " administrator" : string.Empty;
											message = $"System{isSysAdminRole} login has been created for {firstName} {lastName}.";
											MBMessageBox.mbMsgBox($"A system{isSysAdminRole} login has been created for {firstName} {lastName}.\n\nPlease note that it can take up to 15 minutes before this login is ready for use. It will not be available to be modified or deleted until then.");

											this.txtSppLoginEmail.Text				= string.Empty;
											this.txtSppLoginFirstName.Text			= string.Empty;
											this.txtSppLoginLastName.Text			= string.Empty;
											this.chkAddSppLoginToAdministrators.Checked	= false;
										}
										else
										{
											Cursor = Cursors.Default;
											message = "Unable to create login.";
											MBMessageBox.mbMsgBox($"Unable to create login for {firstName} {lastName}.\n\n{errmsg}");
										}
									}
								}
								else
								{
									Cursor = Cursors.Default;
									message = "Unable to alter existing login.";
									MBMessageBox.mbMsgBox($"Unable to alter the existing login for {firstName} {lastName} because there are currently tasks executing for that login.");
								}
							}
						}
						else
						{
							Cursor = Cursors.WaitCursor;

							// A login cannot be built without an authentication type, so a missing
							// choice only produces the message below.
							if (createSqlLoginPanel.cmbAuthentication.SelectedIndex >= 0)
							{
								Authentication authentication	= createSqlLoginPanel.GetAuthentication();
								string loginName				= createSqlLoginPanel.GetLoginName();
								string password					= createSqlLoginPanel.GetPassword();
								bool includeSysAdminRole		= createSqlLoginPanel.GetIncludeSysAdminRole();

								//Prevent the use of 'GUEST' as a SQL Server login.
								if (authentication == Authentication.SQLServer && loginName.ToUpper() == "GUEST")
								{
									Cursor = Cursors.Default;
									MBMessageBox.mbMsgBox("Login '" + loginName + "' is a dedicated SQL Server login name and cannot be used as a Sage 100 Contractor login.");
									SetControlsEnablement(true);
									return;
								}

								bool createSuccessFul = false;
								try
								{
									Program.ConnectedServer.CreateLogin(loginName, authentication, password);
									createSuccessFul = true;
								}
								catch (SQLException exception)
								{
									Sage.Diagnostics.Log.Exception(exception);
									hasError = true;
									message = $"Unable to create system login.\r\n\r\n{exception}";
								}

								if (createSuccessFul)
								{
									// The role is added and then read back. If the read-back does
									// not show sysadmin, the login remains but an error message is
									// reported.
									if (includeSysAdminRole)
									{
										Program.ConnectedServer.AddLoginToSysAdminRole(loginName);

										if (!Program.ConnectedServer.IsLoginSysAdmin(loginName))
										{
											hasError = true;
											message = "System login has been created, but unable to add as a member of the 'administrators' role.";
										}
									}

									// The cache is refreshed so later lists and removals include
									// the new login.
									GetSqlServerLogins();
								}

								// The success text is written only when no earlier step set
								// hasError, and it replaces any message set before.
								if (!hasError)
								{
									message							= "System login has been created for '" + loginName + "'.";
								}
							}
							else
							{
								message = "Unable to create system login: the Authentication type is not designated.";
							}
						}
					break;


				case Operation.ModifySystemLogin:

						Cursor = Cursors.WaitCursor;
						Application.DoEvents();

						if (Cloud.IsSageCloud())
						{
							if (IsValidSppLoginInformation())
							{
								Cursor = Cursors.WaitCursor;

								string ApiLogin			= SageID.GetUserSageIDEmail();
								string cloudLogin		= cmbSppLogins.Text;
								string firstName		= this.txtSppLoginFirstName.Text.Trim();
								string lastName			= this.txtSppLoginLastName.Text.Trim();
								bool isSysAdmin			= this.chkAddSppLoginToAdministrators.Checked;

								//Check if there are pending tasks and prevent any attempts to execute tasks for this login.
								if (!Cloud.Login.HasPendingTasks(ApiLogin, cloudLogin)) //Only do it if there were NO pending tasks
								{
									Cloud.Login login = Cloud.Login.GetLoginByEmail(ApiLogin, cloudLogin);

									// A locked login is reported as locked, whether or not the
									// lookup returned it.
									if (login != null && login.Locked == false) 
									{
										// The notice appears only when the admin checkbox differs
										// from the stored value. The update itself still runs.
										if (login != null && login.IsSystemAdministrator != isSysAdmin)
										{
											MBMessageBox.mbMsgBox(
												"Changing the system administrator status of a system login may take up to 15 minutes to take effect."
												+ "\n\nAfter that, the user must sign out and sign back in to the Windows App for the update to appear.");
										}

										Cloud.Login updatedLogin;
										string errMsg;
										// The email from the text box is sent with the record id,
										// so the stored email is set to what the form shows.
										if (Cloud.Login.UpdateLogin(ApiLogin, login.Id, this.txtSppLoginEmail.Text.Trim(), this.txtSppLoginFirstName.Text.Trim(), this.txtSppLoginLastName.Text.Trim(), this.chkAddSppLoginToAdministrators.Checked, out updatedLogin, out errMsg))
										{
											this.txtSppLoginEmail.Text = string.Empty;
											this.txtSppLoginFirstName.Text = string.Empty;
											this.txtSppLoginLastName.Text = string.Empty;
											this.chkAddSppLoginToAdministrators.Checked = false;

											// Clearing the picker raises
											// cmbSppLogins_SelectedIndexChanged, which does
											// nothing because the text is now empty.
											this.cmbSppLogins.SelectedIndex = -1;
											message = "System login has been updated.";
										}
										else
										{
											Cursor = Cursors.Default;
											message = "Unable to modify system login at this time.";
											MBMessageBox.mbMsgBox($"Unable to modify system login at this time.\n\n{errMsg}");
										}
									}
									else
									{
										Cursor = Cursors.Default;
										message = "Unable to modify system login at this time.";
										MBMessageBox.mbMsgBox($"Unable to modify system login at this time.\n\nThe login is locked.");
									}
								}
								else
								{
									Cursor = Cursors.Default;
									message = "Unable to modify system login at this time.";
									MBMessageBox.mbMsgBox($"Unable to modify system login for {firstName} {lastName} at this time because there are currently tasks executing for that login.");
								}
							}
						}
						else
						{
							// Only rows whose check differs from the cached IsSysAdmin cause a
							// call. For example, a cached admin left unchecked is removed from the
							// role, and an unchecked non-admin is not touched.
							foreach (ListViewItem item in smbListView1.Items)
							{
								// The match ignores case. A row with no cached login is skipped.
								Login sqlLogin = this.SqlLogins.Find(delegate(Login x)
								{
									return x.Name.Equals(item.Text, StringComparison.OrdinalIgnoreCase);
								});

								if (sqlLogin != null)
								{
									if (sqlLogin.IsSysAdmin && !item.Checked)
									{
										Program.ConnectedServer.RemoveLoginFromSysAdminRole(item.Text);
									}

									if (!sqlLogin.IsSysAdmin && item.Checked)
									{
										Program.ConnectedServer.AddLoginToSysAdminRole(item.Text);

										if (!Program.ConnectedServer.IsLoginSysAdmin(item.Text))
										{
											hasError	= true;
											message		= "Unable to add '" + item.Text + "' as a member of the 'administrators' role.";
										}
									}
								}
							}

							// The cache and the list are reloaded, so the checks show the server's
							// real role membership after the changes.
							GetSqlServerLogins();

							LoadSqlServerLoginListView(true);

							if (!hasError)
							{
								message							= "System login has been updated.";
							}
						}
					break;


				case Operation.RemoveSystemLogins:
					bool deleteSqlLogin = false;
					// Counts the logins actually deleted. It chooses among the failure, singular
					// and plural messages at the end.
					int logInsDeletedCount = 0; //Used so we can make a grammatically correct message at the end of the for cycle (0, [text ends in s], 1)

						// Re-enabled after SetControlsEnablement(false). The DoEvents calls inside
						// the loop let a Cancel click be handled between logins.
						btnCancel.Enabled = true;

						ListView.CheckedListViewItemCollection checkedListViewItemCollection = this.smbListView1.CheckedItems != null ? this.smbListView1.CheckedItems : null;

						// Deleting rows while looping over CheckedItems works only because foreach
						// reads the live checked collection. Removing the current item shifts the
						// ones still to come.
						foreach (ListViewItem item in checkedListViewItemCollection)
						{
							if (UserHasCancelled)
							{
								break;
							}

							if (Cloud.IsSageCloud())
							{
								string ApiLogin			= SageID.GetUserSageIDEmail();
								string cloudLogin		= item.Text;
								//Check if there are pending tasks and prevent any attempts to execute tasks for this login.
								if (!Cloud.Login.HasPendingTasks(ApiLogin, cloudLogin)) //Only do it if there were NO pending tasks
								{
									Cloud.Login login = Cloud.Login.GetLoginByEmail(ApiLogin, cloudLogin);
									// When no cloud login matches the email, the item is skipped
									// without a message.
									if (login != null)

									{
										if (login.Locked == false )
										{
											lblOutput.Text = $"Deleting login for '{cloudLogin}'...";
											lblOutput.Refresh();
											Application.DoEvents();

											string errmsg;
											// On success the row is removed and the counter
											// raised. A failure shows the service's error text and
											// the loop goes on to the next item.
											if (Cloud.Login.DeleteLogin(ApiLogin, login.Email, out errmsg))
											{
												smbListView1.Items.Remove(item);
												smbListView1.Refresh();
												Application.DoEvents();
												logInsDeletedCount++;
											}
											else
											{
												Cursor = Cursors.Default;
												MBMessageBox.mbMsgBox($"Unable to delete the system login for '{cloudLogin}'.\n\n{errmsg}");
											}
										}
										else
										{
											Cursor = Cursors.Default;
											MBMessageBox.mbMsgBox($"Unable to delete the system login for '{cloudLogin}' because the login is locked.");
										}
									}
								}
								else
								{
									Cursor = Cursors.Default;
									MBMessageBox.mbMsgBox($"Unable to create login for '{cloudLogin}' because there are currently tasks executing for that login.");
								}
							}
							else
							{
								// This match is case-sensitive, unlike the one in the modify
								// branch. A row whose name has no exact match in the cache is
								// skipped.
								Login	sqlLogin		= SqlLogins.Find(delegate (Login x)
								{
									return x.Name == item.Text;
								});

								if (sqlLogin != null)
								{
									deleteSqlLogin			= false;

									lblOutput.Text			= $"Verifying login '{item.Text}'...";
									lblOutput.Refresh();
									Application.DoEvents();

									// A login used only by this application is deleted at once.
									// Otherwise the user is warned, and the login is deleted only
									// when the answer equals MBMessageBox.mbYes.
									if (Server.IsServerLoginExclusiveToRalviZo(Program.ConnectedServer, item.Text))
									{
										deleteSqlLogin = true;
									}
									else
									{
										string	message2			= $"Warning: System login '{item.Text}' is used in databases other" +
																  $" than {ApplicationInfo.ApplicationName}. Removing this login could result in" +
																  $" inability to properly use other applications.\n\nDo you want to remove this login?";
										if (MBMessageBox.mbMsgBox(message2, 0x104) == MBMessageBox.mbYes)   // Yes
										{
											deleteSqlLogin		= true;
										}
									}

									if (deleteSqlLogin)
									{
										lblOutput.Text			= $"Deleting login '{item.Text}'...";
										lblOutput.Refresh();
										Application.DoEvents();

										Server.DropRalviZoLogin(Program.ConnectedServer, item.Text);

										// The login is removed from the cache as well as from the
										// list, so the cache matches the server without a reload.
										SqlLogins.Remove(sqlLogin);
										smbListView1.Items.Remove(item);
										smbListView1.Refresh();
										Application.DoEvents();
										logInsDeletedCount++;
									}
								}
							}

							// Runs for every checked item that is processed, deleted or not, with
							// the item's text as the login name.
							Server.DeleteCompanyListCache(Program.ConnectedServer, item.Text);
						}

						// Example: three checked logins, one declined at the warning, gives a
						// count of 2 and the plural message. A single deletion gives the singular
						// message.
						if (logInsDeletedCount == 0)
						{
							message					= "Unable to delete system login(s).";
						}
						else if (logInsDeletedCount > 1)
						{
							message					= "Selected system logins have been deleted.";
						}
						else if (logInsDeletedCount == 1)
						{
							message					= "Selected system login has been deleted.";
						}
						break;
					}

			// Controls are re-enabled before the cursor is reset and the message is shown.
			SetControlsEnablement(true);

			Cursor = Cursors.Default;
				if (message.Length > 0)
				{
					if (!lblOutput.Visible)
					{
						lblOutput.Visible			= true;
					}

					lblOutput.Text					= message;
				}
		}

		/// <summary>
		/// Records on the matching DatabaseInfo whether the connected user is now an administrator
		/// of the chosen company. For a new admin that means the chosen login is the connected
		/// user; for the modify task it means the user's row is checked. Other operations return
		/// without changes.
		/// </summary>
		void UpdateSelectedDatabase(Operation operation)
		{
			bool isCurrentUserAdmin = false;

			if (operation == Operation.NewCompanyAdmin)
			{
				isCurrentUserAdmin = (cmbSqlLogins.Text == Program.ConnectedServer.UserName);

			}
			else if (operation == Operation.ModifyCompanyAdmins)
			{
				foreach (ListViewItem item in smbListView1.CheckedItems)
				{
					// This comparison is case-sensitive, unlike the checks against the connected
					// user in the list handlers.
					if (item.Text == Program.ConnectedServer.UserName)
					{
						isCurrentUserAdmin	= true;
						break;
					}
				}
			}
			else
			{
				return;
			}


			DatabaseInfo databaseInfo = DatabaseManager.Databases.Find(delegate(DatabaseInfo x)
				{
					return (x.DatabaseName == cmbDatabases.Text);
				});

			if (databaseInfo != null)
			{
				databaseInfo.IsCurrentUserAdmin		= isCurrentUserAdmin;
			}
		}

		/// <summary>
		/// Keeps the list's check rules. SetButtonEnablement runs first, so the button reflects the
		/// checks before the corrections below, which raise this event again.
		/// </summary>
		private void smbListView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			lblOutput.Text							= string.Empty;

			SetButtonEnablement();

			Operation operation						= GetCurrentOperation(false);

			// In the sysadmin list the connected user's own row cannot be unchecked, so the user
			// keeps administrator rights.
			if (operation == Operation.ModifySystemLogin && !e.Item.Checked && e.Item.Text.Equals(Program.ConnectedServer.UserName, StringComparison.OrdinalIgnoreCase))
			{
				e.Item.Checked						= true;
			}

			if (operation == Operation.RemoveSystemLogins)
			{
				Log.Diagnostic($"smbListView1_ItemChecked{"\t\t"}e.Item.Text: {e.Item.Text}{"\t"}Program.ConnectedServer.UserName: {Program.ConnectedServer.UserName}");

				// The connected login cannot be marked for deletion, so a check on it is undone
				// right away.
				if (e.Item.Checked && e.Item.Text.Equals(Program.ConnectedServer.UserName, StringComparison.OrdinalIgnoreCase))
				{
					e.Item.Checked = false;
				}

				// Keeps the button text matched to the number of checks. For example, "Delete
				// System Logins" becomes "Delete System Login" at one or zero checks, and gets its
				// "s" back at two or more.
				if (smbListView1.CheckedItems.Count <= 1)
				{
					if (btnDoIt.Text.EndsWith("s"))
					{
						btnDoIt.Text = btnDoIt.Text.Substring(0, btnDoIt.Text.Length - 1);
					}
				}
				else
				{
					if (!btnDoIt.Text.EndsWith("s"))
					{
						btnDoIt.Text = btnDoIt.Text + "s";
					}
				}
			}
		}

		/// <summary>
		/// Raised when the embedded login panel's inputs change. It clears the old result and
		/// re-evaluates the button.
		/// </summary>
		private void createAdminUser1_Changed(object sender, EventArgs e)
		{
			lblOutput.Text	= string.Empty;
			SetButtonEnablement();
		}

		private void cmbSqlLogins_SelectedIndexChanged(object sender, EventArgs e)
		{
			lblOutput.Text	= string.Empty;
			SetButtonEnablement();
		}

		/// <summary>
		/// Only single-column lists are re-fitted. The four-column cloud list keeps its set widths
		/// when the control is resized.
		/// </summary>
		private void Admins_Resize(object sender, EventArgs e)
		{
			if (smbListView1.Columns.Count == 1) //ADMIN-64102 Preserve column data
			{
				smbListView1.Columns[0].Width			= smbListView1.Width - (int)(28 * UIManagement.DpiFactor);
			}

			this.cmbDatabases.Refresh();
			this.cmbSqlLogins.Refresh();
			this.cmbSppLogins.Refresh();

			// Invalidating repaints the whole control, including the custom list border drawn in
			// Admins_Paint.
			this.Invalidate(); //ADMIN-48713 The cmbAuthentication.DropDownList still needed a form resize or refreshed to draw properly after every use it seems.
		}

		private void btnDoIt_Click(object sender, EventArgs e)
		{
			RunTask(GetCurrentOperation(false));
		}

		/// <summary>
		/// isChangingTask forces ModifyCompanyAdmins for index 1, so the company handler still
		/// loads users while the list is hidden. Otherwise, index 1 with the list hidden means the
		/// company has no users, so the result is NewCompanyAdmin.
		/// </summary>
		Operation GetCurrentOperation(bool isChangingTask)
		{
			if (SelectedOperationIndex == 1) //'Modify company admins' operation uses both the Company Admin form and Modify form so we know by whether the ListView is shown
			{
				if (isChangingTask)
				{
					return Operation.ModifyCompanyAdmins;
				}

				if (this.smbListView1.Visible)
				{
					return Operation.ModifyCompanyAdmins;
				}
				else
				{
					return Operation.NewCompanyAdmin;
				}
			}

			return (Operation)SelectedOperationIndex;
		}

		/// <summary>
		/// Runs each time the control becomes visible. It fills the database and login caches only
		/// if they are empty, then configures the selected task behind a cover panel.
		/// </summary>
		private void Admins_VisibleChanged(object sender, EventArgs e)
		{
			if (this.Visible)
			{
				//Set temporary parent panel so the controls are hidden until we're done configuring their visibility/enabled status
				using (Panel parentPanel = new Panel())
				{
					parentPanel.BackColor				= this.BackColor;
					parentPanel.Location				= this.Location;
					parentPanel.Parent					= this;
					parentPanel.Size					= this.Size;
					parentPanel.BringToFront();
					Application.DoEvents();
					Thread.Sleep(200);

					if (DatabaseManager.Databases.Count == 0)
					{
						DatabaseManager.LoadAllDatabases();
					}

					if (this.SqlLogins.Count == 0)
					{
						GetSqlServerLogins();
					}

					// The task is configured before the company list is loaded. Clearing the
					// selection inside it therefore acts on the old items, and the fresh list then
					// starts with no selection.
					ConfigureFormForSelectedTask((Operation)SelectedOperationIndex, true);

					LoadDatabaseList();
					Application.DoEvents();
				}
				Application.DoEvents();
			}
		}

		/// <summary>
		/// Labels and check boxes are recolored rather than disabled. The login panel handles its
		/// own controls, and everything else is enabled or disabled. lblOutput is left alone, so
		/// status text stays readable while a task runs.
		/// </summary>
		void SetControlsEnablement(bool areControlsEnabled)
		{
			List<Control> allControls = TabPageUtilities.GetAllControls(this);

			foreach (Control control in allControls)
			{
				if (control.Name != "lblOutput")
				{
					if (control is Label || control is CheckBox)
					{
						if (areControlsEnabled)
						{
							control.ForeColor		= UIManagement.EnabledTextColor;
						}
						else
						{
							control.ForeColor		= UIManagement.DisabledTextColor;
						}
					}
					else if (control is CreateSqlLogin)
					{
						((CreateSqlLogin)control).SetEnablement(areControlsEnabled);
					}
					else
					{
						control.Enabled				= areControlsEnabled;
					}
				}
			}
			this.Refresh();
		}

		/// <summary>
		/// Checks the fields in order: email, first name, last name, then email format. The first
		/// failure shows a message, focuses that box and returns false. Input that is only
		/// whitespace counts as empty.
		/// </summary>
		bool IsValidSppLoginInformation()
		{
			if (this.txtSppLoginEmail.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the user's email address before creating a system login.");
				this.txtSppLoginEmail.Focus();
				return false;
			}

			if (this.txtSppLoginFirstName.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the user's first name before creating a system login.");
				this.txtSppLoginFirstName.Focus();
				return false;
			}

			if (this.txtSppLoginLastName.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the user's last name before creating a system login.");
				this.txtSppLoginLastName.Focus();
				return false;
			}

			if (!Address.IsValidEmailAddress(this.txtSppLoginEmail.Text.Trim()))
			{
				MBMessageBox.mbMsgBox($"Unable to create system login. '{this.txtSppLoginEmail.Text.Trim()}' is not a valid email address.");
				this.txtSppLoginEmail.Focus();
				return false;
			}

			return true;
		}

		/// <summary>
		/// The list's own border is switched off at load, and a custom border is drawn around it on
		/// the control's surface while it is visible.
		/// </summary>
		private void Admins_Paint(object sender, PaintEventArgs e)
		{
			if (smbListView1.Visible)
			{
				UIManagement.DrawCustomSMBListViewBorder(e, smbListView1);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			UserHasCancelled	= true;
		}

		/// <summary>
		/// Invalidating on resize makes the text box borders drawn in the Paint handler follow the
		/// new layout.
		/// </summary>
		private void pnlSppLoginUserInfo_Resize(object sender, EventArgs e)
		{
			((Panel)sender).Invalidate();
		}

		/// <summary>
		/// The text boxes have no border of their own, so a border is drawn around each grey
		/// background panel.
		/// </summary>
		private void pnlSppLoginUserInfo_Paint(object sender, PaintEventArgs e)
		{
			UIManagement.DrawCustomTextBoxBorder(e, this.pnlSppLoginEmailTextBackground);
			UIManagement.DrawCustomTextBoxBorder(e, this.pnlSppLoginFirstNameTextBackground);
			UIManagement.DrawCustomTextBoxBorder(e, this.pnlSppLoginLastNameTextBackground);
		}

		/// <summary>
		/// Shared by all three cloud text boxes, so the button follows every edit, including the
		/// programmatic clears done in RunTask.
		/// </summary>
		private void txtSppLogin_TextChanged(object sender, EventArgs e)
		{
			this.SetButtonEnablement();
		}

		/// <summary>
		/// Loads the chosen cloud login into the form. An empty selection, as after a successful
		/// update, changes nothing. A login that is not found leaves the previous values in place.
		/// </summary>
		private void cmbSppLogins_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				this.UseWaitCursor = true;
				this.Cursor = Cursors.WaitCursor;

				if (!string.IsNullOrEmpty(cmbSppLogins.Text))
				{
					lblOutput.Text = string.Empty;
					this.SetButtonEnablement();

					string apiLogin = SageID.GetUserSageIDEmail();
					Cloud.Login loginObject = Cloud.Login.GetLoginByEmail(apiLogin, cmbSppLogins.Text);
					if (loginObject != null)
					{
						txtSppLoginEmail.Text = loginObject.Email;
						txtSppLoginFirstName.Text = loginObject.FirstName;
						txtSppLoginLastName.Text = loginObject.LastName;
						chkAddSppLoginToAdministrators.Checked = loginObject.IsSystemAdministrator;
						// The connected user cannot change their own administrator flag, so the
						// checkbox is disabled when the chosen email matches the connection's user
						// name, ignoring case.
						chkAddSppLoginToAdministrators.Enabled = !Program.ConnectedServer.UserName.Equals(loginObject.Email,
							StringComparison.OrdinalIgnoreCase);
					}
				}
			}
			finally
			{
				this.Cursor = Cursors.Default;
				this.UseWaitCursor = false;
			}
		}

		/// <summary>
		/// Resets the chosen cloud login's credentials through the service, but only when no tasks
		/// are pending for it. If the lookup finds no login, nothing is shown.
		/// </summary>
		private void btnResetAzureCredentials_Click(object sender, EventArgs e)
		{
			if (Cloud.IsSageCloud())
			{
				string apiLogin		= SageID.GetUserSageIDEmail();
				string cloudLogin	= cmbSppLogins.Text;

				//Check if there are pending tasks and prevent any attempts to execute tasks for this login.
				if (!Cloud.Login.HasPendingTasks(apiLogin, cloudLogin)) //Only do it if there were NO pending tasks
				{
					Cloud.Login login = Cloud.Login.GetLoginByEmail(apiLogin, cloudLogin);
					if (login != null)
					{
						lblOutput.Text = $"Resetting Azure login for '{cloudLogin}'...";
						lblOutput.Refresh();
						string errMsg;
						// Progress and result go to lblOutput. A failure also shows the service's
						// error text in a message box.
						if (Cloud.Login.ResetAzureLogin(apiLogin, cloudLogin, out errMsg))
						{
							lblOutput.Text = $"The Azure password for '{cloudLogin}' has been reset";
							lblOutput.Refresh();
						}
						else
						{
							string message = $"Unable to reset the Azure password for '{cloudLogin}'";
							lblOutput.Text = message;
							lblOutput.Refresh();
							MBMessageBox.mbMsgBox($"{message}.\n\n{errMsg}");
						}
					}
				}
				else
				{
					string message = $"Unable to reset the Azure password for '{cloudLogin}' at this time.";
					lblOutput.Text = message;
					lblOutput.Refresh();
					MBMessageBox.mbMsgBox($"Unable to reset the Azure password for '{cloudLogin}' because there are currently tasks executing for that login.");
				}
			}
		}

		/// <summary>
		/// Resets the chosen login's SQL Server password to the value GetBootStrapPassword returns
		/// for it. This runs only in cloud mode and only when no tasks are pending for that login.
		/// </summary>
		private void btnResetPassword_Click(object sender, EventArgs e)
		{
			if (Cloud.IsSageCloud())
			{
				string apiLogin		= SageID.GetUserSageIDEmail();
				string cloudLogin	= cmbSppLogins.Text;

				//Check if there are pending tasks and prevent any attempts to execute tasks for this login.
				if (!Cloud.Login.HasPendingTasks(apiLogin, cloudLogin)) //Only do it if there were NO pending tasks
				{
					Cloud.Login login = Cloud.Login.GetLoginByEmail(apiLogin, cloudLogin);
					if (login != null)
					{
						lblOutput.Text		= $"Resetting the SQL password for '{cloudLogin}'...";
						lblOutput.Refresh();

						int returnCode		= Program.ConnectedServer.ChangeLoginPassword(cloudLogin, SageID.GetBootStrapPassword(cloudLogin));
						// Only a return code of -1 counts as success. Any other code is reported
						// as a failed reset.
						bool successful		= returnCode == -1;

						if (successful)
						{
							lblOutput.Text	= $"The SQL password for '{cloudLogin}' has been reset";
							lblOutput.Refresh();
						}
						else
						{
							string message	= $"Unable to reset the SQL password for '{cloudLogin}'";
							lblOutput.Text	= message;
							lblOutput.Refresh();
							MBMessageBox.mbMsgBox($"{message}.");
						}
					}
				}
				else
				{
					string message = $"Unable to reset the SQL password for '{cloudLogin}'";
					lblOutput.Text = message;
					lblOutput.Refresh();
					MBMessageBox.mbMsgBox($"Unable to reset the SQL password for '{cloudLogin}' because there are currently tasks executing for that login.");
				}
			}
		}
	}
}
