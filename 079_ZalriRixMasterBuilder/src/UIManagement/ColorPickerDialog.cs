/*
 * Modal dialog that wraps a ColorPickerControl with OK and Cancel buttons and exposes the chosen
 * color through SelectedColor, which reads and writes the control directly. Closing with OK,
 * whether by the button, Enter or a double-click in the picker, is refused with a message while no
 * color is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.ExtensionMethods;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Properties;

namespace ZalriRix.MasterBuilder.UIManagement
{
    public partial class ColorPickerDialog : Form
    {
        #region Constructors
        //Color
        Color _selectedColor = Color.Black;
        public ColorPickerDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        public Color SelectedColor
        {
            get { return colorPicker.CurrentlySelectedColor; }
            set { colorPicker.CurrentlySelectedColor = value; }
        }
        #endregion

        #region Event Handlers

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs on every close, so a double-click between squares with nothing selected also shows
        /// the message and keeps the form open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if ((this.DialogResult == System.Windows.Forms.DialogResult.OK) &&
               (SelectedColor == Color.Empty))
            {
                MBMessageBox.mbMsgBox("Please select a color, or Cancel to exit.");
                e.Cancel = true;
            }
            else
            {
                base.OnFormClosing(e);
            }
        }

        private void colorPicker_SelectAndClose(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void ColorPickerDialog_Load(object sender, EventArgs e)
        {
            FormManager.Frm_Frm_Lod_Lite(this);
            // Replaces the bold Segoe UI font from the designer with a regular 11-point font in
            // the form's current family.
            colorPicker.SelectionTextFont = new Font(this.Font.FontFamily, 11f);

            // Right-aligns the buttons. With dpiFactor 1 and a 356-pixel panel, Cancel's left edge
            // is 356 - 12 - 80 = 264 and OK's is 264 - 4 - 80 = 180.
            int rightMargin = (int)(12 * GlobalConstants.dpiFactor);
            int buttonMargin = (int)(4 * GlobalConstants.dpiFactor);
            cancelButton.Left = buttonPanel.Right - rightMargin - cancelButton.Width;
            OKButton.Left = cancelButton.Left - buttonMargin - OKButton.Width;
        }

        private void ColorPickerDialog_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
        }

        #endregion

    }
}
