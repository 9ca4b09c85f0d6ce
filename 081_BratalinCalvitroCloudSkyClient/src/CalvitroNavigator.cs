/*
 * Drives one filing submission in a Windows Forms dialog. It loads settings from app.config or
 * from command-line INI files, checks that the EIN is enrolled, requests a session key and
 * receiver URL, and then uploads the signature and payload files in the background while an
 * embedded browser walks the server's pages. Worker threads only set flags and error strings; UI
 * timers poll those fields every 100 ms and then move the browser on, or show the error and close.
 * Browser events route pages by their last URL segment and handle special cancel, retry and
 * closeme links. The allowExit field decides whether closing asks the user to confirm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Net;
using System.Xml;
using System.Windows.Forms;
using System.Configuration;
using System.Security;
using System.ComponentModel;
using System.Drawing;

namespace Bratalin.Calvitro.Cloud.SkyClient
{
    public class CalvitroNavigator : Form
    {
        /// <summary>
        /// Static, so every instance shares one logger; the constructor creates it only when it is
        /// still null.
        /// </summary>
        public static Logger Logger;

        #region Controls
        /// <summary>
        /// Built in the constructor before InitializeComponent runs, because InitializeComponent
        /// adds this field to Controls and needs it to be non-null by then.
        /// </summary>
        private WebBrowser2 webBrowser;
        private IContainer components = null;
        private Panel pnlProgress;
        private Label lblProgress;
        private Panel pnlProgressInside;
        private Panel pnlProgressOutside;
        private ProgressBar prgProgress;
        private OpenFileDialog openFileDialog1;
        #endregion

        #region member vars

        /// <summary>
        /// Runs at startup and again on each retry link. Its work either starts session creation or
        /// starts m_showInvalidEIN.
        /// </summary>
        private BackgroundWorker m_verifyEinThread;
        private BackgroundWorker m_showInvalidEIN;
        /// <summary>
        /// The EIN, master EIN, vendor, customer number and country code are filled by _loadConfig
        /// and sent as HTTP headers by the enrollment and session requests.
        /// </summary>
        private string m_ein = "";
        private string m_masterEin = "";
        private string m_vendor = "";
        /// <summary>
        /// Stays true unless configuration turns it off. In app.config mode only the value "false"
        /// (any case) turns it off; in INI mode only "y" turns it on.
        /// </summary>
        private bool m_isTest = true;
        private string m_customerNumber = "";
        private string m_countryCode = "";
        private BackgroundWorker m_sessionCreationThread;
        private BackgroundWorker m_uploadThread;
        /// <summary>
        /// WinForms timers, so every Tick handler runs on the UI thread. That is where worker
        /// results are read and acted on.
        /// </summary>
        private Timer m_sessionCreationWatchTimer;
        private Timer m_closeWindowTimer;
        private Timer m_signatureUploadWatchTimer;
        private Timer m_payloadUploadWatchTimer;
        /// <summary>
        /// The first part of the upload-authorization response. It is appended as the query of
        /// every server page URL, and when it is non-empty, closing opens the exit survey.
        /// </summary>
        private string m_sessionKey = "";
        /// <summary>
        /// Set by the session worker after the key and receiver URL are stored. The session watch
        /// timer reads it, and retry clears it.
        /// </summary>
        private bool m_isSessionCreated;
        private string m_headerFile = "";
        private string m_signatureFile = "";
        private string m_payloadFile = "";
        /// <summary>
        /// Assigned only in INI mode, from the /rsp argument. In app.config mode it stays empty.
        /// </summary>
        private string m_responseFile = "";
        private bool m_isHeaderUploaded;
        private bool m_isSignatureUploaded;
        private bool m_isPayloadUploaded;
        /// <summary>
        /// The three error strings use empty to mean "no error". Workers write them, timers and
        /// navigation handlers read them, and retry resets them to empty.
        /// </summary>
        private string m_sessionCreationInternalError = "";
        private string m_signatureUploadInternalError = "";
        private string m_payloadUploadInternalError = "";
        private bool m_cancel;
        /// <summary>
        /// Holds the payload uploader only while an upload runs, so that _cancel can set its Cancel
        /// flag from the UI thread.
        /// </summary>
        private PayloadUploader m_uploader;
        private string m_tempPath = "";
        /// <summary>
        /// Stored without a trailing slash. Page-building methods add a single "/" back before
        /// appending a page path.
        /// </summary>
        private string m_pageServerUrl = "";
        /// <summary>
        /// Empty until session creation stores the second part of the authorization response.
        /// </summary>
        private string m_receiverUrl = "";
        /// <summary>
        /// When true, OnFormClosing lets the form close without asking. Success paths, the
        /// constructor's failure path and closeme links set it.
        /// </summary>
        private bool allowExit = false;
        /// <summary>
        /// Captured from the CalvitroSession element on each loaded page when optimized mode is on,
        /// then appended to page URLs by navigateToPage.
        /// </summary>
        private string m_sessionData;
        private bool m_isOptimizedModeEnabled = true;
        #endregion

        #region Variables
        private readonly string SESSION_CREATION_ERROR_CAPTION = "Session Creation Error";
        private readonly string SESSION_CREATION_ERROR_TEXT = "An error occurred creating a new session:  {0}";
        /// <summary>
        /// Poll interval in milliseconds for the session watch timer.
        /// </summary>
        private readonly int SESSION_CREATION_WATCH_WAIT_TICKS = 100;
        private readonly string HEADER_UPLOAD_ERROR_CAPTION = "Header Upload Error";
        private readonly string HEADER_UPLOAD_ERROR_TEXT = "An error occurred uploading the header file:  {0}";
        private readonly string PAYLOAD_UPLOAD_ERROR_CAPTION = "Payload Upload Error";
        private readonly string PAYLOAD_UPLOAD_ERROR_TEXT = "An error occurred uploading the payload file:  {0}";
        private readonly string SIGNATURE_UPLOAD_ERROR_CAPTION = "Signature Upload Error";
        private readonly string SIGNATURE_UPLOAD_ERROR_TEXT = "An error occurred uploading the signature file:  {0}";
        private readonly string PAYLOAD_UPLOAD_TEMP_FILENAME = "tmp.bin";
        private readonly string PROXY_KEY_LOCATION = "Software\\Microsoft\\Windows\\CurrentVersion\\Internet Settings";

        /// <summary>
        /// 1024 * 100 = 102400 bytes.
        /// </summary>
        private readonly int PAYLOAD_UPLOAD_CHUNK_SIZE = 1024 * 100; // 100KB
        /// <summary>
        /// Also used as the interval of the signature watch timer, so both upload watchers poll
        /// every 100 ms.
        /// </summary>
        private readonly int PAYLOAD_UPLOAD_WATCH_WAIT_TICKS = 100;

        private readonly string HTTPHEADER_EIN = "ein";
        private readonly string HTTPHEADER_UPLOAD_TOKEN = "sessionkey";
        private readonly string HTTPHEADER_CHUNKINDEX = "chunkindex";
        private readonly string HTTPHEADER_FILESIZE = "filesize";
        /// <summary>
        /// Page paths are appended to the server URL after a "/". The URL_INTERCEPT_* values are
        /// compared with the lowercased last URL segment, so they must stay lowercase.
        /// </summary>
        private readonly string URL_LOGIN = "public/server/login.aspx";
        private readonly string URL_UPLOAD_PAYLOAD = "public/api/secureefilereceiving_2.aspx";
        private readonly string URL_UPLOAD_COMPLETE = "public/api/secureefilereceiving_3.aspx";
        private readonly string URL_INTERCEPT_LOGIN = "login.aspx";
        private readonly string URL_INTERCEPT_COMPLETE = "complete.aspx";
        private readonly string URL_INTERCEPT_HEADER = "uploadheader.aspx";
        private readonly string URL_INTERCEPT_SIGNATURE = "uploadsignature.aspx";
        private readonly string URL_INTERCEPT_PAYLOAD = "uploadhistory.aspx";
        private readonly string URL_HEADER_UPLOAD_FINAL = "public/server/uploadheader2.aspx";
        private readonly string URL_SIGNATURE_UPLOAD_FINAL = "public/server/uploadsignature2.aspx";
        private readonly string URL_PAYLOAD_UPLOAD_FINAL = "public/server/confirmation.aspx";
        private readonly string URL_EXIT_SURVEY = "public/server/EarlyExitSurvey.aspx";

        /// <summary>
        /// Section names for INI access. EFILESECTION is used for response file writes,
        /// CONFIGSECTION and AATRIXSECTION for reads from the /cfg file, and DEBUGSECTION for reads
        /// from Settings.ini.
        /// </summary>
        private readonly string EFILESECTION = "CALVITRO";
        private readonly string AATRIXSECTION = "BRATALIN";
        private readonly string CONFIGSECTION = "CONFIG";
        private readonly string DEBUGSECTION = "DEBUG";

        /// <summary>
        /// The https proxy from the Internet Settings key, or empty. Empty makes each WebClient use
        /// no proxy at all.
        /// </summary>
        private string m_proxyServer = "";

        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Sets up the registry timeout, the browser, theming, configuration and proxy in that
        /// order, then starts the EIN check if configuration loaded. pageServerUrl must be
        /// non-empty, because its last character is read.
        /// </summary>
        public CalvitroNavigator(string pageServerUrl, string[] args)
        {
            // Keeps a logger already created by an earlier instance instead of replacing it.
            Logger = Logger ?? new Logger();

            //Fix for bug 60473, make sure std proxy timeout is correct.
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PROXY_KEY_LOCATION, true);
            // If the Internet Settings key cannot be opened, regKey is null and the GetValue call
            // throws; the catch only logs, and startup continues.
            try
            {
                Logger.LogMessageLine("Checking IE timeout value");
                object timestampObj = regKey.GetValue("ReceiveTimeout");
                // A missing value, or one under 60000 ms (one minute), is raised to 300000 ms
                // (five minutes). For example, 30000 is replaced and 120000 is kept. A value that
                // is not a DWORD fails the int cast and is only logged.
                if (timestampObj == null || ((int)timestampObj < 60000))
                {
                    Logger.LogMessageLine("Setting registry key 'ReceiveTimeout' to 300000 (5 minutes)");
                    regKey.SetValue("ReceiveTimeout", 300000, Microsoft.Win32.RegistryValueKind.DWord);
                    regKey.Flush();
                }
                else
                {
                    Logger.LogMessageLine("Timeout value OK, : '" + ((int)timestampObj) + "'");
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessageLine("Error setting key 'ReceiveTimeout': " + ex.Message);
            }

            // The browser stays hidden until _setViewMode shows it. All four handlers are attached
            // before any navigation can start.
            webBrowser = new WebBrowser2();
            webBrowser.Dock = DockStyle.Fill;
            webBrowser.Location = new Point(0, 0);
            webBrowser.MinimumSize = new Size(20, 20);
            webBrowser.Name = "webBrowser";
            webBrowser.ScrollBarsEnabled = false;
            webBrowser.Size = new Size(540, 423);
            webBrowser.TabIndex = 0;
            webBrowser.Visible = false;
            webBrowser.Navigated += new WebBrowserNavigatedEventHandler(webBrowser_Navigated);
            webBrowser.Navigating += new WebBrowserNavigatingEventHandler(webBrowser_Navigating);
            webBrowser.NavigateError += new WebBrowserNavigateErrorEventHandler(webBrowser_NavigateError);
            webBrowser.AllowNavigation = true;
            webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);

            m_pageServerUrl = pageServerUrl;

            //strip trailing slash
            if (m_pageServerUrl[m_pageServerUrl.Length - 1] == '/')
            {
                m_pageServerUrl = m_pageServerUrl.Substring(0, (m_pageServerUrl.Length - 1));
            }

            m_receiverUrl = ""; // set from the session creation response

            m_tempPath = Path.GetTempPath();

            bool vendorValid = false;
            string vendor = "";
            bool defaultMonitor = false;

            // Scans for theming options only. "/v" makes the next non-switch argument the vendor,
            // and "/m" sets defaultMonitor. The match is case-sensitive and the loop stops at the
            // vendor. For example, ["/v","abc","/m"] yields vendor "abc" and leaves defaultMonitor
            // false, because "/m" is never reached.
            foreach (string arg in args)
            {
                switch (arg)
                {
                    case "/v":
                        vendorValid = true;
                        break;
                    case "/m":
                        defaultMonitor = true;
                        break;
                    default:
                        if (vendorValid == true)
                        {
                            vendor = arg;
                            vendorValid = false;
                        }
                        break;
                }
                if (vendor != "")
                    break;
            }

            if (vendor == "")
                vendor = "ATX000";

            // InitializeComponent must run before setVendorDependantAttr, because that method sets
            // the colour of lblProgress.
            InitializeComponent();
            setVendorDependantAttr(vendor, defaultMonitor);


            // Returns false when app.config keys are missing or /cfg or /rsp is absent. In INI
            // mode a failure is rethrown, so the exception leaves this constructor.
            bool configFileLoaded = _loadConfig(args);

            Logger.LogMessageLine("CalvitroNavigator Initialized");

            // Convert.ToBoolean turns the ProxyEnable DWORD into a bool, where 0 is false and any
            // other number is true. A null regKey throws here and is logged as "ProxyEnable:
            // false".
            try
            {
                //@ Set up proxy
                if (Convert.ToBoolean(regKey.GetValue("ProxyEnable")))
                {
                    try
                    {
                        m_proxyServer = getProxyServer(regKey);
                        Logger.LogMessageLine("ProxyEnable: true");
                        Logger.LogMessageLine("ProxyServer: " + m_proxyServer);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogMessageLine("Error looking up ProxyServer key: " + ex.Message);
                    }
                }
                else
                {
                    Logger.LogMessageLine("ProxyEnable: false");
                }
            }
            catch
            {
                Logger.LogMessageLine("ProxyEnable: false");
            }

            // The Connecting view and its watch timer start before the worker, so a quick worker
            // result is still picked up. m_showInvalidEIN is created first because the verify
            // worker may start it.
            if (configFileLoaded)
            {
                _startUIWaitingForSessionCreation();

                m_showInvalidEIN = new BackgroundWorker();
                m_showInvalidEIN.WorkerSupportsCancellation = true;
                m_showInvalidEIN.WorkerReportsProgress = true;
                m_showInvalidEIN.DoWork += new DoWorkEventHandler(_showInvalidEIN);

                // check ein
                m_verifyEinThread = new BackgroundWorker();
                m_verifyEinThread.WorkerSupportsCancellation = true;
                m_verifyEinThread.WorkerReportsProgress = true;
                m_verifyEinThread.DoWork += new DoWorkEventHandler(_verifyEinEnrolled);
                m_verifyEinThread.RunWorkerAsync();
            }
            else
            {
                // allowExit is set before Close so that OnFormClosing does not prompt when
                // configuration failed.
                allowExit = true;
                Close();
            }
        }
        #endregion Constructor and destructor

        #region Proxy server
        //Reads the https proxy from the Internet Settings registry key.
        private string getProxyServer(Microsoft.Win32.RegistryKey regKey)
        {
            string[] proxies;
            // The value is lowercased before matching. A missing ProxyServer value makes ToString
            // throw; the caller's try catches that and logs it.
            string proxyString = regKey.GetValue("ProxyServer").ToString().ToLower();
            //ex: http=203.0.113.2:999;https=203.0.113.3:777;ftp=203.0.113.4:888;socks=203.0.113.5:1111
            proxies = proxyString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            foreach (string proxy in proxies)
            {
                if (proxy.StartsWith("https:"))
                {
                    string retValue = proxy.Replace("https:", "");

                    return ((retValue == "0.0.0.0") ? "" : retValue);
                }
            }
            return "";
        }
        #endregion Proxy server

        #region Browser Navigation
        /// <summary>
        /// On the login page it fills the header and user-agent fields. On the complete page it
        /// writes afid and invoice to the response INI. On any page in optimized mode it stores the
        /// CalvitroSession value that later page URLs carry.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (_isLoginUrl(e.Url))
            {
                //Replace the header's literal escape values with their original chars.
                HtmlElement headerElement = webBrowser.Document.GetElementById("headerTextbox");
                if (headerElement != null)
                {
                    // SecurityElement.Escape turns &, <, >, " and ' into XML entities. For
                    // example, "<a>" becomes "&lt;a&gt;". The header file is read again on every
                    // login-page load.
                    headerElement.InnerText = SecurityElement.Escape(File.ReadAllText(m_headerFile));
                }

                //Provide user agent string for submission.
                HtmlElement userAgent = webBrowser.Document.GetElementById("userAgentTextbox");
                if (userAgent != null && m_isOptimizedModeEnabled)
                {
                    userAgent.InnerText = "OptimizedSecureCalvitroClient";
                }
            }
            else if (_isCompleteUrl(e.Url))
            {
                Logger.LogMessageLine("Outputting to response.ini file to path '" + m_responseFile + "'...");
                try
                {
                    // If either field is missing, GetElementById returns null and GetAttribute
                    // throws; the catch logs the error and no response values are written.
                    string afid = webBrowser.Document.GetElementById("afidfield").GetAttribute("value");
                    string invoice = webBrowser.Document.GetElementById("invoicefield").GetAttribute("value");

                    Ini.IniFile responseFile = new Ini.IniFile(m_responseFile);
                    responseFile.IniWriteValue(EFILESECTION, "afid", afid);
                    responseFile.IniWriteValue(EFILESECTION, "invoice", invoice);
                }
                catch (Exception ex)
                {
                    Logger.LogMessageLine("Response.ini file output error.");
                    Logger.LogMessageLine(ex.ToString());
                }
            }

            // Session Caching Feature
            if (m_isOptimizedModeEnabled)
            {
                HtmlElement sessionElement = webBrowser.Document.GetElementById("CalvitroSession");
                if (sessionElement != null)
                {
                    m_sessionData = sessionElement.GetAttribute("value");
                }
            }
        }

        /// <summary>
        /// Only logs the error; no flag or view mode changes here.
        /// </summary>
        private void webBrowser_NavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            Logger.LogMessageLine(string.Format("Navigate error:  {0} {1}", e.StatusCode, e.Url));
        }
        #endregion

        #region Worker threads
        /// <summary>
        /// Called from the verify worker's thread. A new worker is built for each attempt, so a
        /// retry never reuses a finished one.
        /// </summary>
        private void _startSessionCreationThread()
        {
            try
            {
                m_sessionCreationThread = new BackgroundWorker();
                m_sessionCreationThread.WorkerSupportsCancellation = true;
                m_sessionCreationThread.WorkerReportsProgress = true;
                m_sessionCreationThread.DoWork += new DoWorkEventHandler(_doCreateSession);
                m_sessionCreationThread.RunWorkerAsync();
            }
            catch (Exception x)
            {
                Logger.LogMessageLine("Error creating session creation thread (method _startSessionCreationThread()): " + x.Message);
            }
        }
        /// <summary>
        /// Called once from the constructor. Retry restarts this same timer instead of creating a
        /// new one.
        /// </summary>
        private void _startUIWaitingForSessionCreation()
        {
            _setViewMode(ViewMode.Connecting);

            try
            {
                m_sessionCreationWatchTimer = new Timer();
                m_sessionCreationWatchTimer.Interval = SESSION_CREATION_WATCH_WAIT_TICKS;
                m_sessionCreationWatchTimer.Tick += new EventHandler(sessionCreationWatchTimer_Tick);
                m_sessionCreationWatchTimer.Start();
            }
            catch (Exception x)
            {
                Logger.LogMessageLine("Error creating session creation watch timer (method _startUIWaitingForSessionCreation()): " + x.Message);
            }
        }

        /// <summary>
        /// Runs on a worker thread. Only a response body of exactly "1" starts session creation;
        /// any other body, even "1" followed by a newline, shows the not-enrolled page. A request
        /// failure is stored as the session error, which the watch timer then shows before closing.
        /// </summary>
        private void _verifyEinEnrolled(object sender, DoWorkEventArgs e)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HTTPHEADER_EIN] = m_ein;
                    wc.Headers["masterein"] = m_masterEin;
                    wc.Headers["countryCode"] = m_countryCode;

                    if (!string.IsNullOrEmpty(m_proxyServer))
                    {
                        try
                        {
                            Logger.LogMessageLine("Setting up proxy to WebClient...");
                            // WebProxy rejects an address that is not a valid URI. In that case
                            // the request falls back to no proxy and is still sent.
                            wc.Proxy = new WebProxy(m_proxyServer);
                        }
                        catch (Exception x)
                        {
                            Logger.LogMessageLine("Proxy Warning: " + x.Message + "  Continuing.");
                            wc.Proxy = null;
                        }
                    }
                    else
                    {
                        wc.Proxy = null;
                    }

                    string url = m_pageServerUrl + "/public/api/iseinenrolled.aspx";

                    Logger.LogMessageLine("Checking if ein enrolled at: '" + url + "'");

                    string isEinEnrolled = wc.DownloadString(url);

                    // On the not-enrolled path neither session flag is set, so the Connecting
                    // watch timer keeps polling while the browser shows the error page.
                    if (isEinEnrolled == "1")
                    {
                        Logger.LogMessageLine("EIN is enrolled, creating session.");

                        // Session creation
                        _startSessionCreationThread();
                    }
                    else
                    {
                        Logger.LogMessageLine("EIN is NOT enrolled, showing invalid EIN screen.");

                        m_showInvalidEIN.RunWorkerAsync();
                    }
                }
            }
            catch (Exception x)
            {
                Logger.LogMessageLine("Session NOT created (error around isEinEnrolled.aspx), " + x.Message);
                m_sessionCreationInternalError = x.Message;
            }
        }
        /// <summary>
        /// The DoWork handler runs off the UI thread, so BeginInvoke queues the Navigate call onto
        /// the form's thread, which owns the WebBrowser control.
        /// </summary>
        private void _showInvalidEIN(object sender, DoWorkEventArgs e)
        {
            Logger.LogMessageLine("Warning: Ein not enrolled");

            BeginInvoke((MethodInvoker)delegate
            {
                webBrowser.Navigate(String.Format("{0}{1}?{2}", m_pageServerUrl, "/public/error/einnotenrolled.aspx", String.Format("ein={0}&vendor={1}&countryCode={2}", m_ein, m_vendor, m_countryCode)));
            });
        }

        /// <summary>
        /// Expects a response of the form "key|receiverUrl". For example, "K1|R1" stores the key
        /// "K1" and the receiver URL "R1". Any other number of "|"-separated parts, such as
        /// "a|b|c", throws and stores the message as the session error.
        /// </summary>
        private void _doCreateSession(object sender, DoWorkEventArgs e)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Headers[HTTPHEADER_EIN] = m_ein;
                    wc.Headers["vendor"] = m_vendor;
                    wc.Headers["isTest"] = m_isTest ? "1" : "0";
                    wc.Headers["customerNumber"] = m_customerNumber;
                    wc.Headers["masterein"] = m_masterEin;
                    wc.Headers["countryCode"] = m_countryCode;
                    // bool.ToString sends "True" or "False"; a signature path made only of spaces
                    // counts as none.
                    wc.Headers["hasSignature"] = (!string.IsNullOrEmpty(m_signatureFile.Trim())).ToString();

                    if (!string.IsNullOrEmpty(m_proxyServer))
                    {
                        try
                        {
                            wc.Proxy = new WebProxy(m_proxyServer);
                        }
                        catch
                        {
                            wc.Proxy = null;
                        }
                    }
                    else
                    {
                        wc.Proxy = null;
                    }

                    string getAuthorizationResponse = wc.DownloadString("" + m_pageServerUrl + "/public/api/getuploadauthorization.aspx");
                    string[] parts = getAuthorizationResponse.Split("|".ToCharArray());
                    if (parts.Length != 2)
                    {
                        throw new Exception("Invalid server response: '" + getAuthorizationResponse + "'");
                    }
                    m_sessionKey = parts[0];
                    m_receiverUrl = parts[1];
                    Logger.LogMessageLine(string.Format("Session created. {0}", m_receiverUrl));
                    // The flag is set after the key and URL are stored, so the watch timer never
                    // sees success before both values exist.
                    m_isSessionCreated = true;
                }
            }
            catch (Exception x)
            {
                Logger.LogMessageLine("Session NOT created (error around GetUploadAuthorization.aspx), " + x.Message);
                m_sessionCreationInternalError = x.Message;
            }
        }

        /// <summary>
        /// Uses app.config when there are no arguments or overrideLocalSettings is true; otherwise
        /// it uses the /v, /cfg and /rsp arguments plus INI files. It returns true when settings
        /// loaded.
        /// </summary>
        private bool _loadConfig(string[] cmdLineParams)
        {
            //Check if settings should be overriden.
            bool isOverriden = false;
            try
            {
                // A missing key gives null, which Convert.ToBoolean reads as false. A non-boolean
                // string throws, and the empty catch also leaves override off.
                isOverriden = Convert.ToBoolean(ConfigurationManager.AppSettings["overrideLocalSettings"]);
            }
            catch
            {
                //Nothing to do, the key was not found or incorrect.  Do not override.
            }

            //Load settings from app.config file
            if (cmdLineParams.Length <= 0 || isOverriden)
            {
                // ein, vendor, isTest, customerNumber, headerFile and payloadFile are required. If
                // any is missing, its null value throws, the outer catch logs, and the method
                // returns false. The optional keys below have their own try blocks.
                try
                {
                    Logger.toggleLog = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableLogging"]);
                    // Spaces, hyphens and apostrophes are removed. For example, "12-345 6789"
                    // becomes "123456789".
                    m_ein = ConfigurationManager.AppSettings["ein"].Replace(" ", "").Replace("-", "").Replace("'", "");
                    m_vendor = ConfigurationManager.AppSettings["vendor"].Trim().Replace("'", "").ToUpper();
                    m_isTest = ConfigurationManager.AppSettings["isTest"].ToLower() != "false";
                    m_customerNumber = ConfigurationManager.AppSettings["customerNumber"].Replace("'", "").Trim();
                    m_headerFile = ConfigurationManager.AppSettings["headerFile"].Trim();
                    m_payloadFile = ConfigurationManager.AppSettings["payloadFile"].Trim();

                    try
                    {
                        // If signatureFile is missing, the value stays the empty default, and
                        // empty later means no signature is uploaded.
                        m_signatureFile = ConfigurationManager.AppSettings["signatureFile"].Trim();
                    }
                    catch
                    {
                        //Nothing to do, the key was not found or incorrect.
                    }
                    try
                    {
                        m_masterEin = ConfigurationManager.AppSettings["masterein"].Replace(" ", "").Replace("-", "").Replace("'", "");
                    }
                    catch
                    {
                        //Nothing to do, the key was not found or incorrect.
                        m_masterEin = "";
                    }
                    try
                    {
                        m_countryCode = ConfigurationManager.AppSettings["countryCode"].Replace(" ", "").Replace("-", "").Replace("'", "");
                    }
                    catch
                    {
                        m_countryCode = "";
                    }
                    try
                    {
                        // Any value except "false" (any case), or a missing key, leaves optimized
                        // mode on.
                        m_isOptimizedModeEnabled = ConfigurationManager.AppSettings["enableOptimizedMode"].ToLower() != "false";
                    }
                    catch
                    {
                        //Nothing to do, the key was not found or incorrect.
                        m_isOptimizedModeEnabled = true;
                    }

                    Logger.LogMessageLine("EIN: " + m_ein);
                    Logger.LogMessageLine("Vendor: " + m_vendor);
                    Logger.LogMessageLine("isTest: " + m_isTest);
                    Logger.LogMessageLine("CustomerNumber: " + m_customerNumber);
                    Logger.LogMessageLine("HeaderFile: " + m_headerFile);
                    Logger.LogMessageLine("SignatureFile: '" + m_signatureFile + "'");
                    Logger.LogMessageLine("PayloadFile: " + m_payloadFile);
                    Logger.LogMessageLine("MasterEIN: " + m_masterEin);
                    Logger.LogMessageLine("CountryCode: " + m_countryCode);
                    Logger.LogMessageLine("OptimizedModeEnabled: " + m_isOptimizedModeEnabled.ToString());

                    return true;
                }
                catch (Exception x)
                {
                    _logError(x, "Error loading app.config file");
                    return false;
                }
            }
            else //Load settings from /v /cfg /rsp configuration ini files.
            {
                try
                {
                    string currentArg = "";
                    string vendorVal = "";
                    string configPath = "";
                    string responsePath = "";
                    // Switches are matched case-insensitively, and each captures only the next
                    // argument before currentArg is reset. For example,
                    // ["/V","abc","/cfg","c.ini","extra","/rsp","r.ini"] gives vendor "abc",
                    // config "c.ini" and response "r.ini", with "extra" ignored. A repeated switch
                    // overwrites the earlier value.
                    foreach (string cmdLineArg in cmdLineParams)
                    {
                        switch (cmdLineArg.ToLower())
                        {
                            case "/v":
                                currentArg = "/v";
                                continue;
                            case "/cfg":
                                currentArg = "/cfg";
                                continue;
                            case "/rsp":
                                currentArg = "/rsp";
                                continue;
                        }
                        switch (currentArg)
                        {
                            case "/v":
                                vendorVal = cmdLineArg;
                                break;
                            case "/cfg":
                                configPath = cmdLineArg;
                                break;
                            case "/rsp":
                                responsePath = cmdLineArg;
                                break;
                        }
                        currentArg = "";
                    }

                    if (vendorVal == "")
                    {
                        Logger.LogMessageLine("Missing key 'Vendor' (/v in command line) defaulting to ATX000.");
                        vendorVal = "ATX000";
                    }
                    // allowExit is set so that the constructor's Close after a false return does
                    // not prompt.
                    if (configPath == "")
                    {
                        Logger.LogMessageLine("Missing key 'Configuration Path' (/cfg) in command line.");
                        MessageBox.Show("Missing key 'Configuration Path' (/cfg) in command line.");
                        allowExit = true;
                        return false;
                    }
                    if (responsePath == "")
                    {
                        Logger.LogMessageLine("Missing key 'Response Path' (/rsp) in command line.");
                        MessageBox.Show("Missing key 'Response Path' (/rsp) in command line.");
                        allowExit = true;
                        return false;
                    }

                    m_vendor = vendorVal.Trim().Replace("'", "").ToUpper();
                    // Install.ini sits next to the entry assembly. Its MAIN/AppSubDir value names
                    // the folder under local application data that holds Settings.ini.
                    string BRATALIN_DESTDIR = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                    Ini.IniFile file = new Ini.IniFile(Path.Combine(BRATALIN_DESTDIR, "Install.ini"));
                    Ini.IniFile settings = new Ini.IniFile(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), file.IniReadValue("MAIN", "AppSubDir")), "Settings.ini"));

                    //Outside of operational settings, use the following settings.
                    Logger.toggleLog = (Convert.ToString(settings.IniReadValue(DEBUGSECTION, "EnableLogging").ToLower()) == "y");
                    // Logging and test mode are on only when the value is "y" in any case.
                    m_isTest = (Convert.ToString(settings.IniReadValue(DEBUGSECTION, "TestMode").ToLower()) == "y");

                    // An empty value or "y" keeps optimized mode on; any other value, such as "n",
                    // turns it off.
                    string optimizedModeString = settings.IniReadValue(DEBUGSECTION, "EnableOptimizedMode").ToLower();
                    m_isOptimizedModeEnabled = (optimizedModeString == "" || optimizedModeString == "y");

                    //Application settings use the following section.
                    Ini.IniFile config = new Ini.IniFile(configPath);
                    m_responseFile = responsePath;
                    m_customerNumber = config.IniReadValue(CONFIGSECTION, "VendorCustomerID").Replace("'", "").Trim();
                    // The Company value becomes the EIN after the same removal of spaces, hyphens
                    // and apostrophes used in app.config mode.
                    m_ein = config.IniReadValue(CONFIGSECTION, "Company").Replace(" ", "").Replace("-", "").Replace("'", "");
                    m_countryCode = config.IniReadValue(AATRIXSECTION, "CountryCode").Trim();
                    m_headerFile = config.IniReadValue(AATRIXSECTION, "CalvitroHeaderFile").Trim();
                    m_signatureFile = config.IniReadValue(AATRIXSECTION, "CalvitroSignatureFile").Trim();
                    m_payloadFile = config.IniReadValue(AATRIXSECTION, "CalvitroPackageFile").Trim();

                    // With XmlResolver set to null, loading the header does not fetch external
                    // DTDs or entities. A missing or malformed header file throws into the outer
                    // catch.
                    XmlDocument _xmlDoc = new XmlDocument();
                    _xmlDoc.XmlResolver = null;
                    _xmlDoc.Load(m_headerFile);
                    XmlNode _node;
                    //Not all filings have a header, NYTY currently.  Fail silently.
                    _node = _xmlDoc.SelectSingleNode("//Batch/Sender/SenderEIN");
                    try
                    {
                        // The sender EIN may be blank or missing; only use it when it has a value.
                        if (_node.InnerText != "")
                        {
                            m_masterEin = _node.InnerText.Replace(" ", "").Replace("-", "").Replace("'", "").Replace("\t", "").Replace("\n", "").Replace("\r", "");
                        }
                    }
                    catch
                    {
                        m_masterEin = "";
                    }

                    Logger.LogMessageLine("EIN: '" + m_ein + "'");
                    Logger.LogMessageLine("MasterEIN: '" + m_masterEin + "'");
                    Logger.LogMessageLine("Vendor: '" + m_vendor + "'");
                    Logger.LogMessageLine("isTest: '" + m_isTest + "'");
                    Logger.LogMessageLine("CustomerNumber: '" + m_customerNumber + "'");
                    Logger.LogMessageLine("CountryCode: '" + m_countryCode + "'");
                    Logger.LogMessageLine("HeaderFile: '" + m_headerFile + "'");
                    Logger.LogMessageLine("SignatureFile: '" + m_signatureFile + "'");
                    Logger.LogMessageLine("PayloadFile: '" + m_payloadFile + "'");
                    Logger.LogMessageLine("Config.ini path: '" + configPath + "'");
                    Logger.LogMessageLine("Response.ini path: '" + m_responseFile + "'");
                    Logger.LogMessageLine("EnableOptimizedMode: " + m_isOptimizedModeEnabled.ToString());

                    return true;
                }
                catch (Exception x)
                {
                    Logger.LogMessageLine("Error loading config.ini file.");
                    // Unlike the app.config branch, this branch does not return false; the
                    // exception is thrown to the caller.
                    throw x;
                }
            }
        }

        private void _logError(Exception x, string message, params object[] args)
        {
            Logger.LogMessageLine(message);
        }
        /// <summary>
        /// RunWorkerAsync is called from a timer tick on the UI thread, so ProgressChanged events
        /// reach _onUploadProgress on that thread.
        /// </summary>
        private void _startUploadThread()
        {
            Logger.LogMessageLine("Upload Thread Started");
            m_uploadThread = new BackgroundWorker();
            m_uploadThread.WorkerSupportsCancellation = true;
            m_uploadThread.WorkerReportsProgress = true;
            m_uploadThread.DoWork += new DoWorkEventHandler(_doUpload);
            m_uploadThread.ProgressChanged += new ProgressChangedEventHandler(_onUploadProgress);
            m_uploadThread.RunWorkerAsync();
        }
        /// <summary>
        /// The session key is the whole query string. A slash is added because m_pageServerUrl was
        /// stored without one.
        /// </summary>
        private void _login()
        {
            string url = m_pageServerUrl;
            if (!url.EndsWith("/"))
            {
                url += "/";
            }
            webBrowser.Navigate(String.Format("{0}{1}?{2}", url, URL_LOGIN, this.m_sessionKey));
        }
        /// <summary>
        /// Returns early until the worker reports a result. A stored error takes precedence over
        /// success and closes the form without a prompt.
        /// </summary>
        private void sessionCreationWatchTimer_Tick(object sender, System.EventArgs e)
        {
            if (m_sessionCreationInternalError == "" && !m_isSessionCreated)
            {
                return;
            }

            m_sessionCreationWatchTimer.Stop();

            if (m_sessionCreationInternalError != "")
            {
                Logger.LogMessageLine(string.Format(SESSION_CREATION_ERROR_TEXT, m_sessionCreationInternalError), true);
                MessageBox.Show(string.Format(SESSION_CREATION_ERROR_TEXT, m_sessionCreationInternalError), SESSION_CREATION_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                allowExit = true;
                Close();
            }
            else
            {
                Logger.LogMessageLine("Restarting upload thread on different thread...");

                // The upload starts before the login page loads, so the files transfer in the
                // background while the user moves through the server pages.
                _startUploadThread();

                _login();
            }
        }
        /// <summary>
        /// The signature is handled first, then the payload. Payload exceptions are caught by the
        /// inner try and stored as the payload error, so the outer catches only see signature
        /// exceptions. A missing signature file records an error, but the payload upload still
        /// runs.
        /// </summary>
        private void _doUpload(object sender, DoWorkEventArgs args)
        {
            try
            {
                // Skip signature upload if one isn't provided.
                if (!string.IsNullOrEmpty(m_signatureFile.Trim()))
                {
                    if (File.Exists(m_signatureFile))
                    {
                        _doSignatureUpload();
                    }
                    else
                    {
                        Logger.LogMessageLine("Signature Upload Failed: Signature file " + m_signatureFile + " does not exist");
                        m_signatureUploadInternalError = "Signature file " + m_signatureFile + " does not exist";
                    }
                }
                else
                {
                    Logger.LogMessageLine("No signature found to upload");
                }
                try
                {
                    Logger.LogMessageLine("Starting payload upload");
                    _doPayloadUpload();
                }
                catch (WebException wex)
                {
                    // The inner exception's message is preferred when it is non-empty, because it
                    // usually carries the underlying socket or IO cause.
                    if (wex.InnerException != null && wex.InnerException.Message != "")
                    {
                        Logger.LogMessageLine("Payload Upload Failed: " + wex.InnerException.Message);
                        m_payloadUploadInternalError = wex.InnerException.Message;
                    }
                    else
                    {
                        Logger.LogMessageLine("Payload Upload Failed: " + wex.Message);
                        m_payloadUploadInternalError = wex.Message;
                    }
                }
                catch (Exception x)
                {
                    Logger.LogMessageLine("Payload Upload Failed: " + x.Message);
                    m_payloadUploadInternalError = x.Message;
                }
            }
            catch (WebException wex)
            {
                if (wex.InnerException != null && wex.InnerException.Message != "")
                {
                    Logger.LogMessageLine("Signature Upload Failed: " + wex.InnerException.Message);
                    m_signatureUploadInternalError = wex.InnerException.Message;
                }
                else
                {
                    Logger.LogMessageLine("Signature Upload Failed: " + wex.Message);
                    m_signatureUploadInternalError = wex.Message;
                }
            }
            catch (Exception x)
            {
                Logger.LogMessageLine("Signature Upload Failed: " + x.Message);
                m_signatureUploadInternalError = x.Message;
            }
        }
        /// <summary>
        /// The OnError handler throws, turning an error reported on this thread into an exception
        /// that _doUpload records as a signature error. A trailing slash is added to the receiver
        /// URL.
        /// </summary>
        private void _doSignatureUpload()
        {
            SignatureUploader uploader = new SignatureUploader();
            uploader.OnError += new SignatureUploader.ErrorHandler(delegate(string e) { throw new Exception(e); });
            string url = this.m_receiverUrl;
            if (!url.EndsWith("/"))
                url += "/";
            Logger.LogMessageLine("Signature Upload Reciever URL: " + m_receiverUrl);
            Logger.LogMessageLine("Complete Upload Signature URL: " + url);
            Logger.LogMessageLine("Session Key: (hidden)");
            Logger.LogMessageLine("Signature File Location: " + m_signatureFile);
            Logger.LogMessageLine("Uploading Signature file...");
            m_isSignatureUploaded = uploader.UploadFile("", m_sessionKey, m_signatureFile, url);
        }
        private void _doPayloadUpload()
        {
            Logger.LogMessageLine("Starting Payload Upload");
            m_uploader = new PayloadUploader();
            // The uploader's percentage is forwarded through ReportProgress, which moves it to the
            // UI thread.
            m_uploader.OnProgress += new PayloadUploader.ProgressHandler(delegate(int p) { m_uploadThread.ReportProgress(p); });
            m_uploader.OnError += new PayloadUploader.ErrorHandler(delegate(string e) { throw new Exception(e); });
            Logger.LogMessageLine("Uploading payload to: " + m_receiverUrl);
            Logger.LogMessageLine("Temp path: '" + m_tempPath + "'");
            Logger.LogMessageLine("Payload file: '" + m_payloadFile + "'");
            Logger.LogMessageLine("Session Key: (hidden)");
            Logger.LogMessageLine("Client Key: (hidden)");
            m_isPayloadUploaded = m_uploader.UploadFile("", m_sessionKey, m_payloadFile, m_tempPath, m_receiverUrl, m_proxyServer);
            // The field is cleared after a normal return, so _cancel has nothing to stop once the
            // upload is finished.
            m_uploader = null;
        }

        /// <summary>
        /// A one-shot timer: it stops before closing so that it cannot fire twice. Setting
        /// allowExit means the close skips the confirmation prompt.
        /// </summary>
        private void closeWindowTimer_Tick(object sender, System.EventArgs e)
        {
            m_closeWindowTimer.Stop();
            _cancel();
            allowExit = true;
            this.Close();
        }
        /// <summary>
        /// Sets the flag and asks any running payload uploader to stop. It does not stop the
        /// signature upload or the workers.
        /// </summary>
        private void _cancel()
        {
            m_cancel = true;
            Logger.LogMessageLine("Cancel activated.");
            if (m_uploader != null)
            {
                m_uploader.Cancel = true;
            }
        }
        #endregion

        #region Upload
        /// <summary>
        /// Either outcome stops polling. Success moves on to the next server page, and a stored
        /// error is shown before the form closes.
        /// </summary>
        private void signatureUploadWatchTimer_Tick(object sender, System.EventArgs e)
        {
            if (m_signatureUploadInternalError == "" && !m_isSignatureUploaded)
            {
                return;
            }

            m_signatureUploadWatchTimer.Stop();
            if (m_signatureUploadInternalError != "")
            {
                MessageBox.Show(string.Format(SIGNATURE_UPLOAD_ERROR_TEXT, m_signatureUploadInternalError),
                    SIGNATURE_UPLOAD_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.LogMessageLine("Signature Upload Error: " + string.Format(SIGNATURE_UPLOAD_ERROR_TEXT, m_signatureUploadInternalError));
                // allowExit is not set here, so OnFormClosing still asks the user to confirm.
                Close();
                return;
            }
            Logger.LogMessageLine("Signature Upload thread stopped, navigating past signature upload page.");
            _navigatePastSignatureUploadPage();
        }

        /// <summary>
        /// Reached when the browser lands on the header-upload page. It hides the browser behind
        /// the progress panel and moves straight on to the final header page.
        /// </summary>
        private void _navigatePastHeaderUploadPage()
        {
            _setViewMode(ViewMode.HeaderUploading);

            this.Text = "Uploading Filing Information ... Please Wait";

            navigateToPage(URL_HEADER_UPLOAD_FINAL);
        }

        private void _navigatePastSignatureUploadPage()
        {
            _setViewMode(ViewMode.SignatureUploading);

            this.Text = "Uploading Filing Information ... Please Wait";

            navigateToPage(URL_SIGNATURE_UPLOAD_FINAL);
        }

        /// <summary>
        /// In optimized mode with session data, the query is the key and data joined by "-". For
        /// example, page "p.aspx", key "K1" and data "S9" give "&lt;server&gt;/p.aspx?K1-S9".
        /// Otherwise the query is just the key.
        /// </summary>
        private void navigateToPage(string pageName)
        {
            string url = m_pageServerUrl;
            if (!url.EndsWith("/"))
            {
                url += "/";
            }

            if (m_isOptimizedModeEnabled && m_sessionData != "")
            {
                webBrowser.Navigate(String.Format("{0}{1}?{2}-{3}", url, pageName, this.m_sessionKey, m_sessionData));
            }
            else
            {
                webBrowser.Navigate(String.Format("{0}{1}?{2}", url, pageName, this.m_sessionKey));
            }
        }

        /// <summary>
        /// Either outcome stops polling and moves on to the confirmation page. Payload errors are
        /// shown by webBrowser_Navigated when the payload page is reached with an error already
        /// stored.
        /// </summary>
        private void payloadUploadWatchTimer_Tick(object sender, System.EventArgs e)
        {
            if (m_payloadUploadInternalError == "" && !m_isPayloadUploaded)
            {
                return;
            }

            m_payloadUploadWatchTimer.Stop();
            Logger.LogMessageLine("Payload Upload thread stopped, navigating past header upload page.");
            _navigatePastPayloadUploadPage();
        }

        private void _navigatePastPayloadUploadPage()
        {
            navigateToPage(URL_PAYLOAD_UPLOAD_FINAL);
        }
        #endregion

        #region View Mode
        /// <summary>
        /// Each view mode picks between showing the browser and showing the progress panel.
        /// PayloadUploading is the only one with a determinate bar.
        /// </summary>
        private enum ViewMode : int
        {
            Connecting = 0,
            Browser = 1,
            HeaderUploading = 2,
            SignatureUploading = 3,
            PayloadUploading = 4
        }

        /// <summary>
        /// Browser mode only swaps visibility and keeps the previous label and bar style.
        /// PayloadUploading switches to Blocks so that the percentages from _onUploadProgress are
        /// visible; the other modes use a marquee.
        /// </summary>
        private void _setViewMode(ViewMode viewMode)
        {
            switch (viewMode)
            {
                case ViewMode.Connecting:
                    Logger.LogMessageLine("Switching ViewMode to 'Connecting'");
                    prgProgress.Style = ProgressBarStyle.Marquee;
                    webBrowser.Visible = false;
                    pnlProgress.Visible = true;
                    lblProgress.Text = "Connecting to the Bratalin calviTro Center, please wait...";
                    break;
                case ViewMode.Browser:
                    Logger.LogMessageLine("Switching ViewMode to 'Browser'");
                    webBrowser.Visible = true;
                    pnlProgress.Visible = false;
                    break;
                case ViewMode.HeaderUploading:
                    Logger.LogMessageLine("Switching ViewMode to 'HeaderUploading'");
                    prgProgress.Style = ProgressBarStyle.Marquee;
                    webBrowser.Visible = false;
                    pnlProgress.Visible = true;
                    lblProgress.Text = "Uploading filing information, please wait...";
                    break;
                case ViewMode.SignatureUploading:
                    Logger.LogMessageLine("Switching ViewMode to 'SignatureUploading'");
                    prgProgress.Style = ProgressBarStyle.Marquee;
                    webBrowser.Visible = false;
                    pnlProgress.Visible = true;
                    lblProgress.Text = "Uploading filing information, please wait...";
                    break;
                case ViewMode.PayloadUploading:
                    Logger.LogMessageLine("Switching ViewMode to 'PayloadUploading'");
                    prgProgress.Style = ProgressBarStyle.Blocks;
                    webBrowser.Visible = false;
                    pnlProgress.Visible = true;
                    lblProgress.Text = "Uploading filing information, please wait...";
                    break;
            }
        }
        #endregion View Mode

        #region Browser Events
        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            // Fixed Bug 61093
            // If we see plain text '[HttpException]' or '[WebException:' with the & url tag of cancel or retry
            // then do not ask confirmation
            // [ArgumentOutOfRangeException] is shown if the server was aborted during a filing and missing complete.aspx
            // as required.
            try
            {
                //Determine if valid cancel call.
                if (((WebBrowser)sender).DocumentText.Contains("[HttpException]") || ((WebBrowser)sender).DocumentText.Contains("[WebException:"))//the cancel page may send these in the returned page if a cancel is called from there.
                {
                    // Exception text on a page that is not a cancel or retry link sets allowExit,
                    // so closing from that error page does not prompt. If the URL has no segments,
                    // the index fails and the catch below logs it.
                    if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() != "cancel" && e.Url.Segments[e.Url.Segments.Length - 1].ToLower() != "retry")
                    {
                        allowExit = true;
                    }
                }

                //We have successfully transmitted data.
                if (e.Url.AbsolutePath.ToLower().Contains("complete.aspx"))
                {
                    this.ControlBox = false;
                }

                // Cancel and retry are handled in webBrowser_Navigating, so here they return early
                // and skip the routing below.
                if (e.Url.Segments.Length > 0)
                {
                    if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "cancel")
                    {
                        return;
                    }
                    if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "retry")
                    {
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessageLine("Error occurred in method 'webBrowser_Navigated' " + ex.Message + "  Continuing.");
            }

            // Runs after the try even when it logged an error, so routing still happens.
            this.Text = webBrowser.Document.Title;
            Logger.LogMessageLine("Moving to page " + e.Url);

            // The header text is also filled in by DocumentCompleted; both events fill the same
            // field.
            if (_isLoginUrl(e.Url))
            {
                HtmlElement headerElement = webBrowser.Document.GetElementById("headerTextbox");
                if (headerElement != null)
                {
                    headerElement.InnerText = SecurityElement.Escape(File.ReadAllText(m_headerFile));
                }
            }

            // Routes by the last URL segment. Header pages pass straight through; signature and
            // payload pages show any stored error and close, or wait for their upload; every other
            // page shows the browser.
            if (_isHeaderUploadUrl(e.Url))
            {
                _navigatePastHeaderUploadPage();
            }
            else if (_isSignatureUploadUrl(e.Url))
            {
                if (m_signatureUploadInternalError != "")
                {
                    MessageBox.Show(string.Format(SIGNATURE_UPLOAD_ERROR_TEXT, m_signatureUploadInternalError),
                        SIGNATURE_UPLOAD_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.LogMessageLine("Signature Upload Error: " + string.Format(SIGNATURE_UPLOAD_ERROR_TEXT, m_signatureUploadInternalError));
                    Close();
                }
                else
                {
                    // With no signature to upload, there is nothing to wait for, so the page is
                    // skipped at once.
                    if (string.IsNullOrEmpty(m_signatureFile.Trim()))
                    {
                        _navigatePastSignatureUploadPage();
                    }
                    else
                    {
                        _startUIWaitingForSignatureToUpload();
                    }
                }
            }
            else if (_isPayloadUploadUrl(e.Url))
            {
                if (m_payloadUploadInternalError != "")
                {
                    MessageBox.Show(string.Format(PAYLOAD_UPLOAD_ERROR_TEXT, m_payloadUploadInternalError),
                        PAYLOAD_UPLOAD_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.LogMessageLine("Payload Upload Error: " + string.Format(PAYLOAD_UPLOAD_ERROR_TEXT, m_payloadUploadInternalError));
                    Close();
                }
                else
                {
                    _startUIWaitingForPayloadToUpload();
                }
            }
            else
            {
                _setViewMode(ViewMode.Browser);
            }
        }

        /// <summary>
        /// Acts on special links before they load. "cancel" stops the upload and closes (with a
        /// prompt unless allowExit is set), "retry" restarts the whole flow from EIN verification,
        /// and "closeme…" records results and schedules closing.
        /// </summary>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            Logger.LogMessageLine("Navigating to '" + e.Url.ToString() + "'");
            if (e.Url.Segments.Length > 0)
            {
                if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "cancel")
                {
                    e.Cancel = true;
                    _cancel();
                    Close();
                    return;
                }
                if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "retry")
                {
                    // Every flag and error string is reset before the watch timer restarts;
                    // otherwise the first tick would act on the previous attempt's result.
                    m_sessionCreationInternalError = "";
                    m_isSessionCreated = false;
                    m_signatureUploadInternalError = "";
                    m_payloadUploadInternalError = "";
                    m_isSignatureUploaded = false;
                    m_isPayloadUploaded = false;
                    _setViewMode(ViewMode.Connecting);
                    m_sessionCreationWatchTimer.Start();

                    Logger.LogMessageLine("Retrying ein verify");
                    m_verifyEinThread.RunWorkerAsync();
                    return;
                }
                if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower().StartsWith("closeme"))
                {
                    // The lowercased segment is split on "&". For example,
                    // "closeme&afid=12&invoice=34" gives the parts "closeme", "afid=12" and
                    // "invoice=34".
                    string[] urlParts = e.Url.Segments[e.Url.Segments.Length - 1].ToLower().Split("&".ToCharArray());

                    // Only earlyexit=true, or a missing abort=true, leads past this check. The
                    // earlyexit branch writes nothing; all three branches then cancel the
                    // navigation and close through the timer below.
                    if (urlParts.Length > 0 && new List<string>(urlParts).Contains("earlyexit=true"))
                    {
                        e.Cancel = true;
                    }
                    else if (urlParts.Length > 0 && !new List<string>(urlParts).Contains("abort=true"))
                    {
                        Logger.LogMessageLine("Outputting to response.ini file to path '" + m_responseFile + "'...");
                        allowExit = true;

                        try
                        {
                            //Parse out url from file path and pass to response.ini file for execution.
                            for (int i = 0; i < urlParts.Length; i++)
                            {
                                // Each part other than "closeme" is written as a key and value
                                // under EFILESECTION; in the example above, afid=12 and
                                // invoice=34. A part without "=" throws, and the values already
                                // written stay in the file.
                                if (urlParts[i] != "closeme")
                                {
                                    Ini.IniFile responseFile = new Ini.IniFile(m_responseFile);
                                    responseFile.IniWriteValue(EFILESECTION, (urlParts[i].Split("=".ToCharArray()))[0], (urlParts[i].Split("=".ToCharArray()))[1]);
                                }
                            }

                            string toLaunchUrl = (urlParts[1].Split("=".ToCharArray()))[1];
                            double refund = System.Double.Parse((urlParts[2].Split("=".ToCharArray()))[1]);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogMessageLine("Response.ini file output error.");
                            Logger.LogMessageLine(ex.ToString());
                        }
                    }
                    else
                    {
                        MessageBox.Show("Filing not completed");
                        Logger.LogMessageLine("Filing not completed");
                    }

                    e.Cancel = true;

                    // The close runs from a timer tick 100 ms after this handler returns.
                    // closeWindowTimer_Tick sets allowExit, so no prompt appears.
                    m_closeWindowTimer = new Timer();
                    m_closeWindowTimer.Interval = 100;
                    m_closeWindowTimer.Tick += new EventHandler(closeWindowTimer_Tick);
                    m_closeWindowTimer.Start();
                }
            }
        }
        #endregion Browser Events

        #region Upload
        /// <summary>
        /// A new timer is created each time the signature page is reached. The Tick handler stops
        /// only the timer held in the field.
        /// </summary>
        private void _startUIWaitingForSignatureToUpload()
        {
            _setViewMode(ViewMode.SignatureUploading);

            m_signatureUploadWatchTimer = new Timer();
            m_signatureUploadWatchTimer.Interval = PAYLOAD_UPLOAD_WATCH_WAIT_TICKS;
            m_signatureUploadWatchTimer.Tick += new EventHandler(signatureUploadWatchTimer_Tick);
            m_signatureUploadWatchTimer.Start();
        }

        private void _startUIWaitingForPayloadToUpload()
        {
            _setViewMode(ViewMode.PayloadUploading);

            m_payloadUploadWatchTimer = new Timer();
            m_payloadUploadWatchTimer.Interval = PAYLOAD_UPLOAD_WATCH_WAIT_TICKS;
            m_payloadUploadWatchTimer.Tick += new EventHandler(payloadUploadWatchTimer_Tick);
            m_payloadUploadWatchTimer.Start();
        }
        #endregion Upload

        /// <summary>
        /// The range is set to 0–100 on every report, so ProgressPercentage is used directly as the
        /// bar value.
        /// </summary>
        private void _onUploadProgress(object sender, ProgressChangedEventArgs e)
        {
            prgProgress.Minimum = 0;
            prgProgress.Maximum = 100;
            prgProgress.Value = e.ProgressPercentage;
        }

        #region URL Intercept Predicates
        /// <summary>
        /// Each predicate compares the lowercased last path segment and ignores the query. For
        /// example, "/public/server/Login.aspx?x" matches "login.aspx". A null or relative Uri
        /// throws inside the try and yields false.
        /// </summary>
        private bool _isLoginUrl(Uri uri)
        {
            try
            {
                return uri.Segments[uri.Segments.Length - 1].ToLower() == URL_INTERCEPT_LOGIN;
            }
            catch
            {
                return false;
            }
        }

        private bool _isCompleteUrl(Uri uri)
        {
            try
            {
                return uri.Segments[uri.Segments.Length - 1].ToLower() == URL_INTERCEPT_COMPLETE;
            }
            catch
            {
                return false;
            }
        }

        private bool _isHeaderUploadUrl(Uri uri)
        {
            try
            {
                return uri.Segments[uri.Segments.Length - 1].ToLower() == URL_INTERCEPT_HEADER;
            }
            catch
            {
                return false;
            }
        }

        private bool _isSignatureUploadUrl(Uri uri)
        {
            try
            {
                return uri.Segments[uri.Segments.Length - 1].ToLower() == URL_INTERCEPT_SIGNATURE;
            }
            catch
            {
                return false;
            }
        }

        private bool _isPayloadUploadUrl(Uri uri)
        {
            try
            {
                return uri.Segments[uri.Segments.Length - 1].ToLower() == URL_INTERCEPT_PAYLOAD;
            }
            catch
            {
                return false;
            }
        }
        #endregion URL Intercept Predicates

        /// <summary>
        /// With allowExit already true, closing proceeds untouched. A Windows shutdown closes
        /// without a prompt. Otherwise the user must confirm. A confirmed close that has a session
        /// key is cancelled and replaced by navigating to the exit survey; because allowExit is now
        /// true, a later close goes through.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!allowExit)
            {
                if (e.CloseReason == CloseReason.WindowsShutDown)
                {
                    return;
                }
                else
                {
                    DialogResult res = MessageBox.Show(this, "This filing has not been completed.  Are you sure you want to abort this session?", "Closing", MessageBoxButtons.YesNo);
                    if (res == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        allowExit = true;
                        base.OnFormClosing(e);
                    }
                }

                if (this.m_sessionKey != "")
                {
                    string sendExitSurveyUrl = this.m_pageServerUrl;
                    if (!sendExitSurveyUrl.EndsWith("/"))
                    {
                        sendExitSurveyUrl += "/";
                    }
                    webBrowser.Navigate(String.Format("{0}{1}?{2}", sendExitSurveyUrl, URL_EXIT_SURVEY, this.m_sessionKey));

                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Returns "9" only for Win32NT with major version 6, "8" for every other Win32NT or
        /// Win32Windows version, and an empty string for any other platform.
        /// </summary>
        private string getMinimumIEInfo()
        {
            OperatingSystem os = System.Environment.OSVersion;
            Version vs = os.Version;

            // https://msdn.microsoft.com/en-us/library/ff602222.aspx Version numbers for Win32NT platform: 
            // https://msdn.microsoft.com/en-us/library/system.windows.forms.webbrowser.browserversion(v=vs.100).aspx 
            //http://en.wikipedia.org/wiki/Internet_Explorer 
            string version = "";
            if (os.Platform == PlatformID.Win32Windows)
            {
                //Windows 95 introduced support for IE 2.0; later Windows releases (e.g., 98 and ME) updated and/or replaced it 
                switch (vs.Minor)
                {
                    case 0: version = "8";
                        break;
                    case 10: if (vs.Revision.ToString() == "2222A") version = "8"; 
                        else version = "8";
                        break;
                    case 90: version = "8";
                        break;
                    default: version = "8";
                        break;
                }
            }
            else if (os.Platform == PlatformID.Win32NT)
            {
                //Windows NT and Windows 2000 introduced support for IE 3.0. Windows XP and 2003 shipped with IE 6.0 SP2. 
                //Windows Vista and Windows Server 2008 shipped with IE 7.0. Windows 7 shipped with IE 8.0. 
                //Windows 8/Windows Server 2012 shipped with IE 10.0. 
                //Windows 8.1/Windows Server 2012 R2 shipped with IE 11.0. 
                //Windows 10/Windows Server 2016 ship with IE 11.0.
                switch (vs.Major)
                {
                    case 5: if (vs.Minor == 0) version = "8"; else version = "8";
                        break;
                    case 6: version = "9" ;
                        break;
                    default: version = "8";
                        break;
                }
            }

            return version;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the progress panel: a label above a 428 px frame whose 1 px LightGray padding
        /// borders an inner panel. The bar sits at (-3,-3) and is larger than that inner panel, so
        /// its own edges are clipped. The progress panel and the browser both fill the form, and
        /// _setViewMode decides which one is visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.lblProgress = new System.Windows.Forms.Label();
            this.pnlProgressInside = new System.Windows.Forms.Panel();
            this.pnlProgressOutside = new System.Windows.Forms.Panel();
            this.prgProgress = new System.Windows.Forms.ProgressBar();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.pnlProgress.SuspendLayout();
            this.pnlProgressInside.SuspendLayout();
            this.pnlProgressOutside.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlProgress
            // 
            this.pnlProgress.Controls.Add(this.lblProgress);
            this.pnlProgress.Controls.Add(this.pnlProgressInside);
            this.pnlProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProgress.Location = new System.Drawing.Point(0, 0);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new System.Drawing.Size(540, 423);
            this.pnlProgress.TabIndex = 1;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblProgress.ForeColor = System.Drawing.Color.Black;
            this.lblProgress.Location = new System.Drawing.Point(55, 156);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(428, 18);
            this.lblProgress.TabIndex = 4;
            this.lblProgress.Text = "Connecting to the Bratalin calviTro Center, please wait...";
            // 
            // pnlProgressInside
            // 
            this.pnlProgressInside.BackColor = System.Drawing.Color.LightGray;
            this.pnlProgressInside.Controls.Add(this.pnlProgressOutside);
            this.pnlProgressInside.Location = new System.Drawing.Point(55, 182);
            this.pnlProgressInside.Margin = new System.Windows.Forms.Padding(0);
            this.pnlProgressInside.Name = "pnlProgressInside";
            this.pnlProgressInside.Padding = new System.Windows.Forms.Padding(1);
            this.pnlProgressInside.Size = new System.Drawing.Size(428, 14);
            this.pnlProgressInside.TabIndex = 3;
            // 
            // pnlProgressOutside
            // 
            this.pnlProgressOutside.Controls.Add(this.prgProgress);
            this.pnlProgressOutside.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlProgressOutside.Location = new System.Drawing.Point(1, 1);
            this.pnlProgressOutside.Name = "pnlProgressOutside";
            this.pnlProgressOutside.Size = new System.Drawing.Size(426, 12);
            this.pnlProgressOutside.TabIndex = 3;
            // 
            // prgProgress
            // 
            this.prgProgress.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.prgProgress.Location = new System.Drawing.Point(-3, -3);
            this.prgProgress.Margin = new System.Windows.Forms.Padding(0);
            this.prgProgress.MarqueeAnimationSpeed = 40;
            this.prgProgress.Name = "prgProgress";
            this.prgProgress.Size = new System.Drawing.Size(433, 17);
            this.prgProgress.Step = 1;
            this.prgProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.prgProgress.TabIndex = 2;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // CalvitroNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(540, 423);
            this.Controls.Add(this.pnlProgress);
            this.Controls.Add(this.webBrowser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CalvitroNavigator";
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bratalin Secure Calvitro";
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            this.pnlProgressInside.ResumeLayout(false);
            this.pnlProgressOutside.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        //Set look and feel handling for custom client members.
        private void setVendorDependantAttr(string themeVendor, bool defaultMonitor)
        {
            // The /m switch changes the start position from CenterScreen to CenterParent.
            if (defaultMonitor)
            {
                base.StartPosition = FormStartPosition.CenterParent;
            }

            // The icon comes from "vc_<vendor>.dll" next to the executable, resource "#128", at 32
            // px. A missing file or any error keeps the default icon.
            try
            {
                string iconPath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "vc_" + themeVendor + ".dll"); 
                Icon newIcon = AuxiliaryGUIIcon.GetIconFromExe(iconPath, "#128", 32);

                if (newIcon != null)
                {
                    this.Icon = newIcon;
                }
            }
            catch { }

            // The comparison is case-sensitive. Only "PTW008" gets orange; every other vendor,
            // including the default, gets CornflowerBlue.
            if (themeVendor == "ATX000")
            {
                this.lblProgress.ForeColor = Color.CornflowerBlue;
            }
            else if (themeVendor == "PTW008")
            {
                this.lblProgress.ForeColor = Color.Orange;
            }
            else
            {
                this.lblProgress.ForeColor = Color.CornflowerBlue;
            }
        }
    }
}
