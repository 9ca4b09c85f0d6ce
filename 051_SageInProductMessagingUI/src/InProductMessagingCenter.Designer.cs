namespace Sage.InProductMessaging.UI
{
    partial class InProductMessagingCenter
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle receivedCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle expiresCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle indexCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle severityCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.MessageCenterDataGridView = new System.Windows.Forms.DataGridView();
            this.ClearAllButton = new System.Windows.Forms.Button();
            this.DiscardButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this.SelectDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllReadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllUnreadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewLinkColumn1 = new System.Windows.Forms.DataGridViewLinkColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.m_MessageCenterDescriptionLabel = new System.Windows.Forms.Label();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.m_SelectButton = new System.Windows.Forms.Button();
            this.m_ArrowDown = new System.Windows.Forms.Label();
            this.SelectCheckBox = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Subject = new System.Windows.Forms.DataGridViewLinkColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Received = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Expiration_Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.URL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Severity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.MessageCenterDataGridView)).BeginInit();
            this.ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MessageCenterDataGridView
            // 
            this.MessageCenterDataGridView.AllowUserToAddRows = false;
            this.MessageCenterDataGridView.AllowUserToDeleteRows = false;
            this.MessageCenterDataGridView.AllowUserToResizeRows = false;
            this.MessageCenterDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MessageCenterDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.MessageCenterDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MessageCenterDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SelectCheckBox,
            this.Subject,
            this.Type,
            this.Status,
            this.Received,
            this.Expiration_Date,
            this.Index,
            this.URL,
            this.Severity});
            this.MessageCenterDataGridView.Location = new System.Drawing.Point(16, 123);
            this.MessageCenterDataGridView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MessageCenterDataGridView.MultiSelect = false;
            this.MessageCenterDataGridView.Name = "MessageCenterDataGridView";
            this.MessageCenterDataGridView.RowHeadersVisible = false;
            this.MessageCenterDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.MessageCenterDataGridView.ShowCellToolTips = false;
            this.MessageCenterDataGridView.Size = new System.Drawing.Size(830, 156);
            this.MessageCenterDataGridView.TabIndex = 0;
            this.MessageCenterDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.MessageHistoryDataGridView_CellContentClick);
            this.MessageCenterDataGridView.Paint += new System.Windows.Forms.PaintEventHandler(this.MessageCenterDataGridView_Paint);
            // 
            // ClearAllButton
            // 
            this.ClearAllButton.Location = new System.Drawing.Point(97, 91);
            this.ClearAllButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ClearAllButton.Name = "ClearAllButton";
            this.ClearAllButton.Size = new System.Drawing.Size(80, 25);
            this.ClearAllButton.TabIndex = 2;
            this.ClearAllButton.Text = "C&lear All";
            this.ClearAllButton.UseVisualStyleBackColor = true;
            this.ClearAllButton.Click += new System.EventHandler(this.ClearAllButton_Click);
            // 
            // DiscardButton
            // 
            this.DiscardButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.DiscardButton.Location = new System.Drawing.Point(15, 286);
            this.DiscardButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.DiscardButton.Name = "DiscardButton";
            this.DiscardButton.Size = new System.Drawing.Size(80, 25);
            this.DiscardButton.TabIndex = 3;
            this.DiscardButton.Text = "&Discard";
            this.DiscardButton.UseVisualStyleBackColor = true;
            this.DiscardButton.Click += new System.EventHandler(this.DiscardButton_Click);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(767, 320);
            this.CloseButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(80, 25);
            this.CloseButton.TabIndex = 4;
            this.CloseButton.Text = "&Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // ToolStrip
            // 
            this.ToolStrip.AutoSize = false;
            this.ToolStrip.BackColor = System.Drawing.Color.Transparent;
            this.ToolStrip.CanOverflow = false;
            this.ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStrip.ImeMode = System.Windows.Forms.ImeMode.On;
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectDropDownButton});
            this.ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.ToolStrip.Location = new System.Drawing.Point(15, 90);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.ToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.ToolStrip.Size = new System.Drawing.Size(100, 23);
            this.ToolStrip.TabIndex = 8;
            // 
            // SelectDropDownButton
            // 
            this.SelectDropDownButton.AutoSize = false;
            this.SelectDropDownButton.BackColor = System.Drawing.Color.Transparent;
            this.SelectDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectAllToolStripMenuItem,
            this.selectAllReadToolStripMenuItem,
            this.selectAllUnreadToolStripMenuItem});
            this.SelectDropDownButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SelectDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SelectDropDownButton.Name = "SelectDropDownButton";
            this.SelectDropDownButton.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.SelectDropDownButton.Size = new System.Drawing.Size(100, 24);
            this.SelectDropDownButton.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.SelectDropDownButton.DropDownClosed += new System.EventHandler(this.SelectDropDownButton_DropDownClosed);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.CheckOnClick = true;
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.selectAllToolStripMenuItem.CheckedChanged += new System.EventHandler(this.selectAllToolStripMenuItem_CheckedChanged);
            // 
            // selectAllReadToolStripMenuItem
            // 
            this.selectAllReadToolStripMenuItem.CheckOnClick = true;
            this.selectAllReadToolStripMenuItem.Name = "selectAllReadToolStripMenuItem";
            this.selectAllReadToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.selectAllReadToolStripMenuItem.Text = "Select All Read";
            this.selectAllReadToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.selectAllReadToolStripMenuItem.CheckedChanged += new System.EventHandler(this.selectAllReadToolStripMenuItem_CheckedChanged);
            // 
            // selectAllUnreadToolStripMenuItem
            // 
            this.selectAllUnreadToolStripMenuItem.CheckOnClick = true;
            this.selectAllUnreadToolStripMenuItem.Name = "selectAllUnreadToolStripMenuItem";
            this.selectAllUnreadToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.selectAllUnreadToolStripMenuItem.Text = "Select All Unread";
            this.selectAllUnreadToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.selectAllUnreadToolStripMenuItem.CheckedChanged += new System.EventHandler(this.selectAllUnreadToolStripMenuItem_CheckedChanged);
            // 
            // dataGridViewLinkColumn1
            // 
            this.dataGridViewLinkColumn1.HeaderText = "Select";
            this.dataGridViewLinkColumn1.Name = "dataGridViewLinkColumn1";
            this.dataGridViewLinkColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewLinkColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Subject";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.Width = 300;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Type";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.Width = 210;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "Status";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn3.Width = 78;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Received";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn4.Width = 140;
            // 
            // m_MessageCenterDescriptionLabel
            // 
            this.m_MessageCenterDescriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MessageCenterDescriptionLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_MessageCenterDescriptionLabel.Location = new System.Drawing.Point(16, 18);
            this.m_MessageCenterDescriptionLabel.Name = "m_MessageCenterDescriptionLabel";
            this.m_MessageCenterDescriptionLabel.Size = new System.Drawing.Size(842, 67);
            this.m_MessageCenterDescriptionLabel.TabIndex = 7;
            this.m_MessageCenterDescriptionLabel.Text = "Sage has sent you the following messages:\r\n\r\nTo open a message, click the Subject link.  To discard a message, select it, and then click Discard.  Expired messages are discarded automatically.";
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "Select";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // m_SelectButton
            // 
            this.m_SelectButton.Location = new System.Drawing.Point(15, 91);
            this.m_SelectButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.m_SelectButton.Name = "m_SelectButton";
            this.m_SelectButton.Size = new System.Drawing.Size(80, 25);
            this.m_SelectButton.TabIndex = 9;
            this.m_SelectButton.Text = "Select...";
            this.m_SelectButton.UseVisualStyleBackColor = true;
            this.m_SelectButton.Click += new System.EventHandler(this.m_SelectButton_Click);
            // 
            // m_ArrowDown
            // 
            this.m_ArrowDown.AutoSize = true;
            this.m_ArrowDown.Enabled = false;
            this.m_ArrowDown.Font = new System.Drawing.Font("Segoe UI", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_ArrowDown.Location = new System.Drawing.Point(80, 98);
            this.m_ArrowDown.Name = "m_ArrowDown";
            this.m_ArrowDown.Size = new System.Drawing.Size(12, 11);
            this.m_ArrowDown.TabIndex = 10;
            this.m_ArrowDown.Text = "▼";
            this.m_ArrowDown.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_ArrowDown_Click);
            // 
            // SelectCheckBox
            // 
            this.SelectCheckBox.DataPropertyName = "Select";
            this.SelectCheckBox.HeaderText = "Select";
            this.SelectCheckBox.Name = "SelectCheckBox";
            this.SelectCheckBox.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SelectCheckBox.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.SelectCheckBox.Width = 77;
            // 
            // Subject
            // 
            this.Subject.DataPropertyName = "Subject";
            this.Subject.HeaderText = "Subject";
            this.Subject.Name = "Subject";
            this.Subject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Subject.Width = 300;
            // 
            // Type
            // 
            this.Type.DataPropertyName = "Category";
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.Width = 160;
            // 
            // Status
            // 
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.Width = 88;
            // 
            // Received
            // 
            this.Received.DataPropertyName = "StartDate";
            receivedCellStyle.Format = "d";
            receivedCellStyle.NullValue = null;
            this.Received.DefaultCellStyle = receivedCellStyle;
            this.Received.HeaderText = "Received";
            this.Received.Name = "Received";
            // 
            // Expiration_Date
            // 
            this.Expiration_Date.DataPropertyName = "EndDate";
            expiresCellStyle.Format = "d";
            expiresCellStyle.NullValue = null;
            this.Expiration_Date.DefaultCellStyle = expiresCellStyle;
            this.Expiration_Date.HeaderText = "Expires";
            this.Expiration_Date.Name = "Expiration_Date";
            // 
            // Index
            // 
            this.Index.DataPropertyName = "Id";
            indexCellStyle.Format = "N2";
            indexCellStyle.NullValue = null;
            this.Index.DefaultCellStyle = indexCellStyle;
            this.Index.HeaderText = "ID";
            this.Index.Name = "Index";
            this.Index.Visible = false;
            // 
            // URL
            // 
            this.URL.DataPropertyName = "URL";
            this.URL.HeaderText = "URL";
            this.URL.Name = "URL";
            this.URL.Visible = false;
            // 
            // Severity
            // 
            this.Severity.DataPropertyName = "Severity";
            severityCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Severity.DefaultCellStyle = severityCellStyle;
            this.Severity.HeaderText = "Severity";
            this.Severity.Name = "Severity";
            this.Severity.Visible = false;
            // 
            // InProductMessagingCenter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(864, 361);
            this.Controls.Add(this.m_MessageCenterDescriptionLabel);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.DiscardButton);
            this.Controls.Add(this.ClearAllButton);
            this.Controls.Add(this.MessageCenterDataGridView);
            this.Controls.Add(this.m_ArrowDown);
            this.Controls.Add(this.m_SelectButton);
            this.Controls.Add(this.ToolStrip);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(880, 400);
            this.Name = "InProductMessagingCenter";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Sage Message Center";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.InProductMessagingCenter_FormClosed);
            this.Load += new System.EventHandler(this.InProductMessagingCenter_Load);
            this.Shown += new System.EventHandler(this.InProductMessagingCenter_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.MessageCenterDataGridView)).EndInit();
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView MessageCenterDataGridView;
        private System.Windows.Forms.Button ClearAllButton;
        private System.Windows.Forms.Button DiscardButton;
        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Label m_MessageCenterDescriptionLabel;
        private System.Windows.Forms.ToolStrip ToolStrip;
        private System.Windows.Forms.ToolStripDropDownButton SelectDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllReadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllUnreadToolStripMenuItem;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewLinkColumn dataGridViewLinkColumn1;
        private System.Windows.Forms.Button m_SelectButton;
        private System.Windows.Forms.Label m_ArrowDown;
        private System.Windows.Forms.DataGridViewCheckBoxColumn SelectCheckBox;
        private System.Windows.Forms.DataGridViewLinkColumn Subject;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        private System.Windows.Forms.DataGridViewTextBoxColumn Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn Received;
        private System.Windows.Forms.DataGridViewTextBoxColumn Expiration_Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Index;
        private System.Windows.Forms.DataGridViewTextBoxColumn URL;
        private System.Windows.Forms.DataGridViewTextBoxColumn Severity;
    }
}
