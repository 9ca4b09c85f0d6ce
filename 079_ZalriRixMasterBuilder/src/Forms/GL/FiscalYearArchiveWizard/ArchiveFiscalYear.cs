/*
 * Hosts the fiscal-year archive wizard: the constructor probes the data path for service invoices
 * and stock items, then adds five pages and sizes the panels for the current DPI factor. The
 * public fields are shared state that the pages read and set, such as the year, the backup folder
 * and file, the removal flags and the files to delete. On close, the form deletes every path in
 * killFiles, removes the temporary backup folder unless told to keep it, and drops a temporary
 * table copy.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.WizardBase;
using System.Security.AccessControl;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.DB;

namespace ZalriRix.MasterBuilder.Forms.GL.FiscalYearArchiveWizard
{
    public partial class ArchiveFiscalYear : WizardBaseForm
    {
        #region Class Data
        public bool hasInventory = false;
                        
        public bool hasService = false;                

        /// <summary>
        /// When true, the close handler leaves backupFolder on disk.
        /// </summary>
        public bool saveTempBackupOnExit = false;
        /// <summary>
        /// Shown in the window title on Load, so it must be set before the form loads; otherwise
        /// the title reads year 0.
        /// </summary>
        public int fiscalYearToArchive = 0;
        public bool hasInventoryErrorsWarning = false;
        public bool hasPreparationPageShownWarningOnNext = false;
        public bool isRemovingJobs = false;
        public bool isRemovingPayableInvoices = false;
        public bool isRemovingServiceInvoices = false;
        public bool isRemovingPurchaseOrders = false;
        /// <summary>
        /// Paths deleted one by one when the form closes; the list is then cleared.
        /// </summary>
        public List<string> killFiles = new List<string>();
        public string backupFolder = string.Empty;
        // The company backup (a zip in backupFolder) the Preparation page makes and the Archive
        // page restores the archive company from.
        public string backupFile = string.Empty;
        public string removeServiceInvoicesDate = String.Empty;
        public string removePurchaseOrdersDate = String.Empty;
        public string archiveFolderName = string.Empty;
        #endregion

        #region Constructors
        public ArchiveFiscalYear()
        {
            InitializeComponent();

            // These methods need to be in this particular order
            hasInventory = HasInventoryData();
            hasService = HasServiceData();

            // The Pages list keeps the order of these Add calls.
            Pages.Add(new BeforeYouBegin_Page());
            Pages.Add(new Preparation_Page());
            Pages.Add(new Maintenance_Page());
            Pages.Add(new Archive_Page());
            Pages.Add(new Finished_Page());

            RemoveBackButton = false; // Per pm specs, does not need a back button
            RemoveHelpButton = false; 
            RemoveOrientationPanel = false; // Per pm specs, need an orientation panel
            OrientationPanelWidth = 200;
            // The designer gives orientationPanel a width of 0, so it is sized here to match
            // OrientationPanelWidth.
            orientationPanel.Width = OrientationPanelWidth;
            
            AdjustForDpiSettings();
        }

        /// <summary>
        /// Scales only when dpiFactor differs from 1.0, truncating each product to int; for
        /// example, a width of 200 at a factor of 1.25 becomes 250.
        /// </summary>
        void AdjustForDpiSettings()
        {
            // Apply scale factors
            if (GlobalConstants.dpiFactor != 1.0)
            {
                headerPanel.Height = (int)(headerPanel.Height * GlobalConstants.dpiFactor);
                buttonPanel.Height = (int)(buttonPanel.Height * GlobalConstants.dpiFactor);
                // After the header and button heights change, the orientation panel is moved to
                // start below the header and to fill the space down to the button panel.
                orientationPanel.Top = headerPanel.Height;
                orientationPanel.Height = buttonPanel.Top - orientationPanel.Top;
                orientationPanel.Width = (int)(orientationPanel.Width * GlobalConstants.dpiFactor);
                // Keeps the property in step with the scaled panel width.
                OrientationPanelWidth = orientationPanel.Width;

                //adjust all the controls inside of the panels
                List<Control> controls = new List<Control>();
                // Only controls nested in the header and button panels are adjusted here; the page
                // and orientation panels' children are not touched.
                ControlArrays.GetNestedChildControls(headerPanel, controls);
                foreach (Control c in controls)
                {
                    FormManager.DpiDisplayAdjustment(c);
                }

                controls = new List<Control>();
                ControlArrays.GetNestedChildControls(buttonPanel, controls);
                foreach (Control c in controls)
                {
                    FormManager.DpiDisplayAdjustment(c);
                }
            }
        }
        #endregion

        #region Event Handlers
        private void CloseBooks_FormClosed(object sender, FormClosedEventArgs e)
        {
            // cleanup files created from after closing books
            foreach (string killFile in killFiles)
            {
                FileIO.Delete(killFile);
            }
            killFiles.Clear();
            // The backup folder is kept if saveTempBackupOnExit is set, if the close came from
            // Application.Exit, or if the folder does not exist.
            if (!saveTempBackupOnExit && e.CloseReason != CloseReason.ApplicationExitCall && FileIO.DirExists(backupFolder))
            {
                try
                {
                    FileIO.DeleteRecursiveFolder(backupFolder);
                }
                catch { } // Ignore failures while deleting the temporary backup
            }
            UACManager.DeleteFoxProTableFromTempLocation("fldlib");

        }

        // prevent alt-F4 from closing this form
        void CloseBooks_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on in the designer, so the form sees Alt+F4 before its child controls
            // and marks it handled.
            if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.F4)
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when Dbs_Opn_Qry reports a nonzero code, closing the query handle first; a
        /// zero code returns false and leaves the handle unclosed.
        /// </summary>
        private bool HasServiceData()
        {
            // check for service invoices
            int errorCode = 0;
            int tableHandle = 0;
            string fieldToReturn = "recnum";
            // Queries every srvinv row's recnum against GlobalConstants.DtaPth.
            string cmd1 = "Select " + fieldToReturn + " from srvinv";
            string[] strQrys = new string[2]; //buffer for query commands
            int[] qryNos = new int[2]; //file position to get results
            string[] strMacros = new string[2]; //buffer for macro commands
            errorCode = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, cmd1, strQrys, ref fieldToReturn, ref tableHandle, ref qryNos, ref strMacros, ref errorCode);
            if (errorCode != 0)
            {
                errorCode = CBFunctions.Dbs_Cls_Qry(ref tableHandle, strMacros);
                return true;
            }
            return false;
        }

        private bool HasInventoryData()
        {
            // check for inventory
            int errorCode = 0;
            int tableHandle = 0;
            string fieldToReturn = "recnum";
            // Same pattern as HasServiceData, but only tkfprt rows with stkitm equal to 1 are
            // queried.
            string cmd1 = "Select " + fieldToReturn + " from tkfprt where stkitm = 1";
            string[] strQrys = new string[2]; //buffer for query commands
            int[] qryNos = new int[2]; //file position to get results
            string[] strMacros = new string[2]; //buffer for macro commands
            errorCode = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, cmd1, strQrys, ref fieldToReturn, ref tableHandle, ref qryNos, ref strMacros, ref errorCode);
            if (errorCode != 0)
            {
                errorCode = CBFunctions.Dbs_Cls_Qry(ref tableHandle, strMacros);
                return true;
            }
            return false;
        }
        #endregion

        private void ArchiveFiscalYear_Load(object sender, EventArgs e)
        {
            // The year is fixed at load time; a later change to fiscalYearToArchive does not
            // update the title.
            this.Text = "Archiving Accounting Data for Fiscal Year " + fiscalYearToArchive.ToString();
        }
    }
}
