/*
 * A dialog that lists the scheduled report tasks flagged in the rptscd table for this machine and
 * migrates the ones the user checks. SetTasks receives carriage-return separated task lines and
 * keeps those whose leading tab field matches a flagged tskgid. From each kept line it parses the
 * report, schedule, owner and company, and it stores the full line in the list item's Tag. Save
 * first collects logon options from a settings dialog. It then converts each checked task with
 * TaskScheduler.Convert19To20, clears its v19flg, and, when the remove option is chosen, deletes
 * the old tasks in one comma-separated call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    public class ViewV19ScheduledReports : MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Set to true only at the end of btnSave_Click. Cancel, or cancelling the settings dialog,
        /// leaves it false.
        /// </summary>
        public bool hasMigratedReports = false;
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label lblStepTwo;
        private System.Windows.Forms.RadioButton rdoMaintainV19;
        private System.Windows.Forms.RadioButton rdoRemoveV19;
        public MasterBuilder.CodePort.Controls.MbListView List1;
        private System.Windows.Forms.ColumnHeader migrate;
        private System.Windows.Forms.ColumnHeader report;
        private System.Windows.Forms.ColumnHeader schedule;
        private System.Windows.Forms.ColumnHeader owner;
        private System.Windows.Forms.Button btnSelectAll;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblStepOne;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds the full designer caption, so each title recomputation in Shown and Resize starts
        /// from the whole text rather than from an already shortened title.
        /// </summary>
        private string formBasicCaption = string.Empty;

        public ViewV19ScheduledReports()
        {
            InitializeComponent();
            // Read after InitializeComponent, which is where Text gets its caption.
            formBasicCaption = Text;           
        }

        [SuppressMessage("Sage_Code_Analysis", "SAGE_3", Justification = "Ported UI")]
        private void ViewV19ScheduledReports_Load(System.Object eventSender, System.EventArgs eventArgs)
        {            
            UIManagement.FormManager.Frm_Frm_Lod_Lite(this, true);
            AdditionalAdjustmentsForDpi();
            UIManagement.FormManager.Frm_Set_MinimumFormSize(this);

            string productVersion = FileUtilities.MBFile.GetVersion();
            // Keeps everything before the last dot, so "20.1.5" becomes "20.1".
            productVersion = productVersion.Substring(0, productVersion.LastIndexOf('.'));
            // Fills the "xx.yy" placeholder in the designer text of the remove option.
            rdoRemoveV19.Text = rdoRemoveV19.Text.Replace("xx.yy", productVersion);
        }

        /// <summary>
        /// Lays out the bottom of the form from Cancel upward, and each step reads the position set
        /// by the step before it. At a factor of 1 with the designer sizes, Save.Left is
        /// 672-174-4=494, panel1.Top is 390-91-20=279, lblStepTwo.Top is 279-20-8=251, and
        /// List1.Height is 251-51-32=168.
        /// </summary>
        private void AdditionalAdjustmentsForDpi()
        {            
            foreach (System.Windows.Forms.ColumnHeader column in List1.Columns)
            {
                // Column widths are fixed pixels, so they are scaled by the DPI factor.
                column.Width = (int)(column.Width * GlobalConstants.dpiFactor);
            }

            btnSave.Left = btnCancel.Left - btnSave.Width - (int)(4 * GlobalConstants.dpiFactor);
           
            panel1.Top = btnSave.Top - panel1.Height - (int)(20 * GlobalConstants.dpiFactor);
           
            lblStepTwo.Top = panel1.Top - lblStepTwo.Height - (int)(8 * GlobalConstants.dpiFactor);
           
            List1.Height = lblStepTwo.Top - List1.Top - (int)(32 * GlobalConstants.dpiFactor);
        }

        /// <summary>
        /// Clears the list first, so each call replaces the previous contents. The loop relies on
        /// Str_Nxt_Stx shortening tasks through its ref argument, and ends once nothing is left.
        /// </summary>
        internal bool SetTasks(string tasks)
        {
            List1.Items.Clear();
            // The database is queried once per call, not once per line.
            List<string> knownTasks = GetKnownV19Tasks();
            while (tasks.Length > 0)
            {
                string taskLine = StringUtilities.MBString.Str_Nxt_Stx(ref tasks, "\r");
                string taskGUID = StringUtilities.MBString.Str_Nxt_Stx(ref taskLine, "\t");
                // Both sides are trimmed and lowercased, matching how GetKnownV19Tasks stores its
                // entries.
                if (knownTasks.Contains(taskGUID.Trim().ToLower()))
                {
                    AddTaskToList(taskGUID, taskLine);
                }                
            }
            // True only when at least one line matched a flagged task and also passed the owner
            // check in AddTaskToList.
            return List1.Items.Count > 0 ? true : false;
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "")]
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "")]
        private List<string> GetKnownV19Tasks()
        {
            List<string> knownTasks = new List<string>();
            using (RENBEREN.SQL.Connection dataConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Only rows flagged v19flg = 1 for this machine are read. The machine name has
                // single quotes doubled so it can sit inside the SQL literal. The literal ends
                // with a space before the closing quote, which the comparison ignores, as SQL
                // Server ignores trailing spaces.
                DataAccess.RowData rowData = DataAccess.MiddleMan.ReadData(dataConnection, $"Select tskgid from rptscd where v19flg = 1 and mchnam = '{Environment.MachineName.Replace("'", "''")} '");
                List<string> recordList = rowData.GetFieldData();
                foreach (string record in recordList)
                {
                    string[] values = StringUtilities.MBString.ConvertToStringArray(record);
                    // Normalized the same way SetTasks normalizes the GUIDs it compares. With no
                    // rows the list stays empty and SetTasks returns false.
                    knownTasks.Add(values[1].Trim().ToLower());
                }
            }
            return knownTasks;
        }

        private void AddTaskToList(string taskGUID, string taskLine)
        {
            bool addTask = false;
            // Rebuilds the original line with the GUID as its first tab field and keeps it in Tag.
            // btnSave_Click and GetReportID later read that field back.
            string key = taskGUID + "\t" + taskLine;
            string schedule = StringUtilities.MBString.Str_Nxt_Stx(ref taskLine, "\t");
            string frequency = StringUtilities.MBString.Str_Nxt_Str(16, ref taskLine, "\t");
            // ParseReport cuts taskLine through ref, so ParseOwner and ParseCompany search the
            // shortened text. This call must stay ahead of them.
            string report = ParseReport(ref taskLine);
            string owner = ParseOwner(taskLine);
            string company = ParseCompany(taskLine);

            // Case-insensitive through ToUpper. Tasks owned by SUPERVISOR are listed only when the
            // current user is a supervisor; all other owners are always listed.
            if (owner.ToUpper() == "SUPERVISOR")
            {
                addTask = BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr);
            }
            else
            {
                addTask = true;
            }
            if (addTask)
            {
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem();
                // The first column is the checkbox column, so it carries no text.
                item.Text = string.Empty;
                item.SubItems.Add(report);
                item.SubItems.Add(schedule);
                item.SubItems.Add(owner);
                item.SubItems.Add(company);
                List1.Items.Add(item);
                // The Tag goes on the item just added, which is the last one in the list.
                List1.Items[List1.Items.Count - 1].Tag = key;
            }
        }

        //Example: Address List 2017071117\FIELD PARAM=xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx:xxx SE - UTILITY\RPT_AddressList for MASTER in MASTER% Report\fr13crpt\frs10n01.rep "2017071117" FIELD PARAM=xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx:xxx SE - UTILITY\RPT_AddressList for MASTER\
        private string ParseReport(ref string taskLine)
        {
            // Finds the first '-', steps back to the space before it, and keeps the text from
            // there on. The report is then everything before " report".
            int indexOfSeconds = taskLine.IndexOf("-");
            int indexOfSpaceBeforeSeconds = taskLine.LastIndexOf(" ", indexOfSeconds - 1);
            taskLine = taskLine.Substring(indexOfSpaceBeforeSeconds + 1);
            int indexOfReport = taskLine.IndexOf(" report");
            return taskLine.Substring(0, indexOfReport);
        }

        // Example: APReports In APReports for MASTER
        private string ParseOwner(string taskLine)
        {
            // Adding 5 skips the length of " for ". For "X for MASTER in Y" the owner is "MASTER",
            // the text between " for " and the next " in ".
            int indexOfOwnerStart = (taskLine.IndexOf(" for ") + 5);
            int indexOfOwnerEnd = (taskLine.IndexOf(" in ", indexOfOwnerStart));
            return taskLine.Substring(indexOfOwnerStart, indexOfOwnerEnd - indexOfOwnerStart);
        }

        // Example: Address List 2017071117\FIELD PARAM=xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx:xxx SE - UTILITY\RPT_AddressList for MASTER in MASTER% Report\fr13crpt\frs10n01.rep "2017071117" FIELD PARAM=xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx:xxx SE - UTILITY\RPT_AddressList for MASTER\
        private string ParseCompany(string taskLine)
        {
            // Finds the first backslash, backs up to the space before it, and returns the text up
            // to the last backslash. For "x y\z\w" that gives "y\z". The reassignment is local and
            // does not change the caller's string.
            int indexOfSlash = taskLine.IndexOf("\\");
            int indexOfSpaceBeforeFirstFolder = taskLine.LastIndexOf(" ", indexOfSlash - 1);
            taskLine = taskLine.Substring(indexOfSpaceBeforeFirstFolder + 1);
            int indexOfLastSlash = taskLine.LastIndexOf("\\");
            return taskLine.Substring(0, indexOfLastSlash);
        }

        private void btnSelectAll_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool IsChecked = true;
            // The button caption is the only record of the toggle state. The first click checks
            // every item and the next click unchecks them all.
            if (btnSelectAll.Text == "Select All")
            {
                btnSelectAll.Text = "Deselect All";
            }
            else
            {
                btnSelectAll.Text = "Select All";
                IsChecked = false;
            }

            for (int X = 0; X < List1.Items.Count; X++)
            {
                List1.Items[X].Checked = IsChecked;
            }
        }

        private void btnCancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Hides instead of closing, and hasMigratedReports stays false.
            Hide();
        }

        private void btnSave_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool enableLogon = false;
            bool runWithElevatedPrivileges = false;
            string windowsLoginName = string.Empty;
            string windowsPassword = string.Empty;           

            // If the settings dialog is cancelled or closed, nothing is migrated.
            using (Common.ScheduledTaskSettings settings = new Common.ScheduledTaskSettings())
            {
                settings.Owner = this;
                if (settings.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                
                // Copied inside the using block, before settings is disposed.
                enableLogon = settings.EnableLogon;
                runWithElevatedPrivileges = settings.RunWithElevatedPrivileges;
                windowsLoginName = settings.WindowsLoginName;
                windowsPassword = settings.WindowsPassword;
            }

            string tasksToRemove = string.Empty;
            // One scheduler instance serves every checked item and the final delete.
            MasterBuilder.Reporting.TaskScheduler taskScheduler = new MasterBuilder.Reporting.TaskScheduler();
            string separator = string.Empty;
            // When no box is checked the loop does nothing, and the steps after it still run.
            foreach (System.Windows.Forms.ListViewItem item in List1.CheckedItems) 
            {
                string reportID = GetReportID(item.Tag.ToString());
                taskScheduler.Convert19To20(item.Tag.ToString(), reportID, enableLogon, runWithElevatedPrivileges, windowsLoginName, windowsPassword);
                // Runs after the conversion. Clearing v19flg keeps the task out of later
                // GetKnownV19Tasks results.
                UpdateDatabaseRecord(reportID);
                if (rdoRemoveV19.Checked)
                {
                    string taskLine = item.Tag.ToString();
                    // The first tab field of the Tag is the task GUID, and the GUIDs are joined as
                    // "g1,g2".
                    tasksToRemove = tasksToRemove + separator + StringUtilities.MBString.Str_Nxt_Stx(ref taskLine, "\t");
                    // Set only after the first GUID is added, so the list never starts with a
                    // comma.
                    separator = ",";
                }
            }
            if (!String.IsNullOrEmpty(tasksToRemove))
            {
                // A single delete call for all tasks. It is skipped when the keep option is chosen
                // or nothing was collected.
                taskScheduler.DeleteTasks(tasksToRemove, true);
            }
            hasMigratedReports = true;
            Hide();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "")]
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "")]
        private void UpdateDatabaseRecord(string reportID)
        {
            using (RENBEREN.SQL.Connection dataConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                using (RENBEREN.SQL.Transaction transaction = dataConnection.BeginTransaction())
                {
                    // Field names and values are tab-separated in matching order. It sets userid
                    // to the current user and v19flg to ZERO_STRING on the row whose recnum equals
                    // reportID. The change is committed on the next line.
                    DataAccess.MiddleMan.IsUpdatedField(transaction, "rptscd", "userid\tv19flg", GlobalConstants.CurUsr + "\t" + GlobalConstants.ZERO_STRING, reportID, "recnum", false);
                    transaction.Commit();
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "")]
        [SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times", Justification = "")]
        private string GetReportID(string taskLine)
        {
            // The first tab field of the stored line is the task GUID, which is looked up against
            // tskgid to get the row's recnum.
            string formBatchNumber = StringUtilities.MBString.Str_Nxt_Stx(ref taskLine, "\t");
            using (RENBEREN.SQL.Connection dataConnection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                return DataAccess.MiddleMan.GetField(dataConnection, "rptscd", "recnum", formBatchNumber, "tskgid");
            }
        }

        private void ViewV19ScheduledReports_Shown(object sender, EventArgs e)
        {
            // Fits the caption to the current width. Resize repeats the same call, so the title
            // keeps fitting after every size change.
            this.Text = UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        private void ViewV19ScheduledReports_Resize(object sender, EventArgs e)
        {
            this.Text = UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
        }

        #region "Upgrade Support"
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewV19ScheduledReports));
            this.btnCancel = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoRemoveV19 = new System.Windows.Forms.RadioButton();
            this.rdoMaintainV19 = new System.Windows.Forms.RadioButton();
            this.lblStepOne = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSelectAll = new System.Windows.Forms.Button();
            this.lblStepTwo = new System.Windows.Forms.Label();
            this.List1 = new MasterBuilder.CodePort.Controls.MbListView(this.components);
            this.migrate = new System.Windows.Forms.ColumnHeader();
            this.report = new System.Windows.Forms.ColumnHeader();
            this.schedule = new System.Windows.Forms.ColumnHeader();
            this.owner = new System.Windows.Forms.ColumnHeader();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnCancel.Location = new System.Drawing.Point(672, 390);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.panel1.Controls.Add(this.rdoRemoveV19);
            this.panel1.Controls.Add(this.rdoMaintainV19);
            this.panel1.Location = new System.Drawing.Point(0, 280);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(776, 91);
            this.panel1.TabIndex = 3;
            // 
            // rdoRemoveV19
            // 
            this.rdoRemoveV19.AutoSize = true;
            this.rdoRemoveV19.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rdoRemoveV19.Checked = true;
            this.rdoRemoveV19.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoRemoveV19.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rdoRemoveV19.Location = new System.Drawing.Point(21, 4);
            this.rdoRemoveV19.Name = "rdoRemoveV19";
            this.rdoRemoveV19.Size = new System.Drawing.Size(328, 34);
            this.rdoRemoveV19.TabIndex = 0;
            this.rdoRemoveV19.TabStop = true;
            this.rdoRemoveV19.Text = "Remove the selected scheduled reports from version 19.7.\r\n   The reports will run" +
    " only in version xx.yy.";
            this.rdoRemoveV19.UseVisualStyleBackColor = true;
            // 
            // rdoMaintainV19
            // 
            this.rdoMaintainV19.AutoSize = true;
            this.rdoMaintainV19.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rdoMaintainV19.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoMaintainV19.Location = new System.Drawing.Point(21, 43);
            this.rdoMaintainV19.Name = "rdoMaintainV19";
            this.rdoMaintainV19.Size = new System.Drawing.Size(496, 34);
            this.rdoMaintainV19.TabIndex = 1;
            this.rdoMaintainV19.Text = "Keep running the selected scheduled reports in version 19.7.\r\n   The reports will" +
    " run in both versions until you manually remove them from version 19.6.";
            this.rdoMaintainV19.UseVisualStyleBackColor = true;
            // 
            // lblStepOne
            // 
            this.lblStepOne.AutoSize = true;
            this.lblStepOne.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblStepOne.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblStepOne.Location = new System.Drawing.Point(18, 20);
            this.lblStepOne.Name = "lblStepOne";
            this.lblStepOne.Size = new System.Drawing.Size(474, 20);
            this.lblStepOne.TabIndex = 0;
            this.lblStepOne.Text = "Select the scheduled reports you want to migrate from the list below";
            // 
            // btnSave
            // 
            this.btnSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnSave.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnSave.Location = new System.Drawing.Point(494, 390);
            this.btnSave.Name = "btnSave";
            this.btnSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnSave.Size = new System.Drawing.Size(174, 25);
            this.btnSave.TabIndex = 10;
            this.btnSave.Text = "Migrate Scheduled Reports";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnSelectAll.Location = new System.Drawing.Point(662, 17);
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Size = new System.Drawing.Size(90, 25);
            this.btnSelectAll.TabIndex = 12;
            this.btnSelectAll.Text = "Select All";
            this.btnSelectAll.UseVisualStyleBackColor = true;
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // lblStepTwo
            // 
            this.lblStepTwo.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblStepTwo.AutoSize = true;
            this.lblStepTwo.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblStepTwo.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblStepTwo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblStepTwo.Location = new System.Drawing.Point(18, 252);
            this.lblStepTwo.Name = "lblStepTwo";
            this.lblStepTwo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblStepTwo.Size = new System.Drawing.Size(479, 20);
            this.lblStepTwo.TabIndex = 2;
            this.lblStepTwo.Text = "Select what you want to do with the scheduled reports in version 19.7";
            // 
            // List1
            // 
            this.List1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.List1.BackColor = System.Drawing.SystemColors.Window;
            this.List1.CheckBoxes = true;
            this.List1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.migrate,
            this.report,
            this.schedule,
            this.owner});
            this.List1.Cursor = System.Windows.Forms.Cursors.Default;
            this.List1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.List1.FullRowSelect = true;
            this.List1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.List1.HideSelection = false;
            this.List1.IsDoubleBuffered = false;
            this.List1.Location = new System.Drawing.Point(22, 51);
            this.List1.Name = "List1";
            this.List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.List1.Size = new System.Drawing.Size(729, 165);
            this.List1.TabIndex = 1;
            this.List1.UseCompatibleStateImageBehavior = false;
            this.List1.View = System.Windows.Forms.View.Details;
            // 
            // migrate
            // 
            this.migrate.Text = "Migrate";
            this.migrate.Width = 56;
            // 
            // report
            // 
            this.report.Text = "Report";
            this.report.Width = 240;
            // 
            // schedule
            // 
            this.schedule.Text = "Schedule";
            this.schedule.Width = 280;
            // 
            // owner
            // 
            this.owner.Text = "Owner";
            this.owner.Width = 120;
            // 
            // ViewV19ScheduledReports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(772, 432);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblStepOne);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSelectAll);
            this.Controls.Add(this.lblStepTwo);
            this.Controls.Add(this.List1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 400);
            this.Name = "ViewV19ScheduledReports";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Migrate Version 19.7 Scheduled Reports";
            this.Load += new System.EventHandler(this.ViewV19ScheduledReports_Load);
            this.Shown += new System.EventHandler(this.ViewV19ScheduledReports_Shown);
            this.Resize += new System.EventHandler(this.ViewV19ScheduledReports_Resize);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
