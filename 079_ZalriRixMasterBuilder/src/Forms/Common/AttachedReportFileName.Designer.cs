using ZalriRix.MasterBuilder.CodePort.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
    internal partial class AttachedReportFileName
    {
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        private VbxTextBox _Text1_1;
        private Button _Command1_2;
        private Button _Command1_1;
        public Label Label1;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new ToolTip(components);
            _Text1_1 = new VbxTextBox();
            _Command1_2 = new Button();
            _Command1_1 = new Button();
            Label1 = new Label();
            SuspendLayout();
            //
            // _Text1_1
            //
            _Text1_1.AcceptsReturn = true;
            _Text1_1.BackColor = SystemColors.Window;
            _Text1_1.Cursor = Cursors.IBeam;
            _Text1_1.DataChanged = true;
            _Text1_1.DataField = "";
            _Text1_1.ForeColor = SystemColors.WindowText;
            _Text1_1.HasChangeHistory = false;
            _Text1_1.HideCaret = false;
            _Text1_1.IsGridTextBox = false;
            _Text1_1.KillF7Default = false;
            _Text1_1.Location = new Point(155, 32);
            _Text1_1.MaxLength = 0;
            _Text1_1.Name = "_Text1_1";
            _Text1_1.RightToLeft = RightToLeft.No;
            _Text1_1.SelectTextOnEnter = true;
            _Text1_1.Size = new Size(194, 23);
            _Text1_1.SuppressMessages = false;
            _Text1_1.SuppressSelectOnFocus = false;
            _Text1_1.TabIndex = 0;
            _Text1_1.Tag = "ND";
            _Text1_1.UnderlineColor = Color.Red;
            _Text1_1.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            //
            // _Command1_2
            //
            _Command1_2.BackColor = SystemColors.Control;
            _Command1_2.Cursor = Cursors.Default;
            _Command1_2.DialogResult = DialogResult.OK;
            _Command1_2.ForeColor = SystemColors.ControlText;
            _Command1_2.Location = new Point(185, 76);
            _Command1_2.Name = "_Command1_2";
            _Command1_2.RightToLeft = RightToLeft.No;
            _Command1_2.Size = new Size(80, 25);
            _Command1_2.TabIndex = 1;
            _Command1_2.Text = "OK";
            _Command1_2.UseVisualStyleBackColor = true;
            _Command1_2.Click += new EventHandler(Command1_Click);
            //
            // _Command1_1
            //
            _Command1_1.BackColor = SystemColors.Control;
            _Command1_1.Cursor = Cursors.Default;
            _Command1_1.DialogResult = DialogResult.Cancel;
            _Command1_1.ForeColor = SystemColors.ControlText;
            _Command1_1.Location = new Point(269, 76);
            _Command1_1.Name = "_Command1_1";
            _Command1_1.RightToLeft = RightToLeft.No;
            _Command1_1.Size = new Size(80, 25);
            _Command1_1.TabIndex = 2;
            _Command1_1.Text = "Cancel";
            _Command1_1.UseVisualStyleBackColor = true;
            _Command1_1.Click += new EventHandler(Command1_Click);
            //
            // Label1
            //
            Label1.BackColor = SystemColors.Control;
            Label1.Cursor = Cursors.Default;
            Label1.ForeColor = SystemColors.WindowText;
            Label1.Location = new Point(6, 35);
            Label1.Name = "Label1";
            Label1.RightToLeft = RightToLeft.No;
            Label1.Size = new Size(148, 15);
            Label1.TabIndex = 4;
            Label1.Text = "* Attachment Name";
            Label1.TextAlign = ContentAlignment.TopRight;
            //
            // AttachedReportFileName
            //
            BackColor = SystemColors.Control;
            ClientSize = new Size(374, 120);
            Controls.Add(_Text1_1);
            Controls.Add(_Command1_2);
            Controls.Add(_Command1_1);
            Controls.Add(Label1);
            Cursor = Cursors.Default;
            Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            Location = new Point(170, 189);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AttachedReportFileName";
            RightToLeft = RightToLeft.No;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Tag = "Frm8_4";
            Text = "Attached Report File Name";
            Closed += new EventHandler(AttachedReportFileName_Closed);
            Load += new EventHandler(AttachedReportFileName_Load);
            Shown += new EventHandler(AttachedReportFileName_Shown);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
