namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class DashboardPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DashboardPanel));
                	 System.Drawing.StringFormat stringFormat0 = new System.Drawing.StringFormat();
        this.DashboardPanelTitleBar = new DashboardTitleBar();
            this.imageDrill = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imageDrill)).BeginInit();
            this.SuspendLayout();
            // 
            // DashboardPanelTitleBar
            // 
            this.DashboardPanelTitleBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right));
            this.DashboardPanelTitleBar.BackColor = System.Drawing.Color.White;
            this.DashboardPanelTitleBar.IsPrinting = false;
            this.DashboardPanelTitleBar.Location = new System.Drawing.Point(3, 3);
            this.DashboardPanelTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.DashboardPanelTitleBar.Name = "DashboardPanelTitleBar";
            this.DashboardPanelTitleBar.OtherLinkText = null;
            this.DashboardPanelTitleBar.PanelGUID = null;
            this.DashboardPanelTitleBar.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.Unknown;
            this.DashboardPanelTitleBar.ShowEdit = false;
            this.DashboardPanelTitleBar.ShowHelp = false;
            this.DashboardPanelTitleBar.ShowOtherLink = false;
            this.DashboardPanelTitleBar.Size = new System.Drawing.Size(428, 27);
            this.DashboardPanelTitleBar.TabIndex = 2;
            this.DashboardPanelTitleBar.TitleText = null;
            this.DashboardPanelTitleBar.PanelEditClicked += new DashboardPanelEditClickEventHandler(this.DashboardPanelTitleBar_PanelEditClicked);
            this.DashboardPanelTitleBar.PanelOtherLinkClicked += new DashboardPanelOtherLinkClickEventHandler(this.DashboardPanelTitleBar_PanelOtherLinkClicked);
            this.DashboardPanelTitleBar.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.DashboardPanelTitleBar_PanelHelpClicked);
            this.DashboardPanelTitleBar.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.DashboardPanelTitleBar_TitleMouseDown);
            this.DashboardPanelTitleBar.PanelCloseClicked += new DashboardPanelCloseClickEventHandler(this.DashboardPanelTitleBar_PanelCloseClicked);
            this.DashboardPanelTitleBar.PanelCopyClicked += new DashboardPanelCopyClickEventHandler(this.DashboardPanelTitleBar_PanelCopyClicked);
            // 
            // imageDrill
            // 
            this.imageDrill.CurrentX = 0;
            this.imageDrill.CurrentY = 0;
            this.imageDrill.DataField = "";
            this.imageDrill.DragIcon = null;
            this.imageDrill.DrawMode = 0;
            this.imageDrill.DrawStyle = 0;
            this.imageDrill.DrawWidth = 1;
            this.imageDrill.FillColor = System.Drawing.Color.Empty;
            this.imageDrill.FillStyle = 0;
            this.imageDrill.Image = ((System.Drawing.Image)(resources.GetObject("imageDrill.Image")));
            this.imageDrill.Location = new System.Drawing.Point(3, 108);
            this.imageDrill.MouseIcon = null;
            this.imageDrill.Name = "imageDrill";
            this.imageDrill.Redraw = true;
            this.imageDrill.Size = new System.Drawing.Size(32, 32);
            this.imageDrill.TabIndex = 1;
            this.imageDrill.TabStop = false;
        	 stringFormat0.Alignment = System.Drawing.StringAlignment.Near;
        	 stringFormat0.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
        	 stringFormat0.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
        	 stringFormat0.LineAlignment = System.Drawing.StringAlignment.Near;
        	 stringFormat0.Trimming = System.Drawing.StringTrimming.None;
        	 this.imageDrill.TextWidthStringFormat = stringFormat0;
        	 this.imageDrill.Visible = false;
            // 
            // DashboardPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.DashboardPanelTitleBar);
            this.Controls.Add(this.imageDrill);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "DashboardPanel";
            this.Size = new System.Drawing.Size(434, 226);
     this.Paint += new System.Windows.Forms.PaintEventHandler(this.DashboardPanel_Paint);
            this.Resize += new System.EventHandler(this.DashboardPanel_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.imageDrill)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private VbxPictureBox imageDrill;
        private DashboardTitleBar DashboardPanelTitleBar;
    }
}
