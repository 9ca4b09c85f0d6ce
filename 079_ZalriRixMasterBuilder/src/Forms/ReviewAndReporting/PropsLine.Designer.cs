namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	partial class PropsLine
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PropsLine ) );
			this.lblDisplayBackcolor = new System.Windows.Forms.Label();
			this.lblDisplayForecolor = new System.Windows.Forms.Label();
			this.lblBackColor = new System.Windows.Forms.Label();
			this.btnForeColor = new System.Windows.Forms.Button();
			this.lblLineWidth = new System.Windows.Forms.Label();
			this.btnBackColor = new System.Windows.Forms.Button();
			this.lblForeColor = new System.Windows.Forms.Label();
			this.lblLineType = new System.Windows.Forms.Label();
			this.cmbDashStyle = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.txtLinewidth = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox( this.components );
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point( 395, 167 );
			this.btnCancel.TabIndex = 12;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point( 311, 167 );
			this.btnOK.TabIndex = 11;
			// 
			// Frame3
			// 
			this.Frame3.Location = new System.Drawing.Point( 224, 12 );
			this.Frame3.TabIndex = 10;
			// 
			// lblDisplayBackcolor
			// 
			this.lblDisplayBackcolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayBackcolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayBackcolor.Location = new System.Drawing.Point( 91, 123 );
			this.lblDisplayBackcolor.Name = "lblDisplayBackcolor";
			this.lblDisplayBackcolor.Size = new System.Drawing.Size( 23, 23 );
			this.lblDisplayBackcolor.TabIndex = 8;
			// 
			// lblDisplayForecolor
			// 
			this.lblDisplayForecolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayForecolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayForecolor.Location = new System.Drawing.Point( 91, 95 );
			this.lblDisplayForecolor.Name = "lblDisplayForecolor";
			this.lblDisplayForecolor.Size = new System.Drawing.Size( 23, 23 );
			this.lblDisplayForecolor.TabIndex = 5;
			// 
			// lblBackColor
			// 
			this.lblBackColor.BackColor = System.Drawing.SystemColors.Control;
			this.lblBackColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBackColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblBackColor.Location = new System.Drawing.Point( 13, 126 );
			this.lblBackColor.Name = "lblBackColor";
			this.lblBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBackColor.Size = new System.Drawing.Size( 76, 18 );
			this.lblBackColor.TabIndex = 7;
			this.lblBackColor.Text = "Backcolor";
			this.lblBackColor.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnForeColor
			// 
			this.btnForeColor.BackColor = System.Drawing.SystemColors.Control;
			this.btnForeColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnForeColor.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnForeColor.FlatAppearance.BorderSize = 0;
			this.btnForeColor.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnForeColor.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnForeColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnForeColor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnForeColor.Image = ( (System.Drawing.Image)( resources.GetObject( "btnForeColor.Image" ) ) );
			this.btnForeColor.Location = new System.Drawing.Point( 115, 96 );
			this.btnForeColor.Name = "btnForeColor";
			this.btnForeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnForeColor.Size = new System.Drawing.Size( 20, 23 );
			this.btnForeColor.TabIndex = 6;
			this.btnForeColor.Tag = "Select the forecolor for the object";
			this.btnForeColor.UseVisualStyleBackColor = false;
			this.btnForeColor.Click += new System.EventHandler( this.btnForeColor_Click );
			this.btnForeColor.Enter += new System.EventHandler( this.OnNonTextControlEnter );
			// 
			// lblLineWidth
			// 
			this.lblLineWidth.BackColor = System.Drawing.SystemColors.Control;
			this.lblLineWidth.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLineWidth.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLineWidth.Location = new System.Drawing.Point( 13, 51 );
			this.lblLineWidth.Name = "lblLineWidth";
			this.lblLineWidth.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLineWidth.Size = new System.Drawing.Size( 76, 18 );
			this.lblLineWidth.TabIndex = 2;
			this.lblLineWidth.Text = "Line Width";
			this.lblLineWidth.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// btnBackColor
			// 
			this.btnBackColor.BackColor = System.Drawing.SystemColors.Control;
			this.btnBackColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnBackColor.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			this.btnBackColor.FlatAppearance.BorderSize = 0;
			this.btnBackColor.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnBackColor.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this.btnBackColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBackColor.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnBackColor.Image = ( (System.Drawing.Image)( resources.GetObject( "btnBackColor.Image" ) ) );
			this.btnBackColor.Location = new System.Drawing.Point( 115, 124 );
			this.btnBackColor.Name = "btnBackColor";
			this.btnBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnBackColor.Size = new System.Drawing.Size( 20, 23 );
			this.btnBackColor.TabIndex = 9;
			this.btnBackColor.Tag = "Select the backcolor for the object";
			this.btnBackColor.UseVisualStyleBackColor = false;
			this.btnBackColor.Click += new System.EventHandler( this.btnBackColor_Click );
			this.btnBackColor.Enter += new System.EventHandler( this.OnNonTextControlEnter );
			// 
			// lblForeColor
			// 
			this.lblForeColor.BackColor = System.Drawing.SystemColors.Control;
			this.lblForeColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblForeColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblForeColor.Location = new System.Drawing.Point( 13, 98 );
			this.lblForeColor.Name = "lblForeColor";
			this.lblForeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblForeColor.Size = new System.Drawing.Size( 76, 18 );
			this.lblForeColor.TabIndex = 4;
			this.lblForeColor.Text = "Forecolor";
			this.lblForeColor.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblLineType
			// 
			this.lblLineType.BackColor = System.Drawing.SystemColors.Control;
			this.lblLineType.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLineType.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblLineType.Location = new System.Drawing.Point( 13, 24 );
			this.lblLineType.Name = "lblLineType";
			this.lblLineType.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLineType.Size = new System.Drawing.Size( 76, 18 );
			this.lblLineType.TabIndex = 0;
			this.lblLineType.Text = "Line Type";
			this.lblLineType.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbDashStyle
			// 
			this.cmbDashStyle.BackColor = System.Drawing.SystemColors.Window;
			this.cmbDashStyle.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbDashStyle.DataChanged = false;
			this.cmbDashStyle.DataField = "";
			this.cmbDashStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDashStyle.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbDashStyle.HasChangeHistory = false;
			this.cmbDashStyle.Items.AddRange( new object[] {
			"Solid",
			"Dash",
			"Dot",
			"Dot-Dash"} );
			this.cmbDashStyle.Location = new System.Drawing.Point( 91, 20 );
			this.cmbDashStyle.Name = "cmbDashStyle";
			this.cmbDashStyle.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbDashStyle.Size = new System.Drawing.Size( 100, 23 );
			this.cmbDashStyle.TabIndex = 1;
			this.cmbDashStyle.Tag = "Set the line style for lines or boxes";
			this.cmbDashStyle.SelectedIndexChanged += new System.EventHandler( this.cmbDashStyle_SelectedIndexChanged );
			this.cmbDashStyle.Enter += new System.EventHandler( this.OnNonTextControlEnter );
			// 
			// txtLinewidth
			// 
			this.txtLinewidth.Location = new System.Drawing.Point( 91, 48 );
			this.txtLinewidth.Name = "txtLinewidth";
			this.txtLinewidth.OriginalValue = null;
			this.txtLinewidth.PromptText = "Set the line width";
			this.txtLinewidth.PropertyName = "linewidth";
			this.txtLinewidth.Size = new System.Drawing.Size( 23, 23 );
			this.txtLinewidth.TabIndex = 3;
			this.txtLinewidth.Enter += new System.EventHandler( this.txtLinewidth_Enter );
			this.txtLinewidth.Leave += new System.EventHandler( this.txtLinewidth_Leave );
			// 
			// PropsLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 7F, 15F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size( 493, 227 );
			this.Controls.Add( this.lblBackColor );
			this.Controls.Add( this.btnForeColor );
			this.Controls.Add( this.lblLineWidth );
			this.Controls.Add( this.btnBackColor );
			this.Controls.Add( this.lblForeColor );
			this.Controls.Add( this.lblLineType );
			this.Controls.Add( this.lblDisplayBackcolor );
			this.Controls.Add( this.lblDisplayForecolor );
			this.Controls.Add( this.txtLinewidth );
			this.Controls.Add( this.cmbDashStyle );
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Name = "PropsLine";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Object Properties";
			this.Load += new System.EventHandler( this.PropsLine_Load );
			this.Shown += new System.EventHandler( this.PropsLine_Shown );
			this.Controls.SetChildIndex( this.cmbDashStyle, 0 );
			this.Controls.SetChildIndex( this.txtLinewidth, 0 );
			this.Controls.SetChildIndex( this.lblDisplayForecolor, 0 );
			this.Controls.SetChildIndex( this.btnOK, 0 );
			this.Controls.SetChildIndex( this.lblDisplayBackcolor, 0 );
			this.Controls.SetChildIndex( this.lblLineType, 0 );
			this.Controls.SetChildIndex( this.lblForeColor, 0 );
			this.Controls.SetChildIndex( this.btnBackColor, 0 );
			this.Controls.SetChildIndex( this.btnCancel, 0 );
			this.Controls.SetChildIndex( this.lblLineWidth, 0 );
			this.Controls.SetChildIndex( this.btnForeColor, 0 );
			this.Controls.SetChildIndex( this.Frame3, 0 );
			this.Controls.SetChildIndex( this.lblBackColor, 0 );
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		private System.Windows.Forms.Label lblDisplayBackcolor;
		private System.Windows.Forms.Label lblDisplayForecolor;
		private System.Windows.Forms.Label lblBackColor;
		private System.Windows.Forms.Button btnForeColor;
		private System.Windows.Forms.Label lblLineWidth;
		private System.Windows.Forms.Button btnBackColor;
		private System.Windows.Forms.Label lblForeColor;
		private System.Windows.Forms.Label lblLineType;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbDashStyle;
		private ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox txtLinewidth;
	}
}
