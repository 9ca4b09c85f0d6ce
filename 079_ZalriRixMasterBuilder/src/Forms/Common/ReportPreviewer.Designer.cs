namespace ZalriRix.MasterBuilder.Forms.Common
{
    partial class ReportPreviewer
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
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnFirst = new System.Windows.Forms.ToolStripButton();
            this.btnPrevious = new System.Windows.Forms.ToolStripButton();
            this.txtPage = new System.Windows.Forms.ToolStripTextBox();
            this.lblPageCount = new System.Windows.Forms.ToolStripLabel();
            this.btnNext = new System.Windows.Forms.ToolStripButton();
            this.btnLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cboZoom = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.btnRefresh = new System.Windows.Forms.ToolStripButton();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.pnlView = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel();
            this.pnlPage = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel();
            this.toolStrip1.SuspendLayout();
            this.pnlView.SuspendLayout();
            this.SuspendLayout();
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.btnFirst, this.btnPrevious, this.txtPage, this.lblPageCount, this.btnNext, this.btnLast,
                this.toolStripSeparator1, this.cboZoom, this.toolStripSeparator2, this.btnPrint, this.btnRefresh, this.btnClose});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 0;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Text = "|<";
            this.btnFirst.ToolTipText = "First page";
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Text = "<";
            this.btnPrevious.ToolTipText = "Previous page";
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            this.txtPage.Name = "txtPage";
            this.txtPage.Size = new System.Drawing.Size(40, 25);
            this.txtPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPage_KeyDown);
            this.lblPageCount.Name = "lblPageCount";
            this.lblPageCount.Text = "of 0";
            this.btnNext.Name = "btnNext";
            this.btnNext.Text = ">";
            this.btnNext.ToolTipText = "Next page";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.btnLast.Name = "btnLast";
            this.btnLast.Text = ">|";
            this.btnLast.ToolTipText = "Last page";
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            this.cboZoom.Name = "cboZoom";
            this.cboZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboZoom.Items.AddRange(new object[] { "Page Width", "Whole Page", "50%", "75%", "100%", "150%", "200%" });
            this.cboZoom.SelectedIndexChanged += new System.EventHandler(this.cboZoom_SelectedIndexChanged);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Text = "&Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            this.btnClose.Name = "btnClose";
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // pnlView
            //
            this.pnlView.AutoScroll = true;
            this.pnlView.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.pnlView.Controls.Add(this.pnlPage);
            this.pnlView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlView.Name = "pnlView";
            this.pnlView.TabIndex = 1;
            this.pnlView.Resize += new System.EventHandler(this.pnlView_Resize);
            //
            // pnlPage
            //
            this.pnlPage.BackColor = System.Drawing.Color.White;
            this.pnlPage.Location = new System.Drawing.Point(10, 10);
            this.pnlPage.Name = "pnlPage";
            this.pnlPage.TabIndex = 0;
            this.pnlPage.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPage_Paint);
            this.pnlPage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pnlPage_MouseClick);
            this.pnlPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlPage_MouseMove);
            //
            // ReportPreviewer
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 700);
            this.Controls.Add(this.pnlView);
            this.Controls.Add(this.toolStrip1);
            this.KeyPreview = true;
            this.Name = "ReportPreviewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report Preview";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ReportPreviewer_KeyDown);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlView.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnFirst;
        private System.Windows.Forms.ToolStripButton btnPrevious;
        private System.Windows.Forms.ToolStripTextBox txtPage;
        private System.Windows.Forms.ToolStripLabel lblPageCount;
        private System.Windows.Forms.ToolStripButton btnNext;
        private System.Windows.Forms.ToolStripButton btnLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox cboZoom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripButton btnRefresh;
        private System.Windows.Forms.ToolStripButton btnClose;
        private ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel pnlView;
        private ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel pnlPage;
    }
}
