/*
 * Modal prompt for an invoice number, reached through a shared instance that is built on first
 * use. The number goes back in a global field rather than through DialogResult: OK stores the
 * trimmed text and closes, and Cancel stores an empty string. Each load clears the box, so a
 * reused instance starts blank.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    /// <summary>
    /// Asks for the number of the A/R invoice that posting a billing application creates
    /// (3-7 Progress Billing shows it modally through DefInstance). OK leaves the number in
    /// GlobalConstants.InvNum_3_7; Cancel or closing leaves it empty, which the caller reads as
    /// "do not post". GlobalConstants.RecNum_3_7 holds the application being posted.
    /// </summary>
    internal class PostBilling : VbxForm
    {
        private static PostBilling m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        private readonly Label lblInvoiceNumber = new Label();
        private readonly VbxTextBox txtInvoiceNumber = new VbxTextBox();
        private readonly Button btnOK = new Button();
        private readonly Button btnCancel = new Button();

        public PostBilling()
        {
            // The flag is set only inside DefInstance's getter, so a form made directly with new
            // never replaces the shared one.
            if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
            {
                m_vb6FormDefInstance = this;
            }
            InitializeComponent();
        }

        public static PostBilling DefInstance
        {
            get
            {
                // A disposed form cannot be shown again, so a disposed instance is replaced by a
                // new one.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new PostBilling();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            lblInvoiceNumber.AutoSize = true;
            lblInvoiceNumber.Location = new Point(12, 15);
            lblInvoiceNumber.Text = "Invoice#";
            txtInvoiceNumber.Location = new Point(90, 12);
            txtInvoiceNumber.Size = new Size(150, 20);
            txtInvoiceNumber.MaxLength = 15;
            btnOK.Location = new Point(84, 45);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = "OK";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.Location = new Point(165, 45);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(254, 80);
            Controls.Add(lblInvoiceNumber);
            Controls.Add(txtInvoiceNumber);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Post Billing";
            Load += new EventHandler(PostBilling_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        private void PostBilling_Load(object sender, EventArgs e)
        {
            txtInvoiceNumber.Text = string.Empty;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An invoice needs a number; the dialog stays open until one is entered or it is
            // cancelled.
            if (txtInvoiceNumber.Text.Trim().Length == 0)
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Please enter the invoice number.");
                FormManager.Frm_Set_Fcs(txtInvoiceNumber);
                return;
            }
            // Trimmed, so "  A-101 " is stored as "A-101"; pressing Enter also runs this handler
            // through AcceptButton.
            GlobalConstants.InvNum_3_7 = txtInvoiceNumber.Text.Trim();
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cleared here because OK on an earlier showing may have left a number in the global.
            GlobalConstants.InvNum_3_7 = string.Empty;
            Close();
        }
    }
}
