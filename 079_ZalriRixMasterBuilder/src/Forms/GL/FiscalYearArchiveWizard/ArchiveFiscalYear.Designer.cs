namespace ZalriRix.MasterBuilder.Forms.GL.FiscalYearArchiveWizard
{
    partial class ArchiveFiscalYear
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // pagePanel
            // 
            this.pagePanel.Location = new System.Drawing.Point(0, 65);
            this.pagePanel.Size = new System.Drawing.Size(659, 292);
            // 
            // orientationPanel
            // 
            this.orientationPanel.Size = new System.Drawing.Size(0, 292);
            // 
            // ArchiveFiscalYear
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(659, 412);
            this.KeyPreview = true;
            this.Name = "ArchiveFiscalYear";
            this.OrientationPanelWidth = 200;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CloseBooks_FormClosed);
            this.Load += new System.EventHandler(this.ArchiveFiscalYear_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CloseBooks_KeyDown);
            this.ResumeLayout(false);
        }
    }
}
