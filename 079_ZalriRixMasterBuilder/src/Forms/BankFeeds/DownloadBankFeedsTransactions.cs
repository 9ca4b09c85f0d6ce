using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Sage.BankingCloud.Client.Models;
using ZalriRix.MasterBuilder.SageBankFeeds;

namespace ZalriRix.MasterBuilder.Forms.BankFeeds
{
    /// <summary>
    /// Shows that the transactions of a linked bank account are being downloaded while the
    /// banking cloud manager fetches them, page by page, after the last transaction already
    /// saved. SetAccount names the account; after the dialog closes BankTrans holds what came
    /// back. A failed download closes the dialog and is raised again to whoever showed it, so the
    /// caller's own handling (a refused signing key, for one) still applies.
    /// </summary>
    public class DownloadBankFeedsTransactions : Form
    {
        private readonly Label lblMessage;
        private readonly ProgressBar progressBar;
        private BankingCloudManager manager;
        private string glAccount = string.Empty;
        private string lastTransactionID = string.Empty;
        private Exception downloadError;

        public DownloadBankFeedsTransactions()
        {
            lblMessage = new Label();
            progressBar = new ProgressBar();
            SuspendLayout();
            lblMessage.AutoSize = false;
            lblMessage.SetBounds(12, 12, 336, 20);
            lblMessage.Text = "Downloading bank transactions...";
            progressBar.SetBounds(12, 40, 336, 18);
            progressBar.Style = ProgressBarStyle.Marquee;
            Controls.Add(lblMessage);
            Controls.Add(progressBar);
            ClientSize = new Size(360, 72);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Download Bank Transactions";
            ResumeLayout(false);
        }

        /// <summary>The transactions downloaded, or null when nothing was downloaded.</summary>
        public BankTransactions BankTrans { get; private set; }

        public void SetAccount(BankingCloudManager bankingCloudManager, string glAccountNumber, string lastDownloadedTransactionID)
        {
            manager = bankingCloudManager;
            glAccount = glAccountNumber ?? string.Empty;
            lastTransactionID = lastDownloadedTransactionID ?? string.Empty;
            lblMessage.Text = "Downloading bank transactions for account " + glAccount + "...";
        }

        public new DialogResult ShowDialog(IWin32Window owner)
        {
            downloadError = null;
            DialogResult result = base.ShowDialog(owner);
            if (downloadError != null)
            {
                ExceptionDispatchInfo.Capture(downloadError).Throw();
            }
            return result;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Application.DoEvents();
            try
            {
                BankTrans = manager == null ? null : manager.DownloadTransactions(glAccount, lastTransactionID);
                DialogResult = BankTrans != null ? DialogResult.OK : DialogResult.Cancel;
            }
            catch (Exception ex)
            {
                downloadError = ex;
                DialogResult = DialogResult.Abort;
            }
            Close();
        }
    }
}
