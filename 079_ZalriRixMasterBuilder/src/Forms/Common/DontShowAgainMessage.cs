/*
 * Shows a one-button message dialog. If the user ticks the checkbox before pressing OK, it writes
 * a suppression record to the database. Callers put the text in _dontShowAgainMessage and the key
 * prefix in _dontShowAgainField before showing the form. On OK, a checked box causes a write
 * inside its own transaction, keyed by the prefix plus the current user. DefInstance hands out one
 * shared form and rebuilds it after disposal.
 */
#region

using System;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;

#endregion

namespace ZalriRix.MasterBuilder.Forms.Common
{
    /// <summary>
    /// Message Box to be shown for messages that can be supressed by the user
    /// </summary>
    internal class DontShowAgainMessage : VbxForm
    {
        /// <summary>
        /// Shared form returned by DefInstance; the constructor can also register itself here.
        /// </summary>
        private static DontShowAgainMessage m_vb6FormDefInstance;
        /// <summary>
        /// True only while DefInstance runs its constructor, so the new form records itself as the
        /// default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Copied into lblMessage on Shown, so it must be set before the form is displayed.
        /// </summary>
        public string _dontShowAgainMessage = string.Empty;

        /// <summary>
        /// Start of the lookup key; GlobalConstants.CurUsr is appended, so each user has a separate
        /// record.
        /// </summary>
        public string _dontShowAgainField = string.Empty;
        private System.Windows.Forms.Button _Btn_Cmd_2;

        /// <summary>
        /// Three slots, but InitializeBtn_Cmd fills only index 2 with the OK button.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[3];

        private System.ComponentModel.IContainer components;

        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Label lblMessage;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chkDontShowAgain;

        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 =
            new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[2];

        #region Event Handlers

        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            // An unchecked box writes nothing; the form just closes.
            if (chkDontShowAgain.Checked)
            {
                string transactionCriteria = string.Empty; //Setting Search Criteria

                transactionCriteria = _dontShowAgainField;
                transactionCriteria += GlobalConstants.CurUsr;
                // Example: field "ABC" and user "bob" give "ABCbob", which is padded to width 150
                // and upper-cased before the call below.
                transactionCriteria = MBString.Str_Pad_Wrd(transactionCriteria, 150, false);
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (var tx = connection.BeginTransaction())
                        {
                            // Commit is reached only if this call does not throw, so a failure
                            // leaves nothing committed.
                            MiddleMan.IsUpdatedRecord(tx, "MscTbl", "dtalin", "True", transactionCriteria.ToUpper(), "dtanme");
                            tx.Commit();
                        }
                    }
                    catch (SQLException ex)
                    {
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        // Returning here skips Close, so the dialog stays open after the SQL error
                        // message.
                        return;
                    }
                }
            }

            Close();
        }

        private void DontShowAgainMessage_Shown(Object sender, EventArgs e)
        {
            lblMessage.Text = _dontShowAgainMessage;
        }

        private void DontShowAgainMessage_Load(Object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this, false, false);
        }

        #endregion

        public static DontShowAgainMessage DefInstance
        {
            get
            {
                // A disposed form cannot be shown again, so a fresh one replaces it.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new DontShowAgainMessage();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set { m_vb6FormDefInstance = value; }
        }

        public DontShowAgainMessage()
        {
            // The form becomes the default only if none exists and either DefInstance is building
            // it or this type declares the entry point. A failed lookup, such as a missing entry
            // point, is ignored.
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
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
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
            // Must follow InitializeComponent, which creates the button this stores.
            InitializeBtn_Cmd();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(Disposing);
        }

        #region Windows Form Designer generated code

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            _Btn_Cmd_2 = new System.Windows.Forms.Button();
            lblMessage = new System.Windows.Forms.Label();
            chkDontShowAgain = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            SuspendLayout();
            _Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Cmd_2.Location = new System.Drawing.Point(260, 101);
            _Btn_Cmd_2.Name = "_Btn_Cmd_2";
            _Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Cmd_2.Size = new System.Drawing.Size(80, 25);
            _Btn_Cmd_2.TabIndex = 2;
            _Btn_Cmd_2.Text = "OK";
            _Btn_Cmd_2.UseVisualStyleBackColor = true;
            _Btn_Cmd_2.Click += new System.EventHandler(Btn_Cmd_Click);
            lblMessage.ForeColor = System.Drawing.SystemColors.WindowText;
            lblMessage.Location = new System.Drawing.Point(16, 22);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(308, 62);
            lblMessage.TabIndex = 4;
            lblMessage.Text = "label1";
            chkDontShowAgain.AutoSize = true;
            chkDontShowAgain.DataChanged = false;
            chkDontShowAgain.DataField = "";
            chkDontShowAgain.ForeColor = System.Drawing.SystemColors.WindowText;
            chkDontShowAgain.HasChangeHistory = false;
            chkDontShowAgain.Location = new System.Drawing.Point(17, 105);
            chkDontShowAgain.Name = "chkDontShowAgain";
            chkDontShowAgain.Size = new System.Drawing.Size(160, 19);
            chkDontShowAgain.TabIndex = 5;
            chkDontShowAgain.Tag = "";
            chkDontShowAgain.Text = "Don't show me this again";
            chkDontShowAgain.UseVisualStyleBackColor = true;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(355, 140);
            Controls.Add(chkDontShowAgain);
            Controls.Add(lblMessage);
            Controls.Add(_Btn_Cmd_2);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = Resources.ProductIcon;
            Location = new System.Drawing.Point(3, 22);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DontShowAgainMessage";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Tag = "ND";
            Text = "Sage 100 Contractor";
            Load += new System.EventHandler(DontShowAgainMessage_Load);
            Shown += new System.EventHandler(DontShowAgainMessage_Shown);
            ResumeLayout(false);
            PerformLayout();
        }

        private void InitializeBtn_Cmd()
        {
            Btn_Cmd[2] = _Btn_Cmd_2;
        }

        #endregion
    }
}
