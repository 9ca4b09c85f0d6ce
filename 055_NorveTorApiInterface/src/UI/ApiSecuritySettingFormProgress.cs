using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.ApiInterface.XmlSerialization;
using Sage.Diagnostics;
using Sage.ExtensionMethods;

namespace NorveTor.ApiInterface.UI
{
    /// <summary>
    /// Modal dialog that searches SQL servers on a background worker and adds the companies it
    /// finds to the shared settings header. It closes itself when the worker finishes.
    /// </summary>
    public class ApiSecuritySettingFormProgress : Form
    {
        /// <summary>
        /// Set to true if we found a company in a server.
        /// </summary>
        public bool FoundACompany { get; set; }

        /// <summary>
        /// The server name to load, if none then search all.
        /// </summary>
        private string _serverName;

        /// <summary>
        /// The windows user name of the current user
        /// </summary>
        private string _windowsUserName = string.Empty;

        private IContainer components;
        private Timer progressTimer;
        private BackgroundWorker backgroundWorker;
        private ProgressBar loadProgress;

        /// <summary>
        /// Constructs an instance of this object
        /// </summary>
        /// <param name="serverName">name of the server at which to get the data.</param>
        /// <param name="windowsUserName">The windows user name of the current user</param>
        public ApiSecuritySettingFormProgress(string serverName, string windowsUserName)
        {
            _serverName = serverName;
            _windowsUserName = windowsUserName;

            InitializeComponent();
        }

        /// <summary>
        /// Handle the load event
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            S100CSQLSettingsHelper.RestoreFormPosition(this);
        }

        /// <summary>
        /// Handle the shown event
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            this.Invalidate();
            // The search starts in OnShown rather than OnLoad so the dialog is on screen before
            // the work begins.
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Handle the form closed event
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            S100CSQLSettingsHelper.SaveFormPosition(this);
        }

        /// <summary>
        /// Handle the form closing event
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Closing is refused while the search runs. By the time RunWorkerCompleted calls
            // Close, IsBusy is already false, so that close goes through.
            if (backgroundWorker.IsBusy)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Load the companies found when the background worker runs
        /// </summary>
        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                List<string> serverNames = new List<string>();
                // A null or empty server name means every server from GetSqlServers is searched.
                if (string.IsNullOrEmpty(_serverName))
                {
                    serverNames = RENBERENEnvironment.GetSqlServers(false);
                }
                else
                {
                    serverNames.Add(_serverName);
                }

                // Pruning uses the list about to be searched. With one explicit server, disabled
                // entries for every other server are removed. Example: saved A (disabled) and B
                // (enabled), search "C" only: A is removed and B is kept.
                RemoveUnenabledCompaniesForNonExistentServerNames(serverNames);

                foreach (string serverName in serverNames)
                {
                    List<string> foundCompanies = ApiManager.GetCompanyNamesForServer(serverName, _windowsUserName);
                    if (foundCompanies != null && foundCompanies.Count > 0)
                    {
                        foreach (string companyName in foundCompanies)
                        {
                            // This is set for any company returned, even one already in the
                            // settings.
                            FoundACompany = true;

                            AddServerNameAndCompanyToSettings(serverName, companyName);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failure on one server stops the remaining servers. Entries added for earlier
                // servers stay in the settings.
                Log.Exception(ex, "", "");
                this.DialogResult = DialogResult.Abort;
            }
        }

        private void RemoveUnenabledCompaniesForNonExistentServerNames(List<string> serverNames)
        {
            try
            {
                // Entries are collected first and removed in a second pass, so the collection
                // being enumerated is not changed inside the loop.
                List<S100CSQLApiAuthentication> srvrsToRemove = new List<S100CSQLApiAuthentication>();

                // Contains compares case-sensitively. A disabled entry whose server name differs
                // only in case from a searched name is removed here and then re-added as a new
                // entry.
                foreach (S100CSQLApiAuthentication apiAuth in S100CSQLSettingsIO.GetHeader().ApiAuthentications)
                {
                    // If the server name is no longer in the servers we are going to return in the list and they are not Enabled we need to remove them.
                    if (!serverNames.Contains(apiAuth.ServerName) && !apiAuth.Enabled)
                    {
                        srvrsToRemove.Add(apiAuth);
                    }
                }

                foreach (S100CSQLApiAuthentication srvrToRemove in srvrsToRemove)
                {
                    S100CSQLSettingsIO.GetHeader().RemoveAuthentication(srvrToRemove);
                }
            }
            catch (System.Exception ex)
            {
                // Failures here are only logged, and the search still runs.
                Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Close the form when the background worker finishes
        /// </summary>
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Add the given server name and company to the settings list in SqlSettings.xml
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="company"></param>
        private void AddServerNameAndCompanyToSettings(string serverName, string company)
        {
            bool alreadyExists = false;
            foreach (S100CSQLApiAuthentication apiAuth in S100CSQLSettingsIO.GetHeader().ApiAuthentications)
            {
                // Server and company are both matched ignoring case. An existing entry is left as
                // is, so its Enabled state survives a new search.
                if (string.Compare(serverName, apiAuth.ServerName, StringComparison.OrdinalIgnoreCase) == 0 &&
                    string.Compare(company, apiAuth.Company, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    alreadyExists = true;
                    break;
                }
            }
            if (!alreadyExists)
            {
                S100CSQLApiAuthentication apiAuthentication = new S100CSQLApiAuthentication();
                apiAuthentication.Company = company;
                apiAuthentication.ServerName = serverName;
                S100CSQLSettingsIO.GetHeader().AddAuthentication(apiAuthentication);
            }
        }

        /// <summary>
        /// Make sure this form is visible after showing it.
        /// </summary>
        private void ApiSecuritySettingFormProgress_Shown(object sender, EventArgs e)
        {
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

        private void InitializeComponent()
        {
            this.components = new Container();
            this.progressTimer = new Timer(this.components);
            this.backgroundWorker = new BackgroundWorker();
            this.loadProgress = new ProgressBar();
            this.SuspendLayout();
            //
            // backgroundWorker
            //
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            //
            // loadProgress
            //
            this.loadProgress.ForeColor = Color.FromArgb(0, 128, 103);
            this.loadProgress.Location = new Point(12, 27);
            this.loadProgress.MarqueeAnimationSpeed = 50;
            this.loadProgress.Name = "loadProgress";
            this.loadProgress.Size = new Size(364, 14);
            this.loadProgress.Style = ProgressBarStyle.Marquee;
            this.loadProgress.TabIndex = 2;
            //
            // ApiSecuritySettingFormProgress
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(392, 67);
            this.Controls.Add(this.loadProgress);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApiSecuritySettingFormProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Loading Sage 100 Contractor settings information...";
            this.Shown += new EventHandler(this.ApiSecuritySettingFormProgress_Shown);
            this.ResumeLayout(false);
        }
    }
}
