/*
 * Runs a dialog that checks an EIN with a page server, gets an upload session, then uploads a
 * header file and a payload file on background workers while an embedded browser leads the user
 * through the server's pages. Settings come either from the app config or from command-line
 * switches plus INI files; the constructor loads them, logs the proxy state and starts the EIN
 * check. Background workers only set shared fields (session key, receiver URL, done flags, error
 * strings), and UI-thread timers that poll every 100 ms read those fields and start the next step.
 * Browser navigation events intercept special page names to wait for uploads, cancel, retry, or
 * write a response INI and close. Every programmatic close first sets allowExit, so only a user
 * close asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Reflection;
using System.Drawing;
using Ini;
using System.Configuration;
using System.ComponentModel;


namespace Bratalin.Calvitro.Cloud.SkyClient {

    public class CalvitroNavigator : System.Windows.Forms.Form {

        /// <summary>
        /// Installed process-wide by the constructor before any web request is made;
        /// CheckValidationResult returns true only when certProb is zero, so the answer depends
        /// solely on the problem code passed in.
        /// </summary>
        internal class AcceptAllCertificatePolicy : ICertificatePolicy {

            public AcceptAllCertificatePolicy() {
            }
            public bool CheckValidationResult(ServicePoint sPoint, System.Security.Cryptography.X509Certificates.X509Certificate cert, WebRequest wRequest, int certProb) {
                return certProb == 0;
            }
        }


        ///#region Attributes Section

		private IContainer components;
        private WebBrowser webBrowser;
        private Panel pnlProgress;
        private Label lblProgress;
        private Panel pnlProgressInside;
        private Panel pnlProgressOutside;
        private ProgressBar prgProgress;
		private OpenFileDialog openFileDialog1;
        /// <summary>
        /// Worker that asks the page server whether m_ein is enrolled; it is created in the
        /// constructor and run again by the "retry" navigation.
        /// </summary>
        private BackgroundWorker m_verifyEinThread;
        /// <summary>
        /// Worker that loads the not-enrolled page; it is started from inside the EIN check worker,
        /// which is why it is created first.
        /// </summary>
        private BackgroundWorker m_showInvalidEIN;
        private BackgroundWorker m_sessionCreationThread;
        private BackgroundWorker m_uploadThread;
        /// <summary>
        /// These are Windows Forms timers, so their Tick handlers run on the UI thread and may
        /// touch controls; each one polls fields that a worker sets.
        /// </summary>
        private Timer m_sessionCreationWatchTimer;
        private Timer m_closeWindowTimer;
        private Timer m_headerUploadWatchTimer;
        private Timer m_payloadUploadWatchTimer;
        private readonly string SESSION_CREATION_ERROR_CAPTION = "Session Creation Error";
        private readonly string SESSION_CREATION_ERROR_TEXT = "An error occurred creating a new session:  {0}";
        /// <summary>
        /// Used as a timer Interval, so the value is in milliseconds: the session state is checked
        /// ten times a second.
        /// </summary>
        private readonly int SESSION_CREATION_WATCH_WAIT_TICKS = 100;

        private readonly string HEADER_UPLOAD_ERROR_CAPTION = "Header Upload Error";
        private readonly string HEADER_UPLOAD_ERROR_TEXT = "An error occurred uploading the header file:  {0}";
        private readonly string PAYLOAD_UPLOAD_ERROR_CAPTION = "Payload Upload Error";
        private readonly string PAYLOAD_UPLOAD_ERROR_TEXT = "An error occurred uploading the payload file:  {0}";
        private readonly string PAYLOAD_UPLOAD_TEMP_FILENAME = "tmp.bin";
        private readonly int PAYLOAD_UPLOAD_CHUNK_SIZE = 1024 * 100;
        /// <summary>
        /// Shared by both the header and the payload watch timers.
        /// </summary>
        private readonly int PAYLOAD_UPLOAD_WATCH_WAIT_TICKS = 100;

        /// <summary>
        /// Request header names sent with WebClient calls; the server reads the EIN and the session
        /// key from them.
        /// </summary>
        private readonly string HTTPHEADER_EIN = "ein";
        private readonly string HTTPHEADER_UPLOAD_TOKEN = "sessionkey";
        private readonly string HTTPHEADER_CHUNKINDEX = "chunkindex";
        private readonly string HTTPHEADER_FILESIZE = "filesize";

        // page server
        private readonly string URL_LOGIN = "public/server/login.aspx";
        // receiver server
        private readonly string URL_UPLOAD_HEADER = "uploadheaderfile.ashx";
        private readonly string URL_UPLOAD_PAYLOAD = "public/api/secureefilereceiving_2.aspx";
        private readonly string URL_UPLOAD_COMPLETE = "public/api/secureefilereceiving_3.aspx";
        // page server
        private readonly string URL_INTERCEPT_HEADER = "uploadheader.aspx";
        private readonly string URL_INTERCEPT_PAYLOAD = "uploadhistory.aspx";
        private readonly string URL_HEADER_UPLOAD_FINAL = "public/server/uploadheader2.aspx";
        private readonly string URL_PAYLOAD_UPLOAD_FINAL = "public/server/confirmation.aspx";
        private readonly string URL_EXIT_SURVEY = "public/server/EarlyExitSurvey.aspx";

        // config file section
        private readonly string EFILESECTION = "CALVITRO";
        private readonly string AATRIXSECTION = "BRATALIN";
        // The following is a pseudo section name for 
        // values that were not really part of the
        // comments via the old /cfg file
        private readonly string CONFIGSECTION = "CONFIG";
        private readonly string DEBUGSECTION = "DEBUG";

       

        // We need to have the following as public or
        // track them so as to write log output
        public LogFile Logger;


        // Attributes from command line
        private string m_ein = "";
        private string m_vendor = "";
        /// <summary>
        /// Starts as true, but both branches of _loadConfig overwrite it, and each branch has its
        /// own default.
        /// </summary>
        private bool m_isTest = true;
        private string m_customerNumber = "";

        // attributes from server ( getuploadauthorization.aspx)
        private string m_sessionKey = "";

        // attributes from options in the cmd line
        private String m_headerFile = "";
        private String m_payloadFile = "";
        private String m_responseFile = "";

        // attributes to handle internal errors
        private string m_sessionCreationInternalError = "";
        private string m_headerUploadInternalError = "";
        private string m_payloadUploadInternalError = "";

        // private attributes
        private bool m_isSessionCreated;
        private bool m_isHeaderUploaded;
        private bool m_isPayloadUploaded;
        private bool m_cancel;
        /// <summary>
        /// Non-null only while a payload upload is running, so _cancel can reach the active
        /// uploader from the UI thread.
        /// </summary>
        private PayloadUploader m_uploader;
        private string m_tempPath = "";

        //server info
        private string m_pageServerUrl = "";
        /// <summary>
        /// Filled from the second field of the session response; uploads go here and not to the
        /// page server.
        /// </summary>
        private string m_receiverUrl = "";
        
        
        //Window close control
        private bool allowExit = false;

        /// <summary>
        /// Defining a new type of ViewMode enum
        /// </summary>
        private enum ViewMode {
            Connecting,
            Browser,
            HeaderUploading,
            PayloadUploading
        }

        ///#region Constructors Section

        /// <summary>
        /// CalvitroNavigator Shell constructor
        /// </summary>
        /// <param name="pageServerUrl">The URL of the page server</param>
        /// <param name="args">The arguments that were provided at command line</param>
        public CalvitroNavigator(string pageServerUrl, string[] args) {
            // Setup the policy for certificate validations
            ServicePointManager.CertificatePolicy = new AcceptAllCertificatePolicy();

            // Setup the page server
            m_pageServerUrl = pageServerUrl;
            // Trim the trailing slash.  It is added back where needed.
            if (m_pageServerUrl.EndsWith("/")) {
                // For example "host/" becomes "host"; every later URL builder adds the slash back
                // before appending a path.
                m_pageServerUrl = m_pageServerUrl.Substring(0, m_pageServerUrl.Length - 1);
            }
            // Initialize the Receiver server
            m_receiverUrl = "";
            // Get the %temp% directory and work with it
            m_tempPath = Path.GetTempPath();
            // Initialize the log file
            Logger = new LogFile();
            //lets launch our application
            bool hasVendor = false;
            // A quick pre-scan only for theming. "/v" marks the next argument as the vendor and
            // "/m" sets defaultMonitor. Matching is case-sensitive here, unlike in _loadConfig.
            // For {"/m","/v","PTW008"}, defaultMonitor becomes true, vendorArg becomes "PTW008",
            // and the loop breaks; any "/m" after the vendor value is never seen.
            string vendorArg = "";
            bool defaultMonitor = false;
            foreach (string arg in args) {
                switch (arg) {
                    case "/v":
						hasVendor = true;
                        continue;
                    case "/m":
                        defaultMonitor = true;
                        continue;
                }
                if (hasVendor == true) {
                    vendorArg = arg;
                    hasVendor = false;
                }
                if (vendorArg != "")
                    break;
            }
            // With no vendor given, the default theme code is used, the same default that
            // _loadConfig applies.
            if (vendorArg == "") {
                vendorArg = "ATX000";
            }
            // Let it come up (So that the controls come into existence)
            InitializeComponent();
            setVendorDependantAttr(vendorArg, defaultMonitor);


            // Check if we are valid
            bool valid = _loadConfig(args);
            Logger.LogMessageLine("CalvitroNavigator Initialized");
            // Log the proxy info
            string internetSettingsRegistryKey = @"Software\Microsoft\Windows\CurrentVersion\Internet Settings";
            RegistryKey hkcu = Registry.CurrentUser;
            RegistryKey settingsKey = hkcu.OpenSubKey(internetSettingsRegistryKey, true);
            bool proxyEnable = Convert.ToBoolean(settingsKey.GetValue("ProxyEnable"));
            if (proxyEnable) {
                object proxyServer = settingsKey.GetValue("ProxyServer");
                Logger.LogMessageLine("ProxyEnable: true");
                Logger.LogMessageLine("ProxyServer: " + Convert.ToString(proxyServer));
            } else {
                Logger.LogMessageLine("ProxyEnable: false");
            }

            // Check we are really valid
            if (valid == true) {
                // The watch timer is started before the EIN check worker, so it is already polling
                // when the worker records an error or creates the session.
                _startUIWaitingForSessionCreation();

                // Verify that the ein is enrolled before the session
                // gets created, using backgroundworker threads

                m_showInvalidEIN = new System.ComponentModel.BackgroundWorker();
                m_showInvalidEIN.WorkerSupportsCancellation = true;
                m_showInvalidEIN.WorkerReportsProgress = true;
                m_showInvalidEIN.DoWork += new System.ComponentModel.DoWorkEventHandler(_showInvalidEIN);

                m_verifyEinThread = new System.ComponentModel.BackgroundWorker();
                m_verifyEinThread.WorkerSupportsCancellation = true;
                m_verifyEinThread.WorkerReportsProgress = true;
                m_verifyEinThread.DoWork += new System.ComponentModel.DoWorkEventHandler(_verifyEinEnrolled);
                m_verifyEinThread.RunWorkerAsync();
            } else {
                // the configuration could not be loaded, exit quietly
                allowExit = true;
                Close();
            }
        }
        
        /// <summary>
        /// Applies the vendor theme. It loads icon resource "#128" at size 32 from
        /// vc_&lt;vendor&gt;.dll next to the executable, ignoring any failure, and picks the label
        /// color: orange only for "PTW008", CornflowerBlue for every other code.
        /// </summary>
        private void setVendorDependantAttr(string themeVendor, bool defaultMonitor) {        
            if(defaultMonitor == true) {
                // Replaces the CenterScreen position that InitializeComponent set.
                StartPosition = FormStartPosition.CenterParent;	
            }
            // get the icon from the vendor theme library
            try {
                string vendorThemePath = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "vc_" + themeVendor + ".dll");
                Icon vendorIco = AuxiliaryGUIIcon.GetIconFromExe(vendorThemePath, "#128", 32);				  	
                if(vendorIco != null) {
                    Icon = vendorIco;  			  
                }
            }
            catch // we just gobble this event because we just kindly want to try to set the icon
            {
            }     
            if(themeVendor == "ATX000") {
                lblProgress.ForeColor = Color.CornflowerBlue;
            } else if (themeVendor == "PTW008") {
                lblProgress.ForeColor = Color.Orange;
            } else {
                lblProgress.ForeColor = Color.CornflowerBlue;
            }     
        }

        ///#endregion

        ///#region Resource Cleanup Section

        /// <summary>
        /// Clean up each of the resources used in this application.
        /// </summary>
        /// <param name="disposing">Whether the resources should be disposed</param>
        protected override void Dispose(bool disposing) {
            // Releases the designer component container only when called from Dispose(), not from
            // a finalizer, then lets the base form release its own resources.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        ///#endregion

        ///#region Windows Form Designer generated code

        private void InitializeComponent() {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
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
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(540, 423);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.Visible = false;
            this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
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
            this.lblProgress.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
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
            this.prgProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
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

        ///#endregion

        ///#region Methods Section

        /// <summary>
        /// Start the (background) session creation thread.
        /// </summary>
        private void _startSessionCreationThread() {
            // Called from the EIN check worker thread, so the session request runs on yet another
            // worker; its results reach the UI only through the fields the session watch timer
            // polls.
            m_sessionCreationThread = new BackgroundWorker();
            m_sessionCreationThread.WorkerSupportsCancellation = true;
            m_sessionCreationThread.WorkerReportsProgress = true;
            m_sessionCreationThread.DoWork += new DoWorkEventHandler(_doCreateSession);
            m_sessionCreationThread.RunWorkerAsync();
        }

        /// <summary>
        /// Start waiting for the session to be created
        /// </summary>
        private void _startUIWaitingForSessionCreation() {
            // Shows the Connecting panel and polls session state every 100 ms on the UI thread
            // until sessionCreationWatchTimer_Tick stops the timer.
            _setViewMode(ViewMode.Connecting);
            m_sessionCreationWatchTimer = new Timer();
            m_sessionCreationWatchTimer.Interval = SESSION_CREATION_WATCH_WAIT_TICKS;
            m_sessionCreationWatchTimer.Tick += new EventHandler(sessionCreationWatchTimer_Tick);
            m_sessionCreationWatchTimer.Start();
        }

        /// <summary>
        /// Verify if the Ein has been enrolled.
        /// </summary>
        private void _verifyEinEnrolled(object sender, DoWorkEventArgs e) {
            // Sends the EIN as a request header to the enrollment check page. Only the exact body
            // "1" starts session creation; any other body starts the not-enrolled page and leaves
            // the session flags untouched, so the watch timer keeps polling. A request failure is
            // stored as the session creation error, which the watch timer then shows before
            // closing the form.
            try {
                using (WebClient skyClient = new WebClient()) {
                    skyClient.Headers[HTTPHEADER_EIN] = m_ein;
                    string url = m_pageServerUrl + "/public/api/iseinenrolled.aspx";
                    string response = skyClient.DownloadString(url);

                    if (response == "1") {
                        _startSessionCreationThread();
                       
                    } else {
                       // show error
                       m_showInvalidEIN.RunWorkerAsync();  
                    }
                }
            } catch (Exception ex) {
                m_sessionCreationInternalError = ex.Message;
            }
        } //end _verifyEinEnrolled

        /// <summary>
        /// Runs on a worker thread, so the navigation is marshalled to the UI thread with
        /// BeginInvoke. The URL is the page server URL plus the not-enrolled page, with the EIN and
        /// vendor as ein=...&amp;vendor=... query values.
        /// </summary>
        private void _showInvalidEIN(object sender, DoWorkEventArgs e) {
            Logger.LogMessageLine("Warning: Ein not enrolled");
          // show page
          BeginInvoke((MethodInvoker)delegate {
              webBrowser.Navigate(new Uri(String.Format("{0}{1}?{2}",m_pageServerUrl,"/public/error/einnotenrolled.aspx", String.Format("ein={0}&vendor={1}", m_ein, m_vendor ))));
          });
        }

        /// <summary>
        /// Worker Thread: Initiate a session creation with the page server
        /// </summary>
        private void _doCreateSession(object sender, DoWorkEventArgs e) {
            // Sends the EIN, vendor, test flag ("1" or "0") and customer number as headers. The
            // body must split on '|' into exactly two fields, for example "key|receiver" gives
            // m_sessionKey "key" and m_receiverUrl "receiver"; one field or three fields throws
            // and is stored as the session error. m_isSessionCreated is set only after both fields
            // are stored, so the timer never sees the flag without the key and URL.
            try {
                using (WebClient skyClient = new WebClient()) {
                    skyClient.Headers[HTTPHEADER_EIN] = m_ein;
                    skyClient.Headers["vendor"] = m_vendor;
                    skyClient.Headers["isTest"] = m_isTest ? "1" : "0";
                    skyClient.Headers["customerNumber"] = m_customerNumber;

                    string result = skyClient.DownloadString(m_pageServerUrl + "/public/api/getuploadauthorization.aspx");
                    string[] responseParams = result.Split("|".ToCharArray());
                    if (responseParams.Length != 2) {
                        throw new Exception("Invalid server response");
                    }

                    m_sessionKey = responseParams[0];
                    m_receiverUrl = responseParams[1];

                    Logger.LogMessageLine("Session created");
                    // Notify our caller that we are done
                    m_isSessionCreated = true;
                }
            } catch (Exception exception) {
                // Store off the internal error, Let our process check for
                // the internal error and handle it
                m_sessionCreationInternalError = exception.Message;
            }
        }

        /// <summary>
        /// Two modes. With no arguments, or when the app config sets overrideLocalSettings, all
        /// values come from app config settings. Otherwise "/v", "/cfg" and "/rsp" switches point
        /// at INI files. Returns false when a required value is missing, which makes the
        /// constructor close the form.
        /// </summary>
        private bool _loadConfig(string[] cmdLineParams)
        {
            bool overrideLocalSettings = false;
            /* Load settings from app.exe.config file instead of ini */
            try
            {
                // A missing setting converts to false; a value that is not a boolean throws, and
                // the empty catch also leaves false.
                overrideLocalSettings = Convert.ToBoolean(ConfigurationManager.AppSettings["overrideLocalSettings"]);
            }
            catch { }
           
            // we are using the default config based services until we have some kind if indicator from the install
           if(cmdLineParams.Length == 0 || overrideLocalSettings == true) {
            try {
				Logger.toggleLog = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableLogging"]);
				// A missing key gives null and the call on it throws, which the catch below turns
				// into a false result. Example: "12-345 6789" becomes "123456789".
				this.m_ein = ConfigurationManager.AppSettings["ein"].Replace(" ", "").Replace("-", "").Replace("'", "");
				this.m_vendor = ConfigurationManager.AppSettings["vendor"].Trim().Replace("'", "").ToUpper();
				// Test mode stays on unless the setting reads exactly "false" in any letter case.
				this.m_isTest = ConfigurationManager.AppSettings["isTest"].ToLower() != "false";
				this.m_customerNumber = ConfigurationManager.AppSettings["customerNumber"].Replace("'", "").Trim();
				this.m_headerFile = ConfigurationManager.AppSettings["headerFile"].Replace("'", "").Trim();
				this.m_payloadFile = ConfigurationManager.AppSettings["payloadFile"].Replace("'", "").Trim();
                
				Logger.LogMessageLine("EIN: " + m_ein);
				Logger.LogMessageLine("Vendor: " + this.m_vendor);
				Logger.LogMessageLine("isTest: " + this.m_isTest);
				Logger.LogMessageLine("CustomerNumber: " + this.m_customerNumber);
				Logger.LogMessageLine("HeaderFile: " + this.m_headerFile);
				Logger.LogMessageLine("PayloadFile: " + this.m_payloadFile);
                
				return true;
			} catch (Exception exc) {
				_logError(exc, "Error loading config file");
				return false;
			}
           } else {
              //if length is greater than zero it means that we are using the older style parameters
              //that is to say the comments that we pass in at the command like
              //so here is our implementation that has been moved in
              string keyFlag = "";
			  // Older switch style: each switch names the argument that comes right after it.
			  string vendorStr = "";
			  string comsPath = "";
			  string resPath = "";

			  // Switch names are matched case-insensitively. keyFlag is reset after every
			  // non-switch argument, so only the argument directly after a switch is taken and
			  // stray arguments are ignored. For {"/cfg","a.ini","/rsp","r.ini"}, comsPath is
			  // "a.ini" and resPath is "r.ini". A repeated switch keeps its last value, and a
			  // value spelled like a switch is read as a switch.
			  foreach (string str in cmdLineParams) {
				switch (str.ToLower()) {
					case "/v": 
						{
							keyFlag = "/v";
							continue;
						}
					case "/cfg": 
						{
							keyFlag = "/cfg";
							continue;
						}
					case "/rsp": 
						{
							keyFlag = "/rsp";
							continue;
						}
				}
				switch (keyFlag) {
					case "/v": 
						{
							vendorStr = str;
							break;
						}
					case "/cfg": 
						{
							comsPath = str;
							break;
						}
					case "/rsp": 
						{
							resPath = str;
							break;
						}
					default: 
						{
							break;
						}
				}
				keyFlag = "";
			  }
              // A missing vendor is not fatal; only the two paths below are required.
              if (vendorStr == "") {
                    // setting an industry standard default
                    Logger.LogMessageLine("Missing key 'Vendor' (/v in command line) defaulting to ATX000.");
				    vendorStr = "ATX000";
			   }

			  // Each missing path shows a message box and returns false. allowExit is set so the
			  // close that follows does not prompt.
			  if (comsPath == "") {
                 Logger.LogMessageLine("Missing key 'Configuration Path' (/cfg) in command line.");
                 MessageBox.Show("Missing key 'Configuration Path' (/cfg) in command line.");
				 allowExit = true;
                 return false;
			  }
			  if (resPath == "") {
                 Logger.LogMessageLine("Missing key 'Response Path' (/rsp) in command line.");
                 MessageBox.Show("Missing key 'Response Path' (/rsp) in command line.");
				 allowExit = true;
                 return false;
			  }

			  // ini section
			  m_vendor = vendorStr.Trim().Replace("'", "").ToUpper();

			  // Install.ini next to the entry assembly gives the AppSubDir under the local
			  // application data folder, where Settings.ini holds the DEBUG flags. Logging and
			  // test mode are on only when the value is "y" in any case, so in this mode test mode
			  // defaults to off.
			  IniFile installIni = new IniFile(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Install.ini"));
			  IniFile appSettingsIni = new IniFile(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), installIni.IniReadValue("MAIN", "AppSubDir")), "Settings.ini"));
			  Logger.toggleLog = (Convert.ToString(appSettingsIni.IniReadValue(DEBUGSECTION, "EnableLogging").ToLower()) == "y");
			  m_isTest = (Convert.ToString(appSettingsIni.IniReadValue(DEBUGSECTION, "TestMode").ToLower()) == "y");
			  // The /cfg file supplies the EIN (Company) and customer ID from the CONFIG section,
			  // and the header and package file paths from a second section. The EIN is normalized
			  // the same way as in the app config branch.
			  IniFile cmdLineWrapper = new IniFile(comsPath);
			  m_responseFile = resPath;
              m_ein = cmdLineWrapper.IniReadValue(CONFIGSECTION, "Company").Replace(" ", "").Replace("-", "").Replace("'", "");
			  m_customerNumber = cmdLineWrapper.IniReadValue(CONFIGSECTION, "VendorCustomerID").Replace("'", "").Trim();
			  m_headerFile = cmdLineWrapper.IniReadValue(AATRIXSECTION, "CalvitroHeaderFile").Replace("'", "").Trim();
			  m_payloadFile = cmdLineWrapper.IniReadValue(AATRIXSECTION, "CalvitroPackageFile").Replace("'", "").Trim();

			  Logger.LogMessageLine("EIN: " + m_ein);
			  Logger.LogMessageLine("Vendor: " + m_vendor);
			  Logger.LogMessageLine("isTest: " + m_isTest);
			  Logger.LogMessageLine("CustomerNumber: " + m_customerNumber);
			  Logger.LogMessageLine("HeaderFile: " + m_headerFile);
			  Logger.LogMessageLine("PayloadFile: " + m_payloadFile);
			  Logger.LogMessageLine("Config.ini path: " + comsPath);
			  Logger.LogMessageLine("Response.ini path: " + m_responseFile);
			  return true;
            }//else end
        }

        /// <summary>
        /// Message log file to store messages.
        /// </summary>
        private void _logError(Exception e, string message, params object[] args) {
            Logger.LogMessageLine(message);
        }

        /// <summary>
        /// Start the (background) upload thread.
        /// This thread is responsible for:
        ///           1) Start the header upload
        ///           2) Start the payload upload
        /// </summary>
        private void _startUploadThread() {
            // Started from the session watch timer tick on the UI thread, so ProgressChanged
            // events from this worker are raised back on the UI thread, where _onUploadProgress
            // may update the progress bar.
            Logger.LogMessageLine("Upload Thread Started");
            m_uploadThread = new BackgroundWorker();
            m_uploadThread.WorkerSupportsCancellation = true;
            m_uploadThread.WorkerReportsProgress = true;
            m_uploadThread.DoWork += new DoWorkEventHandler(_doUpload);
            m_uploadThread.ProgressChanged += new ProgressChangedEventHandler(_onUploadProgress);
            m_uploadThread.RunWorkerAsync();
        }

        /// <summary>
        /// Navigate to the login.aspx with the newly minted session id on the request string
        /// </summary>
        private void _login() {
			// Adds back the slash removed in the constructor. The query is the bare session key,
			// for example key "abc" gives "<server>/public/server/login.aspx?abc".
			string url = m_pageServerUrl;

            if (!url.EndsWith("/")) {
                url = url + "/";
            }
            webBrowser.Navigate(new Uri(String.Format("{0}{1}?{2}", url, URL_LOGIN, m_sessionKey)));
        }

         /// <summary>
        /// Check for the status of session creation by checking the flags set by the
        /// _doCreateSession() method.> Effectively mimics the Wait-For functionality
        /// found in other languages
        /// </summary>
        private void sessionCreationWatchTimer_Tick(Object sender, EventArgs e) {
            // Keeps polling while there is no error and no session. An error is checked first and
            // ends the process with a dialog. On success, uploads start before the login page is
            // loaded, so the header upload is already running when the browser reaches the header
            // interception page.
            if (m_sessionCreationInternalError == "" && !m_isSessionCreated) {
                return;
            }
            m_sessionCreationWatchTimer.Stop();

            if (m_sessionCreationInternalError != "") {
                MessageBox.Show(
                    String.Format(SESSION_CREATION_ERROR_TEXT, m_sessionCreationInternalError),
                    SESSION_CREATION_ERROR_CAPTION,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                allowExit = true;

                Close();
                return;
            } else {
                // We first start the upload thread that will handle the header and
                // the payload
                _startUploadThread();
                // While the upload is in progress, we are logging onto
                // the page service.
                _login();
            }
        }

        /// <summary>
        /// <p>Method that invokes one header upload and one payload upload.</p>
        /// </summary>
        /// <param name="sender">The thread whom is calling this method</param>
        /// <param name="args">The arguments that came with the call</param>
        private void _doUpload(Object sender, DoWorkEventArgs args) {
            // A header failure skips the payload upload completely and is recorded only as a
            // header error; a payload failure is recorded separately. For a WebException, a
            // non-empty inner exception message is preferred because it is usually more specific.
            // The uploaders' OnError handlers throw, so errors raised through that event end up in
            // these catches unless the uploader catches them itself.
            try {
                _doHeaderUpload();
                try {
                    _doPayloadUpload();
                } catch (WebException exc) {
                    if (exc.InnerException != null && exc.InnerException.Message != "") {
                        Logger.LogMessageLine("Payload Upload Failed: " + exc.InnerException.Message);
                        m_payloadUploadInternalError = exc.InnerException.Message;
                    } else {
                        Logger.LogMessageLine("Payload Upload Failed: " + exc.Message);
                        m_payloadUploadInternalError = exc.Message;
                    }
                } catch (Exception exc) {
                    Logger.LogMessageLine("Payload Upload Failed: " + exc.Message);
                    m_payloadUploadInternalError = exc.Message;
                }
            } catch (WebException exc1) {
                if (exc1.InnerException != null && exc1.InnerException.Message != "") {
                    Logger.LogMessageLine("Header Upload Failed: " + exc1.InnerException.Message);
                    m_headerUploadInternalError = exc1.InnerException.Message;
                } else {
                    Logger.LogMessageLine("Header Upload Failed: " + exc1.Message);
                    m_headerUploadInternalError = exc1.Message;
                }
            } catch (Exception exc2) {
                Logger.LogMessageLine("Header Upload Failed: " + exc2.Message);
                m_headerUploadInternalError = exc2.Message;
            }
        }

        /// <summary>
        /// Do the header upload
        /// </summary>
        private void _doHeaderUpload() {
            // The result of UploadFile becomes the header done flag. The URL is the receiver URL
            // plus "/" plus the header handler, so a receiver of "r" gives
            // "r/uploadheaderfile.ashx".
            HeaderUploader headerUploader = new HeaderUploader();

            headerUploader.OnError += new HeaderUploader.ErrorHandler(
                delegate(string err_msg) {
                    throw new Exception(err_msg);
                }
            );
            // prepare receive server url
            string url = m_receiverUrl;

            if (!url.EndsWith("/")) {
                url = url + "/";
            }
            url = url + URL_UPLOAD_HEADER;
            m_isHeaderUploaded = headerUploader.UploadFile("", m_sessionKey, m_headerFile, m_tempPath, url);
        }

        /// <summary>
        /// Do the payload upload
        /// </summary>
        private void _doPayloadUpload() {
            // m_uploader is published before the upload so _cancel on the UI thread can set its
            // Cancel flag. Progress is forwarded through ReportProgress on m_uploadThread. Unlike
            // the header upload, the payload goes to m_receiverUrl with no path appended. The
            // field is cleared afterward so _cancel ignores a finished uploader.
            m_uploader = new PayloadUploader();
            m_uploader.OnProgress += new PayloadUploader.ProgressHandler(
                delegate(int p) {
                    m_uploadThread.ReportProgress(p);
                    return;
                }
            );
            m_uploader.OnError += new PayloadUploader.ErrorHandler(
                delegate(string err_msg) {
                    throw new Exception(err_msg);
                }
            );
            Logger.LogMessageLine("Uploading payload to " + m_receiverUrl);
            m_isPayloadUploaded = m_uploader.UploadFile("", m_sessionKey, m_payloadFile, m_tempPath, m_receiverUrl);
            m_uploader = null;
        }

        /// <summary>
        /// Timely check if the close window timer has been set
        /// </summary>
        /// <param name="sender"> The caller of this event </param>
        /// <param name="e"> The arguments associated with the call </param>
        private void closeWindowTimer_Tick(Object sender, EventArgs e) {
            // One-shot: the timer stops on its first tick. Closing is deferred to here so it
            // happens outside the browser's Navigating event; allowExit is set so no prompt
            // appears.
            m_closeWindowTimer.Stop();
            _cancel();
            allowExit = true;
            Close();
        }

        /// <summary>
        /// Deal with the canceling operation of the form
        /// </summary>
        private void _cancel() {
            // Sets the uploader's Cancel flag only while a payload upload is in progress; at other
            // times only m_cancel changes.
            m_cancel = true;
            if (m_uploader != null) {
                m_uploader.Cancel = true;
            }
        }

        /// <summary>
        /// Check for the header status complete.
        /// </summary>
        private void headerUploadWatchTimer_Tick(Object sender, EventArgs e) {
            // A finished upload and a failed one both lead on to the next page. The header error
            // dialog appears only if the error was already set when webBrowser_Navigated saw the
            // interception page.
            if (m_headerUploadInternalError == "" && !m_isHeaderUploaded) {
                return;
            }
            m_headerUploadWatchTimer.Stop();
            _navigatePastHeaderUploadPage();
        }

        /// <summary>
        /// Navigate to the /public/server/uploadheader2.aspx page
        /// </summary>
        private void _navigatePastHeaderUploadPage() {
            // Loads the page that follows the header upload, with the session key as the query;
            // when it arrives, webBrowser_Navigated falls through to Browser mode and shows it.
            // The log line leaves out the query.
            string url = m_pageServerUrl;
			if (!url.EndsWith("/")) {
				url = url + "/";
			}
            webBrowser.Navigate(new Uri(String.Format("{0}{1}?{2}", url, URL_HEADER_UPLOAD_FINAL, m_sessionKey)));
            Logger.LogMessageLine("Navigating to " + url + URL_HEADER_UPLOAD_FINAL);
        }

        /// <summary>
        /// Check for the payload status complete.
        /// </summary>
        private void payloadUploadWatchTimer_Tick(Object sender, EventArgs e) {
            // As with the header, either outcome stops the timer and moves on to the confirmation
            // page.
            if (m_payloadUploadInternalError == "" && !m_isPayloadUploaded) {
                return;
            }
            m_payloadUploadWatchTimer.Stop();
            _navigatePastPayloadUploadPage();
        }

        /// <summary>
        /// Navigate to the /public/server/confirmation.aspx page
        /// </summary>
        private void _navigatePastPayloadUploadPage() {
            webBrowser.Navigate(new Uri(String.Format(Path.Combine(m_pageServerUrl, "{0}?{1}"), URL_PAYLOAD_UPLOAD_FINAL, m_sessionKey)));
            Logger.LogMessageLine("Navigating to " + m_pageServerUrl + URL_PAYLOAD_UPLOAD_FINAL);
        }

        /// <summary>
        /// Changes to ViewMode
        /// </summary>
        /// <param name="viewMode"> The type of interface </param>
        private void _setViewMode(ViewMode viewMode) {
            // The progress panel and the browser fill the same client area, so each mode shows
            // exactly one of them. Only PayloadUploading uses Blocks, so the percentages from
            // _onUploadProgress are visible; the other modes animate a marquee.
            switch (viewMode) {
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
                case ViewMode.PayloadUploading:
                    Logger.LogMessageLine("Switching ViewMode to 'PayloadUploading'");
                    prgProgress.Style = ProgressBarStyle.Blocks;
                    webBrowser.Visible = false;
                    pnlProgress.Visible = true;
                    lblProgress.Text = "Uploading filing information, please wait...";
                    break;
            }
        }

        /// <summary>
        /// Process interceptions and internal logic on page navigations
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e) {

            // change stance when we load the confirmation page
            if (e.Url.AbsolutePath.ToLower().Contains("complete.aspx") == true)
            {
              // Once a page whose path contains "complete.aspx" loads, the title-bar close button
              // is removed.
              this.ControlBox = false;
            }

            // if we cancel by user choice no need for us to continue as we will
            // be closing the process... no need for any other actions
            if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "cancel") {
                return;
            } else if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "retry") {
                return;
            }

            // The window title follows the loaded page's title.
            this.Text = webBrowser.Document.Title;
            Logger.LogMessageLine("Moving to page " + e.Url.GetLeftPart(UriPartial.Path));

            // process header upload info
            if (_isHeaderUploadUrl(e.Url)) {
                if (m_headerUploadInternalError != "") {
                    MessageBox.Show(
                        String.Format(HEADER_UPLOAD_ERROR_TEXT, m_headerUploadInternalError),
                        HEADER_UPLOAD_ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Logger.LogMessageLine("Header Upload Error: " + String.Format(HEADER_UPLOAD_ERROR_TEXT, m_headerUploadInternalError));
                    allowExit = true;
                    Close();
                    return;
                } else {
                    _startUIWaitingForHeaderToUpload();
                }
            // process payload upload info
            } else if (_isPayloadUploadUrl(e.Url)) {
                if (m_payloadUploadInternalError != "") {
                    MessageBox.Show(
                        String.Format(PAYLOAD_UPLOAD_ERROR_TEXT, m_payloadUploadInternalError),
                        PAYLOAD_UPLOAD_ERROR_CAPTION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    Logger.LogMessageLine("Payload Upload Error: " + String.Format(PAYLOAD_UPLOAD_ERROR_TEXT, m_payloadUploadInternalError));
                    Close();
                    return;
                } else {
                    _startUIWaitingForPayloadToUpload();
                }
            } else {
                // Any other page is shown, which also reveals the first page after the Connecting
                // panel.
                _setViewMode(ViewMode.Browser);
            }
        }

        /// <summary>
        /// Handles the page traversal events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e) {

            // Only the last path segment is examined, in lower case. "cancel" flags the uploader
            // and closes; since allowExit is not set, OnFormClosing asks the user to confirm.
            if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "cancel") {
                _cancel();
                Close();
                return;
            } else if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower() == "retry") {
                // Goes back to the Connecting view and runs the EIN check again; the session watch
                // timer started by the constructor is still polling and picks up the result.
                _setViewMode(ViewMode.Connecting);
                Logger.LogMessageLine("Retrying ein verify");
                m_verifyEinThread.RunWorkerAsync();
                return;
            } else if (e.Url.Segments[e.Url.Segments.Length - 1].ToLower().StartsWith("closeme")) {
                // Get the key-value pairs that follow the closeme
                // and write each of them to the response file,
                // then close the form.
                string[] finalParams = e.Url.Segments[e.Url.Segments.Length - 1].ToLower().Split("&".ToCharArray());
                // With earlyexit=true nothing is written and no message is shown; the form just
                // closes through the timer below.
                if (finalParams.Length > 0 && (new List<string>(finalParams)).Contains("earlyexit=true")) {
                    e.Cancel = true;
                // if abort isn't part of the closeme, then export the response
                // else if abort is true, then display filing not completed
                } else if (finalParams.Length > 0 && !(new List<string>(finalParams)).Contains("abort=true")) {
                    // Each pair except "closeme" is written as key=value into the CALVITRO section
                    // of the /rsp file, so the example writes a=1 and b=2. A pair without '='
                    // throws, which stops writing the rest; the catch logs it.
                    Logger.LogMessageLine("Outputting to response.ini file to path '" + m_responseFile + "'...");
                    try {
						foreach (string npair in finalParams) {
							if (npair != "closeme") {
								IniFile tmpConfigsini = new IniFile(m_responseFile);
								tmpConfigsini.IniWriteValue(EFILESECTION, npair.Split("=".ToCharArray())[0], npair.Split("=".ToCharArray())[1]);
							}
						}

						// These lines read the value of the second item and parse the value of the
						// third as a double. Fewer than three items, a missing '=' or a
						// non-numeric value throws into the catch below and is only logged.
						string calviTroNumberStr = finalParams[1].Split("=".ToCharArray())[1];
						double dummy = Double.Parse(finalParams[2].Split("=".ToCharArray())[1]);
					} catch (Exception exc) {
                        Logger.LogMessageLine("Response.ini file output error.");
                        Logger.LogMessageLine(exc.ToString());
                    }
                } else {
                    // Any closeme containing abort=true reaches this branch.
                    MessageBox.Show("Filing not completed");
                    Logger.LogMessageLine("Filing not completed");

                }

                // The navigation is cancelled so the closeme URL is never loaded, and closing is
                // deferred 100 ms to closeWindowTimer_Tick rather than done inside this event.
                e.Cancel = true;
                m_closeWindowTimer = new Timer();
                m_closeWindowTimer.Interval = 100;
                m_closeWindowTimer.Tick += new EventHandler(closeWindowTimer_Tick);
                m_closeWindowTimer.Start();
            }
        }

        /// <summary>
        /// Start waiting for header upload
        /// </summary>
        private void _startUIWaitingForHeaderToUpload() {
            // Polls every 100 ms, the same interval as the payload watch.
            _setViewMode(ViewMode.HeaderUploading);
            m_headerUploadWatchTimer = new Timer();
            m_headerUploadWatchTimer.Interval = PAYLOAD_UPLOAD_WATCH_WAIT_TICKS;
            m_headerUploadWatchTimer.Tick += new EventHandler(headerUploadWatchTimer_Tick);
            m_headerUploadWatchTimer.Start();
        }

        /// <summary>
        /// Start waiting for payload upload
        /// </summary>
        private void _startUIWaitingForPayloadToUpload() {
            // The Blocks-style bar shown here is the one _onUploadProgress fills from the payload
            // worker's progress reports.
            _setViewMode(ViewMode.PayloadUploading);
            m_payloadUploadWatchTimer = new Timer();
            m_payloadUploadWatchTimer.Interval = PAYLOAD_UPLOAD_WATCH_WAIT_TICKS;
            m_payloadUploadWatchTimer.Tick += new EventHandler(payloadUploadWatchTimer_Tick);
            m_payloadUploadWatchTimer.Start();
        }

        /// <summary>
        /// Track the upload progress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _onUploadProgress(object sender, ProgressChangedEventArgs e) {
            // Sets the range before the value each time. ProgressBar throws if the percentage
            // falls outside 0 to 100, so the uploader must report values in that range.
            prgProgress.Minimum = 0;
            prgProgress.Maximum = 100;
            prgProgress.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// Check the uri if it refers to upload header
        /// </summary>
        private bool _isHeaderUploadUrl(Uri uri) {
            // Compares only the last path segment, ignoring case and the query, so
            // ".../server/UploadHeader.aspx?x" matches. Any exception, such as Segments on a
            // relative Uri, yields false.
            try {
                return (uri.Segments[uri.Segments.Length - 1].ToLower() ==
                    URL_INTERCEPT_HEADER.ToLower());
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Check the uri if it refers to upload payload
        /// </summary>
        private bool _isPayloadUploadUrl(Uri uri) {
            // Same rule as _isHeaderUploadUrl, matched against the payload history page name.
            try {
                return (uri.Segments[uri.Segments.Length - 1].ToLower() ==
                    URL_INTERCEPT_PAYLOAD.ToLower());
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Closing event of the form
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e) {
			// Only user-started closes reach the prompt; every programmatic close sets allowExit
			// first. A Windows shutdown returns without prompting and without cancelling. "No"
			// keeps the form open. "Yes" sets allowExit; if a session key exists, the close is
			// cancelled and the exit survey page is loaded with the session key as the query, so
			// the window stays open until a later close, which no longer prompts.
			if (!allowExit) {
				// allow overridders
				base.OnFormClosing(e);
				// only prompt user when not closing derived to shutdown event
				if (e.CloseReason == CloseReason.WindowsShutDown) {
					return;
				}
				// otherwise allow close but let them know
				DialogResult res = MessageBox.Show(this, "This filing has not been completed.  Are you sure you want to abort this session?", "Closing", MessageBoxButtons.YesNo);
				if (res == DialogResult.No) {
					e.Cancel = true;
					return;
				} else {
					allowExit = true;
					// they actually aborted... may be good to know what happened
					// if the session key is set we assume they left early
					if (m_sessionKey != "") {
						string url = m_pageServerUrl;

						if (!url.EndsWith("/")) {
							url += "/";
						}
						webBrowser.Navigate(new Uri(String.Format("{0}{1}?{2}", url, URL_EXIT_SURVEY, m_sessionKey)));
						e.Cancel = true;
					}
				}
			}
        }
        ///#endregion
    }
};
