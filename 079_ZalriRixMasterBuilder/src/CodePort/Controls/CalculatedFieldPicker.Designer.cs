using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class CalculatedFieldPicker
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lstCalculatedFields = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lblCalculatedFields = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lstCalculatedFields
            // 
            this.lstCalculatedFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstCalculatedFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstCalculatedFields.FullRowSelect = true;
            this.lstCalculatedFields.Location = new System.Drawing.Point(1, 24);
            this.lstCalculatedFields.Margin = new System.Windows.Forms.Padding(0);
            this.lstCalculatedFields.Name = "lstCalculatedFields";
            this.lstCalculatedFields.Size = new System.Drawing.Size(252, 236);
            this.lstCalculatedFields.TabIndex = 2;
            this.lstCalculatedFields.UseCompatibleStateImageBehavior = false;
            this.lstCalculatedFields.DoubleClick += new System.EventHandler(this.lstCalculatedFields_DoubleClick);
            this.lstCalculatedFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstCalculatedFields_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Description";
            this.columnHeader2.Width = 150;
            // 
            // lblCalculatedFields
            // 
            this.lblCalculatedFields.AutoSize = true;
            this.lblCalculatedFields.BackColor = System.Drawing.SystemColors.Control;
            this.lblCalculatedFields.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblCalculatedFields.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblCalculatedFields.Location = new System.Drawing.Point(-1, 6);
            this.lblCalculatedFields.Name = "lblCalculatedFields";
            this.lblCalculatedFields.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblCalculatedFields.Size = new System.Drawing.Size(87, 13);
            this.lblCalculatedFields.TabIndex = 50;
            this.lblCalculatedFields.Text = "Calculated Fields";
            // 
            // CalculatedFieldPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lstCalculatedFields);
            this.Controls.Add(this.lblCalculatedFields);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "CalculatedFieldPicker";
            this.Size = new System.Drawing.Size(253, 260);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label lblCalculatedFields;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        public ListView lstCalculatedFields;
    }
}
