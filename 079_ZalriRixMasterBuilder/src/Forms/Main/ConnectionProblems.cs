/*
 * Checks every database on one server and lists, for each, whether the current user can open it as
 * a product database of the requested archive or active kind, with an explanation and a
 * resolution. The constructor only stores the server and the archive flag. Load runs LoadIt, which
 * connects to each database, builds one DatabaseStatus per database, fills the list view and then
 * sizes the columns and the form width. ShowDetails switches the form into a one-way detail mode:
 * it sets showDetails, reveals the connection string controls, resizes the list and form, and
 * calls LoadIt again so that hidden rows and bolding appear.
 */
using NorveTor.Database;
using static NorveTor.SQL.Database;
using ZalriRix.BusinessLogic;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.DefaultSettings;
using Sage.ExtensionMethods;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using static ZalriRix.MasterBuilder.Properties.Resources;

namespace ZalriRix.MasterBuilder.Forms.Main
{
    using NorveTor.SQL;
    using Sage.Settings;
    using Settings = Sage.Settings;

    public partial class ConnectionProblems : Form
    {
        /// <summary>
        /// Outcome for one database row. DetailOnly starts true, which hides the row until details
        /// are shown. It becomes false only when the database has the expected type or when the
        /// login is rejected.
        /// </summary>
        private class DatabaseStatus
        {
            public string Name;
            public string Status;
            public string Resolution;
            public bool DetailOnly = true;
        }

        /// <summary>
        /// Supplies the connection settings override file name, the connection string shown in
        /// detail mode, the list of database names and a connection to each database.
        /// </summary>
        private NorveTor.SQL.Server Server;
        /// <summary>
        /// Compared with each database's own archive flag to decide whether it fits the kind of
        /// database the user asked for.
        /// </summary>
        private bool Archive;

        /// <summary>
        /// Created with the form and disposed in ConnectionProblems_FormClosed.
        /// </summary>
        private ZalriRix.Messaging.DefaultCursor defaultCursor = new ZalriRix.Messaging.DefaultCursor();

        /// <summary>
        /// Starts false and is set only by ShowDetails, never reset. In LoadIt it decides which
        /// rows are added and whether rows that have a real resolution are made bold.
        /// </summary>
        private bool showDetails;

        /// <summary>
        /// Show a modal dialog for a database server to explain to the user what Sage 100 Contractor databases can be opened. 
        /// This is mostly used to provide feedback that Administration Tool can't be opened at all because there are no sage
        /// databases that are valid on the server.
        /// </summary>
        /// <param name="parent">Parent form for displaying the dialog</param>
        /// <param name="server">Server to look at</param>
        /// <param name="archive">Whether the form is for archive databases</param>
        /// <param name="message">Not used.</param>
        public static void Show(Form parent, NorveTor.SQL.Server server, bool archive, string message = "")
        {
            // The using block disposes the dialog once ShowDialog returns. The OK button is both
            // the accept and cancel button, so Enter, Escape and the button all close it.
            using (ConnectionProblems dlg = new ConnectionProblems(server, archive, message))
            {
                dlg.ShowDialog(parent);
            }
        }

        /// <summary>
        /// Show a modal dialog for a database server to explain to the user what Sage 100 Contractor databases can be opened. 
        /// This is mostly used to provide feedback that Administration Tool can't be opened at all because there are no sage
        /// databases that are valid on the server.
        /// </summary>
        /// <param name="server">Server to look at</param>
        /// <param name="archive">Whether the form is for archive databases</param>
        public ConnectionProblems(NorveTor.SQL.Server server, bool archive, string message = "")
        {
            // Only the inputs are stored here. The connection attempts wait until Load, so they
            // run while the dialog is being opened.
            InitializeComponent();
            Server = server;
            Archive = archive;
        }

        /// <summary>
        /// In Load, call the LoadIt routine.
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="e">Unused</param>
        private void ConnectionProblems_Load(object sender, EventArgs e)
        {
            // If nothing is listed, for example when every database is a system database, a
            // non-product database or failed with a general error, detail mode is entered so that
            // those rows appear instead of an empty list.
            LoadIt();
            if (Database_ListView.Items.Count == 0)
            {
                ShowDetails();
            }
        }

