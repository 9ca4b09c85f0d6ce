/*
 * Modal dialog for overriding the GST, PST and HST rates of one province. On load it opens a
 * database connection, shows the province's description and its current stored rates as labels,
 * and pre-fills the override boxes from GstTaxRate, PstTaxRate and HstTaxRate, so the caller sets
 * ProvinceCode and those properties before showing it. Leaving a box checks and reformats its
 * entry. Apply parses the boxes back into the properties and closes with OK; Cancel closes without
 * touching them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common;

public class OverrideCanadaTaxRates : VbxForm
{
    private IContainer components;

    private Label label1;

    private Label label2;

    private Label label3;

    private VbxTextBox txtPstRate;

    private VbxTextBox txtGstRate;

    private VbxTextBox txtHstRate;

    private Button btnApplyRates;

    private Button btnCancel;

    private Label label4;

    private Label lblCurrentPstRate;

    private Label lblCurrentGstRate;

    private Label lblCurrentHstRate;

    private Label label5;

    private Label lblInstruction;

    private Label label6;

    private Label lblProvinceName;

    private string formBasicCaption = string.Empty;

    public string ProvinceCode { get; set; }

    public decimal GstTaxRate { get; set; }

    public decimal PstTaxRate { get; set; }

    public decimal HstTaxRate { get; set; }

    private void OverrideCanadaTaxRates_Load(object sender, EventArgs e)
    {
        using Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
        decimal gstTaxRate = 0m;
        decimal pstTaxRate = 0m;
        decimal hstTaxRate = 0m;
        bool canApplyHstRate = false;
        // The designer caption is saved here so the Shown handler can build the window title from
        // it.
        formBasicCaption = Text;
        FormManager.Frm_Frm_Lod_Lite(this, false, false);
        label1.Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
        label2.Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
        label3.Font = new Font(Font.FontFamily, Font.Size, FontStyle.Bold);
        // ProvinceCode must be non-null; its upper-cased form is the lookup key for both the
        // province code and the rates below.
        int primaryTaxCodeForProvince = CanadaSalesTax.GetPrimaryTaxCodeForProvince(connection, ProvinceCode.ToUpper());
        // The province's primary tax code is the recnum key into ca_tax, whose dscrpt column
        // becomes the displayed province name.
        string field = MiddleMan.GetField(connection, "ca_tax", "dscrpt", primaryTaxCodeForProvince.ToString(), "recnum");
        lblProvinceName.Text = field + ".";
        // Overlaps label6 by 4 pixels so "Sales tax rates for" and the name read as one line.
        lblProvinceName.Left = label6.Right - 4;
        // Widens and recentres the instruction box when the name overruns it, e.g. name right 300
        // gives width 300-30+2=272 and left 291/2-272/2=145-136=9.
        if (lblProvinceName.Right > lblInstruction.Right + 2)
        {
            lblInstruction.Width = lblProvinceName.Right - lblInstruction.Left + 2;
            lblInstruction.Left = ClientRectangle.Width / 2 - lblInstruction.Width / 2;
        }
        CanadaSalesTax.GetCanadaSalesTaxRates(connection, ProvinceCode.ToUpper(), out gstTaxRate, out pstTaxRate, out hstTaxRate, out canApplyHstRate);
        lblCurrentGstRate.Text = MBString.Str_Fmt_Num(gstTaxRate, 4);
        lblCurrentPstRate.Text = MBString.Str_Fmt_Num(pstTaxRate, 4);
        lblCurrentHstRate.Text = MBString.Str_Fmt_Num(hstTaxRate, 4);
        // Override boxes show the caller's property values, not the stored rates.
        txtGstRate.Text = MBString.Str_Fmt_Num(GstTaxRate, 4);
        txtPstRate.Text = MBString.Str_Fmt_Num(PstTaxRate, 4);
        txtHstRate.Text = MBString.Str_Fmt_Num(HstTaxRate, 4);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // The designer also binds this button as CancelButton, so Esc closes the same way.
        base.DialogResult = DialogResult.Cancel;
    }

    private void btnApplyRates_Click(object sender, EventArgs e)
    {
        // Properties change only on Apply, so a cancelled dialog leaves the caller's values as
        // they were.
        GstTaxRate = MBString.Str_Num_Val(txtGstRate.Text);
        PstTaxRate = MBString.Str_Num_Val(txtPstRate.Text);
        HstTaxRate = MBString.Str_Num_Val(txtHstRate.Text);
        base.DialogResult = DialogResult.OK;
    }

    private void textBox_Leave(object sender, EventArgs e)
    {
        TextBox textBox = (TextBox)sender;
        string text = textBox.Text.Trim();
        // Blank text skips validation and stays blank.
        decimal num = MBString.Str_Num_Val(text);
        if (text.Length > 0)
        {
            // An out-of-range entry keeps its text and takes focus back to the box.
            if (num < 0m || num > 100m)
            {
                MBMessageBox.mbMsgBox("Rate cannot be less than zero or greater than 100.");
                FormManager.Frm_Set_Fcs(textBox);
                return;
            }
            text = num.ToString().Trim();
            // Zero clears the box; positive values get four decimals, e.g. "7.5" becomes "7.5000".
            if (num > 0m)
            {
                text = num.ToString("###0.0000").Trim();
            }
            else
            {
                text = string.Empty;
            }
        }
        // Text is assigned only when the cleaned value differs.
        if (((TextBox)sender).Text != text)
        {
            ((TextBox)sender).Text = text;
        }
    }

    private void OverrideCanadaTaxRates_Shown(object sender, EventArgs e)
    {
        // Rebuilds the title from the saved caption and the form's width and control-box settings.
        Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
    }

    public OverrideCanadaTaxRates()
    {
        InitializeComponent();
    }

    [System.Diagnostics.DebuggerNonUserCode]
    protected override void Dispose(bool Disposing)
    {
        if (Disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(Disposing);
    }

    private void InitializeComponent()
    {
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.label3 = new System.Windows.Forms.Label();
        this.txtPstRate = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this.txtGstRate = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this.txtHstRate = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this.btnApplyRates = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.label4 = new System.Windows.Forms.Label();
        this.lblCurrentPstRate = new System.Windows.Forms.Label();
        this.lblCurrentGstRate = new System.Windows.Forms.Label();
        this.lblCurrentHstRate = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.lblInstruction = new System.Windows.Forms.Label();
        this.label6 = new System.Windows.Forms.Label();
        this.lblProvinceName = new System.Windows.Forms.Label();

        // Form
        this.SuspendLayout();

        // label1
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
        this.label1.Location = new System.Drawing.Point(35, 177);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(60, 15);
        this.label1.TabIndex = 0;
        this.label1.Text = "PST Rate:";

        // label2
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
        this.label2.Location = new System.Drawing.Point(34, 150);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(62, 15);
        this.label2.TabIndex = 1;
        this.label2.Text = "GST Rate:";

        // label3
        this.label3.AutoSize = true;
        this.label3.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
        this.label3.Location = new System.Drawing.Point(33, 204);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(62, 15);
        this.label3.TabIndex = 2;
        this.label3.Text = "HST Rate:";

        // txtPstRate
        this.txtPstRate.BackColor = System.Drawing.SystemColors.Window;
        this.txtPstRate.DataChanged = true;
        this.txtPstRate.DataField = "";
        this.txtPstRate.HasChangeHistory = false;
        this.txtPstRate.HideCaret = false;
        this.txtPstRate.IsGridTextBox = false;
        this.txtPstRate.KillF7Default = false;
        this.txtPstRate.Location = new System.Drawing.Point(178, 174);
        this.txtPstRate.Name = "txtPstRate";
        this.txtPstRate.SelectTextOnEnter = true;
        this.txtPstRate.Size = new System.Drawing.Size(77, 23);
        this.txtPstRate.SuppressMessages = false;
        this.txtPstRate.SuppressSelectOnFocus = false;
        this.txtPstRate.TabIndex = 4;
        this.txtPstRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.txtPstRate.UnderlineColor = System.Drawing.Color.Red;
        this.txtPstRate.Leave += new System.EventHandler(this.textBox_Leave);

        // txtGstRate
        this.txtGstRate.BackColor = System.Drawing.SystemColors.Window;
        this.txtGstRate.DataChanged = true;
        this.txtGstRate.DataField = "";
        this.txtGstRate.HasChangeHistory = false;
        this.txtGstRate.HideCaret = false;
        this.txtGstRate.IsGridTextBox = false;
        this.txtGstRate.KillF7Default = false;
        this.txtGstRate.Location = new System.Drawing.Point(178, 147);
        this.txtGstRate.Name = "txtGstRate";
        this.txtGstRate.SelectTextOnEnter = true;
        this.txtGstRate.Size = new System.Drawing.Size(77, 23);
        this.txtGstRate.SuppressMessages = false;
        this.txtGstRate.SuppressSelectOnFocus = false;
        this.txtGstRate.TabIndex = 3;
        this.txtGstRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.txtGstRate.UnderlineColor = System.Drawing.Color.Red;
        this.txtGstRate.Leave += new System.EventHandler(this.textBox_Leave);

        // txtHstRate
        this.txtHstRate.BackColor = System.Drawing.SystemColors.Window;
        this.txtHstRate.DataChanged = true;
        this.txtHstRate.DataField = "";
        this.txtHstRate.HasChangeHistory = false;
        this.txtHstRate.HideCaret = false;
        this.txtHstRate.IsGridTextBox = false;
        this.txtHstRate.KillF7Default = false;
        this.txtHstRate.Location = new System.Drawing.Point(178, 201);
        this.txtHstRate.Name = "txtHstRate";
        this.txtHstRate.SelectTextOnEnter = true;
        this.txtHstRate.Size = new System.Drawing.Size(77, 23);
        this.txtHstRate.SuppressMessages = false;
        this.txtHstRate.SuppressSelectOnFocus = false;
        this.txtHstRate.TabIndex = 5;
        this.txtHstRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this.txtHstRate.UnderlineColor = System.Drawing.Color.Red;
        this.txtHstRate.Leave += new System.EventHandler(this.textBox_Leave);

        // btnApplyRates
        this.btnApplyRates.Location = new System.Drawing.Point(105, 256);
        this.btnApplyRates.Name = "btnApplyRates";
        this.btnApplyRates.Size = new System.Drawing.Size(90, 25);
        this.btnApplyRates.TabIndex = 6;
        this.btnApplyRates.Text = "Apply Rates";
        this.btnApplyRates.UseVisualStyleBackColor = true;
        this.btnApplyRates.Click += new System.EventHandler(this.btnApplyRates_Click);

        // btnCancel
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(199, 256);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(80, 25);
        this.btnCancel.TabIndex = 7;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

        // label4
        this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
        this.label4.Location = new System.Drawing.Point(97, 126);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(65, 18);
        this.label4.TabIndex = 8;
        this.label4.Text = "Current:";
        this.label4.TextAlign = System.Drawing.ContentAlignment.BottomRight;

        // lblCurrentPstRate
        this.lblCurrentPstRate.ForeColor = System.Drawing.SystemColors.WindowText;
        this.lblCurrentPstRate.Location = new System.Drawing.Point(112, 177);
        this.lblCurrentPstRate.Name = "lblCurrentPstRate";
        this.lblCurrentPstRate.Size = new System.Drawing.Size(50, 18);
        this.lblCurrentPstRate.TabIndex = 9;
        this.lblCurrentPstRate.Text = "pstRate";
        this.lblCurrentPstRate.TextAlign = System.Drawing.ContentAlignment.TopRight;

        // lblCurrentGstRate
        this.lblCurrentGstRate.ForeColor = System.Drawing.SystemColors.WindowText;
        this.lblCurrentGstRate.Location = new System.Drawing.Point(112, 150);
        this.lblCurrentGstRate.Name = "lblCurrentGstRate";
        this.lblCurrentGstRate.Size = new System.Drawing.Size(50, 18);
        this.lblCurrentGstRate.TabIndex = 10;
        this.lblCurrentGstRate.Text = "gstRate";
        this.lblCurrentGstRate.TextAlign = System.Drawing.ContentAlignment.TopRight;

        // lblCurrentHstRate
        this.lblCurrentHstRate.ForeColor = System.Drawing.SystemColors.WindowText;
        this.lblCurrentHstRate.Location = new System.Drawing.Point(112, 204);
        this.lblCurrentHstRate.Name = "lblCurrentHstRate";
        this.lblCurrentHstRate.Size = new System.Drawing.Size(50, 18);
        this.lblCurrentHstRate.TabIndex = 11;
        this.lblCurrentHstRate.Text = "hstRate";
        this.lblCurrentHstRate.TextAlign = System.Drawing.ContentAlignment.TopRight;

        // label5
        this.label5.ForeColor = System.Drawing.SystemColors.WindowText;
        this.label5.Location = new System.Drawing.Point(183, 126);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(74, 18);
        this.label5.TabIndex = 12;
        this.label5.Text = "Override:";
        this.label5.TextAlign = System.Drawing.ContentAlignment.BottomRight;

        // lblInstruction
        this.lblInstruction.AutoSize = true;
        this.lblInstruction.BackColor = System.Drawing.Color.LemonChiffon;
        this.lblInstruction.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.lblInstruction.ForeColor = System.Drawing.Color.Black;
        this.lblInstruction.Location = new System.Drawing.Point(30, 26);
        this.lblInstruction.Margin = new System.Windows.Forms.Padding(0);
        this.lblInstruction.Name = "lblInstruction";
        this.lblInstruction.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
        this.lblInstruction.Size = new System.Drawing.Size(231, 85);
        this.lblInstruction.TabIndex = 13;
        this.lblInstruction.Text = "\r\n\r\nEnter the tax rates you\'d like to use for \r\nthe current record in the Override fiel" +
    "ds.\r\n(Current rates are shown for reference.)";

        // label6
        this.label6.AutoSize = true;
        this.label6.BackColor = System.Drawing.Color.LemonChiffon;
        this.label6.ForeColor = System.Drawing.Color.Black;
        this.label6.Location = new System.Drawing.Point(32, 28);
        this.label6.Margin = new System.Windows.Forms.Padding(0);
        this.label6.Name = "label6";
        this.label6.Padding = new System.Windows.Forms.Padding(6, 4, 0, 0);
        this.label6.Size = new System.Drawing.Size(103, 19);
        this.label6.TabIndex = 14;
        this.label6.Text = "Sales tax rates for";

        // lblProvinceName
        this.lblProvinceName.AutoSize = true;
        this.lblProvinceName.BackColor = System.Drawing.Color.LemonChiffon;
        this.lblProvinceName.ForeColor = System.Drawing.Color.Black;
        this.lblProvinceName.Location = new System.Drawing.Point(144, 28);
        this.lblProvinceName.Margin = new System.Windows.Forms.Padding(0);
        this.lblProvinceName.Name = "lblProvinceName";
        this.lblProvinceName.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
        this.lblProvinceName.Size = new System.Drawing.Size(94, 19);
        this.lblProvinceName.TabIndex = 15;
        this.lblProvinceName.Text = "{province name}";

        // Form main
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(291, 293);
        this.Controls.Add(this.lblProvinceName);
        this.Controls.Add(this.label6);
        this.Controls.Add(this.lblInstruction);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.lblCurrentHstRate);
        this.Controls.Add(this.lblCurrentGstRate);
        this.Controls.Add(this.lblCurrentPstRate);
        this.Controls.Add(this.label4);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnApplyRates);
        this.Controls.Add(this.txtHstRate);
        this.Controls.Add(this.txtGstRate);
        this.Controls.Add(this.txtPstRate);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OverrideCanadaTaxRates";
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Override Sales Tax Rates";
        this.Load += new System.EventHandler(this.OverrideCanadaTaxRates_Load);
        this.Shown += new System.EventHandler(this.OverrideCanadaTaxRates_Shown);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
