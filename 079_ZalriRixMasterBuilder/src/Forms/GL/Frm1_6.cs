/*
 * Hosts the period and fiscal-year management window, whose buttons lead to changing the posting
 * period, managing period availability, auditing, recalculating balances, and a notice about
 * archiving. The change-period, recalculate and manage-period buttons first refuse when the
 * subscription is expired. Change-period and recalculate also require exclusive database access,
 * then configure the shared AuditCloseBooks instance with a function and captions before showing
 * it. On load the form saves its caption and the GL source security flag and turns that flag off,
 * restoring it when the form closes. Each activation re-reads the available fiscal years and a
 * database extended property to set the archive button and the carried-over audit-errors warning.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.GL
{
    public class Frm1_6 : VbxForm
    {
        private int _userSelection;
        /// <summary>
        /// Text that SetFiscalYearToArchive searches for in the archive captions and replaces with
        /// the chosen year; it must match the designer text exactly, or the Replace calls change
        /// nothing.
        /// </summary>
        private string oldFiscalYearText = "XXXX";
        /// <summary>
        /// The 1-6 window caption excluding the method name.
        /// Needed to allow it to right-size for the method name.
        /// </summary>
        private string formBasicCaption = string.Empty;
        public int UserSelection
        {
            get { return _userSelection; }
            set { _userSelection = value; }
        }
        private IContainer components;
        private Button btnChangePeriod;
        private Button btnAuditOnly;
        private Button btnRepair;
        private Button btnArchive;
        private Button btnClose;
        private Label lblChangePeriod;
        private Label lblAuditOnly;
        private Label lblRepair;
        private Label lblArchive;
        private LinkLabel linkLabel1;
        private Label label1;
        private ToolTip toolTip1;
        /// <summary>
        /// Year chosen by SetFiscalYearToArchive: the first element of the available-years list, or
        /// 0 when that list is empty.
        /// </summary>
        private int fiscalYearToArchive;
        private Button btnManagePeriods;
        private Label lblManagePeriods;
        private Label lblAuditErrorsCarriedOver;
        /// <summary>
        /// Value of GLSourceSecurity.UserSubjectToGLSourceSecurity captured on load. Frm1_6_Load
        /// then sets the global flag to false, so FormClosed writes this value back.
        /// </summary>
        private bool userSubjectToGLSourceSecurityAtLoad;
        /// <summary>
        /// Three gates run in order. An expired subscription shows standard message 35 and stops.
        /// Missing exclusive access stops via HasExclusiveAccess. Finally, if
        /// CancelClosingOpenForms returns true, the handler returns without opening the audit
        /// window.
        /// </summary>
        private void btnChangePeriod_Click(object sender, EventArgs e)
        {
            if (GlobalConstants.IsExpiredSubscription)
            {
                int temp = 0;
                MessageStrings.Std_Msg(35, ref temp, "");
                return;
            }

            if (HasExclusiveAccess("change the period"))
            {
                if (FormManager.CancelClosingOpenForms(isAudit: true, callingForm: this.Name)) return;
                // AuditCloseBooks is a shared default instance, so its function, caller name and
                // both captions are set each time before it is shown; otherwise it would keep the
                // settings from the previous button.
                AuditCloseBooks.DefInstance.SelectedFunction = AuditCloseBooks.Function.ChangePeriod;
                AuditCloseBooks.DefInstance.CallingForm = this.Name;
                AuditCloseBooks.DefInstance.Text = "Change Period";
                AuditCloseBooks.DefInstance.btnStart.Text = "Change Period";
                FormManager.Frm_Shw_Frm(AuditCloseBooks.DefInstance, 1);
            };
        }

        /// <summary>
        /// Unlike change-period and recalculate, auditing checks neither the subscription nor
        /// exclusive access; only the open-form check can stop it.
        /// </summary>
        private void btnAuditOnly_Click(object sender, EventArgs e)
        {
            if (FormManager.CancelClosingOpenForms(isAudit: true, callingForm: this.Name)) return;
            AuditCloseBooks.DefInstance.SelectedFunction = AuditCloseBooks.Function.AuditOnly;
            AuditCloseBooks.DefInstance.CallingForm = this.Name;
            AuditCloseBooks.DefInstance.Text = "Audit Books";
            AuditCloseBooks.DefInstance.btnStart.Text = "Audit Books";
            FormManager.Frm_Shw_Frm(AuditCloseBooks.DefInstance, 1);
        }

        /// <summary>
        /// Same gates in the same order as btnChangePeriod_Click, but configures AuditCloseBooks
        /// for the Repair function. The action text passed to HasExclusiveAccess is inserted into
        /// its refusal message.
        /// </summary>
        private void btnRepair_Click(object sender, EventArgs e)
        {
            if (GlobalConstants.IsExpiredSubscription)
            {
                int temp = 0;
                MessageStrings.Std_Msg(35, ref temp, "");
                return;
            }

            if (HasExclusiveAccess("recalculate balances"))
            {
                if (FormManager.CancelClosingOpenForms(isAudit: true, callingForm: this.Name)) return;
                AuditCloseBooks.DefInstance.SelectedFunction = AuditCloseBooks.Function.Repair;
                AuditCloseBooks.DefInstance.CallingForm = this.Name;
                AuditCloseBooks.DefInstance.Text = "Recalculate Balances";
                AuditCloseBooks.DefInstance.btnStart.Text = "Recalculate Balances";
                FormManager.Frm_Shw_Frm(AuditCloseBooks.DefInstance, 1);
            };
        }

        private void btnArchive_Click(object sender, EventArgs e)
        {
            // No archive work is done here; the button only shows a notice.
            MBMessageBox.mbMsgBox("REMINDER: This function has been relocated to the Database Administration tool, which is installed on the data server.", 64);
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The log is read from the company data folder's UNC path. If the file is missing, the
            // user gets a no-history message instead of an empty grid.
            string linkForLogFile = PathHelper.CompanyDataFolderUNC + "\\AuditHistoryLog.txt";
            if (FileIO.Exist(linkForLogFile))
            {
                using (GenReader gen = new GenReader(linkForLogFile))
                {
                    string data = string.Empty;
                    string values = string.Empty;
                    while ((values = gen.ReadLine()) != null) data = data + values + "\r";
                    gen.Dispose();
                    // Lines are joined with \r, including a trailing one after the last line. The
                    // data, an empty text, a title and a column format are placed in
                    // GlobalConstants before GridForm is shown by name; no value is passed to it
                    // directly.
                    GlobalConstants.DlgDta = data;
                    GlobalConstants.DlgTxt = string.Empty;
                    GlobalConstants.DlgTtl = "Audit History";
                    GlobalConstants.DlgFmt = "<Row  |<Date  |<User   |<Audit Result   ";
                    FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                }
            }
            else
                MBMessageBox.mbMsgBox("There is no audit history for this company.");
        }

        private void linkLabel1_MouseEnter(object sender, EventArgs e)
        {
            // A new Font is built from the current one because System.Drawing fonts cannot be
            // changed in place; MouseLeave does the same to return to regular.
            linkLabel1.Font = new Font(linkLabel1.Font, FontStyle.Bold);
        }

        private void linkLabel1_MouseLeave(object sender, EventArgs e)
        {
            linkLabel1.Font = new Font(linkLabel1.Font, FontStyle.Regular);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Frm1_6_Load(object sender, EventArgs e)
        {
            // The caption is saved first, before any other load step can change Text, so
            // Frm1_6_Shown can build the title from it.
            formBasicCaption = Text;
            // The current security flag is stored and then cleared for as long as this form is
            // open; FormClosed puts the stored value back.
            userSubjectToGLSourceSecurityAtLoad = GLSourceSecurity.UserSubjectToGLSourceSecurity;
            GLSourceSecurity.UserSubjectToGLSourceSecurity = false;
            FormManager.Frm_Frm_Lod_Lite(this);
            btnArchive.Font = new Font(btnArchive.Font, FontStyle.Italic);
            lblArchive.Font = new Font(lblArchive.Font, FontStyle.Italic);
            // The archive captions get their year here, once per load; Activated later only
            // toggles Enabled.
            SetFiscalYearToArchive();
            FormManager.Frm_Frm_Dft(this);
        }

        /// <summary>
        /// Example: if GetAvailableFiscalYears returns a list whose first element is N, the button
        /// text "Archive Fiscal\r\nYear XXXX" becomes "Archive Fiscal\r\nYear N". With an empty
        /// list the year is 0 and the button gets generic wording instead.
        /// </summary>
        private void SetFiscalYearToArchive()
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                System.Collections.Generic.List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(conn, false);
                if (fiscalYears.Count > 0)
                {
                    fiscalYearToArchive = fiscalYears[0];
                    btnArchive.Text = btnArchive.Text.Replace(oldFiscalYearText, fiscalYearToArchive.ToString());
                    lblArchive.Text = lblArchive.Text.Replace(oldFiscalYearText, fiscalYearToArchive.ToString());
                }
                else
                {
                    fiscalYearToArchive = 0;
                    btnArchive.Text = "Archive a\r\nFiscal Year";
                    lblArchive.Text = lblArchive.Text.Replace("fiscal year " + oldFiscalYearText, "a fiscal year");
                }
            }
        }

        private void Frm1_6_Activated(object sender, EventArgs e)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The button is enabled only when more than one year is available: one year
                // disables it, two or more enable it. This is recomputed on every activation, so
                // it follows the database each time the form regains focus.
                btnArchive.Enabled = PeriodHelper.GetAvailableFiscalYears(conn, false).Count > 1;
                // Any non-null value of this extended property, even an empty one, shows the
                // warning; null hides it. Font and colour are reapplied in code, and BringToFront
                // keeps the label above any controls it overlaps.
                if (conn.Database.GetExtendedProperty_String("Sage.Database.BackdoorFiscalYearAdvancement") != null)
                {
                    lblAuditErrorsCarriedOver.Font = new Font(lblAuditErrorsCarriedOver.Font, FontStyle.Bold);
                    lblAuditErrorsCarriedOver.ForeColor = Color.Red;
                    lblAuditErrorsCarriedOver.BringToFront();
                    lblAuditErrorsCarriedOver.Visible = true;
                }
                else
                    lblAuditErrorsCarriedOver.Visible = false;
            }
        }

        /// <summary>
        /// Returns true when the connection singleton holds exclusive access. Otherwise it shows
        /// standard message 31 with the action text, for example "change the period", and returns
        /// false.
        /// </summary>
        private bool HasExclusiveAccess(string action)
        {
            if (!DatabaseConnection.singleton.ExclusiveAccess)
            {
                int temp = 0;
                MessageStrings.Std_Msg(31, ref temp, action);
                return false;
            }
            return true;
        }

        private void btnManagePeriods_Click(object sender, EventArgs e)
        {
            if (GlobalConstants.IsExpiredSubscription)
            {
                int temp = 0;
                MessageStrings.Std_Msg(35, ref temp, "");
                return;
            }

            // Only supervisors get the PeriodSelection dialog, opened modally in manage-statuses
            // mode and disposed by the using block after it closes; everyone else sees a rights
            // message.
            if (Security.IsCurrentUserSupervisor)
                using (PeriodSelection f = new PeriodSelection() { isManageStatusesMode = true })
                    f.ShowDialog();
            else
                MBMessageBox.mbMsgBox("Company administrator rights are required to manage period availability.");
        }

        private void Frm1_6_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Restores the flag cleared in Frm1_6_Load before the global unload step runs.
            GLSourceSecurity.UserSubjectToGLSourceSecurity = userSubjectToGLSourceSecurityAtLoad;
            FormManager.Frm_Unl_Glb(this);
        }

        private void Frm1_6_Shown(object sender, EventArgs e)
        {
            // Uses the form's width at first display, together with the saved basic caption, font
            // and title-bar buttons, to produce the window title.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }
        private static Frm1_6 m_vb6FormDefInstance;

        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Returns the shared instance, creating a new one when none exists or the last one was
        /// disposed. m_InitializingDefInstance is true only during that construction, so the
        /// constructor can tell it is building the default instance.
        /// </summary>
        public static Frm1_6 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm1_6();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }

            // Assigning null makes the next get create a fresh form.
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        #region "Upgrade Support "
        //UPGRADE_NOTE: (6E35BFF6-CD74-4B09-9689-3E1A43DF8969) Added the following constructors to support default instance behavior.
        public
        Frm1_6() : base()
        {

            // When no default instance exists, a form built by the DefInstance getter registers
            // itself. A form built directly registers only if its type declares the program's
            // entry point. EntryPoint is null when the process has no managed entry method, and
            // the resulting exception is swallowed, leaving the default unset.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // components owns the ToolTip created with it in InitializeComponent, so disposing
            // components releases the ToolTip too.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion 
        /// <summary>
        /// Required by the Windows Form Designer
        /// 
        /// NOTE: The following procedure is required by the Windows Form Designer
        /// It can be modified using the Windows Form Designer.  
        /// Do not modify it using the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnChangePeriod = new System.Windows.Forms.Button();
            this.btnAuditOnly = new System.Windows.Forms.Button();
            this.btnRepair = new System.Windows.Forms.Button();
            this.btnArchive = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblChangePeriod = new System.Windows.Forms.Label();
            this.lblAuditOnly = new System.Windows.Forms.Label();
            this.lblRepair = new System.Windows.Forms.Label();
            this.lblArchive = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnManagePeriods = new System.Windows.Forms.Button();
            this.lblManagePeriods = new System.Windows.Forms.Label();
            this.lblAuditErrorsCarriedOver = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnChangePeriod
            // 
            this.btnChangePeriod.Location = new System.Drawing.Point(31, 35);
            this.btnChangePeriod.Name = "btnChangePeriod";
            this.btnChangePeriod.Size = new System.Drawing.Size(111, 48);
            this.btnChangePeriod.TabIndex = 0;
            this.btnChangePeriod.Text = "Change\r\nPeriod";
            this.btnChangePeriod.UseVisualStyleBackColor = true;
            this.btnChangePeriod.Click += new System.EventHandler(this.btnChangePeriod_Click);
            // 
            // btnAuditOnly
            // 
            this.btnAuditOnly.Location = new System.Drawing.Point(31, 195);
            this.btnAuditOnly.Name = "btnAuditOnly";
            this.btnAuditOnly.Size = new System.Drawing.Size(111, 48);
            this.btnAuditOnly.TabIndex = 2;
            this.btnAuditOnly.Text = "Audit Books";
            this.btnAuditOnly.UseVisualStyleBackColor = true;
            this.btnAuditOnly.Click += new System.EventHandler(this.btnAuditOnly_Click);
            // 
            // btnRepair
            // 
            this.btnRepair.Location = new System.Drawing.Point(31, 275);
            this.btnRepair.Name = "btnRepair";
            this.btnRepair.Size = new System.Drawing.Size(111, 48);
            this.btnRepair.TabIndex = 3;
            this.btnRepair.Text = "Recalculate\r\nBalances";
            this.btnRepair.UseVisualStyleBackColor = true;
            this.btnRepair.Click += new System.EventHandler(this.btnRepair_Click);
            // 
            // btnArchive
            // 
            this.btnArchive.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point,
            0);
            this.btnArchive.Location = new System.Drawing.Point(31, 355);
            this.btnArchive.Name = "btnArchive";
            this.btnArchive.Size = new System.Drawing.Size(111, 48);
            this.btnArchive.TabIndex = 4;
            this.btnArchive.Text = "Archive Fiscal\r\nYear XXXX";
            this.btnArchive.UseVisualStyleBackColor = true;
            this.btnArchive.Click += new System.EventHandler(this.btnArchive_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(467, 431);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(80, 25);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblChangePeriod
            // 
            this.lblChangePeriod.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblChangePeriod.Location = new System.Drawing.Point(149, 37);
            this.lblChangePeriod.Name = "lblChangePeriod";
            this.lblChangePeriod.Size = new System.Drawing.Size(384, 52);
            this.lblChangePeriod.TabIndex = 5;
            this.lblChangePeriod.Text = "*  Use this option to change the default posting period from one period to another" +
    ". A complete audit is performed when advancing the period to a future month.  ";
            // 
            // lblAuditOnly
            // 
            this.lblAuditOnly.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblAuditOnly.Location = new System.Drawing.Point(149, 197);
            this.lblAuditOnly.Name = "lblAuditOnly";
            this.lblAuditOnly.Size = new System.Drawing.Size(384, 52);
            this.lblAuditOnly.TabIndex = 6;
            this.lblAuditOnly.Text = "Use this option to audit the books without making any changes.\r\nAny discrepancies" +
    " are reported. ";
            // 
            // lblRepair
            // 
            this.lblRepair.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblRepair.Location = new System.Drawing.Point(149, 277);
            this.lblRepair.Name = "lblRepair";
            this.lblRepair.Size = new System.Drawing.Size(388, 52);
            this.lblRepair.TabIndex = 7;
            this.lblRepair.Text = "*  Use this option to repair certain audit discrepancies. Account, job, vendor, c" +
    "lient and equipment balances are recalculated, followed by\r\nan audit. Any remaini" +
    "ng discrepancies are reported.";
            // 
            // lblArchive
            // 
            this.lblArchive.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point,
            0);
            this.lblArchive.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblArchive.Location = new System.Drawing.Point(149, 357);
            this.lblArchive.Name = "lblArchive";
            this.lblArchive.Size = new System.Drawing.Size(397, 52);
            this.lblArchive.TabIndex = 8;
            this.lblArchive.Text = "REMINDER: This function has been relocated to the Database\r\nAdministration tool, " +
    "which is installed on the data server.";
            // 
            // linkLabel1
            // 
            this.linkLabel1.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel1.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkLabel1.Location = new System.Drawing.Point(30, 436);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(105, 15);
            this.linkLabel1.TabIndex = 6;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "View Audit History";
            this.linkLabel1.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.linkLabel1.MouseEnter += new System.EventHandler(this.linkLabel1_MouseEnter);
            this.linkLabel1.MouseLeave += new System.EventHandler(this.linkLabel1_MouseLeave);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(149, 436);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 18);
            this.label1.TabIndex = 10;
            this.label1.Text = "*  Requires Exclusive Access";
            // 
            // btnManagePeriods
            // 
            this.btnManagePeriods.Location = new System.Drawing.Point(31, 115);
            this.btnManagePeriods.Name = "btnManagePeriods";
            this.btnManagePeriods.Size = new System.Drawing.Size(111, 48);
            this.btnManagePeriods.TabIndex = 1;
            this.btnManagePeriods.Text = "Manage Period Availability";
            this.btnManagePeriods.UseVisualStyleBackColor = true;
            this.btnManagePeriods.Click += new System.EventHandler(this.btnManagePeriods_Click);
            // 
            // lblManagePeriods
            // 
            this.lblManagePeriods.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblManagePeriods.Location = new System.Drawing.Point(149, 117);
            this.lblManagePeriods.Name = "lblManagePeriods";
            this.lblManagePeriods.Size = new System.Drawing.Size(384, 52);
            this.lblManagePeriods.TabIndex = 12;
            this.lblManagePeriods.Text = "Use this option to open or lock accounting periods. Transactions \r\ncannot be post" +
    "ed or voided in a period which is locked. ";
            // 
            // lblAuditErrorsCarriedOver
            // 
            this.lblAuditErrorsCarriedOver.AutoSize = true;
            this.lblAuditErrorsCarriedOver.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            0);
            this.lblAuditErrorsCarriedOver.ForeColor = System.Drawing.Color.Red;
            this.lblAuditErrorsCarriedOver.Location = new System.Drawing.Point(149, 228);
            this.lblAuditErrorsCarriedOver.Name = "lblAuditErrorsCarriedOver";
            this.lblAuditErrorsCarriedOver.Size = new System.Drawing.Size(260, 15);
            this.lblAuditErrorsCarriedOver.TabIndex = 13;
            this.lblAuditErrorsCarriedOver.Text = "Audit errors carried over from last fiscal year!";
            this.lblAuditErrorsCarriedOver.Visible = false;
            // 
            // Frm1_6
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(569, 472);
            this.Controls.Add(this.lblAuditErrorsCarriedOver);
            this.Controls.Add(this.lblManagePeriods);
            this.Controls.Add(this.btnManagePeriods);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.lblArchive);
            this.Controls.Add(this.lblRepair);
            this.Controls.Add(this.lblAuditOnly);
            this.Controls.Add(this.lblChangePeriod);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnArchive);
            this.Controls.Add(this.btnRepair);
            this.Controls.Add(this.btnAuditOnly);
            this.Controls.Add(this.btnChangePeriod);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
            0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpContextID = 1003;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm1_6";
            this.Text = "1-6 Period and Fiscal Year Management";
            this.Activated += new System.EventHandler(this.Frm1_6_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm1_6_FormClosed);
            this.Load += new System.EventHandler(this.Frm1_6_Load);
            this.Shown += new System.EventHandler(this.Frm1_6_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
