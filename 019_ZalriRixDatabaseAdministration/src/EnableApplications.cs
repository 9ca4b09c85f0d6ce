/*
 * Shows which applications may connect to the SQL Server instance and writes the choices back to a
 * restricted-applications XML file. On load, the list read from the file gains two built-in
 * entries and any registered applications not yet present, loses one retired entry, and is shown
 * with each entry's Allowed flag as its check state, except two suite entries that stay hidden. A
 * background task then scans the Windows Application event log for denial messages and adds each
 * unknown denied name, unchecked, through Invoke on the UI thread. The shared apps list is what OK
 * and the XML link write out, so check changes, deletions and discovered entries all flow into it;
 * closing the form cancels the scan through cts.
 */
using Sage.ExtensionMethods;
using NorveTor.Database.EntityFramework.Entity.PRU;
using NorveTor.StringUtilities;
using ZalriRix.Contractor.Server.Settings;
using ZalriRix.DateUtilities;
using ZalriRix.DatabaseAdministration.Common;
using ZalriRix.DatabaseAdministration.Dialogs;
using ZalriRix.DB;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Application = NorveTor.SQL.Server.Application;

namespace ZalriRix.DatabaseAdministration
{
    public partial class EnableApplications : Form
    {
        /// <summary>
        /// Path of the restricted-applications XML file; it is read on load, overwritten by OK and
        /// by the XML link, and passed to LimitSQLConnections.
        /// </summary>
        private string filename;
        /// <summary>
        /// Not read by this form; it is passed unchanged to every LimitSQLConnections call.
        /// </summary>
        private bool limitSysadminLocal;
        //Load the apps from the xml file into this list, and save those changes back to the xml file.
        List<NorveTor.SQL.Server.Application> apps;
        /// <summary>
        /// True while Load fills the list, so ItemCheck skips its side effects for check states set
        /// by Items.Add rather than by the user.
        /// </summary>
        private bool loading;

