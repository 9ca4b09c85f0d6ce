namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class FieldPicker
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label lblFields;
        public System.Windows.Forms.ListView lstFields;
        public TablePicker tablePicker1;
        public System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.CheckBox chkFieldsByName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tablePicker1 = new TablePicker();
            this.lstFields = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lblFields = new System.Windows.Forms.Label();
            this.chkFieldsByName = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tablePicker1);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(1);
            this.splitContainer1.Panel2.Controls.Add(this.lstFields);
            this.splitContainer1.Panel2.Controls.Add(this.lblFields);
            this.splitContainer1.Panel2.Controls.Add(this.chkFieldsByName);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(1);
            this.splitContainer1.Size = new System.Drawing.Size(404, 281);
            this.splitContainer1.SplitterDistance = 131;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 50;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // tablePicker1
            // 
            this.tablePicker1.BackColor = System.Drawing.SystemColors.Control;
            this.tablePicker1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tablePicker1.IsUsedForInsert = false;
            this.tablePicker1.Location = new System.Drawing.Point(1, 1);
            this.tablePicker1.Margin = new System.Windows.Forms.Padding(0);
            this.tablePicker1.Name = "tablePicker1";
            this.tablePicker1.Size = new System.Drawing.Size(129, 279);
            this.tablePicker1.TabIndex = 0;
            this.tablePicker1.TableSelected += new TableSelectedEventHandler(this.tablePicker1_TableSelected);
            this.tablePicker1.InvalidTableSelected += new InvalidTableSelectedEventHandler(this.tablePicker1_InvalidTableSelected);
            this.tablePicker1.ListAllCheckChanged += new ListAllCheckChangedEventHandler(this.tablePicker1_ListAllCheckChanged);
            // 
            // lstFields
            // 
            this.lstFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstFields.FullRowSelect = true;
            this.lstFields.Location = new System.Drawing.Point(1, 24);
            this.lstFields.Name = "lstFields";
            this.lstFields.Size = new System.Drawing.Size(266, 255);
            this.lstFields.TabIndex = 1;
            this.lstFields.UseCompatibleStateImageBehavior = false;
            this.lstFields.DoubleClick += new System.EventHandler(this.lstFields_DoubleClick);
            this.lstFields.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstFields_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Detail";
            // 
            // lblFields
            // 
            this.lblFields.AutoSize = true;
            this.lblFields.BackColor = System.Drawing.SystemColors.Control;
            this.lblFields.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblFields.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblFields.Location = new System.Drawing.Point(-1, 7);
            this.lblFields.Name = "lblFields";
            this.lblFields.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblFields.Size = new System.Drawing.Size(34, 13);
            this.lblFields.TabIndex = 49;
            this.lblFields.Text = "Fields";
            // 
            // chkFieldsByName
            // 
            this.chkFieldsByName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkFieldsByName.AutoSize = true;
            this.chkFieldsByName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkFieldsByName.Location = new System.Drawing.Point(155, 6);
            this.chkFieldsByName.Name = "chkFieldsByName";
            this.chkFieldsByName.Size = new System.Drawing.Size(117, 17);
            this.chkFieldsByName.TabIndex = 50;
            this.chkFieldsByName.Text = "List Fields by Name";
            this.chkFieldsByName.UseVisualStyleBackColor = true;
            this.chkFieldsByName.CheckedChanged += new System.EventHandler(this.chkFieldsByName_CheckedChanged);
            // 
            // FieldPicker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FieldPicker";
            this.Size = new System.Drawing.Size(404, 281);
            this.Load += new System.EventHandler(this.FieldPicker_Load);
            this.Resize += new System.EventHandler(this.FieldPicker_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
