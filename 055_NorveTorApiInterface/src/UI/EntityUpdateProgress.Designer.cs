namespace NorveTor.ApiInterface.UI
{
  partial class EntityUpdateProgress
  {
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.ProgressBar updateProgress;
    private System.Windows.Forms.Timer progressTimer;
    private System.ComponentModel.BackgroundWorker backgroundWorker;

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
      this.components = new System.ComponentModel.Container();
      this.updateProgress = new System.Windows.Forms.ProgressBar();
      this.progressTimer = new System.Windows.Forms.Timer(this.components);
      this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
      this.SuspendLayout();
      // 
      // updateProgress
      // 
      this.updateProgress.Location = new System.Drawing.Point(13, 12);
      this.updateProgress.Maximum = 4;
      this.updateProgress.Name = "updateProgress";
      this.updateProgress.Size = new System.Drawing.Size(272, 23);
      this.updateProgress.TabIndex = 0;
      // 
      // backgroundWorker
      // 
      this.backgroundWorker.WorkerReportsProgress = true;
      this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
      this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_ProgressChanged);
      this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
      // 
      // EntityUpdateProgress
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(297, 50);
      this.Controls.Add(this.updateProgress);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "EntityUpdateProgress";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Updating entity...";
      this.Shown += new System.EventHandler(this.EntityUpdateProgress_Shown);
      this.ResumeLayout(false);
    }
  }
}
