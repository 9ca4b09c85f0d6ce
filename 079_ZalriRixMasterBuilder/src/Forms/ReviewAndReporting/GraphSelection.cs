/*
 * A dialog that collects either a job number range or a job list, plus a date range, for a graph,
 * and passes the choice back as a tab-separated string in GlobalConstants.DlgRtn. Controls are
 * grouped into index-based arrays so that shared event handlers can find which box or button
 * raised an event. Focus, key and lookup handling goes through FormManager helpers, which all
 * share the form's Changes counter by reference. On load the job fields are pre-filled from
 * Frm6_12 if it is open. OK normalizes the date range before writing the result, and Cancel writes
 * an empty result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;

using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;

using ZalriRix.MasterBuilder.CodePort.Statics;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    internal class GraphSelection
        : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Passed to mbMsgBox as its button style and compared with its return value to detect the
        /// affirmative answer.
        /// </summary>
        private const int MsgBoxYesNo = 4;
        private const int MsgBoxResultYes = 6;

        /// <summary>
        /// Passed by ref to every FormManager helper below; this form never reads or changes it
        /// itself.
        /// </summary>
        int Changes;

        #region   Vb.Net Form autogen code to support default instance
        static GraphSelection m_vb6FormDefInstance;
        static bool m_InitializingDefInstance;
        /// <summary>
        /// Creates a new instance lazily when none exists or the previous one was disposed. The
        /// flag tells the constructor to register itself as the default.
        /// </summary>
        public static GraphSelection DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new GraphSelection();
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
        #endregion

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Button _Btn_Wnd_2;
        private System.Windows.Forms.Button _Btn_Wnd_1;
        private System.Windows.Forms.Button _Btn_Cmd_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
        public System.Windows.Forms.Button cmd_Cancel;
        public System.Windows.Forms.Button cmd_OK;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        private System.Windows.Forms.Label _Label2_1;
        private System.Windows.Forms.Label _Label2_3;
        private System.Windows.Forms.Label _Label2_2;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;

        // --- Visible i.e. Control arrays
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[1];
        /// <summary>
        /// Arrays are one longer than the highest control suffix, so index 0 stays null for
        /// Btn_Wnd, Text1 and Label2 and each index matches its control's name suffix.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[3];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[6];
        public System.Windows.Forms.Label[] Label2 = new System.Windows.Forms.Label[4];
        // --- Visible i.e. Control arrays (end)

        public GraphSelection()
            : base()
        {
            // The constructor claims the default slot only while DefInstance is building it, or
            // when this type is the assembly's entry-point type. A failed check is logged and
            // otherwise ignored.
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
                    catch (Exception exc)
                    {
                        Sage.Diagnostics.Log.Exception(exc, "", "");
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // The arrays must be filled after InitializeComponent, because they hold the controls
            // it creates. The handlers depend on them through Array.IndexOf.
            InitializeBtn_Cmd();
            InitializeLabel2();
            InitializeText1();
            InitializeBtn_Wnd();
        }

        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (!(components == null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Text1 1 and 2 share a job-number DataField and Text1 4 and 5 share a date DataField, so
        /// each pair is a from/to range; Text1 3 is the wider job-list box.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphSelection));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Wnd_2 = new System.Windows.Forms.Button();
            this._Btn_Wnd_1 = new System.Windows.Forms.Button();
            this._Btn_Cmd_0 = new System.Windows.Forms.Button();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.cmd_OK = new System.Windows.Forms.Button();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label2_1 = new System.Windows.Forms.Label();
            this._Label2_3 = new System.Windows.Forms.Label();
            this._Label2_2 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            //
            // _Btn_Wnd_2
            //
            this._Btn_Wnd_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_2.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_2.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_2.Image")));
            this._Btn_Wnd_2.Location = new System.Drawing.Point(299, 21);
            this._Btn_Wnd_2.Name = "_Btn_Wnd_2";
            this._Btn_Wnd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_2.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_2.TabIndex = 12;
            this._Btn_Wnd_2.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_2, "Display lookup window");
            this._Btn_Wnd_2.UseVisualStyleBackColor = false;
            this._Btn_Wnd_2.Click += new System.EventHandler(this.Btn_Wnd_Click);
            //
            // _Btn_Wnd_1
            //
            this._Btn_Wnd_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_1.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_1.Image")));
            this._Btn_Wnd_1.Location = new System.Drawing.Point(174, 21);
            this._Btn_Wnd_1.Name = "_Btn_Wnd_1";
            this._Btn_Wnd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_1.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_1.TabIndex = 11;
            this._Btn_Wnd_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_1, "Display lookup window");
            this._Btn_Wnd_1.UseVisualStyleBackColor = false;
            this._Btn_Wnd_1.Click += new System.EventHandler(this.Btn_Wnd_Click);
            //
            // _Btn_Cmd_0
            //
            this._Btn_Cmd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Cmd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Cmd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Cmd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Cmd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Cmd_0.Location = new System.Drawing.Point(299, 48);
            this._Btn_Cmd_0.Name = "_Btn_Cmd_0";
            this._Btn_Cmd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Cmd_0.TabIndex = 9;
            this._Btn_Cmd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Cmd_0, "Display pick list window");
            this._Btn_Cmd_0.UseVisualStyleBackColor = false;
            this._Btn_Cmd_0.Click += new System.EventHandler(this.Btn_Cmd_Click);
            //
            // _Text1_2
            //
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = false;
            this._Text1_2.DataField = "acrinv.jobnum";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(199, 21);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(100, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 1;
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // _Text1_1
            //
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "acrinv.jobnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(74, 21);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(100, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // cmd_Cancel
            //
            this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Cancel.Location = new System.Drawing.Point(252, 125);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
            this.cmd_Cancel.TabIndex = 6;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.UseVisualStyleBackColor = true;
            this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
            //
            // cmd_OK
            //
            this.cmd_OK.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_OK.Location = new System.Drawing.Point(168, 125);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_OK.Size = new System.Drawing.Size(80, 25);
            this.cmd_OK.TabIndex = 5;
            this.cmd_OK.Text = "OK";
            this.cmd_OK.UseVisualStyleBackColor = true;
            this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
            //
            // _Text1_5
            //
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = false;
            this._Text1_5.DataField = "mscfld.dte4_3";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(199, 75);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(100, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 4;
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // _Text1_4
            //
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = false;
            this._Text1_4.DataField = "mscfld.dte4_3";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(74, 75);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(100, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 3;
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // _Text1_3
            //
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = false;
            this._Text1_3.DataField = "mscfld.joblst";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(74, 48);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(225, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 2;
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            //
            // _Label2_1
            //
            this._Label2_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_1.Location = new System.Drawing.Point(20, 24);
            this._Label2_1.Name = "_Label2_1";
            this._Label2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_1.Size = new System.Drawing.Size(52, 18);
            this._Label2_1.TabIndex = 10;
            this._Label2_1.Text = "Job#";
            this._Label2_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _Label2_3
            //
            this._Label2_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_3.Location = new System.Drawing.Point(21, 78);
            this._Label2_3.Name = "_Label2_3";
            this._Label2_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_3.Size = new System.Drawing.Size(51, 18);
            this._Label2_3.TabIndex = 8;
            this._Label2_3.Text = "Date";
            this._Label2_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // _Label2_2
            //
            this._Label2_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_2.Location = new System.Drawing.Point(6, 51);
            this._Label2_2.Name = "_Label2_2";
            this._Label2_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_2.Size = new System.Drawing.Size(66, 18);
            this._Label2_2.TabIndex = 7;
            this._Label2_2.Text = "Job List";
            this._Label2_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            // StatusBar1
            //
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
            this.StatusBar1.Location = new System.Drawing.Point(0, 115);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(300, 22);
            this.StatusBar1.TabIndex = 54;
            this.StatusBar1.Visible = false;
            //
            // StatuBar1
            //
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(118, 17);
            this.StatuBar1.Text = "toolStripStatusLabel1";
            //
            // GraphSelection
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(344, 162);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Btn_Wnd_2);
            this.Controls.Add(this._Btn_Wnd_1);
            this.Controls.Add(this._Btn_Cmd_0);
            this.Controls.Add(this.cmd_Cancel);
            this.Controls.Add(this.cmd_OK);
            this.Controls.Add(this._Label2_1);
            this.Controls.Add(this._Label2_3);
            this.Controls.Add(this._Label2_2);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphSelection";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Graph Selection";
            this.Load += new System.EventHandler(this.GraphSelection_Load);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            // Focus moves to the job-list box first, so the F5 keystroke sent next is handled by
            // that box through Text1_KeyDown. DoEvents pumps the queued key before returning.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Text1[3]);

            GlobalConstants.PckLst = -1;

            SendKeys.Send("{F5}");
            Application.DoEvents();

            return;
        }

        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {

            // The button's index (1 or 2) picks the job box beside it, Text1[1] or Text1[2].
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }

        private void cmd_Cancel_Click(Object eventSender, EventArgs eventArgs)
        {
            // An empty DlgRtn is how callers can tell a cancelled dialog apart from an OK result.
            GlobalConstants.DlgRtn = "";
            Close();
        }

        private void cmd_OK_Click(Object eventSender, EventArgs eventArgs)
        {
            string StrTemp1 = String.Empty;
            string StrTemp2 = String.Empty;
            string StrTemp3 = String.Empty;

            string SwapBuffer;

            // When only one date is filled, it is copied to the other, so a single date becomes a
            // one-day range.
            if (Text1[4].Text.Length > 0 && Text1[5].Text.Length == 0)
            {
                Text1[5].Text = Text1[4].Text;
            }
            if (Text1[4].Text.Length == 0 && Text1[5].Text.Length > 0)
            {
                Text1[4].Text = Text1[5].Text;
            }
            if (Text1[4].Text.Length > 0)
            {
                // The dates are compared as numbers from Date2Num. If the user declines the swap,
                // the method returns without setting DlgRtn or closing, so the dialog stays open
                // for editing.
                if (ZalriRix.DateUtilities.MBDate.Date2Num(Text1[4].Text) > ZalriRix.DateUtilities.MBDate.Date2Num(Text1[5].Text))
                {
                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("The start of the date range is greater than the end.\n\nDo you want to swap the values and continue?", MsgBoxYesNo) == MsgBoxResultYes)
                    {
                        SwapBuffer = Text1[4].Text;
                        Text1[4].Text = Text1[5].Text;
                        Text1[5].Text = SwapBuffer;
                    }
                    else
                    {
                        return;
                    }
                }
            }
            // A non-empty job list takes precedence, and the from/to job boxes are then ignored.
            if (Text1[3].Text.Length > 0)
            {
                StrTemp3 = Text1[3].Text.Trim();
            }
            else
            {
                StrTemp1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[1].Text).ToString();
                StrTemp2 = ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[2].Text).ToString();
                // Both ends are normalized through Str_Num_Val. Example: 100 and 100 give "100",
                // 100 and 0 give "100", and 100 and 120 give "100 - 120".
                if ((String.CompareOrdinal(StrTemp1, StrTemp2) == 0) || (String.CompareOrdinal(StrTemp2, "0") == 0))
                {
                    StrTemp3 = StrTemp1;
                }
                else
                {
                    StrTemp3 = StrTemp1 + " - " + StrTemp2;
                }
            }
            // The result is "jobs<TAB>startDate<TAB>endDate", for example "100 - 120", a tab, the
            // start date, a tab and the end date.
            GlobalConstants.DlgRtn = StrTemp3 + "\t" + Text1[4].Text + "\t" + Text1[5].Text;
            Close();
        }

        private void GraphSelection_Load(Object eventSender, EventArgs eventArgs)
        {
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);
            // Both job fields take Frm6_12's first job box, so the range opens as a single job.
            if (ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Is_Opn("Frm6_12"))
            {
                Text1[1].Text = Frm6_12.DefInstance.Text1[1].Text;
                Text1[2].Text = Frm6_12.DefInstance.Text1[1].Text;
            }
        }

        private void Text1_DoubleClick(Object eventSender, EventArgs eventArgs)
        {
            SendKeys.Send("{F5}");
        }

        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // On entering the "to" job box, if it is empty and leaving the "from" box returned -1,
            // the "from" value is copied in and fully selected so typing replaces it.
            if (Array.IndexOf(Text1, eventSender) == 2)
            {
                if (Text1[2].Text == "" && ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[1]) == -1)
                {
                    Text1[2].Text = Text1[1].Text;
                    Text1[2].SelectionStart = 0;
                    Text1[2].SelectionLength = Text1[2].Text.Length;
                }
            }
            // A ref local aliases the field, so Frm_Txt_Gfc updates this.Changes directly.
            ref int Changes = ref this.Changes;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // The Keys modifier flags occupy the high 16 bits, so dividing by 0x10000 yields
            // Shift=1, Control=2, Alt=4; for example, Ctrl+Shift gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            // The helper may rewrite KeyAscii; 0 means the key is rejected and suppressed.
            // Otherwise the possibly changed character replaces the typed one.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            // The helper's return value is used only in Text1_Enter, to decide whether to copy the
            // start job.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
        }

        private void InitializeBtn_Cmd()
        {
            Btn_Cmd[0] = _Btn_Cmd_0;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[2] = this._Btn_Wnd_2;
            this.Btn_Wnd[1] = this._Btn_Wnd_1;
        }

        private void InitializeLabel2()
        {

            this.Label2[1] = this._Label2_1;
            this.Label2[3] = this._Label2_3;
            this.Label2[2] = this._Label2_2;
        }

        /// <summary>
        /// Text1[0] is never assigned, so Array.IndexOf on a sender always returns an index from 1
        /// to 5.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[2] = this._Text1_2;
            this.Text1[1] = this._Text1_1;
            this.Text1[5] = this._Text1_5;
            this.Text1[4] = this._Text1_4;
            this.Text1[3] = this._Text1_3;
        }
    }
}
