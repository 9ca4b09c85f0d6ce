/*
 * Shows a small dialog that asks for a cutoff date and returns it through GlobalConstants.TmpNte.
 * Post checks that the text box is not blank and passes MbIsDate, then stores its text. Cancel or
 * Escape stores an empty string, and either path closes the form. The text box's focus, key and
 * leave events go to FormManager helpers, which share the Changes field by reference. A static
 * default instance is created on demand and rebuilt once disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using static ZalriRix.MasterBuilder.GlobalConstants;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal class PostingCutoffDate : VbxForm
    {
        #region Auto-generated MB Designer Code

		#region "Upgrade Support"
		#region "Managed Support"
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Text1_1 = new VbxTextBox();
            this._Command1_2 = new System.Windows.Forms.Button();
            this._Command1_1 = new System.Windows.Forms.Button();
            this.Label1 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(0, -1);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 64;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display calendar");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.cutdte";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(110, 32);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(78, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.Tag = "ND";
            this._Text1_1.Text = "Date";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Command1_2
            // 
            this._Command1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_2.Location = new System.Drawing.Point(108, 76);
            this._Command1_2.Name = "_Command1_2";
            this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_2.Size = new System.Drawing.Size(80, 25);
            this._Command1_2.TabIndex = 1;
            this._Command1_2.Text = "Post";
            this._Command1_2.UseVisualStyleBackColor = true;
            this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Command1_1
            // 
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(192, 76);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(80, 25);
            this._Command1_1.TabIndex = 2;
            this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(8, 35);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(100, 15);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "Cutoff Date";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 112);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(294, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 55;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(279, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PostingCutoffDate
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(294, 134);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Command1_2);
            this.Controls.Add(this._Command1_1);
            this.Controls.Add(this.Label1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(170, 189);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PostingCutoffDate";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm8_4";
            this.Text = "Posting Cutoff";
            this.Activated += new System.EventHandler(this.PostingCutoffDate_Activated);
            this.Closed += new System.EventHandler(this.PostingCutoffDate_Closed);
            this.Load += new System.EventHandler(this.PostingCutoffDate_Load);
            this.Shown += new System.EventHandler(this.PostingCutoffDate_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
        #endregion
        #region Upgrade Support
        private static PostingCutoffDate m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        public static PostingCutoffDate DefInstance
        {
            get
            {
                // A disposed instance is replaced. In that case the field is not null, so the
                // constructor leaves it alone, and the assignment on the next lines stores the new
                // form.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag tells the constructor it is being built as the default instance, so
                    // it records itself at once.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new PostingCutoffDate();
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

        #region "Multiple Instance Support"
        public PostingCutoffDate()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // A form created directly becomes the default only when its type declares the
                    // assembly entry point. Any exception from that lookup, such as a null
                    // EntryPoint, is ignored and no default is set.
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
            // These fill the control arrays from fields that InitializeComponent creates, so they
            // must run after it or the arrays would hold nulls.
            InitializeCommand1();
            InitializeText1();
            InitializeBtn_Wnd();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }
        #endregion

        #endregion
		#region "Upgrade Support"
		private string formBasicCaption = string.Empty;

        /// <summary>
        /// The arrays are sized to the control indexes, so Command1[0] and Text1[0] stay null.
        /// Command1[1] is Cancel and Command1[2] is Post.
        /// </summary>
        public Button[] Command1 = new Button[3];
        public Button[] Btn_Wnd = new Button[1];
        public VbxTextBox[] Text1 = new VbxTextBox[2];
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        private VbxTextBox _Text1_1;
        private Button _Command1_2;
        private Button _Command1_1;
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private Button _Btn_Wnd_0;
		#endregion
        #region Auto-generated MB VB Designer Code for Control Arrays
        private void InitializeCommand1()
        {
            this.Command1[2] = this._Command1_2;
            this.Command1[1] = this._Command1_1;
        }
        private void InitializeText1()
        {
            this.Text1[1] = this._Text1_1;
        }
        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = this._Btn_Wnd_0;
        }
        #endregion

        int Changes;
		#region VB Code
		private void Command1_Click(Object eventSender, EventArgs eventArgs)
        {
            // Index 1 is Cancel, which clears TmpNte. Any other sender, including one not in the
            // array (IndexOf gives -1), takes the Post path.
            if ((Array.IndexOf(this.Command1, eventSender) == 1))
            {
                GlobalConstants.TmpNte = "";
            }
            else
            {
                if (Text1[1].Text.Trim().Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to continue. You need to first enter a Cutoff Date.");
                    FormManager.Frm_Set_Fcs(Text1[1]);
                    return;
                }

                if (!DateUtilities.MBDate.MbIsDate(Text1[1].Text))
                {
                    MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                    FormManager.Frm_Set_Fcs(Text1[1]);
                    return;
                }

                // The raw text is stored as typed, not reformatted.
                GlobalConstants.TmpNte = Text1[1].Text;
            }
            this.Close();
        }

        private void PostingCutoffDate_Activated(Object eventSender, EventArgs eventArgs)
        {
            // A value of -1 is a one-shot flag that is reset to 0 on the next activation.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        private void PostingCutoffDate_Load(Object eventSender, EventArgs eventArgs)
        {
            string strUnder = string.Empty;
            strUnder = "mscfld";
            // The designer caption is saved before the Shown handler replaces the title.
            formBasicCaption = this.Text;
            // "mscfld" matches the table prefix of the text box's DataField, "mscfld.cutdte".
            FormManager.Frm_Frm_Lod(ref Changes, strUnder, this, false);
        }

        private void PostingCutoffDate_Closed(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(this.Text1, eventSender)]);
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {

            int KeyCode = (int) eventArgs.KeyCode;
            // Dividing KeyData by 0x10000 drops the key code and moves the modifier bits down. For
            // example, Shift+A is 0x10041, which gives 1; Control gives 2 and Alt gives 4.
            int Shift = (int) eventArgs.KeyData / 0x10000;

            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref Changes);
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {

            int KeyAscii = eventArgs.KeyChar;
            // Character 27 is Escape. It runs the Cancel path, which closes the form. The helper
            // below is still called, with the code already set to 0.
            if (KeyAscii == 27)
            {
                KeyAscii = 0;
                Command1_Click(Command1[1], eventArgs);
            }

            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(this.Text1, eventSender)]);
            // A zero code after the helper means the key is swallowed. KeyChar is then set to
            // '\0'.
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            int Cancel = 0;
            Cancel = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(this.Text1, eventSender)]);
        }

		#endregion
        private void PostingCutoffDate_Shown(object sender, EventArgs e)
        {
            // The title is rebuilt from the saved caption, using the form's width, font and
            // caption-bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(this.Btn_Wnd, eventSender)], ref Changes);
        }
    }
}
