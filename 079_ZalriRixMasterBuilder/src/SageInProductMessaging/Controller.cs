/*
 * Manages in-product messages for the desktop application through a lazily built
 * InProductMessageController. The first use of IpmController reads optional QA overrides from a
 * shared data file, saves the chosen server level to the app config, and then creates the
 * controller. RefreshMessages pulls messages for this customer, product and version from the
 * server. GetMessages reads them back, dismisses categories the user opted out of, recounts them
 * and raises OnMessagesChanged when a count moves. UserPreferences loads and saves those opt-outs
 * as XML in the user's data folder, and ErrorLog forwards the controller's log text to the shared
 * Log.
 */
using Sage.InProductMessaging;
using Sage.InProductMessaging.Interface;
using Sage.Diagnostics;
using ZalriRix.LicensingHelper;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZalriRix.BusinessLogic.Functions;
using ZalriRix.MasterBuilder.AppInit;

namespace ZalriRix.MasterBuilder.SageInProductMessaging
{
    /// <summary>
    /// Static facade, so all of its state is process-wide and is filled in lazily on first access.
    /// </summary>
    public static class Controller
    {
        const string ProductLine = "Sage 100 Contractor";

        /// <summary>
        /// Stays Production unless GetQAFileSettings finds a QA domain or a QA file.
        /// </summary>
        static Sage.InProductMessaging.ServerConfig _ipmServer = ServerConfig.Production;

        /// <summary>
        /// Left null until CustomerID or a CUSTOMER_ID line in the QA file sets it, and never reset
        /// afterwards.
        /// </summary>
        static string _customerID = null;

        static string _product = null;

        static string _language = null;

        static Version _productVersion = null;

        /// <summary>
        /// Passed to RefreshMessages together with IsTrialVersion as fixed flags; neither is read
        /// from licensing.
        /// </summary>
        const bool HasPayroll = false;

        const bool IsTrialVersion = false;

        public enum CycleType
        {
            Never,
            Midnight,
            Hourly,
            EveryMinute
        }

        /// <summary>
        /// Exposed through RefreshCycle and changed only by a REFRESH_CYCLE line in the QA file.
        /// </summary>
        static CycleType _refreshCycle = CycleType.Hourly;

        /// <summary>
        /// Comes from the last two digits of the customer ID, so it is set only once IpmController
        /// has been built.
        /// </summary>
        static int _refreshMinute = 0;

        /// <summary>
        /// These three counts are recomputed by GetMessages and start at zero until it first
        /// succeeds.
        /// </summary>
        static int _numberOfMessages = 0;

        static int _numberOfNewMessages = 0;

        static int _numberOfNewCriticalMessages = 0;

        public static CycleType RefreshCycle { get { return _refreshCycle; } }
        public static int RefreshMinute { get { return _refreshMinute; } }
        public static int NumberOfMessages { get { return _numberOfMessages; } }
        public static int NumberOfNewMessages { get { return _numberOfNewMessages; } }
        public static int NumberOfNewCriticalMessages { get { return _numberOfNewCriticalMessages; } }

        /// <summary>
        /// Raised with a null sender, and only when at least one of the three counts differs from
        /// its previous value.
        /// </summary>
        public static event EventHandler OnMessagesChanged;

        static Sage.InProductMessaging.InProductMessageController _ipmController = null;
        public static Sage.InProductMessaging.InProductMessageController IpmController
        {
            get
            {
                // GetQAFileSettings must run before CustomerID is read, so that a CUSTOMER_ID
                // override is already stored and the registration lookup is skipped.
                if (_ipmController == null)
                {
                    // QA File Settings
                    GetQAFileSettings();

                    // CustomerID always has ten characters, so Substring(8) takes the last two,
                    // e.g. the fallback "0101010101" gives "01".
                    _refreshMinute = (int)MBString.Str_Num_Val(CustomerID.Substring(8));

                    // Debugging
                    int interval = (int)_ipmServer;
                    // Saves the enum's integer value, and refreshes the appSettings section,
                    // before the controller is constructed.
                    UpdateAppConfigSetting("InProductMessageServerLevel", interval.ToString());

                    // ErrorLog adapts the controller's logging to the application's Log class.
                    _ipmController = new InProductMessageController(new ErrorLog());
                }

                return _ipmController;
            }
        }

