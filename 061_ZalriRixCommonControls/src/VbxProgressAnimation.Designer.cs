namespace ZalriRix.CommonControls
{
    partial class VbxProgressAnimation
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VbxProgressAnimation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "VbxProgressAnimation";
            this.Size = new System.Drawing.Size(522, 19);
            this.ResumeLayout(false);

        }

    }
}