        public EnableApplications(string filename, bool limitSysadminLocal)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                InitializeComponent();
                this.filename = filename;
                this.limitSysadminLocal = limitSysadminLocal;
            }
        }

        private void EnableApplications_Load(object sender, EventArgs e)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                try
                {
                    loading = true;
                    // The list stretches to one pixel short of the Cancel button's right edge and
                    // stops 4 scaled pixels above label2; at a DpiFactor of 1.5 the minimum size
                    // becomes 618 by 510.
                    Applications_CheckedListBox.Width = Cancel_Button.Right - Applications_CheckedListBox.Left - 1;
                    Applications_CheckedListBox.Height = this.label2.Top - Applications_CheckedListBox.Top - (int)(4 * UIManagement.DpiFactor);
                    this.MinimumSize = new System.Drawing.Size((int)(412 * UIManagement.DpiFactor), (int)(340 * UIManagement.DpiFactor));

                    using (new WaitCursor())
                    {
                        // The order matters: built-in and registered entries are merged before the
                        // retired entry is removed, so a retired entry coming from either source
                        // is still dropped.
                        apps = NorveTor.SQL.Server.ReadRestrictedApplicationsFromXMLFile(filename);
                        MergeNewApplications(apps);
                        MergeRegisterApplications(apps);
                        RemoveDeadApplications(apps);
                        foreach (Application app in apps)
                        {
                            // Hidden entries stay in apps, so OK writes them back with their
                            // Allowed flags untouched.
                            if (app.FormalName != "Sage 100 Contractor" && app.FormalName != "Sage 100 Contractor Server Applications")
                            {
                                Applications_CheckedListBox.Items.Add(app, app.Allowed);
                            }
                        }
                    }

                    // DoEvents paints the progress bar and label before the scan starts; if cts is
                    // already cancelled, Task.Run never starts the scan.
                    progressBar1.Visible = true;
                    Discovering.Visible = true;
                    //ensure UI is rendered
                    System.Windows.Forms.Application.DoEvents();
                    Task.Run(() =>
                    {
                        ReadDeniedApplicationsFromEventLog_WithUIUpdate(cts.Token);
                    }, cts.Token);
                }
                finally
                {
                    // The finally block clears the flag even if reading the XML throws, so later
                    // user checks are still handled.
                    loading = false;
                }
            }
        }

        private void MergeNewApplications(List<NorveTor.SQL.Server.Application> apps)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // These lookups compare FormalName exactly and with case, unlike
                // MergeRegisterApplications, which ignores case.
                if (apps.Find(x => x.FormalName == NorveTor.SQL.Server.Application.SageEstimating.FormalName) == null)
                {
                    apps.Add(NorveTor.SQL.Server.Application.SageEstimating);
                }

                if (apps.Find(x => x.FormalName == NorveTor.SQL.Server.Application.MicrosoftOffice2016.FormalName) == null)
                {
                    apps.Add(NorveTor.SQL.Server.Application.MicrosoftOffice2016);
                }
            }
        }

        private void MergeRegisterApplications(List<NorveTor.SQL.Server.Application> apps)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // A registered entry is added only when no known entry has the same FormalName
                // ignoring case, so a name already in the file keeps its stored Allowed value.
                List<NorveTor.SQL.Server.Application> registeredApps = NorveTor.SQL.Server.ReadRestrictedApplicationsFromRegisterApplcationsDirectory(PathHelper.RegisteredApplicationsDirectoryOnServer);

                foreach (var app in registeredApps)
                {
                    bool exists = false;
                    foreach (var knownApp in apps)
                    {
                        if (knownApp.FormalName.Equals(app.FormalName, StringComparison.OrdinalIgnoreCase))
                        {
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                        apps.Add(app);
                }
            }
        }

        private void RemoveDeadApplications(List<NorveTor.SQL.Server.Application> apps)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // Find returns only the first match, so only one entry with that FormalName is
                // removed.
                NorveTor.SQL.Server.Application sace = apps.Find(x => x.FormalName == NorveTor.SQL.Server.Application.SageConstructionAnywhere.FormalName);
                if (sace != null)
                {
                    apps.Remove(sace);
                }
            }
        }

        private void OK_Button_Click(object sender, EventArgs e)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // The file is written before LimitSQLConnections reads it by path; Cancel has no
                // handler, so edits to apps are simply discarded.
                NorveTor.SQL.Server.WriteRestrictedApplciationToXMLFile(filename, apps);
                Program.ConnectedServer.LimitSQLConnections(filename, limitSysadminLocal, true);
                Close();
            }
        }



        private void Applications_CheckedListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void Applications_CheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // ItemCheck fires before the state changes, so e.NewValue is the state about to be
                // applied and can still be overridden.
                if (false == loading)
                {
                    Application app = Applications_CheckedListBox.Items[e.Index] as Application;
                    if (app != null)
                    {
                        if (app.FormalName == ".Net SqlClient Data Provider" && e.NewValue == CheckState.Checked && e.CurrentValue == CheckState.Unchecked)
                        {
                            MBMessageBox.mbMsgBox("The name '.Net SqlClient Data Provider' represents an unidentified application, which you cannot select." + "\r\n\r\n" +
                                "You can allow only applications that identify themselves properly to connect." + "\r\n\r\n" +
                                "Edit the advanced restrictions XML file to enable these applications.");
                            // Resetting NewValue vetoes the check, and the return keeps Allowed
                            // unchanged for this entry.
                            e.NewValue = CheckState.Unchecked;
                            return;
                        }

                        // This branch only warns; the check still goes through and Allowed is set
                        // below.
                        if (app.FormalName == "Microsoft® SQL Server® Management Studio" && e.NewValue == CheckState.Checked && e.CurrentValue == CheckState.Unchecked)
                        {
                            MBMessageBox.mbMsgBox("A Sage 100 Contractor company is more than a SQL database." + "\r\n\r\n" +
                                "It includes file attachments, shared reports, user settings, secured file shares, and many other options and features that you can configure only using Sage 100 Contractor." + "\r\n\r\n" +
                                "Using SQL Server Management Studio to perform any of the following actions will render your company database unusable:" + "\r\n" +
                                "\u0020\u0020\u0020· Backing up or restoring a company database" + "\r\n" +
                                "\u0020\u0020\u0020· Detaching or attaching a company database" + "\r\n" +
                                "\u0020\u0020\u0020· Renaming a database" + "\r\n" +
                                "\u0020\u0020\u0020· Deleting a database" + "\r\n" +
                                "\u0020\u0020\u0020· Modifying the schema" + "\r\n" +
                                "\u0020\u0020\u0020· Modifying company data in any way" + "\r\n" +
                                "Note:\u00A0\u00A0This is not a comprehensive list. Many other SQL Server Management Studio operations can also compromise your company database." + "\r\n\r\n" +
                                "Use Sage 100 Contractor Database Administration to manage your company database.");
                        }

                        // The entry object is shared with apps, so this change is what OK or the
                        // XML link later writes out.
                        app.Allowed = e.NewValue == CheckState.Checked;
                        if (app.FormalName == "Microsoft® SQL Server® Management Studio" && app.Allowed)
                        {
                            // The setting key is the connected data source name followed by
                            // "-SSMSEnabled".
                            Sage.Settings.Shared.SetSetting(Program.ConnectedServer.DataSource + "-SSMSEnabled", "");
                        }
                        else
                        {
                            // On uncheck, FlipSetting is called only when that key is already set.
                            if (app.FormalName == "Microsoft® SQL Server® Management Studio" && Sage.Settings.Shared.IsSet(Program.ConnectedServer.DataSource + "-SSMSEnabled"))
                                Sage.Settings.Shared.FlipSetting(Program.ConnectedServer.DataSource + "-SSMSEnabled");
                        }
                    }
                }
            }
        }

        private void XML_LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                /**
                 * Build a file reflecting current selections.
                 * Allow the user to open the file using Notepad.
                 * When notepad closes, attempt to read the file we've made.
                 * If that works, load it.
                 * 
                 * If that doesn't work, revert to our original settings.
                 */

                //Save current application selections in to the file          
                NorveTor.SQL.Server.WriteRestrictedApplciationToXMLFile(filename, apps);

                //create a backup
                String fileFinanceBackup = filename + ".bak_" + DateTime.Now.ToFileTimeUtc().ToString();

                // The backup name appends the current UTC file time, so for "apps.xml" it becomes
                // "apps.xml.bak_" followed by that number.
                try
                {
                    File.Copy(filename, fileFinanceBackup);
                    Process connections = System.Diagnostics.Process.Start("NOTEPAD.EXE", filename);
                    // WaitForExit blocks the UI thread until Notepad closes, so the form cannot be
                    // used while the file is being edited.
                    connections.WaitForExit();

                    // A parse failure here, or in applying the limits, lands in the catch block,
                    // which restores and applies the backup instead.
                    apps = NorveTor.SQL.Server.ReadRestrictedApplicationsFromXMLFile(filename);
                    Program.ConnectedServer.LimitSQLConnections(apps, true, limitSysadminLocal, true);
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    // The overwrite flag lets the backup replace the broken edited file.
                    File.Copy(fileFinanceBackup, filename, true);
                    apps = NorveTor.SQL.Server.ReadRestrictedApplicationsFromXMLFile(filename);
                    Program.ConnectedServer.LimitSQLConnections(apps, true, limitSysadminLocal, true);
                    MBMessageBox.mbMsgBox("The changes made to the Restricted Applications XML file are invalid." + "\r\n\r\n" + "The changes have been discarded.");
                }
                finally
                {
                    // The backup is deleted whether or not the edit was accepted.
                    File.Delete(fileFinanceBackup);
                }
                // The form closes in both cases, so the list is never refreshed from the edited
                // file.
                Close();
            }
        }

        private void Applications_CheckedListBox_KeyUp(object sender, KeyEventArgs e)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // A removed entry is taken out of both the list box and apps, so OK no longer
                // writes it to the file.
                if (e.KeyCode == Keys.Delete && Applications_CheckedListBox.SelectedIndex >= 0)
                {
                    //This is probably a custom application entry we added as a result of an event entry
                    //It won't break the app, if we delete this.
                    Application app = Applications_CheckedListBox.Items[Applications_CheckedListBox.SelectedIndex] as Application;

                    Applications_CheckedListBox.Items.Remove(app);
                    apps.Remove(app);
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // Returning true consumes F1, so no other control handles it.
                if (keyData == Keys.F1)
                {
                    ShowHelp();
                    return true;
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void EnableApplications_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                ShowHelp();
            }
        }
		
		


		private void ShowHelp()
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                using (var helpManager = new HelpManager(HelpSystem.DatabaseAdministration))
                {
                    // The help manager is disposed as soon as the topic has been requested.
                    helpManager.ShowHelp(20255);
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread from Load; the progress bar, label and list box are updated
        /// through Invoke.
        /// </summary>
        public void ReadDeniedApplicationsFromEventLog_WithUIUpdate(CancellationToken token)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // turn off sorting, which is too slow
                this.Applications_CheckedListBox.Sorted = false;

                using (EventLog el = new EventLog("Application"))
                {
                    progressBar1.Invoke(new Action(() =>
                    {
                        // Maximum equals the entry count, so one Increment per scanned entry fills
                        // the bar exactly.
                        progressBar1.Maximum = el.Entries.Count;
                    }));

                    foreach (EventLogEntry entry in el.Entries)
                    {
                        // Cancellation is checked once per entry; after a break the progress bar
                        // and label are still hidden below.
                        if (token.IsCancellationRequested)
                            break;

                        progressBar1.Invoke(new Action(() =>
                        {
                            this.progressBar1.Increment(1);
                        }));

                        // Only messages starting with this exact denial prefix are parsed; every
                        // other entry just advances the bar.
                        if (entry.Message.StartsWith("Error: 50000 Severity: 20 State: 1 SAGE ERROR 50004:"))
                        {
                            try
                            {
                                // The name lies between the first and last single quote: for "x
                                // 'ab' y" the quotes are at 2 and 5, giving Substring(3, 2) =
                                // "ab". With no quote or only one, the length is -1, Substring
                                // throws, and the catch logs it.
                                string appName = entry.Message.Substring(entry.Message.IndexOf('\'') + 1, entry.Message.LastIndexOf('\'') - entry.Message.IndexOf('\'') - 1);
                                // Now we'll skip adding events for SSMS since that's handed by a different denial, earlier in our list

                                if (!appName.StartsWith("Microsoft SQL Server Management Studio", StringComparison.OrdinalIgnoreCase))
                                {

                                    // A discovered entry starts denied, with the denied name as
                                    // both FormalName and AppName.
                                    Application app = new Application { FormalName = appName, AppName = appName, SysAdminOnly = false };
                                    app.Allowed = false;

                                    bool found = false;
                                    // Stored names are compared after removing every '%', so a
                                    // stored "Tool%" matches a denied "tool".
                                    foreach (var item in apps)
                                    {
                                        if (item.AppName.Replace("%", "").Equals(app.AppName, StringComparison.OrdinalIgnoreCase))//Required to have an exact match!
                                        {
                                            found = true;
                                            break;
                                        }
                                        else if (item.AppName.Contains("¦%") && app.AppName.Contains("¦")
                                            && item.AppName.Substring(0, item.AppName.IndexOf('¦')).Equals(app.AppName.Substring(0, app.AppName.IndexOf('¦')), StringComparison.OrdinalIgnoreCase)
                                            && item.AppName == "RalviZo¦%")
                                        {
                                            // Only the stored entry that is exactly
                                            // "RalviZo¦%" acts as a prefix rule: any
                                            // denied name with the same text before '¦' counts as
                                            // already known.
                                            found = true;
                                            break;
                                        }
                                    }

                                    if (!found)
                                    {
                                        // The entry is added to apps and the list box together on
                                        // the UI thread, so it appears on screen and is also saved
                                        // by OK.
                                        Applications_CheckedListBox.Invoke(new Action(() =>
                                        {
                                            apps.Add(app);//Add it to our list regardless so that we save it when closed 
                                            Applications_CheckedListBox.Items.Add(app, app.Allowed);
                                        }));

                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                // A failure on one entry is logged and the scan moves on to the
                                // next entry.
                                Sage.Diagnostics.Log.Exception(ex, "", "");
                            }
                        }
                    }

                    // Both indicators are hidden whether the scan finished or was cancelled.
                    progressBar1.Invoke(new Action(() =>
                    {
                        progressBar1.Visible = false;
                    }));
                    Discovering.Invoke(new Action(() =>
                    {
                        Discovering.Visible = false;
                    }));
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Shared by Load, which passes its token to the scan, and FormClosing, which cancels it.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();

        private void EnableApplications_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (new Sage.Diagnostics.ScopeLogger("Trace"))
            {
                // The scan stops at its next per-entry check rather than right away.
                cts.Cancel();
            }
        }

        private void EnableApplications_Shown(object sender, EventArgs e)
        {
            this.EnsureVisible();
        }
    }
}