        /// <summary>
        /// Populate the list view of databases and the detailed explanation and resolutions associated with connection problems.
        /// </summary>
        private void LoadIt()
        {
            // Clearing matters because ShowDetails calls LoadIt again on the same list.
            Database_ListView.Items.Clear();
            // Measured while the list is empty, so this is the border margin with no horizontal
            // scroll bar. The width loop at the end compares against it.
            int marginDifference = Database_ListView.Height - Database_ListView.ClientRectangle.Height;
            
            using(WaitCursor waitCursor = new WaitCursor(null))
            {

                // Each connection attempt waits 10 by default. A shared setting can override this,
                // and Convert.ToInt32 throws if that setting is not numeric.
                int timeout = 10;
                if (Settings.Shared.IsSet("PerDatabaseConnectionTimeout"))
                {
                    timeout = Convert.ToInt32(Settings.Shared.GetSetting("PerDatabaseConnectionTimeout"));
                }

                // The override file is offered as a link only when it exists at load time.
                string fileName = Server.GetConnectionSettingsOverrideFileName();
                if (File.Exists(fileName))
                {
                    ConnectionString_LinkLabel.Text = fileName;
                    ConnectionString_LinkLabel.Visible = true;
                }
                else
                {
                    ConnectionString_LinkLabel.Visible = false;
                }

                // The builder is made from the connection string text, so masking the password
                // here changes only the displayed copy. Adding a space after each semicolon gives
                // the rich text box places to wrap.
                SqlConnectionStringBuilder connectionStringBuilder = new SqlConnectionStringBuilder(Server.Csb.ToString());
                connectionStringBuilder.Password = "********";
                ConnectionString_RichTextBox.Text = connectionStringBuilder.ToString().Replace(";", "; ");

                // Each name is classified in order: SQL Server system databases by name, then the
                // telemetry database, and only then a real connection attempt.
                foreach (string databaseName in Server.EnumerateDatabases())
                {
                    DatabaseStatus dbItem = new DatabaseStatus();
                    dbItem.Name = databaseName;
                    // The prefix test also covers names such as ReportServerTempDB.
                    if (databaseName == "master" || databaseName == "tempdb" || databaseName == "model" || databaseName == "msdb" || databaseName.StartsWith("ReportServer"))
                    {
                        dbItem.Status = "This is a system database used internally by SQL Server.";
                        dbItem.Resolution = "None. This database cannot be used to store Sage 100 Contractor data.";
                    }
                    else if(databaseName == "SageApplicationTelemetry")
                    {
                        dbItem.Status = "This database is used internally by Sage.";
                        dbItem.Resolution = "None. This database cannot be used to store Sage 100 Contractor data.";
                    }
                    else
                    {
                        // A null or empty database type, or any type other than the one expected,
                        // marks the database as not a product database. Only a match goes on to
                        // read the login properties.
                        using (Database database = Server.GetDatabase(databaseName))
                        {
                            try
                            {
                                using (Connection conn = database.CreateConnection(timeout))
                                {
                                    string databaseType = database.GetDatabaseType();
                                    if (!string.IsNullOrEmpty(databaseType))
                                    {
                                        if (databaseType == "RalviZo")
                                        {
                                            // Databases of the expected type are always listed,
                                            // even outside detail mode.
                                            dbItem.DetailOnly = false;

                                            using (Command command = conn.CreateCommand())
                                            {
                                                using (Reader r = command.ExecuteStoredProcedure("[Security].[GetLoginProperties]"))
                                                {
                                                    // No rows from the stored procedure is treated as
                                                    // the current login not being a user of this
                                                    // database.
                                                    if (r.HasRows)
                                                    {

                                                        // Each row overwrites Status and Resolution, so if
                                                        // several rows come back, the last one decides what
                                                        // is shown.
                                                        while (r.Read())
                                                        {
                                                            DatabaseInfo db = new DatabaseInfo();
                                                            db.DatabaseName = r.GetString(0);
                                                            db.Edition = (LocalizedVersion)r.GetInt32(1);
                                                            db.IsArchive = r.GetBoolean(2);
                                                            db.IsCurrentUserAdmin = r.GetBoolean(3);
                                                            db.Version = NorveTor.SQL.Database.Version.Parse(r.GetString(4));
                                                            db.LastBackup = r.GetDateTime_Nullable(5);
                                                            db.LastMaintenance = r.GetDateTime_Nullable(6);

                                                            // The newest version is taken from the upgrade
                                                            // scripts embedded under that namespace in the
                                                            // assembly that defines LocalizedVersion.
                                                            var latestScriptVersion = NorveTor.SQL.Database.GetLatestScriptVersion(typeof(NorveTor.Database.LocalizedVersion).Assembly, "NorveTor.Database.UpgradeScripts");

                                                            // Checks run in order: version, then edition, then
                                                            // archive or active. The first mismatch decides the
                                                            // message.
                                                            if (db.Version == latestScriptVersion)
                                                            {
                                                                ProductEdition edition = AppInit.GateKeeper.GetProductEdition();
                                                                // Compared as integers because the database edition
                                                                // and the installation edition are different enum
                                                                // types.
                                                                if ((int)db.Edition == (int)edition)
                                                                {
                                                                    if (db.IsArchive == Archive)
                                                                    {
                                                                        dbItem.Status = "Available.";
                                                                        dbItem.Resolution = "Ready for use.";
                                                                    }
                                                                    else
                                                                    {
                                                                        // Example: with Archive true and an active database,
                                                                        // this reads "You have requested to look at archive
                                                                        // databases. This is an active database."
                                                                        dbItem.Status = string.Format("You have requested to look at {0} databases. This is an {1} database.",
                                                                            Archive ? "archive" : "active",
                                                                            db.IsArchive ? "archive" : "active");
                                                                        dbItem.Resolution = "Change the selection on the dialog for which type of database you want to open.";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // Any edition other than UnitedStates is reported as
                                                                    // Canadian, on both sides.
                                                                    dbItem.Status = string.Format("The software installation is {0} Edition. The database is {1} Edition.",
                                                                        edition == ProductEdition.UnitedStates ? "U.S." : "Canadian",
                                                                        db.Edition == LocalizedVersion.UnitedStates ? "U.S." : "Canadian");
                                                                    dbItem.Resolution = "None. The editions needs to match.";
                                                                }
                                                            }
                                                            else
                                                            {
                                                                dbItem.Status = string.Format("The software is version: \"{0}\". This database is version \"{1}\".", latestScriptVersion, db.Version);

                                                                // If the scripts are newer than the database, the
                                                                // database needs upgrading. Otherwise the database
                                                                // is newer, and the software needs upgrading.
                                                                if (latestScriptVersion > db.Version)
                                                                {
                                                                    dbItem.Resolution = "Have your software administrator upgrade the database.";
                                                                }
                                                                else
                                                                {
                                                                    dbItem.Resolution = "Have your software administrator upgrade your software.";
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        dbItem.DetailOnly = false;
                                                        dbItem.Status = "You are not a user in this database.";
                                                        dbItem.Resolution = "Have a Sage 100 Contractor administrator add you as a company user in 7-2-2.";
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            dbItem.Status = "This is not a Sage 100 Contractor database.";
                                            dbItem.Resolution = "None. This database cannot be used to store Sage 100 Contractor data.";
                                        }
                                    }
                                    else
                                    {
                                        dbItem.Status = "This is not a Sage 100 Contractor database.";
                                        dbItem.Resolution = "None. This database cannot be used to store Sage 100 Contractor data.";
                                    }
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.LoginFailureException ex)
                            {
                                // A rejected login is always listed, like a matching database.
                                dbItem.DetailOnly = false;
                                dbItem.Status = string.Format("You are not a user in this database.", ex.Login);
                                dbItem.Resolution = "Have a Sage 100 Contractor administrator add you as a company user in 7-2-2.";
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException ex)
                            {
                                // General SQL errors and other failures keep DetailOnly true, so
                                // they appear only in detail mode.
                                dbItem.Status = string.Format("Unable to connect. {0}", ex.Message);
                                dbItem.Resolution = "Have a Sage 100 Contractor administrator add you as a company user in 7-2-2.";
                            }
                            catch (Exception ex)
                            {
                                dbItem.Status = string.Format("Unable to connect. {0}", ex.Message);
                                dbItem.Resolution = "Have a Sage 100 Contractor administrator add you as a company user in 7-2-2.";
                            }
                        }
                    }

                    // In detail mode every database is listed. Otherwise only rows with DetailOnly
                    // false are listed.
                    if (showDetails || !dbItem.DetailOnly)
                    {
                        // The sub-items follow the three column headers in order: name, status,
                        // resolution.
                        ListViewItem item = new ListViewItem(dbItem.Name);
                        item.SubItems.Add(dbItem.Status);
                        item.SubItems.Add(dbItem.Resolution);
                        if (!string.IsNullOrEmpty(dbItem.Resolution) && !dbItem.Resolution.StartsWith("None") && showDetails)
                        {
                            // Given the volume of databases that may be hosted on a shared server,
                            // problem databases are only highlighted when details are shown.
                            item.Font = new Font(item.Font, System.Drawing.FontStyle.Bold);
                        }
                        Database_ListView.Items.Add(item);
                    }
                }

                // Sizing to content can leave a column narrower than its header text. The
                // measuring loop below widens such columns.
                Database_ListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

                using (Graphics graphics = CreateGraphics())
                {
                    foreach (ColumnHeader column in Database_ListView.Columns)
                    {
                        // Header text width plus 4 pixels scaled by the DPI factor. At a factor of
                        // 1.5, a header measuring 100 needs 106.
                        float width = graphics.MeasureString(column.Text, Database_ListView.Font).Width + (int)(4 * GlobalConstants.dpiFactor);
                        if (column.Width < width)
                        {
                            column.Width = Convert.ToInt32(width);
                        }
                    }
                }

                // Ensure that the form is wide enough for all of the columns.
                {
                    // Starts from twice the list's left offset. The multiplier is truncated to an
                    // integer, so a left of 12 gives 24 at factor 1.0 or 1.25 and 36 at factor
                    // 1.5.
                    int width = Database_ListView.Left * (int)(2 * GlobalConstants.dpiFactor);
                    foreach (ColumnHeader column in Database_ListView.Columns)
                    {
                        // Each column adds its width and a scaled thin border, and one vertical
                        // scroll bar width is added at the end. Assigning Width can narrow the
                        // form as well as widen it, down to its minimum size.
                        width += column.Width + Convert.ToInt32(SystemParameters.ThinVerticalBorderWidth * GlobalConstants.dpiFactor);
                    }
                    width += Convert.ToInt32(System.Windows.SystemParameters.VerticalScrollBarWidth * GlobalConstants.dpiFactor);
                    Width = width;

                    // A horizontal scroll bar shrinks the client height below the border-only
                    // margin measured before loading. The form is widened one pixel at a time
                    // until the bar goes away or the form can grow no wider, which relies on the
                    // list view being anchored left and right so it grows with the form.
                    while (Database_ListView.ClientRectangle.Height < Database_ListView.Height - marginDifference)
                    {
                        int previousWidth = Width;
                        Width++;
                        if (Width <= previousWidth)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// View the text file containing the saved connection string.
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="e">Unused</param>
        private void ConnectionString_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("notepad.exe", ConnectionString_LinkLabel.Text);
        }

        /// <summary>
        /// On close, dispose the default cursor after closing.
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="e">Unused</param>
        private void ConnectionProblems_FormClosed(object sender, FormClosedEventArgs e)
        {
            // FormClosed fires before the static Show method's using block disposes the form, so
            // the cursor is released first.
            defaultCursor.Dispose();
        }

        /// <summary>
        /// When the link label is clicked, show more details about each database found and problems encountered.
        /// </summary>
        /// <param name="sender">Unused.</param>
        /// <param name="e">Unused</param>
        private void ShowDetails_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ShowDetails();
        }

        /// <summary>
        /// Display more details about each database found and problems encountered.
        /// </summary>
        private void ShowDetails()
        {
            // The link is hidden because detail mode cannot be turned off again.
            ShowDetails_LinkLabel.Visible = false;
            ConnectionString_Label.Visible = 
                ConnectionString_LinkLabel.Visible = 
                ConnectionString_RichTextBox.Visible = true;

            // The designer starts these controls both hidden and disabled, so both flags must be
            // changed.
            ConnectionString_Label.Enabled =
                ConnectionString_LinkLabel.Enabled =
                ConnectionString_RichTextBox.Enabled = true;

            showDetails = true;
            // The list loses the rich text box height, the link label height and 18 scaled pixels,
            // making room for the connection string controls. The form then grows by 100 scaled
            // pixels, and the bottom-anchored controls move with it. At factor 1.0 the list
            // shrinks by 72 + 15 + 18 = 105.
            Database_ListView.Height = Database_ListView.Height - (ConnectionString_RichTextBox.Height + ConnectionString_LinkLabel.Height + (int)(18 * GlobalConstants.dpiFactor));
            Height += (int)(100 * GlobalConstants.dpiFactor);
            // Reloading with showDetails set adds the hidden rows and bolding. It also measures
            // marginDifference again against the new list height.
            LoadIt();
        }

        private void ConnectionProblems_Shown(object sender, EventArgs e)
        {
            // Runs after Load has set the final width and, in detail mode, the taller height.
            this.EnsureVisible();
        }
    }
}
