/*
 * Drives the time-and-materials document screen: it fills lstEmailRecipients with one row per
 * invoice, lets the user edit each row's recipients, subject, message, attachment name and extra
 * attachments, and then emails, prints, saves or previews the job report for the checked rows.
 * Every row keeps its whole state in ListView sub-items addressed through the SubItems enum,
 * including hidden columns for record numbers and for the unresolved templates that the shown
 * texts are rebuilt from. Each report run narrows a copy of the query split from OriginalQuery
 * down to one or more actrec records in GlobalValues.RptSql and puts OriginalQuery back when it
 * ends. Sends and prints add history rows to jobdoc, and saved PDFs add atchmt and attdtl records.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.PrintingUtilities;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.MasterBuilder.Forms.BankFeeds;
using ZalriRix.HelpViewer;


namespace ZalriRix.MasterBuilder.Forms.Common
{
	partial class EmailTimeAndMaterialsDocuments 
	{
        /// <summary>
        /// Builds the list from AvailableTimeAndMaterialsDocumentsData and fills the default
        /// subject, message and file name. Requires at least one document, because item 0 is
        /// selected unconditionally.
        /// </summary>
        private void TimeAndMaterialsDocument_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The Shown handler builds the window title from this saved caption and the form's
            // width, font and title-bar buttons, so the caption must be captured before anything
            // changes this.Text.
            formBasicCaption = this.Text;

            // While this is true, SetupSelectedPrinter does nothing and LockDownForBadPrinter
            // shows no message. This keeps printer events raised during load from rewriting report
            // data or showing prompts.
            this.isLoading = true;
            int KeyCode = 0;
            FormManager.Frm_Frm_Lod(ref KeyCode, "mscfld", this, false);

            // Stacks the panels upward from the bottom button bar, then gives the list all the
            // remaining height.
            this.pnl_EmailOptions.Top = this.panel1.Top - this.pnl_EmailOptions.Height;
            this.pnlSaveAsAttachment.Top = this.pnl_EmailOptions.Top - this.pnlSaveAsAttachment.Height;
            this.pnlRecipients.Top = this.Mnu_File.Height;
            this.pnlRecipients.Height = this.pnlSaveAsAttachment.Top - this.pnlRecipients.Top;
            // Leaves a gap of 4 pixels, scaled by dpiFactor and truncated to int, under the list;
            // at a factor of 1.5 the gap is (int)6.0 = 6 pixels.
            this.lstEmailRecipients.Height = pnlRecipients.Height - this.lstEmailRecipients.Top - (int)(4 * GlobalConstants.dpiFactor);
            // Stretches the list so it ends one pixel short of the Preview button's right edge.
            this.lstEmailRecipients.Width = this.btnPreview.Right - this.lstEmailRecipients.Left - 1;


            // One sorter serves every column; ColumnClick only changes its column, type flags and
            // order and then calls Sort, so it must be attached before any header is clicked.
            listViewColumnSorter = new ListViewColumnSorter();
            this.lstEmailRecipients.ListViewItemSorter = listViewColumnSorter;
            this.PrinterList.Populate(ZalriRix.PrintingUtilities.PrinterSetup.PrinterName);
            // Starts with the same printer as the report printing screen. This can raise
            // PrinterList_SelectedIndexChanged, which is ignored because isLoading is set.
            this.PrinterList.Text = ReportPrinting.DefInstance.PrinterList.Text;
            // OriginalQuery is the report query as it stood when the screen opened; each action
            // splits and narrows it for its own run and writes it back to RptSql when done, and
            // Refresh and Preview rely on that.
            OriginalQuery = ZalriRix.ReportManager.GlobalValues.RptSql;


            // Lays the action buttons out right to left from Close, with a DPI-scaled 4-pixel gap
            // between them.
            Btn_Cmd[2].Left = Btn_Cmd[1].Left - Btn_Cmd[2].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[3].Left = Btn_Cmd[2].Left - Btn_Cmd[3].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[4].Left = Btn_Cmd[3].Left - Btn_Cmd[4].Width - (int)(4 * GlobalConstants.dpiFactor);
            Btn_Cmd[5].Left = Btn_Cmd[4].Left - Btn_Cmd[5].Width - (int)(4 * GlobalConstants.dpiFactor);
            // One connection serves the whole load: the user's email settings, the stored
            // defaults, each row's saved recipients and every placeholder lookup, and it is closed
            // before isLoading is cleared.
            using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // Must come before ConfigureEmailOptionsPanel, which sizes the options panel from
                // the EmailMethod set here.
                Get_Connection_Info(Conn);

                ConfigureEmailOptionsPanel();

                // Defaults are looked up first per report file, then from the last settings saved
                // for this screen, then built from the company name. The per-report key is
                // upper-cased and padded to 150 characters.
                string settingKey = MBString.Str_Pad_Wrd("DocumentEmailSettings" + ZalriRix.ReportManager.GlobalValues.RptFnm.ToUpper(), 150, false).ToUpper();
                // Reads DtaLin from the MscTbl row whose dtanme equals the padded key; an empty
                // result is taken to mean nothing was saved for this report file, and the
                // screen-wide key is tried next.
                string retVal = ZalriRix.DataAccess.MiddleMan.GetField(Conn, "MscTbl", "DtaLin", settingKey, "dtanme");
                if (retVal.Length > 0)
                {
                    // The stored value is subject, message and report name, separated by CHR165
                    // and read in that order.
                    thisDefaultSubject = MBString.Str_Nxt_Stx(ref retVal, ZalriRix.ReportManager.GlobalValues.CHR165);
                    // Str_Nxt_Stx returns the text up to the next separator and removes it from
                    // retVal, which is why the three calls read the three fields in turn from the
                    // same string.
                    thisDefaultMessage = MBString.Str_Nxt_Stx(ref retVal, ZalriRix.ReportManager.GlobalValues.CHR165);
                    thisDefaultReportName = MBString.Str_Nxt_Stx(ref retVal, ZalriRix.ReportManager.GlobalValues.CHR165);
                }
                else
                {
                    // This fallback key is one fixed name shared by every report file, so unlike
                    // the per-report key it is neither padded nor upper-cased.
                    settingKey = "LastTimeAndMaterialsEmailSettings";

                    retVal = ZalriRix.DataAccess.MiddleMan.GetField(Conn, "MscTbl", "DtaLin", settingKey, "dtanme");
                    if (retVal.Length > 0)
                    {
                        thisDefaultSubject = MBString.Str_Nxt_Stx(ref retVal, ZalriRix.ReportManager.GlobalValues.CHR165);
                        thisDefaultMessage = MBString.Str_Nxt_Stx(ref retVal, ZalriRix.ReportManager.GlobalValues.CHR165);
                        thisDefaultReportName = MBString.Str_Nxt_Stx(ref retVal, ZalriRix.ReportManager.GlobalValues.CHR165);
                    }
                    else
                    {
                        // The last fallback when no stored settings exist. The company name comes
                        // first in the subject and the report name.
                        string companyName = ZalriRix.DataAccess.MiddleMan.GetField(Conn, "cmpany", "cmpnme", "", "");
                        // Example: a company name of "North" gives the subject and attachment name
                        // "North Time & Materials Invoice"; these defaults hold no placeholders,
                        // so resolving them later leaves them unchanged.
                        thisDefaultSubject = companyName + " Time & Materials Invoice";
                        thisDefaultReportName = thisDefaultSubject;
                        thisDefaultMessage = "See attached time & materials invoice";
                    }
                }

                // Sub-items are added in the exact order of the SubItems enum; inserting or
                // reordering any Add shifts every index lookup. Column 0 (item.Text) is the job
                // name.
                foreach (TimeAndMaterialsDocumentData document in AvailableTimeAndMaterialsDocumentsData)
                {
                    ListViewItem item = new ListViewItem();
                    item.Text = document.JobName;

                    item.SubItems.Add(document.ClientName);
                    item.SubItems.Add(document.InvoiceDate);
                    item.SubItems.Add(document.InvoiceNumber);
                    item.SubItems.Add(document.InvoiceTotal.Str_Fmt_Num());
                    // The document email is stored twice: as the current Email To and as
                    // EmailDefault (index 19).
                    item.SubItems.Add(document.Email);
                    // EmailCC and EmailBCC start empty; the saved recipient settings read below
                    // are the only thing that fills them during load.
                    item.SubItems.Add(string.Empty);
                    item.SubItems.Add(string.Empty);
                    item.SubItems.Add(thisDefaultSubject);
                    item.SubItems.Add(thisDefaultMessage);
                    item.SubItems.Add(thisDefaultReportName);
                    // AdditionalAttachments starts blank and shows a count only after attachments
                    // are chosen in EditAttachments or kept through a refresh.
                    item.SubItems.Add(string.Empty);
                    item.SubItems.Add(document.PrintDate);
                    item.SubItems.Add(document.EmailDate);
                    item.SubItems.Add(document.EmailFrom);
                    item.SubItems.Add(document.EmailTo);
                    // AttachmentRecords starts empty; it later holds the chosen atchmt record
                    // numbers separated by tabs, which EmailDocuments and the refresh code parse
                    // back.
                    item.SubItems.Add(string.Empty);
                    // The job and client record numbers are kept as text in hidden columns and
                    // turned back into numbers with Str_Num_Val wherever a lookup or a query needs
                    // them.
                    item.SubItems.Add(document.JobNumber.ToString());
                    item.SubItems.Add(document.ClientNumber.ToString());
                    item.SubItems.Add(document.Email);
                    // Columns 20 to 22 keep the subject, message and file-name templates with
                    // their placeholders intact, while columns 8 to 10 get the resolved text from
                    // the UpdateAll calls below.
                    item.SubItems.Add(thisDefaultSubject);
                    item.SubItems.Add(thisDefaultMessage);
                    item.SubItems.Add(thisDefaultReportName);

                    lstEmailRecipients.Items.Add(item);
                }

                // Overrides the recipients with saved email settings. Client settings (clneml) are
                // used when the row has a client; otherwise job settings (jobeml), keyed by the
                // job record.
                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    string emailTable = "clneml";
                    // A row whose client record reads as 0 uses the job's own saved recipients
                    // instead, looked up by the job record.
                    decimal clientRecord = item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                    if (clientRecord == 0)
                    {
                        emailTable = "jobeml";
                        clientRecord = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                    }

                    // Asks for all three recipient fields at once; when nothing is found the row
                    // keeps the document email from the query in Email To and empty CC and BCC.
                    string emailRetVal = ZalriRix.DataAccess.MiddleMan.GetField(Conn, emailTable, "sentto,sentcc,sntbcc", clientRecord.ToString(), "recnum");
                    if (emailRetVal.Length > 0)
                    {
                        // The stored row is split on tabs into To, CC and BCC, in that order.
                        item.SubItems[(int)SubItems.EmailTo].Text = MBString.Str_Nxt_Stx(ref emailRetVal, "\t");
                        item.SubItems[(int)SubItems.EmailCC].Text = MBString.Str_Nxt_Stx(ref emailRetVal, "\t");
                        item.SubItems[(int)SubItems.EmailBCC].Text = MBString.Str_Nxt_Stx(ref emailRetVal, "\t");
                    }
                }

                // Throws when the list is empty. Selecting the first row gives the menu edit
                // commands and preview a target.
                lstEmailRecipients.Items[0].Selected = true;

                // Only these two table prefixes are ever resolved, in this order; a placeholder
                // that names any other table stays in the text exactly as typed.
                messageTables.Add("actrec");
                messageTables.Add("reccln");

                // Resolves the placeholders for each row. messageTables must already be filled, or
                // no substitution happens.
                UpdateAllSubjects(Conn, thisDefaultSubject);
                UpdateAllMessages(Conn, thisDefaultMessage);
                UpdateAllFileNames(Conn, thisDefaultReportName);

            }
            // Cleared only after the list is complete, so from here on a change of printer
            // rewrites ReportData and may lock the print buttons with a message.
            isLoading = false;
            WindowState = FormManager.GetDefaultWindowState(this);
        }


        /// <summary>
        /// Writes EmailMessage for every row from defaultMessage, resolving
        /// &lt;&lt;actrec.xxxxxx&gt;&gt; from the job record and &lt;&lt;reccln.xxxxxx&gt;&gt; from
        /// the client record. A non-empty argument also becomes the row's stored default.
        /// </summary>
        private void UpdateAllMessages(NorveTor.SQL.Connection connection, string defaultMessage)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string mailMessage = string.Empty;
                if (string.IsNullOrEmpty(defaultMessage))
                {
                    mailMessage = item.SubItems[(int)SubItems.DefaultMessage].Text;
                }
                // This line overrides the per-row fallback just above, so an empty defaultMessage
                // yields an empty message for every row.
                mailMessage = defaultMessage;

                // Text without "<<" is stored as it is, with no database lookups.
                if (mailMessage.Contains("<<"))
                {
                    // Tables are handled in messageTables order, so every actrec placeholder is
                    // replaced before any reccln one is looked at.
                    foreach (string table in messageTables)
                    {
                        // The loop continues while the table prefix is present and each pass
                        // replaces a placeholder; otherwise it stops.
                        while (mailMessage.Contains("<<" + table))
                        {
                            // Always works on the first remaining tag for this table, since each
                            // successful Replace removes it from the text.
                            int tagStart = mailMessage.IndexOf("<<" + table);
                            // The search for ">>" starts at the tag, so a closing marker earlier
                            // in the text is not taken; a tag with no ">>" after it gives -1 and
                            // stops the loop.
                            int fieldEnd = mailMessage.IndexOf(">>", tagStart);
                            // Example: "<<actrec.>>" at position 0 has ">>" at 9, which is not
                            // more than 0 + 9, so an empty field name stops the loop for this
                            // table instead of being looked up.
                            if (fieldEnd > tagStart + 9)
                            {
                                // The field name starts after "<<" plus a 6-letter table name
                                // plus ".", so 2 + 6 + 1 = 9, and runs up to ">>". For example,
                                // "<<actrec.jobnme>>" gives "jobnme".
                                string fldnme = mailMessage.Substring(tagStart + 9, fieldEnd - tagStart - 9);
                                string aValue = String.Empty;
                                switch (table)
                                {
                                    case "actrec":
                                        // The key is the job record read from the row's hidden
                                        // JobRecord column, passed as text to be matched against
                                        // recnum.
                                        aValue = MiddleMan.GetField(connection, table, fldnme, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        aValue = MiddleMan.GetField(connection, table, fldnme, item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }
                                string previousMessage = mailMessage;
                                // Replace takes out every copy of this exact tag in one go, so a
                                // field used twice in the message is looked up only once.
                                mailMessage = mailMessage.Replace("<<" + table + "." + fldnme + ">>", aValue);
                                // Without this check, any text that Replace leaves unchanged would
                                // keep the while loop running forever.
                                if (mailMessage == previousMessage)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                // The resolved text in column 9 is what EmailDocuments sends; the template stays
                // in DefaultMessage for later edits and refreshes.
                item.SubItems[(int)SubItems.EmailMessage].Text = mailMessage;

                if (!string.IsNullOrEmpty(defaultMessage))
                {
                    item.SubItems[(int)SubItems.DefaultMessage].Text = defaultMessage;
                }
            }

        }

        /// <summary>
        /// Same substitution as UpdateAllMessages, applied to the subject.
        /// </summary>
        private void UpdateAllSubjects(NorveTor.SQL.Connection connection, string defaultSubject)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string subject = defaultSubject;
                if (string.IsNullOrEmpty(defaultSubject))
                {
                    subject = item.SubItems[(int)SubItems.DefaultSubject].Text;
                }
                // Overrides the fallback above, so an empty defaultSubject produces empty
                // subjects.
                subject = defaultSubject;

                if (subject.Contains("<<"))
                {
                    foreach (string table in messageTables)
                    {
                        // Unlike UpdateAllMessages, the field name here is not found by searching
                        // for ">>"; it is always the six characters after the table name and dot.
                        while (subject.Contains("<<" + table))
                        {
                            string previousSubject = subject;
                            // Requires more than 15 characters from the tag start: a full tag such
                            // as "<<actrec.jobnme>>" has 17, so it passes, while shorter text
                            // skips to the unchanged check, which ends the loop.
                            if (subject.Length > subject.IndexOf("<<" + table) + 15)
                            {
                                // Math.Min gives 6 whenever the length test passed. Example: "Dear
                                // <<actrec.jobnme>>" has the tag at 5, so the name starts at 14
                                // and reads "jobnme".
                                string fldnme = subject.Substring(subject.IndexOf("<<" + table) + 9, Math.Min(subject.Length, 6));
                                string aValue = String.Empty;
                                switch (table)
                                {
                                    case "actrec":
                                        aValue = MiddleMan.GetField(connection, table, fldnme, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        aValue = MiddleMan.GetField(connection, table, fldnme, item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }

                                // If those six characters are not followed by ">>", the tag built
                                // here is not in the text, nothing changes and the check below
                                // ends the loop for this table.
                                subject = subject.Replace("<<" + table + "." + fldnme + ">>", aValue);
                            }
                            // Sits outside the length test so that text too short to hold a tag
                            // also ends the loop instead of repeating it.
                            if (subject == previousSubject)
                            {
                                break;
                            }
                        }
                    }
                }
                // Column 8 gets the resolved subject that is sent; DefaultSubject keeps the
                // template for edits and refreshes.
                item.SubItems[(int)SubItems.EmailSubject].Text = subject;

                if (!string.IsNullOrEmpty(defaultSubject))
                {
                    item.SubItems[(int)SubItems.DefaultSubject].Text = defaultSubject;
                }
            }

        }

        /// <summary>
        /// Same substitution for the attachment file name. Unlike the subject and message, an empty
        /// argument does fall back to the row's stored default file name.
        /// </summary>
        private void UpdateAllFileNames(NorveTor.SQL.Connection connection, string defaultAttachementFileName)
        {
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                string AttchName = defaultAttachementFileName;
                if (string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    AttchName = item.SubItems[(int)SubItems.DefaultFileName].Text;
                }
                else
                {
                    AttchName = defaultAttachementFileName;
                }

                if (AttchName.Contains("<<"))
                {
                    foreach (string table in messageTables)
                    {
                        while (AttchName.Contains("<<" + table))
                        {
                            string previousAttchName = AttchName;
                            // Uses the same six-character field rule and length test as
                            // UpdateAllSubjects.
                            if (AttchName.Length > AttchName.IndexOf("<<" + table) + 15)
                            {
                                string fldnme = AttchName.Substring(AttchName.IndexOf("<<" + table) + 9, Math.Min(AttchName.Length, 6));
                                string aValue = String.Empty;
                                switch (table)
                                {
                                    case "actrec":
                                        aValue = MiddleMan.GetField(connection, table, fldnme, item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        aValue = MiddleMan.GetField(connection, table, fldnme, item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }

                                // A looked-up value that itself contains a "<<actrec" or
                                // "<<reccln" tag is examined again on the next pass of the while
                                // loop.
                                AttchName = AttchName.Replace("<<" + table + "." + fldnme + ">>", aValue);
                            }
                            if (AttchName == previousAttchName)
                            {
                                break;
                            }
                        }
                    }
                }

                // Column 10 holds the resolved name; it names the emailed PDF and, when saving,
                // the temporary PDF and the stored attachment's description.
                item.SubItems[(int)SubItems.ReportAttachmentName].Text = AttchName;
                if (!string.IsNullOrEmpty(defaultAttachementFileName))
                {
                    item.SubItems[(int)SubItems.DefaultFileName].Text = defaultAttachementFileName;
                }
            }
        }

        /// <summary>
        /// Handler for all five action buttons, dispatched on the button's index in Btn_Cmd. The
        /// query always starts from OriginalQuery, so an earlier run's per-job SQL does not leak
        /// into this one.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            ZalriRix.ReportManager.GlobalValues.RptSql = OriginalQuery;

            string table = string.Empty;
            string childHistoryTable = string.Empty;
            // Every action in this screen works on job records in actrec and writes its history
            // rows to jobdoc; both names are passed down to the email, print and save methods.
            table = "actrec";
            childHistoryTable = "jobdoc";

            string retSel = string.Empty;
            string retFrm = string.Empty;
            string retWhr = string.Empty;
            string retOrd = string.Empty;
            // Close skips splitting the query; every other action needs its select, from, where
            // and order parts.
            if (Array.IndexOf(this.Btn_Cmd, eventSender) != 1)
            {
                // The parts come back without their keywords: each action rebuilds the query
                // around them with "Select", " from ", " Where " and " Order By ".
                JobSecurity.GetSQLParts(ZalriRix.ReportManager.GlobalValues.RptSql, out retSel, out retFrm, out retWhr, out retOrd);
            }

            switch (Array.IndexOf(this.Btn_Cmd, eventSender))
            {
                //Close
                case 1:
                    {
                        Close();
                        break;
                    }

                //Email only
                case 2:
                    {
                        // A failed check returns before anything is sent or printed, and the user
                        // has to press the action again after fixing the settings.
                        if (IsInvalidEmailSettings())
                        {
                            return;
                        }
                        // Email-only requires Email To on every checked row. The combined actions
                        // check only the rows that have one.
                        if (MissingEmailRequiredFields(true))
                        {
                            return;
                        }

                        EmailDocuments(table, retWhr, retSel, retFrm, retOrd, childHistoryTable);

                        break;
                    }

                //Email and print all
                case 3:
                    {
                        if (IsInvalidEmailSettings())
                        {
                            return;
                        }
                        if (MissingEmailRequiredFields(false))
                        {
                            return;
                        }

                        EmailDocuments(table, retWhr, retSel, retFrm, retOrd, childHistoryTable);
                        // The printer pass runs after the email pass. It is reached even when
                        // emailing stopped early, because EmailDocuments returns no result.
                        DoPrintingProcess(false, false, table, retWhr, retSel, retFrm, retOrd, childHistoryTable);
                        break;
                    }

                //Email and print non-email only
                case 4:
                    {
                        if (IsInvalidEmailSettings())
                        {
                            return;
                        }
                        if (MissingEmailRequiredFields(false))
                        {
                            return;
                        }
                        EmailDocuments(table, retWhr, retSel, retFrm, retOrd, childHistoryTable);
                        // With printNonEmailOnly set, the printer gets only the checked rows with
                        // an empty Email To, so rows just emailed are not printed a second time.
                        DoPrintingProcess(false, true, table, retWhr, retSel, retFrm, retOrd, childHistoryTable);
                        break;
                    }
                //Print only
                case 5:
                    {
                        // Print-only skips both email checks; isPrintOnly true lets the
                        // save-as-attachment step cover every checked row, with or without Email
                        // To.
                        DoPrintingProcess(true, false, table, retWhr, retSel, retFrm, retOrd, childHistoryTable);
                        break;
                    }
            }
        }

        private void TimeAndMaterialsDocument_Shown(object sender, EventArgs e)
        {
            // Runs when the form is first shown and fits the title to the width and font the form
            // has then.
            this.Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width,
                                                                                            this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
        /// <summary>
        /// Returns true after telling the user and opening the email settings dialog. Only the
        /// MAPI-server-not-set result is reported; any other result is accepted.
        /// </summary>
        private bool IsInvalidEmailSettings()
        {
            string errorMessage = string.Empty;
            EmailHandler.IsValidResult result;
            using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Checks the method loaded by Get_Connection_Info, or changed through
                // cmd_ChangeEmail, for the current user over a short-lived connection.
                result = EmailHandler.IsValidEmailMethod(Conn, GlobalConstants.CurUsr, EmailMethod);
            }

            if (result == EmailHandler.IsValidResult.MapiServerNotSet)
            {
                errorMessage = "Your email settings are either missing or are not valid.";
            }

            if (errorMessage.Length > 0)
            {
                MBMessageBox.mbMsgBox("Unable to send email. " + errorMessage);
                // PerformClick raises the change-email button's Click, which opens the settings
                // dialog and reloads the method and sender, but true is still returned, so the
                // action stops and must be started again.
                cmd_ChangeEmail.PerformClick();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true and reports the first checked row that is missing a required field. With
        /// isEmailOnly, every checked row needs Email To; otherwise only rows that have an Email To
        /// need a subject and attachment name.
        /// </summary>
        private bool MissingEmailRequiredFields(bool isEmailOnly)
        {
            // Only checked rows are examined, and the first row with a gap returns at once, so one
            // message names one job.
            foreach (ListViewItem item in this.lstEmailRecipients.CheckedItems)
            {
                bool missingEmailTo = false;
                bool missingEmailSubject = false;
                bool missingEmailAttachment = false;
                bool missingData = false;

                if (isEmailOnly)
                {
                    // In email-only mode every checked row will be emailed, so all of them must
                    // also have a subject and an attachment name.
                    missingData = true;
                    if (item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        missingEmailTo = true;
                    }
                }
                else if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                {
                    // Rows with an Email To are emailed in the combined actions too, so they need
                    // the same subject and name checks; the other rows go to the printer.
                    missingData = true;
                }

                if (missingData)
                {
                    if (item.SubItems[(int)SubItems.EmailSubject].Text.Length == 0)
                    {
                        missingEmailSubject = true;
                    }
                    if (item.SubItems[(int)SubItems.ReportAttachmentName].Text.Length == 0)
                    {
                        missingEmailAttachment = true;
                    }
                }
                if (missingEmailTo | missingEmailSubject | missingEmailAttachment)
                {
                    string msg = string.Empty;
                    string and = string.Empty;

                    // Parts are joined in a fixed order, To, then subject, then attachment name,
                    // and each part that is added starts with a space.
                    if (missingEmailTo)
                    {
                        msg = " Email To";
                        and = "and";
                    }

                    if (missingEmailSubject)
                    {
                        // Uses a comma when all three fields are missing, so the message reads
                        // "Email To, Email Subject and Report Attachement Name".
                        if (missingEmailTo & missingEmailAttachment)
                        {
                            and = ",";
                        }
                        msg = msg + and + " Email Subject";
                        and = "and";
                    }

                    if (missingEmailAttachment)
                    {
                        msg = msg + and + " Report Attachement Name";
                    }

                    // Example: a row named "Job A" missing only its subject gives "Unable to email
                    // to Job A. Missing required Email Subject."
                    MBMessageBox.mbMsgBox("Unable to email to " + item.Text + ". Missing required" + msg + ".");
                    return true;
                }

            }
            return false;
        }
        /// <summary>
        /// Emails one PDF per checked row that has an Email To, and records each successful send in
        /// childHistoryTable with method 1. Stops at the first failed send, or when the print stop
        /// light turns red.
        /// </summary>
        private void EmailDocuments(string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {

            // Both flags mark the run as email output; ResetReport clears _isEmailOrFax, while
            // IsEmailOutput stays set until DoPrintingProcess clears it.
            GlobalValues.IsEmailOutput = true;
            reportIntializer._isEmailOrFax = true;
            EnableControls(false);

            // The shared selection list is rebuilt on each run, and SavePrintedRecordAsAttachement
            // later clears and reuses the same list.
            SelectedTimeAndMaterialsDocuments.Clear();
            foreach (ListViewItem item in this.lstEmailRecipients.CheckedItems)
            {
                // Checked rows without an Email To are not collected here; they are left for the
                // printing pass.
                if (item.SubItems[(int)SubItems.EmailTo].Text.Length > 0)
                {
                    SelectedTimeAndMaterialsDocumentData docData = new SelectedTimeAndMaterialsDocumentData();
                    docData.JobNumber = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                    docData.ClientNumber = item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                    docData.InvoiceNumber = item.SubItems[(int)SubItems.InvoiceNumber].Text;
                    docData.PrintDate = item.SubItems[(int)SubItems.PrintDate].Text;
                    docData.EmailSentDate = item.SubItems[(int)SubItems.EmailSentDate].Text;
                    docData.EmailTo = item.SubItems[(int)SubItems.EmailTo].Text;
                    docData.EmailCC = item.SubItems[(int)SubItems.EmailCC].Text;
                    docData.EmailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;
                    docData.EmailSubject = item.SubItems[(int)SubItems.EmailSubject].Text;
                    docData.EmailMessage = item.SubItems[(int)SubItems.EmailMessage].Text;

                    // Appends the sender address to BCC, using "; " as the separator only when BCC
                    // already holds an address.
                    if (chk_SendCopy.Checked)
                    {
                        if (docData.EmailBCC.Length > 0)
                        {
                            docData.EmailBCC = docData.EmailBCC + "; " + txtEmailAddress.Text;
                        }
                        else
                        {
                            docData.EmailBCC = docData.EmailBCC + txtEmailAddress.Text;
                        }
                    }

                    // The resolved attachment name becomes the name of the PDF that is sent.
                    docData.ReportName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;

                    List<decimal> AttachmentRecords = new List<decimal>();
                    // Extra attachment record numbers are stored tab-separated in the hidden
                    // AttachmentRecords column.
                    string strings = item.SubItems[(int)SubItems.AttachmentRecords].Text;
                    if (strings.Length > 0)
                    {
                        while (strings.Length > 0)
                        {
                            // Example: "12\t15" gives records 12 and 15; Str_Nxt_Stx consumes the
                            // string, so the loop ends once it is empty.
                            AttachmentRecords.Add(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strings, "\t")));
                        }
                    }
                    docData.AttachmentRecordNumbers = AttachmentRecords;
                    // The job is also the parent record that the sent document is filed under.
                    docData.ParentRecord = docData.JobNumber;

                    SelectedTimeAndMaterialsDocuments.Add(docData);

                }
            }

            // These settings are the same for every document in this run; only the per-document
            // fields above differ.
            reportIntializer.DocumentSettingForEmail.SendReadReceipt = chk_Receipt.Checked;

            reportIntializer.DocumentSettingForEmail.ParentTable = ParentTableName;
            reportIntializer.DocumentSettingForEmail.OwnerTable = OwnerTableName;
            // The save-as-attachment choice is read from the checkbox even though EnableControls
            // always leaves that box disabled.
            reportIntializer.DocumentSettingForEmail.SaveReportAsAttachment = chk_SaveAsAttachment.Checked;
            // If no option is checked, EmailPriority keeps its previous value.
            for (int optIndex = 1; optIndex <= 3; optIndex++)
            {
                if (optPriority[optIndex].Checked)
                {
                    // The option index doubles as the priority value, so it ranges from 1 to 3.
                    reportIntializer.DocumentSettingForEmail.EmailPriority = optIndex;
                }
            }


            // With no checked row that has an Email To, nothing is sent, no printer is switched
            // and no history is written.
            if (SelectedTimeAndMaterialsDocuments != null && SelectedTimeAndMaterialsDocuments.Count > 0)
            {

                // Output is forced to the PDF export printer, because the email attachment is
                // generated as a PDF.
                if (ZalriRix.PrintingUtilities.PrinterSetup.IsPDFPrinterAvailable())
                {
                    ZalriRix.PrintingUtilities.PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
                    ZalriRix.PrintingUtilities.PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    reportIntializer._isEmailOrFax = true;
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    // This exit re-enables the controls itself because it returns before
                    // ResetReport is reached.
                    EnableControls(true);
                    return;
                }

                foreach (SelectedTimeAndMaterialsDocumentData docData in SelectedTimeAndMaterialsDocuments)
                {
                    // The report file is reset for each document, so a PDF holds only one job.
                    ReportUtilities.ResetReportFile();
                    string selectWhere = whereClause;
                    if (selectWhere.Length > 0)
                    {
                        selectWhere += " And ";
                    }
                    decimal parentAPPRecord;
                    // parentAPPRecord is the job record, passed to the emailer together with the
                    // document data.
                    parentAPPRecord = docData.JobNumber;
                    // Narrows the split query to this job's record. Example: where "x" becomes "x
                    // And  actrec.recnum = 12".
                    selectWhere = selectWhere + " " + table + ".recnum = " + docData.JobNumber.ToString();

                    // Example: select "a", from "actrec" and where "x" give "Select a from actrec
                    // Where x And  actrec.recnum = 12" for job 12.
                    GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + selectWhere;

                    if (orderBy.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderBy;
                    }

                    // Runs the report with the one-job query just placed in RptSql, before the
                    // emailer is called for that document.
                    StandardReports.Rpt00020000(ReportDocumentLines);

                    // The client name is used as the report title, falling back to the job name
                    // when it is empty.
                    string reportTitle = AvailableTimeAndMaterialsDocumentsData.Where(x => x.JobNumber == docData.JobNumber)
                                                                              .Select(x => x.ClientName).FirstOrDefault();
                    if (reportTitle == null || reportTitle.Length == 0)
                    {
                        reportTitle = AvailableTimeAndMaterialsDocumentsData.Where(x => x.JobNumber == docData.JobNumber)
                                                                              .Select(x => x.JobName).FirstOrDefault();
                    }

                    // A failed send resets the report state and abandons the remaining documents.
                    if (DocumentEmailer.SentEmailTimeAndMaterialsDocument(docData, reportTitle, parentAPPRecord, reportIntializer.DocumentSettingForEmail))
                    {
                        try
                        {
                            using (Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                // The history row's _idref is the job's _idnum, read from the same
                                // table by recnum.
                                string idref = ZalriRix.DataAccess.MiddleMan.GetField(Conn, table, "_idnum", docData.JobNumber.ToString(), "recnum");
                                // One transaction per document, so a failed write leaves only that
                                // document's history uncommitted and the loop goes on to the next
                                // document.
                                using (Transaction transaction = Conn.BeginTransaction())
                                {
                                    List<RecordDataInfo> List = new List<RecordDataInfo>();
                                    List.Add(new RecordDataInfo("_idref", idref));
                                    List.Add(new RecordDataInfo("recnum", docData.JobNumber.ToString()));
                                    List.Add(new RecordDataInfo("invapp", docData.InvoiceNumber));
                                    // doctyp 4 is the document type this screen writes for every
                                    // history row; method 1 means emailed and method 2 means
                                    // printed.
                                    List.Add(new RecordDataInfo("doctyp", "4"));
                                    List.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                    List.Add(new RecordDataInfo("method", "1"));
                                    // The sender recorded is the address shown on screen, which
                                    // Get_Connection_Info loaded for the current method.
                                    List.Add(new RecordDataInfo("sntfrm", txtEmailAddress.Text));
                                    List.Add(new RecordDataInfo("sentto", docData.EmailTo));
                                    List.Add(new RecordDataInfo("sentcc", docData.EmailCC));
                                    List.Add(new RecordDataInfo("sntbcc", docData.EmailBCC));

                                    MiddleMan.AddNewChildRecord(transaction, childHistoryTable, List);
                                    transaction.Commit();
                                }
                            }
                            // Updates only the first list row whose job record matches this
                            // document.
                            for (int x = 0; x < this.lstEmailRecipients.Items.Count; x++)
                            {
                                if (MBString.Str_Num_Val(this.lstEmailRecipients.Items[x].SubItems[(int)SubItems.JobRecord].Text) == docData.JobNumber)
                                {
                                    this.lstEmailRecipients.Items[x].SubItems[(int)SubItems.EmailSentDate].Text = MBDate.CurDte();
                                    this.lstEmailRecipients.Items[x].SubItems[(int)SubItems.SentTo].Text = docData.EmailTo;
                                    this.lstEmailRecipients.Items[x].SubItems[(int)SubItems.SentFrom].Text = txtEmailAddress.Text;
                                    break;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A logged failure does not stop the run; the email has already gone,
                            // but this row keeps its old sent date, sender and recipient in the
                            // list.
                            Log.Exception(e, "", "");
                        }
                    }
                    else
                    {
                        ResetReport();
                        return;
                    }

                    // Checked after each document, so a stop request takes effect between
                    // documents rather than in the middle of one.
                    if (PrintingStopLight.IsRed)
                    {
                        break;
                    }
                }

                // Runs whether the loop finished or broke on the stop light, so the light is
                // cleared before the next action and the controls come back.
                ResetReport();
            }
        }
        /// <summary>
        /// Clears the stop light, the report file and the query override, then re-enables the
        /// controls. Every email exit path must call this.
        /// </summary>
        private void ResetReport()
        {
            PrintingStopLight.IsRed = false;
            ReportUtilities.ResetReportFile();
            GlobalValues.RptSql = OriginalQuery;

            reportIntializer._isEmailOrFax = false;
            EnableControls(true);
        }
        /// <summary>
        /// Opens the shared email settings dialog and exchanges the method through
        /// GlobalConstants.DlgTxt. The text is cleared afterward so other screens do not read a
        /// stale value.
        /// </summary>
        private void cmd_ChangeEmail_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {

                // EmailSettings reads the current method from DlgTxt when it loads, so DlgTxt must
                // be set before the dialog is shown.
                GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(EmailMethod);
                FormManager.Frm_Shw_Frm(EmailSettings.DefInstance, 1);

                // DlgTxt is empty after Cancel and holds the chosen method after OK; an unchanged
                // choice is neither applied nor saved again.
                if (GlobalConstants.DlgTxt.Length > 0 && GlobalConstants.DlgTxt != EmailHandler.ServerOptionToString(EmailMethod))
                {
                    EmailMethod = EmailHandler.ServerOptionFromString(GlobalConstants.DlgTxt);
                    // Saved under the Estimating email source, which is the same source
                    // Get_Connection_Info reads.
                    EmailHandler.SetUsersEmailMethod(Conn, GlobalConstants.CurUsr, EmailHandler.EmailSource.Estimating, EmailMethod);
                }

                GlobalConstants.DlgTxt = string.Empty;

                // Reloads the method and the sender address whether or not anything changed, then
                // resizes the options panel to match.
                Get_Connection_Info(Conn);

                ConfigureEmailOptionsPanel();
            }
        }
        /// <summary>
        /// Hides the priority and receipt options when sending through Outlook, and shrinks the
        /// panel to the sender row. The layout is then restacked from the bottom.
        /// </summary>
        private void ConfigureEmailOptionsPanel()
        {
            if (!IsEmailingWithOutlook)
            {
                // The visibility before the change decides the resize: hiding shrinks the outer
                // panel to panel2's height, showing grows it to pnlOptions' height, and no change
                // keeps the height.
                bool isVisible = this.pnlOptions.Visible;
                this.pnlOptions.Visible = EmailMethod != EmailHandler.EmailMethod.MicrosoftOutlook;

                if (isVisible)
                {
                    if (!this.pnlOptions.Visible)
                    {
                        this.pnl_EmailOptions.Height = this.panel2.Height;
                    }
                }
                else
                {
                    //this section controls expanding of the form if/when more UI controls are put back into the options panel
                    if (this.pnlOptions.Visible)
                    {
                        this.pnl_EmailOptions.Height = this.pnlOptions.Height;
                    }
                }

                // Same stacking as at load, so the recipients panel gains or gives back whatever
                // height the options panel changed by.
                this.pnl_EmailOptions.Top = this.panel1.Top - this.pnl_EmailOptions.Height;
                this.pnlSaveAsAttachment.Top = this.pnl_EmailOptions.Top - this.pnlSaveAsAttachment.Height;
                this.pnlRecipients.Height = this.pnlSaveAsAttachment.Top - this.pnlRecipients.Top;
            }
        }
        /// <summary>
        /// Prints the checked rows in one report run. For the Print action, the printed rows can
        /// also be saved as PDF attachments.
        /// </summary>
        private void DoPrintingProcess(bool isPrintOnly, bool printNonEmailOnly, string table, string whereClause, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {

            // Clears whatever an email pass left behind, since the combined actions call this
            // right after EmailDocuments on the same report state.
            ReportUtilities.ResetReportFile();
            GlobalValues.RptSql = OriginalQuery;
            reportIntializer._isEmailOrFax = false;
            GlobalValues.IsEmailOutput = false;
            EnableControls(false);

            // With printNonEmailOnly set, only rows with an empty Email To are printed.
            List<decimal> recordsToPrint = GetRecordsToPrint(printNonEmailOnly);

            // Attachments are saved only after a print run that had records and was not stopped.
            if (PrintedDocuments(table, recordsToPrint, whereClause, queryFields, queryTables, orderBy, childHistoryTable))
            {
                SavePrintedRecordAsAttachement(isPrintOnly, table, whereClause, queryFields, queryTables, orderBy);
            }

        }
        /// <summary>
        /// When save-as-attachment is checked, generates one PDF per row and stores it on the job.
        /// A print-only run covers every checked row; otherwise only the rows without Email To.
        /// </summary>
        private void SavePrintedRecordAsAttachement(bool isPrintOnly, string table, string whereClause, string queryFields, string queryTables, string orderBy)
        {
            // When the box is unchecked nothing is saved, and the query stays as PrintedDocuments
            // restored it.
            if (chk_SaveAsAttachment.Checked)
            {
                if (ZalriRix.PrintingUtilities.PrinterSetup.IsPDFPrinterAvailable())
                {
                    // Unlike EmailDocuments, the export printer is not set here;
                    // SaveReportAsAttachement sets it for each file it writes.
                    ZalriRix.PrintingUtilities.PrinterSetup.SetPrinter("Sage 100 Contractor PDF Export");
                    reportIntializer._isEmailOrFax = true;
                    ReportUtilities.ResetReportFile();
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. The 'Sage 100 Contractor PDF Export' printer does not exist. Please reinstall the Sage 100 Contractor program and try again.");
                    // Returns without saving anything; the print run just finished is not
                    // affected.
                    EnableControls(true);
                    return;
                }


                SelectedTimeAndMaterialsDocuments.Clear();
                foreach (ListViewItem item in this.lstEmailRecipients.CheckedItems)
                {
                    // add documents with no "email to" or all of them when print always happens for everything
                    if (isPrintOnly || item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                    {
                        SelectedTimeAndMaterialsDocumentData APPData = new SelectedTimeAndMaterialsDocumentData();
                        APPData.ReportName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
                        APPData.ParentRecord = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                        // Only the name, parent and job are needed, since a saved copy is never
                        // emailed.
                        APPData.JobNumber = APPData.ParentRecord;

                        SelectedTimeAndMaterialsDocuments.Add(APPData);
                    }
                }

                foreach (SelectedTimeAndMaterialsDocumentData APPData in SelectedTimeAndMaterialsDocuments)
                {
                    ReportUtilities.ResetReportFile();
                    string selectWhere = whereClause;
                    if (selectWhere.Length > 0)
                    {
                        selectWhere += " And ";
                    }
                    decimal parentAPPRecord;
                    parentAPPRecord = APPData.JobNumber;
                    // Same one-job narrowing as in EmailDocuments, so each saved PDF holds a
                    // single job.
                    selectWhere = selectWhere + " " + table + ".recnum = " + APPData.JobNumber.ToString();

                    GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where " + selectWhere;

                    if (orderBy.Length > 0)
                    {
                        GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderBy;
                    }

                    // Runs the report for this one job just before SaveReportAsAttachement prints
                    // it to PDF.
                    StandardReports.Rpt00020000(ReportDocumentLines);

                    SaveReportAsAttachement(APPData, parentAPPRecord, OwnerTableName, ParentTableName);
                }
                // Restores the query, because the per-job loop above left it pointing at the last
                // job.
                GlobalValues.RptSql = OriginalQuery;
            }
        }
        /// <summary>
        /// Collects the job record of every checked row in the list's current order, or with
        /// printNonEmailOnly only of checked rows whose Email To is empty; an empty result makes
        /// PrintedDocuments print nothing.
        /// </summary>
        private List<decimal> GetRecordsToPrint(bool printNonEmailOnly)
        {
            List<decimal> recordsToPrint = new List<decimal>();
            foreach (ListViewItem item in this.lstEmailRecipients.CheckedItems)
            {
                if (!printNonEmailOnly || (printNonEmailOnly && item.SubItems[(int)SubItems.EmailTo].Text.Length == 0))
                {
                    recordsToPrint.Add(item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val());
                }
            }

            return recordsToPrint;
        }

        /// <summary>
        /// Builds one query that ORs together all requested job records, runs it on the selected
        /// printer, and writes a printed history row for each record. Returns false if printing was
        /// stopped.
        /// </summary>
        private bool PrintedDocuments(string table, List<decimal> recordsToPrint, string queryWhere, string queryFields, string queryTables, string orderBy, string childHistoryTable)
        {
            bool isPrinted = false;

            // Uses the printer picked in the drop-down, replacing the PDF export printer an
            // earlier email pass may have set.
            PrinterSetup.SetPrinter(PrinterList.Text);

            // Picking one of the two export printers in the drop-down also needs the export driver
            // set, as the email and save paths do.
            if (PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR PDF EXPORT" ||
                PrinterList.Text.ToUpper() == "SAGE 100 CONTRACTOR RTF EXPORT")
            {
                PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            }

            // With nothing to print it returns false, which also skips saving attachments.
            if (recordsToPrint.Count == 0)
            {
                GlobalValues.RptSql = OriginalQuery;
                EnableControls(true);
                return isPrinted;
            }

            string selectWhere = queryWhere;
            if (selectWhere.Length > 0)
            {
                // Example: records 5 and 9 give "<where> And (actrec.recnum = 5 Or actrec.recnum =
                // 9)".
                selectWhere = selectWhere + " And (" + table + ".recnum = ";
            }
            else
            {
                // Without a where clause the filter starts with just the opening parenthesis.
                selectWhere = " (" + table + ".recnum = ";
            }

            string orFlag = string.Empty;
            foreach (decimal record in recordsToPrint)
            {
                selectWhere = selectWhere + orFlag + record.ToString();
                // The first record gets no prefix; every later one is preceded by an Or on the
                // same column.
                orFlag = " Or " + table + ".recnum = ";
            }
            selectWhere = selectWhere + ")";

            // Example: records 5 and 9 with select "a", from "actrec" and no where give "Select a
            // from actrec Where  (actrec.recnum = 5 Or actrec.recnum = 9)".
            GlobalValues.RptSql = "Select " + queryFields + " from " + queryTables;
            GlobalValues.RptSql = GlobalValues.RptSql + " Where " + selectWhere;

            if (orderBy.Length > 0)
            {
                GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + orderBy;
            }

            // A new initializer runs the batch, using the report settings, printer segment
            // included, held by the screen's own reportIntializer.
            ReportInitializer rptInit = new ReportInitializer();

            GlobalValues.strUserID = ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
            using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Unlike btnPreview_Click, no drill-down controller or previewer is passed.
                rptInit.Init_Report(Conn, reportIntializer.DocumentSettingForEmail.ReportData, null, null, false, true);
            }
            // History is written only when the run was not stopped.
            if (!PrintingStopLight.IsRed)
            {
                isPrinted = true;

                foreach (decimal record in recordsToPrint)
                {
                    // Each printed record stamps the first list row with that job record, then
                    // moves on to the next record.
                    for (int i = 0; i < this.lstEmailRecipients.Items.Count; i++)
                    {
                        decimal lvItem = MBString.Str_Num_Val(this.lstEmailRecipients.Items[i].SubItems[(int)SubItems.JobRecord].Text);
                        if (lvItem == record)
                        {
                            bool success = true;
                            try
                            {
                                using (Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    string idref = ZalriRix.DataAccess.MiddleMan.GetField(Conn, table, "_idnum", record.ToString(), "recnum");
                                    using (Transaction transaction = Conn.BeginTransaction())
                                    {
                                        List<RecordDataInfo> List = new List<RecordDataInfo>();
                                        List.Add(new RecordDataInfo("_idref", idref));
                                        List.Add(new RecordDataInfo("recnum", record.ToString()));
                                        List.Add(new RecordDataInfo("invapp", this.lstEmailRecipients.Items[i].SubItems[(int)SubItems.InvoiceNumber].Text));
                                        List.Add(new RecordDataInfo("doctyp", "4"));
                                        List.Add(new RecordDataInfo("lstdte", MBDate.CurDte()));
                                        // Printed history rows carry no sender or recipients.
                                        List.Add(new RecordDataInfo("method", "2"));
                                        List.Add(new RecordDataInfo("sntfrm", string.Empty));
                                        List.Add(new RecordDataInfo("sentto", string.Empty));
                                        List.Add(new RecordDataInfo("sentcc", string.Empty));
                                        List.Add(new RecordDataInfo("sntbcc", string.Empty));

                                        MiddleMan.AddNewChildRecord(transaction, childHistoryTable, List);
                                        transaction.Commit();
                                    }

                                }
                            }
                            catch (Exception e)
                            {
                                success = false;
                                Sage.Diagnostics.Log.Exception(e, "", "");
                            }
                            // A failed history write leaves that row's printed date unchanged; the
                            // remaining records still continue.
                            if (success == false)
                            {
                                break;
                            }
                            // Only a committed history row stamps today's print date in column 12.
                            this.lstEmailRecipients.Items[i].SubItems[(int)SubItems.PrintDate].Text = MBDate.CurDte();
                            break;
                        }
                    }
                }
            }

            // Restores the query and the controls on both the stopped and the finished path.
            GlobalValues.RptSql = OriginalQuery;
            EnableControls(true);
            return isPrinted;
        }

        /// <summary>
        /// Sets every nested control. Action buttons 2..5 are enabled only when at least one row is
        /// checked; the save-as-attachment box always stays disabled.
        /// </summary>
        private void EnableControls(bool enable)
        {
            List<Control> controls = new List<Control>();
            // Collects controls at every depth, so those inside panels are switched too; Close is
            // re-enabled along with everything else.
            ZalriRix.MasterBuilder.CodePort.ControlArrays.GetNestedChildControls(this, controls);

            foreach (Control control in controls)
            {
                control.Enabled = enable;
            }

            if (enable)
            {
                // Indexes 2 to 5 are every action except Close.
                for (int i = 2; i < 6; i++)
                {
                    Btn_Cmd[i].Enabled = this.lstEmailRecipients.CheckedItems.Count > 0 ? true : false;
                }
            }
            this.chk_SaveAsAttachment.Enabled = false;
        }

        /// <summary>
        /// Prints the current report into a temporary PDF, copies it read-only into the attachment
        /// store, adds atchmt and attdtl records, then deletes the temporary file. Returns true
        /// even when saving the record fails, because that error is only logged.
        /// </summary>
        private bool SaveReportAsAttachement(SelectedTimeAndMaterialsDocumentData docData, decimal parentRecord, string OwnerTable, string ParentTable)
        {
            bool isSaved = false;

            // StandardPrintController prints without a progress dialog.
            System.Drawing.Printing.PrintDocument pd = PrinterSetup.GetDocument();
            pd.PrintController = new System.Drawing.Printing.StandardPrintController();
            // Orientation comes from PrinterSetup.Orientation, where "L" means landscape and
            // anything else portrait.
            pd.DefaultPageSettings.Landscape = PrinterSetup.Orientation == "L" ? true : false;
            pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(ZalriRix.ReportManager.ReportUtilities.PrintAllPages);

            GlobalValues.IsPrinterOutput = true;
            // Resets page numbering so each saved PDF starts at page 1.
            GlobalValues.RptPgn = 0;

            string documentfullFileName = string.Empty;

            // The temporary PDF path is built from the resolved attachment name, and that file's
            // name is later passed to BuildTargetPath.
            documentfullFileName = DocumentEmailer.BuildTempPDFFile(docData.ReportName);
            ZalriRix.PrintingUtilities.PrinterSetup.SetExportPrinter(MBMainMenu.PDFPrinter);
            // The temporary path is handed to the PDF driver before Print is called, together with
            // the report file name and title.
            ZalriRix.PrintingUtilities.PrinterSetup.AmyuniDriversInitialize("PDF", GlobalValues.RptFnm, GlobalValues.RepTtl, documentfullFileName);

            pd.Print();

            try
            {
                using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    using (Transaction transaction = Conn.BeginTransaction())
                    {
                        List<RecordDataInfo> List = new List<RecordDataInfo>();
                        // The atchmt row names the owner table and record and the parent table and
                        // record; in this screen both records are the job.
                        List.Add(new RecordDataInfo("tblnme", OwnerTable));
                        List.Add(new RecordDataInfo("tblrec", parentRecord.ToString()));
                        List.Add(new RecordDataInfo("prntbl", ParentTable));
                        List.Add(new RecordDataInfo("prnrec", docData.ParentRecord.ToString()));

                        string newAttachmentIdRef = string.Empty;
                        // Returns the new record number and, through the out value, its id
                        // reference; both link the attdtl row below to this atchmt row.
                        decimal attachmentRecNum = MiddleMan.AddNewParentRecord(transaction, "atchmt", List, out newAttachmentIdRef);

                        string targetFile = string.Empty;
                        string targetDescription = string.Empty;

                        // Uses the description of the owner table as the storage folder.
                        // FirstOrDefault yields null if OwnerTable has no field properties, which
                        // throws here.
                        IEnumerable<KeyValuePair<string, MiddleMan.FldPrp>> ownerTableFields = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTable);
                        targetDescription = ownerTableFields.Select(tableFields => new { TblDsc = tableFields.Value.TblDsc })
                                                        .FirstOrDefault().TblDsc;

                        string saveTargetFile;
                        // The stored path is built from the temporary file's name, the parent
                        // table and the owner table's description.
                        targetFile = FileIO.BuildTargetPath(Path.GetFileName(documentfullFileName),
                                                                         ParentTable, targetDescription,
                                                                         true, out saveTargetFile);

                        // File.Copy throws if the target exists. Any failure rolls back through
                        // the catch, because Commit is never reached.
                        File.Copy(documentfullFileName, targetFile);
                        File.SetAttributes(targetFile, FileAttributes.ReadOnly);

                        List.Clear();
                        List.Add(new RecordDataInfo("_idref", newAttachmentIdRef));
                        // The attdtl row carries the id reference and record number of the atchmt
                        // row added above.
                        List.Add(new RecordDataInfo("recnum", attachmentRecNum.ToString()));

                        List.Add(new RecordDataInfo("target", targetFile));
                        // The attachment description is the resolved report name, stamped with the
                        // current user and date.
                        List.Add(new RecordDataInfo("dscrpt", docData.ReportName));
                        List.Add(new RecordDataInfo("attusr", GlobalConstants.CurUsr));
                        List.Add(new RecordDataInfo("attdte", MBDate.CurDte()));


                        MiddleMan.AddNewChildRecord(transaction, "attdtl", List);
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
            isSaved = true;

            // The temporary PDF is deleted once the records are saved or the failure logged.
            FileIO.Fil_Kil_Fle(documentfullFileName);

            return isSaved;
        }
        /// <summary>
        /// Loads the user's email method and sender address from the Estimating source.
        /// </summary>
        private void Get_Connection_Info(NorveTor.SQL.Connection connection)
        {
            EmailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, EmailHandler.EmailSource.Estimating);
            // The sender address depends on the method, so it is read after EmailMethod is set.
            this.txtEmailAddress.Text = EmailHandler.GetUsersEmailAddress(connection, GlobalConstants.CurUsr, EmailMethod);

        }


        /// <summary>
        /// Re-evaluates the action buttons after each check change. The printer lockdown wins for
        /// buttons 3..5.
        /// </summary>
        private void lstEmailRecipients_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            for (int i = 2; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = this.lstEmailRecipients.CheckedItems.Count > 0 ? true : false;
            }

            if (isLockedDownForBadPrinter)
            {
                for (int i = 3; i < 6; i++)
                {
                    Btn_Cmd[i].Enabled = false;
                }
            }
        }

        private void txtMessage_Leave(object sender, EventArgs e)
        {
            string EmailMessage = string.Empty;

            if (EmailMessage.Contains("<<") && EmailMessage.Contains(">>"))
            {
                foreach (string table in messageTables)
                {
                    while (EmailMessage.Contains("<<" + table))
                    {
                        string previousEmailMessage = EmailMessage;
                        if (EmailMessage.Length > EmailMessage.IndexOf("<<" + table) + 15)
                        {
                            string fldnme = EmailMessage.Substring(EmailMessage.IndexOf("<<" + table) + 9, Math.Min(EmailMessage.Length, 6));
                            string intoAValue = string.Empty;
                            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (table)
                                {
                                    case "actrec":
                                        intoAValue = MiddleMan.GetField(conn, table, fldnme, this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        intoAValue = MiddleMan.GetField(conn, table, fldnme, this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }
                            }
                            EmailMessage = EmailMessage.Replace("<<" + table + "." + fldnme + ">>", intoAValue);
                        }
                        if (EmailMessage == previousEmailMessage)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves placeholders against the currently selected row; at least one row must be
        /// selected.
        /// </summary>
        private string ReplaceFieldInText(string entryText)
        {
            string EmailMessage = entryText;

            if (EmailMessage.Contains("<<") && EmailMessage.Contains(">>"))
            {
                foreach (string table in messageTables)
                {
                    while (EmailMessage.Contains("<<" + table))
                    {
                        string previousEmailMessage = EmailMessage;
                        // Uses the six-character field rule and the unchanged-text stop of
                        // UpdateAllSubjects, for messages as well, unlike UpdateAllMessages.
                        if (EmailMessage.Length > EmailMessage.IndexOf("<<" + table) + 15)
                        {
                            string fldnme = EmailMessage.Substring(EmailMessage.IndexOf("<<" + table) + 9, Math.Min(EmailMessage.Length, 6));
                            string intoAValue = string.Empty;
                            // Opens a new connection for each placeholder, since the method is
                            // called without one.
                            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (table)
                                {
                                    case "actrec":
                                        intoAValue = MiddleMan.GetField(conn, table, fldnme, this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        intoAValue = MiddleMan.GetField(conn, table, fldnme, this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }
                            }
                            EmailMessage = EmailMessage.Replace("<<" + table + "." + fldnme + ">>", intoAValue);
                        }
                        if (EmailMessage == previousEmailMessage)
                        {
                            break;
                        }
                    }
                }
            }
            return EmailMessage;
        }

        /// <summary>
        /// Same as ReplaceFieldInText, but for an explicit row index, so it can be used during
        /// refresh without a selection.
        /// </summary>
        private string ReplaceFieldInItemText(int itemIndex, string entryText)
        {
            string EmailMessage = entryText;

            if (EmailMessage.Contains("<<") && EmailMessage.Contains(">>"))
            {
                foreach (string table in messageTables)
                {
                    while (EmailMessage.Contains("<<" + table))
                    {
                        string previousEmailMessage = EmailMessage;
                        if (EmailMessage.Length > EmailMessage.IndexOf("<<" + table) + 15)
                        {
                            string fldnme = EmailMessage.Substring(EmailMessage.IndexOf("<<" + table) + 9, Math.Min(EmailMessage.Length, 6));
                            string intoAValue = string.Empty;
                            using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                switch (table)
                                {
                                    case "actrec":
                                        intoAValue = MiddleMan.GetField(conn, table, fldnme, this.lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                    case "reccln":
                                        intoAValue = MiddleMan.GetField(conn, table, fldnme, this.lstEmailRecipients.Items[itemIndex].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val().ToString(), "recnum");
                                        break;
                                }
                            }
                            EmailMessage = EmailMessage.Replace("<<" + table + "." + fldnme + ">>", intoAValue);
                        }
                        if (EmailMessage == previousEmailMessage)
                        {
                            break;
                        }
                    }
                }
            }
            return EmailMessage;
        }


        /// <summary>
        /// Wired to MouseDown. Selects the row under the cursor, then opens the editor for the
        /// column clicked: recipients, detail, or attachments.
        /// </summary>
        private void lstEmailRecipients_MouseUp(object sender, MouseEventArgs e)
        {
            // Uses the cursor's current position converted to list coordinates, not the event's
            // own location.
            Point p = this.lstEmailRecipients.PointToClient(Control.MousePosition);
            ListViewHitTestInfo hit = this.lstEmailRecipients.HitTest(p);

            if (hit.Item != null)
            {
                // Returns -1 when the click is outside every sub-item, and no editor opens.
                int index = hit.Item.SubItems.IndexOf(hit.SubItem);

                if (index > -1)
                {
                    // The row is selected only when it is not already the first selected row, so
                    // an existing selection on it is left alone.
                    if (this.lstEmailRecipients.SelectedItems == null || this.lstEmailRecipients.SelectedItems.Count == 0 ||
                       hit.Item.Index != this.lstEmailRecipients.SelectedItems[0].Index)
                    {
                        // Selecting the clicked row first makes the editors, which all work on
                        // SelectedItems[0], edit that row.
                        this.lstEmailRecipients.Items[hit.Item.Index].Selected = true;
                    }

                    // Clicks on any other column only select the row.
                    switch (index)
                    {
                        //Recipients Area
                        case (int)SubItems.EmailTo:
                        case (int)SubItems.EmailCC:
                        case (int)SubItems.EmailBCC:
                            {
                                EditRecipients();
                                break;
                            }

                        //Detail Area
                        case (int)SubItems.EmailSubject:
                        case (int)SubItems.EmailMessage:
                        case (int)SubItems.ReportAttachmentName:
                            {
                                EditDetails();
                                break;
                            }

                        //Attachments Area
                        case (int)SubItems.AdditionalAttachments:
                            {
                                EditAttachments();
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the selected row's To, CC and BCC in a modal dialog together with the owner table
        /// and the row's client and job records, and writes them back only when it returns OK; a
        /// row must be selected.
        /// </summary>
        private void EditRecipients()
        {
            using (EmailClientDocumentRecipients form = new EmailClientDocumentRecipients())
            {
                form.EmailTo = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text;
                form.EmailCC = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text;
                form.EmailBCC = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text;
                form.OwnerTableName = this.OwnerTableName;
                form.ClientRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                form.JobRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();

                // ShowDialog with this as owner keeps the dialog modal over this screen until it
                // closes.
                form.ShowDialog(this);

                if (form.DialogResult == DialogResult.OK)
                {
                    this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailTo].Text = form.EmailTo;
                    this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailCC].Text = form.EmailCC;
                    this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailBCC].Text = form.EmailBCC;
                }
            }
        }

        /// <summary>
        /// When UpdateAll is set, the edited templates apply to every row; otherwise only to the
        /// selected row. Both the template and the resolved text are stored.
        /// </summary>
        private void EditDetails()
        {
            using (EmailClientDocumentSettings form = new EmailClientDocumentSettings())
            {
                // The dialog is given the templates, not the resolved text, so placeholders
                // survive another edit.
                form.DefaultSubject = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text;
                form.DefaultMessage = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text;
                form.DefaultReportFileAttachement = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text;
                form.OwnerTableName = this.OwnerTableName;
                form.ClientRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                form.JobRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                form.IsTimeAndMaterials = true;
                form.ShowDialog(this);

                if (form.DialogResult == DialogResult.OK)
                {
                    using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        if (form.UpdateAll)
                        {
                            // Each UpdateAll call writes its template to every row and resolves it
                            // per row, overwriting earlier per-row edits.
                            UpdateAllSubjects(Conn, form.DefaultSubject);
                            UpdateAllMessages(Conn, form.DefaultMessage);
                            UpdateAllFileNames(Conn, form.DefaultReportFileAttachement);
                        }
                        else
                        {

                            // The single-row path resolves against the selected row through
                            // ReplaceFieldInText, so the row being edited must still be selected.
                            string ReturnVal = ReplaceFieldInText(form.DefaultReportFileAttachement);
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.ReportAttachmentName].Text = ReturnVal;
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultFileName].Text = form.DefaultReportFileAttachement;
                            ReturnVal = ReplaceFieldInText(form.DefaultSubject);
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailSubject].Text = ReturnVal;
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultSubject].Text = form.DefaultSubject;
                            ReturnVal = ReplaceFieldInText(form.DefaultMessage);
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.EmailMessage].Text = ReturnVal;
                            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.DefaultMessage].Text = form.DefaultMessage;
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Opens the job's attachment screen in email-selection mode. Records the chosen attachment
        /// record numbers tab-separated, and shows their count (blank when zero).
        /// </summary>
        private void EditAttachments()
        {
            // The drop manager carries the job and the selection flags into the attachment screen
            // and back out again.
            DropManager dropManager = new DropManager();

            // Owner and parent are both the selected row's job record in actrec.
            dropManager.OwnerTable = "actrec";
            dropManager.OwnerRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
            dropManager.ParentTable = "actrec";
            dropManager.ParentRecord = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();

            string targetDescription = string.Empty;

            // The owner description is looked up from OwnerTableName the same way
            // SaveReportAsAttachement finds its storage folder.
            IEnumerable<KeyValuePair<string, MiddleMan.FldPrp>> ownerTableFields = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.TblNme == OwnerTableName);
            targetDescription = ownerTableFields.Select(tableFields => new { TblDsc = tableFields.Value.TblDsc })
                                            .FirstOrDefault().TblDsc;

            dropManager.CommonNameOfOwnerTable = targetDescription;
            dropManager.OwnerRecordTransNumber = string.Empty;
            // The IsSelectedForEmailForm flags the attachment screen sets are what is read back
            // below.
            dropManager.IsEmailFormAttachmentSelection = true;

            Attachments.DefInstance.SetDropManager(dropManager);

            // Shown the same way as the email settings dialog; the count and record list below
            // read the drop manager after this returns.
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

            // Example: three records selected, numbered 4, 7 and 9, give a display of "3" and a
            // stored value of "4\t7\t9".
            int count = (from x in dropManager.AttachedRecords where x.IsSelectedForEmailForm select x).Count();
            string attachmentRecords = string.Empty;
            string tab = string.Empty;
            // Record numbers are joined with tabs in the order the attached list holds them.
            foreach (ZalriRix.MasterBuilder.UIManagement.AttachmentFile attachment in from x in dropManager.AttachedRecords where x.IsSelectedForEmailForm select x)
            {
                attachmentRecords = attachmentRecords + tab + attachment.RecordNumber.ToString();
                tab = "\t";
            }

            string display = string.Empty;
            if (count > 0)
            {
                display = count.ToString();
            }

            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AdditionalAttachments].Text = display;
            this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.AttachmentRecords].Text = attachmentRecords;

            // The index is captured before disposal so the row can be reselected after the
            // attachment dialog.
            int selectedIndex = this.lstEmailRecipients.SelectedIndices[0];
            // The whole attached list, selected or not, is handed to the distribution list manager
            // before the drop manager is disposed.
            ZalriRix.MasterBuilder.Reporting.DistributionListManager.SetAttachmentList(dropManager.AttachedRecords);
            dropManager.Dispose();
            this.lstEmailRecipients.Items[selectedIndex].Selected = true;
        }

        private void ReminderDocument_FormClosed(System.Object sender, FormClosedEventArgs eventArgs)
        {
            FormManager.Frm_Unl_Glb(this);
        }

        #region Sorting Methods

        /// <summary>
        /// A column keeps its type flags until a plain column resets them. Repeated clicks on the
        /// same column flip the sort direction.
        /// </summary>
        private void lstEmailRecipients_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == (int)SubItems.InvoiceDate || e.Column == (int)SubItems.EmailSentDate || e.Column == (int)SubItems.PrintDate)
            {
                listViewColumnSorter.IsDateColumn = true;
            }
            else if(e.Column == (int)SubItems.InvoiceTotal)
            {
                // Clears neither the date flag here nor the numeric flag in the branch above, so a
                // flag set earlier carries over to this column.
                listViewColumnSorter.IsNumericColumn = true;
            }
            else
            {
                listViewColumnSorter.IsDateColumn = false;
                listViewColumnSorter.IsNumericColumn = false;
            }

            if (e.Column == listViewColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (listViewColumnSorter.OrderOfSort == SortOrder.Ascending)
                {
                    listViewColumnSorter.OrderOfSort = SortOrder.Descending;
                }
                else
                {
                    listViewColumnSorter.OrderOfSort = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                listViewColumnSorter.SortColumn = e.Column;
                listViewColumnSorter.OrderOfSort = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            lstEmailRecipients.Sort();

            lstEmailRecipients.SetSortIcon(listViewColumnSorter.SortColumn, listViewColumnSorter.OrderOfSort);
        }

        #endregion

        private void Mnu_EditRecipients_Click(object sender, EventArgs e)
        {
            // The editors read SelectedItems[0], so the menu items do nothing without a selected
            // row.
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditRecipients();
            }
        }

        private void Mnu_EditDetail_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditDetails();
            }
        }

        private void Mnu_EditAttachments_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                EditAttachments();
            }
        }


        private void Mnu_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (HelpManager oHelp = new HelpManager(HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                oHelp.ShowHelp(HelpContextID);
            }
        }
        // Select All button - Select all documents
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lstEmailRecipients.Items)
            {
                item.Checked = true;
            }

        }

        // Clear All button - Unselect all documents
        private void btnClearAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lstEmailRecipients.Items)
            {
                item.Checked = false;
            }

        }

        // Select All button - Select documents that will be printed
        private void btnSelectAllPrint_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lstEmailRecipients.Items)
            {
                // Checks rows without an Email To and leaves the others as they are, so rows
                // already checked stay checked.
                if (item.SubItems[(int)SubItems.EmailTo].Text.Length == 0)
                {
                    item.Checked = true;
                }
            }

        }


        /// <summary>
        /// Previews only the selected job using OriginalQuery, then restores the query and clears
        /// the stop light.
        /// </summary>
        private void btnPreview_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                string selectWhere = string.Empty;

                string retSel = string.Empty;
                string retFrm = string.Empty;
                string retWhr = string.Empty;
                string retOrd = string.Empty;


                // Splits OriginalQuery rather than RptSql, so a filter left by another action
                // cannot narrow the preview.
                JobSecurity.GetSQLParts(OriginalQuery, out retSel, out retFrm, out retWhr, out retOrd);

                ReportUtilities.ResetReportFile();

                selectWhere = retWhr;
                if (selectWhere.Length > 0)
                {
                    // Example: where "a = 1" and job 12 give "a = 1 And actrec.recnum = 12".
                    selectWhere = selectWhere + " And";
                }
                selectWhere = selectWhere + " actrec.recnum = " + this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString();

                GlobalValues.RptSql = "Select " + retSel + " from " + retFrm;
                GlobalValues.RptSql = GlobalValues.RptSql + " Where " + selectWhere;

                if (retOrd.Length > 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Order By " + retOrd;
                }

                // Controls stay disabled while the preview runs and are re-enabled right after it.
                EnableControls(false);

                ReportInitializer rptInit = new ReportInitializer();

                GlobalValues.strUserID = ZalriRix.MasterBuilder.GlobalConstants.CurUsr;

                ZalriRix.DrillDown.Controller ddCntrl = null;

                ddCntrl = new ZalriRix.DrillDown.Controller(DatabaseConnection.singleton.Database);
                ddCntrl.Init(GateKeeper.GetProductEdition() == ProductEdition.OfflineBillPay);

                using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    rptInit.Init_Report(Conn, reportIntializer.DocumentSettingForEmail.ReportData, ddCntrl, new ReportPreviewer(), false, true);
                }

                EnableControls(true);

                PrintingStopLight.IsRed = false;
                GlobalValues.RptSql = OriginalQuery;
            }
        }


        private void cmdDrillDown_Click(object sender, EventArgs e)
        {
            if (this.lstEmailRecipients.SelectedItems.Count > 0)
            {
                GlobalConstants.QryGrd = 0;
                // The selected job record goes through the shared DlgDrl value before the actrec
                // table screen is opened.
                GlobalConstants.DlgDrl = this.lstEmailRecipients.SelectedItems[0].SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val().ToString();
                FormManager.Frm_Shw_Tbl("actrec");
            }
        }

        /// <summary>
        /// Re-runs the document query and rebuilds the list. For jobs still present, it restores
        /// check state, edited recipients, templates and attachments; it keeps only attachments
        /// whose atchmt record still exists.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The wait cursor covers the query, the recipient lookups and the attachment checks
            // below.
            Cursor.Current = Cursors.WaitCursor;

            List<(bool isChecked, decimal clientRecord, decimal jobRecord, string emailTo, string emailCC, string emailBcc,
                  string emailSubject, string emailMessage, string reportAttachmentName, List<decimal> attachmentRecordIds,
                  string emailDefault, string defaultSubject, string defaultMessage, string defaultFileName)> previouslyCheckedDocuments 
                = new List<(bool isChecked, decimal clientRecord, decimal jobRecord, string emailTo, string emailCC, string emailBcc, string emailSubject,
                            string emailMessage, string reportAttachmentName, List<decimal> attachmentRecordIds,
                            string emailDefault, string defaultSubject, string defaultMessage, string defaultFileName)>();
            // Every row is saved, checked or not, before the list is cleared.
            foreach (ListViewItem item in lstEmailRecipients.Items)
            {
                previouslyCheckedDocuments.Add(GetExistingItem(item));
            }

            lstEmailRecipients.Items.Clear();

            string retSel = string.Empty;
            string retFrm = string.Empty;
            string retWhr = string.Empty;
            string retOrd = string.Empty;


            // Splits the current RptSql rather than OriginalQuery; between actions it is expected
            // to equal OriginalQuery again.
            JobSecurity.GetSQLParts(GlobalValues.RptSql, out retSel, out retFrm, out retWhr, out retOrd);

            using (NorveTor.SQL.Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                //retrieve send and print list

                List<TimeAndMaterialsDocumentData> docList = reportIntializer.GetTimeAndMaterialsDocumentsData(Conn, retFrm, retWhr);
                // A null or empty result leaves the list empty, and the restore loop below then
                // has no rows to work on.
                if (docList != null)
                {
                    if (docList.Count > 0)
                    {
                        // The new data replaces AvailableTimeAndMaterialsDocumentsData, which
                        // EmailDocuments reads for report titles.
                        AvailableTimeAndMaterialsDocumentsData = docList;

                        // Same column order as at load; both places must change together with the
                        // SubItems enum.
                        foreach (TimeAndMaterialsDocumentData document in AvailableTimeAndMaterialsDocumentsData)
                        {
                            ListViewItem item = new ListViewItem();
                            item.Text = document.JobName;

                            item.SubItems.Add(document.ClientName);
                            item.SubItems.Add(document.InvoiceDate);
                            item.SubItems.Add(document.InvoiceNumber);
                            item.SubItems.Add(document.InvoiceTotal.Str_Fmt_Num());
                            item.SubItems.Add(document.Email);
                            item.SubItems.Add(string.Empty);
                            item.SubItems.Add(string.Empty);
                            item.SubItems.Add(thisDefaultSubject);
                            item.SubItems.Add(thisDefaultMessage);
                            item.SubItems.Add(thisDefaultReportName);
                            item.SubItems.Add(string.Empty);
                            item.SubItems.Add(document.PrintDate);
                            item.SubItems.Add(document.EmailDate);
                            item.SubItems.Add(document.EmailFrom);
                            item.SubItems.Add(document.EmailTo);
                            item.SubItems.Add(string.Empty);
                            item.SubItems.Add(document.JobNumber.ToString());
                            item.SubItems.Add(document.ClientNumber.ToString());
                            item.SubItems.Add(document.Email);
                            item.SubItems.Add(thisDefaultSubject);
                            item.SubItems.Add(thisDefaultMessage);
                            item.SubItems.Add(thisDefaultReportName);

                            lstEmailRecipients.Items.Add(item);
                        }


                        foreach (ListViewItem item in lstEmailRecipients.Items)
                        {
                            string emailTable = "clneml";
                            // Same client-or-job choice as at load: a client record of 0 reads the
                            // job's saved recipients.
                            decimal clientRecord = item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
                            if (clientRecord == 0)
                            {
                                emailTable = "jobeml";
                                clientRecord = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();
                            }


                            string selfields = "sentto,sentcc,sntbcc";
                            // Takes only the newest settings row (TOP 1 by insdte, descending).
                            string sqlstatement = "Select " + selfields + " From " + emailTable + " where recnum  = " + clientRecord.ToString() + " ORDER BY insdte desc";
                            string[] RetVal = new string[4];


                            RowData rd = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, sqlstatement, true, out selfields, " top 1 ");
                            List<string> fields = rd.GetFieldData();
                            // When no saved row is found, Email To keeps the document email from
                            // the query and CC and BCC stay empty.
                            if (fields.Count > 0)
                            {
                                RetVal = MBString.ConvertToStringArray(fields[0]);
                                // The returned array's fields 1..3 are To, CC and BCC; index 0 is
                                // not used here.
                                item.SubItems[(int)SubItems.EmailTo].Text = RetVal[1];
                                item.SubItems[(int)SubItems.EmailCC].Text = RetVal[2];
                                item.SubItems[(int)SubItems.EmailBCC].Text = RetVal[3];
                            }

                        }

                        // The Count test above guarantees a first row here.
                        lstEmailRecipients.Items[0].Selected = true;

                        // The load-time defaults are applied to every new row first; matched rows
                        // get their own templates back below.
                        UpdateAllSubjects(Conn, thisDefaultSubject);
                        UpdateAllMessages(Conn, thisDefaultMessage);
                        UpdateAllFileNames(Conn, thisDefaultReportName);
                    }
                }

                // restore check status, email to/cc/bcc, attachment into to print list

                foreach (ListViewItem item in lstEmailRecipients.Items)
                {
                    // A miss returns the default tuple, with jobRecord 0 and null strings; the
                    // equality check below rejects it unless the row's job record is also 0.
                    var matchItem = previouslyCheckedDocuments.Find(x => x.jobRecord == MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text)); 
                    if (matchItem.jobRecord == MBString.Str_Num_Val(item.SubItems[(int)SubItems.JobRecord].Text))
                    {
                        item.Checked = matchItem.isChecked;

                        // An empty saved Email To keeps the address just loaded from the database.
                        if (matchItem.emailTo.Length > 0)
                        {
                            item.SubItems[(int)SubItems.EmailTo].Text = matchItem.emailTo;

                        }

                        item.SubItems[(int)SubItems.EmailDefault].Text = matchItem.emailDefault;
                        // CC, BCC and the email default come back from the saved row even when
                        // they are empty.
                        item.SubItems[(int)SubItems.EmailCC].Text = matchItem.emailCC;
                        item.SubItems[(int)SubItems.EmailBCC].Text = matchItem.emailBcc;
                        item.SubItems[(int)SubItems.EmailSubject].Text = matchItem.emailSubject;
                        item.SubItems[(int)SubItems.EmailMessage].Text = matchItem.emailMessage;
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = matchItem.reportAttachmentName;

                        string attachementRecordsString = string.Empty;
                        string tab = string.Empty;
                        int actualCount = 0;
                        foreach (decimal attachementRecord in matchItem.attachmentRecordIds)
                        {
                            // A saved attachment is kept only if an atchmt row with OwnerTableName
                            // and that recnum still exists, so attachments deleted since the last
                            // build are dropped.
                            Dictionary<string, string> search = new Dictionary<string, string>();
                            search.Add("tblnme", OwnerTableName);
                            search.Add("recnum", attachementRecord.ToString());
                            bool exists = MiddleMan.RecordExists(Conn, "atchmt", search);
                            if (exists)
                            {
                                attachementRecordsString = attachementRecordsString + tab + attachementRecord.ToString();
                                tab = "\t";
                                actualCount++;
                            }

                        }
                        // The rebuilt value holds only attachments that still exist, joined by
                        // tabs.
                        item.SubItems[(int)SubItems.AttachmentRecords].Text = attachementRecordsString;

                        // A count of 0 leaves the column blank, as EditAttachments does.
                        if (actualCount > 0)
                        {
                            item.SubItems[(int)SubItems.AdditionalAttachments].Text = actualCount.ToString();
                        }

                        item.SubItems[(int)SubItems.DefaultSubject].Text = matchItem.defaultSubject;
                        item.SubItems[(int)SubItems.DefaultMessage].Text = matchItem.defaultMessage;
                        item.SubItems[(int)SubItems.DefaultFileName].Text = matchItem.defaultFileName;

                        // these next three need to run the replacement code on the item to get the replacement values

                        string returnValue = ReplaceFieldInItemText(item.Index, matchItem.defaultSubject);
                        item.SubItems[(int)SubItems.EmailSubject].Text = returnValue;
                        returnValue = ReplaceFieldInItemText(item.Index, matchItem.defaultMessage);
                        item.SubItems[(int)SubItems.EmailMessage].Text = returnValue;
                        returnValue = ReplaceFieldInItemText(item.Index, matchItem.defaultFileName);
                        item.SubItems[(int)SubItems.ReportAttachmentName].Text = returnValue;
                    }
                }

                if (lstEmailRecipients.Items.Count > 0)
                {
                    // Selects the first row again so the editors, drill-down and preview have a
                    // target after the rebuild.
                    lstEmailRecipients.Items[0].Selected = true;
                }

            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Captures everything a refresh must carry across for one row; empty entries are dropped
        /// from the attachment list.
        /// </summary>
        private static (bool isChecked, decimal clientRecord, decimal jobRecord, string emailTo, string emailCC, string emailBcc, string emailSubject, 
                        string emailMessage, string reportAttachmentName, List<decimal> attachmentRecordIds,
                        string emailDefault, string defaultSubject, string defaultMessage, string defaultFileName) GetExistingItem(ListViewItem item)
        {
            bool isChecked = false;
            decimal clientRecord = 0;
            decimal jobRecord = 0;
            string EmailTo = string.Empty;
            string EmailCC = string.Empty;
            string EmailBCC = string.Empty;

            string EmailSubject = string.Empty;
            string EmailMessage = string.Empty;
            string ReportAttachmentName = string.Empty;
            List<decimal> attachmentRecordIds  = new List<decimal>();
            string emailDefault = string.Empty;
            string defaultSubject = string.Empty;
            string defaultMessage = string.Empty;
            string defaultFileName = string.Empty;

            // Reads the row as it stands, so unsaved edits such as changed recipients are carried
            // over too.
            isChecked = item.Checked;
            clientRecord = item.SubItems[(int)SubItems.ClientRecord].Text.Str_Num_Val();
            jobRecord = item.SubItems[(int)SubItems.JobRecord].Text.Str_Num_Val();

            EmailTo = item.SubItems[(int)SubItems.EmailTo].Text;
            EmailCC = item.SubItems[(int)SubItems.EmailCC].Text;
            EmailBCC = item.SubItems[(int)SubItems.EmailBCC].Text;

            EmailSubject = item.SubItems[(int)SubItems.EmailSubject].Text;
            EmailMessage = item.SubItems[(int)SubItems.EmailMessage].Text;
            ReportAttachmentName = item.SubItems[(int)SubItems.ReportAttachmentName].Text;
            string strings = item.SubItems[(int)SubItems.AttachmentRecords].Text;
            // Example: "12\t\t15" gives 12 and 15; Str_Nxt_Stx consumes the string, so the loop
            // ends once nothing is left.
            while (strings.Length > 0)
            {
                string rec = MBString.Str_Nxt_Stx(ref strings, "\t");
                if (rec.Length > 0)
                {
                    attachmentRecordIds.Add(MBString.Str_Num_Val(rec));
                }

            }
            emailDefault = item.SubItems[(int)SubItems.EmailDefault].Text;
            defaultSubject = item.SubItems[(int)SubItems.DefaultSubject].Text;
            defaultMessage = item.SubItems[(int)SubItems.DefaultMessage].Text;
            defaultFileName = item.SubItems[(int)SubItems.DefaultFileName].Text;

            return (isChecked, clientRecord, jobRecord, EmailTo, EmailCC, EmailBCC, EmailSubject, EmailMessage, ReportAttachmentName, attachmentRecordIds,
                    emailDefault, defaultSubject, defaultMessage, defaultFileName);
        }

        private void PrinterList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupSelectedPrinter(PrinterList.Text);
        }
        // Function to activate the selected printer
        private void SetupSelectedPrinter(string printerName)
        {

            string str1, str2;


            if (!this.isLoading)
            {
                // ReportData holds CHR165-separated segments; the printer segment is rebuilt
                // between a trimmed head and a kept tail.
                string strVal = reportIntializer.DocumentSettingForEmail.ReportData;
                // Requires ReportData to contain CHR165; otherwise IndexOf returns -1 and
                // Substring throws.
                str1 = strVal.Substring(0, strVal.IndexOf(GlobalValues.CHR165));
                // Keeps only the first three tab-separated fields of the part before the first
                // CHR165; they are joined again with a trailing tab.
                string field1 = MBString.Str_Nxt_Stx(ref str1, "\t");
                string field2 = MBString.Str_Nxt_Stx(ref str1, "\t");
                string field3 = MBString.Str_Nxt_Stx(ref str1, "\t");
                str1 = field1 + "\t" + field2 + "\t" + field3 + "\t";
                str2 = strVal;
                // Str_Nxt_Str with 5 trims the front of str2, and what is left is appended after
                // the rebuilt printer segment.
                MBString.Str_Nxt_Str(5, ref str2, GlobalValues.CHR165);
                PrinterProps pReceraw = ReportPrinting.DefInstance.repDefMan.GetPrinterProperties(printerName);
                // Without properties for the printer the print buttons are locked and ReportData
                // stays as it was.
                if (pReceraw == null)
                {
                    LockDownForBadPrinter();
                    return;
                }

                // Segment layout: printer name, CHR165, then orientation, copies, tray, resolution
                // and size, followed by fixed trailing fields.
                string retStr1 = PrinterList.Text + GlobalValues.CHR165;
                // Orientation follows the report printing screen's portrait flag, not the chosen
                // printer.
                if (ReportPrinting.DefInstance._isPortrait)
                {
                    retStr1 += "P,,";
                }
                else
                {
                    retStr1 += "L,,";
                }
                // Copies are always 1.
                retStr1 += "1,";
                retStr1 += pReceraw.defaultTray + ",";
                // A printer with no paper sizes is treated as unreadable, but the segment is still
                // written.
                if (pReceraw.PaperSizes.Count > 0)
                {
                    // A CUSTOM resolution is written as the printer's custom value; the comparison
                    // ignores case.
                    if (pReceraw.defaultResolution.ToUpper() == "CUSTOM")
                    {
                        retStr1 += pReceraw.customResolution + ",";
                    }
                    else
                    {
                        retStr1 += pReceraw.defaultResolution + ",";
                    }
                    // A readable printer lifts any earlier lockdown and re-enables buttons 3 to 5
                    // when rows are checked.
                    RestoreButtonEnablements();
                }
                else
                {
                    LockDownForBadPrinter();
                }
                // Example: a portrait report on printer Q with tray 7, resolution 600 and size 1
                // gives Q, CHR165, "P,,1,7,600,1", CHR165, "1" and then three more CHR165.
                retStr1 += pReceraw.defaultSize + GlobalValues.CHR165;
                retStr1 += "1" + GlobalValues.CHR165;
                retStr1 += GlobalValues.CHR165 + GlobalValues.CHR165;

                // The new ReportData is the three kept fields, the rebuilt printer segment, then
                // the kept tail, in that order.
                reportIntializer.DocumentSettingForEmail.ReportData = str1 + retStr1 + str2;
            }
        }

        /// <summary>
        /// Disables the buttons that print (3..5) and leaves Email and Close enabled. Does nothing
        /// during load.
        /// </summary>
        private void LockDownForBadPrinter()
        {
            if (this.isLoading)
            {
                return;
            }

            // The flag makes ItemChecked keep buttons 3 to 5 off until RestoreButtonEnablements
            // clears it.
            isLockedDownForBadPrinter = true;
            MBMessageBox.mbMsgBox("The system was unable to read the properties of the selected printer. Please select a different printer.");
            for (int i = 3; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = false;
            }
        }

        /// <summary>
        /// Clears the lockdown and gives buttons 3 to 5 back the normal rule: enabled only while at
        /// least one row is checked.
        /// </summary>
        private void RestoreButtonEnablements()
        {
            isLockedDownForBadPrinter = false;
            for (int i = 3; i < 6; i++)
            {
                Btn_Cmd[i].Enabled = this.lstEmailRecipients.CheckedItems.Count > 0 ? true : false;
            }
        }

        /// <summary>
        /// Column indices in lstEmailRecipients, matching the designer column order and the
        /// SubItems.Add order; index 0 is the job name. Columns 16 and up are hidden (width 0)
        /// state.
        /// </summary>
        private enum SubItems : int
        {
            ClientName = 1,
            InvoiceDate = 2,
            InvoiceNumber = 3,
            InvoiceTotal = 4,
            EmailTo = 5,
            EmailCC = 6,
            EmailBCC = 7,
            EmailSubject = 8,
            EmailMessage = 9,
            ReportAttachmentName = 10,
            AdditionalAttachments = 11,
            PrintDate = 12,
            EmailSentDate = 13,
            SentFrom = 14,
            SentTo = 15,
            /// <summary>
            /// AttachmentRecords holds the tab-separated atchmt record numbers whose count
            /// AdditionalAttachments (11) shows.
            /// </summary>
            AttachmentRecords = 16,
            JobRecord = 17,
            ClientRecord = 18,
            /// <summary>
            /// EmailDefault keeps the document email from the query, apart from the editable Email
            /// To at 5.
            /// </summary>
            EmailDefault = 19,
            DefaultSubject = 20,
            DefaultMessage = 21,
            DefaultFileName = 22,
        }
    }
}
