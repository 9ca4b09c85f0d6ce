/*
 * Runs either a company copy or the creation of a new blank company when this dialog first
 * appears, and shows progress through a label and a progress bar passed to a CopyCompany object.
 * Callers set the mode with SetOptionIsCopy and the two paths with SetPaths before showing the
 * form, because the Shown handler reads those fields. When the work ends, the title label reports
 * success or failure, and a failure also shows CopyCompany's error text in a message box. The
 * Close button starts disabled and is enabled only at that point. A static default instance is
 * rebuilt on demand whenever it is missing or disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DB;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.RunResources;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal class CopyCompanyProgress : VbxForm
    {
        public ToolTip ToolTip1;

        public Button btnExit;

        public ProgressBar ProgressBar1;

        /// <summary>
        /// True selects DoCopy and false selects DoNewBlank in the Shown handler; it stays false
        /// unless SetOptionIsCopy is called.
        /// </summary>
        private bool mOptionIsCopy;

        private static CopyCompanyProgress m_vb6FormDefInstance;

        private static bool m_InitializingDefInstance;

        private IContainer components;

        private Panel pnlHolder;

        public Label lblProcess;

        public Label lblTitle;

        public void SetOptionIsCopy(bool isCopy)
        {
            mOptionIsCopy = isCopy;
        }

        public void SetPaths(string sourcePath, string targetPath)
        {
            mSourcePath = sourcePath;
            mTargetPath = targetPath;
        }

        private void btnExit_Click(object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        /// <summary>
        /// The whole operation runs inside this handler, so the dialog is already on screen while
        /// the work runs.
        /// </summary>
        private void CopyCompanyProgress_Shown(object eventSender, EventArgs eventArgs)
        {
            bool flag = false;
            CopyCompany copyCompany = new CopyCompany();
            Cursor.Current = Cursors.WaitCursor;
            // Construct hands over the paths and the two progress controls before either operation
            // is called.
            copyCompany.Construct(mSourcePath, mTargetPath, lblProcess, ProgressBar1);
            if (mOptionIsCopy)
            {
                flag = copyCompany.DoCopy(lblTitle);
                // Dbs_Cls_All runs only on the copy path, whether the copy succeeded or failed.
                CBFunctions.Dbs_Cls_All();
            }
            else
            {
                flag = copyCompany.DoNewBlank(lblTitle);
            }

            if (!flag)
            {
                lblTitle.Text = "   Process failed.";
                MBMessageBox.mbMsgBox(copyCompany.GetErrorMessage());
            }
            else
            {
                lblTitle.Text = "   Process complete.";
                lblProcess.Text = "";
                // uppsyr of the new company's cmpany was set to 1 by CopyCompany, with its other
                // changes.
            }

            copyCompany = null;
            // This is the only place the Close button is enabled, and ControlBox is false, so the
            // dialog cannot be dismissed until the work has returned.
            btnExit.Enabled = true;
            btnExit.Select();
            Cursor.Current = Cursors.Default;
        }

        private void CopyCompanyProgress_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this, false, false);
        }

        public static CopyCompanyProgress DefInstance
        {
            get
            {
                // Creates a new form when none exists or the old one was disposed. The flag set
                // around the constructor makes the new form register itself as the default.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new CopyCompanyProgress();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }

                return m_vb6FormDefInstance;
            }

            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Both paths default to empty strings when SetPaths is never called.
        /// </summary>
        private string mSourcePath = string.Empty;

        private string mTargetPath = string.Empty;

        /// <summary>
        /// A form becomes the default instance only if none exists yet, and then only when
        /// DefInstance is building it or this class declares the assembly's entry point. Any
        /// exception from that reflection check is swallowed, for example when EntryPoint is null.
        /// </summary>
        public CopyCompanyProgress()
        {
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
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            InitializeComponent();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(Disposing);
        }

        /// <summary>
        /// btnExit is created disabled here, and the Load and Shown handlers are attached here.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new Container();
            ToolTip1 = new ToolTip(components);
            btnExit = new Button();
            ProgressBar1 = new ProgressBar();
            pnlHolder = new Panel();
            lblProcess = new Label();
            lblTitle = new Label();
            pnlHolder.SuspendLayout();
            SuspendLayout();
            btnExit.BackColor = SystemColors.Control;
            btnExit.Cursor = Cursors.Default;
            btnExit.Enabled = false;
            btnExit.ForeColor = SystemColors.ControlText;
            btnExit.Location = new Point(185, 135);
            btnExit.Name = "btnExit";
            btnExit.RightToLeft = RightToLeft.No;
            btnExit.Size = new Size(80, 25);
            btnExit.TabIndex = 4;
            btnExit.Text = "Close";
            btnExit.UseVisualStyleBackColor = true;
            btnExit.Click += btnExit_Click;
            ProgressBar1.Location = new Point(26, 23);
            ProgressBar1.Name = "ProgressBar1";
            ProgressBar1.Size = new Size(239, 18);
            ProgressBar1.TabIndex = 0;
            pnlHolder.BackColor = Color.FromArgb(255, 255, 192);
            pnlHolder.BorderStyle = BorderStyle.Fixed3D;
            pnlHolder.Controls.Add(lblProcess);
            pnlHolder.Controls.Add(lblTitle);
            pnlHolder.Location = new Point(26, 57);
            pnlHolder.Name = "pnlHolder";
            pnlHolder.Size = new Size(239, 60);
            pnlHolder.TabIndex = 5;
            lblProcess.BackColor = Color.Transparent;
            lblProcess.Cursor = Cursors.Default;
            lblProcess.ForeColor = SystemColors.WindowText;
            lblProcess.Location = new Point(27, 28);
            lblProcess.Name = "lblProcess";
            lblProcess.RightToLeft = RightToLeft.No;
            lblProcess.Size = new Size(205, 17);
            lblProcess.TabIndex = 4;
            lblTitle.BackColor = Color.Transparent;
            lblTitle.Cursor = Cursors.Default;
            lblTitle.Font = new Font("Segoe UI", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTitle.ForeColor = SystemColors.WindowText;
            lblTitle.Location = new Point(27, 11);
            lblTitle.Name = "lblTitle";
            lblTitle.RightToLeft = RightToLeft.No;
            lblTitle.Size = new Size(193, 17);
            lblTitle.TabIndex = 3;
            BackColor = SystemColors.Control;
            ClientSize = new Size(290, 172);
            ControlBox = false;
            Controls.Add(pnlHolder);
            Controls.Add(btnExit);
            Controls.Add(ProgressBar1);
            Cursor = Cursors.Default;
            Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Location = new Point(4, 24);
            Name = "CopyCompanyProgress";
            RightToLeft = RightToLeft.No;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Creating Company";
            Load += CopyCompanyProgress_Load;
            Shown += CopyCompanyProgress_Shown;
            pnlHolder.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
