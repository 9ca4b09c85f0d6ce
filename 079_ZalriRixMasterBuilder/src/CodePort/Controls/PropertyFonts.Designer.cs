namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    partial class PropertyFonts
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.frameFont = new System.Windows.Forms.GroupBox();
            this.rdoBoldItalic = new System.Windows.Forms.RadioButton();
            this.rdoBold = new System.Windows.Forms.RadioButton();
            this.rdoItalic = new System.Windows.Forms.RadioButton();
            this.rdoRegular = new System.Windows.Forms.RadioButton();
            this.chkIsUnderline = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Label1_12 = new System.Windows.Forms.Label();
            this._Label1_13 = new System.Windows.Forms.Label();
            this.cmbFontSize = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.cmbFontName = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.frameFont.SuspendLayout();
            this.SuspendLayout();
            // 
            // frameFont
            // 
            this.frameFont.BackColor = System.Drawing.SystemColors.Control;
            this.frameFont.Controls.Add(this.rdoBoldItalic);
            this.frameFont.Controls.Add(this.rdoBold);
            this.frameFont.Controls.Add(this.rdoItalic);
            this.frameFont.Controls.Add(this.rdoRegular);
            this.frameFont.Controls.Add(this.chkIsUnderline);
            this.frameFont.Controls.Add(this._Label1_12);
            this.frameFont.Controls.Add(this._Label1_13);
            this.frameFont.Controls.Add(this.cmbFontSize);
            this.frameFont.Controls.Add(this.cmbFontName);
            this.frameFont.ForeColor = System.Drawing.SystemColors.ControlText;
            this.frameFont.Location = new System.Drawing.Point(0, 0);
            this.frameFont.Name = "frameFont";
            this.frameFont.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.frameFont.Size = new System.Drawing.Size(250, 140);
            this.frameFont.TabIndex = 74;
            this.frameFont.TabStop = false;
            this.frameFont.Text = "Font";
            // 
            // rdoBoldItalic
            // 
            this.rdoBoldItalic.AutoSize = true;
            this.rdoBoldItalic.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoBoldItalic.Location = new System.Drawing.Point(153, 108);
            this.rdoBoldItalic.Name = "rdoBoldItalic";
            this.rdoBoldItalic.Size = new System.Drawing.Size(77, 19);
            this.rdoBoldItalic.TabIndex = 48;
            this.rdoBoldItalic.TabStop = true;
            this.rdoBoldItalic.Text = "Bold Italic";
            this.rdoBoldItalic.UseVisualStyleBackColor = true;
            this.rdoBoldItalic.Click += new System.EventHandler(this.OnFontPropertyChanged);
            // 
            // rdoBold
            // 
            this.rdoBold.AutoSize = true;
            this.rdoBold.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoBold.Location = new System.Drawing.Point(153, 88);
            this.rdoBold.Name = "rdoBold";
            this.rdoBold.Size = new System.Drawing.Size(49, 19);
            this.rdoBold.TabIndex = 47;
            this.rdoBold.TabStop = true;
            this.rdoBold.Text = "Bold";
            this.rdoBold.UseVisualStyleBackColor = true;
            this.rdoBold.Click += new System.EventHandler(this.OnFontPropertyChanged);
            // 
            // rdoItalic
            // 
            this.rdoItalic.AutoSize = true;
            this.rdoItalic.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoItalic.Location = new System.Drawing.Point(62, 108);
            this.rdoItalic.Name = "rdoItalic";
            this.rdoItalic.Size = new System.Drawing.Size(50, 19);
            this.rdoItalic.TabIndex = 46;
            this.rdoItalic.TabStop = true;
            this.rdoItalic.Text = "Italic";
            this.rdoItalic.UseVisualStyleBackColor = true;
            this.rdoItalic.Click += new System.EventHandler(this.OnFontPropertyChanged);
            // 
            // rdoRegular
            // 
            this.rdoRegular.AutoSize = true;
            this.rdoRegular.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoRegular.Location = new System.Drawing.Point(62, 88);
            this.rdoRegular.Name = "rdoRegular";
            this.rdoRegular.Size = new System.Drawing.Size(65, 19);
            this.rdoRegular.TabIndex = 45;
            this.rdoRegular.TabStop = true;
            this.rdoRegular.Text = "Regular";
            this.rdoRegular.UseVisualStyleBackColor = true;
            this.rdoRegular.Click += new System.EventHandler(this.OnFontPropertyChanged);
            // 
            // chkIsUnderline
            // 
            this.chkIsUnderline.AutoSize = true;
            this.chkIsUnderline.BackColor = System.Drawing.SystemColors.Control;
            this.chkIsUnderline.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkIsUnderline.DataChanged = false;
            this.chkIsUnderline.DataField = "";
            this.chkIsUnderline.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkIsUnderline.HasChangeHistory = false;
            this.chkIsUnderline.Location = new System.Drawing.Point(153, 54);
            this.chkIsUnderline.Name = "chkIsUnderline";
            this.chkIsUnderline.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkIsUnderline.Size = new System.Drawing.Size(77, 19);
            this.chkIsUnderline.TabIndex = 15;
            this.chkIsUnderline.Tag = "Set the font to underline or not";
            this.chkIsUnderline.Text = "Underline";
            this.chkIsUnderline.UseVisualStyleBackColor = false;
            this.chkIsUnderline.CheckedChanged += new System.EventHandler(this.OnFontPropertyChanged);
            this.chkIsUnderline.Enter += new System.EventHandler(this.OnControlEnter);
            // 
            // _Label1_12
            // 
            this._Label1_12.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_12.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_12.Location = new System.Drawing.Point(6, 29);
            this._Label1_12.Name = "_Label1_12";
            this._Label1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_12.Size = new System.Drawing.Size(54, 18);
            this._Label1_12.TabIndex = 43;
            this._Label1_12.Text = "Name";
            this._Label1_12.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_13
            // 
            this._Label1_13.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_13.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_13.Location = new System.Drawing.Point(13, 56);
            this._Label1_13.Name = "_Label1_13";
            this._Label1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_13.Size = new System.Drawing.Size(47, 18);
            this._Label1_13.TabIndex = 44;
            this._Label1_13.Text = "Size";
            this._Label1_13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cmbFontSize
            // 
            this.cmbFontSize.BackColor = System.Drawing.SystemColors.Window;
            this.cmbFontSize.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFontSize.DataChanged = false;
            this.cmbFontSize.DataField = "";
            this.cmbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontSize.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbFontSize.HasChangeHistory = false;
            this.cmbFontSize.Location = new System.Drawing.Point(62, 52);
            this.cmbFontSize.Name = "cmbFontSize";
            this.cmbFontSize.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbFontSize.Size = new System.Drawing.Size(63, 23);
            this.cmbFontSize.TabIndex = 14;
            this.cmbFontSize.Tag = "Select a font size";
            this.cmbFontSize.SelectedIndexChanged += new System.EventHandler(this.OnFontPropertyChanged);
            this.cmbFontSize.Enter += new System.EventHandler(this.OnControlEnter);
            // 
            // cmbFontName
            // 
            this.cmbFontName.BackColor = System.Drawing.SystemColors.Window;
            this.cmbFontName.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbFontName.DataChanged = false;
            this.cmbFontName.DataField = "";
            this.cmbFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbFontName.HasChangeHistory = false;
            this.cmbFontName.Location = new System.Drawing.Point(62, 25);
            this.cmbFontName.Name = "cmbFontName";
            this.cmbFontName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbFontName.Size = new System.Drawing.Size(168, 23);
            this.cmbFontName.Sorted = true;
            this.cmbFontName.TabIndex = 13;
            this.cmbFontName.Tag = "Select a font name";
            this.cmbFontName.SelectedIndexChanged += new System.EventHandler(this.cmbFontName_SelectedIndexChanged);
            this.cmbFontName.Enter += new System.EventHandler(this.OnControlEnter);
            // 
            // PropertyFonts
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.frameFont);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "PropertyFonts";
            this.Size = new System.Drawing.Size(250, 144);
            this.frameFont.ResumeLayout(false);
            this.frameFont.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.GroupBox frameFont;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chkIsUnderline;
        private System.Windows.Forms.Label _Label1_12;
        private System.Windows.Forms.Label _Label1_13;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbFontSize;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbFontName;
        private System.Windows.Forms.RadioButton rdoBoldItalic;
        private System.Windows.Forms.RadioButton rdoBold;
        private System.Windows.Forms.RadioButton rdoItalic;
        private System.Windows.Forms.RadioButton rdoRegular;
    }
}