        static string CustomerID
        {
            get
            {
                if (_customerID == null)
                {
                    string customer = string.Empty;
                    string name = string.Empty;

                    // If no registration info comes back, _customerID stays null and the next
                    // check replaces it with the ten-digit fallback.
                    if (ProductRegistration.GetRegistrationInfo(out customer, out name))
                        _customerID = customer;

                    // If the Customer Number is invalid, force a valid number
                    if (_customerID == null || _customerID.Length != 10)
                        _customerID = "0101010101";
                }
                return _customerID;
            }
        }

        static string Product
        {
            get
            {
                // Canadian edition maps to "CA" and every other edition to "US"; Language reuses
                // this code, giving "en-CA" or "en-US".
                if (_product == null)
                    _product = GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada ? "CA" : "US";

                return _product;
            }
        }

        static string Language
        {
            get
            {
                if (_language == null)
                    _language = "en-" + Product;

                return _language;
            }
        }

        static Version ProductVersion
        {
            get
            {
                // Parsed from Application.ProductVersion only when the QA file has not already
                // supplied a PRODUCT_VERSION.
                if (_productVersion == null)
                    _productVersion = new Version(Application.ProductVersion);
                return _productVersion;
            }
        }

        static bool IsCloudEntitled { get { return Sage.Cloud.IsSageCloud(); } }

        /// <summary>
        /// Cached after the first load; UpdatePreferences clears the cache so the next GetMessages
        /// reads the file again.
        /// </summary>
        static UserPreferences Preferences
        {
            get
            {
                if (_preferences == null)
                    _preferences = UserPreferences.GetSettings();
                return _preferences;
            }
        }
        static UserPreferences _preferences = null;

        /// <summary>
        /// Declared async void, so callers cannot await it, and failures are only logged by the
        /// catch below.
        /// </summary>
        public static async void RefreshMessages()
        {
            try
            {
                // Reading IpmController here may build the controller first, including the QA file
                // check and the config write.
                await IpmController.RefreshMessages(
                    ProductLine,
                    CustomerID,
                    Product,
                    ProductVersion,
                    HasPayroll,
                    IsCloudEntitled,
                    IsTrialVersion);
            }
            catch (Exception ex)  // eat any exceptions
            {
                Log.Exception(ex);
            }
        }

        public static void GetMessages()
        {
            // Keeps the old counts for the change check, then zeroes the fields, so a failure
            // below leaves all three counts at zero without raising the event.
            int numberOfMessages = _numberOfMessages;
            int numberOfNewMessages = _numberOfNewMessages;
            int numberOfNewCriticalMessages = _numberOfNewCriticalMessages;

            _numberOfMessages = 0;
            _numberOfNewMessages = 0;
            _numberOfNewCriticalMessages = 0;

            try // There was an issue with an exception being thrown in this method...
            {
                List<InProductMessage> messages = IpmController.GetMessages(Language);

                // Preferences can throw from reading or deserializing its file, and any such
                // exception is logged by the catch below.
                if (Preferences != null)
                {
                    foreach (InProductMessage msg in messages)
                    {
                        // Opting out only sets Dismissed, so those messages drop out of the new
                        // counts but still count toward NumberOfMessages; unlisted categories are
                        // left alone.
                        switch (msg.Category)
                        {
                            case "Newsletter":
                                if (!Preferences.NotifyOnNewsletters)
                                    msg.Dismissed = true;
                                break;
                            case "Promotion":
                                if (!Preferences.NotifyOnPromotions)
                                    msg.Dismissed = true;
                                break;
                            case "New Release / Product Update":
                                if (!Preferences.NotifyOnReleasesAndUpdates)
                                    msg.Dismissed = true;
                                break;
                            case "Renewal / Billing Notice":
                                if (!Preferences.NotifyOnRenewalAndBillingNotices)
                                    msg.Dismissed = true;
                                break;
                            case "Other Communication":
                                if (!Preferences.NotifyOnOtherCommunications)
                                    msg.Dismissed = true;
                                break;
                            case "Customer Participation Request":
                                if (!Preferences.NotifyOnParticipationRequests)
                                    msg.Dismissed = true;
                                break;
                            case "Support Alert":
                                //Allow the msg to show, no matter what, because of criticallity to the msg
                                break;
                        }
                    }
                }

                // A message counts once its StartDate has passed and it is not deleted; new ones
                // must also be undismissed, and critical ones need Severity "Critical". For
                // example, five live messages with two promotions the user opted out of give 5
                // total and 3 new.
                _numberOfMessages = messages.FindAll(x => x.StartDate <= DateTime.Now && x.Deleted == false).Count;
                _numberOfNewMessages = messages.FindAll(x => x.StartDate <= DateTime.Now && x.Deleted == false && x.Dismissed == false).Count;
                _numberOfNewCriticalMessages = messages.FindAll(x => x.StartDate <= DateTime.Now && x.Deleted == false && x.Dismissed == false && x.Severity == "Critical").Count;

                if (_numberOfMessages != numberOfMessages || _numberOfNewMessages != numberOfNewMessages || _numberOfNewCriticalMessages != numberOfNewCriticalMessages)
                    if (OnMessagesChanged != null)
                        OnMessagesChanged(null, new EventArgs());
            }
            catch (Exception ex)  // eat any exceptions
            {
                Log.Exception(ex);
            }
        }
        /// <summary>
        /// Both display calls build the controller on first use and pass the same language code as
        /// GetMessages.
        /// </summary>
        public static void DisplayMessageCarosel()
        {
            IpmController.DisplayMessageCarosel(true, Language);
        }
        public static void DisplayMessagingCenter()
        {
            IpmController.DisplayMessagingCenter(true, Language);
        }

