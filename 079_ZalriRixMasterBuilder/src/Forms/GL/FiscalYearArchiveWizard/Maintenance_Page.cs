using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.WizardBase;
using ZalriRix.Messaging;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.GL.FiscalYearArchiveWizard
{
	[DefaultEvent("SetActive")]
	public class Maintenance_Page : WizardBasePage
	{
		private ArchiveFiscalYear wizard;

		private System.ComponentModel.IContainer components;

        private System.Windows.Forms.CheckBox chkRemoveJobs;
        private System.Windows.Forms.CheckBox chkRemovePayableInvoices;
        private System.Windows.Forms.CheckBox chkRemoveServiceInvoices;
        private System.Windows.Forms.CheckBox chkRemovePurchaseOrders;
        private System.Windows.Forms.TextBox txtServiceInvoicesDate;
        private System.Windows.Forms.TextBox txtPurchaseOrdersDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

        public Maintenance_Page()
		{
			InitializeComponent();
		}

		private void GeneralMaintenance_Load(object sender, EventArgs e)
		{
			// The page assumes its parent form is an ArchiveFiscalYear; the cast throws if the
			// page is hosted elsewhere.
			wizard = (ArchiveFiscalYear)ParentForm;
            if (!wizard.hasService)
			{
				RemoveServiceMaintenanceElements();
			}
		}

		/// <summary>
		/// Runs each time the page is shown, so the controls always reflect the wizard's stored
		/// state, including values saved when moving Back.
		/// </summary>
		private void GeneralMaintenance_SetActive(object sender, CancelEventArgs e)
		{
			chkRemoveJobs.Checked = wizard.isRemovingJobs;
			chkRemovePayableInvoices.Checked = wizard.isRemovingPayableInvoices;
			chkRemoveServiceInvoices.Checked = wizard.isRemovingServiceInvoices;
			chkRemovePurchaseOrders.Checked = wizard.isRemovingPurchaseOrders;
			// Restored after the checkboxes, because checking a box fires CheckedChanged, which
			// replaces the text with the placeholder; setting the text here overwrites that.
			txtServiceInvoicesDate.Text = wizard.removeServiceInvoicesDate;
			txtPurchaseOrdersDate.Text = wizard.removePurchaseOrdersDate;

			SetWizardButtons(WizardButtons.Back | WizardButtons.Next | WizardButtons.Cancel | WizardButtons.Help);
			
            chkRemoveJobs.Focus();
		}

		/// <summary>
		/// Blocks Next until every checked task has a date and every non-empty date parses. Checks
		/// run in order and stop at the first failure, which gets focus.
		/// </summary>
		private void GeneralMaintenance_WizardNext(object sender, WizardBasePageEventArgs e)
		{
            string reaturnString = string.Empty;
			// The placeholder text is non-empty, so a box still showing it passes this check and
			// falls to ValidateAndFormat below.
			if (chkRemoveServiceInvoices.Checked && txtServiceInvoicesDate.Text.Trim().Length == 0)
			{
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to enter a cutoff date when selecting to remove service invoices.");
                txtServiceInvoicesDate.Focus();
                e.Cancel = true;
                return;
			}
			
            if (chkRemovePurchaseOrders.Checked && txtPurchaseOrdersDate.Text.Trim().Length == 0)
			{
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("You need to enter a cutoff date when selecting to remove purchase orders.");
                txtPurchaseOrdersDate.Focus();
                e.Cancel = true;
                return;
			}
			
            // Emptiness was checked above, so a non-empty box that fails here is malformed. Length
            // is untrimmed, so all-blank text still reaches ValidateAndFormat.
            if (txtServiceInvoicesDate.Text.Length != 0 && !MBDate.ValidateAndFormat(txtServiceInvoicesDate.Text, out reaturnString))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                txtServiceInvoicesDate.Focus();
                e.Cancel = true;
                return;
			}
			
            if (txtPurchaseOrdersDate.Text.Length != 0 && !MBDate.ValidateAndFormat(txtPurchaseOrdersDate.Text, out reaturnString))
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                txtPurchaseOrdersDate.Focus();
                e.Cancel = true;
                return;
			}
			
            PreserveUserSelections();
		}

		/// <summary>
		/// Back saves without validating, so partial or invalid dates survive a round trip to the
		/// previous page.
		/// </summary>
		private void GeneralMaintenance_WizardBack(object sender, WizardBasePageEventArgs e)
		{
			PreserveUserSelections();
		}

		private void GeneralMaintenance_WizardCancel(object sender, CancelEventArgs e)
		{
            // Button style 4 asks Yes/No; a result of 7 (No) keeps the wizard open.
            if (MBMessageBox.mbMsgBox("Do you want to cancel the wizard?", 4) == MBMessageBox.mbNo)
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Copies every control into the wizard so its state outlives this page. The date strings
		/// are stored as typed or formatted, placeholder included.
		/// </summary>
		private void PreserveUserSelections()
		{
			wizard.isRemovingJobs = chkRemoveJobs.Checked;
			wizard.isRemovingPayableInvoices = chkRemovePayableInvoices.Checked;
			wizard.isRemovingServiceInvoices = chkRemoveServiceInvoices.Checked;
			wizard.isRemovingPurchaseOrders = chkRemovePurchaseOrders.Checked;
			wizard.removeServiceInvoicesDate = txtServiceInvoicesDate.Text;
			wizard.removePurchaseOrdersDate = txtPurchaseOrdersDate.Text;
        }

        private void RemoveServiceMaintenanceElements()
        {
            // The gap between the service-invoice and purchase-order rows; everything below moves
            // up by this much. With designer positions 178 - 125 = 53 pixels.
            int MovableHeight = chkRemovePurchaseOrders.Top - chkRemoveServiceInvoices.Top;

            chkRemoveServiceInvoices.Visible = false;
            chkRemoveServiceInvoices.Enabled = false;
            txtServiceInvoicesDate.Visible = false;
            txtServiceInvoicesDate.Enabled = false;
            label2.Visible = false;

            // Then reposition the others upwards
            chkRemovePurchaseOrders.Top -= MovableHeight;
            txtPurchaseOrdersDate.Top -= MovableHeight;
            label3.Top -= MovableHeight;
        }

        private void chkRemoveServiceInvoices_CheckedChanged(object sender, EventArgs e)
        {
            SetAssociatedTextBox(chkRemoveServiceInvoices, txtServiceInvoicesDate);
        }

        private void chkRemovePurchaseOrders_CheckedChanged(object sender, EventArgs e)
        {
            SetAssociatedTextBox(chkRemovePurchaseOrders, txtPurchaseOrdersDate);
        }

        /// <summary>
        /// Keeps a date box enabled only while its checkbox is checked. Unchecking clears the text,
        /// so no stale cutoff date is saved.
        /// </summary>
        private void SetAssociatedTextBox(CheckBox checkBox, TextBox textBox)
        {
            textBox.Enabled = checkBox.Checked;

            if (!textBox.Enabled)
            {
                textBox.Text = string.Empty;
            }
            else
            {
                // The placeholder is MBDate.OutputFormat lower-cased; KeyDown, KeyUp and Leave all
                // detect it by comparing against this exact string, so it must be built the same
                // way everywhere.
                textBox.Text = MBDate.OutputFormat.ToLower();
                textBox.Font = new Font(textBox.Font, FontStyle.Italic);
                textBox.ForeColor = System.Drawing.SystemColors.GrayText;
                textBox.Focus();
                // Keeps the placeholder unselected so the next keystroke goes through KeyDown's
                // clear-and-restyle path instead of replacing a selection.
                textBox.SelectionLength = 0;
            }
        }

        // The next sections of wizard page following the one about payable invoices need to be enabled by 
        // default if users use a keyboard to move by tab from the checkbox above. If they use the Enter key, the 
        // previous page will close and open the subsequent page. The "cursor" should be focused on the date textbox.
        private void textboxAndCheckbox_KeyDown(object sender, KeyEventArgs e)
        {

            // A box still holding the lower-cased format placeholder is cleared on the first key
            // press, before the key lands, so typed text never mixes with the placeholder.
            if ((sender is TextBox) && (((TextBox)sender).Text == MBDate.OutputFormat.ToLower()))
            {
                ((TextBox)sender).Text = string.Empty;
                ((TextBox)sender).Font = new Font(((TextBox)sender).Font, FontStyle.Regular);
                ((TextBox)sender).ForeColor = System.Drawing.SystemColors.WindowText;
            }

            if (e.KeyCode == Keys.Return)
            {
                // Enter is turned into Tab so it moves to the next control rather than reaching
                // the wizard's default Next action.
                SendKeys.Send("{TAB}");
            }
        }

        /// <summary>
        /// Runs after the key is handled; an emptied box gets the placeholder back at once, so the
        /// field is never left blank while focused.
        /// </summary>
        private void textBoxForDateField_KeyUp(object sender, KeyEventArgs e)
        {
            // If the date textbox is empty due to significant editiing, show the format placeholder.
            if (((TextBox)sender).Text.Length == 0)
            {
                ((TextBox)sender).Text = MBDate.OutputFormat.ToLower();
                ((TextBox)sender).Font = new Font(((TextBox)sender).Font, FontStyle.Italic);
                ((TextBox)sender).ForeColor = System.Drawing.SystemColors.GrayText;
                ((TextBox)sender).SelectionLength = 0;
            }
        }

        private void textBoxForDateField_Leave(object sender, EventArgs e)
        {
            // If the entry for the date is not the grayed text or blank, make sure it is valid. If not valid, 
            // return focus to the control and ask user to correct the entry.
            // If it is valid, format it according to the user's Options setting and return.
            TextBox tb = ((TextBox)sender);
            string stringFormat;

            // Trimming here means surrounding spaces are never stored or validated.
            tb.Text = tb.Text.Trim();
            // The placeholder is skipped here so leaving an untouched box raises no error; an
            // invalid entry keeps focus in the box until corrected.
            if ((tb.Text.Length > 0) && (tb.Text != MBDate.OutputFormat.ToLower()))
            {
                if (MBDate.ValidateAndFormat(tb.Text, out stringFormat))
                {
                    tb.Text = stringFormat;
                }
                else
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
                    tb.Focus();
 
                }
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
        #region Web Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.chkRemoveJobs = new System.Windows.Forms.CheckBox();
            this.chkRemovePayableInvoices = new System.Windows.Forms.CheckBox();
            this.chkRemoveServiceInvoices = new System.Windows.Forms.CheckBox();
            this.chkRemovePurchaseOrders = new System.Windows.Forms.CheckBox();
            this.txtServiceInvoicesDate = new System.Windows.Forms.TextBox();
            this.txtPurchaseOrdersDate = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // chkRemoveJobs
            // 
            this.chkRemoveJobs.AutoSize = true;
            this.chkRemoveJobs.Location = new System.Drawing.Point(40, 35);
            this.chkRemoveJobs.Name = "chkRemoveJobs";
            this.chkRemoveJobs.Size = new System.Drawing.Size(376, 17);
            this.chkRemoveJobs.TabIndex = 0;
            this.chkRemoveJobs.Text = "Remove jobs with Closed or Refused system status and all related records.";
            this.chkRemoveJobs.UseVisualStyleBackColor = true;
            this.chkRemoveJobs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxAndCheckbox_KeyDown);
            // 
            // chkRemovePayableInvoices
            // 
            this.chkRemovePayableInvoices.AutoSize = true;
            this.chkRemovePayableInvoices.Location = new System.Drawing.Point(40, 91);
            this.chkRemovePayableInvoices.Name = "chkRemovePayableInvoices";
            this.chkRemovePayableInvoices.Size = new System.Drawing.Size(327, 17);
            this.chkRemovePayableInvoices.TabIndex = 2;
            this.chkRemovePayableInvoices.Text = "Remove payable invoices with Paid or Void status and no Job#.";
            this.chkRemovePayableInvoices.UseVisualStyleBackColor = true;
            this.chkRemovePayableInvoices.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxAndCheckbox_KeyDown);
            // 
            // chkRemoveServiceInvoices
            // 
            this.chkRemoveServiceInvoices.AutoSize = true;
            this.chkRemoveServiceInvoices.Location = new System.Drawing.Point(40, 125);
            this.chkRemoveServiceInvoices.Name = "chkRemoveServiceInvoices";
            this.chkRemoveServiceInvoices.Size = new System.Drawing.Size(317, 17);
            this.chkRemoveServiceInvoices.TabIndex = 3;
            this.chkRemoveServiceInvoices.Text = "Remove service invoices with Paid, Completed, or Void status";
            this.chkRemoveServiceInvoices.UseVisualStyleBackColor = true;
            this.chkRemoveServiceInvoices.CheckedChanged += new System.EventHandler(this.chkRemoveServiceInvoices_CheckedChanged);
            this.chkRemoveServiceInvoices.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxAndCheckbox_KeyDown);
            // 
            // chkRemovePurchaseOrders
            // 
            this.chkRemovePurchaseOrders.AutoSize = true;
            this.chkRemovePurchaseOrders.Location = new System.Drawing.Point(40, 178);
            this.chkRemovePurchaseOrders.Name = "chkRemovePurchaseOrders";
            this.chkRemovePurchaseOrders.Size = new System.Drawing.Size(296, 17);
            this.chkRemovePurchaseOrders.TabIndex = 5;
            this.chkRemovePurchaseOrders.Text = "Remove purchase orders with Closed status and no Job#";
            this.chkRemovePurchaseOrders.UseVisualStyleBackColor = true;
            this.chkRemovePurchaseOrders.CheckedChanged += new System.EventHandler(this.chkRemovePurchaseOrders_CheckedChanged);
            this.chkRemovePurchaseOrders.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxAndCheckbox_KeyDown);
            // 
            // txtServiceInvoicesDate
            // 
            this.txtServiceInvoicesDate.Enabled = false;
            this.txtServiceInvoicesDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtServiceInvoicesDate.Location = new System.Drawing.Point(130, 144);
            this.txtServiceInvoicesDate.Name = "txtServiceInvoicesDate";
            this.txtServiceInvoicesDate.Size = new System.Drawing.Size(100, 20);
            this.txtServiceInvoicesDate.TabIndex = 4;
            this.txtServiceInvoicesDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxAndCheckbox_KeyDown);
            this.txtServiceInvoicesDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxForDateField_KeyUp);
            this.txtServiceInvoicesDate.Leave += new System.EventHandler(this.textBoxForDateField_Leave);
            // 
            // txtPurchaseOrdersDate
            // 
            this.txtPurchaseOrdersDate.Enabled = false;
            this.txtPurchaseOrdersDate.Location = new System.Drawing.Point(130, 196);
            this.txtPurchaseOrdersDate.Name = "txtPurchaseOrdersDate";
            this.txtPurchaseOrdersDate.Size = new System.Drawing.Size(100, 20);
            this.txtPurchaseOrdersDate.TabIndex = 6;
            this.txtPurchaseOrdersDate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textboxAndCheckbox_KeyDown);
            this.txtPurchaseOrdersDate.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxForDateField_KeyUp);
            this.txtPurchaseOrdersDate.Leave += new System.EventHandler(this.textBoxForDateField_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(56, 147);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "dated prior to";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(56, 200);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 12;
            this.label3.Text = "dated prior to";
            // 
            // Maintenance_Page
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPurchaseOrdersDate);
            this.Controls.Add(this.txtServiceInvoicesDate);
            this.Controls.Add(this.chkRemovePurchaseOrders);
            this.Controls.Add(this.chkRemoveServiceInvoices);
            this.Controls.Add(this.chkRemovePayableInvoices);
            this.Controls.Add(this.chkRemoveJobs);
            this.HelpTopicId = 1053;
            this.Name = "Maintenance_Page";
            this.WizardPageDescription = "Choose maintenance tasks you\'d like performed on your current company after the fi" +
    "scal year is removed.";
            this.WizardPageTitle = "Maintenance Options";
            this.SetActive += new System.ComponentModel.CancelEventHandler(this.GeneralMaintenance_SetActive);
            this.WizardBack += new WizardBasePageEventArgs.WizardPageEventHandler(this.GeneralMaintenance_WizardBack);
            this.WizardNext += new WizardBasePageEventArgs.WizardPageEventHandler(this.GeneralMaintenance_WizardNext);
            this.WizardCancel += new System.ComponentModel.CancelEventHandler(this.GeneralMaintenance_WizardCancel);
            this.Load += new System.EventHandler(this.GeneralMaintenance_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion
	}
}
