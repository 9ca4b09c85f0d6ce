using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using NorveTor.SQL;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DataAccess;
using ZalriRix.DatabaseAdministration.WizardBase;
using Sage.Diagnostics;
using ZalriRix.DatabaseAdministration.Archive_Tab.Wizard;
using System.IO;

namespace ZalriRix.DatabaseAdministration.Archive_Tab.Wizard
{
    #region Class ArchiveFiscalYear
    public class ArchiveFiscalYear : WizardBaseForm
    {
        #region Structure
        /// <summary>
        /// These flags are filled in on load and read by the wizard pages.
        /// </summary>
        public bool hasInventory;
        public bool hasService;
        public bool saveTempBackupOnExit;

        public double dpiFactor = 1;
        #endregion

        #region Variables
        public string companyDatabaseName = string.Empty;
        public int fiscalYearToArchive;
        public bool hasInventoryErrorsWarning;

        public bool isArchivingPayroll;
        public bool isClosingPayroll;
        public bool hasPreparationPageShownWarningOnNext;
        public bool isRemovingJobs; 
        public bool isSettingUnremovableJobsToInactive; 
        public bool isRemovingPayableInvoices; 
        public bool isRemovingServiceInvoices; 
        public bool isRemovingPurchaseOrders; 
        public bool isRemovingInventoryAllocations;
        /// <summary>
        /// These are paths to delete when the form closes. Entries that fail to delete are only
        /// logged.
        /// </summary>
        public List<string> killFiles = new List<string>();
        public bool isRemovingAllQuitEmployees;
        public bool isRemovingAllLaidOffEmployees;
        public bool isRemovingAllTerminatedEmployees;
        public bool isRemovingAllDeceasedEmployees;
        public bool isRemovingAllRetiredEmployees;
        public string backupFile = string.Empty;

        public string removeServiceInvoicesDate = string.Empty;
        public string removePurchaseOrdersDate = string.Empty;
        public string removeInventoryAllocationsDate = string.Empty;

        /// <summary>
        /// Inactive employees of each status are removed by default. The matching isRemovingAll
        /// flags start false.
        /// </summary>
        public bool isRemovingInactiveQuitEmployees = true;
        public bool isRemovingInactiveLaidOffEmployees = true;
        public bool isRemovingInactiveTerminatedEmployees = true;
        public bool isRemovingInactiveDeceasedEmployees = true;
        public bool isRemovingInactiveRetiredEmployees = true;
        public string archiveDatabaseName = string.Empty;
        #endregion
        #region Methods
        public ArchiveFiscalYear(bool includePayroll)
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because CreateGraphics needs the form. It must
            // also come before AdjustForDpiSettings, which reads dpiFactor.
            this.DetermineDpiFactor();

            this.isArchivingPayroll = includePayroll;

            this.Pages.Add(new BeforeYouBegin_Page());
            this.Pages.Add(new Preparation_Page());
            this.Pages.Add(new Maintenance_Page());

            // The payroll options page is added only when payroll is included. It always sits
            // between Maintenance and Archive, so the page order depends on this flag.
            if (this.isArchivingPayroll)
            {
                this.Pages.Add(new PayrollOptions_Page());
            }

            this.Pages.Add(new Archive_Page());
            this.Pages.Add(new Finished_Page());

            this.RemoveBackButton = false;
            this.RemoveHelpButton = false;
            this.RemoveOrientationPanel = false;
            this.OrientationPanelWidth = 200;
            // The 200-pixel width is applied here, before AdjustForDpiSettings multiplies it. At
            // 1.25 the panel ends up 250 pixels wide.
            this.orientationPanel.Width = this.OrientationPanelWidth;
            this.AdjustForDpiSettings();
        }

