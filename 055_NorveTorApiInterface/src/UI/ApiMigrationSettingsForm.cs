/*
 * Shows the legacy companies from RENBERENSettingsIO and the enabled SQL companies from
 * S100CSQLSettingsIO, each ListViewItem carrying its settings object in Tag. Migrate writes into
 * the live objects of the SQL settings header, so changes exist before OK is pressed. OK only
 * closes the form, while Cancel swaps the header's list for the deep copies taken in the
 * constructor. Nothing here saves the header to storage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.ExtensionMethods;

namespace NorveTor.ApiInterface.UI
{
    /// <summary>
    /// Pairs a company of the legacy (version 19) settings with the enabled SQL Server companies of
    /// the same name: Migrate sets the legacy company's drive as LegacyDrive on the selected SQL
    /// entries of the shared settings header. Cancel puts back the snapshot taken at construction.
    /// </summary>
    public class ApiMigrationSettingsForm : Form
    {
        #region Private Fields

        /// <summary>
        /// The copies are taken once, in the constructor, so Cancel undoes every Migrate done while
        /// the dialog was open, not only the last one.
        /// </summary>
        private readonly List<S100CSQLApiAuthentication> _savedAuthentications = new List<S100CSQLApiAuthentication>();

        private IContainer components;
        private Button cancelButton;
        private Button okButton;
        private Button migrateButton;
        private Label lblLegacyCompanies;
        private Label lblSqlCompanies;
        private ListView legacyListView;
        private ColumnHeader legacyDriveHeader;
        private ColumnHeader legacyCompanyHeader;
        private ListView sqlListView;
        private ColumnHeader serverNameHeader;
        private ColumnHeader sqlCompanyHeader;
        private ColumnHeader sqlLegacyDriveHeader;

        #endregion // #Region Private Fields

        #region Constructors

        /// <summary>
        /// Constructs an instance of this object
        /// </summary>
        public ApiMigrationSettingsForm()
        {
            InitializeComponent();
            // The snapshot is taken before OnLoad and before any Migrate click, so it holds the
            // settings as they were when the form opened.
            SaveCurrentAuthenticationList();
        }

        #endregion //Constructors

        #region Private Methods

        /// <summary>
        /// Save a copy of the current list for use if Cancel is pressed
        /// </summary>
        private void SaveCurrentAuthenticationList()
        {
            // Clearing first means a repeated call replaces the snapshot instead of adding a
            // second set of copies.
            _savedAuthentications.Clear();

            foreach (S100CSQLApiAuthentication apiAuth in S100CSQLSettingsIO.GetHeader().ApiAuthentications)
            {
                // Must do a deep copy of the authentications
                _savedAuthentications.Add(apiAuth.Copy());
            }
        }

        /// <summary>
        /// Load the legacy companies and the enabled SQL Server companies
        /// </summary>
        private void LoadListViews()
        {
            legacyListView.Items.Clear();
            // Every legacy entry is listed; unlike the SQL list there is no Enabled filter.
            foreach (RENBERENApiAuthentication legacyAuth in RENBERENSettingsIO.GetHeader().ApiAuthentications)
            {
                ListViewItem item = new ListViewItem(new[] { legacyAuth.Drive, legacyAuth.Company });
                item.Tag = legacyAuth;
                legacyListView.Items.Add(item);
            }

            sqlListView.Items.Clear();
            foreach (S100CSQLApiAuthentication apiAuth in S100CSQLSettingsIO.GetHeader().ApiAuthentications)
            {
                // Disabled SQL companies are never shown, so they cannot be selected and their
                // LegacyDrive is never changed here.
                if (apiAuth.Enabled)
                {
                    // A missing LegacyDrive shows as an empty third column.
                    ListViewItem item = new ListViewItem(new[] { apiAuth.ServerName, apiAuth.Company, apiAuth.LegacyDrive ?? string.Empty });
                    item.Tag = apiAuth;
                    sqlListView.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// The selection is valid when one legacy company and at least one SQL company of the very
        /// same name, all on one server, are selected
        /// </summary>
        private bool ValidateSelection()
        {
            // A legacy list that allows only one selection keeps its count at 1 or less. When
            // either list has nothing selected, sameNames starts false and the invalid-selection
            // message appears.
            bool sameNames = legacyListView.SelectedItems.Count == 1 && sqlListView.SelectedItems.Count > 0;
            string serverName = null;
            bool oneServer = true;

            if (sameNames)
            {
                RENBERENApiAuthentication legacyAuth = (RENBERENApiAuthentication)legacyListView.SelectedItems[0].Tag;
                foreach (ListViewItem item in sqlListView.SelectedItems)
                {
                    S100CSQLApiAuthentication apiAuth = (S100CSQLApiAuthentication)item.Tag;
                    // The plug-in matches its associations on the exact company name, so this does too.
                    if (!string.Equals(apiAuth.Company, legacyAuth.Company, StringComparison.Ordinal))
                    {
                        sameNames = false;
                    }
                    // Servers are compared without regard to case, so "SQL01" and "sql01" count as
                    // one server. Each item is compared with the one before it, and any mismatch
                    // clears oneServer. This gives the same result as comparing every item with
                    // the first.
                    if (serverName != null && string.Compare(serverName, apiAuth.ServerName, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        oneServer = false;
                    }
                    serverName = apiAuth.ServerName;
                }
            }

            // Names are checked before servers, so when both fail, the invalid-selection message
            // is the one shown.
            if (!sameNames)
            {
                MessageBox.Show(StringsCustomerFacing.RalviZoLogin_MigrationInvalidSelection_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!oneServer)
            {
                MessageBox.Show(StringsCustomerFacing.RalviZoLogin_MigrationDifferentCompanyNamesWarning_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        #endregion //Private Methods

        #region Public Methods

        /// <summary>
        /// Handle the load event
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            S100CSQLSettingsHelper.RestoreFormPosition(this);

            // The lists are rebuilt from the current settings every time the form loads.
            LoadListViews();

            // An empty legacy list only raises a warning; the form stays open.
            if (legacyListView.Items.Count == 0)
            {
                MessageBox.Show(StringsCustomerFacing.RalviZoLogin_NoLegacyCompaniesFound_Message,
                    StringsCustomerFacing.MessageBoxCaption_Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Give the selected SQL Server companies the drive of the selected legacy company
        /// </summary>
        void MigrateButtonClick(object sender, EventArgs e)
        {
            if (!ValidateSelection())
            {
                return;
            }

            // ValidateSelection has ensured that exactly one legacy item is selected, so index 0
            // exists.
            RENBERENApiAuthentication legacyAuth = (RENBERENApiAuthentication)legacyListView.SelectedItems[0].Tag;
            // Sets the drive directly on the SQL authentication objects that the header holds.
            foreach (ListViewItem item in sqlListView.SelectedItems)
            {
                ((S100CSQLApiAuthentication)item.Tag).LegacyDrive = legacyAuth.Drive;
            }

            // Rebuilding the lists shows the new drives but creates new items, so both selections
            // are lost.
            LoadListViews();
        }

        /// <summary>
        /// Restore the Authentication List to its previous value
        /// </summary>
        void CancelButtonClick(object sender, EventArgs e)
        {
            // Runs for the Cancel button and for Esc, which the form's CancelButton maps to a
            // Cancel click. Closing from the title bar does not run it. The objects changed by
            // Migrate stay changed but are no longer in the header.
            S100CSQLSettingsIO.GetHeader().ApiAuthentications = _savedAuthentications.ToArray();
        }

        /// <summary>
        /// Handle the form closed event
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The position is saved on every close.
            S100CSQLSettingsHelper.SaveFormPosition(this);
        }

        /// <summary>
        /// Make sure this form is visible after showing it.
        /// </summary>
        private void ApiMigrationSettingsForm_Shown(object sender, EventArgs e)
        {
            // Runs once the form is first shown.
            this.EnsureVisible();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion // #Region Public Methods

        /// <summary>
        /// The legacy list allows one selection and the SQL list allows several, which is what
        /// ValidateSelection relies on. OK carries DialogResult.OK, so it closes the form without a
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.migrateButton = new Button();
            this.lblLegacyCompanies = new Label();
            this.lblSqlCompanies = new Label();
            this.legacyListView = new ListView();
            this.legacyDriveHeader = new ColumnHeader();
            this.legacyCompanyHeader = new ColumnHeader();
            this.sqlListView = new ListView();
            this.serverNameHeader = new ColumnHeader();
            this.sqlCompanyHeader = new ColumnHeader();
            this.sqlLegacyDriveHeader = new ColumnHeader();
            this.SuspendLayout();
            //
            // lblLegacyCompanies
            //
            this.lblLegacyCompanies.AutoSize = true;
            this.lblLegacyCompanies.Location = new Point(12, 9);
            this.lblLegacyCompanies.Name = "lblLegacyCompanies";
            this.lblLegacyCompanies.TabIndex = 0;
            this.lblLegacyCompanies.Text = "Version 19 companies";
            //
            // legacyListView
            //
            this.legacyListView.Columns.AddRange(new ColumnHeader[] {
                this.legacyDriveHeader,
                this.legacyCompanyHeader});
            this.legacyListView.FullRowSelect = true;
            this.legacyListView.HideSelection = false;
            this.legacyListView.Location = new Point(12, 27);
            this.legacyListView.MultiSelect = false;
            this.legacyListView.Name = "legacyListView";
            this.legacyListView.Size = new Size(664, 100);
            this.legacyListView.TabIndex = 1;
            this.legacyListView.View = View.Details;
            //
            // legacyDriveHeader
            //
            this.legacyDriveHeader.Text = "Drive";
            this.legacyDriveHeader.Width = 100;
            //
            // legacyCompanyHeader
            //
            this.legacyCompanyHeader.Text = "Company";
            this.legacyCompanyHeader.Width = 300;
            //
            // lblSqlCompanies
            //
            this.lblSqlCompanies.AutoSize = true;
            this.lblSqlCompanies.Location = new Point(12, 136);
            this.lblSqlCompanies.Name = "lblSqlCompanies";
            this.lblSqlCompanies.TabIndex = 2;
            this.lblSqlCompanies.Text = "Enabled SQL Server companies";
            //
            // sqlListView
            //
            this.sqlListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sqlListView.Columns.AddRange(new ColumnHeader[] {
                this.serverNameHeader,
                this.sqlCompanyHeader,
                this.sqlLegacyDriveHeader});
            this.sqlListView.FullRowSelect = true;
            this.sqlListView.HideSelection = false;
            this.sqlListView.Location = new Point(12, 154);
            this.sqlListView.Name = "sqlListView";
            this.sqlListView.Size = new Size(664, 100);
            this.sqlListView.TabIndex = 3;
            this.sqlListView.View = View.Details;
            //
            // serverNameHeader
            //
            this.serverNameHeader.Text = "SQL Server Name";
            this.serverNameHeader.Width = 250;
            //
            // sqlCompanyHeader
            //
            this.sqlCompanyHeader.Text = "Company";
            this.sqlCompanyHeader.Width = 250;
            //
            // sqlLegacyDriveHeader
            //
            this.sqlLegacyDriveHeader.Text = "Version 19 Drive";
            this.sqlLegacyDriveHeader.Width = 120;
            //
            // migrateButton
            //
            this.migrateButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.migrateButton.Location = new Point(12, 263);
            this.migrateButton.Name = "migrateButton";
            this.migrateButton.Size = new Size(75, 23);
            this.migrateButton.TabIndex = 4;
            this.migrateButton.Text = "Migrate";
            this.migrateButton.UseVisualStyleBackColor = true;
            this.migrateButton.Click += new EventHandler(this.MigrateButtonClick);
            //
            // okButton
            //
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(520, 263);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            //
            // cancelButton
            //
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(601, 263);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.CancelButtonClick);
            //
            // ApiMigrationSettingsForm
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(688, 298);
            this.Controls.Add(this.lblLegacyCompanies);
            this.Controls.Add(this.legacyListView);
            this.Controls.Add(this.lblSqlCompanies);
            this.Controls.Add(this.sqlListView);
            this.Controls.Add(this.migrateButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(600, 250);
            this.Name = "ApiMigrationSettingsForm";
            this.ShowIcon = false;
            this.Text = "Sage 100 Contractor - Migrate Company Settings";
            this.Shown += new EventHandler(this.ApiMigrationSettingsForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
