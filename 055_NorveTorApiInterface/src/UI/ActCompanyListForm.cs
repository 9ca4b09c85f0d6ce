/*
 * Fills one list box with the given names in order, preselects the first, and returns the chosen
 * name through SelectedCompany. OK has no DialogResult of its own, so the dialog closes only after
 * OkButtonClick has stored the choice and set OK. Closing any other way leaves SelectedCompany
 * null. The form restores its position when it loads, saves it when it closes, and calls
 * EnsureVisible once it is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.ExtensionMethods;

namespace NorveTor.ApiInterface.UI
{
    /// <summary>
    /// Lets the user pick one of the given contact-manager company names; SelectedCompany holds
    /// the choice once the dialog closes with OK.
    /// </summary>
    public class ActCompanyListForm : Form
    {
        private IContainer components;
        private Button cancelButton;
        private Button okButton;
        private Label companyLabel;
        private ListBox companyListBox;

        /// <summary>
        /// Constructs an instance of this object
        /// </summary>
        public ActCompanyListForm(List<string> companyNames)
        {
            InitializeComponent();

            // companyNames must not be null. Duplicate names are added once each time they appear.
            foreach (string name in companyNames)
            {
                companyListBox.Items.Add(name);
            }

            if (companyListBox.Items.Count > 0)
            {
                // The first name is preselected so that OK works without a click. With an empty
                // list, OK only shows the not-selected message.
                companyListBox.SelectedIndex = 0;
            }
        }

        public string SelectedCompany { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            S100CSQLSettingsHelper.RestoreFormPosition(this);
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            // Happens only when the list is empty or the user has cleared the selection.
            if (companyListBox.SelectedItem == null)
            {
                MessageBox.Show(StringsCustomerFacing.ActCompanyNotSelected_Message,
                  StringsCustomerFacing.MessageBoxCaption_Text,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Exclamation);
                return;
            }

            SelectedCompany = companyListBox.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }

        private void CompanyListBoxDoubleClick(object sender, EventArgs e)
        {
            // A double-click with nothing selected does nothing. Otherwise it behaves exactly like
            // OK.
            if (companyListBox.SelectedItems.Count > 0)
            {
                OkButtonClick(this, EventArgs.Empty);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The position is saved on every close, Cancel included.
            S100CSQLSettingsHelper.SaveFormPosition(this);
        }

        private void ActCompanyListForm_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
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
        /// OK is left without a DialogResult so that its handler decides whether the form closes,
        /// while Cancel closes it directly. Anchoring keeps the buttons at the bottom right and
        /// lets the list grow with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.companyLabel = new Label();
            this.companyListBox = new ListBox();
            this.SuspendLayout();
            //
            // companyLabel
            //
            this.companyLabel.AutoSize = true;
            this.companyLabel.Location = new Point(12, 9);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.TabIndex = 0;
            this.companyLabel.Text = "The opportunity has more than one company. Select the company:";
            //
            // companyListBox
            //
            this.companyListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.companyListBox.Location = new Point(12, 30);
            this.companyListBox.Name = "companyListBox";
            this.companyListBox.Size = new Size(321, 160);
            this.companyListBox.TabIndex = 1;
            this.companyListBox.DoubleClick += new EventHandler(this.CompanyListBoxDoubleClick);
            //
            // okButton
            //
            this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.okButton.Location = new Point(177, 209);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.OkButtonClick);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(258, 209);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            //
            // ActCompanyListForm
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(345, 244);
            this.Controls.Add(this.companyLabel);
            this.Controls.Add(this.companyListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActCompanyListForm";
            this.ShowIcon = false;
            this.Text = "Sage 100 Contractor - Select Company";
            this.Shown += new EventHandler(this.ActCompanyListForm_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
