using System;
using System.Windows.Forms;

namespace PelraRo.Licensing.UI
{
    /// <summary>
    /// Where in the licensing windows help was asked for.
    /// </summary>
    public enum LicensingHelpContext
    {
        General,
        NetworkServerLocation,
        PerUserServerLocation,
        LicenseServerEditor,
        SageLicenseService,
        ProxyError,
        LicenseCheckoutFailure,
        RegistrationDisplay,
        ServerNameInputBlank,
        ServerConfigurationFailure,
        ServerInputSelection,
        ServiceActivation,
        CheckOut
    }

    public sealed class LicensingHelpEventArgs : EventArgs
    {
        public LicensingHelpEventArgs(LicensingHelpContext context, HelpEventArgs helpEventArgs)
        {
            Context = context;
            HelpEventArgs = helpEventArgs;
        }

        public LicensingHelpContext Context { get; private set; }

        /// <summary>
        /// The window's own help request, if help came from one (else null).
        /// </summary>
        public HelpEventArgs HelpEventArgs { get; private set; }
    }

    /// <summary>
    /// Lets the product show its own help topic for a licensing window.
    /// </summary>
    public delegate void LicensingHelpHandler(object sender, LicensingHelpEventArgs eventArgs);
}
