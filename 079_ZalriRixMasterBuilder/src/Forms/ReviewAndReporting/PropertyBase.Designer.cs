using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    partial class PropertyBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.Button btnCancel;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.GroupBox Frame3;
        private System.Windows.Forms.Label lblRow;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label _Label1_8;
        private System.Windows.Forms.Label _Label1_9;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private PropertyTextbox txtRow;
        private PropertyTextbox txtTop;
        private PropertyTextbox txtLeft;
        private PropertyTextbox txtWidth;
        private PropertyTextbox txtHeight;
        private AutoSizeTextbox autoSizeTextbox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.Frame3 = new System.Windows.Forms.GroupBox();
            this.lblRow = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this._Label1_8 = new System.Windows.Forms.Label();
            this._Label1_9 = new System.Windows.Forms.Label();
            this.txtLeft = new PropertyTextbox(this.components);
            this.txtTop = new PropertyTextbox(this.components);
            this.txtRow = new PropertyTextbox(this.components);
            this.txtHeight = new PropertyTextbox(this.components);
            this.txtWidth = new PropertyTextbox(this.components);
            this.autoSizeTextbox1 = new ZalriRix.MasterBuilder.CodePort.Controls.AutoSizeTextbox();
            this.StatusBar1.SuspendLayout();
            this.Frame3.SuspendLayout();
            this.SuspendLayout();
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 206);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.StatusBar1.Size = new System.Drawing.Size(385, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 53;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(289, 173);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 36;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnOK.Location = new System.Drawing.Point(205, 173);
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.TabIndex = 35;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Frame3
            // 
            this.Frame3.BackColor = System.Drawing.SystemColors.Control;
            this.Frame3.Controls.Add(this.lblRow);
            this.Frame3.Controls.Add(this.lblWidth);
            this.Frame3.Controls.Add(this.lblHeight);
            this.Frame3.Controls.Add(this._Label1_8);
            this.Frame3.Controls.Add(this._Label1_9);
            this.Frame3.Controls.Add(this.txtLeft);
            this.Frame3.Controls.Add(this.txtTop);
            this.Frame3.Controls.Add(this.txtRow);
            this.Frame3.Controls.Add(this.txtHeight);
            this.Frame3.Controls.Add(this.txtWidth);
            this.Frame3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame3.Location = new System.Drawing.Point(119, 12);
            this.Frame3.Name = "Frame3";
            this.Frame3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame3.Size = new System.Drawing.Size(250, 140);
            this.Frame3.TabIndex = 56;
            this.Frame3.TabStop = false;
            this.Frame3.Text = "Position and Size";
            // 
            // lblRow
            // 
            this.lblRow.BackColor = System.Drawing.SystemColors.Control;
            this.lblRow.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblRow.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblRow.Location = new System.Drawing.Point(11, 29);
            this.lblRow.Name = "lblRow";
            this.lblRow.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblRow.Size = new System.Drawing.Size(47, 18);
            this.lblRow.TabIndex = 45;
            this.lblRow.Text = "Row";
            this.lblRow.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblWidth
            // 
            this.lblWidth.BackColor = System.Drawing.SystemColors.Control;
            this.lblWidth.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblWidth.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblWidth.Location = new System.Drawing.Point(116, 76);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblWidth.Size = new System.Drawing.Size(61, 18);
            this.lblWidth.TabIndex = 48;
            this.lblWidth.Text = "Width";
            this.lblWidth.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblHeight
            // 
            this.lblHeight.BackColor = System.Drawing.SystemColors.Control;
            this.lblHeight.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblHeight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblHeight.Location = new System.Drawing.Point(116, 103);
            this.lblHeight.Name = "lblHeight";
            this.lblHeight.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblHeight.Size = new System.Drawing.Size(61, 18);
            this.lblHeight.TabIndex = 49;
            this.lblHeight.Text = "Height";
            this.lblHeight.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_8
            // 
            this._Label1_8.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_8.Location = new System.Drawing.Point(11, 76);
            this._Label1_8.Name = "_Label1_8";
            this._Label1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_8.Size = new System.Drawing.Size(47, 18);
            this._Label1_8.TabIndex = 46;
            this._Label1_8.Text = "Top";
            this._Label1_8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_9
            // 
            this._Label1_9.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_9.Location = new System.Drawing.Point(11, 103);
            this._Label1_9.Name = "_Label1_9";
            this._Label1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_9.Size = new System.Drawing.Size(47, 18);
            this._Label1_9.TabIndex = 47;
            this._Label1_9.Text = "Left";
            this._Label1_9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // txtLeft
            // 
            this.txtLeft.Location = new System.Drawing.Point(60, 100);
            this.txtLeft.Name = "txtLeft";
            this.txtLeft.OriginalValue = null;
            this.txtLeft.PromptText = "Set the left position of the object (relative to left side of page)";
            this.txtLeft.PropertyName = "left";
            this.txtLeft.Size = new System.Drawing.Size(50, 23);
            this.txtLeft.TabIndex = 59;
            this.txtLeft.Enter += new System.EventHandler(this.OnPropertyTextEnter);
            this.txtLeft.Leave += new System.EventHandler(this.OnPropertyTextLeave);
            // 
            // txtTop
            // 
            this.txtTop.Location = new System.Drawing.Point(60, 73);
            this.txtTop.Name = "txtTop";
            this.txtTop.OriginalValue = null;
            this.txtTop.PromptText = "Set the top position for the object (relative to the band line)";
            this.txtTop.PropertyName = "top";
            this.txtTop.Size = new System.Drawing.Size(50, 23);
            this.txtTop.TabIndex = 58;
            this.txtTop.Enter += new System.EventHandler(this.OnPropertyTextEnter);
            this.txtTop.Leave += new System.EventHandler(this.OnPropertyTextLeave);
            // 
            // txtRow
            // 
            this.txtRow.Location = new System.Drawing.Point(60, 26);
            this.txtRow.Name = "txtRow";
            this.txtRow.OriginalValue = null;
            this.txtRow.PromptText = "Set the row number for the object";
            this.txtRow.PropertyName = "row";
            this.txtRow.Size = new System.Drawing.Size(50, 23);
            this.txtRow.TabIndex = 57;
            this.txtRow.Enter += new System.EventHandler(this.OnPropertyTextEnter);
            this.txtRow.Leave += new System.EventHandler(this.OnPropertyTextLeave);
            // 
            // txtHeight
            // 
            this.txtHeight.Location = new System.Drawing.Point(179, 100);
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.OriginalValue = null;
            this.txtHeight.PromptText = "Set the height of the object";
            this.txtHeight.PropertyName = "height";
            this.txtHeight.Size = new System.Drawing.Size(50, 23);
            this.txtHeight.TabIndex = 61;
            this.txtHeight.Enter += new System.EventHandler(this.OnPropertyTextEnter);
            this.txtHeight.Leave += new System.EventHandler(this.OnPropertyTextLeave);
            // 
            // txtWidth
            // 
            this.txtWidth.Location = new System.Drawing.Point(179, 73);
            this.txtWidth.Name = "txtWidth";
            this.txtWidth.OriginalValue = null;
            this.txtWidth.PromptText = "Set the width of the object";
            this.txtWidth.PropertyName = "width";
            this.txtWidth.Size = new System.Drawing.Size(50, 23);
            this.txtWidth.TabIndex = 60;
            this.txtWidth.Enter += new System.EventHandler(this.OnPropertyTextEnter);
            this.txtWidth.Leave += new System.EventHandler(this.OnPropertyTextLeave);
            // 
            // autoSizeTextbox1
            // 
            this.autoSizeTextbox1.Changes = false;
            this.autoSizeTextbox1.FieldText = null;
            this.autoSizeTextbox1.FieldType = null;
            this.autoSizeTextbox1.FieldWidth = 0;
            this.autoSizeTextbox1.Location = new System.Drawing.Point(130, 173);
            this.autoSizeTextbox1.Multiline = true;
            this.autoSizeTextbox1.Name = "autoSizeTextbox1";
            this.autoSizeTextbox1.Size = new System.Drawing.Size(58, 22);
            this.autoSizeTextbox1.TabIndex = 57;
            this.autoSizeTextbox1.Text = "text sizer";
            this.autoSizeTextbox1.UnderlineColor = System.Drawing.Color.Red;
            this.autoSizeTextbox1.Visible = false;
            // 
            // PropertyBase
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(385, 228);
            this.Controls.Add(this.autoSizeTextbox1);
            this.Controls.Add(this.Frame3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.StatusBar1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertyBase";
            this.Text = "PropertyBase";
            this.Shown += new System.EventHandler(this.PropertyBase_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PropertyBase_KeyDown);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.Frame3.ResumeLayout(false);
            this.Frame3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
