namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    using System.Windows.Forms;
    using ZalriRix.MasterBuilder.UIManagement;
    using System.Drawing;

    public partial class VbxForm
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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

            this.AutoScaleDimensions = new SizeF(6, 13);
            this.AutoScaleMode = AutoScaleMode.Font;

            this.ClientSize = new Size(292, 273);
            Icon = Properties.Resources.ProductIcon;
            KeyPreview = true;
            this.Name = "VbxForm";
            this.Text = "VbxForm";
            Shown += new System.EventHandler(VbxForm_Shown);
            this.HelpRequested += new HelpEventHandler(this.VbxForm_HelpRequested);
            this.ResumeLayout(false);
        }
    }
}
