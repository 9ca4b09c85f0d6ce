namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using System.Windows.Forms;

    partial class Frm5_2_1 : VbxForm
    {
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponentPart5()
        {
            this._ActTyp_2.DataChanged = false;
            this._ActTyp_2.DataField = "employ.acttp2";
            this._ActTyp_2.DropDownStyle = ComboBoxStyle.DropDownList;
            this._ActTyp_2.DropDownStyleIsDropDown = false;
            this._ActTyp_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ActTyp_2.HasChangeHistory = false;
            this._ActTyp_2.HasSecurity = false;
            this._ActTyp_2.Location = new System.Drawing.Point(121, 55);
            this._ActTyp_2.Name = "_ActTyp_2";
            this._ActTyp_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ActTyp_2.Size = new System.Drawing.Size(100, 23);
            this._ActTyp_2.TabIndex = 108;
            this._ActTyp_2.Tag = "ND";
            this._ActTyp_2.SelectedIndexChanged += new System.EventHandler(this.ActTyp_SelectedIndexChanged);
            this._ActTyp_2.Click += new System.EventHandler(this.ActTyp_Click);
            this._ActTyp_2.Enter += new System.EventHandler(this.ActTyp_Enter);
            this._ActTyp_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActTyp_KeyDown);
            this._ActTyp_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ActTyp_KeyPress);
            // 
            // _ActTyp_1
            // 
            this._ActTyp_1.BackColor = System.Drawing.SystemColors.Window;
            this._ActTyp_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._ActTyp_1.DataChanged = false;
            this._ActTyp_1.DataField = "employ.acttyp";
            this._ActTyp_1.DropDownStyle = ComboBoxStyle.DropDownList;
            this._ActTyp_1.DropDownStyleIsDropDown = false;
            this._ActTyp_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ActTyp_1.HasChangeHistory = false;
            this._ActTyp_1.HasSecurity = false;
            this._ActTyp_1.Location = new System.Drawing.Point(121, 28);
            this._ActTyp_1.Name = "_ActTyp_1";
            this._ActTyp_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ActTyp_1.Size = new System.Drawing.Size(100, 23);
            this._ActTyp_1.TabIndex = 102;
            this._ActTyp_1.Tag = "ND";
            this._ActTyp_1.SelectedIndexChanged += new System.EventHandler(this.ActTyp_SelectedIndexChanged);
            this._ActTyp_1.Click += new System.EventHandler(this.ActTyp_Click);
            this._ActTyp_1.Enter += new System.EventHandler(this.ActTyp_Enter);
            this._ActTyp_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActTyp_KeyDown);
            this._ActTyp_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ActTyp_KeyPress);
            // 
            // _Prenote_4
            // 
            this._Prenote_4.BackColor = System.Drawing.SystemColors.Window;
            this._Prenote_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Prenote_4.DataChanged = false;
            this._Prenote_4.DataField = "employ.prent4";
            this._Prenote_4.DropDownStyle = ComboBoxStyle.DropDownList;
            this._Prenote_4.DropDownStyleIsDropDown = false;
            this._Prenote_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Prenote_4.HasChangeHistory = false;
            this._Prenote_4.HasSecurity = false;
            this._Prenote_4.Location = new System.Drawing.Point(7, 109);
            this._Prenote_4.Name = "_Prenote_4";
            this._Prenote_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Prenote_4.Size = new System.Drawing.Size(110, 23);
            this._Prenote_4.TabIndex = 119;
            this._Prenote_4.Tag = "ND";
            this._Prenote_4.SelectedIndexChanged += new System.EventHandler(this.Prenote_SelectedIndexChanged);
            this._Prenote_4.Click += new System.EventHandler(this.Prenote_Click);
            this._Prenote_4.Enter += new System.EventHandler(this.Prenote_Enter);
            this._Prenote_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prenote_KeyDown);
            this._Prenote_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prenote_KeyPress);
            // 
            // _Prenote_3
            // 
            this._Prenote_3.BackColor = System.Drawing.SystemColors.Window;
            this._Prenote_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Prenote_3.DataChanged = false;
            this._Prenote_3.DataField = "employ.prent3";
            this._Prenote_3.DropDownStyle = ComboBoxStyle.DropDownList;
            this._Prenote_3.DropDownStyleIsDropDown = false;
            this._Prenote_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Prenote_3.HasChangeHistory = false;
            this._Prenote_3.HasSecurity = false;
            this._Prenote_3.Location = new System.Drawing.Point(7, 82);
            this._Prenote_3.Name = "_Prenote_3";
            this._Prenote_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Prenote_3.Size = new System.Drawing.Size(110, 23);
            this._Prenote_3.TabIndex = 113;
            this._Prenote_3.Tag = "ND";
            this._Prenote_3.SelectedIndexChanged += new System.EventHandler(this.Prenote_SelectedIndexChanged);
            this._Prenote_3.Click += new System.EventHandler(this.Prenote_Click);
            this._Prenote_3.Enter += new System.EventHandler(this.Prenote_Enter);
            this._Prenote_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prenote_KeyDown);
            this._Prenote_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prenote_KeyPress);
            // 
            // _Prenote_2
            // 
            this._Prenote_2.BackColor = System.Drawing.SystemColors.Window;
            this._Prenote_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Prenote_2.DataChanged = false;
            this._Prenote_2.DataField = "employ.prent2";
            this._Prenote_2.DropDownStyle = ComboBoxStyle.DropDownList;
            this._Prenote_2.DropDownStyleIsDropDown = false;
            this._Prenote_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Prenote_2.HasChangeHistory = false;
            this._Prenote_2.HasSecurity = false;
            this._Prenote_2.Location = new System.Drawing.Point(7, 55);
            this._Prenote_2.Name = "_Prenote_2";
            this._Prenote_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Prenote_2.Size = new System.Drawing.Size(110, 23);
            this._Prenote_2.TabIndex = 107;
            this._Prenote_2.Tag = "ND";
            this._Prenote_2.SelectedIndexChanged += new System.EventHandler(this.Prenote_SelectedIndexChanged);
            this._Prenote_2.Click += new System.EventHandler(this.Prenote_Click);
            this._Prenote_2.Enter += new System.EventHandler(this.Prenote_Enter);
            this._Prenote_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prenote_KeyDown);
            this._Prenote_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prenote_KeyPress);
            // 
            // _Prenote_1
            // 
            this._Prenote_1.BackColor = System.Drawing.SystemColors.Window;
            this._Prenote_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Prenote_1.DataChanged = false;
            this._Prenote_1.DataField = "employ.prente";
            this._Prenote_1.DropDownStyle = ComboBoxStyle.DropDownList;
            this._Prenote_1.DropDownStyleIsDropDown = false;
            this._Prenote_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Prenote_1.HasChangeHistory = false;
            this._Prenote_1.HasSecurity = false;
            this._Prenote_1.Location = new System.Drawing.Point(7, 28);
            this._Prenote_1.Name = "_Prenote_1";
            this._Prenote_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Prenote_1.Size = new System.Drawing.Size(110, 23);
            this._Prenote_1.TabIndex = 101;
            this._Prenote_1.Tag = "ND";
            this._Prenote_1.SelectedIndexChanged += new System.EventHandler(this.Prenote_SelectedIndexChanged);
            this._Prenote_1.Click += new System.EventHandler(this.Prenote_Click);
            this._Prenote_1.Enter += new System.EventHandler(this.Prenote_Enter);
            this._Prenote_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Prenote_KeyDown);
            this._Prenote_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Prenote_KeyPress);
            // 
            // _Label4_0
            // 
            this._Label4_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label4_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label4_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label4_0.Location = new System.Drawing.Point(118, 9);
            this._Label4_0.Name = "_Label4_0";
            this._Label4_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label4_0.Size = new System.Drawing.Size(98, 15);
            this._Label4_0.TabIndex = 116;
            this._Label4_0.Text = "Account Type";
            // 
            // Label3
            // 
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(222, 9);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(98, 15);
            this.Label3.TabIndex = 115;
            this.Label3.Text = "Routing#";
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Location = new System.Drawing.Point(326, 9);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(112, 15);
            this.Label2.TabIndex = 114;
            this.Label2.Text = "Account#";
            // 
            // _Label4_1
            // 
            this._Label4_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label4_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label4_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label4_1.Location = new System.Drawing.Point(4, 9);
            this._Label4_1.Name = "_Label4_1";
            this._Label4_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label4_1.Size = new System.Drawing.Size(80, 15);
            this._Label4_1.TabIndex = 121;
            this._Label4_1.Text = "Status";
            // 
            // Frame_EFT
            // 
            this.Frame_EFT.Controls.Add(this._EFTRteTyp_4);
            this.Frame_EFT.Controls.Add(this._EFTRteTyp_3);
            this.Frame_EFT.Controls.Add(this._EFTRteTyp_2);
            this.Frame_EFT.Controls.Add(this._EFTRteTyp_1);
            this.Frame_EFT.Controls.Add(this._EFTStatus_4);
            this.Frame_EFT.Controls.Add(this._EFTStatus_3);
            this.Frame_EFT.Controls.Add(this._EFTStatus_2);
            this.Frame_EFT.Controls.Add(this._EFTStatus_1);
            this.Frame_EFT.Controls.Add(this.label14);
            this.Frame_EFT.Controls.Add(this._Text1_81);
            this.Frame_EFT.Controls.Add(this._Text1_80);
            this.Frame_EFT.Controls.Add(this._Text1_79);
            this.Frame_EFT.Controls.Add(this._Text1_78);
            this.Frame_EFT.Controls.Add(this.label10);
            this.Frame_EFT.Controls.Add(this.label13);
            this.Frame_EFT.Controls.Add(this._Text1_69);
            this.Frame_EFT.Controls.Add(this._Text1_68);
            this.Frame_EFT.Controls.Add(this._Text1_67);
            this.Frame_EFT.Controls.Add(this._Text1_66);
            this.Frame_EFT.Controls.Add(this._Text1_77);
            this.Frame_EFT.Controls.Add(this._Text1_76);
            this.Frame_EFT.Controls.Add(this._Text1_75);
            this.Frame_EFT.Controls.Add(this._Text1_74);
            this.Frame_EFT.Controls.Add(this._Text1_73);
            this.Frame_EFT.Controls.Add(this._Text1_72);
            this.Frame_EFT.Controls.Add(this._Text1_71);
            this.Frame_EFT.Controls.Add(this._Text1_70);
            this.Frame_EFT.Controls.Add(this.label8);
            this.Frame_EFT.Controls.Add(this.label11);
            this.Frame_EFT.Controls.Add(this.label12);
            this.Frame_EFT.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Frame_EFT.Location = new System.Drawing.Point(15, 92);
            this.Frame_EFT.Name = "Frame_EFT";
            this.Frame_EFT.Size = new System.Drawing.Size(725, 152);
            this.Frame_EFT.TabIndex = 81;
            // 
            // _EFTRteTyp_4
            // 
            this._EFTRteTyp_4.BackColor = System.Drawing.SystemColors.Window;
            this._EFTRteTyp_4.DataChanged = false;
            this._EFTRteTyp_4.DataField = "employ.rtetp4";
            this._EFTRteTyp_4.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTRteTyp_4.DropDownStyleIsDropDown = false;
            this._EFTRteTyp_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTRteTyp_4.FormattingEnabled = true;
            this._EFTRteTyp_4.HasChangeHistory = false;
            this._EFTRteTyp_4.HasSecurity = false;
            this._EFTRteTyp_4.Location = new System.Drawing.Point(444, 105);
            this._EFTRteTyp_4.Name = "_EFTRteTyp_4";
            this._EFTRteTyp_4.Size = new System.Drawing.Size(164, 23);
            this._EFTRteTyp_4.TabIndex = 104;
            this._EFTRteTyp_4.Tag = "ND";
            this._EFTRteTyp_4.SelectedIndexChanged += new System.EventHandler(this.EFTRateType_SelectedIndexChanged);
            this._EFTRteTyp_4.Click += new System.EventHandler(this.EFTRateType_Click);
            this._EFTRteTyp_4.Enter += new System.EventHandler(this.EFTRateType_Enter);
            this._EFTRteTyp_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTRateType_KeyDown);
            this._EFTRteTyp_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTRateType_KeyPress);
            // 
            // _EFTRteTyp_3
            // 
            this._EFTRteTyp_3.BackColor = System.Drawing.SystemColors.Window;
            this._EFTRteTyp_3.DataChanged = false;
            this._EFTRteTyp_3.DataField = "employ.rtetp3";
            this._EFTRteTyp_3.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTRteTyp_3.DropDownStyleIsDropDown = false;
            this._EFTRteTyp_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTRteTyp_3.FormattingEnabled = true;
            this._EFTRteTyp_3.HasChangeHistory = false;
            this._EFTRteTyp_3.HasSecurity = false;
            this._EFTRteTyp_3.Location = new System.Drawing.Point(444, 78);
            this._EFTRteTyp_3.Name = "_EFTRteTyp_3";
            this._EFTRteTyp_3.Size = new System.Drawing.Size(164, 23);
            this._EFTRteTyp_3.TabIndex = 98;
            this._EFTRteTyp_3.Tag = "ND";
            this._EFTRteTyp_3.SelectedIndexChanged += new System.EventHandler(this.EFTRateType_SelectedIndexChanged);
            this._EFTRteTyp_3.Click += new System.EventHandler(this.EFTRateType_Click);
            this._EFTRteTyp_3.Enter += new System.EventHandler(this.EFTRateType_Enter);
            this._EFTRteTyp_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTRateType_KeyDown);
            this._EFTRteTyp_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTRateType_KeyPress);
            // 
            // _EFTRteTyp_2
            // 
            this._EFTRteTyp_2.BackColor = System.Drawing.SystemColors.Window;
            this._EFTRteTyp_2.DataChanged = false;
            this._EFTRteTyp_2.DataField = "employ.rtetp2";
            this._EFTRteTyp_2.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTRteTyp_2.DropDownStyleIsDropDown = false;
            this._EFTRteTyp_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTRteTyp_2.FormattingEnabled = true;
            this._EFTRteTyp_2.HasChangeHistory = false;
            this._EFTRteTyp_2.HasSecurity = false;
            this._EFTRteTyp_2.Location = new System.Drawing.Point(444, 51);
            this._EFTRteTyp_2.Name = "_EFTRteTyp_2";
            this._EFTRteTyp_2.Size = new System.Drawing.Size(164, 23);
            this._EFTRteTyp_2.TabIndex = 92;
            this._EFTRteTyp_2.Tag = "ND";
            this._EFTRteTyp_2.SelectedIndexChanged += new System.EventHandler(this.EFTRateType_SelectedIndexChanged);
            this._EFTRteTyp_2.Click += new System.EventHandler(this.EFTRateType_Click);
            this._EFTRteTyp_2.Enter += new System.EventHandler(this.EFTRateType_Enter);
            this._EFTRteTyp_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTRateType_KeyDown);
            this._EFTRteTyp_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTRateType_KeyPress);
            // 
            // _EFTRteTyp_1
            // 
            this._EFTRteTyp_1.BackColor = System.Drawing.SystemColors.Window;
            this._EFTRteTyp_1.DataChanged = false;
            this._EFTRteTyp_1.DataField = "employ.rtetyp";
            this._EFTRteTyp_1.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTRteTyp_1.DropDownStyleIsDropDown = false;
            this._EFTRteTyp_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTRteTyp_1.FormattingEnabled = true;
            this._EFTRteTyp_1.HasChangeHistory = false;
            this._EFTRteTyp_1.HasSecurity = false;
            this._EFTRteTyp_1.Location = new System.Drawing.Point(444, 24);
            this._EFTRteTyp_1.Name = "_EFTRteTyp_1";
            this._EFTRteTyp_1.Size = new System.Drawing.Size(164, 23);
            this._EFTRteTyp_1.TabIndex = 86;
            this._EFTRteTyp_1.Tag = "ND";
            this._EFTRteTyp_1.SelectedIndexChanged += new System.EventHandler(this.EFTRateType_SelectedIndexChanged);
            this._EFTRteTyp_1.Click += new System.EventHandler(this.EFTRateType_Click);
            this._EFTRteTyp_1.Enter += new System.EventHandler(this.EFTRateType_Enter);
            this._EFTRteTyp_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTRateType_KeyDown);
            this._EFTRteTyp_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTRateType_KeyPress);
            // 
            // _EFTStatus_4
            // 
            this._EFTStatus_4.BackColor = System.Drawing.SystemColors.Window;
            this._EFTStatus_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._EFTStatus_4.DataChanged = false;
            this._EFTStatus_4.DataField = "employ.eftst4";
            this._EFTStatus_4.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTStatus_4.DropDownStyleIsDropDown = false;
            this._EFTStatus_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTStatus_4.HasChangeHistory = false;
            this._EFTStatus_4.HasSecurity = false;
            this._EFTStatus_4.Location = new System.Drawing.Point(7, 105);
            this._EFTStatus_4.Name = "_EFTStatus_4";
            this._EFTStatus_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._EFTStatus_4.Size = new System.Drawing.Size(100, 23);
            this._EFTStatus_4.TabIndex = 100;
            this._EFTStatus_4.Tag = "ND";
            this._EFTStatus_4.SelectedIndexChanged += new System.EventHandler(this.EFTStatus_SelectedIndexChanged);
            this._EFTStatus_4.Click += new System.EventHandler(this.EFTStatus_Click);
            this._EFTStatus_4.Enter += new System.EventHandler(this.EFTStatus_Enter);
            this._EFTStatus_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTStatus_KeyDown);
            this._EFTStatus_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTStatus_KeyPress);
            // 
            // _EFTStatus_3
            // 
            this._EFTStatus_3.BackColor = System.Drawing.SystemColors.Window;
            this._EFTStatus_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._EFTStatus_3.DataChanged = false;
            this._EFTStatus_3.DataField = "employ.eftst3";
            this._EFTStatus_3.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTStatus_3.DropDownStyleIsDropDown = false;
            this._EFTStatus_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTStatus_3.HasChangeHistory = false;
            this._EFTStatus_3.HasSecurity = false;
            this._EFTStatus_3.Location = new System.Drawing.Point(7, 78);
            this._EFTStatus_3.Name = "_EFTStatus_3";
            this._EFTStatus_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._EFTStatus_3.Size = new System.Drawing.Size(100, 23);
            this._EFTStatus_3.TabIndex = 94;
            this._EFTStatus_3.Tag = "ND";
            this._EFTStatus_3.SelectedIndexChanged += new System.EventHandler(this.EFTStatus_SelectedIndexChanged);
            this._EFTStatus_3.Click += new System.EventHandler(this.EFTStatus_Click);
            this._EFTStatus_3.Enter += new System.EventHandler(this.EFTStatus_Enter);
            this._EFTStatus_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTStatus_KeyDown);
            this._EFTStatus_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTStatus_KeyPress);
            // 
            // _EFTStatus_2
            // 
            this._EFTStatus_2.BackColor = System.Drawing.SystemColors.Window;
            this._EFTStatus_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._EFTStatus_2.DataChanged = false;
            this._EFTStatus_2.DataField = "employ.eftst2";
            this._EFTStatus_2.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTStatus_2.DropDownStyleIsDropDown = false;
            this._EFTStatus_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTStatus_2.HasChangeHistory = false;
            this._EFTStatus_2.HasSecurity = false;
            this._EFTStatus_2.Location = new System.Drawing.Point(7, 51);
            this._EFTStatus_2.Name = "_EFTStatus_2";
            this._EFTStatus_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._EFTStatus_2.Size = new System.Drawing.Size(100, 23);
            this._EFTStatus_2.TabIndex = 88;
            this._EFTStatus_2.Tag = "ND";
            this._EFTStatus_2.SelectedIndexChanged += new System.EventHandler(this.EFTStatus_SelectedIndexChanged);
            this._EFTStatus_2.Click += new System.EventHandler(this.EFTStatus_Click);
            this._EFTStatus_2.Enter += new System.EventHandler(this.EFTStatus_Enter);
            this._EFTStatus_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTStatus_KeyDown);
            this._EFTStatus_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTStatus_KeyPress);
            // 
            // _EFTStatus_1
            // 
            this._EFTStatus_1.BackColor = System.Drawing.SystemColors.Window;
            this._EFTStatus_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._EFTStatus_1.DataChanged = false;
            this._EFTStatus_1.DataField = "employ.eftsts";
            this._EFTStatus_1.DropDownStyle = ComboBoxStyle.DropDownList;
            this._EFTStatus_1.DropDownStyleIsDropDown = false;
            this._EFTStatus_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._EFTStatus_1.HasChangeHistory = false;
            this._EFTStatus_1.HasSecurity = false;
            this._EFTStatus_1.Location = new System.Drawing.Point(7, 24);
            this._EFTStatus_1.Name = "_EFTStatus_1";
            this._EFTStatus_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._EFTStatus_1.Size = new System.Drawing.Size(100, 23);
            this._EFTStatus_1.TabIndex = 82;
            this._EFTStatus_1.Tag = "ND";
            this._EFTStatus_1.SelectedIndexChanged += new System.EventHandler(this.EFTStatus_SelectedIndexChanged);
            this._EFTStatus_1.Click += new System.EventHandler(this.EFTStatus_Click);
            this._EFTStatus_1.Enter += new System.EventHandler(this.EFTStatus_Enter);
            this._EFTStatus_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EFTStatus_KeyDown);
            this._EFTStatus_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EFTStatus_KeyPress);
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.SystemColors.Control;
            this.label14.Cursor = System.Windows.Forms.Cursors.Default;
            this.label14.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label14.Location = new System.Drawing.Point(4, 5);
            this.label14.Name = "label14";
            this.label14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label14.Size = new System.Drawing.Size(80, 15);
            this.label14.TabIndex = 140;
            this.label14.Text = "Status";
            // 
            // _Text1_81
            // 
            this._Text1_81.AcceptsReturn = true;
            this._Text1_81.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_81.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_81.DataChanged = true;
            this._Text1_81.DataField = "employ.dp4amt";
            this._Text1_81.Enabled = false;
            this._Text1_81.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_81.HasChangeHistory = false;
            this._Text1_81.HasSecurity = false;
            this._Text1_81.HideCaret = false;
            this._Text1_81.IsGridTextBox = false;
            this._Text1_81.KillF7Default = false;
            this._Text1_81.Location = new System.Drawing.Point(613, 105);
            this._Text1_81.MaxLength = 0;
            this._Text1_81.Name = "_Text1_81";
            this._Text1_81.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_81.SelectTextOnEnter = true;
            this._Text1_81.Size = new System.Drawing.Size(100, 23);
            this._Text1_81.SuppressMessages = false;
            this._Text1_81.SuppressSelectOnFocus = false;
            this._Text1_81.TabIndex = 105;
            this._Text1_81.Tag = "ND";
            this._Text1_81.Text = "4th Amount";
            this._Text1_81.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_81.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_81.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_81.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_81.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_81.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_81.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_80
            // 
            this._Text1_80.AcceptsReturn = true;
            this._Text1_80.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_80.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_80.DataChanged = true;
            this._Text1_80.DataField = "employ.dp3amt";
            this._Text1_80.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_80.HasChangeHistory = false;
            this._Text1_80.HasSecurity = false;
            this._Text1_80.HideCaret = false;
            this._Text1_80.IsGridTextBox = false;
            this._Text1_80.KillF7Default = false;
            this._Text1_80.Location = new System.Drawing.Point(613, 78);
            this._Text1_80.MaxLength = 0;
            this._Text1_80.Name = "_Text1_80";
            this._Text1_80.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_80.SelectTextOnEnter = true;
            this._Text1_80.Size = new System.Drawing.Size(100, 23);
            this._Text1_80.SuppressMessages = false;
            this._Text1_80.SuppressSelectOnFocus = false;
            this._Text1_80.TabIndex = 99;
            this._Text1_80.Tag = "ND";
            this._Text1_80.Text = "3rd Amount";
            this._Text1_80.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_80.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_80.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_80.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_80.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_80.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_80.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_79
            // 
            this._Text1_79.AcceptsReturn = true;
            this._Text1_79.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_79.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_79.DataChanged = true;
            this._Text1_79.DataField = "employ.dp2amt";
            this._Text1_79.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_79.HasChangeHistory = false;
            this._Text1_79.HasSecurity = false;
            this._Text1_79.HideCaret = false;
            this._Text1_79.IsGridTextBox = false;
            this._Text1_79.KillF7Default = false;
            this._Text1_79.Location = new System.Drawing.Point(613, 51);
            this._Text1_79.MaxLength = 0;
            this._Text1_79.Name = "_Text1_79";
            this._Text1_79.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_79.SelectTextOnEnter = true;
            this._Text1_79.Size = new System.Drawing.Size(100, 23);
            this._Text1_79.SuppressMessages = false;
            this._Text1_79.SuppressSelectOnFocus = false;
            this._Text1_79.TabIndex = 93;
            this._Text1_79.Tag = "ND";
            this._Text1_79.Text = "2nd Amount";
            this._Text1_79.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_79.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_79.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_79.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_79.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_79.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_79.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_78
            // 
            this._Text1_78.AcceptsReturn = true;
            this._Text1_78.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_78.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_78.DataChanged = true;
            this._Text1_78.DataField = "employ.depamt";
            this._Text1_78.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_78.HasChangeHistory = false;
            this._Text1_78.HasSecurity = false;
            this._Text1_78.HideCaret = false;
            this._Text1_78.IsGridTextBox = false;
            this._Text1_78.KillF7Default = false;
            this._Text1_78.Location = new System.Drawing.Point(613, 24);
            this._Text1_78.MaxLength = 0;
            this._Text1_78.Name = "_Text1_78";
            this._Text1_78.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_78.SelectTextOnEnter = true;
            this._Text1_78.Size = new System.Drawing.Size(100, 23);
            this._Text1_78.SuppressMessages = false;
            this._Text1_78.SuppressSelectOnFocus = false;
            this._Text1_78.TabIndex = 87;
            this._Text1_78.Tag = "ND";
            this._Text1_78.Text = "1st Amount";
            this._Text1_78.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_78.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_78.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_78.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_78.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_78.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_78.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // label10
            // 
            this.label10.BackColor = System.Drawing.SystemColors.Control;
            this.label10.Cursor = System.Windows.Forms.Cursors.Default;
            this.label10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label10.Location = new System.Drawing.Point(440, 5);
            this.label10.Name = "label10";
            this.label10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label10.Size = new System.Drawing.Size(153, 15);
            this.label10.TabIndex = 135;
            this.label10.Text = "Rate Type";
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.SystemColors.Control;
            this.label13.Cursor = System.Windows.Forms.Cursors.Default;
            this.label13.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label13.Location = new System.Drawing.Point(625, 5);
            this.label13.Name = "label13";
            this.label13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label13.Size = new System.Drawing.Size(91, 15);
            this.label13.TabIndex = 134;
            this.label13.Text = "Amount/Rate";
            this.label13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_69
            // 
            this._Text1_69.AcceptsReturn = true;
            this._Text1_69.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_69.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_69.DataChanged = true;
            this._Text1_69.DataField = "employ.eftid4";
            this._Text1_69.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_69.HasChangeHistory = false;
            this._Text1_69.HasSecurity = false;
            this._Text1_69.HideCaret = false;
            this._Text1_69.IsGridTextBox = false;
            this._Text1_69.KillF7Default = false;
            this._Text1_69.Location = new System.Drawing.Point(111, 105);
            this._Text1_69.MaxLength = 0;
            this._Text1_69.Name = "_Text1_69";
            this._Text1_69.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_69.SelectTextOnEnter = true;
            this._Text1_69.Size = new System.Drawing.Size(100, 23);
            this._Text1_69.SuppressMessages = false;
            this._Text1_69.SuppressSelectOnFocus = false;
            this._Text1_69.TabIndex = 101;
            this._Text1_69.Tag = "ND";
            this._Text1_69.Text = "4th IID";
            this._Text1_69.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_69.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_69.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_69.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_69.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_68
            // 
            this._Text1_68.AcceptsReturn = true;
            this._Text1_68.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_68.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_68.DataChanged = true;
            this._Text1_68.DataField = "employ.eftid3";
            this._Text1_68.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_68.HasChangeHistory = false;
            this._Text1_68.HasSecurity = false;
            this._Text1_68.HideCaret = false;
            this._Text1_68.IsGridTextBox = false;
            this._Text1_68.KillF7Default = false;
            this._Text1_68.Location = new System.Drawing.Point(111, 78);
            this._Text1_68.MaxLength = 0;
            this._Text1_68.Name = "_Text1_68";
            this._Text1_68.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_68.SelectTextOnEnter = true;
            this._Text1_68.Size = new System.Drawing.Size(100, 23);
            this._Text1_68.SuppressMessages = false;
            this._Text1_68.SuppressSelectOnFocus = false;
            this._Text1_68.TabIndex = 95;
            this._Text1_68.Tag = "ND";
            this._Text1_68.Text = "3rd IID";
            this._Text1_68.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_68.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_68.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_68.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_68.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_67
            // 
            this._Text1_67.AcceptsReturn = true;
            this._Text1_67.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_67.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_67.DataChanged = true;
            this._Text1_67.DataField = "employ.eftid2";
            this._Text1_67.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_67.HasChangeHistory = false;
            this._Text1_67.HasSecurity = false;
            this._Text1_67.HideCaret = false;
            this._Text1_67.IsGridTextBox = false;
            this._Text1_67.KillF7Default = false;
            this._Text1_67.Location = new System.Drawing.Point(111, 51);
            this._Text1_67.MaxLength = 0;
            this._Text1_67.Name = "_Text1_67";
            this._Text1_67.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_67.SelectTextOnEnter = true;
            this._Text1_67.Size = new System.Drawing.Size(100, 23);
            this._Text1_67.SuppressMessages = false;
            this._Text1_67.SuppressSelectOnFocus = false;
            this._Text1_67.TabIndex = 89;
            this._Text1_67.Tag = "ND";
            this._Text1_67.Text = "2nd IID";
            this._Text1_67.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_67.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_67.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_67.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_67.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_66
            // 
            this._Text1_66.AcceptsReturn = true;
            this._Text1_66.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_66.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_66.DataChanged = true;
            this._Text1_66.DataField = "employ.eftiid";
            this._Text1_66.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_66.HasChangeHistory = false;
            this._Text1_66.HasSecurity = false;
            this._Text1_66.HideCaret = false;
            this._Text1_66.IsGridTextBox = false;
            this._Text1_66.KillF7Default = false;
            this._Text1_66.Location = new System.Drawing.Point(111, 24);
            this._Text1_66.MaxLength = 0;
            this._Text1_66.Name = "_Text1_66";
            this._Text1_66.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_66.SelectTextOnEnter = true;
            this._Text1_66.Size = new System.Drawing.Size(100, 23);
            this._Text1_66.SuppressMessages = false;
            this._Text1_66.SuppressSelectOnFocus = false;
            this._Text1_66.TabIndex = 83;
            this._Text1_66.Tag = "ND";
            this._Text1_66.Text = "1st IID";
            this._Text1_66.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_66.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_66.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_66.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_66.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_77
            // 
            this._Text1_77.AcceptsReturn = true;
            this._Text1_77.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_77.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_77.DataChanged = true;
            this._Text1_77.DataField = "employ.eftac4";
            this._Text1_77.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_77.HasChangeHistory = false;
            this._Text1_77.HasSecurity = false;
            this._Text1_77.HideCaret = false;
            this._Text1_77.IsGridTextBox = false;
            this._Text1_77.KillF7Default = false;
            this._Text1_77.Location = new System.Drawing.Point(319, 105);
            this._Text1_77.MaxLength = 0;
            this._Text1_77.Name = "_Text1_77";
            this._Text1_77.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_77.SelectTextOnEnter = true;
            this._Text1_77.Size = new System.Drawing.Size(120, 23);
            this._Text1_77.SuppressMessages = false;
            this._Text1_77.SuppressSelectOnFocus = false;
            this._Text1_77.TabIndex = 103;
            this._Text1_77.Tag = "ND";
            this._Text1_77.Text = "4th Account Number";
            this._Text1_77.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_77.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_77.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_77.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_77.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_76
            // 
            this._Text1_76.AcceptsReturn = true;
            this._Text1_76.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_76.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_76.DataChanged = true;
            this._Text1_76.DataField = "employ.eftac3";
            this._Text1_76.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_76.HasChangeHistory = false;
            this._Text1_76.HasSecurity = false;
            this._Text1_76.HideCaret = false;
            this._Text1_76.IsGridTextBox = false;
            this._Text1_76.KillF7Default = false;
            this._Text1_76.Location = new System.Drawing.Point(319, 78);
            this._Text1_76.MaxLength = 0;
            this._Text1_76.Name = "_Text1_76";
            this._Text1_76.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_76.SelectTextOnEnter = true;
            this._Text1_76.Size = new System.Drawing.Size(120, 23);
            this._Text1_76.SuppressMessages = false;
            this._Text1_76.SuppressSelectOnFocus = false;
            this._Text1_76.TabIndex = 97;
            this._Text1_76.Tag = "ND";
            this._Text1_76.Text = "3rd Account Number";
            this._Text1_76.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_76.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_76.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_76.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_76.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_75
            // 
            this._Text1_75.AcceptsReturn = true;
            this._Text1_75.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_75.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_75.DataChanged = true;
            this._Text1_75.DataField = "employ.eftac2";
            this._Text1_75.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_75.HasChangeHistory = false;
            this._Text1_75.HasSecurity = false;
            this._Text1_75.HideCaret = false;
            this._Text1_75.IsGridTextBox = false;
            this._Text1_75.KillF7Default = false;
            this._Text1_75.Location = new System.Drawing.Point(319, 51);
            this._Text1_75.MaxLength = 0;
            this._Text1_75.Name = "_Text1_75";
            this._Text1_75.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_75.SelectTextOnEnter = true;
            this._Text1_75.Size = new System.Drawing.Size(120, 23);
            this._Text1_75.SuppressMessages = false;
            this._Text1_75.SuppressSelectOnFocus = false;
            this._Text1_75.TabIndex = 91;
            this._Text1_75.Tag = "ND";
            this._Text1_75.Text = "2nd Account Number";
            this._Text1_75.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_75.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_75.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_75.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_75.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_74
            // 
            this._Text1_74.AcceptsReturn = true;
            this._Text1_74.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_74.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_74.DataChanged = true;
            this._Text1_74.DataField = "employ.eftact";
            this._Text1_74.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_74.HasChangeHistory = false;
            this._Text1_74.HasSecurity = false;
            this._Text1_74.HideCaret = false;
            this._Text1_74.IsGridTextBox = false;
            this._Text1_74.KillF7Default = false;
            this._Text1_74.Location = new System.Drawing.Point(319, 24);
            this._Text1_74.MaxLength = 0;
            this._Text1_74.Name = "_Text1_74";
            this._Text1_74.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_74.SelectTextOnEnter = true;
            this._Text1_74.Size = new System.Drawing.Size(120, 23);
            this._Text1_74.SuppressMessages = false;
            this._Text1_74.SuppressSelectOnFocus = false;
            this._Text1_74.TabIndex = 85;
            this._Text1_74.Tag = "ND";
            this._Text1_74.Text = "1st Account Number";
            this._Text1_74.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_74.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_74.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_74.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_74.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_73
            // 
            this._Text1_73.AcceptsReturn = true;
            this._Text1_73.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_73.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_73.DataChanged = true;
            this._Text1_73.DataField = "employ.eftrt4";
            this._Text1_73.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_73.HasChangeHistory = false;
            this._Text1_73.HasSecurity = false;
            this._Text1_73.HideCaret = false;
            this._Text1_73.IsGridTextBox = false;
            this._Text1_73.KillF7Default = false;
            this._Text1_73.Location = new System.Drawing.Point(215, 105);
            this._Text1_73.MaxLength = 0;
            this._Text1_73.Name = "_Text1_73";
            this._Text1_73.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_73.SelectTextOnEnter = true;
            this._Text1_73.Size = new System.Drawing.Size(100, 23);
            this._Text1_73.SuppressMessages = false;
            this._Text1_73.SuppressSelectOnFocus = false;
            this._Text1_73.TabIndex = 102;
            this._Text1_73.Tag = "ND";
            this._Text1_73.Text = "4th R/T Number";
            this._Text1_73.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_73.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_73.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_73.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_73.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_72
            // 
            this._Text1_72.AcceptsReturn = true;
            this._Text1_72.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_72.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_72.DataChanged = true;
            this._Text1_72.DataField = "employ.eftrt3";
            this._Text1_72.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_72.HasChangeHistory = false;
            this._Text1_72.HasSecurity = false;
            this._Text1_72.HideCaret = false;
            this._Text1_72.IsGridTextBox = false;
            this._Text1_72.KillF7Default = false;
            this._Text1_72.Location = new System.Drawing.Point(215, 78);
            this._Text1_72.MaxLength = 0;
            this._Text1_72.Name = "_Text1_72";
            this._Text1_72.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_72.SelectTextOnEnter = true;
            this._Text1_72.Size = new System.Drawing.Size(100, 23);
            this._Text1_72.SuppressMessages = false;
            this._Text1_72.SuppressSelectOnFocus = false;
            this._Text1_72.TabIndex = 96;
            this._Text1_72.Tag = "ND";
            this._Text1_72.Text = "3rd R/T Number";
            this._Text1_72.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_72.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_72.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_72.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_72.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_71
            // 
            this._Text1_71.AcceptsReturn = true;
            this._Text1_71.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_71.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_71.DataChanged = true;
            this._Text1_71.DataField = "employ.eftrt2";
            this._Text1_71.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_71.HasChangeHistory = false;
            this._Text1_71.HasSecurity = false;
            this._Text1_71.HideCaret = false;
            this._Text1_71.IsGridTextBox = false;
            this._Text1_71.KillF7Default = false;
            this._Text1_71.Location = new System.Drawing.Point(215, 51);
            this._Text1_71.MaxLength = 0;
            this._Text1_71.Name = "_Text1_71";
            this._Text1_71.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_71.SelectTextOnEnter = true;
            this._Text1_71.Size = new System.Drawing.Size(100, 23);
            this._Text1_71.SuppressMessages = false;
            this._Text1_71.SuppressSelectOnFocus = false;
            this._Text1_71.TabIndex = 90;
            this._Text1_71.Tag = "ND";
            this._Text1_71.Text = "2nd R/T Number";
            this._Text1_71.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_71.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_71.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_71.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_71.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_70
            // 
            this._Text1_70.AcceptsReturn = true;
            this._Text1_70.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_70.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_70.DataChanged = true;
            this._Text1_70.DataField = "employ.eftrtn";
            this._Text1_70.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_70.HasChangeHistory = false;
            this._Text1_70.HasSecurity = false;
            this._Text1_70.HideCaret = false;
            this._Text1_70.IsGridTextBox = false;
            this._Text1_70.KillF7Default = false;
            this._Text1_70.Location = new System.Drawing.Point(215, 24);
            this._Text1_70.MaxLength = 0;
            this._Text1_70.Name = "_Text1_70";
            this._Text1_70.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_70.SelectTextOnEnter = true;
            this._Text1_70.Size = new System.Drawing.Size(100, 23);
            this._Text1_70.SuppressMessages = false;
            this._Text1_70.SuppressSelectOnFocus = false;
            this._Text1_70.TabIndex = 84;
            this._Text1_70.Tag = "ND";
            this._Text1_70.Text = "1st R/T Number";
            this._Text1_70.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_70.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_70.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_70.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_70.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.SystemColors.Control;
            this.label8.Cursor = System.Windows.Forms.Cursors.Default;
            this.label8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label8.Location = new System.Drawing.Point(108, 5);
            this.label8.Name = "label8";
            this.label8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label8.Size = new System.Drawing.Size(108, 15);
            this.label8.TabIndex = 121;
            this.label8.Text = "Institution ID#";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.SystemColors.Control;
            this.label11.Cursor = System.Windows.Forms.Cursors.Default;
            this.label11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label11.Location = new System.Drawing.Point(212, 5);
            this.label11.Name = "label11";
            this.label11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label11.Size = new System.Drawing.Size(98, 15);
            this.label11.TabIndex = 115;
            this.label11.Text = "Routing#";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.SystemColors.Control;
            this.label12.Cursor = System.Windows.Forms.Cursors.Default;
            this.label12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label12.Location = new System.Drawing.Point(316, 5);
            this.label12.Name = "label12";
            this.label12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label12.Size = new System.Drawing.Size(112, 15);
            this.label12.TabIndex = 114;
            this.label12.Text = "Account#";
            // 
            // _SSTab1_TabPage4
            // 
            this._SSTab1_TabPage4.BackColor = System.Drawing.Color.Transparent;
            this._SSTab1_TabPage4.Controls.Add(this.panel1);
            this._SSTab1_TabPage4.Location = new System.Drawing.Point(4, 26);
            this._SSTab1_TabPage4.Margin = new Padding(0);
            this._SSTab1_TabPage4.Name = "_SSTab1_TabPage4";
            this._SSTab1_TabPage4.Size = new System.Drawing.Size(752, 387);
            this._SSTab1_TabPage4.TabIndex = 2;
            this._SSTab1_TabPage4.Tag = "mscfld.521tp4";
            this._SSTab1_TabPage4.Text = "Calculations";
            this._SSTab1_TabPage4.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this._Btn_Gtx_1);
            this.panel1.Controls.Add(this.Text2);
            this.panel1.Controls.Add(this.Grid1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 387);
            this.panel1.TabIndex = 130;
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = BorderStyle.None;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(122, 84);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 131;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
            this.Grid1.BorderStyle = BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 0;
            this.Grid1.CellBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.White;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 28;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = true;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 10);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = true;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(752, 370);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 130;
            this.Grid1.Tag = "";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
        }
    }
}
