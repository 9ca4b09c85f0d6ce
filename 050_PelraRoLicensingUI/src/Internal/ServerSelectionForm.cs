/*
 * Builds a fixed-size modal dialog in code, with a host text box and a port spinner. The caller
 * sets Mode and LicenseServerRegistry before showing it. The registry fills both fields, receives
 * the trimmed host and the port through Configure on OK, and handles every help request. The form
 * picks the help context from Mode, or from the blank-host check.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelraRo.Licensing.UI.Internal
{
    /// <summary>
    /// Chooses the help context: InitializeServer maps to ServerInputSelection, and ChangeServer
    /// maps to SageLicenseService.
    /// </summary>
    internal enum ServerSelectionMode
    {
        InitializeServer,
        ChangeServer
    }

    /// <summary>
    /// Asks for the licence server's host and port and stores them in the registry on OK. A blank
    /// host is refused (and its help shown).
    /// </summary>
    internal sealed class ServerSelectionForm : Form
    {
        private readonly TextBox _txtHost = new TextBox { Location = new Point(90, 12), Width = 200 };
        /// <summary>
        /// The spinner only accepts 1 to 65535, the TCP port range, so the port passed to Configure
        /// is always inside it.
        /// </summary>
        private readonly NumericUpDown _numPort = new NumericUpDown { Location = new Point(90, 40), Width = 80, Minimum = 1, Maximum = 65535 };
        private ILicenseServerRegistry _licenseServerRegistry;

        public ServerSelectionForm()
        {
            Text = "License Server";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            HelpButton = true;
            ClientSize = new Size(300, 105);
            Button btnOk = new Button { Text = "OK", Location = new Point(134, 72) };
            // Cancel closes the dialog through its DialogResult without touching the registry. OK
            // has no DialogResult, so the form stays open until btnOk_Click sets one.
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(215, 72), DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Server:", Location = new Point(12, 15), AutoSize = true }, _txtHost,
                new Label { Text = "Port:", Location = new Point(12, 43), AutoSize = true }, _numPort,
                btnOk, btnCancel
            });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            // The help button and F1 both raise HelpRequested. Nothing is shown until
            // LicenseServerRegistry has been set, because Help ignores the request while it is
            // null.
            HelpRequested += (sender, e) => Help(Mode == ServerSelectionMode.InitializeServer ? LicensingHelpContext.ServerInputSelection : LicensingHelpContext.SageLicenseService, e);
        }

        public ServerSelectionMode Mode { get; set; }

        public ILicenseServerRegistry LicenseServerRegistry
        {
            get { return _licenseServerRegistry; }
            // The value is used at once, so null throws here.
            set
            {
                _licenseServerRegistry = value;
                _txtHost.Text = value.Host;
                // Setting NumericUpDown.Value outside its range throws, so the stored port is
                // clamped first. For example, 0 becomes 1 and 70000 becomes 65535.
                _numPort.Value = Math.Max(_numPort.Minimum, Math.Min(_numPort.Maximum, value.CatalogServicePort));
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A host of only spaces counts as blank. The dialog stays open and the
            // ServerNameInputBlank help is raised.
            if (_txtHost.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Enter the name or address of the license server.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Help(LicensingHelpContext.ServerNameInputBlank, null);
                return;
            }
            // LicenseServerRegistry must have been set before OK is clicked, because Configure is
            // called on it directly.
            _licenseServerRegistry.Configure(_txtHost.Text.Trim(), (int)_numPort.Value);
            DialogResult = DialogResult.OK;
        }

        private void Help(LicensingHelpContext context, HelpEventArgs e)
        {
            if (_licenseServerRegistry != null)
                _licenseServerRegistry.LicensingHelpHandler(this, new LicensingHelpEventArgs(context, e));
        }
    }
}
