/*
 * Public entry point for checking and changing the license server setting from a host that
 * supplies a native window handle as the dialog owner. Each method and property builds a new
 * LicenseServerRegistry from the stored parameters, so no registry instance is kept between calls.
 * IsServerEstablished shows ServerSelectionForm only when no server is configured, while
 * ChangeServer always shows it in change mode.
 */
using System;
using System.Windows.Forms;
using PelraRo.Core.UI;
using PelraRo.Licensing.UI.Internal;

namespace PelraRo.Licensing.UI
{
    public sealed class LicenseServerRegistration
    {
        #region Private Members
        readonly LicenseServerRegistrationParams _registrationParams;
        #endregion

        public LicenseServerRegistration(LicenseServerRegistrationParams registrationParams)
        {
            _registrationParams = registrationParams;
        }

        public bool IsServerEstablished(IntPtr parentWindowHandle)
        {
            bool bIsServerEstablished = false;

            ILicenseServerRegistry serverRegistry = GetLicenseServerRegistry();
            // If the registry already reports a configuration, no dialog is shown and the method
            // returns true.
            bIsServerEstablished = serverRegistry.IsConfigured;

            if (!bIsServerEstablished)
            {
                var form = new ServerSelectionForm
                               {
                        Mode = ServerSelectionMode.InitializeServer,
                        LicenseServerRegistry = serverRegistry
                    };

                // HWnd wraps the raw handle so it can be passed to ShowDialog as the owner window.
                var parent = new HWnd(parentWindowHandle);
                // OK alone is not taken as success: IsConfigured is read again from the same
                // registry instance the form was given.
                if (form.ShowDialog(parent) == DialogResult.OK)
                {
                    bIsServerEstablished = serverRegistry.IsConfigured;
                }
            }

            return bIsServerEstablished;
        }

        public bool ChangeServer(IntPtr parentWindowHandle)
        {
            bool bIsServerEstablished = false;

            var form = new ServerSelectionForm();
            form.Mode = ServerSelectionMode.ChangeServer;
            form.LicenseServerRegistry = GetLicenseServerRegistry();

            var parent = new HWnd(parentWindowHandle);
            // Unlike IsServerEstablished, this returns true on OK without checking IsConfigured;
            // any other dialog result gives false.
            if (form.ShowDialog(parent) == DialogResult.OK)
            {
                bIsServerEstablished = true;
            }

            return bIsServerEstablished;
        }

        #region Properties

        public string Host
        {
            get
            {
                return GetLicenseServerRegistry().Host;
            }
        }

        public int CatalogServicePort
        {
            get
            {
                return GetLicenseServerRegistry().CatalogServicePort;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Creates a new registry on each call, so every access to Host or CatalogServicePort goes
        /// through a fresh instance.
        /// </summary>
        private ILicenseServerRegistry GetLicenseServerRegistry()
        {
            return new LicenseServerRegistry(_registrationParams);
        }
        #endregion
    }
}