        private void AdjustForDpiSettings()
        {
            // At exactly 96 dpi nothing is resized, and designer sizes are used as they are. Only
            // the header and button panels are walked here.
            if (this.dpiFactor != 1)
            {
                // The header height is scaled first because the orientation panel's Top is taken
                // from it. The orientation panel's height then fills the gap down to the button
                // panel's Top.
                this.headerPanel.Height = (int)(this.headerPanel.Height * this.dpiFactor);
                this.buttonPanel.Height = (int)(this.buttonPanel.Height * this.dpiFactor);
                this.orientationPanel.Top = this.headerPanel.Height;
                this.orientationPanel.Height = this.buttonPanel.Top - this.orientationPanel.Top;
                this.orientationPanel.Width = (int)(this.orientationPanel.Width * this.dpiFactor);
                // This copies the scaled width back so the base form's OrientationPanelWidth
                // matches the panel.
                this.OrientationPanelWidth = this.orientationPanel.Width;

                // Create a ist to hold all child controls in the form
                var headerControls = new List<Control>();

                // Call child controls to get all child controls from the header panel
                this.GetNestedChildControls(this.headerPanel, headerControls);

                //Call the method to update each control
                foreach (Control control in headerControls)
                {
                    this.DpiDisplayAdjustment(control);
                }

                // Create a ist to hold all child controls in the form
                var buttonControls = new List<Control>();

                // Call child controls to get all child controls from the button panel
                this.GetNestedChildControls(this.buttonPanel, buttonControls);

                //Call the method to update each control
                foreach (Control control in buttonControls)
                {
                    this.DpiDisplayAdjustment(control);
                }
            }
        }

        private void CloseBooks_FormClosed(object sender, FormClosedEventArgs e)
        {
            DatabaseManager.CloseCommunicationWithDatabase();

            // Every temporary file listed in killFiles is deleted when the window closes, whatever
            // way it closes. The database connection is closed first. The temporary backup goes with them, unless the
            // Finished page's box keeps it or the failed archive's rollback could not restore the company from it
            // (Archive_Page's RollBack sets saveTempBackupOnExit).
            if (!this.saveTempBackupOnExit && this.backupFile != string.Empty)
                this.killFiles.Add(this.backupFile);
            foreach (string kill in this.killFiles)
            {
                this.DeleteFile(kill);
            }

            // The list is emptied so a later pass does not try the same paths again.
            this.killFiles.Clear();
        }

        private void CloseBooks_KeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 is swallowed so the keyboard cannot close the wizard mid-step. KeyPreview is
            // set so the form sees the key before any focused control.
            if (e.Modifiers == Keys.Alt && e.KeyCode == Keys.F4)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Determines if there are any service management transactions to archive
        /// </summary>
        /// <returns>True if the selected data set has service transactions to archive, false otherwise.</returns>
        private bool HasServiceData()
        {
            bool hasServiceData = false;
            using (Database db = Program.ConnectedServer.GetDatabase(this.companyDatabaseName))
            {
                using (Connection conn = db.CreateConnection())
                {
                    using (NorveTor.SQL.Transaction trans = conn.BeginTransaction())
                    {
                        // Any row in srvinv counts as service data. The read runs in its own
                        // transaction, which is committed after the count.
                        hasServiceData = MiddleMan.Dbs_Qry_Cnt(trans, @"select recnum from srvinv") > 0;
                        trans.Commit();
                    }
                }
            }
            return hasServiceData;
        }

        /// <summary>
        /// Determines if there are any inventory part transactions to archive
        /// </summary>
        /// <returns>True if the selected data set has inventory part transactions to archive, false otherwise.</returns>
        private bool HasInventoryData()
        {
            bool hasInventoryParts = false;
            using (Database db = Program.ConnectedServer.GetDatabase(this.companyDatabaseName))
            {
                using (Connection conn = db.CreateConnection())
                {
                    using (NorveTor.SQL.Transaction trans = conn.BeginTransaction())
                    {
                        // Only parts with stkitm equal to 1 count as inventory. Other rows in
                        // tkfprt are ignored.
                        hasInventoryParts = MiddleMan.Dbs_Qry_Cnt(trans, @"select recnum from tkfprt where stkitm = 1") > 0;
                        trans.Commit();
                    }
                }
            }
            return hasInventoryParts;
        }

