/*
 * Dialog for moving licenses between a server list and a checked-out list, each a checkbox
 * ListView whose group 0 holds available items and group 1 unavailable ones. Check-out, check-in
 * and refresh all follow one pattern: create a ProgressForm and a BackgroundWorker, start the
 * worker, then block in ShowDialog. The worker waits for the progress form, shows a marquee and
 * sleeps three seconds, and its completion handler updates the lists and disposes the progress
 * form. All three operations share the _progressForm and _backgroundWorker fields, and each one
 * overwrites them. The ItemCheck handlers keep unavailable items unchecked and enable each
 * transfer button only while its list has a checked item.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using PelraRo.Core.UI;

namespace PelraRo.Licensing.UI
{
    public partial class LicenseCheckOutForm : Form
    {
        /// <summary>
        /// Progress dialog of the running operation; the worker thread calls into it, and the
        /// completion handler disposes it and sets the field back to null.
        /// </summary>
        ProgressForm _progressForm;
        BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Starts as a no-op, so the field is never null; the constructor replaces it only with a
        /// non-null handler.
        /// </summary>
        private LicensingHelpHandler _helpHandler = (sender, e) => { };

        public LicenseCheckOutForm()
            : this(null)
        {
        }

        public LicenseCheckOutForm(LicensingHelpHandler helpHandler)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it reads the groups created there; it also
            // starts the first refresh, whose modal progress dialog blocks the constructor until
            // that dialog closes.
            InitializeDataBindings();
            if (helpHandler != null)
            {
                _helpHandler = helpHandler;
                // F1 help is forwarded only when a handler was given.
                HelpRequested += LicenseCheckOutForm_HelpRequested;
            }
            else
            {
                // Without a handler the Help button is removed, and Close and Refresh each move
                // right by one slot: Close to Help's old x of 645 and Refresh to Close's old x of
                // 561.
                Controls.Remove(btnHelp);
                btnClose.Location = new Point(645, 400);
                btnRefresh.Location = new Point(561, 400);
            }
        }

        private void InitializeDataBindings()
        {
            // Both transfer buttons start disabled; the ItemCheck handlers enable them once an
            // item is checked.
            btnCheckOut.Enabled = false;
            btnCheckIn.Enabled = false;

            // The server list is filled with fixed names: three in group 0 (Available) and
            // Estimating in group 1, which AddItem grays out and the ItemCheck handler keeps from
            // being checked.
            AddItem(chklistAvailableLicenses, new ListViewItem("Service Management",
                                                               chklistAvailableLicenses.Groups[0]));
            AddItem(chklistAvailableLicenses, new ListViewItem("Document Management",
                                                               chklistAvailableLicenses.Groups[0]));
            AddItem(chklistAvailableLicenses,
                    new ListViewItem("Core", chklistAvailableLicenses.Groups[0]));
            AddItem(chklistAvailableLicenses, new ListViewItem("Estimating",
                                                               chklistAvailableLicenses.Groups[1]));

            RefreshData();
        }

        #region Events
        void LicenseCheckOutForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Passes the original help event on, together with the CheckOut context.
            _helpHandler(sender, new LicensingHelpEventArgs(LicensingHelpContext.CheckOut, hlpevent));
        }

        private void btnCheckOut_Click(object sender, EventArgs e)
        {
            _progressForm = new ProgressForm();

            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += backgroundWorker_CheckLicensesOut;
            _backgroundWorker.RunWorkerCompleted += backgroundWorker_CheckLicensesOutCompleted;
            // The worker is started before ShowDialog because ShowDialog blocks this handler until
            // the progress form closes; the completion event still reaches the UI thread through
            // the modal message loop.
            _backgroundWorker.RunWorkerAsync();

            _progressForm.Text = "Checking Licenses Out";
            _progressForm.ShowDialog(this);
        }

        private void backgroundWorker_CheckLicensesOut(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, which can start before the progress form is shown, so it
            // waits on the form before asking it for a marquee; the three-second sleep is the only
            // work done here.
            _progressForm.WaitUntilReady();
            _progressForm.ShowMarqueeProgressBar();
            Thread.Sleep(3000);
        }

        private void backgroundWorker_CheckLicensesOutCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Always takes CheckedItems[0] because removing it shifts the collection: with two
            // checked items the loop runs twice, then sees a count of zero. Moved items always
            // join the checked-out list's Available group.
            while (chklistAvailableLicenses.CheckedItems.Count > 0)
            {
                var listViewItem = new ListViewItem(chklistAvailableLicenses.CheckedItems[0].Text,
                                                    chklistCheckedOutLicenses.Groups[0]);
                AddItem(chklistCheckedOutLicenses, listViewItem);
                chklistAvailableLicenses.Items.Remove(chklistAvailableLicenses.CheckedItems[0]);
            }
            // Releases the progress dialog shown by btnCheckOut_Click and clears the shared field
            // for the next operation.
            _progressForm.Dispose();
            _progressForm = null;
            // No server item is checked after the loop, so the button is disabled to match.
            btnCheckOut.Enabled = false;
        }

        private void btnCheckIn_Click(object sender, EventArgs e)
        {
            // Same sequence as check-out, with the two lists swapped.
            _progressForm = new ProgressForm();
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += backgroundWorker_CheckLicensesIn;
            _backgroundWorker.RunWorkerCompleted += backgroundWorker_CheckLicensesInCompleted;
            _backgroundWorker.RunWorkerAsync();

            _progressForm.Text = "Checking Licenses In";
            _progressForm.ShowDialog(this);
        }

        private void backgroundWorker_CheckLicensesIn(object sender, DoWorkEventArgs e)
        {
            _progressForm.WaitUntilReady();
            _progressForm.ShowMarqueeProgressBar();
            Thread.Sleep(3000);
        }

        private void backgroundWorker_CheckLicensesInCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Mirrors the check-out loop; returned items always join the server list's Available
            // group (group 0).
            while (chklistCheckedOutLicenses.CheckedItems.Count > 0)
            {
                var listViewItem = new ListViewItem(chklistCheckedOutLicenses.CheckedItems[0].Text,
                                                    chklistAvailableLicenses.Groups[0]);
                AddItem(chklistAvailableLicenses, listViewItem);
                chklistCheckedOutLicenses.Items.Remove(chklistCheckedOutLicenses.CheckedItems[0]);
            }
            _progressForm.Dispose();
            _progressForm = null;
            // Disabled for the same reason as btnCheckOut after check-out.
            btnCheckIn.Enabled = false;
        }

        private void btnSelectAllAvailable_Click(object sender, EventArgs e)
        {
            SetServerLicensesCheckboxes(true);
        }

        private void btnSelectNoneAvailable_Click(object sender, EventArgs e)
        {
            SetServerLicensesCheckboxes(false);
        }

        /// <summary>
        /// Sets every item, including unavailable ones; the ItemCheck handler then cancels the
        /// change for any item in group 1, so Select All leaves Estimating unchecked.
        /// </summary>
        private void SetServerLicensesCheckboxes(bool check)
        {
            for (int i = 0; i < chklistAvailableLicenses.Items.Count; i++)
            {
                chklistAvailableLicenses.Items[i].Checked = check;
            }
        }

        private void btnSelectAllCheckedOut_Click(object sender, EventArgs e)
        {
            SetCheckedOutLicensesCheckBox(true);
        }

        private void btnSelectNoneCheckedOut_Click(object sender, EventArgs e)
        {
            SetCheckedOutLicensesCheckBox(false);
        }

        private void SetCheckedOutLicensesCheckBox(bool check)
        {
            for (int i = 0; i < chklistCheckedOutLicenses.Items.Count; i++)
            {
                chklistCheckedOutLicenses.Items[i].Checked = check;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void chklistAvailableLicenses_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so copying CurrentValue into NewValue
            // cancels the change for items in the Unavailable group.
            if (chklistAvailableLicenses.Items[e.Index].Group == chklistAvailableLicenses.Groups[1])
            {
                e.NewValue = e.CurrentValue;
                return;
            }

            // CheckedIndices still reflects the old state: a count of 1 with NewValue Unchecked
            // means the last checked item is being cleared. Example: with two items checked,
            // unchecking one sees a count of 2 and the button stays enabled; unchecking the other
            // sees a count of 1 and disables it.
            if (chklistAvailableLicenses.CheckedIndices.Count == 1 && e.NewValue == CheckState.Unchecked)
            {
                btnCheckOut.Enabled = false;
                return;
            }

            btnCheckOut.Enabled = true;
        }

        private void chklistCheckedOutLicenses_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (chklistCheckedOutLicenses.Items[e.Index].Group == chklistCheckedOutLicenses.Groups[1])
            {
                e.NewValue = e.CurrentValue;
                return;
            }

            // Same rule as the server list, applied to btnCheckIn.
            if (chklistCheckedOutLicenses.CheckedIndices.Count == 1 && e.NewValue == CheckState.Unchecked)
            {
                btnCheckIn.Enabled = false;
                return;
            }

            btnCheckIn.Enabled = true;
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshData();
        }
        #endregion

        #region Helpers
        
        /// <summary>
        /// Called from the constructor and from the Refresh button; it follows the same worker and
        /// modal progress pattern as check-out.
        /// </summary>
        private void RefreshData()
        {
            _progressForm = new ProgressForm();

            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += backgroundWorker_RefreshData;
            _backgroundWorker.RunWorkerCompleted += backgroundWorker_RefreshDataCompleted;
            _backgroundWorker.RunWorkerAsync();

            _progressForm.Text = "Getting License Data";
            _progressForm.ShowDialog(this);
        }

        private void backgroundWorker_RefreshData(object sender, DoWorkEventArgs e)
        {
            _progressForm.WaitUntilReady();
            _progressForm.ShowMarqueeProgressBar();
            Thread.Sleep(3000);
        }

        private void backgroundWorker_RefreshDataCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Refresh only clears every checkbox in both lists; the ItemCheck handlers disable
            // each transfer button as its last checked item is cleared.
            SetServerLicensesCheckboxes(false);
            SetCheckedOutLicensesCheckBox(false);

            _progressForm.Dispose();
            _progressForm = null;
        }

        private void AddItem(ListView listView, ListViewItem listViewItem)
        {
            
            // The count check lets a list with fewer than two groups take items unstyled. Items in
            // group 1 are drawn in the system gray text color, and UseItemStyleForSubItems makes
            // their subitems use that color too.
            if (listView.Groups.Count > 1 && listViewItem.Group == listView.Groups[1])
            {
                listViewItem.ForeColor = System.Drawing.SystemColors.GrayText;
                listViewItem.UseItemStyleForSubItems = true;
            }
            listView.Items.Add(listViewItem);
        }
        #endregion
    }
}
