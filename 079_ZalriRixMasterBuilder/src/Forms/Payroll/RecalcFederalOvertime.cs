/*
 * Collects a check date range, two numeric values under the Record# label and a record pick list,
 * then passes them to DBPayrollFunctions.RecalculateFederalOvertimeForExistingPayroll. The
 * designer creates the controls, and the Initialize methods then put them into the index arrays
 * Text1, Command1 and Btn_Wnd. The shared event handlers use Array.IndexOf on those arrays to find
 * which control raised the event. Focus, key and leave events go through FormManager routines that
 * all take the Changes field by ref. Recalculate checks and normalizes the dates before the call,
 * while Cancel and Escape close the form.
 */
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal class RecalcFederalOvertime : VbxForm
    {
        private string formBasicCaption = string.Empty;

        #region "Windows Form Designer generated code"
        /// <summary>
        /// Registers this object as the default instance when the DefInstance getter is building
        /// it, or when this class declares the entry point. EntryPoint is null for a library, so
        /// the reflection check sits in an empty catch.
        /// </summary>
        public RecalcFederalOvertime() : base()
        {
            if (m_vb6FormDefInstance is null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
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
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // These must run after InitializeComponent, because the private control fields are
            // null until it creates them.
            InitializeCommand1();
            InitializeText1();
            InitializeBtn_Wnd();
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(Disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        private Button _Command1_2;
        private Button _Command1_1;
        private Button _Btn_Wnd_0;
        public Button Command2;
        private Label _Label1_4;
        private Label _Label1_3;
        private Label _Label1_1;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new Container();
            ToolTip1 = new ToolTip(components);
            _Btn_Wnd_0 = new Button();
            Command2 = new Button();
            _Command1_2 = new Button();
            _Command1_1 = new Button();
            _Label1_4 = new Label();
            _Label1_3 = new Label();
            _Label1_1 = new Label();
            _Text1_6 = new VbxTextBox();
            _Text1_5 = new VbxTextBox();
            _Text1_4 = new VbxTextBox();
            _Text1_3 = new VbxTextBox();
            _Text1_2 = new VbxTextBox();
            SuspendLayout();
            // 
            // _Btn_Wnd_0
            // 
            _Btn_Wnd_0.BackColor = SystemColors.Control;
            _Btn_Wnd_0.Cursor = Cursors.Default;
            _Btn_Wnd_0.FlatAppearance.BorderColor = SystemColors.Control;
            _Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            _Btn_Wnd_0.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            _Btn_Wnd_0.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            _Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
            _Btn_Wnd_0.ForeColor = SystemColors.ControlText;
            _Btn_Wnd_0.Image = Resources.Lookup;
            _Btn_Wnd_0.Location = new Point(0, -1);
            _Btn_Wnd_0.Name = "_Btn_Wnd_0";
            _Btn_Wnd_0.RightToLeft = RightToLeft.No;
            _Btn_Wnd_0.Size = new Size(20, 23);
            _Btn_Wnd_0.TabIndex = 64;
            _Btn_Wnd_0.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Wnd_0, "Display calendar");
            _Btn_Wnd_0.UseVisualStyleBackColor = false;
            _Btn_Wnd_0.Visible = false;
            _Btn_Wnd_0.Click += new EventHandler(Btn_Wnd_Click);
            // 
            // Command2
            // 
            Command2.BackColor = SystemColors.Control;
            Command2.Cursor = Cursors.Default;
            Command2.FlatAppearance.BorderColor = SystemColors.Control;
            Command2.FlatAppearance.BorderSize = 0;
            Command2.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            Command2.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            Command2.FlatStyle = FlatStyle.Flat;
            Command2.ForeColor = SystemColors.ControlText;
            Command2.Image = Resources.Lookup;
            Command2.Location = new Point(362, 92);
            Command2.Name = "Command2";
            Command2.RightToLeft = RightToLeft.No;
            Command2.Size = new Size(20, 23);
            Command2.TabIndex = 73;
            Command2.TabStop = false;
            ToolTip1.SetToolTip(Command2, "Display pick list window");
            Command2.UseVisualStyleBackColor = false;
            Command2.Click += new EventHandler(Command2_Click);
            // 
            // _Command1_2
            // 
            _Command1_2.BackColor = SystemColors.Control;
            _Command1_2.Cursor = Cursors.Default;
            _Command1_2.ForeColor = SystemColors.ControlText;
            _Command1_2.Location = new Point(184, 150);
            _Command1_2.Name = "_Command1_2";
            _Command1_2.RightToLeft = RightToLeft.No;
            _Command1_2.Size = new Size(94, 25);
            _Command1_2.TabIndex = 5;
            _Command1_2.Text = "Recalculate";
            ToolTip1.SetToolTip(_Command1_2, "Recalculate federal overtime");
            _Command1_2.UseVisualStyleBackColor = true;
            _Command1_2.Click += new EventHandler(Command1_Click);
            // 
            // _Command1_1
            // 
            _Command1_1.BackColor = SystemColors.Control;
            _Command1_1.Cursor = Cursors.Default;
            _Command1_1.ForeColor = SystemColors.ControlText;
            _Command1_1.Location = new Point(282, 150);
            _Command1_1.Name = "_Command1_1";
            _Command1_1.RightToLeft = RightToLeft.No;
            _Command1_1.Size = new Size(80, 25);
            _Command1_1.TabIndex = 6;
            _Command1_1.Text = "Cancel";
            _Command1_1.UseVisualStyleBackColor = true;
            _Command1_1.Click += new EventHandler(Command1_Click);
            // 
            // _Label1_4
            // 
            _Label1_4.BackColor = SystemColors.Control;
            _Label1_4.Cursor = Cursors.Default;
            _Label1_4.ForeColor = SystemColors.WindowText;
            _Label1_4.Location = new Point(-3, 95);
            _Label1_4.Name = "_Label1_4";
            _Label1_4.RightToLeft = RightToLeft.No;
            _Label1_4.Size = new Size(133, 15);
            _Label1_4.TabIndex = 72;
            _Label1_4.Text = "Record Pick List";
            _Label1_4.TextAlign = ContentAlignment.TopRight;
            // 
            // _Label1_3
            // 
            _Label1_3.BackColor = SystemColors.Control;
            _Label1_3.Cursor = Cursors.Default;
            _Label1_3.ForeColor = SystemColors.WindowText;
            _Label1_3.Location = new Point(-3, 68);
            _Label1_3.Name = "_Label1_3";
            _Label1_3.RightToLeft = RightToLeft.No;
            _Label1_3.Size = new Size(133, 15);
            _Label1_3.TabIndex = 71;
            _Label1_3.Text = "Record#";
            _Label1_3.TextAlign = ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            _Label1_1.BackColor = SystemColors.Control;
            _Label1_1.Cursor = Cursors.Default;
            _Label1_1.ForeColor = SystemColors.WindowText;
            _Label1_1.Location = new Point(-3, 41);
            _Label1_1.Name = "_Label1_1";
            _Label1_1.RightToLeft = RightToLeft.No;
            _Label1_1.Size = new Size(133, 15);
            _Label1_1.TabIndex = 70;
            _Label1_1.Text = "Check Date";
            _Label1_1.TextAlign = ContentAlignment.TopRight;
            // 
            // _Text1_6
            // 
            _Text1_6.AcceptsReturn = true;
            _Text1_6.BackColor = SystemColors.Window;
            _Text1_6.Cursor = Cursors.IBeam;
            _Text1_6.DataChanged = false;
            _Text1_6.DataField = "mscfld.reclst";
            _Text1_6.ForeColor = SystemColors.WindowText;
            _Text1_6.HasChangeHistory = false;
            _Text1_6.HasSecurity = false;
            _Text1_6.HideCaret = false;
            _Text1_6.IsGridTextBox = false;
            _Text1_6.KillF7Default = false;
            _Text1_6.Location = new Point(132, 92);
            _Text1_6.MaxLength = 0;
            _Text1_6.Name = "_Text1_6";
            _Text1_6.RightToLeft = RightToLeft.No;
            _Text1_6.SelectTextOnEnter = true;
            _Text1_6.Size = new Size(230, 23);
            _Text1_6.SuppressMessages = false;
            _Text1_6.SuppressSelectOnFocus = false;
            _Text1_6.TabIndex = 4;
            _Text1_6.Tag = "ND";
            _Text1_6.UnderlineColor = Color.Red;
            _Text1_6.Enter += new EventHandler(Text1_Enter);
            _Text1_6.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_6.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_6.Leave += new EventHandler(Text1_Leave);
            // 
            // _Text1_5
            // 
            _Text1_5.AcceptsReturn = true;
            _Text1_5.BackColor = SystemColors.Window;
            _Text1_5.Cursor = Cursors.IBeam;
            _Text1_5.DataChanged = false;
            _Text1_5.DataField = "mscfld.payrcl";
            _Text1_5.ForeColor = SystemColors.WindowText;
            _Text1_5.HasChangeHistory = false;
            _Text1_5.HasSecurity = false;
            _Text1_5.HideCaret = false;
            _Text1_5.IsGridTextBox = false;
            _Text1_5.KillF7Default = false;
            _Text1_5.Location = new Point(262, 65);
            _Text1_5.MaxLength = 0;
            _Text1_5.Name = "_Text1_5";
            _Text1_5.RightToLeft = RightToLeft.No;
            _Text1_5.SelectTextOnEnter = true;
            _Text1_5.Size = new Size(100, 23);
            _Text1_5.SuppressMessages = false;
            _Text1_5.SuppressSelectOnFocus = false;
            _Text1_5.TabIndex = 3;
            _Text1_5.Tag = "ND";
            _Text1_5.UnderlineColor = Color.Red;
            _Text1_5.Enter += new EventHandler(Text1_Enter);
            _Text1_5.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_5.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_5.Leave += new EventHandler(Text1_Leave);
            // 
            // _Text1_4
            // 
            _Text1_4.AcceptsReturn = true;
            _Text1_4.BackColor = SystemColors.Window;
            _Text1_4.Cursor = Cursors.IBeam;
            _Text1_4.DataChanged = false;
            _Text1_4.DataField = "mscfld.payrcf";
            _Text1_4.ForeColor = SystemColors.WindowText;
            _Text1_4.HasChangeHistory = false;
            _Text1_4.HasSecurity = false;
            _Text1_4.HideCaret = false;
            _Text1_4.IsGridTextBox = false;
            _Text1_4.KillF7Default = false;
            _Text1_4.Location = new Point(132, 65);
            _Text1_4.MaxLength = 0;
            _Text1_4.Name = "_Text1_4";
            _Text1_4.RightToLeft = RightToLeft.No;
            _Text1_4.SelectTextOnEnter = true;
            _Text1_4.Size = new Size(100, 23);
            _Text1_4.SuppressMessages = false;
            _Text1_4.SuppressSelectOnFocus = false;
            _Text1_4.TabIndex = 2;
            _Text1_4.Tag = "ND";
            _Text1_4.UnderlineColor = Color.Red;
            _Text1_4.Enter += new EventHandler(Text1_Enter);
            _Text1_4.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_4.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_4.Leave += new EventHandler(Text1_Leave);
            // 
            // _Text1_3
            // 
            _Text1_3.AcceptsReturn = true;
            _Text1_3.BackColor = SystemColors.Window;
            _Text1_3.Cursor = Cursors.IBeam;
            _Text1_3.DataChanged = false;
            _Text1_3.DataField = "mscfld.chkdte";
            _Text1_3.ForeColor = SystemColors.WindowText;
            _Text1_3.HasChangeHistory = false;
            _Text1_3.HasSecurity = false;
            _Text1_3.HideCaret = false;
            _Text1_3.IsGridTextBox = false;
            _Text1_3.KillF7Default = false;
            _Text1_3.Location = new Point(262, 38);
            _Text1_3.MaxLength = 0;
            _Text1_3.Name = "_Text1_3";
            _Text1_3.RightToLeft = RightToLeft.No;
            _Text1_3.SelectTextOnEnter = true;
            _Text1_3.Size = new Size(100, 23);
            _Text1_3.SuppressMessages = false;
            _Text1_3.SuppressSelectOnFocus = false;
            _Text1_3.TabIndex = 1;
            _Text1_3.Tag = "ND";
            _Text1_3.UnderlineColor = Color.Red;
            _Text1_3.Enter += new EventHandler(Text1_Enter);
            _Text1_3.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_3.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_3.Leave += new EventHandler(Text1_Leave);
            // 
            // _Text1_2
            // 
            _Text1_2.AcceptsReturn = true;
            _Text1_2.BackColor = SystemColors.Window;
            _Text1_2.Cursor = Cursors.IBeam;
            _Text1_2.DataChanged = false;
            _Text1_2.DataField = "mscfld.chkdte";
            _Text1_2.ForeColor = SystemColors.WindowText;
            _Text1_2.HasChangeHistory = false;
            _Text1_2.HasSecurity = false;
            _Text1_2.HideCaret = false;
            _Text1_2.IsGridTextBox = false;
            _Text1_2.KillF7Default = false;
            _Text1_2.Location = new Point(132, 38);
            _Text1_2.MaxLength = 0;
            _Text1_2.Name = "_Text1_2";
            _Text1_2.RightToLeft = RightToLeft.No;
            _Text1_2.SelectTextOnEnter = true;
            _Text1_2.Size = new Size(100, 23);
            _Text1_2.SuppressMessages = false;
            _Text1_2.SuppressSelectOnFocus = false;
            _Text1_2.TabIndex = 0;
            _Text1_2.Tag = "ND";
            _Text1_2.UnderlineColor = Color.Red;
            _Text1_2.Enter += new EventHandler(Text1_Enter);
            _Text1_2.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_2.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_2.Leave += new EventHandler(Text1_Leave);
            // 
            // RecalcFederalOvertime
            // 
            BackColor = SystemColors.Control;
            ClientSize = new Size(415, 196);
            Controls.Add(Command2);
            Controls.Add(_Label1_4);
            Controls.Add(_Label1_3);
            Controls.Add(_Label1_1);
            Controls.Add(_Text1_6);
            Controls.Add(_Text1_5);
            Controls.Add(_Text1_4);
            Controls.Add(_Text1_3);
            Controls.Add(_Text1_2);
            Controls.Add(_Btn_Wnd_0);
            Controls.Add(_Command1_2);
            Controls.Add(_Command1_1);
            Cursor = Cursors.Default;
            Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = Resources.ProductIcon;
            Location = new Point(170, 189);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RecalcFederalOvertime";
            RightToLeft = RightToLeft.No;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Tag = "Frm8_4";
            Text = "Recalculate Federal Overtime";
            Activated += new EventHandler(RecalcFederalOvertime_Activated);
            FormClosed += new FormClosedEventHandler(RecalcFederalOvertimeCriteria_FormClosed);
            Load += new EventHandler(RecalcFederalOvertime_Load);
            Shown += new EventHandler(RecalcFederalOvertime_Shown);
            ResumeLayout(false);
            PerformLayout();
        }

        void InitializeCommand1()
        {
            Command1[2] = _Command1_2;
            Command1[1] = _Command1_1;
        }

        void InitializeText1()
        {
            Text1[2] = _Text1_2;
            Text1[3] = _Text1_3;
            Text1[4] = _Text1_4;
            Text1[5] = _Text1_5;
            Text1[6] = _Text1_6;
        }

        void InitializeBtn_Wnd()
        {
            Btn_Wnd[0] = _Btn_Wnd_0;
        }
        #endregion

        /// <summary>
        /// Array slots match the suffix of each control's name. Text1 uses slots 2 to 6 and
        /// Command1 uses 1 (Cancel) and 2 (Recalculate); the remaining slots stay null.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[7];
        public Button[] Command1 = new Button[3];
        public Button[] Btn_Wnd = new Button[1];
        /// <summary>
        /// Passed by ref to every FormManager routine, so those routines can read and update the
        /// same value.
        /// </summary>
        private int Changes;
        private void RecalcFederalOvertime_Load(object sender, EventArgs e)
        {
            string mmode = string.Empty;
            mmode = "mscfld";
            // Stores the designer caption so the Shown handler builds the dynamic title from this
            // base text.
            formBasicCaption = Text;
            FormManager.Frm_Frm_Lod(ref Changes, mmode, this);
        }

        private void RecalcFederalOvertime_Shown(object sender, EventArgs e)
        {
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        private void RecalcFederalOvertime_Activated(object sender, EventArgs e)
        {
            // Only the value -1 is reset to 0 on activation; any other value is left unchanged.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
            }
        }

        private void RecalcFederalOvertimeCriteria_FormClosed(object sender, FormClosedEventArgs e)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        private void Command1_Click(object eventSender, EventArgs eventArgs)
        {
            var Index = Array.IndexOf(Command1, eventSender);
            // Index 1 is Cancel, which closes the form without validating anything.
            if (Index == 1)
            {
                Close();
                return;
            }

            // An empty date is allowed. Only text that is present and not a valid date is
            // rejected, and focus then returns to that box.
            if (Text1[2].Text.Length > 0 && !MBDate.MbIsDate(Text1[2].Text))
            {
                MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                FormManager.Frm_Set_Fcs(Text1[2]);
                return;
            }

            if (Text1[3].Text.Length > 0 && !MBDate.MbIsDate(Text1[3].Text))
            {
                MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                FormManager.Frm_Set_Fcs(Text1[3]);
                return;
            }

            // When only one date is entered it fills the other one, giving a single-day range. For
            // example, an empty start and an end of 03/15 become 03/15 to 03/15.
            if (Text1[2].Text == string.Empty && Text1[3].Text != string.Empty)
            {
                Text1[2].Text = Text1[3].Text;
            }

            if (Text1[3].Text == string.Empty && Text1[2].Text != string.Empty)
            {
                Text1[3].Text = Text1[2].Text;
            }

            // Puts a reversed range back in order. For example, a start of 05/01 and an end of
            // 04/01 are swapped to 04/01 through 05/01.
            if (MBDate.Date2Num(Text1[3].Text) < MBDate.Date2Num(Text1[2].Text))
            {
                var str = Text1[2].Text;
                Text1[2].Text = Text1[3].Text;
                Text1[3].Text = str;
            }

            // A date stays null when its box is empty, so both dates are null when neither was
            // entered.
            DateTime? sttdate = null;
            if (Text1[2].Text.Length > 0)
            {
                sttdate = MBDate.GetDateTime(Text1[2].Text);
            }

            DateTime? enddate = null;
            if (Text1[3].Text.Length > 0)
            {
                enddate = MBDate.GetDateTime(Text1[3].Text);
            }

            // Both record values are converted from text before the call.
            Decimal payrcf = MBString.Str_Num_Val(Text1[4].Text);
            Decimal payrcl = MBString.Str_Num_Val(Text1[5].Text);
            var reclst = Text1[6].Text.Trim();
            DBPayrollFunctions.RecalculateFederalOvertimeForExistingPayroll(sttdate, enddate, payrcf, payrcl, reclst);
        }

        private void Text1_Enter(object eventSender, EventArgs eventArgs)
        {
            var Index = Array.IndexOf(Text1, eventSender);
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Index]);
        }

        private void Text1_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Dividing by 65536 moves the Keys modifier bits down to small numbers: Shift
            // (0x10000) becomes 1, Control becomes 2 and Alt becomes 4.
            var Shift = (int)eventArgs.KeyData / 65536;
            var Index = Array.IndexOf(Text1, eventSender);
            FormManager.Frm_Key_Dwn(Text1[Index], KeyCode, Shift, ref Changes);
        }

        private void Text1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Escape's character code 27 equals Keys.Escape. The key runs the Cancel path and is
            // then zeroed so it is swallowed.
            if (KeyAscii == (int)Keys.Escape)
            {
                KeyAscii = 0;
                Command1_Click(Command1[1], eventArgs);
            }

            var Index = Array.IndexOf(Text1, eventSender);
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Index]);
            // A KeyAscii that is zero, whether set here or by Frm_Txt_Lng, marks the key as
            // handled so it never reaches the text box.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(object eventSender, EventArgs eventArgs)
        {
            int Index = 0;
            Index = Array.IndexOf(Text1, eventSender);
            FormManager.Frm_Txt_Lfc(Text1[Index]);
        }

        private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
        {
            var Index = Array.IndexOf(Btn_Wnd, eventSender);
            FormManager.Frm_Wnd_Clk(Text1[Index], ref Changes);
        }

        private void Command2_Click(object eventSender, EventArgs eventArgs)
        {
            // Moves focus to the pick list box and sends F5 to it, so the key goes through that
            // box's KeyDown handling. DoEvents processes the queued keystroke before this handler
            // returns.
            FormManager.Frm_Set_Fcs(Text1[6]);
            SendKeys.Send("{F5}");
            Application.DoEvents();
        }

        #region Default Instance
        private static RecalcFederalOvertime m_vb6FormDefInstance;

        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Builds a new form whenever the stored instance is null or disposed. The flag is set
        /// during construction so the constructor stores itself.
        /// </summary>
        public static RecalcFederalOvertime DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance is null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new RecalcFederalOvertime();
                    m_InitializingDefInstance = false;
                    // Marks the object as having been created through DefInstance.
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
    }
}
