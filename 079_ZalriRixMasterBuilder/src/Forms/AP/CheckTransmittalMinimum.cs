/*
 * Shows a small dialog that asks for a minimum number of invoices and passes the answer to
 * PayableReports.MinNumInv, with -1 meaning the user cancelled. On load it sets the caption from
 * the print or preview mode and runs the shared form setup. It then fills the box from a stored
 * "MinInv" row, but only when that value is above zero. The print/preview button stores the parsed
 * box value, while Cancel, Escape, or a user or owner close store -1. Text box events go through
 * FormManager helpers that share the Changes counter, and a static default instance is rebuilt
 * whenever it is null or disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.SQLDatabase;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal class CheckTransmittalMinimum
        : VbxForm
    {
        private int Changes;
        private string formBasicCaption = string.Empty;

        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            // Slot 0 of Btn_Cmd is never filled, so index 1 is the Cancel button and index 2 is
            // the print/preview button.
            int index = Array.IndexOf(Btn_Cmd, eventSender);
            if (index == 1)
            {
                PayableReports.MinNumInv = -1;
            }
            else
            {
                // Any index other than 1 (in practice 2) parses the text box; the cast to int
                // drops any fractional part.
                PayableReports.MinNumInv = (int)MBString.Str_Num_Val(Text1[1].Text);
            }
            Close();
        }

        private void CheckTransmittalMinimum_Load(object eventSender, EventArgs eventArgs)
        {
            // The connection is only needed for the GetField read below and is disposed when the
            // using block ends.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    this.Text = "Cheque Transmittal Minimum Invoice Number";
                }
                else
                {
                    this.Text = "Check Transmittal Minimum Invoice Number";
                }

                // The caption depends on GlobalValues.IsPrinterOutput and is shared by the window
                // title and the action button at index 2.
                string caption = string.Empty;
                if (GlobalValues.IsPrinterOutput)
                {
                    caption = "Print Transmittals";
                }
                else
                {
                    caption = "Preview Transmittals";
                }
                this.Text = caption;
                Btn_Cmd[2].Text = caption;
                // Saved so that the Shown handler can rebuild the title to fit the final form
                // width.
                formBasicCaption = this.Text;

                FormManager.Frm_Frm_Lod_Lite(this, false, false);

                string key = "MinInv";
                // The lookup key goes through Str_Pad_Wrd to width 150 and is then upper-cased, so
                // "MinInv" is matched as "MININV" in that padded form.
                key = MBString.Str_Pad_Wrd(key, 150, false).ToUpper();
                // Reads the dtanme column of the MscTbl row whose DtaLin matches the key and
                // converts it to a number.
                int minimumInvoices = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "MscTbl", "DtaLin", key, "dtanme"));
                // Zero or negative results leave the box at its designer state, which sets no
                // text.
                if (minimumInvoices > 0)
                {
                    Text1[1].Text = minimumInvoices.ToString();
                }
            }
        }

        private void CheckTransmittalMinimum_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            // Only these two close reasons store -1; other reasons, such as an application exit,
            // leave MinNumInv as it was.
            if (eventArgs.CloseReason == CloseReason.UserClosing || eventArgs.CloseReason == CloseReason.FormOwnerClosing)
            {
                PayableReports.MinNumInv = -1;
            }
        }

        private void Text1_Enter(object eventSender, EventArgs eventArgs)
        {
            int index = Array.IndexOf(Text1, eventSender);
            // Changes is passed by ref, so every FormManager text helper here updates the same
            // counter.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[index]);
        }

        private void Text1_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            // Dividing by 65536 moves the modifier bits down to VB-style shift flags, for example
            // Ctrl+A gives KeyData 0x20041, and 0x20041 / 65536 = 2.
            int shift = (int)eventArgs.KeyData / 65536;
            int index = Array.IndexOf(Text1, eventSender);
            FormManager.Frm_Key_Dwn(Text1[index], keyCode, shift, ref Changes);
        }

        private void Text1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            // ASCII 27 is Escape: the key is cleared first and then handled as a Cancel click,
            // which stores -1 and closes the form.
            if (keyAscii == 27)
            {
                keyAscii = 0;
                Btn_Cmd_Click(Btn_Cmd[1], eventArgs);
            }
            int index = Array.IndexOf(Text1, eventSender);
            FormManager.Frm_Txt_Lng(ref Changes, ref keyAscii, Text1[index]);
            // Frm_Txt_Lng may set keyAscii to 0 by ref; a zero key is marked handled so the box
            // does not insert it.
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        private void Text1_Leave(object eventSender, EventArgs eventArgs)
        {
            int index = Array.IndexOf(Text1, eventSender);
            FormManager.Frm_Txt_Lfc(Text1[index]);
        }

        private void CheckTransmittalMinimum_Shown(object sender, EventArgs e)
        {
            // Rebuilds the title from the saved caption using the current width, font and
            // title-bar buttons.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        #region Upgrade Support
        private static CheckTransmittalMinimum m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        public static CheckTransmittalMinimum DefInstance
        {
            get
            {
                // A disposed default instance is replaced, so a closed form is never handed out
                // again.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag lets the constructor recognise this creation and record itself as
                    // the default instance.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new CheckTransmittalMinimum();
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
        #region Windows Form Designer generated code
        public CheckTransmittalMinimum()
        {
            // The constructor claims the default slot only while no default instance exists.
            if (m_vb6FormDefInstance == null)
            {
                // Because the form is set as the startup form, this is necessary
                // to collect the default instance of the form.
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // VBConversions NOTE: The following is an alternate implementation 
                    // for of the preceding evaluation based on the OrElse operator
                    // because it provides a non-zero probability of entry on the potential
                    // first instantiation of the form in the application when the project's 
                    // StartupObject = "Sub Main" (meaning the form is instantiated in the 
                    // module code) instead of StartupObject = defaultInstanceName (meaning 
                    // the form is automatically instantiated, by convention, as "defaultInstanceName".)
                    try
                    {
                        // EntryPoint is null when there is no managed entry point; reading
                        // DeclaringType then throws, and the catch only logs the error.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception excep)
                    {
                        Log.Exception(excep);
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // The arrays are filled after InitializeComponent because the underscore fields are
            // created there; before this point every slot is null.
            InitializeBtn_Cmd();
            InitializeText1();
        }

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Disposing the container also disposes ToolTip1, which was created with it.
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ToolTip ToolTip1;
        /// <summary>
        /// Three slots with slot 0 left empty, so the button indexes stay 1 and 2.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Cmd = new System.Windows.Forms.Button[3];
        private System.Windows.Forms.Button _Btn_Cmd_1;
        private System.Windows.Forms.Button _Btn_Cmd_2;


        /// <summary>
        /// Two slots with slot 0 left empty; only Text1[1] is used.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[2];
        private VbxTextBox _Text1_1;
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Cmd_1 = new System.Windows.Forms.Button();
            this._Btn_Cmd_2 = new System.Windows.Forms.Button();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Cmd_1
            // 
            this._Btn_Cmd_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_1.Location = new System.Drawing.Point(208, 74);
            this._Btn_Cmd_1.Name = "_Btn_Cmd_1";
            this._Btn_Cmd_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_1.Size = new System.Drawing.Size(90, 25);
            this._Btn_Cmd_1.TabIndex = 3;
            this._Btn_Cmd_1.Text = "Cancel";
            this._Btn_Cmd_1.UseVisualStyleBackColor = true;
            this._Btn_Cmd_1.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Btn_Cmd_2
            // 
            this._Btn_Cmd_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Cmd_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Cmd_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Cmd_2.Location = new System.Drawing.Point(67, 74);
            this._Btn_Cmd_2.Name = "_Btn_Cmd_2";
            this._Btn_Cmd_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Cmd_2.Size = new System.Drawing.Size(137, 25);
            this._Btn_Cmd_2.TabIndex = 2;
            this._Btn_Cmd_2.Text = "Preview Transmittals";
            this._Btn_Cmd_2.UseVisualStyleBackColor = true;
            this._Btn_Cmd_2.Click += new System.EventHandler(this.Btn_Cmd_Click);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "mscfld.mininv";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(208, 29);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(90, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Label1 
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(38, 32);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(167, 15);
            this.Label1.TabIndex = 4;
            this.Label1.Text = "Minimum Number of Invoices";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //StatusBar1
            //
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 112);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(337, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(322, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CheckTransmittalMinimum
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(337, 134);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Btn_Cmd_1);
            this.Controls.Add(this._Btn_Cmd_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this.Label1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckTransmittalMinimum";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "ND";
            this.Text = "Check Transmittal Minimum Invoice Number";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckTransmittalMinimum_FormClosing);
            this.Load += new System.EventHandler(this.CheckTransmittalMinimum_Load);
            this.Shown += new System.EventHandler(this.CheckTransmittalMinimum_Shown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        private void InitializeBtn_Cmd()
        {
            this.Btn_Cmd[1] = _Btn_Cmd_1;
            this.Btn_Cmd[2] = _Btn_Cmd_2;
        }

        private void InitializeText1()
        {
            this.Text1[1] = _Text1_1;
        }
        #endregion
    }
}
