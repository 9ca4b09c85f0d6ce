/*
 * Shows and edits the display and print settings of one PageObject in a properties dialog built on
 * PropertyBase. The constructor builds the controls, hands the object to the base class, then
 * fills the controls from PageObject. Most event handlers then write each edit straight back to
 * PageObject, so there is no separate apply step in this class. The Load handler places every
 * control relative to the font panel's inner frame and sizes the form to fit. The isPopulating
 * flag stops the character-count handler from acting while the controls are being filled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DateUtilities;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.ReviewAndReporting
{
	public partial class PropsCalc : PropertyBase
	{
		#region Class Members
		private bool isPopulating;
        private Color _originalColor = Color.Empty;
        #endregion

        #region Constructor

        public PropsCalc(PageObject pageObject, string parentName, int rowTop,
                          string name, string description, string expression)
		{
			// Controls and their event handlers must exist before the populate calls below set
			// values on them.
			InitializeComponent();

            // The base call comes first because PopulateLocal reads PageObject, which the base
            // class exposes.
            Populate(pageObject, parentName, rowTop);   // Base class

            PopulateLocal(name, description, expression);
        }

        /// <summary>
        /// Goes and loads the appropriate controls with their controls and values from the data.
        /// </summary>
        void PopulateLocal(string name, string description, string expression)
        {
            // Only txtCharacters_TextChanged checks this flag. The align, format, print-zero and
            // no-print handlers can still run while values are set below, and they write those
            // same control values back to PageObject.
            isPopulating = true;

            lblName.Text = name;
            lblDescription.Text = description;
            lblExpression.Text = expression;

            SetAlignment(PageObject.Alignment);

            // The list must be filled before SetFormat, because SetFormat picks an entry from it
            // by index or by text.
            PopulateFormatCombo();
            SetFormat(PageObject.Format);

            propertyFonts1.LoadFonts(PageObject);

            // Display colors
            lblDisplayForecolor.BackColor = PageObject.ForeColor;
            lblDisplayBackcolor.BackColor = PageObject.BackColor;

            // Set print options
            chk_NoPrint.Checked = PageObject.NoPrint;
            // The no-total state comes from the object's text, not from a stored flag.
            SetNoTotalCheckedValue(PageObject);
            chkPrintZero.Checked = PageObject.PrintZero;

            // Set characters
            txtCharacters.Text = PageObject.CharLength.ToString();

            isPopulating = false;
        }

        /// <summary>
        /// Checks the object's text for a marker. A 13-character text whose seventh character
        /// (index 6) is a backtick ticks the box; any other text clears it. The box is then always
        /// disabled and has no handler, so it only shows this state and never writes to PageObject.
        /// </summary>
        private void SetNoTotalCheckedValue(PageObject po)
        {
            if (po.Text.Length == 13 && po.Text[6].ToString() == "`")
            {
                chk_NoTotal.Checked = true;
            }
            else
            {
                chk_NoTotal.Checked = false;
            }
            chk_NoTotal.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Lays out the controls in runtime pixels. Positions set in the designer are replaced
        /// here.
        /// </summary>
        private void PropsCalc_Load(object sender, EventArgs e)
        {
            UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false, false);

            // The gap from the form edge to the inner font frame is reused as the spacing
            // everywhere. If propertyFonts1.Left is 17 and frameFont.Left is 3, border is 20.
            int border = propertyFonts1.Left + propertyFonts1.frameFont.Left;
            propertyFonts1.SendToBack();

            // Frame3 sits to the right of the font frame, with a matching gap, and takes the
            // frame's top and height.
            Frame3.Left = border * 2 + propertyFonts1.frameFont.Width;
            Frame3.Top = propertyFonts1.Top + propertyFonts1.frameFont.Top;
            Frame3.Height = propertyFonts1.frameFont.Height;

            // This is the top of the color row, just below Frame3.
            int twips = Frame3.Top + Frame3.Height + border;
            // Rows are one combo height plus 4 apart. With a 23-pixel combo each row is 27 lower:
            // format at twips+27+border, align at +54, characters at +81.
            int rowHeight = cmbFormat.Height + 4;

            // Right-aligns the format combo with Frame3 so the color row can line up under its
            // left edge. Its width is set again further down.
            cmbFormat.Left = Frame3.Right - cmbFormat.Width;

            lblDisplayForecolor.Top = twips;
            lblDisplayForecolor.Left = cmbFormat.Left;
            lblDisplayForecolor.Height = txtCharacters.Height;
            lblDisplayForecolor.Width = lblDisplayForecolor.Height;

            label1.Top = twips + 3;
            label1.Left = lblDisplayForecolor.Left - label1.Width - 3;

            btnForeColor.Top = twips;
            btnForeColor.Left = lblDisplayForecolor.Right;
            btnForeColor.Height = lblDisplayForecolor.Height;

            btnBackColor.Top = twips;
            btnBackColor.Left = cmbFormat.Right - btnBackColor.Width;
            btnBackColor.Height = btnForeColor.Height;

            lblDisplayBackcolor.Top = twips;
            lblDisplayBackcolor.Height = lblDisplayForecolor.Height;
            lblDisplayBackcolor.Width = lblDisplayForecolor.Width;
            lblDisplayBackcolor.Left = btnBackColor.Left - lblDisplayBackcolor.Width;

            lblBackColor.Top = twips + 3;
            lblBackColor.Left = lblDisplayBackcolor.Left - lblBackColor.Width - 3;

            cmbFormat.Top = twips + rowHeight + border;
            cmbFormat.Width = Frame3.Right - cmbFormat.Left;
            _Label1_4.Top = cmbFormat.Top + 4;
            _Label1_4.Left = cmbFormat.Left - _Label1_4.Width - 3;

            cmbAlign.Top = twips + rowHeight * 2 + border;
            cmbAlign.Left = cmbFormat.Left;
            cmbAlign.Width = cmbFormat.Width;
            lblAlign.Top = cmbAlign.Top + 4;
            lblAlign.Left = cmbAlign.Left - lblAlign.Width - 3;

            txtCharacters.Top = twips + rowHeight * 3 + border;
            txtCharacters.Left = cmbFormat.Left;
            txtCharacters.Width = cmbFormat.Width;
            _Label1_3.Top = txtCharacters.Top + 3;
            _Label1_3.Left = txtCharacters.Left - _Label1_3.Width - 3;

            // Name and Description
            lblName.Top = cmbFormat.Top;
            // Right-aligns the name label with the right edge of the font frame, so name and
            // description sit under the font panel.
            lblName.Left = propertyFonts1.Left + propertyFonts1.frameFont.Left + propertyFonts1.frameFont.Width - lblName.Width;
            lblName.Height = txtCharacters.Height;
            lblText_Type.Top = lblName.Top + 4;
            lblText_Type.Left = lblName.Left - lblText_Type.Width - 3;

            lblDescription.Top = cmbAlign.Top;
            lblDescription.Left = lblName.Left;
            lblDescription.Width = lblName.Width;
            // The description box stretches from the align row down to the bottom of the
            // characters box.
            lblDescription.Height = txtCharacters.Bottom - lblDescription.Top;
            label3.Top = lblDescription.Top + 1;
            label3.Left = lblDescription.Left - label3.Width - 3;
            
            // No print
            chk_NoPrint.Top = txtCharacters.Top + txtCharacters.Height + border;
            chk_NoPrint.Left = border;

			chkPrintZero.Top = chk_NoPrint.Top + chk_NoPrint.Height + 2;
            chkPrintZero.Left = border;

			// No Total
			chk_NoTotal.Top = chkPrintZero.Top + chkPrintZero.Height + 2;
            chk_NoTotal.Left = border;

            // Expression
            lblExpression.Top = chk_NoTotal.Top + chk_NoTotal.Height + border;
            lblExpression.Left = border;
            // The expression box fills the space above the buttons. Its anchors on all four sides
            // then let it grow and shrink with the form.
            lblExpression.Width = btnCancel.Right - lblExpression.Left - 1;
            lblExpression.Height = btnCancel.Top - lblExpression.Top - border;

            // Resize the form so all controls are visible
            Width = (Width - ClientRectangle.Width + Frame3.Left + Frame3.Width + border);
            Height = (Height - ClientRectangle.Height + btnCancel.Top + btnCancel.Height + border + StatusBar1.Height);

            // The minimum height lets the expression box shrink to 36 pixels scaled by dpiFactor.
            // At a factor of 1.5 it keeps 54 pixels.
            MinimumSize = new Size(Width, Height - lblExpression.Height + (int)(36d * GlobalConstants.dpiFactor));
        }

        private void PopulateFormatCombo()
        {
            // "Auto" must stay at index 0, because SetFormat selects index 0 when there is no
            // format.
            cmbFormat.Items.Add("Auto");

            cmbFormat.Items.Add("###,###,##0.00");
            cmbFormat.Items.Add("$###,###,##0.00");

            cmbFormat.Items.Add("#########0.000");
            cmbFormat.Items.Add("###,###,##0.0000");
            cmbFormat.Items.Add("$###,###,##0.0000");

            cmbFormat.Items.Add("###,###,##0.000000");
            cmbFormat.Items.Add("$###,###,##0.000000");

            cmbFormat.Items.Add("###,###,###");
            cmbFormat.Items.Add("$###,###,###");
            cmbFormat.Items.Add("#########");

            cmbFormat.Items.Add("########0.00");

            #region Dates

            // Only an exact "MM/dd/yyyy" output format gives month-first date patterns. Any other
            // value gives the day-first set.
            if (MBDate.OutputFormat == "MM/dd/yyyy")
            {
                cmbFormat.Items.Add("mm/dd/yy");
                cmbFormat.Items.Add("mm/dd/yyyy");
                cmbFormat.Items.Add("mmm dd, yy");
                cmbFormat.Items.Add("mmm dd, yyyy");
                cmbFormat.Items.Add("mmmm dd, yyyy");
                cmbFormat.Items.Add("ddd, mmmm dd, yyyy");
                cmbFormat.Items.Add("dddd, mmmm dd, yyyy");
                cmbFormat.Items.Add("mm-dd-yyyy");
            }
            else
            {
                cmbFormat.Items.Add("dd/mm/yy");
                cmbFormat.Items.Add("dd/mm/yyyy");
                cmbFormat.Items.Add("dd mmm, yy");
                cmbFormat.Items.Add("dd mmm, yyyy");
                cmbFormat.Items.Add("dd mmmm, yyyy");
                cmbFormat.Items.Add("ddd, dd mmmm, yyyy");
                cmbFormat.Items.Add("dddd, dd mmmm, yyyy");
                cmbFormat.Items.Add("dd-mm-yyyy");
            }

            #endregion
        }

        /// <summary>
        /// Any alignment other than Left selects index 1, "Right".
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

        private void SetFormat(string format)
        {
            if (format == null || format == "")
            {
                cmbFormat.SelectedIndex = 0;
            }
            else
            {
                // Stored formats may use "|" where the list uses ",", so the bars are swapped to
                // commas before matching list text.
                cmbFormat.SetSelectionToFixedText(format.Replace("|", ","), true);
            }
        }

        /// <summary>
        /// A positive character count is shown as is. Otherwise a positive field length gives, for
        /// example, 0 and 12 shown as "Auto (12)". If both are zero or less it shows "Auto ()".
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

        #region Control Events
        private void OnTextEnter(object sender, EventArgs e)
        {
            OnPropertyTextEnter(sender, e);
        }

        private void OnTextLeave(object sender, EventArgs e)
        {
            OnPropertyTextLeave(sender, e);
        }

        /// <summary>
        /// Uses the control's Tag text as the prompt. Every control wired to this handler has its
        /// Tag set to a prompt string in the designer.
        /// </summary>
        private void OnNonTextControlEnter(object sender, EventArgs e)
        {
            Control control = (Control)sender;

            SetPrompt(control.Tag.ToString());
        }

        private void cmbAlign_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any text other than "Left" stores Right.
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

        private void btnForeColor_Click(object sender, EventArgs e)
        {
			SelectObjectColor(lblDisplayForecolor);
			// The picker only changes the label on OK. Comparing with the color saved before the
			// dialog means Cancel, or picking the same color, leaves PageObject unchanged.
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
		/// Saves the label's current color in _originalColor for the click handlers to compare
		/// against. The dialog opens on that color, and only an OK result copies the chosen color
		/// into the label.
		/// </summary>
		private void SelectObjectColor(Label displayColorLabel)
		{
			_originalColor = displayColorLabel.BackColor;

			using (ColorPickerDialog dlg = new ColorPickerDialog())
			{
				dlg.SelectedColor = displayColorLabel.BackColor;
				dlg.ShowDialog(this);
				if (dlg.DialogResult == DialogResult.OK)
				{
					displayColorLabel.BackColor = dlg.SelectedColor;
				}
			}
		}
        #endregion

        #region FontProperties methods
        /// <summary>
        /// Copies each font attribute onto PageObject and also builds a matching Font from them. It
        /// then calls SetTextWidth with the name text so the width follows the new font.
        /// </summary>
        private void propertyFonts1_FontChanged(ZalriRix.MasterBuilder.CodePort.Controls.FontChangedEventArgs e)
        {
            PageObject.FontName = e.FontProperties.Name;
            PageObject.FontSize = e.FontProperties.Size;
            PageObject.IsBold = e.FontProperties.IsBold;
            PageObject.IsItalic = e.FontProperties.IsItalic;
            PageObject.IsUnderline = e.FontProperties.IsUnderline;
            PageObject.Font = new System.Drawing.Font(e.FontProperties.Name, e.FontProperties.Size, POConvert.ToFontStyle(e.FontProperties.IsItalic, e.FontProperties.IsBold, e.FontProperties.IsUnderline));
            SetTextWidth(lblName.Text);
        }

        private void propertyFonts1_FontPromptChanged(ZalriRix.MasterBuilder.CodePort.Controls.FontPromptChangedEventArgs e)
        {
            SetPrompt(e.PromptText);
        }
        #endregion

        private void txtCharacters_TextChanged(object sender, EventArgs e)
        {
            if (isPopulating)
            {
                return;
            }

            // An empty box or "0" restores the object's defined width. Any other text, for example
            // "12", is passed to MeasureCharLength to work out the width.
            if (txtCharacters.Text.Length == 0 || txtCharacters.Text == "0")
            {
                PageObject.Width = PageObject.DefinedWidth;
            }
            else
            {
                MeasureCharLength(txtCharacters.Text);
            }
        }
    }
}
