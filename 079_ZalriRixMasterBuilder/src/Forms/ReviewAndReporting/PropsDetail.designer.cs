using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    partial class PropsDetail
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


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            //btnCancel
            //
            this.btnCancel.Location = new System.Drawing.Point(379, 167);
            //
            //btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(295, 167);
            //
            //Frame3
            //
            this.Frame3.Location = new System.Drawing.Point(167, 12);
            this.Frame3.Size = new System.Drawing.Size(292, 135);
            //
            //PropsDetail
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 224);
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Name = "PropsDetail";
            this.Text = "Object Properties";
            this.Load += new System.EventHandler(this.PropsDetail_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
