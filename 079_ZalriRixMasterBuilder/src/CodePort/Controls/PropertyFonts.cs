/*
 * A WinForms user control for editing a font's name, size, one of four style radio buttons and
 * underline. LoadFonts fills the name and size lists through FormManager.Frm_Lod_Fnt and, given a
 * PageObject, enables the style buttons its family supports and checks the object's style. While
 * isLoading is true the change handlers return at once, so loading and the Set methods raise no
 * events. A user change goes through OnFontPropertyChanged, which records the control in
 * fontChanges, works out bold and italic flags, validates against the font family and raises
 * FontChanged. Entering a control raises FontPromptChanged with that control's Tag text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public partial class PropertyFonts : UserControl
    {
        /// <summary>
        /// Set around programmatic updates so cmbFontName_SelectedIndexChanged and
        /// OnFontPropertyChanged ignore the events those updates trigger.
        /// </summary>
        private bool isLoading = false;

        public event FontChangedEventHandler FontChanged;
        public event FontPromptChangedEventHandler FontPromptChanged;
        /// <summary>
        /// Tab-delimited record of edited controls, each name with its first three characters
        /// removed, appended after the initial tab; for example, clicking rdoBold and then
        /// chkIsUnderline gives "\tBold\tIsUnderline\t".
        /// </summary>
        private string fontChanges = "\t";

        public PropertyFonts()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns false if no font name is selected. Otherwise it checks each checked style
        /// against the family; at the first one the family lacks, it shows a message, unchecks and
        /// disables that control and returns false without checking the rest. BoldItalic is tested
        /// as the combined Bold | Italic style.
        /// </summary>
        internal bool ValidateValues()
        {
            if (this.cmbFontName.SelectedIndex > -1)
            {
                using (FontFamily family = new FontFamily(this.cmbFontName.Text))
                {
                    //Make sure that the selected font supports the selected style.
                    if (this.rdoRegular.Checked)
                    {
                        if (!family.IsStyleAvailable(FontStyle.Regular))
                        {
                            MBMessageBox.mbMsgBox("The selected font does not support Regular.");
                            this.rdoRegular.Checked = false;
                            this.rdoRegular.Enabled = false;
                            return false;
                        }
                    }

                    if (this.rdoBold.Checked)
                    {
                        if (!family.IsStyleAvailable(FontStyle.Bold))
                        {
                            MBMessageBox.mbMsgBox("The selected font does not support Bold.");
                            this.rdoBold.Checked = false;
                            this.rdoBold.Enabled = false;
                            return false;
                        }
                    }

                    if (this.rdoItalic.Checked)
                    {
                        if (!family.IsStyleAvailable(FontStyle.Italic))
                        {
                            MBMessageBox.mbMsgBox("The selected font does not support Italic.");
                            this.rdoItalic.Checked = false;
                            this.rdoItalic.Enabled = false;
                            return false;
                        }
                    }

                    if (this.rdoBoldItalic.Checked)
                    {
                        if (!family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic))
                        {
                            MBMessageBox.mbMsgBox("The selected font does not support BoldItalic.");
                            this.rdoBoldItalic.Checked = false;
                            this.rdoBoldItalic.Enabled = false;
                            return false;
                        }
                    }

                    if (this.chkIsUnderline.Checked)
                    {
                        if (!family.IsStyleAvailable(FontStyle.Underline))
                        {
                            MBMessageBox.mbMsgBox("The selected font does not support Underline.");
                            this.chkIsUnderline.Checked = false;
                            this.chkIsUnderline.Enabled = false;
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        internal void LoadFonts()
        {
            // Fills both combo boxes without preselecting the font of a page object.
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Fnt(this.cmbFontName, this.cmbFontSize, -1);
        }

        internal void LoadFonts(ZalriRix.ReportManager.PageObject pageObject)
        {
            LoadFonts(pageObject, true);
        }

        /// <summary>
        /// The size is converted to a whole number for the size list; Convert.ToInt32 rounds halves
        /// to even, so 10.5 becomes 10 and 11.5 becomes 12. The style buttons are enabled for the
        /// family before any style is checked. SetFontStyle sets underline from IsUnderline, but
        /// the following line then overwrites it with Font.Underline.
        /// </summary>
        internal void LoadFonts(ZalriRix.ReportManager.PageObject pageObject, bool doStyle)
        {
            this.isLoading = true;
            int curFontSize = System.Convert.ToInt32(pageObject.Font.Size);
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Lod_Fnt(this.cmbFontName, this.cmbFontSize, pageObject.Font.Name, curFontSize.ToString());

            using (FontFamily family = new FontFamily(pageObject.Font.Name))
            {
                this.InitFontRadioButtons(family);
            }

            if (doStyle == true)
            {
                this.SetFontStyle(pageObject);
                this.chkIsUnderline.Checked = pageObject.Font.Underline;
            }
            this.isLoading = false;
        }

        /// <summary>
        /// Each Set method wraps a single assignment in isLoading so the caller's change is not
        /// reported back through FontChanged. Setting a radio button to true clears the other
        /// buttons in the group box; setting it to false can leave none checked.
        /// </summary>
        internal void SetItalic(bool flag)
        {
            this.isLoading = true;
            this.rdoItalic.Checked = flag;
            this.isLoading = false;
        }

        internal void SetBold(bool flag)
        {
            this.isLoading = true;
            this.rdoBold.Checked = flag;
            this.isLoading = false;
        }

        internal void SetBoldItalic(bool flag)
        {
            this.isLoading = true;
            this.rdoBoldItalic.Checked = flag;
            this.isLoading = false;
        }

        internal void SetUnderline(bool flag)
        {
            this.isLoading = true;
            this.chkIsUnderline.Checked = flag;
            this.isLoading = false;
        }

        internal void SetRegular(bool flag)
        {
            this.isLoading = true;
            this.rdoRegular.Checked = flag;
            this.isLoading = false;
        }

        internal void SetFontSize(int size)
        {
            this.isLoading = true;
            this.cmbFontSize.SetSelectionToFixedText(size.ToString(), true);
            this.isLoading = false;
        }

        /// <summary>
        /// Only the underline box and the two combo boxes are wired to this handler, and each has a
        /// Tag set in the designer.
        /// </summary>
        private void OnControlEnter(object sender, System.EventArgs e)
        {
            if (this.FontPromptChanged != null)
            {
                Control control = (Control)sender;
                this.FontPromptChanged(new FontPromptChangedEventArgs(control.Tag.ToString()));
            }
        }

        /// <summary>
        /// A new family can lack the style that is checked. So the buttons are re-enabled for that
        /// family first, VerifyFontStyle then moves the check to a supported style, and only after
        /// that is the change reported. Passing the combo box as sender records "FontName" in
        /// fontChanges.
        /// </summary>
        private void cmbFontName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.isLoading || this.cmbFontName.Text == "")
            {
                return;
            }

            using (FontFamily family = new FontFamily(this.cmbFontName.Text))
            {
                this.InitFontRadioButtons(family);
            }
            this.VerifyFontStyle();
            this.OnFontPropertyChanged(sender, e);
        }

        /// <summary>
        /// Reached from radio button Click, the checkbox's CheckedChanged, the size list's
        /// SelectedIndexChanged and the name handler. The change is recorded even when nothing
        /// subscribes to FontChanged. If the size text does not parse, TryParse leaves size at 0.
        /// The event fires only when ValidateValues passes.
        /// </summary>
        private void OnFontPropertyChanged(object sender, System.EventArgs e)
        {
            if (this.isLoading)
            {
                return;
            }

            Control control = (Control)sender;
            if (this.fontChanges.IndexOf(control.Name) == -1)
            {
                this.fontChanges = this.fontChanges + control.Name.Substring(3) + "\t";
            }

            if (this.FontChanged != null)
            {
                bool isBold;
                bool isItalic;
                float size;
                SetStyleFlags(out isBold, out isItalic);

                float.TryParse(this.cmbFontSize.Text, out size);
                if (this.ValidateValues())
                {
                    this.FontChanged(new FontChangedEventArgs(this.cmbFontName.Text, size, isBold, isItalic, this.chkIsUnderline.Checked, this.rdoRegular.Checked, this.fontChanges));
                }
            }
        }

        /// <summary>
        /// Maps the checked radio button to two flags. Regular gives false/false, BoldItalic
        /// true/true and Bold true/false. Any other state, including no button checked, falls
        /// through to italic only.
        /// </summary>
        private void SetStyleFlags(out bool isBold, out bool isItalic)
        {
            if (this.rdoRegular.Checked)
            {
                isBold = false;
                isItalic = false;
            }
            else if (this.rdoBoldItalic.Checked)
            {
                isBold = true;
                isItalic = true;
            }
            else if (this.rdoBold.Checked)
            {
                isBold = true;
                isItalic = false;
            }
            else
            {
                isBold = false;
                isItalic = true;
            }
        }

        /// <summary>
        /// Changes only Enabled and never Checked, so a now-unsupported style can stay checked
        /// until VerifyFontStyle runs. The underline box is left as it is.
        /// </summary>
        private void InitFontRadioButtons(FontFamily family)
        {
            this.rdoRegular.Enabled = family.IsStyleAvailable(FontStyle.Regular);
            this.rdoBold.Enabled = family.IsStyleAvailable(FontStyle.Bold);
            this.rdoItalic.Enabled = family.IsStyleAvailable(FontStyle.Italic);
            this.rdoBoldItalic.Enabled = family.IsStyleAvailable(FontStyle.Bold | FontStyle.Italic);
        }

        /// <summary>
        /// The four branches cover every bold/italic combination, so exactly one button is checked,
        /// and that clears the others in the group.
        /// </summary>
        private void SetFontStyle(ZalriRix.ReportManager.PageObject po)
        {
            this.chkIsUnderline.Checked = po.IsUnderline;
            if (!po.IsBold && !po.IsItalic)
            {
                this.rdoRegular.Checked = true;
            }
            else if (po.IsBold && !po.IsItalic)
            {
                this.rdoBold.Checked = true;
            }
            else if (po.IsItalic && !po.IsBold)
            {
                this.rdoItalic.Checked = true;
            }
            else if (po.IsBold && po.IsItalic)
            {
                this.rdoBoldItalic.Checked = true;
            }
        }

        /// <summary>
        /// Only the first disabled-but-checked button is handled; since the group holds at most one
        /// checked button, one pass is enough.
        /// </summary>
        private void VerifyFontStyle()
        {
            if (!this.rdoRegular.Enabled && this.rdoRegular.Checked)
            {
                this.SetToNextStyle(this.rdoRegular);
            }
            else if (!this.rdoBold.Enabled && this.rdoBold.Checked)
            {
                this.SetToNextStyle(this.rdoBold);
            }
            else if (!this.rdoItalic.Enabled && this.rdoItalic.Checked)
            {
                this.SetToNextStyle(this.rdoItalic);
            }
            else if (!this.rdoBoldItalic.Enabled && this.rdoBoldItalic.Checked)
            {
                this.SetToNextStyle(this.rdoBoldItalic);
            }
        }

        /// <summary>
        /// Unchecks the given button and checks the first enabled style, in the order Regular,
        /// Bold, Italic, BoldItalic. For example, if Regular was checked and the new family offers
        /// only Bold and BoldItalic, Bold becomes checked. If no style is enabled, none stays
        /// checked. The radio buttons report through Click rather than CheckedChanged, so these
        /// programmatic changes raise no further event.
        /// </summary>
        private void SetToNextStyle(RadioButton rdoStyle)
        {
            rdoStyle.Checked = false;
            if (this.rdoRegular.Enabled)
            {
                this.rdoRegular.Checked = true;
            }
            else if (this.rdoBold.Enabled)
            {
                this.rdoBold.Checked = true;
            }
            else if (this.rdoItalic.Enabled)
            {
                this.rdoItalic.Checked = true;
            }
            else if (this.rdoBoldItalic.Enabled)
            {
                this.rdoBoldItalic.Checked = true;
            }
        }
    }
}
