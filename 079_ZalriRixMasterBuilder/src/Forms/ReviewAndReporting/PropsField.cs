/*
 * A property dialog for one report field object, held in PageObject. The constructor builds the
 * controls, then PopulateLocal copies the object's values into them. Change handlers on the
 * controls write each edit straight back to PageObject. Colors come from a picker dialog, and font
 * settings come back through events from the PropertyFonts control. The Load handler lays out
 * every control relative to the font panel and Frame3, then sizes the form to fit. Hint text comes
 * from each control's Tag and is shown through SetPrompt.
 */
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.IUserOutput;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.ReportManager;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
    public class PropsField : PropertyBase
    {
        /// <summary>
        /// Set to true only while PopulateLocal fills the controls. Only txtCharacters_TextChanged
        /// checks it, so the "Auto (n)" text written during population is never measured as a
        /// character count.
        /// </summary>
        private bool isPopulating;

        private IContainer components;
        private Label lblAlign;
        private Label lblText_Type;

        private VbxComboBox cmbAlign;
        public VbxCheckBox chk_NoTotal;
        public VbxCheckBox chk_NoPrint;

        private Label _Label1_3;
        private Label _Label1_4;
        public VbxCheckBox chkPrintZero;
        private VbxComboBox cmbFormat;
        private Label lblDisplayBackcolor;
        private Label lblDisplayForecolor;
        private Label lblBackColor;
        private Button btnForeColor;
        private Button btnBackColor;
        private Label lblForeColor;
        private PropertyTextbox txtCharacters;
        private PropertyFonts propertyFonts1;
        private Label lblTableName;
        private Label label2;
        private Label lblFieldName;
        private Label label4;
        private Label lblText;
        private Label lblDefWidth;
        private Label label3;

        /// <summary>
        /// Holds the display label's color from just before the picker opened. The color button
        /// handlers compare against it so PageObject is only written when the color actually
        /// changed.
        /// </summary>
        private Color _originalColor = Color.Empty;

        /// <summary>
        /// InitializeComponent must come first so the controls exist. PopulateLocal reads
        /// PageObject and fills those controls, so it runs after both InitializeComponent and
        /// Populate.
        /// </summary>
        public PropsField(ZalriRix.ReportManager.PageObject pageObject, string parentName, int rowTop)
        {
            InitializeComponent();
            Populate(pageObject, parentName, rowTop);
            PopulateLocal();
        }

        private void PopulateLocal()
        {
            isPopulating = true;

            // fldPrp is filled only when PageObject.Text has a dot at index 6, i.e. a
            // six-character table name, a dot, then a field name. Otherwise it stays default and
            // its FldLen is 0. Text shorter than seven characters makes Substring throw
            // ArgumentOutOfRangeException.
            MiddleMan.FldPrp fldPrp = default(MiddleMan.FldPrp);
            if (PageObject.Text.Substring(6, 1) == ".")
            {
                MiddleMan.Dbs_Get_Prp(PageObject.Text, ref fldPrp);
                // The "Do not total" option is hidden only for table-qualified fields.
                chk_NoTotal.Visible = false;
            }

            // SetCharacters chooses between an explicit character count and an "Auto" display
            // based on the database field length.
            SetCharacters(PageObject.CharLength, fldPrp.FldLen);
            lblDefWidth.Text = PageObject.DefaultWidth.ToString();
            // The split is positional and happens whether or not a dot was found. For
            // "ABCDEF.Amount", table is "ABCDEF" and field is "Amount".
            lblTableName.Text = PageObject.Text.Substring(0, 6);
            lblFieldName.Text = PageObject.Text.Substring(7);
            lblText.Text = PageObject.DisplayText;
            SetAlignment(PageObject.Alignment);
            SetFormat(PageObject.Format);

            propertyFonts1.LoadFonts(PageObject);
            lblDisplayForecolor.BackColor = PageObject.ForeColor;
            lblDisplayBackcolor.BackColor = PageObject.BackColor;
            chk_NoPrint.Checked = PageObject.NoPrint;
            chk_NoTotal.Checked = PageObject.Nototal;
            chkPrintZero.Checked = PageObject.PrintZero;

            isPopulating = false;
        }

        /// <summary>
        /// Relies on cmbAlign's item order, Left then Right. Any alignment other than Left shows as
        /// Right.
        /// </summary>
        private void SetAlignment(PageObject.eAlignment alignment)
        {
            if (alignment == PageObject.eAlignment.Left)
            {
                cmbAlign.SelectedIndex = 0;
            }
            else
            {
                cmbAlign.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// A null or empty format selects index 0, "Auto". Otherwise pipes become commas before
        /// matching the fixed list, so "###|###|##0.00" selects "###,###,##0.00".
        /// </summary>
        private void SetFormat(string format)
        {
            if (string.IsNullOrEmpty(format))
            {
                cmbFormat.SelectedIndex = 0;
            }
            else
            {
                cmbFormat.SetSelectionToFixedText(format.Replace("|", ","), true);
            }
        }

        /// <summary>
        /// A positive count is shown as is. Otherwise the field length is shown inside "Auto", e.g.
        /// 0 and 12 give "Auto (12)". When both are zero or less it shows "Auto ()".
        /// </summary>
        private void SetCharacters(int characters, int fieldLength)
        {
            if (characters > 0)
            {
                txtCharacters.Text = characters.ToString();
            }
            else if (fieldLength > 0)
            {
                txtCharacters.Text = "Auto (" + fieldLength.ToString() + ")";
            }
            else
            {
                txtCharacters.Text = "Auto ()";
            }
        }

        private void OnTextEnter(object sender, EventArgs e)
        {
            OnPropertyTextEnter(sender, e);
        }

        /// <summary>
        /// Empty text or "0" resets CharLength to 0, meaning automatic width, without going through
        /// the base leave handling.
        /// </summary>
        private void OnTextLeave(object sender, EventArgs e)
        {
            if (txtCharacters.Text.Length == 0
                || txtCharacters.Text == "0")
            {
                PageObject.CharLength = 0;
            }
            else
            {
                OnPropertyTextLeave(sender, e);
            }
        }

        /// <summary>
        /// The prompt comes from the control's Tag. Every control wired to this handler has a
        /// non-empty Tag set in InitializeComponent. A null Tag would throw on ToString.
        /// </summary>
        private void OnNonTextControlEnter(object sender, EventArgs e)
        {
            SetPrompt((sender as Control).Tag.ToString());
        }

        /// <summary>
        /// Compares the displayed text, not the index, so anything but "Left" stores Right.
        /// </summary>
        private void cmbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbAlign.Text == "Left")
            {
                PageObject.Alignment = PageObject.eAlignment.Left;
            }
            else
            {
                PageObject.Alignment = PageObject.eAlignment.Right;
            }
        }

        private void cmbFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            PageObject.Format = cmbFormat.Text;
        }

        private void chkPrintZero_CheckedChanged(object sender, EventArgs e)
        {
            PageObject.PrintZero = chkPrintZero.Checked;
        }

        private void chk_NoPrint_CheckedChanged(object sender, EventArgs e)
        {
            PageObject.NoPrint = chk_NoPrint.Checked;
        }

        private void chk_NoTotal_CheckedChanged(object sender, EventArgs e)
        {
            PageObject.Nototal = chk_NoTotal.Checked;
        }

        /// <summary>
        /// If the dialog was cancelled, the label keeps its color, it matches _originalColor, and
        /// nothing is written.
        /// </summary>
        private void btnForeColor_Click(object sender, EventArgs e)
        {
            SelectObjectColor(lblDisplayForecolor);
            if (lblDisplayForecolor.BackColor != _originalColor)
            {
                PageObject.ForeColor = lblDisplayForecolor.BackColor;
            }
        }

        private void btnBackColor_Click(object sender, EventArgs e)
        {
            SelectObjectColor(lblDisplayBackcolor);
            if (lblDisplayBackcolor.BackColor != _originalColor)
            {
                PageObject.BackColor = lblDisplayBackcolor.BackColor;
            }
        }

        /// <summary>
        /// Lets the user pick a color and shows it on the given display label.
        /// </summary>
        /// <param name="displayColorLabel">Reference to the display color label.</param>
        private void SelectObjectColor(Label displayColorLabel)
        {
            // Saved before the dialog so the caller can tell whether the label changed.
            _originalColor = displayColorLabel.BackColor;
            using (ColorPickerDialog colorPicker = new ColorPickerDialog())
            {
                colorPicker.SelectedColor = displayColorLabel.BackColor;
                colorPicker.ShowDialog(this);
                // Only OK updates the label. Any other result leaves it as it was.
                if (colorPicker.DialogResult == DialogResult.OK)
                {
                    displayColorLabel.BackColor = colorPicker.SelectedColor;
                }
            }
        }

        /// <summary>
        /// Overrides the designer positions at runtime. vertMargin is the font frame's distance
        /// from the form's left edge and serves as the margin throughout. Rows sit at top plus
        /// multiples of totalHeight, the combo height plus 4. With a 23-pixel combo that is 27 per
        /// row, filled in both the left and right columns.
        /// </summary>
        private void PropsField_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            int vertMargin = propertyFonts1.Left + propertyFonts1.frameFont.Left;

            propertyFonts1.SendToBack();

            // Frame3 sits one extra margin to the right of the font frame and matches its top and
            // height.
            Frame3.Left = (vertMargin * 2) + propertyFonts1.frameFont.Width;
            Frame3.Top = propertyFonts1.Top + propertyFonts1.frameFont.Top;
            Frame3.Height = propertyFonts1.frameFont.Height;

            int top = Frame3.Top + Frame3.Height + vertMargin;
            int totalHeight = cmbFormat.Height + 4;

            lblDefWidth.Top = top;
            // The left column's value labels are right-aligned to the font frame's right edge.
            // Each caption sits 3 pixels to the left of its value and 4 pixels lower.
            lblDefWidth.Left = propertyFonts1.Left + propertyFonts1.frameFont.Left + propertyFonts1.frameFont.Width - lblDefWidth.Width;
            lblDefWidth.Height = txtCharacters.Height;
            label3.Top = lblDefWidth.Top + 4;
            label3.Left = lblDefWidth.Left - label3.Width - 3;
            lblText.Top = top + totalHeight + vertMargin;
            lblText.Left = lblDefWidth.Right - lblText.Width;
            lblText.Height = txtCharacters.Height;
            lblText_Type.Top = lblText.Top + 4;
            lblText_Type.Left = lblText.Left - lblText_Type.Width - 3;
            lblTableName.Top = top + (totalHeight * 2) + vertMargin;
            lblTableName.Left = lblText.Left;
            lblTableName.Height = lblText.Height;
            label2.Top = lblTableName.Top + 4;
            label2.Left = lblTableName.Left - label2.Width - 3;
            lblFieldName.Top = top + (totalHeight * 3) + vertMargin;
            lblFieldName.Left = lblText.Left;
            lblFieldName.Height = lblText.Height;
            label4.Top = lblFieldName.Top + 4;
            label4.Left = lblFieldName.Left - label4.Width - 3;

            // The right column is flush with Frame3's right edge. The color swatches and buttons
            // share the top row, with the back color button right-aligned to cmbFormat.
            cmbFormat.Left = Frame3.Right - cmbFormat.Width;
            lblDisplayForecolor.Top = top;
            lblDisplayForecolor.Left = cmbFormat.Left;
            lblDisplayForecolor.Height = txtCharacters.Height;
            lblDisplayForecolor.Width = lblDisplayForecolor.Height;
            lblForeColor.Top = top + 3;
            lblForeColor.Left = lblDisplayForecolor.Left - lblForeColor.Width - 3;
            btnForeColor.Top = top;
            btnForeColor.Left = lblDisplayForecolor.Right;
            btnForeColor.Height = lblDisplayForecolor.Height;
            btnBackColor.Top = top;
            btnBackColor.Left = cmbFormat.Right - btnBackColor.Width;
            btnBackColor.Height = btnForeColor.Height;
            lblDisplayBackcolor.Top = top;
            lblDisplayBackcolor.Height = lblDisplayForecolor.Height;
            lblDisplayBackcolor.Width = lblDisplayForecolor.Width;
            lblDisplayBackcolor.Left = btnBackColor.Left - lblDisplayBackcolor.Width;
            lblBackColor.Top = top + 3;
            lblBackColor.Left = lblDisplayBackcolor.Left - lblBackColor.Width - 3;

            cmbFormat.Top = top + totalHeight + vertMargin;
            cmbFormat.Width = Frame3.Right - cmbFormat.Left;
            _Label1_4.Top = cmbFormat.Top + 4;
            _Label1_4.Left = cmbFormat.Left - _Label1_4.Width - 3;
            cmbAlign.Top = top + (totalHeight * 2) + vertMargin;
            cmbAlign.Left = cmbFormat.Left;
            cmbAlign.Width = cmbFormat.Width;
            lblAlign.Top = cmbAlign.Top + 4;
            lblAlign.Left = cmbAlign.Left - lblAlign.Width - 3;
            txtCharacters.Top = top + (totalHeight * 3) + vertMargin;
            txtCharacters.Left = cmbFormat.Left;
            txtCharacters.Width = cmbFormat.Width;
            _Label1_3.Top = txtCharacters.Top + 3;
            _Label1_3.Left = txtCharacters.Left - _Label1_3.Width - 3;

            // The three check boxes stack below the characters row, 2 pixels apart, indented by
            // two margins.
            chk_NoPrint.Top = txtCharacters.Top + txtCharacters.Height + vertMargin;
            chk_NoPrint.Left = vertMargin * 2;
            chkPrintZero.Top = chk_NoPrint.Top + chk_NoPrint.Height + 2;
            chkPrintZero.Left = vertMargin * 2;
            chk_NoTotal.Top = chkPrintZero.Top + chkPrintZero.Height + 2;
            chk_NoTotal.Left = vertMargin * 2;

            // Cancel is right-aligned to Frame3 with OK 4 pixels to its left. Anchor is set to Top
            // and Left so the resize below does not move them.
            btnCancel.Top = chk_NoTotal.Top + chk_NoTotal.Height + vertMargin;
            btnCancel.Left = Frame3.Left + Frame3.Width - btnCancel.Width;
            btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnOK.Top = btnCancel.Top;
            btnOK.Left = btnCancel.Left - btnOK.Width - 4;
            btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            // Width minus ClientRectangle.Width is the non-client border size, so the client area
            // ends one margin past the content. The height also adds the status bar.
            Width = Width - ClientRectangle.Width + Frame3.Left + Frame3.Width + vertMargin;
            Height = Height - ClientRectangle.Height + btnCancel.Top + btnCancel.Height + vertMargin + StatusBar1.Height;
        }

        /// <summary>
        /// Copies each font property onto PageObject, builds a matching Font from them, then
        /// re-measures the text width with the new font.
        /// </summary>
        private void propertyFonts1_FontChanged(ZalriRix.MasterBuilder.CodePort.Controls.FontChangedEventArgs e)
        {
            PageObject.FontName = e.FontProperties.Name;
            PageObject.FontSize = e.FontProperties.Size;
            PageObject.IsBold = e.FontProperties.IsBold;
            PageObject.IsItalic = e.FontProperties.IsItalic;
            PageObject.IsUnderline = e.FontProperties.IsUnderline;
            PageObject.Font = new Font(e.FontProperties.Name, e.FontProperties.Size, POConvert.ToFontStyle(e.FontProperties.IsItalic, e.FontProperties.IsBold, e.FontProperties.IsUnderline));
            SetTextWidth(lblText.Text);
        }

        private void propertyFonts1_FontPromptChanged(FontPromptChangedEventArgs e)
        {
            SetPrompt(e.PromptText);
        }

        /// <summary>
        /// Empty text or "0" restores DefinedWidth. Any other text, including user-typed digits,
        /// goes to the base MeasureCharLength.
        /// </summary>
        private void txtCharacters_TextChanged(object sender, EventArgs e)
        {
            if (isPopulating)
            {
                return;
            }

            if (txtCharacters.Text.Length == 0
                || txtCharacters.Text == "0")
            {
                PageObject.Width = PageObject.DefinedWidth;
            }
            else
            {
                MeasureCharLength(txtCharacters.Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls, fills the combo lists and wires every handler. SetAlignment and
        /// SetFormat depend on index 0 being "Left" and "Auto". The Tag strings feed
        /// OnNonTextControlEnter. btnOK, btnCancel and Frame3 are inherited and only repositioned
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(PropsField));
            lblAlign = new Label();
            lblText_Type = new Label();
            cmbAlign = new VbxComboBox();
            chk_NoTotal = new VbxCheckBox();
            chk_NoPrint = new VbxCheckBox();
            _Label1_3 = new Label();
            _Label1_4 = new Label();
            chkPrintZero = new VbxCheckBox();
            cmbFormat = new VbxComboBox();
            lblDisplayBackcolor = new Label();
            lblDisplayForecolor = new Label();
            lblBackColor = new Label();
            lblForeColor = new Label();
            txtCharacters = new PropertyTextbox(components);
            btnForeColor = new Button();
            btnBackColor = new Button();
            propertyFonts1 = new PropertyFonts();
            lblTableName = new Label();
            label2 = new Label();
            lblFieldName = new Label();
            label4 = new Label();
            lblText = new Label();
            lblDefWidth = new Label();
            label3 = new Label();
            SuspendLayout();

            btnCancel.Location = new Point(453, 386);
            btnCancel.TabIndex = 24;
            btnOK.Location = new Point(369, 386);
            btnOK.TabIndex = 23;
            Frame3.Location = new Point(282, 12);
            Frame3.TabIndex = 7;
            lblAlign.BackColor = SystemColors.Control;
            lblAlign.Cursor = Cursors.Default;
            lblAlign.ForeColor = SystemColors.WindowText;
            lblAlign.Location = new Point(282, 240);
            lblAlign.Name = "lblAlign";
            lblAlign.RightToLeft = RightToLeft.No;
            lblAlign.Size = new Size(85, 18);
            lblAlign.TabIndex = 16;
            lblAlign.Text = "Alignment";
            lblAlign.TextAlign = ContentAlignment.TopRight;
            lblText_Type.BackColor = SystemColors.Control;
            lblText_Type.Cursor = Cursors.Default;
            lblText_Type.ForeColor = SystemColors.WindowText;
            lblText_Type.Location = new Point(12, 216);
            lblText_Type.Name = "lblText_Type";
            lblText_Type.RightToLeft = RightToLeft.No;
            lblText_Type.Size = new Size(87, 18);
            lblText_Type.TabIndex = 1;
            lblText_Type.Text = "Text";
            lblText_Type.TextAlign = ContentAlignment.TopRight;
            cmbAlign.BackColor = SystemColors.Window;
            cmbAlign.Cursor = Cursors.Default;
            cmbAlign.DataChanged = false;
            cmbAlign.DataField = "";
            cmbAlign.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAlign.ForeColor = SystemColors.WindowText;
            cmbAlign.HasChangeHistory = false;
            cmbAlign.Items.AddRange(new object[] { "Left", "Right" });
            cmbAlign.Location = new Point(369, 238);
            cmbAlign.Name = "cmbAlign";
            cmbAlign.RightToLeft = RightToLeft.No;
            cmbAlign.Size = new Size(164, 23);
            cmbAlign.TabIndex = 17;
            cmbAlign.Tag = "Set field to right or left justification";
            cmbAlign.SelectedIndexChanged += new EventHandler(cmbAlign_SelectedIndexChanged);
            cmbAlign.Enter += new EventHandler(OnNonTextControlEnter);

            chk_NoTotal.AutoSize = true;
            chk_NoTotal.BackColor = SystemColors.Control;
            chk_NoTotal.Cursor = Cursors.Default;
            chk_NoTotal.DataChanged = false;
            chk_NoTotal.DataField = "";
            chk_NoTotal.ForeColor = SystemColors.WindowText;
            chk_NoTotal.HasChangeHistory = false;
            chk_NoTotal.Location = new Point(32, 357);
            chk_NoTotal.Name = "chk_NoTotal";
            chk_NoTotal.RightToLeft = RightToLeft.No;
            chk_NoTotal.Size = new Size(140, 19);
            chk_NoTotal.TabIndex = 22;
            chk_NoTotal.Tag = "";
            chk_NoTotal.Text = "Do not total this field.";
            chk_NoTotal.UseVisualStyleBackColor = false;
            chk_NoTotal.CheckedChanged += new EventHandler(chk_NoTotal_CheckedChanged);
            chk_NoPrint.AutoSize = true;
            chk_NoPrint.BackColor = SystemColors.Control;
            chk_NoPrint.Cursor = Cursors.Default;
            chk_NoPrint.DataChanged = false;
            chk_NoPrint.DataField = "";
            chk_NoPrint.ForeColor = SystemColors.WindowText;
            chk_NoPrint.HasChangeHistory = false;
            chk_NoPrint.Location = new Point(32, 309);
            chk_NoPrint.Name = "chk_NoPrint";
            chk_NoPrint.RightToLeft = RightToLeft.No;
            chk_NoPrint.Size = new Size(360, 19);
            chk_NoPrint.TabIndex = 20;
            chk_NoPrint.Tag = "";
            chk_NoPrint.Text = "Do not print line if the value returned for this field is zero/blank.";
            chk_NoPrint.UseVisualStyleBackColor = false;
            chk_NoPrint.CheckedChanged += new EventHandler(chk_NoPrint_CheckedChanged);
            _Label1_3.BackColor = SystemColors.Control;
            _Label1_3.Cursor = Cursors.Default;
            _Label1_3.ForeColor = SystemColors.WindowText;
            _Label1_3.Location = new Point(282, 267);
            _Label1_3.Name = "_Label1_3";
            _Label1_3.RightToLeft = RightToLeft.No;
            _Label1_3.Size = new Size(85, 18);
            _Label1_3.TabIndex = 18;
            _Label1_3.Text = "Characters";
            _Label1_3.TextAlign = ContentAlignment.TopRight;
            _Label1_4.BackColor = SystemColors.Control;
            _Label1_4.Cursor = Cursors.Default;
            _Label1_4.ForeColor = SystemColors.WindowText;
            _Label1_4.Location = new Point(282, 215);
            _Label1_4.Name = "_Label1_4";
            _Label1_4.RightToLeft = RightToLeft.No;
            _Label1_4.Size = new Size(85, 18);
            _Label1_4.TabIndex = 14;
            _Label1_4.Text = "Format";
            _Label1_4.TextAlign = ContentAlignment.TopRight;
            chkPrintZero.AutoSize = true;
            chkPrintZero.BackColor = SystemColors.Control;
            chkPrintZero.Cursor = Cursors.Default;
            chkPrintZero.DataChanged = false;
            chkPrintZero.DataField = "";
            chkPrintZero.ForeColor = SystemColors.WindowText;
            chkPrintZero.HasChangeHistory = false;
            chkPrintZero.Location = new Point(32, 333);
            chkPrintZero.Name = "chkPrintZero";
            chkPrintZero.RightToLeft = RightToLeft.No;
            chkPrintZero.Size = new Size(349, 19);
            chkPrintZero.TabIndex = 21;
            chkPrintZero.Tag = "";
            chkPrintZero.Text = "Print a zero if the value is zero (otherwise print a blank space).";
            chkPrintZero.UseVisualStyleBackColor = false;
            chkPrintZero.CheckedChanged += new EventHandler(chkPrintZero_CheckedChanged);
            cmbFormat.BackColor = SystemColors.Window;
            cmbFormat.Cursor = Cursors.Default;
            cmbFormat.DataChanged = false;
            cmbFormat.DataField = "";
            cmbFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbFormat.ForeColor = SystemColors.WindowText;
            cmbFormat.HasChangeHistory = false;
            cmbFormat.Items.AddRange(new object[]
            {
                "Auto",
            "###,###,##0.00",
            "$###,###,##0.00",
            "#########0.000",
            "###,###,##0.0000",
            "$###,###,##0.0000",
            "###,###,##0.000000",
            "$###,###,##0.000000",
            "###,###,###",
            "$###,###,###",
            "#########",
            "########0.00",
            "mm/dd/yy",
            "mm/dd/yyyy",
            "mmm dd, yy",
            "mmm dd, yyyy",
            "mmmm dd, yyyy",
            "ddd, mmmm dd, yyyy",
            "dddd, mmmm dd, yyyy",
            "mm-dd-yyyy"
            });
            cmbFormat.Location = new Point(369, 211);
            cmbFormat.Name = "cmbFormat";
            cmbFormat.RightToLeft = RightToLeft.No;
            cmbFormat.Size = new Size(164, 23);
            cmbFormat.TabIndex = 15;
            cmbFormat.Tag = "Set the format for the print output";
            cmbFormat.SelectedIndexChanged += new EventHandler(cmbFormat_SelectedIndexChanged);
            cmbFormat.Enter += new EventHandler(OnNonTextControlEnter);
            lblDisplayBackcolor.BorderStyle = BorderStyle.FixedSingle;
            lblDisplayBackcolor.FlatStyle = FlatStyle.Flat;
            lblDisplayBackcolor.Location = new Point(485, 170);
            lblDisplayBackcolor.Name = "lblDisplayBackcolor";
            lblDisplayBackcolor.Size = new Size(23, 23);
            lblDisplayBackcolor.TabIndex = 12;
            lblDisplayForecolor.BorderStyle = BorderStyle.FixedSingle;
            lblDisplayForecolor.FlatStyle = FlatStyle.Flat;
            lblDisplayForecolor.Location = new Point(369, 170);
            lblDisplayForecolor.Name = "lblDisplayForecolor";
            lblDisplayForecolor.Size = new Size(23, 23);
            lblDisplayForecolor.TabIndex = 9;
            lblBackColor.BackColor = SystemColors.Control;
            lblBackColor.Cursor = Cursors.Default;
            lblBackColor.ForeColor = SystemColors.WindowText;
            lblBackColor.Location = new Point(413, 174);
            lblBackColor.Name = "lblBackColor";
            lblBackColor.RightToLeft = RightToLeft.No;
            lblBackColor.Size = new Size(70, 18);
            lblBackColor.TabIndex = 11;
            lblBackColor.Text = "Backcolor";
            lblBackColor.TextAlign = ContentAlignment.TopRight;
            lblForeColor.BackColor = SystemColors.Control;
            lblForeColor.Cursor = Cursors.Default;
            lblForeColor.ForeColor = SystemColors.WindowText;
            lblForeColor.Location = new Point(285, 174);
            lblForeColor.Name = "lblForeColor";
            lblForeColor.RightToLeft = RightToLeft.No;
            lblForeColor.Size = new Size(82, 18);
            lblForeColor.TabIndex = 8;
            lblForeColor.Text = "Forecolor";
            lblForeColor.TextAlign = ContentAlignment.TopRight;
            txtCharacters.Location = new Point(369, 264);
            txtCharacters.Name = "txtCharacters";
            txtCharacters.OriginalValue = null;
            txtCharacters.PromptText = "Set the field width based on number of characters";
            txtCharacters.PropertyName = "characters";
            txtCharacters.Size = new Size(164, 23);
            txtCharacters.TabIndex = 19;
            txtCharacters.TextChanged += new EventHandler(txtCharacters_TextChanged);
            txtCharacters.Enter += new EventHandler(OnTextEnter);
            txtCharacters.Leave += new EventHandler(OnTextLeave);
            btnForeColor.BackColor = SystemColors.Control;
            btnForeColor.Cursor = Cursors.Default;
            btnForeColor.FlatAppearance.BorderColor = SystemColors.Control;
            btnForeColor.FlatAppearance.BorderSize = 0;
            btnForeColor.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            btnForeColor.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            btnForeColor.FlatStyle = FlatStyle.Flat;
            btnForeColor.ForeColor = SystemColors.ControlText;
            btnForeColor.Image = (Image)componentResourceManager.GetObject("btnForeColor.Image");
            btnForeColor.Location = new Point(393, 170);
            btnForeColor.Name = "btnForeColor";
            btnForeColor.RightToLeft = RightToLeft.No;
            btnForeColor.Size = new Size(20, 23);
            btnForeColor.TabIndex = 10;
            btnForeColor.Tag = "Select the forecolor for the object";
            btnForeColor.UseVisualStyleBackColor = false;
            btnForeColor.Click += new EventHandler(btnForeColor_Click);
            btnForeColor.Enter += new EventHandler(OnNonTextControlEnter);
            btnBackColor.BackColor = SystemColors.Control;
            btnBackColor.Cursor = Cursors.Default;
            btnBackColor.FlatAppearance.BorderColor = SystemColors.Control;
            btnBackColor.FlatAppearance.BorderSize = 0;
            btnBackColor.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            btnBackColor.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            btnBackColor.FlatStyle = FlatStyle.Flat;
            btnBackColor.ForeColor = SystemColors.ControlText;
            btnBackColor.Image = (Image)componentResourceManager.GetObject("btnBackColor.Image");
            btnBackColor.Location = new Point(509, 170);
            btnBackColor.Name = "btnBackColor";
            btnBackColor.RightToLeft = RightToLeft.No;
            btnBackColor.Size = new Size(20, 23);
            btnBackColor.TabIndex = 13;
            btnBackColor.Tag = "Select the backcolor for the object";
            btnBackColor.UseVisualStyleBackColor = false;
            btnBackColor.Click += new EventHandler(btnBackColor_Click);
            btnBackColor.Enter += new EventHandler(OnNonTextControlEnter);
            propertyFonts1.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            propertyFonts1.Location = new Point(17, 12);
            propertyFonts1.Name = "propertyFonts1";
            propertyFonts1.Size = new Size(254, 152);
            propertyFonts1.TabIndex = 25;
            propertyFonts1.FontChanged += new FontChangedEventHandler(propertyFonts1_FontChanged);
            propertyFonts1.FontPromptChanged += new FontPromptChangedEventHandler(propertyFonts1_FontPromptChanged);
            lblTableName.BorderStyle = BorderStyle.FixedSingle;
            lblTableName.FlatStyle = FlatStyle.Flat;
            lblTableName.Location = new Point(101, 238);
            lblTableName.Name = "lblTableName";
            lblTableName.Size = new Size(164, 23);
            lblTableName.TabIndex = 4;
            lblTableName.TextAlign = ContentAlignment.MiddleLeft;
            label2.BackColor = SystemColors.Control;
            label2.Cursor = Cursors.Default;
            label2.ForeColor = SystemColors.WindowText;
            label2.Location = new Point(14, 241);
            label2.Name = "label2";
            label2.RightToLeft = RightToLeft.No;
            label2.Size = new Size(85, 18);
            label2.TabIndex = 3;
            label2.Text = "Table Name";
            label2.TextAlign = ContentAlignment.TopRight;
            lblFieldName.BorderStyle = BorderStyle.FixedSingle;
            lblFieldName.FlatStyle = FlatStyle.Flat;
            lblFieldName.Location = new Point(101, 264);
            lblFieldName.Name = "lblFieldName";
            lblFieldName.Size = new Size(164, 23);
            lblFieldName.TabIndex = 6;
            lblFieldName.TextAlign = ContentAlignment.MiddleLeft;
            label4.BackColor = SystemColors.Control;
            label4.Cursor = Cursors.Default;
            label4.ForeColor = SystemColors.WindowText;
            label4.Location = new Point(13, 268);
            label4.Name = "label4";
            label4.RightToLeft = RightToLeft.No;
            label4.Size = new Size(86, 18);
            label4.TabIndex = 5;
            label4.Text = "Field Name";
            label4.TextAlign = ContentAlignment.TopRight;
            lblText.BorderStyle = BorderStyle.FixedSingle;
            lblText.FlatStyle = FlatStyle.Flat;
            lblText.Location = new Point(101, 211);
            lblText.Name = "lblText";
            lblText.Size = new Size(164, 23);
            lblText.TabIndex = 2;
            lblText.TextAlign = ContentAlignment.MiddleLeft;
            lblDefWidth.BorderStyle = BorderStyle.FixedSingle;
            lblDefWidth.FlatStyle = FlatStyle.Flat;
            lblDefWidth.Location = new Point(236, 170);
            lblDefWidth.Name = "lblDefWidth";
            lblDefWidth.Size = new Size(29, 23);
            lblDefWidth.TabIndex = 0;
            lblDefWidth.TextAlign = ContentAlignment.MiddleCenter;
            label3.BackColor = SystemColors.Control;
            label3.Cursor = Cursors.Default;
            label3.ForeColor = SystemColors.WindowText;
            label3.Location = new Point(85, 174);
            label3.Name = "label3";
            label3.RightToLeft = RightToLeft.No;
            label3.Size = new Size(149, 18);
            label3.TabIndex = 0;
            label3.Text = "Defined field width";
            label3.TextAlign = ContentAlignment.TopRight;

            AutoScaleDimensions = new SizeF(7f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(549, 445);
            Controls.Add(lblDefWidth);
            Controls.Add(label3);
            Controls.Add(lblText);
            Controls.Add(propertyFonts1);
            Controls.Add(lblFieldName);
            Controls.Add(label4);
            Controls.Add(lblTableName);
            Controls.Add(label2);
            Controls.Add(txtCharacters);
            Controls.Add(lblDisplayBackcolor);
            Controls.Add(lblDisplayForecolor);
            Controls.Add(btnForeColor);
            Controls.Add(btnBackColor);
            Controls.Add(lblForeColor);
            Controls.Add(_Label1_3);
            Controls.Add(_Label1_4);
            Controls.Add(chkPrintZero);
            Controls.Add(cmbFormat);
            Controls.Add(chk_NoTotal);
            Controls.Add(chk_NoPrint);
            Controls.Add(lblAlign);
            Controls.Add(lblText_Type);
            Controls.Add(cmbAlign);
            Controls.Add(lblBackColor);
            Icon = Resources.ProductIcon;
            Name = "PropsField";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Object Properties";
            Load += new EventHandler(PropsField_Load);
            Controls.SetChildIndex(lblBackColor, 0);
            Controls.SetChildIndex(btnOK, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(Frame3, 0);
            Controls.SetChildIndex(cmbAlign, 0);
            Controls.SetChildIndex(lblText_Type, 0);
            Controls.SetChildIndex(lblAlign, 0);
            Controls.SetChildIndex(chk_NoPrint, 0);
            Controls.SetChildIndex(chk_NoTotal, 0);
            Controls.SetChildIndex(cmbFormat, 0);
            Controls.SetChildIndex(chkPrintZero, 0);
            Controls.SetChildIndex(_Label1_4, 0);
            Controls.SetChildIndex(_Label1_3, 0);
            Controls.SetChildIndex(lblForeColor, 0);
            Controls.SetChildIndex(btnBackColor, 0);
            Controls.SetChildIndex(btnForeColor, 0);
            Controls.SetChildIndex(lblDisplayForecolor, 0);
            Controls.SetChildIndex(lblDisplayBackcolor, 0);
            Controls.SetChildIndex(txtCharacters, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(lblTableName, 0);
            Controls.SetChildIndex(label4, 0);
            Controls.SetChildIndex(lblFieldName, 0);
            Controls.SetChildIndex(propertyFonts1, 0);
            Controls.SetChildIndex(lblText, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(lblDefWidth, 0);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