        private void ArchiveFiscalYear_Load(object sender, EventArgs e)
        {
            //Loads Window Title
            if (this.isArchivingPayroll)
            {
                // The payroll title drops the words "Fiscal Year" before the year number.
                this.Text = "Archiving " + this.companyDatabaseName + " Accounting and Payroll Data for " + this.fiscalYearToArchive.ToString();
            }
            else
            {
                this.Text = "Archiving " + this.companyDatabaseName + " Accounting Data for Fiscal Year " + this.fiscalYearToArchive.ToString();
            }

            // Both checks query the company database on load. companyDatabaseName and
            // fiscalYearToArchive must be set before the form is shown, or the queries and the
            // title use empty values.
            this.hasInventory = this.HasInventoryData();

            this.hasService = this.HasServiceData();
        }


        /// <summary>
        /// Determines the Dpi Factor of the screen (100%, 125%, 150%, etc)
        /// </summary>
        private void DetermineDpiFactor()
        {
            using (Graphics g = this.CreateGraphics())
            {
                int dpiX = Convert.ToInt32(g.DpiX);
                // DpiX is rounded to a whole number and divided by the 96 dpi baseline, so 120 dpi
                // gives 1.25 and 144 dpi gives 1.5. Everything scaled later uses this factor.
                this.dpiFactor = (double)dpiX / 96;
            }
        }

        /// <summary>
        /// Method to get all child controls of the form being passed in.  
        /// </summary>
        /// <param name="form">Form or group box control with a control.Controls collection</param>
        /// <param name="controlList">List of type Controls that willl get updated with al child controls.</param>
        private void GetNestedChildControls(Control form, List<Control> controlList)
        {
            if (form == null)
            {
                // A null container or list throws, so the recursion is never handed nulls.
                throw new ArgumentException(nameof(form));
            }

            if (controlList == null)
            {
                throw new ArgumentException(nameof(controlList));
            }

            //Loop through all controls on the form, call recursively until all child controls have been retrieved.
            Control containerControl = form;
            foreach (Control childControl in containerControl.Controls)
            {
                // Each parent is added before its children, depth first. Parents are therefore
                // resized before the controls nested inside them.
                controlList.Add(childControl);
                GetNestedChildControls(childControl, controlList);
            }
        }

