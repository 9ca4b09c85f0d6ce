namespace ZalriRix.MasterBuilder.Forms.Service
{
	partial class Dispatcher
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblProgress = new System.Windows.Forms.Label();
			this.lblTechName = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.LabelMain = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblProgress
			// 
			this.lblProgress.AutoEllipsis = true;
			this.lblProgress.BackColor = System.Drawing.Color.LemonChiffon;
			this.lblProgress.ForeColor = System.Drawing.Color.Black;
			this.lblProgress.Location = new System.Drawing.Point(22, 47);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(169, 18);
			this.lblProgress.TabIndex = 9;
			this.lblProgress.Text = "Sending 1 of 1";
			// 
			// lblTechName
			// 
			this.lblTechName.AutoEllipsis = true;
			this.lblTechName.BackColor = System.Drawing.Color.LemonChiffon;
			this.lblTechName.ForeColor = System.Drawing.Color.Black;
			this.lblTechName.Location = new System.Drawing.Point(22, 23);
			this.lblTechName.Name = "lblTechName";
			this.lblTechName.Size = new System.Drawing.Size(169, 18);
			this.lblTechName.TabIndex = 8;
			this.lblTechName.Text = "tech name";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(122, 83);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 25);
			this.button1.TabIndex = 7;
			this.button1.Text = "Cancel";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// LabelMain
			// 
			this.LabelMain.BackColor = System.Drawing.Color.LemonChiffon;
			this.LabelMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LabelMain.Cursor = System.Windows.Forms.Cursors.Default;
			this.LabelMain.ForeColor = System.Drawing.Color.Black;
			this.LabelMain.Location = new System.Drawing.Point(16, 17);
			this.LabelMain.Name = "LabelMain";
			this.LabelMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.LabelMain.Size = new System.Drawing.Size(183, 52);
			this.LabelMain.TabIndex = 6;
			// 
			// Dispatcher
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(214, 120);
			this.ControlBox = false;
			this.Controls.Add(this.lblProgress);
			this.Controls.Add(this.lblTechName);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.LabelMain);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "Dispatcher";
			this.Text = "Dispatch Email Progress";
			this.Load += new System.EventHandler(this.Dispatcher_Load);
			this.Shown += new System.EventHandler(this.Dispatcher_Shown);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.Label lblTechName;
		private System.Windows.Forms.Button button1;
		public System.Windows.Forms.Label LabelMain;
	}
}
