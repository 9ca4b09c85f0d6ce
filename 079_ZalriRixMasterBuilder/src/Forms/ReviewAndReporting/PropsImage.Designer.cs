namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	partial class PropsImage
	{
		private System.ComponentModel.IContainer components;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnImage = new System.Windows.Forms.Button();
			this.lblImage = new System.Windows.Forms.Label();
			this.txtPath = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox( this.components );
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point( 229, 231 );
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point( 145, 231 );
			// 
			// Frame3
			// 
			this.Frame3.Location = new System.Drawing.Point( 17, 12 );
			this.Frame3.Size = new System.Drawing.Size( 292, 135 );
			// 
			// btnImage
			// 
			this.btnImage.BackColor = System.Drawing.SystemColors.Control;
			this.btnImage.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnImage.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnImage.FlatAppearance.BorderSize = 0;
			this.btnImage.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnImage.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnImage.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnImage.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this.btnImage.Location = new System.Drawing.Point( 292, 188 );
			this.btnImage.Name = "btnImage";
			this.btnImage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnImage.Size = new System.Drawing.Size( 20, 23 );
			this.btnImage.TabIndex = 2;
			this.btnImage.TabStop = false;
			this.btnImage.Tag = "Select an image to be displayed";
			this.btnImage.UseVisualStyleBackColor = false;
			this.btnImage.Click += new System.EventHandler( this.btnImage_Click );
			this.btnImage.Enter += new System.EventHandler( this.OnNonTextControlEnter );
			// 
			// lblImage
			// 
			this.lblImage.AutoSize = true;
			this.lblImage.BackColor = System.Drawing.SystemColors.Control;
			this.lblImage.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblImage.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblImage.Location = new System.Drawing.Point( 16, 170 );
			this.lblImage.Name = "lblImage";
			this.lblImage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblImage.Size = new System.Drawing.Size( 70, 15 );
			this.lblImage.TabIndex = 59;
			this.lblImage.Text = "Image Path:";
			this.lblImage.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtPath
			// 
			this.txtPath.Location = new System.Drawing.Point( 17, 189 );
			this.txtPath.Name = "txtPath";
			this.txtPath.OriginalValue = null;
			this.txtPath.PromptText = "Select an image to be displayed";
			this.txtPath.PropertyName = "path";
			this.txtPath.Size = new System.Drawing.Size( 274, 23 );
			this.txtPath.TabIndex = 60;
			this.txtPath.Enter += new System.EventHandler( this.txtPath_Enter );
			this.txtPath.Leave += new System.EventHandler( this.txtPath_Leave );
			// 
			// PropsImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 325, 291 );
			this.Controls.Add( this.txtPath );
			this.Controls.Add( this.btnImage );
			this.Controls.Add( this.lblImage );
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Name = "PropsImage";
			this.Text = "Object Properties";
			this.Load += new System.EventHandler( this.PropsImage_Load );
			this.Shown += new System.EventHandler( this.PropsImage_Shown );
			this.Controls.SetChildIndex( this.btnOK, 0 );
			this.Controls.SetChildIndex( this.btnCancel, 0 );
			this.Controls.SetChildIndex( this.Frame3, 0 );
			this.Controls.SetChildIndex( this.lblImage, 0 );
			this.Controls.SetChildIndex( this.btnImage, 0 );
			this.Controls.SetChildIndex( this.txtPath, 0 );
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		private System.Windows.Forms.Button btnImage;
		private System.Windows.Forms.Label lblImage;
		private ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox txtPath;
	}
}