        private void DeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception e)
            {
                // A failed delete is logged rather than thrown. One locked or missing file does
                // not stop the rest from being removed or block the close.
                Log.Exception(e);
            }
        }

        /// <summary>
        /// When the DPI is anything besides 100% (96 dpi) size/location can be wrong. 
        /// This method scales the size/location of the control by the dpi factor.
        /// </summary>
        /// <param name="control">The control to adjust; its anchor settings decide which of its
        /// position and size values get scaled.</param>        
        private void DpiDisplayAdjustment(Control control)
        {
            if (this.dpiFactor != 1)
            {
                bool isAnchoredRight = ((control.Anchor & AnchorStyles.Right) == AnchorStyles.Right);
                bool isAnchoredBottom = ((control.Anchor & AnchorStyles.Bottom) == AnchorStyles.Bottom);
                bool isAnchoredTop = ((control.Anchor & AnchorStyles.Top) == AnchorStyles.Top);
                bool isAnchoredLeft = ((control.Anchor & AnchorStyles.Left) == AnchorStyles.Left);
                // Boolean variables to use later to determine if we have the proper
                // anchor settings on the control for how we need to adjust it
                // for dpi scaling.
                bool resetTopAfterMultiply = false;
                bool resetLeftAfterMultiply = false;
                bool resetWidthAfterMultiply = false;
                bool resetHeightAfterMultiply = false;

                // The MinimumSize property can cause an error when we scale
                // something to a size larger than its minimum size (e.g. Side Orientation button)
                // So first, we test whether the Minimum Size is greater than
                // zero before we adjust it by Dpi.  If it's zero, then no
                // adjustment is required, and if we set it anyway, it can
                // cause an error.
                if (control.MinimumSize.Width > 0)
                {
                    // A zero minimum width is taken to mean no minimum is set, and both dimensions
                    // are left alone. Scaling MinimumSize and MaximumSize before Width and Height
                    // keeps the new size from being clamped to the old limits.
                    control.MinimumSize = new Size((int)(control.MinimumSize.Width * this.dpiFactor),
                        (int)(control.MinimumSize.Height * this.dpiFactor));
                }

                // We also need to do the same check with the maximum size.
                if (control.MaximumSize.Width > 0)
                {
                    control.MaximumSize = new Size((int)(control.MaximumSize.Width * this.dpiFactor),
                        (int)(control.MaximumSize.Height * this.dpiFactor));
                }

                // The anchor styles matter because they will change how we position and size
                // the control.  If the control is anchored to the Left and Right (Top and
                // Bottom respectively), then no extra adjustment is required to the
                // width (height), which is why we set extra booleans to check for that later.
                // A control anchored only to the right (bottom) is moved over by the
                // amount its width (height) grows.
                if (isAnchoredLeft && isAnchoredRight)
                {
                    resetWidthAfterMultiply = true;
                }
                else if (isAnchoredRight)
                {
                    resetLeftAfterMultiply = true;
                }

                if (isAnchoredTop && isAnchoredBottom)
                {
                    resetHeightAfterMultiply = true;
                }
                else if (isAnchoredBottom)
                {
                    resetTopAfterMultiply = true;
                }

                if (resetTopAfterMultiply)
                {
                    // A control anchored to the bottom but not the top keeps its bottom edge. It
                    // moves up by the amount its height grows. At a factor of 1.25 a 20-pixel-high
                    // control grows to 25, so Top drops by 5. This runs before Height is scaled,
                    // so control.Height here is still the unscaled value.
                    control.Top -= (int)(control.Height * this.dpiFactor) - control.Height;
                }
                else
                {
                    control.Top = (int)(control.Top * this.dpiFactor);
                }

                if (resetLeftAfterMultiply)
                {
                    // A control anchored to the right but not the left keeps its right edge. It
                    // moves left by the amount its width grows. At 1.25 an 80-pixel-wide button
                    // grows to 100, so Left drops by 20. Width must still be unscaled here, which
                    // is why positions are set before sizes.
                    control.Left -= (int)(control.Width * this.dpiFactor) - control.Width;
                }
                else
                {
                    control.Left = (int)(control.Left * this.dpiFactor);
                }

                // Width and Height are done separately, because if we need to adjust
                // the Height/Width because we adjusted the Top/Left above, then we
                // must first adjust the height and width first and then adjust
                // the Top/Left by the difference between the current control's
                // Height/Width and the unadjusted ones (hence, the Height * dpiFactor - Height)
                if (!resetWidthAfterMultiply)
                {
                    control.Width = (int)(control.Width * this.dpiFactor);
                }
                else if (!resetLeftAfterMultiply) // After assigning the width, if the left/top didn't need reassigned..
                {
                    // A control anchored left and right keeps its designed width. Its scaled Left
                    // has already moved its left edge, so the width shrinks by that shift to keep
                    // the right edge in place. At 1.25 a Left of 40 became 50, so Width drops by
                    // 50 minus 40, which is 10.
                    control.Width -= control.Left - ((int)(control.Left / this.dpiFactor));
                }

                if (!resetHeightAfterMultiply)
                {
                    // Height is left unscaled when the control is anchored both top and bottom. No
                    // top or bottom correction is made in that case.
                    control.Height = (int)(control.Height * this.dpiFactor);
                }

                // Additional height adjustment for certain specific controls
                if (control is TabControl)
                {
                    TabControl tc = (TabControl)control;
                    // Only the tab strip's height is scaled. The tab width is left as designed.
                    Size fSize = new Size(tc.ItemSize.Width, (int)(tc.ItemSize.Height * this.dpiFactor));
                    tc.ItemSize = fSize;
                }
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // pagePanel
            // 
            this.pagePanel.Location = new System.Drawing.Point(0, 65);
            this.pagePanel.Size = new System.Drawing.Size(659, 292);
            // 
            // orientationPanel
            // 
            this.orientationPanel.Size = new System.Drawing.Size(0, 292);
            // 
            // ArchiveFiscalYear
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(659, 412);
            this.KeyPreview = true;
            this.Name = "ArchiveFiscalYear";
            this.OrientationPanelWidth = 200;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CloseBooks_FormClosed);
            this.Load += new System.EventHandler(this.ArchiveFiscalYear_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CloseBooks_KeyDown);
            this.ResumeLayout(false);
        }
        #endregion
        #endregion 
    }
    #endregion
}
