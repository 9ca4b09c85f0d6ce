namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class DashboardPreviewPanel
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
            this.imagePanel = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblPreview = new System.Windows.Forms.LinkLabel();
            this.btnAddRemove = new System.Windows.Forms.Button();
            this.btnRemoveAll = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // imagePanel
            // 
            this.imagePanel.BackColor = System.Drawing.Color.White;
            this.imagePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.imagePanel.Location = new System.Drawing.Point(0, 0);
            this.imagePanel.Name = "imagePanel";
            this.imagePanel.Size = new System.Drawing.Size(150, 150);
            this.imagePanel.TabIndex = 0;
            this.imagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.imagePanel_Paint);
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblTitle.Location = new System.Drawing.Point(156, 7);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(91, 62);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Title";
            // 
            // lblPreview
            // 
            this.lblPreview.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblPreview.BackColor = System.Drawing.Color.Transparent;
            this.lblPreview.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPreview.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblPreview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreview.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lblPreview.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lblPreview.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblPreview.Location = new System.Drawing.Point(156, 69);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPreview.Size = new System.Drawing.Size(72, 18);
            this.lblPreview.TabIndex = 0;
            this.lblPreview.TabStop = true;
            this.lblPreview.Text = "Preview";
            this.lblPreview.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPreview.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            this.lblPreview.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPreview_LinkClicked);
            this.lblPreview.Enter += new System.EventHandler(this.lblPreview_Enter);
            this.lblPreview.MouseEnter += new System.EventHandler(this.lblPreview_MouseEnter);
            this.lblPreview.MouseLeave += new System.EventHandler(this.lblPreview_MouseLeave);
            // 
            // btnAddRemove
            // 
            this.btnAddRemove.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddRemove.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddRemove.Location = new System.Drawing.Point(157, 121);
            this.btnAddRemove.Name = "btnAddRemove";
            this.btnAddRemove.Size = new System.Drawing.Size(93, 24);
            this.btnAddRemove.TabIndex = 2;
            this.btnAddRemove.Text = "  Add";
            this.btnAddRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnAddRemove.UseVisualStyleBackColor = true;
            this.btnAddRemove.Click += new System.EventHandler(this.btnAddRemove_Click);
            // 
            // btnRemoveAll
            // 
            this.btnRemoveAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveAll.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnRemoveAll.Location = new System.Drawing.Point(157, 95);
            this.btnRemoveAll.Name = "btnRemoveAll";
            this.btnRemoveAll.Size = new System.Drawing.Size(93, 24);
            this.btnRemoveAll.TabIndex = 1;
            this.btnRemoveAll.Text = "  Remove All";
            this.btnRemoveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnRemoveAll.UseVisualStyleBackColor = true;
            this.btnRemoveAll.Visible = false;
            this.btnRemoveAll.Click += new System.EventHandler(this.btnRemoveAll_Click);
            // 
            // DashboardPreviewPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.btnRemoveAll);
            this.Controls.Add(this.btnAddRemove);
            this.Controls.Add(this.lblPreview);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.imagePanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "DashboardPreviewPanel";
            this.Size = new System.Drawing.Size(255, 150);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.DashboardPreviewPanel_Paint);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel imagePanel;
        public System.Windows.Forms.LinkLabel lblPreview;
        private System.Windows.Forms.Button btnAddRemove;
        private System.Windows.Forms.Button btnRemoveAll;
        private System.Windows.Forms.Label lblTitle;
    }
}
