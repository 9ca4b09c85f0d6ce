/*
 * Acquires, validates, checks out, checks in and releases license uses through a license service
 * proxy, and turns the licensed modules into flags in GateKeeper.Modules. The static
 * _licenseUseTokens set ties the methods together: RequestUses fills it, IsUseAuthorized checks it
 * and may replace it, ReleaseUses and CheckInUse empty it, and CheckOutUse needs it filled before
 * it can check out. Each service call creates a proxy from the catalog for the acting server, the
 * selected server or localhost. The proxy is closed when the work succeeds and aborted in a
 * finally block when an exception left it open. Each outcome is recorded as a status string
 * through Set_Connection_State, and exceptions are logged, often with a message box, instead of
 * reaching the caller.
 */
using Sage.BankingCloud.Common;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using Sage.Diagnostics;
using PelraRo.HostingFramework.Proxy.Advanced;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.LicensingHelper;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalriRix.MasterBuilder.AppInit
{
    /// <summary>
    /// All members are static, so every caller in the process shares the one held token set and the
    /// one status string.
    /// </summary>
    class LicenseManagement
    {
        #region Private/internal variables and constants
        /// <summary>
        /// The license use tokens currently held by this client.
        /// </summary>
        private static IEnumerable<LicenseUseToken> _licenseUseTokens = null;
        #endregion

        #region Public variables and constants
        /// <summary>
        /// This string describes the current condition of the license and its license server.
        /// </summary>
        public static string LicenseServerConnectionState = string.Empty;
        private static string mQADiagnosticText = string.Empty;

        #endregion

        #region S3A methods
        #region License management methods
        /// <summary>
        /// Request one or more license use for ourselves.
        /// </summary>
        public static bool RequestUses()
        {
            #region local variables
            // These two flags decide both the final connection state and the return value at the
            // end of the method.
            bool requestSuccessful = false;
            bool forceMasterShutdown = false;
            #endregion

            if (LicenseOverride())
            {
                EnableAllGateKeeperModules();
                return true;
            }
            else
            {
                try
                {
                    #region License acquisition protocol
                    // After a normal run the proxy is closed and set to null, so the finally
                    // aborts it only when an exception stopped the flow earlier. That exception
                    // then reaches the outer catch, which shows the communication failure text.
                    LicenseServiceProxy proxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
                    #region Code (try)
                    try
                    {
                        // The installed licenses for the current product edition are looked up
                        // first, and all of them are requested in one call. The response can
                        // therefore carry tokens for optional modules as well as for the CORE
                        // license.
                        IEnumerable<LicenseInfo> l = proxy.GetInstalledLicenseInfo(ProductProperties.GetProduct(GateKeeper.GetProductEdition().ToString()));
                        IEnumerable<LicenseUseToken> lutsReceived1 = proxy.RequestUses(l.Select(x => x.License));

                        // SingleOrDefault returns null when no token has LicenseId CORE, and
                        // throws when more than one does. That exception ends in the outer catch
                        // and is reported as a communication failure.
                        LicenseUseToken lutCORE1 = lutsReceived1.SingleOrDefault(x => x.License.LicenseId == "CORE");

                        if (lutCORE1 != null)
                        {
                            switch (lutCORE1.AuthorizationStatus)
                            {
                                case AuthorizationStatus.Authorized:
                                    // Success depends only on the CORE token's status. The kept
                                    // set below is a deferred LINQ Where over the received tokens,
                                    // so it filters them again each time it is enumerated.
                                    requestSuccessful = true;
                                    //
                                    // Don't keep license use tokens that were authorized for other product options.
                                    //
                                    _licenseUseTokens = lutsReceived1.Where(x => x.AuthorizationStatus == AuthorizationStatus.Authorized);
                                    //
                                    // Retrieve the list of available modules and save the info in static variables.
                                    //
                                    ModuleEntitlement entitledModules = ModuleManager.GetModulesFromEntitlement(l, proxy.GetRegistrationInfo());
                                    // Module flags come from the installed license info and the
                                    // registration info, not from which tokens were authorized.
                                    SetGateKeeperModules(entitledModules);
                                    // The expiring flag, the expiration date as a short date
                                    // string and the modules are cached. A later request that gets
                                    // no CORE token reads them back with GetRegistryLicenseInfo
                                    // and parses that date string to decide whether the
                                    // subscription lapsed.
                                    RegistrySubscriptionLicense.SetRegistryLicenseInfo(lutCORE1.License.IsExpiringLicense, lutCORE1.License.ExpirationDate.Date.ToShortDateString(), entitledModules);
                                    break;
                                // For each non-authorized CORE status, all received tokens are
                                // handed back with RelinquishUses before the message is shown,
                                // including tokens authorized for other options. _licenseUseTokens
                                // keeps whatever it held before.
                                case AuthorizationStatus.CannotGetGuaranteedResponse:
                                    requestSuccessful = false;
                                    proxy.RelinquishUses(lutsReceived1);

                                    MBMessageBox.mbMsgBox("There aren't any available product license uses on the designated license server, " + ServerProperties.GetActingServerName() + ". Please try again later.");
                                    break;
                                case AuthorizationStatus.OperationDeniedForOriginator:
                                    requestSuccessful = false;
                                    proxy.RelinquishUses(lutsReceived1);
                                    MBMessageBox.mbMsgBox("All requests for product license uses are being rejected by the license server, " + ServerProperties.GetActingServerName() + ". Please contact your administrator or try again later.");
                                    break;
                                // Any other status ends here, and its name is put into the message
                                // so the exact value is visible.
                                default:
                                    requestSuccessful = false;
                                    proxy.RelinquishUses(lutsReceived1);

                                    StringBuilder sb = new StringBuilder();
                                    sb.Append("Unable to continue due to an unexpected error that occured in the " + GateKeeper.FullProdName + " licensing system. ");
                                    sb.Append("The request for a product license use returned the value of '" + lutCORE1.AuthorizationStatus.ToString() + "'.\r\n\n");
                                    sb.Append("It's possible that this issue can be resolved by exiting " + GateKeeper.FullProdName + ", ");
                                    sb.Append("restarting the " + GateKeeper.FullProdName + " SQL Hosting Framework service ");
                                    sb.Append("on the license server, " + ServerProperties.GetActingServerName() + ", and then trying again. ");
                                    sb.Append("Please contact " + GateKeeper.FullProdName + " technical support for additional assistance.");
                                    MBMessageBox.mbMsgBox(sb.ToString());
                                    break;
                            }
                        }
                        else
                        {
                            requestSuccessful = false;
                            // With no CORE token, all received tokens are still relinquished. Only
                            // then does the code choose between recovering a lost checkout and
                            // explaining the missing license.
                            proxy.RelinquishUses(lutsReceived1);
                            //
                            // No CORE license use was returned. If this computer had a checked out license use that was lost,
                            //  re-establish the checked out use; otherwise explain to the user what happened.
                            //
                            if (ServerConnection.HasCheckedOutLicense)
                            {
                                //
                                // We had a checked out license and lost it. Reset the acting server and check out a new use.
                                //
                                ServerProperties.ActingServerChanged();
                                // The flag is cleared before CheckOutUse runs, and CheckOutUse
                                // calls RequestUses again. If that second request also lacks a
                                // CORE token, the cleared flag sends it to the explanation branch
                                // instead of back here, so the recursion stops after one level.
                                ServerConnection.HasCheckedOutLicense = false;

                                if (CheckOutUse())
                                {
                                    requestSuccessful = true;
                                }
                                else
                                {
                                    requestSuccessful = false;
                                    MBMessageBox.mbMsgBox("Your checked out license use has been lost by this computer and could not be recovered from the license server. You are no longer operating with a checked out license use.");
                                }
                                // The main menu refreshes its checkout and check-in options
                                // whatever the recovery outcome, since HasCheckedOutLicense may
                                // have changed either way.
                                MBMainMenu.DefInstance.SetLicenseCheckoutCheckinOptions();
                            }
                            else
                            {
                                //
                                // No CORE license was found on the license server.
                                // Confirm whether or not the company's license subscription has expired.
                                //
                                #region First, check to see if the remote client is in our internal license cache (the registry).
                                #region Code for sub
                                bool isAnExpiringLicense;
                                string licenseExpirationDate = string.Empty;
                                ModuleEntitlement entitledModules;

                                // Reads the values cached by SetRegistryLicenseInfo on the last
                                // authorized request. This branch runs only when the server
                                // returned no CORE token and no checkout was held.
                                RegistrySubscriptionLicense.GetRegistryLicenseInfo(out isAnExpiringLicense, out licenseExpirationDate, out entitledModules);

                                bool subscriptionIsExpired = false;
                                // When the cached license is not marked as expiring,
                                // subscriptionIsExpired stays false and the user gets the
                                // no-activated-licenses message below.
                                if (isAnExpiringLicense)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    if (licenseExpirationDate.Length > 0)
                                    {
                                        DateTime expDate = default(DateTime);
                                        // If the cached string cannot be parsed, the exception is
                                        // swallowed and expDate keeps default(DateTime), the
                                        // minimum date. That date is earlier than tomorrow, so an
                                        // unreadable date counts as expired.
                                        try { expDate = Convert.ToDateTime(licenseExpirationDate).Date; }
                                        catch { }
                                        // The cutoff is now plus one day, so a cached date of
                                        // today or tomorrow counts as expired. Example: at 10:00,
                                        // a date of tomorrow means midnight tomorrow, which is
                                        // earlier than 10:00 tomorrow, so it is expired; a date
                                        // two days ahead is not.
                                        if (expDate < DateTime.Now.AddDays(1))
                                        {
                                            subscriptionIsExpired = true;
                                            sb.Append("Your license expired on " + expDate.ToString("MMMM dd, yyyy") + ". ");
                                        }
                                    }
                                    else
                                    {
                                        // An expiring license with an empty cached date is treated
                                        // as expired, and the message gives no date.
                                        subscriptionIsExpired = true;
                                        sb.Append("Your license appears to have expired. ");
                                    }
                                    if (subscriptionIsExpired)
                                    {
                                        sb.Append("Until your administrator renews your license subscription, you have read-only access to the program.\r\n\n");
                                        sb.Append("If you moved your license server to a different computer, click the Change License Server link in the Home window, and then update your license information.");

                                        MBMessageBox.mbMsgBox(sb.ToString());

                                        requestSuccessful = false;
                                        // With this flag, RequestUses returns true and sets state
                                        // 6 even though no use was acquired. The global flags mark
                                        // the subscription as expired and turn off editing of
                                        // posted transactions, and IsUseAuthorized returns true
                                        // while IsExpiredSubscription is set.
                                        forceMasterShutdown = true;
                                        GlobalConstants.IsExpiredSubscription = true;
                                        GlobalConstants.EditingPostedTransactionsEnabled = false;

                                        // Module flags are taken from the registry cache, because
                                        // in this path no entitlement was read from the server.
                                        SetGateKeeperModules(entitledModules);
                                    }
                                }

                                #endregion
                                #endregion

                                // Either the cached license was not expiring or its date is later
                                // than tomorrow. Both cases are reported as the server having no
                                // activated licenses.
                                if (!subscriptionIsExpired)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    sb.Append("Unable to continue. The designated license server, " + ServerProperties.GetActingServerName() + ", doesn't have any activated product licenses.\r\n\n");
                                    sb.Append("If the license server has been moved to a different computer, click the Change License Server link on the lower right of the main " + GateKeeper.FullProdName + " window to identify the new license server.\r\n\n");
                                    sb.Append("Otherwise, open the License Administration program on the license server and click the 'Update license information' link to acquire your product licenses from Sage.");

                                    MBMessageBox.mbMsgBox(sb.ToString());
                                }
                            }
                        }
                        // Every path through the switch and the no-CORE branch reaches this point,
                        // so the proxy closes normally even when the request failed. Setting it to
                        // null keeps the finally from aborting it.
                        proxy.Close();
                        proxy = null;
                    }
                    #endregion
                    finally
                    {
                        if (proxy != null)
                        {
                            proxy.Abort();
                            proxy = null;
                        }
                    }
                    #endregion
                }
                #region Code (catch)
                catch (Exception ex)
                {
                    // Exceptions from creating the proxy or from the service calls land here, and
                    // requestSuccessful is forced to false before the communication failure text
                    // is shown.
                    Log.Exception(ex);
                    requestSuccessful = false;
                    MBMessageBox.mbMsgBox(GetCommunicationFailureMessageText());
                }
                #endregion
            }
            // A successful request reports 5 when the use is checked out and 2 otherwise. An
            // expired subscription reports 6, and every other outcome reports 1.
            if (requestSuccessful)
            {
                if (ServerConnection.HasCheckedOutLicense)
                {
                    Set_Connection_State(5);
                }
                else
                {
                    Set_Connection_State(2);
                }
            }
            else if (forceMasterShutdown)
            {
                Set_Connection_State(6);
            }
            else
            {
                Set_Connection_State(1);
            }
            // True means the program may go on, either holding a use or in read-only access after
            // an expired subscription.
            return requestSuccessful || forceMasterShutdown;
        }

        /// <summary>
        /// Validate a client's received license use tickets.
        /// </summary>
        public static bool IsUseAuthorized()
        {
            if (LicenseOverride())
            {
                return true;
            }
            else
            {
                bool authorizationStatus = false;
                // With no held tokens, no server is contacted, no message is shown and the state
                // is unchanged. The result then depends only on IsExpiredSubscription.
                if (_licenseUseTokens != null)
                {
                    try
                    {
                        LicenseServiceProxy proxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
                        #region Code (try)
                        try
                        {
                            // The held CORE token is checked with the server. If it is no longer
                            // accepted, one fresh request is made on the same proxy before giving
                            // up.
                            LicenseUseToken lutCORE = _licenseUseTokens.SingleOrDefault(x => x.License.LicenseId == "CORE");
                            authorizationStatus = proxy.IsUseAuthorized(lutCORE);
                            if (!authorizationStatus)
                            {
                                #region This code is our first request made, if it was unauthorized try once more
                                // Errors in the retry are logged and swallowed, so the proxy still
                                // reaches Close and the lost-communication warning can still be
                                // shown.
                                try
                                {
                                    //
                                    // Try a new request.
                                    //
                                    IEnumerable<LicenseInfo> l = proxy.GetInstalledLicenseInfo(ProductProperties.GetProduct(GateKeeper.GetProductEdition().ToString()));
                                    IEnumerable<LicenseUseToken> lutsReceived2 = proxy.RequestUses(l.Select(x => x.License));

                                    LicenseUseToken lutCORE2 = lutsReceived2.SingleOrDefault(x => x.License.LicenseId == "CORE");

                                    if (lutCORE2 != null)
                                    {
                                        // On an authorized retry, the held tokens are replaced and
                                        // the state is reset to 2. Otherwise all tokens from the
                                        // retry are relinquished and authorizationStatus stays
                                        // false.
                                        if (lutCORE2.AuthorizationStatus == AuthorizationStatus.Authorized)
                                        {
                                            //
                                            // Don't keep license use tokens that were authorized for other product options.
                                            //
                                            _licenseUseTokens = lutsReceived2.Where(x => x.AuthorizationStatus == AuthorizationStatus.Authorized);
                                            Set_Connection_State(2);
                                            authorizationStatus = true;
                                        }
                                        else
                                        {
                                            proxy.RelinquishUses(lutsReceived2);
                                        }
                                    }
                                    else
                                    {
                                        proxy.RelinquishUses(lutsReceived2);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Log.Exception(ex);
                                }
                                #endregion
                            }
                            proxy.Close();
                            proxy = null;
                        }
                        #endregion
                        finally
                        {
                            if (proxy != null)
                            {
                                proxy.Abort();
                                proxy = null;
                            }
                        }
                    }
                    catch (Exception ex) 
                    {
                        // Failures while creating the proxy or checking the token are only logged.
                        // authorizationStatus stays false, which leads to the warning below.
                        Log.Exception(ex);
                    };
                    if (!authorizationStatus)
                    {
                        // Every call that ends unauthorized sets state 4 and shows this warning,
                        // so repeated checks while disconnected show it each time.
                        Set_Connection_State(4);

                        StringBuilder sb = new StringBuilder();
                        sb.Append("Your computer lost communication with the designated license server. ");
                        sb.Append("You are restricted from opening any new menu options while in this condition. ");
                        sb.Append("You will automatically regain normal use of " + GateKeeper.FullProdName + " when communication is re-established.");

                        using (ScrollableMessage msgCommunicationRestored = new ScrollableMessage(
                            GateKeeper.FullProdName,
                            DatabaseConnection.singleton.Database,
                            GlobalConstants.dpiFactor))
                        {
                            msgCommunicationRestored.SetHelpSystem = HelpSystem.RalviZo;
                            msgCommunicationRestored.SetHelpEdition = GateKeeper.GetProductEdition();
                            msgCommunicationRestored.Show(sb.ToString(),
                                                          ScrollableMessage.MsgBoxIcon.Exclamation,
                                                          true, 1017);
                        }
                    }
                }
                // An expired subscription keeps the program usable in read-only access even when
                // the server check failed.
                return authorizationStatus || GlobalConstants.IsExpiredSubscription;
            }
        }

        /// <summary>
        /// Giving back our license for other clients to use. Called when we are closing the program.
        /// </summary>
        public static void ReleaseUses()
        {
            if (LicenseOverride())
            {
                return;
            }
            else
            {
                // With no tokens held nothing is sent, so a second call after a successful release
                // does nothing.
                if (_licenseUseTokens != null)
                {
                    try
                    {
                        LicenseServiceProxy proxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
                        #region Code (try)
                        try
                        {
                            // The tokens are cleared only after RelinquishUses returns. If it
                            // throws, the finally aborts the proxy, the state update below is
                            // skipped, the catch logs the error, and the tokens stay held.
                            proxy.RelinquishUses(_licenseUseTokens);
                            _licenseUseTokens = null;

                            proxy.Close();
                            proxy = null;
                        }
                        #endregion
                        finally
                        {
                            if (proxy != null)
                            {
                                proxy.Abort();
                                proxy = null;
                            }
                        }
                        // NOTE: We have to reset the LicenseServerStatus here, in other methods that don't reference this
                        //  knowledge, this could be overwritten with the wrong status. 
                        Set_Connection_State(3);
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex);
                    };
                }
            }
        }
        /// <summary>
        /// Using this method for checking out a use of the license to be used for an extended period of time.
        /// </summary>
        public static bool CheckOutUse()
        {
            if (LicenseOverride())
            {
                return true;
            }
            else
            {
                bool checkOutSuccessful = false;

                //
                // Request license uses first if none are held yet.
                //
                if (_licenseUseTokens == null)
                {
                    // RequestUses may show its own messages and can leave _licenseUseTokens null.
                    // In that case the condition below fails and false is returned with no further
                    // message.
                    RequestUses();
                }

                // IsUseAuthorized checks the held CORE token again and may replace the token set
                // before it is checked out.
                if (_licenseUseTokens != null && IsUseAuthorized())
                {
                    #region Check out our already requested license tokens
                    try
                    {
                        // The checkout is sent to the license service on localhost at the default
                        // service port, not to the acting server.
                        LicenseServiceProxy proxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog("localhost", ServerConnection.GetDefaultServicePortNumber());
                        #region Code (try)
                        try
                        {
                            #region Checkout from License Use Token Server
                            proxy.CheckOutUses(_licenseUseTokens);
                            proxy.Close();
                            proxy = null;
                            #endregion
                        }
                        #region Code (catch)
                        catch (Exception ex)
                        {
                            Log.Exception(ex, "License Checkout: Communication problem during check out.", "");
                            // The error is rethrown after logging, so the outer catch shows the
                            // communication message. The flag and state updates below are skipped.
                            throw;
                        }
                        #endregion
                        finally
                        {
                            if (proxy != null)
                            {
                                proxy.Abort();
                                proxy = null;
                            }
                        }
                        #endregion
                        // These run only after a successful checkout. The flag is set before
                        // RequestUses, so that request reads the acting server after
                        // ActingServerChanged and, when authorized, ends in state 5.
                        ServerProperties.ActingServerChanged();
                        ServerConnection.HasCheckedOutLicense = true;
                        //
                        // Check in the standard use token and request a new one.
                        //
                        RequestUses();
                        checkOutSuccessful = true;
                    }
                    #region Code (catch)
                    catch (Exception ex)
                    {
                        Log.Exception(ex, "License Checkout: Error occurred checking out the license use.", "");
                        MBMessageBox.mbMsgBox(GetCommunicationFailureMessageText());
                    }
                    #endregion
                    #endregion
                }
                return checkOutSuccessful;
            }
        }

        /// <summary>
        /// Using this method releases a license use that was checked out for an extended period of time.
        /// </summary>
        public static bool CheckInUse()
        {
            if (LicenseOverride())
            {
                return true;
            }
            else
            {
                bool checkInSuccessful = false;
                // This is captured before the tokens are cleared, so a standard use is requested
                // again only if one was held when check-in began.
                bool requestStandardUse = _licenseUseTokens != null;

                try
                {
                    // The use-token proxy points at the selected server, and the checkout proxy
                    // points at localhost on the default port. Both are closed in the try and
                    // aborted in the finally if still open.
                    LicenseServiceProxy proxyForUseToken = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetSelectedServerName(), ServerProperties.GetSelectedPortNumber());
                    LicenseServiceProxy proxyForCheckoutToken = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog("localhost", ServerConnection.GetDefaultServicePortNumber());
                    #region Code (try)
                    try
                    {
                        #region Checkin to License Use Token Server

                        // The tokens this client has checked out are fetched from the selected
                        // server and checked in through the local service. Then any standard uses
                        // the server still lists for the client are relinquished.
                        IEnumerable<LicenseUseToken> checkedOutLicenses = proxyForUseToken.GetCheckOutTokensForClient();
                        proxyForCheckoutToken.CheckInUses(checkedOutLicenses);

                        IEnumerable<LicenseUseToken> requestedUses = proxyForUseToken.GetRequestedUsesForClient();
                        proxyForUseToken.RelinquishUses(requestedUses);

                        _licenseUseTokens = null;

                        proxyForUseToken.Close();
                        proxyForUseToken = null;

                        proxyForCheckoutToken.Close();
                        proxyForCheckoutToken = null;

                        // ActingServerChanged is called and the flag is cleared before
                        // RequestUses, which reads the acting server name and port.
                        ServerProperties.ActingServerChanged();
                        ServerConnection.HasCheckedOutLicense = false;
                        if (requestStandardUse)
                        {
                            RequestUses();
                        }
                        // The state set here replaces whatever RequestUses set: 2 when tokens came
                        // back, 1 otherwise.
                        if (_licenseUseTokens != null)
                        {
                            Set_Connection_State(2);
                        }
                        else
                        {
                            Set_Connection_State(1);
                        }
                        checkInSuccessful = true;
                        #endregion
                    }
                    #region Code (catch)
                    catch (Exception ex)
                    {
                        Log.Exception(ex, "License Checkin: Communication problem during check in.", "");
                        // The error is rethrown so the outer catch shows the communication
                        // message. checkInSuccessful stays false and the flag keeps its old value.
                        throw;
                    }
                    #endregion
                    finally
                    {
                        if (proxyForUseToken != null)
                        {
                            proxyForUseToken.Abort();
                            proxyForUseToken = null;
                        }
                        if (proxyForCheckoutToken != null)
                        {
                            proxyForCheckoutToken.Abort();
                            proxyForCheckoutToken = null;
                        }
                    }
                    #endregion
                }
                #region Code (catch)
                catch (Exception ex)
                {
                    Log.Exception(ex, "License Checkin protocol: Exception happens.", "");
                    MBMessageBox.mbMsgBox(GetCommunicationFailureMessageText());
                }
                #endregion
                return checkInSuccessful;
            }
        }

        /// <summary>
        /// Change the enabled/disabled status of Gatekeeper modules according to the entitle module.
        /// </summary>
        public static void SetModuleAvailability()
        {
            if (LicenseOverride())
            {
                Set_Connection_State(0);
                // Makes all modules available.
                EnableAllGateKeeperModules();
            }
            else
            {
                #region Update which Gatekeeper modules are available based on the license use token
                try
                {
                    LicenseServiceProxy proxy = CatalogedServiceProxyFactory<LicenseServiceProxy, LicenseServiceProxyFactoryParams>.CreateFromCatalog(ServerProperties.GetActingServerName(), ServerProperties.GetActingPortNumber());
                    #region Code (try)
                    try
                    {
                        // Module flags are refreshed from the installed licenses and the
                        // registration info without requesting any use. The state therefore
                        // becomes 5 with a checkout and 1 otherwise, never 2.
                        IEnumerable<LicenseInfo> l = proxy.GetInstalledLicenseInfo(ProductProperties.GetProduct(GateKeeper.GetProductEdition().ToString()));
                        SetGateKeeperModules(ModuleManager.GetModulesFromEntitlement(l, proxy.GetRegistrationInfo()));
                        if (ServerConnection.HasCheckedOutLicense)
                        {
                            Set_Connection_State(5);
                        }
                        else
                        {
                            Set_Connection_State(1);
                        }
                        proxy.Close();
                        proxy = null;
                    }
                    finally
                    {
                        if (proxy != null)
                        {
                            proxy.Abort();
                            proxy = null;
                        }
                    }
                    #endregion
                }
                #region Code (catch)
                catch (Exception ex)
                {
                    Log.Exception(ex, "License Management: Unable to update module availability.", "");

                    // On failure the module flags keep their previous values and the state becomes
                    // 0.
                    Set_Connection_State(0);
                }
                #endregion
                #endregion
            }
        }
       /// <summary>
        /// Disables the GateKeeper modules that dictate availability to menu items.
        /// </summary>
        public static void ClearModuleAvailability()
        {
            // Entries 1 through 7 are cleared; entry 0 and any entries above 7 are not touched.
            for (int i = 1; i <= 7; i++)
            {
                GateKeeper.Modules[i] = false;
            }
        }

        /// <summary>
        /// Gather the message that will be displayed to inform the user of communication error.
        /// </summary>
        public static string GetCommunicationFailureMessageText()
        {
            StringBuilder sb = new StringBuilder();
            // The server name and port in the text come from the acting server at the moment the
            // text is built.
            sb.Append("Unable to continue. " + GateKeeper.FullProdName + " can't communicate with the designated license server." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
            sb.Append("Possible causes are: the licensing service, " + GateKeeper.FullProdName + " SQL Hosting Framework, is not currently running on the license server; ");
            sb.Append("the license server, " + ServerProperties.GetActingServerName() + ", is not available; ");
            sb.Append("or the license server is not open for communication on port number " + ServerProperties.GetActingPortNumber().ToString() + ".");
            return sb.ToString();
        }

        /// <summary>
        /// Records a specific type of status message based on the passed parameter.
        /// </summary>
        public static void Set_Connection_State(int intConnectionSatus)
        {
            // Codes 0 to 6 map to fixed status strings, and any other value leaves
            // LicenseServerConnectionState unchanged. Example: RequestUses on an expired
            // subscription passes 6, and the status then says the subscription is expired.
            if (intConnectionSatus == 0)
            {
                LicenseServerConnectionState = "Connection not established";
            }
            else if (intConnectionSatus == 1)
            {
                LicenseServerConnectionState = "License use not acquired";
            }
            else if (intConnectionSatus == 2)
            {
                LicenseServerConnectionState = "License use acquired from server";
            }
            else if (intConnectionSatus == 3)
            {
                LicenseServerConnectionState = "License use returned to server";
            }
            else if (intConnectionSatus == 4)
            {
                LicenseServerConnectionState = "License use lost from server";
            }
            else if (intConnectionSatus == 5)
            {
                LicenseServerConnectionState = "License use is checked out";
            }
            else if (intConnectionSatus == 6)
            {
                LicenseServerConnectionState = "License use subscription is expired";
            }
        }

        /// <summary>
        /// Determines whether to bypass the standard licensing system. This is used to override a normal license and enable access to all modules without accessing a license server.
        /// </summary>
        private static bool LicenseOverride()
        {
            return false;
        }

        /// <summary>
        /// Override the license acquisition protocols by enabling all GateKeeper modules
        /// </summary>
        private static void EnableAllGateKeeperModules()
        {
            // Sets every Modules entry from the integer value of ModuleID.Estimating through that
            // of ModuleID.Mobility, inclusive. Entries outside that range keep their values.
            for (int i = (int)ModuleID.Estimating; i <= (int)ModuleID.Mobility; i++)
            {
                GateKeeper.Modules[i] = true;
            }
        }

        /// <summary>
        /// Set each GateKeeper module to be available or not available.
        /// </summary>
        /// <param name="entitledModules">Module available entitled by the license server</param>
        private static void SetGateKeeperModules(ModuleEntitlement entitledModules)
        {
            // The Jobsite flag takes the entitlement's DocumentControl value, while each other
            // flag uses the entitlement field of the same name. Modules entries not listed here
            // keep their values.
            GateKeeper.Modules[(int)ModuleID.Jobsite] = entitledModules.DocumentControl;
            GateKeeper.Modules[(int)ModuleID.Equipment] = entitledModules.Equipment;
            GateKeeper.Modules[(int)ModuleID.Estimating] = entitledModules.Estimating;
            GateKeeper.Modules[(int)ModuleID.Service] = entitledModules.Service;
            GateKeeper.Modules[(int)ModuleID.Inventory] = entitledModules.Inventory;
            GateKeeper.Modules[(int)ModuleID.PluginForAct] = entitledModules.PluginForAct;
            GateKeeper.Modules[(int)ModuleID.Mobility] = entitledModules.Mobility;
        }
        #endregion
        #endregion
    }
}
