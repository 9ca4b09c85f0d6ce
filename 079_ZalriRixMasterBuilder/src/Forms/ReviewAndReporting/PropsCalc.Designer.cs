namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	partial class PropsCalc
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropsCalc));
			this.lblName = new System.Windows.Forms.Label();
			this.propertyFonts1 = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyFonts();
			this.txtCharacters = new ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox(this.components);
			this.lblDisplayBackcolor = new System.Windows.Forms.Label();
			this.lblDisplayForecolor = new System.Windows.Forms.Label();
			this.lblBackColor = new System.Windows.Forms.Label();
			this.btnForeColor = new System.Windows.Forms.Button();
			this.btnBackColor = new System.Windows.Forms.Button();
			this._Label1_3 = new System.Windows.Forms.Label();
			this._Label1_4 = new System.Windows.Forms.Label();
			this.chkPrintZero = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.cmbFormat = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.chk_NoTotal = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chk_NoPrint = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.lblAlign = new System.Windows.Forms.Label();
			this.lblText_Type = new System.Windows.Forms.Label();
			this.cmbAlign = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.lblExpression = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(453, 482);
			this.btnCancel.TabIndex = 22;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(368, 482);
			this.btnOK.TabIndex = 21;
			// 
			// Frame3
			// 
			this.Frame3.Location = new System.Drawing.Point(282, 12);
			this.Frame3.TabIndex = 4;
			// 
			// lblName
			// 
			this.lblName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblName.Location = new System.Drawing.Point(60, 211);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(208, 23);
			this.lblName.TabIndex = 1;
			this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// propertyFonts1
			// 
			this.propertyFonts1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.propertyFonts1.Location = new System.Drawing.Point(17, 12);
			this.propertyFonts1.Name = "propertyFonts1";
			this.propertyFonts1.Size = new System.Drawing.Size(254, 152);
			this.propertyFonts1.TabIndex = 23;
			this.propertyFonts1.FontChanged += new ZalriRix.MasterBuilder.CodePort.Controls.FontChangedEventHandler(this.propertyFonts1_FontChanged);
			this.propertyFonts1.FontPromptChanged += new ZalriRix.MasterBuilder.CodePort.Controls.FontPromptChangedEventHandler(this.propertyFonts1_FontPromptChanged);
			// 
			// txtCharacters
			// 
			this.txtCharacters.Location = new System.Drawing.Point(369, 264);
			this.txtCharacters.Name = "txtCharacters";
			this.txtCharacters.OriginalValue = null;
			this.txtCharacters.PromptText = "Set the field width based on number of characters";
			this.txtCharacters.PropertyName = "characters";
			this.txtCharacters.Size = new System.Drawing.Size(163, 23);
			this.txtCharacters.TabIndex = 16;
			this.txtCharacters.TextChanged += new System.EventHandler(this.txtCharacters_TextChanged);
			this.txtCharacters.Enter += new System.EventHandler(this.OnTextEnter);
			this.txtCharacters.Leave += new System.EventHandler(this.OnTextLeave);
			// 
			// lblDisplayBackcolor
			// 
			this.lblDisplayBackcolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayBackcolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayBackcolor.Location = new System.Drawing.Point(485, 170);
			this.lblDisplayBackcolor.Name = "lblDisplayBackcolor";
			this.lblDisplayBackcolor.Size = new System.Drawing.Size(23, 23);
			this.lblDisplayBackcolor.TabIndex = 9;
			// 
			// lblDisplayForecolor
			// 
			this.lblDisplayForecolor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDisplayForecolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDisplayForecolor.Location = new System.Drawing.Point(369, 170);
			this.lblDisplayForecolor.Name = "lblDisplayForecolor";
			this.lblDisplayForecolor.Size = new System.Drawing.Size(23, 23);
			this.lblDisplayForecolor.TabIndex = 6;
			// 
			// lblBackColor
			// 
			this.lblBackColor.BackColor = System.Drawing.SystemColors.Control;
			this.lblBackColor.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblBackColor.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblBackColor.Location = new System.Drawing.Point(413, 174);
			this.lblBackColor.Name = "lblBackColor";
			this.lblBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblBackColor.Size = new System.Drawing.Size(70, 18);
			this.lblBackColor.TabIndex = 8;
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
			this.btnForeColor.Image = ((System.Drawing.Image)(resources.GetObject("btnForeColor.Image")));
			this.btnForeColor.Location = new System.Drawing.Point(393, 170);
			this.btnForeColor.Name = "btnForeColor";
			this.btnForeColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnForeColor.Size = new System.Drawing.Size(20, 23);
			this.btnForeColor.TabIndex = 7;
			this.btnForeColor.Tag = "Select the forecolor for the object";
			this.btnForeColor.UseVisualStyleBackColor = false;
			this.btnForeColor.Click += new System.EventHandler(this.btnForeColor_Click);
			this.btnForeColor.Enter += new System.EventHandler(this.OnNonTextControlEnter);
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
			this.btnBackColor.Image = ((System.Drawing.Image)(resources.GetObject("btnBackColor.Image")));
			this.btnBackColor.Location = new System.Drawing.Point(509, 170);
			this.btnBackColor.Name = "btnBackColor";
			this.btnBackColor.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnBackColor.Size = new System.Drawing.Size(20, 23);
			this.btnBackColor.TabIndex = 10;
			this.btnBackColor.Tag = "Select the backcolor for the object";
			this.btnBackColor.UseVisualStyleBackColor = false;
			this.btnBackColor.Click += new System.EventHandler(this.btnBackColor_Click);
			this.btnBackColor.Enter += new System.EventHandler(this.OnNonTextControlEnter);
			// 
			// _Label1_3
			// 
			this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_3.Location = new System.Drawing.Point(285, 267);
			this._Label1_3.Name = "_Label1_3";
			this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_3.Size = new System.Drawing.Size(82, 18);
			this._Label1_3.TabIndex = 15;
			this._Label1_3.Text = "Characters";
			this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label1_4
			// 
			this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_4.Location = new System.Drawing.Point(286, 215);
			this._Label1_4.Name = "_Label1_4";
			this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_4.Size = new System.Drawing.Size(81, 18);
			this._Label1_4.TabIndex = 11;
			this._Label1_4.Text = "Format";
			this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// chkPrintZero
			// 
			this.chkPrintZero.AutoSize = true;
			this.chkPrintZero.BackColor = System.Drawing.SystemColors.Control;
			this.chkPrintZero.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkPrintZero.DataChanged = false;
			this.chkPrintZero.DataField = "";
			this.chkPrintZero.ForeColor = System.Drawing.SystemColors.WindowText;
			this.chkPrintZero.HasChangeHistory = false;
			this.chkPrintZero.Location = new System.Drawing.Point(17, 336);
			this.chkPrintZero.Name = "chkPrintZero";
			this.chkPrintZero.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkPrintZero.Size = new System.Drawing.Size(349, 19);
			this.chkPrintZero.TabIndex = 18;
			this.chkPrintZero.Tag = "";
			this.chkPrintZero.Text = "Print a zero if the value is zero (otherwise print a blank space).";
			this.chkPrintZero.UseVisualStyleBackColor = false;
			this.chkPrintZero.CheckedChanged += new System.EventHandler(this.chkPrintZero_CheckedChanged);
			// 
			// cmbFormat
			// 
			this.cmbFormat.BackColor = System.Drawing.SystemColors.Window;
			this.cmbFormat.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbFormat.DataChanged = false;
			this.cmbFormat.DataField = "";
			this.cmbFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFormat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbFormat.HasChangeHistory = false;
			this.cmbFormat.Location = new System.Drawing.Point(369, 211);
			this.cmbFormat.Name = "cmbFormat";
			this.cmbFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbFormat.Size = new System.Drawing.Size(163, 23);
			this.cmbFormat.TabIndex = 12;
			this.cmbFormat.Tag = "Set the format for the print output";
			this.cmbFormat.SelectedIndexChanged += new System.EventHandler(this.cmbFormat_SelectedIndexChanged);
			this.cmbFormat.Enter += new System.EventHandler(this.OnNonTextControlEnter);
			// 
			// chk_NoTotal
			// 
			this.chk_NoTotal.AutoSize = true;
			this.chk_NoTotal.BackColor = System.Drawing.SystemColors.Control;
			this.chk_NoTotal.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_NoTotal.DataChanged = false;
			this.chk_NoTotal.DataField = "";
			this.chk_NoTotal.ForeColor = System.Drawing.SystemColors.WindowText;
			this.chk_NoTotal.HasChangeHistory = false;
			this.chk_NoTotal.Location = new System.Drawing.Point(17, 360);
			this.chk_NoTotal.Name = "chk_NoTotal";
			this.chk_NoTotal.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_NoTotal.Size = new System.Drawing.Size(140, 19);
			this.chk_NoTotal.TabIndex = 19;
			this.chk_NoTotal.Tag = "";
			this.chk_NoTotal.Text = "Do not total this field.";
			this.chk_NoTotal.UseVisualStyleBackColor = false;
			// 
			// chk_NoPrint
			// 
			this.chk_NoPrint.AutoSize = true;
			this.chk_NoPrint.BackColor = System.Drawing.SystemColors.Control;
			this.chk_NoPrint.Cursor = System.Windows.Forms.Cursors.Default;
			this.chk_NoPrint.DataChanged = false;
			this.chk_NoPrint.DataField = "";
			this.chk_NoPrint.ForeColor = System.Drawing.SystemColors.WindowText;
			this.chk_NoPrint.HasChangeHistory = false;
			this.chk_NoPrint.Location = new System.Drawing.Point(17, 312);
			this.chk_NoPrint.Name = "chk_NoPrint";
			this.chk_NoPrint.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chk_NoPrint.Size = new System.Drawing.Size(360, 19);
			this.chk_NoPrint.TabIndex = 17;
			this.chk_NoPrint.Tag = "";
			this.chk_NoPrint.Text = "Do not print line if the value returned for this field is zero/blank.";
			this.chk_NoPrint.UseVisualStyleBackColor = false;
			this.chk_NoPrint.CheckedChanged += new System.EventHandler(this.chk_NoPrint_CheckedChanged);
			// 
			// lblAlign
			// 
			this.lblAlign.BackColor = System.Drawing.SystemColors.Control;
			this.lblAlign.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblAlign.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblAlign.Location = new System.Drawing.Point(285, 241);
			this.lblAlign.Name = "lblAlign";
			this.lblAlign.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblAlign.Size = new System.Drawing.Size(82, 18);
			this.lblAlign.TabIndex = 13;
			this.lblAlign.Text = "Alignment";
			this.lblAlign.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblText_Type
			// 
			this.lblText_Type.BackColor = System.Drawing.SystemColors.Control;
			this.lblText_Type.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblText_Type.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblText_Type.Location = new System.Drawing.Point(3, 214);
			this.lblText_Type.Name = "lblText_Type";
			this.lblText_Type.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblText_Type.Size = new System.Drawing.Size(55, 18);
			this.lblText_Type.TabIndex = 0;
			this.lblText_Type.Text = "Name";
			this.lblText_Type.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// cmbAlign
			// 
			this.cmbAlign.BackColor = System.Drawing.SystemColors.Window;
			this.cmbAlign.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbAlign.DataChanged = false;
			this.cmbAlign.DataField = "";
			this.cmbAlign.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAlign.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbAlign.HasChangeHistory = false;
			this.cmbAlign.Items.AddRange(new object[] {
			"Left",
			"Right"});
			this.cmbAlign.Location = new System.Drawing.Point(369, 238);
			this.cmbAlign.Name = "cmbAlign";
			this.cmbAlign.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbAlign.Size = new System.Drawing.Size(163, 23);
			this.cmbAlign.TabIndex = 14;
			this.cmbAlign.Tag = "Set field to right or left justification";
			this.cmbAlign.SelectedIndexChanged += new System.EventHandler(this.cmbAlign_SelectedIndexChanged);
			this.cmbAlign.Enter += new System.EventHandler(this.OnNonTextControlEnter);
			// 
			// lblExpression
			// 
			this.lblExpression.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.lblExpression.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblExpression.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblExpression.Location = new System.Drawing.Point(17, 394);
			this.lblExpression.Name = "lblExpression";
			this.lblExpression.Size = new System.Drawing.Size(515, 77);
			this.lblExpression.TabIndex = 20;
			// 
			// lblDescription
			// 
			this.lblDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblDescription.Location = new System.Drawing.Point(60, 239);
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.Size = new System.Drawing.Size(208, 48);
			this.lblDescription.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.BackColor = System.Drawing.SystemColors.Control;
			this.label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label3.Location = new System.Drawing.Point(6, 242);
			this.label3.Name = "label3";
			this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label3.Size = new System.Drawing.Size(52, 18);
			this.label3.TabIndex = 2;
			this.label3.Text = "Desc";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label1.Location = new System.Drawing.Point(282, 174);
			this.label1.Name = "label1";
			this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.label1.Size = new System.Drawing.Size(85, 18);
			this.label1.TabIndex = 5;
			this.label1.Text = "Forecolor";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PropsCalc
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(548, 543);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.lblExpression);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.propertyFonts1);
			this.Controls.Add(this.txtCharacters);
			this.Controls.Add(this.lblDisplayBackcolor);
			this.Controls.Add(this.lblDisplayForecolor);
			this.Controls.Add(this.btnForeColor);
			this.Controls.Add(this.btnBackColor);
			this.Controls.Add(this._Label1_3);
			this.Controls.Add(this._Label1_4);
			this.Controls.Add(this.chkPrintZero);
			this.Controls.Add(this.cmbFormat);
			this.Controls.Add(this.chk_NoTotal);
			this.Controls.Add(this.chk_NoPrint);
			this.Controls.Add(this.lblAlign);
			this.Controls.Add(this.lblText_Type);
			this.Controls.Add(this.cmbAlign);
			this.Controls.Add(this.lblBackColor);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			this.MinimumSize = new System.Drawing.Size(528, 540);
			this.Name = "PropsCalc";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Object Properties";
			this.Load += new System.EventHandler(this.PropsCalc_Load);
			this.Controls.SetChildIndex(this.lblBackColor, 0);
			this.Controls.SetChildIndex(this.cmbAlign, 0);
			this.Controls.SetChildIndex(this.lblText_Type, 0);
			this.Controls.SetChildIndex(this.lblAlign, 0);
			this.Controls.SetChildIndex(this.chk_NoPrint, 0);
			this.Controls.SetChildIndex(this.chk_NoTotal, 0);
			this.Controls.SetChildIndex(this.cmbFormat, 0);
			this.Controls.SetChildIndex(this.chkPrintZero, 0);
			this.Controls.SetChildIndex(this._Label1_4, 0);
			this.Controls.SetChildIndex(this._Label1_3, 0);
			this.Controls.SetChildIndex(this.btnBackColor, 0);
			this.Controls.SetChildIndex(this.btnForeColor, 0);
			this.Controls.SetChildIndex(this.lblDisplayForecolor, 0);
			this.Controls.SetChildIndex(this.lblDisplayBackcolor, 0);
			this.Controls.SetChildIndex(this.txtCharacters, 0);
			this.Controls.SetChildIndex(this.btnOK, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.Frame3, 0);
			this.Controls.SetChildIndex(this.propertyFonts1, 0);
			this.Controls.SetChildIndex(this.lblName, 0);
			this.Controls.SetChildIndex(this.lblExpression, 0);
			this.Controls.SetChildIndex(this.lblDescription, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label lblName;
		private ZalriRix.MasterBuilder.CodePort.Controls.PropertyFonts propertyFonts1;
		private ZalriRix.MasterBuilder.CodePort.Controls.PropertyTextbox txtCharacters;
		private System.Windows.Forms.Label lblDisplayBackcolor;
		private System.Windows.Forms.Label lblDisplayForecolor;
		private System.Windows.Forms.Label lblBackColor;
		private System.Windows.Forms.Button btnForeColor;
		private System.Windows.Forms.Button btnBackColor;
		private System.Windows.Forms.Label _Label1_3;
		private System.Windows.Forms.Label _Label1_4;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chkPrintZero;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbFormat;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_NoTotal;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_NoPrint;
		private System.Windows.Forms.Label lblAlign;
		private System.Windows.Forms.Label lblText_Type;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbAlign;
		private System.Windows.Forms.Label lblExpression;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label1;
	}
}