        public static void UpdatePreferences()
        {
            _preferences = null;
        }

        /// <summary>
        /// Adds the key if it is missing and otherwise overwrites it, then refreshes appSettings so
        /// later reads through ConfigurationManager see the new value.
        /// </summary>
        static void UpdateAppConfigSetting(string key, string value)
        {
            try
            {
                var configFile = System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None);
                if (configFile.AppSettings.Settings[key] == null)
                    configFile.AppSettings.Settings.Add(key, value);
                else
                    configFile.AppSettings.Settings[key].Value = value;
                configFile.Save(System.Configuration.ConfigurationSaveMode.Minimal);

                System.Configuration.ConfigurationManager.RefreshSection("appSettings");
            }
            catch (UnauthorizedAccessException ex) // if Sage 100 is under C:\Program Files (x86), this code will cause an exception when not using 'Run as Administrator'
            {
                // Logged as a diagnostic rather than an exception, so a read-only install does not
                // stop the controller from being built.
                Log.Diagnostic(string.Format("{0}", ex));
            }
            catch (Exception ex)  // eat any exceptions
            {
                Log.Exception(ex);
            }
        }

        /// <summary>
        /// QA mode starts when the user's domain is one of two named domains or when
        /// QA_InProductMessaging.txt exists in the shared data folder. The file can then override
        /// the server, customer ID, product version and refresh cycle.
        /// </summary>
        static void GetQAFileSettings()
        {
            // Debugging
            var programData = PathHelper.CommonApplicationDataFolderSQL;
            string QAFile = Path.Combine(programData, "QA_InProductMessaging.txt");

            //get username
            string username = string.Empty;
            try
            {
                username = Environment.UserDomainName;
            }
            catch (Exception ex) //sometimes get exception, ex: Exception thrown: 'System.InvalidOperationException' in System.Data.dll, NetworkInformation_NetworkAddressChanged
            {
                Log.Exception(ex);
            }

            if ((username == "QADOMAIN" || username == "DEVDOMAIN") || File.Exists(QAFile))
            {
                // QA is the default here; an IPM_SERVER line can replace it, and an invalid value
                // keeps it.
                _ipmServer = ServerConfig.QA;
                // This parsing expects no spaces on either side of the equals sign, and no space on front of the key
                if (File.Exists(QAFile))
                {
                    List<string> fileData = new List<string>();
                    using (StreamReader sr = new StreamReader(QAFile))
                    {
                        while (!sr.EndOfStream)
                        {
                            string line = sr.ReadLine();
                            // Lines that start with "--" are treated as comments and skipped, as
                            // are empty lines.
                            if (!line.StartsWith("--") && line.Length > 0)
                                fileData.Add(line);
                        }
                    }

                    foreach (string line in fileData)
                    {
                        // Keys are matched by prefix and the value is taken after the first '=',
                        // e.g. "IPM_SERVER=staging" is trimmed and upper-cased to select Staging.
                        if (line.StartsWith("IPM_SERVER"))
                        {
                            string[] result = line.Split('=');
                            string serverConfig = result[1].Trim();

                            if (serverConfig.ToUpper() == "PRODUCTION")
                                _ipmServer = ServerConfig.Production;
                            else if (serverConfig.ToUpper() == "STAGING")
                                _ipmServer = ServerConfig.Staging;
                            else if (serverConfig.ToUpper() == "QA")
                                _ipmServer = ServerConfig.QA;
                            else if (serverConfig.ToUpper() == "DEV")
                                _ipmServer = ServerConfig.Dev;
                            else
                                MBMessageBox.mbMsgBox("Invalid value for 'IPM_SERVER' in " + QAFile + ".\n\nThe QA server will be used.");
                        }
                        if (line.StartsWith("CUSTOMER_ID"))
                        {
                            string[] result = line.Split('=');
                            string customerId = result[1].Trim();

                            // Only a ten-character value is accepted, which keeps Substring(8) in
                            // IpmController valid.
                            if (customerId.Length == 10)
                                _customerID = customerId;
                            else
                                MBMessageBox.mbMsgBox("Invalid value for 'CUSTOMER_ID' in " + QAFile + ".\n\nCustomer ID '0101010101' will be used.");
                        }
                        if (line.StartsWith("PRODUCT_VERSION"))
                        {
                            string[] result = line.Split('=');
                            Version productVersion = new Version();
                            // Uses the dotted Version format, e.g. "PRODUCT_VERSION=2.5.1"; if
                            // parsing fails, the version is left for ProductVersion to read from
                            // the running program.
                            if (Version.TryParse(result[1].Trim(), out productVersion))
                                _productVersion = productVersion;
                            else
                                MBMessageBox.mbMsgBox("Invalid value for 'PRODUCT_VERSION' in " + QAFile + ".\n\nThe version of the currently running program will be used.");
                        }
                        // Any unrecognised value shows a message box and keeps the Hourly default.
                        if (line.StartsWith("REFRESH_CYCLE"))
                        {
                            string[] result = line.Split('=');
                            string refreshCycle = result[1].Trim();

                            if (refreshCycle.ToUpper() == "NEVER")
                                _refreshCycle = CycleType.Never;
                            else if (refreshCycle.ToUpper() == "MIDNIGHT")
                                _refreshCycle = CycleType.Midnight;
                            else if (refreshCycle.ToUpper() == "HOURLY")
                                _refreshCycle = CycleType.Hourly;
                            else if (refreshCycle.ToUpper() == "EVERYMINUTE")
                                _refreshCycle = CycleType.EveryMinute;
                            else
                                MBMessageBox.mbMsgBox("Invalid value for 'REFRESH_CYCLE' in " + QAFile + ".\n\nThe standard refresh cycle of 'Hourly' will be used.");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adapter for the controller's IErrorLog that prefixes "IPM: " and sends info text to
    /// Log.Detail and errors to Log.Error.
    /// </summary>
    public class ErrorLog : IErrorLog
    {
        public void WriteInfo(string info)
        {
            Log.Detail("IPM: " + info);
        }
        public void WriteError(string error)
        {
            Log.Error("IPM: " + error);
        }
    }

    /// <summary>
    /// Per-user notification opt-ins, saved with XmlSerializer; the public parameterless
    /// constructor provides the defaults when the file is loaded.
    /// </summary>
    public class UserPreferences
    {
        const string FILENAME = "IPM Preferences.xml";
        /// <summary>
        /// Resolved once, when the class is first used, for the user in GlobalConstants.CurUsr at
        /// that moment.
        /// </summary>
        static string IPM_SETTINGS_FILE = Path.Combine(PathHelper.UserAppDataRootSQL(GlobalConstants.CurUsr), FILENAME);

        /// <summary>
        /// Has no setter, so XmlSerializer leaves it out of the file and it can never be turned
        /// off.
        /// </summary>
        public bool NotifyOnSupportAlerts { get { return true; } }
        public bool NotifyOnNewsletters { get; set; }
        public bool NotifyOnPromotions { get; set; }
        public bool NotifyOnReleasesAndUpdates { get; set; }
        public bool NotifyOnRenewalAndBillingNotices { get; set; }
        public bool NotifyOnOtherCommunications { get; set; }
        public bool NotifyOnParticipationRequests { get; set; }

        public UserPreferences()
        {
            this.NotifyOnNewsletters = true;
            this.NotifyOnPromotions = true;
            this.NotifyOnReleasesAndUpdates = true;
            this.NotifyOnRenewalAndBillingNotices = true;
            this.NotifyOnOtherCommunications = true;
            this.NotifyOnParticipationRequests = true;
        }
        
        public static void SaveSettings(UserPreferences settings)
        {
            string xml = Serialize(settings);
            File.WriteAllText(IPM_SETTINGS_FILE, xml);
        }

        /// <summary>
        /// Returns the saved settings if the file exists and has content; if the file is missing or
        /// empty, it writes a new file with every opt-in on and returns that.
        /// </summary>
        public static UserPreferences GetSettings()
        {
            //retrieve the xml text
            const int tries = 5;
            TimeSpan delay = TimeSpan.FromSeconds(1);
            if (File.Exists(IPM_SETTINGS_FILE))
            {
                string xml = string.Empty;

                // Up to five reads one second apart; if the fifth also fails, the exception
                // reaches the caller.
                RetryOnException(tries, delay, () =>
                {
                    xml = System.IO.File.ReadAllText(IPM_SETTINGS_FILE);
                });

                if (xml.Length > 0)
                    return Deserialize(xml);
            } 
            UserPreferences settings = new UserPreferences();
            SaveSettings(settings);

            return settings;
        }
        
        /// <summary>
        /// Runs the operation until it succeeds, logging and blocking the current thread for the
        /// delay after each failure except the last. With five tries and one second, a read that
        /// keeps failing waits about four seconds before rethrowing.
        /// </summary>
        static void RetryOnException(int times, TimeSpan delay, Action operation)
        {
            int attempts = 0;
            do
            {
                try
                {
                    attempts++;
                    operation();
                    break; // Sucess! Lets exit the loop!
                }
                catch (Exception ex)
                {
                    if (attempts == times)
                        throw;
                    Log.Exception(ex);
                    System.Threading.Tasks.Task.Delay(delay).Wait();
                }
            } while (true);
        }

        /// <summary>
        /// XmlSerializer output is written into a StringWriter, and then text replacements reformat
        /// it for people to read.
        /// </summary>
        static string Serialize(UserPreferences value)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(UserPreferences));
            using (StringWriter textWriter = new StringWriter())
            {

                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(textWriter))
                {
                    serializer.Serialize(writer, value);
                    string xml = textWriter.ToString();

                    // dress up for human consumption
                    xml = xml.Replace("<UserPreferences xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">", "<UserPreferences>");
                    // Puts every element on its own line indented four spaces, e.g.
                    // "?><UserPreferences>" becomes "?>", a line break, four spaces and then
                    // "<UserPreferences>".
                    xml = xml.Replace("><", ">\r\n    <");
                    // Moves the root's opening and closing tags back to column zero, so only the
                    // child elements stay indented.
                    xml = xml.Replace("\r\n    <UserPreferences>", "\r\n<UserPreferences>");
                    xml = xml.Replace("\r\n    </UserPreferences>", "\r\n</UserPreferences>");

                    return xml;
                }
            }
        }

        /// <summary>
        /// Inverse of Serialize; the extra whitespace and the missing namespace declarations do not
        /// affect reading, while malformed XML throws to the caller.
        /// </summary>
        static UserPreferences Deserialize(string s)
        {
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(UserPreferences));
            using (StringReader reader = new StringReader(s))
            {
                return (UserPreferences)serializer.Deserialize(reader);
            }
        }
    }
}
