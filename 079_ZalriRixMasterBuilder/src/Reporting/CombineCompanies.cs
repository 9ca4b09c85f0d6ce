/*
 * Shows a list of company databases and hands the user's choice back through
 * GlobalConstants.CmbMultCmp. OK and the closing handler write that value, and the calling report
 * reads it after the form closes. DefInstance keeps one shared instance. The closing handler drops
 * it, so the next report gets a new form with _answered false and an empty List1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// Lets the user pick other company databases for a report: the companies to combine with the
    /// current one in the consolidated financial report, or (IsACAReport) the one following-year
    /// payroll company for ACA reporting. The answer goes to GlobalConstants.CmbMultCmp: the picked
    /// database names, each followed by a tab, or "CANCEL".
    /// </summary>
    internal class CombineCompanies : VbxForm
    {
        private static CombineCompanies m_vb6FormDefInstance;
        public ListBox List1;
        public Label Label1;
        private Button cmdOK;
        private Button cmdCancel;
        private bool _answered;

        /// <summary>
        /// Single pick, and the form lists the companies itself (the combine caller fills List1).
        /// </summary>
        public bool IsACAReport;

        public static CombineCompanies DefInstance
        {
            get
            {
                // A disposed form is replaced as well as a missing one, so a closed dialog is
                // never shown again.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_vb6FormDefInstance = new CombineCompanies();
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        public CombineCompanies()
        {
            InitializeComponent();
        }

        private void CombineCompanies_Load(object sender, EventArgs e)
        {
            if (IsACAReport)
            {
                List1.SelectionMode = SelectionMode.One;
                // The company list is fetched only when the caller has not filled List1 already.
                // The open company's own database is left out by name, so it cannot be picked as
                // the other company.
                if (List1.Items.Count == 0)
                {
                    List<string> companyDatabases = MiddleMan.GetCompanyDatabases(DatabaseConnection.Server, true, (int)GateKeeper.GetProductEdition(), false, true);
                    foreach (string companyDatabase in companyDatabases)
                    {
                        if (companyDatabase != DatabaseConnection.singleton.Database.Name)
                            List1.Items.Add(companyDatabase);
                    }
                }
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            // Every picked name is followed by a tab. Picking A and B gives "A\tB\t". OK with
            // nothing picked gives an empty string, which still counts as an answer and not as
            // "CANCEL".
            string selected = string.Empty;
            foreach (object item in List1.SelectedItems)
                selected += item.ToString() + "\t";
            GlobalConstants.CmbMultCmp = selected;
            // This is set before Close, so the closing handler keeps the answer instead of
            // replacing it with "CANCEL".
            _answered = true;
            Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // _answered stays false here, so the closing handler writes "CANCEL". Closing the
            // window from its title bar ends the same way.
            Close();
        }

        private void CombineCompanies_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing without OK cancels the report. The next report starts with a fresh form.
            if (!_answered)
                GlobalConstants.CmbMultCmp = "CANCEL";
            m_vb6FormDefInstance = null;
        }

        private void InitializeComponent()
        {
            List1 = new ListBox();
            Label1 = new Label();
            cmdOK = new Button();
            cmdCancel = new Button();
            this.SuspendLayout();
            Label1.Location = new System.Drawing.Point(12, 9);
            Label1.Size = new System.Drawing.Size(360, 32);
            Label1.Name = "Label1";
            Label1.Text = "Select the companies to combine with the current company.";
            List1.Location = new System.Drawing.Point(12, 44);
            List1.Size = new System.Drawing.Size(360, 184);
            List1.Name = "List1";
            List1.SelectionMode = SelectionMode.MultiExtended;
            List1.TabIndex = 0;
            cmdOK.Location = new System.Drawing.Point(216, 236);
            cmdOK.Size = new System.Drawing.Size(75, 25);
            cmdOK.Name = "cmdOK";
            cmdOK.Text = "OK";
            cmdOK.TabIndex = 1;
            cmdOK.Click += new EventHandler(cmdOK_Click);
            cmdCancel.Location = new System.Drawing.Point(297, 236);
            cmdCancel.Size = new System.Drawing.Size(75, 25);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Text = "Cancel";
            cmdCancel.TabIndex = 2;
            cmdCancel.Click += new EventHandler(cmdCancel_Click);
            this.AcceptButton = cmdOK;
            this.CancelButton = cmdCancel;
            this.ClientSize = new System.Drawing.Size(384, 273);
            this.Controls.Add(Label1);
            this.Controls.Add(List1);
            this.Controls.Add(cmdOK);
            this.Controls.Add(cmdCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CombineCompanies";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Combine Companies";
            this.Load += new EventHandler(CombineCompanies_Load);
            this.FormClosed += new FormClosedEventHandler(CombineCompanies_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
