#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_1
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponentPart7()
        {
            this._ACAOfferOfCoverageZipCode_2.TabIndex = 151;
            this._ACAOfferOfCoverageZipCode_2.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_2.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_2.TextChanged += new System.EventHandler(this.ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_2.Enter += new System.EventHandler(this.ACAOfferOfCoverageZipCode_Enter);
            this._ACAOfferOfCoverageZipCode_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverageZipCode_KeyDown);
            this._ACAOfferOfCoverageZipCode_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverageZipCode_KeyPress);
            this._ACAOfferOfCoverageZipCode_2.Leave += new System.EventHandler(this.ACAOfferOfCoverageZipCode_Leave);
            this._ACAOfferOfCoverageZipCode_1.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverageZipCode_1.DataChanged = true;
            this._ACAOfferOfCoverageZipCode_1.DataField = "acaemp.zipcde";
            this._ACAOfferOfCoverageZipCode_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverageZipCode_1.HasChangeHistory = false;
            this._ACAOfferOfCoverageZipCode_1.HasSecurity = false;
            this._ACAOfferOfCoverageZipCode_1.HideCaret = false;
            this._ACAOfferOfCoverageZipCode_1.IsGridTextBox = false;
            this._ACAOfferOfCoverageZipCode_1.KillF7Default = false;
            this._ACAOfferOfCoverageZipCode_1.Location = new System.Drawing.Point(0, 140);
            this._ACAOfferOfCoverageZipCode_1.Name = "_ACAOfferOfCoverageZipCode_1";
            this._ACAOfferOfCoverageZipCode_1.SelectTextOnEnter = true;
            this._ACAOfferOfCoverageZipCode_1.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverageZipCode_1.SuppressMessages = false;
            this._ACAOfferOfCoverageZipCode_1.SuppressSelectOnFocus = false;
            this._ACAOfferOfCoverageZipCode_1.TabIndex = 146;
            this._ACAOfferOfCoverageZipCode_1.Tag = "ND";
            this._ACAOfferOfCoverageZipCode_1.UnderlineColor = System.Drawing.Color.Red;
            this._ACAOfferOfCoverageZipCode_1.TextChanged += new System.EventHandler(this.ACAOfferOfCoverageZipCode_TextChanged);
            this._ACAOfferOfCoverageZipCode_1.Enter += new System.EventHandler(this.ACAOfferOfCoverageZipCode_Enter);
            this._ACAOfferOfCoverageZipCode_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverageZipCode_KeyDown);
            this._ACAOfferOfCoverageZipCode_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverageZipCode_KeyPress);
            this._ACAOfferOfCoverageZipCode_1.Leave += new System.EventHandler(this.ACAOfferOfCoverageZipCode_Leave);
            this._ACAWorkStatus_12.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_12.DataChanged = false;
            this._ACAWorkStatus_12.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_12.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_12.FormattingEnabled = true;
            this._ACAWorkStatus_12.HasChangeHistory = false;
            this._ACAWorkStatus_12.HasSecurity = false;
            this._ACAWorkStatus_12.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_12.Location = new System.Drawing.Point(902, 36);
            this._ACAWorkStatus_12.Name = "_ACAWorkStatus_12";
            this._ACAWorkStatus_12.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_12.TabIndex = 197;
            this._ACAWorkStatus_12.Tag = "ND";
            this._ACAWorkStatus_12.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_12.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_12.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_12.DataChanged = true;
            this._ACAMinPlanPremium_12.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_12.HasChangeHistory = false;
            this._ACAMinPlanPremium_12.HasSecurity = false;
            this._ACAMinPlanPremium_12.HideCaret = false;
            this._ACAMinPlanPremium_12.IsGridTextBox = false;
            this._ACAMinPlanPremium_12.KillF7Default = false;
            this._ACAMinPlanPremium_12.Location = new System.Drawing.Point(902, 114);
            this._ACAMinPlanPremium_12.Name = "_ACAMinPlanPremium_12";
            this._ACAMinPlanPremium_12.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_12.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_12.SuppressMessages = false;
            this._ACAMinPlanPremium_12.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_12.TabIndex = 200;
            this._ACAMinPlanPremium_12.Tag = "ND";
            this._ACAMinPlanPremium_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_12.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_12.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_12.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_12.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_December.AutoSize = true;
            this.lblACA_ColumnHeader_December.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_December.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_December.Location = new System.Drawing.Point(899, 18);
            this.lblACA_ColumnHeader_December.Name = "lblACA_ColumnHeader_December";
            this.lblACA_ColumnHeader_December.Size = new System.Drawing.Size(66, 15);
            this.lblACA_ColumnHeader_December.TabIndex = 63;
            this.lblACA_ColumnHeader_December.Text = "December";
            this._ACASafeHarbor_12.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_12.DataChanged = false;
            this._ACASafeHarbor_12.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_12.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_12.FormattingEnabled = true;
            this._ACASafeHarbor_12.HasChangeHistory = false;
            this._ACASafeHarbor_12.HasSecurity = false;
            this._ACASafeHarbor_12.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_12.Location = new System.Drawing.Point(902, 88);
            this._ACASafeHarbor_12.Name = "_ACASafeHarbor_12";
            this._ACASafeHarbor_12.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_12.TabIndex = 199;
            this._ACASafeHarbor_12.Tag = "ND";
            this._ACASafeHarbor_12.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_12.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_12.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_12.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_12.DataChanged = false;
            this._ACAOfferOfCoverage_12.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_12.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_12.FormattingEnabled = true;
            this._ACAOfferOfCoverage_12.HasChangeHistory = false;
            this._ACAOfferOfCoverage_12.HasSecurity = false;
            this._ACAOfferOfCoverage_12.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_12.Location = new System.Drawing.Point(902, 62);
            this._ACAOfferOfCoverage_12.Name = "_ACAOfferOfCoverage_12";
            this._ACAOfferOfCoverage_12.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_12.TabIndex = 198;
            this._ACAOfferOfCoverage_12.Tag = "ND";
            this._ACAOfferOfCoverage_12.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_12.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_12.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_11.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_11.DataChanged = false;
            this._ACAWorkStatus_11.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_11.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_11.FormattingEnabled = true;
            this._ACAWorkStatus_11.HasChangeHistory = false;
            this._ACAWorkStatus_11.HasSecurity = false;
            this._ACAWorkStatus_11.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_11.Location = new System.Drawing.Point(820, 36);
            this._ACAWorkStatus_11.Name = "_ACAWorkStatus_11";
            this._ACAWorkStatus_11.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_11.TabIndex = 192;
            this._ACAWorkStatus_11.Tag = "ND";
            this._ACAWorkStatus_11.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_11.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_11.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_11.DataChanged = true;
            this._ACAMinPlanPremium_11.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_11.HasChangeHistory = false;
            this._ACAMinPlanPremium_11.HasSecurity = false;
            this._ACAMinPlanPremium_11.HideCaret = false;
            this._ACAMinPlanPremium_11.IsGridTextBox = false;
            this._ACAMinPlanPremium_11.KillF7Default = false;
            this._ACAMinPlanPremium_11.Location = new System.Drawing.Point(820, 114);
            this._ACAMinPlanPremium_11.Name = "_ACAMinPlanPremium_11";
            this._ACAMinPlanPremium_11.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_11.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_11.SuppressMessages = false;
            this._ACAMinPlanPremium_11.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_11.TabIndex = 195;
            this._ACAMinPlanPremium_11.Tag = "ND";
            this._ACAMinPlanPremium_11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_11.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_11.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_11.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_11.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_November.AutoSize = true;
            this.lblACA_ColumnHeader_November.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_November.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_November.Location = new System.Drawing.Point(817, 18);
            this.lblACA_ColumnHeader_November.Name = "lblACA_ColumnHeader_November";
            this.lblACA_ColumnHeader_November.Size = new System.Drawing.Size(67, 15);
            this.lblACA_ColumnHeader_November.TabIndex = 58;
            this.lblACA_ColumnHeader_November.Text = "November";
            this._ACASafeHarbor_11.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_11.DataChanged = false;
            this._ACASafeHarbor_11.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_11.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_11.FormattingEnabled = true;
            this._ACASafeHarbor_11.HasChangeHistory = false;
            this._ACASafeHarbor_11.HasSecurity = false;
            this._ACASafeHarbor_11.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_11.Location = new System.Drawing.Point(820, 88);
            this._ACASafeHarbor_11.Name = "_ACASafeHarbor_11";
            this._ACASafeHarbor_11.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_11.TabIndex = 194;
            this._ACASafeHarbor_11.Tag = "ND";
            this._ACASafeHarbor_11.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_11.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_11.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_11.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_11.DataChanged = false;
            this._ACAOfferOfCoverage_11.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_11.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_11.FormattingEnabled = true;
            this._ACAOfferOfCoverage_11.HasChangeHistory = false;
            this._ACAOfferOfCoverage_11.HasSecurity = false;
            this._ACAOfferOfCoverage_11.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_11.Location = new System.Drawing.Point(820, 62);
            this._ACAOfferOfCoverage_11.Name = "_ACAOfferOfCoverage_11";
            this._ACAOfferOfCoverage_11.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_11.TabIndex = 193;
            this._ACAOfferOfCoverage_11.Tag = "ND";
            this._ACAOfferOfCoverage_11.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_11.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_11.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_10.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_10.DataChanged = false;
            this._ACAWorkStatus_10.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_10.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_10.FormattingEnabled = true;
            this._ACAWorkStatus_10.HasChangeHistory = false;
            this._ACAWorkStatus_10.HasSecurity = false;
            this._ACAWorkStatus_10.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_10.Location = new System.Drawing.Point(738, 36);
            this._ACAWorkStatus_10.Name = "_ACAWorkStatus_10";
            this._ACAWorkStatus_10.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_10.TabIndex = 187;
            this._ACAWorkStatus_10.Tag = "ND";
            this._ACAWorkStatus_10.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_10.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_10.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_10.DataChanged = true;
            this._ACAMinPlanPremium_10.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_10.HasChangeHistory = false;
            this._ACAMinPlanPremium_10.HasSecurity = false;
            this._ACAMinPlanPremium_10.HideCaret = false;
            this._ACAMinPlanPremium_10.IsGridTextBox = false;
            this._ACAMinPlanPremium_10.KillF7Default = false;
            this._ACAMinPlanPremium_10.Location = new System.Drawing.Point(738, 114);
            this._ACAMinPlanPremium_10.Name = "_ACAMinPlanPremium_10";
            this._ACAMinPlanPremium_10.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_10.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_10.SuppressMessages = false;
            this._ACAMinPlanPremium_10.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_10.TabIndex = 190;
            this._ACAMinPlanPremium_10.Tag = "ND";
            this._ACAMinPlanPremium_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_10.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_10.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_10.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_10.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_October.AutoSize = true;
            this.lblACA_ColumnHeader_October.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_October.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_October.Location = new System.Drawing.Point(735, 18);
            this.lblACA_ColumnHeader_October.Name = "lblACA_ColumnHeader_October";
            this.lblACA_ColumnHeader_October.Size = new System.Drawing.Size(53, 15);
            this.lblACA_ColumnHeader_October.TabIndex = 53;
            this.lblACA_ColumnHeader_October.Text = "October";
            this._ACASafeHarbor_10.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_10.DataChanged = false;
            this._ACASafeHarbor_10.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_10.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_10.FormattingEnabled = true;
            this._ACASafeHarbor_10.HasChangeHistory = false;
            this._ACASafeHarbor_10.HasSecurity = false;
            this._ACASafeHarbor_10.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_10.Location = new System.Drawing.Point(738, 88);
            this._ACASafeHarbor_10.Name = "_ACASafeHarbor_10";
            this._ACASafeHarbor_10.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_10.TabIndex = 189;
            this._ACASafeHarbor_10.Tag = "ND";
            this._ACASafeHarbor_10.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_10.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_10.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_10.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_10.DataChanged = false;
            this._ACAOfferOfCoverage_10.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_10.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_10.FormattingEnabled = true;
            this._ACAOfferOfCoverage_10.HasChangeHistory = false;
            this._ACAOfferOfCoverage_10.HasSecurity = false;
            this._ACAOfferOfCoverage_10.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_10.Location = new System.Drawing.Point(738, 62);
            this._ACAOfferOfCoverage_10.Name = "_ACAOfferOfCoverage_10";
            this._ACAOfferOfCoverage_10.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_10.TabIndex = 188;
            this._ACAOfferOfCoverage_10.Tag = "ND";
            this._ACAOfferOfCoverage_10.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_10.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_10.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_9.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_9.DataChanged = false;
            this._ACAWorkStatus_9.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_9.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_9.FormattingEnabled = true;
            this._ACAWorkStatus_9.HasChangeHistory = false;
            this._ACAWorkStatus_9.HasSecurity = false;
            this._ACAWorkStatus_9.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_9.Location = new System.Drawing.Point(656, 36);
            this._ACAWorkStatus_9.Name = "_ACAWorkStatus_9";
            this._ACAWorkStatus_9.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_9.TabIndex = 182;
            this._ACAWorkStatus_9.Tag = "ND";
            this._ACAWorkStatus_9.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_9.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_9.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_9.DataChanged = true;
            this._ACAMinPlanPremium_9.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_9.HasChangeHistory = false;
            this._ACAMinPlanPremium_9.HasSecurity = false;
            this._ACAMinPlanPremium_9.HideCaret = false;
            this._ACAMinPlanPremium_9.IsGridTextBox = false;
            this._ACAMinPlanPremium_9.KillF7Default = false;
            this._ACAMinPlanPremium_9.Location = new System.Drawing.Point(656, 114);
            this._ACAMinPlanPremium_9.Name = "_ACAMinPlanPremium_9";
            this._ACAMinPlanPremium_9.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_9.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_9.SuppressMessages = false;
            this._ACAMinPlanPremium_9.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_9.TabIndex = 185;
            this._ACAMinPlanPremium_9.Tag = "ND";
            this._ACAMinPlanPremium_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_9.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_9.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_9.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_9.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_September.AutoSize = true;
            this.lblACA_ColumnHeader_September.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_September.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_September.Location = new System.Drawing.Point(654, 18);
            this.lblACA_ColumnHeader_September.Name = "lblACA_ColumnHeader_September";
            this.lblACA_ColumnHeader_September.Size = new System.Drawing.Size(70, 15);
            this.lblACA_ColumnHeader_September.TabIndex = 48;
            this.lblACA_ColumnHeader_September.Text = "September";
            this._ACASafeHarbor_9.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_9.DataChanged = false;
            this._ACASafeHarbor_9.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_9.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_9.FormattingEnabled = true;
            this._ACASafeHarbor_9.HasChangeHistory = false;
            this._ACASafeHarbor_9.HasSecurity = false;
            this._ACASafeHarbor_9.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_9.Location = new System.Drawing.Point(656, 88);
            this._ACASafeHarbor_9.Name = "_ACASafeHarbor_9";
            this._ACASafeHarbor_9.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_9.TabIndex = 184;
            this._ACASafeHarbor_9.Tag = "ND";
            this._ACASafeHarbor_9.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_9.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_9.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_9.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_9.DataChanged = false;
            this._ACAOfferOfCoverage_9.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_9.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_9.FormattingEnabled = true;
            this._ACAOfferOfCoverage_9.HasChangeHistory = false;
            this._ACAOfferOfCoverage_9.HasSecurity = false;
            this._ACAOfferOfCoverage_9.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_9.Location = new System.Drawing.Point(656, 62);
            this._ACAOfferOfCoverage_9.Name = "_ACAOfferOfCoverage_9";
            this._ACAOfferOfCoverage_9.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_9.TabIndex = 183;
            this._ACAOfferOfCoverage_9.Tag = "ND";
            this._ACAOfferOfCoverage_9.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_9.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_9.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_8.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_8.DataChanged = false;
            this._ACAWorkStatus_8.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_8.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_8.FormattingEnabled = true;
            this._ACAWorkStatus_8.HasChangeHistory = false;
            this._ACAWorkStatus_8.HasSecurity = false;
            this._ACAWorkStatus_8.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_8.Location = new System.Drawing.Point(574, 36);
            this._ACAWorkStatus_8.Name = "_ACAWorkStatus_8";
            this._ACAWorkStatus_8.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_8.TabIndex = 177;
            this._ACAWorkStatus_8.Tag = "ND";
            this._ACAWorkStatus_8.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_8.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_8.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_8.DataChanged = true;
            this._ACAMinPlanPremium_8.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_8.HasChangeHistory = false;
            this._ACAMinPlanPremium_8.HasSecurity = false;
            this._ACAMinPlanPremium_8.HideCaret = false;
            this._ACAMinPlanPremium_8.IsGridTextBox = false;
            this._ACAMinPlanPremium_8.KillF7Default = false;
            this._ACAMinPlanPremium_8.Location = new System.Drawing.Point(574, 114);
            this._ACAMinPlanPremium_8.Name = "_ACAMinPlanPremium_8";
            this._ACAMinPlanPremium_8.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_8.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_8.SuppressMessages = false;
            this._ACAMinPlanPremium_8.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_8.TabIndex = 180;
            this._ACAMinPlanPremium_8.Tag = "ND";
            this._ACAMinPlanPremium_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_8.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_8.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_8.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_8.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_August.AutoSize = true;
            this.lblACA_ColumnHeader_August.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_August.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_August.Location = new System.Drawing.Point(572, 18);
            this.lblACA_ColumnHeader_August.Name = "lblACA_ColumnHeader_August";
            this.lblACA_ColumnHeader_August.Size = new System.Drawing.Size(46, 15);
            this.lblACA_ColumnHeader_August.TabIndex = 43;
            this.lblACA_ColumnHeader_August.Text = "August";
            this._ACASafeHarbor_8.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_8.DataChanged = false;
            this._ACASafeHarbor_8.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_8.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_8.FormattingEnabled = true;
            this._ACASafeHarbor_8.HasChangeHistory = false;
            this._ACASafeHarbor_8.HasSecurity = false;
            this._ACASafeHarbor_8.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_8.Location = new System.Drawing.Point(574, 88);
            this._ACASafeHarbor_8.Name = "_ACASafeHarbor_8";
            this._ACASafeHarbor_8.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_8.TabIndex = 179;
            this._ACASafeHarbor_8.Tag = "ND";
            this._ACASafeHarbor_8.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_8.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_8.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_8.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_8.DataChanged = false;
            this._ACAOfferOfCoverage_8.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_8.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_8.FormattingEnabled = true;
            this._ACAOfferOfCoverage_8.HasChangeHistory = false;
            this._ACAOfferOfCoverage_8.HasSecurity = false;
            this._ACAOfferOfCoverage_8.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_8.Location = new System.Drawing.Point(574, 62);
            this._ACAOfferOfCoverage_8.Name = "_ACAOfferOfCoverage_8";
            this._ACAOfferOfCoverage_8.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_8.TabIndex = 178;
            this._ACAOfferOfCoverage_8.Tag = "ND";
            this._ACAOfferOfCoverage_8.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_8.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_8.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_7.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_7.DataChanged = false;
            this._ACAWorkStatus_7.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_7.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_7.FormattingEnabled = true;
            this._ACAWorkStatus_7.HasChangeHistory = false;
            this._ACAWorkStatus_7.HasSecurity = false;
            this._ACAWorkStatus_7.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_7.Location = new System.Drawing.Point(492, 36);
            this._ACAWorkStatus_7.Name = "_ACAWorkStatus_7";
            this._ACAWorkStatus_7.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_7.TabIndex = 172;
            this._ACAWorkStatus_7.Tag = "ND";
            this._ACAWorkStatus_7.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_7.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_7.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_7.DataChanged = true;
            this._ACAMinPlanPremium_7.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_7.HasChangeHistory = false;
            this._ACAMinPlanPremium_7.HasSecurity = false;
            this._ACAMinPlanPremium_7.HideCaret = false;
            this._ACAMinPlanPremium_7.IsGridTextBox = false;
            this._ACAMinPlanPremium_7.KillF7Default = false;
            this._ACAMinPlanPremium_7.Location = new System.Drawing.Point(492, 114);
            this._ACAMinPlanPremium_7.Name = "_ACAMinPlanPremium_7";
            this._ACAMinPlanPremium_7.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_7.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_7.SuppressMessages = false;
            this._ACAMinPlanPremium_7.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_7.TabIndex = 175;
            this._ACAMinPlanPremium_7.Tag = "ND";
            this._ACAMinPlanPremium_7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_7.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_7.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_7.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_7.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_July.AutoSize = true;
            this.lblACA_ColumnHeader_July.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_July.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_July.Location = new System.Drawing.Point(490, 18);
            this.lblACA_ColumnHeader_July.Name = "lblACA_ColumnHeader_July";
            this.lblACA_ColumnHeader_July.Size = new System.Drawing.Size(28, 15);
            this.lblACA_ColumnHeader_July.TabIndex = 38;
            this.lblACA_ColumnHeader_July.Text = "July";
            this._ACASafeHarbor_7.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_7.DataChanged = false;
            this._ACASafeHarbor_7.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_7.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_7.FormattingEnabled = true;
            this._ACASafeHarbor_7.HasChangeHistory = false;
            this._ACASafeHarbor_7.HasSecurity = false;
            this._ACASafeHarbor_7.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_7.Location = new System.Drawing.Point(492, 88);
            this._ACASafeHarbor_7.Name = "_ACASafeHarbor_7";
            this._ACASafeHarbor_7.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_7.TabIndex = 174;
            this._ACASafeHarbor_7.Tag = "ND";
            this._ACASafeHarbor_7.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_7.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_7.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_7.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_7.DataChanged = false;
            this._ACAOfferOfCoverage_7.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_7.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_7.FormattingEnabled = true;
            this._ACAOfferOfCoverage_7.HasChangeHistory = false;
            this._ACAOfferOfCoverage_7.HasSecurity = false;
            this._ACAOfferOfCoverage_7.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_7.Location = new System.Drawing.Point(492, 62);
            this._ACAOfferOfCoverage_7.Name = "_ACAOfferOfCoverage_7";
            this._ACAOfferOfCoverage_7.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_7.TabIndex = 173;
            this._ACAOfferOfCoverage_7.Tag = "ND";
            this._ACAOfferOfCoverage_7.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_7.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_7.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_6.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_6.DataChanged = false;
            this._ACAWorkStatus_6.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_6.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_6.FormattingEnabled = true;
            this._ACAWorkStatus_6.HasChangeHistory = false;
            this._ACAWorkStatus_6.HasSecurity = false;
            this._ACAWorkStatus_6.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_6.Location = new System.Drawing.Point(410, 36);
            this._ACAWorkStatus_6.Name = "_ACAWorkStatus_6";
            this._ACAWorkStatus_6.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_6.TabIndex = 167;
            this._ACAWorkStatus_6.Tag = "ND";
            this._ACAWorkStatus_6.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_6.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_6.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_6.DataChanged = true;
            this._ACAMinPlanPremium_6.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_6.HasChangeHistory = false;
            this._ACAMinPlanPremium_6.HasSecurity = false;
            this._ACAMinPlanPremium_6.HideCaret = false;
            this._ACAMinPlanPremium_6.IsGridTextBox = false;
            this._ACAMinPlanPremium_6.KillF7Default = false;
            this._ACAMinPlanPremium_6.Location = new System.Drawing.Point(410, 114);
            this._ACAMinPlanPremium_6.Name = "_ACAMinPlanPremium_6";
            this._ACAMinPlanPremium_6.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_6.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_6.SuppressMessages = false;
            this._ACAMinPlanPremium_6.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_6.TabIndex = 170;
            this._ACAMinPlanPremium_6.Tag = "ND";
            this._ACAMinPlanPremium_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_6.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_6.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_6.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_6.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_June.AutoSize = true;
            this.lblACA_ColumnHeader_June.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_June.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_June.Location = new System.Drawing.Point(408, 18);
            this.lblACA_ColumnHeader_June.Name = "lblACA_ColumnHeader_June";
            this.lblACA_ColumnHeader_June.Size = new System.Drawing.Size(33, 15);
            this.lblACA_ColumnHeader_June.TabIndex = 33;
            this.lblACA_ColumnHeader_June.Text = "June";
            this._ACASafeHarbor_6.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_6.DataChanged = false;
            this._ACASafeHarbor_6.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_6.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_6.FormattingEnabled = true;
            this._ACASafeHarbor_6.HasChangeHistory = false;
            this._ACASafeHarbor_6.HasSecurity = false;
            this._ACASafeHarbor_6.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_6.Location = new System.Drawing.Point(410, 88);
            this._ACASafeHarbor_6.Name = "_ACASafeHarbor_6";
            this._ACASafeHarbor_6.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_6.TabIndex = 169;
            this._ACASafeHarbor_6.Tag = "ND";
            this._ACASafeHarbor_6.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_6.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_6.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_6.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_6.DataChanged = false;
            this._ACAOfferOfCoverage_6.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_6.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_6.FormattingEnabled = true;
            this._ACAOfferOfCoverage_6.HasChangeHistory = false;
            this._ACAOfferOfCoverage_6.HasSecurity = false;
            this._ACAOfferOfCoverage_6.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_6.Location = new System.Drawing.Point(410, 62);
            this._ACAOfferOfCoverage_6.Name = "_ACAOfferOfCoverage_6";
            this._ACAOfferOfCoverage_6.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_6.TabIndex = 168;
            this._ACAOfferOfCoverage_6.Tag = "ND";
            this._ACAOfferOfCoverage_6.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_6.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_6.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_5.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_5.DataChanged = false;
            this._ACAWorkStatus_5.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_5.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_5.FormattingEnabled = true;
            this._ACAWorkStatus_5.HasChangeHistory = false;
            this._ACAWorkStatus_5.HasSecurity = false;
            this._ACAWorkStatus_5.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_5.Location = new System.Drawing.Point(328, 36);
            this._ACAWorkStatus_5.Name = "_ACAWorkStatus_5";
            this._ACAWorkStatus_5.Size = new System.Drawing.Size(76, 23);
            this._ACAWorkStatus_5.TabIndex = 162;
            this._ACAWorkStatus_5.Tag = "ND";
            this._ACAWorkStatus_5.SelectedIndexChanged += new System.EventHandler(this.ACAWorkStatus_SelectedIndexChanged);
            this._ACAWorkStatus_5.Enter += new System.EventHandler(this.ACAWorkStatus_Enter);
            this._ACAWorkStatus_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAWorkStatus_KeyDown);
            this._ACAWorkStatus_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAWorkStatus_KeyPress);
            this._ACAMinPlanPremium_5.BackColor = System.Drawing.SystemColors.Window;
            this._ACAMinPlanPremium_5.DataChanged = true;
            this._ACAMinPlanPremium_5.DataField = "acaemp.shrprm";
            this._ACAMinPlanPremium_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAMinPlanPremium_5.HasChangeHistory = false;
            this._ACAMinPlanPremium_5.HasSecurity = false;
            this._ACAMinPlanPremium_5.HideCaret = false;
            this._ACAMinPlanPremium_5.IsGridTextBox = false;
            this._ACAMinPlanPremium_5.KillF7Default = false;
            this._ACAMinPlanPremium_5.Location = new System.Drawing.Point(328, 114);
            this._ACAMinPlanPremium_5.Name = "_ACAMinPlanPremium_5";
            this._ACAMinPlanPremium_5.SelectTextOnEnter = true;
            this._ACAMinPlanPremium_5.Size = new System.Drawing.Size(76, 23);
            this._ACAMinPlanPremium_5.SuppressMessages = false;
            this._ACAMinPlanPremium_5.SuppressSelectOnFocus = false;
            this._ACAMinPlanPremium_5.TabIndex = 165;
            this._ACAMinPlanPremium_5.Tag = "ND";
            this._ACAMinPlanPremium_5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._ACAMinPlanPremium_5.UnderlineColor = System.Drawing.Color.Red;
            this._ACAMinPlanPremium_5.TextChanged += new System.EventHandler(this.ACAMinPlanPremium_TextChanged);
            this._ACAMinPlanPremium_5.Enter += new System.EventHandler(this.ACAMinPlanPremium_Enter);
            this._ACAMinPlanPremium_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAMinPlanPremium_KeyDown);
            this._ACAMinPlanPremium_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAMinPlanPremium_KeyPress);
            this._ACAMinPlanPremium_5.Leave += new System.EventHandler(this.ACAMinPlanPremium_Leave);
            this.lblACA_ColumnHeader_May.AutoSize = true;
            this.lblACA_ColumnHeader_May.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblACA_ColumnHeader_May.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblACA_ColumnHeader_May.Location = new System.Drawing.Point(325, 18);
            this.lblACA_ColumnHeader_May.Name = "lblACA_ColumnHeader_May";
            this.lblACA_ColumnHeader_May.Size = new System.Drawing.Size(30, 15);
            this.lblACA_ColumnHeader_May.TabIndex = 28;
            this.lblACA_ColumnHeader_May.Text = "May";
            this._ACASafeHarbor_5.BackColor = System.Drawing.SystemColors.Window;
            this._ACASafeHarbor_5.DataChanged = false;
            this._ACASafeHarbor_5.DataField = "acaemp.safhrb";
            this._ACASafeHarbor_5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACASafeHarbor_5.DropDownStyleIsDropDown = false;
            this._ACASafeHarbor_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACASafeHarbor_5.FormattingEnabled = true;
            this._ACASafeHarbor_5.HasChangeHistory = false;
            this._ACASafeHarbor_5.HasSecurity = false;
            this._ACASafeHarbor_5.Items.AddRange(new object[] {
            "",
            "2A",
            "2B",
            "2C",
            "2D",
            "2E",
            "2F",
            "2G",
            "2H",
            "2I"});
            this._ACASafeHarbor_5.Location = new System.Drawing.Point(328, 88);
            this._ACASafeHarbor_5.Name = "_ACASafeHarbor_5";
            this._ACASafeHarbor_5.Size = new System.Drawing.Size(76, 23);
            this._ACASafeHarbor_5.TabIndex = 164;
            this._ACASafeHarbor_5.Tag = "ND";
            this._ACASafeHarbor_5.SelectedIndexChanged += new System.EventHandler(this.ACASafeHarbor_SelectedIndexChanged);
            this._ACASafeHarbor_5.Enter += new System.EventHandler(this.ACASafeHarbor_Enter);
            this._ACASafeHarbor_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACASafeHarbor_KeyDown);
            this._ACASafeHarbor_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACASafeHarbor_KeyPress);
            this._ACASafeHarbor_5.Leave += new System.EventHandler(this.ACASafeHarbor_Leave);
            this._ACAOfferOfCoverage_5.BackColor = System.Drawing.SystemColors.Window;
            this._ACAOfferOfCoverage_5.DataChanged = false;
            this._ACAOfferOfCoverage_5.DataField = "acaemp.offcvg";
            this._ACAOfferOfCoverage_5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAOfferOfCoverage_5.DropDownStyleIsDropDown = false;
            this._ACAOfferOfCoverage_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAOfferOfCoverage_5.FormattingEnabled = true;
            this._ACAOfferOfCoverage_5.HasChangeHistory = false;
            this._ACAOfferOfCoverage_5.HasSecurity = false;
            this._ACAOfferOfCoverage_5.Items.AddRange(new object[] {
            "",
            "1A",
            "1B",
            "1C",
            "1D",
            "1E",
            "1F",
            "1G",
            "1H",
            "1I"});
            this._ACAOfferOfCoverage_5.Location = new System.Drawing.Point(328, 62);
            this._ACAOfferOfCoverage_5.Name = "_ACAOfferOfCoverage_5";
            this._ACAOfferOfCoverage_5.Size = new System.Drawing.Size(76, 23);
            this._ACAOfferOfCoverage_5.TabIndex = 163;
            this._ACAOfferOfCoverage_5.Tag = "ND";
            this._ACAOfferOfCoverage_5.SelectedIndexChanged += new System.EventHandler(this.ACAOfferOfCoverage_SelectedIndexChanged);
            this._ACAOfferOfCoverage_5.Enter += new System.EventHandler(this.ACAOfferOfCoverage_Enter);
            this._ACAOfferOfCoverage_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ACAOfferOfCoverage_KeyDown);
            this._ACAOfferOfCoverage_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ACAOfferOfCoverage_KeyPress);
            this._ACAOfferOfCoverage_5.Leave += new System.EventHandler(this.ACAOfferOfCoverage_Leave);
            this._ACAWorkStatus_4.BackColor = System.Drawing.SystemColors.Window;
            this._ACAWorkStatus_4.DataChanged = false;
            this._ACAWorkStatus_4.DataField = "acaemp.wrksts";
            this._ACAWorkStatus_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ACAWorkStatus_4.DropDownStyleIsDropDown = false;
            this._ACAWorkStatus_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ACAWorkStatus_4.FormattingEnabled = true;
            this._ACAWorkStatus_4.HasChangeHistory = false;
            this._ACAWorkStatus_4.HasSecurity = false;
            this._ACAWorkStatus_4.Items.AddRange(new object[] {
            "",
            "Full Time",
            "Part Time",
            "Seasonal",
            "Exempt"});
            this._ACAWorkStatus_4.Location = new System.Drawing.Point(246, 36);
            this._ACAWorkStatus_4.Name = "_ACAWorkStatus_4";
            this._ACAWorkStatus_4.Size = new System.Drawing.Size(76, 23);
        }
    }
}

#pragma warning restore 1591
