using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    public partial class TemplateDataFix
    {

        //Form overrides dispose to clean up the component list.

        [global::System.Diagnostics.DebuggerNonUserCode()]

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer

        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer


        //It can be modified using the Windows Form Designer. 


        //Do not modify it using the code editor.


        [global::System.Diagnostics.DebuggerStepThrough()]

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateDataFix));
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.pnlTopMargin = new System.Windows.Forms.Panel();
            this.pnlRows = new DoubleBufferPanel(this.components);
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            //pnlButtons
            //
            pnlButtons.Controls.Add(this.btnCancel);
            pnlButtons.Controls.Add(this.btnOK);
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.Location = new System.Drawing.Point(0, 291);
            pnlButtons.Name = "pnlButtons";
            pnlButtons.Size = new System.Drawing.Size(720, 60);
            pnlButtons.TabIndex = 0;
            //btnCancel
            //
            btnCancel.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(617, 16);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(80, 25);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(btnCancel_Click);
            //btnOK
            //
            btnOK.Anchor = (AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            btnOK.Location = new System.Drawing.Point(533, 16);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(80, 25);
            btnOK.TabIndex = 0;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += new System.EventHandler(btnOK_Click);
            //lblMessage
            //
            lblMessage.BackColor = System.Drawing.Color.LemonChiffon;
            lblMessage.BorderStyle = BorderStyle.FixedSingle;
            lblMessage.Cursor = System.Windows.Forms.Cursors.Default;
            lblMessage.Dock = DockStyle.Top;
            lblMessage.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            lblMessage.ForeColor = System.Drawing.Color.Black;
            lblMessage.Location = new System.Drawing.Point(0, 0);
            lblMessage.Name = "lblMessage";
            lblMessage.Padding = new Padding(18,12,18,18);
            lblMessage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            lblMessage.Size = new System.Drawing.Size(720, 60);
            lblMessage.TabIndex = 11;
            lblMessage.Text = "This template contains records that do not exist in your database.  You can ignore, replace or remove the records.";
            //Label3
            //
            Label3.AutoSize = true;
            Label3.BackColor = System.Drawing.Color.LemonChiffon;
            Label3.Cursor = System.Windows.Forms.Cursors.Default;
            Label3.Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            Label3.ForeColor = System.Drawing.Color.Black;
            Label3.Location = new System.Drawing.Point(19, 32);
            Label3.Name = "Label3";
            Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Label3.Size = new System.Drawing.Size(453, 17);
            Label3.TabIndex = 12;
            Label3.Text = "Using invalid records can result in inconsistent or incorrect calculations.";
            //pnlTopMargin
            //
            pnlTopMargin.Dock = DockStyle.Top;
            pnlTopMargin.Location = new System.Drawing.Point(0, 60);
            pnlTopMargin.Name = "pnlTopMargin";
            pnlTopMargin.Size = new System.Drawing.Size(720, 20);
            pnlTopMargin.TabIndex = 0;
            //pnlRows
            //
            pnlRows.AutoScroll = true;
            pnlRows.Dock = DockStyle.Fill;
            pnlRows.Location = new System.Drawing.Point(0, 80);
            pnlRows.Name = "pnlRows";
            pnlRows.Size = new System.Drawing.Size(720, 211);
            pnlRows.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7, 15);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(720, 351);
            this.Controls.Add(pnlRows);
            this.Controls.Add(pnlTopMargin);
            this.Controls.Add(Label3);
            this.Controls.Add(pnlButtons);
            this.Controls.Add(lblMessage);
            this.Font = new System.Drawing.Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(736, 266);
            this.Name = "TemplateDataFix";
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.Text = "Template Contains Invalid Data";
            this.Load += new System.EventHandler(TemplateDataFix_Load);
            this.Shown += new System.EventHandler(TemplateDataFix_Shown);
            pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        public System.Windows.Forms.Label lblMessage;
        public System.Windows.Forms.Label Label3;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlTopMargin;
        private DoubleBufferPanel pnlRows;
    }
}
