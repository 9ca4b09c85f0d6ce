/*
 * Asks for an optional cutoff date and hands it back through CutoffDate and DialogResult. The
 * caller sets HasDateSelection before the form loads. Load registers the form with FormManager,
 * and ConfigureForm then either shows the date panel filled with CutoffDate, or hides it, moves
 * the buttons up and shrinks the form. Continue checks the date and sets DialogResult to OK, while
 * Cancel clears CutoffDate and closes without setting it. The text box and lookup-button events go
 * to FormManager helpers, which receive the Changes field by reference.
 */
namespace ZalriRix.MasterBuilder.Forms.Common
{
    #region "Using"

    using System;
    using System.Windows.Forms;
    using ZalriRix.MasterBuilder;
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.Properties;
    using ZalriRix.DateUtilities;
    using ZalriRix.Messaging;
    using ZalriRix.MasterBuilder.UIManagement;

    #endregion

    internal partial class RemoveRecords
    {
        #region "Fields"

        /// <summary>
        /// Passed by reference to the FormManager helpers so they can read and update it; its
        /// meaning is set by those helpers.
        /// </summary>
        private int Changes;

        private string formBasicCaption = string.Empty;

        #endregion

        #region "Form Level Methods"

        private void Command1_Click(object eventSender, EventArgs eventArgs)
        {
            var buttons = Command1;
            // Command1 leaves slot 0 empty, so IndexOf gives 1 for Cancel and 2 for Continue;
            // Cancel clears the date but leaves DialogResult unset.
            if (System.Array.IndexOf(buttons, eventSender) == 1)
            {
                this.CutoffDate = string.Empty;
            }
            else
            {
                // allow sender = Command1(2)
                if (this.pnlCutoffDate.Visible)
                {
                    // The blank check runs before MbIsDate so an empty box gets its own message;
                    // both failures refocus the box and return without closing.
                    if (this.Text1[1].Text.Trim().Length == 0)
                    {
                        MBMessageBox.mbMsgBox("Unable to continue. You need to first enter a Cutoff Date.");
                        FormManager.Frm_Set_Fcs(this.Text1[1]);
                        return;
                    }

                    if (!MBDate.MbIsDate(this.Text1[1].Text))
                    {
                        MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                        FormManager.Frm_Set_Fcs(this.Text1[1]);
                        return;
                    }

                    this.CutoffDate = this.Text1[1].Text;
                }
                else
                {
                    // A hidden panel means no date was asked for, so OK is returned with an empty
                    // CutoffDate.
                    this.CutoffDate = string.Empty;
                }

                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }

            this.Close();
        }

        private void RemoveRecords_Activated(object eventSender, EventArgs eventArgs)
        {
            // Only a -1 value is reset to 0; any other value is left as it is.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
            }
        }
        private void RemoveRecords_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            var keyAscii = Convert.ToInt32(eventArgs.KeyChar);

            // Key code 27 is Escape, which sends Alt+F4 so the form closes through the normal
            // window close.
            if (keyAscii == 27)
            {
                keyAscii = 0;
                SendKeys.Send("%{F4}");
                eventArgs.Handled = true;
            }
        }

        private void RemoveRecords_Load(object eventSender, EventArgs eventArgs)
        {
            var tableName = "mscfld";
            // The designer caption is kept here so Shown can build the window title from it.
            this.formBasicCaption = this.Text;
            FormManager.Frm_Frm_Lod(ref this.Changes, tableName, this, false);
            this.ConfigureForm();
        }

        private void ConfigureForm()
        {
            // Only Load calls this method, so HasDateSelection must be set before showing. With
            // the panel hidden, the buttons move from 200 to the panel's Top of 150, and the form
            // loses the panel's 52-pixel height.
            if (this.HasDateSelection)
            {
                this.pnlCutoffDate.Visible = true;
                this.Text1[1].Text = this.CutoffDate;
                this.Command1[1].Top = this.pnlCutoffDate.Bottom;
                this.Command1[2].Top = this.pnlCutoffDate.Bottom;
            }
            else
            {
                this.pnlCutoffDate.Visible = false;
                this.CutoffDate = string.Empty;
                this.Command1[1].Top = this.pnlCutoffDate.Top;
                this.Command1[2].Top = this.pnlCutoffDate.Top;
                this.Height -= this.pnlCutoffDate.Height;
            }
        }
        #region "Control Delegate"

        private void Text1_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Txt_Gfc(ref this.Changes, this.Text1[System.Array.IndexOf(this.Text1, eventSender)]);
        }

        private void Text1_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            var keyCode = (int) eventArgs.KeyCode;
            // The modifier flags sit above the low 16 bits of KeyData; dividing by 0x10000 gives 1
            // for Shift, 2 for Control and 4 for Alt.
            var shift = (int) eventArgs.KeyData / 0x10000;
            FormManager.Frm_Key_Dwn(this.Text1[System.Array.IndexOf(this.Text1, eventSender)], keyCode, shift, ref this.Changes);
        }

        private void Text1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            var keyAscii = Convert.ToInt32(eventArgs.KeyChar);

            // Escape in the text box acts as Cancel: it clears CutoffDate and closes, and the key
            // is still passed to Frm_Txt_Lng afterwards.
            if (keyAscii == 27)
            {
                keyAscii = 0;
                this.Command1_Click(this.Command1[1], eventArgs);
            }

            FormManager.Frm_Txt_Lng(ref this.Changes, ref keyAscii, this.Text1[System.Array.IndexOf(this.Text1, eventSender)]);

            // Frm_Txt_Lng can set keyAscii to 0 to reject the character, and Handled then keeps it
            // out of the box.
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = System.Convert.ToChar(keyAscii);
        }

        private void Text1_Leave(object eventSender, EventArgs eventArgs)
        {
            var nextControl = 0;
            nextControl = FormManager.Frm_Txt_Lfc(this.Text1[System.Array.IndexOf(this.Text1, eventSender)]);
        }
        private void RemoveRecords_FormClosed(object sender, FormClosedEventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
        }
        #endregion

        private void RemoveRecords_Shown(object sender, EventArgs e)
        {
            // The title is rebuilt from the saved caption using the form's width, font and
            // caption-button settings.
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
        {
            var intIndex = 0;
            FormManager.Frm_Wnd_Clk(this.Text1[System.Array.IndexOf(this.Btn_Wnd, eventSender)], ref intIndex);
        }

        #endregion

        #region "Properties"

        public bool HasDateSelection { get; set; }

        /// <summary>
        /// The caller reads this after the dialog closes; it is empty after Cancel or when no date
        /// was offered.
        /// </summary>
        public string CutoffDate { get; private set; }

        #endregion
    }
}
